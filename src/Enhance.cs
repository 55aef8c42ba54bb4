/*
 * Provides a small always-on-top tool window for setting a min/max enhancement range, choosing the
 * left or right image, turning auto enhance and RGB link on or off, and picking an R, G or B
 * channel. Each control handler first updates the controls that depend on it, then raises one of
 * the public events through an On* method, so the owner reacts and reads state back with the Is*
 * and Get* methods. For each bound, a NumericUpDown holds the value and a TrackBar mirrors it;
 * m_nMax and m_nMin hold the last accepted pair, which lets the handlers reject a value that would
 * cross the other bound. Callers should set ranges with SetEnhanceMinRange and SetEnhanceMaxRange
 * before calling SetEnhance.
 */
namespace TDIDemo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Enhance : Form
    {
        /// <summary>
        /// Last accepted upper bound, written back into nUpDownMax when a new value would not
        /// exceed m_nMin.
        /// </summary>
        private int m_nMax;
        /// <summary>
        /// Last accepted lower bound, written back into nUpDownMin when a new value would not stay
        /// below m_nMax.
        /// </summary>
        private int m_nMin;
        private IContainer components;
        private TrackBar trackMax;
        private TrackBar trackMin;
        private Label label35;
        private NumericUpDown nUpDownMax;
        private Label label46;
        private NumericUpDown nUpDownMin;
        private CheckBox checkAuto;
        private RadioButton radioLeft;
        private RadioButton radioRight;
        private RadioButton radioEnhanceB;
        private RadioButton radioEnhanceG;
        private RadioButton radioEnhanceR;
        private CheckBox chkEnhanceRGB;
        private Panel panel1;
        private Button btnEnhanceReset;

        public event StatusChangedEventHandler checkLeftCheckedChanged;

        public event ButtonClickEventHandler btnEnhanceResetClick;

        public event StatusChangedEventHandler checkAutoCheckedChanged;

        public event StatusChangedEventHandler MaxValueChanged;

        public event StatusChangedEventHandler MinValueChanged;

        public event StatusChangedEventHandler radioBCheckedOn;

        public event StatusChangedEventHandler radioGCheckedOn;

        public event StatusChangedEventHandler radioRCheckedOn;

        public event StatusChangedEventHandler checkRGBCheckedChanged;

        public Enhance()
        {
            this.InitializeComponent();
        }

        private void Enhance_Load(object sender, EventArgs e)
        {
        }

        private void btnEnhanceReset_Click(object sender, EventArgs e)
        {
            this.OnButtonEnhanceResetClick(e);
        }

        /// <summary>
        /// Auto mode locks both bounds, and the event is raised after the enabling change so
        /// subscribers see the final state; SetAutoEnhance also lands here whenever it flips the
        /// box.
        /// </summary>
        private void checkAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkAuto.Checked)
            {
                this.nUpDownMin.Enabled = false;
                this.nUpDownMax.Enabled = false;
                this.trackMin.Enabled = false;
                this.trackMax.Enabled = false;
            }
            else
            {
                this.nUpDownMin.Enabled = true;
                this.nUpDownMax.Enabled = true;
                this.trackMin.Enabled = true;
                this.trackMax.Enabled = true;
            }
            this.OnCheckAutoCheckedChanged(e);
        }

        /// <summary>
        /// With RGB Link checked the R, G and B choices are disabled, and unchecking it enables
        /// them again, before the event is raised.
        /// </summary>
        private void chkEnhanceRGB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkEnhanceRGB.Checked)
            {
                this.SetRGBStatus(false);
            }
            else
            {
                this.SetRGBStatus(true);
            }
            this.OnRGBLinkCheckedChanged(e);
        }

        public bool IsAutoEnhanceChecked()
        {
            return this.checkAuto.Checked;
        }

        public bool IsLeftImageChecked()
        {
            return this.radioLeft.Checked;
        }

        public bool IsRGBLinkChecked()
        {
            return this.chkEnhanceRGB.Checked;
        }

        public void SetAutoEnhance(bool bCheck)
        {
            this.checkAuto.Checked = bCheck;
        }

        /// <summary>
        /// Arguments come upper limit first. The NumericUpDown and TrackBar get the same limits so
        /// the mirror assignments in the value handlers stay in range, since both controls throw
        /// ArgumentOutOfRangeException when Value is set outside their limits.
        /// </summary>
        public void SetEnhanceMinRange(int nMax, int nMin)
        {
            this.nUpDownMin.Maximum = nMax;
            this.nUpDownMin.Minimum = nMin;
            this.trackMin.Maximum = nMax;
            this.trackMin.Minimum = nMin;
        }

        public void SetEnhanceMaxRange(int nMax, int nMin)
        {
            this.nUpDownMax.Maximum = nMax;
            this.nUpDownMax.Minimum = nMin;
            this.trackMax.Maximum = nMax;
            this.trackMax.Minimum = nMin;
        }

        /// <summary>
        /// Fields are written before the controls because setting the NumericUpDown values runs
        /// their ValueChanged handlers, which compare against m_nMin and m_nMax; with the new pair
        /// already stored, SetEnhance(4095, 100) passes both checks (4095 &gt; 100, 100 &lt; 4095)
        /// and raises MaxValueChanged and MinValueChanged for each value that actually changes. The
        /// values must lie inside the ranges set earlier or the assignments throw.
        /// </summary>
        public void SetEnhance(int nMax, int nMin)
        {
            this.m_nMax = nMax;
            this.m_nMin = nMin;
            this.nUpDownMax.Value = nMax;
            this.nUpDownMin.Value = nMin;
            this.trackMax.Value = nMax;
            this.trackMin.Value = nMin;
        }

        /// <summary>
        /// Reads the NumericUpDowns rather than the fields and casts each decimal to int, dropping
        /// any fraction.
        /// </summary>
        public void GetEnhance(out int nMax, out int nMin)
        {
            nMax = (int) this.nUpDownMax.Value;
            nMin = (int) this.nUpDownMin.Value;
        }

        public void SetLeftRightStatus(bool bEnable)
        {
            this.radioLeft.Enabled = bEnable;
            this.radioRight.Enabled = bEnable;
        }

        /// <summary>
        /// Flipping the pair raises radioLeft's CheckedChanged, so checkLeftCheckedChanged also
        /// fires for programmatic changes.
        /// </summary>
        public void SetCheckLeft(bool bLeft)
        {
            this.radioLeft.Checked = bLeft;
            this.radioRight.Checked = !bLeft;
        }

        public void SetRGBLinkStatus(bool bEnable)
        {
            this.chkEnhanceRGB.Enabled = bEnable;
        }

        public void SetRGBStatus(bool bEnable)
        {
            this.radioEnhanceR.Enabled = bEnable;
            this.radioEnhanceG.Enabled = bEnable;
            this.radioEnhanceB.Enabled = bEnable;
        }

        /// <summary>
        /// Maps R to 0, G to 1 and B to 2, and stays -1 when none is checked. The three buttons
        /// share panel1, so normally only one is checked; if several were, the later test would
        /// win.
        /// </summary>
        public int GetRGB()
        {
            int nChannel = -1;
            if (this.radioEnhanceR.Checked)
            {
                nChannel = 0;
            }
            if (this.radioEnhanceG.Checked)
            {
                nChannel = 1;
            }
            if (this.radioEnhanceB.Checked)
            {
                nChannel = 2;
            }
            return nChannel;
        }

        /// <summary>
        /// Rejects a max that is not above the current min by writing m_nMax back: with min 100 and
        /// max 4095, typing 50 restores 4095. That write re-enters this handler with the restored
        /// value, which passes and raises MaxValueChanged, and the outer call then raises it again.
        /// The TrackBar is synced from m_nMax in both branches.
        /// </summary>
        private void nUpDownMax_ValueChanged(object sender, EventArgs e)
        {
            if (this.nUpDownMax.Value <= this.m_nMin)
            {
                this.nUpDownMax.Value = this.m_nMax;
            }
            else
            {
                this.m_nMax = (int) this.nUpDownMax.Value;
            }
            this.trackMax.Value = this.m_nMax;
            this.OnMaxValueChanged(e);
        }

        /// <summary>
        /// Mirrors the max handler: with max 4095, typing 5000 here is at or above m_nMax, so the
        /// previous min is written back.
        /// </summary>
        private void nUpDownMin_ValueChanged(object sender, EventArgs e)
        {
            if (this.nUpDownMin.Value >= this.m_nMax)
            {
                this.nUpDownMin.Value = this.m_nMin;
            }
            else
            {
                this.m_nMin = (int) this.nUpDownMin.Value;
            }
            this.trackMin.Value = this.m_nMin;
            this.OnMinValueChanged(e);
        }

        /// <summary>
        /// Each On* method raises its event only when a handler is attached, passing this form as
        /// the sender.
        /// </summary>
        protected void OnButtonEnhanceResetClick(EventArgs e)
        {
            if (this.btnEnhanceResetClick != null)
            {
                this.btnEnhanceResetClick(this, e);
            }
        }

        protected void OnCheckAutoCheckedChanged(EventArgs e)
        {
            if (this.checkAutoCheckedChanged != null)
            {
                this.checkAutoCheckedChanged(this, e);
            }
        }

        protected void OnCheckLeftCheckedChanged(EventArgs e)
        {
            if (this.checkLeftCheckedChanged != null)
            {
                this.checkLeftCheckedChanged(this, e);
            }
        }

        protected void OnMaxValueChanged(EventArgs e)
        {
            if (this.MaxValueChanged != null)
            {
                this.MaxValueChanged(this, e);
            }
        }

        protected void OnMinValueChanged(EventArgs e)
        {
            if (this.MinValueChanged != null)
            {
                this.MinValueChanged(this, e);
            }
        }

        protected void OnRadioBCheckedOn(EventArgs e)
        {
            if (this.radioBCheckedOn != null)
            {
                this.radioBCheckedOn(this, e);
            }
        }

        protected void OnRadioGCheckedOn(EventArgs e)
        {
            if (this.radioGCheckedOn != null)
            {
                this.radioGCheckedOn(this, e);
            }
        }

        protected void OnRadioRCheckedOn(EventArgs e)
        {
            if (this.radioRCheckedOn != null)
            {
                this.radioRCheckedOn(this, e);
            }
        }

        protected void OnRGBLinkCheckedChanged(EventArgs e)
        {
            if (this.checkRGBCheckedChanged != null)
            {
                this.checkRGBCheckedChanged(this, e);
            }
        }

        /// <summary>
        /// CheckedChanged fires both for the button losing the check and for the one gaining it, so
        /// only the newly checked button raises its event.
        /// </summary>
        private void radioEnhanceB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioEnhanceB.Checked)
            {
                this.OnRadioBCheckedOn(e);
            }
        }

        private void radioEnhanceG_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioEnhanceG.Checked)
            {
                this.OnRadioGCheckedOn(e);
            }
        }

        private void radioEnhanceR_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioEnhanceR.Checked)
            {
                this.OnRadioRCheckedOn(e);
            }
        }

        /// <summary>
        /// radioRight has no handler of its own; this one fires on every switch in either
        /// direction, and subscribers read IsLeftImageChecked to learn which side is now selected.
        /// </summary>
        private void radioLeft_CheckedChanged(object sender, EventArgs e)
        {
            this.OnCheckLeftCheckedChanged(e);
        }

        /// <summary>
        /// A mouse drag commits only on release; the NumericUpDown handler then checks the value
        /// and may snap the track back.
        /// </summary>
        private void trackMax_MouseUp(object sender, MouseEventArgs e)
        {
            this.nUpDownMax.Value = this.trackMax.Value;
        }

        /// <summary>
        /// While a mouse button is held, Scroll is ignored, so a drag does not raise
        /// MaxValueChanged at every step.
        /// </summary>
        private void trackMax_Scroll(object sender, EventArgs e)
        {
            // The wheel and the arrow keys move the slider with no mouse-up to follow.
            if (Control.MouseButtons == MouseButtons.None)
            {
                this.nUpDownMax.Value = this.trackMax.Value;
            }
        }

        private void trackMin_MouseUp(object sender, MouseEventArgs e)
        {
            this.nUpDownMin.Value = this.trackMin.Value;
        }

        /// <summary>
        /// While a mouse button is held, Scroll is ignored, so a drag does not raise
        /// MinValueChanged at every step.
        /// </summary>
        private void trackMin_Scroll(object sender, EventArgs e)
        {
            // The wheel and the arrow keys move the slider with no mouse-up to follow.
            if (Control.MouseButtons == MouseButtons.None)
            {
                this.nUpDownMin.Value = this.trackMin.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initial Value and Checked settings are made before the handlers are attached, so
        /// building the form raises none of the public events, and m_nMax and m_nMin stay 0 until
        /// SetEnhance.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackMax = new TrackBar();
            this.trackMin = new TrackBar();
            this.label35 = new Label();
            this.nUpDownMax = new NumericUpDown();
            this.label46 = new Label();
            this.nUpDownMin = new NumericUpDown();
            this.checkAuto = new CheckBox();
            this.radioLeft = new RadioButton();
            this.radioRight = new RadioButton();
            this.radioEnhanceB = new RadioButton();
            this.radioEnhanceG = new RadioButton();
            this.radioEnhanceR = new RadioButton();
            this.chkEnhanceRGB = new CheckBox();
            this.panel1 = new Panel();
            this.btnEnhanceReset = new Button();
            ((ISupportInitialize) this.trackMax).BeginInit();
            ((ISupportInitialize) this.trackMin).BeginInit();
            ((ISupportInitialize) this.nUpDownMax).BeginInit();
            ((ISupportInitialize) this.nUpDownMin).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.trackMax.AutoSize = false;
            this.trackMax.BackColor = SystemColors.ControlLight;
            this.trackMax.Location = new Point(103, 103);
            this.trackMax.Maximum = 65535;
            this.trackMax.Name = "trackMax";
            this.trackMax.Size = new Size(142, 29);
            this.trackMax.TabIndex = 40;
            this.trackMax.TickFrequency = 0;
            this.trackMax.TickStyle = TickStyle.None;
            this.trackMax.Scroll += new EventHandler(this.trackMax_Scroll);
            this.trackMax.MouseUp += new MouseEventHandler(this.trackMax_MouseUp);
            this.trackMin.AutoSize = false;
            this.trackMin.BackColor = SystemColors.ControlLight;
            this.trackMin.Location = new Point(103, 73);
            this.trackMin.Maximum = 65535;
            this.trackMin.Name = "trackMin";
            this.trackMin.Size = new Size(142, 29);
            this.trackMin.TabIndex = 37;
            this.trackMin.TickFrequency = 0;
            this.trackMin.TickStyle = TickStyle.None;
            this.trackMin.Scroll += new EventHandler(this.trackMin_Scroll);
            this.trackMin.MouseUp += new MouseEventHandler(this.trackMin_MouseUp);
            this.label35.AutoSize = true;
            this.label35.Location = new Point(5, 109);
            this.label35.Name = "label35";
            this.label35.Size = new Size(23, 11);
            this.label35.TabIndex = 38;
            this.label35.Text = "Max";
            this.nUpDownMax.Location = new Point(34, 107);
            this.nUpDownMax.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nUpDownMax.Name = "nUpDownMax";
            this.nUpDownMax.Size = new Size(63, 18);
            this.nUpDownMax.TabIndex = 39;
            this.nUpDownMax.Value = new decimal(new int[] { 4095, 0, 0, 0 });
            this.nUpDownMax.ValueChanged += new EventHandler(this.nUpDownMax_ValueChanged);
            this.label46.AutoSize = true;
            this.label46.Location = new Point(5, 78);
            this.label46.Name = "label46";
            this.label46.Size = new Size(21, 11);
            this.label46.TabIndex = 35;
            this.label46.Text = "Min";
            this.nUpDownMin.Location = new Point(34, 76);
            this.nUpDownMin.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nUpDownMin.Name = "nUpDownMin";
            this.nUpDownMin.Size = new Size(63, 18);
            this.nUpDownMin.TabIndex = 36;
            this.nUpDownMin.ValueChanged += new EventHandler(this.nUpDownMin_ValueChanged);
            this.checkAuto.AutoSize = true;
            this.checkAuto.Location = new Point(4, 53);
            this.checkAuto.Name = "checkAuto";
            this.checkAuto.Size = new Size(91, 15);
            this.checkAuto.TabIndex = 34;
            this.checkAuto.Text = "Auto Enhance";
            this.checkAuto.UseVisualStyleBackColor = true;
            this.checkAuto.CheckedChanged += new EventHandler(this.checkAuto_CheckedChanged);
            this.radioLeft.Appearance = Appearance.Button;
            this.radioLeft.AutoSize = true;
            this.radioLeft.Checked = true;
            this.radioLeft.Location = new Point(9, 5);
            this.radioLeft.Name = "radioLeft";
            this.radioLeft.Size = new Size(64, 21);
            this.radioLeft.TabIndex = 41;
            this.radioLeft.TabStop = true;
            this.radioLeft.Text = "Left Image";
            this.radioLeft.UseVisualStyleBackColor = true;
            this.radioLeft.CheckedChanged += new EventHandler(this.radioLeft_CheckedChanged);
            this.radioRight.Appearance = Appearance.Button;
            this.radioRight.AutoSize = true;
            this.radioRight.Location = new Point(79, 5);
            this.radioRight.Name = "radioRight";
            this.radioRight.Size = new Size(69, 21);
            this.radioRight.TabIndex = 42;
            this.radioRight.Text = "Right Image";
            this.radioRight.UseVisualStyleBackColor = true;
            this.radioEnhanceB.AutoSize = true;
            this.radioEnhanceB.Location = new Point(78, 2);
            this.radioEnhanceB.Name = "radioEnhanceB";
            this.radioEnhanceB.Size = new Size(30, 15);
            this.radioEnhanceB.TabIndex = 46;
            this.radioEnhanceB.Text = "B";
            this.radioEnhanceB.UseVisualStyleBackColor = true;
            this.radioEnhanceB.CheckedChanged += new EventHandler(this.radioEnhanceB_CheckedChanged);
            this.radioEnhanceG.AutoSize = true;
            this.radioEnhanceG.Location = new Point(42, 2);
            this.radioEnhanceG.Name = "radioEnhanceG";
            this.radioEnhanceG.Size = new Size(30, 15);
            this.radioEnhanceG.TabIndex = 45;
            this.radioEnhanceG.Text = "G";
            this.radioEnhanceG.UseVisualStyleBackColor = true;
            this.radioEnhanceG.CheckedChanged += new EventHandler(this.radioEnhanceG_CheckedChanged);
            this.radioEnhanceR.AutoSize = true;
            this.radioEnhanceR.Checked = true;
            this.radioEnhanceR.Location = new Point(6, 2);
            this.radioEnhanceR.Name = "radioEnhanceR";
            this.radioEnhanceR.Size = new Size(30, 15);
            this.radioEnhanceR.TabIndex = 44;
            this.radioEnhanceR.TabStop = true;
            this.radioEnhanceR.Text = "R";
            this.radioEnhanceR.UseVisualStyleBackColor = true;
            this.radioEnhanceR.CheckedChanged += new EventHandler(this.radioEnhanceR_CheckedChanged);
            this.chkEnhanceRGB.AutoSize = true;
            this.chkEnhanceRGB.Checked = true;
            this.chkEnhanceRGB.CheckState = CheckState.Checked;
            this.chkEnhanceRGB.Location = new Point(4, 34);
            this.chkEnhanceRGB.Name = "chkEnhanceRGB";
            this.chkEnhanceRGB.Size = new Size(67, 15);
            this.chkEnhanceRGB.TabIndex = 43;
            this.chkEnhanceRGB.Text = "RGB Link";
            this.chkEnhanceRGB.UseVisualStyleBackColor = true;
            this.chkEnhanceRGB.CheckedChanged += new EventHandler(this.chkEnhanceRGB_CheckedChanged);
            this.panel1.Controls.Add(this.radioEnhanceB);
            this.panel1.Controls.Add(this.radioEnhanceR);
            this.panel1.Controls.Add(this.radioEnhanceG);
            this.panel1.Location = new Point(76, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(122, 19);
            this.panel1.TabIndex = 47;
            this.btnEnhanceReset.Location = new Point(193, 47);
            this.btnEnhanceReset.Name = "btnEnhanceReset";
            this.btnEnhanceReset.Size = new Size(51, 23);
            this.btnEnhanceReset.TabIndex = 48;
            this.btnEnhanceReset.Text = "Reset";
            this.btnEnhanceReset.UseVisualStyleBackColor = true;
            this.btnEnhanceReset.Click += new EventHandler(this.btnEnhanceReset_Click);
            this.AutoScaleDimensions = new SizeF(6f, 11f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(248, 149);
            this.ControlBox = false;
            this.Controls.Add(this.btnEnhanceReset);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkEnhanceRGB);
            this.Controls.Add(this.radioRight);
            this.Controls.Add(this.radioLeft);
            this.Controls.Add(this.trackMax);
            this.Controls.Add(this.trackMin);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.nUpDownMax);
            this.Controls.Add(this.label46);
            this.Controls.Add(this.nUpDownMin);
            this.Controls.Add(this.checkAuto);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Location = new Point(975, 850);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Enhance";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Enhance";
            this.TopMost = true;
            this.Load += new EventHandler(this.Enhance_Load);
            ((ISupportInitialize) this.trackMax).EndInit();
            ((ISupportInitialize) this.trackMin).EndInit();
            ((ISupportInitialize) this.nUpDownMax).EndInit();
            ((ISupportInitialize) this.nUpDownMin).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

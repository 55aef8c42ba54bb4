namespace TDIDemo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Time window (scan, load and save times) that shows the given text in one large label. Its
    /// design height fits one line; callers set Height to 90 for two lines.
    /// </summary>
    public class Form3 : Form
    {
        private IContainer components;
        private Label label1;

        public Form3()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Refresh repaints at once, so the text appears even while the caller keeps the UI thread
        /// busy.
        /// </summary>
        public void SetInfo(string str)
        {
            this.label1.Text = str;
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.label1.Location = new Point(12, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(128, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Scan Time = ";
            this.AutoScaleDimensions = new SizeF(6f, 11f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlText;
            this.ClientSize = new Size(324, 46);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.ForeColor = Color.Yellow;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Location = new Point(1250, 860);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "TDI Time Informations";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace TDIDemo
{
    partial class BestLineRate2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nUpDownRateSkip = new System.Windows.Forms.NumericUpDown();
            this.label97 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.nUpDownRateRep = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioThird = new System.Windows.Forms.RadioButton();
            this.radioHalf = new System.Windows.Forms.RadioButton();
            this.radioQuarter = new System.Windows.Forms.RadioButton();
            this.label44 = new System.Windows.Forms.Label();
            this.btnImgRate = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioRatePlus = new System.Windows.Forms.RadioButton();
            this.radioRateMinus = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateRep)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nUpDownRateSkip
            // 
            this.nUpDownRateSkip.Location = new System.Drawing.Point(180, 62);
            this.nUpDownRateSkip.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUpDownRateSkip.Name = "nUpDownRateSkip";
            this.nUpDownRateSkip.Size = new System.Drawing.Size(42, 18);
            this.nUpDownRateSkip.TabIndex = 58;
            this.nUpDownRateSkip.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(113, 65);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(61, 11);
            this.label97.TabIndex = 57;
            this.label97.Text = "Skip Frames";
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(10, 65);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(38, 11);
            this.label94.TabIndex = 55;
            this.label94.Text = "Repeat";
            // 
            // nUpDownRateRep
            // 
            this.nUpDownRateRep.Location = new System.Drawing.Point(54, 62);
            this.nUpDownRateRep.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nUpDownRateRep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownRateRep.Name = "nUpDownRateRep";
            this.nUpDownRateRep.Size = new System.Drawing.Size(42, 18);
            this.nUpDownRateRep.TabIndex = 56;
            this.nUpDownRateRep.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioThird);
            this.panel2.Controls.Add(this.radioHalf);
            this.panel2.Controls.Add(this.radioQuarter);
            this.panel2.Location = new System.Drawing.Point(109, 31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(133, 24);
            this.panel2.TabIndex = 54;
            // 
            // radioThird
            // 
            this.radioThird.AutoSize = true;
            this.radioThird.Location = new System.Drawing.Point(45, 5);
            this.radioThird.Name = "radioThird";
            this.radioThird.Size = new System.Drawing.Size(41, 15);
            this.radioThird.TabIndex = 40;
            this.radioThird.Text = "1/3";
            this.radioThird.UseVisualStyleBackColor = true;
            // 
            // radioHalf
            // 
            this.radioHalf.AutoSize = true;
            this.radioHalf.Checked = true;
            this.radioHalf.Location = new System.Drawing.Point(2, 5);
            this.radioHalf.Name = "radioHalf";
            this.radioHalf.Size = new System.Drawing.Size(41, 15);
            this.radioHalf.TabIndex = 38;
            this.radioHalf.TabStop = true;
            this.radioHalf.Text = "1/2";
            this.radioHalf.UseVisualStyleBackColor = true;
            // 
            // radioQuarter
            // 
            this.radioQuarter.AutoSize = true;
            this.radioQuarter.Location = new System.Drawing.Point(89, 5);
            this.radioQuarter.Name = "radioQuarter";
            this.radioQuarter.Size = new System.Drawing.Size(41, 15);
            this.radioQuarter.TabIndex = 39;
            this.radioQuarter.Text = "1/4";
            this.radioQuarter.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(9, 38);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(84, 11);
            this.label44.TabIndex = 53;
            this.label44.Text = "Evaluation Range";
            // 
            // btnImgRate
            // 
            this.btnImgRate.Location = new System.Drawing.Point(8, 7);
            this.btnImgRate.Name = "btnImgRate";
            this.btnImgRate.Size = new System.Drawing.Size(91, 23);
            this.btnImgRate.TabIndex = 52;
            this.btnImgRate.Text = "Acquire Image";
            this.btnImgRate.UseVisualStyleBackColor = true;
            this.btnImgRate.Click += new System.EventHandler(this.btnImgRate_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioRatePlus);
            this.panel1.Controls.Add(this.radioRateMinus);
            this.panel1.Location = new System.Drawing.Point(109, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(86, 24);
            this.panel1.TabIndex = 59;
            // 
            // radioRatePlus
            // 
            this.radioRatePlus.AutoSize = true;
            this.radioRatePlus.Checked = true;
            this.radioRatePlus.Location = new System.Drawing.Point(3, 5);
            this.radioRatePlus.Name = "radioRatePlus";
            this.radioRatePlus.Size = new System.Drawing.Size(29, 15);
            this.radioRatePlus.TabIndex = 24;
            this.radioRatePlus.TabStop = true;
            this.radioRatePlus.Text = "+";
            this.radioRatePlus.UseVisualStyleBackColor = true;
            // 
            // radioRateMinus
            // 
            this.radioRateMinus.AutoSize = true;
            this.radioRateMinus.Location = new System.Drawing.Point(46, 5);
            this.radioRateMinus.Name = "radioRateMinus";
            this.radioRateMinus.Size = new System.Drawing.Size(29, 15);
            this.radioRateMinus.TabIndex = 25;
            this.radioRateMinus.Text = "-";
            this.radioRateMinus.UseVisualStyleBackColor = true;
            // 
            // BestLineRate2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nUpDownRateSkip);
            this.Controls.Add(this.label97);
            this.Controls.Add(this.label94);
            this.Controls.Add(this.nUpDownRateRep);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label44);
            this.Controls.Add(this.btnImgRate);
            this.Name = "BestLineRate2";
            this.Size = new System.Drawing.Size(340, 86);
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateRep)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.NumericUpDown nUpDownRateSkip;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.NumericUpDown nUpDownRateRep;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioThird;
        private System.Windows.Forms.RadioButton radioHalf;
        private System.Windows.Forms.RadioButton radioQuarter;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Button btnImgRate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioRatePlus;
        private System.Windows.Forms.RadioButton radioRateMinus;
    }
}

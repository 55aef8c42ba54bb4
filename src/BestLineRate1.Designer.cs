namespace TDIDemo
{
    partial class BestLineRate1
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
            this.btnStartRate = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioThird = new System.Windows.Forms.RadioButton();
            this.radioHalf = new System.Windows.Forms.RadioButton();
            this.radioQuarter = new System.Windows.Forms.RadioButton();
            this.label44 = new System.Windows.Forms.Label();
            this.nUpDownRateSkip = new System.Windows.Forms.NumericUpDown();
            this.label97 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.nUpDownRateRep = new System.Windows.Forms.NumericUpDown();
            this.label93 = new System.Windows.Forms.Label();
            this.nUpDownRateStep = new System.Windows.Forms.NumericUpDown();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateStep)).BeginInit();
            this.SuspendLayout();
            // 
            // btnStartRate
            // 
            this.btnStartRate.Location = new System.Drawing.Point(7, 6);
            this.btnStartRate.Name = "btnStartRate";
            this.btnStartRate.Size = new System.Drawing.Size(91, 23);
            this.btnStartRate.TabIndex = 0;
            this.btnStartRate.Text = "Start";
            this.btnStartRate.UseVisualStyleBackColor = true;
            this.btnStartRate.Click += new System.EventHandler(this.btnStartRate_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioThird);
            this.panel2.Controls.Add(this.radioHalf);
            this.panel2.Controls.Add(this.radioQuarter);
            this.panel2.Location = new System.Drawing.Point(108, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(133, 24);
            this.panel2.TabIndex = 45;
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
            this.label44.Location = new System.Drawing.Point(8, 37);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(84, 11);
            this.label44.TabIndex = 44;
            this.label44.Text = "Evaluation Range";
            // 
            // nUpDownRateSkip
            // 
            this.nUpDownRateSkip.Location = new System.Drawing.Point(180, 61);
            this.nUpDownRateSkip.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUpDownRateSkip.Name = "nUpDownRateSkip";
            this.nUpDownRateSkip.Size = new System.Drawing.Size(42, 18);
            this.nUpDownRateSkip.TabIndex = 49;
            this.nUpDownRateSkip.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(112, 64);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(61, 11);
            this.label97.TabIndex = 48;
            this.label97.Text = "Skip Frames";
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(9, 64);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(38, 11);
            this.label94.TabIndex = 46;
            this.label94.Text = "Repeat";
            // 
            // nUpDownRateRep
            // 
            this.nUpDownRateRep.Location = new System.Drawing.Point(54, 61);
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
            this.nUpDownRateRep.TabIndex = 47;
            this.nUpDownRateRep.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(237, 64);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(27, 11);
            this.label93.TabIndex = 50;
            this.label93.Text = "Step";
            // 
            // nUpDownRateStep
            // 
            this.nUpDownRateStep.Location = new System.Drawing.Point(267, 61);
            this.nUpDownRateStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownRateStep.Name = "nUpDownRateStep";
            this.nUpDownRateStep.Size = new System.Drawing.Size(42, 18);
            this.nUpDownRateStep.TabIndex = 51;
            this.nUpDownRateStep.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // BestLineRate1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label93);
            this.Controls.Add(this.nUpDownRateStep);
            this.Controls.Add(this.nUpDownRateSkip);
            this.Controls.Add(this.label97);
            this.Controls.Add(this.label94);
            this.Controls.Add(this.nUpDownRateRep);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label44);
            this.Controls.Add(this.btnStartRate);
            this.Name = "BestLineRate1";
            this.Size = new System.Drawing.Size(340, 86);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRateStep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnStartRate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioThird;
        private System.Windows.Forms.RadioButton radioHalf;
        private System.Windows.Forms.RadioButton radioQuarter;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.NumericUpDown nUpDownRateSkip;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.NumericUpDown nUpDownRateRep;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.NumericUpDown nUpDownRateStep;
    }
}

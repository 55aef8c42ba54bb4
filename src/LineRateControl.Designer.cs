namespace TDIDemo
{
    partial class LineRateControl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textLineSize = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textLineRate = new System.Windows.Forms.TextBox();
            this.btnLineRate = new System.Windows.Forms.Button();
            this.btnScanSpeed = new System.Windows.Forms.Button();
            this.btnVSize = new System.Windows.Forms.Button();
            this.textTubeLens = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textSensorSizeY = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textScanSpeed = new System.Windows.Forms.TextBox();
            this.textVSize = new System.Windows.Forms.TextBox();
            this.textVLines = new System.Windows.Forms.TextBox();
            this.textObjLens = new System.Windows.Forms.TextBox();
            this.textSensorSizeX = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textLineSize);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.textLineRate);
            this.groupBox1.Controls.Add(this.btnLineRate);
            this.groupBox1.Controls.Add(this.btnScanSpeed);
            this.groupBox1.Controls.Add(this.btnVSize);
            this.groupBox1.Controls.Add(this.textTubeLens);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textSensorSizeY);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textScanSpeed);
            this.groupBox1.Controls.Add(this.textVSize);
            this.groupBox1.Controls.Add(this.textVLines);
            this.groupBox1.Controls.Add(this.textObjLens);
            this.groupBox1.Controls.Add(this.textSensorSizeX);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 116);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Line Rate";
            // 
            // textLineSize
            // 
            this.textLineSize.Location = new System.Drawing.Point(237, 74);
            this.textLineSize.Name = "textLineSize";
            this.textLineSize.Size = new System.Drawing.Size(60, 18);
            this.textLineSize.TabIndex = 14;
            this.textLineSize.Text = "0.6";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(152, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 11);
            this.label7.TabIndex = 13;
            this.label7.Text = "Line Size(um)";
            // 
            // textLineRate
            // 
            this.textLineRate.Location = new System.Drawing.Point(238, 95);
            this.textLineRate.Name = "textLineRate";
            this.textLineRate.Size = new System.Drawing.Size(60, 18);
            this.textLineRate.TabIndex = 18;
            this.textLineRate.Text = "50000";
            // 
            // btnLineRate
            // 
            this.btnLineRate.Location = new System.Drawing.Point(148, 93);
            this.btnLineRate.Name = "btnLineRate";
            this.btnLineRate.Size = new System.Drawing.Size(80, 21);
            this.btnLineRate.TabIndex = 17;
            this.btnLineRate.Text = "Line Rate";
            this.btnLineRate.UseVisualStyleBackColor = true;
            this.btnLineRate.Click += new System.EventHandler(this.btnLineRate_Click);
            // 
            // btnScanSpeed
            // 
            this.btnScanSpeed.Location = new System.Drawing.Point(11, 93);
            this.btnScanSpeed.Name = "btnScanSpeed";
            this.btnScanSpeed.Size = new System.Drawing.Size(80, 21);
            this.btnScanSpeed.TabIndex = 15;
            this.btnScanSpeed.Text = "Scan Speed";
            this.btnScanSpeed.UseVisualStyleBackColor = true;
            this.btnScanSpeed.Click += new System.EventHandler(this.btnScanSpeed_Click);
            // 
            // btnVSize
            // 
            this.btnVSize.Location = new System.Drawing.Point(11, 72);
            this.btnVSize.Name = "btnVSize";
            this.btnVSize.Size = new System.Drawing.Size(80, 21);
            this.btnVSize.TabIndex = 11;
            this.btnVSize.Text = "V Size(um)";
            this.btnVSize.UseVisualStyleBackColor = true;
            this.btnVSize.Click += new System.EventHandler(this.btnVSize_Click);
            // 
            // textTubeLens
            // 
            this.textTubeLens.Location = new System.Drawing.Point(221, 32);
            this.textTubeLens.Name = "textTubeLens";
            this.textTubeLens.Size = new System.Drawing.Size(40, 18);
            this.textTubeLens.TabIndex = 8;
            this.textTubeLens.Text = "1.75";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(146, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 11);
            this.label6.TabIndex = 7;
            this.label6.Text = "x Tube Lens";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(235, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 11);
            this.label5.TabIndex = 4;
            this.label5.Text = "mm";
            // 
            // textSensorSizeY
            // 
            this.textSensorSizeY.Location = new System.Drawing.Point(189, 13);
            this.textSensorSizeY.Name = "textSensorSizeY";
            this.textSensorSizeY.Size = new System.Drawing.Size(40, 18);
            this.textSensorSizeY.TabIndex = 3;
            this.textSensorSizeY.Text = "1.536";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(146, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 11);
            this.label4.TabIndex = 2;
            this.label4.Text = "mm x";
            // 
            // textScanSpeed
            // 
            this.textScanSpeed.Location = new System.Drawing.Point(100, 95);
            this.textScanSpeed.Name = "textScanSpeed";
            this.textScanSpeed.Size = new System.Drawing.Size(40, 18);
            this.textScanSpeed.TabIndex = 16;
            this.textScanSpeed.Text = "17.0";
            // 
            // textVSize
            // 
            this.textVSize.Location = new System.Drawing.Point(100, 74);
            this.textVSize.Name = "textVSize";
            this.textVSize.Size = new System.Drawing.Size(40, 18);
            this.textVSize.TabIndex = 12;
            this.textVSize.Text = "48";
            // 
            // textVLines
            // 
            this.textVLines.Location = new System.Drawing.Point(100, 53);
            this.textVLines.Name = "textVLines";
            this.textVLines.Size = new System.Drawing.Size(40, 18);
            this.textVLines.TabIndex = 10;
            this.textVLines.Text = "128";
            // 
            // textObjLens
            // 
            this.textObjLens.Location = new System.Drawing.Point(100, 33);
            this.textObjLens.Name = "textObjLens";
            this.textObjLens.Size = new System.Drawing.Size(40, 18);
            this.textObjLens.TabIndex = 6;
            this.textObjLens.Text = "20";
            // 
            // textSensorSizeX
            // 
            this.textSensorSizeX.Location = new System.Drawing.Point(100, 13);
            this.textSensorSizeX.Name = "textSensorSizeX";
            this.textSensorSizeX.Size = new System.Drawing.Size(40, 18);
            this.textSensorSizeX.TabIndex = 1;
            this.textSensorSizeX.Text = "24.58";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 11);
            this.label3.TabIndex = 9;
            this.label3.Text = "Vertical Lines";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 11);
            this.label2.TabIndex = 5;
            this.label2.Text = "Objective Lens";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 11);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sensor Size";
            // 
            // LineRateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "LineRateControl";
            this.Size = new System.Drawing.Size(312, 120);
            this.Load += new System.EventHandler(this.LineRateControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textLineSize;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textLineRate;
        private System.Windows.Forms.Button btnLineRate;
        private System.Windows.Forms.Button btnScanSpeed;
        private System.Windows.Forms.Button btnVSize;
        private System.Windows.Forms.TextBox textTubeLens;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textSensorSizeY;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textScanSpeed;
        private System.Windows.Forms.TextBox textVSize;
        private System.Windows.Forms.TextBox textVLines;
        private System.Windows.Forms.TextBox textObjLens;
        private System.Windows.Forms.TextBox textSensorSizeX;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}

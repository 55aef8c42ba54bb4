using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The mirror of LoadParam: writes every setting back from the control or field that
        /// LoadParam fills, marks the settings as current (bUpgrade) and saves them.
        /// </summary>
        private void SaveParam()
        {
            Properties.Settings s = Properties.Settings.Default;
            s.bEscape = checkBox8.Checked;
            s.bReverse = checkBox4.Checked;
            s.nYForwardLong = (int)numericUpDown18.Value;
            s.nYForward = (int)numericUpDown19.Value;
            s.nYBack = (int)numericUpDown20.Value;
            s.nYBackLong = (int)numericUpDown21.Value;

            s.nScanSpeedF = (int)numericUpDown2.Value;
            s.nScanSpeedB = (int)numericUpDown12.Value;
            s.sScanRangeF = textBox27.Text;
            s.sScanRangeB = textBox16.Text;

            s.nXRightLong = (int)numericUpDown26.Value;
            s.nXRight = (int)numericUpDown28.Value;
            s.nXLeft = (int)numericUpDown29.Value;
            s.nXLeftLong = (int)numericUpDown30.Value;
            s.sXHome = textBox45.Text;
            s.sLaneWidth = textBox46.Text;

            s.bAutoTrigger = checkBox12.Checked;
            s.bFocusCorrection = checkBox6.Checked;

            s.sLineRate = textBox13.Text;
            s.sOffTrig = textBox18.Text;
            s.sStartPosF = textBox17.Text;
            s.sStartPosB = textBox19.Text;
            s.nSkipF = (int)numericUpDown14.Value;
            s.nSkipB = (int)numericUpDown17.Value;
            s.nRepeat = (int)numericUpDown15.Value;

            s.bMakeImage = checkBox5.Checked;
            s.bAutoEnhance = checkBox1.Checked;

            s.sObjectiveLens = textBox22.Text;
            s.sTubeLens = textBox23.Text;

            // The lane radio is stored as its index 0..4; with none checked the old value stays.
            if (radioButton1.Checked)
                s.nRadioLane = 0;
            else if (radioButton2.Checked)
                s.nRadioLane = 1;
            else if (radioButton3.Checked)
                s.nRadioLane = 2;
            else if (radioButton4.Checked)
                s.nRadioLane = 3;
            else if (radioLaneNum.Checked)
                s.nRadioLane = 4;
            s.sLaneNum = textLaneNum.Text;
            s.nLBH = (int)numericUpDown7.Value;
            s.nPeriCOM = (int)numericUpDown1.Value;
            s.nFocusCOM = comboBox24.SelectedIndex;

            s.sXSpdFreq = textBox29.Text;
            s.sXPosFreq = textBox30.Text;
            s.sXWeight = textBox31.Text;
            s.sYSpdFreq = textBox32.Text;
            s.sYPosFreq = textBox33.Text;
            s.sYWeight = textBox34.Text;
            s.nXStageCOM = comboBox13.SelectedIndex;
            s.nYStageCOM = comboBox18.SelectedIndex;

            // Calibration writes the pixel size into textPixelSize3; unreadable text keeps the
            // loaded value.
            double dPixelSize;
            s.dPixelSize = double.TryParse(textPixelSize3.Text, out dPixelSize) ? dPixelSize : m_dPixelSize;
            s.colorZoom = m_penZoom.Color;
            s.nZoomLineWidth = (int)nUpDownZoom.Value;
            s.nSplit1Size = splitContainer1.SplitterDistance;
            s.nSplit2Size = splitContainer2.SplitterDistance;

            s.bUpgrade = true;
            // Without the peripheral the lens values are shown and edited in lineRate, whose own
            // SaveParam stores them over the ones above (and saves).
            if (!m_bTdiPeri)
                lineRate.SaveParam();
            s.Save();
        }
    }
}

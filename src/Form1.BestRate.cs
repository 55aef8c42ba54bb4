using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Without the peripheral ("Acquire Image"): acquires one image at the camera's internal
        /// line rate R0 = numericUpDown6, adds its row to dataGridLineRate and moves numericUpDown6
        /// to R0 +/- R0/(nRange+1) for the next press. The user picks the best row with btnCalcBest.
        /// </summary>
        private void AcquireImageForBestRate(int nPlusMinus, int nRange, int nRepeat, int nSkip)
        {
            // Live stops first: the sensor mode must not change while it runs.
            if (bStart)
            {
                checkBox2.Checked = false;
                checkBox11.Checked = false;
            }
            int nSensorMode = GetSensorMode();
            int nTrigSrc = GetTriggerSource();
            int nRate = (int)numericUpDown6.Value;
            // StartTDIForwardScan ignores the rate without the peripheral, so the camera gets it
            // here, once it is in TDI mode (the rate is not set in area mode).
            bool bOk = ChangeTDImode(false);
            if (bOk && !SetInternalLineRate(nRate))
            {
                MessageBox.Show("Failed to change the internal line rate.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bOk = false;
            }
            bOk = bOk && StartTDIForwardScan(nRepeat, nRate, nSkip);
            if (bOk)
                AddBestRateRow(nRate);
            SetTriggerSource(nTrigSrc);
            SetSensorMode(nSensorMode);
            // The next rate is set once the sensor mode is back, so numericUpDown6_ValueChanged
            // applies it to the camera only if that mode is a TDI one.
            if (bOk)
            {
                int nDelta = nRate / (nRange + 1);
                decimal dNext = (nPlusMinus == (int)BEST_LINE_RATE_PLUS_MINUS.Plus) ? nRate + nDelta : nRate - nDelta;
                numericUpDown6.Value = Math.Max(numericUpDown6.Minimum, Math.Min(numericUpDown6.Maximum, dNext));
            }
            btnCalcBest.Enabled = true;
            btnDataClear.Enabled = true;
        }

        /// <summary>
        /// With the peripheral ("Start"): scans at rates from R0 - R0/(nRange+1) to
        /// R0 + R0/(nRange+1) in nStep steps each side of R0 = textBox13 (the TDI rate the stage
        /// uses), one row each, then picks the best row as btnCalcBest does (it is hidden in this
        /// mode), which writes it to textBox13 and numericUpDown6.
        /// </summary>
        private void AutoBestLineRate(int nRange, int nRepeat, int nSkip, int nStep)
        {
            int nRate0 = int.Parse(textBox13.Text);
            int nDelta = nRate0 / (nRange + 1);
            int nSensorMode = GetSensorMode();
            int nTrigSrc = GetTriggerSource();
            int nRows = 0;
            for (int i = -nStep; i <= nStep; i++)
            {
                int nRate = nRate0 + nDelta * i / nStep;
                toolStripStatusLabel1.Text = "Line rate " + nRate.ToString() + " (" + (i + nStep + 1).ToString() + "/" + (2 * nStep + 1).ToString() + ")";
                if (!StartTDIForwardScan(nRepeat, nRate, nSkip))
                    break;
                AddBestRateRow(nRate);
                nRows++;
            }
            SetTriggerSource(nTrigSrc);
            SetSensorMode(nSensorMode);
            btnCalcBest.Enabled = true;
            btnDataClear.Enabled = true;
            if (nRows > 0)
                btnCalcBest_Click(null, null);
        }

        /// <summary>
        /// Adds one dataGridLineRate row for the image just acquired. The evaluated samples are the
        /// centre of the image, at most 512 x 512 pixels (all samples of a colour pixel; 16-bit
        /// samples are unsigned). ColumnContrast is the mean absolute difference of neighbouring
        /// samples within each line (of the same colour), each less its column's mean over the
        /// lines, in millionths of the mean level (larger = sharper): the line spacing, the
        /// brightness that the exposure of a line rate gives and the fixed pattern of the sensor's
        /// columns do not change it. ColumnContrast2 is max - min, ColumnTemp keeps the samples
        /// for the histogram.
        /// </summary>
        private unsafe void AddBestRateRow(int nRate)
        {
            int nBand = (m_nImageKind == (int)IMAGE_KIND.Bit16Color || m_nImageKind == (int)IMAGE_KIND.Bit8Color) ? 3 : 1;
            bool bSht = (m_nImageKind == (int)IMAGE_KIND.Bit16Color || m_nImageKind == (int)IMAGE_KIND.Bit16Gray);
            int nW = Math.Min(m_nImageWidth, 512), nH = Math.Min(m_nImageHeight, 512);
            int nX = (m_nImageWidth - nW) / 2, nY = (m_nImageHeight - nH) / 2;
            int nLine = nW * nBand;
            int[] nVal = new int[nLine * nH];
            for (int y = 0; y < nH; y++)
            {
                long lSrc = ((long)(nY + y) * m_nImageWidth + nX) * nBand;
                for (int i = 0; i < nLine; i++)
                    nVal[y * nLine + i] = bSht ? (ushort)m_pShtImage[lSrc + i] : m_pByteImage[lSrc + i];
            }
            double[] dColumn = new double[nLine];
            for (int i = 0; i < nVal.Length; i++)
                dColumn[i % nLine] += (double)nVal[i] / nH;
            int nMax = 0, nMin = int.MaxValue;
            double dSum = 0, dLevel = 0;
            // The histogram (pictureBox13) bins short values below 3500; larger ones are kept at
            // short.MaxValue so that none turns negative.
            short[] val = new short[nVal.Length];
            for (int i = 0; i < nVal.Length; i++)
            {
                nMax = Math.Max(nMax, nVal[i]);
                nMin = Math.Min(nMin, nVal[i]);
                dLevel += nVal[i];
                if (i % nLine >= nBand)
                    dSum += Math.Abs(nVal[i] - dColumn[i % nLine] - nVal[i - nBand] + dColumn[i % nLine - nBand]);
                val[i] = (short)Math.Min(nVal[i], short.MaxValue);
            }
            int nCount = nVal.Length - nH * nBand;
            int nContrast = (nCount > 0 && dLevel > 0) ? (int)(dSum / nCount / (dLevel / nVal.Length) * 1000000) : 0;

            int n = dataGridLineRate.Rows.Add();
            DataGridViewCellCollection cells = dataGridLineRate.Rows[n].Cells;
            cells["ColumnImageNum"].Value = dataGridLineRate.Rows.Count - 1;
            cells["ColumnLineRate"].Value = nRate;
            cells["ColumnContrast"].Value = nContrast;
            cells["ColumnContrast2"].Value = nMax - nMin;
            cells["ColumnMax"].Value = nMax;
            cells["ColumnMin"].Value = nMin;
            cells["ColumnTemp"].Value = val;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Draws the overlays that the pictureBox1 mouse handlers set: the vertical guide line
        /// while live with chkVLine checked, and the line between the points picked for the pixel
        /// size (the second point follows the cursor until it is clicked); while live, the grey-level
        /// profile that cmbProfile selects in m_penProfile: "Horizontal" the levels along the shown
        /// picture's middle row, across the box with the level scaled to its height, "Vertical" those
        /// down its middle column, down the box with the level scaled to its width.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bmp = pictureBox1.Image as Bitmap;
            if (checkBox2.Checked && cmbProfile.SelectedIndex > 0 && bmp != null)
            {
                bool bHorizontal = cmbProfile.SelectedIndex == 1;
                int nLength = bHorizontal ? bmp.Width : bmp.Height;
                float fWidth = pictureBox1.ClientSize.Width - 1, fHeight = pictureBox1.ClientSize.Height - 1;
                PointF[] points = new PointF[nLength];
                for (int i = 0; i < nLength; i++)
                {
                    Color c = bHorizontal ? bmp.GetPixel(i, bmp.Height / 2) : bmp.GetPixel(bmp.Width / 2, i);
                    float fLevel = (c.R + c.G + c.B) / 765f, fPos = (float)i / Math.Max(nLength - 1, 1);
                    points[i] = bHorizontal ? new PointF(fPos * fWidth, (1 - fLevel) * fHeight) : new PointF(fLevel * fWidth, fPos * fHeight);
                }
                if (nLength > 1)
                    e.Graphics.DrawLines(m_penProfile, points);
            }
            if (checkBox2.Checked && chkVLine.Checked && m_pointVLine != null)
                e.Graphics.DrawLine(m_penVLine, m_pointVLine[0], m_pointVLine[1]);
            if (m_bSpecify && m_pointSpecify != null && m_nSpecifyNum > 0)
                e.Graphics.DrawLine(Pens.Yellow, m_pointSpecify[0], m_pointSpecify[1]);
        }

        /// <summary>
        /// Draws the zoom ROI frame on the captured image while chkZoom is checked.
        /// </summary>
        private void picTDIImage_Paint(object sender, PaintEventArgs e)
        {
            if (chkZoom.Checked && picTDIImage.Image != null)
                e.Graphics.DrawRectangle(m_penZoom, m_nRoiX, m_nRoiY, m_nRoiWidth, m_nRoiHeight);
        }
    }
}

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
        /// size (the second point follows the cursor until it is clicked).
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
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

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Size at which the picture's Image is drawn in Zoom mode: the aspect ratio is kept and
        /// the tighter side fills the box (callers centre it themselves). 0, 0 without an image.
        /// </summary>
        private void GetPictureSize(PictureBox pic, out double dWidth, out double dHeight)
        {
            dWidth = 0;
            dHeight = 0;
            if (pic.Image == null)
                return;
            double dScale = Math.Min((double)pic.ClientSize.Width / pic.Image.Width, (double)pic.ClientSize.Height / pic.Image.Height);
            dWidth = pic.Image.Width * dScale;
            dHeight = pic.Image.Height * dScale;
        }

        private void GetPictureSize(PictureBox pic, out int nWidth, out int nHeight)
        {
            double dWidth, dHeight;
            GetPictureSize(pic, out dWidth, out dHeight);
            nWidth = (int)dWidth;
            nHeight = (int)dHeight;
        }

        private unsafe void CreateZoomImage(short* pShtSource, bool bCol, long lOffset, int nWidth, int nHeight, PictureBox pic)
        {
            CreateZoomImage(pShtSource, null, bCol, lOffset, nWidth, nHeight, pic);
        }

        private unsafe void CreateZoomImage(byte* pByteSource, bool bCol, long lOffset, int nWidth, int nHeight, PictureBox pic)
        {
            CreateZoomImage(null, pByteSource, bCol, lOffset, nWidth, nHeight, pic);
        }

        /// <summary>
        /// Copies the nWidth x nHeight region that starts at sample lOffset (rows of m_nImageWidth
        /// pixels, three interleaved samples for colour) out of the captured image. The region is
        /// kept as 16-bit samples in m_pShtZoom for the TIFF save (button52), mapped to 8 bits with
        /// the captured image's contrast and shown in pic.
        /// </summary>
        private unsafe void CreateZoomImage(short* pSht, byte* pByte, bool bCol, long lOffset, int nWidth, int nHeight, PictureBox pic)
        {
            if (pSht == null && pByte == null)
                return;
            int nBand = bCol ? 3 : 1;
            // The region is moved and cut to lie inside the image. The width stays a multiple of 4
            // so that a bitmap row is exactly nWidth * 3 bytes (CreateBitmap copies one block).
            nWidth = Math.Min(nWidth, m_nImageWidth) / 4 * 4;
            nHeight = Math.Min(nHeight, m_nImageHeight);
            if (nWidth <= 0 || nHeight <= 0)
                return;
            long lPixel = Math.Max(0, lOffset / nBand);
            int nX = (int)Math.Min(lPixel % m_nImageWidth, m_nImageWidth - nWidth);
            int nY = (int)Math.Min(lPixel / m_nImageWidth, m_nImageHeight - nHeight);

            if (m_pShtZoom != null)
                Marshal.FreeCoTaskMem((IntPtr)m_pShtZoom);
            int nLine = nWidth * nBand;
            m_pShtZoom = (short*)Marshal.AllocCoTaskMem(nLine * nHeight * 2);
            m_nZoomSizeX = nWidth;
            m_nZoomSizeY = nHeight;

            byte[] bytBmp = new byte[nWidth * nHeight * 3];
            for (int y = 0; y < nHeight; y++)
            {
                long lSrc = ((long)(nY + y) * m_nImageWidth + nX) * nBand;
                for (int i = 0; i < nLine; i++)
                {
                    // 16-bit samples are unsigned.
                    int s = (pSht != null) ? (ushort)pSht[lSrc + i] : pByte[lSrc + i];
                    m_pShtZoom[y * nLine + i] = (short)s;
                    // As in ImageEnhance: 16-bit colour uses each channel's range, every other kind
                    // the common one, and the channel order is reversed for the bitmap.
                    int c = i % nBand;
                    int nMin = (bCol && pSht != null) ? m_nTDIMinRGBLut[c] : m_nTDIMinLut;
                    int nMax = (bCol && pSht != null) ? m_nTDIMaxRGBLut[c] : m_nTDIMaxLut;
                    byte b = (byte)Math.Max(0, Math.Min(255, (s - nMin) * 255.0 / Math.Max(1, nMax - nMin)));
                    int o = (y * nWidth + i / nBand) * 3;
                    if (bCol)
                        bytBmp[o + 2 - c] = b;
                    else
                        bytBmp[o] = bytBmp[o + 1] = bytBmp[o + 2] = b;
                }
            }
            Image imgOld = pic.Image;
            CreateBitmap(bytBmp, nWidth, nHeight, pic);
            if (imgOld != null)
                imgOld.Dispose();
            // The controls that button64 disables when it clears the zoom.
            comboBox15.Enabled = true;
            button64.Enabled = true;
            button68.Enabled = true;
            button52.Enabled = true;
        }

        /// <summary>
        /// Checked with a captured image: shows the ROI marked on picTDIImage in pictureBox1.
        /// Unchecked by the control (sender set): clears the zoom and goes back to the live caption.
        /// Also called with null, null after the captured image is redrawn.
        /// </summary>
        private void chkZoom_CheckedChanged(object sender, EventArgs e)
        {
            if (chkZoom.Checked)
            {
                if (picTDIImage.Image == null)
                    return;
                label2.Text = "TDI Zoomed Image";
                m_formEnhance.SetCheckLeft(false);
                m_formEnhance.SetLeftRightStatus(false);
                ZoomImageEnhance();
            }
            else if (sender != null)
            {
                if (pictureBox1.Image != null)
                {
                    pictureBox1.Image.Dispose();
                    pictureBox1.Image = null;
                    pictureBox1.Refresh();
                }
                label2.Text = "Live Image";
                m_formEnhance.SetLeftRightStatus(true);
            }
            // Draws or removes the ROI frame.
            picTDIImage.Refresh();
        }
    }
}

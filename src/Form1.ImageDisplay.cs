/*
 * Draws the analysis plots and renders the stored and live images for the form. Selecting a row in
 * dataGridLineRate repaints a histogram of that row's ColumnTemp samples in pictureBox13.
 * btnCont_Click sorts the grid and sets m_bPlot so that pictureBox14 plots the two contrast
 * columns across all rows. ImageEnhance and ZoomImageEnhance read the unmanaged buffers chosen by
 * m_nImageKind and chkShading, map them to 8 bits with the TDI lookup limits, and pass the result
 * to CreateBitmap or CreateZoomImage. LiveStopEnhance does the same for the last live frame with
 * the live limits, and chkRoll_CheckedChanged starts and stops rolling live mode, locking controls
 * on start and restoring them on stop.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TIFFLIB;
using System.Runtime.InteropServices;
using System.Management;
using System.Media;

namespace TDIDemo
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Paints a histogram of the current grid row's ColumnTemp values over a white L-shaped
        /// axis, with one vertical bar per pixel column.
        /// </summary>
        private void pictureBox13_Paint(object sender, PaintEventArgs e)
        {
            // Draws only while the grid has focus, so a repaint while another control has focus
            // leaves the box without a histogram.
            if (!dataGridLineRate.Focused)
            {
                return;
            }

            if (dataGridLineRate.RowCount == 0)
            {
                return;
            }

            // The axis is a vertical line at x = 5 from y = 20 down to 10 px above the bottom,
            // then a line along the bottom to 10 px from the right edge.
            Pen wPen = new Pen(Color.White);
            Point[] points = {
                             new Point(5, 20),
                             new Point(5, pictureBox13.Height-10),
                             new Point(pictureBox13.Width-10, pictureBox13.Height-10)
                         };
            e.Graphics.DrawLines(wPen, points);

            // There is one bin per drawable pixel column, 15 px narrower than the box to leave the
            // side margins.
            int[] iHisVal = new int[pictureBox13.Width - 15];

            // This is the bin width in value units; the +1 keeps 3499 / scale below the bin count.
            // With Width - 15 at 350, scale is 3500 / 350 + 1 = 11, and 3499 lands in bin 318.
            int scale = 3500 / (pictureBox13.Width - 15)+1;
            // The cell is expected to hold the row's samples as a short[].
            short[] val = (short[])dataGridLineRate.CurrentRow.Cells["ColumnTemp"].Value;
            for (int i = 0; i < val.Length; i++)
            {
                // Values of 3500 and above are left out of the histogram rather than clipped into
                // the last bin.
                if (val[i] < 3500)
                {
                    int ind = val[i] / scale;
                    iHisVal[ind] += 1;
                }
            }


            // The tallest bin becomes the top of the y scale.
            int maxHistogram = iHisVal[0];
            for (int i = 0; i < pictureBox13.Width - 15; i++)
            {
                if (maxHistogram < iHisVal[i])
                {
                    maxHistogram = iHisVal[i];
                }
            }

            // Rounds the peak up to the next multiple of 1000 unless it is already a multiple of
            // 500. For example, 1234 becomes 2000, while 1500 and 2000 stay as they are.
            if ((maxHistogram % 500) != 0)
                maxHistogram = maxHistogram + 1000 - (maxHistogram % 1000);

            for (int i = 0; i < pictureBox13.Width - 15; i++)
            {
                float x = 5 + i;
                // Counts are scaled so that the rounded peak reaches Height - 30 px above the
                // baseline, which is y = 20, the top of the axis.
                float y = pictureBox13.Height - 10 - ((float)(pictureBox13.Height - 30) / (float)maxHistogram * iHisVal[i]);
                PointF pt0 = new PointF(x, y);
                y = pictureBox13.Height - 10;
                PointF pt1 = new PointF(x, y);
                // Bars are red when bColor is set and yellow otherwise; bColor also picks the
                // colour path in LiveStopEnhance.
                if (bColor)
                {
                    Pen wPenR = new Pen(Color.Red);
                    e.Graphics.DrawLine(wPenR, pt0, pt1);
                    wPenR.Dispose();
                }
                else
                {
                    Pen wPenY = new Pen(Color.Yellow);
                    e.Graphics.DrawLine(wPenY, pt0, pt1);
                    wPenY.Dispose();
                }
            }

            // The rounded peak is printed at the top left as the y-axis label.
            Font drawFont = new Font("Arial", 10);
            SolidBrush drawBrush = new SolidBrush(Color.White);
            e.Graphics.DrawString(maxHistogram.ToString(), drawFont, drawBrush, 2, 5);
            wPen.Dispose();
            drawFont.Dispose();
            drawBrush.Dispose();

        }


        /// <summary>
        /// Clicking a cell changes CurrentRow, so the histogram is repainted for the row just
        /// selected.
        /// </summary>
        private void dataGridLineRate_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            pictureBox13.Refresh();
        }

        /// <summary>
        /// Shows both plot boxes, enables the contrast plot and sorts by the second column, which
        /// gives the plot its x order.
        /// </summary>
        private void btnCont_Click(object sender, EventArgs e)
        {
            if (dataGridLineRate.RowCount == 0)
            {
                return;
            }

            pictureBox13.Visible = true;
            pictureBox14.Visible = true;
            m_bPlot = true;
            // pictureBox14_Paint reads rows in display order, so this sort sets the left-to-right
            // order of the points.
            dataGridLineRate.Sort(dataGridLineRate.Columns[1], ListSortDirection.Ascending);

            // m_bPlot has to be set before this repaint, or the paint handler returns without
            // drawing.
            pictureBox14.Refresh();

        }

        /// <summary>
        /// Draws two line plots across all rows: ColumnContrast in yellow and ColumnContrast2 in
        /// aqua. Each is scaled to its own minimum and maximum, so both fill the same height.
        /// </summary>
        private void pictureBox14_Paint(object sender, PaintEventArgs e)
        {
            int RowCount = dataGridLineRate.RowCount;

            // A line needs two rows: one row would divide the x step by zero.
            if (RowCount < 2)
            {
                return;
            }
            // Draws nothing until btnCont_Click has set m_bPlot.
            if(!m_bPlot)
            {
                return;
            }
            Pen wPen = new Pen(Color.White);
            Point[] points = {
                             new Point(5, 20),
                             new Point(5, pictureBox14.Height-10),
                             new Point(pictureBox14.Width-10, pictureBox14.Height-10)
                         };
            e.Graphics.DrawLines(wPen, points);

            // Values are read in the grid's current display order, which is the sorted order after
            // btnCont_Click.
            double[] val = new double[RowCount];
            for (int i = 0; i < RowCount; i++)
            {
                val[i] = Convert.ToDouble(dataGridLineRate.Rows[i].Cells["ColumnContrast"].Value);
            }

            // The lowest value maps to the baseline and the highest to y = 20.
            double high = val[0];
            double low = val[0];
            for (int i = 0; i < RowCount; i++)
            {
                if (high < val[i])
                {
                    high = val[i];
                }
                if (val[i] < low)
                {
                    low = val[i];
                }
            }
            PointF[] point1 = new PointF[RowCount];
            for (int i = 0; i < RowCount; i++)
            {
                // Integer division fixes the step between points, so the last point can fall short
                // of the right edge. With Width - 20 at 370 and 4 rows,
                // the step is 123 and x runs 10, 133, 256, 379.
                float x = 10 + ((pictureBox14.Width - 20) / (RowCount - 1) * i);
                // With Height at 230, low 10, high 30 and a value of 20, y = 230 - 10 - 200 * 0.5
                // = 120.
                float y = (float)(pictureBox14.Height - 10 - ((pictureBox14.Height - 30) * ((val[i] - low) / (high - low))));
                PointF pt = new PointF(x, y);
                point1.SetValue(pt, i);
            }
            Pen wPen1 = new Pen(Color.Yellow);
            e.Graphics.DrawLines(wPen1, point1);

            // The second series is read as integers; the float casts below keep its normalisation
            // from becoming integer division, which would give only 0 or 1.
            int[] val2 = new int[RowCount];
            for (int i = 0; i < RowCount; i++)
            {
                val2[i] = Convert.ToInt32(dataGridLineRate.Rows[i].Cells["ColumnContrast2"].Value);
            }

            int high2 = val2[0];
            int low2 = val2[0];
            for (int i = 0; i < RowCount; i++)
            {
                if (high2 < val2[i])
                {
                    high2 = val2[i];
                }

                if (val2[i] < low2)
                {
                    low2 = val2[i];
                }
            }
            PointF[] point2 = new PointF[RowCount];
            for (int i = 0; i < RowCount; i++)
            {
                // These are the same x positions as the first series, so the points of both lines
                // line up row by row.
                float x = 10 + ((pictureBox14.Width - 20) / (RowCount - 1) * i);
                float y = (float)(pictureBox14.Height - 10 - ((pictureBox14.Height - 30) * ((float)(val2[i] - low2) / (float)(high2 - low2))));
                PointF pt = new PointF(x, y);
                point2.SetValue(pt, i);
            }
            Pen wPen2 = new Pen(Color.Aqua);
            e.Graphics.DrawLines(wPen2, point2);
            wPen.Dispose();
            wPen1.Dispose();
            wPen2.Dispose();

        }






        /// <summary>
        /// Renders the whole stored image into picTDIImage as 8-bit, using the TDI lookup limits.
        /// m_nImageKind picks the path: 1 is three interleaved 16-bit channels, 2 is one 16-bit
        /// channel, 3 is three interleaved 8-bit channels, and 4 is one 8-bit channel.
        /// </summary>
        private unsafe void ImageEnhance()
        {
            // GHND is the Win32 flag pair for moveable, zero-initialised GlobalAlloc memory, so
            // each block must be locked with GlobalLock to get a pointer.
            const uint GHND = 0x0042;

            short* pShtSource;
            byte* pByteSource;
            // Shading-corrected buffers are used only when an image is already shown and
            // chkShading is ticked. Otherwise the raw buffers are used, and if neither raw buffer
            // exists nothing is drawn.
            if (picTDIImage.Image != null && chkShading.Checked)
            {
                // Both pointers are taken, but the switch below reads only the one that matches
                // m_nImageKind.
                pShtSource = m_pShtCorrection;
                pByteSource = m_pByteCorrection;
            }
            else if (m_pShtImage != null || m_pByteImage != null)
            {
                pShtSource = m_pShtImage;
                pByteSource = m_pByteImage;
            }
            else
            {
                return;
            }

            switch (m_nImageKind)
            {
                case 1:
                    {
                        // The pixel count is a long so that width times height cannot overflow int
                        // before the allocation sizes are computed.
                        long lPixelNum = ((long)m_nImageWidth * m_nImageHeight);
                        // Each of the three planes takes two bytes per pixel.
                        IntPtr hMemB = GlobalAlloc(GHND, lPixelNum * 2);
                        IntPtr hMemG = GlobalAlloc(GHND, lPixelNum * 2);
                        IntPtr hMemR = GlobalAlloc(GHND, lPixelNum * 2);

                        short* pInBluePixel = (short*)GlobalLock(hMemB);
                        short* pInGreenPixel = (short*)GlobalLock(hMemG);
                        short* pInRedPixel = (short*)GlobalLock(hMemR);

                        // Splits the interleaved source into planes: in each triple, offset 0 goes
                        // to the blue plane, offset 1 to green and offset 2 to red.
                        for (int i = 0; i < lPixelNum; i++)
                        {
                            pInBluePixel[i] = pShtSource[i * 3];
                            pInGreenPixel[i] = pShtSource[i * 3 + 1];
                            pInRedPixel[i] = pShtSource[i * 3 + 2];
                        }

                        // The 3-byte-per-pixel output is capped at 100 MiB. Above that, both sides
                        // are cut to an eighth and the width is rounded up to a multiple of 8. For
                        // example, 10000 × 5000 needs 150,000,000 bytes, so it becomes 1256 × 625,
                        // since 10000 / 8 = 1250 rounds up to 1256.
                        long lLimit = 100 * 1024 * 1024;
                        int nWidth, nHeight;
                        if (((long)m_nImageWidth * m_nImageHeight * 3) > lLimit)
                        { 
                            nWidth = m_nImageWidth / 8;
                            if (nWidth % 8 != 0)
                            {
                                nWidth = (nWidth / 8 + 1) * 8;
                            }
                            nHeight = m_nImageHeight / 8;
                        }
                        else
                        {
                            nWidth = m_nImageWidth;
                            nHeight = m_nImageHeight;
                        }
                        // These staging planes are at the output size, and ImageStrech fills them
                        // from the full-size planes.
                        short* pTmpB = (short*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);
                        short* pTmpG = (short*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);
                        short* pTmpR = (short*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);

                        ImageStrech(m_nImageWidth, m_nImageHeight, pInBluePixel, nWidth, nHeight, ref pTmpB);
                        ImageStrech(m_nImageWidth, m_nImageHeight, pInGreenPixel, nWidth, nHeight, ref pTmpG);
                        ImageStrech(m_nImageWidth, m_nImageHeight, pInRedPixel, nWidth, nHeight, ref pTmpR);

                        byte* pOutB = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);
                        byte* pOutG = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);
                        byte* pOutR = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);

                        // Each plane gets its own limits: index 0 for blue, 1 for green and 2 for
                        // red.
                        Image16to8(pTmpB, nWidth, nHeight, m_nTDIMaxRGBLut[0], m_nTDIMinRGBLut[0], ref pOutB);
                        Image16to8(pTmpG, nWidth, nHeight, m_nTDIMaxRGBLut[1], m_nTDIMinRGBLut[1], ref pOutG);
                        Image16to8(pTmpR, nWidth, nHeight, m_nTDIMaxRGBLut[2], m_nTDIMinRGBLut[2], ref pOutR);

                        // Reinterleaves with red first, the reverse of the source order, before
                        // rgb goes to CreateBitmap with the three-channel flag set.
                        byte[] rgb = new byte[nWidth * nHeight * 3];
                        for (int i = 0; i < nWidth * nHeight; i++)
                        {
                            rgb[i * 3] = pOutR[i];
                            rgb[i * 3 + 1] = pOutG[i];
                            rgb[i * 3 + 2] = pOutB[i];
                        }

                        CreateBitmap(rgb, true, nWidth, nHeight, picTDIImage);
                        // All unmanaged blocks are released after CreateBitmap returns; the Global
                        // blocks are unlocked before GlobalFree.
                        GlobalUnlock((IntPtr)pInBluePixel);
                        GlobalUnlock((IntPtr)pInGreenPixel);
                        GlobalUnlock((IntPtr)pInRedPixel);
                        GlobalFree(hMemB);
                        GlobalFree(hMemG);
                        GlobalFree(hMemR);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpB);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpG);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpR);
                        Marshal.FreeCoTaskMem((IntPtr)pOutB);
                        Marshal.FreeCoTaskMem((IntPtr)pOutG);
                        Marshal.FreeCoTaskMem((IntPtr)pOutR);
                    }
                    break;
                // A single 16-bit channel needs no plane split. The source goes straight to
                // ImageStrech and then to Image16to8 with the shared limits m_nTDIMaxLut and
                // m_nTDIMinLut.
                case 2:
                    {
                        long lLimit = 100 * 1024 * 1024;
                        int nWidth, nHeight;
                        if (((long)m_nImageWidth * m_nImageHeight * 3) > lLimit)
                        { 
                            nWidth = m_nImageWidth / 8;
                            if (nWidth % 8 != 0)
                            {
                                nWidth = (nWidth / 8 + 1) * 8;
                            }
                            nHeight = m_nImageHeight / 8;
                        }
                        else
                        {
                            nWidth = m_nImageWidth;
                            nHeight = m_nImageHeight;
                        }

                        short* pTmp = (short*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, pShtSource, nWidth, nHeight, ref pTmp);
                        byte* pOut = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);
                        Image16to8(pTmp, nWidth, nHeight, m_nTDIMaxLut, m_nTDIMinLut, ref pOut);
                        CreateBitmap(pOut, false, nWidth, nHeight, picTDIImage);

                        Marshal.FreeCoTaskMem((IntPtr)pTmp);
                        Marshal.FreeCoTaskMem((IntPtr)pOut);
                    }
                    break;
                // Three interleaved 8-bit channels use one byte per pixel per plane and are
                // otherwise split as in case 1.
                case 3:
                    {
                        long lPixelNum = ((long)m_nImageWidth * m_nImageHeight);
                        IntPtr hMemB = GlobalAlloc(GHND, lPixelNum);
                        IntPtr hMemG = GlobalAlloc(GHND, lPixelNum);
                        IntPtr hMemR = GlobalAlloc(GHND, lPixelNum);

                        byte* pInBluePixel = (byte*)GlobalLock(hMemB);
                        byte* pInGreenPixel = (byte*)GlobalLock(hMemG);
                        byte* pInRedPixel = (byte*)GlobalLock(hMemR);

                        for (int i = 0; i < lPixelNum; i++)
                        {
                            pInBluePixel[i] = pByteSource[i * 3];
                            pInGreenPixel[i] = pByteSource[i * 3 + 1];
                            pInRedPixel[i] = pByteSource[i * 3 + 2];
                        }

                        long lLimit = 100 * 1024 * 1024;
                        int nWidth, nHeight;
                        if (((long)m_nImageWidth * m_nImageHeight * 3) > lLimit)
                        { 
                            nWidth = m_nImageWidth / 8;
                            if (nWidth % 8 != 0)
                            {
                                nWidth = (nWidth / 8 + 1) * 8;
                            }
                            nHeight = m_nImageHeight / 8;
                        }
                        else
                        {
                            nWidth = m_nImageWidth;
                            nHeight = m_nImageHeight;
                        }
                        byte* pTmpB = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);
                        byte* pTmpG = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);
                        byte* pTmpR = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight * 2);

                        ImageStrech(m_nImageWidth, m_nImageHeight, pInBluePixel, nWidth, nHeight, ref pTmpB);
                        ImageStrech(m_nImageWidth, m_nImageHeight, pInGreenPixel, nWidth, nHeight, ref pTmpG);
                        ImageStrech(m_nImageWidth, m_nImageHeight, pInRedPixel, nWidth, nHeight, ref pTmpR);

                        byte[] rgb = new byte[nWidth * nHeight * 3];

                        // Applies a linear stretch, (value - min) / ((max - min) / 255), clamped
                        // to 0..255. With limits 20 and 220, the divisor is about 0.784, so 120
                        // maps to 127.5, which the cast truncates to 127. Unlike case 1, all three
                        // channels share one pair of limits.
                        double dDivisor = (m_nTDIMaxLut - m_nTDIMinLut) / 255.0;
                        for (int i = 0; i < nWidth * nHeight; i++)
                        {
                            // Red is written first, as in case 1.
                            rgb[i * 3] = (byte)Math.Min(255, Math.Max(0, (pTmpR[i] - m_nTDIMinLut) / dDivisor));
                            rgb[i * 3 + 1] = (byte)Math.Min(255, Math.Max(0, (pTmpG[i] - m_nTDIMinLut) / dDivisor));
                            rgb[i * 3 + 2] = (byte)Math.Min(255, Math.Max(0, (pTmpB[i] - m_nTDIMinLut) / dDivisor));
                        }

                        CreateBitmap(rgb, true, nWidth, nHeight, picTDIImage);
                        GlobalUnlock((IntPtr)pInBluePixel);
                        GlobalUnlock((IntPtr)pInGreenPixel);
                        GlobalUnlock((IntPtr)pInRedPixel);
                        GlobalFree(hMemB);
                        GlobalFree(hMemG);
                        GlobalFree(hMemR);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpB);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpG);
                        Marshal.FreeCoTaskMem((IntPtr)pTmpR);
                    }
                    break;
                // A single 8-bit channel is stretched, then mapped in place in pTmp with the same
                // linear formula before it is drawn.
                case 4:
                    {
                        long lLimit = 100 * 1024 * 1024;
                        int nWidth, nHeight;
                        if (((long)m_nImageWidth * m_nImageHeight * 3) > lLimit)
                        { 
                            nWidth = m_nImageWidth / 8;
                            if (nWidth % 8 != 0)
                            {
                                nWidth = (nWidth / 8 + 1) * 8;
                            }
                            nHeight = m_nImageHeight / 8;
                        }
                        else
                        {
                            nWidth = m_nImageWidth;
                            nHeight = m_nImageHeight;
                        }
                        byte* pTmp = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);

                        ImageStrech(m_nImageWidth, m_nImageHeight, pByteSource, nWidth, nHeight, ref pTmp);

                        double dDivisor = (m_nTDIMaxLut - m_nTDIMinLut) / 255.0;
                        for (int y = 0; y < nHeight; y++)
                        {
                            for (int x = 0; x < nWidth; x++)
                            {
                                pTmp[y * nWidth + x] = (byte)Math.Min(255, Math.Max(0, (pTmp[y * nWidth + x] - m_nTDIMinLut) / dDivisor));
                            }
                        }

                        CreateBitmap(pTmp, false, nWidth, nHeight, picTDIImage);
                        Marshal.FreeCoTaskMem((IntPtr)pTmp);
                    }
                    break;
            }
        }

        /// <summary>
        /// When chkZoom is ticked, renders the ROI selected on picTDIImage at source resolution
        /// into pictureBox1. It reads the shading-corrected or raw buffer according to chkShading.
        /// </summary>
        private unsafe void ZoomImageEnhance()
        {
            if (chkZoom.Checked)
            {
                double dPicWidth, dPicHeight;
                // GetPictureSize gives the displayed size of the image inside picTDIImage, and the
                // margins below treat that image as centred.
                GetPictureSize(picTDIImage, out dPicWidth, out dPicHeight);

                double dOffsetX, dOffsetY;
                double ratio;
                int width;
                long offset = 0;

                // These are the margins between the control edge and the centred image; they are
                // subtracted from ROI coordinates to make them image-relative.
                dOffsetX = picTDIImage.Width / 2.0 - dPicWidth / 2.0;
                dOffsetY = picTDIImage.Height / 2.0 - dPicHeight / 2.0;

                // Source pixels per displayed pixel, taken from the width and used for both axes.
                ratio = m_nImageWidth / dPicWidth;

                // Converts the ROI width to source pixels and rounds it up to a multiple of 4. For
                // example, 33 displayed px at ratio 10 give 330, which becomes 332.
                double dZoomWidth = m_nRoiWidth * ratio;
                if (dZoomWidth % 4.0 != 0.0)
                {
                    width = ((int)(dZoomWidth/4.0)+1)*4;
                }
                else
                {
                    width = (int)dZoomWidth;
                }

                int height = (int)(m_nRoiHeight * ratio);

                switch (m_nImageKind)
                {
                    case 1:
                        // The offset is an element index: row × image width + column, times 3 for
                        // the three-channel kinds 1 and 3. For example, with picTDIImage 800 wide
                        // and a displayed width of 400, the margin is 200; at ratio 10, an ROI X
                        // of 250 gives column 500.
                        offset = (((long)((m_nRoiY - dOffsetY) * ratio)) * m_nImageWidth + ((long)((m_nRoiX - dOffsetX) * ratio))) * 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, true, offset, width, height, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, true, offset, width, height, pictureBox1);
                        }
                        break;
                    case 2:
                        offset = ((long)((m_nRoiY - dOffsetY) * ratio)) * m_nImageWidth + ((long)((m_nRoiX - dOffsetX) * ratio));
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, false, offset, width, height, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, false, offset, width, height, pictureBox1);
                        }
                        break;
                    case 3:
                        offset = (((long)((m_nRoiY - dOffsetY) * ratio)) * m_nImageWidth + ((long)((m_nRoiX - dOffsetX) * ratio))) * 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, true, offset, width, height, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, true, offset, width, height, pictureBox1);
                        }
                        break;
                    case 4:
                        offset = ((long)((m_nRoiY - dOffsetY) * ratio)) * m_nImageWidth + ((long)((m_nRoiX - dOffsetX) * ratio));
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, false, offset, width, height, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, false, offset, width, height, pictureBox1);
                        }
                        break;
                    // Any other image kind draws nothing.
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Re-renders the last live frame in pictureBox1 with the live lookup limits, and does
        /// nothing before a frame has been shown there. The frame height is the buffer length
        /// divided by cxImage.
        /// </summary>
        private void LiveStopEnhance()
        {
            if (pictureBox1.Image != null)
            {
                if (bColor)
                {
                    // Each channel uses its own limits, with index 0 for red, 1 for green and 2
                    // for blue.
                    byte[] imgBuf = new byte[imgBufR.Length * 3];
                    for (int i = 0; i < imgBufR.Length; i++)
                    {
                        // Byte 0 takes blue and byte 2 takes red, the opposite order to the rgb
                        // buffers built in ImageEnhance. For example, with limits 100..1100, a
                        // value of 600 gives 500 × 255 / 1000 = 127.5, which becomes 127.
                        imgBuf[i * 3] = (byte)Math.Min(255, Math.Max(0, (imgBufB[i] - m_nLiveMinRGBLut[2]) * 255.0 / (m_nLiveMaxRGBLut[2] - m_nLiveMinRGBLut[2])));
                        imgBuf[i * 3 + 1] = (byte)Math.Min(255, Math.Max(0, (imgBufG[i] - m_nLiveMinRGBLut[1]) * 255.0 / (m_nLiveMaxRGBLut[1] - m_nLiveMinRGBLut[1])));
                        imgBuf[i * 3 + 2] = (byte)Math.Min(255, Math.Max(0, (imgBufR[i] - m_nLiveMinRGBLut[0]) * 255.0 / (m_nLiveMaxRGBLut[0] - m_nLiveMinRGBLut[0])));
                    }
                    CreateBitmap(imgBuf, true, cxImage, imgBufR.Length / cxImage, pictureBox1);
                }
                else
                {
                    // 16-bit mono goes through Image16to8 into a one-channel bitmap. 8-bit mono is
                    // expanded into three equal bytes and drawn as a three-channel bitmap.
                    if (nDataBits == 16)
                    {
                        byte[] imgBuf = new byte[imgBufBW.Length];
                        Image16to8(imgBufBW, cxImage, imgBufBW.Length / cxImage, nMaxLutVal, nMinLutVal, ref imgBuf);
                        CreateBitmap(imgBuf, false, cxImage, imgBufBW.Length / cxImage, pictureBox1);
                    }
                    else
                    {
                        byte[] imgBuf = new byte[imgBufBW8.Length * 3];
                        // This is the same linear mapping as in ImageEnhance, with the mono limits
                        // nMaxLutVal and nMinLutVal.
                        double dMag = (nMaxLutVal - nMinLutVal) / 255.0;
                        for (int i = 0; i < imgBufBW8.Length; i++)
                        {
                            imgBuf[i * 3] = (byte)Math.Min(255, Math.Max(0, (imgBufBW8[i] - nMinLutVal) / dMag));
                            imgBuf[i * 3 + 1] = (byte)Math.Min(255, Math.Max(0, (imgBufBW8[i] - nMinLutVal) / dMag));
                            imgBuf[i * 3 + 2] = (byte)Math.Min(255, Math.Max(0, (imgBufBW8[i] - nMinLutVal) / dMag));
                        }
                        CreateBitmap(imgBuf, true, cxImage, imgBufBW8.Length / cxImage, pictureBox1);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick the colour of m_penVLine, starting from its current colour; a
        /// cancelled dialog leaves it unchanged. The pen is changed in place, so the new colour
        /// applies wherever m_penVLine is next used.
        /// </summary>
        private void btnLineColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = m_penVLine.Color;
            DialogResult dr = dialog.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                m_penVLine.Color = dialog.Color;
            }
        }

        /// <summary>
        /// Toggles rolling live mode based on bStart, not on chkRoll.Checked. When live is not
        /// running, it locks the acquisition and zoom controls and starts; otherwise it stops and
        /// re-enables them.
        /// </summary>
        private unsafe void chkRoll_CheckedChanged(object sender, EventArgs e)
        {
            if (!bStart)
            {
                // m_nSpecifyNum is reset only when specify points exist.
                if (m_pointSpecify != null)
                {
                    m_nSpecifyNum = 0;
                }
                
                chkRoll.Text = " Stop  Live ";
                checkBox2.Enabled = false;
                comboBox6.Enabled = false;
                comboBox5.Enabled = false;
                comboBox2.Enabled = false;
                // Saves whether the shading and subtract buttons were enabled, so the stop branch
                // restores exactly that state instead of enabling them outright.
                m_bBtnSetShading = button41.Enabled;
                m_bBtnSetSubtract = btnSetSubtract.Enabled;
                button41.Enabled = false;
                btnSetSubtract.Enabled = false;
                comboBox3.Enabled = false;
                trackBar3.Enabled = false;
                checkBox11.Enabled = false;
                // Zoom modes are switched off because live frames replace pictureBox1's image.
                chkZoomSetting.Checked = false;
                chkZoomSetting.Enabled = false;
                m_bSpecify = false;
                textScaleSize.Enabled = false;
                btnPixelSize.Enabled = false;
                textPixelSize.Enabled = false;
                pictureBox13.Visible = false;
                pictureBox14.Visible = false;
                chkZoom.Enabled = false;
                chkZoom.Checked = false;
                button52.Enabled = true;

                // In maintenance mode a log file is opened for the live session, and the stop
                // branch closes it under the same flag.
                if (m_bMaintenance)
                {
                    m_streamW = new StreamWriter(@"C:\test.txt");
                }

                // Removes child controls overlaid on pictureBox1 and repaints the form before the
                // first live frame.
                pictureBox1.Controls.Clear();
                Refresh();
                StartRollingLive();
                m_formEnhance.SetCheckLeft(true);
            }
            else
            {
                StopRollingLive();
                chkRoll.Text = " Rolling Live";
                checkBox11.Enabled = true;
                // These helpers re-apply sensor mode, pixel depth and trigger source, and they
                // decide which of those controls become enabled again.
                CheckSensorMode();
                CheckBitsPixel();
                CheckTriggerSource();
                checkBox2.Enabled = true;

                // Zoom is offered again only if a stored image buffer exists, and the zoom
                // settings stay disabled.
                if ((UIntPtr)m_pShtImage != UIntPtr.Zero || (UIntPtr)m_pByteImage != UIntPtr.Zero)
                {
                    chkZoom.Enabled = true;
                    chkZoomSetting.Enabled = false;
                }
                if (m_bBtnSetShading)
                {
                    button41.Enabled = true;
                }
                if (m_bBtnSetSubtract)
                {
                    btnSetSubtract.Enabled = true;
                }

                if (m_bMaintenance)
                {
                    m_streamW.Close();
                }

                // With auto enhance on, the enhance form receives the limits computed during live.
                // For colour, it gets the channel chosen by GetRGB, which indexes the live RGB
                // limit arrays.
                if (m_formEnhance.IsAutoEnhanceChecked())
                {
                    if (bColor)
                    {
                        int RGB = m_formEnhance.GetRGB();
                        m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[RGB], m_nLiveMinRGBLut[RGB]);
                    }
                    else
                    {
                        m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);
                    }
                }
            }
        }
    }
}

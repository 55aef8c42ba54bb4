/*
 * Builds per-column shading and background profiles from a single TDI scan, applies flat-field
 * correction to the stored image, and draws reduced previews into picTDIImage. The two acquisition
 * handlers set up the camera and stage, fill the shared image buffer through Sequential, and
 * average it down the rows into m_pShtShading/m_pByteShading or
 * m_pShtBackground/m_pByteBackground. Both handlers then restore the trigger source and sensor
 * mode they saved. ShadingCorrection reads those profiles with m_pShtImage or m_pByteImage, takes
 * its path from whether the 16-bit pointer is null, and writes m_pShtCorrection or
 * m_pByteCorrection, while ReturnImage redraws the uncorrected buffer. m_nImageKind (1 and 3
 * colour, 2 and 4 grey, 1 and 2 sixteen-bit) picks the preview path, and LoadParam copies saved
 * settings into the form controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Management;

using System.Drawing.Imaging;
namespace TDIDemo {
    public partial class Form1 : Form {
        /// <summary>
        /// Divides each sample by the shading profile value for its column and band, then
        /// multiplies by one reference level, so a column that read dim in the shading scan is
        /// raised in proportion; when a background profile exists it is subtracted first. It needs
        /// a shading buffer of the same bit depth as the image, and m_nOneLineWidth equal to the
        /// image width, because the profile is indexed by the sample index modulo one row. Example:
        /// profile 100, reference 300, pixel 150, no background gives 150*300/100 = 450.
        /// </summary>
        private unsafe void ShadingCorrection() {
            // Colour kinds 1 and 3 hold three interleaved samples per pixel, so every buffer
            // length and row length below is multiplied by this band count.
            int nImgBandNum = 1;
            if (m_nImageKind == 1 || m_nImageKind == 3) {
                nImgBandNum = 3;
            }
            // Releases the previous correction result before reallocating. Both pointers are
            // unlocked and nulled because a run sets only one of them, and this way neither depth
            // keeps a stale pointer.
            GlobalUnlock((IntPtr)m_pShtCorrection);
            GlobalUnlock((IntPtr)m_pByteCorrection);
            GlobalFree(m_ipCorrectionMem);
            m_pShtCorrection = null;
            m_pByteCorrection = null;
            unsafe {
                // A non-null 16-bit image pointer selects the 16-bit path; otherwise the 8-bit
                // image, shading and background buffers are used.
                if (m_pShtImage != null) {
                    // Zero-initialised result buffer of two bytes per sample, the same sample
                    // count as the image.
                    m_ipCorrectionMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT,
                                                    (long)m_nImageWidth * m_nImageHeight * nImgBandNum * 2);
                    m_pShtCorrection = (short*)GlobalLock(m_ipCorrectionMem);
                    // One row of profile samples; for colour it holds three per pixel in the same
                    // interleaved order as the image rows.
                    int nWidthTemp = m_nOneLineWidth * nImgBandNum;
                    // Working copy of the profile in task memory, freed right after the correction
                    // loop and before the preview is built.
                    short* pShtTemp = (short*)Marshal.AllocCoTaskMem(nWidthTemp * 2);

                    for (int i = 0; i < nWidthTemp; i++) {
                        pShtTemp[i] = m_pShtShading[i];
                    }
                    int nShtMaxValue;
                    // Reference level: the profile maximum when the Max option is checked, else
                    // the integer mean of the profile. Example: profile 100, 200, 300 gives 300
                    // with Max and 200 with the average. The running sum is an int.
                    if (radioMax.Checked) {
                        nShtMaxValue = pShtTemp[0];
                        for (int i = 1; i < nWidthTemp; i++) {
                            nShtMaxValue = Math.Max(nShtMaxValue, pShtTemp[i]);
                        }
                    } else {
                        int nSum = 0;
                        for (int i = 0; i < nWidthTemp; i++) {
                            nSum += pShtTemp[i];
                        }
                        nShtMaxValue = nSum / nWidthTemp;
                    }
                    // Walks the whole image as one flat array. i % nWidthTemp is the position
                    // within a row, so every row is scaled by the same profile and background
                    // entry for that column and band.
                    for (long i = 0; i < (long)m_nImageWidth * m_nImageHeight * nImgBandNum; i++) {
                        // A zero profile entry would divide by zero, so that sample is copied
                        // through unchanged.
                        if (pShtTemp[i % nWidthTemp] != 0) {
                            if (m_pShtBackground != null) {
                                // The background is subtracted before scaling, so a sample below
                                // its background gives a negative result; the short cast keeps
                                // only the low 16 bits of the int quotient.
                                m_pShtCorrection[i] = (short)((m_pShtImage[i] - m_pShtBackground[i % nWidthTemp]) * nShtMaxValue / pShtTemp[i % nWidthTemp]);
                            } else {
                                m_pShtCorrection[i] = (short)(m_pShtImage[i] * nShtMaxValue / pShtTemp[i % nWidthTemp]);
                            }
                        } else {
                            m_pShtCorrection[i] = m_pShtImage[i];
                        }
                    }
                    Marshal.FreeCoTaskMem((IntPtr)pShtTemp);

                    #region Display
                    // Kind 1 preview: the interleaved colour samples are split into three planes
                    // so that each plane can be reduced on its own.
                    if (m_nImageKind == 1) {
                        short[] sbdData1 = new short[m_nImageWidth * m_nImageHeight];
                        short[] sbdData2 = new short[m_nImageWidth * m_nImageHeight];
                        short[] sbdData3 = new short[m_nImageWidth * m_nImageHeight];
                        for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++) {
                            sbdData1[i] = m_pShtCorrection[i * 3];
                            sbdData2[i] = m_pShtCorrection[i * 3 + 1];
                            sbdData3[i] = m_pShtCorrection[i * 3 + 2];
                        }
                        // Preview width is one eighth of the image width, rounded up to a multiple
                        // of 8: width 2000 gives 250, and since 250 % 8 is 2 it becomes 256, while
                        // 4096 gives 512 unchanged. Height is one eighth, truncated.
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        short[] sbdStrech1 = new short[nStrechWidth * nStrechHeight];
                        short[] sbdStrech2 = new short[nStrechWidth * nStrechHeight];
                        short[] sbdStrech3 = new short[nStrechWidth * nStrechHeight];
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData1, nStrechWidth, nStrechHeight, ref sbdStrech1);
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData2, nStrechWidth, nStrechHeight, ref sbdStrech2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData3, nStrechWidth, nStrechHeight, ref sbdStrech3);
                        short[] sbdStrech = new short[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechWidth * nStrechHeight; i++) {
                            // Reinterleaves the reduced planes with the third plane written first,
                            // so the band order in the preview is the reverse of the stored order.
                            sbdStrech[i * 3] = sbdStrech3[i];
                            sbdStrech[i * 3 + 1] = sbdStrech2[i];
                            sbdStrech[i * 3 + 2] = sbdStrech1[i];
                        }
                        byte[] bytData = new byte[nStrechWidth * nStrechHeight * 3];
                        // Passes the interleaved 16-bit preview as one plane nStrechWidth*3
                        // samples wide, so all three bands go through a single 8-bit conversion.
                        Image16to8(sbdStrech, nStrechWidth * 3, nStrechHeight, ref bytData);

                        CreateBitmap(bytData, nStrechWidth, nStrechHeight, picTDIImage);
                    } else //(m_nImageKind == 2)
                      {
                        // Grey 16-bit preview, taken on this path for any kind other than 1:
                        // reduce the single plane, convert it to 8 bits, then copy each grey byte
                        // into all three slots of a 24-bit pixel.
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        // Both task-memory buffers are freed after CreateBitmap has been given the
                        // managed array built from them.
                        short* pStrechImage = (short*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight * 2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, m_pShtCorrection, nStrechWidth, nStrechHeight, ref pStrechImage);
                        byte* pByteImage = (byte*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight);
                        Image16to8(pStrechImage, nStrechWidth, nStrechHeight, ref pByteImage);

                        byte[] pTDIImage = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechHeight; i++) {
                            // j advances by one three-byte pixel, so j / 3 is the pixel column in
                            // the grey plane and the three writes fill one pixel.
                            for (int j = 0; j < nStrechWidth * 3; j += 3) {
                                pTDIImage[i * nStrechWidth * 3 + j] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 1] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 2] = pByteImage[i * nStrechWidth + j / 3];
                            }
                        }
                        CreateBitmap(pTDIImage, nStrechWidth, nStrechHeight, picTDIImage);
                        Marshal.FreeCoTaskMem((IntPtr)pStrechImage);
                        Marshal.FreeCoTaskMem((IntPtr)pByteImage);
                    }
                    #endregion
                } else {
                    // 8-bit path: one byte per sample, with the byte shading buffer and, when
                    // present, the byte background buffer.
                    m_ipCorrectionMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT,
                                                    (long)m_nImageWidth * m_nImageHeight * nImgBandNum);
                    m_pByteCorrection = (byte*)GlobalLock(m_ipCorrectionMem);
                    int nWidthTemp = m_nOneLineWidth * nImgBandNum;
                    byte* pByteTemp = (byte*)Marshal.AllocCoTaskMem(nWidthTemp);

                    for (int i = 0; i < nWidthTemp; i++) {
                        pByteTemp[i] = m_pByteShading[i];
                    }
                    // Same choice between maximum and integer mean as the 16-bit path, taken over
                    // the byte profile.
                    int nByMaxValue;
                    if (radioMax.Checked) {
                        nByMaxValue = pByteTemp[0];
                        for (int i = 1; i < nWidthTemp; i++) {
                            nByMaxValue = Math.Max(nByMaxValue, pByteTemp[i]);
                        }
                    } else {
                        int nSum = 0;
                        for (int i = 0; i < nWidthTemp; i++) {
                            nSum += pByteTemp[i];
                        }
                        nByMaxValue = nSum / nWidthTemp;
                    }
                    for (long i = 0; i < (long)m_nImageWidth * m_nImageHeight * nImgBandNum; i++) {
                        if (pByteTemp[i % nWidthTemp] != 0) {
                            if (m_pByteBackground != null) {
                                // The arithmetic is done in int and then cast, so a result above
                                // 255 keeps only its low eight bits: 200*250/100 = 500 is stored
                                // as 244.
                                m_pByteCorrection[i] = (byte)((m_pByteImage[i] - m_pByteBackground[i % nWidthTemp]) * nByMaxValue / pByteTemp[i % nWidthTemp]);
                            } else {
                                m_pByteCorrection[i] = (byte)(m_pByteImage[i] * nByMaxValue / pByteTemp[i % nWidthTemp]);
                            }
                        } else {
                            m_pByteCorrection[i] = m_pByteImage[i];
                        }
                    }
                    Marshal.FreeCoTaskMem((IntPtr)pByteTemp);

                    #region Display
                    // Kind 3 colour preview: same split, reduce and reversed reinterleave as kind
                    // 1, but the bytes go to CreateBitmap directly with no depth conversion.
                    if (m_nImageKind == 3) {
                        byte[] bytData1 = new byte[m_nImageWidth * m_nImageHeight];
                        byte[] bytData2 = new byte[m_nImageWidth * m_nImageHeight];
                        byte[] bytData3 = new byte[m_nImageWidth * m_nImageHeight];
                        for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++) {
                            bytData1[i] = m_pByteCorrection[i * 3];
                            bytData2[i] = m_pByteCorrection[i * 3 + 1];
                            bytData3[i] = m_pByteCorrection[i * 3 + 2];
                        }
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        byte[] bytStrech1 = new byte[nStrechWidth * nStrechHeight];
                        byte[] bytStrech2 = new byte[nStrechWidth * nStrechHeight];
                        byte[] bytStrech3 = new byte[nStrechWidth * nStrechHeight];
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData1, nStrechWidth, nStrechHeight, ref bytStrech1);
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData2, nStrechWidth, nStrechHeight, ref bytStrech2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData3, nStrechWidth, nStrechHeight, ref bytStrech3);
                        byte[] bytStrech = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechWidth * nStrechHeight; i++) {
                            bytStrech[i * 3] = bytStrech3[i];
                            bytStrech[i * 3 + 1] = bytStrech2[i];
                            bytStrech[i * 3 + 2] = bytStrech1[i];
                        }
                        CreateBitmap(bytStrech, nStrechWidth, nStrechHeight, picTDIImage);
                    } else //(m_nImageKind == 4)
                      {
                        // Grey 8-bit preview for any kind other than 3 on this path: reduce the
                        // plane, then repeat each byte three times per pixel.
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        byte* pByteImage = (byte*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight * 2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, m_pByteCorrection, nStrechWidth, nStrechHeight, ref pByteImage);

                        byte[] pTDIImage = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechHeight; i++) {
                            for (int j = 0; j < nStrechWidth * 3; j += 3) {
                                pTDIImage[i * nStrechWidth * 3 + j] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 1] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 2] = pByteImage[i * nStrechWidth + j / 3];
                            }
                        }
                        CreateBitmap(pTDIImage, nStrechWidth, nStrechHeight, picTDIImage);
                        Marshal.FreeCoTaskMem((IntPtr)pByteImage);
                    }
                    #endregion
                }
            }

            // Calls the zoom checkbox handler directly, with null sender and arguments, once the
            // new preview has been drawn.
            chkZoom_CheckedChanged(null, null);
        }

        /// <summary>
        /// Redraws the uncorrected image from m_pShtImage or m_pByteImage using the same
        /// reduced-preview steps as ShadingCorrection, chosen by m_nImageKind. A kind outside 1 to
        /// 4 draws nothing, but the zoom handler still runs. The buffer for the kind's bit depth
        /// must be allocated and hold m_nImageWidth*m_nImageHeight samples per band.
        /// </summary>
        private void ReturnImage()
        {
            unsafe {
                switch (m_nImageKind) {
                // Kind 1, 16-bit colour: deinterleave, reduce each band, reinterleave with the
                // bands reversed, then convert to 8 bits as one plane three times as wide.
                case 1: {
                        short[] sbdData1 = new short[m_nImageWidth * m_nImageHeight];
                        short[] sbdData2 = new short[m_nImageWidth * m_nImageHeight];
                        short[] sbdData3 = new short[m_nImageWidth * m_nImageHeight];
                        for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++) {
                            sbdData1[i] = m_pShtImage[i * 3];
                            sbdData2[i] = m_pShtImage[i * 3 + 1];
                            sbdData3[i] = m_pShtImage[i * 3 + 2];
                        }
                        // Same width rule as above: one eighth of the width, rounded up to a
                        // multiple of 8.
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        short[] sbdStrech1 = new short[nStrechWidth * nStrechHeight];
                        short[] sbdStrech2 = new short[nStrechWidth * nStrechHeight];
                        short[] sbdStrech3 = new short[nStrechWidth * nStrechHeight];
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData1, nStrechWidth, nStrechHeight, ref sbdStrech1);
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData2, nStrechWidth, nStrechHeight, ref sbdStrech2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, sbdData3, nStrechWidth, nStrechHeight, ref sbdStrech3);
                        short[] sbdStrech = new short[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechWidth * nStrechHeight; i++) {
                            sbdStrech[i * 3] = sbdStrech3[i];
                            sbdStrech[i * 3 + 1] = sbdStrech2[i];
                            sbdStrech[i * 3 + 2] = sbdStrech1[i];
                        }
                        byte[] bytData = new byte[nStrechWidth * nStrechHeight * 3];
                        Image16to8(sbdStrech, nStrechWidth * 3, nStrechHeight, ref bytData);

                        CreateBitmap(bytData, nStrechWidth, nStrechHeight, picTDIImage);
                    }
                    break;

                // Kind 2, 16-bit grey: reduce, convert to 8 bits, then replicate each byte into a
                // three-byte pixel.
                case 2: {
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        short* pStrechImage = (short*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight * 2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, m_pShtImage, nStrechWidth, nStrechHeight, ref pStrechImage);
                        byte* pByteImage = (byte*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight);
                        Image16to8(pStrechImage, nStrechWidth, nStrechHeight, ref pByteImage);

                        byte[] pTDIImage = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechHeight; i++) {
                            for (int j = 0; j < nStrechWidth * 3; j += 3) {
                                pTDIImage[i * nStrechWidth * 3 + j] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 1] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 2] = pByteImage[i * nStrechWidth + j / 3];
                            }
                        }
                        CreateBitmap(pTDIImage, nStrechWidth, nStrechHeight, picTDIImage);
                        Marshal.FreeCoTaskMem((IntPtr)pStrechImage);
                        Marshal.FreeCoTaskMem((IntPtr)pByteImage);
                    }
                    break;

                // Kind 3, 8-bit colour: the same steps as kind 1, without the depth conversion.
                case 3: {
                        byte[] bytData1 = new byte[m_nImageWidth * m_nImageHeight];
                        byte[] bytData2 = new byte[m_nImageWidth * m_nImageHeight];
                        byte[] bytData3 = new byte[m_nImageWidth * m_nImageHeight];
                        for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++) {
                            bytData1[i] = m_pByteImage[i * 3];
                            bytData2[i] = m_pByteImage[i * 3 + 1];
                            bytData3[i] = m_pByteImage[i * 3 + 2];
                        }
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        byte[] bytStrech1 = new byte[nStrechWidth * nStrechHeight];
                        byte[] bytStrech2 = new byte[nStrechWidth * nStrechHeight];
                        byte[] bytStrech3 = new byte[nStrechWidth * nStrechHeight];
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData1, nStrechWidth, nStrechHeight, ref bytStrech1);
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData2, nStrechWidth, nStrechHeight, ref bytStrech2);
                        ImageStrech(m_nImageWidth, m_nImageHeight, bytData3, nStrechWidth, nStrechHeight, ref bytStrech3);
                        byte[] bytStrech = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechWidth * nStrechHeight; i++) {
                            bytStrech[i * 3] = bytStrech3[i];
                            bytStrech[i * 3 + 1] = bytStrech2[i];
                            bytStrech[i * 3 + 2] = bytStrech1[i];
                        }
                        CreateBitmap(bytStrech, nStrechWidth, nStrechHeight, picTDIImage);
                    }
                    break;

                // Kind 4, 8-bit grey: reduce and replicate; this task-memory buffer is sized at
                // one byte per preview pixel.
                case 4: {
                        int nStrechWidth = m_nImageWidth / 8;
                        if (nStrechWidth % 8 != 0)
                            nStrechWidth = (nStrechWidth / 8 + 1) * 8;
                        int nStrechHeight = m_nImageHeight / 8;
                        byte* pByteImage = (byte*)Marshal.AllocCoTaskMem(nStrechWidth * nStrechHeight);
                        ImageStrech(m_nImageWidth, m_nImageHeight, m_pByteImage, nStrechWidth, nStrechHeight, ref pByteImage);

                        byte[] pTDIImage = new byte[nStrechWidth * nStrechHeight * 3];
                        for (int i = 0; i < nStrechHeight; i++) {
                            for (int j = 0; j < nStrechWidth * 3; j += 3) {
                                pTDIImage[i * nStrechWidth * 3 + j] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 1] = pByteImage[i * nStrechWidth + j / 3];
                                pTDIImage[i * nStrechWidth * 3 + j + 2] = pByteImage[i * nStrechWidth + j / 3];
                            }
                        }
                        CreateBitmap(pTDIImage, nStrechWidth, nStrechHeight, picTDIImage);
                        Marshal.FreeCoTaskMem((IntPtr)pByteImage);
                    }
                    break;
                }
            }
            chkZoom_CheckedChanged(null, null);
        }

        /// <summary>
        /// Acquires one scan of cyImage lines and averages it down the rows into the per-column
        /// shading profile used by ShadingCorrection. Does nothing unless bStageON is set. The
        /// sensor mode and trigger source are saved before ChangeTDImode and restored at the end
        /// whether or not Sequential succeeds. The earlier profile is freed before scanning, so a
        /// failed scan leaves no profile at all.
        /// </summary>
        private unsafe void btnShadeAcq_Click(object sender,EventArgs e) {
            if (!bStageON)
                return;
            // While bStart is set, these two checkboxes are cleared before scanning; one of them
            // is autofocus.
            if (bStart) {
                if (checkBox2.Checked)
                    checkBox2.Checked = false;
                if (checkBox11.Checked)       // Autofocus ON
                    checkBox11.Checked = false;
            }
            toolStripStatusLabel1.Text = "Acquiring shading image...";
            // Forces a repaint so the status text appears before the blocking acquisition starts.
            this.Refresh();

            this.Cursor = Cursors.WaitCursor;

            // The values saved here are written back at the end of the method, after the stage has
            // stopped.
            int nSensorModeTemp = GetSensorMode();
            int nTrigSrcTemp = GetTriggerSource();

            // If switching to TDI mode fails, only the status text and cursor are reset, and
            // nothing has been moved or allocated yet.
            if (!ChangeTDImode()) {
                toolStripStatusLabel1.Text = "Ready";
                this.Cursor = Cursors.Arrow;
                return;
            }

            MoveBackY();

            // Combo entries 1 and 3 set readout direction 2; other entries leave the direction as
            // it is.
            if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3) // Negetive, Negetive/Color
                SetReadoutDirection(2);

            #region Get Scan Parameters
            int nLoopScansPerTrigger = (int)numericUpDown14.Value;
            int nAcquisitionNum = 1;        // acquire lines
            bool bOffTrigger = checkBox12.Checked;
            // int.Parse throws FormatException if the box does not hold an integer, and the same
            // applies to the start position and line rate boxes below.
            int nOffTrigger = int.Parse(textBox18.Text);
            // With the auto trigger box checked, the count grows by one image height per acquired
            // and skipped scan: text 100, cyImage 128, one acquisition and 2 loop scans give 100 +
            // 128*3 = 484.
            if (bOffTrigger)
                nOffTrigger += cyImage * (nAcquisitionNum + nLoopScansPerTrigger);
            int nFStartPos = int.Parse(textBox17.Text);
            int nScanSpdF = int.Parse(textBox13.Text);
            #endregion

            #region Setting TDI camera
            SetStageDirection(STAGE_Y, 0);  // Directional trigger setting
            SetTDILineNumber(nOffTrigger);          // Setting trigger parameter

            SetTDIStageStartPosition(0, nFStartPos);

            SetTDILineRate(nScanSpdF);
            #endregion

            ClearPicTDI();
            // Drops the previous shading profile; GlobalFree returns null on success and that
            // value is stored back into the handle.
            GlobalUnlock((IntPtr)m_pShtShading);
            GlobalUnlock((IntPtr)m_pByteShading);
            m_ipShadeMem = GlobalFree(m_ipShadeMem);
            m_pShtShading = null;
            m_pByteShading = null;

            // Image size shared with ShadingCorrection and ReturnImage: cxImage wide and cyImage
            // lines for each acquisition.
            m_nImageWidth = cxImage;
            m_nImageHeight = cyImage * nAcquisitionNum;

            int nImgBandNum = 1;
            // Colour gives kind 1 at 16 bits and kind 3 otherwise. Grey gives kind 2 at 16 bits
            // and kind 4 otherwise.
            if (bColor) {
                nImgBandNum = 3;
                // Same kind and band mapping as in the background handler; both acquisitions
                // overwrite m_nImageKind and the image size.
                m_nImageKind = (nDataBits == 16) ? 1 : 3;
            } else {
                if (nDataBits == 16)
                    m_nImageKind = 2;
                else
                    m_nImageKind = 4;
            }

            // Allocates the acquisition buffer that Sequential fills. nDataBits decides which
            // pointer is set, and ShadingCorrection later chooses its path by whether m_pShtImage
            // is null.
            long LSize;
            unsafe {
                if (nDataBits == 16) {
                    LSize = (long)m_nImageWidth * m_nImageHeight * nImgBandNum * 2;
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                    m_pShtImage = (short*)GlobalLock(m_ipMemory);
                } else {
                    LSize = (long)m_nImageWidth * m_nImageHeight * nImgBandNum;
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                    m_pByteImage = (byte*)GlobalLock(m_ipMemory);
                }
            }
            int nTDIImageHeight = cyImage * nAcquisitionNum;
            int nTDIImageWidth = cxImage;
            m_bBmpSmall = false;
            // Full-size 24-bit bitmap for the scan, with the small-bitmap flag cleared.
            m_bmpTDI = new Bitmap(nTDIImageWidth, nTDIImageHeight, PixelFormat.Format24bppRgb);

            // Runs the acquisition of nAcquisitionNum scans; a false result skips building the
            // profile, but the stage wait and restore steps still run.
            bool bResult = Sequential(nAcquisitionNum, nLoopScansPerTrigger,
                                      0, true, false, true, true, checkBox1.Checked);

            if (bResult) {
                DisplayAcquisitionInfo(1);
                unsafe {
                    // The profile is one row long: cxImage samples per band, interleaved as in the
                    // image, which is the row length ShadingCorrection divides by.
                    m_nOneLineWidth = cxImage;
                    LSize = (long)cxImage * nImgBandNum;
                    if (nDataBits == 16) {
                        m_ipShadeMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize * 2);
                        m_pShtShading = (short*)GlobalLock(m_ipShadeMem);
                        // Column sums are kept in longs and indexed by i % LSize, so every row
                        // adds into the same slot for each column and band.
                        List<long> lSum = new List<long>();
                        for (int i = 0; i < LSize; i++)
                            lSum.Add(0);
                        for (long i = 0; i < m_nImageWidth * m_nImageHeight * nImgBandNum; i++)
                            lSum[(int)(i % LSize)] += m_pShtImage[i];
                        // Mean per column. The buffer is zero-initialised, so += acts as plain
                        // assignment. Example: a column reading 10, 20 and 30 over three lines
                        // sums to 60 and stores 20.
                        for (int i = 0; i < LSize; i++)
                            m_pShtShading[i] += (short)(lSum[i] / m_nImageHeight);
                        lSum.Clear();
                    } else {
                        m_ipShadeMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                        m_pByteShading = (byte*)GlobalLock(m_ipShadeMem);
                        List<long> lSum = new List<long>();
                        for (int i = 0; i < LSize; i++)
                            lSum.Add(0);
                        for (long i = 0; i < m_nImageWidth * m_nImageHeight * nImgBandNum; i++)
                            lSum[(int)(i % LSize)] += m_pByteImage[i];
                        for (int i = 0; i < LSize; i++)
                            m_pByteShading[i] += (byte)(lSum[i] / m_nImageHeight);
                        lSum.Clear();
                    }
                }
                // Correction and its Max or Average choice are enabled only after a shading
                // profile has been built.
                chkShading.Enabled = true;
                radioMax.Enabled = true;
                radioAve.Enabled = true;
            }

            // Stop position from textBox27, textBox16 and numericUpDown2, truncated at each
            // integer division: 500000 and 100000 at 4 give 400000/10/1000 = 40, 40/4 = 10, then
            // 10*1000 + 2000 = 12000. A zero in numericUpDown2 throws DivideByZeroException.
            int nYStopPosTemp = (int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;
            WaitToStopYStage(int.Parse(textBox27.Text), nYStopPosTemp, true);
            nStageYState = 1;

            // Puts back the trigger source and sensor mode captured before the mode change.
            SetTriggerSource(nTrigSrcTemp);
            SetSensorMode(nSensorModeTemp);

            toolStripStatusLabel1.Text = "Ready";
            this.Refresh();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs the same scan sequence as the shading handler, but stores the row average as the
        /// background profile that ShadingCorrection subtracts from each sample before scaling. It
        /// enables no controls. A failed scan leaves no background, and correction then runs
        /// without the subtraction.
        /// </summary>
        private unsafe void btnBackAcq_Click(object sender,EventArgs e) {
            if (!bStageON)
                return;
            if (bStart) {
                if (checkBox2.Checked)
                    checkBox2.Checked = false;
                if (checkBox11.Checked)       // Autofocus ON
                    checkBox11.Checked = false;
            }
            toolStripStatusLabel1.Text = "Acquiring background image...";
            this.Refresh();

            this.Cursor = Cursors.WaitCursor;

            int nSensorModeTemp = GetSensorMode();
            int nTrigSrcTemp = GetTriggerSource();

            if (!ChangeTDImode()) {
                toolStripStatusLabel1.Text = "Ready";
                this.Cursor = Cursors.Arrow;
                return;
            }

            MoveBackY();

            if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3) // Negetive, Negetive/Color
                SetReadoutDirection(2);

            #region Get Scan Parameters
            int nLoopScansPerTrigger = (int)numericUpDown14.Value;
            int nAcquisitionNum = 1;        // acquire lines
            bool bOffTrigger = checkBox12.Checked;
            int nOffTrigger = int.Parse(textBox18.Text);
            if (bOffTrigger)
                nOffTrigger += cyImage * (nAcquisitionNum + nLoopScansPerTrigger);
            int nFStartPos = int.Parse(textBox17.Text);
            int nScanSpdF = int.Parse(textBox13.Text);
            #endregion

            #region Setting TDI camera
            SetStageDirection(STAGE_Y, 0);  // Directional trigger setting
            SetTDILineNumber(nOffTrigger);          // Setting trigger parameter

            SetTDIStageStartPosition(0, nFStartPos);

            SetTDILineRate(nScanSpdF);
            #endregion

            ClearPicTDI();
            // Releases the previous background of either depth before the new scan, so the old
            // profile is gone even if acquisition fails.
            GlobalUnlock((IntPtr)m_pShtBackground);
            GlobalUnlock((IntPtr)m_pByteBackground);
            m_ipBackMem = GlobalFree(m_ipBackMem);
            m_pShtBackground = null;
            m_pByteBackground = null;

            m_nImageWidth = cxImage;
            m_nImageHeight = cyImage * nAcquisitionNum;

            // Kind and band count are set exactly as in the shading handler, so a background scan
            // also redefines the image kind that the next correction will use.
            int nImgBandNum = 1;
            if (bColor) {
                nImgBandNum = 3;
                m_nImageKind = (nDataBits == 16) ? 1 : 3;
            } else {
                if (nDataBits == 16)
                    m_nImageKind = 2;
                else
                    m_nImageKind = 4;
            }

            long LSize;
            unsafe {
                if (nDataBits == 16) {
                    LSize = (long)m_nImageWidth * m_nImageHeight * nImgBandNum * 2;
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                    m_pShtImage = (short*)GlobalLock(m_ipMemory);
                } else {
                    LSize = (long)m_nImageWidth * m_nImageHeight * nImgBandNum;
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                    m_pByteImage = (byte*)GlobalLock(m_ipMemory);
                }
            }
            int nTDIImageHeight = cyImage * nAcquisitionNum;
            int nTDIImageWidth = cxImage;
            m_bBmpSmall = false;
            m_bmpTDI = new Bitmap(nTDIImageWidth, nTDIImageHeight, PixelFormat.Format24bppRgb);

            bool bResult = Sequential(nAcquisitionNum, nLoopScansPerTrigger,
                                      0, true, false, true, true, checkBox1.Checked);

            if (bResult) {
                DisplayAcquisitionInfo(1);
                unsafe {
                    m_nOneLineWidth = cxImage;
                    // The background profile has the same length as the shading profile, cxImage
                    // times bands, because ShadingCorrection indexes both with the same modulo.
                    LSize = (long)cxImage * nImgBandNum;
                    if (nDataBits == 16) {
                        m_ipBackMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize * 2);
                        m_pShtBackground = (short*)GlobalLock(m_ipBackMem);
                        List<long> lSum = new List<long>();
                        for (int i = 0; i < LSize; i++)
                            lSum.Add(0);
                        // Same long column sums indexed by i % LSize, followed by division by the
                        // image height.
                        for (long i = 0; i < m_nImageWidth * m_nImageHeight * nImgBandNum; i++)
                            lSum[(int)(i % LSize)] += m_pShtImage[i];
                        for (int i = 0; i < LSize; i++)
                            m_pShtBackground[i] += (short)(lSum[i] / m_nImageHeight);
                        lSum.Clear();
                    } else {
                        m_ipBackMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, LSize);
                        m_pByteBackground = (byte*)GlobalLock(m_ipBackMem);
                        List<long> lSum = new List<long>();
                        for (int i = 0; i < LSize; i++)
                            lSum.Add(0);
                        for (long i = 0; i < m_nImageWidth * m_nImageHeight * nImgBandNum; i++)
                            lSum[(int)(i % LSize)] += m_pByteImage[i];
                        for (int i = 0; i < LSize; i++)
                            m_pByteBackground[i] += (byte)(lSum[i] / m_nImageHeight);
                        lSum.Clear();
                    }
                }
            }

            // Same stop-position formula and stage wait as the shading handler.
            int nYStopPosTemp = (int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;
            WaitToStopYStage(int.Parse(textBox27.Text), nYStopPosTemp, true);
            nStageYState = 1;

            SetTriggerSource(nTrigSrcTemp);
            SetSensorMode(nSensorModeTemp);

            toolStripStatusLabel1.Text = "Ready";
            this.Refresh();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Copies stored user settings into the form controls and a few fields. When bUpgrade is
        /// false it only calls the settings Upgrade method and returns, so the controls keep their
        /// designer values on that call. Setting a NumericUpDown Value outside its Minimum and
        /// Maximum, or a ComboBox SelectedIndex past its items, throws ArgumentOutOfRangeException.
        /// </summary>
        private void LoadParam()
        {
            if (!Properties.Settings.Default.bUpgrade) {

                Properties.Settings.Default.Upgrade();
                return;
            }

            checkBox8.Checked   = Properties.Settings.Default.bEscape;
            checkBox4.Checked   = Properties.Settings.Default.bReverse;
            numericUpDown18.Value    = Properties.Settings.Default.nYForwardLong;
            numericUpDown19.Value    = Properties.Settings.Default.nYForward;
            numericUpDown20.Value    =  Properties.Settings.Default.nYBack;
            numericUpDown21.Value    =  Properties.Settings.Default.nYBackLong;

            // numericUpDown2 and the two range boxes loaded here feed the stop-position formula in
            // both acquisition handlers.
            numericUpDown2.Value     = Properties.Settings.Default.nScanSpeedF;
            numericUpDown12.Value    = Properties.Settings.Default.nScanSpeedB;
            textBox27.Text      = Properties.Settings.Default.sScanRangeF;
            textBox16.Text      = Properties.Settings.Default.sScanRangeB;

            numericUpDown26.Value    =  Properties.Settings.Default.nXRightLong;
            numericUpDown28.Value    = Properties.Settings.Default.nXRight;
            numericUpDown29.Value    =  Properties.Settings.Default.nXLeft;
            numericUpDown30.Value    =  Properties.Settings.Default.nXLeftLong;
            textBox45.Text      = Properties.Settings.Default.sXHome;
            textBox46.Text      = Properties.Settings.Default.sLaneWidth;

            checkBox12.Checked  = Properties.Settings.Default.bAutoTrigger;
            checkBox6.Checked   = Properties.Settings.Default.bFocusCorrection;

            textBox13.Text      = Properties.Settings.Default.sLineRate;
            textBox18.Text      = Properties.Settings.Default.sOffTrig;
            textBox17.Text      = Properties.Settings.Default.sStartPosF;
            textBox19.Text      = Properties.Settings.Default.sStartPosB;
            numericUpDown14.Value    = Properties.Settings.Default.nSkipF;
            numericUpDown17.Value    = Properties.Settings.Default.nSkipB;
            numericUpDown15.Value    = Properties.Settings.Default.nRepeat;

            checkBox5.Checked   = Properties.Settings.Default.bMakeImage;
            checkBox1.Checked   = Properties.Settings.Default.bAutoEnhance;

            textBox22.Text = Properties.Settings.Default.sObjectiveLens;
            // An empty stored objective value falls back to 20, and an empty tube value to 1.75.
            if (textBox22.Text == "")
                textBox22.Text = "20";
            textBox23.Text = Properties.Settings.Default.sTubeLens;
            if (textBox23.Text == "")
                textBox23.Text = "1.75";

            // Stored values 0 to 4 check one of the lane radio buttons; any other value leaves the
            // current selection as it is.
            switch (Properties.Settings.Default.nRadioLane) {
                case 0:
                    radioButton1.Checked = true;
                    break;

                case 1:
                    radioButton2.Checked = true;
                    break;

                case 2:
                    radioButton3.Checked = true;
                    break;

                case 3:
                    radioButton4.Checked = true;
                    break;

                case 4:
                    radioLaneNum.Checked = true;
                    break;
            }
            textLaneNum.Text = Properties.Settings.Default.sLaneNum;
            numericUpDown7.Value = Properties.Settings.Default.nLBH;
            numericUpDown1.Value = Properties.Settings.Default.nPeriCOM;

            comboBox24.SelectedIndex = Properties.Settings.Default.nFocusCOM;

            textBox29.Text = Properties.Settings.Default.sXSpdFreq;   // X Step Freq
            textBox30.Text = Properties.Settings.Default.sXPosFreq;     // X HOMEPosition AbsPosition
            textBox31.Text = Properties.Settings.Default.sXWeight;
            textBox32.Text = Properties.Settings.Default.sYSpdFreq;   // Y Step Freq
            textBox33.Text = Properties.Settings.Default.sYPosFreq;     // Y HOMEPosition AbsPosition
            textBox34.Text = Properties.Settings.Default.sYWeight;
            comboBox13.SelectedIndex = Properties.Settings.Default.nXStageCOM;
            comboBox18.SelectedIndex = Properties.Settings.Default.nYStageCOM;

            // The pixel size is kept in the field and also shown in its text box.
            m_dPixelSize = Properties.Settings.Default.dPixelSize;
            textPixelSize3.Text = m_dPixelSize.ToString();
            m_penZoom.Color = Properties.Settings.Default.colorZoom;
            nUpDownZoom.Value = Properties.Settings.Default.nZoomLineWidth;
            // The pen width follows the up-down control after it has been loaded, truncated to an
            // integer.
            m_penZoom.Width = (int)nUpDownZoom.Value;
            // Splitter positions are restored last, after all the other controls have been filled.
            splitContainer1.SplitterDistance = Properties.Settings.Default.nSplit1Size;
            splitContainer2.SplitterDistance = Properties.Settings.Default.nSplit2Size;
        }
    }
}

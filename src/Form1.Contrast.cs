/*
 * Handles the display contrast range (minimum and maximum of the look-up range) and the gain
 * selectors for two images. One side is the TDI image and the other is the left image, chosen by
 * IsLeftImageChecked on m_formEnhance. Ranges are kept in shared fields: m_nTDIMaxLut/m_nTDIMinLut
 * for single-sample TDI images, m_nTDIMaxRGBLut/m_nTDIMinRGBLut for three-sample TDI images, and
 * m_nLiveMaxRGBLut/m_nLiveMinRGBLut or nMaxLutVal/nMinLutVal for the left image. Each handler
 * takes a range from the user or computes it with ImageMaxMin or a per-channel scan, then stores
 * it. It then shows the range through m_formEnhance.SetEnhance and redraws with
 * ImageEnhance/ZoomImageEnhance or LiveStopEnhance. m_nImageKind picks the buffer layout: kinds 1
 * and 3 hold three interleaved samples per pixel in short and byte buffers, and kinds 2 and 4 hold
 * one sample per pixel.
 */
using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Accepts a new TDI maximum from nUpDownMax, mirrors it onto trackMax and redraws the TDI
        /// image with ImageEnhance. When chkZoom is checked, it also rebuilds the zoomed ROI view
        /// in pictureBox1 from the same source buffer. trackMax_Scroll and checkBox1_CheckedChanged
        /// both reach this method by assigning nUpDownMax.Value.
        /// </summary>
        private unsafe void nUpDownMax_ValueChanged(object sender, EventArgs e)
        {
            // While the form is still loading, control values are being set up, so neither the
            // stored range nor the image is touched.
            if (m_bFormLoading)
            {
                return;
            }

            // The maximum must stay strictly above the stored minimum. An equal or lower entry is
            // rejected by putting the previous maximum back into the control. That assignment
            // raises ValueChanged again, and the nested call takes this same path with the
            // restored value.
            if (nUpDownMax.Value <= m_nTDIMinLut)
            {
                nUpDownMax.Value = m_nTDIMaxLut;
            }
            else
            {
                m_nTDIMaxLut = (int)nUpDownMax.Value;
            }

            // trackMax is driven from the stored field rather than from the control, so it also
            // shows the restored value when an entry is rejected.
            trackMax.Value = m_nTDIMaxLut;
            ImageEnhance();

            // The zoom view is recomputed here because ImageEnhance only covers the main picture
            // box. Without this block the zoomed ROI would keep the old contrast.
            if (chkZoom.Checked)
            {
                double dPicWidth, dPicHeight;
                GetPictureSize(picTDIImage, out dPicWidth, out dPicHeight);
                // GetPictureSize gives the size of the drawn picture inside picTDIImage. These
                // offsets are the empty margins around a picture centred in the box, and they are
                // subtracted from the ROI position so the ROI is measured from the picture's
                // corner.
                double dOffsetX = picTDIImage.Width / 2.0 - dPicWidth / 2.0;
                double dOffsetY = picTDIImage.Height / 2.0 - dPicHeight / 2.0;
                // dRatio converts displayed pixels into image pixels. For example, a
                // 2000-pixel-wide image drawn 800 pixels wide gives 2.5.
                double dRatio = m_nImageWidth / dPicWidth;

                double dZoomWidth = m_nRoiWidth * dRatio;
                int nZoomWidth;
                // The zoom width is rounded up to the next multiple of 4. For example, an ROI 101
                // pixels wide at ratio 2.5 gives 252.5, which is not a multiple of 4, so the width
                // becomes ((int)(252.5/4)+1)*4 = (63+1)*4 = 256. An exact 240.0 is kept as 240.
                if (dZoomWidth % 4.0 != 0.0)
                {
                    nZoomWidth = ((int)(dZoomWidth / 4.0) + 1) * 4;
                }
                else
                {
                    nZoomWidth = (int)dZoomWidth;
                }
                // The height is only truncated and has no multiple-of-4 rule. For example, 75 *
                // 2.5 = 187.5 becomes 187.
                int nZoomHeight = (int)(m_nRoiHeight * dRatio);

                // lOffset is the index, in pixels, of the zoom region's top-left corner in the
                // full image: row times image width plus column. For example, ROI (110, 60),
                // margins (10, 20), ratio 2 and width 1000 give row 80 and column 200, so lOffset
                // is 80*1000+200 = 80200.
                long lOffset = (long)((m_nRoiY - dOffsetY) * dRatio) * m_nImageWidth + (long)((m_nRoiX - dOffsetX) * dRatio);

                switch (m_nImageKind)
                {
                    // Kind 1 stores three short samples per pixel, so the pixel index is scaled to
                    // a sample index (80200 becomes 240600). true is passed to CreateZoomImage for
                    // both three-sample kinds.
                    case 1:
                        lOffset *= 3;
                        // chkShading chooses the shading-corrected buffer over the uncorrected
                        // one. The same choice is made for every kind.
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, true, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, true, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    // Kind 2 has one short sample per pixel, so lOffset is already a sample index.
                    case 2:
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, false, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, false, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    // Kind 3 is the byte-buffer counterpart of kind 1, with the same scaling by 3.
                    case 3:
                        lOffset *= 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, true, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, true, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    // Kind 4 is the byte-buffer counterpart of kind 2.
                    case 4:
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, false, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, false, lOffset, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    // Any other image kind leaves the zoom view as it is.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the slider position into nUpDownMax. Its ValueChanged handler then does the range
        /// check, the storing and the redraw, so the slider needs no logic of its own.
        /// </summary>
        private void trackMax_Scroll(object sender, EventArgs e)
        {
            nUpDownMax.Value = trackMax.Value;
        }

        /// <summary>
        /// While checkBox1 is checked, the TDI range is set to the image's own maximum and minimum,
        /// and the manual min/max controls are locked. Unchecking only unlocks them and keeps the
        /// last range.
        /// </summary>
        private unsafe void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                // The corrected buffer is measured only when a TDI image is shown and shading is
                // on. Otherwise the uncorrected short buffer is measured, if one exists.
                if (picTDIImage.Image != null && chkShading.Checked)
                {
                    switch (m_nImageKind)
                    {
                        case 1:
                            // For kind 1 the three interleaved samples are treated as one row
                            // three times as wide. The result is a single range over all channels.
                            ImageMaxMin(m_pShtCorrection, m_nImageWidth * 3, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            break;
                        case 2:
                            ImageMaxMin(m_pShtCorrection, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            break;
                        // Only short-buffer kinds 1 and 2 are measured here. For other kinds
                        // m_nTDIMaxLut/m_nTDIMinLut keep their earlier values, and those values
                        // are written back to the controls below.
                        default:
                            break;
                    }
                }
                else if (m_pShtImage != null)
                {
                    switch (m_nImageKind)
                    {
                        case 1:
                            ImageMaxMin(m_pShtImage, m_nImageWidth * 3, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            break;
                        case 2:
                            ImageMaxMin(m_pShtImage, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            break;
                        default:
                            break;
                    }
                }

                // The fields already hold the new range before these assignments. So when
                // nUpDownMax's ValueChanged handler runs, it compares the new maximum with the new
                // minimum. A NumericUpDown throws if the value lies outside its Minimum..Maximum.
                nUpDownMax.Value = m_nTDIMaxLut;
                nUpDownMin.Value = m_nTDIMinLut;
                // The manual controls are disabled while the range comes from the image, so user
                // edits cannot overwrite it.
                nUpDownMin.Enabled = false;
                nUpDownMax.Enabled = false;
                trackMin.Enabled = false;
                trackMax.Enabled = false;
                return;
            }

            // Reached only when checkBox1 is unchecked, because the checked branch returns first.
            nUpDownMin.Enabled = true;
            nUpDownMax.Enabled = true;
            trackMin.Enabled = true;
            trackMax.Enabled = true;
        }

        /// <summary>
        /// Runs when the enhance form switches between the left image and the TDI image. It reloads
        /// or recomputes the range for the newly selected side and shows it with SetEnhance. With
        /// auto enhance on, ranges come from image data. With it off, the stored ranges for that
        /// side are shown unchanged.
        /// </summary>
        private unsafe void m_formEnhance_checkLeftCheckedChanged(object sender, EventArgs e)
        {
            // Nothing is done when neither picture box holds an image.
            if (pictureBox1.Image == null && picTDIImage.Image == null)
            {
                return;
            }

            // The wait cursor covers the full-image scans below and is set back to Arrow at the
            // end of the method.
            this.Cursor = Cursors.WaitCursor;

            int nMax, nMin;
            m_formEnhance.GetEnhance(out nMax, out nMin);
            bool bAuto = m_formEnhance.IsAutoEnhanceChecked();
            bool bLeft = m_formEnhance.IsLeftImageChecked();

            if (bLeft)
            {
                if (bAuto)
                {
                    // bStart selects between the left image while running and while stopped. When
                    // running, only the flag is set and stored values are shown. When stopped, the
                    // range is measured from the still buffers.
                    if (bStart)
                    {
                        // The flag is set before the wait, and the live ranges are read only after
                        // it. The values shown are whatever the live range fields hold at that
                        // point.
                        bAutoEnhance = true;
                        WaitTime(100);
                        if (bColor)
                        {
                            if (m_formEnhance.IsRGBLinkChecked())
                            {
                                // With the channels linked, all three live entries are treated as
                                // equal, so channel 0 stands for all of them.
                                m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[0], m_nLiveMinRGBLut[0]);
                            }
                            else
                            {
                                int nRGB = m_formEnhance.GetRGB();
                                // GetRGB indexes the live arrays directly, so it is expected to
                                // return 0, 1 or 2.
                                m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[nRGB], m_nLiveMinRGBLut[nRGB]);
                            }
                        }
                        else
                        {
                            m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);
                        }
                    }
                    else
                    {
                        if (bColor)
                        {
                            if (m_formEnhance.IsRGBLinkChecked())
                            {
                                int[] nMaxRGB = new int[3];
                                int[] nMinRGB = new int[3];
                                // The row count comes from imgBufR's length for all three
                                // channels, so the G and B buffers are read with R's height.
                                ImageMaxMin(imgBufR, cxImage, imgBufR.Length / cxImage, out nMaxRGB[0], out nMinRGB[0]);
                                ImageMaxMin(imgBufG, cxImage, imgBufR.Length / cxImage, out nMaxRGB[1], out nMinRGB[1]);
                                ImageMaxMin(imgBufB, cxImage, imgBufR.Length / cxImage, out nMaxRGB[2], out nMinRGB[2]);

                                // The linked range is the union of the channel ranges. For
                                // example, R 10–200, G 5–180 and B 20–240 give 5–240.
                                int nLinkMax = nMaxRGB[0];
                                int nLinkMin = nMinRGB[0];
                                for (int i = 0; i < 3; i++)
                                {
                                    nLinkMax = Math.Max(nLinkMax, nMaxRGB[i]);
                                    nLinkMin = Math.Min(nLinkMin, nMinRGB[i]);
                                }
                                m_formEnhance.SetEnhance(nLinkMax, nLinkMin);

                                // The union is saved for every channel so that a later switch to a
                                // single channel starts from the linked range.
                                for (int i = 0; i < 3; i++)
                                {
                                    m_nLiveMaxRGBLut[i] = nLinkMax;
                                    m_nLiveMinRGBLut[i] = nLinkMin;
                                }
                            }
                            else
                            {
                                // Unlinked, only the selected channel is measured and stored. The
                                // other two keep their earlier ranges.
                                int nRGB = m_formEnhance.GetRGB();
                                if (nRGB == 0)
                                {
                                    ImageMaxMin(imgBufR, cxImage, imgBufR.Length / cxImage, out m_nLiveMaxRGBLut[0], out m_nLiveMinRGBLut[0]);
                                    m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[0], m_nLiveMinRGBLut[0]);
                                }
                                if (nRGB == 1)
                                {
                                    ImageMaxMin(imgBufG, cxImage, imgBufG.Length / cxImage, out m_nLiveMaxRGBLut[1], out m_nLiveMinRGBLut[1]);
                                    m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[1], m_nLiveMinRGBLut[1]);
                                }
                                if (nRGB == 2)
                                {
                                    ImageMaxMin(imgBufB, cxImage, imgBufB.Length / cxImage, out m_nLiveMaxRGBLut[2], out m_nLiveMinRGBLut[2]);
                                    m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[2], m_nLiveMinRGBLut[2]);
                                }
                            }
                        }
                        else if (nDataBits == 16)
                        {
                            // For a monochrome left image, nDataBits picks the 16-bit buffer. Any
                            // other bit depth uses the 8-bit buffer.
                            int nBufMax, nBufMin;
                            ImageMaxMin(imgBufBW, cxImage, imgBufBW.Length / cxImage, out nBufMax, out nBufMin);
                            m_formEnhance.SetEnhance(nBufMax, nBufMin);
                        }
                        else
                        {
                            int nBufMax, nBufMin;
                            ImageMaxMin(imgBufBW8, cxImage, imgBufBW8.Length / cxImage, out nBufMax, out nBufMin);
                            m_formEnhance.SetEnhance(nBufMax, nBufMin);
                        }

                        // After the stopped left image's range changes, LiveStopEnhance is called,
                        // as the other stopped-left-image paths in this file do after a range
                        // change.
                        LiveStopEnhance();
                    }
                }
                else
                {
                    // Turning auto off clears the flag and shows the stored left-image range
                    // without measuring anything.
                    bAutoEnhance = false;
                    if (bColor)
                    {
                        if (m_formEnhance.IsRGBLinkChecked())
                        {
                            m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[0], m_nLiveMinRGBLut[0]);
                        }
                        else
                        {
                            int nRGB = m_formEnhance.GetRGB();
                            m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[nRGB], m_nLiveMinRGBLut[nRGB]);
                        }
                    }
                    else
                    {
                        m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);
                    }
                }
            }
            else
            {
                if (bAuto)
                {
                    // The same buffer choice as checkBox1_CheckedChanged applies: corrected data
                    // when a TDI image is shown with shading on, otherwise the uncorrected data,
                    // if either raw buffer exists.
                    if (picTDIImage.Image != null && chkShading.Checked)
                    {
                        switch (m_nImageKind)
                        {
                            case 1:
                                {
                                    // Linked: one ImageMaxMin pass over width*3 samples gives a
                                    // range covering every channel, and that range is copied into
                                    // all three entries.
                                    if (m_formEnhance.IsRGBLinkChecked())
                                    {
                                        int nTdiMax, nTdiMin;
                                        ImageMaxMin(m_pShtCorrection, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                        for (int i = 0; i < 3; i++)
                                        {
                                            m_nTDIMaxRGBLut[i] = nTdiMax;
                                            m_nTDIMinRGBLut[i] = nTdiMin;
                                        }
                                        m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                    }
                                    else
                                    {
                                        // Unlinked: only the selected channel's samples are
                                        // scanned, and only its entry is updated.
                                        int nRGB = m_formEnhance.GetRGB();
                                        int nChMax = 0;
                                        // The scan starts at 0 and 65535 so that any 16-bit sample
                                        // replaces them. With zero pixels, the channel would be
                                        // stored as max 0 and min 65535.
                                        int nChMin = 65535;
                                        long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                        for (long i = 0; i < nPixels; i++)
                                        {
                                            // Sample i*3+nRGB is channel nRGB of pixel i. For
                                            // example, pixel 5 green (nRGB 1) is sample 16.
                                            nChMax = Math.Max(nChMax, (int)m_pShtCorrection[i * 3 + nRGB]);
                                            nChMin = Math.Min(nChMin, (int)m_pShtCorrection[i * 3 + nRGB]);
                                        }
                                        m_nTDIMaxRGBLut[nRGB] = nChMax;
                                        m_nTDIMinRGBLut[nRGB] = nChMin;
                                        m_formEnhance.SetEnhance(nChMax, nChMin);
                                    }
                                    break;
                                }
                            case 2:
                                // Single-sample kinds have no per-channel arrays, so the range
                                // goes straight into m_nTDIMaxLut/m_nTDIMinLut.
                                ImageMaxMin(m_pShtCorrection, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                                break;
                            case 3:
                                {
                                    if (m_formEnhance.IsRGBLinkChecked())
                                    {
                                        int nTdiMax, nTdiMin;
                                        // This is the byte-buffer version of case 1. Byte samples
                                        // are at most 255, so the 65535 starting minimum is always
                                        // replaced when there are pixels.
                                        ImageMaxMin(m_pByteCorrection, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                        for (int i = 0; i < 3; i++)
                                        {
                                            m_nTDIMaxRGBLut[i] = nTdiMax;
                                            m_nTDIMinRGBLut[i] = nTdiMin;
                                        }
                                        m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                    }
                                    else
                                    {
                                        int nRGB = m_formEnhance.GetRGB();
                                        int nChMax = 0;
                                        int nChMin = 65535;
                                        long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                        for (long i = 0; i < nPixels; i++)
                                        {
                                            nChMax = Math.Max(nChMax, (int)m_pByteCorrection[i * 3 + nRGB]);
                                            nChMin = Math.Min(nChMin, (int)m_pByteCorrection[i * 3 + nRGB]);
                                        }
                                        m_nTDIMaxRGBLut[nRGB] = nChMax;
                                        m_nTDIMinRGBLut[nRGB] = nChMin;
                                        m_formEnhance.SetEnhance(nChMax, nChMin);
                                    }
                                    break;
                                }
                            case 4:
                                // Kind 4 is measured from the corrected byte buffer with one
                                // sample per pixel.
                                ImageMaxMin(m_pByteCorrection, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                                break;
                            default:
                                break;
                        }
                    }
                    else if (m_pShtImage != null || m_pByteImage != null)
                    {
                        switch (m_nImageKind)
                        {
                            case 1:
                                {
                                    if (m_formEnhance.IsRGBLinkChecked())
                                    {
                                        int nTdiMax, nTdiMin;
                                        ImageMaxMin(m_pShtImage, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                        for (int i = 0; i < 3; i++)
                                        {
                                            m_nTDIMaxRGBLut[i] = nTdiMax;
                                            m_nTDIMinRGBLut[i] = nTdiMin;
                                        }
                                        m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                    }
                                    else
                                    {
                                        int nRGB = m_formEnhance.GetRGB();
                                        int nChMax = 0;
                                        int nChMin = 65535;
                                        long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                        for (long i = 0; i < nPixels; i++)
                                        {
                                            nChMax = Math.Max(nChMax, (int)m_pShtImage[i * 3 + nRGB]);
                                            nChMin = Math.Min(nChMin, (int)m_pShtImage[i * 3 + nRGB]);
                                        }
                                        m_nTDIMaxRGBLut[nRGB] = nChMax;
                                        m_nTDIMinRGBLut[nRGB] = nChMin;
                                        m_formEnhance.SetEnhance(nChMax, nChMin);
                                    }
                                    break;
                                }
                            case 2:
                                ImageMaxMin(m_pShtImage, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                                break;
                            case 3:
                                {
                                    if (m_formEnhance.IsRGBLinkChecked())
                                    {
                                        int nTdiMax, nTdiMin;
                                        ImageMaxMin(m_pByteImage, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                        for (int i = 0; i < 3; i++)
                                        {
                                            m_nTDIMaxRGBLut[i] = nTdiMax;
                                            m_nTDIMinRGBLut[i] = nTdiMin;
                                        }
                                        m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                    }
                                    else
                                    {
                                        int nRGB = m_formEnhance.GetRGB();
                                        int nChMax = 0;
                                        int nChMin = 65535;
                                        long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                        for (long i = 0; i < nPixels; i++)
                                        {
                                            nChMax = Math.Max(nChMax, (int)m_pByteImage[i * 3 + nRGB]);
                                            nChMin = Math.Min(nChMin, (int)m_pByteImage[i * 3 + nRGB]);
                                        }
                                        m_nTDIMaxRGBLut[nRGB] = nChMax;
                                        m_nTDIMinRGBLut[nRGB] = nChMin;
                                        m_formEnhance.SetEnhance(nChMax, nChMin);
                                    }
                                    break;
                                }
                            case 4:
                                ImageMaxMin(m_pByteImage, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // With auto off, the stored TDI range is shown. For a colour image that is the
                    // selected channel's range, and for a monochrome image the single range.
                    if (bColor)
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nRGB], m_nTDIMinRGBLut[nRGB]);
                    }
                    else
                    {
                        m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                    }
                }
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs when the enhance form's auto-enhance box changes. Turning auto on recomputes and
        /// shows a range much like checkLeftCheckedChanged. On the left image it ignores the link
        /// setting while running. When stopped it measures, but stores only into the left-image
        /// monochrome range (not the colour arrays) and does not call LiveStopEnhance. Turning auto
        /// off only clears bAutoEnhance for the left image, and does nothing for the TDI image.
        /// </summary>
        private unsafe void m_formEnhance_checkAutoCheckedChanged(object sender, EventArgs e)
        {
            // The same guard as checkLeftCheckedChanged: with no image in either box, nothing is
            // recomputed.
            if (pictureBox1.Image == null && picTDIImage.Image == null)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            bool bAuto = m_formEnhance.IsAutoEnhanceChecked();
            bool bLeft = m_formEnhance.IsLeftImageChecked();

            if (bLeft)
            {
                if (bAuto)
                {
                    // While running, the selected channel's live range is shown whatever the link
                    // setting is.
                    if (bStart)
                    {
                        bAutoEnhance = true;
                        WaitTime(100);
                        if (bColor)
                        {
                            int nRGB = m_formEnhance.GetRGB();
                            m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[nRGB], m_nLiveMinRGBLut[nRGB]);
                        }
                        else
                        {
                            m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);
                        }
                    }
                    else if (bColor)
                    {
                        // When stopped, a colour left image always gets the union of the three
                        // channel ranges. The result is only shown, not written into
                        // m_nLiveMaxRGBLut/m_nLiveMinRGBLut.
                        int[] nMaxRGB = new int[3];
                        int[] nMinRGB = new int[3];
                        ImageMaxMin(imgBufR, cxImage, imgBufR.Length / cxImage, out nMaxRGB[0], out nMinRGB[0]);
                        ImageMaxMin(imgBufG, cxImage, imgBufR.Length / cxImage, out nMaxRGB[1], out nMinRGB[1]);
                        ImageMaxMin(imgBufB, cxImage, imgBufR.Length / cxImage, out nMaxRGB[2], out nMinRGB[2]);

                        int nLinkMax = nMaxRGB[0];
                        int nLinkMin = nMinRGB[0];
                        for (int i = 0; i < 3; i++)
                        {
                            nLinkMax = Math.Max(nLinkMax, nMaxRGB[i]);
                            nLinkMin = Math.Min(nLinkMin, nMinRGB[i]);
                        }
                        m_formEnhance.SetEnhance(nLinkMax, nLinkMin);
                    }
                    else if (nDataBits == 16)
                    {
                        int nBufMax, nBufMin;
                        ImageMaxMin(imgBufBW, cxImage, imgBufBW.Length / cxImage, out nBufMax, out nBufMin);
                        m_formEnhance.SetEnhance(nBufMax, nBufMin);
                    }
                    else
                    {
                        int nBufMax, nBufMin;
                        ImageMaxMin(imgBufBW8, cxImage, imgBufBW8.Length / cxImage, out nBufMax, out nBufMin);
                        m_formEnhance.SetEnhance(nBufMax, nBufMin);
                    }
                }
                else
                {
                    // Auto off for the left image only clears the flag. The shown values stay as
                    // they were.
                    bAutoEnhance = false;
                }
            }
            else if (bAuto)
            {
                // Auto on for the TDI image repeats the measurement used in
                // checkLeftCheckedChanged: the same buffer choice, the same per-kind handling and
                // the same fields updated.
                if (picTDIImage.Image != null && chkShading.Checked)
                {
                    switch (m_nImageKind)
                    {
                        case 1:
                            {
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nTdiMax, nTdiMin;
                                    ImageMaxMin(m_pShtCorrection, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                    for (int i = 0; i < 3; i++)
                                    {
                                        m_nTDIMaxRGBLut[i] = nTdiMax;
                                        m_nTDIMinRGBLut[i] = nTdiMin;
                                    }
                                    m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                }
                                else
                                {
                                    int nRGB = m_formEnhance.GetRGB();
                                    int nChMax = 0;
                                    int nChMin = 65535;
                                    long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                    for (long i = 0; i < nPixels; i++)
                                    {
                                        nChMax = Math.Max(nChMax, (int)m_pShtCorrection[i * 3 + nRGB]);
                                        nChMin = Math.Min(nChMin, (int)m_pShtCorrection[i * 3 + nRGB]);
                                    }
                                    m_nTDIMaxRGBLut[nRGB] = nChMax;
                                    m_nTDIMinRGBLut[nRGB] = nChMin;
                                    m_formEnhance.SetEnhance(nChMax, nChMin);
                                }
                                break;
                            }
                        case 2:
                            ImageMaxMin(m_pShtCorrection, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                            break;
                        case 3:
                            {
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nTdiMax, nTdiMin;
                                    ImageMaxMin(m_pByteCorrection, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                    for (int i = 0; i < 3; i++)
                                    {
                                        m_nTDIMaxRGBLut[i] = nTdiMax;
                                        m_nTDIMinRGBLut[i] = nTdiMin;
                                    }
                                    m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                }
                                else
                                {
                                    int nRGB = m_formEnhance.GetRGB();
                                    int nChMax = 0;
                                    int nChMin = 65535;
                                    long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                    for (long i = 0; i < nPixels; i++)
                                    {
                                        nChMax = Math.Max(nChMax, (int)m_pByteCorrection[i * 3 + nRGB]);
                                        nChMin = Math.Min(nChMin, (int)m_pByteCorrection[i * 3 + nRGB]);
                                    }
                                    m_nTDIMaxRGBLut[nRGB] = nChMax;
                                    m_nTDIMinRGBLut[nRGB] = nChMin;
                                    m_formEnhance.SetEnhance(nChMax, nChMin);
                                }
                                break;
                            }
                        case 4:
                            ImageMaxMin(m_pByteCorrection, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                            break;
                        default:
                            break;
                    }
                }
                else if (m_pShtImage != null || m_pByteImage != null)
                {
                    switch (m_nImageKind)
                    {
                        case 1:
                            {
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nTdiMax, nTdiMin;
                                    ImageMaxMin(m_pShtImage, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                    for (int i = 0; i < 3; i++)
                                    {
                                        m_nTDIMaxRGBLut[i] = nTdiMax;
                                        m_nTDIMinRGBLut[i] = nTdiMin;
                                    }
                                    m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                }
                                else
                                {
                                    int nRGB = m_formEnhance.GetRGB();
                                    int nChMax = 0;
                                    int nChMin = 65535;
                                    long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                    for (long i = 0; i < nPixels; i++)
                                    {
                                        nChMax = Math.Max(nChMax, (int)m_pShtImage[i * 3 + nRGB]);
                                        nChMin = Math.Min(nChMin, (int)m_pShtImage[i * 3 + nRGB]);
                                    }
                                    m_nTDIMaxRGBLut[nRGB] = nChMax;
                                    m_nTDIMinRGBLut[nRGB] = nChMin;
                                    m_formEnhance.SetEnhance(nChMax, nChMin);
                                }
                                break;
                            }
                        case 2:
                            ImageMaxMin(m_pShtImage, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                            break;
                        case 3:
                            {
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nTdiMax, nTdiMin;
                                    ImageMaxMin(m_pByteImage, m_nImageWidth * 3, m_nImageHeight, out nTdiMax, out nTdiMin);
                                    for (int i = 0; i < 3; i++)
                                    {
                                        m_nTDIMaxRGBLut[i] = nTdiMax;
                                        m_nTDIMinRGBLut[i] = nTdiMin;
                                    }
                                    m_formEnhance.SetEnhance(nTdiMax, nTdiMin);
                                }
                                else
                                {
                                    int nRGB = m_formEnhance.GetRGB();
                                    int nChMax = 0;
                                    int nChMin = 65535;
                                    long nPixels = (long)m_nImageWidth * m_nImageHeight;
                                    for (long i = 0; i < nPixels; i++)
                                    {
                                        nChMax = Math.Max(nChMax, (int)m_pByteImage[i * 3 + nRGB]);
                                        nChMin = Math.Min(nChMin, (int)m_pByteImage[i * 3 + nRGB]);
                                    }
                                    m_nTDIMaxRGBLut[nRGB] = nChMax;
                                    m_nTDIMinRGBLut[nRGB] = nChMin;
                                    m_formEnhance.SetEnhance(nChMax, nChMin);
                                }
                                break;
                            }
                        case 4:
                            ImageMaxMin(m_pByteImage, m_nImageWidth, m_nImageHeight, out m_nTDIMaxLut, out m_nTDIMinLut);
                            m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
                            break;
                        default:
                            break;
                    }
                }
            }

            // The wait cursor from the start of the method is cleared on every path that gets past
            // the early return.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Copies a new minimum from the enhance form into the range field for the selected side,
        /// and for a colour image into the selected channel or all channels when linked. It then
        /// redraws that side. Unlike the auto handlers, it runs even when no image is loaded.
        /// </summary>
        private void m_formEnhance_MinValueChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            int nMax, nMin;
            m_formEnhance.GetEnhance(out nMax, out nMin);
            bool bLeft = m_formEnhance.IsLeftImageChecked();

            if (bLeft)
            {
                if (bColor)
                {
                    if (m_formEnhance.IsRGBLinkChecked())
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            m_nLiveMinRGBLut[i] = nMin;
                        }
                    }
                    else
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_nLiveMinRGBLut[nRGB] = nMin;
                    }
                }
                else
                {
                    nMinLutVal = nMin;
                }

                // Only a stopped left image is redrawn here. When running, the new value stays in
                // the fields.
                if (!bStart)
                {
                    LiveStopEnhance();
                }
            }
            else
            {
                if (bColor)
                {
                    if (m_formEnhance.IsRGBLinkChecked())
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            m_nTDIMinRGBLut[i] = nMin;
                        }
                    }
                    else
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_nTDIMinRGBLut[nRGB] = nMin;
                    }
                }
                else
                {
                    m_nTDIMinLut = nMin;
                }

                // For the TDI image both the main view and the zoom view are redrawn, so they show
                // the same range.
                ImageEnhance();
                ZoomImageEnhance();
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The mirror of m_formEnhance_MinValueChanged for the maximum. It updates the same choice
        /// of fields and redraws in the same way.
        /// </summary>
        private void m_formEnhance_MaxValueChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            int nMax, nMin;
            m_formEnhance.GetEnhance(out nMax, out nMin);
            bool bLeft = m_formEnhance.IsLeftImageChecked();

            if (bLeft)
            {
                if (bColor)
                {
                    if (m_formEnhance.IsRGBLinkChecked())
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            m_nLiveMaxRGBLut[i] = nMax;
                        }
                    }
                    else
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_nLiveMaxRGBLut[nRGB] = nMax;
                    }
                }
                else
                {
                    nMaxLutVal = nMax;
                }

                if (!bStart)
                {
                    LiveStopEnhance();
                }
            }
            else
            {
                if (bColor)
                {
                    if (m_formEnhance.IsRGBLinkChecked())
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            m_nTDIMaxRGBLut[i] = nMax;
                        }
                    }
                    else
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_nTDIMaxRGBLut[nRGB] = nMax;
                    }
                }
                else
                {
                    m_nTDIMaxLut = nMax;
                }

                ImageEnhance();
                ZoomImageEnhance();
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// When R becomes selected, the form shows channel 0's stored range for the side in use.
        /// Nothing is recomputed or redrawn.
        /// </summary>
        private void m_formEnhance_radioRCheckedOn(object sender, EventArgs e)
        {
            if (m_formEnhance.IsLeftImageChecked())
            {
                m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[0], m_nLiveMinRGBLut[0]);
                return;
            }
            m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[0], m_nTDIMinRGBLut[0]);
        }

        /// <summary>
        /// The same as the R handler, for channel 1.
        /// </summary>
        private void m_formEnhance_radioGCheckedOn(object sender, EventArgs e)
        {
            if (m_formEnhance.IsLeftImageChecked())
            {
                m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[1], m_nLiveMinRGBLut[1]);
                return;
            }
            m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[1], m_nTDIMinRGBLut[1]);
        }

        /// <summary>
        /// The same as the R handler, for channel 2.
        /// </summary>
        private void m_formEnhance_radioBCheckedOn(object sender, EventArgs e)
        {
            if (m_formEnhance.IsLeftImageChecked())
            {
                m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[2], m_nLiveMinRGBLut[2]);
                return;
            }
            m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[2], m_nTDIMinRGBLut[2]);
        }

        /// <summary>
        /// When the channels become linked, the selected channel's range is copied to the other
        /// two, so all three agree before any further edits apply to all of them. Unlinking changes
        /// nothing.
        /// </summary>
        private void m_formEnhance_checkRGBCheckedChanged(object sender, EventArgs e)
        {
            if (m_formEnhance.IsRGBLinkChecked())
            {
                int nRGB = m_formEnhance.GetRGB();
                if (m_formEnhance.IsLeftImageChecked())
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // When i equals nRGB, the entry is assigned to itself, so the source
                        // values are never overwritten before they are copied.
                        m_nLiveMaxRGBLut[i] = m_nLiveMaxRGBLut[nRGB];
                        m_nLiveMinRGBLut[i] = m_nLiveMinRGBLut[nRGB];
                    }
                    m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[nRGB], m_nLiveMinRGBLut[nRGB]);

                    // As in the value handlers, the left image is redrawn here only when stopped.
                    if (!bStart)
                    {
                        LiveStopEnhance();
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_nTDIMaxRGBLut[i] = m_nTDIMaxRGBLut[nRGB];
                        m_nTDIMinRGBLut[i] = m_nTDIMinRGBLut[nRGB];
                    }
                    m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nRGB], m_nTDIMinRGBLut[nRGB]);
                    // The TDI image's main and zoom views are redrawn with the now-shared range.
                    ImageEnhance();
                    ZoomImageEnhance();
                }
            }
        }

        /// <summary>
        /// Turns auto enhance off first, then resets the range to m_nCameraMaxVal/m_nCameraMinVal
        /// for the selected side. For colour images, that is all channels when linked, otherwise
        /// only the selected one. The method does not redraw either image.
        /// </summary>
        private void m_formEnhance_btnEnhanceResetClick(object sender, EventArgs e)
        {
            m_formEnhance.SetAutoEnhance(false);
            bool bLeft = m_formEnhance.IsLeftImageChecked();

            if (bLeft)
            {
                if (bColor)
                {
                    if (m_formEnhance.IsRGBLinkChecked())
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            m_nLiveMaxRGBLut[i] = m_nCameraMaxVal;
                            m_nLiveMinRGBLut[i] = m_nCameraMinVal;
                        }
                    }
                    else
                    {
                        int nRGB = m_formEnhance.GetRGB();
                        m_nLiveMaxRGBLut[nRGB] = m_nCameraMaxVal;
                        m_nLiveMinRGBLut[nRGB] = m_nCameraMinVal;
                    }
                }
                else
                {
                    nMaxLutVal = m_nCameraMaxVal;
                    nMinLutVal = m_nCameraMinVal;
                }
            }
            else if (bColor)
            {
                if (m_formEnhance.IsRGBLinkChecked())
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_nTDIMaxRGBLut[i] = m_nCameraMaxVal;
                        m_nTDIMinRGBLut[i] = m_nCameraMinVal;
                    }
                }
                else
                {
                    int nRGB = m_formEnhance.GetRGB();
                    m_nTDIMaxRGBLut[nRGB] = m_nCameraMaxVal;
                    m_nTDIMinRGBLut[nRGB] = m_nCameraMinVal;
                }
            }
            else
            {
                m_nTDIMaxLut = m_nCameraMaxVal;
                m_nTDIMinLut = m_nCameraMinVal;
            }

            // The form shows the camera range in every branch, which matches what was just stored
            // for the selected scope.
            m_formEnhance.SetEnhance(m_nCameraMaxVal, m_nCameraMinVal);
        }

        /// <summary>
        /// Switches the gain controls between the single gain m_nGain and the per-channel
        /// m_nGainRGB values. Channel radio buttons are usable only while unlinked. trackBar4 and
        /// numericUpDown11 throw if given a value outside their range.
        /// </summary>
        private void chkGainRGB_CheckedChanged(object sender, EventArgs e)
        {
            if (chkGainRGB.Checked)
            {
                radioGainR.Enabled = false;
                radioGainG.Enabled = false;
                radioGainB.Enabled = false;
                trackBar4.Value = m_nGain;
                numericUpDown11.Value = m_nGain;
                return;
            }

            // If none of the three radios is checked, the radios are re-enabled but trackBar4 and
            // numericUpDown11 keep their current values.
            radioGainR.Enabled = true;
            radioGainG.Enabled = true;
            radioGainB.Enabled = true;

            if (radioGainR.Checked)
            {
                trackBar4.Value = m_nGainRGB[0];
                numericUpDown11.Value = m_nGainRGB[0];
            }
            if (radioGainG.Checked)
            {
                trackBar4.Value = m_nGainRGB[1];
                numericUpDown11.Value = m_nGainRGB[1];
            }
            if (radioGainB.Checked)
            {
                trackBar4.Value = m_nGainRGB[2];
                numericUpDown11.Value = m_nGainRGB[2];
            }
        }

        /// <summary>
        /// CheckedChanged fires both when a radio is checked and when it is unchecked. The test
        /// makes only the newly checked radio load its channel's gain (index 0) into the controls.
        /// </summary>
        private void radioGainR_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGainR.Checked)
            {
                trackBar4.Value = m_nGainRGB[0];
                numericUpDown11.Value = m_nGainRGB[0];
            }
        }

        /// <summary>
        /// The same as the R handler, loading channel 1's gain.
        /// </summary>
        private void radioGainG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGainG.Checked)
            {
                trackBar4.Value = m_nGainRGB[1];
                numericUpDown11.Value = m_nGainRGB[1];
            }
        }
    }
}

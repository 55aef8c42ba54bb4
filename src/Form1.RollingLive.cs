/*
 * Runs a rolling live preview and a multi-lane forward TDI scan for a camera driven through dcam
 * calls and a motorised stage. StartRollingLive sizes the buffers and starts two background
 * threads that share bStart as their run flag. RollingLiveThread grabs frames, stretches them to 8
 * bits, shrinks each one and stacks the newest nRollLines thumbnails into m_bmpRolling.
 * DisplayImage keeps showing that bitmap. StopRollingLive clears bStart, joins the capture thread
 * and unpacks the kept raw frames. ForwardMultiLaneScan checks the scan geometry, allocates the
 * mosaic memory, runs Sequential once per lane and then restores the camera modes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Collections.Concurrent;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Must run with no capture thread alive. bExitThread is set true only when
        /// RollingLiveThread finishes, so the wait below lets a previous session release its frames
        /// before a new one starts.
        /// </summary>
        private void StartRollingLive()
        {
            while (!bExitThread)
            {
                Thread.Sleep(100);
            }
            // These two calls come before any buffer is sized, because the code after them reads
            // bColor, nDataBits, cxImage and cyImage.
            cs_dcam_getbitstype();
            cs_dcam_getdatasize();
            // The field buffers hold one frame each: three colour planes, one 16-bit mono plane,
            // or one 8-bit mono plane.
            if (bColor)
            {
                imgBufR = new short[cxImage * cyImage];
                imgBufG = new short[cxImage * cyImage];
                imgBufB = new short[cxImage * cyImage];
            }
            else if (nDataBits == 16)
            {
                imgBufBW = new short[cxImage * cyImage];
            }
            else
            {
                imgBufBW8 = new byte[cxImage * cyImage];
            }
            if (checkBox10.Checked)
            {
                shutterOpen();
            }
            // bStart must be true before either thread starts, since both thread loops exit as
            // soon as they see it false.
            nCounter = 0;
            bStart = true;
            // Starts empty, and RollingLiveThread keeps at most nRollLines raw frames in it,
            // oldest first.
            m_listShtRolling = new List<short[]>();
            m_threadRolling = new Thread(new ThreadStart(RollingLiveThread));
            try
            {
                // As background threads they do not keep the process alive if the form closes
                // while live is running.
                m_threadRolling.IsBackground = true;
                m_threadRolling.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            m_threadRollingDisp = new Thread(new ThreadStart(DisplayImage));
            try
            {
                m_threadRollingDisp.IsBackground = true;
                m_threadRollingDisp.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Clearing bStart ends both thread loops. Join then waits for the capture thread to leave
        /// the camera idle with its frames freed, and it is skipped when bExitThread shows that
        /// thread has already ended.
        /// </summary>
        private void StopRollingLive()
        {
            if (checkBox10.Checked)
            {
                shutterClose();
            }
            bStart = false;
            if (!bExitThread)
            {
                m_threadRolling.Join();
            }
            comboBox3.Enabled = true;
            trackBar3.Enabled = true;
            // The colour planes are regrown to hold nUpDownRoll.Value frames back to back, with
            // frame i starting at i × cxImage × cyImage. Only colour type 2 is unpacked, so for
            // other types the new planes stay zeroed.
            if (bColor)
            {
                imgBufR = new short[cxImage * cyImage * (int)nUpDownRoll.Value];
                imgBufG = new short[cxImage * cyImage * (int)nUpDownRoll.Value];
                imgBufB = new short[cxImage * cyImage * (int)nUpDownRoll.Value];
                for (int i = 0; i < m_listShtRolling.Count; i++)
                {
                    if (m_dColorType == 2)
                    {
                        for (int j = 0; j < cyImage; j++)
                        {
                            for (int k = 0; k < cxImage; k++)
                            {
                                // Stored frames are interleaved with R, G, B at offsets 0, 1, 2.
                                // With cxImage 4, the pixel at j=1, k=2 reads samples 18, 19 and
                                // 20 and writes to plane index i × 4 × cyImage + 6.
                                imgBufR[i * (cxImage * cyImage) + j * cxImage + k] = m_listShtRolling[i][(j * cxImage + k) * 3];
                                imgBufG[i * (cxImage * cyImage) + j * cxImage + k] = m_listShtRolling[i][(j * cxImage + k) * 3 + 1];
                                imgBufB[i * (cxImage * cyImage) + j * cxImage + k] = m_listShtRolling[i][(j * cxImage + k) * 3 + 2];
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Capture loop for rolling live. It runs until bStart clears or a wait or lock fails, and
        /// it sets bExitThread true on the way out.
        /// </summary>
        unsafe private void RollingLiveThread()
        {
            // Marks a capture thread as running, so StopRollingLive will Join it and
            // StartRollingLive will wait for it.
            bExitThread = false;
            bool bWait = false;
            int ix, iy;
            int nXImage = cxImage;
            // Rounds the width up to a multiple of 4, for example 1002 becomes 1004. This is the
            // row stride of the 8-bit planes built for each frame; the padding columns stay zero.
            if ((nXImage % 4) != 0)
            {
                nXImage = (nXImage / 4 + 1) * 4;
            }
            int nEvent = 6;
            int nDataRange;
            int nMinimumLevel, nMaximumLevel;
            // The maximum comes through the first pointer and the minimum through the second. Only
            // the maximum is kept.
            dcam_getdatarange(hDCAM, &nMaximumLevel, &nMinimumLevel);

            nDataRange = nMaximumLevel;

            // Colour frames carry three interleaved samples per pixel, so the local copies below
            // are three times the pixel count. These locals shadow the fields of the same names,
            // and those fields are reached through this.
            int ncColor = 1;
            if (bColor)
            {
                ncColor = 3;
            }
            short[] imgBufBW = new short[cxImage * cyImage * ncColor];
            byte[] imgBufBW8 = new byte[cxImage * cyImage * ncColor];
            int nImgLevel = nDataRange / 256;

            // Camera setup runs in order: prepare, allocate 3 frames, start capturing. dcam_idle
            // and dcam_freeframe after the loop undo it in reverse.
            dcam_precapture(hDCAM, 1);
            dcam_allocframe(hDCAM, 3);
            dcam_capture(hDCAM);

            int nRollLines = (int)nUpDownRoll.Value;
            int nRollCount = 0;
            // Thumbnails are a quarter of the padded width, rounded up to a multiple of 4, and a
            // quarter of the height. With width 1002 and height 1000 this gives 1004 → 251 → 252
            // by 250. A width that is a multiple of 4 makes each 24bpp row (252 × 3 = 756 bytes)
            // exactly 4-byte aligned.
            int nimgx = nXImage / 4;
            if ((nimgx % 4) != 0)
            {
                nimgx = (nimgx / 4 + 1) * 4;
            }
            int nimgy = cyImage / 4;
            // The rolling strip holds nRollLines thumbnails stacked top to bottom with 3 bytes per
            // pixel. The oldest is at the top.
            byte[] imgRolling = new byte[nimgx * nimgy * nRollLines * 3];
            while (bStart)
            {
                if (!bStart)
                {
                    break;
                }
                unsafe
                {
                    short* buf;
                    byte* buf8;
                    int rowbytes;
                    int nRange = 0;
                    int nMax = 0;
                    int nMin = 65535;
                    int range = 1;
                    double time = 0;

                    // The wait timeout is the frame interval plus one, times 1000. An interval of
                    // 0.05 gives 1050.
                    GetFrameInterval(&time);
                    int nTimeout = (int)((time + 1) * 1000);

                    int ntry = 0;
                    // Tries the wait up to three times. bStart is checked before and after each
                    // wait, so a stop request ends the loop within one timeout.
                    do
                    {
                        if (!bStart)
                        {
                            break;
                        }
                        bWait = dcam_wait(hDCAM, &nEvent, nTimeout, null);
                        if (!bStart)
                        {
                            break;
                        }
                        ntry++;
                    } while (ntry < 3 && !bWait);

                    // No frame after 3 attempts ends the session. bWait stays false, so the
                    // completion step at the end runs unless the user has stopped live.
                    if (!bWait)
                    {
                        MessageBox.Show("Failed to start rolling live.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }

                    if (nDataBits == 16)
                    {
                        int nNewestFrame = 0;
                        int nFrameCount = 0;
                        // In maintenance mode the newest-frame index and the frame count are
                        // logged as "newest, count" before each lock.
                        if (m_bMaintenance)
                        {
                            dcam_gettransferinfo(hDCAM, &nNewestFrame, &nFrameCount);
                            string sInfo = nNewestFrame + ", " + nFrameCount;
                            m_streamW.WriteLine(sInfo);
                        }
                        // Locks the newest frame (index -1) and copies cxImage × cyImage × ncColor
                        // contiguous samples from the returned pointer. rowbytes is not consulted.
                        // A failed lock leaves bWait false, which ends the session.
                        bWait = dcam_lockdata(hDCAM, (void**)&buf, &rowbytes, -1);
                        if (!bWait)
                        {
                            break;
                        }
                        System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)buf, imgBufBW, 0, cxImage * cyImage * ncColor);
                    }
                    else
                    {
                        bWait = dcam_lockdata(hDCAM, (void**)&buf8, &rowbytes, -1);
                        if (!bWait)
                        {
                            break;
                        }
                        System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)buf8, imgBufBW8, 0, cxImage * cyImage * ncColor);
                    }
                    // The frame is unlocked straight after the copy, and all later work uses the
                    // local copy.
                    dcam_unlockdata(hDCAM);

                    // Auto enhance takes the black and white levels from this frame and skips a
                    // 5-pixel border. When it is off, colour keeps the previous per-channel levels
                    // and mono reuses nMinLutVal and nMaxLutVal.
                    if (bAutoEnhance)
                    {
                        if (bColor)
                        {
                            if (m_dColorType == 2)
                            {
                                // Linked RGB takes one min/max over all three channels together,
                                // and it is written to all three level slots. The inner index runs
                                // from sample 5 to sample (cxImage − 5) × 3 − 1 of each
                                // interleaved row.
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nMaxLink = 0;
                                    int nMinLink = 65535;
                                    for (iy = 5; iy < cyImage - 5; iy++)
                                    {
                                        for (ix = 5; ix < (cxImage - 5) * 3; ix++)
                                        {
                                            nMinLink = Math.Min(nMinLink, (int)imgBufBW[iy * cxImage * 3 + ix]);
                                            nMaxLink = Math.Max(nMaxLink, (int)imgBufBW[iy * cxImage * 3 + ix]);
                                        }
                                    }
                                    for (int nRoll = 0; nRoll < 3; nRoll++)
                                    {
                                        m_nLiveMinRGBLut[nRoll] = nMinLink;
                                        m_nLiveMaxRGBLut[nRoll] = nMaxLink;
                                    }
                                }
                                else
                                {
                                    // Unlinked, only the channel chosen in the enhance form is
                                    // measured and updated. For type 2 its sample offset is the
                                    // channel index itself.
                                    int nRoll = m_formEnhance.GetRGB();
                                    int nMaxRGB = 0;
                                    int nMinRGB = 65535;
                                    for (iy = 5; iy < cyImage - 5; iy++)
                                    {
                                        for (ix = 5; ix < (cxImage - 5); ix++)
                                        {
                                            nMinRGB = Math.Min(nMinRGB, (int)imgBufBW[(iy * cxImage + ix) * 3 + nRoll]);
                                            nMaxRGB = Math.Max(nMaxRGB, (int)imgBufBW[(iy * cxImage + ix) * 3 + nRoll]);
                                        }
                                    }
                                    m_nLiveMinRGBLut[nRoll] = nMinRGB;
                                    m_nLiveMaxRGBLut[nRoll] = nMaxRGB;
                                }
                            }
                            else if (m_dColorType == 3)
                            {
                                if (m_formEnhance.IsRGBLinkChecked())
                                {
                                    int nMaxLink = 0;
                                    int nMinLink = 65535;
                                    for (iy = 5; iy < cyImage - 5; iy++)
                                    {
                                        for (ix = 5; ix < (cxImage - 5) * 3; ix++)
                                        {
                                            nMinLink = Math.Min(nMinLink, (int)imgBufBW[iy * cxImage * 3 + ix]);
                                            nMaxLink = Math.Max(nMaxLink, (int)imgBufBW[iy * cxImage * 3 + ix]);
                                        }
                                    }
                                    for (int nRoll = 0; nRoll < 3; nRoll++)
                                    {
                                        m_nLiveMinRGBLut[nRoll] = nMinLink;
                                        m_nLiveMaxRGBLut[nRoll] = nMaxLink;
                                    }
                                }
                                else
                                {
                                    // Type 3 stores channels in reverse order, so channel nRoll is
                                    // read at offset 2 − nRoll; channel 0 comes from offset 2.
                                    int nRoll = m_formEnhance.GetRGB();
                                    int nMaxRGB = 0;
                                    int nMinRGB = 65535;
                                    for (iy = 5; iy < cyImage - 5; iy++)
                                    {
                                        for (ix = 5; ix < (cxImage - 5); ix++)
                                        {
                                            nMinRGB = Math.Min(nMinRGB, (int)imgBufBW[(iy * cxImage + ix) * 3 + 2 - nRoll]);
                                            nMaxRGB = Math.Max(nMaxRGB, (int)imgBufBW[(iy * cxImage + ix) * 3 + 2-nRoll]);
                                        }
                                    }
                                    m_nLiveMinRGBLut[nRoll] = nMinRGB;
                                    m_nLiveMaxRGBLut[nRoll] = nMaxRGB;
                                }
                            }
                        }
                        else
                        {
                            if (nDataBits == 16)
                            {
                                // Casting to ushort reads 16-bit samples above 32767 as large
                                // positive values instead of negative ones.
                                for (iy = 5; iy < cyImage - 5; iy++)
                                {
                                    for (ix = 5; ix < cxImage - 5; ix++)
                                    {
                                        nRange = iy * cxImage + ix;
                                        if (nMin > (ushort)imgBufBW[nRange])
                                        {
                                            nMin = (ushort)imgBufBW[nRange];
                                        }
                                        if (nMax < (ushort)imgBufBW[nRange])
                                        {
                                            nMax = (ushort)imgBufBW[nRange];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (iy = 5; iy < cyImage - 5; iy++)
                                {
                                    for (ix = 5; ix < cxImage - 5; ix++)
                                    {
                                        nRange = iy * cxImage + ix;
                                        if (nMin > imgBufBW8[nRange])
                                        {
                                            nMin = imgBufBW8[nRange];
                                        }
                                        if (nMax < imgBufBW8[nRange])
                                        {
                                            nMax = imgBufBW8[nRange];
                                        }
                                    }
                                }
                            }
                            // Saved so that a later frame with auto enhance off can reuse these
                            // levels.
                            nMinLutVal = nMin;
                            nMaxLutVal = nMax;
                        }
                    }
                    else if (!bColor)
                    {
                        nMin = nMinLutVal;
                        nMax = nMaxLutVal;
                    }
                    // A flat frame gives max = min. The range is then forced to 1 so the stretch
                    // below never divides by zero.
                    range = nMax - nMin;
                    if (range <= 0)
                    {
                        range = 1;
                    }

                    // Fresh 8-bit planes are allocated for each frame with stride nXImage, so the
                    // padding columns are zero.
                    byte[] ImageBufR = new byte[nXImage*cyImage];
                    byte[] ImageBufG = new byte[nXImage * cyImage];
                    byte[] ImageBufB = new byte[nXImage * cyImage];
                    byte[] imageBW8 = new byte[nXImage * cyImage];
                    int nPosL = 0;
                    nRange = 0;
                    int nCalcColor;
                    for (iy = 0; iy < cyImage; iy++)
                    {
                        nPosL = iy * nXImage * 3;
                        for (ix = 0; ix < cxImage; ix++)
                        {
                            if (bColor)
                            {
                                // Type 3 maps sample offsets 0, 1, 2 to B, G, R, and type 2 maps
                                // them to R, G, B. Each channel is stretched with its own level
                                // slot, and the raw sample is also kept in the matching field
                                // plane.
                                if (m_dColorType == 3)
                                {
                                    imgBufB[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3];
                                    // Linear stretch into 0..255 per channel: with min 100 and max
                                    // 1100, sample 600 gives 500 × 255 / 1000 = 127. Values below
                                    // 0 and over 255 are capped.
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufB[iy * cxImage + ix] - m_nLiveMinRGBLut[2]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[2] - m_nLiveMinRGBLut[2]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufB[iy * nXImage + ix] = (byte)nCalcColor;

                                    imgBufG[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3 + 1];
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufG[iy * cxImage + ix] - m_nLiveMinRGBLut[1]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[1] - m_nLiveMinRGBLut[1]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufG[iy * nXImage + ix] = (byte)nCalcColor;

                                    imgBufR[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3 + 2];
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufR[iy * cxImage + ix] - m_nLiveMinRGBLut[0]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[0] - m_nLiveMinRGBLut[0]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufR[iy * nXImage + ix] = (byte)nCalcColor;
                                }
                                else if (m_dColorType == 2)
                                {
                                    imgBufR[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3];
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufR[iy * cxImage + ix] - m_nLiveMinRGBLut[0]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[0] - m_nLiveMinRGBLut[0]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufR[iy * nXImage + ix] = (byte)nCalcColor;

                                    imgBufG[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3 + 1];
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufG[iy * cxImage + ix] - m_nLiveMinRGBLut[1]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[1] - m_nLiveMinRGBLut[1]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufG[iy * nXImage + ix] = (byte)nCalcColor;

                                    imgBufB[iy * cxImage + ix] = imgBufBW[(iy * cxImage + ix) * 3 + 2];
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufB[iy * cxImage + ix] - m_nLiveMinRGBLut[2]) * 255) / Math.Max(1, m_nLiveMaxRGBLut[2] - m_nLiveMinRGBLut[2]));
                                    if (nCalcColor > 255)
                                    {
                                        nCalcColor = 255;
                                    }
                                    ImageBufB[iy * nXImage + ix] = (byte)nCalcColor;
                                }
                            }
                            else
                            {
                                // Mono stretch: with min 200 and max 1223 the range is 1023, so
                                // sample 711 gives 511 × 255 / 1023 = 127. nRange counts up from 0
                                // once per pixel, so here it equals iy × cxImage + ix.
                                if (nDataBits == 16)
                                {
                                    nCalcColor = (int)Math.Max(0, ((double)((ushort)imgBufBW[nRange] - nMin) * 255) / range);
                                    // The raw mono sample is also copied into the field buffer.
                                    this.imgBufBW[nRange] = imgBufBW[nRange];
                                }
                                else
                                {
                                    nCalcColor = (int)Math.Max(0, ((double)(imgBufBW8[nRange] - nMin) * 255) / range);
                                    this.imgBufBW8[nRange] = imgBufBW8[nRange];
                                }
                                if (nCalcColor > 255)
                                {
                                    nCalcColor = 255;
                                }
                                imageBW8[iy * nXImage + ix] = (byte)nCalcColor;
                            }
                            nRange++;
                            nPosL = nPosL + 3;
                        }
                    }
                    // The shrunken planes are interleaved as B, G, R, because Format24bppRgb
                    // stores blue first in memory. Mono writes the same byte three times, which
                    // gives gray.
                    byte[] byteRollingSht = new byte[nimgx * nimgy*3];
                    if (bColor)
                    {
                        byte[] byteRR = new byte[nimgx * nimgy];
                        byte[] byteRG = new byte[nimgx * nimgy];
                        byte[] byteRB = new byte[nimgx * nimgy];
                        ImageStrech(nXImage,cyImage,ImageBufR,nimgx, nimgy, ref byteRR);
                        ImageStrech(nXImage, cyImage, ImageBufG, nimgx, nimgy, ref byteRG);
                        ImageStrech(nXImage, cyImage, ImageBufB, nimgx, nimgy, ref byteRB);
                        for (int ir = 0; ir < nimgx*nimgy; ir++)
                        {
                            byteRollingSht[ir * 3] = byteRB[ir];
                            byteRollingSht[ir * 3 + 1] = byteRG[ir];
                            byteRollingSht[ir * 3 + 2] = byteRR[ir];
                        }
                    }
                    else
                    {
                        byte[] byteRR = new byte[nimgx * nimgy];
                        ImageStrech(nXImage, cyImage, imageBW8, nimgx, nimgy, ref byteRR);
                        for (int ir = 0; ir < nimgx * nimgy; ir++)
                        {
                            byteRollingSht[ir * 3] = byteRR[ir];
                            byteRollingSht[ir * 3 + 1] = byteRR[ir];
                            byteRollingSht[ir * 3 + 2] = byteRR[ir];
                        }
                    }
                    // While the strip is filling, each thumbnail goes into the next free slot and
                    // no bitmap is published, so nothing new is shown until nRollLines frames have
                    // arrived.
                    if (nRollCount < nRollLines)
                    {
                        // Keeps a raw copy of this frame, sized for three samples per pixel
                        // whatever ncColor is, for StopRollingLive to unpack.
                        Array.Copy(byteRollingSht, 0, imgRolling, nRollCount * nimgx * nimgy * 3, nimgx * nimgy * 3);
                        short[] sAmt =new short[cxImage * cyImage*3];
                        Array.Copy(imgBufBW, sAmt, imgBufBW.Length);
                        m_listShtRolling.Add(sAmt);
                    }
                    else
                    {
                        // Once full, the strip shifts up one slot and the newest thumbnail fills
                        // the bottom slot. Array.Copy handles the overlapping ranges correctly.
                        Array.Copy(imgRolling, nimgx * nimgy * 3, imgRolling, 0, nimgx * nimgy * 3 * (nRollLines - 1));
                        Array.Copy(byteRollingSht, 0, imgRolling, nimgx * nimgy * 3 * (nRollLines - 1), nimgx * nimgy * 3);
                        Bitmap clone = new Bitmap(nimgx, nimgy*nRollLines,
                                     PixelFormat.Format24bppRgb);
                        Rectangle rect = new Rectangle(0, 0, clone.Width, clone.Height);

                        System.Drawing.Imaging.BitmapData bmpData =
                             clone.LockBits(rect, ImageLockMode.ReadWrite,
                             clone.PixelFormat);
                        IntPtr ptr = bmpData.Scan0;
                        // Copies the strip in one block. This works only because each row stride
                        // equals nimgx × 3, which holds because nimgx is a multiple of 4.
                        System.Runtime.InteropServices.Marshal.Copy(imgRolling, 0, ptr,
                                                       clone.Width * clone.Height * 3);
                        clone.UnlockBits(bmpData);
                        // Publishes a new bitmap every frame by replacing the reference that
                        // DisplayImage reads.
                        m_bmpRolling = clone;
                        // Drops the oldest raw frame so the list stays the same length as the
                        // strip.
                        m_listShtRolling.RemoveAt(0);
                        short[] sAmt = new short[cxImage * cyImage * 3];
                        Array.Copy(imgBufBW, sAmt, imgBufBW.Length);
                        m_listShtRolling.Add(sAmt);
                    }
                    // nRollCount only decides when the strip is full. nCounter counts processed
                    // frames and was reset by StartRollingLive.
                    nRollCount++;
                    nCounter++;
                }
            }
            dcam_idle(hDCAM);
            dcam_freeframe(hDCAM);

            bExitThread = true;
            // Runs only when the loop ended by itself on a failed wait or lock; then bStart is still
            // true. Invoke moves the call onto the UI thread, which owns chkRoll, and blocks until
            // it returns. When the user stops, StopRollingLive clears bStart first and blocks in
            // Join on the UI thread, so an Invoke then would never return.
            if (!bWait && bStart)
            {
                CompleteRollingLiveThreadDelegate cCompleteDelegate = new CompleteRollingLiveThreadDelegate(CompleteRollingLiveThread);
                this.Invoke(cCompleteDelegate);
            }
        }

        /// <summary>
        /// Runs on its own thread and passes the current rolling bitmap to SetImageData over and
        /// over while bStart is set, without pausing. After the stop it passes the final bitmap
        /// once more.
        /// </summary>
        private void DisplayImage()
        {
            while (bStart) 
            {
                if (m_bmpRolling != null)
                {
                    SetImageData(m_bmpRolling);
                }
            }
            if (m_bmpRolling != null)
            {
                SetImageData(m_bmpRolling);
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke, after capture ends by itself. It changes the check
        /// box only when it is still checked.
        /// </summary>
        private void CompleteRollingLiveThread()
        {
            if (chkRoll.Checked)
            {
                chkRoll.Checked = false;
            }
        }
        /// <summary>
        /// Repaints the whole form when the tab changes.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Refresh();
        }
        /// <summary>
        /// Does nothing while the stage is off. Otherwise it shows the X axis speed, both control
        /// frequencies and the stage weight as read from the stage.
        /// </summary>
        private void btnLoadXParam_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }
            textBox48.Text = GetXAxisSpeed().ToString();
            textBox29.Text = GetXAxisSpeedCtrlFreq().ToString();
            textBox30.Text = GetXAxisPosCtrlFreq().ToString();
            textBox31.Text = GetXAxisStageWeight().ToString();
        }

        /// <summary>
        /// Y axis counterpart of btnLoadXParam_Click, which fills its own four text boxes.
        /// </summary>
        private void btnLoadYParam_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }
            textBox40.Text = GetYAxisSpeed().ToString();
            textBox32.Text = GetYAxisSpeedCtrlFreq().ToString();
            textBox33.Text = GetYAxisPosCtrlFreq().ToString();
            textBox34.Text = GetYAxisStageWeight().ToString();
        }

        /// <summary>
        /// Checks that a forward scan fits. Image length = cyImage × 2 × textBox38 × 10, or 2000 ×
        /// textBox38 × 10 when comboBox21 is index 1. Each extra block = its count × numericUpDown7
        /// × textBox38 × 10. Both checks always run, so two messages can appear. Text that is not a
        /// number makes int.Parse or double.Parse throw.
        /// </summary>
        private bool CheckFWScanPossible()
        {
            bool ret = true;
            int nStartPos = int.Parse(textBox17.Text);
            double dFWimage = cyImage * 2 * double.Parse(textBox38.Text) * 10;
            if (comboBox21.SelectedIndex == 1)
            {
                dFWimage = 2000 * double.Parse(textBox38.Text) * 10;
            }
            double dFWLine1 = (double)numericUpDown14.Value * (double)numericUpDown7.Value * double.Parse(textBox38.Text) * 10;
            double dFWLine2 = (double)numericUpDown15.Value * (double)numericUpDown7.Value * double.Parse(textBox38.Text) * 10;
            // Upper limit of the scan: textBox27 − textBox16 + 31. With cyImage 1000, textBox38
            // 0.5, no extra lines and start 100, the image ends at 100 + 10000 = 10100, which must
            // not exceed this limit.
            double nYStart = int.Parse(textBox27.Text) - int.Parse(textBox16.Text) + 31;
            double dImageEndPosition = nStartPos + dFWimage + dFWLine1 + dFWLine2;
            if (nYStart < dImageEndPosition)
            {
                MessageBox.Show("The image range of forward scan exceeds the scan range.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            if (nStartPos < 35)
            {
                MessageBox.Show("The start position of forward scan is too small.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Back scan mirror of CheckFWScanPossible. The image runs downward from the start position
        /// and must end at or above 31, and the start must not lie beyond the same upper limit.
        /// </summary>
        private bool CheckBKScanPossible()
        {
            bool ret = true;
            int nStartPos = int.Parse(textBox19.Text);
            double dBKimage = cyImage * 2 * double.Parse(textBox38.Text) * 10;
            if (comboBox21.SelectedIndex == 1)
            {
                dBKimage = 2000 * double.Parse(textBox38.Text) * 10;
            }
            double dBKLine1 = (double)numericUpDown17.Value * (double)numericUpDown7.Value * double.Parse(textBox38.Text) * 10;
            double dBKLine2 = (double)numericUpDown15.Value * (double)numericUpDown7.Value * double.Parse(textBox38.Text) * 10;
            double nYStart = int.Parse(textBox27.Text) - int.Parse(textBox16.Text) + 31;
            double dImageEndPosition = nStartPos - dBKimage - dBKLine1 - dBKLine2;
            if (dImageEndPosition < 31)
            {
                MessageBox.Show("The image range of back scan exceeds the scan range.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            if (nYStart < nStartPos)
            {
                MessageBox.Show("The start position of back scan is too big.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Checks that the last lane ends within ±320000 of zero. From position 10000 with lane
        /// width 20000 and 8 lanes, the end is 170000, which passes.
        /// </summary>
        private bool CheckXAxisPossible(int nLaneNum)
        {
            bool ret = true;
            int nStartPos = GetXAxisPosition();
            int nHWidth = GetXAxisLaneWidth();
            int nEndPos = nStartPos + (nHWidth * nLaneNum);
            if (nEndPos < -320000 || 320000 < nEndPos)
            {
                MessageBox.Show("The image range of x-axis exceeds the stage range.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Returns the time allowed for one lane in the units used by the caller. It is scan
        /// distance ÷ 10 ÷ 1000, divided by speed, times 1000, plus the frame interval, plus 1000.
        /// </summary>
        unsafe private int GetAcquireImageTimeout(bool bForward)
        {
            if (bForward)
            {
                double dLinesSpeed = (double)numericUpDown2.Value;
                // Forward distance runs from 31 to textBox17. With textBox17 200031 and speed 10,
                // this gives 20 / 10 × 1000 + interval + 1000, so about 3000.
                double dFWLenUm = (double.Parse(textBox17.Text) - 31.0f) / 10.0f / 1000.0f;
                double dInterval = 0.0;
                GetFrameInterval(&dInterval);
                double dTimeoutSPerLine = dFWLenUm / dLinesSpeed * 1000.0f + dInterval + 1000.0f;
                return (int)dTimeoutSPerLine;
            }
            else
            {
                double dLinesSpeed = (double)numericUpDown12.Value;
                // Backward distance runs from the image start (textBox27 − textBox16 + 31) down to
                // textBox19, and the backward speed comes from numericUpDown12.
                double dImageStartPos = double.Parse(textBox27.Text) - double.Parse(textBox16.Text) + 31;
                double dFWLenUm = (dImageStartPos - double.Parse(textBox19.Text)) / 10.0f / 1000.0f;
                double interval = 0.0;
                GetFrameInterval(&interval);
                double dTimeoutSPerLine = dFWLenUm / dLinesSpeed * 1000.0f + interval + 1000.0f;
                return  (int)dTimeoutSPerLine;
            }
        }
        private void btnMultiFW_Click(object sender, EventArgs e)
        {
            ForwardMultiLaneScan();
        }

        /// <summary>
        /// Scans nLaneNum lanes in the forward direction and builds one mosaic cxImage × nLaneNum
        /// wide and cyImage × nFWPlus high. Each early return after the camera modes have been
        /// changed restores them first.
        /// </summary>
        unsafe private void ForwardMultiLaneScan()
        {
            if (!bStageON)
            {
                return;
            }
            // If live is running, its check boxes are cleared before the scan starts.
            if (bStart)
            {
                if (checkBox2.Checked)
                {
                    checkBox2.Checked = false;
                }
                if (checkBox11.Checked)
                {
                    checkBox11.Checked = false;
                }
                if (chkRoll.Checked)
                {
                    chkRoll.Checked = false;
                }
            }
            bool bOK = true;
            if (chkScanRange.Checked)
            {
                bOK = CheckFWScanPossible();
            }
            if (!bOK)
            {
                return;
            }
            // The lane count defaults to 8 when no radio button is checked. The custom count must
            // parse as an integer, or the scan is abandoned.
            int nLaneNum = 8;
            if (radioButton1.Checked)
            {
                nLaneNum = 2;
            }
            else if (radioButton2.Checked)
            {
                nLaneNum = 4;
            }
            else if (radioButton3.Checked)
            {
                nLaneNum = 6;
            }
            else if (radioButton4.Checked)
            {
                nLaneNum = 8;
            }
            else if (radioLaneNum.Checked)
            {
                if (!(int.TryParse(textLaneNum.Text, out nLaneNum)))
                {
                    MessageBox.Show("The number of lanes is invalid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The X range check is made from the home position that MoveHomeX has just reached.
            MoveHomeX();
            bOK = CheckXAxisPossible(nLaneNum);
            if (!bOK)
            {
                return;
            }

            toolStripStatusLabel1.Text = "Busy";
            Cursor = Cursors.WaitCursor;
            label1.Text = "TDI Image";
            Refresh();
            bool bFocusCorrection = checkBox6.Checked;
            int nSensorMode = 0;
            int nTriggerSource = 0;
            // The current sensor mode and trigger source are saved so they can be restored after
            // the scan, or after a failed allocation. A failed switch to TDI mode ends the scan
            // straight away.
            if (!m_bDemo)
            {
                nSensorMode = GetSensorMode();
                nTriggerSource = GetTriggerSource();
                if (!ChangeTDImode())
                {
                    toolStripStatusLabel1.Text = "Ready";
                    Cursor = Cursors.Arrow;
                    return;
                }
            }
            if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3)
            {
                SetReadoutDirection(2);
            }
            MoveBackY();
            int nBKPlus = (int)numericUpDown14.Value;
            int nFWPlus = (int)numericUpDown15.Value;
            // Lines to capture per lane: textBox18 plus one image height for each extra block.
            // With 10000, cyImage 1000 and 2 + 2 blocks, the total is 14000.
            int nTDILineNumber = int.Parse(textBox18.Text) + cyImage * (nFWPlus + nBKPlus);
            int nFWViewPos = int.Parse(textBox17.Text);
            bool bMakeImage = checkBox5.Checked;

            int nLineRate = int.Parse(textBox13.Text);

            SetTDILineNumber(nTDILineNumber);
            SetTDIStageStartPosition(0, nFWViewPos);
            SetTDILineRate(nLineRate);
            ClearPicTDI();
            // Image kind codes, which the zoom code uses: 1 = colour 16-bit, 2 = mono 16-bit, 3 =
            // colour 8-bit, 4 = mono 8-bit.
            if (bColor)
            {
                m_nImageKind = (nDataBits == 16) ? 1 : 3;
            }
            else if (nDataBits == 16)
            {
                m_nImageKind = 2;
            }
            else
            {
                m_nImageKind = 4;
            }
            m_nImageWidth = cxImage * nLaneNum;
            m_nImageHeight = cyImage * nFWPlus;
            int nPix = 1;
            if (bColor)
            {
                nPix = 3;
            }
            long nMemSize;
            if (nDataBits == 16)
            {
                nMemSize = (long)m_nImageWidth * (long)m_nImageHeight * nPix * 2;
                // The block starts zeroed and must be locked to get a pointer. The products are
                // taken in long so sizes beyond int range do not overflow.
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nMemSize);
                m_pShtImage = (short*)GlobalLock(m_ipMemory);
            }
            else
            {
                nMemSize = (long)m_nImageWidth * (long)m_nImageHeight * nPix;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nMemSize);
                m_pByteImage = (byte*)GlobalLock(m_ipMemory);
            }
            if (m_ipMemory == IntPtr.Zero)
            {
                MessageBox.Show("Failed to allocate the memory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!m_bDemo)
                {
                    SetSensorMode(nSensorMode);
                    SetTriggerSource(nTriggerSource);
                }
                toolStripStatusLabel1.Text = "Ready";
                this.Cursor = Cursors.Arrow;
                return;
            }
            // Win32_OperatingSystem reports FreePhysicalMemory in kilobytes, hence the × 1024. The
            // mosaic must fit in free memory while still leaving 1 GB spare.
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc = mc.GetInstances();
            long nReserve = 1024 * 1024 * 1024; // 1GB
            foreach (ManagementObject mo in moc)
            {
                long nFreeMemory = Convert.ToInt64(mo["FreePhysicalMemory"]);
                nFreeMemory *= 1024;
                if (nMemSize > nFreeMemory - nReserve)
                {
                    MessageBox.Show("The image size is too big.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ClearPicTDI();
                    if (!m_bDemo)
                    {
                        SetSensorMode(nSensorMode);
                        SetTriggerSource(nTriggerSource);
                    }
                    toolStripStatusLabel1.Text = "Ready";
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                mo.Dispose();
            }
            moc.Dispose();
            mc.Dispose();
            int nImgBmpX = m_nImageWidth;
            int nImgBmpY = m_nImageHeight;
            int nScalingDown = 0;
            // If a 24bpp bitmap of the whole mosaic would exceed 100 MB, the display bitmap is
            // reduced by 8 in each direction, with its width rounded up to a multiple of 8. For
            // example, 16384 × 8192 (about 400 MB) is shown as 2048 × 1024. nScalingDown is that
            // factor, and 0 means full size.
            long nParentBitmapBitsSize = 100 * 1024 * 1024;
            if ((long)m_nImageWidth * (long)m_nImageHeight * 3 > nParentBitmapBitsSize)
            {
                nScalingDown = 8;
                nImgBmpX = m_nImageWidth / nScalingDown;
                if (nImgBmpX % 8 != 0)
                {
                    nImgBmpX = (nImgBmpX / 8 + 1) * 8;
                }
                nImgBmpY = m_nImageHeight / nScalingDown;
            }
            // Keeps the bitmap width at or below 32767 by raising the factor in steps of 8. A
            // width of 600000 gives 75000 at 8 and 37500 at 16, then fits at 24 as 25000.
            while (nImgBmpX > Int16.MaxValue)
            {
                nScalingDown += 8;
                nImgBmpX = m_nImageWidth / nScalingDown;
                if (nImgBmpX % 8 != 0)
                {
                    nImgBmpX = (nImgBmpX / 8 + 1) * 8;
                }
                nImgBmpY = m_nImageHeight / nScalingDown;
            }
            m_bmpTDI = new Bitmap(nImgBmpX, nImgBmpY, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            DateTime dtStart = DateTime.Now;
            // Y stage stop timeout, using integer division at each step. A travel of 300000 at
            // speed 10 gives 30000 → 30 → 3, then × 1000 + 2000 = 5000.
            int nWaitPause = (int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;

            bool bAutoEnhance = m_formEnhance.IsAutoEnhanceChecked();
            bool bTDI = false;
            // Each lane gets its focus correction and a forward stage direction, then runs
            // Sequential. m_bFirstLane is true only while lane 0 runs. A lane that returns false
            // stops the loop. The stage moves to the next X and back in Y only between lanes.
            for (int i = 0; i < nLaneNum; i++)
            {
                FocusCorrection(bFocusCorrection, i);
                SetStageDirection(1, 0);
                if (i == 0)
                {
                    m_bFirstLane = true;
                }
                bTDI = Sequential(nFWPlus, nBKPlus, i, true, false, bMakeImage, true, bAutoEnhance, nScalingDown);
                m_bFirstLane = false;
                WaitToStopYStage(int.Parse(textBox27.Text), nWaitPause, true);
                nStageYState = 1;
                if (bTDI == false)
                {
                    break;
                }
                if (i != (nLaneNum - 1))
                {
                    MoveNextX();
                    MoveBackY();
                }
            }
            m_formEnhance.SetCheckLeft(false);

            // Passes the TDI display levels to the enhance form. For colour these are the levels
            // of the channel the form has selected.
            if (bColor)
            {
                int nrgb = m_formEnhance.GetRGB();
                m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nrgb], m_nTDIMinRGBLut[nrgb]);
            }
            else
            {
                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
            }

            // Elapsed time is shown only when the last lane succeeded. Demo mode with cmbDemo
            // index 1 shows the area and TDI times together.
            if (bTDI)
            {
                DateTime dtEnd = DateTime.Now;
                TimeSpan tsSpan = dtEnd.Subtract(dtStart);
                string sTmSpan = "";
                if (m_bDemo && (cmbDemo.SelectedIndex == 1))
                {
                    m_sTDItime = "TDI     = " + tsSpan.Hours.ToString("00") + ":" + tsSpan.Minutes.ToString("00") + ":" + tsSpan.Seconds.ToString("00");
                    sTmSpan = m_sAREAtime + "\r\n" + m_sTDItime;
                }
                else
                {
                    TimeInfoDlg.Height = m_nTimeDlgHeight;
                    sTmSpan = "Scan Time = " + tsSpan.Hours.ToString("00") + ":" + tsSpan.Minutes.ToString("00") + ":" + tsSpan.Seconds.ToString("00");
                }
                TimeInfoDlg.SetInfo(sTmSpan);
                DisplayAcquisitionInfo(nLaneNum);
            }
            // After the scan, X returns home, the current Y position is recorded, and the saved
            // camera modes are restored.
            MoveHomeX();
            SetupPositionY = GetYAxisPosition();
            textBox9.Text = GetYAxisPosition().ToString();
            if (!m_bDemo)
            {
                SetSensorMode(nSensorMode);
                SetTriggerSource(nTriggerSource);
                chkZoomSetting.Enabled = true;
            }
            toolStripStatusLabel1.Text = "Ready";
            this.Refresh();
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Keeps the black level below m_nTDIMaxLut. A value at or above it is set back to the
        /// stored minimum, which raises this handler again. The track bar is then synced and the
        /// image redrawn. Changes during form loading are ignored.
        /// </summary>
        unsafe private void nUpDownMin_ValueChanged(object sender, EventArgs e)
        {
            if (m_bFormLoading)
            {
                return;
            }
            if (nUpDownMin.Value >= (decimal)m_nTDIMaxLut)
            {
                nUpDownMin.Value = m_nTDIMinLut;
            }
            else
            {
                m_nTDIMinLut = (int)nUpDownMin.Value;
            }

            trackMin.Value = m_nTDIMinLut;
            ImageEnhance();

            if (chkZoom.Checked)
            {
                // With zoom on, the ROI marked on the fitted preview is mapped to mosaic
                // coordinates. dLeft and dTop are where the fitted image starts inside the picture
                // box, and dRate is mosaic pixels per screen pixel.
                double dWidth;
                double dHeight;
                GetPictureSize(picTDIImage, out dWidth, out dHeight);
                double dLeft = picTDIImage.Width / 2.0 - dWidth / 2;
                double dTop = picTDIImage.Height / 2.0 - dHeight / 2;
                double dRate = (double)m_nImageWidth / dWidth;
                int nZoomWidth;
                double dZoomWidht = m_nRoiWidth * dRate;
                // Rounds the zoom width up to a multiple of 4. A width of 101.5 gives (int)(25.375
                // + 1) × 4 = 104.
                if (dZoomWidht % 4 != 0.0)
                {
                    nZoomWidth = (int)(dZoomWidht / 4.0 + 1) * 4;
                }
                else
                {
                    nZoomWidth = (int)dZoomWidht;
                }
                int nZoomHeight = (int)(m_nRoiHeight * dRate);
                long nImagePos = 0;
                // nImagePos is the sample index of the ROI's top-left corner. With dLeft 10, dTop
                // 20, rate 4 and ROI at (110, 60), it is 160 × m_nImageWidth + 400. Colour kinds 1
                // and 3 multiply it by 3 for interleaved samples. The shading box picks the
                // corrected buffer over the raw one.
                switch (m_nImageKind)
                {
                    case 1:
                        nImagePos = (long)((m_nRoiY - dTop) * dRate) * (long)m_nImageWidth + (long)((m_nRoiX - dLeft) * dRate);
                        nImagePos *= 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, true, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, true, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    case 2:
                        nImagePos = (long)((m_nRoiY - dTop) * dRate) * (long)m_nImageWidth + (long)((m_nRoiX - dLeft) * dRate);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, false, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pShtImage, false, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    case 3:
                        nImagePos = (long)((m_nRoiY - dTop) * dRate) * (long)m_nImageWidth + (long)((m_nRoiX - dLeft) * dRate);
                        nImagePos *= 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, true, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, true, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                    case 4:
                        nImagePos = (long)((m_nRoiY - dTop) * dRate) * (long)m_nImageWidth + (long)((m_nRoiX - dLeft) * dRate);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, false, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        else
                        {
                            CreateZoomImage(m_pByteImage, false, nImagePos, nZoomWidth, nZoomHeight, pictureBox1);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the track bar value through nUpDownMin, so its ValueChanged handler applies the
        /// min-below-max rule and redraws.
        /// </summary>
        private void trackMin_Scroll(object sender, EventArgs e)
        {
            nUpDownMin.Value = trackMin.Value;
        }
    }
}

/*
 * Runs the live camera preview. A capture loop waits for each frame on hDCAM, copies it into
 * managed buffers, stretches the samples to 0..255 between a minimum and a maximum, and builds a
 * 24-bit bitmap. StartLive runs that loop as LiveThread, which publishes each bitmap in m_bmpLive,
 * next to LiveDisp, which keeps pushing m_bmpLive to the display and histogram;
 * backgroundWorker1_DoWork is a worker-based loop that displays each frame itself. The threads and
 * the UI share bStart (run request), bExitThread (capture loop finished), m_bmpLive, the raw
 * channel buffers and the min/max values. checkBox2 switches between StartLive and StopLive, and
 * the remaining handlers push exposure, binning, gain, sensitivity, trigger, sensor-mode and line
 * settings to the camera and then re-read the settings that depend on them.
 */
#pragma warning disable CS8981

#region Using Declarations

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace TDIDemo
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Ends on cancellation, on bStart going false, on three timed-out waits or on a failed lock.
    /// In auto enhance it takes one min/max from the first cxImage*cyImage buffer entries, and in
    /// colour all three channels share that single nRange, unlike LiveThread's per-channel values.
    /// </summary>
    private unsafe void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
    {
      //thread finish flag
      bExitThread = false;
      bool flg = false;
      IntPtr imgPointer;
      Bitmap bmpSet;
      int nX, nY, nPixel = 0;
      int nWidth = cxImage;
      // Rounds the bitmap width up to a multiple of 4, e.g. 1022 becomes 1024. Then a 24bpp row of
      // nWidth*3 bytes is already 4-byte aligned, so the GDI+ stride equals nWidth*3 and
      // rgbbyteBuf can be copied to Scan0 in one block; the padding columns stay black.
      if ((nWidth % 4) != 0)
      {
        nWidth = ((nWidth / 4) + 1) * 4;
      }

      // Passed by address to dcam_wait, which may overwrite it between frames.
      int eventhappened = 6;

      // Get a data maximum value from the camera feature
      int nDataMax = 0, nDataMin = 0;
      dcam_getdatarange(hDCAM, &nDataMax, &nDataMin);
      int nMax = nDataMax;

      #region Set Buffer

      // Colour frames hold three interleaved samples per pixel, so every frame-sized length below
      // is multiplied by nMulti.
      int nMulti = 1;
      if (bColor)
      {
        nMulti = 3;
      }
      // Both buffers exist in every mode; nDataBits decides per frame which one is filled and
      // read.
      short[] tmpBuffer = new short[cxImage * cyImage * nMulti];
      byte[] tmpBuffer8 = new byte[cxImage * cyImage * nMulti];
      //Old auto enhance
      long nHistSize = nMax / 256;

      #endregion

      unsafe
      {
        #region Start Preciption

        //setup for capture
        dcam_precapture(hDCAM, DCAM_CAPTUREMODE.LIVE);

        //attach buffer
        dcam_allocframe(hDCAM, 3);

        // Capture starts only after precapture and a three-frame allocation; the loop end undoes
        // this in reverse with dcam_idle before dcam_freeframe.
        dcam_capture(hDCAM);//captu start

        #endregion

        while (true)
        {
          //escape for cancel
          if (backgroundWorker1.CancellationPending)
          {
            e.Cancel = true;
            break;
          }

          //termination
          if (!bStart)
          {
            break;
          }

          short* imgBuf;
          byte* imgBuf8;
          int nBlklen;
          nPixel = 0;
          int nMinLutVal = 65535;
          int nMaxLutVal = 0;

          //wait data ready
          double dInterval = 0;
          // The wait timeout is one unit longer than the frame interval, scaled by 1000: an
          // interval of 0.05 gives 1050.
          GetFrameInterval(&dInterval);
          int TimeoutTime = (int)((dInterval + 1) * 1000);
          int nRetry = 0;
          // Up to three waits per frame. bStart is checked before and after each wait so a stop
          // request leaves promptly, and a break leaves flg at the result of the last wait.
          do
          {
            if (!bStart)
              break;

            flg = dcam_wait(hDCAM, &eventhappened, TimeoutTime, null);

            if (!bStart)
              break;

            nRetry++;
          } while (nRetry < 3 && !flg);

          if (!flg) //timeout
          {
            MessageBox.Show("Failed to start live.");
            break;
          }

          #region Get buffer
          //get buffer
          if (nDataBits == 16)
          {
            // Locks the most recent frame (index -1), copies cxImage*cyImage*nMulti elements, and
            // unlocks right after, so the camera buffer is held only for the copy.
            if (!dcam_lockdata(hDCAM, (void**)&imgBuf, &nBlklen, -1))
              break;
            Marshal.Copy((System.IntPtr)imgBuf, tmpBuffer, 0, cxImage * cyImage * nMulti);
          }
          else
          {
            if (!dcam_lockdata(hDCAM, (void**)&imgBuf8, &nBlklen, -1))
              break;
            Marshal.Copy((System.IntPtr)imgBuf8, tmpBuffer8, 0, cxImage * cyImage * nMulti);
          }
          dcam_unlockdata(hDCAM);
          #endregion

          #region Judge Max and Min
          // Scans with a 5-pixel margin on every side: for a 640x480 image, x runs 5..634 and y
          // runs 5..474. 16-bit samples are read as ushort so values above 32767 do not turn
          // negative.
          if (bAutoEnhance)
          {
            if (nDataBits == 16)
            {
              for (nY = 0 + 5; nY < cyImage - 5; nY++)
              {
                for (nX = 0 + 5; nX < cxImage - 5; nX++)
                {
                  nPixel = (nY * cxImage) + nX;
                  if (nMinLutVal > (ushort)tmpBuffer[nPixel])
                  {
                    nMinLutVal = (ushort)tmpBuffer[nPixel];
                  }

                  if (nMaxLutVal < (ushort)tmpBuffer[nPixel])
                  {
                    nMaxLutVal = (ushort)tmpBuffer[nPixel];
                  }
                }
              }
            }
            else
            {
              for (nY = 0 + 5; nY < cyImage - 5; nY++)
              {
                for (nX = 0 + 5; nX < cxImage - 5; nX++)
                {
                  nPixel = (nY * cxImage) + nX;
                  if (nMinLutVal > tmpBuffer8[nPixel])
                  {
                    nMinLutVal = tmpBuffer8[nPixel];
                  }

                  if (nMaxLutVal < tmpBuffer8[nPixel])
                  {
                    nMaxLutVal = tmpBuffer8[nPixel];
                  }
                }
              }
            }
          }
          else
          {
            // Without auto enhance, the form's stored window is used unchanged.
            nMinLutVal = this.nMinLutVal;
            nMaxLutVal = this.nMaxLutVal;
          }
          #endregion

          int nRange = nMaxLutVal - nMinLutVal;
          // A flat image (max equal to min) would otherwise divide by zero in the stretch below.
          if (nRange <= 0) nRange = 1;   // check 0 divisions

          int nColor = 0;
          // A new bitmap is built for every frame, and it stays locked until the filled byte
          // buffer has been copied into it.
          bmpSet = new Bitmap(nWidth, cyImage, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
          Rectangle rect = new Rectangle(0, 0, bmpSet.Width, bmpSet.Height);
          System.Drawing.Imaging.BitmapData bmpData = bmpSet.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpSet.PixelFormat);
          imgPointer = bmpData.Scan0;
          int size = bmpSet.Width * bmpSet.Height * 3;
          byte[] rgbbyteBuf = new byte[size];

          int nOffset = 0;
          int buf_Num = 0;
          nPixel = 0;
          for (nY = 0; nY < cyImage; nY++)
          {
            // Each row starts at nY*nWidth*3 bytes, so the padding columns past cxImage are
            // skipped rather than overwritten.
            nOffset = nY * nWidth * 3;
            for (nX = 0; nX < cxImage; nX++)
            {
              // Colour type 3 takes the first interleaved sample as blue and the third as red, and
              // type 2 takes them the other way round. Either way the raw samples are kept in
              // imgBufB/G/R and the stretched bytes are written in B, G, R order.
              if (bColor)//when color
              {
                //GRAY => RGB
                if (m_dColorType == 3)
                {
                  imgBufB[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3];
                  // Stretch to 0..255: with min 100 and max 1100, a value of 600 gives 127.5,
                  // stored as 127; values below min are clamped to 0 and above max to 255.
                  nColor = (int)Math.Max(0, (imgBufB[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset] = (byte)(nColor);  //B

                  imgBufG[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 1];
                  nColor = (int)Math.Max(0, (imgBufG[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 1] = (byte)(nColor);//G

                  imgBufR[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 2];
                  nColor = (int)Math.Max(0, (imgBufR[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 2] = (byte)(nColor);//R
                }
                else if (m_dColorType == 2)
                {
                  imgBufR[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3];
                  nColor = (int)Math.Max(0, (imgBufR[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 2] = (byte)(nColor);//R

                  imgBufG[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 1];
                  nColor = (int)Math.Max(0, (imgBufG[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 1] = (byte)(nColor);//G

                  imgBufB[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 2];
                  nColor = (int)Math.Max(0, (imgBufB[nY * cxImage + nX] - nMinLutVal) * 255d / nRange);
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset] = (byte)(nColor);  //B
                }
              }
              else
              {
                // The mono source index buf_Num runs continuously from 0 to cxImage*cyImage-1,
                // because the camera buffer has no row padding, while nOffset follows the padded
                // bitmap rows.
                if (nDataBits == 16)
                {
                  nColor = (int)Math.Max(0, ((ushort)tmpBuffer[buf_Num] - nMinLutVal) * 255d / nRange);
                  imgBufBW[buf_Num] = tmpBuffer[buf_Num];
                }
                else
                {
                  nColor = (int)Math.Max(0, (tmpBuffer8[buf_Num] - nMinLutVal) * 255d / nRange);
                  imgBufBW8[buf_Num] = tmpBuffer8[buf_Num];
                }

                if (nColor > 255)
                  nColor = 255;

                //Necessary to tbe only byte array
                rgbbyteBuf[nOffset] = rgbbyteBuf[nOffset + 1] = rgbbyteBuf[nOffset + 2] = (byte)nColor;

                buf_Num++;
              }
              nOffset += 3;
            }

          }
          // The whole padded buffer, including the black padding columns, is copied before
          // UnlockBits commits it.
          System.Runtime.InteropServices.Marshal.Copy(rgbbyteBuf, 0, imgPointer, size);
          bmpSet.UnlockBits(bmpData);

          //GDI display
          SetImageData(bmpSet);

          HistogramDelegate hd = HistogramDelegateMethod;
          // Invoke runs the histogram update on the UI thread and blocks this loop until it
          // finishes.
          Invoke(hd);

          // Counts the frames processed since StartLive reset it.
          nCounter++;
        }

        dcam_idle(hDCAM);

        // and release buffer
        dcam_freeframe(hDCAM);
      }

      bExitThread = true;
    }

    /// <summary>
    /// Unchecking checkBox2 raises checkBox2_CheckedChanged. Because bStart is still true when
    /// LiveThread calls this, that handler takes its stop branch, and StopLive finds bExitThread
    /// already true, so it does not join.
    /// </summary>
    private void CompleteLiveThread()
    {
      checkBox2.Checked = false;
    }

    /// <summary>
    /// Capture loop started by StartLive. It publishes each finished bitmap in m_bmpLive for
    /// LiveDisp instead of drawing it. It keeps per-channel colour windows in
    /// m_nLiveMinRGBLut/m_nLiveMaxRGBLut, with index 0 red, 1 green and 2 blue, and writes the mono
    /// window back to the form fields. It also stops when the wait reports event value 16.
    /// </summary>
    private unsafe void LiveThread()
    {
      //thread finish flag
      bExitThread = false;
      bool flg = false;
      IntPtr imgPointer;
      Bitmap bmpSet;
      int nX, nY, nPixel = 0;
      int nWidth = cxImage;
      if ((nWidth % 4) != 0)
      {
        nWidth = ((nWidth / 4) + 1) * 4;
      }

      // Passed by address to dcam_wait and tested after each successful wait.
      int eventhappened = 22;

      // Get a data maximum value from the camera feature
      int nDataMax = 0, nDataMin = 0, nMax;
      dcam_getdatarange(hDCAM, &nDataMax, &nDataMin);
      nMax = nDataMax;

      #region Set Buffer

      int nMulti = 1;
      if (bColor)
      {
        nMulti = 3;
      }
      short[] tmpBuffer = new short[cxImage * cyImage * nMulti];
      byte[] tmpBuffer8 = new byte[cxImage * cyImage * nMulti];
      //Old auto enhance
      long nHistSize = nMax / 256;

      #endregion

      #region Start Preciption

      //setup for capture
      dcam_precapture(hDCAM, DCAM_CAPTUREMODE.LIVE);

      //attach buffer
      dcam_allocframe(hDCAM, 3);

      dcam_capture(hDCAM);//captu start

      #endregion

      unsafe
      {
        while (bStart)
        {
          if (!bStart)
          {
            break;
          }

          nPixel = 0;
          int nMinLutVal = 65535;
          int nMaxLutVal = 0;

          //wait data ready
          double dInterval = 0;
          GetFrameInterval(&dInterval);
          int TimeoutTime = (int)((dInterval + 1) * 1000);
          int nRetry = 0;
          do
          {
            if (!bStart)
              break;

            flg = dcam_wait(hDCAM, &eventhappened, TimeoutTime, null);

            if (!bStart)
              break;

            nRetry++;
          } while (nRetry < 3 && !flg);

          if (!flg)
          {
            MessageBox.Show("Failed to start live.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;
          }

          // A successful wait that reports this event value ends the loop the same way a stop
          // does.
          if (eventhappened == 16)
          {
            break;
          }
          int nBlklen;
          short* imgBuf;
          byte* imgBuf8;

          #region Get buffer

          //get buffer
          if (nDataBits == 16)
          {
            flg = dcam_lockdata(hDCAM, (void**)&imgBuf, &nBlklen, -1);
            if (flg == false)
              break;
            Marshal.Copy((System.IntPtr)imgBuf, tmpBuffer, 0, cxImage * cyImage * nMulti);
          }
          else
          {
            flg = dcam_lockdata(hDCAM, (void**)&imgBuf8, &nBlklen, -1);
            if (flg == false)
              break;
            Marshal.Copy((System.IntPtr)imgBuf8, tmpBuffer8, 0, cxImage * cyImage * nMulti);
          }
          dcam_unlockdata(hDCAM);
          #endregion

          #region Judge Max and Min
          if (bAutoEnhance)
          {
            // With RGB link checked, one window is computed over all interleaved samples and
            // written to all three channel entries. Otherwise only the channel chosen by GetRGB is
            // rescanned, and the other two keep their earlier values.
            if (bColor) //0:BW, bColor: color
            {
              if (m_dColorType == 2)
              {
                if (m_formEnhance.IsRGBLinkChecked())
                {
                  int RGBMin = 65535, RGBMax = 0, RGBNumber;
                  for (nY = 0 + 5; nY < cyImage - 5; nY++)
                  {
                    // nX walks interleaved samples, not pixels: for cxImage 100 it covers samples
                    // 5..284 of each 300-sample row.
                    for (nX = 0 + 5; nX < (cxImage - 5) * 3; nX++)
                    {
                      RGBMin = Math.Min(RGBMin, (int)tmpBuffer[(nY * cxImage * 3) + nX]);
                      RGBMax = Math.Max(RGBMax, (int)tmpBuffer[(nY * cxImage * 3) + nX]);
                    }
                  }
                  for (RGBNumber = 0; RGBNumber < 3; RGBNumber++)
                  {
                    m_nLiveMinRGBLut[RGBNumber] = RGBMin;
                    m_nLiveMaxRGBLut[RGBNumber] = RGBMax;
                  }
                }
                else
                {
                  int TmpRGB = m_formEnhance.GetRGB();
                  int TmpRGBMin = 65535, TmpRGBMax = 0;

                  for (nY = 0 + 5; nY < cyImage - 5; nY++)
                  {
                    for (nX = 0 + 5; nX < (cxImage - 5); nX++)
                    {
                      // For type 2, LUT index TmpRGB maps directly to sample offset TmpRGB (0 red,
                      // 2 blue).
                      TmpRGBMin = Math.Min(TmpRGBMin, (int)tmpBuffer[(nY * cxImage + nX) * 3 + TmpRGB]);
                      TmpRGBMax = Math.Max(TmpRGBMax, (int)tmpBuffer[(nY * cxImage + nX) * 3 + TmpRGB]);
                    }
                  }
                  m_nLiveMinRGBLut[TmpRGB] = TmpRGBMin;
                  m_nLiveMaxRGBLut[TmpRGB] = TmpRGBMax;
                }
              }
              else if (m_dColorType == 3)
              {
                if (m_formEnhance.IsRGBLinkChecked())
                {
                  int RGBMin = 65535, RGBMax = 0, RGBNumber;
                  for (nY = 0 + 5; nY < cyImage - 5; nY++)
                  {
                    for (nX = 0 + 5; nX < (cxImage - 5) * 3; nX++)
                    {
                      RGBMin = Math.Min(RGBMin, (int)tmpBuffer[(nY * cxImage * 3) + nX]);
                      RGBMax = Math.Max(RGBMax, (int)tmpBuffer[(nY * cxImage * 3) + nX]);
                    }
                  }
                  for (RGBNumber = 0; RGBNumber < 3; RGBNumber++)
                  {
                    m_nLiveMinRGBLut[RGBNumber] = RGBMin;
                    m_nLiveMaxRGBLut[RGBNumber] = RGBMax;
                  }
                }
                else
                {
                  int TmpRGB = m_formEnhance.GetRGB();
                  int TmpRGBMin = 65535, TmpRGBMax = 0;

                  for (nY = 0 + 5; nY < cyImage - 5; nY++)
                  {
                    for (nX = 0 + 5; nX < (cxImage - 5); nX++)
                    {
                      // Type 3 stores blue first, so LUT index TmpRGB is read from sample offset 2
                      // - TmpRGB. Red (0), for example, comes from offset 2, matching the display
                      // code below.
                      TmpRGBMin = Math.Min(TmpRGBMin, (int)tmpBuffer[(nY * cxImage + nX) * 3 + (2 - TmpRGB)]);
                      TmpRGBMax = Math.Max(TmpRGBMax, (int)tmpBuffer[(nY * cxImage + nX) * 3 + (2 - TmpRGB)]);
                    }
                  }
                  m_nLiveMinRGBLut[TmpRGB] = TmpRGBMin;
                  m_nLiveMaxRGBLut[TmpRGB] = TmpRGBMax;
                }
              }
            }
            else
            {
              if (nDataBits == 16)
              {
                for (nY = 0 + 5; nY < cyImage - 5; nY++)
                {
                  for (nX = 0 + 5; nX < cxImage - 5; nX++)
                  {
                    nPixel = (nY * cxImage) + nX;
                    if (nMinLutVal > (ushort)tmpBuffer[nPixel])
                    {
                      nMinLutVal = (ushort)tmpBuffer[nPixel];
                    }

                    if (nMaxLutVal < (ushort)tmpBuffer[nPixel])
                    {
                      nMaxLutVal = (ushort)tmpBuffer[nPixel];
                    }
                  }
                }
              }
              else
              {
                for (nY = 0 + 5; nY < cyImage - 5; nY++)
                {
                  for (nX = 0 + 5; nX < cxImage - 5; nX++)
                  {
                    nPixel = (nY * cxImage) + nX;
                    if (nMinLutVal > tmpBuffer8[nPixel])
                    {
                      nMinLutVal = tmpBuffer8[nPixel];
                    }

                    if (nMaxLutVal < tmpBuffer8[nPixel])
                    {
                      nMaxLutVal = tmpBuffer8[nPixel];
                    }
                  }
                }
              }
              // Storing the mono window lets checkBox2_CheckedChanged hand it to SetEnhance on
              // stop, and the same fields serve the non-auto branch.
              this.nMinLutVal = nMinLutVal;
              this.nMaxLutVal = nMaxLutVal;
            }
          }
          else
          {
            nMinLutVal = this.nMinLutVal;
            nMaxLutVal = this.nMaxLutVal;
          }
          #endregion

          // nRange is used only by the mono path; colour channels guard their own zero ranges with
          // Math.Max(1, ...).
          int nRange = nMaxLutVal - nMinLutVal;
          if (nRange <= 0) nRange = 1;   // check 0 divisions

          int nColor = 0;
          bmpSet = new Bitmap(nWidth, cyImage, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
          Rectangle rect = new Rectangle(0, 0, bmpSet.Width, bmpSet.Height);
          System.Drawing.Imaging.BitmapData bmpData = bmpSet.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpSet.PixelFormat);
          imgPointer = bmpData.Scan0;
          int size = bmpSet.Width * bmpSet.Height * 3;
          byte[] rgbbyteBuf = new byte[size];

          int nOffset = 0;
          int buf_Num = 0;
          nPixel = 0;
          for (nY = 0; nY < cyImage; nY++)
          {
            nOffset = nY * nWidth * 3;
            for (nX = 0; nX < cxImage; nX++)
            {
              if (bColor)//when color
              {
                //GRAY => RGB
                if (m_dColorType == 3)
                {
                  imgBufB[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3];
                  // Each colour channel is stretched by its own LUT pair. Without auto enhance
                  // these pairs are not refreshed here, so the last values stay in effect.
                  nColor = (int)Math.Max(0, (imgBufB[nY * cxImage + nX] - m_nLiveMinRGBLut[2]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[2] - m_nLiveMinRGBLut[2]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset] = (byte)(nColor);  //B

                  imgBufG[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 1];
                  nColor = (int)Math.Max(0, (imgBufG[nY * cxImage + nX] - m_nLiveMinRGBLut[1]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[1] - m_nLiveMinRGBLut[1]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 1] = (byte)(nColor);//G

                  imgBufR[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 2];
                  nColor = (int)Math.Max(0, (imgBufR[nY * cxImage + nX] - m_nLiveMinRGBLut[0]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[0] - m_nLiveMinRGBLut[0]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 2] = (byte)(nColor);//R
                }
                else if (m_dColorType == 2)
                {
                  imgBufR[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3];
                  nColor = (int)Math.Max(0, (imgBufR[nY * cxImage + nX] - m_nLiveMinRGBLut[0]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[0] - m_nLiveMinRGBLut[0]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 2] = (byte)(nColor);//R

                  imgBufG[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 1];
                  nColor = (int)Math.Max(0, (imgBufG[nY * cxImage + nX] - m_nLiveMinRGBLut[1]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[1] - m_nLiveMinRGBLut[1]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset + 1] = (byte)(nColor);//G

                  imgBufB[nY * cxImage + nX] = tmpBuffer[(nY * cxImage + nX) * 3 + 2];
                  nColor = (int)Math.Max(0, (imgBufB[nY * cxImage + nX] - m_nLiveMinRGBLut[2]) * 255d / Math.Max(1, m_nLiveMaxRGBLut[2] - m_nLiveMinRGBLut[2]));
                  if (nColor > 255)
                    nColor = 255;
                  rgbbyteBuf[nOffset] = (byte)(nColor);  //B
                }
              }
              else
              {
                if (nDataBits == 16)
                {
                  nColor = (int)Math.Max(0, ((ushort)tmpBuffer[buf_Num] - nMinLutVal) * 255d / nRange);
                  imgBufBW[buf_Num] = tmpBuffer[buf_Num];
                }
                else
                {
                  nColor = (int)Math.Max(0, (tmpBuffer8[buf_Num] - nMinLutVal) * 255d / nRange);
                  imgBufBW8[buf_Num] = tmpBuffer8[buf_Num];
                }

                if (nColor > 255)
                  nColor = 255;

                //Necessary to tbe only byte array
                rgbbyteBuf[nOffset] = rgbbyteBuf[nOffset + 1] = rgbbyteBuf[nOffset + 2] = (byte)nColor;

                buf_Num++;
              }
              nOffset += 3;
            }

          }
          System.Runtime.InteropServices.Marshal.Copy(rgbbyteBuf, 0, imgPointer, size);
          bmpSet.UnlockBits(bmpData);

          // Each frame replaces the reference; LiveDisp reads whatever bitmap is current when it
          // loops.
          m_bmpLive = bmpSet;

          nCounter++;
        }

        dcam_idle(hDCAM);

        // and release buffer
        dcam_freeframe(hDCAM);
        // This flag is set before the Invoke below. CompleteLiveThread leads to StopLive on the UI
        // thread, which joins m_threadLive only while bExitThread is false, and a join there would
        // wait on this thread while this thread waits in Invoke.
        bExitThread = true;

        // Only a loop that ended on its own (failed wait, failed lock or event 16) still has
        // bStart true, so only then is the check box reset from here.
        if (bStart)
        {
          CompleteLiveThreadDelegate cstd = new CompleteLiveThreadDelegate(CompleteLiveThread);
          Invoke(cstd);
        }
      }
    }

    /// <summary>
    /// Resets the check box when the worker finishes, as CompleteLiveThread does for the thread
    /// path.
    /// </summary>
    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      checkBox2.Checked = false;
    }

    /// <summary>
    /// Runs without sleeping while bStart is set, so the same bitmap can be shown several times.
    /// The blocking Invoke for the histogram is what paces each pass.
    /// </summary>
    private void LiveDisp()
    {
      while (bStart)
      {
        if (m_bmpLive != null)
        {
          SetImageData(m_bmpLive);

          HistogramDelegate hd = HistogramDelegateMethod;
          Invoke(hd);
        }
      }
    }

    /// <summary>
    /// Clearing bStart ends the capture loop, and Join waits until it has idled the camera and
    /// freed its frames. LiveDisp is not joined; it exits when it next sees bStart false.
    /// </summary>
    private void StopLive()
    {
      if (checkBox10.Checked)
      {
        shutterClose();
      }

      bStart = false;

      if (!bExitThread)
      {
        m_threadLive.Join();
      }

      // Binning controls are re-enabled only after capture has stopped, because
      // comboBox3_SelectedIndexChanged refuses changes while bStart is set.
      comboBox3.Enabled = true;
      trackBar3.Enabled = true;
    }

    /// <summary>
    /// Waits in 100 ms steps until any earlier capture loop reports exit, so bExitThread must
    /// already be true for the first start or this never returns.
    /// </summary>
    private void StartLive()
    {
      while (!bExitThread)
      {
        System.Threading.Thread.Sleep(100);
      }

      // These calls come before the buffer sizing below, which reads cxImage, cyImage, bColor and
      // nDataBits.
      cs_dcam_getbitstype();
      cs_dcam_getdatasize();

      // Only the raw buffers for the current mode are allocated, each one sample per pixel,
      // matching what the capture loop writes.
      if (true == bColor)
      {
        imgBufR = new short[cxImage * cyImage];
        imgBufG = new short[cxImage * cyImage];
        imgBufB = new short[cxImage * cyImage];
      }
      else
      {
        if (16 == nDataBits)
        {
          imgBufBW = new short[cxImage * cyImage];
        }
        else
        {
          imgBufBW8 = new byte[cxImage * cyImage];
        }
      }
      if (checkBox10.Checked)
      {
        shutterOpen();
      }

      nCounter = 0;
      // bStart must be true before either thread starts, since both loops exit at once when it is
      // false.
      bStart = true;

      m_threadLive = new System.Threading.Thread(new System.Threading.ThreadStart(LiveThread));

      try
      {
        // Background threads do not keep the process alive if the form closes while live.
        m_threadLive.IsBackground = true;
        m_threadLive.Start();
      }
      catch (Exception exc)
      {
        MessageBox.Show(exc.Message);
      }

      m_threadLiveDisp = new System.Threading.Thread(new System.Threading.ThreadStart(LiveDisp));

      try
      {
        m_threadLiveDisp.IsBackground = true;
        m_threadLiveDisp.Start();
      }
      catch (Exception exc)
      {
        MessageBox.Show(exc.Message);
      }
    }

    /// <summary>
    /// The direction is chosen by bStart, not by Checked, so an uncheck coming from
    /// CompleteLiveThread still runs the stop branch.
    /// </summary>
    private unsafe void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
      if (bStart == false)//Start Live
      {
        if (null != m_pointSpecify)
        {
          m_nSpecifyNum = 0;
        }
        checkBox2.Text = "Stop Live";

        chkRoll.Enabled = false;

        comboBox6.Enabled = false;
        comboBox5.Enabled = false;
        comboBox2.Enabled = false;

        //shading correction setting
        m_bBtnSetShading = button41.Enabled;
        m_bBtnSetSubtract = btnSetSubtract.Enabled;
        button41.Enabled = false;
        btnSetSubtract.Enabled = false;
        comboBox3.Enabled = false;
        trackBar3.Enabled = false;

        if (chkHistogram.Checked)
        {
          picHistogram.Visible = true;
          if (bColor == true)
          {
            picHistogramG.Visible = true;
            picHistogramB.Visible = true;
          }
        }

        checkBox11.Enabled = false;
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

        comboBox15.Enabled = true;
        button52.Enabled = true;
        pictureBox1.Controls.Clear();

        //EnhanceGDIP mouse region setting
        StartLive();

        // Called after StartLive, so the live threads are already running when the enhance form is
        // updated.
        m_formEnhance.SetCheckLeft(true);
      }
      else //Stop Live
      {
        StopLive();

        checkBox2.Text = "Start Live";

        checkBox11.Enabled = true;
        // These re-read sensor mode, bits and trigger source after live, before chkRoll is
        // re-enabled.
        CheckSensorMode();
        CheckBitsPixel();
        CheckTriggerSource();
        chkRoll.Enabled = true;

        // Zoom is offered again only when a stored image exists.
        if (m_pShtImage != null || m_pByteImage != null)
        {
          chkZoom.Enabled = true;
          chkZoomSetting.Enabled = true;
        }

        if (true == m_bBtnSetShading)
        {
          button41.Enabled = true;
        }

        if (true == m_bBtnSetSubtract)
        {
          btnSetSubtract.Enabled = true;
        }

        picHistogram.Visible = false;
        picHistogramG.Visible = false;
        picHistogramB.Visible = false;

        m_bSpecify = true;
        textScaleSize.Enabled = true;

        //EnhanceGDIP mouse region setting        
        if (m_formEnhance.IsAutoEnhanceChecked() == true)
        {
          if (bColor == true)
          {
            int TmpRGB = m_formEnhance.GetRGB();
            m_formEnhance.SetEnhance(m_nLiveMaxRGBLut[TmpRGB], m_nLiveMinRGBLut[TmpRGB]);
          }
          else
          {
            //Enhance
            m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);
          }
        }
      }
    }

    private void numericUpDown8_ValueChanged(object sender, EventArgs e)
    {
      if (m_bFormLoading == true)
        return;

      // The control value is divided by 1000: 25 becomes 0.025. On failure, GetExposureRange is
      // called before returning and CheckFrameRate is skipped.
      dfExposureTime = (((double)numericUpDown8.Value) / 1000);
      bool flg = dcam_setexposuretime(hDCAM, dfExposureTime);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the exposure time.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        GetExposureRange();
        return;
      }

      CheckFrameRate();
    }

    private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (bStart)
      {
        return;
      }

      // The list index selects a power of two: index 0 gives 1, 1 gives 2, 2 gives 4.
      int newmode = 1 << comboBox3.SelectedIndex;
      bool flg = dcam_setbinning(hDCAM, newmode);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the binning.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Setting Value from code does not raise Scroll, so this sync does not call back into
      // trackBar3_Scroll.
      trackBar3.Value = comboBox3.SelectedIndex;
      cs_dcam_getdatasize();

      CheckFrameRate();
    }

    private void trackBar3_Scroll(object sender, EventArgs e)
    {
      if (bStart)
      {
        return;
      }

      // Setting SelectedIndex raises comboBox3_SelectedIndexChanged, which applies the binning;
      // both handlers ignore changes while live.
      comboBox3.SelectedIndex = trackBar3.Value;
    }

    private void numericUpDown11_ValueChanged(object sender, EventArgs e)
    {
      if (m_bFormLoading == true)
        return;

      // In colour with chkGainRGB unchecked, the value goes to the channel picked by the radio
      // buttons (0 red, 1 green, 2 blue); otherwise it sets the common m_nGain.
      if (bColor)
      {
        if (chkGainRGB.Checked)
        {
          this.m_nGain = (int)(numericUpDown11.Value);
        }
        else
        {
          if (radioGainR.Checked)
          {
            m_nGainRGB[0] = (int)numericUpDown11.Value;
          }
          if (radioGainG.Checked)
          {
            m_nGainRGB[1] = (int)numericUpDown11.Value;
          }
          if (radioGainB.Checked)
          {
            m_nGainRGB[2] = (int)numericUpDown11.Value;
          }
        }
      }
      else
      {
        this.m_nGain = (int)(numericUpDown11.Value);
      }

      // trackBar4 follows the numeric value, and SetGain then applies the stored gains.
      trackBar4.Value = (int)numericUpDown11.Value;
      SetGain();
    }

    private void trackBar4_Scroll(object sender, EventArgs e)
    {
      // Setting Value raises numericUpDown11_ValueChanged when the value differs, which applies
      // the gain.
      numericUpDown11.Value = trackBar4.Value;
    }

    private void numericUpDown9_ValueChanged(object sender, EventArgs e)
    {
      if (m_bFormLoading == true)
        return;

      unsafe
      {
        // The header carries the structure size and parameter id; the feature id and value select
        // sensitivity, and the block is sent with SETGETPARAM.
        DCAM_PARAM_FEATURE param = new DCAM_PARAM_FEATURE();
        param.hdr.cbSize = (uint)sizeof(DCAM_PARAM_FEATURE);
        param.hdr.id = DCAM_IDPARAM_FEATURE;
        param.featureid = DCAM_IDFEATURE_SENSITIVITY;
        param.featurevalue = (float)numericUpDown9.Value;

        dcam_extended(hDCAM, DCAM_REQUEST_CMD.SETGETPARAM, (void*)&param, (uint)sizeof(DCAM_PARAM_FEATURE));
      }
      // The track bar follows the numeric value; moving the track bar feeds back through
      // trackBar2_Scroll.
      trackBar2.Value = (int)numericUpDown9.Value;
    }

    private void trackBar2_Scroll(object sender, EventArgs e)
    {
      numericUpDown9.Value = trackBar2.Value;
    }

    private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Mono clears the selection where ChangeTDImode/ChangeAREAmode assign an item the list
      // lacks (the framework leaves it), so there is no source to set then.
      if (comboBox2.SelectedIndex < 0)
        return;
      // The list position indexes the TriggerSource table to get the camera value. After a change,
      // the exposure range and dependent modes are re-read.
      bool flg = SetTriggerSource(TriggerSource[comboBox2.SelectedIndex]);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the trigger source.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      GetExposureRange();

      //Check scan mode and buffer line settings
      CheckTriggerMode();
      //Confirm Shading Correction
      CheckShadingCorrection();
      //Confirm subtraction
      CheckSubtract();
    }

    private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The list position indexes TriggerPolarity, as the other combo boxes index their tables.
      bool flg = SetTriggerPolarity(TriggerPolarity[comboBox4.SelectedIndex]);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the trigger polarity.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
    }

    private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
    {
      // On success the data range is re-checked, since it follows the bit depth.
      bool flg = SetBitsPixel(ADbits[comboBox5.SelectedIndex]);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the bits.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      CheckDataRange();
    }

    private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
    {
      // On success, every setting that depends on sensor mode is re-read, the line bundle height
      // is reapplied and the data size is refreshed.
      bool flg = SetSensorMode(SensorMode[comboBox6.SelectedIndex]);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the sensor mode.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        unsafe
        {
          double vl = 0;
          // After a failure, the current mode is read back and the matching list item is
          // reselected. This re-raises the handler with the camera's current mode.
          dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, &vl);
          for (int i = 0; i < SensorMode.Length; i++)
          {
            if (SensorMode[i] == (int)vl)
            {
              comboBox6.SelectedIndex = i;
              break;
            }
          }
        }
        return;
      }
      CheckTriggerSource();   //Confirm External Trigger Source
      CheckTriggerPolarity(); //Confirm External Trigger Polarity
      CheckTriggerMode();     //Confirm Trigger Mode
      CheckInternalLineRate();
      CheckCaptureMode();     //Confirm Capture Mode
      CheckShadingCorrection();//Confirm Shading Correction
      CheckSubtract();        //Confirm subtraction
      CheckScanSpeed();
      CheckBinning();

      if (SetLineBundleHeight((int)numericUpDown7.Value) == false)
      {
        MessageBox.Show("Failed to change the line bundle height.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      cs_dcam_getdatasize();
    }

    private void cmbTrigMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // On failure, CheckTriggerMode re-reads the camera so the list shows the mode actually in
      // effect.
      bool bSuccess = SetTriggerMode(TrigMode[cmbTrigMode.SelectedIndex]);

      if (!bSuccess)
      {
        MessageBox.Show("Failed to change the trigger mode.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        CheckTriggerMode();//re CheckTriggerMode due to check failed
      }
    }

    private void numericUpDown7_ValueChanged(object sender, EventArgs e)
    {
      if (m_bFormLoading == true)
        return;

      bool flg = false;
      int SetValue = (int)numericUpDown7.Value;

      // Steps the requested height down by one until the camera accepts it: if 10 is rejected and
      // 9 accepted, 9 is kept. If the value reaches 0, the current camera value is read back
      // instead.
      do
      {
        flg = SetLineBundleHeight(SetValue);
        if (flg == false)
        {
          SetValue = SetValue - 1;
          if (SetValue == 0)
          {
            //If the setting value is reduced 0, rollback
            unsafe
            {
              double vl;
              dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE_LINEBUNDLEHEIGHT, &vl);
              SetValue = (int)vl;
              break;
            }
          }
        }
      }
      while (flg == false);//if the value is successfully set then exit the loop

      // Writing the accepted value back raises this handler again if it changed, which then
      // re-sends that value.
      numericUpDown7.Value = SetValue;
      cs_dcam_getdatasize();
    }

    private unsafe void numericUpDown6_ValueChanged(object sender, EventArgs e)
    {
      if (m_bFormLoading == true)
        return;

      unsafe
      {
        double mode = 0;
        dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, &mode);
        // In this mode no line rate is sent and the exposure is left alone.
        if (mode == 1)// area mode
        {
          return;
        }
      }
      bool flg = SetInternalLineRate((double)numericUpDown6.Value);
      if (flg == false)
      {
        MessageBox.Show("Failed to change the internal line rate.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        CheckInternalLineRate();
        return;
      }

      // The exposure is read back after a successful rate change, and the displayed value is
      // updated from it.
      double dExposure = 0;
      dcam_getexposuretime(hDCAM, &dExposure);
      dfExposureTime = dExposure;

      // Minimum and Maximum are widened to include the read-back value first, because assigning a
      // Value outside the range throws ArgumentOutOfRangeException.
      if (numericUpDown8.Maximum < (decimal)(dfExposureTime) * 1000)
        numericUpDown8.Maximum = (decimal)(dfExposureTime) * 1000;
      if (numericUpDown8.Minimum > (decimal)(dfExposureTime) * 1000)
        numericUpDown8.Minimum = (decimal)(dfExposureTime) * 1000;

      // This assignment raises numericUpDown8_ValueChanged when the value differs, and that
      // handler sends the same exposure back to the camera.
      numericUpDown8.Value = (decimal)(dfExposureTime) * 1000;

      CheckFrameRate();
    }
  }
}

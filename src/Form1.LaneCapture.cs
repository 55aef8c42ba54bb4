/*
 * Captures camera frames, stacks them vertically into one tall image and shows a scaled 24-bit
 * view of it. button40_Click picks the image kind, allocates a zeroed, locked GlobalAlloc buffer
 * one frame wide and nRepeat frames tall, and creates a display Bitmap. It then runs one
 * Sequential pass with m_bFirstLane set, so an auto-enhance pass records a display range, and
 * hands that range to m_formEnhance. Each Sequential overload waits for frames and copies the kept
 * ones into a managed array. It writes them into the buffer at a lane offset and, when asked,
 * resamples them and draws 8-bit rows into m_bmpTDI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.Linq;
using System.Management;


namespace TDIDemo
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Runs one capture into lane 0 and shows it. The image kind, sizes, buffer pointer and
        /// bitmap set here are what Sequential reads, so they must all be in place before that
        /// call.
        /// </summary>
        private void button40_Click(object sender, EventArgs e)
        {
            

            // When bStart is true the three check boxes are cleared before capture; when it is
            // false they are left as they are.
            if (bStart == true) 
            {
                
                if (checkBox2.Checked == true) checkBox2.Checked = false;
                if (checkBox11.Checked == true) checkBox11.Checked = false;
                if (chkRoll.Checked == true) chkRoll.Checked = false;

            }
            
            // These run before the bit-depth and color checks below, matching the rule in
            // Sequential that bits type and data size are set before it is called.
            cs_dcam_getbitstype();
            cs_dcam_getdatasize();
            
            
            // nRepeat frames are kept and stacked, and nSkipFrames more are received first and
            // dropped. Example: 2 skipped and 10 repeats mean 12 frames received and 10 kept.
            int nRepeat, nSkipFrames;
            nSkipFrames = (int)numericUpDown13.Value;
            nRepeat = (int)numericUpDown10.Value;
            this.Cursor = Cursors.WaitCursor;

            label1.Text = "TDI Image";

            ClearPicTDI();

            // 作成するbmpのデータのタイプを決める

            if(bColor==true) 
            {
                // Color takes precedence over the mono kinds: kind 1 for 16-bit data, 3 for 8-bit.
                m_nImageKind=(nDataBits==16) ? 1 : 3;
            }
            else if(nDataBits==16)
            {
                m_nImageKind=2;
            }
            else
            {
                m_nImageKind=4;
            }


            // 作成する画像を用意する
            m_nImageWidth = cxImage;
            // Frames stack in one column, so the image is one frame wide and nRepeat frames tall.
            // Example: 2048 x 128 frames with nRepeat 50 give 2048 x 6400.
            m_nImageHeight = cyImage*nRepeat;

            // Samples per pixel, used in every size and offset below and in Sequential.
            int nColor = 1;
            if (bColor == true)
            {
                nColor = 3;
            }

            if (nDataBits == 16) 
            {
                // Bytes are width * height * samples per pixel * 2 for 16-bit data. The long casts
                // keep the product out of int overflow: 4096 x 300000 x 3 is past int.MaxValue but
                // fits in a long.
                long sizeMem = (long)m_nImageWidth * (long)m_nImageHeight*nColor;
                sizeMem *= 2;
                // The buffer starts zeroed and is reached only through the pointer from
                // GlobalLock.
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, sizeMem);
                //アロケートしたメモリにアクセス出来るようにイメージのポインタを取得
                unsafe
                {
                    // Sequential writes 16-bit rows through m_pShtImage; this branch leaves
                    // m_pByteImage as it was.
                    m_pShtImage = (short *)GlobalLock(m_ipMemory).ToPointer();
                }
            }
            else
            {
                // 8-bit data takes one byte per sample, so no doubling here.
                long sizeMem = (long)m_nImageWidth * (long)m_nImageHeight * nColor;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, sizeMem);
                //アロケートしたメモリにアクセス出来るようにイメージのポインタを取得
                unsafe
                {
                    // The block is still locked when this method returns; Sequential writes 8-bit
                    // rows through this pointer.
                    m_pByteImage = (byte *)GlobalLock(m_ipMemory).ToPointer();
                }
            }

            int bmpWidth, bmpHeight;
            long lImageSizeLimit = 104857600; // 100MB
            // The view is reduced when a full-size 24-bit bitmap, at 3 bytes per pixel, would
            // exceed the limit.
            if (((long)m_nImageWidth * (long)m_nImageHeight * 3) > lImageSizeLimit )
            {
                // Width is divided by 8 and then rounded up to a multiple of 8. Example: width
                // 4000 gives 500, which rounds up to 504; width 4096 gives 512, which is kept.
                bmpWidth = m_nImageWidth / 8;
                if (bmpWidth % 8 != 0)
                {
                    bmpWidth = (bmpWidth / 8 + 1) * 8;
                }
                // Height is divided by 8 with no rounding. Sequential reads the bitmap's Height
                // back as its row count, so the two stay in step.
                bmpHeight = m_nImageHeight / 8;
                // Sequential checks this flag to choose the matching reduced lane width.
                m_bBmpSmall = true;
            }
            else
            {
                bmpWidth = m_nImageWidth;
                bmpHeight = m_nImageHeight;
                m_bBmpSmall = false;
            }
            // Format24bppRgb stores three bytes per pixel, in blue, green, red order in memory,
            // which Sequential's byte writes rely on.
            m_bmpTDI = new Bitmap(bmpWidth, bmpHeight, PixelFormat.Format24bppRgb);

            // m_bFirstLane is true just for this call, so Sequential's auto-enhance branch may
            // compute a new range; it is set back to false afterward.
            m_bFirstLane = true; 
            bool bEnhance=m_formEnhance.IsAutoEnhanceChecked();
            // Lane 0, no stage, forward direction, bitmap made, with auto-enhance following the
            // enhance form. A false result from a failed capture is not checked here.
            Sequential(nRepeat,nSkipFrames,0,false,false,true, true, bEnhance); 
            m_bFirstLane = false;

            m_formEnhance.SetCheckLeft(false);
            // The range Sequential computed or kept goes to the enhance form. For color this is
            // only the channel the form currently selects; for mono it is the single shared range.
            if(bColor==true)
            {
                int nrgb=m_formEnhance.GetRGB();
                m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nrgb],m_nTDIMinRGBLut[nrgb]);
            }
            else
            {
                m_formEnhance.SetEnhance(m_nTDIMaxLut,m_nTDIMinLut);
            }

            // Reached on every path, since this method has no early return.
            this.Cursor=Cursors.Arrow;
        }


        /// <summary>
        /// Keeps the last nRepeat of skipframes + nRepeat frames, copies them into lane
        /// nTDIImageLane of the locked buffer and, if bMakeImage, draws that lane into m_bmpTDI. It
        /// returns false on a precapture failure, five failed waits in a row, event value 16 or a
        /// failed lock. In that case neither the buffer nor the bitmap is written.
        /// </summary>
        private unsafe bool Sequential(int nRepeat,int skipframes,int nTDIImageLane,bool bUseStage,bool bFlip, 
                                   bool bMakeImage, bool bFwDir,bool bAutoEnhance)
        {
            bool bCaptureResult=false;

            int ypos;
            short *pImgShtBuf;
            byte *pImgByteBuf;
            int rowbytes;
            
            int width = cxImage;
            if (width % 4 != 0) {
                width = (width / 4 + 1) * 4;
            }
            // Passed by address to every dcam_wait; its value after the wait is compared with 16
            // below.
            int nEvent = 22;

            // BitsType and DataSize is set before this function.
            int dwMax,dwMin,dwSteps;
            dcam_getdatarange(hDCAM, &dwMax, &dwMin);

            dwSteps = dwMax;
               
            int dwStep=dwSteps/256;
            if(dwStep==0 )dwStep=1;
            
            int nColor = 1;
            if (bColor == true)
            {
                nColor = 3;
            }
            // Samples in one frame, the unit for every array offset below. Example: 2048 x 128
            // color is 2048*128*3 = 786432.
            int nOneImageSize = cxImage * cyImage*nColor;
           
            // Only the array for the current bit depth gets full size, and the other holds one
            // element; every later read picks its array by the same nDataBits test. The size is an
            // int, so frame size times nRepeat must stay under int.MaxValue.
            int nArraySize16=1;
            int nArraySize8=1;
            if (nDataBits == 16)
            {
                nArraySize16 = nOneImageSize * nRepeat;
            }
            else
            {
                nArraySize8 = nOneImageSize * nRepeat;
            }
            
            Int16[] pArray16 = new Int16[nArraySize16];
            byte[] pArray8=new byte[nArraySize8];

            // キャプチャの開始

            bCaptureResult = dcam_precapture(hDCAM,1);

            // Returns before any frame is set up or capture is started.
            if(bCaptureResult == false)
            {
                MessageBox.Show("error");
                return false;
            }

            // From here on, every exit from the frame loop passes through dcam_idle and
            // dcam_freeframe below.
            dcam_allocframe(hDCAM,3);
            dcam_capture(hDCAM);

            double intvl = 0;
            GetFrameInterval(&intvl);
            // Each wait gets the frame interval plus 3, times 1000. Example: an interval of 0.5
            // gives 3500.
            int timeout =(int)((intvl+3)*1000);
            
            // With the stage in use the timeout comes from GetAcquireImageTimeout for the scan
            // direction instead, and StageRun(1) is called only once capture is already running.
            if (bUseStage == true) 
            {
                timeout = GetAcquireImageTimeout(bFwDir);

                StageRun(1);
            }
            
            int nLoop = 0;
                        
            // nLoop counts kept frames only; a skipped frame uses up a wait but doesn't advance
            // it.
            while((nLoop < nRepeat))
            {
                // Each frame gets up to five waits, and the first success ends the retries.
                // Example: a timeout of 3500 allows at most 17500 before the error message.
                int retry = 0;
				do {
               		bCaptureResult=dcam_wait(hDCAM, &nEvent, timeout, null);
					retry++;
				} while ((retry < 5) && (bCaptureResult == false));
                // The loop ends with bCaptureResult false, so the method stops capture and then
                // returns false.
                if (bCaptureResult == false) 
                {
                    MessageBox.Show("Failed to acquire an image.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
				// A successful wait that leaves nEvent at 16 also ends the pass as a failure, with
				// no message.
				if (nEvent == 16) 
				{
					bCaptureResult = false;
					break;
				}

                //キャプチャに成功したらその内容をバッファに取り込む
                if (skipframes != 0)
                {
                    // Skipped frames are never locked or copied.
                    skipframes--;
                    continue;
                }

                if (nDataBits == 16)
                {
                    // The copy below treats the frame as one packed block of nOneImageSize samples
                    // starting at the returned pointer.
                    bCaptureResult = dcam_lockdata(hDCAM, (void**)&pImgShtBuf, &rowbytes, -1);
                    if (!bCaptureResult)
                    {
                        bCaptureResult = false;
                        break;
                    }
                    // Frame nLoop lands at nOneImageSize*nLoop, so frames sit back to back in
                    // capture order. Example: with 786432-sample frames, frame 2 starts at
                    // 1572864.
                    Marshal.Copy((System.IntPtr)pImgShtBuf, pArray16, nOneImageSize*nLoop, nOneImageSize);
                }
                else
                {
                    bCaptureResult = dcam_lockdata(hDCAM, (void**)&pImgByteBuf, &rowbytes, -1);
                    if (!bCaptureResult)
                    {
                        bCaptureResult = false;
                        break;
                    }
                    Marshal.Copy((System.IntPtr)pImgByteBuf, pArray8, nOneImageSize*nLoop, nOneImageSize);
                }

                dcam_unlockdata(hDCAM);
                nLoop++;
            }

            // 後処理
            dcam_idle(hDCAM);
            // Both calls run after every exit from the loop, whether it succeeded or failed.
            dcam_freeframe(hDCAM);

            // Any loop failure returns here, before the locked buffer or the bitmap is written, so
            // their contents stay as they were.
            if (bCaptureResult == false) 
            {
                return false;
            }


            // 作成した配列からビットマップ用のメモリに取り込む
            if (nDataBits == 16)
            {

                // Each source row is cxImage*nColor samples, and its target is row ypos of the
                // full-width image plus the lane's column offset. This stays inside both buffers
                // only if m_nImageHeight is at most cyImage*nRepeat and m_nImageWidth is at least
                // (nTDIImageLane+1)*cxImage. button40_Click sets them to exactly cyImage*nRepeat
                // and cxImage for lane 0.
                for (ypos = 0; ypos < m_nImageHeight; ypos++)
                {
                    if (bFwDir == true)
                    {
                        // Example: cxImage 2048, mono, m_nImageWidth 6144, lane 2, ypos 10 gives
                        // 10*6144 + 2*2048 = 65536 samples. That is doubled to 131072 bytes
                        // because each 16-bit sample takes two bytes.
                        long lPixelPosistion=(long)ypos * (long)m_nImageWidth*nColor
                            + (long)nTDIImageLane * cxImage*nColor;
                        Marshal.Copy(pArray16, ypos * cxImage*nColor, (System.IntPtr)((long)m_pShtImage
                            + lPixelPosistion * 2), cxImage*nColor); ;
                    }
                    else
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth*nColor
                            + (long)nTDIImageLane * cxImage*nColor;
                        // The reverse direction reads source rows from the bottom up: target row 0
                        // gets the last captured row, m_nImageHeight-1.
                        Marshal.Copy(pArray16, (m_nImageHeight - ypos - 1) * cxImage*nColor, (System.IntPtr)((long)m_pShtImage
                            + lPixelPosistion * 2), cxImage*nColor);
                    }
                }
            }
            else
            {
                // Same layout as the 16-bit copy, but the offsets are already in bytes, so there
                // is no doubling.
                for (ypos = 0; ypos < m_nImageHeight; ypos++)
                {
                    if (bFwDir == true)
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray8, ypos * cxImage * nColor, (System.IntPtr)((long)m_pByteImage
                            + lPixelPosistion), cxImage * nColor); ;
                    }
                    else
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray8, (m_nImageHeight - ypos - 1) * cxImage * nColor, (System.IntPtr)((long)m_pByteImage
                            + lPixelPosistion), cxImage * nColor);
                    }
                }
            }
            

            // 配列からビットマップを表示させる
            if (bMakeImage == true)
            {

                // Min starts above any 16-bit value and max below it, so the first sample compared
                // sets both.
                int nTDIMin, nTDIMax;
                nTDIMin = 65535;
                nTDIMax = 0;
                int nImageScale = 1;
                int j;
                byte[] linepix;
                int nScrSizeX, nScrSizeY;

                int i;

                int nTDIWidth, nTDIHeight;
                // The lane's display width must match how button40_Click sized m_bmpTDI: cxImage/8
                // rounded up to a multiple of 8 when reduced, full cxImage otherwise. The height
                // is always the bitmap's.
                if (m_bBmpSmall == true)
                {
                    nTDIWidth = cxImage / 8;
                    if (nTDIWidth % 8 != 0)
                    {
                        nTDIWidth = (nTDIWidth / 8 + 1) * 8;
                    }
                    nTDIHeight = m_bmpTDI.Height;
                }
                else
                {
                    nTDIWidth = cxImage;
                    nTDIHeight = m_bmpTDI.Height;
                }
                // nScrSizeX is the lane's span in bytes within a bitmap row, and nScrSizeY is used
                // as the row pitch. GDI+ pads 24-bit rows to four bytes, so Width*3 equals the
                // real stride when it is a multiple of four, as with the reduced widths, which are
                // multiples of 8.
                nScrSizeX = nTDIWidth*3;
                nScrSizeY = m_bmpTDI.Width*3;

                Rectangle rect = new Rectangle(0, 0, m_bmpTDI.Width, m_bmpTDI.Height);
                // The bitmap stays locked until UnlockBits at the end of this branch, and all row
                // writes go through bmpData.Scan0.
                BitmapData bmpData = m_bmpTDI.LockBits(rect, ImageLockMode.ReadWrite, m_bmpTDI.PixelFormat);

                // shtTDIImg holds 16-bit mono data or any color data, with three interleaved
                // samples per pixel for color; pixTDIImg holds 8-bit mono data.
                Int16[] shtTDIImg = new Int16[nTDIWidth*nTDIHeight*nColor];
                byte[] pixTDIImg=new byte[nTDIWidth*nTDIHeight];

                if (bColor == true)
                {
                    // The color path reads pArray16, or pArray8 for 8-bit data. Frames hold
                    // interleaved triples; sample 0 goes to sR and sample 2 to sB.
                    Int16[] sB = new Int16[cxImage * cyImage * nRepeat];
                    Int16[] sG = new Int16[cxImage * cyImage * nRepeat];
                    Int16[] sR = new Int16[cxImage * cyImage * nRepeat];
                    // Each stretched channel has the lane's display size, nTDIWidth by nTDIHeight,
                    // while the split channels above cover the whole stack.
                    Int16[] sBstrech = new Int16[nTDIWidth * nTDIHeight];
                    Int16[] sGstrech = new Int16[nTDIWidth * nTDIHeight];
                    Int16[] sRstrech = new Int16[nTDIWidth * nTDIHeight];
 
                    int ix, ipix;
                    // 8-bit samples are widened to Int16 unchanged, so both bit depths share the
                    // rest of the color path.
                    for (ix = 0; ix < (cxImage * cyImage * nRepeat); ix++)
                    {
                        sB[ix] = (nDataBits == 16) ? pArray16[ix * 3 + 2] : pArray8[ix * 3 + 2];
                        sG[ix] = (nDataBits == 16) ? pArray16[ix * 3 + 1] : pArray8[ix * 3 + 1];
                        sR[ix] = (nDataBits == 16) ? pArray16[ix * 3] : pArray8[ix * 3];
                    }
                    
                    // Each channel is resampled on its own from the stack size to the display
                    // size. They are then re-interleaved at the positions the samples had in the
                    // raw frame: sR at 0, sG at 1, sB at 2.
                    ImageStrech(cxImage, cyImage * nRepeat, sB, nTDIWidth, nTDIHeight, ref sBstrech);
                    ImageStrech(cxImage, cyImage * nRepeat, sG, nTDIWidth, nTDIHeight, ref sGstrech);
                    ImageStrech(cxImage, cyImage * nRepeat, sR, nTDIWidth, nTDIHeight, ref sRstrech);
                    for (ipix = 0; ipix < nTDIWidth * nTDIHeight; ipix++)
                    {
                        shtTDIImg[ipix * 3] = sRstrech[ipix];
                        shtTDIImg[ipix * 3 + 1] = sGstrech[ipix];
                        shtTDIImg[ipix * 3 + 2] = sBstrech[ipix];
                    }
                }
                else if (nDataBits == 16)
                {
                    // nColor is 1 on this path, so the multiplications leave both sizes unchanged.
                    ImageStrech(cxImage * nColor, cyImage * nRepeat, pArray16, nTDIWidth * nColor, nTDIHeight, ref shtTDIImg);
                }
                else
                {
                    // The 8-bit mono path fills only pixTDIImg, so shtTDIImg stays zeroed.
                    ImageStrech(cxImage * nColor, cyImage * nRepeat, pArray8, nTDIWidth * nColor, nTDIHeight, ref pixTDIImg);
                }


                int nrgb;

                // A new range is computed only on a first-lane pass with auto-enhance on;
                // otherwise the stored ranges are reused. Every scan leaves out a 5-pixel border.
                // With nTDIHeight of 10 or less no row is scanned, and the range stays at min
                // 65535, max 0.
                if (bAutoEnhance == true && m_bFirstLane == true )     // auto enhancement
                {
                    if (bColor == true)
                    {
                        // Color type 2 with RGB link off measures and stores only the channel
                        // selected on the enhance form, and the other channels keep their earlier
                        // ranges.
                        if (m_dColorType == 2)
                        {
                            // 赤画像（RAW）
                            if (m_formEnhance.IsRGBLinkChecked() == false)
                            {
                                nTDIMin = 65535; nTDIMax = 0;
                                nrgb = m_formEnhance.GetRGB();

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < nTDIWidth - 5; j++)
                                    {
                                        // Sample nrgb of each pixel is read, so selection 0
                                        // measures position 0 (sR) and selection 2 measures
                                        // position 2 (sB).
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + nrgb]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + nrgb]);
                                    }
                                }
                                m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                            }
                            else
                            {
                                // Linked: one range over all three channels is written to every
                                // LUT entry. The inner loop counts samples, not pixels, so it
                                // starts at sample 5 of each row and stops 15 samples before the
                                // row ends.
                                nTDIMin = 65535; nTDIMax = 0;

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < (nTDIWidth - 5) * 3; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                    }
                                }
                                for (nrgb = 0; nrgb < 3; nrgb++)
                                {
                                    m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                    m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                                }
                            }
                        }
                        else if (m_dColorType == 3.0)
                        {
                            // 2重露光線画像（RAW）
                            if (m_formEnhance.IsRGBLinkChecked() == false)
                            {
                                // Type 3 reads sample 2 - nrgb, so selection 0 measures position 2
                                // and stores it in LUT 0; the drawing code below applies LUT 0 to
                                // that same position.
                                nTDIMin = 65535; nTDIMax = 0;
                                nrgb = m_formEnhance.GetRGB();

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < nTDIWidth - 5; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + (2 - nrgb)]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + (2 - nrgb)]);
                                    }
                                }
                                m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                            }
                            else
                            {
                                // Same linked scan as for type 2.
                                nTDIMin = 65535; nTDIMax = 0;

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < (nTDIWidth - 5) * 3; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                    }
                                }
                                for (nrgb = 0; nrgb < 3; nrgb++)
                                {
                                    m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                    m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Mono: one range over the interior, kept in m_nTDIMaxLut and m_nTDIMinLut
                        // for later passes and for button40_Click.
                        if (nDataBits == 16)
                        {
                            for (i = 5; i < nTDIHeight - 5; i++)
                            {
                                for (j = 5; j < nTDIWidth - 5; j++)
                                {
                                    nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth + j]);
                                    nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth + j]);
                                }
                            }
                        }
                        else
                        {
                            for (i = 5; i < nTDIHeight - 5; i++)
                            {
                                for (j = 5; j < nTDIWidth - 5; j++)
                                {
                                    nTDIMin = (int)Math.Min((int)nTDIMin, (int)pixTDIImg[i * nTDIWidth + j]);
                                    nTDIMax = (int)Math.Max((int)nTDIMax, (int)pixTDIImg[i * nTDIWidth + j]);
                                }
                            }
                        }
                        m_nTDIMaxLut = nTDIMax;
                        m_nTDIMinLut = nTDIMin;
                    }
                }
                else
                {
                    // Color drawing reads the per-channel LUT arrays directly, so only mono needs
                    // the stored range copied into the locals the scale uses.
                    if (bColor == false)
                    {
                        nTDIMin = m_nTDIMinLut;
                        nTDIMax = m_nTDIMaxLut;
                    }
                }

                // This is the mono scale, kept at least 1 to avoid a divide by zero. Example: min
                // 100, max 1100 and a value of 600 give 500*255/1000 = 127.5, stored as 127.
                // Values above max are capped at 255, and values below min give 0.
                nImageScale = nTDIMax - nTDIMin;
                if (nImageScale <= 0)
                    nImageScale = 1;

                i = 0;
                int nTellPosition = 0;
                // One display row at a time. Going forward, row j is written to row j; in reverse
                // it is written to row nTDIHeight-1-j, offset by the lane's byte span. Example:
                // pitch 3072, lane span 1536, lane 1, forward j 3 gives 3*3072 + 1536 = 10752
                // bytes past Scan0.
                for (j = 0; j < nTDIHeight; j++)
                {
                    nTellPosition = 0;
                    IntPtr ptr;  //intptr型のポインタ
                    if (bFwDir == true)
                    {
                        ptr = (IntPtr)((long)bmpData.Scan0 + nScrSizeY * j + nTDIImageLane * nScrSizeX);
                    }
                    else
                    {
                        ptr = (IntPtr)((long)bmpData.Scan0 + nScrSizeY * (nTDIHeight - j - 1) + nTDIImageLane * nScrSizeX);
                    }
                    // A fresh zeroed row each time, so a pixel whose color type is neither 2 nor 3
                    // stays black.
                    linepix = new byte[nScrSizeX];
                    for (int xx = 0; xx < nTDIWidth; xx++)
                    {
                        int nPix;
                        if (bColor == true)
                        {
                            int xy = (j * nTDIWidth + xx) * 3;
                            // Type 3 writes shtTDIImg[xy], which holds raw sample 0, into byte 0
                            // (blue in memory), and sample 2 into byte 2, which is the reverse of
                            // type 2. Each value is (sample - min) * 255 / max(1, max - min),
                            // floored at 0 and capped at 255.
                            if (m_dColorType == 3.0)
                            {
                                // 2重露光線画像（RAW）
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy] - m_nTDIMinRGBLut[2]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 1] - m_nTDIMinRGBLut[1]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 1] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 2] - m_nTDIMinRGBLut[0]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 2] = (byte)(nPix);
                            }
                            else if (m_dColorType == 2)
                            {
                                // 赤画像（RAW）
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy] - m_nTDIMinRGBLut[0]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 2] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 1] - m_nTDIMinRGBLut[1]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 1] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 2] - m_nTDIMinRGBLut[2]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition] = (byte)(nPix);
                            }
                            nTellPosition += 3;
                        }
                        else
                        {
                            // The 16-bit sample is read as ushort, so stored values above 32767
                            // map to 32768 to 65535 rather than to negatives. The gray result goes
                            // into all three bytes.
                            if (nDataBits == 16)
                                nPix = (int)Math.Max(0, (double)((ushort)shtTDIImg[j * nTDIWidth + xx] - nTDIMin) * 255 / nImageScale);
                            else
                                nPix = (int)Math.Max(0, (double)(pixTDIImg[j * nTDIWidth + xx] - nTDIMin) * 255 / nImageScale);
                            if (nPix > 255)
                                nPix = 255;
                            linepix[nTellPosition] = linepix[nTellPosition + 1] = linepix[nTellPosition + 2] = (byte)(nPix);
                            i++;
                            nTellPosition += 3;
                        }
                    }
                    // Writes nScrSizeX bytes for this lane only, leaving other lanes in the same
                    // bitmap row untouched.
                    Marshal.Copy(linepix, 0, ptr, nScrSizeX);
                }
                // This method enables these controls only after a successful pass with bMakeImage
                // true.
                m_bmpTDI.UnlockBits(bmpData);
                picTDIImage.Image = m_bmpTDI;
                picTDIImage.Refresh();
                cmbImgKind.Enabled = true;
                btnImgClear.Enabled = true;
                btnImgFlip.Enabled = true;
                btnImgSave.Enabled = true;
                chkZoom.Enabled = true;
            }
            return true;

        }

        /// <summary>
        /// Same capture, copy and drawing as the eight-parameter Sequential, with these
        /// differences. nImageScale chooses the lane width in place of m_bBmpSmall: 0 means full
        /// cxImage, any other value means cxImage/nImageScale rounded up to a multiple of 8. Only
        /// five failed waits in a row end the frame loop early. nImageScale is later reused as the
        /// mono contrast span.
        /// </summary>
        private unsafe bool Sequential(int nRepeat, int skipframes, int nTDIImageLane, bool bUseStage, bool bFlip,
                                   bool bMakeImage, bool bFwDir, bool bAutoEnhance,int nImageScale)
        {
            bool bCaptureResult = false;

            int ypos;
            short* pImgShtBuf;
            byte* pImgByteBuf;
            int rowbytes;

            int width = cxImage;
            if (width % 4 != 0)
            {
                width = (width / 4 + 1) * 4;
            }

            
            // Passed by address to each wait; this overload doesn't examine the value afterward.
            int nEvent = 6;

            // BitsType and DataSize is set before this function.
            int dwMax, dwMin, dwSteps;
            dcam_getdatarange(hDCAM, &dwMax, &dwMin);

            dwSteps = dwMax;

            int dwStep = dwSteps / 256;
            if (dwStep == 0) dwStep = 1;

            int nColor = 1;
            if (bColor == true)
            {
                nColor = 3;
            }
            // Frame size in samples; frames are stored back to back at multiples of it.
            int nOneImageSize = cxImage * cyImage * nColor;

            int nArraySize16 = 1;
            int nArraySize8 = 1;
            if (nDataBits == 16)
            {
                nArraySize16 = nOneImageSize * nRepeat;
            }
            else
            {
                nArraySize8 = nOneImageSize * nRepeat;
            }

            Int16[] pArray16 = new Int16[nArraySize16];
            byte[] pArray8 = new byte[nArraySize8];

            // キャプチャの開始

            bCaptureResult = dcam_precapture(hDCAM, 1);

            if (bCaptureResult == false)
            {
                MessageBox.Show("error");
                return false;
            }

            dcam_allocframe(hDCAM, 3);
            dcam_capture(hDCAM);

            double intvl = 0;
            GetFrameInterval(&intvl);
            // Same timeout rule: (interval + 3) * 1000 per wait, with up to five waits per frame.
            int timeout = (int)((intvl + 3) * 1000);

            if (bUseStage == true)
            {
                timeout = GetAcquireImageTimeout(bFwDir);

                StageRun(1);
            }

            int nLoop = 0;

            // Receives skipframes + nRepeat frames and keeps the last nRepeat.
            while ((nLoop < nRepeat))
            {
                int retry = 0;
                do
                {
                    bCaptureResult = dcam_wait(hDCAM, &nEvent, timeout, null);
                    retry++;
                } while ((retry < 5) && (bCaptureResult == false));
                if (bCaptureResult == false)
                {
                    MessageBox.Show("Failed to acquire an image.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }

                //キャプチャに成功したらその内容をバッファに取り込む
                if (skipframes != 0)
                {
                    skipframes--;
                    continue;
                }

                if (nDataBits == 16)
                {
                    // Copies nOneImageSize samples from the returned pointer into slot nLoop.
                    dcam_lockdata(hDCAM, (void**)&pImgShtBuf, &rowbytes, -1);
                    Marshal.Copy((System.IntPtr)pImgShtBuf, pArray16, nOneImageSize * nLoop, nOneImageSize);
                }
                else
                {
                    dcam_lockdata(hDCAM, (void**)&pImgByteBuf, &rowbytes, -1);
                    Marshal.Copy((System.IntPtr)pImgByteBuf, pArray8, nOneImageSize * nLoop, nOneImageSize);
                }

                dcam_unlockdata(hDCAM);
                nLoop++;
            }

            // 後処理
            dcam_idle(hDCAM);
            // Capture is stopped and the frames are freed on every exit from the loop.
            dcam_freeframe(hDCAM);

            // A failed pass returns before the locked buffer or the bitmap is written.
            if (bCaptureResult == false)
            {
                return false;
            }


            // 作成した配列からビットマップ用のメモリに取り込む
            if (nDataBits == 16)
            {

                // Same placement as the other overload: a lane offset of
                // nTDIImageLane*cxImage*nColor in each full-width row, with rows reversed when
                // bFwDir is false.
                for (ypos = 0; ypos < m_nImageHeight; ypos++)
                {
                    if (bFwDir == true)
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray16, ypos * cxImage * nColor, (System.IntPtr)((long)m_pShtImage
                            + lPixelPosistion * 2), cxImage * nColor); ;
                    }
                    else
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray16, (m_nImageHeight - ypos - 1) * cxImage * nColor, (System.IntPtr)((long)m_pShtImage
                            + lPixelPosistion * 2), cxImage * nColor);
                    }
                }
            }
            else
            {
                for (ypos = 0; ypos < m_nImageHeight; ypos++)
                {
                    if (bFwDir == true)
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray8, ypos * cxImage * nColor, (System.IntPtr)((long)m_pByteImage
                            + lPixelPosistion), cxImage * nColor); ;
                    }
                    else
                    {
                        long lPixelPosistion = (long)ypos * (long)m_nImageWidth * nColor
                            + (long)nTDIImageLane * cxImage * nColor;
                        Marshal.Copy(pArray8, (m_nImageHeight - ypos - 1) * cxImage * nColor, (System.IntPtr)((long)m_pByteImage
                            + lPixelPosistion), cxImage * nColor);
                    }
                }
            }


            // 配列からビットマップを表示させる
            if (bMakeImage == true)
            {

                int nTDIMin, nTDIMax;
                nTDIMin = 65535;
                nTDIMax = 0;
                int j;
                byte[] linepix;
                int nScrSizeX, nScrSizeY;

                int i;

                int nTDIWidth, nTDIHeight;
                // Here nImageScale is a reduction factor and must match how m_bmpTDI was sized.
                // Example: cxImage 2048 and factor 4 give 512, already a multiple of 8; cxImage
                // 2000 and factor 8 give 250, which rounds up to 256.
                if (nImageScale==0)
                {
                    nTDIWidth = cxImage;
                    nTDIHeight = m_bmpTDI.Height;
                }
                else
                {
                    nTDIWidth = cxImage / nImageScale;
                    if (nTDIWidth % 8 != 0)
                    {
                        nTDIWidth = (nTDIWidth / 8 + 1) * 8;
                    }
                    nTDIHeight = m_bmpTDI.Height;
                }
                // Same row arithmetic as the other overload: a lane span of nTDIWidth*3 bytes and
                // a pitch of Width*3.
                nScrSizeX = nTDIWidth * 3;
                nScrSizeY = m_bmpTDI.Width * 3;

                Rectangle rect = new Rectangle(0, 0, m_bmpTDI.Width, m_bmpTDI.Height);
                BitmapData bmpData = m_bmpTDI.LockBits(rect, ImageLockMode.ReadWrite, m_bmpTDI.PixelFormat);

                Int16[] shtTDIImg = new Int16[nTDIWidth * nTDIHeight * nColor];
                byte[] pixTDIImg = new byte[nTDIWidth * nTDIHeight];

                // Color data is split into channels, each is resampled to the lane size, and they
                // are re-interleaved at their raw positions.
                if (bColor == true)
                {
                    Int16[] sB = new Int16[cxImage * cyImage * nRepeat];
                    Int16[] sG = new Int16[cxImage * cyImage * nRepeat];
                    Int16[] sR = new Int16[cxImage * cyImage * nRepeat];
                    Int16[] sBstrech = new Int16[nTDIWidth * nTDIHeight];
                    Int16[] sGstrech = new Int16[nTDIWidth * nTDIHeight];
                    Int16[] sRstrech = new Int16[nTDIWidth * nTDIHeight];

                    int ix, ipix;
                    for (ix = 0; ix < (cxImage * cyImage * nRepeat); ix++)
                    {
                        sB[ix] = (nDataBits == 16) ? pArray16[ix * 3 + 2] : pArray8[ix * 3 + 2];
                        sG[ix] = (nDataBits == 16) ? pArray16[ix * 3 + 1] : pArray8[ix * 3 + 1];
                        sR[ix] = (nDataBits == 16) ? pArray16[ix * 3] : pArray8[ix * 3];
                    }

                    ImageStrech(cxImage, cyImage * nRepeat, sB, nTDIWidth, nTDIHeight, ref sBstrech);
                    ImageStrech(cxImage, cyImage * nRepeat, sG, nTDIWidth, nTDIHeight, ref sGstrech);
                    ImageStrech(cxImage, cyImage * nRepeat, sR, nTDIWidth, nTDIHeight, ref sRstrech);
                    for (ipix = 0; ipix < nTDIWidth * nTDIHeight; ipix++)
                    {
                        shtTDIImg[ipix * 3] = sRstrech[ipix];
                        shtTDIImg[ipix * 3 + 1] = sGstrech[ipix];
                        shtTDIImg[ipix * 3 + 2] = sBstrech[ipix];
                    }
                }
                else if (nDataBits == 16)
                {
                    ImageStrech(cxImage * nColor, cyImage * nRepeat, pArray16, nTDIWidth * nColor, nTDIHeight, ref shtTDIImg);
                }
                else
                {
                    ImageStrech(cxImage * nColor, cyImage * nRepeat, pArray8, nTDIWidth * nColor, nTDIHeight, ref pixTDIImg);
                }


                int nrgb;

                // The range is recomputed only on a first-lane pass. The branches match the other
                // overload, including the 5-pixel border and the 2 - nrgb reading for type 3.
                if (bAutoEnhance == true && m_bFirstLane == true)     // auto enhancement
                {
                    if (bColor == true)
                    {
                        if (m_dColorType == 2)
                        {
                            // 赤画像（RAW）
                            if (m_formEnhance.IsRGBLinkChecked() == false)
                            {
                                nTDIMin = 65535; nTDIMax = 0;
                                nrgb = m_formEnhance.GetRGB();

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < nTDIWidth - 5; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + nrgb]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + nrgb]);
                                    }
                                }
                                m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                            }
                            else
                            {
                                nTDIMin = 65535; nTDIMax = 0;

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < (nTDIWidth - 5) * 3; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                    }
                                }
                                for (nrgb = 0; nrgb < 3; nrgb++)
                                {
                                    m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                    m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                                }
                            }
                        }
                        else if (m_dColorType == 3.0)
                        {
                            // 2重露光線画像（RAW）
                            if (m_formEnhance.IsRGBLinkChecked() == false)
                            {
                                nTDIMin = 65535; nTDIMax = 0;
                                nrgb = m_formEnhance.GetRGB();

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < nTDIWidth - 5; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + (2 - nrgb)]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[(i * nTDIWidth + j) * 3 + (2 - nrgb)]);
                                    }
                                }
                                m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                            }
                            else
                            {
                                nTDIMin = 65535; nTDIMax = 0;

                                for (i = 5; i < nTDIHeight - 5; i++)
                                {
                                    for (j = 5; j < (nTDIWidth - 5) * 3; j++)
                                    {
                                        nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                        nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth * 3 + j]);
                                    }
                                }
                                for (nrgb = 0; nrgb < 3; nrgb++)
                                {
                                    m_nTDIMinRGBLut[nrgb] = nTDIMin;
                                    m_nTDIMaxRGBLut[nrgb] = nTDIMax;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (nDataBits == 16)
                        {
                            for (i = 5; i < nTDIHeight - 5; i++)
                            {
                                for (j = 5; j < nTDIWidth - 5; j++)
                                {
                                    nTDIMin = (int)Math.Min((int)nTDIMin, (int)shtTDIImg[i * nTDIWidth + j]);
                                    nTDIMax = (int)Math.Max((int)nTDIMax, (int)shtTDIImg[i * nTDIWidth + j]);
                                }
                            }
                        }
                        else
                        {
                            for (i = 5; i < nTDIHeight - 5; i++)
                            {
                                for (j = 5; j < nTDIWidth - 5; j++)
                                {
                                    nTDIMin = (int)Math.Min((int)nTDIMin, (int)pixTDIImg[i * nTDIWidth + j]);
                                    nTDIMax = (int)Math.Max((int)nTDIMax, (int)pixTDIImg[i * nTDIWidth + j]);
                                }
                            }
                        }
                        m_nTDIMaxLut = nTDIMax;
                        m_nTDIMinLut = nTDIMin;
                    }
                }
                else
                {
                    if (bColor == false)
                    {
                        nTDIMin = m_nTDIMinLut;
                        nTDIMax = m_nTDIMaxLut;
                    }
                }

                // The parameter is overwritten here, so from this point nImageScale is the mono
                // contrast span, at least 1, and no longer the reduction factor.
                nImageScale = nTDIMax - nTDIMin;
                if (nImageScale <= 0)
                    nImageScale = 1;

                i = 0;
                int nTellPosition = 0;
                // Row placement and pixel scaling match the other overload: forward or reversed
                // rows, a lane offset of nTDIImageLane*nScrSizeX, and values mapped to 0 to 255
                // with a cap.
                for (j = 0; j < nTDIHeight; j++)
                {
                    nTellPosition = 0;
                    IntPtr ptr;  //intptr型のポインタ
                    if (bFwDir == true)
                    {
                        ptr = (IntPtr)((long)bmpData.Scan0 + nScrSizeY * j + nTDIImageLane * nScrSizeX);
                    }
                    else
                    {
                        ptr = (IntPtr)((long)bmpData.Scan0 + nScrSizeY * (nTDIHeight - j - 1) + nTDIImageLane * nScrSizeX);
                    }
                    linepix = new byte[nScrSizeX];
                    for (int xx = 0; xx < nTDIWidth; xx++)
                    {
                        int nPix;
                        if (bColor == true)
                        {
                            int xy = (j * nTDIWidth + xx) * 3;
                            // Type 3 fills the bytes in the reverse order from type 2, so raw
                            // sample 0 shows as blue; any other color type leaves the pixel black.
                            if (m_dColorType == 3.0)
                            {
                                // 2重露光線画像（RAW）
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy] - m_nTDIMinRGBLut[2]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 1] - m_nTDIMinRGBLut[1]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 1] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 2] - m_nTDIMinRGBLut[0]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 2] = (byte)(nPix);
                            }
                            else if (m_dColorType == 2)
                            {
                                // 赤画像（RAW）
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy] - m_nTDIMinRGBLut[0]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 2] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 1] - m_nTDIMinRGBLut[1]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition + 1] = (byte)(nPix);
                                nPix = (int)Math.Max(0, (double)(shtTDIImg[xy + 2] - m_nTDIMinRGBLut[2]) * 255 / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
                                if (nPix > 255)
                                    nPix = 255;
                                linepix[nTellPosition] = (byte)(nPix);
                            }
                            nTellPosition += 3;
                        }
                        else
                        {
                            // Mono example: min 1000, max 3000 and stored value 2500 give
                            // 1500*255/2000 = 191.25, so 191 goes into all three bytes.
                            if (nDataBits == 16)
                                nPix = (int)Math.Max(0, (double)((ushort)shtTDIImg[j * nTDIWidth + xx] - nTDIMin) * 255 / nImageScale);
                            else
                                nPix = (int)Math.Max(0, (double)(pixTDIImg[j * nTDIWidth + xx] - nTDIMin) * 255 / nImageScale);
                            if (nPix > 255)
                                nPix = 255;
                            linepix[nTellPosition] = linepix[nTellPosition + 1] = linepix[nTellPosition + 2] = (byte)(nPix);
                            i++;
                            nTellPosition += 3;
                        }
                    }
                    // Each row write covers only this lane's bytes.
                    Marshal.Copy(linepix, 0, ptr, nScrSizeX);
                }
                // The bitmap is unlocked before it is handed to the picture box and redrawn.
                m_bmpTDI.UnlockBits(bmpData);
                picTDIImage.Image = m_bmpTDI;
                picTDIImage.Refresh();
                cmbImgKind.Enabled = true;
                btnImgClear.Enabled = true;
                btnImgFlip.Enabled = true;
                btnImgSave.Enabled = true;
                chkZoom.Enabled = true;
            }
            return true;

        }

    }
}

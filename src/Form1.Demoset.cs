/*
 * Runs an area-scan tiling demo and lets the user crop zoomed regions from its result.
 * btnAreaScan_Click saves the sensor mode, trigger source and Y speed, calls AreaScan, then
 * restores them. AreaScan sizes one unmanaged mosaic buffer and a 24-bit preview bitmap, then
 * scans lanes in pairs through AreaTilingImage. AreaTilingImage captures a column of frames while
 * stepping the Y stage, copies it into its lane of the buffer, and can redraw that lane in the
 * preview. The zoom handlers read a region from dataGridZoomArea into the m_nRoi fields, and
 * ZoomForDemoSetting maps it from picture-box coordinates into the buffer using m_nImageWidth and
 * m_nImageKind.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TDIDemo {
    public partial class Form1 : Form {

		//***** Radio Button : CheckedChanged *****
		private void radioGainB_CheckedChanged(object sender, EventArgs e) {
			// Only the checked transition acts: the third entry of m_nGainRGB is loaded into both
			// the slider and the numeric box, and the unchecked event of the same change is
			// ignored.
			if (radioGainB.Checked) {
				trackBar4.Value = m_nGainRGB[2];
				numericUpDown11.Value = m_nGainRGB[2];
			}
		}

		//***** ComboBox : SelectedIndexChanged *****
		private void cmbWhite_SelectedIndexChanged(object sender, EventArgs e) {
			// WhiteBalance maps the combo index to the mode value that is passed on; if setting
			// fails, the error is shown and CheckWhiteBalance is called instead of changing the
			// preset combo's state.
			if (!SetWhiteBalance(WhiteBalance[cmbWhite.SelectedIndex])) {
				MessageBox.Show("Failed to change the white balance mode.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				CheckWhiteBalance();
			} else {
				// Mode value 4 is the only one that enables the user preset list, and
				// CheckWhiteBalanceUser runs right after it is enabled.
				if (WhiteBalance[cmbWhite.SelectedIndex] == 4) {
					cmbWhiteUser.Enabled = true;
					CheckWhiteBalanceUser();
				} else {
					cmbWhiteUser.Enabled = false;
				}
			}
		}

		private void cmbWhiteUser_SelectedIndexChanged(object sender, EventArgs e) {
			// The preset ID is parsed from the item's text, so every item must be an integer
			// string; int.Parse throws otherwise.
			int nID = int.Parse(cmbWhiteUser.SelectedItem.ToString());
			if (!SetWhiteBalanceUserPreset(nID)) {
				MessageBox.Show("Failed to change the white balance user preset.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				CheckWhiteBalanceUser();
			}
		}

        /// <summary>
        /// Drives one whole tiled scan: positions Y, checks travel, allocates the mosaic and
        /// preview, scans lanes in a serpentine order, updates the enhance form and timing, and
        /// restores the sensor and trigger settings.
        /// </summary>
        private unsafe void AreaScan() {
			// Unchecking these boxes raises their CheckedChanged handlers before the scan starts.
			if (bStart) {
				if (checkBox2.Checked) {
					checkBox2.Checked = false;
				}
				if (checkBox11.Checked) {
					checkBox11.Checked = false;
				}
				if (chkRoll.Checked) {
					chkRoll.Checked = false;
				}
			}
			MoveBackY();

			// textBox42 is parsed as a double and truncated; times 10 it gives the Y step per
			// frame in stage units. The skip count moves the start forward by that many steps,
			// e.g. Y 1000, skip 2, step "50" gives 1000 + 2*50*10 = 2000.
			int nSkip = (int)nUpDownAreaSkip.Value;
			int nRepeat = (int)numericUpDown15.Value;
			int nYPosition = GetYAxisPosition();
			int nMoveY = (int)double.Parse(textBox42.Text);
			int nMoveYTemp = nYPosition + nSkip * nMoveY * 10;

			MoveYAxisPosition(nMoveYTemp);
			nYPosition = nMoveYTemp;

			// Total travel is step*10*repeat; e.g. start 2000, step 50, repeat 600 gives 2000 +
			// 300000 = 302000, which is under the 320000 limit. The stage has already moved to the
			// skipped start when this check aborts.
			int nAreaTotalMoveY = nMoveY * 10 * (int)numericUpDown15.Value;
			if (nYPosition + nAreaTotalMoveY > 320000) {
				MessageBox.Show("The scan range exceeds the range of movement in stage.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// SetupPositionY is the shared Y that AreaTilingImage advances after each frame and
			// carries from one lane into the next.
			SetupPositionY = nYPosition;

			toolStripStatusLabel1.Text = "Busy";
			this.Cursor = Cursors.WaitCursor;
			label1.Text = "Image Tiling";
			this.Refresh();
			ClearPicTDI();

			// The current sensor mode and trigger source are kept and restored at the end of a
			// completed run.
			int nSensorTemp = GetSensorMode();
			int nTriggerTemp = GetTriggerSource();
			SetSensorMode(1);
			SetTriggerSource(1);
			// Queried after the mode change and before nDataBits is read below.
			cs_dcam_getbitstype();
			cs_dcam_getdatasize();

			// m_nImageKind selects the buffer and the stride in ZoomForDemoSetting: 1 is colour in
			// the short buffer, 3 colour in the byte buffer, 2 is mono 16-bit, and 4 is mono 8-bit.
			if (bColor) {
				m_nImageKind = (nDataBits == 16) ? 1 : 3;
			} else if (nDataBits == 16) {
				m_nImageKind = 2;
			} else {
				m_nImageKind = 4;
			}

			// The radio checks form an else-if chain, so the first checked one wins; a custom
			// count that fails to parse aborts before any memory is allocated.
			int nLaneNum = 8;
			if (radioButton1.Checked) {
				nLaneNum = 2;
			} else if (radioButton2.Checked) {
				nLaneNum = 4;
			} else if (radioButton3.Checked) {
				nLaneNum = 6;
			} else if (radioButton4.Checked) {
				nLaneNum = 8;
			} else if (radioLaneNum.Checked) {
				if (!int.TryParse(textLaneNum.Text, out nLaneNum)) {
					MessageBox.Show("The number of lanes is invalid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.Cursor = Cursors.Arrow;
					return;
				}
			} 

			bool bRet = CheckXAxisPossible(nLaneNum);
			if (!bRet) {
				this.Cursor = Cursors.Arrow;
				return;
			}

			// The mosaic is lanes wide and frames tall, e.g. cxImage 2048 with 8 lanes gives 16384
			// pixels.
			m_nImageWidth = cxImage * nLaneNum;
			m_nImageHeight = cyImage * nRepeat;

			int nPlusStep = 1;
			if (bColor) {
				nPlusStep = 3;
			}

			// The buffer holds one element per channel, two bytes each for 16-bit data,
			// zero-filled by GMEM_ZEROINIT. Only one of m_pShtImage or m_pByteImage is set per
			// run, matching nDataBits.
			if (nDataBits == 16) {
				long lMemSize = (long)m_nImageWidth * m_nImageHeight * nPlusStep * 2;
				m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lMemSize);
				m_pShtImage = (short*)GlobalLock(m_ipMemory);
			} else {
				long lMemSize = (long)m_nImageWidth * m_nImageHeight * nPlusStep;
				m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lMemSize);
				m_pByteImage = (byte*)GlobalLock(m_ipMemory);
			}

			int nBmpWidth, nBmpHeight;
			// If a full-size 24-bit preview would exceed 100 MB, it is shrunk by 8 in each
			// direction with the width rounded up to a multiple of 8. E.g. 16384 x 6000 x 3 =
			// 294,912,000 bytes, so the bitmap becomes 2048 x 750. m_bBmpSmall tells
			// AreaTilingImage to draw each lane at the reduced width.
			long lBmpReso = 104857600;			// 100Mbytes
			long lBmpSizeTile = (long)m_nImageWidth * m_nImageHeight * 3;
			if (lBmpSizeTile > lBmpReso) {
				nBmpWidth = m_nImageWidth / 8;
				if ((nBmpWidth % 8) != 0) {
					nBmpWidth = (nBmpWidth / 8 + 1) * 8;
				}
				nBmpHeight = m_nImageHeight / 8;
				m_bBmpSmall = true;
			} else {
				nBmpWidth = m_nImageWidth;
				nBmpHeight = m_nImageHeight;
				m_bBmpSmall = false;
			}
			m_bmpTDI = new Bitmap(nBmpWidth, nBmpHeight, PixelFormat.Format24bppRgb);

			DateTime sttime = DateTime.Now;
			bool bAutoEnhance = m_formEnhance.IsAutoEnhanceChecked();
			bool bSts = false;
			int TempInterval = nMoveY * 10;
			int nHalfLane = nLaneNum / 2;
			// Each pair scans an even lane with Y increasing, steps X, then scans the odd lane
			// with Y decreasing, so Y never returns between lanes. m_bFirstLane is true only
			// during lane 0, so auto-enhance limits come from that lane alone. The break after the
			// last pair avoids an extra X step; 8 lanes give 7 calls to MoveNextX.
			for (int i = 0; i < nHalfLane; i++) {
				if (i == 0) {
					m_bFirstLane = true;
				}
				bSts = AreaTilingImage(nRepeat, 0, i * 2, checkBox5.Checked, true, bAutoEnhance, TempInterval);
				m_bFirstLane = false;
				if (!bSts) {
					break;
				}
				MoveNextX();
				bSts = AreaTilingImage(nRepeat, 0, i * 2 + 1, checkBox5.Checked, false, bAutoEnhance, TempInterval);
				if (!bSts || i == (nHalfLane - 1)) {
					break;
				}
				MoveNextX();
			}

			// The limits found during the scan are pushed to the enhance form; for colour only the
			// channel selected there is sent.
			m_formEnhance.SetCheckLeft(false);
			if (bColor) {
				int nrgb = m_formEnhance.GetRGB();
				m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nrgb], m_nTDIMinRGBLut[nrgb]);
			} else {
				m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
			}

			// Time is shown only after a successful scan; with demo index 1 the area time is
			// stored and shown beside m_sTDItime.
			if (bSts) {
				DateTime endtime = DateTime.Now;
				TimeSpan tstime = endtime.Subtract(sttime);
				string sTimeText = "";
				if (m_bDemo && cmbDemo.SelectedIndex == 1) {
					m_sAREAtime = "AREA = " + tstime.Hours.ToString("00") + ":" + tstime.Minutes.ToString("00") + ":" + tstime.Seconds.ToString("00");
					sTimeText = m_sAREAtime + "\r\n" + m_sTDItime;
				} else {
					TimeInfoDlg.Height = m_nTimeDlgHeight;
					sTimeText = "Scan Time = " + tstime.Hours.ToString("00") + ":" + tstime.Minutes.ToString("00") + ":" + tstime.Seconds.ToString("00");
				}
				TimeInfoDlg.SetInfo(sTimeText);
			}

			MoveHomeX();
			textBox9.Text = GetYAxisPosition().ToString();

			SetSensorMode(nSensorTemp);
			SetTriggerSource(nTriggerTemp);

			this.Cursor = Cursors.Arrow;
        }

		//***** User-defined function *****
		private unsafe bool AreaTilingImage(int nRepeat, int skipframes, int nTDIImageLane, bool bMakeImage, bool bFwDir, bool bAutoEnhance, int nMoveY) {
			// Captures nRepeat frames for one lane, moving Y by nMoveY between frames, and places
			// them in column nTDIImageLane of the mosaic. Returns false if the camera cannot be
			// prepared or a frame is not received, and then leaves the mosaic unchanged.
			bool bRet = false;
			IntPtr p;
			int b;
			byte* pbyte;
			short* pshort;
			int dwMax, dwMin, i, j;
			int width = cxImage;
			if ((width % 4) != 0) {		// X-axis 4-pixel boundary
				width = (width / 4 + 1) * 4;
			}
			int nEvent = 6;
			dcam_getdatarange(hDCAM, &dwMax, &dwMin);
			int max = dwMax;
			int size = max / 256;			// 256 = 65535/255
			if (size == 0)
				size = 1;
			int onepixel = 1;				// monochrome 8bit
			if (bColor)
				onepixel = 3;				// rgb 8bit
			// nOneImageSize counts elements, not bytes; only the array matching nDataBits is sized
			// for the whole lane, and the other keeps one element.
			int nOneImageSize = cxImage * cyImage * onepixel;
			int size16 = 1;					// monochrome 16bit or color
			int size8 = 1;					// monochrome 8bit
			if (nDataBits == 16) {			// monochrome 16bit or color
				size16 = nOneImageSize * nRepeat;
			} else {						// monochrome 8bit
				size8 = nOneImageSize * nRepeat;
			}
			short[] substance16 = new short[size16];
			byte[] substance8 = new byte[size8];
			double interval = 0;
			GetFrameInterval(&interval);				// [msec]
			// Frame interval is in milliseconds; the wait timeout is given in microseconds with 3
			// ms added, e.g. 10 ms gives 13000.
			int nFrameTimeOut = (int)((interval + 3) * 1000);		// +3 msec, [usec]
			// The division chain is integer, so short steps truncate to zero and give the 2000
			// floor, e.g. step 500 at speed 5 gives 500/10/1000 = 0 and a timeout of 2000.
			int upTimeOut = nMoveY / 10 / 1000 / (int)nUpDownYSpeed.Value * 1000 + 2000;		// second layer: 2.0 sec
			
			for (i = 0; i < nRepeat; i++) {
				// Each frame is its own capture session: prepare, allocate three frames, capture,
				// wait, then release everything below.
				bool bOpen = dcam_precapture(hDCAM, 1);
				if (!bOpen) {
					MessageBox.Show("error");
					return false;
				}
				dcam_allocframe(hDCAM, 3);
				dcam_capture(hDCAM);
 
				while (true) {
					int nRetry = 0;
					// A frame is waited for up to five times before it counts as failed.
					do {
						bRet = dcam_wait(hDCAM, &nEvent, nFrameTimeOut, null);
						nRetry++;
					} while (nRetry < 5 && !bRet);
					if (!bRet) {
						MessageBox.Show("Failed to acquire an image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					}
					// Frames are discarded while skipframes is above zero; the caller passes 0, so
					// the first frame is kept.
					if (skipframes == 0)
						break;
					skipframes--;
				}
				// The camera is returned to idle and its frames freed before leaving, so the next
				// capture can allocate again.
				if (!bRet) {
					dcam_idle(hDCAM);
					dcam_freeframe(hDCAM);
					break;
				}
				if (nDataBits == 16) {
					// In maintenance mode one line of transfer info per frame goes to m_streamW,
					// which btnAreaScan_Click opens and closes around the scan.
					if (m_bMaintenance) {
						int nNewestFrame, nFrameCount;
						dcam_gettransferinfo(hDCAM, &nNewestFrame, &nFrameCount);
						string str = nNewestFrame.ToString() + ", " + nFrameCount.ToString();
						m_streamW.WriteLine(str);
					}

					dcam_lockdata(hDCAM, (void**)(&pshort), &b, -1);
					// A reverse lane stores frame i in slot nRepeat-1-i so the strip still runs in
					// increasing Y order, e.g. with 4 frames the first goes to slot 3.
					if (bFwDir) {
						Marshal.Copy((IntPtr)pshort, substance16, nOneImageSize * i, nOneImageSize);
					} else {
						Marshal.Copy((IntPtr)pshort, substance16, nOneImageSize * (nRepeat - i - 1), nOneImageSize);
					}
				} else {
					dcam_lockdata(hDCAM, (void**)(&pbyte), &b, -1);
					if (bFwDir) {
						Marshal.Copy((IntPtr)pbyte, substance8, nOneImageSize * i, nOneImageSize);
					} else {
						Marshal.Copy((IntPtr)pbyte, substance8, nOneImageSize * (nRepeat - i - 1), nOneImageSize);
					}
				}
				dcam_unlockdata(hDCAM);
				dcam_idle(hDCAM);
				dcam_freeframe(hDCAM);
				// No stage move follows the last frame, leaving Y at the end of this lane for the
				// next lane to scan back from.
				if (i == nRepeat - 1) {
					break;
				}

				// After the move, a fixed wait and a stop check run before SetupPositionY is
				// updated, so the next frame is taken at the new position.
				if (bFwDir) {
					int move_distance = SetupPositionY + nMoveY;
					MoveYAxisPosition(move_distance);
					WaitTime((int)nUpDownWait.Value);
					WaitToStopYStage(move_distance, upTimeOut, true);
					SetupPositionY = move_distance;
					textBox9.Text = SetupPositionY.ToString();
				} else {
					int move_distance = SetupPositionY - nMoveY;
					MoveYAxisPosition(move_distance);
					WaitTime((int)nUpDownWait.Value);
					WaitToStopYStage(move_distance, upTimeOut, false);
					SetupPositionY = move_distance;
					textBox9.Text = SetupPositionY.ToString();
				}
			}

			if (!bRet) {
				return false;
			}

			// The strip is contiguous and exactly m_nImageHeight rows tall, so row j goes to
			// mosaic row j at column lane*cxImage. E.g. mono, 2048 wide, 8 lanes, lane 3: offset
			// j*16384 + 6144.
			if (nDataBits == 16) {
				for (j = 0; j < m_nImageHeight; j++) {
					long lOffset = (long)j * m_nImageWidth * onepixel + nTDIImageLane * cxImage * onepixel;
					Marshal.Copy(substance16, j * cxImage * onepixel, (IntPtr)(m_pShtImage + lOffset), cxImage * onepixel);
				}
			} else {
				for (j = 0; j < m_nImageHeight; j++) {
					long lOffset = (long)j * m_nImageWidth * onepixel + nTDIImageLane * cxImage * onepixel;
					Marshal.Copy(substance8, j * cxImage * onepixel, (IntPtr)(m_pByteImage + lOffset), cxImage * onepixel);
				}
			}

			if (bMakeImage) {
				int nDataIndexPosition, nDrawStridePosition;
				byte[] bSubstance;
				int r16Min = 65535;
				int r16Max = 0;
				int nRange = 1;
				int nSmallWidth, nSmallHeight;
				// In the small preview each lane is cxImage/8 wide, rounded up to 8, and every
				// lane is stretched over the whole bitmap height.
				if (m_bBmpSmall) {
					nSmallWidth = cxImage / 8;
					// X-axis 8-pixel boundary
					if ((nSmallWidth % 8) != 0) {
						nSmallWidth = (nSmallWidth / 8 + 1) * 8;
					}
					nSmallHeight = m_bmpTDI.Height;
				} else {
					nSmallWidth = cxImage;
					nSmallHeight = m_bmpTDI.Height;
				}

				// nDataIndexPosition is the byte width of one lane row in the preview, and
				// nDrawStridePosition is the full row width at three bytes per pixel.
				nDataIndexPosition = nSmallWidth * 3;
				nDrawStridePosition = m_bmpTDI.Width * 3;
				Rectangle rectangle = new Rectangle(0, 0, m_bmpTDI.Width, m_bmpTDI.Height);
				BitmapData bitmapData = m_bmpTDI.LockBits(rectangle, ImageLockMode.ReadWrite, m_bmpTDI.PixelFormat);

				short[] sDrawImage16 = new short[nSmallWidth * nSmallHeight * onepixel];
				byte[] bDrawImage8 = new byte[nSmallWidth * nSmallHeight];

				// Colour elements are split into planes by position 0, 1 and 2, widened to short,
				// stretched separately, then interleaved again in the same order.
				if (bColor) {
					short[] sImageBlue = new short[cxImage * cyImage * nRepeat];
					short[] sImageGreen = new short[cxImage * cyImage * nRepeat];
					short[] sImageRed = new short[cxImage * cyImage * nRepeat];

					short[] sDrawBlue = new short[nSmallWidth * nSmallHeight];
					short[] sDrawGreen = new short[nSmallWidth * nSmallHeight];
					short[] sDrawRed = new short[nSmallWidth * nSmallHeight];

					for (i = 0; i < cxImage * cyImage * nRepeat; i++) {
						sImageRed[i] = (nDataBits == 16) ? substance16[i * 3] : substance8[i * 3];
						sImageGreen[i] = (nDataBits == 16) ? substance16[i * 3 + 1] : substance8[i * 3 + 1];
						sImageBlue[i] = (nDataBits == 16) ? substance16[i * 3 + 2] : substance8[i * 3 + 2];
					}
					ImageStrech(cxImage, cyImage * nRepeat, sImageBlue, nSmallWidth, nSmallHeight, ref sDrawBlue);
					ImageStrech(cxImage, cyImage * nRepeat, sImageGreen, nSmallWidth, nSmallHeight, ref sDrawGreen);
					ImageStrech(cxImage, cyImage * nRepeat, sImageRed, nSmallWidth, nSmallHeight, ref sDrawRed);

					for (i = 0; i < nSmallWidth * nSmallHeight; i++) {
						sDrawImage16[i * 3] = sDrawRed[i];
						sDrawImage16[i * 3 + 1] = sDrawGreen[i];
						sDrawImage16[i * 3 + 2] = sDrawBlue[i];
					}
				} else {
					if (nDataBits == 16) {
						ImageStrech(cxImage * onepixel, cyImage * nRepeat, substance16, nSmallWidth * onepixel, nSmallHeight, ref sDrawImage16);
					} else {
						ImageStrech(cxImage * onepixel, cyImage * nRepeat, substance8, nSmallWidth * onepixel, nSmallHeight, ref bDrawImage8);
					}
				}

				// Auto-enhance limits are taken only while the first lane is drawn, skipping a
				// 5-row border; later lanes reuse the stored limits.
				if (bAutoEnhance && m_bFirstLane) {
					if (bColor) {
						if (m_dColorType == 2) {
							// With RGB linked, one min and max is taken over all channels together
							// and written to all three entries; here i counts interleaved
							// elements, not pixels.
							if (m_formEnhance.IsRGBLinkChecked()) {
								int nMaxLink = 0;
								int nMinLink = 65535;
								for (j = 5; j < nSmallHeight - 5; j++) {
									for (i = 5; i < ((nSmallWidth - 5) * 3); i++) {
										nMinLink = Math.Min(nMinLink, sDrawImage16[j * nSmallWidth * 3 + i]);
										nMaxLink = Math.Max(nMaxLink, sDrawImage16[j * nSmallWidth * 3 + i]);
									}
								}
								for (i = 0; i < 3; i++) {
									m_nTDIMinRGBLut[i] = nMinLink;
									m_nTDIMaxRGBLut[i] = nMaxLink;
								}
							} else {
								// Without the link, only the channel selected in the enhance form
								// gets new limits; the other two keep their earlier values.
								int nrgb = m_formEnhance.GetRGB();
								int nMax = 0;
								int nMin = 65535;
								for (j = 5; j < nSmallHeight - 5; j++) {
									for (i = 5; i < nSmallWidth - 5; i++) {
										nMin = Math.Min(nMin, sDrawImage16[(j * nSmallWidth + i) * onepixel + nrgb]);
										nMax = Math.Max(nMax, sDrawImage16[(j * nSmallWidth + i) * onepixel + nrgb]);
									}
								}
								m_nTDIMinRGBLut[nrgb] = nMin;
								m_nTDIMaxRGBLut[nrgb] = nMax;
							}
						} else if (m_dColorType == 3) {
							if (m_formEnhance.IsRGBLinkChecked()) {
								int nMaxLink = 0;
								int nMinLink = 65535;
								for (j = 5; j < nSmallHeight - 5; j++) {
									for (i = 5; i < (nSmallWidth - 5) * 3; i++) {
										nMinLink = Math.Min(nMinLink, sDrawImage16[j * nSmallWidth * 3 + i]);
										nMaxLink = Math.Max(nMaxLink, sDrawImage16[j * nSmallWidth * 3 + i]);
									}
								}
								for (i = 0; i < 3; i++) {
									m_nTDIMinRGBLut[i] = nMinLink;
									m_nTDIMaxRGBLut[i] = nMaxLink;
								}
							} else {
								int nrgb = m_formEnhance.GetRGB();
								int nMax = 0;
								int nMin = 65535;
								for (j = 5; j < nSmallHeight - 5; j++) {
									for (i = 5; i < nSmallWidth - 5; i++) {
										// Type 3 reads channel 2-nrgb rather than nrgb, so the
										// element order is reversed from type 2 for the same
										// GetRGB selection.
										nMin = Math.Min(nMin, sDrawImage16[(j * nSmallWidth + i) * onepixel + (2 - nrgb)]);
										nMax = Math.Max(nMax, sDrawImage16[(j * nSmallWidth + i) * onepixel + (2 - nrgb)]);
									}
								}
								m_nTDIMinRGBLut[nrgb] = nMin;
								m_nTDIMaxRGBLut[nrgb] = nMax;
							}
						}
					} else {
						// Mono limits go into m_nTDIMaxLut and m_nTDIMinLut; r16Min and r16Max are
						// used in drawing only for mono.
						if (nDataBits == 16) {
							for (j = 5; j < nSmallHeight - 5; j++) {
								for (i = 5; i < nSmallWidth - 5; i++) {
									r16Min = Math.Min(r16Min, sDrawImage16[j * nSmallWidth + i]);
									r16Max = Math.Max(r16Max, sDrawImage16[j * nSmallWidth + i]);
								}
							}
						} else {
							for (j = 5; j < nSmallHeight - 5; j++) {
								for (i = 5; i < nSmallWidth - 5; i++) {
									r16Min = Math.Min(r16Min, bDrawImage8[j * nSmallWidth + i]);
									r16Max = Math.Max(r16Max, bDrawImage8[j * nSmallWidth + i]);
								}
							}
						}
						m_nTDIMaxLut = r16Max;
						m_nTDIMinLut = r16Min;
					}
				} else {
					if (!bColor) {
						r16Min = m_nTDIMinLut;
						r16Max = m_nTDIMaxLut;
					}
				}

				// A range of zero or less becomes 1 so the mono scaling never divides by zero.
				nRange = r16Max - r16Min;
				if (nRange <= 0)
					nRange = 1;

				int nScanLine8 = 0;
				int tempvalue = 0;
				for (j = 0; j < nSmallHeight; j++) {
					tempvalue = 0;
					// p points to this lane's slice of preview row j, e.g. lane 2 with a 256-pixel
					// lane width starts 2*768 = 1536 bytes into the row.
					p = (IntPtr)((long)bitmapData.Scan0 + nDrawStridePosition * j + nTDIImageLane * nDataIndexPosition);
					bSubstance = new byte[nDataIndexPosition];

					for (i = 0; i < nSmallWidth; i++) {
						if (bColor) {
							int nDataIndex = (j * nSmallWidth + i) * onepixel;
							// Each element is mapped linearly as (v-min)*255/(max-min), clamped to
							// 0..255, e.g. min 100, max 1100, v 600 gives 127. Format24bppRgb
							// stores blue, green, red, so type 3 writes element 0 as blue while
							// type 2 writes element 0 as red.
							if (m_dColorType == 3) {
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex] - m_nTDIMinRGBLut[2]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue] = (byte)b;
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex + 1] - m_nTDIMinRGBLut[1]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue + 1] = (byte)b;
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex + 2] - m_nTDIMinRGBLut[0]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue + 2] = (byte)b;
							} else if (m_dColorType == 2) {
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex] - m_nTDIMinRGBLut[0]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[0] - m_nTDIMinRGBLut[0]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue + 2] = (byte)b;
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex + 1] - m_nTDIMinRGBLut[1]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[1] - m_nTDIMinRGBLut[1]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue + 1] = (byte)b;
								b = (int)Math.Max(0, ((sDrawImage16[nDataIndex + 2] - m_nTDIMinRGBLut[2]) * 255.0d) / Math.Max(1, m_nTDIMaxRGBLut[2] - m_nTDIMinRGBLut[2]));
								if (b > 255) {
									b = 255;
								}
								bSubstance[tempvalue] = (byte)b;
							}
							tempvalue += 3;
						} else {
							if (nDataBits == 16) {
								// 16-bit mono is read as unsigned for scaling, so values above
								// 32767 stay high instead of turning negative.
								b = (int)Math.Max(0, (((ushort)sDrawImage16[j * nSmallWidth + i] - r16Min) * 255.0d) / nRange);
							} else {
								b = (int)Math.Max(0, ((bDrawImage8[j * nSmallWidth + i] - r16Min) * 255.0d) / nRange);
							}

							if (b > 255) {
								b = 255;
							}
							// Grey is written to all three bytes so mono shows as neutral in the
							// 24-bit preview.
							bSubstance[tempvalue] = (byte)b;
							bSubstance[tempvalue + 1] = (byte)b;
							bSubstance[tempvalue + 2] = (byte)b;
							nScanLine8++;
							tempvalue += 3;
						}
					}
					Marshal.Copy(bSubstance, 0, p, nDataIndexPosition);
				}
				// The preview is unlocked and shown after every lane, so the image fills in lane
				// by lane.
				m_bmpTDI.UnlockBits(bitmapData);
				picTDIImage.Image = m_bmpTDI;
				picTDIImage.Refresh();
				cmbImgKind.Enabled = true;
				btnImgSave.Enabled = true;
				chkZoom.Enabled = true;
			}
			return bRet;
		}


        //***** Button : Click *****
        private void button53_Click(object sender, EventArgs e) {
			// Ignored unless the stage is on; the speed text must be an integer or int.Parse
			// throws.
			if (!bStageON) {
				return;
			}
			SetYAxisSpeed(int.Parse(textBox40.Text));
        }


		//***** ComboBox : SelectedIndexChanged *****
		private void cmbDemo_SelectedIndexChanged(object sender, EventArgs e) {
			// Only demo index 1 enables the Y speed and area skip controls.
			if (cmbDemo.SelectedIndex == 1) {
				nUpDownYSpeed.Enabled = true;
				nUpDownAreaSkip.Enabled = true;
			} else {
				nUpDownYSpeed.Enabled = false;
				nUpDownAreaSkip.Enabled = false;
			}
		}


		//***** Button : Click *****
		private void btnAreaScan_Click(object sender, EventArgs e) {
			if (!bStageON) {
				return;
			}
			if (bStart) {
				if (checkBox2.Checked) {
					checkBox2.Checked = false;
				}
				if (checkBox11.Checked) {
					checkBox11.Checked = false;
				}
				if (chkRoll.Checked) {
					chkRoll.Checked = false;
				}
			}

			// The scan runs on the UI thread; controls that could start another run are disabled
			// until it returns.
			checkBox11.Enabled = false;
			checkBox2.Enabled = false;
			button89.Enabled = false;
			button90.Enabled = false;
			button91.Enabled = true;
			cmbDemo.Enabled = false;
			chkZoomSetting.Enabled = false;

			label1.Text = "TDI Image";
			label2.Text = "TDI Zoomed Image";
			toolStripStatusLabel1.Text = "Scanning...";
			// Sensor mode, trigger and Y speed are saved here and restored after AreaScan, whether
			// or not it finished.
			m_nDemoSensor = GetSensorMode();
			m_nDemoTrigger = GetTriggerSource();
			m_nDefYSpeed = GetYAxisSpeed();
			SetYAxisSpeed((int)nUpDownYSpeed.Value);

			// The maintenance log is opened before the scan and closed after it, wrapping every
			// frame line that AreaTilingImage writes.
			if (m_bMaintenance) {
				m_streamW = new StreamWriter("C:\\test.txt");
			}
			AreaScan();
			if (m_bMaintenance) {
				m_streamW.Close();
			}

			SetYAxisSpeed(m_nDefYSpeed);
			button89.Enabled = true;
			button90.Enabled = true;
			button91.Enabled = false;
			checkBox11.Enabled = true;
			checkBox2.Enabled = true;
			cmbDemo.Enabled = true;
			chkZoomSetting.Enabled = true;
			m_nRoiPos = 0;
			SetSensorMode(m_nDemoSensor);
			SetTriggerSource(m_nDemoTrigger);
		}


		//***** Button : Click *****
		private void btnZoomLine_Click(object sender, EventArgs e) {
			// The dialog opens on the current pen colour; only OK changes it and repaints the
			// preview.
			ColorDialog DefColor = new ColorDialog();
			DefColor.Color = m_penZoom.Color;
			DialogResult result = DefColor.ShowDialog();
			if (result == DialogResult.OK) {
				m_penZoom.Color = DefColor.Color;
				picTDIImage.Refresh();
			}
		}


		//***** NumericUpDown : ValueChanged *****
		private void nUpDownZoom_ValueChanged(object sender, EventArgs e) {
			// The pen width follows the numeric box and the preview is repainted.
			m_penZoom.Width = (int)nUpDownZoom.Value;
			picTDIImage.Refresh();
		}

		/// <summary>
		/// Replaces the grid with five default regions in picture-box coordinates: one at the
		/// centre, two in the first lane and two in the last, at a quarter and three quarters of
		/// the height. Each is 800 mosaic pixels square, scaled by dReso, e.g. 16384 mosaic pixels
		/// shown 512 wide give dReso 32 and a 25-pixel box. Does nothing when no preview image is
		/// shown.
		/// </summary>
		private void GetZoomDefaultAreaInfo() {
            if (picTDIImage.Image != null) {
				DataGridViewRowCollection ZoomArea = dataGridZoomArea.Rows;
				ZoomArea.Clear();
				double picGetWidth;
				double picGetHeight;
				GetPictureSize(picTDIImage, out picGetWidth, out picGetHeight);
				int nLaneNum = 8;
				// These are independent ifs, so the last checked one in this order wins; custom
				// text goes through int.Parse and throws if invalid.
				if (radioButton1.Checked) {
					nLaneNum = 2;
				}
				if (radioButton2.Checked) {
					nLaneNum = 4;
				}
				if (radioButton3.Checked) {
					nLaneNum = 6;
				}
				if (radioButton4.Checked) {
					nLaneNum = 8;
				}
				if (radioLaneNum.Checked) {
					nLaneNum = int.Parse(textLaneNum.Text);
				}
				double dLaneWidth = picGetWidth / nLaneNum;
				// dXstart and dYstart offset the centred image inside the picture box, so every
				// region is stored in box coordinates.
				double dXstart = picTDIImage.Width / 2.0d - picGetWidth / 2;
				double dYstart  = picTDIImage.Height / 2.0d - picGetHeight / 2;
				double dReso = m_nImageWidth / picGetWidth;
				int nRoiWidth = (int)(800.0d / dReso);
				int nRoiHeight = (int)(800.0d / dReso);
				// Region 1 is centred on lane nLaneNum/2, e.g. the fifth of 8 lanes, and
				// vertically on the box.
				int nRoiX = (int)(dXstart + nLaneNum / 2 * dLaneWidth + dLaneWidth / 2 - nRoiWidth / 2);
				int nRoiY = picTDIImage.Height / 2 - nRoiHeight / 2;
				int nRoiNo = 1;
				string[] ROIAreaArray = new string[5];
				ROIAreaArray[0] = nRoiNo.ToString();
				ROIAreaArray[1] = nRoiX.ToString();
				ROIAreaArray[2] = nRoiY.ToString();
				ROIAreaArray[3] = nRoiWidth.ToString();
				ROIAreaArray[4] = nRoiHeight.ToString();
				ZoomArea.Add(ROIAreaArray);
				nRoiX = (int)(dXstart + dLaneWidth / 2 - nRoiWidth / 2);
				nRoiY = (int)(dYstart + picGetHeight / 4);
				nRoiNo = 2;
				string[] ROIAssignArray = new string[5];
				ROIAssignArray[0] = nRoiNo.ToString();
				ROIAssignArray[1] = nRoiX.ToString();
				ROIAssignArray[2] = nRoiY.ToString();
				ROIAssignArray[3] = nRoiWidth.ToString();
				ROIAssignArray[4] = nRoiHeight.ToString();
				ZoomArea.Add(ROIAssignArray);
				nRoiX = (int)(dXstart + dLaneWidth / 2 - nRoiWidth / 2);
				nRoiY = (int)(dYstart + picGetHeight - picGetHeight / 4);
				nRoiNo = 3;
				string[] ROIAssignArray1 = new string[5];
				ROIAssignArray1[0] = nRoiNo.ToString();
				ROIAssignArray1[1] = nRoiX.ToString();
				ROIAssignArray1[2] = nRoiY.ToString();
				ROIAssignArray1[3] = nRoiWidth.ToString();
				ROIAssignArray1[4] = nRoiHeight.ToString();
				ZoomArea.Add(ROIAssignArray1);
				// Regions 4 and 5 are centred on the last lane: its centre is half a lane in from
				// the right edge.
				nRoiX = (int)(dXstart + picGetWidth - dLaneWidth / 2 + nRoiWidth / 2 - nRoiWidth);
				nRoiY = (int)(dYstart + picGetHeight / 4);
				nRoiNo = 4;
				string[] ROIAssignArray2 = new string[5];
				ROIAssignArray2[0] = nRoiNo.ToString();
				ROIAssignArray2[1] = nRoiX.ToString();
				ROIAssignArray2[2] = nRoiY.ToString();
				ROIAssignArray2[3] = nRoiWidth.ToString();
				ROIAssignArray2[4] = nRoiHeight.ToString();
				ZoomArea.Add(ROIAssignArray2);
				nRoiX = (int)(dXstart + picGetWidth - dLaneWidth / 2 + nRoiWidth / 2 - nRoiWidth);
				nRoiY = (int)(dYstart + picGetHeight - picGetHeight / 4);
				nRoiNo = 5;
				string[] ROIAssignArray3 = new string[5];
				ROIAssignArray3[0] = nRoiNo.ToString();
				ROIAssignArray3[1] = nRoiX.ToString();
				ROIAssignArray3[2] = nRoiY.ToString();
				ROIAssignArray3[3] = nRoiWidth.ToString();
				ROIAssignArray3[4] = nRoiHeight.ToString();
				ZoomArea.Add(ROIAssignArray3);
			}
        }

		/// <summary>
		/// Without a preview the box is forced off. Turning it on needs a selected grid row, since
		/// the first selected row is read; default regions are created first if the grid is empty.
		/// </summary>
		private void chkZoomSetting_CheckedChanged(object sender, EventArgs e) {
			if (picTDIImage.Image == null) {
				chkZoomSetting.Checked = false;
				m_bZoomSetting = false;
			} else {
				m_bZoomSetting = chkZoomSetting.Checked;
			}
			if (m_bZoomSetting) {
				dataGridZoomArea.Visible = true;
				if (dataGridZoomArea.RowCount == 0) {
					GetZoomDefaultAreaInfo();
				}
				m_nRoiX = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnX"].Value);
				m_nRoiY = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnY"].Value);
				m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnWidth"].Value);
				m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnHeight"].Value);

				label2.Text = "TDI Zoomed Image";
				m_formEnhance.SetCheckLeft(false);
				m_formEnhance.SetLeftRightStatus(false);
				ZoomForDemoSetting();
			} else {
				dataGridZoomArea.Visible = false;
				btnZoomDefault.Visible = false;
				// Leaving zoom mode disposes the zoomed image so pictureBox1 holds no bitmap.
				if (pictureBox1.Image != null) {
					pictureBox1.Image.Dispose();
					pictureBox1.Image = null;
					pictureBox1.Refresh();
				}
				label2.Text = "Live Image";
				m_formEnhance.SetLeftRightStatus(true);
			}
			this.Refresh();
		}

		private void btnZoomDefault_Click(object sender, System.EventArgs e) {
			GetZoomDefaultAreaInfo();
		}

		/// <summary>
		/// Converts the region in m_nRoi fields from picture-box coordinates to a mosaic offset and
		/// size, then draws the crop into pictureBox1 from the buffer chosen by m_nImageKind and
		/// chkShading.
		/// </summary>
		private unsafe void ZoomForDemoSetting() {
			this.Cursor = Cursors.WaitCursor;

			double picGetWidth;
			double picGetHeight;
			GetPictureSize(picTDIImage, out picGetWidth, out picGetHeight);
			double dXstart = picTDIImage.Width / 2.0d - picGetWidth / 2;
			double dYstart = picTDIImage.Height / 2.0d - picGetHeight / 2;
			double dReso = m_nImageWidth / picGetWidth;

			int nRoiWidth;
			// Region width in mosaic pixels is rounded up to a multiple of 4, e.g. 25 * 30.5 =
			// 762.5 truncates to 762 and becomes 764; height is only truncated.
			double dWidth = m_nRoiWidth * dReso;
			if (((int)dWidth % 4) != 0) {			// X-axis 4-pixel boundary
				nRoiWidth = ((int)(dWidth / 4) + 1) * 4;
			} else {
				nRoiWidth = (int)dWidth;
			}
			int nRoiHeight = (int)(m_nRoiHeight * dReso);
			long lOffset = 0;

			// Another button's click handler runs, and comboBox15 is set to index 3 with its
			// handler called directly, before the crop is made.
			button64_Click(null, null);
			comboBox15.SelectedIndex = 3;
			comboBox15_SelectedIndexChanged(null, null);

			picTDIImage.Refresh();
			// The offset is (row * m_nImageWidth + column) elements, times 3 for interleaved
			// colour kinds 1 and 3. If no scan has set a kind from 1 to 4, nothing is drawn.
			switch (m_nImageKind) {
				case 1:
					lOffset = ((long)((m_nRoiY - dYstart) * dReso) * m_nImageWidth + (long)((m_nRoiX - dXstart) * dReso)) * 3;
					if (chkShading.Checked) {
						CreateZoomImage(m_pShtCorrection, true, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					} else {
						CreateZoomImage(m_pShtImage, true, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					}
					break;
				case 2:
					lOffset = (long)((m_nRoiY - dYstart) * dReso) * m_nImageWidth + (long)((m_nRoiX - dXstart) * dReso);
					if (chkShading.Checked) {
						CreateZoomImage(m_pShtCorrection, false, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					} else {
						CreateZoomImage(m_pShtImage, false, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					}
					break;
				case 3:
					lOffset = ((long)((m_nRoiY - dYstart) * dReso) * m_nImageWidth + (long)((m_nRoiX - dXstart) * dReso)) * 3;
					if (chkShading.Checked) {
						CreateZoomImage(m_pByteCorrection, true, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					} else {
						CreateZoomImage(m_pByteImage, true, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					}
					break;
				case 4:
					lOffset = (long)((m_nRoiY - dYstart) * dReso) * m_nImageWidth + (long)((m_nRoiX - dXstart) * dReso);
					if (chkShading.Checked) {
						CreateZoomImage(m_pByteCorrection, false, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					} else {
						CreateZoomImage(m_pByteImage, false, lOffset, nRoiWidth, nRoiHeight, pictureBox1);
					}
					break;
			}
			// When points exist, their count is reset to zero and pictureBox1 is repainted.
			if (m_pointSpecify != null) {
				m_nSpecifyNum = 0;
				pictureBox1.Refresh();
			}
			this.Cursor = Cursors.Arrow;
		}

		private void dataGridZoomArea_SelectionChanged(object sender, System.EventArgs e) {
			// Both counts are checked so that clearing the grid does not read a missing row; every
			// new selection re-renders the zoom.
			if (dataGridZoomArea.RowCount != 0 && dataGridZoomArea.SelectedRows.Count > 0) {
				m_nRoiX = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnX"].Value);
				m_nRoiY = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnY"].Value);
				m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnWidth"].Value);
				m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.SelectedRows[0].Cells["ColumnHeight"].Value);
				ZoomForDemoSetting();
			}
		}

	}
}

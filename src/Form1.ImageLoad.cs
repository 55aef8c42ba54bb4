/*
 * Loads NDPI and VMU slide images through native slide calls into one moveable GlobalAlloc block
 * held in m_ipMemory, shows a one-eighth preview in picTDIImage, and can also write an 8-bit image
 * out as a new slide. btnImgLoad_Click frees the previous block and picks a loader by extension
 * and reported bit depth. It records the data layout in m_nImageKind, then resamples and converts
 * the data for CreateBitmap. Each loader queries the slide geometry, allocates the whole image,
 * and fetches it in strips of about 1 GiB whose request positions are centred on each strip. The
 * rows of each strip are flipped into place, and IsInBuffer checks every copy. The ImageStrech
 * overloads do nearest-neighbour resizing for managed arrays and raw pointers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;

namespace TDIDemo
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes an interleaved 8-bit image to a new slide file. CreateSlideA opens a handle from
		/// a marshalled SLIDEINFOA, CreatePlane adds one plane, AddStrip appends rows top to bottom
		/// in blocks under 1 GiB, and ClosePlane then CloseSlide finish the file. pByteImage must
		/// hold nWidth*nHeight*nChannel bytes, where nChannel is 3 when bCol is set and 1
		/// otherwise. Every failure shows the GetLastErrorMessageA text, closes the slide if it was
		/// opened, and returns without throwing.
		/// </summary>
		private unsafe void SaveAsVMUFmt(string sFileName, SLIDEINFOA info, bool bCol,
			int nWidth, int nHeight, byte* pByteImage)
		{
			int hSlide;

			IntPtr pNewInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(info.GetType()));   //構造体のメモリ領域を確保
			Marshal.StructureToPtr(info, pNewInfo, false);  //構造体のポインタを取得
			hSlide = CreateSlideA(sFileName, pNewInfo);
			// The unmanaged copy is freed as soon as CreateSlideA returns and before its result is
			// checked, so the block lives only for that one call.
			Marshal.FreeCoTaskMem(pNewInfo);

			// A handle of 0 means no slide was created, so nothing is open yet and there is
			// nothing to close.
			if (hSlide == 0)
			{
				MessageBox.Show(GetLastErrorMessageA());
				return;
			}
			int nPlane;
			// CreatePlane returns 0 on failure. The plane number it writes into nPlane is never
			// read again, because later calls pass only hSlide.
			if (CreatePlane(hSlide, &nPlane) == 0)
			{
				MessageBox.Show(GetLastErrorMessageA());
				CloseSlide(hSlide);
				return;
			}

			int nChannel = 1;
			if (bCol)
				nChannel = 3;

			int nBufSize = 1024 * 1024 * 1024;
			// Rows per strip, chosen so that one strip stays within the 1 GiB budget. Example:
			// nWidth 40000 in colour (3 channels) gives 1073741824 / 120000 = 8947 rows. With
			// nHeight 20000 that makes 2 full strips and a last strip of 2106 rows.
			int nStripHeight = nBufSize / (nWidth * nChannel);

			int nNoStrip = nHeight / nStripHeight;
			int nLastStripHeight = nHeight % nStripHeight;

			for (int nStripNo = 0; nStripNo < nNoStrip; nStripNo++)
			{
				// Byte offset of the strip start, computed in long because the product goes past
				// int range once the pixel data exceeds 2 GiB.
				long skip = (long)nStripNo*(long)nStripHeight*(long)nWidth*(long)nChannel;
				// The last argument is the row stride in bytes, where one row is nWidth pixels of
				// nChannel bytes each.
				if (AddStrip(hSlide, (IntPtr)(pByteImage + skip), nStripHeight, nWidth*nChannel) == 0)
				{
					MessageBox.Show(GetLastErrorMessageA());
					CloseSlide(hSlide);
					return;
				}
			}

			// The remaining rows go in one shorter strip. When nHeight is an exact multiple of
			// nStripHeight, this step is skipped.
			if (nLastStripHeight > 0)
			{
				long skip = (long)nNoStrip*(long)nStripHeight*(long)nWidth*(long)nChannel;
				if (AddStrip(hSlide, (IntPtr)(pByteImage + skip), nLastStripHeight, nWidth*nChannel) == 0)
				{
					MessageBox.Show(GetLastErrorMessageA());
					CloseSlide(hSlide);
					return;
				}
			}

			// The plane is closed before the slide. The early-return paths above call only
			// CloseSlide.
			ClosePlane(hSlide);
			CloseSlide(hSlide);
		}

		/// <summary>
		/// 画像表示先 PictureBox上の表示モードを切り替える
		/// </summary>
		private void cmbImgKind_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indices 0 to 3 map to Normal, StretchImage, CenterImage and Zoom. Any other index
			// leaves SizeMode unchanged, but the box is still refreshed.
			switch (cmbImgKind.SelectedIndex)
			{
			case 0:
				picTDIImage.SizeMode = PictureBoxSizeMode.Normal;
				break;
			case 1:
				picTDIImage.SizeMode = PictureBoxSizeMode.StretchImage;
				break;
			case 2:
				picTDIImage.SizeMode = PictureBoxSizeMode.CenterImage;
				break;
			case 3:
				picTDIImage.SizeMode = PictureBoxSizeMode.Zoom;
				break;
			}
			picTDIImage.Refresh();
		}

		/// <summary>
		/// Opens an NDPI or VMU file, loads it into the shared unmanaged buffer, builds a
		/// one-eighth-size preview in picTDIImage and enables the image controls; cancelling the
		/// dialog changes nothing. m_nImageKind records the layout that later code must assume: 1
		/// is 16-bit colour, 2 is 16-bit mono, 3 is 8-bit colour, and 4 is 8-bit mono. Every NDPI
		/// file is given kind 3 whatever channel count it reports.
		/// </summary>
		private unsafe void btnImgLoad_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openfileImg = new OpenFileDialog();
			openfileImg.Filter = "Image files (*.ndpi, *.vmu)|*.ndpi;*.vmu";
			if (openfileImg.ShowDialog() == DialogResult.OK)
			{
				FileInfo imginfo = new FileInfo(openfileImg.FileName);
				Cursor = Cursors.WaitCursor; // カーソルを砂時計にする
				toolStripStatusLabel1.Text = "Loading image...";
				// Refresh repaints the form so that the status text shows before the long blocking
				// load starts.
				Refresh();

				DateTime st_load = DateTime.Now;

				TimeInfoDlg.Height = m_nTimeDlgHeight;
				string sInfo = "Load Time = ";
				TimeInfoDlg.SetInfo(sInfo);

				// 前回の画像データ表示開放
				GlobalUnlock((IntPtr)m_pShtImage);
				// The previous image is unlocked and its block freed before the new load replaces
				// m_ipMemory with a fresh allocation. GlobalFree returns a null handle on success,
				// so m_ipMemory is left at zero when the release works.
				GlobalUnlock((IntPtr)m_pByteImage);
				m_ipMemory = GlobalFree(m_ipMemory);
				// Both pointers are cleared because each load sets only one of them, 16-bit or
				// 8-bit, and the other stays null.
				m_pShtImage = null;
				m_pByteImage = null;

				chkZoom.Checked = false;

				// 画像読み込み関数呼出し
				// m_pShtImage 16bit画像データ, m_pByteImage 8bit画像データ
				bool bCol;
				// The extension is compared in lower case, so .NDPI and .ndpi take the same path.
				switch (imginfo.Extension.ToLowerInvariant())
				{
					case ".ndpi":
					{
						LoadAsNDPiFmt(openfileImg.FileName, out bCol, out m_nImageWidth, out m_nImageHeight, ref m_pByteImage);
						m_nImageKind = 3;
						// NDPI images get no shading correction, so the shading controls are
						// switched off here.
						if (chkShading.Enabled)
						{
							chkShading.Enabled = false;
							radioMax.Enabled = false;
							radioAve.Enabled = false;
						}
						break;
					}
					case ".vmu":
					{
						// A reported bit depth of 36 or 12 selects the 16-bit loader and
						// m_pShtImage. Any other depth goes to the 8-bit loader and m_pByteImage.
						if (GetImageBitDepth(openfileImg.FileName) == 36 || GetImageBitDepth(openfileImg.FileName) == 12)
						{
							LoadAsVMUFmt(openfileImg.FileName, out bCol, out m_nImageWidth, out m_nImageHeight, ref m_pShtImage);
							if (bCol)
								m_nImageKind = 1;
							else
								m_nImageKind = 2;
							// The shading controls are enabled here when a 16-bit shading buffer
							// is already present. Otherwise they keep whatever state they had
							// before.
							if (m_pShtShading != (short*)IntPtr.Zero)
							{
								chkShading.Enabled = true;
								radioMax.Enabled = true;
								radioAve.Enabled = true;
							}
						}
						else
						{
							LoadAsVMUFmt(openfileImg.FileName, out bCol, out m_nImageWidth, out m_nImageHeight, ref m_pByteImage);
							if (bCol)
								m_nImageKind = 3;
							else
								m_nImageKind = 4;
							if (m_pByteShading != (byte*)IntPtr.Zero)
							{
								chkShading.Enabled = true;
								radioMax.Enabled = true;
								radioAve.Enabled = true;
							}
						}
						break;
					}
				}

				// The preview width is one eighth of the image width, rounded up to a multiple of
				// 8. Example: width 1000 gives 125, and 125 % 8 = 5, so it becomes (15 + 1) * 8 =
				// 128. The height is one eighth with no rounding, so 800 gives 100.
				int nLimitSizeX = m_nImageWidth/8;               // イメージ表示用 PictureBoxのサイズ
				if (nLimitSizeX%8 != 0)		               // 8で割り切れる数に切り上げ
					nLimitSizeX = (nLimitSizeX/8 + 1) * 8;
				int nLimitSizeY = m_nImageHeight/8;

				switch (m_nImageKind)
				{
					case 1:
					{
						short[] sAryImageR = new short[m_nImageWidth * m_nImageHeight];
						short[] sAryImageG = new short[m_nImageWidth * m_nImageHeight];
						short[] sAryImageB = new short[m_nImageWidth * m_nImageHeight];

						// RGB各シリーズも切出し
						for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++)
						{
							// Pixels are read as interleaved triples: index 0 goes to the R array,
							// index 1 to G and index 2 to B.
							sAryImageR[i] = m_pShtImage[i * 3];     // バイナリ配置は BGR BGR...なのでR→B
							sAryImageG[i] = m_pShtImage[i * 3 + 1];
							sAryImageB[i] = m_pShtImage[i * 3 + 2]; // R→B
						}

						// TDI用 PictureBoxにデータを振る
						short[] sAryR = new short[nLimitSizeX * nLimitSizeY];
						short[] sAryG = new short[nLimitSizeX * nLimitSizeY];
						short[] sAryB = new short[nLimitSizeX * nLimitSizeY];
						// Each plane is shrunk separately to the preview size by nearest-neighbour
						// sampling.
						ImageStrech(m_nImageWidth, m_nImageHeight, sAryImageR, nLimitSizeX, nLimitSizeY, ref sAryR);
						ImageStrech(m_nImageWidth, m_nImageHeight, sAryImageG, nLimitSizeX, nLimitSizeY, ref sAryG);
						ImageStrech(m_nImageWidth, m_nImageHeight, sAryImageB, nLimitSizeX, nLimitSizeY, ref sAryB);

						// TDI格納は R,G,Bブロック
						short[] sAryImage = new short[nLimitSizeX * nLimitSizeY * 3];
						// The planes are re-interleaved with the B array (source index 2) first
						// and the R array (source index 0) last, so the channel order is reversed
						// relative to the source before display.
						for (int i = 0; i < nLimitSizeX * nLimitSizeY; i++)
						{
							sAryImage[i * 3] = sAryB[i];
							sAryImage[i * 3 + 1] = sAryG[i];
							sAryImage[i * 3 + 2] = sAryR[i];
						}

						// TDIに作成イメージを表示
						byte[] bytAryImage = new byte[nLimitSizeX * nLimitSizeY * 3];
						// The interleaved buffer is passed as one plane nLimitSizeX*3 samples
						// wide, so the 16-to-8 conversion handles all three channels in a single
						// pass.
						Image16to8(sAryImage, nLimitSizeX*3, nLimitSizeY, ref bytAryImage);

						CreateBitmap(bytAryImage, nLimitSizeX, nLimitSizeY, picTDIImage);
						break;
					}
					case 2:
					{
						// TDI用 PictureBoxにデータを振る
						short* pShtAryImage = (short*)Marshal.AllocCoTaskMem(nLimitSizeX * nLimitSizeY * 2);
						// Mono 16-bit data is stretched straight from the unmanaged image into a
						// CoTaskMem buffer of nLimitSizeX*nLimitSizeY shorts, at 2 bytes each.
						ImageStrech(m_nImageWidth, m_nImageHeight, m_pShtImage, nLimitSizeX, nLimitSizeY, ref pShtAryImage);

						// TDIに作成イメージを表示
						byte* pBytImage = (byte*)Marshal.AllocCoTaskMem(nLimitSizeX * nLimitSizeY);
						Image16to8(pShtAryImage, nLimitSizeX, nLimitSizeY, ref pBytImage);

						// TDIは R,G,B完全一致のImageとして表示
						byte[] bytAryImage = new byte[nLimitSizeX * nLimitSizeY * 3];
						// Each 8-bit grey value is copied into all three bytes of its pixel, so
						// CreateBitmap receives three equal channels. j steps by 3, and j / 3 is
						// the source column.
						for (int i = 0; i < nLimitSizeY; i++)
						{
							for (int j = 0; j < nLimitSizeX * 3; j += 3)
							{
								bytAryImage[i * nLimitSizeX * 3 + j] = pBytImage[i * nLimitSizeX + j / 3];
								bytAryImage[i * nLimitSizeX * 3 + j + 1] = pBytImage[i * nLimitSizeX + j / 3];
								bytAryImage[i * nLimitSizeX * 3 + j + 2] = pBytImage[i * nLimitSizeX + j / 3];
							}
						}
						CreateBitmap(bytAryImage, nLimitSizeX, nLimitSizeY, picTDIImage);
						// Both temporary unmanaged buffers are released after CreateBitmap has
						// consumed the managed byte copy.
						Marshal.FreeCoTaskMem((IntPtr)pShtAryImage);
						Marshal.FreeCoTaskMem((IntPtr)pBytImage);
						break;
					}
					case 3:
					{
						// 8bitカラーイメージは前さばきでR,G,Bのブロック形式に変換
						byte[] bytAryImageR = new byte[m_nImageWidth * m_nImageHeight];
						// 8-bit colour follows the same split, stretch and reversed re-interleave
						// path as kind 1. The bytes are already display values, so no 16-to-8
						// conversion is needed.
						byte[] bytAryImageG = new byte[m_nImageWidth * m_nImageHeight];
						byte[] bytAryImageB = new byte[m_nImageWidth * m_nImageHeight];

						// RGB各シリーズも切出し
						for (int i = 0; i < m_nImageWidth * m_nImageHeight; i++)
						{
							// The offset is widened to long before the pointer addition, so the
							// address is not computed in int arithmetic.
							long skip = (long)i*3;
							bytAryImageR[i] = *(m_pByteImage + skip);     // バイナリ配置は BGR BGR...なのでR→B
							bytAryImageG[i] = *(m_pByteImage + skip + 1);
							bytAryImageB[i] = *(m_pByteImage + skip + 2); // R→B
						}

						// TDI用 PictureBoxにデータを振る
						byte[] bytAryR = new byte[nLimitSizeX * nLimitSizeY];
						byte[] bytAryG = new byte[nLimitSizeX * nLimitSizeY];
						byte[] bytAryB = new byte[nLimitSizeX * nLimitSizeY];
						ImageStrech(m_nImageWidth, m_nImageHeight, bytAryImageR, nLimitSizeX, nLimitSizeY, ref bytAryR);
						ImageStrech(m_nImageWidth, m_nImageHeight, bytAryImageG, nLimitSizeX, nLimitSizeY, ref bytAryG);
						ImageStrech(m_nImageWidth, m_nImageHeight, bytAryImageB, nLimitSizeX, nLimitSizeY, ref bytAryB);

						// TDI格納は R,G,Bブロック
						byte[] bytAryImage = new byte[nLimitSizeX * nLimitSizeY * 3];
						for (int i = 0; i < nLimitSizeX * nLimitSizeY; i++)
						{
							bytAryImage[i * 3] = bytAryB[i];
							bytAryImage[i * 3 + 1] = bytAryG[i];
							bytAryImage[i * 3 + 2] = bytAryR[i];
						}

						// TDIに作成イメージを表示
						CreateBitmap(bytAryImage, nLimitSizeX, nLimitSizeY, picTDIImage);
						break;
					}
					case 4:
					{
						// TDI用 PictureBoxにデータを振る
						byte* pBytAryImage = (byte*)Marshal.AllocCoTaskMem(nLimitSizeX * nLimitSizeY);
						// The mono 8-bit image is sampled directly from m_pByteImage into one
						// CoTaskMem buffer, which is freed once the bitmap is built.
						ImageStrech(m_nImageWidth, m_nImageHeight, m_pByteImage, nLimitSizeX, nLimitSizeY, ref pBytAryImage);

						// TDIは R,G,B完全一致のImageとして表示
						byte[] bytAryImage = new byte[nLimitSizeX * nLimitSizeY * 3];
						for (int i = 0; i < nLimitSizeY; i++)
						{
							for (int j = 0; j < nLimitSizeX * 3; j += 3)
							{
								bytAryImage[i * nLimitSizeX * 3 + j] = pBytAryImage[i * nLimitSizeX + j / 3];
								bytAryImage[i * nLimitSizeX * 3 + j + 1] = pBytAryImage[i * nLimitSizeX + j / 3];
								bytAryImage[i * nLimitSizeX * 3 + j + 2] = pBytAryImage[i * nLimitSizeX + j / 3];
							}
						}
						CreateBitmap(bytAryImage, nLimitSizeX, nLimitSizeY, picTDIImage);
						Marshal.FreeCoTaskMem((IntPtr)pBytAryImage);
						break;
					}
				}
				// The image-dependent controls become usable once a load has run through this
				// handler.
				cmbImgKind.Enabled = true;
				btnImgClear.Enabled = true;
				btnImgFlip.Enabled = true;
				btnImgSave.Enabled = true;
				chkZoom.Enabled = true;

				// 画像Load完了したら、左チェックをはずす
				m_formEnhance.SetCheckLeft(false);

				DateTime end_load = DateTime.Now;
				// The load time is shown as the hours, minutes and seconds of the span. Whole days
				// are not part of lt.Hours.
				TimeSpan lt = end_load.Subtract(st_load);
				TimeInfoDlg.Height = m_nTimeDlgHeight;
				sInfo = "Load Time = " + lt.Hours.ToString("00") + ":"
					+ lt.Minutes.ToString("00") + ":"
					+ lt.Seconds.ToString("00");
				TimeInfoDlg.SetInfo(sInfo);
				// The window title shows the program file version followed by the full path of the
				// loaded file.
				sInfo = "TDI Scan ver." + m_fileVersionInfo.FileVersion + "  " + openfileImg.FileName;
				Text = sInfo;
				toolStripStatusLabel1.Text = "Ready";
				Refresh();
				Cursor = Cursors.Arrow; // カーソルを矢印にする
			}
		}

		//********************** 自社フォーマットデータのLoad, Save ************************
		/// <summary>
		/// NDPIFormat対応
		/// </summary>
		/// <param name="sFileName">処理対象ファイル名</param>
		/// <param name="bCol">カラー画像 = true</param>
		/// <param name="nWidth">画像幅</param>
		/// <param name="nHeight">画像高さ</param>
		/// <param name="pByteImage">8bit用 NEWポインタ</param>
		private unsafe void LoadAsNDPiFmt(string sFileName, out bool bCol,
										  out int nWidth, out int nHeight, ref byte* pByteImage)
		{
			// Reads an NDPI slide as 8-bit interleaved pixels into a new GlobalAlloc block. The
			// block's handle goes to m_ipMemory and its locked pointer is returned through
			// pByteImage, and btnImgLoad_Click unlocks and frees it on the next load. GetMap
			// supplies the slide centre x, y, GetSourcePixelSize the pixel size, and
			// GetImageHeight the physical height used to step ypos. The outputs start at zero and
			// false, so an early failure returns those values.
			nWidth = 0;
			nHeight = 0;
			bCol = false;
			int nSize, x, y, nSrcLensNo, nResolutionNo;
			int nSrcSizeX, nSrcSizeY;
			// GetMap is passed a null buffer and is used here for the centre x, y and the lens and
			// resolution numbers. A return of 0 is treated as failure.
			if (GetMap(sFileName, &x, &y, &nSrcLensNo, &nResolutionNo,
					   new IntPtr(0), &nSize, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}

			if (GetSourcePixelSize(sFileName, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			nWidth = nSrcSizeX;
			nHeight = nSrcSizeY;
			int nBitDepth = GetImageBitDepth(sFileName);
			int nChannels = GetNoChannels(sFileName);
			if (nChannels == 3)
				bCol = true;
			// The buffer is always sized for three bytes per pixel, whatever channel count is
			// reported.
			long lSize = (long)nSrcSizeX * (long)nSrcSizeY * 3;
			m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lSize);
			// The block is allocated as moveable, so it must be locked to get a usable address.
			// The lock stays held after this method returns.
			pByteImage = (byte*)GlobalLock(m_ipMemory);

			int nBufSize = 1024 * 1024 * 1024;
			// Strip height in rows for a 1 GiB strip of 3-byte pixels. The full strips and the
			// remaining rows are fetched separately below.
			int nStripHeight = nBufSize / (nSrcSizeX * 3);
			int nNoStrip = nSrcSizeY / nStripHeight;
			int nLastStripHeight = nSrcSizeY % nStripHeight;
			int nPhysicalHeight = GetImageHeight(sFileName);
			if (nPhysicalHeight == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			// ratio is the number of physical units per image row, found by integer division.
			// Example: a physical height of 400000 over 20000 rows gives 20.
			int ratio = nPhysicalHeight / nSrcSizeY;
			int nTransSizeX = nSrcSizeX;
			int nTransSizeY = nStripHeight;
			nSize = 0;	// = 0 --> Requests the number of bytes required.
			// ypos starts at the top edge of the physical range, half its height before the centre
			// y. xpos sits one ratio step before the centre x.
			int ypos = y - nPhysicalHeight / 2;
			int xpos = x - ratio;
			for (int i = 0; i < nNoStrip; i++)
			{
				// ypos moves by half a strip's physical height before the request and again after
				// it, so each request is centred on its own strip. Example: 8947 rows at ratio 20
				// move it by 89470 each time, or 178940 per strip.
				ypos += nTransSizeY * ratio / 2;
				// SetCameraResolution is given the strip size in pixels before every fetch, and it
				// is set again for the shorter last strip.
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				// This is a two-call pattern: the null-buffer call yields nSize, then a block of
				// that size is allocated and the same request is repeated to fill it.
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
												 &nSrcLensNo, &nResolutionNo, IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName), &nSrcLensNo, &nResolutionNo,
					ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}

				// The native data is copied into a managed array so that rows can be copied out by
				// index with Marshal.Copy.
				byte[] bTemp = new byte[nSize];
				Marshal.Copy(ipImgTemp, bTemp, 0, nSize);

				// 2014.10.02 ImageCut for NEW Software 他のSoftでは進行方向で中央に画像の指定がある
				// 逆向きに耐えられない場合は TM付き形式に変更するしかない
				for (int j = 0; j < nTransSizeY; j++)
				{
					// Row j of the fetched strip is written to row nTransSizeY - j - 1, which
					// flips each strip vertically. Strip i starts at i * nSize bytes, the byte
					// count that the fetch returned.
					long lDest = (long)(nTransSizeY - j - 1) * nTransSizeX * 3 + i * (long)nSize;
					// Every row copy is checked against lSize first. A row that would fall outside
					// the block stops the load with a message, and rows already copied stay in
					// place.
					if (!IsInBuffer(lDest, (long)nTransSizeX * 3, lSize))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(bTemp, j * nTransSizeX * 3,
								 (IntPtr)(pByteImage + lDest), nTransSizeX * 3);
				}

				Marshal.FreeCoTaskMem(ipImgTemp);
				ypos += nTransSizeY * ratio / 2;
			}
			// The remaining rows are fetched the same way, with nTransSizeY set to the shorter
			// height.
			if (nLastStripHeight > 0)
			{
				nTransSizeY = nLastStripHeight;

				ypos += nTransSizeY * ratio / 2;
				// skip is taken from nSize before it is reset, so it equals the byte size of the
				// last full strip times the strip count. With no full strips it is 0, because
				// nSize was set to 0 above.
				long skip = (long)nNoStrip * (long)nSize;
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName), &nSrcLensNo, &nResolutionNo,
					IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName), &nSrcLensNo, &nResolutionNo,
					ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				byte[] bTemp = new byte[nSize];
				Marshal.Copy(ipImgTemp, bTemp, 0, nSize);
				for (int i = 0; i < nTransSizeY; i++)
				{
					long lDest = (long)(nTransSizeY - i - 1) * nTransSizeX * 3 + skip;
					if (!IsInBuffer(lDest, (long)nTransSizeX * 3, lSize))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(bTemp, i * nTransSizeX * 3, (IntPtr)(pByteImage + lDest), nTransSizeX * 3);
				}
				Marshal.FreeCoTaskMem(ipImgTemp);
			}
			// 画像をWindows Bitmap形式に置換
			if (bCol)
			{
				// For colour images, bytes 0 and 2 of every pixel are swapped: the data is split
				// into three planes, then written back in reverse order. Example: a pixel stored
				// as 10, 20, 30 becomes 30, 20, 10.
				long lBufSize = (long)nWidth * (long)nHeight;
				IntPtr ipTempR = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lBufSize);
				IntPtr ipTempG = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lBufSize);
				IntPtr ipTempB = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lBufSize);
				byte* pBytTempR = (byte*)GlobalLock(ipTempR);
				byte* pBytTempG = (byte*)GlobalLock(ipTempG);
				byte* pBytTempB = (byte*)GlobalLock(ipTempB);

				for (int i = 0; i < nWidth * nHeight; i++)
				{
					long skip = i * 3L;
					*(pBytTempB + i) = *(pByteImage + skip);     // BGR順で分離
					*(pBytTempG + i) = *(pByteImage + skip + 1);
					*(pBytTempR + i) = *(pByteImage + skip + 2);
				}

				// 格納は RGB RGB 順
				for (int i = 0; i < nWidth * nHeight; i++)
				{
					long skip = i * 3L;
					*(pByteImage + skip) = *(pBytTempR + i);     // B→Rに変換
					*(pByteImage + skip + 1) = *(pBytTempG + i);
					*(pByteImage + skip + 2) = *(pBytTempB + i);
				}
				// The temporary planes are unlocked and freed here, while the image block stays
				// locked for the caller.
				GlobalUnlock((IntPtr)pBytTempR);
				GlobalUnlock((IntPtr)pBytTempG);
				GlobalUnlock((IntPtr)pBytTempB);

				GlobalFree(ipTempR);
				GlobalFree(ipTempG);
				GlobalFree(ipTempB);
			}
		}
		/// <summary>
		/// VMUFormatサポート
		/// </summary>
		/// <param name="sFileName">処理対象ファイル名</param>
		/// <param name="bCol">カラー画像 = true</param>
		/// <param name="nWidth">画像幅</param>
		/// <param name="nHeight">画像高さ</param>
		/// <param name="pShtImage">16bit用 NEWポインタ</param>
		private unsafe void LoadAsVMUFmt(string sFileName, out bool bCol,
										 out int nWidth, out int nHeight, ref short* pShtImage)
		{
			// This is the 16-bit form of the VMU loader. It uses the same geometry queries,
			// centred strip fetches and per-strip row flip as LoadAsNDPiFmt, but the block holds
			// nChannelSize shorts per pixel and no channel swap is made. Offsets into pShtImage
			// are counted in shorts, while nSize and lSize are counted in bytes, which is why
			// those two are halved.
			nWidth = 0;
			nHeight = 0;
			bCol = false;
			int nSize, x, y, nSrcLensNo, nResolutionNo;
			int nSrcSizeX, nSrcSizeY;
			if (GetMap(sFileName, &x, &y, &nSrcLensNo, &nResolutionNo,
				new IntPtr(0), &nSize, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}

			if (GetSourcePixelSize(sFileName, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			nWidth = nSrcSizeX;
			nHeight = nSrcSizeY;
			int nBitDepth = GetImageBitDepth(sFileName);
			int nChannelSize = GetNoChannels(sFileName); // 画像1画素あたりのチャンネル数を入手 2013.09.20
			if (nChannelSize == 3)
				bCol = true;

			// The byte size is two bytes per sample times the channel count. lSize / 2 is the
			// sample count used for the bounds checks.
			long lSize = (long)nSrcSizeX * (long)nSrcSizeY * nChannelSize * 2;
			m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lSize);
			pShtImage = (short*)GlobalLock(m_ipMemory);

			int nBufSize = 1024 * 1024 * 1024;
			// The divisor is samples per row, not bytes, so a 16-bit strip can reach about twice
			// the 1 GiB figure in bytes.
			int nStripHeight = nBufSize / (nSrcSizeX * nChannelSize);	// 1回に獲得する上限のライン数
			int nNoStrip = nSrcSizeY / nStripHeight;
			int nLastStripHeight = nSrcSizeY % nStripHeight;
			int nPhysicalHeight = GetImageHeight(sFileName);    // Get Total motion range of the slide 2014.09.27
			if (nPhysicalHeight == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			int ratio = nPhysicalHeight / nSrcSizeY;	// Ratio motion in one line / acquired line size

			int nTransSizeX = nSrcSizeX;
			int nTransSizeY = nStripHeight;
			nSize = 0;	// = 0 --> Requests the number of bytes required.
			int ypos = y - nPhysicalHeight / 2;
			// Before the first strip, ypos is advanced by a further 20 * ratio beyond the NDPI
			// loader's starting point.
			ypos += 20 * ratio;
			int xpos = x - ratio;
			for (int i = 0; i < nNoStrip; i++)
			{
				ypos += nTransSizeY * ratio / 2;
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
												 &nSrcLensNo, &nResolutionNo, IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
												 &nSrcLensNo, &nResolutionNo, ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}

				// 2014.10.02 ImageCut for NEW Software 他のSoftでは進行方向で中央に画像の指定がある
				// 逆向きに耐えられない場合は TM付き形式に変更するしかない
				short[] shtTemp = new short[nSize / 2];
				// The fetched bytes are viewed as nSize / 2 shorts, because Marshal.Copy counts in
				// elements, not bytes.
				Marshal.Copy(ipImgTemp, shtTemp, 0, nSize / 2);
				for (int j = 0; j < nTransSizeY; j++)
				{
					// The destination is counted in shorts: the flipped row offset plus i * nSize
					// / 2, which is the sample count of one fetched strip.
					long lDest = (long)(nTransSizeY - j - 1) * nTransSizeX * nChannelSize + i * (long)nSize / 2;
					if (!IsInBuffer(lDest, (long)nTransSizeX * nChannelSize, lSize / 2))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(shtTemp, j * nTransSizeX * nChannelSize,
								(IntPtr)(pShtImage + lDest), nTransSizeX * nChannelSize);
				}
				Marshal.FreeCoTaskMem(ipImgTemp);
				ypos += nTransSizeY * ratio / 2;
			}
			if (nLastStripHeight > 0)
			{
				nTransSizeY = nLastStripHeight;

				ypos += nTransSizeY * ratio / 2;
				// skip is in shorts and comes from the byte size of the last full strip. It is 0
				// when there are no full strips, because nSize was set to 0 earlier.
				long skip = (long)nNoStrip * (long)nSize / 2;
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
												 &nSrcLensNo, &nResolutionNo, IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
												 &nSrcLensNo, &nResolutionNo, ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				short[] shtTemp = new short[nSize / 2];
				Marshal.Copy(ipImgTemp, shtTemp, 0, nSize / 2);
				for (int i = 0; i < nTransSizeY; i++)
				{
					long lDest = (long)(nTransSizeY - i - 1) * nTransSizeX * nChannelSize + skip;
					if (!IsInBuffer(lDest, (long)nTransSizeX * nChannelSize, lSize / 2))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(shtTemp, i * nTransSizeX * nChannelSize, 
								(IntPtr)(pShtImage + lDest), nTransSizeX * nChannelSize);
				}
				Marshal.FreeCoTaskMem(ipImgTemp);
			}
		}
		/// <summary>
		/// VMUFormatサポート
		/// </summary>
		/// <param name="sFileName">処理対象ファイル名</param>
		/// <param name="bCol">カラー画像 = TRUE</param>
		/// <param name="nWidth">画像幅</param>
		/// <param name="nHeight">画像高さ</param>
		/// <param name="pByteImage">8bit用 NEWポインタ</param>
		private unsafe void LoadAsVMUFmt(string sFileName, out bool bCol, 
										out int nWidth, out int nHeight, ref byte* pByteImage)
		{
			// This is the 8-bit form of the VMU loader. It uses the same strip fetch and per-strip
			// row flip as the 16-bit form, but with one byte per sample, so nSize and lSize are
			// used directly as offsets. The channel order is left as fetched.
			nWidth = 0;
			nHeight = 0;
			bCol = false;
			int nSize, x, y, nSrcLensNo, nResolutionNo;
			int nSrcSizeX, nSrcSizeY;
			if (GetMap(sFileName, &x, &y, &nSrcLensNo, &nResolutionNo,
				new IntPtr(0), &nSize, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			if (GetSourcePixelSize(sFileName, &nSrcSizeX, &nSrcSizeY) == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			nWidth = nSrcSizeX;
			nHeight = nSrcSizeY;
			int nBitDepth = GetImageBitDepth(sFileName);
			int nChannelSize = GetNoChannels(sFileName); // 画像1画素あたりのチャンネル数を入手 2013.09.20
			if (nChannelSize == 3)
				bCol = true;

			// Math.Max keeps the allocation size and the strip divisor non-zero if the channel
			// count comes back as 0 or less.
			long lSize = (long)nSrcSizeX * (long)nSrcSizeY * Math.Max(nChannelSize, 1);
			m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lSize);
			pByteImage = (byte*)GlobalLock(m_ipMemory);

			int nBufSize = 1024 * 1024 * 1024;  // この領域で割り当てできない格納空間は,更にLoopして割り当てする
			int nStripHeight = nBufSize / (nSrcSizeX * Math.Max(nChannelSize, 1));          // 1回に獲得する上限のライン数
			int nNoStrip = nSrcSizeY / nStripHeight;            // Loopする回数
			int nLastStripHeight = nSrcSizeY % nStripHeight;        // 後回しするライン数
			int nPhysicalHeight = GetImageHeight(sFileName);    // Get Total motion range of the slide
			if (nPhysicalHeight == 0)
			{
				MessageBox.Show(GetLastErrorMessage());
				return;
			}
			int ratio = nPhysicalHeight / nSrcSizeY;    // Ratio motion in one line / acquired line size

			int nTransSizeX = nSrcSizeX;
			int nTransSizeY = nStripHeight;
			nSize = 0;  // = 0 --> Requests the number of bytes required.
			int ypos = y - nPhysicalHeight / 2;

			ypos += 20 * ratio;
			int xpos = x - ratio;
			for (int i = 0; i < nNoStrip; i++)
			{
				ypos += nTransSizeY * ratio / 2;
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
					&nSrcLensNo, &nResolutionNo, IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
					&nSrcLensNo, &nResolutionNo, ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}

				// 2014.10.02 ImageCut for NEW Software 他のSoftでは進行方向で中央に画像の指定がある
				// 逆向きに耐えられない場合は TM付き形式に変更するしかない
				byte[] bTemp = new byte[nSize];
				Marshal.Copy(ipImgTemp, bTemp, 0, nSize);
				for (int j = 0; j < nTransSizeY; j++)
				{
					long lDest = (long)(nTransSizeY - j - 1) * nTransSizeX * nChannelSize + i * (long)nSize;
					if (!IsInBuffer(lDest, (long)nTransSizeX * nChannelSize, lSize))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(bTemp, j * nTransSizeX * nChannelSize,
								 (IntPtr)(pByteImage + lDest), nTransSizeX * nChannelSize);
				}

				Marshal.FreeCoTaskMem(ipImgTemp);
				ypos += nTransSizeY * ratio / 2;
			}
			if (nLastStripHeight > 0)
			{
				nTransSizeY = nLastStripHeight;

				ypos += nTransSizeY * ratio / 2;
				long skip = (long)nNoStrip * (long)nSize;
				if (SetCameraResolution(nTransSizeX, nTransSizeY) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				nSize = 0;
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
					&nSrcLensNo, &nResolutionNo, IntPtr.Zero, &nSize) == 0)
				{
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				IntPtr ipImgTemp = Marshal.AllocCoTaskMem(nSize);
				if (GetImageDataInSourceBitDepth(sFileName, xpos, ypos, 0, GetSourceLens(sFileName),
					&nSrcLensNo, &nResolutionNo, ipImgTemp, &nSize) == 0)
				{
					Marshal.FreeCoTaskMem(ipImgTemp);
					MessageBox.Show(GetLastErrorMessage());
					return;
				}
				byte[] bTemp = new byte[nSize];
				Marshal.Copy(ipImgTemp, bTemp, 0, nSize);
				for (int i = 0; i < nTransSizeY; i++)
				{
					long lDest = (long)(nTransSizeY-i-1)*nTransSizeX*nChannelSize + skip;
					if (!IsInBuffer(lDest, (long)nTransSizeX*nChannelSize, lSize))
					{
						Marshal.FreeCoTaskMem(ipImgTemp);
						MessageBox.Show("Image data size does not match the image dimensions.");
						return;
					}
					Marshal.Copy(bTemp, i*nTransSizeX*nChannelSize,
								(IntPtr)(pByteImage + lDest), nTransSizeX*nChannelSize);
				}
				Marshal.FreeCoTaskMem(ipImgTemp);
			}
		}

		private void LoadAsTIFFFmt(string sFileName)
		{
		}

		/// <summary>
		/// 転送先の範囲が確保済み領域に収まるか判定
		/// </summary>
		private static bool IsInBuffer(long lOffset, long lCount, long lBufSize)
		{
			// Checks that lCount units starting at lOffset lie inside a buffer of lBufSize units.
			// Comparing against lBufSize - lCount avoids computing lOffset + lCount. Example: with
			// size 100 and count 30, offsets 0 to 70 are accepted and 71 is rejected. A zero count
			// is accepted at any offset from 0 to 100.
			return lOffset >= 0 && lCount >= 0 && lOffset <= lBufSize - lCount;
		}

		/// <summary>
		/// 画像の拡大縮小、配置の塗り方 1 Pixel
		/// </summary>
		/// <param name="nSrcSizeX">元画像X幅</param>
		/// <param name="nSrcSizeY">元画像Y幅</param>
		/// <param name="sArySrc">元画像格納 16bit</param>
		/// <param name="nDestSizeX">予定縮小画像X幅</param>
		/// <param name="nDestSizeY">予定縮小画像Y幅</param>
		/// <param name="sAryDest">予定縮小画像格納 16bit</param>
		private void ImageStrech(int nSrcSizeX, int nSrcSizeY, short[] sArySrc,
								int nDestSizeX, int nDestSizeY, ref short[] sAryDest)
		{
			// Nearest-neighbour resample of one plane: destination pixel (x, y) takes source row
			// y*nSrcSizeY/nDestSizeY and column x*nSrcSizeX/nDestSizeX, both rounded down.
			// Example: going from 1000x800 to 128x100, destination (10, 5) reads row 40, column
			// 78, index 40078. With equal sizes the plane is copied straight across. sAryDest must
			// already hold nDestSizeX*nDestSizeY elements, because it is written in place and not
			// reallocated.
			if (nSrcSizeX != nDestSizeX || nSrcSizeY != nDestSizeY)
			{
				for (int y = 0; y < nDestSizeY; y++)
				{
					for (int x = 0; x < nDestSizeX; x++)
					{
						long iIndx1 = (long)y * (long)nDestSizeX + x;
						// The expression evaluates left to right, so y*nSrcSizeY is divided by
						// nDestSizeY before being multiplied by the width. The division therefore
						// truncates to a whole row.
						long iIndx2 = (long)y * (long)nSrcSizeY / (long)nDestSizeY * (long)nSrcSizeX + x * (long)nSrcSizeX / (long)nDestSizeX;
						sAryDest[iIndx1] = sArySrc[iIndx2];
					}
				}
			}
			else
			{
				// 同一解像度時には, そのままImage転送をする
				for (int y = 0; y < nDestSizeY; y++)
					for (int x = 0; x < nDestSizeX; x++)
						sAryDest[y * nDestSizeX + x] = sArySrc[y * nSrcSizeX + x];
			}
		}
		/// <summary>
		/// Byte-array form of the overload above, with the same index mapping and size requirement.
		/// </summary>
		private void ImageStrech(int nSrcSizeX, int nSrcSizeY, byte[] bytArySrc,
								int nDestSizeX, int nDestSizeY, ref byte[] bytAryDest)
		{
			if (nSrcSizeX != nDestSizeX || nSrcSizeY != nDestSizeY)
			{
				for (int y = 0; y < nDestSizeY; y++)
				{
					for (int x = 0; x < nDestSizeX; x++)
					{
						long iIndx1 = (long)y * (long)nDestSizeX + x;
						long iIndx2 = (long)y * (long)nSrcSizeY / (long)nDestSizeY * (long)nSrcSizeX + x * (long)nSrcSizeX / (long)nDestSizeX;
						bytAryDest[iIndx1] = bytArySrc[iIndx2];
					}
				}
			}
			else
			{
				for (int y = 0; y < nDestSizeY; y++)
					for (int x = 0; x < nDestSizeX; x++)
						bytAryDest[y * nDestSizeX + x] = bytArySrc[y * nSrcSizeX + x];
			}
		}
		/// <summary>
		/// Pointer form for 16-bit data, with no bounds checking on either buffer. The destination
		/// must hold nDestSizeX*nDestSizeY shorts and the source nSrcSizeX*nSrcSizeY.
		/// </summary>
		private unsafe void ImageStrech(int nSrcSizeX, int nSrcSizeY, short* pShtArySrc,
										int nDestSizeX, int nDestSizeY, ref short* pShtAryDest)
		{
			if (nSrcSizeX != nDestSizeX || nSrcSizeY != nDestSizeY)
			{
				for (int y = 0; y < nDestSizeY; y++)
				{
					for (int x = 0; x < nDestSizeX; x++)
					{
						long iIndx1 = (long)y * (long)nDestSizeX + x;
						long iIndx2 = (long)y * (long)nSrcSizeY / (long)nDestSizeY * (long)nSrcSizeX + x * (long)nSrcSizeX / (long)nDestSizeX;
						*(pShtAryDest + iIndx1) = *(pShtArySrc + iIndx2);
					}
				}
			}
			else
			{
				for (int y = 0; y < nDestSizeY; y++)
					for (int x = 0; x < nDestSizeX; x++)
						pShtAryDest[y * nDestSizeX + x] = pShtArySrc[y * nSrcSizeX + x];
			}
		}
		/// <summary>
		/// Pointer form for 8-bit data, with the same mapping and size requirements as the 16-bit
		/// pointer form.
		/// </summary>
		private unsafe void ImageStrech(int nSrcSizeX, int nSrcSizeY, byte* pBytArySrc,
										int nDestSizeX, int nDestSizeY, ref byte* pBytAryDest)
		{
			if (nSrcSizeX != nDestSizeX || nSrcSizeY != nDestSizeY)
			{
				for (int y = 0; y < nDestSizeY; y++)
				{
					for (int x = 0; x < nDestSizeX; x++)
					{
						long iIndx1 = (long)y * (long)nDestSizeX + x;
						long iIndx2 = (long)y * (long)nSrcSizeY / (long)nDestSizeY * (long)nSrcSizeX + x * (long)nSrcSizeX / (long)nDestSizeX;
						*(pBytAryDest + iIndx1) = *(pBytArySrc + iIndx2);
					}
				}
			}
			else
			{
				for (int y = 0; y < nDestSizeY; y++)
					for (int x = 0; x < nDestSizeX; x++)
						pBytAryDest[y * nDestSizeX + x] = pBytArySrc[y * nSrcSizeX + x];
			}
		}
		// nSrcSizeX, nSrcSizeYは, 本Softで保有の値.
		private void ImageStrech(bool bCol, int nSrcSizeX, int nSrcSizeY, short[] sArySrc, 
								int nDestSizeX, int nDestSizeY, ref short[] sAryDest)
		{
			// Colour path for interleaved 16-bit data: the data is split into three planes, each
			// plane is resampled with the one-plane overload, and the results are re-interleaved
			// in the order they were read. Unlike the kind 1 preview, no channels are swapped.
			// sAryDest must hold nDestSizeX*nDestSizeY*3 shorts. Mono data goes straight to the
			// one-plane overload.
			if (bCol)
			{
				// 色成分 R,G,Bに分離する
				short[] sAryImageR = new short[nSrcSizeX * nSrcSizeY];
				short[] sAryImageG = new short[nSrcSizeX * nSrcSizeY];
				short[] sAryImageB = new short[nSrcSizeX * nSrcSizeY];
				for (int i = 0; i < nSrcSizeX * nSrcSizeY; i++)
				{
					sAryImageR[i] = sArySrc[i * 3];     // VMUはB,G,R順番のデータ
					sAryImageG[i] = sArySrc[i * 3 + 1];
					sAryImageB[i] = sArySrc[i * 3 + 2];
				}
				short[] sAryR = new short[nDestSizeX * nDestSizeY];
				short[] sAryG = new short[nDestSizeX * nDestSizeY];
				short[] sAryB = new short[nDestSizeX * nDestSizeY];
				ImageStrech(nSrcSizeX, nSrcSizeY, sAryImageR, nDestSizeX, nDestSizeY, ref sAryR);
				ImageStrech(nSrcSizeX, nSrcSizeY, sAryImageG, nDestSizeX, nDestSizeY, ref sAryG);
				ImageStrech(nSrcSizeX, nSrcSizeY, sAryImageB, nDestSizeX, nDestSizeY, ref sAryB);

				for (int i = 0; i < nDestSizeX * nDestSizeY; i++)
				{
					sAryDest[i * 3] = sAryR[i];
					sAryDest[i * 3 + 1] = sAryG[i];
					sAryDest[i * 3 + 2] = sAryB[i];
				}
			}
			else
				ImageStrech(nSrcSizeX, nSrcSizeY, sArySrc, nDestSizeX, nDestSizeY, ref sAryDest);
		}
	}
}

/*
 * Measures a pixel size and a line rate from camera images, and picks a best line rate from a
 * results table, all inside Form1's event handlers. For calibration, one frame is captured into
 * pictureBox1 and the user clicks two points; the scale size divided by the clicked distance in
 * image pixels gives the pixel size, which is also copied to textPixelSize3. For speed, several
 * frames are captured into picture boxes stacked inside picTDIImage and the user clicks the object
 * on each. The vertical travel per exposure or frame interval, together with that pixel size,
 * gives a speed and a line rate that is clamped into numericUpDown6. Click positions are shared
 * through m_pointSpecify/m_nSpecifyNum and m_pointObj/m_nSpecifyObjNum, which the paint handlers
 * read to draw markers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using TIFFLIB;
using System.Management;

namespace TDIDemo
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles clicks only inside the drawn image area and only while m_bSpecify is set. The
		/// first click of a pair stores point 0, and the second stores point 1 and enables the
		/// pixel-size controls. A further click starts a new pair. Points stay in control
		/// coordinates; CalcPixelSize converts them to image pixels.
		/// </summary>
		void pictureBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		// specify two position on images to calculate a pixel size
		{
			if (pictureBox1.Image == null) return;

			// calculate the actual image region of the pictureBox1
			// the PictureBoxSizeMode property is Zoom.
			int w, h;
			GetPictureSize(pictureBox1, out w, out h);
			// In Zoom mode the image is centred, so each bound is the control centre plus or minus
			// half the drawn size. Example: a box 400 wide with the image drawn 300 wide gives
			// left 50 and right 350.
			int nPicTop = pictureBox1.Height / 2 - h / 2;
			int nPicLeft = pictureBox1.Width / 2 - w / 2;
			int nPicBottom = pictureBox1.Height / 2 + h / 2;
			int nPicRight = pictureBox1.Width / 2 + w / 2;

			if (e.X < nPicLeft || nPicRight < e.X) return;
			if (e.Y < nPicTop || nPicBottom < e.Y) return;

			if (m_bSpecify) {
				// A completed pair (count 2) is reset to 0 here, so the same click falls through
				// and starts the next pair.
				if (m_nSpecifyNum == 2) {
					m_nSpecifyNum = 0;
				}
				if (m_nSpecifyNum == 0) {
					// A fresh array also discards the old second point, so the paint code never
					// shows a stale endpoint.
					m_pointSpecify = new System.Drawing.Point[2];
					m_pointSpecify[0].X = e.X;
					m_pointSpecify[0].Y = e.Y;
					m_nSpecifyNum = 1;
				} else if (m_nSpecifyNum == 1) {
					m_pointSpecify[1].X = e.X;
					m_pointSpecify[1].Y = e.Y;
					m_nSpecifyNum = 2;
					btnPixelSize.Enabled = true;
					textPixelSize.Enabled = true;
					toolStripStatusLabel1.Text = "Ready";
				}
				pictureBox1.Refresh();
			}
		}

		/// <summary>
		/// While the first point is fixed (count 1), the second point follows the cursor, which
		/// gives a live line until the second click. It also drives dragging of the vertical line
		/// when live view and chkVLine are on.
		/// </summary>
		void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bFormLoading) return;

			this.Cursor = Cursors.Arrow;
			if (m_bSpecify && m_nSpecifyNum == 1) {
				// specify two positions on the image to calculate a pixel size
				m_pointSpecify[1].X = e.X;
				m_pointSpecify[1].Y = e.Y;
			}
			if (checkBox2.Checked) {
				// The cursor turns to VSplit when it is within 5 pixels of the line's X, strictly
				// between the line's two end Y values.
				if (chkVLine.Checked) {
					// caliculate a sensor size in the vertical direction
					// using VLine movement
					if (
						m_pointVLine[0].X - 5 < e.X && 
						e.X < m_pointVLine[0].X + 5 && 
						m_pointVLine[0].Y < e.Y && 
						e.Y < m_pointVLine[1].Y)
						this.Cursor = Cursors.VSplit;
					// m_bVLine is set by MouseDown on the line and cleared by MouseUp. While it is
					// set, both ends take e.X, so the line stays vertical as it is dragged.
					if (m_bVLine) {
						m_pointVLine[0].X = e.X;
						m_pointVLine[1].X = e.X;
					}
				}
			}
			// Repaints on every move so that the rubber-band point and the line overlay follow the
			// cursor.
			pictureBox1.Refresh();
		}

		void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Uses the same 5-pixel hit band as MouseMove; a press inside it starts a drag of the
			// vertical line.
			if (
				m_pointVLine[0].X - 5 < e.X && 
				e.X < m_pointVLine[0].X + 5 && 
				m_pointVLine[0].Y < e.Y && 
				e.Y < m_pointVLine[1].Y) {
				m_bVLine = true;
			}
		}

		void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bVLine = false;
		}

		// color setting for line profile
		void btnColor_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the current profile colour, and the pen changes only when the
			// user confirms with OK.
			ColorDialog cDialog = new ColorDialog();
			cDialog.Color = m_penProfile.Color;
			DialogResult result = cDialog.ShowDialog();
			if (result == DialogResult.OK) {
				m_penProfile.Color = cDialog.Color;
			}
		}

		void HistogramDelegateMethod()
		{
			// The green and blue panels are repainted only for colour images, where they are
			// shown.
			picHistogram.Refresh();
			if (bColor) {
				picHistogramG.Refresh();
				picHistogramB.Refresh();
			}
		}

		void chkHistogram_CheckedChanged(object sender, System.EventArgs e)
		{
			// Showing the histograms also requires live view (checkBox2). Unchecking hides all
			// three panels whatever the colour mode.
			if (chkHistogram.Checked) {
				if (checkBox2.Checked) {
					picHistogram.Visible = true;
					if (bColor) {
						picHistogramG.Visible = true;
						picHistogramB.Visible = true;
					}
				}
			} else {
				picHistogram.Visible = false;
				picHistogramG.Visible = false;
				picHistogramB.Visible = false;
			}
		}

		/// <summary>
		/// Draws the axes, then counts pixel values into one bin per horizontal pixel of the plot
		/// (Width - 20 bins). It uses the red buffer for colour images and the 16-bit or 8-bit grey
		/// buffer otherwise, and returns without bars when that buffer is null. Bar heights are
		/// scaled to a rounded maximum count.
		/// </summary>
		void picHistogram_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (checkBox2.Checked && chkHistogram.Checked) {
				// draw frame
				Pen pen = new Pen(Color.White);
				Point[] points = {
					new Point(5, 20),
					new Point(5, picHistogram.Height - 10), 
					new Point(picHistogram.Width - 10, picHistogram.Height - 10)
				};
				e.Graphics.DrawLines(pen, points);
				// histogram
				int[] nData = new int[picHistogram.Width - 20];
				for (int i = 0; i < picHistogram.Width - 20; i++) {
					nData[i] = 0;
				}
				// Values per bin; the +1 keeps the top camera value inside the array. Example:
				// m_nCameraMaxVal 65535 with 256 bins gives 65535/256 + 1 = 256, so 65535 lands in
				// bin 255.
				int nRatio = m_nCameraMaxVal / (picHistogram.Width - 20) + 1;
				if (bColor) {
					if (imgBufR != null) {
						for (int i = 0; i < imgBufR.Length; i++) {
							int nDataTmp = imgBufR[i] / nRatio;
							nData[nDataTmp]++;
						}
					} else {
						return;
					}
				} else {
					if (nDataBits == 16) {
						if (imgBufBW != null) {
							for (int i = 0; i < imgBufBW.Length; i++) {
								// The cast to ushort makes 16-bit values stored in a short above
								// 32767 count as large positive values instead of negative ones.
								int nDataTmp = (ushort)imgBufBW[i] / nRatio;
								nData[nDataTmp]++;
							}
						} else {
							return;
						}
					} else {
						if (imgBufBW8 != null) {
							for (int i = 0; i < imgBufBW8.Length; i++) {
								int nDataTmp = imgBufBW8[i] / nRatio;
								nData[nDataTmp]++;
							}
						} else {
							return;
						}
					}
				}
				int nMax = nData[0];
				for (int i = 0; i < picHistogram.Width - 20; i++) {
					if (nMax < nData[i]) nMax = nData[i];
				}
				// Rounds the axis maximum: a count that is not a multiple of 500 is raised to the
				// next multiple of 1000. Example: 1234 becomes 1234 + 1000 - 234 = 2000, while
				// 1500 stays 1500.
				if (nMax % 500 != 0)
					nMax = nMax + 1000 - nMax % 1000;
				// draw histogram
				for (int i = 0; i < picHistogram.Width - 20; i++) {
					float x1 = 5 + i;
					// The bar top lies above the baseline (Height - 10) by the count's share of
					// the plot height (Height - 30). Example: Height 130, nMax 2000 and a count of
					// 500 give 120 - 25 = 95.
					float y1 = picHistogram.Height - 10 - (float)(picHistogram.Height - 30) / (float)nMax * nData[i];
					PointF point1 = new PointF(x1, y1);
					y1 = picHistogram.Height - 10;
					PointF point2 = new PointF(x1, y1);
					// Red bars stand for the red channel of a colour image, and yellow bars for a
					// monochrome image.
					if (bColor) {
						Pen pen2 = new Pen(Color.Red);
						e.Graphics.DrawLine(pen2, point1, point2);
						pen2.Dispose();
					} else {
						Pen pen2 = new Pen(Color.Yellow);
						e.Graphics.DrawLine(pen2, point1, point2);
						pen2.Dispose();
					}
				}
				// show the max count
				System.Drawing.Font fontMax = new System.Drawing.Font("Arial", 10f);
				System.Drawing.SolidBrush brushMax = new System.Drawing.SolidBrush(System.Drawing.Color.White);
				// The rounded maximum is written at the top-left, so the vertical scale can be
				// read.
				e.Graphics.DrawString(nMax.ToString(), fontMax, brushMax, 2, 5);
			}
		}

		/// <summary>
		/// Green-channel counterpart of picHistogram_Paint, using imgBufG with the same binning,
		/// rounding and layout. It draws nothing when the image is monochrome.
		/// </summary>
		void picHistogramG_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!bColor) return;
			if (checkBox2.Checked && chkHistogram.Checked) {
				// draw frame
				Pen pen = new Pen(Color.White);
				Point[] points = {
					new Point(5, 20), 
					new Point(5, picHistogramG.Height - 10), 
					new Point(picHistogramG.Width - 10, picHistogramG.Height - 10)
				};
				e.Graphics.DrawLines(pen, points);
				// histogram
				int[] nData = new int[picHistogram.Width - 20];
				// Same bin width rule as the red panel, based on this panel's width.
				int nRatio = m_nCameraMaxVal / (picHistogramG.Width - 20) + 1;
				if (imgBufG != null) {
					for (int i = 0; i < imgBufG.Length; i++) {
						int nDataTmp = imgBufG[i] / nRatio;
						nData[nDataTmp]++;
					}
				}

				int nMax = nData[0];
				for (int i = 0; i < picHistogramG.Width - 20; i++) {
					if (nMax < nData[i]) nMax = nData[i];
				}
				if (nMax % 500 != 0)
					nMax = nMax + 1000 - nMax % 1000;
				// draw histogram
				for (int i = 0; i < picHistogramG.Width - 20; i++) {
					float x1 = 5 + i;
					float y1 = picHistogramG.Height - 10 - (float)(picHistogramG.Height - 30) / (float)nMax * nData[i];
					PointF point1 = new PointF(x1, y1);
					y1 = picHistogramG.Height - 10;
					PointF point2 = new PointF(x1, y1);
					Pen penData = new Pen(Color.Green);
					e.Graphics.DrawLine(penData, point1, point2);
					penData.Dispose();
				}
				// show the max count
				System.Drawing.Font fontMax = new System.Drawing.Font("Arial", 10f);
				System.Drawing.SolidBrush brushMax = new System.Drawing.SolidBrush(System.Drawing.Color.White);
				e.Graphics.DrawString(nMax.ToString(), fontMax, brushMax, 2, 5);
			}
		}

		/// <summary>
		/// Blue-channel counterpart of picHistogram_Paint, using imgBufB and drawing in blue, again
		/// only for colour images.
		/// </summary>
		void picHistogramB_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!bColor) return;
			if (checkBox2.Checked && chkHistogram.Checked) {
				// draw frame
				Pen pen = new Pen(Color.White);
				Point[] points = {
					new Point(5, 20), 
					new Point(5, picHistogramB.Height - 10), 
					new Point(picHistogramB.Width - 10, picHistogramB.Height - 10)
				};
				e.Graphics.DrawLines(pen, points);
				// histogram
				int[] nData = new int[picHistogramB.Width - 20];
				int nRatio = m_nCameraMaxVal / (picHistogramB.Width - 20) + 1;
				if (imgBufB != null) {
					for (int i = 0; i < imgBufB.Length; i++) {
						int nDataTmp = imgBufB[i] / nRatio;
						nData[nDataTmp]++;
					}
				}
				int nMax = nData[0];
				for (int i = 0; i < picHistogram.Width - 20; i++) {
					if (nMax < nData[i]) nMax = nData[i];
				}
				if (nMax % 500 != 0)
					nMax = nMax + 1000 - nMax % 1000;
				// draw histogram
				for (int i = 0; i < picHistogramB.Width - 20; i++) {
					float x1 = 5 + i;
					float y1 = picHistogramB.Height - 10 - (float)(picHistogramB.Height - 30) / (float)nMax * nData[i];
					PointF point1 = new PointF(x1, y1);
					y1 = picHistogramB.Height - 10;
					PointF point2 = new PointF(x1, y1);
					Pen penData = new Pen(Color.Blue);
					e.Graphics.DrawLine(penData, point1, point2);
					penData.Dispose();
				}
				// show the max count
				System.Drawing.Font fontMax = new System.Drawing.Font("Arial", 10f);
				System.Drawing.SolidBrush brushMax = new System.Drawing.SolidBrush(System.Drawing.Color.White);
				e.Graphics.DrawString(nMax.ToString(), fontMax, brushMax, 2, 5);
			}
		}

		/// <summary>
		/// Resets m_dColorType to 0, then reads the camera's colour-type property through a pointer
		/// to a local. The field is updated only when the read succeeds, and the return value tells
		/// the caller whether it did.
		/// </summary>
		bool GetColorType()
		{
			m_dColorType = 0.0;
			bool bGet = false;
			unsafe {
				double dVal;
				bGet = dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_COLORTYPE, &dVal);
				if (bGet) m_dColorType = dVal;
			}
			return bGet;
		}

		/// <summary>
		/// Clamps the reported rate into numericUpDown6's range before assigning it, because a
		/// NumericUpDown throws when Value is set outside Minimum..Maximum.
		/// </summary>
		void lineRate_lineRateEvent(object sender, System.EventArgs e, int nValue)
		{
			// set line rate
			if (numericUpDown6.Minimum > (decimal)nValue) {
				numericUpDown6.Value = numericUpDown6.Minimum;
			} else if (numericUpDown6.Maximum < (decimal)nValue) {
				numericUpDown6.Value = numericUpDown6.Maximum;
			} else {
				numericUpDown6.Value = (decimal)nValue;
			}
		}

		void btnImgForSpeed_Click(object sender, System.EventArgs e)
		{
			// The current sensor mode and trigger source are saved before switching to area mode
			// with the internal trigger for the capture. They are restored afterwards, so later
			// scans keep the user's settings.
			int nSensorMode = GetSensorMode();
			int nTriggerType = GetTriggerSource();
			// internal clock
			SetSensorMode((int)DCAM_SENSORMODE.AREA);
			// internal trigger
			SetTriggerSource((int)DCAM_TRIGGERSOURCE.INTERNAL);
			AcquireImageForSpeed((int)nUpDownRepeat.Value);

			label1.Text = "Right Image";
			textSpeed.Enabled = true;
			textLineRate.Enabled = true;
			btnSpeed.Enabled = false;
			// Turns on object marking; btnSpeed stays disabled until picBox_MouseClick finds every
			// point set.
			m_bSpecifyObj = true;
			SetTriggerSource(nTriggerType);
			SetSensorMode(nSensorMode);
			toolStripStatusLabel1.Text = "Specify the object position on all images.";
		}

		/// <summary>
		/// Does nothing while bStart is set. It builds nRepeat picture boxes stacked vertically,
		/// each picTDIImage.Height / nRepeat tall. Example: a height of 600 with 3 repeats gives
		/// boxes at Y 0, 200 and 400.
		/// </summary>
		void AcquireImageForSpeed(int nRepeat)
		{
			if (bStart) return;
			// create Picturebox
			picTDIImage.Controls.Clear();
			cs_dcam_getdatasize();
			for (int i = 0; i < nRepeat; i++) {
				System.Windows.Forms.PictureBox picBox = new System.Windows.Forms.PictureBox();
				picBox.Width = picTDIImage.Width;
				picBox.Height = picTDIImage.Height / nRepeat;
				Point holdPoint = new Point(0, i * picBox.Height);
				picBox.Location = holdPoint;
				picBox.BorderStyle = BorderStyle.Fixed3D;
				picBox.SizeMode = PictureBoxSizeMode.Zoom;
				picTDIImage.Controls.Add(picBox);
				// Child index i matches frame i in the image list, and the click and paint
				// handlers use GetChildIndex to find their point slot.
				picTDIImage.Controls.SetChildIndex(picBox, i);
			}
			// get 16bit image of 1 frame
			if (bColor) {
				// The list starts empty, so the loop below relies on the Sequential call to add
				// one frame per repeat.
				m_listImage = new List<short[]>();
				// set 1 repeat
				Sequential(nRepeat, 1, false, false, true, true, false);
				for (int i = 0; i < nRepeat; i++) {
					CreateBitmap(m_listImage[i], true, cxImage, cyImage, (PictureBox)picTDIImage.Controls[i]);
					((PictureBox)picTDIImage.Controls[i]).MouseClick += new MouseEventHandler(picBox_MouseClick);
					((PictureBox)picTDIImage.Controls[i]).Paint += new PaintEventHandler(picBox_Paint);
				}
			} else {
				if (nDataBits == 16) {
					m_listImage = new List<short[]>();
					Sequential(nRepeat, 1, false, false, true, true, false);
					for (int i = 0; i < nRepeat; i++) {
						CreateBitmap(m_listImage[i], false, cxImage, cyImage, (PictureBox)picTDIImage.Controls[i]);
						((PictureBox)picTDIImage.Controls[i]).MouseClick += new MouseEventHandler(picBox_MouseClick);
						((PictureBox)picTDIImage.Controls[i]).Paint += new PaintEventHandler(picBox_Paint);
					}
				} else {
					m_listImage8 = new List<byte[]>();
					// set 1 repeat
					Sequential(nRepeat, 1, false, false, true, true, false);
					for (int i = 0; i < nRepeat; i++) {
						CreateBitmap(m_listImage8[i], false, cxImage, cyImage, (PictureBox)picTDIImage.Controls[i]);
						((PictureBox)picTDIImage.Controls[i]).MouseClick += new MouseEventHandler(picBox_MouseClick);
						((PictureBox)picTDIImage.Controls[i]).Paint += new PaintEventHandler(picBox_Paint);
					}
				}
			}
			// A single image needs two clicks on the same frame; with several images there is one
			// click per frame. A new array sets every point to (0,0), which IsEmpty treats as
			// unset.
			if (nRepeat == 1) {
				m_pointObj = new System.Drawing.Point[2];
				m_bOneImage = true;
			} else {
				m_pointObj = new System.Drawing.Point[nRepeat];
				m_bOneImage = false;
			}
			btnImgClear.Enabled = true;
		}

		void nUpDownExp_ValueChanged(object sender, System.EventArgs e)
		{
			if (m_bFormLoading) return;
			// The control value is divided by 1000 before it is sent to the camera; the frame rate
			// is then re-checked against the new exposure. This is skipped while the form loads.
			dfExposureTime = (double)nUpDownExp.Value / 1000f;
			dcam_setexposuretime(hDCAM, dfExposureTime);
			CheckFrameRate();
		}

		/// <summary>
		/// While m_bSpecifyObj is set and the click is inside the drawn image, the click records an
		/// object position. In one-image mode clicks alternate between two points as in
		/// calibration. Otherwise a click on box i overwrites point i.
		/// </summary>
		void picBox_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bSpecifyObj) {
				// specify center of object to calculate a line rate
				PictureBox pictureBox = (PictureBox)sender;
				int i = picTDIImage.Controls.GetChildIndex(pictureBox);

				if (pictureBox.Image == null) return;

				int w, h;
				GetPictureSize(pictureBox, out w, out h);
				int nPicTop = pictureBox.Height / 2 - h / 2;
				int nPicLeft = pictureBox.Width / 2 - w / 2;
				int nPicBottom = pictureBox.Height / 2 + h / 2;
				int nPicRight = pictureBox.Width / 2 + w / 2;

				if (e.X < nPicLeft || nPicRight < e.X) return;
				if (e.Y < nPicTop || nPicBottom < e.Y) return;

				if (m_bOneImage) {
					if (m_nSpecifyObjNum == 2) {
						m_nSpecifyObjNum = 0;
					}
					if (m_nSpecifyObjNum == 0) {
						m_pointObj = new System.Drawing.Point[2];
						m_pointObj[0].X = e.X;
						m_pointObj[0].Y = e.Y;
						m_nSpecifyObjNum = 1;
					} else if (m_nSpecifyObjNum == 1) {
						m_pointObj[1].X = e.X;
						m_pointObj[1].Y = e.Y;
						m_nSpecifyObjNum = 2;
					}
				} else {
					m_pointObj[i].X = e.X;
					m_pointObj[i].Y = e.Y;
				}
				// A point at exactly (0,0) counts as unset, because Point.IsEmpty is true when
				// both coordinates are zero.
				bool bReady = true;
				for (int j = 0; j < m_pointObj.Length; j++) {
					if (m_pointObj[j].IsEmpty) {
						bReady = false;
						break;
					}
				}
				if (bReady) {
					btnSpeed.Enabled = true;
					toolStripStatusLabel1.Text = "Ready";
				}

				pictureBox.Refresh();
			}
		}

		/// <summary>
		/// Draws a 10-pixel yellow cross at each recorded object point. In one-image mode this is
		/// the first m_nSpecifyObjNum points; otherwise only the point belonging to this box.
		/// </summary>
		void picBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_bSpecifyObj) {
				if (m_bOneImage) {
					for (int i = 0; i < m_nSpecifyObjNum; i++) {
						Pen pen = new Pen(Color.Yellow);
						e.Graphics.DrawLine(pen, 
							m_pointObj[i].X - 5, m_pointObj[i].Y, 
							m_pointObj[i].X + 5, m_pointObj[i].Y);
						e.Graphics.DrawLine(pen, 
							m_pointObj[i].X, m_pointObj[i].Y - 5, 
							m_pointObj[i].X, m_pointObj[i].Y + 5);
					}
				} else {
					PictureBox picBox = ((PictureBox)sender);
					int i = picTDIImage.Controls.GetChildIndex(picBox);
					if (m_pointObj[i].IsEmpty) return;
					Pen pen = new Pen(Color.Yellow);
					e.Graphics.DrawLine(pen, 
						m_pointObj[i].X - 5, m_pointObj[i].Y, 
						m_pointObj[i].X + 5, m_pointObj[i].Y);
					e.Graphics.DrawLine(pen, 
						m_pointObj[i].X, m_pointObj[i].Y - 5, 
						m_pointObj[i].X, m_pointObj[i].Y + 5);
				}
			}
		}

		void btnSpeed_Click(object sender, System.EventArgs e)
		{
			// The pixel size comes from textPixelSize3, which the calibration and optics handlers
			// both fill.
			if (textPixelSize3.Text == "") {
				MessageBox.Show("Input a pixel size");
				return;
			}
			double dPixelSize;
			if (!double.TryParse(textPixelSize3.Text, out dPixelSize)) {
				MessageBox.Show("Input a numerical value to the pixel size.");
				return;
			}
			double dSpeed;
			int nLineRate;
			CalcLineRate(dPixelSize, out dSpeed, out nLineRate);
			textSpeed.Text = dSpeed.ToString();
			// set line rate
			if (numericUpDown6.Minimum > (decimal)nLineRate) {
				numericUpDown6.Value = numericUpDown6.Minimum;
			} else if (numericUpDown6.Maximum < (decimal)nLineRate) {
				numericUpDown6.Value = numericUpDown6.Maximum;
			} else {
				numericUpDown6.Value = (decimal)nLineRate;
			}
			textLineRate.Text = numericUpDown6.Value.ToString();
			textCurRate.Text = numericUpDown6.Value.ToString();
		}

		/// <summary>
		/// Both outputs stay zero when any check fails.
		/// </summary>
		void CalcLineRate(double dPixelSize, out double dSpeed, out int nLineRate)
		{
			dSpeed = 0f;
			nLineRate = 0;

			if (m_pointObj == null) {
				MessageBox.Show("Acquire images for calculating speed.");
				return;
			}
			if (dPixelSize == 0) {
				MessageBox.Show("Set a pixel size.");
				return;
			}
			unsafe {
				double dExp;
				// exposure time of one image
				if (m_bOneImage) {
					// One image uses the exposure time; several images use the frame interval
					// between them. Both times are scaled by 1000 before use.
					GetExposureValue(&dExp);
					dExp *= 1000;
				} else {
					// time interval of moving images in s-scan
					this.GetFrameInterval(&dExp);
					dExp *= 1000;
				}

				for (int i = 0; i < m_pointObj.Length; i++) {
					if (m_pointObj[i].IsEmpty) {
						MessageBox.Show("Specify object positions on all images.");
						return;
					}
				}

				// calculate the actural image region of the pictureBox
				// the PictureBoxSizeMode property is Zoom.
				double w, h;
				// All stacked boxes have the same size, so the drawn height of the first box
				// converts clicks on every box.
				GetPictureSize((PictureBox)picTDIImage.Controls[0], out w, out h);

				// For each consecutive pair, the vertical click distance is converted to image
				// rows by cyImage / h, then to distance by the pixel size, then divided by the
				// time. Example: cyImage 2048, h 512 and Y values 100 and 150 give 200 rows; with
				// a pixel size of 0.5 and dExp 10 this adds 10.
				for (int i = 1; i < m_pointObj.Length; i++) {
					double dObjMove = (double)cyImage * 
						(double)Math.Abs(m_pointObj[i].Y - m_pointObj[i - 1].Y) / h;
					dSpeed = dSpeed + dObjMove * dPixelSize / dExp;
				}
				// Averages over the Length - 1 pairs; in one-image mode that is the single pair.
				dSpeed = dSpeed / (m_pointObj.Length - 1);
				// The line rate is the speed divided by the pixel size, times 1000, truncated.
				// Example: 10 * 1000 / 0.5 = 20000.
				nLineRate = (int)(dSpeed * 1000 / dPixelSize);
			}
		}

		void bestRateNoPeri_ImgRate(object sender, System.EventArgs e, int nPlusMinus, int nRange, int nRepeat, int nSkip)
		{
			AcquireImageForBestRate(nPlusMinus, nRange, nRepeat, nSkip);
		}

		/// <summary>
		/// Turns off live view and TEC monitoring if running. It prepares the stage (peripheral
		/// mode) or TDI mode, allocates a zeroed global buffer for nRepeat stacked frames and a
		/// display bitmap, then runs the scan. It returns false without scanning when the stage is
		/// off or the mode change fails.
		/// </summary>
		unsafe bool StartTDIForwardScan(int nRepeat, int nLineRate, int nSkip)
		{
			if (bStart) {
				// stop live and current montoring of TEC
				if (checkBox2.Checked)
					checkBox2.Checked = false;
				if (checkBox11.Checked)
					checkBox11.Checked = false;
			}
			int nImages;
			if (m_bTdiPeri) {
				// if stage is off, stage cannot be moved
				if (!bStageON) {
					return false;
				}

				// position of Y stage
				int nStart;

				if (!ChangeTDImode(true)) {
					toolStripStatusLabel1.Text = "Ready";
					this.Cursor = Cursors.Arrow;
					return false;
				}

				// move Y stage backward by 53mm to avoid a crash of Y stage and a handling
				MoveBackY();

				// set image capture direction of DCAM
				if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3) {
					// Combo selections 1 and 3 switch the camera to backward readout.
					SetReadoutDirection((int)DCAM_READOUTDIRECTION.BACKWARD);
				}

				bool bExecAd = checkBox12.Checked;
				nImages = int.Parse(textBox18.Text);
				if (bExecAd) {
					// With checkBox12 the line count is extended by the frames and skips. Example:
					// 10000 + 2048 * (3 + 1) = 18192.
					nImages += cyImage * (nRepeat + nSkip);
				}
				nStart = int.Parse(textBox17.Text);
				// move stage forward
				SetStageDirection(1, (int)CSTAGE_DIRECTION.FORWARD);
				// set number of TDI lines
				SetTDILineNumber(nImages);
				// move stage to initial position
				SetTDIStageStartPosition(0, nStart);
				// set line rate
				SetTDILineRate(nLineRate);
			} else {
				if (!ChangeTDImode(false)) {
					toolStripStatusLabel1.Text = "Ready";
					this.Cursor = Cursors.Arrow;
					return false;
				}
			}

			// start forward-scanning
			// Start live
			toolStripStatusLabel1.Text = "Busy";
			this.Refresh();
			this.Cursor = Cursors.WaitCursor;
			ClearPicTDI();
			if (bColor) {
				m_nImageKind = (nDataBits == 16) ? (int)IMAGE_KIND.Bit16Color : (int)IMAGE_KIND.Bit8Color;
			} else {
				if (nDataBits == 16) {
					m_nImageKind = (int)IMAGE_KIND.Bit16Gray;
				} else {
					m_nImageKind = (int)IMAGE_KIND.Bit8Gray;
				}
			}
			m_nImageWidth = cxImage;
			m_nImageHeight = cyImage * nRepeat;
			// Samples per pixel: 3 for colour; 16-bit data then doubles the byte count. Example:
			// 2048 x 6144 colour at 16 bits needs 2048 * 6144 * 3 * 2 = 75,497,472 bytes.
			int bits = 1;
			if (bColor) bits = 3;
			if (nDataBits == 16) {
				long lBufSize = (long)m_nImageWidth * (long)m_nImageHeight * bits * 2;
				// GHND: moveable, zero-initialized
				m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lBufSize);
				m_pShtImage = (short *)GlobalLock(m_ipMemory);
			} else {
				long lBufSize = (long)m_nImageWidth * (long)m_nImageHeight * bits;
				m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lBufSize);
				m_pByteImage = (byte *)GlobalLock(m_ipMemory);
			}
			// m_bmpTDI : Bitmap for displaying acquired image
			int nWidth, nHeight;
			long lLimitSizeBmp = 104857600; // 104857600=100MB : Generally, it is free from out of memory below 100MB.
			// The 24-bit display bitmap needs width x height x 3 bytes. Above the limit, both
			// sides are cut to 1/8 and the width is rounded up to a multiple of 8. Example: 4000 x
			// 20000 gives 500, rounded to 504, by 2500, and m_bBmpSmall records the reduction.
			if ((long)m_nImageWidth * (long)m_nImageHeight * 3 > lLimitSizeBmp) {
				nWidth = m_nImageWidth / 8; // pixel size is down to 1/8. 
				if ((nWidth % 8) != 0) {
					nWidth = (nWidth / 8 + 1) * 8;
				}
				nHeight = m_nImageHeight / 8; // pixel size is down to 1/8. 
				m_bBmpSmall = true;
			} else {
				nWidth = m_nImageWidth;
				nHeight = m_nImageHeight;
				m_bBmpSmall = false;
			}
			m_bmpTDI = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
			if (m_bTdiPeri) {
				Sequential(nRepeat, nSkip, 0, true, false, true, true, checkBox1.Checked);
				// wait for stopping the stage
				int nWaitTime = (int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;
				WaitToStopYStage(int.Parse(textBox27.Text), nWaitTime, true);
				nStageYState = 1;
				DisplayAcquisitionInfo(1);
			} else {
				Sequential(nRepeat, nSkip, 0, false, false, true, true, checkBox1.Checked);
			}
			toolStripStatusLabel1.Text = "Ready";
			this.Refresh();
			this.Cursor = Cursors.Arrow;

			return true;
		}

		/// <summary>
		/// Picks the row with the largest contrast value. A tie keeps the earlier row, and if no
		/// value exceeds 0 the first row is chosen. It clears old highlights, marks and scrolls to
		/// the best row, and applies its rate.
		/// </summary>
		void btnCalcBest_Click(object sender, System.EventArgs e)
		{
			int nLine = dataGridLineRate.Rows.Count;
			if (nLine == 0) return;

			// calculate the best line rate
			int nContrast = 0;
			int nBestRow = 0;
			for (int i = 0; i < nLine; i++) {
				int nTmp = Convert.ToInt32(dataGridLineRate.Rows[i].Cells["ColumnContrast"].Value);
				if (nContrast < nTmp) {
					nContrast = nTmp;
					nBestRow = i;
				}
			}
			double dBestSpeed = Convert.ToDouble(dataGridLineRate.Rows[nBestRow].Cells["ColumnLineRate"].Value);

			// refresh line color
			for (int i = 0; i < nLine; i++) {
				// Only cells that already own a style are reset, because reading Style creates a
				// style object for the cell.
				if (dataGridLineRate.Rows[i].Cells["ColumnLineRate"].HasStyle)
					dataGridLineRate.Rows[i].Cells["ColumnLineRate"].Style.BackColor = Color.White;
			}

			// highlight best line color and speed
			dataGridLineRate.Rows[nBestRow].Cells["ColumnLineRate"].Style.BackColor = Color.Aqua;
			dataGridLineRate.FirstDisplayedScrollingRowIndex = nBestRow;

			// set best line rate to line rate control
			textBox13.Text = ((int)dBestSpeed).ToString();
			numericUpDown6.Value = (decimal)dBestSpeed;
		}

		void btnDataClear_Click(object sender, System.EventArgs e)
		{
			dataGridLineRate.Rows.Clear();
			btnCalcBest.Enabled = false;
			btnDataClear.Enabled = false;
		}

		void dataGridLineRate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// function to remove the line 
			if (e.KeyCode == Keys.Delete) {
				System.Windows.Forms.DataGridViewRow dRow = dataGridLineRate.CurrentRow;
				if (dRow == null) return;
				// update a number of image of lines under deleted line
				for (int i = dRow.Index + 1; i < dataGridLineRate.Rows.Count; i++) {
					dataGridLineRate.Rows[i].Cells["ColumnImageNum"].Value = i - 1;
				}
				// remove the line
				dataGridLineRate.Rows.RemoveAt(dRow.Index);
			}
		}

		void bestRatePeri_StartRate(object sender, System.EventArgs e, int nRange, int nRepeat, int nSkip, int nStep)
		{
			AutoBestLineRate(nRange, nRepeat, nSkip, nStep);
		}

		void btnImgForCalib_Click(object sender, System.EventArgs e)
		{
			AcquireImageForCalib();
			textScaleSize.Enabled = true;
			toolStripStatusLabel1.Text = "Specify two points for calculating pixel size.";
		}

		/// <summary>
		/// Does nothing while bStart is set. It captures one frame in area mode with the internal
		/// trigger, shows it in pictureBox1 and enables two-point marking through m_bSpecify.
		/// </summary>
		void AcquireImageForCalib()
		{
			if (bStart) return;
			// internal clock
			SetSensorMode((int)DCAM_SENSORMODE.AREA);
			// internal trigger
			SetTriggerSource((int)DCAM_TRIGGERSOURCE.INTERNAL);
			if (bColor) {
				// The list starts empty; CreateBitmap reads element 0, so the Sequential call must
				// add the frame.
				m_listImage = new List<short[]>();
				// set 1 repeat
				Sequential(1, 1, false, false, true, true, false);
				CreateBitmap(m_listImage[0], true, cxImage, cyImage, pictureBox1);
			} else {
				if (nDataBits == 16) {
					m_listImage = new List<short[]>();
					// set 1 repeat
					Sequential(1, 1, false, false, true, true, false);
					CreateBitmap(m_listImage[0], false, cxImage, cyImage, pictureBox1);
				} else {
					m_listImage8 = new List<byte[]>();
					// set 1 repeat
					Sequential(1, 1, false, false, true, true, false);
					CreateBitmap(m_listImage8[0], false, cxImage, cyImage, pictureBox1);
				}
			}
			button64.Enabled = true;
			m_bSpecify = true;
		}

		void btnPixelSize_Click(object sender, System.EventArgs e)
		{
			// Requires a complete two-point pair and a positive numeric scale size. The result
			// goes to both textPixelSize and textPixelSize3, so the speed calculation picks it up.
			if (pictureBox1.Image == null) return;
			if (m_nSpecifyNum != 2) {
				MessageBox.Show("Specify 2 points on image.");
				return;
			}
			if (textScaleSize.Text == "") {
				MessageBox.Show("Input a scale size.");
				return;
			}
			double dScaleSize;
			bool bParse = double.TryParse(textScaleSize.Text, out dScaleSize);
			if (!bParse) {
				MessageBox.Show("Input a numerical value to the scale size.");
				return;
			}
			if (dScaleSize <= 0) {
				MessageBox.Show("Input a positive value to the scale size.");
				return;
			}
			double dPixelSize = CalcPixelSize(dScaleSize);
			textPixelSize.Text = dPixelSize.ToString();
			textPixelSize3.Text = dPixelSize.ToString();
		}

		double CalcPixelSize(double dScaleSize)
		{
			// calculate a pixel size with two points and a scale size
			// calculate the actual image region of the pictureBox1
			// the PictureBoxSizeMode property is Zoom.
			double w, h;
			GetPictureSize(pictureBox1, out w, out h);

			int nSpecifyDiffX = Math.Abs(m_pointSpecify[0].X - m_pointSpecify[1].X);
			int nSpecifyDiffY = Math.Abs(m_pointSpecify[0].Y - m_pointSpecify[1].Y);
			double dPixel = 0.0;
			// Uses whichever axis has the larger click separation, with Y on a tie, and converts
			// it to image pixels through cxImage / w or cyImage / h. Example: cxImage 2048, w 512
			// and dx 100 give 400 pixels, and a scale of 1000 gives 2.5 per pixel.
			if (nSpecifyDiffX > nSpecifyDiffY) {
				double dPixelDist = (double)cxImage * (double)Math.Abs(m_pointSpecify[0].X - m_pointSpecify[1].X) / w;
				dPixel = dScaleSize / dPixelDist;
			} else {
				double dPixelDist = (double)cyImage * (double)Math.Abs(m_pointSpecify[0].Y - m_pointSpecify[1].Y) / h;
				dPixel = dScaleSize / dPixelDist;
			}
			return dPixel;
		}

		void btnPixelSize2_Click(object sender, System.EventArgs e)
		{
			// The pixel size at the stage is textSensorY times 1000, divided by the product of the
			// two lens factors, then divided by the textVLines count. Example: 6.5 * 1000 / (20 *
			// 1) / 5 = 65.
			double dSensorSize = double.Parse(textSensorY.Text) * 1000;
			double dObjLens = double.Parse(textObjLens.Text);
			double dTubLens = double.Parse(textTubeLens.Text);
			double dStagePxielSize = dSensorSize / (dObjLens * dTubLens);
			int nLine = int.Parse(textVLines.Text);
			double dPixelSize = dStagePxielSize / nLine;

			textPixelSize2.Text = dPixelSize.ToString();
			textPixelSize3.Text = dPixelSize.ToString();
		}
	}
}

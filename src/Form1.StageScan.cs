using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text.RegularExpressions;

namespace TDIDemo
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grabs nRepeat frames after discarding skipframes, and appends each one to m_listImage
		/// (16-bit) or m_listImage8 (8-bit). It returns false as soon as one frame cannot be had
		/// after 5 waits.
		/// </summary>
		private unsafe bool Sequential(int nRepeat, int skipframes, bool bUseStage, bool bFlip, bool bMakeImage, bool bFwDir, bool bAutoEnhance)
		{
			bool ret = false;
			short*			pShtData;
			byte*			pByteData;
			int rowbytes;
			
			// adjust 4 times
			int cxImage4 = cxImage;
			if(cxImage4%4 != 0)
			{
				cxImage4 = (cxImage4/4+1)*4;
			}



			int eventmask = 6;
			int nDataRange, nDataMax;
			dcam_getdatarange(hDCAM, &nDataMax, &nDataRange);
			nDataRange = nDataMax;

			// for fast transfer, divide by 256
			int deno = nDataRange/256;
			if(deno == 0)
			{
				deno = 1;
			}


			// depth to the sampling no.
			int nBytesPerPixel = 1;
			if(bColor)
			{
				nBytesPerPixel = 3;
			}
			int imgsize = cxImage*cyImage*nBytesPerPixel;

			// Both buffers are sized imgsize*nRepeat in int arithmetic, so that product must stay
			// below int.MaxValue. Example: 4096 x 128 mono with 10 frames gives 5,242,880
			// elements.
			short[]	imagevalues = new short[imgsize*nRepeat];
			byte[]	byteimage = new byte[imgsize*nRepeat];

			// prepare capture
			dcam_precapture(hDCAM, 1);
			
			// With 3 buffers the camera can fill the next frame while this loop copies the
			// previous one.
			dcam_allocframe(hDCAM, 3);	// 3 buffers
			
			dcam_capture(hDCAM);		// start capture


			// wait a little 3[ms+]
			double dFrameInterval = 0;
			GetFrameInterval(&dFrameInterval);
			// Example: an interval of 0.01 gives (0.01+3)*1000 = 3010 per wait attempt.
			int nTimeOut = (int)((dFrameInterval+3)*1000);
			if(bUseStage)
			{
				nTimeOut = GetAcquireImageTimeout(bFwDir);
				// StageRun comes after dcam_capture, so capture is already running when the stage
				// starts moving. Keep this order.
				StageRun(STAGE_Y);
			}


			int repeating = 0;
			while(repeating < nRepeat)
			{

				// WaitEvent will be success in 100ms if there allocated buffer exist.  Don't need to start capture.
				int count = 0;
				// Up to 5 attempts, each with the same nTimeOut. eventmask is passed by address, so
				// dcam_wait may change it between attempts.
				do
				{
					ret = dcam_wait(hDCAM, &eventmask, nTimeOut, null);
					count++;
				}
				while( 5>count && !ret );

				if(!ret)
				{
					MessageBox.Show("Failed to acquire an image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					dcam_idle(hDCAM);
					dcam_freeframe(hDCAM);
					return false;
				}


				// skip frames
				if(skipframes != 0)
				{
					// Skipped frames do not advance repeating, so nRepeat 4 with skipframes 2
					// waits for 6 frames in total.
					skipframes--;
					continue;
				}

				// if event captured
			
				// lock internal buffer that captured
				
				// copy image in its memory block

				if(nDataBits == 16)
				{
					// rowbytes is not used. The block copy treats the locked frame as imgsize
					// contiguous elements with no row padding.
					dcam_lockdata(hDCAM, (void**)&pShtData, &rowbytes, -1);
				
					Marshal.Copy((IntPtr)pShtData, imagevalues, repeating*imgsize, imgsize);
				}
				else
				{
					dcam_lockdata(hDCAM, (void**)&pByteData, &rowbytes, -1);
				
					Marshal.Copy((IntPtr)pByteData, byteimage, repeating*imgsize, imgsize);
				}
			

				// unlock
				dcam_unlockdata(hDCAM);
				
				repeating++;
			
			}

			// 20130517 wait for retrying finish
			dcam_idle(hDCAM);

			// release all frames
			dcam_freeframe(hDCAM);
		

			// Split to imagesList
			if(nDataBits == 16)
			{
				// The lists are only appended to here, so clearing them before a new run is left
				// to the caller.
				for(int i=0; i<nRepeat; i++)
				{
					// Deep copy
					short[] imagevalue = new short[imgsize];
					System.Array.Copy(imagevalues, i*imgsize, imagevalue, 0, imgsize);

					m_listImage.Add(imagevalue);
				}
			}
			else
			{
				for(int i=0; i<nRepeat; i++)
				{
					// Deep copy
					byte[] imagevalue = new byte[imgsize];
					System.Array.Copy(byteimage, i*imgsize, imagevalue, 0, imgsize);

					m_listImage8.Add(imagevalue);
				}
			}

			return true;
		}



		private void comboBox9_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, and that would index outside
			// TDIReadoutDir.
			if( SetReadoutDirection(TDIReadoutDir[this.comboBox9.SelectedIndex]) == false)
			{
				MessageBox.Show("Failed to change the TDI readout direction.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private unsafe void button41_Click(object sender, System.EventArgs e)
		{
			if(bStart)
			{
				MessageBox.Show("Failed to set a shading image to memory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			bool ret = false;

			
			// store current capture mode
			double dCapMode;
			// The capture mode is saved so that every path after the switch to mode 3.0 can
			// restore it at the end.
			dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, &dCapMode);


			ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 3.0);
			if(ret == false)
			{
				MessageBox.Show("Failed to set a shading image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// wait a little 1[ms+]
			double dFrameInterval = 0;
			GetFrameInterval(&dFrameInterval);
			// Example: an interval of 0.01 gives 1010 per attempt, and up to 3 attempts are made.
			int nTimeOut = (int)((dFrameInterval+1)*1000);

			int eventmask = 20;         // for wait.


			dcam_precapture(hDCAM, 0);
			dcam_allocframe(hDCAM, 1);	// 1 buffers
			
			dcam_capture(hDCAM);		// start capture

			bool bCaptured = false;
			int count = 0;
			do
			{
				bCaptured = dcam_wait(hDCAM, &eventmask, nTimeOut, null);
				count++;
			}
			while( 3>count && !bCaptured );

			if( !bCaptured )
			{
				MessageBox.Show("Failed to set a shading image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// 20130517 
			dcam_idle(hDCAM);
			dcam_freeframe(hDCAM);
		
			


			// Set to shading memory, only when the frame arrived

			if(m_bShadingMemory && bCaptured)
			{
				// The combo index is zero-based and the memory slot is one-based, so index 0
				// writes slot 1.
				double index = this.comboBox11.SelectedIndex + 1.0;
				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_STORESHADINGCALIBDATATOMEMORY, index);
			}

			ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, dCapMode);
		}

		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			bool ret = false;

			if(this.checkBox3.Checked)
			{
				// Select Shading Memory
				if(m_bShadingMemory)
				{
					double index = this.comboBox10.SelectedIndex + 1.0;
					// This result is overwritten by the next call, so only the correction-mode
					// call decides success.
					ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SHADINGCALIBDATAMEMORY, index);
				}

				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SHADINGCORRECTION, 2.0);
			}
			else
			{
				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SHADINGCORRECTION, 1.0);
			}

			if(ret == false)
			{
				MessageBox.Show("Failed to set the Shading Correction Mode.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Checked is flipped back with this handler detached, so the camera's refusal is
				// not retried with the opposite state, which a camera refusing both would answer
				// with another flip and so on without end.
				this.checkBox3.CheckedChanged -= new System.EventHandler(this.checkBox3_CheckedChanged);
				checkBox3.Checked = !checkBox3.Checked;
				this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			}
		}

		private void comboBox22_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool ret = false;

			// Any other index, including -1, leaves ret false and shows the error.
			switch(this.comboBox22.SelectedIndex)
			{
			case 0:
				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 1.0);
				break;
			case 1:
				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 2.0);
				break;
			case 2:
				ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 3.0);
				break;
			}		
			if(ret == false)
			{
				MessageBox.Show("Failed to set the Capture Mode.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void comboBox12_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(this.comboBox12.SelectedIndex)
			{
			case 0:
				pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
				break;
			case 1:
				pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
				break;
			case 2:
				pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
				break;
			case 3:
				pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
				break;
			}

			// comboBox12 and comboBox15 mirror each other. The echo stops because
			// SelectedIndexChanged is raised only when the index really changes.
			comboBox15.SelectedIndex = comboBox12.SelectedIndex;

			pictureBox1.Refresh();
		}

		private void ClearLiveImage()
		{
			if(pictureBox1.Image != null)
			{
				// The old image is disposed before it is detached, so its GDI resources are
				// released at once rather than left to the finalizer.
				pictureBox1.Image.Dispose();
				pictureBox1.Image = null;

				pictureBox1.Refresh();
			}
		}

		private void BackToStartYPos()
		{
			// Direction 1 is the back direction MoveBackY uses.
			SetStageDirection(STAGE_Y, 1);
			StageRun(STAGE_Y);
			StageWaitStop(false, true);
		}
		/// <summary>
		/// Spins on the calling thread until the chosen axis reports status 1, with no time limit.
		/// nAxisMode 0 selects X and any other value selects Y.
		/// </summary>
		private unsafe void StageWaitStart(int nAxisMode)
		{
			int nXStatus = 0;
			int nYStatus = 0;

            if (nAxisMode == 0)
            {
                while (true)
                {
                    GetStageStatus(STAGE_X, &nXStatus);

                    if (nXStatus == 1)
                        break;

                    Thread.Sleep(10);
                }
            }
            else
            {
                while (true)
                {
                    GetStageStatus(STAGE_Y, &nYStatus);

                    if (nYStatus == 1)
                        break;

                    Thread.Sleep(10);
                }
            }
		}

		/// <summary>
		/// Polls "?SSTS" every 100 ms until every requested axis reports 0. A reply is read as four
		/// space-separated fields with X in the second and Y in the fourth, so "Q 1 R 0" gives X=1,
		/// Y=0. Returning on timeout or on a malformed reply looks the same to the caller, except
		/// for the status text.
		/// </summary>
		private void StageWaitStop(bool bAxisX, bool bAxisY)
		{
			if( !bAxisX && !bAxisY) return;

			// Check response format.

			this.toolStripStatusLabel1.Text = "Ready";
			this.Refresh();

			int nXStatus = 1;
			int nYStatus = 1;
			// The RS232C calls take this value as is, while StageInit passes it minus one to
			// OpenDevice.
			short nPortNo = (short)(numericUpDown1.Value);
			StringBuilder SendData = new StringBuilder("?SSTS");
			TimeSpan ts;
			StringBuilder pReceiveData;
			string strData;
			int nStartPos;
			string strParse;

			DateTime firstTime = DateTime.Now;

			while(true)
			{
				pReceiveData = new StringBuilder(256);

				RS232C_SendData(SendData, nPortNo);
                RS232C_GetData(pReceiveData, nPortNo);     // return received data byte count

				// 20161186 add for bluetooth
				if (pReceiveData.Length < 4)
				{
					toolStripStatusLabel1.Text = pReceiveData.ToString();
					return;
				}
                
				strData = pReceiveData.ToString() ;

				// 20111212 don't handle return code

				// Get X axis
				nStartPos = strData.IndexOf(" ");
				if (nStartPos == -1)
				{
					this.toolStripStatusLabel1.Text = pReceiveData.ToString();
					return;
				}

				strData = strData.Substring(nStartPos+1);
				nStartPos = strData.IndexOf(" ");
				if (nStartPos == -1)
				{
					this.toolStripStatusLabel1.Text = pReceiveData.ToString();
					return;
				}

				strParse = strData.Substring(0, nStartPos);
				// A non-numeric field throws FormatException. int.Parse does accept trailing CR/LF
				// on the last field.
				nXStatus = int.Parse(strParse);

				// Get Y axis
				strData = strData.Substring(nStartPos+1); // Remove behind the space
				nStartPos = strData.IndexOf(" ");
				if (nStartPos == -1)
				{
					this.toolStripStatusLabel1.Text = pReceiveData.ToString();
					return;
				}

				strData = strData.Substring(nStartPos+1);
				nYStatus = int.Parse(strData);

				
				if (bAxisX && bAxisY)
				{
					if (nXStatus == 0 && nYStatus == 0)
						return;
				}
				else if (!bAxisX && bAxisY)
				{
					if (nYStatus == 0)
						return;
				}
				else if (bAxisX && !bAxisY)
				{
					if (nXStatus == 0)
						return;
				}

                // wait for response
                ts = DateTime.Now.Subtract(firstTime);
                // Seconds is the 0–59 component, so this first fires 4 s after firstTime.
                if (ts.Seconds > 3) 
                {
					this.toolStripStatusLabel1.Text = pReceiveData.ToString();
					this.Refresh();
	
					return;
				}
                WaitTime(100);      // 20120510 
			}
		}

		private void StageInit()
		{
			if(this.bStageON) 
				return;

            ProductInfo prodInfo = GetProductInfo();
            // The base values below apply to any LaneType not listed. Each listed case then
            // overwrites them.
            SetUseStageVolume(0.05);
            SetUseXmotorAcc(0.1);
            SetUseXmotorDec(0.1);
            SetUseYmotorAcc(0.2);
            SetUseYmotorDec(0.2);
            switch (prodInfo.LaneType)
            {
                case 0:
                    SetUseXmotorAcc(1.1);
                    SetUseXmotorDec(1.1);
                    SetUseYmotorAcc(1.2);
                    SetUseYmotorDec(1.2);
                    break;
                case 1:
                    SetUseXmotorAcc(0.1);
                    SetUseXmotorDec(0.1);
                    SetUseYmotorAcc(0.2);
                    SetUseYmotorDec(0.2);
                    SetUseStageVolume(0.1);
                    break;

                case 2:
                    SetUseXmotorAcc(2.1);
                    SetUseXmotorDec(2.1);
                    SetUseYmotorAcc(2.2);
                    SetUseYmotorDec(2.2);


                    break;

                default:
                    break;
            }


            int nRet = OpenDevice((int)(numericUpDown1.Value-1));
            // On failure bStageON stays false, so the next call tries the whole setup again.
            if(nRet != 0) {
				MessageBox.Show("Failed to open the serial port.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			this.toolStripStatusLabel1.Text = "Busy";
			this.Refresh();
			
			ClearStageFocusData();		// clear status for focus correction

			// insert 20100621
			nRet = StageMagnetPosition(STAGE_X, 1);
            nRet = StageMagnetPosition(STAGE_Y, 1);

			// for execute init parameter input, wait a little time
			nRet = StageInit(STAGE_X);
			nRet = StageInit(STAGE_Y);
			
			// wait 10[sec] until completion of initialize
			WaitTime(10000);

			StageWaitStop(true, true);
	
			// stage is on
			this.label41.Text = "Stage=ON";
			this.bStageON = true;

			this.nStageYState = 0;		// at start position


			// insert 20100616
			StagePosClear();		


			int nComNo;
			// Open COM
			nComNo = comboBox18.SelectedIndex + 1;
			this.serialPort4.PortName="COM"+nComNo.ToString();	// Encoder
			this.serialPort4.Open();

			nComNo = comboBox13.SelectedIndex + 1;				// Z focus sensor
			this.serialPort3.PortName="COM"+nComNo.ToString();	// Laser sensor
			this.serialPort3.Open();

			// Get Y axis position
			textBox9.Text = (GetYAxisPosition()).ToString();

			// Set Y axis scan speed(hidden command )
			SetYAxisScanSpeed(0, (int)this.numericUpDown2.Value);
			// Each speed and range is written, read back, and written once more if the read-back
			// differs. There is no further check.
			if (numericUpDown2.Value != GetYAxisScanSpeed(0))
				SetYAxisScanSpeed(0, (int)this.numericUpDown2.Value);

			SetYAxisScanSpeed(1, (int)this.numericUpDown12.Value);
			if (numericUpDown12.Value != GetYAxisScanSpeed(1))
				SetYAxisScanSpeed(1, (int)this.numericUpDown12.Value);


			// Set Y axis scan range(hidden command )

			SetupPositionY = Int32.Parse(textBox16.Text);
			SetYAxisScanRange(1, Int32.Parse(textBox16.Text));
			// This compares text, so a box holding "0100" or padding never equals the read-back
			// and always triggers the second write.
			if (textBox16.Text != GetYAxisScanRange(1).ToString())
				SetYAxisScanRange(1, Int32.Parse(textBox16.Text));


			SetYAxisScanRange(0, Int32.Parse(textBox27.Text));
			if (textBox27.Text != GetYAxisScanRange(0).ToString())
				SetYAxisScanRange(0, Int32.Parse(textBox27.Text));


			// Set X axis home position
			if (textBox45.Text == "")
			{
				textBox45.Text = GetXAxisHomePosition().ToString();
			}
			else
			{
				SetXAxisHomePosition(Int32.Parse(textBox45.Text));
			}

			WaitTime(100);
			MoveHomeX();

			if (textBox46.Text == "")
			{
				textBox46.Text = GetXAxisLaneWidth().ToString();
			}
			else
			{
				SetXAxisLaneWidth(Int32.Parse(textBox46.Text));
			}

			WaitTime(100);
			button6_Click(null, null);

			// Finish
			this.Cursor = Cursors.Arrow;
			this.toolStripStatusLabel1.Text = "Ready";
			this.Refresh();
		}

		private void button46_Click(object sender, System.EventArgs e)
		{
			if(this.checkBox8.Checked)
			{	
				// Open Z FOCUS
				OpenZFocus();

				if(checkBox4.Checked)
				{
					EscapeZFocus(2000);	
				}
				else
				{
					EscapeZFocus(-2000);	
				}
	
			}

			this.StageInit();

			DisableStageButtons(false);

			if(this.checkBox8.Checked)
			{	
				// Return Z FOCUS

				ReturnZFocus();

			
				// Close Z FOCUS
				CloseZFocus();

			}

		}

		private void StageExit()
		{
			if(!bStageON) 
				return;

			ClearStageFocusData();		// clear status for focus correction

			// Both axes are stopped while the port is still open. CloseDevice must come after
			// these calls.
			StageStop(STAGE_X);		// X stop
			StageStop(STAGE_Y);		// Y stop

			// close serial port
			CloseDevice();

			serialPort3.Close();
			serialPort4.Close();

			label41.Text = "Stage=OFF";
			bStageON = false;

		}

		private void button48_Click(object sender, System.EventArgs e)
		{
			StageExit();
			
			DisableStageButtons(true);
		}

		/// <summary>
		/// Busy-waits on the calling thread without pumping messages. nElapsed is built from the
		/// Seconds and Milliseconds components and never exceeds 59999, so nMillisec must stay
		/// below that or the loop never ends.
		/// </summary>
		private void WaitTime(int nMillisec)
		{
			DateTime firstTime = DateTime.Now;
			DateTime secondTime = DateTime.Now;

			while(true)
			{
				secondTime = DateTime.Now;

				TimeSpan ts = secondTime.Subtract(firstTime);

				int nElapsed = ts.Seconds*1000 + ts.Milliseconds;
				if(nElapsed > nMillisec)
					break;

				Thread.Sleep(10);
			}

		}


		private void FocusCorrection(bool bFocusCor, int nLaneNo)
		{
			// Cleared first so points from an earlier lane never remain when bFocusCor is false.
			ClearStageFocusData();

			if(bFocusCor)
			{
				// Get position of data
				int nVal1_Y = Int32.Parse(this.dataGridView1[ 1, nLaneNo].Value.ToString());
				double dVal1_Z = Double.Parse(this.dataGridView1[ 2, nLaneNo].Value.ToString());

				int nVal2_Y = Int32.Parse(this.dataGridView1[ 3, nLaneNo].Value.ToString());
				double dVal2_Z = Double.Parse(this.dataGridView1[ 4, nLaneNo].Value.ToString());

				SetStageFocusDataY(nVal1_Y);
				SetStageFocusDataY(nVal2_Y);
				SetStageFocusDataZ(dVal1_Z);
				SetStageFocusDataZ(dVal2_Z);
			}
		}

		private unsafe void button49_Click(object sender, System.EventArgs e)
		{
			// Check stage is on (20090529)
			if (!this.bStageON)
				return;

			// Live-mode checkboxes are cleared before the scan so their handlers stop acquisition
			// first.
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
				if (this.chkRoll.Checked)
				{
					this.chkRoll.Checked = false;
				}
			}

			// Check scan range for forward
			bool bRet = true;
			if (this.chkScanRange.Checked)
			{
				bRet = CheckFWScanPossible();
			}

			if (bRet == false)
				return;

            // Sensor mode and trigger source are read before ChangeTDImode so they can be restored
            // after the scan.
            this.toolStripStatusLabel1.Text = "Busy";
			this.Refresh();
            this.Cursor = Cursors.WaitCursor;

			// Add tab : 20081002
			label1.Text = "TDI Image";

			// Get Sensor Mode
			int nSensorMode = GetSensorMode();

			// Get trigger source
			int nTrigSource = GetTriggerSource();

			// Camera = TDI mode
			bRet = ChangeTDImode();
			if (!bRet)
			{
				toolStripStatusLabel1.Text = "Ready";
				Cursor = Cursors.Arrow;

				return;
			}
		

			// Move Y axis to back end position
			MoveBackY();

            // Set TDI Readout Direction
            if (this.comboBox21.SelectedIndex == 1|| this.comboBox21.SelectedIndex == 3)
            {
                // Readout direction 2 is paired with the forward scan and 1 with the backward
                // scan.
                SetReadoutDirection(2);
            }

            // Parameter Setting
            int nLineRepeat = (int)numericUpDown14.Value;

            int nNumberOfLane = (int)numericUpDown15.Value;

            bool bOffTrigger = this.checkBox12.Checked;
            int nLines = Int32.Parse(this.textBox18.Text);
            // Example: textBox18 = 10000, cyImage 128, 4 lanes and repeat 2 give 10000 + 128*6 =
            // 10768 lines. The backward scan always adds these extra lines.
            if (bOffTrigger)
                nLines = nLines + cyImage * (nNumberOfLane + nLineRepeat);
                                
            int nStart = Int32.Parse(this.textBox17.Text);
            int nLineRate = Int32.Parse(this.textBox13.Text);

            SetStageDirection(STAGE_Y, 0);
            SetTDILineNumber(nLines);
            SetTDIStageStartPosition(0, nStart);
            SetTDILineRate(nLineRate);

			// Clear PictureBox
			ClearPicTDI();

                  
			if( bColor )
			{
				m_nImageKind = (nDataBits == 16) ? 1 : 3;
			}
			else
			{
				if( nDataBits == 16 )
					m_nImageKind = 2;
				else
					m_nImageKind = 4;
			}

			m_nImageWidth = cxImage;		
			m_nImageHeight = cyImage * nNumberOfLane;


			// Allocate memory to draw TDI image
			
			int cbPixel = 1;

			if( bColor ) cbPixel = 3;


			// Allocate Memory specifying flag GMEM_MOVEABLE(Not use GMEM_FIXED)
            
            if (nDataBits == 16)
            {
                // Example: 4096 x 512 pixels, mono, 16-bit gives 4096*512*1*2 = 4,194,304 bytes.
                long llsize = (long)m_nImageWidth * (long)m_nImageHeight * (long)cbPixel * 2;
                // A moveable block is used only through the pointer from GlobalLock, and only while
                // it stays locked.
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, llsize);
                // Lock memory block and get a pointer to copy image block
                m_pShtImage = (short*)GlobalLock(m_ipMemory);
            }
            else
            {
                long llsize = (long)m_nImageWidth * (long)m_nImageHeight * (long)cbPixel;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, llsize);
                // Lock memory block and get a pointer to copy image block
                m_pByteImage = (byte*)GlobalLock(m_ipMemory);
            }


			// Set TDI related parameters

			int nImgSzX, nImgSzY;	
			// 100 * 1024 * 1024 = 104,857,600. The test below multiplies by 3 because the display
			// bitmap is 24 bpp.
			long TDILimitSize = 0x00000000 + ( 100 * 1024 * 1024);	// 100MB

			if( ((long)m_nImageWidth*(long)m_nImageHeight*3) > TDILimitSize )
			{
				// Oversized scans get a bitmap one-eighth as large on each axis, with X rounded up
				// to a multiple of 8. Example: cxImage 2000 gives 250, which rounds to 256, and
				// cyImage 128 with 100 lanes gives a Y of 1600.
				nImgSzX = cxImage / 8;

				if ( (nImgSzX % 8) != 0 )
				{
					nImgSzX = ((nImgSzX / 8 ) + 1) * 8;
				}

				nImgSzY = cyImage * nNumberOfLane / 8 ;	

				m_bBmpSmall = true;
			}
			else
			{
				nImgSzX = cxImage;
				nImgSzY = cyImage * nNumberOfLane;

				m_bBmpSmall = false;

			}


			m_bmpTDI = new Bitmap( nImgSzX, nImgSzY, PixelFormat.Format24bppRgb );


			// We'll enhance the first lane of image.
			m_bFirstLane = true;

			// auto enhance
			bool		bAutoEnhance = m_formEnhance.IsAutoEnhanceChecked();

			// insert 20130723
			bRet = Sequential(nNumberOfLane, nLineRepeat, 0, true, false, true, true, bAutoEnhance);

			// Max Min enhanced.
			m_bFirstLane = false;

			// Release check again - 2011.11.03 
			m_formEnhance.SetCheckLeft(false);

			// Set to Image Enhanement to 1st lane values


			if(this.bColor)
			{
				int nRGBFilter;

				nRGBFilter = m_formEnhance.GetRGB();
				m_formEnhance.SetEnhance( m_nTDIMaxRGBLut[nRGBFilter], m_nTDIMinRGBLut[nRGBFilter] );
			}
			else
			{
				m_formEnhance.SetEnhance( m_nTDIMaxLut, m_nTDIMinLut );
			}

			if( bRet == true)
			{
				DisplayAcquisitionInfo(1);
			}

			// 20130117  
			int nTime =( (Int32.Parse(textBox27.Text)-Int32.Parse(textBox16.Text))/10/1000/ (int)numericUpDown2.Value )*1000 + 2000;
			WaitToStopYStage(Int32.Parse(textBox27.Text), nTime, true);

			
			// Y axis state is forward.
			this.nStageYState = 1;



			// Set Y axis position
			this.SetupPositionY = GetYAxisPosition();
			this.textBox9.Text = this.SetupPositionY.ToString();

			SetTriggerSource(nTrigSource);  //                       back to the original value from trigger source
			SetSensorMode(nSensorMode);    //                      back to the origianl from sensor mode




			toolStripStatusLabel1.Text = "Ready";
			this.Refresh();
			this.Cursor = Cursors.Arrow;

		}

		private void MoveBackY()
		{
			if(!this.bStageON)
				return;

			// Move Y axis drive to back end position

			// Moment axis moves always to glass position
			int nYPos = GetYAxisPosition();	

			// Direction 1 pairs with range textBox16 and speed numericUpDown12, and direction 0
			// with textBox27 and numericUpDown2, matching the setup in StageInit.
			SetStageDirection(STAGE_Y, 1);		// back direction
			StageRun(STAGE_Y);

			// 20130117 
			int nTime = Math.Abs(nYPos - Int32.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown12.Value * 1000 + 2000;

			// The last argument is true exactly when the target lies at or above the current
			// position.
			if(nYPos >= Int32.Parse(textBox16.Text))
			{
                WaitToStopYStage(Int32.Parse(textBox16.Text), nTime, false);
			}
			else
			{
                WaitToStopYStage(Int32.Parse(textBox16.Text), nTime, true);
			}


			int nPosY = Int32.Parse(textBox16.Text);
			this.SetupPositionY = nPosY;
			this.nStageYState = 0;	// Y axis state is back.


			// Set Y axis position
			this.textBox9.Text = this.SetupPositionY.ToString();
		}

		private void button50_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			// Moment axis moves always to glass position
			MoveBackY();
			textBox9.Text = textBox16.Text;

			this.Cursor = Cursors.Arrow;
		}

		private void MoveForwardY()
		{
			if(!this.bStageON)
				return;

			// Moment axis moves always to glass position

			int nYPos = GetYAxisPosition();		// Get Y axis position

			SetStageDirection(STAGE_Y, 0);		// forward direction
			StageRun(STAGE_Y);

            int nTime = Math.Abs(nYPos - Int32.Parse(textBox27.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;        // 20130117 

            if (nYPos <= Int32.Parse(textBox27.Text))
			{
                WaitToStopYStage(Int32.Parse(textBox27.Text), nTime, true);
			}
			else
			{
                WaitToStopYStage(Int32.Parse(textBox27.Text), nTime, false);
			}


			int nPosY = Int32.Parse(textBox27.Text);
			this.SetupPositionY = nPosY;
			this.nStageYState = 1;	// Y axis state is forward.

			// Set Y axis position
			this.textBox9.Text = this.SetupPositionY.ToString();
		}

		private void button62_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			// Moment axis moves always to glass position
			MoveForwardY();
			textBox9.Text = textBox27.Text;

			this.Cursor = Cursors.Arrow;
		}

        // Modify 2009.09.05
		private void DisplayAcquisitionInfo(int nLanes)
		{
			// number of repeat for TDI image acquisition
			int nRepeat = (int)this.numericUpDown15.Value;

			// width of image in micron
			double dXMicron = double.Parse(this.textBox20.Text)*1000;
			double dYMicron = double.Parse(this.textBox21.Text)*1000;

			double dPixelSize = double.Parse(textBox22.Text);
			double dLensPower = double.Parse(textBox23.Text);
			// Example: 2 * 1000 = 2000, divided by (6.5 * 20) = 130, gives 15 after truncation.
			int nLaneWidth = (int)(dXMicron/(dPixelSize * dLensPower));

			// Using TDI method, there is a ratio of readout speed to the standard camera framerate in Y-axis
			int nStageSpeed = (int)numericUpDown7.Value;
			
			// TDI requires minimal framerate to gain each time
			int nFramerate = int.Parse(textBox24.Text);


			int nYPixels = (int)(dYMicron * ((double)nStageSpeed / (double)nFramerate) * nRepeat / (dPixelSize * dLensPower));

			

			int nMicroPix = nStageSpeed * nRepeat;

			// The cast applies to nWidth before the multiplication, so the product is computed in
			// long. The "Pixels" text, however, multiplies nWidth by nLanes in int.
			long ltotalpix = (long)nWidth * nLanes * nMicroPix / 1000000;
			string messageStage = "Lane Size = " + nLaneWidth + " x " + nYPixels + "um\nStage Speed = " + numericUpDown2.Value + "mm/s\nTDI Line Rate = " + this.textBox13.Text + "Hz\nPixels = " + (nWidth*nLanes) + " x " + nMicroPix + "\nTotal = " + ltotalpix + "Mega Pixels";

			ModelessDlg.SetInfo(messageStage);

		}
		private unsafe void button51_Click(object sender, System.EventArgs e)
		{		
			// Check stage is on (20090529)
			if(!this.bStageON)
				return;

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
				if (this.chkRoll.Checked)
				{
					this.chkRoll.Checked = false;
				}
			}

			// Check scan range for backward
			bool bRet = true;
			if (this.chkScanRange.Checked)
			{
				bRet = CheckBKScanPossible();
			}
			if (bRet == false)
				return;

            this.toolStripStatusLabel1.Text = "Busy";
			this.Refresh();
            this.Cursor = Cursors.WaitCursor;

			// Add tab : 20081002
			label1.Text = "TDI Image";

			// Get Sensor Mode
			int nSensorMode = GetSensorMode();

			// Get trigger source
			int nTrigSource = GetTriggerSource();

			// Camera = TDI mode
            bRet = ChangeTDImode();
			if( !bRet )
			{
				toolStripStatusLabel1.Text = "Ready";
                Cursor = Cursors.Arrow;

				return;
			}

		

			// Move Y axis to forward end position
			MoveForwardY();

            // Set TDI Readout Direction
            if (this.comboBox21.SelectedIndex == 1|| this.comboBox21.SelectedIndex == 3)
            {
                SetReadoutDirection(1);
            }



            // Parameter Setting
            int nLineRepeat = (int)numericUpDown17.Value;

            int nNumberOfLane = (int)numericUpDown15.Value;

            // Unlike the forward scan, this always adds cyImage * (lanes + repeat) lines, whatever
            // checkBox12 says.
            int nLines = Int32.Parse(this.textBox18.Text) + cyImage * (nNumberOfLane + nLineRepeat);
            int nStart = Int32.Parse(this.textBox19.Text);



            SetStageDirection(STAGE_Y, 1);
            SetTDILineNumber(nLines);
            SetTDIStageStartPosition(1, nStart);

            int nLineRate = Int32.Parse(this.textBox13.Text);
            SetTDILineRate(nLineRate);

			// Clear PictureBox
			ClearPicTDI();

                  
			if( bColor )
			{
				m_nImageKind = (nDataBits == 16) ? 1 : 3;
			}
			else
			{
				if( nDataBits == 16 )
					m_nImageKind = 2;
				else
					m_nImageKind = 4;
			}

			m_nImageWidth = cxImage;		
			m_nImageHeight = cyImage * nNumberOfLane;




			// Allocate memory to draw TDI image
			
			int cbPixel = 1;

			if( bColor ) cbPixel = 3;


			// Allocate Memory specifying flag GMEM_MOVEABLE(Not use GMEM_FIXED)
            
            if (nDataBits == 16)
            {
                long llsize = (long)m_nImageWidth * (long)m_nImageHeight * (long)cbPixel * 2;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, llsize);
                // Lock memory block and get a pointer to copy image block
                m_pShtImage = (short*)GlobalLock(m_ipMemory);
            }
            else
            {
                long llsize = (long)m_nImageWidth * (long)m_nImageHeight * (long)cbPixel;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, llsize);
                // Lock memory block and get a pointer to copy image block
                m_pByteImage = (byte*)GlobalLock(m_ipMemory);
            }

			// Set TDI related parameters

			int nImgSzX, nImgSzY;	
			long TDILimitSize = 0x00000000 + ( 100 * 1024 * 1024);	// 100MB

			if( ((long)m_nImageWidth*(long)m_nImageHeight*3) > TDILimitSize )
			{
				nImgSzX = cxImage / 8;

				if ( (nImgSzX % 8) != 0 )
				{
					nImgSzX = ((nImgSzX / 8 ) + 1) * 8;
				}

				nImgSzY = cyImage * nNumberOfLane / 8 ;	

				m_bBmpSmall = true;
			}
			else
			{
				nImgSzX = cxImage;
				nImgSzY = cyImage * nNumberOfLane;

				m_bBmpSmall = false;

			}


			m_bmpTDI = new Bitmap( nImgSzX, nImgSzY, PixelFormat.Format24bppRgb );

			// We'll enhance the first lane of image.
			m_bFirstLane = true;

			// auto enhance
			bool		bAutoEnhance = m_formEnhance.IsAutoEnhanceChecked();
			bRet = Sequential(nNumberOfLane, nLineRepeat, 0, true, false, true, false, bAutoEnhance);

			// Max Min enhanced.
			m_bFirstLane = false;

			// Release check again. - 2011.11.03
			m_formEnhance.SetCheckLeft(false);

			// Set to Image Enhanement to 1st lane values


			if(this.bColor)
			{
				int nRGBFilter;

				nRGBFilter = m_formEnhance.GetRGB();
				m_formEnhance.SetEnhance( m_nTDIMaxRGBLut[nRGBFilter], m_nTDIMinRGBLut[nRGBFilter] );
			}
			else
			{
				m_formEnhance.SetEnhance( m_nTDIMaxLut, m_nTDIMinLut );
			}

			if( bRet == true)
			{
				DisplayAcquisitionInfo(1);
			}

            // 20130117
            int nTime = Math.Abs(Int32.Parse(textBox27.Text) - Int32.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown12.Value * 1000 + 2000;
            WaitToStopYStage(Int32.Parse(textBox16.Text), nTime, false);
			
			
			// Y axis state is back.
			this.nStageYState = 0;

			// Set Y axis position
			this.SetupPositionY = GetYAxisPosition();
			this.textBox9.Text = this.SetupPositionY.ToString();

			SetTriggerSource(nTrigSource);  //                       back to the original value from trigger source
			SetSensorMode(nSensorMode);    //                      back to the origianl from sensor mode

			toolStripStatusLabel1.Text = "Ready";
			this.Refresh();
			this.Cursor = Cursors.Arrow;


		}

		private void comboBox15_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(this.comboBox15.SelectedIndex)
			{
				case 0:
					pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
					break;
				case 1:
					pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
					break;
				case 2:
					pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
					break;
				case 3:
					pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
					break;
			}
			this.comboBox12.SelectedIndex = this.comboBox15.SelectedIndex;

			pictureBox1.Refresh();
		}

		private long MapFileToAuthCode(string MapFile)
		{
			// C# binds << tighter than ^ and ^ tighter than |, so the result is (c1 ^ (c5<<24)) |
			// (c2 ^ (c6<<16)) | (c3 ^ (c7<<8)) | (c4 ^ c8). Regrouping changes every code. A c5 of
			// 0x80 or more gives a negative int, which is sign-extended into the long.
			long lRet = 0;

			long lOffset;
			long lOffset2;
			long lOffset3;
			long lOffset4;

			byte c1, c2, c3, c4, c5, c6, c7, c8;


			// FileMode.Open throws if the file does not exist.
			FileStream fs = new FileStream(MapFile, FileMode.Open);
			
			// Get file length
			long FileSize = fs.Length;

			// Get offset value from 1st hex code of map file      
			fs.Seek( 42, SeekOrigin.Begin );
			// ReadByte returns -1 past the end, and the cast turns that into 0xFF. A file shorter
			// than the fixed offsets, or an empty one, therefore still yields a code.
			c1 = (byte)fs.ReadByte();

			// Get offset value from 2nd hex code of map file      
			fs.Seek( 66, SeekOrigin.Begin );
			c2 = (byte)fs.ReadByte();

			// Get offset value from 3rd hex code of map file      
			fs.Seek( 46, SeekOrigin.Begin );
            c3 = (byte)fs.ReadByte();

			// Get offset value from 4th hex code of map file      
			fs.Seek( 49, SeekOrigin.Begin );
			c4 = (byte)fs.ReadByte();


			// Get offset values from 1st to 4th hex code of map file
			if( ((66 * FileSize)<0) || ((42 * FileSize)<0) || ((73 * FileSize)<0) || ((70 * FileSize)<0) )
			{
				// The products turn negative only on long overflow, and then the offsets are
				// computed in double instead.
				lOffset = (long)((double)66 * (double)FileSize/(double)100);		
				lOffset2 = (long)((double)42 * (double)FileSize/(double)100);		
				lOffset3 = (long)((double)73 * (double)FileSize/(double)100);		
				lOffset4 = (long)((double)70 * (double)FileSize/(double)100);		
			}
			else
			{
				// Example: a FileSize of 1000 gives offsets 660, 420, 730 and 700.
				lOffset = 66*FileSize/100;		
				lOffset2 = 42*FileSize/100;		
				lOffset3 = 73*FileSize/100;		
				lOffset4 = 70*FileSize/100;		
			}

			// 5th hex code seek to appropreate offset value
			fs.Seek( lOffset, SeekOrigin.Begin );
			c5 = (byte)fs.ReadByte();

			// 6th hex code seek to appropreate offset value
			fs.Seek( lOffset2, SeekOrigin.Begin );
			c6 = (byte)fs.ReadByte();

			// 7th hex code seek to appropreate offset value
			fs.Seek( lOffset3, SeekOrigin.Begin );
			c7 = (byte)fs.ReadByte();

			// 8th hex code seek to appropreate offset value
			fs.Seek( lOffset4, SeekOrigin.Begin );
			c8 = (byte)fs.ReadByte();


			// Close map file pointer
			fs.Close();


			// (result code) = XOR(1st hex code + 5th hex code) 
			//             + XOR(2nd hex code + 6th hex code) 
			//             + XOR(3rd hex code + 7th hex code) 
			//             + XOR(4th hex code + 8th hex code)
			lRet = c1 ^ c5 << 24 | c2 ^ c6 << 16 | c3 ^ c7 << 8 | c4 ^ c8;

			// return result
			return (long)lRet;

		}

		void SaveAsCXDFmt(string dlgFileName)
		{

		}

		/// <summary>
		/// Writes one 12-byte TIFF directory entry. BinaryWriter is little-endian, so the file
		/// header must declare "II" byte order.
		/// </summary>
		void WriteTag( BinaryWriter w, ushort usTagNum, ushort usDataType, int dwCount, int dwValue) 
		{
			w.Write( usTagNum );
			w.Write( usDataType );
			w.Write( dwCount );
			w.Write( dwValue );
		}
    }
}

/*
 * Handles the bidirectional TDI scan screen of the main form: saving the last image as TIFF,
 * working out a TDI line rate, marking and cropping the scan region on the preview, stepping the X
 * stage between lanes, and switching the camera between TDI and area modes. Demo3 ties these
 * together. It homes X, switches the camera to TDI, allocates one buffer for every lane, and then
 * scans lanes in pairs, one forward and one backward, with an X step between them. The shared
 * fields m_nCurrentLanePos and SetupPositionX must stay in step, because MoveNextX adds the lane
 * width to m_nCurrentLanePos. At the end the sensor mode and trigger source saved at the start are
 * put back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using TIFFLIB;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes the current image to a TIFF file chosen by the user; colour images go out as
        /// interleaved 16-bit RGB, mono images as 16-bit or 8-bit single channel, and the zoomed
        /// buffer is used instead when chkZoom is checked.
        /// </summary>
        private unsafe void button52_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            //list type of extension for Save
            sfd.Filter = "TIFF files(*.tif)|*.TIF";

            //firstly opesd "*.tif"
            sfd.FilterIndex = 3;

            //recall saved direcotyry
            sfd.RestoreDirectory = true;

            //if filename decided
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The switch writes a file only when the dialog returns filter index 1; any other
                // index leaves without saving.
                int nFlag = sfd.FilterIndex;
                switch (nFlag)
                {
                    case 1:
                        // TIFF
                        if (bColor)
                        {
                            if (chkZoom.Checked)
                            {
                                // Second argument 1 marks a colour image here, while the mono
                                // calls below pass 0; the zoom buffer is passed straight through
                                // with the zoom dimensions.
                                m_tiffLib.SaveAsTIFF(sfd.FileName, 1, m_nZoomSizeX, m_nZoomSizeY, 16, (IntPtr)m_pShtZoom);
                            }
                            else
                            {
                                // Three 16-bit samples per pixel, so a 1000 x 1000 image needs
                                // 1,000,000 * 3 * 2 = 6,000,000 bytes of unmanaged memory.
                                IntPtr tiffTemp = Marshal.AllocCoTaskMem(imgBufR.Length * 3 * 2);
                                unsafe
                                {
                                    short* tiffRGB = (short*)tiffTemp;

                                    int kk = 0;
                                    // Row count is derived as buffer length divided by cxImage, so
                                    // the planes must hold whole rows of cxImage pixels.
                                    for (int j = 0; j < imgBufR.Length / cxImage; j++)
                                    {
                                        for (int i = 0; i < cxImage; i++)
                                        {
                                            // Interleaves the separate R, G and B planes into RGB
                                            // triplets; with cxImage 1000 the pixel at row 2,
                                            // column 5 is read from index 2005 and written to kk
                                            // 6015, 6016 and 6017.
                                            tiffRGB[kk] = imgBufR[j * cxImage + i];
                                            tiffRGB[kk + 1] = imgBufG[j * cxImage + i];
                                            tiffRGB[kk + 2] = imgBufB[j * cxImage + i];
                                            kk += 3;
                                        }
                                    }
                                    m_tiffLib.SaveAsTIFF(sfd.FileName, 1, cxImage, imgBufR.Length / cxImage, 16, tiffTemp);
                                    // The block is freed only after SaveAsTIFF returns, so the
                                    // library must have finished reading it by then.
                                    Marshal.FreeCoTaskMem(tiffTemp);
                                }
                            }
                        }
                        else
                        {
                            if (nDataBits == 16)
                            {
                                if (chkZoom.Checked)
                                {
                                    m_tiffLib.SaveAsTIFF(sfd.FileName, 0, m_nZoomSizeX, m_nZoomSizeY, 16, (IntPtr)m_pShtZoom);
                                }
                                else
                                {
                                    // Two bytes per mono 16-bit sample; Marshal.Copy below takes
                                    // an element count, not a byte count.
                                    IntPtr tiffTemp = Marshal.AllocCoTaskMem(imgBufBW.Length * 2);
                                    unsafe
                                    {
                                        Marshal.Copy(imgBufBW, 0, tiffTemp, imgBufBW.Length);

                                        m_tiffLib.SaveAsTIFF(sfd.FileName, 0, cxImage, imgBufBW.Length / cxImage, 16, tiffTemp);
                                        Marshal.FreeCoTaskMem(tiffTemp);
                                    }
                                }
                            }
                            else   // 8bit image
                            {
                                // One byte per pixel for 8-bit mono; this branch ignores chkZoom
                                // and always saves the full buffer.
                                IntPtr tiffTemp = Marshal.AllocCoTaskMem(imgBufBW8.Length);
                                unsafe
                                {
                                    Marshal.Copy(imgBufBW8, 0, tiffTemp, imgBufBW8.Length);

                                    m_tiffLib.SaveAsTIFF(sfd.FileName, 0, cxImage, imgBufBW8.Length / cxImage, 8, tiffTemp);
                                    Marshal.FreeCoTaskMem(tiffTemp);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Computes a TDI line rate from the entered values and shows it in textBox25 and
        /// textBox13.
        /// </summary>
        private void button56_Click(object sender, EventArgs e)
        {
            double dbWtof, dbFsensorY, dbPscanX, dbPscanY;
            int nVlines;
            double dbScanSpeedX, dbLrate;

            // Every field is parsed, so text that is not a number throws a FormatException before
            // either output box is touched.
            dbPscanX = double.Parse(textBox20.Text);
            dbPscanY = double.Parse(textBox21.Text);
            dbWtof = double.Parse(textBox22.Text);
            dbFsensorY = double.Parse(textBox23.Text);
            dbScanSpeedX = double.Parse(textBox42.Text);
            nVlines = int.Parse(textBox24.Text);
            dbLrate = double.Parse(textBox26.Text) * 1000;

            int nLineRate;
            double dbMoveY;

            // The result works out to textBox26 * 1000 * Vlines / textBox42; for example 7, 1000
            // and 8 give a 0.008 step per line and 7000 / 0.008 = 875000 lines per second,
            // truncated by the int cast.
            dbMoveY = dbScanSpeedX / nVlines;
            nLineRate = (int)(1 / (dbMoveY / dbLrate));
            textBox25.Text = nLineRate.ToString();

            // textBox13 is where ChangeTDImode and Demo3 read the line rate, so this copy makes
            // the computed value the one used for the scan.
            textBox13.Text = textBox25.Text;
        }

        private void comboBox18_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns false when no TDI image is loaded; callers use it before anything that reads
        /// picTDIImage.Image, such as GetImgHeight.
        /// </summary>
        private bool ErrorCheck1()
        {
            if (picTDIImage.Image == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the height of the loaded TDI image; the starting value 1000 is always
        /// overwritten, so an image must be present.
        /// </summary>
        private int GetImgHeight()
        {
            int nCamYpos = 1000;
            nCamYpos = picTDIImage.Image.Height;
            return nCamYpos;
        }

        /// <summary>
        /// Draws a yellow outline over picBox marking the region at image row ypos, mapping image
        /// pixels to control pixels for an image shown scaled and centred.
        /// </summary>
        private void DrawRect(PictureBox picBox, int ypos)
        {
            // Refresh repaints the control and erases the previous outline; the new one is drawn
            // straight onto the control and is lost at the next repaint.
            picBox.Refresh();

            Graphics g = picBox.CreateGraphics();
            Pen pn = new Pen(Color.Yellow);
            int nHeightSub, nHeightLH;
            int Xsize;

            // Selections 1 and 3 use a fixed 1000-pixel-wide region starting at x 500; the others
            // span the full width nWidth from x 0. nXpos is a field, so this also changes it for
            // other code.
            if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3)   // 0: camera, 1: C10000-401
            {
                nXpos = 500;
                Xsize = 1000;
            }
            else
            {
                nXpos = 0;
                Xsize = nWidth;
            }
            double LItemRatio;
            double dbMag;     // L/Item 
            double dbLabelRatio;  // Label 
            double dbXpos = 0, dbYpos;

            // Comparing the image aspect ratio with the box aspect ratio picks which side fills
            // the box: when the image is relatively narrower, its height fills the box and the
            // leftover width is split as side margins.
            dbLabelRatio = (double)picBox.Image.Width / (double)picBox.Image.Height;
            dbMag = (double)picBox.Width / (double)picBox.Height;
            if (dbLabelRatio <= dbMag)
            {
                // Rows are mapped over the range imageHeight - nHeight, so the image must be
                // taller than nHeight or the integer division below divides by zero.
                nHeightSub = picBox.Image.Height - nHeight;
                nHeightLH = picBox.Height * nHeightSub / picBox.Image.Height;

                dbXpos = 0;
                LItemRatio = (double)picBox.Height / (double)picBox.Image.Height;
                // Side margin = (box width - scale * image width) / 2; for a 400 x 300 box and a
                // 300 x 600 image the scale is 0.5, the drawn width is 150 and the margin is 125.
                dbXpos = picBox.Width - LItemRatio * picBox.Image.Width;
                dbXpos = dbXpos / 2;
                dbXpos = dbXpos + LItemRatio * nXpos;

                Rectangle rect = new Rectangle((int)dbXpos, ypos * nHeightLH / nHeightSub, (int)(LItemRatio * Xsize),
                    Xsize * nHeightLH / nHeightSub);
                g.DrawRectangle(pn, rect);
            }
            else
            {
                dbYpos = 0;
                // Here the width fills the box; for a 400 x 300 box and an 800 x 400 image the
                // scale is 0.5, the drawn height is 200 and dbYpos becomes (300 - 200) / 2 = 50.
                LItemRatio = (double)picBox.Width / (double)picBox.Image.Width;
                dbYpos = picBox.Height - LItemRatio * picBox.Image.Height;
                dbYpos = dbYpos / 2;

                nHeightSub = picBox.Image.Height - nHeight;
                // The vertical span excludes both margins, and the margin is truncated to int
                // before being doubled.
                nHeightLH = (picBox.Height - 2 * (int)dbYpos) * nHeightSub / picBox.Image.Height;

                Rectangle rect = new Rectangle((int)(LItemRatio * nXpos), (int)(dbYpos + ypos * nHeightLH / nHeightSub),
                    (int)(LItemRatio * Xsize), Xsize * nHeightLH / nHeightSub);
                g.DrawRectangle(pn, rect);
            }

            // The Graphics and Pen wrap GDI objects, so both are released as soon as the outline
            // is drawn.
            g.Dispose();
            pn.Dispose();
        }

        /// <summary>
        /// Outlines the region on the TDI image, then copies the rectangle nXp, nYpos, nXs, nYs of
        /// that image, stretched, into pictureBox1; the row comes from the field nYpos, not from a
        /// parameter.
        /// </summary>
        private void DrawImageAndRect(int nXp, int nXs, int nYs)
        {
            DrawRect(picTDIImage, nYpos);

            // The old bitmap is disposed before being replaced so each redraw does not leave a GDI
            // bitmap behind.
            if (pictureBox1.Image != null)
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
            }
            Bitmap bmp = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            pictureBox1.Image = bmp;
            Graphics g = Graphics.FromImage(pictureBox1.Image);
            Rectangle dist = new Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height);
            Rectangle src = new Rectangle(nXp, nYpos, nXs, nYs);
            g.DrawImage(picTDIImage.Image, dist, src, GraphicsUnit.Pixel);

            g.Dispose();
        }

        /// <summary>
        /// Moves the X stage one lane width beyond the current lane base, waits for it to stop, and
        /// records the new position as both the setup position and the lane base.
        /// </summary>
        private void MoveNextX()
        {
            int nNextPos = m_nCurrentLanePos + GetXAxisLaneWidth();
            int nCurrPos = GetXAxisPosition();
            // A speed of zero or less falls back to 20 so the timeout formula never divides by
            // zero.
            int nSpeed = Math.Abs(GetXAxisSpeed());
            if (nSpeed <= 0)
            {
                nSpeed = 20;
            }
            // Timeout in ms: integer steps of |distance| / 10 / 1000 / speed, times 1000, plus
            // 2000; a 1,000,000 move at speed 20 gives 100000, 100, 5, 5000 and then 7000 ms.
            // Moves shorter than 10000 * speed add nothing, leaving the 2000 ms floor.
            int nWaitTime = Math.Abs(nNextPos - nCurrPos) / 10 / 1000 / nSpeed * 1000 + 2000;

            MoveXAxisLane();
            // The direction flag tells the wait whether the target lies above (true) or below the
            // start position.
            if (nCurrPos < nNextPos)
            {
                WaitToStopXStage(nNextPos, nWaitTime, true);
            }
            else
            {
                WaitToStopXStage(nNextPos, nWaitTime, false);
            }
            SetupPositionX = nNextPos;
            // m_nCurrentLanePos is the base for the next call, so updating it here makes repeated
            // calls walk lane by lane.
            m_nCurrentLanePos = nNextPos;
            textBox14.Text = SetupPositionX.ToString();
        }

        /// <summary>
        /// Sends the X stage to its home position with the same timeout rule as MoveNextX, and
        /// resets the lane base to home so the next MoveNextX starts from the first lane.
        /// </summary>
        private void MoveHomeX()
        {
            int nNextPos = GetXAxisHomePosition();
            int nCurrPos = GetXAxisPosition();
            int nSpeed = Math.Abs(GetXAxisSpeed());
            if (nSpeed <= 0)
            {
                nSpeed = 20;
            }
            int nWaitTime = Math.Abs(nNextPos - nCurrPos) / 10 / 1000 / nSpeed * 1000 + 2000;
            MoveXAxisHomePosition();
            if (nCurrPos < nNextPos)
            {
                WaitToStopXStage(nNextPos, nWaitTime, true);
            }
            else
            {
                WaitToStopXStage(nNextPos, nWaitTime, false);
            }

            SetupPositionX = nNextPos;
            m_nCurrentLanePos = nNextPos;
            textBox14.Text = SetupPositionX.ToString();
        }

        /// <summary>
        /// Steps one lane in X when the stage is connected; the wait cursor covers the blocking
        /// wait.
        /// </summary>
        private void button60_Click(object sender, EventArgs e)
        {
            if (!bStageON)
                return;

            Cursor = Cursors.WaitCursor;
            MoveNextX();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns X to home when the stage is connected, with the wait cursor shown during the
        /// move.
        /// </summary>
        private void button61_Click(object sender, EventArgs e)
        {
            if (!bStageON)
                return;

            Cursor = Cursors.WaitCursor;
            MoveHomeX();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Puts the camera into TDI capture with an external trigger; returns false and shows a
        /// message as soon as one step fails, leaving later settings unchanged.
        /// </summary>
        private bool ChangeTDImode()
        {
            bool bRet = false;

            if (comboBox21.SelectedIndex == 0)    // Camera
            {
                // Only selection 0 looks at the line rate: 15400 or more picks mode 4, lower rates
                // pick mode 10. textBox13 must hold an integer or int.Parse throws.
                int rate = int.Parse(textBox13.Text);
                if (rate >= 15400)
                {
                    bRet = SetSensorMode(4);  // MODE_TDI_2P
                }
                else
                {
                    bRet = SetSensorMode(10);  // MODE_TDI_2P_16M
                }
            }
            else
            {
                bRet = SetSensorMode(4);  // MODE_TDI_2P
            }
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change the sensor mode.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return bRet;
            }

            bRet = SetTriggerSource(2); // External
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change the trigger source.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return bRet;
            }

            // Polarity is set both in the combo box and directly on the device, so the UI and the
            // camera agree.
            comboBox2.SelectedItem = 1;  // Positive
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, 1);  // Positive
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 1);  // TDI

            // The line bundle height comes from numericUpDown7, the same control the device
            // presets fill as lane width; the data size is then read again because the mode change
            // alters it.
            SetLineBundleHeight((int)numericUpDown7.Value);
            cs_dcam_getdatasize();
            return bRet;
        }

        /// <summary>
        /// Same as ChangeTDImode() except that bExternal picks the trigger source: true for
        /// external (2), false for internal (1).
        /// </summary>
        private bool ChangeTDImode(bool bExternal)
        {
            bool bRet;

            if (comboBox21.SelectedIndex == 0)    // Camera
            {
                int rate = int.Parse(textBox13.Text);
                if (rate >= 15400)
                {
                    bRet = SetSensorMode(4);  // MODE_TDI_2P
                }
                else
                {
                    bRet = SetSensorMode(10);  // MODE_TDI_2P_16M
                }
            }
            else
            {
                bRet = SetSensorMode(4);  // MODE_TDI_2P
            }
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change sensor mode.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return bRet;
            }

            if (bExternal)
            {
                bRet = SetTriggerSource(2); // External
            }
            else
            {
                bRet = SetTriggerSource(1); // Internal
            }
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change trigger source.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return bRet;
            }

            comboBox2.SelectedItem = 1;  // Positive
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, 1);  // Positive
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 1);  // TDI

            SetLineBundleHeight((int)numericUpDown7.Value);
            cs_dcam_getdatasize();
            return bRet;
        }

        /// <summary>
        /// Puts the camera into area mode with an internal trigger; like the TDI version it stops
        /// at the first failed step and returns false.
        /// </summary>
        private bool ChangeAREAmode()
        {
            bool bRet = false;

            bRet = SetSensorMode(1);  // MODE_AREA
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change the sensor mode.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return bRet;
            }

            bRet = SetTriggerSource(1);	// Internal
            if (!bRet)
            {
                System.Windows.Forms.MessageBox.Show("Failed to change the trigger source.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return bRet;
            }

            comboBox2.SelectedItem = 0;
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, 1);  // Positive
            // Capture mode 1 and the line bundle height are applied here too, followed by a fresh
            // data size read.
            dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 1);

            SetLineBundleHeight((int)numericUpDown7.Value);
            cs_dcam_getdatasize();
            return bRet;
        }

        /// <summary>
        /// Fills the scan fields with preset pixel size, sensor size, Vlines, lane width and scan
        /// speed for the selected device; an index with no branch leaves them unchanged.
        /// </summary>
        private void comboBox21_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox21.SelectedIndex == 0)    // Camera
            {
                // pixel size
                textBox20.Text = "8";
                textBox21.Text = "8";
                //				sensor size
                textSensorX.Text = "8";
                textSensorY.Text = "8";

                // Vlines
                textBox24.Text = "1000";
                //				VLines
                textVLines.Text = "1000";

                // lane-width
                numericUpDown7.Value = 1000;

                // Scan speed
                textBox26.Text = "7";

                // Only selection 0 resets numericUpDown9; the other presets leave it as it is.
                numericUpDown9.Value = 0;

            }
            else if (comboBox21.SelectedIndex == 1)	// C10000-401
            {
                textBox20.Text = "24.58";
                textBox21.Text = "1.536";
                //				sensor size
                textSensorX.Text = "24.58";
                textSensorY.Text = "1.536";

                textBox24.Text = "128";
                //				VLines
                textVLines.Text = "128";

                // Only selection 1 sets textBox18, the offset that Demo3 adds to the TDI line
                // numbers.
                textBox18.Text = "5000";

                // lane-width
                numericUpDown7.Value = 512;

                // Scan speed
                textBox26.Text = "17";
            }
            else if (comboBox21.SelectedIndex == 2 || comboBox21.SelectedIndex == 4)  // C9295-40, 1135-70
            {
                // pixel size
                textBox20.Text = "8.67";
                textBox21.Text = "6.6";
                //				sensor size
                textSensorX.Text = "8.67";
                textSensorY.Text = "6.6";

                textBox24.Text = "1024";
                //				VLines
                textVLines.Text = "1024";

                // lane-width
                numericUpDown7.Value = 1024;

                // Scan speed
                textBox26.Text = "2";
            }
            else if (comboBox21.SelectedIndex == 3)		// C13440
            {
                // pixel size
                textBox20.Text = "49.16";
                textBox21.Text = "1.536";
                //				sensor size
                textSensorX.Text = "49.16";
                textSensorY.Text = "1.536";

                textBox24.Text = "128";
                //				VLines
                textVLines.Text = "128";

                // lane-width
                numericUpDown7.Value = 512;

                // Scan speed
                textBox26.Text = "33";
            }

            // Called with null sender and args, so that handler must not use them.
            button80_Click(null, null);

            if (!m_bTdiPeri)
            {
                // Unless m_bTdiPeri is set, the preset values are passed to lineRate in this order
                // (size, Vlines, speed) before the field size and then the line rate are
                // recalculated from them.
                lineRate.SetSensorSize(double.Parse(textBox20.Text), double.Parse(textBox21.Text));
                lineRate.SetVLines(int.Parse(textBox24.Text));
                lineRate.SetScanSpeed(double.Parse(textBox26.Text));
                lineRate.CalcFieldSizeY();
                lineRate.CalcLineRate();

            }
        }

        /// <summary>
        /// Clears the cropped preview in pictureBox1 and disables the controls that need it,
        /// including save (button52) and flip (button68).
        /// </summary>
        private void button64_Click(object sender, EventArgs e)
        {
            pictureBox1.Controls.Clear();

            textScaleSize.Enabled = false;
            btnPixelSize.Enabled = false;
            textPixelSize.Enabled = false;

            if (pictureBox1.Image != null)
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
                pictureBox1.Refresh();
            }
            comboBox15.Enabled = false;
            button64.Enabled = false;

            button68.Enabled = false;

            button52.Enabled = false;
        }

        private void button68_Click(object sender, EventArgs e)
        {
            // Rotate180FlipX gives the same result as a vertical flip; it assumes pictureBox1
            // still has an image, which button64 prevents by disabling this button.
            pictureBox1.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Bidirectional multi-lane TDI scan: each pair of lanes is scanned once moving up and once
        /// moving down, with an X step in between, into one image whose lanes sit side by side.
        /// </summary>
        unsafe private void Demo3()
        {
            if (comboBox21.SelectedIndex != 1 && comboBox21.SelectedIndex != 3)   // 0: camera, 1: C10000-401
            {
                MessageBox.Show("This command is for C10000-401 and -701.");
                return;
            }

            if (!bStageON)	return;

            // While acquisition is running, the single-direction, roll and other scan checkboxes
            // are cleared so they do not compete with this scan.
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

                if (chkRoll.Checked)	// Roll scan mode
                {
                    chkRoll.Checked = false;
                }

            }

            bool bCheck0 = true;
            bool bCheck1 = true;
            // With chkScanRange checked, both the forward and the backward scan ranges must pass
            // before anything moves.
            if (chkScanRange.Checked)	// check that if scan ranges connect
            {
                bCheck0 = CheckFWScanPossible();
                bCheck1 = CheckBKScanPossible();
            }

            if (!bCheck0 || !bCheck1)
            {
                return;
            }

            toolStripStatusLabel1.Text = "Busy";
            this.Cursor = Cursors.WaitCursor;

            label1.Text = "TDI Image";
            this.Refresh();

            int loop;
            loop = 4;

            // loop counts lane pairs; the lane-number option halves the entered count with integer
            // division, so 5 lanes give 2 pairs (4 lanes). With no option checked it stays at 4.
            if (radioButton1.Checked)
                loop = 1;
            else if (radioButton2.Checked)
                loop = 2;
            else if (radioButton3.Checked)
                loop = 3;
            else if (radioButton4.Checked)
                loop = 4;
            else if (radioLaneNum.Checked)
                loop = int.Parse(textLaneNum.Text) / 2;

            // Homing first makes the lane base the first lane, so the loop below walks the lanes
            // in order from home.
            MoveHomeX();

            bool bCheck = CheckXAxisPossible(loop * 2);
            if (!bCheck)
            {
                toolStripStatusLabel1.Text = "Ready";
                this.Cursor = Cursors.Arrow;
                return;
            }

            // Fucus correction
            bool bFocusCorrection = checkBox6.Checked;

            int nSensorMode = 0;
            int nTriggerSource = 0;

            if (!m_bDemo)
            {
                // The current sensor mode and trigger source are saved so every exit after the TDI
                // switch can restore them.
                nSensorMode = GetSensorMode();
                nTriggerSource = GetTriggerSource();

                if (!ChangeTDImode())
                {
                    toolStripStatusLabel1.Text = "Ready";
                    this.Cursor = Cursors.Arrow;
                    return;
                }
            }

            SetReadoutDirection(2); // down to up

            MoveBackY();

            int nAcc = (int)numericUpDown14.Value;
            int nYR = (int)numericUpDown17.Value;
            int nH = (int)numericUpDown15.Value;

            // TDI line number for each direction is textBox18 plus cyImage times the image rows
            // plus that direction's run-up; 5000 + 128 * (100 + 10) = 19080.
            int nTdiToTop = int.Parse(textBox18.Text) + cyImage * (nH + nAcc);
            int nTdiToBtm = int.Parse(textBox18.Text) + cyImage * (nH + nYR);

            int nStageStartPos = int.Parse(textBox17.Text);
            int nStageStartPos_2 = int.Parse(textBox19.Text);

            bool bMakeImage = checkBox5.Checked;

            int nRate;
            nRate = int.Parse(textBox13.Text);
            SetTDILineRate(nRate);

            ClearPicTDI();

            // The image kind is later used to tell how the buffer is laid out.
            if (bColor)
            {
                // The image kind is 1 for 16-bit colour, 3 for 8-bit colour, 2 for 16-bit mono and
                // 4 for 8-bit mono.
                m_nImageKind = (nDataBits == 16) ? 1 : 3;
            }
            else
            {
                if (nDataBits == 16)
                {
                    m_nImageKind = 2;
                }
                else
                {
                    m_nImageKind = 4;
                }
            }

            // Total width is one sensor width per lane (two lanes per pair), and height is cyImage
            // rows times nH; with cxImage 1000, 4 pairs, cyImage 128 and nH 100 the image is 8000
            // x 12800.
            m_nImageWidth = cxImage * loop * 2;
            m_nImageHeight = cyImage * nH;

            int nCh = 1;

            if (bColor)
            {
                nCh = 3;
            }

            long memSize;
            {
                if (nDataBits == 16)
                {
                    memSize = (long)m_nImageWidth * (long)m_nImageHeight * nCh * 2;
                    // The block starts zeroed, and GlobalLock is needed to get a usable pointer.
                    // A 16-bit image takes 2 bytes per channel, and colour uses 3 channels.
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, memSize);
                    m_pShtImage = (short*)GlobalLock(m_ipMemory);
                }
                else
                {
                    // 8-bit data uses one byte per channel; the result goes to the byte pointer
                    // instead of the short pointer.
                    memSize = (long)m_nImageWidth * (long)m_nImageHeight * nCh;
                    m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, memSize);
                    m_pByteImage = (byte*)GlobalLock(m_ipMemory);
                }
            }

            // Allocation failure is checked once for both branches; the saved camera settings are
            // put back before returning.
            if (m_ipMemory == IntPtr.Zero)
            {
                MessageBox.Show("Failed to allocate the memory.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (!m_bDemo)
                {
                    SetSensorMode(nSensorMode);
                    SetTriggerSource(nTriggerSource);
                }

                toolStripStatusLabel1.Text = "Ready";
                this.Cursor = Cursors.Arrow;
                return;
            }

            // Check the free physical memory
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                long lFreeMemory = Convert.ToInt64(mo["FreePhysicalMemory"]);

                long lByte = lFreeMemory * 1024;
                long lSub = 1073741824L;
                if (memSize > lByte - lSub)
                {
                    MessageBox.Show("The image size is too big.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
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


            int nSmplWidth = m_nImageWidth;
            int nSmplHeight = m_nImageHeight;
            int nSmplSize = 0;
            long nMaxMemSize = 104857600;	//	100[Mbyte]

            // A 24-bit preview over 100 MiB is shrunk by a sampling step of 8, and its width is
            // rounded up to a multiple of 8; 8000 x 12800 x 3 exceeds the limit, giving a 1000 x
            // 1600 preview.
            if ((long)(m_nImageWidth) * (long)(m_nImageHeight) * 3 > nMaxMemSize)
            {
                nSmplSize = 8;
                nSmplWidth = m_nImageWidth / nSmplSize;
                if (nSmplWidth % 8 != 0)
                {
                    nSmplWidth = (m_nImageWidth / nSmplSize / 8 + 1) * 8;
                }
                nSmplHeight = m_nImageHeight / nSmplSize;
            }
            // The step grows by 8 until the preview width is at most 32767; a width of 100000 at
            // step 8 gives 12500, rounded up to 12504, which fits. A step of 0 means no sampling.
            while (nSmplWidth > 32767)
            {
                nSmplSize += 8;
                nSmplWidth = m_nImageWidth / nSmplSize;
                if (nSmplWidth % 8 != 0)
                {
                    nSmplWidth = (m_nImageWidth / nSmplSize / 8 + 1) * 8;
                }
                nSmplHeight = m_nImageHeight / nSmplSize;
            }

            m_bmpTDI = new Bitmap(nSmplWidth, nSmplHeight, PixelFormat.Format24bppRgb);
            DateTime t1 = DateTime.Now;

            bool bEnhance = m_formEnhance.IsAutoEnhanceChecked();

            bool bRtn = false;

            // Lane 2j is scanned forward and lane 2j+1 backward; a failed scan stops the loop and
            // skips the remaining lanes.
            for (int j = 0; j < loop; j++)
            {
                FocusCorrection(bFocusCorrection, j * 2 + 0);

                // 0--> ; 1--> < ; 
                SetStageDirection(1, 0);

                // Set TDI line
                SetTDILineNumber(nTdiToTop);
                SetTDIStageStartPosition(0, nStageStartPos);

                // m_bFirstLane is true only during the first forward scan and is cleared right
                // after it.
                if (j == 0)
                    m_bFirstLane = true;
                else
                    m_bFirstLane = false;

                bRtn = Sequential(nH, nAcc, j * 2 + 0, true, false, bMakeImage, true, bEnhance, nSmplSize);
                m_bFirstLane = false;

                // Waits for Y to reach the textBox27 position with the same integer timeout rule
                // as the X moves, using numericUpDown2 as the speed; nStageYState then records
                // which end the stage is at.
                int nWaitT = Math.Abs(int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown2.Value * 1000 + 2000;
                WaitToStopYStage(int.Parse(textBox27.Text), nWaitT, true);
                nStageYState = 1;

                if (!bRtn)
                {
                    break;
                }

                // Y-Stage direction:Stage_BTM
                SetReadoutDirection(1);

                MoveNextX();

                FocusCorrection(bFocusCorrection, j * 2 + 1);

                // Y-Stage movement direction up --> down	
                SetStageDirection(1, 1);

                // Set TDI line
                SetTDILineNumber(nTdiToBtm);
                SetTDIStageStartPosition(1, nStageStartPos_2);

                // The backward lane uses the nYR run-up, its own start position and the bottom TDI
                // line number.
                bRtn = Sequential(nH, nYR, j * 2 + 1, true, true, bMakeImage, false, bEnhance, nSmplSize);

                // The backward wait targets textBox16 and uses numericUpDown12 as the speed.
                nWaitT = Math.Abs(int.Parse(textBox27.Text) - int.Parse(textBox16.Text)) / 10 / 1000 / (int)numericUpDown12.Value * 1000 + 2000;
                WaitToStopYStage(int.Parse(textBox16.Text), nWaitT, false);
                nStageYState = 0;

                if (!bRtn)
                {
                    break;
                }

                SetReadoutDirection(2);
                // After the last lane X is not stepped, so the stage sits on the final lane until
                // the homing move below.
                if (j == loop - 1)  // No move when last image 
                {
                    break;
                }
                MoveNextX();
            }

            // Adjust brightness
            m_formEnhance.SetCheckLeft(false);
            // Brightness limits come from the maximum and minimum values gathered during the TDI
            // scan; colour uses the pair for the channel GetRGB selects.
            if (bColor)
            {
                int nIndex = m_formEnhance.GetRGB();
                m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nIndex], m_nTDIMinRGBLut[nIndex]);
            }
            else
            {
                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
            }

            {
                DateTime t2;
                TimeSpan ts;
                string sTime;

                // Scan time is reported only when the last lane succeeded; in demo selection 1 it
                // is shown together with the area scan time.
                if (bRtn)
                {
                    t2 = DateTime.Now;
                    ts = t2.Subtract(t1);
                    sTime = "";

                    if (m_bDemo && cmbDemo.SelectedIndex == 1)
                    {
                        m_sTDItime = "TDI     = " + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                        sTime = m_sAREAtime + "\r\n" + m_sTDItime;
                    }
                    else
                    {
                        TimeInfoDlg.Height = m_nTimeDlgHeight;
                        sTime = "Scan Time = " + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                    }
                    TimeInfoDlg.SetInfo(sTime);

                    // The lane count passed on is the pair count times two.
                    DisplayAcquisitionInfo(loop * 2);
                }
            }

            // Home Position
            MoveHomeX();

            // Readout direction goes back to up-to-down, and the Y position is read as the new
            // setup position.
            SetReadoutDirection(1);	// up to down

            // Y-Stage return to Setup_Y-Position
            textBox9.Text = GetYAxisPosition().ToString();
            SetupPositionY = GetYAxisPosition();

            // The sensor mode and trigger source saved before the TDI switch are restored.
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
        /// Starts the bidirectional scan.
        /// </summary>
        private void button72_Click(object sender, EventArgs e)
        {
            Demo3();
        }
    }
}

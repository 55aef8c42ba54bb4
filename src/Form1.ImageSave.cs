/*
 * Event handlers and helpers on the main form, grouped in three areas: stage and scan settings,
 * camera background subtraction, and clearing, flipping and saving the scanned TDI image. Most
 * stage buttons parse a text box and pass the integer to an X- or Y-axis setter, but only while
 * bStageON is true. Two calculator buttons derive distances from text boxes and numeric fields and
 * write the results back to other text boxes. The subtraction code reads and writes camera
 * properties through hDCAM; CheckSubtract enables its combos using m_bSubtractMemory as last set
 * by CheckSubtractDataMemory. Saving picks TIFF, NDPi or raw output from the dialog's filter index
 * and m_nImageKind, then streams the image buffers to a slide writer in strips.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;
using System.IO.Ports;


namespace TDIDemo
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Method

        #region  Button

        // When you clicked Set Lane Width Button
        private void button13_Click(object sender, System.EventArgs e)
        {
            // While bStageON is false the click does nothing, so no value reaches the stage.
            if (bStageON == false)
                return;

            // int.Parse throws on empty or non-integer text, so a bad entry stops the handler
            // before the setter is called.
            SetXAxisLaneWidth(int.Parse(textBox46.Text));
        }

        // When you clicked Set Speed Button
        private void button10_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            // Same guard and parse as the lane width button, but the parsed value goes to the
            // X-axis speed setter.
            SetXAxisSpeed(int.Parse(textBox48.Text));
        }

        // When you clicked Set Speed Control Frequency   Button
        private void button36_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            // The wait cursor stays up for as long as the setter call blocks, and the arrow comes
            // back once it returns.
            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox29.Text);
            // X-axis speed control frequency, read from textBox29.
            SetXAxisSpeedCtrlFreq(val);

            this.Cursor = Cursors.Arrow;
        }

        // When you clicked Set Position Control Frequency   Button
        private void button37_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox30.Text);
            // X-axis position control frequency, read from textBox30.
            SetXAxisPosCtrlFreq(val);

            this.Cursor = Cursors.Arrow;
        }

        // When you clicked Set Weight   Button
        private void button38_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox31.Text);
            // X-axis stage weight, read from textBox31.
            SetXAxisStageWeight(val);

            this.Cursor = Cursors.Arrow;
        }

        // When you clicked Set Speed Control Frequency   Button
        private void button39_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox32.Text);
            // This handler sets the Y axis, not the X axis; the value comes from textBox32.
            SetYAxisSpeedCtrlFreq(val);

            this.Cursor = Cursors.Arrow;
        }

        // When you clicked Set Position Control Frequency   Button
        private void button42_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox33.Text);
            // Y-axis position control frequency, read from textBox33.
            SetYAxisPosCtrlFreq(val);

            this.Cursor = Cursors.Arrow;
        }

        // When you clicked Set Weight   Button
        private void button43_Click(object sender, System.EventArgs e)
        {
            if (bStageON == false)
                return;

            this.Cursor = Cursors.WaitCursor;

            int val = int.Parse(textBox34.Text);
            // Y-axis stage weight, read from textBox34.
            SetYAxisStageWeight(val);

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Moves the Y axis forward and then back as many times as numericUpDown27 shows. Unlike
        /// the setter buttons, it does not check bStageON.
        /// </summary>
        private void button44_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // The decimal value is truncated, and a count of zero makes no moves.
            int loop = (int)numericUpDown27.Value;
            for (int i = 0; i < loop; i++)
            {
                MoveForwardY();
                MoveBackY();
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Computes three scan distances from the form's fields and shows them in textBox35,
        /// textBox36 and textBox37. It only displays the results and sends nothing to the stage.
        /// </summary>
        private void button27_Click(object sender, System.EventArgs e)
        {
            int l_stepX = int.Parse(textBox16.Text);
            int nScanStart = int.Parse(textBox17.Text);
            double pixelsize = double.Parse(textBox38.Text);
            int nImageOverlap = int.Parse(textBox39.Text);
            int nAxisY_stage_MoveNext = (int)numericUpDown14.Value;
            int nYscanLines = (int)numericUpDown7.Value;

            // Example: step 100, scan start 41, overlap 10, pixel size 0.5, Y move-next 2 and 1000
            // lines give 100 + 1.0 + 5 + 1000 = 1106.
            double dtmp = l_stepX + (nScanStart - 31) * 0.1 + nImageOverlap * pixelsize + nAxisY_stage_MoveNext * nYscanLines * pixelsize;
            textBox35.Text = dtmp.ToString();

            // With the ratio fixed at 1, the second result is just move-next X times lines times
            // pixel size, so 3 × 1000 × 0.5 gives 1500.
            int iStepRatio = 1;
            int nAxisX_stage_MoveNext = (int)numericUpDown15.Value;
            dtmp = nAxisX_stage_MoveNext * iStepRatio * nYscanLines * pixelsize;
            textBox36.Text = dtmp.ToString();

            int nZscanNumber = (int)numericUpDown17.Value;
            // Everything is scaled by 10 and the overlap term is added twice. For the values
            // above, with X move-next 3 and Z count 1, the sum is 41 + 50 + 6 × 5000 + 50 = 30141,
            // and the cast truncates any fraction.
            int ntmp_dYtmp = (int)(nScanStart + nImageOverlap * pixelsize * 10 + 
                                            (nAxisY_stage_MoveNext + nAxisX_stage_MoveNext + nZscanNumber) * (nYscanLines * pixelsize * 10) + 
                                            nImageOverlap * pixelsize * 10);
            textBox37.Text = ntmp_dYtmp.ToString();

        }

        /// <summary>
        /// Derives a Y-axis length from the camera view, the pixel size and the line counts, and
        /// writes it to textBox26.
        /// </summary>
        private void button32_Click(object sender, System.EventArgs e)
        {
            double dCamViewX = double.Parse(textBox21.Text) * 1000;     // mm->um
            double dZ_dXPixel = double.Parse(textBox22.Text);
            double dPixelSize = double.Parse(textBox23.Text);
            double dPixleTriggerStep = dZ_dXPixel * dPixelSize;
            // Example: a 1 mm view (1000 after the ×1000 scaling), 2 pixels per step and a 0.5
            // pixel size give a trigger step of 1 and a count of 1000.
            double dCount = dCamViewX / dPixleTriggerStep;

            int n_Cam_View_Y = int.Parse(textBox24.Text);
            // Continuing the example, 100 view lines give 10. Every division here is in double, so
            // a zero divisor shows Infinity or NaN rather than throwing.
            double dNumOfScanLines = dCount / n_Cam_View_Y;

            int NumOfScanLinesCounts = int.Parse(textBox25.Text);
            // With 50 scan-line counts the result is 50 × 10 / 1000 = 0.5.
            double dAxisY = NumOfScanLinesCounts * dNumOfScanLines / 1000;

            textBox26.Text = dAxisY.ToString();
        }


        /// <summary>
        /// Captures a single frame and, if slot memory is available, stores it on the camera as a
        /// subtraction image. The capture mode is switched for the capture and restored afterwards.
        /// </summary>
        private unsafe void btnSetSubtract_Click(object sender, System.EventArgs e)
        {

            // Refused while bStart is true, before any camera property is touched.
            if (bStart == true) {
                MessageBox.Show("Failed to set a subtract image to memory.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool		ret = false;

            double	pre_value;
            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, &pre_value);
            // If switching the mode fails, the handler returns before capturing, and the mode has
            // not changed.
            ret =  dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, 2.0);

            if (ret == false) {
                MessageBox.Show("Failed to set a subtract image.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            double Exposure = 0;
            GetFrameInterval( &Exposure);            
            // Wait timeout per try: the frame interval plus 1, times 1000, truncated. An interval
            // of 0.05 gives 1050.
            int	time = (int)((Exposure + 1.0) * 1000);
            int		fmask = 20;

            dcam_precapture(hDCAM, 0); // Single Frame Capture
            dcam_allocframe(hDCAM, 1);

            dcam_capture(hDCAM);

            bool		bCaptured = false;
            int		count = 0;
            // Up to three waits, so a frame that never arrives costs at most three timeouts before
            // the loop gives up.
            do{
                bCaptured = dcam_wait(hDCAM, &fmask, time, null);
                count++;
            }
            while(count < 3 && bCaptured == false);

            // There is no return here. Even when no frame arrived, the camera is still idled, the
            // frame buffer released and the capture mode restored below; only the store to
            // memory is skipped.
            if (bCaptured == false) 
            {
                MessageBox.Show("Failed to set a subtract image.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            dcam_idle(hDCAM);
            dcam_freeframe(hDCAM);

            // The store runs only when slot memory is supported and a frame arrived. The slot
            // number is the combo index plus 1, so the first entry stores to 1.
            if(m_bSubtractMemory == true && bCaptured == true){
                double val;

                val = cmbSetSubtract.SelectedIndex + 1;
                ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_STORESUBTRACTIMAGETOMEMORY, val);
            }
            ret =  dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, pre_value);

        }

        /// <summary>
        /// Checked selects the chosen memory slot (when slots exist) and then sets SUBTRACT to 2.0.
        /// Unchecked sets it to 1.0.
        /// </summary>
        private void chkSubtract_CheckedChanged(object sender, System.EventArgs e)
        {
            bool	ret = false;
            if (chkSubtract.Checked == true) {
                if(m_bSubtractMemory == true){
                    double val;

                    // With nothing selected, SelectedIndex is -1, so the slot value written is 0.
                    val = cmbSubtract.SelectedIndex + 1;
                    ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SUBTRACTIMAGEMEMORY, val);
                }
                ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SUBTRACT, 
                    2.0);
            }
            else{
                ret = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SUBTRACT, 
                    1.0);
            }

            if (ret == false) {
                MessageBox.Show("Failed to set the Background Subtraction Mode.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Checked is set back with this handler detached, so the opposite setting is not
                // tried, which a camera refusing both would answer with another flip without end.
                // Only the result of the SUBTRACT call decides failure, because a failed
                // memory-slot write is overwritten by it.
                this.chkSubtract.CheckedChanged -= new System.EventHandler(this.chkSubtract_CheckedChanged);
                chkSubtract.Checked = (!chkSubtract.Checked);
                this.chkSubtract.CheckedChanged += new System.EventHandler(this.chkSubtract_CheckedChanged);
            }
        }

        /// <summary>
        /// Turns the four subtraction controls on or off depending on whether the camera reports
        /// the SUBTRACT property with attribute bit 0x0200. It returns true only when they are
        /// turned on.
        /// </summary>
        private unsafe bool CheckSubtract()
        {
            bool	ret = false;
            DCAM_PROPERTYATTR	dcamprop = new DCAM_PROPERTYATTR();

            dcamprop.cbSize = sizeof(DCAM_PROPERTYATTR);
            dcamprop.iProp = DCAM_IDPROP_SUBTRACT;
            ret = dcam_getpropertyattr(hDCAM, &dcamprop);
            // If the attribute query fails, all four controls are disabled, just as when the bit
            // is missing.
            if (ret == false) {
                chkSubtract.Enabled = false;
                cmbSubtract.Enabled = false;
                btnSetSubtract.Enabled = false;
                cmbSetSubtract.Enabled = false;
                return false;
            }
            else{
                if((dcamprop.attribute & 0x0200) == 0){
                    chkSubtract.Enabled = false;
                    cmbSubtract.Enabled = false;
                    btnSetSubtract.Enabled = false;
                    cmbSetSubtract.Enabled = false;
                    return false;
                }
                else{
                    chkSubtract.Enabled = true;
                    btnSetSubtract.Enabled = true;
                    // The slot combos follow m_bSubtractMemory, so CheckSubtractDataMemory has to
                    // run first for this choice to match the camera.
                    if(m_bSubtractMemory == true){
                        cmbSubtract.Enabled = true;
                        cmbSetSubtract.Enabled = true;
                    }
                    else{
                        cmbSubtract.Enabled = false;
                        cmbSetSubtract.Enabled = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Fills both slot combos with the slot values the camera offers, selects the one currently
        /// in use and records in m_bSubtractMemory whether slot memory exists.
        /// </summary>
        private unsafe bool CheckSubtractDataMemory()
        {
            bool	ret = false;
            DCAM_PROPERTYATTR	dcamprop = new DCAM_PROPERTYATTR();

            dcamprop.cbSize = sizeof(DCAM_PROPERTYATTR);
            dcamprop.iProp = DCAM_IDPROP_SUBTRACTIMAGEMEMORY;
            ret = dcam_getpropertyattr(hDCAM, &dcamprop);
            if (ret== true){
                int index = 0;
                int set_index = 0;
                double min = 0;
                double max = 0;
                double now = 0;

                // The current slot is read first so the loop can find its position in the list.
                dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SUBTRACTIMAGEMEMORY, &now);

                cmbSubtract.Items.Clear();
                cmbSetSubtract.Items.Clear();
                min = dcamprop.valuemin;
                max = dcamprop.valuemax;
                // Starts at valuemin and asks the camera for the next value each pass. The loop
                // ends when the query fails or the value exceeds valuemax.
                for(double value = min; value <= max;){
                    cmbSubtract.Items.Add(value);
                    cmbSetSubtract.Items.Add(value);
                    // The match is exact double equality. If no entry matches, set_index stays 0
                    // and the first entry is selected.
                    if(value == now){
                        set_index = index;
                    }
                    index++;

                    // The query overwrites value in place with the next allowed slot, and that is
                    // how the loop advances.
                    if (!dcam_querypropertyvalue(hDCAM, DCAM_IDPROP_SUBTRACTIMAGEMEMORY, &value, DCAMPROP_OPTION_NEXT))
                        break;
                }

                cmbSubtract.Enabled = true;
                cmbSetSubtract.Enabled = true;
                cmbSubtract.SelectedIndex = set_index;
                cmbSetSubtract.SelectedIndex = set_index;
                m_bSubtractMemory = true;
            }
            else{
                cmbSubtract.Enabled = false;
                cmbSetSubtract.Enabled = false;
                m_bSubtractMemory = false;
            }
            return ret;
        }

        private void btnImgClear_Click(object sender, System.EventArgs e)
        {
            ClearPicTDI();
        }

        /// <summary>
        /// Tears down the displayed image and its buffers, then returns the image controls and the
        /// window title to the no-image state.
        /// </summary>
        private unsafe void ClearPicTDI()
        {
            // Child controls placed on the picture box are removed before the image goes.
            picTDIImage.Controls.Clear();

            // The point object is reinitialised and then dropped, so a new scan starts without
            // one.
            if(m_pointObj != null) {
                m_pointObj.Initialize();
                m_pointObj = null;
            }

            // The displayed image is disposed and set to null, and the box is refreshed so it
            // shows empty.
            if(picTDIImage.Image != null){
                picTDIImage.Image.Dispose();
                picTDIImage.Image = null;
                picTDIImage.Refresh();
            }
            if(m_bmpTDI != null){
                m_bmpTDI.Dispose();
            }

            // Both locks are released before the block is freed. The handle (GlobalFree returns
            // zero) and the pointers are cleared so later code sees no image and frees no block twice.
            GlobalUnlock( (IntPtr)m_pShtImage );
            GlobalUnlock( (IntPtr)m_pByteImage );
            m_ipMemory = GlobalFree(m_ipMemory);

            m_pShtImage = null;
            m_pByteImage = null;


            // Unchecking zoom and shading here keeps those options from carrying over to the next
            // image.
            chkZoom.Checked = false;

            cmbImgKind.Enabled = false;
            btnImgClear.Enabled = false;
            btnImgFlip.Enabled = false;
            btnImgSave.Enabled = false;
            chkZoom.Enabled = false;
            chkShading.Checked = false;

            btnSpeed.Enabled = false;
            textSpeed.Enabled = false;
            textLineRate.Enabled = false;

            // The title goes back to the plain version string without per-image detail.
            this.Text = "TDI Scan ver." + m_fileVersionInfo.FileVersion;
            chkZoomSetting.Checked = false;
            chkZoomSetting.Enabled = false;
        }

        /// <summary>
        /// Rotate180FlipX equals a vertical flip. Only the displayed bitmap changes; the raw
        /// buffers that saving reads stay as they were.
        /// </summary>
        private void btnImgFlip_Click(object sender, System.EventArgs e)
        {
            if(picTDIImage.Image != null){
                picTDIImage.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                picTDIImage.Refresh();
            }

        }

        /// <summary>
        /// Asks for a file and writes the current raw or shading-corrected buffer as TIFF, NDPi or
        /// raw, then shows the elapsed time.
        /// </summary>
        private unsafe void btnImgSave_Click(object sender, System.EventArgs e)
        {
            // The check uses the displayed image, but the data written comes from the raw buffers.
            if(picTDIImage.Image == null){
                MessageBox.Show("Image is not exist.");
                return;
            }

            SaveFileDialog	saveDialog = new SaveFileDialog();
            string			strDialog = "Tiff files(*.tif)|*.tif";

            // The NDPi and raw entries are listed only when m_bNdpWrite is set, so without it
            // FilterIndex can only be 1.
            if (m_bNdpWrite){

                strDialog += "|NDPi files(*.ndpi)|*.ndpi";
                strDialog += "|GenericRaw files(*.vmu)|*.vmu";
            }

            saveDialog.Filter = strDialog;
            saveDialog.RestoreDirectory = true;

            bool	bResult =true;

            if(saveDialog.ShowDialog() == DialogResult.OK){

                Cursor = Cursors.WaitCursor;

                DateTime	StartTime = DateTime.Now;

                TimeInfoDlg.Height = m_nTimeDlgHeight;
                string sMsg = "Save Time = ";
                // A blank time is shown first and replaced once the save succeeds.
                TimeInfoDlg.SetInfo(sMsg);

                SLIDEINFOA m_SlideInfo = new SLIDEINFOA();

                string str; // sReference 
                str = "";

                // The size field is 72 plus the reference length, which is 72 here because the
                // reference is empty.
                m_SlideInfo.nSize = (uint)(72 + str.Length);
                m_SlideInfo.nPixelWidth =  m_nImageWidth;
                m_SlideInfo.nPixelHeight = m_nImageHeight;
                // The lens value is read from the same text box that button32 uses for pixels per
                // trigger step.
                m_SlideInfo.fSourceLens = float.Parse(textBox22.Text);
                // The pixel size is scaled by 1000 and used for both axes, so 0.5 becomes 500.
                m_SlideInfo.dPhysicalPixelWidth =  double.Parse(textBox38.Text) * 1000;
                m_SlideInfo.dPhysicalPixelHeight =  double.Parse(textBox38.Text) * 1000;

                m_SlideInfo.nPhysicalX = 0;
                m_SlideInfo.nPhysicalY = 0;
                m_SlideInfo.nPhysicalZ = 0;
                m_SlideInfo.fRotation = 0;
                m_SlideInfo.strReference = str;
                m_SlideInfo.nPlanes = 1;
                m_SlideInfo.nPlaneStep = 0;
                m_SlideInfo.nPlaneOffset = 0;

                m_SlideInfo.nPyramidalRatio = 4;

                // A zero width or height refuses the save before any file is written.
                if((m_SlideInfo.nPixelWidth == 0)|(m_SlideInfo.nPixelHeight == 0)){
                    MessageBox.Show("Can't save this image.");
                    Cursor = Cursors.Arrow;
                    return;
                }

                // 4 GiB, 4294967296 bytes, checked only for TIFF. For example, 20000 × 20000
                // 16-bit colour is 2.4e9 bytes and is allowed, while 30000 × 30000 is 5.4e9 bytes
                // and is rejected.
                long	MaxSize = (long)4096 * 1024 * 1024;
                int	filter;
                filter = saveDialog.FilterIndex;
                switch(filter){
                case 1:		// TIFF files
                {
                    // The second SaveAsTIFF argument is 1 for colour and 0 for grey. chkShading
                    // chooses the correction buffer over the raw one.
                    switch(m_nImageKind){
                    case (int)IMAGE_KIND.Bit16Color:
                        if(((long)m_nImageWidth * (long) m_nImageHeight * 3 * 2) > MaxSize){
                            MessageBox.Show("Failed to save an image because the size is too large.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bResult = false;
                        }
                        else if(chkShading.Checked == true)
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 1, m_nImageWidth, m_nImageHeight, 16, (IntPtr)m_pShtCorrection);
                        else{
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 1, m_nImageWidth, m_nImageHeight, 16, (IntPtr)m_pShtImage);
                        }
                        break;
                    case (int)IMAGE_KIND.Bit16Gray:
                        if(((long)m_nImageWidth * (long) m_nImageHeight * 2) > MaxSize){
                            MessageBox.Show("Failed to save an image because the size is too large.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bResult = false;
                        }
                        else if(chkShading.Checked == true)
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 0, m_nImageWidth, m_nImageHeight, 16, (IntPtr)m_pShtCorrection);
                        else
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 0, m_nImageWidth, m_nImageHeight, 16, (IntPtr)m_pShtImage);
                        break;
                    case (int)IMAGE_KIND.Bit8Color:
                        if(((long)m_nImageWidth * (long) m_nImageHeight * 3) > MaxSize){
                            MessageBox.Show("Failed to save an image because the size is too large.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bResult = false;
                        }
                        else if(chkShading.Checked == true)
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 1, m_nImageWidth, m_nImageHeight, 8, (IntPtr)m_pByteCorrection);
                        else
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 1, m_nImageWidth, m_nImageHeight, 8, (IntPtr)m_pByteImage);
                        break;
                    case (int)IMAGE_KIND.Bit8Gray:
                        if(((long)m_nImageWidth * (long) m_nImageHeight * 1) > MaxSize){
                            MessageBox.Show("Failed to save an image because the size is too large.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bResult = false;
                        }
                        else if(chkShading.Checked == true)
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 0, m_nImageWidth, m_nImageHeight, 8, (IntPtr)m_pByteCorrection);
                        else
                            m_tiffLib.SaveAsTIFF(saveDialog.FileName, 0, m_nImageWidth, m_nImageHeight, 8, (IntPtr)m_pByteImage);
                        break;
                    }

                }
                    break;
                // Every image kind uses the same slide and pixel format here, because
                // SaveAsNDPiFmt always writes 8-bit, three-byte pixels.
                case 2:		// NDPi files
                {
                    m_SlideInfo.nSlideFormat =  17;
                    m_SlideInfo.nPixelFormat =  2;

                    switch(m_nImageKind){
                    case (int)IMAGE_KIND.Bit16Color:
                        if(chkShading.Checked == true)
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pShtCorrection);
                        else
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pShtImage);
                        break;
                    case (int)IMAGE_KIND.Bit16Gray:
                        if(chkShading.Checked == true)
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pShtCorrection);
                        else
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pShtImage);
                        break;
                    case (int)IMAGE_KIND.Bit8Color:
                        if(chkShading.Checked == true)
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pByteCorrection);
                        else
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pByteImage);
                        break;
                    case (int)IMAGE_KIND.Bit8Gray:
                        if(chkShading.Checked == true)
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pByteCorrection);
                        else
                            SaveAsNDPiFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pByteImage);
                        break;
                    }
                    break;
                }
                // Only the raw format sets a different pixel format for each image kind, since the
                // data is written at its own bit depth.
                case 3:		// Generic RAW files
                {
                    m_SlideInfo.nSlideFormat =  33;
                    switch(m_nImageKind){
                    case (int)IMAGE_KIND.Bit16Color:
                    {
                        m_SlideInfo.nPixelFormat =  3;

                        if(chkShading.Checked == true)
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pShtCorrection);
                        else
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pShtImage);
                    }
                        break;
                    case (int)IMAGE_KIND.Bit16Gray:
                    {
                        m_SlideInfo.nPixelFormat = 18;

                        if(chkShading.Checked == true)
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pShtCorrection);
                        else
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pShtImage);
                    }
                        break;
                    case (int)IMAGE_KIND.Bit8Color:
                    {
                        m_SlideInfo.nPixelFormat =  1;

                        if(chkShading.Checked == true)
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pByteCorrection);
                        else
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, true, m_nImageWidth, m_nImageHeight, m_pByteImage);
                    }
                        break;
                    case (int)IMAGE_KIND.Bit8Gray:
                    {
                        m_SlideInfo.nPixelFormat = 17;

                        if(chkShading.Checked == true)
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pByteCorrection);
                        else
                            SaveAsVMUFmt(saveDialog.FileName, m_SlideInfo, false, m_nImageWidth, m_nImageHeight, m_pByteImage);
                    }
                        break;
                    }
                    break;
                }
                // Any other filter index returns without writing a file or showing a time.
                default:
                    return;
                }


                // bResult is false only after a TIFF size rejection. Hours drops whole days, so
                // the display wraps after 24 hours.
                if(bResult == true){
                    DateTime	CopyTime = DateTime.Now;
                    TimeSpan	diff = CopyTime.Subtract(StartTime);

                    TimeInfoDlg.Height = m_nTimeDlgHeight;
                    sMsg = "Save Time = " + diff.Hours.ToString("00") + ":" + diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");
                    TimeInfoDlg.SetInfo(sMsg);
                }
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Writes 16-bit data as an 8-bit NDPi slide. The steps run in order: create the slide from
        /// the marshalled info, create one plane, convert to three bytes per pixel, add strips, and
        /// close the plane and then the slide.
        /// </summary>
        private unsafe void SaveAsNDPiFmt(string sFileName, SLIDEINFOA info, 
            bool bCol, int nWidth, int nHeight, short* pShtImage)
        {
            int hSlide;
            // The info struct is copied to unmanaged memory only for the CreateSlideA call and is
            // freed right after it.
            IntPtr lpInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, lpInfo, false);
            hSlide = CreateSlideA(sFileName, lpInfo);
            Marshal.FreeCoTaskMem(lpInfo);
            // A zero handle means failure, and the writer's last error text is shown.
            if(hSlide == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                return;
            }
            int	iPlane = 0;

            if(CreatePlane(hSlide, &iPlane) == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                return;
            }

            if(bCol == true)
            {
                long lReadSize = (long)nWidth * (long)nHeight * 3;
                IntPtr hShtBlockTmp = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lReadSize*2);
                short* pShtBlockTmp = (short*)GlobalLock(hShtBlockTmp);
                
                // Each pixel's three samples are split into planes and written back in reverse
                // order, so sample order 0,1,2 becomes 2,1,0.
                short[] pSht = new short[nWidth * nHeight];
                short[] pSht2 = new short[nWidth * nHeight];
                short[] pSht3 = new short[nWidth * nHeight];

                int i;
                for(i = 0; i < nWidth * nHeight; i++){
                    long offset = i*3L;
                    pSht[i] = pShtImage[offset];
                    pSht2[i] = pShtImage[offset+1];
                    pSht3[i] = pShtImage[offset+2];
                }

                for(i = 0; i < nWidth * nHeight; i++){
                    long offset = i*3L;
                    pShtBlockTmp[offset] = pSht3[i];
                    pShtBlockTmp[offset+1] = pSht2[i];
                    pShtBlockTmp[offset+2] = pSht[i];
                }

                IntPtr hShtBlock8 = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lReadSize);
                byte* pShtBlock8 = (byte*)GlobalLock(hShtBlock8);

                // Image16to8 treats the data as nWidth × 3 samples per row and fills the 8-bit
                // buffer that the strips are cut from.
                Image16to8(pShtBlockTmp, nWidth*3, nHeight, ref pShtBlock8);

                int		nMaxSize = 1024*1024*1024;

                int		nWriteHeight;
                // Strips hold at most 1 GiB. With width 10000 that is 1073741824 / 30000 = 35791
                // rows, so 100000 rows give 2 full strips and a 28418-row remainder.
                nWriteHeight = nMaxSize / (nWidth * 3);

                int		nCopyCount;
                nCopyCount = nHeight/nWriteHeight;

                int		nMod;
                nMod = nHeight%nWriteHeight;

                for(int j = 0; j < nCopyCount; j++){
                    long BitOfs;
                    // The offset counts bytes because pShtBlock8 is a byte pointer. Strip j starts
                    // j × 35791 × 30000 bytes in.
                    BitOfs = (long)j*nWriteHeight*nWidth*3;
                    if(AddStrip(hSlide, (IntPtr)(pShtBlock8 + BitOfs), nWriteHeight, nWidth * 3) == 0)
                    {
                        MessageBox.Show(GetLastErrorMessageA());
                        return;
                    }
                }
                if(nMod > 0){
                    long BitOfs;
                    BitOfs = (long)nCopyCount*nWriteHeight*nWidth*3;
                    if(AddStrip(hSlide, (IntPtr)(pShtBlock8 + BitOfs), nMod, nWidth * 3) == 0)
                    {
                        MessageBox.Show(GetLastErrorMessageA());
                        return;
                    }
                }

                GlobalUnlock((IntPtr)pShtBlock8);
                GlobalFree(hShtBlock8);

                GlobalUnlock((IntPtr)pShtBlockTmp);
                GlobalFree(hShtBlockTmp);
            }
            else
            {
                int		nImgMax, nImgMin;
                ImageMaxMin(pShtImage, nWidth, nHeight, out nImgMax, out nImgMin);
                // This factor maps the measured max-min span onto 0-255. For max 4095 and min 0 it
                // is about 16.06, so a raw 2048 becomes 127. Each grey value is then written to
                // all three bytes, because the strip writer is always given 3 bytes per pixel.
                // A flat image counts a span of 1, and pixels outside the span (the 5-pixel
                // margin is not measured) are held at 0 or 255.
                double	dImageBitRange = Math.Max(nImgMax-nImgMin, 1)/255.0;

                long lReadSize = (long) nHeight * (long) nWidth * 3;
                IntPtr hSht8bits = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lReadSize);
                byte* p8bits = (byte*)GlobalLock(hSht8bits);

                for(int i = 0; i < nHeight; i++){
                    for(int j = 0; j < nWidth * 3; j+=3){
                        long	BMPSrc;
                        long	DataSrc;

                        BMPSrc = (long)i*(long)nWidth*3 + j;
                        // Output column j counts bytes, so j/3 maps it back to the source pixel in
                        // the one-sample-per-pixel grey row.
                        DataSrc = (long)i*(long)nWidth + j/3;

                        p8bits[BMPSrc] = (byte)Math.Min(Math.Max((pShtImage[DataSrc] - nImgMin)/dImageBitRange, 0), 255);
                        p8bits[BMPSrc+1] = (byte)Math.Min(Math.Max((pShtImage[DataSrc] - nImgMin)/dImageBitRange, 0), 255);
                        p8bits[BMPSrc+2] = (byte)Math.Min(Math.Max((pShtImage[DataSrc] - nImgMin)/dImageBitRange, 0), 255);
                    }
                }

                // The strips follow the same 1 GiB rule as the colour path.
                int		nMaxSize = 1024*1024*1024;

                int		nWriteHeight;
                nWriteHeight = nMaxSize / (nWidth * 3);

                int		nCopyCount;
                nCopyCount = nHeight/nWriteHeight;

                int		nMod;
                nMod = nHeight%nWriteHeight;

                for(int j = 0; j < nCopyCount; j++){
                    long BitOfs;
                    BitOfs = (long)j*nWriteHeight*nWidth*3;
                    if(AddStrip(hSlide, (IntPtr)(p8bits + BitOfs), nWriteHeight, nWidth * 3) == 0)
                    {
                        MessageBox.Show(GetLastErrorMessageA());
                        return;
                    }
                }
                if(nMod > 0){
                    long BitOfs;
                    BitOfs = (long)nCopyCount*nWriteHeight*nWidth*3;
                    if(AddStrip(hSlide, (IntPtr)(p8bits + BitOfs), nMod, nWidth * 3) == 0)
                    {
                        MessageBox.Show(GetLastErrorMessageA());
                        return;
                    }
                }

                GlobalUnlock((IntPtr)p8bits);
                GlobalFree(hSht8bits);
            }
            // The plane is closed before the slide.
            ClosePlane(hSlide);
            CloseSlide(hSlide);
        }


        /// <summary>
        /// Byte overload: 8-bit data needs no scaling. Colour samples are reversed into the
        /// three-byte buffer, and grey values are copied into all three bytes.
        /// </summary>
        private unsafe void SaveAsNDPiFmt(string sFileName, SLIDEINFOA info, 
            bool bCol, int nWidth, int nHeight, byte* pByteImage)
        {
            int hSlide;
            IntPtr lpInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, lpInfo, false);
            hSlide = CreateSlideA(sFileName, lpInfo);
            Marshal.FreeCoTaskMem(lpInfo);

            if(hSlide == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                return;
            }
            int	iPlane = 0;



            if(CreatePlane(hSlide, &iPlane) == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                return;
            }

            // Three bytes per pixel for both colour and grey, matching the row stride of nWidth ×
            // 3 given to AddStrip.
            long lReadSize = (long) nHeight * (long) nWidth * 3;
            IntPtr hSht8bits = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, lReadSize);
            byte* p8bits = (byte*)GlobalLock(hSht8bits);

            if(bCol == true)
            {
                byte[] pbyte = new byte[nWidth * nHeight];
                byte[] pbyte2 = new byte[nWidth * nHeight];
                byte[] pbyte3 = new byte[nWidth * nHeight];

                int i;
                for(i = 0; i < nWidth * nHeight; i++){
                    long offset = i*3L;
                    pbyte[i] = pByteImage[offset];
                    pbyte2[i] = pByteImage[offset+1];
                    pbyte3[i] = pByteImage[offset+2];
                }

                for(i = 0; i < nWidth * nHeight; i++){
                    long offset = i*3L;
                    p8bits[offset] = pbyte3[i];
                    p8bits[offset+1] = pbyte2[i];
                    p8bits[offset+2] = pbyte[i];
                }
            }
            else
            {
                for(int i = 0; i < nHeight; i++){
                    for(int j = 0; j < nWidth * 3; j+=3){
                        long	BMPSrc;
                        long	DataSrc;

                        BMPSrc = (long)i*(long)nWidth*3 + j;
                        DataSrc = (long)i*(long)nWidth + j/3;

                        p8bits[BMPSrc] = pByteImage[DataSrc];
                        p8bits[BMPSrc + 1] = pByteImage[DataSrc];
                        p8bits[BMPSrc + 2] = pByteImage[DataSrc];
                    }
                }
            }

            int		nMaxSize = 1024*1024*1024;

            int		nWriteHeight;
            // Same 1 GiB strip rule as the 16-bit overload: width 10000 gives 35791 rows per
            // strip.
            nWriteHeight = nMaxSize / (nWidth * 3);

            int		nCopyCount;
            nCopyCount = nHeight/nWriteHeight;

            int		nMod;
            nMod = nHeight%nWriteHeight;

            for(int j = 0; j < nCopyCount; j++){
                long BitOfs;
                BitOfs = (long)j*nWriteHeight*nWidth*3;
                if(AddStrip(hSlide, (IntPtr)(p8bits + BitOfs), nWriteHeight, nWidth * 3) == 0)
                {
                    MessageBox.Show(GetLastErrorMessageA());
                    return;
                }
            }
            if(nMod > 0){
                long BitOfs;
                BitOfs = (long)nCopyCount*nWriteHeight*nWidth*3;
                if(AddStrip(hSlide, (IntPtr)(p8bits + BitOfs), nMod, nWidth * 3) == 0)
                {
                    MessageBox.Show(GetLastErrorMessageA());
                    return;
                }
            }

            GlobalUnlock((IntPtr)p8bits);
            GlobalFree(hSht8bits);

            ClosePlane(hSlide);
            CloseSlide(hSlide);
        }


        /// <summary>
        /// Writes the 16-bit buffer as a raw slide directly, with no conversion or reordering. Each
        /// row is nWidth × nChannel samples of 2 bytes.
        /// </summary>
        private unsafe void SaveAsVMUFmt(string sFileName, SLIDEINFOA info, 
            bool bCol, int nWidth, int nHeight, short* pShtImage)
        {
            int hSlide;
            IntPtr lpInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, lpInfo, false);
            hSlide = CreateSlideA(sFileName, lpInfo);
            Marshal.FreeCoTaskMem(lpInfo);

            if(hSlide == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                return;
            }
            int	iPlane = 0;

            // If the plane cannot be created, the slide is closed before returning.
            if(CreatePlane(hSlide, &iPlane) == 0)
            {
                MessageBox.Show(GetLastErrorMessageA());
                CloseSlide(hSlide);
                return;
            }

            int		nChannel = 1;
            if(bCol == true)
                nChannel = 3;


            int		nMaxSize = 1024*1024*1024;

            int		nWriteHeight;
            // Rows here are counted in samples, not bytes, while each row spans nWidth * nChannel *
            // 2 bytes, so a strip of 16-bit data can hold up to twice nMaxSize bytes.
            nWriteHeight = nMaxSize / (nWidth * nChannel);

            int		nCopyCount;
            nCopyCount = nHeight/nWriteHeight;

            int		nMod;
            nMod = nHeight%nWriteHeight;

            for(int j = 0; j < nCopyCount; j++){
                long BitOfs;
                // BitOfs counts samples because pShtImage is a short pointer. For grey width
                // 10000, the second strip starts 107374 × 10000 samples in, which is twice that in
                // bytes.
                BitOfs = (long)j*nWriteHeight*nWidth*nChannel;
                if(AddStrip(hSlide, (IntPtr)(pShtImage+BitOfs), nWriteHeight, nWidth * nChannel * 2) == 0)
                {
                    MessageBox.Show(GetLastErrorMessageA());
                    // A failed strip also closes the slide before returning.
                    CloseSlide(hSlide);
                    return;
                }
            }
            if(nMod > 0){
                long BitOfs;
                BitOfs = (long)nCopyCount*nWriteHeight*nWidth*nChannel;
                if(AddStrip(hSlide, (IntPtr)(pShtImage+BitOfs), nMod, nWidth * nChannel * 2) == 0)
                {
                    MessageBox.Show(GetLastErrorMessageA());
                    CloseSlide(hSlide);
                    return;
                }
            }
            // After the last strip, the plane is closed and then the slide.
            ClosePlane(hSlide);
            CloseSlide(hSlide);
        }
        #endregion

        #endregion
    }
}

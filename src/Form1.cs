/*
 * Sets up and tears down a scanning camera's main window. Form1_Load blocks a second running copy
 * and trims the tabs and buttons to the helper DLLs found next to the executable. It then
 * initialises and opens the camera through the dcam_* calls and fills each control from the
 * camera's property attributes and current values. Form1_FormClosed releases the image buffers,
 * returns several camera properties to their first enumerated values, and closes the camera and
 * its dialogs. The Check* methods turn a property's range or value list into control settings, and
 * the Set* methods write one value back; all of them use the handle stored in hDCAM by
 * cs_dcam_open, so they only work once it has succeeded.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;


namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The designer's InitializeComponent must run before Form1_Load, which sets properties on
        /// the controls it creates.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form is first shown. m_bFormLoading stays true for the whole method,
        /// so control handlers raised by the index and value changes made here can tell setup apart
        /// from user input.
        /// </summary>
        private unsafe void Form1_Load(object sender, EventArgs e)
        {
            m_bFormLoading = true;

            bExecuted = false;

            // Single-instance check: GetProcessesByName also returns this process, so more than
            // one match means another copy with the same process name is already running.
            string proName = Process.GetCurrentProcess().ProcessName;

            Process[] processes = Process.GetProcessesByName(proName);

            if (processes.Length > 1)
            {
                MessageBox.Show("Already executed.");
                // bExecuted makes Form1_FormClosed return right after freeing buffers, so this
                // copy never touches the camera that the running copy owns.
                bExecuted = true;
                Close();
                return;
            }


            // Maintenance mode is on only when the first argument after the program path is
            // exactly "-debug"; it later reveals the extra line-rate grid columns and btnCont.
            m_bMaintenance = false;
            string[] commandLineArgs = System.Environment.GetCommandLineArgs();
            if ((commandLineArgs.Length >= 2) && (commandLineArgs[1] == "-debug"))
            {
                m_bMaintenance = true;
            }
            // The wait cursor stays until the end of this method, covering the camera
            // initialisation and property queries.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      
            m_tiffLib = new TIFFLIB.Class1();
            // check TDIPERICON.DLL
            string s = Path.GetDirectoryName(Application.ExecutablePath);
            // The DLL path is the executable's folder plus a fixed file name, so the DLLs are only
            // found when they sit beside the program.
            s = s + "\\TDIPERICON.DLL";

            if (System.IO.File.Exists(s))
            {
                m_bTdiPeri = true;
                // With TDIPERICON.DLL present, the full tab set stays and the peri version of the
                // best-rate control replaces the other one.
                cmbDemo.SelectedIndex = 0;

                bestRatePeri.Visible = true;
                bestRateNoPeri.Visible = false;
                btnCalcBest.Visible = false;
                groupBox28.Visible = false;

            }
            else
            {
                m_bTdiPeri = false;
                // Tabs are removed from the highest index down so that each removal leaves the
                // lower indexes unchanged: taking out 6, 5, 4, 3, 2 and then 0 leaves the original
                // tab 1, plus any tab past 6, which becomes tab 0.
                tabControl1.TabPages.RemoveAt(6);
                tabControl1.TabPages.RemoveAt(5);
                tabControl1.TabPages.RemoveAt(4);
                tabControl1.TabPages.RemoveAt(3);
                tabControl1.TabPages.RemoveAt(2);
                tabControl1.TabPages.RemoveAt(0);
                tabControl1.SelectedIndex = 0;
                lineRate.Visible = true;
                bestRatePeri.Visible = false;
                bestRateNoPeri.Visible = true;
            }

            s = Path.GetDirectoryName(Application.ExecutablePath);
            s = s + "\\NDPRead.DLL";

            // Without NDPRead.DLL the three load buttons are disabled; the flag for NDPWrite.DLL
            // is only recorded here and checked elsewhere.
            if (!System.IO.File.Exists(s))
            {
                btnImgLoad.Enabled = false;
                btnShadeLoad.Enabled = false;
                btnBackLoad.Enabled = false;
            }

            s = Path.GetDirectoryName(Application.ExecutablePath);
            s = s + "\\NDPWrite.DLL";

            if (System.IO.File.Exists(s))
            {
                m_bNdpWrite = true;
            }
            else
            {
                m_bNdpWrite = false;
            }

            // Defaults to 16-bit data; cs_dcam_getdatatype lowers this to 8 when the camera
            // reports an 8-bit type.
            nDataBits = 16;
            nFocusParam = new int[3];

            nXpos = 0;
            nYpos = 0;
            RestorePosition = 0;

            // auto enhance
            bAutoEnhance = false;
            // The check box is set from the field so the two agree from the start.
            checkBox7.Checked = bAutoEnhance;	// uncheck auto enhance check box.

            nStageYState = 0;
            bStageON = false;
            // Passing true puts the stage buttons in their stage-off state: only the connect-type
            // buttons stay enabled.
            DisableStageButtons(true);
            SetupPositionX = 0;
            SetupPositionY = 0;

            // Initial selections for the fixed-content combo boxes; each index must exist in the
            // designer's item list, or setting it throws.
            comboBox1.SelectedIndex = 0;
            comboBox12.SelectedIndex = 3;
            comboBox15.SelectedIndex = 3;
            cmbImgKind.SelectedIndex = 3;

            comboBox23.SelectedIndex = 2;
            comboBox24.SelectedIndex = 1;

            comboBox18.SelectedIndex = 3;

            comboBox13.SelectedIndex = 2;
            numCamera = 0;
            hDCAM = 0;
            // bStart false means live view is not running; Form1_FormClosed calls StopLive only
            // when it is true.
            bStart = false;		//Initial Live: Free Run

            // thread start flag
            bExitThread = true;
            // bExitThread starts true, so no worker thread counts as running before one is
            // started.
            nCounter = 0;

            bDcamInit = false;

            m_bBtnSetShading = false;
            m_bBtnSetSubtract = false;

            // These image-processing controls stay disabled until there is an image to work on.
            comboBox15.Enabled = false;
            button64.Enabled = false;
            button68.Enabled = false;
            button52.Enabled = false;
            cmbImgKind.Enabled = false;
            btnImgClear.Enabled = false;
            btnImgFlip.Enabled = false;
            btnImgSave.Enabled = false;

            radioMax.Checked = true;
            radioAve.Checked = false;

            chkZoom.Enabled = false;
            // The default zoom ROI is 200 by 200 and centred horizontally on half of
            // picTDIImage.Right. For example, a Right of 800 gives X = 300, so the box spans 300
            // to 500. Its top edge sits at half of Bottom.
            m_nRoiX = picTDIImage.Right / 2 - 100;
            m_nRoiY = picTDIImage.Bottom / 2;
            m_nRoiWidth = 200;
            m_nRoiHeight = 200;
            m_bMoveRoi = false;
            m_bChangeSizeRoi = false;
            m_nRoiLimit = 0;
            m_penZoom = new Pen(Color.Yellow);

            m_nImageKind = 0;
            m_nRoiPos = 0;
            m_bDemo = false;
            m_bZoomSetting = false;
            chkZoomSetting.Enabled = false;

            m_penProfile = new Pen(Color.Yellow);
            cmbProfile.SelectedIndex = 0;

            m_dColorType = 0.0;

            m_bBmpSmall = false;

            // The file version of the running assembly is added to the window title and kept for
            // later use.
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            this.Text = this.Text + " ver." + ver.FileVersion;
            m_fileVersionInfo = ver;


            m_bSpecify = false;
            m_nSpecifyNum = 0;
            textScaleSize.Enabled = false;
            btnPixelSize.Enabled = false;
            textPixelSize.Enabled = false;

            btnSpeed.Enabled = false;
            textSpeed.Enabled = false;
            textLineRate.Enabled = false;

            m_bSpecifyObj = false;
            m_dPixelSize = 0.0;
            m_nSpecifyObjNum = 0;

            m_bOneImage = false;
            m_bPlot = false;

            // Debug mode shows the contrast, max and min columns of the line-rate grid, which
            // otherwise stay as the designer set them.
            if (m_bMaintenance)
            {
                dataGridLineRate.Columns["ColumnContrast"].Visible = true;
                dataGridLineRate.Columns["ColumnContrast2"].Visible = true;
                dataGridLineRate.Columns["ColumnMax"].Visible = true;
                dataGridLineRate.Columns["ColumnMin"].Visible = true;
                btnCont.Visible = true;
            }

            // The vertical guide line runs from top to bottom of pictureBox1 at its horizontal
            // centre. It starts hidden, so m_bVLine is false.
            m_penVLine = new Pen(Color.Yellow);
            m_pointVLine = new Point[2];
            m_pointVLine[0].X = pictureBox1.Width / 2;
            m_pointVLine[0].Y = 0;
            m_pointVLine[1].X = pictureBox1.Width / 2;
            m_pointVLine[1].Y = pictureBox1.Height;
            m_bVLine = false;




            // Saved parameters are loaded before the camera is opened, so the camera checks below
            // can overwrite any control value that LoadParam set.
            LoadParam();


            // Keeps retrying initialisation until it succeeds or the user picks any answer other
            // than Retry; on cancel, bDcamInit stays false and the form runs without a camera.
            while (true)
            {
                if (cs_dcam_init())
                {
                    bDcamInit = true;
                    break;
                }
                DialogResult result;
                result = MessageBox.Show("dcam_init() failed.", "TDI Scan", MessageBoxButtons.RetryCancel);
                if ( result != DialogResult.Retry) break;
            }

            if (bDcamInit)
            {
                // When opening fails after a good init, the library is uninitialised before the
                // form closes, so FormClosed sees bDcamInit false and skips the close and uninit
                // calls.
                if (!cs_dcam_open(0))
                {
                    MessageBox.Show("dcam_open() failed.");
                    cs_dcam_uninit();
                    bDcamInit = false;
                    Close();
                    return;
                }

                // These two calls fill cxImage/cyImage and nDataBits from the opened camera;
                // nWidth and nHeight are copied from cxImage/cyImage further down.
                cs_dcam_getdatasize();
                cs_dcam_getdatatype();
            }


            // bColor is reset before the camera checks; cs_dcam_getbitstype is the shown method
            // that sets it from the camera's bits type.
            bColor = false;



            if (bDcamInit)
            {
                //mono or color check
                CheckBitsType();
                //Binning
                CheckBinning();
                //Exposure Time check and set initial value
                GetExposureRange();
                //Line Rate check and set initial value
                CheckFrameRate();
                //Output Bits Per Pixel check and set initial value
                CheckBitsPixel();
                //Sensitivity Mode 

                CheckSensitivity();
                // The order matters: each Check* call fills its control from the camera, and a
                // later Set* call can change the camera state an earlier check read.
                CheckGainProp();
                CheckTriggerSource();
                // Forces the first enumerated trigger source, the one found starting from the
                // property's minimum. comboBox2 still shows the source that was current when
                // CheckTriggerSource ran.
                SetTriggerSource(TriggerSource[0]);
                CheckSensorMode();
                // Overrides the index that CheckSensorMode picked from the camera's current mode,
                // so the combo shows the first enumerated mode.
                comboBox6.SelectedIndex = 0;
                CheckLineBundleHeight();
                CheckTriggerPolarity();
                comboBox4.SelectedIndex = 0;
                CheckTriggerMode();
                CheckInternalLineRate();
                CheckReadoutDirection();
                CheckCaptureMode();
                // The memory flags are cleared before their Check calls; the
                // CheckShadingDataMemory and CheckSubtractDataMemory calls that follow each one
                // can change them.
                m_bShadingMemory = false;
                CheckShadingDataMemory();
                CheckShadingCorrection();
                m_bSubtractMemory = false;
                CheckSubtractDataMemory();
                CheckSubtract();
                CheckWhiteBalance();

                //pixel speed 
                CheckScanSpeed();


                int nMax, nMin;
                //image gray level range
                dcam_getdatarange(hDCAM, &nMax, &nMin);
                // dcam_getdatarange writes the upper limit into nMax and the lower into nMin; the TDI
                // and live contrast controls both start at the full camera range.
                nMinLutVal = nMin;
                nMaxLutVal = nMax;

                m_nTDIMinLut = nMinLutVal;
                m_nTDIMaxLut = nMaxLutVal;

                m_nCameraMinVal = nMinLutVal;
                m_nCameraMaxVal = nMaxLutVal;
                // Each Maximum is set before the matching Value, because NumericUpDown and
                // TrackBar throw when Value is set outside the current range.
                numericUpDown22.Maximum = nMaxLutVal;
                numericUpDown23.Maximum = nMaxLutVal;
                trackBar5.Maximum = nMaxLutVal;
                trackBar6.Maximum = nMaxLutVal;
                numericUpDown22.Value = (decimal)nMinLutVal;    // TDI image
                numericUpDown23.Value = (decimal)nMaxLutVal;    // TDI image
                trackBar5.Value = nMinLutVal;
                trackBar6.Value = nMaxLutVal;

                // new enhance image
                nUpDownMin.Maximum = nMaxLutVal;       // Live image
                nUpDownMax.Maximum = nMaxLutVal;
                trackMin.Maximum = nMaxLutVal;
                trackMax.Maximum = nMaxLutVal;

                nUpDownMin.Value = (decimal)nMinLutVal;
                nUpDownMax.Value = (decimal)nMaxLutVal;
                trackMin.Value = nMinLutVal;
                trackMax.Value = nMaxLutVal;

                // With checkBox1 checked, the manual live-image min/max controls are locked.
                if (checkBox1.Checked == true)
                {
                    nUpDownMin.Enabled = false;
                    nUpDownMax.Enabled = false;
                    trackMin.Enabled = false;
                    trackMax.Enabled = false;
                }
                else
                {
                    nUpDownMin.Enabled = true;
                    nUpDownMax.Enabled = true;
                    trackMin.Enabled = true;
                    trackMax.Enabled = true;
                }

                // The enhance window is created once, and its events are wired before Show so that
                // no change made by the user is missed. It is then given the full camera range as
                // both its limits and its starting values.
                m_formEnhance = new Enhance();
                m_formEnhance.CreateControl();
                m_formEnhance.Owner = this;
                m_formEnhance.checkAutoCheckedChanged += new StatusChangedEventHandler(m_formEnhance_checkAutoCheckedChanged);
                m_formEnhance.checkLeftCheckedChanged += new StatusChangedEventHandler(m_formEnhance_checkLeftCheckedChanged);
                m_formEnhance.MinValueChanged += new StatusChangedEventHandler(m_formEnhance_MinValueChanged);
                m_formEnhance.MaxValueChanged += new StatusChangedEventHandler(m_formEnhance_MaxValueChanged);
                m_formEnhance.btnEnhanceResetClick += new ButtonClickEventHandler(m_formEnhance_btnEnhanceResetClick);
                m_formEnhance.Show();
                m_formEnhance.SetEnhanceMaxRange(nMaxLutVal, nMinLutVal);
                m_formEnhance.SetEnhanceMinRange(nMaxLutVal, nMinLutVal);
                m_formEnhance.SetEnhance(nMaxLutVal, nMinLutVal);

                // For colour cameras, each of the TDI and live LUT limit sets holds one entry per
                // channel, all starting at the camera's full range, and the RGB events are wired
                // in addition.
                if (bColor)
                {
                    m_nTDIMinRGBLut = new int[3] { nMinLutVal, nMinLutVal, nMinLutVal };
                    m_nTDIMaxRGBLut = new int[3] { nMaxLutVal, nMaxLutVal, nMaxLutVal };
                    m_nLiveMinRGBLut = new int[3] { nMinLutVal, nMinLutVal, nMinLutVal };
                    m_nLiveMaxRGBLut = new int[3] { nMaxLutVal, nMaxLutVal, nMaxLutVal };

                    m_formEnhance.checkRGBCheckedChanged += new StatusChangedEventHandler(m_formEnhance_checkRGBCheckedChanged);
                    m_formEnhance.radioRCheckedOn += new StatusChangedEventHandler(m_formEnhance_radioRCheckedOn);
                    m_formEnhance.radioGCheckedOn += new StatusChangedEventHandler(m_formEnhance_radioGCheckedOn);
                    m_formEnhance.radioBCheckedOn += new StatusChangedEventHandler(m_formEnhance_radioBCheckedOn);

                    m_formEnhance.SetRGBLinkStatus(true);
                    m_formEnhance.SetRGBStatus(false);
                }
                else
                {
                    m_formEnhance.SetRGBLinkStatus(false);
                    m_formEnhance.SetRGBStatus(false);
                }
            }

            // color or mono
            if (bColor)
            {
                // Colour setup disables btnColor, shows the colour selector at index 1 and
                // allocates one gain value per channel; the per-channel radio buttons start
                // disabled.
                btnColor.Enabled = false;
                labelColor.Visible = true;
                cmbColor.Visible = true;
                cmbColor.SelectedIndex = 1;
                chkGainRGB.Enabled = true;
                radioGainR.Enabled = false;
                radioGainG.Enabled = false;
                radioGainB.Enabled = false;
                m_nGainRGB = new int[3];
            }
            else
            {
                chkGainRGB.Enabled = false;
                radioGainR.Enabled = false;
                radioGainG.Enabled = false;
                radioGainB.Enabled = false;
                m_nGain = 0;
            }

            //NoModal dialog
            ModelessDlg = new Form2();
            // Both dialogs are always created but are only owned and shown with the TDIPERICON.DLL
            // build. FormClosed likewise closes them only in that case.
            ModelessDlg.CreateControl();
            if (m_bTdiPeri)
            {
                ModelessDlg.Owner = this;
                ModelessDlg.Show();
            }

            TimeInfoDlg = new Form3();
            TimeInfoDlg.CreateControl();
            if (m_bTdiPeri)
            {
                TimeInfoDlg.Owner = this;
                TimeInfoDlg.Show();
                m_sTDItime = "TDI     = ";
                m_sAREAtime = "AREA = ";
                // The time dialog's starting height is stored for later use.
                m_nTimeDlgHeight = TimeInfoDlg.Height;
            }

            // cxImage and cyImage come from cs_dcam_getdatasize; without a camera they keep
            // whatever values they held before.
            nWidth = cxImage;
            nHeight = cyImage;


            if (bDcamInit)
            {
                // The model string is read from the camera at index 0 into a 255-character buffer
                // and matched against known model names to choose the comboBox21 entry. CompareTo
                // returns 0 only for an exact match, and two families are matched by prefix with
                // StartsWith. When nothing matches, comboBox21 keeps its earlier index.
                System.Text.StringBuilder sModel = new System.Text.StringBuilder(255);
                dcam_getmodelinfo(0, DCAM_IDSTR_MODEL, sModel, 255);
                int nCompareResult = sModel.ToString().CompareTo("C10000-701A");
                if (nCompareResult == 0)
                {
                    comboBox21.SelectedIndex = 3;
                }
                else
                {
                    nCompareResult = sModel.ToString().CompareTo("C10000-401");
                    if (nCompareResult == 0)
                    {
                        comboBox21.SelectedIndex = 1;
                    }
                    else
                    {
                        nCompareResult = sModel.ToString().CompareTo("C9100-51");
                        if (nCompareResult == 0)
                        {
                            comboBox21.SelectedIndex = 0;
                        }
                        else
                        {
                            nCompareResult = sModel.ToString().CompareTo("C9100-03");
                            if (nCompareResult == 0)
                            {
                                comboBox21.SelectedIndex = 0;
                            }
                            else
                            {
                                bool bCompareResult;
                                bCompareResult = sModel.ToString().StartsWith("C7780");
                                if (bCompareResult == true)
                                {
                                    comboBox21.SelectedIndex = 2;
                                }
                                else
                                {
                                    nCompareResult = sModel.ToString().CompareTo("C10000-201");
                                    if (nCompareResult == 0)
                                    {
                                        comboBox21.SelectedIndex = 1;
                                    }
                                    else
                                    {
                                        bCompareResult = sModel.ToString().StartsWith("C10600-10B");
                                        if (bCompareResult == true)
                                        {
                                            comboBox21.SelectedIndex = 4;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //write weight select 
            pictureBox10.Visible = false;
            // Net effect: of the three pictures only pictureBox11 stays visible.
            pictureBox11.Visible = false;
            pictureBox12.Visible = false;
            pictureBox11.Visible = true;

            // for weight control
            dataGridView1.Rows.Clear();
            // Each Rows.Add call reads the array's values at that moment, so reusing the array and
            // changing only element 0 gives eight rows numbered 1 to 8 with the same other values.
            object[] objArray = new object[5];
            objArray[0] = 1;
            objArray[1] = 0;
            objArray[2] = 0;
            objArray[3] = 39800;
            objArray[4] = 18;
            for (int k = 1; k <= 8; k++)
            {
                objArray[0] = k;
                dataGridView1.Rows.Add(objArray);
            }

            CalcFieldSizeY();

            GetColorType();

            textCurRate.Text = numericUpDown6.Value.ToString();

            // In the TDIPERICON.DLL build the form opens on tab 5.
            if (m_bTdiPeri)
            {
                tabControl1.SelectedIndex = 5;
            }

            this.Cursor = System.Windows.Forms.Cursors.Arrow;

            // Setup is finished, so from here on control changes are treated as user input.
            m_bFormLoading = false;

        }

        /// <summary>
        /// Frees the image buffers first, so this also happens for a duplicate copy that never
        /// opened the camera. It then stops live view, shuts down the stage, restores camera
        /// properties, closes the dialogs, closes and uninitialises the camera, and finally saves
        /// the parameters.
        /// </summary>
        private unsafe void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

            // release memory
            GlobalUnlock(new IntPtr(m_pShtImage));
            // Each buffer has a 16-bit and a byte pointer into one global block; both are unlocked
            // before the block is freed and the pointers are cleared.
            GlobalUnlock(new IntPtr(m_pByteImage));

            GlobalFree(m_ipMemory);

            m_pShtImage = null;
            m_pByteImage = null;

            GlobalUnlock(new IntPtr(m_pShtCorrection));
            GlobalUnlock(new IntPtr(m_pByteCorrection));

            GlobalFree(m_ipCorrectionMem);

            m_pShtCorrection = null;
            m_pByteCorrection = null;


            GlobalUnlock(new IntPtr(m_pShtShading));
            GlobalUnlock(new IntPtr(m_pByteShading));

            GlobalFree(m_ipShadeMem);

            m_pShtShading = null;
            m_pByteShading = null;

            GlobalUnlock(new IntPtr(m_pShtBackground));
            GlobalUnlock(new IntPtr(m_pByteBackground));

            GlobalFree(m_ipBackMem);

            m_pShtBackground = null;
            m_pByteBackground = null;

            // A second copy leaves here, before any camera, stage or parameter work.
            if (bExecuted)
            {
                return;
            }

            if (bStart == true)
            {
                StopLive();
            }

            StageExit();


            if (bDcamInit)
            {
                // When comboBox21 is index 1 or 3, the readout direction is set to 1. For every
                // open camera, trigger source and sensor mode go back to their first enumerated
                // values, so the camera is left in that state after closing.
                if ((comboBox21.SelectedIndex == 1) || (comboBox21.SelectedIndex == 3))
                {
                    SetReadoutDirection(1);
                }
                SetTriggerSource(TriggerSource[0]);
                SetSensorMode(SensorMode[0]);
            }

            if (m_bTdiPeri)
            {
                if (TimeInfoDlg != null)
                {
                    TimeInfoDlg.Close();
                    TimeInfoDlg.Dispose();
                }

                if (ModelessDlg != null)
                {
                    ModelessDlg.Close();
                    ModelessDlg.Dispose();
                }
            }

            if (m_formEnhance != null)
            {
                m_formEnhance.Close();
                m_formEnhance.Dispose();
            }

            // Close comes before uninit: the handle in hDCAM must be released before the library
            // is shut down.
            if (bDcamInit)
            {
                cs_dcam_close();
                cs_dcam_uninit();
            }


            // Parameters are saved last, after camera teardown, and only by the copy that got past
            // the duplicate check.
            SaveParam();

        }

        /// <summary>
        /// true sets the stage-off layout: button46 and button92 are enabled and every other listed
        /// control is disabled. false inverts every listed setting.
        /// </summary>
        private void DisableStageButtons(bool bMode)
        {
            if (bMode)
            {
                button46.Enabled = true;
                button48.Enabled = false;
                button75.Enabled = false;
                button76.Enabled = false;
                button77.Enabled = false;
                button78.Enabled = false;
                button62.Enabled = false;
                button50.Enabled = false;
                button5.Enabled = false;
                button6.Enabled = false;
                button7.Enabled = false;
                button49.Enabled = false;
                button51.Enabled = false;
                button60.Enabled = false;
                button61.Enabled = false;
                button30.Enabled = false;
                button31.Enabled = false;
                button33.Enabled = false;
                button34.Enabled = false;
                button14.Enabled = false;
                button17.Enabled = false;
                button72.Enabled = false;
                button73.Enabled = false;

                btnMultiFW.Enabled = false;

                btnShadeAcq.Enabled = false;
                btnBackAcq.Enabled = false;
                bestRatePeri.ChangeEnable(false);

                button47.Enabled = false;

                button13.Enabled = false;

                button92.Enabled = true;
                button89.Enabled = false;

            }
            else
            {
                button46.Enabled = false;
                button48.Enabled = true;
                button75.Enabled = true;
                button76.Enabled = true;
                button77.Enabled = true;
                button78.Enabled = true;
                button62.Enabled = true;
                button50.Enabled = true;
                button5.Enabled = true;
                button6.Enabled = true;
                button7.Enabled = true;
                button49.Enabled = true;
                button51.Enabled = true;
                button60.Enabled = true;
                button61.Enabled = true;
                button30.Enabled = true;
                button31.Enabled = true;
                button33.Enabled = true;
                button34.Enabled = true;
                button14.Enabled = true;
                button17.Enabled = true;
                button72.Enabled = true;
                button73.Enabled = true;

                btnMultiFW.Enabled = true;

                btnShadeAcq.Enabled = true;
                btnBackAcq.Enabled = true;
                bestRatePeri.ChangeEnable(true);

                button47.Enabled = true;

                button13.Enabled = true;

                button92.Enabled = false;
                button89.Enabled = true;

            }
        }

        // dcam wrapper functions
        private bool cs_dcam_init()
        {
            // GetHINSTANCE gives the module handle that dcam_init takes as its first argument; the
            // same hInst is passed to dcam_uninit.
            System.Reflection.Module m = this.GetType().Module;

            hInst = Marshal.GetHINSTANCE(m);

            long n;
            unsafe
            {
                n = 0;
                // dcam_init writes the number of cameras it found into n, which is stored in
                // numCamera.
                bool bo = dcam_init(hInst, &n, null);
                numCamera = n;
                return bo;
            }
        }

        private bool cs_dcam_uninit()
        {
            unsafe
            {
                return dcam_uninit(hInst, null);
            }
        }

        /// <summary>
        /// Opens the camera at index 0 and stores the handle written by dcam_open in hDCAM, which
        /// every later dcam_* call uses.
        /// </summary>
        private bool cs_dcam_open(int index)
        {
            int n;

            unsafe
            {
                n = 0;
                bool bo = dcam_open(&n, 0, null);
                hDCAM = n;
                return bo;
            }
        }

        private bool cs_dcam_close()
        {
            return dcam_close(hDCAM);
        }

        private bool cs_dcam_getdatasize()
        {
            bool bo;

            SIZE size;
            unsafe
            {
                bo = dcam_getdatasize(hDCAM, &size);
            }

            // cxImage and cyImage are assigned from the struct whether or not the call succeeded.
            cxImage = size.cx;
            cyImage = size.cy;

            return bo;
        }

        private bool cs_dcam_getbitstype()
        {
            bool bo;

            int	type = 0;
            unsafe
            {
                bo = dcam_getbitstype(hDCAM, &type);
            }

            // Bits types 2, 4 and 8 mark the camera as colour; any other value, including an
            // untouched 0 after a failed call, leaves it mono.
            switch (type)
            {
                case 2:
                case 4:
                case 8:
                    bColor = true;
                    break;
                default:
                    bColor = false;
                    break;
            }

            return bo;
        }

        private bool cs_dcam_getdatatype()
        {
            bool bo;

            // Presetting UINT16 means that if the call leaves type unchanged, nDataBits falls to
            // the 16-bit default.
            int	type = DCAM_DATATYPE_UINT16;
            unsafe
            {
                bo = dcam_getdatatype(hDCAM, &type);
            }
            // Only DCAM_DATATYPE_UINT8 and the value 262144 give 8-bit data; every other type is
            // treated as 16-bit.
            switch (type)
            {
                case DCAM_DATATYPE_UINT8:
                case 262144:
                    nDataBits = 8;
                    break;
                default:
                    nDataBits = 16;
                    break;
            }

            return bo;
        }

        /// <summary>
        /// Uses the line-rate property's attribute range for numericUpDown6's limits with a step of
        /// 1, then shows the camera's current value. If the attribute query fails, the control is
        /// disabled and keeps its designer values.
        /// </summary>
        private unsafe bool CheckInternalLineRate()
        {
            bool bo = false;

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_INTERNALLINERATE;
            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                // Minimum and Maximum come before Value so that the camera's current rate falls
                // inside the control's range when it is assigned.
                numericUpDown6.Minimum = (decimal)dpa.valuemin;
                numericUpDown6.Maximum = (decimal)dpa.valuemax;
                numericUpDown6.Increment = 1;
                double db;
                bo = dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_INTERNALLINERATE, &db);
                numericUpDown6.Value = (decimal)db;
            }
            else
            {
                numericUpDown6.Enabled = false;
            }

            return bo;
        }

        private bool SetInternalLineRate(double dfRate)
        {

            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_INTERNALLINERATE, dfRate);
            return bo;
        }

        /// <summary>
        /// Sets numericUpDown7 from the bundle-height attribute: limits, step and the property's
        /// default value, not the camera's current value. Each double is cut to an int first, so
        /// 2.9 would become 2.
        /// </summary>
        private unsafe bool CheckLineBundleHeight()
        {
            bool bo = false;

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_SENSORMODE_LINEBUNDLEHEIGHT;
            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                numericUpDown7.Minimum = (decimal)(int)dpa.valuemin;
                numericUpDown7.Maximum = (decimal)(int)dpa.valuemax;
                numericUpDown7.Value = (decimal)(int)dpa.valuedefault;
                numericUpDown7.Increment = (decimal)(int)dpa.valuestep;
            }
            else
            {
                numericUpDown7.Enabled = false;
            }

            return bo;
        }

        private bool SetLineBundleHeight(int nLines)
        {
            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE_LINEBUNDLEHEIGHT, nLines);
            return bo;
        }

        /// <summary>
        /// Lists every sensor mode and fills comboBox6 with its text, selecting the entry that
        /// matches the camera's current mode. SensorMode[i] keeps the numeric value for list
        /// position i, and callers use it to turn a combo index back into a property value.
        /// </summary>
        private unsafe bool CheckSensorMode()
        {

            bool bo = false;

            double d = 0.0;

            // The array has eight slots, so the loop records at most eight values before the index
            // would leave the array.
            SensorMode = new int[8];

            StringBuilder sText = new StringBuilder(256);
            dcam_getpropertyname(hDCAM, DCAM_IDPROP_SENSORMODE, sText, 256);

            // One 256-byte buffer is reused for each value's text. Every result ends at the first
            // NUL, so leftover bytes from a longer earlier string are cut off by the Split.
            byte[] by = new byte[256];

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_SENSORMODE;
            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                int n = 0, m = 0;
                double v = 0.0;
                dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, &v);
                comboBox6.Items.Clear();
                // The loop starts at the attribute minimum, and each DCAMPROP_OPTION_NEXT query
                // writes the next valid value into d. It ends when the query fails, and the d <=
                // valuemax test also stops it past the maximum.
                for (d = dpa.valuemin; d <= dpa.valuemax; )
                {
                    DCAM_PROPERTYVALUETEXT dpvt = new DCAM_PROPERTYVALUETEXT();
                    dpvt.iProp = DCAM_IDPROP_SENSORMODE;
                    dpvt.value = d;
                    bool bText;
                    // fixed pins the byte array while its address sits in dpvt, so the garbage
                    // collector cannot move it during the native call.
                    fixed (byte* pPointer = by)
                    {
                        dpvt.text = pPointer;
                        dpvt.textbytes = 256;
                        dpvt.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYVALUETEXT));
                        bText = dcam_getpropertyvaluetext(hDCAM, &dpvt);
                    }
                    if (bText)
                    {
                        System.Text.ASCIIEncoding coder = new System.Text.ASCIIEncoding();
                        // The text is decoded as ASCII and cut at the first NUL terminator.
                        String s = coder.GetString(by).Split('\0')[0];
                        comboBox6.Items.Add(s);
                    }
                    // m stays 0 unless some enumerated value exactly equals the current value v.
                    if (d == v)
                    {
                        m = n;
                    }
                    // n advances for every value, but a combo item is added only when the text
                    // call succeeds, so combo positions match SensorMode positions only while
                    // every text lookup succeeds.
                    SensorMode[n] = (int)d;
                    n++;
                    if (!dcam_querypropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, &d, DCAMPROP_OPTION_NEXT))
                    {
                        break;
                    }
                } //for
                comboBox6.Enabled = true;
                comboBox6.SelectedIndex = m;
            }
            else
            {
                comboBox6.Enabled = false;
            }
            return bo;
        }

        /// <summary>
        /// Returns the current sensor mode cut to int; if the read fails, the result is the initial
        /// 0.
        /// </summary>
        private unsafe int GetSensorMode()
        {
            double d = 0.0;
            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, &d);

            return (int)d;
        }

        /// <summary>
        /// The exposure range is read again after each mode change, so the exposure controls follow
        /// the camera's limits under the new mode.
        /// </summary>
        private bool SetSensorMode(int nMode)
        {
            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_SENSORMODE, nMode);
            GetExposureRange();
            return bo;
        }

        /// <summary>
        /// Same enumeration as CheckSensorMode, filling TriggerPolarity and comboBox4. On success
        /// this method does not set Enabled, so comboBox4 stays as the designer or an earlier call
        /// left it.
        /// </summary>
        private unsafe bool CheckTriggerPolarity()
        {

            bool bo = false;

            double d = 0.0;

            TriggerPolarity = new int[8];

            byte[] by = new byte[256];

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_TRIGGERPOLARITY;
            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                comboBox4.Items.Clear();
                int n = 0, m = 0;
                double v = 0.0;
                dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, &v);
                for (d = dpa.valuemin; d <= dpa.valuemax; )
                {
                    DCAM_PROPERTYVALUETEXT dpvt = new DCAM_PROPERTYVALUETEXT();
                    dpvt.iProp = DCAM_IDPROP_TRIGGERPOLARITY;
                    dpvt.value = d;
                    bool bText;
                    fixed (byte* pBy = by)
                    {
                        dpvt.text = pBy;
                        dpvt.textbytes = 256;
                        dpvt.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYVALUETEXT));
                        bText = dcam_getpropertyvaluetext(hDCAM, &dpvt);
                    }
                    if (bText)
                    {
                        System.Text.ASCIIEncoding coder = new System.Text.ASCIIEncoding();
                        String s = coder.GetString(by).Split('\0')[0];
                        comboBox4.Items.Add(s);
                    }
                    if (d == v)
                    {
                        m = n;
                    }
                    TriggerPolarity[n] = (int)d;
                    n++;
                    if (!dcam_querypropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, &d, DCAMPROP_OPTION_NEXT))
                    {
                        break;
                    }
                } //for
                comboBox4.SelectedIndex = m;
            }
            else
            {
                comboBox4.Enabled = false;
            }
            return bo;
        }

        private bool SetTriggerPolarity(int nMode)
        {
            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERPOLARITY, nMode);

            return bo;
        }

        /// <summary>
        /// Same enumeration pattern, filling TriggerSource and comboBox2; Form1_Load and
        /// Form1_FormClosed both use TriggerSource[0] as the source to apply.
        /// </summary>
        private unsafe bool CheckTriggerSource()
        {

            bool bo = false;
            double d = 0.0;
            TriggerSource = new int[8];

            byte[] by = new byte[256];

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_TRIGGERSOURCE;

            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                comboBox2.Items.Clear();
                int n = 0, m = 0;
                double v = 0.0;
                dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERSOURCE, &v);
                for (d = dpa.valuemin; d <= dpa.valuemax; )
                {
                    DCAM_PROPERTYVALUETEXT dpvt = new DCAM_PROPERTYVALUETEXT();
                    dpvt.iProp = DCAM_IDPROP_TRIGGERSOURCE;
                    dpvt.value = d;
                    bool bText;
                    fixed (byte* pBy = by)
                    {
                        dpvt.text = pBy;
                        dpvt.textbytes = 256;
                        dpvt.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYVALUETEXT));
                        bText = dcam_getpropertyvaluetext(hDCAM, &dpvt);
                    }
                    if (bText)
                    {
                        System.Text.ASCIIEncoding coder = new System.Text.ASCIIEncoding();
                        String s = coder.GetString(by).Split('\0')[0];
                        comboBox2.Items.Add(s);
                    }
                    if (d == v)
                    {
                        m = n;
                    }
                    TriggerSource[n] = (int)d;
                    n++;
                    if (!dcam_querypropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERSOURCE, &d, DCAMPROP_OPTION_NEXT))
                    {
                        break;
                    }
                } //for
                comboBox2.Enabled = true;
                comboBox2.SelectedIndex = m;
            }
            else
            {
                comboBox2.Enabled = false;
            }
            return bo;
        }

        /// <summary>
        /// d is only written by the native call; the cast result is what the camera reported.
        /// </summary>
        private unsafe int GetTriggerSource()
        {
            double d;

            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERSOURCE, &d);

            return (int)d;
        }

        private bool SetTriggerSource(int nMode)
        {
            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGERSOURCE, nMode);
            return bo;
        }

        /// <summary>
        /// Lists the allowed bits per channel in comboBox5. If the property range is a single
        /// value, that value is the only, locked choice; otherwise only the minimum and maximum are
        /// offered, as ADbits[0] and ADbits[1].
        /// </summary>
        private unsafe bool CheckBitsPixel()
        {
            bool bo = false;
            ADbits = new int[2];

            DCAM_PROPERTYATTR dpa = new DCAM_PROPERTYATTR();
            dpa.cbSize = Marshal.SizeOf(typeof(DCAM_PROPERTYATTR));
            dpa.iProp = DCAM_IDPROP_BITSPERCHANNEL;
            bo = dcam_getpropertyattr(hDCAM, &dpa);
            if (bo)
            {
                comboBox5.Items.Clear();
                comboBox5.Enabled = true;
                // With min equal to max there is nothing to choose, so the combo is disabled after
                // showing the single value.
                if (dpa.valuemin == dpa.valuemax)    // only dcam-ver2.0 or after
                {
                    ADbits[0] = (int)dpa.valuemin;
                    comboBox5.Items.Add(ADbits[0].ToString());
                    comboBox5.SelectedIndex = 0;
                    comboBox5.Enabled = false;
                }
                else
                {
                    double d = 0.0;
                    dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_BITSPERCHANNEL, &d);
                    ADbits[0] = (int)dpa.valuemin;
                    comboBox5.Items.Add(ADbits[0].ToString());
                    ADbits[1] = (int)dpa.valuemax;
                    comboBox5.Items.Add(ADbits[1].ToString());
                    // Any current value other than the exact minimum selects the maximum entry,
                    // index 1.
                    if (d == dpa.valuemin)
                    {
                        comboBox5.SelectedIndex = 0;
                    }
                    else
                    {
                        comboBox5.SelectedIndex = 1;
                    }
                }
            }
            return bo;
        }

        private bool SetBitsPixel(int Bits)
        {
            bool bo = false;
            bo = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_BITSPERCHANNEL, Bits);

            return bo;
        }

        /// <summary>
        /// Rereads the camera's grey-level range and applies only the Maximum of both control sets.
        /// The stored LUT limits that the controls' handlers write back are first brought into the
        /// new range (the minimum below the maximum); lowering Maximum below a control's Value then
        /// clamps that Value, so the controls follow a smaller range. Minimum is left unchanged.
        /// </summary>
        private unsafe bool CheckDataRange()
        {
            // The range is read into up (upper limit) and down (lower limit). On failure, no field
            // or control changes.
            bool bo = false;
            int up, down;
            bo = dcam_getdatarange(hDCAM, &up, &down);
            if (bo)
            {
                m_nCameraMinVal = down;
                m_nCameraMaxVal = up;
                // Example: with stored limits 100 and 65535 and a new upper limit of 4095, the
                // maximum becomes 4095 and the minimum stays 100. A stored minimum of 5000 would
                // become 4094, keeping it one below the maximum.
                nMaxLutVal = Math.Min(nMaxLutVal, up);
                nMinLutVal = Math.Min(nMinLutVal, nMaxLutVal - 1);
                m_nTDIMaxLut = Math.Min(m_nTDIMaxLut, up);
                m_nTDIMinLut = Math.Min(m_nTDIMinLut, m_nTDIMaxLut - 1);
                // image
                numericUpDown22.Maximum = (decimal)up;
                numericUpDown23.Maximum = (decimal)up;
                trackBar5.Maximum = up;
                trackBar6.Maximum = up;

                // new image
                nUpDownMin.Maximum = (decimal)up;
                nUpDownMax.Maximum = (decimal)up;
                trackMin.Maximum = up;
                trackMax.Maximum = up;
            }
            return bo;
        }

    }
}

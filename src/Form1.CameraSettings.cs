/*
 * Queries the camera driver through dcam_* calls on the shared handle hDCAM and loads Form1's
 * combo boxes, numeric boxes and track bars with each supported setting's valid values and current
 * value, disabling controls for settings the driver does not report. The Check* methods read
 * capability bits or property attributes and fill the UI; the Set* methods write one value back to
 * the driver. Several Check* methods also fill int arrays (ScanSpeed, TrigModes, TDIReadoutDir,
 * TDICaptureMode, TrigMode, WhiteBalance) whose positions follow the combo items, so a selected
 * index can be turned back into a device value. CheckShadingDataMemory sets m_bShadingMemory,
 * which CheckShadingCorrection reads, and CheckBitsType sets bColor, which SetGain reads, so those
 * pairs depend on call order. The remaining handlers send stage and serial-port commands and show
 * each returned status code in textBox10.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;

namespace TDIDemo
{
	public unsafe partial class Form1 : System.Windows.Forms.Form
	{
	    /// <summary>
	    /// Builds the binning list: "1x1" always comes first, then one item per capability flag, in
	    /// ascending order. ncnt counts only the added items, so trackBar3 gets one step per combo
	    /// entry; flags for 2 and 4 give items 1x1, 2x2, 4x4 and a track bar range of 0..2. The
	    /// method returns true in every case.
	    /// </summary>
	    unsafe bool CheckBinning()
	    {
	        int         ncnt = 0 ;
	        // Starts at zero so that, if the driver leaves it unwritten, only "1x1" is offered.
	        int         nbinning = 0;

	        dcam_getcapability( hDCAM , &nbinning, 0 );

	        comboBox3.Items.Clear();
	        comboBox3.Items.Add( "1x1" );

	        if( ( nbinning & DCAM_CAPABILITY_BINNING_2 ) != 0 ){
	            comboBox3.Items.Add( "2x2" );
	            ncnt ++;
	        }
	        if( ( nbinning & DCAM_CAPABILITY_BINNING_4 ) != 0 ){
	            comboBox3.Items.Add( "4x4" );
	            ncnt ++;
	        }
	        if( ( nbinning & DCAM_CAPABILITY_BINNING_8 ) != 0 ){
	            comboBox3.Items.Add( "8x8" );
	            ncnt ++;
	        }
	        if( ( nbinning & DCAM_CAPABILITY_BINNING_16 ) != 0 ){
	            comboBox3.Items.Add( "16x16" );
	            ncnt ++;
	        }
	        if( ( nbinning & DCAM_CAPABILITY_BINNING_32 ) != 0 ){
	            comboBox3.Items.Add( "32x32" );
	            ncnt ++;
	        }

	        int     nIndex;
	        string  str;
	        // Turns the current binning factor into the same text used for the items; any factor
	        // other than 2, 4, 8, 16 or 32 is shown as "1x1".
	        dcam_getbinning( hDCAM, &nIndex );
	        if(nIndex == 2){
	            str = "2x2";
	        }
	        else if(nIndex == 4){
	            str = "4x4";
	        }
	        else if(nIndex == 8){
	            str = "8x8";
	        }
	        else if(nIndex == 16){
	            str = "16x16";
	        }
	        else if(nIndex == 32){
	            str = "32x32";
	        }
	        else{
	            str = "1x1";
	        }
	        // Selection is by text match, so if the current binning was not among the reported
	        // capabilities, the combo's selection is left as it was.
	        for(int i = 0; i < comboBox3.Items.Count; i++){
	            if(str == comboBox3.Items[i].ToString()){
	                comboBox3.SelectedIndex = i;
	                break;
	            }
	        }

	        trackBar3.Minimum = 0;
	        trackBar3.Maximum = ncnt;
	        return true;
	    }
	
	    /// <summary>
	    /// Reads the sensor's frame readout time and shows it in label36 with twelve decimals, in
	    /// seconds. The header size and id tell the driver which structure is being passed.
	    /// </summary>
	    unsafe bool CheckFrameRate()
	    {
	        bool    ret = false;

	        DCAM_PARAM_FRAME_READOUT_TIME_INQ   param;
	        param.hdr.cbSize    = (uint)sizeof(DCAM_PARAM_FRAME_READOUT_TIME_INQ);
	        param.hdr.id        = DCAM_IDPARAM_FRAME_READOUT_TIME_INQ;

	        ret = dcam_extended( hDCAM, DCAM_IDMSG_GETPARAM, &param, param.hdr.cbSize );

	        // The label is written whether or not the driver call succeeded.
	        label36.Text = "Frame readout time=" + param.framereadouttime.ToString("F12") + "sec";

	        return ret ;
	    }

        /// <summary>
        /// Reads the exposure range in seconds, converts it to milliseconds, and configures both
        /// numericUpDown8 and nUpDownExp the same way. A range of 0.0001 to 10 s becomes 0.1 to
        /// 10000 ms, shown as "Range(0.10000000...10000)". The current exposure is kept in
        /// dfExposureTime in seconds; nothing changes on the UI when the inquiry fails.
        /// </summary>
        unsafe bool GetExposureRange()
        {
            bool bexp = false;

            DCAM_PARAM_FEATURE_INQ      param ;
            double                      dMin = 0;
            double                      dMax = 0;

            param.hdr.cbSize    = (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ;
            param.hdr.id        = DCAM_IDPARAM_FEATURE_INQ ;
            param.featureid     = DCAM_IDFEATURE_EXPOSURETIME ;
            param.hdr.iFlag     = 127 ;

            //Get the Exposure Time Range
            bexp = dcam_extended( hDCAM, DCAM_IDMSG_GETPARAM, &param, (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ) ;
            if(bexp){
                // The driver reports seconds; multiplying by 1000 gives the milliseconds that the
                // numeric boxes use.
                dMin = param.min * 1000.0f;
                dMax = param.max * 1000.0f;
                label22.Text = "Range(" + dMin.ToString("F8") + "..." + dMax.ToString("F0") + ")";

                double dExpTime = 0.0 ;
                dcam_getexposuretime(hDCAM, &dExpTime);
                dfExposureTime = dExpTime ;
                numericUpDown8.Minimum = (decimal)dMin;
                numericUpDown8.Maximum = (decimal)dMax;
                numericUpDown8.Increment = 1 ;

                // The limits are widened to include the current exposure before Value is set,
                // because assigning a NumericUpDown value outside Minimum..Maximum throws
                // ArgumentOutOfRangeException. A current 20 s exposure with a 10000 ms maximum
                // raises Maximum to 20000.
                if( dMin > (dfExposureTime * 1000) ){
                    numericUpDown8.Minimum = (decimal)(dfExposureTime * 1000) ;
                }
                if( dMax < (dfExposureTime * 1000) ){
                    numericUpDown8.Maximum = (decimal)(dfExposureTime * 1000) ;
                }
                numericUpDown8.Value = (decimal)(dfExposureTime * 1000) ;

                // Repeats the same range, widening and value setup for the second exposure
                // control.
                labelExp.Text = "Range(" + dMin.ToString("F8") + "..." + dMax.ToString("F0") + ")";
                nUpDownExp.Minimum = (decimal)dMin;
                nUpDownExp.Maximum = (decimal)dMax;
                nUpDownExp.Increment = 1 ;

                if( dMin > (dfExposureTime * 1000) ){
                    nUpDownExp.Minimum = (decimal)(dfExposureTime * 1000) ;
                }
                if( dMax < (dfExposureTime * 1000) ){
                    nUpDownExp.Maximum = (decimal)(dfExposureTime * 1000) ;
                }
                nUpDownExp.Value = (decimal)(dfExposureTime * 1000) ;

            }
            return( bexp );
        }


        /// <summary>
        /// Same exposure inquiry without touching the UI, returning the limits in milliseconds
        /// through the caller's pointers. On failure the pointed-to values are not written.
        /// </summary>
        unsafe bool GetExposureRange(double* dMin, double* dMax)
        {
            bool bexp = false;

            DCAM_PARAM_FEATURE_INQ      param;

            param.hdr.cbSize    = (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ;
            param.hdr.id        = DCAM_IDPARAM_FEATURE_INQ ;
            param.featureid     = DCAM_IDFEATURE_EXPOSURETIME ;
            param.hdr.iFlag     = 127 ;

            //Get the Exposure Time Range
            bexp = dcam_extended( hDCAM, DCAM_IDMSG_GETPARAM, &param, (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ) ;
            if(bexp){
                *dMin = param.min * 1000.0f ;
                *dMax = param.max * 1000.0f ;
            }
            return( bexp );
        }

        /// <summary>
        /// Returns the raw driver exposure, which is not scaled to milliseconds the way the range
        /// overload is. The output is zeroed first, so a caller reading it after a failed call sees
        /// 0.0 unless the driver wrote something.
        /// </summary>
        unsafe bool GetExposureValue( double* dExp )
        {
            bool    bexp = false;

            *dExp = 0.0;
            bexp = dcam_getexposuretime(hDCAM, dExp);
           
            return( bexp );
        }

        /// <summary>
        /// Stores the request in m_dExposureTime before sending it, so the field holds the
        /// requested value even when the driver rejects it. The value goes to the driver unscaled,
        /// in the driver's own unit.
        /// </summary>
        bool SetExposureValue( double dExp )
        {
            bool    bexp = false;

            m_dExposureTime = dExp;
            bexp = dcam_setexposuretime(hDCAM, m_dExposureTime);
            
            return( bexp );
        }

	    /// <summary>
	    /// Asks the driver for the gain feature's range. If the inquiry fails, the gain label,
	    /// numeric box and track bar are disabled; otherwise both controls get the reported limits,
	    /// truncated to int.
	    /// </summary>
	    unsafe bool CheckGain()
	    {
	        bool bgain = false;

	        DCAM_PARAM_FEATURE_INQ param ;
	
	        param.hdr.cbSize    = (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ;
	        param.hdr.id        = DCAM_IDPARAM_FEATURE_INQ ;
	        param.featureid     = DCAM_IDFEATURE_GAIN ;
	        param.hdr.iFlag     = 127 ;
	
	        bool ret = dcam_extended( hDCAM, DCAM_IDMSG_GETPARAM, &param, (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ) ;
	        if( ret ){
	            bgain = true;
	        }
	
	        if(!bgain){
	            label14.Enabled = false;
	            numericUpDown11.Enabled = false;
	            trackBar4.Enabled = false;
	        }
	        else{
	            numericUpDown11.Maximum = (int)(param.max);
	            numericUpDown11.Minimum = (int)param.min;
	            trackBar4.Maximum = (int)param.max;
	            trackBar4.Minimum = (int)param.min;
	        }
	
	        return(bgain);
	    }

	    /// <summary>
	    /// Gets the gain range from the contrast-gain property attribute rather than the feature
	    /// inquiry, and writes the same numericUpDown11 and trackBar4 limits, so whichever of this
	    /// and CheckGain runs last decides them. On failure it also disables the per-channel RGB
	    /// gain controls.
	    /// </summary>
	    unsafe bool CheckGainProp()
	    {
	        bool bgain = false;
	
	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_CONTRASTGAIN;
	        bgain = dcam_getpropertyattr(hDCAM, &attr);
	        if(bgain){
	            numericUpDown11.Maximum = (int)(attr.valuemax);
	            numericUpDown11.Minimum = (int)attr.valuemin;
	            trackBar4.Maximum = (int)attr.valuemax;
	            trackBar4.Minimum = (int)attr.valuemin;
	        }
	        else{
	            chkGainRGB.Enabled = false;
	            radioGainR.Enabled = false;
	            radioGainG.Enabled = false;
	            radioGainB.Enabled = false;

	            numericUpDown11.Enabled = false;
	            trackBar4.Enabled = false;

	        }
	        return(bgain);
	    }

        /// <summary>
        /// For a color camera (bColor, set by CheckBitsType), writes red, green and blue gain: all
        /// three get m_nGain when chkGainRGB is checked, otherwise each gets its own entry of
        /// m_nGainRGB. A monochrome camera gets the single contrast-gain property. Because bgain is
        /// overwritten, the color path returns only the blue call's result.
        /// </summary>
        bool SetGain()
        {
            bool bgain = false;
     
            if(bColor){
                if(chkGainRGB.Checked){
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_R, m_nGain );
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_G, m_nGain );
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_B, m_nGain );
                }
                else{
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_R, m_nGainRGB[0] );
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_G, m_nGainRGB[1] );
                    bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN_B, m_nGainRGB[2] );
                }
            }
            else{
                bgain = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_CONTRASTGAIN, m_nGain );
            }
            return( bgain );
        }

	    /// <summary>
	    /// Same pattern as CheckGain for the sensitivity feature, driving label15, numericUpDown9
	    /// and trackBar2.
	    /// </summary>
	    unsafe bool CheckSensitivity()
	    {
	        bool bSSM = false;

	        DCAM_PARAM_FEATURE_INQ param ;
	
	        param.hdr.cbSize    = (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ;
	        param.hdr.id        = DCAM_IDPARAM_FEATURE_INQ ;
            param.featureid = DCAM_IDFEATURE_SENSITIVITY;
            param.hdr.iFlag     = 127 ;
	
	        bool ret = dcam_extended( hDCAM, DCAM_IDMSG_GETPARAM, &param, (uint)sizeof(DCAM_PARAM_FEATURE_INQ) ) ;
	        if( ret ){
	            bSSM = true;
	        }
	
	        if(!bSSM){
	            label15.Enabled = false;
	            numericUpDown9.Enabled = false;
	            trackBar2.Enabled = false;

	        }
	        else{
	            numericUpDown9.Maximum = (int)(param.max);
	            numericUpDown9.Minimum = (int)(param.min);
	            trackBar2.Maximum = (int)(param.max);
	            trackBar2.Minimum = (int)(param.min);
	        }
	        
	        return(bSSM);
	    }
	    
	    /// <summary>
	    /// Lists readout speeds by starting at the attribute's valuemin and asking the driver for
	    /// each next valid value until the query fails or the value passes valuemax. With min 1,
	    /// max 3 and next values 2 and 3, the combo shows "1", "2", "3" and ScanSpeed holds {1, 2,
	    /// 3}. The item matching the current speed is selected; if none matches, the first is.
	    /// </summary>
	    unsafe bool CheckScanSpeed()
	    {
	        bool bScanSpeed = false;
	        double  dVal = 0;
            // Eight slots, so this relies on the property having no more than eight valid values;
            // a ninth would go past the array end.
            ScanSpeed = new int[8] ;
	

	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_READOUTSPEED;
	
	        bScanSpeed = dcam_getpropertyattr(hDCAM, &attr);
	        if(bScanSpeed){
	            cmbScanSpeed.Items.Clear();
	            int cnt = 0;
	            int index = 0;
	            double dValue = 0;
	            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_READOUTSPEED, &dValue );
	            dVal = attr.valuemin;
	            while( dVal <= attr.valuemax ){
	                cmbScanSpeed.Items.Add( dVal.ToString() );
	                if(dVal == dValue){
	                    index = cnt ;
	                }
                    // Keeps the device value at the same position as its combo item, so
                    // ScanSpeed[SelectedIndex] gives the value to send back.
                    ScanSpeed[cnt] = (int)dVal ;
	                cnt ++;
	                if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_READOUTSPEED, &dVal, DCAMPROP_OPTION_NEXT )){
	                    break;
	                }
	            }
	            cmbScanSpeed.SelectedIndex = index;
	        }
	        else{
	            cmbScanSpeed.Enabled = false;
	        }
	        return( bScanSpeed );
	    }

        /// <summary>
        /// The argument is written as the property value itself, not as a combo index; ScanSpeed
        /// maps a cmbScanSpeed index to such a value.
        /// </summary>
        bool SetScanSpeed(int nSpeed)
        {
            bool bScan = false;
            bScan = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_READOUTSPEED, nSpeed );
            return(bScan);
        }


	    /// <summary>
	    /// 0 selects negative polarity and any other value positive, matching comboBox4's order as
	    /// set in CheckTriggerModes (0 = negative, 1 = positive).
	    /// </summary>
	    bool SetTriggerModePolarity(int nTrigMode)
	    {
	        bool sPol = false;

	        if(nTrigMode == 0){
	            sPol = dcam_settriggerpolarity( hDCAM, DCAM_TRIGPOL_NEGATIVE );
	        }
	        else{
	            sPol = dcam_settriggerpolarity( hDCAM, DCAM_TRIGPOL_POSITIVE );
	        }
	        return(sPol);
	    }

	    /// <summary>
	    /// Builds the trigger list from the capability bitmask: "Internal" is always entry 0, then
	    /// one entry per supported flag. TrigModes stores the matching mode constant at the same
	    /// position. Returns true only if at least one mode besides Internal is available.
	    /// </summary>
	    unsafe bool CheckTriggerModes()
	    {
	        bool sTrigMode = false;
	        int  cnt = 0;
	        int  trigoperation;
	        bool ret = dcam_getcapability(hDCAM, &trigoperation, 0 );
	        // A failed capability query returns before the combo is cleared, so its previous items
	        // stay.
	        if(!ret){
	            return( false );
	        }

	        //add the supporting modes
            TrigModes = new int[16] ;

	        comboBox2.Items.Clear();
	        comboBox2.Items.Add( "Internal" );
            TrigModes[cnt] = DCAM_TRIGMODE_INTERNAL;
	        cnt++;

	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_EDGE ) != 0 ){
	            comboBox2.Items.Add( "External Edge" );
	            TrigModes[cnt] = DCAM_TRIGMODE_EDGE;
	            cnt++;
	        }
	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_LEVEL ) != 0 ){
	            comboBox2.Items.Add( "External Level" );
	            TrigModes[cnt] = DCAM_TRIGMODE_LEVEL;
	            cnt++;
	        }
	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_SOFTWARE ) != 0 ){
	            comboBox2.Items.Add( "Software" );
	            TrigModes[cnt] = DCAM_TRIGMODE_SOFTWARE;
	            cnt++;
	        }
	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_START ) != 0 ){
	            comboBox2.Items.Add( "Start" );
	            TrigModes[cnt] = DCAM_TRIGMODE_START;
	            cnt++;
	        }
	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_SYNCREADOUT ) != 0 ){
	            comboBox2.Items.Add( "Sync Readout" );
	            TrigModes[cnt] = DCAM_TRIGMODE_SYNCREADOUT;
	            cnt++;
	        }

	        if( ( trigoperation & DCAM_CAPABILITY_TRIGGER_TDI ) != 0 ){
	            comboBox2.Items.Add( "TDI" );
	            TrigModes[cnt] = DCAM_TRIGMODE_TDI;
	            cnt++;
	        }

	        if( ( trigoperation  & DCAM_CAPABILITY_TRIGGER_TDIINTERNAL) != 0 ){
	            comboBox2.Items.Add( "TDI Internal" );
	            TrigModes[cnt] = DCAM_TRIGMODE_TDIINTERNAL;
	            cnt++;
	        }
	        // Always starts on "Internal", whatever mode the camera is currently in.
	        comboBox2.SelectedIndex = 0;

	        // get trigger polarity
	        int trigPol;
	        // comboBox4 is not filled here; it must already hold the negative and positive entries
	        // at positions 0 and 1. On failure its selection is left unchanged.
	        ret = dcam_gettriggerpolarity( hDCAM, &trigPol );
	        if(ret){
	            if(trigPol == DCAM_TRIGPOL_NEGATIVE){
	                comboBox4.SelectedIndex = 0;
	            }
	            else{
	                comboBox4.SelectedIndex = 1;
	            }
	        }

	        if( cnt > 1 ){
	            sTrigMode = true;
	        }

	        return( sTrigMode );
	    }

	    /// <summary>
	    /// Bits types 2, 4 and 8 mark the camera as color; any other value, including the 0 left
	    /// after a failed call, marks it monochrome. It then allocates one image buffer per plane
	    /// of cxImage*cyImage elements, so those sizes and nDataBits must be set before calling;
	    /// 640x480 gives 307200 elements per buffer.
	    /// </summary>
	    unsafe bool CheckBitsType()
	    {
	        bool ret = false;

	        int nValue = 0 ;
	        ret = dcam_getbitstype( hDCAM, &nValue );
	        switch( nValue ){
	        case 2 :
	        case 4 :
	        case 8 :
	            bColor = true;
	            break;
	        default :
	            bColor = false;
	            break;
	        }

	        if(bColor){
	            imgBufR = new short[ cxImage * cyImage ];
	            imgBufG = new short[ cxImage * cyImage ];
	            imgBufB = new short[ cxImage * cyImage ];
	        }
	        else{
	            // A monochrome image gets a short buffer when nDataBits is 16 and a byte buffer
	            // for any other depth.
	            if( nDataBits == 16 ){
	                imgBufBW = new short[ cxImage * cyImage ];
	            }
	            else{
	                imgBufBW8 = new byte[ cxImage * cyImage ];
	            }
	        }

	        return( ret ) ;
	    }

        /// <summary>
        /// Lists readout directions using the same next-value walk as CheckScanSpeed, but asks the
        /// driver for each value's display text instead of showing the number.
        /// </summary>
        unsafe bool CheckReadoutDirection()
	    {
	        bool    bScanDir = false;
	        double  dVal = 0;
            TDIReadoutDir = new int[8] ;
            // One 256-byte buffer is reused for every value; a shorter name leaves bytes of the
            // previous one after its terminating NUL, which the Split below discards.
            byte[]  name = new byte[256];


	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_READOUT_DIRECTION;
	
	        // get valid value table
	
	        bScanDir = dcam_getpropertyattr(hDCAM, &attr);
	
	        if(bScanDir){
	            comboBox9.Items.Clear();
	            int cnt = 0;
	            int index = 0;
	            double dValue = 0;
	            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_READOUT_DIRECTION, &dValue );
	            dVal = attr.valuemin;
	            while( dVal <= attr.valuemax ){

	                DCAM_PROPERTYVALUETEXT vtext ;
	                vtext.iProp = DCAM_IDPROP_READOUT_DIRECTION;
	                vtext.value = dVal ;
                    bool bText;
                    // The buffer is pinned only while the driver fills it; vtext.text must not be
                    // used after the fixed block ends.
                    fixed (byte* p = name) {
                        vtext.text = p;
                        vtext.textbytes = 256 ;
                        vtext.cbSize = sizeof(DCAM_PROPERTYVALUETEXT) ;
                        bText = dcam_getpropertyvaluetext(hDCAM, &vtext);
                    }

	                // When the text lookup fails, no item is added, but the value still takes a
	                // slot in TDIReadoutDir below, so combo positions and array positions only
	                // line up while every lookup succeeds.
	                if(bText){
                        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                        // Decodes as ASCII and keeps only the text before the first NUL.
                        String strText = ascii.GetString(name).Split('\0')[0];
	                    comboBox9.Items.Add(strText);
	                }

	                if(dVal == dValue){
	                    index = cnt ;
	                }
                    TDIReadoutDir[cnt] = (int)dVal ;
	                cnt ++;
	                if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_READOUT_DIRECTION, &dVal, DCAMPROP_OPTION_NEXT )){
	                    break;
	                }
	            }
	            comboBox9.SelectedIndex = index;
	        }
	        else{
	            comboBox9.Enabled = false;
	        }
	        return( bScanDir );
	    }

        /// <summary>
        /// Writes a device value such as one taken from TDIReadoutDir, not a combo index.
        /// </summary>
        bool SetReadoutDirection(int nDirection)
        {
            bool bScanDir = false;
            bScanDir = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_READOUT_DIRECTION, nDirection );
            return(bScanDir);
        }

        /// <summary>
        /// Enables the shading controls only when the shading-correction property exists and bit
        /// 512 of its attribute word is set; otherwise it disables all four and returns false. When
        /// enabled, the two memory combos follow m_bShadingMemory, so CheckShadingDataMemory has to
        /// run first for them to be enabled.
        /// </summary>
        unsafe bool CheckShadingCorrection()
        {
            bool bShading = false;

	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_SHADINGCORRECTION;
	
	        bShading = dcam_getpropertyattr(hDCAM, &attr);
            if(!bShading){
                checkBox3.Enabled = false;
                comboBox10.Enabled = false;
                button41.Enabled = false;
                comboBox11.Enabled = false;
                return(false);
            }

            if( (attr.attribute & 512) == 0 ){
                checkBox3.Enabled = false;
                comboBox10.Enabled = false;
                button41.Enabled = false;
                comboBox11.Enabled = false;
                return(false);
            }
            else{
                checkBox3.Enabled = true;
                button41.Enabled = true;

                if(m_bShadingMemory){
                    comboBox10.Enabled = true;
                    comboBox11.Enabled = true;
                }
                else{
                    comboBox10.Enabled = false;
                    comboBox11.Enabled = false;
                }
            }
            return(bShading);
        }

        /// <summary>
        /// Fills comboBox10 and comboBox11 with the same valid calibration-memory values, stored as
        /// double objects, selects the current one in both, and records in m_bShadingMemory whether
        /// the property exists.
        /// </summary>
        unsafe bool CheckShadingDataMemory()
        {
            bool bMemory = false;

	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_SHADINGCALIBDATAMEMORY;
	
	        bMemory = dcam_getpropertyattr(hDCAM, &attr);
            if(bMemory){
                int cnt = 0, index = 0;

                double dValue = 0;
                dcam_getpropertyvalue( hDCAM, DCAM_IDPROP_SHADINGCALIBDATAMEMORY, &dValue );
                comboBox10.Items.Clear();
                comboBox11.Items.Clear();
                double dVal = attr.valuemin;
                
                while( dVal <= attr.valuemax ){
                    comboBox10.Items.Add( dVal );
                    comboBox11.Items.Add( dVal );
                    if(dVal == dValue){
                        index = cnt ;
                    }
                    cnt ++;
                    if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_SHADINGCALIBDATAMEMORY, &dVal, DCAMPROP_OPTION_NEXT )){
                        break;
                    }
                }
                comboBox10.Enabled = true;
                comboBox11.Enabled = true;
                comboBox10.SelectedIndex = index;
                comboBox11.SelectedIndex = index;

                // CheckShadingCorrection reads this flag to decide whether the memory combos stay
                // enabled.
                m_bShadingMemory = true;
            }
            else{
                comboBox10.Enabled = false;
                comboBox11.Enabled = false;
                m_bShadingMemory = false;
            }

            return(bMemory);
        }

        /// <summary>
        /// Lists capture modes with their driver text, in the same way as CheckReadoutDirection,
        /// keeping the device values in TDICaptureMode.
        /// </summary>
        unsafe bool CheckCaptureMode()
	    {
	        bool    bCaptureMode = false;
	        double  dVal = 0;
            TDICaptureMode = new int[8] ;
            byte[]  name = new byte[256];


	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_CAPTUREMODE;
	
	        // get valid value table
	
	        bCaptureMode = dcam_getpropertyattr(hDCAM, &attr);
	
	        if(bCaptureMode){
	            comboBox22.Items.Clear();
	            int cnt = 0;
	            int index = 0;
	            double dValue = 0;
	            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_CAPTUREMODE, &dValue );
	            dVal = attr.valuemin;
	            while( dVal <= attr.valuemax ){

	                DCAM_PROPERTYVALUETEXT vtext ;
	                vtext.iProp = DCAM_IDPROP_CAPTUREMODE;
	                vtext.value = dVal ;
                    bool bText;
                    fixed (byte* p = name) {
                        vtext.text = p;
                        vtext.textbytes = 256 ;
                        vtext.cbSize = sizeof(DCAM_PROPERTYVALUETEXT) ;
                        bText = dcam_getpropertyvaluetext(hDCAM, &vtext);
                    }

	                if(bText){
                        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                        String strText = ascii.GetString(name).Split('\0')[0];
	                    comboBox22.Items.Add(strText);
	                }

	                if(dVal == dValue){
	                    index = cnt ;
	                }
                    TDICaptureMode[cnt] = (int)dVal ;
	                cnt ++;
	                if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_CAPTUREMODE, &dVal, DCAMPROP_OPTION_NEXT )){
	                    break;
	                }
	            }
	            // If valuemin is above valuemax the loop never runs and the combo stays empty;
	            // setting SelectedIndex to 0 on an empty combo would throw, hence the check.
	            if(cnt >= 1){
	                comboBox22.SelectedIndex = index;
	            }
	        }
	        else{
	            comboBox22.Enabled = false;
	        }
	        return( bCaptureMode );
	    }

        /// <summary>
        /// Reads the internal frame interval straight into the caller's pointer; the pointer must
        /// be valid.
        /// </summary>
        unsafe bool GetFrameInterval( double* dFrameInterval )
        {
            bool bInterval = false;


            bInterval = dcam_getpropertyvalue( hDCAM, DCAM_IDPROP_INTERNAL_FRAMEINTERVAL, dFrameInterval );

            return(bInterval);
        }

        /// <summary>
        /// Property-based trigger mode list with driver text, stored in TrigMode, which is separate
        /// from the capability-based TrigModes filled by CheckTriggerModes. On success it also
        /// re-enables cmbTrigMode.
        /// </summary>
        unsafe bool CheckTriggerMode()
	    {
	        bool    bTrigMode = false;
	        double  dVal = 0;
            TrigMode = new int[8] ;
            byte[]  name = new byte[256];


	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_TRIGGER_MODE;
	
	        // get valid value table
	
	        bTrigMode = dcam_getpropertyattr(hDCAM, &attr);
	
	        if(bTrigMode){
	            cmbTrigMode.Items.Clear();
	            int cnt = 0;
	            int index = 0;
	            double dValue = 0;
	            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGER_MODE, &dValue );
	            dVal = attr.valuemin;
	            while( dVal <= attr.valuemax ){

	                DCAM_PROPERTYVALUETEXT vtext ;
	                vtext.iProp = DCAM_IDPROP_TRIGGER_MODE;
	                vtext.value = dVal ;
                    bool bText;
                    fixed (byte* p = name) {
                        vtext.text = p;
                        vtext.textbytes = 256 ;
                        vtext.cbSize = sizeof(DCAM_PROPERTYVALUETEXT) ;
                        bText = dcam_getpropertyvaluetext(hDCAM, &vtext);
                    }

	                if(bText){
                        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                        String strText = ascii.GetString(name).Split('\0')[0];
	                    cmbTrigMode.Items.Add(strText);
	                }

	                if(dVal == dValue){
	                    index = cnt ;
	                }
                    TrigMode[cnt] = (int)dVal ;
	                cnt ++;
	                if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_TRIGGER_MODE, &dVal, DCAMPROP_OPTION_NEXT )){
	                    break;
	                }
	            }
	            cmbTrigMode.Enabled = true;
	            cmbTrigMode.SelectedIndex = index;
	        }
	        else{
	            cmbTrigMode.Enabled = false;
	        }
	        return( bTrigMode );
	    }

        /// <summary>
        /// Writes a device value such as one taken from TrigMode.
        /// </summary>
        bool SetTriggerMode(int nTrigMode)
        {
            bool bTrig = false;
            bTrig = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_TRIGGER_MODE, nTrigMode );
            return(bTrig);
        }

        /// <summary>
        /// Lists white balance modes with driver text, storing the device values in WhiteBalance at
        /// the combo positions.
        /// </summary>
        unsafe bool CheckWhiteBalance()
	    {
	        bool    bWhiteBalance = false;
	        double  dVal = 0;
            WhiteBalance = new int[8] ;
            byte[]  name = new byte[256];


	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_WHITEBALANCEMODE;
	
	        // get valid value table
	
	        bWhiteBalance = dcam_getpropertyattr(hDCAM, &attr);
	
	        if(bWhiteBalance){
	            cmbWhite.Items.Clear();
	            int cnt = 0;
	            int index = 0;
	            double dValue = 0;
	            dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_WHITEBALANCEMODE, &dValue );
	            dVal = attr.valuemin;
	            while( dVal <= attr.valuemax ){

	                DCAM_PROPERTYVALUETEXT vtext ;
	                vtext.iProp = DCAM_IDPROP_WHITEBALANCEMODE;
	                vtext.value = dVal ;
                    bool bText;
                    fixed (byte* p = name) {
                        vtext.text = p;
                        vtext.textbytes = 256 ;
                        vtext.cbSize = sizeof(DCAM_PROPERTYVALUETEXT) ;
                        bText = dcam_getpropertyvaluetext(hDCAM, &vtext);
                    }

	                if(bText){
                        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                        String strText = ascii.GetString(name).Split('\0')[0];
	                    cmbWhite.Items.Add(strText);
	                }

	                if(dVal == dValue){
	                    index = cnt ;
	                }
                    WhiteBalance[cnt] = (int)dVal ;
	                cnt ++;
	                if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_WHITEBALANCEMODE, &dVal, DCAMPROP_OPTION_NEXT )){
	                    break;
	                }
	            }
	            cmbWhite.SelectedIndex = index;
	        }
	        else{
	            cmbWhite.Enabled = false;
	        }
	        return( bWhiteBalance );
	    }

        /// <summary>
        /// Writes a device value such as one taken from WhiteBalance.
        /// </summary>
        bool SetWhiteBalance(int nMode)
        {
            bool bWhite = false;
            bWhite = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_WHITEBALANCEMODE, nMode );
            return(bWhite);
        }

        /// <summary>
        /// Lists the user white balance presets as numbers, stored as double items, and selects the
        /// current one; the combo is disabled when the property is missing.
        /// </summary>
        unsafe bool CheckWhiteBalanceUser()
        {
            bool bWhite = false;

	        DCAM_PROPERTYATTR attr ;
	        attr.cbSize = sizeof(DCAM_PROPERTYATTR);
	        attr.iProp = DCAM_IDPROP_WHITEBALANCEUSERPRESET;
	
	        bWhite = dcam_getpropertyattr(hDCAM, &attr);
            if(bWhite){
                int cnt = 0, index = 0;

                double dValue = 0;
                dcam_getpropertyvalue( hDCAM, DCAM_IDPROP_WHITEBALANCEUSERPRESET, &dValue );
                cmbWhiteUser.Items.Clear();
                double dVal = attr.valuemin;
                
                while( dVal <= attr.valuemax ){
                    cmbWhiteUser.Items.Add( dVal );
                    if(dVal == dValue){
                        index = cnt ;
                    }
                    cnt ++;
                    if(!dcam_querypropertyvalue( hDCAM, DCAM_IDPROP_WHITEBALANCEUSERPRESET, &dVal, DCAMPROP_OPTION_NEXT )){
                        break;
                    }
                }
                cmbWhiteUser.SelectedIndex = index;
            }
            else{
                cmbWhiteUser.Enabled = false;
            }

            return(bWhite);
        }

        /// <summary>
        /// Writes the preset number as given; no range check is done here.
        /// </summary>
        bool SetWhiteBalanceUserPreset(int nNum )
        {
            bool bUser = false ;
            bUser = dcam_setpropertyvalue(hDCAM, DCAM_IDPROP_WHITEBALANCEUSERPRESET, nNum );
            return(bUser);
        }

        #region Stage Control
        /// <summary>
        /// numericUpDown1 is one-based, so the device gets the value minus one; port 3 opens device
        /// index 2.
        /// </summary>
        private void button1_Click( object sender, EventArgs e )
        {
            int     ires ;

            ires = OpenDevice( ((int)(numericUpDown1.Value) -1)  );
            if(ires != STATUS_NORMAL){
                MessageBox.Show("Failed to open the serial port.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            CloseDevice();
        }

        /// <summary>
        /// Sends textBox11's text and then reads up to a 256-character reply into textBox12, which
        /// changes only when the read returns STATUS_NORMAL. Both calls get numericUpDown1's raw
        /// value, whereas OpenDevice receives it minus one.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
        {
            unsafe
            {
                StringBuilder   sData = new StringBuilder( textBox11.Text );
                RS232C_SendData( sData, (Int16)numericUpDown1.Value );
        
                StringBuilder sRecv = new StringBuilder( 256 );
                int         res = RS232C_GetData( sRecv, (short)numericUpDown1.Value );
                if( res == STATUS_NORMAL){
                    textBox12.Text = sRecv.ToString();
                }
            }

        }

		/// <summary>
		/// The stage handlers below each issue one stage command and show its integer status in
		/// textBox10.
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			int ires = StageMagnetPosition( STAGE_X, 1 );
			textBox10.Text = ires.ToString();
		}

		private void button35_Click(object sender, EventArgs e)
		{
			int ires = StageMagnetPosition( STAGE_Y, 1 );
                     textBox10.Text = ires.ToString();
		}

		private void button3_Click(object sender, EventArgs e)
		{
			int ires = StageInit( STAGE_X );
			textBox10.Text = ires.ToString();

		}

		private void button4_Click(object sender, EventArgs e)
		{
			int ires = StageInit( STAGE_Y );
			textBox10.Text = ires.ToString();

		}

		private void button8_Click(object sender, EventArgs e)
		{
			int ires = StagePosClear();
			textBox10.Text = ires.ToString();
		}

		private void button9_Click(object sender, EventArgs e)
		{
			int ires = StageRun(1);
			textBox10.Text = ires.ToString();
		}

		private void button12_Click(object sender, EventArgs e)
		{
			// Passes comboBox1's index as the direction, so -1 is sent when nothing is selected.
			int ires = SetStageDirection( 1, comboBox1.SelectedIndex );
			textBox10.Text = ires.ToString();

		}

		private void button15_Click(object sender, EventArgs e)
		{
			int ires = StageStop( STAGE_X );
			textBox10.Text = ires.ToString();
		}

		private void button16_Click(object sender, EventArgs e)
		{
			int ires = StageStop( STAGE_Y );
			textBox10.Text = ires.ToString();
		}

		private void button22_Click(object sender, EventArgs e)
		{
			int ires = ClearStageFocusData();
			textBox10.Text = ires.ToString();
		}

		private void button23_Click(object sender, EventArgs e)
		{
			// Int32.Parse throws FormatException on empty or non-numeric text, so invalid input
			// stops the handler before any stage call.
			int nZData = Int32.Parse( textBox2.Text );
			int ires = SetStageFocusDataY( nZData );
			textBox10.Text = ires.ToString();

		}

		private void button45_Click(object sender, EventArgs e)
		{
			// Double.Parse follows the current culture's decimal separator.
			double  dPos = Double.Parse( textBox3.Text );
			int     ires = SetStageFocusDataZ( dPos );
			textBox10.Text = ires.ToString();
		}

		#endregion

		private void button18_Click(object sender, EventArgs e)
		{
			// Same parse rule as the focus handlers: non-integer text throws before the line rate
			// is sent.
			int nRate = Int32.Parse( textBox1.Text );
			int ires = SetTDILineRate( nRate );
			textBox10.Text = ires.ToString();
		}

		private void button19_Click(object sender, EventArgs e)
		{
			int nLine = (int)numericUpDown3.Value;
			int ires = SetTDILineNumber( nLine );
			textBox10.Text = ires.ToString();
		}

		private void button20_Click(object sender, EventArgs e)
		{
			int nStart = (int)numericUpDown4.Value;
			// The first argument picks which start position is set; button21 sends 1 with
			// numericUpDown5's value.
			int ires = SetTDIStageStartPosition( 0, nStart );
			textBox10.Text = ires.ToString();
		}

		private void button21_Click(object sender, EventArgs e)
		{
			int nStart = (int)numericUpDown5.Value;
			int ires = SetTDIStageStartPosition( 1, nStart );
			textBox10.Text = ires.ToString();
		}

        private void button24_Click(object sender, EventArgs e)
        {
            unsafe
            {
                Int32 pos = 0;
                // Reads only the Y stage position; textBox6 is updated only when the status is
                // STATUS_NORMAL.
                int ires = GetStagePosition(STAGE_Y, &pos);
                textBox10.Text = ires.ToString();
                if (ires == STATUS_NORMAL)
                {
                    textBox6.Text = pos.ToString();
                }
            }
        }

        private void button25_Click(object sender, EventArgs e)
        {
            unsafe
            {
                Int32 dirx = 0;
                Int32 diry = 0;
                // The Y status is read only when the X read succeeds. textBox10 shows only the X
                // call's code, and the Y value is shown whatever the Y call returns.
                int ires = GetStageStatus(STAGE_X, &dirx);
                textBox10.Text = ires.ToString();
                if (ires == STATUS_NORMAL)
                {
                    ires = GetStageStatus(STAGE_Y, &diry);
                    textBox7.Text = "X="+dirx.ToString()+", Y="+diry.ToString();
                }

            }
        }

        private void button26_Click(object sender, EventArgs e)
        {
            unsafe
            {
                // Starts at -1; any value other than 0 or 1 leaves textBox8 unchanged.
                Int32 diry = -1;
                int ires = GetStageDirection(STAGE_Y, &diry);
                textBox10.Text = ires.ToString();
                if (ires == STATUS_NORMAL)
                {
                    if (diry == 0)
                    {
                        textBox8.Text = "Forward";
                    }
                    else if (diry == 1)
                    {
                        textBox8.Text = "Back";
                    }
                }
            }
        }

		private void button28_Click(object sender, EventArgs e)
		{
            unsafe
            {
                // Non-numeric text in textBox4 throws before the focus data is read.
                int num = Int32.Parse(textBox4.Text);
                double fpos = 0;
                int ires = GetStageFocusData(num, &fpos);
                textBox10.Text = ires.ToString();
                if (ires == STATUS_NORMAL)
                {
                    textBox5.Text = fpos.ToString();
                }
            }
        }



		/// <summary>
		/// Sets the picture box image from any thread: off the UI thread it calls itself again
		/// through Invoke, which blocks until the UI thread runs it, and on that second pass
		/// InvokeRequired is false so the image is assigned.
		/// </summary>
		void SetImageData(Bitmap img)
		{
			if (pictureBox1.InvokeRequired) {
				SetImageDataCallBack sdd = new SetImageDataCallBack(SetImageData);
                Invoke(sdd, new object[] {img});
			} else {
				pictureBox1.Image = img;
			}
		}
	}
}

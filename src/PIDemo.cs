using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

    #region Delegates 
    /// <summary>
    /// Parameter Setting Delegates
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void WizardEventHandler(object sender, EventArgs e, int nWizard);
    /// <summary>
    /// Values travel as plain ints and the compiler checks no range, so handlers have to validate
    /// what they receive.
    /// </summary>
    public delegate void SetIntValueEventHandler(object sender, EventArgs e, int nValue);
    /// <summary>
    /// The four values are positional only; nothing names or groups them, so handlers depend on
    /// argument order.
    /// </summary>
    public delegate void SetInt4ValueEventHandler(object sender, EventArgs e, int nValue1, int nValue2, int nValue3, int nValue4);
    public delegate void SetDoubleValueEventHandler(object sender, EventArgs e, double dValue);
    public delegate void ButtonClickEventHandler(object sender, EventArgs e);
    #endregion Delegates

    #region Enums 
    /// <summary>
    /// Enums
    /// </summary>
    enum LINE_RATE_WIZARD
    {
        /// <summary>
        /// Wiz1 is 1; default(LINE_RATE_WIZARD) is 0 and names no step.
        /// </summary>
        Wiz1 = 1,
        Wiz2 = 2,
        Wiz3 = 3,
        Wiz4 = 4
    }
    enum PIXEL_CALIB_WIZARD
    {
        Wiz1 = 1,
        Wiz2 = 2,
        Wiz3 = 3,
        Wiz4 = 4,
        Wiz5 = 5
    }
    enum BEST_LINE_RATE_PLUS_MINUS
    {
        /// <summary>
        /// Minus is 0, so an unset BEST_LINE_RATE_PLUS_MINUS reads as Minus.
        /// </summary>
        Minus = 0,
        Plus = 1
    }
    enum BEST_LINE_RATE_RANGE
    {
        Half = 1,
        Third = 2,
        Quarter = 3
    }
    #endregion Enums

    #region APPCALLBACKCONTAINER
        //PI Sample 3: Callback functions
        [StructLayout(LayoutKind.Sequential)]
        public struct APPCALLBACKCONTAINER
        {
            /// <summary>
            /// Ten pointer fields follow, so the size depends on process bitness: 5×4 + 10×4 = 60
            /// bytes in 32-bit; in 64-bit the pointers align to 8, giving 24 + 80 = 104. Take the
            /// value from Marshal.SizeOf rather than a constant.
            /// </summary>
            public int iStructSize;				// Particularly useful when compiled with various versions of C compilers.
            public int hAppInstance;			// instance handle of the window receiving the errors and messages
            public int hAppWnd;					// window receiving the errors and messages
            public uint uiPIMsg;					// message received when an acquired image is available
            public uint uiGrabberMsg;				// message received to give information about the state of PI

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Event						|
            |		(int*)		arg2			| Channel No				|
            |		(int*)		arg3			| Reserved					|
            -----------------
            */
            public unsafe int* ACB_OnLoop;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Reserved					|
            |		(int*)		arg2			| Error Code					|
            |		(int*)		arg3			| Reserved					|
            -----------------
            */
            public unsafe int* ACB_OnNotifyUser;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Reserved					|
            |		(int*)		arg2			| Error Code					|
            |		(int*)		arg3			| Lower 16(low)+16(high)bit	(mean frequency)		|
            -----------------
            */
            public unsafe int* ACB_OnFatalError;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Timer No					|
            |		(int*)		arg2			| Reserved					|
            |		(int*)		arg3			| Reserved					|
            -----------------
            */
            public unsafe int* ACB_OnEvent;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            --------------------------------
            |		(int*)		arg1			| Channel No				|
            |		(int*)		arg2			| Number of grabbed Images	|
            |		(int*)		arg3			| Command					|
            -----------------
            */
            public unsafe int* ACB_OnBurstAcquisition;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Channel Number				|
            |		(int*)		arg2			| Pointer - mem id structure pointer to  allocate memory|
            |		(int*)		arg3			| Reserved					|
            -----------------
            */
            public unsafe int* ACB_OnMemoryRequest;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Channel No				|
            |		(int*)		arg2			| Orientation				|
            |		(int*)		arg3			| Reserved					|
            -----------------
            */
            public unsafe int* ACB_OnImageRequest;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1			| Channel No				|
            |		(int*)		arg2			| Orientation				|
            |		(int*)		arg3			| Reserved					|
            ------------------
            */
            public unsafe int* ACB_OnParamRequest;

            /*
            -------------------------------
            |VBNet Callback Param			| C Callback Param			| Description				|
            -------------------------------
            |		(Int32)		arg1		| (int* arg1)				| Event						|
            |		(Int32)		arg2		| (int* arg2)				| Channel No				|
            |		(Int32Array)arg3		| (int* arg3)				| Area and Average			|
            |		(UInt32Array)arg4		| (int* arg4)				| BitmapCount				|
            |		(UInt32Array)arg5		| (int* arg5)				| LineCount					|
            |		(UInt32Array)arg6		| (int* arg6)				| BithmapCount				|
            ------------------
            */
            public unsafe int* ACB_OnImageFilterApplied;

            /*
            -------------------------------
            |		Callback	Parameters		| Description				|
            -------------------------------
            |		(int*)		arg1	-	Channel No				|
            |		(int*)		arg2	-	Target Image pointer	|
            |		(int*)		arg3	-	Orientation				|
            ------------------
            */
            public unsafe int* ACB_OnTargetImageChanged;
        }
    #endregion APPCALLBACKCONTAINER

    #region DCAM_HDR_PARAM
    /// <summary>
    /// Four UInt32 fields, 16 bytes. It is the first field of the DCAM_PARAM_* structs below, so it
    /// sits at offset 0 in each of them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DCAM_HDR_PARAM
    {
        public UInt32 cbSize;	// size of whole structure
        public UInt32 id;	// parameter id
        public UInt32 iFlag;	// flag bit for input
        public UInt32 oFlag;	// flag bit for output
    }
    #endregion DCAM_HDR_PARAM

    #region DCAM_PARAM_FEATURE
	[StructLayout(LayoutKind.Sequential)]
	 public struct SIZE
	 {
		 public int cx;
		 public int cy;
	 }
   
    [StructLayout(LayoutKind.Sequential)]
    public struct DCAM_PARAM_FEATURE
    {
        /// <summary>
        /// Header 16 bytes plus two UInt32 and one float: 28 bytes in all, with no padding.
        /// </summary>
        public DCAM_HDR_PARAM hdr ;
        public UInt32 featureid  ;	// dcamcam_feature__* value
        public UInt32 flags  ;		// ref DCAM_FEATURE_FLAGS_*
        public float featurevalue  ;
    }  
    #endregion DCAM_PARAM_FEATURE

    #region DCAM_PARAM_FRAME_READOUT_TIME_INQ
    [StructLayout(LayoutKind.Sequential)]
    public struct DCAM_PARAM_FRAME_READOUT_TIME_INQ
    {
        public DCAM_HDR_PARAM hdr;
        /// <summary>
        /// The double follows the 16-byte header at offset 16 with no padding, giving 24 bytes.
        /// </summary>
        public double framereadouttime;		// frame readout time[msec]
    }  
    #endregion DCAM_PARAM_FRAME_READOUT_TIME_INQ

    #region DCAM_PARAM_FEATURE_INQ
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct DCAM_PARAM_FEATURE_INQ
    {
        /// <summary>
        /// Header 16 bytes, then featureid and capflags, so the four floats start at offset 24.
        /// </summary>
        public DCAM_HDR_PARAM hdr;
        public UInt32 featureid;	// dcamcam_feature__* value
        public UInt32 capflags;	// ref DCAM_FEATURE_FLAGS_* int

        public float min;
        public float max;
        public float step;
        public float defaultvalue;

        /// <summary>
        /// Fixed buffer of 16 chars stored inline; longer unit text cannot fit, and reading it
        /// needs unsafe code.
        /// </summary>
        public fixed char units[16];
    }  
    #endregion DCAM_PARAM_FEATURE_INQ

	#region SLIDEINFOA
	/// <summary>
	/// No StructLayout attribute, but C# structs are sequential by default, so this declaration
	/// order is the marshalled order; reordering fields shifts every later offset. strReference is
	/// an inline 500-element buffer: ByValTStr keeps at most 499 characters plus the terminator and
	/// truncates longer strings.
	/// </summary>
	public struct SLIDEINFOA 
	{
		/// DWORD->unsigned int
		public  uint nSize ;//unsigned int
		
		/// int
		public int nSlideFormat ;//int;
		
		/// int
		public int nPixelFormat ;//int;
		
		/// int
		public int nPixelWidth ;//int;
		
		/// int
		public int nPixelHeight ;//int;
		
		/// float
		public float fSourceLens ;//float;
		
		/// double
		public double dPhysicalPixelWidth ;//double;
		
		/// double
		public double dPhysicalPixelHeight ;//double;
		
		/// int
		public int nPhysicalX ;//int;
		
		/// int
		public int nPhysicalY ;//int;
		
		/// int
		public int nPhysicalZ ;//int;
		
		/// float
		public float fRotation ;//float;
		
		/// char[500]
		[MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst=500)]
		public string strReference ;//string;
		
		/// int
		public int nPlanes ;//int;
		
		/// int
		public int nPlaneStep ;//int;
		
		/// int
		public int nPlaneOffset ;//int;
		
		/// int
		public int nPyramidalRatio ;//int;
	};
	#endregion SLIDEINFOA

	#region SLIDEINFOW
	/// <summary>
	/// Mirrors SLIDEINFOA field for field in the same order; a change to one layout needs the same
	/// change in the other. Only the character set differs: strReference is 500 wide characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SLIDEINFOW 
	{
		/// DWORD->unsigned int
		public  uint nSize ;//unsigned int
		
		/// int
		public int nSlideFormat ;//int;
		
		/// int
		public int nPixelFormat ;//int;
		
		/// int
		public int nPixelWidth ;//int;
        
        /// int
        public int nPixelHeight ;//int;
        
        /// float
        public float fSourceLens ;//float;
        
        /// double
        public double dPhysicalPixelWidth ;//double;
        
        /// double
        public double dPhysicalPixelHeight ;//double;
        
        /// int
        public int nPhysicalX ;//int;
        
        /// int
        public int nPhysicalY ;//int;
        
        /// int
        public int nPhysicalZ ;//int;
        
        /// float
        public float fRotation ;//float;
        
        /// wchar_t[500]
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst=500)]
        public string strReference ;//string;
        
        /// int
        public int nPlanes ;//int;
        
        /// int
        public int nPlaneStep ;//int;
        
        /// int
        public int nPlaneOffset ;//int;
        
        /// int
        public int nPyramidalRatio ;//int;
    };
	#endregion SLIDEINFOW

    #region DCAM_PROPERTYATTR
    /// <summary>
    /// Eight ints put valuemin at offset 32, already 8-aligned, so no padding is inserted: 32 + 4×8
    /// + 6×4 = 88 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DCAM_PROPERTYATTR
    {
        public int cbSize;
        public int iProp;
        public int option;
        public int iReserved1;
        public int attribute;
        public int iGroup;
        public int iUnit;
        public int attribute2;
        public double valuemin;
        public double valuemax;
        public double valuestep;
        public double valuedefault;
        public int nMaxChannel;
        public int iReserved3;
        public int nMaxView;
        public int iProp_NumberOfElement;
        public int iProp_ArrayBase;
        public int iPropStep_Element;
    }
    #endregion DCAM_PROPERTYATTR

    #region DCAM_PROPERTYVALUETEXT
    [StructLayout(LayoutKind.Sequential)]
    public struct DCAM_PROPERTYVALUETEXT
    {
        /// <summary>
        /// The size is 4 + 4 + 8 and then the pointer: 24 bytes in a 32-bit process. In a 64-bit
        /// process the pointer sits at 16 and textbytes ends at 28, padded to 32.
        /// </summary>
        public int cbSize;
        public int iProp;
        public double value;
        /// <summary>
        /// The garbage collector does not track this raw pointer. The buffer it addresses must stay
        /// allocated and unmoved while native code uses it, and textbytes must not exceed that
        /// buffer.
        /// </summary>
        public unsafe byte* text;
        public int textbytes;			// size of text buffer
    }  
    #endregion DCAM_PROPERTYVALUETEXT

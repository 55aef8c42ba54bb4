/*
 * Declares the state that Form1's other partial-class files share: camera handle and settings,
 * enumerated property values, display levels, live and rolling capture buffers and threads, the
 * TDI image with its correction memory, ROI and measurement state, stage and demo settings, and
 * the other windows. No field has an initializer, so each starts at its type's default (null,
 * zero, false or IntPtr.Zero) until assigned. The class is marked unsafe so that it can declare
 * the raw pointer fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;

namespace TDIDemo
{
    /// <summary>
    /// Form1's fields. Form1_Load gives most of them their start values; the rest are set by the
    /// code that first needs them.
    /// </summary>
    public unsafe partial class Form1
    {
        // camera
        private IntPtr hInst;
        private long numCamera;
        private int hDCAM;
        private bool bDcamInit;
        private bool bColor;
        private bool bStart;
        private bool bExitThread;
        private bool bExecuted;
        private int nCounter;
        private int nDataBits;
        private int cxImage, cyImage;
        private int nWidth, nHeight;
        private double dfExposureTime;
        private int m_nGain;
        private int[] m_nGainRGB;
        private double m_dColorType;
        private double m_dExposureTime;
        private int m_nDemoSensor;
        private int m_nDemoTrigger;

        // values of the camera's enumerated properties, one per combo-box entry
        private int[] ADbits;
        private int[] ScanSpeed;
        private int[] SensorMode;
        private int[] TDICaptureMode;
        private int[] TDIReadoutDir;
        private int[] TrigMode;
        private int[] TrigModes;
        private int[] TriggerPolarity;
        private int[] TriggerSource;
        private int[] WhiteBalance;

        // display levels
        private bool bAutoEnhance;
        private int nMinLutVal, nMaxLutVal;
        private int m_nCameraMinVal, m_nCameraMaxVal;
        private int m_nTDIMinLut, m_nTDIMaxLut;
        private int[] m_nTDIMinRGBLut, m_nTDIMaxRGBLut;
        private int[] m_nLiveMinRGBLut, m_nLiveMaxRGBLut;

        // live and rolling capture
        private short[] imgBufR, imgBufG, imgBufB, imgBufBW;
        private byte[] imgBufBW8;
        /// <summary>
        /// A Bitmap holds GDI+ resources that are released by Dispose, not by losing the reference,
        /// so replacing one of these fields should dispose the old image.
        /// </summary>
        private Bitmap m_bmpLive;
        private Bitmap m_bmpRolling;
        private List<short[]> m_listShtRolling;
        /// <summary>
        /// These stay null until a thread is created, and a Thread object can be started only once,
        /// so each new run of live or rolling capture needs a new instance.
        /// </summary>
        private Thread m_threadLive, m_threadLiveDisp;
        private Thread m_threadRolling, m_threadRollingDisp;

        // TDI image (m_nImageKind holds an IMAGE_KIND value, 0 when empty) and its correction buffers
        private int m_nImageKind;
        private int m_nImageWidth, m_nImageHeight;
        private int m_nOneLineWidth;
        /// <summary>
        /// Memory reached through an IntPtr is outside the garbage collector, so it stays allocated
        /// until freed explicitly, and a zero value means no block is held.
        /// </summary>
        private IntPtr m_ipMemory, m_ipShadeMem, m_ipBackMem, m_ipCorrectionMem;
        /// <summary>
        /// Raw pointers are not tracked by the garbage collector, so each one is usable only while
        /// the block it addresses stays allocated, or stays pinned if it is a managed array.
        /// </summary>
        private short* m_pShtImage, m_pShtShading, m_pShtBackground, m_pShtCorrection, m_pShtZoom;
        private byte* m_pByteImage, m_pByteShading, m_pByteBackground, m_pByteCorrection;
        private bool m_bShadingMemory, m_bSubtractMemory;
        private bool m_bBtnSetShading, m_bBtnSetSubtract;
        private Bitmap m_bmpTDI;
        private bool m_bBmpSmall;
        private List<short[]> m_listImage;
        private List<byte[]> m_listImage8;
        private bool m_bOneImage;
        private bool m_bFirstLane;
        private int m_nCurrentLanePos;
        private bool m_bNdpWrite;
        private TIFFLIB.Class1 m_tiffLib;
        /// <summary>
        /// A StreamWriter buffers its text, which reaches the file only on Flush or Dispose, and
        /// the file stays open until then.
        /// </summary>
        private StreamWriter m_streamW;

        // ROI, zoom, profile, vertical line, measured points
        private int m_nRoiX, m_nRoiY, m_nRoiWidth, m_nRoiHeight;
        private int m_nRoiLimit, m_nRoiPos;
        private bool m_bMoveRoi, m_bChangeSizeRoi;
        private bool m_bZoomSetting;
        private int m_nZoomSizeX, m_nZoomSizeY;
        private Pen m_penZoom, m_penProfile, m_penVLine;
        private bool m_bPlot;
        private bool m_bVLine;
        /// <summary>
        /// Point is a value type, so every slot holds coordinates directly and reads (0,0) until it
        /// is set.
        /// </summary>
        private Point[] m_pointVLine;
        private bool m_bSpecify, m_bSpecifyObj;
        private int m_nSpecifyNum, m_nSpecifyObjNum;
        private Point[] m_pointSpecify, m_pointObj;
        private double m_dPixelSize;

        // stage, focus and demo
        private bool bStageON;
        private int nStageYState;
        private int nXpos, nYpos;
        private int SetupPositionX, SetupPositionY, RestorePosition;
        private int[] nFocusParam;
        private int m_nDefYSpeed;
        private bool m_bDemo;
        private int nTimerCount;
        private int m_nNGcount;

        // form state and the other windows
        private bool m_bFormLoading;
        private bool m_bMaintenance;
        private bool m_bTdiPeri;
        private FileVersionInfo m_fileVersionInfo;
        private Enhance m_formEnhance;
        private Form2 ModelessDlg;
        private Form3 TimeInfoDlg;
        private string m_sTDItime, m_sAREAtime;
        private int m_nTimeDlgHeight;
    }
}

using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TDIDemo
{
    /// <summary>
    /// The camera maker's C API (dcamapi.dll; stand-in: stubs/camera.c, which shares these
    /// values). Every call returns true on success; hDCAM is the int handle dcam_open hands out.
    /// dcam_precapture and dcam_extended take their mode or command as a plain int or as the
    /// enum, so both forms the code uses compile.
    /// </summary>
    public unsafe partial class Form1
    {
        private const string DCAMAPI = "dcamapi.dll";

        // feature ids
        private const int DCAM_IDFEATURE_EXPOSURETIME = 1;
        private const int DCAM_IDFEATURE_GAIN = 2;
        private const int DCAM_IDFEATURE_SENSITIVITY = 22;

        // dcam_extended: command and the parameter structure ids of PIDemo.cs
        private const int DCAM_IDMSG_GETPARAM = 1;
        private const int DCAM_IDPARAM_FEATURE = 1;
        private const int DCAM_IDPARAM_FEATURE_INQ = 2;
        private const int DCAM_IDPARAM_FRAME_READOUT_TIME_INQ = 3;

        private const int DCAM_IDSTR_MODEL = 1;
        private const int DCAM_DATATYPE_UINT8 = 1;
        private const int DCAM_DATATYPE_UINT16 = 2;
        private const int DCAMPROP_OPTION_NEXT = 1;

        // dcam_getcapability bits
        private const int DCAM_CAPABILITY_BINNING_2 = 0x0002;
        private const int DCAM_CAPABILITY_BINNING_4 = 0x0004;
        private const int DCAM_CAPABILITY_BINNING_8 = 0x0008;
        private const int DCAM_CAPABILITY_BINNING_16 = 0x0010;
        private const int DCAM_CAPABILITY_BINNING_32 = 0x0020;
        private const int DCAM_CAPABILITY_TRIGGER_EDGE = 0x0100;
        private const int DCAM_CAPABILITY_TRIGGER_LEVEL = 0x0200;
        private const int DCAM_CAPABILITY_TRIGGER_SOFTWARE = 0x0400;
        private const int DCAM_CAPABILITY_TRIGGER_START = 0x0800;
        private const int DCAM_CAPABILITY_TRIGGER_SYNCREADOUT = 0x1000;
        private const int DCAM_CAPABILITY_TRIGGER_TDI = 0x2000;
        private const int DCAM_CAPABILITY_TRIGGER_TDIINTERNAL = 0x4000;

        // trigger modes listed by CheckTriggerModes, and the dcam_settriggerpolarity values (the
        // same as the values of the trigger polarity property)
        private const int DCAM_TRIGMODE_INTERNAL = 0x01;
        private const int DCAM_TRIGMODE_EDGE = 0x02;
        private const int DCAM_TRIGMODE_LEVEL = 0x04;
        private const int DCAM_TRIGMODE_SOFTWARE = 0x08;
        private const int DCAM_TRIGMODE_START = 0x10;
        private const int DCAM_TRIGMODE_SYNCREADOUT = 0x20;
        private const int DCAM_TRIGMODE_TDI = 0x40;
        private const int DCAM_TRIGMODE_TDIINTERNAL = 0x80;
        private const int DCAM_TRIGPOL_NEGATIVE = 0;
        private const int DCAM_TRIGPOL_POSITIVE = 1;

        // property ids
        private const int DCAM_IDPROP_SENSORMODE = 0x100;
        private const int DCAM_IDPROP_TRIGGERSOURCE = 0x101;
        private const int DCAM_IDPROP_TRIGGERPOLARITY = 0x102;
        private const int DCAM_IDPROP_TRIGGER_MODE = 0x103;
        private const int DCAM_IDPROP_BITSPERCHANNEL = 0x104;
        private const int DCAM_IDPROP_READOUTSPEED = 0x105;
        private const int DCAM_IDPROP_READOUT_DIRECTION = 0x106;
        private const int DCAM_IDPROP_CAPTUREMODE = 0x107;
        private const int DCAM_IDPROP_SENSORMODE_LINEBUNDLEHEIGHT = 0x108;
        private const int DCAM_IDPROP_INTERNALLINERATE = 0x109;
        private const int DCAM_IDPROP_INTERNAL_FRAMEINTERVAL = 0x10A;
        private const int DCAM_IDPROP_SHADINGCORRECTION = 0x10B;
        private const int DCAM_IDPROP_SHADINGCALIBDATAMEMORY = 0x10C;
        private const int DCAM_IDPROP_STORESHADINGCALIBDATATOMEMORY = 0x10D;
        private const int DCAM_IDPROP_SUBTRACT = 0x10E;
        private const int DCAM_IDPROP_SUBTRACTIMAGEMEMORY = 0x10F;
        private const int DCAM_IDPROP_STORESUBTRACTIMAGETOMEMORY = 0x110;
        private const int DCAM_IDPROP_CONTRASTGAIN = 0x111;
        private const int DCAM_IDPROP_CONTRASTGAIN_R = 0x112;
        private const int DCAM_IDPROP_CONTRASTGAIN_G = 0x113;
        private const int DCAM_IDPROP_CONTRASTGAIN_B = 0x114;
        private const int DCAM_IDPROP_COLORTYPE = 0x115;
        private const int DCAM_IDPROP_WHITEBALANCEMODE = 0x116;
        private const int DCAM_IDPROP_WHITEBALANCEUSERPRESET = 0x117;

        private enum DCAM_CAPTUREMODE { LIVE = 1 }
        private enum DCAM_REQUEST_CMD { SETGETPARAM = 2 }
        private enum DCAM_SENSORMODE { AREA = 1 }
        private enum DCAM_TRIGGERSOURCE { INTERNAL = 1 }
        private enum DCAM_READOUTDIRECTION { BACKWARD = 2 }

        [DllImport(DCAMAPI)]
        private static extern bool dcam_init(IntPtr hInst, long* pCount, void* reserved);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_uninit(IntPtr hInst, void* reserved);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_open(int* phCam, int index, void* reserved);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_close(int hCam);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getmodelinfo(int index, int strId, StringBuilder text, int bytes);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getcapability(int hCam, int* pCapability, int kind);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getdatasize(int hCam, SIZE* pSize);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getdatatype(int hCam, int* pType);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getbitstype(int hCam, int* pType);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getdatarange(int hCam, int* pMax, int* pMin);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getbinning(int hCam, int* pBinning);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_setbinning(int hCam, int binning);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getexposuretime(int hCam, double* pSec);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_setexposuretime(int hCam, double sec);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_gettriggerpolarity(int hCam, int* pPolarity);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_settriggerpolarity(int hCam, int polarity);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_extended(int hCam, int cmd, void* param, uint size);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_extended(int hCam, DCAM_REQUEST_CMD cmd, void* param, uint size);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getpropertyattr(int hCam, DCAM_PROPERTYATTR* pAttr);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getpropertyvalue(int hCam, int iProp, double* pValue);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_setpropertyvalue(int hCam, int iProp, double value);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_querypropertyvalue(int hCam, int iProp, double* pValue, int option);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getpropertyvaluetext(int hCam, DCAM_PROPERTYVALUETEXT* pText);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_getpropertyname(int hCam, int iProp, StringBuilder text, int bytes);

        // capture: precapture, allocframe, capture, then wait / lockdata / unlockdata per frame,
        // idle and freeframe at the end
        [DllImport(DCAMAPI)]
        private static extern bool dcam_precapture(int hCam, int mode);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_precapture(int hCam, DCAM_CAPTUREMODE mode);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_allocframe(int hCam, int frames);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_freeframe(int hCam);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_capture(int hCam);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_idle(int hCam);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_wait(int hCam, int* pEvent, int timeoutMs, void* reserved);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_lockdata(int hCam, void** pTop, int* pRowBytes, int frame);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_unlockdata(int hCam);
        [DllImport(DCAMAPI)]
        private static extern bool dcam_gettransferinfo(int hCam, int* pNewestFrame, int* pFrameCount);
    }
}

using System.Runtime.InteropServices;

namespace TDIDemo.Tests
{
    /// <summary>Reads the camera stand-in's state (dcamapi.dll, the library the program has loaded) by the program's ids.</summary>
    static unsafe class Cam
    {
        [DllImport("dcamapi.dll")]
        static extern int dcam_getpropertyvalue(int h, int id, double* v);
        [DllImport("dcamapi.dll")]
        static extern int dcam_getexposuretime(int h, double* s);
        [DllImport("dcamapi.dll")]
        static extern int dcam_getbinning(int h, int* f);
        [DllImport("dcamapi.dll")]
        static extern int dcam_extended(int h, int cmd, void* param, uint size);

        [DllImport("dcamapi.dll")]
        static extern int dcam_idle(int h);
        [DllImport("dcamapi.dll")]
        static extern int dcam_freeframe(int h);
        [DllImport("dcamapi.dll")]
        static extern int dcam_close(int h);
        [DllImport("dcamapi.dll")]
        static extern int dcam_uninit(void* inst, void* reserved);

        /// <summary>Closes the camera a program that failed to close left open (no-op after a normal close).</summary>
        public static void Release()
        {
            dcam_idle(1);
            dcam_freeframe(1);
            dcam_close(1);
            dcam_uninit(null, null);
        }

        struct Param { public uint cbSize, id, iFlag, oFlag, featureid, flags; public float value; }

        /// <summary>The value of the property the program names DCAM_IDPROP_name.</summary>
        public static double Prop(Form1 f, string name)
        {
            double v = double.NaN;
            dcam_getpropertyvalue(Ui.Get<int>(f, "hDCAM"), Ui.Const<int>("DCAM_IDPROP_" + name), &v);
            return v;
        }

        public static double Exposure(Form1 f)
        {
            double v = double.NaN;
            dcam_getexposuretime(Ui.Get<int>(f, "hDCAM"), &v);
            return v;
        }

        public static int Binning(Form1 f)
        {
            int v = 0;
            dcam_getbinning(Ui.Get<int>(f, "hDCAM"), &v);
            return v;
        }

        /// <summary>The current value of feature id (extended GETPARAM).</summary>
        public static float Feature(Form1 f, int id)
        {
            var p = new Param { cbSize = (uint)sizeof(Param), id = 1, featureid = (uint)id };
            dcam_extended(Ui.Get<int>(f, "hDCAM"), 1, &p, p.cbSize);
            return p.value;
        }
    }
}

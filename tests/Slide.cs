using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace TDIDemo.Tests
{
    /// <summary>Slide files in the stand-in's layout (stubs/ndp.c: magic, SLIDEINFOA, row count, rows), and the program's image buffers.</summary>
    static class Slide
    {
        public const int Header = 8 + 576 + 8;

        /// <summary>Writes a VMU slide (pixel format 1 = 8-bit colour, 17 = 8-bit grey, 18 = 16-bit grey) as the program's save does.</summary>
        public static string Vmu(string name, int format, int w, int h, byte[] rows)
        {
            string path = App.Temp(name);
            var info = new SLIDEINFOA
            {
                nSize = 72, nSlideFormat = 33, nPixelFormat = format, nPixelWidth = w, nPixelHeight = h,
                fSourceLens = 20, dPhysicalPixelWidth = 500, dPhysicalPixelHeight = 500, strReference = "",
                nPlanes = 1, nPyramidalRatio = 4
            };
            IntPtr p = Marshal.AllocHGlobal(576);
            Marshal.StructureToPtr(info, p, false);
            byte[] b = new byte[576];
            Marshal.Copy(p, b, 0, 576);
            Marshal.FreeHGlobal(p);
            using (var s = File.Create(path))
            {
                s.Write(System.Text.Encoding.ASCII.GetBytes("NDPSTUB1"), 0, 8);
                s.Write(b, 0, 576);
                s.Write(BitConverter.GetBytes(h), 0, 4);
                s.Write(new byte[4], 0, 4);
                s.Write(rows, 0, rows.Length);
            }
            return path;
        }

        /// <summary>16-bit samples as little-endian bytes.</summary>
        public static byte[] Bytes(Func<int, int, int> sample, int w, int h)
        {
            var b = new byte[w * h * 2];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    BitConverter.GetBytes((short)sample(x, y)).CopyTo(b, (y * w + x) * 2);
            return b;
        }

        /// <summary>A pointer field of the form (m_pShtImage and the like) as an address.</summary>
        public static IntPtr Ptr(object owner, string name)
        {
            // read by IL: Mono's reflection does not box pointer fields faithfully
            Type t = owner.GetType();
            var m = new DynamicMethod("ptr", typeof(IntPtr), new[] { typeof(object) }, t, true);
            ILGenerator il = m.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, t);
            il.Emit(OpCodes.Ldfld, t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance));
            il.Emit(OpCodes.Conv_I);
            il.Emit(OpCodes.Ret);
            return (IntPtr)m.Invoke(null, new[] { owner });
        }

        public static short Short(object owner, string name, long i)
        {
            return Marshal.ReadInt16(Ptr(owner, name), (int)(i * 2));
        }
    }
}

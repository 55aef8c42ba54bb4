using System;
using System.Runtime.InteropServices;

namespace TDIDemo
{
    /// <summary>
    /// Win32 global memory calls from kernel32.dll. On other systems App.config maps the Global*
    /// functions to the stand-in stubs/winmem.c; Mono serves CopyMemory itself.
    /// </summary>
    public partial class Form1
    {
        private const uint GMEM_MOVEABLE = 0x0002;
        private const uint GMEM_ZEROINIT = 0x0040;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalAlloc(uint uFlags, long dwBytes);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr hMem);
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        private static extern void CopyMemory(IntPtr Destination, IntPtr Source, int Length);
    }
}

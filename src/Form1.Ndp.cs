/*
 * Declares the native slide-file entry points as private static externs on Form1, so callers need
 * an unsafe context for the pointer arguments that carry values back. Reading goes through
 * NDPRead.DLL by file name. Writing goes through NDPWrite.DLL, where the plane, strip and close
 * calls take an int slide handle. Each library's last error text is turned into a managed string
 * by a small wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace TDIDemo
{
    /// <summary>
    /// Slide file calls: NDPRead.DLL and NDPWrite.DLL beside the exe (stand-ins: stubs/ndp.c).
    /// The error texts stay in the DLL's own buffer; they are read as ANSI strings and never freed.
    /// </summary>
    public unsafe partial class Form1
    {
        /// <summary>
        /// These are bare file names, so the loader resolves them by its normal DLL search, which
        /// starts with the exe's folder.
        /// </summary>
        private const string NDPREAD = "NDPRead.DLL";
        private const string NDPWRITE = "NDPWrite.DLL";

        /// <summary>
        /// With no CharSet given, every string argument in these declarations is marshalled as ANSI
        /// text.
        /// </summary>
        [DllImport(NDPREAD)]
        private static extern int GetMap(string szFileName, int* pnPhysicalX, int* pnPhysicalY,
            int* pnSourceLens, int* pnResolution, IntPtr pBuffer, int* pnBufferSize, int* pnWidth, int* pnHeight);
        [DllImport(NDPREAD)]
        private static extern int GetSourcePixelSize(string szFileName, int* pnWidth, int* pnHeight);
        [DllImport(NDPREAD)]
        private static extern int GetImageBitDepth(string szFileName);
        [DllImport(NDPREAD)]
        private static extern int GetNoChannels(string szFileName);
        [DllImport(NDPREAD)]
        private static extern int GetImageHeight(string szFileName);
        [DllImport(NDPREAD)]
        private static extern int SetCameraResolution(int nWidth, int nHeight);
        [DllImport(NDPREAD)]
        private static extern float GetSourceLens(string szFileName);
        [DllImport(NDPREAD)]
        private static extern int GetImageDataInSourceBitDepth(string szFileName, int nPhysicalX, int nPhysicalY,
            int nPhysicalZ, float fLens, int* pnSourceLens, int* pnResolution, IntPtr pBuffer, int* pnBufferSize);
        /// <summary>
        /// EntryPoint lets the extern take another managed name. This leaves the export's own name
        /// free for the wrapper below.
        /// </summary>
        [DllImport(NDPREAD, EntryPoint = "GetLastErrorMessage")]
        private static extern IntPtr NdpReadLastError();
        private static string GetLastErrorMessage()
        {
            // PtrToStringAnsi copies up to the first null into a new managed string, and a zero
            // pointer gives null.
            return Marshal.PtrToStringAnsi(NdpReadLastError());
        }

        /// <summary>
        /// pSlideInfo crosses as a raw pointer, so the caller lays out the block it points to and
        /// keeps it alive for the call.
        /// </summary>
        [DllImport(NDPWRITE)]
        private static extern int CreateSlideA(string szFileName, IntPtr pSlideInfo);
        [DllImport(NDPWRITE)]
        private static extern int CreatePlane(int hSlide, int* pnPlane);
        /// <summary>
        /// Only the pointer is passed, so the nRows by nRowBytes block at pData must stay in
        /// unmanaged or pinned memory while the call runs.
        /// </summary>
        [DllImport(NDPWRITE)]
        private static extern int AddStrip(int hSlide, IntPtr pData, int nRows, int nRowBytes);
        [DllImport(NDPWRITE)]
        private static extern int ClosePlane(int hSlide);
        [DllImport(NDPWRITE)]
        private static extern int CloseSlide(int hSlide);
        /// <summary>
        /// This binds the write library's GetLastErrorMessageA under another managed name, because
        /// the wrapper below uses the export's name.
        /// </summary>
        [DllImport(NDPWRITE, EntryPoint = "GetLastErrorMessageA")]
        private static extern IntPtr NdpWriteLastError();
        private static string GetLastErrorMessageA()
        {
            return Marshal.PtrToStringAnsi(NdpWriteLastError());
        }
    }
}

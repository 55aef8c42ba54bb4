// Stand-in for the TIFF writer library TIFFLIB: only SaveAsTIFF, as the program calls it,
// writing through BitMiracle.LibTiff.NET.
using System;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace TIFFLIB
{
    public class Class1
    {
        /// <summary>
        /// Writes an uncompressed TIFF of packed rows: nColour 0 = one sample per pixel (grey),
        /// 1 = three interleaved samples (RGB, in the buffer's order); nBits 8 or 16 per sample.
        /// Returns false when the file cannot be written.
        /// </summary>
        public bool SaveAsTIFF(string sPath, int nColour, int nWidth, int nHeight, int nBits, IntPtr pData)
        {
            int nSamples = nColour == 0 ? 1 : 3;
            int nRowBytes = nWidth * nSamples * (nBits / 8);
            if (nWidth <= 0 || nHeight <= 0 || (nBits != 8 && nBits != 16) || pData == IntPtr.Zero)
                return false;

            using (Tiff tif = Tiff.Open(sPath, "w"))
            {
                if (tif == null)
                    return false;
                tif.SetField(TiffTag.IMAGEWIDTH, nWidth);
                tif.SetField(TiffTag.IMAGELENGTH, nHeight);
                tif.SetField(TiffTag.BITSPERSAMPLE, nBits);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, nSamples);
                tif.SetField(TiffTag.PHOTOMETRIC, nSamples == 1 ? Photometric.MINISBLACK : Photometric.RGB);
                tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tif.SetField(TiffTag.COMPRESSION, Compression.NONE);
                tif.SetField(TiffTag.ROWSPERSTRIP, tif.DefaultStripSize(0));

                byte[] bytRow = new byte[nRowBytes];
                for (int i = 0; i < nHeight; i++)
                {
                    Marshal.Copy(new IntPtr(pData.ToInt64() + (long)i * nRowBytes), bytRow, 0, nRowBytes);
                    if (!tif.WriteScanline(bytRow, i))
                        return false;
                }
            }
            return true;
        }
    }
}

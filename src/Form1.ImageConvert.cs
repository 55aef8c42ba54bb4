/*
 * Converts and displays image buffers for the form and builds one-line correction data from files.
 * The ImageStrech overloads that take bCol split three-sample interleaved data into planes, pass
 * each plane to the single-plane overload and interleave the result again. Image16to8 scales
 * 16-bit samples to bytes, using a range measured by ImageMaxMin or one the caller supplies.
 * CreateBitmap turns byte or 16-bit buffers into 24-bit bitmaps for a PictureBox, going through
 * Image16to8 for 16-bit input. The shading and background load handlers average each column of a
 * .vmu file into a GlobalAlloc line that the reset handler frees and the shading checkbox requires
 * before correcting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using TIFFLIB;

namespace TDIDemo
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Image Strech Function
        /// <summary>
        /// For colour data, bytArySrc holds nSrcSizeX*nSrcSizeY pixels of three interleaved
        /// samples, and bytAryDest must already hold three times nDestSizeX*nDestSizeY bytes,
        /// because it is filled in place. Each sample slot is copied into its own plane, the planes
        /// are passed separately to the six-argument overload, and the results are written back to
        /// the same slots. Mono buffers go straight to that overload. Example: a 2x1 source
        /// 10,20,30,40,50,60 gives the planes 10,40 then 20,50 then 30,60.
        /// </summary>
        void ImageStrech(bool bCol, int nSrcSizeX, int nSrcSizeY, byte[] bytArySrc, int nDestSizeX, int nDestSizeY, ref byte[] bytAryDest)
        {
            if (bCol == true)
            {
                byte[] bytAR = new byte[nSrcSizeX * nSrcSizeY];
                byte[] bytAG = new byte[nSrcSizeX * nSrcSizeY];
                byte[] bytAB = new byte[nSrcSizeX * nSrcSizeY];
                for (int i = 0; i < nSrcSizeX * nSrcSizeY; i++)
                {
                    // Slot 0 goes to bytAR, slot 1 to bytAG and slot 2 to bytAB, and the loop at
                    // the end writes them back to the same slots, so the stored channel order is
                    // kept whatever the names suggest.
                    bytAR[i] = bytArySrc[i * 3];
                    bytAG[i] = bytArySrc[i * 3 + 1];
                    bytAB[i] = bytArySrc[i * 3 + 2];
                }
                byte[] bytDestR = new byte[nDestSizeX * nDestSizeY];
                byte[] bytDestG = new byte[nDestSizeX * nDestSizeY];
                byte[] bytDestB = new byte[nDestSizeX * nDestSizeY];

                ImageStrech(nSrcSizeX, nSrcSizeY, bytAR, nDestSizeX, nDestSizeY, ref bytDestR);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAG, nDestSizeX, nDestSizeY, ref bytDestG);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAB, nDestSizeX, nDestSizeY, ref bytDestB);

                // Writes nDestSizeX*nDestSizeY*3 entries into the caller's array, so a shorter
                // destination throws here.
                for (int i = 0; i < nDestSizeX * nDestSizeY; i++)
                {
                    bytAryDest[i * 3] = bytDestR[i];
                    bytAryDest[i * 3 + 1] = bytDestG[i];
                    bytAryDest[i * 3 + 2] = bytDestB[i];
                }
            }
            else
                ImageStrech(nSrcSizeX, nSrcSizeY, bytArySrc, nDestSizeX, nDestSizeY, ref bytAryDest);
        }

        /// <summary>
        /// Same split-and-merge on unmanaged 16-bit buffers. The planes live in managed short
        /// arrays and the result is written through pShtAryDest. No length is known for either
        /// pointer, so the caller must guarantee nSrcSizeX*nSrcSizeY*3 readable and
        /// nDestSizeX*nDestSizeY*3 writable shorts.
        /// </summary>
        unsafe void ImageStrech(bool bCol, int nSrcSizeX, int nSrcSizeY, short* pShtArySrc, int nDestSizeX, int nDestSizeY, ref short* pShtAryDest)
        {
            if (bCol == true)
            {
                short[] bytAR = new short[nSrcSizeX * nSrcSizeY];
                short[] bytAG = new short[nSrcSizeX * nSrcSizeY];
                short[] bytAB = new short[nSrcSizeX * nSrcSizeY];
                for (int i = 0; i < nSrcSizeX * nSrcSizeY; i++)
                {
                    bytAR[i] = pShtArySrc[i * 3];
                    bytAG[i] = pShtArySrc[i * 3 + 1];
                    bytAB[i] = pShtArySrc[i * 3 + 2];
                }
                short[] bytDestR = new short[nDestSizeX * nDestSizeY];
                short[] bytDestG = new short[nDestSizeX * nDestSizeY];
                short[] bytDestB = new short[nDestSizeX * nDestSizeY];
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAR, nDestSizeX, nDestSizeY, ref bytDestR);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAG, nDestSizeX, nDestSizeY, ref bytDestG);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAB, nDestSizeX, nDestSizeY, ref bytDestB);
                for (int i = 0; i < nDestSizeX * nDestSizeY; i++)
                {
                    pShtAryDest[i * 3] = bytDestR[i];
                    pShtAryDest[i * 3 + 1] = bytDestG[i];
                    pShtAryDest[i * 3 + 2] = bytDestB[i];
                }
            }
            else
                ImageStrech(nSrcSizeX, nSrcSizeY, pShtArySrc, nDestSizeX, nDestSizeY, ref pShtAryDest);
        }

        /// <summary>
        /// Byte-pointer form of the same split-and-merge, with the same length requirements in
        /// bytes that the short-pointer form has in shorts.
        /// </summary>
        unsafe void ImageStrech(bool bCol, int nSrcSizeX, int nSrcSizeY, byte* pBytArySrc, int nDestSizeX, int nDestSizeY, ref byte* pBytAryDest)
        {
            if (bCol == true)
            {
                byte[] bytAR = new byte[nSrcSizeX * nSrcSizeY];
                byte[] bytAG = new byte[nSrcSizeX * nSrcSizeY];
                byte[] bytAB = new byte[nSrcSizeX * nSrcSizeY];
                for (int i = 0; i < nSrcSizeX * nSrcSizeY; i++)
                {
                    bytAR[i] = pBytArySrc[i * 3];
                    bytAG[i] = pBytArySrc[i * 3 + 1];
                    bytAB[i] = pBytArySrc[i * 3 + 2];
                }
                byte[] bytDestR = new byte[nDestSizeX * nDestSizeY];
                byte[] bytDestG = new byte[nDestSizeX * nDestSizeY];
                byte[] bytDestB = new byte[nDestSizeX * nDestSizeY];
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAR, nDestSizeX, nDestSizeY, ref bytDestR);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAG, nDestSizeX, nDestSizeY, ref bytDestG);
                ImageStrech(nSrcSizeX, nSrcSizeY, bytAB, nDestSizeX, nDestSizeY, ref bytDestB);
                for (int i = 0; i < nDestSizeX * nDestSizeY; i++)
                {
                    pBytAryDest[i * 3] = bytDestR[i];
                    pBytAryDest[i * 3 + 1] = bytDestG[i];
                    pBytAryDest[i * 3 + 2] = bytDestB[i];
                }
            }
            else
                ImageStrech(nSrcSizeX, nSrcSizeY, pBytArySrc, nDestSizeX, nDestSizeY, ref pBytAryDest);
        }
        #endregion

        #region Image Changed(16Bit To 8Bit)

        // Get Image Max/Min
        void ImageMaxMin(short[] shtImg, int nWidth, int nHeight, out int nMax, out int nMin)
        {
            // Finds the largest and smallest sample inside the image minus a 5-pixel margin on
            // every side, reading each sample as unsigned 16-bit. The seed is element 0, which
            // lies in the margin and can still end up as the result. If nWidth or nHeight is 10 or
            // less the loops never run, and both outputs equal element 0. Example: a raw short of
            // -1 counts as 65535, so it raises the max instead of lowering the min.
            nMax = (ushort)shtImg[0];
            nMin = (ushort)shtImg[0];
            for (int j = 5; j < nHeight - 5; j++)
            {
                for (int i = 5; i < nWidth - 5; i++)
                {
                    if (nMax < (ushort)shtImg[j * nWidth + i])
                        nMax = (ushort)shtImg[j * nWidth + i];
                    if (nMin > (ushort)shtImg[j * nWidth + i])
                        nMin = (ushort)shtImg[j * nWidth + i];
                }
            }
        }
        /// <summary>
        /// Pointer form of the scan above. The offset is built in Int64 so that j*nWidth cannot
        /// overflow int on a large frame.
        /// </summary>
        unsafe void ImageMaxMin(short* pShtImg, int nWidth, int nHeight, out int nMax, out int nMin)
        {
            nMax = (ushort)pShtImg[0];
            nMin = (ushort)pShtImg[0];
            for (int j = 5; j < nHeight - 5; j++)
            {
                for (int i = 5; i < nWidth - 5; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    if (nMax < (ushort)pShtImg[lIdx])
                        nMax = (ushort)pShtImg[lIdx];
                    if (nMin > (ushort)pShtImg[lIdx])
                        nMin = (ushort)pShtImg[lIdx];
                }
            }
        }
        /// <summary>
        /// Bytes are already unsigned, so no cast is needed here; the 5-pixel margin and the
        /// element-0 seed are the same as in the 16-bit forms.
        /// </summary>
        void ImageMaxMin(byte[] byteImg, int nWidth, int nHeight, out int nMax, out int nMin)
        {
            nMax = byteImg[0];
            nMin = byteImg[0];
            for (int j = 5; j < nHeight - 5; j++)
            {
                for (int i = 5; i < nWidth - 5; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    if (nMax < byteImg[lIdx])
                        nMax = byteImg[lIdx];
                    if (nMin > byteImg[lIdx])
                        nMin = byteImg[lIdx];
                }
            }
        }
        /// <summary>
        /// Byte-pointer form, matching the array form in margin, seed and result.
        /// </summary>
        unsafe void ImageMaxMin(byte* pByteImg, int nWidth, int nHeight, out int nMax, out int nMin)
        {
            nMax = pByteImg[0];
            nMin = pByteImg[0];
            for (int j = 5; j < nHeight - 5; j++)
            {
                for (int i = 5; i < nWidth - 5; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    if (nMax < pByteImg[lIdx])
                        nMax = pByteImg[lIdx];
                    if (nMin > pByteImg[lIdx])
                        nMin = pByteImg[lIdx];
                }
            }
        }

        // Convert 16Bit To 8Bit
        unsafe void Image16to8(short[] shtImg, int nWidth, int nHeight, ref byte[] bytImg)
        {
            // Scales each sample linearly so that nMin maps to 0 and nMax to 255, then truncates
            // toward zero in the byte cast. Unlike the overloads that take nMax and nMin as
            // parameters, this one reads samples as signed and does not clamp the quotient.
            int nMax;
            int nMin;
            ImageMaxMin(shtImg, nWidth, nHeight, out nMax, out nMin);

            // The locals are passed by address along with the hDCAM field, so the range used below
            // is whatever they hold once this call returns, which can differ from the ImageMaxMin
            // result.
            dcam_getdatarange(hDCAM, &nMax, &nMin);

            // Example: nMin 100 and nMax 4195 give a scale of 4095/255, about 16.06, so a sample
            // of 2147 becomes 2047/16.06, about 127.47, and is stored as 127.
            double dbScale = (nMax - nMin) / 255.0;
            for (int j = 0; j < nHeight; j++)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    bytImg[lIdx] = (byte)((shtImg[lIdx] - nMin) / dbScale);
                }
            }
        }
        /// <summary>
        /// Pointer form of the auto-range conversion. pBytImg must point at nWidth*nHeight writable
        /// bytes, and the offsets are Int64 so that a large frame cannot overflow them.
        /// </summary>
        unsafe void Image16to8(short* pShtImg, int nWidth, int nHeight, ref byte* pBytImg)
        {
            int nMax;
            int nMin;
            ImageMaxMin(pShtImg, nWidth, nHeight, out nMax, out nMin);

            dcam_getdatarange(hDCAM, &nMax, &nMin);

            double dbScale = (nMax - nMin) / 255.0;
            for (int j = 0; j < nHeight; j++)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    pBytImg[lIdx] = (byte)((pShtImg[lIdx] - nMin) / dbScale);
                }
            }
        }
        /// <summary>
        /// Converts with a caller-supplied range instead of measuring one. Each sample is read as
        /// unsigned, shifted by nMin, divided by (nMax-nMin)/255 and clamped to 0..255 before the
        /// byte cast. Example: nMin 1000 and nMax 2020 give a scale of 4, so 500 becomes -125 and
        /// clamps to 0, 1500 becomes 125, and 3000 becomes 500 and clamps to 255.
        /// </summary>
        unsafe void Image16to8(short* pShtImg, int nWidth, int nHeight, int nMax, int nMin, ref byte* pBytImg)
        {
            double dbScale = (nMax - nMin) / 255.0;
            for (int j = 0; j < nHeight; j++)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    // The clamp acts on the double quotient, so any sample outside nMin..nMax
                    // saturates at 0 or 255 before the cast.
                    pBytImg[lIdx] = (byte)Math.Min(255, Math.Max(0, ((ushort)pShtImg[lIdx] - nMin) / dbScale));
                }
            }
        }
        /// <summary>
        /// Array form of the fixed-range conversion, with the same unsigned read and clamping.
        /// </summary>
        unsafe void Image16to8(short[] shtImg, int nWidth, int nHeight, int nMax, int nMin, ref byte[] bytImg)
        {
            double dbScale = (nMax - nMin) / 255.0;
            for (int j = 0; j < nHeight; j++)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    Int64 lIdx = (Int64)j * nWidth + i;
                    bytImg[lIdx] = (byte)Math.Min(255, Math.Max(0, ((ushort)shtImg[lIdx] - nMin) / dbScale));
                }
            }
        }
        #endregion

        /// <summary>
        /// Loads a .vmu file and reduces it to one line that holds the truncated mean of each
        /// column, which becomes the shading data. A cancelled dialog leaves the old shading in
        /// place. Once a file is chosen, the old shading is released first, so an invalid file
        /// leaves none.
        /// </summary>
        unsafe void btnShadeLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog opfd = new OpenFileDialog();
            opfd.Filter = "Shading Image files (*.vmu)|*.vmu";
            if (opfd.ShowDialog() == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(opfd.FileName);

                this.Cursor = Cursors.WaitCursor;
                toolStripStatusLabel1.Text = "Loading shading image...";
                // Refresh repaints right away so the status text shows before the long work, which
                // runs on the UI thread.
                this.Refresh();
                
                // Both depth pointers come from the single m_ipShadeMem block, and the shown loads
                // set only one of them at a time, so both are unlocked and nulled before the block
                // is freed.
                GlobalUnlock((IntPtr)m_pShtShading);
                GlobalUnlock((IntPtr)m_pByteShading);
                m_ipShadeMem = GlobalFree(m_ipShadeMem);
                m_pShtShading = null;
                m_pByteShading = null;

                // The comparison is case-sensitive, so a file whose extension is .VMU reaches the
                // invalid-image message.
                if (fi.Extension == ".vmu")
                {
                    int nDepth = GetImageBitDepth(opfd.FileName);
                    // A depth of 36 or 12 selects the 16-bit path, and any other value takes the
                    // byte path.
                    if (nDepth == 36 || nDepth == 12)
                    {
                        bool bCol;
                        int nXImage;
                        int nYImage;
                        short* shtImg = null;
                        LoadAsVMUFmt(opfd.FileName, out bCol, out nXImage, out nYImage, ref shtImg);
                        // m_nOneLineWidth is also written by the background load, so whichever of
                        // the two loads ran last sets it.
                        m_nOneLineWidth = nXImage;
                        int nCol = 1;
                        if (bCol)
                            nCol = 3;
                        // nImgWidth counts samples in one row, not pixels: a 1000-pixel colour row
                        // gives 3000 samples.
                        int nImgWidth = nXImage * nCol;

                        // Two bytes per 16-bit sample. GMEM_ZEROINIT starts the line at zero, so
                        // the += at the end of averaging acts as a plain store.
                        m_ipShadeMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nImgWidth * 2);
                        m_pShtShading = (short*)GlobalLock(m_ipShadeMem);

                        #region Making Shading Data
                        // One Int64 accumulator per sample position keeps a tall column of 16-bit
                        // values from overflowing while it is summed.
                        List<Int64> nAveSum = new List<Int64>();
                        for (int i = 0; i < nImgWidth; i++)
                            nAveSum.Add(0);
                        Int64 n = 0;
                        // n walks the whole buffer in order while the inner loop restarts at
                        // column 0, so each pass of the outer loop adds exactly one row into the
                        // sums.
                        while (n < nXImage * nYImage * nCol)
                        {
                            for (int i = 0; i < nImgWidth; i++)
                                nAveSum[i] = nAveSum[i] + shtImg[n++];
                        }
                        // Integer division truncates: a column of 100, 101 and 103 sums to 304 and
                        // averages to 101.
                        for (int i = 0; i < nImgWidth; i++)
                            m_pShtShading[i] += (short)(nAveSum[i] / nYImage);
                        nAveSum.Clear();
                        #endregion

                        // The correction controls are enabled only when m_pShtImage is non-null;
                        // otherwise they keep their current state.
                        if (m_pShtImage != null)
                        {
                            chkShading.Enabled = true;
                            radioMax.Enabled = true;
                            radioAve.Enabled = true;
                        }
                    }
                    else
                    {
                        // Byte path: the same column averaging, but the line holds one byte per
                        // sample, so the allocation is nImgWidth bytes.
                        bool bCol;
                        int nXImage;
                        int nYImage;
                        byte* bytImg = null;
                        LoadAsVMUFmt(opfd.FileName, out bCol, out nXImage, out nYImage, ref bytImg);
                        m_nOneLineWidth = nXImage;
                        int nCol = 1;
                        if (bCol)
                            nCol = 3;
                        int nImgWidth = nXImage * nCol;
                        m_ipShadeMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nImgWidth);
                        m_pByteShading = (byte*)GlobalLock(m_ipShadeMem);

                        #region Making Shading Data
                        List<Int64> nAveSum = new List<Int64>();
                        for (int i = 0; i < nImgWidth; i++)
                            nAveSum.Add(0);
                        Int64 n = 0;
                        while (n < nXImage * nYImage * nCol)
                        {
                            for (int i = 0; i < nImgWidth; i++)
                                nAveSum[i] = nAveSum[i] + bytImg[n++];
                        }
                        for (int i = 0; i < nImgWidth; i++)
                            m_pByteShading[i] += (byte)(nAveSum[i] / nYImage);
                        nAveSum.Clear();
                        #endregion

                        // On this path m_pByteImage decides whether the controls are enabled.
                        if (m_pByteImage != null)
                        {
                            chkShading.Enabled = true;
                            radioMax.Enabled = true;
                            radioAve.Enabled = true;
                        }
                    }
                }
                else
                    MessageBox.Show("This image is invalid.");

                // The status text and cursor are restored after both the loaded branch and the
                // invalid-file branch.
                toolStripStatusLabel1.Text = "Ready";
                this.Refresh();
                this.Cursor = Cursors.Arrow;

            }
        }

        /// <summary>
        /// Builds a background line the same way the shading handler builds its line, but stores it
        /// in m_ipBackMem and the background pointers and leaves the correction controls untouched.
        /// </summary>
        unsafe void btnBackLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog opfd = new OpenFileDialog();
            opfd.Filter = "Background Image files (*.vmu)|*.vmu";
            if (opfd.ShowDialog() == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(opfd.FileName);

                toolStripStatusLabel1.Text = "Loading background image...";
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;

                // Releases the previous background block whichever depth it held, because a load
                // sets only one of the two pointers.
                GlobalUnlock((IntPtr)m_pShtBackground);
                GlobalUnlock((IntPtr)m_pByteBackground);
                m_ipBackMem = GlobalFree(m_ipBackMem);
                m_pShtBackground = null;
                m_pByteBackground = null;

                if (fi.Extension == ".vmu")
                {
                    int nDepth = GetImageBitDepth(opfd.FileName);
                    if (nDepth == 36 || nDepth == 12)
                    {
                        bool bCol;
                        int nXImage;
                        int nYImage;
                        short* shtImg = null;
                        LoadAsVMUFmt(opfd.FileName, out bCol, out nXImage, out nYImage, ref shtImg);
                        // This overwrites the line width that a shading load may have set.
                        m_nOneLineWidth = nXImage;
                        int nCol = 1;
                        if (bCol)
                            nCol = 3;
                        int nImgWidth = nXImage * nCol;

                        m_ipBackMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nImgWidth * 2);
                        m_pShtBackground = (short*)GlobalLock(m_ipBackMem);

                        #region Making Background Data
                        List<Int64> nAveSum = new List<Int64>();
                        for (int i = 0; i < nImgWidth; i++)
                            nAveSum.Add(0);
                        Int64 n = 0;
                        while (n < nXImage * nYImage * nCol)
                        {
                            for (int i = 0; i < nImgWidth; i++)
                                nAveSum[i] = nAveSum[i] + shtImg[n++];
                        }
                        // The zeroed 16-bit background line receives the truncated mean of each
                        // column, as in the shading load.
                        for (int i = 0; i < nImgWidth; i++)
                            m_pShtBackground[i] += (short)(nAveSum[i] / nYImage);
                        nAveSum.Clear();
                        #endregion
                    }
                    else
                    {
                        bool bCol;
                        int nXImage;
                        int nYImage;
                        byte* bytImg = null;
                        LoadAsVMUFmt(opfd.FileName, out bCol, out nXImage, out nYImage, ref bytImg);
                        m_nOneLineWidth = nXImage;
                        int nCol = 1;
                        if (bCol)
                            nCol = 3;
                        int nImgWidth = nXImage * nCol;

                        m_ipBackMem = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nImgWidth);
                        m_pByteBackground = (byte*)GlobalLock(m_ipBackMem);

                        #region Making Background Data
                        List<Int64> nAveSum = new List<Int64>();
                        for (int i = 0; i < nImgWidth; i++)
                            nAveSum.Add(0);
                        Int64 n = 0;
                        while (n < nXImage * nYImage * nCol)
                        {
                            for (int i = 0; i < nImgWidth; i++)
                                nAveSum[i] = nAveSum[i] + bytImg[n++];
                        }
                        // Byte background line: the truncated mean of each column, stored as one
                        // byte per sample.
                        for (int i = 0; i < nImgWidth; i++)
                            m_pByteBackground[i] += (byte)(nAveSum[i] / nYImage);
                        nAveSum.Clear();
                        #endregion
                    }
                }
                else
                    MessageBox.Show("This image is invalid.");

                toolStripStatusLabel1.Text = "Ready";
                this.Refresh();
                this.Cursor = Cursors.Arrow;
            }
        }


        #region Create Bitmap
        /// <summary>
        /// Wraps a buffer that is already in 24-bit pixel order in a new Bitmap. nWidth*nHeight*3
        /// bytes are copied as one block into the locked bits, so the source is read as tightly
        /// packed rows. A zero width or height skips everything, and a null pic builds the bitmap
        /// and then drops it.
        /// </summary>
        unsafe void CreateBitmap(byte* pByteBmp, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth != 0 && nHeight != 0)
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Rectangle rect =
                           new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);

                // GDI+ keeps 24bpp pixels as blue, green, red in memory, so the source bytes land
                // in that order without any swap.
                CopyMemory(bmpData.Scan0, (IntPtr)pByteBmp, nWidth * nHeight * 3);

                // Unlocking commits the copied bits before the bitmap is handed to the PictureBox.
                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
        }
        /// <summary>
        /// Managed-array form of the pointer version above. byteBmp needs at least nWidth*nHeight*3
        /// elements, or Marshal.Copy throws.
        /// </summary>
        void CreateBitmap(byte[] byteBmp, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth != 0 && nHeight != 0)
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Rectangle rect = 
                           new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);

                Marshal.Copy(byteBmp, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
        }

        /// <summary>
        /// Shows a 16-bit buffer by converting it with the auto-range Image16to8 and building a
        /// 24-bit bitmap. It returns false and does nothing when either size is zero, and returns
        /// true otherwise.
        /// </summary>
        unsafe bool CreateBitmap(short* pShortBmp, bool bCol, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth == 0 || nHeight == 0) return false;
            if (bCol == true) // Before changing COL IMAGE color sequence is BGRBGR.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                    bmp.PixelFormat);

                // This temporary buffer is unmanaged so that the pointer overload of Image16to8
                // can fill it, and it is freed right after the copy into the bitmap.
                byte* pchBmp = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight * 3);
                // Passing nWidth*3 as the width treats each row as 3*nWidth samples, so the
                // max/min margin is 5 samples at each row end rather than 5 pixels.
                Image16to8(pShortBmp, nWidth * 3, nHeight, ref pchBmp);

                CopyMemory(bmpData.Scan0, (IntPtr)pchBmp, nWidth * nHeight * 3);
                Marshal.FreeCoTaskMem((IntPtr)pchBmp);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            else // Before changing MONO IMAGE color sequence is 12121212.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                    bmp.PixelFormat);
                byte* pchBmp = (byte*)Marshal.AllocCoTaskMem(nWidth * nHeight);
                // Mono: one byte per pixel is produced first, and the loop below writes each byte
                // to all three channels to give grey.
                Image16to8(pShortBmp, nWidth, nHeight, ref pchBmp);
                byte[] byteAry = new byte[nWidth * nHeight * 3];
                for (int i = 0; i < nWidth * nHeight; i++)
                {
                    byteAry[i * 3] = pchBmp[i];
                    byteAry[i * 3 + 1] = pchBmp[i];
                    byteAry[i * 3 + 2] = pchBmp[i];
                }
                Marshal.FreeCoTaskMem((IntPtr)pchBmp);

                Marshal.Copy(byteAry, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            return true;
        }

        /// <summary>
        /// Array form of the 16-bit display; the two forms differ in the colour path, in how it
        /// describes the frame to the conversion.
        /// </summary>
        bool CreateBitmap(short[] shortBmp, bool bCol, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth == 0 || nHeight == 0) return false;
            if (bCol == true) // Before changing COL IMAGE color sequence is BGRBGR.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                    bmp.PixelFormat);
                byte[] byteAry = new byte[nWidth * nHeight * 3];
                // The colour frame is described here as nWidth columns by 3*nHeight rows. The
                // index j*nWidth+i still runs from 0 to 3*nWidth*nHeight-1, so every sample is
                // converted; the difference is the region that ImageMaxMin scans, whose margin is
                // counted in these rows.
                Image16to8(shortBmp, nWidth, nHeight * 3, ref byteAry);

                Marshal.Copy(byteAry, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            else // Before changing MONO IMAGE color sequence is 12121212.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                    bmp.PixelFormat);
                // A one-byte-per-pixel intermediate for the auto-range conversion, which the loop
                // below expands to three grey channels.
                byte[] byteChg = new byte[nWidth * nHeight];
                Image16to8(shortBmp, nWidth, nHeight, ref byteChg);
                byte[] byteAry = new byte[nWidth * nHeight * 3];
                for (int i = 0; i < nWidth * nHeight; i++)
                {
                    byteAry[i * 3] = byteChg[i];
                    byteAry[i * 3 + 1] = byteChg[i];
                    byteAry[i * 3 + 2] = byteChg[i];
                }

                Marshal.Copy(byteAry, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            return true;
        }
        /// <summary>
        /// Shows 8-bit data. Colour buffers already hold three bytes per pixel and are copied
        /// straight in, while mono buffers of one byte per pixel are expanded to grey.
        /// </summary>
        unsafe bool CreateBitmap(byte* pByteBmp, bool bCol, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth == 0 || nHeight == 0) return false;
            if (bCol == true) // Before changing COL IMAGE color sequence is BGRBGR.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);
                CopyMemory(bmpData.Scan0, (IntPtr)pByteBmp, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            else // Before changing MONO IMAGE color sequence is 12121212.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);

                // A managed staging array holds the expanded pixels so that a single Marshal.Copy
                // can fill the locked bits.
                byte[] byteAry = new byte[nWidth * nHeight * 3];
                for (int i = 0; i < nWidth * nHeight; i++)
                {
                    byteAry[i * 3] = pByteBmp[i];
                    byteAry[i * 3 + 1] = pByteBmp[i];
                    byteAry[i * 3 + 2] = pByteBmp[i];
                }

                Marshal.Copy(byteAry, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            return true;
        }
        /// <summary>
        /// Managed-array form of the 8-bit display above, with the same false result on a zero
        /// size.
        /// </summary>
        bool CreateBitmap(byte[] byteBmp, bool bCol, int nWidth, int nHeight, PictureBox pic)
        {
            if (nWidth == 0 || nHeight == 0) return false;
            if (bCol == true) // Before changing COL IMAGE color sequence is BGRBGR.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);

                Marshal.Copy(byteBmp, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            else // Before changing MONO IMAGE color sequence is 12121212.
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bmpData =
                            bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                            bmp.PixelFormat);

                byte[] byteAry = new byte[nWidth * nHeight * 3];
                for (int i = 0; i < nWidth * nHeight; i++)
                {
                    byteAry[i * 3] = byteBmp[i];
                    byteAry[i * 3 + 1] = byteBmp[i];
                    byteAry[i * 3 + 2] = byteBmp[i];
                }

                Marshal.Copy(byteAry, 0, bmpData.Scan0, nWidth * nHeight * 3);

                bmp.UnlockBits(bmpData);

                if (pic != null)
                {
                    pic.Image = bmp;
                    pic.Refresh();
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Releases the 16-bit and 8-bit shading and background buffers, clearing their handles so
        /// that a later load does not free a block reused since, and their pointers so that no
        /// freed line is read, and disables the shading checkbox.
        /// The radio buttons stay enabled.
        /// </summary>
        unsafe void btnCorrectionReset_Click(object sender, EventArgs e)
        {
            GlobalUnlock((IntPtr)m_pShtShading);
            GlobalUnlock((IntPtr)m_pByteShading);
            m_ipShadeMem = GlobalFree(m_ipShadeMem);
            m_pShtShading = null;
            m_pByteShading = null;

            GlobalUnlock((IntPtr)m_pShtBackground);
            GlobalUnlock((IntPtr)m_pByteBackground);
            m_ipBackMem = GlobalFree(m_ipBackMem);
            m_pShtBackground = null;
            m_pByteBackground = null;

            // The checkbox stays disabled until a later shading load finds an image already
            // loaded.
            chkShading.Enabled = false;

            radioMax.Enabled = true;
            radioAve.Enabled = true;
        }

        /// <summary>
        /// Runs ShadingCorrection when the box is checked and ReturnImage when it is unchecked.
        /// Each guard unchecks the box itself, which raises this handler again with Checked false.
        /// </summary>
        unsafe void chkShading_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShading.Checked)
            {
                if (m_pShtImage == null && m_pByteImage == null)
                {
                    MessageBox.Show("Image data is not exist.");
                    // Unchecking re-enters this handler; with no image, that nested call returns
                    // at the first test of the else branch.
                    chkShading.Checked = false;
                    return;
                }
                // Each test accepts either depth, so the image depth and the shading depth are not
                // compared.
                if (m_pShtShading == null && m_pByteShading == null)
                {
                    MessageBox.Show("Shading data is not exist.");
                    // An image exists here, so the nested call triggered by unchecking runs
                    // ReturnImage before this branch returns.
                    chkShading.Checked = false;
                    return;
                }
                toolStripStatusLabel1.Text = "Shading correction...";
                this.Refresh();

                this.Cursor = Cursors.WaitCursor;
                ShadingCorrection();
                toolStripStatusLabel1.Text = "Ready";
                this.Refresh();
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                if (m_pShtImage == null && m_pByteImage == null) return;
                ReturnImage();
            }
        }
    }
}

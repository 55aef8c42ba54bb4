/*
 * Declares the stage controller library's entry points for Form1. They cover opening the device,
 * raw RS232C text exchange, axis set-up, run, stop and query, a focus table of Z values, TDI scan
 * settings and motor limits. Out values come back through int* and double* pointers, and every
 * call returns an int status. Axes are picked with STAGE_X and STAGE_Y, which go straight into
 * each nAxis argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TDIDemo
{
    /// <summary>
    /// Peripheral stage controller calls from TDIPERICON.DLL, probed beside the exe (stand-in:
    /// stubs/peri.c). Every call returns a status, STATUS_NORMAL on success.
    /// </summary>
    public unsafe partial class Form1
    {
        private const string TDIPERICON = "TDIPERICON.DLL";

        /// <summary>
        /// Every call's int return is compared with this, and it is the only success value declared
        /// here.
        /// </summary>
        private const int STATUS_NORMAL = 0;
        /// <summary>
        /// These values are passed unchanged as nAxis, so they must match the library's own axis
        /// numbering.
        /// </summary>
        private const int STAGE_X = 0;
        private const int STAGE_Y = 1;

        /// <summary>
        /// FORWARD is the only named direction. Passing it to the int nDirection parameters needs
        /// an explicit cast.
        /// </summary>
        private enum CSTAGE_DIRECTION
        {
            FORWARD = 0
        }

        [DllImport(TDIPERICON)]
        private static extern int OpenDevice(int nPort);
        [DllImport(TDIPERICON)]
        private static extern int CloseDevice();
        /// <summary>
        /// StringBuilder is marshalled as a writable buffer the size of its capacity, so the
        /// builder must be large enough before RS232C_GetData. The port is a short here, unlike
        /// OpenDevice's int.
        /// </summary>
        [DllImport(TDIPERICON)]
        private static extern int RS232C_SendData(StringBuilder sData, short nPort);
        [DllImport(TDIPERICON)]
        private static extern int RS232C_GetData(StringBuilder sData, short nPort);

        [DllImport(TDIPERICON)]
        private static extern int StageInit(int nAxis);
        [DllImport(TDIPERICON)]
        private static extern int StageMagnetPosition(int nAxis, int nMode);
        [DllImport(TDIPERICON)]
        private static extern int StagePosClear();
        [DllImport(TDIPERICON)]
        private static extern int StageRun(int nAxis);
        [DllImport(TDIPERICON)]
        private static extern int StageStop(int nAxis);
        [DllImport(TDIPERICON)]
        private static extern int SetStageDirection(int nAxis, int nDirection);
        [DllImport(TDIPERICON)]
        private static extern int GetStageDirection(int nAxis, int* pnDirection);
        [DllImport(TDIPERICON)]
        private static extern int GetStageStatus(int nAxis, int* pnStatus);
        [DllImport(TDIPERICON)]
        private static extern int GetStagePosition(int nAxis, int* pnPosition);

        /// <summary>
        /// Z values cross as double: they are written one at a time and read back through a double*
        /// by index.
        /// </summary>
        [DllImport(TDIPERICON)]
        private static extern int ClearStageFocusData();
        [DllImport(TDIPERICON)]
        private static extern int SetStageFocusDataY(int nY);
        [DllImport(TDIPERICON)]
        private static extern int SetStageFocusDataZ(double dZ);
        [DllImport(TDIPERICON)]
        private static extern int GetStageFocusData(int nIndex, double* pdZ);

        /// <summary>
        /// The TDI scan settings are all plain ints: a line rate, a line count, and a start
        /// position for a given direction.
        /// </summary>
        [DllImport(TDIPERICON)]
        private static extern int SetTDILineRate(int nRate);
        [DllImport(TDIPERICON)]
        private static extern int SetTDILineNumber(int nLines);
        [DllImport(TDIPERICON)]
        private static extern int SetTDIStageStartPosition(int nDirection, int nPosition);

        /// <summary>
        /// The motion settings cross as doubles, with acceleration and deceleration set separately
        /// for the X and Y motors.
        /// </summary>
        [DllImport(TDIPERICON)]
        private static extern int SetUseStageVolume(double dVolume);
        [DllImport(TDIPERICON)]
        private static extern int SetUseXmotorAcc(double dAcc);
        [DllImport(TDIPERICON)]
        private static extern int SetUseXmotorDec(double dDec);
        [DllImport(TDIPERICON)]
        private static extern int SetUseYmotorAcc(double dAcc);
        [DllImport(TDIPERICON)]
        private static extern int SetUseYmotorDec(double dDec);
    }
}

/*
 * Moves and queries two motion-stage drivers over serial ports, and steps a zoom region across the
 * displayed image. Every driver exchange is a 16-byte ASCII frame. SendDriverCommand writes one or
 * two frames, and GetStageParameter writes a request and parses an eight-hex-digit value from the
 * 16-byte reply. The many small X and Y wrappers only fix the axis and the command number: axis
 * mode 0 uses serialPort3 and any other value uses serialPort4. The button handlers pair a move
 * command with a WaitToStop poll, then record the target in SetupPositionX or SetupPositionY,
 * while DemoZoom keeps its place in m_nRoiPos between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets the next zoom region (m_nRoiX, m_nRoiY, m_nRoiWidth, m_nRoiHeight) and advances
        /// m_nRoiPos 0, 1, 2, 3, 4 and back to 0, so repeated calls visit five places in turn. An
        /// out-of-range m_nRoiPos falls to the default case, which uses the case 0 region but
        /// resets the counter to 0. Nothing happens while picTDIImage has no image.
        /// </summary>
        private void DemoZoom()
        {
            if(picTDIImage.Image != null)
            {
                pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;

                // With no grid rows the five regions are computed from the image layout; otherwise
                // rows 0 to 4 of dataGridZoomArea supply them directly.
                if(dataGridZoomArea.RowCount == 0)
                {
                    // if failed to get display area setting then use default setting

                    int UseNo = 8;
                    // The lane count starts at 8 and each checked radio button overwrites it, so a
                    // later check in this list wins over an earlier one.
                    if(radioButton1.Checked) UseNo = 2;
                    if(radioButton2.Checked) UseNo = 4;
                    if(radioButton3.Checked) UseNo = 6;
                    if(radioButton4.Checked) UseNo = 8;
                    // int.Parse throws on empty or non-numeric text in textLaneNum.
                    if(radioLaneNum.Checked) UseNo = int.Parse(textLaneNum.Text);

                    double Height,Width;
                    GetPictureSize(picTDIImage,out Height,out Width);
                    // Height is split into UseNo equal lanes, e.g. Height 800 with 8 lanes gives
                    // oneLaneHeight 100.
                    double oneLaneHeight = Height/UseNo;
                    // xOffset centres a span of Height inside the control's width and yOffset
                    // centres Width inside its height: a control 1000 wide with Height 800 gives
                    // xOffset 100.
                    double xOffset = picTDIImage.Width/2.0 - Height/2;
                    double yOffset = picTDIImage.Height/2.0 - Width/2;

                    // The region is a square whose side is 800 / (m_nImageWidth / Height);
                    // m_nImageWidth 4000 with Height 800 gives ratio 5 and a side of 160. The cast
                    // truncates toward zero.
                    double ratio = m_nImageWidth/Height;
                    m_nRoiLimit = (int)(800 / ratio);

                    m_nRoiWidth = m_nRoiLimit;
                    m_nRoiHeight = m_nRoiLimit;

                    switch(m_nRoiPos)
                    {
                        case 0:
                            // Case 0 centres the square on lane UseNo/2 (integer division, so lane
                            // 4 of 8 or lane 2 of 5) and vertically in the control. With xOffset
                            // 100, lanes 100 wide and side 160, x = 100 + 400 + (50 - 80) = 470.
                            m_nRoiX = (int)(xOffset + UseNo/2*oneLaneHeight+(oneLaneHeight/2-m_nRoiWidth/2));
                            m_nRoiY = picTDIImage.Height/2-m_nRoiHeight/2;
                            m_nRoiPos = 1;
                            break;
                        case 1:
                            // Cases 1 and 2 centre the square on the first lane, at one quarter
                            // and three quarters of Width below yOffset.
                            m_nRoiX = (int)(xOffset + 0 +(oneLaneHeight/2-m_nRoiWidth/2));
                            m_nRoiY = (int)(yOffset+Width/4);
                            m_nRoiPos = 2;
                            break;
                        case 2:
                            m_nRoiX = (int)(xOffset+0+(oneLaneHeight/2-m_nRoiWidth/2));
                            m_nRoiY = (int)(yOffset+Width-Width/4);
                            m_nRoiPos = 3;
                            break;
                        case 3:
                            // Cases 3 and 4 mirror that onto the last lane: the square's right
                            // edge sits as far inside xOffset + Height as case 1's left edge sits
                            // past xOffset.
                            m_nRoiX = (int)(xOffset + Height- (oneLaneHeight/2 - m_nRoiWidth/2) - m_nRoiWidth);
                            m_nRoiY = (int)(yOffset+Width/4);
                            m_nRoiPos = 4;
                            break;
                        case 4:
                            m_nRoiX = (int)(xOffset + Height- (oneLaneHeight/2 - m_nRoiWidth/2) - m_nRoiWidth);
                            m_nRoiY = (int)(yOffset+Width-Width/4);
                            m_nRoiPos = 0;
                            break;
                        default:
                            m_nRoiX = (int)(xOffset + UseNo/2*oneLaneHeight+(oneLaneHeight/2-m_nRoiWidth/2));
                            m_nRoiY = picTDIImage.Height/2-m_nRoiHeight/2;
                            m_nRoiPos = 0;
                            break;
                    }
                }
                else
                {
                    CheckDemoZoomSetting();

                    // Once m_nRoiPos reaches 4 the grid must hold at least five rows, because
                    // Rows[4] is indexed directly. Convert.ToInt32 turns a null cell value into 0.
                    switch(m_nRoiPos)
                    {
                        case 0:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 1;
                            break;
                        case 1:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[1].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[1].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[1].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[1].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 2;
                            break;
                        case 2:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[2].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[2].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[2].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[2].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 3;
                            break;
                        case 3:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[3].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[3].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[3].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[3].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 4;
                            break;
                        case 4:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[4].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[4].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[4].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[4].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 0;
                            break;
                        default:
                            m_nRoiX = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnX"].Value);
                            m_nRoiY = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnY"].Value);
                            m_nRoiWidth = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnWidth"].Value);
                            m_nRoiHeight = Convert.ToInt32(dataGridZoomArea.Rows[0].Cells["ColumnHeight"].Value);
                            m_nRoiPos = 0;
                            break;
                    }
                }
                // chkZoom is set checked after every region update, whichever branch produced it.
                chkZoom.Checked = true;
            }
        }

        /// <summary>
        /// Writes two frames to the axis's port: the first carries CommandNo with bytes 3 and 4 set
        /// to "90", the second carries Param1 with "91". Nothing is read back.
        /// </summary>
        private void SendDriverCommand(int nAxisMode, int CommandNo, int Param1)
        {
            if (nAxisMode == 0)
            {
                // Clearing the input buffer drops earlier replies, so a later read on this port
                // starts with fresh bytes.
                this.serialPort3.DiscardInBuffer();
            }
            else
            {
                this.serialPort4.DiscardInBuffer();
            }

            byte[] SBUF = new byte[16];
            byte[] SBUF2 = new byte[16];

            // Frame layout, 16 bytes: 0x02 start byte, two fixed bytes "01", two bytes "90", eight
            // ASCII hex digits of the value, two ASCII hex digits of the check byte, and 0x0D at
            // the end.
            SBUF[0] = 0x02;

            SBUF[1] = 0x30;
            SBUF[2] = 0x31;

            SBUF[3] = 0x39;
            SBUF[4] = 0x30;
            
            // X8 yields eight uppercase hex digits of the two's-complement value: 10 becomes
            // "0000000A" and -1 becomes "FFFFFFFF", so every int fills exactly the eight slots.
            string CommandVal = string.Format("{0:X8}", CommandNo);
            SBUF[5] = (byte)CommandVal[0];
            SBUF[6] = (byte)CommandVal[1];
            SBUF[7] = (byte)CommandVal[2];
            SBUF[8] = (byte)CommandVal[3];
            SBUF[9] = (byte)CommandVal[4];
            SBUF[10] = (byte)CommandVal[5];
            SBUF[11] = (byte)CommandVal[6];
            SBUF[12] = (byte)CommandVal[7];

            // The check byte is the XOR of bytes 1 to 12, leaving out the start byte. For command
            // 1 the bytes "01", "90", "00000001" XOR to 0x09, sent as the digits "09".
            byte bcc = (byte)(SBUF[1] ^ SBUF[2] ^ SBUF[3] ^ SBUF[4] ^ SBUF[5] ^ SBUF[6] ^ SBUF[7] ^ SBUF[8] ^ SBUF[9] ^ SBUF[10] ^ SBUF[11] ^ SBUF[12]);
            string bccText = string.Format("{0:X2}", bcc);

            SBUF[13] = (byte)bccText[0];
            SBUF[14] = (byte)bccText[1];

            SBUF[15] = 0x0D;

            // The second frame differs only in byte 4 ("91" instead of "90") and in carrying
            // Param1 instead of CommandNo.
            SBUF2[0] = 0x02;

            SBUF2[1] = 0x30;
            SBUF2[2] = 0x31;

            SBUF2[3] = 0x39;
            SBUF2[4] = 0x31;

            string ParamVal = string.Format("{0:X8}", Param1);
            SBUF2[5] = (byte)ParamVal[0];
            SBUF2[6] = (byte)ParamVal[1];
            SBUF2[7] = (byte)ParamVal[2];
            SBUF2[8] = (byte)ParamVal[3];
            SBUF2[9] = (byte)ParamVal[4];
            SBUF2[10] = (byte)ParamVal[5];
            SBUF2[11] = (byte)ParamVal[6];
            SBUF2[12] = (byte)ParamVal[7];

            bcc = (byte)(SBUF2[1] ^ SBUF2[2] ^ SBUF2[3] ^ SBUF2[4] ^ SBUF2[5] ^ SBUF2[6] ^ SBUF2[7] ^ SBUF2[8] ^ SBUF2[9] ^ SBUF2[10] ^ SBUF2[11] ^ SBUF2[12]);
            string bccText2 = string.Format("{0:X2}", bcc);

            SBUF2[13] = (byte)bccText2[0];
            SBUF2[14] = (byte)bccText2[1];

            SBUF2[15] = 0x0D;

            // Both frames go out back to back, with no pause and no reply read between them.
            if (nAxisMode == 0)
            {
                serialPort3.Write(SBUF, 0, 16);
                serialPort3.Write(SBUF2, 0, 16);
            }
            else
            {
                serialPort4.Write(SBUF, 0, 16);
                serialPort4.Write(SBUF2, 0, 16);
            }
        }

        /// <summary>
        /// Single-frame form for commands that take no parameter; the frame is built exactly like
        /// the first frame of the two-frame overload.
        /// </summary>
        private void SendDriverCommand(int nAxisMode, int CommandNo)
        {
            if (nAxisMode == 0)
            {
                this.serialPort3.DiscardInBuffer();
            }
            else
            {
                this.serialPort4.DiscardInBuffer();
            }

            byte[] SBUF = new byte[16];

            SBUF[0] = 0x02;

            SBUF[1] = 0x30;
            SBUF[2] = 0x31;

            SBUF[3] = 0x39;
            SBUF[4] = 0x30;

            string CommandVal = string.Format("{0:X8}", CommandNo);
            SBUF[5] = (byte)CommandVal[0];
            SBUF[6] = (byte)CommandVal[1];
            SBUF[7] = (byte)CommandVal[2];
            SBUF[8] = (byte)CommandVal[3];
            SBUF[9] = (byte)CommandVal[4];
            SBUF[10] = (byte)CommandVal[5];
            SBUF[11] = (byte)CommandVal[6];
            SBUF[12] = (byte)CommandVal[7];

            byte bcc = (byte)(SBUF[1] ^ SBUF[2] ^ SBUF[3] ^ SBUF[4] ^ SBUF[5] ^ SBUF[6] ^ SBUF[7] ^ SBUF[8] ^ SBUF[9] ^ SBUF[10] ^ SBUF[11] ^ SBUF[12]);
            string bccText = string.Format("{0:X2}", bcc);

            SBUF[13] = (byte)bccText[0];
            SBUF[14] = (byte)bccText[1];

            SBUF[15] = 0x0D;

            if (nAxisMode == 0)
            {
                serialPort3.Write(SBUF, 0, 16);
            }
            else
            {
                serialPort4.Write(SBUF, 0, 16);
            }
        }

        /// <summary>
        /// Maps an ASCII hex-digit byte (0-9, uppercase A-F) to a one-character string. Any other
        /// byte, lowercase letters included, becomes "0", so a damaged reply digit parses as zero
        /// instead of throwing.
        /// </summary>
        private string CharCodeToString(byte code)
        {
            if (code == 0x30) return "0";
            if (code == 0x31) return "1";
            if (code == 0x32) return "2";
            if (code == 0x33) return "3";
            if (code == 0x34) return "4";
            if (code == 0x35) return "5";
            if (code == 0x36) return "6";
            if (code == 0x37) return "7";
            if (code == 0x38) return "8";
            if (code == 0x39) return "9";
            if (code == 0x41) return "A";
            if (code == 0x42) return "B";
            if (code == 0x43) return "C";
            if (code == 0x44) return "D";
            if (code == 0x45) return "E";
            if (code == 0x46) return "F";

            return "0";
        }

        /// <summary>
        /// Character counterpart of CharCodeToString: uppercase hex digits give 0 to 15, and every
        /// other character, lowercase included, gives 0.
        /// </summary>
        private int CharCodeToVal(char s)
        {
            if (s == '0') return 0;
            if (s == '1') return 1;
            if (s == '2') return 2;
            if (s == '3') return 3;
            if (s == '4') return 4;
            if (s == '5') return 5;
            if (s == '6') return 6;
            if (s == '7') return 7;
            if (s == '8') return 8;
            if (s == '9') return 9;
            if (s == 'A') return 10;
            if (s == 'B') return 11;
            if (s == 'C') return 12;
            if (s == 'D') return 13;
            if (s == 'E') return 14;
            if (s == 'F') return 15;

            return 0;
        }

        /// <summary>
        /// Weights digits from the right by powers of 16: "0000001A" gives 1*16 + 10 = 26,
        /// "FFFFFFFF" gives 4294967295, and an empty string gives 0. Math.Pow returns a double,
        /// which is exact at eight digits.
        /// </summary>
        private long HexAsciiToInt64(string str)
        {
            long Val = 0;
            int length = str.Length;

            for (int i = 0; i < length; i++)
                Val += (long)(CharCodeToVal(str[length - 1 - i]) * Math.Pow(16, i));

            return Val;
        }

        /// <summary>
        /// Sends one request frame for CommandNo, pauses, reads the 16-byte reply and returns the
        /// value in its bytes 5 to 12. Read failures raise a Retry/Cancel box, and Cancel returns
        /// 0, which callers cannot tell from a real reading of 0. Unlike the pointer overload, this
        /// one does not check the reply's header bytes.
        /// </summary>
        private int GetStageParameter(int nAxisMode, int CommandNo)
        {
            if (nAxisMode == 0)
            {
                this.serialPort3.DiscardInBuffer();
            }
            else
            {
                this.serialPort4.DiscardInBuffer();
            }

            byte[] SBUF = new byte[16];

            SBUF[0] = 0x02;

            SBUF[1] = 0x30;
            SBUF[2] = 0x31;

            SBUF[3] = 0x39;
            SBUF[4] = 0x30;

            string CommandVal = string.Format("{0:X8}", CommandNo);
            SBUF[5] = (byte)CommandVal[0];
            SBUF[6] = (byte)CommandVal[1];
            SBUF[7] = (byte)CommandVal[2];
            SBUF[8] = (byte)CommandVal[3];
            SBUF[9] = (byte)CommandVal[4];
            SBUF[10] = (byte)CommandVal[5];
            SBUF[11] = (byte)CommandVal[6];
            SBUF[12] = (byte)CommandVal[7];

            byte bcc = (byte)(SBUF[1] ^ SBUF[2] ^ SBUF[3] ^ SBUF[4] ^ SBUF[5] ^ SBUF[6] ^ SBUF[7] ^ SBUF[8] ^ SBUF[9] ^ SBUF[10] ^ SBUF[11] ^ SBUF[12]);
            string bccText = string.Format("{0:X2}", bcc);

            SBUF[13] = (byte)bccText[0];
            SBUF[14] = (byte)bccText[1];

            SBUF[15] = 0x0D;

            // The request is copied because SBUF is reused as the receive buffer; retries must
            // resend the original frame, not whatever a failed read left in SBUF.
            byte[] pSendFrame = new byte[16];
            Array.Copy(SBUF, pSendFrame, 16);

            if (nAxisMode == 0)
                serialPort3.Write(SBUF, 0, 16);
            else
                serialPort4.Write(SBUF, 0, 16);

            WaitTime(100);

            // Both ports get a 3000 ms read timeout whichever axis is in use, so a silent driver
            // makes Read throw TimeoutException after 3 s and lands in the catch.
            this.serialPort3.ReadTimeout = 3000;
            this.serialPort4.ReadTimeout = 3000;
            try
            {
                if (nAxisMode == 0)
                    serialPort3.Read(SBUF, 0, 16);
                else
                    serialPort4.Read(SBUF, 0, 16);

            }
            catch (Exception ex)
            {
                DialogResult ret;
                ret = MessageBox.Show(ex.Message, "", MessageBoxButtons.RetryCancel);

                // Each Retry resends the saved request and reads again. A successful read breaks
                // out with ret still Retry, so only a Cancel reaches the return 0 below.
                while (ret == DialogResult.Retry)
                {
                    if (nAxisMode == 0)
                        serialPort3.Write(pSendFrame, 0, 16);
                    else
                        serialPort4.Write(pSendFrame, 0, 16);

                    WaitTime(100);

                    try
                    {
                        if (nAxisMode == 0)
                            serialPort3.Read(SBUF, 0, 16);
                        else
                            serialPort4.Read(SBUF, 0, 16);

                        break;
                    }
                    catch (Exception ex1)
                    {
                        ret = MessageBox.Show(ex1.Message, "", MessageBoxButtons.RetryCancel);
                    }
                }
                if (ret == DialogResult.Cancel)
                    return 0;
            }

            // Bytes 5 to 12 of the reply hold the value as eight hex digits. Going through 64 bits
            // and casting back to int in the default unchecked context turns "FFFFFFF6" into -10.
            string Val = CharCodeToString(SBUF[5]) + CharCodeToString(SBUF[6]) + CharCodeToString(SBUF[7]) + CharCodeToString(SBUF[8]) +
                            CharCodeToString(SBUF[9]) + CharCodeToString(SBUF[10]) + CharCodeToString(SBUF[11]) + CharCodeToString(SBUF[12]);

            long lValue = HexAsciiToInt64(Val);
            int nPosition = (int)lValue;

            return nPosition;
        }

        /// <summary>
        /// Same exchange without any dialog: returns false on a read exception or a bad header, and
        /// true after writing the parsed value to *nPos. *nPos is left untouched whenever false is
        /// returned, and the caller must pass a valid pointer.
        /// </summary>
        private unsafe bool GetStageParameter(int nAxisMode, int CommandNo, int* nPos)
        {
            if (nAxisMode == 0)
                this.serialPort3.DiscardInBuffer();
            else
                this.serialPort4.DiscardInBuffer();

            byte[] SBUF = new byte[16];

            SBUF[0] = 0x02;

            SBUF[1] = 0x30;
            SBUF[2] = 0x31;

            SBUF[3] = 0x39;
            SBUF[4] = 0x30;

            string CommandVal = string.Format("{0:X8}", CommandNo);
            SBUF[5] = (byte)CommandVal[0];
            SBUF[6] = (byte)CommandVal[1];
            SBUF[7] = (byte)CommandVal[2];
            SBUF[8] = (byte)CommandVal[3];
            SBUF[9] = (byte)CommandVal[4];
            SBUF[10] = (byte)CommandVal[5];
            SBUF[11] = (byte)CommandVal[6];
            SBUF[12] = (byte)CommandVal[7];

            byte bcc = (byte)(SBUF[1] ^ SBUF[2] ^ SBUF[3] ^ SBUF[4] ^ SBUF[5] ^ SBUF[6] ^ SBUF[7] ^ SBUF[8] ^ SBUF[9] ^ SBUF[10] ^ SBUF[11] ^ SBUF[12]);
            string bccText = string.Format("{0:X2}", bcc);

            SBUF[13] = (byte)bccText[0];
            SBUF[14] = (byte)bccText[1];

            SBUF[15] = 0x0D;

            byte[] pSendFrame = new byte[16];
            Array.Copy(SBUF, pSendFrame, 16);

            if (nAxisMode == 0)
                serialPort3.Write(SBUF, 0, 16);
            else
                serialPort4.Write(SBUF, 0, 16);

            WaitTime(100);

            this.serialPort3.ReadTimeout = 3000;
            this.serialPort4.ReadTimeout = 3000;
            // Zeroing the first three bytes means a read that does not overwrite them fails the
            // header check below, instead of passing on the request's own bytes.
            SBUF[0] = 0x00;
            SBUF[1] = 0x00;
            SBUF[2] = 0x00;
            try
            {
                if (nAxisMode == 0)
                    serialPort3.Read(SBUF, 0, 16);
                else
                    serialPort4.Read(SBUF, 0, 16);
            }
            catch
            {
                return false;
            }

            // A reply must carry '0' and '1' (0x30, 0x31) in bytes 1 and 2, like the requests do;
            // anything else adds one to m_nNGcount. A read exception returns false above without
            // touching this counter.
            if (SBUF[1] != 0x30 || SBUF[2] != 0x31)
            {
                m_nNGcount++;
                return false;
            }

            string Val = CharCodeToString(SBUF[5]) + CharCodeToString(SBUF[6]) + CharCodeToString(SBUF[7]) + CharCodeToString(SBUF[8]) +
                            CharCodeToString(SBUF[9]) + CharCodeToString(SBUF[10]) + CharCodeToString(SBUF[11]) + CharCodeToString(SBUF[12]);

            long lValue = HexAsciiToInt64(Val);
            *nPos = (int)lValue;

            return true;
        }

        /// <summary>
        /// Position reads use command 3 for axis 0 and command 9 for any other axis, the same
        /// numbers the pointer-based GetXAxisPosition and GetYAxisPosition pass.
        /// </summary>
        private int GetStagePosition(int nAxisMode)
        {
            int CommandNo;
            if (nAxisMode == 0)
                CommandNo = 0x00000003;
            else
                CommandNo = 0x00000009;

            return GetStageParameter(nAxisMode, CommandNo);
        }

        /// <summary>
        /// Y scan settings come in pairs per ScanMode: mode 0 uses commands 1, 3, 5 and 7 for speed
        /// set, range set, speed read and range read, and any other mode uses 2, 4, 6 and 8.
        /// </summary>
        private void SetYAxisScanSpeed(int ScanMode, int nSpeed)
        {
            if (ScanMode == 0) SendDriverCommand(1, 1, nSpeed);
            else SendDriverCommand(1, 2, nSpeed);
        }

        private void SetYAxisScanRange(int ScanMode, int nPos)
        {
            if (ScanMode == 0) SendDriverCommand(1, 3, nPos);
            else SendDriverCommand(1, 4, nPos);
        }

        private int GetYAxisScanSpeed(int ScanMode)
        {
            if (ScanMode == 0) return GetStageParameter(1, 5);
            else return GetStageParameter(1, 6);
        }

        private int GetYAxisScanRange(int ScanMode)
        {
            if (ScanMode == 0) return GetStageParameter(1, 7);
            else return GetStageParameter(1, 8);
        }

        private int GetYAxisPosition()
        {
            return GetStagePosition(1);
        }

        private unsafe bool GetYAxisPosition(int* nPos)
        {
            return GetStageParameter(1, 9, nPos);
        }

        /// <summary>
        /// Y axis commands go to serialPort4: 10 moves to nPos, and 17 and 18 set and read the
        /// speed.
        /// </summary>
        private void MoveYAxisPosition(int nPos)
        {
            SendDriverCommand(1, 10, nPos);
        }

        private void SetYAxisSpeed(int nSpeed)
        {
            SendDriverCommand(1, 17, nSpeed);
        }

        private int GetYAxisSpeed()
        {
            return GetStageParameter(1, 18);
        }

        /// <summary>
        /// X axis commands go to serialPort3: 1 and 2 take no parameter, 4 to 7 write home
        /// position, lane width, target position and speed, and 8 to 10 read the first, second and
        /// fourth of those back.
        /// </summary>
        private void MoveXAxisHomePosition()
        {
            SendDriverCommand(0, 1);
        }

        private void MoveXAxisLane()
        {
            SendDriverCommand(0, 2);
        }

        private int GetXAxisPosition()
        {
            return GetStagePosition(0);
        }

        private unsafe bool GetXAxisPosition(int* nPos)
        {
            return GetStageParameter(0, 3, nPos);
        }

        private void SetXAxisHomePosition(int nPos)
        {
            SendDriverCommand(0, 4, nPos);
        }

        private void SetXAxisLaneWidth(int nWidth)
        {
            SendDriverCommand(0, 5, nWidth);
        }

        private void MoveXAxisPosition(int nPos)
        {
            SendDriverCommand(0, 6, nPos);
        }

        private void SetXAxisSpeed(int nSpeed)
        {
            SendDriverCommand(0, 7, nSpeed);
        }

        private int GetXAxisHomePosition()
        {
            return GetStageParameter(0, 8);
        }

        private int GetXAxisLaneWidth()
        {
            return GetStageParameter(0, 9);
        }

        private int GetXAxisSpeed()
        {
            return GetStageParameter(0, 10);
        }

        /// <summary>
        /// Commands 11 to 16 form set/read pairs (11/12, 13/14, 15/16) and use the same numbers on
        /// both axes; only the axis mode picks the port.
        /// </summary>
        private void SetXAxisSpeedCtrlFreq(int Freq)
        {
            SendDriverCommand(0, 11, Freq);
        }

        private int GetXAxisSpeedCtrlFreq()
        {
            return GetStageParameter(0, 12);
        }

        private void SetXAxisPosCtrlFreq(int Freq)
        {
            SendDriverCommand(0, 13, Freq);
        }

        private int GetXAxisPosCtrlFreq()
        {
            return GetStageParameter(0, 14);
        }

        private void SetXAxisStageWeight(int weight)
        {
            SendDriverCommand(0, 15, weight);
        }

        private int GetXAxisStageWeight()
        {
            return GetStageParameter(0, 16);
        }

        private void SetYAxisSpeedCtrlFreq(int Freq)
        {
            SendDriverCommand(1, 11, Freq);
        }

        private int GetYAxisSpeedCtrlFreq()
        {
            return GetStageParameter(1, 12);
        }

        private void SetYAxisPosCtrlFreq(int Freq)
        {
            SendDriverCommand(1, 13, Freq);
        }

        private int GetYAxisPosCtrlFreq()
        {
            return GetStageParameter(1, 14);
        }

        private void SetYAxisStageWeight(int weight)
        {
            SendDriverCommand(1, 15, weight);
        }

        private int GetYAxisStageWeight()
        {
            return GetStageParameter(1, 16);
        }

        /// <summary>
        /// Polls the X position until it equals target exactly or the time limit passes, and
        /// reports nothing either way. Each poll uses the dialog-raising reader, so a read failure
        /// can hold this loop on a message box. Diff.Seconds counts whole seconds, so the loop
        /// gives up once 6 full seconds have passed.
        /// </summary>
        private void WaitToStopXStage(int target)
        {
            int curPos;
            System.TimeSpan Diff;
            System.DateTime BeginTime;
            System.DateTime CurrentTime;

            BeginTime = System.DateTime.Now;

            while (true)
            {
                curPos = this.GetXAxisPosition();

                if (curPos == target)
                    break;

                CurrentTime = System.DateTime.Now;
                Diff = CurrentTime.Subtract(BeginTime);
                if (Diff.Seconds > 5)	// for 5 seconds wait
                    break;

                WaitTime(100);
            }
        }

        /// <summary>
        /// Y counterpart of the untimed X wait; with the &gt; 10 test on whole seconds it gives up
        /// once 11 full seconds have passed.
        /// </summary>
        private void WaitToStopYStage(int target)
        {
            int curPos;
            System.TimeSpan Diff;
            System.DateTime BeginTime;
            System.DateTime CurrentTime;

            BeginTime = System.DateTime.Now;

            while (true)
            {
                curPos = this.GetYAxisPosition();

                if (curPos == target)
                    break;

                CurrentTime = System.DateTime.Now;
                Diff = CurrentTime.Subtract(BeginTime);
                if (Diff.Seconds > 10)	// for 10 seconds wait
                    break;

                WaitTime(100);
            }
        }

        /// <summary>
        /// Returns true only when a successful read equals target. Failed reads are skipped without
        /// a dialog, and the loop returns false once more than nTimeout ms have elapsed.
        /// </summary>
        private unsafe bool WaitToStopXStage(int target, int nTimeout)
        {
            bool bRet = false;
            int curPos;
            Stopwatch sw = new Stopwatch();
            sw.Start();

            while (true)
            {
                if (GetXAxisPosition(&curPos))
                {
                    if (curPos == target)
                    {
                        bRet = true;
                        break;
                    }
                }

                if (sw.ElapsedMilliseconds > nTimeout)
                {
                    bRet = false;
                    break;
                }

                WaitTime(100);
            }

            return bRet;
        }

        // bFW : true -forward, false -backward
        private unsafe bool WaitToStopXStage(int target, int nTimeout, bool bFW)
        {
            // Forward waits succeed once the position reaches or passes target, and backward waits
            // once it reaches or drops below it, so an overshoot still counts. The loop has no
            // pause of its own; each read's internal pause paces it.
            bool bRet = false;
            int curPos;
            Stopwatch sw = new Stopwatch();

            sw.Start();
            int nFault = 0;
            while (true)
            {
                if (GetXAxisPosition(&curPos))
                {
                    if (bFW)
                    {
                        if (curPos >= target)
                        {
                            bRet = true;
                            break;
                        }
                    }
                    else
                    {
                        if (curPos <= target)
                        {
                            bRet = true;
                            break;
                        }
                    }
                }

                // Exceeding nTimeout does not end the loop at once: each poll past the limit that
                // misses the target raises nFault, and the fourth such poll returns false.
                if (sw.ElapsedMilliseconds > nTimeout)
                {
                    if (nFault == 3) {
                        bRet = false;
                        break;
                    }
                    else {
                        nFault++;
                    }
                        
                }
            }

            return bRet;
        }

        /// <summary>
        /// Needs an exact match like the timed X wait, but adds the same four-poll grace after
        /// nTimeout as the directional waits, with an extra WaitTime(100) per loop on top of each
        /// read's own pause.
        /// </summary>
        private unsafe bool WaitToStopYStage(int target, int nTimeout)
        {
            bool bRet = false;
            int curPos;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            int nFault = 0;
            while (true)
            {
                if (GetYAxisPosition(&curPos))
                {
                    if (curPos == target)
                    {
                        bRet = true;
                        break;
                    }
                }

                if (sw.ElapsedMilliseconds > nTimeout)
                {
                    if(nFault==3)
                    {
                        bRet = false;
                        break;
                    }
                    else
                    {
                        nFault++;
                    }

                }

                WaitTime(100);
            }

            return bRet;
        }

        // bFW : true -forward, false -backward
        private unsafe bool WaitToStopYStage(int target, int nTimeout, bool bFW)
        {
            // Y counterpart of the directional X wait, with the same reach-or-pass tests and the
            // same four polls past nTimeout before returning false.
            bool bRet = false;
            int curPos;
            Stopwatch sw = new Stopwatch();

            sw.Start();
            int nFault = 0;
            while (true)
            {
                if (GetYAxisPosition(&curPos))
                {
                    if (bFW)
                    {
                        if (curPos >= target)
                        {
                            bRet = true;
                            break;
                        }
                    }
                    else
                    {
                        if (curPos <= target)
                        {
                            bRet = true;
                            break;
                        }
                    }
                }

                if (sw.ElapsedMilliseconds > nTimeout)
                {
                    if (nFault == 3) {
                        bRet = false;
                        break;
                    }
                    else {
                        nFault++;
                    }
                }
            }

            return bRet;
        }

        //Set Scan Speed
        private void button5_Click(object sender, EventArgs e)
        {
            // Only when bStageON is set, sends numericUpDown2 as the scan-mode-0 speed and
            // numericUpDown12 as the other mode's speed, pausing between the two writes. The
            // spinner values are truncated to int.
            int spd;

            if (!bStageON)
                return;

            spd = (int)numericUpDown2.Value;

            SetYAxisScanSpeed(0, spd);

            WaitTime(100);

            spd = (int)numericUpDown12.Value;

            SetYAxisScanSpeed(1, spd);
        }

        //Set Scan range
        private void button6_Click(object sender, EventArgs e)
        {
            // A non-numeric textBox27 throws before anything is sent, but a non-numeric textBox16
            // throws after the mode-0 range has already gone out. After both ranges are written,
            // button17_Click runs the move-back and clear sequence.
            int nPos;

            if (!bStageON)
                return;

            nPos = int.Parse(this.textBox27.Text);

            SetYAxisScanRange(0, nPos);

            WaitTime(100);

            nPos = int.Parse(this.textBox16.Text);
            SetYAxisScanRange(1, nPos);

            button17_Click(null, null);
        }

        //Move Y stage
        private void button7_Click(object sender, EventArgs e)
        {
            // Moves the Y stage to textBox28's value and waits for it, then records the target in
            // SetupPositionY and textBox9.
            int nPos;
            int current;

            int wait_time; 

            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;

            nPos = int.Parse(this.textBox28.Text);

            current = GetYAxisPosition();
            int speed = GetYAxisSpeed();
            // A zero speed stops the move before the division below; GetStageParameter also
            // returns 0 when its retry box is cancelled, so that case stops here too.
            if (speed == 0)
            {
                MessageBox.Show("Failed to move the Y stage. Please restart this software and power on the stage drivers again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.Cursor = Cursors.Arrow;
                return;
            }

            // wait time in ms 
            wait_time = Math.Abs(nPos - current) / 10 / 1000 / speed * 1000 + 2000; 

            // The wait limit truncates at each integer division: a 250000 move at speed 5 gives
            // 25000, 25, 5, 5000, plus 2000 = 7000 ms, while a 50000 move at speed 20 drops to 0
            // at the speed step and waits only the 2000 ms base.
            MoveYAxisPosition(nPos);

            // The direction comes from comparing current with the target; an equal position takes
            // the backward branch, whose <= test is met on the first good read.
            if (current < nPos)			// forward
                WaitToStopYStage(nPos, wait_time, true);
            else						// backward
                WaitToStopYStage(nPos, wait_time, false);
            // SetupPositionY takes the target whether or not the wait succeeded, since the wait's
            // result is not checked.
            SetupPositionY = nPos;

            this.textBox9.Text = nPos.ToString(); 

            this.Cursor = Cursors.Arrow;
        }

        //Lane UP
        private void button30_Click(object sender, EventArgs e)
        {
            // Steps X to SetupPositionX minus numericUpDown30 and waits in the backward direction.
            // The wait limit uses the step size, not a measured distance: a step of 1000000 at
            // speed 20 gives 100000, 100, 5, 5000, plus 2000 = 7000 ms.
            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;

            int nPos = SetupPositionX - (int)numericUpDown30.Value;

            // Math.Abs covers speed readings that parse as negative from the two's-complement
            // reply.
            int speed = Math.Abs(GetXAxisSpeed());

            // A non-positive reading falls back to 20 so the division below never sees 0.
            if (speed <= 0) speed = 20;

            // wait time in ms 
            int wait_time = (int)numericUpDown30.Value / 10 / 1000 / speed * 1000 + 2000;

            MoveXAxisPosition(nPos);

            WaitToStopXStage(nPos, wait_time, false);
            SetupPositionX = nPos;

            this.textBox14.Text = SetupPositionX.ToString(); 

            this.Cursor = Cursors.Arrow;
        }

        //Lane DOWN
        private void button31_Click(object sender, EventArgs e)
        {
            // Same sequence as button30_Click, stepping SetupPositionX down by numericUpDown29 and
            // waiting backward.
            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;

			int nPos = SetupPositionX - (int)numericUpDown29.Value;

            int speed = Math.Abs(GetXAxisSpeed());

            if (speed <= 0) speed = 20;

            // wait time in ms 
            int wait_time = (int)numericUpDown29.Value / 10 / 1000 / speed * 1000 + 2000;

			MoveXAxisPosition(nPos);
			
            WaitToStopXStage(nPos, wait_time, false);

            SetupPositionX = nPos;

            this.textBox14.Text = SetupPositionX.ToString(); 

            this.Cursor = Cursors.Arrow;
        }

        //Ladder UP
        private void button33_Click(object sender, EventArgs e)
        {
            // Adds numericUpDown28 to SetupPositionX, moves there and waits forward.
            // SetupPositionX and textBox14 take the target even if the wait ran out of time.
            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;

			int nPos = SetupPositionX + (int)numericUpDown28.Value;

            int speed = Math.Abs(GetXAxisSpeed());

            if (speed <= 0) speed = 20;

            // wait time in ms 
            int wait_time = (int)numericUpDown28.Value / 10 / 1000 / speed * 1000 + 2000;

			MoveXAxisPosition(nPos);
			
            WaitToStopXStage(nPos, wait_time, true);

            SetupPositionX = nPos;

            this.textBox14.Text = SetupPositionX.ToString(); 

            this.Cursor = Cursors.Arrow;
        }

        //Ladder DOWN
        private void button34_Click(object sender, EventArgs e)
        {
            // Same sequence as button33_Click, stepping up by numericUpDown26 and waiting forward.
            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;

			int nPos = SetupPositionX + (int)numericUpDown26.Value;

            int speed = Math.Abs(GetXAxisSpeed());

            if (speed <= 0) speed = 20;

            // wait time in ms 
            int wait_time = (int)numericUpDown26.Value / 10 / 1000 / speed * 1000 + 2000;

			MoveXAxisPosition(nPos);
			
            WaitToStopXStage(nPos, wait_time, true);

            SetupPositionX = nPos;

            this.textBox14.Text = SetupPositionX.ToString(); 

            this.Cursor = Cursors.Arrow;
        }

        //Get_Pos
        private unsafe void button14_Click(object sender, EventArgs e)
        {
            if (!bStageON)
                return;

            // nPos starts at 0, and whatever value it holds after the call is shown in textBox15.
            int nPos = 0;

            GetStagePosition(STAGE_Y, &nPos);

            textBox15.Text = nPos.ToString();
        }

        /// <summary>
        /// Only when bStageON is set, runs MoveBackY and then StagePosClear, in that order, under
        /// the wait cursor. button6_Click also calls it, with null arguments, after writing the
        /// scan ranges.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            if (!bStageON)
                return;

            this.Cursor = Cursors.WaitCursor;
            
            MoveBackY();

            StagePosClear();

            this.Cursor = Cursors.Arrow;
        }

        //WriteHomePos
        private void button47_Click(object sender, EventArgs e)
        {
            if (!bStageON)
                return;

            // Sends textBox45's value as the X home position (command 4 on serialPort3); int.Parse
            // throws on non-numeric text before anything is sent.
            SetXAxisHomePosition(int.Parse(this.textBox45.Text));
        }
    }
}

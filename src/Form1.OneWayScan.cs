/*
 * Runs a TDI line-scan across several side-by-side lanes, and also drives the manual Y and Z stage
 * moves, the shutter, live view, the contrast limits and the timed demo loop on this form. Demo4
 * switches the sensor to TDI mode and allocates one raw buffer for all lanes. It then scans each
 * lane with Sequential, stepping X between lanes, applies the LUT enhance and restores the saved
 * sensor and trigger modes. SetupPositionY is shared state: the scan and every Y jog button write
 * it, and the jog buttons move relative to it. The demo ticks use button91.Enabled as a busy flag,
 * and a worker thread counts down to the next tick through SetDemoTime, which marshals onto the UI
 * thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        #region デモ4

        /// <summary>
        /// Returns before touching the sensor when the stage is off, the scan range check fails,
        /// the lane count is not an integer or the X axis cannot take the lanes; that last check
        /// follows a MoveHomeX. Once the status reads Busy, each exit path sets it back to Ready
        /// and restores the arrow cursor.
        /// </summary>
        private unsafe void Demo4()
        {
            if (!bStageON)
            {
                return;
            }

            // 画像処理モード
            if (bStart)  {
                // Unchecking checkBox11 raises its CheckedChanged handler, which calls StopLive
                // while bStart is still true, so live view ends before the scan reconfigures the
                // sensor.
                if (checkBox2.Checked) {
                    checkBox2.Checked = false;
                }
                if (checkBox11.Checked) {
                    checkBox11.Checked = false;
                }
                if (chkRoll.Checked) {
                    chkRoll.Checked = false;
                }
            }

            // 部分画像のサイズ取得
            bool bRet = true;
            if (chkScanRange.Checked)
            {
                bRet = CheckBKScanPossible();
            }
            if (!bRet)
            {
                return;
            }

            // The lane count is 2, 4, 6 or 8 from the radio buttons, or the integer typed in
            // textLaneNum; if no radio button is checked, the default 8 stands.
            int nMultiNumber = 8;    // default 8

            if (radioButton1.Checked == true)        // TDI Partial Scan : 2レーン
            {
                nMultiNumber = 2;
            }
            else if (radioButton2.Checked == true)   // TDI Partial Scan : 4レーン
            {
                nMultiNumber = 4;
            }
            else if (radioButton3.Checked == true)   // TDI Partial Scan : 6レーン
            {
                nMultiNumber = 6;
            }
            else if (radioButton4.Checked == true)   // TDI Partial Scan : 8レーン
            {
                nMultiNumber = 8;
            }
            else if (radioLaneNum.Checked == true)
            {

                // On a parse failure TryParse leaves nMultiNumber at 0, but the method returns
                // before using it.
                if (! int.TryParse(textLaneNum.Text, out nMultiNumber)) //整数文字でない
                {
                    MessageBox.Show("The number of lanes is invalid.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // TDIスキャン開始位置に移動
            MoveHomeX();

            // 並べるレーン数に対応したX軸、Y軸移動、ロール機構ができるかのチェック
            bRet = CheckXAxisPossible(nMultiNumber);
            if (!bRet)
            {
                return;
            }

            toolStripStatusLabel1.Text = "Busy";
            Refresh();
            Cursor = Cursors.WaitCursor;

            label1.Text = "TDI Image";

            // 画像処理モード
            bool bShading = checkBox6.Checked;
            int nSensorMode = 0;
            int nTrigMode = 0;
            // 撮像デバイスモード
            if (m_bDemo == false)
            {
                // デモ中はモードの変更はしない
                nSensorMode = GetSensorMode();
                nTrigMode = GetTriggerSource();

                // The mode switch runs only outside the demo, because button89_Click has already
                // switched to TDI before the demo timers start.
                bool nRet = ChangeTDImode();
                if (nRet == false)
                {
                    toolStripStatusLabel1.Text = "Ready";
                    Cursor = Cursors.Arrow;
                    return;
                }
            }

            // SEPARATE DETECTOR モード 
            if (comboBox21.SelectedIndex == 1 || comboBox21.SelectedIndex == 3)
            {
                // SEPARATE DETECTOR モードの場合は Direction2 を有効にしておく
                SetReadoutDirection(1);

                // ループ撮像を有効にしておく
                SetTriggerSource(2);
            }
            // Y軸Forwardロール開始位置に移動
            MoveForwardY();

            // "スキャン時の移動パラメータ取得"
            int nSpaceY = (Int32)numericUpDown17.Value;    // レーン間スペース
            int nLaneY = (Int32)numericUpDown15.Value;     // レーン枚数
            // The total TDI line count is the textBox18 count plus one image height for each lane
            // and each spacing lane, e.g. 100 + 128 × (10 + 2) = 1636 when cyImage is 128.
            int nLineNumber = int.Parse(textBox18.Text) + cyImage * (nLaneY + nSpaceY);
            int nYStartPos = int.Parse(textBox19.Text);     // Y軸の開始位置
            bool bMakeImage = checkBox5.Checked;

            // "ラインパラメータ取得"
            int nLineRate1 = int.Parse(textBox13.Text);    // TDI時間

            // "TDIスキャン用パラメータ設定"
            SetTDILineNumber(nLineNumber);                 // ライン数
            SetTDIStageStartPosition(1, nYStartPos);       // (移動量計算回避用)設定座標移動への切り替え
            SetTDILineRate(nLineRate1);                    // ラインレートパラメータ

            // "PCに取り込む画像サイズを決める"
            ClearPicTDI();
            // Colour is kind 1 in the short buffer and kind 3 in the byte buffer, as the zoom
            // handlers read them.
            if (bColor == true)
            {
                m_nImageKind = (nDataBits == 16) ? 1 : 3;
            }
            else if (nDataBits == 16)
            {
                // Mono images are kind 2 with 16-bit samples and kind 4 with 8-bit samples; the
                // zoom handlers below choose the buffer and the ×3 offset from this value.
                m_nImageKind = 2;
            }
            else
            {
                m_nImageKind = 4;
            }

            //画像を取り込むデフォルトの大きさが決まる
            m_nImageWidth = cxImage * nMultiNumber;
            // Lanes sit side by side horizontally, so the width grows with the lane count, e.g.
            // cxImage 2048 and 4 lanes give an 8192-pixel-wide buffer, while the height is cyImage
            // times nLaneY.
            m_nImageHeight = cyImage * nLaneY;

            // nColor is the number of samples per pixel, which multiplies into the byte count
            // below.
            int nColor = 1;
            if (bColor) nColor = 3;
            long nAllocSize = 0;
            if (nDataBits == 16)
            {
                // 16bit画像のメモリサイズ[Byte]
                nAllocSize = (long)m_nImageWidth * m_nImageHeight * nColor * 2;
                // The block starts zeroed and must be locked to get a usable pointer. The long
                // casts keep the size from overflowing int, e.g. 40960 x 8192 x 3 x 2 =
                // 2,013,265,920 bytes.
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nAllocSize);
                m_pShtImage = (short*)GlobalLock(m_ipMemory);
            }
            else
            {
                // 8bit画像のメモリサイズ[Byte]
                nAllocSize = (long)m_nImageWidth * m_nImageHeight * nColor;
                m_ipMemory = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, nAllocSize);
                // Only the pointer that matches the bit depth is set here.
                m_pByteImage = (byte*)GlobalLock(m_ipMemory);
            }
            // The sensor and trigger modes are restored only when this run changed them, that is,
            // outside the demo.
            if (m_ipMemory == IntPtr.Zero)
            {
                MessageBox.Show("Failed to allocate the memory.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (m_bDemo == false)
                {
                    SetSensorMode(nSensorMode);
                    SetTriggerSource(nTrigMode);
                }
                toolStripStatusLabel1.Text = "Ready";
                Cursor = Cursors.Arrow;
                return;
            }

            #region メモリ不足を事前に回避

            ManagementClass mc1 = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc1 = mc1.GetInstances();
            foreach (ManagementObject mo in moc1)
            {
                //bytes単位に変換
                long nFreeMemory = Convert.ToInt64(mo["FreePhysicalMemory"]);
                // WMI reports FreePhysicalMemory in kilobytes, hence the ×1024.
                nFreeMemory *= 1024;
                long nNotUsedSize = 1073741824;
                // The buffer is refused unless 1 GiB of free RAM would remain beside it, e.g. with
                // 3 GiB free the largest accepted size is 2 GiB.
                if (nAllocSize > (nFreeMemory - nNotUsedSize))
                {
                    MessageBox.Show("The image size is too big.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ClearPicTDI();
                    if (m_bDemo == false)
                    {
                        SetSensorMode(nSensorMode);
                        SetTriggerSource(nTrigMode);
                    }
                    toolStripStatusLabel1.Text = "Ready";
                    Cursor = Cursors.Arrow;
                    return;
                }
                mo.Dispose();
            }
            moc1.Dispose();
            mc1.Dispose();

            #endregion 

            int nBmpWidth = m_nImageWidth;
            int nBmpHeight = m_nImageHeight;

            #region 1画像で100Mbyteを超える場合

            // A 24-bit preview larger than 100 MiB is shrunk by 8 in each direction, e.g. 16384 ×
            // 16384 × 3 = 805,306,368 bytes becomes a 2048 × 2048 bitmap. Small images keep
            // nScalingDown at 0, and that value is passed on to Sequential.
            int nScalingDown = 0;
            long lMaxPictSize = 100 * 1024 * 1024;
            if ((long)m_nImageWidth * m_nImageHeight * 3 > lMaxPictSize)
            {
                nScalingDown = 8;

                // 横幅の縮小
                nBmpWidth = m_nImageWidth / nScalingDown;
                // 最小サイズと8バイト飛跳ねを回避
                if (nBmpWidth % 8 != 0)
                {
                    // The width is rounded up to a multiple of 8, e.g. 1543 becomes (192 + 1) × 8
                    // = 1544; the height is not rounded.
                    nBmpWidth = ((nBmpWidth / 8) + 1) * 8;
                }
                // 縦幅の縮小
                nBmpHeight = m_nImageHeight / nScalingDown;
            }

            #endregion

            #region Bitmap SIZE確保時のアウトオブメモリ回避

            // A Bitmap cannot be wider than 32767, so the factor grows by 8 until the width fits,
            // e.g. 327680 pixels gives 40960 at factor 8 and 20480 at factor 16. This loop can run
            // even when the 100 MiB step did not, starting from 0 + 8.
            while (nBmpWidth > 32767)
            {
                nScalingDown += 8;

                // 横幅の縮小
                nBmpWidth = m_nImageWidth / nScalingDown;
                // 最小サイズと8バイト飛跳ねを回避
                if (nBmpWidth % 8 != 0)
                {
                    nBmpWidth = ((nBmpWidth / 8) + 1) * 8;
                }
                // 縦幅の縮小
                nBmpHeight = m_nImageHeight / nScalingDown;
            }

            #endregion

            // The preview is always 24 bpp RGB, whatever the bit depth or colour of the raw
            // buffer.
            m_bmpTDI = new Bitmap(nBmpWidth, nBmpHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // "スキャンスタート"
            DateTime startTime = DateTime.Now;

            #region 単位ステージ移動での想定最大時間

            // Y軸の総移動量/(1mm = 10,000pulse)/(スピード[pulse/sec] * 1000μsec) + 2 (加減速の2sec) * 1000 これで最大時間算出
            int nAverageTime = (Math.Abs(int.Parse(textBox27.Text) - int.Parse(textBox16.Text))
                                                   / 10 / 1000 / (Int32)numericUpDown12.Value * 1000 + 2000);

            #endregion

            // The nAverageTime limit above truncates at every integer division: a travel of
            // 2,000,000 pulses at speed 5 gives 200 / 5 × 1000 + 2000 = 42000 ms, and any travel
            // under 10,000 pulses gets only the 2000 ms allowance.
            bool bResult = false;
            int nLoop;
            bool bEnhance;
            // For each lane: FocusCorrection for that lane, a forward Y scan through Sequential,
            // then a wait for the Y stage to stop at the textBox16 position.
            for (nLoop = 0; nLoop < nMultiNumber; nLoop++)
            {
                // 各レーンのシェーディング補正の対象とするゲイン値取得　レーンごとに決めないと感度が変化
                FocusCorrection(bShading, nLoop);

                // ステージを＋方向に移動
                SetStageDirection(1, 1);

                // 最初のレーンかどうかの指標
                if (nLoop == 0) m_bFirstLane = true;

                // オートエンハンス設定済みかどうかの確認
                bEnhance = m_formEnhance.IsAutoEnhanceChecked();

                // スキャンを実行
                bResult = Sequential(nLaneY, nSpaceY, nLoop, true, false, bMakeImage, false, bEnhance, nScalingDown);

                // m_bFirstLane is true only during the first lane's Sequential call.
                m_bFirstLane = false;

                // 終了地点待ち
                WaitToStopYStage(int.Parse(textBox16.Text), nAverageTime, false);

                // X軸Y軸が移動していない状態を指定しておく
                nStageYState = 0;

                // Leaving after a failure or after the last lane skips MoveNextX and MoveForwardY,
                // so the stage is never stepped past the final lane; bResult then holds the
                // outcome of the last lane scanned.
                if ((bResult == false) || (nLoop == nMultiNumber - 1))
                {
                    break;
                }

                // 次に移動するレーン位置でTDIパラメータ設定
                MoveNextX();

                // Y軸Forward方向に移動させる
                MoveForwardY();
            }

            // 左側のチェックを外す
            m_formEnhance.SetCheckLeft(false);

            // エンハンス処理
            if (bColor == true)
            {
                // In colour the enhance uses the LUT pair at the channel index from GetRGB; mono
                // uses the single pair.
                int nLutIndex = m_formEnhance.GetRGB();
                m_formEnhance.SetEnhance(m_nTDIMaxRGBLut[nLutIndex], m_nTDIMinRGBLut[nLutIndex]);
            }
            else
            {
                m_formEnhance.SetEnhance(m_nTDIMaxLut, m_nTDIMinLut);
            }

            // スキャン終了
            if (bResult == true)
            {
                // The scan time and acquisition info appear only when the last lane succeeded; the
                // time is counted from just before the lane loop, so allocation and mode changes
                // are excluded.
                DateTime endTime = DateTime.Now;
                TimeSpan elapsedTime = endTime.Subtract(startTime);

                TimeInfoDlg.Height = m_nTimeDlgHeight;
                string sTime = "Scan Time = " + elapsedTime.Hours.ToString("00") + ":"
                                              + elapsedTime.Minutes.ToString("00") + ":"
                                              + elapsedTime.Seconds.ToString("00");
                TimeInfoDlg.SetInfo(sTime);

                DisplayAcquisitionInfo(nMultiNumber);
            }

            // X軸スキャン開始位置に戻す
            MoveHomeX();

            // Y軸の現在位置を表示
            textBox9.Text = GetYAxisPosition().ToString();

            // 次のステージ初期化のためにステージの現在位置格納
            SetupPositionY = GetYAxisPosition();

            // 撮像デバイスのモードを元に戻す
            if (m_bDemo == false)
            {
                SetSensorMode(nSensorMode);
                SetTriggerSource(nTrigMode);

                // chkZoomSetting is re-enabled here only outside the demo; during the demo
                // button91_Click re-enables it.
                chkZoomSetting.Enabled = true;
            }

            toolStripStatusLabel1.Text = "Ready";
            Refresh();
            Cursor = Cursors.Arrow;
        }


        // Demo4ボタン
        private void button73_Click(object sender, EventArgs e)
        {
            Demo4();
        }

        #endregion




        #region Y軸ボタン

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            // LoadParam restores the box before Form1_Load fills dataGridView1 and before the
            // controller is open; the scans apply the correction lane by lane.
            if (m_bFormLoading)
                return;
            // Applies or removes the correction at once for the lane selected in comboBox19,
            // whereas Demo4 applies it lane by lane.
            bool bShading = checkBox6.Checked;
            FocusCorrection(bShading, comboBox19.SelectedIndex);
        }

        /// <summary>
        /// Adds the numericUpDown18 step to SetupPositionY rather than to a position read back from
        /// the stage, then stores the target as the new SetupPositionY. button76 does the same with
        /// numericUpDown19; button77 and button78 subtract numericUpDown20 and numericUpDown21.
        /// </summary>
        private void button75_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            int nPosY = SetupPositionY + (Int32)numericUpDown18.Value;

            #region 単位ステージ移動での最大時間MS計算

            // Y軸の総移動量/(1mm = 10,000pulse) / (スピード[pulse/sec] * 1000μsec) + 2 (加減速の2sec) * 1000
            // ステージ移動で想定される最大時間を算出
            int nAverageTime = 0;
            // A speed of 0 is reported as a stage driver fault, and the check also keeps the
            // division below from dividing by zero.
            int nYspeed = GetYAxisSpeed();
            if (nYspeed == 0)
            {
                MessageBox.Show("Failed to move the Y stage. Please restart this software and power on the stage drivers again.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Uses the same integer timing as the scan: 50,000 pulses at speed 5 gives 50000 / 10
            // / 1000 = 5, 5 / 5 = 1, × 1000 + 2000 = 3000 ms.
            nAverageTime = ((Int32)numericUpDown18.Value / 10 / 1000 / nYspeed * 1000) + 2000;

            #endregion

            MoveYAxisPosition(nPosY);

            #region ステージ停止まで待つ

            // ステージ停止まで待つ
            WaitToStopYStage(nPosY, nAverageTime, true);

            #endregion

            // 次のステージ初期化のためにステージの現在位置格納
            this.SetupPositionY = nPosY;
            // The stored value is the requested target, so clicks add up, e.g. starting at 1000,
            // two +500 clicks leave 2000.
            this.textBox9.Text = this.SetupPositionY.ToString();

            this.Cursor = Cursors.Arrow;
        }

        private void button76_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            // Same as button75_Click, but with the numericUpDown19 step.
            int nPosY = SetupPositionY + (Int32)numericUpDown19.Value;

            #region 単位ステージ移動での最大時間MS計算

            // Y軸の総移動量/(1mm = 10,000pulse)/(スピード[pulse/sec] * 1000μsec) + 2 (加減速の2sec) * 1000
            // ステージ移動で想定される最大時間を算出
            int nAverageTime = 0;
            int nYspeed = GetYAxisSpeed();
            if (nYspeed == 0)
            {
                MessageBox.Show("Failed to move the Y stage. Please restart this software and power on the stage drivers again.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nAverageTime = ((Int32)numericUpDown19.Value / 10 / 1000 / nYspeed * 1000) + 2000;

            #endregion

            MoveYAxisPosition(nPosY);

            #region ステージ停止まで待つ

            // ステージ停止まで待つ
            WaitToStopYStage(nPosY, nAverageTime, true);

            #endregion

            // 次のステージ初期化のためにステージの現在位置格納
            this.SetupPositionY = nPosY;
            this.textBox9.Text = this.SetupPositionY.ToString();

            this.Cursor = Cursors.Arrow;
        }

        private void button77_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            // Subtracts the numericUpDown20 step, while the timing is computed from the positive
            // step size.
            int nPosY = SetupPositionY - (Int32)numericUpDown20.Value;

            #region 単位ステージ移動での最大時間MS計算

            // Y軸の総移動量/(1mm = 10,000pulse)/(スピード[pulse/sec] * 1000μsec) + 2 (加減速の2sec) * 1000
            // ステージ移動で想定される最大時間を算出
            int nAverageTime = 0;
            int nYspeed = GetYAxisSpeed();
            if (nYspeed == 0)
            {
                MessageBox.Show("Failed to move the Y stage. Please restart this software and power on the stage drivers again.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nAverageTime = ((Int32)numericUpDown20.Value / 10 / 1000 / nYspeed * 1000) + 2000;

            #endregion

            // The decreasing moves pass false as the last WaitToStopYStage argument, where the
            // increasing moves pass true.
            MoveYAxisPosition(nPosY);

            #region ステージ停止まで待つ

            // ステージ停止まで待つ
            WaitToStopYStage(nPosY, nAverageTime, false);

            #endregion

            // 次のステージ初期化のためにステージの現在位置格納
            this.SetupPositionY = nPosY;
            this.textBox9.Text = this.SetupPositionY.ToString();

            this.Cursor = Cursors.Arrow;
        }

        private void button78_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            // Same as button77_Click, but with the numericUpDown21 step.
            int nPosY = SetupPositionY - (Int32)numericUpDown21.Value;

            #region 単位ステージ移動での最大時間MS計算

            // Y軸の総移動量/(1mm = 10,000pulse)/(スピード[pulse/sec] * 1000μsec) + 2 (加減速の2sec) * 1000
            // ステージ移動で想定される最大時間を算出
            int nAverageTime = 0;
            int nYspeed = GetYAxisSpeed();
            if (nYspeed == 0)
            {
                MessageBox.Show("Failed to move the Y stage. Please restart this software and power on the stage drivers again.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nAverageTime = ((Int32)numericUpDown21.Value / 10 / 1000 / nYspeed * 1000) + 2000;

            #endregion

            MoveYAxisPosition(nPosY);

            #region ステージ停止まで待つ

            // ステージ停止まで待つ
            WaitToStopYStage(nPosY, nAverageTime, false);

            #endregion

            // 次のステージ初期化のためにステージの現在位置格納
            this.SetupPositionY = nPosY;
            this.textBox9.Text = this.SetupPositionY.ToString();

            this.Cursor = Cursors.Arrow;
        }


        #endregion

        // オートエンハンスチェックボックス
        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            // オートエンハンス要求のセット
            bAutoEnhance = checkBox7.Checked;
        }

        // 最小階調値
        private unsafe void numericUpDown22_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while m_bFormLoading is set, so loading values into the control does not
            // trigger an enhance.
            if (m_bFormLoading == true)
            {
                return;
            }

            // エンハンス処理
            if (numericUpDown22.Value >= nMaxLutVal)
            {
                // A minimum at or above the maximum is rejected by putting back the previous
                // minimum; setting Value to a different number raises ValueChanged again with the
                // restored value.
                numericUpDown22.Value = nMinLutVal;
            }
            else
            {
                nMinLutVal = (int)numericUpDown22.Value;
            }

            // trackBar5 follows the accepted minimum.
            trackBar5.Value = nMinLutVal;

            // ライブ表示中でない場合のみ
            if (bStart == false)
            {
                // The enhance and zoom redraw run only when live view is off; during live view the
                // new limit is only stored.
                ImageEnhance();

                // ズームが有効な場合のみ
                if (chkZoom.Checked == false)
                    return;

                // 1 : Rect0の大きさで画面表示されている => Rect0
                // nImageWidth : Rect0 = nRoiWidth : (Rectn - Rect0)
                // nRectn - nRect0 = nRoiWidth * ((float)nImageWidth/Rect0);
                // nImageWidth = cxImage * copyMultiNumber


                //ピクチャーボックス内の画像表示サイズ
                double picHsize;
                double picVsize;
                // The image is centred in picTDIImage, so half of the spare space on each side is
                // the margin taken off ROI coordinates, e.g. an 800-pixel box showing a 600-pixel
                // image has marginW 100, and ROI X 250 lands 150 pixels into the image.
                GetPictureSize(this.picTDIImage, out picHsize, out picVsize);

                //横の中心ズレ余白
                double marginW = this.picTDIImage.Width / 2.0 - picHsize / 2.0;
                //縦の中心ズレ余白
                double marginH = this.picTDIImage.Height / 2.0 - picVsize / 2.0;

                //縮小率を取得する
                double scaleImage = m_nImageWidth / picHsize;
                //拡大表示する幅（4の倍数に切り上げ）
                int nZoomInWidth;
                // scaleImage turns display pixels into raw pixels, and the zoom width is rounded
                // up to a multiple of 4, e.g. ROI width 25 at scale 10.3 gives 257.5, then (64 +
                // 1) × 4 = 260.
                double nOriginZoomInWidth = this.m_nRoiWidth * scaleImage;
                if (nOriginZoomInWidth % 4 != 0)
                {
                    nZoomInWidth = ((int)(nOriginZoomInWidth / 4) + 1) * 4;
                }
                else
                {
                    nZoomInWidth = (int)nOriginZoomInWidth;
                }

                //拡大画像の高さ
                int nZoomInHeight = (int)(this.m_nRoiHeight * scaleImage);

                //取り出し原点の計算
                long nOffsetOriginSize = 0;

                // The offset is the raw index of the ROI's top-left pixel, row × m_nImageWidth +
                // column, times 3 for the colour kinds 1 and 3, where each pixel holds three
                // samples; e.g. row 100, column 40 in a 1000-wide colour image gives (100000 + 40)
                // × 3 = 300120.
                switch (m_nImageKind)
                {
                    case 1:
                        nOffsetOriginSize = ((long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage)) * 3;
                        // chkShading chooses the shading-corrected buffer over the raw one; true
                        // is passed for the colour kinds 1 and 3 and false for the mono kinds 2
                        // and 4.
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pShtImage, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }

                        break;
                    case 2:
                        nOffsetOriginSize = (long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pShtImage, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    case 3:
                        nOffsetOriginSize = ((long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage)) * 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pByteImage, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    case 4:
                        nOffsetOriginSize = (long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pByteImage, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    default:
                        // Any other m_nImageKind value draws no zoom image.
                        break;
                }
            }
        }

        // エンハンス_最大値
        private unsafe void numericUpDown23_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the minimum handler: a maximum at or below the minimum is replaced by the
            // previous maximum, trackBar6 follows, and the same enhance and zoom redraw runs when
            // live view is off.
            if (m_bFormLoading == true)
            {
                return;
            }

            // エンハンス処理
            if (numericUpDown23.Value <= nMinLutVal)
            {
                numericUpDown23.Value = nMaxLutVal;
            }
            else
            {
                nMaxLutVal = (int)numericUpDown23.Value;
            }

            trackBar6.Value = nMaxLutVal;

            // ライブ表示中でない場合のみ
            if (bStart == false)
            {
                ImageEnhance();

                // ズームが有効な場合のみ
                if (chkZoom.Checked == false)
                    return;

                // 1 : Rect0の大きさで画面表示されている => Rect0
                // nImageWidth : Rect0 = nRoiWidth : (Rectn - Rect0)
                // nRectn - nRect0 = nRoiWidth * ((float)nImageWidth/Rect0);
                // nImageWidth = cxImage * copyMultiNumber


                //ピクチャーボックス内の画像表示サイズ
                double picHsize;
                double picVsize;
                GetPictureSize(this.picTDIImage, out picHsize, out picVsize);

                //横の中心ズレ余白
                double marginW = this.picTDIImage.Width / 2.0 - picHsize / 2.0;
                //縦の中心ズレ余白
                double marginH = this.picTDIImage.Height / 2.0 - picVsize / 2.0;

                //縮小率を取得する
                double scaleImage = m_nImageWidth / picHsize;
                //拡大表示する幅（4の倍数に切り上げ）
                int nZoomInWidth;
                double nOriginZoomInWidth = this.m_nRoiWidth * scaleImage;
                if (nOriginZoomInWidth % 4 != 0)
                {
                    nZoomInWidth = ((int)(nOriginZoomInWidth / 4) + 1) * 4;
                }
                else
                {
                    nZoomInWidth = (int)nOriginZoomInWidth;
                }

                //拡大画像の高さ
                int nZoomInHeight = (int)(this.m_nRoiHeight * scaleImage);

                //取り出し原点の計算
                long nOffsetOriginSize = 0;

                // Uses the same ROI-to-buffer mapping as numericUpDown22_ValueChanged.
                switch (m_nImageKind)
                {
                    case 1:
                        nOffsetOriginSize = ((long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage)) * 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pShtImage, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    case 2:
                        nOffsetOriginSize = (long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pShtCorrection, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pShtImage, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    case 3:
                        nOffsetOriginSize = ((long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage)) * 3;
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pByteImage, true, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    case 4:
                        nOffsetOriginSize = (long)((this.m_nRoiY - marginH) * scaleImage) * m_nImageWidth + (long)((this.m_nRoiX - marginW) * scaleImage);
                        if (chkShading.Checked)
                        {
                            CreateZoomImage(m_pByteCorrection, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        else {
                            CreateZoomImage(m_pByteImage, false, nOffsetOriginSize, nZoomInWidth, nZoomInHeight, pictureBox1);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        // トラックバー変更の時
        private void trackBar5_Scroll(object sender, EventArgs e)
        {
            // 再描画をここでやると、時間がかかるので、ヌメリックアップダウンのValueChangedに任せる
            numericUpDown22.Value = (Decimal)trackBar5.Value;
        }

        // トラックバー変更の時
        private void trackBar6_Scroll(object sender, EventArgs e)
        {
            // The ValueChanged handler of numericUpDown23 then checks the value against the
            // minimum and redraws.
            numericUpDown23.Value = (Decimal)trackBar6.Value;
        }



        #region ダイシング位置から採取長計算ボタン
        /// <summary>
        /// Multiplies the textBox21 length by 1000, divides by pulse output times encoder rate,
        /// then divides by the textBox24 divisor, e.g. 2 × 1000 / (1 × 400) = 5 in textBox42 and 5
        /// / 4 = 1.25 in textBox38. Non-numeric text makes Parse throw, and a divisor of 0 gives
        /// Infinity because the division is done in double.
        /// </summary>
        private void CalcFieldSizeY()
        {
            // mm単位の距離
            double dAreaSizeY = double.Parse(textBox21.Text) * 1000;
            // 単位出力数
            double dPulseOutput = double.Parse(textBox22.Text);
            // 総レート数
            double dEncoderRate = double.Parse(textBox23.Text);

            // 距離 / (単位出力数 * 総レート数)
            double dOriginPitch = (dAreaSizeY / (dPulseOutput * dEncoderRate));
            textBox42.Text = dOriginPitch.ToString();

            // ラインパラメータ計算
            int nDiv = int.Parse(textBox24.Text);

            double dLinePitch = dOriginPitch / nDiv;
            textBox38.Text = dLinePitch.ToString();
        }

        // 計算ボタン
        private void button80_Click(object sender, EventArgs e)
        {
            CalcFieldSizeY();
        }

        #endregion
        #region Z軸制御ソフトウェア
        /// <summary>
        /// Z軸初期化(指定のCOMポートを開く)
        /// </summary>
        private void OpenZFocus()
        {
            // Index 0 of comboBox24 maps to COM1, and the link runs at 9600 baud, 8 data bits, no
            // parity, two stop bits. SerialPort.Open throws if the port is already open, so each
            // OpenZFocus needs a CloseZFocus before it is called again.
            int nZcomPort = comboBox24.SelectedIndex + 1;
            serialPort2.PortName = "COM" + nZcomPort.ToString();
            serialPort2.BaudRate = 9600;
            serialPort2.DataBits = 8;
            serialPort2.Parity = System.IO.Ports.Parity.None;
            serialPort2.StopBits = System.IO.Ports.StopBits.Two;
            serialPort2.Open();
            serialPort2.DiscardInBuffer();  // 余計なデータを破棄
        }

        /// <summary>
        /// Z軸のCOMポートを閉じる
        /// </summary>
        private void CloseZFocus()
        {
            serialPort2.Close();
        }

        /// <summary>
        /// Zステージの移動完了の受け取り(送信側は受信応答まで待ち)
        /// </summary>
        /// <returns>成否</returns>
        private bool ReadStatus()
        {
            serialPort2.ReadTimeout = 3000;

            int bData;

            bool bRet = true;
            // Each ReadChar waits up to 3000 ms, and any exception counts as failure. Other
            // characters are skipped with a 100 ms pause, and only the completion byte ends the
            // loop successfully, so a device that keeps sending other characters keeps it waiting.
            while (true)
            {
                try
                {
                    bData = serialPort2.ReadChar();
                    // 移動完了を受け取ったらループ抜ける
                    if (bData == 0x3A) break;
                }
                catch
                {
                    // タイムアウトした場合返却する
                    bRet = false;
                    break;
                }

                WaitTime(100);
            }
            return bRet;
        }

        /// <summary>
        /// Z軸エスケープ移動
        /// </summary>
        /// <param name="Zdistance">移動パルス数</param>
        private void EscapeZFocus(int Zdistance)
        {
            // 余計なデータを破棄
            serialPort2.DiscardInBuffer();

            // Z軸ステージを指定パルス数移動する
            string strMessage = "MOVREL B=" + Zdistance.ToString() + "\r";
            // The relative move is sent at most twice, e.g. EscapeZFocus(2000) that succeeds
            // leaves RestorePosition at -2000.
            serialPort2.Write(strMessage);

            if (!ReadStatus())
            {
                // 通信エラー発生。もう1回だけトライ
                serialPort2.Write(strMessage);

                if (!ReadStatus())
                {
                    MessageBox.Show("Failed to send the Z-ESCAPE command.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Zeroing the distance makes RestorePosition 0, so a later ReturnZFocus sends
                    // a zero move instead of reversing Zdistance.
                    Zdistance = 0;
                }
            }

            // 移動量は戻す処理と逆
            this.RestorePosition = Zdistance * -1;
        }

        /// <summary>
        /// Z軸エスケープ戻し処理
        /// </summary>
        private void ReturnZFocus()
        {
            // 余計なデータを破棄
            serialPort2.DiscardInBuffer();

            // Z軸を退避した分だけ戻す
            string strMessage = "MOVREL B=" + this.RestorePosition.ToString() + "\r";
            // RestorePosition is not cleared after the move, so each further call repeats the same
            // relative move.
            serialPort2.Write(strMessage);

            if (!ReadStatus())
            {
                // 通信エラー発生。もう1回だけトライ
                serialPort2.Write(strMessage);

                if (!ReadStatus())
                {
                    MessageBox.Show("Failed to send the Z-RETURN command.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        /// <summary>
        /// Z軸を初期化
        /// </summary>
        private void button82_Click(object sender, EventArgs e)
        {
            OpenZFocus();
        }

        /// <summary>
        /// Z軸を開放
        /// </summary>
        private void button83_Click(object sender, EventArgs e)
        {
            CloseZFocus();
        }

        /// <summary>
        /// Z軸を任意パルス分下げる
        /// </summary>
        private void button84_Click(object sender, EventArgs e)
        {
            // This overwrites RestorePosition, so button85 undoes only the most recent escape.
            EscapeZFocus((Int32)numericUpDown24.Value);
        }

        /// <summary>
        /// Z軸を任意パルス分上げる
        /// </summary>
        private void button85_Click(object sender, EventArgs e)
        {
            ReturnZFocus();
        }

        #region シャッター制御関数
        /// <summary>
        /// シャッターを開く
        /// </summary>
        private void shutterOpen()
        {
            // Opens the port for a single byte and closes it again; only the port name is set
            // here, so baud and framing are whatever serialPort1 already holds. "@" opens the
            // shutter and "A" closes it.
            int nSCcomPort = this.comboBox23.SelectedIndex + 1;
            serialPort1.PortName = "COM" + nSCcomPort.ToString();
            serialPort1.Open();
            serialPort1.DiscardInBuffer();
            serialPort1.Write("@");
            serialPort1.Close();
        }

        /// <summary>
        /// シャッターを閉じる
        /// </summary>
        private void shutterClose()
        {
            int nSCcomPort = this.comboBox23.SelectedIndex + 1;
            serialPort1.PortName = "COM" + nSCcomPort.ToString();
            serialPort1.Open();
            serialPort1.DiscardInBuffer();
            serialPort1.Write("A");
            serialPort1.Close();
        }

        /// <summary>
        /// シャッターを開くボタン
        /// </summary>
        private void button87_Click(object sender, EventArgs e)
        {
            shutterOpen();
        }

        /// <summary>
        /// シャッターを閉じるボタン
        /// </summary>
        private void button88_Click(object sender, EventArgs e)
        {
            shutterClose();
        }
        #endregion

        // Live 
        private unsafe void checkBox11_CheckedChanged(object sender, EventArgs e)
        {
            // bStart, not the box's own Checked state, decides whether this click starts or stops
            // live view.
            if (bStart == false)
            {
                if (comboBox21.SelectedIndex == 1)
                {
                    pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
                }

                // 単純モードに設定（撮像デバイスCMOSセンサモード＠ライブ動作中に実行すると強制シャットダウン）
                SetSensorMode(1);
                // 単純モードに設定（撮像デバイス）ループ撮像を有効にしておく
                SetTriggerSource(1);

                // ライブ表示中は、スキャンボタンを無効にする
                chkZoom.Enabled = false;
                chkZoom.Checked = false;
                checkBox2.Enabled = false;

                chkZoomSetting.Checked = false;
                chkZoomSetting.Enabled = false;

                // Zoom and checkBox2 are switched off before StartLive and given back on stop.
                StartLive();
                checkBox11.Text = "Stop Live";
            }
            else
            {
                StopLive();
                checkBox11.Text = "Start Live";
                // Zoom is re-enabled only if a scan buffer pointer exists, because the zoom
                // handlers read m_pShtImage or m_pByteImage.
                checkBox2.Enabled = true;

                // 画像がキャプチャされていれば
                if (this.m_pShtImage != null || this.m_pByteImage != null)
                {
                    // ライブ開始前の状況に戻す
                    chkZoom.Enabled = true;
                    chkZoomSetting.Enabled = true;
                }
            }
        }

        // 終了ボタン
        private void button90_Click(object sender, EventArgs e)
        {
            Close();
        }

        // ステージ初期化ボタン
        private void button92_Click(object sender, EventArgs e)
        {
            // チェック時はZ軸を退避させてからステージ初期化
            if (this.checkBox8.Checked == true)
            {
                // Z軸のCOMポートを開く
                OpenZFocus();

                // 指定パルス数でZ軸ステージを下げる
                EscapeZFocus(2000);
            }
            // ステージ初期化
            this.StageInit();

            // Z軸を元の位置に戻す
            if (this.checkBox8.Checked == true)
            {
                // With checkBox8 set, the Z axis is lowered 2000 pulses before StageInit and moved
                // back by RestorePosition afterwards; if the escape failed, RestorePosition is 0
                // and this move does nothing.
                ReturnZFocus();
                // COMポートを閉じる
                CloseZFocus();
            }


            // ステージボタンを使用可能にする
            DisableStageButtons(false);
        }



        #region デモ
        /// <summary>
        /// Starts the timed demo: it clears live view and the other modes as Demo4 does, saves the
        /// sensor and trigger modes for button91_Click, switches to TDI, locks the controls and
        /// starts one of two timers chosen by cmbDemo. The first tick comes after 1 s, and each
        /// tick resets the interval from numericUpDown25.
        /// </summary>
        private void button89_Click(object sender, EventArgs e)
        {
            if (!bStageON)
            {
                return;
            }
            // 画像処理モード
            if (bStart)
            {
                if (checkBox2.Checked)
                {
                    checkBox2.Checked = false;
                }
                if (checkBox11.Checked)
                {
                    checkBox11.Checked = false;
                }
                if (chkRoll.Checked)
                {
                    chkRoll.Checked = false;
                }
            }

            this.chkZoomSetting.Checked = false;

            textDemoTime.Show();
            textDemoTime.Text = "";

            // 現在のモードを退避
            m_nDemoSensor = GetSensorMode();
            m_nDemoTrigger = GetTriggerSource();
            
            // 撮像デバイスモードをTDIにする
            bool nRet = ChangeTDImode();
            if (nRet == false)
            {
                // On failure the controls stay as they were and no timer starts.
                return;
            }

            // デモ中は各ボタンを無効にする
            checkBox11.Enabled = false;
            checkBox2.Enabled = false;
            button89.Enabled = false;
            button90.Enabled = false;
            button91.Enabled = true;
            cmbDemo.Enabled = false;


            chkZoomSetting.Enabled = false;

            // m_bDemo makes Demo4 leave the sensor modes alone and keeps DemoTimeThread counting.
            m_bDemo = true;
            nTimerCount = 0;

            // デモ時間
            if (cmbDemo.SelectedIndex == 0)
            {
                timer4.Interval = 1000;
                timer4.Enabled = true;            // デモ開始
            }
            else if (cmbDemo.SelectedIndex == 1)
            {
                // The area-plus-TDI demo saves the current Y speed and runs at nUpDownYSpeed;
                // button91_Click puts the saved speed back.
                m_nDefYSpeed = GetYAxisSpeed();
                SetYAxisSpeed((int)nUpDownYSpeed.Value);
                timerDemo.Interval = 1000;
                timerDemo.Enabled = true;         // デモ開始
            }
        }
        private void button91_Click(object sender, EventArgs e)
        {
            // デモを止める
            if (cmbDemo.SelectedIndex == 0)
            {
                // cmbDemo is disabled during the demo, so its index still names the timer that was
                // started.
                timer4.Enabled = false;
                timer4.Stop();
            }
            else if (cmbDemo.SelectedIndex == 1)
            {
                timerDemo.Enabled = false;
                timerDemo.Stop();
                SetYAxisSpeed(m_nDefYSpeed);
            }

            // デモ終了時は各ボタンを有効にする
            button89.Enabled = true;
            button90.Enabled = true;
            button91.Enabled = false;
            checkBox11.Enabled = true;
            checkBox2.Enabled = true;
            cmbDemo.Enabled = true;


            chkZoomSetting.Enabled = true;


            // Clearing m_bDemo also ends any running DemoTimeThread countdown at its next check.
            m_nRoiPos = 0;
            m_bDemo = false;

            // モードを元に戻す
            SetSensorMode(m_nDemoSensor);
            SetTriggerSource(m_nDemoTrigger);

            textDemoTime.Hide();
        }
        private void timer4_Tick(object sender, EventArgs e)
        {
            // button91 serves as the busy flag: it stays disabled for the whole tick, so a tick
            // that finds it disabled returns at once, and the stop button cannot be clicked during
            // a scan.
            if (button91.Enabled == false)
            {
                // 前回のTimerの処理が終了していない、つまりスキャン中
                return;
            }
            button91.Enabled = false;

            //前回のTick開始から経過した時間を計算するストップウォッチ
            System.Diagnostics.Stopwatch tickTime = new System.Diagnostics.Stopwatch();
            tickTime.Start();

            textDemoTime.Text = "";

            ClearLiveImage();

            {
                //デモ間隔の指定
                timer4.Interval = (int)numericUpDown25.Value * 1000;

                pictureBox1.Dock = DockStyle.Fill;



                string sTime = "Scan Time = ";
                TimeInfoDlg.SetInfo(sTime);
                sTime = "Lane Size = ";
                ModelessDlg.SetInfo(sTime);
                Refresh();

                SetDemoTime("TDI Scanning...");

                // comboBox21 indices 0 and 2 run ForwardMultiLaneScan; the other indices run
                // Demo3.
                if (comboBox21.SelectedIndex == 0 || comboBox21.SelectedIndex == 2)
                {
                    ForwardMultiLaneScan();
                }
                else
                {
                    Demo3();
                }

                //サイズ種類を切り替えて保存部分画像取得
                DemoZoom();
            }

            nTimerCount++;

            // nTimerCount wraps back to 0 once it passes 10000.
            if (nTimerCount > 10000)
            {
                nTimerCount = 0;
            }

            button91.Enabled = true;
            Thread demoTimeThread = new Thread(new ParameterizedThreadStart(DemoTimeThread));            
            // The countdown gets the interval minus the whole seconds already spent, e.g. 60 − 45
            // = 15 after a 45.7 s scan; a negative value makes DemoTimeThread end without
            // displaying anything.
            int nNextTick = (Int32)numericUpDown25.Value - (int)(tickTime.ElapsedMilliseconds / 1000);
            demoTimeThread.Start((object)nNextTick);
        }

        private void timerDemo_Tick(object sender, EventArgs e)
        {
            if (button91.Enabled == false)
            {
                // 前回のTimerの処理が終了していない、つまりスキャン中
                return;
            }
            button91.Enabled = false;

            //前回のTick開始から経過した時間を計算するストップウォッチ
            System.Diagnostics.Stopwatch tickTime = new System.Diagnostics.Stopwatch();
            tickTime.Start();

            textDemoTime.Text = "";

            ClearLiveImage();

            //デモ間隔の指定
            timerDemo.Interval = (int)numericUpDown25.Value * 1000;

            // The AREA and TDI times share the dialog on two lines, so its height is raised to 90.
            TimeInfoDlg.Height = 90;
            m_sTDItime = "TDI     = " ;
            m_sAREAtime =  "AREA = "  ;
            string sTime = this.m_sAREAtime + "\r\n" + this.m_sTDItime;
            TimeInfoDlg.SetInfo(sTime);
            sTime = "Lane Size = ";
            ModelessDlg.SetInfo(sTime);


            SetDemoTime("AREA Scanning...");
            // If either mode change fails, the tick re-enables button91 and returns without
            // starting the countdown thread.
            if (!ChangeAREAmode())
            {
                button91.Enabled = true;
                return;
            }
            AreaScan();
            // A fixed 3 s pause separates the area scan from the switch back to TDI.
            WaitTime(3000);



            // モードをTDIにする
            SetDemoTime("TDI Scanning...");
            if (!ChangeTDImode())
            {
                button91.Enabled = true;
                return;
            }

            if (comboBox21.SelectedIndex == 0 || comboBox21.SelectedIndex == 2)
            {
                ForwardMultiLaneScan();
            }
            else
            {
                Demo3();
            }

            //サイズ種類を切り替えて保存部分画像取得
            DemoZoom();


            button91.Enabled = true;
            Thread demoTimeThread = new Thread(new ParameterizedThreadStart(DemoTimeThread));
            int nNextTick = (Int32)numericUpDown25.Value - (int)(tickTime.ElapsedMilliseconds / 1000);
            demoTimeThread.Start((object)nNextTick);
        }

        /// <summary>
        /// 次のスキャンまでの時間を表示するスレッド
        /// </summary>
        private void DemoTimeThread(object nInterval)
        {
            //次回スキャンまでの経過時間
            System.Diagnostics.Stopwatch totalWaitTime = new System.Diagnostics.Stopwatch();
            totalWaitTime.Start();
            // The boxed int is in seconds. The loop polls without sleeping and calls SetDemoTime
            // on every pass until the interval has elapsed or m_bDemo becomes false.
            long nTimerInterval = (Int32)nInterval * 1000;
            while (totalWaitTime.ElapsedMilliseconds <= nTimerInterval)
            {
                //デモが停止したらスレッドを終了する
                if (!m_bDemo)
                {
                    return;
                }

                int nTimeRemain = (Int32)nInterval - (int)(totalWaitTime.ElapsedMilliseconds / 1000);
                // Elapsed time is read again after the loop test and can already be past the
                // interval, so the remainder is clamped at 0.
                if (nTimeRemain < 0)
                {
                    nTimeRemain = 0;
                }
                string sMsg = "Next Scan : in " + nTimeRemain.ToString() + " sec";
                SetDemoTime(sMsg);
            }
        }

        /// <summary>
        /// ラベルのTextをセットする
        /// </summary>
        /// <param name="sText"></param>
        private void SetDemoTime(string sText)
        {
            // From a worker thread the same method is run on the UI thread through Invoke, which
            // blocks the caller until the label is set; Refresh then repaints the box immediately
            // rather than waiting for a later paint.
            if (InvokeRequired)
            {
                // 別スレッドからの呼び出しの場合はメソッドをインボークして処理する.
                // 関数デリゲートインスタンス
                SetDemoTimeDelegate cdg = SetDemoTime;
                object[] args = new object[] { sText };
                this.Invoke(cdg, args);
                return;
            }
            this.textDemoTime.Text = sText;
            this.textDemoTime.Refresh();
        }
        #endregion
    }
}

/*
 * xUnit tests for shading and background correction, both inside the camera and in software. The
 * camera tests check the capture, memory and on-off properties. The software tests load reference
 * files made by Slide.Vmu, which answer the file dialogs in the order the load buttons open them.
 * They then read the corrected buffers from unmanaged memory by field name and compare them with
 * values worked out here.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J29-J31: shading and background correction in the camera and from reference files.</summary>
    public class CorrectionTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        [Fact]
        public void ShadingCalibrationIsStoredAndCorrectionTurnedOnInTheCamera()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // nothing calibrated yet: the camera refuses, the box is unchecked again
                    C<CheckBox>(f, "checkBox3").Checked = true;
                    Assert.False(C<CheckBox>(f, "checkBox3").Checked);
                    Assert.Equal(new[] { "Failed to set the Shading Correction Mode." }, app.Messages);
                    // comboBox11 index 1 followed by button41 takes a calibration, which leaves
                    // the camera in capture mode 1.
                    C<ComboBox>(f, "comboBox11").SelectedIndex = 1;
                    Ui.Click(f, "button41_Click");
                    Assert.Equal(1, Cam.Prop(f, "CAPTUREMODE"));
                    // Once a calibration memory is chosen, turning correction on stays checked and
                    // writes both properties.
                    C<ComboBox>(f, "comboBox10").SelectedIndex = 1;
                    C<CheckBox>(f, "checkBox3").Checked = true;
                    Assert.True(C<CheckBox>(f, "checkBox3").Checked);
                    Assert.Equal(2, Cam.Prop(f, "SHADINGCORRECTION"));
                    Assert.Equal(2, Cam.Prop(f, "SHADINGCALIBDATAMEMORY"));
                    C<CheckBox>(f, "checkBox3").Checked = false;
                    Assert.Equal(1, Cam.Prop(f, "SHADINGCORRECTION"));
                    Cam.Release();   // disconnected: on and off are refused alike, the box is set back once
                    C<CheckBox>(f, "checkBox3").Checked = true;
                    Assert.False(C<CheckBox>(f, "checkBox3").Checked);
                });
        }

        [Fact]
        public void BackgroundIsStoredAndSubtractionTurnedOnInTheCamera()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // The background is stored the same way as the shading calibration.
                    // cmbSubtract index 2 shows up as memory 3 in the camera.
                    C<ComboBox>(f, "cmbSetSubtract").SelectedIndex = 2;
                    Ui.Click(f, "btnSetSubtract_Click");
                    Assert.Equal(1, Cam.Prop(f, "CAPTUREMODE"));
                    C<ComboBox>(f, "cmbSubtract").SelectedIndex = 2;
                    C<CheckBox>(f, "chkSubtract").Checked = true;
                    Assert.True(C<CheckBox>(f, "chkSubtract").Checked);
                    Assert.Equal(2, Cam.Prop(f, "SUBTRACT"));
                    Assert.Equal(3, Cam.Prop(f, "SUBTRACTIMAGEMEMORY"));
                    Assert.Empty(app.Messages);
                    // After the camera is released, turning subtraction off is refused, so the box
                    // is set back to checked.
                    Cam.Release();
                    C<CheckBox>(f, "chkSubtract").Checked = false;
                    Assert.True(C<CheckBox>(f, "chkSubtract").Checked);
                });
        }

        [Fact]
        public void ReferenceFilesCorrectTheImageByMaximumOrAverageAndReset()
        {
            // The 16-bit shading reference has two rows of 4096: 1000 on the left half and 2000 on
            // the right.
            int w = 4096;
            string shade = Slide.Vmu("shade16.vmu", 18, w, 2, Slide.Bytes((x, y) => x < w / 2 ? 1000 : 2000, w, 2));
            byte[] rows8 = new byte[w * 2], image8 = new byte[w * 2];
            for (int i = 0; i < rows8.Length; i++)
            {
                // The 8-bit reference halves are 100 and 200. The 8-bit image cycles from 20 to
                // 109, so every sample is nonzero and fits a byte.
                rows8[i] = (byte)(i % w < w / 2 ? 100 : 200);
                image8[i] = (byte)(20 + i % 90);
            }
            string shade8 = Slide.Vmu("shade8.vmu", 17, w, 2, rows8), grey8 = Slide.Vmu("grey8.vmu", 17, w, 2, image8);
            // The background rows are 90 and 110. Their average, 100, is the value subtracted in
            // the expected results.
            string back = Slide.Vmu("back16.vmu", 18, w, 2, Slide.Bytes((x, y) => 90 + 20 * y, w, 2));
            using (var app = new App())
            {
                app.Answer(new FileAnswer(shade), new FileAnswer(back), new FileAnswer(grey8), new FileAnswer(shade8), new FileAnswer(grey8));
                app.Do(f =>
                {
                    ImageTests.Capture(f, 2);
                    var chk = C<CheckBox>(f, "chkShading");
                    chk.Checked = true;   // no reference yet: refused
                    Assert.False(chk.Checked);
                    Assert.Equal(new[] { "Shading data is not exist." }, app.Messages);
                    Ui.Click(f, "btnShadeLoad_Click");
                    Ui.Click(f, "btnBackLoad_Click");
                    Assert.True(chk.Enabled);
                    // Sample offsets in row 70: column 100 on the left half and column 3000 on the
                    // right.
                    long left = 70 * w + 100, right = 70 * w + 3000;
                    // Expected value: image minus the background 100, times the reference level,
                    // divided by the file's shading at that column (1000 left, 2000 right).
                    Func<long, int, short> corrected = (i, reference) =>
                        (short)((Slide.Short(f, "m_pShtImage", i) - 100) * reference / (i % w < w / 2 ? 1000 : 2000));
                    chk.Checked = true;
                    // By maximum the reference is 2000, so left-half samples are doubled and
                    // right-half samples kept.
                    Assert.Equal(corrected(left, 2000), Slide.Short(f, "m_pShtCorrection", left));
                    Assert.Equal(corrected(right, 2000), Slide.Short(f, "m_pShtCorrection", right));
                    chk.Checked = false;
                    C<RadioButton>(f, "radioAve").Checked = true;
                    chk.Checked = true;
                    // By average the reference is 1500, the mean of 1000 and 2000, so right-half
                    // samples are scaled by 0.75.
                    Assert.Equal(corrected(right, 1500), Slide.Short(f, "m_pShtCorrection", right));
                    chk.Checked = false;
                    Ui.Click(f, "btnCorrectionReset_Click");
                    Assert.False(chk.Enabled);
                    // After the reset the shading pointer is zero, and the check box stays
                    // disabled until a reference is loaded again.
                    Assert.Equal(IntPtr.Zero, Slide.Ptr(f, "m_pShtShading"));
                    // 8-bit: the reference is again the line's largest sample, not its first
                    Ui.Click(f, "btnImgLoad_Click");
                    Ui.Click(f, "btnShadeLoad_Click");
                    C<RadioButton>(f, "radioMax").Checked = true;
                    chk.Checked = true;
                    // For 8-bit data by maximum the reference is 200, so a left-half sample
                    // becomes image * 200 / 100. The expected value has no background term.
                    Assert.Equal((byte)(image8[w + 100] * 200 / 100), Marshal.ReadByte(Slide.Ptr(f, "m_pByteCorrection"), w + 100));
                    Ui.Click(f, "btnCorrectionReset_Click");
                    Ui.Click(f, "btnImgLoad_Click");
                    Assert.False(chk.Enabled);   // the reset 8-bit line is not offered again
                });
            }
        }

        [Fact]
        public void EightBitReferencesNarrowerThanTheCameraAverageEachColumn()
        {
            // issue 9.2: the averaged line is as wide as the file (64), not the camera (4096)
            int w = 64, h = 4;
            // Row r holds 40 * (r + 1) + x, so the four rows of a column average (40 + 80 + 120 +
            // 160) / 4 + x = 100 + x.
            var rows = new byte[w * h];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = (byte)(40 * (i / w + 1) + i % w);   // column x averages 100 + x
            string shade = Slide.Vmu("shade8.vmu", 17, w, h, rows), back = Slide.Vmu("back8.vmu", 17, w, h, rows);
            using (var app = new App())
            {
                app.Answer(new FileAnswer(shade), new FileAnswer(back));
                app.Do(f =>
                {
                    Ui.Click(f, "btnShadeLoad_Click");
                    Ui.Click(f, "btnBackLoad_Click");
                    // The stored line width must follow the file's 64, not the camera width.
                    Assert.Equal(w, C<int>(f, "m_nOneLineWidth"));
                    foreach (string line in new[] { "m_pByteShading", "m_pByteBackground" })
                    {
                        var got = new byte[w];
                        // Each stored line is copied out of unmanaged memory and must run from 100
                        // to 163.
                        Marshal.Copy(Slide.Ptr(f, line), got, 0, w);
                        Assert.Equal(Enumerable.Range(100, w).Select(v => (byte)v).ToArray(), got);
                    }
                });
            }
        }
    }
}

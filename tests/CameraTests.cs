/*
 * xUnit tests that change one camera control on Form1 at a time and read back through Cam what the
 * camera now holds, along with the controls the form updates in turn. Setting Value, SelectedIndex
 * or Checked from code raises the controls' change events, so most steps need no handler call.
 * Trackbars are the exception, because a code-set Value does not raise Scroll, so the tests invoke
 * their Scroll handlers by name. Each test starts from a fresh App and form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J4-J14: each camera setting is written through dcam_* and the accepted value shown.</summary>
    public class CameraTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>
        /// Trailing null characters are trimmed before comparing, so padded item texts still match.
        /// With no match the result is -1, and setting SelectedIndex to -1 clears the selection.
        /// </summary>
        static int Index(ComboBox c, string text)
        {
            return c.Items.Cast<object>().ToList().FindIndex(i => i.ToString().TrimEnd('\0') == text);
        }

        [Fact]
        public void ExposureFromEitherBoxReachesTheCamera()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // The box value reaches the camera divided by 1000: 10 becomes 0.01.
                    // nUpDownExp writes the same property.
                    C<NumericUpDown>(f, "numericUpDown8").Value = 10;
                    Assert.Equal(0.01, Cam.Exposure(f), 6);
                    C<NumericUpDown>(f, "nUpDownExp").Value = 25;
                    Assert.Equal(0.025, Cam.Exposure(f), 6);
                });
        }

        [Fact]
        public void BinningFromComboOrTrackBarResizesTheImage()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Index 1 means binning 2: the trackbar follows at 1, and the image width
                    // halves to 2048.
                    C<ComboBox>(f, "comboBox3").SelectedIndex = 1;
                    Assert.Equal(2, Cam.Binning(f));
                    Assert.Equal(1, C<TrackBar>(f, "trackBar3").Value);
                    Assert.Equal(2048, C<int>(f, "cxImage"));
                    // Trackbar 2 selects combo index 2 and binning 4, which fits binning = 2 to
                    // the power of the index.
                    C<TrackBar>(f, "trackBar3").Value = 2;
                    Ui.Click(f, "trackBar3_Scroll");
                    Assert.Equal(2, C<ComboBox>(f, "comboBox3").SelectedIndex);
                    Assert.Equal(4, Cam.Binning(f));
                });
        }

        [Fact]
        public void GainAndSensitivityReachTheCameraAndTheirTrackBars()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // The numeric box and trackbar are linked both ways, and both write
                    // CONTRASTGAIN.
                    C<NumericUpDown>(f, "numericUpDown11").Value = 40;
                    Assert.Equal(40, Cam.Prop(f, "CONTRASTGAIN"));
                    Assert.Equal(40, C<TrackBar>(f, "trackBar4").Value);
                    C<TrackBar>(f, "trackBar4").Value = 7;
                    Ui.Click(f, "trackBar4_Scroll");
                    Assert.Equal(7, Cam.Prop(f, "CONTRASTGAIN"));

                    C<NumericUpDown>(f, "numericUpDown9").Value = 5;
                    Assert.Equal(5, Cam.Feature(f, 22));
                    Assert.Equal(5, C<TrackBar>(f, "trackBar2").Value);
                    C<TrackBar>(f, "trackBar2").Value = 9;
                    Ui.Click(f, "trackBar2_Scroll");
                    Assert.Equal(9, Cam.Feature(f, 22));
                });
        }

        [Fact]
        public void TriggerSourcePolarityAndModeReachTheCamera()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    var source = C<ComboBox>(f, "comboBox2");
                    // Items are found by text rather than position. The numbers checked are the
                    // camera's own values for each choice.
                    source.SelectedIndex = Index(source, "EXTERNAL");
                    Assert.Equal(2, Cam.Prop(f, "TRIGGERSOURCE"));
                    var pol = C<ComboBox>(f, "comboBox4");
                    pol.SelectedIndex = Index(pol, "POSITIVE");
                    Assert.Equal(1, Cam.Prop(f, "TRIGGERPOLARITY"));
                    var mode = C<ComboBox>(f, "cmbTrigMode");
                    mode.SelectedIndex = Index(mode, "START");
                    Assert.Equal(2, Cam.Prop(f, "TRIGGER_MODE"));
                });
        }

        [Fact]
        public void OutputBitsSetTheContrastRanges()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // auto enhance leaves its 16-bit limits stored while the controls show others
                    C<CheckBox>(f, "checkBox7").Checked = true;
                    // Live runs until nCounter reaches 2, waiting up to 10000, so the auto enhance
                    // has stored its limits before live is stopped.
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(App.Pump(10000, () => C<int>(f, "nCounter") >= 2));
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    var bits = C<ComboBox>(f, "comboBox5");
                    // Choosing 8 bits caps every contrast box and trackbar at 255. Going back to
                    // 16 raises trackMax to 65535 again.
                    bits.SelectedIndex = Index(bits, "8");
                    Assert.Equal(8, Cam.Prop(f, "BITSPERCHANNEL"));
                    foreach (string name in new[] { "numericUpDown22", "numericUpDown23", "nUpDownMin", "nUpDownMax" })
                        Assert.Equal(255, C<NumericUpDown>(f, name).Maximum);
                    foreach (string name in new[] { "trackBar5", "trackBar6", "trackMin", "trackMax" })
                        Assert.Equal(255, C<TrackBar>(f, name).Maximum);
                    bits.SelectedIndex = Index(bits, "16");
                    Assert.Equal(65535, C<TrackBar>(f, "trackMax").Maximum);
                });
        }

        [Fact]
        public void SensorModeTdiRereadsTheDependentControls()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // The camera starts in the mode held as 1. TDI sets 4, and the image height
                    // follows the bundle height.
                    Assert.Equal(1, Cam.Prop(f, "SENSORMODE"));
                    var mode = C<ComboBox>(f, "comboBox6");
                    mode.SelectedIndex = Index(mode, "TDI");
                    Assert.Equal(4, Cam.Prop(f, "SENSORMODE"));
                    Assert.Equal(Cam.Prop(f, "SENSORMODE_LINEBUNDLEHEIGHT"), C<int>(f, "cyImage"));
                    // The exposure box is re-read from the camera after the switch and shown as
                    // the camera value times 1000.
                    Assert.Equal((decimal)Cam.Exposure(f) * 1000, C<NumericUpDown>(f, "numericUpDown8").Value, 3);
                });
        }

        [Fact]
        public void LineRateAndBundleHeightInTdiModeWithARefusedHeightSteppedDown()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    var mode = C<ComboBox>(f, "comboBox6");
                    mode.SelectedIndex = Index(mode, "TDI");
                    C<NumericUpDown>(f, "numericUpDown6").Value = 10000;
                    Assert.Equal(10000, Cam.Prop(f, "INTERNALLINERATE"));
                    // In TDI mode the exposure follows the line rate: 128 lines / 10000 * 1000 =
                    // 12.8.
                    Assert.Equal(128 / 10000.0 * 1000, (double)C<NumericUpDown>(f, "numericUpDown8").Value, 3);
                    // 100 is off the camera's step of 8: refused, the handler steps down to 96
                    C<NumericUpDown>(f, "numericUpDown7").Value = 100;
                    Assert.Equal(96, C<NumericUpDown>(f, "numericUpDown7").Value);
                    // The stepped-down 96 must reach the camera and the image height, not only the
                    // box.
                    Assert.Equal(96, Cam.Prop(f, "SENSORMODE_LINEBUNDLEHEIGHT"));
                    Assert.Equal(96, C<int>(f, "cyImage"));
                });
        }

        [Fact]
        public void BundleHeightRollbackReadsTheHeightTheCameraHolds()
        {
            // issue 9.1: when no height down to 1 is taken, the camera's bundle height is shown
            using (var app = new App())
                app.Do(f =>
                {
                    // 64 is taken first. With Minimum lowered to 0, 5 is refused, and so are 4, 3,
                    // 2 and 1, since all are off the step of 8. The box therefore shows the
                    // camera's 64 again.
                    var lbh = C<NumericUpDown>(f, "numericUpDown7");
                    lbh.Value = 64;
                    lbh.Minimum = 0;
                    lbh.Value = 5;
                    Assert.Equal(64, lbh.Value);
                });
        }

        [Fact]
        public void ReadoutSpeedDirectionAndCaptureModeReachTheCamera()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Readout speed, readout direction and capture mode each write their own
                    // property as soon as they are selected.
                    C<ComboBox>(f, "cmbScanSpeed").SelectedIndex = 0;
                    Assert.Equal(1, Cam.Prop(f, "READOUTSPEED"));
                    var dir = C<ComboBox>(f, "comboBox9");
                    dir.SelectedIndex = Index(dir, "BACKWARD");
                    Assert.Equal(2, Cam.Prop(f, "READOUT_DIRECTION"));
                    C<ComboBox>(f, "comboBox22").SelectedIndex = 1;
                    Assert.Equal(2, Cam.Prop(f, "CAPTUREMODE"));
                });
        }

        [Fact]
        public void ModelPresetFillsTheSensorFieldsAndBundleHeight()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Model preset index 2 fills the sensor size and line count boxes and writes
                    // the same 1024 as the bundle height.
                    C<ComboBox>(f, "comboBox21").SelectedIndex = 2;
                    Assert.Equal("8.67", C<TextBox>(f, "textBox20").Text);
                    Assert.Equal("1024", C<TextBox>(f, "textBox24").Text);
                    Assert.Equal(1024, Cam.Prop(f, "SENSORMODE_LINEBUNDLEHEIGHT"));
                });
        }
    }
}

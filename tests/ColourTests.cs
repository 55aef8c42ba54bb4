/*
 * xUnit tests for controls that only apply to a colour camera. xUnit builds a new instance for
 * each test, so the constructor sets DCAMSTUB_COLOR before the App starts and Dispose clears it
 * afterwards. The tests check linked and single-channel gain, white balance mode and user preset,
 * per-channel enhance limits, and how a stopped live image shows samples above the chosen range.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J6, J13, J26 with a colour camera (the stand-in's DCAMSTUB_COLOR): RGB gain, white balance, RGB enhance.</summary>
    public class ColourTests : IDisposable
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        static int Index(ComboBox c, string text)
        {
            return c.Items.Cast<object>().ToList().FindIndex(i => i.ToString().TrimEnd('\0') == text);
        }

        /// <summary>
        /// The variable is set for the whole process, so anything else reading the environment
        /// during the test sees it too.
        /// </summary>
        public ColourTests() { Environment.SetEnvironmentVariable("DCAMSTUB_COLOR", "1"); }

        public void Dispose() { Environment.SetEnvironmentVariable("DCAMSTUB_COLOR", null); }

        [Fact]
        public void ColourGainGoesToAllChannelsOrToTheChosenOne()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    Assert.True(C<bool>(f, "bColor"));
                    // With RGB linked, one gain value is written to all three channel properties.
                    C<CheckBox>(f, "chkGainRGB").Checked = true;
                    C<NumericUpDown>(f, "numericUpDown11").Value = 30;
                    Assert.Equal(new double[] { 30, 30, 30 }, new[] { Cam.Prop(f, "CONTRASTGAIN_R"), Cam.Prop(f, "CONTRASTGAIN_G"), Cam.Prop(f, "CONTRASTGAIN_B") });
                    C<CheckBox>(f, "chkGainRGB").Checked = false;
                    Assert.True(C<RadioButton>(f, "radioGainG").Enabled);
                    // Unlinked, only the chosen G channel takes the new gain, and B keeps 0.
                    C<RadioButton>(f, "radioGainG").Checked = true;
                    C<NumericUpDown>(f, "numericUpDown11").Value = 12;
                    Assert.Equal(12, Cam.Prop(f, "CONTRASTGAIN_G"));
                    Assert.Equal(0, Cam.Prop(f, "CONTRASTGAIN_B"));
                });
        }

        [Fact]
        public void WhiteBalanceUserModeEnablesAndSetsThePreset()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    var white = C<ComboBox>(f, "cmbWhite");
                    // USER enables the preset list, and preset index 1 is written as 2. Switching
                    // back to OFF disables the list again.
                    white.SelectedIndex = Index(white, "USER");
                    Assert.Equal(4, Cam.Prop(f, "WHITEBALANCEMODE"));
                    var user = C<ComboBox>(f, "cmbWhiteUser");
                    Assert.True(user.Enabled);
                    user.SelectedIndex = 1;
                    Assert.Equal(2, Cam.Prop(f, "WHITEBALANCEUSERPRESET"));
                    white.SelectedIndex = Index(white, "OFF");
                    Assert.False(user.Enabled);
                });
        }

        [Fact]
        public void EnhanceWindowSetsLinkedOrSingleColourChannels()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Capture kind 1 leaves m_nImageKind at 1, the kind whose R, G, B limits the
                    // enhance window edits.
                    ImageTests.Capture(f, 1);
                    Assert.Equal(1, C<int>(f, "m_nImageKind"));
                    var enh = C<Enhance>(f, "m_formEnhance");
                    var max = Ui.Get<NumericUpDown>(enh, "nUpDownMax");
                    Ui.Get<CheckBox>(enh, "chkEnhanceRGB").Checked = true;
                    max.Value = 3000;
                    // Linked, one maximum fills all three entries of the R, G, B table. Unlinked
                    // with G chosen, only the middle entry changes.
                    Assert.Equal(new[] { 3000, 3000, 3000 }, C<int[]>(f, "m_nTDIMaxRGBLut"));
                    Ui.Get<CheckBox>(enh, "chkEnhanceRGB").Checked = false;
                    Ui.Get<RadioButton>(enh, "radioEnhanceG").Checked = true;
                    max.Value = 2000;
                    Assert.Equal(new[] { 3000, 2000, 3000 }, C<int[]>(f, "m_nTDIMaxRGBLut"));
                });
        }

        [Fact]
        public void StoppedLiveSamplesAboveTheRangeShowWhite()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(App.Pump(10000, () => C<int>(f, "nCounter") >= 2));
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    var enh = C<Enhance>(f, "m_formEnhance");
                    // After live stops, lowering the maximum to 5 puts the shown samples above the
                    // range, so the redrawn image must show green at full 255.
                    enh.SetCheckLeft(true);
                    Ui.Get<NumericUpDown>(enh, "nUpDownMax").Value = 5;
                    Assert.Equal(255, ((Bitmap)C<PictureBox>(f, "pictureBox1").Image).GetPixel(100, 50).G);
                });
        }
    }
}

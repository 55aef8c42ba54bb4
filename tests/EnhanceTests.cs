/*
 * Drives an Enhance dialog on its own, without the main form, and checks its range rules and which
 * controls it locks. The ranges are set first so that 3000 and 100 fit inside them.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    public class EnhanceTests
    {
        [Fact]
        public void MaxAtOrBelowMinAndMinAtOrAboveMaxArePutBack()
        {
            var f = new Enhance();
            f.SetEnhanceMaxRange(4095, 0);
            f.SetEnhanceMinRange(4095, 0);
            f.SetEnhance(3000, 100);

            // 80 is below the current minimum of 100, so the maximum is put back to 3000, and the
            // track bar is expected to show 3000 as well.
            Ui.Get<NumericUpDown>(f, "nUpDownMax").Value = 80;
            int max, min;
            f.GetEnhance(out max, out min);
            Assert.Equal(3000, max);
            Assert.Equal(3000, Ui.Get<TrackBar>(f, "trackMax").Value);

            // 3500 is above the maximum of 3000, so the minimum keeps 100.
            Ui.Get<NumericUpDown>(f, "nUpDownMin").Value = 3500;
            f.GetEnhance(out max, out min);
            Assert.Equal(100, min);
        }

        [Fact]
        public void AutoAndRgbLinkLockTheirControls()
        {
            var f = new Enhance();
            f.SetAutoEnhance(true);
            Assert.False(Ui.Get<NumericUpDown>(f, "nUpDownMin").Enabled);
            Assert.False(Ui.Get<TrackBar>(f, "trackMax").Enabled);
            f.SetAutoEnhance(false);
            Assert.True(Ui.Get<NumericUpDown>(f, "nUpDownMax").Enabled);

            // Unchecking the RGB link frees the per-channel radio buttons, and checking it again
            // disables them.
            Ui.Get<CheckBox>(f, "chkEnhanceRGB").Checked = false;
            Assert.True(Ui.Get<RadioButton>(f, "radioEnhanceG").Enabled);
            Ui.Get<CheckBox>(f, "chkEnhanceRGB").Checked = true;
            Assert.False(Ui.Get<RadioButton>(f, "radioEnhanceG").Enabled);
        }
    }
}

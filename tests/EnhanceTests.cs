using System;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    public class EnhanceTests
    {
        [Fact]
        public void MaxAtOrBelowMinIsPutBackAndEachChangeIsRaised()
        {
            var f = new Enhance();
            f.SetEnhanceMaxRange(4095, 0);
            f.SetEnhanceMinRange(4095, 0);
            f.SetEnhance(3000, 100);
            int raisedMax = 0, raisedMin = 0;
            f.MaxValueChanged += (s, e) => raisedMax++;
            f.MinValueChanged += (s, e) => raisedMin++;

            Ui.Get<NumericUpDown>(f, "nUpDownMax").Value = 80;
            int max, min;
            f.GetEnhance(out max, out min);
            Assert.Equal(3000, max);
            Assert.Equal(3000, Ui.Get<TrackBar>(f, "trackMax").Value);
            Assert.True(raisedMax >= 1);

            Ui.Get<NumericUpDown>(f, "nUpDownMin").Value = 3500;
            f.GetEnhance(out max, out min);
            Assert.Equal(100, min);
            Ui.Get<NumericUpDown>(f, "nUpDownMin").Value = 200;
            f.GetEnhance(out max, out min);
            Assert.Equal(200, min);
            Assert.Equal(200, Ui.Get<TrackBar>(f, "trackMin").Value);
            Assert.True(raisedMin >= 2);
        }

        [Fact]
        public void AutoAndRgbLinkLockTheirControlsAndRaiseTheirEvents()
        {
            var f = new Enhance();
            int auto = 0, link = 0, reset = 0;
            f.checkAutoCheckedChanged += (s, e) => auto++;
            f.checkRGBCheckedChanged += (s, e) => link++;
            f.btnEnhanceResetClick += (s, e) => reset++;

            f.SetAutoEnhance(true);
            Assert.True(f.IsAutoEnhanceChecked());
            Assert.False(Ui.Get<NumericUpDown>(f, "nUpDownMin").Enabled);
            Assert.False(Ui.Get<TrackBar>(f, "trackMax").Enabled);
            f.SetAutoEnhance(false);
            Assert.True(Ui.Get<NumericUpDown>(f, "nUpDownMax").Enabled);
            Assert.Equal(2, auto);

            Ui.Get<CheckBox>(f, "chkEnhanceRGB").Checked = false;
            Assert.True(Ui.Get<RadioButton>(f, "radioEnhanceG").Enabled);
            Ui.Get<RadioButton>(f, "radioEnhanceB").Checked = true;
            Assert.Equal(2, f.GetRGB());
            Ui.Get<CheckBox>(f, "chkEnhanceRGB").Checked = true;
            Assert.False(Ui.Get<RadioButton>(f, "radioEnhanceG").Enabled);
            Assert.Equal(2, link);

            Ui.Click(f, "btnEnhanceReset_Click");
            Assert.Equal(1, reset);
        }
    }
}

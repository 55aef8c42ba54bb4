using System;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    public class LineRateControlTests
    {
        static void Set(LineRateControl c, string box, string text)
        {
            Ui.Get<TextBox>(c, box).Text = text;
        }

        static double Read(LineRateControl c, string box)
        {
            return double.Parse(Ui.Get<TextBox>(c, box).Text);
        }

        [Fact]
        public void ButtonsComputeFieldSizeScanSpeedAndRaiseTheLineRate()
        {
            var c = new LineRateControl();
            c.SetSensorSize(12.288, 1.536);
            c.SetVLines(128);
            Set(c, "textObjLens", "20");
            Set(c, "textTubeLens", "1.75");
            Ui.Click(c, "btnVSize_Click");
            Assert.Equal(43.885714, Read(c, "textVSize"), 5);
            Assert.Equal(43.885714 / 128, Read(c, "textLineSize"), 5);

            Set(c, "textLineRate", "50000");
            Ui.Click(c, "btnScanSpeed_Click");
            Assert.Equal(50000 * 43.885714 / 128 / 1000, Read(c, "textScanSpeed"), 3);

            int raised = 0;
            c.lineRateEvent += (s, e, n) => raised = n;
            c.SetScanSpeed(17);
            Ui.Click(c, "btnLineRate_Click");
            Assert.Equal((int)(17000 / (43.885714 / 128)), (int)Read(c, "textLineRate"));
            Assert.Equal((int)Read(c, "textLineRate"), raised);
        }

        [Fact]
        public void LineRateUsesTheShownFieldSizeOnly()
        {
            var c = new LineRateControl();
            c.SetSensorSize(12.288, 1.536);
            c.SetVLines(128);
            Set(c, "textObjLens", "20");
            Set(c, "textTubeLens", "1.75");
            Set(c, "textVSize", "48");
            c.SetScanSpeed(17);
            c.CalcLineRate();
            Assert.Equal(45333, (int)Read(c, "textLineRate"));
        }
    }
}

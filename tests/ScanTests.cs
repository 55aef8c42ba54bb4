/*
 * Checks scans that move the stage. The whole class shares one App through the PeriApp fixture, so
 * form state left by one test is seen by the next; some tests put back what they change, such as
 * the bundle size and the minimum. Logged returns the device log written while a set of steps
 * runs, and the tests look in it for stage and controller commands. Image checks a scanned image's
 * size and that it is not flat, and Info reads a dialog's label text.
 */
using System.Reflection;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J32, J38, J47-J51: scans with the stage (stage initialised once, short scan range).</summary>
    public class ScanTests : IClassFixture<PeriApp>
    {
        readonly App app;

        public ScanTests(PeriApp peri) { app = peri.App; }

        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>
        /// Notes the log length, runs the steps, then returns only the text after that length, read
        /// through app.SettledLog.
        /// </summary>
        string Logged(Action<Form1> steps)
        {
            int n = app.DeviceLog.Length;
            app.Do(steps);
            return app.SettledLog().Substring(n);
        }

        static string Info(Form f)
        {
            // Reads the private label1 of a Form2 by reflection. GetValue throws if the form
            // passed is not a Form2.
            return ((Label)typeof(Form2).GetField("label1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text;
        }

        static void Image(Form1 f, int width, int height)
        {
            // Checks the image size fields, then that pixel (5, 5) differs from the centre pixel.
            Assert.Equal(new Size(width, height), new Size(C<int>(f, "m_nImageWidth"), C<int>(f, "m_nImageHeight")));
            var bmp = (Bitmap)C<PictureBox>(f, "picTDIImage").Image;
            Assert.NotEqual(bmp.GetPixel(5, 5), bmp.GetPixel(bmp.Width / 2, bmp.Height / 2));
        }

        [Fact]
        public void OneLaneScanForwardThenBackward()
        {
            string log = Logged(f =>
            {
                // Runs two frames forward with button49, then backward with button51. Each must
                // give a cxImage by 2 * cyImage image.
                C<NumericUpDown>(f, "numericUpDown15").Value = 2;
                Ui.Click(f, "button49_Click");
                Image(f, C<int>(f, "cxImage"), 2 * C<int>(f, "cyImage"));
                Assert.Contains("Stage Speed", Info(C<Form>(f, "ModelessDlg")));
                Ui.Click(f, "button51_Click");
                Image(f, C<int>(f, "cxImage"), 2 * C<int>(f, "cyImage"));
            });
            // The log must hold the axis 1 direction command with 0 and, later, with 1. It must
            // also hold TDIRATE followed by the rate in textBox13.
            int fw = log.IndexOf("SETDIR 1 0 -> 0"), bk = log.IndexOf("SETDIR 1 1 -> 0", fw + 1);
            Assert.True(fw >= 0 && bk > fw, log);
            Assert.Contains("TDIRATE " + app.Get(f => C<TextBox>(f, "textBox13").Text), log);
        }

        [Fact]
        public void MultiLaneForwardScanStepsTheXStage()
        {
            string log = Logged(f =>
            {
                // The lane count "two" is not a number, so it is refused; the message is checked
                // after the run.
                C<RadioButton>(f, "radioLaneNum").Checked = true;
                C<TextBox>(f, "textLaneNum").Text = "two";
                Ui.Click(f, "btnMultiFW_Click");
                // With radioButton1 selected, one frame and checkBox5 set, the two-lane scan must
                // give a 2 * cxImage by cyImage image.
                C<RadioButton>(f, "radioButton1").Checked = true;
                C<NumericUpDown>(f, "numericUpDown15").Value = 1;
                C<CheckBox>(f, "checkBox5").Checked = true;   // make the image
                Ui.Click(f, "btnMultiFW_Click");
                Image(f, 2 * C<int>(f, "cxImage"), C<int>(f, "cyImage"));
            });
            Assert.Equal("The number of lanes is invalid.", app.Messages.First());
            app.Messages.Clear();
            // Each lane logs both a controller RUN 1 line and a TDISTART line. Counting both kinds
            // and halving gives the lane count, for example 4 / 2 = 2.
            Assert.Equal(2, log.Split('\n').Count(l => l.StartsWith("controller: RUN 1") || l.StartsWith("controller: TDISTART")) / 2);
            Assert.Contains("X: ", log);
        }

        [Fact]
        public void ScanTooBigForTheFreeMemoryReleasesItsBufferAndRestoresTheCamera()
        {
            // issue 28.37: 3 lanes of 1024-line frames that fill all but 256 MiB of the free
            // memory leave less than the 1 GiB the scan asks to keep free
            string free = System.IO.File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemAvailable:"));
            // MemAvailable is in KiB: multiply by 1024 to get bytes, take off 256 MiB, then divide
            // by 3 * 4096 * 1024 * 2 bytes per frame across the three lanes. For example, 8 GiB
            // available gives (8589934592 - 268435456) / 25165824 = 330 frames.
            long frames = (long.Parse(free.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024 - (256L << 20)) / (3L * 4096 * 1024 * 2);
            Assert.InRange(frames, 1, 1000);
            app.Do(f =>
            {
                // SENSORMODE and numericUpDown7 are saved first. The refused scan must leave
                // SENSORMODE unchanged, and numericUpDown7 is put back for the tests that share
                // the App.
                double mode = Cam.Prop(f, "SENSORMODE");
                decimal bundle = C<NumericUpDown>(f, "numericUpDown7").Value;
                C<NumericUpDown>(f, "numericUpDown7").Value = 1024;
                C<RadioButton>(f, "radioLaneNum").Checked = true;
                C<TextBox>(f, "textLaneNum").Text = "3";
                C<NumericUpDown>(f, "numericUpDown15").Value = frames;
                Ui.Click(f, "btnMultiFW_Click");
                Assert.Equal("The image size is too big.", app.Messages.Last());
                Assert.Equal(mode, Cam.Prop(f, "SENSORMODE"));
                // After the refusal the image buffer pointer is zero again.
                Assert.Equal(IntPtr.Zero, Slide.Ptr(f, "m_pShtImage"));
                C<NumericUpDown>(f, "numericUpDown7").Value = bundle;
                C<NumericUpDown>(f, "numericUpDown15").Value = 1;
            });
            app.Messages.Clear();
        }

        [Fact]
        public void BidirectionalAndOneDirectionMultiLaneScansShowTheirTime()
        {
            app.Do(f =>
            {
                C<RadioButton>(f, "radioButton1").Checked = true;
                C<NumericUpDown>(f, "numericUpDown15").Value = 1;
                C<CheckBox>(f, "checkBox5").Checked = true;
                // button72 runs the bidirectional scan and button73 the one-direction scan. The
                // picture is cleared between them so the second Image check must see an image from
                // the second scan.
                Ui.Click(f, "button72_Click");
                Image(f, 2 * C<int>(f, "cxImage"), C<int>(f, "cyImage"));
                Assert.Contains("Scan Time = ", Info(C<Form>(f, "TimeInfoDlg")));
                C<PictureBox>(f, "picTDIImage").Image = null;
                Ui.Click(f, "button73_Click");
                Image(f, 2 * C<int>(f, "cxImage"), C<int>(f, "cyImage"));
            });
        }

        [Fact]
        public void AreaTilingScanFillsTheImage()
        {
            app.Do(f =>
            {
                // This is the same black-below-minimum setup as the stage-less capture. The
                // minimum is set back to 0 at the end because the App is shared.
                C<Enhance>(f, "m_formEnhance").SetCheckLeft(false);
                var min = Ui.Get<NumericUpDown>(C<Enhance>(f, "m_formEnhance"), "nUpDownMin");
                min.Value = 5000;
                C<ComboBox>(f, "comboBox6").SelectedIndex = 1;   // TDI: 512-line frames
                C<RadioButton>(f, "radioButton1").Checked = true;
                C<NumericUpDown>(f, "numericUpDown15").Value = 2;
                C<CheckBox>(f, "checkBox5").Checked = true;
                Ui.Click(f, "btnAreaScan_Click");
                Assert.Equal("Image Tiling", C<Label>(f, "label1").Text);
                Image(f, 2 * 4096, 2 * 128);   // 2 x 2 area frames
                // issue 28.27: column 0 (vignetted) lies below the minimum and is drawn black
                Assert.InRange(Slide.Short(f, "m_pShtImage", 0), 1, 4999);
                Assert.Equal(0, ((Bitmap)C<PictureBox>(f, "picTDIImage").Image).GetPixel(0, 0).R);
                min.Value = 0;
            });
        }

        [Fact]
        public void DemoCycleRunsUntilStopped()
        {
            app.Do(f =>
            {
                C<RadioButton>(f, "radioButton1").Checked = true;
                C<NumericUpDown>(f, "numericUpDown15").Value = 1;
                C<ComboBox>(f, "cmbDemo").SelectedIndex = 0;
                // Starting demo 0 sets m_bDemo and locks button89. The wait allows 60000 ms for
                // button91 to become enabled and an image to appear.
                Ui.Click(f, "button89_Click");
                Assert.True(C<bool>(f, "m_bDemo"));
                Assert.False(C<Button>(f, "button89").Enabled);
                Assert.True(App.Pump(60000, () => C<Button>(f, "button91").Enabled && C<PictureBox>(f, "picTDIImage").Image != null));
                Ui.Click(f, "button91_Click");
                Assert.False(C<bool>(f, "m_bDemo"));
                // Stopping the demo also stops timer4 and unlocks button89.
                Assert.False(C<System.Windows.Forms.Timer>(f, "timer4").Enabled);
                Assert.True(C<Button>(f, "button89").Enabled);
            });
        }

        [Fact]
        public void ShadingAndBackgroundReferencesByStageScan()
        {
            // each reference line is the column mean of the image the scan leaves
            Func<Form1, int, int> mean = (f, x) => (int)Enumerable.Range(0, C<int>(f, "m_nImageHeight"))
                .Average(y => (double)Slide.Short(f, "m_pShtImage", (long)y * C<int>(f, "m_nImageWidth") + x));
            // mean truncates each column average to int, and each stored reference must lie
            // between mean - 1 and mean.
            app.Do(f =>
            {
                Ui.Click(f, "btnShadeAcq_Click");
                // Acquiring the shading reference sets the one-line width to cxImage. Each
                // reference is compared while m_pShtImage still holds the scan it came from.
                Assert.Equal(C<int>(f, "cxImage"), C<int>(f, "m_nOneLineWidth"));
                Assert.InRange(Slide.Short(f, "m_pShtShading", 2000), mean(f, 2000) - 1, mean(f, 2000));
                Ui.Click(f, "btnBackAcq_Click");
                Assert.InRange(Slide.Short(f, "m_pShtBackground", 777), mean(f, 777) - 1, mean(f, 777));
            });
        }

        [Fact]
        public void AutomaticBestLineRateScansForwardOnTheYAxisAndPicksTheSharpest()
        {
            // issue 9.5: each forward scan sets the direction of axis 1 (Y), never of axis 0
            string log = Logged(f =>
            {
                // A start rate of 20000 with radioQuarter, one repetition and one step gives rows
                // of 15000, 20000 and 25000, a quarter below and a quarter above.
                C<TextBox>(f, "textBox13").Text = "20000";
                var best = C<BestLineRate1>(f, "bestRatePeri");
                Ui.Get<RadioButton>(best, "radioQuarter").Checked = true;
                Ui.Get<NumericUpDown>(best, "nUpDownRateRep").Value = 1;
                Ui.Get<NumericUpDown>(best, "nUpDownRateStep").Value = 1;
                Ui.Click(best, "btnStartRate_Click");
                var grid = C<DataGridView>(f, "dataGridLineRate");
                var rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                Assert.Equal(new[] { 15000, 20000, 25000 }, rows.Select(r => Convert.ToInt32(r.Cells["ColumnLineRate"].Value)));
                // The rate on the row with the highest contrast must be the one written back to
                // textBox13.
                var sharpest = rows.OrderByDescending(r => Convert.ToInt32(r.Cells["ColumnContrast"].Value)).First();
                Assert.Equal(sharpest.Cells["ColumnLineRate"].Value.ToString(), C<TextBox>(f, "textBox13").Text);
                // the rate nearest the slide's speed (18000): 13-row smear against 26 and 36
                Assert.Equal("20000", C<TextBox>(f, "textBox13").Text);
            });
            // Axis 1 must get the direction command with 0, and axis 0 must get none.
            Assert.Contains("SETDIR 1 0 -> 0", log);
            Assert.DoesNotContain("SETDIR 0 ", log);
        }
    }
}

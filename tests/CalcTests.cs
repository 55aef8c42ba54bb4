/*
 * xUnit tests that drive Form1's calculators, line-rate control, object-speed and pixel-size tools
 * and best-line-rate grid. They write control values, invoke handlers by name through the Ui
 * helpers, and then check text boxes, numeric controls and camera properties. Each test opens an
 * App, runs its steps on the form inside app.Do, and disposes it at the end. Message boxes the
 * form raises are collected in app.Messages, so refused input can be asserted exactly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J33-J37, J39: calculators, line-rate control, object speed, pixel size, best line rate by hand, plots.</summary>
    public class CalcTests
    {
        /// <summary>
        /// This is shorthand for looking up a Form1 member of type T by name, so each check fits on
        /// one line.
        /// </summary>
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>
        /// Arguments come in name, text pairs: the even index is the box and the next one its text.
        /// An odd count would index past the end of the array.
        /// </summary>
        static void Type(Form1 f, params string[] boxAndText)
        {
            for (int i = 0; i < boxAndText.Length; i += 2)
                C<TextBox>(f, boxAndText[i]).Text = boxAndText[i + 1];
        }

        static void Click(PictureBox p, int x, int y, Action<object, MouseEventArgs> handler)
        {
            // Builds one left click at (x, y) with no wheel delta and passes the box as sender,
            // the same pair a real click hands to the handler.
            handler(p, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void CalculatorsFillLineRateFieldSizeYDistanceAndScanParameters()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // button56's result must show in two places, textBox25 and textBox13, with the
                    // same text.
                    Type(f, "textBox42", "10", "textBox24", "128", "textBox26", "7");
                    Ui.Click(f, "button56_Click");
                    Assert.Equal("89600", C<TextBox>(f, "textBox25").Text);
                    Assert.Equal("89600", C<TextBox>(f, "textBox13").Text);

                    // The expected values fit 1.536 * 1000 / (20 * 2) = 38.4. Dividing 38.4 by the
                    // 128 still in textBox24 gives 0.3.
                    Type(f, "textBox21", "1.536", "textBox22", "20", "textBox23", "2");
                    Ui.Click(f, "button80_Click");
                    Assert.Equal(38.4, double.Parse(C<TextBox>(f, "textBox42").Text), 9);
                    Assert.Equal(0.3, double.Parse(C<TextBox>(f, "textBox38").Text), 9);

                    Type(f, "textBox25", "1000");
                    Ui.Click(f, "button32_Click");
                    Assert.Equal(0.3, double.Parse(C<TextBox>(f, "textBox26").Text), 9);

                    C<NumericUpDown>(f, "numericUpDown7").Value = 64;
                    Type(f, "textBox16", "100", "textBox17", "31", "textBox38", "0.5", "textBox39", "10");
                    C<NumericUpDown>(f, "numericUpDown14").Value = 2;
                    C<NumericUpDown>(f, "numericUpDown15").Value = 3;
                    C<NumericUpDown>(f, "numericUpDown17").Value = 1;
                    Ui.Click(f, "button27_Click");
                    Assert.Equal("169", C<TextBox>(f, "textBox35").Text);
                    Assert.Equal("96", C<TextBox>(f, "textBox36").Text);
                    Assert.Equal("2051", C<TextBox>(f, "textBox37").Text);
                });
        }

        [Fact]
        public void LineRateControlSetsTheCameraLineRate()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Index 1 of comboBox6 is TDI. The rate set later is checked against the
                    // camera's INTERNALLINERATE, not only the box.
                    C<ComboBox>(f, "comboBox6").SelectedIndex = 1;   // TDI
                    var c = C<LineRateControl>(f, "lineRate");
                    c.SetSensorSize(12.288, 1.536);
                    c.SetVLines(128);
                    Ui.Get<TextBox>(c, "textObjLens").Text = "20";
                    Ui.Get<TextBox>(c, "textTubeLens").Text = "1.75";
                    Ui.Click(c, "btnVSize_Click");
                    Ui.Get<TextBox>(c, "textLineRate").Text = "50000";
                    Ui.Click(c, "btnScanSpeed_Click");
                    // 43.885714 is 1.536 * 1000 / (20 * 1.75), the field height. Divided by 128
                    // lines it is the step per line, so 50000 lines gives about 17.143 in the scan
                    // speed box.
                    Assert.Equal(50000 * 43.885714 / 128 / 1000, double.Parse(Ui.Get<TextBox>(c, "textScanSpeed").Text), 3);
                    c.SetScanSpeed(5);
                    Ui.Click(c, "btnLineRate_Click");
                    // Scan speed 5 becomes 5000 / 0.342857, about 14583. The one-step margin
                    // allows for truncation inside the control.
                    int rate = (int)(5000 / (43.885714 / 128));
                    Assert.InRange((int)C<NumericUpDown>(f, "numericUpDown6").Value, rate - 1, rate + 1);
                    // The same rate must be what the camera now holds, not only what
                    // numericUpDown6 shows.
                    Assert.Equal(C<NumericUpDown>(f, "numericUpDown6").Value, (decimal)Cam.Prop(f, "INTERNALLINERATE"));
                });
        }

        [Fact]
        public void ObjectSpeedFromClicksOnAreaFramesGivesTheLineRate()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Two repeats give two area frames, each a PictureBox placed inside
                    // picTDIImage.
                    C<NumericUpDown>(f, "nUpDownRepeat").Value = 2;
                    Ui.Click(f, "btnImgForSpeed_Click");
                    var pics = C<PictureBox>(f, "picTDIImage").Controls.Cast<PictureBox>().ToArray();
                    Assert.Equal(2, pics.Length);
                    Assert.All(pics, p => Assert.NotNull(p.Image));
                    // The first click lands 3 pixels above centre and the second 5 below, so the
                    // marks are 8 display pixels apart along the scan.
                    foreach (var p in pics)
                        Click(p, p.Width / 2, p.Height / 2 + (p == pics[0] ? -3 : 5), (s, e) => Ui.Call(f, "picBox_MouseClick", s, e));
                    Assert.True(C<Button>(f, "btnSpeed").Enabled);
                    // An empty pixel size and then a non-numeric one are each refused with their
                    // own message before any speed is worked out.
                    C<TextBox>(f, "textPixelSize3").Text = "";
                    Ui.Click(f, "btnSpeed_Click");
                    C<TextBox>(f, "textPixelSize3").Text = "abc";
                    Ui.Click(f, "btnSpeed_Click");
                    Assert.Equal(new[] { "Input a pixel size", "Input a numerical value to the pixel size." }, app.Messages);
                    C<TextBox>(f, "textPixelSize3").Text = "0.5";
                    Ui.Click(f, "btnSpeed_Click");
                    double speed = double.Parse(C<TextBox>(f, "textSpeed").Text);
                    Assert.True(speed > 0);
                    var rate = C<NumericUpDown>(f, "numericUpDown6");
                    // The rate is speed * 1000 / pixel size, clamped to the control's range. For
                    // example, speed 2 at 0.5 would give 4000.
                    Assert.Equal(Math.Max(rate.Minimum, Math.Min(rate.Maximum, (int)(speed * 1000 / 0.5))), rate.Value);
                    Assert.Equal(rate.Value.ToString(), C<TextBox>(f, "textLineRate").Text);
                });
        }

        [Fact]
        public void PixelSizeFromTwoClicksOrFromTheOptics()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    Ui.Click(f, "btnImgForCalib_Click");
                    var pic = C<PictureBox>(f, "pictureBox1");
                    Assert.NotNull(pic.Image);
                    // The image is fitted into the box at the smaller of the two ratios, which
                    // keeps its aspect, so display pixels map to image pixels by this scale.
                    double scale = Math.Min((double)pic.ClientSize.Width / pic.Image.Width, (double)pic.ClientSize.Height / pic.Image.Height);
                    int cx = pic.Width / 2, cy = pic.Height / 2;
                    // Two clicks 100 display pixels apart horizontally, with a 2-pixel vertical
                    // offset, mark the scale length.
                    Click(pic, cx - 50, cy, (s, e) => Ui.Call(f, "pictureBox1_MouseClick", s, e));
                    Click(pic, cx + 50, cy + 2, (s, e) => Ui.Call(f, "pictureBox1_MouseClick", s, e));
                    Assert.True(C<Button>(f, "btnPixelSize").Enabled);
                    C<TextBox>(f, "textScaleSize").Text = "abc";
                    Ui.Click(f, "btnPixelSize_Click");
                    Assert.Equal(new[] { "Input a numerical value to the scale size." }, app.Messages);
                    C<TextBox>(f, "textScaleSize").Text = "100";
                    Ui.Click(f, "btnPixelSize_Click");
                    double w = (int)(pic.Image.Width * scale);
                    // 100 display pixels on a shown width of w span cxImage * 100 / w image
                    // pixels. The scale of 100 over that span is the expected pixel size, which is
                    // also copied to textPixelSize3.
                    Assert.Equal(100 / (C<int>(f, "cxImage") * 100.0 / w), double.Parse(C<TextBox>(f, "textPixelSize").Text), 6);
                    Assert.Equal(C<TextBox>(f, "textPixelSize").Text, C<TextBox>(f, "textPixelSize3").Text);

                    Type(f, "textSensorY", "1.536", "textObjLens", "20", "textTubeLens", "1", "textVLines", "128");
                    Ui.Click(f, "btnPixelSize2_Click");
                    // 0.6 fits 1.536 * 1000 / (20 * 1) = 76.8, divided by the 128 lines.
                    Assert.Equal(0.6, double.Parse(C<TextBox>(f, "textPixelSize2").Text), 9);
                });
        }

        /// <summary>
        /// Sets the step direction, a half step and two repeats on the bestRateNoPeri control, then
        /// acquires. Each call adds one row to dataGridLineRate.
        /// </summary>
        static void Acquire(Form1 f, bool plus)
        {
            var best = C<BestLineRate2>(f, "bestRateNoPeri");
            Ui.Get<RadioButton>(best, plus ? "radioRatePlus" : "radioRateMinus").Checked = true;
            Ui.Get<RadioButton>(best, "radioHalf").Checked = true;
            Ui.Get<NumericUpDown>(best, "nUpDownRateRep").Value = 2;
            Ui.Click(best, "btnImgRate_Click");
        }

        [Fact]
        public void BestLineRateByHandPicksTheSharpestRowAndRowsAreDeleted()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    var grid = C<DataGridView>(f, "dataGridLineRate");
                    // the slow rate smears each line over 43 rows and the fast one over 14, but its
                    // lines lie closer together along the scan
                    C<NumericUpDown>(f, "numericUpDown6").Value = 13500;
                    Acquire(f, true);
                    Acquire(f, true);
                    Assert.Equal(new[] { 13500, 20250 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["ColumnLineRate"].Value)));
                    Assert.Equal(30375, C<NumericUpDown>(f, "numericUpDown6").Value);
                    // The sharper row wins, so 20250 goes both to textBox13 and back into the
                    // camera line-rate box.
                    Ui.Click(f, "btnCalcBest_Click");
                    Assert.Equal("20250", C<TextBox>(f, "textBox13").Text);
                    Assert.Equal(20250, C<NumericUpDown>(f, "numericUpDown6").Value);
                    grid.CurrentCell = grid.Rows[0].Cells["ColumnLineRate"];
                    // Deleting the first row renumbers the one left, so its image number becomes
                    // 0.
                    Ui.Call(f, "dataGridLineRate_KeyDown", grid, new KeyEventArgs(Keys.Delete));
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal(0, Convert.ToInt32(grid.Rows[0].Cells["ColumnImageNum"].Value));
                    // With no rows left, nothing can be compared and the best-rate button is
                    // disabled.
                    Ui.Click(f, "btnDataClear_Click");
                    Assert.Equal(0, grid.Rows.Count);
                    Assert.False(C<Button>(f, "btnCalcBest").Enabled);
                });
        }

        [Fact]
        public void MaintenancePlotsSortTheRowsAndDrawContrastAndHistogram()
        {
            using (var app = new App(debug: true))
                app.Do(f =>
                {
                    var grid = C<DataGridView>(f, "dataGridLineRate");
                    // 8-bit output: the histogram takes samples as short and bins those below 3500
                    C<ComboBox>(f, "comboBox5").SelectedIndex = 0;
                    Acquire(f, false);
                    Ui.Click(f, "btnCont_Click");   // one row: no line to draw
                    var plot = C<PictureBox>(f, "pictureBox14");
                    // Drawing with a single row must not throw, even though there is no second
                    // point to join.
                    plot.DrawToBitmap(new Bitmap(plot.Width, plot.Height), new Rectangle(0, 0, plot.Width, plot.Height));
                    Acquire(f, false);
                    Ui.Click(f, "btnCont_Click");
                    Assert.True(Ui.Shown(C<PictureBox>(f, "pictureBox14")) && Ui.Shown(C<PictureBox>(f, "pictureBox13")));
                    // Rows are expected in ascending rate after btnCont, whatever order they were
                    // acquired in.
                    Assert.Equal(new[] { 10000, 20000 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["ColumnLineRate"].Value)));
                    grid.CurrentCell = grid.Rows[1].Cells["ColumnLineRate"];
                    // The grid must be shown and the message pump run before it can take focus.
                    // The click on row 1 then redraws both plots for that row.
                    Ui.Reveal(grid);
                    App.Pump(300);
                    grid.Focus();
                    Assert.True(grid.Focused);
                    Ui.Call(f, "dataGridLineRate_CellClick", grid, new DataGridViewCellEventArgs(1, 1));
                    foreach (string name in new[] { "pictureBox14", "pictureBox13" })
                    {
                        var p = C<PictureBox>(f, name);
                        using (var shot = new Bitmap(p.Width, p.Height))
                        {
                            p.DrawToBitmap(shot, new Rectangle(0, 0, p.Width, p.Height));
                            // The top-left pixel is taken as background. A plot counts as drawn
                            // when any pixel on a 2-pixel grid differs from it.
                            Color bg = shot.GetPixel(0, 0);
                            bool drawn = false;
                            for (int x = 0; x < p.Width && !drawn; x += 2)
                                for (int y = 0; y < p.Height && !drawn; y += 2)
                                    drawn = shot.GetPixel(x, y) != bg;
                            Assert.True(drawn, name + " is blank");
                        }
                    }
                });
        }
    }
}

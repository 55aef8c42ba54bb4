/*
 * Checks the main form's live view. This covers starting and stopping live with its check boxes,
 * the histogram and auto range, the area-mode live toggle, the rolling stack of the last frames,
 * the display range, the mirrored size-mode combos, the draggable guide line and the colour
 * choices. It also covers the line profile drawn over the picture, saving the live frame as TIFF,
 * and the shutter. Live runs alongside the test, so each check first waits through Frames until
 * enough frames are counted. Colour dialogs take the colours queued by app.Answer, in the order
 * they open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J15-J20: live view, rolling live, picture size, guide line, live TIFF, shutter.</summary>
    public class LiveTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>
        /// Polls through App.Pump for up to 10000 ms until the live box has an image and nCounter
        /// has reached n. Every caller asserts that this returns true.
        /// </summary>
        static bool Frames(Form1 f, int n)
        {
            return App.Pump(10000, () => C<PictureBox>(f, "pictureBox1").Image != null && C<int>(f, "nCounter") >= n);
        }

        [Fact]
        public void LiveShowsFramesHistogramAndAutoRangeThenStops()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // The histogram, checkBox7 and a bright slide setting of 20 are all set before
                    // checkBox2 starts live, so the first frames already use them.
                    C<CheckBox>(f, "chkHistogram").Checked = true;
                    C<CheckBox>(f, "checkBox7").Checked = true;
                    C<NumericUpDown>(f, "numericUpDown8").Value = 20;   // samples past 32767
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(Frames(f, 3));
                    var hist = C<PictureBox>(f, "picHistogram");
                    Assert.True(Ui.Shown(hist));
                    // Drawing the histogram box into a bitmap runs its painting, which must not
                    // throw.
                    hist.DrawToBitmap(new Bitmap(hist.Width, hist.Height), new Rectangle(0, 0, hist.Width, hist.Height));
                    // comboBox3 stays disabled while live runs and is enabled again after the
                    // stop.
                    Assert.False(C<ComboBox>(f, "comboBox3").Enabled);
                    int max = C<int>(f, "nMaxLutVal"), min = C<int>(f, "nMinLutVal");
                    // Auto range must have chosen a LUT range strictly inside 0..m_nCameraMaxVal.
                    // On failure the message shows min..max.
                    Assert.True(0 < min && min < max && max < C<int>(f, "m_nCameraMaxVal"), min + ".." + max);
                    Ui.Click(f, "button41_Click");   // no shading calibration during live
                    Assert.Equal(new[] { "Failed to set a shading image to memory." }, app.Messages);
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    // Unchecking checkBox2 stops live: bStart turns false and the histogram box is
                    // hidden.
                    Assert.False(C<bool>(f, "bStart"));
                    Assert.False(Ui.Shown(C<PictureBox>(f, "picHistogram")));
                    Assert.True(C<ComboBox>(f, "comboBox3").Enabled);
                });
        }

        [Fact]
        public void SecondLiveToggleRunsAreaLiveAndLocksTheFirst()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Index 1 of comboBox6, started through checkBox11, must set the camera's
                    // SENSORMODE property to 1.
                    var mode = C<ComboBox>(f, "comboBox6");
                    mode.SelectedIndex = 1;
                    C<CheckBox>(f, "checkBox11").Checked = true;
                    Assert.True(Frames(f, 2));
                    Assert.Equal(1, Cam.Prop(f, "SENSORMODE"));
                    // While this live runs, the ordinary live check box is locked; it is unlocked
                    // after the stop.
                    Assert.False(C<CheckBox>(f, "checkBox2").Enabled);
                    C<CheckBox>(f, "checkBox11").Checked = false;
                    Assert.False(C<bool>(f, "bStart"));
                    Assert.True(C<CheckBox>(f, "checkBox2").Enabled);
                });
        }

        [Fact]
        public void RollingLiveStacksTheLastFrames()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Sets a rolling depth of 3 and a range above every sample, so each stacked
                    // frame draws black.
                    C<NumericUpDown>(f, "nUpDownRoll").Value = 3;
                    BelowRange(f);
                    C<CheckBox>(f, "chkRoll").Checked = true;
                    // After five frames the picture is a quarter of a frame on each side and three
                    // frames high. For example, 400 by 200 frames give 100 by 150.
                    Assert.True(Frames(f, 5));
                    Image img = C<PictureBox>(f, "pictureBox1").Image;
                    Assert.Equal(new Size(C<int>(f, "cxImage") / 4, C<int>(f, "cyImage") / 4 * 3), img.Size);
                    Assert.Equal(0, ((Bitmap)img).GetPixel(100, 50).R);
                    C<CheckBox>(f, "chkRoll").Checked = false;
                    Assert.False(C<bool>(f, "bStart"));
                    Assert.True(C<CheckBox>(f, "checkBox2").Enabled);
                });
        }

        /// <summary>Sets the display range above every sample of the frame (auto enhance off).</summary>
        static void BelowRange(Form1 f)
        {
            // Both values lie above every sample of the slide, so all pixels fall below the range.
            C<NumericUpDown>(f, "numericUpDown23").Value = 60000;
            C<NumericUpDown>(f, "numericUpDown22").Value = 50000;
        }

        [Fact]
        public void SamplesBelowTheDisplayRangeShowBlack()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    BelowRange(f);
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(Frames(f, 1));
                    // A below-range sample draws with red 0.
                    Assert.Equal(0, ((Bitmap)C<PictureBox>(f, "pictureBox1").Image).GetPixel(100, 50).R);
                    C<CheckBox>(f, "checkBox2").Checked = false;
                });
        }

        [Fact]
        public void PictureSizeModeCombosMirrorEachOther()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Setting either combo sets the other to the same index and applies its mode
                    // to pictureBox1: index 1 gives StretchImage and index 2 gives CenterImage.
                    C<ComboBox>(f, "comboBox12").SelectedIndex = 1;
                    Assert.Equal(PictureBoxSizeMode.StretchImage, C<PictureBox>(f, "pictureBox1").SizeMode);
                    Assert.Equal(1, C<ComboBox>(f, "comboBox15").SelectedIndex);
                    C<ComboBox>(f, "comboBox15").SelectedIndex = 2;
                    Assert.Equal(PictureBoxSizeMode.CenterImage, C<PictureBox>(f, "pictureBox1").SizeMode);
                    Assert.Equal(2, C<ComboBox>(f, "comboBox12").SelectedIndex);
                });
        }

        [Fact]
        public void GuideLineIsDraggedOnLiveAndItsColoursChosen()
        {
            using (var app = new App())
            {
                // Two colour answers in click order: Lime for the line-colour button and Red for
                // the profile-colour button.
                app.Answer(Color.Lime, Color.Red);
                app.Do(f =>
                {
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(Frames(f, 1));
                    C<CheckBox>(f, "chkVLine").Checked = true;
                    // m_pointVLine holds the two end points of the line. The drag starts on the
                    // line's x, at half the y of the second point.
                    var p = C<Point[]>(f, "m_pointVLine");
                    int x = p[0].X, y = p[1].Y / 2;
                    // Press, move 40 to the right with the left button held, release, then move 90
                    // with no button. Both ends must end at x + 40, so the move without a button
                    // is ignored.
                    Ui.Call(f, "pictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                    Ui.Call(f, "pictureBox1_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, x + 40, y, 0));
                    Ui.Call(f, "pictureBox1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, x + 40, y, 0));
                    Ui.Call(f, "pictureBox1_MouseMove", null, new MouseEventArgs(MouseButtons.None, 0, x + 90, y, 0));
                    Assert.Equal(x + 40, C<Point[]>(f, "m_pointVLine")[0].X);
                    Assert.Equal(x + 40, C<Point[]>(f, "m_pointVLine")[1].X);
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    // Live is stopped before the colour dialogs. The pens are compared by ARGB
                    // because Color.Equals also compares whether a colour is named.
                    Ui.Click(f, "btnLineColor_Click");
                    Ui.Click(f, "btnColor_Click");
                    Assert.Equal(Color.Lime.ToArgb(), C<Pen>(f, "m_penVLine").Color.ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), C<Pen>(f, "m_penProfile").Color.ToArgb());
                });
            }
        }

        /// <summary>The pixels of the live box drawn in the colour: their count and mean x and y.</summary>
        static double[] Drawn(Form1 f, Color colour)
        {
            // Renders the live box into a bitmap of its size and counts the pixels that match the
            // colour exactly by ARGB. With no match n is 0 and both means are 0 / 0, which is NaN,
            // so callers read only the count in that case.
            var p = C<PictureBox>(f, "pictureBox1");
            using (var shot = new Bitmap(p.Width, p.Height))
            {
                p.DrawToBitmap(shot, new Rectangle(0, 0, p.Width, p.Height));
                double n = 0, x = 0, y = 0;
                for (int i = 0; i < p.Width; i++)
                    for (int j = 0; j < p.Height; j++)
                        if (shot.GetPixel(i, j).ToArgb() == colour.ToArgb())
                        {
                            n++; x += i; y += j;
                        }
                return new[] { n, x / n, y / n };
            }
        }

        [Fact]
        public void LineProfileFollowsTheLivePictureInItsColour()
        {
            using (var app = new App())
            {
                // The profile colour is chosen before live starts, so the profile is drawn in blue
                // from the first frame.
                app.Answer(Color.Blue);
                app.Do(f =>
                {
                    Ui.Click(f, "btnColor_Click");
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(Frames(f, 2));
                    var profile = C<ComboBox>(f, "cmbProfile");
                    // With the profile Off no pixel is blue; Horizontal and Vertical must each
                    // paint more than 300.
                    Assert.Equal(0, Drawn(f, Color.Blue)[0]);   // Off
                    profile.SelectedItem = "Horizontal";
                    double[] dim = Drawn(f, Color.Blue);
                    Assert.True(dim[0] > 300, "horizontal profile: " + dim[0]);
                    profile.SelectedItem = "Vertical";
                    double[] dimV = Drawn(f, Color.Blue);
                    Assert.True(dimV[0] > 300, "vertical profile: " + dimV[0]);
                    // a brighter slide moves the levels up (horizontal) and right (vertical)
                    C<NumericUpDown>(f, "numericUpDown8").Value = 12;
                    // nCounter is read after the change, so the wait is for three new frames
                    // rather than ones already counted.
                    int n = C<int>(f, "nCounter");
                    Assert.True(Frames(f, n + 3));
                    Assert.True(Drawn(f, Color.Blue)[1] > dimV[1] + 20);
                    profile.SelectedItem = "Horizontal";
                    Assert.True(Drawn(f, Color.Blue)[2] < dim[2] - 20);
                    profile.SelectedItem = "Off";
                    Assert.Equal(0, Drawn(f, Color.Blue)[0]);
                    C<CheckBox>(f, "checkBox2").Checked = false;
                });
            }
        }

        [Fact]
        public void LivePictureIsSavedAsTiff()
        {
            string file = App.Temp("live.tif");
            using (var app = new App())
            {
                app.Answer(new FileAnswer(file, 1));
                app.Do(f =>
                {
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(Frames(f, 1));
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    Ui.Click(f, "button52_Click");
                    byte[] b = File.ReadAllBytes(file);
                    Assert.Equal("II*", System.Text.Encoding.ASCII.GetString(b, 0, 3));
                    // Only the first three bytes and the length are checked: the file must hold at
                    // least 2 bytes per pixel of one cxImage by cyImage frame.
                    Assert.True(b.Length >= C<int>(f, "cxImage") * C<int>(f, "cyImage") * 2);
                });
            }
        }

        [Fact]
        public void ShutterOpensAndClosesByButtonAndWithLive()
        {
            // With devices on, the App keeps a device log. Each step waits up to 3000 ms for the
            // log's last line to show the shutter state.
            using (var app = new App(devices: true))
                app.Do(f =>
                {
                    Ui.Click(f, "button87_Click");
                    Assert.True(App.Pump(3000, () => app.DeviceLog.Trim().EndsWith("shutter: open")));
                    Ui.Click(f, "button88_Click");
                    Assert.True(App.Pump(3000, () => app.DeviceLog.Trim().EndsWith("shutter: closed")));
                    // With checkBox10 on, starting live opens the shutter and stopping live closes
                    // it.
                    C<CheckBox>(f, "checkBox10").Checked = true;
                    C<CheckBox>(f, "checkBox2").Checked = true;
                    Assert.True(App.Pump(3000, () => app.DeviceLog.Trim().EndsWith("shutter: open")));
                    C<CheckBox>(f, "checkBox2").Checked = false;
                    Assert.True(App.Pump(3000, () => app.DeviceLog.Trim().EndsWith("shutter: closed")));
                });
        }
    }
}

/*
 * Checks how a captured image is shown: the grey each sample gets from the range between
 * m_nTDIMinLut and m_nTDIMaxLut, the boxes, sliders and auto range that set that range, the
 * Enhance window, zoom and the zoom-area list. Each job starts its own program and captures
 * through ImageTests.Capture. Pixels of picTDIImage are then compared with Expected, which maps
 * the raw samples in m_pShtImage the same way.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J25-J28: contrast of the captured image, the Enhance window, zoom and zoom areas.</summary>
    public class ViewTests
    {
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        static Color Pixel(Form1 f, string pic, int x, int y)
        {
            // Reads the Image bitmap itself, so anything painted over the control is not seen
            // here.
            return ((Bitmap)C<PictureBox>(f, pic).Image).GetPixel(x, y);
        }

        /// <summary>The grey the captured image's range maps sample (x, y) to, black below it and white above.</summary>
        static int Expected(Form1 f, int x, int y)
        {
            // The sample index is y times m_nImageWidth plus x, computed in long so a large image
            // cannot overflow int.
            int min = C<int>(f, "m_nTDIMinLut"), max = C<int>(f, "m_nTDIMaxLut");
            short s = Slide.Short(f, "m_pShtImage", (long)y * C<int>(f, "m_nImageWidth") + x);
            // Reading the sample as ushort keeps values above 32767 positive; dividing by (max -
            // min) / 255.0 scales the range to 0-255 and the clamp turns values outside it black
            // or white. With min 0 and max 2550, sample 1000 gives 1000 / 10 = 100 and sample 3000
            // gives 300, shown as 255.
            return (int)Math.Min(255, Math.Max(0, ((ushort)s - min) / ((max - min) / 255.0)));
        }

        [Fact]
        public void CapturedImageContrastFollowsTheBoxesSlidersAndAutoRange()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    ImageTests.Capture(f, 2);
                    C<CheckBox>(f, "checkBox1").Checked = true;
                    int max = C<int>(f, "m_nTDIMaxLut");
                    // With auto on, the maximum must be at least 100 and below m_nCameraMaxVal,
                    // and the box must show it.
                    Assert.InRange(max, 100, C<int>(f, "m_nCameraMaxVal") - 1);
                    Assert.Equal(max, (int)C<NumericUpDown>(f, "nUpDownMax").Value);
                    Assert.Equal(Expected(f, 2000, 100), Pixel(f, "picTDIImage", 2000, 100).R);
                    C<CheckBox>(f, "checkBox1").Checked = false;
                    // Auto is turned off first so the box value is the one that sets m_nTDIMaxLut.
                    C<NumericUpDown>(f, "nUpDownMax").Value = max / 2;
                    Assert.Equal(max / 2, C<int>(f, "m_nTDIMaxLut"));
                    Assert.Equal(Expected(f, 2000, 100), Pixel(f, "picTDIImage", 2000, 100).R);
                    C<TrackBar>(f, "trackMin").Value = 100;
                    // Setting a TrackBar's Value from code does not raise Scroll, so the handler
                    // is called explicitly; the same holds for trackBar6 below.
                    Ui.Click(f, "trackMin_Scroll");
                    Assert.Equal(100, C<int>(f, "m_nTDIMinLut"));
                    Assert.Equal(Expected(f, 300, 30), Pixel(f, "picTDIImage", 300, 30).R);
                    // a minimum at or above the maximum is refused: the previous one comes back
                    C<NumericUpDown>(f, "nUpDownMin").Value = max / 2 + 1;
                    Assert.Equal(100, C<NumericUpDown>(f, "nUpDownMin").Value);
                    Assert.Equal(100, C<int>(f, "m_nTDIMinLut"));

                    // nMaxLutVal and nMinLutVal form a second range, apart from m_nTDIMaxLut and
                    // m_nTDIMinLut; the Enhance job sets nMaxLutVal with its left image checked.
                    C<TrackBar>(f, "trackBar6").Value = 3000;
                    Ui.Click(f, "trackBar6_Scroll");
                    Assert.Equal(3000, C<int>(f, "nMaxLutVal"));
                    // A NumericUpDown raises its change event when set from code, so trackBar5 and
                    // nMinLutVal follow with no extra call.
                    C<NumericUpDown>(f, "numericUpDown22").Value = 200;
                    Assert.Equal(200, C<TrackBar>(f, "trackBar5").Value);
                    Assert.Equal(200, C<int>(f, "nMinLutVal"));

                    // at sensitivity 50 samples pass 32767: the auto range reads them unsigned
                    C<NumericUpDown>(f, "numericUpDown9").Value = 50;
                    ImageTests.Capture(f, 2);
                    C<CheckBox>(f, "checkBox1").Checked = true;
                    int w = C<int>(f, "m_nImageWidth"), h = C<int>(f, "m_nImageHeight");
                    var s = new short[w * h];
                    Marshal.Copy(Slide.Ptr(f, "m_pShtImage"), s, 0, s.Length);
                    int hi = (ushort)s[0], lo = (ushort)s[0];
                    // Extremes are taken over the image without a 5-sample border on every side,
                    // read as ushort like the auto range.
                    for (int y = 5; y < h - 5; y++)
                        for (int x = 5; x < w - 5; x++)
                        {
                            hi = Math.Max(hi, (ushort)s[y * w + x]);
                            lo = Math.Min(lo, (ushort)s[y * w + x]);
                        }
                    // A maximum of 32768 or more shows samples past the signed range, which read
                    // as signed would be negative and spoil the range.
                    Assert.InRange(hi, 32768, 65535);
                    Assert.Equal(hi, (int)C<NumericUpDown>(f, "nUpDownMax").Value);
                    Assert.Equal(lo, (int)C<NumericUpDown>(f, "nUpDownMin").Value);
                });
        }

        [Fact]
        public void EightBitSamplesAboveTheRangeShowWhite()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    C<ComboBox>(f, "comboBox5").SelectedIndex = 0;   // 8 bits
                    ImageTests.Capture(f, 1);
                    // With a maximum of 5, nearly every 8-bit sample lies above the range.
                    C<NumericUpDown>(f, "nUpDownMax").Value = 5;
                    Assert.Equal(255, Pixel(f, "picTDIImage", 2000, 50).R);
                });
        }

        [Fact]
        public void EnhanceWindowSetsTheRightImageRangeAutoAndReset()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    ImageTests.Capture(f, 2);
                    var enh = C<Enhance>(f, "m_formEnhance");
                    Assert.False(enh.IsLeftImageChecked());
                    // With the left image unchecked, the Enhance maximum writes m_nTDIMaxLut, the
                    // range of picTDIImage.
                    Ui.Get<NumericUpDown>(enh, "nUpDownMax").Value = 8000;
                    Assert.Equal(8000, C<int>(f, "m_nTDIMaxLut"));
                    Assert.Equal(Expected(f, 2000, 100), Pixel(f, "picTDIImage", 2000, 100).R);
                    Ui.Get<CheckBox>(enh, "checkAuto").Checked = true;
                    int max = C<int>(f, "m_nTDIMaxLut");
                    Assert.NotEqual(8000, max);
                    Assert.Equal(max, (int)Ui.Get<NumericUpDown>(enh, "nUpDownMax").Value);
                    // Reset must turn auto off and widen the maximum to m_nCameraMaxVal.
                    Ui.Click(enh, "btnEnhanceReset_Click");
                    Assert.False(enh.IsAutoEnhanceChecked());
                    Assert.Equal(C<int>(f, "m_nCameraMaxVal"), C<int>(f, "m_nTDIMaxLut"));
                    enh.SetCheckLeft(true);
                    Ui.Get<NumericUpDown>(enh, "nUpDownMax").Value = 5000;
                    Assert.Equal(5000, C<int>(f, "nMaxLutVal"));
                });
        }

        [Fact]
        public void ZoomShowsTheRoiWithItsFrameThenFlipsAndClears()
        {
            using (var app = new App())
            {
                // Lime is the colour the check below then finds on the ROI frame drawn over the
                // image.
                app.Answer(Color.Lime);
                app.Do(f =>
                {
                    ImageTests.Capture(f, 2);
                    C<NumericUpDown>(f, "nUpDownZoom").Value = 3;
                    Ui.Click(f, "btnZoomLine_Click");
                    C<CheckBox>(f, "chkZoom").Checked = true;
                    var zoom = C<PictureBox>(f, "pictureBox1");
                    Assert.NotNull(zoom.Image);
                    Assert.Equal("TDI Zoomed Image", C<Label>(f, "label2").Text);
                    var pic = C<PictureBox>(f, "picTDIImage");
                    // DrawToBitmap renders what is painted on the control, not only its Image, so
                    // the frame can be seen in this shot.
                    using (var shot = new Bitmap(pic.Width, pic.Height))
                    {
                        pic.DrawToBitmap(shot, new Rectangle(0, 0, pic.Width, pic.Height));
                        // The pixel tested lies on the frame's left edge, 20 rows below m_nRoiY.
                        Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(C<int>(f, "m_nRoiX"), C<int>(f, "m_nRoiY") + 20).ToArgb());
                    }
                    var bmp = (Bitmap)zoom.Image;
                    // bmp keeps the image from before the flip, so its top row can be compared
                    // with the bottom row of the flipped one.
                    Color top = bmp.GetPixel(5, 0);
                    Ui.Click(f, "button68_Click");
                    Assert.Equal(top, ((Bitmap)zoom.Image).GetPixel(5, bmp.Height - 1));
                    // Clearing must empty the zoom picture and disable the flip button.
                    Ui.Click(f, "button64_Click");
                    Assert.Null(zoom.Image);
                    Assert.False(C<Button>(f, "button68").Enabled);
                });
            }
        }

        [Fact]
        public void ZoomAreasListFiveRoisAndTheSelectedOneIsShown()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    var setting = C<CheckBox>(f, "chkZoomSetting");
                    // Enabled is forced so that the refusal comes from the program itself rather
                    // than from a disabled box.
                    setting.Enabled = true;
                    setting.Checked = true;   // no image yet: refused
                    Assert.False(setting.Checked);
                    ImageTests.Capture(f, 2);
                    Ui.Reveal(setting);
                    setting.Checked = true;
                    var grid = C<DataGridView>(f, "dataGridZoomArea");
                    Assert.True(Ui.Shown(grid));
                    Assert.Equal(5, grid.Rows.Count);
                    Assert.NotNull(C<PictureBox>(f, "pictureBox1").Image);
                    // Selecting a row must move m_nRoiY to that row's ColumnY.
                    grid.Rows[1].Selected = true;
                    Assert.Equal(Convert.ToInt32(grid.Rows[1].Cells["ColumnY"].Value), C<int>(f, "m_nRoiY"));
                    grid.Rows[1].Cells["ColumnX"].Value = "7";
                    // The default button must overwrite the edited ColumnX cell.
                    Ui.Click(f, "btnZoomDefault_Click");
                    Assert.NotEqual("7", grid.Rows[1].Cells["ColumnX"].Value);
                    // Unchecking must hide the grid and empty the zoom picture.
                    setting.Checked = false;
                    Assert.False(Ui.Shown(grid));
                    Assert.Null(C<PictureBox>(f, "pictureBox1").Image);
                });
        }
    }
}

/*
 * Checks the main form's captured TDI image. This covers capture from stage-less repeats,
 * flipping, size mode, clearing, saving to TIFF and two raw formats, loading back, and the display
 * scaling of loaded grey and colour images. Each test runs the form inside an App. File dialogs
 * take the FileAnswer values queued by app.Answer, in the order they open, and shown messages
 * collect in app.Messages. Slide writes test files and reads samples from the form's image buffer.
 * C shortens reading a form field by name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TDIDemo.Tests
{
    /// <summary>J21-J24: the captured image, its clear/flip/size, save and load (round trip), and the slips of issue 9.</summary>
    public class ImageTests
    {
        /// <summary>
        /// Shorthand for Ui.Get on the main form, used both for controls and for plain int or bool
        /// fields.
        /// </summary>
        static T C<T>(Form1 f, string name) { return Ui.Get<T>(f, name); }

        /// <summary>
        /// Sets the repeat count and a 1 in numericUpDown13, then runs the capture handler. Callers
        /// read the result right after the click, so they rely on the capture finishing within it.
        /// </summary>
        internal static void Capture(Form1 f, int repeat)
        {
            C<NumericUpDown>(f, "numericUpDown10").Value = repeat;
            C<NumericUpDown>(f, "numericUpDown13").Value = 1;
            Ui.Click(f, "button40_Click");
        }

        [Fact]
        public void TdiImageWithoutStageStacksTheRepeatedFrames()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    // Turns SetCheckLeft off on the enhance dialog and sets its minimum to 5000,
                    // so samples below 5000 are expected to draw black; the column-0 check relies
                    // on this.
                    C<Enhance>(f, "m_formEnhance").SetCheckLeft(false);
                    Ui.Get<NumericUpDown>(C<Enhance>(f, "m_formEnhance"), "nUpDownMin").Value = 5000;
                    Capture(f, 3);
                    var bmp = (Bitmap)C<PictureBox>(f, "picTDIImage").Image;
                    // Three repeats of a cxImage by cyImage frame stack downwards. For example,
                    // 400 by 200 frames give a 400 by 600 bitmap, and the image kind becomes 2.
                    Assert.Equal(new Size(C<int>(f, "cxImage"), 3 * C<int>(f, "cyImage")), bmp.Size);
                    Assert.Equal(2, C<int>(f, "m_nImageKind"));
                    // Two pixels far apart must differ, so the image is not flat.
                    Assert.NotEqual(bmp.GetPixel(10, 10), bmp.GetPixel(2000, 300));
                    Assert.True(C<Button>(f, "btnImgSave").Enabled);
                    // issue 28.6: column 0 (vignetted) lies below the minimum and is drawn black
                    Assert.InRange(Slide.Short(f, "m_pShtImage", 0), 1, 4999);
                    Assert.Equal(0, bmp.GetPixel(0, 0).R);
                    // and a sample past 32767 (stored as a negative short) is drawn bright
                    C<NumericUpDown>(f, "numericUpDown8").Value = 25;
                    Capture(f, 1);
                    int w = C<int>(f, "cxImage"), x = 0;
                    for (int i = 0; i < w; i++)
                        if ((ushort)Slide.Short(f, "m_pShtImage", 112 * w + i) > (ushort)Slide.Short(f, "m_pShtImage", 112 * w + x))
                            x = i;
                    // The brightest sample must lie in 32768..65535 when read unsigned and must
                    // draw with red of at least 128, so the display also treats it as unsigned.
                    Assert.InRange((ushort)Slide.Short(f, "m_pShtImage", 112 * w + x), 32768, 65535);
                    Assert.InRange(((Bitmap)C<PictureBox>(f, "picTDIImage").Image).GetPixel(x, 112).R, 128, 255);
                });
        }

        [Fact]
        public void ImageIsFlippedResizedAndCleared()
        {
            using (var app = new App())
                app.Do(f =>
                {
                    Capture(f, 2);
                    var pic = C<PictureBox>(f, "picTDIImage");
                    var bmp = (Bitmap)pic.Image;
                    // Keeps the pixels of column 100 on the first and last rows; after the flip
                    // they must have swapped rows.
                    Color top = bmp.GetPixel(100, 0), bottom = bmp.GetPixel(100, bmp.Height - 1);
                    Ui.Click(f, "btnImgFlip_Click");
                    Assert.Equal(bottom, ((Bitmap)pic.Image).GetPixel(100, 0));
                    Assert.Equal(top, ((Bitmap)pic.Image).GetPixel(100, bmp.Height - 1));
                    // Choosing index 1 of the kind combo switches the picture box to StretchImage.
                    C<ComboBox>(f, "cmbImgKind").SelectedIndex = 1;
                    Assert.Equal(PictureBoxSizeMode.StretchImage, pic.SizeMode);
                    // After the clear there is no image, so the save shows exactly one message and
                    // Messages holds only that entry.
                    Ui.Click(f, "btnImgClear_Click");
                    Assert.Null(pic.Image);
                    Ui.Click(f, "btnImgSave_Click");
                    Assert.Equal(new[] { "Image is not exist." }, app.Messages);
                });
        }

        [Fact]
        public void SavedTiffNdpiAndVmuLoadBackWithTheSameSamples()
        {
            // Five dialog answers, taken in order: three saves passing 1, 2 and 3 with the TIFF,
            // NDPI and VMU paths, then a load of the VMU and a load of the NDPI.
            string tif = App.Temp("tdi.tif"), ndpi = App.Temp("tdi.ndpi"), vmu = App.Temp("tdi.vmu");
            using (var app = new App())
            {
                app.Answer(new FileAnswer(tif, 1), new FileAnswer(ndpi, 2), new FileAnswer(vmu, 3), new FileAnswer(vmu), new FileAnswer(ndpi));
                app.Do(f =>
                {
                    Capture(f, 2);
                    int w = C<int>(f, "m_nImageWidth"), h = C<int>(f, "m_nImageHeight");
                    // Keeps sample 5 and the sample seven before the end, which must come back
                    // unchanged after the reload.
                    short[] before = { Slide.Short(f, "m_pShtImage", 5), Slide.Short(f, "m_pShtImage", (long)w * h - 7) };
                    Ui.Click(f, "btnImgSave_Click");
                    Ui.Click(f, "btnImgSave_Click");
                    Ui.Click(f, "btnImgSave_Click");
                    // The TIFF must start with "II*". The NDPI holds Slide.Header plus 3 bytes per
                    // pixel and the VMU Slide.Header plus 2; for example, a 100 by 10 image gives
                    // Slide.Header + 3000 and Slide.Header + 2000 bytes.
                    Assert.Equal("II*", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(tif), 0, 3));
                    Assert.Equal(Slide.Header + (long)w * h * 3, new FileInfo(ndpi).Length);
                    Assert.Equal(Slide.Header + (long)w * h * 2, new FileInfo(vmu).Length);

                    Ui.Click(f, "btnImgClear_Click");
                    Ui.Click(f, "btnImgLoad_Click");
                    // Loading the VMU restores kind 2, the size and the samples; the second load,
                    // of the NDPI, gives kind 3.
                    Assert.Equal(2, C<int>(f, "m_nImageKind"));
                    Assert.Equal(new[] { w, h }, new[] { C<int>(f, "m_nImageWidth"), C<int>(f, "m_nImageHeight") });
                    Assert.Equal(before, new[] { Slide.Short(f, "m_pShtImage", 5), Slide.Short(f, "m_pShtImage", (long)w * h - 7) });
                    Assert.NotNull(C<PictureBox>(f, "picTDIImage").Image);

                    Ui.Click(f, "btnImgLoad_Click");
                    Assert.Equal(3, C<int>(f, "m_nImageKind"));
                    Assert.NotNull(C<PictureBox>(f, "picTDIImage").Image);
                    // No message at all means all three saves and both loads went through.
                    Assert.Empty(app.Messages);
                });
            }
        }

        [Fact]
        public void EightBitColourVmuReloadsAsColour()
        {
            // issue 9.3
            var rows = new byte[64 * 16 * 3];
            // Gives every pixel the bytes 200, 100 and 0, so its channels differ.
            for (int i = 0; i < rows.Length; i += 3)
            {
                rows[i] = 200;
                rows[i + 1] = 100;
            }
            // Writes the bytes as a 64 by 16 VMU file with format value 1, which the loader must
            // read as colour, kind 3.
            string vmu = Slide.Vmu("colour8.vmu", 1, 64, 16, rows);
            using (var app = new App())
            {
                app.Answer(new FileAnswer(vmu));
                app.Do(f =>
                {
                    Ui.Click(f, "btnImgLoad_Click");
                    Assert.Equal(3, C<int>(f, "m_nImageKind"));
                    Color c = ((Bitmap)C<PictureBox>(f, "picTDIImage").Image).GetPixel(2, 1);
                    // Red and blue must differ, so the channels were kept apart and not merged
                    // into grey.
                    Assert.NotEqual(c.R, c.B);
                    // Changing the maximum redraws the loaded picture straight away, without
                    // another load.
                    C<NumericUpDown>(f, "nUpDownMax").Value = 150;
                    c = ((Bitmap)C<PictureBox>(f, "picTDIImage").Image).GetPixel(2, 1);
                    Assert.Equal(255, c.R);   // 200 is above the range
                });
            }
        }

        [Fact]
        public void UpperCaseVmuLoads()
        {
            // issue 25.13
            string vmu = Slide.Vmu("upper.VMU", 17, 64, 16, new byte[64 * 16]);
            // An all-zero 64 by 16 file with format value 17 and an upper-case extension must
            // still be recognised and load as kind 4.
            using (var app = new App())
            {
                app.Answer(new FileAnswer(vmu));
                app.Do(f =>
                {
                    Ui.Click(f, "btnImgLoad_Click");
                    Assert.Equal(4, C<int>(f, "m_nImageKind"));
                });
            }
        }

        [Fact]
        public void SixteenBitGreyNdpiSpansTheFullByteRange()
        {
            // issue 9.4: the minimum (1000 here) is subtracted before the scaling to 0..255; the
            // range is measured inside a 5-pixel margin, so column 58 (1920) is the maximum;
            // issue 25.20: the columns past it are held at 255
            string vmu = Slide.Vmu("grey16.vmu", 18, 64, 16, Slide.Bytes((x, y) => 1000 + x * 1000 / 63, 64, 16));
            // Sample x is 1000 + x * 1000 / 63 with integer division, so column 0 holds 1000,
            // column 29 holds 1460, column 58 holds 1920 and column 63 holds 2000. Saving as NDPI
            // writes the 8-bit display, 3 bytes per pixel.
            string ndpi = App.Temp("grey16.ndpi");
            using (var app = new App())
            {
                app.Answer(new FileAnswer(vmu), new FileAnswer(ndpi, 2));
                app.Do(f =>
                {
                    Ui.Click(f, "btnImgLoad_Click");
                    Assert.Equal(2, C<int>(f, "m_nImageKind"));
                    Ui.Click(f, "btnImgSave_Click");
                    byte[] b = File.ReadAllBytes(ndpi);
                    // With the minimum of 1000 taken off first, column 0 gives 0 and column 29
                    // gives about (1460 - 1000) * 255 / 920 = 127, inside 120..135.
                    Assert.Equal(0, b[Slide.Header]);
                    Assert.InRange(b[Slide.Header + 58 * 3], 254, 255);
                    Assert.InRange(b[Slide.Header + 29 * 3], 120, 135);
                    Assert.Equal(255, b[Slide.Header + 63 * 3]);
                });
            }
        }
    }
}

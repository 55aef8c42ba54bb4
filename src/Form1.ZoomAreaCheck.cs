/*
 * Validates the user's zoom areas against the image as it sits inside the picture box, and loads
 * the default areas when any row does not fit. Also applies scan speed choices to the camera. If a
 * change fails, the combo box is set back to the speed the camera actually reports. A successful
 * change is followed by refreshing the internal line rate and then the exposure range.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class Form1 : Form
    {
        private void CheckDemoZoomSetting()
        {
            // With no rows there is nothing to check, so the default areas are not loaded.
            if (dataGridZoomArea.RowCount != 0)
            {
                bool flagOK = true;
                // The first failing row stops the loop, and a single bad row replaces the whole
                // area set with defaults.
                for (int i = 0; i < dataGridZoomArea.RowCount; ++i)
                {
                    // Convert.ToInt32 turns a null cell value into 0, so an empty cell counts as a
                    // coordinate or size of zero.
                    int x = Convert.ToInt32(dataGridZoomArea.Rows[i].Cells["ColumnX"].Value);
                    int y = Convert.ToInt32(dataGridZoomArea.Rows[i].Cells["ColumnY"].Value);
                    int w = Convert.ToInt32(dataGridZoomArea.Rows[i].Cells["ColumnWidth"].Value);
                    int h = Convert.ToInt32(dataGridZoomArea.Rows[i].Cells["ColumnHeight"].Value);
                    double pictureWidth, pictureHeight;
                    GetPictureSize(picTDIImage, out pictureWidth, out pictureHeight);
                    // This is the offset of the image's top-left corner inside
                    // the centered picture box: an 800x600 box showing a 600x400 image gives (100,
                    // 100), so areas must lie within x 100..700 and y 100..500.
                    double offsetX = picTDIImage.Width / 2.0 - pictureWidth / 2.0;
                    double offsetY = picTDIImage.Height / 2.0 - pictureHeight / 2.0;
                    // An area must be no larger than the image and lie wholly inside its
                    // rectangle. With offset (100,100) and a 600x400 image, x=650 and w=100 fail
                    // because 750 > 700.
                    if (w > pictureWidth)
                    {
                        flagOK = false;
                        break;
                    }
                    else if (h > pictureHeight)
                    {
                        flagOK = false;
                        break;
                    }
                    else if (x < offsetX)
                    {
                        flagOK = false;
                        break;
                    }
                    else if ((x + w) > (offsetX + pictureWidth))
                    {
                        flagOK = false;
                        break;
                    }
                    else if (y < offsetY)
                    {
                        flagOK = false;
                        break;
                    }
                    else if ((y + h) > (offsetY + pictureHeight))
                    {
                        flagOK = false;
                        break;
                    }
                }
                if (!flagOK)
                {
                    GetZoomDefaultAreaInfo();
                }
            }
        }
        //Select the scan speed.
		private unsafe void cmbScanSpeed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (!SetScanSpeed(ScanSpeed[cmbScanSpeed.SelectedIndex]))
            { 
                MessageBox.Show("Failed to change the scan speed.");

                double readout = 0;
                // After a failure, the camera's reported readout speed decides what the combo box
                // shows.
                dcam_getpropertyvalue(hDCAM, DCAM_IDPROP_READOUTSPEED, &readout);//Resume the scan speed.
                for (int i = 0; i < ScanSpeed.Length; i++)
                {
                    // Assigning a different SelectedIndex raises this handler again, which
                    // reapplies that same speed. If no entry matches, the combo keeps the rejected
                    // choice.
                    if (ScanSpeed[i] == (int)readout)
                    {
                        cmbScanSpeed.SelectedIndex = i;
                        break;
                    }
                }

				return;
            }

            // Line rate and exposure limits depend on the readout speed, so they are refreshed
            // only once the new speed is accepted.
            CheckInternalLineRate();
            GetExposureRange();
		}

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

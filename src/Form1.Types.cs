/*
 * Declares, as one part of the partial Form1 class, private enums for image kind, pixel format,
 * ROI placement and resizing, and slide format, plus delegate signatures; it holds no state or
 * logic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
	
namespace TDIDemo
{
    public delegate void StatusChangedEventHandler(object sender, EventArgs e);
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
    {
		private enum IMAGE_KIND
		{
			Bit16Color = 1,
			Bit16Gray = 2,
			Bit8Color = 3,
			Bit8Gray = 4
		}

		/// <summary>
		/// Color formats use 1 to 3 and gray formats 17 and 18, so the numbering has gaps.
		/// </summary>
		private enum PIXELFORMAT
		{
			RGB24  = 1,
			BGR24 = 2,
			RGB36_48 = 3,
			GRAY8 = 17,
			GRAY12_16 = 18
		}

		private delegate void CompleteLiveThreadDelegate();
		private delegate void CompleteRollingLiveThreadDelegate();
		private delegate void HistogramDelegate();
        private delegate void SetImageDataCallBack(Bitmap img);

        /// <summary>
        /// Center is 0, so an unset field of this enum reads as Center.
        /// </summary>
        private enum ROI_POSITION
        {
            Center = 0,
            TopLeft = 1,
            BottomLeft = 2,
            TopRight = 3,
            BottomRight = 4
        }

        /// <summary>
        /// The eight values run clockwise from TopLeft (1) to Left (8).
        /// </summary>
        private enum CHANGE_ROI_SIZE
        {
            TopLeft = 1,
            Top = 2,
            TopRight = 3,
            Right = 4,
            BottomRight = 5,
            Bottom = 6,
            BottomLeft = 7,
            Left = 8
        }

        /// <summary>
        /// Values fall in groups: 1, then 17, then 33 to 35.
        /// </summary>
        private enum SLIDEFORMAT
        {
            VMS = 1,
            NDPi = 17,
            VMU_NGR = 33,
            VMU_BMP = 34,
            VMU_TIF = 35
        }

        private delegate void SetDemoTimeDelegate(string sText);
	}
}

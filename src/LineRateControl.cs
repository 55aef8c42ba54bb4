/*
 * Turns sensor size, lens magnification, vertical line count and either line rate or scan speed,
 * all typed into text boxes, into sample field size, line size, scan speed or camera line rate.
 * The calculations share state only through the text boxes, so one result feeds the next.
 * CalcLineRate reads textVSize rather than recomputing it, so after changing lenses or sensor
 * size, V Size must be recalculated first. Lens values are loaded from application settings on
 * Load and written back only when a caller invokes SaveParam.
 */
using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class LineRateControl : UserControl
    {
        public LineRateControl()
        {
            InitializeComponent();
        }

        private void LineRateControl_Load(object sender, EventArgs e)
        {
            LoadParam();
        }

        /// <summary>
        /// Only the two lens fields are restored; sensor size, vertical lines and scan speed keep
        /// their designer defaults until the Set methods are called.
        /// </summary>
        void LoadParam()
        {
            textObjLens.Text = Properties.Settings.Default.sObjectiveLens;
            textTubeLens.Text = Properties.Settings.Default.sTubeLens;
        }

        public void SaveParam()
        {
           Properties.Settings.Default.sObjectiveLens = textObjLens.Text;
           Properties.Settings.Default.sTubeLens = textTubeLens.Text;
           // Without Save the assigned values would last only for this run.
           Properties.Settings.Default.Save();
        }

        public void SetSensorSize(double dX, double dY)
        {
            textSensorSizeX.Text = dX.ToString();
            textSensorSizeY.Text = dY.ToString();
        }
        public void SetVLines(int nLines)
        {
            textVLines.Text = nLines.ToString();
        }
        public void SetScanSpeed(double dSpeed)
        {
            textScanSpeed.Text = dSpeed.ToString();
        }

        private void btnVSize_Click(object sender, EventArgs e)
        {
            CalcFieldSizeY();
        }

        private void btnScanSpeed_Click(object sender, EventArgs e)
        {
            CalcScanSpeed();
        }

        private void btnLineRate_Click(object sender, EventArgs e)
        {
            CalcLineRate();
            // Re-parses the text CalcLineRate just wrote, so subscribers get the truncated integer
            // shown. If any parse in CalcLineRate throws, no event is raised.
            OnLineRate(e, int.Parse(textLineRate.Text));
        }

        public event SetIntValueEventHandler lineRateEvent = null;
        protected void OnLineRate(EventArgs e, int nLineRate)
        {
            // With no subscribers the invocation is skipped.
            if (lineRateEvent != null)
            {
                lineRateEvent(this, e, nLineRate);
            }
        }

        public void CalcFieldSizeY()
        {
            double dCameraSensorSizeY = double.Parse(textSensorSizeY.Text) * 1000;    // convert mm to um

            double dObjectiveLens = double.Parse(textObjLens.Text);
            double dTubeLens = double.Parse(textTubeLens.Text);

            // With the defaults, 1536 um / (20 × 1.75) ≈ 43.886 um, and 43.886 / 128 ≈ 0.3429
            // um/line.
            double dSampleFieldSizeY = dCameraSensorSizeY / (dObjectiveLens * dTubeLens);
            textVSize.Text = dSampleFieldSizeY.ToString();

            int nVerticalLines = int.Parse(textVLines.Text);
            double dLineSize = dSampleFieldSizeY / nVerticalLines;  // um/line
            textLineSize.Text = dLineSize.ToString();
        }
        public void CalcScanSpeed()
        {
            double dCameraSensorSizeY = double.Parse(textSensorSizeY.Text) * 1000;    // convert mm to um

            double dObjectiveLens = double.Parse(textObjLens.Text);
            double dTubeLens = double.Parse(textTubeLens.Text);

            double dTotalMag = dObjectiveLens * dTubeLens;
            double dSampleFieldSizeY = dCameraSensorSizeY / dTotalMag;

            int nVerticalLines = int.Parse(textVLines.Text);
            double dLineSize = dSampleFieldSizeY / nVerticalLines;  // um/line

            int nLineRate = int.Parse(textLineRate.Text);  //lines/sec
            double dScannedLength = nLineRate * dLineSize;  // um
            // With the defaults, 50000 lines/s × 0.3429 um ≈ 17143 um, shown as about 17.14 mm/s.
            double scanSpeed = dScannedLength / 1000; // first convert to mm, second divided by 1s

            textScanSpeed.Text = scanSpeed.ToString();
        }
        public void CalcLineRate()
        {
            double dCameraSensorSizeX = double.Parse(textSensorSizeX.Text) * 1000;  // convert mm to um
            double dCameraSensorSizeY = double.Parse(textSensorSizeY.Text) * 1000;    // convert mm to um

            double dObjectiveLens = double.Parse(textObjLens.Text);
            double dTubeLens = double.Parse(textTubeLens.Text);

            double dVSize = double.Parse(textVSize.Text);

            int nVerticalLines = int.Parse(textVLines.Text);
            double dScanSpeed = double.Parse(textScanSpeed.Text) *1000;// mm/s ->um/s

            double dLineSize = dVSize / nVerticalLines;  // um/line

            // Equals scan speed divided by line size. With the defaults, 17000 / (48 / 128) =
            // 45333.3 lines/s.
            double dTime = 1 / (dLineSize / dScanSpeed);

            // The cast truncates toward zero, giving 45333, not 45334.
            int nLineRate = (int) dTime;  //lines/sec

            textLineRate.Text = nLineRate.ToString()                                                ;
        }
    }
}

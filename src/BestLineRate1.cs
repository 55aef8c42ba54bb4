/*
 * Gathers the evaluation range and the repeat, skip-frame and step counts when Start is clicked,
 * and raises bestRate1_StartRate with them as four integers for the host to act on. ChangeEnable
 * lets the host turn the Start button on or off.
 */
using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class BestLineRate1 : UserControl
    {
        public BestLineRate1()
        {
            InitializeComponent();
        }

        public void ChangeEnable(bool bEnable)
        { this.btnStartRate.Enabled = bEnable; }

        private void btnStartRate_Click(object sender, EventArgs e)
        {
            // The three range radio buttons sit in one panel, so at most one is checked. Quarter
            // is sent whenever neither Half nor Third is checked. Repeat is limited to 1–10000,
            // skip to 0–1000, and step to at least 1.
            if(radioHalf.Checked)
                OnStartRate(e, (int)BEST_LINE_RATE_RANGE.Half, (int)nUpDownRateRep.Value, (int)nUpDownRateSkip.Value, (int)nUpDownRateStep.Value);
            else  if(radioThird.Checked)
                OnStartRate(e, (int)BEST_LINE_RATE_RANGE.Third, (int)nUpDownRateRep.Value, (int)nUpDownRateSkip.Value, (int)nUpDownRateStep.Value);
            else 
                OnStartRate(e, (int)BEST_LINE_RATE_RANGE.Quarter, (int)nUpDownRateRep.Value, (int)nUpDownRateSkip.Value, (int)nUpDownRateStep.Value);
        }

        public event SetInt4ValueEventHandler bestRate1_StartRate;

        /// <summary>
        /// Subscribers get the values in this order: range, repeat, skip, step. If no handler is
        /// attached, the click does nothing.
        /// </summary>
        private void OnStartRate(System.EventArgs e, int nRange,int nRepeat, int nSkip, int nStep)
        {
            if (bestRate1_StartRate != null)
            {
                // if somebody has registered for the event, invoke it.
                bestRate1_StartRate(this, e, nRange, nRepeat, nSkip, nStep);
            }
        }
    }
}

/*
 * Reads a plus/minus choice, an evaluation range and the repeat and skip-frame counts when Acquire
 * Image is clicked, and raises bestRate2_ImgRate with those four integers for the host to act on.
 * Unlike BestLineRate1, it has no step setting and no way to disable its button.
 */
using System;
using System.Windows.Forms;

namespace TDIDemo
{
    public partial class BestLineRate2 : UserControl
    {
        public BestLineRate2()
        {
            InitializeComponent();
        }

        private void btnImgRate_Click(object sender, EventArgs e)
        {
            int nPlusMinus;
            // Plus is checked by default. Minus is sent whenever Plus is not checked.
            if (radioRatePlus.Checked)
                nPlusMinus = (int)BEST_LINE_RATE_PLUS_MINUS.Plus;
            else
                nPlusMinus = (int)BEST_LINE_RATE_PLUS_MINUS.Minus;

            int nRange;
            // Uses the same mapping as BestLineRate1: Half first, then Third, and Quarter
            // otherwise.
            if (radioHalf.Checked)
                nRange = (int)BEST_LINE_RATE_RANGE.Half;
            else if (radioThird.Checked)
                nRange = (int)BEST_LINE_RATE_RANGE.Third;
            else
                nRange = (int)BEST_LINE_RATE_RANGE.Quarter;

            OnImgRate(e, nPlusMinus, nRange, (int)nUpDownRateRep.Value, (int)nUpDownRateSkip.Value);
        }

        public event SetInt4ValueEventHandler bestRate2_ImgRate;

        /// <summary>
        /// Subscribers get plus/minus first, then range, repeat and skip. Nothing happens when no
        /// handler is attached.
        /// </summary>
        private void OnImgRate(System.EventArgs e, int nPlusMinus, int nRange, int nRepeat, int nSkip)
        {
            if (bestRate2_ImgRate != null)
            {
                // if somebody has registered for the event, invoke it.
                bestRate2_ImgRate(this, e, nPlusMinus, nRange, nRepeat, nSkip);
            }
        }
    }
}

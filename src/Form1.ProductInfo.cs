using System;
using System.Windows.Forms;

namespace TDIDemo
{
    /// <summary>
    /// What StageInit needs to know about the instrument: its lane type picks the stage presets.
    /// </summary>
    public class ProductInfo
    {
        public int LaneType;
    }

    public partial class Form1 : Form
    {
        /// <summary>
        /// StageInit calls this before the controller is opened, so the lane type comes from the
        /// settings (nLaneType; its default 3 is an unlisted type, which keeps the base presets).
        /// </summary>
        private ProductInfo GetProductInfo()
        {
            ProductInfo info = new ProductInfo();
            info.LaneType = Properties.Settings.Default.nLaneType;
            return info;
        }
    }
}

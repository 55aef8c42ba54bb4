namespace TDIDemo
{
    using System.Drawing;

    /// <summary>
    /// Time window (scan, load and save times): Form2's large-label window, titled for times and
    /// placed above it. Its height fits one line; callers set Height to 90 for two lines.
    /// </summary>
    public class Form3 : Form2
    {
        public Form3()
        {
            this.ClientSize = new Size(324, 46);
            this.Location = new Point(1250, 860);
            this.Text = "TDI Time Informations";
            this.SetInfo("Scan Time = ");
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace QuariVex.MyMath
{
    /// <summary>
    /// Progress dialog of a long computation. The caller shows it, renews the bar and reads
    /// Visible: closing the dialog hides it, which the caller takes as cancel.
    /// </summary>
    public class ProgressDialog01 : Form
    {
        private ProgressBar progressBar1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="maximum">value of the bar at the end</param>
        /// <param name="title">title of the dialog</param>
        public ProgressDialog01(int maximum, string title)
        {
            this.progressBar1 = new ProgressBar();
            this.progressBar1.Location = new Point(12, 12);
            this.progressBar1.Size = new Size(300, 23);
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = System.Math.Max(maximum, 1);
            this.ClientSize = new Size(324, 47);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
        }

        /// <summary>
        /// Moves the bar to a value (kept within the bar's range)
        /// </summary>
        public void RenewProgressBar(int value)
        {
            this.progressBar1.Value = System.Math.Min(System.Math.Max(value, 0), this.progressBar1.Maximum);
            this.progressBar1.Update();
        }
    }
}

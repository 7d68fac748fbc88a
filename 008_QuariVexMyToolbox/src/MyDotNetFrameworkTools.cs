using System.Windows.Forms;

namespace QuariVex.MyToolbox
{
    /// <summary>
    /// Windows Forms helpers used by the windows of ProAna3D
    /// </summary>
    public static class MyDotNetFrameworkTools
    {
        /// <summary>
        /// Selects the whole text of a NumericUpDown (the sender of its Enter event), so that typing replaces it
        /// </summary>
        public static void SelectNumericUpDownValue(object sender)
        {
            NumericUpDown numericUpDown = sender as NumericUpDown;
            if (numericUpDown != null)
            {
                numericUpDown.Select(0, numericUpDown.Text.Length);
            }
        }
    }
}

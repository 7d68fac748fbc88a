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

        /// <summary>
        /// Gives the items of a shown menu the Enabled states of the menu it was copied from, level
        /// by level. Mono shows an MDI child's menu as the main window's merged copy, which is the
        /// sender of the Popup handlers that set the states of the child's own items.
        /// </summary>
        public static void CopyMenuEnabled(Menu source, Menu shown)
        {
            for (int i = 0; i < source.MenuItems.Count; i++)
            {
                shown.MenuItems[i].Enabled = source.MenuItems[i].Enabled;
                CopyMenuEnabled(source.MenuItems[i], shown.MenuItems[i]);
            }
        }
    }
}

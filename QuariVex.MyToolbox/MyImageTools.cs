using System;
using System.Drawing;

namespace QuariVex.MyToolbox
{
    /// <summary>
    /// Image helpers used by the windows of ProAna3D
    /// </summary>
    public static class MyImageTools
    {
        /// <summary>
        /// Cuts away the rows and columns at the edges that hold only the background colour,
        /// leaving the given margins (in pixels) around what is drawn
        /// </summary>
        public static Bitmap TrimEdgeBlankRegion(Bitmap bitmap, Color background,
            int marginLeft, int marginRight, int marginTop, int marginBottom)
        {
            int left = bitmap.Width, right = -1, top = bitmap.Height, bottom = -1;
            int argb = background.ToArgb();
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y).ToArgb() != argb)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            if (right < 0)
            {
                return bitmap;
            }
            left = Math.Max(0, left - marginLeft);
            top = Math.Max(0, top - marginTop);
            right = Math.Min(bitmap.Width - 1, right + marginRight);
            bottom = Math.Min(bitmap.Height - 1, bottom + marginBottom);
            return bitmap.Clone(Rectangle.FromLTRB(left, top, right + 1, bottom + 1), bitmap.PixelFormat);
        }
    }
}

/*
 * Tells whether surface data is a point, a line or an area, or None.
 */
using System.Windows.Forms;

namespace QuariVex.MyMath
{
    public enum SurfDataDimension
    { None = -1, Point = 1, Line = 2, Area = 3 }
}

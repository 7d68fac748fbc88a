/*
 * Selects the direction of line-by-line polynomial surface regression: X, Y or both.
 */
namespace QuariVex.MyMath
{
    public enum RegressionPolynomialSurfaceLineByLineDirection
    { X = 1, Y = 2, XY = 3 }
}

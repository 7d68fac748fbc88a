
/*
 * Chooses the axis, X or Y, along which interpolation runs.
 */
namespace QuariVex.MyMath
{
    public enum InterpolateDirection
    {
        X, Y
    }
}

/*
 * Mutable double-precision 2D point; as a struct, assignments copy it.
 */
namespace QuariVex.MyMath
{
    public struct DPoint
    {
        public double x;
        public double y;
        public DPoint(double _x, double _y)
        {
            x = _x;
            y = _y;
        }
    }
}

/*
 * Classifies three-dimensional quadrics; NotDetermined is zero, and the non-central and unnamed
 * kinds are negative.
 */
using QuariVex.MyMath;

namespace QuariVex.MyMath
{
    public enum Quadratic3DType
    {
        NoNameQuadrics = -2, NonCentralQuadrics = -1, NotDetermined = 0,
        EllipticQuadrics = 1, CircularQuadrics = 2,
        HyperbolicQuadrics = 3
    };
}

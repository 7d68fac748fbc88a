/*
 * Options for treating invalid data under a height threshold.
 */
namespace QuariVex.MyMath
{
    public enum HeightThresholdInvalidDataTreatment
    {
        Invalidate,
        HeightThresholdValue,
        HeightThresholdValueIfNeiboring4PointIsOK
    }
}

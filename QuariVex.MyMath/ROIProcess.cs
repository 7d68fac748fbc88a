/*
 * Chooses how a region of interest is handled: Fit, Mask or Ignore.
 */
namespace QuariVex.MyMath
{
    public enum ROIProcess
    {
        Fit,
        Mask,
        Ignore
    }
}

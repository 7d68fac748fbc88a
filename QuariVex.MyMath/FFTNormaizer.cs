/*
 * Chooses the FFT normalization: None or OneDividedBySqrtDataNum.
 */
namespace QuariVex.MyMath
{
    public enum FFTNormaizer
    { None, OneDividedBySqrtDataNum }
}

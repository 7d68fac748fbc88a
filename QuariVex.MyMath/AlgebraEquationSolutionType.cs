/*
 * Lists the kinds of solution an algebraic equation can have, with Error as zero.
 */
namespace QuariVex.MyMath
{
    public enum AlgebraEquationSolutionType
    {
        Error = 0,
        TwoReal = 1, TwoImaginary = 2,
        ThreeReal = 3,
        RealDoubleRoot = 4, RealDoubleRootAndOneReal = 5, RealTripleRoot = 6,
        OneRealAndTwoImaginary = 7
    };
}

/*
 * Chooses how a height distribution is expressed: Frequency, RelativeFrequency or
 * ProbabilityDensity.
 */
namespace QuariVex.MyMath
{
    public enum HeightDistributionKind
    {
        Frequency, RelativeFrequency, ProbabilityDensity
    }
}

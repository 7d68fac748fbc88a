/*
 * Chooses how a threshold binarizes data: above or below it, with or without equality.
 */
namespace QuariVex.MyMath
{
    /// <summary>
    /// 凸(凹)部・谷(穴)部の決定に用いる2値化の条件
    /// </summary>
    public enum AsperityPitEvaluatorExBinarizationCondition
    {
        ThresholdHigher = 0,
        ThresholdHigherOrEqual = 1,
        ThresholdLower = 2,
        ThresholdLowerOrEqual = 3
    }
}

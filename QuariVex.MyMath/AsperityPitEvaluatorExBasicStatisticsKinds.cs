/*
 * Names seven basic statistics for asperity and pit regions, numbered 0 to 6 from Ave to Kurtosis.
 */
namespace QuariVex.MyMath
{
    /// <summary>
    /// 凸(凹)部・谷(穴)部の基本統計量の種類を示す列挙体
    /// </summary>
    public enum AsperityPitEvaluatorExBasicStatisticsKinds
    {
        Ave = 0,
        Median = 1,
        SD = 2,
        Min = 3,
        Max = 4,
        Skewness = 5,
        Kurtosis = 6
    }
}

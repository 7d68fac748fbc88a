/*
 * Selects a four- or eight-point neighbourhood for labeling connectivity.
 */
namespace QuariVex.MyMath
{
    /// <summary>
    /// ラベリングで隣接とみなす点の数
    /// </summary>
    public enum LabelingNeighboringDetectPoint
    {
        Four = 1,
        Eight = 2
    }
}

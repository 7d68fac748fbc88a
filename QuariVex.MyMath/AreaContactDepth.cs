namespace QuariVex.MyMath
{
    /// <summary>
    /// 面積と最大高さのペア。
    /// </summary>
    public struct AreaContactDepth
    {
        /// <summary>
        /// 面積
        /// </summary>
        public double area;

        /// <summary>
        /// 最大高さ
        /// </summary>
        public double contactDepth;
    }
}

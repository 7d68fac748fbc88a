namespace QuariVex.MyGraphics
{
    /// <summary>
    /// スペクトルの判定
    /// </summary>
    public enum SpectraIdentifier
    {

        /// <summary>
        /// 循環色
        /// </summary>
        Circulation = 0,
        /// <summary>
        /// 蛍光色
        /// </summary>
        Glow = 1,
        /// <summary>
        /// グレー色
        /// </summary>
        Gray
    }
}

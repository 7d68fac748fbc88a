namespace QuariVex.MyMath
{
    /// <summary>
    /// Plus and Minus start at 1, so a zero value matches neither sign.
    /// </summary>
    public enum AsperityPitRadiusSigns
    {
        /// <summary>
        /// 外接円、内接円支配点を x^2+z^2=r^2 で表現するような、プラスの符号を採用
        /// </summary>
        Plus = 1,

        /// <summary>
        /// 外接円、内接円支配点を x^2+z^2=r^2 で表現するような、マイナスの符号を採用
        /// </summary>
        Minus = 2
    }
}

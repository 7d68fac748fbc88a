namespace QuariVex.MyGraphics
{
    #region 3Dプロファイル描画において使用する定数

    /// <summary>
    /// UniColor sits at 0 here, so each value is one higher than the SpectraIdentifier member of
    /// the same name.
    /// </summary>
    public enum Profile3DDrawPlotColor
    {
        /// <summary>
        /// 単一色
        /// </summary>
        UniColor = 0,
        /// <summary>
        /// 循環色
        /// </summary>
        Circulation = 1,
        /// <summary>
        /// グロー色
        /// </summary>
        Glow=2,
        /// <summary>
        /// グレー色
        /// </summary>
        Gray = 3,
    }

    #endregion


}

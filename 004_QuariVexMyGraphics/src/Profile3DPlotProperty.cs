namespace QuariVex.MyGraphics
{
    #region 3Dプロファイル描画において使用する定数

    /// <summary>
    /// Both equals X|Y, so the values can be tested as bit flags.
    /// </summary>
    public enum Profile3DDrawDirection
    {
        /// <summary>
        /// 各軸に垂直方向のスライスを円柱座標描画しない
        /// </summary>
        None = 0,
        /// <summary>
        /// X方向垂直方向のスライスを円柱座標描画する
        /// </summary>
        X = 1,
        /// <summary>
        /// Y方向垂直方向のスライスを円柱座標描画する
        /// </summary>
        Y = 2,
        /// <summary>
        /// X方向とY方向の両方の垂直方向のスライスを円柱座標描画する
        /// </summary>
        Both = 3,
    }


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



    /// <summary>
    /// Quality levels run from 1 to 5 and there is no 0 member, so a default-initialised field
    /// holds no named level.
    /// </summary>
    public enum Profile3DDrawPlotQuality
    {
        /// <summary>
        /// とても低
        /// </summary>
        VeryLow=1,
        /// <summary>
        /// 低
        /// </summary>
        Low=2,
        /// <summary>
        /// 中
        /// </summary>
        Middle=3,
        /// <summary>
        /// 高
        /// </summary>
        High=4,
        /// <summary>
        /// とても高
        /// </summary>
        VeryHigh=5
    }

    public enum Profile3DDrawPlotStyle
    {
        
        /// <summary>
        /// 線
        /// </summary>
        Line=1,
        /// <summary>
        /// 塗りつぶし
        /// </summary>
        Fill=2,
        
    }


    /// <summary>
    /// In the P names the first digit marks slice y and the second slice z, with 0 for the small
    /// end and 1 for the large end.
    /// </summary>
    public enum Profile3DDrawZAxisPosition
    {
        /// <summary>
        /// スライスのｙ、ｚ小さい値
        /// </summary>
        P00 = 0,
        /// <summary>
        /// スライスのｙ大きい値、ｚ小さい値
        /// </summary>
        P10 = 1,
        /// <summary>
        /// スライスのｙ小さい値、ｚ大きい値
        /// </summary>
        P01 = 2,
        /// <summary>
        /// スライスのｙ、ｚ大きい値
        /// </summary>
        P11 = 3,
        Left = 4,
        Right = 5,
        Top = 6,
        Bottom=7
    }

    #endregion


}

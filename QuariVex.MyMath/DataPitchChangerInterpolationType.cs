namespace QuariVex.MyMath
{
    /// <summary>
    /// データピッチ変更の内補方法
    /// </summary>
    public enum DataPitchChangerInterpolationType
    {
        /// <summary>
        /// Linear interpolation is the only method, so it is also the default value.
        /// </summary>
        LinearInterpolation = 0 // 線形内挿
    }
}

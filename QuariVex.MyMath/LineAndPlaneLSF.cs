namespace QuariVex.MyMath
{
    /// <summary>
    /// 直線・平面の高性能ロバストフィットのインターフェイス
    /// </summary>
    interface LineAndPlaneLSF
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Initial();

        /// <summary>
        /// ロバストフィット(直線・平面)を行う
        /// </summary>
        /// <returns></returns>
        bool Fit();
    }
}

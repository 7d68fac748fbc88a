using QuariVex.MyMath;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 3次元特徴点の2次形式フィットのインターフェイス
    /// </summary>
    interface QuadraticLSF
    {
        /// <summary>
        /// 初期化
        /// </summary>
        void Initial();

        /// <summary>
        /// ロバストフィット(3次元2次形式)を行う
        /// </summary>
        /// <returns></returns>
        bool Fit();
    }
}

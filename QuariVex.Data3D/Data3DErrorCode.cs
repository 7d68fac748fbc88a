namespace QuariVex.Data3D
{
	/// <summary>
	/// エラー状態を表わすコード。問題なしの場合はNoErrorで負の値は異常を意味する。
	/// </summary>
	public enum Data3DErrorCode
	{
		/// <summary>
		/// 問題なし。
		/// </summary>
		NoError       = +1,
		/// <summary>
		/// X, Yの座標に問題あり。
		/// </summary>
		InvalidXY     = -1,
		/// <summary>
		/// XサイズもしくはYサイズに問題あり。
		/// </summary>
		InvalidSize   = -2,
		/// <summary>
		/// メモリエラー。
		/// </summary>
		MemoryError   = -3,
		/// <summary>
		/// Dataが初期化されていない。
		/// </summary>
		NotInitialized= -4,
		/// <summary>
		/// データ点のサイズに問題がある。
		/// </summary>
		InvalidPitch  = -5
	}


}

namespace QuariVex.MyMath
{
	/// <summary>
	/// 1つの凸(凹)部・谷(穴)部の特徴量（AsperityPitEvaluatorExが作る）
	/// </summary>
	public class SingleAsperityPitFeature
	{
		private double area, r1, r2, r, z0, volume;

		/// <summary>
		/// 面積
		/// </summary>
		public double Area { get { return area; } }
		/// <summary>
		/// 2次曲面近似の主曲率半径のうち絶対値の大きい方（凸部で正）
		/// </summary>
		public double R1 { get { return r1; } }
		/// <summary>
		/// 2次曲面近似の主曲率半径のうち絶対値の小さい方（凸部で正）
		/// </summary>
		public double R2 { get { return r2; } }
		/// <summary>
		/// 平均曲率半径 1/R = (1/R1 + 1/R2)/2
		/// </summary>
		public double R { get { return r; } }
		/// <summary>
		/// 2次曲面近似の頂点の高さ
		/// </summary>
		public double Z0 { get { return z0; } }
		/// <summary>
		/// しきい値の高さから測った体積（正の値）
		/// </summary>
		public double Volume { get { return volume; } }

		public SingleAsperityPitFeature(double _area, double _r1, double _r2, double _z0, double _volume)
		{
			area = _area;
			r1 = _r1;
			r2 = _r2;
			r = 2.0 / (1.0 / _r1 + 1.0 / _r2);
			z0 = _z0;
			volume = _volume;
		}
	}
}

namespace QuariVex.MyMath
{
	/// <summary>
	/// 直線 z = A x + B の最小二乗フィット
	/// 使い方
	///		Input(x, z)で点を入力し，Fit()で計算，Z(x)やAで結果を得る．
	/// </summary>
	public class LineLSF : LineAndPlaneLSF
	{
		/// <summary>
		/// フィットに必要な最小の点数
		/// </summary>
		public const int MinNumPoint = 2;

		private long n;
		private double sx, sz, sxx, sxz;
		private double a, b;

		public LineLSF()
		{
			Initial();
		}

		/// <summary>
		/// 傾き
		/// </summary>
		public double A { get { return a; } }

		/// <summary>
		/// 初期化（入力点と結果を消去）
		/// </summary>
		public void Initial()
		{
			n = 0;
			sx = sz = sxx = sxz = 0.0;
			a = b = 0.0;
		}

		/// <summary>
		/// 点を1つ入力
		/// </summary>
		public void Input(double x, double z)
		{
			n++;
			sx += x; sz += z;
			sxx += x * x; sxz += x * z;
		}

		/// <summary>
		/// フィットを行う．点数がMinNumPoint未満，またはxがすべて同じならfalse
		/// </summary>
		public bool Fit()
		{
			if (n < MinNumPoint) return false;
			double mx = sx / n, mz = sz / n;
			double vxx = sxx - n * mx * mx;
			if (vxx <= 0.0) return false;
			a = (sxz - n * mx * mz) / vxx;
			b = mz - a * mx;
			return true;
		}

		/// <summary>
		/// フィットした直線のxでのz
		/// </summary>
		public double Z(double x)
		{
			return a * x + b;
		}
	}
}

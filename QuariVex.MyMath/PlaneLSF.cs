namespace QuariVex.MyMath
{
	/// <summary>
	/// 平面 z = a x + b y + c の最小二乗フィット
	/// 使い方
	///		Initial()の後Input(x, y, z)で点を入力し，Fit()で計算，Z(x, y)で結果を得る．
	/// </summary>
	public class PlaneLSF : LineAndPlaneLSF
	{
		/// <summary>
		/// フィットに必要な最小の点数
		/// </summary>
		public const int MinNumPoint = 3;

		private long n;
		private double sx, sy, sz, sxx, sxy, syy, sxz, syz;
		private double a, b, c;

		public PlaneLSF()
		{
			Initial();
		}

		/// <summary>
		/// 初期化（入力点と結果を消去）
		/// </summary>
		public void Initial()
		{
			n = 0;
			sx = sy = sz = sxx = sxy = syy = sxz = syz = 0.0;
			a = b = c = 0.0;
		}

		/// <summary>
		/// 点を1つ入力
		/// </summary>
		public void Input(double x, double y, double z)
		{
			n++;
			sx += x; sy += y; sz += z;
			sxx += x * x; sxy += x * y; syy += y * y;
			sxz += x * z; syz += y * z;
		}

		/// <summary>
		/// フィットを行う．点数がMinNumPoint未満，または点が一直線上にあればfalse
		/// </summary>
		public bool Fit()
		{
			if (n < MinNumPoint) return false;
			double mx = sx / n, my = sy / n, mz = sz / n;
			// 重心まわりの2次モーメント
			double vxx = sxx - n * mx * mx, vxy = sxy - n * mx * my, vyy = syy - n * my * my;
			double vxz = sxz - n * mx * mz, vyz = syz - n * my * mz;
			double det = vxx * vyy - vxy * vxy;
			if (det <= 0.0) return false;
			a = (vxz * vyy - vyz * vxy) / det;
			b = (vyz * vxx - vxz * vxy) / det;
			c = mz - a * mx - b * my;
			return true;
		}

		/// <summary>
		/// フィットした平面の(x, y)でのz
		/// </summary>
		public double Z(double x, double y)
		{
			return a * x + b * y + c;
		}
	}
}

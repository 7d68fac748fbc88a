/*
 * Collects (x, y) points and fits a polynomial of the order given at construction by least
 * squares. Fit centres x at its mean, scales it by the largest distance from that mean, and solves
 * the normal equations in the scaled variable u through GauJor. It then rewrites the solution as
 * descending powers of x for A. FittedY evaluates the stored u-form directly, so its values
 * reflect only a Fit that reached the solve.
 */
using System;
using System.Collections.Generic;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 多項式 y = A[0] x^Order + A[1] x^(Order-1) + ... + A[Order] の最小二乗フィット
	/// 使い方
	///		PolynomialLSF(order)で作成，Input(x, y)で点を入力し，Fit()で計算，FittedY(x)やAで結果を得る．
	/// xは重心を原点に，最大の広がりを1に規格化してから解く（桁落ちを避けるため）．
	/// </summary>
	public class PolynomialLSF : LineAndPlaneLSF
	{
		private int order;
		private List<double> xs = new List<double>();
		private List<double> ys = new List<double>();
		// 規格化座標 u=(x-xm)/s での係数（昇べき）
		private double[] coef;
		private double xm, s = 1.0;
		private double[] a;

		/// <summary>
		/// 次数を指定して作成
		/// </summary>
		public PolynomialLSF(int _order)
		{
			order = _order;
			Initial();
		}

		/// <summary>
		/// 次数
		/// </summary>
		public int Order { get { return order; } }

		/// <summary>
		/// 係数（降べきの順，A[0]が最高次）
		/// </summary>
		public double[] A { get { return a; } }

		/// <summary>
		/// 初期化（入力点と結果を消去）
		/// </summary>
		public void Initial()
		{
			xs.Clear(); ys.Clear();
			coef = new double[order + 1];
			a = new double[order + 1];
			xm = 0.0;
			s = 1.0;
		}

		/// <summary>
		/// 点を1つ入力
		/// </summary>
		public void Input(double x, double y)
		{
			xs.Add(x); ys.Add(y);
		}

		/// <summary>
		/// フィットを行う．点数が次数+1未満，または解けなければfalse
		/// </summary>
		public bool Fit()
		{
			int n = xs.Count;
			int m = order + 1;
			// Returns before touching xm, s, coef or A when there are fewer points than
			// coefficients.
			if (order < 0 || n < m) return false;
			xm = 0.0;
			for (int i = 0; i < n; i++) xm += xs[i];
			xm /= n;
			s = 0.0;
			for (int i = 0; i < n; i++) s = Math.Max(s, Math.Abs(xs[i] - xm));
			// When all x are equal the spread is 0; using 1 avoids a division by zero.
			if (s == 0.0) s = 1.0;

			double[] mat = new double[m * m];
			double[] b = new double[m];
			double[] p = new double[m];
			for (int i = 0; i < n; i++)
			{
				double u = (xs[i] - xm) / s;
				p[0] = 1.0;
				// p holds 1, u, u², …, u^order for this point. The loops add Σ p_j p_k into the
				// row-major m×m matrix and Σ p_j y into the right side.
				for (int k = 1; k < m; k++) p[k] = p[k - 1] * u;
				for (int j = 0; j < m; j++)
				{
					for (int k = 0; k < m; k++) mat[j * m + k] += p[j] * p[k];
					b[j] += p[j] * ys[i];
				}
			}
			if (!Data3DDouble.GauJor(m, mat, b, coef)) return false;

			// 元の座標xのべきに展開: ((x-xm)/s)^k = s^-k Σ C(k,j) x^j (-xm)^(k-j)
			double[] ascending = new double[m];
			for (int k = 0; k < m; k++)
			{
				double binom = 1.0;
				for (int j = 0; j <= k; j++)
				{
					// C(k, j) is built from C(k, j−1) by multiplying by (k−j+1)/j. For order 1, c0
					// + c1 u becomes ascending[0] = c0 − c1·xm/s and ascending[1] = c1/s.
					if (j > 0) binom = binom * (k - j + 1) / j;
					ascending[j] += coef[k] * binom * Math.Pow(-xm, k - j) / Math.Pow(s, k);
				}
			}
			for (int k = 0; k < m; k++) a[k] = ascending[order - k];
			return true;
		}

		/// <summary>
		/// フィットした多項式のxでの値
		/// </summary>
		public double FittedY(double x)
		{
			double u = (x - xm) / s;
			double y = 0.0;
			for (int k = order; k >= 0; k--) y = y * u + coef[k];
			return y;
		}
	}
}

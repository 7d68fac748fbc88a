/*
 * Collects 3D points and fits z as a full quadratic in x and y by least squares. Fit shifts both
 * axes to the point centroid, divides them by one shared scale, and solves the six normal
 * equations through GauJor. Classify then turns the scaled coefficients into a surface type, a
 * stationary point and principal curvature radii. Z evaluates the fit through the same scaling, so
 * it reflects the latest successful Fit.
 */
using System;
using System.Collections.Generic;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 3次元の点群に2次曲面 z = a x^2 + b xy + c y^2 + d x + e y + f を最小二乗法でフィットする
	/// 使い方
	///		Input(x, y, z)で点を入力し，Fit()で計算，Z(x, y)や中心・曲率半径で結果を得る．
	/// 座標は重心を原点に，最大の広がりを1に規格化してから解く（桁落ちを避けるため）．
	/// </summary>
	public class QuadraticLSF3D : QuadraticLSF
	{
		/// <summary>
		/// フィットに必要な最小の点数（未知数の数）
		/// </summary>
		public const int MinNumPoint = 6;

		private List<double> xs = new List<double>();
		private List<double> ys = new List<double>();
		private List<double> zs = new List<double>();
		// 規格化座標 u=(x-xm)/s, v=(y-ym)/s での係数 z = c[0]u^2 + c[1]uv + c[2]v^2 + c[3]u + c[4]v + c[5]
		private double[] coef = new double[6];
		private double xm, ym, s = 1.0;
		private Quadratic3DType type = Quadratic3DType.NotDetermined;
		private double x0 = double.NaN, y0 = double.NaN;
		private double radiusMajor = double.NaN, radiusMinor = double.NaN;

		public QuadraticLSF3D()
		{
			Initial();
		}

		/// <summary>
		/// 2次曲面の種類
		/// </summary>
		public Quadratic3DType Type { get { return type; } }
		/// <summary>
		/// 中心（停留点）のx座標．中心を持たなければNaN
		/// </summary>
		public double X0 { get { return x0; } }
		/// <summary>
		/// 中心（停留点）のy座標．中心を持たなければNaN
		/// </summary>
		public double Y0 { get { return y0; } }
		/// <summary>
		/// 中心での主曲率半径のうち絶対値の大きい方（符号付き：下に凸で正）
		/// </summary>
		public double RadiusMajor { get { return radiusMajor; } }
		/// <summary>
		/// 中心での主曲率半径のうち絶対値の小さい方（符号付き：下に凸で正）
		/// </summary>
		public double RadiusMinor { get { return radiusMinor; } }

		/// <summary>
		/// 初期化（入力点と結果を消去）
		/// </summary>
		public void Initial()
		{
			xs.Clear(); ys.Clear(); zs.Clear();
			Array.Clear(coef, 0, coef.Length);
			xm = ym = 0.0;
			s = 1.0;
			type = Quadratic3DType.NotDetermined;
			x0 = y0 = radiusMajor = radiusMinor = double.NaN;
		}

		/// <summary>
		/// 点を1つ入力
		/// </summary>
		public void Input(double x, double y, double z)
		{
			xs.Add(x); ys.Add(y); zs.Add(z);
		}

		/// <summary>
		/// フィットを行う．点数がMinNumPoint未満，または解けなければfalse
		/// </summary>
		public bool Fit()
		{
			int n = xs.Count;
			// The type is reset first, so a fit that fails reports NotDetermined.
			type = Quadratic3DType.NotDetermined;
			if (n < MinNumPoint) return false;
			xm = ym = 0.0;
			for (int i = 0; i < n; i++) { xm += xs[i]; ym += ys[i]; }
			xm /= n; ym /= n;
			s = 0.0;
			for (int i = 0; i < n; i++)
			{
				// One scale for both axes keeps the surface shape undistorted. If all points lie
				// at one spot the scale is 0 and the fit is refused.
				s = Math.Max(s, Math.Max(Math.Abs(xs[i] - xm), Math.Abs(ys[i] - ym)));
			}
			if (s == 0.0) return false;

			double[] a = new double[36];
			double[] b = new double[6];
			double[] f = new double[6];
			for (int i = 0; i < n; i++)
			{
				Basis((xs[i] - xm) / s, (ys[i] - ym) / s, f);
				for (int j = 0; j < 6; j++)
				{
					for (int k = 0; k < 6; k++) a[j * 6 + k] += f[j] * f[k];
					b[j] += f[j] * zs[i];
				}
			}
			if (!Data3DDouble.GauJor(6, a, b, coef)) return false;
			Classify();
			return true;
		}

		/// <summary>
		/// フィットした曲面の(x, y)でのz
		/// </summary>
		public double Z(double x, double y)
		{
			double[] f = new double[6];
			Basis((x - xm) / s, (y - ym) / s, f);
			double z = 0.0;
			for (int j = 0; j < 6; j++) z += coef[j] * f[j];
			return z;
		}

		private static void Basis(double u, double v, double[] f)
		{
			f[0] = u * u; f[1] = u * v; f[2] = v * v; f[3] = u; f[4] = v; f[5] = 1.0;
		}

		/// <summary>
		/// ヘッセ行列 [[2a, b], [b, 2c]] から種類，中心，主曲率半径を求める
		/// </summary>
		private void Classify()
		{
			double s2 = s * s;
			// The second derivatives in x and y follow from z = c0 u² + c1 uv + c2 v² with u =
			// (x−xm)/s: ∂²z/∂x² = 2c0/s² and ∂²z/∂x∂y = c1/s².
			double hxx = 2.0 * coef[0] / s2, hxy = coef[1] / s2, hyy = 2.0 * coef[2] / s2;
			double det = hxx * hyy - hxy * hxy;
			double mean = (hxx + hyy) / 2.0;
			double diff = Math.Sqrt((hxx - hyy) * (hxx - hyy) / 4.0 + hxy * hxy);
			// l1 ≥ l2 are the Hessian eigenvalues; for hxx = 2, hyy = 0.5 and hxy = 0 they are 2
			// and 0.5.
			double l1 = mean + diff, l2 = mean - diff;
			if (hxx == 0.0 && hxy == 0.0 && hyy == 0.0)
			{
				type = Quadratic3DType.NoNameQuadrics;
				return;
			}
			if (det == 0.0)
			{
				type = Quadratic3DType.NonCentralQuadrics;
				return;
			}
			// A negative determinant means the eigenvalues have opposite signs (a saddle).
			// Eigenvalues equal within a relative 1e-9 count as circular. X0, Y0 and the radii are
			// written only on these three branches.
			if (det < 0.0) type = Quadratic3DType.HyperbolicQuadrics;
			else if (diff <= 1e-9 * Math.Abs(mean)) type = Quadratic3DType.CircularQuadrics;
			else type = Quadratic3DType.EllipticQuadrics;
			// 停留点: grad = 0 （規格化座標で解いて戻す）
			double gx = coef[3] / s, gy = coef[4] / s;
			// Solves H·d = −g with the 2×2 inverse, where g is the gradient at the centroid. The
			// offset d is then added back to the centroid.
			double dx = (-hyy * gx + hxy * gy) / det;
			double dy = (hxy * gx - hxx * gy) / det;
			x0 = xm + dx;
			y0 = ym + dy;
			// The radius of larger magnitude comes from the eigenvalue of smaller magnitude: with
			// eigenvalues 2 and 0.5, RadiusMajor is 2 and RadiusMinor is 0.5.
			if (Math.Abs(l1) >= Math.Abs(l2)) { radiusMajor = 1.0 / l2; radiusMinor = 1.0 / l1; }
			else { radiusMajor = 1.0 / l1; radiusMinor = 1.0 / l2; }
		}
	}
}

/*
 * Integrates a function of one or two variables by repeatedly halving the trapezoid step and
 * combining successive trapezoid sums into Simpson estimates until they settle. Both classes run
 * the same algorithm: the static one keeps its settings and running sums in static fields shared
 * by every caller, and the other keeps them per instance. A 2D integral is an outer integral over
 * y whose integrand is a whole 1D integral over x at that y, so the two running trapezoid sums are
 * kept apart in s1 and s2.
 */
using System;

using Func_d = System.Func<double, double>;
using Func_ddd = System.Func<double, double, double>;
using Console = System.Console;

namespace QuariVex.MyMath
{
	/// <summary>
	/// シンプソン法による数値積分．
	/// 使用方法：
	///		1.コンストラクタにここは入れない．
	///		2.Calcを呼ぶ．
	/// </summary>
	public static class IntegralSimpsonStatic
	{
		//変数
		static Func_d fx;
		static Func_ddd fxy;
		static double x1;
		static double x2;
		static double y1;
		static double y2;
		/// <summary>
		/// s1 is the current 1D trapezoid sum and s2 the outer 2D one; each halving step builds on
		/// the previous value.
		/// </summary>
		static double s1;
		static double s2;
		static int nMax;
		static int nMin;
		static double endCon;
		static double endCon2X;
		static double endCon2Y;
		static bool useSecondEndCon;

		public static double Calc1D
		(
			Func_d _fx, 
			double _x1, 
			double _x2,
			int _nMax = 20, 
			int _nMin = 5, 
			double _endCon = 1.0E-12,
			bool _useSecondEndCon = false
		)
		{
			fx = _fx;
			x1 = _x1;
			x2 = _x2;
			nMax = _nMax;
			nMin = _nMin;
			endCon = _endCon;
			useSecondEndCon = _useSecondEndCon;
			return Calc1DMain();
		}

		private static double Calc1DMain()
		{
			if(useSecondEndCon)
				endCon2X = CalcEpsFx1D();	
			else
				endCon2X = 0.0;		
			double h = x2 - x1;
			double ans = s1 = 0.5 * h * (fx(x1) + fx(x2));
			double old = ans;
			// At most nMax-1 halvings are made, and convergence is only tested once i exceeds
			// nMin, so with the defaults at least 64 subintervals are used.
			for(int i=1; i<nMax; i++)
			{
				double ans2 = Trapezoid1D(h);			//等分点での関数を足す
				// For example, x*x on [0, 1]: the first sum is 0.5, one halving gives 0.375, and
				// (4*0.375-0.5)/3 gives 1/3.
				double ans4 = (4.0 * ans2 - ans) / 3.0;	//ans2とansの誤差項を消す
				if(i > nMin)
				{
					// The relative test fails when the integral is near zero, so the optional
					// absolute threshold endCon2X also ends the loop when both estimates fall
					// below it.
					if(Math.Abs(ans4 - old) < endCon * Math.Abs(old) || (Math.Abs(ans4) < endCon2X && Math.Abs(old) < endCon2X))	// 十分小さければ終了
						return ans4;
				}
				old = ans4;
				ans = ans2;
				h *= 0.5;
			}
			// Without convergence, Double.MaxValue is returned after a console message; inside a
			// 2D integral that value is added into the outer sum.
			Console.WriteLine("Maximum Loopnumber Reached");
			return Double.MaxValue;
		}

		private static double Trapezoid1D(double h)
		{
			double sum = 0.0;
			// Visits only the new midpoints x1+h/2, x1+3h/2 and so on; the earlier points are
			// already in s1.
			for(double i = x1 + 0.5 * h; i < x2; i += h)
			{
				sum += fx(i);				
			}
			// Halving the step averages the old sum with the midpoint contribution: T(h/2) = (T(h)
			// + h*sum)/2.
			return s1 = 0.5 * (s1 + h * sum);
		}

		private static double CalcEpsFx1D()
		{
			double h = x2 - x1;
			// The fixed seed makes the threshold the same on every call for the same function and
			// range.
			Random rnd = new Random(4321);
			double ave = 0.0;
			int aveCnt = 100; 
			for(int i=0; i<aveCnt; i++)
			{
				ave += Math.Abs(fx(x1 + h * rnd.NextDouble()));
			}
			// The mean of |f| over 100 random points times the width estimates the integral of
			// |f|; endCon scales it to an absolute tolerance.
			ave = h * ave / aveCnt;
			return endCon * ave;
		}
		
		/// <summary>
		/// シンプソン法により２次元数値積分．
		/// </summary>
		/// <param name="_func"></param>
		/// <param name="_x1"></param>
		/// <param name="_x2"></param>
		/// <param name="_nMax"></param>
		/// <param name="_nMin"></param>
		/// <param name="_endCon"></param>
		/// <returns></returns>
		public static double Calc2D
		(
			Func_ddd _fxy, 
			double _x1, 
			double _x2,
			double _y1, 
			double _y2,
			int _nMax = 20, 
			int _nMin = 5, 
			double _endCon = 1.0E-12,
			bool _useSecondEndCon = false
		)
		{
			fxy = _fxy;
			x1 = _x1;
			x2 = _x2;
			y1 = _y1;
			y2 = _y2;
			nMax = _nMax;
			nMin = _nMin;
			endCon = _endCon;
			useSecondEndCon = _useSecondEndCon;
			if(useSecondEndCon)
				endCon2Y = CalcEpsFy();	
			else
				endCon2Y = 0.0;		
			return Calc2DMain();


		}

		/// <summary>
		/// This is the 2D form of the same estimate, using the mean of |f| times the rectangle
		/// area.
		/// </summary>
		static double CalcEpsFy()
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			Random rnd = new Random(4321);
			double ave = 0.0;
			int aveCnt = 100; 
			for(int i=0; i<aveCnt; i++)
			{
				ave += Math.Abs(fxy(x1 + dx * rnd.NextDouble(), y1 + dy * rnd.NextDouble()));
			}
			ave = dx * dy * ave / aveCnt;
			return endCon * ave;
		}

		static double Calc2DX(double y)
		{
			// Replaces fx and restarts s1 on every y, so the inner integral over x is recomputed
			// from scratch for each outer point; with useSecondEndCon this also redraws the
			// 100-sample threshold each time.
			fx =
				delegate(double x)
				{
					return fxy(x, y);
				};
			return Calc1DMain();
		}

		static double Trapezoid2D(double h)
		{
			double sum = 0.0;
			for(double i = y1 + 0.5 * h; i < y2; i += h)
			{
				sum += Calc2DX(i);				
			}
			// Only the inner calls touch s1, so the outer sum s2 survives the nested 1D integrals.
			return s2 = 0.5 * (s2 + h * sum);
		}

		static double Calc2DMain()
		{
			double h = y2 - y1;
			double ans = s2 = 0.5 * h * (Calc2DX(y1) + Calc2DX(y2));
			double old = ans;
			for(int i=1; i<nMax; i++)
			{
				double ans2 = Trapezoid2D(h);					//等分点での関数を足す
				double ans4 = (4.0 * ans2 - ans) / 3.0;			//ans2とansの誤差項を消す
				if(i > nMin)
				{
					if(Math.Abs(ans4 - old) < endCon * Math.Abs(old) || (Math.Abs(ans4) < endCon2Y && Math.Abs(old) < endCon2Y))	// 十分小さければ終了
						return ans4;
				}
				old = ans4;
				ans = ans2;
				h *= 0.5;
			}
			Console.WriteLine("Maximum Loopnumber Reached");
			return Double.MaxValue;
		}

	}

	/// <summary>
	/// シンプソン法による数値積分．
	/// 使用方法：
	///		1.コンストラクタにここは入れない．
	///		2.Calcを呼ぶ．
	/// </summary>
	public class IntegralSimpson
	{
		//変数
		Func_d fx;
		/// <summary>
		/// These fields have the same roles as in IntegralSimpsonStatic, but each instance owns its
		/// own copy, so separate instances do not disturb each other.
		/// </summary>
		Func_ddd fxy;
		double x1;
		double x2;
		double y1;
		double y2;
		double s1;
		double s2;
		int nMax;
		int nMin;
		double endCon;
		double endCon2X;
		double endCon2Y;
		bool useSecondEndCon;

		/// <summary>
		/// Works like IntegralSimpsonStatic.Calc1D, but stores the settings on this instance.
		/// </summary>
		public double Calc1D
		(
			Func_d _fx, 
			double _x1, 
			double _x2,
			int _nMax = 20, 
			int _nMin = 5, 
			double _endCon = 1.0E-12,
			bool _useSecondEndCon = false
		)
		{
			fx = _fx;
			x1 = _x1;
			x2 = _x2;
			nMax = _nMax;
			nMin = _nMin;
			endCon = _endCon;
			useSecondEndCon = _useSecondEndCon;
			return Calc1DMain();
		}

		private double Calc1DMain()
		{
			if(useSecondEndCon)
				endCon2X = CalcEpsFx1D();	
			else
				endCon2X = 0.0;		
			double h = x2 - x1;
			double ans = s1 = 0.5 * h * (fx(x1) + fx(x2));
			double old = ans;
			for(int i=1; i<nMax; i++)
			{
				double ans2 = Trapezoid1D(h);			//等分点での関数を足す
				double ans4 = (4.0 * ans2 - ans) / 3.0;	//ans2とansの誤差項を消す
				if(i > nMin)
				{
					if(Math.Abs(ans4 - old) < endCon * Math.Abs(old) || (Math.Abs(ans4) < endCon2X && Math.Abs(old) < endCon2X))	// 十分小さければ終了
						return ans4;
				}
				old = ans4;
				ans = ans2;
				h *= 0.5;
			}
			Console.WriteLine("Maximum Loopnumber Reached");
			return Double.MaxValue;
		}

		private double Trapezoid1D(double h)
		{
			double sum = 0.0;
			for(double i = x1 + 0.5 * h; i < x2; i += h)
			{
				sum += fx(i);				
			}
			return s1 = 0.5 * (s1 + h * sum);
		}

		private double CalcEpsFx1D()
		{
			double h = x2 - x1;
			Random rnd = new Random(4321);
			double ave = 0.0;
			int aveCnt = 100; 
			for(int i=0; i<aveCnt; i++)
			{
				ave += Math.Abs(fx(x1 + h * rnd.NextDouble()));
			}
			ave = h * ave / aveCnt;
			return endCon * ave;
		}
		
		/// <summary>
		/// シンプソン法により２次元数値積分．
		/// </summary>
		/// <param name="_func"></param>
		/// <param name="_x1"></param>
		/// <param name="_x2"></param>
		/// <param name="_nMax"></param>
		/// <param name="_nMin"></param>
		/// <param name="_endCon"></param>
		/// <returns></returns>
		public double Calc2D
		(
			Func_ddd _fxy, 
			double _x1, 
			double _x2,
			double _y1, 
			double _y2,
			int _nMax = 20, 
			int _nMin = 5, 
			double _endCon = 1.0E-12,
			bool _useSecondEndCon = false
		)
		{
			fxy = _fxy;
			x1 = _x1;
			x2 = _x2;
			y1 = _y1;
			y2 = _y2;
			nMax = _nMax;
			nMin = _nMin;
			endCon = _endCon;
			useSecondEndCon = _useSecondEndCon;
			if(useSecondEndCon)
				endCon2Y = CalcEpsFy();	
			else
				endCon2Y = 0.0;		
			return Calc2DMain();


		}

		double CalcEpsFy()
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			Random rnd = new Random(4321);
			double ave = 0.0;
			int aveCnt = 100; 
			for(int i=0; i<aveCnt; i++)
			{
				ave += Math.Abs(fxy(x1 + dx * rnd.NextDouble(), y1 + dy * rnd.NextDouble()));
			}
			ave = dx * dy * ave / aveCnt;
			return endCon * ave;
		}

		/// <summary>
		/// Overwrites this instance's fx, so after a Calc2D the field no longer holds the function
		/// of any earlier Calc1D.
		/// </summary>
		double Calc2DX(double y)
		{
			fx =
				delegate(double x)
				{
					return fxy(x, y);
				};
			return Calc1DMain();
		}

		double Trapezoid2D(double h)
		{
			double sum = 0.0;
			for(double i = y1 + 0.5 * h; i < y2; i += h)
			{
				sum += Calc2DX(i);				
			}
			return s2 = 0.5 * (s2 + h * sum);
		}

		/// <summary>
		/// This is the outer Simpson loop over y, with the same stopping rules as the 1D loop but
		/// using endCon2Y.
		/// </summary>
		double Calc2DMain()
		{
			double h = y2 - y1;
			double ans = s2 = 0.5 * h * (Calc2DX(y1) + Calc2DX(y2));
			double old = ans;
			for(int i=1; i<nMax; i++)
			{
				double ans2 = Trapezoid2D(h);					//等分点での関数を足す
				double ans4 = (4.0 * ans2 - ans) / 3.0;			//ans2とansの誤差項を消す
				if(i > nMin)
				{
					if(Math.Abs(ans4 - old) < endCon * Math.Abs(old) || (Math.Abs(ans4) < endCon2Y && Math.Abs(old) < endCon2Y))	// 十分小さければ終了
						return ans4;
				}
				old = ans4;
				ans = ans2;
				h *= 0.5;
			}
			Console.WriteLine("Maximum Loopnumber Reached");
			return Double.MaxValue;
		}

	}
}

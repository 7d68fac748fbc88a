/*
 * A mutable 3D vector of doubles. It supports addition, subtraction, dot product, scaling by a
 * number, normalisation in place and rotation about each axis in place. The operators return new
 * instances and leave their operands unchanged. CopyTo, Normaize and the rotate methods change the
 * object they are called on. NormalVectorData3DDouble adds up its triangle normals with the +
 * operator.
 */
using System;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MyPointD3D の概要の説明である。
	/// </summary>
	public class MyPointD3D
	{
		private double x;
		private double y;
		private double z;

		public double X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public double Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}

		#region Constractor
		public MyPointD3D()
		{
			x = 0;
			y = 0;
			z = 0;
		}

		public MyPointD3D(double _x, double _y, double _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}
		#endregion
		
		#region 演算子のオーバーロード
		public static MyPointD3D operator +(MyPointD3D p1, MyPointD3D p2)
		{
			return new MyPointD3D(p1.x + p2.x, p1.y + p2.y, p1.z + p2.z);
		}

		public static MyPointD3D operator -(MyPointD3D p1, MyPointD3D p2)
		{
			return new MyPointD3D(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);
		}

		/// <summary>
		/// Two points multiplied give their dot product as a double, not a vector; for example
		/// (1,2,3)*(4,5,6) = 4+10+18 = 32.
		/// </summary>
		public static double operator *(MyPointD3D p1, MyPointD3D p2)
		{
			return p1.x * p2.x +  p1.y * p2.y + p1.z * p2.z;
		}

		public static MyPointD3D operator *(double d, MyPointD3D p1)
		{
			return new MyPointD3D(d * p1.x, d * p1.y, d * p1.z);
		}

		public static MyPointD3D operator *(MyPointD3D p1, double d)
		{
			return d * p1;
		}
		#endregion

		public void CopyTo(MyPointD3D copy)
		{
			copy.X = X;
			copy.Y = Y;
			copy.Z = Z;
		}

		/// <summary>
		/// 自分自身の大きさで正規化するvoid関数．
		/// </summary>
		public void Normaize()
		{
			// A zero vector gives mag = 0, so every component becomes NaN after the divisions.
			double mag = Math.Sqrt(x*x + y*y + z*z);
			x /= mag;
			y /= mag;
			z /= mag;
		}

		/// <summary>
		/// X軸周りの任意の角度(in radian)だけ回転させる
		/// </summary>
		/// <param name="angleInRadian"></param>
		public void rotateX(double angleInRadian)
		{
			// y0 keeps the old y because y is overwritten before z is computed. Rotating (0,1,0)
			// by pi/2 gives (0,0,1).
			double y0 = y;
			y = y0 * Math.Cos(angleInRadian) - z * Math.Sin(angleInRadian);
			z = y0 * Math.Sin(angleInRadian) + z * Math.Cos(angleInRadian);
		}

		/// <summary>
		/// Y軸周りの任意の角度(in radian)だけ回転させる
		/// </summary>
		/// <param name="angleInRadian"></param>
		public void rotateY(double angleInRadian)
		{
			// Rotating (1,0,0) by pi/2 about Y gives x = 0 and z = -1.
			double x0 = x;
			x = x0 * Math.Cos(angleInRadian) + z * Math.Sin(angleInRadian);
			z = - x0 * Math.Sin(angleInRadian) + z * Math.Cos(angleInRadian);
		}

		/// <summary>
		/// Z軸周りの任意の角度(in radian)だけ回転させる
		/// </summary>
		/// <param name="angleInRadian"></param>
		public void rotateZ(double angleInRadian)
		{
			// Rotating (1,0,0) by pi/2 about Z gives (0,1,0).
			double x0 = x;
			x = x0 * Math.Cos(angleInRadian) - y * Math.Sin(angleInRadian);
			y = x0 * Math.Sin(angleInRadian) + y * Math.Cos(angleInRadian);
		}

	}
}

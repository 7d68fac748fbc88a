using System;
using System.Drawing;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MyPoint の概要の説明である。
	/// </summary>
	public class MyPoint
	{
		/// <summary>
		/// System.Drawing.Point を使用する
		/// </summary>
		private Point pt;

		/// <summary>
		/// The point is a reference type, so every assignment of a MyPoint shares one instance.
		/// </summary>
		public MyPoint(Point Pt)
		{
			pt = new Point(Pt.X, Pt.Y);
		}

		public MyPoint(int x, int y)
		{
			pt = new Point(x, y);
		}

		#region 型変換
		public int X
		{
			get { return pt.X; }
			set { pt = new Point(value,pt.Y); }
		}

		public int Y
		{
			get { return pt.Y; }
			set { pt = new Point(pt.X,value); }
		}

		public static implicit operator Point(MyPoint value)
		{
			return new System.Drawing.Point(value.X, value.Y);
		}

		public static implicit operator MyPoint(Point value)
		{
			return new MyPoint(value);
		}
		#endregion

		#region 演算子のオーバーロード
		/// <summary>
		/// A new instance is returned, and the operands are unchanged.
		/// </summary>
		public static MyPoint operator+(MyPoint pt, MySize s)
		{
			return new MyPoint(pt.X+ s.x, pt.Y+s.y);
		}

		public static MyPoint operator+(MySize s, MyPoint pt)
		{
			return pt + s;
		}

		public static MyPoint operator-(MyPoint pt, MySize s)
		{
			return new MyPoint(pt.X - s.x, pt.Y - s.y);
		}

		public static MyPoint operator-(MySize s, MyPoint pt)
		{
			return pt - s;
		}

		/// <summary>
		/// A null operand throws inside the try; null == null is true, and null against a point is false.
		/// </summary>
		static public bool operator == ( MyPoint p1, MyPoint p2 ) 
		{
			try
			{
				if ( p1.X != p2.X || p1. Y != p2. Y ) return false ;
			}
			catch
			{
				return ReferenceEquals(p1, p2);
			}
			return true ;
		}
		
		/// <summary>
		/// A null operand yields true, unless both operands are null.
		/// </summary>
		static public bool operator != ( MyPoint p1, MyPoint p2 ) 
		{
			try
			{
				if ( p1.X == p2.X && p1. Y == p2. Y ) return false ;
			}
			catch
			{
				return !ReferenceEquals(p1, p2);
			}
			return true;
		}

		/// <summary>
		/// 等価比較（算術演算子は int に比べ無駄が多い）
		/// </summary>
		public override bool Equals(object o)
		{
			try 
			{
				// Null or any object that is not a MyPoint is unequal.
				if(!(o is MyPoint))	return false;

				MyPoint c = (MyPoint) o;
				if ( X != c.X || Y != c.Y) return false ;
			}
			catch
			{
				return false;
			}
			return true ;
		}

		/// <summary>
		/// The hash is X - Y, so equal points hash alike, and (3,1) and (5,3) also share hash 2.
		/// </summary>
		public override int GetHashCode()
		{
			if(pt.IsEmpty) return 0;
			return X - Y;
		}
		#endregion

		/// <summary>
		/// 各成分を渡したクラスにコピーする．
		/// 渡す対象が参照じゃないと役に立たないメソッド
		/// </summary>
		public void CopyTo(MyPoint copy)
		{
			// Writes into an existing instance, so every holder of that reference sees the new
			// value.
			copy.pt = new Point(pt.X, pt.Y);
		}

		/// <summary>
		/// p1, p2 の距離を返す
		/// </summary>
		public static double Distance(MyPoint p1, MyPoint p2)
		{
			// Euclidean distance; for example, (0,0) and (3,4) give 5.
			return Math.Sqrt(Math.Pow(p1.X - p2.X,2) + Math.Pow(p1.Y - p2.Y,2));
		}
	}
}

/*
 * Wraps a GraphicsPath so callers can add line segments with MyPoint ends and then pass the object
 * to GDI+ through implicit conversion. Conversion in either direction shares the inner
 * GraphicsPath rather than copying it, so lines added on either side are seen by both.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// 線分の実線の座標を保存する
	/// </summary>
	public class MyGraphicsPath
	{
		private GraphicsPath path = new GraphicsPath();

		public MyGraphicsPath()
		{
		}

		public int PointCount
		{
			get{ return path.PointCount; }
		}

		#region クラスの変換
		public static implicit operator GraphicsPath (MyGraphicsPath value)
		{
			return value.path;
		}

		public static implicit operator MyGraphicsPath(GraphicsPath value)
		{
			return new MyGraphicsPath(){ path = value};
		}
		#endregion

		#region メソッドのラッパー
		public void AddLine(int x1, int y1, int x2, int y2)
		{
			path.AddLine(x1, y1, x2, y2);
		}

		public void AddLine(MyPoint pt1, MyPoint pt2)
		{
			// The MyPoint-to-Point conversions let GraphicsPath.AddLine take its integer Point
			// overload.
			Point p1 = pt1;
			Point p2 = pt2;
			path.AddLine(p1, p2);
		}
		
		public void Reset()
		{
			path.Reset();
		}

		public void SetMarkers()
		{
			path.SetMarkers();
		}
		#endregion
	}
}

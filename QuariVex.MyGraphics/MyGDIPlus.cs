/*
 * Static helpers that forward drawing, filling and text calls to System.Drawing Graphics and
 * Bitmap, and accept MyPoint and MyGraphicsPath where GDI+ expects its own types. Most methods
 * pass their arguments straight through. Three of them differ. SetPixel on a Graphics draws a 1x1
 * rectangle outline, because Graphics has no per-pixel setter. SetPixel on a Bitmap ignores
 * coordinates outside the image. Fill paints a filled circle centred on a point. The class is
 * abstract and holds no state, so it only groups these static methods.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MyGDIPlus の概要の説明である。
	/// </summary>
	public abstract class MyGDIPlus
	{
		#region GDI+ ラッパー (セット)

		/// <summary>
		/// GDI+ の SetPixel の代わり
		/// </summary>
		public static void SetPixel(Graphics grfx, Pen pen, int x, int y)
		{
			// The area this covers depends on the pen width as well as on the 1x1 size.
			grfx.DrawRectangle(pen, x, y, 1, 1);
		}

		/// <summary>
		/// Coordinates outside 0..Width-1 or 0..Height-1 return silently instead of reaching
		/// Bitmap.SetPixel. For example, on a 10x10 bitmap x = 10 or y = -1 draws nothing.
		/// </summary>
		public static void SetPixel(Bitmap bmp, int x, int y, Color color)
		{
			if(0 > x || bmp.Size.Width - 1 < x ) return;
			if(0 > y || bmp.Size.Height - 1 < y ) return;
			bmp.SetPixel(x, y, color);
		}
		#endregion

		#region GDI+ ラッパー (描画)

		/// <summary>
		/// GDI+ の DrawLine の代わり
		/// </summary>
		public static void DrawLine(Graphics grfx, Pen pen, int x1, int y1, int x2, int y2)
		{
			grfx.DrawLine(pen, x1, y1, x2, y2);
		}

		public static void DrawLine(Graphics grfx, Pen pen, Point pt1, Point pt2 )
		{
			grfx.DrawLine(pen, pt1, pt2);
		}

		public static void DrawLine(Graphics grfx, Pen pen, MyPoint pt1, MyPoint pt2 )
		{
			// Each MyPoint converts implicitly to Point, so this uses the Point overload of
			// Graphics.DrawLine.
			grfx.DrawLine(pen, pt1, pt2);
		}

		/// <summary>
		/// GDI+ の DrawRectangle の代わり
		/// </summary>
		public static void DrawRectangle(Graphics grfx, Pen pen, Rectangle rect)
		{
			grfx.DrawRectangle(pen, rect);
		}
		public static void FillRectangle(Graphics grfx, Brush brush, Rectangle rect)
		{
			grfx.FillRectangle(brush, rect);
		}
		
		/// <summary>
		/// A diameter of zero or less draws nothing. A diameter of 1 fills the 1x1 box whose corner
		/// is at pt. Larger diameters centre the circle on pt: diameter 4 at (10,10) fills the box
		/// (8,8,4,4), and diameter 5 fills (7.5,7.5,5,5).
		/// </summary>
		public static void Fill(Graphics grfx, Color color, MyPoint pt, int diameter)
		{
			if(diameter <= 0) return;

			Brush brush = new SolidBrush(color);
			RectangleF rect;
			if(diameter == 1)
			{
				rect = new RectangleF((float)pt.X, (float)pt.Y, 1, 1);
			}
			else
			{
				rect = new RectangleF(
					(float)(pt.X - diameter/2.0), (float)(pt.Y - diameter/2.0),
					(float)diameter, (float)diameter);
			}

			grfx.FillEllipse(brush, rect);
		}

		public static void DrawPath(Graphics grfx, Pen pen, MyGraphicsPath path)
		{
			// The path converts implicitly to the GraphicsPath it wraps, so GDI+ draws that same
			// object.
			grfx.DrawPath(pen, path);
		}
		#endregion

		#region GDI+ ラッパー (文字列)

		/// <summary>
		/// GDI+ の DrawString の代わり
		/// </summary>
		/// <param name="grfx">描画コンテキスト</param>
		/// <param name="str">表示する文字列</param>
		/// <param name="font">文字のフォント</param>
		/// <param name="brush">文字を描画するためのブラシ</param>
		/// <param name="layoutRectangle">文字列の矩形範囲</param>
		public static void DrawString(
			Graphics grfx,
			string str,
			Font font,
			Brush brush,
			Rectangle layoutRectangle)
		{
			grfx.DrawString(str, font, brush, layoutRectangle);
		}

		public static void DrawString(
			Graphics grfx,
			string str,
			Font font,
			Brush brush,
			Point point)
		{
			// The string is placed with its top-left at point and has no layout rectangle to wrap
			// or clip it.
			grfx.DrawString(str, font, brush, point.X, point.Y);
		}

		public static void DrawString(
			Graphics grfx,
			string str,
			Font font,
			Brush brush,
			Point point,
			StringFormat strfmt)
		{
			grfx.DrawString(str, font, brush, point.X, point.Y, strfmt);
		}

		/// <summary>
		/// GDI+ の MeasureString の代わり
		/// </summary>
		public static SizeF MeasureString(Graphics grfx, string str, Font font)
		{
			return grfx.MeasureString(str, font);
		}
		#endregion
		
	}
}

/*
 * A mutable integer pair exposed as x and y that converts implicitly to and from
 * System.Drawing.Size. MyPoint's + and - operators use it as the offset.
 */
using System.Drawing;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MySize の概要の説明である。
	/// </summary>
	public class MySize
	{
		private Size size;	//	System.Drawing.Size を継承したい

		public MySize(int x, int y)
		{
			size = new Size(x, y);
		}

		public MySize(Size s)
		{
			size = new Size(s.Width, s.Height);
		}

		#region 型変換
		public int x
		{
			get { return size.Width; }
			// Size is a struct, so each setter builds a new Size and keeps the other component.
			set { size = new Size(value, size.Height); }
		}

		public int y
		{
			get { return size.Height; }
			set { size = new Size(size.Width, value); }
		}

		public static implicit operator Size(MySize value)
		{
			return new System.Drawing.Size(value.x, value.y);
		}

		public static implicit operator MySize(Size value)
		{
			return new MySize(value);
		}
		#endregion
	}

}

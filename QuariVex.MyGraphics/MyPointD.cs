/*
 * A mutable pair of double coordinates that starts at (0,0) when built without arguments;
 * Projection returns its projected results in this type.
 */
namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MyPointD の概要の説明である。
	/// </summary>
	public class MyPointD
	{
		private double x;
		private double y;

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

		public MyPointD()
		{
			x = 0;
			y = 0;
		}

		public MyPointD(double _x, double _y)
		{
			x = _x;
			y = _y;
		}

	}
}

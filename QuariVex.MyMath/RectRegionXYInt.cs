namespace QuariVex.MyMath
{
	/// <summary>
	/// 整数インデックスで表した矩形領域（両端を含む）
	/// </summary>
	public class RectRegionXYInt
	{
		private int x0, y0, x1, y1;

		/// <summary>
		/// 矩形領域を作る．x0 &lt;= x1, y0 &lt;= y1 となるように並べ替える
		/// </summary>
		public RectRegionXYInt(int _x0, int _y0, int _x1, int _y1)
		{
			if(_x0<_x1){x0=_x0; x1=_x1;}
			else{x0=_x1; x1=_x0;}
			if(_y0<_y1){y0=_y0; y1=_y1;}
			else{y0=_y1; y1=_y0;}
		}

		public int X0{get{return x0;}}
		public int Y0{get{return y0;}}
		public int X1{get{return x1;}}
		public int Y1{get{return y1;}}
	}
}

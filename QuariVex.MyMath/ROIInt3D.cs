/*
 * Stores an integer rectangle with a selection flag, with corners ordered by the constructor and
 * Set so that X0 ≤ X1 and Y0 ≤ Y1. It classifies the rectangle as a point, line or area, and
 * measures how far valid data inside it rises above or falls below a threshold.
 */
using QuariVex.Data3D;


namespace QuariVex.MyMath
{
	public class ROIInt3D
	{
		private int x0, x1, y0, y1;
		private bool isSelected;

		public ROIInt3D()
		{
			// ROIsInt3D's indexer returns this default for indices past Count. Because all four
			// coordinates are equal, its Dimension is Point.
			x0 = x1 = y0 = y1 = int.MaxValue;
			isSelected = false;
		}

		public ROIInt3D(int _x0, int _y0, int _x1, int _y1, bool _isSelected)
		{
			if(_x0<_x1){x0=_x0; x1=_x1;}
			else{x0=_x1; x1=_x0;}
			if(_y0<_y1){y0=_y0; y1=_y1;}
			else{y0=_y1; y1=_y0;}

			isSelected = _isSelected;
		}

		public int X0{get{return x0;}}
		public int Y0{get{return y0;}}
		public int X1{get{return x1;}}
		public int Y1{get{return y1;}}
		public bool IsSelected{set{isSelected=value;}get{return isSelected;}}

		/// <summary>
		/// Equal coordinates on both axes give Point, and on one axis give Line. For example,
		/// (2,5)-(2,9) is a Line because only x matches. Every branch overwrites None, so None is
		/// never returned.
		/// </summary>
		public SurfDataDimension Dimension
		{
			get
			{
				SurfDataDimension dim = SurfDataDimension.None;
				if (x0==x1 && y0==y1)
				{
					dim=SurfDataDimension.Point;
				}
				else if (x0==x1 || y0==y1)
				{
					dim = SurfDataDimension.Line;
				}
				else
				{
					dim = SurfDataDimension.Area;
				}
				return dim;

			}
		}

		public ROIInt3D Clone()
		{
			ROIInt3D ret = new ROIInt3D();
			CopyTo(ret);
			return ret;
		}

		private void CopyTo(ROIInt3D copy)
		{
			copy.x0 = this.x0;
			copy.x1 = this.x1;
			copy.y0 = this.y0;
			copy.y1 = this.y1;
			copy.isSelected = this.isSelected;
		}

		public void Set(int _x0, int _y0, int _x1, int _y1, bool _isSelected)
		{
			if(_x0<_x1){x0=_x0; x1=_x1;}
			else{x0=_x1; x1=_x0;}
			if(_y0<_y1){y0=_y0; y1=_y1;}
			else{y0=_y1; y1=_y0;}

			isSelected = _isSelected;

		}

		/// <summary>
		/// Works like the 2D version but covers every cell of the inclusive rectangle, scaling by
		/// the cell area PitchX*PitchY. Invalid cells add nothing to either sum.
		/// </summary>
		public void EvaluateAreaInside(Data3DDouble data, double threshold, out double plusArea, out double minusArea)
		{

			double thresholdDatumPlus, thresholdDatumMinus;
			thresholdDatumPlus = thresholdDatumMinus = 0;
			for(int ky=y0; ky<=y1; ky++)
			{
				for(int kx=x0; kx<=x1; kx++)
				{
					if ( data.ZValidOutput(kx, ky))
					{
						if (data[kx,ky] > threshold) thresholdDatumPlus += data[kx,ky]-threshold;
						if (data[kx,ky] < threshold) thresholdDatumMinus += threshold-data[kx,ky];
					}
				}
			}
			plusArea =thresholdDatumPlus * data.PitchX * data.PitchY;
			minusArea =thresholdDatumMinus * data.PitchX * data.PitchY;

		}


	}
}

/*
 * Stores an integer interval with a selection flag, ordered by the constructor and Set so that X0
 * ≤ X1. It measures how far the data on the first row strays above and below a threshold inside
 * that interval.
 */
using QuariVex.Data3D;


namespace QuariVex.MyMath
{
	public class ROIInt2D
	{
		private int x0, x1;
		private bool isSelected;

		public ROIInt2D()
		{
			// ROIsInt2D's indexer returns this default, with both ends at int.MaxValue, for any
			// index at or past Count.
			x0 = x1 = int.MaxValue;
			isSelected = false;
		}

		public ROIInt2D(int _x0, int _x1, bool _isSelected)
		{
			if(_x0<_x1){x0=_x0; x1=_x1;}
			else{x0=_x1; x1=_x0;}
			isSelected = _isSelected;
		}

		public int X0{get{return x0;}}
		public int X1{get{return x1;}}
		public bool IsSelected{set{isSelected=value;}get{return isSelected;}}

		public ROIInt2D Clone()
		{
			return new ROIInt2D(){x0=this.x0, x1=this.x1, isSelected=this.isSelected};
		}

		public void CopyTo(ROIInt2D copy)
		{
			copy.x0 = this.x0;
			copy.x1 = this.x1;
			copy.isSelected = this.isSelected;
		}

		public void Set(int _x0, int _x1, bool _isSelected)
		{
			if(_x0<_x1){x0=_x0; x1=_x1;}
			else{x0=_x1; x1=_x0;}
			isSelected = _isSelected;

		}

		/// <summary>
		/// Over columns X0..X1 inclusive of row LowerBoundY, adds up the excess above the threshold
		/// and the shortfall below it for valid points, then scales each sum by PitchX. For
		/// example, values 3 and 1 with threshold 2 give 1 and 1 before scaling.
		/// </summary>
		public void EvaluateAreaInside(Data3DDouble data, double threshold, out double plusArea, out double minusArea)
		{

			double thresholdDatumPlus, thresholdDatumMinus;
			thresholdDatumPlus = thresholdDatumMinus = 0;
			for(int kx=x0; kx<=x1; kx++)
			{
				if ( data.ZValidOutput(kx, data.LowerBoundY))
				{
					if (data[kx,data.LowerBoundY] > threshold) thresholdDatumPlus += data[kx,data.LowerBoundY]-threshold;
					if (data[kx,data.LowerBoundY] < threshold) thresholdDatumMinus += threshold-data[kx,data.LowerBoundY];
				}
			}
			plusArea =thresholdDatumPlus * data.PitchX;
			minusArea =thresholdDatumMinus * data.PitchX;

		}


    }
}

/*
 * Summarizes height samples as maximum, minimum, peak-to-valley span and mean, counting only
 * points that ZValidOutput accepts. Each constructor stores the name and ends by calling Evaluate.
 * The region overloads first copy the selected cells into a new buffer sized from the region's
 * inclusive bounds.
 */
using System;
using QuariVex.MyMath;
using QuariVex.Data3D;

namespace ProAna3D
{
	public class HeightInfo
	{
		string name;
		public string Name { get { return name; } }

		double max;
		public double Max { get { return max; } }

		double min;
		public double Min { get { return min; } }

		double pv;
		public double PV { get { return pv; } }

		double ave;
		public double Ave { get { return ave; } }



		public HeightInfo(string _name, Data3DDouble data)
		{
			name = _name;

			Evaluate(data);
		}

		public HeightInfo(string _name, Data3DDouble data, ROIInt2D roi)
		{
			name = _name;

			// Bounds are inclusive, so X0=2 and X1=4 give nx=3 columns; only the source's lowest
			// row is read.
			int nx = roi.X1 - roi.X0 + 1;
			Data3DDouble data0 = new Data3DDouble(nx, 1, data.PitchX, data.PitchY);
			int j0 = data0.LowerBoundX, j1 = data0.LowerBoundY, jlast = data0.UpperBoundX;
			int i0 = data.LowerBoundX, i1 = data.LowerBoundY;
			int ix0 = roi.X0;
			for (int j = j0; j <= jlast; j++)
			{
				// The source column is the buffer index plus roi.X0 plus the source's lower X
				// bound.
				data0[j, j1] = data[j + ix0 + i0, i1];
			}
			Evaluate(data0);
		}

		public HeightInfo(string _name, Data3DDouble data, ROIInt3D roi)
		{
			name = _name;

			int nx = roi.X1 - roi.X0 + 1;
			int ny = roi.Y1 - roi.Y0 + 1;
			Data3DDouble data0 = new Data3DDouble(nx, ny, data.PitchX, data.PitchY);
			int j0 = data0.LowerBoundX, i0 = data0.LowerBoundY, jlast = data0.UpperBoundX, ilast = data0.UpperBoundY;
			int ix0 = roi.X0, iy0 = roi.Y0;
			for (int i = i0; i <= ilast; i++)
			{
				for (int j = j0; j <= jlast; j++)
				{
					data0[j, i] = data[j + ix0, i + iy0];
				}
			}
			Evaluate(data0);
		}

		public bool Evaluate(Data3DDouble data)
		{
			int nx = data.DataNumX;
			int ny = data.DataNumY;
			int j0 = data.LowerBoundX, i0 = data.LowerBoundY, jlast = data.UpperBoundX, ilast = data.UpperBoundY;
			double maxv = double.MinValue, minv = double.MaxValue, ssum = 0;
			double z;
			int n = 0;
			for (int i = i0; i <= ilast; i++)
			{
				for (int j = j0; j <= jlast; j++)
				{
					if (!data.ZValidOutput(j, i)) continue;
					n++;
					z = data[j, i];
					maxv = Math.Max(maxv, z);
					minv = Math.Min(minv, z);
					ssum += z;
				}
			}
			// With no valid point, every statistic becomes 0 and false reports that nothing was
			// measured.
			if (n == 0)
			{
				max = min = pv = ave = 0;
				return false;
			}

			max = maxv;
			min = minv;
			// Peak-to-valley span, for example max 5 and min -2 give 7.
			pv = max - min;
			ave = ssum / n;

			return true;
		}
	}
}

/*
 * Computes a unit surface normal for each cell of a Data3DDouble height grid and returns it by
 * position. The constructor copies the source grid. CalcNormalVector then fills three parallel
 * grids, vx, vy and vz, with the normal's components, and GetNormalVector reads them back. Each
 * cell's normal is the average of up to four triangle normals, each formed with two of its
 * neighbours at i+1, j+1, i-1 and j-1. A cell with no usable triangle is marked invalid and holds
 * a zero vector.
 */
using System;
using QuariVex.Data3D;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// NormalVectorData3DDouble の概要の説明である。
	/// </summary>
	public class NormalVectorData3DDouble
	{
		private Data3DDouble vx = new Data3DDouble();
		private Data3DDouble vy = new Data3DDouble();
		private Data3DDouble vz = new Data3DDouble();

		private Data3DDouble data = new Data3DDouble();


		public NormalVectorData3DDouble()
		{
		}

		public NormalVectorData3DDouble(Data3DDouble _data)
		{
			_data.CopyTo(data);
		}

		#region Get Method
		public MyPointD3D GetNormalVector(double x, double y)
		{
			// If any of the three component grids reports ErrorVal at (x,y), the zero vector is
			// returned instead of a partial normal.
			if(vx.ZOutput(x,y) == Data3DDouble.ErrorVal || vy.ZOutput(x,y) == Data3DDouble.ErrorVal || vz.ZOutput(x,y) == Data3DDouble.ErrorVal)
			{
				return new MyPointD3D(0,0,0);
			}

			return new MyPointD3D(vx.ZOutput(x,y), vy.ZOutput(x,y), vz.ZOutput(x,y));
		}

		public void CalcNormalVector()
		{
			CalcNormalVector(1.0);
		}

		/// <summary>
		/// zMag scales the heights before the normals are formed, so 2.0 doubles every slope and
		/// tilts the normals further from the Z axis.
		/// </summary>
		public void CalcNormalVector(double zMag)
		{
			// Fresh grids with the source's counts and pitches replace any earlier result.
			vx = new Data3DDouble(data.DataNumX, data.DataNumY, data.PitchX, data.PitchY);
			vy = new Data3DDouble(data.DataNumX, data.DataNumY, data.PitchX, data.PitchY);
			vz = new Data3DDouble(data.DataNumX, data.DataNumY, data.PitchX, data.PitchY);

			MyPointD3D p0 = new MyPointD3D();
			MyPointD3D p1 = new MyPointD3D();	// 左隣の点
			MyPointD3D p2 = new MyPointD3D();	// 下の点
			MyPointD3D p3 = new MyPointD3D();	// 右隣の点
			MyPointD3D p4 = new MyPointD3D();	// 上の点
			MyPointD3D nv = new MyPointD3D();	// Normal Vector

			for(int j=data.LowerBoundY; j<=data.UpperBoundY; j++)
			{
				for(int i=data.LowerBoundX; i<=data.UpperBoundX; i++)
				{
					// p0 is checked before any neighbour is built, so a cell with no valid height
					// of its own is marked invalid at once.
					MakePoint(p0, i, j, zMag);
					if(!CheckValidPoint(p0))
					{
						SetInvalidValue(i, j);
						continue;
					}
					
					int num = 0;	// 法線ベクトル計算において，ベクトルの計算の回数．これで割って平均ベクトルを計算する

					nv.X = 0;
					nv.Y = 0;
					nv.Z = 0;

					MakePoint(p1, i+1, j, zMag);
					MakePoint(p2, i,   j+1, zMag);
					MakePoint(p3, i-1, j, zMag);
					MakePoint(p4, i,   j-1, zMag);

					// Each pair of adjacent valid neighbours forms a triangle with p0, and CalcV
					// returns that triangle's unit normal. The four pairs cover the four quarters
					// around the cell. An interior cell with all neighbours valid averages four
					// normals, while the cell at both lower bounds only has the p1/p2 pair.
					if(CheckValidPoint(p1) && CheckValidPoint(p2))
					{
						nv += CalcV(p0, p1, p2);
						num++;
					}
					if(CheckValidPoint(p2) && CheckValidPoint(p3))
					{
						nv += CalcV(p0, p2, p3);
						num ++;
					}
					if(CheckValidPoint(p3) && CheckValidPoint(p4))
					{
						nv += CalcV(p0, p3, p4);
						num ++;
					}
					if(CheckValidPoint(p4) && CheckValidPoint(p1))
					{
						nv += CalcV(p0, p4, p1);
						num ++;
					}
					if(num == 0)
					{
						SetInvalidValue(i, j);
						continue;
					}

					// Averaged unit normals are shorter than one unless they agree, so the mean is
					// normalised again. The division by num does not change the direction.
					MyPointD3D nnv = Normalize(nv.X/num, nv.Y/num, nv.Z/num);

					vx[i,j] = nnv.X;
					vy[i,j] = nnv.Y;
					vz[i,j] = nnv.Z;
				}
			}			
		}
		#endregion

		#region private method
		private MyPointD3D Normalize(double _vx, double _vy, double _vz)
		{
			double mag = Math.Sqrt(_vx*_vx + _vy*_vy + _vz*_vz);

			return new MyPointD3D(_vx/mag, _vy/mag, _vz/mag);
		}

		/// <summary>
		/// The three sums are the components of (p2-p1)×(p3-p1). On a flat grid with p1=(0,0,0),
		/// p2=(1,0,0) and p3=(0,1,0) the result is (0,0,1), and the other three neighbour pairs
		/// also give +Z.
		/// </summary>
		private MyPointD3D CalcV(MyPointD3D p1, MyPointD3D p2, MyPointD3D p3)
		{
			double _vx = CalcVx(p1, p2, p3);
			double _vy = CalcVy(p1, p2, p3);
			double _vz = CalcVz(p1, p2, p3);
			return Normalize(_vx, _vy, _vz);
		}

		private double CalcVx(MyPointD3D p1, MyPointD3D p2, MyPointD3D p3)
		{
			return p1.Y*p2.Z - p2.Y*p1.Z + p2.Y*p3.Z - p3.Y*p2.Z + p3.Y*p1.Z - p1.Y*p3.Z;
		}
		private double CalcVy(MyPointD3D p1, MyPointD3D p2, MyPointD3D p3)
		{
			return p1.Z*p2.X - p2.Z*p1.X + p2.Z*p3.X - p3.Z*p2.X + p3.Z*p1.X - p1.Z*p3.X;
		}
		private double CalcVz(MyPointD3D p1, MyPointD3D p2, MyPointD3D p3)
		{
			return p1.X*p2.Y - p2.X*p1.Y + p2.X*p3.Y - p3.X*p2.Y + p3.X*p1.Y - p1.X*p3.Y;
		}

		/// <summary>
		/// MakePoint sets X, Y and Z to Double.MaxValue together for an unusable cell, so checking
		/// X is enough.
		/// </summary>
		private bool CheckValidPoint(MyPointD3D p)
		{
			if(p.X == Double.MaxValue) return false;
			return true;
		}

		private void MakePoint(MyPointD3D p, int x, int y, double zMag)
		{
			if(!CheckValidXY(x,y))
			{
				p.X = p.Y = p.Z = Double.MaxValue;
				return;
			}
			// Positions are measured from the lower bounds in pitch units, so cell (LowerBoundX+2,
			// LowerBoundY) with PitchX 0.5 lies at X = 1.0, Y = 0.
			p.X = (x-data.LowerBoundX) * data.PitchX;
			p.Y = (y-data.LowerBoundY) * data.PitchY;
			p.Z = zMag * data[x, y];
		}

		private bool CheckValidXY(int x, int y)
		{
			// A cell is usable only if it is inside both bounds and the source grid flags its
			// value as valid.
			if(CheckBoundX(x) && CheckBoundY(y) && data.ZValidOutput(x, y)) return true;
			return false;
		}

		private bool CheckBoundX(int x)
		{
			if(x < data.LowerBoundX || x>data.UpperBoundX) return false;
			return true;
		}

		private bool CheckBoundY(int y)
		{
			if(y < data.LowerBoundY || y>data.UpperBoundY) return false;
			return true;
		}

		/// <summary>
		/// Invalid cells get zero in all three grids and are also flagged invalid, which is how
		/// GetNormalVector can later see ErrorVal there.
		/// </summary>
		private void SetInvalidValue(int x, int y)
		{
			vx[x, y] = vy[x, y] = vz[x, y] = 0;
			vx.ZValidInput(x, y, false);
			vy.ZValidInput(x, y, false);
			vz.ZValidInput(x, y, false);
		}
		#endregion
	}
}

/*
 * Projects 3D points to 2D by rotating them thy degrees about Y and thx degrees about X. Paraline
 * then drops the depth, while Perspective divides x and y by a depth factor. Each call stores the
 * rotated and projected values in fields, so Psx and Psy report the latest call, and calls on one
 * instance overwrite each other's results.
 */
using System;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// Projection の概要の説明である。
	/// </summary>
	public class Projection
	{
		/// <summary>
		/// プロジェクションの種類
		/// </summary>
		private ProjectionType prjType = ProjectionType.Paraline;
		/// <summary>
		/// Rotation of X axis
		/// </summary>
		private double thx;			//Rotation of X axis
		private double thy;			//Rotation of Y axis
		private double vpz;			//ViewPoint of Z axis
		/// <summary>
		/// A coordinate which has been rotated.
		/// </summary>
		private double rx;
		private double ry;
		private double rz;
		private double dpz;
		private double psx;			//A coordinate which has been projected.
		private double psy;
		
		public Projection(double Thx, double Thy, double Vpz, ProjectionType PrjType)
		{
			thx = Thx;
			thy = Thy;
			vpz = Vpz;
			prjType = PrjType;
		}

		public double Thx
		{
			get { return thx; }
		}
		public double Thy
		{
			get { return thy; }
		}
		public double Psx
		{
			get { return psx;}
		}
		public double Psy
		{
			get { return psy;}
		}

		/// <summary>
		/// Only the angles, viewpoint and type are copied; the rotated and projected fields in the
		/// target keep their own values.
		/// </summary>
		public void CopyTo(Projection copy)
		{
			copy.thx = thx;
			copy.thy = thy;
			copy.vpz = vpz;
			copy.prjType = prjType;
		}

		public MyPoint CalcProjectedPoint(double dx, double dy, double dz)
		{
			CalcProjectedPointD(dx, dy, dz);
			// The int casts truncate toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
			return new MyPoint((int)psx, (int)psy);
		}

		public MyPointD CalcProjectedPointD(double dx, double dy, double dz)
		{
			if(prjType == ProjectionType.Perspective)
			{
				// Thx and Thy are held in degrees and converted to radians here.
				double	sinx = Math.Sin(thx * Math.PI/180.0);
				double	cosx = Math.Cos(thx * Math.PI/180.0);
				double	siny = Math.Sin(thy * Math.PI/180.0);
				double	cosy = Math.Cos(thy * Math.PI/180.0);

				rx	 = dx * cosy + dz * siny;
				ry   = dx * sinx * siny +  dy * cosx - dz *sinx * cosy;
				dpz  = rz = -dx * cosx * siny + dy * sinx + dz * cosx * cosy;

				// h = 1 - rz/vpz, so a point at rz = 0 is unchanged and one nearer the viewpoint
				// grows. For vpz = 100 and rz = 50, h = 0.5 and rx, ry are doubled. rz equal to
				// vpz makes h zero.
				double	h	 = (-rz/vpz) + 1.0;
				psx = rx/h;
				psy = ry/h;
			}
			else if(prjType == ProjectionType.Paraline)
			{
				double	sinx = Math.Sin(thx * Math.PI/180.0);
				double	cosx = Math.Cos(thx * Math.PI/180.0);
				double	siny = Math.Sin(thy * Math.PI/180.0);
				double	cosy = Math.Cos(thy * Math.PI/180.0);

				// Parallel projection uses the rotated x and y directly; rz is stored in dpz but
				// does not affect the output.
				psx = rx  = dx * cosy + dz * siny;
				psy = ry   = dx * sinx * siny +  dy * cosx - dz * sinx * cosy;
				dpz  = rz = -dx * cosx * siny + dy * sinx + dz * cosx *  cosy;
			}

			// With any other projection type neither branch runs, and the previous psx, psy are
			// returned.
			return new MyPointD(psx, psy);
		}
	}
}

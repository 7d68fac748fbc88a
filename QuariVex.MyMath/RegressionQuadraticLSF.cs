/*
 * Removes a least-squares quadratic surface from height data. RemoveRegression copies the input to
 * the output and builds an ROI validity matrix. Fit then feeds each point that is both valid and
 * allowed by the matrix into QuadraticLSF3D, and Remove subtracts the fitted Z at every valid
 * point.
 */
using System;
using System.Collections.Generic;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	public sealed class RegressionQuadraticLSF
	{
		public static bool RemoveRegression(Data3DDouble dataOriginal, Data3DDouble dataRemoved, ROIsInt3D roi, ROIProcess roiProcess)
		{
			// Copying first means invalid points keep their original values in dataRemoved. If the
			// fit fails, dataRemoved is left as a plain copy.
			dataOriginal.CopyTo(dataRemoved);

			Data3DBool isValidByROI = new Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
			roi.GenerateROIProcessMatrix(isValidByROI,roiProcess);

			QuadraticLSF3D qLSF3D = new QuadraticLSF3D();
			if (!Fit(dataOriginal, isValidByROI, qLSF3D)) return false;
			Remove(dataOriginal, dataRemoved, qLSF3D);

			return true;
		}

		private static bool Fit(Data3DDouble dataOriginal, Data3DBool isValidByROI, QuadraticLSF3D qLSF3D)
		{
			qLSF3D.Initial();
			for(int ky=dataOriginal.LowerBoundY; ky<=dataOriginal.UpperBoundY; ky++)
			{
				for(int kx=dataOriginal.LowerBoundX; kx<=dataOriginal.UpperBoundX; kx++)
				{
					if (dataOriginal.ZValidOutput(kx, ky) && isValidByROI[kx,ky])
					{
						// Points are entered by grid index rather than physical position, so
						// Remove evaluates Z with the same indices.
						qLSF3D.Input(kx,ky,dataOriginal[kx,ky]);
					}
				}
			}

			if(!qLSF3D.Fit())return false;
			return true;
		}

		private static void Remove(Data3DDouble dataOriginal, Data3DDouble dataRemoved, QuadraticLSF3D qLSF3D)
		{
			for(int ky=dataOriginal.LowerBoundY; ky<=dataOriginal.UpperBoundY; ky++)
			{
				for(int kx=dataOriginal.LowerBoundX; kx<=dataOriginal.UpperBoundX; kx++)
				{
					if (dataOriginal.ZValidOutput(kx, ky))
					{
						dataRemoved[kx,ky] = dataOriginal[kx,ky] - qLSF3D.Z(kx,ky);
					}
				}
			}
		}


	}
}

/*
 * Removes a circular-arc trend from height data. The circle is fitted to the first row (y = 0)
 * only, using points that are valid and inside the ROI, and is then subtracted from every valid
 * point. RemoveRegression copies the input into three working buffers and builds a per-point ROI
 * mask. A quadratic fit then seeds the radius, centre and orientation, a coordinate-wise direct
 * search refines them by minimising squared error, and Remove writes the fitted profile and the
 * residual. The fitted parameters, the convexity flag and the mask live in fields shared by these
 * steps, so the steps must run in that order.
 */
using System;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    public class RegressionCircleLine
    {
        /// <summary>
        /// r, x0 and z0 are the circle radius and centre, with x in pitch-scaled units (index times
        /// PitchX) and z in height units.
        /// </summary>
        private double r = 1.0, x0, z0;
        /// <summary>
        /// When true, calcFitCircle uses the upper half of the circle (a bump); when false, the
        /// lower half (a bowl). Only the sign of the quadratic term sets it.
        /// </summary>
        private bool isConvex = true;
        private Data3DDouble dataOriginal, dataRemoved, dataFitCircle;
        private ROIsInt2D roi;
        private ROIProcess roiProcess;
        private Data3DBool isValidByROI;
        /// <summary>
        /// Relative error change below which each one-parameter search, and the outer loop after
        /// its minimum pass count, stop.
        /// </summary>
        private double directSearchTolE = 0.0001;
        /// <summary>
        /// The first step for each parameter is this fraction of its starting value, so a parameter
        /// that starts at zero gets a zero step and never moves.
        /// </summary>
        private double directSearchDeltaInitialRatio = 0.01;

        public double R { get { return r; } set { r = value; } }
        public double X0 { get { return x0; } set { x0 = value; } }
        public double Z0 { get { return z0; } set { z0 = value; } }
        public Data3DDouble DataRemoved { get { return dataRemoved; } set { dataRemoved = value; } }

        public Data3DDouble DataFitCircle { get { return dataFitCircle; } set { dataFitCircle = value; } }

        public ROIsInt2D Roi { get { return roi; } set { roi = value; } }

        public ROIProcess RoiProcess { get { return roiProcess; } set { roiProcess = value; } }

        public RegressionCircleLine()
        {
            dataOriginal = new Data3DDouble();
            dataRemoved = new Data3DDouble();
            dataFitCircle = new Data3DDouble();
            roi = new ROIsInt2D();
            roiProcess = ROIProcess.Fit;
        }

        /// <summary>
        /// OriginalDataに対して正円フィッティング，そのフィッティング結果をOriginalDataから差し引いた結果をRemovedDataに保存する．
        /// 円の半径とx0, z0の初期値は二次曲線フィッティングから得る．
        /// </summary>
        /// <returns>成功したらtrue，失敗したらfalse</returns>
        public bool RemoveRegression(Data3DDouble _dataOriginal, ROIsInt2D _roi, ROIProcess _roiProcess)
        {
            // The input is copied into all three buffers, so points that Remove skips because they
            // are invalid keep their original values in DataRemoved and DataFitCircle.
            _dataOriginal.CopyTo(dataOriginal);
            _dataOriginal.CopyTo(dataRemoved);
            _dataOriginal.CopyTo(dataFitCircle);
            isValidByROI = new Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
            _roi.CopyTo(roi);
            roiProcess = _roiProcess;
            // Fills isValidByROI with the flags that decide, point by point, whether the quadratic
            // seed and calcE use that point.
            roi.GenerateROIProcessMatrix(isValidByROI, roiProcess);

            // On failure the buffers already hold copies of the input, and r, x0 and z0 keep their
            // previous values.
            if (InitialParametersFromQuadratic() == false) return false;
            // FitCircleDirectSearch always returns true, so its result is not checked.
            FitCircleDirectSearch();
            Remove(dataOriginal);
            return true;
        }

        private bool InitialParametersFromQuadratic()
        {
            PolynomialLSF quadratic = new PolynomialLSF(2);
            quadratic.Initial();
            // Only row 0 is sampled, as (x * PitchX, z) pairs for valid, in-ROI x.
            for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    if (dataOriginal.ZValidOutput(x, 0) && isValidByROI[x, 0])
                    {
                        quadratic.Input(x * dataOriginal.PitchX, dataOriginal[x, 0]);
                    }
                }

            if (!quadratic.Fit())
            {
                return false;
            }

            // Taking A[0] and A[1] as the x² and x coefficients, the circle matches the parabola's
            // curvature at its vertex: the radius is 1/(2|a|) and the vertex is at -b/(2a). For
            // example, a = -0.005 gives r = 100. A zero a makes r infinite.
            r = 1.0 / (2.0 * Math.Abs(quadratic.A[0]));
            x0 = -quadratic.A[1] / (2.0 * quadratic.A[0]);
            // The centre sits r away from the vertex on the inside of the curve. For a = -0.005
            // and a vertex height of 2, z0 = 2 - 100 = -98, so the upper arc peaks exactly at the
            // vertex.
            double coefficient = quadratic.A[0] >= 0 ? r : -r;
            z0 = quadratic.FittedY(x0) + coefficient;
            isConvex = quadratic.A[0] >= 0 ? false : true;
            return true;
        }

        private bool FitCircleDirectSearch()
        {
            // With r = 100 the first radius step is 1.
            double deltaR = r * directSearchDeltaInitialRatio;
            double deltax0 = x0 * directSearchDeltaInitialRatio;
            double deltaz0 = z0 * directSearchDeltaInitialRatio;

            // eOld is carried through all three parameter searches and every outer pass, and
            // always holds the error of the current r, x0 and z0.
            double eOld = calcE(r, x0, z0);

            int loopcount = 0;
            while (true)
            {
                // Error at the start of the pass, used only by the outer stop test.
                double eOldall = calcE(r, x0, z0);

                /// Direct Search on r
                double rNew;
                for (; ; )
                {
                    double eNew;
                    rNew = r + deltaR;
                    eNew = calcE(rNew, x0, z0);
                    // The relative change divides by eOld, so an exact fit (eOld = 0) gives NaN;
                    // the loop therefore also stops once eOld is no longer positive.
                    double eChangeRatio = Math.Abs((eNew - eOld) / eOld);

                    if (eOld > eNew)
                    {
                        r = rNew;
                        eOld = eNew;
                    }
                    else
                    {
                        // A trial that does not lower the error reverses the step and shrinks it
                        // to 0.49 of its size, for example 1, -0.49, 0.2401. Steps are never reset
                        // between passes.
                        deltaR *= -0.49;
                    }
                    // The test uses the relative change of the latest trial, whether or not that
                    // trial was accepted.
                    if (eChangeRatio < directSearchTolE || !(eOld > 0.0))
                    {
                        break;
                    }
                }

                /// Direct Search on x0
                double x0New;
                // Same step rule as for r, with r held at its newly accepted value.
                for (; ; )
                {
                    double eNew;
                    x0New = x0 + deltax0;
                    eNew = calcE(r, x0New, z0);
                    double eChangeRatio = Math.Abs((eNew - eOld) / eOld);

                    if (eOld > eNew)
                    {
                        x0 = x0New;
                        eOld = eNew;
                    }
                    else
                    {
                        deltax0 *= -0.49;

                    }
                    if (eChangeRatio < directSearchTolE || !(eOld > 0.0))
                    {
                        break;
                    }
                }

                /// Direct Search on z0
                double z0New;
                for (; ; )
                {
                    double eNew;
                    z0New = z0 + deltaz0;
                    eNew = calcE(r, x0, z0New);
                    double eChangeRatio = Math.Abs((eNew - eOld) / eOld);

                    if (eOld > eNew)
                    {
                        z0 = z0New;
                        eOld = eNew;
                    }
                    else
                    {
                        deltaz0 *= -0.49;

                    }
                    if (eChangeRatio < directSearchTolE || !(eOld > 0.0))
                    {
                        break;
                    }
                }
                double eChangeRatioo = Math.Abs((calcE(r, x0, z0) - eOldall) / eOldall);
                // loopcount is incremented after this test, so at least 12 passes run before
                // convergence can end the loop. A zero starting error ends it at once.
                if (!(eOldall > 0.0) || (loopcount > 10 && eChangeRatioo < directSearchTolE))
                {
                    break;
                }

                loopcount++;
            }

            return true;
        }

        /// <summary>
        /// Sums the squared differences between data and circle over the same row-0, valid, in-ROI
        /// points that seeded the quadratic.
        /// </summary>
        private double calcE(double rTemp, double x0Temp, double z0Temp)
        {
            double e = 0.0;
            for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    if (dataOriginal.ZValidOutput(x, 0) && isValidByROI[x, 0])
                    {
                        double z = dataOriginal[x, 0];
                        double xx = x * dataOriginal.PitchX;
                        double temp = calcFitCircle(xx, rTemp, x0Temp, z0Temp);
                        e += Math.Pow(z - temp, 2.0);
                    }
                }
            return e;
        }

        private double calcFitCircle(double x, double rTemp, double x0Temp, double z0Temp)
        {
            // Points with |x - x0| > r lie beyond the circle and take its value at the edge, z0,
            // so the error and the fitted value stay finite.
            double temp = Math.Sqrt(Math.Max(0.0, rTemp * rTemp - Math.Pow(x - x0Temp, 2.0)));
            return (isConvex ? 1.0 : -1.0) * temp + z0Temp;
        }

        /// <summary>
        /// Applies the circle to every row using x alone, and ignores the ROI. Every row therefore
        /// gets the same profile in DataFitCircle. The parameter shadows the field and is passed
        /// that field.
        /// </summary>
        private void Remove(Data3DDouble dataOriginal)
        {
            for (int y = dataOriginal.LowerBoundY; y <= dataOriginal.UpperBoundY; y++)
                for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    if (dataOriginal.ZValidOutput(x, y))
                    {
                        double xx = x * dataOriginal.PitchX;
                        dataFitCircle[x, y] = calcFitCircle(xx, r, x0, z0);

                        dataRemoved[x, y] = dataOriginal[x, y] - dataFitCircle[x, y];
                    }
                }
        }
    }
}

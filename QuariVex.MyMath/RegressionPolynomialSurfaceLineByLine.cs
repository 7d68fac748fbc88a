/*
 * Removes a fitted polynomial from a surface one line at a time: RemoveRegression copies the input
 * and picks a direction, and RemoveRegressionLine walks every row (X) or column (Y). For each line
 * it copies values and validity flags into a one-row profile, reduces the 3D ROIs to that line,
 * and has RegressionPolynomialLine fit and subtract the polynomial. It then writes the residual
 * and its validity back into the output. XY runs the X pass and then the Y pass on its result, and
 * a failure on any line makes the whole call return false.
 */
using System;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 表面のデータから，次数の指定した多項式に近似させて，減算する処理．fit対象の曲線に対して行単位で行う．
    /// </summary>
    public sealed class RegressionPolynomialSurfaceLineByLine
    {
        /// <summary>
        /// Returns true only when every line of every pass fits; the same degree is used for each
        /// line.
        /// </summary>
        public static bool RemoveRegression(Data3DDouble dataOriginal,
                                            Data3DDouble dataRemoved,
                                            int degreeOfPolynomial, 
                                            ROIsInt3D roi, ROIProcess roiProcess,
                                            RegressionPolynomialSurfaceLineByLineDirection direction)
        {
            // On every failure path, dataRemoved holds at least this plain copy of the input.
            dataOriginal.CopyTo(dataRemoved);
            if (direction == RegressionPolynomialSurfaceLineByLineDirection.X ||
                direction == RegressionPolynomialSurfaceLineByLineDirection.Y)
            {
                // With one direction the residual is written straight into dataRemoved, with no
                // intermediate copy.
                return RemoveRegressionLine(dataOriginal, dataRemoved, degreeOfPolynomial, roi, roiProcess, direction);
            }
            else if (direction == RegressionPolynomialSurfaceLineByLineDirection.XY)
            {
                // The X pass writes into a clone, so points it skips keep their original values
                // before the Y pass reads them.
                Data3DDouble dataTemp = dataOriginal.Clone(); 
                if (!RemoveRegressionLine(dataOriginal, dataTemp, degreeOfPolynomial, roi, roiProcess, RegressionPolynomialSurfaceLineByLineDirection.X))
                    return false;
                // The Y pass fits the X-flattened data, so XY removes a per-row polynomial first,
                // then a per-column polynomial from the result.
                if (!RemoveRegressionLine(dataTemp, dataRemoved, degreeOfPolynomial, roi, roiProcess, RegressionPolynomialSurfaceLineByLineDirection.Y))
                    return false;
                return true;
            }
            // Any other direction leaves dataRemoved as the plain copy made above and reports
            // failure.
            return false;
        }
        /// <summary>
        /// dataOriginal is only read and dataRemoved is only written, so the XY path can chain two
        /// calls through dataTemp.
        /// </summary>
        private static bool RemoveRegressionLine(Data3DDouble dataOriginal,
                                            Data3DDouble dataRemoved,
                                            int degreeOfPolynomial,
                                            ROIsInt3D roi, ROIProcess roiProcess,
                                            RegressionPolynomialSurfaceLineByLineDirection direction)
        {
            // l1 runs along the line being fitted and l2 selects the line. For a 5 by 3 grid and
            // direction X, there are 3 lines of 5 points each.
            int l1Start, l1End, l2Start, l2End;
            if (direction == RegressionPolynomialSurfaceLineByLineDirection.X)
            {
                l1Start = dataOriginal.LowerBoundX;
                l1End = dataOriginal.UpperBoundX;
                l2Start = dataOriginal.LowerBoundY;
                l2End = dataOriginal.UpperBoundY;
            }
            else if(direction == RegressionPolynomialSurfaceLineByLineDirection.Y)
            {
                l1Start = dataOriginal.LowerBoundY;
                l1End = dataOriginal.UpperBoundY;
                l2Start = dataOriginal.LowerBoundX;
                l2End = dataOriginal.UpperBoundX;
            }
            else return false;

            // Each line is fitted on its own, so a trend shared across lines is not removed as one
            // surface.
            for (int l2 = l2Start; l2 <= l2End; l2++)
            {
                /// l1が変化するトレース
                Data3DDouble profile = new Data3DDouble(l1End - l1Start + 1, 1);
                for (int l1 = l1Start; l1 <= l1End; l1++)
                {
                    if (direction == RegressionPolynomialSurfaceLineByLineDirection.X)
                    {
                        // In the X direction, profile position l1 holds data point (l1, l2).
                        profile[l1, profile.LowerBoundY] = dataOriginal[l1, l2];
                        profile.ZValidInput(l1, profile.LowerBoundY, dataOriginal.ZValidOutput(l1, l2));
                    }
                    else if (direction == RegressionPolynomialSurfaceLineByLineDirection.Y)
                    {
                        // In the Y direction, the same profile position reads the transposed point
                        // (l2, l1), so a column is laid out like a row.
                        profile[l1, profile.LowerBoundY] = dataOriginal[l2, l1];
                        profile.ZValidInput(l1, profile.LowerBoundY, dataOriginal.ZValidOutput(l2, l1));
                    }
                }

                /// profileに対するROIsの生成
                ROIsInt2D roiP = new ROIsInt2D();
                // Only ROIs crossing the current line are kept, projected to their extent along
                // the line; a line crossed by no ROI gets an empty ROI set.
                for (int r = 0; r < roi.Count; r++)
                {
                    if (direction == RegressionPolynomialSurfaceLineByLineDirection.X)
                    {
                        // An ROI counts for row l2 only when its Y range, inclusive at both ends,
                        // contains l2. Its X range then limits the points on that row.
                        if (roi[r].Y0 <= l2 && l2 <= roi[r].Y1)
                        {
                            roiP.AddROI(roi[r].X0, roi[r].X1, roi[r].IsSelected);
                        }
                    }
                    else if(direction == RegressionPolynomialSurfaceLineByLineDirection.Y)
                    {
                        // Here the test is on the X range, and the Y range becomes the ROI along
                        // the column.
                        if (roi[r].X0 <= l2 && l2 <= roi[r].X1)
                        {
                            roiP.AddROI(roi[r].Y0, roi[r].Y1, roi[r].IsSelected);
                        }
                    }
                }

                // RegressionPolynomialLine copies the profile into this array first, so points it
                // does not fit keep their profile values.
                Data3DDouble profileRemoved = new Data3DDouble(l1End - l1Start + 1, 1);
                /// profileに対して多項式回帰の実施 
                if (RegressionPolynomialLine.RemoveRegression(profile, profileRemoved, degreeOfPolynomial, roiP, roiProcess) == false)
                {
                    // Lines handled before this one have already been written to dataRemoved, so
                    // the output can be partly flattened when false is returned.
                    return false;
                }

                /// remに転写
                for (int x = l1Start; x <= l1End; x++)
                {
                    if (direction == RegressionPolynomialSurfaceLineByLineDirection.X)
                    {
                        dataRemoved[x, l2] = profileRemoved[x, profileRemoved.LowerBoundY];
                        // The validity flag is copied back along with the value, so the result's
                        // validity follows the per-line result.
                        dataRemoved.ZValidInput(x, l2, profileRemoved.ZValidOutput(x, profileRemoved.LowerBoundY));
                    }
                    else if (direction == RegressionPolynomialSurfaceLineByLineDirection.Y)
                    {
                        // The write-back uses the same transpose as the read, which puts each
                        // residual back at (l2, x).
                        dataRemoved[l2, x] = profileRemoved[x, profileRemoved.LowerBoundY];
                        dataRemoved.ZValidInput(l2, x, profileRemoved.ZValidOutput(x, profileRemoved.LowerBoundY));
                    }
                }
            }
            return true;
        }
    }
}

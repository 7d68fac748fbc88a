/*
 * Splits a height map into hill regions by steepest-ascent tracing, or into valley regions by
 * doing the same with heights negated. It then fits a quadratic surface for each region, filters
 * the fits, and reports the count, density and statistics. ExecuteEvaluation reads the settings
 * and runs FindAsperityPits once per requested sign. Both passes append to the shared asperityPits
 * list and mark the shared removedArea mask. ExecuteEvaluation then derives the evaluated area and
 * each feature's nearest distance. ResultTextOutput only formats what the last ExecuteEvaluation
 * left in asperityPits and evaluatedArea, so it belongs after a successful evaluation.
 */
using System;
using System.Collections.Generic;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 離散領域による凸部（凹部）解析（Discrete Area Analysis）
    ///		1. 面を凸部ごとの離散領域に分ける：各点から周囲8点のうち最も急に登る点へたどり、行き着いた極大点（サミット）の領域とする
    ///		   （凹部は高さを反転して同じように極小点の領域を求める）
    ///		2. 領域を囲む矩形内の点に2次曲面をフィットし（AsperityPit）、中心・曲率半径・サミット高さを得る
    ///		3. 曲率半径の符号（RadiusSigns）と各条件で凸部（凹部）を選び、面積・最近接距離・統計量を求める
    /// 使い方
    ///		AsperityPitEvaluator(data);で初期化し、条件を設定してExecuteEvaluation(out message);、ResultTextOutput(...);で結果を得る．
    /// </summary>
    public class AsperityPitEvaluator
    {
        private Data3DDouble data;
        private AsperityPitRadiusSigns radiusSigns = AsperityPitRadiusSigns.Plus;
        private bool doRadiusLimitApply = false;
        private double radiusLimitSigmaCoef = 3.0;
        private bool doRemoveEdgeRegin = false;
        private bool doRemoveSummitOutOfRegion = false;
        private bool doHeightLimitApply = false;
        private double heightLimitSigmaCoef = 3.0;

        /// <summary>
        /// Features from the last ExecuteEvaluation. When both signs are requested, asperities come
        /// before pits, and ResultTextOutput numbers its rows in this order.
        /// </summary>
        private List<AsperityPit> asperityPits = new List<AsperityPit>();
        /// <summary>
        /// Area of the valid points minus the points of removed edge regions, in XY units squared.
        /// It is the denominator of the reported density.
        /// </summary>
        private double evaluatedArea;

        /// <summary>
        /// 採用する曲率半径の符号．Plus: 凸部（正の半径）、Minus: 凹部（負の半径）、Plus | Minus: 両方
        /// </summary>
        public AsperityPitRadiusSigns RadiusSigns { get { return radiusSigns; } set { radiusSigns = value; } }
        /// <summary>
        /// 曲率半径（R = ±√(R1 R2)）が平均 ± RadiusLimitSigmaCoef × 標準偏差 の外にあるものを除くかどうか
        /// </summary>
        public bool DoRadiusLimitApply { get { return doRadiusLimitApply; } set { doRadiusLimitApply = value; } }
        public double RadiusLimitSigmaCoef { get { return radiusLimitSigmaCoef; } set { radiusLimitSigmaCoef = value; } }
        /// <summary>
        /// データの端に接する領域を除くかどうか（除いた領域の面積は評価面積からも除く）
        /// </summary>
        public bool DoRemoveEdgeRegin { get { return doRemoveEdgeRegin; } set { doRemoveEdgeRegin = value; } }
        /// <summary>
        /// フィットした中心が領域の矩形の外にあるものを除くかどうか
        /// </summary>
        public bool DoRemoveSummitOutOfRegion { get { return doRemoveSummitOutOfRegion; } set { doRemoveSummitOutOfRegion = value; } }
        /// <summary>
        /// サミット高さが平均 ± HeightLimitSigmaCoef × 標準偏差 の外にあるものを除くかどうか
        /// </summary>
        public bool DoHeightLimitApply { get { return doHeightLimitApply; } set { doHeightLimitApply = value; } }
        public double HeightLimitSigmaCoef { get { return heightLimitSigmaCoef; } set { heightLimitSigmaCoef = value; } }

        public AsperityPitEvaluator(Data3DDouble _data)
        {
            data = _data;
        }

        /// <summary>
        /// 解析を行う．凸部（凹部）が1つも残らなければmessageに理由を入れてfalse
        /// </summary>
        public bool ExecuteEvaluation(out string message)
        {
            message = "";
            asperityPits.Clear();
            // One mask serves both passes, so a point marked by either pass is counted only once
            // below. Only edge-region removal marks points in it.
            bool[,] removedArea = new bool[data.DataNumX, data.DataNumY];
            if ((radiusSigns & AsperityPitRadiusSigns.Plus) != 0)
            {
                FindAsperityPits(1.0, removedArea);
            }
            if ((radiusSigns & AsperityPitRadiusSigns.Minus) != 0)
            {
                FindAsperityPits(-1.0, removedArea);
            }
            if (asperityPits.Count == 0)
            {
                message = "No asperity/pit was found under these conditions.";
                return false;
            }

            int removedCount = 0;
            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
            {
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    // Only valid points are counted, matching TotalValidNumber. Example: 10000
                    // valid points with 400 removed at pitch 0.5 by 0.5 give 9600 × 0.25 = 2400.
                    if (data.ZValidOutput(i, j) && removedArea[i, j])
                    {
                        removedCount++;
                    }
                }
            }
            evaluatedArea = (data.TotalValidNumber - removedCount) * data.PitchX * data.PitchY;

            foreach (AsperityPit ap in asperityPits)
            {
                double nearest = double.NaN;
                foreach (AsperityPit other in asperityPits)
                {
                    // Distances are taken only between features whose RadiusMajor has the same
                    // sign, so asperities and pits each find the nearest of their own kind. A
                    // feature with no partner keeps NaN.
                    if (other == ap || Math.Sign(other.RadiusMajor) != Math.Sign(ap.RadiusMajor))
                    {
                        continue;
                    }
                    // Euclidean distance between fitted centres, brute force over all pairs, so
                    // the cost grows with the square of the count.
                    double d = Math.Sqrt((other.LocX - ap.LocX) * (other.LocX - ap.LocX) + (other.LocY - ap.LocY) * (other.LocY - ap.LocY));
                    if (double.IsNaN(nearest) || d < nearest)
                    {
                        nearest = d;
                    }
                }
                ap.NearestDistance = nearest;
            }
            return true;
        }

        /// <summary>
        /// 離散領域を求め、領域ごとにAsperityPitを作って条件で選ぶ．sign = 1 で極大、-1 で極小
        /// </summary>
        private void FindAsperityPits(double sign, bool[,] removedArea)
        {
            int nX = data.DataNumX;
            int nY = data.DataNumY;
            // Valid points from the highest (sign * z) down: each point's uphill neighbour is labelled first.
            List<int> order = new List<int>();
            for (int j = 0; j < nY; j++)
            {
                for (int i = 0; i < nX; i++)
                {
                    if (data.ZValidOutput(i, j))
                    {
                        order.Add(j * nX + i);
                    }
                }
            }
            // Sorting descending by sign*z matters because an uphill neighbour must be strictly
            // higher, so it has already been labelled when its lower neighbour is reached. Points
            // with equal heights are never chosen as uphill, so their relative order does not
            // matter.
            order.Sort(delegate (int a, int b) { return (sign * data[b % nX, b / nX]).CompareTo(sign * data[a % nX, a / nX]); });

            // A label of -1 marks a point that no summit reaches. This covers invalid points,
            // plateau points with no lower neighbour, and points whose steepest climb leads to
            // such a point.
            int[] label = new int[nX * nY];
            for (int k = 0; k < label.Length; k++)
            {
                label[k] = -1;
            }
            List<int[]> bounds = new List<int[]>();    // x0, y0, x1, y1, point count, touches edge
            // Slopes are divided by the true step length. With PitchX 1 and PitchY 2, a neighbour
            // 1 higher gives slope 1 along x, 0.5 along y and about 0.447 diagonally, so the x
            // neighbour wins.
            double diagonal = Math.Sqrt(data.PitchX * data.PitchX + data.PitchY * data.PitchY);
            foreach (int p in order)
            {
                int i = p % nX;
                int j = p / nX;
                double z = sign * data[i, j];
                // Because steepest starts at 0, only strictly higher neighbours can be chosen, and
                // equal heights never link two points.
                double steepest = 0.0;
                int up = -1;
                for (int dj = -1; dj <= 1; dj++)
                {
                    for (int di = -1; di <= 1; di++)
                    {
                        // Validity is checked before the height read, so any neighbour that the
                        // check rejects is never read.
                        if ((di == 0 && dj == 0) || !data.ZValidOutput(i + di, j + dj))
                        {
                            continue;
                        }
                        double dist = (di != 0 && dj != 0) ? diagonal : (di != 0 ? data.PitchX : data.PitchY);
                        double slope = (sign * data[i + di, j + dj] - z) / dist;
                        // The strict comparison keeps the first of equal slopes in scan order,
                        // which runs dj then di, each from -1 to 1.
                        if (slope > steepest)
                        {
                            steepest = slope;
                            up = (j + dj) * nX + i + di;
                        }
                    }
                }
                // Takes over the region of the steepest uphill neighbour, which may itself be -1.
                // The label array uses the same j*nX+i index as order.
                if (up >= 0)
                {
                    label[p] = label[up];
                }
                else if (HasLowerNeighbour(i, j, sign))
                {
                    // No neighbour is higher and at least one is lower: a summit (pit bottom).
                    label[p] = bounds.Count;
                    // The rectangle starts at the summit itself. The shared update below fills the
                    // point count and edge flag, so the summit is counted exactly once.
                    bounds.Add(new int[] { i, j, i, j, 0, 0 });
                }
                if (label[p] < 0)
                {
                    continue;
                }
                int[] b = bounds[label[p]];
                b[0] = Math.Min(b[0], i);
                b[1] = Math.Min(b[1], j);
                b[2] = Math.Max(b[2], i);
                b[3] = Math.Max(b[3], j);
                b[4]++;
                // The edge flag is set when any member lies on the grid border, not when a member
                // lies next to an invalid point.
                if (i == 0 || j == 0 || i == nX - 1 || j == nY - 1)
                {
                    b[5] = 1;
                }
            }

            // Every member of an edge region, not only its border points, is marked, so the whole
            // region leaves evaluatedArea.
            if (doRemoveEdgeRegin)
            {
                for (int p = 0; p < label.Length; p++)
                {
                    if (label[p] >= 0 && bounds[label[p]][5] == 1)
                    {
                        removedArea[p % nX, p / nX] = true;
                    }
                }
            }
            List<AsperityPit> found = new List<AsperityPit>();
            for (int n = 0; n < bounds.Count; n++)
            {
                int[] b = bounds[n];
                RectRegionXYInt region = new RectRegionXYInt(b[0], b[1], b[2], b[3]);
                if (doRemoveEdgeRegin && b[5] == 1)
                {
                    continue;
                }
                // Only the bounding rectangle is handed to the fit, not the member list. Example:
                // in the pit pass (sign -1), R1 = -5 and R2 = -3 give 5 and 3, both positive, so
                // the fit is kept. A NaN radius fails both comparisons and is dropped.
                AsperityPit ap = new AsperityPit(data, region);
                // Both principal radii must have the sign asked for (this also drops saddles and fits without a centre).
                if (!(sign * ap.RadiusMajor > 0 && sign * ap.RadiusMinor > 0))
                {
                    continue;
                }
                // LocX and LocY are compared with index times pitch, so they share those length
                // units with the origin at index 0. A centre lying exactly on the rectangle edge
                // counts as inside.
                if (doRemoveSummitOutOfRegion
                    && (ap.LocX < region.X0 * data.PitchX || ap.LocX > region.X1 * data.PitchX
                    || ap.LocY < region.Y0 * data.PitchY || ap.LocY > region.Y1 * data.PitchY))
                {
                    continue;
                }
                // Area counts only the points labelled to this region, not the whole rectangle.
                // For example, 30 points at pitch 0.5 by 0.5 give 7.5.
                ap.Area = b[4] * data.PitchX * data.PitchY;
                found.Add(ap);
            }
            // The limits are taken over asperities and pits separately.
            if (doRadiusLimitApply)
            {
                // The radius limit runs first, so the height limit's mean and SD come only from
                // its survivors. Swapping the two steps can change which features remain.
                ApplyLimit(found, delegate (AsperityPit ap) { return Radius(ap); }, radiusLimitSigmaCoef);
            }
            if (doHeightLimitApply)
            {
                ApplyLimit(found, delegate (AsperityPit ap) { return ap.SummitZ; }, heightLimitSigmaCoef);
            }
            // These are appended after any features kept by the earlier pass of the same
            // evaluation.
            asperityPits.AddRange(found);
        }

        /// <summary>
        /// True when some valid 8-neighbour is strictly lower in sign*z. The centre point is also
        /// tested, but it can never be lower than itself.
        /// </summary>
        private bool HasLowerNeighbour(int i, int j, double sign)
        {
            for (int dj = -1; dj <= 1; dj++)
            {
                for (int di = -1; di <= 1; di++)
                {
                    if (data.ZValidOutput(i + di, j + dj) && sign * data[i + di, j + dj] < sign * data[i, j])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 代表の曲率半径 ±√(R1 R2)（符号はR1の符号）
        /// </summary>
        private static double Radius(AsperityPit ap)
        {
            // Every feature that passed the sign check has both radii of the same sign, so the
            // product is positive. Example: R1 = -4 and R2 = -9 give -1 × √36 = -6.
            return Math.Sign(ap.RadiusMajor) * Math.Sqrt(ap.RadiusMajor * ap.RadiusMinor);
        }

        /// <summary>
        /// valueが平均 ± coef × 標準偏差 の外にあるものを除く
        /// </summary>
        private static void ApplyLimit(List<AsperityPit> found, Func<AsperityPit, double> value, double coef)
        {
            // An empty list returns early, because the mean of no values would be 0/0.
            if (found.Count == 0)
            {
                return;
            }
            double[] values = found.ConvertAll(new Converter<AsperityPit, double>(value)).ToArray();
            double ave = CMyMath.CalcAverage(values);
            double sd = CMyMath.CalcSD(values);
            // Example with coef 1 and values 1, 2, 3, 10: the mean is 4 and the population SD is
            // √12.5 ≈ 3.54. Then |10 - 4| = 6 is removed and |1 - 4| = 3 is kept. If all values
            // are equal the SD is 0 and nothing is removed.
            found.RemoveAll(delegate (AsperityPit ap) { return Math.Abs(value(ap) - ave) > coef * sd; });
        }

        /// <summary>
        /// 結果の文字列（条件、数と密度、統計量、凸部（凹部）ごとの値）．値は有効数字significantFigure桁
        /// </summary>
        public string ResultTextOutput(Unit unitXY, Unit unitZ, int significantFigure)
        {
            // The area and density units are built from the XY unit's prefix and string with 2 and
            // -2. They are used for the Area column and the density line.
            Unit unitArea = new Unit(unitXY.Prefix, unitXY.UnitString, 2);
            Unit unitDensity = new Unit(unitXY.Prefix, unitXY.UnitString, -2);
            string s = "Asperity/Pit Discrete Area Analysis\n";
            string signs = "";
            if ((radiusSigns & AsperityPitRadiusSigns.Plus) != 0)
            {
                signs += "Plus ";
            }
            if ((radiusSigns & AsperityPitRadiusSigns.Minus) != 0)
            {
                signs += "Minus";
            }
            s += "Radius Signs\t" + signs.Trim() + "\n";
            s += "Radius Limit\t" + (doRadiusLimitApply ? "+-" + radiusLimitSigmaCoef + "sigma" : "Off") + "\n";
            s += "Remove Edge Region\t" + doRemoveEdgeRegin + "\n";
            s += "Remove Summit Out Of Region\t" + doRemoveSummitOutOfRegion + "\n";
            s += "Height Limit\t" + (doHeightLimitApply ? "+-" + heightLimitSigmaCoef + "sigma" : "Off") + "\n";
            s += "\n";
            s += "Number\t" + asperityPits.Count + "\n";
            s += string.Format("Density[{0}]\t{1}\n", unitDensity.FullUnitString,
                CMyMath.Csfig(unitDensity.ConvertFromNone(asperityPits.Count / evaluatedArea), significantFigure));
            s += "\n";

            string[] names = { "Summit Height", "R1", "R2", "R", "Area", "Nearest Distance" };
            Unit[] units = { unitZ, unitXY, unitXY, unitXY, unitArea, unitXY };
            // values[k][n] holds quantity k of feature n and is filled once. It serves both the
            // statistics block and the per-feature table, so names, units and this array must stay
            // aligned by index.
            double[][] values = new double[names.Length][];
            for (int k = 0; k < names.Length; k++)
            {
                values[k] = new double[asperityPits.Count];
            }
            for (int n = 0; n < asperityPits.Count; n++)
            {
                AsperityPit ap = asperityPits[n];
                values[0][n] = ap.SummitZ;
                values[1][n] = ap.RadiusMajor;
                values[2][n] = ap.RadiusMinor;
                values[3][n] = Radius(ap);
                values[4][n] = ap.Area;
                // Nearest Distance can be NaN, and a NaN then carries into that column's Average
                // and SD.
                values[5][n] = ap.NearestDistance;
            }
            s += "\tAverage\tSD\tMin\tMax\n";
            for (int k = 0; k < names.Length; k++)
            {
                s += string.Format("{0}[{1}]", names[k], units[k].FullUnitString);
                // CalcSD gives the population deviation, dividing by N.
                double[] stat = { CMyMath.CalcAverage(values[k]), CMyMath.CalcSD(values[k]), CMyMath.CalcMin(values[k]), CMyMath.CalcMax(values[k]) };
                foreach (double v in stat)
                {
                    s += "\t" + CMyMath.Csfig(units[k].ConvertFromNone(v), significantFigure);
                }
                s += "\n";
            }
            s += "\n";

            s += string.Format("No.\tX[{0}]\tY[{0}]", unitXY.FullUnitString);
            for (int k = 0; k < names.Length; k++)
            {
                s += string.Format("\t{0}[{1}]", names[k], units[k].FullUnitString);
            }
            s += "\n";
            for (int n = 0; n < asperityPits.Count; n++)
            {
                // Rows are numbered from 1 in asperityPits order, with the fitted centre as X and
                // Y.
                s += string.Format("{0}\t{1}\t{2}", n + 1,
                    CMyMath.Csfig(unitXY.ConvertFromNone(asperityPits[n].LocX), significantFigure),
                    CMyMath.Csfig(unitXY.ConvertFromNone(asperityPits[n].LocY), significantFigure));
                for (int k = 0; k < names.Length; k++)
                {
                    s += "\t" + CMyMath.Csfig(units[k].ConvertFromNone(values[k][n]), significantFigure);
                }
                s += "\n";
            }
            return s;
        }
    }
}

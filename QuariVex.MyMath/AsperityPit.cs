/*
 * Describes one bump or pit of a Data3DDouble surface by fitting a quadratic surface to points of
 * a rectangular region and reading shape values from that fit. The constructor feeds each accepted
 * grid point, scaled by the pitches, into a QuadraticLSF3D and then calls Fit once. The radii,
 * centre and summit properties all read from that fitted object afterwards. NearestDistance and
 * Area are plain stored values that callers set.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath {
    /// <summary>
    /// 凸部（凹部）を構成する要素が入っている（Assumed internal use only）
    /// </summary>
    public class AsperityPit {
        private double nearestDistance;
        private QuadraticLSF3D fittedQuadric;
        private RectRegionXYInt region;
        private double area;

        /// <summary>
        /// Reports the type of the fitted quadric; the radius properties below return the fitted
        /// radii with their sign reversed.
        /// </summary>
        public Quadratic3DType FittedQuadraticType { get { return fittedQuadric.Type; } }
        /// <summary>
        /// 極大（極小）曲率半径（極大部のピーク値　極小部の谷値）
        /// </summary>
        public double RadiusMajor { get { return -fittedQuadric.RadiusMajor; } }
        /// <summary>
        /// 極小（極大）曲率半径（極大部の幅方向成分　極小部の幅方向成分）
        /// </summary>
        public double RadiusMinor { get { return -fittedQuadric.RadiusMinor; } }
        /// <summary>
        /// 中心位置
        /// </summary>
        public double LocX { get { return fittedQuadric.X0; } }
        /// <summary>
        /// 中心位置
        /// </summary>
        public double LocY { get { return fittedQuadric.Y0; } }
        /// <summary>
        /// ピーク部のz座標
        /// </summary>
        public double SummitZ { get { return fittedQuadric.Z(LocX, LocY); } }

        /// <summary>
        /// 最近接距離
        /// </summary>
        public double NearestDistance { get { return nearestDistance; } set { nearestDistance = value; } }

        public double Area { get { return area; } set { area = value; } }

        /// <summary>
        /// Asperity（もしくはPitとしてふるまう）をData3DDoubleのデータから見つけてくる
        /// （ここではmodularに構成するため、丁寧にはやっていない：開発者用プログラム）
        /// </summary>
        public AsperityPit(Data3DDouble data, RectRegionXYInt _region) {
            region = _region;
            fittedQuadric = new QuadraticLSF3D();
            // Both region bounds are inclusive, and the grid indices are multiplied by the
            // pitches, so the fit receives physical x and y.
            for (int yn = region.Y0; yn <= region.Y1; yn++) {
                for (int xn = region.X0; xn <= region.X1; xn++) {
                    if (CheckFitPoint(data, xn, yn)) {
                        fittedQuadric.Input(xn * data.PitchX, yn * data.PitchY, data[xn, yn]);
                    }
                }
            }
            // Fit runs once, after all points have been added, and the properties read its
            // results.
            fittedQuadric.Fit();
        }

        private bool CheckFitPoint(Data3DDouble data, int x, int y) {
            // input point must have valid value.
            if (!data.ZValidOutput(x, y)) {
                return false;
            }

            // check 8-points around
            for (int yn = -1; yn <= 1; yn++) {
                for (int xn = -1; xn <= 1; xn++) {
                    int xx = x + xn;
                    int yy = y + xn;
                    // Neighbours outside the data bounds are skipped instead of being read.
                    if (xx < data.LowerBoundX || xx > data.UpperBoundX
                        || yy < data.LowerBoundY || yy > data.UpperBoundY)
                        continue;
                    if (data.ZValidOutput(xx, yy)) {
                        return true;
                    }
                }
            }

            return false;

        }
    }
}

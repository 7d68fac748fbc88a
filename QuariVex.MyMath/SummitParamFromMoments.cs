/*
 * Base class that estimates summit or peak statistics of a height map from three moments. Calc
 * takes m0 as the square of ZSD and asks the derived class for m2 and m4 through
 * CalcDerivativeMoments, which can use AddDifferences to build them. GetResultString then applies
 * the surface or profile formulas and formats the results. The calculated flag ties the two
 * together, so results are printed only after the latest Calc succeeded.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// ランダム過程モデル（Nayak 1971, McCool 1986）による、スペクトルモーメント m0, m2, m4 からの凸部（サミット）パラメータ
    ///		m0: 高さの分散、m2: 傾き（1階微分）の2乗平均、m4: 2階微分の2乗平均、α = m0 m4 / m2^2
    ///	面（等方性ガウス面）
    ///		サミット密度 m4 / (6π√3 m2)、平均サミット曲率 (8/3)√(m4/π)、
    ///		サミット高さの標準偏差 √(1 - 0.8968/α) √m0、平均サミット高さ 4√(m0/(πα))
    ///	プロファイル（1行のデータ、ガウス過程の極大：Rice, Longuet-Higgins）
    ///		ピーク密度 √(m4/m2) / 2π、平均ピーク曲率 √(π m4 / 2)、
    ///		ピーク高さの標準偏差 √(1 - (π/2 - 1)/α) √m0、平均ピーク高さ √(π/2) √(m0/α)
    /// m2, m4 の求め方は派生クラスで決める．
    /// </summary>
    public abstract class SummitParamFromMoments
    {
        protected Data3DDouble data;
        private double m0, m2, m4;
        private bool calculated = false;

        protected SummitParamFromMoments(Data3DDouble _data)
        {
            data = _data;
        }

        /// <summary>
        /// 結果の表題
        /// </summary>
        protected abstract string Title { get; }

        /// <summary>
        /// m2（傾きの2乗平均）と m4（2階微分の2乗平均）を求める．差分の取れる点がなければfalse
        /// </summary>
        protected abstract bool CalcDerivativeMoments(out double _m2, out double _m4);

        /// <summary>
        /// モーメントを求める．有効な点がない、またはモーメントが正でなければfalse
        /// </summary>
        public bool Calc()
        {
            // Cleared first so that a failed recalculation hides the results of an earlier run.
            calculated = false;
            if (data.TotalValidNumber == 0)
            {
                return false;
            }
            double sd = data.ZSD();
            m0 = sd * sd;
            // All three moments must be positive, since m2 is a divisor and α = m0 m4/m2² enters
            // the square roots.
            if (!CalcDerivativeMoments(out m2, out m4) || m0 <= 0 || m2 <= 0 || m4 <= 0)
            {
                return false;
            }
            calculated = true;
            return true;
        }

        /// <summary>
        /// 中心差分による傾きと2階微分の2乗を加える（3点 z-, z0, z+ が有効なとき、間隔d）
        /// </summary>
        protected void AddDifferences(int i, int j, int di, int dj, double d, ref double sum2, ref double sum4, ref int count)
        {
            // A point contributes only when its centre and both neighbours along (di, dj) are
            // valid. Otherwise the sums and count are left unchanged.
            if (!data.ZValidOutput(i, j) || !data.ZValidOutput(i - di, j - dj) || !data.ZValidOutput(i + di, j + dj))
            {
                return;
            }
            double slope = (data[i + di, j + dj] - data[i - di, j - dj]) / (2.0 * d);
            // For z = 1, 2, 4 at spacing 1, the slope is (4−1)/2 = 1.5 and the second difference
            // is (4−4+1)/1 = 1.
            double curvature = (data[i + di, j + dj] - 2.0 * data[i, j] + data[i - di, j - dj]) / (d * d);
            sum2 += slope * slope;
            sum4 += curvature * curvature;
            count++;
        }

        /// <summary>
        /// 結果を "名前[単位]\t値" の行で返す．長さの単位はunitXY、高さの単位はunitZ
        /// </summary>
        public string GetResultString(Unit unitXY, Unit unitZ)
        {
            if (!calculated)
            {
                return "";
            }
            // A single row is treated as a profile and gets the peak formulas instead of the
            // surface ones.
            bool isProfile = data.DataNumY == 1;
            string feature = isProfile ? "Peak" : "Summit";
            // For m0 = 1, m2 = 1 and m4 = 4, α is 4 and the profile peak density is √4/(2π) ≈
            // 0.318 per unit length.
            double alpha = m0 * m4 / (m2 * m2);
            double density, curvature, heightSD, heightMean;
            if (isProfile)
            {
                density = Math.Sqrt(m4 / m2) / (2.0 * Math.PI);
                curvature = Math.Sqrt(Math.PI * m4 / 2.0);
                // When α is below the constant under the root, the argument is negative and
                // Math.Sqrt gives NaN.
                heightSD = Math.Sqrt((1.0 - (Math.PI / 2.0 - 1.0) / alpha) * m0);
                heightMean = Math.Sqrt(Math.PI / 2.0) * Math.Sqrt(m0 / alpha);
            }
            else
            {
                density = m4 / (6.0 * Math.PI * Math.Sqrt(3.0) * m2);
                curvature = 8.0 / 3.0 * Math.Sqrt(m4 / Math.PI);
                heightSD = Math.Sqrt((1.0 - 0.8968 / alpha) * m0);
                heightMean = 4.0 * Math.Sqrt(m0 / (Math.PI * alpha));
            }
            // The derived units reuse the given prefix and unit string with powers 2, −1 and −2.
            // Density is per length for a profile and per area for a surface.
            Unit unitZ2 = new Unit(unitZ.Prefix, unitZ.UnitString, 2);
            Unit unitPerXY = new Unit(unitXY.Prefix, unitXY.UnitString, -1);
            Unit unitPerXY2 = new Unit(unitXY.Prefix, unitXY.UnitString, -2);
            Unit unitDensity = isProfile ? unitPerXY : unitPerXY2;

            string s = Title + "\n";
            s += ResultLine("m0", unitZ2, m0);
            // m2 and α are written without a unit or a conversion.
            s += string.Format("m2\t{0:0.000E00}\n", m2);
            s += ResultLine("m4", unitPerXY2, m4);
            s += string.Format("Alpha\t{0:0.000E00}\n", alpha);
            s += ResultLine(feature + " Density", unitDensity, density);
            s += ResultLine("Mean " + feature + " Curvature", unitPerXY, curvature);
            s += ResultLine("Mean " + feature + " Radius", unitXY, 1.0 / curvature);
            s += ResultLine("SD of " + feature + " Height", unitZ, heightSD);
            s += ResultLine("Mean " + feature + " Height", unitZ, heightMean);
            return s;
        }

        private static string ResultLine(string name, Unit unit, double value)
        {
            // Each value passes through the unit's ConvertFromNone and is printed with the format
            // 0.000E00, so 0.00012345 appears as 1.235E-04.
            return string.Format("{0}[{1}]\t{2:0.000E00}\n", name, unit.FullUnitString, unit.ConvertFromNone(value));
        }
    }
}

/*
 * Supplies m2 and m4 for the moment-based summit estimate from central differences along the grid
 * axes: x only for a single row, and both x and y otherwise.
 */
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// Nayakの理論によるサミットパラメータ（m2, m4 を x, y 軸方向の中心差分の微分から求める）
    /// 使い方
    ///		SummitParamFromMomentsByDifferential(data);で初期化
    ///		Calc();で計算し、GetResultString(unitXY, unitZ);で結果を得る．
    /// 1行のデータ（プロファイル）ではx方向だけを使い、ピークのパラメータになる．
    /// </summary>
    public class SummitParamFromMomentsByDifferential : SummitParamFromMoments
    {
        public SummitParamFromMomentsByDifferential(Data3DDouble _data)
            : base(_data)
        {
        }

        protected override string Title
        {
            get { return "Nayak's Theory (Differential)"; }
        }

        /// <summary>
        /// x方向とy方向の差分を合わせた平均（等方性の面として扱う）
        /// </summary>
        protected override bool CalcDerivativeMoments(out double m2, out double m4)
        {
            // Each usable direction at each point adds one sample, so x and y samples are pooled.
            // A point with x slope 1 and y slope 3 adds 10 to sum2 and 2 to count, which alone
            // would give m2 = 5.
            double sum2 = 0.0, sum4 = 0.0;
            int count = 0;
            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
            {
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    AddDifferences(i, j, 1, 0, data.PitchX, ref sum2, ref sum4, ref count);
                    if (data.DataNumY > 1)
                    {
                        AddDifferences(i, j, 0, 1, data.PitchY, ref sum2, ref sum4, ref count);
                    }
                }
            }
            // With no usable point, both moments are 0 and the false return tells Calc to stop.
            m2 = count > 0 ? sum2 / count : 0.0;
            m4 = count > 0 ? sum4 / count : 0.0;
            return count > 0;
        }
    }
}

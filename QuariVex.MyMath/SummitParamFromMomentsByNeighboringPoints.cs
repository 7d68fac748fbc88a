/*
 * Supplies m2 and m4 for the moment-based summit estimate by pooling central differences in four
 * directions through each point's eight neighbours: the two axes and both diagonals. For a single
 * row only the x direction is used.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 周囲8点（Eight Point）によるサミットパラメータ
    /// m2, m4 を各点の周りの8点を通る4方向（x, y, 2つの対角）の中心差分から求め、方向について平均する．
    /// 使い方
    ///		SummitParamFromMomentsByNeighboringPoints(data);で初期化
    ///		Calc();で計算し、GetResultString(unitXY, unitZ);で結果を得る．
    /// </summary>
    public class SummitParamFromMomentsByNeighboringPoints : SummitParamFromMoments
    {
        public SummitParamFromMomentsByNeighboringPoints(Data3DDouble _data)
            : base(_data)
        {
        }

        protected override string Title
        {
            get { return "Eight Point"; }
        }

        protected override bool CalcDerivativeMoments(out double m2, out double m4)
        {
            // Diagonal steps use the distance between opposite grid corners; with both pitches
            // equal to 1 it is about 1.414.
            double diagonal = Math.Sqrt(data.PitchX * data.PitchX + data.PitchY * data.PitchY);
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
                        // The offsets (1, 1) and (1, −1) cover both diagonals. Each diagonal
                        // sample counts the same as an axis sample in the pooled average.
                        AddDifferences(i, j, 1, 1, diagonal, ref sum2, ref sum4, ref count);
                        AddDifferences(i, j, 1, -1, diagonal, ref sum2, ref sum4, ref count);
                    }
                }
            }
            // If no direction gives a usable sample, the moments are 0 and the method returns
            // false.
            m2 = count > 0 ? sum2 / count : 0.0;
            m4 = count > 0 ? sum4 / count : 0.0;
            return count > 0;
        }
    }
}

/*
 * Computes the magnitude of the height gradient at each valid point of a Data3DDouble and stores
 * it in a new Data3DDouble that starts as a copy of the input. Calc walks every grid point and
 * asks Derivative for dz/dx, and also for dz/dy when there is more than one row. A point is marked
 * invalid when either derivative cannot be formed.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 面の各点の傾斜（勾配の大きさ |grad z| = sqrt((dz/dx)^2 + (dz/dy)^2)、無次元）を求める
    /// 使い方
    ///		Slope3D(data);で初期化
    ///		Calc();で計算し、SlopeDataで結果を得る．
    /// </summary>
    public class Slope3D
    {
        private Data3DDouble data;
        private Data3DDouble slopeData;

        /// <summary>
        /// 傾斜のデータ（元データと同じ格子・ピッチ・ファイル名）。Calcの前はnull
        /// </summary>
        public Data3DDouble SlopeData
        {
            get { return slopeData; }
        }

        public Slope3D(Data3DDouble _data)
        {
            data = _data;
        }

        /// <summary>
        /// 中心差分で勾配を求める．片側の隣が無効（または端）なら片側差分、両側とも無効ならその点は無効．
        /// 1行のデータ（プロファイル）ではx方向だけを使う．
        /// </summary>
        public bool Calc()
        {
            // A single column has no x neighbour, so nothing is computed and SlopeData is left as
            // it was.
            if (data.DataNumX < 2)
            {
                return false;
            }
            slopeData = new Data3DDouble();
            data.CopyTo(slopeData);
            bool useY = data.DataNumY > 1;
            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
            {
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    double dzdx, dzdy = 0.0;
                    if (!data.ZValidOutput(i, j) || !Derivative(i, j, 1, 0, data.PitchX, out dzdx)
                        || (useY && !Derivative(i, j, 0, 1, data.PitchY, out dzdy)))
                    {
                        // The copied height stays in place; only the validity flag is cleared.
                        slopeData.ZValidInput(i, j, false);
                        continue;
                    }
                    slopeData[i, j] = Math.Sqrt(dzdx * dzdx + dzdy * dzdy);
                }
            }
            return true;
        }

        private bool Derivative(int i, int j, int di, int dj, double pitch, out double d)
        {
            bool minus = data.ZValidOutput(i - di, j - dj);
            bool plus = data.ZValidOutput(i + di, j + dj);
            d = 0.0;
            if (minus && plus)
            {
                // With pitch 0.5 and neighbours 1 and 2, the central difference is (2−1)/1.0 = 1.
                // If only the plus side were valid, with centre 1, the one-sided result would be
                // (2−1)/0.5 = 2.
                d = (data[i + di, j + dj] - data[i - di, j - dj]) / (2.0 * pitch);
            }
            else if (plus)
            {
                d = (data[i + di, j + dj] - data[i, j]) / pitch;
            }
            else if (minus)
            {
                d = (data[i, j] - data[i - di, j - dj]) / pitch;
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}

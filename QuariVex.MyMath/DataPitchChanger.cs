/*
 * Builds a resampled copy of a height map on a finer or coarser grid and copies over its file name
 * and comment. Decrease interpolates the source at fractional index positions and marks points it
 * cannot interpolate as invalid. Increase keeps every numX-th column and numY-th row together with
 * their validity.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// データピッチの変更
    ///		Decrease: ピッチを 1/numX, 1/numY にする（点の間を内挿、点数は (n-1)*num+1）
    ///		Increase: ピッチを numX倍, numY倍 にする（num点ごとに間引き、点数は (n-1)/num+1）
    /// 結果には元データのファイル名とコメントを写す．
    /// </summary>
    public static class DataPitchChanger
    {
        /// <summary>
        /// ピッチを細かくする．内挿に使う4点のどれかが無効ならその点は無効．
        /// </summary>
        public static Data3DDouble Decrease(Data3DDouble data, int numX, int numY, DataPitchChangerInterpolationType type)
        {
            // Example: 5 points with numX 4 give 17 points at a quarter of the pitch, so the old
            // points land on every fourth new index.
            Data3DDouble changed = new Data3DDouble((data.DataNumX - 1) * numX + 1, (data.DataNumY - 1) * numY + 1,
                data.PitchX / numX, data.PitchY / numY);
            for (int j = changed.LowerBoundY; j <= changed.UpperBoundY; j++)
            {
                double y = (double)j / numY;
                for (int i = changed.LowerBoundX; i <= changed.UpperBoundX; i++)
                {
                    // x is a position in source index units. For example, i = 6 with numX 4 gives
                    // 1.5, halfway between source points 1 and 2.
                    double x = (double)i / numX;
                    // LinearInterpolation is the only type: ZOutput interpolates the four points around.
                    double z = data.ZOutput(x, y);
                    if (z == Data3DDouble.ErrorVal)
                    {
                        changed.ZValidInput(i, j, false);
                    }
                    else
                    {
                        changed[i, j] = z;
                    }
                }
            }
            CopyNameAndComment(data, changed);
            return changed;
        }

        /// <summary>
        /// ピッチを粗くする（numX, numY点ごとに1点を取る）
        /// </summary>
        public static Data3DDouble Increase(Data3DDouble data, int numX, int numY)
        {
            // Integer division sets the size. For example, 11 points with numX 3 give 4 points
            // taken from indices 0, 3, 6 and 9, and source point 10 is dropped.
            Data3DDouble changed = new Data3DDouble((data.DataNumX - 1) / numX + 1, (data.DataNumY - 1) / numY + 1,
                data.PitchX * numX, data.PitchY * numY);
            for (int j = changed.LowerBoundY; j <= changed.UpperBoundY; j++)
            {
                for (int i = changed.LowerBoundX; i <= changed.UpperBoundX; i++)
                {
                    changed[i, j] = data[i * numX, j * numY];
                    // Validity is copied separately from the value, so an invalid source point
                    // stays invalid.
                    changed.ZValidInput(i, j, data.ZValidOutput(i * numX, j * numY));
                }
            }
            CopyNameAndComment(data, changed);
            return changed;
        }

        private static void CopyNameAndComment(Data3DDouble data, Data3DDouble changed)
        {
            changed.FileName = data.FileName;
            changed.Comment = data.Comment;
        }
    }
}

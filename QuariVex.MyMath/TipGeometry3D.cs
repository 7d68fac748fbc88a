/*
 * Describes a tip as a list of grid offsets from its apex, with the height of the tip surface at
 * each offset. These are stored in three parallel arrays that are read by index through Count,
 * OffsetX, OffsetY and Height. The arrays start empty, and GenerateSphereTip replaces them with a
 * spherical cap sampled on the given pitches.
 */
using System;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 探針先端の形状：先端（頂点）からの横方向の格子オフセット(di, dj)ごとの、頂点から測った先端面の高さ t(di, dj) &gt;= 0
    /// 格子のピッチは処理するデータのピッチに合わせる．
    /// </summary>
    public class TipGeometry3D
    {
        private double pitchX;
        private double pitchY;
        private bool isProfile;
        private int[] offsetX = new int[0];
        private int[] offsetY = new int[0];
        private double[] height = new double[0];

        /// <summary>
        /// 先端面の点の数（0なら形状がない）
        /// </summary>
        internal int Count { get { return height.Length; } }
        internal int OffsetX(int k) { return offsetX[k]; }
        internal int OffsetY(int k) { return offsetY[k]; }
        /// <summary>
        /// All three accessors take the same index k, from 0 to Count − 1.
        /// </summary>
        internal double Height(int k) { return height[k]; }

        /// <summary>
        /// _isProfileなら1行のデータ用（y方向の広がりを持たない）
        /// </summary>
        public TipGeometry3D(double _pitchX, double _pitchY, bool _isProfile)
        {
            pitchX = _pitchX;
            pitchY = _pitchY;
            isProfile = _isProfile;
        }

        /// <summary>
        /// 半径radiusの球の先端：t = R - sqrt(R^2 - dx^2 - dy^2)（dx^2 + dy^2 &lt;= R^2 の点）
        /// </summary>
        public bool GenerateSphereTip(double radius)
        {
            // A non-positive radius returns false and leaves the previous shape unchanged.
            if (radius <= 0)
            {
                return false;
            }
            int nX = (int)Math.Floor(radius / pitchX);
            // A profile tip has only the dj = 0 row.
            int nY = isProfile ? 0 : (int)Math.Floor(radius / pitchY);
            int n = 0;
            // The arrays are sized for the whole bounding rectangle. Offsets outside the sphere
            // are skipped, and the arrays are trimmed to n afterwards.
            int[] ox = new int[(2 * nX + 1) * (2 * nY + 1)];
            int[] oy = new int[ox.Length];
            double[] t = new double[ox.Length];
            for (int dj = -nY; dj <= nY; dj++)
            {
                double dy = dj * pitchY;
                for (int di = -nX; di <= nX; di++)
                {
                    double dx = di * pitchX;
                    double r2 = radius * radius - dx * dx - dy * dy;
                    if (r2 < 0)
                    {
                        continue;
                    }
                    ox[n] = di;
                    oy[n] = dj;
                    // With radius 1 and pitch 0.4, nX = 2; at di = 2, dx = 0.8, r2 = 0.36 and t =
                    // 1 − 0.6 = 0.4. The corner (2, 2) gives r2 < 0 and is left out.
                    t[n] = radius - Math.Sqrt(r2);
                    n++;
                }
            }
            Array.Resize(ref ox, n);
            Array.Resize(ref oy, n);
            Array.Resize(ref t, n);
            offsetX = ox;
            offsetY = oy;
            height = t;
            return true;
        }
    }
}

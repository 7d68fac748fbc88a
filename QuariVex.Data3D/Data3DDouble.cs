/*
 * Stores double heights on the base class grid and builds its operations from three primitives:
 * the indexer, the validity mask and the error sentinel double.MaxValue. Create allocates the
 * height and mask arrays and marks every point valid; it must succeed before reads and writes take
 * effect, and each generator calls it itself before filling heights or clearing validity.
 * Statistics and roughness parameters read only valid points. Plane removal fits a least-squares
 * plane through GauJor, or a line through closed-form sums, and subtracts it; the remaining
 * methods shift, scale, flip, combine, copy or export the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuariVex.Data3D
{
    /// <summary>
    /// Index i is always X and index j is always Y; z[i, j] and validZ[i, j] share one shape
    /// because Create allocates them together.
    /// </summary>
    public class Data3DDouble : Data3D
    {
        /// <summary>
        /// 3Dデータの値の配列
        /// </summary>
        private double[,] z;

        /// <summary>
        /// エラー値
        /// </summary>
        public const double errorValDouble = double.MaxValue;  //double型の最大値
        /// <summary>
        /// double.MaxValue is the failure result of every height query here, so a caller must
        /// compare a returned height against ErrorVal before using it as a number.
        /// </summary>
        public static double ErrorVal { get { return errorValDouble; } }

        /// <summary>
        /// 最大値
        /// </summary>
        public double MaxZ
        {
            get
            {
                if (!ErrorCheckInitialize()) return errorValDouble;
                double Zval;
                // Starts at double.MinValue, so with no valid point the property returns
                // double.MinValue rather than the error value.
                double maxZ = Double.MinValue;
                for (int j = 0; j < dataNumY; j++)
                {
                    for (int i = 0; i < dataNumX; i++)
                    {
                        if (ZValidOutput(i, j))
                        {
                            Zval = ZOutput(i, j);
                            maxZ = (maxZ > Zval) ? maxZ : Zval;
                        }
                    }
                }
                return maxZ;
            }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public double MinZ
        {
            get
            {
                if (!ErrorCheckInitialize()) return errorValDouble;
                double Zval;
                // Starts at the error value itself, so with no valid point MinZ cannot be told
                // apart from an error.
                double minZ = errorValDouble;
                for (int j = 0; j < dataNumY; j++)
                {
                    for (int i = 0; i < dataNumX; i++)
                    {
                        if (ZValidOutput(i, j))
                        {
                            Zval = ZOutput(i, j);
                            minZ = (minZ < Zval) ? minZ : Zval;
                        }
                    }
                }
                return minZ;
            }
        }

        /// <summary>
        /// z方向の値のインデクサ
        /// </summary>
        /// <param name="x">x方向の位置のインデクス</param>
        /// <param name="y">y方向のインデクス</param>
        /// <returns>指定位置のz方向のdouble値</returns>
        public double this[int x, int y]
        {
            get
            {
                // An uninitialized object reads as the error value and drops writes silently;
                // there is no bounds check, so an index outside the arrays throws
                // IndexOutOfRangeException.
                if (!ErrorCheckInitialize()) return errorValDouble;
                return z[x, y];
            }
            set
            {
                if (!ErrorCheckInitialize()) return;
                z[x, y] = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Data3DDouble()
        {
            // Leaves the object uninitialized; Create or a Generate method must run before heights
            // can be stored.
            ClearAll();
        }

        /// <summary>
        /// 配列の初期化
        /// </summary>
        /// <param name="SizeX1">X方向のサイズ</param>
        /// <param name="SizeY1">Y方向のサイズ</param>
        public Data3DDouble(int SizeX1, int SizeY1)
        {
            ClearAll();
            // Pitches default to 1; a failed Create leaves the object uninitialized with the
            // reason in ErrorCode instead of throwing.
            Create(SizeX1, SizeY1);
        }

        /// <summary>
        /// 数値配列の初期化
        /// </summary>
        /// <param name="SizeX1">X方向のサイズ</param>
        /// <param name="SizeY1">Y方向のサイズ</param>
        /// <param name="PitchX1">X方向のピッチ</param>
        /// <param name="PitchY1">Y方向のピッチ</param>
        public Data3DDouble(int SizeX1, int SizeY1, double PitchX1, double PitchY1)
        {
            ClearAll();
            Create(SizeX1, SizeY1, PitchX1, PitchY1);
        }

        private void ClearAll()
        {
            SetInitialValues();
            z = null;
        }

        /// <summary>
        /// 指定サイズの3次元配列の作成
        /// </summary>
        /// <param name="sizeX1">X方向のサイズ</param>
        /// <param name="sizeY1">Y方向のサイズ</param>
        /// <returns>成功値</returns>
        public bool Create(int SizeX1, int SizeY1)
        {
            return Create(SizeX1, SizeY1, 1, 1);
        }

        /// <summary>
        /// 指定サイズの3次元配列を作成
        /// </summary>
        /// <param name="sizeX1">X方向のサイズ</param>
        /// <param name="sizeY1">Y方向のサイズ</param>
        /// <param name="pitchX1">X方向のピッチ</param>
        /// <param name="pitchY1">Y方向のピッチ</param>
        /// <returns>成功値</returns>
        public bool Create(int SizeX1, int SizeY1, double PitchX1, double PitchY1)
        {
            // On failure the earlier dimensions and arrays stay in place but initialized is
            // cleared, so afterwards every guarded member behaves as uninitialized.
            if (SizeX1 <= 0 || SizeY1 <= 0)
            {
                initialized = false;
                errorCode = Data3DErrorCode.InvalidSize;
                return false;
            }
            // A single-row grid may have a zero or negative Y pitch because it never uses Y
            // spacing; GenerateSinusoidalProfile passes 0 here.
            if (PitchX1 <= 0 || ((SizeY1 != 1) && (PitchY1 <= 0)))
            {
                initialized = false;
                errorCode = Data3DErrorCode.InvalidPitch;
                return false;
            }

            dataNumX = SizeX1;
            dataNumY = SizeY1;
            pitchX = PitchX1;
            pitchY = PitchY1;
            z = new double[dataNumX, dataNumY];
            validZ = new bool[dataNumX, dataNumY];

            if (z == null || validZ == null)
            {
                initialized = false;
                errorCode = Data3DErrorCode.MemoryError;
                return false;
            }

            // initialized is set before the loop because ZValidInput refuses to write on an
            // uninitialized object; new arrays hold zero heights, so every point starts valid at
            // height 0.
            initialized = true;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    ZValidInput(i, j, true);
                }
            }
            return true;
        }

        /// <summary>
        /// 指定位置のz方向の値を入力
        /// </summary>
        /// <param name="X">x軸方向の位置のインデクス</param>
        /// <param name="Y">y軸方向の位置のインデクス</param>
        /// <param name="Z">入力するz軸方向の値</param>
        /// <returns>入力の成否</returns>
        public bool ZInput(int X, int Y, double Z)
        {
            this[X, Y] = Z;
            return true;
        }

        /// <summary>
        /// 指定位置のz方向の値を出力
        /// </summary>
        /// <param name="x">x軸方向の位置のインデクス</param>
        /// <param name="y">y軸方向の位置のインデクス</param>
        /// <returns>指定座標のZ値</returns>
        public double ZOutput(int X, int Y)
        {
            return this[X, Y];
        }

        /// <summary>
        /// 指定位置のz方向の値を出力
        /// 小数位置ならその点の周りの4点を使って線形補間する
        /// </summary>
        /// <param name="x">x軸方向の小数位置のインデクス</param>
        /// <param name="y">y軸方向の位置のインデクス</param>
        /// <returns>指定座標のZ値</returns>
        public double ZOutput(double doubleX, double doubleY)
        {
            int x, y;
            double dx, dy;  //小数部分
            // Truncation gives the lower grid index, and dx and dy are the fractional parts; for
            // (2.5, 1.0) this gives x = 2, dx = 0.5, y = 1 and dy = 0.
            x = (int)doubleX;
            y = (int)doubleY;
            dx = doubleX - x;
            dy = doubleY - y;
            double torelance = 0.0001;

            // A fractional position beyond the last index has no upper neighbour and returns the
            // error value; a position on the last index, within the tolerance, is still accepted.
            if ((x + 1 >= DataNumX && dx > torelance) || (y + 1 >= DataNumY && dy > torelance)) return errorValDouble;
            // When the fraction is within the tolerance the neighbour index is not advanced, so
            // the same point is used on both sides; the weights still sum to one and nothing past
            // the grid is read.
            int incX = dx > torelance ? 1 : 0;
            int incY = dy > torelance ? 1 : 0;
            // Any invalid corner makes the whole interpolated result the error value.
            if (!ZValidOutput(x, y) || !ZValidOutput(x + incX, y) ||
                !ZValidOutput(x, y + incY) || !ZValidOutput(x + incX, y + incY)) return errorValDouble;

            // Bilinear weighting; for (2.5, 1.0) incY is 0, so the result is 0.5 * z[2,1] + 0.5 *
            // z[3,1].
            return (1 - dy) * ((1 - dx) * ZOutput(x, y) + dx * ZOutput(x + incX, y)) +
                dy * ((1 - dx) * ZOutput(x, y + incY) + dx * ZOutput(x + incX, y + incY));
        }

        /// <summary>
        /// z方向の値を0にリセット
        /// </summary>
        /// <returns>リセットの成否</returns>
        public bool Reset()
        {
            return Reset(0, true);
        }

        /// <summary>
        /// z方向の値を指定の値に、有効データにリセット
        /// </summary>
        /// <param name="Zval">指定z値</param>
        /// <returns>リセットの成否</returns>
        public bool Reset(double ZValue, bool ValidVal)
        {
            // Validity is overwritten too, so calling this with ValidVal false invalidates every
            // point.
            if (!ErrorCheckInitialize()) return false;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    z[i, j] = ZValue;
                    validZ[i, j] = ValidVal;
                }
            }
            return true;
        }

        /// <summary>
        /// Data3Dクラスの値をコピーを作成
        /// </summary>
        /// <returns>作成したデータ</returns>
        public Data3DDouble Clone()
        {
            // The new object starts uninitialized, and CopyTo sizes it to match this object.
            Data3DDouble copy = new Data3DDouble();
            this.CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Data3Dクラスの値をコピー
        /// </summary>
        /// <param name="copy">作成するデータ</param>
        public void CopyTo(Data3DDouble copy)
        {
            // Create reallocates the target and discards any heights it held; if this object has
            // no points, Create fails on size 0, the loops do nothing and the target stays
            // uninitialized.
            copy.Create(DataNumX, DataNumY, PitchX, PitchY);
            for (int j = 0; j < DataNumY; j++)
            {
                for (int i = 0; i < DataNumX; i++)
                {
                    copy[i, j] = this[i, j];
                    // Validity is copied after the height and overrides the all-valid state that
                    // Create set.
                    copy.ZValidInput(i, j, ZValidOutput(i, j));
                }
            }
            copy.fileName = this.fileName;
            copy.Comment = this.Comment;
        }

        /// <summary>
        /// Data3Dクラスの値を1次元配列に作成
        /// </summary>
        /// <returns>Z方向の値を格納した1次元数値配列</returns>
        public double[] CreateCopy1DArray()
        {
            double[] val = new double[dataNumX * dataNumY];
            for (int j = LowerBoundY; j <= UpperBoundY; j++)
            {
                for (int i = LowerBoundX; i <= UpperBoundX; i++)
                {
                    // Row-major by Y, so point (i, j) lands at dataNumX * j + i; e.g. on a 3-wide
                    // grid (2, 1) goes to index 5. Invalid points are copied with whatever height
                    // they hold.
                    val[dataNumX * (j - LowerBoundY) + i - LowerBoundX] = this[i, j];
                }
            }
            return val;
        }

        /// <summary>
        /// 平面成分の除去(3次元の場合)
        /// </summary>
        private bool RemovePlane3D()
        {
            double[] vec1 = new double[9];
            double[] vec2 = new double[3];
            double[] parameters = new double[3];

            int i, j;
            double dval, dn, S1, S2, T1, T2, T3, X1, X2, Y2;
            dn = S1 = S2 = T1 = T2 = T3 = X1 = X2 = Y2 = 0;

            // Accumulates the sums for the normal equations of z = a*i + b*j + c over valid points
            // only, using grid indices rather than physical positions as coordinates.
            for (j = 0; j < DataNumY; j++)
            {
                for (i = 0; i < DataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        dval = this[i, j];
                        dn++;
                        S1 += i;
                        X2 += (double)i * i;
                        S2 += j;
                        Y2 += (double)j * j;
                        X1 += (double)i * j;
                        T1 += i * dval;
                        T2 += j * dval;
                        T3 += dval;
                    }
                }
            }

            // Row-major 3 by 3 matrix whose columns multiply a, b and c: row 0 reads S1 a + S2 b +
            // n c = sum z, row 1 reads X2 a + X1 b + S1 c = sum i z, and row 2 reads X1 a + Y2 b +
            // S2 c = sum j z.
            vec1[0] = S1;
            vec1[1] = S2;
            vec1[2] = dn;
            vec1[3] = X2;
            vec1[4] = X1;
            vec1[5] = S1;
            vec1[6] = X1;
            vec1[7] = Y2;
            vec1[8] = S2;

            vec2[0] = T3;
            vec2[1] = T1;
            vec2[2] = T2;

            // When GauJor meets a zero pivot, as a singular system such as all valid points on one
            // row can produce, false is returned and no height is changed.
            if (!GauJor(3, vec1, vec2, parameters)) return false;

            for (j = 0; j < DataNumY; j++)
            {
                for (i = 0; i < DataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        // Evaluates the fitted plane at the same index coordinates used for the
                        // fit; invalid points keep their heights.
                        dval = parameters[0] * i + parameters[1] * j + parameters[2];
                        this[i, j] -= dval;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 平面成分の除去(1次元の場合)
        /// </summary>
        private bool RemovePlane2D()
        {
            //x(or y),z の2次元データと扱い、行列を作成
            if ((DataNumX != 1) && (DataNumY != 1)) return false;   //3次元の時は使用しない

            // A line needs at least two valid points, so with fewer the method returns false
            // before touching any height.
            int validNum = this.TotalValidNumber;
            if (validNum < 2) return false;

            double sumX, sumX2, sumXZ, sumZ;
            long dataCount;
            sumX = sumX2 = sumXZ = sumZ = 0.0;
            dataCount = 0;

            int x = LowerBoundX;
            int y = LowerBoundY;
            // This walks along whichever axis has more than one point, and fits against the
            // position along that axis.
            while (true)
            {
                if (ZValidOutput(x, y))
                {
                    int p = (DataNumY == 1) ? x : y;
                    sumX += p;
                    sumX2 += (double)p * p;
                    sumXZ += p * this[x, y];
                    sumZ += this[x, y];
                    dataCount++;
                }
                // A 1 by 1 grid has at most one valid point and has already returned above, so
                // exactly one axis is walked here.
                if (DataNumY == 1)
                {
                    if (x == UpperBoundX) break;
                    x++;
                }
                else
                {
                    if (y == UpperBoundY) break;
                    y++;
                }
            }


            // Closed-form least-squares line: slope = (n Σpz - Σp Σz) / (n Σp² - (Σp)²) and
            // intercept = (Σz Σp² - Σp Σpz) over the same denominator; e.g. points (0,1), (1,3),
            // (2,5) give n = 3, Σp = 3, Σp² = 5, Σz = 9, Σpz = 13, slope (39 - 27) / 6 = 2 and
            // intercept (45 - 39) / 6 = 1.
            double slope = (dataCount * sumXZ - sumX * sumZ) / (dataCount * sumX2 - sumX * sumX);
            double intercept = (sumZ * sumX2 - sumX * sumXZ) / (dataCount * sumX2 - sumX * sumX);

            x = LowerBoundX;
            y = LowerBoundY;
            while (true)
            {
                if (ZValidOutput(x, y))
                {
                    // Subtracts the fitted line at each valid point, so in the example above every
                    // height becomes 0.
                    this[x, y] -= (slope * ((DataNumY == 1) ? x : y) + intercept);
                }
                if (DataNumY == 1)
                {
                    if (x == UpperBoundX) break;
                    x++;
                }
                else
                {
                    if (y == UpperBoundY) break;
                    y++;
                }
            }
            return true;
        }

        /// <summary>
        /// zの値から平面成分を除去
        /// </summary>
        public bool RemovePlane()
        {
            bool result = false;
            // Grids with at least two points on both axes get the plane fit; a grid with a single
            // row or column gets the line fit, which rejects a 1 by 1 grid through its valid-count
            // check.
            if (DataNumX >= 2 && DataNumY >= 2)
            {
                result = RemovePlane3D();
            }
            else
            {
                result = RemovePlane2D();
            }
            return result;
        }

        /// <summary>
        /// 　ガウスジョルダン法により連立１次方程式を解く
        /// </summary>
        /// <param name="n">未知数の数</param>
        /// <param name="a">係数行列(1 次元配列）</param>
        /// <param name="b">定数項</param>
        /// <param name="tx"> 解</param>
        /// <returns> 処理結果</returns>
        public static bool GauJor(int n, double[] a, double[] b, double[] tx)
        {
            int i, j, k;
            double p, pivot;
            int[] e = new int[n + 1];   // ベクトル e の大きさは n+1 を必要とする
            int[] ip = new int[n + 1];  // ベクトル ip の大きさは n+1 を必要とする
            double[] v = new double[n + 1]; // ベクトル v の大きさは n+1 を必要とする
            double[,] w = new double[n + 1, n + 1];             // ２次元配列 w は n+1 行 n+1 列を必要とする

            // a,b → w,v に格納 （p.101 参照）
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // Copies a, stored row by row, into w and copies b into v, so elimination
                    // works on copies and the caller's arrays stay unchanged.
                    w[i, j] = a[i * n + j];
                }
                v[i] = b[i];
            }

            // e に配列要素番号をつける（p.102 参照）
            for (k = 0; k < n; k++)
            {
                // A non-zero e[k] marks row k as not yet used as a pivot row; the values start at
                // k + 1 so that none of them is zero at the start.
                e[k] = k + 1;
            }

            //ガウスジョルダン法の開始（p.99 参照）
            for (k = 0; k < n; k++)
            {
                pivot = 0.0;   // 最大絶対値
                // Partial pivoting: among the unused rows, the one with the largest absolute entry
                // in column k becomes the pivot row for unknown k, and its index is kept in ip[k].
                for (i = 0; i < n; i++)
                {
                    if (e[i] != 0 && Math.Abs(w[i, k]) > Math.Abs(pivot))
                    {
                        pivot = w[i, k];
                        ip[k] = i;//最大絶対値の行番号
                    }
                }

                // A zero pivot means no unused row has a non-zero entry in column k, so there is
                // no unique solution and false is returned with tx unchanged.
                if (pivot == 0.0)
                {
                    return false;
                }
                // ピボット行をピボットで割る
                for (j = k; j < n; j++)
                {
                    // Entries left of column k in the pivot row are already zero, so dividing from
                    // column k onward is enough to make w[ip[k], k] equal 1.
                    w[ip[k], j] /= pivot;
                }
                v[ip[k]] /= pivot;// ベクトルも割る
                e[ip[k]] = 0;     // この e[ip[k]] がゼロじゃない限り他の行に計算式の影響を与える。
                                  // つまりこれがゼロになったら横ベクトルの更新（他の行に影響を与える）をやめる。
                for (i = 0; i < n; i++)
                {
                    // Every other row, used or not, has column k eliminated, which leaves a single
                    // non-zero per column and removes the need for back substitution.
                    if (i != ip[k])  // k とか ip とか添字のオンパレード…
                    {
                        p = w[i, k];
                        for (j = k + 1; j < n; j++)
                        {
                            w[i, j] -= w[ip[k], j] * p;
                        }
                        v[i] -= v[ip[k]] * p;
                    }
                }
            }
            for (i = 0; i < n; i++)
            {
                // Rows are never swapped, so the solution for unknown i sits in v at its pivot row
                // ip[i]; e.g. if column 0 pivoted on row 2, then tx[0] = v[2].
                tx[i] = v[ip[i]];
            }

            return true;
        }

        /// <summary>
        /// Z方向の値の平均値を算出
        /// </summary>
        /// <returns>Z方向の値の平均値</returns>
        public double ZAve()
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            // TotalValidNumber rescans the grid on each read, so this method walks the grid three
            // times.
            if (TotalValidNumber == 0) return errorValDouble;
            double sum = 0;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        sum += ZOutput(i, j);
                    }
                }
            }
            return sum / TotalValidNumber;
        }

        /// <summary>
        /// Z方向の値の標準偏差を算出
        /// </summary>
        /// <returns>Z方向の値の標準偏差</returns>
        public double ZSD()
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            // Population standard deviation, dividing by the valid count rather than count - 1;
            // e.g. heights 1, 2, 3 give mean 2 and sqrt(2/3) ≈ 0.816.
            double ave = ZAve();
            double sum = 0;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        sum += Math.Pow(ZOutput(i, j) - ave, 2);
                    }
                }
            }
            return Math.Sqrt((sum / TotalValidNumber));
        }

        /// <summary>
        /// Z方向の値のそれぞれの二乗値の合計値を算出
        /// </summary>
        /// <returns>Z方向の値のそれぞれの二乗値の合計値</returns>
        public double ZSqareSum()
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            double sqareSum = 0;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        // Squares raw heights without removing the mean, so the result depends on
                        // the height offset.
                        sqareSum += Math.Pow(this[i, j], 2);
                    }
                }
            }
            return sqareSum;
        }

        /// <summary>
        /// 最大高さRzを算出
        /// </summary>
        /// <returns>Rz(JIS B 0601:2001)</returns>
        public double Rz()
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            // MaxZ and MinZ each scan the grid again; with at least one valid point both are
            // finite and the difference is never negative.
            return (MaxZ - MinZ);
        }

        /// <summary>
        /// 算術平均高さRaを算出
        /// </summary>
        /// <param name="zeroAdjust">平均値を0にするかどうか</param>
        /// <returns>Ra(JIS B 0601:2001)</returns>
        public double Ra(bool zeroAdjust = true)
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            // With zeroAdjust false, deviations are measured from height 0, which gives the same
            // result as the centred form only when the mean is already 0.
            double ave = zeroAdjust ? ZAve() : 0;

            double sum = 0;
            for (int j = 0; j < DataNumY; j++)
            {
                for (int i = 0; i < DataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        // Mean absolute deviation; heights 1, 2, 3 give (1 + 0 + 1) / 3 ≈ 0.667.
                        sum += Math.Abs(ZOutput(i, j) - ave);
                    }
                }
            }
            return sum / TotalValidNumber;
        }

        /// <summary>
        /// 二乗平均平方根高さRqを算出
        /// </summary>
        /// <param name="zeroAdjust">平均値を0にするかどうか</param>
        /// <returns>Rq(JIS B 0601:2001)</returns>
        public double Rq(bool zeroAdjust = true)
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            double ave = zeroAdjust ? ZAve() : 0;

            double sum = 0;
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        sum += Math.Pow(ZOutput(i, j) - ave, 2);
                    }
                }
            }
            // With zeroAdjust true this equals ZSD.
            return Math.Sqrt(sum / TotalValidNumber);
        }

        /// <summary>
        /// スキューネスRskを算出
        /// </summary>
        /// <param name="zeroAdjust">平均値を0にするかどうか</param>
        /// <returns>Rsk(JIS B 0601:2001)</returns>
        public double Rsk(bool zeroAdjust = true)
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            double ave = zeroAdjust ? ZAve() : 0;
            // Rq uses the same zeroAdjust, so the cubed deviations and the scale share one
            // reference height.
            double Rqave = Rq(zeroAdjust);

            double sum = 0;
            for (int j = 0; j < DataNumY; j++)
            {
                for (int i = 0; i < DataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        sum += Math.Pow(ZOutput(i, j) - ave, 3);
                    }
                }
            }
            // Mean cubed deviation divided by Rq³; heights 0, 0, 3 give mean 1, deviations -1, -1,
            // 2, mean cube 6 / 3 = 2, Rq = sqrt(2) ≈ 1.414, and Rsk = 2 / 2.828 ≈ 0.707.
            return 1 / Math.Pow(Rqave, 3) * (sum / TotalValidNumber);
        }

        /// <summary>
        /// クルトシスRkuを算出
        /// </summary>
        /// <param name="zeroAdjust">平均値を0にするかどうか</param>
        /// <returns>Rku(JIS B 0601:2001)</returns>
        public double Rku(bool zeroAdjust = true)
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            double ave = zeroAdjust ? ZAve() : 0;
            double Rqave = Rq(zeroAdjust);

            double sum = 0;
            for (int j = 0; j < DataNumY; j++)
            {
                for (int i = 0; i < DataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        sum += Math.Pow(ZOutput(i, j) - ave, 4);
                    }
                }
            }
            // Mean fourth power divided by Rq⁴; in the same example (1 + 1 + 16) / 3 = 6 and Rq⁴ =
            // 4, giving 1.5.
            return 1 / Math.Pow(Rqave, 4) * (sum / TotalValidNumber);
        }

        /// <summary>
        /// 二乗平均平方根傾斜Δqを算出
        /// </summary>
        /// <param name="isDqJIS">x軸方向の値の差を7つの値をもちいて計算するかどうか</param>
        /// <returns>RΔq(JIS B 0681-2:2001)</returns>
        public double RDq(bool isDqJIS)
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            if (DataNumX == 1 && DataNumY == 1) return errorValDouble;//x,y軸の値がセットされていない(外側ボール径)と、エラー値になるように調整

            double Dq = 0;
            // Only a single-row grid takes the X-only branch; every other shape, including a
            // single column, goes to the two-axis branch.
            if (DataNumY == 1)  //一次元の場合
            {
                double sum = 0;
                double SdX;
                int count = 0;
                // Only points with three neighbours on each side are used, so the first and last
                // three are skipped, and all seven samples must be valid.
                for (int i = LowerBoundX + 3; i <= UpperBoundX - 3; i++)
                {
                    if (ZValidOutput(i - 3, LowerBoundY) && ZValidOutput(i - 2, LowerBoundY) && ZValidOutput(i - 1, LowerBoundY) &&
                        ZValidOutput(i, LowerBoundY) &&
                        ZValidOutput(i + 1, LowerBoundY) && ZValidOutput(i + 2, LowerBoundY) && ZValidOutput(i + 3, LowerBoundY))
                    {
                        if (isDqJIS)
                        {
                            // Seven-point central difference with weights 1, -9, 45, 0, -45, 9, -1
                            // over 60 pitches; its sign is opposite to z[i+1] - z[i-1], which is
                            // harmless because it is squared. For z rising by 1 per sample at
                            // pitch 1, it gives (-3 + 18 - 45 - 45 + 18 - 3) / 60 = -1.
                            SdX = (this[i - 3, LowerBoundY] - 9 * this[i - 2, LowerBoundY] + 45 * this[i - 1, LowerBoundY] - 45 * this[i + 1, LowerBoundY] + 9 * this[i + 2, LowerBoundY] - this[i + 3, LowerBoundY]) / (60 * PitchX);
                        }
                        else
                        {
                            // Otherwise a one-step difference between the left neighbour and the
                            // point.
                            SdX = (this[i - 1, LowerBoundY] - this[i, LowerBoundY]) / PitchX;
                        }
                        sum += Math.Pow(SdX, 2);
                        count++;

                    }
                }
                Dq = Math.Pow(sum / count, 0.5);
            }
            else
            {
                double sum = 0;            //Dqの値を計算する
                int count = 0;            //有効な値で計算できる回数をカウントする

                for (int j = 1; j < DataNumY; j++)
                {
                    for (int i = 1; i < DataNumX; i++)
                    {
                        // Each point with valid left and lower neighbours adds its squared
                        // backward slopes in X and Y, so the first row and column serve only as
                        // neighbours; e.g. rises of 1 in X and 2 in Y at pitch 1 add 1 + 4 = 5.
                        if (ZValidOutput(i, j) && ZValidOutput(i - 1, j) && ZValidOutput(i, j - 1))
                        {
                            double a = ZOutput(i, j) - ZOutput(i - 1, j);
                            double b = ZOutput(i, j) - ZOutput(i, j - 1);
                            sum += Math.Pow(a / PitchX, 2) + Math.Pow(b / PitchY, 2);
                            count++;
                        }
                    }
                }
                // Square root of the mean of those summed squares, i.e. the RMS gradient
                // magnitude.
                Dq = Math.Pow((1.0 / count) * sum, 0.5);
            }
            return Dq;
        }

        /// <summary>
        /// 界面の展開面積比Sdrを算出
        /// </summary>
        /// <returns>RSΔr(JIS B 0681-2:2001)</returns>
        public double Rdr()
        {
            if (!ErrorCheckInitialize()) return errorValDouble;
            if (TotalValidNumber == 0) return errorValDouble;
            if (DataNumX == 1 && DataNumY == 1) return errorValDouble;//x,y軸の値がセットされていない(外側ボール径)と、エラー値になるように調整

            double Sdr = 0;
            if (DataNumY == 1)  //一次元の場合
            {
                double sum = 0;
                int count = 0;
                double dz2, sdx;
                double proPitchX2 = Math.Pow(pitchX, 2);
                double Stotal;
                // Each valid adjacent pair adds its true segment length sqrt(pitch² + dz²), and
                // the flat length is count * pitchX; e.g. pitch 1 and a rise of 1 per step give
                // (1.414 - 1) / 1 ≈ 0.414.
                for (int k = 0; k < DataNumX - 1; k++)
                {
                    if (ZValidOutput(k, 0) && ZValidOutput(k + 1, 0))
                    {
                        dz2 = Math.Pow(this[k + 1, 0] - this[k, 0], 2);
                        sdx = Math.Sqrt(proPitchX2 + dz2);
                        sum += sdx;
                        count++;
                    }
                }
                Stotal = count * pitchX; //XY平面幅　rX* (n-m) : X方向幅 m-1~m-2
                // With no valid pair, Stotal is 0 and the error value is returned instead of
                // dividing.
                Sdr = Stotal > 0 ? (sum - Stotal) / Stotal : errorValDouble;
            }
            else
            {
                double sum = 0;  //下のようにSdrの計算のための式
                int count = 0;
                double s1, s2;
                double proPitchX2 = Math.Pow(pitchX, 2);
                double proPitchY2 = Math.Pow(pitchY, 2);
                double Stotal;//表面積
                s1 = s2 = 0;
                for (int j = 0; j < DataNumY - 1; j++)
                {
                    for (int i = 0; i < DataNumX - 1; i++)
                    {
                        // Only cells with four valid corners count; each cell's area is
                        // approximated by the mean length of its two Y edges times the mean length
                        // of its two X edges, hence the factor 0.25.
                        if (ZValidOutput(i, j) && ZValidOutput(i + 1, j) && ZValidOutput(i, j + 1) && ZValidOutput(i + 1, j + 1))
                        {
                            // s1 sums the two edges running along Y and s2 the two running along
                            // X; a flat cell gives 0.25 * 2pY * 2pX = pX * pY, so a flat surface
                            // scores 0.
                            s1 = Math.Sqrt(proPitchY2 + Math.Pow(this[i, j] - this[i, j + 1], 2))
                               + Math.Sqrt(proPitchY2 + Math.Pow(this[i + 1, j + 1] - z[i + 1, j], 2));
                            s2 = Math.Sqrt(proPitchX2 + Math.Pow(this[i, j] - this[i + 1, j], 2))
                               + Math.Sqrt(proPitchX2 + Math.Pow(this[i, j + 1] - this[i + 1, j + 1], 2));
                            sum += 0.25 * s1 * s2;
                            count++;
                        }
                    }
                }
                Stotal = count * pitchX * pitchY;
                Sdr = Stotal > 0 ? (sum - Stotal) / Stotal : errorValDouble;
            }
            return Sdr;
        }

        /// <summary>
        /// Z値の標準偏差が指定値になるよう正規化
        /// </summary>
        /// <param name="val">求めたい標準偏差の値</param>
        /// <returns>成否</returns>
        public bool Normalize(double val)
        {
            if (!ErrorCheckInitialize()) return false;
            if (TotalValidNumber == 0) return false;
            // Scales each valid height by val / sd without removing the mean, so the mean is
            // scaled as well; for positive val the new deviation is val, e.g. sd 2 and val 1 halve
            // every height.
            double sd = ZSD();
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                        this[i, j] *= val / sd;
                }
            }
            return true;
        }

        /// <summary>
        /// データのy方向の格納順を反転(左下原点の座標系に変換するため)
        /// </summary>
        public void ReverseYDir()
        {
            // A full copy is needed because a row-by-row swap in place would overwrite rows before
            // they are read. The validZ array is reversed with the heights.
            double[,] value = new double[dataNumX, dataNumY];
            // Requires Create to have run, since with validZ null this line throws
            // NullReferenceException.
            bool[,] valid = (bool[,])validZ.Clone();
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    value[i, j] = z[i, j];
                }
            }
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    // Row j takes source row dataNumY - 1 - j, e.g. with 4 rows, 0 and 3 swap and
                    // 1 and 2 swap.
                    z[i, j] = value[i, dataNumY - j - 1];
                    validZ[i, j] = valid[i, dataNumY - j - 1];
                }
            }
        }
        /// <summary>
        /// Z値を平行移動
        /// </summary>
        /// <param name="shiftVal">平行移動する量</param>
        public void ShiftZ(double shiftVal)
        {
            // There is no initialization check here, but after ClearAll the upper bounds are -1
            // and the body never runs; invalid points keep their heights.
            for (int j = LowerBoundY; j <= UpperBoundY; j++)
            {
                for (int i = LowerBoundX; i <= UpperBoundX; i++)
                {
                    if (validZ[i, j]) z[i, j] += shiftVal;
                }
            }
        }

        /// <summary>
        /// Z値を反転させる
        /// 形状が凸⇔凹になる
        /// </summary>
        public void InversionZ()
        {
            MultiplyZ(-1);
        }

        /// <summary>
        /// Z値に指定の値をかける
        /// </summary>
        /// <param name="val">かける値</param>
        public void MultiplyZ(double val)
        {
            for (int j = LowerBoundY; j <= UpperBoundY; j++)
            {
                for (int i = LowerBoundX; i <= UpperBoundX; i++)
                {
                    // Only valid points are scaled, so invalid points keep their old heights.
                    if (validZ[i, j]) z[i, j] *= val;
                }
            }
        }

        /// <summary>
        /// 2つのステージスキャンの結果を、上下を反転して足し合わせる
        /// </summary>
        /// <param name="addData">足し合わせる方の表面データ</param>
        /// <param name="inversion">反転足し合わせせをするならtrue、反転しないならfalse</param>
        public bool Superimpose(Data3DDouble addData, bool inversion)
        {
            // Sizes and pitches must match exactly, with the pitches compared as doubles with !=;
            // any mismatch returns false and changes nothing.
            if (dataNumX != addData.dataNumX || dataNumY != addData.dataNumY ||
                pitchX != addData.pitchX || pitchY != addData.pitchY) return false;

            for (int j = LowerBoundY; j <= UpperBoundY; j++)
            {
                for (int i = LowerBoundX; i <= UpperBoundX; i++)
                {
                    if (validZ[i, j] && addData.validZ[i, j])
                    {
                        // Each point becomes this + addData, or this - addData when inversion is
                        // true; e.g. 3 and 1 give 4 or 2.
                        this[i, j] += inversion ? -addData[i, j] : addData[i, j];
                    }
                    else
                    {
                        //指定の位置をどちらかのデータが無効で計算できないなら、計算結果も無効にする。
                        validZ[i, j] = false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 指定の値で半球面上の形状を作る
        /// </summary>
        /// <param name="radius">半径　指定のピッチでこの半径に収まるような半球を作成する</param>
        /// <param name="pitch">ピッチ　作成時のピッチ</param>
        /// <param name="dataNumberXY">x,y軸にそれぞれdataNumberXYずつデータを用意する</param>
        /// <returns>成否</returns>
        public bool GenerateSemisphere(double radius, double pitch, int dataNumberXY)
        {
            if (radius <= 0 || pitch <= 0 || dataNumberXY <= 1) return false;
            // Index of the centre point; an odd count such as 5 gives 2, the exact middle, while
            // an even count such as 4 gives 1, half a pitch below the geometric middle.
            int dnPerMid = (dataNumberXY - 1) / 2;

            // The arguments were checked above, so Create succeeds and every point starts valid.
            Create(dataNumberXY, dataNumberXY, pitch, pitch);

            for (int j = 0; j < this.DataNumY; j++)
            {
                double dy = (j - dnPerMid) * pitch;
                for (int i = 0; i < this.DataNumX; i++)
                {
                    double dx = (i - dnPerMid) * pitch;
                    // Height is sqrt(r² - dx² - dy²) above the centre; points outside the circle
                    // are marked invalid and keep height 0. E.g. with radius 1, pitch 0.5 and 5
                    // points, the centre is 1 and the corner (dx = dy = 1) has dz2 = -1, so it is
                    // invalid.
                    double dz2 = radius * radius - dx * dx - dy * dy;
                    if (dz2 < 0)
                    {
                        ZValidInput(i, j, false);
                    }
                    else
                    {
                        z[i, j] = Math.Sqrt(dz2);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 楕円放物面の図や(局所的にバンプのような形状？)を作成する
        /// </summary>
        /// <param name="_dataNumX">生成するx軸方向のデータ数</param>
        /// <param name="_dataNumY">生成するy軸方向のデータ数</param>  
        /// <param name="_pitchX">生成するx軸方向のピッチ</param>   
        /// <param name="_pitchY">生成するy軸方向のピッチ</param>    
        /// <param name="rX">曲率パラメータx成分</param>
        /// <param name="rY">曲率パラメータy成分</param>
        /// <param name="zH">基準のz軸の高さ</param>
        /// <param name="x0">開始点のx軸方向の位置</param>
        /// <param name="deltaX">x座標方向の移動量</param>
        /// <param name="nX">x軸方向の点を発生させる数</param>
        /// <param name="y0">開始点のy軸方向の位置</param>
        /// <param name="deltaY">y座標方向の移動量</param>
        /// <param name="nY">y軸方向の点を発生させる数</param>
        /// <param name="zOfBasePlane">バンプや穴の基底となる平面の高さ</param>
        /// <param name="isBump">バンプならtrue、穴ならfalse</param>
        /// <param name="doInvalidateBaseHeight">基底部分をinvalidにするかどうか</param>
        /// <param name="atCenter">生成するすべてのバンプ中央が配列中央になるようにするかどうか</param>
        /// <returns>結果</returns>
        public bool GenerateEllpticParaboloidArray(int _dataNumX, int _dataNumY, double _pitchX, double _pitchY,
            double rX, double rY, double zH, double x0, double deltaX, int nX, double y0, double deltaY, int nY, double zOfBasePlane,
            bool isBump, bool doInvalidateBaseHeight, bool atCenter)
        {
            // Reset fills every point with the base height and marks it valid before any
            // paraboloid is added.
            Create(_dataNumX, _dataNumY, _pitchX, _pitchY);
            Reset(zOfBasePlane, true);
            double center_dX = 0;
            double center_dY = 0;
            if (atCenter)
            {
                // Shifts all centres so that the span from x0 to the last centre sits in the
                // middle of the grid width; e.g. 11 points at pitch 1 (width 10), x0 = 2, deltaX =
                // 3 and nX = 3 give xMax = 8, span 6 and shift (10 - 6) / 2 - 2 = 0, so centres 2,
                // 5 and 8 stay centred on 5.
                double xMax = x0 + deltaX * (nX - 1);
                double yMax = y0 + deltaY * (nY - 1);
                center_dX = ((dataNumX - 1) * pitchX - Math.Abs(x0 - xMax)) / 2 - x0;
                center_dY = ((dataNumY - 1) * pitchY - Math.Abs(y0 - yMax)) / 2 - y0;

            }
            for (int k = 0; k < nY; k++) //バンプを作成する位置のY値
            {
                // Centres are physical positions, while grid points sit at i * pitchX and j *
                // pitchY.
                double dy = y0 + deltaY * k + center_dY; ;
                for (int l = 0; l < nX; l++)  //バンプを作成する位置のX値
                {
                    double dx = x0 + deltaX * l + center_dX;
                    for (int j = LowerBoundY; j <= UpperBoundY; j++)
                    {
                        double dispY = j * pitchY;
                        for (int i = LowerBoundX; i <= UpperBoundX; i++)
                        {
                            double dispX = i * pitchX;
                            double dz = CalcParaboloid(rX, rY, dispX, dispY, dx, dy, zH);
                            // Values on the wrong side of the base plane are skipped, so a shape
                            // changes only the points where it rises above the base (bump) or
                            // sinks below it (hole).
                            if (isBump && dz < zOfBasePlane) continue;    //配列の値がzOfBasePlaneより下なら形成してもしなくても無効データ
                            if (!isBump && dz > zOfBasePlane) continue;
                            // Overlapping shapes combine by keeping the highest value for bumps
                            // and the lowest for holes, so a later shape never lowers a bump made
                            // earlier.
                            if ((isBump && dz > this[i, j]) || (!isBump && dz < this[i, j])) this[i, j] = dz;
                        }
                    }
                }
            }
            if (doInvalidateBaseHeight)
            {
                for (int j = LowerBoundY; j <= UpperBoundY; j++)
                {
                    for (int i = LowerBoundX; i <= UpperBoundX; i++)
                    {
                        // Points left at the base height, including every point that no shape
                        // reached, are marked invalid, so only the shapes themselves stay valid.
                        if (isBump && this[i, j] <= zOfBasePlane) ZValidInput(i, j, false);
                        else if (!isBump && this[i, j] >= zOfBasePlane) ZValidInput(i, j, false);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 楕円放物線の形を計算
        /// </summary>
        /// <param name="rX">曲率パラメータx成分</param>
        /// <param name="rY">曲率パラメータy成分</param>
        /// <param name="dx">Z値を計算する点のx座標</param>
        /// <param name="dy">Z値を計算する点のy座標</param>
        /// <param name="xi">山の中心のx座標</param>
        /// <param name="yj">山の中心のy座標</param>
        /// <param name="zH">基準のz軸の高さ</param>
        /// <returns>特定の座標でのZ値</returns>
        private double CalcParaboloid(double rX, double rY, double dx, double dy, double xi, double yj, double zH)
        {
            // (x-xi)²/(2rX) + (y-yj)²/(2rY) + zH; rX and rY must be non-zero.
            double dx2 = (dx - xi) * (dx - xi);
            double dy2 = (dy - yj) * (dy - yj);
            // With negative rX and rY, zH is the peak and the height falls with distance; e.g. rX
            // = -2 at distance 2 in X adds 4 / -4, giving zH - 1.
            return dx2 / (2 * rX) + dy2 / (2 * rY) + zH;
        }

        /// <summary>
        /// 直交脚格子の図を作成する
        /// </summary>
        /// <param name="_dataNumX">生成するx軸方向のデータ数</param>
        /// <param name="_dataNumY">生成するy軸方向のデータ数</param>
        /// <param name="_pitchX">生成するx軸方向のピッチ</param> 
        /// <param name="_pitchY">生成するy軸方向のピッチ</param>
        /// <param name="a">振動の振幅</param>
        /// <param name="lambdaX">x軸方向の波長</param>
        /// <param name="lambdaY">y軸方向の波長</param>
        /// <param name="x0">開始点のx軸方向の位置</param>
        /// <param name="y0">開始点のy軸方向の位置</param>
        /// <returns>結果</returns>
        public bool GenerateOrthogonalSinusoidalArray(int _dataNumX, int _dataNumY, double _pitchX, double _pitchY,
            double a, double lambdaX, double lambdaY, double x0, double y0)
        {
            Create(_dataNumX, _dataNumY, _pitchX, _pitchY);
            Reset(0, true);

            for (int j = LowerBoundY; j <= UpperBoundY; j++)
            {
                double dispY = j * pitchY;
                for (int i = LowerBoundX; i <= UpperBoundX; i++)
                {
                    double dispX = i * pitchX;
                    this[i, j] = CalcOrthogonalSinusoidal(dispX, dispY, a, lambdaX, lambdaY, x0, y0);
                }
            }
            return true;
        }

        /// <summary>
        /// 直交脚格子形状のある1点のZ値を計算
        /// </summary>
        /// <param name="dx">Z値を計算する点のx座標</param>
        /// <param name="dy">Z値を計算する点のy座標</param>
        /// <param name="a">振動の振幅</param>
        /// <param name="lambdaX">x軸方向の波長</param>
        /// <param name="lambdaY">y軸方向の波長</param>
        /// <param name="x0">開始点のx軸方向の位置</param>
        /// <param name="y0">開始点のy軸方向の位置</param>
        /// <returns>ある特定の座標位置でのZ値</returns>
        private double CalcOrthogonalSinusoidal(double dx, double dy, double a, double lambdaX, double lambdaY, double x0, double y0)
        {
            // Product of two sines, a * sin(2π(x - x0)/λx) * sin(2π(y - y0)/λy), so for positive a
            // the heights lie in [-a, a] and are 0 along every line x = x0 + kλx/2 or y = y0 +
            // kλy/2.
            double unitX = Math.Sin(2 * Math.PI * (dx - x0) / lambdaX);
            double unitY = Math.Sin(2 * Math.PI * (dy - y0) / lambdaY);
            return a * (unitX * unitY);
        }

        /// <summary>
        /// xの座標によってきまる１次元の正弦波のプロファイルを生成する
        /// </summary>
        /// <param name="_dataNumX">生成するx軸方向のデータ数</param>
        /// <param name="_pitchX">生成するx軸方向のピッチ</param>
        /// <param name="a">振動の振幅</param>
        /// <param name="lambdaX">x軸方向の波長</param>
        /// <param name="x0">開始点のx軸方向の位置</param>
        /// <returns>結果</returns>
        public bool GenerateSinusoidalProfile(int _dataNumX, double _pitchX, double a, double lambdaX, double x0)
        {
            // A single row with Y pitch 0 is accepted because Create skips the Y pitch check when
            // the row count is 1.
            Create(_dataNumX , 1, _pitchX, 0);
            Reset(0, true);

            for (int i = LowerBoundX; i <= UpperBoundX; i++)
            {
                double dispX = i * pitchX;
                // With pitch 0.25, λ = 1 and x0 = 0, the first five heights are 0, a, 0, -a, 0, up
                // to rounding.
                this[i, 0] = a * Math.Sin(2 * Math.PI * (dispX - x0) / lambdaX);
            }
            return true;
        }

        /// <summary>
        /// 3次元座標点配列をstringの値として出力（invalidな座標点は"x,y,"の形でx,yの値だけ出力）
        /// </summary>
        /// <param name="addHeader">先頭行に"x,y,z"と記述するかどうか</param>
        /// <returns>3次元座標点配列をstringの値</returns>
        public string GetDataStringXYZ(bool addHeader = true)
        {
            StringBuilder sb = new StringBuilder();
            if (addHeader)
            {
                // The header and valid rows are tab-separated, while invalid rows are
                // comma-separated with an empty third field, so a reader must accept both
                // separators.
                sb.Append("x\ty\tz\n");
            }
            for (int j = 0; j < dataNumY; j++)
            {
                for (int i = 0; i < dataNumX; i++)
                {
                    if (ZValidOutput(i, j))
                    {
                        // Positions are physical coordinates (index times pitch), and each value
                        // is printed with three significant digits in exponent form by the custom
                        // format #.00E00.
                        sb.Append(String.Format("{0:#.00E00}\t{1:#.00E00}\t{2:#.00E00}\n", i * pitchX, j * pitchY, this[i, j]));
                    }
                    else
                    {
                        sb.Append(String.Format("{0:#.00E00},{1:#.00E00},\n", i * pitchX, j * pitchY));
                    }
                }
            }
            return sb.ToString();
        }

    }
}

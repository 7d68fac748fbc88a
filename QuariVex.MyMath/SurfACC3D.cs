/*
 * Computes and stores a two-dimensional autocorrelation coefficient over lags (tauX, tauY) of a
 * Data3DDouble surface. Only the half-plane tauY ≥ 0 is stored, with tauX ≥ 0 on the tauY = 0 row.
 * The indexer maps any other lag to its point mirror (-tauX, -tauY), where the averaged products
 * are the same. Calc copies and centres the data, takes the pitches from it, reallocates the array
 * and runs CalcMain. CalcMain fills each stored lag while a ProgressDialog01 reports rows and can
 * cancel. The two result-string methods print the full plane by reading through the indexer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVex.Data3D;

namespace QuariVex.MyMath {
    /// <summary>
    /// 3次元自己相関係数のクラス
    /// </summary>
    public class SurfACC3D {
        /// <summary>
        /// The column index is tauX + TauXMaxInDataNum and the row index is tauY, giving
        /// (2·TauXMaxInDataNum + 1) × (TauYMaxInDataNum + 1) cells.
        /// </summary>
        private double[,] acc;
        private int tauXMaxInDataNum; // X方向の最大遅れ値（データ数換算）
        private int tauYMaxInDataNum; // Y方向の最大遅れ値（データ数換算）
        private double pitchX;
        private double pitchY;
        private string progressDialogTitle = "Calculating ACC";

        #region プロパティ
        /// <summary>
        /// X方向最大遅れデータ数
        /// </summary>
        public int TauXMaxInDataNum {
            get { return tauXMaxInDataNum; }
            set {
                // Values of zero or below are ignored. Setting a limit does not reallocate acc;
                // Calc does that before filling.
                if (value > 0) {
                    tauXMaxInDataNum = value;
                }
            }
        }

        /// <summary>
        /// Y方向最大遅れデータ数
        /// </summary>
        public int TauYMaxInDataNum {
            get { return tauYMaxInDataNum; }
            set {
                if (value > 0) {
                    tauYMaxInDataNum = value;
                }
            }
        }

        /// <summary>
        /// X方向ピッチ
        /// </summary>
        public double PitchX {
            get { return pitchX; }
            set {
                // Non-positive pitches are ignored, keeping the previous value.
                if (value > 0.0) {
                    pitchX = value;
                }
            }
        }

        /// <summary>
        /// Y方向ピッチ
        /// </summary>
        public double PitchY {
            get { return pitchY; }
            set {
                if (value > 0.0) {
                    pitchY = value;
                }
            }
        }

        /// <summary>
        /// 配列
        /// </summary>
        public double this[int TauXDataNum, int TauYDataNum] {
            get {
                int TauXDataNum_Dash;
                int TauYDataNum_Dash;
                // Translates the lag into array indices; lags that are beyond the limits even
                // after mirroring produce an index outside acc and throw IndexOutOfRangeException.
                GetIndexNumber(TauXDataNum, TauYDataNum, out TauXDataNum_Dash, out TauYDataNum_Dash);
                return acc[TauXDataNum_Dash, TauYDataNum_Dash];
            }
            set {
                int TauXDataNum_Dash;
                int TauYDataNum_Dash;
                GetIndexNumber(TauXDataNum, TauYDataNum, out TauXDataNum_Dash, out TauYDataNum_Dash);
                acc[TauXDataNum_Dash, TauYDataNum_Dash] = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurfACC3D() {
            // The defaults give limits of 1 in both directions and a 3 × 2 array.
            SetInitial();
            AllocateMemory();
        }

        public SurfACC3D(int tauXMaxInDataNum, int tauYMaxInDataNum) {
            SetInitial();
            // Arguments of zero or below are ignored by the setters, leaving the limit at 1.
            TauXMaxInDataNum = tauXMaxInDataNum;
            TauYMaxInDataNum = tauYMaxInDataNum;
            AllocateMemory();
        }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 配列（acc）のメモリ確保
        /// </summary>
        private void AllocateMemory() {
            acc = new double[2 * TauXMaxInDataNum + 1, TauYMaxInDataNum + 1];
        }

        /// <summary>
        /// ACCの添字番号IndexXDataNumDash[],IndexYDataNumDash[]を返す
        /// </summary>
        private void GetIndexNumber(int tauXDataNum, int tauYDataNum, out int tauXDataNumDash, out int tauYDataNumDash) {
            // tau = τ
            if (tauXDataNum == 0 && tauYDataNum == 0) {
                // The origin is kept in acc[0, 0], the slot the general formula would give to
                // (-TauXMaxInDataNum, 0). That lag is itself sent to its mirror (TauXMaxInDataNum,
                // 0), so the slot is free.
                tauXDataNumDash = 0;
                tauYDataNumDash = 0;
            }
            // 0 <= tau_x <= TauXMaxInDataNum and tau_y = 0
            // -TauXMaxInDataNum <= tau_x <= TauXMaxInDataNum and 0 < tau_y <= TauYMaxInDataNum
            // TauXDataNum,TauYDataNumともに整の範囲の時（配列の範囲内の時）
            else if (((1 <= tauXDataNum && tauXDataNum <= TauXMaxInDataNum) && tauYDataNum == 0)
                || ((-TauXMaxInDataNum <= tauXDataNum && tauXDataNum <= TauXMaxInDataNum) && (1 <= tauYDataNum && tauYDataNum <= TauYMaxInDataNum))) {
                // Example with TauXMaxInDataNum 2: lag (1, 0) goes to column 3, row 0, and lag
                // (-1, 1) goes to column 1, row 1.
                tauXDataNumDash = tauXDataNum + TauXMaxInDataNum;
                tauYDataNumDash = tauYDataNum;
            } else {
                // Mirror of the other half: with TauXMaxInDataNum 2, lag (-1, -1) becomes column
                // 3, row 1, the same cell as (1, 1).
                tauXDataNumDash = -tauXDataNum + TauXMaxInDataNum;
                tauYDataNumDash = -tauYDataNum;
            }
        }

        private void SetInitial() {
            // Assigning through the setters works here because 1 passes their positive check.
            TauXMaxInDataNum = TauYMaxInDataNum = 1;
            pitchX = pitchY = 1;
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(Data3DDouble _data) {
            // Every lag limit must be smaller than the point count in its direction; on rejection
            // nothing is changed.
            if (this.tauXMaxInDataNum >= _data.DataNumX || this.tauYMaxInDataNum >= _data.DataNumY) {
                return false;
            }

            Data3DDouble data = new Data3DDouble();
            // The copy is what gets centred, so the caller's surface keeps its mean.
            _data.CopyTo(data);

            data.ShiftZ(-data.ZAve());
            this.pitchX = data.PitchX;
            this.pitchY = data.PitchY;
            // Reallocation clears earlier results, so a cancelled or failed run leaves zeros in
            // the lags not yet reached.
            AllocateMemory();

            if (!CalcMain(data)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(Data3DDouble _data, int _tauXMaxInDataNum, int _tauYMaxInDataNum) {
            // Checked before the limits are stored, so a rejected call leaves them unchanged.
            if (_tauXMaxInDataNum >= _data.DataNumX || _tauYMaxInDataNum >= _data.DataNumY) {
                return false;
            }

            // X and Y are set through the fields, so zero is accepted.
            tauXMaxInDataNum = _tauXMaxInDataNum;
            tauYMaxInDataNum = _tauYMaxInDataNum;

            return Calc(_data);
        }

        /// <summary>
        /// 実計算部
        /// </summary>
        private bool CalcMain(Data3DDouble data) {
            // The progress bar counts tauY rows and is updated after each row.
            ProgressDialog01 pgform = new ProgressDialog01(TauYMaxInDataNum, progressDialogTitle);
            pgform.Show();

            int xB = data.LowerBoundX;
            int xE = data.UpperBoundX;
            int yB = data.LowerBoundY;
            int yE = data.UpperBoundY;
            double sumNO = 0.0;
            // Rows start at tauY = 0 and tauX runs upward from 0 there, so the origin is computed
            // first and sumNO is set before any other lag is divided by it.
            for (int tauY = 0; tauY <= tauYMaxInDataNum; tauY++) {
                for (int tauX = -tauXMaxInDataNum; tauX <= tauXMaxInDataNum; tauX++) {
                    if (tauY == 0 && tauX < 0) continue;

                    decimal sum = 0.0M;
                    long count = 0;
                    for (int yi = yB; yi <= yE; yi++) {
                        for (int xi = xB; xi <= xE; xi++) {
                            int xj = xi + tauX;
                            int yj = yi + tauY;
                            // A pair counts only when the partner point lies inside the grid and
                            // both heights are valid, so larger lags average over fewer pairs.
                            if (xj >= xB && xj <= xE
                                && yj >= yB && yj <= yE
                                && (data.ZValidOutput(xi, yi) && data.ZValidOutput(xj, yj))) {
                                sum += (decimal)(data[xi, yi] * data[xj, yj]);
                                count++;
                            }
                        }
                    }
                    if (count == 0) {
                        pgform.Close();
                        return false;
                    }

                    if (tauX == 0 && tauY == 0) {
                        // A zero sum at the origin means zero variance; stopping here avoids
                        // dividing every other lag by zero.
                        if (sum == 0.0M) {
                            pgform.Close();
                            return false;
                        }
                        sumNO = (double)sum / count;
                        this[tauX, tauY] = 1.0;
                    } else {
                        // Divides the mean product at this lag by the mean product at the origin,
                        // so the origin holds exactly 1.
                        this[tauX, tauY] = (double)sum / count / sumNO;
                    }
                    // A dialog closed by the user cancels the run.
                    if (!pgform.Visible) {
                        return false;
                    }

                    // Processing window messages after each lag keeps the dialog responsive and
                    // lets a close request arrive.
                    Application.DoEvents();
                }
                pgform.RenewProgressBar(tauY);
            }

            pgform.Close();

            return true;
        }

        /// <summary>
        /// 結果を取得
        /// </summary>
        public string GetResultString(Unit unitXY) {
            string s = "";

            // Uses \n line ends, while SurfACC2D writes \r\n.
            s += string.Format("Row = Lag-y[{0}]\n", unitXY.FullUnitString);
            s += string.Format("Column = Lag-x[{0}]\n", unitXY.FullUnitString);
            // The header row lists every tauX in the unit; each following row starts with its tauY
            // value, and every value ends with a tab.
            for (int tauX = -this.tauXMaxInDataNum; tauX <= tauXMaxInDataNum; tauX++) {
                s += string.Format("\t{0}", unitXY.ConvertFromNone(tauX * this.pitchX));
            }
            s += "\n";

            // Rows also cover negative tauY; those cells are read through the mirror mapping of
            // the indexer.
            for (int tauY = -this.tauYMaxInDataNum; tauY <= tauYMaxInDataNum; tauY++) {
                s += string.Format("{0}\t", unitXY.ConvertFromNone(tauY * this.pitchY));
                for (int tauX = -this.tauXMaxInDataNum; tauX <= tauXMaxInDataNum; tauX++) {
                    s += string.Format("{0}\t", this[tauX, tauY]);
                }
                s += "\n";
            }

            return s;
        }

        public string GetResultStirngForGnuplot(Unit unitXY) {
            string s = "";

            for (int tauY = -tauYMaxInDataNum; tauY <= tauYMaxInDataNum; tauY++) {
                for (int tauX = -tauXMaxInDataNum; tauX <= tauXMaxInDataNum; tauX++) {
                    // Writes one "x y z" line per lag, with the physical lags converted to the
                    // unit.
                    s += string.Format("{0} {1} {2}\n", unitXY.ConvertFromNone(tauX * pitchX), unitXY.ConvertFromNone(tauY*pitchY), this[tauX, tauY]);
                }
                // A blank line separates rows of constant tauY, the grid layout that gnuplot's
                // splot reads; none follows the last row.
                if (tauY != tauYMaxInDataNum) {
                    s += "\n";
                }
            }

            return s;
        }
        #endregion
    }
}

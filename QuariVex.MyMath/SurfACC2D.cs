/*
 * Computes and stores a one-dimensional autocorrelation coefficient. For each lag tau from 0 to
 * TauMaxInDataNum, it takes the mean product of mean-removed heights tau points apart along the
 * first row of a Data3DDouble and divides it by the lag-0 mean product. Array input is wrapped
 * into a one-row Data3DDouble, and every Calc overload ends in Calc(Data3DDouble, int). That
 * overload checks the lag, copies and centres the data, reallocates the array, then runs CalcMain
 * while a ProgressDialog01 shows progress and can cancel. Results are read through the indexer or
 * formatted as text with lags in a chosen Unit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuariVex.Data3D;

namespace QuariVex.MyMath {
    /// <summary>
    ///SurfACC2D の概要の説明
    /// </summary>
    public class SurfACC2D {
        public static readonly int DEFAULT_TAU_MAX_IN_DATA_NUM = 1;
        public static readonly double DEFAULT_PITCH = 1.0;
        /// <summary>
        /// Holds lags 0 to tauMaxInDataNum; negative lags share the entries of their absolute
        /// value.
        /// </summary>
        private decimal[] acc = new decimal[SurfACC2D.DEFAULT_TAU_MAX_IN_DATA_NUM + 1];
        private int tauMaxInDataNum = DEFAULT_TAU_MAX_IN_DATA_NUM;
        private double pitch = DEFAULT_PITCH;
        private string progressDialogTitle = "Calculating ACC";

        /// <summary>
        /// ACCのタウの最大値（データ数換算）
        /// </summary>
        public int TauMaxInDataNum {
            get { return tauMaxInDataNum; }
            set {
                // Setting a new maximum allocates a fresh zeroed array, discarding the stored
                // values.
                tauMaxInDataNum = value;
                AllocateMemory();
            }
        }
        public double Pitch {
            get { return pitch; }
            set { pitch = value; }
        }

        /// <summary>
        /// ACC[タウ]
        /// </summary>
        public decimal this[int tau] {
            // Indexing by |tau| makes the curve symmetric, so this[-3] reads this[3]; a |tau|
            // above TauMaxInDataNum throws IndexOutOfRangeException.
            get { return acc[GetIndexNumber(tau)]; }
            set { acc[GetIndexNumber(tau)] = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurfACC2D() {
            Initial();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurfACC2D(int _tauMaxInDataNum) {
            // Initial runs first to set the defaults, then the given maximum replaces the default
            // and the array is reallocated to fit it.
            Initial();
            tauMaxInDataNum = _tauMaxInDataNum;
            AllocateMemory();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurfACC2D(int _tauMaxInDataNum, double _pitch) {
            Initial();
            tauMaxInDataNum = _tauMaxInDataNum;
            pitch = _pitch;
            AllocateMemory();
        }

        /// <summary>
        /// 配列（acc）のメモリ確保
        /// </summary>
        private void AllocateMemory() {
            acc = new decimal[tauMaxInDataNum + 1];
        }

        /// <summary>
        /// ACCの添字番号Index[]を返す
        /// </summary>
        private int GetIndexNumber(int tau) {
            return Math.Abs(tau);
        }

        /// <summary>
        /// この型に関する初期化
        /// </summary>
        public void Initial() {
            // This method is public, so a call resets the size to two entries and the pitch to 1,
            // losing any computed values.
            tauMaxInDataNum = DEFAULT_TAU_MAX_IN_DATA_NUM;
            pitch = DEFAULT_PITCH;
            AllocateMemory();
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(Data3DDouble _data) {
            return Calc(_data, tauMaxInDataNum);
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(double[] _data, double pitchX) {
            return Calc(_data, pitchX, tauMaxInDataNum);
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(double[] _data, double pitchX, int _tauMaxInDataNum) {
            // Data3DDouble型に変換する
            Data3DDouble data = new Data3DDouble(_data.Length, 1, pitchX, 0.0);
            // Copies the array into row 0 of a grid _data.Length points wide and one point high.
            for (int x = 0; x < _data.Length; x++) {
                data[x, 0] = _data[x];
            }

            return Calc(data, _tauMaxInDataNum);
        }

        /// <summary>
        /// 自己相関係数（ACC）を算出
        /// </summary>
        public bool Calc(Data3DDouble _data, int _tauMaxInDataNum) {
            // データ数と比べて大きすぎるタウを指定された場合は何もしない
            if (_tauMaxInDataNum >= _data.DataNumX) {
                // The largest lag must be smaller than the point count, so even the last lag has
                // at least one pair; on rejection nothing is changed.
                return false;
            }
            tauMaxInDataNum = _tauMaxInDataNum;


            Data3DDouble data = new Data3DDouble();
            // Working on a copy keeps the caller's data unchanged when the mean is subtracted.
            _data.CopyTo(data);

            // Removing the mean turns the products below into covariances.
            data.ShiftZ(-data.ZAve());
            pitch = _data.PitchX;
            // Reallocation clears earlier results, so a run that stops early leaves zeros for the
            // lags it did not reach.
            AllocateMemory();

            if (!CalcMain(data)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only row LowerBoundY is used. For each lag it averages the products of point pairs tau
        /// apart where both values are valid, then divides by the lag-0 average. Example: a centred
        /// row 1, -1, 1, -1 gives a lag-0 average of 1, a lag-1 average of -3/3 = -1 and a lag-2
        /// average of 2/2 = 1.
        /// </summary>
        private bool CalcMain(Data3DDouble data) {
            ProgressDialog01 pgform = new ProgressDialog01(tauMaxInDataNum, progressDialogTitle);
            pgform.Show();

            int xB = data.LowerBoundX;
            int xE = data.UpperBoundX;
            int yB = data.LowerBoundY;
            decimal sumNO = 0.0M;
            for (int tau = 0; tau <= tauMaxInDataNum; tau++) {
                decimal sum = 0.0M;
                long count = 0;
                for (int xi = xB; xi <= xE - tau; xi++) {
                    int xj = xi + tau;
                    if (data.ZValidOutput(xi, yB) && data.ZValidOutput(xj, yB)) {
                        sum += (decimal)(data[xi, yB] * data[xj, yB]);
                        count++;
                    }
                }
                // A lag with no valid pair ends the calculation with false, keeping the entries
                // already written.
                if (count == 0) {
                    pgform.Close();
                    return false;
                }

                if (tau == 0) {
                    // A zero lag-0 sum, for example a constant row after mean removal, would make
                    // every later division by zero, so the run stops here.
                    if (sum == 0.0M) {
                        pgform.Close();
                        return false;
                    }
                    sumNO = sum / count;
                    this[tau] = 1.0M;
                } else {
                    this[tau] = sum / count / sumNO;
                }
                // Closing the dialog during the run cancels the calculation between lags.
                if (!pgform.Visible) {
                    return false;
                }
                pgform.RenewProgressBar(tau);

                // Lets the dialog repaint and process a close request before the next lag.
                Application.DoEvents();

            }
            pgform.Close();
            return true;
        }

        /// <summary>
        /// ACCをテキストファイルに保存する
        /// </summary>
        public bool SaveAsTextFile(string filename, Unit unitX) {
            System.IO.StreamWriter writer;
            try {
                // Any existing file is overwritten; a failure to open returns false, while errors
                // during writing are not caught.
                writer = new System.IO.StreamWriter(filename, false);
            } catch {
                return false;
            }

            writer.Write(GetResultString(unitX));

            writer.Close();

            return true;
        }

        public string GetResultStirngForGnuplot(Unit unitX) {
            string s = "";

            for (int tau = 0; tau <= this.TauMaxInDataNum; tau++) {
                // Writes two tab-separated columns with no header: the lag tau·pitch passed
                // through unitX.ConvertFromNone, and the coefficient, both in fixed-point format.
                s += string.Format("{0:f}\t{1:f}\r\n", unitX.ConvertFromNone(tau * this.pitch), this[tau]);
            }

            return s;
        }

        /// <summary>
        /// 計算結果の文字列を取得する
        /// </summary>
        public string GetResultString(Unit unitX) {
            string s = "";

            s += string.Format("Lag[{0}]\tACC\r\n", unitX.FullUnitString);

            for (int tau = 0; tau <= this.TauMaxInDataNum; tau++) {
                // Uses the scientific format "0.00E00", so 0.5 is written as 5.00E-01; the header
                // above names the lag unit.
                s += string.Format("{0:0.00E00}\t{1:0.00E00}\r\n", unitX.ConvertFromNone(tau * this.pitch), this[tau]);
            }

            return s;
        }


    }
}

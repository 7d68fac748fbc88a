/*
 * Builds an analytic one-dimensional autocorrelation curve
 * exp(-((x/Beta)^2)^Omega)·cos(2π·x/Theta), with x = tau·Pitch, into the decimal array of
 * SurfACC2D for lags 0 to TauMaxInDataNum. Only the five-argument constructor calls Generate. The
 * default one leaves the two default entries at zero. A later change to Beta, Omega or Theta takes
 * effect only when Generate is called again.
 */
using System;

namespace QuariVex.MyMath {
    public class ACCExpCosForm2D : SurfACC2D {
        private double beta = 1.0;
        private double omega = 0.5;
        private double theta = 100.0;

        /// <summary>
        /// 指数関数×余弦関数型ACCのべーた値
        /// </summary>
        public double Beta {
            get { return beta; }
            set { beta = value; }
        }
        /// <summary>
        /// 指数関数×余弦関数型ACCのオメガ値
        /// </summary>
        public double Omega {
            get { return omega; }
            set { omega = value; }
        }
        /// <summary>
        /// 指数関数×余弦関数型ACCのシータ値
        /// </summary>
        public double Theta {
            get { return theta; }
            set { theta = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ACCExpCosForm2D()
            : base() {

            Initial();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ACCExpCosForm2D(int tauMaxInDataNum, double pitch, double _beta, double _omega, double _theta)
            : base(tauMaxInDataNum, pitch) {
            beta = _beta;
            omega = _omega;
            theta = _theta;
            Generate();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initial() {
            base.Initial();
        }

        public void Generate() {
            for (int tau = 0; tau <= TauMaxInDataNum; tau++) {
                this[tau] = (decimal)CalcExpCosFunction(tau);
            }
        }

        private double CalcExpCosFunction(int tau) {
            double x = tau * Pitch;
            // Squaring before raising to Omega makes the exponent |x/Beta|^(2·Omega), so a
            // fractional Omega never meets a negative base. Example with Beta 1, Omega 0.5, Theta
            // 100, Pitch 1 and tau 2: exp(-2) ≈ 0.1353 times cos(0.1257) ≈ 0.9921 gives about
            // 0.1343.
            return Math.Exp(-1 * Math.Pow(Math.Pow(x / Beta, 2), Omega))
                * Math.Cos(2 * Math.PI * x / theta);
        }
    }
}

/*
 * Builds an analytic exponential autocorrelation curve exp(-|tau·Pitch/Beta|^(2·Omega)) into the
 * SurfACC2D decimal array for lags 0 to TauMaxInDataNum. Only the four-argument constructor calls
 * Generate. After the default constructor the entries stay zero until Generate is called.
 */
using System;

namespace QuariVex.MyMath {
    public class ACCExpForm2D : SurfACC2D {
        private double beta = 1.0;
        private double omega = 0.5;

        /// <summary>
        /// 指数関数型ACCのべーた値
        /// </summary>
        public double Beta {
            get { return beta; }
            set { beta = value; }
        }
        /// <summary>
        /// 指数関数型ACCのオメガ値
        /// </summary>
        public double Omega {
            get { return omega; }
            set { omega = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ACCExpForm2D()
            : base() {

            Initial();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ACCExpForm2D(int tauMaxInDataNum, double pitch, double _beta, double _omega)
            : base(tauMaxInDataNum, pitch) {
            beta = _beta;
            omega = _omega;
            Generate();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initial() {
            base.Initial();
        }

        public void Generate() {
            for (int i = 0; i <= TauMaxInDataNum; i++) {
                this[i] = (decimal)CalcExpFunction(i);
            }
        }

        private double CalcExpFunction(int tau) {
            // Example with Beta 1, Omega 0.5, Pitch 1 and tau 3: exp(-3) ≈ 0.0498; an Omega of 1
            // gives the Gaussian exp(-(x/Beta)^2).
            return Math.Exp(-1 * Math.Pow(Math.Pow(tau * Pitch / Beta, 2), Omega));
        }
    }
}

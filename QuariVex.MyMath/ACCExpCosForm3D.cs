/*
 * Fills the SurfACC3D lag grid with an analytic exponential-times-cosine autocorrelation whose
 * seven parameters come from an ACCExpCosFormParam3D. Each constructor sets sizes and pitches on
 * the base, then calls Generate. Generate writes CalcExpCosFunction into every stored lag of the
 * half-plane, and the base indexer serves the mirrored lags. Replacing Param or changing PitchX or
 * PitchY afterwards has no effect until Generate runs again.
 */
using System;

namespace QuariVex.MyMath {
    public class ACCExpCosForm3D : SurfACC3D {
        private ACCExpCosFormParam3D param = new ACCExpCosFormParam3D();

        #region プロパティ
        public ACCExpCosFormParam3D Param {
            get { return param; }
            set {
                // The reference is kept as it is, so later edits to that object show up on the
                // next Generate; a null value makes Generate throw NullReferenceException.
                this.param = value;
            }
        }
        #endregion

        #region コンストラクタ
        public ACCExpCosForm3D()
            : base() {
            Generate();
        }

        public ACCExpCosForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum) :
            base(tauXMaxInDataNum, tauYMaxInDataNum) {
            Generate();
        }

        public ACCExpCosForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum, double _pitchX, double _pitchY)
            : base(tauXMaxInDataNum, tauYMaxInDataNum) {

            PitchX = _pitchX;
            PitchY = _pitchY;
            Generate();
        }

        public ACCExpCosForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum, double _pitchX, double _pitchY,
            double betaX, double betaY, double omegaX, double omegaY, double omegaXY, double thetaX, double thetaY) :
            base(tauXMaxInDataNum, tauYMaxInDataNum) {
            PitchX = _pitchX;
            PitchY = _pitchY;
            param = new ACCExpCosFormParam3D(betaX, betaY, omegaX, omegaY, omegaXY, thetaX, thetaY);

            Generate();
        }
        #endregion

        /// <summary>
        /// 指定されたパラメータに従って指数関数×余弦関数型ACCを生成する
        /// </summary>
        public void Generate() {
            for (int tauY = 0; tauY <= TauYMaxInDataNum; tauY++) {
                for (int tauX = -TauXMaxInDataNum; tauX <= TauXMaxInDataNum; tauX++) {
                    // A negative tauX on the tauY = 0 row maps to the same cell as its positive
                    // mirror, so it is skipped rather than written twice.
                    if (tauY == 0 && tauX < 0) continue;
                    this[tauX, tauY] = CalcExpCosFunction(tauX, tauY);
                }
            }
        }

        private double CalcExpCosFunction(int tauXDataNum, int tauYDataNum) {
            double x = tauXDataNum * PitchX;
            double y = tauYDataNum * PitchY;

            // Squaring first gives negative lags the same value as positive ones and keeps a
            // fractional OmegaX away from a negative base.
            double xPar = Math.Pow(x / param.BetaX, 2.0);
            double yPar = Math.Pow(y / param.BetaY, 2.0);

            double xPow = Math.Pow(xPar, param.OmegaX);
            double yPow = Math.Pow(yPar, param.OmegaY);
            // With the default parameters (betas 1, omegaX and omegaY 1, omegaXY 0.5) the exponent
            // is the radial lag distance: at lag (1,0) with pitch 1 this factor is exp(-1) ≈
            // 0.368.
            double left = Math.Exp(-1 * Math.Pow(xPow + yPow, param.OmegaXY));

            double right = 1.0;
            // A zero ThetaX or ThetaY drops that axis from the cosine, and when both are zero the
            // factor stays at 1, leaving the pure exponential.
            if (param.ThetaX != 0 || param.ThetaY != 0) {
                double xPar2 = param.ThetaX != 0 ? Math.Pow(2 * Math.PI * x / param.ThetaX, 2.0) : 0.0;
                double yPar2 = param.ThetaY != 0 ? Math.Pow(2 * Math.PI * y / param.ThetaY, 2.0) : 0.0;

                right = Math.Cos(Math.Sqrt(xPar2 + yPar2));
            }

            return left * right;
        }

    }
}

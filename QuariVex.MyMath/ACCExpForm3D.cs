/*
 * Fills the SurfACC3D lag grid with the analytic exponential autocorrelation exp(-((x/BetaX)^2 +
 * (y/BetaY)^2)^Omega), taking its three parameters from an ACCExpFormParam3D. Every constructor
 * creates the parameter object, sets the pitches if given, and calls Generate over the stored
 * half-plane. The BetaX, BetaY and Omega properties only update the parameters, so Generate must
 * be called again for a change to reach the grid.
 */
using System;

namespace QuariVex.MyMath {
    public class ACCExpForm3D : SurfACC3D {
        private ACCExpFormParam3D param = new ACCExpFormParam3D();

        #region プロパティ
        public double BetaX {
            get { return param.BetaX; }
            set {
                // A non-positive value is ignored and the previous one kept; the parameter object
                // would reject it as well.
                if (value > 0.0) {
                    param.BetaX = value;
                }
            }
        }

        public double BetaY {
            get { return param.BetaY; }
            set {
                if (value > 0.0) {
                    param.BetaY = value;
                }
            }
        }

        public double Omega {
            get { return param.Omega; }
            set {
                if (value > 0.0) {
                    param.Omega = value;
                }
            }
        }
        #endregion

        #region コンストラクタ
        public ACCExpForm3D()
            : base() {
            param = new ACCExpFormParam3D();
            Generate();
        }

        public ACCExpForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum) :
            base(tauXMaxInDataNum, tauYMaxInDataNum) {
            param = new ACCExpFormParam3D();
            Generate();
        }

        public ACCExpForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum, double pitchX, double pitchY)
            : base(tauXMaxInDataNum, tauYMaxInDataNum) {
            param = new ACCExpFormParam3D();
            PitchX = pitchX;
            PitchY = pitchY;
            Generate();
        }

        public ACCExpForm3D(int tauXMaxInDataNum, int tauYMaxInDataNum, double pitchX, double pitchY,
            double betaX, double betaY, double omega) :
            base(tauXMaxInDataNum, tauYMaxInDataNum) {
            // The parameter constructor ignores non-positive arguments, leaving that field at 0.0
            // rather than at its default.
            param = new ACCExpFormParam3D(betaX, betaY, omega);
            PitchX = pitchX;
            PitchY = pitchY;

            Generate();
        }
        #endregion

        #region パブリックオブジェクト
        public void Generate() {
            for (int tauY = 0; tauY <= TauYMaxInDataNum; tauY++) {
                for (int tauX = -TauXMaxInDataNum; tauX <= TauXMaxInDataNum; tauX++) {
                    if (tauY == 0 && tauX < 0) continue;
                    this[tauX, tauY] = CalcExpFunction(tauX, tauY);
                }
            }
        }

        private double CalcExpFunction(int tauXDataNum, int tauYDataNum) {
            double xPow = Math.Pow(tauXDataNum * PitchX / BetaX, 2);
            double yPow = Math.Pow(tauYDataNum * PitchY / BetaY, 2);
            // Both axes share one Omega applied to their sum. With betas 1, Omega 0.5 and pitches
            // 1, lag (3,4) gives exp(-sqrt(9 + 16)) = exp(-5) ≈ 0.0067.
            return Math.Exp(-1 * Math.Pow(xPow + yPow, Omega));
        }
        #endregion
    }
}

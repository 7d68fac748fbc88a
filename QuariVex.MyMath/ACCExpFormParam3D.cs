/*
 * Holds BetaX, BetaY and Omega for ACCExpForm3D; each setter keeps only values above zero and
 * silently ignores the rest.
 */
namespace QuariVex.MyMath {
    public class ACCExpFormParam3D {
        private double betaX;
        private double betaY;
        private double omega;

        #region プロパティ
        public double BetaX {
            get { return betaX; }
            set {
                if (value > 0.0) {
                    betaX = value;
                }
            }
        }

        public double BetaY {
            get { return betaY; }
            set {
                if (value > 0.0) {
                    betaY = value;
                }
            }
        }

        public double Omega {
            get { return omega; }
            set {
                if (value > 0.0) {
                    omega = value;
                }
            }
        }
        #endregion

        #region コンストラクタ
        public ACCExpFormParam3D() {
            // These defaults give exp(-r), the exponential of the radial lag distance.
            betaX = betaY = 1.0;
            omega = 0.5;
        }

        /// <summary>
        /// The fields start at 0.0 here, not at the defaults, so a rejected non-positive argument
        /// leaves that parameter at zero.
        /// </summary>
        public ACCExpFormParam3D(double betaX, double betaY, double omega) {

            this.BetaX = betaX;
            this.BetaY = betaY;
            this.Omega = omega;
        }
        #endregion
    }
}

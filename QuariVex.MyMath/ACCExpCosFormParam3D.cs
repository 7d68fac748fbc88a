/*
 * Holds the seven parameters of the exponential-times-cosine autocorrelation that ACCExpCosForm3D
 * reads on each Generate. The setters store any value, including zero or negatives. Of these
 * parameters, the generator checks only the thetas for zero.
 */
namespace QuariVex.MyMath {
    public class ACCExpCosFormParam3D {
        private double betaX = 1.0;
        private double betaY = 1.0;
        private double omegaX = 1.0;
        private double omegaY = 1.0;
        /// <summary>
        /// Applied to the sum of the two axis terms; 0.5 together with omegaX and omegaY of 1 turns
        /// that sum of squares into a Euclidean distance.
        /// </summary>
        private double omegaXY = 0.5;
        private double thetaX = 1.0;
        private double thetaY = 1.0;

        #region プロパティ
        public double BetaX {
            get { return betaX; }
            set { betaX = value; }
        }

        public double BetaY {
            get { return betaY; }
            set { betaY = value; }
        }

        public double OmegaX {
            get { return omegaX; }
            set { omegaX = value; }
        }

        public double OmegaY {
            get { return omegaY; }
            set { omegaY = value; }
        }

        public double OmegaXY {
            get { return omegaXY; }
            set { omegaXY = value; }
        }

        public double ThetaX {
            get { return thetaX; }
            set { thetaX = value; }
        }

        public double ThetaY {
            get { return thetaY; }
            set { thetaY = value; }
        }
        #endregion

        public ACCExpCosFormParam3D() {

        }

        /// <summary>
        /// Assigns through the setters, which do no checking, so the arguments are taken exactly as
        /// given.
        /// </summary>
        public ACCExpCosFormParam3D(double _betaX, double _betaY,
            double _omegaX, double _omegaY, double _omegaXY, double _thetaX, double _thetaY) {
            BetaX = _betaX;
            BetaY = _betaY;
            OmegaX = _omegaX;
            OmegaY = _omegaY;
            OmegaXY = _omegaXY;
            ThetaX = _thetaX;
            ThetaY = _thetaY;
        }
    }
}

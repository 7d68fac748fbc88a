/*
 * Computes Hertzian contact between two elastic bodies, each given by a Young's modulus, a Poisson
 * ratio and two principal radii, plus the angle phi between them. The constructor reduces these to
 * an effective modulus E, a curvature sum a0 and a difference b0. It also sets factors k0, m0 and
 * n0, taken from polynomial fits in theta = acos(b0/a0). Either Calc method then sets load,
 * indentation depth, ellipse axes and pressures from one input; the depth method turns depth into
 * load and hands over to the load method. Once Error is set, every later Calc call leaves the
 * no-contact state.
 */
using System;

namespace QuariVex.MyMath
{
    // http://jp.mathworks.com/matlabcentral/fileexchange/4847
    public class HertzContact
    {
        double a0;
        double b0;
        double k0;
        double m0;
        double n0;
        double E; //youngs modulus

        // 広く使われる変数名を持つと，打ち忘れミスする可能性がある．
        // わざと，この論文で使われている変数名と異なる変数名にしてある．（変数名の一部は，過去に使われた名前にしている）
        public static double RadiusOfPlane = Double.MaxValue;
        /// <summary>
        /// A modulus equal to this value marks the body as rigid, and its compliance term becomes
        /// zero.
        /// </summary>
        public static double YoungsModulusOfRigid = Double.MaxValue;
        /// <summary>
        /// Once the constructor has run, these hold reciprocal radii (curvatures), not radii; the
        /// initial values are always overwritten.
        /// </summary>
        double r11_ = 1000.0;
        double r12_ = 1000.0;
        double r21_ = 1000.0;
        double r22_ = 1000.0;
        double e1 = 2e+11;
        double e2 = 2e+11;
        double nu1 = 0.3;
        double nu2 = 0.3;

        public HertzContact(double e1, double e2, double nu1, double nu2, double r11, double r12, double r21, double r22, double phi)
        {
            InitializeField(e1, e2, nu1, nu2, r11, r12, r21, r22, phi);
        }

        /// <summary>
        /// Set when E is negative or when theta or the depth comes out NaN; nothing in this class
        /// clears it.
        /// </summary>
        public bool Error; // When true, something wrong for calculation

        // Calculation
        public double IndentationDepth
        {
            get { return delta; }
        }
        public double Load
        {
            get { return w; }
        }
        public double LenMajorAxis
        {
            get { return a; }
        }
        public double LenMinorAxis
        {
            get { return b; }
        }
        public double PMax
        {
            get { return pMax; }
        }
        public double PMean
        {
            get { return pMean; }
        }
        public double ContactArea
        {
            get { return Math.PI * a * b; }
        }

        public void CalcContactStatusByLoad(double loadInNewton)
        {
            if (Error)
            {
                SetStatusNoContact();
                return;
            }

            w = loadInNewton;
            if (w <= 0.0)
            {
                SetStatusNoContact();
                return;
            }

            // For a sphere of radius R on a plane, a0 = 1/R and b0 = 0. That gives m0 = n0 = 1 and
            // a = b = (3wR/(4E))^(1/3), the Hertz contact radius.
            double tmp1 = Math.Pow(0.75 * w / a0 / E, 1.0 / 3);
            a = m0 * tmp1;
            b = n0 * tmp1;
            A = Math.PI * a * b;
            pMean = w / (Math.PI * a * b);
            // The peak of the elliptical Hertz pressure distribution is 1.5 times its mean.
            pMax = 1.5 * pMean;

            // With k0 = 2 in the sphere-on-plane case, this gives delta = (9w²/(16RE²))^(1/3).
            delta = k0 * Math.Pow(9.0 / 128.0 * a0 * w * w / (E * E), 1.0 / 3);

            // A NaN depth sets Error but keeps the axes and pressures just computed; later calls
            // reset them.
            if (Double.IsNaN(delta))
            {
                Error = true;
                return;
            }
        }
        public void CalcContactStatusByIndentationDepth(double deltaInMeter)
        {
            if (Error)
            {
                SetStatusNoContact();
                return;
            }

            delta = deltaInMeter;
            if (delta > 0.0)
                w = Math.Sqrt(128.0 / 9.0 * Math.Pow(delta, 3) / Math.Pow(k0, 3) / a0 * E * E);
            else
                w = 0.0;

            CalcContactStatusByLoad(w);
        }

        // Private Function
        private void InitializeField(double e1, double e2, double nu1, double nu2, double r11, double r12, double r21, double r22, double phi)
        {
            this.e1 = e1;
            this.e2 = e2;
            this.nu1 = nu1;
            this.nu2 = nu2;

            // Effective modulus from 1/E = (1-nu1²)/e1 + (1-nu2²)/e2; a rigid body adds no
            // compliance.
            double z1 = (e1 != YoungsModulusOfRigid) ? (1.0 - nu1 * nu1) / e1 : 0.0;
            double z2 = (e2 != YoungsModulusOfRigid) ? (1.0 - nu2 * nu2) / e2 : 0.0;
            E = 1.0 / (z1 + z2);
            if (E < 0.0) Error = true;

            r11_ = GetReciprocalRadius(r11);
            r12_ = GetReciprocalRadius(r12);
            r21_ = GetReciprocalRadius(r21);
            r22_ = GetReciprocalRadius(r22);
            if (CMyMath.IsValidDouble(phi))
                this.phi = phi;
            else
                this.phi = 0.0;

            // a0 is half the sum of all four curvatures. b0 is half the curvature difference, with
            // the two bodies' differences combined through the angle phi.
            a0 = 0.5 * (r11_ + r12_ + r21_ + r22_);
            double tmp1 = r11_ - r12_;
            double tmp2 = r21_ - r22_;
            b0 = 0.5 * Math.Sqrt(tmp1 * tmp1 + tmp2 * tmp2 + 2 * tmp1 * tmp2 * Math.Cos(2 * this.phi));

            CalcApproxK0M0N0();

            SetStatusNoContact();
        }
        private double GetReciprocalRadius(double radius)
        {
            // A NaN, infinite or RadiusOfPlane radius counts as flat and gives zero curvature.
            if (Double.IsNaN(radius) || Double.IsInfinity(radius) || radius == RadiusOfPlane)
                return 0.0;
            else
                return 1.0 / radius;
        }

        private void CalcApproxK0M0N0()
        {
            // When b0 is zero the contact is circular, and the exact values k0 = 2, m0 = n0 = 1
            // are used instead of the fits.
            if (b0 == 0.0)
            {
                k0 = 2.0;
                m0 = 1.0;
                n0 = 1.0;
            }
            else
            {
                double theta = Math.Acos(Math.Abs(b0 / a0));
                // Acos gives NaN when |b0/a0| exceeds 1; k0, m0 and n0 then stay zero.
                if (Double.IsNaN(theta))
                {
                    Error = true;
                    return;
                }

                double tmp1 = Math.Pow(theta, 5);
                double tmp2 = Math.Pow(theta, 4);
                double tmp3 = Math.Pow(theta, 3);
                double tmp4 = Math.Pow(theta, 2);
                k0 = 0.51455785 * tmp1 - 2.6247941 * tmp2 + 5.2735717 * tmp3 - 5.7534173 * tmp4 + 4.1653177 * theta + 0.27462546;
                m0 = -9.0397397 * tmp1 + 46.675093 * tmp2 - 94.044629 * tmp3 + 93.597877 * tmp4 - 48.262065 * theta + 12.629094;
                n0 = -0.02655929 * tmp1 + 0.11013051 * tmp2 - 0.044658369 * tmp3 - 0.17058902 * tmp4 + 0.61082673 * theta + 0.21738685;
            }
        }

        /// <summary>
        /// Zeroes every result; this is the initial state and the result for zero load or Error.
        /// </summary>
        private void SetStatusNoContact()
        {
            w = 0.0;
            a = b = 0.0;
            A = 0.0;
            pMean = 0.0;
            pMax = 0.0;
            delta = 0.0;
        }

        double a; // Length of major axis
        double b; // Length of minor axis
        double w; // Total load (i.e. contact load)
        double pMax; // Maximum pressure
        double pMean; // Mean pressure
        double A; // Hertzian contact area
        double delta; // Indentation depth
        double phi; // Angle between r_11 and r_21
    }
}

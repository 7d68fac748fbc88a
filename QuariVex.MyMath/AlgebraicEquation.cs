/*
 * Solves quadratic equations a·x^2 + b·x + c = 0 and monic cubics x^3 + a1·x^2 + a2·x + a3 = 0,
 * returning the real and imaginary part of each root plus a solution-type flag. The array form of
 * the quadratic solver does the work, and the other quadratic overloads only wrap it. The cubic
 * solver shifts to the depressed form and picks a method by the sign of its discriminant. It calls
 * the quadratic solver to deflate after the one-real-root case and to find turning points in the
 * repeated-root case.
 */
using System;

namespace QuariVex.MyMath {
    public static class AlgebraicEquation {

        /// <summary>
        /// 2次代数方程式を解く
        /// ax^2 + bx + c = 0
        /// をx{xr,xi}について解く
        /// </summary>
        /// <param name="a">二次係数</param>
        /// <param name="b">一次係数</param>
        /// <param name="c">定数項</param>
        /// <param name="xr">解の実部（2つの解）</param>
        /// <param name="xi">解の虚部（2つの解）</param>
        /// <param name="type">解のタイプ</param>
        /// <returns>計算の成功（成功：true　失敗：false）</returns>
        public static bool SolveEquationsOfTwoUnknowns(double a, double b, double c, double[] xr, double[] xi, out AlgebraEquationSolutionType type) {
            // The arrays need at least two elements; the MaxValue sentinels remain in place when
            // the call fails.
            xr[0] = xi[0] = xr[1] = xi[1] = double.MaxValue;

            // 解なし
            if (a == 0.0) {
                // Only an exactly zero a is rejected; the linear case is not solved.
                type = AlgebraEquationSolutionType.Error;
                return false;
            }

            double denominator = 2.0 * a;
            // D is compared exactly against zero, so a double root is reported only when rounding
            // leaves D at exactly 0.
            double D = b * b - 4.0 * a * c;
            // 異なる2つの実数解
            if (D > 0) {
                type = AlgebraEquationSolutionType.TwoReal;
                double tmp = Math.Sqrt(D);
                // tmp takes the sign opposite to b, so -b + tmp adds magnitudes instead of
                // cancelling; xr[0] is then never zero, and the second root comes from the product
                // of roots c/a. Example a=1, b=-3, c=2: D=1, tmp=1, xr[0]=(3+1)/2=2,
                // xr[1]=2/1/2=1.
                tmp = b > 0 ? -1 * tmp : tmp;
                xr[0] = (-1 * b + tmp) / denominator;
                xr[1] = c / a / xr[0];
                xi[0] = xi[1] = 0.0;
            }
            // 重解
            else if (D == 0) {
                type = AlgebraEquationSolutionType.RealDoubleRoot;
                xr[0] = xr[1] = -1 * b / denominator;
                xi[0] = xi[1] = 0.0;
            }
            // 虚数解
            else {
                // Complex conjugate pair. Example a=1, b=2, c=5: D=-16, real part -1, imaginary
                // parts +2 and -2.
                type = AlgebraEquationSolutionType.TwoImaginary;
                double imaginarySqrt = Math.Sqrt(-D);
                double real = -1.0 * b / denominator;
                double imaginary = imaginarySqrt / denominator;
                xr[0] = xr[1] = real;
                xi[0] = imaginary;
                xi[1] = -1.0 * imaginary;
            }

            return true;
        }

        /// <summary>
        /// 2次代数方程式を解く
        /// ax^2 + bx + c = 0
        /// をx{xr,xi}について解く
        /// </summary>
        /// <param name="a">二次係数</param>
        /// <param name="b">一次係数</param>
        /// <param name="c">定数項</param>
        /// <param name="xr">解の実部（2つの解）</param>
        /// <param name="xi">解の虚部（2つの解）</param>
        /// <returns>計算の成功（成功：true　失敗：false）</returns>
        public static bool SolveEquationsOfTwoUnknowns(double a, double b, double c, double[] xr, double[] xi) {
            AlgebraEquationSolutionType type;
            return SolveEquationsOfTwoUnknowns(a, b, c, xr, xi, out type);
        }

        /// <summary>
        /// 2次代数方程式を解く
        /// ax^2 + bx + c = 0
        /// をx{xr_1, xi_1}, x{xr_2, xi_2}について解く
        /// </summary>
        /// <param name="a">二次係数</param>
        /// <param name="b">一次係数</param>
        /// <param name="c">定数項</param>
        /// <param name="xr_1">解1の実部</param>
        /// <param name="xi_1">解1の虚部</param>
        /// <param name="xr_2">解2の実部</param>
        /// <param name="xi_2">解2の虚部</param>
        /// <param name="type">解のタイプ</param>
        /// <returns>計算の成功（成功：true　失敗：false）</returns>
        public static bool SolveEquationsOfTwoUnknowns(double a, double b, double c, out double xr_1, out double xi_1, out double xr_2, out double xi_2, out AlgebraEquationSolutionType type) {
            // Scratch arrays, so callers of this overload need none of their own.
            double[] xr = new double[2];
            double[] xi = new double[2];

            bool f = SolveEquationsOfTwoUnknowns(a, b, c, xr, xi, out type);

            xr_1 = xr[0];
            xi_1 = xi[0];
            xr_2 = xr[1];
            xi_2 = xi[1];

            return f;
        }

        /// <summary>
        /// 2次代数方程式を解く
        /// ax^2 + bx + c = 0
        /// をx{xr_1, xi_1}, x{xr_2, xi_2}について解く
        /// </summary>
        /// <param name="a">二次係数</param>
        /// <param name="b">一次係数</param>
        /// <param name="c">定数項</param>
        /// <param name="xr_1">解1の実部</param>
        /// <param name="xi_1">解1の虚部</param>
        /// <param name="xr_2">解2の実部</param>
        /// <param name="xi_2">解2の虚部</param>
        /// <returns>計算の成功（成功：true　失敗：false）</returns>
        public static bool SolveEquationsOfTwoUnknowns(double a, double b, double c, out double xr_1, out double xi_1, out double xr_2, out double xi_2) {
            AlgebraEquationSolutionType type;
            return SolveEquationsOfTwoUnknowns(a, b, c, out xr_1, out xi_1, out xr_2, out xi_2, out type);
        }

        /// <summary>
        /// 3次代数方程式を解く
        /// x^3 + a1*x^2 + a2*x + a3 = 0
        /// をx{xr[],xi[]}について解く
        /// </summary>
        /// <param name="a1">二次係数</param>
        /// <param name="a2">一次係数</param>
        /// <param name="a3">定数項</param>
        /// <param name="xr">解の実部</param>
        /// <param name="xi">解の虚部</param>
        /// <param name="type">解のタイプ</param>
        /// <returns>計算の成功（成功：true　失敗：false）</returns>
        public static bool SolveEquationsOfThreeUnknowns(double a1, double a2, double a3, double[] xr, double[] xi, out AlgebraEquationSolutionType type) {
            // The arrays need at least three elements; the sentinels remain if the repeated-root
            // branch fails.
            xr[0] = xi[0] = xr[1] = xi[1] = xr[2] = xi[2] = double.MaxValue;
            type = AlgebraEquationSolutionType.Error;

            // Substituting x = t - a1/3 gives the depressed cubic t^3 + q·t + r = 0. Its
            // discriminant DSR = (r/2)^2 + (q/3)^3 is positive for one real root and a complex
            // pair, zero for a repeated root, and negative for three distinct real roots.
            double q = a2 - a1 * a1 / 3.0;
            double r = a3 - a1 * a2 / 3.0 + 2 * a1 * a1 * a1 / 27.0;

            double DSR = r * r / 4.0 + q * q * q / 27.0;
            // 解が 1実 2虚
            if (DSR > 0) {
                type = AlgebraEquationSolutionType.OneRealAndTwoImaginary;
                // The square root takes the sign opposite to r, so R3 = -r/2 + DSR has the larger
                // magnitude; R3 is then nonzero, so T is never zero and the division below is
                // defined.
                DSR = r > 0 ? -1 * Math.Sqrt(DSR) : Math.Sqrt(DSR);
                double R3 = (-1 * r / 2.0) + DSR;
                // Math.Pow returns NaN for a negative base with exponent 1/3, so the real cube
                // root is taken of the magnitude and the sign is restored.
                double T = R3 > 0 ? Math.Pow(R3, 1.0 / 3.0) : -1 * Math.Pow(-1 * R3, 1.0 / 3.0);
                // The second Cardano term follows from T·S = -q/3, and U = T + S is the real root
                // of the depressed cubic. Example x^3 - 1: q=0, r=-1, DSR=0.5, R3=1, T=1, S=0, so
                // xr[0]=1.
                double S = -1 * q / (3 * T);
                double U = T + S;
                xr[0] = U - a1 / 3.0;
                xi[0] = 0;
                // Dividing the cubic by (x - xr[0]) leaves x^2 + (a1 + xr[0])·x + a2 + xr[0]·(a1 +
                // xr[0]). For x^3 - 1 this is x^2 + x + 1, whose roots -0.5 ± 0.866i fill slots 1
                // and 2. The return value is ignored because a leading coefficient of 1 never
                // fails.
                SolveEquationsOfTwoUnknowns(1, a1 + xr[0], a2 + xr[0] * (a1 + xr[0]),
                    out xr[1], out xi[1], out xr[2], out xi[2]);
            }
            // 全て実数解だが、少なくても重解がある
            else if (DSR == 0) {
                double xr_1;
                double xi_1;
                double xr_2;
                double xi_2;
                AlgebraEquationSolutionType type2;
                // A repeated root of f is also a root of f'(x) = 3x^2 + 2·a1·x + a2, so the
                // derivative's roots are the candidates.
                SolveEquationsOfTwoUnknowns(3, 2 * a1, a2, out xr_1, out xi_1, out xr_2, out xi_2, out type2);
                // 三重解
                if (type2 == AlgebraEquationSolutionType.RealDoubleRoot) {
                    type = AlgebraEquationSolutionType.RealTripleRoot;
                    // A triple root satisfies 3*x0 = -a1, so xr[2] = -2 * xr[0] - a1 below gives
                    // xr[2] the same value.
                    xr[0] = xr[1] = xr_1;
                }
                // 1重解と2重解
                else if (type2 == AlgebraEquationSolutionType.TwoReal) {
                    type = AlgebraEquationSolutionType.RealDoubleRootAndOneReal;
                    // Of the two turning points, the one where |f| is smaller is taken as the
                    // double root. Example x^3 - 3x + 2: f' has roots ±1, f(1)=0 and f(-1)=4, so
                    // xr[0]=xr[1]=1 and xr[2] = -2·1 - 0 = -2.
                    double tmpR1 = SolveEquationsOfThreeUnknownsCalcFx(a1, a2, a3, xr_1);
                    double tmpR2 = SolveEquationsOfThreeUnknownsCalcFx(a1, a2, a3, xr_2);
                    xr[0] = Math.Abs(tmpR1) < Math.Abs(tmpR2) ? xr_1 : xr_2;
                    xr[1] = Math.Abs(tmpR1) < Math.Abs(tmpR2) ? xr_1 : xr_2;
                } else {
                    // A complex pair of derivative roots is reported as failure, with the
                    // sentinels left in xr and xi.
                    type = AlgebraEquationSolutionType.Error;
                    return false;
                }
                // The three roots sum to -a1, which gives the remaining root once the two equal
                // roots are known.
                xr[2] = -2 * xr[0] - a1;
                xi[0] = xi[1] = xi[2] = 0.0;
            }
            // 全て実数解
            else {
                type = AlgebraEquationSolutionType.ThreeReal;
                // A negative DSR forces q < 0, so W is real; W^3 equals the length of (-r/2,
                // sqrt(-DSR)) and O is its angle. Example x^3 - x: q=-1, r=0, O=π/2, W≈0.577,
                // giving roots 1, -1 and about 0.
                double O = Math.Atan2(Math.Sqrt(-DSR), -r / 2);
                double W = Math.Sqrt(-q / 3.0);
                xr[0] = 2 * W * Math.Cos(O / 3) - a1 / 3.0;
                xr[1] = 2 * W * Math.Cos((O + 2 * Math.PI) / 3) - a1 / 3.0;
                xr[2] = 2 * W * Math.Cos((O + 4 * Math.PI) / 3) - a1 / 3.0;
                xi[0] = xi[1] = xi[2] = 0.0;
            }

            return true;
        }
        /// <summary>
        /// Evaluates the cubic at x; only its magnitude is used, to pick which turning point is the
        /// double root.
        /// </summary>
        private static double SolveEquationsOfThreeUnknownsCalcFx(double a1, double a2, double a3, double x) {
            double xPow2 = x * x;
            return xPow2 * x + a1 * xPow2 + a2 * x + a3;
        }
    }
}

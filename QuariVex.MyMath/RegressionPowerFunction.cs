/*
 * Fits y = a·x^b to accumulated points by a coordinate-wise adaptive step search on a and b. Input
 * appends points, A and B set the starting guess, and Fit alternates trial steps on a and then on
 * b. A step grows after a success and reverses and shrinks after a failure, until the relative
 * error change meets a tolerance or an iteration cap is reached. The step sizes and the point list
 * are fields, so they persist from one Fit call to the next.
 */
using System;
using System.Collections.Generic;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 2断面波長骨格線へフィットする波長を探索するため，べき乗でフィットする
    /// 手法で注意が必要な部分は，べき乗の下限がx > 0であるという点
    /// </summary>
    public class RegressionPowerFunction
    {
        public double A { get { return a; } set { a = value; } }
        public double B { get { return b; } set { b = value; } }
        /// <summary>
        /// The starting guess for Fit, and after Fit the result.
        /// </summary>
        double a = 1, b = 1;

        /// <summary>
        /// Current step sizes. Fit does not reset them, so a second call continues with the steps
        /// the first one left.
        /// </summary>
        double correctionA = 0.1, correctionB = 0.1;
        /// <summary>
        /// A success multiplies a step by 1.9. A failure multiplies it by -0.5, reversing direction
        /// and halving it: 0.1, -0.05, 0.025.
        /// </summary>
        double multipleValueForOK = 1.9, multipleValueForNG = -0.5;
        /// <summary>
        /// Convergence is not tested until the loop count exceeds 100. Beyond 1,000,000 passes, Fit
        /// gives up and returns false.
        /// </summary>
        int minimumNumberOfIteration = 100;
        int maximumNumberOfIteration = 1000000;
        double tcErrorOfFitting = 1e-10;

        /// <summary>
        /// Points accumulate with each Input; nothing in this class removes them.
        /// </summary>
        List<DPoint> points = new List<DPoint>();

        public void Input(DPoint xy)
        {
            points.Add(xy);
        }

        public void Input(double x, double y)
        {
            Input(new DPoint(x, y));
        }

        public static double GetFunctionValue(double _a, double _b, double x)
        {
            return _a * Math.Pow(x, _b);
        }

        private double CalcFitError(double _a, double _b)
        {
            double errorTotal = 0;
            for (int i = 0; i < points.Count; i++)
            {
                errorTotal += Math.Pow(
                    GetFunctionValue(_a, _b, points[i].x ) - points[i].y
                    , 2);
            }
            return errorTotal;
        }

        private bool IsTCErrorOfFittingFilled(double errorOld, double errorNew)
        {
            // The change is relative to errorOld. A zero errorOld makes the quotient NaN or
            // infinite, so the test never passes in that case.
            if (Math.Abs((errorOld - errorNew) / errorOld) < tcErrorOfFitting)
            {
                return true;
            }
            return false;
        }

        public bool Fit()
        {
            double errorTotalOld, errorTotalNew, aNew, bNew;
            errorTotalOld = CalcFitError(a, b);
            double a0 = a;
            double b0 = b;

            int loopCount = 0;
            bool isA, isB;
            double errorTotalPrev = errorTotalOld;
            bool isOK = true;

            while (true)//収束条件
            {
                // Best error at the start of the pass, compared at its end.
                errorTotalPrev = errorTotalOld;
                /// A変更のループ
                aNew = a0 + correctionA;
                errorTotalNew = CalcFitError(aNew, b0);
                // A trial is accepted only if it strictly lowers the error.
                if (errorTotalNew < errorTotalOld)
                {
                    a0 = aNew;
                    errorTotalOld = errorTotalNew;
                    correctionA *= multipleValueForOK;
                    isA = true;
                }
                else
                {
                    correctionA *= multipleValueForNG;
                    isA = false;
                }

                /// B変更のループ
                bNew = b0 + correctionB;
                errorTotalNew = CalcFitError(a0, bNew);
                if (errorTotalNew < errorTotalOld)
                {
                    b0 = bNew;
                    errorTotalOld = errorTotalNew;
                    correctionB *= multipleValueForOK;
                    isB = true;
                }
                else
                {
                    correctionB *= multipleValueForNG;
                    isB = false;
                }

                // Convergence is checked only on passes where at least one step was accepted. The
                // check compares the error at the start of the pass with errorTotalNew, the error
                // of the last trial.
                if ((isA || isB) && loopCount > minimumNumberOfIteration)
                {
                    if (IsTCErrorOfFittingFilled(errorTotalPrev, errorTotalNew))
                    {
                        isOK = true;
                        break;
                    }
                }

                // Even when the cap is hit, the best a and b found so far are still stored below.
                if (loopCount > maximumNumberOfIteration)
                {
                    /// 計算失敗．
                    isOK = false;
                    break;
                }
                loopCount++;
            }

            a = a0;
            b = b0;

            return isOK;
        }
    }
}

/*
 * Fits a Johnson distribution (normal, lognormal SL, unbounded SU, bounded SB, or a fallback type
 * 5) to a mean, standard deviation, skewness and kurtosis, and maps arrays through the fitted
 * curve. jnsn chooses the family by comparing the kurtosis with the lognormal kurtosis for the
 * same skewness. For SB it calls sbfit, which runs Newton steps on moments computed by mom; for SU
 * it calls sufit. johnson_trans takes the target moments and maps inputs, treated as
 * standard-normal values, onto the curve. inv_johnson_trans measures its own input with
 * calc_moments and maps the data back to normal values. Both return the type code 1–4 or a
 * negative failure code, and the moment arrays use indices 1..6 with 0 unused.
 */
using System;
public class Johnsontrans
{
    private void mom(double gamma, double delta, double[] moments, out int fault)
    {
        /* Computes the first six moments of an SB curve with the given
           gamma and delta by numerical summation. fault is set to 1 when
           the summation does not converge. */
        double[] prevMoments = new double[7];
        // prevMoments holds the previous inner-sum state; prevPassMoments holds the scaled result
        // of the previous step size and starts at zero, so the first pass can never be accepted.
        double[] prevPassMoments = new double[7];
        double outerTolerance, innerTolerance, sqrtTwo, invSqrtPi, ratio, expRatioPlusOne, stepFactor, step,
               upperArg, lowerArg, sq, twiceSq, weight, argStep, lowerDenominator;
        double upperDenominator = 1.0;
        outerTolerance = 0.00001;
        innerTolerance = 0.00000001;
        double lowerTerm, upperTerm, sum, previousSum, maxRatio, expLimit;
        int upperState, index, pass, iteration;
        int maxIterations = 500000;
        sqrtTwo = 1.414213562;
        invSqrtPi = 0.5641895835;
        maxRatio = 80.0;
        expLimit = 23.7;
        fault = 0;
        for (index = 1; index <= 6; index++)
        {
            prevPassMoments[index] = 0.0;
        }
        // Gamma/delta above maxRatio returns fault 1 before any summation.
        ratio = gamma / delta;
        if (ratio > maxRatio)
        {
            fault = 1;
            return;
        }
        expRatioPlusOne = Math.Exp(ratio) + 1.0;
        stepFactor = sqrtTwo / delta;
        step = 0.75;
        // The start step is 0.75, or delta/4 when delta < 3; later passes halve it until two
        // passes agree within outerTolerance.
        if (delta < 3.0) step = 0.25 * delta;
        for (pass = 1; pass <= maxIterations; pass++)
        {
            if (pass > 1)
            {
                for (index = 1; index <= 6; index++)
                {
                    prevPassMoments[index] = moments[index];
                }
                step = 0.5 * step;
            }
            upperArg = ratio;
            lowerArg = upperArg;
            sq = step * step;
            twiceSq = 2.0 * sq;
            // Each pass starts from the centre term 1/(e^ratio + 1)^k for moment k; each inner
            // iteration then adds one point on each side, at ratio ± j·argStep.
            moments[1] = 1.0 / expRatioPlusOne;
            for (index = 2; index <= 6; index++)
            {
                moments[index] = moments[index - 1] / expRatioPlusOne;
            }
            weight = sq;
            argStep = stepFactor * step;
            bool refine = false;
            /* Get the moments */
            for (iteration = 1; iteration <= maxIterations; iteration++)
            {
                for (index = 1; index <= 6; index++)
                {
                    prevMoments[index] = moments[index];
                }
                lowerArg -= argStep;
                lowerDenominator = 1.0;
                // Once lowerArg has fallen to −expLimit or below, the lower denominator stays 1
                // and the exponential is not evaluated.
                if (lowerArg > -expLimit) lowerDenominator = Math.Exp(lowerArg) + lowerDenominator;
                upperArg += argStep;
                if (upperArg > expLimit)
                {
                    upperState = 1;
                }
                else
                {
                    upperState = -1;
                }
                if (upperState == -1) upperDenominator = Math.Exp(upperArg) + 1.0;
                // weight equals (j·step)², built from odd multiples of step². sq starts at step²
                // and weight at step²; after the update sq = 3step² and weight = 4step², then
                // 5step² and 9step², so each point carries the Gaussian factor exp(−(j·step)²).
                lowerTerm = Math.Exp(-weight);
                upperTerm = lowerTerm;
                for (index = 1; index <= 6; index++)
                {
                    sum = moments[index];
                    lowerTerm /= lowerDenominator;
                    previousSum = sum;
                    sum += lowerTerm;
                    // Each higher moment divides the term by the denominator again, so once the
                    // lower term no longer changes the sum, the remaining moments for this point
                    // are skipped. Separately, the upper side stops contributing once its term is
                    // lost in the sum.
                    if (sum == previousSum) break;
                    if (upperState != 1)
                    {
                        upperTerm /= upperDenominator;
                        previousSum = sum;
                        sum += upperTerm;
                        if (sum == previousSum) upperState = 1;
                        else upperState = -1;
                    }
                    moments[index] = sum;
                }
                sq += twiceSq;
                weight += sq;
                /* Test for convergence */
                bool converged = true;
                for (index = 1; index <= 6; index++)
                {
                    if (moments[index] == 0.0)
                    {
                        fault = 1;
                        return;
                    }
                    // The inner sum keeps adding points while any moment's relative change exceeds
                    // innerTolerance; a zero moment returns fault 1.
                    if (Math.Abs((moments[index] - prevMoments[index]) / moments[index]) > innerTolerance)
                    {
                        converged = false;
                        break;
                    }
                }
                if (!converged) continue;
                // Scaling the converged sum by step/√π turns it into the Gaussian-weighted
                // average; it is then compared with the previous step size's result.
                weight = invSqrtPi * step;
                for (index = 1; index <= 6; index++)
                {
                    moments[index] = weight * moments[index];
                }
                for (index = 1; index <= 6; index++)
                {
                    if (moments[index] == 0.0)
                    {
                        fault = 1;
                        return;
                    }
                    if (Math.Abs((moments[index] - prevPassMoments[index]) / moments[index]) > outerTolerance)
                    {
                        refine = true;
                        break;
                    }
                }
                // Agreement across step sizes returns with fault 0. Otherwise the pass is repeated
                // with half the step, and exhausting either loop falls through to fault 1.
                if (!refine) return;
                break;
            }
            if (!refine) break;
        }
        fault = 1;
    }

    /// <summary>
    /// Fits SB gamma and delta to |skewness| and kurtosis, then sets scale and location from the
    /// mean and standard deviation. Negative skewness is handled by fitting its mirror and flipping
    /// the sign at the end.
    /// </summary>
    private void sbfit(double xbar, double sigma, double rtb1,
                             double b2, ref double gamma, ref double delta,
                             ref double xlam, ref double xi, ref int fault)
    {
        double[] moments = new double[7];
        double[] derivatives = new double[5];
        double[] momentDerivs = new double[5];
        double tolerance = 0.0001;
        double skewTolerance = 0.01;
        double absSkew, skewSq, kurtRatio, termA, center, termB, omega, estimate, deltaEst, gammaEst,
               work, variance, scratch, sdCubed, varianceSq, thirdMoment, fourthMoment, skewness, kurtosis;
        int skewSign;

        int maxIterations = 50000;
        absSkew = Math.Abs(rtb1);
        skewSq = absSkew * absSkew;
        if (rtb1 < 0.0)
        {
            skewSign = -1;
        }
        else
        {
            skewSign = 1;
        }
        kurtRatio = skewSq + 1.0;
        termA = 1.0 / 3.0;
        center = 0.5 * skewSq + 1.0;
        termB = absSkew * Math.Sqrt(0.25 * skewSq + 1.0);
        // omega solves the lognormal relation skew² = (ω−1)(ω+2)² by cube roots, and estimate is
        // then the lognormal kurtosis ω⁴ + 2ω³ + 3ω² − 3.
        omega = Math.Pow((center + termB), termA) + Math.Pow((center - termB), termA) - 1.0;
        estimate = omega * omega * (3.0 + omega * (2.0 + omega)) - 3.0;
        // kurtRatio places b2 between the lowest possible kurtosis, skew² + 1 (ratio 0), and the
        // lognormal kurtosis (ratio 1); it scales the empirical starting values for delta and
        // gamma.
        kurtRatio = (b2 - kurtRatio) / (estimate - kurtRatio);
        if (Math.Abs(absSkew) <= skewTolerance)
        {
            estimate = 2.0;
        }
        else
        {
            deltaEst = 1 / Math.Sqrt(Math.Log(omega));
            if (deltaEst < 0.64)
            {
                estimate = 1.25 * deltaEst;
            }
            else
            {
                estimate = 2 - 8.5245 / (deltaEst * (deltaEst * (deltaEst - 2.163) + 11.346));
            }
        }
        estimate = kurtRatio * estimate + 1.0;
        if (estimate < 1.8)
        {
            deltaEst = 0.8 * (estimate - 1.0);
        }
        else
        {
            deltaEst = (0.626 * estimate - 0.408) * Math.Pow(3.0 - estimate, -0.479);
        }
        gammaEst = 0.0;
        // With skew² below tolerance, gamma starts at 0, giving a symmetric start.
        if (skewSq >= tolerance)
        {
            if (deltaEst <= 1.0)
            {
                gammaEst = (0.7466 * Math.Pow(deltaEst, 1.7973) + 0.5955) * Math.Pow(skewSq, 0.485);
            }
            else
            {
                if (deltaEst > 2.5)
                {
                    termA = 0.0124;
                    termB = 0.5291;
                }
                else
                {
                    termA = 0.0623;
                    termB = 0.4043;
                }
                gammaEst = Math.Pow(skewSq, ((termA * deltaEst) + termB)) * (0.9281 + deltaEst * (1.0614 * deltaEst - 0.7077));
            }
        }
        int iteration = 0;
        do
        {
            iteration += 1;
            // More than maxIterations Newton steps return fault 1.
            if (iteration > maxIterations)
            {
                fault = 1;
            }
            else
            {
                fault = 0;
            }
            if (fault == 1)
            {
                return;
            }
            mom(gammaEst, deltaEst, moments, out fault);
            if (fault == 1)
            {
                return;
            }
            // Turns the raw moments from mom into variance and the third and fourth central
            // moments, then into skewness and kurtosis for the current gamma and delta.
            work = moments[1] * moments[1];
            variance = moments[2] - work;
            if (variance < 0.0)
            {
                fault = 1;
            }
            else
            {
                fault = 0;
            }
            if (fault == 1)
            {
                return;
            }
            scratch = Math.Sqrt(variance);
            sdCubed = scratch * variance;
            varianceSq = variance * variance;
            thirdMoment = moments[3] - moments[1] * (3.0 * moments[2] - 2.0 * work);
            skewness = thirdMoment / sdCubed;
            fourthMoment = moments[4] - moments[1] * (4.0 * moments[3] - moments[1] * (6.0 * moments[2] - 3.0 * work));
            kurtosis = fourthMoment / varianceSq;
            omega = gammaEst * deltaEst;
            termA = deltaEst * deltaEst;
            // param 1 differentiates the moments with respect to gamma and param 2 with respect to
            // delta. derivatives[1..2] hold the skewness derivatives and [3..4] the kurtosis
            // derivatives.
            for (int param = 1; param <= 2; param++)
            {
                for (int order = 1; order <= 4; order++)
                {
                    scratch = order;
                    if (param != 1)
                    {
                        work = ((omega - scratch) * (moments[order] - moments[order + 1]) + (scratch + 1.0) * (moments[order + 1] - moments[order + 2])) / termA;
                    }
                    else
                    {
                        work = moments[order + 1] - moments[order];
                    }
                    momentDerivs[order] = scratch * work / deltaEst;
                }
                scratch = 2.0 * moments[1] * momentDerivs[1];
                work = moments[1] * momentDerivs[2];
                termB = momentDerivs[2] - scratch;
                derivatives[param] = (momentDerivs[3] - 3.0 * (work + moments[2] * momentDerivs[1] - scratch * moments[1]) - 1.5 * thirdMoment * termB / variance) / sdCubed;
                derivatives[param + 2] = (momentDerivs[4] - 4.0 * (momentDerivs[3] * moments[1] + momentDerivs[1] * moments[3]) + 6.0 * (moments[2] * scratch + moments[1] * (work - scratch * moments[1])) - 2.0 * fourthMoment * termB / variance) / varianceSq;
            }
            // Solves the 2×2 Newton system by Cramer's rule, giving the corrections to gamma
            // (termA) and delta (termB); the loop ends when both are within tolerance.
            scratch = 1.0 / (derivatives[1] * derivatives[4] - derivatives[2] * derivatives[3]);
            termA = (derivatives[4] * (skewness - absSkew) - derivatives[2] * (kurtosis - b2)) * scratch;
            termB = (derivatives[1] * (kurtosis - b2) - derivatives[3] * (skewness - absSkew)) * scratch;
            gammaEst -= termA;
            // Gamma is kept at zero or above, and fixed at 0 when the skewness is exactly zero.
            if (skewSq == 0.0 || gammaEst < 0.0)
            {
                gammaEst = 0.0;
            }
            deltaEst -= termB;
        } while (Math.Abs(termA) > tolerance || Math.Abs(termB) > tolerance);
        delta = deltaEst;
        xlam = sigma / Math.Sqrt(variance);
        // For negative skew, the mirrored curve has mean 1 − m1, which is why xi uses the flipped
        // first moment.
        if (skewSign != -1.0)
        {
            gamma = gammaEst;
        }
        else
        {
            gamma = -gammaEst;
            moments[1] = 1.0 - moments[1];
        }
        xi = xbar - xlam * moments[1];
    }

    /// <summary>
    /// Fits an SU curve. omega is refined until the skewness implied by the shape term matches
    /// skew² within tolerance; delta = 1/√ln ω and gamma = shape·delta. Near-zero skew skips the
    /// iteration with shape 0, so gamma is 0, the scale is sd/√(0.5(ω−1)(ω+1)) and xi equals xbar.
    /// </summary>
    private void sufit(double xbar, double sd, double rb1, double b2,
                             ref double gamma, ref double delta, ref double xlam, ref double xi)
    {
        double tolerance = 0.01;
        double skewSq = rb1 * rb1;
        double excessKurt = b2 - 3.0;
        double omega = Math.Sqrt(Math.Sqrt(2.0 * b2 - 2.8 * skewSq - 2.0) - 1.0);
        double shape, omegaPlusOne, omegaMinusOne, temp, poly, coefB, coefA;
        if (Math.Abs(rb1) <= tolerance)
        {
            shape = 0.0;
        }
        else
        {
            do
            {
                omegaPlusOne = omega + 1.0;
                omegaMinusOne = omega - 1.0;
                temp = omegaPlusOne * excessKurt;
                poly = omega * (6.0 + omega * (3.0 + omega));
                coefB = 8.0 * (omegaMinusOne * (3.0 + omega * (7.0 + poly)) - temp);
                coefA = 16.0 * (omegaMinusOne * (6.0 + poly) - excessKurt);
                shape = (Math.Sqrt(coefB * coefB - 2.0 * coefA * (omegaMinusOne * (3.0 + omega * (9.0 + omega * (10.0 + poly))) - 2.0 * omegaPlusOne * temp)) - coefB) / coefA;
                temp = shape * omegaMinusOne * Math.Pow(4.0 * (omega + 2.0) * shape + 3.0 * omegaPlusOne * omegaPlusOne, 2.0) / (2.0 * Math.Pow((2.0 * shape + omegaPlusOne), 3.0));
                poly = omega * omega;
                omega = Math.Sqrt(Math.Sqrt(1.0 - 2.0 * (1.5 - b2 + skewSq * (b2 - 1.5 - poly * (1.0 + 0.5 * poly)) / temp)) - 1.0);
            } while (Math.Abs(skewSq - temp) > tolerance);
            shape = shape / omega;
            shape = Math.Log((Math.Sqrt(shape) + Math.Sqrt(shape + 1.0)));
            if (rb1 > 0.0)
            {
                shape = -shape;
            }
        }
        double scale = Math.Sqrt(1.0 / Math.Log(omega));
        delta = scale;
        gamma = shape * scale;
        shape = Math.Exp(shape);
        temp = shape * shape;
        scale = sd / Math.Sqrt(0.5 * (omega - 1.0) * (0.5 * omega * (temp + 1.0 / temp) + 1.0));
        xlam = scale;
        xi = 0.5 * Math.Sqrt(omega) * (shape - 1.0 / shape) * scale + xbar;

    }

    private void jnsn(double xbar, double sd, double rb1, double bb2,
	     out int itype, out double gamma, out double delta, out double xlam,
	     out double xi, out int ifault)
    {

        itype = 0;
        gamma = delta = xlam = xi = 0;

        double tolerance = 0.01;
        // A negative sd sets ifault 1; an sd of exactly zero gives type 5 with xi = xbar.
        if (sd < 0.0)
        {
            ifault = 1;
            return;
        }

        ifault = 0;
        xi = 0.0;
        xlam = 0.0;
        gamma = 0.0;
        delta = 0.0;
        if (!(sd > 0.0))
        {
            itype = 5;
            xi = xbar;
            return;
        }
        double skewSq = rb1 * rb1;
        double kurt = bb2;
        double work1, work2, work3, omega;
        int fitFault = 0;
        // A negative kurtosis asks for the lognormal kurtosis of this skewness (set below), and
        // normality is then judged by skewness alone.
        bool retry = !(kurt >= 0.0);

        while (true)
        {
            bool normal;
            if (retry)
            {
                normal = Math.Abs(rb1) < tolerance;
            }
            else
            {
                // Kurtosis within tolerance above skew² + 1 falls through to the type 5 fallback;
                // anything below skew² + 1 is impossible and gives ifault 2.
                if (!(kurt > skewSq + tolerance + 1.0))
                {
                    if (kurt < skewSq + 1.0)
                    {
                        ifault = 2;
                        return;
                    }
                    break;
                }
                normal = !(Math.Abs(rb1) > tolerance || Math.Abs(kurt - 3.0) > tolerance);
            }
            if (normal)
            {
                itype = 4;
                delta = 1.0 / sd;
                gamma = -xbar / sd;
                return;
            }
            work3 = 1.0 / 3.0;
            work2 = 0.5 * skewSq + 1.0;
            work1 = rb1 * Math.Sqrt(0.25 * skewSq + 1.0);
            omega = Math.Pow((work2 + work1), work3) + Math.Pow((work2 - work1), work3) - 1.0;
            work3 = omega * omega * (3.0 + omega * (2.0 + omega)) - 3.0;
            // After a failed SB fit, or for negative kurtosis, kurt is replaced by the lognormal
            // value, so work2 becomes 0 and the SL branch is taken.
            if (kurt < 0.0 || fitFault == 1) kurt = work3;
            work2 = work3 - kurt;
            // Kurtosis below the lognormal value selects SB, above it selects SU, and within
            // tolerance selects SL.
            if (Math.Abs(work2) > tolerance)
            {
                if (work2 > 0.0)
                {
                    itype = 3;
                    sbfit(xbar, sd, rb1, kurt,
                            ref gamma, ref delta,
                            ref xlam, ref xi,
                            ref fitFault);

                    if (fitFault == 0) return;
                    // A failed SB fit keeps ifault 3. If kurt ≤ skew² + 2 it ends at type 5;
                    // otherwise it retries and ends as SL with ifault 3 still set.
                    ifault = 3;
                    if (!(kurt > skewSq + 2.0))
                    {
                        break;
                    }
                    retry = true;
                }
                else
                {

                    itype = 2;
                    sufit(xbar, sd, rb1, kurt,
                          ref gamma, ref delta,
                          ref xlam, ref xi);
                    return;
                }
            }
            else
            {
                // SL: xlam is only the sign of the skewness. delta = 1/√ln ω, and gamma and xi are
                // chosen so the lognormal matches sd and xbar.
                itype = 1;
                if (rb1 < 0.0)
                {
                    xlam = -1.0;
                }
                else
                {
                    xlam = 1.0;
                }
                work3 = xlam * xbar;
                work2 = 1.0 / Math.Sqrt(Math.Log(omega));
                delta = work2;
                work1 = 0.5 * work2 * Math.Log(omega * (omega - 1.0) / (sd * sd));
                gamma = work1;
                xi = work3 - Math.Exp((0.5 / work2 - work1) / work2);
                return;
            }
        }

        // Fallback two-point form: delta holds the probability work1, and xi and xlam hold the two
        // values. For zero skew, work1 = 0.5 and work2 = 2·sd, so the values are xbar − sd and
        // xbar + sd.
        itype = 5;
        work1 = 0.5 + 0.5 * Math.Sqrt(1.0 - 4.0 / (skewSq + 4.0));
        if (rb1 > 0.0) work1 = 1.0 - work1;
        work2 = sd / Math.Sqrt(work1 * (1.0 - work1));
        xi = xbar - work1 * work2;
        xlam = xi + work2;
        delta = work1;
    }

    private void sl_trans(double ram, double kut, double del, double gan,
                                  double[] noi1, double[] noi2, int noise_num)
    {
        int i;

        for (i = 0; i < noise_num; i++)
        {
            double jyo = (noi1[i] - gan) / del;
            // Computes x = xlam·(xi + e^((z−γ)/δ)), where xlam is ±1 from jnsn.
            noi2[i] = ram * (kut + Math.Exp(jyo));
        }
    }

    private void su_trans(double ram, double kut, double del, double gan,
                                  double[] noi1, double[] noi2, int data_num)
    {

        int loop;
        for (loop = 0; loop < data_num; loop++)
        {
            double z = (noi1[loop] - gan) / del;
            // e raised to z equals e^z, so amari is sinh((z−γ)/δ) and x = xi + xlam·sinh.
            double ez = Math.Pow(Math.Exp(1), z);
            double emz = Math.Pow(Math.Exp(1), -z);
            double amari = (ez - emz) / 2;
            noi2[loop] = kut + ram * amari;
        }

    }

    private void sb_trans(double ram, double kut, double del, double gan,
                                    double[] noi1, double[] noi2, int noise_num)
    {
        int i;

        for (i = 0; i < noise_num; i++)
        {
            double jyo = (noi1[i] - gan) / del;
            // x = xi + xlam·logistic((z−γ)/δ), which always lies between xi and xi + xlam.
            noi2[i] = kut + ram * Math.Exp(jyo) / (1.0 + Math.Exp(jyo));
        }
    }

    private void normal_trans(double ram, double kut, double del, double gan,
                                    double[] noi1, double[] noi2, int noise_num)
    {
        int i;
        for (i = 0; i < noise_num; i++)
        {
            // With δ = 1/sd and γ = −mean/sd from jnsn, this gives x = mean + sd·z.
            noi2[i] = (noi1[i] - gan) / del;
        }
    }

    /// <summary>
    /// Maps data_num values, treated as standard-normal, onto the Johnson curve fitted to the given
    /// moments. It returns the type 1–4, or −5 for negative sd, −1 for impossible moments, −4 or −2
    /// for type 5 (including sd = 0), and −3 for an SL curve reached after a failed SB fit. In the
    /// −3 case the output array is already filled.
    /// </summary>
    public int johnson_trans(double[] original_data, double[] transformed_data, int data_num,
                            double tave, double tsd, double tskew, double tkurt)
    {
        int itype, ifault;
        double gamma, delta, xlam, xi;

        jnsn(tave, tsd, tskew, tkurt, out itype, out gamma,
                                out delta, out xlam, out xi, out ifault);

        // Check from the returned values what form
        // of transformation curve has been used.

        if (ifault == 1) return (-5);
        if (ifault == 2) return (-1); // Johnson curves not available

        if ((ifault == 3) && (itype == 5)) return (-4); // Johnson curves not available

        if (itype == 5) return (-2); // Johnson curves out of range

        switch (itype)
        {
            case 1: //SL curve (lognormal)
                sl_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 2: //SU curve
                su_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 3: //SB curve 
                sb_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 4: //Normal distribution
                normal_trans(xlam, xi, delta, gamma,
                             original_data, transformed_data, data_num);
                break;
        } // end switch(itype)

        // check for ifault = 3

        if ((ifault == 3) && (itype == 1)) return (-3);
        return (itype);

    } // end of JOHNSON TRANSFORM SUBROUTINE


    // *** start inv_johnson_trans functions and methods ************

    // inv means inverse

    private int inv_sl_trans(double lambda, double xi, double delta, double gamma,
                                  double[] noi1, double[] noi2, int noise_num)
    {
        int i;

        int count = 0;

        for (i = 0; i < noise_num; i++)
        {
            // For SL, z = γ + δ·ln(xlam·x − xi). Values outside the domain are set to gamma and
            // counted, and any count makes the method return 0.
            double z = noi1[i] * lambda - xi;

            if (z > 0.0)
                noi2[i] = Math.Log(z) * delta + gamma;
            else
            {
                count++;
                noi2[i] = gamma; // ベタ組 default値でfill
            }
        }

        if (count != 0) return (0);

        return (1);  // no error
    }

    private int inv_su_trans(double lambda, double xi, double delta, double gamma,
                                  double[] noi1, double[] noi2, int data_num)
    {

        double y;
        int i;

        for (i = 0; i < data_num; i++)
        {
            y = (noi1[i] - xi) / lambda;

            // For very negative y, √(y²+1) + y ≈ −1/(2y), which avoids cancellation; the result is
            // z = γ + δ·asinh((x−ξ)/λ).
            if (y <= -63.0)
                y = -0.5 / y;
            else
                y = Math.Sqrt(y * y + 1.0) + y;

            noi2[i] = Math.Log(y) * delta + gamma;

        }

        return (1); // no error
    }

    private int inv_sb_trans(double lambda, double xi, double delta, double gamma,
                                  double[] noi1, double[] noi2, int noise_num)
    {
        int i;
        int count = 0;

        for (i = 0; i < noise_num; i++)
        {
            double z = noi1[i] - xi;
            double y = lambda - z;

            // SB needs x strictly between xi and xi + lambda for z = γ + δ·ln((x−ξ)/(ξ+λ−x));
            // values outside are filled with gamma and counted.
            if (z > 0.0 && y > 0.0)
                noi2[i] = Math.Log(z / y) * delta + gamma;
            else
            {
                count++;
                noi2[i] = gamma;
            }
        }

        if (count != 0) return (0);

        return (1); // no error
    }

    private int inv_normal_trans(double lambda, double xi, double delta, double gamma,
                                  double[] noi1, double[] noi2, int noise_num)
    {
        int i;

        for (i = 0; i < noise_num; i++)
        {
            // The normal inverse is z = δx + γ = (x − mean)/sd.
            noi2[i] = delta * noi1[i] + gamma;
        }

        return (1); // no error
    }


    /// <summary>
    /// Uses population moments (divided by n): skewness m3/sd³ and kurtosis m4/sd⁴, which is 3 for
    /// a normal distribution, matching the kurtosis jnsn compares against.
    /// </summary>
    private void calc_moments(double[] original_data, int data_num,
                                    out double oave, out double osd,
                                    out double oskew, out double okurt)
    {
        int count = 0;
        double sum = 0.0;

        // calculate average
        for (count = 0; count < data_num; count++)
        {
            sum += original_data[count];
        }

        oave = sum / (double)data_num;

        // calculate moment
        count = 0;
        double b2 = 0.0, b3 = 0.0, b4 = 0.0;

        for (count = 0; count < data_num; count++)
        {
            b2 += Math.Pow(
                    (original_data[count] - oave), 2);
            b3 += Math.Pow(
                    (original_data[count] - oave), 3);
            b4 += Math.Pow(
                    (original_data[count] - oave), 4);
        }

        osd = Math.Sqrt(b2 / (double)data_num);

        // from http://en.wikipedia.org/wiki/Kurtosis

        oskew = (b3 / (double)data_num) /
                Math.Pow(osd, 3);
        okurt = (b4 / (double)data_num) /
                Math.Pow(osd, 4);

    }


    /// <summary>
    /// Fits a Johnson curve to the data's own moments and maps each value to its normal-scale
    /// equivalent, using the same negative codes as johnson_trans.
    /// </summary>
    public int inv_johnson_trans(double[] original_data, double[] transformed_data, int data_num)
    {
        int itype, ifault;
        double gamma, delta, xlam, xi;
        double oave, osd, oskew, okurt;

        // calc moments of target inv_original (xlognormal_data)

        calc_moments(original_data, data_num, out oave, out osd, out oskew, out okurt);

        jnsn(oave, osd, oskew, okurt, out itype, out gamma,
                                out delta, out xlam, out xi, out ifault);

        // Check from the returned values what form
        // of transformation curve has been used.

        if (ifault == 1) return (-5);
        if (ifault == 2) return (-1); // Johnson curves not available

        if ((ifault == 3) && (itype == 5)) return (-4); // Johnson curves not available

        if (itype == 5) return (-2); // Johnson curves out of range

        switch (itype)
        {
            case 1: //SL curve (lognormal)
                ifault = inv_sl_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 2: //SU curve

                ifault = inv_su_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 3: //SB curve 
                ifault = inv_sb_trans(xlam, xi, delta, gamma,
                         original_data, transformed_data, data_num);
                break;
            case 4: //Normal distribution
                ifault = inv_normal_trans(xlam, xi, delta, gamma,
                             original_data, transformed_data, data_num);
                break;
        } // end switch(itype)

        // ifault now holds the transform result, so any value outside the SL or SB domain gives
        // −5, even though the output array has been filled.
        if (ifault == 0) return (-5);

        // check for ifault = 3
        if ((ifault == 3) && (itype == 1)) return (-3);
        return (itype);

    } // end of inv_johnson transformation method

}

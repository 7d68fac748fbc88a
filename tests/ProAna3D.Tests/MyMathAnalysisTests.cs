/*
 * Checks MyMath analyses on small generated surfaces and profiles whose answers can be traced by
 * hand from the generating formula. Each test builds a Data3DDouble, runs one analysis object or
 * static method on it, and compares the outputs with those traced values; MyMathACCTests does the
 * same for profile and surface autocorrelation.
 */
using System;
using QuariVex.Data3D;
using QuariVex.MyMath;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The analyses and processings of the contour and profile windows that rest on QuariVex.MyMath
    /// </summary>
    public class MyMathAnalysisTests
    {
        [Fact]
        public void FFT2DOfACosineHasItsTwoPeaksAndTransformsBack()
        {
            // 16 x 4 samples, three periods along x
            FFT2D fft = new FFT2D(4, 2, 0.1, 0.1);
            // The loops fill 16 columns by 4 rows with three whole cosine periods along x, no
            // change along y and a zero imaginary part.
            for (int y = 0; y < 4; y++)
                for (int x = 0; x < 16; x++)
                    fft.Input(x, y, Math.Cos(2 * Math.PI * 3 * x / 16.0), 0.0);
            Assert.True(fft.CalcFFT());
            // DC in the centre (8, 2); sum 16/2 * 4 rows, divided by sqrt(16 * 4)
            Assert.Equal(4.0, fft.GetRealpart(5, 2), 9);
            // Frequency 3 sits three columns either side of the centre column 8, at 5 and 11.
            Assert.Equal(4.0, fft.GetRealpart(11, 2), 9);
            // Whole periods sum to zero, so the centre is empty; column 6, at frequency 2, is
            // empty too.
            Assert.Equal(0.0, fft.GetAmplitude(8, 2), 9);
            Assert.Equal(0.0, fft.GetAmplitude(6, 2), 9);
            // Column 5 is 3 steps from the centre, over an x length of 16 x 0.1 = 1.6.
            Assert.Equal(3 / 1.6, fft.GetFreqX(5), 9);
            Assert.True(fft.CalcInvFFT());
            // The data are back in sample order: column 5 holds the input cosine in any row.
            Assert.Equal(Math.Cos(2 * Math.PI * 3 * 5 / 16.0), fft.GetRealpart(5, 1), 9);
            Assert.Equal(0.0, fft.GetImaginaryPart(5, 1), 9);
        }

        [Fact]
        public void AbbottCurveOfEvenlySpreadHeightsIsOneStraightLine()
        {
            // heights 0..1 spread evenly: the curve is z = 1 - mr, so Rk = 1 and Rpk, Rvk vanish
            Data3DDouble d = new Data3DDouble(101, 11, 1.0, 1.0);
            // y * 101 + x runs once through 0..1110 over the 11 x 101 points, so dividing by 1110
            // spreads the heights evenly from 0 to 1.
            for (int y = 0; y < 11; y++)
                for (int x = 0; x < 101; x++)
                    d[x, y] = (y * 101 + x) / 1110.0;
            AbbotFirestoneCurve afc = new AbbotFirestoneCurve(d);
            Assert.Equal(1.0, afc.Rk, 2);
            Assert.Equal(0.0, afc.Rpk, 2);
            Assert.Equal(0.0, afc.Rvk, 2);
            Assert.Equal(0.5, afc.CalcZAtCertainMaterialRatio(0.5), 2);
        }

        [Fact]
        public void HeightDistributionCountsIntoOpenEndedBins()
        {
            Data3DDouble d = new Data3DDouble(10, 1, 1.0, 0.0);
            for (int x = 0; x < 10; x++) d[x, 0] = x;
            HeightDistribution hd = new HeightDistribution(new Unit(UnitPrefix.none, "m", 1));
            hd.Min = 0; hd.Max = 10; hd.IntervalNumber = 7;
            hd.Kind = HeightDistributionKind.Frequency;
            Assert.True(hd.Calc(d));
            // Limits 0..10 in 7 intervals fit five inner bins of width 2 plus an open bin at each
            // end: height 0 alone, then the pairs 1-2 to 7-8, then 9 alone, and nothing above.
            double[] expected = { 1, 2, 2, 2, 2, 1, 0 };
            for (int i = 0; i < 7; i++) Assert.Equal(expected[i], hd.GetBinValue(i));
            // Only Kind changes and Calc is not run again: density is count / (points x bin
            // width), so bin 3 gives 2 / (10 x 2).
            hd.Kind = HeightDistributionKind.ProbabilityDensity;
            Assert.Equal(2 / (10.0 * 2.0), hd.GetBinValue(3), 12);
        }

        [Fact]
        public void HeightThresholdProcessSplitsAtTheThreshold()
        {
            Data3DDouble d = new Data3DDouble(5, 1, 1.0, 0.0);
            for (int x = 0; x < 5; x++) d[x, 0] = x;
            HeightThresholdProcess inv = new HeightThresholdProcess(d, 2.0, HeightThresholdInvalidDataTreatment.Invalidate);
            // The point equal to 2.0 joins the higher part, giving 2, 3 and 4 there against 0 and
            // 1 below.
            Assert.Equal(3, inv.DataHigher.TotalValidNumber);
            Assert.Equal(2, inv.DataLower.TotalValidNumber);
            HeightThresholdProcess cut = new HeightThresholdProcess(d, 2.5, HeightThresholdInvalidDataTreatment.HeightThresholdValue);
            // Heights past the threshold are set to it, so point 4 reads 2.5 in the lower part and
            // point 0 reads 2.5 in the higher part.
            Assert.Equal(2.5, cut.DataLower[4, 0]);
            Assert.Equal(2.5, cut.DataHigher[0, 0]);
            // clamping keeps a point at the threshold in both parts
            Assert.Equal(5, new HeightThresholdProcess(d, 2.0, HeightThresholdInvalidDataTreatment.HeightThresholdValue).DataLower.TotalValidNumber);
            // the rim next to each part gets the threshold height
            HeightThresholdProcess rim = new HeightThresholdProcess(d, 2.5, HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK);
            // Point 3, next to point 2 below 2.5, becomes the rim at 2.5; point 4 has only point 3
            // beside it and stays invalid.
            Assert.Equal(4, rim.DataLower.TotalValidNumber);
            Assert.Equal(2.5, rim.DataLower[3, 0]);
            Assert.False(rim.DataLower.ZValidOutput(4, 0));
            // a point invalid in the input gets no rim
            d.ZValidInput(1, 0, false);
            rim = new HeightThresholdProcess(d, 2.5, HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK);
            Assert.False(rim.DataLower.ZValidOutput(1, 0));
        }

        [Fact]
        public void InvalidDataInterpolationFillsAHoleInAPlane()
        {
            Data3DDouble d = new Data3DDouble(20, 6, 0.1, 0.1);
            for (int y = 0; y < 6; y++)
                for (int x = 0; x < 20; x++)
                    d[x, y] = 0.5 * x + 2.0 * y + 1.0;
            for (int y = 2; y <= 3; y++)
                for (int x = 8; x <= 11; x++)
                    d.ZValidInput(x, y, false);
            // a run shorter than the reference at the end of a line is noise, and is filled too
            for (int x = 15; x <= 17; x++)
                d.ZValidInput(x, 5, false);
            d[18, 5] = d[19, 5] = 100.0;
            InvalidDataInterpolation idi = new InvalidDataInterpolation(d);
            // Order 1 with 3 reference points along X: every row is a straight line in x, so a
            // line fitted beside a gap returns the plane exactly.
            Assert.True(idi.InterpolatePolynomial(1, 3, InterpolateDirection.X));
            Data3DDouble filled = new Data3DDouble();
            idi.CopyInterpolatedData(filled);
            Assert.Equal(0, filled.TotalInvalidNumber);
            Assert.Equal(0.5 * 9 + 2.0 * 2 + 1.0, filled[9, 2], 9);
            // The run 18..19 is 2 points, fewer than 3, so its 100 gives way to the plane value
            // 0.5 x 19 + 10 + 1 = 20.5.
            Assert.Equal(0.5 * 19 + 2.0 * 5 + 1.0, filled[19, 5], 9);
        }

        [Fact]
        public void ClippingKeepsTheInsideOrTheOutsideOfTheROIs()
        {
            Data3DDouble d = new Data3DDouble(10, 10, 1.0, 1.0);
            ROIsInt3D roi = new ROIsInt3D();
            roi.AddROI(2, 3, 4, 6, false);
            Data3DDouble inside = new Data3DDouble();
            Assert.True(Clipping.Apply(d, inside, roi, ROIProcess.Fit));
            // The corners are inclusive: x 2..4 by y 3..6 is 3 x 4 = 12 points.
            Assert.Equal(12, inside.TotalValidNumber);
            Assert.True(inside.ZValidOutput(4, 6));
            Data3DDouble outside = new Data3DDouble();
            Assert.True(Clipping.Apply(d, outside, roi, ROIProcess.Mask));
            // The other 100 - 12 = 88 points.
            Assert.Equal(88, outside.TotalValidNumber);
            Assert.False(outside.ZValidOutput(2, 3));
        }

        [Fact]
        public void AsperityPitEvaluatorExFindsEachParaboloid()
        {
            // 3 x 2 bumps with curvature radius 0.5 and tops at 0 on a 4.0 x 3.0 area
            Data3DDouble d = new Data3DDouble();
            d.GenerateEllpticParaboloidArray(41, 31, 0.1, 0.1, -0.5, -0.5, 0.0,
                0.0, 1.0, 3, 0.0, 1.0, 2, -0.2, true, false, true);
            AsperityPitEvaluatorEx ape = new AsperityPitEvaluatorEx(d);
            // For radius 0.5 each top is z = -(x^2 + y^2), so this threshold keeps x^2 + y^2 <
            // 0.105; in 0.1 steps that is i^2 + j^2 <= 10, which gives 7 + 2x7 + 2x5 + 2x3 = 37
            // points.
            ape.ThresholdHeight = -0.105;
            ape.BinarizationCondition = AsperityPitEvaluatorExBinarizationCondition.ThresholdHigher;
            ape.PruningCondition = new AsperityPitEvaluatorExPruningCondition(true, true, true, false, true);
            Assert.True(ape.Evaluate());
            Assert.Equal(6, ape.Count);
            // 6 bumps over 4.0 x 3.0 = 12 gives 0.5.
            Assert.Equal(0.5, ape.Density, 9);
            Assert.Equal(0.5, ape.BasicStatistics.R.Ave, 6);
            Assert.Equal(0.5, ape.BasicStatistics.R1.Max, 6);
            Assert.Equal(0.0, ape.BasicStatistics.Z0.Max, 6);
            // 37 grid points with x^2 + y^2 < 0.105 under each top
            Assert.Equal(6 * 37, ape.DataThresholdProcessed.TotalValidNumber);

            // the same surface upside down, read as pits by the ratio of the area above
            d.InversionZ();
            AsperityPitEvaluatorEx pits = new AsperityPitEvaluatorEx(d);
            // After inversion the share that lay above the level lies below it, so the pits take
            // the complement of the first ratio.
            pits.BearingAreaRatio = 1.0 - ape.BearingAreaRatio;
            pits.BinarizationCondition = AsperityPitEvaluatorExBinarizationCondition.ThresholdLower;
            Assert.True(pits.Evaluate());
            Assert.Equal(6, pits.Count);
            Assert.Equal(-0.5, pits.BasicStatistics.R2.Min, 6);
        }
    }

    public class MyMathACCTests
    {
        [Fact]
        public void AutoCorrelationOfSinusoidsIsMinusOneAtHalfAPeriod()
        {
            Data3DDouble p = new Data3DDouble();
            p.GenerateSinusoidalProfile(401, 0.01, 2.0, 1.0, 0.0);
            // The expected values fit a 100-point period on the 0.01 pitch: exactly 1 at lag 0,
            // about -1 at half a period and about +1 one period back.
            SurfACC2D acc2 = new SurfACC2D(100);
            Assert.True(acc2.Calc(p));
            Assert.Equal(1.0M, acc2[0]);
            Assert.InRange((double)acc2[50], -1.02, -0.98);
            Assert.InRange((double)acc2[-100], 0.98, 1.02);

            Data3DDouble s = new Data3DDouble();
            s.GenerateOrthogonalSinusoidalArray(41, 41, 0.01, 0.01, 1.0, 0.2, 0.2, 0, 0);
            SurfACC3D acc3 = new SurfACC3D(10, 10);
            Assert.True(acc3.Calc(s));
            // These values fit the product of one cosine per axis with a 20-point period: (10, 0)
            // gives -1 x 1, (10, 10) gives (-1)(-1), and (-5, 5) is a quarter period, giving 0.
            Assert.InRange(acc3[10, 0], -1.05, -0.95);
            Assert.InRange(acc3[10, 10], 0.95, 1.05);
            Assert.InRange(acc3[-5, 5], -0.05, 0.05);
        }
    }
}

/*
 * Checks Data3DDouble's surface generators, roughness statistics, plane removal and point-wise
 * edits on small grids whose expected heights can be worked out by hand. Each test builds its own
 * instance, either through a Generate method or through the constructor with X and Y point counts
 * and the [i, j] indexer. It then asserts heights at chosen indices and the statistics computed
 * from them.
 */
using System;
using QuariVex.Data3D;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The Data3DDouble operations that the windows call
    /// </summary>
    public class Data3DDoubleTests
    {
        [Fact]
        public void GenerateEllipticParaboloidArrayPutsTheBumpTopsAtTheirHeight()
        {
            Data3DDouble d = new Data3DDouble();
            // 3 x 2 bumps 1.0 apart, centred; bump height 0 at the top, curvature radius 0.5
            Assert.True(d.GenerateEllpticParaboloidArray(41, 31, 0.1, 0.1, -0.5, -0.5, 0.0,
                0.0, 1.0, 3, 0.0, 1.0, 2, -0.2, true, false, true));
            Assert.Equal(41, d.DataNumX);
            Assert.Equal(31, d.DataNumY);
            // centres at x = 1,2,3 and y = 1,2
            Assert.Equal(0.0, d[10, 10], 9);
            Assert.Equal(0.0, d[30, 20], 9);
            // One step of 0.1 off a top, the paraboloid with curvature radius 0.5 falls by
            // 0.1²/(2·0.5) = 0.01.
            Assert.Equal(-0.01, d[11, 10], 9);
            // The corner is expected at -0.2, the same value as the argument just before the three
            // flags.
            Assert.Equal(-0.2, d[0, 0], 9);
            Assert.Equal(0.0, d.MaxZ, 9);
        }

        [Fact]
        public void GenerateSinusoidsGiveTheirAmplitudeAndRq()
        {
            Data3DDouble p = new Data3DDouble();
            Assert.True(p.GenerateSinusoidalProfile(401, 0.01, 2.0, 1.0, 0.0));
            Assert.Equal(1, p.DataNumY);
            // Index 25 at pitch 0.01 lies a quarter of the way into the 1.0 wavelength, where the
            // sine reaches its amplitude of 2.
            Assert.Equal(2.0, p[25, 0], 9);
            // The Rq of a sine is its amplitude over √2, here about 1.414.
            Assert.Equal(2.0 / Math.Sqrt(2), p.Rq(), 2);

            Data3DDouble s = new Data3DDouble();
            Assert.True(s.GenerateOrthogonalSinusoidalArray(101, 101, 0.01, 0.01, 1.0, 1.0, 1.0, 0, 0));
            Assert.Equal(1.0, s[25, 25], 9);
            Assert.Equal(-1.0, s[75, 25], 9);
            // The values at (25,25) and (75,25) fit a product of two unit sines, whose Rq is
            // (1/√2)·(1/√2) = 0.5.
            Assert.Equal(0.5, s.Rq(), 2);
        }

        [Fact]
        public void RoughnessStatisticsOfASquareWave()
        {
            // heights +1 and -1 in equal number: Ra = Rq = 1, Rsk = 0, Rku = 1, Rz = 2
            Data3DDouble d = new Data3DDouble(4, 2, 1.0, 1.0);
            for (int j = 0; j < 2; j++)
                for (int i = 0; i < 4; i++)
                    d[i, j] = (i % 2 == 0) ? 3.0 : 1.0;
            Assert.Equal(1.0, d.Ra(), 12);
            Assert.Equal(1.0, d.Rq(), 12);
            Assert.Equal(0.0, d.Rsk(), 12);
            Assert.Equal(1.0, d.Rku(), 12);
            Assert.Equal(2.0, d.Rz(), 12);
            // one point of 5 in 8: skewed upward
            d[0, 0] = 5.0;
            Assert.True(d.Rsk() > 0);
        }

        [Fact]
        public void RemovePlaneLevelsATiltedSurfaceAndALine()
        {
            Data3DDouble d = new Data3DDouble(5, 4, 1.0, 1.0);
            for (int j = 0; j < 4; j++)
                for (int i = 0; i < 5; i++)
                    d[i, j] = 0.3 * i - 0.2 * j + 7.0;
            Assert.True(d.RemovePlane());
            Assert.Equal(0.0, d.MaxZ, 9);
            Assert.Equal(0.0, d.MinZ, 9);

            // A single row here, and a single column below, check plane removal on one-dimensional
            // data; a straight line should leave an Rz of 0.
            Data3DDouble line = new Data3DDouble(6, 1, 1.0, 1.0);
            for (int i = 0; i < 6; i++) line[i, 0] = 2.0 * i + 1.0;
            Assert.True(line.RemovePlane());
            Assert.Equal(0.0, line.Rz(), 9);

            Data3DDouble column = new Data3DDouble(1, 6, 1.0, 1.0);
            for (int j = 0; j < 6; j++) column[0, j] = 2.0 * j + 1.0;
            Assert.True(column.RemovePlane());
            Assert.Equal(0.0, column.Rz(), 9);
        }

        [Fact]
        public void ReverseYDirMovesHeightsAndInvalidPointsTogether()
        {
            Data3DDouble d = new Data3DDouble(2, 3, 1.0, 1.0);
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 2; i++)
                    d[i, j] = j;
            d.ZValidInput(0, 0, false);
            // Rows 0 and 2 swap, and the invalid flag of (0,0) moves with its height to (0,2).
            d.ReverseYDir();
            Assert.Equal(0.0, d[1, 2]);
            Assert.Equal(2.0, d[1, 0]);
            Assert.False(d.ZValidOutput(0, 2));
            Assert.True(d.ZValidOutput(0, 0));
        }

        [Fact]
        public void ShiftInvertMultiplyAndSuperimposeChangeOnlyValidPoints()
        {
            Data3DDouble d = new Data3DDouble(3, 2, 1.0, 1.0);
            // All six points are set to 2 and marked valid, then (1,1) is marked invalid.
            d.Reset(2.0, true);
            d.ZValidInput(1, 1, false);
            d.ShiftZ(1.0);
            Assert.Equal(3.0, d[0, 0]);
            d.MultiplyZ(2.0);
            Assert.Equal(6.0, d[2, 1]);
            d.InversionZ();
            Assert.Equal(-6.0, d[2, 0]);
            Assert.Equal(-6.0, d.MaxZ);

            Data3DDouble add = new Data3DDouble(3, 2, 1.0, 1.0);
            add.Reset(1.0, true);
            add.ZValidInput(0, 0, false);
            // With true, the result at (2,1) is -6 - 1 = -7, so add's heights are subtracted. A
            // point invalid in either grid, (0,0) or (1,1), ends up invalid.
            Assert.True(d.Superimpose(add, true));
            Assert.Equal(-7.0, d[2, 1]);
            Assert.False(d.ZValidOutput(0, 0));
            Assert.False(d.ZValidOutput(1, 1));
            // A 2 x 2 grid does not match the 3 x 2 one, so Superimpose returns false.
            Assert.False(d.Superimpose(new Data3DDouble(2, 2, 1.0, 1.0), false));
        }
    }
}

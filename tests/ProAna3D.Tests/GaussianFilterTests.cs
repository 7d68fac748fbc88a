/*
 * Checks the Gaussian split of a profile into long- and short-wave parts on a sum of two sines
 * whose parts are known, and checks that a cut-off too long for the data is refused.
 */
using System;
using QuariVex.Data3D;
using QuariVex.SurfFilter;
using Xunit;

namespace ProAna3D.Tests
{
    public class GaussianFilterTests
    {
        /// <summary>A long wave of 10 mm plus a short wave of 0.1 mm on a 0.01 mm pitch</summary>
        private static Data3DDouble TwoWaves(int n)
        {
            // The x = i * 0.01 below matches this pitch, so the 10 wave spans 1000 points and the
            // 0.1 wave spans 10.
            Data3DDouble d = new Data3DDouble(n, 1, 0.01, 1.0);
            for (int i = 0; i < n; i++)
            {
                double x = i * 0.01;
                d[i, 0] = Math.Sin(2 * Math.PI * x / 10.0) + 0.1 * Math.Sin(2 * Math.PI * x / 0.1);
            }
            return d;
        }

        [Fact]
        public void ApplyDirectSeparatesALongAndAShortWave()
        {
            Data3DDouble original = TwoWaves(1001);
            Data3DDouble longWave = new Data3DDouble();
            Data3DDouble shortWave = new Data3DDouble();
            Assert.True(GaussianFilter.ApplyDirect(original, longWave, shortWave, 0.8, false));
            // 80 points are cut at each end
            Assert.Equal(1001 - 2 * 80, longWave.DataNumX);
            // Index i of the trimmed outputs is input point i + 80, hence the shift in x; each
            // part must follow its own sine to within 0.01.
            for (int i = 0; i < longWave.DataNumX; i++)
            {
                double x = (i + 80) * 0.01;
                Assert.Equal(Math.Sin(2 * Math.PI * x / 10.0), longWave[i, 0], 0.01);
                Assert.Equal(0.1 * Math.Sin(2 * Math.PI * x / 0.1), shortWave[i, 0], 0.01);
            }

            // the forms without an output leave their part in the data they are given
            Data3DDouble data = TwoWaves(1001);
            Assert.True(GaussianFilter.ApplyDirectLongWave(data, 0.8, false));
            // Compared at the same index 500 as the separate outputs, to 12 places.
            Assert.Equal(longWave[500, 0], data[500, 0], 12);
            data = TwoWaves(1001);
            Assert.True(GaussianFilter.ApplyDirectShortWave(data, 0.8, false));
            Assert.Equal(shortWave[500, 0], data[500, 0], 12);
        }

        [Fact]
        public void ApplyDirectRefusesACutoffLongerThanTheData()
        {
            Data3DDouble original = TwoWaves(101);
            // 101 points span only 1.0, and GetMaxLambda must report less than the 0.8 cut-off,
            // which ApplyDirect then refuses by returning false.
            Assert.True(GaussianFilter.GetMaxLambda(original) < 0.8);
            Assert.False(GaussianFilter.ApplyDirect(original, new Data3DDouble(), new Data3DDouble(), 0.8, false));
        }
    }
}

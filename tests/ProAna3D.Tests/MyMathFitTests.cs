using System;
using QuariVex.Data3D;
using QuariVex.MyMath;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// Regression > Surface (plane, quadratic), Line by line polynomial, and the profile's
    /// Regression > Polynomial, on data that is exactly the removed shape.
    /// </summary>
    public class MyMathFitTests
    {
        private static Data3DDouble Surface(int nx, int ny, Func<int, int, double> f)
        {
            Data3DDouble d = new Data3DDouble(nx, ny, 0.1, 0.1);
            for (int y = 0; y < ny; y++)
                for (int x = 0; x < nx; x++)
                    d[x, y] = f(x, y);
            return d;
        }

        private static void AssertAllZero(Data3DDouble d, int digits)
        {
            for (int y = d.LowerBoundY; y <= d.UpperBoundY; y++)
                for (int x = d.LowerBoundX; x <= d.UpperBoundX; x++)
                    Assert.Equal(0.0, d[x, y], digits);
        }

        [Fact]
        public void PlaneRegressionFitsOutsideTheMaskedROIOnly()
        {
            // a tilted plane with a bump inside the ROI: masking the ROI leaves the bump alone
            Data3DDouble d = Surface(20, 15, (x, y) => 0.3 * x - 0.2 * y + 5.0 + ((x >= 5 && x <= 8 && y >= 5 && y <= 8) ? 1.0 : 0.0));
            ROIsInt3D roi = new ROIsInt3D();
            roi.AddROI(5, 5, 8, 8, false);
            Data3DDouble removed = new Data3DDouble();
            Assert.True(RegressionPlaneLSF.RemoveRegression(d, removed, roi, ROIProcess.Mask));
            Assert.Equal(0.0, removed[0, 0], 9);
            Assert.Equal(0.0, removed[19, 14], 9);
            Assert.Equal(1.0, removed[6, 6], 9);
        }

        [Fact]
        public void QuadraticRegressionRemovesAQuadric()
        {
            Data3DDouble d = Surface(20, 15, (x, y) => 0.01 * x * x - 0.02 * x * y + 0.03 * y * y + 0.5 * x - 0.4 * y + 2.0);
            Data3DDouble removed = new Data3DDouble();
            Assert.True(RegressionQuadraticLSF.RemoveRegression(d, removed, new ROIsInt3D(), ROIProcess.Fit));
            AssertAllZero(removed, 8);
            // too few points to fit
            Assert.False(RegressionQuadraticLSF.RemoveRegression(Surface(2, 2, (x, y) => x), removed, new ROIsInt3D(), ROIProcess.Fit));
        }

        [Fact]
        public void PolynomialRegressionOfAProfileAndOfASurfaceLineByLine()
        {
            Data3DDouble p = Surface(50, 1, (x, y) => 2e-3 * x * x * x - 0.1 * x * x + 3.0 * x - 7.0);
            Data3DDouble removed = new Data3DDouble();
            Data3DDouble fitted = new Data3DDouble();
            Assert.True(RegressionPolynomialLine.RemoveRegression(p, removed, fitted, 3, new ROIsInt2D(), ROIProcess.Fit));
            AssertAllZero(removed, 8);
            Assert.Equal(p[30, 0], fitted[30, 0], 8);

            // each row its own parabola along x, a sine along y: the X direction removes them all, Y does not
            Data3DDouble s = Surface(30, 10, (x, y) => 0.01 * x * x * Math.Sin(y));
            Assert.True(RegressionPolynomialSurfaceLineByLine.RemoveRegression(s, removed, 2, new ROIsInt3D(), ROIProcess.Fit,
                RegressionPolynomialSurfaceLineByLineDirection.X));
            AssertAllZero(removed, 8);
            Assert.True(RegressionPolynomialSurfaceLineByLine.RemoveRegression(s, removed, 2, new ROIsInt3D(), ROIProcess.Fit,
                RegressionPolynomialSurfaceLineByLineDirection.Y));
            Assert.NotEqual(0.0, removed[29, 5], 3);
        }

        [Fact]
        public void CircleRegressionOfAProfileWiderThanTheFirstRadius()
        {
            // a half circle of radius 1 about x = 1: the parabola's radius is smaller, so the
            // first circle leaves the ends out
            Data3DDouble p = new Data3DDouble(39, 1, 0.05, 0.05);
            for (int x = 0; x < 39; x++) p[x, 0] = Math.Sqrt(1.0 - Math.Pow(0.05 * x - 0.95, 2.0));
            RegressionCircleLine circle = new RegressionCircleLine();
            Assert.True(circle.RemoveRegression(p, new ROIsInt2D(), ROIProcess.Fit));
            Assert.False(double.IsNaN(circle.R));
            Assert.False(double.IsNaN(circle.DataRemoved[0, 0]));
        }
    }
}

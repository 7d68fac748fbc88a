/*
 * Draws generated data into bitmaps the way the windows do and checks what a user would see there:
 * pixel colours against the colour spectrum, and the answers of the views' hit tests. Bump builds
 * one data set that all contour and 3D tests share, and NewContour sets up a contour view with
 * fixed colours. PixelOf finds screen points through the view's own read-out, so no test depends
 * on the exact layout, and Walk steps away from such a point until the hit test names a region.
 * Only the profile test picks pixel offsets itself.
 */
using System;
using System.Drawing;
using QuariVex.Data3D;
using QuariVex.MyGraphics;
using QuariVex.MyMath;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The contour, profile and 3D views drawn into a bitmap the way the windows
    /// draw them, checked for what the user sees.
    /// </summary>
    public class GraphicsTests
    {
        /// <summary>
        /// Shared by all tests and passed wherever a view takes a Graphics for layout or hit tests;
        /// every drawing goes to a test's own bitmap.
        /// </summary>
        private static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));

        /// <summary>One paraboloid bump 3 um high at (30,20) on a flat base, lower left 5 x 5 points invalid.</summary>
        private static Data3DDouble Bump()
        {
            Data3DDouble d = new Data3DDouble();
            d.GenerateEllpticParaboloidArray(61, 41, 1e-6, 1e-6, -20e-6, -20e-6, 3e-6, 0, 0, 1, 0, 0, 1, 0.0, true, false, true);
            // Marks the points with x and y from 0 to 4 invalid, so point (2,2) lies inside the
            // invalid block that the contour test looks up.
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                    d.ZValidInput(i, j, false);
            return d;
        }

        private static TopoContour NewContour(Data3DDouble d, out ColorSpectra cs)
        {
            // The spectrum spans the data's own Z range, so the colours for MaxZ and MinZ are the
            // ones the test expects at the crest and at the far corner.
            cs = new ColorSpectra(SpectraIdentifier.Glow, d.MaxZ, d.MinZ);
            TopoContour c = new TopoContour(Measure, new Size(300, 300), new Font("Arial", 12), cs, Color.White, d);
            // The tests compare pixels with exact spectrum colours, so the shader stays off, and
            // invalid data gets magenta, a colour of its own.
            c.Setting.DoUseShader = false;
            c.Setting.ColorInvalidData = Color.Magenta;
            return c;
        }

        private static Bitmap Draw(TopoContour c, Data3DDouble d, ROIsInt3D rois)
        {
            // The bitmap matches the whole drawing rectangle the view laid out, which contains the
            // scales and the colour bar as well as the contour.
            Bitmap bmp = new Bitmap(c.Setting.RectWholeDraw.Width, c.Setting.RectWholeDraw.Height);
            c.DrawContour(Graphics.FromImage(bmp), d, rois, false);
            return bmp;
        }

        /// <summary>A screen point over data point (x, y), found through the window's read-out.</summary>
        private static Point PixelOf(TopoContour c, Data3DDouble d, int x, int y)
        {
            // Scans every pixel of the contour rectangle row by row and returns the first one
            // whose read-out gives the data point, so the result is its topmost, then leftmost,
            // pixel.
            Rectangle r = c.RectangleOfContour;
            for (int py = r.Top; py < r.Bottom; py++)
                for (int px = r.Left; px < r.Right; px++)
                    if (c.GetCurrentPositionDataXY(new Point(px, py), d) == new Point(x, y))
                        return new Point(px, py);
            // Reached when no pixel reads out that point, for example one outside the data's
            // range.
            throw new InvalidOperationException("no pixel for the data point");
        }

        /// <summary>Walks from a point until the hit test answers the region; with last, to the last point still in the region of the start.</summary>
        private static Point Walk(TopoContour c, Data3DDouble d, Point from, int dx, int dy, Contour.MousePointRegion region, bool last = false)
        {
            Point p = from;
            // Without last the loop runs until the region matches and stops on the first point
            // inside it; with last it runs while the region still matches and then steps back,
            // ending on the last point inside.
            while ((c.GetCurrentPosition(Measure, p, d, new ROIsInt3D()) == region) == last)
            {
                // Fails the test at the edge of the drawing instead of walking on forever when the
                // region is never met.
                Assert.InRange(p.X, 0, c.Setting.RectWholeDraw.Width);
                Assert.InRange(p.Y, 0, c.Setting.RectWholeDraw.Height);
                p.Offset(dx, dy);
            }
            if (last) p.Offset(-dx, -dy);
            return p;
        }

        [Fact]
        public void ContourShowsHeightsInSpectrumColoursAndTellsTheRegionUnderThePointer()
        {
            Data3DDouble d = Bump();
            ColorSpectra cs;
            TopoContour c = NewContour(d, out cs);
            Bitmap bmp = Draw(c, d, new ROIsInt3D());

            Point top = PixelOf(c, d, 30, 20);
            Point low = PixelOf(c, d, 60, 40);
            Point invalid = PixelOf(c, d, 2, 2);
            // At the crest the pixel has the MaxZ colour, at point (60,40) the MinZ colour, and in
            // the invalid block magenta.
            Assert.Equal(cs.GetColorByZ(d.MaxZ).ToArgb(), bmp.GetPixel(top.X, top.Y).ToArgb());
            Assert.Equal(cs.GetColorByZ(d.MinZ).ToArgb(), bmp.GetPixel(low.X, low.Y).ToArgb());
            Assert.NotEqual(bmp.GetPixel(top.X, top.Y), bmp.GetPixel(low.X, low.Y));
            Assert.Equal(Color.Magenta.ToArgb(), bmp.GetPixel(invalid.X, invalid.Y).ToArgb());
            // data point (0,0) lies at the lower left, (60,40) at the upper right
            Assert.True(invalid.X < top.X && invalid.Y > top.Y && low.X > top.X && low.Y < top.Y);

            Assert.Equal(Contour.MousePointRegion.UpsideValid, c.GetCurrentPosition(Measure, top, d, new ROIsInt3D()));
            Assert.Equal(Contour.MousePointRegion.UpsideInvalid, c.GetCurrentPosition(Measure, invalid, d, new ROIsInt3D()));
            // Walking left from the crest must meet the Y scale, walking down the X scale, and
            // walking right the colour bar.
            Walk(c, d, top, -1, 0, Contour.MousePointRegion.YScale);
            Walk(c, d, top, 0, 1, Contour.MousePointRegion.XScale);
            Point bar = Walk(c, d, top, 1, 0, Contour.MousePointRegion.ColorBar);
            // Starts inside the bar and goes up while still in it, so barTop is the bar's top row,
            // which must carry the colour of the spectrum's ZMax.
            Point barTop = Walk(c, d, bar, 0, -1, Contour.MousePointRegion.ColorBar, true);
            Assert.Equal(cs.GetColorByZ(cs.ZMax).ToArgb(), bmp.GetPixel(barTop.X, barTop.Y).ToArgb());
            Walk(c, d, barTop, 0, -1, Contour.MousePointRegion.ColorTitle);
            Walk(c, d, barTop, 1, 0, Contour.MousePointRegion.ColorScale);
            // Past the right side of the bar the hit test answers NotWhither.
            Walk(c, d, bar, 1, 0, Contour.MousePointRegion.NotWhither);
        }

        [Fact]
        public void ContourDrawsTheROIWhereItWasSetAndItsTagIsHit()
        {
            Data3DDouble d = Bump();
            ColorSpectra cs;
            TopoContour c = NewContour(d, out cs);
            ROIsInt3D rois = new ROIsInt3D();
            // The assertions below expect this ROI to span x 10 to 40 and y 5 to 30 in data
            // points.
            rois.AddROI(10, 5, 40, 30, false);
            Bitmap bmp = Draw(c, d, rois);
            int blue = c.Setting.ColorROILineAndText.ToArgb();

            // Scans the screen row over data y 17, inside the ROI, for ROI-coloured pixels; the
            // leftmost and rightmost must read out as x 10 and 40.
            int row = PixelOf(c, d, 20, 17).Y, left = int.MaxValue, right = int.MinValue;
            for (int x = 0; x < bmp.Width; x++)
                if (bmp.GetPixel(x, row).ToArgb() == blue) { left = Math.Min(left, x); right = Math.Max(right, x); }
            Assert.Equal(10, c.GetCurrentPositionDataXY(new Point(left, row), d).X);
            Assert.Equal(40, c.GetCurrentPositionDataXY(new Point(right, row), d).X);

            // Likewise for the column over x 25: the topmost ROI pixel reads y 30 and the lowest y
            // 5, because data Y grows upward on screen.
            int column = PixelOf(c, d, 25, 17).X, upper = int.MaxValue, lower = int.MinValue;
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(column, y).ToArgb() == blue) { upper = Math.Min(upper, y); lower = Math.Max(lower, y); }
            Assert.Equal(30, c.GetCurrentPositionDataXY(new Point(column, upper), d).Y);
            Assert.Equal(5, c.GetCurrentPositionDataXY(new Point(column, lower), d).Y);

            // Two pixels inside the ROI's upper left corner, where its tag is drawn; the hit test
            // gives ROI and the selected index 0, the only ROI added.
            Point tag = new Point(left + 2, upper + 2);
            Assert.Equal(Contour.MousePointRegion.ROI, c.GetCurrentPosition(Measure, tag, d, rois));
            Assert.Equal(0, c.GetSelectedROINo(Measure, tag, d, rois));
        }

        [Fact]
        public void ProfileDrawsCrestAndTroughAtTheEdgesAndTheROIWhereItWasSet()
        {
            // one period per 10 um: crest at point 25, trough at point 75
            Data3DDouble p = new Data3DDouble();
            p.GenerateSinusoidalProfile(401, 0.1e-6, 1e-6, 10e-6, 0);
            Profile2D pr = new Profile2D(Measure, new Size(300, 150), new Font("Arial", 10), p.MaxZ, p.MinZ, 10, 10, p);
            ROIsInt2D rois = new ROIsInt2D();
            rois.AddROI(100, 300, false);
            Bitmap bmp = new Bitmap(pr.Setting.RectWholeDraw.Width, pr.Setting.RectWholeDraw.Height);
            pr.DrawAll(Graphics.FromImage(bmp), p, rois, true);
            Rectangle r = pr.RectangleOfProfile;

            Func<int, int> profileYAt = i =>
            {
                // Maps point index 0 to 400 linearly onto the rectangle's width; with a width of
                // 300, index 25 gives column Left + 18.
                int x = r.Left + (int)(i * r.Width / 400.0);
                // Returns the topmost pixel of profile colour in that column, or -1 when the
                // column has none.
                for (int y = r.Top; y <= r.Bottom; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == pr.Setting.ColorProfile.ToArgb()) return y;
                return -1;
            };
            Assert.InRange(profileYAt(25), r.Top, r.Top + 2);
            Assert.InRange(profileYAt(75), r.Bottom - 2, r.Bottom);

            int row = r.Top + r.Height / 4;
            int blue = pr.Setting.ColorROILineAndText.ToArgb();
            // Offsets 75 and 225 are points 100 and 300 at 0.75 pixel per point, which holds for a
            // 300-pixel-wide profile rectangle; the middle column 150 must not be ROI-coloured.
            Assert.Equal(blue, bmp.GetPixel(r.Left + 75, row).ToArgb());
            Assert.Equal(blue, bmp.GetPixel(r.Left + 225, row).ToArgb());
            Assert.NotEqual(blue, bmp.GetPixel(r.Left + 150, row).ToArgb());

            Assert.Equal(Profile2D.MousePointRegion.Profile, pr.GetCurrentPosition(Measure, new Point(r.Left + 150, row), p, rois));
            Assert.Equal(Profile2D.MousePointRegion.ROITag, pr.GetCurrentPosition(Measure, new Point(r.Left + 75, r.Top + 2), p, rois));
            // A point far to the right of the profile rectangle counts as Outside.
            Assert.Equal(Profile2D.MousePointRegion.Outside, pr.GetCurrentPosition(Measure, new Point(r.Right + 500, row), p, rois));
        }

        [Fact]
        public void SurfaceIn3DTakesSpectrumColoursTopAboveBaseOrOneColour()
        {
            Data3DDouble d = Bump();
            Profile3DDraw p3 = new Profile3DDraw(Measure, new Rectangle(0, 0, 400, 300), d, new Projection(35, -20, 30, ProjectionType.Paraline),
                new Unit(UnitPrefix.u, "m", 1), new Unit(UnitPrefix.u, "m", 1), new Font("Arial", 10), d.MaxZ - d.MinZ);
            ColorSpectra cs = new ColorSpectra(SpectraIdentifier.Glow, d.MaxZ, d.MinZ);
            cs.CopyTo(p3.Setting.ColorSpectraPlot);
            // The Z magnification comes from the view's own automatic choice for this data.
            p3.Setting.MagZAxis = p3.GetZAxisMagnificationAuto(Measure, d);
            p3.Setting.DoUseShader = false;
            p3.Setting.DoShowProgress = false;
            p3.CalcNormalVector();
            int topColour = cs.GetColorByZ(d.MaxZ).ToArgb(), baseColour = cs.GetColorByZ(d.MinZ).ToArgb();

            // Redraws on each call so that setting changes take effect, and returns the mean row
            // of the pixels with the given colour, or NaN when none has it.
            Func<int, double> meanY = argb =>
            {
                Bitmap bmp = new Bitmap(p3.Setting.RectWholeDraw.Width, p3.Setting.RectWholeDraw.Height);
                p3.DrawProfile(Graphics.FromImage(bmp), d, true);
                double sum = 0; int n = 0;
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (bmp.GetPixel(x, y).ToArgb() == argb) { sum += y; n++; }
                return n == 0 ? double.NaN : sum / n;
            };
            // Pixels in the top colour lie higher on screen on average, that is at smaller y, than
            // those in the base colour.
            Assert.True(meanY(topColour) < meanY(baseColour));

            p3.Setting.KindOfPlotColor = Profile3DDrawPlotColor.UniColor;
            p3.Setting.ColorUniColorPlot = Color.Red;
            Assert.False(double.IsNaN(meanY(Color.Red.ToArgb())));
            // In one-colour mode red appears and the spectrum's top colour is absent.
            Assert.True(double.IsNaN(meanY(topColour)));
        }
    }
}

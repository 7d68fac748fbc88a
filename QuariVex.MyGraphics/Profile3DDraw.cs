/*
 * Draws a height grid as a projected 3D profile. Geometry is fitted to a target rectangle once;
 * the surface is rasterised into a cached bitmap; scale lines, titles and a zero-plane outline are
 * drawn over it on every call. The constructor or ChangeDrawSize runs DrawInitial, which sets the
 * titles, the projection scale and shifts, then the trimmed rectangle. DrawProfile rebuilds the
 * bitmap only on request or when it is not yet painted. Hidden parts are removed with a per-column
 * band of covered screen rows (syMin/syMax): the grid is walked from the end lowest on screen, and
 * a pixel is set only outside the band.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyGraphics
{
    public class Profile3DDraw
    {
        /// <summary>
        /// Holds every drawing option and is also written back by the class: RectWholeDraw is
        /// replaced by DetermineDrawSize, the three titles by MakeAxisTitle, and PlotIntervalX/Y
        /// are lowered in DrawProfilePlot when they exceed the grid.
        /// </summary>
        public Profile3DDrawSetting Setting = new Profile3DDrawSetting();
        #region "Member*1 : 描画サイズ関係"
        /// <summary>
        /// Pixel offsets added after the projected coordinates are multiplied by ProjMag; set in
        /// DetermineProjMagAndShift so the zero-height footprint lands inside the margins.
        /// </summary>
        private int shiftXInPixel;
        private int shiftYInPixel;
        /// <summary>
        /// Height offset added to every surface z in GetProjPointWithShiftZ; it is -MinZ when
        /// IsBottomZMin is set, so the lowest data point sits at height zero, and 0 otherwise.
        /// </summary>
        private double shiftZInMeter;
        /// <summary>
        /// Default projection angles; the full constructor overwrites them by copying the caller's
        /// projection into this instance.
        /// </summary>
        private Projection proj = new Projection(-45, 25, 30, ProjectionType.Paraline);
        /// <summary>
        /// Pixels per data length unit, applied equally to both projected axes; computed so the
        /// whole zero-height footprint fits the usable area.
        /// </summary>
        private double ProjMag = 1;
        #endregion
        #region "Member*2 : 可視判定用"
        /// <summary>
        /// Start values for the hidden-line band: with min at Int32.MaxValue and max at
        /// Int32.MinValue, every screen row lies outside the band, so the first line drawn in a
        /// column is always visible.
        /// </summary>
        private int syMinInitial = System.Int32.MaxValue;
        private int syMaxInitial = System.Int32.MinValue;
        #endregion
        #region "Member*3 : 自動上書き防止用?"
        /// <summary>
        /// Multipliers passed to GetAutoPlotIntervalX/Y; the line style uses the larger constant,
        /// which yields a sparser grid than the fill style for the same data.
        /// </summary>
        private double AutoPlotIntervalConstLine = 3;
        private double AutoPlotIntervalConstFill = 1;
        #endregion
        #region "Member*4 : Profile Image"
        /// <summary>
        /// Bitmap the surface is rasterised into by DrawProfilePlot; DrawProfile copies it to the
        /// screen and reuses it until repaint is requested or DrawInitial clears the painted flag.
        /// </summary>
        protected Bitmap profileImg;
        protected bool isProfileImagePainted = false;
        #endregion
        #region "Member*6 : 法線ベクトル"
        /// <summary>
        /// Normals of the thinned grid, replaced on each rebuild; the shader looks them up at
        /// fractional grid positions while lines and fills are drawn.
        /// </summary>
        private NormalVectorData3DDouble normalVector = new NormalVectorData3DDouble();
        #endregion
        #region "Member*999 : and so on"
        // ver12.1.11
        private PhongShading shader = new PhongShading();
        #endregion

        /// <summary>
        /// Which line pass DrawProfilePlot runs when both directions are requested: XY walks rows
        /// of constant Y, YX walks columns of constant X.
        /// </summary>
        private enum XYDrawOrder
        {
            XY = 0,
            YX = 1,
        }

        #region "Constructor"
        public Profile3DDraw()
        {
        }
        /// <summary>
        /// Copies the projection and both units into instances owned by this object, stores the
        /// scale font and Z-axis length, then runs the layout pass so the object is ready for
        /// DrawProfile.
        /// </summary>
        public Profile3DDraw(Graphics grfx, Rectangle drawRectangle, Data3DDouble _data, Projection _proj,
            Unit unitXY, Unit unitZ, Font fontScale, double lenZAxis)
        {
            this.Setting.RectWholeDraw = drawRectangle;
            _proj.CopyTo(this.proj);
            unitXY.CopyTo(this.Setting.UnitXY);
            unitZ.CopyTo(this.Setting.UnitZ);
            this.Setting.FontScale = fontScale;
            this.Setting.LengthZAxis = lenZAxis;

            this.DrawInitial(grfx, _data);
        }
        public bool IsProfileImagePainted
        {
            get { return isProfileImagePainted; }
        }
        #endregion

        #region "プロフィール図の作成に係わる関数"
        /// <summary>
        /// Order matters: the titles must exist before the margins are measured from them, and
        /// ProjMag and the shifts must be set before DetermineDrawSize projects corners with
        /// GetProjPoint. Clearing the flag forces the next DrawProfile to rebuild the bitmap with
        /// the new geometry.
        /// </summary>
        private void DrawInitial(Graphics grfx, Data3DDouble data)
        {
            this.MakeAxisTitle(data);
            this.DetermineProjMagAndShift(grfx, data);
            this.DetermineDrawSize(grfx, data);

            this.isProfileImagePainted = false;
        }
        private void MakeAxisTitle(Data3DDouble data)
        {
            double temp;
            // The title shows the data extent converted from base units and rounded to the
            // configured significant figures.
            temp = CMyMath.Csfig(Setting.UnitXY.ConvertFromNone(data.SizeX), Setting.SignificantFigureXYTitle);
            this.Setting.TitleX = "X : " + temp + " " + Setting.UnitXY.FullUnitString;

            temp = CMyMath.Csfig(Setting.UnitXY.ConvertFromNone(data.SizeY), Setting.SignificantFigureXYTitle);
            this.Setting.TitleY = "Y : " + temp + " " + Setting.UnitXY.FullUnitString;

            // The Z title shows the length of the drawn Z scale bar (LengthZAxis), not the data's
            // height range, and has no axis prefix.
            temp = CMyMath.Csfig(Setting.UnitZ.ConvertFromNone(this.Setting.LengthZAxis), Setting.SignificantFigureZTitle);
            this.Setting.TitleZ = "" + temp + " " + Setting.UnitZ.FullUnitString;
        }
        /// <summary>
        /// Fits the zero-height footprint into the rectangle. The four base corners are projected
        /// unscaled, their bounding box gives Lx and Ly, and the space left after fixed margins and
        /// measured title sizes gives the available width and height.
        /// </summary>
        private void DetermineProjMagAndShift(Graphics grfx, Data3DDouble data)
        {
            MyPointD[,] pointDraw = new MyPointD[2, 2];
            // The projection takes height as its second argument and the data Y as its third, so
            // these four points are the footprint corners at zero height.
            pointDraw[0, 0] = proj.CalcProjectedPointD(0, 0, 0);
            pointDraw[1, 0] = proj.CalcProjectedPointD(data.SizeX, 0, 0);
            pointDraw[0, 1] = proj.CalcProjectedPointD(0, 0, data.SizeY);
            pointDraw[1, 1] = proj.CalcProjectedPointD(data.SizeX, 0, data.SizeY);
            MyPointD pMin = new MyPointD(Double.MaxValue, Double.MaxValue);
            MyPointD pMax = new MyPointD(Double.MinValue, Double.MinValue);
            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    pMin.X = Math.Min(pMin.X, pointDraw[i, j].X);
                    pMin.Y = Math.Min(pMin.Y, pointDraw[i, j].Y);
                    pMax.X = Math.Max(pMax.X, pointDraw[i, j].X);
                    pMax.Y = Math.Max(pMax.Y, pointDraw[i, j].Y);
                }
            }
            double Lx = pMax.X - pMin.X;
            double Ly = pMax.Y - pMin.Y;

            int hTitleXY = CMyMath.Fint(grfx.MeasureString(this.Setting.TitleX, this.Setting.FontScale).Height);
            SizeF sizeTitleZ = grfx.MeasureString(this.Setting.TitleZ, this.Setting.FontScale);

            // Room for the X/Y titles is reserved as the title height times the square root of
            // two; on the left and right it is widened to half the Z title width if that is
            // larger, since the Z title is centred on the axis top.
            int marginLeftRev = CMyMath.Fint(Math.Max(hTitleXY * Math.Sqrt(2), sizeTitleZ.Width / 2));
            int marginRightRev = CMyMath.Fint(Math.Max(hTitleXY * Math.Sqrt(2), sizeTitleZ.Width / 2));
            int marginBottomRev = CMyMath.Fint(hTitleXY * Math.Sqrt(2));
            double LyDraw = 1d * this.Setting.RectWholeDraw.Width - (this.Setting.MarginLeft + this.Setting.MarginRight + marginLeftRev + marginRightRev);
            // Vertical room also subtracts the Z title height and MinimumMarginForZAxis, which
            // stays free above the footprint for surface heights and the Z scale.
            double LzDraw = 1d * this.Setting.RectWholeDraw.Height - (this.Setting.MarginTop + this.Setting.MarginBottom + marginBottomRev
                + sizeTitleZ.Height + this.Setting.MinimumMarginForZAxis);

            // Taking the smaller ratio keeps both directions inside the area. Example: Lx 200, Ly
            // 100, LyDraw 600, LzDraw 240 gives min(3, 2.4) = 2.4 pixels per unit.
            this.ProjMag = Math.Min(LyDraw / Lx, LzDraw / Ly);
            // Places the leftmost projected corner at the rectangle's left edge plus the outer and
            // title margins.
            this.shiftXInPixel = CMyMath.Fint(this.Setting.RectWholeDraw.Left - pMin.X * this.ProjMag + this.Setting.MarginLeft + marginLeftRev);
            // Places the lowest projected corner (largest screen Y) just above the bottom margins,
            // so surface heights rise into the reserved space above.
            this.shiftYInPixel = CMyMath.Fint(this.Setting.RectWholeDraw.Bottom - pMax.Y * this.ProjMag - this.Setting.MarginBottom - marginBottomRev);
            this.shiftZInMeter = (this.Setting.IsBottomZMin) ? -data.MinZ : 0;
        }
        /// <summary>
        /// Trims the rectangle to the scaled footprint. The largest projected X and Y, plus the
        /// same right and bottom title margins as in the fitting step and the configured margins,
        /// become the new width and height; the location is kept.
        /// </summary>
        private void DetermineDrawSize(Graphics grfx, Data3DDouble data)
        {
            MyPoint[,] pointDraw = new MyPoint[2, 2];
            // Uses GetProjPoint, so the result depends on ProjMag and the shifts set just before
            // in DrawInitial.
            pointDraw[0, 0] = GetProjPoint(0, 0, 0);
            pointDraw[1, 0] = GetProjPoint(data.SizeX, 0, 0);
            pointDraw[0, 1] = GetProjPoint(0, data.SizeY, 0);
            pointDraw[1, 1] = GetProjPoint(data.SizeX, data.SizeY, 0);
            double maxY = Double.MinValue;
            double maxX = Double.MinValue;
            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    maxY = Math.Max(maxY, pointDraw[i, j].Y);
                    maxX = Math.Max(maxX, pointDraw[i, j].X);
                }
            }

            int hTitleXY = CMyMath.Fint(grfx.MeasureString(this.Setting.TitleX, this.Setting.FontScale).Height);
            SizeF sizeTitleZ = grfx.MeasureString(this.Setting.TitleZ, this.Setting.FontScale);
            int marginRightRev = CMyMath.Fint(Math.Max(hTitleXY * Math.Sqrt(2), sizeTitleZ.Width / 2));
            int marginBottomRev = CMyMath.Fint(hTitleXY * Math.Sqrt(2));
            int width = CMyMath.Fint(maxX + marginRightRev + this.Setting.MarginRight);
            int height = CMyMath.Fint(maxY + marginBottomRev + this.Setting.MarginBottom);

            this.Setting.RectWholeDraw = new Rectangle(this.Setting.RectWholeDraw.Location, new Size(width, height));
        }
        /// <summary>
        /// Sets the requested size and reruns the whole layout pass, so the scale is refitted and
        /// the size trimmed again; the stored rectangle can therefore end up smaller than the size
        /// passed in.
        /// </summary>
        public void ChangeDrawSize(Graphics grfx, Data3DDouble data, System.Drawing.Size size)
        {
            this.Setting.RectWholeDraw = new Rectangle(this.Setting.RectWholeDraw.Location, size);
            this.DrawInitial(grfx, data);
        }
        /// <summary>
        /// 座標変換
        /// </summary>
        private MyPoint GetProjPoint(double x, double y, double z)
        {
            MyPointD tmppt = proj.CalcProjectedPointD(x, -z * Setting.MagZAxis, y);
            double projx = tmppt.X * this.ProjMag + this.shiftXInPixel;
            double projy = tmppt.Y * this.ProjMag + this.shiftYInPixel;
            return new MyPoint(CMyMath.Fint(projx), CMyMath.Fint(projy));
        }
        /// <summary>
        /// Same mapping but adds shiftZInMeter to z first. Example: MinZ = -2 with IsBottomZMin set
        /// gives a shift of 2, so a point at z = -2 projects onto the zero-height footprint.
        /// </summary>
        private MyPoint GetProjPointWithShiftZ(double x, double y, double z)
        {
            MyPointD tmppt = proj.CalcProjectedPointD(x, -(z + shiftZInMeter) * Setting.MagZAxis, y);
            double projx = tmppt.X * this.ProjMag + this.shiftXInPixel;
            double projy = tmppt.Y * this.ProjMag + this.shiftYInPixel;
            return new MyPoint(CMyMath.Fint(projx), CMyMath.Fint(projy));
        }
        #endregion

        #region "プロフィール図に係わる関数"
        /// <summary>
        /// The shader is reconfigured on every call so setting changes apply, even when the cached
        /// bitmap is reused. The scale and zero-plane outline are drawn straight onto grfx after
        /// the bitmap is copied, so they are never part of the cache and are redrawn each time.
        /// </summary>
        public void DrawProfile(Graphics grfx, Data3DDouble data, bool repaint)
        {
            grfx.Clear(Setting.ColorBackGround);

            if (Setting.DoUseShader) this.SetShader(this.shader);

            if (repaint || !this.isProfileImagePainted)
            {
                this.DrawProfilePlot(grfx, data);
            }
            grfx.DrawImageUnscaled(profileImg, Setting.RectWholeDraw.X, Setting.RectWholeDraw.Y);

            this.DrawScale(grfx, data);
            DrawZZero(grfx, data);
        }
        /// <summary>
        /// Rebuilds the cached bitmap: a fresh hidden-line band sized to the rectangle width, a new
        /// bitmap painted with the background, a thinned copy of the data with its normals, then
        /// the line or fill rasterisation chosen by the settings.
        /// </summary>
        private void DrawProfilePlot(Graphics grfx, Data3DDouble data)
        {
            int[] syMin = new int[this.Setting.RectWholeDraw.Width];
            int[] syMax = new int[this.Setting.RectWholeDraw.Width];
            InitialSyMinSyMax(syMin, syMax);

            profileImg = new Bitmap(this.Setting.RectWholeDraw.Width, this.Setting.RectWholeDraw.Height);
            this.PaintBackGround();

            // プロットの間引きデータを作成
            if (data.DataNumX - 1 < Setting.PlotIntervalX) Setting.PlotIntervalX = data.DataNumX - 1;
            if (data.DataNumY - 1 < Setting.PlotIntervalY) Setting.PlotIntervalY = data.DataNumY - 1;
            // The thinned grid has DataNum / interval points (integer division) and its pitch is
            // multiplied by the interval, so physical positions are kept. Example: 101 X points
            // with interval 4 give 25 points at four times the pitch.
            Data3DDouble thinedData = new Data3DDouble(data.DataNumX / Setting.PlotIntervalX, data.DataNumY / Setting.PlotIntervalY, data.PitchX * Setting.PlotIntervalX, data.PitchY * Setting.PlotIntervalY);
            CreateThinedData(data, thinedData);
            // Normals are built from the thinned grid and must follow CreateThinedData, because
            // they are computed from its values with the current MagZAxis.
            this.normalVector = new NormalVectorData3DDouble(thinedData);
            this.CalcNormalVector();

            if (Setting.PlotStyle == Profile3DDrawPlotStyle.Line)
            {
                if (Setting.PlotLineDrawDirections == Profile3DDrawDirection.X)
                {
                    DrawProfileLineXY(grfx, thinedData, syMin, syMax);
                }
                else if (Setting.PlotLineDrawDirections == Profile3DDrawDirection.Y)
                {
                    DrawProfileLineYX(grfx, thinedData, syMin, syMax);
                }
                else if (Setting.PlotLineDrawDirections == Profile3DDrawDirection.Both)
                {
                    // With both directions requested, only one pass runs; each pass also draws the
                    // connecting segments between neighbouring lines, so both directions appear.
                    XYDrawOrder drawOrder = DetermineDrawOrder(data);
                    if (drawOrder == XYDrawOrder.XY)
                    {
                        DrawProfileLineXY(grfx, thinedData, syMin, syMax);
                    }
                    else
                    {
                        DrawProfileLineYX(grfx, thinedData, syMin, syMax);
                    }
                }
            }
            else if (Setting.PlotStyle == Profile3DDrawPlotStyle.Fill)
            {
                DetermineDrawOrder(thinedData);
                DrawProfileFill(grfx, thinedData, syMin, syMax);
            }
            this.isProfileImagePainted = true;
        }
        /// <summary>
        /// Fills the thinned grid by sampling every PlotInterval-th source point and copying each
        /// point's validity flag with its value. Example: lower bound 0 and interval 3 map thinned
        /// index 2 to source index 6.
        /// </summary>
        private void CreateThinedData(Data3DDouble data, Data3DDouble thinedData)
        {
            int lbX = thinedData.LowerBoundX;
            int lbY = thinedData.LowerBoundY;
            int ubX = thinedData.UpperBoundX;
            int ubY = thinedData.UpperBoundY;
            for (int i = lbY; i <= ubY; i++)
            {
                for (int j = lbX; j <= ubX; j++)
                {
                    int dataNoX = j * Setting.PlotIntervalX + lbX;
                    int dataNoY = i * Setting.PlotIntervalY + lbY;
                    thinedData[j, i] = data[dataNoX, dataNoY];
                    thinedData.ZValidInput(j, i, data.ZValidOutput(dataNoX, dataNoY));
                }
            }
        }
        /// <summary>
        /// Copies the lighting settings into the shader and derives the view direction from the
        /// projection angles: a unit Z vector is rotated by -Thx about X and Thy about Z (degrees
        /// converted to radians), then normalised.
        /// </summary>
        private void SetShader(PhongShading shader)
        {
            shader.LightPower = Setting.ShaderLightPower;
            shader.CoefDiffuse = Setting.ShaderCoefDiffuse;
            shader.SpecularPower = Setting.ShaderSpecularPower;
            shader.CoefSpecular = Setting.ShaderCoefSpecular;
            shader.LightColor = Setting.ShaderColorSpecular;
            shader.CoefAmbient = Setting.ShaderCoefAmbient;
            Setting.ShaderLightVector.CopyTo(shader.LightVector);
            var viewVector = new MyPointD3D(0, 0, 1);
            viewVector.rotateX(-this.proj.Thx * Math.PI / 180);
            viewVector.rotateZ(this.proj.Thy * Math.PI / 180);
            viewVector.Normaize();
            viewVector.CopyTo(shader.ViewVector);
        }
        /// <summary>
        /// Fills the new bitmap with the background colour so pixels the surface never touches
        /// match the cleared screen; the temporary Graphics is disposed at once.
        /// </summary>
        private void PaintBackGround()
        {
            Graphics gfxBack = Graphics.FromImage(profileImg);
            gfxBack.Clear(Setting.ColorBackGround);
            gfxBack.Dispose();
        }
        /// <summary>
        /// Resets every column to the empty band so nothing is hidden before the first line is
        /// drawn.
        /// </summary>
        private void InitialSyMinSyMax(int[] syMin, int[] syMax)
        {
            for (int i = 0; i < syMin.Length; i++)
            {
                syMin[i] = syMinInitial;
                syMax[i] = syMaxInitial;
            }
        }
        /// <summary>
        /// Factor applied to the pixel length of a cell edge in fill mode to choose how many
        /// sub-samples are taken. Example: a 10-pixel edge at High gives (int)(1.5 * 10 + 1) = 16
        /// steps. Unlisted values fall back to the Middle factor.
        /// </summary>
        private double GetPlotFillQualityIndex()
        {
            switch (Setting.PlotFillQuality)
            {
                case Profile3DDrawPlotQuality.VeryLow:
                    return 0.3;
                case Profile3DDrawPlotQuality.Low:
                    return 1.0;
                case Profile3DDrawPlotQuality.Middle:
                    return 1.2;
                case Profile3DDrawPlotQuality.High:
                    return 1.5;
                case Profile3DDrawPlotQuality.VeryHigh:
                    return 1.8;
                default:
                    return 1.2;
            }
        }
        /// <summary>
        /// Draws lines of constant Y, one row at a time, starting from the row and column lowest on
        /// screen. For each row the first pass draws segments between consecutive valid points
        /// against the band left by earlier rows; the second pass then widens the band with the
        /// same polyline. Splitting the passes keeps a row's own segments from hiding one another.
        /// </summary>
        private void DrawProfileLineXY(Graphics grfx, Data3DDouble data, int[] syMin, int[] syMax)
        {
            MyPoint p1 = new MyPoint(0, 0);
            MyPoint p2 = new MyPoint(0, 0);
            MyPointD d1 = new MyPointD(0, 0);
            MyPointD d2 = new MyPointD(0, 0);
            double z1 = 0;
            double z2 = 0;
            int xInt = 1;
            int yInt = 1;
            bool isNoZ1 = true;
            bool xReverse;
            bool yReverse;
            // Reversal makes iteration begin at the screen-lower end, which fills the band first
            // and so hides lines drawn later behind it.
            DetermineDrawDirection(data, out xReverse, out yReverse);

            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j += yInt)
            {
                isNoZ1 = true;
                // Mirrors the loop index when reversed. Example: bounds 0..9 with j = 0 select row
                // 9.
                int dataNoY1 = (yReverse == false) ? j : (data.UpperBoundY - j + data.LowerBoundY);

                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i += xInt)
                {
                    int dataNoX1 = (xReverse == false) ? i : (data.UpperBoundX - i + data.LowerBoundX);
                    // An invalid point breaks the polyline: isNoZ1 is set so no segment joins the
                    // points on either side of the gap.
                    if (data.ZValidOutput(dataNoX1, dataNoY1) == false)
                    {
                        isNoZ1 = true;
                        continue;
                    }
                    d2 = new MyPointD(dataNoX1, dataNoY1);
                    z2 = data[dataNoX1, dataNoY1];
                    // ver12.1.8 高さ変換追加
                    // ver12.1.8 最低点表示変換追加
                    p2 = GetProjPointWithShiftZ(dataNoX1 * data.PitchX, dataNoY1 * data.PitchY, z2);
                    if (isNoZ1 == false)
                    {
                        DrawProfileDrawLine(p1, p2, d1, d2, syMin, syMax, data);
                    }
                    isNoZ1 = false;

                    d1 = new MyPointD(d2.X, d2.Y);
                    z1 = z2;
                    p1 = new MyPoint(p2.X, p2.Y);
                }
                isNoZ1 = true;
                // The second pass recomputes the same projected points and only updates the band;
                // the shading positions and heights kept from the first pass are not needed here.
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i += xInt)
                {
                    int dataNoX2 = (xReverse == false) ? i : (data.UpperBoundX - i + data.LowerBoundX);
                    // ver11.1.5
                    if (data.ZValidOutput(dataNoX2, dataNoY1) == false)
                    {
                        isNoZ1 = true;
                        continue;
                    }
                    // ver12.1.8 高さ変換追加
                    // ver12.1.8 最低点表示変換追加
                    p2 = GetProjPointWithShiftZ(dataNoX2 * data.PitchX, dataNoY1 * data.PitchY, data[dataNoX2, dataNoY1]);
                    if (isNoZ1 == false)
                    {
                        DrawProfileUpDateSyMinSyMax(p1, p2, syMin, syMax);
                    }
                    isNoZ1 = false;
                    p1 = new MyPoint(p2.X, p2.Y);
                }

                // このループの一行ごとに描画
                if (Setting.DoShowProgress)
                {
                    grfx.DrawImageUnscaled(profileImg, this.Setting.RectWholeDraw.X, this.Setting.RectWholeDraw.Y);
                }
                // With both directions requested, segments in the Y direction are drawn from this
                // row to the next row in drawing order. They are tested against the band that
                // already includes this row, and the next row's band update happens only on the
                // next iteration.
                if (Setting.PlotLineDrawDirections == Profile3DDrawDirection.Both)
                {
                    // j2 is the neighbouring row in drawing order: one higher when walking
                    // forward, one lower when reversed; no connectors are drawn from the last row.
                    int j2 = (yReverse == false) ? (dataNoY1 + yInt) : (dataNoY1 - yInt);
                    if (j2 >= data.LowerBoundY && j2 <= data.UpperBoundY)
                    {
                        for (int i = data.LowerBoundX; i <= data.UpperBoundX; i += xInt)
                        {
                            int dataNoX = (xReverse == false) ? i : (data.UpperBoundX - i + data.LowerBoundX);
                            // A connector is skipped unless both of its end points are valid.
                            if (data.ZValidOutput(dataNoX, dataNoY1) == false || data.ZValidOutput(dataNoX, j2) == false) continue;
                            d1 = new MyPointD(dataNoX, dataNoY1);
                            z1 = data[dataNoX, dataNoY1];
                            p1 = GetProjPointWithShiftZ(dataNoX * data.PitchX, dataNoY1 * data.PitchY, z1);
                            d2 = new MyPointD(dataNoX, j2);
                            z2 = data[dataNoX, j2];
                            p2 = GetProjPointWithShiftZ(dataNoX * data.PitchX, j2 * data.PitchY, z2);
                            DrawProfileDrawLine(p1, p2, d1, d2, syMin, syMax, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of the row pass with the roles of X and Y swapped: each column of constant X is
        /// drawn, then added to the band, and with both directions requested it is joined to the
        /// next column in drawing order.
        /// </summary>
        private void DrawProfileLineYX(Graphics grfx, Data3DDouble data, int[] syMin, int[] syMax)
        {
            MyPoint p1 = new MyPoint(0, 0);
            MyPoint p2 = new MyPoint(0, 0);
            MyPointD d1 = new MyPointD(0, 0);
            MyPointD d2 = new MyPointD(0, 0);
            double z1 = 0;
            double z2 = 0;
            int xInt = 1;
            int yInt = 1;
            bool isNoZ1 = true;
            bool xReverse;
            bool yReverse;
            DetermineDrawDirection(data, out xReverse, out yReverse);

            for (int i = data.LowerBoundX; i <= data.UpperBoundX; i += xInt)
            {
                isNoZ1 = true;
                int dataNoX1 = (xReverse == false) ? i : (data.UpperBoundX - i + data.LowerBoundX);

                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j += yInt)
                {
                    int dataNoY1 = (yReverse == false) ? j : (data.UpperBoundY - j + data.LowerBoundY);
                    // ver12.1.5
                    if (data.ZValidOutput(dataNoX1, dataNoY1) == false)
                    {
                        isNoZ1 = true;
                        continue;
                    }
                    d2 = new MyPointD(dataNoX1, dataNoY1);
                    z2 = data[dataNoX1, dataNoY1];
                    // ver12.1.8 高さ変換追加
                    // ver12.1.8 最低点表示変換追加
                    p2 = GetProjPointWithShiftZ(dataNoX1 * data.PitchX, dataNoY1 * data.PitchY, z2);
                    if (isNoZ1 == false)
                    {
                        DrawProfileDrawLine(p1, p2, d1, d2, syMin, syMax, data);
                    }
                    isNoZ1 = false;

                    d1 = new MyPointD(d2.X, d2.Y);
                    z1 = z2;
                    p1 = new MyPoint(p2.X, p2.Y);
                }
                isNoZ1 = true;
                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j += yInt)
                {
                    int dataNoY2 = (yReverse == false) ? j : (data.UpperBoundY - j + data.LowerBoundY);
                    // ver12.1.5
                    if (data.ZValidOutput(dataNoX1, dataNoY2) == false)
                    {
                        isNoZ1 = true;
                        continue;
                    }
                    // ver12.1.8 高さ変換追加
                    // ver12.1.8 最低点表示変換追加
                    p2 = GetProjPointWithShiftZ(dataNoX1 * data.PitchX, dataNoY2 * data.PitchY, data[dataNoX1, dataNoY2]);
                    if (isNoZ1 == false)
                    {
                        DrawProfileUpDateSyMinSyMax(p1, p2, syMin, syMax);
                    }
                    isNoZ1 = false;
                    p1 = new MyPoint(p2.X, p2.Y);
                }

                // このループの一行ごとに描画
                if (Setting.DoShowProgress)
                {
                    grfx.DrawImageUnscaled(profileImg, this.Setting.RectWholeDraw.X, this.Setting.RectWholeDraw.Y);
                }
                if (Setting.PlotLineDrawDirections == Profile3DDrawDirection.Both)
                {
                    // i2 is the next column in drawing order; for the last column it falls outside
                    // the bounds and no connectors are drawn.
                    int i2 = (xReverse == false) ? (dataNoX1 + xInt) : (dataNoX1 - xInt);
                    if (i2 >= data.LowerBoundX && i2 <= data.UpperBoundX)
                    {
                        for (int j = data.LowerBoundY; j <= data.UpperBoundY; j += yInt)
                        {
                            int dataNoY = (yReverse == false) ? j : (data.UpperBoundY - j + data.LowerBoundY);
                            if (data.ZValidOutput(dataNoX1, dataNoY) == false || data.ZValidOutput(i2, dataNoY) == false) continue;
                            d1 = new MyPointD(dataNoX1, dataNoY);
                            z1 = data[dataNoX1, dataNoY];
                            p1 = GetProjPointWithShiftZ(dataNoX1 * data.PitchX, dataNoY * data.PitchY, z1);
                            d2 = new MyPointD(i2, dataNoY);
                            z2 = data[i2, dataNoY];
                            p2 = GetProjPointWithShiftZ(i2 * data.PitchX, dataNoY * data.PitchY, z2);
                            DrawProfileDrawLine(p1, p2, d1, d2, syMin, syMax, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the surface cell by cell. Each cell, from a grid point to its neighbour in drawing
        /// direction, is sampled on a sub-grid sized from its projected edge lengths. Heights come
        /// from ZOutput at fractional indices, and visible samples are set as single pixels. The
        /// band is updated only in copies during a row and committed after the row, so samples of
        /// one row never hide each other.
        /// </summary>
        private void DrawProfileFill(Graphics grfx, Data3DDouble data, int[] syMin, int[] syMax)
        {
            int xInt = 1;
            int yInt = 1;
            int xUb = data.UpperBoundX;
            int yUb = data.UpperBoundY;
            double qualityIndex = this.GetPlotFillQualityIndex();
            Color pointColor;
            int xWidth, yWidth;
            double xReal, yReal;
            int[] syMinTmp = new int[syMin.Length];
            syMin.CopyTo(syMinTmp, 0);
            int[] syMaxTmp = new int[syMax.Length];
            syMax.CopyTo(syMaxTmp, 0);
            int currentMin = System.Int32.MaxValue;
            // currentMin and currentMax track which columns the current row touched; if nothing
            // was plotted, currentMin stays at Int32.MaxValue and the commit loop below does not
            // run.
            int currentMax = 0;
            double tmpx, tmpy, tmpz;
            int tmpsx, tmpsy;

            bool xReverse;
            bool yReverse;
            DetermineDrawDirection(data, out xReverse, out yReverse);
            var dirx = (xReverse == false) ? 1.0 : -1.0;
            var diry = (yReverse == false) ? 1.0 : -1.0;

            // The loops stop one short of the upper bounds because every cell also uses the next
            // point; when reversed they start at the upper bound and move downward.
            for (int j = data.LowerBoundY; j < yUb; j += yInt)
            {
                tmpsy = yReverse == false ? j : data.UpperBoundY - j + data.LowerBoundY;
                currentMin = System.Int32.MaxValue;
                currentMax = 0;
                for (int i = data.LowerBoundX; i < xUb; i += xInt)
                {
                    tmpsx = xReverse == false ? i : data.UpperBoundX - i + data.LowerBoundX;
                    if (DrawProfileFillDeterminePlotInt(data, tmpsx, tmpsy, xReverse, yReverse, xInt, yInt, out xWidth, out yWidth) == true)
                    {
                        // A zero width stays zero and means a single sample in that direction;
                        // otherwise the pixel length is scaled by the quality factor and increased
                        // by one.
                        if (xWidth != 0) xWidth = (int)(qualityIndex * xWidth + 1);
                        if (yWidth != 0) yWidth = (int)(qualityIndex * yWidth + 1);

                        for (int k = 0; k <= xWidth; k++)
                        {
                            for (int l = 0; l <= yWidth; l++)
                            {
                                if (xWidth <= 0)
                                {
                                    xReal = tmpsx;
                                }
                                else
                                {
                                    // dirx is a double, so the step is fractional. Example: xWidth
                                    // 4 walking forward gives offsets 0, 0.25, 0.5, 0.75 and 1,
                                    // the last of which is shared with the next cell.
                                    xReal = tmpsx + dirx * xInt / xWidth * k;
                                }
                                if (yWidth <= 0)
                                {
                                    yReal = tmpsy;
                                }
                                else
                                {
                                    yReal = tmpsy + diry * yInt / yWidth * l;
                                }

                                //ver12.1.12 平面でない場合の描画を修正
                                tmpz = data.ZOutput(xReal, yReal);
                                tmpx = xReal * data.PitchX;
                                tmpy = yReal * data.PitchY;
                                MyPoint p = GetProjPointWithShiftZ(tmpx, tmpy, tmpz);
                                // The sample is tested against the band as it stood at the start
                                // of the row; only the copies are widened here.
                                if (this.IsPlotPoint(p.X, p.Y, syMin, syMax))
                                {
                                    GetPlotColor(tmpz, out pointColor, xReal, yReal);
                                    MyGDIPlus.SetPixel(profileImg, p.X, p.Y, pointColor);
                                    currentMin = Math.Min(currentMin, p.X);
                                    currentMax = Math.Max(currentMax, p.X);
                                    // Indexing is in range because IsPlotPoint has already
                                    // rejected columns outside the arrays.
                                    syMinTmp[p.X] = Math.Min(syMinTmp[p.X], p.Y);
                                    syMaxTmp[p.X] = Math.Max(syMaxTmp[p.X], p.Y);
                                }
                            }
                        }
                    }
                }
                // Commits the widened band for the touched columns only; other columns cannot have
                // changed in this row.
                for (int i = currentMin; i <= currentMax; i++)
                {
                    syMin[i] = syMinTmp[i];
                    syMax[i] = syMaxTmp[i];
                }
                // このループの一行ごとに描画
                if (Setting.DoShowProgress)
                {
                    grfx.DrawImageUnscaled(profileImg, this.Setting.RectWholeDraw.X, this.Setting.RectWholeDraw.Y);
                }
            }
        }
        /// <summary>
        /// Decides whether a cell is filled and how finely. It returns false if any of the four
        /// corners is invalid or if all four project outside the bitmap. When the corners compare
        /// equal it returns zero widths. Otherwise xWidth is the longer pixel length of the two
        /// X-direction edges and yWidth the longer of the two Y-direction edges.
        /// </summary>
        private bool DrawProfileFillDeterminePlotInt(Data3DDouble data, int x0, int y0, bool isXDirReverse, bool isYDirReverse, int xInt, int yInt, out int xWidth, out int yWidth)
        {
            xWidth = 0;
            yWidth = 0;
            // The neighbour corner lies one step in drawing direction: one more when walking
            // forward, one less when reversed.
            int x = (isXDirReverse == false) ? x0 + xInt : x0 - xInt;
            int y = (isYDirReverse == false) ? y0 + yInt : y0 - yInt;
            // （x0,y0）から(x,y)の不等式になっていることを明確に
            // ver12.1.18 Z値が無効値の場合は処理をパスさせる
            if (data.ZValidOutput(x0, y0) == false || data.ZValidOutput(x0, y) == false ||
                data.ZValidOutput(x, y0) == false || data.ZValidOutput(x, y) == false)
            {
                return false;
            }

            // Naming: p_0 is the corner with the other Y, p0_ the corner with the other X, and p__
            // the diagonal corner.
            MyPoint p00 = GetProjPointWithShiftZ(x0 * data.PitchX, y0 * data.PitchY, data.ZOutput(x0, y0));
            MyPoint p_0 = GetProjPointWithShiftZ(x0 * data.PitchX, y * data.PitchY, data.ZOutput(x0, y));
            MyPoint p0_ = GetProjPointWithShiftZ(x * data.PitchX, y0 * data.PitchY, data.ZOutput(x, y0));
            MyPoint p__ = GetProjPointWithShiftZ(x * data.PitchX, y * data.PitchY, data.ZOutput(x, y));
            if (p00.X < 0 || p00.X > profileImg.Size.Width || p00.Y < 0 || p00.Y > profileImg.Size.Height)
            {
                if (p_0.X < 0 || p_0.X > profileImg.Size.Width || p_0.Y < 0 || p_0.Y > profileImg.Size.Height)
                {
                    if (p0_.X < 0 || p0_.X > profileImg.Size.Width || p0_.Y < 0 || p0_.Y > profileImg.Size.Height)
                    {
                        if (p__.X < 0 || p__.X > profileImg.Size.Width || p__.Y < 0 || p__.Y > profileImg.Size.Height)
                        {
                            return false;
                        }
                    }
                }
            }
            if (p00 == p_0 && p00 == p0_ && p00 == p__ && p_0 == p0_ && p_0 == p__ && p0_ == p__)
            {
                xWidth = 0;
                yWidth = 0;
                return true;
            }

            // xWidth combines the edges p00–p0_ and p_0–p__, which differ only in X; yWidth
            // combines p00–p_0 and p0_–p__.
            xWidth = Math.Max(xWidth, DrawProfileFillDeterminePlotIntCalcWidth(p00, p0_));
            xWidth = Math.Max(xWidth, DrawProfileFillDeterminePlotIntCalcWidth(p_0, p__));
            yWidth = Math.Max(yWidth, DrawProfileFillDeterminePlotIntCalcWidth(p00, p_0));
            yWidth = Math.Max(yWidth, DrawProfileFillDeterminePlotIntCalcWidth(p0_, p__));

            return true;
        }
        /// <summary>
        /// Converts a pixel distance to a sample count: the distance is truncated, then increased
        /// by one if the fraction is above 0.2. Example: 3.1 gives 3 and 3.3 gives 4.
        /// </summary>
        private int DrawProfileFillDeterminePlotIntCalcWidth(MyPoint p1, MyPoint p2)
        {
            double longL = MyPoint.Distance(p1, p2);
            int nums = (int)longL;
            double margin = 0.2;
            if (longL - nums > margin) ++nums;
            return nums;
        }
        /// <summary>
        /// The base colour is the single plot colour or the spectrum colour for the unshifted
        /// height; with shading on it is then lit using the normal at the fractional grid position
        /// passed in.
        /// </summary>
        private void GetPlotColor(double z, out Color c, double dataNoX, double dataNoY)
        {
            if (Setting.KindOfPlotColor == Profile3DDrawPlotColor.UniColor)//Color.Whiteを返す関数のほうが分かりやすい。ver12.1.12
            {
                c = Setting.ColorUniColorPlot;
            }
            else
            {
                c = Setting.ColorSpectraPlot.GetColorByZ(z);
            }
            // ver12.1.11
            if (Setting.DoUseShader)
            {
                c = this.shader.GetShadedColor(c, this.normalVector.GetNormalVector(dataNoX, dataNoY));
            }
        }
        /// <summary>
        /// Outlines one cell with its four edges through DrawProfileDrawLine, so the edges obey the
        /// hidden-line band like any other line. It returns without drawing if any corner is
        /// invalid; both width outputs are always zero.
        /// </summary>
        private void DrawProfileFillDrawEachEdge(Data3DDouble data, int x0, int y0, bool isXDirReverse,
            bool isYDirReverse, int xInt, int yInt, out int xWidth, out int yWidth, int[] syMin, int[] syMax)
        {
            xWidth = 0;
            yWidth = 0;
            int x = (isXDirReverse == false) ? x0 + xInt : data.UpperBoundX - (x0 + xInt) + data.LowerBoundX;
            int y = (isYDirReverse == false) ? y0 + yInt : data.UpperBoundY - (y0 + yInt) + data.LowerBoundY;
            // （x0,y0）から(x,y)の不等式になっていることを明確に
            // ver12.1.18 Z値が無効値の場合は処理をパスさせる
            if (data.ZValidOutput(x0, y0) == false || data.ZValidOutput(x0, y) == false ||
                data.ZValidOutput(x, y0) == false || data.ZValidOutput(x, y) == false)
            {
                return;
            }

            MyPoint p00 = GetProjPointWithShiftZ(x0 * data.PitchX, y0 * data.PitchY, data.ZOutput(x0, y0));
            MyPoint p_0 = GetProjPointWithShiftZ(x0 * data.PitchX, y * data.PitchY, data.ZOutput(x0, y));
            MyPoint p0_ = GetProjPointWithShiftZ(x * data.PitchX, y0 * data.PitchY, data.ZOutput(x, y0));
            MyPoint p__ = GetProjPointWithShiftZ(x * data.PitchX, y * data.PitchY, data.ZOutput(x, y));

            this.DrawProfileDrawLine(p00, p_0, new MyPointD(x0, y0), new MyPointD(x0, y), syMin, syMax, data);
            this.DrawProfileDrawLine(p00, p0_, new MyPointD(x0, y0), new MyPointD(x, y0), syMin, syMax, data);
            this.DrawProfileDrawLine(p0_, p__, new MyPointD(x, y0), new MyPointD(x, y), syMin, syMax, data);
            this.DrawProfileDrawLine(p__, p_0, new MyPointD(x, y), new MyPointD(x0, y), syMin, syMax, data);
        }
        /// <summary>
        /// Measures, over every column of rows y and y + 1 taken in drawing direction, the longest
        /// pixel distance between the two projected points, with a floor of 1. It returns PitchY
        /// divided by that distance and by the quality factor. Example: pitch 1, longest 10 pixels
        /// and Middle quality give 1 / 10 / 1.2, about 0.083.
        /// </summary>
        private double DrawProfileFillDeterminePlotInt(Data3DDouble data, int y, bool isXDirReverse, bool isYDirReverse, int xInt, int yInt, int[] syMin, int[] syMax)
        {
            int maxWidth = 1;
            MyPoint pt1 = new MyPoint(0, 0);
            MyPoint pt2 = new MyPoint(0, 0);
            int tmpy1 = (isYDirReverse == false) ? y : data.UpperBoundY - y + data.LowerBoundY;
            double yReal1 = tmpy1 * data.PitchY;
            int tmpy2 = (isYDirReverse == false) ? y + 1 : data.UpperBoundY - (y + 1) + data.LowerBoundY;
            double yReal2 = tmpy2 * data.PitchY;
            for (int i = data.LowerBoundX; i <= data.UpperBoundX; i += xInt)
            {
                int tmpx = (isXDirReverse == false) ? i : data.UpperBoundX - i + data.LowerBoundX;
                double xReal = tmpx * data.PitchX;
                if (data.ZValidOutput(tmpx, tmpy1) == false || data.ZValidOutput(tmpx, tmpy2) == false) continue;
                pt1 = GetProjPointWithShiftZ(xReal, yReal1, data.ZOutput(tmpx, tmpy1));
                pt2 = GetProjPointWithShiftZ(xReal, yReal2, data.ZOutput(tmpx, tmpy2));
                double distance = Math.Sqrt(Math.Pow(pt1.X - pt2.X, 2) + Math.Pow(pt1.Y - pt2.Y, 2));
                maxWidth = (int)Math.Max(maxWidth, distance);
            }
            return data.PitchY / maxWidth / this.GetPlotFillQualityIndex();
        }
        /// <summary>
        /// Widens the band along a segment without drawing. The segment is rasterised one pixel per
        /// step: vertical segments, and single points (slope NaN), walk Y at a fixed X; slopes up
        /// to 1 walk X; steeper slopes walk Y and solve for X. Each touched pixel extends its
        /// column's band.
        /// </summary>
        private void DrawProfileUpDateSyMinSyMax(MyPoint pt1, MyPoint pt2, int[] syMin, int[] syMax)
        {
            double a = 1.0 * ((double)pt2.Y - (double)pt1.Y) / ((double)pt2.X - (double)pt1.X);
            if (Double.IsInfinity(a) || Double.IsNaN(a))
            {
                int tyMin = Math.Min(pt1.Y, pt2.Y);
                int tyMax = Math.Max(pt1.Y, pt2.Y);
                for (int i = tyMin; i <= tyMax; i++)
                {
                    this.UpdateSyMinSyMax(pt1.X, i, this.Setting.ColorUniColorPlot, syMin, syMax);
                }
            }
            else if (Math.Abs(a) <= 1.0)
            {
                int txMin = Math.Min(pt1.X, pt2.X);
                int txMax = Math.Max(pt1.X, pt2.X);
                for (int i = txMin; i <= txMax; i++)
                {
                    int j = CMyMath.Fint(a * (i - pt1.X) + pt1.Y);
                    this.UpdateSyMinSyMax(i, j, this.Setting.ColorUniColorPlot, syMin, syMax);
                }
            }
            else
            {
                int tyMin = Math.Min(pt1.Y, pt2.Y);
                int tyMax = Math.Max(pt1.Y, pt2.Y);
                for (int i = tyMin; i <= tyMax; i++)
                {
                    int j = CMyMath.Fint((i - pt1.Y) / a + pt1.X);
                    this.UpdateSyMinSyMax(j, i, this.Setting.ColorUniColorPlot, syMin, syMax);
                }
            }
        }
        /// <summary>
        /// Chooses the rasteriser by colour mode; both set pixels only where IsPlotPoint allows and
        /// leave the band unchanged.
        /// </summary>
        private void DrawProfileDrawLine(MyPoint spt1, MyPoint spt2, MyPointD dpt1, MyPointD dpt2, int[] syMin, int[] syMax, Data3DDouble data)
        {
            // ver12.1.12 KindOfPlotColorはenum変数
            if (Setting.KindOfPlotColor == Profile3DDrawPlotColor.UniColor)
            {
                DrawProfileDrawLineUniColor(spt1, spt2, dpt1, dpt2, syMin, syMax, data);
            }
            else
            {
                DrawProfileDrawLineSpectra(spt1, spt2, dpt1, dpt2, syMin, syMax, data);
            }
        }
        /// <summary>
        /// Rasterises a segment in one colour, optionally shaded. dcoefX or dcoefY maps each pixel
        /// step back to a fractional grid position for the normal lookup; only the one that changes
        /// between the two grid points is set. Example: grid (3,5) to (4,5) over screen X 100 to
        /// 110 gives dcoefX 0.1, so pixel 105 uses x 3.5.
        /// </summary>
        private void DrawProfileDrawLineUniColor(MyPoint spt1, MyPoint spt2, MyPointD dpt1, MyPointD dpt2, int[] syMin, int[] syMax, Data3DDouble data)
        {
            double a = 1.0 * ((double)spt2.Y - (double)spt1.Y) / ((double)spt2.X - (double)spt1.X);
            double dcoefX = 0;
            double dcoefY = 0;
            // A vertical segment has an infinite slope. A segment of zero length gives NaN, falls
            // to the last branch and draws nothing, because its loop starts at the end value.
            if (Double.IsInfinity(a))
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.Y - spt1.Y);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.Y - spt1.Y);
                }
                // Loops with != stop before the end pixel, so the end point itself is not drawn
                // here.
                for (int i = spt1.Y; i != spt2.Y; )
                {
                    // ver12.1.12 陰影処理の追加
                    Color pointColor = this.Setting.ColorUniColorPlot;
                    if (this.Setting.DoUseShader)
                    {
                        var x = dcoefX * (i - spt1.Y) + dpt1.X;
                        var y = dcoefY * (i - spt1.Y) + dpt1.Y;
                        pointColor = this.shader.GetShadedColor(this.Setting.ColorUniColorPlot, this.normalVector.GetNormalVector(x, y));
                    }
                    SetPixelWithSyMinSyMaxCheck(spt1.X, i, pointColor, syMin, syMax);
                    if (spt1.Y <= spt2.Y)
                    {
                        i++;
                    }
                    else
                    {
                        i--;
                    }
                }
            }
            else if (Math.Abs(a) <= 1)
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.X - spt1.X);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.X - spt1.X);
                }
                for (int i = spt1.X; i != spt2.X; )
                {
                    int j = CMyMath.Fint(a * (i - spt1.X) + spt1.Y);
                    // ver12.1.12 陰影処理の追加
                    if (this.Setting.DoUseShader)
                    {
                        var x = dcoefX * (i - spt1.X) + dpt1.X;
                        var y = dcoefY * (i - spt1.X) + dpt1.Y;
                        var color = this.shader.GetShadedColor(this.Setting.ColorUniColorPlot, this.normalVector.GetNormalVector(x, y));
                        SetPixelWithSyMinSyMaxCheck(i, j, color, syMin, syMax);
                    }
                    else
                    {
                        SetPixelWithSyMinSyMaxCheck(i, j, this.Setting.ColorUniColorPlot, syMin, syMax);
                    }
                    if (spt1.X <= spt2.X)
                    {
                        i++;
                    }
                    else
                    {
                        i--;
                    }
                }
            }
            else
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.Y - spt1.Y);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.Y - spt1.Y);
                }
                for (int j = spt1.Y; j != spt2.Y; )
                {
                    int i = CMyMath.Fint((j - spt1.Y) / a + spt1.X);
                    // ver12.1.12 陰影処理の追加
                    if (this.Setting.DoUseShader)
                    {
                        var x = dcoefX * (j - spt1.Y) + dpt1.X;
                        var y = dcoefY * (j - spt1.Y) + dpt1.Y;
                        var color = this.shader.GetShadedColor(this.Setting.ColorUniColorPlot, this.normalVector.GetNormalVector(x, y));
                        SetPixelWithSyMinSyMaxCheck(i, j, color, syMin, syMax);
                    }
                    else
                    {
                        SetPixelWithSyMinSyMaxCheck(i, j, this.Setting.ColorUniColorPlot, syMin, syMax);
                    }

                    if (spt1.Y <= spt2.Y)
                    {
                        j++;
                    }
                    else
                    {
                        j--;
                    }
                }
            }
        }
        /// <summary>
        /// Same three-way rasterisation, but each pixel's colour comes from the spectrum at the
        /// height interpolated with ZOutput at the fractional grid position, then optional shading.
        /// Unlike the single-colour version, each loop includes the end pixel, breaking only after
        /// the index passes it.
        /// </summary>
        private void DrawProfileDrawLineSpectra(MyPoint spt1, MyPoint spt2, MyPointD dpt1, MyPointD dpt2, int[] syMin, int[] syMax, Data3DDouble data)
        {
            double a = 1.0 * ((double)spt2.Y - (double)spt1.Y) / ((double)spt2.X - (double)spt1.X);
            double dcoefX = 0;
            double dcoefY = 0;
            Color pointColor;
            if (Double.IsInfinity(a))
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.Y - spt1.Y);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.Y - spt1.Y);
                }
                // The loop has no condition; it ends only through the breaks below once the index
                // moves past spt2.Y.
                for (int i = spt1.Y; ; )
                {
                    var x = dcoefX * (i - spt1.Y) + dpt1.X;
                    var y = dcoefY * (i - spt1.Y) + dpt1.Y;
                    pointColor = this.Setting.ColorSpectraPlot.GetColorByZ(data.ZOutput(x, y));
                    // ver12.1.11 陰影処理の追加
                    if (this.Setting.DoUseShader) pointColor = this.shader.GetShadedColor(pointColor, this.normalVector.GetNormalVector(x, y));

                    SetPixelWithSyMinSyMaxCheck(spt1.X, i, pointColor, syMin, syMax);
                    if (spt1.Y <= spt2.Y)
                    {
                        // ver12.1.11 上限判定追加
                        i++;
                        if (i > spt2.Y) break;
                    }
                    else
                    {
                        // ver12.1.11 下限判定追加
                        i--;
                        if (i < spt2.Y) break;
                    }
                }
            }
            else if (Math.Abs(a) <= 1)
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.X - spt1.X);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.X - spt1.X);
                }
                for (int i = spt1.X; ; )
                {
                    int j = CMyMath.Fint(a * (i - spt1.X) + spt1.Y);
                    var x = dcoefX * (i - spt1.X) + dpt1.X;
                    var y = dcoefY * (i - spt1.X) + dpt1.Y;
                    pointColor = this.Setting.ColorSpectraPlot.GetColorByZ(data.ZOutput(x, y));
                    // ver12.1.11 陰影処理の追加
                    if (this.Setting.DoUseShader) pointColor = this.shader.GetShadedColor(pointColor, this.normalVector.GetNormalVector(x, y));

                    SetPixelWithSyMinSyMaxCheck(i, j, pointColor, syMin, syMax);

                    if (spt1.X <= spt2.X)
                    {
                        // ver12.1.11 上限判定追加
                        i++;
                        if (i > spt2.X) break;
                    }
                    else
                    {
                        // ver12.1.11 下限判定追加
                        i--;
                        if (i < spt2.X) break;
                    }
                }
            }
            else
            {
                if (dpt1.X == dpt2.X)
                {
                    dcoefY = (1.0 * dpt2.Y - dpt1.Y) / (1.0 * spt2.Y - spt1.Y);
                }
                else
                {
                    dcoefX = (1.0 * dpt2.X - dpt1.X) / (1.0 * spt2.Y - spt1.Y);
                }
                for (int j = spt1.Y; ; )
                {
                    int i = CMyMath.Fint((j - spt1.Y) / a + spt1.X);
                    var x = dcoefX * (j - spt1.Y) + dpt1.X;
                    var y = dcoefY * (j - spt1.Y) + dpt1.Y;
                    pointColor = this.Setting.ColorSpectraPlot.GetColorByZ(data.ZOutput(x, y));
                    // ver12.1.11 陰影処理の追加
                    if (this.Setting.DoUseShader) pointColor = this.shader.GetShadedColor(pointColor, this.normalVector.GetNormalVector(x, y));
                    SetPixelWithSyMinSyMaxCheck(i, j, pointColor, syMin, syMax);

                    if (spt1.Y <= spt2.Y)
                    {
                        // ver12.1.11 上限判定追加
                        j++;
                        if (j > spt2.Y) break;
                    }
                    else
                    {
                        // ver12.1.11 下限判定追加
                        j--;
                        if (j < spt2.Y) break;
                    }
                }
            }
        }
        /// <summary>
        /// Draws only visible pixels and leaves the band untouched; band growth is done separately
        /// by the second line pass or the fill's row commit.
        /// </summary>
        private void SetPixelWithSyMinSyMaxCheck(int sx, int sy, Color color, int[] syMin, int[] syMax)
        {
            // ver9.8 if (sotu == 1 or syMin[sx] >...) を この判定文に修正
            if (IsPlotPoint(sx, sy, syMin, syMax) == true)
            {
                MyGDIPlus.SetPixel(profileImg, sx, sy, color);
            }
        }
        /// <summary>
        /// Rejects columns outside the band arrays and rows outside 0..Height. Otherwise a pixel is
        /// visible only above or below the covered range. Example: a band of 40..80 shows row 30
        /// and hides row 60; an untouched column shows every row.
        /// </summary>
        private bool IsPlotPoint(int sx, int sy, int[] syMin, int[] syMax)//チェックするsxを[,]に送る形に変更
        {
            // ver12.1.8 添字チェック機能の追加
            if (sx < 0 || sx >= syMin.Length) return false;
            if (sy < 0 || sy > this.profileImg.Size.Height) return false;
            if (sy < syMin[sx] || sy > syMax[sx])
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Extends a column's covered range to include sy; out-of-range columns are ignored, and
        /// the colour argument does not affect the band.
        /// </summary>
        private void UpdateSyMinSyMax(int sx, int sy, Color color, int[] syMin, int[] syMax)
        {
            // ver11.1.8
            if (sx < 0 || sx >= syMin.Length) return;

            if (sy < syMin[sx]) syMin[sx] = sy;
            if (sy > syMax[sx]) syMax[sx] = sy;
        }
        #endregion
        #region "プロフィールの方向決定の関数 *1ver12.0`より新規作成"
        /// <summary>
        /// Compares the screen Y of the origin corner with the far X and far Y corners at zero
        /// height. A direction is reversed when its far end lies lower on screen. Example: origin
        /// at Y 300 and X end at Y 350 reverses X, so drawing starts at the upper X bound.
        /// </summary>
        private void DetermineDrawDirection(Data3DDouble data, out bool isXDirReverse, out bool isYDirReverse)
        {
            MyPoint pMin = this.GetProjPoint(0, 0, 0);
            MyPoint pX = this.GetProjPoint(data.SizeX, 0, 0);
            MyPoint pY = this.GetProjPoint(0, data.SizeY, 0);
            // ver12.1.12 他の関数でプロフィールの方向を示すのに変数bや0/1のintとかを使用しているので統一
            isXDirReverse = false;
            if (pMin.Y < pX.Y)
            {
                isXDirReverse = true;
            }
            isYDirReverse = false;
            if (pMin.Y < pY.Y)
            {
                isYDirReverse = true;
            }
        }
        /// <summary>
        /// Picks YX when the X edge spans more screen height than the Y edge, and XY otherwise,
        /// including ties.
        /// </summary>
        private XYDrawOrder DetermineDrawOrder(Data3DDouble data)
        {
            MyPoint pMin = this.GetProjPoint(0, 0, 0);
            MyPoint pX = this.GetProjPoint(data.SizeX, 0, 0);
            MyPoint pY = this.GetProjPoint(0, data.SizeY, 0);

            if (Math.Abs(pMin.Y - pX.Y) > Math.Abs(pMin.Y - pY.Y))
            {
                return XYDrawOrder.YX;
            }
            else
            {
                return XYDrawOrder.XY;
            }
        }
        #endregion
        #region "プロフィール図スケール関連の関数 *2ver12.0より新規作成"
        /// <summary>
        /// Both parts draw directly on grfx over the copied bitmap.
        /// </summary>
        private void DrawScale(Graphics grfx, Data3DDouble data)
        {
            DrawScaleBottom(grfx, data);
            DrawZScale(grfx, data);
        }
        /// <summary>
        /// The footprint outline and the X/Y titles are each drawn only when their colour differs
        /// from the background.
        /// </summary>
        private void DrawScaleBottom(Graphics grfx, Data3DDouble data)
        {
            if (!Setting.DoBottomDraw) return;
            if (Setting.ColorScaleLine != Setting.ColorBackGround)
            {
                MyPoint p00 = GetProjPoint(0, 0, 0);
                MyPoint pX0 = GetProjPoint(data.SizeX, 0, 0);
                MyPoint p0Y = GetProjPoint(0, data.SizeY, 0);
                MyPoint pXY = GetProjPoint(data.SizeX, data.SizeY, 0);
                Pen pen = new Pen(new SolidBrush(Setting.ColorScaleLine), (float)Setting.LineWidthScale);
                MyGDIPlus.DrawLine(grfx, pen, p00, pX0);
                MyGDIPlus.DrawLine(grfx, pen, pX0, pXY);
                MyGDIPlus.DrawLine(grfx, pen, pXY, p0Y);
                MyGDIPlus.DrawLine(grfx, pen, p0Y, p00);
            }
            if (Setting.ColorScaleText != Setting.ColorBackGround)
            {
                this.DrawScaleBottomTitle(grfx, data);
            }
        }
        private void DrawScaleBottomTitle(Graphics grfx, Data3DDouble data)
        {
            DrawScaleBottomTitleX(grfx, data);
            DrawScaleBottomTitleY(grfx, data);
        }
        /// <summary>
        /// Writes a title along a footprint edge. The origin is moved to the edge midpoint and
        /// rotated by the angle of the edge slope; a vertical edge gives an infinite slope and a
        /// 90-degree turn. The text is centred at the given offset below the edge. The transform
        /// state is restored so later drawing is unaffected.
        /// </summary>
        private void DrawScaleBottomTitleDraw(Graphics grfx, Data3DDouble data, MyPoint p1, MyPoint p2, string titleString, int marginTitleToPlog)
        {
            // A zero-length edge has no direction, so no title is drawn.
            if (p1.X == p2.X && p1.Y == p2.Y) return;
            MyPoint pCenter = new MyPoint((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
            double a = 1.0 * ((double)p1.Y - (double)p2.Y) / ((double)p1.X - (double)p2.X);
            GraphicsState state = grfx.Save();
            grfx.TranslateTransform(pCenter.X, pCenter.Y);
            grfx.RotateTransform((float)(180 * Math.Atan(a) / Math.PI));

            // A cloned format is used because DrawTitleString may change its alignment.
            StringFormat strfmt = (StringFormat)StringFormat.GenericTypographic.Clone();
            strfmt.Alignment = StringAlignment.Center;
            strfmt.LineAlignment = StringAlignment.Near;

            // ver12.1.12 (座標を))DrawTitleStringを分割し、titleStringに対する文字の大きさを図り、左寄ってきた
            DrawTitleString(grfx, titleString, new Point(0, marginTitleToPlog), strfmt, Setting.UnitXY);
            grfx.Restore(state);
        }
        /// <summary>
        /// The X title runs along the X-direction edge that starts at the corner lowest on screen,
        /// ending at the corner with the other X index and the same Y index.
        /// </summary>
        private void DrawScaleBottomTitleX(Graphics grfx, Data3DDouble data)//MyPointDからMyPointに変更したのは元ソースを基準
        {
            if (!Setting.DoTitleXDraw) return;
            int i, j;
            this.FindNearestBottomPoint(data, out i, out j);
            int i2 = (i == 0) ? (1) : (0);
            int j2 = j;
            MyPoint p1 = GetProjPoint(this.ConvertBottomPointIndexToPointX(data, i), this.ConvertBottomPointIndexToPointY(data, j), 0);
            MyPoint p2 = GetProjPoint(this.ConvertBottomPointIndexToPointX(data, i2), this.ConvertBottomPointIndexToPointY(data, j2), 0);
            this.DrawScaleBottomTitleDraw(grfx, data, p1, p2, Setting.TitleX, (int)Setting.MarginTitleXToPlot);
        }
        /// <summary>
        /// Same as the X title, but the edge keeps the X index and switches the Y index.
        /// </summary>
        private void DrawScaleBottomTitleY(Graphics grfx, Data3DDouble data)//MyPointDからMyPointに変更したのは元ソースを基準
        {
            if (!Setting.DoTitleYDraw) return;
            int i, j;
            this.FindNearestBottomPoint(data, out i, out j);
            int i2 = i;
            int j2 = (j == 0) ? (1) : (0);
            MyPoint p1 = GetProjPoint(this.ConvertBottomPointIndexToPointX(data, i), this.ConvertBottomPointIndexToPointY(data, j), 0);
            MyPoint p2 = GetProjPoint(this.ConvertBottomPointIndexToPointX(data, i2), this.ConvertBottomPointIndexToPointY(data, j2), 0);
            this.DrawScaleBottomTitleDraw(grfx, data, p1, p2, Setting.TitleY, (int)Setting.MarginTitleYToPlot);
        }
        /// <summary>
        /// Returns the index pair of the corner with the largest screen Y. Strict comparison keeps
        /// the first found on ties, in the order (0,0), (0,1), (1,0), (1,1).
        /// </summary>
        private void FindNearestBottomPoint(Data3DDouble data, out int _i, out int _j)
        {
            _i = 0;
            _j = 0;
            MyPoint[,] pScale = new MyPoint[2, 2];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    pScale[i, j] = this.GetProjPoint(this.ConvertBottomPointIndexToPointX(data, i), this.ConvertBottomPointIndexToPointY(data, j), 0);
                }
            }
            int curMax = Int32.MinValue;
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (curMax < pScale[i, j].Y)
                    {
                        _i = i;
                        _j = j;
                        curMax = pScale[i, j].Y;
                    }
                }
            }
        }
        /// <summary>
        /// Index 0 maps to the origin and any other index to the full extent.
        /// </summary>
        private double ConvertBottomPointIndexToPointX(Data3DDouble data, int index)
        {
            if (index == 0)
            {
                return 0;
            }
            else
            {
                return data.SizeX;
            }
        }
        private double ConvertBottomPointIndexToPointY(Data3DDouble data, int index)
        {
            if (index == 0)
            {
                return 0;
            }
            else
            {
                return data.SizeY;
            }
        }
        /// <summary>
        /// Draws the Z scale at a corner: a vertical bar from height 0 to LengthZAxis, then a short
        /// tick at the top toward the interior by the fraction WidthZAxisRatioAgainstXY. The title
        /// sits above the bar. The bar uses GetProjPoint without the Z offset, so it starts on the
        /// footprint and is drawn whatever the scale colours are.
        /// </summary>
        private void DrawZScale(Graphics grfx, Data3DDouble data)
        {
            int i, j;
            DrawZScaleDeterminePosition(data, out i, out j);
            double cx, cy, Lx, Ly;
            double r = this.Setting.WidthZAxisRatioAgainstXY;
            if (i == 0)
            {
                cx = 0;
                Lx = data.SizeX * r;
            }
            else
            {
                cx = data.SizeX;
                // At the far edge the tick points back inward. Example: SizeX 100 with r 0.1 gives
                // cx 100 and Lx 90.
                Lx = data.SizeX - data.SizeX * r;
            }
            if (j == 0)
            {
                cy = 0;
                Ly = data.SizeY * r;
            }
            else
            {
                cy = data.SizeY;
                Ly = data.SizeY - data.SizeY * r;
            }

            MyPoint pZ0 = GetProjPoint(cx, cy, 0);
            MyPoint pZZ = GetProjPoint(cx, cy, this.Setting.LengthZAxis);
            Pen pen = new Pen(new SolidBrush(Setting.ColorScaleLine), (float)Setting.LineWidthScale);
            MyGDIPlus.DrawLine(grfx, pen, pZ0, pZZ);
            MyPoint pZx = GetProjPoint(Lx, Ly, this.Setting.LengthZAxis);
            MyGDIPlus.DrawLine(grfx, pen, pZZ, pZx);

            StringFormat strfmt = (StringFormat)StringFormat.GenericTypographic.Clone();
            strfmt.Alignment = StringAlignment.Center;
            // Far line alignment puts the bottom of the title text at the given point, just above
            // the bar top.
            strfmt.LineAlignment = StringAlignment.Far;
            // ver12.1.12 (座標を))DrawTitleStringを分割し、titleStringに対する文字の大きさを図り、左寄ってきた
            this.DrawTitleString(grfx, Setting.TitleZ, new Point(pZZ.X, pZZ.Y - (int)Setting.MarginTitleZToScaleZ), strfmt, Setting.UnitZ);
        }
        /// <summary>
        /// Fixed positions map directly to corner indices; Left, Right, Top and Bottom choose the
        /// corner with the extreme screen X or Y at zero height. LocateFree matches no test and
        /// leaves (0,0).
        /// </summary>
        private void DrawZScaleDeterminePosition(Data3DDouble data, out int _i, out int _j)
        {
            _i = 0;
            _j = 0;
            switch (Setting.PositionZAxis)
            {
                case Profile3DDrawZAxisPosition.P00:
                    _i = 0;
                    _j = 0;
                    break;
                case Profile3DDrawZAxisPosition.P10:
                    _i = 1;
                    _j = 0;
                    break;
                case Profile3DDrawZAxisPosition.P01:
                    _i = 0;
                    _j = 1;
                    break;
                case Profile3DDrawZAxisPosition.P11:
                    _i = 1;
                    _j = 1;
                    break;
                default:
                    MyPoint[,] pScale = new MyPoint[2, 2];
                    pScale[0, 0] = this.GetProjPoint(0, 0, 0);
                    pScale[1, 0] = this.GetProjPoint(data.SizeX, 0, 0);
                    pScale[0, 1] = this.GetProjPoint(0, data.SizeY, 0);
                    pScale[1, 1] = this.GetProjPoint(data.SizeX, data.SizeY, 0);
                    int curMinX = Int32.MaxValue;
                    int curMaxX = Int32.MinValue;
                    int curMinY = Int32.MaxValue;
                    int curMaxY = Int32.MinValue;
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            if (Setting.PositionZAxis == Profile3DDrawZAxisPosition.Left)
                            {
                                if (curMinX > pScale[i, j].X)
                                {
                                    _i = i;
                                    _j = j;
                                    curMinX = pScale[i, j].X;
                                }
                            }
                            if (Setting.PositionZAxis == Profile3DDrawZAxisPosition.Right)
                            {
                                if (curMaxX < pScale[i, j].X)
                                {
                                    _i = i;
                                    _j = j;
                                    curMaxX = pScale[i, j].X;
                                }
                            }
                            if (Setting.PositionZAxis == Profile3DDrawZAxisPosition.Top)
                            {
                                if (curMinY > pScale[i, j].Y)
                                {
                                    _i = i;
                                    _j = j;
                                    curMinY = pScale[i, j].Y;
                                }
                            }
                            if (Setting.PositionZAxis == Profile3DDrawZAxisPosition.Bottom)
                            {
                                if (curMaxY < pScale[i, j].Y)
                                {
                                    _i = i;
                                    _j = j;
                                    curMaxY = pScale[i, j].Y;
                                }
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Titles without the u prefix are drawn in one call. With the u prefix the title is drawn
        /// in three pieces: the text without its last two characters, then "m" in the Symbol font,
        /// then "m" in the scale font. The start X is computed by hand from the full width, because
        /// alignment is switched to Near on the caller's format object.
        /// </summary>
        private void DrawTitleString(Graphics grfx, string titleString, Point p, StringFormat strfmt, Unit unit)
        {
            if (unit.Prefix != UnitPrefix.u)
            {
                MyGDIPlus.DrawString(grfx, titleString, Setting.FontScale, new SolidBrush(Setting.ColorScaleText), p, strfmt);
            }
            else
            {
                //mの場合、Symbolフォントを用いるので、残す文字列の長さを最初に求める(根本的な方法にすべき、例えば文字の各文字の幅を求める関数があるが、それによって求められた長さを用いる)
                int x = p.X - (int)grfx.MeasureString(titleString, Setting.FontScale, p, strfmt).Width / 2;
                // Remove throws ArgumentOutOfRangeException for a title shorter than two
                // characters.
                string tpRemaining = titleString.Remove(titleString.Length - 2, 2);
                strfmt.Alignment = StringAlignment.Near;
                MyGDIPlus.DrawString(grfx, tpRemaining, Setting.FontScale, new SolidBrush(Setting.ColorScaleText), new Point(x, p.Y), strfmt);
                x = x + (int)grfx.MeasureString(tpRemaining, Setting.FontScale, p, strfmt).Width;
                MyGDIPlus.DrawString(grfx, "m", new Font("Symbol", Setting.FontScale.SizeInPoints, Setting.FontScale.Style), new SolidBrush(Setting.ColorScaleText), new Point(x, p.Y), strfmt);
                x = x + (int)grfx.MeasureString("m", new Font("Symbol", Setting.FontScale.SizeInPoints, Setting.FontScale.Style), p, strfmt).Width;
                MyGDIPlus.DrawString(grfx, "m", Setting.FontScale, new SolidBrush(Setting.ColorScaleText), new Point(x, p.Y), strfmt);
            }
        }
        #endregion
        #region "プロフィール図サマリ関連の関数 *3ver12.0より新規作成"
        /// <summary>
        /// Outlines where height zero falls after the Z offset, using a hatched pen in the
        /// zero-plane and background colours; drawn only when DoZeroPlaneDraw is set.
        /// </summary>
        private void DrawZZero(Graphics grfx, Data3DDouble data)
        {
            if (Setting.DoZeroPlaneDraw)
            {
                MyPoint pMin = this.GetProjPointWithShiftZ(0, 0, 0);
                MyPoint pX = this.GetProjPointWithShiftZ(data.SizeX, 0, 0);
                MyPoint pY = this.GetProjPointWithShiftZ(0, data.SizeY, 0);
                MyPoint pXY = this.GetProjPointWithShiftZ(data.SizeX, data.SizeY, 0);

                Pen pen = new Pen(new HatchBrush(Setting.HatchStyleZZeroPlane, Setting.ColorZeroPlane, Setting.ColorBackGround), (float)Setting.LineWidthZZeroPlane);
                MyGDIPlus.DrawLine(grfx, pen, pMin, pX);
                MyGDIPlus.DrawLine(grfx, pen, pX, pXY);
                MyGDIPlus.DrawLine(grfx, pen, pXY, pY);
                MyGDIPlus.DrawLine(grfx, pen, pY, pMin);
            }
        }
        // Ver12.0.5 ZoomAutoで多少改変
        public double GetZAxisMagnificationAuto(Graphics grfx, Data3DDouble data)
        {
            // ProfileDrawの引数として、補正を決めるデータセットが必要。
            if (proj.Thx == 90.0 || proj.Thx == -90.0)
            {
                // For Thx of exactly plus or minus 90 degrees the method returns 1 without
                // measuring.
                return 1.0;
            }

            // 図の上辺を決める　
            MyPoint[,] pointDraw = new MyPoint[2, 2];
            // Computes a Z magnification that makes the data's height range fill the room above
            // the footprint. The free space is the distance from the topmost footprint corner to
            // the rectangle top, less the Z title height, its margin and the top margin. This is
            // then divided by the pixel height that the range would have at magnification 1.
            pointDraw[0, 0] = this.GetProjPoint(0, 0, 0);
            pointDraw[1, 0] = this.GetProjPoint(data.SizeX, 0, 0);
            pointDraw[0, 1] = this.GetProjPoint(0, data.SizeY, 0);
            pointDraw[1, 1] = this.GetProjPoint(data.SizeX, data.SizeY, 0);
            double Lymin = Double.MaxValue;
            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    Lymin = Math.Min(Lymin, pointDraw[i, j].Y);
                }
            }
            // The smallest screen Y among the corners is the top of the footprint.
            double sapce = Lymin - this.Setting.RectWholeDraw.Top;

            // タイトルの高さだけを求める
            var sizeTitleZ = MyGDIPlus.MeasureString(grfx, this.Setting.TitleZ, this.Setting.FontScale);
            double tmpL = (double)sizeTitleZ.Height + Setting.MarginTitleZToScaleZ + Setting.MarginTop;
            double topmargin = sapce - tmpL;

            // 実際のTop
            double refval = 1;

            double Lz0;


            // A flat or inverted height range gives a projected height of 0.
            if (data.MaxZ - data.MinZ <= 0)
            {
                // Z方向の範囲を値を求める。
                Lz0 = 0;
            }
            else
            {
                do
                {
                    // The range is projected at the origin corner; GetProjPoint already applies
                    // MagZAxis. If integer rounding yields 0 pixels, the range is multiplied by 10
                    // and measured again. Example: 0.3 pixels rounds to 0, and with refval 10 it
                    // measures 3.
                    Lz0 = Math.Abs(GetProjPoint(0, 0, (data.MaxZ - data.MinZ) * refval).Y - pointDraw[0, 0].Y);


                    // 切り捨てによるエラーを回避
                    if (Lz0 <= 0)
                        refval *= 10.0;
                } while (Lz0 <= 0);
            }

            // Removes refval and MagZAxis to get pixels per height range at magnification 1.
            // Example: free space 200 and 4 pixels measured at MagZAxis 2 give 200 / 2 = 100.
            return topmargin / (Lz0 / refval / this.Setting.MagZAxis);
        }
        #endregion
        #region "プロフィール図間引き関連の関数 *4ver12.0より新規作成"
        /// <summary>
        /// Chooses a thinning step so roughly intervalConst source points fall on each pixel of the
        /// projected X edge. Example: 1000 points over 250 pixels with constant 3 give 12. Results
        /// rejected by IsValidDouble or below 1 become 1; the value is truncated to an int.
        /// </summary>
        public int GetAutoPlotIntervalX(Data3DDouble data, double intervalConst)
        {
            MyPoint p00 = GetProjPoint(0, 0, 0);
            MyPoint pX0 = GetProjPoint(data.SizeX, 0, 0);
            double length = Math.Sqrt(Math.Pow(p00.X - pX0.X, 2) + Math.Pow(p00.Y - pX0.Y, 2));
            double returnVal = 1.0 * data.DataNumX / length * intervalConst;

            // 範囲補正
            if (CMyMath.IsValidDouble(returnVal) == false)
            {
                returnVal = 1;
            }
            if (returnVal < 1)
            {
                returnVal = 1;
            }

            return (int)returnVal;
        }
        /// <summary>
        /// Uses the line-style constant; the Fill variant below uses the fill-style constant.
        /// </summary>
        public int GetAutoPlotIntervalLineX(Data3DDouble data)
        {
            return GetAutoPlotIntervalX(data, this.AutoPlotIntervalConstLine);
        }
        public int GetAutoPlotIntervalFillX(Data3DDouble data)
        {
            return GetAutoPlotIntervalX(data, this.AutoPlotIntervalConstFill);
        }
        /// <summary>
        /// Y-direction counterpart of GetAutoPlotIntervalX, measured along the projected Y edge
        /// with DataNumY.
        /// </summary>
        public int GetAutoPlotIntervalY(Data3DDouble data, double intervalConst)
        {
            MyPoint p00 = GetProjPoint(0, 0, 0);
            MyPoint p0Y = GetProjPoint(0, data.SizeY, 0);
            double length = Math.Sqrt(Math.Pow(p00.X - p0Y.X, 2) + Math.Pow(p00.Y - p0Y.Y, 2));
            double returnVal = 1.0 * data.DataNumY / length * intervalConst;

            // 範囲補正
            if (CMyMath.IsValidDouble(returnVal) == false)
            {
                returnVal = 1;
            }
            if (returnVal < 1)
            {
                returnVal = 1;
            }

            return (int)returnVal;
        }
        public int GetAutoPlotIntervalLineY(Data3DDouble data)
        {
            return GetAutoPlotIntervalY(data, this.AutoPlotIntervalConstLine);
        }
        public int GetAutoPlotIntervalFillY(Data3DDouble data)
        {
            return GetAutoPlotIntervalY(data, this.AutoPlotIntervalConstFill);
        }
        #endregion
        #region "ver11.1.9-S 熱流東図 追加分"
        //'法線ベクトルを求める
        public void CalcNormalVector()
        {
            // Normals scale with MagZAxis, so they must be recomputed after it changes;
            // DrawProfilePlot calls this after building a new normal set from the thinned grid.
            this.normalVector.CalcNormalVector(this.Setting.MagZAxis);
        }
        #endregion
    }
}

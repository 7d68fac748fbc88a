/*
 * Lays out and draws a line plot of one row or one column of a Data3DDouble grid, with a Z scale
 * bar on the left, an X scale bar below, a dashed Z=0 line, and numbered ROI boundary lines with
 * tags. It also maps mouse positions back to layout regions, ROI tags and sample indices.
 * SetValuables turns the Setting margins, font and sizes plus a profile size into the rectangles
 * that every drawing and hit-test method reads, and it marks the cached plot stale. PaintProfile
 * renders the plot line once into an off-screen bitmap, which later draws copy until a layout
 * change or a repaint request rebuilds it. DrawAll is the full redraw; ChangeDrawSize and the unit
 * setters rerun the layout first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuariVex.MyGraphics;
using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyGraphics
{
    /// <summary>
    /// Holds the layout rectangles and the cached plot bitmap for one profile view; label sizes are
    /// measured with the same formatting that the drawing methods use, so layout and drawing must
    /// stay in step.
    /// </summary>
    public class Profile2D
    {
        /// <summary>
        /// Colors, fonts, margins, z range, units and flags shared by layout and drawing;
        /// DrawProfileErrorCheck may swap its zMax and zMin in place.
        /// </summary>
        public Profile2DSetting Setting = new Profile2DSetting();
        public Rectangle RectangleOfProfile
        {
            get { return RectProfile; }
        }
        /// <summary>
        /// Used as the ProfileEdge hit region, so it contains the plot itself; for example a
        /// 400x200 plot with margins 5 and 3 gives a 410x206 band starting 5 pixels left of and 3
        /// pixels above the plot.
        /// </summary>
        public Rectangle RectangleOfProfileWithEdge
        {
            get
            {
                return new Rectangle(
                    RectProfile.X - (int)Setting.MarginWScaleZBarToPlot,
                    RectProfile.Y - (int)Setting.MarginHScaleZBarToScaleZString,
                    RectProfile.Width + (int)(2 * Setting.MarginWScaleZBarToPlot),
                    RectProfile.Height + (int)(2 * Setting.MarginHScaleZBarToScaleZString));
            }
        }

        /// <summary>
        /// Plot area in drawing coordinates; its size is the profile size given to SetValuables,
        /// and its location follows from the left and top margins, the Z bar width and the font
        /// height.
        /// </summary>
        private Rectangle RectProfile;
        private Rectangle RectScaleZBar;
        private Rectangle RectScaleZStringMax;
        private Rectangle RectScaleZStringMin;
        private Rectangle RectScaleXBar;
        private Rectangle RectScaleXStringMin;
        private Rectangle RectScaleXStringMax;
        /// <summary>
        /// Cached rendering of the plot line, one pixel larger than RectProfile in each direction;
        /// PaintProfile replaces it on every rebuild.
        /// </summary>
        private Bitmap profileImg = new Bitmap(1, 1);
        /// <summary>
        /// True once profileImg matches the current layout; SetValuables resets it, and
        /// ChangeDrawSize does nothing until it is set.
        /// </summary>
        private bool isProfileImagePainted;

        public Profile2D() { }
        /// <summary>
        /// Stores the font, z range and scale bar sizes in Setting before computing the layout,
        /// because SetValuables reads all of them.
        /// </summary>
        public Profile2D(Graphics grfx, Size profileSize, Font f, double zMax, double zMin, uint scaleWidthX, uint scaleWidthZ, Data3DDouble data)
        {
            Setting.FontScaleText = f;
            Setting.zMax = zMax;
            Setting.zMin = zMin;
            Setting.SizeScaleXBarHeight = scaleWidthX;
            Setting.SizeScaleZBarWidth = scaleWidthZ;
            SetValuables(grfx, data, profileSize);
        }

        /// <summary>
        /// Copies settings, layout rectangles and the paint flag; the bitmap is cloned so each
        /// instance holds its own image object.
        /// </summary>
        public void CopyTo(Profile2D copy)
        {
            Setting.CopyTo(copy.Setting);
            copy.RectProfile = this.RectProfile;
            copy.RectScaleZBar = this.RectScaleZBar;
            copy.RectScaleZStringMax = this.RectScaleZStringMax;
            copy.RectScaleZStringMin = this.RectScaleZStringMin;
            copy.RectScaleXBar = this.RectScaleXBar;
            copy.RectScaleXStringMin = this.RectScaleXStringMin;
            copy.RectScaleXStringMax = this.RectScaleXStringMax;
            copy.profileImg = (Bitmap)this.profileImg.Clone();
            copy.isProfileImagePainted = this.isProfileImagePainted;
        }

        /// <summary>
        /// Computes the rectangles from top to bottom: the Z max label at the top margin, then the
        /// Z bar and the plot side by side, the Z min label under the bar, the X bar under that
        /// label, and the X labels centered on the bar ends. Each label width is the measured
        /// formatted value plus 2 pixels, plus the unit width where a unit is drawn. The total
        /// drawing size is then taken from the X max label and the right and bottom margins.
        /// </summary>
        protected virtual void SetValuables(Graphics grfx, Data3DDouble data, Size profileSize)
        {
            // Profile
            RectProfile.X = (int)(Setting.MarginLeft + Setting.SizeScaleZBarWidth + Setting.MarginWScaleZBarToPlot);
            // The plot starts below the row that holds the Z max label, so that label sits above
            // the top of the Z bar.
            RectProfile.Y = (int)(Setting.MarginTop + Setting.FontScaleText.Height + Setting.MarginHScaleZBarToScaleZString);
            RectProfile.Width = profileSize.Width;
            RectProfile.Height = profileSize.Height;

            // ScaleZBar
            RectScaleZBar.X = (int)Setting.MarginLeft;
            RectScaleZBar.Y = (int)(Setting.MarginTop + Setting.FontScaleText.Height + Setting.MarginHScaleZBarToScaleZString);
            RectScaleZBar.Width = (int)Setting.SizeScaleZBarWidth;
            RectScaleZBar.Height = profileSize.Height;

            // ScaleZStringMax
            RectScaleZStringMax.X = (int)Setting.MarginLeft;
            RectScaleZStringMax.Y = (int)Setting.MarginTop;
            // The label is zMax converted to the Z unit and rounded by CMyMath.Csfig to the Z
            // significant figures, formatted the same way as in DrawZScale so the measured width
            // matches the drawn text.
            double sigNumZ = CMyMath.Csfig(Setting.unitZ.ConvertFromNone(Setting.zMax), Setting.SignificantFigureZScale);
            string tempString = string.Format("{0}", sigNumZ);
            RectScaleZStringMax.Width = (int)(grfx.MeasureString(tempString, Setting.FontScaleText).Width) + 2;
            RectScaleZStringMax.Width += CalcWidthOfUnit(grfx, Setting.unitZ, RectScaleZStringMax.Location);
            RectScaleZStringMax.Height = Setting.FontScaleText.Height;

            // ScaleZStringMin
            RectScaleZStringMin.X = (int)Setting.MarginLeft;
            // Places the Z min label below the bar, with the same gap as between the Z max label
            // and the bar.
            RectScaleZStringMin.Y = (int)(RectScaleZBar.Bottom + Setting.MarginHScaleZBarToScaleZString);
            sigNumZ = CMyMath.Csfig(Setting.unitZ.ConvertFromNone(Setting.zMin), Setting.SignificantFigureZScale);
            tempString = string.Format("{0}", sigNumZ);
            RectScaleZStringMin.Width = (int)(grfx.MeasureString(tempString, Setting.FontScaleText).Width) + 2;
            RectScaleZStringMin.Width += CalcWidthOfUnit(grfx, Setting.unitZ, RectScaleZStringMin.Location);
            RectScaleZStringMin.Height = Setting.FontScaleText.Height;


            // ScaleXBar
            RectScaleXBar.X = RectProfile.X;
            // The X bar goes under the Z min label rather than directly under the plot, so the two
            // label rows do not overlap.
            RectScaleXBar.Y = (int)(RectScaleZStringMin.Bottom + Setting.MarginHScaleXToScaleZ);
            RectScaleXBar.Width = RectProfile.Width;
            RectScaleXBar.Height = (int)Setting.SizeScaleXBarHeight;

            // ScaleXStringMin
            sigNumZ = CMyMath.Csfig(Setting.unitZ.ConvertFromNone(0), Setting.SignificantFigureZScale);
            tempString = string.Format("{0}", sigNumZ);
            RectScaleXStringMin.Width = (int)(grfx.MeasureString(tempString, Setting.FontScaleText).Width) + 2;
            // Centers the label on the left end of the bar, so it can reach left of the plot; for
            // example a 20-pixel label at bar X 60 starts at 50.
            RectScaleXStringMin.X = RectScaleXBar.X - RectScaleXStringMin.Width / 2;
            RectScaleXStringMin.Y = (int)(RectScaleXBar.Bottom + Setting.MarginHScaleXBarToScaleXString);
            RectScaleXStringMin.Height = Setting.FontScaleText.Height;

            // ScaleXStringMax
            double max = (data.SizeX == 0 ? data.SizeY : data.SizeX);
            sigNumZ = CMyMath.Csfig(Setting.unitX.ConvertFromNone(max), Setting.SignificantFigureXScale);
            tempString = string.Format("{0}", sigNumZ);
            RectScaleXStringMax.Width = (int)(grfx.MeasureString(tempString, Setting.FontScaleText).Width) + 2;
            // The unit is measured at the origin because the label position depends on the width
            // and is only known afterwards.
            RectScaleXStringMax.Width += CalcWidthOfUnit(grfx, Setting.unitX, new Point(0, 0));
            // Centers the label on the right end of the bar; its right edge then sets the overall
            // drawing width below.
            RectScaleXStringMax.X = RectScaleXBar.Right - RectScaleXStringMax.Width / 2;
            RectScaleXStringMax.Y = (int)(RectScaleXBar.Bottom + Setting.MarginHScaleXBarToScaleXString);
            RectScaleXStringMax.Height = Setting.FontScaleText.Height;

            // RectWholeDraw
            Setting.RectWholeDraw.Width = (int)(RectScaleXStringMax.Right + Setting.MarginRight);
            Setting.RectWholeDraw.Height = (int)(RectScaleXStringMax.Bottom + Setting.MarginBottom);

            // Makes the next draw rebuild the plot bitmap for the new layout.
            isProfileImagePainted = false;
        }
        /// <summary>
        /// Returns the pixel width of the unit text as DrawScaleUnit draws it. For the u prefix
        /// this is the Symbol-font "m" glyph, followed by UnitString measured from where that glyph
        /// ends; for any other prefix it is FullUnitString. Each part is truncated to whole pixels
        /// and measured with GenericTypographic formatting.
        /// </summary>
        private int CalcWidthOfUnit(Graphics grfx, Unit unit, Point point)
        {
            int width = 0;
            StringFormat strFmt = StringFormat.GenericTypographic;
            if (unit.Prefix == UnitPrefix.u)
            {
                width += (int)(grfx.MeasureString("m", new Font("Symbol", Setting.FontScaleText.SizeInPoints), point, strFmt)).Width;
                width += (int)(grfx.MeasureString(unit.UnitString, Setting.FontScaleText, new PointF(point.X + width, point.Y), strFmt)).Width;
            }
            else
            {
                width += (int)(grfx.MeasureString(unit.FullUnitString, Setting.FontScaleText, point, strFmt)).Width;
            }
            return width;
        }

        /// <summary>
        /// A new unit changes the label widths, so the layout is recomputed at the current plot
        /// size, which also marks the cached plot stale.
        /// </summary>
        public void SetXYUnit(Unit unit, Graphics grfx, Data3DDouble data)
        {
            Setting.unitX = unit;
            SetValuables(grfx, data, RectProfile.Size);
        }
        public void SetZUnit(Unit unit, Graphics grfx, Data3DDouble data)
        {
            Setting.unitZ = unit;
            SetValuables(grfx, data, RectProfile.Size);
        }

        /// <summary>プロファイルを描画する</summary>
        /// <param name="grfx"> 描画対象グラフィックス </param>
        /// <param name="data"> 描画対象データ </param>
        /// <param name="rois"> ROI </param>
        /// <param name="repaint"> プロファイルを再描画するか否か </param>
        public void DrawAll(Graphics grfx, Data3DDouble data, ROIsInt2D rois, bool repaint)
        {
            // Returns before clearing when the check fails, so the existing contents of grfx stay
            // as they were.
            if (!DrawProfileErrorCheck(data)) { return; }
            // The clear comes first, and the plot bitmap is drawn before the Z=0 line and the ROI
            // marks so that those stay on top.
            grfx.Clear(Setting.ColorBackGround);
            DrawProfile(grfx, data, repaint);
            DrawScales(grfx, data);
            DrawZZero(grfx, data);
            DrawROIs(grfx, data, rois);
        }
        /// <summary>
        /// Pixels per sample along the plot width. When exactly one of DataNumX and DataNumY is 1,
        /// their product is the sample count; the first sample maps to the left edge and the last
        /// to the right edge. For example, a width of 400 with 101 samples gives 4.0. DrawAll rules
        /// out a single sample, which would make the divisor zero, before getting here.
        /// </summary>
        private double CalcDPitchX(Data3DDouble data)
        {
            int allDataNum = data.DataNumX * data.DataNumY;
            return (double)RectProfile.Width / (allDataNum - 1);
        }
        /// <summary>
        /// Pixels per Z unit, with zMax mapped to the top row and zMin to the bottom; for example a
        /// height of 200 with zMax 10 and zMin -10 gives 10.
        /// </summary>
        private double CalcDPitchZ()
        {
            return (double)RectProfile.Height / (Setting.zMax - Setting.zMin);
        }
        /// <summary>
        /// Rebuilds the bitmap only when it is stale or the caller asks for it, then copies it
        /// unscaled at the plot origin.
        /// </summary>
        private void DrawProfile(Graphics grfx, Data3DDouble data, bool repaint)
        {
            if (!isProfileImagePainted | repaint)
            {
                PaintProfile(data);
            }
            grfx.DrawImageUnscaled(profileImg, RectProfile.X, RectProfile.Y);
        }

        /// <summary>
        /// Redraws the plot bitmap, the Z=0 line and the ROI marks over the existing contents,
        /// without clearing or drawing scales; unlike DrawAll it does not run
        /// DrawProfileErrorCheck.
        /// </summary>
        public void DrawProfileArea(Graphics grfx, Data3DDouble data, ROIsInt2D rois, bool repaint)
        {
            if (!isProfileImagePainted | repaint)
            {
                PaintProfile(data);
            }
            grfx.DrawImageUnscaled(profileImg, RectProfile.X, RectProfile.Y);
            DrawZZero(grfx, data);
            DrawROIs(grfx, data, rois);
        }

        /// <summary>
        /// Outlines every layout rectangle in black, which shows where SetValuables placed each
        /// region.
        /// </summary>
        private void ShowDrawRectangle(Graphics grfx)
        {
            grfx.DrawRectangle(new Pen(Color.Black), RectProfile);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleZBar);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleZStringMax);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleZStringMin);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleXBar);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleXStringMin);
            grfx.DrawRectangle(new Pen(Color.Black), RectScaleXStringMax);
        }

        /// <summary>
        /// Returns whether drawing can go ahead: the total drawing area must be positive, zMax and
        /// zMin must differ, and exactly one of DataNumX and DataNumY must equal 1, so the data is
        /// a single row or a single column but not both.
        /// </summary>
        private bool DrawProfileErrorCheck(Data3DDouble data)
        {
            if (Setting.RectWholeDraw.Width <= 0 || Setting.RectWholeDraw.Height <= 0) { return false; }
            if (Setting.zMax == Setting.zMin) { return false; }
            // A reversed range is swapped in Setting itself rather than rejected, so later calls
            // see zMax above zMin.
            if (Setting.zMax < Setting.zMin)
            {
                double temp = Setting.zMax;
                Setting.zMax = Setting.zMin;
                Setting.zMin = temp;
            }
            if (data.DataNumX != 1 && data.DataNumY != 1) { return false; }
            if (data.DataNumX == 1 && data.DataNumY == 1) { return false; }
            return true;
        }

        /// <summary>
        /// Renders the line by walking the samples in order and joining consecutive valid ones;
        /// each invalid sample draws the segment built so far and starts a new one, so gaps appear
        /// where the data is invalid.
        /// </summary>
        private void PaintProfile(Data3DDouble data)
        {
            // One pixel larger than the plot, so lines on its last column and row stay inside the
            // bitmap.
            profileImg = new Bitmap(RectProfile.Width + 1, RectProfile.Height + 1);
            Graphics grfx = Graphics.FromImage(profileImg);
            PaintProfileBackGround(grfx);
            Pen profilePen = new Pen(Setting.ColorProfile, Setting.LineWidthProfile);
            int allDataNum = data.DataNumX * data.DataNumY;
            double dPixelXeachData = CalcDPitchX(data);
            double dPixelZeachData = CalcDPitchZ();
            // Together with the negative pitch below, a value z lands pitchZ * (zMax - z) pixels
            // from the top; for example pitch 10, zMax 10 and z 5 give row 50, and z equal to zMin
            // gives the bottom row.
            double zMaxOffsetY = dPixelZeachData * Setting.zMax;

            // Calculate Positions of the Profile
            MyGraphicsPath path = new MyGraphicsPath();
            // bReset means the next valid point starts a new segment, so no line crosses a gap; a
            // lone valid point between two invalid ones therefore adds nothing.
            bool bReset = true;
            MyPoint pointBefore = new MyPoint(int.MinValue, int.MinValue);
            MyPoint pointCurrent;
            // The loop has no condition of its own; it ends at the last-sample check below.
            for (int i = 0, j = 0; ;)
            {
                // Because one of i and j stays 0, this is the position along the line; for example
                // with DataNumX 1 and j 7 it gives 1 * 8 - 1 = 7.
                int allDataNo = (i + 1) * (j + 1) - 1;
                if (!data.ZValidOutput(i, j))
                {
                    // データが有効でない場合は、描画する
                    MyGDIPlus.DrawPath(grfx, profilePen, path);
                    bReset = true;
                    path.Reset();
                }
                else
                {
                    pointCurrent = new MyPoint((int)(dPixelXeachData * allDataNo), (int)(-dPixelZeachData * data[i, j] + zMaxOffsetY));
                    if (!bReset)
                    {
                        path.AddLine(pointBefore, pointCurrent);
                    }
                    bReset = false;
                    pointBefore = pointCurrent;
                }

                // After the last sample the open segment is drawn before leaving, since no invalid
                // sample follows to flush it.
                if (allDataNo >= allDataNum - 1)
                {
                    MyGDIPlus.DrawPath(grfx, profilePen, path);
                    break;
                }

                // Steps along whichever axis holds more than one sample.
                if (data.DataNumX == 1)
                {
                    j++;
                }
                else
                {
                    i++;
                }
            }

            // Only the Graphics over the bitmap is disposed; the bitmap stays as the cache.
            grfx.Dispose();
            isProfileImagePainted = true;
        }

        private void PaintProfileBackGround(Graphics grfx)
        {
            // The bitmap size minus one equals the plot width and height, so the edge lines fall
            // on the last pixel row and column.
            Rectangle profileRange = new Rectangle(new Point(0, 0), new Size(profileImg.Size.Width - 1, profileImg.Size.Height - 1));
            Brush profileBackBrush = new SolidBrush(Setting.ColorProfileBackGround);
            MyGDIPlus.FillRectangle(grfx, profileBackBrush, profileRange);
            Pen rangePen = new Pen(Setting.ColorProfileEdge, Setting.LineWidthScale);
            MyGDIPlus.DrawRectangle(grfx, rangePen, profileRange);
        }

        // 目盛を描画
        private void DrawScales(Graphics grfx, Data3DDouble data)
        {
            // One pen and one brush in the scale color serve both axes, and each axis is drawn
            // only when its Setting flag is on.
            Pen scalePen = new Pen(Setting.ColorScale, Setting.LineWidthScale);
            Brush scaleBrush = new SolidBrush(Setting.ColorScale);
            // XScales
            if (Setting.DoDrawScaleX) { DrawXScale(grfx, data, scalePen, scaleBrush); }
            // ZScales
            if (Setting.DoDrawScaleZ) { DrawZScale(grfx, scalePen, scaleBrush); }
        }

        // X目盛を描画
        private void DrawXScale(Graphics grfx, Data3DDouble data, Pen pen, Brush brush)
        {
            // X目盛の線を描画
            MyGDIPlus.DrawLine(grfx, pen,
                RectScaleXBar.X, RectScaleXBar.Bottom,
                RectScaleXBar.Right, RectScaleXBar.Bottom);
            // Draws ScaleNumDivisionX + 1 evenly spaced ticks from the left end to the right end
            // of the bar inclusive; for example a width of 400 with 4 divisions puts ticks at
            // offsets 0, 100, 200, 300 and 400.
            for (int i = 1; i <= Setting.ScaleNumDivisionX + 1; i++)
            {
                int x = (int)(RectScaleXBar.X +
                    (double)((i - 1) * RectScaleXBar.Width) / Setting.ScaleNumDivisionX);
                MyGDIPlus.DrawLine(grfx, pen,
                    x, RectScaleXBar.Top,
                    x, RectScaleXBar.Bottom);
            }

            // X目盛の数値を描画
            if (Setting.DoDrawScaleValueX)
            {
                // min, maxの値を描画
                double sigNumX = CMyMath.Csfig(Setting.unitX.ConvertFromNone(0), Setting.SignificantFigureXScale);
                // The min label is always the value 0 in the X unit, and it is drawn without a
                // unit.
                string tempString = string.Format("{0}", sigNumX);
                MyGDIPlus.DrawString(grfx, tempString, Setting.FontScaleText, brush, RectScaleXStringMin);

                // The max label is SizeX when the data is a single row (DataNumY 1) and SizeY
                // otherwise.
                double max = (data.DataNumY == 1 ? data.SizeX : data.SizeY);
                sigNumX = CMyMath.Csfig(Setting.unitX.ConvertFromNone(max), Setting.SignificantFigureXScale);
                tempString = string.Format("{0}", sigNumX);
                MyGDIPlus.DrawString(grfx, tempString, Setting.FontScaleText, brush, RectScaleXStringMax.Location);

                // 単位は改めて描画
                int widthText = (int)grfx.MeasureString(tempString, Setting.FontScaleText).Width;
                DrawScaleUnit(grfx, brush, Setting.unitX,
                    new Point(RectScaleXStringMax.Location.X + widthText, RectScaleXStringMax.Location.Y));
            }
        }

        // Z目盛を描画
        private void DrawZScale(Graphics grfx, Pen pen, Brush brush)
        {
            // Z目盛の線を描画
            MyGDIPlus.DrawLine(grfx, pen,
                RectScaleZBar.X, RectScaleZBar.Y,
                RectScaleZBar.X, RectScaleZBar.Bottom);
            // Uses the same tick spacing as the X scale, running top to bottom along the Z bar
            // with each tick across the full bar width.
            for (int i = 1; i <= Setting.ScaleNumDivisionZ + 1; i++)
            {
                int y = (int)(RectScaleZBar.Y +
                    (double)((i - 1) * RectScaleZBar.Height) / Setting.ScaleNumDivisionZ);
                MyGDIPlus.DrawLine(grfx, pen,
                    RectScaleZBar.X, y,
                    RectScaleZBar.Right, y);
            }

            // Z目盛の数値を描画
            if (Setting.DoDrawScaleValueZ)
            {
                // min, maxの値を描画
                double sigNumZ = CMyMath.Csfig(Setting.unitZ.ConvertFromNone(Setting.zMin), Setting.SignificantFigureZScale);
                // The min label sits under the bar and the max label above it, and each is
                // followed by its unit at the measured end of the number.
                string tempString = string.Format("{0}", sigNumZ);
                MyGDIPlus.DrawString(grfx, tempString, Setting.FontScaleText, brush, RectScaleZStringMin);
                // 単位は改めて描画
                int widthText = (int)grfx.MeasureString(tempString, Setting.FontScaleText).Width;
                DrawScaleUnit(grfx, brush, Setting.unitZ,
                    new Point(RectScaleZStringMin.Location.X + widthText, RectScaleZStringMin.Location.Y));

                // min, maxの値を描画
                sigNumZ = CMyMath.Csfig(Setting.unitZ.ConvertFromNone(Setting.zMax), Setting.SignificantFigureZScale);
                tempString = string.Format("{0}", sigNumZ);
                MyGDIPlus.DrawString(grfx, tempString, Setting.FontScaleText, brush, RectScaleZStringMax);
                // 単位は改めて描画
                widthText = (int)grfx.MeasureString(tempString, Setting.FontScaleText).Width;
                DrawScaleUnit(grfx, brush, Setting.unitZ,
                    new Point(RectScaleZStringMax.Location.X + widthText, RectScaleZStringMax.Location.Y));
            }
        }

        /// <summary>
        /// Draws the unit the same way CalcWidthOfUnit measures it: for the u prefix, "m" in the
        /// Symbol font at the scale font's size and style, then UnitString shifted by that glyph's
        /// measured width.
        /// </summary>
        private void DrawScaleUnit(Graphics grfx, Brush brush, Unit unit, Point point)
        {
            StringFormat strFmt = StringFormat.GenericTypographic;
            if (unit.Prefix == UnitPrefix.u)
            {
                int widthTextPrefix = (int)grfx.MeasureString("m", new Font("Symbol", Setting.FontScaleText.SizeInPoints), point, strFmt).Width;
                MyGDIPlus.DrawString(grfx, "m", new Font("Symbol", Setting.FontScaleText.SizeInPoints, Setting.FontScaleText.Style), brush, point, strFmt);
                MyGDIPlus.DrawString(grfx, unit.UnitString, Setting.FontScaleText, brush, new Point(point.X + widthTextPrefix, point.Y), strFmt);
            }
            else
            {
                MyGDIPlus.DrawString(grfx, unit.FullUnitString, Setting.FontScaleText, brush, point, strFmt);
            }
        }

        // Z=0の線を描画
        private void DrawZZero(Graphics grfx, Data3DDouble data)
        {
            if (!Setting.DoDrawZZero)
            {
                return;
            }

            // By the mapping in PaintProfile, z = 0 lands pitchZ * zMax pixels from the top; for
            // example a height of 200 with zMax 10 and zMin -10 gives row 100.
            double dPixelZeachData = CalcDPitchZ();
            int posY = (int)(dPixelZeachData * Setting.zMax);
            // Skipped when 0 lies outside the z range: zMax below 0 gives a negative row, and zMin
            // above 0 gives a row past the bottom.
            if (posY < 0 || posY >= RectProfile.Height)
            {
                return;
            }

            // The hatch-brush pen paints the line in the hatch pattern with the background color
            // between marks, so it shows as a broken line over the plot.
            Pen penForDashLine = new Pen(
                new HatchBrush(Setting.HatchStyleZZero, Setting.ColorZZero, Setting.ColorProfileBackGround),
                Setting.LineWidthZZero);
            MyGDIPlus.DrawLine(grfx, penForDashLine,
                RectProfile.Left, RectProfile.Top + posY,
                RectProfile.Right, RectProfile.Top + posY);
        }

        private void DrawROIs(Graphics grfx, Data3DDouble data, ROIsInt2D rois)
        {
            // An empty list draws nothing.
            if (rois.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < rois.Count; ++i)
            {
                // Tags are numbered from 1, while list indices start at 0.
                DrawROI(grfx, data, rois[i], i + 1);
            }
        }

        private void DrawROI(Graphics grfx, Data3DDouble data, ROIInt2D roi, int roiNo)
        {
            // ROI両端の線を描画
            DrawROILine(grfx, data, roi.X0);
            DrawROILine(grfx, data, roi.X1);

            // ROIの線の端にRoi番号を描画
            DrawROIText(grfx, data, roi, roiNo);
        }

        /// <summary>
        /// Converts a sample index to a plot x coordinate with the same pixel pitch as the profile
        /// line and draws a full-height vertical line there, so ROI boundaries line up with the
        /// plotted samples.
        /// </summary>
        public void DrawROILine(Graphics grfx, Data3DDouble data, int x)
        {
            double dPitchX = CalcDPitchX(data);

            Pen penForRoi = new Pen(Setting.ColorROILineAndText, Setting.LineWidthROI);
            MyGDIPlus.DrawLine(grfx, penForRoi,
                (int)(dPitchX * x) + RectProfile.Left, RectProfile.Top,
                (int)(dPitchX * x) + RectProfile.Left, RectProfile.Bottom);
        }

        /// <summary>
        /// Puts a filled tag with the ROI number at the top of the plot, centered on each boundary
        /// line, using the same rectangle that GetSelectedROINo tests, so clicks land on what is
        /// drawn.
        /// </summary>
        private void DrawROIText(Graphics grfx, Data3DDouble data, ROIInt2D roi, int roiNo)
        {
            // 色を準備
            Pen penForRoi = new Pen(Setting.ColorROILineAndText, Setting.LineWidthROI);    // 線色
            Brush brushForTag = new SolidBrush(Setting.ColorROITag);                            // Tag[x]の四角の色
            Brush brushForString = new SolidBrush(Setting.ColorROILineAndText);             // Tag[x]の文字の色

            // X座標の間引き率を計算
            double dPitchX = CalcDPitchX(data);

            // TagとROI番号の文字列
            string roiNoStr = DrawROIMakeNoString(roiNo);
            Rectangle rectTextRoi;

            // ROI X0のTag描画
            rectTextRoi = DrawROINoDetermineRegion(grfx, (int)(dPitchX * roi.X0) + RectProfile.Left, roiNoStr);
            MyGDIPlus.FillRectangle(grfx, brushForTag, rectTextRoi);
            MyGDIPlus.DrawString(grfx, roiNoStr, Setting.FontROI, brushForString, rectTextRoi);

            // ROI X1のTag描画
            rectTextRoi = DrawROINoDetermineRegion(grfx, (int)(dPitchX * roi.X1) + RectProfile.Left, roiNoStr);
            MyGDIPlus.FillRectangle(grfx, brushForTag, rectTextRoi);
            MyGDIPlus.DrawString(grfx, roiNoStr, Setting.FontROI, brushForString, rectTextRoi);
        }

        private string DrawROIMakeNoString(int roiNo)
        {
            return string.Format("{0}", roiNo);
        }

        /// <summary>
        /// The tag is the measured text size plus one pixel in each direction; for example text
        /// 12.4 by 15.2 at xCenter 100 gives a rectangle at x 93 that is 13 wide and 16 tall.
        /// </summary>
        private Rectangle DrawROINoDetermineRegion(Graphics grfx, int xCenter, string str)
        {
            SizeF rectSize = MyGDIPlus.MeasureString(grfx, str, Setting.FontROI);    // 文字列の大きさ
            Point rectPos = new Point(
                (int)(xCenter - rectSize.Width / 2f),    // X軸中心から文字列の半幅を引いた座標がX座標
                RectProfile.Top                 // Y軸はプロファイルの上端
                );
            return new Rectangle(rectPos, new Size((int)(rectSize.Width) + 1, (int)(rectSize.Height) + 1));
        }

        // Drawサイズを取得し、見やすいところにポジションを配置し直し、Profileを再描画する
        public void ChangeDrawSize(Graphics grfx, Data3DDouble data, ROIsInt2D rois, int DrawSizeX, int DrawSizeY)
        {
            // Resizing waits until the plot has been painted at least once.
            if (!isProfileImagePainted)
            {
                return;
            }

            // The plot takes up the whole change in drawing size, while labels and margins keep
            // theirs; for example a 500x300 drawing with a 400x200 plot resized to 600x350 gives a
            // 500x250 plot.
            Size sizeProfile = new Size(
                RectProfile.Width + DrawSizeX - Setting.RectWholeDraw.Width,
                RectProfile.Height + DrawSizeY - Setting.RectWholeDraw.Height);
            // A size that would leave no plot is ignored, and the old layout stays.
            if (sizeProfile.Width <= 0 || sizeProfile.Height <= 0)
            {
                return;
            }
            // Relayout and then a full redraw with a forced repaint, since the bitmap size has
            // changed.
            SetValuables(grfx, data, sizeProfile);

            DrawAll(grfx, data, rois, true);
        }

        /// <summary>
        /// Maps a mouse x to a sample index by dividing the offset from the plot's left edge by the
        /// pixel pitch and converting with CMyMath.Fint. The result is clamped to 0 through the
        /// sample count minus 1, so points left or right of the plot give the first or last sample.
        /// </summary>
        public int GetCurrentPositionDataX(Point mousePoint, Data3DDouble data)
        {
            int dataNumAll = data.DataNumX * data.DataNumY;
            double dPitchX = CalcDPitchX(data);
            int dataNoCurrent = CMyMath.Fint((mousePoint.X - RectProfile.Left + 1) / dPitchX);
            dataNoCurrent = (dataNoCurrent >= 0) ? dataNoCurrent : 0;
            dataNoCurrent = (dataNoCurrent < dataNumAll) ? dataNoCurrent : dataNumAll - 1;
            return dataNoCurrent;
        }

        public int GetSelectedROINo(Graphics grfx, Point mousePoint, Data3DDouble data, ROIsInt2D rois)
        {
            // Returns -1 when there are no ROIs or no tag contains the point. Otherwise it returns
            // the 0-based index of the first ROI in list order whose X0 or X1 tag contains the
            // point, so with overlapping tags the earlier ROI wins.
            if (rois.Count <= 0) { return -1; }
            double dPitchX = CalcDPitchX(data);
            for (int i = 0; i < rois.Count; ++i)
            {
                // Built from i + 1 like the drawn tag, so the measured size matches what is on
                // screen.
                string tempString = DrawROIMakeNoString(i + 1);

                int x0 = (int)(dPitchX * rois[i].X0) + RectProfile.Left;
                Rectangle rectRoiTagX0 = DrawROINoDetermineRegion(grfx, x0, tempString);
                if (rectRoiTagX0.Contains(mousePoint))
                {
                    return i;
                }

                int x1 = (int)(dPitchX * rois[i].X1) + RectProfile.Left;
                Rectangle rectRoiTagX1 = DrawROINoDetermineRegion(grfx, x1, tempString);
                if (rectRoiTagX1.Contains(mousePoint))
                {
                    return i;
                }
            }
            return -1;
        }

        public MousePointRegion GetCurrentPosition(Graphics grfx, Point mousePoint, Data3DDouble data, ROIsInt2D rois)
        {
            // Checks run in priority order and the first match wins: ROI tags come before the plot
            // because tags sit over its top edge, and the plot comes before the edge band because
            // the band contains the plot.
            if (GetSelectedROINo(grfx, mousePoint, data, rois) != -1) { return MousePointRegion.ROITag; }
            if (RectProfile.Contains(mousePoint)) { return MousePointRegion.Profile; }
            if (RectangleOfProfileWithEdge.Contains(mousePoint)) { return MousePointRegion.ProfileEdge; }
            if (RectScaleZBar.Contains(mousePoint)) { return MousePointRegion.ScaleZBar; }
            if (RectScaleZStringMin.Contains(mousePoint)) { return MousePointRegion.ScaleZStringMin; }
            if (RectScaleZStringMax.Contains(mousePoint)) { return MousePointRegion.ScaleZStringMax; }
            if (RectScaleXBar.Contains(mousePoint)) { return MousePointRegion.ScaleXBar; }
            if (RectScaleXStringMin.Contains(mousePoint)) { return MousePointRegion.ScaleXStringMin; }
            if (RectScaleXStringMax.Contains(mousePoint)) { return MousePointRegion.ScaleXStringMax; }
            // Any other point within the total drawing area counts as inside but on no region.
            if (Setting.RectWholeDraw.Contains(mousePoint)) { return MousePointRegion.InsideNone; }
            return MousePointRegion.Outside;
        }
        /// <summary>
        /// Regions returned by GetCurrentPosition; Outside is -1, InsideNone is 0, and the rest
        /// count up from 1 in declaration order.
        /// </summary>
        public enum MousePointRegion
        {
            Outside = -1,
            InsideNone = 0,
            Profile,
            ProfileEdge,
            ScaleZBar,
            ScaleZStringMin,
            ScaleZStringMax,
            ScaleXBar,
            ScaleXStringMin,
            ScaleXStringMax,
            ROITag,
        }
    }


}

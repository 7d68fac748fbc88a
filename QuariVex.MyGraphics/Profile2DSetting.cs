/*
 * Holds every display setting for drawing a two-dimensional profile graph with System.Drawing: the
 * overall drawing rectangle, margins around the plot and its scales, colors and line widths, X and
 * Z scale options with units and division counts, the Z range, the ROI styling, and the hatched
 * z=0 line. All settings are public mutable fields with defaults, so callers change them directly
 * before drawing. CopyTo is the only method. It writes every field of one instance into another
 * existing instance and clones the two fonts rather than sharing them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyGraphics
{
    /// <summary>
    /// With the defaults, the whole drawing is a 350 by 250 rectangle at the origin with 10-unit
    /// margins on each side. The X scale has 5 divisions, the Z scale has 2, and both use 3
    /// significant figures.
    /// </summary>
    public class Profile2DSetting
    {


        /// <summary>
        /// Overwrites the caller-supplied target in place instead of returning a new object, so the
        /// target must already exist. A null target throws on the first assignment, before anything
        /// is written.
        /// </summary>
        public void CopyTo(Profile2DSetting copy)
        {
            // Rectangle is a struct, so the copy gets its own value. Later changes to one
            // instance's rectangle do not reach the other.
            copy.RectWholeDraw = this.RectWholeDraw;
            // Margins are uint, so a negative margin cannot be stored in either instance.
            copy.MarginLeft = this.MarginLeft;
            copy.MarginRight = this.MarginRight;
            copy.MarginTop = this.MarginTop;
            copy.MarginBottom = this.MarginBottom;
            copy.MarginWScaleZBarToPlot = this.MarginWScaleZBarToPlot;
            copy.MarginHScaleZBarToScaleZString = this.MarginHScaleZBarToScaleZString;
            copy.MarginHScaleXToScaleZ = this.MarginHScaleXToScaleZ;
            copy.MarginHScaleXBarToScaleXString = this.MarginHScaleXBarToScaleXString;

            // Color is a struct, so each color assignment copies the value and leaves no link
            // between the two instances.
            copy.ColorProfile = this.ColorProfile;
            copy.LineWidthProfile = this.LineWidthProfile;
            copy.ColorProfileBackGround = this.ColorProfileBackGround;
            copy.ColorProfileEdge = this.ColorProfileEdge;


            // Cloning gives the copy its own Font object, so disposing or replacing the font in
            // one instance leaves the other usable. If FontScaleText is null this call throws, and
            // the copy is left half updated: the margins and profile settings have already been
            // written.
            copy.FontScaleText = (Font)this.FontScaleText.Clone();
            copy.ColorScale = this.ColorScale;
            copy.LineWidthScale = this.LineWidthScale;

            copy.DoDrawScaleX = this.DoDrawScaleX;
            copy.DoDrawScaleValueX = this.DoDrawScaleValueX;
            // unitX and unitZ are assigned as they stand, unlike the fonts, which are cloned.
            copy.unitX = this.unitX;
            copy.ScaleNumDivisionX = this.ScaleNumDivisionX;
            copy.SizeScaleXBarHeight = this.SizeScaleXBarHeight;
            copy.SignificantFigureXScale = this.SignificantFigureXScale;

            // The Z settings are copied in a different order from their declarations. The order
            // does not matter, because every assignment is independent of the others.
            copy.ScaleNumDivisionZ = this.ScaleNumDivisionZ;
            copy.SizeScaleZBarWidth = this.SizeScaleZBarWidth;
            copy.unitZ = this.unitZ;
            copy.DoDrawScaleZ = this.DoDrawScaleZ;
            copy.DoDrawScaleValueZ = this.DoDrawScaleValueZ;
            copy.SignificantFigureZScale = this.SignificantFigureZScale;
            // zMax and zMin are copied without any check that zMin is below zMax. Both default to
            // 0 in a fresh instance.
            copy.zMax = this.zMax;
            copy.zMin = this.zMin;

            copy.ColorROILineAndText = this.ColorROILineAndText;
            copy.ColorROITag = this.ColorROITag;
            copy.LineWidthROI = this.LineWidthROI;
            // FontROI is cloned for the same reason as FontScaleText. A null FontROI throws here,
            // after every scale and ROI color field has already been overwritten.
            copy.FontROI = (Font)this.FontROI.Clone(); 

            copy.DoDrawZZero = this.DoDrawZZero;
            copy.ColorZZero = this.ColorZZero;
            copy.LineWidthZZero = this.LineWidthZZero;
            // HatchStyle is an enum, so the z=0 line pattern is copied by value together with its
            // color and width.
            copy.HatchStyleZZero = this.HatchStyleZZero;
            // ColorBackGround is declared beside the profile colors but copied last. With it,
            // every field of the class has been transferred.
            copy.ColorBackGround = this.ColorBackGround;
        }

        /// <summary>
        ///全体を描画する領域.
        /// </summary>
        public Rectangle RectWholeDraw = new Rectangle(0, 0, 350, 250);

        /// <summary>
        /// RectWholeDrawの左端からグラフが描画される左端までのマージン.
        /// </summary>
        public uint MarginLeft = 10;
        /// <summary>
        ///RectWholeDrawの右端からグラフが描画される右端までのマージン.
        /// </summary>
        public uint MarginRight = 10;
        /// <summary>
        ///RectWholeDrawの上端からグラフが描画される上端までのマージン.
        /// </summary>
        public uint MarginTop = 10;
        /// <summary>
        ///RectWholeDrawの下端からグラフが描画される下端までのマージン.
        /// </summary>
        public uint MarginBottom = 10;

        /// <summary>
        /// Z目盛のバーから描画領域までの横マージン.
        /// </summary>
        public uint MarginWScaleZBarToPlot = 10;
        /// <summary>
        /// Z目盛のバーの横の文字列までの横マージン
        /// </summary>
        public uint MarginHScaleZBarToScaleZString = 5;
        /// <summary>
        /// X目盛の縦ラインから、Z目盛の文字列までのマージン
        /// </summary>
        public uint MarginHScaleXToScaleZ = 5;
        /// <summary>
        ///X目盛の軸の線から文字までのマージン.
        /// </summary>
        public uint MarginHScaleXBarToScaleXString = 5;


        /// <summary>
        ///プロファイル部分の線の色.
        /// </summary>
        public Color ColorProfile = Color.Black;
        /// <summary>
        ///プロファイル部分の線の幅.
        /// </summary>
        public int LineWidthProfile = 1;
        /// <summary>
        /// プロファイル表示領域での背景色.
        /// </summary>
        public Color ColorProfileBackGround = Color.White;
        /// <summary>
        ///プロファイル表示領域の枠部分の色. ROI表示領域を表示する背景色としても使われる。
        /// </summary>
        public Color ColorProfileEdge = Color.White;
        /// <summary>
        /// ドローイング全体の背景色.
        /// </summary>
        public Color ColorBackGround = Color.White;

        /// <summary>
        ///スケールの表示に使われるフォント.
        /// </summary>
        public Font FontScaleText = new Font("Times new Roman", 11.0F);
        /// <summary>
        ///スケールの色(線、文字ともに).
        /// </summary>
        public Color ColorScale = Color.Black;
        /// <summary>
        ///スケール部分の線の幅.
        /// </summary>
        public int LineWidthScale = 1;

        /// <summary>
        ///x軸の目盛を表示するかどうか.
        /// </summary>
        public bool DoDrawScaleX = true;
        /// <summary>
        ///x軸の目盛を数値で表示するかどうか.
        /// </summary>
        public bool DoDrawScaleValueX = true;

        /// <summary>
        ///x軸の目盛の単位.
        /// </summary>
        public Unit unitX = new Unit(UnitPrefix.u, "m", 1d);

        /// <summary>
        ///x軸の目盛の分割数.
        /// </summary>
        public uint ScaleNumDivisionX = 5;

        /// <summary>
        ///x軸の目盛のバーの高さ.
        /// </summary>
        public uint SizeScaleXBarHeight = 10;

        /// <summary>
        ///x軸の目盛の数値の桁数.
        /// </summary>
        public int SignificantFigureXScale = 3;

        /// <summary>
        ///z軸の目盛の分割数.
        /// </summary>
        public uint ScaleNumDivisionZ = 2;
        /// <summary>
        ///z軸の目盛のバーの幅.
        /// </summary>
        public uint SizeScaleZBarWidth = 10;
        /// <summary>
        /// z軸の目盛の単位.
        /// </summary>
        public Unit unitZ = new Unit(UnitPrefix.u, "m", 1d);
 
        /// <summary>
        ///z軸の目盛を表示するかどうか.
        /// </summary>
        public bool DoDrawScaleZ = true;
        /// <summary>
        ///Z軸の目盛の数値を表示するかどうか.
        /// </summary>
        public bool DoDrawScaleValueZ = true;

        /// <summary>
        ///Z軸の目盛の数値の桁数.
        /// </summary>
        public int SignificantFigureZScale = 3;

        /// <summary>
        ///Z軸の最大値.
        /// </summary>
        public double zMax = 0;

        /// <summary>
        ///Z軸の最小値.
        /// </summary>
        public double zMin = 0;

        /// <summary>
        /// ROIの色.
        /// </summary>
        public Color ColorROILineAndText = Color.Blue;

        /// <summary>
        /// ROIでの縦軸の線の色と文字列の色.
        /// </summary>
        public Color ColorROITag = Color.White;

        /// <summary>
        /// ROIで描画される線の幅.
        /// </summary>
        public int LineWidthROI = 1;
        /// <summary>
        ///ROIで使われるフォント.
        /// </summary>
        public Font FontROI = new Font("Arial Black", 9.0F);

        // z = 0 line setting.

        /// <summary>
        ///z=0 lineが描かれるかどうか.
        /// </summary>
        public bool DoDrawZZero = true;

        /// <summary>
        ///z=0 line色.
        /// </summary>
        public Color ColorZZero = Color.Blue;

        /// <summary>
        ///z=0 line線の太さ.
        /// </summary>
        public int LineWidthZZero = 1;

        /// <summary>
        ///z=0 Lineをどんな模様で描くか.
        /// </summary>
        public HatchStyle HatchStyleZZero = HatchStyle.Percent70;
    }
}

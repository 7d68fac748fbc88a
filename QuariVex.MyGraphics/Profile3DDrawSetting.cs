using System;
using System.Collections.Generic;
using QuariVex.MyMath;
using QuariVex.Data3D;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuariVex.MyGraphics
{
    /// <summary>
    /// Marked serializable, so every field must stay of a serializable type, or serializing an
    /// instance fails at run time.
    /// </summary>
    [Serializable]
    public class Profile3DDrawSetting
    {
        #region デフォルト値
        /// <summary>
        /// 規定値。プロットを描く領域。
        /// </summary>
        public static readonly Rectangle DEFAULT_RECT_WHOLE_DRAW = new Rectangle(0, 0, 100, 100);
        /// <summary>
        /// 規定値。画像左マージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_LEFT = 10;
        /// <summary>
        /// 規定値。画像右マージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_RIGHT = 10;
        /// <summary>
        /// 規定値。画像上マージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_TOP = 10;
        /// <summary>
        /// 規定値。画像下マージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_BOTTOM = 10;
        /// <summary>
        /// 規定値。背景色。
        /// </summary>
        public static readonly Color DEFAULT_COLOR_BK = Color.White;
        /// <summary>
        /// 規定値。X, Y軸の単位。
        /// </summary>
        public static readonly Unit DEFAULT_UNIT_XY = new Unit(UnitPrefix.u, "m", 1.0);
        /// <summary>
        /// 規定値。Z軸の単位。
        /// </summary>
        public static readonly Unit DEFAULT_UNIT_Z = new Unit(UnitPrefix.u, "m", 1.0);
        /// <summary>
        /// 規定値。目盛りのフォント名。
        /// </summary>
        public static readonly string DEFAULT_FONT_TITLE_NAME = "Times new Roman";
        /// <summary>
        /// 規定値。目盛りのフォントサイズ。
        /// </summary>
        public static readonly int DEFAULT_FONT_TITLE_SIZE = 14;
        /// <summary>
        /// 規定値。目盛りのフォントの太さ。
        /// </summary>
        public static readonly FontStyle DEFAULT_FONT_STYLE = FontStyle.Regular;
        /// <summary>
        /// 規定値。目盛りに使用される色の色。
        /// </summary>
        public static readonly Color DEFAULT_SCALE_COLOR_TEXT = Color.Black;
        /// <summary>
        /// 規定値。目盛り線の色。
        /// </summary>
        public static readonly Color DEFAULT_COLOR_SCALE_LINE = Color.Black;
        /// <summary>
        /// 規定値。ZEROの平面の色。
        /// </summary>
        public static readonly Color DEFAULT_COLOR_ZERO_PLANE = Color.Blue;
        /// <summary>
        /// 規定値。目盛り線の太さ。
        /// </summary>
        public static readonly int DEFAULT_LINE_WIDTH_SCALE = 1;
        /// <summary>
        /// 規定値。Z軸の長さ。
        /// </summary>
        public static readonly double DEFAULT_Z_AXIS_LENGTH = 30E-6;
        /// <summary>
        /// 規定値。Z軸の位置。
        /// </summary>
        public static readonly Profile3DDrawZAxisPosition DEFAULT_POSITION_Z_AXIS=Profile3DDrawZAxisPosition.Left;
        /// <summary>
        /// 規定値。Z軸の幅。（XY方向の長さに対する比）
        /// </summary>
        public static readonly double DEFAULT_WIDTH_Z_AXIS_RATIO_AGAINST_XY = 20E-3;
        /// <summary>
        /// 規定値。ZEROの平面を描く線の幅。
        /// </summary>
        public static readonly int DEFAULT_LINE_WIDTH_Z_ZERO_PLANE = 1;
        /// <summary>
        /// 規定値。ZEROの平面を描く線の種類。
        /// </summary>
        public static readonly HatchStyle DEFAULT_HATCHSTYLE_Z_ZERO_PLANE = HatchStyle.Percent70;
        /// <summary>
        /// 規定値。X軸のテキスト。
        /// </summary>
        public static readonly string DEFAULT_TITLE_X = "X";
        /// <summary>
        /// 規定値。Y軸のテキスト。
        /// </summary>
        public static readonly string DEFAULT_TITLE_Y = "Y";
        /// <summary>
        /// 規定値。Z軸のテキスト。
        /// </summary>
        public static readonly string DEFAULT_TITLE_Z = "Z";
        /// <summary>
        /// 規定値。下面の描画を行う／行わない。
        /// </summary>
        public static readonly bool DEFAULT_DO_BOTTOM_DRAW = true;
        /// <summary>
        /// 規定値。Z=0の平面描画を行う／行わないのフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_ZERO_PLANE_DRAW = true;
        /// <summary>
        /// 規定値。X軸の名称の表示を行う／行わないのフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_TITLE_X_DRAW = true;
        /// <summary>
        /// 規定値。Y軸の名称の表示を行う／行わないのフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_TITLE_Y_DRAW = true;
        /// <summary>
        /// 規定値。Z軸の名称の表示を行う／行わないのフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_TITLE_Z_DRAW = true;
        /// <summary>
        /// 規定値。X軸の名称とプロット領域の間のマージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_TITLE_X_TO_PLOT = 10;
        /// <summary>
        /// 規定値。Y軸の名称とプロット領域の間のマージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_TITLE_Y_TO_PLOT = 10;
        /// <summary>
        /// 規定値。Z軸の名称とスケールZ&プロット&表示領域の間のマージン。
        /// </summary>
        public static readonly uint DEFAULT_MARGIN_SCALE_Z_TO_PLOT = 10;
        /// <summary>
        /// 規定値。「Z軸を右に置いた時」に「右のマージンとZ軸の間に許容される最小マージン」。
        /// </summary>
        public static readonly int DEFAULT_MINIMUM_MARGIN_FOR_Z_AXIS = 50;
        /// <summary>
        /// 規定値。プロットの方法の種類。
        /// </summary>
        public static readonly Profile3DDrawPlotStyle DEFAULT_PLOT_STYLE = Profile3DDrawPlotStyle.Fill;
        /// <summary>
        /// 規定値。プロットの際の陰影付けの時の塗りつぶし領域の高分解能時の分割。
        /// </summary>
        public static readonly Profile3DDrawPlotQuality DEFAULT_PLOT_FILL_QUALITY = Profile3DDrawPlotQuality.High;
        /// <summary>
        /// 規定値。グラフの色の付け方の種類。
        /// </summary>
        public static readonly Profile3DDrawPlotColor DEFAULT_KIND_OF_PLOT_COLOR = Profile3DDrawPlotColor.Glow;
        /// <summary>
        /// 規定値。プロットを単色で描く時の色。
        /// </summary>
        public static readonly Color DEFAULT_COLOR_UNI_COLOR_PLOT = Color.Black;
        /// <summary>
        /// 規定値。プロットを連続スペクトルで描く時に指定されるスペクトルのIdentifier。
        /// </summary>
        public static readonly SpectraIdentifier DEFAULT_SPECTRA_IDENTIFIER = SpectraIdentifier.Glow;
        /// <summary>
        /// 規定値。プロットの線の太さ。
        /// </summary>
        public static readonly int DEFAULT_LINE_WIDTH_PLOT = 1;
        /// <summary>
        /// 規定値。Z軸の拡大率。
        /// </summary>
        public static readonly double DEFAULT_Z_AXIS_MAG = 5.0;
        /// <summary>
        /// 規定値。プロットの線を描く方向。
        /// </summary>
        public static readonly Profile3DDrawDirection DEFAULT_LINE_DRAW_DIRECTIONS = Profile3DDrawDirection.Both;
        /// <summary>
        /// 規定値。X方向の間引きの間隔。
        /// </summary>
        public static readonly int DEFAULT_PLOT_INTERVAL_X = 1;
        /// <summary>
        /// 規定値。Y方向の間引きの間隔。
        /// </summary>
        public static readonly int DEFAULT_PLOT_INTERVAL_Y = 1;
        /// <summary>
        /// 規定値。最小値（Z）を底面に描画を行う／行わない、のフラグ。
        /// </summary>
        public static readonly bool DEFAULT_IS_BOTTOM_Z_MIN = true;
        /// <summary>
        /// 規定値。プロットの作画に先立って進捗状況の表示を行う／行わない、のフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_SHOW_PROGRESS = true;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う／行わない、のフラグ。
        /// </summary>
        public static readonly bool DEFAULT_DO_USE_SHADER = true;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、シェーダーの光源の強さ。
        /// </summary>
        public static readonly double DEFAULT_SHADER_LIGHT_POWER = 1.0;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、拡散光の事前係数。
        /// </summary>
        public static readonly double DEFAULT_SHADER_COEF_DIFFUSE = 0.7;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、鏡面光の拡散指数。
        /// </summary>
        public static readonly double DEFAULT_SHADER_SPECULAR_POWER = 20;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、鏡面光の事前係数。
        /// </summary>
        public static readonly double DEFAULT_SHADER_COEF_SPECULAR = 0.5;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、鏡面光の色。
        /// </summary>
        public static readonly Color DEFAULT_SHADER_COLOR_SPECULAR = Color.White;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、環境光の事前係数。
        /// </summary>
        public static readonly double DEFAULT_SHADER_COEF_AMBIENT = 0.7;
        /// <summary>
        /// 規定値。プロットの作画に先立ってシェーダーを行う際の、光の向く方向ベクトル。
        /// </summary>
        public static readonly MyPointD3D DEFAULT_SHADER_LIGHT_VECTOR = new MyPointD3D(0, 0, -1);
        #endregion
        #region 設定
        /// <summary>
        /// Copies this instance's settings onto an existing instance instead of creating a new one.
        /// Only the fields assigned below are transferred; any other field of copy keeps whatever
        /// value it already held. copy must not be null, and neither may copy.ShaderLightVector.
        /// </summary>
        private void CopyTo(Profile3DDrawSetting copy)
        {
            // Rectangle is a struct, so the target gets its own copy of the drawing area.
            copy.RectWholeDraw = this.RectWholeDraw;

            // Margins are uint, so a negative margin cannot be set. Left and right are copied as a
            // pair.
            copy.MarginLeft = this.MarginLeft;
            copy.MarginRight = this.MarginRight;

            // Top and bottom margins are copied as a pair.
            copy.MarginTop = this.MarginTop;
            copy.MarginBottom = this.MarginBottom;

            // Color is a struct and is copied by value, like the other colours below.
            copy.ColorBackGround = this.ColorBackGround;

            // Font is a reference type, so after this line both settings refer to the same Font
            // object. Disposing it through one of them also affects the other.
            copy.FontScale = this.FontScale;
            // The scale text and scale line colours are separate settings, so each is copied on
            // its own.
            copy.ColorScaleText = this.ColorScaleText;
            copy.ColorScaleLine = this.ColorScaleLine;
            // Scale line width, in the same int pen width units as the other line widths.
            copy.LineWidthScale = this.LineWidthScale;

            // Height given to the Z axis in the drawing. The default of 30E-6 matches a 30 µm axis
            // in the default unit.
            copy.LengthZAxis = this.LengthZAxis;

            // Strings are immutable, so sharing the same title instances between the two settings
            // has no side effects.
            copy.TitleX = this.TitleX;
            copy.TitleY = this.TitleY;
            copy.TitleZ = this.TitleZ;

            // Whether the bottom face of the plot is drawn.
            copy.DoBottomDraw = this.DoBottomDraw;

            // Each axis title has its own on/off flag, so titles can be hidden one at a time.
            copy.DoTitleXDraw = this.DoTitleXDraw;
            copy.DoTitleYDraw = this.DoTitleYDraw;
            copy.DoTitleZDraw = this.DoTitleZDraw;

            // Spacing between each axis title and the plot area. The default is 10 for each.
            copy.MarginTitleXToPlot = this.MarginTitleXToPlot;
            copy.MarginTitleYToPlot = this.MarginTitleYToPlot;
            copy.MarginTitleZToScaleZ = this.MarginTitleZToScaleZ;

            // The zero-plane flag, line width and hatch style are copied together because they
            // describe one feature.
            copy.DoZeroPlaneDraw = this.DoZeroPlaneDraw;
            copy.LineWidthZZeroPlane = this.LineWidthZZeroPlane;
            // Hatch pattern used to fill the Z=0 plane. The default is HatchStyle.Percent70.
            copy.HatchStyleZZeroPlane = this.HatchStyleZZeroPlane;

            // The plot style, and the fill quality used when the style is a fill.
            copy.PlotStyle = this.PlotStyle;
            copy.PlotFillQuality = this.PlotFillQuality;
            // How the plot is coloured. ColorUniColorPlot is only used when a single colour is
            // chosen, and ColorSpectraPlot only when a spectrum is chosen.
            copy.KindOfPlotColor = this.KindOfPlotColor;
            copy.ColorUniColorPlot = this.ColorUniColorPlot;
            this.ColorSpectraPlot.CopyTo(copy.ColorSpectraPlot);

            // Plot line width, used when the plot is drawn with lines.
            copy.LineWidthPlot = this.LineWidthPlot;
            // Vertical magnification of heights. The default of 5.0 draws a height five times
            // taller than its true scale.
            copy.MagZAxis = this.MagZAxis;
            // Which directions the plot lines are drawn in. The default is Both.
            copy.PlotLineDrawDirections = this.PlotLineDrawDirections;
            // Thinning step along X. The default of 1 keeps every point, and 2 would keep every
            // second point.
            copy.PlotIntervalX = this.PlotIntervalX;
            // Thinning step along Y, applied independently of X.
            copy.PlotIntervalY = this.PlotIntervalY;

            // When set, the minimum Z value is placed on the bottom face.
            copy.IsBottomZMin = this.IsBottomZMin;

            // Whether progress is shown before the plot is drawn.
            copy.DoShowProgress = this.DoShowProgress;
            
            //シェーダーの設定。
            copy.DoUseShader = this.DoUseShader;
            // The shader values below only take effect when DoUseShader is set.
            copy.ShaderLightPower = this.ShaderLightPower;
            // Diffuse coefficient. The default is 0.7.
            copy.ShaderCoefDiffuse = this.ShaderCoefDiffuse;
            // Specular exponent. A larger value gives a tighter highlight; the default is 20.
            copy.ShaderSpecularPower = this.ShaderSpecularPower;
            // Specular coefficient. The default is 0.5.
            copy.ShaderCoefSpecular = this.ShaderCoefSpecular;
            // Specular highlight colour. The default is white.
            copy.ShaderColorSpecular = this.ShaderColorSpecular;
            // Ambient coefficient. The default is 0.7.
            copy.ShaderCoefAmbient = this.ShaderCoefAmbient;
            // The light vector is written into the target's own MyPointD3D instead of assigning
            // this reference, so the two settings do not share one vector object. A later change
            // to one vector's components therefore does not reach the other.
            this.ShaderLightVector.CopyTo(copy.ShaderLightVector);
        }
        
        /// <summary>
        /// 描画する全体領域。
        /// </summary>
        public Rectangle RectWholeDraw = DEFAULT_RECT_WHOLE_DRAW;

        /// <summary>
        /// サムネイルを作る時の、縦と横のマージンのピクセル数。
        /// </summary>
        public uint MarginLeft = DEFAULT_MARGIN_LEFT;
        /// <summary>
        /// サムネイルを作る時の、縦と横のマージンのピクセル数。
        /// </summary>
        public uint MarginRight = DEFAULT_MARGIN_RIGHT;

        /// <summary>
        /// サムネイルを作る時の、縦と横のマージンのピクセル数。
        /// </summary>
        public uint MarginTop = DEFAULT_MARGIN_TOP;
        /// <summary>
        /// サムネイルを作る時の、縦と横のマージンのピクセル数。
        /// </summary>
        public uint MarginBottom = DEFAULT_MARGIN_BOTTOM;

        /// <summary>
        /// 背景色。
        /// </summary>
        public Color ColorBackGround = DEFAULT_COLOR_BK;

        /// <summary>
        /// X, Y軸の単位。
        /// </summary>
        public Unit UnitXY = DEFAULT_UNIT_XY.Clone();
        /// <summary>
        /// Z軸の単位。
        /// </summary>
        public Unit UnitZ = DEFAULT_UNIT_Z.Clone();
        /// <summary>
        /// XY軸の目盛に表示する値に対する有効桁数。
        /// </summary>
        public int SignificantFigureXYTitle = 3;
        /// <summary>
        /// Z軸の目盛に表示する値に対する有効桁数。
        /// </summary>
        public int SignificantFigureZTitle = 3;

        /// <summary>
        /// 目盛りのフォントの設定。
        /// </summary>
        public Font FontScale = new Font(DEFAULT_FONT_TITLE_NAME, DEFAULT_FONT_TITLE_SIZE, DEFAULT_FONT_STYLE);
        /// <summary>
        /// 目盛りに使用される文字の色。
        /// </summary>
        public Color ColorScaleText = DEFAULT_SCALE_COLOR_TEXT;
        /// <summary>
        /// 目盛り線の色。
        /// </summary>
        public Color ColorScaleLine = DEFAULT_COLOR_SCALE_LINE;
        /// <summary>
        /// 目盛り線の太さ。
        /// </summary>
        public int LineWidthScale = DEFAULT_LINE_WIDTH_SCALE;

        /// <summary>
        /// Z軸の高さ（プロットの見かけ。単位はmだが、実際の画素数が与えられる。）
        /// </summary>
        public double LengthZAxis = DEFAULT_Z_AXIS_LENGTH;
        /// <summary>
        /// Z軸の方向。
        /// </summary>
        public Profile3DDrawZAxisPosition PositionZAxis = DEFAULT_POSITION_Z_AXIS;
        /// <summary>
        /// Z軸の幅。
        /// </summary>
        public double WidthZAxisRatioAgainstXY = DEFAULT_WIDTH_Z_AXIS_RATIO_AGAINST_XY;

        /// <summary>
        /// X軸のテキスト。
        /// </summary>
        public string TitleX = DEFAULT_TITLE_X;
        /// <summary>
        /// Y軸のテキスト。
        /// </summary>
        public string TitleY = DEFAULT_TITLE_Y;
        /// <summary>
        /// Z軸のテキスト。
        /// </summary>
        public string TitleZ = DEFAULT_TITLE_Z;
        /// <summary>
        /// 下面を描画するか。
        /// </summary>
        public bool DoBottomDraw = DEFAULT_DO_BOTTOM_DRAW;

        /// <summary>
        /// X座標の名称を描くか、のフラグ。
        /// </summary>
        public bool DoTitleXDraw = DEFAULT_DO_TITLE_X_DRAW;
        /// <summary>
        /// Y座標の名称を描くか、のフラグ。
        /// </summary>
        public bool DoTitleYDraw = DEFAULT_DO_TITLE_Y_DRAW;
        /// <summary>
        /// Z座標の名称を描くか、のフラグ。
        /// </summary>
        public bool DoTitleZDraw = DEFAULT_DO_TITLE_Z_DRAW;

        /// <summary>
        /// X軸の名称とプロット領域の間のマージン
        /// </summary>
        public uint MarginTitleXToPlot = DEFAULT_MARGIN_TITLE_X_TO_PLOT;
        /// <summary>
        /// Y軸の名称とプロット領域の間のマージン
        /// </summary>
        public uint MarginTitleYToPlot = DEFAULT_MARGIN_TITLE_Y_TO_PLOT;
        /// <summary>
        /// Z軸の目盛とスケールの間のマージン
        /// </summary>
        public uint MarginTitleZToScaleZ = DEFAULT_MARGIN_SCALE_Z_TO_PLOT;
        /// <summary>
        /// Z軸を右に置いた時に、右のマージンとZ軸の間に許容される最小マージン。
        /// </summary>
        public int MinimumMarginForZAxis = DEFAULT_MINIMUM_MARGIN_FOR_Z_AXIS;

        /// <summary>
        /// Z=0の平面の作画をするかのフラグ。
        /// </summary>
        public bool DoZeroPlaneDraw = DEFAULT_DO_ZERO_PLANE_DRAW;
        /// <summary>
        /// Z=0の平面作画の色。
        /// </summary>
        public Color ColorZeroPlane = DEFAULT_COLOR_ZERO_PLANE;
        /// <summary>
        /// Z=0の平面を描く線の太さ。
        /// </summary>
        public int LineWidthZZeroPlane = DEFAULT_LINE_WIDTH_Z_ZERO_PLANE;
        /// <summary>
        /// Z=0の平面を描く線の種類。
        /// </summary>
        public HatchStyle HatchStyleZZeroPlane = DEFAULT_HATCHSTYLE_Z_ZERO_PLANE;

        /// <summary>
        /// プロットのスタイル。
        /// </summary>
        public Profile3DDrawPlotStyle PlotStyle = DEFAULT_PLOT_STYLE;
        /// <summary>
        /// プロットのスタイルが陰影付けの時の面きめの細かさ。
        /// </summary>
        public Profile3DDrawPlotQuality PlotFillQuality = DEFAULT_PLOT_FILL_QUALITY;
        /// <summary>
        /// プロットの色。
        /// </summary>
        public Profile3DDrawPlotColor KindOfPlotColor = DEFAULT_KIND_OF_PLOT_COLOR;
        /// <summary>
        /// プロットの色が単色の時のプロットの色。
        /// </summary>
        public Color ColorUniColorPlot = DEFAULT_COLOR_UNI_COLOR_PLOT;
        /// <summary>
        /// プロットの色がスペクトルの時、どのスペクトルか。
        /// </summary>
        public ColorSpectra ColorSpectraPlot = new ColorSpectra(DEFAULT_SPECTRA_IDENTIFIER);
        /// <summary>
        /// 線の太さ（線スタイルの時）。
        /// </summary>
        public int LineWidthPlot = DEFAULT_LINE_WIDTH_PLOT;
        /// <summary>
        /// Z軸の倍率。
        /// </summary>
        public double MagZAxis = DEFAULT_Z_AXIS_MAG;
        /// <summary>
        /// Zの線を描く方向。
        /// </summary>
        public Profile3DDrawDirection PlotLineDrawDirections = DEFAULT_LINE_DRAW_DIRECTIONS;
        /// <summary>
        /// X方向の間引く間隔。
        /// </summary>
        public int PlotIntervalX = DEFAULT_PLOT_INTERVAL_X;
        /// <summary>
        /// Y方向の間引く間隔。
        /// </summary>
        public int PlotIntervalY = DEFAULT_PLOT_INTERVAL_Y;
        /// <summary>
        /// 最小値（Z）を底面に描くかどうかのフラグ。
        /// </summary>
        public bool IsBottomZMin = DEFAULT_IS_BOTTOM_Z_MIN;
        /// <summary>
        /// シェーダーを行うかどうかのフラグ。
        /// </summary>
        public bool DoUseShader = DEFAULT_DO_USE_SHADER;
        /// <summary>
        /// 光源の強さ。
        /// </summary>
        public double ShaderLightPower = DEFAULT_SHADER_LIGHT_POWER;
        /// <summary>
        /// 拡散光の事前係数。
        /// </summary>
        public double ShaderCoefDiffuse = DEFAULT_SHADER_COEF_DIFFUSE;
        /// <summary>
        /// 鏡面反射光の指数。
        /// </summary>
        public double ShaderSpecularPower = DEFAULT_SHADER_SPECULAR_POWER;
        /// <summary>
        /// 鏡面反射光の光の事前係数。
        /// </summary>
        public double ShaderCoefSpecular = DEFAULT_SHADER_COEF_SPECULAR;
        /// <summary>
        /// 鏡面光の色。
        /// </summary>
        public Color ShaderColorSpecular = DEFAULT_SHADER_COLOR_SPECULAR;
        /// <summary>
        /// 環境光の事前係数。
        /// </summary>
        public double ShaderCoefAmbient = DEFAULT_SHADER_COEF_AMBIENT;
        /// <summary>
        /// 光の向く方向ベクトル。
        /// </summary>
        public MyPointD3D ShaderLightVector = new MyPointD3D(DEFAULT_SHADER_LIGHT_VECTOR.X,
                                                                DEFAULT_SHADER_LIGHT_VECTOR.Y,
                                                                DEFAULT_SHADER_LIGHT_VECTOR.Z);

        /// <summary>
        /// プロットの作画に先立って進捗状況の表示を行うかどうかのフラグ。
        /// </summary>
        public bool DoShowProgress = DEFAULT_DO_SHOW_PROGRESS;
        #endregion
    }
}

/*
 * Holds the layout and style settings for a contour plot: the overall rectangle, margins, fonts,
 * titles, color bar, plot edge, shading coefficients and ROI colors. Every public field starts
 * from a matching static DEFAULT_ constant, and the constructor calls SetDefault to assign those
 * values again. CopyTo transfers the settings into another instance, cloning the two Font objects
 * and copying the light vector into the target's own MyPointD3D rather than sharing references.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// ContourSetting の概要の説明です。
	/// コンター図を描くときの設定を保存するクラスです
	/// </summary>
	public class ContourSetting
	{
		//初期値を宣言しておく
		public static readonly System.Drawing.Rectangle DEFAULT_RECT_WHOLE_DRAW = new Rectangle(0,0,100,100);
		/// <summary>
		/// Margins are uint, so no negative margin can be stored.
		/// </summary>
		public static readonly uint DEFAULT_MARGIN_LEFT = 10;
		public static readonly uint DEFAULT_MARGIN_RIGHT = 10;
		public static readonly uint DEFAULT_MARGIN_TOP = 10;
		public static readonly uint DEFAULT_MARGIN_BOTTOM = 10;
		public static readonly System.Drawing.Color DEFAULT_COLOR_BK = System.Drawing.Color.White;
		/// <summary>
		/// FontScale is built from this name together with DEFAULT_FONT_TITLE_SIZE and
		/// DEFAULT_FONT_STYLE.
		/// </summary>
		public static readonly String DEFAULT_FONT_TITLE_NAME = "Times new Roman";
		public static readonly int DEFAULT_FONT_TITLE_SIZE = 10;
		public static readonly System.Drawing.FontStyle DEFAULT_FONT_STYLE = System.Drawing.FontStyle.Regular;
		public static readonly System.Drawing.Color DEFAULT_COLOR_TEXT = System.Drawing.Color.Black;
		public static readonly String DEFAULT_TITLE_X= "X";
		public static readonly String DEFAULT_TITLE_Y= "Y";
		public static readonly String DEFAULT_TITLE_Z= "Z";
		public static readonly bool DEFAULT_DO_TITLE_X_DRAW = true;
		public static readonly bool DEFAULT_DO_TITLE_Y_DRAW = true;
		public static readonly bool DEFAULT_DO_TITLE_Z_DRAW = true;
		public static readonly uint DEFAULT_MARGIN_TITLE_X_TO_PLOT= 10;
		public static readonly uint DEFAULT_MARGIN_TITLE_Y_TO_PLOT= 10;
		public static readonly uint  DEFAULT_MARGIN_SCALE_Z_TO_PLOT= 10;
		public static readonly uint DEFAULT_MARGIN_TITLE_Z_TO_COLOR_BAR= 10;
		public static readonly uint DEFAULT_MARGIN_NUM_Z_TO_COLOR_BAR= 10;
		public static readonly uint DEFAULT_LINE_WIDTH_COLOR_BAR_EDGE_LINE = 1;
		public static readonly System.Drawing.Color DEFAULT_COLOR_COLOR_BAR_EDGE_LINE = System.Drawing.Color.Black;
		public static readonly double DEFAULT_RELATIVE_SIZE_COLOR_BAR_WIDTH = 0.1;
		public static readonly double DEFAULT_RELATIVE_SIZE_COLOR_BAR_HEIGHT = 0.7;
		public static readonly System.Drawing.Color DEFAULT_COLOR_PLOT_EDGE = System.Drawing.Color.Black;
		public static readonly uint DEFAULT_LINE_WIDTH_PLOT_EDGE = 1;
		public static readonly bool DEFAULT_IS_XY_EQUAL_SCALE = true;
		public static readonly System.Drawing.Color DEFAULT_COLOR_INVALID_DATA = System.Drawing.Color.White;
		public static readonly bool DEFAULT_DO_USE_SHADER = true;
		public static readonly double DEFAULT_SHADER_LIGHT_POWER = 0.2; 
		public static readonly double DEFAULT_SHADER_COEF_DIFFUSE = 0.7;
		public static readonly double DEFAULT_SHADER_SPECULAR_POWER = 20;
		public static readonly double DEFAULT_SHADER_COEF_SPECULAR = 0.7;
		public static readonly System.Drawing.Color DEFAULT_SHADER_COLOR_SPECULAR = System.Drawing.Color.White;
		public static readonly double DEFAULT_SHADER_COEF_AMBIENT = 1;
		/// <summary>
		/// This static reference points to a mutable object that instances never hold directly. The
		/// field initializer builds a new point from its X, Y and Z, and SetDefault copies into the
		/// instance's vector.
		/// </summary>
		public static readonly QuariVex.MyGraphics.MyPointD3D DEFAULT_SHADER_LIGHT_VECTOR = new MyPointD3D(0,0,-1);

		public static readonly System.Drawing.Color DEFAULT_COLOR_ROI_LINE_AND_TEXT = System.Drawing.Color.Blue;
		public static readonly System.Drawing.Color DEFAULT_COLOR_ROI_TAG = System.Drawing.Color.White;
		public static readonly int DEFAULT_LINE_WIDTH_ROI = 1;
		public static readonly String DEFAULT_FONT_ROI_NAME = "Times New Roman";
		public static readonly int DEFAULT_FONT_ROI_SIZE = 9;
		public static readonly System.Drawing.FontStyle DEFAULT_FONT_ROI_STYLE = System.Drawing.FontStyle.Regular;

		/// <summary>
		/// There is no default constant for this field and SetDefault does not touch it. It starts
		/// as the empty Size (0,0) and keeps any value assigned later; CopyTo still copies it.
		/// </summary>
		public System.Drawing.Size SizeColorBar;
		/// <summary>
		/// Rectangle and Color are structs, so assigning a default copies the value, and editing an
		/// instance never changes the static default.
		/// </summary>
		public System.Drawing.Rectangle RectWholeDraw = DEFAULT_RECT_WHOLE_DRAW;
		public uint MarginLeft = DEFAULT_MARGIN_LEFT;
		public uint MarginRight = DEFAULT_MARGIN_RIGHT;
		public uint MarginTop = DEFAULT_MARGIN_TOP;
		public uint MarginBottom = DEFAULT_MARGIN_BOTTOM;
		public System.Drawing.Color ColorBackGround = DEFAULT_COLOR_BK;
		/// <summary>
		/// Each instance creates its own Font here, which SetDefault disposes and replaces.
		/// </summary>
		public System.Drawing.Font FontScale = new Font(DEFAULT_FONT_TITLE_NAME,DEFAULT_FONT_TITLE_SIZE,DEFAULT_FONT_STYLE);
		public System.Drawing.Color ColorText = DEFAULT_COLOR_TEXT;
		public String TitleX = DEFAULT_TITLE_X;
		public String TitleY = DEFAULT_TITLE_Y;
		public String TitleZ = DEFAULT_TITLE_Z;
		public bool DoTitleXDraw = DEFAULT_DO_TITLE_X_DRAW;
		public bool DoTitleYDraw = DEFAULT_DO_TITLE_Y_DRAW;
		public bool DoTitleZDraw = DEFAULT_DO_TITLE_Z_DRAW;
		public uint MarginTitleXToPlot = DEFAULT_MARGIN_TITLE_X_TO_PLOT;
		public uint MarginTitleYToPlot = DEFAULT_MARGIN_TITLE_Y_TO_PLOT;
		public uint MarginScaleZToPlot = DEFAULT_MARGIN_SCALE_Z_TO_PLOT;
		public uint MarginTitleZToColorBar = DEFAULT_MARGIN_TITLE_Z_TO_COLOR_BAR;
		public uint MarginNumZToColorBar = DEFAULT_MARGIN_NUM_Z_TO_COLOR_BAR;
		public uint LineWidthColorBarEdgeLine = DEFAULT_LINE_WIDTH_COLOR_BAR_EDGE_LINE;
		public System.Drawing.Color ColorColorBarEdgeLine = DEFAULT_COLOR_COLOR_BAR_EDGE_LINE;
		public double RelativeSizeColorBarWidth = DEFAULT_RELATIVE_SIZE_COLOR_BAR_WIDTH;
		public double RelativeSizeColorBarHeight = DEFAULT_RELATIVE_SIZE_COLOR_BAR_HEIGHT;
		public System.Drawing.Color ColorPlotEdge = DEFAULT_COLOR_PLOT_EDGE;
		public uint LineWidthPlotEdge = DEFAULT_LINE_WIDTH_PLOT_EDGE;
		public bool IsXYEqualScale = DEFAULT_IS_XY_EQUAL_SCALE;
		public System.Drawing.Color ColorInvalidData = DEFAULT_COLOR_INVALID_DATA;
		public bool DoUseShader = DEFAULT_DO_USE_SHADER;
		public double ShaderLightPower = DEFAULT_SHADER_LIGHT_POWER;
		public double ShaderCoefDiffuse = DEFAULT_SHADER_COEF_DIFFUSE;
		public double ShaderSpecularPower = DEFAULT_SHADER_SPECULAR_POWER;
		public double ShaderCoefSpecular = DEFAULT_SHADER_COEF_SPECULAR;
		public System.Drawing.Color ShaderColorSpecular = DEFAULT_SHADER_COLOR_SPECULAR;
		public double ShaderCoefAmbient = DEFAULT_SHADER_COEF_AMBIENT;
		/// <summary>
		/// Built from the default's coordinates instead of assigning DEFAULT_SHADER_LIGHT_VECTOR,
		/// so changes to this vector leave the shared default untouched.
		/// </summary>
		public MyPointD3D ShaderLightVector = new MyPointD3D(DEFAULT_SHADER_LIGHT_VECTOR.X,DEFAULT_SHADER_LIGHT_VECTOR.Y,DEFAULT_SHADER_LIGHT_VECTOR.Z);

		//ROIに関連する色情報など
		public System.Drawing.Color ColorROILineAndText = DEFAULT_COLOR_ROI_LINE_AND_TEXT;
		public System.Drawing.Color ColorROITag = DEFAULT_COLOR_ROI_TAG;
		public int LineWidthROI = DEFAULT_LINE_WIDTH_ROI;
		/// <summary>
		/// The ROI font is likewise a separate Font per instance.
		/// </summary>
		public System.Drawing.Font FontROI = new Font(DEFAULT_FONT_ROI_NAME,DEFAULT_FONT_ROI_SIZE,DEFAULT_FONT_ROI_STYLE);

		public ContourSetting()
		{
			// The field initializers have already run, and SetDefault reassigns the same values,
			// ending with newly created FontScale and FontROI objects.
			SetDefault();
		}


		#region メソッド
		/// <summary>
		/// selfで保存されている描画情報を引数で与えられたcopyに代入する
		/// </summary>
		/// <param name="copy">代入先</param>
		public void CopyTo(ContourSetting copy)
		{


			// Struct fields and strings are assigned directly. The two Font fields are cloned, and
			// the light vector is copied into the target's existing object.
			copy.RectWholeDraw = this.RectWholeDraw;
			copy.MarginLeft = MarginLeft;
			copy.MarginRight = MarginRight;
			copy.MarginTop = MarginTop;
			copy.MarginBottom = MarginBottom;
			copy.ColorBackGround = ColorBackGround;
			// Font.Clone gives the copy its own Font, so disposing one object's font leaves the
			// other's usable.
			copy.FontScale = (System.Drawing.Font)this.FontScale.Clone();
			copy.ColorText = ColorText;
			copy.TitleX = TitleX;
			copy.TitleY = TitleY;
			copy.TitleZ = TitleZ;
			copy.DoTitleXDraw = DoTitleXDraw;
			copy.DoTitleYDraw = DoTitleYDraw;
			copy.DoTitleZDraw = DoTitleZDraw;
			copy.MarginTitleXToPlot = MarginTitleXToPlot;
			copy.MarginTitleYToPlot = MarginTitleYToPlot;
			copy.MarginScaleZToPlot = MarginScaleZToPlot;
			copy.MarginTitleZToColorBar = MarginTitleZToColorBar;
			copy.MarginNumZToColorBar = MarginNumZToColorBar;
			copy.LineWidthColorBarEdgeLine = LineWidthColorBarEdgeLine;
			copy.ColorColorBarEdgeLine = ColorColorBarEdgeLine;
			copy.RelativeSizeColorBarWidth = RelativeSizeColorBarWidth;
			copy.RelativeSizeColorBarHeight = RelativeSizeColorBarHeight;
			// Copied here even though SetDefault never resets it.
			copy.SizeColorBar = SizeColorBar;
			copy.ColorPlotEdge = ColorPlotEdge;
			copy.LineWidthPlotEdge = LineWidthPlotEdge;
			copy.IsXYEqualScale = IsXYEqualScale;
			copy.ColorInvalidData = ColorInvalidData;
			copy.DoUseShader = DoUseShader;
			copy.ShaderLightPower = ShaderLightPower;
			copy.ShaderCoefDiffuse = ShaderCoefDiffuse;
			copy.ShaderSpecularPower = ShaderSpecularPower;
			copy.ShaderCoefSpecular = ShaderCoefSpecular;
			copy.ShaderColorSpecular = ShaderColorSpecular;
			copy.ShaderCoefAmbient = ShaderCoefAmbient;
			// The call runs on this object's vector and passes copy.ShaderLightVector as the
			// destination, so the copy keeps its own MyPointD3D, which must already exist.
			ShaderLightVector.CopyTo(copy.ShaderLightVector);


			copy.ColorROILineAndText = ColorROILineAndText;
			copy.ColorROITag = ColorROITag;
			copy.LineWidthROI = LineWidthROI;
			// Cloned for the same reason as FontScale, so the two settings own separate ROI fonts.
			copy.FontROI = (Font)FontROI.Clone();
		}

		/// <summary>
		/// 各プロパティを初期化する
		/// </summary>
		private void SetDefault()
		{
			// Every field that has a DEFAULT_ constant is restored here, while SizeColorBar is
			// left unchanged.
			RectWholeDraw = DEFAULT_RECT_WHOLE_DRAW;
			MarginLeft = DEFAULT_MARGIN_LEFT;
			MarginRight = DEFAULT_MARGIN_RIGHT;
			MarginTop = DEFAULT_MARGIN_TOP;
			MarginBottom = DEFAULT_MARGIN_BOTTOM;
			ColorBackGround = DEFAULT_COLOR_BK;
			// The field initializer always creates FontScale, so it exists here and is disposed
			// before the new default font replaces it.
			FontScale.Dispose();
			FontScale = new Font(DEFAULT_FONT_TITLE_NAME,DEFAULT_FONT_TITLE_SIZE,DEFAULT_FONT_STYLE);
			ColorText = DEFAULT_COLOR_TEXT;
			TitleX = DEFAULT_TITLE_X;
			TitleY = DEFAULT_TITLE_Y;
			TitleZ = DEFAULT_TITLE_Z;
			DoTitleXDraw = DEFAULT_DO_TITLE_X_DRAW;
			DoTitleYDraw = DEFAULT_DO_TITLE_Y_DRAW;
			DoTitleZDraw = DEFAULT_DO_TITLE_Z_DRAW;
			MarginTitleXToPlot = DEFAULT_MARGIN_TITLE_X_TO_PLOT;
			MarginTitleYToPlot = DEFAULT_MARGIN_TITLE_Y_TO_PLOT;
			MarginScaleZToPlot = DEFAULT_MARGIN_SCALE_Z_TO_PLOT;
			MarginTitleZToColorBar = DEFAULT_MARGIN_TITLE_Z_TO_COLOR_BAR;	//label zがカラーバーから遠く
			MarginNumZToColorBar = DEFAULT_MARGIN_NUM_Z_TO_COLOR_BAR;	//目盛りはカラーバーから近く
			LineWidthColorBarEdgeLine = DEFAULT_LINE_WIDTH_COLOR_BAR_EDGE_LINE;
			ColorColorBarEdgeLine = DEFAULT_COLOR_COLOR_BAR_EDGE_LINE;
			RelativeSizeColorBarWidth = DEFAULT_RELATIVE_SIZE_COLOR_BAR_WIDTH;
			RelativeSizeColorBarHeight = DEFAULT_RELATIVE_SIZE_COLOR_BAR_HEIGHT;
			ColorPlotEdge = DEFAULT_COLOR_PLOT_EDGE;
			LineWidthPlotEdge = DEFAULT_LINE_WIDTH_PLOT_EDGE;
			IsXYEqualScale = DEFAULT_IS_XY_EQUAL_SCALE;
			ColorInvalidData = DEFAULT_COLOR_INVALID_DATA;
			DoUseShader = DEFAULT_DO_USE_SHADER;
			ShaderLightPower  = DEFAULT_SHADER_LIGHT_POWER ;
			ShaderCoefDiffuse = DEFAULT_SHADER_COEF_DIFFUSE;
			ShaderSpecularPower = DEFAULT_SHADER_SPECULAR_POWER;
			ShaderCoefSpecular = DEFAULT_SHADER_COEF_SPECULAR;
			ShaderColorSpecular = DEFAULT_SHADER_COLOR_SPECULAR;
			ShaderCoefAmbient = DEFAULT_SHADER_COEF_AMBIENT;
			// The default coordinates are copied into the instance's own vector rather than
			// assigning the static object, so later edits cannot modify the default.
			DEFAULT_SHADER_LIGHT_VECTOR.CopyTo(ShaderLightVector);

			ColorROILineAndText = DEFAULT_COLOR_ROI_LINE_AND_TEXT;
			ColorROITag = DEFAULT_COLOR_ROI_TAG;
			LineWidthROI = DEFAULT_LINE_WIDTH_ROI;
			// A new ROI font is created on each reset.
			FontROI = new Font(DEFAULT_FONT_ROI_NAME,DEFAULT_FONT_ROI_SIZE,DEFAULT_FONT_ROI_STYLE);
		}

		/// <summary>
		/// XMLファイルとして現在の設定をファイルに保存します。
		/// </summary>
		/// <param name="filename">保存するファイルのファイル名</param>
		public void SaveToXmlFile(String filename)
		{
		}
		#endregion
	}
}

/*
 * Displays one height profile as an MDI child window and runs the analysis and processing commands
 * that act on it. The two-argument constructor copies the incoming data and makes sure the
 * window's registry key exists. OnLoad builds the Profile2D drawing helper from registry settings
 * and recovers ROIs that a save stored in the data comment. Mouse handlers on the inner panel turn
 * left-button drags into ROIs, which are integer index ranges held in ROIs and shared by drawing,
 * analysis, clipping and saving. Most processing commands clone this window through CopyTo,
 * replace or change the clone's data, add a file-name tag and a comment line, and show the clone.
 * Choices made in settings and result dialogs are written back under subkeys of strRegKey, so the
 * next dialog opens with them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using QuariVex.Data3D;
using QuariVex.Gnuplot;
using QuariVex.MyToolbox;
using QuariVex.MyMath;
using QuariVex.MyGraphics;
using QuariVex.SurfFile;
using QuariVex.SurfFilter;
using MousePointRegion=QuariVex.MyGraphics.Profile2D.MousePointRegion;

namespace ProAna3D
{
	/// <summary>
	/// Topo2DForm の概要の説明です。
	/// </summary>
	public class Topo2DForm : System.Windows.Forms.Form, IProAna3DForms
	{
		/// <summary>
		/// Designer container for components such as the main menu; Dispose releases it when the
		/// form is disposed.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The four status panels show, from left to right, a message that stretches to fill the
		/// space, the point count as X*Y, the X pitch in display units and the invalid-point count;
		/// MyInitializeComponent and the mouse handlers fill them in.
		/// </summary>
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanelMessage;
		private System.Windows.Forms.StatusBarPanel statusBarPanelNumPoint;
		/// <summary>
		/// Each top-level menu uses MergeType MergeItems with its own MergeOrder (File 0, View 1,
		/// Analysis 2, Processing 3, Window 5), so the MDI parent folds these items into its own
		/// menu bar.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemCopyClipboard;
		private System.Windows.Forms.MenuItem menuItemSaveAsDataFile;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemFileSaveAs;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemSetting;
		private System.Windows.Forms.MenuItem menuItemAnalysisBasicParam;
		private System.Windows.Forms.MenuItem menuItemAnalysisPDF;
		private System.Windows.Forms.MenuItem menuItemAnalysis;
		private System.Windows.Forms.MenuItem menuItemSeparator1;
		private System.Windows.Forms.MenuItem menuItemProcessing;
		private System.Windows.Forms.MenuItem menuItemProcessingFiltering;
		private System.Windows.Forms.MenuItem menuItemProcessingFilteringGaussian;
		private System.Windows.Forms.MenuItem menuItemProcessingInvalidData;
		private System.Windows.Forms.MenuItem menuItemProcessingInvalidDataPolynomial;
		private System.Windows.Forms.MenuItem menuItemROI;
		private System.Windows.Forms.MenuItem menuItemROIDeleteNewest;
		private System.Windows.Forms.MenuItem menuItemROIDeleteAll;
		private System.Windows.Forms.MenuItem menuItemROIAdd;
		private System.Windows.Forms.MenuItem menuItemWindowCreateCopy;
		/// <summary>
		/// menuItem2 is the separator drawn at the top of the Window menu, above "Create Copy".
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemWindow;
		private System.Windows.Forms.MenuItem menuItemProcessingRegression;
		private System.Windows.Forms.MenuItem menuItemProcessingRegressionPolynomial;
		private System.Windows.Forms.MenuItem menuItemAnalysisMeasure;
		private System.Windows.Forms.MenuItem menuItemAnalysisMeasureArea;
		private System.Windows.Forms.MenuItem menuItemROICreateNewWindow;
		private System.Windows.Forms.MenuItem menuItemSaveAsImageFile;
		/// <summary>
		/// When true, MyInitializeComponent sets the Z scale limits from data.MaxZ and data.MinZ
		/// rounded to significantFigure; when false it reads ScaleZHeightMax and ScaleZHeightMin
		/// from the registry. MyInitializeComponent reloads this flag from the registry each time,
		/// so a value copied by CopyTo lasts only until the next load or redraw.
		/// </summary>
		public bool ColorBarHeightAuto;
		/// <summary>
		/// Set only after the first Paint. Resize and mouse press and release do nothing until it
		/// is set, because before then Profile2DHandle has no drawn layout to test the pointer
		/// against.
		/// </summary>
		private bool IsProfileShown;
		/// <summary>
		/// The region under the pointer at the last MouseMove. Double-click, mouse press and
		/// release, the context menu and the Delete key all decide what to do from this value
		/// rather than from the event position.
		/// </summary>
		private MousePointRegion MousePointingRegion;
		private System.Windows.Forms.MenuItem menuItemAnalysisMeasureHeight;
		private System.Windows.Forms.MenuItem menuItemAnalysisAbbott;
		private System.Windows.Forms.MenuItem menuItemProcessingDataPitch;
		/// <summary>
		/// True from a left press inside the profile until the release or a double-click. While it
		/// is true, MouseMove redraws the profile area and draws the start line and the current
		/// line.
		/// </summary>
		private bool ROISelecting;
		private System.Windows.Forms.MenuItem menuItemAnalysisACC;
		private System.Windows.Forms.MenuItem menuItemHeightShift;
		private System.Windows.Forms.MenuItem menuItemSummitParamNayak;
		private System.Windows.Forms.MenuItem menuItemInversion;
		private System.Windows.Forms.MenuItem menuItemClipping;
		private System.Windows.Forms.MenuItem menuItemTipCompensation;
		private System.Windows.Forms.MenuItem menuItemEnvelope;
		/// <summary>
		/// menuItem1 is the "Manipulation" submenu that holds Data pitch, Height Shift, Inversion
		/// and Multiplication.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemMultiplication;
		private MenuItem menuItemProcessingFilteringBandpassGaussian;
		private StatusBarPanel statusBarPanelPitch;
		private StatusBarPanel statusBarPanelNumInvalid;
		/// <summary>
		/// Taken from the MDI parent in OnLoad and passed to each ResultProcessForm01 for plotting;
		/// OnClosed closes it if it is still open.
		/// </summary>
		private GnuplotLinker gpl;

		#region Static String and Default Numbers
		/// <summary>
		/// Each STR_REG_KEY_ string is a value name under HKEY_CURRENT_USER\strRegKey, and the
		/// DEFAULT_ field next to it is what GetValue returns when that value is missing. Colors
		/// are stored as ARGB integers; fonts are stored as three values: family name, size in
		/// points and a style string.
		/// </summary>
		public static readonly string STR_REG_KEY_COLOR_PROFILE="ColorProfile";
		public static readonly Color DEFAULT_COLOR_PROFILE=Color.Black;
		public static readonly string STR_REG_KEY_LINE_WIDTH_PROFILE="LineWidthProfile";
		public static readonly int DEFAULT_LINE_WIDTH_PROFILE=1;
		public static readonly string STR_REG_KEY_SIZE_PROFILE_WIDTH="SizeProfileWidth";
		public static readonly int DEFAULT_SIZE_PROFILE_WIDTH=500;
		public static readonly string STR_REG_KEY_SIZE_PROFILE_HEIGHT="SizeProfileHeight";
		public static readonly int DEFAULT_SIZE_PROFILE_HEIGHT=200;

		public static readonly string STR_REG_KEY_FONT_SCALE_FAMILY_NAME="FontScaleFamilyName";
		public static readonly string STR_REG_KEY_FONT_SCALE_STYLE="FontScaleStyle";
		public static readonly string STR_REG_KEY_FONT_SCALE_SIZE="FontScaleSize";
		public static readonly Font DEFAULT_FONT_SCALE=new Font("Arial",16);
		public static readonly string STR_REG_KEY_COLOR_SCALE="ColorScale";
		public static readonly Color DEFAULT_COLOR_SCALE=Color.Black;
		public static readonly string STR_REG_KEY_LINE_WIDTH_SCALE="LineWidthScale";
		public static readonly int DEFAULT_LINE_WIDTH_SCALE=1;
		public static readonly string STR_REG_KEY_IS_SCALE_Z_HEIGHT_AUTO="IsScaleZHeightAuto";
		public static readonly bool DEFAULT_IS_SCALE_Z_HEIGHT_AUTO=true;
		public static readonly string STR_REG_KEY_SCALE_Z_HEIGHT_MAX="ScaleZHeightMax";
		/// <summary>
		/// Manual Z scale limits default to plus and minus 1.0e-6 in the data's base unit; they are
		/// used only when IsScaleZHeightAuto reads false.
		/// </summary>
		public static readonly double DEFAULT_Z_HEIGHT_MAX=1.0e-6;
		public static readonly string STR_REG_KEY_SCALE_Z_HEIGHT_MIN="ScaleZHeightMin";
		public static readonly double DEFAULT_Z_HEIGHT_MIN=-1.0e-6;
		public static readonly string STR_REG_KEY_SIZE_SCALE_X_BAR_HEIGHT="SizeScaleXBarHeight";
		public static readonly int DEFAULT_SIZE_SCALE_X_BAR_HEIGHT=10;
		public static readonly string STR_REG_KEY_SIZE_SCALE_Z_BAR_WIDTH="SizeScaleZBarWidth";
		public static readonly int DEFAULT_SIZE_SCALE_Z_BAR_WIDTH=10;
		
		public static readonly string STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT="ColorROILineAndText";
		public static readonly Color DEFAULT_COLOR_ROI_LINE_AND_TEXT=Color.Blue;
		public static readonly string STR_REG_KEY_COLOR_ROI_TAG="ColorROITAG";
		public static readonly Color DEFAULT_COLOR_ROI_TAG=Color.White;
		public static readonly string STR_REG_KEY_LINE_WIDTH_ROI="LineWidthROI";
		public static readonly int DEFAULT_LINE_WIDTH_ROI=1;
		public static readonly string STR_REG_KEY_FONT_ROI_FAMILY_NAME="FontROIFamilyName";
		public static readonly string STR_REG_KEY_FONT_ROI_STYLE="FontROIStyle";
		public static readonly string STR_REG_KEY_FONT_ROI_SIZE="FontROISize";
		public static readonly Font DEFAULT_FONT_ROI=new Font("Arial Black",12);

		public static readonly string STR_REG_KEY_DO_DRAW_Z_ZERO="DoDrawZZero";
		public static readonly bool DEFAULT_DO_DRAW_Z_ZERO=true;
		public static readonly string STR_REG_KEY_COLOR_Z_ZERO="ColorZZero";
		public static readonly Color DEFAULT_COLOR_Z_ZERO=Color.Blue;
		
		/// <summary>
		/// RegressionPolynomial is a subkey below strRegKey, and Degree and ROI are value names
		/// inside that subkey. ROI holds the ROIProcess choice stored as an int.
		/// </summary>
		public static readonly string STR_REG_KEY_REGRESSION_POLYNOMIAL="RegressionPolynomial";
		public static readonly string STR_REG_KEY_REGRESSION_POLYNOMIAL_DEGREE="Degree";
		public static readonly int DEFAULT_REGRESSION_POLYNOMIAL_DEGREE=1;
		public static readonly string STR_REG_KEY_REGRESSION_POLYNOMIAL_ROI="ROI";
		public static readonly QuariVex.MyMath.ROIProcess DEFAULT_REGRESSION_SURFACE_ROI=QuariVex.MyMath.ROIProcess.Fit;
		
		/// <summary>
		/// These two values sit directly under strRegKey, not in a subkey. They hold the last order
		/// and reference-point count used for invalid-data interpolation.
		/// </summary>
		public static readonly string STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER="InvalidDataPolynomialOrder";
		public static readonly string STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER="InvalidDataPolynomialReferenceDataNumber";
		public static readonly int DEFAULT_INVALID_DATA_POLYNOMIAL_ORDER=1;
		public static readonly int DEFAULT_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER=1;

		/// <summary>
		/// BasicParametersForm, AnalysisArea, AnalysHeightForm and AbbotResultForm are subkeys
		/// below strRegKey. Each holds three flags: legend output, file-name output and row/column
		/// switching. Some are written as bool objects and some as "True"/"False" strings, and
		/// Convert.ToBoolean reads both forms.
		/// </summary>
		public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM="BasicParametersForm";
		public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND="OutputLegend";
		public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME="OutputFilename";
		public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN="OutputSwitchRowAndColumn";
		public static readonly bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND=true;
		public static readonly bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME=true;
		public static readonly bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN=true;

		public static readonly string STR_REG_KEY_ANALYSIS_AREA="AnalysisArea";
		public static readonly string STR_REG_KEY_ANALYSIS_AREA_OUTPUT_LEGEND="CopyLegend";
		public static readonly string STR_REG_KEY_ANALYSIS_AREA_OUTPUT_FILENAME="Filename";
		public static readonly string STR_REG_KEY_ANALYSIS_AREA_SWITCH_ROW_AND_COLUMN="SwitchRowAndColumn";
		public static readonly bool DEFAULT_ANALYS_AREA_OUTPUT_LEGEND=true;
		public static readonly bool DEFAULT_ANALYS_AREA_OUTPUT_FILENAME=true;
		public static readonly bool DEFAULT_ANALYS_AREA_SWITCH_ROW_AND_COLUMN=true;

		public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT="AnalysHeightForm";
		public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND="OutputLegend";
		public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME="OutputFilename";
		public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN="OutputSwitchRowAndColumn";
		public static readonly bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_LEGEND=true;
		public static readonly bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_FILENAME=true;
		public static readonly bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN=true;

		public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT="AbbotResultForm";
		public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND="OutputLegend";
		public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME="OutputFilename";
		public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN="OutputSwitchRowAndColumn";
		public static readonly bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_LEGEND=true;
		public static readonly bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_FILENAME=true;
		public static readonly bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN=true;

		/// <summary>
		/// Clipping is a subkey that remembers the three check boxes of the clipping dialog between
		/// runs.
		/// </summary>
		public static readonly string STR_REG_KEY_CLIPPING="Clipping";
		public static readonly string STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS="InvalidateRegionInsideOfROIs";
		public static readonly string STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS="InvalidateRegionOutsideOfROIs";
		public static readonly string STR_REG_KEY_CLIPPING_DELETE_ROIS="DeleteROIs";

		/// <summary>
		/// The save format is stored as the int value of SurfFileSaveFormat and cast back when
		/// read; UDFBinary applies until a save succeeds.
		/// </summary>
		public static readonly string STR_REG_KEY_DEFAULT_FILE_TYPE_SAVE_DATA="FileTypeSaveData";
		public static readonly SurfFileSaveFormat DEFAULT_SURFFILE_SAVE_FORMAT=SurfFileSaveFormat.UDFBinary;
		/// <summary>
		/// Unit prefixes are stored as the int value of UnitPrefix and become a Unit of "m" with
		/// that prefix; both the XY and Z prefixes default to u.
		/// </summary>
		public static readonly string STR_REG_KEY_UNIT_XY="UnitXY";
		public static readonly string STR_REG_KEY_UNIT_Z="UnitZ";
		public static readonly UnitPrefix DEFAULT_UNIT_XY=UnitPrefix.u;
		public static readonly UnitPrefix DEFAULT_UNIT_Z=UnitPrefix.u;
		public static readonly string STR_REG_KEY_COLOR_BACK_GROUND="ColorBackGround";
		public static readonly Color DEFAULT_COLOR_BACKGROUND=Color.White;
		/// <summary>
		/// The image type is stored as the name string of the last ImageFormat used, with "BMP"
		/// before the first image save.
		/// </summary>
		public static readonly string STR_REG_KEY_FILE_TYPE_SAVE_IMAGE="FileTypeSaveImage";
		public static readonly string DEFAULT_FILE_TYPE_SAVE_IMAGE="BMP";
		#endregion

		#region IProAna3DForms の実装
		/// <summary>
		/// A path relative to HKEY_CURRENT_USER; every registry read and write of this window
		/// starts from it. Windows made with the parameterless constructor keep "Topo2DForm" unless
		/// CopyTo or the RegKey setter replaces it.
		/// </summary>
		private string strRegKey="Topo2DForm";
		public string RegKey{
			get{ return strRegKey;}
			set{ strRegKey=value;}
		}

		/// <summary>
		/// ZMax, ZMin and the two font properties read Profile2DHandle.Setting, so they reflect the
		/// handle that MyInitializeComponent built last, not a fresh scan of data.
		/// </summary>
		public double ZMax{
			get{ return Profile2DHandle.Setting.zMax;}
		}
		public double ZMin{
			get{ return Profile2DHandle.Setting.zMin;}
		}
		public Font FontScale{
			get{ return Profile2DHandle.Setting.FontScaleText;}
		}
		public Font FontROI{
			get{ return Profile2DHandle.Setting.FontROI;}
		}

		/// <summary>
		/// Only ROIAdd, ROIDelete and ROIDeleteAll raise ROICountChanged. Calls that change ROIs
		/// directly, such as SetROIsFromComments or CopyTo, do not raise it.
		/// </summary>
		public int ROICount{
			get{ return ROIs.Count;}
		}
		/// <summary>
		/// CopyTo passes the same delegate to each cloned window, so ROI changes in clones reach
		/// the same listener in the main form.
		/// </summary>
		public event System.EventHandler ROICountChanged;
		#endregion
		#region プロパティ
		/// <summary>
		/// Concatenating with "" turns a null comment into an empty string for the main form's
		/// information view.
		/// </summary>
		public string ProAna3DMainFormInformation{
			get{ return ""+data.Comment;}
		}
		#endregion

		// 解析結果の出力方法の文字の重要桁数
		private int significantFigure=3;

		/// <summary>
		/// The data this window shows and processes. The two-argument constructor fills it through
		/// CopyTo, and derived windows often replace the whole object after CopyTo.
		/// </summary>
		public Data3DDouble data=new Data3DDouble();	//データ
		
		/// <summary>
		/// Starts as a plain Profile2D and is replaced in MyInitializeComponent by one sized from
		/// the registry and the data. It holds the layout rectangles, units and colors that drawing
		/// and hit testing use.
		/// </summary>
		public Profile2D Profile2DHandle=new Profile2D();
		
		/// <summary>
		/// Fills the client area and receives all drawing and mouse events; AddPanelProfile2D
		/// attaches them.
		/// </summary>
		private Panel panelProfile2D=new Panel();
		/// <summary>
		/// Data index under the pointer, with int.MaxValue meaning none. It is updated only while
		/// the pointer is over the profile or its edge, so elsewhere it keeps its last value.
		/// </summary>
		private int MousePointingX=int.MaxValue;
		/// <summary>
		/// Zero-based index into ROIs of the tag under the pointer; messages and dialog titles show
		/// it plus one.
		/// </summary>
		private int MousePointingROI=int.MaxValue;
		
		private ROIsInt2D ROIs=new ROIsInt2D();
		/// <summary>
		/// Data index where the current left-button drag began, or int.MaxValue when no drag is in
		/// progress; MouseUp resets it every time.
		/// </summary>
		private int ROITempX0=int.MaxValue;

		/// <summary>
		/// Used for derived windows: it neither copies data nor touches the registry. The caller
		/// runs CopyTo (or sets data and RegKey) before Show, so OnLoad finds a valid key and data.
		/// </summary>
		public Topo2DForm()
		{
			InitializeComponent();
			Initialize();
		}
		public Topo2DForm(Data3DDouble _data,string RegKey)
		{
			// InitializeComponent must run first so the status bar exists before Initialize adds
			// the panel.
			InitializeComponent();

			// The caller's data is copied into this form's own Data3DDouble, and the title shows
			// only the file-name part of its path.
			_data.CopyTo(data);
			this.Text=Path.GetFileName(data.FileName);
		
			strRegKey=RegKey;
			// Opens the key for writing and creates it if it is missing, so the OpenSubKey calls
			// in MyInitializeComponent and the save handlers find it later.
			RegistryKey rk=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			if(rk==null){
				rk=Registry.CurrentUser.CreateSubKey(strRegKey);
			}
			rk.Close();

			Initialize();
		}
		/// <summary>
		/// Shared by both constructors; for now it only attaches the drawing panel and its
		/// handlers.
		/// </summary>
		private void Initialize()
		{
			AddPanelProfile2D();	// パネルを設定する
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// Designer code: it builds the status bar, the menu tree, shortcuts and the click and
		/// popup handlers, and wires Load and Closed. Panel events are attached separately in
		/// AddPanelProfile2D.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Topo2DForm));
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelMessage = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelNumPoint = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelPitch = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelNumInvalid = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAsDataFile = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAsImageFile = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemSetting = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemCopyClipboard = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysis = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisBasicParam = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisMeasure = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisMeasureArea = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisMeasureHeight = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisPDF = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisACC = new System.Windows.Forms.MenuItem();
			this.menuItemAnalysisAbbott = new System.Windows.Forms.MenuItem();
			this.menuItemSummitParamNayak = new System.Windows.Forms.MenuItem();
			this.menuItemProcessing = new System.Windows.Forms.MenuItem();
			this.menuItemROI = new System.Windows.Forms.MenuItem();
			this.menuItemROIAdd = new System.Windows.Forms.MenuItem();
			this.menuItemROIDeleteNewest = new System.Windows.Forms.MenuItem();
			this.menuItemROIDeleteAll = new System.Windows.Forms.MenuItem();
			this.menuItemROICreateNewWindow = new System.Windows.Forms.MenuItem();
			this.menuItemClipping = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingRegression = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingRegressionPolynomial = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingFiltering = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingFilteringGaussian = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingFilteringBandpassGaussian = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingInvalidData = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingInvalidDataPolynomial = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemProcessingDataPitch = new System.Windows.Forms.MenuItem();
			this.menuItemHeightShift = new System.Windows.Forms.MenuItem();
			this.menuItemInversion = new System.Windows.Forms.MenuItem();
			this.menuItemMultiplication = new System.Windows.Forms.MenuItem();
			this.menuItemTipCompensation = new System.Windows.Forms.MenuItem();
			this.menuItemEnvelope = new System.Windows.Forms.MenuItem();
			this.menuItemWindow = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemWindowCreateCopy = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumPoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelPitch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumInvalid)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 189);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanelMessage,
																						 this.statusBarPanelNumPoint,
																						 this.statusBarPanelPitch,
																						 this.statusBarPanelNumInvalid});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(292, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 0;
			this.statusBar.Text = "statusBar1";
			// 
			// statusBarPanelMessage
			// 
			this.statusBarPanelMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanelMessage.Name = "statusBarPanelMessage";
			this.statusBarPanelMessage.Text = "Message";
			this.statusBarPanelMessage.Width = 116;
			// 
			// statusBarPanelNumPoint
			// 
			this.statusBarPanelNumPoint.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanelNumPoint.Name = "statusBarPanelNumPoint";
			this.statusBarPanelNumPoint.Text = "NumPoint";
			this.statusBarPanelNumPoint.Width = 65;
			// 
			// statusBarPanelPitch
			// 
			this.statusBarPanelPitch.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanelPitch.Name = "statusBarPanelPitch";
			this.statusBarPanelPitch.Text = "Pitch";
			this.statusBarPanelPitch.Width = 41;
			// 
			// statusBarPanelNumInvalid
			// 
			this.statusBarPanelNumInvalid.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanelNumInvalid.Name = "statusBarPanelNumInvalid";
			this.statusBarPanelNumInvalid.Text = "NumInvalid";
			this.statusBarPanelNumInvalid.Width = 70;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFile,
																					  this.menuItemView,
																					  this.menuItemAnalysis,
																					  this.menuItemProcessing,
																					  this.menuItemWindow});
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemFileSaveAs});
			this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemFile.Text = "&File";
			// 
			// menuItemFileSaveAs
			// 
			this.menuItemFileSaveAs.Index = 0;
			this.menuItemFileSaveAs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemSaveAsDataFile,
																							   this.menuItemSaveAsImageFile});
			this.menuItemFileSaveAs.Text = "Save as";
			// 
			// menuItemSaveAsDataFile
			// 
			this.menuItemSaveAsDataFile.Index = 0;
			this.menuItemSaveAsDataFile.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemSaveAsDataFile.Text = "&Data file ...";
			this.menuItemSaveAsDataFile.Click += new System.EventHandler(this.MenuItemSaveAsDataFileOnClick);
			// 
			// menuItemSaveAsImageFile
			// 
			this.menuItemSaveAsImageFile.Index = 1;
			this.menuItemSaveAsImageFile.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftI;
			this.menuItemSaveAsImageFile.Text = "&Image File";
			this.menuItemSaveAsImageFile.Click += new System.EventHandler(this.MenuItemSaveAsImageFileOnClick);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 1;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemSetting,
																						 this.menuItemSeparator1,
																						 this.menuItemCopyClipboard});
			this.menuItemView.MergeOrder = 1;
			this.menuItemView.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemView.Text = "&View";
			// 
			// menuItemSetting
			// 
			this.menuItemSetting.Index = 0;
			this.menuItemSetting.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.menuItemSetting.Text = "&Setting ...";
			this.menuItemSetting.Click += new System.EventHandler(this.MenuItemViewSettingOnClick);
			// 
			// menuItemSeparator1
			// 
			this.menuItemSeparator1.Index = 1;
			this.menuItemSeparator1.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemSeparator1.Text = "-";
			// 
			// menuItemCopyClipboard
			// 
			this.menuItemCopyClipboard.Index = 2;
			this.menuItemCopyClipboard.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemCopyClipboard.Text = "&Copy to Clipboard";
			this.menuItemCopyClipboard.Click += new System.EventHandler(this.MenuItemViewCopyToClipboardOnClick);
			// 
			// menuItemAnalysis
			// 
			this.menuItemAnalysis.Index = 2;
			this.menuItemAnalysis.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItemAnalysisBasicParam,
																							 this.menuItemAnalysisMeasure,
																							 this.menuItemAnalysisPDF,
																							 this.menuItemAnalysisACC,
																							 this.menuItemAnalysisAbbott,
																							 this.menuItemSummitParamNayak});
			this.menuItemAnalysis.MergeOrder = 2;
			this.menuItemAnalysis.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemAnalysis.Text = "&Analysis";
			this.menuItemAnalysis.Popup += new System.EventHandler(this.MenuItemAnalysisOnPopup);
			// 
			// menuItemAnalysisBasicParam
			// 
			this.menuItemAnalysisBasicParam.Index = 0;
			this.menuItemAnalysisBasicParam.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.menuItemAnalysisBasicParam.Text = "&Basic Parameters";
			this.menuItemAnalysisBasicParam.Click += new System.EventHandler(this.MenuItemAnalysisBasicParamOnClick);
			// 
			// menuItemAnalysisMeasure
			// 
			this.menuItemAnalysisMeasure.Index = 1;
			this.menuItemAnalysisMeasure.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItemAnalysisMeasureArea,
																									 this.menuItemAnalysisMeasureHeight});
			this.menuItemAnalysisMeasure.Text = "&Measure";
			// 
			// menuItemAnalysisMeasureArea
			// 
			this.menuItemAnalysisMeasureArea.Index = 0;
			this.menuItemAnalysisMeasureArea.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.menuItemAnalysisMeasureArea.Text = "&Area (against z=0)";
			this.menuItemAnalysisMeasureArea.Click += new System.EventHandler(this.MenuItemAnalysisMeasureAreaOnClick);
			// 
			// menuItemAnalysisMeasureHeight
			// 
			this.menuItemAnalysisMeasureHeight.Index = 1;
			this.menuItemAnalysisMeasureHeight.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftH;
			this.menuItemAnalysisMeasureHeight.Text = "&Height, Width";
			this.menuItemAnalysisMeasureHeight.Click += new System.EventHandler(this.menuItemAnalysisMeasureHeightOnClick);
			// 
			// menuItemAnalysisPDF
			// 
			this.menuItemAnalysisPDF.Index = 2;
			this.menuItemAnalysisPDF.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.menuItemAnalysisPDF.Text = "&Height Distribution";
			this.menuItemAnalysisPDF.Click += new System.EventHandler(this.MenuItemAnalysisPDFOnClick);
			// 
			// menuItemAnalysisACC
			// 
			this.menuItemAnalysisACC.Index = 3;
			this.menuItemAnalysisACC.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemAnalysisACC.Text = "A&CC";
			this.menuItemAnalysisACC.Click += new System.EventHandler(this.MenuItemAnalysisACCOnClick);
			// 
			// menuItemAnalysisAbbott
			// 
			this.menuItemAnalysisAbbott.Index = 4;
			this.menuItemAnalysisAbbott.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftA;
			this.menuItemAnalysisAbbott.Text = "&Abbott-Firestone Curve";
			this.menuItemAnalysisAbbott.Click += new System.EventHandler(this.MenuItemAnalysisAbbottOnClick);
			// 
			// menuItemSummitParamNayak
			// 
			this.menuItemSummitParamNayak.Index = 5;
			this.menuItemSummitParamNayak.Text = "&Summit Params (Nayak)";
			this.menuItemSummitParamNayak.Click += new System.EventHandler(this.MenuItemSummitParamNayakOnClick);
			// 
			// menuItemProcessing
			// 
			this.menuItemProcessing.Index = 3;
			this.menuItemProcessing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemROI,
																							   this.menuItemProcessingRegression,
																							   this.menuItemProcessingFiltering,
																							   this.menuItemProcessingInvalidData,
																							   this.menuItem1,
																							   this.menuItemTipCompensation,
																							   this.menuItemEnvelope});
			this.menuItemProcessing.MergeOrder = 3;
			this.menuItemProcessing.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemProcessing.Text = "&Processing";
			this.menuItemProcessing.Popup += new System.EventHandler(this.MenuItemProcessingOnPopup);
			// 
			// menuItemROI
			// 
			this.menuItemROI.Index = 0;
			this.menuItemROI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemROIAdd,
																						this.menuItemROIDeleteNewest,
																						this.menuItemROIDeleteAll,
																						this.menuItemROICreateNewWindow,
																						this.menuItemClipping});
			this.menuItemROI.Text = "&ROI";
			this.menuItemROI.Popup += new System.EventHandler(this.MenuItemROIOnPopup);
			// 
			// menuItemROIAdd
			// 
			this.menuItemROIAdd.Index = 0;
			this.menuItemROIAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuItemROIAdd.Text = "&Add ...";
			this.menuItemROIAdd.Click += new System.EventHandler(this.MenuItemROIAddOnClick);
			// 
			// menuItemROIDeleteNewest
			// 
			this.menuItemROIDeleteNewest.Index = 1;
			this.menuItemROIDeleteNewest.Text = "D&elete Newest";
			this.menuItemROIDeleteNewest.Click += new System.EventHandler(this.MenuItemROIDeleteNewestOnClick);
			// 
			// menuItemROIDeleteAll
			// 
			this.menuItemROIDeleteAll.Index = 2;
			this.menuItemROIDeleteAll.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftR;
			this.menuItemROIDeleteAll.Text = "&Delete All";
			this.menuItemROIDeleteAll.Click += new System.EventHandler(this.MenuItemROIDeleteAllOnClick);
			// 
			// menuItemROICreateNewWindow
			// 
			this.menuItemROICreateNewWindow.Index = 3;
			this.menuItemROICreateNewWindow.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItemROICreateNewWindow.Text = "Create &New Window";
			this.menuItemROICreateNewWindow.Click += new System.EventHandler(this.MenuItemROICreateNewWindowOnClick);
			// 
			// menuItemClipping
			// 
			this.menuItemClipping.Index = 4;
			this.menuItemClipping.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			this.menuItemClipping.Text = "&Clipping";
			this.menuItemClipping.Click += new System.EventHandler(this.MenuItemClippingOnClick);
			// 
			// menuItemProcessingRegression
			// 
			this.menuItemProcessingRegression.Index = 1;
			this.menuItemProcessingRegression.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.menuItemProcessingRegressionPolynomial});
			this.menuItemProcessingRegression.Text = "Regression";
			// 
			// menuItemProcessingRegressionPolynomial
			// 
			this.menuItemProcessingRegressionPolynomial.Index = 0;
			this.menuItemProcessingRegressionPolynomial.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemProcessingRegressionPolynomial.Text = "Polynomial";
			this.menuItemProcessingRegressionPolynomial.Click += new System.EventHandler(this.MenuItemProcessingRegressionPolynomialOnClick);
			// 
			// menuItemProcessingFiltering
			// 
			this.menuItemProcessingFiltering.Index = 2;
			this.menuItemProcessingFiltering.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.menuItemProcessingFilteringGaussian,
																										 this.menuItemProcessingFilteringBandpassGaussian});
			this.menuItemProcessingFiltering.RadioCheck = true;
			this.menuItemProcessingFiltering.Text = "&Filtering";
			// 
			// menuItemProcessingFilteringGaussian
			// 
			this.menuItemProcessingFilteringGaussian.Index = 0;
			this.menuItemProcessingFilteringGaussian.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.menuItemProcessingFilteringGaussian.Text = "&Gaussian ...";
			this.menuItemProcessingFilteringGaussian.Click += new System.EventHandler(this.MenuItemProcessingFilteringGaussianOnClick);
			// 
			// menuItemProcessingFilteringBandpassGaussian
			// 
			this.menuItemProcessingFilteringBandpassGaussian.Index = 1;
			this.menuItemProcessingFilteringBandpassGaussian.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
			this.menuItemProcessingFilteringBandpassGaussian.Text = "&Band-Pass Gaussian";
			this.menuItemProcessingFilteringBandpassGaussian.Click += new System.EventHandler(this.MenuItemProcessingFilteringBandpassGaussian_Click);
			// 
			// menuItemProcessingInvalidData
			// 
			this.menuItemProcessingInvalidData.Index = 3;
			this.menuItemProcessingInvalidData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										  this.menuItemProcessingInvalidDataPolynomial});
			this.menuItemProcessingInvalidData.Text = "&Invalid Data";
			// 
			// menuItemProcessingInvalidDataPolynomial
			// 
			this.menuItemProcessingInvalidDataPolynomial.Index = 0;
			this.menuItemProcessingInvalidDataPolynomial.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.menuItemProcessingInvalidDataPolynomial.Text = "&Polynomial ...";
			this.menuItemProcessingInvalidDataPolynomial.Click += new System.EventHandler(this.MenuItemProcessingInvalidDataPolynomialOnClick);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemProcessingDataPitch,
																					  this.menuItemHeightShift,
																					  this.menuItemInversion,
																					  this.menuItemMultiplication});
			this.menuItem1.Text = "&Manipulation";
			// 
			// menuItemProcessingDataPitch
			// 
			this.menuItemProcessingDataPitch.Index = 0;
			this.menuItemProcessingDataPitch.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuItemProcessingDataPitch.Text = "&Data pitch";
			this.menuItemProcessingDataPitch.Click += new System.EventHandler(this.MenuItemProcessingDataPitchOnClick);
			// 
			// menuItemHeightShift
			// 
			this.menuItemHeightShift.Index = 1;
			this.menuItemHeightShift.Shortcut = System.Windows.Forms.Shortcut.AltUpArrow;
			this.menuItemHeightShift.Text = "Height &Shift";
			this.menuItemHeightShift.Click += new System.EventHandler(this.MenuItemHeightShiftOnClick);
			// 
			// menuItemInversion
			// 
			this.menuItemInversion.Index = 2;
			this.menuItemInversion.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
			this.menuItemInversion.Text = "In&version";
			this.menuItemInversion.Click += new System.EventHandler(this.MenuItemInversionOnClick);
			// 
			// menuItemMultiplication
			// 
			this.menuItemMultiplication.Index = 3;
			this.menuItemMultiplication.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
			this.menuItemMultiplication.Text = "&Multiplication";
			this.menuItemMultiplication.Click += new System.EventHandler(this.MenuItemMultiplicationOnClick);
			// 
			// menuItemTipCompensation
			// 
			this.menuItemTipCompensation.Index = 5;
			this.menuItemTipCompensation.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftT;
			this.menuItemTipCompensation.Text = "&Tip Compensation";
			this.menuItemTipCompensation.Click += new System.EventHandler(this.MenuItemTipCompensationOnClick);
			// 
			// menuItemEnvelope
			// 
			this.menuItemEnvelope.Index = 6;
			this.menuItemEnvelope.Text = "&Envelope";
			this.menuItemEnvelope.Click += new System.EventHandler(this.MenuItemEnvelopeOnClick);
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.Index = 4;
			this.menuItemWindow.MdiList = true;
			this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItem2,
																						   this.menuItemWindowCreateCopy});
			this.menuItemWindow.MergeOrder = 5;
			this.menuItemWindow.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemWindow.Text = "&Window";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "-";
			// 
			// menuItemWindowCreateCopy
			// 
			this.menuItemWindowCreateCopy.Index = 1;
			this.menuItemWindowCreateCopy.Text = "&Create Copy";
			this.menuItemWindowCreateCopy.Click += new System.EventHandler(this.MenuItemWindowCreateCopyOnClick);
			// 
			// Topo2DForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(292, 211);
			this.Controls.Add(this.statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(200, 250);
			this.Name = "Topo2DForm";
			this.Text = "2D-Profile";
			this.Closed += new System.EventHandler(this.OnClosed);
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumPoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelPitch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumInvalid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region 初期設定
		/// <summary>
		/// Moves ROI blocks out of data.Comment into ROIs, undoing what
		/// MenuItemSaveAsDataFileOnClick appends to the comment before writing a file.
		/// </summary>
		private void SetROIsFromComments()
		{
			// コメントからROIを設定する
			if(data.Comment==null || data.Comment.Length==0){
				// An empty or null comment has no ROI blocks, and returning early also skips the
				// trims at the end.
				return;
			}
			// These tags match the XElement named "ProAna3D.ROI" that the data-file save
			// serializes into the comment.
			string strBeginTag="<ProAna3D.ROI>";
			string strEndTag="</ProAna3D.ROI>";
			// Each pass cuts one block out of the comment, so searching from the start again finds
			// the next one. The loop ends as soon as either tag is missing.
			for(;;){
				int idxBegin=data.Comment.IndexOf(strBeginTag);
				// The end tag is searched from just after the begin tag, so an end tag that
				// appears earlier in the text does not pair with it.
				int idxEnd=data.Comment.IndexOf(strEndTag,idxBegin+1);
				if(idxBegin==-1 || idxEnd==-1){
					break;
				}
				// Example: for "ab<ProAna3D.ROI>abc</ProAna3D.ROI>", idxBegin is 2, idxEnd is 19
				// and the end tag has 15 characters, so length is 19-2+15=32 and covers indexes 2
				// through 33.
				int length=idxEnd-idxBegin+strEndTag.Length;
				string portion=data.Comment.Substring(idxBegin,length);
				// 読んだ部分を消去しておこう
				data.Comment=data.Comment.Remove(idxBegin,length);

				// タグを消去しよう
				portion=portion.Remove(portion.IndexOf(strBeginTag),strBeginTag.Length);
				// With both tags removed and the text trimmed, only the inner text is left, and
				// ROIs.AddROI parses it into one or more ROIs.
				portion=portion.Remove(portion.IndexOf(strEndTag),strEndTag.Length);
				// 前後の文字を削除しよう
				portion=portion.Trim();

				// ROIを設定する
				ROIs.AddROI(portion);
			}
			// Removing blocks can leave blank lines at either end. Trailing null characters are
			// also stripped so the comment ends with real text.
			data.Comment=data.Comment.Trim();	// 前後の改行を削除しておこう
			data.Comment=data.Comment.TrimEnd(new char[]{'\0'});	// 末尾のヌル文字を削除しておこう
		}
		/// <summary> フォームが初めて起動されたときの処理
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Load expects the MDI parent to be a ProAna3DMainForm, because it takes that form's
			// GnuplotLinker for plots from this window.
			gpl=((ProAna3DMainForm)MdiParent).GnuplotLinker;

			// Registry settings and layout are built first. The ROIs recovered next are then drawn
			// by the first Paint, which happens after Load.
			MyInitializeComponent();
			SetROIsFromComments();
		}
		private void OnClosed(object sender,System.EventArgs e)
		{
			// Lets the main form clear its information view now that this window is gone.
			if(MdiParent is ProAna3DMainForm){
				((ProAna3DMainForm)MdiParent).InfoFormReset();
			}
			// Closes the plotting link when this window closes, if it is open.
			if(gpl!=null && gpl.IsOpened){
				gpl.Close();
			}
		}
		/// <summary>
		/// The panel docks to fill the form, and all drawing and pointer handling happen on it, not
		/// on the form itself.
		/// </summary>
		private void AddPanelProfile2D()
		{
			// 数値表示部分のパネルの作成
			panelProfile2D.Parent=this;
			panelProfile2D.Dock=DockStyle.Fill;
			// 背景色の設定
			panelProfile2D.BackColor=SystemColors.Window;
			panelProfile2D.ForeColor=SystemColors.WindowText;

			panelProfile2D.Paint+=new PaintEventHandler(PanelProfile2DOnPaint);
			panelProfile2D.Resize+=new EventHandler(PanelProfile2DOnResize);
			panelProfile2D.MouseMove+=new MouseEventHandler(PanelProfile2DOnMouseMove);
			panelProfile2D.DoubleClick+=new EventHandler(PanelProfile2DOnDoubleClick);
			panelProfile2D.MouseDown+=new MouseEventHandler(PanelProfile2DOnMouseDown);
			panelProfile2D.MouseUp+=new MouseEventHandler(PanelProfile2DOnMouseUp);
		}
		/// <summary>
		/// Makes a new window share this window's title, registry key, data, display handle, ROIs,
		/// event listeners and MDI parent. The copy's OnLoad rebuilds Profile2DHandle from the
		/// registry, so the copied handle matters only until then. Callers usually change the
		/// copy's data and Text afterwards.
		/// </summary>
		public void CopyTo(Topo2DForm copy)
		{
			copy.Text=this.Text;
			copy.strRegKey=strRegKey;
			data.CopyTo(copy.data);
			Profile2DHandle.CopyTo(copy.Profile2DHandle);
			ROIs.CopyTo(copy.ROIs);
			// Assigning the delegate means a clone's ROI changes notify the same subscribers as
			// this window.
			copy.ROICountChanged=this.ROICountChanged;

			copy.ColorBarHeightAuto=this.ColorBarHeightAuto;

			copy.significantFigure=this.significantFigure;

			// Setting MdiParent here makes every clone shown through CopyTo open as a sibling
			// child window inside the same main form.
			copy.MdiParent=this.MdiParent;
		}
		/// <summary> レジストリからすべての情報を読み込む形で初期化する
		/// InitializeComponent()でやろうと思ったのだが，MyInitialize()とうするか
		/// 迷ったのでメソッド名に従い，表現するためにこうした．
		/// フォームを単に表示したい場合に使用する．
		/// </summary>
		private void MyInitializeComponent()
		{
			RegistryKey HandleStrRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			int ProfileClientWidth=Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_SIZE_PROFILE_WIDTH,DEFAULT_SIZE_PROFILE_WIDTH));
			int ProfileClientHeight=Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_SIZE_PROFILE_HEIGHT,DEFAULT_SIZE_PROFILE_HEIGHT));
			Size ProfileClientSize=new Size(ProfileClientWidth,ProfileClientHeight);
			Graphics g=this.panelProfile2D.CreateGraphics();
			Font FontOfScale=new Font(
				Convert.ToString(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_SCALE_FAMILY_NAME,DEFAULT_FONT_SCALE.Name)),
				Convert.ToSingle(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_SCALE_SIZE,DEFAULT_FONT_SCALE.SizeInPoints)),
				MyGraphicsFont.GetFontStyleFromString(Convert.ToString(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_SCALE_STYLE,DEFAULT_FONT_SCALE.Style)))
				);
			ColorBarHeightAuto=Convert.ToBoolean(HandleStrRegKey.GetValue(STR_REG_KEY_IS_SCALE_Z_HEIGHT_AUTO,DEFAULT_IS_SCALE_Z_HEIGHT_AUTO));
			double ColorBarScaleMin,ColorBarScaleMax;
			if(ColorBarHeightAuto){
				ColorBarScaleMax=CMyMath.Csfig(data.MaxZ,this.significantFigure);
				ColorBarScaleMin=CMyMath.Csfig(data.MinZ,this.significantFigure);
			}else{
				ColorBarScaleMax=Convert.ToDouble(HandleStrRegKey.GetValue(STR_REG_KEY_SCALE_Z_HEIGHT_MAX,DEFAULT_Z_HEIGHT_MAX));
				ColorBarScaleMin=Convert.ToDouble(HandleStrRegKey.GetValue(STR_REG_KEY_SCALE_Z_HEIGHT_MIN,DEFAULT_Z_HEIGHT_MIN));
			}
			uint BarHeightX=Convert.ToUInt32(HandleStrRegKey.GetValue(STR_REG_KEY_SIZE_SCALE_X_BAR_HEIGHT,DEFAULT_SIZE_SCALE_X_BAR_HEIGHT));
			uint BarWidthZ=Convert.ToUInt32(HandleStrRegKey.GetValue(STR_REG_KEY_SIZE_SCALE_Z_BAR_WIDTH,DEFAULT_SIZE_SCALE_Z_BAR_WIDTH));
			this.Profile2DHandle=new Profile2D(g,ProfileClientSize,FontOfScale,ColorBarScaleMax,ColorBarScaleMin,BarHeightX,BarWidthZ,this.data);
			
			// データによって色領域などが決まるので，データを設定する
			Unit unitXY=new Unit((UnitPrefix)Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_UNIT_XY,DEFAULT_UNIT_XY)),"m",1.0);
			Profile2DHandle.SetXYUnit(unitXY,g,this.data);
			
			// 数値データの大きさ
			Unit unitZ=new Unit((UnitPrefix)Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_UNIT_Z,DEFAULT_UNIT_Z)),"m",1.0);
			Profile2DHandle.SetZUnit(unitZ,g,this.data);
			// フォームをちょうどいい大きさに設定しなおす
			int dw,dh;
			dw=Profile2DHandle.Setting.RectWholeDraw.Size.Width-panelProfile2D.Width;
			dh=Profile2DHandle.Setting.RectWholeDraw.Size.Height-panelProfile2D.Height+statusBar.Height;
			ClientSize=new Size(ClientSize.Width+dw,ClientSize.Height+dh);

			Profile2DHandle.Setting.LineWidthScale=Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_LINE_WIDTH_SCALE,DEFAULT_LINE_WIDTH_SCALE));
			Profile2DHandle.Setting.LineWidthProfile=Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_LINE_WIDTH_PROFILE,DEFAULT_LINE_WIDTH_PROFILE));

			Profile2DHandle.Setting.ColorProfile=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_PROFILE,DEFAULT_COLOR_PROFILE.ToArgb())));
			Profile2DHandle.Setting.ColorScale=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_SCALE,DEFAULT_COLOR_SCALE.ToArgb())));
			Profile2DHandle.Setting.ColorBackGround=Profile2DHandle.Setting.ColorProfileBackGround=Profile2DHandle.Setting.ColorProfileEdge=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_BACK_GROUND,DEFAULT_COLOR_BACKGROUND.ToArgb())));

			Profile2DHandle.Setting.ColorROILineAndText=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT,DEFAULT_COLOR_ROI_LINE_AND_TEXT.ToArgb())));
			Profile2DHandle.Setting.ColorROITag=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_ROI_TAG,DEFAULT_COLOR_ROI_TAG.ToArgb())));
			Profile2DHandle.Setting.LineWidthROI=Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_LINE_WIDTH_ROI,DEFAULT_LINE_WIDTH_ROI));
	
			Profile2DHandle.Setting.FontROI=new Font(
				Convert.ToString(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_ROI_FAMILY_NAME,DEFAULT_FONT_ROI.Name)),
				Convert.ToSingle(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_ROI_SIZE,DEFAULT_FONT_ROI.SizeInPoints)),
				MyGraphicsFont.GetFontStyleFromString(Convert.ToString(HandleStrRegKey.GetValue(STR_REG_KEY_FONT_ROI_STYLE,DEFAULT_FONT_ROI.Style)))
				);
			
			Profile2DHandle.Setting.DoDrawZZero=Convert.ToBoolean(HandleStrRegKey.GetValue(STR_REG_KEY_DO_DRAW_Z_ZERO,DEFAULT_DO_DRAW_Z_ZERO));
			Profile2DHandle.Setting.ColorZZero=Color.FromArgb(Convert.ToInt32(HandleStrRegKey.GetValue(STR_REG_KEY_COLOR_Z_ZERO,DEFAULT_COLOR_Z_ZERO.ToArgb())));

			HandleStrRegKey.Close();
			g.Dispose();
			
			// status bar
			statusBarPanelMessage.Text="Ready";
			statusBarPanelNumPoint.Text=data.DataNumX.ToString()+"*"+data.DataNumY.ToString();
			statusBarPanelPitch.Text="dx="+unitXY.ConvertFromNone(data.PitchX)+" "+unitXY.FullUnitString;
			if(data.TotalInvalidNumber>1){
				statusBarPanelNumInvalid.Text=string.Format("{0} Invalid Pts.",data.TotalInvalidNumber);
			}else{
				statusBarPanelNumInvalid.Text=string.Format("");
			}

			// InfoForm
			if(MdiParent is ProAna3DMainForm){
				((ProAna3DMainForm)MdiParent).InfoFormRefresh();
			}
		}
		#region panelProfile2Dのイベントハンドラ
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数
		/// </summary>
		private void PanelProfile2DOnPaint(Object obj,PaintEventArgs pea)
		{
			// Each repaint draws everything from data and ROIs. The first paint also unlocks the
			// resize and mouse handlers through IsProfileShown.
			Profile2DHandle.DrawAll(pea.Graphics,data,this.ROIs,true);
			IsProfileShown=true;
		}
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数 </summary>
		private void PanelProfile2DOnResize(object sender,EventArgs e)
		{
			// Skips work while minimized or before the first paint, because the panel size then
			// does not describe a usable drawing area.
			if(Profile2DHandle==null || WindowState==FormWindowState.Minimized||!IsProfileShown){
				return;
			}
			// 描画してみる
			Graphics g=this.panelProfile2D.CreateGraphics();
			// The status bar height is subtracted from the panel height before the profile is
			// resized to the new panel size.
			Profile2DHandle.ChangeDrawSize(g,data,ROIs,panelProfile2D.Width,panelProfile2D.Height-statusBar.Height);
			
			// レジストリに保存する
			if(!((Profile2DHandle.RectangleOfProfile.Width==0) || (Profile2DHandle.RectangleOfProfile.Height==0))){
				// Only a profile rectangle with non-zero size is stored, so a collapsed window
				// never saves a 0 that the next MyInitializeComponent would read back as the
				// profile size.
				RegistryKey HandleStrRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
				HandleStrRegKey.SetValue(STR_REG_KEY_SIZE_PROFILE_WIDTH,Profile2DHandle.RectangleOfProfile.Width);
				HandleStrRegKey.SetValue(STR_REG_KEY_SIZE_PROFILE_HEIGHT,Profile2DHandle.RectangleOfProfile.Height);
				HandleStrRegKey.Close();
			}
		}
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数 </summary>
		private void PanelProfile2DOnMouseMove(object sender,MouseEventArgs e)
		{
			// The panel position is hit-tested against the current layout, and the result is kept
			// in MousePointingRegion for the click and key handlers.
			Point mousePoint=new Point(e.X,e.Y);
			Graphics g=panelProfile2D.CreateGraphics();
			MousePointingRegion=Profile2DHandle.GetCurrentPosition(g,mousePoint,data,ROIs);

			switch(MousePointingRegion){
				case MousePointRegion.InsideNone:
					statusBarPanelMessage.Text="Ready";
					break;
				case MousePointRegion.Outside:
					statusBarPanelMessage.Text="Ready";
					break;
				case MousePointRegion.Profile:
					// Converts the pointer X into a data index only inside the profile or its
					// edge. The drag lines and ROI creation use this index.
					MousePointingX=Profile2DHandle.GetCurrentPositionDataX(mousePoint, data);
					PanelProfile2DOnMouseMoveSetStatusbarTextData();
					break;
				case MousePointRegion.ProfileEdge:
					MousePointingX=Profile2DHandle.GetCurrentPositionDataX(mousePoint, data);
					PanelProfile2DOnMouseMoveSetStatusbarTextData();
					break;
				case MousePointRegion.ScaleZBar:
					statusBarPanelMessage.Text="Z-Scale Bar";
					break;
				case MousePointRegion.ScaleZStringMin:
					statusBarPanelMessage.Text="Z-Scale Min";
					break;
				case MousePointRegion.ScaleZStringMax:
					statusBarPanelMessage.Text="Z-Scale Max";
					break;
				case MousePointRegion.ScaleXBar:
					statusBarPanelMessage.Text="X-Scale Bar";
					break;
				case MousePointRegion.ScaleXStringMin:
					statusBarPanelMessage.Text="X-Scale Min";
					break;
				case MousePointRegion.ScaleXStringMax:
					statusBarPanelMessage.Text="X-Scale Max";
					break;
				case MousePointRegion.ROITag:
					// Finds which ROI tag lies under the pointer, so the context menu, the Delete
					// key and double-click act on that ROI.
					MousePointingROI=Profile2DHandle.GetSelectedROINo(g,mousePoint,data,ROIs);
					// The message numbers ROIs from 1, while MousePointingROI is zero-based.
					statusBarPanelMessage.Text=string.Format("ROI {0} (Press Delele-Key to Delete)",MousePointingROI+1);
					break;
			}
			// ROISelecting
			if(ROISelecting){
				// While dragging, the profile area is redrawn first to erase the old lines. The
				// fixed start line and the line at the current index are then drawn over it.
				Profile2DHandle.DrawProfileArea(g,data,ROIs,false);
				if(ROITempX0!=int.MaxValue){
					Profile2DHandle.DrawROILine(g,data,ROITempX0);
				}
				if(MousePointingX!=int.MaxValue){
					Profile2DHandle.DrawROILine(g,data,MousePointingX);
				}
			}

			g.Dispose();

		}
		/// <summary>
		/// Builds the status text for the data point at MousePointingX, in the current Z display
		/// unit.
		/// </summary>
		private void PanelProfile2DOnMouseMoveSetStatusbarTextData()
		{
			// 座標データを表示するための準備
			string strMessage=string.Format("Z({0}) = ",MousePointingX);
			Unit unitZ=Profile2DHandle.Setting.unitZ;
			
			// 対象のZ成分を表示する
			if(data.DataNumY==1){		// 1次元の場合
				
				// When DataNumY is 1 the profile runs along X and the index addresses data[x,0];
				// otherwise it is the Y index in column 0. For a 1*300 data set with the pointer
				// at index 120, the text shows data[0,120].
				if(data.ZValidOutput(MousePointingX,0)){
					// The raw value is converted into the Z display unit and rounded to 3
					// significant figures by Csfig before it is printed with the unit string.
					strMessage+=string.Format("{0} {1}",CMyMath.Csfig(unitZ.ConvertFromNone(data[MousePointingX,0]),3),unitZ.FullUnitString);
				}else{
					strMessage+="Invalid Point";
				}
			}else{						// 2次元の場合
				if(data.ZValidOutput(0,MousePointingX)){
					strMessage+=string.Format("{0} {1}",CMyMath.Csfig(unitZ.ConvertFromNone(data[0,MousePointingX]),3),unitZ.FullUnitString);
				}else{
					strMessage+="Invalid Point";
				}
			}
			statusBarPanelMessage.Text=strMessage;
		}
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数
		/// </summary>
		private void PanelProfile2DOnDoubleClick(object sender,EventArgs e)
		{
			// A double-click ends any drag and clears Cursor.Clip, which lets the pointer leave
			// the profile again.
			ROISelecting=false;
			Cursor.Clip=new Rectangle();
			this.Refresh();

			// On an ROI tag, a double-click edits that ROI. Anywhere else it opens the view
			// settings: page 1 when over the profile or its edge, page 0 otherwise.
			if(MousePointingRegion==MousePointRegion.ROITag){
				ROIMousePointingChange();
			}else{
				
				// ダイアログボックスを呼び出す
				int StartPageNo=0;
				if(MousePointingRegion==MousePointRegion.Profile || MousePointingRegion==MousePointRegion.ProfileEdge){
					StartPageNo=1;
				}
				ShowSettingDialog(StartPageNo);
			}
		}
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数 </summary>
		private void PanelProfile2DOnMouseDown(object sender,MouseEventArgs e)
		{
			// Ignored before the first paint, since no layout exists yet to decide where the press
			// landed.
			if(!IsProfileShown){
				return;
			}
			// A left press starts a drag only over the profile or its edge, and only when a data
			// index has been resolved under the pointer.
			if(e.Button==MouseButtons.Left){
				if(MousePointingRegion==MousePointRegion.Profile || MousePointingRegion==MousePointRegion.ProfileEdge){
					if(MousePointingX!=int.MaxValue){
						ROISelecting=true;
						ROITempX0=MousePointingX;
						// Confines the pointer to the profile rectangle with its edge, converted
						// to screen coordinates. The confinement stays until the button is
						// released or a double-click clears it.
						Cursor.Clip=new Rectangle(PointToScreen(Profile2DHandle.RectangleOfProfileWithEdge.Location),Profile2DHandle.RectangleOfProfileWithEdge.Size);
						Graphics g=panelProfile2D.CreateGraphics();
						Profile2DHandle.DrawROILine(g,this.data,ROITempX0);
						g.Dispose();
					}
				}
			}
			// A right press clears the remembered index, so a later left release adds an ROI only
			// after a move has set a fresh index.
			if(e.Button==MouseButtons.Right){
				MousePointingX=int.MaxValue;
				PanelProfile2DOnMouseDownShowContextMenu(e);
			}
		}
		/// <summary>
		/// Context-menu wrapper that opens the edit dialog for the ROI under the pointer.
		/// </summary>
		private void PanelProfile2DOnMouseDownShowContextMenuROIChange(object sender,EventArgs e)
		{
			ROIMousePointingChange();
		}
		/// <summary>
		/// Context-menu wrapper that makes a new window from the data inside the ROI under the
		/// pointer.
		/// </summary>
		private void PanelProfile2DOnMouseDownShowContextMenuROICreateNewWindow(object sender,EventArgs e)
		{
			CreateNewWindowForROI(MousePointingROI);
		}
		/// <summary>
		/// Builds a fresh context menu for each right press, from the region under the pointer and
		/// the current ROI count.
		/// </summary>
		private void PanelProfile2DOnMouseDownShowContextMenu(MouseEventArgs e)
		{
			// CONTEXTMENU を表示する
			ContextMenu cm=new ContextMenu();
			// View commands are offered only when the press lands on some part of the drawing.
			if(MousePointingRegion!=MousePointRegion.Outside){
				cm.MenuItems.Add("View Setting",new EventHandler(this.MenuItemViewSettingOnClick));
				cm.MenuItems.Add("Copy to Clipboard",new EventHandler(this.MenuItemViewCopyToClipboardOnClick));
			}
			cm.MenuItems.Add("-");
			cm.MenuItems.Add("Add ROI ...",new EventHandler(this.MenuItemROIAddOnClick));
			// Commands for a single ROI appear only when the pointer is on an ROI tag, because
			// they act on MousePointingROI.
			if(MousePointingRegion==MousePointRegion.ROITag){
				cm.MenuItems.Add("This ROI ...",new EventHandler(PanelProfile2DOnMouseDownShowContextMenuROIChange));
				cm.MenuItems.Add("Delete This ROI",new EventHandler(this.ROIDeleteMousePointing));
				cm.MenuItems.Add("Create New Window",new EventHandler(this.PanelProfile2DOnMouseDownShowContextMenuROICreateNewWindow));
			}
			if(this.ROIs.Count>0){
				cm.MenuItems.Add("Delete All ROIs",new System.EventHandler(this.MenuItemROIDeleteAllOnClick));
			}
			if(cm.MenuItems.Count>0){
				// The menu appears at the press position, in coordinates relative to this form.
				cm.Show(this,new Point(e.X,e.Y));
			}
		}
		/// <summary> パネルに設定したEventHandlerによって呼び出される関数 </summary>
		private void PanelProfile2DOnMouseUp(object sender,MouseEventArgs e)
		{
			// Like the press handler, release does nothing until the profile has been drawn once.
			if(!IsProfileShown){
				return;
			}
			if((MousePointingRegion==MousePointRegion.Profile || 
				MousePointingRegion==MousePointRegion.ProfileEdge) &&
				e.Button==MouseButtons.Left){
				if(ROISelecting){
					ROISelecting=false;
					Cursor.Clip=new Rectangle();
					// An ROI is added only when the press and release indexes differ and both are
					// set. A press at 40 and release at 40 adds nothing, while a press at 40 and
					// release at 120 calls ROIAdd(40,120,true).
					if(ROITempX0!=MousePointingX && ROITempX0!=int.MaxValue && MousePointingX!=int.MaxValue){
						ROIAdd(ROITempX0,MousePointingX,true);
					}
					// Refresh clears the drag lines and draws the new ROI set.
					this.Refresh();
				}
			}
			// The start index is cleared after every release, so a new drag cannot reuse an old
			// start point.
			ROITempX0=int.MaxValue;
		}
		#endregion
		#endregion	// 初期設定

		#region キーショートカット
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs kea)
		{
			// Delete removes the ROI whose tag is under the pointer; ROIDeleteMousePointing does
			// nothing when the pointer is elsewhere.
			if(kea.KeyCode==Keys.Delete){
				ROIDeleteMousePointing(this,EventArgs.Empty);
			}
		}
		#endregion	// キーショートカット

		#region 共通の動作
		/// <summary>
		/// Shows an ROI dialog limited to indexes 0 to DataNumX*DataNumY-1. For a 500*1 profile the
		/// limit is 499. OK writes both ends into the existing ROI in place; the count does not
		/// change, so no ROICountChanged is raised.
		/// </summary>
		private void ROIMousePointingChange()
		{
			// ダイアログボックスを呼び出す
			ROIInt2D roi=ROIs[MousePointingROI];
			ROISet2DForm dlg=new ROISet2DForm();
			dlg.MaxX0=data.DataNumX*data.DataNumY-1;
			dlg.MaxX1=data.DataNumX*data.DataNumY-1;
			dlg.X0=roi.X0;
			dlg.X1=roi.X1;
			dlg.Tittle=string.Format("ROI - {0}",(MousePointingROI+1));
			if(dlg.ShowDialog()==DialogResult.OK){
				// 設定
				roi.Set(dlg.X0,dlg.X1,true);
				// 再描画
				this.Refresh();
			}
		}
		/// <summary>
		/// Checks both the region and the index range before deleting. The message uses the same
		/// index plus one, so it names the ROI that was just removed.
		/// </summary>
		private void ROIDeleteMousePointing(Object sender,EventArgs e)
		{
			// ダイアログボックスを呼び出す
			if(MousePointingRegion==MousePointRegion.ROITag){
				if(0<=MousePointingROI && MousePointingROI<ROIs.Count){
					// 再描画
					ROIDelete(MousePointingROI);
					this.Refresh();
					statusBarPanelMessage.Text=string.Format("ROI {0} deleted.",MousePointingROI+1);
				}
			}
		}
		/// <summary> ダイアログボックスを表示して,指定したROI領域の変更を行う．
		/// ダイアログボックスが"OK"でない場合は変更は行われない．
		/// </summary>
		private void ROISettingMousePointing(Object sender,EventArgs e)
		{
			// ダイアログボックスを呼び出す
			ROIInt2D roi=ROIs[MousePointingROI];
			ROISet2DForm dlg=new ROISet2DForm();
			dlg.MaxX0=data.DataNumX*data.DataNumY-1;
			dlg.MaxX1=data.DataNumX*data.DataNumY-1;
			dlg.X0=roi.X0;
			dlg.X1=roi.X1;
			dlg.Tittle=string.Format("ROI - {0}",(MousePointingROI+1));
			if(dlg.ShowDialog()==DialogResult.OK){
				// 設定
				roi.Set(dlg.X0,dlg.X1,true);
				// 再描画
				this.Refresh();
			}
		}
		/// <summary> Data3DをSurfFileWindows.FileSaveAs関数を用いて保存する
		/// </summary>
		public void MenuItemSaveAsDataFileOnClick(Object sender,EventArgs e)
		{
			// Reads the last successful save format and casts it back from the int written after a
			// save; the enum default is used on the first save.
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			SurfFileSaveFormat defSurfFileSaveFormat=(SurfFileSaveFormat)HandleRegKey.GetValue(STR_REG_KEY_DEFAULT_FILE_TYPE_SAVE_DATA,DEFAULT_SURFFILE_SAVE_FORMAT);	// レジストリからデフォルト値を読み込む
			HandleRegKey.Close();
			// The save dialog starts from the window title, which derived windows have already
			// tagged, for example with "-Copy".
			data.FileName=this.Text;

			// ROIs are appended to the comment only for this save, as an XElement that serializes
			// to "<ProAna3D.ROI>...</ProAna3D.ROI>"; SetROIsFromComments cuts the block back out
			// on load.
			string commentBeforeSave=data.Comment;
			if(ROIs.Count>=1){
				XElement xeROI=new XElement("ProAna3D.ROI",ROIs.GetROIsCSVString());
				data.Comment+=xeROI;
			}

			// The last two arguments are the base-unit size of one display unit for X and Z, taken
			// from ConvertToNone(1.0) of the current units.
			bool isSaved=SurfFileWindows.FileSaveAs(data,ref defSurfFileSaveFormat,Profile2DHandle.Setting.unitX.ConvertToNone(1.0),Profile2DHandle.Setting.unitZ.ConvertToNone(1.0));
			// The comment is restored whether or not the save succeeded, so the ROI block never
			// stays in the data held in memory.
			data.Comment=commentBeforeSave;
			// On a cancelled or failed save, the format choice and the title are left unchanged.
			if(!isSaved){
				return;
			}

			// 最後に保存式をレジストリに保存しておく
			RegistryKey HandleStrRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			HandleStrRegKey.SetValue(STR_REG_KEY_DEFAULT_FILE_TYPE_SAVE_DATA,(int)defSurfFileSaveFormat);
			HandleStrRegKey.Close();

			// The title takes the file name that the save wrote back into data.
			this.Text=data.FileName;
		}
		/// <summary>
		/// Renders the same picture as the panel into an off-screen bitmap of the whole drawing
		/// size, then saves it in a format chosen by the user.
		/// </summary>
		private void MenuItemSaveAsImageFileOnClick(Object sender,EventArgs e)
		{
			// Bitmapの設定
			Bitmap bitmapDraw=new Bitmap(Profile2DHandle.Setting.RectWholeDraw.Width,Profile2DHandle.Setting.RectWholeDraw.Height,PixelFormat.Format24bppRgb);
			Graphics g0=Graphics.FromImage(bitmapDraw);
			// 描画は固体情報と解析情報を含めたものにしておこう
			Profile2DHandle.DrawAll(g0,data,this.ROIs,false);

			// 保存先の拡張子をレジストリから読み込む
			RegistryKey HandleStrRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			string strTypeName=Convert.ToString(HandleStrRegKey.GetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE,DEFAULT_FILE_TYPE_SAVE_IMAGE));
			HandleStrRegKey.Close();
			
			// ファイルタイプおよびテンポラリファイル名を取得する
			ImageFormat defaultTypeSaveImage=MyFileTools.ConvertImageFormatStringToImageFormat(strTypeName);
			string defFilename=Path.GetFileNameWithoutExtension(data.FileName);

			// ファイルに保存する
			if(!MyFileTools.SaveImageFile(bitmapDraw,ref defFilename,ref defaultTypeSaveImage)){
				// 保存できなかった場合
				MessageBox.Show("Failed to Save the Image","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// 最後に保存式をレジストリに保存しておく
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKey,true);
			// The chosen format's name is stored even after a failed save, and the next image save
			// reads it back through ConvertImageFormatStringToImageFormat.
			HandleRegKey.SetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE,defaultTypeSaveImage.ToString());
			HandleRegKey.Close();
		}
		private void MenuItemViewSettingOnClick(Object sender,EventArgs e)
		{
			// The menu always opens the settings dialog on page 0; a double-click on the profile
			// opens page 1.
			ShowSettingDialog(0);
		}
		/// <summary>
		/// Draws the whole picture into a 32bpp premultiplied-alpha bitmap and places it on the
		/// clipboard. Passing true keeps the image there after the application exits.
		/// </summary>
		private void MenuItemViewCopyToClipboardOnClick(Object sender,EventArgs e)
		{
			// 描画
			Bitmap BitMapDraw=new Bitmap(Profile2DHandle.Setting.RectWholeDraw.Width, Profile2DHandle.Setting.RectWholeDraw.Height, PixelFormat.Format32bppPArgb);
			Graphics g=Graphics.FromImage(BitMapDraw);
			// 解析情報およびProfile情報を
			Profile2DHandle.DrawAll(g,data,this.ROIs,false);

			// クリップボードにコピーする
			Clipboard.SetDataObject(BitMapDraw,true);
		}
		#endregion

		#region MenuItemAnalysis
		/// <summary>
		/// The area measurement needs at least one ROI, so its item is disabled when there are
		/// none. The item states are then passed to the popped-up menu, which may be the merged
		/// copy in the MDI parent's menu.
		/// </summary>
		private void MenuItemAnalysisOnPopup(Object sender,EventArgs e)
		{
			if(ROIs.Count<1){
				menuItemAnalysisMeasureArea.Enabled=false;
			}else{
				menuItemAnalysisMeasureArea.Enabled=true;
			}
			MyDotNetFrameworkTools.CopyMenuEnabled(menuItemAnalysis,(MenuItem)sender);
		}
		/// <summary> "Basic Parameter"をクリックしたときのEventHandler </summary>
		public void MenuItemAnalysisBasicParamOnClick(Object sender,EventArgs e)
		{
			// The result form gets the Z display unit for its numbers. Each parameter below is
			// computed over the whole data set; no ROI is involved.
			BasicParamResultForm2D bpf=new BasicParamResultForm2D(this.Profile2DHandle.Setting.unitZ);
			bpf.Title=this.Text;
			bpf.MdiParent=this.MdiParent;
			MenuItemAnalysisBasicParamOnClickReadRegistry(bpf);
			bpf.Ra=data.Ra(false);
			bpf.Rz=data.Rz();
			bpf.Rq=data.Rq(false);
			bpf.RDq=data.RDq(true);
			bpf.RSk=data.Rsk(false);
			bpf.RKu=data.Rku(false);
			bpf.Rdr=data.Rdr();
			// The handler saves the form's output options whenever the user copies results to the
			// clipboard.
			bpf.CopyToClipboardClick+=new System.EventHandler(BasicParamResultForm2DCopyToClipbardClick);
			bpf.Show();
		}
		/// <summary>
		/// Builds the subkey path, for example "Topo2DForm\BasicParametersForm" for a window using
		/// the default key.
		/// </summary>
		private string MenuItemAnalysisBasicParamOnClickMakeRegKey()
		{
			return strRegKey+'\\'+STR_REG_KEY_ANALYSIS_BASIC_PARAM;
		}
		private void MenuItemAnalysisBasicParamOnClickReadRegistry(BasicParamResultForm2D form)
		{
			string strRegKeyForThis=MenuItemAnalysisBasicParamOnClickMakeRegKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			// When the subkey exists, the three output flags are read from it; otherwise it is
			// created empty so later writes find it.
			if(HandleRegKey!=null){
				form.OutputLegendChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND,DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND));
				form.OutputFilenameChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME,DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME));
				form.OutputSwitchRowAndColumn=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN,DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN));
			}else{
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			HandleRegKey.Close();
		}
		/// <summary> 設定の保存
		/// </summary>
		private void BasicParamResultForm2DCopyToClipbardClick(object obj,EventArgs ea)
		{
			// Objectの確認
			BasicParamResultForm2D form;
			// Shared by result forms; any other sender is ignored.
			if(obj is BasicParamResultForm2D){
				form=(BasicParamResultForm2D)obj;
			}else{
				return;
			}
			// HandleRegKeyの設定
			string strRegKeyForThis=MenuItemAnalysisBasicParamOnClickMakeRegKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			if(HandleRegKey==null){
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			if(HandleRegKey!=null){
				// The flags are stored as "True"/"False" strings, which Convert.ToBoolean parses
				// when the form is next opened.
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND,form.OutputLegendChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME,form.OutputFilenameChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN,form.OutputSwitchRowAndColumn.ToString());
				HandleRegKey.Close();
			}
		}

		/// <summary> "Evaluate Area Against Z=0"をクリックしたときのEventHandler
		/// </summary>
		public void MenuItemAnalysisMeasureAreaOnClick(Object sender,EventArgs e)
		{
			// ROI0ではない場合はreturn
			if(ROIs.Count<1){
				return;
			}
			// 面積を計算してくる
			bool doAddROINo=ROIs.Count==1?false:true;
			for(int i=0;i<ROIs.Count;i++){
				double plusArea, minusArea;
				// Each ROI's area is split into the parts above and below the reference height
				// 0.0.
				ROIs[i].EvaluateAreaInside(data,0.0,out plusArea, out minusArea);
				// A clone of the X unit with power 2 shows areas in squared units without changing
				// the display unit stored in the settings.
				Unit unit=Profile2DHandle.Setting.unitX.Clone();
				unit.PowerIndex=2.0;
				AreaAndVolumeForm hDlg=new AreaAndVolumeForm(unit);
				MenuItemAnalysisMeasureAreaOnClickPrepareDialog(hDlg,i,minusArea,plusArea,unit,doAddROINo);
				hDlg.Show();
			}
		}
		private void MenuItemAnalysisMeasureAreaOnClickPrepareDialog(AreaAndVolumeForm dlg,int roiNo,double minusArea,double plusArea,Unit unit,bool doAddROINo)
		{
			// 上の値を設定する
			int Interval=dlg.Font.Height;
			dlg.Text="";
			if(doAddROINo){
				dlg.Text+="ROI-"+(roiNo+1)+";";
			}
			dlg.Text+=System.IO.Path.GetFileName(data.FileName);
			dlg.TextMinus=string.Format("{0:E2}",unit.ConvertFromNone(minusArea));
			dlg.TextPlus=string.Format("{0:E2}",unit.ConvertFromNone(plusArea));
			// The third field shows minusArea minus plusArea in the same squared unit and E2
			// format.
			dlg.TextMinusPlus=string.Format("{0:E2}",unit.ConvertFromNone(minusArea-plusArea));
			// 設定
			dlg.MdiParent=MdiParent;
			dlg.StartPosition=FormStartPosition.Manual;
			// The base position centers the dialog in the MDI parent's client area.
			Point location=new Point(MdiParent.ClientSize.Width/2-dlg.ClientSize.Width/2,MdiParent.ClientSize.Height/2-dlg.ClientSize.Height/2);
			dlg.Location=new Point(location.X+Interval*roiNo,location.Y+Interval*roiNo);
			// Closing a dialog stores its output flags, so the next area dialogs open with them.
			dlg.BtnCloseClick+=new EventHandler(AreaAndVolumeFormOnBtnCloseClick);
			// レジストリの読み込み
			string RegKeyString=MakeRegKeyMenuItemAnalysisMeasureAreaOnClick();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(RegKeyString,true);
			if(HandleRegKey!=null){
				dlg.IsOutputLegend=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_AREA_OUTPUT_LEGEND,DEFAULT_ANALYS_AREA_OUTPUT_LEGEND));
				dlg.IsOutputFilename=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_AREA_OUTPUT_FILENAME,DEFAULT_ANALYS_AREA_OUTPUT_FILENAME));
				dlg.IsSwitchRowAndColumn=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_AREA_SWITCH_ROW_AND_COLUMN,DEFAULT_ANALYS_AREA_SWITCH_ROW_AND_COLUMN));
			}else{
				HandleRegKey=Registry.CurrentUser.CreateSubKey(RegKeyString);
			}
			HandleRegKey.Close();
		}
		/// <summary>
		/// Saves the flags of the dialog that was closed, creating the AnalysisArea subkey if it
		/// does not exist yet.
		/// </summary>
		private void AreaAndVolumeFormOnBtnCloseClick(Object obj, EventArgs e)
		{
			// レジストリに保存する
			AreaAndVolumeForm hDlg=(AreaAndVolumeForm)obj;
			string RegKeyString=MakeRegKeyMenuItemAnalysisMeasureAreaOnClick();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(RegKeyString,true);
			if(HandleRegKey==null){
				HandleRegKey=Registry.CurrentUser.CreateSubKey(RegKeyString);
			}
			// bool values are passed straight to SetValue here, unlike the other result forms,
			// which pass ToString; both forms read back through Convert.ToBoolean.
			HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_AREA_OUTPUT_LEGEND,hDlg.IsOutputLegend);
			HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_AREA_OUTPUT_FILENAME,hDlg.IsOutputFilename);
			HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_AREA_SWITCH_ROW_AND_COLUMN,hDlg.IsSwitchRowAndColumn);
			HandleRegKey.Close();
		}
		private string MakeRegKeyMenuItemAnalysisMeasureAreaOnClick()
		{
			// RegKeyの生成
			return strRegKey+'\\'+STR_REG_KEY_ANALYSIS_AREA;
		}
		/// <summary> "Height Width"をクリックしたときの
		/// </summary>
		private void menuItemAnalysisMeasureHeightOnClick(object sender,EventArgs e)
		{
			// ROIを構造体にする
			ROIAnalInfo[] roiAnalInfos;
			// With no ROIs there is one entry named "Whole" for all the data. With one ROI there
			// is one entry. With two or more there is one entry per ROI plus a final "Ave." entry;
			// for 3 ROIs the array has 4 entries and index 3 holds the averages.
			if(ROIs.Count<=0){
				roiAnalInfos=new ROIAnalInfo[1];	// ROIが存在しない場合
				roiAnalInfos[0]=new ROIAnalInfo("Whole",data);
			}else{
				if(ROIs.Count==1){
					roiAnalInfos=new ROIAnalInfo[1];	// ROIが一つの場合
				}else{
					roiAnalInfos=new ROIAnalInfo[ROIs.Count+1];	// ROIが二つ以上の場合
				}
				for(int i=0;i<ROIs.Count;i++){
					string name=string.Format("ROI - {0}",i+1);
					roiAnalInfos[i]=new ROIAnalInfo(name,data,ROIs[i]);
				}
				// Each statistic of the "Ave." entry is the plain mean of that statistic over the
				// ROI entries; the ROIs are not weighted by their lengths.
				if(ROIs.Count>=2){
					// ROIの大きさの分だけのROIを追加して，平均を計算する

					// Ave
					roiAnalInfos[roiAnalInfos.Length-1]=new ROIAnalInfo("Ave.");
					// One buffer is reused for each statistic and refilled before every average.
					double[]values=new double[ROIs.Count];

					// Z-Max
					for(int i=0;i<ROIs.Count;i++){
						values[i]=roiAnalInfos[i].ZMax;
					}
					roiAnalInfos[roiAnalInfos.Length-1].ZMax=CMyMath.CalcAverage(values);

					// Z-Min
					for(int i=0;i<ROIs.Count;i++){
						values[i]=roiAnalInfos[i].ZMin;
					}
					roiAnalInfos[roiAnalInfos.Length-1].ZMin=CMyMath.CalcAverage(values);

					// Z-PV
					for(int i=0;i<ROIs.Count;i++){
						values[i]=roiAnalInfos[i].ZPV;
					}
					roiAnalInfos[roiAnalInfos.Length-1].ZPV=CMyMath.CalcAverage(values);

					// Z-Ave
					for(int i=0;i<ROIs.Count;i++){
						values[i]=roiAnalInfos[i].ZAve;
					}
					roiAnalInfos[roiAnalInfos.Length-1].ZAve=CMyMath.CalcAverage(values);

					// NomLengthArea
					for(int i=0;i<ROIs.Count;i++){
						values[i]=roiAnalInfos[i].NomLengthArea;
					}
					roiAnalInfos[roiAnalInfos.Length-1].NomLengthArea=CMyMath.CalcAverage(values);

					// Dimension
					roiAnalInfos[roiAnalInfos.Length-1].Dimension=SurfDataDimension.Line;
				}
			}

			// フォームを作成し，値を渡す
			HeightResultForm hDlg=new HeightResultForm(roiAnalInfos,Profile2DHandle.Setting.unitX,Profile2DHandle.Setting.unitZ,this.significantFigure);
			// Output flags are loaded before the form is shown, so its check boxes start from the
			// last saved choice.
			MenuItemAnalysisHeightOnClickReadRegistry(hDlg);
			hDlg.MdiParent=this.MdiParent;
			hDlg.Title=this.Text;
			hDlg.CopyToClipboardClick+=new EventHandler(HeightResultFormCopyToClipbardClick); 
			hDlg.Show();	// フォームの表示
		}
		private string MenuItemAnalysisHeightOnClickMakeRegKey()
		{
			return strRegKey+'\\'+STR_REG_KEY_ANALYSIS_HEIGHT;
		}
		private void MenuItemAnalysisHeightOnClickReadRegistry(HeightResultForm form)
		{
			string strRegKeyForThis=MenuItemAnalysisHeightOnClickMakeRegKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			if(HandleRegKey!=null){
				form.OutputLegendChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND,DEFAULT_ANALYSIS_HEIGHT_OUTPUT_LEGEND));
				form.OutputFilenameChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME,DEFAULT_ANALYSIS_HEIGHT_OUTPUT_FILENAME));
				form.OutputSwitchRowAndColumn=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN,DEFAULT_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN));
			}else{
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			HandleRegKey.Close();
		}
		private void HeightResultFormCopyToClipbardClick(object obj,EventArgs ea)
		{
			// Objectの確認
			HeightResultForm form;
			if(obj is HeightResultForm){
				form=(HeightResultForm)obj;
			}else{
				return;
			}
			// HandleRegKeyの設定
			string strRegKeyForThis=MenuItemAnalysisHeightOnClickMakeRegKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			if(HandleRegKey==null){
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			if(HandleRegKey!=null){
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND,form.OutputLegendChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME,form.OutputFilenameChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN,form.OutputSwitchRowAndColumn.ToString());
				HandleRegKey.Close();
			}
		}
		/// <summary> "Height Distribution"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemAnalysisPDFOnClick(object sender, System.EventArgs e)
		{
			// Reopens the settings dialog and recomputes for as long as the result dialog closes
			// with Retry. Cancelling settings or a failed Calc ends the loop without a message.
			HeightDistributionSettingsForm pdfDlg;
			HeightDistribution pdf;
			ResultProcessForm01 hFReGnu;
			do{
				// 設定用ダイアログの構築
				pdfDlg=new HeightDistributionSettingsForm(this);
				pdfDlg.StartPosition=FormStartPosition.CenterParent;
				if(pdfDlg.ShowDialog()!=DialogResult.OK){
					return;
				}
				// The distribution uses the Z display unit; min, max, interval count and kind come
				// from the dialog.
				pdf=new HeightDistribution(this.Profile2DHandle.Setting.unitZ);
				// PDFクラスに値を設定する
				pdf.Min=pdfDlg.Min; 
				pdf.Max=pdfDlg.Max;
				pdf.IntervalNumber=pdfDlg.IntervalNumber;
				pdf.Kind=pdfDlg.KindOfHeightDistribution;
				if(!pdf.Calc(this.data)){
					return;
				}
				// 結果出力用のダイアログの構築
				hFReGnu=new ResultProcessForm01(this.gpl);
				hFReGnu.Text="Height Distribution - "+this.Text;
				hFReGnu.StartPosition=FormStartPosition.CenterParent;
				
				// FReGnu用の文字列の生成
				string str="";
				// Builds a gnuplot script that resets state, labels the axes from the distribution
				// kind, and plots inline data ("-") as boxes. The data block ends with a line
				// holding just "e".
				str+="reset\n";
				str+=string.Format("set xlabel \"Height, {0}\"\n",this.Profile2DHandle.Setting.unitZ.FullUnitString);
				switch(pdf.Kind){
					case HeightDistributionKind.Frequency:
						str+="set ylabel \"Frequency\"\n";
						break;
					case HeightDistributionKind.RelativeFrequency:
						str+="set ylabel \"Relative Frequency\"\n";
						break;
					case HeightDistributionKind.ProbabilityDensity:
						str+="set ylabel \"Probability Density\"\n";
						break;
				}
				str+="unset key\n";
				// Fill pattern 6 sets the box shading in the plot.
				str+="set style fill pattern 6\n";		// pattern 6
				str+="plot \"-\" with boxes\n";
				str+=pdf.GetResultStirngForGnuplot();
				str+="e\n";
				hFReGnu.MessageGnuplot=str;
				
				// Clip Board用の文字列の生成
				string strCB="";
				strCB+=System.IO.Path.GetFileName(this.data.FileName)+"\n";
				if(pdfDlg.ClipBoardCopyDetail){
					// The valid point count goes into the clipboard text only when detailed output
					// is chosen.
					strCB+=string.Format("Data number = {0:D}\n",this.data.TotalValidNumber);
				}
				strCB+=pdf.GetResultString(pdfDlg.ClipBoardCopyDetail);
				hFReGnu.MessageClipboard=strCB;
			}while(hFReGnu.ShowDialog()==DialogResult.Retry);
		}
		/// <summary> "ACC"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemAnalysisACCOnClick(object sender, System.EventArgs e)
		{
			// Same retry loop as the height distribution, but the curve is written to a temporary
			// file that the script plots by path.
			ResultProcessForm01 rf01;
			do{
				// 設定用のダイアログ
				ACCSettingForm accSet=new ACCSettingForm(this,this.data);
				// Only the X lag is editable, because a profile has one direction.
				accSet.EnabledLagMaxY=false;
				if(accSet.ShowDialog()!=DialogResult.OK){
					return;
				}
				// ACC値の生成
				SurfACC2D acc=new SurfACC2D(accSet.LagMaxX);
				if(!acc.Calc(this.data)){
					return;
				}
				// 結果出力用のダイアログの構築
				rf01=new ResultProcessForm01(this.gpl);
				rf01.Text="ACC - "+this.Text;
				rf01.StartPosition=FormStartPosition.CenterParent;
				// FReGnu用の文字列生成
				string strREGnu="";
				strREGnu+="reset\n";
				strREGnu+=string.Format("set xlabel \"{{/Symbol t}}_x, {0}\"\n",this.Profile2DHandle.Setting.unitX.FullUnitString);
				strREGnu+="set ylabel \"Auto-correlatin coefficient\"\n";
				strREGnu+="set xzeroaxis\n";
				strREGnu+="unset key\n";
				string strTarget=acc.GetResultStirngForGnuplot(this.Profile2DHandle.Setting.unitX);
				// An MDI child's Parent is the MdiClient, whose Parent is the main form. That
				// form's temp directory is used when it is there; otherwise the system temp path
				// is used.
				string dir="";
				if(this.Parent.Parent is ProAna3DMainForm){
					dir=((ProAna3DMainForm)this.Parent.Parent).TempDir;
				}else{
					dir=Path.GetTempPath();
				}
				// A unique file name in that directory receives the curve text produced for the X
				// display unit.
				string PathFile=MyFileTools.GetUniqueFile(dir,"acc");
				MyFileTools.FileMakeText(PathFile,strTarget);

				// パスに\があったら\\に変えておこう
				string PathFileReplace=PathFile.Replace(@"\",@"\\");
				strREGnu+=string.Format("plot \"{0}\" with lines\n", PathFileReplace);
				rf01.MessageGnuplot=strREGnu;
				// ClipBoard用の文字列作成
				rf01.MessageClipboard=acc.GetResultString(this.Profile2DHandle.Setting.unitX);
			}while(rf01.ShowDialog()==DialogResult.Retry);
		}
		/// <summary> "Abbott-Firestone Curve"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemAnalysisAbbottOnClick(object sender, EventArgs e)
		{
			// The condition dialog reads its settings through this window's registry key; the
			// curve and its parameters are computed only after OK.
			AbbotConditionForm acDlg=new AbbotConditionForm(this.RegKey);
			if(acDlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// Abbot-Firestone Curveのパラメータの算出
			AbbotFirestoneCurve afc=new AbbotFirestoneCurve(this.data,acDlg.DivNumEquivaletLine,acDlg.thresholdPeakCore,acDlg.thresholdCoreValley);
			// Abbot-Firestone Curveおよびパラメータの表示
			AbbotResultForm afr=new AbbotResultForm(this.Profile2DHandle.Setting.unitZ,afc,this.significantFigure,this.RegKey,acDlg.DivNumPlot,false);
			afr.Title=this.Text;
			afr.MdiParent=this.MdiParent;
			MenuItemAnalysisAbbottOnClickReadResigtry(afr);
			
			afr.CopyToClipboardClick+=new EventHandler(AbbottResultFormCopyToClipboardOnClick);
			afr.Show();
		}
		
		/// <summary>
		/// Builds the subkey path under strRegKey for the Abbott result form's output flags.
		/// </summary>
		private string MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey()
		{
			return strRegKey+'\\'+STR_REG_KEY_ANALYSIS_ABBOTT;
		}
		/// <summary>
		/// Loads the three output flags into the result form, or creates the subkey when it does
		/// not exist yet.
		/// </summary>
		private void MenuItemAnalysisAbbottOnClickReadResigtry(AbbotResultForm form)
		{
			string strRegKeyForThis=MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			if(HandleRegKey!=null){
				form.OutputLegendChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND,DEFAULT_ANALYSIS_ABBOTT_OUTPUT_LEGEND));
				form.OutputFilenameChecked=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME,DEFAULT_ANALYSIS_ABBOTT_OUTPUT_FILENAME));
				form.OutputSwitchRowAndColumn=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN,DEFAULT_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN));
			}else{
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			HandleRegKey.Close();
		}
		/// <summary>
		/// Writes the result form's current output flags each time its clipboard copy is used.
		/// </summary>
		private void AbbottResultFormCopyToClipboardOnClick(object obj,EventArgs ea)
		{
			// Objectの確認
			AbbotResultForm form;
			if(obj is AbbotResultForm){
				form=(AbbotResultForm)obj;
			}else{
				return;
			}
			// HandleRegKeyの設定
			string strRegKeyForThis=MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey();
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForThis,true);
			if(HandleRegKey==null){
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForThis);
			}
			if(HandleRegKey!=null){
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND,form.OutputLegendChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME,form.OutputFilenameChecked.ToString());
				HandleRegKey.SetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN,form.OutputSwitchRowAndColumn.ToString());
				HandleRegKey.Close();
			}
		}
		/// <summary> "Summit Paramaters(Nayak)"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemSummitParamNayakOnClick(object sender, EventArgs e)
		{
			// 値の算出
			SummitParamFromMomentsByDifferential spm=new SummitParamFromMomentsByDifferential(this.data);
			// On a failed calculation only an error box is shown, and nothing is copied.
			if(!spm.Calc()){
				MessageBox.Show("Error","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// クリップボードへの出力
			string strOut="";
			// Results go straight to the clipboard, headed by the file name and converted into the
			// X and Z display units.
			strOut+=System.IO.Path.GetFileName(data.FileName)+"\n";
			strOut+=spm.GetResultString(this.Profile2DHandle.Setting.unitX,this.Profile2DHandle.Setting.unitZ);
			Clipboard.SetDataObject(strOut,true);
			MessageBox.Show("Results are copied in the Clipboard","Nayak's Teory (Differential)");
		}
		#endregion

		#region MenuItemProcessing
		/// <summary>
		/// Invalid-data interpolation and filtering exclude each other. With no invalid points only
		/// filtering is enabled; with any invalid point only interpolation is enabled.
		/// ProAna3DMainFormFilterEnabled follows the same rule.
		/// </summary>
		private void MenuItemProcessingOnPopup(Object sender,EventArgs e)
		{
			if(data.TotalInvalidNumber==0){
				menuItemProcessingInvalidData.Enabled=false;
				menuItemProcessingFiltering.Enabled=true;
			}else{
				menuItemProcessingInvalidData.Enabled=true;
				menuItemProcessingFiltering.Enabled=false;
			}
			MyDotNetFrameworkTools.CopyMenuEnabled(menuItemProcessing,(MenuItem)sender);
		}
		/// <summary>
		/// ROI commands other than Add need at least one ROI, so they are disabled together when
		/// ROIs is empty.
		/// </summary>
		private void MenuItemROIOnPopup(Object sender,EventArgs e)
		{
			if(ROIs.Count>0){
				menuItemROIDeleteNewest.Enabled=true;
				menuItemROIDeleteAll.Enabled=true;
				menuItemROICreateNewWindow.Enabled=true;
				menuItemClipping.Enabled=true;
			}else{
				menuItemROIDeleteNewest.Enabled=false;
				menuItemROIDeleteAll.Enabled=false;
				menuItemROICreateNewWindow.Enabled=false;
				menuItemClipping.Enabled=false;
			}
			MyDotNetFrameworkTools.CopyMenuEnabled(menuItemROI,(MenuItem)sender);
		}
		/// <summary> "Add"
		/// </summary>
		private void MenuItemROIAddOnClick(object sender, EventArgs e)
		{
			// ダイアログボックスを呼び出す
			ROISet2DForm dlg=new ROISet2DForm();
			// The new ROI starts out covering the whole profile, from index 0 to
			// DataNumX*DataNumY-1.
			dlg.MaxX0=data.DataNumX*data.DataNumY-1;
			dlg.MaxX1=data.DataNumX*data.DataNumY-1;
			dlg.X0=0;
			dlg.X1=data.DataNumX*data.DataNumY-1;
			dlg.Tittle=string.Format("ROI - Add");
			if(dlg.ShowDialog()==DialogResult.OK){
				// ROIを設定する
				ROIAdd(dlg.X0,dlg.X1,true);
				// 再描画
				this.Refresh();
			}
		}
		/// <summary> "Delete Last"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemROIDeleteNewestOnClick(object sender, EventArgs e)
		{
			// Removes the ROI added last, which has the highest index.
			if(0<ROIs.Count){
				ROIDelete(ROIs.Count-1);
				this.Refresh();
			}
		}
		/// <summary> "Delete All"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemROIDeleteAllOnClick(object sender, EventArgs e)
		{
			// Nothing to delete, so no ROICountChanged is raised.
			if(ROIs.Count<1){
				return;
			}
			ROIDeleteAll();
			this.Refresh();
		}
		/// <summary>
		/// Makes one new window per ROI, skipping ROIs whose ends are equal because they hold no
		/// width.
		/// </summary>
		public void MenuItemROICreateNewWindowOnClick(Object sender,EventArgs e)
		{
			if(ROIs.Count<1){
				return;
			}

			for(int i=0;i<ROIs.Count;i++){
				// ROIを作成する
				if(ROIs[i].X1==ROIs[i].X0){
					// ROIの幅がなかったら，スルーしよう
					continue;
				}
				CreateNewWindowForROI(i);
			}
		}
		/// <summary>
		/// Builds a window that holds only the points inside one ROI, renumbered from zero.
		/// </summary>
		private void CreateNewWindowForROI(int roiNo)
		{
			// データの作成
			Topo2DForm form2D0=new Topo2DForm();
			this.CopyTo(form2D0);
			// The new data has |X1-X0|+1 points along X, with the same Y count and pitches. For
			// X0=10 and X1=19 it has 10 points.
			form2D0.data.Create(Math.Abs(ROIs[roiNo].X1-ROIs[roiNo].X0)+1,data.DataNumY,data.PitchX,data.PitchY);
			
			for(int i=ROIs[roiNo].X0;i<=ROIs[roiNo].X1;i++){
				// Copies the value and the valid flag of each point on the LowerBoundY row,
				// shifting index X0 to 0.
				form2D0.data[i-ROIs[roiNo].X0,form2D0.data.LowerBoundY]=data[i,data.LowerBoundY];
				form2D0.data.ZValidInput(i-ROIs[roiNo].X0,form2D0.data.LowerBoundY,data.ZValidOutput(i,data.LowerBoundY));
			}
			// Trend removal follows the main form's setting; here MdiParent is cast straight to
			// ProAna3DMainForm.
			if(((ProAna3DMainForm)MdiParent).DoApplyTrendRemovalAutomatically){
				form2D0.data.RemovePlane();
			}
			// ROIを削除
			form2D0.ROIs.DeleteROIAll();
			// タイトルを設定
			string strTitle=System.IO.Path.GetFileNameWithoutExtension(form2D0.Text)+string.Format("-ROI-{0}", roiNo+1)+System.IO.Path.GetExtension(form2D0.Text);
			// The ROI number goes between the base name and the extension. "sample.dat" with ROI
			// index 1 becomes "sample-ROI-2.dat", used as both title and file name.
			form2D0.Text=form2D0.data.FileName=strTitle;

			// 表示
			form2D0.Show();
		}
		/// <summary> "Clipping"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemClippingOnClick(object sender, EventArgs e)
		{
			// Shows the clipping dialog with its last saved choices, and on OK opens a new window
			// with the clipped data.
			ClippingForm clipDlg=new ClippingForm();
			
			// Regkeyを作成
			string strRegKeyForClipping=this.strRegKey+'\\'+STR_REG_KEY_CLIPPING;
			// 初期化
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForClipping,true);
			if(HandleRegKey!=null){
				// 読み込めた場合
				clipDlg.ClippingRegionInsideOfROIs=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS,true));
				clipDlg.ClippingRegionOutsideOfROIs=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS,false));
				clipDlg.DeleteROIs=Convert.ToBoolean(HandleRegKey.GetValue(STR_REG_KEY_CLIPPING_DELETE_ROIS,false));
			}else{
				// ないとき
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForClipping);
			}
			HandleRegKey.Close();

			// ダイアログのオープン
			if(clipDlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// 設定を値を保存する

			// レジストリへの書き込み
			HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForClipping,true);
			HandleRegKey.SetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS,clipDlg.ClippingRegionInsideOfROIs);
			HandleRegKey.SetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS,clipDlg.ClippingRegionOutsideOfROIs);
			HandleRegKey.SetValue(STR_REG_KEY_CLIPPING_DELETE_ROIS,clipDlg.DeleteROIs);
			HandleRegKey.Close();

			// 実体の生成
			Topo2DForm form=new Topo2DForm();
			this.CopyTo(form);
			if(clipDlg.DeleteROIs){
				form.ROIDeleteAll();
			}
			ROIProcess clippingRegion;
			// Fit is chosen when "inside" is checked; in every other case Mask is passed, whatever
			// the "outside" box says.
			if(clipDlg.ClippingRegionInsideOfROIs){
				clippingRegion=ROIProcess.Fit;
			}else{
				clippingRegion=ROIProcess.Mask;
			}
			// The source data and this window's ROIs produce the clipped result inside the clone's
			// data.
			Clipping.Apply(this.data,form.data,this.ROIs,clippingRegion);
			// タイトル
			string strTitle=MyFileTools.AddFilename(form.Text,"-Clipped");
			form.data.FileName=form.Text=strTitle;
			form.Show();
		}
		/// <summary> "Regression"をクリックしたときのEventHandler
		/// </summary>
		public void MenuItemProcessingRegressionPolynomialOnClick(Object sender,EventArgs e)
		{
			// Opens the regression dialog with its last saved settings. On success it shows two
			// new windows: one with the fit removed and one with the fitted polynomial.
			RegressionPolynomial2DForm dlg=new RegressionPolynomial2DForm();
			
			// Regkeyを作成
			string strRegKeyForRegressionPolynomial=this.strRegKey+'\\'+STR_REG_KEY_REGRESSION_POLYNOMIAL;
			// 初期化
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKeyForRegressionPolynomial,true);
			if(HandleRegKey!=null){
				// 読み込めた場合
				dlg.Degree=Convert.ToInt32(HandleRegKey.GetValue(STR_REG_KEY_REGRESSION_POLYNOMIAL_DEGREE,DEFAULT_REGRESSION_POLYNOMIAL_DEGREE));
				// The ROI mode was stored as an int, and the unboxed int is cast back to
				// ROIProcess.
				dlg.ROIProcessing=(ROIProcess)HandleRegKey.GetValue(STR_REG_KEY_REGRESSION_POLYNOMIAL_ROI,(int)DEFAULT_REGRESSION_SURFACE_ROI);
			}else{
				// ないとき
				HandleRegKey=Registry.CurrentUser.CreateSubKey(strRegKeyForRegressionPolynomial);
			}
			HandleRegKey.Close();

			// ROI options apply only when ROIs exist, and restricting to fitting inside ROIs is
			// forced when IsMaskValid finds too few usable points.
			dlg.IsROIGroupValid=ROIs.Count>=1;
			dlg.IsROIFitOnly=!IsMaskValid();
			if(dlg.ShowDialog()==DialogResult.OK){
				// 引かれたデータ群の作成
				Data3DDouble dataRemoved=new QuariVex.Data3D.Data3DDouble();
				Data3DDouble dataFitPolynomial=new Data3DDouble();
				// 引いたデータの生成
				if(RegressionSurface(dataRemoved,dataFitPolynomial,dlg.Degree,dlg.ROIProcessing)){
					// レジストリへの値の保存
					RegistryKey HandleRegKeyPlane=Registry.CurrentUser.OpenSubKey(strRegKeyForRegressionPolynomial,true);
					// Degree and ROI mode are saved only after a successful fit.
					HandleRegKeyPlane.SetValue(STR_REG_KEY_REGRESSION_POLYNOMIAL_DEGREE,dlg.Degree);
					HandleRegKeyPlane.SetValue(STR_REG_KEY_REGRESSION_POLYNOMIAL_ROI,(int)dlg.ROIProcessing);
					HandleRegKeyPlane.Close();
					// タイトルの作成
					string strSubTitle;
					// The subtitle, for example "Polynomial(2 deg)", is used both in the window
					// titles and in the comment lines.
					strSubTitle=string.Format("Polynomial({0} deg)",dlg.Degree);

					// Removedの方のフォームを生成する
					Topo2DForm formRemoved=new Topo2DForm();
					// CopyTo brings over title, settings and ROIs; the copied data is then
					// replaced by the result.
					this.CopyTo(formRemoved);
					// データを設定する
					formRemoved.data=dataRemoved;
					// タイトルを生成する
					formRemoved.Text=formRemoved.data.AddFilenameString("-"+strSubTitle+"-Removed");
					formRemoved.data.AddCommentNewLine(strSubTitle+"-Remove");
					formRemoved.Show();
				
					// Fitのフォーム
					Topo2DForm formFit=new Topo2DForm();
					this.CopyTo(formFit);
					// データを設定する
					formFit.data=dataFitPolynomial;
					// タイトルを生成する
					formFit.Text=formFit.data.AddFilenameString("-"+strSubTitle+"-Fit");
					formFit.data.AddCommentNewLine(strSubTitle+"-Fit");
					formFit.Show();
				}else{
					// 探索関数がエラーを吐いたとき
					MessageBox.Show("Fitting Error","Regression - Surface",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}//e OK
			// The dialog is disposed whether or not OK was pressed.
			dlg.Dispose();
		}
		/// <summary>
		/// Fits and removes a polynomial along the profile, using this window's data and ROIs; the
		/// residual goes into dataRemoved and the fit into dataFitPolynomial.
		/// </summary>
		private bool RegressionSurface(Data3DDouble dataRemoved,Data3DDouble dataFitPolynomial,int degreeOfPolynomial,QuariVex.MyMath.ROIProcess roiProcess)
		{
			// 生成
			return RegressionPolynomialLine.RemoveRegression(data,dataRemoved,dataFitPolynomial,degreeOfPolynomial,this.ROIs,roiProcess);
		}
		/// <summary>ROI内の有効な点でフィッティングが可能かどうかを返す</summary>
		/// <returns>フィッティングが可能かどうか</returns>
		private bool IsMaskValid()
		{
			// マスク領域以外であるかどうか
			Data3DBool isInsideData=new Data3DBool(data.DataNumX,data.DataNumY);
			// ROIの設定
			ROIs.GenerateROIProcessMatrix(isInsideData,ROIProcess.Fit);
			// 有効な点の数を調べる
			long numPoint=0;
			// Counts points that are both valid and marked by the Fit matrix built from ROIs. If
			// the count is below either PlaneLSF.MinNumPoint or QuadraticLSF3D.MinNumPoint, the
			// result is false.
			for(int y=data.LowerBoundY;y<=data.UpperBoundY;y++){
				for(int x=data.LowerBoundX;x<=data.UpperBoundX;x++){
					if(data.ZValidOutput(x,y) && isInsideData[x,y]){
						numPoint++;
					}
				}
			}
			// fittingを算出することができるかどうか
			if(numPoint<PlaneLSF.MinNumPoint ||
				numPoint<QuadraticLSF3D.MinNumPoint){
				// Too few points for either minimum count, so the regression dialog is told to
				// restrict ROI use.
				return false;
			}
			return true;
		}
		/// <summary> "Filtering"をクリックしたときのEventHandler
		/// </summary>
		public void MenuItemProcessingFilteringGaussianOnClick(object sender, EventArgs e)
		{
			// ダイアログボックスを作成する
			FilterGaussianForm filterGauss=new FilterGaussianForm(this,this.data);
			// Filtering runs only on OK. The first output becomes the long-wavelength window and
			// the second the short-wavelength window, each shown only if that pass was selected.
			if(filterGauss.ShowDialog()==DialogResult.OK){
				Data3DDouble dataPeroidic=new Data3DDouble();
				Data3DDouble dataAperioridc=new Data3DDouble();
				// フィルタリング
				if(GaussianFilter.ApplyDirect(this.data,dataPeroidic,dataAperioridc,filterGauss.Lambda,filterGauss.IsPeroidicBoundary)){
					if(filterGauss.PassLong){
						menuItemFilterGaussian_ClickShowResult(dataPeroidic,filterGauss,true);
					}
					if(filterGauss.PassShort){
						menuItemFilterGaussian_ClickShowResult(dataAperioridc,filterGauss,false);
					}
				}
			}
			// The dialog is disposed after use, whether or not OK was pressed.
			filterGauss.Dispose();
		}
		/// <summary>n明するどうかの真偽値によって，短波長を出力するか，
		/// 長波長を出力するかを分ける．dataは長波長に対してガウシアンフィルタを適用したデータである．
		/// また，filterGaussはガウシアンフィルタの設定パラメータである</summary>
		private void menuItemFilterGaussian_ClickShowResult(Data3DDouble FilteredData,FilterGaussianForm dlg,bool isLongComp)
		{
			// Shows one Gaussian filter output as a new window without ROIs, tagged with the
			// cutoff in the X display unit.
			Unit unit=this.Profile2DHandle.Setting.unitX;
			double lambda=dlg.Lambda;

			// フォームを作成する
			Topo2DForm form2D=new Topo2DForm();
			this.CopyTo(form2D);
			form2D.ROIDeleteAll();
			
			// ProAna3Dの設定によって面傾斜補正
			if((MdiParent is ProAna3DMainForm && ((ProAna3DMainForm)MdiParent).DoApplyTrendRemovalAutomatically)){
				// Trend removal runs on the filtered data before it is given to the window.
				FilteredData.RemovePlane();
			}
			form2D.data=FilteredData;

			// 表示内容を決める
			string strSubTitle=isLongComp?"-GF(Long)":"-GF(Short)";
			strSubTitle+=string.Format("{0}{1}",unit.ConvertFromNone(lambda),unit.FullUnitString);
			// Dots become underscores in the tag, so a cutoff shown as 2.5 is written as 2_5 in
			// the title.
			strSubTitle=strSubTitle.Replace('.','_');

			// FileName
			string strNewTitle=MyFileTools.AddFilename(form2D.Text,strSubTitle);
			form2D.Text=form2D.data.FileName=strNewTitle;
			// コメントに追加する
			string comment="Gaussian Filter";
			comment+=isLongComp?" (Long) ":" (Short) ";
			comment+=string.Format("{0} {1}",unit.ConvertFromNone(lambda),unit.FullUnitString);
			// The comment keeps the dotted cutoff value and names which band this window holds.
			form2D.data.AddCommentNewLine(comment);
			form2D.Show();
		}
		/// <summary> "BandPassGaussian"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemProcessingFilteringBandpassGaussian_Click(object sender, EventArgs e)
		{
			// ダイアログボックスを作成する
			BandpassGaussFilterForm2D bgf=new BandpassGaussFilterForm2D(this,this.data);
			// Band-pass filtering runs in two stages: a long-wave pass with lambdaS into dataTemp,
			// then a short-wave pass with lambdaF on that result. If either stage fails, the
			// handler returns without a message.
			if(bgf.ShowDialog()==DialogResult.OK){
				Data3DDouble dataTemp=new Data3DDouble();
				Data3DDouble dataResult=new Data3DDouble();
				// 値の獲得
				double lambdaS=CMyMath.Csfig(bgf.LambdaS,4);
				double lambdaF=CMyMath.Csfig(bgf.LambdaC*1000.0,4)/1000.0;
				// 長波長に対するGF
				if(!GaussianFilter.ApplyDirectLongWave(this.data,dataTemp,lambdaS,false)){
					return;
				}
				// 短波長に対するGF
				if(!GaussianFilter.ApplyDirectShortWave(dataTemp,dataResult,lambdaF,false)){
					return;
				}
				// 結果の表示
				MenuItemProcessingFilteringBandpassGaussian_ClickShowResult(dataResult,lambdaS,lambdaF);
			}//e OK
		}
		/// <summary>"BandPassGaussian"をクリックしたときの</summary>
		private void MenuItemProcessingFilteringBandpassGaussian_ClickShowResult(Data3DDouble FilteredData,double lambdaS,double lambdaF)
		{
			// 設定値を読み込む RegkeyはstrRegKey
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKey);
			Unit unitXY=new Unit((UnitPrefix)Convert.ToInt32(HandleRegKey.GetValue("UnitX",DEFAULT_UNIT_XY)),"m",1.0);
			HandleRegKey.Close();

			// フォームを作成する
			Topo2DForm form2D=new Topo2DForm();
			// The clone's ROIs are deleted before it receives the band-passed data.
			this.CopyTo(form2D);
			form2D.ROIDeleteAll();

			// ProAna3Dの設定によって面傾斜補正
			if((MdiParent is ProAna3DMainForm && ((ProAna3DMainForm)MdiParent).DoApplyTrendRemovalAutomatically)){
				FilteredData.RemovePlane();
			}
			form2D.data=FilteredData;

			// 表示内容を決める
			Unit unitS=new Unit(UnitPrefix.u,"m",1.0);
			Unit unitF=new Unit(UnitPrefix.m,"m",1.0);
			// The title always states lambdaS with a u prefix and lambdaF with an m prefix,
			// whatever the display units are; dots become underscores.
			string strSubTitle="-BPGF";
			strSubTitle+=string.Format("[{0}{1}-{2}{3}]",unitS.ConvertFromNone(lambdaS),unitS.FullUnitString,unitF.ConvertFromNone(lambdaF),unitF.FullUnitString);
			strSubTitle=strSubTitle.Replace('.','_');

			// Title
			string strNewTitle=MyFileTools.AddFilename(form2D.Text,strSubTitle);
			form2D.Text=form2D.data.FileName=strNewTitle;
			// Comment
			string strComment="Band-pass Gaussian Filter";
			strComment+=string.Format(" [{0} {1}-{2} {3}]",unitS.ConvertFromNone(lambdaS),unitS.FullUnitString,unitF.ConvertFromNone(lambdaF),unitF.FullUnitString);
			form2D.data.AddCommentNewLine(strComment);
			form2D.Show();
		}
		#endregion

		#region MenuItemInvalid
		/// <summary> "Polynomial"をクリックしたときのEventHandler
		/// </summary>
		public void MenuItemProcessingInvalidDataPolynomialOnClick(object sender,EventArgs e)
		{
			// データ内の欠損パッチを補間する

			// フォーム
			RegistryKey HandleRegKey=Registry.CurrentUser.OpenSubKey(strRegKey);
			// The last order and reference point count come from values directly under strRegKey,
			// which is opened read-only here.
			InvalidDataPolynominalForm invalidDlg=new InvalidDataPolynominalForm(Convert.ToInt32(HandleRegKey.GetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER,DEFAULT_INVALID_DATA_POLYNOMIAL_ORDER)),Convert.ToInt32(HandleRegKey.GetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER,DEFAULT_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER)));
			// Tells the shared dialog it is used for a profile.
			invalidDlg.Is2D=true;	// 2D用のダイアログボックスであることを指定する
			HandleRegKey.Close();
			if(invalidDlg.ShowDialog()==DialogResult.OK){
				// 値の保存
				RegistryKey HandleRegKey1=Registry.CurrentUser.OpenSubKey(strRegKey,true);
				// The chosen settings are saved as soon as OK is pressed, before the interpolation
				// runs.
				HandleRegKey1.SetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER,invalidDlg.Order);
				HandleRegKey1.SetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER,invalidDlg.ReferenceDataNumber);
				HandleRegKey1.Close();

				// 補完を行う
				InvalidDataInterpolation idlp=new InvalidDataInterpolation(this.data);
				// Invalid points are filled along X only. A failure shows an error and opens no
				// window.
				if(!idlp.InterpolatePolynomial(invalidDlg.Order,invalidDlg.ReferenceDataNumber,InterpolateDirection.X)){
					MessageBox.Show("Interpolation Error","ProAna3D",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				// データの生成
				Data3DDouble dataIntered=new Data3DDouble();
				// The interpolated result is copied out into a new data object, which the new
				// window then copies again in its constructor.
				idlp.CopyInterpolatedData(dataIntered);

				// データ表示フォームの生成
				Topo2DForm newForm=new Topo2DForm(dataIntered,strRegKey);
				// コメントに補間したことを書いておく
				string strComment="Interpolated (Polynomial-"+string.Format("{0} deg, {1} pts.)",invalidDlg.Order,invalidDlg.ReferenceDataNumber);
				newForm.data.AddCommentNewLine(strComment);	// newFormの作成のところでデータをコピーしているので，コピー先に書き込む
				// "-Interpolated (DIM)"のように出力する
				string fileName="-Interpolated(Polynomial-"+string.Format("{0}deg.,{1}pts.)",invalidDlg.Order,invalidDlg.ReferenceDataNumber);
				// The new window is made with the two-argument constructor, so it starts without
				// ROIs and ensures its registry key exists. Its title gets a tag with the order
				// and point count.
				newForm.Text=newForm.data.AddFilenameString(fileName);

				// 表示
				newForm.RegKey=strRegKey;
				// That constructor does not set the MDI parent, so it is set here before Show.
				newForm.MdiParent=MdiParent;
				newForm.Show();
			}
		}
		#endregion

		#region MenuItemManipulation
		/// <summary> "MuliplicationZ"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemMultiplicationOnClick(Object sender,EventArgs e)
		{
			// Scales every Z value of a clone by the entered coefficient; the clone keeps the
			// ROIs.
			MultiplicationForm multDlg=new MultiplicationForm();
			if(multDlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// 子フォームの作成
			Topo2DForm form_2D=new Topo2DForm();
			this.CopyTo(form_2D);
			// 値をかける
			form_2D.data.MultiplyZ(multDlg.Coefficient);
			// ProAna3Dの設定によって面傾斜補正
			if(this.MdiParent is ProAna3DMainForm && ((ProAna3DMainForm)this.MdiParent).DoApplyTrendRemovalAutomatically){
				// Trend removal runs after scaling, and only when the main form requests it.
				form_2D.data.RemovePlane();
			}

			string strChangedTagString;
			// Dots in the tag become underscores, so a coefficient of 1.5 gives
			// "-Multiplication(*1_5)", while the comment keeps "Multiplication(*1.5)".
			strChangedTagString=string.Format("-Multiplication(*{0})",multDlg.Coefficient).Replace(".","_");
			form_2D.Text=form_2D.data.AddFilenameString(strChangedTagString);
			form_2D.data.AddCommentNewLine("Multiplication(*"+multDlg.Coefficient+")");

			// フォームの表示
			form_2D.Show();
		}
		/// <summary> "Data Pitch"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemProcessingDataPitchOnClick(Object sender,EventArgs e)
		{
			// フォームの表示
			DataPitchChangeForm dlg=new DataPitchChangeForm(RegKey,data.DataNumX,data.DataNumY);
			// The dialog gets the current point counts and this window's registry key for its own
			// settings.
			if(dlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// 計算の実体
			Data3DDouble dataPitchChanged=new Data3DDouble();
			// Decrease resamples with linear interpolation; Increase uses
			// DataPitchChanger.Increase, which takes no interpolation argument.
			if(dlg.ChangeType==DataPitchChangeFormChangeType.Decrease){
				dataPitchChanged=DataPitchChanger.Decrease(data,dlg.NumX,dlg.NumY,DataPitchChangerInterpolationType.LinearInterpolation);
			}else{
				dataPitchChanged=DataPitchChanger.Increase(data,dlg.NumX,dlg.NumY);
			}

			// 共通コンポーネント部分のコピー
			Topo2DForm newForm=new Topo2DForm();
			this.CopyTo(newForm);
			// ROIs are dropped because they hold point indexes and the point count changes.
			newForm.ROIDeleteAll();
			// こちらの固有情報
			newForm.data=dataPitchChanged;
			// 値がおかしいから設定しなおす
			newForm.data.Comment=data.Comment;
			// The comment and file name are set again from this window's data before the tags
			// are added.
			newForm.data.FileName=data.FileName;

			// ファイル名とコメントをとっとと貼っておく
			string fileNameString="";
			if(dlg.ChangeType==DataPitchChangeFormChangeType.Decrease){
				// The tag records only NumX, marked "dev" for Decrease and "mult" for Increase.
				fileNameString=string.Format("-dxChanged(dev({0}))",dlg.NumX);
			}else{
				fileNameString=string.Format("-dxChanged(mult({0}))",dlg.NumX);
			}
			newForm.Text=newForm.data.AddFilenameString(fileNameString);
			// コメントを付加する
			string commentString="";
			if(dlg.ChangeType==DataPitchChangeFormChangeType.Decrease){
				commentString=string.Format("Pitch Changed (dx/{0})",dlg.NumX);
			}else{
				commentString=string.Format("Pitch Changed (dx*{0})",dlg.NumX);
			}
			newForm.data.AddCommentNewLine(commentString);
			// 表示
			newForm.Show();
		}
		/// <summary>"Height Shift"をクリックしたときのEventHandler .
		/// </summary>
		private void MenuItemHeightShiftOnClick(Object sender,EventArgs e)
		{
			// Works on this window's data in place rather than on a clone. The dialog gets the Z
			// unit and the current Z range.
			Unit unitZ=this.Profile2DHandle.Setting.unitZ;
			HeightShiftForm hsDlg=new HeightShiftForm(unitZ,this.data.MaxZ,this.data.MinZ);
			if(hsDlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// 値を動かす
			this.data.ShiftZ(hsDlg.HeightShiftValue);
			// 文字列の生成
			string subTitle=string.Format("Height Shift {0} {1}",unitZ.ConvertFromNone(hsDlg.HeightShiftValue),unitZ.FullUnitString);
			// Comment
			data.AddCommentNewLine(subTitle);
			
			// プロファイルを更新する
			ReadFromRegistryAndDraw();
		}
		/// <summary>"Inversion"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemInversionOnClick(object sender,EventArgs e)
		{
			// Form
			Topo2DForm form2D=new Topo2DForm();
			// Inverts Z in a clone that keeps the ROIs; no trend removal is applied.
			this.CopyTo(form2D);
			form2D.data.InversionZ();
			// Title
			// 文字列の生成
			string strChangedTagString="-InversionZ";
			form2D.Text=form2D.data.AddFilenameString(strChangedTagString);
			// コメントの付加
			form2D.data.AddCommentNewLine("Inversion Z");
			// 表示
			form2D.Show();
		}
		/// <summary>"Tip Compensation"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemTipCompensationOnClick(object sender,EventArgs e)
		{
			// Runs tip compensation with a sphere of radius TipR and opens two windows: the
			// processed profile and the residual.
			TipCompensationDlg dlg=new TipCompensationDlg(this);
			if(dlg.ShowDialog()!=DialogResult.OK){
				return;
			}
			// The warning appears only when TipR is below both the X and Y pitch; then nothing is
			// computed.
			if(dlg.TipR<this.data.PitchX && dlg.TipR<this.data.PitchY){
				MessageBox.Show("No Effect will be obtained \nsince Tip-R is smaller than the measurement pitch.","ProAna3D",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// 計算する
			TipTopoProcess3D process=new TipTopoProcess3D(data);
			process.TipGeometry.GenerateSphereTip(dlg.TipR);
			// A false result ends the command without a message.
			if(!process.TipCompensation(true)){
				return;
			}
			// 表示の準備
			// 補足損失
			Topo2DForm decFrm=new Topo2DForm();
			this.CopyTo(decFrm);
			// The processed result replaces the clone's data, and the clone is placed one window
			// height below this one.
			process.TopoProcessed.CopyTo(decFrm.data);
			decFrm.Text=decFrm.data.AddFilenameString(string.Format("-TipRComp{0}",dlg.TipR));
			string strComment=string.Format("Tip-R Compensation {0}",dlg.TipR);
			decFrm.data.AddCommentNewLine(strComment);
			decFrm.StartPosition=FormStartPosition.Manual;
			// For this window at (100,50) with height 300, the processed window opens at (100,350)
			// and the residual window at (100,650).
			decFrm.Location=new Point(this.Location.X,this.Location.Y+this.Height);
			decFrm.Show();
			// Residual
			Topo2DForm errFrm=new Topo2DForm();
			this.CopyTo(errFrm);
			process.TopoResidual.CopyTo(errFrm.data);
			errFrm.Text=errFrm.data.AddFilenameString(string.Format("-TipRComp{0}(Res)",dlg.TipR));
			string strComment2=string.Format("Tip-R Compensation {0} Residual",dlg.TipR);
			errFrm.data.AddCommentNewLine(strComment2);
			errFrm.StartPosition=FormStartPosition.Manual;
			errFrm.Location=new Point(this.Location.X,this.Location.Y+2*this.Height);
			errFrm.Show();
		}
		/// <summary> "Envelope"をクリックしたときのEventHandler
		/// </summary>
		private void MenuItemEnvelopeOnClick(object sender,EventArgs e)
		{
			// Reuses the tip dialog with the title "Envelope"; the using block disposes it on
			// every return path.
			using(TipCompensationDlg dlg=new TipCompensationDlg(this)){
				dlg.Text="Envelope";
				if(dlg.ShowDialog()!=DialogResult.OK){
					return;
				}
				if(dlg.TipR<this.data.PitchX && dlg.TipR<this.data.PitchY){
					MessageBox.Show("No Effect will be obtained \nsince Tip-R is smaller than the measurement pitch.","ProAna3D",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// 計算する
				TipTopoProcess3D process=new TipTopoProcess3D(data);
				process.TipGeometry.GenerateSphereTip(dlg.TipR);
				if(!process.Envelope(true)){
					return;
				}
				// 表示の準備
				// 補足損失
				Topo2DForm decFrm=new Topo2DForm();
				this.CopyTo(decFrm);
				process.TopoProcessed.CopyTo(decFrm.data);
				decFrm.Text=decFrm.data.AddFilenameString("-Envelope");
				// The comment shows TipR multiplied by 1.0e6 and labeled "um"; TipR 2.0e-6 gives
				// "R=2 um". The title tag does not include the radius.
				string strComment=string.Format("Enevelope (R={0} um)",dlg.TipR*1.0e6);
				decFrm.data.AddCommentNewLine(strComment);
				decFrm.StartPosition=FormStartPosition.Manual;
				decFrm.Location=new Point(this.Location.X,this.Location.Y+this.Height);
				decFrm.Show();
				// Residual
				Topo2DForm errFrm=new Topo2DForm();
				this.CopyTo(errFrm);
				process.TopoResidual.CopyTo(errFrm.data);
				errFrm.Text=errFrm.data.AddFilenameString("-Envelope(Res)");
				string strComment2=string.Format("Enevelope Residual(R={0} um)",dlg.TipR*1.0e6);
				errFrm.data.AddCommentNewLine(strComment2);
				errFrm.StartPosition=FormStartPosition.Manual;
				errFrm.Location=new Point(this.Location.X,this.Location.Y+2*this.Height);
				errFrm.Show();
			}
		}
		#endregion

		#region MenuItemWindow
		/// <summary>
		/// Clones the window with data and ROIs unchanged, adding only "-Copy" to the name.
		/// </summary>
		public void MenuItemWindowCreateCopyOnClick(object sender,EventArgs e)
		{
			// Form
			Topo2DForm form2D=new Topo2DForm();
			this.CopyTo(form2D);
			// Title
			// 文字列の生成
			string strChangedTagString="-"+"Copy";
			form2D.Text=form2D.data.AddFilenameString(strChangedTagString);
			// 表示
			form2D.Show();
		}
		#endregion

		#region IProAna3DForms の実装
		/// <summary>
		/// The members in this region let the main form's shared menu and toolbar reach this
		/// window's commands, and tell it which of them are enabled.
		/// </summary>
		public void ProAna3DMainFormSaveAsDataFile(Object obj,EventArgs ea)
		{
			MenuItemSaveAsDataFileOnClick(obj,ea);
		}
		public bool ProAna3DMainFormSaveAsDataFileEnabled{
			get{ return true;}
		}
		public void ProAna3DMainFormViewSetting(Object obj,EventArgs ea)
		{
			MenuItemViewSettingOnClick(obj,ea);
		}
		public bool ProAna3DMainFormViewSettingEnabled{
			get{ return true;}
		}
		public void ProAna3DMainFormCopyToClipboard(Object obj,EventArgs ea)
		{
			MenuItemViewCopyToClipboardOnClick(obj,ea);
		}
		public bool ProAna3DMainFormCopyToClipboardEnabled{
			get{ return true;}
		}
		/// <summary>
		/// 3D drawing has no meaning for a profile, so this handler does nothing and its Enabled
		/// property returns false.
		/// </summary>
		public void ProAna3DMainFormDraw3D(Object obj,EventArgs ea)
		{
		}
		public bool ProAna3DMainFormDraw3DEnabled{
			get{ return false;}
		}
		public void ProAna3DMainFormBasicParameters(Object obj,EventArgs ea)
		{
			MenuItemAnalysisBasicParamOnClick(obj,ea);
		}
		public bool ProAna3DMainFormBasicParametersEnabled{
			get{ return true;}
		}
		public void ProAna3DMainFormEvaluateAreVolume(Object obj,EventArgs ea)
		{
			MenuItemAnalysisMeasureAreaOnClick(obj,ea);
		}
		public bool ProAna3DMainFormEvaluateAreVolumeEnabled{
			get{
				// Area measurement and ROI windows need at least one ROI, the same rule the local
				// popup handlers use.
				if(ROICount>0){
					return true;
				}
				return false;
			}
		}

		public void ProAna3DMainFormROICreateNewWindow(Object obj,EventArgs ea)
		{
			MenuItemROICreateNewWindowOnClick(obj,ea);
		}
		public bool ProAna3DMainFormROICreateNewWindowEnabled{
			get{
				if(ROICount>0){
					return true;
				}
				return false;
			}
		}
		public void ProAna3DMainFormRegression(Object obj,EventArgs ea)
		{
			MenuItemProcessingRegressionPolynomialOnClick(obj,ea);
		}
		public bool ProAna3DMainFormRegressionEnabled{
			get{ return true;}
		}
		public void ProAna3DMainFormFilter(Object obj,EventArgs ea)
		{
			MenuItemProcessingFilteringGaussianOnClick(obj,ea);
		}
		public bool ProAna3DMainFormFilterEnabled{
			get{
				// Filtering is offered only when no point is invalid.
				if(data.TotalInvalidNumber>0){
					return false;
				}
				return true;
			}
		}
		public void ProAna3DMainFormInvalidDataConnection(Object obj,EventArgs ea)
		{
			MenuItemProcessingInvalidDataPolynomialOnClick(obj,ea);
		}
		public bool ProAna3DMainFormInvalidDataConnectionEnabled{
			get{
				// Interpolation is offered only when at least one point is invalid, the opposite
				// of the filter rule.
				if(data.TotalInvalidNumber>0){
					return true;
				}
				return false;
			}
		}
		#endregion　IProAna3DForms の実装

		#region ユーザインターフェース
		/// <summary> ダイアログボックスを表示する
		/// </summary>
		private void ShowSettingDialog(int startPageNo)
		{
			// ダイアログを作る
			ViewSettingForm2D viewsetting=new ViewSettingForm2D(strRegKey,this);
			// Apply redraws only this window, which stays open. OK may also push the settings to
			// the other profile windows.
			viewsetting.Apply+=new EventHandler(this.MainSettingForm2DOnApply);	// Applyのときに表示させるために
			viewsetting.StartPosition=FormStartPosition.CenterParent;
			// Page 0 shows display settings and page 1 shows scale settings; double-clicking the
			// profile opens page 1.
			viewsetting.PageNo=startPageNo;	// startPageNo 0:diplay 1:scale
			if(viewsetting.ShowDialog()==DialogResult.OK){
				ApplyToOtherWindows();
			}
			// The dialog is disposed however it was closed.
			viewsetting.Dispose();
		}
		/// <summary> Registryからすべての情報を読み込むようにしている
		/// </summary>
		public void ReadFromRegistryAndDraw()
		{
			// Rebuilds the display handle from the registry and draws at once, without waiting for
			// Paint. MyInitializeComponent may also resize the form to fit the new layout.
			Graphics g=panelProfile2D.CreateGraphics();
			MyInitializeComponent();
			Profile2DHandle.DrawAll(g,this.data,this.ROIs,false);
			statusBarPanelMessage.Text="Ready";
			g.Dispose();
		}
		private void MainSettingForm2DOnApply(Object obj,EventArgs ea)
		{
			ReadFromRegistryAndDraw();
		}
		/// <summary> 他のウィンドウにも適用するかどうかをききながら適用する．
		/// </summary>
		private void ApplyToOtherWindows()
		{
			// Counts the other profile windows and asks only when there is at least one. On Yes,
			// every profile window, this one included, rereads its own strRegKey, so the change
			// reaches the windows that share this key.
			ProAna3DMainForm parent=(ProAna3DMainForm)this.MdiParent;
			int numSameClass=0;
			foreach(Form form in parent.MdiChildren){
				if(form is Topo2DForm && form!=this){
					numSameClass++;
				}
			}
			if(numSameClass>=1 
				&& MessageBox.Show("Do you want to apply this to all windows?",
				"ProAna3D",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				// クラスがTopo2DだったらReadFromRegistory
				foreach(Form form in parent.MdiChildren){
					// Windows of other types in the MDI parent are skipped.
					if(form is Topo2DForm){
						((Topo2DForm)form).ReadFromRegistryAndDraw();
					}
				}
			}
		}
		#endregion	// ユーザインターフェース
		
		#region ROI関連
		/// <summary>
		/// All ROI changes that should reach the main form go through these helpers, each of which
		/// calls ROIChangeEvent after changing ROIs.
		/// </summary>
		private void ROIAdd(int x0,int x1,bool select)
		{
			ROIs.AddROI(x0,x1,select);
			ROIChangeEvent();
		}
		private void ROIDelete(int roiNo)
		{
			ROIs.DeleteROI(roiNo);
			ROIChangeEvent();
		}
		private void ROIDeleteAll()
		{
			ROIs.DeleteROIAll();
			ROIChangeEvent();
		}
		private void ROIChangeEvent()
		{
			// Raised only when something is subscribed. The main form works out which menu states
			// depend on the new ROI count.
			if(ROICountChanged!=null){
				// ProAna3DMainFormのOnChildWindowActivate()へ．場合分けはProAna3DMainFormでやってる
				ROICountChanged(this,new EventArgs());
			}
		}
		#endregion
	}
}

/*
 * Shows one set of 3D surface data as a rendered 3D profile in an MDI child window, with the view
 * settings kept in a per-window subkey under the current user's registry. The constructor copies
 * the data and makes sure the subkey exists. On Load, DrawInitialize reads every setting (or its
 * default) into the Profile3DDraw object, and the panel's Paint handler then draws through that
 * object. The settings dialog, the Apply event, the Refresh, copy and save commands and
 * ApplyToOtherWindows all go back through DrawInitialize or DrawProfile, so the registry is the
 * one place settings pass between the dialog and the drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.IO;
using MyRegistry = Microsoft.Win32.Registry;
using RegistryKey = Microsoft.Win32.RegistryKey;
using QuariVex.Data3D;
using QuariVex.MyGraphics;
using QuariVex.MyMath;
using QuariVex.SurfFile;
using QuariVex.MyToolbox;

namespace ProAna3D
{
	/// <summary>
	/// Summary description for Topo3DForm.
	/// </summary>
	public class Topo3DForm : System.Windows.Forms.Form, IProAna3DForms
	{
		#region "Registry Keys"
		/// <summary>
		/// Value names under the form's registry subkey; DrawInitialize reads them, and the
		/// settings dialog gets the same subkey path, so these names must stay in step with
		/// whatever writes them.
		/// </summary>
		public static readonly string STR_REG_KEY_UNIT_XY						= "UnitXY";
		public static readonly string STR_REG_KEY_UNIT_Z						= "UnitZ";
		public static readonly string STR_REG_KEY_FILE_TYPE_SAVE_IMAGE			= "FileTypeSaveImage";

		/// <summary>
		/// The saved draw-area size; DrawInitialize turns it into rectWholeDrawInitial and the
		/// profile rectangle, and the form's client size is later set from the drawer's resulting
		/// draw rectangle.
		/// </summary>
		public static readonly string STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_WIDTH	= "SizeWholeDrawRectangleWidth";
		public static readonly string STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_HEIGHT	= "SizeWholeDrawRectangleHeight";
		public static readonly string STR_REG_KEY_COLOR_BACK_GROUND				= "ColorBackGround";
		public static readonly string STR_REG_KEY_FONT_SCALE_FAMILY_NAME		= "FontScaleFamilyName";
		public static readonly string STR_REG_KEY_FONT_SCALE_STYLE				= "FontScaleStyle";
		public static readonly string STR_REG_KEY_FONT_SCALE_SIZE				= "FontScaleSize";
		public static readonly string STR_REG_KEY_COLOR_SCALE_TEXT				= "ColorScaleText";
		public static readonly string STR_REG_KEY_COLOR_SCALE_LINE				= "ColorScaleLine";
		public static readonly string STR_REG_KEY_LINE_WIDTH_SCALE				= "LineWidthScale";
		public static readonly string STR_REG_KEY_Z_AXIS_LENGTH					= "ZAxisLength";
		public static readonly string STR_REG_KEY_Z_AXIS_POSITION				= "ZAxisPosition";
		public static readonly string STR_REG_KEY_DO_ZERO_PLANE_DRAW			= "DoZeroPlaneDraw";
		public static readonly string STR_REG_KEY_COLOR_ZERO_PLANE				= "ColorZeroPlane";
		public static readonly string STR_REG_KEY_PLOT_STYLE					= "PlotStyle";
		public static readonly string STR_REG_KEY_COLOR_KIND_OF_PLOT			= "ColorKindOfPlotColor";
		public static readonly string STR_REG_KEY_COLOR_PLOT_UNI				= "ColorPlotUni";
		public static readonly string STR_REG_KEY_LINE_WIDTH_PLOT				= "LineWidthPlot";
		public static readonly string STR_REG_KEY_Z_AXIS_MAG					= "ZAxisMag";
		public static readonly string STR_REG_KEY_PLOT_LINE_DRAW_DIRECTION		= "PlotLineDrawDirection";
		public static readonly string STR_REG_KEY_PLOT_INTERVAL_X				= "PlotIntervalX";
		public static readonly string STR_REG_KEY_PLOT_INTERVAL_Y				= "PlotIntervalY";
		public static readonly string STR_REG_KEY_DO_SHOW_PROGRESS				= "DoShowProgress";
		public static readonly string STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO		= "IsColorBarHeightAuto";
		public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_MIN			= "ColorBarHeightMin";
		public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_MAX			= "ColorBarHeightMax";
		/// <summary>
		/// Projection angles and viewpoint value are stored as doubles and the projection type as
		/// its integer enum value.
		/// </summary>
		public static readonly string STR_REG_KEY_PROJECTION_THX				= "THX";
		public static readonly string STR_REG_KEY_PROJECTION_THY				= "THY";
		public static readonly string STR_REG_KEY_PROJECTION_VPZ				= "VPZ";
		public static readonly string STR_REG_KEY_PROJECTION_TYPE				= "ProjectionType";
		public static readonly string STR_REG_KEY_IS_Z_AXIS_LENGTH_AUTO			= "IsZAxisLengthAuto";
		public static readonly string STR_REG_KEY_IS_Z_AXIS_MAG_AUTO			= "IsZAxisMagAuto";
		public static readonly string STR_REG_KEY_IS_PLOT_INTERVAL_AUTO			= "IsPlotIntervalAuto";
		public static readonly string STR_REG_KEY_SIGNIFICANT_FIGURE_Z			= "SignificantFigureZ";
		public static readonly string STR_REG_KEY_IS_FIXED_DRAW_SIZE			= "IsFixedDrawSize";
		public static readonly string STR_REG_KEY_DO_USE_SHADER					= "DoUseShader";
		public static readonly string STR_REG_KEY_SHADER_LIGHT_POWER			= "ShaderLightPower";
		public static readonly string STR_REG_KEY_SHADER_COEF_DIFFUSE			= "ShaderCoefDiffuse";
		public static readonly string STR_REG_KEY_SHADER_SPECULAR_POWER			= "ShaderSpecularPower";
		public static readonly string STR_REG_KEY_SHADER_COEF_SPECULAR			= "ShaderCoefSpecular";
		public static readonly string STR_REG_KEY_SHADER_COLOR_SPECULAR			= "ShaderColorSpecular";
		public static readonly string STR_REG_KEY_SHADER_COEF_AMBIENT			= "ShaderCoefAmbient";
		public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_X			= "ShaderLightVectorX";
		public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_Y			= "ShaderLightVectorY";
		public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_Z			= "ShaderLightVectorZ";
		public static readonly string STR_REG_KEY_TRIM_IMAGE_EDGE_FOR_COPY		= "DoTrimImageEdgeForCopy";
		#endregion
		#region "Default Values"
		/// <summary>
		/// Fallbacks handed to RegistryKey.GetValue when a value name is absent, so a fresh subkey
		/// still yields a full set of settings.
		/// </summary>
		public static readonly UnitPrefix DEFAULT_UNIT_XY						= UnitPrefix.u;
		public static readonly UnitPrefix DEFAULT_UNIT_Z						= UnitPrefix.u;
		public static readonly string DEFAULT_FILE_TYPE_SAVE_IMAGE				= "BMP";

		public static readonly int DEFAULT_SIZE_WHOLE_DRAW_RECTANGLE_WIDTH		= 480;
		public static readonly int DEFAULT_SIZE_WHOLE_DRAW_RECTANGLE_HEIGHT		= 350;
		public static readonly bool DEFAULT_IS_FIXED_DRAW_SIZE					= true;

		/// <summary>
		/// Placeholder only; DrawInitialize replaces it with the stored or default 480 x 350 size
		/// before anything is drawn.
		/// </summary>
		public static readonly Rectangle DEFAULT_RECT_WHOLE_DRAW_INITIAL		= new Rectangle(0, 0, 100, 100);
		public static readonly Font DEFAULT_FONT_SCALE							= new Font("Arial", 16, FontStyle.Regular);
		public static readonly Color DEFAULT_COLOR_SCALE_TEXT					= Color.White;
		public static readonly Color DEFAULT_COLOR_SCALE_LINE					= Color.White;
		public static readonly int DEFAULT_LINE_WIDTH_SCALE						= 1;
		/// <summary>
		/// Used as the Z axis length when automatic length is off and no length has been stored.
		/// </summary>
		public static readonly double DEFAULT_Z_AXIS_LENGTH						= 1e-6;
		public static readonly Profile3DDrawZAxisPosition DEFAULT_Z_AXIS_POSITION = Profile3DDrawZAxisPosition.Bottom;
		public static readonly bool DEFAULT_DO_ZERO_PLANE_DRAW					= true;
		public static readonly Color DEFAULT_COLOR_ZERO_PLANE					= Color.Blue;

		public static readonly bool DEFAULT_IS_COLOR_BAR_HEIGHT_AUTO			= true;
		/// <summary>
		/// Colour-bar range used only when the automatic colour-bar height is off and no range is
		/// stored; auto mode takes the data's own MinZ and MaxZ instead.
		/// </summary>
		public static readonly double DEFAULT_COLOR_HEIGHT_MIN					= -1e-6;
        public static readonly double DEFAULT_COLOR_HEIGHT_MAX					= 1e-6;
      
        public static readonly bool DEFAULT_IS_Z_AXIS_LENGTH_AUTO				= true;
		public static readonly double DEFAULT_Z_AXIS_MAG						= 5;
		public static readonly bool DEFAULT_Z_AXIS_LENGTH_AUTO					= true;
		public static readonly bool DEFAULT_IS_Z_AXIS_MAG_AUTO					= true;
		public static readonly bool DEFAULT_IS_Z_MAG_AUTO						= true;
		public static readonly int DEFAULT_SIGNIFICANT_FIGURE_Z					= 3;

		/// <summary>
		/// Colours are stored as ARGB integers, so Color.Black is written and read back as ToArgb()
		/// = -16777216.
		/// </summary>
		public static readonly Color DEFAULT_COLOR_BACK_GROUND					= Color.Black;
		public static readonly Profile3DDrawPlotStyle DEFAULT_PLOT_STYLE		= Profile3DDrawPlotStyle.Fill;
		public static readonly Profile3DDrawPlotColor DEFAULT_COLOR_KIND_OF_PLOT = Profile3DDrawPlotColor.Glow;
		public static readonly Color DEFAULT_COLOR_PLOT_UNI						= Color.LightBlue;
		public static readonly int DEFAULT_LINE_WIDTH_PLOT						= 1;
		public static readonly Profile3DDrawDirection DEFAULT_LINE_DRAW_DIRECTION = Profile3DDrawDirection.Both;
		public static readonly int DEFAULT_PLOT_INTERVAL_X						= 1;
		public static readonly int DEFAULT_PLOT_INTERVAL_Y						= 1;
		public static readonly bool DEFAULT_DO_SHOW_PROGRESS					= true;
		public static readonly double DEFAULT_PROJECTION_THX					= 35;
		public static readonly double DEFAULT_PROJECTION_THY					= -20;
		public static readonly double DEFAULT_PROJECTION_VPZ					= 30;
		public static readonly ProjectionType DEFAULT_PROJECTION_TYPE			= ProjectionType.Paraline;
		public static readonly bool DEFAULT_IS_PLOT_INTERVAL_AUTO				= true;

		public static readonly bool DEFAULT_DO_USE_SHADER						= true;
		/// <summary>
		/// Shader defaults: a light vector of (0, 0, -1) points the light straight along the
		/// negative Z axis.
		/// </summary>
		public static readonly double DEFAULT_SHADER_LIGHT_POWER				= 1.0;
		public static readonly double DEFAULT_SHADER_COEF_DIFFUSE				= 0.4;
		public static readonly double DEFAULT_SHADER_SPECULAR_POWER				= 1.0;
		public static readonly double DEFAULT_SHADER_COEF_SPECULAR				= 0.2;
		public static readonly Color DEFAULT_SHADER_COLOR_SPECULAR				= Color.White;
		public static readonly double DEFAULT_SHADER_COEF_AMBIENT				= 1.0;
		public static readonly double DEFAULT_SHADER_LIGHT_VECTOR_X				= 0.0;
		public static readonly double DEFAULT_SHADER_LIGHT_VECTOR_Y				= 0.0;
		public static readonly double DEFAULT_SHADER_LIGHT_VECTOR_Z				= -1.0;
		#endregion

		private System.ComponentModel.Container components;
		private MainMenu mainMenu1;
		private MenuItem menuItemView;
		private MenuItem menuItemViewSetting;
		private MenuItem menuItemViewCopyToClipboard;
		private MenuItem menuItemViewRefresh;
		private MenuItem menuItemFile;
		private MenuItem menuItemFileSaveImage;
		private MenuItem menuItemFileSaveAs;

		/// <summary>
		/// The form's own copy of the data; the constructor fills it through CopyTo, so later
		/// changes here do not touch the caller's object.
		/// </summary>
		public Data3DDouble data					= new Data3DDouble();
		private Panel panelProfile3D				= new Panel();
		/// <summary>
		/// Replaced by a fully configured instance in each DrawInitialize call; the instance made
		/// here only serves until Load runs.
		/// </summary>
		public Profile3DDraw Profile3DHandle		= new Profile3DDraw();
		/// <summary>
		/// These flags mirror registry choices and decide, inside DrawInitialize, whether a value
		/// is computed from the data or read as stored.
		/// </summary>
		public bool IsColorBarHeightAuto			= DEFAULT_IS_COLOR_BAR_HEIGHT_AUTO;
		public bool IsZAxisLengthAuto				= DEFAULT_IS_Z_AXIS_LENGTH_AUTO;
		public bool IsZMagAuto						= DEFAULT_IS_Z_MAG_AUTO;
		public bool IsPlotIntervalAuto				= DEFAULT_IS_PLOT_INTERVAL_AUTO;
		public bool IsFixedDrawSize					= DEFAULT_IS_FIXED_DRAW_SIZE;
		private Rectangle rectWholeDrawInitial		= DEFAULT_RECT_WHOLE_DRAW_INITIAL;
		/// <summary>
		/// Rebuilt from the registry in DrawInitialize; Thx and Thy below read from whichever
		/// instance is current.
		/// </summary>
		public Projection proj						= new Projection(DEFAULT_PROJECTION_THX, DEFAULT_PROJECTION_THY, DEFAULT_PROJECTION_VPZ, DEFAULT_PROJECTION_TYPE);
		public bool DoTrimImageEdgeForCopy			= true;

		/// <summary>
		/// Name of the subkey under HKEY_CURRENT_USER that holds this window's settings; the data
		/// constructor overwrites it with the caller's key name.
		/// </summary>
		private string strRegKey	= "Topo3DForm";

		public double Thx
		{
			get
			{
				return proj.Thx;
			}
		}
		public double Thy
		{
			get
			{
				return proj.Thy;
			}
		}
		/// <summary>
		/// Computes the automatic Z magnification on demand from the panel's graphics, disposing
		/// that graphics object before returning the value.
		/// </summary>
		public double AutoZMag
		{
			get
			{
				Graphics grfx = panelProfile3D.CreateGraphics();
				double zMAgAuto = Profile3DHandle.GetZAxisMagnificationAuto(grfx, data);
				grfx.Dispose();
				return zMAgAuto;
			}
		}
		public Rectangle RectWholeDrawInitial
		{
			get
			{
				return rectWholeDrawInitial;
			}
		}
		public string ProAna3DMainFormInformation
		{
			get
			{
				return data.Comment;
			}
		}

		/// <summary>
		/// Designer constructor: builds the menus and docks the drawing panel, but loads no data
		/// and does not touch the registry.
		/// </summary>
		public Topo3DForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AddPanelProfile3D();
		}
		/// <summary>
		/// Copies the caller's data, titles the window with the data file's name, and creates the
		/// settings subkey if absent, so the later OpenSubKey calls in DrawInitialize, the save
		/// handler and the Apply handler find a key to read and write.
		/// </summary>
		public Topo3DForm(Data3DDouble _data, string regKey)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			AddPanelProfile3D();
			_data.CopyTo(data);
			this.Text = Path.GetFileName(data.FileName);

			strRegKey = regKey;
			strRegKey = regKey;
			// Opened writable and closed at once; this call exists only to make sure the subkey is
			// there.
			RegistryKey regKey2 = MyRegistry.CurrentUser.OpenSubKey(strRegKey, true);
			if (regKey2 == null)
			{
				regKey2 = MyRegistry.CurrentUser.CreateSubKey(strRegKey);
			}
			regKey2.Close();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Topo3DForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItemFileSaveImage = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemViewSetting = new System.Windows.Forms.MenuItem();
			this.menuItemViewCopyToClipboard = new System.Windows.Forms.MenuItem();
			this.menuItemViewRefresh = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemFile,
																					   this.menuItemView});
			// 
			// menuItemFile
			// 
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
																							   this.menuItemFileSaveImage});
			this.menuItemFileSaveAs.Text = "&Save as";
			// 
			// menuItemFileSaveImage
			// 
			this.menuItemFileSaveImage.Index = 0;
			this.menuItemFileSaveImage.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftI;
			this.menuItemFileSaveImage.Text = "&Image File ...";
			this.menuItemFileSaveImage.Click += new System.EventHandler(this.MenuItemFileSaveImageOnClick);

			// 
			// menuItemView
			// 
			this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuItemViewSetting,
                                                                                          this.menuItemViewCopyToClipboard,
                                                                                          this.menuItemViewRefresh});
            this.menuItemView.MergeOrder = 1;
			this.menuItemView.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItemView.Text = "&View";
			// 
			// menuItemViewSetting
			// 
			this.menuItemViewSetting.Index = 0;
			this.menuItemViewSetting.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.menuItemViewSetting.Text = "&Setting ...";
			this.menuItemViewSetting.Click += new System.EventHandler(this.MenuItemViewSettingOnClick);
			// 
			// menuItemViewCopyToClipboard
			// 
			this.menuItemViewCopyToClipboard.Index = 1;
			this.menuItemViewCopyToClipboard.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemViewCopyToClipboard.Text = "&Copy to Clipboard";
			this.menuItemViewCopyToClipboard.Click += new System.EventHandler(this.MenuItemViewCopyToClipboardOnClick);
			// 
			// menuItemViewRefresh
			// 
			this.menuItemViewRefresh.Index = 2;
			this.menuItemViewRefresh.Text = "&Refresh";
			this.menuItemViewRefresh.Click += new System.EventHandler(this.MenuItemViewRefreshOnClick);
			// 
			// Topo3DForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.MaximizeBox = false;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Topo3DForm";
			this.Text = "3D View";
			this.MinimumSize = new System.Drawing.Size(300,300);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Load += new System.EventHandler(this.OnLoad);

		}
		#endregion

		#region "Event handlers"
		/// <summary>
		/// Sets the paint styles and initializes the drawing. (Handles the Form.Load event)
		/// </summary>
		/// <param name="sender">Event Source</param>
		/// <param name="e">Event Arguments</param>
		private void OnLoad(object sender, EventArgs e)
		{
			// Double buffering and user painting are switched on for the form itself; the profile
			// is painted on the docked panel.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			
			// A temporary graphics object for measuring during initialisation; it is disposed once
			// DrawInitialize and Invalidate are done.
			Graphics grfx = this.CreateGraphics();
			DrawInitialize(grfx);
			this.Invalidate();
			grfx.Dispose();
		}
		/// <summary>
		/// member initializer
		/// </summary>
		/// <param name="grfx">Graphics Object</param>
		private void DrawInitialize(Graphics grfx)
		{
			// **** retrieve from registry of windows
			RegistryKey regKey = MyRegistry.CurrentUser.OpenSubKey(strRegKey, true);
			// Every value below is read with a default, so a missing value name falls back to the
			// DEFAULT_ constants instead of failing.
			rectWholeDrawInitial = new Rectangle(0, 0, 
						Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_WIDTH,
						DEFAULT_SIZE_WHOLE_DRAW_RECTANGLE_WIDTH)),
						Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_HEIGHT,
						DEFAULT_SIZE_WHOLE_DRAW_RECTANGLE_HEIGHT)));

			Rectangle rectWholeProfile = new Rectangle(new Point(0, 0), new Size(rectWholeDrawInitial.Width,
				rectWholeDrawInitial.Height));

			// The font is rebuilt from three separate values; its style is stored as text, so the
			// default Regular style goes through as the string "Regular" and is parsed back by
			// GetFontStyleFromString.
			Font fontScale = new Font(Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_SCALE_FAMILY_NAME,
				DEFAULT_FONT_SCALE.Name)),
				Convert.ToSingle(regKey.GetValue(STR_REG_KEY_FONT_SCALE_SIZE,
				DEFAULT_FONT_SCALE.SizeInPoints)),
				MyGraphicsFont.GetFontStyleFromString(
				Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_SCALE_STYLE, DEFAULT_FONT_SCALE.Style))));
			
			// projection
			proj = new Projection(Convert.ToDouble(regKey.GetValue(STR_REG_KEY_PROJECTION_THX,
				DEFAULT_PROJECTION_THX)),
				Convert.ToDouble(regKey.GetValue(STR_REG_KEY_PROJECTION_THY,
				DEFAULT_PROJECTION_THY)),
				Convert.ToDouble(regKey.GetValue(STR_REG_KEY_PROJECTION_VPZ,
				DEFAULT_PROJECTION_VPZ)),
				(ProjectionType)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_PROJECTION_TYPE,
				DEFAULT_PROJECTION_TYPE)));

			// Both axes use metres with a stored prefix; the prefix is stored as the UnitPrefix
			// integer value.
			Unit unitXY = new Unit((UnitPrefix)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_UNIT_XY,
				DEFAULT_UNIT_XY)), "m", 1.0);
			Unit unitZ = new Unit((UnitPrefix)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_UNIT_Z,
				DEFAULT_UNIT_Z)), "m", 1.0);

			// Z Axis Length
			double zAxisLength = DEFAULT_Z_AXIS_LENGTH;
			// Auto length takes the data's full height range, e.g. MaxZ 0.8e-6 and MinZ -0.2e-6
			// give 1e-6; otherwise the stored length goes through CMyMath.Csfig with the stored
			// significant-figure count.
			IsZAxisLengthAuto = Convert.ToBoolean(regKey.GetValue(STR_REG_KEY_IS_Z_AXIS_LENGTH_AUTO,
				DEFAULT_Z_AXIS_LENGTH_AUTO));
			if (IsZAxisLengthAuto)
			{
				zAxisLength = data.MaxZ - data.MinZ;
			}
			else
			{
				int sigFigsZAxis = Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIGNIFICANT_FIGURE_Z,
					DEFAULT_SIGNIFICANT_FIGURE_Z));
				zAxisLength = CMyMath.Csfig(Convert.ToDouble(regKey.GetValue(STR_REG_KEY_Z_AXIS_LENGTH,
					DEFAULT_Z_AXIS_LENGTH)), sigFigsZAxis);
			}

			// Profile3d member "Profile3DHandle"
			Profile3DHandle = new Profile3DDraw(grfx, rectWholeProfile, data, proj, unitXY, unitZ,
				fontScale, zAxisLength);

			Profile3DHandle.Setting.ColorBackGround = Color.FromArgb(
				Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_BACK_GROUND, DEFAULT_COLOR_BACK_GROUND.ToArgb())));

			Profile3DHandle.Setting.ColorScaleText = Color.FromArgb(
				Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_SCALE_TEXT, DEFAULT_COLOR_SCALE_TEXT.ToArgb())));

			Profile3DHandle.Setting.ColorScaleLine = Color.FromArgb(
				Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_SCALE_LINE, DEFAULT_COLOR_SCALE_LINE.ToArgb())));

			Profile3DHandle.Setting.LineWidthScale = Convert.ToInt32(
				regKey.GetValue(STR_REG_KEY_LINE_WIDTH_SCALE, DEFAULT_LINE_WIDTH_SCALE));

			// Unlike the other enum reads, this cast unboxes the stored object directly, so the
			// value must come back as a boxed integer or as the default enum itself.
			Profile3DHandle.Setting.PositionZAxis =
				(Profile3DDrawZAxisPosition)regKey.GetValue(STR_REG_KEY_Z_AXIS_POSITION, DEFAULT_Z_AXIS_POSITION);

			Profile3DHandle.Setting.DoZeroPlaneDraw = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_DO_ZERO_PLANE_DRAW, DEFAULT_DO_ZERO_PLANE_DRAW));

			Profile3DHandle.Setting.ColorZeroPlane = Color.FromArgb(
				Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_ZERO_PLANE, DEFAULT_COLOR_ZERO_PLANE.ToArgb())));

			Profile3DHandle.Setting.PlotStyle =
				(Profile3DDrawPlotStyle)Convert.ToInt32(
				regKey.GetValue(STR_REG_KEY_PLOT_STYLE, DEFAULT_PLOT_STYLE));

			Profile3DHandle.Setting.KindOfPlotColor =
				(Profile3DDrawPlotColor)Convert.ToInt32(
				regKey.GetValue(STR_REG_KEY_COLOR_KIND_OF_PLOT, DEFAULT_COLOR_KIND_OF_PLOT));

			IsColorBarHeightAuto = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO, DEFAULT_IS_COLOR_BAR_HEIGHT_AUTO));

			// A colour spectrum is built only for the three spectrum colour kinds; for the other
			// kinds ColorSpectraPlot keeps whatever the new drawer started with.
			if (Profile3DHandle.Setting.KindOfPlotColor == Profile3DDrawPlotColor.Circulation
				|| Profile3DHandle.Setting.KindOfPlotColor == Profile3DDrawPlotColor.Glow
				|| Profile3DHandle.Setting.KindOfPlotColor == Profile3DDrawPlotColor.Gray)
			{
				double heightMin, heightMax;

				// Auto mode spans the spectrum over the data's own range, e.g. MinZ -2e-7 and MaxZ
				// 5e-7; manual mode uses the stored pair or the defaults of -1e-6 and 1e-6.
				if (IsColorBarHeightAuto)
				{
					heightMin = data.MinZ;
					heightMax = data.MaxZ;
				}
				else
				{
					heightMin = Convert.ToDouble(regKey.GetValue(STR_REG_KEY_COLOR_BAR_HEIGHT_MIN,
						DEFAULT_COLOR_HEIGHT_MIN));

					heightMax = Convert.ToDouble(regKey.GetValue(STR_REG_KEY_COLOR_BAR_HEIGHT_MAX,
						DEFAULT_COLOR_HEIGHT_MAX));
				}

				// Starts at Glow; the switch covers exactly the three kinds admitted by the
				// enclosing if, so every path through it sets spID.
				SpectraIdentifier spID = SpectraIdentifier.Glow;

				switch (Profile3DHandle.Setting.KindOfPlotColor)
				{
					case Profile3DDrawPlotColor.Circulation:
						spID = SpectraIdentifier.Circulation;
						break;
					case Profile3DDrawPlotColor.Glow:
						spID = SpectraIdentifier.Glow;
						break;
					case Profile3DDrawPlotColor.Gray:
						spID = SpectraIdentifier.Gray;
						break;
				}

				// The ColorSpectra constructor is given the maximum before the minimum; the result
				// is copied into the drawer's existing spectrum object instead of replacing it.
				ColorSpectra cs = new ColorSpectra(spID, heightMax, heightMin);
				cs.CopyTo(Profile3DHandle.Setting.ColorSpectraPlot);


			}

			Profile3DHandle.Setting.ColorUniColorPlot = Color.FromArgb(Convert.ToInt32(regKey.GetValue(
				STR_REG_KEY_COLOR_PLOT_UNI, DEFAULT_COLOR_PLOT_UNI.ToArgb())));

			Profile3DHandle.Setting.LineWidthPlot = Convert.ToInt32(
				regKey.GetValue(STR_REG_KEY_LINE_WIDTH_PLOT, DEFAULT_LINE_WIDTH_PLOT));

			IsZMagAuto = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_IS_Z_AXIS_MAG_AUTO, DEFAULT_IS_Z_AXIS_MAG_AUTO));

			// The automatic magnification needs the graphics object because
			// GetZAxisMagnificationAuto takes it along with the data.
			if (IsZMagAuto)
			{
				Profile3DHandle.Setting.MagZAxis = Profile3DHandle.GetZAxisMagnificationAuto(grfx, data);
			}
			else
			{
				Profile3DHandle.Setting.MagZAxis = Convert.ToDouble(regKey.GetValue(STR_REG_KEY_Z_AXIS_MAG,
					DEFAULT_Z_AXIS_MAG));
			}

			Profile3DHandle.Setting.PlotLineDrawDirections =
				(Profile3DDrawDirection)Convert.ToInt32(
				regKey.GetValue(STR_REG_KEY_PLOT_LINE_DRAW_DIRECTION, DEFAULT_LINE_DRAW_DIRECTION));

			IsPlotIntervalAuto = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_IS_PLOT_INTERVAL_AUTO, DEFAULT_IS_PLOT_INTERVAL_AUTO));

			// The automatic interval depends on the plot style read earlier, so PlotStyle must be
			// set before this block; Line style uses the line intervals, every other style the
			// fill intervals.
			if (IsPlotIntervalAuto)
			{
				if (Profile3DHandle.Setting.PlotStyle == Profile3DDrawPlotStyle.Line)
				{
					Profile3DHandle.Setting.PlotIntervalX = Profile3DHandle.GetAutoPlotIntervalLineX(data);
					Profile3DHandle.Setting.PlotIntervalY = Profile3DHandle.GetAutoPlotIntervalLineY(data);
				}
				else
				{
					Profile3DHandle.Setting.PlotIntervalX = Profile3DHandle.GetAutoPlotIntervalFillX(data);
					Profile3DHandle.Setting.PlotIntervalY = Profile3DHandle.GetAutoPlotIntervalFillY(data);
				}
			}
			else
			{
				Profile3DHandle.Setting.PlotIntervalX = Convert.ToInt32(
					regKey.GetValue(STR_REG_KEY_PLOT_INTERVAL_X, DEFAULT_PLOT_INTERVAL_X));
				Profile3DHandle.Setting.PlotIntervalY = Convert.ToInt32(
					regKey.GetValue(STR_REG_KEY_PLOT_INTERVAL_Y, DEFAULT_PLOT_INTERVAL_Y));
			}

			Profile3DHandle.Setting.DoShowProgress = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_DO_SHOW_PROGRESS, DEFAULT_DO_SHOW_PROGRESS));

			// Only read and kept here; the form's client size is then taken from the drawer's draw
			// rectangle.
			IsFixedDrawSize = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_IS_FIXED_DRAW_SIZE, DEFAULT_IS_FIXED_DRAW_SIZE));

			this.ClientSize = Profile3DHandle.Setting.RectWholeDraw.Size;

			Profile3DHandle.Setting.DoUseShader = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_DO_USE_SHADER, DEFAULT_DO_USE_SHADER));

			Profile3DHandle.Setting.ShaderLightPower = Convert.ToDouble(
				regKey.GetValue(STR_REG_KEY_SHADER_LIGHT_POWER, DEFAULT_SHADER_LIGHT_POWER));

			Profile3DHandle.Setting.ShaderCoefDiffuse = Convert.ToDouble(
				regKey.GetValue(STR_REG_KEY_SHADER_COEF_DIFFUSE, DEFAULT_SHADER_COEF_DIFFUSE));

			Profile3DHandle.Setting.ShaderSpecularPower = Convert.ToDouble(
				regKey.GetValue(STR_REG_KEY_SHADER_SPECULAR_POWER, DEFAULT_SHADER_SPECULAR_POWER));

			Profile3DHandle.Setting.ShaderCoefSpecular = Convert.ToDouble(
				regKey.GetValue(STR_REG_KEY_SHADER_COEF_SPECULAR, DEFAULT_SHADER_COEF_SPECULAR));

			Profile3DHandle.Setting.ShaderColorSpecular = Color.FromArgb(
				Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SHADER_COLOR_SPECULAR, DEFAULT_SHADER_COLOR_SPECULAR.ToArgb())));

			Profile3DHandle.Setting.ShaderCoefAmbient = Convert.ToDouble(
				regKey.GetValue(STR_REG_KEY_SHADER_COEF_AMBIENT, DEFAULT_SHADER_COEF_AMBIENT));

			Profile3DHandle.Setting.ShaderLightVector =  new MyPointD3D(
				Convert.ToDouble(regKey.GetValue(STR_REG_KEY_SHADER_LIGHT_VECTOR_X, DEFAULT_SHADER_LIGHT_VECTOR_X)),
				Convert.ToDouble(regKey.GetValue(STR_REG_KEY_SHADER_LIGHT_VECTOR_Y, DEFAULT_SHADER_LIGHT_VECTOR_Y)),
				Convert.ToDouble(regKey.GetValue(STR_REG_KEY_SHADER_LIGHT_VECTOR_Z, DEFAULT_SHADER_LIGHT_VECTOR_Z)));

			// The current field value serves as the default, so on the first load the initial true
			// stays in effect.
			this.DoTrimImageEdgeForCopy = Convert.ToBoolean(
				regKey.GetValue(STR_REG_KEY_TRIM_IMAGE_EDGE_FOR_COPY, DoTrimImageEdgeForCopy));

			// Runs last, after the shader settings and the other values above have been applied to
			// the drawer.
			Profile3DHandle.CalcNormalVector();
		}
		/// <summary>
		/// Add the "panelProfile3D" in this window
		/// </summary>
		private void AddPanelProfile3D()
		{
			// The panel fills the client area, so its size follows the form's ClientSize, which
			// DrawInitialize and Refresh set from the draw rectangle.
			panelProfile3D.Parent = this;
			panelProfile3D.Dock = DockStyle.Fill;
			panelProfile3D.BackColor = System.Drawing.SystemColors.Window;
			panelProfile3D.ForeColor = System.Drawing.SystemColors.WindowText;

			panelProfile3D.Paint += new PaintEventHandler(PanelProfile3DOnPaint);
			panelProfile3D.DoubleClick += new EventHandler(PanelProfile3DOnDoubleClick);
			panelProfile3D.MouseDown += new MouseEventHandler(PanelProfile3DOnMouseDown);
		}
		// **** panel version ****
		private void PanelProfile3DOnPaint(object obj, PaintEventArgs pea)
		{
			// The last argument is true only while IsProfileImagePainted is false, so ordinary
			// repaints pass false and leave the drawer's own drawing state alone.
			Profile3DHandle.DrawProfile(pea.Graphics, data, !Profile3DHandle.IsProfileImagePainted);
		}
		private void PanelProfile3DOnDoubleClick(object sender, EventArgs e)
		{
			ShowSettingDialog(0);
		}
		private void PanelProfile3DOnMouseDown(object sender, MouseEventArgs mea)
		{
			
			// Only the right button opens the context menu; other buttons are ignored.
			if(MouseButtons.Right == mea.Button)
			{
				ShowContextMenu(mea);
			}
		}
		private void ShowContextMenu(MouseEventArgs mea)
		{
			// A new menu is built on each right-click, and its items call the same handlers as the
			// View menu.
			ContextMenu contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add("View Setting", new EventHandler(MenuItemViewSettingOnClick));
			contextMenu.MenuItems.Add("Copy to Clipboard", new EventHandler(MenuItemViewCopyToClipboardOnClick));
			contextMenu.MenuItems.Add("Refresh", new EventHandler(MenuItemViewRefreshOnClick));
			
			if(contextMenu.MenuItems.Count > 0)
			{
				// The click point comes in panel coordinates but the menu is shown relative to the
				// form, which works here because the panel is docked to fill the client area.
				contextMenu.Show(this, new System.Drawing.Point(mea.X, mea.Y));
			}
		}
		// 
		// File Menu 
		// 
		private void MenuItemFileSaveImageOnClick(object sender, System.EventArgs e)
		{
			// save as image
			Bitmap bmp = new Bitmap(Profile3DHandle.Setting.RectWholeDraw.Width, 
				Profile3DHandle.Setting.RectWholeDraw.Height, PixelFormat.Format24bppRgb);

			// Draws into an off-screen 24-bit bitmap of the full draw rectangle, passing false as
			// the last argument.
			Graphics grfx = Graphics.FromImage(bmp);
			Profile3DHandle.DrawProfile(grfx, data, false);

			// image type
			RegistryKey regKey = MyRegistry.CurrentUser.OpenSubKey(strRegKey, true);
			// The last used image type is read so the save dialog can start with it; "BMP" on
			// first use.
			string imgFileType = Convert.ToString(regKey.GetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE, 
				DEFAULT_FILE_TYPE_SAVE_IMAGE));
			regKey.Close();

			ImageFormat imgFormat = MyFileTools.ConvertImageFormatStringToImageFormat(imgFileType);
			string fName = Path.GetFileNameWithoutExtension(data.FileName);

			// save at specified file name
			bool result = MyFileTools.SaveImageFile(bmp, ref fName, ref imgFormat);

			if (result == false)
			{
				MessageBox.Show("Failed to Save the Image", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// The format is written back whether or not the save succeeded, as the string from
			// ImageFormat.ToString().
			regKey = MyRegistry.CurrentUser.OpenSubKey(strRegKey, true);
			regKey.SetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE, imgFormat.ToString());
			regKey.Close();
		}
		// 
		// View Menu 
		// 
		private void MenuItemViewSettingOnClick(object sender, System.EventArgs e)
		{
			ShowSettingDialog(0);
		}
		/// <summary>
		/// Copies an image of the same size and drawing as the save command, optionally trimmed, to
		/// the clipboard.
		/// </summary>
		private void MenuItemViewCopyToClipboardOnClick(object sender, System.EventArgs e)
		{
			Bitmap bmp = new Bitmap(Profile3DHandle.Setting.RectWholeDraw.Width, 
				Profile3DHandle.Setting.RectWholeDraw.Height, PixelFormat.Format24bppRgb);

			Graphics grfx = Graphics.FromImage(bmp);

			Profile3DHandle.DrawProfile(grfx, data, false);
			
			if (DoTrimImageEdgeForCopy == true)
			{
				// Trimming removes blank border in the background colour, using the drawer's four
				// margins cast to whole pixels.
				bmp = MyImageTools.TrimEdgeBlankRegion(bmp, Profile3DHandle.Setting.ColorBackGround,
					(int)Profile3DHandle.Setting.MarginLeft,
					(int)Profile3DHandle.Setting.MarginRight,
					(int)Profile3DHandle.Setting.MarginTop,
					(int)Profile3DHandle.Setting.MarginBottom);
			}

			// The second argument asks Windows Forms to leave the image on the clipboard after the
			// application exits.
			Clipboard.SetDataObject(bmp, true);
		}
		private void MenuItemViewRefreshOnClick(object sender, System.EventArgs e)
		{
			// Lets the drawer fit itself to the current client size, then sets the client size to
			// the resulting draw rectangle and redraws with true.
			Graphics grfx = panelProfile3D.CreateGraphics();
			Profile3DHandle.ChangeDrawSize(grfx, data, this.ClientSize);
			this.ClientSize = Profile3DHandle.Setting.RectWholeDraw.Size;
			Profile3DHandle.DrawProfile(grfx, data, true);
			grfx.Dispose();
		}
		#endregion

		// ***** Other public and private functions *****
		private void ShowSettingDialog(int startPageNo)
		{
			// Works out the automatic values that the dialog shows next to the manual ones, each
			// passed through CMyMath.Csfig with the drawer's significant-figure setting.
			Graphics grfx = this.CreateGraphics();

			double autoZMag = CMyMath.Csfig(
				Profile3DHandle.GetZAxisMagnificationAuto(grfx, data),
				Profile3DHandle.Setting.SignificantFigureZTitle);

			double autoPlotIntervalLineX = CMyMath.Csfig(
				Profile3DHandle.GetAutoPlotIntervalLineX(data),
				Profile3DHandle.Setting.SignificantFigureXYTitle);

			double autoPlotIntervalLineY = CMyMath.Csfig(
				Profile3DHandle.GetAutoPlotIntervalLineY(data),
				Profile3DHandle.Setting.SignificantFigureXYTitle);

			double autoPlotIntervalFillX = CMyMath.Csfig(
				Profile3DHandle.GetAutoPlotIntervalFillX(data),
				Profile3DHandle.Setting.SignificantFigureXYTitle);

			double autoPlotIntervalFillY = CMyMath.Csfig(
				Profile3DHandle.GetAutoPlotIntervalFillY(data),
				Profile3DHandle.Setting.SignificantFigureXYTitle);

			// The dialog gets this window's subkey and the form itself; the settings it applies
			// come back through the registry and the Apply event.
			ViewSettingForm3D formSetting = new ViewSettingForm3D(this.strRegKey, this,
				autoZMag, autoPlotIntervalLineX, autoPlotIntervalLineY, autoPlotIntervalFillX,
				autoPlotIntervalFillY);

			// Apply can fire several times while the modal dialog is open, and each time this
			// window rereads and redraws.
			formSetting.Apply += new EventHandler(ViewSettingFrom3DOnApply);
			formSetting.StartPosition = FormStartPosition.CenterParent;
			formSetting.PageNo = startPageNo;
			DialogResult dlgResult = formSetting.ShowDialog();

			// Only OK offers to spread the settings to other 3D windows; Cancel keeps whatever
			// Apply already changed in this window.
			if (dlgResult == DialogResult.OK)
			{
				ApplyToOtherWindows();
			}

			formSetting.Dispose();
		}
		/// <summary>
		/// Stores the current Z significant figure, then rebuilds the drawer from the registry; the
		/// redraw flag comes from the dialog when the sender is one, else it is true.
		/// </summary>
		private void ViewSettingFrom3DOnApply(object obj, EventArgs ea)
		{
			// **** update the "register" ****
			RegistryKey regKey = MyRegistry.CurrentUser.OpenSubKey(this.strRegKey, true);
			regKey.SetValue(STR_REG_KEY_SIGNIFICANT_FIGURE_Z,
				Profile3DHandle.Setting.SignificantFigureZTitle);
			regKey.Close();

			bool isRedrawProfileNeeded = true;

			if (obj is ViewSettingForm3D)
			{
				isRedrawProfileNeeded = ((ViewSettingForm3D)obj).IsRedrawProfileNeeded;
			}

			ReadFromRegistryAndDraw(isRedrawProfileNeeded);
		}
		private void ApplyToOtherWindows()
		{
			// Assumes the form is an MDI child of ProAna3DMainForm; the cast is made before any
			// other check.
			ProAna3DMainForm frmMainData = (ProAna3DMainForm)this.MdiParent;

			int c = 0;

			// First pass only counts other 3D windows, so the question is asked only when at least
			// one exists.
			foreach (Form frm in frmMainData.MdiChildren)
			{
				if (frm is Topo3DForm)
				{
					if (frm != this) c++;
				}
			}
			
			if (c >= 1)
			{
				DialogResult result = MessageBox.Show("Do you want to apply this to all windows?",
					"ProAna3D", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				if (result == DialogResult.Yes)
				{
					// update all other 3D windows
					foreach (Form frm in frmMainData.MdiChildren)
					{
						if (frm is Topo3DForm)
						{
							// Each other window rereads from its own strRegKey, so it picks up
							// these settings only when it uses the same subkey.
							if (frm != this) ((Topo3DForm)frm).ReadFromRegistryAndDraw(true);
						}
					}
				}
			}
		}
		/// <summary>
		/// Used by the Apply handler and by ApplyToOtherWindows: rebuilds the drawer from the
		/// registry and draws at once on the panel's graphics, without waiting for a Paint event.
		/// </summary>
		public void ReadFromRegistryAndDraw(bool isRedrawProfileNeeded)
		{
			Graphics grfx = panelProfile3D.CreateGraphics();
			DrawInitialize(grfx);
			Profile3DHandle.DrawProfile(grfx, data, isRedrawProfileNeeded);
			grfx.Dispose();
		}

		#region implement "IProAna3DForms" interface
		/// <summary>
		/// Of the main-form actions, this window handles only view settings and clipboard copy;
		/// each other Enabled property returns false and its handler does nothing.
		/// </summary>
		public void ProAna3DMainFormSaveAsDataFile(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormSaveAsDataFileEnabled
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Routed to the same handler as the View menu, so the dialog opens on page 0.
		/// </summary>
		public void ProAna3DMainFormViewSetting(object obj, System.EventArgs ea)
		{
			MenuItemViewSettingOnClick(obj, ea);
		}
		public bool ProAna3DMainFormViewSettingEnabled
		{
			get
			{
				return true;
			}
		}
		public void ProAna3DMainFormCopyToClipboard(object obj, System.EventArgs ea)
		{
			MenuItemViewCopyToClipboardOnClick(obj, ea);
		}
		public bool ProAna3DMainFormCopyToClipboardEnabled
		{
			get
			{
				return true;
			}
		}
		public void ProAna3DMainFormDraw3D(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormDraw3DEnabled
		{
			get
			{
				return false;
			}
		}
		public void ProAna3DMainFormBasicParameters(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormBasicParametersEnabled
		{
			get
			{
				return false;
			}
		}
		public void ProAna3DMainFormEvaluateAreVolume(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormEvaluateAreVolumeEnabled
		{
			get
			{
				return false;
			}
		}
		public void ProAna3DMainFormROICreateNewWindow(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormROICreateNewWindowEnabled
		{
			get			{
				return false;
			}		}
		public void ProAna3DMainFormRegression(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormRegressionEnabled
		{
			get
			{
				return false;
			}
		}
		public void ProAna3DMainFormFilter(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormFilterEnabled
		{
			get
			{
				return false;
			}
		}
		public void ProAna3DMainFormInvalidDataConnection(object obj, System.EventArgs ea)
		{

		}
		public bool ProAna3DMainFormInvalidDataConnectionEnabled
		{
			get
			{
				return false;
			}
		}
		#endregion

	}
}

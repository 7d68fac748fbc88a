/*
 * Runs the program's main MDI window. It opens surface data files that are chosen in a dialog,
 * dropped on the window or given on the command line, loads each through SurfFileHandler into a
 * Data3DDouble, and shows it in a contour child window, or in a 2D profile child when the grid is
 * not at least two points in both directions. Toolbar buttons are forwarded to the active child
 * through IProAna3DForms, and that child's flags decide which buttons are enabled whenever a child
 * is activated or its ROI count changes. Settings live in values and subkeys of one current-user
 * registry key; they are read at load and written by the menu handlers and at closing. A shared
 * GnuplotLinker, the XY and Z units and a per-process temporary directory reach the children
 * through public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyToolbox;
using QuariVex.MyMath;
using QuariVex.SurfFile;
using QuariVex.Data3D;
using QuariVex.Gnuplot;

namespace ProAna3D
{
    /// <summary>
    /// ProAna3D
    /// </summary>

    [Serializable()]
    public class ProAna3DMainForm : System.Windows.Forms.Form
    {
        #region Private Member
        /// <summary>
        /// The menu and toolbar fields below are built in InitializeComponent. The Auto Trend
        /// Removal and Reverse Y-Dir. menu checks also serve as the live settings that
        /// RoughnessFileOpen reads whenever a file is opened.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemFileOpen;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItemExit;
        private System.Windows.Forms.MenuItem menuItemSettingsAutoTrendRemoval;
        private System.Windows.Forms.MenuItem menuItemSettings;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuWindowCascade;
        private System.Windows.Forms.MenuItem menuWindowIcon;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ImageList imageListToolBar;
        private System.Windows.Forms.ToolBarButton toolBarButtonOpen;
        private System.Windows.Forms.ToolBar toolBarMainForm;
        private System.Windows.Forms.MenuItem menuItemWindow;
        private System.Windows.Forms.ToolBarButton toolBarButtonSaveAs;
        private System.Windows.Forms.ToolBarButton toolBarButtonCopyToClipboard;
        private System.Windows.Forms.ToolBarButton toolBarButtonBasicParameters;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator01;
        private System.Windows.Forms.ToolBarButton toolBarButtonEvaluateAreaOrVolume;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator02;
        private System.Windows.Forms.ToolBarButton toolBarButtonROICreateNewWindow;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator03;
        private System.Windows.Forms.ToolBarButton toolBarButtonViewSetting;
        private System.Windows.Forms.ToolBarButton toolBarButtonRegression;
        private System.Windows.Forms.ToolBarButton toolBarButtonFilter;
        private System.Windows.Forms.ToolBarButton toolBarButtonInvalidDataConnection;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.MenuItem menuItemHelpAbout;
        private System.Windows.Forms.ToolBarButton toolBarButtonDraw3D;
        private System.Windows.Forms.MenuItem menuItemSettingsResetSettings;
        private System.Windows.Forms.MenuItem menuItemHelpManual;
        /// <summary>
        /// File name of the manual; MenuItemHelpManualOnClick looks for it in
        /// Application.StartupPath.
        /// </summary>
        private string fileNameManual = "ProAna3DManual.pdf";
        private System.Windows.Forms.MenuItem menuWindowInfo;
        private System.Windows.Forms.MenuItem menuItem1;
        /// <summary>
        /// The single info child window. MyInitialzeComponent creates it at load, and
        /// MenuWindowInfoOnClick replaces it with a new instance when it is hidden. Methods that
        /// update it check for null first.
        /// </summary>
        private InfoForm infoForm;
        private System.Windows.Forms.MenuItem menuItemSettingsReverseYDir;
        private System.Windows.Forms.MenuItem menuItemSettingOption;
        /// <summary>
        /// Used by MyInitialzeComponent when the registry has no gnuplot values. The constructor
        /// also sets the program directory default before the registry is read.
        /// </summary>
        private const string GNUPLOT_PROGRAM_DIR_DEFAULT = "gnuplot";
        private const bool GNUPLOT_USE_MOUSE_DEFAULT = true;
        /// <summary>
        /// One linker shared by the whole program. Its settings come from the registry at load and
        /// from the option dialog, and children reach it through the GnuplotLinker property.
        /// </summary>
        private GnuplotLinker gnuplotLinker = new GnuplotLinker();
        private System.Windows.Forms.MenuItem menuItemGenerate;
        private System.Windows.Forms.MenuItem menuItemGenerateSunusoidal;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItemGenerateEllipticParaboloid;
        /// <summary>
        /// Plot window size, plot window position and font defaults, used as fallbacks when the
        /// matching registry values are missing.
        /// </summary>
        private System.Drawing.Size GNUPLOT_PLOTWINDOW_SIZE_DEFAULT = new Size(800, 600);
        private System.Drawing.Point GNUPLOT_PLOTWINDOW_POSITION_DEFAULT = new Point(10, 10);
        private Font GNUPLOT_FONT_GLOBAL_DEFAULT = new Font("Areal", 10.5f);
        private System.Windows.Forms.MenuItem menuItemSaveSettings;
        private System.Windows.Forms.MenuItem menuItemLoadSettings;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItemAppSettings;
        /// <summary>
        /// Temporary directory path ending with a separator. It is set in the constructor, exposed
        /// by TempDir and deleted in DeleteTempDir.
        /// </summary>
        string tempDir = "";
        /// <summary>
        /// Display units for lateral and height values, starting with prefix UnitPrefix.u on base
        /// symbol "m". MyInitialzeComponent replaces them from the stored prefixes, and the option
        /// dialog may replace them again.
        /// </summary>
        private QuariVex.MyMath.Unit unitXY = new QuariVex.MyMath.Unit(UnitPrefix.u, "m", 1);
        private QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit(UnitPrefix.u, "m", 1);

        #endregion

        #region Public  Member

        /// <summary>
        /// The setter replaces the unit in memory only; nothing in this setter writes it to the
        /// registry.
        /// </summary>
        public QuariVex.MyMath.Unit UnitXY
        {
            get { return unitXY; }
            set { unitXY = value; }
        }

        public QuariVex.MyMath.Unit UnitZ
        {
            get { return unitZ; }
            set { unitZ = value; }
        }

        /// <summary>
        /// Paths of the child subkeys relative to HKEY_CURRENT_USER, formed by joining the base
        /// path and the subkey name with a backslash; for example, the profile path ends in
        /// \Profile2D.
        /// </summary>
        public string RegKeyForProfile2D
        {
            get { return STR_REG_KEY_BASE + "\\" + STR_REG_KEY_PROFILE_2D; }
        }

        public string RegKeyForContour
        {
            get { return STR_REG_KEY_BASE + "\\" + STR_REG_KEY_CONTOUR; }
        }

        public string RegKeyForSlopeContour
        {
            get { return STR_REG_KEY_BASE + "\\" + STR_REG_KEY_SLOPE_CONTOUR; }
        }

        public string RegKeyForTopo3D
        {
            get { return STR_REG_KEY_BASE + "\\" + STR_REG_KEY_TOPO3D; }
        }

        /// <summary>
        /// Opens the base key read-only and returns its Name, which RegistryKey gives with the hive
        /// prefix (HKEY_CURRENT_USER\...). The save handler passes this full name to regedit /E.
        /// </summary>
        public string RegKeyTop
        {
            get
            {
                RegistryKey temp = Registry.CurrentUser.OpenSubKey(ProAna3DMainForm.STR_REG_KEY_BASE);
                string tempName = temp.Name;
                temp.Close();
                return tempName;
            }
        }

        /// <summary>
        /// Read live from the menu check, so callers see a change as soon as the user toggles it.
        /// </summary>
        public bool DoApplyTrendRemovalAutomatically
        {
            get { return menuItemSettingsAutoTrendRemoval.Checked; }
        }

        public GnuplotLinker GnuplotLinker
        {
            get { return this.gnuplotLinker; }
        }

        /// <summary>
        /// Directory for temporary files; the constructor has created it before any child window
        /// can exist.
        /// </summary>
        public string TempDir
        {
            get { return tempDir; }
        }
        #endregion

        #region constructor and destructor
        /// <summary>
        /// Builds the controls, hooks the activation of later MDI children, creates the temporary
        /// directory and sets the gnuplot program directory to its default. OnLoad later overrides
        /// that directory from the registry.
        /// </summary>
        public ProAna3DMainForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Mono raises no MdiChildActivate when a child is activated by a click, only the
            // child's Activated, so that event updates the toolbar and the info form too.
            foreach (Control control in this.Controls)
            {
                // The MdiClient is the control that hosts child forms. A form whose MdiParent is
                // set to this window is added to it, so ControlAdded fires for each later child,
                // the info form included, and the lambda hooks that child's Activated event.
                if (control is MdiClient)
                    control.ControlAdded += (sender, e) => ((Form)e.Control).Activated += this.OnMdiChildActivate;
            }

            //set temp dir
            System.Diagnostics.Process crntproc = System.Diagnostics.Process.GetCurrentProcess();
            // The path depends only on the process name, so every instance of the program gets the
            // same directory. CreateDirectory does nothing if the directory already exists. The
            // separator is the system's, as gnuplot reads data files by this path.
            tempDir = System.IO.Path.GetTempPath() + @crntproc.ProcessName + System.IO.Path.DirectorySeparatorChar;
            System.IO.Directory.CreateDirectory(tempDir);
            crntproc.Close();
            crntproc.Dispose();

            // Set here so the linker has a directory even before OnLoad reads the stored one.
            gnuplotLinker.ProgramDir = GNUPLOT_PROGRAM_DIR_DEFAULT;

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProAna3DMainForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
            this.menuItemGenerate = new System.Windows.Forms.MenuItem();
            this.menuItemGenerateEllipticParaboloid = new System.Windows.Forms.MenuItem();
            this.menuItemGenerateSunusoidal = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemSettings = new System.Windows.Forms.MenuItem();
            this.menuItemSettingsAutoTrendRemoval = new System.Windows.Forms.MenuItem();
            this.menuItemSettingsReverseYDir = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemSettingOption = new System.Windows.Forms.MenuItem();
            this.menuItemAppSettings = new System.Windows.Forms.MenuItem();
            this.menuItemLoadSettings = new System.Windows.Forms.MenuItem();
            this.menuItemSaveSettings = new System.Windows.Forms.MenuItem();
            this.menuItemSettingsResetSettings = new System.Windows.Forms.MenuItem();
            this.menuItemWindow = new System.Windows.Forms.MenuItem();
            this.menuWindowInfo = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuWindowCascade = new System.Windows.Forms.MenuItem();
            this.menuWindowIcon = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpManual = new System.Windows.Forms.MenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
            this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
            this.toolBarMainForm = new System.Windows.Forms.ToolBar();
            this.toolBarButtonOpen = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSaveAs = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator01 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonViewSetting = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonCopyToClipboard = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDraw3D = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator02 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonBasicParameters = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonEvaluateAreaOrVolume = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator03 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonROICreateNewWindow = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRegression = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonFilter = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonInvalidDataConnection = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItem2,
            this.menuItemSettings,
            this.menuItemWindow,
            this.menuItemHelp});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem4,
            this.menuItemFileOpen,
            this.menuItemGenerate,
            this.menuItem5,
            this.menuItemExit});
            this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemFile.Text = "&File";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 0;
            this.menuItem4.MergeOrder = 2;
            this.menuItem4.Text = "-";
            // 
            // menuItemFileOpen
            // 
            this.menuItemFileOpen.DefaultItem = true;
            this.menuItemFileOpen.Index = 1;
            this.menuItemFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuItemFileOpen.Text = "&Open ...";
            this.menuItemFileOpen.Click += new System.EventHandler(this.MenuItemFileOpenOnClick);
            // 
            // menuItemGenerate
            // 
            this.menuItemGenerate.Index = 2;
            this.menuItemGenerate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemGenerateEllipticParaboloid,
            this.menuItemGenerateSunusoidal});
            this.menuItemGenerate.Text = "&Generate";
            // 
            // menuItemGenerateEllipticParaboloid
            // 
            this.menuItemGenerateEllipticParaboloid.Index = 0;
            this.menuItemGenerateEllipticParaboloid.Text = "&Elliptic Paraboloid";
            this.menuItemGenerateEllipticParaboloid.Click += new System.EventHandler(this.menuItemGenerateEllipticParabolid);
            // 
            // menuItemGenerateSunusoidal
            // 
            this.menuItemGenerateSunusoidal.Index = 1;
            this.menuItemGenerateSunusoidal.Text = "&Sinusoidal";
            this.menuItemGenerateSunusoidal.Click += new System.EventHandler(this.menuItemGenerateSunusoidal_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 4;
            this.menuItemExit.MergeOrder = 3;
            this.menuItemExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this.menuItemExit.Text = "Exit(&X)";
            this.menuItemExit.Click += new System.EventHandler(this.MenuItemExitOnClick);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MergeOrder = 1;
            this.menuItem2.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItem2.Text = "&View";
            // 
            // menuItemSettings
            // 
            this.menuItemSettings.Index = 2;
            this.menuItemSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSettingsAutoTrendRemoval,
            this.menuItemSettingsReverseYDir,
            this.menuItem6,
            this.menuItemSettingOption,
            this.menuItemAppSettings});
            this.menuItemSettings.MergeOrder = 4;
            this.menuItemSettings.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemSettings.Text = "&Settings";
            // 
            // menuItemSettingsAutoTrendRemoval
            // 
            this.menuItemSettingsAutoTrendRemoval.Index = 0;
            this.menuItemSettingsAutoTrendRemoval.Text = "&Auto Trend Removal";
            this.menuItemSettingsAutoTrendRemoval.Click += new System.EventHandler(this.MenuItemAutoTrendRemovalOnClick);
            // 
            // menuItemSettingsReverseYDir
            // 
            this.menuItemSettingsReverseYDir.Index = 1;
            this.menuItemSettingsReverseYDir.Text = "&Reverse Y-Dir.";
            this.menuItemSettingsReverseYDir.Click += new System.EventHandler(this.MenuItemSettingsReverseYDirOnClick);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            this.menuItem6.Text = "-";
            // 
            // menuItemSettingOption
            // 
            this.menuItemSettingOption.Index = 3;
            this.menuItemSettingOption.Text = "&Option ...";
            this.menuItemSettingOption.Click += new System.EventHandler(this.MenuItemSettingOptionOnClick);
            // 
            // menuItemAppSettings
            // 
            this.menuItemAppSettings.Index = 4;
            this.menuItemAppSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemLoadSettings,
            this.menuItemSaveSettings,
            this.menuItemSettingsResetSettings});
            this.menuItemAppSettings.Text = "App. &Settings";
            // 
            // menuItemLoadSettings
            // 
            this.menuItemLoadSettings.Index = 0;
            this.menuItemLoadSettings.Text = "&Load";
            this.menuItemLoadSettings.Click += new System.EventHandler(this.MenuItemLoadSettings_Click);
            // 
            // menuItemSaveSettings
            // 
            this.menuItemSaveSettings.Index = 1;
            this.menuItemSaveSettings.Text = "&Save";
            this.menuItemSaveSettings.Click += new System.EventHandler(this.MenuItemSaveSettings_Click);
            // 
            // menuItemSettingsResetSettings
            // 
            this.menuItemSettingsResetSettings.Index = 2;
            this.menuItemSettingsResetSettings.Text = "&Reset";
            this.menuItemSettingsResetSettings.Click += new System.EventHandler(this.MenuItemSettingsResetSettingsOnClick);
            // 
            // menuItemWindow
            // 
            this.menuItemWindow.Index = 3;
            this.menuItemWindow.MdiList = true;
            this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuWindowInfo,
            this.menuItem1,
            this.menuWindowCascade,
            this.menuWindowIcon});
            this.menuItemWindow.MergeOrder = 5;
            this.menuItemWindow.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemWindow.Text = "&Window";
            // 
            // menuWindowInfo
            // 
            this.menuWindowInfo.Index = 0;
            this.menuWindowInfo.Text = "Info.";
            this.menuWindowInfo.Click += new System.EventHandler(this.MenuWindowInfoOnClick);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // menuWindowCascade
            // 
            this.menuWindowCascade.Index = 2;
            this.menuWindowCascade.Text = "&Cascade";
            this.menuWindowCascade.Click += new System.EventHandler(this.MenuWindowCascadeOnClick);
            // 
            // menuWindowIcon
            // 
            this.menuWindowIcon.Index = 3;
            this.menuWindowIcon.Text = "&Arrange Icons";
            this.menuWindowIcon.Click += new System.EventHandler(this.MenuWindowIconOnClick);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 4;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpManual,
            this.menuItemHelpAbout});
            this.menuItemHelp.MergeOrder = 6;
            this.menuItemHelp.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemHelp.Text = "&Help";
            // 
            // menuItemHelpManual
            // 
            this.menuItemHelpManual.Index = 0;
            this.menuItemHelpManual.Text = "&Manual";
            this.menuItemHelpManual.Click += new System.EventHandler(this.MenuItemHelpManualOnClick);
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.Index = 1;
            this.menuItemHelpAbout.Text = "&About ...";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.MenuItemHelpAboutOnClick);
            // 
            // imageListToolBar
            // 
            this.imageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBar.ImageStream")));
            this.imageListToolBar.TransparentColor = System.Drawing.Color.White;
            this.imageListToolBar.Images.SetKeyName(0, "");
            this.imageListToolBar.Images.SetKeyName(1, "");
            this.imageListToolBar.Images.SetKeyName(2, "");
            this.imageListToolBar.Images.SetKeyName(3, "");
            this.imageListToolBar.Images.SetKeyName(4, "");
            this.imageListToolBar.Images.SetKeyName(5, "");
            this.imageListToolBar.Images.SetKeyName(6, "");
            this.imageListToolBar.Images.SetKeyName(7, "");
            this.imageListToolBar.Images.SetKeyName(8, "");
            this.imageListToolBar.Images.SetKeyName(9, "");
            this.imageListToolBar.Images.SetKeyName(10, "");
            // 
            // toolBarMainForm
            // 
            this.toolBarMainForm.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonOpen,
            this.toolBarButtonSaveAs,
            this.toolBarButtonSeparator01,
            this.toolBarButtonViewSetting,
            this.toolBarButtonCopyToClipboard,
            this.toolBarButtonDraw3D,
            this.toolBarButtonSeparator02,
            this.toolBarButtonBasicParameters,
            this.toolBarButtonEvaluateAreaOrVolume,
            this.toolBarButtonSeparator03,
            this.toolBarButtonROICreateNewWindow,
            this.toolBarButtonRegression,
            this.toolBarButtonFilter,
            this.toolBarButtonInvalidDataConnection});
            this.toolBarMainForm.ButtonSize = new System.Drawing.Size(35, 35);
            this.toolBarMainForm.DropDownArrows = true;
            this.toolBarMainForm.ImageList = this.imageListToolBar;
            this.toolBarMainForm.Location = new System.Drawing.Point(0, 0);
            this.toolBarMainForm.Name = "toolBarMainForm";
            this.toolBarMainForm.ShowToolTips = true;
            this.toolBarMainForm.Size = new System.Drawing.Size(592, 36);
            this.toolBarMainForm.TabIndex = 1;
            this.toolBarMainForm.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarMainFormButtonOnClick);
            // 
            // toolBarButtonOpen
            // 
            this.toolBarButtonOpen.ImageIndex = 0;
            this.toolBarButtonOpen.Name = "toolBarButtonOpen";
            this.toolBarButtonOpen.ToolTipText = "Open File";
            // 
            // toolBarButtonSaveAs
            // 
            this.toolBarButtonSaveAs.Enabled = false;
            this.toolBarButtonSaveAs.ImageIndex = 1;
            this.toolBarButtonSaveAs.Name = "toolBarButtonSaveAs";
            this.toolBarButtonSaveAs.ToolTipText = "Save as";
            // 
            // toolBarButtonSeparator01
            // 
            this.toolBarButtonSeparator01.Name = "toolBarButtonSeparator01";
            this.toolBarButtonSeparator01.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonViewSetting
            // 
            this.toolBarButtonViewSetting.Enabled = false;
            this.toolBarButtonViewSetting.ImageIndex = 2;
            this.toolBarButtonViewSetting.Name = "toolBarButtonViewSetting";
            this.toolBarButtonViewSetting.ToolTipText = "Change View Setting";
            // 
            // toolBarButtonCopyToClipboard
            // 
            this.toolBarButtonCopyToClipboard.Enabled = false;
            this.toolBarButtonCopyToClipboard.ImageIndex = 3;
            this.toolBarButtonCopyToClipboard.Name = "toolBarButtonCopyToClipboard";
            this.toolBarButtonCopyToClipboard.ToolTipText = "Copy Image to Clipboard";
            // 
            // toolBarButtonDraw3D
            // 
            this.toolBarButtonDraw3D.Enabled = false;
            this.toolBarButtonDraw3D.ImageIndex = 10;
            this.toolBarButtonDraw3D.Name = "toolBarButtonDraw3D";
            this.toolBarButtonDraw3D.ToolTipText = "Draw 3D";
            // 
            // toolBarButtonSeparator02
            // 
            this.toolBarButtonSeparator02.Name = "toolBarButtonSeparator02";
            this.toolBarButtonSeparator02.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonBasicParameters
            // 
            this.toolBarButtonBasicParameters.Enabled = false;
            this.toolBarButtonBasicParameters.ImageIndex = 4;
            this.toolBarButtonBasicParameters.Name = "toolBarButtonBasicParameters";
            this.toolBarButtonBasicParameters.ToolTipText = "Calculate Basic Parameters";
            // 
            // toolBarButtonEvaluateAreaOrVolume
            // 
            this.toolBarButtonEvaluateAreaOrVolume.Enabled = false;
            this.toolBarButtonEvaluateAreaOrVolume.ImageIndex = 5;
            this.toolBarButtonEvaluateAreaOrVolume.Name = "toolBarButtonEvaluateAreaOrVolume";
            this.toolBarButtonEvaluateAreaOrVolume.ToolTipText = "Evaluate Area / Volume";
            // 
            // toolBarButtonSeparator03
            // 
            this.toolBarButtonSeparator03.Name = "toolBarButtonSeparator03";
            this.toolBarButtonSeparator03.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonROICreateNewWindow
            // 
            this.toolBarButtonROICreateNewWindow.Enabled = false;
            this.toolBarButtonROICreateNewWindow.ImageIndex = 6;
            this.toolBarButtonROICreateNewWindow.Name = "toolBarButtonROICreateNewWindow";
            this.toolBarButtonROICreateNewWindow.ToolTipText = "Create New Window of ROI(s)";
            // 
            // toolBarButtonRegression
            // 
            this.toolBarButtonRegression.Enabled = false;
            this.toolBarButtonRegression.ImageIndex = 7;
            this.toolBarButtonRegression.Name = "toolBarButtonRegression";
            this.toolBarButtonRegression.ToolTipText = "Apply Regression Process";
            // 
            // toolBarButtonFilter
            // 
            this.toolBarButtonFilter.Enabled = false;
            this.toolBarButtonFilter.ImageIndex = 8;
            this.toolBarButtonFilter.Name = "toolBarButtonFilter";
            this.toolBarButtonFilter.ToolTipText = "Apply Filter";
            // 
            // toolBarButtonInvalidDataConnection
            // 
            this.toolBarButtonInvalidDataConnection.Enabled = false;
            this.toolBarButtonInvalidDataConnection.ImageIndex = 9;
            this.toolBarButtonInvalidDataConnection.Name = "toolBarButtonInvalidDataConnection";
            this.toolBarButtonInvalidDataConnection.ToolTipText = "Connect Invalid Data";
            // 
            // ProAna3DMainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(592, 505);
            this.Controls.Add(this.toolBarMainForm);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "ProAna3DMainForm";
            this.Text = "ProAna3D";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Closed += new System.EventHandler(this.OnClosed);
            this.Load += new System.EventHandler(this.OnLoad);
            this.MdiChildActivate += new System.EventHandler(this.OnMdiChildActivate);
            this.Shown += new System.EventHandler(this.OnShown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Main Method
 
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for the clipboard and
        /// for drag and drop, and this window uses both.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Called before any form is created, which it must be to take effect for those
            // controls.
            Application.EnableVisualStyles(); 
    
            Application.Run( new ProAna3DMainForm() );
        }
        #endregion

        #region System Control Event Handler
        /// <summary>
        /// Settings are restored before any file is opened, because RoughnessFileOpen reads the
        /// Reverse Y-Dir. and Auto Trend Removal checks that MyInitialzeComponent sets from the
        /// registry.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {            
            MyInitialzeComponent();

            //Processing  when a file has been drag & dropped 
            string[] args = System.Environment.GetCommandLineArgs();
            // Element 0 of GetCommandLineArgs is the program itself, so files start at index 1.
            // For example, with two files dropped on the executable, args has length 3, and
            // indices 1 and 2 are opened.
            if (args.Length > 1)
            {
                for (int i = 1; i <= args.GetUpperBound(0); i++)
                {
                    if ((System.IO.File.GetAttributes(args[i]) & System.IO.FileAttributes.Directory) == 0)//if not a directory
                    {
                        // Filter index 0 sends the file to the generic loader instead of the text
                        // import dialogs.
                        RoughnessFileOpen(args[i], 0);
                    }
                    else
                    {
                        MessageBox.Show("The folder is not opened!!", "ProAna3D",
                                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }

        /// <summary>
        /// Restores settings from the base registry key into the menu checks, the window bounds,
        /// the info form, the gnuplot linker and the units. Creating the key when it is absent lets
        /// later handlers open it for writing.
        /// </summary>
        private void MyInitialzeComponent()
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE);

            if (rKey == null)
            {
                rKey = Registry.CurrentUser.CreateSubKey(STR_REG_KEY_BASE);
            }

            // The click handlers store these values as the strings "True" or "False".
            // Convert.ToBoolean parses those without regard to case, the same way it parses the
            // defaults given here.
            this.menuItemSettingsAutoTrendRemoval.Checked = Convert.ToBoolean(rKey.GetValue(STR_REG_KEY_SHAPE_REMOVAL_PLANE, "true"));
            this.menuItemSettingsReverseYDir.Checked = Convert.ToBoolean(rKey.GetValue(STR_REG_KEY_REVERSE_Y_DIR, "false"));

            rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE);
            // Each bound falls back to the value the designer gave the form, so the first start
            // keeps the designer layout. OnClosed stores these values as strings, which
            // Convert.ToInt32 parses.
            this.Left = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_MAIN_FORM_LEFT, this.Left));
            this.Top = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_MAIN_FORM_TOP, this.Top));
            this.Height = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_MAIN_FORM_HEIGHT, this.Height));
            this.Width = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_MAIN_FORM_WIDTH, this.Width));
            // OnClosed stores the state as an int; a missing value falls back to the current
            // state.
            this.WindowState = (FormWindowState)Convert.ToInt32((FormWindowState)rKey.GetValue(STR_REG_KEY_MAIN_FORM_STATE, this.WindowState));

            // The info form is always created, so later code can read it, but it is shown only if
            // it was visible when the program last closed.
            InfoFormCreate();
            if (Convert.ToBoolean(rKey.GetValue(STR_REG_KEY_DO_SHOW_INFO, true)))
            { infoForm.Show(); }

            gnuplotLinker.ProgramDir = Convert.ToString(rKey.GetValue(STR_REG_KEY_GNUPLOT_PROGRAM_DIR, GNUPLOT_PROGRAM_DIR_DEFAULT));
            // Width and height come from separate values, and a missing one takes the matching
            // default. For example, a stored width of 1024 with no stored height gives a 1024 x
            // 600 window.
            gnuplotLinker.PlotWindowSize = new Size(Convert.ToInt32(rKey.GetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_WIDTH, GNUPLOT_PLOTWINDOW_SIZE_DEFAULT.Width)),
                                                    Convert.ToInt32(rKey.GetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_HEIGHT, GNUPLOT_PLOTWINDOW_SIZE_DEFAULT.Height)));
            gnuplotLinker.PlotWindowPosition = new Point(Convert.ToInt32(rKey.GetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_LEFT, GNUPLOT_PLOTWINDOW_POSITION_DEFAULT.X)),
                                                         Convert.ToInt32(rKey.GetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_TOP, GNUPLOT_PLOTWINDOW_POSITION_DEFAULT.Y)));
            // The font is rebuilt from a stored name and a stored point size.
            gnuplotLinker.FontGlobal = new Font(Convert.ToString(rKey.GetValue(STR_REG_KEY_GNUPLOT_FONT_GLOBAL_NAME, GNUPLOT_FONT_GLOBAL_DEFAULT.Name)),
                                                Convert.ToSingle(rKey.GetValue(STR_REG_KEY_GNUPLOT_FONT_GLOBAL_SIZE, GNUPLOT_FONT_GLOBAL_DEFAULT.SizeInPoints)));
            gnuplotLinker.UseMouse = Convert.ToBoolean(rKey.GetValue(STR_REG_KEY_GNUPLOT_USE_MOUSE, GNUPLOT_USE_MOUSE_DEFAULT));

            // Only the prefix is stored, as its int value; the base "m" and the factor 1 are fixed
            // here.
            this.unitXY = new Unit((UnitPrefix)Convert.ToInt32(rKey.GetValue(STR_REG_KEY_UNIT_XY, (int)UnitPrefix.u)), "m", 1d);
            this.unitZ = new Unit((UnitPrefix)Convert.ToInt32(rKey.GetValue(STR_REG_KEY_UNIT_Z, (int)UnitPrefix.u)), "m", 1d);

            rKey.Close();
        }

        private void OnShown(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Mono closes and disposes the MDI children before the main form's Closed event, so the
        /// info form's visibility is stored here, while the children are still open.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
            rKey.SetValue(STR_REG_KEY_DO_SHOW_INFO, infoForm.Visible);
            rKey.Close();
        }

        private void OnClosed(object sender, System.EventArgs e)
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);  
            
            // Bounds are saved only in the Normal state, because a maximized or minimized window's
            // bounds are not its restore size. For Maximized, only the state is stored, so the
            // next start maximizes while keeping the last normal bounds. A minimized window stores
            // nothing here.
            if (this.WindowState == FormWindowState.Normal)
            {
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_LEFT, this.Left.ToString());
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_TOP, this.Top.ToString());
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_HEIGHT, this.Height.ToString());
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_WIDTH, this.Width.ToString());
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_STATE, Convert.ToInt32(this.WindowState));
            }
            else if (this.WindowState == FormWindowState.Maximized)
            {
                rKey.SetValue(STR_REG_KEY_MAIN_FORM_STATE, Convert.ToInt32(this.WindowState));
            }

            rKey.Close();
            // Called last, after the settings have been written.
            DeleteTempDir();
        }

        /// <summary>
        /// Deletes the temporary directory only when no other process with this name is running,
        /// because every instance shares one directory. The current process is in the list, so a
        /// count of 1 means it runs alone, and the loop stops early at 2. For example, with two
        /// instances open, closing the first finds 2 and keeps the directory, and closing the
        /// second finds 1 and deletes it.
        /// </summary>
        private void DeleteTempDir()
        {
            int procNum = 0;
            System.Diagnostics.Process crntproc = System.Diagnostics.Process.GetCurrentProcess();
            //他に自分自身のプロセスが起動されていないかを調べる
            foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses())
            {
                if (p.ProcessName == crntproc.ProcessName)
                {
                    procNum++;
                    if (procNum >= 2)
                    {
                        break;
                    }
                }
            }
            if (procNum <= 1) QuariVex.MyToolbox.MyFileTools.DeleteDirectory(this.tempDir);

            crntproc.Close();
            crntproc.Dispose();
        }

        public void ShowNewChild(Data3DDouble data, string WindowName)
        {
        }

        /// <summary>
        /// menuItemFileOpen that the load of the roughness data is executed is selected
        /// </summary>
        private void MenuItemFileOpenOnClick(object sender, System.EventArgs e)
        {
            // Lets the user pick one or more files. The filter used last time is restored from the
            // registry and stored again afterwards.
            OpenFileDialog fileDlg = new OpenFileDialog();

            fileDlg.Title = "File Open";
            fileDlg.Filter = OpenFileDialogFilter();
            // Every selected file is opened with the same filter index, so choosing several text
            // files shows the import dialog once per file.
            fileDlg.Multiselect = true;
            fileDlg.CheckFileExists = true;
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE);
            fileDlg.FilterIndex = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_DEFAULT_FILE_TYPE_LOAD, 0));
            rKey.Close();

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in fileDlg.FileNames)
                {
                    RoughnessFileOpen(fileName, fileDlg.FilterIndex);
                }
            }

            rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
            // The index is written back even when the dialog is cancelled, so the filter the user
            // last chose persists.
            rKey.SetValue(STR_REG_KEY_DEFAULT_FILE_TYPE_LOAD, fileDlg.FilterIndex);
            rKey.Close();
        }

        /// <summary>
        /// FilterIndex counts these description|pattern pairs from 1: 1 is All Files, 8 is the 2D
        /// text/CSV entry and 9 is the 3D one. RoughnessFileOpen checks for 8 and 9, and every
        /// other index goes to the generic loader. Entries 8 and 9 both match every file.
        /// </summary>
        private string OpenFileDialogFilter()
        {
            return "All Files|*.*|suf files (*.suf)|*.suf|UDF Files (*.sdf)|*.sdf|SUT Text File - Table (*.sut)|*.sut|" +
                   "SII SPM files (*.xqt;*.xqd)|*.xqt;*.xqd|Keyence VK-9500,VK-8550-CSV (*.csv)|*.csv|" +
                   "Zygo MetroPro (*.dat)|*.dat|" +
                   "Text and CSV file (2D)|*.*|" +
                   "Text and CSV file (3D)|*.*|" +
                   "Mitaka CSV(*.csv)|*.csv|" +
                   "TaylorHobson PRF,MOD(2D)(*.prf,*.mod)|*.prf;*.mod";
        }


                


        
        /// <summary>
        /// menuItemExit that the end of ProAna3D is executed is selected.
        /// </summary>
        private void MenuItemExitOnClick(object sender, System.EventArgs e)
        {
            // Mono's Application.Exit raises no Closed event, so the main form is closed first
            // and OnClosed stores the settings.
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Toggles Auto Trend Removal and stores the new value. Turning it on removes the plane
        /// from the data of each open Topo2DForm and TopoContourForm and redraws them. Turning it
        /// off only clears the check, so data already flattened stays flattened. Other child types
        /// are left alone.
        /// </summary>
        private void MenuItemAutoTrendRemovalOnClick(object sender, System.EventArgs e)
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true); 

            if (menuItemSettingsAutoTrendRemoval.Checked == true)
            {
                this.menuItemSettingsAutoTrendRemoval.Checked = false;
            }
            else
            {
                this.menuItemSettingsAutoTrendRemoval.Checked = true;
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm is Topo2DForm)
                    {
                        ((Topo2DForm)childForm).data.RemovePlane();
                        ((Topo2DForm)childForm).ReadFromRegistryAndDraw();
                    }
                    else if (childForm is TopoContourForm)
                    {
                        ((TopoContourForm)childForm).data.RemovePlane();
                        ((TopoContourForm)childForm).ReadFromRegistryAndDraw();
                    }
                }
            }

            // The key is checked for null, so the setting is still toggled in memory when the key
            // cannot be opened.
            if (rKey !=null)
            {
                rKey.SetValue(STR_REG_KEY_SHAPE_REMOVAL_PLANE,  Convert.ToString(menuItemSettingsAutoTrendRemoval.Checked));
                rKey.Close();
            }
        }

        /// <summary>
        /// Exports the program's registry key to a .reg file chosen by the user. It runs regedit
        /// and waits for it to exit, so the file is complete when the handler returns.
        /// </summary>
        public void MenuItemSaveSettings_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = "REG File(*.reg)|*.reg|All Files(*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.AddExtension = true;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            string prgName = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\regedit.exe";
            process.StartInfo.FileName = prgName;
            // /E writes the key named in the second quoted argument, here the full name from
            // RegKeyTop, to the file named in the first. The quotes keep paths that contain spaces
            // intact.
            process.StartInfo.Arguments = "/E \"" + dlg.FileName + "\" \"" + RegKeyTop + "\"";
            process.Start();
            process.WaitForExit();
            process.Close();
        }

        /// <summary>
        /// Imports a .reg file with regedit, then offers to redraw the open profile and contour
        /// windows so they pick up the imported settings. Values this form read at load, such as
        /// the menu checks and the gnuplot options, are not read again here.
        /// </summary>
        private void MenuItemLoadSettings_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "REG File(*.reg)|*.reg|All Files(*.*)|*.*";
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            System.Diagnostics.Process process = new System.Diagnostics.Process();

            string prgName = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\regedit.exe";
            process.StartInfo.FileName = prgName;
            // /S imports without regedit's confirmation prompt. WaitForExit ensures the import has
            // finished before the children read the registry again.
            process.StartInfo.Arguments = "/S \"" + dlg.FileName + "\"";
            process.Start();
            process.WaitForExit();
            process.Close();

            if (MessageBox.Show(this, "Apply to all data?", "ProAna3D",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm is Topo2DForm)
                    {
                        ((Topo2DForm)childForm).ReadFromRegistryAndDraw();
                    }
                    else if (childForm is TopoContourForm)
                    {
                        ((TopoContourForm)childForm).ReadFromRegistryAndDraw();
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, with Cancel as the default button. It then calls DeleteSubKeyTree
        /// on the base key and recreates the key with CreateSubKey, swallowing errors from both
        /// steps. Only the registry changes: the menu checks, gnuplot options and units in memory
        /// keep their values until the next start.
        /// </summary>
        private void MenuItemSettingsResetSettingsOnClick(object sender, EventArgs e)
        {
            if (MessageBox.Show("All settings will be initialzed.", "Reset Settings", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            { return; }

            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
            try
            {
                rKey.DeleteSubKeyTree("");
            }
            catch
            {}
            
            try
            {
                rKey = Registry.CurrentUser.CreateSubKey(STR_REG_KEY_BASE);
            }
            catch
            { }

            rKey.Close();
        }

        /// <summary>
        /// Only the check and its stored value change. The flag is applied in RoughnessFileOpen, so
        /// only files opened afterwards are reversed.
        /// </summary>
        private void MenuItemSettingsReverseYDirOnClick(object sender, EventArgs e)
        {
            menuItemSettingsReverseYDir.Checked = !menuItemSettingsReverseYDir.Checked;

            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
            if (rKey != null)
            {
                rKey.SetValue(STR_REG_KEY_REVERSE_Y_DIR,  Convert.ToString(menuItemSettingsReverseYDir.Checked));
                rKey.Close();
            }
        }

        /// <summary>
        /// Shows the option dialog with the current gnuplot settings and units. On OK, it copies
        /// the results into memory and the registry, then redraws the open windows.
        /// </summary>
        private void MenuItemSettingOptionOnClick(object sender, EventArgs e)
        {
            OptionForm optForm = new OptionForm(gnuplotLinker, unitXY, unitZ);
            if (optForm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            this.unitXY = optForm.UnitXY;
            this.unitZ = optForm.UnitZ;
            gnuplotLinker.ProgramDir = optForm.GnuplotProgramDir;
            gnuplotLinker.PlotWindowSize = optForm.GnuplotPlotWindowSize;
            gnuplotLinker.PlotWindowPosition = optForm.GnuplotPlotWindowPosition;
            gnuplotLinker.UseMouse = optForm.GnuplotUseMouse;
            gnuplotLinker.FontGlobal = optForm.GnuplotFontGlobal;

            // The units are stored as prefix ints in the base key and also in the Profile2D,
            // Contour and Topo3D subkeys, which the children read in ReadFromRegistryAndDraw. A
            // subkey that does not exist yet is skipped, because OpenSubKey returns null for it.
            RegistryKey rKeyMain = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
            if (rKeyMain != null)
            {
                rKeyMain.SetValue(STR_REG_KEY_UNIT_XY, (int)optForm.UnitXY.Prefix);
                rKeyMain.SetValue(STR_REG_KEY_UNIT_Z, (int)optForm.UnitZ.Prefix);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_PROGRAM_DIR, optForm.GnuplotProgramDir);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_WIDTH, gnuplotLinker.PlotWindowSize.Width);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_HEIGHT, gnuplotLinker.PlotWindowSize.Height);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_LEFT, gnuplotLinker.PlotWindowPosition.X);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_PLOTWINDOW_TOP, gnuplotLinker.PlotWindowPosition.Y);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_FONT_GLOBAL_NAME, gnuplotLinker.FontGlobal.Name);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_FONT_GLOBAL_SIZE, gnuplotLinker.FontGlobal.SizeInPoints);
                rKeyMain.SetValue(STR_REG_KEY_GNUPLOT_USE_MOUSE, gnuplotLinker.UseMouse);
                rKeyMain.Close();
            }
            RegistryKey rKey2D=  Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE + "\\" + STR_REG_KEY_PROFILE_2D, true);
            if (rKey2D != null)
            {
                rKey2D.SetValue(STR_REG_KEY_UNIT_XY, (int)optForm.UnitXY.Prefix);
                rKey2D.SetValue(STR_REG_KEY_UNIT_Z, (int)optForm.UnitZ.Prefix);                
                rKey2D.Close();
            }
            // Each subkey is written before its windows redraw, so the redraw reads the new units.
            foreach (Form childForm in MdiChildren  )
            {
                if (childForm is Topo2DForm)
                {
                    ((Topo2DForm)childForm).ReadFromRegistryAndDraw();    
                }
            }
            RegistryKey rKeyCont=  Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE + "\\" + STR_REG_KEY_CONTOUR, true);
            if (rKeyCont != null)
            {
                rKeyCont.SetValue(STR_REG_KEY_UNIT_XY, (int)optForm.UnitXY.Prefix);
                rKeyCont.SetValue(STR_REG_KEY_UNIT_Z, (int)optForm.UnitZ.Prefix);                
                rKeyCont.Close();
            }
            foreach (Form childForm in MdiChildren)
            {
                if (childForm is TopoContourForm)
                {
                    ((TopoContourForm)childForm).ReadFromRegistryAndDraw();
                }
            }
            RegistryKey rKey3D =  Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE + "\\" +  STR_REG_KEY_TOPO3D, true);
            if (rKey3D != null)
            {
                rKey3D.SetValue(STR_REG_KEY_UNIT_XY, (int)optForm.UnitXY.Prefix);
                rKey3D.SetValue(STR_REG_KEY_UNIT_Z, (int)optForm.UnitZ.Prefix);                
                rKey3D.Close();
            }
            foreach (Form childForm in MdiChildren)
            {
                if (childForm is Topo3DForm)
                {
                    ((Topo3DForm)childForm).ReadFromRegistryAndDraw(false);
                }
            }
        }
        /// <summary>
        /// menuWindowCascade that the cascade of the graph is executed is selected.
        /// </summary>
        private void MenuWindowCascadeOnClick(object sender, System.EventArgs e)
        {
            // Stacks the children diagonally, one caption height apart, from the top-left corner.
            // For example, with a caption height of 20, the third child (i = 2) goes to (40, 40).
            // Minimized children are restored first so their location takes effect, and Select
            // brings each one forward in turn, which leaves the last one on top.
            int cascadeX = 0;
            int cascadeY = 0;
            int captionY = SystemInformation.CaptionHeight;

            for (int i = 0; i < MdiChildren.Length; i++)
            {
                Form child = MdiChildren[i];
                if (child.WindowState == FormWindowState.Minimized)
                    child.WindowState = FormWindowState.Normal;
                child.Location = new Point(cascadeX + captionY * i, cascadeY + captionY * i);
                child.Select();
            }
        }

        /// <summary>
        /// menuWindowIcon that the icon of the MdiChild window is executed is selected.
        /// </summary>
        private void MenuWindowIconOnClick(object sender, System.EventArgs e)
        {
            // Minimizes every child first, then lets LayoutMdi line up the icons.
            for (int i = 0; i < MdiChildren.Length; i++)
            {
                MdiChildren[i].WindowState = FormWindowState.Minimized;
            }
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// Reopens the info window when it is hidden and leaves a visible one unchanged. The text
        /// is computed before InfoFormCreate replaces the infoForm field, because
        /// InfoFormDetermineText compares the form against that field.
        /// </summary>
        private void MenuWindowInfoOnClick(object sender, EventArgs e)
        {
            if (infoForm.Visible == false)
            {
                string infoText = InfoFormDetermineText(ActiveMdiChild);
                InfoFormCreate();
                infoForm.InfoText = infoText;
                infoForm.Text = this.GetInfoFromTitle(this.ActiveMdiChild);
                infoForm.Show();
            }
        }

        private void MenuItemHelpManualOnClick(object sender, EventArgs e)
        {
            try
            {
                // The manual is looked for next to the executable and opened with its associated
                // program. Mono on Unix does not hand a document to that program: xdg-open does.
                string manual = System.IO.Path.Combine(Application.StartupPath, fileNameManual);
                // On Unix, the manual is handed to xdg-open only if the file exists; otherwise the
                // path goes to Process.Start. A Win32Exception from either start shows the error
                // box.
                if (Environment.OSVersion.Platform == PlatformID.Unix && System.IO.File.Exists(manual))
                    System.Diagnostics.Process.Start("xdg-open", "\"" + manual + "\"");
                else
                    System.Diagnostics.Process.Start(Application.StartupPath + "\\" + fileNameManual);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("Colud not open the maual (" + fileNameManual + ").", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void MenuItemHelpAboutOnClick(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            form.ShowDialog();
        }

        /// <summary>
        /// Every drag is accepted here; OnDragDrop then ignores any data that is not a file list.
        /// </summary>
        private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Each dropped path is opened with filter index 0, which uses the generic loader. A folder
        /// gets a message and is skipped, and the remaining paths are still processed.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                foreach (string filename in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    if ((System.IO.File.GetAttributes(filename) & System.IO.FileAttributes.Directory) == 0)//if not a directory
                    {
                        RoughnessFileOpen(filename, 0);
                    }
                    else
                    {
                        MessageBox.Show("The folder is not opened!!", "ProAna3D",
                                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }

        #endregion

        #region Child Control Event Handler
        /// <summary>
        /// Maps the clicked button to its handler by reference. Open reuses the menu handler; every
        /// other button is forwarded to the active child.
        /// </summary>
        private void ToolBarMainFormButtonOnClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.toolBarButtonOpen)
            {
                this.MenuItemFileOpenOnClick(sender, System.EventArgs.Empty);
            }
            else if (e.Button == this.toolBarButtonSaveAs)
            {
                this.ToolBarMainFormButtonOnClickSaveAs();
            }
            else if (e.Button == this.toolBarButtonViewSetting)
            {
                this.ToolBarMainFormButtonOnClickViewSetting();
            }
            else if (e.Button == this.toolBarButtonCopyToClipboard)
            {
                this.ToolBarMainFormButtonOnClickCopyToClipboard();
            }
            else if (e.Button == this.toolBarButtonDraw3D)
            {
                ToolBarButtonDraw3DOnClick();
            }
            else if (e.Button == this.toolBarButtonBasicParameters)
            {
                this.ToolBarMainFormButtonOnClickBasicParameters();
            }
            else if (e.Button == this.toolBarButtonEvaluateAreaOrVolume)
            {
                this.ToolBarMainFormButtonOnClickEvaluateAreaOrVolume();
            }
            else if (e.Button == this.toolBarButtonROICreateNewWindow)
            {
                this.ToolBarMainFormButtonOnClickROICreateNewWindow();
            }
            else if (e.Button == this.toolBarButtonRegression)
            {
                this.ToolBarMainFormButtonOnClickRegression();
            }
            else if (e.Button == this.toolBarButtonFilter)
            {
                this.ToolBarMainFormButtonOnClickFilter();
            }
            else if (e.Button == this.toolBarButtonInvalidDataConnection)
            {
                this.ToolBarMainFormButtonOnClickInvalidDataConnection();
            }
        }
        /// <summary>
        /// This helper and the ones below forward one command to the active child when it
        /// implements IProAna3DForms. When no child is active, or the info form is, nothing
        /// happens.
        /// </summary>
        private void ToolBarMainFormButtonOnClickSaveAs()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormSaveAsDataFile(this, System.EventArgs.Empty);
            }
        }
        private void ToolBarMainFormButtonOnClickViewSetting()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormViewSetting(this, System.EventArgs.Empty);
            }
        }
        private void ToolBarMainFormButtonOnClickCopyToClipboard()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormCopyToClipboard(this, System.EventArgs.Empty);
            }
        }

        private void ToolBarButtonDraw3DOnClick()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormDraw3D(this, System.EventArgs.Empty);
            }
        }

        private void ToolBarMainFormButtonOnClickBasicParameters()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormBasicParameters(this, System.EventArgs.Empty);
            }
        }
        private void ToolBarMainFormButtonOnClickEvaluateAreaOrVolume()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormEvaluateAreVolume(this, System.EventArgs.Empty);
            }
        }
        private void ToolBarMainFormButtonOnClickROICreateNewWindow()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormROICreateNewWindow(this, System.EventArgs.Empty);
            }
        }
        private void ToolBarMainFormButtonOnClickRegression()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormRegression(this, System.EventArgs.Empty);
            }
        }

        private void ToolBarMainFormButtonOnClickFilter()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormFilter(this, System.EventArgs.Empty);
            }
        }

        private void ToolBarMainFormButtonOnClickInvalidDataConnection()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                ((IProAna3DForms)form).ProAna3DMainFormInvalidDataConnection(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on MdiChildActivate and also, through the constructor's hook, on each child's
        /// Activated event. Eight buttons follow the flags of an IProAna3DForms child, and all
        /// eight are disabled when the active form is not one. The Open button is never touched.
        /// </summary>
        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                IProAna3DForms proAna3DForms = (IProAna3DForms)form;
                this.toolBarButtonSaveAs.Enabled = proAna3DForms.ProAna3DMainFormSaveAsDataFileEnabled;
                this.toolBarButtonViewSetting.Enabled = proAna3DForms.ProAna3DMainFormViewSettingEnabled;
                this.toolBarButtonCopyToClipboard.Enabled = proAna3DForms.ProAna3DMainFormCopyToClipboardEnabled;
                this.toolBarButtonDraw3D.Enabled = proAna3DForms.ProAna3DMainFormDraw3DEnabled;
                this.toolBarButtonBasicParameters.Enabled = proAna3DForms.ProAna3DMainFormBasicParametersEnabled;
                this.toolBarButtonRegression.Enabled = proAna3DForms.ProAna3DMainFormRegressionEnabled;
                this.toolBarButtonFilter.Enabled = proAna3DForms.ProAna3DMainFormFilterEnabled;
                this.toolBarButtonInvalidDataConnection.Enabled = proAna3DForms.ProAna3DMainFormInvalidDataConnectionEnabled;
            }
            else
            {
                this.toolBarButtonSaveAs.Enabled = false;
                this.toolBarButtonViewSetting.Enabled = false;
                this.toolBarButtonCopyToClipboard.Enabled = false;
                this.toolBarButtonDraw3D.Enabled = false;
                this.toolBarButtonBasicParameters.Enabled = false;
                this.toolBarButtonRegression.Enabled = false;
                this.toolBarButtonFilter.Enabled = false;
                this.toolBarButtonInvalidDataConnection.Enabled = false;
            }

            // Called after the eight buttons are set, so the two ROI buttons follow the same
            // active child.
            this.EnabledOfToolBarButtonRelatedWithROI();

            // The info window follows whichever form is now active, including no form at all.
            if (this.infoForm != null)
            {
                infoForm.InfoText = InfoFormDetermineText(form);
                infoForm.Text = this.GetInfoFromTitle(form);
            }
        }
        /// <summary>
        /// Builds the info window title. It gives "Info." when there is no child or when the info
        /// form itself is active, and otherwise the child's title plus " - info."; for example, a
        /// child titled sample.suf gives "sample.suf - info.".
        /// </summary>
        private string GetInfoFromTitle(Form form)
        {
            if (form == null || form is InfoForm)
            {
                return "Info.";
            }
            else
            {
                return form.Text + " - info.";
            }
        }

        #endregion

        #region Methodes
        // open a roghness data
        private void RoughnessFileOpen(string fileName, int filterIndex)
        {
            // Loads one file into a new Data3DDouble and opens a child window for it. The filter
            // index picks the loader, the data is checked, and Y reversal and plane removal are
            // applied according to the menu checks. The shape of the grid then picks the child
            // type. Every failure shows a message and returns without opening a window.
            Data3DDouble data = new Data3DDouble();
            SurfFileHandler sfh = new SurfFileHandler();
 
            // Index 8 is the 2D text/CSV filter entry. The import dialog is primed with the last
            // units and scale factors (default 1e-6). On OK, they are stored before loading, so
            // the dialog reopens with them even if the load fails.
            if (filterIndex == 8)
            {
                TextFileLoadForm2D form = new TextFileLoadForm2D();

                RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE);
                form.SelectedUnitNoX = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_TEXT_FILE_UNIT_X, 1));
                form.SelectedUnitNoZ = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_TEXT_FILE_UNIT_Z, 1));
                form.ScaleFactorX = Convert.ToDouble(rKey.GetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_X, 1e-6));
                form.ScaleFactorZ = Convert.ToDouble(rKey.GetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Z, 1e-6));
                rKey.Close();
                
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_UNIT_X, form.SelectedUnitNoX);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_UNIT_Z, form.SelectedUnitNoZ);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_X, form.ScaleFactorX);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Z, form.ScaleFactorZ);
                rKey.Close();

                // LoadText2D reports failure by returning false; the scale factors from the dialog
                // are passed through to it.
                if (sfh.LoadText2D(fileName, data, form.ScaleFactorX, form.ScaleFactorZ) == false)
                {
                    MessageBox.Show(string.Format("{0}: could not open!", fileName), "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (filterIndex == 9)
            {
                // Same as the 2D branch with a Y axis added. The X and Z values are shared with
                // the 2D dialog, so a change in either dialog appears in the other.
                TextFileLoadForm3D form = new TextFileLoadForm3D();

                RegistryKey rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE);
                form.SelectedUnitNoX = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_TEXT_FILE_UNIT_X, 1));
                form.SelectedUnitNoY = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_TEXT_FILE_UNIT_Y, 1));
                form.SelectedUnitNoZ = Convert.ToInt32(rKey.GetValue(STR_REG_KEY_TEXT_FILE_UNIT_Z, 1));
                form.ScaleFactorX = Convert.ToDouble(rKey.GetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_X, 1e-6));
                form.ScaleFactorY = Convert.ToDouble(rKey.GetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Y, 1e-6));
                form.ScaleFactorZ = Convert.ToDouble(rKey.GetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Z, 1e-6));
                rKey.Close();

                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                rKey = Registry.CurrentUser.OpenSubKey(STR_REG_KEY_BASE, true);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_UNIT_X, form.SelectedUnitNoX);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_UNIT_Y, form.SelectedUnitNoY);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_UNIT_Z, form.SelectedUnitNoZ);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_X, form.ScaleFactorX);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Y, form.ScaleFactorY);
                rKey.SetValue(STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Z, form.ScaleFactorZ);
                rKey.Close();

                if (sfh.LoadText3DTable(fileName, data, form.ScaleFactorX, form.ScaleFactorY, form.ScaleFactorZ) == false)
                {
                    MessageBox.Show(string.Format("{0}: could not open!", fileName), "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (sfh.Load(fileName, data) == SurfFileFormat.ERROR)
            {
                // An empty file (ZeroLengthFile) gets the zero-size message. Every other load
                // failure gets the generic message.
                if (sfh.ErrorCode == SurfFileErrorCode.ZeroLengthFile)
                {
                    MessageBox.Show(string.Format("The size of {0} is zero!", fileName), "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                MessageBox.Show(string.Format("{0} could not be opened!", fileName), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Data with one height everywhere, for example every point at 0.0, has MaxZ equal to
            // MinZ and is rejected before any window is made.
            if (data.MaxZ == data.MinZ)
            {
                MessageBox.Show(string.Format("Data of {0} could be irregular!", fileName),  "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            // Reversal comes before plane removal and before the child is built, so the plane is
            // removed from the reversed data.
            if (menuItemSettingsReverseYDir.Checked == true)
            {
                data.ReverseYDir();
            }

            data.FileName = fileName;
            if (this.menuItemSettingsAutoTrendRemoval.Checked == true)
            {
                data.RemovePlane();
            }

            // A grid with more than one point in both X and Y opens as a contour window; anything
            // else, such as a 512 x 1 profile, opens as a 2D profile window. Both kinds subscribe
            // to ROICountChanged so the ROI buttons follow ROI changes.
            if (data.DataNumX > 1 && data.DataNumY > 1)
            {
                TopoContourForm childForm = new TopoContourForm(data, STR_REG_KEY_BASE + "\\" + STR_REG_KEY_CONTOUR);
                childForm.ROICountChanged += new EventHandler(ROICountChanged);
                childForm.MdiParent = this;
                childForm.Show();
            }
            else
            {
                Topo2DForm childForm = new Topo2DForm(data, this.RegKeyForProfile2D);
                childForm.ROICountChanged += new EventHandler(ROICountChanged);
                childForm.MdiParent = this;
                childForm.Show();
            }
        }

        // open a roghness data
        private void RoughnessFileOpen(string fileName)
        {
            // Same as passing filter index 0, which uses the generic loader.
            RoughnessFileOpen(fileName, 0);    
        }

        public void ROICountChanged(object obj, EventArgs ea)
        {
            EnabledOfToolBarButtonRelatedWithROI();
        }
        /// <summary>
        /// Sets only the two ROI-dependent buttons from the active child's flags, or disables them
        /// when the active form is not an IProAna3DForms.
        /// </summary>
        private void EnabledOfToolBarButtonRelatedWithROI()
        {
            Form form = ActiveMdiChild;

            if (form is IProAna3DForms)
            {
                IProAna3DForms proAna3DForms = (IProAna3DForms)form;
                this.toolBarButtonEvaluateAreaOrVolume.Enabled = proAna3DForms.ProAna3DMainFormEvaluateAreVolumeEnabled;
                this.toolBarButtonROICreateNewWindow.Enabled = proAna3DForms.ProAna3DMainFormROICreateNewWindowEnabled;
            }
            else
            {
                this.toolBarButtonEvaluateAreaOrVolume.Enabled = false;
                this.toolBarButtonROICreateNewWindow.Enabled = false;
            }
        }
        /// <summary>
        /// A data child supplies its own information text. When the info form itself is active, its
        /// current text is kept, so activating it does not blank it. Anything else gives an empty
        /// string.
        /// </summary>
        private string InfoFormDetermineText(Form form)
        {
            string infoText;
            if (form is IProAna3DForms)
            {
                infoText = ((IProAna3DForms)form).ProAna3DMainFormInformation;
            }
            else if (form == infoForm)
            {
                infoText = infoForm.InfoText;
            }
            else
            {
                infoText = "";
            }

            return infoText;
        }
        /// <summary>
        /// Creates a new info child and places it at the top right of the client area. For example,
        /// with a client width of 592, an info width of 200 and a 3D border of 2, left is 592 -
        /// (200 + 4) = 388. It is not shown here.
        /// </summary>
        private void InfoFormCreate()
        {
            this.infoForm = new InfoForm();
            infoForm.MdiParent = this;
            int infoLeft = this.ClientSize.Width - (infoForm.Width + 2 * SystemInformation.Border3DSize.Width);
            infoForm.Location = new Point(infoLeft, 0);
        }
        
        /// <summary>
        /// Clears the text only; the title stays.
        /// </summary>
        public void InfoFormReset()
        {
            if (this.infoForm != null)
            {
                this.infoForm.InfoText = "";
            }
        }
        /// <summary>
        /// Recomputes the text and title from the active child; does nothing before the info form
        /// exists.
        /// </summary>
        public void InfoFormRefresh()
        {
            if (this.infoForm != null)
            {
                Form form = ActiveMdiChild;
                this.infoForm.InfoText = InfoFormDetermineText(form);
                this.infoForm.Text = this.GetInfoFromTitle(form);
            }
        }


        #endregion

        /// <summary>
        /// Opens the elliptic paraboloid generator as an MDI child, giving it this form and the
        /// full path of its settings subkey.
        /// </summary>
        private void menuItemGenerateEllipticParabolid(object sender, EventArgs e)
        {
            GenerateEllipticParaboloidArrayForm form = new GenerateEllipticParaboloidArrayForm(this,  STR_REG_KEY_BASE + "\\" + STR_REG_KEY_GENERATE_ELLIPTIC_PARABOLOID);
            form.MdiParent = this;
            form.Show();
        }

        /// <summary>
        /// Same pattern as the paraboloid generator, with its own settings subkey.
        /// </summary>
        private void menuItemGenerateSunusoidal_Click(object sender, EventArgs e)
        {
            GenerateSinusoidalForm form = new GenerateSinusoidalForm(this,  STR_REG_KEY_BASE + "\\" +STR_REG_KEY_GENERATE_ORTHOGONAL_SINUSOIDAL);
            form.MdiParent = this;
            form.Show();
        }

        #region public members

        /// <summary>
        /// Base registry path under HKEY_CURRENT_USER. Every setting used in this form is a value
        /// in it or in one of the subkeys named below, joined to it with a backslash.
        /// </summary>
        public static readonly string STR_REG_KEY_BASE = "Software\\Tribo\\ProAna3D";
        /// <summary>
        /// Names of values stored directly in the base key. For example, the Auto Trend Removal
        /// check is kept under ShapeRemovalPlane as "True" or "False".
        /// </summary>
        public static readonly string STR_REG_KEY_SHAPE_REMOVAL_PLANE = "ShapeRemovalPlane";
        public static readonly string STR_REG_KEY_REVERSE_Y_DIR = "ReverseYDir";
        public static readonly string STR_REG_KEY_MAIN_FORM_LEFT = "MainFormLeft";
        public static readonly string STR_REG_KEY_MAIN_FORM_TOP = "MainFormTop";
        public static readonly string STR_REG_KEY_MAIN_FORM_HEIGHT = "MainFormHeight";
        public static readonly string STR_REG_KEY_MAIN_FORM_WIDTH = "MainFormWidth";
        public static readonly string STR_REG_KEY_MAIN_FORM_STATE = "MainFormState";
        public static readonly string STR_REG_KEY_DEFAULT_FILE_TYPE_LOAD = "DefaultFileTypeLoad";
        /// <summary>
        /// Names of the subkeys for the child window kinds; the Reg* properties build their full
        /// paths.
        /// </summary>
        public static readonly string STR_REG_KEY_CONTOUR = "Contour";
        public static readonly string STR_REG_KEY_SLOPE_CONTOUR = "SlopeContour";
        public static readonly string STR_REG_KEY_PROFILE_2D = "Profile2D";
        public static readonly string STR_REG_KEY_TOPO3D = "Topo3D"; 
        public static readonly string STR_REG_KEY_REGRESSION_KIND_3D = "RegressionKind3D";
        public static readonly string STR_REG_KEY_DO_SHOW_INFO = "DoShowInfo";
        public static readonly string STR_REG_KEY_GNUPLOT_PROGRAM_DIR = "GnuplotProgramDir";
        public static readonly string STR_REG_KEY_GNUPLOT_PLOTWINDOW_WIDTH = "GnuplotPlotwindowWidth";
        public static readonly string STR_REG_KEY_GNUPLOT_PLOTWINDOW_HEIGHT = "GnuplotPlotwindowHeight";
        public static readonly string STR_REG_KEY_GNUPLOT_PLOTWINDOW_LEFT = "GnuplotPlotwindowLeft";
        public static readonly string STR_REG_KEY_GNUPLOT_PLOTWINDOW_TOP = "GnuplotPlotwindowTop";
        public static readonly string STR_REG_KEY_GNUPLOT_FONT_GLOBAL_NAME = "GnuplotFontGlobalName";
        public static readonly string STR_REG_KEY_GNUPLOT_FONT_GLOBAL_SIZE = "GnuplotFontGlobalSIZE";
        public static readonly string STR_REG_KEY_GNUPLOT_USE_MOUSE = "GnuplotUseMouse";
        /// <summary>
        /// Text import settings. X and Z are shared by the 2D and 3D import dialogs, while Y is
        /// used only by the 3D one.
        /// </summary>
        public static readonly string STR_REG_KEY_TEXT_FILE_UNIT_X = "TextFileUnitX";
        public static readonly string STR_REG_KEY_TEXT_FILE_UNIT_Y = "TextFileUnitY";
        public static readonly string STR_REG_KEY_TEXT_FILE_UNIT_Z = "TextFileUnitZ";
        public static readonly string STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_X = "TextFileScaleFactorX";
        public static readonly string STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Y = "TextFileScaleFactorY";
        public static readonly string STR_REG_KEY_TEXT_FILE_SCALE_FACTOR_Z = "TextFileScaleFactorZ";
        /// <summary>
        /// Unit prefixes stored as ints. The option handler writes them to the base key and to the
        /// Profile2D, Contour and Topo3D subkeys.
        /// </summary>
        public static readonly string STR_REG_KEY_UNIT_XY = "UnitXY";
        public static readonly string STR_REG_KEY_UNIT_Z = "UnitZ";

        /// <summary>
        /// Subkeys handed to the generator forms for their own settings.
        /// </summary>
        public static readonly string STR_REG_KEY_GENERATE_ELLIPTIC_PARABOLOID = "GenerateEllipticParaboloid";
        public static readonly string STR_REG_KEY_GENERATE_ORTHOGONAL_SINUSOIDAL = "GenerateOrthogonalSinusoidal";

        #endregion

    }
}

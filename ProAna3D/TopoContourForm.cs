/*
 * Shows one topography grid as a colour contour map in an MDI child window, and runs the analysis
 * and processing commands on that grid. The window keeps its settings under a per-user registry
 * key, strRegKey. The constructor makes sure that key exists. OnLoad then reads the view settings
 * through MyInitializeComponent and rebuilds any ROIs saved inside the data comment. Mouse move
 * records which drawing region, data point or ROI is under the pointer, and the mouse-down,
 * mouse-up, double-click, Delete-key and context-menu handlers all act on those stored values.
 * Most processing commands clone this window through CopyTo, put their result into the copy's data
 * and show the copy, so the source window keeps its data. Results appear in dialogs, on the
 * clipboard or in gnuplot through the linker taken from the main form.
 */
using System;
namespace ProAna3D
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using QuariVex.MyGraphics;
    using QuariVex.MyMath;
    using QuariVex.SurfFile;

    //! Topograhpy lelvel meausment data (2D, contour map)
    public class TopoContourForm : Form,IProAna3DForms
    {
        #region De/Constructor

        /// <summary>
        /// Used for derived windows that CopyTo fills afterwards. Until then data is empty and
        /// strRegKey keeps "TopoContourForm". This constructor does not create the registry key, so
        /// it relies on the source window's key already existing.
        /// </summary>
        public TopoContourForm()
        {
            // InitializeComponent must run before Initialize, because Initialize writes to
            // statusBarPanelMessage, which InitializeComponent creates.
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Opens a window on measured data. The data is brought in through _data.CopyTo into this
        /// form's own Data3DDouble instead of keeping the caller's reference, and the title is only
        /// the file name part of data.FileName.
        /// </summary>
        public TopoContourForm(QuariVex.Data3D.Data3DDouble _data, string regKey)
        {
            // The status bar, the menu and the form event hooks exist once this call returns, so
            // the data copy and registry work below can rely on them.
            InitializeComponent();

            _data.CopyTo(this.data);
            this.Text = System.IO.Path.GetFileName(data.FileName);
            // The caller's key replaces the default "TopoContourForm" before the registry check
            // below, which opens and creates the key by this name.
            strRegKey = regKey;

            // The per-user key must exist before OnLoad. MyInitializeComponent and the save
            // handlers call OpenSubKey on strRegKey and then use the result without a null check.
            Microsoft.Win32.RegistryKey base_key;
            // Passing true asks for a writable key. OpenSubKey returns null rather than throwing
            // when the key does not exist yet, which the next line checks.
            base_key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            // CreateSubKey runs only when the key is missing. The key is closed straight away
            // because only its existence matters here.
            if (base_key == null) base_key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.strRegKey);
            base_key.Close();
            Initialize();
        }

        /// <summary>
        /// Shared by both constructors. The panel is attached after InitializeComponent, and the
        /// message panel text set here replaces the "Message" placeholder.
        /// </summary>
        private void Initialize()
        {
            this.AddPanelContour();
            this.statusBarPanelMessage.Text = "Ready";
        }

        /// <summary>
        /// The components container owns the MainMenu, which was created with it. The panel and
        /// status bar are child controls, and base.Dispose disposes those.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the status bar with four panels (message, grid size, pitch and invalid count) and
        /// the main menu tree, and wires each menu item and the form events to their handlers.
        /// MergeType and MergeOrder set how each top-level menu merges into the MDI parent's menu.
        /// MdiList on the Window menu makes it list the open MDI children. The client size set here
        /// is only a starting value: MyInitializeComponent later resizes the form so that the
        /// contour drawing fits.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopoContourForm));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelMessage = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelNumPoint = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelPitch = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelNumInvalid = new System.Windows.Forms.StatusBarPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItemSaveAsDataFile = new System.Windows.Forms.MenuItem();
            this.menuItemFileSaveAsImageFile = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemSetting = new System.Windows.Forms.MenuItem();
            this.menuItemSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuItemViewCopyClipboard = new System.Windows.Forms.MenuItem();
            this.menuItemView3D = new System.Windows.Forms.MenuItem();
            this.menuItemSaveSettings = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysis = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisBasicParam = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisMeasure = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisMeasureVolume = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisMeasureHeight = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisPDF = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisACC = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAbbot = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisTip = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisTipAreaAnalysis = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAsperityPit = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisDiscreteAreaAnalysis = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAsperityPitNayaksTheory = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAsperityPitNayaksTheoryDiffrential = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAsperityPitEightPoint = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisAsperityPitHeightThreshold = new System.Windows.Forms.MenuItem();
            this.menuItemAnalysisSlope = new System.Windows.Forms.MenuItem();
            this.menuItemProcessing = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingROI = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingROIAdd = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingROIDeleteNewest = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingROIDeleteAll = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingROICreateNewWindow = new System.Windows.Forms.MenuItem();
            this.menuItemClipping = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingRegression = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingRegressionSurface = new System.Windows.Forms.MenuItem();
            this.LineByLine = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingRegressionLineByLinePolynomial = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingFiltering = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingFilteringGaussian = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingInvalidData = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingInvalidDataPolynomial = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingDataNumber = new System.Windows.Forms.MenuItem();
            this.menuItemHeightShift = new System.Windows.Forms.MenuItem();
            this.menuItemInversion = new System.Windows.Forms.MenuItem();
            this.menuItemMultiplication = new System.Windows.Forms.MenuItem();
            this.menuItemSuperimposition = new System.Windows.Forms.MenuItem();
            this.menuItemProcessingHeightThresold = new System.Windows.Forms.MenuItem();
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
            this.statusBar.Location = new System.Drawing.Point(0, 139);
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
            this.statusBar.Text = "Ready";
            this.statusBarPanelMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanelMessage.Name = "statusBarPanelMessage";
            this.statusBarPanelMessage.Text = "Message";
            this.statusBarPanelMessage.Width = 116;
            this.statusBarPanelNumPoint.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanelNumPoint.Name = "statusBarPanelNumPoint";
            this.statusBarPanelNumPoint.Text = "NumPoint";
            this.statusBarPanelNumPoint.ToolTipText = "Number of Points";
            this.statusBarPanelNumPoint.Width = 65;
            this.statusBarPanelPitch.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanelPitch.Name = "statusBarPanelPitch";
            this.statusBarPanelPitch.Text = "Pitch";
            this.statusBarPanelPitch.Width = 41;
            this.statusBarPanelNumInvalid.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanelNumInvalid.Name = "statusBarPanelNumInvalid";
            this.statusBarPanelNumInvalid.Text = "NumInvalid";
            this.statusBarPanelNumInvalid.Width = 70;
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
            this.menuItemFileSaveAs.Index = 0;
            this.menuItemFileSaveAs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemSaveAsDataFile,
                this.menuItemFileSaveAsImageFile});
            this.menuItemFileSaveAs.MergeOrder = 1;
            this.menuItemFileSaveAs.Text = "&Save as";
            this.menuItemSaveAsDataFile.Index = 0;
            this.menuItemSaveAsDataFile.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuItemSaveAsDataFile.Text = "&Data File ...";
            this.menuItemSaveAsDataFile.Click += new System.EventHandler(this.MenuItemSaveAsDataFileOnClick);
            this.menuItemFileSaveAsImageFile.Index = 1;
            this.menuItemFileSaveAsImageFile.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftI;
            this.menuItemFileSaveAsImageFile.Text = "&Image File ...";
            this.menuItemFileSaveAsImageFile.Click += new System.EventHandler(this.MenuItemFileSaveAsImageFileOnClick);
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemSetting,
                this.menuItemSeparator1,
                this.menuItemViewCopyClipboard,
                this.menuItemView3D,
                this.menuItemSaveSettings});
            this.menuItemView.MergeOrder = 1;
            this.menuItemView.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemView.Text = "&View";
            this.menuItemSetting.Index = 0;
            this.menuItemSetting.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.menuItemSetting.Text = "&Setting ...";
            this.menuItemSetting.Click += new System.EventHandler(this.MenuItemViewSettingOnClick);
            this.menuItemSeparator1.Index = 1;
            this.menuItemSeparator1.Text = "-";
            this.menuItemViewCopyClipboard.Index = 2;
            this.menuItemViewCopyClipboard.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemViewCopyClipboard.Text = "&Copy to Clipboard";
            this.menuItemViewCopyClipboard.Click += new System.EventHandler(this.MenuItemViewCopyToClipboardOnClick);
            this.menuItemView3D.Index = 3;
            this.menuItemView3D.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.menuItemView3D.Text = "&Draw 3D";
            this.menuItemView3D.Click += new System.EventHandler(this.MenuItemViewDraw3DOnClick);
            this.menuItemSaveSettings.Index = 4;
            this.menuItemSaveSettings.Text = "Save Settings";
            this.menuItemSaveSettings.Click += new System.EventHandler(this.MenuItemSaveSettings_Click);
            this.menuItemAnalysis.Index = 2;
            this.menuItemAnalysis.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAnalysisBasicParam,
                this.menuItemAnalysisMeasure,
                this.menuItemAnalysisPDF,
                this.menuItemAnalysisACC,
                this.menuItemAnalysisAbbot,
                this.menuItemAnalysisTip,
                this.menuItemAnalysisAsperityPit,
                this.menuItemAnalysisSlope});
            this.menuItemAnalysis.MergeOrder = 2;
            this.menuItemAnalysis.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemAnalysis.Text = "&Analysis";
            this.menuItemAnalysisBasicParam.Index = 0;
            this.menuItemAnalysisBasicParam.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.menuItemAnalysisBasicParam.Text = "&Basic Parameters";
            this.menuItemAnalysisBasicParam.Click += new System.EventHandler(this.MenuItemAnalysisBasicParamOnClick);
            this.menuItemAnalysisMeasure.Index = 1;
            this.menuItemAnalysisMeasure.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAnalysisMeasureVolume,
                this.menuItemAnalysisMeasureHeight});
            this.menuItemAnalysisMeasure.Text = "&Measure";
            this.menuItemAnalysisMeasureVolume.Index = 0;
            this.menuItemAnalysisMeasureVolume.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.menuItemAnalysisMeasureVolume.Text = "&Volune (against z=0)";
            this.menuItemAnalysisMeasureVolume.Click += new System.EventHandler(this.MenuItemAnalysisMeasureVolumeOnClick);
            this.menuItemAnalysisMeasureHeight.Index = 1;
            this.menuItemAnalysisMeasureHeight.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftH;
            this.menuItemAnalysisMeasureHeight.Text = "&Height";
            this.menuItemAnalysisMeasureHeight.Click += new System.EventHandler(this.MenuItemAnalysisMeasureHeightOnClick);
            this.menuItemAnalysisPDF.Index = 2;
            this.menuItemAnalysisPDF.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.menuItemAnalysisPDF.Text = "&Height Distribution";
            this.menuItemAnalysisPDF.Click += new System.EventHandler(this.MenuItemAnalysisPDFOnClick);
            this.menuItemAnalysisACC.Index = 3;
            this.menuItemAnalysisACC.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuItemAnalysisACC.Text = "A&CC";
            this.menuItemAnalysisACC.Click += new System.EventHandler(this.MenuItemAnalysisACCOnClick);
            this.menuItemAnalysisAbbot.Index = 4;
            this.menuItemAnalysisAbbot.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftA;
            this.menuItemAnalysisAbbot.Text = "&Abbot-Firestone Curve";
            this.menuItemAnalysisAbbot.Click += new System.EventHandler(this.MenuItemAnalysisAbbottOnClick);
            this.menuItemAnalysisTip.Index = 5;
            this.menuItemAnalysisTip.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAnalysisTipAreaAnalysis});
            this.menuItemAnalysisTip.Text = "&Tip";
            this.menuItemAnalysisTipAreaAnalysis.Index = 0;
            this.menuItemAnalysisTipAreaAnalysis.Text = "&Area Analysis";
            this.menuItemAnalysisTipAreaAnalysis.Click += new System.EventHandler(this.MenuItemAnalysisTipAnalysisOnClick);
            this.menuItemAnalysisAsperityPit.Index = 6;
            this.menuItemAnalysisAsperityPit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAnalysisDiscreteAreaAnalysis,
                this.menuItemAnalysisAsperityPitNayaksTheory,
                this.menuItemAnalysisAsperityPitEightPoint,
                this.menuItemAnalysisAsperityPitHeightThreshold});
            this.menuItemAnalysisAsperityPit.Text = "A&sperity/Pit";
            this.menuItemAnalysisDiscreteAreaAnalysis.Index = 0;
            this.menuItemAnalysisDiscreteAreaAnalysis.Text = "&DiscreteAreaAnalysis";
            this.menuItemAnalysisDiscreteAreaAnalysis.Click += new System.EventHandler(this.MenuItemAnalysisDiscreteAreaAnalysisOnClick);
            this.menuItemAnalysisAsperityPitNayaksTheory.Index = 1;
            this.menuItemAnalysisAsperityPitNayaksTheory.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAnalysisAsperityPitNayaksTheoryDiffrential});
            this.menuItemAnalysisAsperityPitNayaksTheory.Text = "&Nayaks's Theory";
            this.menuItemAnalysisAsperityPitNayaksTheoryDiffrential.Index = 0;
            this.menuItemAnalysisAsperityPitNayaksTheoryDiffrential.Text = "&Diffrential";
            this.menuItemAnalysisAsperityPitNayaksTheoryDiffrential.Click += new System.EventHandler(this.MenuItemAnalysisAsperityPitNayaksTheoryDifferentialOnClick);
            this.menuItemAnalysisAsperityPitEightPoint.Index = 2;
            this.menuItemAnalysisAsperityPitEightPoint.Text = "&Eight Point";
            this.menuItemAnalysisAsperityPitEightPoint.Click += new System.EventHandler(this.MenuItemAnalysisAsperityPitEightPointOnClick);
            this.menuItemAnalysisAsperityPitHeightThreshold.Index = 3;
            this.menuItemAnalysisAsperityPitHeightThreshold.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuItemAnalysisAsperityPitHeightThreshold.Text = "&Height Threshold";
            this.menuItemAnalysisAsperityPitHeightThreshold.Click += new System.EventHandler(this.MenuItemAnalysisAsperityPitHeightThresholdOnClick);
            this.menuItemAnalysisSlope.Index = 7;
            this.menuItemAnalysisSlope.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.menuItemAnalysisSlope.Text = "&Slope";
            this.menuItemAnalysisSlope.Click += new System.EventHandler(this.MenuItemAnalysisSlopeOnClick);
            this.menuItemProcessing.Index = 3;
            this.menuItemProcessing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingROI,
                this.menuItemProcessingRegression,
                this.menuItemProcessingFiltering,
                this.menuItemProcessingInvalidData,
                this.menuItem1,
                this.menuItemProcessingHeightThresold,
                this.menuItemTipCompensation,
                this.menuItemEnvelope});
            this.menuItemProcessing.MergeOrder = 3;
            this.menuItemProcessing.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemProcessing.Text = "&Processing";
            this.menuItemProcessing.Popup += new System.EventHandler(this.MenuItemProcessingOnPopup);
            this.menuItemProcessingROI.Index = 0;
            this.menuItemProcessingROI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingROIAdd,
                this.menuItemProcessingROIDeleteNewest,
                this.menuItemProcessingROIDeleteAll,
                this.menuItemProcessingROICreateNewWindow,
                this.menuItemClipping});
            this.menuItemProcessingROI.Text = "&ROI";
            this.menuItemProcessingROI.Popup += new System.EventHandler(this.MenuItemProcessingROIOnPopup);
            this.menuItemProcessingROIAdd.Index = 0;
            this.menuItemProcessingROIAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.menuItemProcessingROIAdd.Text = "&Add ...";
            this.menuItemProcessingROIAdd.Click += new System.EventHandler(this.MenuItemProcessingROIAddOnClick);
            this.menuItemProcessingROIDeleteNewest.Index = 1;
            this.menuItemProcessingROIDeleteNewest.Text = "D&elete Newest";
            this.menuItemProcessingROIDeleteNewest.Click += new System.EventHandler(this.MenuItemProcessingROIDeleteNewestOnClick);
            this.menuItemProcessingROIDeleteAll.Index = 2;
            this.menuItemProcessingROIDeleteAll.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftR;
            this.menuItemProcessingROIDeleteAll.Text = "&Delete All";
            this.menuItemProcessingROIDeleteAll.Click += new System.EventHandler(this.MenuItemProcessingROIDeleteAllOnClick);
            this.menuItemProcessingROICreateNewWindow.Index = 3;
            this.menuItemProcessingROICreateNewWindow.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuItemProcessingROICreateNewWindow.Text = "Create &New Window";
            this.menuItemProcessingROICreateNewWindow.Click += new System.EventHandler(this.MenuItemProcessingROICreateNewWindowOnClick);
            this.menuItemClipping.Index = 4;
            this.menuItemClipping.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
            this.menuItemClipping.Text = "&Clipping";
            this.menuItemClipping.Click += new System.EventHandler(this.MenuItemClippingOnClick);
            this.menuItemProcessingRegression.Index = 1;
            this.menuItemProcessingRegression.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingRegressionSurface,
                this.LineByLine});
            this.menuItemProcessingRegression.Text = "Regression";
            this.menuItemProcessingRegressionSurface.Index = 0;
            this.menuItemProcessingRegressionSurface.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.menuItemProcessingRegressionSurface.Text = "&Surface";
            this.menuItemProcessingRegressionSurface.Click += new System.EventHandler(this.MenuItemProcessingRegressionSurfaceOnClick);
            this.LineByLine.Index = 1;
            this.LineByLine.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingRegressionLineByLinePolynomial});
            this.LineByLine.Text = "&Line by Line";
            this.menuItemProcessingRegressionLineByLinePolynomial.Index = 0;
            this.menuItemProcessingRegressionLineByLinePolynomial.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuItemProcessingRegressionLineByLinePolynomial.Text = "&Polynomial";
            this.menuItemProcessingRegressionLineByLinePolynomial.Click += new System.EventHandler(this.MenuItemProcessingRegressionLineByLineOnClick);
            this.menuItemProcessingFiltering.Index = 2;
            this.menuItemProcessingFiltering.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingFilteringGaussian});
            this.menuItemProcessingFiltering.Text = "&Filtering";
            this.menuItemProcessingFilteringGaussian.Index = 0;
            this.menuItemProcessingFilteringGaussian.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.menuItemProcessingFilteringGaussian.Text = "&Gaussian ...";
            this.menuItemProcessingFilteringGaussian.Click += new System.EventHandler(this.MenuItemProcessingFilteringGaussianOnClick);
            this.menuItemProcessingInvalidData.Index = 3;
            this.menuItemProcessingInvalidData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingInvalidDataPolynomial});
            this.menuItemProcessingInvalidData.Text = "&Invalid Data";
            this.menuItemProcessingInvalidDataPolynomial.Index = 0;
            this.menuItemProcessingInvalidDataPolynomial.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.menuItemProcessingInvalidDataPolynomial.Text = "&Polynomial ...";
            this.menuItemProcessingInvalidDataPolynomial.Click += new System.EventHandler(this.MenuItemProcessingInvalidDataPolynomialOnClick);
            this.menuItem1.Index = 4;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemProcessingDataNumber,
                this.menuItemHeightShift,
                this.menuItemInversion,
                this.menuItemMultiplication,
                this.menuItemSuperimposition});
            this.menuItem1.Text = "&Manipulation";
            this.menuItemProcessingDataNumber.Index = 0;
            this.menuItemProcessingDataNumber.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.menuItemProcessingDataNumber.Text = "&Data Pitch";
            this.menuItemProcessingDataNumber.Click += new System.EventHandler(this.MenuItemProcessingDataPitchOnClick);
            this.menuItemHeightShift.Index = 1;
            this.menuItemHeightShift.Shortcut = System.Windows.Forms.Shortcut.AltUpArrow;
            this.menuItemHeightShift.Text = "Height &Shift";
            this.menuItemHeightShift.Click += new System.EventHandler(this.MenuItemHeightShiftOnClick);
            this.menuItemInversion.Index = 2;
            this.menuItemInversion.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
            this.menuItemInversion.Text = "In&version";
            this.menuItemInversion.Click += new System.EventHandler(this.MenuItemInversionOnClick);
            this.menuItemMultiplication.Index = 3;
            this.menuItemMultiplication.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
            this.menuItemMultiplication.Text = "&Multiplication";
            this.menuItemMultiplication.Click += new System.EventHandler(this.MenuItemMultiplicationOnClick);
            this.menuItemSuperimposition.Index = 4;
            this.menuItemSuperimposition.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftU;
            this.menuItemSuperimposition.Text = "&Superimposition";
            this.menuItemSuperimposition.Click += new System.EventHandler(this.MenuItemSuperimpositionOnClick);
            this.menuItemProcessingHeightThresold.Index = 5;
            this.menuItemProcessingHeightThresold.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            this.menuItemProcessingHeightThresold.Text = "Height &Threshold";
            this.menuItemProcessingHeightThresold.Click += new System.EventHandler(this.MenuItemProcessingHeightThresoldOnClick);
            this.menuItemTipCompensation.Index = 6;
            this.menuItemTipCompensation.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftT;
            this.menuItemTipCompensation.Text = "Tip &Compensation";
            this.menuItemTipCompensation.Click += new System.EventHandler(this.MenuItemTipCompensationOnClick);
            this.menuItemEnvelope.Index = 7;
            this.menuItemEnvelope.Text = "&Envelope";
            this.menuItemEnvelope.Click += new System.EventHandler(this.MenuItemEnvelopeOnClick);
            this.menuItemWindow.Index = 4;
            this.menuItemWindow.MdiList = true;
            this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem2,
                this.menuItemWindowCreateCopy});
            this.menuItemWindow.MergeOrder = 5;
            this.menuItemWindow.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemWindow.Text = "&Window";
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "-";
            this.menuItemWindowCreateCopy.Index = 1;
            this.menuItemWindowCreateCopy.Text = "&Create Copy";
            this.menuItemWindowCreateCopy.Click += new System.EventHandler(this.MenuItemWindowCreateCopyOnClick);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 161);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "TopoContourForm";
            this.Text = "Contour";
            this.Closed += new System.EventHandler(this.OnClosed);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.OnShown);
            this.Click += new System.EventHandler(this.OnClick);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelPitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelNumInvalid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The panel is created in a field initializer. Paint and all mouse handling go to it, not
        /// to the form.
        /// </summary>
        private void AddPanelContour()
        {
            // Setting Parent adds the panel to this form's Controls, so it is shown and is
            // disposed with the form.
            this.panelContour.Parent = this;
            this.panelContour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContour.BackColor = System.Drawing.SystemColors.Window;
            this.panelContour.ForeColor = System.Drawing.SystemColors.WindowText;
            // Because these handlers are attached to the panel, every mouse position they receive
            // is in panel client coordinates, which is what ContourHandle's hit tests are given.
            this.panelContour.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelContourOnPaint);
            this.panelContour.Resize += new System.EventHandler(this.PanelContourOnResize);
            this.panelContour.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelContourOnMouseMove);
            this.panelContour.DoubleClick += new System.EventHandler(this.PanelContourOnDoubleClick);
            this.panelContour.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelContourOnMouseDown);
            this.panelContour.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelContourOnMouseUp);
        }
        #endregion

        #region VC Generated
        //! Required designer variable.
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its panels are filled by MyInitializeComponent with the grid size, the pitch and the
        /// invalid-point count. The message panel is rewritten on every mouse move.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;

        /// <summary>
        /// Set as this.Menu in InitializeComponent. Under MDI its items merge with the parent's
        /// menu, so the parent's bar shows File, View, Analysis, Processing and Window.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemAnalysis;
        private System.Windows.Forms.MenuItem menuItemAnalysisPDF;
        private System.Windows.Forms.MenuItem menuItemAnalysisBasicParam;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemViewCopyClipboard;
        private System.Windows.Forms.MenuItem menuItemSeparator1;
        private System.Windows.Forms.MenuItem menuItemFileSaveAs;
        private System.Windows.Forms.MenuItem menuItemSaveAsDataFile;
        private System.Windows.Forms.MenuItem menuItemSetting;
        private System.Windows.Forms.MenuItem menuItemProcessing;
        private System.Windows.Forms.MenuItem menuItemProcessingFiltering;
        private System.Windows.Forms.MenuItem menuItemProcessingFilteringGaussian;
        private System.Windows.Forms.MenuItem menuItemProcessingInvalidData;
        private System.Windows.Forms.MenuItem menuItemProcessingInvalidDataPolynomial;
        private System.Windows.Forms.MenuItem menuItemProcessingROI;
        private System.Windows.Forms.MenuItem menuItemProcessingROIDeleteNewest;
        private System.Windows.Forms.MenuItem menuItemProcessingROIDeleteAll;
        private System.Windows.Forms.MenuItem menuItemProcessingROIAdd;
        private System.Windows.Forms.MenuItem menuItemProcessingRegression;
        private System.Windows.Forms.MenuItem menuItemProcessingRegressionSurface;
        private System.Windows.Forms.MenuItem menuItemWindowCreateCopy;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemWindow;
        private System.Windows.Forms.MenuItem menuItemProcessingRegressionLineByLinePolynomial;
        private System.Windows.Forms.MenuItem menuItemAnalysisMeasure;
        private System.Windows.Forms.MenuItem menuItemAnalysisMeasureVolume;
        private System.Windows.Forms.MenuItem menuItemProcessingROICreateNewWindow;
        private System.Windows.Forms.MenuItem menuItemView3D;
        private System.Windows.Forms.MenuItem menuItemFileSaveAsImageFile;
        private System.Windows.Forms.StatusBarPanel statusBarPanelMessage;
        private System.Windows.Forms.StatusBarPanel statusBarPanelNumPoint;
        private System.Windows.Forms.MenuItem menuItemAnalysisMeasureHeight;
        private System.Windows.Forms.MenuItem menuItemProcessingHeightThresold;
        private System.Windows.Forms.MenuItem menuItemAnalysisDiscreteAreaAnalysis;
        private System.Windows.Forms.MenuItem menuItemAnalysisAbbot;
        private System.Windows.Forms.MenuItem menuItemProcessingDataNumber;
        private System.Windows.Forms.MenuItem menuItemAnalysisTip;
        private System.Windows.Forms.MenuItem menuItemAnalysisTipAreaAnalysis;
        private System.Windows.Forms.MenuItem menuItemAnalysisACC;
        private System.Windows.Forms.MenuItem menuItemAnalysisAsperityPit;
        private System.Windows.Forms.MenuItem menuItemAnalysisAsperityPitNayaksTheory;
        private System.Windows.Forms.MenuItem menuItemAnalysisAsperityPitNayaksTheoryDiffrential;
        private System.Windows.Forms.MenuItem menuItemAnalysisAsperityPitEightPoint;
        private System.Windows.Forms.MenuItem menuItemHeightShift;
        private System.Windows.Forms.MenuItem menuItemInversion;
        private System.Windows.Forms.MenuItem menuItemClipping;
        private System.Windows.Forms.MenuItem menuItemTipCompensation;
        private System.Windows.Forms.MenuItem menuItemEnvelope;
        private System.Windows.Forms.MenuItem menuItemAnalysisAsperityPitHeightThreshold;
        private System.Windows.Forms.MenuItem menuItemSuperimposition;
        private System.Windows.Forms.MenuItem menuItemMultiplication;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemAnalysisSlope;
        private System.Windows.Forms.MenuItem LineByLine;
        private System.Windows.Forms.StatusBarPanel statusBarPanelPitch;
        private System.Windows.Forms.StatusBarPanel statusBarPanelNumInvalid;
        #endregion
        /// <summary>
        /// Its click handler passes the call on to the main form's MenuItemSaveSettings_Click.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItemSaveSettings;
        #region Register Keys

        /// <summary>
        /// The prefix is stored as the integer value of UnitPrefix and read back with
        /// Convert.ToInt32 in MyInitializeComponent. Each unit is built from that prefix, "m" and
        /// power 1.
        /// </summary>
        public static readonly string STR_REG_KEY_UNIT_XY = "UnitXY";
        public static readonly QuariVex.MyMath.UnitPrefix DEFAULT_UNIT_PREFIX_XY = QuariVex.MyMath.UnitPrefix.u;
        public static readonly string STR_REG_KEY_UNIT_Z = "UnitZ";
        public static readonly QuariVex.MyMath.UnitPrefix DEFAULT_UNIT_PREFIX_Z = QuariVex.MyMath.UnitPrefix.u;

        /// <summary>
        /// Stored as the int of SurfFileSaveFormat. The save handler casts the GetValue result
        /// straight to the enum, so the stored value must be an integer.
        /// </summary>
        public static readonly string STR_REG_KEY_FILE_TYPE_SAVE_DATA = "FileTypeSaveData";
        public static readonly QuariVex.SurfFile.SurfFileSaveFormat DEFAULT_FILE_TYPE_SAVE_Data = QuariVex.SurfFile.SurfFileSaveFormat.ColumnXYZCSV;
        /// <summary>
        /// Stored as the text that ImageFormat.ToString gives, and turned back into an ImageFormat
        /// by ConvertImageFormatStringToImageFormat.
        /// </summary>
        public static readonly string STR_REG_KEY_FILE_TYPE_SAVE_IMAGE = "FileTypeSaveImage";
        public static readonly string DEFAULT_FILE_TYPE_SAVE_IMAGE = "BMP";

        /// <summary>
        /// A font is kept as three values: family name, style text and size. MyInitializeComponent
        /// builds a Font from them, with MyGraphicsFont.GetFontStyleFromString reading the style
        /// text.
        /// </summary>
        public static readonly string STR_REG_KEY_FONT_SCALE_FAMILY_NAME = "FontScaleFamilyName";
        public static readonly string STR_REG_KEY_FONT_SCALE_STYLE = "FontScaleStyle";
        public static readonly string STR_REG_KEY_FONT_SCALE_SIZE = "FontScaleSize";
        public static readonly string STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO = "IsColorBarHeightAuto";
        public static readonly string STR_REG_KEY_COLOR_SCALE_TEXT = "ColorScaleText";

        /// <summary>
        /// The width and height of rectWholeDrawInitial, which is passed to TopoContour as the size
        /// of the whole drawing.
        /// </summary>
        public static readonly string STR_REG_KEY_SIZE_CONTOUR_WIDTH = "SizeContourWidth";
        public static readonly string STR_REG_KEY_SIZE_CONTOUR_HEIGHT = "SizeContourHeight";

        /// <summary>
        /// The spectrum is read as a SpectraIdentifier. Max and Min are used only when the
        /// automatic colour bar height is off.
        /// </summary>
        public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_SPECTRA = "ColorBarHeightSpectra";
        public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_MAX = "ColorBarHeightMax";
        public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_MIN = "ColorBarHeightMin";

        /// <summary>
        /// This one value sets both the plot edge width and the colour bar edge width.
        /// ScaleColorLines likewise sets both edge colours.
        /// </summary>
        public static readonly string STR_REG_KEY_LINE_WIDTH_SCALE = "LineWidthScale";
        public static readonly string STR_REG_KEY_COLOR_SCALE_LINES = "ScaleColorLines";
        public static readonly string STR_REG_KEY_COLOR_BACKGROUND = "ColorBackground";

        /// <summary>
        /// Colours under these names are stored as ARGB integers and rebuilt with Color.FromArgb.
        /// </summary>
        public static readonly string STR_REG_KEY_LINE_WIDTH_ROI = "LineWidthROI";
        public static readonly string STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT = "ColorROILineAndText";
        public static readonly string STR_REG_KEY_COLOR_ROI_TAG = "ColorROITag";

        public static readonly string STR_REG_KEY_FONT_ROI_FAMILY_NAME = "FontROIFamilyName";
        public static readonly string STR_REG_KEY_FONT_ROI_STYLE = "FontROIStyle";
        public static readonly string STR_REG_KEY_FONT_ROI_SIZE = "FontROISize";
        /// <summary>
        /// Read into IsFixedDrawSize in MyInitializeComponent.
        /// </summary>
        public static readonly string STR_REG_KEY_IS_FIXED_DRAW_SIZE = "IsFixedDrawSize";

        /// <summary>
        /// Shader values are doubles, except the specular colour (an ARGB integer) and DoUseShader
        /// (a boolean). The light vector is split into three separate component values.
        /// </summary>
        public static readonly string STR_REG_KEY_SHADER_LIGHT_POWER = "ShaderLightPower";
        public static readonly string STR_REG_KEY_SHADER_COEF_DIFFUSE = "ShaderCoefDiffuse";
        public static readonly string STR_REG_KEY_SHADER_SPECULAR_POWER = "ShaderSpecularPower";
        public static readonly string STR_REG_KEY_SHADER_COEF_SPECULAR = "ShaderCoefSpecular";
        public static readonly string STR_REG_KEY_SHADER_COLOR_SPECULAR = "ShaderColorSpecular";
        public static readonly string STR_REG_KEY_SHADER_COEF_AMBIENT = "ShaderCoefAmbient";
        public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_X = "ShaderLightVectorX";
        public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_Y = "ShaderLightVectorY";
        public static readonly string STR_REG_KEY_SHADER_LIGHT_VECTOR_Z = "ShaderLightVectorZ";
        public static readonly string STR_REG_KEY_DO_USE_SHADER = "DoUseShader";

        /// <summary>
        /// Several value names such as "Degree" and "ROI" repeat because each lives under its own
        /// subkey of strRegKey.
        /// </summary>
        public static readonly string STR_REG_KEY_REGRESSION_SURFACE = "RegressionSurface";
        public static readonly string STR_REG_KEY_REGRESSION_SURFACE_DEGREE = "Degree";
        public static readonly string STR_REG_KEY_REGRESSION_SURFACE_ROI = "ROI";

        public static readonly string STR_REG_KEY_REGRESSION_LINE_BY_LINE = "RegressionLineByLine";
        public static readonly string STR_REG_KEY_REGRESSION_LINE_BY_LINE_DEGREE = "Degree";
        public static readonly string STR_REG_KEY_REGRESSION_LINE_BY_LINE_DIRECTION = "Direction";
        public static readonly string STR_REG_KEY_REGRESSION_LINE_BY_LINE_ROI = "ROI";

        /// <summary>
        /// The Clipping subkey holds three booleans from the clipping dialog.
        /// MenuItemClippingOnClick reads them before showing the dialog and writes them back after
        /// OK.
        /// </summary>
        public static readonly string STR_REG_KEY_CLIPPING = "Clipping";
        public static readonly string STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS = "InvalidateRegionInsideOfROIs";
        public static readonly string STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS = "InvalidateRegionOutsideOfROIs";
        public static readonly string STR_REG_KEY_CLIPPING_DELETE_ROIS = "DeleteROIs";

        /// <summary>
        /// Each analysis result dialog has its own subkey for its output checkboxes (legend, file
        /// name, row/column switch). The volume values use different names from the other three
        /// dialogs.
        /// </summary>
        public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM = "BasicParametersForm";
        public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND = "OutputLegend";
        public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME = "OutputFilename";
        public static readonly string STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN = "OutputSwitchRowAndColumn";
        public static readonly string STR_REG_KEY_ANALYSIS_VOLUME = "AnalysisVolume";
        public static readonly string STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_LEGEND = "CopyLegend";
        public static readonly string STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_FILENAME = "Filename";
        public static readonly string STR_REG_KEY_ANALYSIS_VOLUME_SWITCH_ROW_AND_COLUMN = "SwitchRowAndColumn";
        public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT = "AnalysHeightForm";
        public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND = "OutputLegend";
        public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME = "OutputFilename";
        public static readonly string STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN = "OutputSwitchRowAndColumn";
        public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT = "AbbotResultForm";
        public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND = "OutputLegend";
        public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME = "OutputFilename";
        public static readonly string STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN = "OutputSwitchRowAndColumn";
        public static readonly string STR_REG_KEY_ANALYSIS_TIP_AREA = "TipAnalysisAreaForm";
        /// <summary>
        /// The tip analysis height interval is stored under this value name in the
        /// TipAnalysisAreaForm subkey.
        /// </summary>
        public static readonly string STR_REG_KEY_ANALYSIS_TIP_AREA_HEIGHT_INTERVAL = "Area Analysis";

        /// <summary>
        /// Holds the last state of the inversion checkbox in the superimposition dialog.
        /// </summary>
        public static readonly string STR_REG_KEY_SUPERIMPOSITION = "SuperImposition";
        public static readonly string STR_REG_KEY_SUPERIMPOSITION_APPLY_INVERSION = "Apply Inversion";

        /// <summary>
        /// These three values sit directly under strRegKey, not in a subkey. They are written after
        /// the interpolation dialog is confirmed.
        /// </summary>
        public static readonly string STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER = "InvalidDataPolynomialOrder";
        public static readonly string STR_REG_KEY_INVALID_DATA_POLYNOMIAL_DIRECTION = "InvalidDataPolynomialDirection";
        public static readonly string STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER = "InvalidDataPolynomialReferenceDataNumber";

        #endregion

        #region Read from Registry, Default Value
        //! Registration key put under the current-user
        string strRegKey = "TopoContourForm";

        /// <summary>
        /// Default width and height of rectWholeDrawInitial, which sets the size of the drawing.
        /// </summary>
        public readonly static int DEFAULT_SIZE_CONTOUR_WIDTH = 300;
        public readonly static int DEFAULT_SIZE_CONTOUR_HEIGHT = 300;

        /// <summary>
        /// When a value is missing from the registry, MyInitializeComponent falls back to this
        /// font's Name, SizeInPoints and Style.
        /// </summary>
        public readonly static Font DEFAULT_FONT_SCALE = new Font("Arial",16, FontStyle.Regular);

        /// <summary>
        /// With the automatic height on, the colour bar runs from the data's rounded MinZ to MaxZ
        /// instead of using stored limits.
        /// </summary>
        public readonly static bool DEFAULT_IS_COLOR_BAR_HEIGHT_AUTO = true;
        public readonly static SpectraIdentifier DEFAULT_SPECTRA_IDENTIFIER = SpectraIdentifier.Glow;

        public readonly static Color DEFAULT_COLOR_SCALE_TEXT = Color.Black;

        /// <summary>
        /// Read back through Convert.ToUInt32, since the edge width setting is unsigned.
        /// </summary>
        public readonly static int DEFAULT_LINE_WIDTH_PLOT_EDGE = 1;
        public readonly static Color DEFAULT_COLOR_PLOT_EDGE = Color.Black;

        public readonly static Color DEFAULT_COLOR_BACKGROUND = Color.White;

        public readonly static int DEFAULT_LINE_WIDTH_ROI = 1;
        public readonly static Color DEFAULT_COLOR_ROI_LINE_AND_TEXT = Color.Blue;
        public readonly static Color DEFAULT_COLOR_ROI_TAG = Color.White;

        /// <summary>
        /// When registry values are missing, the ROI font falls back to this font's Name, Size and
        /// Style.
        /// </summary>
        public readonly static Font DEFAULT_FONT_ROI = new Font("Arial Black", 9, FontStyle.Regular);

        public readonly static bool DEFAULT_IS_FIXED_DRAW_SIZE = true;
        /// <summary>
        /// Only a starting value. MyInitializeComponent replaces it with the stored or default
        /// contour width and height, which default to 300 by 300.
        /// </summary>
        public readonly static Rectangle DEFAULT_RECT_WHOLE_DRAW_INITIAL = new Rectangle(0, 0, 100, 100);
        
        /// <summary>
        /// The regression defaults are written as ints and used only when the RegressionSurface or
        /// RegressionLineByLine subkey exists but lacks the value.
        /// </summary>
        public readonly static RegressionSurfaceForm.KindOfSurface DEFAULT_REGRESSION_SURFACE_DEGREE = RegressionSurfaceForm.KindOfSurface.Plane;
        public readonly static ROIProcess DEFAULT_REGRESSION_SURFACE_ROI = ROIProcess.Fit;

        public readonly static int DEFAULT_REGRESSION_LINE_BY_LINE_DEGREE = 1;
        public readonly static ROIProcess DEFAULT_REGRESSION_LINE_BY_LINE_ROI = ROIProcess.Fit;
        public readonly static RegressionPolynomialSurfaceLineByLineDirection DEFAULT_REGRESSION_LINE_DIRECTION = RegressionPolynomialSurfaceLineByLineDirection.X;

        /// <summary>
        /// Each result dialog's output checkboxes are on by default the first time it is opened.
        /// </summary>
        public readonly static bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND = true;
        public readonly static bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME = true;
        public readonly static bool DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN = true;
        public readonly static bool DEFAULT_ANALYS_VOLUME_OUTPUT_LEGEND = true;
        public readonly static bool DEFAULT_ANALYS_VOLUME_OUTPUT_FILENAME = true;
        public readonly static bool DEFAULT_ANALYS_VOLUME_SWITCH_ROW_AND_COLUMN = true;
        public readonly static bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_LEGEND = true;
        public readonly static bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_FILENAME = true;
        public readonly static bool DEFAULT_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN = true;
        public readonly static bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_LEGEND = true;
        public readonly static bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_FILENAME = true;
        public readonly static bool DEFAULT_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN = true;
        /// <summary>
        /// Stored in base units, as the tip analysis converts its depths with ConvertFromNone.
        /// </summary>
        public readonly static double DEFAULT_ANALYSIS_TIP_AREA_ANALYSIS_HEIGHT_INTERVAL = 1.0e-9;

        public readonly static int DEFAULT_INVALID_DATA_POLYNOMIAL_ORDER = 1;
        /// <summary>
        /// Stored as an int and turned into an InterpolateDirection by
        /// InvalidDataPolynominalForm.ConvertDirectionFromInt.
        /// </summary>
        public readonly static int DEFAULT_INVALID_DATA_POLYNOMIAL_DIRECTION = 0;
        public readonly static int DEFAULT_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER = 1;

        /// <summary>
        /// When no shader values are stored, shading is on and the light vector is (0, 0, -1).
        /// </summary>
        public readonly static bool DEFAULT_DO_USE_SHADER = true;
        public readonly static double DEFAULT_SHADER_LIGHT_POWER = 0.2;
        public readonly static double DEFAULT_SHADER_COEF_DIFFUSE = 0.7;
        public readonly static double DEFAULT_SHADER_SPECULAR_POWER = 20;
        public readonly static double DEFAULT_SHADER_COEF_SPECULAR = 0.7;
        public readonly static Color DEFAULT_SHADER_COLOR_SPECULAR = Color.White;
        public readonly static double DEFAULT_SHADER_COEF_AMBIENT = 1.0;
        public readonly static double DEFAULT_SHADER_LIGHT_VECTOR_X = 0.0;
        public readonly static double DEFAULT_SHADER_LIGHT_VECTOR_Y = 0.0;
        public readonly static double DEFAULT_SHADER_LIGHT_VECTOR_Z = -1.0; 
            

        #endregion

        #region Properties

        /// <summary>
        /// Result and settings dialogs such as AbbotConditionForm and HeightThresholdProcessForm
        /// receive this key to keep their own settings under it. CopyTo passes it on to derived
        /// windows.
        /// </summary>
        public string RegKey
        {// Registration key put under the current-user
            get { return strRegKey; }
            set { strRegKey = value; }
        }

        /// <summary>
        /// Raised by ROIChangeEvent after each add or delete made through ROIAdd, ROIDelete or
        /// ROIDeleteAll. CopyTo hands the subscribers on to derived windows.
        /// </summary>
        public event System.EventHandler ROICountChanged;

        /// <summary>
        /// MyInitializeComponent replaces ContourHandle, so these fonts reflect the settings read
        /// at the last load or redraw.
        /// </summary>
        public Font FontScale { get { return this.ContourHandle.Setting.FontScale; } }

        public Font FontROI { get { return this.ContourHandle.Setting.FontROI; } }

        /// <summary>
        /// Both the volume and the new-window commands in the main form use this count to decide
        /// whether they are enabled.
        /// </summary>
        public int ROICount { get {return this.ROIs.Count;} }

        public Rectangle RectWholeDrawInitial
        {// initial size of Contour drawing, Not contour drawing size
            get { return this.rectWholeDrawInitial; }
        }

        /// <summary>
        /// In C#, null plus a string gives that string, and null plus null gives "", so this is
        /// never null.
        /// </summary>
        public string ProAna3DMainFormInformation
        {// Used by ProAna3DMainForm
            get
            {
                string ret;
                ret = null;
                ret += this.data.Comment;
                return ret;
            }
        }
        
        #endregion

        #region Definitions

        //! Data for the topography
        public QuariVex.Data3D.Data3DDouble data = new QuariVex.Data3D.Data3DDouble();

        /// <summary>
        /// The figure count used to round the automatic colour bar limits and passed to the result
        /// dialogs.
        /// </summary>
        int significantFigure = 3;

        //! Contour plotting
        public TopoContour ContourHandle = new TopoContour();


        /// <summary>
        /// Rebuilt in MyInitializeComponent from the stored spectrum and passed to TopoContour as
        /// the colour scale.
        /// </summary>
        ColorSpectra ColSpectra = new ColorSpectra();
        /// <summary>
        /// Set from the registry on every MyInitializeComponent call and copied by CopyTo.
        /// </summary>
        public bool IsColorBarHeightAuto;

        public bool IsFixedDrawSize = DEFAULT_IS_FIXED_DRAW_SIZE;
        private Rectangle rectWholeDrawInitial = DEFAULT_RECT_WHOLE_DRAW_INITIAL;

        /// <summary>
        /// Created here, so it exists before AddPanelContour configures it and before any event
        /// refers to it.
        /// </summary>
        Panel panelContour = new Panel();
        private bool IsContourShown = false;
        /// <summary>
        /// Set only in PanelContourOnMouseMove. Until the first move it holds the enum's default
        /// value.
        /// </summary>
        private QuariVex.MyGraphics.Contour.MousePointRegion MousePointingRegion;
        /// <summary>
        /// int.MaxValue marks "no data point under the pointer yet". The ROI drag code treats any
        /// coordinate still at this value as unset and refuses to build an ROI from it.
        /// </summary>
        private int MousePointingX = int.MaxValue;
        private int MousePointingY = int.MaxValue;
        /// <summary>
        /// True only between a left press on the data area and the next mouse up or double-click.
        /// While it is true, mouse move draws a rubber band.
        /// </summary>
        private bool ROISelecting = false;
        /// <summary>
        /// The drag anchor stays at int.MaxValue except between a left press on the data area and
        /// the next mouse up. The rubber band and the ROI are only made while both parts of the
        /// anchor are set.
        /// </summary>
        private int ROITempX0 = int.MaxValue;
        private int ROITempY0 = int.MaxValue;
        /// <summary>
        /// Each window owns its list. CopyTo gives a derived window a clone, and
        /// SetROIsFromComments fills the list on load.
        /// </summary>
        ROIsInt3D ROIs = new ROIsInt3D();
        /// <summary>
        /// Zero-based index of the ROI last under the pointer. Delete, "This ROI ..." and "Create
        /// New Window" all act on this value, and each bounds-checks it against ROIs.Count first.
        /// </summary>
        private int MousePointingROI = int.MaxValue;
        /// <summary>
        /// Null until OnLoad runs. Given to every ResultProcessForm01 so that dialog can send plot
        /// commands.
        /// </summary>
        private QuariVex.Gnuplot.GnuplotLinker gpl;
        #endregion      

        #region Form Events

        //! Graphic initialize
        private void OnLoad(object sender, System.EventArgs e)
        {
            // The panel's Graphics is handed to TopoContour and the unit setters in
            // MyInitializeComponent, which need a drawing surface to lay out text and scales
            // before the first paint.
            Graphics grfx = this.panelContour.CreateGraphics();
            // The form expects to be an MDI child of ProAna3DMainForm when it loads. The gnuplot
            // linker belongs to the main form and is handed on to the result dialogs opened from
            // here.
            this.gpl = ((ProAna3DMainForm)this.MdiParent).GnuplotLinker;

            // Settings are read before the ROIs are restored from the comment, and Invalidate then
            // paints the data with those ROIs.
            this.MyInitializeComponent(grfx);
            this.SetROIsFromComments();
            this.Invalidate();
        }

        private void OnShown(object sender, System.EventArgs e)
        {
            
 
        }

        private void OnClosed(object sender, System.EventArgs e)
        {
            // The info pane is cleared only when the parent is the main form.
            if (this.MdiParent is ProAna3DMainForm)
            {
                ((ProAna3DMainForm)this.MdiParent).InfoFormReset();
            }
            // gpl is the object OnLoad took from the main form's GnuplotLinker. It is still null
            // if the window closes before OnLoad ran.
            if (this.gpl != null)
            {
                if (this.gpl.IsOpened)
                {
                    this.gpl.Close();
                }
            }
        }

        //! Draw the topography in the client area of the form
        /*! \param sender
         * \param e
         */
        private void PanelContourOnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // IsContourShown becomes true only after the first paint has laid out the contour.
            // Mouse down and up are ignored before that because pointer positions come from
            // ContourHandle's layout.
            this.ContourHandle.DrawContour(e.Graphics, data, ROIs, false);
            this.IsContourShown = true;
        }

        /// <summary>
        /// Rebuilds the view from the registry and draws straight onto the panel. It is used after
        /// the settings dialog applies, for every contour window in ApplyToOtherWindows, and after
        /// a height shift so an automatic colour bar follows the new Z range.
        /// </summary>
        public void ReadFromRegistryAndDraw()
        {
            Graphics grfx = this.panelContour.CreateGraphics();
            this.MyInitializeComponent(grfx);
            // Drawing on a CreateGraphics surface shows the new settings at once, without waiting
            // for a Paint event. Later paints redraw in the same way from the rebuilt
            // ContourHandle.
            this.ContourHandle.DrawContour(grfx, data, ROIs, false);
            this.statusBarPanelMessage.Text = "Ready";
        }

        //! Get new size of the client area
        /*! \param sender
         * \param e
         */
        private void PanelContourOnResize(object sender, System.EventArgs e)
        {
            // While minimised the panel has no usable size, so the previous draw size is kept. The
            // height passed on excludes the status bar.
            if (this.ContourHandle == null || this.WindowState== System.Windows.Forms.FormWindowState.Minimized)
                return;
            // ChangeDrawSize recomputes the contour layout for the panel's new size, using the
            // current data and ROIs.
            Graphics grfx = this.panelContour.CreateGraphics();
            this.ContourHandle.ChangeDrawSize(grfx, data, ROIs,
                this.panelContour.Width, this.panelContour.Height - this.statusBar.Height);
        }

        /// <summary>
        /// A click on the form activates it among the MDI children.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
        {
            this.Activate();
        }

        private void PanelContourOnMouseMove(object sender, MouseEventArgs e)
        {
            // e.X and e.Y come from the panel, so this point is in the same coordinates
            // ContourHandle uses for its regions.
            Point mouseNowPoint = new Point(e.X, e.Y);
            Graphics grfx = this.panelContour.CreateGraphics();
            // The region is worked out only here, on mouse move. Mouse down, mouse up,
            // double-click, the Delete key and the context menu all act on the last region stored
            // here rather than recomputing it.
            this.MousePointingRegion = this.ContourHandle.GetCurrentPosition(grfx, mouseNowPoint, data, ROIs);

            // NotWhither and UpsideED only reset the message. They leave MousePointingX/Y
            // unchanged, so the last data point under the pointer is kept.
            switch (this.MousePointingRegion)
            {
                case QuariVex.MyGraphics.Contour.MousePointRegion.NotWhither:
                    this.statusBarPanelMessage.Text = "Ready";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.UpsideED:
                    this.statusBarPanelMessage.Text = "Ready";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.UpsideInvalid:
                    // An invalid point still updates the coordinates. The status bar can then
                    // report "Invalid Point", and an ROI drag may start or end over invalid data.
                    Point currentPositionInvalid = this.ContourHandle.GetCurrentPositionDataXY(mouseNowPoint, data);
                    this.MousePointingX = currentPositionInvalid.X;
                    this.MousePointingY = currentPositionInvalid.Y;
                    this.PanelContourOnMouseMoveSetStatusbarTextData();
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.UpsideValid:
                    Point currentPosition = this.ContourHandle.GetCurrentPositionDataXY(mouseNowPoint, data);
                    this.MousePointingX = currentPosition.X;
                    this.MousePointingY = currentPosition.Y;
                    this.PanelContourOnMouseMoveSetStatusbarTextData();
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.XScale:
                    this.statusBarPanelMessage.Text = "X-Scale";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.YScale:
                    this.statusBarPanelMessage.Text = "Y-Scale";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.ColorBar:
                    this.statusBarPanelMessage.Text = "Z-Scale Bar";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.ColorScale:
                    this.statusBarPanelMessage.Text = "Z-Scale Values";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.ColorTitle:
                    this.statusBarPanelMessage.Text = "Z-Scale Title";
                    break;
                case QuariVex.MyGraphics.Contour.MousePointRegion.ROI:
                    // The ROI index is zero-based and shown one-based.
                    this.MousePointingROI = this.ContourHandle.GetSelectedROINo(grfx, mouseNowPoint, data, ROIs);
                    this.statusBarPanelMessage.Text = string.Format("ROI {0} (Press Delele-Key to Delete)", (this.MousePointingROI + 1));
                    break;
            }
            // During a drag the profile area is redrawn first to wipe the previous rubber band,
            // then the rectangle from the anchor to the current point is drawn on top.
            if (this.ROISelecting)
            {
                // Passing false matches every other DrawContour and DrawProfileArea call in this
                // form.
                this.ContourHandle.DrawProfileArea(grfx, data, ROIs, false);
                if (this.ROITempX0 != int.MaxValue && this.ROITempY0 != int.MaxValue)
                {
                    // MousePointingX/Y change only while the pointer is over the data, so if it
                    // moves onto a scale or the colour bar the rectangle keeps its last data-point
                    // corner.
                    ROIInt3D roiTmp = new ROIInt3D(this.ROITempX0, this.ROITempY0, this.MousePointingX, this.MousePointingY, true);
                    this.ContourHandle.DrawROIRectangle(grfx, data, roiTmp);
                }
            }
        }

        private void PanelContourOnMouseMoveSetStatusbarTextData()
        {
            // For example, the pointer on column 12, row 7 starts the text with "Z(12,7) = ".
            string str1 = string.Format("Z({0},{1}) = ", this.MousePointingX, this.MousePointingY);
            // An invalid point shows "Z(x,y) = Invalid Point". A valid one shows the height in the
            // Z unit after the same prefix.
            if (this.data.ZValidOutput(this.MousePointingX, this.MousePointingY))
            {
                // ZOutput gives the height in base units. ConvertFromNone turns it into the Z
                // display unit, and Csfig rounds it with 3 as the figure count before the unit
                // string is added.
                double z = this.ContourHandle.UnitZ.ConvertFromNone(this.data.ZOutput(this.MousePointingX, this.MousePointingY));
                str1 += string.Format("{0} {1}", QuariVex.MyMath.CMyMath.Csfig(z, 3), this.ContourHandle.UnitZ.FullUnitString);
            }
            else
            {
                str1 += "Invalid Point";
            }
            this.statusBarPanelMessage.Text = str1;
        }

        private void PanelContourOnDoubleClick(object sender, System.EventArgs e)
        {
            this.ROISelecting = false;
            // A double-click ends any drag in progress. Assigning an empty Rectangle lifts the
            // cursor clip set in PanelContourOnMouseDown.
            System.Windows.Forms.Cursor.Clip = new Rectangle();
            // A double-click over an ROI opens that ROI's edit dialog instead of the settings
            // dialog.
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ROI)
            {
                this.ROIChangeMousePointing(this, EventArgs.Empty);
                return;
            }
            // Page 0 opens the general settings and page 1 the scale settings.
            int page = 0;//View - Setting
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ColorScale
                || this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ColorTitle
                || this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ColorBar)
            {
                page = 1;//View - Setting's "Scale Setting" page
            }
            // The page number chooses the tab that ShowSettingDialog opens first.
            this.ShowSettingDialog(page);
        }

        //! Mouse down
        /*! \param sender
         * \param e
         */
        private void PanelContourOnMouseDown(object sender, MouseEventArgs e)
        {
            // Without a layout, MousePointingRegion and the contour rectangle used for the cursor
            // clip are not yet meaningful.
            if (this.IsContourShown == false)
                return;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // A drag starts only over the data area, on valid or invalid points.
                if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.UpsideValid
                    || this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.UpsideInvalid)
                {
                    this.ROISelecting = true;
                    // The anchor takes the data coordinates stored by the last mouse move, so the
                    // press point is the grid point last shown in the status bar.
                    this.ROITempX0 = this.MousePointingX;
                    this.ROITempY0 = this.MousePointingY;
                    // The cursor is confined to the contour plus its edge while dragging, so the
                    // release point always falls on the data grid.
                    System.Windows.Forms.Cursor.Clip = new Rectangle(
                        this.PointToScreen(this.ContourHandle.RectangeOfContourWithEdge.Location),
                        this.ContourHandle.RectangeOfContourWithEdge.Size);
                }
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // With X at int.MaxValue, the completion check in PanelContourOnMouseUp rejects a
                // pending left drag. This holds until the pointer moves over data again.
                this.MousePointingX = int.MaxValue;
                // The context menu is shown for a right press in any region, the data area
                // included.
                this.PanelContourOnMouseDownShowContextMenu(e);
            }
        }

        /// <summary>
        /// Context-menu handler for "This ROI ...". It reuses the double-click path, which checks
        /// that the stored ROI index is still within range.
        /// </summary>
        private void PanelContourOnMouseDownShowContextMenuThisROI(object sender, System.EventArgs e)
        {
            this.ROIChangeMousePointing(this, e);
        }
        /// <summary>
        /// Context-menu handler for "Create New Window". It acts on MousePointingROI, the ROI
        /// recorded by the last mouse move; the item is offered only when that move ended over an
        /// ROI.
        /// </summary>
        private void PanelContourOnMouseDownShowContextMenuCreateNewWindow(object sender, System.EventArgs e)
        {
            this.CreateNewWindowForROI(this.MousePointingROI);
        }


        /// <summary>
        /// The menu is built on each right click from the region last under the pointer.
        /// </summary>
        private void PanelContourOnMouseDownShowContextMenu(System.Windows.Forms.MouseEventArgs e)
        {
            // A new menu is built on each right click, so its items match the region and the ROI
            // count at that moment.
            System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
            if (this.MousePointingRegion != QuariVex.MyGraphics.Contour.MousePointRegion.NotWhither)
            {
                // Settings and clipboard copy are offered whenever the pointer was over some part
                // of the drawing.
                cm.MenuItems.Add("View - Setting", new System.EventHandler(this.MenuItemViewSettingOnClick));
                cm.MenuItems.Add("Copy to Clipboard", new System.EventHandler(this.MenuItemViewCopyToClipboardOnClick));
            }
            cm.MenuItems.Add("-");
            // Adding an ROI through the dialog is offered in every region.
            cm.MenuItems.Add("Add ROI ...", new System.EventHandler(this.MenuItemProcessingROIAddOnClick));
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ROI)
            {
                cm.MenuItems.Add("This ROI ...", new System.EventHandler(this.PanelContourOnMouseDownShowContextMenuThisROI));
                cm.MenuItems.Add("Delete this ROI", new System.EventHandler(this.ROIDeleteMousePointing));
                cm.MenuItems.Add("Create New Window", new System.EventHandler(this.PanelContourOnMouseDownShowContextMenuCreateNewWindow));
            }
            // Deleting all ROIs appears only when there is at least one.
            if (this.ROIs.Count > 0)
            {
                cm.MenuItems.Add("Delete All ROIs", new System.EventHandler(this.MenuItemProcessingROIDeleteAllOnClick));
            }
            if (cm.MenuItems.Count > 0)
            {
                cm.Show(this, new Point(e.X, e.Y));
            }
        }

        
        //! Mouse up
        /*! \param sender
         * \param e
         */
        private void PanelContourOnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.IsContourShown == false)
                return;
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.UpsideValid
                 || this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.UpsideInvalid)
            {
                // Only a left release ends a drag with an ROI. A right release just clears the
                // drag state below.
                if (e.Button == System.Windows.Forms.MouseButtons.Left && this.ROISelecting)
                {
                    // A click with no movement ends where it started and adds nothing. An ROI
                    // needs the end to differ from the anchor in X or Y, and no coordinate may be
                    // at the int.MaxValue marker.
                    if (this.ROITempX0 != this.MousePointingX || this.ROITempY0 != this.MousePointingY)
                    {
                        if (this.ROITempX0 != int.MaxValue && this.ROITempY0 != int.MaxValue
                            && this.MousePointingX != int.MaxValue && this.MousePointingY != int.MaxValue)
                        {
                            // The last true marks the new ROI as selected, as for ROIs added from
                            // the dialog.
                            this.ROIAdd(this.ROITempX0, this.ROITempY0, this.MousePointingX, this.MousePointingY, true);
                        }
                    }
                    // Refresh runs even when no ROI was added, so the rubber band is always
                    // erased.
                    this.Refresh();
                }
            }
            // The drag state, the cursor clip and the anchor are cleared on every mouse up,
            // whatever region the pointer is in, so a drag released outside the data cannot stay
            // active.
            this.ROISelecting = false;
            System.Windows.Forms.Cursor.Clip = new Rectangle();
            this.ROITempX0 = int.MaxValue;
            this.ROITempY0 = int.MaxValue;
        }

        /// <summary>
        /// Delete acts on the ROI last hovered, as recorded by mouse move. Nothing happens unless
        /// the last region was an ROI.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs kea)
        {
            // Only the Delete key is handled here. No other key is acted on.
            if (kea.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                this.ROIDeleteMousePointing(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Visual Control

        //! Remove a ROI
        private void ROIDeleteMousePointing(object sender, System.EventArgs e)
        {
            // The bounds check covers an index left over after ROIs were deleted.
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ROI
                && 0 <= this.MousePointingROI && this.MousePointingROI < this.ROIs.Count)
            {
                // ROIDelete raises ROICountChanged, and Refresh repaints at once so the deleted
                // rectangle disappears.
                this.ROIDelete(this.MousePointingROI);
                this.Refresh();
            }
        }

        private void ROIChangeMousePointing(object sender, System.EventArgs e)
        {
            if (this.MousePointingRegion == QuariVex.MyGraphics.Contour.MousePointRegion.ROI
                && 0 <= this.MousePointingROI && this.MousePointingROI < this.ROIs.Count)
            {
                ROIInt3D roiTmp = this.ROIs[this.MousePointingROI];
                // The dialog is modal and edits corner coordinates in grid indices.
                ROISet3DForm formROI = new ROISet3DForm();
                // Both corners are limited to the grid's upper bounds so an edited ROI stays
                // inside the data.
                formROI.MaxX0 = this.data.UpperBoundX;
                formROI.MaxY0 = this.data.UpperBoundY;
                formROI.MaxX1 = this.data.UpperBoundX; ;
                formROI.MaxY1 = this.data.UpperBoundY; ;
                formROI.X0 = roiTmp.X0;
                formROI.Y0 = roiTmp.Y0;
                formROI.X1 = roiTmp.X1;
                formROI.Y1 = roiTmp.Y1;
                // The title numbers the ROI from 1.
                formROI.Tittle = string.Format("ROI - {0}", (this.MousePointingROI + 1));
                // On Cancel the ROI keeps its old corners. Editing does not change the count, so
                // ROICountChanged is not raised.
                if (formROI.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    roiTmp.Set(formROI.X0, formROI.Y0, formROI.X1, formROI.Y1, true);
                    this.Refresh();
                }
            }
        }

        //! Save DataFile
        /*!
         * \param sender
         * \param e
         */
        public void MenuItemSaveAsDataFileOnClick(object sender, System.EventArgs e)
        {
            // Opens strRegKey writable. It relies on the key created by the constructor of the
            // window that first used this key.
            Microsoft.Win32.RegistryKey base_key;
            base_key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            // The stored int is cast back to SurfFileSaveFormat. The default is the enum itself,
            // so both paths give the enum.
            SurfFileSaveFormat fileTypeData = (SurfFileSaveFormat)
                base_key.GetValue(STR_REG_KEY_FILE_TYPE_SAVE_DATA, DEFAULT_FILE_TYPE_SAVE_Data);
            base_key.Close();

            // The ROIs are written into the comment in the tag form that SetROIsFromComments
            // parses when the file is opened again. Nothing is added when there are no ROIs.
            string commentOriginal = this.data.Comment;
            if (this.ROIs.Count >= 1)
            {
                // XElement escapes characters such as '<' and '&' in the CSV text, and its string
                // form is the start tag, the content and the end tag on one line.
                System.Xml.Linq.XElement xEl = new System.Xml.Linq.XElement("ProAna3D.ROI",this.ROIs.GetROIsCSVString());
                this.data.Comment += xEl;
            }


            // The unit arguments give the size of one display unit in base units, so the file can
            // record values in the units shown.
            bool isSaved = QuariVex.SurfFile.SurfFileWindows.FileSaveAs(
                    data, ref fileTypeData,
                    this.ContourHandle.UnitXY.ConvertToNone(1), 
                    this.ContourHandle.UnitZ.ConvertToNone(1)
                    );
            // The comment is restored whether or not the save succeeded, so the ROI block never
            // stays in memory and a second save does not add it twice.
            this.data.Comment = commentOriginal;
            if (isSaved == false)
            {
                // When saving is cancelled or fails, the chosen format is not stored and the title
                // stays unchanged.
                return;
            }
            
            // The format the user picked comes back through the ref argument and is stored as an
            // int for the next save.
            Microsoft.Win32.RegistryKey base_key2;
            base_key2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            base_key2.SetValue(STR_REG_KEY_FILE_TYPE_SAVE_DATA, (int)fileTypeData);
            base_key2.Close();

            // After saving, the title becomes the full data.FileName rather than only the file
            // name set in the constructor.
            this.Text = data.FileName ;
        }

        //! Save as Image file
        /*!
         * \param sender
         * \param e
         */
        private void MenuItemFileSaveAsImageFileOnClick(object sender, System.EventArgs e)
        {
            // The image is rendered off-screen at the configured drawing size, independent of the
            // window size.
            Bitmap bmpResult = new Bitmap(this.ContourHandle.Setting.RectWholeDraw.Width,
                this.ContourHandle.Setting.RectWholeDraw.Height);
            // The Graphics draws into the bitmap only. The panel on screen is left as it is.
            Graphics grfx = Graphics.FromImage(bmpResult);
            this.ContourHandle.DrawContour(grfx, data,ROIs, false);

            Microsoft.Win32.RegistryKey base_key;
            base_key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            string fileTypeImage = System.Convert.ToString(
                base_key.GetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE, DEFAULT_FILE_TYPE_SAVE_IMAGE));
            base_key.Close();

            // The stored text picks the initial format of the save dialog.
            System.Drawing.Imaging.ImageFormat imageFormat =
                QuariVex.MyToolbox.MyFileTools.ConvertImageFormatStringToImageFormat(fileTypeImage);
            // The suggested name is the data file's name without its folder or extension.
            string initFilename = System.IO.Path.GetFileNameWithoutExtension(this.data.FileName);

            // SaveImageFile takes the name and the format by ref, so after the call imageFormat
            // holds the format chosen in its dialog.
            if (QuariVex.MyToolbox.MyFileTools.SaveImageFile(bmpResult, ref initFilename, ref imageFormat) == false)
            {
                MessageBox.Show("Failed to Save the Image", "Error",
                   MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            Microsoft.Win32.RegistryKey base_key2;
            base_key2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            // The format is stored through ImageFormat.ToString, the form
            // ConvertImageFormatStringToImageFormat reads back on the next save. The default is
            // "BMP".
            base_key2.SetValue(STR_REG_KEY_FILE_TYPE_SAVE_IMAGE, imageFormat.ToString());
            base_key2.Close();
        }

        private void MenuItemViewSettingOnClick(object sender, System.EventArgs e)
        {
            this.ShowSettingDialog(0);
        }

        //! Copy the image to the clipborad 
        /*!
         * \param sender
         * \param e
         */
        private void MenuItemViewCopyToClipboardOnClick(object sender, System.EventArgs e)
        {
            // The clipboard image is drawn in the same way as the image file, at the configured
            // drawing size.
            Bitmap bmpResult = new Bitmap(this.ContourHandle.Setting.RectWholeDraw.Width,
                this.ContourHandle.Setting.RectWholeDraw.Height);
            Graphics grfx = Graphics.FromImage(bmpResult);
            this.ContourHandle.DrawContour(grfx, data, ROIs, false);

            // Passing true leaves the bitmap on the clipboard after the program exits.
            System.Windows.Forms.Clipboard.SetDataObject(bmpResult, true);
        }

        /// <summary>
        /// Wired to the settings dialog's Apply event in ShowSettingDialog.
        /// </summary>
        private void ViewSettingFormContourOnApply(object sender, System.EventArgs e)
        {
            this.ReadFromRegistryAndDraw();
        }

        //! Draw 3D
        /*!
         * \param sender
         * \param e
         */
        public void MenuItemViewDraw3DOnClick(object sender, System.EventArgs e)
        {
            // The 3D window gets this window's data and a registry key from the main form, so its
            // view settings are kept apart from the contour settings.
            Topo3DForm form = new Topo3DForm( this.data, this.CreateRegKeyForView3D());
            // The 3D window joins the same MDI parent and appears next to this one in the Window
            // list.
            form.MdiParent = this.MdiParent;
            form.Show();
        }

        private string CreateRegKeyForView3D()
        {
            string regKey = "Topo3DForm";
            // A parent other than the main form falls back to the key "Topo3DForm".
            if (this.MdiParent is ProAna3DMainForm)
            {
                regKey = ((ProAna3DMainForm)this.MdiParent).RegKeyForTopo3D;
            }
            return regKey;
        }

        public void MenuItemAnalysisBasicParamOnClick(object sender, System.EventArgs e)
        {
            // Every parameter is computed on the whole data set, since no ROIs are passed. Each
            // areal value takes the result of the Data3DDouble method shown.
            BasicParamResultForm3D dlg = new BasicParamResultForm3D(this.ContourHandle.UnitZ);
            // The window title goes into the dialog as the label for its output.
            dlg.Title = this.Text;
            dlg.MdiParent = this.MdiParent;
            // The saved checkbox states are loaded before Show so the dialog opens with them.
            this.MenuItemAnalysisBasicParamOnClickReadResigtry(dlg);
            dlg.Sa = this.data.Ra(true);
            dlg.Sz = this.data.Rz();
            dlg.Sq = this.data.ZSD();
            dlg.SDq = this.data.RDq(true);
            dlg.SSk = this.data.Rsk(true);
            dlg.SKu = this.data.Rku(true);
            dlg.Sdr = this.data.Rdr();
            // The checkbox states are saved only when the user copies to the clipboard, not when
            // the dialog closes.
            dlg.CopyToClipboardClick += new System.EventHandler(BasicParamResultForm3DCopyToClipboardOnClick);
            dlg.Show();
        }

        /// <summary>
        /// The path is strRegKey plus a backslash and the subkey name. For example, the default key
        /// gives "TopoContourForm\BasicParametersForm".
        /// </summary>
        string MenuItemAnalysisBasicParamOnClickMakeBaseResigtryKey()
        {
            return this.strRegKey + @"\" + STR_REG_KEY_ANALYSIS_BASIC_PARAM;
        }

        /// <summary>
        /// When the subkey is missing it is created and the dialog keeps its own initial states.
        /// Later reads then find the key.
        /// </summary>
        void MenuItemAnalysisBasicParamOnClickReadResigtry(BasicParamResultForm3D form)
        {
            // The same subkey path is built here and in the clipboard handler, so reading and
            // writing use one place.
            string regKeyBasicParam = this.MenuItemAnalysisBasicParamOnClickMakeBaseResigtryKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyBasicParam, true);
            if (reg != null)
            {
                // The states are stored as "True"/"False" strings, which Convert.ToBoolean reads
                // back. RegistryKey.SetValue also stores a plain bool as that string.
                form.OutputLegendChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND, DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND));
                form.OutputFilenameChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME, DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME));
                form.OutputSwitchRowAndColumn = System.Convert.ToBoolean(
                   reg.GetValue(STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN, DEFAULT_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN));
            }
            else
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKeyBasicParam);
            }
            // The key is closed on both paths: after reading, or after the empty key was created.
            reg.Close();
        }

        /// <summary>
        /// The dialog passes itself as the sender. Any other sender is ignored, because the states
        /// are read from the form's properties.
        /// </summary>
        void BasicParamResultForm3DCopyToClipboardOnClick(object obj, System.EventArgs ea)
        {
            BasicParamResultForm3D form;
            if (obj is BasicParamResultForm3D)
            {
                form = (BasicParamResultForm3D)obj;
            }
            else
            {
                return;
            }
            string regKeyBasicParam = this.MenuItemAnalysisBasicParamOnClickMakeBaseResigtryKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyBasicParam, true);
            if (reg == null)
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKeyBasicParam);
            }
            if (reg != null)
            {
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_LEGEND, form.OutputLegendChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_FILENAME, form.OutputFilenameChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_BASIC_PARAM_OUTPUT_SWITCH_ROW_AND_COLUMN, form.OutputSwitchRowAndColumn.ToString());
                reg.Close();
            }
        }

        /// <summary>
        /// Needs at least one ROI and opens one result dialog per ROI. The ROI number goes into the
        /// title only when there are two or more.
        /// </summary>
        public void MenuItemAnalysisMeasureVolumeOnClick(object sender, System.EventArgs e)
        {
            // With no ROI there is nothing to measure, and the command returns without a message.
            if (this.ROIs.Count < 1)
            {
                return;
            }
            bool isROIShow = true;
            if (this.ROIs.Count == 1)
            {
                isROIShow = false;
            }

            // One non-modal dialog is opened for each ROI, and each keeps its own results.
            for (int i = 0; i < this.ROIs.Count; i++)
            {
                double minusArea, plusArea;
                // The reference height is 0.0, matching the "against z=0" menu text. Note that
                // plusArea comes before minusArea in the out arguments.
                this.ROIs[i].EvaluateAreaInside(this.data, 0.0, out plusArea, out minusArea); 
                
                // The unit is cloned before PowerIndex is changed to 3, so ContourHandle.UnitXY
                // keeps power 1.
                Unit unitVolume = this.ContourHandle.UnitXY.Clone();
                unitVolume.PowerIndex = 3;
                // The dialog shows volumes in unitVolume, the XY unit at power 3.
                AreaAndVolumeForm dlg = new AreaAndVolumeForm(unitVolume);
                this.MenuItemAnalysisMeasureAreaOnClickPrepareDialog(dlg, i, minusArea, plusArea, unitVolume, isROIShow);
                dlg.Show();
            }
        }

        void MenuItemAnalysisMeasureAreaOnClickPrepareDialog(
            AreaAndVolumeForm dlg, int roiNo, double minusArea, double plusArea, Unit unit, bool doAddROINo)
        {
            // For example, ROI index 1 of two from "s1.dat" gives the title "ROI-2;s1.dat". With a
            // single ROI it is just "s1.dat".
            dlg.Text = "";
            if (doAddROINo)
            {
                dlg.Text += "ROI-" + (roiNo + 1).ToString() + ";";
            }
            dlg.Text += System.IO.Path.GetFileName(this.data.FileName);
            // The "E2" format writes two decimals in exponent form. For example, 1.5 after
            // conversion shows as "1.50E+000".
            dlg.TextMinus = string.Format("{0:E2}", (unit.ConvertFromNone(minusArea)));
            dlg.TextPlus = string.Format("{0:E2}", (unit.ConvertFromNone(plusArea)));
            // MinusPlus is minus minus plus. Example: minus 3e-18 and plus 1e-18 in base units
            // give 2e-18, which "E2" formats as "2.00E-018".
            dlg.TextMinusPlus = string.Format("{0:E2}", (unit.ConvertFromNone(minusArea - plusArea)));

            dlg.MdiParent = this.MdiParent;

            dlg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Dialogs are centred in the main form and then shifted by one font height per ROI so
            // they cascade. Example: a font height of 12 moves ROI 3 (roiNo 2) 24 px right and
            // down.
            System.Drawing.Point pt = new Point(
                this.MdiParent.ClientSize.Width / 2 - dlg.ClientSize.Width / 2, 
                this.MdiParent.ClientSize.Height / 2 - dlg.ClientSize.Height / 2); 
            // The cascade step is the dialog's own font height, so it follows the font size.
            int h = dlg.Font.Height;
            dlg.Location = new System.Drawing.Point(pt.X + h * roiNo, pt.Y + h * roiNo);
                      

            // The Close button handler stores the checkbox states for the next dialog.
            dlg.BtnCloseClick += new System.EventHandler(this.AreaAndVolumeFormOnBtnCloseClick);

            // The stored options preset the new dialog. A missing subkey is created so the Close
            // handler can open it later.
            string keyMeasureVolume = this.MakeRegKeyMenuItemAnalysisMeasureAreaOnClick();
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyMeasureVolume, true);
            if (regKey != null)
            {
                dlg.IsOutputLegend = System.Convert.ToBoolean(
                    regKey.GetValue(STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_LEGEND, DEFAULT_ANALYS_VOLUME_OUTPUT_LEGEND));
                dlg.IsOutputFilename = System.Convert.ToBoolean(
                    regKey.GetValue(STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_FILENAME, DEFAULT_ANALYS_VOLUME_OUTPUT_FILENAME));
                dlg.IsSwitchRowAndColumn = System.Convert.ToBoolean(
                    regKey.GetValue(STR_REG_KEY_ANALYSIS_VOLUME_SWITCH_ROW_AND_COLUMN, DEFAULT_ANALYS_VOLUME_SWITCH_ROW_AND_COLUMN));
            }
            else
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyMeasureVolume);
            }
            regKey.Close();
        }

        /// <summary>
        /// The volume dialog's options are saved only when its Close button is used.
        /// </summary>
        private void AreaAndVolumeFormOnBtnCloseClick(object obj, System.EventArgs e)
        {
            // The cast assumes the event comes from an AreaAndVolumeForm, which is the only place
            // this handler is attached.
            AreaAndVolumeForm dlg = (AreaAndVolumeForm)obj;
            string keyMeasureVolume = this.MakeRegKeyMenuItemAnalysisMeasureAreaOnClick();
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyMeasureVolume, true);
            if (regKey == null)
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyMeasureVolume);
            }
            // SetValue stores these booleans as their "True"/"False" text, which Convert.ToBoolean
            // reads back in the prepare step.
            regKey.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_LEGEND, dlg.IsOutputLegend);
            regKey.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_VOLUME_OUTPUT_FILENAME, dlg.IsOutputFilename);
            regKey.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_VOLUME_SWITCH_ROW_AND_COLUMN, dlg.IsSwitchRowAndColumn);
            regKey.Close();
        }

        string MakeRegKeyMenuItemAnalysisMeasureAreaOnClick()
        {
            // For example, the default key gives "TopoContourForm\AnalysisVolume".
            return this.strRegKey + @"\" + STR_REG_KEY_ANALYSIS_VOLUME;
        }

        private void MenuItemAnalysisMeasureHeightOnClick(object sender, System.EventArgs e)
        {
            // The average row takes its Dimension from ROIs[0], so all ROIs must share one
            // dimension. Zero or one ROI always passes this check.
            if (this.MenuItemAnalysisMeasureHeightOnClickROICheck() == false)
            {
                // The dimension check runs before any results are computed, so nothing is shown
                // when it fails.
                MessageBox.Show("The dimesions of ROIs are not the same");
                return;
            }

            ROIAnalInfo[] roiInfos;
            // With no ROIs there is one "Whole" row over all data, and with one ROI a single row.
            // With two or more ROIs an extra last row holds their average.
            if (this.ROIs.Count <= 0)
            {
                roiInfos = new ROIAnalInfo[1];
                // The "Whole" row is built from the data alone, with no ROI.
                roiInfos[0] = new ROIAnalInfo("Whole", this.data);
            }
            else
            {
                if (this.ROIs.Count == 1)
                {
                    roiInfos = new ROIAnalInfo[1];
                }
                else
                {
                    roiInfos = new ROIAnalInfo[this.ROIs.Count + 1];
                }
                for (int i = 0; i < this.ROIs.Count; i++)
                {
                    // Rows are named from 1, so index 0 becomes "ROI - 1".
                    string roiName = string.Format("ROI - {0}", i + 1);
                    roiInfos[i] = new ROIAnalInfo(roiName, this.data, this.ROIs[i]);
                }
                if (this.ROIs.Count >= 2)
                {// Add average ROI info
                    // The average row is the plain mean of the per-ROI values, not weighted by ROI
                    // size. Example: ZMax 2 and 4 give 3.
                    roiInfos[roiInfos.Length - 1] = new ROIAnalInfo("Ave.");

                    // One buffer is reused for each averaged field and refilled before every
                    // CalcAverage call.
                    double[] aveSources = new double[this.ROIs.Count];
                    for (int i = 0; i < this.ROIs.Count; i++)
                        aveSources[i] = roiInfos[i].ZMax;
                    roiInfos[roiInfos.Length - 1].ZMax = QuariVex.MyMath.CMyMath.CalcAverage(aveSources);
                    
                    for (int i = 0; i < this.ROIs.Count; i++)
                        aveSources[i] = roiInfos[i].ZMin;
                    roiInfos[roiInfos.Length - 1].ZMin = QuariVex.MyMath.CMyMath.CalcAverage(aveSources);
                   
                    for (int i = 0; i < this.ROIs.Count; i++)
                        aveSources[i] = roiInfos[i].ZPV;
                    roiInfos[roiInfos.Length - 1].ZPV = QuariVex.MyMath.CMyMath.CalcAverage(aveSources);

                    for (int i = 0; i < this.ROIs.Count; i++)
                        aveSources[i] = roiInfos[i].ZAve;
                    roiInfos[roiInfos.Length - 1].ZAve = QuariVex.MyMath.CMyMath.CalcAverage(aveSources);

                    for (int i = 0; i < this.ROIs.Count; i++)
                        aveSources[i] = roiInfos[i].NomLengthArea;
                    roiInfos[roiInfos.Length - 1].NomLengthArea = QuariVex.MyMath.CMyMath.CalcAverage(aveSources);

                    roiInfos[roiInfos.Length - 1].Dimension = this.ROIs[0].Dimension;
                }
            }

            // The dialog gets both units to format lengths and heights, and the shared figure
            // count for rounding.
            HeightResultForm dlg = new HeightResultForm(
                roiInfos,
                this.ContourHandle.UnitXY,
                this.ContourHandle.UnitZ,
                this.significantFigure);
           
            // The saved checkbox states are loaded before the dialog is shown.
            this.MenuItemAnalysisHeightOnClickReadRegistry(dlg);

            dlg.MdiParent = this.MdiParent;
            dlg.Title = this.Text;
            dlg.CopyToClipboardClick += new System.EventHandler(this.HeightResultFormCopyToClipbardClick);
            dlg.Show();
        }

        /// <summary>
        /// Compares each ROI's Dimension with the first one and stops at the first that differs.
        /// </summary>
        bool MenuItemAnalysisMeasureHeightOnClickROICheck()
        {
            if (this.ROIs.Count <= 1)
            {
                return true;
            }
            SurfDataDimension dimFirst = ROIs[0].Dimension;
            for (int i = 1; i < ROIs.Count; i++)
            {
                if (ROIs[i].Dimension != dimFirst)
                {
                    return false;
                }
            }
            return true;
        }

        string MenuItemAnalysisHeightOnClickMakeRegKey()
        {
            return this.strRegKey + @"\" + STR_REG_KEY_ANALYSIS_HEIGHT;
        }

        /// <summary>
        /// Same pattern as the basic-parameter reader: load the states if the subkey exists,
        /// otherwise create it and leave the dialog's defaults.
        /// </summary>
        void MenuItemAnalysisHeightOnClickReadRegistry(HeightResultForm form)
        {
            string regKey = this.MenuItemAnalysisHeightOnClickMakeRegKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey, true);
            if (reg != null)
            {
                form.OutputLegendChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND, DEFAULT_ANALYSIS_HEIGHT_OUTPUT_LEGEND));
                form.OutputFilenameChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME, DEFAULT_ANALYSIS_HEIGHT_OUTPUT_FILENAME));
                form.OutputSwitchRowAndColumn = System.Convert.ToBoolean(
                   reg.GetValue(STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN, DEFAULT_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN));
            }
            else
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            }
            reg.Close();
        }

        /// <summary>
        /// States are written as "True"/"False" text when the user copies to the clipboard,
        /// creating the subkey first if it is missing.
        /// </summary>
        private void HeightResultFormCopyToClipbardClick(object obj, System.EventArgs ea)
        {
            HeightResultForm form;
            if (obj is HeightResultForm)
            {
                form = (HeightResultForm)obj;
            }
            else
            {
                return;
            }
            string key = this.MenuItemAnalysisHeightOnClickMakeRegKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true);
            if (reg == null)
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
            }
            if (reg != null)
            {
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_LEGEND, form.OutputLegendChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_FILENAME, form.OutputFilenameChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_HEIGHT_OUTPUT_SWITCH_ROW_AND_COLUMN, form.OutputSwitchRowAndColumn.ToString());
                reg.Close();
            }
        }

        //! PDF
        private void MenuItemAnalysisPDFOnClick(object sender, System.EventArgs e)
        {
            HeightDistributionSettingsForm dlg;
            QuariVex.MyMath.HeightDistribution heightDist;
            ResultProcessForm01 dlgResult;
            // Retry in the result dialog starts again with a new settings dialog. Cancel there, or
            // a failed calculation, ends the loop without a result.
            do
            {
                // The settings dialog receives this window, and its Min, Max, interval count and
                // kind configure the distribution below.
                dlg = new HeightDistributionSettingsForm(this);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The Z unit goes to the distribution for its use in the result text.
                heightDist = new QuariVex.MyMath.HeightDistribution(this.ContourHandle.UnitZ);
                heightDist.Min = dlg.Min;
                heightDist.Max = dlg.Max;
                heightDist.IntervalNumber = dlg.IntervalNumber;
                heightDist.Kind = dlg.KindOfHeightDistribution;
                // When the calculation fails, the loop ends without any message or result dialog.
                if (heightDist.Calc(this.data) == false)
                {
                    return;
                }
                // The result dialog gets the gnuplot linker from OnLoad, so it can plot through
                // it.
                dlgResult = new ResultProcessForm01(this.gpl);
                dlgResult.Text = "Height Distribution - " + this.Text;
                dlgResult.StartPosition = FormStartPosition.CenterParent;

                string str;
                str = "";
                // gnuplot's plot "-" reads the data lines that follow in the same command stream
                // until a line holding only "e", so the histogram is sent inline after the plot
                // command.
                str += "reset\n";
                str += string.Format("set xlabel \"Height, {0}\"\n", this.ContourHandle.UnitZ.FullUnitString);
                switch (heightDist.Kind)
                {
                    case QuariVex.MyMath.HeightDistributionKind.Frequency:
                        str += "set ylabel \"Frequency\"\n"; break;
                    case QuariVex.MyMath.HeightDistributionKind.RelativeFrequency:
                        str += "set ylabel \"Relative Frequency\"\n"; break;
                    case QuariVex.MyMath.HeightDistributionKind.ProbabilityDensity:
                        str += "set ylabel \"Probability Density\"\n"; break;
                    default: break;
                }
                str += "unset key\n";
                str += "set style fill pattern 6\n";
                str += "plot \"-\" with boxes\n";
                // The histogram's data lines go between the plot command and the terminating "e".
                str += heightDist.GetResultStirngForGnuplot();
                str += "e\n";
                dlgResult.MessageGnuplot = str;

                str = "";
                // The clipboard text always starts with the data's file name on its own line.
                str += System.IO.Path.GetFileName(this.data.FileName) + "\n";
                if (dlg.ClipBoardCopyDetail)
                {
                    // The detailed clipboard text adds the number of valid points the distribution
                    // was built from.
                    str += string.Format("Data number = {0:D}\n", this.data.TotalValidNumber);
                }
                str += heightDist.GetResultString(dlg.ClipBoardCopyDetail);
                dlgResult.MessageClipboard = str;
            } while (dlgResult.ShowDialog() == DialogResult.Retry);
        }

        //! Auto Correlation function
        private void MenuItemAnalysisACCOnClick(object sender, System.EventArgs e)
        {
            ResultProcessForm01 dlgResult;
            do
            {
                ACCSettingForm dlg;
                // The settings dialog gets the data so it can offer lag limits that fit the grid.
                dlg = new ACCSettingForm(this, data);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The maximum lags in X and Y from the dialog set the size of the correlation
                // result.
                SurfACC3D acc = new SurfACC3D(dlg.LagMaxX,dlg.LagMaxY);
                if (acc.Calc(this.data) == false)
                {
                    return;
                }

                dlgResult = new ResultProcessForm01(this.gpl);
                dlgResult.Text = "ACC - " + this.Text;
                dlgResult.StartPosition = FormStartPosition.CenterParent;

                string gpDataPath = "";
                // For an MDI child, Parent is the MdiClient control and its Parent is the main
                // form. That form's TempDir is used, falling back to the system temp path.
                if (this.Parent.Parent is ProAna3DMainForm)
                {
                    gpDataPath = ((ProAna3DMainForm)this.Parent.Parent).TempDir;
                }
                else
                {                         
                    gpDataPath = System.IO.Path.GetTempPath();
                }
                // splot reads the ACC grid from a file, so the data goes to a uniquely named temp
                // file rather than inline.
                string gpDataFile = QuariVex.MyToolbox.MyFileTools.GetUniqueFile(gpDataPath, "acc");
                // The ACC lags are written in the XY display unit, matching the axis labels below.
                string strDatafile = acc.GetResultStirngForGnuplot(this.ContourHandle.UnitXY);
                QuariVex.MyToolbox.MyFileTools.FileMakeText(gpDataFile, strDatafile);
                // Backslashes are doubled because gnuplot treats a backslash inside a
                // double-quoted string as an escape. Example: C:\Temp\acc1 becomes C:\\Temp\\acc1.
                string gpDataFile1 = gpDataFile.Replace("\\", "\\\\");
                string cmds;
                cmds = "";
                cmds += string.Format("DATA = \"{0}\"\n", gpDataFile1);
                // The enhanced text mode turns "{/Symbol t}_x" into a subscripted tau. The doubled
                // braces in the format strings produce single braces.
                cmds += "set terminal wxt enhanced\n";
                cmds += "clear\n";
                cmds += "reset\n";
                cmds += string.Format("set xlabel \"{{/Symbol t}}_x, {0}\"\n",this.ContourHandle.UnitXY.FullUnitString);
                cmds += string.Format("set ylabel \"{{/Symbol t}}_y, {0}\"\n",this.ContourHandle.UnitXY.FullUnitString);
                cmds += "set zlabel \"Auto-correlation coefficient\"\n";
                cmds += "set zlabel rotate by 90\n";
                cmds += "set hidden3d\n";
                cmds += "set view 70,30\n";
                cmds += "unset key\n";
                cmds += "set pm3d at b\n";
                cmds += "splot DATA with lines\n";
                dlgResult.MessageGnuplot = cmds;
                // The suggested save name is built from the window title with "-ACC" added and the
                // extension changed to gp.
                dlgResult.Filename = QuariVex.MyToolbox.MyFileTools.ChangeExtensions(
                        QuariVex.MyToolbox.MyFileTools.AddFilename(this.Text, "-ACC"),
                    "gp");
                dlgResult.SaveDialogFilter = "Gnuplot Command Files | *.gp";
                // The clipboard gets the numeric ACC table, also in the XY unit.
                dlgResult.MessageClipboard = acc.GetResultString(this.ContourHandle.UnitXY);
            } while (dlgResult.ShowDialog() == DialogResult.Retry);
        }

        //! Abbott-Firestone curve
        private void MenuItemAnalysisAbbottOnClick(object sender, System.EventArgs e)
        {
            // The condition dialog keeps its own settings under this window's registry key.
            AbbotConditionForm dlg = new AbbotConditionForm(this.RegKey);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The curve is built from the whole data set with the dialog's division count and the
            // two thresholds.
            QuariVex.MyMath.AbbotFirestoneCurve abbot = new QuariVex.MyMath.AbbotFirestoneCurve(
                this.data,
                dlg.DivNumEquivaletLine,dlg.thresholdPeakCore,dlg.thresholdCoreValley);
            // The result form also receives the registry key and the plot division count from the
            // condition dialog.
            AbbotResultForm resultform = new AbbotResultForm(
                this.ContourHandle.UnitZ, abbot, significantFigure, this.RegKey, dlg.DivNumPlot, true);
            resultform.Title = this.Text;

            resultform.MdiParent = this.MdiParent;
            // The output checkbox states are loaded after the MDI parent is set and before the
            // form is shown.
            this.MenuItemAnalysisAbbottOnClickReadResigtry(resultform);

            resultform.CopyToClipboardClick += new System.EventHandler(this.AbbottResultFormCopyToClipboardOnClick);
            resultform.Show();
        }

        string MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey()
        {
            return this.strRegKey + @"\" + STR_REG_KEY_ANALYSIS_ABBOTT;
        }

        void MenuItemAnalysisAbbottOnClickReadResigtry(AbbotResultForm form)
        {
            string regKey = this.MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey, true);
            if (reg != null)
            {
                form.OutputLegendChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND, DEFAULT_ANALYSIS_ABBOTT_OUTPUT_LEGEND));
                form.OutputFilenameChecked = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME, DEFAULT_ANALYSIS_ABBOTT_OUTPUT_FILENAME));
                form.OutputSwitchRowAndColumn = System.Convert.ToBoolean(
                   reg.GetValue(STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN, DEFAULT_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN));
            }
            else
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);              
            }
            reg.Close();
        }

        /// <summary>
        /// Stores the three output checkbox states when the Abbott result is copied, creating the
        /// subkey if needed.
        /// </summary>
        private void AbbottResultFormCopyToClipboardOnClick(object obj, System.EventArgs ea)
        {
            AbbotResultForm form;
            if (obj is AbbotResultForm)
            {
                form = (AbbotResultForm)obj;
            }
            else
            {
                return;
            }
            string regKey = this.MenuItemAnalysisAbbottOnClickMakeBaseResigtryKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey, true);
            if (reg == null)
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            }
            if (reg != null)
            {
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_LEGEND, form.OutputLegendChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_FILENAME, form.OutputFilenameChecked.ToString());
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_ABBOTT_OUTPUT_SWITCH_ROW_AND_COLUMN, form.OutputSwitchRowAndColumn.ToString());
                reg.Close();
            }
        }
       
        //! Asperity/Pit Analysis Discrete Area Analysis)
        private void MenuItemAnalysisDiscreteAreaAnalysisOnClick(object sender, System.EventArgs e)
        {
            AsperityPitAnalysisConditionForm dlg;
            QuariVex.MyMath.AsperityPitEvaluator evalu;
            string message;
            DialogResult result;
            do
            {
                // A new condition dialog is made on every pass, so each retry starts from the
                // settings it stores under RegKey.
                dlg = new AsperityPitAnalysisConditionForm(this.RegKey);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                evalu = new QuariVex.MyMath.AsperityPitEvaluator(this.data);
                // Any index other than 0, 1 or 2 leaves the evaluator's own default sign.
                switch (dlg.RadiusSignNo)
                {
                    case 0:
                        evalu.RadiusSigns = QuariVex.MyMath.AsperityPitRadiusSigns.Plus | QuariVex.MyMath.AsperityPitRadiusSigns.Minus;
                        break;
                    case 1:
                        evalu.RadiusSigns = QuariVex.MyMath.AsperityPitRadiusSigns.Plus;
                        break;
                    case 2:
                        evalu.RadiusSigns = QuariVex.MyMath.AsperityPitRadiusSigns.Minus;
                        break;
                }
                // These options copy the dialog's radius-limit, edge-removal, out-of-region summit
                // and height-limit choices straight onto the evaluator.
                evalu.DoRadiusLimitApply = dlg.DoRadiusLimitProcessApply;
                evalu.RadiusLimitSigmaCoef = dlg.RadiusLimitProcessSigmaCoefValue;
                evalu.DoRemoveEdgeRegin = dlg.DoRemoveEdge;
                evalu.DoRemoveSummitOutOfRegion = dlg.DoRemoveOutOfRegionSummit;
                evalu.DoHeightLimitApply = dlg.DoHeightLimitApply;
                evalu.HeightLimitSigmaCoef = dlg.HeightLimitSigmaCoefVale;
                // On failure the evaluator returns a message, and Retry shows the condition dialog
                // again.
                if (evalu.ExecuteEvaluation(out message) == false)
                {
                    result=MessageBox.Show(
                        message, "ProAna3D",
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
                }
                else
                {
                    result = DialogResult.OK;
                }
            } while (result == DialogResult.Retry);

            // Only a successful evaluation shows results. Cancel in the retry prompt ends here.
            if (result != DialogResult.OK)
            { return; }

            // The result window is non-modal and joins the same MDI parent.
            ResultRichTextForm dlgResult = new ResultRichTextForm();
            dlgResult.MdiParent = this.MdiParent;
            dlgResult.RichTextBox1.Text = evalu.ResultTextOutput(this.ContourHandle.UnitXY, this.ContourHandle.UnitZ, this.significantFigure);
            dlgResult.Show();
        }

        //! Eight Point
        private void MenuItemAnalysisAsperityPitEightPointOnClick(object sender, System.EventArgs e)
        {
            // The summit parameters are computed from the whole data set, with no ROIs.
            QuariVex.MyMath.SummitParamFromMomentsByNeighboringPoints summmitEvaluator = new QuariVex.MyMath.SummitParamFromMomentsByNeighboringPoints(this.data);
            if (summmitEvaluator.Calc() == false)
            {
                MessageBox.Show("Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string strClipboard;
            // The clipboard text starts with the file name line, and the evaluator's result
            // follows in the XY and Z units.
            strClipboard = "" + System.IO.Path.GetFileName(this.data.FileName) + "\n";
            strClipboard += summmitEvaluator.GetResultString(this.ContourHandle.UnitXY, this.ContourHandle.UnitZ);
            System.Windows.Forms.Clipboard.SetDataObject(strClipboard, true);
            MessageBox.Show("Results are copied in the Clipboard", "Eight Point Analysis");
        }

        private void MenuItemAnalysisAsperityPitNayaksTheoryDifferentialOnClick(object sender, System.EventArgs e)
        {
            // Same flow as the eight-point analysis, but using the differential evaluator.
            QuariVex.MyMath.SummitParamFromMomentsByDifferential summmitEvaluator = new QuariVex.MyMath.SummitParamFromMomentsByDifferential(this.data);
            if (summmitEvaluator.Calc() == false)
            {
                MessageBox.Show("Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string strClipboard;
            strClipboard = "" + System.IO.Path.GetFileName(this.data.FileName) + "\n";
            strClipboard += summmitEvaluator.GetResultString(this.ContourHandle.UnitXY, this.ContourHandle.UnitZ);
            System.Windows.Forms.Clipboard.SetDataObject(strClipboard, true);
            MessageBox.Show("Results are copied in the Clipboard", "Nayak's Teory (Differential)");
        }

        //! Asperity Pit - Height Threshold
        private void MenuItemAnalysisAsperityPitHeightThresholdOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets the Z unit so the threshold height can be entered in display units.
            // It keeps its settings under RegKey.
            HeightThresholdSettingForm dlg = new HeightThresholdSettingForm(this.RegKey, this.ContourHandle.UnitZ);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            QuariVex.MyMath.AsperityPitEvaluatorEx evalu = new QuariVex.MyMath.AsperityPitEvaluatorEx(this.data);
            // Only one kind of threshold is set: a height, or a bearing area ratio.
            if (dlg.ThresholdSpecifiedByHeight)
            {
                evalu.ThresholdHeight = dlg.ThresholdHeight;
            }
            else
            {
                evalu.BearingAreaRatio = dlg.ThresholdBearingAreaRatio;
            }
            // Asperities keep the region above the threshold and pits the region below it.
            if (dlg.AssessmentFeatureAsperity == true)
            {
                evalu.BinarizationCondition = QuariVex.MyMath.AsperityPitEvaluatorExBinarizationCondition.ThresholdHigher;
            }
            else
            {
                evalu.BinarizationCondition = QuariVex.MyMath.AsperityPitEvaluatorExBinarizationCondition.ThresholdLower;
            }
            QuariVex.MyMath.AsperityPitEvaluatorExPruningCondition condition;
            condition = new QuariVex.MyMath.AsperityPitEvaluatorExPruningCondition();
            condition.Edge = dlg.PruningConditionEdge;
            condition.NotElliptic = dlg.PruningConditionNotElliptic;
            // Asperities prune negative radii and pits positive ones. With the radius option off,
            // both flags keep the new condition's defaults.
            if (dlg.AssessmentFeatureAsperity == true)
            {
                if (dlg.PruningConditionRadius == true)
                {
                    condition.NegativeRadius = true;
                    condition.PositiveRadius = false;
                }
            }
            else
            {
                if (dlg.PruningConditionRadius == true)
                {
                    condition.NegativeRadius = false;
                    condition.PositiveRadius = true;
                }
            }

            condition.CenterOutOfRegion = dlg.PruningConditionCenterOutOfRegion;
            evalu.PruningCondition = condition;
            
            if (evalu.Evaluate() == false)
            {
                MessageBox.Show("Error", "Asperity/Pit - Height Threshold", MessageBoxButtons.OK);
                return;
            }
            // The parameterless constructor skips the registry check and relies on CopyTo for the
            // data, settings, key and parent.
            TopoContourForm formThresholdProcessed = new TopoContourForm();
            this.CopyTo(formThresholdProcessed);
            formThresholdProcessed.MdiParent = this.MdiParent;
            formThresholdProcessed.StartPosition = FormStartPosition.Manual;
            formThresholdProcessed.Left = this.Right;
            formThresholdProcessed.Top = this.Top;
            // Example: "s1.dat" gives "s1- Height Threshold Processed.dat", in the source file's
            // folder.
            formThresholdProcessed.Text =
                System.IO.Path.GetFileNameWithoutExtension(this.data.FileName)
                    + "- Height Threshold Processed"
                    + System.IO.Path.GetExtension(this.data.FileName);
            // The processed data replaces the copied data. The ROIs copied from this window stay
            // on the new window.
            evalu.DataThresholdProcessed.CopyTo(formThresholdProcessed.data);
            formThresholdProcessed.data.FileName =
                System.IO.Path.GetDirectoryName(this.data.FileName)
                    + @"\"
                    + formThresholdProcessed.Text;
                
            formThresholdProcessed.Show();

            // The result form is placed to the right of the processed window.
            HeightThresholdResultForm formResult = new HeightThresholdResultForm(evalu, this.ContourHandle.UnitXY, this.ContourHandle.UnitZ);
            formResult.MdiParent = this.MdiParent;
            formResult.Top = formThresholdProcessed.Top;
            formResult.Left = formThresholdProcessed.Right;
            formResult.Show();
        }

        //! Area Analysis
        private void MenuItemAnalysisTipAnalysisOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets the Z unit so the interval can be shown in display units.
            TipAnalysisAreaForm dlg = new TipAnalysisAreaForm(this.ContourHandle.UnitZ);
            string regKey = this.MenuItemAnalysisTipAnalysisOnClickMakeBaseResigtryKey();
            Microsoft.Win32.RegistryKey reg;
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey, true);
            if (reg != null)
            {
                dlg.HeightInterval = System.Convert.ToDouble(reg.GetValue(STR_REG_KEY_ANALYSIS_TIP_AREA_HEIGHT_INTERVAL, DEFAULT_ANALYSIS_TIP_AREA_ANALYSIS_HEIGHT_INTERVAL));
            }
            else
            {
                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            }
            reg.Close();
            // The interval is saved only when the dialog is confirmed.
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The subkey exists here, because it was created above if it was missing.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey, true);
            if (reg != null)
            {
                reg.SetValue(TopoContourForm.STR_REG_KEY_ANALYSIS_TIP_AREA_HEIGHT_INTERVAL, dlg.HeightInterval);
                reg.Close();
            }

            // The analysis runs on the whole data set.
            QuariVex.MyMath.TipAnalyzer tipAnalyzer = new QuariVex.MyMath.TipAnalyzer(this.data);
            // The array goes in by ref so the analyzer can return one of another length. The loop
            // uses the length after the call.
            QuariVex.MyMath.AreaContactDepth[] areaConDeps = new QuariVex.MyMath.AreaContactDepth[1];
            tipAnalyzer.HeightAreaAnalysis(ref areaConDeps, dlg.HeightInterval);

            string info = "";
            info += System.IO.Path.GetFileName(this.data.FileName) + "\n";
            // Area is in the XY prefix at power 2.
            Unit unitArea = new Unit(this.ContourHandle.UnitXY.Prefix, "m", 2);
            info += "Contact Depth["+this.ContourHandle.UnitZ.FullUnitString
                + "]\tProjectedArea["+unitArea.FullUnitString+"]\n";
            // Each row pairs a contact depth in the Z unit with a projected area in the XY unit
            // squared.
            for (int i = 0; i < areaConDeps.Length; i++)
            {
                // Example: 1.2345e-7 formats as "1.23E-07".
                info += string.Format("{0:0.00E00}\t{1:0.00E00}\n",
                    this.ContourHandle.UnitZ.ConvertFromNone(areaConDeps[i].contactDepth),
                    unitArea.ConvertFromNone(areaConDeps[i].area));
            }
            // The result goes only to the clipboard, followed by a confirmation message.
            System.Windows.Forms.Clipboard.SetDataObject(info, true);
            System.Windows.Forms.MessageBox.Show("Result was copied to the clipboard", "Proana3D",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        string MenuItemAnalysisTipAnalysisOnClickMakeBaseResigtryKey()
        {
            return this.strRegKey + @"\" + STR_REG_KEY_ANALYSIS_TIP_AREA;
        }

        //! Slope
        private void MenuItemAnalysisSlopeOnClick(object sender, System.EventArgs e)
        {
            // Needs ProAna3DMainForm as the MDI parent for the slope window's registry key.
            QuariVex.MyMath.Slope3D slope3d = new QuariVex.MyMath.Slope3D(this.data);
            // Calc fills SlopeData, which becomes the data of a new slope contour window.
            slope3d.Calc();
            // The slope window takes its registry key from the main form, apart from this window's
            // key.
            SlopeContourForm form = new SlopeContourForm(slope3d.SlopeData,
                ((ProAna3DMainForm)this.MdiParent).RegKeyForSlopeContour);
            form.MdiParent = this.MdiParent;
            form.Show();

        }

        #endregion

        #region Processing

        /// <summary>
        /// Invalid-data interpolation is offered only when invalid points exist, and Gaussian
        /// filtering only when none exist, the same rule as the main form's Filter and
        /// InvalidDataConnection properties. Height thresholding needs at least one valid point.
        /// Superimposition needs another window with the same grid and pitch.
        /// </summary>
        private void MenuItemProcessingOnPopup(object sender, System.EventArgs e)
        {
            // TotalInvalidNumber decides which of the two menu entries is offered.
            if (this.data.TotalInvalidNumber == 0)
            {
                this.menuItemProcessingInvalidData.Enabled = false;
                this.menuItemProcessingFiltering.Enabled = true;
            }
            else
            {
                this.menuItemProcessingInvalidData.Enabled = true;
                this.menuItemProcessingFiltering.Enabled = false;
            }
            if (this.data.TotalValidNumber == 0)
            {
                this.menuItemProcessingHeightThresold.Enabled = false;
            }
            else
            {
                this.menuItemProcessingHeightThresold.Enabled = true;
            }
            System.Collections.Generic.List<TopoContourForm> formsSuperImposable = new List<TopoContourForm>();
            // A temporary list is filled only to count candidates. The same search runs again when
            // the command is chosen.
            if (this.GetSupdeimposableForms(formsSuperImposable) <= 0)
            {
                this.menuItemSuperimposition.Enabled = false;
            }
            else
            {
                this.menuItemSuperimposition.Enabled = true;
            }
            // The item that raised Popup can be the merged copy in the parent's menu, so the
            // Enabled flags set on this form's items are passed to it through CopyMenuEnabled.
            QuariVex.MyToolbox.MyDotNetFrameworkTools.CopyMenuEnabled(this.menuItemProcessing, (MenuItem)sender);
        }

        /// <summary>
        /// Delete, New Window and Clipping all need at least one ROI.
        /// </summary>
        private void MenuItemProcessingROIOnPopup(object sender, System.EventArgs e)
        {
            if (this.ROIs.Count > 0)
            {
                this.menuItemProcessingROIDeleteNewest.Enabled = true;
                this.menuItemProcessingROIDeleteAll.Enabled = true;
                this.menuItemProcessingROICreateNewWindow.Enabled = true;
                this.menuItemClipping.Enabled = true;
            }
            else
            {
                this.menuItemProcessingROIDeleteNewest.Enabled = false;
                this.menuItemProcessingROIDeleteAll.Enabled = false;
                this.menuItemProcessingROICreateNewWindow.Enabled = false;
                this.menuItemClipping.Enabled = false;
            }
            // Same hand-over as the Processing popup, for the merged ROI submenu.
            QuariVex.MyToolbox.MyDotNetFrameworkTools.CopyMenuEnabled(this.menuItemProcessingROI, (MenuItem)sender);
        }

        /// <summary>
        /// The dialog is preset to the whole grid, and both corners are limited to UpperBoundX/Y.
        /// </summary>
        private void MenuItemProcessingROIAddOnClick(object sender, EventArgs e)
        {
            ROISet3DForm formROI = new ROISet3DForm();
            formROI.MaxX0 = this.data.UpperBoundX;
            formROI.MaxY0 = this.data.UpperBoundY;
            formROI.MaxX1 = this.data.UpperBoundX; ;
            formROI.MaxY1 = this.data.UpperBoundY; ;
            // With the whole grid preset, pressing OK at once adds an ROI covering all data.
            formROI.X0 = 0;
            formROI.Y0 = 0;
            formROI.X1 = this.data.UpperBoundX ;
            formROI.Y1 = this.data.UpperBoundY;
            formROI.Tittle = string.Format("ROI - Add");
            if (formROI.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // ROIAdd raises ROICountChanged, and Refresh shows the new rectangle at once.
                this.ROIAdd(formROI.X0, formROI.Y0, formROI.X1, formROI.Y1, true);
                this.Refresh();
            }
        }

        private void MenuItemProcessingROIDeleteNewestOnClick(object sender, EventArgs e)
        {
            if (0 < this.ROIs.Count)
            {
                // The newest ROI is the last index.
                this.ROIDelete(this.ROIs.Count - 1);
                this.Refresh();
            }
        }

        private void MenuItemProcessingROIDeleteAllOnClick(object sender, EventArgs e)
        {
            if (this.ROIs.Count < 1)
            {
                return;
            }
            // ROIDeleteAll clears the list and raises ROICountChanged once.
            this.ROIDeleteAll();
            this.Refresh();
        }

        //! Create a new TopoContourForm from ROI
        public void MenuItemProcessingROICreateNewWindowOnClick(object sender, EventArgs e)
        {
            // Single-point ROIs, where both corners coincide, are skipped. Line ROIs open a
            // profile window through CreateNewWindowForROI.
            if (this.ROIs.Count < 1)
            {
                return;
            }
            // A new window is opened for each ROI in order, numbered from 1 in the titles.
            for (int i = 0; i < this.ROIs.Count; i++)
            {
                if (this.ROIs[i].X0 != this.ROIs[i].X1 || this.ROIs[i].Y0 != this.ROIs[i].Y1)
                {
                    this.CreateNewWindowForROI(i);
                }
            }
        }

        //! Clipping
		private void MenuItemClippingOnClick(object sender, System.EventArgs e)
		{
            // The clipping dialog is modal. Its three options are read from and stored under the
            // Clipping subkey.
            ClippingForm cf = new ClippingForm();
            string regKeyClipping = this.strRegKey + @"\" + STR_REG_KEY_CLIPPING;
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyClipping, true);
            if (regKey != null)
            {//Read
                // Defaults when no value is stored: the inside option on, the outside option off,
                // ROIs kept.
                cf.ClippingRegionInsideOfROIs = System.Convert.ToBoolean(
                        regKey.GetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS,true));
                cf.ClippingRegionOutsideOfROIs = System.Convert.ToBoolean(
                        regKey.GetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS,false));
                cf.DeleteROIs = System.Convert.ToBoolean(
                        regKey.GetValue(STR_REG_KEY_CLIPPING_DELETE_ROIS, false));
            }
            else
            {
               regKey=Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKeyClipping);
            }
            regKey.Close();
            
			// On Cancel nothing is stored and no window is created.
			if(cf.ShowDialog() != DialogResult.OK)
			{return;}
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyClipping, true);
            // The booleans are stored as "True"/"False" text, which Convert.ToBoolean reads back
            // next time.
            regKey.SetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_INSIDE_OF_ROIS, cf.ClippingRegionInsideOfROIs);
            regKey.SetValue(STR_REG_KEY_CLIPPING_INVALIDATE_REGION_OUTSIDE_OF_ROIS, cf.ClippingRegionOutsideOfROIs);
            regKey.SetValue(STR_REG_KEY_CLIPPING_DELETE_ROIS, cf.DeleteROIs);
            regKey.Close();
            // The parameterless constructor leaves the data empty until CopyTo fills it from this
            // window.
            TopoContourForm formCleaned = new TopoContourForm();
            // The data is copied before clipping. Clipping.Apply then writes into the copy from
            // this.data, using this window's ROIs even when the copy's ROIs were deleted.
            this.CopyTo(formCleaned);
            if (cf.DeleteROIs == true)
            {
                formCleaned.ROIDeleteAll();
            }
            // Fit (inside) is used when the inside option is set and Mask (outside) otherwise.
            if (cf.ClippingRegionInsideOfROIs == true)
            {
                QuariVex.MyMath.Clipping.Apply(this.data, formCleaned.data, this.ROIs, ROIProcess.Fit);
            }
            else
            {
                QuariVex.MyMath.Clipping.Apply(this.data, formCleaned.data, this.ROIs, ROIProcess.Mask);
            }
            if (this.MdiParent is ProAna3DMainForm)
            {
                ProAna3DMainForm parentForm = (ProAna3DMainForm)this.MdiParent;
                // The main form's automatic trend removal is applied to the clipped result before
                // it is shown.
                if (parentForm.DoApplyTrendRemovalAutomatically == true)
                {
                    formCleaned.data.RemovePlane();
                }
            }
            string str;
            str = System.IO.Path.GetFileNameWithoutExtension(formCleaned.Text) + "-Clipping" +
                        System.IO.Path.GetExtension(formCleaned.Text);
            // The name comes from the copied title. Example: "s1.dat" gives "s1-Clipping.dat".
            formCleaned.data.FileName = formCleaned.Text = str;
			// The clipped window joins the MDI parent that CopyTo set.
			formCleaned.Show();
		}

        //! For Regression menu:regression surface
        public void MenuItemProcessingRegressionSurfaceOnClick(object sender, System.EventArgs e)
        {
            // The using block disposes the dialog when the method ends, including the early
            // returns.
            using (RegressionSurfaceForm dlg = new RegressionSurfaceForm())
            {
                // load settings from registry
                string strRegKeyRegressionSurface = this.strRegKey + @"\" + STR_REG_KEY_REGRESSION_SURFACE;
                Microsoft.Win32.RegistryKey rkey_surfreg;
                rkey_surfreg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKeyRegressionSurface, true);
                if (rkey_surfreg != null)
                {
                    // The enums are stored as ints, and the boxed int from GetValue is unboxed to
                    // the enum type.
                    dlg.FittingSurface = 
                        (RegressionSurfaceForm.KindOfSurface)rkey_surfreg.GetValue(
                        STR_REG_KEY_REGRESSION_SURFACE_DEGREE, (int)DEFAULT_REGRESSION_SURFACE_DEGREE);
                    dlg.ROIProcessing = 
                        (ROIProcess)rkey_surfreg.GetValue(STR_REG_KEY_REGRESSION_SURFACE_ROI, (int)DEFAULT_REGRESSION_SURFACE_ROI);
                }
                else
                {
                    rkey_surfreg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKeyRegressionSurface);
                }
                rkey_surfreg.Close();

                // IsROIFitOnly is set when ROIs exist but their valid points are too few for a
                // fit.
                dlg.IsROIGroupValid = (this.ROIs.Count >= 1);
                dlg.IsROIFitOnly = !(this.IsMaskValid());
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                RegressionSurfaceForm.KindOfSurface kindOfSurface = dlg.FittingSurface;
                ROIProcess roiProcess = dlg.ROIProcessing;
                // RegressionSurface fills this empty object with the data after the fitted surface
                // is removed.
                QuariVex.Data3D.Data3DDouble dataRemoved = new QuariVex.Data3D.Data3DDouble();
                if (this.RegressionSurface(dataRemoved, kindOfSurface, roiProcess) == false)
                {
                    System.Windows.Forms.MessageBox.Show("Fitting Error", "Regression - Surface",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                    return;
                }
                // write settings into the registry
                Microsoft.Win32.RegistryKey regKey;
                // The settings are stored only after a successful fit, so a failed fit keeps the
                // previous choice.
                regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKeyRegressionSurface, true);
                regKey.SetValue(STR_REG_KEY_REGRESSION_SURFACE_DEGREE, (int)kindOfSurface);
                regKey.SetValue(STR_REG_KEY_REGRESSION_SURFACE_ROI, (int)roiProcess);
                regKey.Close();

               

                TopoContourForm formRemoved = new TopoContourForm();
                this.CopyTo(formRemoved);
                // The result object replaces the copied data, so the new window shows the residual
                // surface.
                formRemoved.data = dataRemoved;
                // The name takes the surface kind. Example: "-Surf(Plane)-Removed".
                string type = string.Format("Surf({0})",kindOfSurface.ToString());
                formRemoved.Text = formRemoved.data.AddFilenameString(
                    "-" + type + "-Removed");
                // A comment line records which surface was removed.
                formRemoved.data.AddCommentNewLine(type+ " Removed");
                formRemoved.Show();
            }
        }

        /// <summary>
        /// Only Plane and Quadratic are handled. Any other kind returns false.
        /// </summary>
        bool RegressionSurface(
            QuariVex.Data3D.Data3DDouble dataRemoved,
            RegressionSurfaceForm.KindOfSurface kindOfSurface,
            QuariVex.MyMath.ROIProcess roiProcess)
        {
            // Starts as false, so an unhandled surface kind reports a fitting error to the caller.
            bool ret;
            ret = false;
            if (kindOfSurface == RegressionSurfaceForm.KindOfSurface.Plane)
            {
                ret = QuariVex.MyMath.RegressionPlaneLSF.RemoveRegression(
                    this.data, dataRemoved, this.ROIs, roiProcess);
            }
            else if (kindOfSurface == RegressionSurfaceForm.KindOfSurface.Quadratic)
            {
                ret = QuariVex.MyMath.RegressionQuadraticLSF.RemoveRegression(
                    this.data, dataRemoved, this.ROIs, roiProcess);
            }
            return ret;
        }

        /// <summary>
        /// Counts the points that are both valid and inside the Fit mask built from the ROIs.
        /// </summary>
        private bool IsMaskValid()
        {
            // The mask has one flag per grid point and is filled by GenerateROIProcessMatrix with
            // the Fit rule.
            QuariVex.Data3D.Data3DBool mask = new QuariVex.Data3D.Data3DBool(this.data.DataNumX, this.data.DataNumY);
            this.ROIs.GenerateROIProcessMatrix(mask, QuariVex.MyMath.ROIProcess.Fit);
            long count;
            count = 0;
            // Bounds are inclusive, so every grid point from LowerBound to UpperBound is checked.
            for (int i = this.data.LowerBoundY; i <= this.data.UpperBoundY; i++)
            {
                for (int j = this.data.LowerBoundX; j <= this.data.UpperBoundX; j++)
                {
                    if (this.data.ZValidOutput(j,i) && mask[j,i])
                    {
                        count++;
                    }
                }
            }
            // The region must meet the minimum point count of both the plane fit and the quadratic
            // fit to count as usable.
            if (count < QuariVex.MyMath.PlaneLSF.MinNumPoint || count < QuariVex.MyMath.QuadraticLSF3D.MinNumPoint)
            { return false; }
            return true;
        }

        //! For Regression menu:regression line by line
        public void MenuItemProcessingRegressionLineByLineOnClick(object sender, System.EventArgs e)
        {
            // Same flow as the surface regression: load the settings, show the dialog, fit, store
            // the settings, open a result window.
            using (RegressionPolynomialLineByLineForm dlg = new RegressionPolynomialLineByLineForm())
            {
                // load settings from registry
                string strRegKeyRegressionLineByLine = this.strRegKey + @"\" + STR_REG_KEY_REGRESSION_LINE_BY_LINE;
                Microsoft.Win32.RegistryKey rkey_lineByLineReg;
                rkey_lineByLineReg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKeyRegressionLineByLine, true);
                if (rkey_lineByLineReg != null)
                {
                    // The degree is read with Convert.ToInt32, while direction and ROI handling
                    // are cast from the stored ints.
                    dlg.Degree = System.Convert.ToInt32(
                        rkey_lineByLineReg.GetValue(STR_REG_KEY_REGRESSION_LINE_BY_LINE_DEGREE, 
                            DEFAULT_REGRESSION_LINE_BY_LINE_DEGREE));
                    dlg.Direction = (QuariVex.MyMath.RegressionPolynomialSurfaceLineByLineDirection)
                        rkey_lineByLineReg.GetValue(STR_REG_KEY_REGRESSION_LINE_BY_LINE_DIRECTION, 
                            (int)DEFAULT_REGRESSION_LINE_DIRECTION);
                    dlg.ROIProcessing = 
                        (ROIProcess)rkey_lineByLineReg.GetValue(
                            STR_REG_KEY_REGRESSION_LINE_BY_LINE_ROI, 
                            (int)DEFAULT_REGRESSION_LINE_BY_LINE_ROI);
                }
                else
                {
                    rkey_lineByLineReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKeyRegressionLineByLine);
                }
                rkey_lineByLineReg.Close();

                // The same ROI availability checks as for the surface regression.
                dlg.IsROIGroupValid = (this.ROIs.Count >= 1);
                dlg.IsROIFitOnly = !(this.IsMaskValid());

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Filled by RemoveRegression with the data after each line's polynomial is
                // removed.
                QuariVex.Data3D.Data3DDouble dataRemoved = new QuariVex.Data3D.Data3DDouble();
                // The settings are written only when the fit succeeds.
                if (RegressionPolynomialSurfaceLineByLine.RemoveRegression(
                    this.data, dataRemoved,
                    dlg.Degree, this.ROIs, dlg.ROIProcessing,
                    dlg.Direction))
                {
                    // write settings into the registry
                    Microsoft.Win32.RegistryKey regKey;
                    regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKeyRegressionLineByLine, true);
                    regKey.SetValue(STR_REG_KEY_REGRESSION_LINE_BY_LINE_DEGREE, dlg.Degree);
                    regKey.SetValue(STR_REG_KEY_REGRESSION_LINE_BY_LINE_DIRECTION, (int)dlg.Direction);
                    regKey.SetValue(STR_REG_KEY_REGRESSION_LINE_BY_LINE_ROI, (int)dlg.ROIProcessing);
                    regKey.Close();

                    // The copy keeps this window's settings and ROIs, and its data is replaced by
                    // the result.
                    TopoContourForm formx = new TopoContourForm();
                    this.CopyTo(formx);
                    formx.data = dataRemoved;
                    // Example: degree 2 in direction X gives
                    // "-LBLPolynomial(deg_2,X-dir)-Removed".
                    string strFilename = string.Format("-LBLPolynomial(deg_{0},{1}-dir)-Removed",
                        dlg.Degree, dlg.Direction);
                    formx.Text = formx.data.AddFilenameString(strFilename);
                    string strCommnet = string.Format("LineByLine Polynomial (deg={0}, {1}-dir) Remove",
                        dlg.Degree, dlg.Direction);
                    formx.data.AddCommentNewLine(strCommnet);
                    formx.Show();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Fitting Error", "Regression - Line by Line", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        //! Filtering
        public void MenuItemProcessingFilteringGaussianOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets this window and its data, and supplies the cutoff wavelength, the
            // boundary mode and which components to show.
            using (FilterGaussianForm dlg = new FilterGaussianForm(this, this.data))
            {
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // Both outputs start empty and are filled by ApplyDirect.
                QuariVex.Data3D.Data3DDouble outLongComp = new QuariVex.Data3D.Data3DDouble();
                QuariVex.Data3D.Data3DDouble outShortComp = new QuariVex.Data3D.Data3DDouble();
                // One call produces both the long- and the short-wavelength components. A window
                // opens for each one the dialog asked for.
                if (QuariVex.SurfFilter.GaussianFilter.ApplyDirect(this.data, outLongComp, outShortComp, dlg.Lambda,
                    dlg.IsPeroidicBoundary) == true)
                {
                    // Long and short components open separate windows, so both may appear.
                    if (dlg.PassLong == true)
                    {
                        this.menuItemFilterGaussian_ClickShowResult(outLongComp, dlg, true);
                    }
                    if (dlg.PassShort == true)
                    {
                        this.menuItemFilterGaussian_ClickShowResult(outShortComp, dlg, false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens one filtered component in a new window. isLongComp selects the "Long" or "Short"
        /// label.
        /// </summary>
        private void menuItemFilterGaussian_ClickShowResult(
            QuariVex.Data3D.Data3DDouble FilteredData,
            FilterGaussianForm dlg,
            bool isLongComp)
        {
            // The XY unit is used only to show the wavelength in the title and the comment.
            QuariVex.MyMath.Unit unitXY = this.ContourHandle.UnitXY;
            TopoContourForm form = new TopoContourForm();
            this.CopyTo(form);
            // Filtered windows start without ROIs.
            form.ROIDeleteAll();
            if (this.MdiParent is ProAna3DMainForm)
            {
                ProAna3DMainForm parentForm = (ProAna3DMainForm)this.MdiParent;
                if (parentForm.DoApplyTrendRemovalAutomatically == true)
                {
                    FilteredData.RemovePlane();
                }
            }
            // The filter output becomes the new window's data. It is assigned as an object, not
            // copied.
            form.data = FilteredData;
            // The file name and comment are taken from the source because form.data was replaced
            // by the filter output.
            form.data.FileName = this.data.FileName;
            form.data.Comment = this.data.Comment;
            string str;
            str = (isLongComp ? "Long" : "Short");
            string str1;
            str1 = string.Format("-GF({0}", str);
            // Lambda is in base units and is shown in the XY unit. Example: a converted wavelength
            // of 80 gives "-GF(Long-80" followed by the unit string and ")".
            str1 += string.Format("-{0}{1})", unitXY.ConvertFromNone(dlg.Lambda), 
                unitXY.FullUnitString);
            // The title is the file name with the "-GF(...)" suffix added.
            form.Text = form.data.AddFilenameString(str1);
            string strComment;
            strComment = string.Format("Gaussian Filter ({0}) {1}{2}",
                str, unitXY.ConvertFromNone(dlg.Lambda), unitXY.FullUnitString);
            form.data.AddCommentNewLine(strComment);
            form.Show();
        }

        //! Invalid data - Polynomial
        public void MenuItemProcessingInvalidDataPolynomialOnClick(object sender, System.EventArgs e)
        {
            // Reads the last interpolation settings to preset the dialog.
            Microsoft.Win32.RegistryKey regKey;
            // The key is opened read-only here. Its existence comes from the constructor of the
            // window that owns strRegKey.
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey);
            int order = System.Convert.ToInt32(
                regKey.GetValue(
                    STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER, DEFAULT_INVALID_DATA_POLYNOMIAL_ORDER));
            int dataNum = System.Convert.ToInt32(
                regKey.GetValue(
                    STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER, DEFAULT_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER));
            // The stored int is converted back to a direction by the dialog's own helper, the
            // counterpart of ConvertDirectionToInt used when saving.
            QuariVex.MyMath.InterpolateDirection dir = InvalidDataPolynominalForm.ConvertDirectionFromInt(
                System.Convert.ToInt32(regKey.GetValue(
                    STR_REG_KEY_INVALID_DATA_POLYNOMIAL_DIRECTION, DEFAULT_INVALID_DATA_POLYNOMIAL_DIRECTION)));
            regKey.Close();

            // The dialog opens with the stored order, direction and reference point count.
            using (InvalidDataPolynominalForm dlg = new InvalidDataPolynominalForm(order,dir,dataNum))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The values are copied out before the using block disposes the dialog.
                order = dlg.Order;
                dataNum = dlg.ReferenceDataNumber;
                dir = dlg.Direction;
            }

            // The settings are stored once the dialog is confirmed, before the interpolation runs.
            Microsoft.Win32.RegistryKey regKey2;
            // Opens the key writable so the confirmed values can be stored.
            regKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            regKey2.SetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_ORDER, order);
            regKey2.SetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_DIRECTION, InvalidDataPolynominalForm.ConvertDirectionToInt(dir));
            regKey2.SetValue(STR_REG_KEY_INVALID_DATA_POLYNOMIAL_REFERENCE_DATA_NUMBER, dataNum);
            regKey2.Close();

            // The interpolator works on this window's data. The interpolated result is then copied
            // out into a new object.
            QuariVex.MyMath.InvalidDataInterpolation interp =
                new QuariVex.MyMath.InvalidDataInterpolation(this.data);
            if (interp.InterpolatePolynomial(order, dataNum, dir) == false)
            {
                MessageBox.Show("Interpolation Error", "ProAna3D", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            QuariVex.Data3D.Data3DDouble dataInterp = new QuariVex.Data3D.Data3DDouble();
            interp.CopyInterpolatedData(dataInterp);

            // The result window copies this window's settings and ROIs before its data is
            // replaced.
            TopoContourForm formResult = new TopoContourForm();
            this.CopyTo(formResult);
            formResult.data = dataInterp;
            // The direction is printed after "dataNum". Example: order 2, direction X and 3 points
            // give "-Interpolated(PolyOrder_2,dataNumX_3)".
            string fileSuffix = "-Interpolated"
                + string.Format("(PolyOrder_{0},dataNum{1}_{2})",order,dir.ToString(),dataNum);
            formResult.Text = formResult.data.AddFilenameString(fileSuffix);
            string comment = "Interpolate Polynomial" + string.Format("(order={0},dataNum={1}_{2})",order,dir.ToString(),dataNum);
            formResult.data.AddCommentNewLine(comment);

            formResult.Show();
        }

        //! Height threshold
        private void MenuItemProcessingHeightThresoldOnClick(object sender, System.EventArgs e)
        {
            // These locals hold the dialog's choices so they outlive the using block.
            HeightThresholdProcessFormKindOfThreshold kindOfThreshold;
            double thresholdHeight;
            double thresholdMaterialRatio;
            QuariVex.MyMath.HeightThresholdInvalidDataTreatment treat;
            bool isRegionLowerSelected;
            bool isRegionHigherSelected;

            using (HeightThresholdProcessForm dlg = new HeightThresholdProcessForm(
                this.RegKey, this.ContourHandle.UnitXY, this.ContourHandle.UnitZ))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The choices are copied out before the dialog is disposed.
                kindOfThreshold = dlg.KindOfThreshold;
                thresholdHeight = dlg.ThresholdHeight;
                thresholdMaterialRatio = dlg.ThresholdMaterialRatio;
                treat = dlg.OutOfThresoldTreatment;
                isRegionLowerSelected = dlg.AssessmentRegionLowerSelected;
                isRegionHigherSelected = dlg.AssessmentRegionHigherSelected;
            }
            // The threshold stays 0.0 if the kind matches neither case.
            double th = 0.0;
            switch (kindOfThreshold)
            {
                case HeightThresholdProcessFormKindOfThreshold.Height:
                    th = thresholdHeight;
                    break;
                case HeightThresholdProcessFormKindOfThreshold.MaterialRatio:
                    QuariVex.MyMath.AbbotFirestoneCurve curve = 
                        new QuariVex.MyMath.AbbotFirestoneCurve(this.data);
                    // The material ratio is entered in percent. Example: 25 becomes 0.25.
                    th = curve.CalcZAtCertainMaterialRatio(thresholdMaterialRatio / 100);
                    break;
            }

            // One run gives both a lower and a higher data set, split at th, with out-of-threshold
            // points handled as the dialog chose.
            QuariVex.MyMath.HeightThresholdProcess proc = 
                new QuariVex.MyMath.HeightThresholdProcess(this.data,th,treat);
            // The lower and higher results are handled independently. An empty lower result shows
            // an error but the higher one is still processed.
            if (isRegionLowerSelected)
            {
                if (proc.DataLower.TotalValidNumber <= 0)
                {
                    MessageBox.Show("Invalid data - Lower ", "Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                }
                else
                {
                    // Each selected side opens its own window, copied from this one with its data
                    // replaced.
                    TopoContourForm formLower = new TopoContourForm();
                    this.CopyTo(formLower);
                    formLower.data = proc.DataLower;
                    formLower.Text = formLower.data.AddFilenameString("-ThresholdLower");
                    formLower.data.AddCommentNewLine("Thresholding Lower");
                    formLower.Show();
                }
            }
            if (isRegionHigherSelected)
            {
                if (proc.DataHigher.TotalValidNumber <= 0)
                {
                    MessageBox.Show("Invalid data - Higher ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // When the higher side has no valid points, the method returns after its error
                    // message.
                    return;
                }
                TopoContourForm formHigher = new TopoContourForm();
                this.CopyTo(formHigher);
                formHigher.data = proc.DataHigher;
                formHigher.Text = formHigher.data.AddFilenameString("-ThresholdHigher");
                formHigher.data.AddCommentNewLine("Threshold Higher");
                formHigher.Show();
            }

        }
     
        //! Data Pitch Change
        private void MenuItemProcessingDataPitchOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets the current grid size so it can show the resulting size.
            using (DataPitchChangeForm dlg = new DataPitchChangeForm(
                this.RegKey, this.data.DataNumX, this.data.DataNumY))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                QuariVex.Data3D.Data3DDouble pitchChanged = new QuariVex.Data3D.Data3DDouble();
                this.data.CopyTo(pitchChanged);

                if (dlg.ChangeType == DataPitchChangeFormChangeType.Decrease)
                {
                    // Decrease takes the data and the two factors and uses linear interpolation.
                    pitchChanged = QuariVex.MyMath.DataPitchChanger.Decrease(
                        data,
                        dlg.NumX, dlg.NumY, 
                        QuariVex.MyMath.DataPitchChangerInterpolationType.LinearInterpolation);
                }
                else
                {
                    // Increase takes the data and the two factors, with no interpolation option.
                    pitchChanged = QuariVex.MyMath.DataPitchChanger.Increase(data, dlg.NumX, dlg.NumY);
                }
                TopoContourForm formPitchChanged = new TopoContourForm();
                this.CopyTo(formPitchChanged);
                formPitchChanged.data = pitchChanged;
                string fileName = "-dxdyChanged";
                // For DataPitchChangeFormChangeType.Decrease the name gets "(div(NumX,NumY))" and the
                // comment "(dx/NumX, dy/NumY)". Example: 2 and 3 give "(div(2,3))".
                if (dlg.ChangeType == DataPitchChangeFormChangeType.Decrease)
                {
                    fileName += string.Format("(div({0},{1}))", dlg.NumX, dlg.NumY);
                }
                else
                {
                    // For example, 2 and 3 give "(mult(2,3))", and the comment adds " (dx*2,
                    // dy*3)".
                    fileName += string.Format("(mult({0},{1}))", dlg.NumX, dlg.NumY);
                }
                formPitchChanged.Text = formPitchChanged.data.AddFilenameString(fileName);
                string comment = "Data Pitch Change";
                if (dlg.ChangeType == DataPitchChangeFormChangeType.Decrease)
                {
                    comment += string.Format(" (dx/{0}, dy/{1})", dlg.NumX, dlg.NumY);
                }
                else
                {
                    comment += string.Format(" (dx*{0}, dy*{1})", dlg.NumX, dlg.NumY);
                }
                formPitchChanged.data.AddCommentNewLine(comment);
                formPitchChanged.Show();
            }
        }
  
        //! Hight shift
        private void MenuItemHeightShiftOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets the Z unit and the current height range to show the shift in display
            // units.
            using (HeightShiftForm dlg = new HeightShiftForm(
                this.ContourHandle.UnitZ, this.data.MaxZ, this.data.MinZ))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Unlike the other processing steps, the height shift changes this window's data
                // in place. The redraw that follows rebuilds the colour bar.
                this.data.ShiftZ(dlg.HeightShiftValue);
            }
            // The redraw reads the settings again, so an automatic colour bar takes the new MaxZ
            // and MinZ.
            this.ReadFromRegistryAndDraw();
        }

        //! Multiplication
        private void MenuItemMultiplicationOnClick(object sender, System.EventArgs e)
        {
            using (MultiplicationForm dlg = new MultiplicationForm())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The multiplication acts on the copy, so this window's data is unchanged.
                TopoContourForm resultForm = new TopoContourForm();
                this.CopyTo(resultForm);
                resultForm.data.MultiplyZ(dlg.Coefficient);

                if (this.MdiParent is ProAna3DMainForm)
                {
                    ProAna3DMainForm parentForm = (ProAna3DMainForm)this.MdiParent;
                    if (parentForm.DoApplyTrendRemovalAutomatically == true)
                    {
                        resultForm.data.RemovePlane();
                    }
                }

                // Invalid file-name characters become '_', and the dot is replaced too. Example: a
                // coefficient of 1.5 gives "-Z_x1_5".
                string fileName = string.Format("Z_x{0}",dlg.Coefficient);
                fileName = "-" + QuariVex.MyToolbox.MyFileTools.ReplaceInvalidFileNameCharacters(fileName, '_', false);
                fileName = fileName.Replace(".", "_");
                resultForm.Text = resultForm.data.AddFilenameString(fileName);
                // The comment records the coefficient, for example "Multiplication Z x1.5".
                resultForm.data.AddCommentNewLine("Multiplication Z " + string.Format("x{0}",dlg.Coefficient));
                resultForm.Show();
            }
        }

        /// <summary>
        /// The inversion is applied to a copy without ROIs, and automatic trend removal follows
        /// when the main form enables it.
        /// </summary>
        private void MenuItemInversionOnClick(object sender, System.EventArgs e)
        {
            TopoContourForm formResult = new TopoContourForm();
            this.CopyTo(formResult);
            formResult.ROIDeleteAll();
            formResult.data.InversionZ();
            if (this.MdiParent is ProAna3DMainForm)
            {
                ProAna3DMainForm parentForm = (ProAna3DMainForm)this.MdiParent;
                if (parentForm.DoApplyTrendRemovalAutomatically == true)
                {
                    formResult.data.RemovePlane();
                }
            }
            
            // The title and file name get "-InversionZ", and a comment line records the step.
            formResult.Text = formResult.data.AddFilenameString("-InversionZ");
            formResult.data.AddCommentNewLine("InversionZ");
            formResult.Show();
        }

        //! Superimposition
        private void MenuItemSuperimpositionOnClick(object sender, System.EventArgs e)
        {
            // The method needs ProAna3DMainForm as the MDI parent.
            ProAna3DMainForm mainForm = (ProAna3DMainForm)this.MdiParent;
            
            System.Collections.Generic.List<TopoContourForm> formsSuperimposable = new List<TopoContourForm>();
            // With no matching window there is nothing to superimpose, and the command returns
            // without a message.
            if (this.GetSupdeimposableForms(formsSuperimposable) <= 0)
                return;

            bool isApplyInversion = false;
            string regKey = this.strRegKey + @"\" + STR_REG_KEY_SUPERIMPOSITION;
            Microsoft.Win32.RegistryKey reg;
            // CreateSubKey opens the key, or creates it if missing, so the OpenSubKey after the
            // dialog finds it.
            reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            if(reg!=null)
            {
                // The last inversion choice presets the dialog, with false as the default.
                isApplyInversion = System.Convert.ToBoolean(
                    reg.GetValue(STR_REG_KEY_SUPERIMPOSITION_APPLY_INVERSION,false));
                    reg.Close();
            }
            // The dialog lists only the windows that passed the grid and pitch check.
            using (SupperimpositionForm dlg = 
                new SupperimpositionForm(formsSuperimposable.ToArray()))
            {
                dlg.ApplyInversion = isApplyInversion;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                TopoContourForm formSelected = dlg.GetSelectedForm();
                if (formSelected == null)
                {
                    return;
                }
                TopoContourForm formResult = new TopoContourForm();
                this.CopyTo(formResult);
                // The selected window's data is combined with the copy of this data. The dialog's
                // flag decides whether it is inverted first.
                formResult.data.Superimpose(formSelected.data, dlg.ApplyInversion);
                string filenameSup = System.IO.Path.GetFileNameWithoutExtension(formSelected.data.FileName);
                string str = (dlg.ApplyInversion == true)? "Inv" : "";
                // The title is set below from data.FileName after this call. With inversion and a
                // selected file "b.dat" the suffix is "+Inv_b", and without inversion it is "+_b".
                formResult.data.AddFilenameString("+"+ str + "_" + filenameSup);
                // A space follows "Inv" only when it is present, giving "Superimposition Inv b" or
                // "Superimposition b".
                str += (str.Length >= 1) ? " " : "";
                formResult.data.AddCommentNewLine("Superimposition "+str + filenameSup);
                // The result is placed to the right of this window.
                formResult.MdiParent = this.MdiParent;
                formResult.StartPosition = FormStartPosition.Manual;
                formResult.Left = this.Right;
                formResult.Top = this.Top;
                formResult.Text = System.IO.Path.GetFileName(formResult.data.FileName);
                formResult.Show();
                // The inversion choice is stored after the result window is shown.
                reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey,true);
                if(reg!=null)
                {
                    reg.SetValue(STR_REG_KEY_SUPERIMPOSITION_APPLY_INVERSION,dlg.ApplyInversion);
                    reg.Close();
                }
            }
        }

        /// <summary>
        /// Keeps only other contour windows with exactly the same DataNumX/Y and PitchX/Y, since
        /// the pitches are compared with !=. The list runs backwards so RemoveAt does not skip the
        /// entry after a removed one.
        /// </summary>
        private int GetSupdeimposableForms(System.Collections.Generic.List<TopoContourForm> otherSuperimposableForms)
        {
            ProAna3DMainForm mainForm = (ProAna3DMainForm)this.MdiParent;
            // The list is filled with every other contour window under the main form before it is
            // filtered.
            this.CountTheNumberOfOtherTopoContourForms(otherSuperimposableForms);
            for (int i= otherSuperimposableForms.Count-1;i>=0;i--)
            {
                if ((otherSuperimposableForms[i].data.DataNumX != this.data.DataNumX)
                    || (otherSuperimposableForms[i].data.DataNumY != this.data.DataNumY)
                    || (otherSuperimposableForms[i].data.PitchX != this.data.PitchX)
                    || (otherSuperimposableForms[i].data.PitchY != this.data.PitchY))
                {
                    otherSuperimposableForms.RemoveAt(i);
                }
            }
            return otherSuperimposableForms.Count;
        }

        //! TipArea Compensation
        private void MenuItemTipCompensationOnClick(object sender, System.EventArgs e)
        {
            // The dialog gets this window and supplies the tip radius.
            using (TipCompensationDlg dlg = new TipCompensationDlg(this))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The tip must be at least one pitch wide in X or Y. Processing stops only when it
                // is smaller than both.
                if (dlg.TipR < this.data.PitchX && dlg.TipR < this.data.PitchY)
                {
                    MessageBox.Show(
                        "No Effect will be obtained \nsince Tip-R is smaller than the measurement pitch.",
                         "ProAna3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The processor works on this window's data. TopoProcessed and TopoResidual hold
                // the two results.
                QuariVex.MyMath.TipTopoProcess3D tipcomp = new QuariVex.MyMath.TipTopoProcess3D(this.data);
                // A spherical tip of radius TipR is used for the compensation.
                tipcomp.TipGeometry.GenerateSphereTip(dlg.TipR);
                if (tipcomp.TipCompensation(true) == false)
                {
                    return;
                }
                TopoContourForm formComp = new TopoContourForm();
                this.CopyTo(formComp);
                // Two windows open side by side to the right of this one: the compensated surface
                // and the residual.
                tipcomp.TopoProcessed.CopyTo(formComp.data);
                // TipR is printed with the default double format. For example, 2e-6 gives
                // "-TipRComp2E-06".
                formComp.Text = formComp.data.AddFilenameString(string.Format("-TipRComp{0}", dlg.TipR));
                formComp.data.Comment += string.Format("TipR Compensation {0}\n", dlg.TipR);                
                formComp.StartPosition = FormStartPosition.Manual;
                formComp.Location = new Point(this.Location.X + this.Width, this.Location.Y);
                formComp.Show();

                TopoContourForm formRemainder = new TopoContourForm();
                this.CopyTo(formRemainder);
                tipcomp.TopoResidual.CopyTo(formRemainder.data);
                formRemainder.Text = formRemainder.data.AddFilenameString(string.Format("-TipRComp{0}-Res", dlg.TipR));
                formRemainder.data.Comment += string.Format("TipR Compensation {0} Residual\n", dlg.TipR);
                formRemainder.StartPosition = FormStartPosition.Manual;
                // The residual window is placed to the right of the compensated window.
                formRemainder.Location = new Point(formComp.Right, this.Location.Y);
                formRemainder.Show();
            
            }
        }

        //! Envelope
        private void MenuItemEnvelopeOnClick(object sender, System.EventArgs e)
        {
            // The same radius dialog is reused, with its title changed to "Envelope".
            using (TipCompensationDlg dlg = new TipCompensationDlg(this))
            {
                dlg.Text = "Envelope";
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (dlg.TipR < this.data.PitchX && dlg.TipR < this.data.PitchY)
                {
                    MessageBox.Show(
                        "No Effect will be obtained \nsince Tip-R is smaller than the measurement pitch.",
                         "ProAna3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                QuariVex.MyMath.TipTopoProcess3D tipcomp = new QuariVex.MyMath.TipTopoProcess3D(this.data);
                tipcomp.TipGeometry.GenerateSphereTip(dlg.TipR);
                // Envelope uses the same sphere tip, and its results come back in TopoProcessed
                // and TopoResidual.
                if (tipcomp.Envelope(true) == false)
                {
                    return;
                }
                TopoContourForm formComp = new TopoContourForm();
                this.CopyTo(formComp);
                tipcomp.TopoProcessed.CopyTo(formComp.data);
                // The suffix is added to the copied title. For example, "s1.dat" becomes
                // "s1.dat-Env.".
                formComp.Text += "-Env.";
                // TipR is in metres, so the label is in µm. Example: 2e-6 gives "R2um".
                formComp.data.Comment += string.Format("Envelope Processed(R{0}um)\n", dlg.TipR * 1e6);
                formComp.StartPosition = FormStartPosition.Manual;
                formComp.Location = new Point(this.Location.X + this.Width, this.Location.Y);
                formComp.Show();

                TopoContourForm formRemainder = new TopoContourForm();
                this.CopyTo(formRemainder);
                tipcomp.TopoResidual.CopyTo(formRemainder.data);
                formRemainder.Text += "-Env.-Res.";
                // The residual's comment is replaced, not appended, and names the processed
                // window.
                formRemainder.data.Comment = "Residual of " + formComp.Text + "\n";
                formRemainder.StartPosition = FormStartPosition.Manual;
                formRemainder.Location = new Point(formComp.Right, this.Location.Y);
                formRemainder.Show();

            }
        }

        #endregion

        #region Window

        private void MenuItemWindowCreateCopyOnClick(object sender, System.EventArgs e)
        {
            // The copy keeps this window's data, settings and ROIs. Only "-Copy" is added to the
            // file name and title.
            TopoContourForm form = new TopoContourForm();
            this.CopyTo(form);
            form.Text = form.data.AddFilenameString("-Copy");
            form.Show();

        }
		#endregion
        #region Initialize Functions

        /// <summary>
        /// Reads every view setting from strRegKey and rebuilds ColSpectra and ContourHandle from
        /// them. With the automatic colour bar, the limits are MaxZ and MinZ rounded with
        /// significantFigure. Otherwise the stored limits apply, defaulting to 1e-6 and 0. It fills
        /// the status panels and grows ClientSize by the difference between the drawing size and
        /// the panel. For example, a drawing 400 wide on a 292-wide panel widens the form by 108,
        /// and the height difference also adds the status bar height. It then applies the ROI,
        /// edge, text and shader settings and refreshes the main form's info pane.
        /// </summary>
        private void MyInitializeComponent(Graphics grfx)
        {
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);

            this.IsFixedDrawSize = Convert.ToBoolean(
                regKey.GetValue(STR_REG_KEY_IS_FIXED_DRAW_SIZE, DEFAULT_IS_FIXED_DRAW_SIZE));
            this.rectWholeDrawInitial = new Rectangle(0,0,
                System.Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_CONTOUR_WIDTH, DEFAULT_SIZE_CONTOUR_WIDTH)),
                System.Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_CONTOUR_HEIGHT, DEFAULT_SIZE_CONTOUR_HEIGHT)));
            Font fontScale = new Font(
                Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_SCALE_FAMILY_NAME, DEFAULT_FONT_SCALE.Name)),
                Convert.ToSingle(regKey.GetValue(STR_REG_KEY_FONT_SCALE_SIZE, DEFAULT_FONT_SCALE.SizeInPoints)),
                QuariVex.MyGraphics.MyGraphicsFont.GetFontStyleFromString(
                    Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_SCALE_STYLE, DEFAULT_FONT_SCALE.Style))));

            this.IsColorBarHeightAuto = Convert.ToBoolean(
                regKey.GetValue(STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO, DEFAULT_IS_COLOR_BAR_HEIGHT_AUTO));

            SpectraIdentifier specra = (SpectraIdentifier)regKey.GetValue(
                STR_REG_KEY_COLOR_BAR_HEIGHT_SPECTRA, DEFAULT_SPECTRA_IDENTIFIER);
            this.ColSpectra = new ColorSpectra(specra);
            if (this.IsColorBarHeightAuto)
            {
                this.ColSpectra.ZMax = QuariVex.MyMath.CMyMath.Csfig(this.data.MaxZ, this.significantFigure);
                this.ColSpectra.ZMin = QuariVex.MyMath.CMyMath.Csfig(this.data.MinZ, this.significantFigure);
            }
            else
            {
                this.ColSpectra.ZMax = Convert.ToDouble(
                    regKey.GetValue(STR_REG_KEY_COLOR_BAR_HEIGHT_MAX, 1e-6));
                this.ColSpectra.ZMin = Convert.ToDouble(
                    regKey.GetValue(STR_REG_KEY_COLOR_BAR_HEIGHT_MIN, 0.0));
            }

            this.ContourHandle = new TopoContour(grfx,
                this.rectWholeDrawInitial.Size, fontScale, this.ColSpectra, this.BackColor, data);

            Unit unitXY = new Unit(
                (QuariVex.MyMath.UnitPrefix)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_UNIT_XY, DEFAULT_UNIT_PREFIX_XY)),
                "m", 1);
            this.ContourHandle.SetXYUnit(unitXY, grfx, data);
            Unit unitZ = new Unit(
                (QuariVex.MyMath.UnitPrefix)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_UNIT_Z, DEFAULT_UNIT_PREFIX_Z)),
                "m", 1);
            this.ContourHandle.SetZUnit(unitZ, grfx, data);

            //Data infomation
            this.statusBarPanelMessage.Text = "Ready";
            this.statusBarPanelNumPoint.Text = this.data.DataNumX.ToString() + "*" + this.data.DataNumY.ToString();
            double pitchX = QuariVex.MyMath.CMyMath.Csfig(unitXY.ConvertFromNone(this.data.PitchX),4);
            string strPitchX = pitchX.ToString();
            double pitchY = QuariVex.MyMath.CMyMath.Csfig(unitXY.ConvertFromNone(this.data.PitchY),4);
            string strPitchY = pitchY.ToString();
            this.statusBarPanelPitch.Text = string.Format("(dx,dy)=({0}, {1})",  strPitchX, strPitchY);
            if (this.data.TotalInvalidNumber > 1)
            {
                this.statusBarPanelNumInvalid.Text = string.Format("{0} Invalid Pts.", 
                    this.data.TotalInvalidNumber);
            }
            else
            {
                this.statusBarPanelNumInvalid.Text = string.Format("");
            }

            int widthFrameFixed = this.ContourHandle.Setting.RectWholeDraw.Size.Width-this.panelContour.Width;
            int heightFrameFixed = this.ContourHandle.Setting.RectWholeDraw.Size.Height-this.panelContour.Height+this.statusBar.Height;

            this.ClientSize = new Size(
                this.ClientSize.Width + widthFrameFixed,
                this.ClientSize.Height + heightFrameFixed);

            this.ContourHandle.Setting.LineWidthROI = Convert.ToInt32(regKey.GetValue(STR_REG_KEY_LINE_WIDTH_ROI, DEFAULT_LINE_WIDTH_ROI));
            this.ContourHandle.Setting.ColorROILineAndText
                = Color.FromArgb(Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT, DEFAULT_COLOR_ROI_LINE_AND_TEXT.ToArgb())));
            this.ContourHandle.Setting.ColorROITag
                = Color.FromArgb(Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_ROI_TAG, DEFAULT_COLOR_ROI_TAG.ToArgb())));
            this.ContourHandle.Setting.FontROI = new Font(
                 Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_ROI_FAMILY_NAME, DEFAULT_FONT_ROI.Name)),
                Convert.ToSingle(regKey.GetValue(STR_REG_KEY_FONT_ROI_SIZE, DEFAULT_FONT_ROI.Size)),
                QuariVex.MyGraphics.MyGraphicsFont.GetFontStyleFromString(
                    Convert.ToString(regKey.GetValue(STR_REG_KEY_FONT_ROI_STYLE, DEFAULT_FONT_ROI.Style))));

            this.ContourHandle.Setting.DoUseShader = Convert.ToBoolean(regKey.GetValue(
                STR_REG_KEY_DO_USE_SHADER, DEFAULT_DO_USE_SHADER));
            this.ContourHandle.Setting.DoUseShader = Convert.ToBoolean(regKey.GetValue(
                STR_REG_KEY_DO_USE_SHADER, DEFAULT_DO_USE_SHADER));

            this.ContourHandle.Setting.ShaderLightPower = Convert.ToDouble(regKey.GetValue(
                STR_REG_KEY_SHADER_LIGHT_POWER, DEFAULT_SHADER_LIGHT_POWER));
            this.ContourHandle.Setting.ShaderCoefDiffuse = Convert.ToDouble(regKey.GetValue(
                STR_REG_KEY_SHADER_COEF_DIFFUSE, DEFAULT_SHADER_COEF_DIFFUSE));
            this.ContourHandle.Setting.ShaderSpecularPower = Convert.ToDouble(regKey.GetValue(
                TopoContourForm.STR_REG_KEY_SHADER_SPECULAR_POWER, DEFAULT_SHADER_SPECULAR_POWER));
            this.ContourHandle.Setting.ShaderCoefSpecular = Convert.ToDouble(regKey.GetValue(
                STR_REG_KEY_SHADER_COEF_SPECULAR, DEFAULT_SHADER_COEF_SPECULAR));
            this.ContourHandle.Setting.ShaderColorSpecular = Color.FromArgb(Convert.ToInt32(regKey.GetValue(
                STR_REG_KEY_SHADER_COLOR_SPECULAR, DEFAULT_SHADER_COLOR_SPECULAR.ToArgb())));
            this.ContourHandle.Setting.ShaderCoefAmbient = Convert.ToDouble(regKey.GetValue(
                STR_REG_KEY_SHADER_COEF_AMBIENT, DEFAULT_SHADER_COEF_AMBIENT));
            this.ContourHandle.Setting.ShaderLightVector = new QuariVex.MyGraphics.MyPointD3D(
                Convert.ToDouble(regKey.GetValue(
                    TopoContourForm.STR_REG_KEY_SHADER_LIGHT_VECTOR_X,DEFAULT_SHADER_LIGHT_VECTOR_X)),
                Convert.ToDouble(regKey.GetValue(
                    TopoContourForm.STR_REG_KEY_SHADER_LIGHT_VECTOR_Y,DEFAULT_SHADER_LIGHT_VECTOR_Y)),
                Convert.ToDouble(regKey.GetValue(
                    TopoContourForm.STR_REG_KEY_SHADER_LIGHT_VECTOR_Z, DEFAULT_SHADER_LIGHT_VECTOR_Z))
                );
            this.ContourHandle.Setting.LineWidthPlotEdge = this.ContourHandle.Setting.LineWidthColorBarEdgeLine
                  = Convert.ToUInt32(regKey.GetValue(STR_REG_KEY_LINE_WIDTH_SCALE, DEFAULT_LINE_WIDTH_PLOT_EDGE));
            this.ContourHandle.Setting.ColorColorBarEdgeLine 
            = this.ContourHandle.Setting.ColorPlotEdge 
                = Color.FromArgb(Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_SCALE_LINES, DEFAULT_COLOR_PLOT_EDGE.ToArgb())));
            this.ContourHandle.Setting.ColorText
                = Color.FromArgb(Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_SCALE_TEXT, DEFAULT_COLOR_SCALE_TEXT.ToArgb())));
            this.ContourHandle.Setting.ColorBackGround 
                = Color.FromArgb(Convert.ToInt32(regKey.GetValue(STR_REG_KEY_COLOR_BACKGROUND, DEFAULT_COLOR_BACKGROUND.ToArgb())));
            regKey.Close();

            if (this.MdiParent is ProAna3DMainForm)
            {
                ((ProAna3DMainForm)this.MdiParent).InfoFormRefresh();
            }
        }

        //! Popup Dialog for settion
        /*!
         * \param [in] startPageNo start up page No
         */
        private void ShowSettingDialog(int startPageNo)
        {
            // Apply redraws this window with the values the dialog wrote to the registry. OK also
            // offers to redraw the other contour windows.
            ViewSettingFormContour dlg = new ViewSettingFormContour(this.strRegKey, this);
            // The Apply handler redraws only this window. Other windows are handled after OK.
            dlg.Apply += new System.EventHandler(this.ViewSettingFormContourOnApply);
            dlg.PageNo = startPageNo;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.ApplyToOtherWindows();
            }
            // The modal dialog is disposed on every path, after OK and after Cancel.
            dlg.Dispose();
        }

        #endregion

        #region Utilities
        /// <summary>
        /// Copies one ROI into a new grid whose corner (X0,Y0) maps to index (0,0), keeping the
        /// source pitch. The grid is |X1 - X0| + 1 points wide. Example: X0 = 10 and X1 = 19 give
        /// 10 points.
        /// </summary>
        private void CreateNewWindowForROI(int roiNo)
        {
            int nx = System.Math.Abs(this.ROIs[roiNo].X1 - this.ROIs[roiNo].X0) + 1;
            int ny = System.Math.Abs(this.ROIs[roiNo].Y1 - this.ROIs[roiNo].Y0) + 1;
            // The new grid keeps this data's pitch, so distances in the copy match the source.
            QuariVex.Data3D.Data3DDouble dataROI = new QuariVex.Data3D.Data3DDouble(nx, ny, 
                this.data.PitchX, this.data.PitchY);
            for (int iY = this.ROIs[roiNo].Y0; iY <= this.ROIs[roiNo].Y1; iY++)
            {
                for (int iX = this.ROIs[roiNo].X0; iX <= this.ROIs[roiNo].X1; iX++)
                {
                    // Indices are shifted by the ROI's lower corner, so the copy starts at (0,0).
                    dataROI[iX - this.ROIs[roiNo].X0, iY - this.ROIs[roiNo].Y0] = this.data[iX, iY];
                    // The validity flag is copied point by point together with the height, so
                    // invalid points stay invalid in the new data.
                    dataROI.ZValidInput(iX - this.ROIs[roiNo].X0, iY - this.ROIs[roiNo].Y0, data.ZValidOutput(iX, iY));
                }
            }
            
            // An ROI one point high or wide is a profile and opens a Topo2DForm instead of a
            // contour window.
            if (nx==1 || ny==1)
            {
                // A single column is transposed, with the pitches swapped, so the profile runs
                // along X as the 2D window expects.
                if (nx == 1)
                {
                    // The column data is cloned before dataROI is replaced by the transposed grid.
                    QuariVex.Data3D.Data3DDouble dataROI2 = dataROI.Clone();
                    dataROI = new QuariVex.Data3D.Data3DDouble(dataROI.DataNumY, dataROI.DataNumX,
                        dataROI.PitchY, dataROI.PitchX);
                    for (int iY = dataROI2.LowerBoundY; iY <= dataROI2.UpperBoundY; iY++)
                    {
                        for (int iX = dataROI2.LowerBoundX; iX <= dataROI2.UpperBoundX; iX++)
                        {
                            // Each point (x, y) of the column moves to (y, x), so the single
                            // column becomes a single row.
                            dataROI[iY, iX] = dataROI2[iX, iY];
                        }
                    }
                }
                // The profile window takes its registry key from the main form, so it requires
                // ProAna3DMainForm as the MDI parent.
                Topo2DForm form = new Topo2DForm(dataROI, ((ProAna3DMainForm)this.MdiParent).RegKeyForProfile2D);
                form.MdiParent = this.MdiParent;
                // The profile window reports ROI changes to the same subscribers as this form.
                form.ROICountChanged += this.ROICountChanged;

                // The name comes from the window title. Example: "s1.dat" with ROI 2 gives
                // "s1-ROI-2.dat".
                string fileName =
                    System.IO.Path.GetFileNameWithoutExtension(this.Text)
                    + string.Format("-ROI-{0}", (roiNo + 1))
                    + System.IO.Path.GetExtension(this.Text);
                form.data.FileName = form.Text = fileName;
                form.Show();
            }
            else
            {
                // An ROI with two or more points in each direction opens a contour window built
                // with CopyTo.
                TopoContourForm form = new TopoContourForm();
                this.CopyTo(form);
                // The cut-out grid replaces the whole-data copy that CopyTo made.
                dataROI.CopyTo(form.data);
                form.MdiParent = this.MdiParent;

                // The new window starts with no ROIs, because the copied ROI coordinates refer to
                // the source grid.
                form.ROIDeleteAll();
                string fileName = 
                    System.IO.Path.GetFileNameWithoutExtension(this.Text)
                    + string.Format("-ROI-{0}", (roiNo + 1))
                    + System.IO.Path.GetExtension(this.Text);
                form.data.FileName = form.Text = fileName;
                form.Show();
            }
        }

        /// <summary>
        /// Counts the other contour windows under the same main form, leaving this window out.
        /// </summary>
        private int CountTheNumberOfOtherTopoContourForms()
        {
            ProAna3DMainForm parent = (ProAna3DMainForm)this.MdiParent;
            int count = 0;
            foreach (Form m in parent.MdiChildren)
            {
                if ((m is TopoContourForm) && (m != this))
                {
                    count++;
                }
            }
            return count;
        }
        
        /// <summary>
        /// Fills the list with every other contour window under the same main form.
        /// </summary>
        private int CountTheNumberOfOtherTopoContourForms(
            System.Collections.Generic.List<TopoContourForm> otherForms)
        {
            // Requires ProAna3DMainForm as the MDI parent. The list is only added to and is not
            // cleared first.
            ProAna3DMainForm parent = (ProAna3DMainForm)this.MdiParent;
            int count = 0;
            foreach (Form m in parent.MdiChildren)
            {
                if ((m is TopoContourForm) && (m != this))
                {
                    otherForms.Add((TopoContourForm)m);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The question is asked only when another contour window exists. On Yes, every contour
        /// window, including this one, rereads the registry.
        /// </summary>
        private void ApplyToOtherWindows()
        {
            // The count leaves this window out, because this window is redrawn by the Apply
            // handler anyway.
            ProAna3DMainForm parent = (ProAna3DMainForm)this.MdiParent;
            int countOfTopoContour = 0;
            foreach (Form m in parent.MdiChildren)
            {
                if ((m is TopoContourForm) && (m != this))
                {
                    countOfTopoContour += 1;
                }
            }
            if (countOfTopoContour >= 1)
            {
                if (MessageBox.Show("Do you want to apply this to all windows?",
                    "ProAna3D",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // This loop also includes this window, so every contour window rereads the
                    // shared settings.
                    foreach (Form m in parent.MdiChildren)
                    {
                        if (m is TopoContourForm)
                        {
                            ((TopoContourForm)m).ReadFromRegistryAndDraw();
                        }
                    }
                }
            }
        }

        //! Add ROI
        private void ROIAdd(int x0, int y0, int x1, int y1, bool isSelect)
        {
            // Every ROI change made through these methods raises ROICountChanged so the main form
            // can update its ROI-dependent commands.
            this.ROIs.AddROI(x0, y0, x1, y1, isSelect);
            this.ROIChangeEvent();
        }

        //! Delete ROI
        private void ROIDelete(int roiNo)
        {
            // The index is zero-based, and the ROI list handles the removal.
            this.ROIs.DeleteROI(roiNo);
            this.ROIChangeEvent();
        }

        //! Delete ROI All
        private void ROIDeleteAll()
        {
            this.ROIs.DeleteROIAll();
            this.ROIChangeEvent();
        }

        /// <summary>
        /// The null check covers a form with no subscribers, such as one whose source had none when
        /// CopyTo ran.
        /// </summary>
        private void ROIChangeEvent()
        {
            if (this.ROICountChanged != null)
            {
                this.ROICountChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Copies everything a derived window needs from this one: data, contour settings, a new
        /// ColorSpectra holding the same values, title, registry key, ROI clones, ROICountChanged
        /// subscribers and the MDI parent. Callers usually replace data or delete the ROIs
        /// afterwards. Because IsContourShown is copied, the copy accepts mouse input before its
        /// first paint.
        /// </summary>
        public void CopyTo(TopoContourForm copy)
        {
            // The data goes into the copy's own Data3DDouble object from its field initializer.
            this.data.CopyTo(copy.data);

            // The contour settings and layout are copied into the copy's own TopoContour.
            this.ContourHandle.CopyTo(copy.ContourHandle);
            copy.IsColorBarHeightAuto = this.IsColorBarHeightAuto;
            // A new spectrum object is made so that later colour changes in one window do not
            // reach the other.
            copy.ColSpectra = new ColorSpectra();
            this.ColSpectra.CopyTo(copy.ColSpectra);
            copy.IsContourShown = this.IsContourShown;
            copy.Text = this.Text;
            // The copy keeps its settings under the same key as this window.
            copy.strRegKey = this.strRegKey;
            // Delegates are immutable, so the copy starts with the same subscribers. A handler
            // added to either form later does not reach the other.
            copy.ROICountChanged = this.ROICountChanged;
            // The copy gets its own ROI list, so adding or deleting ROIs in one window leaves the
            // other unchanged.
            copy.ROIs = this.ROIs.Clone();
            copy.MdiParent = this.MdiParent;
        }    
        
        /// <summary>
        /// ROIs saved with the data travel inside the comment as
        /// "&lt;ProAna3D.ROI&gt;csv&lt;/ProAna3D.ROI&gt;" blocks. This method removes every block
        /// from data.Comment and rebuilds one ROI from the text inside each. Example: the comment
        /// "note\n&lt;ProAna3D.ROI&gt;csv&lt;/ProAna3D.ROI&gt;" leaves "note" and adds an ROI from
        /// "csv". ROIs added here go straight into ROIs, so ROICountChanged is not raised for them.
        /// </summary>
        private void SetROIsFromComments()
        {
            if (this.data.Comment == null || this.data.Comment.Length == 0)
            {
                return;
            }
            // These are the tags that the data-file save writes through XElement.
            string strStart = "<ProAna3D.ROI>";
            string strEnd = "</ProAna3D.ROI>";
            for (;;)
            {
                int indexStart = this.data.Comment.IndexOf(strStart);
                // The end tag is searched from just after the start tag, so an end tag that comes
                // earlier in the comment cannot pair with a later start tag. When no start tag is
                // found, indexStart is -1 and the search begins at 0, but the loop then stops on
                // indexStart alone.
                int indexEnd = this.data.Comment.IndexOf(strEnd, indexStart + 1);
                if (indexStart == -1 || indexEnd == -1)
                    break;
                // The cut covers both tags and everything between them. Example: start tag at 5
                // and end tag at 30, with the 15-character end tag, gives 30 - 5 + 15 = 40
                // characters removed.
                int length = indexEnd - indexStart + strEnd.Length;
                string strROI = this.data.Comment.Substring(indexStart, length);
                // The block is taken out of the comment before it is parsed, so each pass finds
                // the next block and the loop ends once none is left.
                this.data.Comment = this.data.Comment.Remove(indexStart, length);
                // The 14-character start tag and the 15-character end tag are stripped, so AddROI
                // gets only the CSV text with its surrounding whitespace trimmed.
                strROI = strROI.Remove(strROI.IndexOf(strStart),strStart.Length);
                strROI = strROI.Remove(strROI.IndexOf(strEnd),strEnd.Length);
                strROI = strROI.Trim();
                // AddROI takes the CSV text and adds the ROI directly, without ROIChangeEvent.
                this.ROIs.AddROI(strROI);
            }
            // Removing the blocks can leave blank lines and the trailing NUL characters read from
            // the file. These are trimmed so the comment shown and saved later holds only the
            // user's text.
            this.data.Comment = this.data.Comment.Trim();
            this.data.Comment = this.data.Comment.TrimEnd('\0');
        }

        #endregion

        #region IProAna3DForms メンバ


        /// <summary>
        /// The IProAna3DForms members let the main form's menu call this window's handlers and ask
        /// whether each command is available.
        /// </summary>
        public void ProAna3DMainFormSaveAsDataFile(object obj, EventArgs ea)
        {
            this.MenuItemSaveAsDataFileOnClick(obj, ea);
        }

        /// <summary>
        /// Saving is always available for a contour window.
        /// </summary>
        public bool ProAna3DMainFormSaveAsDataFileEnabled
        {
            get { return true; }
        }


        public void ProAna3DMainFormViewSetting(object obj, EventArgs ea)
        {
            this.MenuItemViewSettingOnClick(obj, ea);
        }

        public bool ProAna3DMainFormViewSettingEnabled
        {
            get { return true; }
        }


        /// <summary>
        /// Passes the main form's command on to the same handler as View, Copy to Clipboard.
        /// </summary>
        public void ProAna3DMainFormCopyToClipboard(object obj, EventArgs ea)
        {
            this.MenuItemViewCopyToClipboardOnClick(obj, ea);
        }

        public bool ProAna3DMainFormCopyToClipboardEnabled
        {
            get { return true; }
        }

        public void ProAna3DMainFormDraw3D(object obj, EventArgs ea)
        {
            this.MenuItemViewDraw3DOnClick(obj, ea);
        }

        public bool ProAna3DMainFormDraw3DEnabled
        {
            get { return true; }
        }

        public void ProAna3DMainFormBasicParameters(object obj, EventArgs ea)
        {
            this.MenuItemAnalysisBasicParamOnClick(obj, ea);
        }

        public bool ProAna3DMainFormBasicParametersEnabled
        {
            get { return true; }
        }

        public void ProAna3DMainFormEvaluateAreVolume(object obj, EventArgs ea)
        {
            this.MenuItemAnalysisMeasureVolumeOnClick(obj, ea);
        }

        /// <summary>
        /// Volume measurement needs at least one ROI, the same rule as its handler.
        /// </summary>
        public bool ProAna3DMainFormEvaluateAreVolumeEnabled
        {
            get
            {
                if(this.ROICount>0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Passes on to the handler that opens one window per ROI. The enabled check below requires
        /// at least one ROI.
        /// </summary>
        public void ProAna3DMainFormROICreateNewWindow(object obj, EventArgs ea)
        {
            this.MenuItemProcessingROICreateNewWindowOnClick(obj, ea);
        }

        public bool ProAna3DMainFormROICreateNewWindowEnabled
        {
            get
            {
                if (this.ROICount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The regression kind is stored under the main form's base key. It is saved before the
        /// chosen dialog runs, so cancelling that dialog keeps the choice.
        /// </summary>
        public void ProAna3DMainFormRegression(object obj, EventArgs ea)
        {
            // The selection dialog picks surface or line-by-line regression. The last choice is
            // kept under the main form's base key.
            RegressionSelect3DForm dlg = new RegressionSelect3DForm();
            Microsoft.Win32.RegistryKey reg;
            // Opened read-only because only the last choice is read here. If the key is missing,
            // Surface is used.
            reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ProAna3DMainForm.STR_REG_KEY_BASE);
            if (reg != null)
            {
                dlg.SelectedKindOfRegression = (RegressionSelect3DForm.KindOfRegression)System.Convert.ToInt32(
                    reg.GetValue(
                        ProAna3DMainForm.STR_REG_KEY_REGRESSION_KIND_3D,
                        (int)RegressionSelect3DForm.KindOfRegression.Surface));
                reg.Close();
            }
            else
            {
                dlg.SelectedKindOfRegression = RegressionSelect3DForm.KindOfRegression.Surface;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Microsoft.Win32.RegistryKey reg2;
                // The choice is written back under the main form's key, writable this time.
                reg2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ProAna3DMainForm.STR_REG_KEY_BASE, true);
                if (reg2 != null)
                {
                    reg2.SetValue(ProAna3DMainForm.STR_REG_KEY_REGRESSION_KIND_3D,
                        (int)dlg.SelectedKindOfRegression);
                    reg2.Close();
                }
                // The chosen kind runs the same handler as its Processing menu item, with this
                // form as the sender.
                switch (dlg.SelectedKindOfRegression)
                {
                    case RegressionSelect3DForm.KindOfRegression.Surface:
                        this.MenuItemProcessingRegressionSurfaceOnClick(this, System.EventArgs.Empty);
                        break;
                    case RegressionSelect3DForm.KindOfRegression.LineByLine:
                        this.MenuItemProcessingRegressionLineByLineOnClick(this, System.EventArgs.Empty);
                        break;
                }
            }
        }

        public bool ProAna3DMainFormRegressionEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Passes on to the Gaussian filter handler. FilterEnabled below gives the condition the
        /// main form checks.
        /// </summary>
        public void ProAna3DMainFormFilter(object obj, EventArgs ea)
        {
            this.MenuItemProcessingFilteringGaussianOnClick(obj, ea);
        }

        /// <summary>
        /// This matches the Processing menu rule: filtering only when no point is invalid.
        /// </summary>
        public bool ProAna3DMainFormFilterEnabled
        {
            get 
            {
                if (this.data.TotalInvalidNumber > 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Passes on to the polynomial interpolation of invalid points. It is enabled only when at
        /// least one point is invalid.
        /// </summary>
        public void ProAna3DMainFormInvalidDataConnection(object obj, EventArgs ea)
        {
            this.MenuItemProcessingInvalidDataPolynomialOnClick(obj, ea);
        }

        public bool ProAna3DMainFormInvalidDataConnectionEnabled
        {
            get 
            { 
                if (this.data.TotalInvalidNumber > 0)
                    return true;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Delegates Save Settings to the main form. It requires ProAna3DMainForm as the MDI
        /// parent.
        /// </summary>
        private void MenuItemSaveSettings_Click(object sender, EventArgs e)
        {
            ((ProAna3DMainForm)this.MdiParent).MenuItemSaveSettings_Click(sender, e);
        }
    }
}

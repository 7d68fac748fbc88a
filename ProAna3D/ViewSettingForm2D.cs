/*
 * Edits the display settings of one Topo2DForm in a tabbed dialog with three pages: scale and
 * background, profile, and ROI. The constructor only stores the view and a registry subkey. Load
 * copies the view's current values into the controls and then into two hidden instances of this
 * class, one used by Cancel and one by OK. Apply writes the settings under that subkey in
 * HKEY_CURRENT_USER and then raises the Apply event to any subscriber. The last-applied instance
 * is refreshed only when that write succeeds. Colour swatches and font buttons open the standard
 * Windows dialogs, and the Z unit combo rescales the two height limit texts from the old prefix to
 * the new one.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Settings dialog for one Topo2DForm. Values live in the controls and in the font and unit
    /// fields. Two hidden instances of this class hold the values at opening (for Cancel) and at
    /// the last apply (for OK).
    /// </summary>
    public class ViewSettingForm2D : System.Windows.Forms.Form
    {
        /// <summary>
        /// Raised by ApplyToTopo2DForm after the values are stored.
        /// </summary>
        public event EventHandler Apply;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageProfile;
        private System.Windows.Forms.TabPage tabPageScale;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.NumericUpDown numericUpDownLineWidthProfile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownLineWidthScale;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Subkey path under HKEY_CURRENT_USER. WriteRegistry, setFontByDialog and fontApply each
        /// open it for writing. The snapshot instances receive the same path but never write with
        /// it.
        /// </summary>
        private string strRegKey;
        private System.Windows.Forms.Label labelColorBarZUint;
        private System.Windows.Forms.ListBox listBoxSpectraSelection;
        private System.Windows.Forms.CheckBox checkBoxColorBarHeightAuto;
        private System.Windows.Forms.TextBox textBoxColorBarHeightMin;
        private System.Windows.Forms.TextBox textBoxColorBarHeightMax;
        private System.Windows.Forms.Button buttonFontScale;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBoxColorScale;
        private System.Windows.Forms.PictureBox pictureBoxColorBackground;
        private System.Windows.Forms.PictureBox pictureBoxProfileColor;
        /// <summary>
        /// Holds the object returned by Setting.unitZ at Load. Its Prefix is what the height texts
        /// are expressed in and what WriteRegistry stores for Z. The Z combo handler changes that
        /// Prefix in place.
        /// </summary>
        private QuariVex.MyMath.Unit unitZ;
        private System.Windows.Forms.ComboBox comboBoxUnitZ;
        private System.Windows.Forms.ComboBox comboBoxUnitX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
    
        /// <summary>
        /// Read in Load for the initial values and by the Auto handler for the data range. The Auto
        /// handler is the only place that checks it for null.
        /// </summary>
        private Topo2DForm profile2DForm;
        /// <summary>
        /// False until Load has filled the controls. The Z unit, Auto and key handlers return early
        /// while it is false, so filling controls in SetInitialDialogValues does not convert or
        /// overwrite the height texts. Snapshot instances are never shown, so it stays false in
        /// them and CopyTo into them triggers nothing.
        /// </summary>
        private bool shown;
        /// <summary>
        /// Values at Load; Cancel restores them.
        /// </summary>
        private ViewSettingForm2D copyOfThisInitial;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Values after the last successful apply; OK compares against them.
        /// </summary>
        private ViewSettingForm2D copyOfThisLastApplied;
        private System.Windows.Forms.CheckBox checkBoxTransParentBackground;
        private System.Windows.Forms.TabPage tabPageROI;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.PictureBox pictureBoxColorROITag;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBoxColorROILineAndText;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button buttonFontROI;
        private System.Windows.Forms.NumericUpDown numericUpDownLineWidthROI;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox checkBoxZZeroDoDraw;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.PictureBox pictureBoxColorZZero;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown numericUpDownProfileRegionHeight;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDownProfileRegionWidth;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleWidthZ;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleWidthX;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// At Load these hold the objects returned by the view's FontScale and FontROI. The font
        /// dialogs and CopyTo later replace the references with other Font objects.
        /// </summary>
        private Font fontScale;
        private Font fontROI;

        /// <summary>
        /// 0 selects the scale tab, 1 the profile tab, 2 the ROI tab. Other values leave the
        /// selection unchanged.
        /// </summary>
        public int PageNo
        {
            // Set-only, so callers can choose the opening page but cannot read which tab is
            // current.
            set
            {
                // Setting SelectedTab works before the form is shown, so a caller can set PageNo
                // between construction and ShowDialog.
                switch (value)
                {
                    case 0:
                        tabControl1.SelectedTab = tabPageScale;
                        break;
                    case 1:
                        tabControl1.SelectedTab = tabPageProfile;
                        break;
                    case 2:
                        tabControl1.SelectedTab = tabPageROI;
                        break;
                }
            }
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only stores its arguments; settings are read from profile2DForm in Load.
        /// </summary>
        public ViewSettingForm2D(string regKey, Topo2DForm profile2DForm)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            
            // Only stored here. Nothing is read from the view until Load, so the view's settings
            // must be ready by the time the dialog is shown, not when it is constructed.
            this.profile2DForm = profile2DForm;
            this.shown = false;
            this.strRegKey = regKey;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true when Dispose() is called explicitly, which is the only case where
            // the managed components container is released. From a finalizer only the base cleanup
            // runs.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form disposal also disposes the child controls added in
            // InitializeComponent.
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingForm2D));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageScale = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.numericUpDownScaleWidthZ = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownScaleWidthX = new System.Windows.Forms.NumericUpDown();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.pictureBoxColorZZero = new System.Windows.Forms.PictureBox();
            this.checkBoxZZeroDoDraw = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxUnitX = new System.Windows.Forms.ComboBox();
            this.comboBoxUnitZ = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxTransParentBackground = new System.Windows.Forms.CheckBox();
            this.pictureBoxColorBackground = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBoxColorScale = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonFontScale = new System.Windows.Forms.Button();
            this.numericUpDownLineWidthScale = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numericUpDownProfileRegionHeight = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownProfileRegionWidth = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.labelColorBarZUint = new System.Windows.Forms.Label();
            this.listBoxSpectraSelection = new System.Windows.Forms.ListBox();
            this.checkBoxColorBarHeightAuto = new System.Windows.Forms.CheckBox();
            this.pictureBoxProfileColor = new System.Windows.Forms.PictureBox();
            this.textBoxColorBarHeightMin = new System.Windows.Forms.TextBox();
            this.textBoxColorBarHeightMax = new System.Windows.Forms.TextBox();
            this.numericUpDownLineWidthProfile = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPageROI = new System.Windows.Forms.TabPage();
            this.numericUpDownLineWidthROI = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.buttonFontROI = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pictureBoxColorROITag = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBoxColorROILineAndText = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageScale.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleWidthZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleWidthX)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorZZero)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthScale)).BeginInit();
            this.tabPageProfile.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProfileColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthProfile)).BeginInit();
            this.tabPageROI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthROI)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROITag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROILineAndText)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(192, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelOnClick);
            // 
            // btnApply
            // 
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnApply.Location = new System.Drawing.Point(104, 304);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(80, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageScale);
            this.tabControl1.Controls.Add(this.tabPageProfile);
            this.tabControl1.Controls.Add(this.tabPageROI);
            this.tabControl1.Location = new System.Drawing.Point(8, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(272, 272);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPageScale
            // 
            this.tabPageScale.Controls.Add(this.groupBox4);
            this.tabPageScale.Controls.Add(this.groupBox6);
            this.tabPageScale.Controls.Add(this.groupBox2);
            this.tabPageScale.Controls.Add(this.groupBox1);
            this.tabPageScale.Controls.Add(this.buttonFontScale);
            this.tabPageScale.Controls.Add(this.numericUpDownLineWidthScale);
            this.tabPageScale.Controls.Add(this.label5);
            this.tabPageScale.Location = new System.Drawing.Point(4, 22);
            this.tabPageScale.Name = "tabPageScale";
            this.tabPageScale.Size = new System.Drawing.Size(264, 246);
            this.tabPageScale.TabIndex = 0;
            this.tabPageScale.Text = "Scale & Background";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.numericUpDownScaleWidthZ);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.numericUpDownScaleWidthX);
            this.groupBox4.Location = new System.Drawing.Point(136, 168);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(104, 72);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "&Size (in Pixels)";
            // 
            // numericUpDownScaleWidthZ
            // 
            this.numericUpDownScaleWidthZ.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleWidthZ.Location = new System.Drawing.Point(40, 46);
            this.numericUpDownScaleWidthZ.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownScaleWidthZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleWidthZ.Name = "numericUpDownScaleWidthZ";
            this.numericUpDownScaleWidthZ.Size = new System.Drawing.Size(40, 19);
            this.numericUpDownScaleWidthZ.TabIndex = 3;
            this.numericUpDownScaleWidthZ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(12, 12);
            this.label11.TabIndex = 2;
            this.label11.Text = "Z";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(12, 12);
            this.label12.TabIndex = 0;
            this.label12.Text = "X";
            // 
            // numericUpDownScaleWidthX
            // 
            this.numericUpDownScaleWidthX.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleWidthX.Location = new System.Drawing.Point(40, 20);
            this.numericUpDownScaleWidthX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownScaleWidthX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleWidthX.Name = "numericUpDownScaleWidthX";
            this.numericUpDownScaleWidthX.Size = new System.Drawing.Size(40, 19);
            this.numericUpDownScaleWidthX.TabIndex = 1;
            this.numericUpDownScaleWidthX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.pictureBoxColorZZero);
            this.groupBox6.Controls.Add(this.checkBoxZZeroDoDraw);
            this.groupBox6.Location = new System.Drawing.Point(8, 168);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(104, 72);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Z = 0";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(16, 48);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(32, 12);
            this.label16.TabIndex = 1;
            this.label16.Text = "Color";
            // 
            // pictureBoxColorZZero
            // 
            this.pictureBoxColorZZero.BackColor = System.Drawing.Color.Blue;
            this.pictureBoxColorZZero.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxColorZZero.Location = new System.Drawing.Point(56, 48);
            this.pictureBoxColorZZero.Name = "pictureBoxColorZZero";
            this.pictureBoxColorZZero.Size = new System.Drawing.Size(24, 16);
            this.pictureBoxColorZZero.TabIndex = 2;
            this.pictureBoxColorZZero.TabStop = false;
            this.pictureBoxColorZZero.Click += new System.EventHandler(this.pictureBoxColorZZero_Click);
            // 
            // checkBoxZZeroDoDraw
            // 
            this.checkBoxZZeroDoDraw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxZZeroDoDraw.Location = new System.Drawing.Point(16, 16);
            this.checkBoxZZeroDoDraw.Name = "checkBoxZZeroDoDraw";
            this.checkBoxZZeroDoDraw.Size = new System.Drawing.Size(80, 24);
            this.checkBoxZZeroDoDraw.TabIndex = 0;
            this.checkBoxZZeroDoDraw.Text = "&Draw Line";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboBoxUnitX);
            this.groupBox2.Controls.Add(this.comboBoxUnitZ);
            this.groupBox2.Location = new System.Drawing.Point(8, 112);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 48);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "&Unit";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "X";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(128, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(12, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Z";
            // 
            // comboBoxUnitX
            // 
            this.comboBoxUnitX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitX.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm"});
            this.comboBoxUnitX.Location = new System.Drawing.Point(40, 16);
            this.comboBoxUnitX.Name = "comboBoxUnitX";
            this.comboBoxUnitX.Size = new System.Drawing.Size(48, 20);
            this.comboBoxUnitX.TabIndex = 1;
            // 
            // comboBoxUnitZ
            // 
            this.comboBoxUnitZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitZ.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm"});
            this.comboBoxUnitZ.Location = new System.Drawing.Point(152, 16);
            this.comboBoxUnitZ.Name = "comboBoxUnitZ";
            this.comboBoxUnitZ.Size = new System.Drawing.Size(48, 20);
            this.comboBoxUnitZ.TabIndex = 3;
            this.comboBoxUnitZ.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitZ_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxTransParentBackground);
            this.groupBox1.Controls.Add(this.pictureBoxColorBackground);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.pictureBoxColorScale);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 64);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Color";
            // 
            // checkBoxTransParentBackground
            // 
            this.checkBoxTransParentBackground.Enabled = false;
            this.checkBoxTransParentBackground.Location = new System.Drawing.Point(16, 32);
            this.checkBoxTransParentBackground.Name = "checkBoxTransParentBackground";
            this.checkBoxTransParentBackground.Size = new System.Drawing.Size(208, 24);
            this.checkBoxTransParentBackground.TabIndex = 2;
            this.checkBoxTransParentBackground.Text = "&Transparent background for Copy";
            // 
            // pictureBoxColorBackground
            // 
            this.pictureBoxColorBackground.BackColor = System.Drawing.Color.White;
            this.pictureBoxColorBackground.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxColorBackground.Location = new System.Drawing.Point(192, 16);
            this.pictureBoxColorBackground.Name = "pictureBoxColorBackground";
            this.pictureBoxColorBackground.Size = new System.Drawing.Size(24, 16);
            this.pictureBoxColorBackground.TabIndex = 3;
            this.pictureBoxColorBackground.TabStop = false;
            this.pictureBoxColorBackground.Click += new System.EventHandler(this.pictureBoxColorBackground_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(120, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "Background";
            // 
            // pictureBoxColorScale
            // 
            this.pictureBoxColorScale.BackColor = System.Drawing.Color.Black;
            this.pictureBoxColorScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxColorScale.Location = new System.Drawing.Point(64, 16);
            this.pictureBoxColorScale.Name = "pictureBoxColorScale";
            this.pictureBoxColorScale.Size = new System.Drawing.Size(24, 16);
            this.pictureBoxColorScale.TabIndex = 1;
            this.pictureBoxColorScale.TabStop = false;
            this.pictureBoxColorScale.Click += new System.EventHandler(this.pictureBoxColorScale_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "Scale";
            // 
            // buttonFontScale
            // 
            this.buttonFontScale.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonFontScale.Location = new System.Drawing.Point(168, 12);
            this.buttonFontScale.Name = "buttonFontScale";
            this.buttonFontScale.Size = new System.Drawing.Size(75, 23);
            this.buttonFontScale.TabIndex = 2;
            this.buttonFontScale.Text = "&Font";
            this.buttonFontScale.Click += new System.EventHandler(this.buttonFontScale_Click);
            // 
            // numericUpDownLineWidthScale
            // 
            this.numericUpDownLineWidthScale.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownLineWidthScale.Location = new System.Drawing.Point(88, 14);
            this.numericUpDownLineWidthScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLineWidthScale.Name = "numericUpDownLineWidthScale";
            this.numericUpDownLineWidthScale.Size = new System.Drawing.Size(48, 19);
            this.numericUpDownLineWidthScale.TabIndex = 1;
            this.numericUpDownLineWidthScale.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "&Line width";
            // 
            // tabPageProfile
            // 
            this.tabPageProfile.Controls.Add(this.groupBox3);
            this.tabPageProfile.Controls.Add(this.label4);
            this.tabPageProfile.Controls.Add(this.labelColorBarZUint);
            this.tabPageProfile.Controls.Add(this.listBoxSpectraSelection);
            this.tabPageProfile.Controls.Add(this.checkBoxColorBarHeightAuto);
            this.tabPageProfile.Controls.Add(this.pictureBoxProfileColor);
            this.tabPageProfile.Controls.Add(this.textBoxColorBarHeightMin);
            this.tabPageProfile.Controls.Add(this.textBoxColorBarHeightMax);
            this.tabPageProfile.Controls.Add(this.numericUpDownLineWidthProfile);
            this.tabPageProfile.Controls.Add(this.label3);
            this.tabPageProfile.Location = new System.Drawing.Point(4, 22);
            this.tabPageProfile.Name = "tabPageProfile";
            this.tabPageProfile.Size = new System.Drawing.Size(264, 246);
            this.tabPageProfile.TabIndex = 1;
            this.tabPageProfile.Text = "Profile";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numericUpDownProfileRegionHeight);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.numericUpDownProfileRegionWidth);
            this.groupBox3.Location = new System.Drawing.Point(16, 184);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(232, 56);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "&Size of Drawing Rectangle (in Pixels)";
            // 
            // numericUpDownProfileRegionHeight
            // 
            this.numericUpDownProfileRegionHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownProfileRegionHeight.Location = new System.Drawing.Point(168, 24);
            this.numericUpDownProfileRegionHeight.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDownProfileRegionHeight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownProfileRegionHeight.Name = "numericUpDownProfileRegionHeight";
            this.numericUpDownProfileRegionHeight.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownProfileRegionHeight.TabIndex = 3;
            this.numericUpDownProfileRegionHeight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(120, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(38, 12);
            this.label9.TabIndex = 2;
            this.label9.Text = "Height";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "Width";
            // 
            // numericUpDownProfileRegionWidth
            // 
            this.numericUpDownProfileRegionWidth.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownProfileRegionWidth.Location = new System.Drawing.Point(56, 24);
            this.numericUpDownProfileRegionWidth.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDownProfileRegionWidth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownProfileRegionWidth.Name = "numericUpDownProfileRegionWidth";
            this.numericUpDownProfileRegionWidth.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownProfileRegionWidth.TabIndex = 1;
            this.numericUpDownProfileRegionWidth.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(136, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Z , ";
            // 
            // labelColorBarZUint
            // 
            this.labelColorBarZUint.Location = new System.Drawing.Point(160, 128);
            this.labelColorBarZUint.Name = "labelColorBarZUint";
            this.labelColorBarZUint.Size = new System.Drawing.Size(32, 16);
            this.labelColorBarZUint.TabIndex = 5;
            this.labelColorBarZUint.Text = "um";
            // 
            // listBoxSpectraSelection
            // 
            this.listBoxSpectraSelection.ItemHeight = 12;
            this.listBoxSpectraSelection.Items.AddRange(new object[] {
            "Uni-Color"});
            this.listBoxSpectraSelection.Location = new System.Drawing.Point(16, 24);
            this.listBoxSpectraSelection.Name = "listBoxSpectraSelection";
            this.listBoxSpectraSelection.Size = new System.Drawing.Size(64, 88);
            this.listBoxSpectraSelection.TabIndex = 0;
            // 
            // checkBoxColorBarHeightAuto
            // 
            this.checkBoxColorBarHeightAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxColorBarHeightAuto.Location = new System.Drawing.Point(136, 56);
            this.checkBoxColorBarHeightAuto.Name = "checkBoxColorBarHeightAuto";
            this.checkBoxColorBarHeightAuto.Size = new System.Drawing.Size(56, 24);
            this.checkBoxColorBarHeightAuto.TabIndex = 3;
            this.checkBoxColorBarHeightAuto.Text = "&Auto";
            this.checkBoxColorBarHeightAuto.CheckedChanged += new System.EventHandler(this.checkBoxColorBarHeightAuto_CheckedChanged);
            // 
            // pictureBoxProfileColor
            // 
            this.pictureBoxProfileColor.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxProfileColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxProfileColor.Location = new System.Drawing.Point(96, 24);
            this.pictureBoxProfileColor.Name = "pictureBoxProfileColor";
            this.pictureBoxProfileColor.Size = new System.Drawing.Size(24, 80);
            this.pictureBoxProfileColor.TabIndex = 19;
            this.pictureBoxProfileColor.TabStop = false;
            this.pictureBoxProfileColor.Click += new System.EventHandler(this.pictureBoxProfileColor_Click);
            // 
            // textBoxColorBarHeightMin
            // 
            this.textBoxColorBarHeightMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxColorBarHeightMin.Location = new System.Drawing.Point(136, 96);
            this.textBoxColorBarHeightMin.Name = "textBoxColorBarHeightMin";
            this.textBoxColorBarHeightMin.Size = new System.Drawing.Size(64, 19);
            this.textBoxColorBarHeightMin.TabIndex = 2;
            this.textBoxColorBarHeightMin.Text = "textBoxColorBarHeightMin";
            this.textBoxColorBarHeightMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxColorBarHeightMin_KeyPress);
            this.textBoxColorBarHeightMin.Leave += new System.EventHandler(this.TextBoxColorBarHeightMinOnLeave);
            // 
            // textBoxColorBarHeightMax
            // 
            this.textBoxColorBarHeightMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxColorBarHeightMax.Location = new System.Drawing.Point(136, 16);
            this.textBoxColorBarHeightMax.Name = "textBoxColorBarHeightMax";
            this.textBoxColorBarHeightMax.Size = new System.Drawing.Size(64, 19);
            this.textBoxColorBarHeightMax.TabIndex = 1;
            this.textBoxColorBarHeightMax.Text = "textBoxColorBarHeightMax";
            this.textBoxColorBarHeightMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxColorBarHeightMax_KeyPress);
            this.textBoxColorBarHeightMax.Leave += new System.EventHandler(this.TextBoxColorBarHeightMaxOnLeave);
            // 
            // numericUpDownLineWidthProfile
            // 
            this.numericUpDownLineWidthProfile.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownLineWidthProfile.Location = new System.Drawing.Point(96, 152);
            this.numericUpDownLineWidthProfile.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLineWidthProfile.Name = "numericUpDownLineWidthProfile";
            this.numericUpDownLineWidthProfile.Size = new System.Drawing.Size(48, 19);
            this.numericUpDownLineWidthProfile.TabIndex = 7;
            this.numericUpDownLineWidthProfile.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "&Line width";
            // 
            // tabPageROI
            // 
            this.tabPageROI.Controls.Add(this.numericUpDownLineWidthROI);
            this.tabPageROI.Controls.Add(this.label15);
            this.tabPageROI.Controls.Add(this.buttonFontROI);
            this.tabPageROI.Controls.Add(this.groupBox5);
            this.tabPageROI.Location = new System.Drawing.Point(4, 22);
            this.tabPageROI.Name = "tabPageROI";
            this.tabPageROI.Size = new System.Drawing.Size(264, 246);
            this.tabPageROI.TabIndex = 3;
            this.tabPageROI.Text = "ROI";
            // 
            // numericUpDownLineWidthROI
            // 
            this.numericUpDownLineWidthROI.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownLineWidthROI.Location = new System.Drawing.Point(96, 18);
            this.numericUpDownLineWidthROI.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLineWidthROI.Name = "numericUpDownLineWidthROI";
            this.numericUpDownLineWidthROI.Size = new System.Drawing.Size(48, 19);
            this.numericUpDownLineWidthROI.TabIndex = 1;
            this.numericUpDownLineWidthROI.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(16, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 12);
            this.label15.TabIndex = 0;
            this.label15.Text = "&Line width";
            // 
            // buttonFontROI
            // 
            this.buttonFontROI.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonFontROI.Location = new System.Drawing.Point(168, 16);
            this.buttonFontROI.Name = "buttonFontROI";
            this.buttonFontROI.Size = new System.Drawing.Size(75, 23);
            this.buttonFontROI.TabIndex = 2;
            this.buttonFontROI.Text = "&Font";
            this.buttonFontROI.Click += new System.EventHandler(this.buttonFontROI_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pictureBoxColorROITag);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.pictureBoxColorROILineAndText);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Location = new System.Drawing.Point(16, 59);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(232, 53);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Color";
            // 
            // pictureBoxColorROITag
            // 
            this.pictureBoxColorROITag.BackColor = System.Drawing.Color.White;
            this.pictureBoxColorROITag.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxColorROITag.Location = new System.Drawing.Point(184, 24);
            this.pictureBoxColorROITag.Name = "pictureBoxColorROITag";
            this.pictureBoxColorROITag.Size = new System.Drawing.Size(24, 16);
            this.pictureBoxColorROITag.TabIndex = 3;
            this.pictureBoxColorROITag.TabStop = false;
            this.pictureBoxColorROITag.Click += new System.EventHandler(this.pictureBoxColorROITag_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(152, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(24, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "Tag";
            // 
            // pictureBoxColorROILineAndText
            // 
            this.pictureBoxColorROILineAndText.BackColor = System.Drawing.Color.Black;
            this.pictureBoxColorROILineAndText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxColorROILineAndText.Location = new System.Drawing.Point(96, 24);
            this.pictureBoxColorROILineAndText.Name = "pictureBoxColorROILineAndText";
            this.pictureBoxColorROILineAndText.Size = new System.Drawing.Size(24, 16);
            this.pictureBoxColorROILineAndText.TabIndex = 1;
            this.pictureBoxColorROILineAndText.TabStop = false;
            this.pictureBoxColorROILineAndText.Click += new System.EventHandler(this.pictureBoxColorROILineAndText_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 25);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "Line and Text";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(16, 304);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ViewSettingForm2D
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 336);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewSettingForm2D";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "View Setting";
            this.Load += new System.EventHandler(this.MainSettingForm2D_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageScale.ResumeLayout(false);
            this.tabPageScale.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleWidthZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleWidthX)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorZZero)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthScale)).EndInit();
            this.tabPageProfile.ResumeLayout(false);
            this.tabPageProfile.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProfileColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthProfile)).EndInit();
            this.tabPageROI.ResumeLayout(false);
            this.tabPageROI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthROI)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROITag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROILineAndText)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Copies every setting into another instance's controls and fields. When the target is
        /// this live form (Cancel), setting comboBoxUnitZ fires comboBoxUnitZ_SelectedIndexChanged,
        /// which rewrites unitZ and the height text boxes. The later lines replace both, so unitZ
        /// and the texts must stay after the combo.
        /// </summary>
        private void CopyTo(ViewSettingForm2D copy)
        {
            // NumericUpDown.Value throws outside Minimum..Maximum. Every instance is built by the
            // same InitializeComponent and has the same ranges, so a value that was valid in the
            // source is also valid in the target.
            copy.numericUpDownLineWidthScale.Value = this.numericUpDownLineWidthScale.Value;
            // Rebuilt from family, point size and style so that each instance owns its Font.
            // IsEqual compares exactly these three.
            copy.fontScale = new Font(this.fontScale.FontFamily, this.fontScale.SizeInPoints, this.fontScale.Style);
            copy.pictureBoxColorScale.BackColor = this.pictureBoxColorScale.BackColor;
            copy.pictureBoxColorBackground.BackColor = this.pictureBoxColorBackground.BackColor;
            copy.checkBoxTransParentBackground.Checked = this.checkBoxTransParentBackground.Checked;
            // Copying SelectedIndex rather than Text also copies a missing selection, since an
            // index of -1 clears the target combo.
            copy.comboBoxUnitX.SelectedIndex = this.comboBoxUnitX.SelectedIndex;
            copy.comboBoxUnitZ.SelectedIndex = this.comboBoxUnitZ.SelectedIndex;
            // A fresh Unit, so the snapshot does not share the object that the Z unit handler
            // changes.
            copy.unitZ = new QuariVex.MyMath.Unit();
            // Unit.CopyTo fills the fresh object from this form's unit, so later prefix changes on
            // either side do not reach the other.
            this.unitZ.CopyTo(copy.unitZ);
            copy.checkBoxZZeroDoDraw.Checked = this.checkBoxZZeroDoDraw.Checked;
            copy.pictureBoxColorZZero.BackColor = this.pictureBoxColorZZero.BackColor;
            copy.numericUpDownScaleWidthX.Value = this.numericUpDownScaleWidthX.Value;
            copy.numericUpDownScaleWidthZ.Value = this.numericUpDownScaleWidthZ.Value;

            // If nothing was selected, SelectedIndex is -1 and assigning it clears the target's
            // selection without throwing.
            copy.listBoxSpectraSelection.SelectedIndex = this.listBoxSpectraSelection.SelectedIndex;
            copy.pictureBoxProfileColor.BackColor = this.pictureBoxProfileColor.BackColor;
            // The texts are copied before the Auto flag. With Auto off they survive unchanged;
            // with Auto on the live form's handler then overwrites them, as noted above.
            copy.textBoxColorBarHeightMax.Text = this.textBoxColorBarHeightMax.Text;
            copy.textBoxColorBarHeightMin.Text = this.textBoxColorBarHeightMin.Text;
            // On the live form this fires checkBoxColorBarHeightAuto_CheckedChanged. Turning Auto
            // on here refills the height boxes from the data range, over the texts just copied.
            copy.checkBoxColorBarHeightAuto.Checked = this.checkBoxColorBarHeightAuto.Checked;
            copy.numericUpDownLineWidthProfile.Value = this.numericUpDownLineWidthProfile.Value;
            copy.numericUpDownScaleWidthX.Value = this.numericUpDownScaleWidthX.Value;
            copy.numericUpDownScaleWidthZ.Value = this.numericUpDownScaleWidthZ.Value;
            copy.numericUpDownProfileRegionWidth.Value = this.numericUpDownProfileRegionWidth.Value;
            copy.numericUpDownProfileRegionHeight.Value = this.numericUpDownProfileRegionHeight.Value;

            // The ROI group comes last. CopyTo fires no handlers on these controls, so their order
            // does not matter.
            copy.numericUpDownLineWidthROI.Value = this.numericUpDownLineWidthROI.Value;
            copy.fontROI = new Font(this.fontROI.FontFamily, this.fontROI.SizeInPoints, this.fontROI.Style);
            copy.pictureBoxColorROILineAndText.BackColor = this.pictureBoxColorROILineAndText.BackColor;
            copy.pictureBoxColorROITag.BackColor = this.pictureBoxColorROITag.BackColor;
        }

        /// <summary>
        /// Fonts are compared by family name, point size and style because CopyTo creates new Font
        /// objects. Comparing references would always report a change.
        /// </summary>
        private bool IsEqual(ViewSettingForm2D vsf1, ViewSettingForm2D vsf2)
        {
            // Checks run in order and the first difference returns false. The result depends only
            // on whether any pair differs, so the order of the checks only affects speed.
            if (vsf1.numericUpDownLineWidthScale.Value != vsf2.numericUpDownLineWidthScale.Value) return false;
            if (vsf1.fontScale.FontFamily.Name != vsf2.fontScale.FontFamily.Name) return false;
            if (vsf1.fontScale.SizeInPoints != vsf2.fontScale.SizeInPoints) return false;
            if (vsf1.fontScale.Style != vsf2.fontScale.Style) return false;
            // Color equality also compares whether a colour is a named one. Color.Black and the
            // same ARGB from Color.FromArgb therefore count as different.
            if (vsf1.pictureBoxColorScale.BackColor != vsf2.pictureBoxColorScale.BackColor) return false;
            if (vsf1.pictureBoxColorBackground.BackColor != vsf2.pictureBoxColorBackground.BackColor) return false;
            if (vsf1.checkBoxTransParentBackground.Checked != vsf2.checkBoxTransParentBackground.Checked) return false;
            if (vsf1.comboBoxUnitX.SelectedIndex != vsf2.comboBoxUnitX.SelectedIndex) return false;
            if (vsf1.comboBoxUnitZ.SelectedIndex != vsf2.comboBoxUnitZ.SelectedIndex) return false;
            // Called on vsf2 with vsf1 as argument. What counts as equal for two Unit objects is
            // decided by Unit.IsEqual.
            if (vsf2.unitZ.IsEqual(vsf1.unitZ) != true) return false;
            if (vsf1.checkBoxZZeroDoDraw.Checked != vsf2.checkBoxZZeroDoDraw.Checked) return false;
            if (vsf1.pictureBoxColorZZero.BackColor != vsf2.pictureBoxColorZZero.BackColor) return false;
            if (vsf1.numericUpDownScaleWidthX.Value != vsf2.numericUpDownScaleWidthX.Value) return false;
            if (vsf1.numericUpDownScaleWidthZ.Value != vsf2.numericUpDownScaleWidthZ.Value) return false;

            // Covers the list box selection, which CopyTo copies even though WriteRegistry does
            // not store it. A different selection therefore makes OK and Cancel run an apply.
            if (vsf1.listBoxSpectraSelection.SelectedIndex != vsf2.listBoxSpectraSelection.SelectedIndex) return false;
            if (vsf1.pictureBoxProfileColor.BackColor != vsf2.pictureBoxProfileColor.BackColor) return false;
            // Compared as text, so "1" and "1.0" count as a change.
            if (vsf1.textBoxColorBarHeightMax.Text != vsf2.textBoxColorBarHeightMax.Text) return false;
            if (vsf1.textBoxColorBarHeightMin.Text != vsf2.textBoxColorBarHeightMin.Text) return false;
            if (vsf1.checkBoxColorBarHeightAuto.Checked != vsf2.checkBoxColorBarHeightAuto.Checked) return false;
            if (vsf1.numericUpDownLineWidthProfile.Value != vsf2.numericUpDownLineWidthProfile.Value) return false;
            if (vsf1.numericUpDownScaleWidthX.Value != vsf2.numericUpDownScaleWidthX.Value) return false;
            if (vsf1.numericUpDownScaleWidthZ.Value != vsf2.numericUpDownScaleWidthZ.Value) return false;
            if (vsf1.numericUpDownProfileRegionWidth.Value != vsf2.numericUpDownProfileRegionWidth.Value) return false;
            if (vsf1.numericUpDownProfileRegionHeight.Value != vsf2.numericUpDownProfileRegionHeight.Value) return false;

            if (vsf1.numericUpDownLineWidthROI.Value != vsf2.numericUpDownLineWidthROI.Value) return false;
            if (vsf1.fontROI.FontFamily.Name != vsf2.fontROI.FontFamily.Name) return false;
            if (vsf1.fontROI.SizeInPoints != vsf2.fontROI.SizeInPoints) return false;
            if (vsf1.fontROI.Style != vsf2.fontROI.Style) return false;
            if (vsf1.pictureBoxColorROILineAndText.BackColor != vsf2.pictureBoxColorROILineAndText.BackColor) return false;
            if (vsf1.pictureBoxColorROITag.BackColor != vsf2.pictureBoxColorROITag.BackColor) return false;

            // Reached only when every pair above matched, which is what lets OK skip the apply and
            // Cancel skip the rollback.
            return true;
        }

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
        /// view's settings must therefore lie in the designer ranges: line widths 1 to 100 (the
        /// default Maximum), drawing rectangle 10 to 5000, scale bar sizes 1 to 1000.
        /// </summary>
        private void SetInitialDialogValues()
        {
            // Selects the X unit item whose text equals the view's FullUnitString. WriteRegistry
            // later reads this text back to rebuild the X prefix.
            this.comboBoxUnitX.Text = profile2DForm.Profile2DHandle.Setting.unitX.FullUnitString;
            // From here on the height texts, the Z combo handler and WriteRegistry all use this
            // object's Prefix.
            this.unitZ = profile2DForm.Profile2DHandle.Setting.unitZ;
            // Setting Text on a DropDownList combo selects the item with that text. This fires
            // comboBoxUnitZ_SelectedIndexChanged, which does nothing yet because shown is false.
            this.comboBoxUnitZ.Text = unitZ.FullUnitString;
            // The label beside the height boxes mirrors the Z combo text. The Z combo handler
            // keeps it in step after Load.
            this.labelColorBarZUint.Text = this.comboBoxUnitZ.Text;

            // The CheckedChanged handler fires here but returns early because shown is false. The
            // height texts are therefore filled below from ZMax and ZMin even when Auto is on, not
            // from the data range.
            this.checkBoxColorBarHeightAuto.Checked = profile2DForm.ColorBarHeightAuto;
            
            // Each (decimal) cast is followed by the NumericUpDown range check. A stored value
            // outside the designer range throws during Load.
            this.numericUpDownLineWidthScale.Value = (decimal)profile2DForm.Profile2DHandle.Setting.LineWidthScale;
            this.numericUpDownLineWidthProfile.Value = (decimal)profile2DForm.Profile2DHandle.Setting.LineWidthProfile;
            this.pictureBoxProfileColor.BackColor = profile2DForm.Profile2DHandle.Setting.ColorProfile;
            this.pictureBoxColorScale.BackColor = profile2DForm.Profile2DHandle.Setting.ColorScale;
            this.pictureBoxColorBackground.BackColor = profile2DForm.Profile2DHandle.Setting.ColorBackGround;
            this.numericUpDownProfileRegionWidth.Value = (decimal)profile2DForm.Profile2DHandle.RectangleOfProfile.Width;
            this.numericUpDownProfileRegionHeight.Value = (decimal)profile2DForm.Profile2DHandle.RectangleOfProfile.Height;
            this.numericUpDownScaleWidthX.Value = (decimal)profile2DForm.Profile2DHandle.Setting.SizeScaleXBarHeight;
            this.numericUpDownScaleWidthZ.Value = (decimal)profile2DForm.Profile2DHandle.Setting.SizeScaleZBarWidth;
            
            this.pictureBoxColorROILineAndText.BackColor = profile2DForm.Profile2DHandle.Setting.ColorROILineAndText;
            this.pictureBoxColorROITag.BackColor = profile2DForm.Profile2DHandle.Setting.ColorROITag;
            this.numericUpDownLineWidthROI.Value = (decimal)profile2DForm.Profile2DHandle.Setting.LineWidthROI;

            this.checkBoxZZeroDoDraw.Checked = profile2DForm.Profile2DHandle.Setting.DoDrawZZero;
            this.pictureBoxColorZZero.BackColor = profile2DForm.Profile2DHandle.Setting.ColorZZero;

            this.textBoxColorBarHeightMax.Text = Convert.ToString(this.unitZ.ConvertFromNone(profile2DForm.ZMax));
            this.textBoxColorBarHeightMin.Text = Convert.ToString(this.unitZ.ConvertFromNone(profile2DForm.ZMin));

            // These assignments share the view's Font objects. CopyTo below gives both snapshots
            // new Font objects built from family, size and style.
            this.fontScale = profile2DForm.FontScale;
            this.fontROI = profile2DForm.FontROI;
        }

        /// <summary>
        /// Order matters: the controls are filled first, both snapshots are then taken from the
        /// filled controls, and only then do the handlers start reacting.
        /// </summary>
        private void MainSettingForm2D_Load(object sender, System.EventArgs e)
        {
            // Must come first, because CopyTo reads the controls and the font fields. Run before
            // it, the snapshots would hold designer defaults and null fonts.
            SetInitialDialogValues();

            // Hidden instances that only hold values. They are built like this form but never
            // shown.
            copyOfThisInitial  = new ViewSettingForm2D(this.strRegKey, this.profile2DForm);
            CopyTo(copyOfThisInitial);
            copyOfThisLastApplied = new ViewSettingForm2D(this.strRegKey, this.profile2DForm);
            CopyTo(copyOfThisLastApplied);            
            
            // Set only after both snapshots exist. Edits the user makes from now on trigger the
            // unit, Auto and key handlers.
            this.shown = true;
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Applies only when something changed since the last successful apply. DialogResult.OK
            // closes the dialog either way.
            if (IsEqual(this, this.copyOfThisLastApplied) == false)
            {
                // Passes its own sender and event args through. btnApply_Click reads neither.
                btnApply_Click(sender, e);
            }
        }

        /// <summary>
        /// WriteRegistry runs first. Any exception, such as a height text that does not parse,
        /// shows the message and skips both the view update and the last-applied snapshot. Values
        /// written before the failing one stay in the registry.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception type lands in the catch below. This covers a FormatException from
                // a height text, an IndexOutOfRangeException from an empty X unit text, and a
                // NullReferenceException when the subkey is missing.
                WriteRegistry();
            }
            catch
            {
                // Returning here means neither the Apply event nor the last-applied snapshot
                // changes, so OK will try the apply again.
                MessageBox.Show("Value Invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Raised only after the registry write has finished, so a subscriber that reads the
            // registry sees the new values.
            ApplyToTopo2DForm();
            // Later OK clicks compare against this state, so OK with no further edits does not
            // write or raise Apply again.
            CopyTo(copyOfThisLastApplied);
        }

        /// <summary>
        /// Restores the values the dialog opened with and applies them, before DialogResult.Cancel
        /// closes the dialog. This also rolls back registry and view for changes already pushed by
        /// Apply or the font dialog. Nothing is written when nothing changed.
        /// </summary>
        private void BtnCancelOnClick(object sender, System.EventArgs e)
        {
            // Comparing against the snapshot from Load, not the last-applied one, means earlier
            // Apply clicks are undone too.
            if (IsEqual(this, this.copyOfThisInitial) == false)
            {
                // The target is the live form, with shown true, so the Z unit and Auto handlers
                // fire during the copy. CopyTo's order keeps the restored unit and texts as the
                // final values.
                this.copyOfThisInitial.CopyTo(this);

                // Writes and raises Apply with the restored values. If that write fails, the error
                // message appears and DialogResult.Cancel still closes the dialog.
                btnApply_Click(sender, e);
            }
        }

        private void comboBoxUnitZ_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skips the calls made while Load fills the controls, when the texts do not yet hold
            // numbers.
            if (!shown) return;
            // Both texts are converted to the base unit with the old prefix before the prefix
            // changes. Text that does not parse throws here, before unitZ is touched, so the old
            // prefix stays.
            double max = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMax.Text));
            double min = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMin.Text));
                        
            // "m" has no prefix letter. The other items pass their first character to
            // SetPrefixByString, the same rule WriteRegistry uses for X.
            if (comboBoxUnitZ.Text == "m")
                unitZ.Prefix = UnitPrefix.none;
            else unitZ.SetPrefixByString(comboBoxUnitZ.Text[0].ToString());

            // The same quantities are converted back with the new prefix, so the displayed numbers
            // change while the limits they stand for do not.
            max = unitZ.ConvertFromNone(max);
            min = unitZ.ConvertFromNone(min);
            
            textBoxColorBarHeightMax.Text = Convert.ToString(max);
            textBoxColorBarHeightMin.Text = Convert.ToString(min);
            // Keeps the unit label beside the height boxes matching the combo.
            labelColorBarZUint.Text = comboBoxUnitZ.Text;            
        }

        /// <summary>
        /// Only switching Auto on fills the boxes, from the data range passed through CMyMath.Csfig
        /// with 3. Switching it off keeps the current numbers for editing.
        /// </summary>
        private void checkBoxColorBarHeightAuto_CheckedChanged(object sender, System.EventArgs e)
        {
            // Also returns during Load and in CopyTo into a snapshot, where shown is false.
            if (!shown || profile2DForm == null) return;
            if (checkBoxColorBarHeightAuto.Checked)
            {
                // data.MaxZ and data.MinZ are in the base unit. ConvertFromNone turns them into
                // the unit now selected for Z, the same unit the texts are parsed in.
                textBoxColorBarHeightMax.Text = Convert.ToString(unitZ.ConvertFromNone(CMyMath.Csfig(profile2DForm.data.MaxZ, 3)));
                textBoxColorBarHeightMin.Text = Convert.ToString(unitZ.ConvertFromNone(CMyMath.Csfig(profile2DForm.data.MinZ, 3)));
            }
        }

        /// <summary>
        /// Lets through digits, '-', '.' and backspace (0x08) and swallows every other key. Any
        /// accepted key switches Auto off so that the typed limit is used. Text such as "1.2.3" or
        /// "5-" still gets through; the Leave handlers report it.
        /// </summary>
        private void textBoxColorBarHeightMin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!shown) return;
            // Filters characters only, not position or count. Pasted text and the Delete key pass
            // without going through this check.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '-' && e.KeyChar != 0x08 && e.KeyChar != '.')
            {
                // Handled = true stops the character from reaching the text box.
                e.Handled = true;
            }
            else
            {
                // Turning Auto off here fires its CheckedChanged handler. That handler only acts
                // when Auto is switched on, so the current texts stay.
                if (checkBoxColorBarHeightAuto.Checked)
                    checkBoxColorBarHeightAuto.Checked = false;
            }
        }

        private void textBoxColorBarHeightMax_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The Max box uses the same filter and the same switch from Auto to manual as the Min
            // box.
            textBoxColorBarHeightMin_KeyPress(sender, e);
        }

        /// <summary>
        /// Parses only to check the text, and the value is discarded. On failure focus goes back to
        /// the box with its text selected.
        /// </summary>
        private void TextBoxColorBarHeightMaxOnLeave(object sender, System.EventArgs e)
        {
            try
            {
                double D_Z_range_max = Convert.ToDouble(textBoxColorBarHeightMax.Text);
            }
            catch
            {
                MessageBox.Show("Value Invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus is set from inside the Leave handler, returning the user to the box just
                // left so the text can be corrected.
                textBoxColorBarHeightMax.Focus();
                textBoxColorBarHeightMax.SelectAll();
            }
        }

        private void TextBoxColorBarHeightMinOnLeave(object sender, System.EventArgs e)
        {
            try
            {
                // Same check as for the Max box. The parsed value is discarded; WriteRegistry
                // parses the text again on Apply.
                double D_Z_range_min = Convert.ToDouble(textBoxColorBarHeightMin.Text);
            }
            catch
            {
                MessageBox.Show("Value Invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxColorBarHeightMin.Focus();
                textBoxColorBarHeightMin.SelectAll();
            }
        }

        /// <summary>
        /// The subkey must already exist. OpenSubKey returns null otherwise, and the first SetValue
        /// throws, which btnApply_Click reports as an invalid value.
        /// </summary>
        private void WriteRegistry()
        {
            // The true argument opens the key writable. Every SetValue below writes into this
            // subkey.
            RegistryKey VSSetting = Registry.CurrentUser.OpenSubKey(this.strRegKey, true);

            // A new unit is built on each apply only to turn the X combo text into a prefix.
            // Nothing else from it is stored.
            QuariVex.MyMath.Unit unitX = new Unit(UnitPrefix.none, "m", 1d);
            // "m" has no prefix. The other items pass their first letter, e.g. "mm" gives "m",
            // "um" gives "u", "nm" gives "n".
            if (comboBoxUnitX.Text == "m")
                unitX.Prefix = UnitPrefix.none;
            else unitX.SetPrefixByString(comboBoxUnitX.Text[0].ToString());
            // The UnitPrefix enum is stored as its integer value, so a DWORD. Reading it back
            // depends on the enum's numeric values staying the same.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_UNIT_XY, Convert.ToInt32(unitX.Prefix));
            // The Z prefix comes from unitZ, which the Z combo handler keeps in step with the
            // combo.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_UNIT_Z, Convert.ToInt32(unitZ.Prefix));

            // Written as the string "True" or "False", not as a DWORD.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_IS_SCALE_Z_HEIGHT_AUTO, Convert.ToString(checkBoxColorBarHeightAuto.Checked));
            // With Auto on, the stored limits are left as they were.
            if (checkBoxColorBarHeightAuto.Checked == false)
            {
                // Stored in the base unit in exponent format, e.g. a base value of 0.0015 becomes
                // "1.500000E-003". The decimal separator follows the current culture.
                VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SCALE_Z_HEIGHT_MAX, string.Format("{0:E}", unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMax.Text))));
                // The Min text is parsed only after the Max value is written. A bad Min text fails
                // after Max is already stored.
                VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SCALE_Z_HEIGHT_MIN, string.Format("{0:E}", unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMin.Text))));
            }
            
            // RegistryKey.SetValue picks the value kind from the object type: an int becomes a
            // DWORD, anything else a string from ToString. The decimal here, the float font sizes
            // and the bool below are stored as strings such as "2", "10.5" or "True", while the
            // int casts store DWORDs. Readers must expect these kinds.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_LINE_WIDTH_SCALE, numericUpDownLineWidthScale.Value);
            // The (int) cast drops any fraction. The NumericUpDown default of 0 decimal places
            // means none is expected.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_LINE_WIDTH_PROFILE, (int)numericUpDownLineWidthProfile.Value);
            // ToArgb packs alpha into the top byte. An opaque colour therefore has alpha 0xFF and
            // is stored as a negative DWORD.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_PROFILE, pictureBoxProfileColor.BackColor.ToArgb());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_SCALE, pictureBoxColorScale.BackColor.ToArgb());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_BACK_GROUND, pictureBoxColorBackground.BackColor.ToArgb());
            // Family, style and size are stored under three separate keys. Style uses the enum's
            // ToString, e.g. "Bold, Italic" for a combined style.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME, fontScale.Name);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_SCALE_STYLE, fontScale.Style.ToString());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_SCALE_SIZE, fontScale.SizeInPoints);

            // These four sizes are stored as DWORDs. Load later requires them to fit the designer
            // ranges.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SIZE_PROFILE_WIDTH, (int)numericUpDownProfileRegionWidth.Value);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SIZE_PROFILE_HEIGHT, (int)numericUpDownProfileRegionHeight.Value);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SIZE_SCALE_X_BAR_HEIGHT, (int)numericUpDownScaleWidthX.Value);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_SIZE_SCALE_Z_BAR_WIDTH, (int)numericUpDownScaleWidthZ.Value);

            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT, pictureBoxColorROILineAndText.BackColor.ToArgb());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_ROI_TAG, pictureBoxColorROITag.BackColor.ToArgb());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_LINE_WIDTH_ROI, (int)numericUpDownLineWidthROI.Value);
            // The ROI font uses the same three kinds as the scale font: family name and style name
            // as strings, point size as a float string.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME, fontROI.FontFamily.Name);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_ROI_STYLE, fontROI.Style.ToString());
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_FONT_ROI_SIZE, fontROI.SizeInPoints);

            // A bool, so stored as a string "True" or "False", like the Auto flag.
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_DO_DRAW_Z_ZERO, checkBoxZZeroDoDraw.Checked);
            VSSetting.SetValue(Topo2DForm.STR_REG_KEY_COLOR_Z_ZERO, pictureBoxColorZZero.BackColor.ToArgb());

            // Close releases the key handle once all values are written.
            VSSetting.Close();
        }

        /// <summary>
        /// OK in the font dialog stores the font and replaces the field through ref, but does not
        /// raise Apply. The view picks it up on the next Apply or OK here. The font dialog's own
        /// Apply button calls eh, which stores and raises Apply at once; Cancel in the font dialog
        /// does not undo that.
        /// </summary>
        private void setFontByDialog(ref Font font, string regKeyFamilyName, string regKeyStyle, string regKeySize, EventHandler eh)
        {
            // A new dialog is made each time and disposed below, so nothing carries over between
            // font choices.
            FontDialog fd = new FontDialog();
            fd.ShowColor = false;
            fd.ShowEffects = false;
            // The dialog opens on the current font, so cancelling leaves the field as it is.
            fd.Font = font;

            // The font dialog is passed as sender, which the handlers cast to FontDialog.
            fd.Apply += new EventHandler(eh.Invoke);
            fd.ShowApply = true;

            // Modal. Apply clicks inside the font dialog run eh before ShowDialog returns.
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Opened writable, like WriteRegistry. A missing subkey makes regKey null and the
                // next line throws out of the click handler.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
                regKey.SetValue(regKeyFamilyName, fd.Font.Name);
                regKey.SetValue(regKeyStyle, fd.Font.Style.ToString());
                regKey.SetValue(regKeySize, fd.Font.SizeInPoints);
                regKey.Close();

                // Assigning through ref replaces fontScale or fontROI directly, so the next
                // IsEqual compares against the new font.
                font = fd.Font;
            }
            // Disposing the dialog happens after fd.Font has been read into the field.
            fd.Dispose();
        }

        /// <summary>
        /// Stores the font, replaces the target field and raises Apply without updating
        /// copyOfThisLastApplied. OK here therefore still sees the font as changed and applies
        /// again.
        /// </summary>
        private void fontApply(Font fontDlg, ref Font fontTarget, string regKeyFamilyName, string regKeyStyle, string regKeySize)
        {
            // Writes to the same three keys as setFontByDialog, in the same kinds.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            regKey.SetValue(regKeyFamilyName, fontDlg.FontFamily.Name);
            regKey.SetValue(regKeyStyle, fontDlg.Style.ToString());
            regKey.SetValue(regKeySize, fontDlg.SizeInPoints);
            regKey.Close();
            // Through ref this replaces fontScale or fontROI before Apply is raised, so a
            // subscriber sees the new font.
            fontTarget = fontDlg;
            // The bool result is ignored. Without subscribers the registry write above still
            // stands.
            ApplyToTopo2DForm();
        }

        private void buttonFontScale_Click(object sender, System.EventArgs e)
        {
            // Passes the field by ref so that a font chosen with OK lands in fontScale, together
            // with the scale font keys and the scale Apply handler.
            setFontByDialog(ref this.fontScale, Topo2DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME, Topo2DForm.STR_REG_KEY_FONT_SCALE_STYLE, Topo2DForm.STR_REG_KEY_FONT_SCALE_SIZE, new EventHandler(this.buttonApplyFontScale_Click));
        }

        private void buttonApplyFontScale_Click(object sender, EventArgs e)
        {
            // sender is the FontDialog because setFontByDialog passes the dialog as sender when it
            // invokes this handler. Its current Font is the one applied.
            fontApply(((FontDialog)sender).Font,ref this.fontScale, Topo2DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME, Topo2DForm.STR_REG_KEY_FONT_SCALE_STYLE, Topo2DForm.STR_REG_KEY_FONT_SCALE_SIZE);
        }

        private void buttonFontROI_Click(object sender, System.EventArgs e)
        {
            // Same flow as the scale font, but with fontROI, the ROI keys and the ROI Apply
            // handler.
            setFontByDialog(ref this.fontROI, Topo2DForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME, Topo2DForm.STR_REG_KEY_FONT_ROI_STYLE, Topo2DForm.STR_REG_KEY_FONT_ROI_SIZE, new EventHandler(this.buttonApplyFontROI_Click));
        }

        private void buttonApplyFontROI_Click(object sender, System.EventArgs e)
        {
            // Same as the scale handler, but writes the ROI font keys and replaces fontROI.
            fontApply(((FontDialog)sender).Font, ref this.fontROI, Topo2DForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME, Topo2DForm.STR_REG_KEY_FONT_ROI_STYLE, Topo2DForm.STR_REG_KEY_FONT_ROI_SIZE);
        }

        /// <summary>
        /// Returns the given colour unchanged when the dialog is cancelled. Colour picks reach the
        /// view only on Apply or OK.
        /// </summary>
        private Color setColorByDialog(Color color)
        {
            // A new dialog each time, starting on the swatch's current colour.
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = color;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // The picked colour is returned, not stored. The caller puts it on the swatch,
                // which is where CopyTo, IsEqual and WriteRegistry read colours from.
                color = colorDialog.Color;
            }
            colorDialog.Dispose();
            return color;
        }

        private void pictureBoxProfileColor_Click(object sender, System.EventArgs e)
        {
            // Only the swatch changes. Nothing reaches the registry or the view until Apply or OK.
            this.pictureBoxProfileColor.BackColor = setColorByDialog(this.pictureBoxProfileColor.BackColor);
        }

        private void pictureBoxColorScale_Click(object sender, System.EventArgs e)
        {
            // Same pattern for the scale colour swatch, and likewise for each colour swatch below.
            this.pictureBoxColorScale.BackColor = setColorByDialog(this.pictureBoxColorScale.BackColor);
        }

        private void pictureBoxColorBackground_Click(object sender, System.EventArgs e)
        {
            this.pictureBoxColorBackground.BackColor = setColorByDialog(this.pictureBoxColorBackground.BackColor);
        }

        private void pictureBoxColorROILineAndText_Click(object sender, System.EventArgs e)
        {
            this.pictureBoxColorROILineAndText.BackColor = setColorByDialog(this.pictureBoxColorROILineAndText.BackColor);
        }

        private void pictureBoxColorROITag_Click(object sender, System.EventArgs e)
        {
            this.pictureBoxColorROITag.BackColor = setColorByDialog(this.pictureBoxColorROITag.BackColor);
        }

        private void pictureBoxColorZZero_Click(object sender, System.EventArgs e)
        {
            this.pictureBoxColorZZero.BackColor = setColorByDialog(this.pictureBoxColorZZero.BackColor);
        }

        /// <summary>
        /// Returns false when nothing subscribes to Apply; the callers ignore the result.
        /// </summary>
        private bool ApplyToTopo2DForm()
        {
            // Returns false when the Apply event has no handlers, so nothing is raised.
            if (this.Apply != null)
            {
                // Passes this form as sender and an empty EventArgs. A subscriber gets the
                // settings from the registry or from the view, since the event carries no values.
                this.Apply(this, new EventArgs());
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}

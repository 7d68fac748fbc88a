/*
 * Implements a tabbed settings dialog for a contour view: scale and background, ROI, colour bar
 * and drawing size, and lighting. Load copies the view's current settings from the TopoContourForm
 * into the controls, draws the colour-bar preview, and then takes two snapshots, one of the
 * opening values and one of the last applied values. Apply writes every setting under the registry
 * key and then raises the Apply event. OK applies only if something differs from the last-applied
 * snapshot. Cancel copies the opening snapshot back and applies it again. The shown flag keeps the
 * change handlers idle until Load has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Besides the visible dialog, Load creates two more instances of this class that are never
	/// shown. They only hold values in their controls and in their font and spectra fields, for
	/// CopyTo and IsEqual to use.
	/// </summary>
	public class ViewSettingFormContour : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ComboBox comboBoxUnitXY;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxUnitZ;
		/// <summary>
		/// The colour-bar preview. colorBarInitial replaces its Image whenever the spectrum
		/// changes.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxCirculatin;
		private System.Windows.Forms.TextBox textBoxColorBarHeightMin;
		private System.Windows.Forms.TextBox textBoxColorBarHeightMax;
		/// <summary>
		/// Holds the text of the Z unit that the height boxes are currently expressed in, not just
		/// a caption.
		/// </summary>
		private System.Windows.Forms.Label labelColorBarZUint;
		private System.Windows.Forms.CheckBox checkBoxColorBarHeightAuto;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.TabPage tabPageScaleAndBackground;
		private System.Windows.Forms.TabPage tabPagePlot;
		private System.Windows.Forms.TabPage tabPageROI;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numericUpDownScaleLineWidth;
		private System.Windows.Forms.Button buttonScaleFont;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBoxColorBackGround;
		private System.Windows.Forms.PictureBox pictureBoxColorScaleLine;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBoxColorScaleText;
		private System.Windows.Forms.NumericUpDown numericUpDownLineWidthROI;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.PictureBox pictureBoxColorROITag;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.PictureBox pictureBoxColorROILineAndText;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button buttonROIFont;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.NumericUpDown numericUpDownProfileRegionHeight;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown numericUpDownProfileRegionWidth;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TabPage tabPageLight;
		private System.Windows.Forms.CheckBox checkBoxApplyLighting;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.NumericUpDown numericUpDownLightPower;
		private System.Windows.Forms.NumericUpDown numericUpDownLightDiffuse;
		private System.Windows.Forms.NumericUpDown numericUpDownLightSpecularPower;
		private System.Windows.Forms.NumericUpDown numericUpDownLightSpecularCoef;
		private System.Windows.Forms.PictureBox pictureBoxLightColor;
		private System.Windows.Forms.NumericUpDown numericUpDownLightAmbient;
		private System.Windows.Forms.GroupBox groupBoxLightWhole;
		private System.Windows.Forms.ListBox listBoxSpectraSelection;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Designer code. The height boxes start with placeholder texts that do not parse. Load
		/// replaces them on the shown form, and CopyTo replaces them on the snapshots. Handlers
		/// wired here can already fire while controls are being filled, which is why most of them
		/// check shown first.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingFormContour));
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageScaleAndBackground = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pictureBoxColorScaleText = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBoxColorBackGround = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBoxColorScaleLine = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonScaleFont = new System.Windows.Forms.Button();
			this.numericUpDownScaleLineWidth = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxUnitXY = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxUnitZ = new System.Windows.Forms.ComboBox();
			this.tabPageROI = new System.Windows.Forms.TabPage();
			this.numericUpDownLineWidthROI = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.buttonROIFont = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.pictureBoxColorROITag = new System.Windows.Forms.PictureBox();
			this.label13 = new System.Windows.Forms.Label();
			this.pictureBoxColorROILineAndText = new System.Windows.Forms.PictureBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tabPagePlot = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.pictureBoxCirculatin = new System.Windows.Forms.PictureBox();
			this.textBoxColorBarHeightMin = new System.Windows.Forms.TextBox();
			this.textBoxColorBarHeightMax = new System.Windows.Forms.TextBox();
			this.listBoxSpectraSelection = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxColorBarHeightAuto = new System.Windows.Forms.CheckBox();
			this.labelColorBarZUint = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.numericUpDownProfileRegionHeight = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.numericUpDownProfileRegionWidth = new System.Windows.Forms.NumericUpDown();
			this.tabPageLight = new System.Windows.Forms.TabPage();
			this.checkBoxApplyLighting = new System.Windows.Forms.CheckBox();
			this.groupBoxLightWhole = new System.Windows.Forms.GroupBox();
			this.numericUpDownLightAmbient = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.numericUpDownLightSpecularCoef = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.numericUpDownLightSpecularPower = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.pictureBoxLightColor = new System.Windows.Forms.PictureBox();
			this.label18 = new System.Windows.Forms.Label();
			this.numericUpDownLightDiffuse = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.numericUpDownLightPower = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPageScaleAndBackground.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackGround)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleLineWidth)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tabPageROI.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthROI)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROITag)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROILineAndText)).BeginInit();
			this.tabPagePlot.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCirculatin)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionWidth)).BeginInit();
			this.tabPageLight.SuspendLayout();
			this.groupBoxLightWhole.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightAmbient)).BeginInit();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularCoef)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLightColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightDiffuse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightPower)).BeginInit();
			this.SuspendLayout();
			// 
			// btnApply
			// 
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(104, 292);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(80, 23);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApplyOnClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(192, 292);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelOnClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageScaleAndBackground);
			this.tabControl1.Controls.Add(this.tabPageROI);
			this.tabControl1.Controls.Add(this.tabPagePlot);
			this.tabControl1.Controls.Add(this.tabPageLight);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(270, 272);
			this.tabControl1.TabIndex = 3;
			// 
			// tabPageScaleAndBackground
			// 
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox2);
			this.tabPageScaleAndBackground.Controls.Add(this.buttonScaleFont);
			this.tabPageScaleAndBackground.Controls.Add(this.numericUpDownScaleLineWidth);
			this.tabPageScaleAndBackground.Controls.Add(this.label4);
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox1);
			this.tabPageScaleAndBackground.Location = new System.Drawing.Point(4, 22);
			this.tabPageScaleAndBackground.Name = "tabPageScaleAndBackground";
			this.tabPageScaleAndBackground.Size = new System.Drawing.Size(262, 246);
			this.tabPageScaleAndBackground.TabIndex = 0;
			this.tabPageScaleAndBackground.Text = "Scale & Background";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.pictureBoxColorScaleText);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.pictureBoxColorBackGround);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.pictureBoxColorScaleLine);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(16, 48);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(224, 72);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Color";
			// 
			// pictureBoxColorScaleText
			// 
			this.pictureBoxColorScaleText.BackColor = System.Drawing.Color.Black;
			this.pictureBoxColorScaleText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorScaleText.Location = new System.Drawing.Point(168, 21);
			this.pictureBoxColorScaleText.Name = "pictureBoxColorScaleText";
			this.pictureBoxColorScaleText.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorScaleText.TabIndex = 6;
			this.pictureBoxColorScaleText.TabStop = false;
			this.pictureBoxColorScaleText.Click += new System.EventHandler(this.pictureBoxColorScaleText_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(128, 21);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(28, 12);
			this.label7.TabIndex = 1;
			this.label7.Text = "Text";
			// 
			// pictureBoxColorBackGround
			// 
			this.pictureBoxColorBackGround.BackColor = System.Drawing.Color.White;
			this.pictureBoxColorBackGround.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorBackGround.Location = new System.Drawing.Point(96, 48);
			this.pictureBoxColorBackGround.Name = "pictureBoxColorBackGround";
			this.pictureBoxColorBackGround.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorBackGround.TabIndex = 4;
			this.pictureBoxColorBackGround.TabStop = false;
			this.pictureBoxColorBackGround.Click += new System.EventHandler(this.pictureBoxColorBackGround_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 12);
			this.label6.TabIndex = 2;
			this.label6.Text = "Background";
			// 
			// pictureBoxColorScaleLine
			// 
			this.pictureBoxColorScaleLine.BackColor = System.Drawing.Color.Black;
			this.pictureBoxColorScaleLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorScaleLine.Location = new System.Drawing.Point(56, 20);
			this.pictureBoxColorScaleLine.Name = "pictureBoxColorScaleLine";
			this.pictureBoxColorScaleLine.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorScaleLine.TabIndex = 2;
			this.pictureBoxColorScaleLine.TabStop = false;
			this.pictureBoxColorScaleLine.Click += new System.EventHandler(this.pictureBoxColorScaleLine_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "Lines";
			// 
			// buttonScaleFont
			// 
			this.buttonScaleFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonScaleFont.Location = new System.Drawing.Point(152, 14);
			this.buttonScaleFont.Name = "buttonScaleFont";
			this.buttonScaleFont.Size = new System.Drawing.Size(75, 23);
			this.buttonScaleFont.TabIndex = 2;
			this.buttonScaleFont.Text = "&Font";
			this.buttonScaleFont.Click += new System.EventHandler(this.buttonScaleFont_Click);
			// 
			// numericUpDownScaleLineWidth
			// 
			this.numericUpDownScaleLineWidth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownScaleLineWidth.Location = new System.Drawing.Point(88, 16);
			this.numericUpDownScaleLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownScaleLineWidth.Name = "numericUpDownScaleLineWidth";
			this.numericUpDownScaleLineWidth.Size = new System.Drawing.Size(40, 19);
			this.numericUpDownScaleLineWidth.TabIndex = 1;
			this.numericUpDownScaleLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(21, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 12);
			this.label4.TabIndex = 0;
			this.label4.Text = "&Line width";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxUnitXY);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.comboBoxUnitZ);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(16, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 48);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "&Unit";
			// 
			// comboBoxUnitXY
			// 
			this.comboBoxUnitXY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitXY.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm",
            "pm"});
			this.comboBoxUnitXY.Location = new System.Drawing.Point(56, 16);
			this.comboBoxUnitXY.Name = "comboBoxUnitXY";
			this.comboBoxUnitXY.Size = new System.Drawing.Size(50, 20);
			this.comboBoxUnitXY.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "X , Y";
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
			// comboBoxUnitZ
			// 
			this.comboBoxUnitZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitZ.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm",
            "pm"});
			this.comboBoxUnitZ.Location = new System.Drawing.Point(152, 16);
			this.comboBoxUnitZ.Name = "comboBoxUnitZ";
			this.comboBoxUnitZ.Size = new System.Drawing.Size(50, 20);
			this.comboBoxUnitZ.TabIndex = 3;
			this.comboBoxUnitZ.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitZ_SelectedIndexChanged);
			// 
			// tabPageROI
			// 
			this.tabPageROI.Controls.Add(this.numericUpDownLineWidthROI);
			this.tabPageROI.Controls.Add(this.label15);
			this.tabPageROI.Controls.Add(this.buttonROIFont);
			this.tabPageROI.Controls.Add(this.groupBox5);
			this.tabPageROI.Location = new System.Drawing.Point(4, 22);
			this.tabPageROI.Name = "tabPageROI";
			this.tabPageROI.Size = new System.Drawing.Size(262, 246);
			this.tabPageROI.TabIndex = 2;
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
			// buttonROIFont
			// 
			this.buttonROIFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonROIFont.Location = new System.Drawing.Point(168, 16);
			this.buttonROIFont.Name = "buttonROIFont";
			this.buttonROIFont.Size = new System.Drawing.Size(75, 23);
			this.buttonROIFont.TabIndex = 2;
			this.buttonROIFont.Text = "&Font";
			this.buttonROIFont.Click += new System.EventHandler(this.buttonROIFont_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.pictureBoxColorROITag);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.pictureBoxColorROILineAndText);
			this.groupBox5.Controls.Add(this.label14);
			this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox5.Location = new System.Drawing.Point(16, 56);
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
			// tabPagePlot
			// 
			this.tabPagePlot.Controls.Add(this.groupBox4);
			this.tabPagePlot.Controls.Add(this.groupBox3);
			this.tabPagePlot.Location = new System.Drawing.Point(4, 22);
			this.tabPagePlot.Name = "tabPagePlot";
			this.tabPagePlot.Size = new System.Drawing.Size(262, 246);
			this.tabPagePlot.TabIndex = 1;
			this.tabPagePlot.Text = "Plot";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.pictureBoxCirculatin);
			this.groupBox4.Controls.Add(this.textBoxColorBarHeightMin);
			this.groupBox4.Controls.Add(this.textBoxColorBarHeightMax);
			this.groupBox4.Controls.Add(this.listBoxSpectraSelection);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.checkBoxColorBarHeightAuto);
			this.groupBox4.Controls.Add(this.labelColorBarZUint);
			this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox4.Location = new System.Drawing.Point(11, 10);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(232, 160);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "&Color Bar";
			// 
			// pictureBoxCirculatin
			// 
			this.pictureBoxCirculatin.Location = new System.Drawing.Point(96, 32);
			this.pictureBoxCirculatin.Name = "pictureBoxCirculatin";
			this.pictureBoxCirculatin.Size = new System.Drawing.Size(24, 80);
			this.pictureBoxCirculatin.TabIndex = 2;
			this.pictureBoxCirculatin.TabStop = false;
			// 
			// textBoxColorBarHeightMin
			// 
			this.textBoxColorBarHeightMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxColorBarHeightMin.Location = new System.Drawing.Point(136, 104);
			this.textBoxColorBarHeightMin.Name = "textBoxColorBarHeightMin";
			this.textBoxColorBarHeightMin.Size = new System.Drawing.Size(70, 19);
			this.textBoxColorBarHeightMin.TabIndex = 2;
			this.textBoxColorBarHeightMin.Text = "textBoxColorBarHeightMin";
			this.textBoxColorBarHeightMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxColorBarHeightMin_KeyPress);
			this.textBoxColorBarHeightMin.Leave += new System.EventHandler(this.TextBoxColorBarHeightMinOnLeave);
			// 
			// textBoxColorBarHeightMax
			// 
			this.textBoxColorBarHeightMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxColorBarHeightMax.Location = new System.Drawing.Point(136, 24);
			this.textBoxColorBarHeightMax.Name = "textBoxColorBarHeightMax";
			this.textBoxColorBarHeightMax.Size = new System.Drawing.Size(64, 19);
			this.textBoxColorBarHeightMax.TabIndex = 1;
			this.textBoxColorBarHeightMax.Text = "textBoxColorBarHeightMax";
			this.textBoxColorBarHeightMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxColorBarHeightMax_KeyPress);
			this.textBoxColorBarHeightMax.Leave += new System.EventHandler(this.TextBoxColorBarHeightMaxOnLeave);
			// 
			// listBoxSpectraSelection
			// 
			this.listBoxSpectraSelection.ItemHeight = 12;
			this.listBoxSpectraSelection.Items.AddRange(new object[] {
            "Circulation",
            "Glow",
            "Gray"});
			this.listBoxSpectraSelection.Location = new System.Drawing.Point(16, 32);
			this.listBoxSpectraSelection.Name = "listBoxSpectraSelection";
			this.listBoxSpectraSelection.Size = new System.Drawing.Size(64, 88);
			this.listBoxSpectraSelection.TabIndex = 0;
			this.listBoxSpectraSelection.SelectedIndexChanged += new System.EventHandler(this.listBoxSpectraSelection_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(144, 136);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Z , ";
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
			// labelColorBarZUint
			// 
			this.labelColorBarZUint.Location = new System.Drawing.Point(168, 136);
			this.labelColorBarZUint.Name = "labelColorBarZUint";
			this.labelColorBarZUint.Size = new System.Drawing.Size(32, 16);
			this.labelColorBarZUint.TabIndex = 5;
			this.labelColorBarZUint.Text = "um";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.numericUpDownProfileRegionHeight);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.numericUpDownProfileRegionWidth);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(11, 176);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(232, 56);
			this.groupBox3.TabIndex = 1;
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
			// tabPageLight
			// 
			this.tabPageLight.Controls.Add(this.checkBoxApplyLighting);
			this.tabPageLight.Controls.Add(this.groupBoxLightWhole);
			this.tabPageLight.Location = new System.Drawing.Point(4, 22);
			this.tabPageLight.Name = "tabPageLight";
			this.tabPageLight.Size = new System.Drawing.Size(262, 246);
			this.tabPageLight.TabIndex = 3;
			this.tabPageLight.Text = "Light";
			// 
			// checkBoxApplyLighting
			// 
			this.checkBoxApplyLighting.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxApplyLighting.Location = new System.Drawing.Point(24, 14);
			this.checkBoxApplyLighting.Name = "checkBoxApplyLighting";
			this.checkBoxApplyLighting.Size = new System.Drawing.Size(104, 24);
			this.checkBoxApplyLighting.TabIndex = 1;
			this.checkBoxApplyLighting.Text = "&Apply Lighting";
			this.checkBoxApplyLighting.CheckedChanged += new System.EventHandler(this.CheckBoxApplyLightingOnCheckedChanged);
			// 
			// groupBoxLightWhole
			// 
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightAmbient);
			this.groupBoxLightWhole.Controls.Add(this.label17);
			this.groupBoxLightWhole.Controls.Add(this.groupBox7);
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightDiffuse);
			this.groupBoxLightWhole.Controls.Add(this.label11);
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightPower);
			this.groupBoxLightWhole.Controls.Add(this.label10);
			this.groupBoxLightWhole.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLightWhole.Location = new System.Drawing.Point(12, 20);
			this.groupBoxLightWhole.Name = "groupBoxLightWhole";
			this.groupBoxLightWhole.Size = new System.Drawing.Size(241, 214);
			this.groupBoxLightWhole.TabIndex = 0;
			this.groupBoxLightWhole.TabStop = false;
			// 
			// numericUpDownLightAmbient
			// 
			this.numericUpDownLightAmbient.DecimalPlaces = 1;
			this.numericUpDownLightAmbient.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownLightAmbient.Location = new System.Drawing.Point(81, 182);
			this.numericUpDownLightAmbient.Name = "numericUpDownLightAmbient";
			this.numericUpDownLightAmbient.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightAmbient.TabIndex = 6;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label17.Location = new System.Drawing.Point(19, 184);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(47, 12);
			this.label17.TabIndex = 5;
			this.label17.Text = "&Ambient";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.numericUpDownLightSpecularCoef);
			this.groupBox7.Controls.Add(this.label16);
			this.groupBox7.Controls.Add(this.numericUpDownLightSpecularPower);
			this.groupBox7.Controls.Add(this.label12);
			this.groupBox7.Controls.Add(this.pictureBoxLightColor);
			this.groupBox7.Controls.Add(this.label18);
			this.groupBox7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox7.Location = new System.Drawing.Point(12, 86);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(216, 80);
			this.groupBox7.TabIndex = 4;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "&Specular";
			// 
			// numericUpDownLightSpecularCoef
			// 
			this.numericUpDownLightSpecularCoef.DecimalPlaces = 1;
			this.numericUpDownLightSpecularCoef.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownLightSpecularCoef.Location = new System.Drawing.Point(157, 23);
			this.numericUpDownLightSpecularCoef.Name = "numericUpDownLightSpecularCoef";
			this.numericUpDownLightSpecularCoef.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightSpecularCoef.TabIndex = 3;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label16.Location = new System.Drawing.Point(119, 25);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(31, 12);
			this.label16.TabIndex = 2;
			this.label16.Text = "&Coef.";
			// 
			// numericUpDownLightSpecularPower
			// 
			this.numericUpDownLightSpecularPower.DecimalPlaces = 1;
			this.numericUpDownLightSpecularPower.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownLightSpecularPower.Location = new System.Drawing.Point(54, 23);
			this.numericUpDownLightSpecularPower.Name = "numericUpDownLightSpecularPower";
			this.numericUpDownLightSpecularPower.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightSpecularPower.TabIndex = 1;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(12, 25);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(36, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "P&ower";
			// 
			// pictureBoxLightColor
			// 
			this.pictureBoxLightColor.BackColor = System.Drawing.Color.White;
			this.pictureBoxLightColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxLightColor.Location = new System.Drawing.Point(62, 56);
			this.pictureBoxLightColor.Name = "pictureBoxLightColor";
			this.pictureBoxLightColor.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxLightColor.TabIndex = 8;
			this.pictureBoxLightColor.TabStop = false;
			this.pictureBoxLightColor.Click += new System.EventHandler(this.PictureBoxLightColorOnClick);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label18.Location = new System.Drawing.Point(12, 57);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(32, 12);
			this.label18.TabIndex = 4;
			this.label18.Text = "Color";
			// 
			// numericUpDownLightDiffuse
			// 
			this.numericUpDownLightDiffuse.DecimalPlaces = 1;
			this.numericUpDownLightDiffuse.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownLightDiffuse.Location = new System.Drawing.Point(81, 52);
			this.numericUpDownLightDiffuse.Name = "numericUpDownLightDiffuse";
			this.numericUpDownLightDiffuse.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightDiffuse.TabIndex = 3;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(19, 54);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(42, 12);
			this.label11.TabIndex = 2;
			this.label11.Text = "&Diffuse";
			// 
			// numericUpDownLightPower
			// 
			this.numericUpDownLightPower.DecimalPlaces = 1;
			this.numericUpDownLightPower.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDownLightPower.Location = new System.Drawing.Point(81, 23);
			this.numericUpDownLightPower.Name = "numericUpDownLightPower";
			this.numericUpDownLightPower.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightPower.TabIndex = 1;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(19, 26);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(36, 12);
			this.label10.TabIndex = 0;
			this.label10.Text = "&Power";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(16, 292);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// ViewSettingFormContour
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(289, 328);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewSettingFormContour";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "View Settings";
			this.Load += new System.EventHandler(this.MainSettingForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageScaleAndBackground.ResumeLayout(false);
			this.tabPageScaleAndBackground.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackGround)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleLineWidth)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPageROI.ResumeLayout(false);
			this.tabPageROI.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthROI)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROITag)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorROILineAndText)).EndInit();
			this.tabPagePlot.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCirculatin)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownProfileRegionWidth)).EndInit();
			this.tabPageLight.ResumeLayout(false);
			this.groupBoxLightWhole.ResumeLayout(false);
			this.groupBoxLightWhole.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightAmbient)).EndInit();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularCoef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLightColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightDiffuse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightPower)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Raised by ApplyToTopoContourForm with this dialog as sender, after each successful
		/// registry write and after each font applied from a font dialog.
		/// </summary>
		public event EventHandler Apply;

		/// <summary>
		/// Subkey under the current user's hive. WriteRegistry and both font writers open it for
		/// writing, but nothing in this class creates it.
		/// </summary>
		private string strRegKey;
		/// <summary>
		/// Source of every initial value and of the data range used by Auto. SetInitialDialogValues
		/// dereferences it without a null check.
		/// </summary>
		private TopoContourForm contourForm;
		/// <summary>
		/// False until the end of Load. It stays false for the snapshot instances, which never
		/// receive Load.
		/// </summary>
		private bool shown;
		/// <summary>
		/// Selected colour spectrum. It drives both the preview bitmap and the value written to the
		/// registry.
		/// </summary>
		private QuariVex.MyGraphics.SpectraIdentifier spectraID;
		/// <summary>
		/// Null until Load assigns the view's font, so CopyTo or IsEqual on a form that has not
		/// loaded would fail here.
		/// </summary>
		private Font fontScale;
		private Font fontROI;
		/// <summary>
		/// Holds the values the dialog opened with. Cancel compares against it and restores from
		/// it.
		/// </summary>
		private ViewSettingFormContour copyOfThisInitial;
		/// <summary>
		/// Holds the values of the last successful Apply. OK compares against it.
		/// </summary>
		private ViewSettingFormContour copyOfThisLastApplied;

		/// <summary>
		/// Write-only. Registry writes and the snapshots created in Load use this key.
		/// </summary>
		public string RegKey
		{
			// The key is only read when writing, so a change after Load affects later Apply and
			// font writes.
			set { strRegKey = value; }
		}

		/// <summary>
		/// Any other value leaves the current tab. The value 1 selects Plot, which is third in tab
		/// order.
		/// </summary>
		public int PageNo
		{//全体設定から開いたときには１枚目、プロフィールから開いたときには２枚目ページを開く
			set
			{
				// Values other than 0 and 1 match no case and leave the selection alone.
				switch(value)
				{
					case 0:
						tabControl1.SelectedTab = tabPageScaleAndBackground;
						break;
					case 1:
						tabControl1.SelectedTab = tabPagePlot;
						break;
				}
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewSettingFormContour(string regKey, TopoContourForm cf)
		{
			//
			// デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Nothing is read from cf here; the controls are filled only in Load, so a new
			// instance holds designer defaults until Load or CopyTo fills it.
			strRegKey = regKey;
			contourForm = cf;
			shown = false;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned by InitializeComponent, so it stays null and only the
			// base disposal runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Copies every setting from this form into copy, in a fixed order. It is used both to fill
		/// the snapshots and, in the reverse direction, to restore the live form on Cancel. Both
		/// forms use the same designer ranges, so copying the NumericUpDown values cannot fall out
		/// of range.
		/// </summary>
		private void CopyTo(ViewSettingFormContour copy)
		{
			copy.numericUpDownScaleLineWidth.Value = this.numericUpDownScaleLineWidth.Value;
			// A new Font object, so the copy does not share the instance.
			copy.fontScale = new Font(this.fontScale.FontFamily, this.fontScale.SizeInPoints, this.fontScale.Style);
			copy.pictureBoxColorScaleLine.BackColor = this.pictureBoxColorScaleLine.BackColor;
			copy.pictureBoxColorScaleText.BackColor = this.pictureBoxColorScaleText.BackColor;
			copy.pictureBoxColorBackGround.BackColor = this.pictureBoxColorBackGround.BackColor;
			copy.comboBoxUnitXY.SelectedIndex = this.comboBoxUnitXY.SelectedIndex;
			// Keep the Z unit ahead of the height texts. On a shown form, changing the unit
			// rescales the texts and updates the unit label; the lines below then overwrite the
			// texts with the copied values.
			copy.comboBoxUnitZ.SelectedIndex = this.comboBoxUnitZ.SelectedIndex;

			// When copy is the live form, as in the Cancel restore, this also fires its list
			// handler, which sets spectraID and redraws the preview.
			copy.listBoxSpectraSelection.SelectedIndex = this.listBoxSpectraSelection.SelectedIndex;
			// Copied separately because the list handler, which would set it, is inert on the
			// copies.
			copy.spectraID = this.spectraID;
			
			copy.textBoxColorBarHeightMax.Text = this.textBoxColorBarHeightMax.Text;
			copy.textBoxColorBarHeightMin.Text = this.textBoxColorBarHeightMin.Text;
			// Copied after the texts. If this turns Auto on for a shown form, its handler replaces
			// the texts with values taken from the data.
			copy.checkBoxColorBarHeightAuto.Checked = this.checkBoxColorBarHeightAuto.Checked;

			copy.numericUpDownProfileRegionWidth.Value = this.numericUpDownProfileRegionWidth.Value;
			copy.numericUpDownProfileRegionHeight.Value = this.numericUpDownProfileRegionHeight.Value;

			copy.numericUpDownLineWidthROI.Value = this.numericUpDownLineWidthROI.Value;
			copy.fontROI = new Font(this.fontROI.FontFamily, this.fontROI.SizeInPoints, this.fontROI.Style);
			copy.pictureBoxColorROILineAndText.BackColor = this.pictureBoxColorROILineAndText.BackColor;
			copy.pictureBoxColorROITag.BackColor = this.pictureBoxColorROITag.BackColor;
			
			// On the live form this fires the lighting handler, so the group's enabled state
			// follows the restored checkbox.
			copy.checkBoxApplyLighting.Checked = this.checkBoxApplyLighting.Checked;
			copy.numericUpDownLightPower.Value = this.numericUpDownLightPower.Value;
			copy.numericUpDownLightDiffuse.Value = this.numericUpDownLightDiffuse.Value;
			copy.numericUpDownLightSpecularPower.Value = this.numericUpDownLightSpecularPower.Value;
			copy.numericUpDownLightSpecularCoef.Value = this.numericUpDownLightSpecularCoef.Value;
			copy.pictureBoxLightColor.BackColor = pictureBoxLightColor.BackColor;
			copy.numericUpDownLightAmbient.Value = this.numericUpDownLightAmbient.Value;
		}

		/// <summary>
		/// Must check every setting that CopyTo copies. A setting missing here lets OK skip Apply,
		/// or lets Cancel skip the restore, when only that setting changed.
		/// </summary>
		private bool IsEqual(ViewSettingFormContour vsf1, ViewSettingFormContour vsf2)
		{
			// Each setting is compared in the same groups as CopyTo, and the method returns false
			// at the first difference found.
			if(vsf1.numericUpDownScaleLineWidth.Value != vsf2.numericUpDownScaleLineWidth.Value)
				return false;
			// Fonts are compared by family name, size and style, not by reference, because CopyTo
			// always builds new Font objects.
			if(vsf1.fontScale.FontFamily.Name != vsf2.fontScale.FontFamily.Name)
				return false;
			if(vsf1.fontScale.SizeInPoints != vsf2.fontScale.SizeInPoints)
				return false;
			if(vsf1.fontScale.Style != vsf2.fontScale.Style)
				return false;
			if(vsf1.pictureBoxColorScaleLine.BackColor != vsf2.pictureBoxColorScaleLine.BackColor)
				return false;
			if(vsf1.pictureBoxColorScaleText.BackColor != vsf2.pictureBoxColorScaleText.BackColor)
				return false;
			if(vsf1.pictureBoxColorBackGround.BackColor != vsf2.pictureBoxColorBackGround.BackColor)
				return false;
			if(vsf1.comboBoxUnitXY.SelectedIndex != vsf2.comboBoxUnitXY.SelectedIndex)
				return false;
			if(vsf1.comboBoxUnitZ.SelectedIndex != vsf2.comboBoxUnitZ.SelectedIndex)
				return false;

			if(vsf1.listBoxSpectraSelection.SelectedIndex != vsf2.listBoxSpectraSelection.SelectedIndex)
				return false;
			if(vsf1.spectraID != vsf2.spectraID)
				return false;
			
			// Height texts are compared as strings, so "1" and "1.0" count as a change even though
			// they parse to the same number.
			if(vsf1.textBoxColorBarHeightMax.Text != vsf2.textBoxColorBarHeightMax.Text)
				return false;
			if(vsf1.textBoxColorBarHeightMin.Text != vsf2.textBoxColorBarHeightMin.Text)
				return false;
			if(vsf1.checkBoxColorBarHeightAuto.Checked != vsf2.checkBoxColorBarHeightAuto.Checked)
				return false;

			if(vsf1.numericUpDownProfileRegionWidth.Value != vsf2.numericUpDownProfileRegionWidth.Value)
				return false;
			if(vsf1.numericUpDownProfileRegionHeight.Value != vsf2.numericUpDownProfileRegionHeight.Value)
				return false;
			
			if(vsf1.numericUpDownLineWidthROI.Value != vsf2.numericUpDownLineWidthROI.Value)
				return false;
			if(vsf1.fontROI.FontFamily.Name != vsf2.fontROI.FontFamily.Name)
				return false;
			if(vsf1.fontROI.SizeInPoints != vsf2.fontROI.SizeInPoints)
				return false;
			if(vsf1.fontROI.Style != vsf2.fontROI.Style)
				return false;
			if(vsf1.pictureBoxColorROILineAndText.BackColor != vsf2.pictureBoxColorROILineAndText.BackColor)
				return false;
			if(vsf1.pictureBoxColorROITag.BackColor != vsf2.pictureBoxColorROITag.BackColor)
				return false;
			
			if(vsf1.checkBoxApplyLighting.Checked != vsf2.checkBoxApplyLighting.Checked)
				return false;
			if(vsf1.numericUpDownLightPower.Value != vsf2.numericUpDownLightPower.Value)
				return false;
			if(vsf1.numericUpDownLightDiffuse.Value != vsf2.numericUpDownLightDiffuse.Value)
				return false;
			if(vsf1.numericUpDownLightSpecularPower.Value != vsf2.numericUpDownLightSpecularPower.Value)
				return false;
			if(vsf1.numericUpDownLightSpecularCoef.Value != vsf2.numericUpDownLightSpecularCoef.Value)
				return false;
			if(vsf1.pictureBoxLightColor.BackColor != vsf2.pictureBoxLightColor.BackColor)
				return false;
			if(vsf1.numericUpDownLightAmbient.Value != vsf2.numericUpDownLightAmbient.Value)
				return false;

			return true;
		}

		/// <summary>
		/// Fills every control from contourForm's ContourHandle and its settings. It runs only from
		/// Load, while shown is false.
		/// </summary>
		private void SetInitialDialogValues()
		{
			// The unit string must match one of the list items for the drop-down to select it.
			var unitConvert = new QuariVex.MyMath.Unit(contourForm.ContourHandle.UnitXY.Prefix, "m", 1);
			comboBoxUnitXY.Text = unitConvert.FullUnitString;
			unitConvert = new QuariVex.MyMath.Unit(contourForm.ContourHandle.UnitZ.Prefix, "m", 1);
			// With shown still false, the Z unit handler returns early, so selecting the unit here
			// does not rescale the height texts.
			comboBoxUnitZ.Text = unitConvert.FullUnitString;

			// Must follow the reassignment above, so the colour-bar range is expressed in the Z
			// unit rather than the X,Y unit.
			textBoxColorBarHeightMax.Text = Convert.ToString(unitConvert.ConvertFromNone(contourForm.ContourHandle.ColorSpectra.ZMax));
			textBoxColorBarHeightMin.Text = Convert.ToString(unitConvert.ConvertFromNone(contourForm.ContourHandle.ColorSpectra.ZMin));
			// The Auto handler is idle at this point, so the stored max and min stay in the boxes
			// even when Auto is on.
			checkBoxColorBarHeightAuto.Checked = contourForm.IsColorBarHeightAuto;
			
			spectraID = contourForm.ContourHandle.ColorSpectra.KindOfSpectra;
			// The list index is the SpectraIdentifier value, so the item order Circulation, Glow,
			// Gray must match the enum order.
			listBoxSpectraSelection.SelectedIndex = Convert.ToInt32(spectraID);

			// NumericUpDown throws if Value is outside 10 to 5000, so either rectangle must be
			// within that range or Load fails.
			if (contourForm.IsFixedDrawSize)
			{
				// The int widths convert to decimal implicitly. Only the range check described
				// above can make these assignments fail.
				numericUpDownProfileRegionWidth.Value = contourForm.RectWholeDrawInitial.Width;
				numericUpDownProfileRegionHeight.Value = contourForm.RectWholeDrawInitial.Height;
			}
			else
			{
				numericUpDownProfileRegionWidth.Value = contourForm.ContourHandle.RectangleOfContour.Width;
				numericUpDownProfileRegionHeight.Value = contourForm.ContourHandle.RectangleOfContour.Height;
			}

			// The label keeps the last Z unit chosen. The unit-change handler reads it as the old
			// unit before overwriting it.
			labelColorBarZUint.Text = contourForm.ContourHandle.UnitZ.FullUnitString;

			// NumericUpDown keeps its default maximum of 100 and a minimum of 1 here, so a stored
			// line width outside 1 to 100 throws.
			numericUpDownScaleLineWidth.Value = (decimal)contourForm.ContourHandle.Setting.LineWidthPlotEdge;
			pictureBoxColorScaleLine.BackColor = contourForm.ContourHandle.Setting.ColorPlotEdge;
			pictureBoxColorScaleText.BackColor = contourForm.ContourHandle.Setting.ColorText;
			pictureBoxColorBackGround.BackColor = contourForm.ContourHandle.Setting.ColorBackGround;

			numericUpDownLineWidthROI.Value = (decimal)contourForm.ContourHandle.Setting.LineWidthROI;
			pictureBoxColorROILineAndText.BackColor = contourForm.ContourHandle.Setting.ColorROILineAndText;
			pictureBoxColorROITag.BackColor = contourForm.ContourHandle.Setting.ColorROITag;
			
			// These fields take the view's own Font objects. Later font choices replace the
			// reference rather than changing those objects.
			fontScale = contourForm.FontScale;
			fontROI = contourForm.FontROI;
			
			checkBoxApplyLighting.Checked = contourForm.ContourHandle.Setting.DoUseShader;
			// These NumericUpDowns keep the default range of 0 to 100, so a stored shader value
			// outside it throws during Load.
			numericUpDownLightPower.Value = (decimal)contourForm.ContourHandle.Setting.ShaderLightPower;
			pictureBoxLightColor.BackColor = contourForm.ContourHandle.Setting.ShaderColorSpecular;
			numericUpDownLightDiffuse.Value = (decimal)contourForm.ContourHandle.Setting.ShaderCoefDiffuse;
			numericUpDownLightSpecularPower.Value = (decimal)contourForm.ContourHandle.Setting.ShaderSpecularPower;
			numericUpDownLightSpecularCoef.Value = (decimal)contourForm.ContourHandle.Setting.ShaderCoefSpecular;
			numericUpDownLightAmbient.Value = (decimal)contourForm.ContourHandle.Setting.ShaderCoefAmbient;
			// Called directly because the checkbox handler is inert while shown is false.
			ChangeLightValidOnApplyLightingCheckedChanged();
		}

		/// <summary>
		/// Order matters here: fill the controls, draw the preview for the spectraID just read,
		/// take both snapshots, and only then enable the handlers.
		/// </summary>
		private void MainSettingForm_Load(object sender, System.EventArgs e)
		{
			SetInitialDialogValues();

			// Draws the preview for the spectrum set in SetInitialDialogValues.
			colorBarInitial();
			// Both snapshots are separate, never-shown instances of this form, so their shown flag
			// stays false and their change handlers return early when CopyTo fills them.
			copyOfThisInitial = new ViewSettingFormContour(strRegKey, contourForm);
			CopyTo(copyOfThisInitial);
			copyOfThisLastApplied = new ViewSettingFormContour(strRegKey, contourForm);
			CopyTo(copyOfThisLastApplied);
			// Set only after the controls are filled and the snapshots taken, so the unit, Auto,
			// spectra and lighting handlers do not react to the initial values.
			shown = true;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Applies only if something changed since the last Apply. The button's DialogResult
			// closes the dialog after this returns, whatever the outcome.
			if(!IsEqual(this, copyOfThisLastApplied))
			{
				btnApplyOnClick(sender,e);
			}
		}

		/// <summary>
		/// Writes every setting, raises Apply, then records the current values as last applied. The
		/// snapshot is refreshed only on success, so after a failure OK still sees a difference and
		/// tries again.
		/// </summary>
		private void btnApplyOnClick(object sender, System.EventArgs e)
		{
			try
			{
				// Values written before a failure stay in the registry. The view is not told to
				// redraw and the last-applied snapshot is not updated.
				WriteRegistry();
			}
			catch
			{
				MessageBox.Show("Value Invalid!",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			
			// The return value is ignored. The snapshot below is updated whether or not anything
			// is subscribed.
			ApplyToTopoContourForm();

			CopyTo(copyOfThisLastApplied);
		}

		/// <summary>
		/// Also runs when Escape is pressed, because this button is the form's CancelButton. The
		/// button's Cancel DialogResult closes the dialog afterwards. Fonts written straight away
		/// from a font dialog also count as differences, so they are written back too.
		/// </summary>
		private void BtnCancelOnClick(object sender, System.EventArgs e)
		{
			// Compared with the values from when the dialog opened, not with the last Apply, so
			// earlier Applies are undone too.
			if(!IsEqual(this, copyOfThisInitial))
			{
				// The snapshot is copied into the live form. Because shown is true, the unit,
				// list, Auto and lighting handlers react as the CopyTo comments describe.
				copyOfThisInitial.CopyTo(this);
				// Writes the restored values back to the registry and redraws the view.
				btnApplyOnClick(sender,e);
			}
		}

		/// <summary>
		/// Writes every setting under strRegKey in a fixed order. Int values become DWORDs.
		/// RegistryKey.SetValue stores other types, such as decimal, float and bool, as their
		/// string forms.
		/// </summary>
		private void WriteRegistry()
		{
			// The subkey must already exist. Any exception in this method, including a null key,
			// reaches the "Value Invalid!" handler in btnApplyOnClick.
			Microsoft.Win32.RegistryKey  regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKey,true);

			//単位の設定
			QuariVex.MyMath.Unit unitConvertXY = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.none, "m", 1);
			// "m" has no prefix letter. For the other items the first character is the prefix, for
			// example 'm' of "mm" or 'u' of "um".
			if (comboBoxUnitXY.Text != "m")
				unitConvertXY.SetPrefixByString(Convert.ToString(comboBoxUnitXY.Text[0]));
			// The unit prefix is stored as its enum value cast to int, which becomes a DWORD.
			regKey.SetValue(TopoContourForm.STR_REG_KEY_UNIT_XY, (int)unitConvertXY.Prefix);
			
			QuariVex.MyMath.Unit unitConvertZ = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.none, "m", 1);
			if (comboBoxUnitZ.Text != "m")
				unitConvertZ.SetPrefixByString(Convert.ToString(comboBoxUnitZ.Text[0]));
			regKey.SetValue(TopoContourForm.STR_REG_KEY_UNIT_Z, (int)unitConvertZ.Prefix);

			//テクスチャマップの数値反映
			regKey.SetValue(TopoContourForm.STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO, Convert.ToString(checkBoxColorBarHeightAuto.Checked));
			// Stored as the enum's int value, matching the list index mapping used in Load.
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_BAR_HEIGHT_SPECTRA, (int)spectraID);

			// With Auto on, the stored max and min are left as they were.
			if(checkBoxColorBarHeightAuto.Checked == false)
			{
				double unitNormal = unitConvertZ.ConvertFromNone(1);
				// The text is divided by one Z unit and stored in "E" format. For example, 2.5
				// with a unit of 1e-6 is written as "2.500000E-006".
				regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_BAR_HEIGHT_MAX, string.Format("{0:E}", Convert.ToDouble(textBoxColorBarHeightMax.Text) / unitNormal));
				regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_BAR_HEIGHT_MIN, string.Format("{0:E}", Convert.ToDouble(textBoxColorBarHeightMin.Text) / unitNormal));
			}

			//画面描画サイズ反映
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SIZE_CONTOUR_WIDTH, numericUpDownProfileRegionWidth.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SIZE_CONTOUR_HEIGHT, numericUpDownProfileRegionHeight.Value);
			
			regKey.SetValue(TopoContourForm.STR_REG_KEY_LINE_WIDTH_SCALE, numericUpDownScaleLineWidth.Value);
			// ToArgb packs alpha, red, green and blue into one int, stored as a DWORD.
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_SCALE_LINES, pictureBoxColorScaleLine.BackColor.ToArgb());
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_SCALE_TEXT, pictureBoxColorScaleText.BackColor.ToArgb());
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_BACKGROUND, pictureBoxColorBackGround.BackColor.ToArgb());
			
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME, fontScale.Name);
			// Flag combinations are written as names, for example Bold with Italic becomes "Bold,
			// Italic".
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_SCALE_STYLE, fontScale.Style.ToString());		//レジストリにはFontStyleの数値ではない
			// SizeInPoints is a float, so it is stored as a string.
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_SCALE_SIZE, fontScale.SizeInPoints);
			
			regKey.SetValue(TopoContourForm.STR_REG_KEY_LINE_WIDTH_ROI, numericUpDownLineWidthROI.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_ROI_LINE_AND_TEXT, pictureBoxColorROILineAndText.BackColor.ToArgb());
			regKey.SetValue(TopoContourForm.STR_REG_KEY_COLOR_ROI_TAG, pictureBoxColorROITag.BackColor.ToArgb());
			
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME, fontROI.Name);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_ROI_STYLE, fontROI.Style.ToString());		//レジストリにはFontStyleの数値ではない
			regKey.SetValue(TopoContourForm.STR_REG_KEY_FONT_ROI_SIZE, fontROI.SizeInPoints);
			
			// A bool, so it is stored as "True" or "False".
			regKey.SetValue(TopoContourForm.STR_REG_KEY_DO_USE_SHADER, checkBoxApplyLighting.Checked);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_LIGHT_POWER, numericUpDownLightPower.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_COEF_DIFFUSE, numericUpDownLightDiffuse.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_SPECULAR_POWER, numericUpDownLightSpecularPower.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_COEF_SPECULAR, numericUpDownLightSpecularCoef.Value);
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_COLOR_SPECULAR, pictureBoxLightColor.BackColor.ToArgb());
			regKey.SetValue(TopoContourForm.STR_REG_KEY_SHADER_COEF_AMBIENT, numericUpDownLightAmbient.Value);

			// Reached only when every write succeeded. On an exception the key is left for the
			// caller's catch.
			regKey.Close();
		}

		/// <summary>
		/// Rescales both height texts from the unit held in labelColorBarZUint to the newly
		/// selected unit, so they keep describing the same heights.
		/// </summary>
		private void comboBoxUnitZ_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!shown)
				return;

			QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.none, "m", 1);
			if (comboBoxUnitZ.Text != "m")
				unitZ.SetPrefixByString(Convert.ToString(comboBoxUnitZ.Text[0]));
			// The size of one selected unit in metres, for example 1e-9 for nm.
			double unitZNone = unitZ.ConvertToNone(1);
			
			QuariVex.MyMath.Unit unitLast = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.none, "m", 1);
			// The label holds a unit string, so its first letter is read as the prefix, in the
			// same way as the combo text.
			if (labelColorBarZUint.Text != "m")
				unitLast.SetPrefixByString(Convert.ToString(labelColorBarZUint.Text[0]));
			double unitLastNone = unitLast.ConvertToNone(1);
			
			// The ratio of the old unit to the new one, so the same heights read correctly in the
			// new unit. For example, going from um to nm, conv is 1000 and 2.5 becomes 2500.
			double conv = unitLastNone / unitZNone;

			double max = Convert.ToDouble(textBoxColorBarHeightMax.Text) * conv;
			double min = Convert.ToDouble(textBoxColorBarHeightMin.Text) * conv;
			textBoxColorBarHeightMax.Text = Convert.ToString(max);
			textBoxColorBarHeightMin.Text = Convert.ToString(min);

			// Updated last so the next change converts from this unit.
			labelColorBarZUint.Text = comboBoxUnitZ.Text;
		}

		/// <summary>
		/// Only ticking Auto does anything. The texts become the data's Z extremes in the selected
		/// unit. For example, MaxZ 2.5e-6 m with um gives 2.5e-6 / 1e-6 = 2.5 before rounding.
		/// </summary>
		private void checkBoxColorBarHeightAuto_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!shown || contourForm == null)
				return;

			if(checkBoxColorBarHeightAuto.Checked == true)
			{
				// The selected Z unit; "m" keeps no prefix.
				QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.none, "m", 1);
				if (comboBoxUnitZ.Text != "m")
					unitZ.SetPrefixByString(Convert.ToString(comboBoxUnitZ.Text[0]));
				double unitNone = unitZ.ConvertToNone(1);
				// Unticking Auto leaves the recomputed values in place.
				textBoxColorBarHeightMax.Text = Convert.ToString(QuariVex.MyMath.CMyMath.Csfig(contourForm.data.MaxZ / unitNone, 3));
				textBoxColorBarHeightMin.Text = Convert.ToString(QuariVex.MyMath.CMyMath.Csfig(contourForm.data.MinZ / unitNone, 3));
			}
		}

		/// <summary>
		/// Only characters are filtered, not their positions, so text like "1-2.." passes here. The
		/// letter 'e' is rejected, so exponent notation can only arrive by pasting.
		/// </summary>
		private void textBoxColorBarHeightMin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!shown)
				return;

			// Allows digits, backspace, '-' and '.'. Pasted text bypasses this filter, so the
			// Leave handlers validate as well.
			if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b' && e.KeyChar != '-' && e.KeyChar != '.'))
			{
				//e.Handled=trueとすると、キー入力がキャンセルされる
				e.Handled = true;//数字以外の場合には入力を拒否する。
				return;
			}
			else
			{
				// Any accepted key turns Auto off, so the typed value is not replaced by the data
				// range.
				if(checkBoxColorBarHeightAuto.Checked == true)
					checkBoxColorBarHeightAuto.Checked = false;
			}
		}

		private void textBoxColorBarHeightMax_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Max shares Min's filter, including the Auto reset.
			textBoxColorBarHeightMin_KeyPress(sender, e);
		}

		/// <summary>
		/// Keeps spectraID in step with the list once the dialog is live, and redraws the preview
		/// so it shows the chosen spectrum.
		/// </summary>
		private void listBoxSpectraSelection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!shown)
				return;

			// Reverse of the index mapping set when the dialog loads.
			spectraID = (QuariVex.MyGraphics.SpectraIdentifier)listBoxSpectraSelection.SelectedIndex;

			colorBarInitial();
		}

		/// <summary>
		/// Runs when focus leaves the box, even while the dialog is not yet shown, since it has no
		/// shown check.
		/// </summary>
		private void TextBoxColorBarHeightMaxOnLeave(object sender, EventArgs e)
		{
			try
			{
				// The result is discarded; this only checks that the text parses. Empty text fails
				// too, and focus is returned to the box.
				Convert.ToDouble(textBoxColorBarHeightMax.Text);
			}
			catch
			{
				MessageBox.Show("Value Invalid!",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				textBoxColorBarHeightMax.Focus();
				textBoxColorBarHeightMax.SelectAll();
			}
		}

		/// <summary>
		/// Same parse check as the Max box, applied to the Min text.
		/// </summary>
		private void TextBoxColorBarHeightMinOnLeave(object sender, EventArgs e)
		{
			try
			{
				Convert.ToDouble(textBoxColorBarHeightMin.Text);
			}
			catch
			{
				MessageBox.Show("Value Invalid!",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				textBoxColorBarHeightMin.Focus();
				textBoxColorBarHeightMin.SelectAll();
			}
		}

		/// <summary>
		/// Forwards to the shared method only after Load. During Load that method is called
		/// directly.
		/// </summary>
		private void CheckBoxApplyLightingOnCheckedChanged(object sender, EventArgs e)
		{
			if (!shown)
				return;

			ChangeLightValidOnApplyLightingCheckedChanged();
		}

		/// <summary>
		/// The Apply Lighting checkbox sits outside groupBoxLightWhole, so it stays usable while
		/// the light parameters are disabled.
		/// </summary>
		private void ChangeLightValidOnApplyLightingCheckedChanged()
		{
			if (checkBoxApplyLighting.Checked)
			{
				this.groupBoxLightWhole.Enabled = true;
			}
			else
			{
				this.groupBoxLightWhole.Enabled = false;
			}
		}

		/// <summary>
		/// Choosing OK in the font dialog writes the font to the registry straight away, outside
		/// the Apply, OK and Cancel flow.
		/// </summary>
		private void setFontByDialog(ref Font font, string regKeyFamilyName, string regKeyStyle, string regKeySize, EventHandler eh)
		{
			FontDialog fd = new FontDialog();
			fd.ShowColor = false;
			fd.ShowEffects = false;
			fd.Font = font;
			// The dialog's own Apply button calls eh, which writes the font and redraws the view
			// without closing the font dialog.
			fd.Apply += new EventHandler(eh);
			fd.ShowApply = true;

			if (fd.ShowDialog() == DialogResult.OK)
			{
				Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKey, true);
				regKey.SetValue(regKeyFamilyName, fd.Font.Name);
				regKey.SetValue(regKeyStyle, fd.Font.Style.ToString());		//レジストリにはFontStyleの数値ではない
				regKey.SetValue(regKeySize, fd.Font.SizeInPoints);
				regKey.Close();
				font = fd.Font;
			}
			fd.Dispose();
		}

		/// <summary>
		/// Writes one font to the registry, stores it in the target field and raises the Apply
		/// event, all while the font dialog stays open.
		/// </summary>
		private void fontApply(System.Drawing.Font fontDlg, ref Font fontTarget, string regKeyFamilyName, string regKeyStyle, string regKeySize)
		{
			Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKey, true);
			regKey.SetValue(regKeyFamilyName, fontDlg.FontFamily.Name);
			regKey.SetValue(regKeyStyle, fontDlg.Style.ToString());			//レジストリにはFontStyleの数値ではない
			regKey.SetValue(regKeySize, fontDlg.SizeInPoints);
			regKey.Close();
			// Updated before the redraw so the Apply event sees the new font.
			fontTarget = fontDlg;

			ApplyToTopoContourForm();
		}

		private void buttonScaleFont_Click(object sender, System.EventArgs e)
		{
			setFontByDialog(ref fontScale,
				TopoContourForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME,
				TopoContourForm.STR_REG_KEY_FONT_SCALE_STYLE,
				TopoContourForm.STR_REG_KEY_FONT_SCALE_SIZE,
				buttonFontScale_ClickApply);
		}

		private void buttonFontScale_ClickApply(object sender, EventArgs e)
		{
			fontApply(((FontDialog)sender).Font,
				ref fontScale,
				ProAna3D.Topo2DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME,
				ProAna3D.Topo2DForm.STR_REG_KEY_FONT_SCALE_STYLE,
				ProAna3D.Topo2DForm.STR_REG_KEY_FONT_SCALE_SIZE);
		}

		private void buttonROIFont_Click(object sender, System.EventArgs e)
		{
			setFontByDialog(ref fontROI,
				TopoContourForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME,
				TopoContourForm.STR_REG_KEY_FONT_ROI_STYLE,
				TopoContourForm.STR_REG_KEY_FONT_ROI_SIZE,
				btnROIFont_ClickApply);
		}

		private void btnROIFont_ClickApply(object sender, EventArgs e)
		{
			fontApply(((FontDialog)sender).Font,
				ref fontROI,
				TopoContourForm.STR_REG_KEY_FONT_ROI_FAMILY_NAME,
				TopoContourForm.STR_REG_KEY_FONT_ROI_STYLE,
				TopoContourForm.STR_REG_KEY_FONT_ROI_SIZE);
		}

		/// <summary>
		/// Returns the colour unchanged if the dialog is cancelled.
		/// </summary>
		private Color setColorByDialog(Color color)
		{
			ColorDialog cd = new ColorDialog();
			
			// 変数colorの最初の値をダイアログの選択色とする
			cd.Color = color;

			// ダイアログを表示する
			if (cd.ShowDialog() == DialogResult.OK)
			{
				// [OK]が選択された時は、colorに選択された色をセットする
				color = cd.Color;
			}
			cd.Dispose();
			return color;
		}

		/// <summary>
		/// A colour chosen here only changes the swatch. It reaches the registry and the view on
		/// the next Apply or OK.
		/// </summary>
		private void pictureBoxColorScaleLine_Click(object sender, System.EventArgs e)
		{
			pictureBoxColorScaleLine.BackColor = setColorByDialog(pictureBoxColorScaleLine.BackColor);
		}

		private void pictureBoxColorScaleText_Click(object sender, System.EventArgs e)
		{
			pictureBoxColorScaleText.BackColor = setColorByDialog(pictureBoxColorScaleText.BackColor);
		}

		private void pictureBoxColorBackGround_Click(object sender, System.EventArgs e)
		{
			pictureBoxColorBackGround.BackColor = setColorByDialog(pictureBoxColorBackGround.BackColor);
		}

		private void pictureBoxColorROILineAndText_Click(object sender, System.EventArgs e)
		{
			pictureBoxColorROILineAndText.BackColor = setColorByDialog(pictureBoxColorROILineAndText.BackColor);
		}

		private void pictureBoxColorROITag_Click(object sender, System.EventArgs e)
		{
			pictureBoxColorROITag.BackColor = setColorByDialog(pictureBoxColorROITag.BackColor);
		}

		private void PictureBoxLightColorOnClick(object sender, EventArgs e)
		{
			pictureBoxLightColor.BackColor = setColorByDialog(pictureBoxLightColor.BackColor);
		}

		/// <summary>
		/// Builds a new bitmap the size of the preview box, fills it row by row from a ColorSpectra
		/// for spectraID, draws a black border around it, and replaces the box's image.
		/// </summary>
		private void colorBarInitial()
		{
			Bitmap bitmap = new Bitmap(pictureBoxCirculatin.Width, pictureBoxCirculatin.Height);
			Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

			QuariVex.MyGraphics.ColorSpectra colorSpectra = new QuariVex.MyGraphics.ColorSpectra(this.spectraID, bitmap.Height, 0);
			// Row i is drawn at y = Height - i, so Z = 1 is the bottom row and Z = Height is the
			// top. For an 80-pixel box, the rows run from y = 79 up to y = 0.
			for(int i=1; i<=bitmap.Height; i++)
			{
				Pen pen = new Pen(colorSpectra.GetColorByZ(i), 1);
				graphics.DrawLine(pen, 0, bitmap.Height-i, bitmap.Width, bitmap.Height-i);
			}

			Pen penRect = new Pen(System.Drawing.Color.Black, 1);
			// Width-1 and Height-1 keep the border inside the bitmap.
			graphics.DrawRectangle(penRect, 0,0, bitmap.Width-1, bitmap.Height-1);

			pictureBoxCirculatin.Image = bitmap;
		}

		/// <summary>
		/// Returns false when nothing is subscribed to Apply. In that case the view is not redrawn,
		/// but the registry has already been written.
		/// </summary>
		private bool ApplyToTopoContourForm()
		{
			// Every handler subscribed to Apply runs synchronously before this returns.
			if (Apply != null)
				Apply(this, new EventArgs());
			else
				return false;
			return true;
		}
	}
}

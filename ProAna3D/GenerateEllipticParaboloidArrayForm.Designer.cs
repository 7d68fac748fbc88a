namespace ProAna3D {
    partial class GenerateEllipticParaboloidArrayForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateEllipticParaboloidArrayForm));
            this.groupBoxDataNum = new System.Windows.Forms.GroupBox();
            this.numericUpDownDataNumY = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownDataNumX = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelUnitDataPitchX = new System.Windows.Forms.Label();
            this.numericUpDownDataPitchY = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownDataPitchX = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelUnitDataPitchY = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxInvalidateBasePlane = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButtonOriginData = new System.Windows.Forms.RadioButton();
            this.radioButtonOriginCenter = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonPits = new System.Windows.Forms.RadioButton();
            this.radioButtonBumps = new System.Windows.Forms.RadioButton();
            this.labelUnitBaseHeight = new System.Windows.Forms.Label();
            this.numericUpDownZOfBasePlane = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.numericUpDownNy = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDownNx = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.labelUnitDy = new System.Windows.Forms.Label();
            this.labelUnitY0 = new System.Windows.Forms.Label();
            this.numericUpDownDy = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.numericUpDownY0 = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.labelUnitDx = new System.Windows.Forms.Label();
            this.labelUnitX0 = new System.Windows.Forms.Label();
            this.numericUpDownDx = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.labelUnitZh = new System.Windows.Forms.Label();
            this.numericUpDownZh = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.labelUnitRy = new System.Windows.Forms.Label();
            this.labelUnitRx = new System.Windows.Forms.Label();
            this.numericUpDownRy = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownRx = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBoxDataNum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumX)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchX)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZOfBasePlane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRx)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxDataNum
            // 
            this.groupBoxDataNum.Controls.Add(this.numericUpDownDataNumY);
            this.groupBoxDataNum.Controls.Add(this.label2);
            this.groupBoxDataNum.Controls.Add(this.numericUpDownDataNumX);
            this.groupBoxDataNum.Controls.Add(this.label1);
            this.groupBoxDataNum.Location = new System.Drawing.Point(12, 12);
            this.groupBoxDataNum.Name = "groupBoxDataNum";
            this.groupBoxDataNum.Size = new System.Drawing.Size(266, 56);
            this.groupBoxDataNum.TabIndex = 0;
            this.groupBoxDataNum.TabStop = false;
            this.groupBoxDataNum.Text = "Number of Data";
            // 
            // numericUpDownDataNumY
            // 
            this.numericUpDownDataNumY.Location = new System.Drawing.Point(150, 23);
            this.numericUpDownDataNumY.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownDataNumY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDataNumY.Name = "numericUpDownDataNumY";
            this.numericUpDownDataNumY.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataNumY.TabIndex = 3;
            this.numericUpDownDataNumY.ThousandsSeparator = true;
            this.numericUpDownDataNumY.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(124, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "y";
            // 
            // numericUpDownDataNumX
            // 
            this.numericUpDownDataNumX.Location = new System.Drawing.Point(37, 23);
            this.numericUpDownDataNumX.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownDataNumX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDataNumX.Name = "numericUpDownDataNumX";
            this.numericUpDownDataNumX.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataNumX.TabIndex = 1;
            this.numericUpDownDataNumX.ThousandsSeparator = true;
            this.numericUpDownDataNumX.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "x";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelUnitDataPitchY);
            this.groupBox1.Controls.Add(this.labelUnitDataPitchX);
            this.groupBox1.Controls.Add(this.numericUpDownDataPitchY);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numericUpDownDataPitchX);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(12, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(287, 56);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Pitch";
            // 
            // labelUnitDataPitchX
            // 
            this.labelUnitDataPitchX.AutoSize = true;
            this.labelUnitDataPitchX.Location = new System.Drawing.Point(100, 25);
            this.labelUnitDataPitchX.Name = "labelUnitDataPitchX";
            this.labelUnitDataPitchX.Size = new System.Drawing.Size(24, 12);
            this.labelUnitDataPitchX.TabIndex = 2;
            this.labelUnitDataPitchX.Text = "unit";
            // 
            // numericUpDownDataPitchY
            // 
            this.numericUpDownDataPitchY.DecimalPlaces = 3;
            this.numericUpDownDataPitchY.Location = new System.Drawing.Point(171, 23);
            this.numericUpDownDataPitchY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownDataPitchY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownDataPitchY.Name = "numericUpDownDataPitchY";
            this.numericUpDownDataPitchY.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataPitchY.TabIndex = 4;
            this.numericUpDownDataPitchY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "y";
            // 
            // numericUpDownDataPitchX
            // 
            this.numericUpDownDataPitchX.DecimalPlaces = 3;
            this.numericUpDownDataPitchX.Location = new System.Drawing.Point(36, 23);
            this.numericUpDownDataPitchX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownDataPitchX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownDataPitchX.Name = "numericUpDownDataPitchX";
            this.numericUpDownDataPitchX.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataPitchX.TabIndex = 1;
            this.numericUpDownDataPitchX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "x";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Location = new System.Drawing.Point(25, 560);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(75, 23);
            this.buttonGenerate.TabIndex = 5;
            this.buttonGenerate.Text = "&Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.ButtonGenerateOnClick);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(133, 560);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseOnClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 526);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "Name";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(49, 523);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(398, 19);
            this.textBoxName.TabIndex = 4;
            // 
            // labelUnitDataPitchY
            // 
            this.labelUnitDataPitchY.AutoSize = true;
            this.labelUnitDataPitchY.Location = new System.Drawing.Point(242, 25);
            this.labelUnitDataPitchY.Name = "labelUnitDataPitchY";
            this.labelUnitDataPitchY.Size = new System.Drawing.Size(24, 12);
            this.labelUnitDataPitchY.TabIndex = 5;
            this.labelUnitDataPitchY.Text = "unit";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox2);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Controls.Add(this.checkBoxInvalidateBasePlane);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.labelUnitBaseHeight);
            this.groupBox2.Controls.Add(this.numericUpDownZOfBasePlane);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.numericUpDownNy);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.numericUpDownNx);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.labelUnitDy);
            this.groupBox2.Controls.Add(this.labelUnitY0);
            this.groupBox2.Controls.Add(this.numericUpDownDy);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.numericUpDownY0);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.labelUnitDx);
            this.groupBox2.Controls.Add(this.labelUnitX0);
            this.groupBox2.Controls.Add(this.numericUpDownDx);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.numericUpDownX0);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.labelUnitZh);
            this.groupBox2.Controls.Add(this.numericUpDownZh);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.labelUnitRy);
            this.groupBox2.Controls.Add(this.labelUnitRx);
            this.groupBox2.Controls.Add(this.numericUpDownRy);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.numericUpDownRx);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new System.Drawing.Point(12, 171);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(435, 328);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Elliptic Paraboloid Array";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(234, 29);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(194, 54);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 34;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(215, 54);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxInvalidateBasePlane
            // 
            this.checkBoxInvalidateBasePlane.AutoSize = true;
            this.checkBoxInvalidateBasePlane.Location = new System.Drawing.Point(293, 229);
            this.checkBoxInvalidateBasePlane.Name = "checkBoxInvalidateBasePlane";
            this.checkBoxInvalidateBasePlane.Size = new System.Drawing.Size(135, 16);
            this.checkBoxInvalidateBasePlane.TabIndex = 30;
            this.checkBoxInvalidateBasePlane.Text = "Invalidate Base Plane";
            this.checkBoxInvalidateBasePlane.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButtonOriginData);
            this.groupBox4.Controls.Add(this.radioButtonOriginCenter);
            this.groupBox4.Location = new System.Drawing.Point(166, 262);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(253, 55);
            this.groupBox4.TabIndex = 32;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Origin";
            // 
            // radioButtonOriginData
            // 
            this.radioButtonOriginData.AutoSize = true;
            this.radioButtonOriginData.Location = new System.Drawing.Point(85, 23);
            this.radioButtonOriginData.Name = "radioButtonOriginData";
            this.radioButtonOriginData.Size = new System.Drawing.Size(154, 16);
            this.radioButtonOriginData.TabIndex = 1;
            this.radioButtonOriginData.Text = "Origin of Data Coordinate";
            this.radioButtonOriginData.UseVisualStyleBackColor = true;
            // 
            // radioButtonOriginCenter
            // 
            this.radioButtonOriginCenter.AutoSize = true;
            this.radioButtonOriginCenter.Checked = true;
            this.radioButtonOriginCenter.Location = new System.Drawing.Point(12, 23);
            this.radioButtonOriginCenter.Name = "radioButtonOriginCenter";
            this.radioButtonOriginCenter.Size = new System.Drawing.Size(57, 16);
            this.radioButtonOriginCenter.TabIndex = 0;
            this.radioButtonOriginCenter.TabStop = true;
            this.radioButtonOriginCenter.Text = "Center";
            this.radioButtonOriginCenter.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonPits);
            this.groupBox3.Controls.Add(this.radioButtonBumps);
            this.groupBox3.Location = new System.Drawing.Point(19, 262);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(134, 55);
            this.groupBox3.TabIndex = 31;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Feature";
            // 
            // radioButtonPits
            // 
            this.radioButtonPits.AutoSize = true;
            this.radioButtonPits.Location = new System.Drawing.Point(85, 23);
            this.radioButtonPits.Name = "radioButtonPits";
            this.radioButtonPits.Size = new System.Drawing.Size(43, 16);
            this.radioButtonPits.TabIndex = 1;
            this.radioButtonPits.Text = "Pits";
            this.radioButtonPits.UseVisualStyleBackColor = true;
            // 
            // radioButtonBumps
            // 
            this.radioButtonBumps.AutoSize = true;
            this.radioButtonBumps.Checked = true;
            this.radioButtonBumps.Location = new System.Drawing.Point(12, 23);
            this.radioButtonBumps.Name = "radioButtonBumps";
            this.radioButtonBumps.Size = new System.Drawing.Size(58, 16);
            this.radioButtonBumps.TabIndex = 0;
            this.radioButtonBumps.TabStop = true;
            this.radioButtonBumps.Text = "Bumps";
            this.radioButtonBumps.UseVisualStyleBackColor = true;
            // 
            // labelUnitBaseHeight
            // 
            this.labelUnitBaseHeight.AutoSize = true;
            this.labelUnitBaseHeight.Location = new System.Drawing.Point(170, 229);
            this.labelUnitBaseHeight.Name = "labelUnitBaseHeight";
            this.labelUnitBaseHeight.Size = new System.Drawing.Size(97, 12);
            this.labelUnitBaseHeight.TabIndex = 29;
            this.labelUnitBaseHeight.Text = "unitZAtBasePlane";
            // 
            // numericUpDownZOfBasePlane
            // 
            this.numericUpDownZOfBasePlane.DecimalPlaces = 3;
            this.numericUpDownZOfBasePlane.Location = new System.Drawing.Point(103, 227);
            this.numericUpDownZOfBasePlane.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownZOfBasePlane.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownZOfBasePlane.Name = "numericUpDownZAtBasePlane";
            this.numericUpDownZOfBasePlane.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownZOfBasePlane.TabIndex = 28;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(16, 229);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(84, 12);
            this.label16.TabIndex = 27;
            this.label16.Text = "Base Plane; z =";
            // 
            // numericUpDownNy
            // 
            this.numericUpDownNy.Location = new System.Drawing.Point(305, 191);
            this.numericUpDownNy.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownNy.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNy.Name = "numericUpDownNy";
            this.numericUpDownNy.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownNy.TabIndex = 26;
            this.numericUpDownNy.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(285, 193);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 25;
            this.label10.Text = "ny";
            // 
            // numericUpDownNx
            // 
            this.numericUpDownNx.Location = new System.Drawing.Point(305, 152);
            this.numericUpDownNx.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownNx.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNx.Name = "numericUpDownNx";
            this.numericUpDownNx.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownNx.TabIndex = 17;
            this.numericUpDownNx.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(285, 154);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "nx";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(164, 198);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(11, 12);
            this.label14.TabIndex = 22;
            this.label14.Text = "y";
            // 
            // labelUnitDy
            // 
            this.labelUnitDy.AutoSize = true;
            this.labelUnitDy.Location = new System.Drawing.Point(243, 193);
            this.labelUnitDy.Name = "labelUnitDy";
            this.labelUnitDy.Size = new System.Drawing.Size(24, 12);
            this.labelUnitDy.TabIndex = 24;
            this.labelUnitDy.Text = "unit";
            // 
            // labelUnitY0
            // 
            this.labelUnitY0.AutoSize = true;
            this.labelUnitY0.Location = new System.Drawing.Point(104, 193);
            this.labelUnitY0.Name = "labelUnitY0";
            this.labelUnitY0.Size = new System.Drawing.Size(24, 12);
            this.labelUnitY0.TabIndex = 20;
            this.labelUnitY0.Tag = "";
            this.labelUnitY0.Text = "unit";
            // 
            // numericUpDownDy
            // 
            this.numericUpDownDy.DecimalPlaces = 3;
            this.numericUpDownDy.Location = new System.Drawing.Point(175, 191);
            this.numericUpDownDy.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownDy.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownDy.Name = "numericUpDownDy";
            this.numericUpDownDy.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownDy.TabIndex = 23;
            this.numericUpDownDy.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label17.Location = new System.Drawing.Point(153, 193);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(14, 15);
            this.label17.TabIndex = 21;
            this.label17.Text = "D";
            // 
            // numericUpDownY0
            // 
            this.numericUpDownY0.DecimalPlaces = 3;
            this.numericUpDownY0.Location = new System.Drawing.Point(37, 191);
            this.numericUpDownY0.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownY0.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownY0.Name = "numericUpDownY0";
            this.numericUpDownY0.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownY0.TabIndex = 19;
            this.numericUpDownY0.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(17, 193);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 12);
            this.label18.TabIndex = 18;
            this.label18.Text = "y0";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(164, 159);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(11, 12);
            this.label13.TabIndex = 13;
            this.label13.Text = "x";
            // 
            // labelUnitDx
            // 
            this.labelUnitDx.AutoSize = true;
            this.labelUnitDx.Location = new System.Drawing.Point(243, 154);
            this.labelUnitDx.Name = "labelUnitDx";
            this.labelUnitDx.Size = new System.Drawing.Size(24, 12);
            this.labelUnitDx.TabIndex = 15;
            this.labelUnitDx.Text = "unit";
            // 
            // labelUnitX0
            // 
            this.labelUnitX0.AutoSize = true;
            this.labelUnitX0.Location = new System.Drawing.Point(104, 154);
            this.labelUnitX0.Name = "labelUnitX0";
            this.labelUnitX0.Size = new System.Drawing.Size(24, 12);
            this.labelUnitX0.TabIndex = 11;
            this.labelUnitX0.Tag = "";
            this.labelUnitX0.Text = "unit";
            // 
            // numericUpDownDx
            // 
            this.numericUpDownDx.DecimalPlaces = 3;
            this.numericUpDownDx.Location = new System.Drawing.Point(175, 152);
            this.numericUpDownDx.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownDx.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownDx.Name = "numericUpDownDx";
            this.numericUpDownDx.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownDx.TabIndex = 14;
            this.numericUpDownDx.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label11.Location = new System.Drawing.Point(153, 154);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 15);
            this.label11.TabIndex = 12;
            this.label11.Text = "D";
            // 
            // numericUpDownX0
            // 
            this.numericUpDownX0.DecimalPlaces = 3;
            this.numericUpDownX0.Location = new System.Drawing.Point(37, 152);
            this.numericUpDownX0.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownX0.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownX0.Name = "numericUpDownX0";
            this.numericUpDownX0.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownX0.TabIndex = 10;
            this.numericUpDownX0.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 154);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 9;
            this.label12.Text = "x0";
            // 
            // labelUnitZh
            // 
            this.labelUnitZh.AutoSize = true;
            this.labelUnitZh.Location = new System.Drawing.Point(371, 115);
            this.labelUnitZh.Name = "labelUnitZh";
            this.labelUnitZh.Size = new System.Drawing.Size(24, 12);
            this.labelUnitZh.TabIndex = 8;
            this.labelUnitZh.Text = "unit";
            // 
            // numericUpDownZh
            // 
            this.numericUpDownZh.DecimalPlaces = 3;
            this.numericUpDownZh.Location = new System.Drawing.Point(304, 113);
            this.numericUpDownZh.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownZh.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownZh.Name = "numericUpDownZh";
            this.numericUpDownZh.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownZh.TabIndex = 7;
            this.numericUpDownZh.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(284, 115);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "zh";
            // 
            // labelUnitRy
            // 
            this.labelUnitRy.AutoSize = true;
            this.labelUnitRy.Location = new System.Drawing.Point(242, 115);
            this.labelUnitRy.Name = "labelUnitRy";
            this.labelUnitRy.Size = new System.Drawing.Size(24, 12);
            this.labelUnitRy.TabIndex = 5;
            this.labelUnitRy.Text = "unit";
            // 
            // labelUnitRx
            // 
            this.labelUnitRx.AutoSize = true;
            this.labelUnitRx.Location = new System.Drawing.Point(103, 115);
            this.labelUnitRx.Name = "labelUnitRx";
            this.labelUnitRx.Size = new System.Drawing.Size(24, 12);
            this.labelUnitRx.TabIndex = 2;
            this.labelUnitRx.Text = "unit";
            // 
            // numericUpDownRy
            // 
            this.numericUpDownRy.DecimalPlaces = 3;
            this.numericUpDownRy.Location = new System.Drawing.Point(174, 113);
            this.numericUpDownRy.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownRy.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownRy.Name = "numericUpDownRy";
            this.numericUpDownRy.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownRy.TabIndex = 4;
            this.numericUpDownRy.Value = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(155, 115);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "Ry";
            // 
            // numericUpDownRx
            // 
            this.numericUpDownRx.DecimalPlaces = 3;
            this.numericUpDownRx.Location = new System.Drawing.Point(36, 113);
            this.numericUpDownRx.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownRx.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.numericUpDownRx.Name = "numericUpDownRx";
            this.numericUpDownRx.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownRx.TabIndex = 1;
            this.numericUpDownRx.Value = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 115);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(19, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "Rx";
            // 
            // GenerateEllipticParaboloidArrayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 602);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxDataNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GenerateEllipticParaboloidArrayForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Elliptic Paraboloid Array";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.OnShown);
            this.groupBoxDataNum.ResumeLayout(false);
            this.groupBoxDataNum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumX)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchX)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZOfBasePlane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRx)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxDataNum;
        private System.Windows.Forms.NumericUpDown numericUpDownDataNumY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownDataNumX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numericUpDownDataPitchY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownDataPitchX;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelUnitDataPitchX;
        private System.Windows.Forms.Label labelUnitDataPitchY;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelUnitRy;
        private System.Windows.Forms.Label labelUnitRx;
        private System.Windows.Forms.NumericUpDown numericUpDownRy;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDownRx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelUnitZh;
        private System.Windows.Forms.NumericUpDown numericUpDownZh;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label labelUnitDy;
        private System.Windows.Forms.Label labelUnitY0;
        private System.Windows.Forms.NumericUpDown numericUpDownDy;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numericUpDownY0;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labelUnitDx;
        private System.Windows.Forms.Label labelUnitX0;
        private System.Windows.Forms.NumericUpDown numericUpDownDx;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDownX0;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownNx;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownNy;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labelUnitBaseHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownZOfBasePlane;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonPits;
        private System.Windows.Forms.RadioButton radioButtonBumps;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioButtonOriginData;
        private System.Windows.Forms.RadioButton radioButtonOriginCenter;
        private System.Windows.Forms.CheckBox checkBoxInvalidateBasePlane;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}

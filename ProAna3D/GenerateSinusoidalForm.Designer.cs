namespace ProAna3D
{
    partial class GenerateSinusoidalForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateSinusoidalForm));
            this.groupBoxDataNum = new System.Windows.Forms.GroupBox();
            this.numericUpDownDataNumY = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownDataNumX = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelUnitDataPitchY = new System.Windows.Forms.Label();
            this.labelUnitDataPitchX = new System.Windows.Forms.Label();
            this.numericUpDownDataPitchY = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownDataPitchX = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.groupBoxEqn = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.labelUnitY0 = new System.Windows.Forms.Label();
            this.numericUpDownY0 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.labelUnitX0 = new System.Windows.Forms.Label();
            this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.labelUnitLambdaY = new System.Windows.Forms.Label();
            this.numericUpDownLambdaY = new System.Windows.Forms.NumericUpDown();
            this.labelUnitLambdaX = new System.Windows.Forms.Label();
            this.numericUpDownLambdaX = new System.Windows.Forms.NumericUpDown();
            this.labelUnitA = new System.Windows.Forms.Label();
            this.numericUpDownA = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBoxEqn = new System.Windows.Forms.PictureBox();
            this.groupBoxDataNum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumX)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchX)).BeginInit();
            this.groupBoxEqn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLambdaY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLambdaX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEqn)).BeginInit();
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
            this.numericUpDownDataNumY.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownDataNumY.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDataNumY.Name = "numericUpDownDataNumY";
            this.numericUpDownDataNumY.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataNumY.TabIndex = 3;
            this.numericUpDownDataNumY.ThousandsSeparator = true;
            this.numericUpDownDataNumY.Value = new decimal(new int[] { 256, 0, 0, 0 });
            this.numericUpDownDataNumY.ValueChanged += new System.EventHandler(this.numericUpDownDataNumY_ValueChanged);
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
            this.numericUpDownDataNumX.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownDataNumX.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numericUpDownDataNumX.Name = "numericUpDownDataNumX";
            this.numericUpDownDataNumX.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataNumX.TabIndex = 1;
            this.numericUpDownDataNumX.ThousandsSeparator = true;
            this.numericUpDownDataNumX.Value = new decimal(new int[] { 256, 0, 0, 0 });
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
            // labelUnitDataPitchY
            // 
            this.labelUnitDataPitchY.AutoSize = true;
            this.labelUnitDataPitchY.Location = new System.Drawing.Point(242, 25);
            this.labelUnitDataPitchY.Name = "labelUnitDataPitchY";
            this.labelUnitDataPitchY.Size = new System.Drawing.Size(24, 12);
            this.labelUnitDataPitchY.TabIndex = 5;
            this.labelUnitDataPitchY.Text = "unit";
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
            this.numericUpDownDataPitchY.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownDataPitchY.Minimum = new decimal(new int[] { 1, 0, 0, 589824 });
            this.numericUpDownDataPitchY.Name = "numericUpDownDataPitchY";
            this.numericUpDownDataPitchY.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataPitchY.TabIndex = 4;
            this.numericUpDownDataPitchY.Value = new decimal(new int[] { 10, 0, 0, 0 });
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
            this.numericUpDownDataPitchX.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownDataPitchX.Minimum = new decimal(new int[] { 1, 0, 0, 589824 });
            this.numericUpDownDataPitchX.Name = "numericUpDownDataPitchX";
            this.numericUpDownDataPitchX.Size = new System.Drawing.Size(58, 19);
            this.numericUpDownDataPitchX.TabIndex = 1;
            this.numericUpDownDataPitchX.Value = new decimal(new int[] { 10, 0, 0, 0 });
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
            this.buttonGenerate.Location = new System.Drawing.Point(25, 456);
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
            this.buttonClose.Location = new System.Drawing.Point(133, 456);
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
            this.label5.Location = new System.Drawing.Point(7, 422);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "Name";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(49, 419);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(398, 19);
            this.textBoxName.TabIndex = 4;
            // 
            // groupBoxEqn
            // 
            this.groupBoxEqn.Controls.Add(this.label18);
            this.groupBoxEqn.Controls.Add(this.label13);
            this.groupBoxEqn.Controls.Add(this.label12);
            this.groupBoxEqn.Controls.Add(this.label11);
            this.groupBoxEqn.Controls.Add(this.labelUnitY0);
            this.groupBoxEqn.Controls.Add(this.numericUpDownY0);
            this.groupBoxEqn.Controls.Add(this.label7);
            this.groupBoxEqn.Controls.Add(this.labelUnitX0);
            this.groupBoxEqn.Controls.Add(this.numericUpDownX0);
            this.groupBoxEqn.Controls.Add(this.label10);
            this.groupBoxEqn.Controls.Add(this.pictureBoxEqn);
            this.groupBoxEqn.Controls.Add(this.labelUnitLambdaY);
            this.groupBoxEqn.Controls.Add(this.numericUpDownLambdaY);
            this.groupBoxEqn.Controls.Add(this.labelUnitLambdaX);
            this.groupBoxEqn.Controls.Add(this.numericUpDownLambdaX);
            this.groupBoxEqn.Controls.Add(this.labelUnitA);
            this.groupBoxEqn.Controls.Add(this.numericUpDownA);
            this.groupBoxEqn.Controls.Add(this.label9);
            this.groupBoxEqn.Location = new System.Drawing.Point(12, 171);
            this.groupBoxEqn.Name = "groupBoxEqn";
            this.groupBoxEqn.Size = new System.Drawing.Size(435, 233);
            this.groupBoxEqn.TabIndex = 2;
            this.groupBoxEqn.TabStop = false;
            this.groupBoxEqn.Text = "Orthogonal Sinusoidal Surface";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(155, 156);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(11, 12);
            this.label18.TabIndex = 8;
            this.label18.Text = "y";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label13.Location = new System.Drawing.Point(147, 154);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 15);
            this.label13.TabIndex = 7;
            this.label13.Text = "l";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(22, 156);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "x";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label11.Location = new System.Drawing.Point(14, 153);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 15);
            this.label11.TabIndex = 3;
            this.label11.Text = "l";
            // 
            // labelUnitY0
            // 
            this.labelUnitY0.AutoSize = true;
            this.labelUnitY0.Location = new System.Drawing.Point(238, 193);
            this.labelUnitY0.Name = "labelUnitY0";
            this.labelUnitY0.Size = new System.Drawing.Size(24, 12);
            this.labelUnitY0.TabIndex = 16;
            this.labelUnitY0.Tag = "";
            this.labelUnitY0.Text = "unit";
            // 
            // numericUpDownY0
            // 
            this.numericUpDownY0.DecimalPlaces = 3;
            this.numericUpDownY0.Location = new System.Drawing.Point(171, 191);
            this.numericUpDownY0.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownY0.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownY0.Name = "numericUpDownY0";
            this.numericUpDownY0.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownY0.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(151, 193);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "y0";
            // 
            // labelUnitX0
            // 
            this.labelUnitX0.AutoSize = true;
            this.labelUnitX0.Location = new System.Drawing.Point(104, 193);
            this.labelUnitX0.Name = "labelUnitX0";
            this.labelUnitX0.Size = new System.Drawing.Size(24, 12);
            this.labelUnitX0.TabIndex = 13;
            this.labelUnitX0.Tag = "";
            this.labelUnitX0.Text = "unit";
            // 
            // numericUpDownX0
            // 
            this.numericUpDownX0.DecimalPlaces = 3;
            this.numericUpDownX0.Location = new System.Drawing.Point(37, 191);
            this.numericUpDownX0.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownX0.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownX0.Name = "numericUpDownX0";
            this.numericUpDownX0.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownX0.TabIndex = 12;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 193);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 11;
            this.label10.Text = "x0";
            // 
            // labelUnitLambdaY
            // 
            this.labelUnitLambdaY.AutoSize = true;
            this.labelUnitLambdaY.Location = new System.Drawing.Point(238, 154);
            this.labelUnitLambdaY.Name = "labelUnitLambdaY";
            this.labelUnitLambdaY.Size = new System.Drawing.Size(24, 12);
            this.labelUnitLambdaY.TabIndex = 10;
            this.labelUnitLambdaY.Tag = "";
            this.labelUnitLambdaY.Text = "unit";
            // 
            // numericUpDownLambdaY
            // 
            this.numericUpDownLambdaY.DecimalPlaces = 3;
            this.numericUpDownLambdaY.Location = new System.Drawing.Point(171, 152);
            this.numericUpDownLambdaY.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownLambdaY.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownLambdaY.Name = "numericUpDownLambdaY";
            this.numericUpDownLambdaY.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownLambdaY.TabIndex = 9;
            this.numericUpDownLambdaY.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // labelUnitLambdaX
            // 
            this.labelUnitLambdaX.AutoSize = true;
            this.labelUnitLambdaX.Location = new System.Drawing.Point(104, 154);
            this.labelUnitLambdaX.Name = "labelUnitLambdaX";
            this.labelUnitLambdaX.Size = new System.Drawing.Size(24, 12);
            this.labelUnitLambdaX.TabIndex = 6;
            this.labelUnitLambdaX.Tag = "";
            this.labelUnitLambdaX.Text = "unit";
            // 
            // numericUpDownLambdaX
            // 
            this.numericUpDownLambdaX.DecimalPlaces = 3;
            this.numericUpDownLambdaX.Location = new System.Drawing.Point(37, 152);
            this.numericUpDownLambdaX.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownLambdaX.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownLambdaX.Name = "numericUpDownLambdaX";
            this.numericUpDownLambdaX.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownLambdaX.TabIndex = 5;
            this.numericUpDownLambdaX.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // labelUnitA
            // 
            this.labelUnitA.AutoSize = true;
            this.labelUnitA.Location = new System.Drawing.Point(103, 115);
            this.labelUnitA.Name = "labelUnitA";
            this.labelUnitA.Size = new System.Drawing.Size(24, 12);
            this.labelUnitA.TabIndex = 2;
            this.labelUnitA.Text = "unit";
            // 
            // numericUpDownA
            // 
            this.numericUpDownA.DecimalPlaces = 3;
            this.numericUpDownA.Location = new System.Drawing.Point(36, 113);
            this.numericUpDownA.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownA.Minimum = new decimal(new int[] { 1000000000, 0, 0, -2147483648 });
            this.numericUpDownA.Name = "numericUpDownA";
            this.numericUpDownA.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownA.TabIndex = 1;
            this.numericUpDownA.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 115);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "A";
            // 
            // pictureBoxEqn
            // 
            this.pictureBoxEqn.Image = global::ProAna3D.Properties.Resources.OrthogonalSinusoidalSurface_Main_3;
            this.pictureBoxEqn.InitialImage = null;
            this.pictureBoxEqn.Location = new System.Drawing.Point(24, 30);
            this.pictureBoxEqn.Name = "pictureBoxEqn";
            this.pictureBoxEqn.Size = new System.Drawing.Size(310, 66);
            this.pictureBoxEqn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxEqn.TabIndex = 33;
            this.pictureBoxEqn.TabStop = false;
            // 
            // GenerateSinusoidalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 497);
            this.Controls.Add(this.groupBoxEqn);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxDataNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GenerateSinusoidalForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Orthogonal Sinusoidal Surface";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxDataNum.ResumeLayout(false);
            this.groupBoxDataNum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNumX)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPitchX)).EndInit();
            this.groupBoxEqn.ResumeLayout(false);
            this.groupBoxEqn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLambdaY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLambdaX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEqn)).EndInit();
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
        private System.Windows.Forms.GroupBox groupBoxEqn;
        private System.Windows.Forms.Label labelUnitA;
        private System.Windows.Forms.NumericUpDown numericUpDownA;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelUnitLambdaY;
        private System.Windows.Forms.NumericUpDown numericUpDownLambdaY;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label labelUnitLambdaX;
        private System.Windows.Forms.NumericUpDown numericUpDownLambdaX;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBoxEqn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label labelUnitY0;
        private System.Windows.Forms.NumericUpDown numericUpDownY0;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelUnitX0;
        private System.Windows.Forms.NumericUpDown numericUpDownX0;
        private System.Windows.Forms.Label label10;
    }
}

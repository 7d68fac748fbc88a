/*
 * Dialog that collects an X and a Z scale factor, each entered as a number in a NumericUpDown plus
 * a unit picked from a four-entry combo box. Callers set and read the factors through ScaleFactorX
 * and ScaleFactorZ, which multiply or divide the shown number by the unit factor from GetUnitNum,
 * so the public value is number × unit factor while the box shows only the number. The
 * selectedUnitNo…Previous fields remember each combo's last unit so the commit handlers can
 * rescale the shown number when the unit changes. OK and Cancel close the dialog through their
 * DialogResult settings alone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using QuariVex.MyToolbox;

namespace ProAna3D {
    public class TextFileLoadForm2D : System.Windows.Forms.Form {
        /// <summary>
        /// Gates rescaling in the unit handlers; as a bool field it starts false, and then a unit
        /// change keeps the shown number and so changes the factor, e.g. 1 under um (1e-6) reads as
        /// 1e-9 after picking nm.
        /// </summary>
        private bool doValueAndSelectionSynchonize;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelScaleFactorXY;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleFactorXY;
        private System.Windows.Forms.Label labelScaleFactorZ;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleFactorZ;
        private System.Windows.Forms.ComboBox comboBoxUnitX;
        private System.Windows.Forms.ComboBox comboBoxUnitZ;

        /// <summary>
        /// Unit index last committed for X; the handler needs it because when
        /// SelectionChangeCommitted fires the combo already reports the new index.
        /// </summary>
        private int selectedUnitNoXPrevious = 1;
        private int selectedUnitNoZPrevious = 1;

        public TextFileLoadForm2D() {

            // Must run first, since every property below reads or writes the controls it creates.
            InitializeComponent();

            // Units are set before the factors because the ScaleFactor setters divide by the
            // current unit; with nothing selected (index -1) GetUnitNum gives 1, so 1e-6 would be
            // stored as 0.000001 and read back as 1e-12 once um is chosen.
            selectedUnitNoXPrevious = SelectedUnitNoX = 1;
            selectedUnitNoZPrevious = SelectedUnitNoZ = 1;
            // With um selected, 1e-6 / 1e-6 puts 1 in the box.
            ScaleFactorX = 1.0E-6;
            ScaleFactorZ = 1.0E-6;
        }

        private void OnLoad(object sender, EventArgs e) {
        }

        /// <summary>
        /// Setting also updates the previous-unit field so a later commit handler rescales from
        /// this unit; the combo throws for anything outside -1..3.
        /// </summary>
        public int SelectedUnitNoX {
            get { return comboBoxUnitX.SelectedIndex; }
            set {
                comboBoxUnitX.SelectedIndex = value;
                selectedUnitNoXPrevious = value;
            }
        }

        public int SelectedUnitNoZ {
            get { return comboBoxUnitZ.SelectedIndex; }
            set {
                comboBoxUnitZ.SelectedIndex = value;
                selectedUnitNoZPrevious = value;
            }
        }

        /// <summary>
        /// Getter yields number × unit factor, e.g. 2.5 with mm (index 0) gives 0.0025; the setter
        /// divides instead, and a result outside the box's range of 1e-9 to 1e9 makes NumericUpDown
        /// throw.
        /// </summary>
        public double ScaleFactorX {
            get { return ConvertScaleFactor((double)numericUpDownScaleFactorXY.Value, comboBoxUnitX.SelectedIndex); }
            set { numericUpDownScaleFactorXY.Value = (decimal) GetNumValue(value, comboBoxUnitX.SelectedIndex); }
        }

        public double ScaleFactorZ {
            get { return ConvertScaleFactor((double)numericUpDownScaleFactorZ.Value, comboBoxUnitZ.SelectedIndex); }
            set { numericUpDownScaleFactorZ.Value = (decimal)GetNumValue(value, comboBoxUnitZ.SelectedIndex); }
        }

        private double ConvertScaleFactor(double num, int selectedIndex) {
            double unitNum = GetUnitNum(selectedIndex);
            return num * unitNum;
        }

        /// <summary>
        /// Index 0 mm 1e-3, 1 um 1e-6, 2 nm 1e-9, 3 A 1e-10; any other index, including -1 for no
        /// selection, falls back to 1.
        /// </summary>
        private double GetUnitNum(int selectedIndex) {
            double unitNum = 1;

            switch (selectedIndex) {
                case 0:
                    unitNum = 1.0E-3;
                    break;
                case 1:
                    unitNum = 1.0E-6;
                    break;
                case 2:
                    unitNum = 1.0E-9;
                    break;
                case 3:
                    unitNum = 1.0E-10;
                    break;
            }
            return unitNum;
        }

        /// <summary>
        /// Inverse of ConvertScaleFactor; every branch of GetUnitNum is nonzero, so the division is
        /// defined.
        /// </summary>
        private double GetNumValue(double scaleFactor, int selectedIndex) {
            double unitNum = GetUnitNum(selectedIndex);
            return scaleFactor / unitNum;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, not for SelectedIndex assignments
        /// made in code.
        /// </summary>
        private void ComboBoxUnitXOnSelectionChangeCommitted(object sender, EventArgs e) {
            if (doValueAndSelectionSynchonize) {
                // Rebuilds the factor with the old unit and re-expresses it in the new one: 2
                // under um is 2e-6, which under nm becomes 2000, leaving ScaleFactorX unchanged.
                double num = ConvertScaleFactor((double)numericUpDownScaleFactorXY.Value,
                    selectedUnitNoXPrevious);
                numericUpDownScaleFactorXY.Value = (decimal) GetNumValue(num, comboBoxUnitX.SelectedIndex);
            }
            // Stored whether or not rescaling ran, so the next change starts from this unit.
            selectedUnitNoXPrevious = comboBoxUnitX.SelectedIndex;
        }

        /// <summary>
        /// Same rescaling as the X handler, applied to the Z box and its own previous-unit field.
        /// </summary>
        private void ComboBoxUnitZOnSelectionChangeCommitted(object sender, EventArgs e) {
            if (doValueAndSelectionSynchonize) {
                double num = ConvertScaleFactor((double)numericUpDownScaleFactorZ.Value,
                    selectedUnitNoZPrevious);
                numericUpDownScaleFactorZ.Value = (decimal)GetNumValue(num, comboBoxUnitZ.SelectedIndex);
            }
            selectedUnitNoZPrevious = comboBoxUnitZ.SelectedIndex;
        }

        /// <summary>
        /// Wired to Enter of both numeric boxes; passes the box that gained focus to the shared
        /// toolbox helper.
        /// </summary>
        private void NumericUpDownOnEnter(object sender, EventArgs e) {
            MyDotNetFrameworkTools.SelectNumericUpDownValue(sender);
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Designer components are released only on an explicit Dispose call; the base class
            // then disposes the child controls.
            if (disposing) {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxUnitZ = new System.Windows.Forms.ComboBox();
            this.comboBoxUnitX = new System.Windows.Forms.ComboBox();
            this.numericUpDownScaleFactorZ = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownScaleFactorXY = new System.Windows.Forms.NumericUpDown();
            this.labelScaleFactorZ = new System.Windows.Forms.Label();
            this.labelScaleFactorXY = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorXY)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(19, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(106, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxUnitZ);
            this.groupBox1.Controls.Add(this.comboBoxUnitX);
            this.groupBox1.Controls.Add(this.numericUpDownScaleFactorZ);
            this.groupBox1.Controls.Add(this.numericUpDownScaleFactorXY);
            this.groupBox1.Controls.Add(this.labelScaleFactorZ);
            this.groupBox1.Controls.Add(this.labelScaleFactorXY);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(19, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 74);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scale factor";
            // 
            // comboBoxUnitZ
            // 
            this.comboBoxUnitZ.FormattingEnabled = true;
            this.comboBoxUnitZ.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboBoxUnitZ.Items.AddRange(new object[] {
            "mm",
            "um",
            "nm",
            "A"});
            this.comboBoxUnitZ.Location = new System.Drawing.Point(111, 43);
            this.comboBoxUnitZ.Name = "comboBoxUnitZ";
            this.comboBoxUnitZ.Size = new System.Drawing.Size(40, 20);
            this.comboBoxUnitZ.TabIndex = 5;
            this.comboBoxUnitZ.SelectionChangeCommitted += new System.EventHandler(this.ComboBoxUnitZOnSelectionChangeCommitted);
            // 
            // comboBoxUnitX
            // 
            this.comboBoxUnitX.FormattingEnabled = true;
            this.comboBoxUnitX.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboBoxUnitX.Items.AddRange(new object[] {
            "mm",
            "um",
            "nm",
            "A"});
            this.comboBoxUnitX.Location = new System.Drawing.Point(111, 19);
            this.comboBoxUnitX.Name = "comboBoxUnitX";
            this.comboBoxUnitX.Size = new System.Drawing.Size(40, 20);
            this.comboBoxUnitX.TabIndex = 2;
            this.comboBoxUnitX.SelectionChangeCommitted += new System.EventHandler(this.ComboBoxUnitXOnSelectionChangeCommitted);
            // 
            // numericUpDownScaleFactorZ
            // 
            this.numericUpDownScaleFactorZ.DecimalPlaces = 4;
            this.numericUpDownScaleFactorZ.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleFactorZ.Location = new System.Drawing.Point(32, 44);
            this.numericUpDownScaleFactorZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownScaleFactorZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownScaleFactorZ.Name = "numericUpDownScaleFactorZ";
            this.numericUpDownScaleFactorZ.Size = new System.Drawing.Size(73, 19);
            this.numericUpDownScaleFactorZ.TabIndex = 4;
            this.numericUpDownScaleFactorZ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleFactorZ.Enter += new System.EventHandler(this.NumericUpDownOnEnter);
            // 
            // numericUpDownScaleFactorXY
            // 
            this.numericUpDownScaleFactorXY.DecimalPlaces = 4;
            this.numericUpDownScaleFactorXY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleFactorXY.Location = new System.Drawing.Point(32, 19);
            this.numericUpDownScaleFactorXY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownScaleFactorXY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownScaleFactorXY.Name = "numericUpDownScaleFactorXY";
            this.numericUpDownScaleFactorXY.Size = new System.Drawing.Size(73, 19);
            this.numericUpDownScaleFactorXY.TabIndex = 1;
            this.numericUpDownScaleFactorXY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleFactorXY.Enter += new System.EventHandler(this.NumericUpDownOnEnter);
            // 
            // labelScaleFactorZ
            // 
            this.labelScaleFactorZ.AutoSize = true;
            this.labelScaleFactorZ.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelScaleFactorZ.Location = new System.Drawing.Point(14, 43);
            this.labelScaleFactorZ.Name = "labelScaleFactorZ";
            this.labelScaleFactorZ.Size = new System.Drawing.Size(12, 12);
            this.labelScaleFactorZ.TabIndex = 3;
            this.labelScaleFactorZ.Text = "Z";
            // 
            // labelScaleFactorXY
            // 
            this.labelScaleFactorXY.AutoSize = true;
            this.labelScaleFactorXY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelScaleFactorXY.Location = new System.Drawing.Point(14, 19);
            this.labelScaleFactorXY.Name = "labelScaleFactorXY";
            this.labelScaleFactorXY.Size = new System.Drawing.Size(12, 12);
            this.labelScaleFactorXY.TabIndex = 0;
            this.labelScaleFactorXY.Text = "X";
            // 
            // TextFileLoadForm2D
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(206, 140);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextFileLoadForm2D";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Specification of text file";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorXY)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

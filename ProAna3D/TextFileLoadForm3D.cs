/*
 * Dialog that collects separate X, Y and Z scale factors, each shown as a number in a
 * NumericUpDown beside a unit combo box with the same four entries. ScaleFactorX, ScaleFactorY and
 * ScaleFactorZ convert between the public factor and the shown number by multiplying or dividing
 * by the unit factor from GetUnitNum. Commit handlers on the X and Z combos use the
 * selectedUnitNo…Previous fields to rescale a box when its unit changes and the synchronize flag
 * is set. The constructor picks units before factors, and OK and Cancel end the dialog through
 * their DialogResult values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using QuariVex.MyToolbox;

namespace ProAna3D {
    public class TextFileLoadForm3D : System.Windows.Forms.Form {
        /// <summary>
        /// Starts false as a bool field, so by default a unit change keeps the typed number and the
        /// factor moves with the unit: 3 under mm (3e-3) reads as 3e-6 after switching to um.
        /// </summary>
        private bool doValueAndSelectionSynchonize;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelScaleFactorXY;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleFactorX;
        private System.Windows.Forms.Label labelScaleFactorZ;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleFactorZ;
        private System.Windows.Forms.ComboBox comboBoxUnitX;
        private System.Windows.Forms.ComboBox comboBoxUnitZ;
        private System.Windows.Forms.ComboBox comboBoxUnitY;
        private System.Windows.Forms.NumericUpDown numericUpDownScaleFactorY;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Last committed unit index per axis; a commit handler reads it because the combo already
        /// holds the new index when the event fires.
        /// </summary>
        private int selectedUnitNoXPrevious = 1;
        private int selectedUnitNoYPrevious = 1;
        private int selectedUnitNoZPrevious = 1;

        public TextFileLoadForm3D() {

            // Creates the controls that all of the following property calls touch.
            InitializeComponent();

            // Units go first because each ScaleFactor setter divides by the selected unit; an
            // unselected combo (-1) maps to 1 and would leave the wrong number in the box.
            selectedUnitNoXPrevious = SelectedUnitNoX = 1;
            selectedUnitNoYPrevious = SelectedUnitNoY = 1;
            selectedUnitNoZPrevious = SelectedUnitNoZ = 1;
            // Under um each box receives 1e-6 / 1e-6 = 1.
            ScaleFactorX = 1.0E-6;
            ScaleFactorY = 1.0E-6;
            ScaleFactorZ = 1.0E-6;
        }

        private void OnLoad(object sender, EventArgs e) {
        }

        /// <summary>
        /// Also records the index as the previous unit; values outside -1..3 are rejected by the
        /// combo with an exception.
        /// </summary>
        public int SelectedUnitNoX {
            get { return comboBoxUnitX.SelectedIndex; }
            set {
                comboBoxUnitX.SelectedIndex = value;
                selectedUnitNoXPrevious = value;
            }
        }

        /// <summary>
        /// Keeps selectedUnitNoYPrevious in step with the Y combo like the X and Z setters do for
        /// their axes.
        /// </summary>
        public int SelectedUnitNoY {
            get { return comboBoxUnitY.SelectedIndex; }
            set {
                comboBoxUnitY.SelectedIndex = value;
                selectedUnitNoYPrevious = value;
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
        /// Read as number × unit factor, e.g. 40 under nm (index 2) is 4e-8; writing divides, and a
        /// quotient outside 1e-9..1e9 throws from NumericUpDown.
        /// </summary>
        public double ScaleFactorX {
            get { return ConvertScaleFactor((double)numericUpDownScaleFactorX.Value, comboBoxUnitX.SelectedIndex); }
            set { numericUpDownScaleFactorX.Value = (decimal) GetNumValue(value, comboBoxUnitX.SelectedIndex); }
        }

        /// <summary>
        /// Y uses its own box and combo, so it can carry a different unit from X and Z.
        /// </summary>
        public double ScaleFactorY {
            get { return ConvertScaleFactor((double)numericUpDownScaleFactorY.Value, comboBoxUnitY.SelectedIndex); }
            set { numericUpDownScaleFactorY.Value = (decimal)GetNumValue(value, comboBoxUnitY.SelectedIndex); }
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
        /// Index 0 mm 1e-3, 1 um 1e-6, 2 nm 1e-9, 3 A 1e-10; any other index, -1 included, gives 1.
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
        /// Undoes ConvertScaleFactor for a given unit; GetUnitNum never returns zero, so the
        /// division always has a divisor.
        /// </summary>
        private double GetNumValue(double scaleFactor, int selectedIndex) {
            double unitNum = GetUnitNum(selectedIndex);
            return scaleFactor / unitNum;
        }

        private void ComboBoxUnitXOnSelectionChangeCommitted(object sender, EventArgs e) {
            if (doValueAndSelectionSynchonize) {
                // Old unit in, new unit out: 500 under nm is 5e-7, which under um becomes 0.5, so
                // ScaleFactorX keeps its value.
                double num = ConvertScaleFactor((double)numericUpDownScaleFactorX.Value,
                    selectedUnitNoXPrevious);
                numericUpDownScaleFactorX.Value = (decimal) GetNumValue(num, comboBoxUnitX.SelectedIndex);
            }
            // Updated even when no rescaling happened, so the next switch converts from this unit.
            selectedUnitNoXPrevious = comboBoxUnitX.SelectedIndex;
        }

        /// <summary>
        /// Mirrors the X handler for the Z box and its previous-unit field.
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
        /// Handles Enter for all three numeric boxes, passing the one that got focus to the toolbox
        /// helper.
        /// </summary>
        private void NumericUpDownOnEnter(object sender, EventArgs e) {
            MyDotNetFrameworkTools.SelectNumericUpDownValue(sender);
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The designer container is disposed only on an explicit Dispose call, then the base
            // form disposes its controls.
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
            this.numericUpDownScaleFactorX = new System.Windows.Forms.NumericUpDown();
            this.labelScaleFactorZ = new System.Windows.Forms.Label();
            this.labelScaleFactorXY = new System.Windows.Forms.Label();
            this.comboBoxUnitY = new System.Windows.Forms.ComboBox();
            this.numericUpDownScaleFactorY = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorY)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(19, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(106, 152);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxUnitY);
            this.groupBox1.Controls.Add(this.numericUpDownScaleFactorY);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxUnitZ);
            this.groupBox1.Controls.Add(this.comboBoxUnitX);
            this.groupBox1.Controls.Add(this.numericUpDownScaleFactorZ);
            this.groupBox1.Controls.Add(this.numericUpDownScaleFactorX);
            this.groupBox1.Controls.Add(this.labelScaleFactorZ);
            this.groupBox1.Controls.Add(this.labelScaleFactorXY);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(19, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 124);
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
            this.comboBoxUnitZ.Location = new System.Drawing.Point(111, 87);
            this.comboBoxUnitZ.Name = "comboBoxUnitZ";
            this.comboBoxUnitZ.Size = new System.Drawing.Size(40, 20);
            this.comboBoxUnitZ.TabIndex = 8;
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
            this.numericUpDownScaleFactorZ.Location = new System.Drawing.Point(32, 88);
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
            this.numericUpDownScaleFactorZ.TabIndex = 7;
            this.numericUpDownScaleFactorZ.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleFactorZ.Enter += new System.EventHandler(this.NumericUpDownOnEnter);
            // 
            // numericUpDownScaleFactorX
            // 
            this.numericUpDownScaleFactorX.DecimalPlaces = 4;
            this.numericUpDownScaleFactorX.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleFactorX.Location = new System.Drawing.Point(32, 19);
            this.numericUpDownScaleFactorX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownScaleFactorX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownScaleFactorX.Name = "numericUpDownScaleFactorX";
            this.numericUpDownScaleFactorX.Size = new System.Drawing.Size(73, 19);
            this.numericUpDownScaleFactorX.TabIndex = 1;
            this.numericUpDownScaleFactorX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleFactorX.Enter += new System.EventHandler(this.NumericUpDownOnEnter);
            // 
            // labelScaleFactorZ
            // 
            this.labelScaleFactorZ.AutoSize = true;
            this.labelScaleFactorZ.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelScaleFactorZ.Location = new System.Drawing.Point(14, 92);
            this.labelScaleFactorZ.Name = "labelScaleFactorZ";
            this.labelScaleFactorZ.Size = new System.Drawing.Size(12, 12);
            this.labelScaleFactorZ.TabIndex = 6;
            this.labelScaleFactorZ.Text = "Z";
            // 
            // labelScaleFactorXY
            // 
            this.labelScaleFactorXY.AutoSize = true;
            this.labelScaleFactorXY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelScaleFactorXY.Location = new System.Drawing.Point(14, 22);
            this.labelScaleFactorXY.Name = "labelScaleFactorXY";
            this.labelScaleFactorXY.Size = new System.Drawing.Size(12, 12);
            this.labelScaleFactorXY.TabIndex = 0;
            this.labelScaleFactorXY.Text = "X";
            // 
            // comboBoxUnitY
            // 
            this.comboBoxUnitY.FormattingEnabled = true;
            this.comboBoxUnitY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.comboBoxUnitY.Items.AddRange(new object[] {
            "mm",
            "um",
            "nm",
            "A"});
            this.comboBoxUnitY.Location = new System.Drawing.Point(111, 52);
            this.comboBoxUnitY.Name = "comboBoxUnitY";
            this.comboBoxUnitY.Size = new System.Drawing.Size(40, 20);
            this.comboBoxUnitY.TabIndex = 5;
            // 
            // numericUpDownScaleFactorY
            // 
            this.numericUpDownScaleFactorY.DecimalPlaces = 4;
            this.numericUpDownScaleFactorY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDownScaleFactorY.Location = new System.Drawing.Point(32, 53);
            this.numericUpDownScaleFactorY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownScaleFactorY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            589824});
            this.numericUpDownScaleFactorY.Name = "numericUpDownScaleFactorY";
            this.numericUpDownScaleFactorY.Size = new System.Drawing.Size(73, 19);
            this.numericUpDownScaleFactorY.TabIndex = 4;
            this.numericUpDownScaleFactorY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownScaleFactorY.Enter += new System.EventHandler(this.NumericUpDownOnEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(14, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Y";
            // 
            // TextFileLoadForm3D
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(206, 192);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextFileLoadForm3D";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Specification of text file";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScaleFactorY)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Holds the polynomial degree and line direction for a line-by-line fit; groupBoxROI, inherited
 * from RegressionROIForm, is only placed and sized here. Both properties map directly onto their
 * controls and keep the old value on bad input instead of throwing. The constructor selects the
 * first direction, so Direction reads as value 1 until the caller sets it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Settings of Regression > Line by line: the degree of the polynomial fitted to each line,
    /// the direction of the lines, and how the ROIs take part in the fit. The caller reads and
    /// writes the registry; this form only holds the choice.
    /// </summary>
    public class RegressionPolynomialLineByLineForm : RegressionROIForm
    {
        private System.Windows.Forms.Label labelDegree;
        private System.Windows.Forms.NumericUpDown numericUpDownDegree;
        private System.Windows.Forms.Label labelDirection;
        private System.Windows.Forms.ComboBox comboBoxDirection;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose finds nothing in it to release.
        /// </summary>
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Degree of the polynomial, 1 to 10.
        /// </summary>
        public int Degree
        {
            get { return (int)numericUpDownDegree.Value; }
            set
            {
                // Out-of-range degrees are ignored and the previous value stays.
                if (value >= numericUpDownDegree.Minimum && value <= numericUpDownDegree.Maximum)
                {
                    // Degree 0 or 11 would make NumericUpDown.Value throw; the check above keeps
                    // that from happening.
                    numericUpDownDegree.Value = value;
                }
            }
        }

        /// <summary>
        /// Items "X", "Y", "XY" sit at index 0..2, the enum's values 1..3 less one.
        /// </summary>
        public RegressionPolynomialSurfaceLineByLineDirection Direction
        {
            // The third item, at index 2, reads as 3; an index of -1 would give 0, which the
            // constructor's selection prevents.
            get { return (RegressionPolynomialSurfaceLineByLineDirection)(comboBoxDirection.SelectedIndex + 1); }
            set
            {
                // A value that is no member is ignored and the previous selection stays.
                int index = (int)value - 1;
                // Value 3 gives index 2 and is accepted; value 0 gives -1 and is skipped.
                if (index >= 0 && index < comboBoxDirection.Items.Count)
                {
                    comboBoxDirection.SelectedIndex = index;
                }
            }
        }

        public RegressionPolynomialLineByLineForm()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates and fills the combo box; without
            // it SelectedIndex stays -1.
            this.comboBoxDirection.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Direction's index arithmetic depends on the order of comboBoxDirection's items, so
        /// reordering or inserting items changes which enum value each item maps to.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDegree = new System.Windows.Forms.Label();
            this.numericUpDownDegree = new System.Windows.Forms.NumericUpDown();
            this.labelDirection = new System.Windows.Forms.Label();
            this.comboBoxDirection = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDegree
            // 
            this.labelDegree.AutoSize = true;
            this.labelDegree.Location = new System.Drawing.Point(24, 19);
            this.labelDegree.Name = "labelDegree";
            this.labelDegree.Size = new System.Drawing.Size(114, 12);
            this.labelDegree.TabIndex = 0;
            this.labelDegree.Text = "&Degree of Polynomial";
            // 
            // numericUpDownDegree
            // 
            this.numericUpDownDegree.Location = new System.Drawing.Point(168, 16);
            this.numericUpDownDegree.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDegree.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDegree.Name = "numericUpDownDegree";
            this.numericUpDownDegree.Size = new System.Drawing.Size(48, 19);
            this.numericUpDownDegree.TabIndex = 1;
            this.numericUpDownDegree.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelDirection
            // 
            this.labelDirection.AutoSize = true;
            this.labelDirection.Location = new System.Drawing.Point(24, 51);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(51, 12);
            this.labelDirection.TabIndex = 2;
            this.labelDirection.Text = "D&irection";
            // 
            // comboBoxDirection
            // 
            this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirection.Items.AddRange(new object[] {
            "X",
            "Y",
            "XY"});
            this.comboBoxDirection.Location = new System.Drawing.Point(168, 48);
            this.comboBoxDirection.Name = "comboBoxDirection";
            this.comboBoxDirection.Size = new System.Drawing.Size(48, 20);
            this.comboBoxDirection.TabIndex = 3;
            // 
            // groupBoxROI
            // 
            this.groupBoxROI.Location = new System.Drawing.Point(16, 80);
            this.groupBoxROI.Size = new System.Drawing.Size(216, 96);
            this.groupBoxROI.TabIndex = 4;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(24, 192);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(134, 192);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            // 
            // RegressionPolynomialLineByLineForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(248, 232);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxDirection);
            this.Controls.Add(this.labelDirection);
            this.Controls.Add(this.numericUpDownDegree);
            this.Controls.Add(this.labelDegree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegressionPolynomialLineByLineForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regression - Line by Line";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}

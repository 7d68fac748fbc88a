/*
 * Shows a modal dialog that adds a Surface group with Plane and Quadratic choices above the ROI
 * group inherited from RegressionROIForm, with OK and Cancel buttons below. FittingSurface maps
 * the two surface radio buttons to KindOfSurface and back. The ROI choice and its two flags come
 * entirely from the base class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
    /// <summary>
    /// Settings of Regression > Surface: the surface fitted and removed, and how the ROIs take
    /// part in the fit. The caller reads and writes the registry; this form only holds the choice.
    /// </summary>
    public class RegressionSurfaceForm : RegressionROIForm
    {
        /// <summary>
        /// The surfaces offered; the caller stores the choice as its int value.
        /// </summary>
        public enum KindOfSurface
        {
            Plane = 0,
            Quadratic = 1
        }

        private System.Windows.Forms.GroupBox groupBoxSurface;
        private System.Windows.Forms.RadioButton radioButtonPlane;
        private System.Windows.Forms.RadioButton radioButtonQuadratic;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.Container components = null;


        public KindOfSurface FittingSurface
        {
            get
            {
                if (radioButtonQuadratic.Checked)
                {
                    return KindOfSurface.Quadratic;
                }
                return KindOfSurface.Plane;
            }
            set
            {
                radioButtonQuadratic.Checked = (value == KindOfSurface.Quadratic);
                // Any value other than Quadratic selects Plane, including a value that is not a
                // member of the enum.
                radioButtonPlane.Checked = !radioButtonQuadratic.Checked;
            }
        }

        public RegressionSurfaceForm()
        {
            InitializeComponent();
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
        /// groupBoxROI is not created here. The base constructor runs first, creates it and adds it
        /// to the form, so this method only places it between the Surface group and the buttons and
        /// gives it tab index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxSurface = new System.Windows.Forms.GroupBox();
            this.radioButtonPlane = new System.Windows.Forms.RadioButton();
            this.radioButtonQuadratic = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxSurface.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSurface
            // 
            this.groupBoxSurface.Controls.Add(this.radioButtonPlane);
            this.groupBoxSurface.Controls.Add(this.radioButtonQuadratic);
            this.groupBoxSurface.Location = new System.Drawing.Point(16, 8);
            this.groupBoxSurface.Name = "groupBoxSurface";
            this.groupBoxSurface.Size = new System.Drawing.Size(216, 72);
            this.groupBoxSurface.TabIndex = 0;
            this.groupBoxSurface.TabStop = false;
            this.groupBoxSurface.Text = "Surface";
            // 
            // radioButtonPlane
            // 
            this.radioButtonPlane.Checked = true;
            this.radioButtonPlane.Location = new System.Drawing.Point(16, 16);
            this.radioButtonPlane.Name = "radioButtonPlane";
            this.radioButtonPlane.Size = new System.Drawing.Size(184, 24);
            this.radioButtonPlane.TabIndex = 0;
            this.radioButtonPlane.TabStop = true;
            this.radioButtonPlane.Text = "&Plane";
            // 
            // radioButtonQuadratic
            // 
            this.radioButtonQuadratic.Location = new System.Drawing.Point(16, 40);
            this.radioButtonQuadratic.Name = "radioButtonQuadratic";
            this.radioButtonQuadratic.Size = new System.Drawing.Size(184, 24);
            this.radioButtonQuadratic.TabIndex = 1;
            this.radioButtonQuadratic.Text = "&Quadratic";
            // 
            // groupBoxROI
            // 
            this.groupBoxROI.Location = new System.Drawing.Point(16, 88);
            this.groupBoxROI.Size = new System.Drawing.Size(216, 96);
            this.groupBoxROI.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(24, 200);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(134, 200);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // RegressionSurfaceForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(248, 240);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxSurface);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegressionSurfaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regression - Surface";
            this.groupBoxSurface.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}

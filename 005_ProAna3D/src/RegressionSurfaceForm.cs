using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Settings of Regression > Surface: the surface fitted and removed, and how the ROIs take
    /// part in the fit. The caller reads and writes the registry; this form only holds the choice.
    /// </summary>
    public class RegressionSurfaceForm : System.Windows.Forms.Form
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
        private System.Windows.Forms.GroupBox groupBoxROI;
        private System.Windows.Forms.RadioButton radioButtonROIFit;
        private System.Windows.Forms.RadioButton radioButtonROIMask;
        private System.Windows.Forms.RadioButton radioButtonROIIgnore;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.Container components = null;

        private bool isROIGroupValid = true;
        private bool isROIFitOnly = false;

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
                radioButtonPlane.Checked = !radioButtonQuadratic.Checked;
            }
        }

        /// <summary>
        /// Fit: only the points inside the ROIs are fitted. Mask: the points inside the ROIs are
        /// left out of the fit. Ignore: all points are fitted.
        /// </summary>
        public ROIProcess ROIProcessing
        {
            get
            {
                if (radioButtonROIFit.Checked)
                {
                    return ROIProcess.Fit;
                }
                if (radioButtonROIMask.Checked)
                {
                    return ROIProcess.Mask;
                }
                return ROIProcess.Ignore;
            }
            set
            {
                radioButtonROIFit.Checked = (value == ROIProcess.Fit);
                radioButtonROIMask.Checked = (value == ROIProcess.Mask);
                radioButtonROIIgnore.Checked = !(radioButtonROIFit.Checked || radioButtonROIMask.Checked);
            }
        }

        /// <summary>
        /// false when the data window has no ROI: the ROI choice is then disabled.
        /// </summary>
        public bool IsROIGroupValid
        {
            get { return isROIGroupValid; }
            set { isROIGroupValid = value; }
        }

        /// <summary>
        /// true when the ROIs hold too few valid points for a fit: fitting only inside the ROIs
        /// is then disabled.
        /// </summary>
        public bool IsROIFitOnly
        {
            get { return isROIFitOnly; }
            set { isROIFitOnly = value; }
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
        private void InitializeComponent()
        {
            this.groupBoxSurface = new System.Windows.Forms.GroupBox();
            this.radioButtonPlane = new System.Windows.Forms.RadioButton();
            this.radioButtonQuadratic = new System.Windows.Forms.RadioButton();
            this.groupBoxROI = new System.Windows.Forms.GroupBox();
            this.radioButtonROIFit = new System.Windows.Forms.RadioButton();
            this.radioButtonROIMask = new System.Windows.Forms.RadioButton();
            this.radioButtonROIIgnore = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxSurface.SuspendLayout();
            this.groupBoxROI.SuspendLayout();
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
            this.groupBoxROI.Controls.Add(this.radioButtonROIFit);
            this.groupBoxROI.Controls.Add(this.radioButtonROIMask);
            this.groupBoxROI.Controls.Add(this.radioButtonROIIgnore);
            this.groupBoxROI.Location = new System.Drawing.Point(16, 88);
            this.groupBoxROI.Name = "groupBoxROI";
            this.groupBoxROI.Size = new System.Drawing.Size(216, 96);
            this.groupBoxROI.TabIndex = 1;
            this.groupBoxROI.TabStop = false;
            this.groupBoxROI.Text = "ROI";
            // 
            // radioButtonROIFit
            // 
            this.radioButtonROIFit.Checked = true;
            this.radioButtonROIFit.Location = new System.Drawing.Point(16, 16);
            this.radioButtonROIFit.Name = "radioButtonROIFit";
            this.radioButtonROIFit.Size = new System.Drawing.Size(184, 24);
            this.radioButtonROIFit.TabIndex = 0;
            this.radioButtonROIFit.TabStop = true;
            this.radioButtonROIFit.Text = "&Fit inside ROIs";
            // 
            // radioButtonROIMask
            // 
            this.radioButtonROIMask.Location = new System.Drawing.Point(16, 40);
            this.radioButtonROIMask.Name = "radioButtonROIMask";
            this.radioButtonROIMask.Size = new System.Drawing.Size(184, 24);
            this.radioButtonROIMask.TabIndex = 1;
            this.radioButtonROIMask.Text = "&Mask ROIs";
            // 
            // radioButtonROIIgnore
            // 
            this.radioButtonROIIgnore.Location = new System.Drawing.Point(16, 64);
            this.radioButtonROIIgnore.Name = "radioButtonROIIgnore";
            this.radioButtonROIIgnore.Size = new System.Drawing.Size(184, 24);
            this.radioButtonROIIgnore.TabIndex = 2;
            this.radioButtonROIIgnore.Text = "&Ignore ROIs";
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
            this.Controls.Add(this.groupBoxROI);
            this.Controls.Add(this.groupBoxSurface);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegressionSurfaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regression - Surface";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxSurface.ResumeLayout(false);
            this.groupBoxROI.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void OnLoad(object sender, System.EventArgs e)
        {
            // IsROIGroupValid and IsROIFitOnly are read only here, so they must be set before the
            // dialog is shown. Without ROIs every choice fits all points, so the choice stays as
            // it is; a disabled Fit falls back to Ignore.
            this.groupBoxROI.Enabled = this.isROIGroupValid;
            this.radioButtonROIFit.Enabled = !this.isROIFitOnly;
            if (this.isROIGroupValid && this.isROIFitOnly && this.radioButtonROIFit.Checked)
            {
                this.ROIProcessing = ROIProcess.Ignore;
            }
        }
    }
}

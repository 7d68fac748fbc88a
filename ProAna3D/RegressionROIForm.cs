using System;
using System.Windows.Forms;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Base of the regression dialogs (Surface, Line by line, Polynomial): the ROI group that
    /// says how the ROIs take part in the fit. The dialog places groupBoxROI; the caller sets
    /// the choice and the two flags before the dialog is shown and reads the choice after.
    /// </summary>
    public class RegressionROIForm : System.Windows.Forms.Form
    {
        protected System.Windows.Forms.GroupBox groupBoxROI;
        private System.Windows.Forms.RadioButton radioButtonROIFit;
        private System.Windows.Forms.RadioButton radioButtonROIMask;
        private System.Windows.Forms.RadioButton radioButtonROIIgnore;

        private bool isROIGroupValid = true;
        private bool isROIFitOnly = false;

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

        public RegressionROIForm()
        {
            this.groupBoxROI = new System.Windows.Forms.GroupBox();
            this.radioButtonROIFit = NewRadioButton("radioButtonROIFit", "&Fit inside ROIs", 0);
            this.radioButtonROIMask = NewRadioButton("radioButtonROIMask", "&Mask ROIs", 1);
            this.radioButtonROIIgnore = NewRadioButton("radioButtonROIIgnore", "I&gnore ROIs", 2);
            this.radioButtonROIFit.Checked = true;
            this.groupBoxROI.Name = "groupBoxROI";
            this.groupBoxROI.Size = new System.Drawing.Size(216, 96);
            this.groupBoxROI.TabStop = false;
            this.groupBoxROI.Text = "ROI";
            this.Controls.Add(this.groupBoxROI);
            this.Load += new System.EventHandler(this.OnLoad);
        }

        private RadioButton NewRadioButton(string name, string text, int index)
        {
            RadioButton radioButton = new RadioButton();
            radioButton.Location = new System.Drawing.Point(16, 16 + 24 * index);
            radioButton.Name = name;
            radioButton.Size = new System.Drawing.Size(176, 24);
            radioButton.TabIndex = index;
            radioButton.Text = text;
            this.groupBoxROI.Controls.Add(radioButton);
            return radioButton;
        }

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

/*
 * Shows a fixed-size modal dialog with two radio buttons and OK and Cancel buttons that lets the
 * user choose between a fitted surface and polynomials fitted line by line. The two radio buttons
 * are the only state. SelectedKindOfRegression writes the choice into them and reads it back from
 * whichever one is checked. OK and Cancel close the dialog through their DialogResult values, and
 * Enter and Escape trigger them as the accept and cancel buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
    /// <summary>
    /// Chooses the regression of the toolbar's Regression button for a surface: a fitted surface
    /// or polynomials line by line. The caller opens the matching dialog after OK.
    /// </summary>
    public class RegressionSelect3DForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The kinds offered; the caller stores the choice as its int value.
        /// </summary>
        public enum KindOfRegression
        {
            Surface = 0,
            LineByLine = 1
        }

        private System.Windows.Forms.RadioButton radioButtonSurface;
        private System.Windows.Forms.RadioButton radioButtonLineByLine;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.Container components = null;

        public KindOfRegression SelectedKindOfRegression
        {
            get
            {
                if (radioButtonLineByLine.Checked)
                {
                    return KindOfRegression.LineByLine;
                }
                // Any state other than LineByLine checked reads as Surface, including the case
                // where neither button is checked.
                return KindOfRegression.Surface;
            }
            set
            {
                // A value that is no member (e.g. from a damaged registry entry) selects Surface.
                radioButtonLineByLine.Checked = (value == KindOfRegression.LineByLine);
                // Both buttons are set explicitly, so exactly one of them is checked whatever
                // value arrives.
                radioButtonSurface.Checked = !radioButtonLineByLine.Checked;
            }
        }

        public RegressionSelect3DForm()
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
            this.radioButtonSurface = new System.Windows.Forms.RadioButton();
            this.radioButtonLineByLine = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonSurface
            // 
            this.radioButtonSurface.Checked = true;
            this.radioButtonSurface.Location = new System.Drawing.Point(24, 16);
            this.radioButtonSurface.Name = "radioButtonSurface";
            this.radioButtonSurface.Size = new System.Drawing.Size(176, 24);
            this.radioButtonSurface.TabIndex = 0;
            this.radioButtonSurface.TabStop = true;
            this.radioButtonSurface.Text = "&Surface";
            // 
            // radioButtonLineByLine
            // 
            this.radioButtonLineByLine.Location = new System.Drawing.Point(24, 44);
            this.radioButtonLineByLine.Name = "radioButtonLineByLine";
            this.radioButtonLineByLine.Size = new System.Drawing.Size(176, 24);
            this.radioButtonLineByLine.TabIndex = 1;
            this.radioButtonLineByLine.Text = "&Line by Line";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(16, 84);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(120, 84);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // RegressionSelect3DForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(226, 124);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radioButtonLineByLine);
            this.Controls.Add(this.radioButtonSurface);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegressionSelect3DForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Regression";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

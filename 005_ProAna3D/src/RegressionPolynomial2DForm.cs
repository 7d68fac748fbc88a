using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// Settings of the profile window's Regression > Polynomial: the degree of the polynomial
	/// fitted and removed, and how the ROIs take part in the fit. The caller reads and writes the
	/// registry; this form only holds the choice.
	/// </summary>
	public class RegressionPolynomial2DForm : System.Windows.Forms.Form
	{
		private bool isROIGroupValid = true;
		private bool isROIFitOnly = false;

		/// <summary>
		/// Degree of the polynomial, 1 to 10. Values outside are ignored and the previous degree
		/// stays.
		/// </summary>
		public int Degree
		{
			get { return (int)numericUpDownDegree.Value; }
			set
			{
				if(numericUpDownDegree.Minimum <= value && value <= numericUpDownDegree.Maximum)
				{
					numericUpDownDegree.Value = value;
				}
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
				if(radioButtonROIFit.Checked)
				{
					return ROIProcess.Fit;
				}
				if(radioButtonROIMask.Checked)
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
		/// false when the window has no ROI: the ROI choice is then disabled.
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

		public RegressionPolynomial2DForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// IsROIGroupValid and IsROIFitOnly are read only here, so they must be set before the
		/// dialog is shown. Without ROIs every choice fits all points, so the choice stays as it
		/// is; a disabled Fit falls back to Ignore.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			groupBoxROI.Enabled = isROIGroupValid;
			radioButtonROIFit.Enabled = !isROIFitOnly;
			if(isROIGroupValid && isROIFitOnly && radioButtonROIFit.Checked)
			{
				ROIProcessing = ROIProcess.Ignore;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows area of Form Designer
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelDegree;
		private System.Windows.Forms.NumericUpDown numericUpDownDegree;
		private System.Windows.Forms.GroupBox groupBoxROI;
		private System.Windows.Forms.RadioButton radioButtonROIFit;
		private System.Windows.Forms.RadioButton radioButtonROIMask;
		private System.Windows.Forms.RadioButton radioButtonROIIgnore;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelDegree = new System.Windows.Forms.Label();
			this.numericUpDownDegree = new System.Windows.Forms.NumericUpDown();
			this.groupBoxROI = new System.Windows.Forms.GroupBox();
			this.radioButtonROIFit = new System.Windows.Forms.RadioButton();
			this.radioButtonROIMask = new System.Windows.Forms.RadioButton();
			this.radioButtonROIIgnore = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).BeginInit();
			this.groupBoxROI.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelDegree
			// 
			this.labelDegree.AutoSize = true;
			this.labelDegree.Location = new System.Drawing.Point(16, 20);
			this.labelDegree.Name = "labelDegree";
			this.labelDegree.Size = new System.Drawing.Size(41, 12);
			this.labelDegree.TabIndex = 0;
			this.labelDegree.Text = "Degree";
			// 
			// numericUpDownDegree
			// 
			this.numericUpDownDegree.Location = new System.Drawing.Point(96, 16);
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
			this.numericUpDownDegree.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownDegree.TabIndex = 1;
			this.numericUpDownDegree.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// groupBoxROI
			// 
			this.groupBoxROI.Controls.Add(this.radioButtonROIFit);
			this.groupBoxROI.Controls.Add(this.radioButtonROIMask);
			this.groupBoxROI.Controls.Add(this.radioButtonROIIgnore);
			this.groupBoxROI.Location = new System.Drawing.Point(12, 48);
			this.groupBoxROI.Name = "groupBoxROI";
			this.groupBoxROI.Size = new System.Drawing.Size(200, 96);
			this.groupBoxROI.TabIndex = 2;
			this.groupBoxROI.TabStop = false;
			this.groupBoxROI.Text = "ROI";
			// 
			// radioButtonROIFit
			// 
			this.radioButtonROIFit.Location = new System.Drawing.Point(12, 18);
			this.radioButtonROIFit.Name = "radioButtonROIFit";
			this.radioButtonROIFit.Size = new System.Drawing.Size(180, 22);
			this.radioButtonROIFit.TabIndex = 0;
			this.radioButtonROIFit.Text = "Fit inside of ROIs";
			// 
			// radioButtonROIMask
			// 
			this.radioButtonROIMask.Location = new System.Drawing.Point(12, 42);
			this.radioButtonROIMask.Name = "radioButtonROIMask";
			this.radioButtonROIMask.Size = new System.Drawing.Size(180, 22);
			this.radioButtonROIMask.TabIndex = 1;
			this.radioButtonROIMask.Text = "Mask ROIs";
			// 
			// radioButtonROIIgnore
			// 
			this.radioButtonROIIgnore.Checked = true;
			this.radioButtonROIIgnore.Location = new System.Drawing.Point(12, 66);
			this.radioButtonROIIgnore.Name = "radioButtonROIIgnore";
			this.radioButtonROIIgnore.Size = new System.Drawing.Size(180, 22);
			this.radioButtonROIIgnore.TabIndex = 2;
			this.radioButtonROIIgnore.TabStop = true;
			this.radioButtonROIIgnore.Text = "Ignore ROIs";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 156);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(94, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(118, 156);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(94, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// RegressionPolynomial2DForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(224, 191);
			this.ControlBox = false;
			this.Controls.Add(this.groupBoxROI);
			this.Controls.Add(this.numericUpDownDegree);
			this.Controls.Add(this.labelDegree);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegressionPolynomial2DForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Regression - Polynomial";
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).EndInit();
			this.groupBoxROI.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

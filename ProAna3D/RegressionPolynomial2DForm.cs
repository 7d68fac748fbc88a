using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Settings of the profile window's Regression > Polynomial: the degree of the polynomial
	/// fitted and removed, and how the ROIs take part in the fit. The caller reads and writes the
	/// registry; this form only holds the choice.
	/// </summary>
	public class RegressionPolynomial2DForm : RegressionROIForm
	{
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

		public RegressionPolynomial2DForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).BeginInit();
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
			this.groupBoxROI.Location = new System.Drawing.Point(12, 48);
			this.groupBoxROI.Size = new System.Drawing.Size(200, 96);
			this.groupBoxROI.TabIndex = 2;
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
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDegree)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the height step of the tip area analysis, typed in the window's height unit.
	/// The caller reads and writes the registry.
	/// </summary>
	public class TipAnalysisAreaForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Height unit the step is typed in.
		/// </summary>
		private Unit unitZ = new Unit();

		/// <summary>
		/// Height step between two contact depths, in base units (metres). Text that does not
		/// parse gives 0, which OK refuses.
		/// </summary>
		public double HeightInterval
		{
			get
			{
				double value;
				if(double.TryParse(textBoxHeightInterval.Text, out value) == false)
				{
					return 0.0;
				}
				return unitZ.ConvertToNone(value);
			}
			set
			{
				textBoxHeightInterval.Text = Convert.ToString(unitZ.ConvertFromNone(value));
			}
		}

		/// <param name="_unitZ">Height unit of the calling window; only read here.</param>
		public TipAnalysisAreaForm(Unit _unitZ)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_unitZ.CopyTo(unitZ);
			labelHeightUnit.Text = unitZ.FullUnitString;
			// On the first run the caller has no stored value and sets nothing, so the step starts
			// at the caller's default of 1 nm.
			HeightInterval = 1.0e-9;
		}

		/// <summary>
		/// A close with OK is cancelled unless the step is a positive finite number.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{
				if(!(HeightInterval > 0.0) || double.IsInfinity(HeightInterval))
				{
					MessageBox.Show("Invalid height interval", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					e.Cancel = true;
				}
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
		private System.Windows.Forms.Label labelHeightInterval;
		private System.Windows.Forms.TextBox textBoxHeightInterval;
		private System.Windows.Forms.Label labelHeightUnit;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelHeightInterval = new System.Windows.Forms.Label();
			this.textBoxHeightInterval = new System.Windows.Forms.TextBox();
			this.labelHeightUnit = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelHeightInterval
			// 
			this.labelHeightInterval.AutoSize = true;
			this.labelHeightInterval.Location = new System.Drawing.Point(14, 16);
			this.labelHeightInterval.Name = "labelHeightInterval";
			this.labelHeightInterval.Size = new System.Drawing.Size(83, 12);
			this.labelHeightInterval.TabIndex = 0;
			this.labelHeightInterval.Text = "Height interval";
			// 
			// textBoxHeightInterval
			// 
			this.textBoxHeightInterval.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxHeightInterval.Location = new System.Drawing.Point(16, 36);
			this.textBoxHeightInterval.Name = "textBoxHeightInterval";
			this.textBoxHeightInterval.Size = new System.Drawing.Size(110, 19);
			this.textBoxHeightInterval.TabIndex = 1;
			// 
			// labelHeightUnit
			// 
			this.labelHeightUnit.AutoSize = true;
			this.labelHeightUnit.Location = new System.Drawing.Point(134, 40);
			this.labelHeightUnit.Name = "labelHeightUnit";
			this.labelHeightUnit.Size = new System.Drawing.Size(24, 12);
			this.labelHeightUnit.TabIndex = 2;
			this.labelHeightUnit.Text = "unit";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 72);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(104, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// TipAnalysisAreaForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(196, 107);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelHeightUnit);
			this.Controls.Add(this.textBoxHeightInterval);
			this.Controls.Add(this.labelHeightInterval);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TipAnalysisAreaForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Area Analysis";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

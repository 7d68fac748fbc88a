/*
 * Keeps the start and end point indices of a profile ROI in two spin boxes; the properties read
 * and write the controls directly, casting between decimal and int. NumericUpDown refuses a Value
 * outside Minimum to Maximum, which is why the limits must be set before the ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the two ends of an ROI on a profile, in point indices. The caller sets the
	/// upper limits first and then the ends; the ends may come back in either order.
	/// </summary>
	public class ROISet2DForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Largest index allowed for X0.
		/// </summary>
		public int MaxX0
		{
			get { return (int)numericUpDownX0.Maximum; }
			// Lowering Maximum below the current Value pulls Value down to it, so a smaller limit
			// can change X0.
			set { numericUpDownX0.Maximum = value; }
		}

		/// <summary>
		/// Largest index allowed for X1.
		/// </summary>
		public int MaxX1
		{
			get { return (int)numericUpDownX1.Maximum; }
			set { numericUpDownX1.Maximum = value; }
		}

		public int X0
		{
			get { return (int)numericUpDownX0.Value; }
			// A value outside 0 to Maximum throws ArgumentOutOfRangeException. For example, 150
			// fails while Maximum is still the default 100, but succeeds after MaxX0 = 200.
			set { numericUpDownX0.Value = value; }
		}

		public int X1
		{
			get { return (int)numericUpDownX1.Value; }
			// The same range rule holds here, against MaxX1.
			set { numericUpDownX1.Value = value; }
		}

		/// <summary>
		/// The window title, e.g. "ROI - 2".
		/// </summary>
		public string Tittle
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public ROISet2DForm()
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
		private System.Windows.Forms.Label labelX0;
		private System.Windows.Forms.Label labelX1;
		private System.Windows.Forms.NumericUpDown numericUpDownX0;
		private System.Windows.Forms.NumericUpDown numericUpDownX1;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelX0 = new System.Windows.Forms.Label();
			this.labelX1 = new System.Windows.Forms.Label();
			this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownX1 = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelX0
			// 
			this.labelX0.AutoSize = true;
			this.labelX0.Location = new System.Drawing.Point(14, 20);
			this.labelX0.Name = "labelX0";
			this.labelX0.Size = new System.Drawing.Size(41, 12);
			this.labelX0.TabIndex = 0;
			this.labelX0.Text = "Start X";
			// 
			// numericUpDownX0
			// 
			this.numericUpDownX0.Location = new System.Drawing.Point(80, 16);
			this.numericUpDownX0.Name = "numericUpDownX0";
			this.numericUpDownX0.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownX0.TabIndex = 1;
			// 
			// labelX1
			// 
			this.labelX1.AutoSize = true;
			this.labelX1.Location = new System.Drawing.Point(14, 52);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(36, 12);
			this.labelX1.TabIndex = 2;
			this.labelX1.Text = "End X";
			// 
			// numericUpDownX1
			// 
			this.numericUpDownX1.Location = new System.Drawing.Point(80, 48);
			this.numericUpDownX1.Name = "numericUpDownX1";
			this.numericUpDownX1.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownX1.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 84);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(95, 84);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// ROISet2DForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(184, 119);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.numericUpDownX1);
			this.Controls.Add(this.labelX1);
			this.Controls.Add(this.numericUpDownX0);
			this.Controls.Add(this.labelX0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ROISet2DForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ROI";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

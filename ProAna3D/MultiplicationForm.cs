using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the coefficient that every height is multiplied by.
	/// </summary>
	public class MultiplicationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The coefficient typed in. Text that does not parse as a number gives NaN, which OK
		/// refuses.
		/// </summary>
		public double Coefficient
		{
			get
			{
				double value;
				if(double.TryParse(textBoxCoefficient.Text, out value) == false)
				{
					return double.NaN;
				}
				return value;
			}
		}

		public MultiplicationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// A close with OK is cancelled while the text is not a finite number, which keeps the
		/// dialog open.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{
				if(double.IsNaN(Coefficient) || double.IsInfinity(Coefficient))
				{
					MessageBox.Show("Invalid coefficient", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
		private System.Windows.Forms.Label labelCoefficient;
		private System.Windows.Forms.TextBox textBoxCoefficient;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelCoefficient = new System.Windows.Forms.Label();
			this.textBoxCoefficient = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelCoefficient
			// 
			this.labelCoefficient.AutoSize = true;
			this.labelCoefficient.Location = new System.Drawing.Point(14, 22);
			this.labelCoefficient.Name = "labelCoefficient";
			this.labelCoefficient.Size = new System.Drawing.Size(29, 12);
			this.labelCoefficient.TabIndex = 0;
			this.labelCoefficient.Text = "Z  x";
			// 
			// textBoxCoefficient
			// 
			this.textBoxCoefficient.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxCoefficient.Location = new System.Drawing.Point(56, 18);
			this.textBoxCoefficient.Name = "textBoxCoefficient";
			this.textBoxCoefficient.Size = new System.Drawing.Size(100, 19);
			this.textBoxCoefficient.TabIndex = 1;
			this.textBoxCoefficient.Text = "1";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 56);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(95, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// MultiplicationForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(184, 91);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxCoefficient);
			this.Controls.Add(this.labelCoefficient);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiplicationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Multiplication";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the radius of the spherical tip used by Tip Compensation and Envelope (the
	/// caller retitles it). The radius is typed in µm and kept per parent window in the registry.
	/// </summary>
	public class TipCompensationDlg : System.Windows.Forms.Form
	{
		private string strRegKeyParent = "TipCompensation";
		private string regSubKey = "TipCompensation";
		private const string strRegKeyAddString = @"\TipCompensationDlg";
		private const string strRegKeyTipR = "TipR";
		/// <summary>
		/// 2 µm, the common stylus tip radius of ISO 3274.
		/// </summary>
		private const double DefaultTipR = 2.0e-6;
		/// <summary>
		/// The text box holds µm; the value is multiplied by this to give metres.
		/// </summary>
		private const double MetrePerMicrometre = 1.0e-6;

		/// <summary>
		/// Tip radius in metres. Text that does not parse yields 0, which OK refuses.
		/// </summary>
		public double TipR
		{
			get
			{
				double value;
				if(double.TryParse(textBoxTipR.Text, out value) == false)
				{
					return 0.0;
				}
				return value * MetrePerMicrometre;
			}
		}

		/// <param name="obj">The calling Topo2DForm or TopoContourForm; its RegKey holds the
		/// setting. Any other caller uses the key "TipCompensation".</param>
		public TipCompensationDlg(object obj)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(obj is Topo2DForm)
			{
				this.strRegKeyParent = ((Topo2DForm)obj).RegKey;
			}
			else if(obj is TopoContourForm)
			{
				this.strRegKeyParent = ((TopoContourForm)obj).RegKey;
			}
			this.regSubKey = this.strRegKeyParent + strRegKeyAddString;

			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey);
			double tipR = DefaultTipR;
			if(rKey != null)
			{
				tipR = Convert.ToDouble(rKey.GetValue(strRegKeyTipR, DefaultTipR));
				rKey.Close();
			}
			this.textBoxTipR.Text = Convert.ToString(tipR / MetrePerMicrometre);
		}

		/// <summary>
		/// A close with OK is cancelled unless the radius is a positive finite number; an
		/// accepted radius is stored, in metres, as a string.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult != DialogResult.OK)
			{
				return;
			}
			if(!(TipR > 0.0) || double.IsInfinity(TipR))
			{
				MessageBox.Show("Invalid Tip-R", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(this.regSubKey);
			}
			rKey.SetValue(strRegKeyTipR, Convert.ToString(TipR));
			rKey.Close();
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
		private System.Windows.Forms.Label labelTipR;
		private System.Windows.Forms.TextBox textBoxTipR;
		private System.Windows.Forms.Label labelTipRUnit;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelTipR = new System.Windows.Forms.Label();
			this.textBoxTipR = new System.Windows.Forms.TextBox();
			this.labelTipRUnit = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTipR
			// 
			this.labelTipR.AutoSize = true;
			this.labelTipR.Location = new System.Drawing.Point(14, 22);
			this.labelTipR.Name = "labelTipR";
			this.labelTipR.Size = new System.Drawing.Size(60, 12);
			this.labelTipR.TabIndex = 0;
			this.labelTipR.Text = "Tip radius";
			// 
			// textBoxTipR
			// 
			this.textBoxTipR.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxTipR.Location = new System.Drawing.Point(80, 18);
			this.textBoxTipR.Name = "textBoxTipR";
			this.textBoxTipR.Size = new System.Drawing.Size(72, 19);
			this.textBoxTipR.TabIndex = 1;
			// 
			// labelTipRUnit
			// 
			this.labelTipRUnit.AutoSize = true;
			this.labelTipRUnit.Location = new System.Drawing.Point(158, 22);
			this.labelTipRUnit.Name = "labelTipRUnit";
			this.labelTipRUnit.Size = new System.Drawing.Size(18, 12);
			this.labelTipRUnit.TabIndex = 2;
			this.labelTipRUnit.Text = "µm";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 56);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(104, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// TipCompensationDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(196, 91);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelTipRUnit);
			this.Controls.Add(this.textBoxTipR);
			this.Controls.Add(this.labelTipR);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TipCompensationDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tip Compensation";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

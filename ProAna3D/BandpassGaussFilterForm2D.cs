using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyMath;
using QuariVex.SurfFilter;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the band-pass Gaussian filter of a profile: the short-wave cut-off λs, typed in
	/// µm, and the long-wave cut-off λc, typed in mm. The caller filters with λs for the long-wave
	/// part and then with λc for the short-wave part of that, which leaves the band between.
	/// Both are kept per parent window in the registry.
	/// </summary>
	public class BandpassGaussFilterForm2D : System.Windows.Forms.Form
	{
		private string strRegKeyParent = "BandpassGaussFilter";
		private string regSubKey = "BandpassGaussFilter";
		private const string strRegKeyAddString = @"\BandpassGaussFilterForm2D";
		private const string strRegKeyLambdaS = "LambdaS";
		private const string strRegKeyLambdaC = "LambdaC";
		/// <summary>
		/// λs = 2.5 µm and λc = 0.8 mm, the common pair of ISO 3274 and ISO 4288.
		/// </summary>
		private const double DefaultLambdaS = 2.5e-6;
		private const double DefaultLambdaC = 0.8e-3;
		private const double MetrePerMicrometre = 1.0e-6;
		private const double MetrePerMillimetre = 1.0e-3;

		/// <summary>
		/// The finest usable cut-off, one pitch along the profile, and the longest one the
		/// filter accepts for this data, both in metres.
		/// </summary>
		private double lambdaMin;
		private double lambdaMax;

		/// <summary>
		/// Short-wave cut-off λs in metres. Text that does not parse yields 0, which OK refuses.
		/// </summary>
		public double LambdaS
		{
			get { return ReadLambda(textBoxLambdaS, MetrePerMicrometre); }
		}

		/// <summary>
		/// Long-wave cut-off λc in metres.
		/// </summary>
		public double LambdaC
		{
			get { return ReadLambda(textBoxLambdaC, MetrePerMillimetre); }
		}

		/// <param name="obj">The calling Topo2DForm, whose RegKey holds the settings. Any other
		/// caller uses the key "BandpassGaussFilter".</param>
		/// <param name="data">The profile to be filtered; it sets the limits.</param>
		public BandpassGaussFilterForm2D(object obj, QuariVex.Data3D.Data3DDouble data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(obj is Topo2DForm)
			{
				this.strRegKeyParent = ((Topo2DForm)obj).RegKey;
			}
			this.regSubKey = this.strRegKeyParent + strRegKeyAddString;

			// A profile runs along X when it has one row and along Y when it has one column.
			if(data.DataNumY <= 1)
			{
				this.lambdaMin = data.PitchX;
			}
			else if(data.DataNumX <= 1)
			{
				this.lambdaMin = data.PitchY;
			}
			else
			{
				this.lambdaMin = Math.Min(data.PitchX, data.PitchY);
			}
			this.lambdaMax = GaussianFilter.GetMaxLambda(data);

			double lambdaS = DefaultLambdaS;
			double lambdaC = DefaultLambdaC;
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey);
			if(rKey != null)
			{
				lambdaS = Convert.ToDouble(rKey.GetValue(strRegKeyLambdaS, DefaultLambdaS));
				lambdaC = Convert.ToDouble(rKey.GetValue(strRegKeyLambdaC, DefaultLambdaC));
				rKey.Close();
			}
			// Values that this data cannot take are moved to the nearest limit.
			lambdaS = Math.Max(lambdaS, this.lambdaMin);
			lambdaC = Math.Min(lambdaC, this.lambdaMax);
			this.textBoxLambdaS.Text = Convert.ToString(lambdaS / MetrePerMicrometre);
			this.textBoxLambdaC.Text = Convert.ToString(lambdaC / MetrePerMillimetre);
			this.labelLambdaMinMax.Text = string.Format("({0} µm ～ {1} mm)",
				CMyMath.Csfig(this.lambdaMin / MetrePerMicrometre, 3),
				CMyMath.Csfig(this.lambdaMax / MetrePerMillimetre, 3));
		}

		private double ReadLambda(TextBox textBox, double metrePerUnit)
		{
			double value;
			if(double.TryParse(textBox.Text, out value) == false)
			{
				return 0.0;
			}
			return value * metrePerUnit;
		}

		/// <summary>
		/// A close with OK is cancelled unless lambdaMin ≤ λs &lt; λc ≤ lambdaMax; accepted
		/// cut-offs are stored, in metres, as strings.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult != DialogResult.OK)
			{
				return;
			}
			if(LambdaS < this.lambdaMin || LambdaS >= LambdaC || LambdaC > this.lambdaMax)
			{
				MessageBox.Show("Invalid Cut off wave length", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(this.regSubKey);
			}
			rKey.SetValue(strRegKeyLambdaS, Convert.ToString(LambdaS));
			rKey.SetValue(strRegKeyLambdaC, Convert.ToString(LambdaC));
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
		private System.Windows.Forms.GroupBox groupBoxCutOff;
		private System.Windows.Forms.Label labelLambdaS;
		private System.Windows.Forms.TextBox textBoxLambdaS;
		private System.Windows.Forms.Label labelLambdaSUnit;
		private System.Windows.Forms.Label labelLambdaC;
		private System.Windows.Forms.TextBox textBoxLambdaC;
		private System.Windows.Forms.Label labelLambdaCUnit;
		private System.Windows.Forms.Label labelLambdaMinMax;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxCutOff = new System.Windows.Forms.GroupBox();
			this.labelLambdaS = new System.Windows.Forms.Label();
			this.textBoxLambdaS = new System.Windows.Forms.TextBox();
			this.labelLambdaSUnit = new System.Windows.Forms.Label();
			this.labelLambdaC = new System.Windows.Forms.Label();
			this.textBoxLambdaC = new System.Windows.Forms.TextBox();
			this.labelLambdaCUnit = new System.Windows.Forms.Label();
			this.labelLambdaMinMax = new System.Windows.Forms.Label();
			this.groupBoxCutOff.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxCutOff
			// 
			this.groupBoxCutOff.Controls.Add(this.labelLambdaS);
			this.groupBoxCutOff.Controls.Add(this.textBoxLambdaS);
			this.groupBoxCutOff.Controls.Add(this.labelLambdaSUnit);
			this.groupBoxCutOff.Controls.Add(this.labelLambdaC);
			this.groupBoxCutOff.Controls.Add(this.textBoxLambdaC);
			this.groupBoxCutOff.Controls.Add(this.labelLambdaCUnit);
			this.groupBoxCutOff.Controls.Add(this.labelLambdaMinMax);
			this.groupBoxCutOff.Location = new System.Drawing.Point(12, 12);
			this.groupBoxCutOff.Name = "groupBoxCutOff";
			this.groupBoxCutOff.Size = new System.Drawing.Size(216, 100);
			this.groupBoxCutOff.TabIndex = 0;
			this.groupBoxCutOff.TabStop = false;
			this.groupBoxCutOff.Text = "Cut off wave length";
			// 
			// labelLambdaS
			// 
			this.labelLambdaS.AutoSize = true;
			this.labelLambdaS.Location = new System.Drawing.Point(12, 24);
			this.labelLambdaS.Name = "labelLambdaS";
			this.labelLambdaS.Size = new System.Drawing.Size(18, 12);
			this.labelLambdaS.TabIndex = 0;
			this.labelLambdaS.Text = "λs";
			// 
			// textBoxLambdaS
			// 
			this.textBoxLambdaS.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxLambdaS.Location = new System.Drawing.Point(48, 20);
			this.textBoxLambdaS.Name = "textBoxLambdaS";
			this.textBoxLambdaS.Size = new System.Drawing.Size(100, 19);
			this.textBoxLambdaS.TabIndex = 1;
			// 
			// labelLambdaSUnit
			// 
			this.labelLambdaSUnit.AutoSize = true;
			this.labelLambdaSUnit.Location = new System.Drawing.Point(154, 24);
			this.labelLambdaSUnit.Name = "labelLambdaSUnit";
			this.labelLambdaSUnit.Size = new System.Drawing.Size(18, 12);
			this.labelLambdaSUnit.TabIndex = 2;
			this.labelLambdaSUnit.Text = "µm";
			// 
			// labelLambdaC
			// 
			this.labelLambdaC.AutoSize = true;
			this.labelLambdaC.Location = new System.Drawing.Point(12, 50);
			this.labelLambdaC.Name = "labelLambdaC";
			this.labelLambdaC.Size = new System.Drawing.Size(18, 12);
			this.labelLambdaC.TabIndex = 3;
			this.labelLambdaC.Text = "λc";
			// 
			// textBoxLambdaC
			// 
			this.textBoxLambdaC.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxLambdaC.Location = new System.Drawing.Point(48, 46);
			this.textBoxLambdaC.Name = "textBoxLambdaC";
			this.textBoxLambdaC.Size = new System.Drawing.Size(100, 19);
			this.textBoxLambdaC.TabIndex = 4;
			// 
			// labelLambdaCUnit
			// 
			this.labelLambdaCUnit.AutoSize = true;
			this.labelLambdaCUnit.Location = new System.Drawing.Point(154, 50);
			this.labelLambdaCUnit.Name = "labelLambdaCUnit";
			this.labelLambdaCUnit.Size = new System.Drawing.Size(20, 12);
			this.labelLambdaCUnit.TabIndex = 5;
			this.labelLambdaCUnit.Text = "mm";
			// 
			// labelLambdaMinMax
			// 
			this.labelLambdaMinMax.AutoSize = true;
			this.labelLambdaMinMax.Location = new System.Drawing.Point(12, 76);
			this.labelLambdaMinMax.Name = "labelLambdaMinMax";
			this.labelLambdaMinMax.Size = new System.Drawing.Size(35, 12);
			this.labelLambdaMinMax.TabIndex = 6;
			this.labelLambdaMinMax.Text = "label1";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 124);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(128, 124);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// BandpassGaussFilterForm2D
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(240, 159);
			this.ControlBox = false;
			this.Controls.Add(this.groupBoxCutOff);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BandpassGaussFilterForm2D";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Band-Pass Gaussian Filter";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBoxCutOff.ResumeLayout(false);
			this.groupBoxCutOff.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

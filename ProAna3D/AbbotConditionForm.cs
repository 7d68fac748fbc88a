/*
 * Lets the user set the material-ratio thresholds and the step counts for an Abbott-Firestone
 * analysis, and keeps them per caller under HKEY_CURRENT_USER. The constructor builds the key path
 * from the caller's key and loads the stored values, or the defaults, into the numeric controls.
 * The properties read the controls back and turn percent into fractions. On an OK close, OnClosing
 * checks the two ratios and either cancels the close or writes all four values back, so the next
 * dialog built with the same parent key starts from them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the conditions of the Abbott-Firestone curve: the two material ratios that
	/// bound the peak, core and valley volumes, the number of steps of the equivalent-line search
	/// and the number of points plotted. The values are kept per calling window in the registry.
	/// </summary>
	public class AbbotConditionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds only the suffix until the constructor prepends the parent key; from then on it is
		/// the full path that both loading and saving use.
		/// </summary>
		private string regKey = @"\AbbotConditionForm";
		private const string strRegKeyDivNumEquivalentLine = "DivNumEquivalentLine";
		private const string strRegKeyThresholdPeakCore = "ThresholdPeakCore";
		private const string strRegKeyThresholdCoreValley = "ThresholdCoreValley";
		private const string strRegKeyDivNumPlot = "DivNumPlot";
		// Vmp at a material ratio of 10 % and Vvv at 80 %, as ISO 25178-2 gives them.
		private const int DefaultDivNumEquivalentLine = 1000;
		private const double DefaultThresholdPeakCore = 0.1;
		private const double DefaultThresholdCoreValley = 0.8;
		private const int DefaultDivNumPlot = 21;

		/// <summary>
		/// Number of steps of the search for the equivalent straight line.
		/// </summary>
		public int DivNumEquivaletLine
		{
			get { return (int)numericUpDownDivNumEquivalentLine.Value; }
		}

		/// <summary>
		/// Material ratio between peaks and core, as a fraction (the dialog shows percent).
		/// </summary>
		public double thresholdPeakCore
		{
			// A value of 12.5 in the dialog returns 0.125.
			get { return Convert.ToDouble(numericUpDownThresholdPeakCore.Value) / 100.0; }
		}

		/// <summary>
		/// Material ratio between core and valleys, as a fraction (the dialog shows percent).
		/// </summary>
		public double thresholdCoreValley
		{
			get { return Convert.ToDouble(numericUpDownThresholdCoreValley.Value) / 100.0; }
		}

		/// <summary>
		/// Number of points of the plotted curve, both ends included.
		/// </summary>
		public int DivNumPlot
		{
			get { return (int)numericUpDownDivNumPlot.Value; }
		}

		/// <summary>
		/// The settings live in a sub-key of the caller's key, e.g. "P" gives
		/// "P\AbbotConditionForm".
		/// </summary>
		public AbbotConditionForm(string _parentRegKey)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.regKey = _parentRegKey + this.regKey;
			// Opened read-only; a missing key is created empty, so every GetValue below falls back
			// to its default.
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regKey);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(this.regKey);
			}
			// A stored value outside a control's Minimum..Maximum makes the Value setter throw;
			// the designer ranges are 1..100000 here and 2..10001 for the plot count.
			numericUpDownDivNumEquivalentLine.Value = Convert.ToDecimal(rKey.GetValue(strRegKeyDivNumEquivalentLine, DefaultDivNumEquivalentLine));
			// Ratios are stored as fractions, written as strings by OnClosing, and shown as
			// percent, so 0.1 becomes 10.0; the threshold controls keep the NumericUpDown default
			// range of 0 to 100.
			numericUpDownThresholdPeakCore.Value = Convert.ToDecimal(Convert.ToDouble(rKey.GetValue(strRegKeyThresholdPeakCore, DefaultThresholdPeakCore)) * 100.0);
			numericUpDownThresholdCoreValley.Value = Convert.ToDecimal(Convert.ToDouble(rKey.GetValue(strRegKeyThresholdCoreValley, DefaultThresholdCoreValley)) * 100.0);
			numericUpDownDivNumPlot.Value = Convert.ToDecimal(rKey.GetValue(strRegKeyDivNumPlot, DefaultDivNumPlot));
			rKey.Close();
		}

		/// <summary>
		/// A close with OK is cancelled unless the peak/core ratio lies below the core/valley
		/// ratio, both strictly between 0 and 100 %. Accepted values are written to the registry.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel closes without checks and leaves the registry unchanged.
			if(this.DialogResult != DialogResult.OK)
			{
				return;
			}
			// For example, 10 % and 80 % give 0.1 and 0.8 and pass, while 80 % and 10 %, or two
			// equal values, fail; setting e.Cancel keeps the window open.
			if(thresholdPeakCore <= 0.0 || thresholdPeakCore >= thresholdCoreValley || thresholdCoreValley >= 1.0)
			{
				MessageBox.Show("The material ratios must be 0 < peak/core < core/valley < 100 %.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}
			// Reopened writable here, because the key opened in the constructor was read-only and
			// is already closed.
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(this.regKey);
			}
			// Step counts are stored as integers, while the ratios are stored as strings of
			// fractions such as 0.1, which the constructor parses back.
			rKey.SetValue(strRegKeyDivNumEquivalentLine, DivNumEquivaletLine);
			rKey.SetValue(strRegKeyThresholdPeakCore, Convert.ToString(thresholdPeakCore));
			rKey.SetValue(strRegKeyThresholdCoreValley, Convert.ToString(thresholdCoreValley));
			rKey.SetValue(strRegKeyDivNumPlot, DivNumPlot);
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
		private System.Windows.Forms.GroupBox groupBoxThreshold;
		private System.Windows.Forms.Label labelThresholdPeakCore;
		private System.Windows.Forms.Label labelThresholdCoreValley;
		private System.Windows.Forms.NumericUpDown numericUpDownThresholdPeakCore;
		private System.Windows.Forms.NumericUpDown numericUpDownThresholdCoreValley;
		private System.Windows.Forms.Label labelDivNumEquivalentLine;
		private System.Windows.Forms.NumericUpDown numericUpDownDivNumEquivalentLine;
		private System.Windows.Forms.Label labelDivNumPlot;
		private System.Windows.Forms.NumericUpDown numericUpDownDivNumPlot;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxThreshold = new System.Windows.Forms.GroupBox();
			this.labelThresholdPeakCore = new System.Windows.Forms.Label();
			this.labelThresholdCoreValley = new System.Windows.Forms.Label();
			this.numericUpDownThresholdPeakCore = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownThresholdCoreValley = new System.Windows.Forms.NumericUpDown();
			this.labelDivNumEquivalentLine = new System.Windows.Forms.Label();
			this.numericUpDownDivNumEquivalentLine = new System.Windows.Forms.NumericUpDown();
			this.labelDivNumPlot = new System.Windows.Forms.Label();
			this.numericUpDownDivNumPlot = new System.Windows.Forms.NumericUpDown();
			this.groupBoxThreshold.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThresholdPeakCore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThresholdCoreValley)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDivNumEquivalentLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDivNumPlot)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxThreshold
			// 
			this.groupBoxThreshold.Controls.Add(this.labelThresholdPeakCore);
			this.groupBoxThreshold.Controls.Add(this.numericUpDownThresholdPeakCore);
			this.groupBoxThreshold.Controls.Add(this.labelThresholdCoreValley);
			this.groupBoxThreshold.Controls.Add(this.numericUpDownThresholdCoreValley);
			this.groupBoxThreshold.Location = new System.Drawing.Point(12, 12);
			this.groupBoxThreshold.Name = "groupBoxThreshold";
			this.groupBoxThreshold.Size = new System.Drawing.Size(236, 76);
			this.groupBoxThreshold.TabIndex = 0;
			this.groupBoxThreshold.TabStop = false;
			this.groupBoxThreshold.Text = "Material ratio, %";
			// 
			// labelThresholdPeakCore
			// 
			this.labelThresholdPeakCore.AutoSize = true;
			this.labelThresholdPeakCore.Location = new System.Drawing.Point(10, 24);
			this.labelThresholdPeakCore.Name = "labelThresholdPeakCore";
			this.labelThresholdPeakCore.Size = new System.Drawing.Size(62, 12);
			this.labelThresholdPeakCore.TabIndex = 0;
			this.labelThresholdPeakCore.Text = "Peak / Core";
			// 
			// numericUpDownThresholdPeakCore
			// 
			this.numericUpDownThresholdPeakCore.DecimalPlaces = 1;
			this.numericUpDownThresholdPeakCore.Location = new System.Drawing.Point(140, 20);
			this.numericUpDownThresholdPeakCore.Name = "numericUpDownThresholdPeakCore";
			this.numericUpDownThresholdPeakCore.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownThresholdPeakCore.TabIndex = 1;
			// 
			// labelThresholdCoreValley
			// 
			this.labelThresholdCoreValley.AutoSize = true;
			this.labelThresholdCoreValley.Location = new System.Drawing.Point(10, 50);
			this.labelThresholdCoreValley.Name = "labelThresholdCoreValley";
			this.labelThresholdCoreValley.Size = new System.Drawing.Size(67, 12);
			this.labelThresholdCoreValley.TabIndex = 2;
			this.labelThresholdCoreValley.Text = "Core / Valley";
			// 
			// numericUpDownThresholdCoreValley
			// 
			this.numericUpDownThresholdCoreValley.DecimalPlaces = 1;
			this.numericUpDownThresholdCoreValley.Location = new System.Drawing.Point(140, 46);
			this.numericUpDownThresholdCoreValley.Name = "numericUpDownThresholdCoreValley";
			this.numericUpDownThresholdCoreValley.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownThresholdCoreValley.TabIndex = 3;
			// 
			// labelDivNumEquivalentLine
			// 
			this.labelDivNumEquivalentLine.AutoSize = true;
			this.labelDivNumEquivalentLine.Location = new System.Drawing.Point(22, 102);
			this.labelDivNumEquivalentLine.Name = "labelDivNumEquivalentLine";
			this.labelDivNumEquivalentLine.Size = new System.Drawing.Size(108, 12);
			this.labelDivNumEquivalentLine.TabIndex = 1;
			this.labelDivNumEquivalentLine.Text = "Equivalent line steps";
			// 
			// numericUpDownDivNumEquivalentLine
			// 
			this.numericUpDownDivNumEquivalentLine.Location = new System.Drawing.Point(152, 98);
			this.numericUpDownDivNumEquivalentLine.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numericUpDownDivNumEquivalentLine.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownDivNumEquivalentLine.Name = "numericUpDownDivNumEquivalentLine";
			this.numericUpDownDivNumEquivalentLine.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownDivNumEquivalentLine.TabIndex = 2;
			this.numericUpDownDivNumEquivalentLine.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// labelDivNumPlot
			// 
			this.labelDivNumPlot.AutoSize = true;
			this.labelDivNumPlot.Location = new System.Drawing.Point(22, 128);
			this.labelDivNumPlot.Name = "labelDivNumPlot";
			this.labelDivNumPlot.Size = new System.Drawing.Size(84, 12);
			this.labelDivNumPlot.TabIndex = 3;
			this.labelDivNumPlot.Text = "Plotted points";
			// 
			// numericUpDownDivNumPlot
			// 
			this.numericUpDownDivNumPlot.Location = new System.Drawing.Point(152, 124);
			this.numericUpDownDivNumPlot.Maximum = new decimal(new int[] {
            10001,
            0,
            0,
            0});
			this.numericUpDownDivNumPlot.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.numericUpDownDivNumPlot.Name = "numericUpDownDivNumPlot";
			this.numericUpDownDivNumPlot.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownDivNumPlot.TabIndex = 4;
			this.numericUpDownDivNumPlot.Value = new decimal(new int[] {
            21,
            0,
            0,
            0});
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(110, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(138, 160);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(110, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// AbbotConditionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(260, 195);
			this.ControlBox = false;
			this.Controls.Add(this.numericUpDownDivNumPlot);
			this.Controls.Add(this.labelDivNumPlot);
			this.Controls.Add(this.numericUpDownDivNumEquivalentLine);
			this.Controls.Add(this.labelDivNumEquivalentLine);
			this.Controls.Add(this.groupBoxThreshold);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AbbotConditionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Abbott-Firestone Curve";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBoxThreshold.ResumeLayout(false);
			this.groupBoxThreshold.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThresholdPeakCore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThresholdCoreValley)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDivNumEquivalentLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDivNumPlot)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

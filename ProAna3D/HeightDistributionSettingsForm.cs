/*
 * Collects the settings for a height distribution of the calling window's data. The constructor
 * takes three things from the parent form: its registry key, its data and its height unit. It
 * fills Min and Max with the data's height extremes converted into that unit. It then loads the
 * stored bin count, kind and clipboard flag, or the defaults if none are stored. The public
 * properties read the controls back on demand, with Min and Max re-parsed and converted to base
 * units on each call. OnClosing checks the range when OK is pressed and only then writes the
 * non-range settings back under the same key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// Settings of the height distribution: the height range, the number of bins, what each bin
	/// shows and whether the clipboard text carries the details. The range starts at the data's
	/// lowest and highest height; the other settings are kept per parent window in the registry.
	/// </summary>
	public class HeightDistributionSettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays "HeightDistribution" when the caller is neither form type, which gives the subkey
		/// "HeightDistribution\HeightDistributionSettingsForm".
		/// </summary>
		private string strRegKeyParent = "HeightDistribution";
		/// <summary>
		/// Replaced in the constructor before any registry access, so the initializer value is
		/// never used for reading or writing.
		/// </summary>
		private string regSubKey = "HeightDistribution";
		private const string strRegKeyAddString = @"\HeightDistributionSettingsForm";
		private const string strRegKeyIntervalNumber = "IntervalNumber";
		private const string strRegKeyKind = "Kind";
		private const string strRegKeyClipBoardCopyDetail = "ClipBoardCopyDetail";
		private const int DefaultIntervalNumber = 52;
		private const HeightDistributionKind DefaultKind = HeightDistributionKind.ProbabilityDensity;
		private const bool DefaultClipBoardCopyDetail = true;

		/// <summary>
		/// Height unit the range is typed in.
		/// </summary>
		private Unit unitZ = new Unit();

		/// <summary>
		/// Lower end of the range, in base units. Text that does not parse gives NaN, which OK
		/// refuses.
		/// </summary>
		public double Min
		{
			get { return ReadHeight(textBoxMin); }
		}

		/// <summary>
		/// Upper end of the range, in base units.
		/// </summary>
		public double Max
		{
			get { return ReadHeight(textBoxMax); }
		}

		/// <summary>
		/// Number of bins, the two open-ended outer bins included, so at least 3.
		/// </summary>
		public int IntervalNumber
		{
			get { return (int)numericUpDownIntervalNumber.Value; }
		}

		/// <summary>
		/// Reads the radio buttons in order; when neither of the first two is checked the result is
		/// ProbabilityDensity.
		/// </summary>
		public HeightDistributionKind KindOfHeightDistribution
		{
			get
			{
				if(radioButtonFrequency.Checked)
				{
					return HeightDistributionKind.Frequency;
				}
				if(radioButtonRelativeFrequency.Checked)
				{
					return HeightDistributionKind.RelativeFrequency;
				}
				return HeightDistributionKind.ProbabilityDensity;
			}
		}

		/// <summary>
		/// true when the clipboard text gets the column titles and the number of data.
		/// </summary>
		public bool ClipBoardCopyDetail
		{
			get { return checkBoxClipBoardCopyDetail.Checked; }
		}

		/// <param name="obj">The calling Topo2DForm or TopoContourForm, whose data, height unit
		/// and RegKey are read.</param>
		public HeightDistributionSettingsForm(object obj)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stays null for any other caller; the text boxes then stay empty, Min and Max are
			// NaN, and OK is refused until heights are typed.
			QuariVex.Data3D.Data3DDouble data = null;
			if(obj is Topo2DForm)
			{
				this.strRegKeyParent = ((Topo2DForm)obj).RegKey;
				data = ((Topo2DForm)obj).data;
				((Topo2DForm)obj).Profile2DHandle.Setting.unitZ.CopyTo(this.unitZ);
			}
			else if(obj is TopoContourForm)
			{
				this.strRegKeyParent = ((TopoContourForm)obj).RegKey;
				data = ((TopoContourForm)obj).data;
				((TopoContourForm)obj).ContourHandle.UnitZ.CopyTo(this.unitZ);
			}
			// Built only after the parent's RegKey is known, so the read below and the write in
			// OnClosing both use the per-parent subkey.
			this.regSubKey = this.strRegKeyParent + strRegKeyAddString;

			this.labelMinUnit.Text = this.labelMaxUnit.Text = this.unitZ.FullUnitString;
			if(data != null)
			{
				// Convert.ToString and double.TryParse in ReadHeight both use the current culture,
				// so the shown text parses back to the same number.
				this.textBoxMin.Text = Convert.ToString(this.unitZ.ConvertFromNone(data.MinZ));
				this.textBoxMax.Text = Convert.ToString(this.unitZ.ConvertFromNone(data.MaxZ));
			}

			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey);
			int intervalNumber = DefaultIntervalNumber;
			HeightDistributionKind kind = DefaultKind;
			bool detail = DefaultClipBoardCopyDetail;
			if(rKey != null)
			{
				// GetValue returns the given default when the value is missing; the bin count
				// comes back from the registry as an int.
				intervalNumber = Convert.ToInt32(rKey.GetValue(strRegKeyIntervalNumber, DefaultIntervalNumber));
				// The int-to-enum cast does not check the number, but an unknown kind checks
				// neither of the first two buttons and so ends up as ProbabilityDensity.
				kind = (HeightDistributionKind)Convert.ToInt32(rKey.GetValue(strRegKeyKind, (int)DefaultKind));
				// SetValue stored the bool as the text "True" or "False", which Convert.ToBoolean
				// parses back.
				detail = Convert.ToBoolean(rKey.GetValue(strRegKeyClipBoardCopyDetail, DefaultClipBoardCopyDetail));
				rKey.Close();
			}
			// Raises a stored count below the box's Minimum of 3 to 3, e.g. 1 becomes 3.
			this.numericUpDownIntervalNumber.Value = Math.Max(intervalNumber, (int)this.numericUpDownIntervalNumber.Minimum);
			this.radioButtonFrequency.Checked = (kind == HeightDistributionKind.Frequency);
			this.radioButtonRelativeFrequency.Checked = (kind == HeightDistributionKind.RelativeFrequency);
			// Set explicitly because the designer leaves ProbabilityDensity checked, so exactly
			// one button ends up checked.
			this.radioButtonProbabilityDensity.Checked = !(this.radioButtonFrequency.Checked || this.radioButtonRelativeFrequency.Checked);
			this.checkBoxClipBoardCopyDetail.Checked = detail;
		}

		/// <summary>
		/// Text in unitZ converted to base units; NaN when it does not parse.
		/// </summary>
		private double ReadHeight(TextBox textBox)
		{
			double value;
			// Empty text also fails to parse and gives NaN.
			if(double.TryParse(textBox.Text, out value) == false)
			{
				return double.NaN;
			}
			return this.unitZ.ConvertToNone(value);
		}

		/// <summary>
		/// A close with OK is cancelled unless Min and Max are finite numbers with Min below Max
		/// (HeightDistribution.Calc fails on an empty range). Accepted settings other than the
		/// range are stored.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel closes without any check and stores nothing.
			if(this.DialogResult != DialogResult.OK)
			{
				return;
			}
			// Any comparison with NaN is false, so text that does not parse fails Min < Max; equal
			// values such as 5 and 5 fail it too.
			if(!(Min < Max) || double.IsInfinity(Min) || double.IsInfinity(Max))
			{
				MessageBox.Show("Invalid range: Min must be below Max.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}
			// Opened for writing and created if absent; the range is not stored because it is
			// taken from the data each time.
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(this.regSubKey);
			}
			rKey.SetValue(strRegKeyIntervalNumber, IntervalNumber);
			rKey.SetValue(strRegKeyKind, (int)KindOfHeightDistribution);
			rKey.SetValue(strRegKeyClipBoardCopyDetail, ClipBoardCopyDetail);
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
		private System.Windows.Forms.GroupBox groupBoxRange;
		private System.Windows.Forms.Label labelMin;
		private System.Windows.Forms.TextBox textBoxMin;
		private System.Windows.Forms.Label labelMinUnit;
		private System.Windows.Forms.Label labelMax;
		private System.Windows.Forms.TextBox textBoxMax;
		private System.Windows.Forms.Label labelMaxUnit;
		private System.Windows.Forms.Label labelIntervalNumber;
		private System.Windows.Forms.NumericUpDown numericUpDownIntervalNumber;
		private System.Windows.Forms.GroupBox groupBoxKind;
		private System.Windows.Forms.RadioButton radioButtonFrequency;
		private System.Windows.Forms.RadioButton radioButtonRelativeFrequency;
		private System.Windows.Forms.RadioButton radioButtonProbabilityDensity;
		private System.Windows.Forms.CheckBox checkBoxClipBoardCopyDetail;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxRange = new System.Windows.Forms.GroupBox();
			this.labelMin = new System.Windows.Forms.Label();
			this.textBoxMin = new System.Windows.Forms.TextBox();
			this.labelMinUnit = new System.Windows.Forms.Label();
			this.labelMax = new System.Windows.Forms.Label();
			this.textBoxMax = new System.Windows.Forms.TextBox();
			this.labelMaxUnit = new System.Windows.Forms.Label();
			this.labelIntervalNumber = new System.Windows.Forms.Label();
			this.numericUpDownIntervalNumber = new System.Windows.Forms.NumericUpDown();
			this.groupBoxKind = new System.Windows.Forms.GroupBox();
			this.radioButtonFrequency = new System.Windows.Forms.RadioButton();
			this.radioButtonRelativeFrequency = new System.Windows.Forms.RadioButton();
			this.radioButtonProbabilityDensity = new System.Windows.Forms.RadioButton();
			this.checkBoxClipBoardCopyDetail = new System.Windows.Forms.CheckBox();
			this.groupBoxRange.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalNumber)).BeginInit();
			this.groupBoxKind.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxRange
			// 
			this.groupBoxRange.Controls.Add(this.labelMin);
			this.groupBoxRange.Controls.Add(this.textBoxMin);
			this.groupBoxRange.Controls.Add(this.labelMinUnit);
			this.groupBoxRange.Controls.Add(this.labelMax);
			this.groupBoxRange.Controls.Add(this.textBoxMax);
			this.groupBoxRange.Controls.Add(this.labelMaxUnit);
			this.groupBoxRange.Location = new System.Drawing.Point(12, 12);
			this.groupBoxRange.Name = "groupBoxRange";
			this.groupBoxRange.Size = new System.Drawing.Size(220, 76);
			this.groupBoxRange.TabIndex = 0;
			this.groupBoxRange.TabStop = false;
			this.groupBoxRange.Text = "Height range";
			// 
			// labelMin
			// 
			this.labelMin.AutoSize = true;
			this.labelMin.Location = new System.Drawing.Point(10, 24);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(23, 12);
			this.labelMin.TabIndex = 0;
			this.labelMin.Text = "Min";
			// 
			// textBoxMin
			// 
			this.textBoxMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxMin.Location = new System.Drawing.Point(48, 20);
			this.textBoxMin.Name = "textBoxMin";
			this.textBoxMin.Size = new System.Drawing.Size(110, 19);
			this.textBoxMin.TabIndex = 1;
			// 
			// labelMinUnit
			// 
			this.labelMinUnit.AutoSize = true;
			this.labelMinUnit.Location = new System.Drawing.Point(164, 24);
			this.labelMinUnit.Name = "labelMinUnit";
			this.labelMinUnit.Size = new System.Drawing.Size(24, 12);
			this.labelMinUnit.TabIndex = 2;
			this.labelMinUnit.Text = "unit";
			// 
			// labelMax
			// 
			this.labelMax.AutoSize = true;
			this.labelMax.Location = new System.Drawing.Point(10, 50);
			this.labelMax.Name = "labelMax";
			this.labelMax.Size = new System.Drawing.Size(26, 12);
			this.labelMax.TabIndex = 3;
			this.labelMax.Text = "Max";
			// 
			// textBoxMax
			// 
			this.textBoxMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxMax.Location = new System.Drawing.Point(48, 46);
			this.textBoxMax.Name = "textBoxMax";
			this.textBoxMax.Size = new System.Drawing.Size(110, 19);
			this.textBoxMax.TabIndex = 4;
			// 
			// labelMaxUnit
			// 
			this.labelMaxUnit.AutoSize = true;
			this.labelMaxUnit.Location = new System.Drawing.Point(164, 50);
			this.labelMaxUnit.Name = "labelMaxUnit";
			this.labelMaxUnit.Size = new System.Drawing.Size(24, 12);
			this.labelMaxUnit.TabIndex = 5;
			this.labelMaxUnit.Text = "unit";
			// 
			// labelIntervalNumber
			// 
			this.labelIntervalNumber.AutoSize = true;
			this.labelIntervalNumber.Location = new System.Drawing.Point(22, 102);
			this.labelIntervalNumber.Name = "labelIntervalNumber";
			this.labelIntervalNumber.Size = new System.Drawing.Size(84, 12);
			this.labelIntervalNumber.TabIndex = 1;
			this.labelIntervalNumber.Text = "Number of bins";
			// 
			// numericUpDownIntervalNumber
			// 
			this.numericUpDownIntervalNumber.Location = new System.Drawing.Point(140, 98);
			this.numericUpDownIntervalNumber.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.numericUpDownIntervalNumber.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericUpDownIntervalNumber.Name = "numericUpDownIntervalNumber";
			this.numericUpDownIntervalNumber.Size = new System.Drawing.Size(80, 19);
			this.numericUpDownIntervalNumber.TabIndex = 2;
			this.numericUpDownIntervalNumber.Value = new decimal(new int[] {
            52,
            0,
            0,
            0});
			// 
			// groupBoxKind
			// 
			this.groupBoxKind.Controls.Add(this.radioButtonFrequency);
			this.groupBoxKind.Controls.Add(this.radioButtonRelativeFrequency);
			this.groupBoxKind.Controls.Add(this.radioButtonProbabilityDensity);
			this.groupBoxKind.Location = new System.Drawing.Point(12, 128);
			this.groupBoxKind.Name = "groupBoxKind";
			this.groupBoxKind.Size = new System.Drawing.Size(220, 96);
			this.groupBoxKind.TabIndex = 3;
			this.groupBoxKind.TabStop = false;
			this.groupBoxKind.Text = "Output";
			// 
			// radioButtonFrequency
			// 
			this.radioButtonFrequency.Location = new System.Drawing.Point(12, 18);
			this.radioButtonFrequency.Name = "radioButtonFrequency";
			this.radioButtonFrequency.Size = new System.Drawing.Size(196, 22);
			this.radioButtonFrequency.TabIndex = 0;
			this.radioButtonFrequency.Text = "Frequency";
			// 
			// radioButtonRelativeFrequency
			// 
			this.radioButtonRelativeFrequency.Location = new System.Drawing.Point(12, 42);
			this.radioButtonRelativeFrequency.Name = "radioButtonRelativeFrequency";
			this.radioButtonRelativeFrequency.Size = new System.Drawing.Size(196, 22);
			this.radioButtonRelativeFrequency.TabIndex = 1;
			this.radioButtonRelativeFrequency.Text = "Relative Frequency";
			// 
			// radioButtonProbabilityDensity
			// 
			this.radioButtonProbabilityDensity.Checked = true;
			this.radioButtonProbabilityDensity.Location = new System.Drawing.Point(12, 66);
			this.radioButtonProbabilityDensity.Name = "radioButtonProbabilityDensity";
			this.radioButtonProbabilityDensity.Size = new System.Drawing.Size(196, 22);
			this.radioButtonProbabilityDensity.TabIndex = 2;
			this.radioButtonProbabilityDensity.TabStop = true;
			this.radioButtonProbabilityDensity.Text = "Probability Density";
			// 
			// checkBoxClipBoardCopyDetail
			// 
			this.checkBoxClipBoardCopyDetail.Location = new System.Drawing.Point(24, 232);
			this.checkBoxClipBoardCopyDetail.Name = "checkBoxClipBoardCopyDetail";
			this.checkBoxClipBoardCopyDetail.Size = new System.Drawing.Size(208, 22);
			this.checkBoxClipBoardCopyDetail.TabIndex = 4;
			this.checkBoxClipBoardCopyDetail.Text = "Copy with details";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 266);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(132, 266);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// HeightDistributionSettingsForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(244, 301);
			this.ControlBox = false;
			this.Controls.Add(this.checkBoxClipBoardCopyDetail);
			this.Controls.Add(this.groupBoxKind);
			this.Controls.Add(this.numericUpDownIntervalNumber);
			this.Controls.Add(this.labelIntervalNumber);
			this.Controls.Add(this.groupBoxRange);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HeightDistributionSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Height Distribution";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBoxRange.ResumeLayout(false);
			this.groupBoxRange.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownIntervalNumber)).EndInit();
			this.groupBoxKind.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

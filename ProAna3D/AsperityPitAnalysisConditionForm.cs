/*
 * Collects the conditions for an asperity / pit analysis in a fixed dialog: a radius sign choice
 * with an optional sigma limit, plus edge, out-of-region and height-limit removal with its own
 * sigma coefficient. The constructor loads the last saved values from a per-user registry key
 * below the caller's key, and the OK handler writes them back. The public properties read the
 * controls directly, so callers read them once the dialog has closed. The radius sign travels as
 * an index from 0 to 2, which SelectRadiusSign and GetSelectedRadiusSignIndex translate to and
 * from the radio buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using QuariVex.Data3D;

namespace ProAna3D
{
	/// <summary>
	/// AsperityPitAnalysisConditionForm の概要の説明です。
	/// </summary>
	public class AsperityPitAnalysisConditionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonRadiusAll;
		private System.Windows.Forms.RadioButton radioButtonRadiusPositive;
		private System.Windows.Forms.RadioButton radioButtonRadiusNegative;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxRemoveEdge;
		private System.Windows.Forms.CheckBox checkBoxRemoveOutOfRegion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxRadiusWithin;
		/// <summary>
		/// Designer values give three decimal places, a minimum of 0.1 and a start of 3; no Maximum
		/// is set, so the NumericUpDown default of 100 applies.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownRadiusWithinSigmaValue;
		private System.Windows.Forms.CheckBox checkBoxRemoveHeightOutOfLimit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDownRemoveHeightOutOfLimitSigmaValue;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// These strings are the stored value names as they stand; editing one loses the value
		/// already saved under the old name.
		/// </summary>
		private	const	string	strRegKeyRadiusSignSelect = @"RadiusSingSelect";
		private	const	string	strRegKeyRaduisWithinChecked = @"RadiusWithinChecked";
		private	const	string	strRegKeyRadiusWithinValue = @"RadiusWithinValue";
		private	const	string	strRegKeyRemoveEdgeChecked = @"RemoveEdgeCheced";
		private	const	string	strRegKeyRemoveOutOfRegionChecked = @"RemoveOutOfRegionChecked";
		private	const	string	strRegKeyRemoveHigherLowerThanChecked = "RemoveHigherLowerThanChecked";
		private	const	string	strRegKeyRemoveHigerLowerThanValue = "RemoverHigherLoweThanValue";

		/// <summary>
		/// Every property reads the live controls, so after Cancel they return whatever the user
		/// last set, not the stored values; check the dialog result first.
		/// </summary>
		public int RadiusSignNo
		{
			get
			{
				return GetSelectedRadiusSignIndex();
			}
		}

		public	bool	DoRadiusLimitProcessApply
		{
			get
			{
				return	checkBoxRadiusWithin.Checked;
			}
		}

		/// <summary>
		/// The decimal widens to double, so a box showing 2.5 yields 2.5.
		/// </summary>
		public	double	RadiusLimitProcessSigmaCoefValue
		{
			get
			{
				return	(double) numericUpDownRadiusWithinSigmaValue.Value;
			}
		}

		public	bool	DoRemoveEdge
		{
			get
			{
				return	checkBoxRemoveEdge.Checked;
			}
		}

		public	bool	DoRemoveOutOfRegionSummit
		{
			get
			{
				return	checkBoxRemoveOutOfRegion.Checked;
			}
		}

		public	bool	DoHeightLimitApply
		{
			get
			{
				return	checkBoxRemoveHeightOutOfLimit.Checked;
			}
		}

		public	double	HeightLimitSigmaCoefVale
		{
			get
			{
				return	(double) numericUpDownRemoveHeightOutOfLimitSigmaValue.Value;
			}
		}

		/// <summary>
		/// The leading backslash is what joins this leaf name onto the parent path in the
		/// constructor.
		/// </summary>
		string	regKey = @"\AsperityPitAnalysisConditionForm";

		public AsperityPitAnalysisConditionForm(string parentRegKey)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// The field is turned into the full key path here, and the OK handler reuses it: a
			// parent of "Software\App" gives "Software\App\AsperityPitAnalysisConditionForm" under
			// the current user.
			regKey = parentRegKey + regKey;
			// A freshly created key has no values, so on first use every read below falls back to
			// its designer value.
			RegistryKey	CUkey = Registry.CurrentUser.OpenSubKey(regKey, true);
			if( CUkey == null )
				CUkey = Registry.CurrentUser.CreateSubKey(regKey);

			// Each read falls back to the control's designer value when the name is absent. A
			// value that fails to convert, or a sigma outside the control's range (minimum 0.1),
			// throws. The catch then leaves that control and every later one at its designer
			// value.
			try
			{
				// The fallback -1 makes SelectRadiusSign keep the designer choice, Positive.
				int	RadiusSingNo = Convert.ToInt32(CUkey.GetValue(strRegKeyRadiusSignSelect, -1));
				this.SelectRadiusSign(RadiusSingNo);

				// Restoring Checked raises CheckedChanged only when the value changes, so the
				// sigma box's Enabled follows the restored state.
				checkBoxRadiusWithin.Checked
					= Convert.ToBoolean(CUkey.GetValue(strRegKeyRaduisWithinChecked, checkBoxRadiusWithin.Checked));
				numericUpDownRadiusWithinSigmaValue.Value
					= Convert.ToDecimal(CUkey.GetValue(strRegKeyRadiusWithinValue, numericUpDownRadiusWithinSigmaValue.Value));

				checkBoxRemoveEdge.Checked
					= Convert.ToBoolean(CUkey.GetValue(strRegKeyRemoveEdgeChecked, checkBoxRemoveEdge.Checked));
				checkBoxRemoveOutOfRegion.Checked
					= Convert.ToBoolean(CUkey.GetValue(strRegKeyRemoveOutOfRegionChecked, checkBoxRemoveOutOfRegion.Checked));
				checkBoxRemoveHeightOutOfLimit.Checked
					= Convert.ToBoolean(CUkey.GetValue(strRegKeyRemoveHigherLowerThanChecked, checkBoxRemoveHeightOutOfLimit.Checked));
				numericUpDownRemoveHeightOutOfLimitSigmaValue.Value
					= Convert.ToDecimal(CUkey.GetValue(strRegKeyRemoveHigerLowerThanValue, numericUpDownRemoveHeightOutOfLimitSigmaValue.Value));

			}
			catch
			{}
			// This runs after the catch, so the key is closed even when a read failed.
			CUkey.Close();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer-owned components are released here; the base Form disposes the child
			// controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownRadiusWithinSigmaValue = new System.Windows.Forms.NumericUpDown();
			this.checkBoxRadiusWithin = new System.Windows.Forms.CheckBox();
			this.radioButtonRadiusNegative = new System.Windows.Forms.RadioButton();
			this.radioButtonRadiusPositive = new System.Windows.Forms.RadioButton();
			this.radioButtonRadiusAll = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue = new System.Windows.Forms.NumericUpDown();
			this.checkBoxRemoveHeightOutOfLimit = new System.Windows.Forms.CheckBox();
			this.checkBoxRemoveOutOfRegion = new System.Windows.Forms.CheckBox();
			this.checkBoxRemoveEdge = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadiusWithinSigmaValue)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveHeightOutOfLimitSigmaValue)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(16, 234);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(120, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKOnClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(152, 234);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(120, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.numericUpDownRadiusWithinSigmaValue);
			this.groupBox1.Controls.Add(this.checkBoxRadiusWithin);
			this.groupBox1.Controls.Add(this.radioButtonRadiusNegative);
			this.groupBox1.Controls.Add(this.radioButtonRadiusPositive);
			this.groupBox1.Controls.Add(this.radioButtonRadiusAll);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 96);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Radius";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.label1.Location = new System.Drawing.Point(232, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(12, 18);
			this.label1.TabIndex = 5;
			this.label1.Text = "s";
			// 
			// numericUpDownRadiusWithinSigmaValue
			// 
			this.numericUpDownRadiusWithinSigmaValue.DecimalPlaces = 3;
			this.numericUpDownRadiusWithinSigmaValue.Location = new System.Drawing.Point(178, 18);
			this.numericUpDownRadiusWithinSigmaValue.Minimum = new System.Decimal(new int[] {
																								 1,
																								 0,
																								 0,
																								 65536});
			this.numericUpDownRadiusWithinSigmaValue.Name = "numericUpDownRadiusWithinSigmaValue";
			this.numericUpDownRadiusWithinSigmaValue.Size = new System.Drawing.Size(51, 19);
			this.numericUpDownRadiusWithinSigmaValue.TabIndex = 4;
			this.numericUpDownRadiusWithinSigmaValue.Value = new System.Decimal(new int[] {
																							   3,
																							   0,
																							   0,
																							   0});
			this.numericUpDownRadiusWithinSigmaValue.Leave += new System.EventHandler(this.NumericUpDownRadiusWithinSigmaValueOnLeave);
			// 
			// checkBoxRadiusWithin
			// 
			this.checkBoxRadiusWithin.Checked = true;
			this.checkBoxRadiusWithin.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRadiusWithin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRadiusWithin.Location = new System.Drawing.Point(120, 16);
			this.checkBoxRadiusWithin.Name = "checkBoxRadiusWithin";
			this.checkBoxRadiusWithin.Size = new System.Drawing.Size(56, 24);
			this.checkBoxRadiusWithin.TabIndex = 3;
			this.checkBoxRadiusWithin.Text = "Within";
			this.checkBoxRadiusWithin.CheckedChanged += new System.EventHandler(this.CheckBoxRadiusWithinOnCheckedChanged);
			// 
			// radioButtonRadiusNegative
			// 
			this.radioButtonRadiusNegative.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonRadiusNegative.Location = new System.Drawing.Point(16, 64);
			this.radioButtonRadiusNegative.Name = "radioButtonRadiusNegative";
			this.radioButtonRadiusNegative.Size = new System.Drawing.Size(80, 24);
			this.radioButtonRadiusNegative.TabIndex = 2;
			this.radioButtonRadiusNegative.Text = "Negative";
			// 
			// radioButtonRadiusPositive
			// 
			this.radioButtonRadiusPositive.Checked = true;
			this.radioButtonRadiusPositive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonRadiusPositive.Location = new System.Drawing.Point(16, 40);
			this.radioButtonRadiusPositive.Name = "radioButtonRadiusPositive";
			this.radioButtonRadiusPositive.Size = new System.Drawing.Size(80, 24);
			this.radioButtonRadiusPositive.TabIndex = 1;
			this.radioButtonRadiusPositive.TabStop = true;
			this.radioButtonRadiusPositive.Text = "Positive";
			// 
			// radioButtonRadiusAll
			// 
			this.radioButtonRadiusAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonRadiusAll.Location = new System.Drawing.Point(16, 16);
			this.radioButtonRadiusAll.Name = "radioButtonRadiusAll";
			this.radioButtonRadiusAll.Size = new System.Drawing.Size(56, 24);
			this.radioButtonRadiusAll.TabIndex = 0;
			this.radioButtonRadiusAll.Text = "All";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.numericUpDownRemoveHeightOutOfLimitSigmaValue);
			this.groupBox2.Controls.Add(this.checkBoxRemoveHeightOutOfLimit);
			this.groupBox2.Controls.Add(this.checkBoxRemoveOutOfRegion);
			this.groupBox2.Controls.Add(this.checkBoxRemoveEdge);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(16, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(253, 83);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Remove";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.label2.Location = new System.Drawing.Point(198, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 18);
			this.label2.TabIndex = 4;
			this.label2.Text = "s";
			// 
			// numericUpDownRemoveHeightOutOfLimitSigmaValue
			// 
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.DecimalPlaces = 3;
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Location = new System.Drawing.Point(144, 48);
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Minimum = new System.Decimal(new int[] {
																										  1,
																										  0,
																										  0,
																										  65536});
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Name = "numericUpDownRemoveHeightOutOfLimitSigmaValue";
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Size = new System.Drawing.Size(51, 19);
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.TabIndex = 3;
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Value = new System.Decimal(new int[] {
																										3,
																										0,
																										0,
																										0});
			this.numericUpDownRemoveHeightOutOfLimitSigmaValue.Leave += new System.EventHandler(this.NumericUpDownRemoveHeightOutOfLimitSigmaValueOnLeave);
			// 
			// checkBoxRemoveHeightOutOfLimit
			// 
			this.checkBoxRemoveHeightOutOfLimit.Checked = true;
			this.checkBoxRemoveHeightOutOfLimit.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRemoveHeightOutOfLimit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRemoveHeightOutOfLimit.Location = new System.Drawing.Point(15, 46);
			this.checkBoxRemoveHeightOutOfLimit.Name = "checkBoxRemoveHeightOutOfLimit";
			this.checkBoxRemoveHeightOutOfLimit.Size = new System.Drawing.Size(128, 24);
			this.checkBoxRemoveHeightOutOfLimit.TabIndex = 2;
			this.checkBoxRemoveHeightOutOfLimit.Text = "Heigher/Lower than";
			this.checkBoxRemoveHeightOutOfLimit.CheckedChanged += new System.EventHandler(this.CheckBoxRemoveHeightOutOfLimitOnCheckChanged);
			// 
			// checkBoxRemoveOutOfRegion
			// 
			this.checkBoxRemoveOutOfRegion.Checked = true;
			this.checkBoxRemoveOutOfRegion.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRemoveOutOfRegion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRemoveOutOfRegion.Location = new System.Drawing.Point(108, 16);
			this.checkBoxRemoveOutOfRegion.Name = "checkBoxRemoveOutOfRegion";
			this.checkBoxRemoveOutOfRegion.Size = new System.Drawing.Size(133, 24);
			this.checkBoxRemoveOutOfRegion.TabIndex = 1;
			this.checkBoxRemoveOutOfRegion.Text = "Out of Region Summit";
			// 
			// checkBoxRemoveEdge
			// 
			this.checkBoxRemoveEdge.Checked = true;
			this.checkBoxRemoveEdge.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRemoveEdge.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRemoveEdge.Location = new System.Drawing.Point(16, 16);
			this.checkBoxRemoveEdge.Name = "checkBoxRemoveEdge";
			this.checkBoxRemoveEdge.Size = new System.Drawing.Size(84, 24);
			this.checkBoxRemoveEdge.TabIndex = 0;
			this.checkBoxRemoveEdge.Text = "Edge Region";
			// 
			// AsperityPitAnalysisConditionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 276);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AsperityPitAnalysisConditionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Asperity / Pit Analysis";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadiusWithinSigmaValue)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveHeightOutOfLimitSigmaValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Settings are saved only on OK; Cancel leaves the stored values untouched.
		/// </summary>
		private void ButtonOKOnClick(object sender, System.EventArgs e)
		{
			// The key is opened again here, and created if it has gone since the constructor ran.
			RegistryKey	CUkey = Registry.CurrentUser.OpenSubKey(regKey, true);
			if( CUkey == null )
				CUkey = Registry.CurrentUser.CreateSubKey(regKey);

			// The ints go in as numbers, while bools and decimals go in as their string form,
			// which the constructor parses back with Convert.
			CUkey.SetValue(strRegKeyRadiusSignSelect, GetSelectedRadiusSignIndex());

			CUkey.SetValue(strRegKeyRaduisWithinChecked, checkBoxRadiusWithin.Checked);
			// The decimal's string form follows the current culture, and the constructor parses it
			// back with the current culture as well.
			CUkey.SetValue(strRegKeyRadiusWithinValue, numericUpDownRadiusWithinSigmaValue.Value);

			CUkey.SetValue(strRegKeyRemoveEdgeChecked, checkBoxRemoveEdge.Checked);
			CUkey.SetValue(strRegKeyRemoveOutOfRegionChecked, checkBoxRemoveOutOfRegion.Checked);
			CUkey.SetValue(strRegKeyRemoveHigherLowerThanChecked, checkBoxRemoveHeightOutOfLimit.Checked);
			CUkey.SetValue(strRegKeyRemoveHigerLowerThanValue, numericUpDownRemoveHeightOutOfLimitSigmaValue.Value);
			CUkey.Close();
		}

		/// <summary>
		/// The indexes 0 = All, 1 = Positive and 2 = Negative must match
		/// GetSelectedRadiusSignIndex. Anything outside 0 to 2 leaves the current choice.
		/// </summary>
		private void SelectRadiusSign(int no)
		{
			if( no < 0 )
				return;
			if( no > 2)
				return;
			switch(no)
			{
				case 0:
					radioButtonRadiusAll.Checked = true;
					break;
				case 1:
					radioButtonRadiusPositive.Checked = true;
					break;
				case 2:
					radioButtonRadiusNegative.Checked = true;
					break;
			}
		}

		private int GetSelectedRadiusSignIndex()
		{
			// The buttons share one group box, so at most one is checked, and the order of these
			// tests decides nothing.
			if( radioButtonRadiusAll.Checked )
				return 0;

			if( radioButtonRadiusPositive.Checked )
				return 1;

			if( radioButtonRadiusNegative.Checked )
				return 2;

			// This is reached only if no button is checked, and it reports All.
			return 0;
		}

		private void NumericUpDownRadiusWithinSigmaValueOnLeave(object sender, System.EventArgs e)
		{
			// Reading Value commits any text typed into the box, so the entry is parsed and kept
			// within the range when focus leaves.
			decimal	value = numericUpDownRadiusWithinSigmaValue.Value;
		}

		private void NumericUpDownRemoveHeightOutOfLimitSigmaValueOnLeave(object sender, System.EventArgs e)
		{
			// As with the radius box, reading Value commits typed text when focus leaves.
			decimal	value = numericUpDownRemoveHeightOutOfLimitSigmaValue.Value;
		}

		private void CheckBoxRadiusWithinOnCheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling only greys the box: RadiusLimitProcessSigmaCoefValue still returns its
			// value, so callers must check DoRadiusLimitProcessApply.
			if( checkBoxRadiusWithin.Checked )
				numericUpDownRadiusWithinSigmaValue.Enabled = true;
			else
				numericUpDownRadiusWithinSigmaValue.Enabled = false;
		}

		private void CheckBoxRemoveHeightOutOfLimitOnCheckChanged(object sender, System.EventArgs e)
		{
			// HeightLimitSigmaCoefVale also keeps returning the value while the box is disabled,
			// so DoHeightLimitApply decides whether it is used.
			if( checkBoxRemoveHeightOutOfLimit.Checked )
				numericUpDownRemoveHeightOutOfLimitSigmaValue.Enabled = true;
			else
				numericUpDownRemoveHeightOutOfLimitSigmaValue.Enabled = false;
		}
	}
}

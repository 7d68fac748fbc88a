/*
 * Dialog for choosing height-threshold settings: a threshold given as a height or as a material
 * ratio in percent, which of the Higher and Lower assessment regions are assessed, and how
 * out-of-threshold points are treated. OnLoad fills the controls from values under a current-user
 * registry key, which the constructor builds, and falls back to the Default constants.
 * ThresholdDisableControl then enables only the input for the selected threshold kind. Pressing OK
 * first runs WriteRegistry, which saves only when the same checks used by OnClosing pass;
 * OnClosing then stops the close with an error message if a check fails. The public getters turn
 * the current control state into values for the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyGraphics;
using QuariVex;
using QuariVex.MyMath;

namespace ProAna3D
{
	public class HeightThresholdProcessForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonThresholdHeight;
		private System.Windows.Forms.RadioButton radioButtonThresholdMaterialRatio;
		private System.Windows.Forms.TextBox textBoxHeight;
		private System.Windows.Forms.TextBox textBoxMaterialRatio;
		private System.Windows.Forms.Label labelMaterialPercent;
		private System.Windows.Forms.Label labelHeightUnit;		
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxAssessmentRegionHigher;
		private System.Windows.Forms.CheckBox checkBoxAssessmentRegionLower;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registry value names under regKey; the Default constants below are used when a value is
		/// absent.
		/// </summary>
		private const String strRegKeyThresholdSelected = "ThresholdSelected";
		private const String strRegKeyThresholdHeight = "ThresholdHeight";
		private const String strRegKeyThresholdMaterialRatio = "ThresholdMaterialRatio";
		private const String strRegKeyAssessmentRegionHigherSelected = "AssessmentRegionHigherSelected";
		private const String strRegKeyAssessmentRegionLowerSelected = "AssessmentRegionLowerSelected";
		private const String strRegKeyOutOfRangeValueSelected = "OutOfThresholdValueSelected";
		private const HeightThresholdProcessFormKindOfThreshold DefaultThreshold = HeightThresholdProcessFormKindOfThreshold.Height;
		private const double DefaultThresholdHeight = 0.0;
		private const double DefaultThresholdMaterialRatio = 0.5;
		private const bool DefaultAssessmentRegionHigherSelected = true;
		private const bool DefaultAssessmentRegionLowerSelected = true;
		private const HeightThresholdInvalidDataTreatment DefaultOutOfThresholdValueSelected = 
			HeightThresholdInvalidDataTreatment.Invalidate;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButtonOutOfThresholdValueInvalidte;
		private System.Windows.Forms.RadioButton radioButtonOutOfThresholdValueThresholdHeight;
		private System.Windows.Forms.RadioButton radioButtonOutOfThresholdValueThresholdHeightForNeighboring;
		/// <summary>
		/// Relative name that the constructor appends to the parent key, e.g. parent "P" gives
		/// "P\HeightThresholdProcessForm"; the leading backslash supplies the separator.
		/// </summary>
		private String regKey = "\\HeightThresholdProcessForm";

		private Unit unitXY = new Unit(UnitPrefix.u, "m", 1.0);
		private Unit unitZ = new Unit(UnitPrefix.u, "m", 1.0);

		public HeightThresholdProcessForm(String _parentRegKey, Unit _unitXY, Unit _unitZ)
		{
			InitializeComponent();
			// Must run before OnLoad or WriteRegistry open the key, since both use regKey as the
			// full subkey path under HKEY_CURRENT_USER.
			regKey = _parentRegKey + regKey;

			unitXY = _unitXY;
			unitZ = _unitZ;

			// Replaces the designer's placeholder "um" so the height box is labelled in the
			// caller's Z unit.
			this.labelHeightUnit.Text = unitZ.FullUnitString;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelHeightUnit = new System.Windows.Forms.Label();
			this.labelMaterialPercent = new System.Windows.Forms.Label();
			this.textBoxMaterialRatio = new System.Windows.Forms.TextBox();
			this.textBoxHeight = new System.Windows.Forms.TextBox();
			this.radioButtonThresholdMaterialRatio = new System.Windows.Forms.RadioButton();
			this.radioButtonThresholdHeight = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxAssessmentRegionLower = new System.Windows.Forms.CheckBox();
			this.checkBoxAssessmentRegionHigher = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring = new System.Windows.Forms.RadioButton();
			this.radioButtonOutOfThresholdValueThresholdHeight = new System.Windows.Forms.RadioButton();
			this.radioButtonOutOfThresholdValueInvalidte = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(15, 277);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKOnClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(125, 277);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelHeightUnit);
			this.groupBox1.Controls.Add(this.labelMaterialPercent);
			this.groupBox1.Controls.Add(this.textBoxMaterialRatio);
			this.groupBox1.Controls.Add(this.textBoxHeight);
			this.groupBox1.Controls.Add(this.radioButtonThresholdMaterialRatio);
			this.groupBox1.Controls.Add(this.radioButtonThresholdHeight);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 88);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Threshold";
			// 
			// labelHeightUnit
			// 
			this.labelHeightUnit.AutoSize = true;
			this.labelHeightUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelHeightUnit.Location = new System.Drawing.Point(185, 28);
			this.labelHeightUnit.Name = "labelHeightUnit";
			this.labelHeightUnit.Size = new System.Drawing.Size(20, 15);
			this.labelHeightUnit.TabIndex = 2;
			this.labelHeightUnit.Text = "um";
			// 
			// labelMaterialPercent
			// 
			this.labelMaterialPercent.AutoSize = true;
			this.labelMaterialPercent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelMaterialPercent.Location = new System.Drawing.Point(186, 62);
			this.labelMaterialPercent.Name = "labelMaterialPercent";
			this.labelMaterialPercent.Size = new System.Drawing.Size(11, 15);
			this.labelMaterialPercent.TabIndex = 5;
			this.labelMaterialPercent.Text = "%";
			// 
			// textBoxMaterialRatio
			// 
			this.textBoxMaterialRatio.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxMaterialRatio.Location = new System.Drawing.Point(130, 57);
			this.textBoxMaterialRatio.Name = "textBoxMaterialRatio";
			this.textBoxMaterialRatio.Size = new System.Drawing.Size(48, 19);
			this.textBoxMaterialRatio.TabIndex = 4;
			this.textBoxMaterialRatio.Text = "textBoxMaterialRatio";
			this.textBoxMaterialRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxMaterialRatioOnKeyPress);
			// 
			// textBoxHeight
			// 
			this.textBoxHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxHeight.Location = new System.Drawing.Point(130, 24);
			this.textBoxHeight.Name = "textBoxHeight";
			this.textBoxHeight.Size = new System.Drawing.Size(48, 19);
			this.textBoxHeight.TabIndex = 1;
			this.textBoxHeight.Text = "textBox1";
			this.textBoxHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxHeightOnKeyPress);
			// 
			// radioButtonThresholdMaterialRatio
			// 
			this.radioButtonThresholdMaterialRatio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonThresholdMaterialRatio.Location = new System.Drawing.Point(16, 57);
			this.radioButtonThresholdMaterialRatio.Name = "radioButtonThresholdMaterialRatio";
			this.radioButtonThresholdMaterialRatio.Size = new System.Drawing.Size(104, 20);
			this.radioButtonThresholdMaterialRatio.TabIndex = 3;
			this.radioButtonThresholdMaterialRatio.Text = "Material ratio";
			// 
			// radioButtonThresholdHeight
			// 
			this.radioButtonThresholdHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonThresholdHeight.Location = new System.Drawing.Point(16, 24);
			this.radioButtonThresholdHeight.Name = "radioButtonThresholdHeight";
			this.radioButtonThresholdHeight.Size = new System.Drawing.Size(104, 20);
			this.radioButtonThresholdHeight.TabIndex = 0;
			this.radioButtonThresholdHeight.Text = "Height";
			this.radioButtonThresholdHeight.CheckedChanged += new System.EventHandler(this.RadioButtonThresholdHeightCheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxAssessmentRegionLower);
			this.groupBox2.Controls.Add(this.checkBoxAssessmentRegionHigher);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 115);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(224, 54);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Assessment Region";
			// 
			// checkBoxAssessmentRegionLower
			// 
			this.checkBoxAssessmentRegionLower.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxAssessmentRegionLower.Location = new System.Drawing.Point(123, 22);
			this.checkBoxAssessmentRegionLower.Name = "checkBoxAssessmentRegionLower";
			this.checkBoxAssessmentRegionLower.Size = new System.Drawing.Size(64, 20);
			this.checkBoxAssessmentRegionLower.TabIndex = 1;
			this.checkBoxAssessmentRegionLower.Text = "Lower";
			// 
			// checkBoxAssessmentRegionHigher
			// 
			this.checkBoxAssessmentRegionHigher.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxAssessmentRegionHigher.Location = new System.Drawing.Point(19, 22);
			this.checkBoxAssessmentRegionHigher.Name = "checkBoxAssessmentRegionHigher";
			this.checkBoxAssessmentRegionHigher.Size = new System.Drawing.Size(72, 20);
			this.checkBoxAssessmentRegionHigher.TabIndex = 0;
			this.checkBoxAssessmentRegionHigher.Text = "Higher";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring);
			this.groupBox3.Controls.Add(this.radioButtonOutOfThresholdValueThresholdHeight);
			this.groupBox3.Controls.Add(this.radioButtonOutOfThresholdValueInvalidte);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(8, 180);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(224, 86);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Out of Threshold Value";
			// 
			// radioButtonOutOfThresholdValueThresholdHeightForNeighboring
			// 
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Location = new System.Drawing.Point(17, 49);
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Name = "radioButtonOutOfThresholdValueThresholdHeightForNeighboring";
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Size = new System.Drawing.Size(189, 28);
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.TabIndex = 2;
			this.radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Text = "Threshold Height if Neighboring Point is Valid";
			// 
			// radioButtonOutOfThresholdValueThresholdHeight
			// 
			this.radioButtonOutOfThresholdValueThresholdHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonOutOfThresholdValueThresholdHeight.Location = new System.Drawing.Point(107, 20);
			this.radioButtonOutOfThresholdValueThresholdHeight.Name = "radioButtonOutOfThresholdValueThresholdHeight";
			this.radioButtonOutOfThresholdValueThresholdHeight.Size = new System.Drawing.Size(111, 24);
			this.radioButtonOutOfThresholdValueThresholdHeight.TabIndex = 1;
			this.radioButtonOutOfThresholdValueThresholdHeight.Text = "Threshold Height";
			// 
			// radioButtonOutOfThresholdValueInvalidte
			// 
			this.radioButtonOutOfThresholdValueInvalidte.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonOutOfThresholdValueInvalidte.Location = new System.Drawing.Point(17, 20);
			this.radioButtonOutOfThresholdValueInvalidte.Name = "radioButtonOutOfThresholdValueInvalidte";
			this.radioButtonOutOfThresholdValueInvalidte.Size = new System.Drawing.Size(75, 24);
			this.radioButtonOutOfThresholdValueInvalidte.TabIndex = 0;
			this.radioButtonOutOfThresholdValueInvalidte.Text = "Invalidate";
			// 
			// HeightThresholdProcessForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(240, 315);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "HeightThresholdProcessForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Height Threshold Proces";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// When neither radio button is checked, this falls back to Height, the same kind as
		/// DefaultThreshold.
		/// </summary>
		public HeightThresholdProcessFormKindOfThreshold KindOfThreshold
		{
			get
			{
				if ( radioButtonThresholdHeight.Checked )
				{
					return HeightThresholdProcessFormKindOfThreshold.Height;
				}

				if ( radioButtonThresholdMaterialRatio.Checked )
				{
					return HeightThresholdProcessFormKindOfThreshold.MaterialRatio;
				}

				return HeightThresholdProcessFormKindOfThreshold.Height;
			}
		}


		public double ThresholdHeight
		{
			get
			{
				return unitZ.ConvertToNone(Convert.ToDouble(textBoxHeight.Text));
			}
		}

		/// <summary>
		/// Returns the typed percentage as is; IsMaterialRatioValid accepts 0 to 100 inclusive, and
		/// only when Material ratio is selected.
		/// </summary>
		public double ThresholdMaterialRatio
		{
			get
			{
				return Convert.ToDouble(textBoxMaterialRatio.Text);
			}
		}

		public bool AssessmentRegionLowerSelected
		{
			get
			{
				return checkBoxAssessmentRegionLower.Checked;
			}
		}

		public bool AssessmentRegionHigherSelected
		{
			get
			{
				return checkBoxAssessmentRegionHigher.Checked;
			}
		}

		/// <summary>
		/// Checks the buttons in a fixed order and falls back to Invalidate when none is checked.
		/// </summary>
		public HeightThresholdInvalidDataTreatment OutOfThresoldTreatment
		{
			get
			{
				if ( radioButtonOutOfThresholdValueInvalidte.Checked )
				{
					return HeightThresholdInvalidDataTreatment.Invalidate;
				}

				if ( radioButtonOutOfThresholdValueThresholdHeight.Checked )
				{
					return HeightThresholdInvalidDataTreatment.HeightThresholdValue;
				}

				if ( radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Checked )
				{
					return HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK;
				}

				return HeightThresholdInvalidDataTreatment.Invalidate;
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Opens the key writable and creates it on first use, so every GetValue below has a
			// key to read and returns its default for a missing value.
			RegistryKey registry = Registry.CurrentUser.OpenSubKey(regKey, true);
			if ( registry == null )
			{
				registry = Registry.CurrentUser.CreateSubKey(regKey);
			}

			HeightThresholdProcessFormKindOfThreshold storedThresholdKind;
			try
			{
				// WriteRegistry stores the kind as an Int32, which unboxes straight to the enum. A
				// value of any other type makes the cast throw, and the catch falls back to
				// Height.
				storedThresholdKind = (HeightThresholdProcessFormKindOfThreshold)registry.GetValue(
					HeightThresholdProcessForm.strRegKeyThresholdSelected, 
					(Object)HeightThresholdProcessForm.DefaultThreshold);
			}
			catch
			{
				storedThresholdKind = HeightThresholdProcessFormKindOfThreshold.Height;
			}

			switch(storedThresholdKind)
			{
				case HeightThresholdProcessFormKindOfThreshold.Height:
					this.radioButtonThresholdHeight.Checked = true;
					break;
				case HeightThresholdProcessFormKindOfThreshold.MaterialRatio:
					this.radioButtonThresholdMaterialRatio.Checked = true;
					break;
				default:
					this.radioButtonThresholdHeight.Checked = true;
					break;
			}
	
			// SetValue stores a double as a string, so the value read back is already text; a
			// missing value gives the default 0.0.
			this.textBoxHeight.Text = Convert.ToString(registry.GetValue(
				HeightThresholdProcessForm.strRegKeyThresholdHeight,
				(Object)HeightThresholdProcessForm.DefaultThresholdHeight));

			this.textBoxMaterialRatio.Text = Convert.ToString(registry.GetValue(
				HeightThresholdProcessForm.strRegKeyThresholdMaterialRatio,
				(Object)HeightThresholdProcessForm.DefaultThresholdMaterialRatio));
	
			// The booleans are also stored as their string form, which Convert.ToBoolean parses
			// back.
			this.checkBoxAssessmentRegionHigher.Checked = 
				Convert.ToBoolean(registry.GetValue(
				HeightThresholdProcessForm.strRegKeyAssessmentRegionHigherSelected,
				(Object)HeightThresholdProcessForm.DefaultAssessmentRegionHigherSelected));

			this.checkBoxAssessmentRegionLower.Checked =
				Convert.ToBoolean(registry.GetValue(
				HeightThresholdProcessForm.strRegKeyAssessmentRegionLowerSelected,
				(Object)HeightThresholdProcessForm.DefaultAssessmentRegionLowerSelected));

			HeightThresholdInvalidDataTreatment storedOutOfThresholdTreatment;
			try
			{
				// Same int-to-enum unboxing as for the threshold kind, with Invalidate as the
				// fallback.
				storedOutOfThresholdTreatment = (HeightThresholdInvalidDataTreatment)registry.GetValue(
					HeightThresholdProcessForm.strRegKeyOutOfRangeValueSelected,
					(Object)HeightThresholdProcessForm.DefaultOutOfThresholdValueSelected);
			}
			catch
			{
				storedOutOfThresholdTreatment = HeightThresholdInvalidDataTreatment.Invalidate;
			}

			// There is no default case, so an integer matching no member checks no button here;
			// OutOfThresoldTreatment then reports Invalidate.
			switch( storedOutOfThresholdTreatment )
			{
				case HeightThresholdInvalidDataTreatment.Invalidate:
					radioButtonOutOfThresholdValueInvalidte.Checked = true;
					break;
				case HeightThresholdInvalidDataTreatment.HeightThresholdValue:
					radioButtonOutOfThresholdValueThresholdHeight.Checked = true;
					break;
				case HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK:
					radioButtonOutOfThresholdValueThresholdHeightForNeighboring.Checked = true;
					break;
			}

			registry.Close();

			// Called after the radio buttons are set so that the enabled state matches the loaded
			// kind.
			ThresholdDisableControl();
		}

		private void TextBoxHeightOnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Accepts digits, backspace (char 8), '-' and '.'; any other key is dropped by setting
			// Handled. Text such as "1.2.3" can still be typed, which is why IsHeightValid parses
			// the text again.
			if( ((e.KeyChar < '0') || (e.KeyChar > '9')) &&
				((e.KeyChar != (char)(8)) &&
				(e.KeyChar != '-') &&
				(e.KeyChar != '.')) )
			{
				e.Handled = true;
			}
		}

		private void TextBoxMaterialRatioOnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same filter as for the height box but without '-', since a negative percentage fails
			// IsMaterialRatioValid anyway.
			if( ((e.KeyChar < '0') || (e.KeyChar > '9')) &&
				((e.KeyChar != (char)(8)) &&
				(e.KeyChar != '.')) )
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Only the Height button is wired, but CheckedChanged fires both when it becomes checked
		/// and when it is unchecked, so switching to Material ratio is handled too.
		/// </summary>
		private void RadioButtonThresholdHeightCheckedChanged(object sender, System.EventArgs e)
		{
			this.ThresholdDisableControl();
		}

		private void ThresholdDisableControl()
		{
			// The two ifs are exclusive through the radio group; if neither button is checked, the
			// enabled states stay as they are.
			if( this.radioButtonThresholdHeight.Checked )
			{
				this.textBoxHeight.Enabled = true;
				this.labelHeightUnit.Enabled = true;
				this.textBoxMaterialRatio.Enabled = false;
				this.labelMaterialPercent.Enabled = false;
			}
			
			if( this.radioButtonThresholdMaterialRatio.Checked )
			{
				this.textBoxHeight.Enabled = false;
				this.labelHeightUnit.Enabled = false;
				this.textBoxMaterialRatio.Enabled = true;
				this.labelMaterialPercent.Enabled = true;
			}
		}

		/// <summary>
		/// The button's DialogResult is OK, so this Click handler runs before the form closes and
		/// OnClosing runs its checks.
		/// </summary>
		private void ButtonOKOnClick(object sender, System.EventArgs e)
		{
			WriteRegistry();
		}

		private void WriteRegistry()
		{
			// Repeats OnClosing's checks so that invalid input is never written. On failure it
			// returns silently, and OnClosing then shows the error and keeps the dialog open.
			if( !IsHeightValid() )
			{
				return;
			}

			if( !IsMaterialRatioValid() )
			{
				return;
			}

			if( !IsAssessmentRegionValid() )
			{
				return;
			}

			RegistryKey registry;
			registry = Registry.CurrentUser.OpenSubKey(regKey, true);
			if ( registry == null )
			{
				registry = Registry.CurrentUser.CreateSubKey(regKey);
			}

			// Only the value for the active kind is written; the other threshold keeps its
			// previously stored value for the next OnLoad.
			switch (this.KindOfThreshold)
			{
				case HeightThresholdProcessFormKindOfThreshold.Height:
					// The enum is written as an Int32 so it is stored as a number, which OnLoad
					// can unbox back to the enum.
					registry.SetValue(strRegKeyThresholdSelected, 
						(Object)System.Convert.ToInt32(HeightThresholdProcessFormKindOfThreshold.Height));

					registry.SetValue(strRegKeyThresholdHeight, 
						(Object)System.Convert.ToDouble(textBoxHeight.Text));					
					break;

				case HeightThresholdProcessFormKindOfThreshold.MaterialRatio:
					registry.SetValue(strRegKeyThresholdSelected, 
						(Object)System.Convert.ToInt32(HeightThresholdProcessFormKindOfThreshold.MaterialRatio));

					registry.SetValue(strRegKeyThresholdMaterialRatio, 
						(Object)System.Convert.ToDouble(textBoxMaterialRatio.Text));
					break;

				default:
					registry.SetValue(strRegKeyThresholdSelected, 
						(Object)System.Convert.ToInt32(HeightThresholdProcessFormKindOfThreshold.Height));

					registry.SetValue(strRegKeyThresholdHeight, 
						(Object)System.Convert.ToDouble(textBoxHeight.Text));
					break;
			}
		
			registry.SetValue(strRegKeyAssessmentRegionHigherSelected,
				(Object)this.checkBoxAssessmentRegionHigher.Checked);

			registry.SetValue(strRegKeyAssessmentRegionLowerSelected,
				(Object)this.checkBoxAssessmentRegionLower.Checked);

			// Stored as an Int32 for the same reason, so OnLoad's cast to
			// HeightThresholdInvalidDataTreatment succeeds.
			registry.SetValue(strRegKeyOutOfRangeValueSelected, 
				(Object)System.Convert.ToInt32(this.OutOfThresoldTreatment));

			registry.Close();
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel closes with no checks. Any other result is validated in order, and the first
			// failing check shows its message, sets e.Cancel and moves focus to the control to
			// fix.
			if ( DialogResult == DialogResult.Cancel )
			{
				return;
			}

			if ( !IsHeightValid() )
			{
				MessageBox.Show(
					"Invalid Height",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				e.Cancel = true;
				this.textBoxHeight.Select();

				return;
			}

			if ( !IsMaterialRatioValid() )
			{
				MessageBox.Show(
					"Invalid Material Ratio",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				e.Cancel = true;
				this.textBoxMaterialRatio.Select();

				return;
			}

			if ( !IsAssessmentRegionValid() )
			{
				MessageBox.Show(
					"Select Assessment Region",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				e.Cancel = true;
				this.checkBoxAssessmentRegionHigher.Select();

				return;
			}
		}

		/// <summary>
		/// Returns true when Height is not selected, so an unused height box cannot block OK; for
		/// example, "abc" fails only while Height is checked.
		/// </summary>
		private bool IsHeightValid()
		{
			if ( !( this.radioButtonThresholdHeight.Checked ) )
			{
				return true;
			}

			try
			{		
				System.Convert.ToDouble(this.textBoxHeight.Text);
			}
			catch
			{
				return false;
			}

			return true;
		}

		private bool IsMaterialRatioValid()
		{
			if ( !( this.radioButtonThresholdMaterialRatio.Checked ) )
			{
				return true;
			}

			double ratio;
			try
			{
				ratio	=	System.Convert.ToDouble(this.textBoxMaterialRatio.Text);
			}
			catch
			{
				return false;
			}

			// The bounds are inclusive: 100 passes and 100.5 fails, as does -1 if it is pasted in.
			if ( ( ratio < 0.0 ) || ( ratio > 100.0 ) )
			{
				return false;
			}

			return true;
		}

		private bool IsAssessmentRegionValid()
		{
			// At least one region must be checked; clearing both Higher and Lower fails.
			if ( ( !( this.checkBoxAssessmentRegionHigher.Checked ) ) &&
				( !( this.checkBoxAssessmentRegionLower.Checked ) ) )
			{
				return false;
			}

			return true;
		}
	}
}

/*
 * Modal dialog for entering a height offset. The value is shown in the caller's Z unit and read
 * back unitless through HeightShiftValue, with conversion done by unitZ. The two preset buttons
 * fill in the offset that moves the maximum or the minimum height to zero. The OK and Cancel
 * buttons close the dialog through their DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for shifting heights.
	/// </summary>
	public class HeightShiftForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Height shift value.
		/// </summary>
		public double HeightShiftValue
		{
			set
			{
				// Converts the unitless value into the display unit before storing it. A result
				// outside ±1e9 is rejected by the NumericUpDown with an exception.
				numericUpDownShiftValue.Value = Convert.ToDecimal(unitZ.ConvertFromNone(value));
			}
			get
			{
				// Reverses the setter's conversion, so callers always receive a unitless value.
				return unitZ.ConvertToNone(Convert.ToDouble(numericUpDownShiftValue.Value));
			}
		}

		/// <summary>
		/// Height unit.
		/// </summary>
		private Unit unitZ = new Unit();

		/// <summary>
		/// Maximum of heights.
		/// </summary>
		private double heightMax;

		/// <summary>
		/// Minimum of heights.
		/// </summary>
		private double heightMin;

		/// <summary>
		/// Constructor with parameters.
		/// </summary>
		/// <param name="_unitZ">Z unit.</param>
		/// <param name="_heightMax">Maximum of heights.</param>
		/// <param name="_heightMin">Minimum of heights.</param>
		public HeightShiftForm(Unit _unitZ, double _heightMax, double _heightMin)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// unitZ must be filled before the label reads FullUnitString and before
			// HeightShiftValue is used.
			_unitZ.CopyTo(unitZ);
			heightMax = _heightMax;
			heightMin = _heightMin;
			labelHeightUnit.Text = unitZ.FullUnitString;
		}
		#region click
		private void ButtonMaxZeroOnClick(object sender, EventArgs e)
		{
			// Adding the negated maximum moves the highest point to zero; for example, a max of
			// 3.5 gives a shift of -3.5.
			HeightShiftValue = -heightMax;
		}

		private void ButtonMinZeroOnClick(object sender, EventArgs e)
		{
			// Same idea for the minimum: a min of -2 gives a shift of +2.
			HeightShiftValue = -heightMin;
		}
		#endregion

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
		private System.Windows.Forms.NumericUpDown numericUpDownShiftValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelHeightUnit;
		private System.Windows.Forms.Button buttonMaxZero;
		private System.Windows.Forms.Button buttonMinZero;
		

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.numericUpDownShiftValue = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.labelHeightUnit = new System.Windows.Forms.Label();
			this.buttonMaxZero = new System.Windows.Forms.Button();
			this.buttonMinZero = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShiftValue)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 118);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(111, 118);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(87, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// numericUpDownShiftValue
			// 
			this.numericUpDownShiftValue.DecimalPlaces = 6;
			this.numericUpDownShiftValue.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.numericUpDownShiftValue.Location = new System.Drawing.Point(55, 46);
			this.numericUpDownShiftValue.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
			this.numericUpDownShiftValue.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
			this.numericUpDownShiftValue.Name = "numericUpDownShiftValue";
			this.numericUpDownShiftValue.Size = new System.Drawing.Size(101, 23);
			this.numericUpDownShiftValue.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "Height shift";
			// 
			// labelHeightUnit
			// 
			this.labelHeightUnit.AutoSize = true;
			this.labelHeightUnit.Location = new System.Drawing.Point(168, 56);
			this.labelHeightUnit.Name = "labelHeightUnit";
			this.labelHeightUnit.Size = new System.Drawing.Size(24, 12);
			this.labelHeightUnit.TabIndex = 4;
			this.labelHeightUnit.Text = "unit";
			// 
			// buttonMaxZero
			// 
			this.buttonMaxZero.Location = new System.Drawing.Point(12, 87);
			this.buttonMaxZero.Name = "buttonMaxZero";
			this.buttonMaxZero.Size = new System.Drawing.Size(87, 23);
			this.buttonMaxZero.TabIndex = 5;
			this.buttonMaxZero.Text = "Max. = 0";
			this.buttonMaxZero.UseVisualStyleBackColor = true;
			this.buttonMaxZero.Click += new System.EventHandler(this.ButtonMaxZeroOnClick);
			// 
			// buttonMinZero
			// 
			this.buttonMinZero.Location = new System.Drawing.Point(111, 87);
			this.buttonMinZero.Name = "buttonMinZero";
			this.buttonMinZero.Size = new System.Drawing.Size(87, 23);
			this.buttonMinZero.TabIndex = 6;
			this.buttonMinZero.Text = "Min. = 0";
			this.buttonMinZero.UseVisualStyleBackColor = true;
			this.buttonMinZero.Click += new System.EventHandler(this.ButtonMinZeroOnClick);
			// 
			// HeightShiftForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(220, 162);
			this.ControlBox = false;
			this.Controls.Add(this.buttonMinZero);
			this.Controls.Add(this.buttonMaxZero);
			this.Controls.Add(this.labelHeightUnit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDownShiftValue);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HeightShiftForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Height Shift";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShiftValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

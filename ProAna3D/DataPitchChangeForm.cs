/*
 * Collects a pitch-change mode and an integer factor for each axis, and saves them on OK so the
 * next opening starts from them. The constructor must run first: it builds the registry path and
 * the Increase limits from the point counts, and OnLoad and the validation handler both read these
 * later. OnLoad restores the stored mode and factors. Setting the radio buttons and spinners fires
 * their change handlers, which relabel the factors and rerun the one check that enables or
 * disables OK. Callers read the result through NumX, NumY and ChangeType.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ProAna3D
{
	/// <summary>
	/// Dialog that picks a factor per axis that makes the data pitch finer (Decrease, pitch/N) or
	/// coarser (Increase, pitch x N), and keeps the last choice under the user's registry key.
	/// </summary>
	public class DataPitchChangeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.RadioButton radioButtonIncrease;
		private System.Windows.Forms.NumericUpDown numericUpDownNumX;
		private System.Windows.Forms.Label labelChangeSymbolX;
		private System.Windows.Forms.NumericUpDown numericUpDownNumY;
		private System.Windows.Forms.Label labelChangeSymbolY;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Lower bound for both factors in either mode; the validation handler disables OK below
		/// it.
		/// </summary>
		private const int numXMin = 1;
		private const int numYMin = 1;
		/// <summary>
		/// Largest factor Increase mode accepts on each axis, set once by the constructor.
		/// </summary>
		private int increaseNumXMax;
		private int increaseNumYMax;

		/// <summary>
		/// Point counts given to the constructor. A dataNumY of 1 also makes OnLoad lock the Y
		/// spinner and makes OK skip saving Y.
		/// </summary>
		private int dataNumX = 1;
		private int dataNumY = 1;

		/// <summary>
		/// Pieces the radio handler joins into the two factor labels: the axis prefix plus the mode
		/// suffix.
		/// </summary>
		private string preStringNumX = "X : ";
		private string preStringNumY = "Y : ";
		private string stringDecrease = "1/";
		private string stringIncrease = " x";


		/// <summary>
		/// Value names under regKey. The defaults apply when a value is absent, so a first opening
		/// shows Decrease with a factor of 2 on both axes.
		/// </summary>
		private const string strRegKeyChangeType = "ChangeType";
		private const string strRegKeyNumX = "NumX";
		private const string strRegKeyNumY = "NumY";
		private const DataPitchChangeFormChangeType DefaultChangeType = DataPitchChangeFormChangeType.Decrease;
		private const int DefaultNumX = 2;
		private const int DefaultNumY = 2;
		/// <summary>
		/// Starts as the sub-key suffix only. After the constructor prefixes the caller's key, it
		/// is a full path under HKEY_CURRENT_USER.
		/// </summary>
		private string regKey = @"\DataPitchChangeForm";



		private System.Windows.Forms.RadioButton radioButtonDecrease;
		/// <summary>
		/// Reads the spinner live, so the result is whatever the control holds when the caller
		/// asks.
		/// </summary>
		public int NumX
		{
			get{return (int)numericUpDownNumX.Value;}
		}

		public int NumY
		{
			get{return (int)numericUpDownNumY.Value;}
		}

		/// <summary>
		/// Returns Decrease only when that radio button is checked, so any other state, including
		/// neither checked, reports Increase.
		/// </summary>
		public DataPitchChangeFormChangeType ChangeType
		{
			get
			{
				if(radioButtonDecrease.Checked == true)
				{
					return DataPitchChangeFormChangeType.Decrease;
				}
				else
				{
					return DataPitchChangeFormChangeType.Increase;
				}
			}
		}

		/// <summary>
		/// _dataNumX and _dataNumY are the point counts per axis; they set the upper limits that
		/// Increase mode allows.
		/// </summary>
		public DataPitchChangeForm(string _parentRegKey, int _dataNumX, int _dataNumY)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The settings live in a sub-key of the caller's key. For example, parent "P" gives
			// "P\DataPitchChangeForm".
			this.regKey = _parentRegKey + this.regKey;

			this.dataNumX = _dataNumX;
			this.dataNumY = _dataNumY;

			// In Increase mode the factor may be at most one less than the point count, so 100
			// points allow up to 99.
			this.increaseNumXMax = this.dataNumX - 1;
			// A single row leaves no room below, so the Y limit is set to 1 so that the forced
			// value 1 still passes.
			if(this.dataNumY != 1)
			{
				this.increaseNumYMax = this.dataNumY - 1;
			}
			else
			{
				this.increaseNumYMax = 1;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
            this.radioButtonIncrease = new System.Windows.Forms.RadioButton();
            this.labelChangeSymbolX = new System.Windows.Forms.Label();
            this.numericUpDownNumX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNumY = new System.Windows.Forms.NumericUpDown();
            this.labelChangeSymbolY = new System.Windows.Forms.Label();
            this.radioButtonDecrease = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumY)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(16, 144);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.ButtonOKOnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(120, 144);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // radioButtonIncrease
            // 
            this.radioButtonIncrease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonIncrease.Location = new System.Drawing.Point(120, 16);
            this.radioButtonIncrease.Name = "radioButtonIncrease";
            this.radioButtonIncrease.Size = new System.Drawing.Size(72, 24);
            this.radioButtonIncrease.TabIndex = 3;
            this.radioButtonIncrease.Text = "Increase";
            this.radioButtonIncrease.CheckedChanged += new System.EventHandler(this.RadioButtonIncreaseOnCheckedChanged);
            // 
            // labelChangeSymbolX
            // 
            this.labelChangeSymbolX.AutoSize = true;
            this.labelChangeSymbolX.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelChangeSymbolX.Location = new System.Drawing.Point(24, 58);
            this.labelChangeSymbolX.Name = "labelChangeSymbolX";
            this.labelChangeSymbolX.Size = new System.Drawing.Size(34, 15);
            this.labelChangeSymbolX.TabIndex = 4;
            this.labelChangeSymbolX.Text = "X : 1/";
            // 
            // numericUpDownNumX
            // 
            this.numericUpDownNumX.Location = new System.Drawing.Point(64, 54);
            this.numericUpDownNumX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownNumX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumX.Name = "numericUpDownNumX";
            this.numericUpDownNumX.Size = new System.Drawing.Size(56, 19);
            this.numericUpDownNumX.TabIndex = 5;
            this.numericUpDownNumX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumX.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownNumXOnKeyUp);
            this.numericUpDownNumX.ValueChanged += new System.EventHandler(this.NumericUpDownNumXOnValueChanged);
            // 
            // numericUpDownNumY
            // 
            this.numericUpDownNumY.Location = new System.Drawing.Point(64, 94);
            this.numericUpDownNumY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownNumY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumY.Name = "numericUpDownNumY";
            this.numericUpDownNumY.Size = new System.Drawing.Size(56, 19);
            this.numericUpDownNumY.TabIndex = 7;
            this.numericUpDownNumY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownNumYOnKeyUp);
            this.numericUpDownNumY.ValueChanged += new System.EventHandler(this.NumericUpDownNumYOnValueChanged);
            // 
            // labelChangeSymbolY
            // 
            this.labelChangeSymbolY.AutoSize = true;
            this.labelChangeSymbolY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelChangeSymbolY.Location = new System.Drawing.Point(24, 98);
            this.labelChangeSymbolY.Name = "labelChangeSymbolY";
            this.labelChangeSymbolY.Size = new System.Drawing.Size(34, 15);
            this.labelChangeSymbolY.TabIndex = 6;
            this.labelChangeSymbolY.Text = "Y : 1/";
            // 
            // radioButtonDecrease
            // 
            this.radioButtonDecrease.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonDecrease.Location = new System.Drawing.Point(24, 16);
            this.radioButtonDecrease.Name = "radioButtonDecrease";
            this.radioButtonDecrease.Size = new System.Drawing.Size(80, 24);
            this.radioButtonDecrease.TabIndex = 2;
            this.radioButtonDecrease.Text = "Decrease";
            this.radioButtonDecrease.CheckedChanged += new System.EventHandler(this.RadioButtonDecreaseOnCheckedChanged);
            // 
            // DataPitchChangeForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(226, 184);
            this.ControlBox = false;
            this.Controls.Add(this.numericUpDownNumY);
            this.Controls.Add(this.labelChangeSymbolY);
            this.Controls.Add(this.numericUpDownNumX);
            this.Controls.Add(this.labelChangeSymbolX);
            this.Controls.Add(this.radioButtonIncrease);
            this.Controls.Add(this.radioButtonDecrease);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataPitchChangeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Pitch";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumY)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{
			// The key is opened writable and created when missing, so the reads below always have
			// a key.
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(regKey);
			}
			// A stored value that matches neither case leaves the radio buttons untouched.
			switch((DataPitchChangeFormChangeType)rKey.GetValue(strRegKeyChangeType, DefaultChangeType))
			{
				case DataPitchChangeFormChangeType.Decrease:
					radioButtonDecrease.Checked = true;
					break;
				case DataPitchChangeFormChangeType.Increase:
					radioButtonIncrease.Checked = true;
					break;
			}
			// Setting Value fires ValueChanged, so OK is rechecked with the restored mode already
			// in place. A stored value outside the spinner's 1 to 10000 range makes the Value
			// setter throw.
			numericUpDownNumX.Value = (int)rKey.GetValue(strRegKeyNumX, DefaultNumX);
			numericUpDownNumY.Value = (int)rKey.GetValue(strRegKeyNumY, DefaultNumY);
			rKey.Close();

			// One-row data has nothing to change in Y. This runs after the registry load so the
			// stored Y cannot override the 1.
			if(dataNumY == 1)
			{
				numericUpDownNumY.Value = 1;
				numericUpDownNumY.Enabled = false;
				labelChangeSymbolY.Enabled = false;
			}
		}

		/// <summary>
		/// Runs on the OK click, which also closes the dialog through buttonOK's DialogResult.
		/// Cancel saves nothing.
		/// </summary>
		private void ButtonOKOnClick(object sender, System.EventArgs e)
		{
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regKey, true);
			if(rKey == null)
			{
				rKey = Registry.CurrentUser.CreateSubKey(regKey);
			}
			// The mode is stored as its int value, matching the int read back in OnLoad.
			rKey.SetValue(strRegKeyChangeType, (int)ChangeType);
			rKey.SetValue(strRegKeyNumX, NumX);
			// The forced Y of 1 is not written, so a real choice made on multi-row data survives.
			if(dataNumY != 1)
			{
				rKey.SetValue(strRegKeyNumY, NumY);
			}
			rKey.Close();
		}

		/// <summary>
		/// Both radio buttons share this handler. Decrease labels read "X : 1/" and Increase labels
		/// read "X :  x".
		/// </summary>
		private void RadioButtonDecreaseOnCheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDecrease.Checked == true)
			{
				labelChangeSymbolX.Text = preStringNumX + stringDecrease;
				labelChangeSymbolY.Text = preStringNumY + stringDecrease;
			}
			else
			{
				labelChangeSymbolX.Text = preStringNumX + stringIncrease;
				labelChangeSymbolY.Text = preStringNumY + stringIncrease;
			}
			// Switching mode can move existing factors across the Increase limits, so OK is
			// rechecked here. For example, with 100 X points a factor of 150 passes in Decrease
			// but disables OK in Increase.
			NumericUpDownNumXOnValueChanged(sender, e);
		}

		private void RadioButtonIncreaseOnCheckedChanged(object sender, System.EventArgs e)
		{
			RadioButtonDecreaseOnCheckedChanged(sender, e);
		}

		/// <summary>
		/// This single check serves both spinners and their key-ups. Decrease only needs values of
		/// 1 or more, while Increase also enforces the per-axis maxima.
		/// </summary>
		private void NumericUpDownNumXOnValueChanged(object sender, System.EventArgs e)
		{
			// The lower-bound test comes first and holds in both modes.
			if(numericUpDownNumX.Value < numXMin || numericUpDownNumY.Value < numYMin)
			{
				buttonOK.Enabled = false;
				return;
			}

			if(radioButtonIncrease.Checked == true)
			{
				// With 10 X points the limit is 9, so X = 9 keeps OK enabled and X = 10 disables
				// it.
				if(numericUpDownNumX.Value > increaseNumXMax
					|| numericUpDownNumY.Value > increaseNumYMax)
				{
					buttonOK.Enabled = false;
					return;
				}
			}
		
			buttonOK.Enabled = true;
		}

		private void NumericUpDownNumYOnValueChanged(object sender, System.EventArgs e)
		{
			NumericUpDownNumXOnValueChanged(sender, e);
		}

		private void NumericUpDownNumXOnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			NumericUpDownNumXOnValueChanged(sender, e);
		}

		private void NumericUpDownNumYOnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			NumericUpDownNumXOnValueChanged(sender, e);
		}
	}
}

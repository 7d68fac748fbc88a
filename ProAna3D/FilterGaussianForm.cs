/*
 * Lets the user set a Gaussian filter's cut-off wavelength, which bands pass and whether edges are
 * periodic, keeping the cutoff within limits taken from the data. The constructor does all the
 * setup. It picks the registry path and display unit from the calling window, loads or seeds the
 * stored cutoff and pass flags, clamps the cutoff to [lambdaMin, lambdaMax], and fills the text
 * box and labels. Text edits and check box changes each set OK's enabled state from their own
 * condition alone, and the Closing handler blocks an OK close with an out-of-range cutoff.
 * buttonOK_Click writes the settings back. The cutoff is held in base units and shown converted
 * through unitXY.
 */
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
	/// Dialog for the Gaussian filter. It sets the cut-off wavelength, the passed bands and
	/// periodic edges, and keeps the first three per parent window in the registry.
	/// </summary>
	public class FilterGaussianForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxLambda;
		private System.Windows.Forms.Label labelCutOffUnit1;
		private System.Windows.Forms.Label labelCutOffUnit2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxPassShortWave;
		private System.Windows.Forms.CheckBox checkBoxPassLongWave;
		private System.Windows.Forms.Label labelLambdaMinMax;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registry path of the calling window. It stays "FilterGaussian" for other callers and is
		/// also the key the XY unit prefix is read from.
		/// </summary>
		private string strRegKeyParent = "FilterGaussian";
		/// <summary>
		/// Full path of this dialog's settings: the parent path plus strRegKeyAddString, set in the
		/// constructor.
		/// </summary>
		private string regSubKey = "FilterGaussian";
		private string strRegKeyAddString = @"\FilterGaussian";
		private const string strRegKeyXYUnit = "UnitXY";
		private const string strRegKeyFilterGaussianLambda = "Lambda";
		private const string strRegKeyFilterGaussianPassLong = "IsPassLong";
		private const string strRegKeyFilterGaussianPassShort = "IsPassShort";
		/// <summary>
		/// Starting cutoff in base units, used only during construction. Afterwards the live value
		/// is read back from the text box through Lambda.
		/// </summary>
		private double lambda;
		/// <summary>
		/// Bounds in base units, fixed in the constructor and checked on every text change and on
		/// an OK close.
		/// </summary>
		private double lambdaMax;

		/// <summary>
		/// Display unit for the cutoff, μm by default. The constructor replaces it with the parent
		/// window's stored prefix when that key exists.
		/// </summary>
		private QuariVex.MyMath.Unit unitXY = new Unit(UnitPrefix.u, "m", 1);

		private System.Windows.Forms.CheckBox checkBoxIsPeriodicBoundary;
		private double lambdaMin;

		public bool PassShort
		{
			get
			{
				if(checkBoxPassShortWave.Checked == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool PassLong
		{
			get
			{
				if(checkBoxPassLongWave.Checked == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The value is in base units, converted from the displayed unitXY. Text that does not
		/// parse yields 0, which is below lambdaMin and so is rejected.
		/// </summary>
		public double Lambda
		{
			get
			{
				double value;
				try
				{
					value = this.unitXY.ConvertToNone(Convert.ToDouble(textBoxLambda.Text));
				}
				catch
				{
					return 0.0;
				}
				return value;
			}
		}

		/// <summary>
		/// This value is not stored in the registry; callers set and read it.
		/// </summary>
		public bool IsPeroidicBoundary
		{
			get
			{
				return this.checkBoxIsPeriodicBoundary.Checked;
			}
			set
			{
				this.checkBoxIsPeriodicBoundary.Checked = value;
			}
		}

		/// <summary>
		/// obj selects the registry path and unit source. data supplies the X point count for the
		/// first-run cutoff and the pitches and maximum that bound it.
		/// </summary>
		public FilterGaussianForm(object obj, QuariVex.Data3D.Data3DDouble data)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Any other caller keeps the default parent key "FilterGaussian".
			if(obj is Topo2DForm)
			{
				this.strRegKeyParent = ((Topo2DForm)obj).RegKey;
			}
			else if(obj is TopoContourForm)
			{
				this.strRegKeyParent = ((TopoContourForm)obj).RegKey;
			}

			this.regSubKey = this.strRegKeyParent + this.strRegKeyAddString;
			RegistryKey rKey;
			// When the parent key is missing, unitXY keeps its μ default.
			rKey = Registry.CurrentUser.OpenSubKey(strRegKeyParent);
			if(rKey != null)
			{
				if(obj is Topo2DForm)
				{
					// The prefix is stored as an integer and cast back to UnitPrefix, with the
					// calling form's own default when the value is absent.
					this.unitXY = new Unit((UnitPrefix)(Convert.ToInt32(rKey.GetValue(Topo2DForm.STR_REG_KEY_UNIT_XY, (int)Topo2DForm.DEFAULT_UNIT_XY))), "m", 1);
				}
				else if(obj is TopoContourForm)
				{
					this.unitXY = new Unit((UnitPrefix)(Convert.ToInt32(rKey.GetValue(TopoContourForm.STR_REG_KEY_UNIT_XY, (int)TopoContourForm.DEFAULT_UNIT_PREFIX_XY))), "m", 1);
				}
				else
				{
					this.unitXY = new Unit(UnitPrefix.u, "m", 1);
				}
				rKey.Close();
			}

			rKey = Registry.CurrentUser.OpenSubKey(this.regSubKey);
			// The key is created here because buttonOK_Click opens it without creating it.
			if(rKey == null)
			{
				Registry.CurrentUser.CreateSubKey(this.regSubKey);
				// The first-run cutoff is five times the X point count, passed through Csfig(…,
				// 2). For example, 512 points give 2560 before Csfig.
				this.lambda = CMyMath.Csfig(data.DataNumX * 5.0, 2);
				this.checkBoxPassLongWave.Checked = true;
				this.checkBoxPassShortWave.Checked = true;
			}
			else
			{
				// A missing value converts from null to 0, and the clamp below then raises it to
				// lambdaMin.
				lambda = Convert.ToDouble(rKey.GetValue(strRegKeyFilterGaussianLambda));
				// The flags come back as the strings SetValue wrote for the bools, and
				// Convert.ToBoolean parses them.
				this.checkBoxPassLongWave.Checked = Convert.ToBoolean(rKey.GetValue(strRegKeyFilterGaussianPassLong, true));
				this.checkBoxPassShortWave.Checked = Convert.ToBoolean(rKey.GetValue(strRegKeyFilterGaussianPassShort, true));
				// With neither band checked, OK stays disabled, so a stored pair of false values
				// is reset to both passing.
				if(this.checkBoxPassLongWave.Checked == false
					&& this.checkBoxPassShortWave.Checked == false)
				{
					this.checkBoxPassLongWave.Checked = true;
					this.checkBoxPassShortWave.Checked = true;
				}
				rKey.Close();
			}

			// The limits and lambda share base units, and lambdaMin is the finer of the two
			// pitches.
			this.lambdaMax = CMyMath.Csfig(GaussianFilter.GetMaxLambda(data), 2);
			this.lambdaMin = CMyMath.Csfig(Math.Min(data.PitchX, data.PitchY), 2);
			// For example, with lambdaMin 0.5 and lambdaMax 100 in base units, a stored 250
			// becomes 100 and a missing value, read as 0, becomes 0.5.
			if(this.lambda > this.lambdaMax)
			{
				this.lambda = this.lambdaMax;
			}
			else if(this.lambda < this.lambdaMin)
			{
				this.lambda = this.lambdaMin;
			}
			// This assignment fires textBoxLambda_TextChanged, which needs unitXY and both limits,
			// so it has to come after they are set. Earlier, the limits would still be 0.
			this.textBoxLambda.Text = Convert.ToString(this.unitXY.ConvertFromNone(this.lambda));

			if(this.unitXY.Prefix == UnitPrefix.u)
			{
				// In the Symbol font, "m" draws as μ. labelCutOffUnit2 supplies the metre "m".
				this.labelCutOffUnit1.Text = "m";
				this.labelCutOffUnit1.Font = new Font("Symbol", 11);
			}
			else
			{
				// Prefixes other than μ are shown by their enum member name.
				this.labelCutOffUnit1.Text = Convert.ToString(this.unitXY.Prefix);
			}
			
			// The prefix label autosizes with its text and font, so the unit label is moved to
			// follow it.
			this.labelCutOffUnit2.Left = this.labelCutOffUnit1.Right;

			// The range is shown in the display unit so it matches what the user types.
			this.labelLambdaMinMax.Text = string.Format("({0} ～ {1})", this.unitXY.ConvertFromNone(this.lambdaMin), this.unitXY.ConvertFromNone(this.lambdaMax));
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
            this.textBoxLambda = new System.Windows.Forms.TextBox();
            this.labelCutOffUnit1 = new System.Windows.Forms.Label();
            this.labelCutOffUnit2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelLambdaMinMax = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxPassShortWave = new System.Windows.Forms.CheckBox();
            this.checkBoxPassLongWave = new System.Windows.Forms.CheckBox();
            this.checkBoxIsPeriodicBoundary = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(8, 215);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(120, 215);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // textBoxLambda
            // 
            this.textBoxLambda.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxLambda.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxLambda.Location = new System.Drawing.Point(16, 24);
            this.textBoxLambda.Name = "textBoxLambda";
            this.textBoxLambda.Size = new System.Drawing.Size(72, 22);
            this.textBoxLambda.TabIndex = 0;
            this.textBoxLambda.Text = "textBoxLambda";
            this.textBoxLambda.TextChanged += new System.EventHandler(this.textBoxLambda_TextChanged);
            this.textBoxLambda.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxLambda_KeyPress);
            // 
            // labelCutOffUnit1
            // 
            this.labelCutOffUnit1.AutoSize = true;
            this.labelCutOffUnit1.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelCutOffUnit1.Location = new System.Drawing.Point(96, 26);
            this.labelCutOffUnit1.Name = "labelCutOffUnit1";
            this.labelCutOffUnit1.Size = new System.Drawing.Size(18, 15);
            this.labelCutOffUnit1.TabIndex = 1;
            this.labelCutOffUnit1.Text = "m";
            this.labelCutOffUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCutOffUnit2
            // 
            this.labelCutOffUnit2.AutoSize = true;
            this.labelCutOffUnit2.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelCutOffUnit2.Location = new System.Drawing.Point(112, 26);
            this.labelCutOffUnit2.Name = "labelCutOffUnit2";
            this.labelCutOffUnit2.Size = new System.Drawing.Size(18, 15);
            this.labelCutOffUnit2.TabIndex = 2;
            this.labelCutOffUnit2.Text = "m";
            this.labelCutOffUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxLambda);
            this.groupBox1.Controls.Add(this.labelCutOffUnit1);
            this.groupBox1.Controls.Add(this.labelCutOffUnit2);
            this.groupBox1.Controls.Add(this.labelLambdaMinMax);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(8, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cut off wave length";
            // 
            // labelLambdaMinMax
            // 
            this.labelLambdaMinMax.AutoSize = true;
            this.labelLambdaMinMax.Location = new System.Drawing.Point(16, 56);
            this.labelLambdaMinMax.Name = "labelLambdaMinMax";
            this.labelLambdaMinMax.Size = new System.Drawing.Size(43, 15);
            this.labelLambdaMinMax.TabIndex = 3;
            this.labelLambdaMinMax.Text = "label1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxPassShortWave);
            this.groupBox2.Controls.Add(this.checkBoxPassLongWave);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox2.Location = new System.Drawing.Point(8, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 72);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Pass";
            // 
            // checkBoxPassShortWave
            // 
            this.checkBoxPassShortWave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxPassShortWave.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBoxPassShortWave.Location = new System.Drawing.Point(16, 40);
            this.checkBoxPassShortWave.Name = "checkBoxPassShortWave";
            this.checkBoxPassShortWave.Size = new System.Drawing.Size(176, 24);
            this.checkBoxPassShortWave.TabIndex = 1;
            this.checkBoxPassShortWave.Text = "Short wave length";
            this.checkBoxPassShortWave.CheckedChanged += new System.EventHandler(this.checkBoxPassShortWave_CheckedChanged);
            // 
            // checkBoxPassLongWave
            // 
            this.checkBoxPassLongWave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxPassLongWave.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBoxPassLongWave.Location = new System.Drawing.Point(16, 16);
            this.checkBoxPassLongWave.Name = "checkBoxPassLongWave";
            this.checkBoxPassLongWave.Size = new System.Drawing.Size(176, 24);
            this.checkBoxPassLongWave.TabIndex = 0;
            this.checkBoxPassLongWave.Text = "Long wave length";
            this.checkBoxPassLongWave.CheckedChanged += new System.EventHandler(this.checkBoxPassLongWave_CheckedChanged);
            // 
            // checkBoxIsPeriodicBoundary
            // 
            this.checkBoxIsPeriodicBoundary.AutoSize = true;
            this.checkBoxIsPeriodicBoundary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxIsPeriodicBoundary.Location = new System.Drawing.Point(13, 188);
            this.checkBoxIsPeriodicBoundary.Name = "checkBoxIsPeriodicBoundary";
            this.checkBoxIsPeriodicBoundary.Size = new System.Drawing.Size(123, 17);
            this.checkBoxIsPeriodicBoundary.TabIndex = 4;
            this.checkBoxIsPeriodicBoundary.Text = "Periodic Boundary";
            this.checkBoxIsPeriodicBoundary.UseVisualStyleBackColor = true;
            // 
            // FilterGaussianForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(234, 257);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxIsPeriodicBoundary);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterGaussianForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gaussian Filter";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FilterGaussianForm_Closing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// The cutoff is saved as a string in base units. Registry errors are swallowed so the
		/// dialog still closes.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The key is opened without being created, because the constructor has already
				// made it.
				RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regSubKey, true);
				rKey.SetValue(strRegKeyFilterGaussianLambda, Convert.ToString(Lambda));
				rKey.SetValue(strRegKeyFilterGaussianPassLong, PassLong);
				rKey.SetValue(strRegKeyFilterGaussianPassShort, PassShort);
				rKey.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only digits, '.' and backspace are accepted. Pasted text is not filtered here, but the
		/// range checks still apply.
		/// </summary>
		private void textBoxLambda_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled discards the character, so letters, signs and commas never reach the
			// box.
			if((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != '.' && e.KeyChar != 0x08)	// 0x08バックスペース
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// A close with OK is cancelled while the cutoff is outside [lambdaMin, lambdaMax], which
		/// keeps the dialog open.
		/// </summary>
		private void FilterGaussianForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only OK closes are checked; a Cancel close always goes through.
			if(this.DialogResult == DialogResult.OK)
			{
				if(this.Lambda > this.lambdaMax|| this.Lambda < this.lambdaMin)
				{
					MessageBox.Show("Invalid Cut off wave length", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Called by both check box handlers, and indirectly whenever the constructor sets the
		/// boxes. It looks only at the pass flags, not at the cutoff.
		/// </summary>
		private void checkBoxPassWaveCheck()
		{
			if(this.checkBoxPassLongWave.Checked == false
				&& this.checkBoxPassShortWave.Checked == false)
			{
				buttonOK.Enabled = false;
			}
			else
			{
				buttonOK.Enabled = true;
			}
		}

		private void checkBoxPassLongWave_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkBoxPassWaveCheck();
		}

		private void checkBoxPassShortWave_CheckedChanged(object sender, System.EventArgs e)
		{
			this.checkBoxPassWaveCheck();
		}

		private void textBoxLambda_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on every edit, including the constructor's assignment, and considers only the
			// cutoff range. A partial entry such as "." does not parse, reads as 0 and disables OK
			// until a valid number is typed.
			if(this.Lambda > this.lambdaMax || this.Lambda < this.lambdaMin)
			{
				this.buttonOK.Enabled = false;
			}
			else
			{
				this.buttonOK.Enabled = true;
			}
		}
	}
}

/*
 * Dialog for choosing a polynomial degree (1 to 10), an interpolation direction (X or Y) and a
 * reference data number (1 to 1000). Callers construct it with initial values, may set Is2D before
 * showing it, and read the properties afterwards. The controls hold every value except Is2D.
 * Editing keeps the reference number no smaller than the degree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.MyMath;


namespace ProAna3D {
	public class InvalidDataPolynominalForm : System.Windows.Forms.Form {

		/// コンポーネント用のコンテナを提供する
		private System.ComponentModel.Container components;

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelOrder;
		private System.Windows.Forms.ComboBox comboBoxOrder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDownReferenceDataNumber;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxDirection;

		/// <summary>
		/// This is read only on load, so setting it after the form is shown has no effect.
		/// </summary>
		private bool is2D;

		public InvalidDataPolynominalForm(int order, InterpolateDirection direction, int referenceDataNumber) {
			InitializeComponent();
			Order = order;
			Direction = direction;
			ReferenceDataNumber = referenceDataNumber;
		}

		/// <summary>
		/// Direction is left unset here, so Direction reads as Y until the user picks one.
		/// </summary>
		public InvalidDataPolynominalForm(int order, int referenceDataNumber) {
			InitializeComponent();
			Order = order;
			ReferenceDataNumber = referenceDataNumber;
		}


		protected override void Dispose( bool disposing ) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public int Order {
			// Index 0 gives degree 1. With no selection (index -1) this yields 0.
			get { return comboBoxOrder.SelectedIndex + 1; }

			set {
				// Values outside 1 to the item count (10) are ignored.
				if (value >= 1 && comboBoxOrder.Items.Count >= value) {
					comboBoxOrder.SelectedIndex = value-1;
				}
			}
		}

		public InterpolateDirection Direction {
			get {
				if (comboBoxDirection.SelectedIndex == 0)
					return InterpolateDirection.X;
				else
					return InterpolateDirection.Y;
			}
			set {
				if (value == InterpolateDirection.X)
					comboBoxDirection.SelectedIndex = 0;
				else
					comboBoxDirection.SelectedIndex = 1;
			}
		}

		public int ReferenceDataNumber {
			get { return (int)numericUpDownReferenceDataNumber.Value; }

			set {
				// Values below 1 or above the Maximum of 1000 are silently ignored.
				if (value >= 1 && numericUpDownReferenceDataNumber.Maximum >= value) {
					numericUpDownReferenceDataNumber.Value = value;
				}
			}
		}

		public bool Is2D {
			get { return is2D; }
			set { is2D = value; }
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent() {
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelOrder = new System.Windows.Forms.Label();
			this.comboBoxOrder = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownReferenceDataNumber = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxDirection = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownReferenceDataNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(19, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(128, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			// 
			// labelOrder
			// 
			this.labelOrder.AutoSize = true;
			this.labelOrder.Location = new System.Drawing.Point(24, 27);
			this.labelOrder.Name = "labelOrder";
			this.labelOrder.Size = new System.Drawing.Size(114, 12);
			this.labelOrder.TabIndex = 0;
			this.labelOrder.Text = "Degree of Polynomial";
			// 
			// comboBoxOrder
			// 
			this.comboBoxOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOrder.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
			this.comboBoxOrder.Location = new System.Drawing.Point(169, 24);
			this.comboBoxOrder.Name = "comboBoxOrder";
			this.comboBoxOrder.Size = new System.Drawing.Size(40, 20);
			this.comboBoxOrder.TabIndex = 1;
			this.comboBoxOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxOrder_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 107);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "Reference Data Number";
			// 
			// numericUpDownReferenceDataNumber
			// 
			this.numericUpDownReferenceDataNumber.Location = new System.Drawing.Point(169, 105);
			this.numericUpDownReferenceDataNumber.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDownReferenceDataNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownReferenceDataNumber.Name = "numericUpDownReferenceDataNumber";
			this.numericUpDownReferenceDataNumber.Size = new System.Drawing.Size(40, 19);
			this.numericUpDownReferenceDataNumber.TabIndex = 5;
			this.numericUpDownReferenceDataNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownReferenceDataNumber.ValueChanged += new System.EventHandler(this.numericUpDownReferenceDataNumber_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(51, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Direction";
			// 
			// comboBoxDirection
			// 
			this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDirection.Items.AddRange(new object[] {
            "X",
            "Y"});
			this.comboBoxDirection.Location = new System.Drawing.Point(169, 63);
			this.comboBoxDirection.Name = "comboBoxDirection";
			this.comboBoxDirection.Size = new System.Drawing.Size(40, 20);
			this.comboBoxDirection.TabIndex = 3;
			// 
			// InvalidDataPolynominalForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(242, 196);
			this.ControlBox = false;
			this.Controls.Add(this.comboBoxDirection);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDownReferenceDataNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxOrder);
			this.Controls.Add(this.labelOrder);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InvalidDataPolynominalForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Invalid Data - Polynomial";
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownReferenceDataNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void comboBoxOrder_SelectedIndexChanged(object sender, System.EventArgs e) {
			CheckOrderAndReferenceDataNumber(Order, ReferenceDataNumber);
		}

		private void numericUpDownReferenceDataNumber_ValueChanged(object sender, System.EventArgs e) {
			CheckOrderAndReferenceDataNumber(Order, ReferenceDataNumber);
		}

		private void CheckOrderAndReferenceDataNumber(int order, int referenceDataNumber) {
			// For example, degree 5 with reference 3 raises the reference to 5. That set fires
			// ValueChanged, which finds them equal and stops.
			if (Order > ReferenceDataNumber) {
				ReferenceDataNumber = Order;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// 0 maps to X and any other number maps to Y, matching the combo box order.
		/// </summary>
		static public InterpolateDirection ConvertDirectionFromInt(int num) {
			if (num != 0) {
				return InterpolateDirection.Y;
			}
			else {
				return InterpolateDirection.X;
			}
		}

		static public int ConvertDirectionToInt(InterpolateDirection v) {
			if (v != InterpolateDirection.X) {
				return 1;
			}
			else {
				return 0;
			}
		}

		private void OnLoad(object sender, EventArgs e) {
			// For 2D data the direction stays fixed at its preset value.
			comboBoxDirection.Enabled = is2D ? false : true;
		}
	}
}

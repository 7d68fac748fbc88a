using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for clipping by the ROIs: which region is kept (inside or outside of the ROIs) and
	/// whether the new window drops the ROIs. The caller reads and writes the registry.
	/// </summary>
	public class ClippingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// True when the region inside of the ROIs is kept. It and ClippingRegionOutsideOfROIs are
		/// a pair of radio buttons, so setting one true clears the other.
		/// </summary>
		public bool ClippingRegionInsideOfROIs
		{
			get { return radioButtonInside.Checked; }
			set { radioButtonInside.Checked = value; }
		}

		/// <summary>
		/// True when the region outside of the ROIs is kept.
		/// </summary>
		public bool ClippingRegionOutsideOfROIs
		{
			get { return radioButtonOutside.Checked; }
			set { radioButtonOutside.Checked = value; }
		}

		/// <summary>
		/// True when the clipped window starts without ROIs.
		/// </summary>
		public bool DeleteROIs
		{
			get { return checkBoxDeleteROIs.Checked; }
			set { checkBoxDeleteROIs.Checked = value; }
		}

		public ClippingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
		private System.Windows.Forms.GroupBox groupBoxRegion;
		private System.Windows.Forms.RadioButton radioButtonInside;
		private System.Windows.Forms.RadioButton radioButtonOutside;
		private System.Windows.Forms.CheckBox checkBoxDeleteROIs;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxRegion = new System.Windows.Forms.GroupBox();
			this.radioButtonInside = new System.Windows.Forms.RadioButton();
			this.radioButtonOutside = new System.Windows.Forms.RadioButton();
			this.checkBoxDeleteROIs = new System.Windows.Forms.CheckBox();
			this.groupBoxRegion.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxRegion
			// 
			this.groupBoxRegion.Controls.Add(this.radioButtonInside);
			this.groupBoxRegion.Controls.Add(this.radioButtonOutside);
			this.groupBoxRegion.Location = new System.Drawing.Point(12, 12);
			this.groupBoxRegion.Name = "groupBoxRegion";
			this.groupBoxRegion.Size = new System.Drawing.Size(186, 72);
			this.groupBoxRegion.TabIndex = 0;
			this.groupBoxRegion.TabStop = false;
			this.groupBoxRegion.Text = "Region kept";
			// 
			// radioButtonInside
			// 
			this.radioButtonInside.Checked = true;
			this.radioButtonInside.Location = new System.Drawing.Point(12, 18);
			this.radioButtonInside.Name = "radioButtonInside";
			this.radioButtonInside.Size = new System.Drawing.Size(160, 22);
			this.radioButtonInside.TabIndex = 0;
			this.radioButtonInside.TabStop = true;
			this.radioButtonInside.Text = "Inside of ROIs";
			// 
			// radioButtonOutside
			// 
			this.radioButtonOutside.Location = new System.Drawing.Point(12, 42);
			this.radioButtonOutside.Name = "radioButtonOutside";
			this.radioButtonOutside.Size = new System.Drawing.Size(160, 22);
			this.radioButtonOutside.TabIndex = 1;
			this.radioButtonOutside.Text = "Outside of ROIs";
			// 
			// checkBoxDeleteROIs
			// 
			this.checkBoxDeleteROIs.Location = new System.Drawing.Point(24, 92);
			this.checkBoxDeleteROIs.Name = "checkBoxDeleteROIs";
			this.checkBoxDeleteROIs.Size = new System.Drawing.Size(174, 22);
			this.checkBoxDeleteROIs.TabIndex = 1;
			this.checkBoxDeleteROIs.Text = "Delete ROIs";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 124);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(111, 124);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(87, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// ClippingForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(210, 159);
			this.ControlBox = false;
			this.Controls.Add(this.checkBoxDeleteROIs);
			this.Controls.Add(this.groupBoxRegion);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClippingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Clipping";
			this.groupBoxRegion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

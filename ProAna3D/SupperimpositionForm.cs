using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Dialog that picks the contour window whose data is added to the calling window's data,
	/// and whether that data is inverted first. The caller lists only windows of the same grid
	/// and reads and writes the registry.
	/// </summary>
	public class SupperimpositionForm : System.Windows.Forms.Form
	{
		private TopoContourForm[] forms;

		/// <summary>
		/// true when the chosen window's heights are inverted before they are added.
		/// </summary>
		public bool ApplyInversion
		{
			get { return checkBoxApplyInversion.Checked; }
			set { checkBoxApplyInversion.Checked = value; }
		}

		/// <param name="_forms">The windows offered, listed by their titles; the first is
		/// selected.</param>
		public SupperimpositionForm(TopoContourForm[] _forms)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.forms = _forms;
			for(int i = 0; i < this.forms.Length; i++)
			{
				this.listBoxForms.Items.Add(this.forms[i].Text);
			}
			if(this.listBoxForms.Items.Count > 0)
			{
				this.listBoxForms.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The window selected in the list, or null when none is.
		/// </summary>
		public TopoContourForm GetSelectedForm()
		{
			int i = this.listBoxForms.SelectedIndex;
			if(i < 0 || i >= this.forms.Length)
			{
				return null;
			}
			return this.forms[i];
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
		private System.Windows.Forms.Label labelForms;
		private System.Windows.Forms.ListBox listBoxForms;
		private System.Windows.Forms.CheckBox checkBoxApplyInversion;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelForms = new System.Windows.Forms.Label();
			this.listBoxForms = new System.Windows.Forms.ListBox();
			this.checkBoxApplyInversion = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// labelForms
			// 
			this.labelForms.AutoSize = true;
			this.labelForms.Location = new System.Drawing.Point(12, 12);
			this.labelForms.Name = "labelForms";
			this.labelForms.Size = new System.Drawing.Size(65, 12);
			this.labelForms.TabIndex = 0;
			this.labelForms.Text = "Superimpose";
			// 
			// listBoxForms
			// 
			this.listBoxForms.HorizontalScrollbar = true;
			this.listBoxForms.ItemHeight = 12;
			this.listBoxForms.Location = new System.Drawing.Point(12, 30);
			this.listBoxForms.Name = "listBoxForms";
			this.listBoxForms.Size = new System.Drawing.Size(260, 112);
			this.listBoxForms.TabIndex = 1;
			// 
			// checkBoxApplyInversion
			// 
			this.checkBoxApplyInversion.Location = new System.Drawing.Point(14, 150);
			this.checkBoxApplyInversion.Name = "checkBoxApplyInversion";
			this.checkBoxApplyInversion.Size = new System.Drawing.Size(258, 22);
			this.checkBoxApplyInversion.TabIndex = 2;
			this.checkBoxApplyInversion.Text = "Apply inversion";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(60, 184);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(172, 184);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// SupperimpositionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(284, 219);
			this.ControlBox = false;
			this.Controls.Add(this.checkBoxApplyInversion);
			this.Controls.Add(this.listBoxForms);
			this.Controls.Add(this.labelForms);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SupperimpositionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Superimposition";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

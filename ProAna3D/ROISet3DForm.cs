/*
 * Edits the two corners of a rectangle as whole grid indices through four spin boxes, grouped as
 * Start and End. Every public property reads or writes a spin box's Value or Maximum directly, so
 * the controls hold all of the form's state. The maxima must be raised before the corners are set,
 * because a Value outside Minimum (0 by default) to Maximum (100 by default) throws
 * ArgumentOutOfRangeException. OK and Cancel close the dialog with their DialogResult and also
 * answer Enter and Escape.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
	/// <summary>
	/// Dialog for the two corners of a rectangular ROI, in grid indices. The caller sets the
	/// upper limits first and then the corners; the corners may come back in either order.
	/// </summary>
	public class ROISet3DForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Largest index allowed for X0.
		/// </summary>
		public int MaxX0
		{
			get { return (int)numericUpDownX0.Maximum; }
			// Lowering the limit below the current X0 pulls X0 down to the new limit rather than
			// failing.
			set { numericUpDownX0.Maximum = value; }
		}

		/// <summary>
		/// Largest index allowed for Y0.
		/// </summary>
		public int MaxY0
		{
			get { return (int)numericUpDownY0.Maximum; }
			set { numericUpDownY0.Maximum = value; }
		}

		/// <summary>
		/// Largest index allowed for X1.
		/// </summary>
		public int MaxX1
		{
			get { return (int)numericUpDownX1.Maximum; }
			set { numericUpDownX1.Maximum = value; }
		}

		/// <summary>
		/// Largest index allowed for Y1.
		/// </summary>
		public int MaxY1
		{
			get { return (int)numericUpDownY1.Maximum; }
			set { numericUpDownY1.Maximum = value; }
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException above MaxX0 or below zero; with the default limit of
		/// 100, X0 = 120 fails until MaxX0 is at least 120.
		/// </summary>
		public int X0
		{
			get { return (int)numericUpDownX0.Value; }
			set { numericUpDownX0.Value = value; }
		}

		public int Y0
		{
			get { return (int)numericUpDownY0.Value; }
			set { numericUpDownY0.Value = value; }
		}

		public int X1
		{
			get { return (int)numericUpDownX1.Value; }
			set { numericUpDownX1.Value = value; }
		}

		public int Y1
		{
			get { return (int)numericUpDownY1.Value; }
			set { numericUpDownY1.Value = value; }
		}

		/// <summary>
		/// The window title, e.g. "ROI - 2".
		/// </summary>
		public string Tittle
		{
			// Writes straight to the form's Text, so it replaces the designer's "ROI" caption.
			get { return this.Text; }
			set { this.Text = value; }
		}

		public ROISet3DForm()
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
			// The container is released only on an explicit dispose; the spin boxes and buttons go
			// with the base class, through the form's Controls collection.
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
		private System.Windows.Forms.GroupBox groupBoxStart;
		private System.Windows.Forms.GroupBox groupBoxEnd;
		private System.Windows.Forms.Label labelX0;
		private System.Windows.Forms.Label labelY0;
		private System.Windows.Forms.Label labelX1;
		private System.Windows.Forms.Label labelY1;
		/// <summary>
		/// The designer sets no Minimum, so all four keep 0 and negative indices cannot be entered.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownX0;
		private System.Windows.Forms.NumericUpDown numericUpDownY0;
		private System.Windows.Forms.NumericUpDown numericUpDownX1;
		private System.Windows.Forms.NumericUpDown numericUpDownY1;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxStart = new System.Windows.Forms.GroupBox();
			this.groupBoxEnd = new System.Windows.Forms.GroupBox();
			this.labelX0 = new System.Windows.Forms.Label();
			this.labelY0 = new System.Windows.Forms.Label();
			this.labelX1 = new System.Windows.Forms.Label();
			this.labelY1 = new System.Windows.Forms.Label();
			this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY0 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownX1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY1 = new System.Windows.Forms.NumericUpDown();
			this.groupBoxStart.SuspendLayout();
			this.groupBoxEnd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(12, 128);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(111, 128);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(87, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBoxStart
			// 
			this.groupBoxStart.Controls.Add(this.labelX0);
			this.groupBoxStart.Controls.Add(this.numericUpDownX0);
			this.groupBoxStart.Controls.Add(this.labelY0);
			this.groupBoxStart.Controls.Add(this.numericUpDownY0);
			this.groupBoxStart.Location = new System.Drawing.Point(12, 12);
			this.groupBoxStart.Name = "groupBoxStart";
			this.groupBoxStart.Size = new System.Drawing.Size(90, 100);
			this.groupBoxStart.TabIndex = 0;
			this.groupBoxStart.TabStop = false;
			this.groupBoxStart.Text = "Start";
			// 
			// labelX0
			// 
			this.labelX0.AutoSize = true;
			this.labelX0.Location = new System.Drawing.Point(8, 28);
			this.labelX0.Name = "labelX0";
			this.labelX0.Size = new System.Drawing.Size(12, 12);
			this.labelX0.TabIndex = 0;
			this.labelX0.Text = "X";
			// 
			// numericUpDownX0
			// 
			this.numericUpDownX0.Location = new System.Drawing.Point(26, 24);
			this.numericUpDownX0.Name = "numericUpDownX0";
			this.numericUpDownX0.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownX0.TabIndex = 1;
			// 
			// labelY0
			// 
			this.labelY0.AutoSize = true;
			this.labelY0.Location = new System.Drawing.Point(8, 64);
			this.labelY0.Name = "labelY0";
			this.labelY0.Size = new System.Drawing.Size(12, 12);
			this.labelY0.TabIndex = 2;
			this.labelY0.Text = "Y";
			// 
			// numericUpDownY0
			// 
			this.numericUpDownY0.Location = new System.Drawing.Point(26, 60);
			this.numericUpDownY0.Name = "numericUpDownY0";
			this.numericUpDownY0.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownY0.TabIndex = 3;
			// 
			// groupBoxEnd
			// 
			this.groupBoxEnd.Controls.Add(this.labelX1);
			this.groupBoxEnd.Controls.Add(this.numericUpDownX1);
			this.groupBoxEnd.Controls.Add(this.labelY1);
			this.groupBoxEnd.Controls.Add(this.numericUpDownY1);
			this.groupBoxEnd.Location = new System.Drawing.Point(108, 12);
			this.groupBoxEnd.Name = "groupBoxEnd";
			this.groupBoxEnd.Size = new System.Drawing.Size(90, 100);
			this.groupBoxEnd.TabIndex = 1;
			this.groupBoxEnd.TabStop = false;
			this.groupBoxEnd.Text = "End";
			// 
			// labelX1
			// 
			this.labelX1.AutoSize = true;
			this.labelX1.Location = new System.Drawing.Point(8, 28);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(12, 12);
			this.labelX1.TabIndex = 0;
			this.labelX1.Text = "X";
			// 
			// numericUpDownX1
			// 
			this.numericUpDownX1.Location = new System.Drawing.Point(26, 24);
			this.numericUpDownX1.Name = "numericUpDownX1";
			this.numericUpDownX1.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownX1.TabIndex = 1;
			// 
			// labelY1
			// 
			this.labelY1.AutoSize = true;
			this.labelY1.Location = new System.Drawing.Point(8, 64);
			this.labelY1.Name = "labelY1";
			this.labelY1.Size = new System.Drawing.Size(12, 12);
			this.labelY1.TabIndex = 2;
			this.labelY1.Text = "Y";
			// 
			// numericUpDownY1
			// 
			this.numericUpDownY1.Location = new System.Drawing.Point(26, 60);
			this.numericUpDownY1.Name = "numericUpDownY1";
			this.numericUpDownY1.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownY1.TabIndex = 3;
			// 
			// ROISet3DForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(210, 163);
			this.ControlBox = false;
			this.Controls.Add(this.groupBoxEnd);
			this.Controls.Add(this.groupBoxStart);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ROISet3DForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ROI";
			this.groupBoxStart.ResumeLayout(false);
			this.groupBoxStart.PerformLayout();
			this.groupBoxEnd.ResumeLayout(false);
			this.groupBoxEnd.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

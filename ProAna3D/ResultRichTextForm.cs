/*
 * Shows a result text in a read-only rich text box that fills the window, with word wrap off so
 * long lines keep their layout and scroll sideways.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D
{
    /// <summary>
    /// Result window that shows a result text (Discrete Area Analysis). The caller writes the
    /// text through RichTextBox1; the text can be selected and copied from the box.
    /// </summary>
    public class ResultRichTextForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The box that shows the result text.
        /// </summary>
        public RichTextBox RichTextBox1
        {
            // Returns the control itself rather than a copy of its text, so the caller can set its
            // text or formatting after construction.
            get { return richTextBox1; }
        }

        public ResultRichTextForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(480, 360);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            // 
            // ResultRichTextForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.richTextBox1);
            this.Name = "ResultRichTextForm";
            this.ShowIcon = false;
            this.Text = "Result";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

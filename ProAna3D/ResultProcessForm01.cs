/*
 * Holds three caller-supplied strings, which the caller sets through the properties before showing
 * the window, and acts on them from buttons that are independent of each other. Gnuplot passes the
 * command text to the shared linker and opens the link first with this window's handle if needed.
 * Copy puts the clipboard text on the clipboard, and Save asks for a path and hands it to Save,
 * which callers can also use without the dialog. Retry and Close have no handlers: their
 * DialogResult ends the modal loop, and Escape acts as Close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.Gnuplot;
using QuariVex.MyToolbox;

namespace ProAna3D
{
    /// <summary>
    /// Result window of Height Distribution and ACC: sends the result to gnuplot, copies it to the
    /// clipboard or saves the gnuplot commands. Retry closes it with DialogResult.Retry, and the
    /// callers then open their settings dialog again.
    /// </summary>
    public class ResultProcessForm01 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonGnuplot;
        private System.Windows.Forms.Button buttonCopyToClipboard;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonRetry;
        private System.Windows.Forms.Button buttonClose;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The gnuplot link of the main form, shared by all result windows.
        /// </summary>
        private GnuplotLinker gpl;

        private string messageGnuplot = "";
        private string messageClipboard = "";
        private string filename = "";
        /// <summary>
        /// Pairs of description and pattern, separated by bars; the .gp entry comes first, so it is
        /// the type the dialog offers by default.
        /// </summary>
        private string saveDialogFilter = "Gnuplot Command Files|*.gp|All Files|*.*";

        /// <summary>
        /// gnuplot commands sent by the Gnuplot button and written by Save.
        /// </summary>
        public string MessageGnuplot
        {
            get { return messageGnuplot; }
            set { messageGnuplot = value; }
        }

        /// <summary>
        /// Text put on the clipboard by the Copy button.
        /// </summary>
        public string MessageClipboard
        {
            get { return messageClipboard; }
            set { messageClipboard = value; }
        }

        /// <summary>
        /// File name the save dialog starts with.
        /// </summary>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Filter of the save dialog.
        /// </summary>
        public string SaveDialogFilter
        {
            get { return saveDialogFilter; }
            set { saveDialogFilter = value; }
        }

        public ResultProcessForm01(GnuplotLinker _gpl)
        {
            InitializeComponent();
            // The linker is only stored here; it is first touched when the Gnuplot button is
            // clicked.
            this.gpl = _gpl;
        }

        /// <summary>
        /// components stays null, because InitializeComponent never assigns it, so the buttons are
        /// released by base.Dispose through the Controls collection.
        /// </summary>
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
            this.buttonGnuplot = new System.Windows.Forms.Button();
            this.buttonCopyToClipboard = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonRetry = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonGnuplot
            // 
            this.buttonGnuplot.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonGnuplot.Location = new System.Drawing.Point(16, 16);
            this.buttonGnuplot.Name = "buttonGnuplot";
            this.buttonGnuplot.Size = new System.Drawing.Size(200, 23);
            this.buttonGnuplot.TabIndex = 0;
            this.buttonGnuplot.Text = "&Gnuplot";
            this.buttonGnuplot.Click += new System.EventHandler(this.ButtonGnuplotOnClick);
            // 
            // buttonCopyToClipboard
            // 
            this.buttonCopyToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCopyToClipboard.Location = new System.Drawing.Point(16, 48);
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.Size = new System.Drawing.Size(200, 23);
            this.buttonCopyToClipboard.TabIndex = 1;
            this.buttonCopyToClipboard.Text = "&Copy to Clipboard";
            this.buttonCopyToClipboard.Click += new System.EventHandler(this.ButtonCopyToClipboardOnClick);
            // 
            // buttonSave
            // 
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSave.Location = new System.Drawing.Point(16, 80);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(200, 23);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "&Save ...";
            this.buttonSave.Click += new System.EventHandler(this.ButtonSaveOnClick);
            // 
            // buttonRetry
            // 
            this.buttonRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonRetry.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRetry.Location = new System.Drawing.Point(16, 128);
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Size = new System.Drawing.Size(96, 23);
            this.buttonRetry.TabIndex = 3;
            this.buttonRetry.Text = "&Retry";
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonClose.Location = new System.Drawing.Point(120, 128);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(96, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            // 
            // ResultProcessForm01
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(232, 168);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRetry);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCopyToClipboard);
            this.Controls.Add(this.buttonGnuplot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultProcessForm01";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Result";
            this.ResumeLayout(false);
        }
        #endregion

        private void ButtonGnuplotOnClick(object sender, System.EventArgs e)
        {
            // gnuplot is started on first use and then stays open, so later plots go to the same
            // program until the data window closes it.
            if (!this.gpl.IsOpened)
            {
                // On failure the message box and return send nothing, and the link stays closed,
                // so the next click tries to open it again.
                if (!this.gpl.Open(this.Handle))
                {
                    MessageBox.Show("Could not start gnuplot. Check the gnuplot folder in Settings > Option.",
                        "Gnuplot", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            this.gpl.SendCommand(this.messageGnuplot);
        }

        private void ButtonCopyToClipboardOnClick(object sender, System.EventArgs e)
        {
            // true keeps the text on the clipboard after the program ends.
            Clipboard.SetDataObject(this.messageClipboard, true);
        }

        private void ButtonSaveOnClick(object sender, System.EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = this.saveDialogFilter;
            dialog.FileName = this.filename;
            // Cancel or closing the dialog writes nothing.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Goes through Save so that the button and callers saving directly write the same
                // command text.
                this.Save(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes the gnuplot commands to a file, which gnuplot's load command runs again.
        /// </summary>
        public void Save(string path)
        {
            MyFileTools.FileMakeText(path, this.messageGnuplot);
        }
    }
}

/*
 * Edits the largest X and Y autocorrelation lag through two numeric controls, loading them from a
 * per-user registry key when the form loads and writing them back when OK passes validation. The
 * constructor sets the upper limits from the data's point counts and builds the registry path, and
 * OnLoad, CheckValues and ButtonOKOnClick all depend on those. ButtonOKOnClick and OnClosing share
 * ValueOK, so the dialog can close with OK only after a save. LagMaxX and LagMaxY read and write
 * the controls directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ProAna3D
{
    /// <summary>
    /// Dialog for the largest X and Y autocorrelation lag, in pitch steps, remembered per user and
    /// per calling view.
    /// </summary>
    public class ACCSettingForm : Form
    {
        #region Member Variables
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private NumericUpDown numericUpDownLagMaxY;
        private NumericUpDown numericUpDownLagMaxX;
        private Label label2;
        private Label label1;

        /// <summary>
        /// Placeholder path; the constructor always replaces it with the parent key plus
        /// strRegKeyAddString.
        /// </summary>
        private string strRegKey = "ACCSettingForm";
        private string strRegKeyParent = "ACC";

        private const string strRegKeyAddString = @"\ACCSettingForm";
        private const string strRegKeyLagMaxX = "LagMaxX";
        private const string strRegKeyLagMaxY = "LagMaxY";

        /// <summary>
        /// Becomes true only after ButtonOKOnClick has saved, and OnClosing lets an OK close
        /// through only then.
        /// </summary>
        private Boolean ValueOK = false;

        /// <summary>
        /// Upper limits used by CheckValues and the clamp in OnLoad; the constructor overwrites
        /// both defaults from the data.
        /// </summary>
        private int lagMaxX = 1;
        private int lagMaxY = 1;
        #endregion

        #region Properties
        public Boolean EnabledLagMaxY
        {
            get
            {
                return this.numericUpDownLagMaxY.Enabled;
            }

            set
            {
                this.numericUpDownLagMaxY.Enabled = value;
                if (!value)
                {
                    // A disabled Y may hold 0.
                    this.numericUpDownLagMaxY.Minimum = 0M;
                }
            }
        }

        /// <summary>
        /// The getter truncates the decimal to int. The setter goes through the control, so values
        /// outside its Minimum and Maximum raise an exception, and OnLoad later replaces the value
        /// with any stored entry and clamps it.
        /// </summary>
        public int LagMaxX
        {
            get
            {
                return (int)this.numericUpDownLagMaxX.Value;
            }

            set
            {
                this.numericUpDownLagMaxX.Value = value;
            }
        }
        public int LagMaxY
        {
            get
            {
                return (int)this.numericUpDownLagMaxY.Value;
            }

            set
            {
                this.numericUpDownLagMaxY.Value = value;
            }
        }
        #endregion

        #region Constructors
        public ACCSettingForm(Object obj, QuariVex.Data3D.Data3DDouble data)
        {
            this.InitializeComponent();

            // The largest lag is one less than the point count, e.g. 512 points in X allow lags up
            // to 511.
            this.lagMaxX = data.DataNumX - 1;
            this.lagMaxY = data.DataNumY - 1;

            // Any other caller, including null, keeps the default parent "ACC".
            if (obj is Topo2DForm)
            {
                this.strRegKeyParent = ((Topo2DForm)obj).RegKey;
            }
            else if (obj is TopoContourForm)
            {
                this.strRegKeyParent = ((TopoContourForm)obj).RegKey;
            }

            // Each calling view stores its own settings, e.g. RegKey "R" gives "R\ACCSettingForm"
            // under HKEY_CURRENT_USER. Other callers share "ACC\ACCSettingForm".
            this.strRegKey = this.strRegKeyParent + strRegKeyAddString;
            this.ValueOK = false;
        }
        #endregion

        #region Call Back
        /// <summary>
        /// Only upper limits are checked here; the lower limit comes from the control's Minimum.
        /// </summary>
        private Boolean CheckValues()
        {
            // With 512 points in X, lagMaxX is 511, so 600 fails and 511 passes.
            if (this.numericUpDownLagMaxX.Value > this.lagMaxX
                || this.numericUpDownLagMaxY.Value > this.lagMaxY)
            {
                return false;
            }

            return true;
        }
        private void ButtonOKOnClick(object sender, EventArgs e)
        {
            if (!this.CheckValues())
            {
                MessageBox.Show("Invalid value!!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The key is opened writable so SetValue can be used; it is created if it does not
            // exist yet.
            var rKey = Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            if (rKey == null)
            {
                rKey = Registry.CurrentUser.CreateSubKey(this.strRegKey);
            }

            rKey.SetValue(strRegKeyLagMaxX, this.numericUpDownLagMaxX.Value);
            // A disabled Y is not written, so the Y value stored earlier stays as it was.
            if (this.numericUpDownLagMaxY.Enabled)
            {
                rKey.SetValue(strRegKeyLagMaxY, this.numericUpDownLagMaxY.Value);
            }

            rKey.Close();

            this.ValueOK = true;
            // Mono tries to close as soon as the button sets DialogResult, before this handler, and
            // OnClosing refuses then; setting it again here closes the dialog.
            this.DialogResult = DialogResult.OK;
           }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (!this.ValueOK)
                {
                    // OK carries DialogResult.OK, so the form would close even when validation
                    // fails. Closing is refused until ButtonOKOnClick has saved the values; Cancel
                    // and Esc still close.
                    e.Cancel = true;
                }
            }
        }
        private void OnLoad(object sender, EventArgs e)
        {
            // The key is opened read-only, because it is only read here; it is created if absent
            // so that GetValue never runs on null.
            var rKey = Registry.CurrentUser.OpenSubKey(this.strRegKey);
            if (rKey == null)
            {
                rKey = Registry.CurrentUser.CreateSubKey(this.strRegKey);
            }
            // A missing entry keeps the control's current value. The decimal is stored as a
            // string, hence the conversion back.
            this.numericUpDownLagMaxX.Value = Convert.ToDecimal(rKey.GetValue(strRegKeyLagMaxX, this.numericUpDownLagMaxX.Value));
            this.numericUpDownLagMaxY.Value = Convert.ToDecimal(rKey.GetValue(strRegKeyLagMaxY, this.numericUpDownLagMaxY.Value));

            rKey.Close();

            // A value saved for larger data can exceed this data's limit, so it is clamped down
            // here after loading.
            this.numericUpDownLagMaxX.Value = (this.numericUpDownLagMaxX.Value <= this.lagMaxX) ? this.numericUpDownLagMaxX.Value : this.lagMaxX;
            this.numericUpDownLagMaxY.Value = (this.numericUpDownLagMaxY.Value <= this.lagMaxY) ? this.numericUpDownLagMaxY.Value : this.lagMaxY;
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Releases the designer container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button carries DialogResult.OK, which OnClosing checks, and both controls accept
        /// whole numbers from 1 up to 1000000000 before the data limits are applied. The Load and
        /// FormClosing handlers are hooked up here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.numericUpDownLagMaxX = new NumericUpDown();
            this.numericUpDownLagMaxY = new NumericUpDown();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownLagMaxX)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownLagMaxY)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(11, 88);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(115, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.ButtonOKOnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(131, 88);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(115, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericUpDownLagMaxY);
            this.groupBox1.Controls.Add(this.numericUpDownLagMaxX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(232, 57);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lag Max. (x pitch)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(12, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "X";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(127, 27);
            this.label2.Name = "label2";
            this.label2.Size = new Size(12, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Y";
            // 
            // numericUpDownLagMaxX
            // 
            this.numericUpDownLagMaxX.Location = new Point(48, 25);
            this.numericUpDownLagMaxX.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownLagMaxX.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownLagMaxX.Name = "numericUpDownLagMaxX";
            this.numericUpDownLagMaxX.Size = new Size(59, 19);
            this.numericUpDownLagMaxX.TabIndex = 1;
            this.numericUpDownLagMaxX.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDownLagMaxY
            // 
            this.numericUpDownLagMaxY.Location = new Point(157, 25);
            this.numericUpDownLagMaxY.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.numericUpDownLagMaxY.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownLagMaxY.Name = "numericUpDownLagMaxY";
            this.numericUpDownLagMaxY.Size = new Size(59, 19);
            this.numericUpDownLagMaxY.TabIndex = 3;
            this.numericUpDownLagMaxY.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ACCSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(260, 126);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ACCSettingForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ACC Setting";
            this.FormClosing += new FormClosingEventHandler(this.OnClosing);
            this.Load += new EventHandler(this.OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownLagMaxX)).EndInit();
            ((ISupportInitialize)(this.numericUpDownLagMaxY)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

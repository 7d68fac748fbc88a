/*
 * Builds synthetic height data from user-set grid size, pitch and sine parameters, and opens it in
 * a viewer window inside the main form. The properties read and write the input controls,
 * converting between the units shown on screen and the unit-less values that are generated and
 * stored. The constructor copies the main form's units and prepares the registry key, OnLoad
 * restores the last values through the properties, the Generate button builds a single profile
 * when the y count is 1 and an orthogonal surface otherwise, and the Close button saves the values
 * back. Changing the y count swaps the equation picture and enables or disables the y inputs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyToolbox;
using QuariVex.Data3D;


namespace ProAna3D
{
    public partial class GenerateSinusoidalForm : Form
    {
        /// <summary>
        /// Registry value names under regKeyString, used by both ReadRegistry and WriteRegistry so
        /// a saved value is found again on the next load.
        /// </summary>
        public static readonly string STR_REG_KEY_DATA_NUM_X = "DataNumX";
        public static readonly string STR_REG_KEY_DATA_NUM_Y = "DataNumY";
        public static readonly string STR_REG_KEY_DATA_PITCH_X = "DataPitchX";
        public static readonly string STR_REG_KEY_DATA_PITCH_Y = "DataPitchY";
        public static readonly string STR_REG_KEY_A = "A";
        public static readonly string STR_REG_KEY_LambdaX = "LambdaX";
        public static readonly string STR_REG_KEY_LambdaY = "LambdaY";
        public static readonly string STR_REG_KEY_X0 = "x0";
        public static readonly string STR_REG_KEY_Y0 = "y0";

        ProAna3DMainForm mainForm;
        string regKeyString;

        /// <summary>
        /// Local copies of the main form's units, filled in the constructor, so every conversion on
        /// this form uses the units that were in force when it was opened.
        /// </summary>
        QuariVex.MyMath.Unit unitXY = new QuariVex.MyMath.Unit();
        QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit();

        #region プロパティ

        public int DataNumX
        {
            // The designer limits this count to 2 through 1,000,000, and the y count to 1 through
            // 1,000,000.
            get { return (int)this.numericUpDownDataNumX.Value; }
            set
            {
                // A zero or negative count is ignored and the control keeps its value, so a bad
                // registry entry falls back to the shown value.
                if (value > 0)
                    this.numericUpDownDataNumX.Value = value;
            }
        }
        public int DataNumY
        {
            get { return (int)this.numericUpDownDataNumY.Value; }
            set
            {
                if (value > 0)
                    this.numericUpDownDataNumY.Value = value;
            }
        }
        public double DataPitchX
        {
            // The control shows the pitch in the XY display unit; the getter returns it unit-less
            // and the setter converts back, so callers and the registry only see unit-less
            // numbers.
            get { return unitXY.ConvertToNone( (double)this.numericUpDownDataPitchX.Value ); }
            set
            {
                // Pitches must be positive; the designer minimum is 0.001 in display units.
                if (value > 0.0)
                    this.numericUpDownDataPitchX.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }
        public double DataPitchY
        {
            get { return unitXY.ConvertToNone( (double)this.numericUpDownDataPitchY.Value ); }
            set
            {
                if (value > 0.0)
                    this.numericUpDownDataPitchY.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }
        public double A
        {
            get { return unitZ.ConvertToNone( (double)this.numericUpDownA.Value ); }
            set
            {
                // The amplitude uses the Z unit, not the XY unit, and may be negative.
                this.numericUpDownA.Value = (decimal)unitZ.ConvertFromNone(value);
            }
        }
        public double LambdaX
        {
            get { return unitXY.ConvertToNone( (double)this.numericUpDownLambdaX.Value ); }
            set
            {
                this.numericUpDownLambdaX.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }
        public double LambdaY
        {
            get { return unitXY.ConvertToNone( (double)this.numericUpDownLambdaY.Value ); }
            set
            {
                this.numericUpDownLambdaY.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }
        public double X0
        {
            get { return unitXY.ConvertToNone( (double)this.numericUpDownX0.Value ); }
            set
            {
                this.numericUpDownX0.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }
        public double Y0
        {
            get { return unitXY.ConvertToNone( (double)this.numericUpDownY0.Value ); }
            set
            {
                this.numericUpDownY0.Value = (decimal)unitXY.ConvertFromNone(value);
            }
        }

        #endregion
        public GenerateSinusoidalForm(ProAna3DMainForm _mainForm, string _regKeyString)
        {
            InitializeComponent();
            this.mainForm = _mainForm;
            this.regKeyString = _regKeyString;
            // Creating and closing the subkey at once ensures ReadRegistry and WriteRegistry can
            // open it later instead of returning early on a null key.
            Registry.CurrentUser.CreateSubKey(this.regKeyString).Close();

            this.mainForm.UnitXY.CopyTo(this.unitXY);
            this.mainForm.UnitZ.CopyTo(this.unitZ);

            // All lateral inputs share the XY unit label; only the amplitude label uses the Z
            // unit.
            string strXYUnit = unitXY.FullUnitString;
            this.labelUnitDataPitchX.Text = this.labelUnitDataPitchY.Text = strXYUnit;
            this.labelUnitLambdaX.Text = this.labelUnitLambdaY.Text = strXYUnit;
            this.labelUnitX0.Text = this.labelUnitY0.Text = strXYUnit;

            this.labelUnitA.Text = this.unitZ.FullUnitString;
        }

        private void OnShown(object sender, EventArgs e)
        {
            this.buttonGenerate.Focus();
        }

        private void ButtonGenerateOnClick(object sender, EventArgs e)
        {
            QuariVex.Data3D.Data3DDouble data3D = new QuariVex.Data3D.Data3DDouble();

            // With a y count of 1 only a one-line profile is built, which takes no y pitch, y
            // wavelength or y0, matching the inputs disabled in
            // numericUpDownDataNumY_ValueChanged.
            if (this.DataNumY <= 1)
            {
                data3D.GenerateSinusoidalProfile(this.DataNumX, this.DataPitchX, this.A, this.LambdaX, this.X0);
            }
            else
            {
                data3D.GenerateOrthogonalSinusoidalArray(this.DataNumX, this.DataNumY, this.DataPitchX, this.DataPitchY,
                    this.A, this.LambdaX, this.LambdaY, this.X0, this.Y0);
            }

            // Stops without opening a viewer when the generated data has no valid points.
            if (data3D.TotalValidNumber <= 0)
            {
                MessageBox.Show("No valid data!", "Error", MessageBoxButtons.OK);
                return;
            }

            // Characters that are not allowed in a file name are replaced with '_', so the text
            // box can hold any name.
            data3D.FileName = MyFileTools.ReplaceInvalidFileNameCharacters(this.textBoxName.Text, '_', false);

            // The viewer follows the shape of the generated data: a grid of at least 2 by 2 opens
            // a contour view, anything narrower opens a 2D profile view. For example 256 by 1
            // gives a profile view and 256 by 256 a contour view.
            if (data3D.DataNumX >= 2 && data3D.DataNumY >= 2)
            {
                TopoContourForm form = new TopoContourForm(data3D, ProAna3DMainForm.STR_REG_KEY_BASE + "\\" + ProAna3DMainForm.STR_REG_KEY_CONTOUR);
                // Both viewer types report ROI count changes to the main form and open as its MDI
                // children.
                form.ROICountChanged += new EventHandler(this.mainForm.ROICountChanged);
                form.MdiParent = this.mainForm;
                form.Show();
            }
            else
            {
                Topo2DForm form = new Topo2DForm(data3D, ProAna3DMainForm.STR_REG_KEY_BASE + "\\" + ProAna3DMainForm.STR_REG_KEY_PROFILE_2D);
                form.ROICountChanged += new EventHandler(this.mainForm.ROICountChanged);
                form.MdiParent = this.mainForm;
                form.Show();
            }
        }

        void ReadRegistry()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(this.regKeyString, false);
            if (rk == null)
                return;
            // Each read uses the current property value as the default, so a missing entry leaves
            // the designer value in place. Values pass through the setters, so stored unit-less
            // numbers are converted into the current display units.
            this.DataNumX = Convert.ToInt32(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_NUM_X, this.DataNumX));
            // Setting the y count here fires numericUpDownDataNumY_ValueChanged, so the equation
            // picture and enabled inputs match the restored count.
            this.DataNumY = Convert.ToInt32(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_NUM_Y, this.DataNumY));
            this.DataPitchX = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_PITCH_X, this.DataPitchX));
            this.DataPitchY = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_PITCH_Y, this.DataPitchY));
            this.A = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_A, this.A));
            this.LambdaX = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_LambdaX, this.LambdaX));
            this.LambdaY = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_LambdaY, this.LambdaY));
            this.X0 = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_X0, this.X0));
            this.Y0 = Convert.ToDouble(rk.GetValue(GenerateSinusoidalForm.STR_REG_KEY_Y0, this.Y0));
            rk.Close();
        }
        void WriteRegistry()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(this.regKeyString, true);
            if (rk == null)
                return;
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_NUM_X, this.DataNumX);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_NUM_Y, this.DataNumY);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_PITCH_X, this.DataPitchX);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_DATA_PITCH_Y, this.DataPitchY);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_A, this.A);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_LambdaX, this.LambdaX);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_LambdaY, this.LambdaY);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_X0, this.X0);
            rk.SetValue(GenerateSinusoidalForm.STR_REG_KEY_Y0, this.Y0);
            rk.Close();
        }

        private void ButtonCloseOnClick(object sender, EventArgs e)
        {
            // Values are saved before the form closes, and this button is where WriteRegistry is
            // called.
            this.WriteRegistry();
            this.Close();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Runs after the constructor, so the units are already copied and restored values are
            // converted with them.
            ReadRegistry();
        }
        private void numericUpDownDataNumY_ValueChanged(object sender, EventArgs e)
        {
            // A y count of 1 means a single profile, so the y pitch, y wavelength and y0 inputs
            // are disabled and the profile equation is shown.
            if (this.numericUpDownDataNumY.Value <= 1)
            {
                this.pictureBoxEqn.Image = global::ProAna3D.Properties.Resources.SinusoidalProfile_Main_1;
                this.numericUpDownDataPitchY.Enabled = false;
                this.numericUpDownLambdaY.Enabled = false;
                this.numericUpDownY0.Enabled = false;
                this.groupBoxEqn.Text = "Sinusoidal Profile";
            }
            else
            {
                this.pictureBoxEqn.Image = global::ProAna3D.Properties.Resources.OrthogonalSinusoidalSurface_Main_3;
                this.numericUpDownDataPitchY.Enabled = true;
                this.numericUpDownLambdaY.Enabled = true;
                this.numericUpDownY0.Enabled = true;
                this.groupBoxEqn.Text = "Orthogonal Sinusoidal Profile";
            }
        }

    }
}

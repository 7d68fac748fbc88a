/*
 * Dialog that collects the parameters of a grid of elliptic paraboloids, generates the surface
 * into a new Data3DDouble and opens it as an MDI child of the main form. Each public property
 * reads or writes one control: length and height values pass through the form's own unit objects,
 * so callers work in the value ConvertToNone returns while the controls show the main form's
 * display units. ReadRegistry fills the controls on Load and WriteRegistry saves them when Close
 * is clicked, both under the key passed to the constructor. Generate can be clicked any number of
 * times; each click builds and shows a new window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuariVex.MyMath;
using QuariVex.Data3D;
using QuariVex.MyToolbox;
using Microsoft.Win32;

namespace ProAna3D {
    public partial class GenerateEllipticParaboloidArrayForm : Form {
        /// <summary>
        /// Value names under regKeyString; ReadRegistry and WriteRegistry must use the same name
        /// for each setting, or saved values are not found on the next load.
        /// </summary>
        public static readonly string
            STR_REG_KEY_DATA_NUM_X = "DataNumX",
            STR_REG_KEY_DATA_NUM_Y = "DataNumY",
            STR_REG_KEY_DATA_PITCH_X = "DataPitchX",
            STR_REG_KEY_DATA_PITCH_Y = "DataPitchY",
            STR_REG_KEY_RX = "RX",
            STR_REG_KEY_RY = "RY",
            STR_REG_KEY_ZH = "zh",
            STR_REG_KEY_X0 = "x0",
            STR_REG_KEY_DX = "DX",
            STR_REG_KEY_NX = "nx",
            STR_REG_KEY_Y0 = "y0",
            STR_REG_KEY_DY = "DY",
            STR_REG_KEY_NY = "ny",
            STR_REG_KEY_Z_OF_BASE_PLANE = "zOfBasePlane",
            STR_REG_KEY_IS_BUMP = "IsBump",
            STR_REG_KEY_IS_CENTER_ORIGIN = "IsCenterOrigin",
            STR_REG_KEY_DO_INVALIDATE_BASE_PLANE = "DoInvalidateBasePlane";


        //Fields

        private ProAna3DMainForm mainForm;
        /// <summary>
        /// Subkey path below HKEY_CURRENT_USER, given by the caller.
        /// </summary>
        private string regKeyString;
        /// <summary>
        /// Filled from the main form's XY and Z units in the constructor; every property conversion
        /// and every unit label depends on them.
        /// </summary>
        Unit unitXY = new Unit(), unitZ = new Unit();

        //Properties

        public int DataNumX {
            get {
                return (int)numericUpDownDataNumX.Value;
            }
            // Zero and negative counts are ignored, so the control keeps its previous value; the
            // designer minimum of 1 matches this guard.
            set {
                if(value > 0)
                    numericUpDownDataNumX.Value = value;
            }
        }

        public int DataNumY {
            get {
                return (int)numericUpDownDataNumY.Value;
            }
            set {
                if (value > 0)
                    numericUpDownDataNumY.Value = value;
            }
        }

        public double DataPitchX {
            get {
                // The control holds the pitch in unitXY; the getter converts it with ConvertToNone
                // and the setter reverses that, so the registry and the generator both receive
                // converted values.
                return unitXY.ConvertToNone((double)numericUpDownDataPitchX.Value);
            }
            set {
                if (value > 0)
                    numericUpDownDataPitchX.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double DataPitchY {
            get {
                return unitXY.ConvertToNone((double)numericUpDownDataPitchY.Value);
            }
            set {
                if (value > 0)
                    numericUpDownDataPitchY.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Rx {
            get {
                return unitXY.ConvertToNone((double)numericUpDownRx.Value);
            }
            // Unlike the count and pitch setters, this has no guard; a converted value outside the
            // control's Minimum or Maximum makes NumericUpDown throw ArgumentOutOfRangeException.
            set {
                numericUpDownRx.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Ry {
            get {
                return unitXY.ConvertToNone((double)numericUpDownRy.Value);
            }
            set {
                numericUpDownRy.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Zh {
            get {
                return unitZ.ConvertToNone((double)numericUpDownZh.Value);
            }
            set {
                numericUpDownZh.Value = (Decimal)unitZ.ConvertFromNone(value);
            }
        }

        public double X0 {
            get {
                return unitXY.ConvertToNone((double)numericUpDownX0.Value);
            }
            set {
                numericUpDownX0.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Dx {
            get {
                return unitXY.ConvertToNone((double)numericUpDownDx.Value);
            }
            set {
                numericUpDownDx.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Y0 {
            get {
                return unitXY.ConvertToNone((double)numericUpDownY0.Value);
            }
            set {
                numericUpDownY0.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public double Dy {
            get {
                return unitXY.ConvertToNone((double)numericUpDownDy.Value);
            }
            set {
                numericUpDownDy.Value = (Decimal)unitXY.ConvertFromNone(value);
            }
        }

        public int Nx {
            get {
                return (int)numericUpDownNx.Value;
            }
            set {
                if (value > 0)
                    numericUpDownNx.Value = value;
            }
        }

        public int Ny {
            get {
                return (int)numericUpDownNy.Value;
            }
            set {
                if (value > 0)
                    numericUpDownNy.Value = value;
            }
        }

        public double zOfBasePlane {
            get {
                return unitZ.ConvertToNone((double)numericUpDownZOfBasePlane.Value);
            }
            set {
                numericUpDownZOfBasePlane.Value = (Decimal)unitZ.ConvertFromNone(value);
            }
        }

        /// <summary>
        /// Only radioButtonBumps is read, so the result is false whenever Bumps is not checked.
        /// </summary>
        public bool IsBump {
            get {
                return radioButtonBumps.Checked;
            }
            set {
                radioButtonBumps.Checked = value;
            }
        }

        public bool IsCenterOrigin {
            get {
                return radioButtonOriginCenter.Checked;
            }
            set {
                radioButtonOriginCenter.Checked = value;
            }
        }

        public bool DoInvalidateBasePlane {
            get {
                return checkBoxInvalidateBasePlane.Checked;
            }
            set {
                checkBoxInvalidateBasePlane.Checked = value;
            }
        }

        //Constructor

        public GenerateEllipticParaboloidArrayForm (ProAna3DMainForm _mainForm, string _regKeyString) {
            InitializeComponent();

            //fields
            mainForm = _mainForm;
            regKeyString = _regKeyString;
            // Creating the subkey up front lets WriteRegistry open it for writing later; if it
            // were missing, WriteRegistry would return without saving.
            Registry.CurrentUser.CreateSubKey(regKeyString).Close();

            //units
            mainForm.UnitXY.CopyTo(unitXY);
            // Units must be in place before OnLoad runs ReadRegistry, because the property setters
            // convert through them.
            mainForm.UnitZ.CopyTo(unitZ);

            // Every XY length label shows the same unit string, because all of those values are
            // converted with unitXY.
            labelUnitDataPitchX.Text = labelUnitDataPitchY.Text
                = labelUnitRx.Text = labelUnitRy.Text = labelUnitX0.Text
                = labelUnitDx.Text = labelUnitY0.Text = labelUnitDy.Text = unitXY.FullUnitString;

            labelUnitZh.Text = labelUnitBaseHeight.Text = unitZ.FullUnitString;
        }

        /// <summary>
        /// Gives Generate keyboard focus once the dialog is visible, so Enter or Space activates it
        /// first.
        /// </summary>
        private void OnShown(object sender, EventArgs e) {
            buttonGenerate.Focus();
        }

        //Buttons' event

        private void ButtonGenerateOnClick(object sender, EventArgs e) {
            // All properties are read in a single call; the argument order must follow the
            // generator's parameter list, since several parameters share the same type.
            Data3DDouble data = new Data3DDouble();
            data.GenerateEllpticParaboloidArray(
                DataNumX, DataNumY, DataPitchX, DataPitchY,
                Rx, Ry, Zh, 
                X0, Dx, Nx, 
                Y0, Dy, Ny, 
                zOfBasePlane, IsBump, DoInvalidateBasePlane, IsCenterOrigin);
            // Stops when no point is valid, for example when the base plane is invalidated and
            // nothing lies above or below it; no window is opened.
            if(data.TotalValidNumber <= 0) {
                MessageBox.Show("No valid data!", "Error", MessageBoxButtons.OK);
                return;
            }

            // Characters not allowed in file names are replaced with '_', so the text box may hold
            // any text.
            data.FileName = MyFileTools.ReplaceInvalidFileNameCharacters(textBoxName.Text, '_', false);

            // A surface needs at least two points on each axis for the contour view; for example,
            // DataNumX 1 with DataNumY 256 gives a single line, so it opens in Topo2DForm instead.
            if (data.DataNumX >= 2 && data.DataNumY >= 2) {
                TopoContourForm childForm = new TopoContourForm(
                    data,
                    ProAna3DMainForm.STR_REG_KEY_BASE + @"\" + ProAna3DMainForm.STR_REG_KEY_CONTOUR);
                // Linking ROICountChanged to the main form lets the main form react when the new
                // window changes its ROI count.
                childForm.ROICountChanged
                    += new EventHandler(mainForm.ROICountChanged);
                childForm.MdiParent = mainForm;
                childForm.Show();
            }
            else {
                Topo2DForm childForm = new Topo2DForm(
                    data,
                    ProAna3DMainForm.STR_REG_KEY_BASE + @"\" + ProAna3DMainForm.STR_REG_KEY_PROFILE_2D);
                childForm.ROICountChanged
                    += new EventHandler(mainForm.ROICountChanged);
                childForm.MdiParent = mainForm;
                childForm.Show();
            }
        }

        //Registry

        private void ReadRegistry() {
            // Opened read-only; if the key is absent, the designer defaults stay unchanged.
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(regKeyString, false);
            if (regkey == null)
                return;
            // Each current property value is passed as the default, so any value that was never
            // saved keeps what the control already shows.
            DataNumX = Convert.ToInt32(regkey.GetValue(STR_REG_KEY_DATA_NUM_X, DataNumX));
            DataNumY = Convert.ToInt32(regkey.GetValue(STR_REG_KEY_DATA_NUM_Y, DataNumY));
            DataPitchX = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_DATA_PITCH_X, DataPitchX));
            DataPitchY = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_DATA_PITCH_Y, DataPitchY));
            Rx = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_RX, Rx));
            Ry = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_RY, Ry));
            Zh = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_ZH, Zh));
            X0 = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_X0, X0));
            Dx = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_DX, Dx));
            Nx = Convert.ToInt32(regkey.GetValue(STR_REG_KEY_NX, Nx));
            Y0 = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_Y0, Y0));
            Dy = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_DY, Dy));
            Ny = Convert.ToInt32(regkey.GetValue(STR_REG_KEY_NY, Ny));
            zOfBasePlane = Convert.ToDouble(regkey.GetValue(STR_REG_KEY_Z_OF_BASE_PLANE, zOfBasePlane));
            IsBump = Convert.ToBoolean(regkey.GetValue(STR_REG_KEY_IS_BUMP, IsBump));
            IsCenterOrigin = Convert.ToBoolean(regkey.GetValue(STR_REG_KEY_IS_CENTER_ORIGIN, IsCenterOrigin));
            DoInvalidateBasePlane = Convert.ToBoolean(regkey.GetValue(STR_REG_KEY_DO_INVALIDATE_BASE_PLANE, DoInvalidateBasePlane));
            regkey.Close();
        }

        private void WriteRegistry() {
            // Opened writable; this works because the constructor has already created the key.
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(regKeyString, true);
            if (regkey == null) {
                return;
            }
            regkey.SetValue(STR_REG_KEY_DATA_NUM_X, DataNumX);
            regkey.SetValue(STR_REG_KEY_DATA_NUM_Y, DataNumY);
            // Doubles and bools are stored through SetValue's object overload; ReadRegistry turns
            // them back with Convert, which parses strings using the current culture.
            regkey.SetValue(STR_REG_KEY_DATA_PITCH_X, DataPitchX);
            regkey.SetValue(STR_REG_KEY_DATA_PITCH_Y, DataPitchY);
            regkey.SetValue(STR_REG_KEY_RX, Rx);
            regkey.SetValue(STR_REG_KEY_RY, Ry);
            regkey.SetValue(STR_REG_KEY_ZH, Zh);
            regkey.SetValue(STR_REG_KEY_X0, X0);
            regkey.SetValue(STR_REG_KEY_DX, Dx);
            regkey.SetValue(STR_REG_KEY_NX, Nx);
            regkey.SetValue(STR_REG_KEY_Y0, Y0);
            regkey.SetValue(STR_REG_KEY_DY, Dy);
            regkey.SetValue(STR_REG_KEY_NY, Ny);
            regkey.SetValue(STR_REG_KEY_Z_OF_BASE_PLANE, zOfBasePlane);
            regkey.SetValue(STR_REG_KEY_IS_BUMP, IsBump);
            regkey.SetValue(STR_REG_KEY_IS_CENTER_ORIGIN, IsCenterOrigin);
            regkey.SetValue(STR_REG_KEY_DO_INVALIDATE_BASE_PLANE, DoInvalidateBasePlane);
            regkey.Close();
        }

        private void ButtonCloseOnClick(object sender, EventArgs e) {
            // Settings are saved before the form closes, while the properties still read live
            // control values.
            WriteRegistry();
            Close();
        }

        /// <summary>
        /// Loading in the Load handler, not the constructor, means the dialog shows saved values
        /// from its first display.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {
            ReadRegistry();
        }

    }
}

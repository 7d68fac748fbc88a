/*
 * Shows two units and a set of gnuplot settings. The constructor copies both units and the values
 * from a GnuplotLinker into the controls; the linker itself is only read. The public properties
 * build their results from the controls each time they are read. The exception is the font, which
 * no control can hold, so it is kept in a field. SetFont updates that field and its label
 * together, both at construction and after the font dialog. Units pass through the combo boxes'
 * text, with SetUnit and GetUnit converting in each direction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.Gnuplot;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Settings > Option: the units of new windows and the gnuplot settings. The dialog starts
    /// with the values given to the constructor and changes nothing itself; the main form applies
    /// and stores the values after OK.
    /// </summary>
    public class OptionForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBoxUnit;
        private System.Windows.Forms.Label labelUnitXY;
        private System.Windows.Forms.ComboBox comboBoxUnitXY;
        private System.Windows.Forms.Label labelUnitZ;
        private System.Windows.Forms.ComboBox comboBoxUnitZ;
        private System.Windows.Forms.GroupBox groupBoxGnuplot;
        private System.Windows.Forms.Label labelProgramDir;
        private System.Windows.Forms.TextBox textBoxProgramDir;
        private System.Windows.Forms.Label labelWindowSize;
        private System.Windows.Forms.NumericUpDown numericUpDownWindowWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownWindowHeight;
        private System.Windows.Forms.Label labelWindowPosition;
        private System.Windows.Forms.NumericUpDown numericUpDownWindowLeft;
        private System.Windows.Forms.NumericUpDown numericUpDownWindowTop;
        private System.Windows.Forms.CheckBox checkBoxUseMouse;
        private System.Windows.Forms.Label labelFont;
        private System.Windows.Forms.Label labelFontName;
        private System.Windows.Forms.Button buttonFont;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The chosen font object itself, not a copy; change it only through SetFont so
        /// labelFontName stays in step.
        /// </summary>
        private Font fontGlobal;

        public Unit UnitXY
        {
            // A new Unit built from the combo text on every read.
            get { return GetUnit(comboBoxUnitXY); }
        }

        public Unit UnitZ
        {
            get { return GetUnit(comboBoxUnitZ); }
        }

        public string GnuplotProgramDir
        {
            get { return textBoxProgramDir.Text; }
        }

        public Size GnuplotPlotWindowSize
        {
            // The boxes allow 1 to 10000 with no decimals, so the casts to int keep the value.
            get { return new Size((int)numericUpDownWindowWidth.Value, (int)numericUpDownWindowHeight.Value); }
        }

        public Point GnuplotPlotWindowPosition
        {
            // The designer's decimal arrays with the sign bit set make the minimum -10000, so
            // positions range from -10000 to 10000.
            get { return new Point((int)numericUpDownWindowLeft.Value, (int)numericUpDownWindowTop.Value); }
        }

        public bool GnuplotUseMouse
        {
            get { return checkBoxUseMouse.Checked; }
        }

        public Font GnuplotFontGlobal
        {
            get { return fontGlobal; }
        }

        public OptionForm(GnuplotLinker gpl, Unit unitXY, Unit unitZ)
        {
            InitializeComponent();

            SetUnit(comboBoxUnitXY, unitXY);
            SetUnit(comboBoxUnitZ, unitZ);

            // Copied as typed, with no check that the folder exists.
            textBoxProgramDir.Text = gpl.ProgramDir;
            // Values outside the boxes' ranges (e.g. from a damaged registry entry) are clipped to
            // the range.
            numericUpDownWindowWidth.Value = Clip(numericUpDownWindowWidth, gpl.PlotWindowSize.Width);
            numericUpDownWindowHeight.Value = Clip(numericUpDownWindowHeight, gpl.PlotWindowSize.Height);
            numericUpDownWindowLeft.Value = Clip(numericUpDownWindowLeft, gpl.PlotWindowPosition.X);
            numericUpDownWindowTop.Value = Clip(numericUpDownWindowTop, gpl.PlotWindowPosition.Y);
            checkBoxUseMouse.Checked = gpl.UseMouse;
            // Sets both the font field and the label showing its name and size.
            SetFont(gpl.FontGlobal);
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
            this.groupBoxUnit = new System.Windows.Forms.GroupBox();
            this.labelUnitXY = new System.Windows.Forms.Label();
            this.comboBoxUnitXY = new System.Windows.Forms.ComboBox();
            this.labelUnitZ = new System.Windows.Forms.Label();
            this.comboBoxUnitZ = new System.Windows.Forms.ComboBox();
            this.groupBoxGnuplot = new System.Windows.Forms.GroupBox();
            this.labelProgramDir = new System.Windows.Forms.Label();
            this.textBoxProgramDir = new System.Windows.Forms.TextBox();
            this.labelWindowSize = new System.Windows.Forms.Label();
            this.numericUpDownWindowWidth = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownWindowHeight = new System.Windows.Forms.NumericUpDown();
            this.labelWindowPosition = new System.Windows.Forms.Label();
            this.numericUpDownWindowLeft = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownWindowTop = new System.Windows.Forms.NumericUpDown();
            this.checkBoxUseMouse = new System.Windows.Forms.CheckBox();
            this.labelFont = new System.Windows.Forms.Label();
            this.labelFontName = new System.Windows.Forms.Label();
            this.buttonFont = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxUnit.SuspendLayout();
            this.groupBoxGnuplot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowTop)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxUnit
            // 
            this.groupBoxUnit.Controls.Add(this.labelUnitXY);
            this.groupBoxUnit.Controls.Add(this.comboBoxUnitXY);
            this.groupBoxUnit.Controls.Add(this.labelUnitZ);
            this.groupBoxUnit.Controls.Add(this.comboBoxUnitZ);
            this.groupBoxUnit.Location = new System.Drawing.Point(16, 8);
            this.groupBoxUnit.Name = "groupBoxUnit";
            this.groupBoxUnit.Size = new System.Drawing.Size(336, 48);
            this.groupBoxUnit.TabIndex = 0;
            this.groupBoxUnit.TabStop = false;
            this.groupBoxUnit.Text = "Unit";
            // 
            // labelUnitXY
            // 
            this.labelUnitXY.AutoSize = true;
            this.labelUnitXY.Location = new System.Drawing.Point(16, 20);
            this.labelUnitXY.Name = "labelUnitXY";
            this.labelUnitXY.Size = new System.Drawing.Size(23, 12);
            this.labelUnitXY.TabIndex = 0;
            this.labelUnitXY.Text = "&XY";
            // 
            // comboBoxUnitXY
            // 
            this.comboBoxUnitXY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitXY.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm"});
            this.comboBoxUnitXY.Location = new System.Drawing.Point(48, 16);
            this.comboBoxUnitXY.Name = "comboBoxUnitXY";
            this.comboBoxUnitXY.Size = new System.Drawing.Size(56, 20);
            this.comboBoxUnitXY.TabIndex = 1;
            // 
            // labelUnitZ
            // 
            this.labelUnitZ.AutoSize = true;
            this.labelUnitZ.Location = new System.Drawing.Point(136, 20);
            this.labelUnitZ.Name = "labelUnitZ";
            this.labelUnitZ.Size = new System.Drawing.Size(13, 12);
            this.labelUnitZ.TabIndex = 2;
            this.labelUnitZ.Text = "&Z";
            // 
            // comboBoxUnitZ
            // 
            this.comboBoxUnitZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnitZ.Items.AddRange(new object[] {
            "m",
            "mm",
            "um",
            "nm"});
            this.comboBoxUnitZ.Location = new System.Drawing.Point(160, 16);
            this.comboBoxUnitZ.Name = "comboBoxUnitZ";
            this.comboBoxUnitZ.Size = new System.Drawing.Size(56, 20);
            this.comboBoxUnitZ.TabIndex = 3;
            // 
            // groupBoxGnuplot
            // 
            this.groupBoxGnuplot.Controls.Add(this.labelProgramDir);
            this.groupBoxGnuplot.Controls.Add(this.textBoxProgramDir);
            this.groupBoxGnuplot.Controls.Add(this.labelWindowSize);
            this.groupBoxGnuplot.Controls.Add(this.numericUpDownWindowWidth);
            this.groupBoxGnuplot.Controls.Add(this.numericUpDownWindowHeight);
            this.groupBoxGnuplot.Controls.Add(this.labelWindowPosition);
            this.groupBoxGnuplot.Controls.Add(this.numericUpDownWindowLeft);
            this.groupBoxGnuplot.Controls.Add(this.numericUpDownWindowTop);
            this.groupBoxGnuplot.Controls.Add(this.checkBoxUseMouse);
            this.groupBoxGnuplot.Controls.Add(this.labelFont);
            this.groupBoxGnuplot.Controls.Add(this.labelFontName);
            this.groupBoxGnuplot.Controls.Add(this.buttonFont);
            this.groupBoxGnuplot.Location = new System.Drawing.Point(16, 64);
            this.groupBoxGnuplot.Name = "groupBoxGnuplot";
            this.groupBoxGnuplot.Size = new System.Drawing.Size(336, 168);
            this.groupBoxGnuplot.TabIndex = 1;
            this.groupBoxGnuplot.TabStop = false;
            this.groupBoxGnuplot.Text = "Gnuplot";
            // 
            // labelProgramDir
            // 
            this.labelProgramDir.AutoSize = true;
            this.labelProgramDir.Location = new System.Drawing.Point(16, 24);
            this.labelProgramDir.Name = "labelProgramDir";
            this.labelProgramDir.Size = new System.Drawing.Size(86, 12);
            this.labelProgramDir.TabIndex = 0;
            this.labelProgramDir.Text = "&Program Folder";
            // 
            // textBoxProgramDir
            // 
            this.textBoxProgramDir.Location = new System.Drawing.Point(120, 20);
            this.textBoxProgramDir.Name = "textBoxProgramDir";
            this.textBoxProgramDir.Size = new System.Drawing.Size(200, 19);
            this.textBoxProgramDir.TabIndex = 1;
            // 
            // labelWindowSize
            // 
            this.labelWindowSize.AutoSize = true;
            this.labelWindowSize.Location = new System.Drawing.Point(16, 56);
            this.labelWindowSize.Name = "labelWindowSize";
            this.labelWindowSize.Size = new System.Drawing.Size(98, 12);
            this.labelWindowSize.TabIndex = 2;
            this.labelWindowSize.Text = "Window &Size (W, H)";
            // 
            // numericUpDownWindowWidth
            // 
            this.numericUpDownWindowWidth.Location = new System.Drawing.Point(160, 52);
            this.numericUpDownWindowWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownWindowWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownWindowWidth.Name = "numericUpDownWindowWidth";
            this.numericUpDownWindowWidth.Size = new System.Drawing.Size(72, 19);
            this.numericUpDownWindowWidth.TabIndex = 3;
            this.numericUpDownWindowWidth.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            // 
            // numericUpDownWindowHeight
            // 
            this.numericUpDownWindowHeight.Location = new System.Drawing.Point(248, 52);
            this.numericUpDownWindowHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownWindowHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownWindowHeight.Name = "numericUpDownWindowHeight";
            this.numericUpDownWindowHeight.Size = new System.Drawing.Size(72, 19);
            this.numericUpDownWindowHeight.TabIndex = 4;
            this.numericUpDownWindowHeight.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // labelWindowPosition
            // 
            this.labelWindowPosition.AutoSize = true;
            this.labelWindowPosition.Location = new System.Drawing.Point(16, 84);
            this.labelWindowPosition.Name = "labelWindowPosition";
            this.labelWindowPosition.Size = new System.Drawing.Size(130, 12);
            this.labelWindowPosition.TabIndex = 5;
            this.labelWindowPosition.Text = "Window P&osition (X, Y)";
            // 
            // numericUpDownWindowLeft
            // 
            this.numericUpDownWindowLeft.Location = new System.Drawing.Point(160, 80);
            this.numericUpDownWindowLeft.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownWindowLeft.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.numericUpDownWindowLeft.Name = "numericUpDownWindowLeft";
            this.numericUpDownWindowLeft.Size = new System.Drawing.Size(72, 19);
            this.numericUpDownWindowLeft.TabIndex = 6;
            // 
            // numericUpDownWindowTop
            // 
            this.numericUpDownWindowTop.Location = new System.Drawing.Point(248, 80);
            this.numericUpDownWindowTop.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownWindowTop.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.numericUpDownWindowTop.Name = "numericUpDownWindowTop";
            this.numericUpDownWindowTop.Size = new System.Drawing.Size(72, 19);
            this.numericUpDownWindowTop.TabIndex = 7;
            // 
            // checkBoxUseMouse
            // 
            this.checkBoxUseMouse.Location = new System.Drawing.Point(16, 104);
            this.checkBoxUseMouse.Name = "checkBoxUseMouse";
            this.checkBoxUseMouse.Size = new System.Drawing.Size(200, 24);
            this.checkBoxUseMouse.TabIndex = 8;
            this.checkBoxUseMouse.Text = "Use &Mouse";
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.Location = new System.Drawing.Point(16, 140);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(28, 12);
            this.labelFont.TabIndex = 9;
            this.labelFont.Text = "Font";
            // 
            // labelFontName
            // 
            this.labelFontName.Location = new System.Drawing.Point(64, 140);
            this.labelFontName.Name = "labelFontName";
            this.labelFontName.Size = new System.Drawing.Size(168, 12);
            this.labelFontName.TabIndex = 10;
            // 
            // buttonFont
            // 
            this.buttonFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonFont.Location = new System.Drawing.Point(248, 135);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(72, 23);
            this.buttonFont.TabIndex = 11;
            this.buttonFont.Text = "&Font ...";
            this.buttonFont.Click += new System.EventHandler(this.ButtonFontOnClick);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(160, 248);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(262, 248);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // OptionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(368, 288);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxGnuplot);
            this.Controls.Add(this.groupBoxUnit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Option";
            this.groupBoxUnit.ResumeLayout(false);
            this.groupBoxUnit.PerformLayout();
            this.groupBoxGnuplot.ResumeLayout(false);
            this.groupBoxGnuplot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowTop)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void ButtonFontOnClick(object sender, System.EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            // The dialog opens on the current font, so pressing OK without changes keeps it.
            dialog.Font = this.fontGlobal;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Only OK replaces the font; Cancel leaves the field and label unchanged.
                SetFont(dialog.Font);
            }
        }

        private void SetFont(Font font)
        {
            this.fontGlobal = font;
            // gnuplot gets the size in points, so the size is shown in points.
            this.labelFontName.Text = string.Format("{0}, {1} pt", font.Name, font.SizeInPoints);
        }

        /// <summary>
        /// Selects the item written like the unit ("m", "mm", "um", "nm"); a unit with another
        /// prefix selects "um", the program's default.
        /// </summary>
        private static void SetUnit(ComboBox comboBox, Unit unit)
        {
            // Rebuilding the unit with the symbol "m" makes only the prefix decide which item
            // matches, whatever the given unit's symbol.
            Unit unitMeter = new Unit(unit.Prefix, "m", 1);
            int index = comboBox.Items.IndexOf(unitMeter.FullUnitString);
            // IndexOf gives -1 when no item matches, and the fallback "um" is always in the list,
            // so an item is always selected.
            comboBox.SelectedIndex = (index >= 0) ? index : comboBox.Items.IndexOf("um");
        }

        private static Unit GetUnit(ComboBox comboBox)
        {
            Unit unit = new Unit(UnitPrefix.none, "m", 1);
            // "m" has no prefix. For the other items the first character is the prefix, e.g. "nm"
            // passes "n". SetUnit always selects an item, so Text is never empty here.
            if (comboBox.Text != "m")
            {
                unit.SetPrefixByString(comboBox.Text[0].ToString());
            }
            return unit;
        }

        private static decimal Clip(NumericUpDown box, int value)
        {
            // Width 20000 becomes 10000, width 0 becomes 1, and position -20000 becomes -10000.
            return Math.Min(box.Maximum, Math.Max(box.Minimum, value));
        }
    }
}

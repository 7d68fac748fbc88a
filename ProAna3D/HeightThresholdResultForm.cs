/*
 * A WinForms dialog that shows the results held by an AsperityPitEvaluatorEx, with lengths,
 * heights, areas, densities and volumes given in units built from the XY and Z units passed in.
 * The constructor only lays out the controls and stores the evaluator and units. The Load handler
 * then adds the columns and fills two read-only grids: one with the overall results and one with a
 * row per statistic kind. Values are read from the evaluator when the form loads, so it must
 * already hold its results. GetValueString formats every non-count value the same way.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Result form for Height Threshold
    /// </summary>
    public class HeightThresholdResultForm : Form
    {
        /// <summary>
        /// These three fields are read only by OnLoad and are never reassigned after the
        /// constructor.
        /// </summary>
        private AsperityPitEvaluatorEx ape;
        private Unit unitXY;
        private Unit unitZ;
        private IContainer components = null;
        private DataGridView dgv1;
        private Button buttonClose;
        private DataGridView dgvBasicStatistics;
        private Label label1;
        private Label label2;
        private Label label3;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HeightThresholdResultForm(AsperityPitEvaluatorEx _ape, Unit _unitXY, Unit _unitZ)
        {
            // The Load event that fills the grids fires only when the form is shown, so it sees
            // the fields below even though they are set after the controls are built.
            this.InitializeComponent();
            this.ape = _ape;
            this.unitXY = _unitXY;
            this.unitZ = _unitZ;

        }

        private void OnLoad(object sender, EventArgs e)
        {

            // 単位の準備
            // Prepare unit
            Unit area_unit = new Unit(this.unitXY.Prefix, this.unitXY.UnitString, 2);
            // Area and density come from the XY unit, with 2 and -2 as the third argument, while
            // volume comes from the Z unit with 3.
            Unit density_unit = new Unit(this.unitXY.Prefix, this.unitXY.UnitString, -2);
            Unit volume_unit = new Unit(this.unitZ.Prefix, this.unitZ.UnitString, 3);


            // 1つ目のdgvの列を2つ追加
            // Add two columns to the first dgv
            var c1 = new DataGridViewTextBoxColumn();
            var c2 = new DataGridViewTextBoxColumn();
            this.dgv1.Columns.Add(c1);
            this.dgv1.Columns.Add(c2);

            // Integer division keeps both columns inside the grid: a width of 365 gives 365/2 - 1
            // = 181 per column, or 362 in total.
            this.dgv1.Columns[0].Width = this.dgv1.Columns[1].Width = this.dgv1.Width / 2 - 1;

            // 1つ目のdgvに結果を追加
            // Add result to the first dgv
            this.dgv1.Rows.Add("Threshold Height [" + this.unitZ.FullUnitString + "]", this.GetValueString(this.unitZ, this.ape.ThresholdHeight));
            // The ratio is scaled by 100 to show a percentage, and null skips unit conversion.
            this.dgv1.Rows.Add("Bearing Area Ratio [%]", this.GetValueString(null, this.ape.BearingAreaRatio * 100));
            // Any condition other than ThresholdHigher is labelled "Pit".
            string s = ape.BinarizationCondition == AsperityPitEvaluatorExBinarizationCondition.ThresholdHigher
                ? "Asperity"
                : "Pit";
            // The count is written with plain ToString rather than GetValueString, so it is not
            // shown in scientific notation.
            this.dgv1.Rows.Add(s + " Count", this.ape.Count.ToString());
            this.dgv1.Rows.Add(s + " Density [" + density_unit.FullUnitString + "]", this.GetValueString(density_unit, this.ape.Density));


            // 2つ目のdgvの設定
            // Set the second dgv
            this.dgvBasicStatistics.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            var d1 = new DataGridViewTextBoxColumn();
            var d2 = new DataGridViewTextBoxColumn();
            var d3 = new DataGridViewTextBoxColumn();
            var d4 = new DataGridViewTextBoxColumn();
            var d5 = new DataGridViewTextBoxColumn();
            var d6 = new DataGridViewTextBoxColumn();
            var d7 = new DataGridViewTextBoxColumn();
            d1.HeaderText = "";
            d2.HeaderText = "R1 [" + this.unitXY.FullUnitString + "]";
            d3.HeaderText = "R2 [" + this.unitXY.FullUnitString + "]";
            d4.HeaderText = "R [" + this.unitXY.FullUnitString + "]";
            d5.HeaderText = "Z0 [" + this.unitZ.FullUnitString + "]";
            d6.HeaderText = "Area [" + area_unit.FullUnitString + "]";
            d7.HeaderText = "Volume [" + volume_unit.FullUnitString + "]";
            // Sorting is turned off so the rows stay in the order of the statistic kinds.
            d1.SortMode = d2.SortMode = d3.SortMode = d4.SortMode = d5.SortMode = d6.SortMode = d7.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dgvBasicStatistics.Columns.Add(d1);
            this.dgvBasicStatistics.Columns.Add(d2);
            this.dgvBasicStatistics.Columns.Add(d3);
            this.dgvBasicStatistics.Columns.Add(d4);
            this.dgvBasicStatistics.Columns.Add(d5);
            this.dgvBasicStatistics.Columns.Add(d6);
            this.dgvBasicStatistics.Columns.Add(d7);

            // 2つ目のdgvに結果を追加
            // Add result to the second dgv
            for (int i = 0; i < 5; i++)
            {
                // The integers 0 to 4 are cast to statistic kinds, and every column in these rows
                // is converted to its own unit.
                s = ((AsperityPitEvaluatorExBasicStatisticsKinds)i).ToString();
                this.dgvBasicStatistics.Rows.Add(s,
                    this.GetValueString(this.unitXY, this.ape.BasicStatistics.R1.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(this.unitXY, this.ape.BasicStatistics.R2.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(this.unitXY, this.ape.BasicStatistics.R.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(this.unitZ, this.ape.BasicStatistics.Z0.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(area_unit, this.ape.BasicStatistics.Area.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(volume_unit, this.ape.BasicStatistics.Volume.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i)))
                    );

            }
            // For kinds 5 and 6, null skips unit conversion, which matches label3's note that
            // skewness and kurtosis have no unit.
            for (int i = 5; i < 7; i++)
            {
                s = ((AsperityPitEvaluatorExBasicStatisticsKinds)i).ToString();
                this.dgvBasicStatistics.Rows.Add(s,
                    this.GetValueString(null, this.ape.BasicStatistics.R1.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(null, this.ape.BasicStatistics.R2.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(null, this.ape.BasicStatistics.R.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(null, this.ape.BasicStatistics.Z0.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(null, this.ape.BasicStatistics.Area.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i))),
                    this.GetValueString(null, this.ape.BasicStatistics.Volume.GetValue(((AsperityPitEvaluatorExBasicStatisticsKinds)i)))
                    );

            }

        }

        private string GetValueString(Unit u, double val)
        {
            // The value is converted from the base unit when a unit is given, then shown with
            // three significant figures, so 12345.678 becomes "1.23E4" and 0.000456 becomes
            // "4.56E-4".
            return u == null ? string.Format("{0:0.00E0}", val) : string.Format("{0:0.00E0}", u.ConvertFromNone(val));
        }

        private void ButtonCloseOnClick(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, which already closes the form when it is shown
            // modally; Close also handles a modeless display.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose, not during finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both grids are read-only and block adding or deleting rows, and copying to the clipboard
        /// includes the header text. StartPosition is Manual, so the form opens at whatever
        /// Location the caller sets. The Load handler is hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            this.dgv1 = new DataGridView();
            this.buttonClose = new Button();
            this.dgvBasicStatistics = new DataGridView();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            ((ISupportInitialize)(this.dgv1)).BeginInit();
            ((ISupportInitialize)(this.dgvBasicStatistics)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.ColumnHeadersVisible = false;
            this.dgv1.ImeMode = ImeMode.Disable;
            this.dgv1.Location = new Point(12, 27);
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.RowHeadersVisible = false;
            this.dgv1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv1.RowTemplate.Height = 21;
            this.dgv1.Size = new Size(365, 95);
            this.dgv1.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(267, 405);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(99, 22);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.ButtonCloseOnClick);
            // 
            // dgvBasicStatistics
            // 
            this.dgvBasicStatistics.AllowUserToAddRows = false;
            this.dgvBasicStatistics.AllowUserToDeleteRows = false;
            alternatingStyle.BackColor = Color.Pink;
            this.dgvBasicStatistics.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dgvBasicStatistics.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvBasicStatistics.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBasicStatistics.Location = new Point(12, 158);
            this.dgvBasicStatistics.Name = "dgvBasicStatistics";
            this.dgvBasicStatistics.ReadOnly = true;
            this.dgvBasicStatistics.RowHeadersVisible = false;
            this.dgvBasicStatistics.RowTemplate.Height = 21;
            this.dgvBasicStatistics.Size = new Size(365, 207);
            this.dgvBasicStatistics.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(16, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(66, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Overall Info.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(16, 140);
            this.label2.Name = "label2";
            this.label2.Size = new Size(87, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Basic Statistics";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(197, 377);
            this.label3.Name = "label3";
            this.label3.Size = new Size(185, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "No Unit for Skewness and Kurtosis";
            // 
            // HeightThresholdResultForm
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 436);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvBasicStatistics);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dgv1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HeightThresholdResultForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Result - Height Threshold";
            this.Load += new EventHandler(this.OnLoad);
            ((ISupportInitialize)(this.dgv1)).EndInit();
            ((ISupportInitialize)(this.dgvBasicStatistics)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

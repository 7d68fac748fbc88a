using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace ProAna3D
{
    ///<summary>
    ///ResultTableForm with a table of nRow x nColumn text cells instead of the rows of
    ///"Param, Value, Unit". The first row and the first column hold the legends (e.g. the ROI
    ///names and the parameter names). The window, its Output options and its events are those of
    ///ResultTableForm.
    ///</summary>
    public class ResultTableForm2 : ResultTableForm
    {
        /// <summary>
        /// Number of rows and columns of the table, legends included; set by the derived form
        /// before the form loads.
        /// </summary>
        protected int nRow;
        protected int nColumn;

        /// <summary>
        /// Subclasses override this to add the rows through SetDataOneLine; maxColumnWidth holds
        /// one width per column.
        /// </summary>
        protected virtual void SetData(DataTable dt, int[] maxColumnWidth)
        {
        }

        protected void SetDataOneLine(string[] sl, DataTable dt, int[] maxColumnWidth, Graphics grfx)
        {
            // Two extra characters are measured so that each column is a little wider than its
            // longest text, as in ResultTableForm.
            const string maxStrig = "aa";

            for (int i = 0; i < sl.Length; i++)
            {
                maxColumnWidth[i] = (int)Math.Max(maxColumnWidth[i], grfx.MeasureString(sl[i] + maxStrig, this.dataGrid1.Font).Width);
            }
            dt.Rows.Add(sl);
        }

        protected virtual void SetStyle(string tableName, int[] maxColumnWidth)
        {
            DataGridTableStyle ts1 = new DataGridTableStyle();
            ts1.MappingName = tableName;
            this.dataGrid1.TableStyles.Add(ts1);

            // The legend column is left-aligned, the value columns centred.
            for (int i = 0; i < maxColumnWidth.Length; i++)
            {
                DataGridColumnStyle col = new DataGridTextBoxColumn();
                col.MappingName = ColumnName(i);
                col.Width = maxColumnWidth[i];
                if (i > 0)
                {
                    col.Alignment = HorizontalAlignment.Center;
                }
                ts1.GridColumnStyles.Add(col);
            }
        }

        protected override void ShowDataGrid()
        {
            // ResultTableForm's Load handler calls this, and so may the derived form's own; the
            // table is built once.
            if (this.ds.Tables.Contains(this.tableName))
            {
                return;
            }
            DataTable dt = this.ds.Tables.Add(this.tableName);
            for (int i = 0; i < this.nColumn; i++)
            {
                dt.Columns.Add(ColumnName(i), typeof(string));
            }

            int[] maxColumnWidth = new int[this.nColumn];
            SetData(dt, maxColumnWidth);

            this.SetStyle(this.tableName, maxColumnWidth);
            this.dataGrid1.SetDataBinding(this.ds, this.tableName);
        }

        /// <summary>
        /// Cells are separated by tabs and lines by CRLF, with no line break at the end. Without
        /// legends the first row and column are left out; Switch Row - Column writes the table
        /// transposed.
        /// </summary>
        protected override string MakeOutputString()
        {
            DataTable dt = this.ds.Tables[this.tableName];
            string s = "";

            if (this.checkBoxOutputFilename.Checked)
            {
                s = s + this.Text + "\r\n";
            }

            int first = this.chkBoxCopyLegend.Checked ? 0 : 1;
            bool switched = this.checkBoxOutputSwitchRowAndColumn.Checked;
            int nLine = switched ? dt.Columns.Count : dt.Rows.Count;
            int nCell = switched ? dt.Rows.Count : dt.Columns.Count;
            for (int line = first; line < nLine; line++)
            {
                for (int cell = first; cell < nCell; cell++)
                {
                    s = s + (switched ? dt.Rows[cell][line] : dt.Rows[line][cell]).ToString();
                    if (cell != nCell - 1)
                    {
                        s = s + "\t";
                    }
                }
                if (line != nLine - 1)
                {
                    s = s + "\r\n";
                }
            }
            return s;
        }

        private static string ColumnName(int i)
        {
            return "Column" + i.ToString();
        }
    }
}

/*
 * Shows a three-column table of parameter name, formatted value and unit, and exports it as
 * tab-separated text to the clipboard or to a UTF-16 text file. On Load, ShowDataGrid builds one
 * DataTable in the form's DataSet and lets a subclass fill it through SetData and SetDataOneLine,
 * which also widen the column widths. It then maps a table style with those widths and binds the
 * grid. MakeOutputString reads the rows back from the grid and lays them out according to the
 * three output check boxes, and both Save and Copy write that same text. The Close button and the
 * copy path raise ButtonCloseClick and CopyToClipboardClick for any subscriber.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using QuariVex.MyMath;

namespace ProAna3D
{
	///<summary>
	///Summary description for ResultTableForm.
	///</summary>
	public class ResultTableForm : System.Windows.Forms.Form, IProAna3DForms
    {
        /// <summary>
        /// MakeOutputString reads cells back from this grid by row and column index, so what the
        /// grid displays is what gets exported.
        /// </summary>
        protected System.Windows.Forms.DataGrid	dataGrid1;
        private System.Windows.Forms.Button		buttonClose;
        private System.Windows.Forms.GroupBox	groupBox1;
        /// <summary>
        /// InitializeComponent sets all three output check boxes to checked, and MakeOutputString
        /// reads their current state at each export.
        /// </summary>
        protected System.Windows.Forms.CheckBox	checkBoxOutputFilename;
		protected System.Windows.Forms.CheckBox checkBoxOutputSwitchRowAndColumn;
		protected System.Windows.Forms.CheckBox chkBoxCopyLegend;
        protected System.Windows.Forms.Button	buttonCopyToClipboard;
        private System.Windows.Forms.MainMenu	mainMenu1;
        private System.Windows.Forms.MenuItem	menuItemFile;
        protected System.Windows.Forms.MenuItem	menuItemSave;
        private System.Windows.Forms.MenuItem	menuItemView;
        protected System.Windows.Forms.MenuItem	menuItemViewCopyToClipboard;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised by the Close button with this form as sender. It stays null when nothing
        /// subscribes.
        /// </summary>
        public System.EventHandler ButtonCloseClick;
        /// <summary>
        /// Raised after every copy, whether it starts from the menu item, the Copy button or the
        /// main form's command.
        /// </summary>
        public System.EventHandler CopyToClipboardClick;

		/// <summary>
		/// Besides the caption, this text becomes the first output line when Filename is checked
		/// and the base of the default save file name.
		/// </summary>
		public string	Title
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

        /// <summary>
        /// The setters change the check boxes directly, so a caller can preset the export layout
        /// before the user copies or saves.
        /// </summary>
        public bool     OutputFilenameChecked{
            get{
                return this.checkBoxOutputFilename.Checked;
            }
            set{
                this.checkBoxOutputFilename.Checked = value;
            }
        }

        public bool     OutputLegendChecked{
            get{
                return this.chkBoxCopyLegend.Checked;
            }
            set{
                this.chkBoxCopyLegend.Checked = value;
            }
        }

        public bool     OutputSwitchRowAndColumn{
            get{
                return this.checkBoxOutputSwitchRowAndColumn.Checked;
            }
            set{
                this.checkBoxOutputSwitchRowAndColumn.Checked = value;
            }
        }

        public string   ProAna3DMainFormInformation{
            get{
                // This form supplies no status text to the main form.
                return "";
            }
        }

		/// <summary>
		/// The row table is added to this DataSet, and the grid is bound to it.
		/// </summary>
		protected DataSet ds = new DataSet();
        /// <summary>
        /// The same string is passed to Tables.Add, to the style's MappingName and to
        /// SetDataBinding. The style applies only when all three match.
        /// </summary>
        protected string tableName="m_Name";

        public ResultTableForm()
		{
			InitializeComponent();
            // The DataSet is replaced so that it carries tableName as its name. The field
            // initializer's instance is discarded.
            this.ds = new DataSet(this.tableName);
        }

		protected override void Dispose(bool disposing)
		{
			// mainMenu1 is created with this container, so disposing the container also disposes
			// the menu.
			if(disposing && (components != null)){
                components.Dispose();
            }
			base.Dispose(disposing);
		}

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultTableForm));
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxOutputFilename = new System.Windows.Forms.CheckBox();
            this.checkBoxOutputSwitchRowAndColumn = new System.Windows.Forms.CheckBox();
            this.buttonCopyToClipboard = new System.Windows.Forms.Button();
            this.chkBoxCopyLegend = new System.Windows.Forms.CheckBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemViewCopyToClipboard = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowSorting = false;
            this.dataGrid1.AlternatingBackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.dataGrid1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGrid1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGrid1.CaptionFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.ColumnHeadersVisible = false;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.FlatMode = true;
            this.dataGrid1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(128)));
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(16, 16);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ReadOnly = true;
            this.dataGrid1.RowHeaderWidth = 0;
            this.dataGrid1.Size = new System.Drawing.Size(256, 176);
            this.dataGrid1.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonClose.Location = new System.Drawing.Point(16, 320);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(248, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseOnClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxOutputFilename);
            this.groupBox1.Controls.Add(this.checkBoxOutputSwitchRowAndColumn);
            this.groupBox1.Controls.Add(this.buttonCopyToClipboard);
            this.groupBox1.Controls.Add(this.chkBoxCopyLegend);
            this.groupBox1.Location = new System.Drawing.Point(16, 200);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 104);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Output";
            // 
            // checkBoxOutputFilename
            // 
            this.checkBoxOutputFilename.Checked = true;
            this.checkBoxOutputFilename.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOutputFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxOutputFilename.Location = new System.Drawing.Point(144, 16);
            this.checkBoxOutputFilename.Name = "checkBoxOutputFilename";
            this.checkBoxOutputFilename.Size = new System.Drawing.Size(72, 24);
            this.checkBoxOutputFilename.TabIndex = 1;
            this.checkBoxOutputFilename.Text = "&Filename";
            // 
            // checkBoxOutputSwitchRowAndColumn
            // 
            this.checkBoxOutputSwitchRowAndColumn.Checked = true;
            this.checkBoxOutputSwitchRowAndColumn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOutputSwitchRowAndColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxOutputSwitchRowAndColumn.Location = new System.Drawing.Point(16, 40);
            this.checkBoxOutputSwitchRowAndColumn.Name = "checkBoxOutputSwitchRowAndColumn";
            this.checkBoxOutputSwitchRowAndColumn.Size = new System.Drawing.Size(144, 24);
            this.checkBoxOutputSwitchRowAndColumn.TabIndex = 2;
            this.checkBoxOutputSwitchRowAndColumn.Text = "&Switch Row - Column";
            // 
            // buttonCopyToClipboard
            // 
            this.buttonCopyToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCopyToClipboard.Location = new System.Drawing.Point(16, 72);
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.Size = new System.Drawing.Size(224, 23);
            this.buttonCopyToClipboard.TabIndex = 3;
            this.buttonCopyToClipboard.Text = "&Copy to Clipboard";
            this.buttonCopyToClipboard.Click += new System.EventHandler(this.ButtonCopyToClipboardOnClick);
            // 
            // chkBoxCopyLegend
            // 
            this.chkBoxCopyLegend.Checked = true;
            this.chkBoxCopyLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxCopyLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkBoxCopyLegend.Location = new System.Drawing.Point(16, 16);
            this.chkBoxCopyLegend.Name = "chkBoxCopyLegend";
            this.chkBoxCopyLegend.Size = new System.Drawing.Size(72, 24);
            this.chkBoxCopyLegend.TabIndex = 0;
            this.chkBoxCopyLegend.Text = "&Legends";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSave});
            this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemFile.Text = "&File";
            // 
            // menuItemSave
            // 
            this.menuItemSave.Index = 0;
            this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuItemSave.Text = "&Save ...";
            this.menuItemSave.Click += new System.EventHandler(this.MenuItemSaveOnClick);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewCopyToClipboard});
            this.menuItemView.Text = "&View";
            // 
            // menuItemViewCopyToClipboard
            // 
            this.menuItemViewCopyToClipboard.Index = 0;
            this.menuItemViewCopyToClipboard.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemViewCopyToClipboard.Text = "&Copy to Clipboard";
            this.menuItemViewCopyToClipboard.Click += new System.EventHandler(this.MenuItemViewCopyToClipboardOnClick);
            // 
            // ResultTableForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(290, 362);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(296, 411);
            this.Name = "ResultTableForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Result Table Form";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The grid is filled here, so any data a subclass's SetData needs must be ready before the
        /// form is first shown.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            this.ShowDataGrid();
        }

        private void ButtonCloseOnClick(object sender, System.EventArgs e)
        {
            // Subscribers are notified before the form closes.
            if (this.ButtonCloseClick != null)
            {
                // The sender is this form, not the button.
                this.ButtonCloseClick(this, new EventArgs());
            }

            this.Close();
        }

        protected virtual void ButtonCopyToClipboardOnClick(object sender, System.EventArgs e)
        {
            // The button goes through the menu item, so an override of the menu handler covers
            // both paths, and CopyToClipboardClick is raised once.
            this.menuItemViewCopyToClipboard.PerformClick();
        }

        /// <summary>
        /// The file gets the same text as the clipboard copy, so the check boxes shape the file
        /// content too.
        /// </summary>
        protected virtual void MenuItemSaveOnClick(object sender, System.EventArgs e)
        {
            SaveFileDialog dialog=new SaveFileDialog();
            dialog.Title = "Save Parameter";
            dialog.Filter = "Text File(*.txt)|*.txt|All Files|*.*";
            // Path.GetFileNameWithoutExtension throws ArgumentException if Title holds characters
            // invalid in a path.
            dialog.FileName = Path.GetFileNameWithoutExtension(this.Text) + "-Param";
			
            // On Cancel, nothing is written.
            if(dialog.ShowDialog()== DialogResult.OK){
                // Encoding.Unicode writes UTF-16 little-endian with a byte order mark. Passing
                // false overwrites any existing file.
                StreamWriter sw = new StreamWriter(dialog.FileName, false, System.Text.Encoding.Unicode);
                sw.Write(this.MakeOutputString());
                sw.Close();
            }
        }

        protected virtual void MenuItemViewCopyToClipboardOnClick(object sender, System.EventArgs e)
        {
            // Passing true keeps the text on the clipboard after the application exits.
            // Subscribers are notified only after the copy.
            Clipboard.SetDataObject(this.MakeOutputString(), true);
            if (this.CopyToClipboardClick != null)
            {
                this.CopyToClipboardClick(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// Subclasses override this to add rows through SetDataOneLine and to widen the three width
        /// maxima. The base adds nothing, so the grid stays empty.
        /// </summary>
        protected virtual void SetData(DataTable dt, ref int maxWidthParam, ref int maxWidthValue, ref int maxWidthUnit)
        {
        }

        /// <summary>
        /// Every width is measured in the grid's font on the caller's Graphics and only grows. For
        /// example, if maxWidthParam is 80 and the measured text is 95.7 wide, it becomes 95
        /// because the cast truncates. If the text is 52.3 wide, it stays 80.
        /// </summary>
        protected void SetDataOneLine(string paramString, double paramValue, Unit unit, DataTable dt, ref int maxWidthParam, ref int maxWidthValue, ref int maxWidthUnit, Graphics grfx)
        {
            // Two extra characters are measured so that each column is a little wider than its
            // longest text and the text is not clipped.
            const string maxStrig = "aa";

            maxWidthParam = (int)Math.Max(maxWidthParam, grfx.MeasureString(paramString + maxStrig, this.dataGrid1.Font).Width);
            // The value is converted through unit before formatting. E2 gives text such as
            // 0.012345 -> "1.23E-002".
            string s = String.Format("{0:E2}", unit.ConvertFromNone(paramValue));
            maxWidthValue = (int)Math.Max(maxWidthValue, grfx.MeasureString(s + maxStrig, this.dataGrid1.Font).Width);
            maxWidthUnit  = (int)Math.Max(maxWidthUnit,  grfx.MeasureString(unit.FullUnitString + maxStrig, this.dataGrid1.Font).Width);
            // The value is stored as its formatted string, so the grid and the export show the
            // same text. The cell order matches the Param, Value, Unit columns built in
            // ShowDataGrid.
            dt.Rows.Add(new object[]{paramString, s, unit.FullUnitString});
        }

        /// <summary>
        /// An empty unitString is allowed. MakeOutputString then writes no brackets in swapped
        /// output and no unit tab in unswapped output.
        /// </summary>
        protected void SetDataOneLine(string paramString, double paramValue, string unitString, DataTable dt, ref int maxWidthParam, ref int maxWidthValue, ref int maxWidthUnit, Graphics grfx)
        {
            // This is the same two-character margin as in the Unit overload.
            const string maxStrig = "aa";

            maxWidthParam = (int)Math.Max(maxWidthParam, grfx.MeasureString(paramString + maxStrig, this.dataGrid1.Font).Width);
            // Unlike the Unit overload, the value is formatted as given, with no conversion.
            string s = String.Format("{0:E2}", paramValue);
            maxWidthValue = (int)Math.Max(maxWidthValue, grfx.MeasureString(s + maxStrig, this.dataGrid1.Font).Width);
            maxWidthUnit  = (int)Math.Max(maxWidthUnit,  grfx.MeasureString(unitString + maxStrig, this.dataGrid1.Font).Width);
            dt.Rows.Add(new object[]{paramString, s, unitString});
        }

        protected virtual void SetStyle(string tableName, int maxWidthParam, int maxWidthValue, int maxWidthUnit)
        {
            // dataGridにテーブルスタイルを追加する
            DataGridTableStyle ts1 = new DataGridTableStyle();
            // The grid uses this style only for the table whose name matches this mapping.
            ts1.MappingName = tableName;
            this.dataGrid1.TableStyles.Add(ts1);

            // 列スタイルを作成する
            DataGridColumnStyle paramColumn = new DataGridTextBoxColumn();
            DataGridColumnStyle valueColumn = new DataGridTextBoxColumn();
            DataGridColumnStyle unitColumn = new DataGridTextBoxColumn();

            // 列スタイルをセットする
            paramColumn.MappingName = "Param";
            // Each column's MappingName must equal a column name created in ShowDataGrid. The
            // width is the maximum measured by SetDataOneLine.
            paramColumn.Width = maxWidthParam;
            ts1.GridColumnStyles.Add(paramColumn);

            valueColumn.MappingName = "Value";
            valueColumn.Width = maxWidthValue;
            // Only the value column is centred. Param and Unit keep the default alignment.
            valueColumn.Alignment = HorizontalAlignment.Center;
            ts1.GridColumnStyles.Add(valueColumn);

            unitColumn.MappingName="Unit";
            unitColumn.Width = maxWidthUnit;
            ts1.GridColumnStyles.Add(unitColumn);
        }

        /// <summary>
        /// Builds the table, asks SetData for its rows and widths, then styles and binds the grid,
        /// in that order.
        /// </summary>
        protected virtual void ShowDataGrid()
        {
            DataTable dt;
            var key = new DataColumn[1];
            // This can run only once per form. A second call would add a table with the same name
            // to the same DataSet, which throws.
            dt = this.ds.Tables.Add(this.tableName);

            // Type.GetType("System.String") yields the string type, so all three columns hold
            // text.
            key[0] = dt.Columns.Add("Param", Type.GetType("System.String"));
            // Param is the primary key, so two rows with the same parameter name make
            // DataRowCollection.Add throw ConstraintException.
            dt.PrimaryKey = key;

            dt.Columns.Add("Value", Type.GetType("System.String"));
            dt.Columns.Add("Unit", Type.GetType("System.String"));

            // If SetData adds no row, these stay 0 and every column is given width 0.
            int maxWidthParam = 0;
            int maxWidthValue = 0;
            int maxWidthUnit = 0;

            // SetData receives no Graphics, so a subclass must get its own to pass to
            // SetDataOneLine.
            SetData(dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit);

            // The style has to be mapped to tableName before binding so the grid uses the measured
            // widths. Without it, the grid falls back to default column widths.
            this.SetStyle(this.tableName, maxWidthParam, maxWidthValue, maxWidthUnit);
            this.dataGrid1.SetDataBinding(this.ds, this.tableName);
        }

        /// <summary>
        /// Example with Filename, Switch and Legends all checked, title "T", and rows (Area,
        /// 1.23E+002, mm^2) and (Ratio, 5.00E-001, empty unit). The output is "T\r\nArea
        /// [mm^2]\tRatio\r\n1.23E+002\t5.00E-001".
        /// </summary>
        protected virtual string MakeOutputString()
        {
            // Column indexes 0, 1 and 2 follow the column style order set in SetStyle: Param,
            // Value, Unit. With no rows, only the title and its separator are returned.
            string s = "";
            BindingManagerBase BMBase;
            // The binding manager for the bound table gives the row count through Count. The loops
            // below use it as their bound.
            BMBase =this.dataGrid1.BindingContext[ds, tableName];

            if(this.checkBoxOutputFilename.Checked){
                s = s + this.Text;
                // With rows and columns swapped, the output is one header line of "Param [Unit]"
                // cells followed by one line of values, all tab-separated. Without legends, a tab
                // rather than a line break follows the title, so the title sits on the same line
                // as the values.
                if(this.checkBoxOutputSwitchRowAndColumn.Checked && !this.chkBoxCopyLegend.Checked){
                    s = s + "\t";
                }else{
                    s = s + "\r\n";
                }
            }

            if(this.checkBoxOutputSwitchRowAndColumn.Checked){
                if(this.chkBoxCopyLegend.Checked){
                    for(int i=0; i<BMBase.Count; i++){
                        // The grid indexer reads the cell at row i and column 0 as it is bound in
                        // the grid.
                        s = s + dataGrid1[i,0].ToString();
                        if(dataGrid1[i,2].ToString().Length>0){
                            s = s + " [" + dataGrid1[i,2].ToString() + "]";
                        }
                        if(i != BMBase.Count-1){
                            s = s + "\t";
                        }
                    }
                    s = s + "\r\n";
                }

                // In swapped mode the value line is always written, whether legends are on or off.
                for(int i=0; i<BMBase.Count; i++){
                    s = s + dataGrid1[i,1].ToString();
                    if(i != BMBase.Count-1){
                        s = s + "\t";
                    }
                }
            }else{
                // Unswapped, each row is written as "Param\tValue\tUnit", or only the value when
                // legends are off. Rows are joined by CRLF with no trailing line break. An empty
                // Unit adds no extra tab.
                for(int i=0; i<BMBase.Count; i++){
                    if(this.chkBoxCopyLegend.Checked){
                        s = s + dataGrid1[i,0].ToString() + "\t";
                    }
                    s = s + dataGrid1[i,1].ToString();
                    if(this.chkBoxCopyLegend.Checked && dataGrid1[i,2].ToString().Length>0){
                        s = s + "\t" + dataGrid1[i,2].ToString();
                    }
                    // With legends on and the same two rows unswapped, the text is
                    // "Area\t1.23E+002\tmm^2\r\nRatio\t5.00E-001".
                    if(i != BMBase.Count-1){
                        s = s + "\r\n";
                    }
                }
            }
            return s;
        }

        ///<summary>
        ///ProAnaMainFormのメニューから実行するメソッド
        ///</summary>
        public void ProAna3DMainFormSaveAsDataFile(object obj, System.EventArgs ea){
            // PerformClick goes through MenuItemSaveOnClick, so any subclass override of the save
            // handler also applies to the main form's command.
            this.menuItemSave.PerformClick();
        }

        /// <summary>
        /// The main form's Save and Copy commands are enabled for this form. Every other command
        /// reports disabled and has an empty handler.
        /// </summary>
        public bool ProAna3DMainFormSaveAsDataFileEnabled{
            get{
                return true;
            }
        }

        public void ProAna3DMainFormViewSetting(object obj, System.EventArgs ea){
        }

        public bool ProAna3DMainFormViewSettingEnabled{
            get{
                return false;
            }
        }

        /// <summary>
        /// This takes the same route as the Copy button, so CopyToClipboardClick is raised once per
        /// command.
        /// </summary>
        public void ProAna3DMainFormCopyToClipboard(object obj, System.EventArgs ea){
            this.menuItemViewCopyToClipboard.PerformClick();
        }

        public bool ProAna3DMainFormCopyToClipboardEnabled{
            get{
                return true;
            }
        }

		public void ProAna3DMainFormDraw3D(object obj, System.EventArgs ea)
		{
		}
        public bool ProAna3DMainFormDraw3DEnabled{
            get{
                return false;
            }
        }

        public void ProAna3DMainFormBasicParameters(object obj, System.EventArgs ea){
        }

        public bool ProAna3DMainFormBasicParametersEnabled{
            get{
                return false;
            }
        }

        public void ProAna3DMainFormEvaluateAreVolume(object obj, System.EventArgs ea){
        }

        public bool ProAna3DMainFormEvaluateAreVolumeEnabled{
            get{
                return false;
            }
        }

		public void ProAna3DMainFormROICreateNewWindow(object obj, System.EventArgs ea)
		{
		}
        public bool ProAna3DMainFormROICreateNewWindowEnabled{
            get{
                return false;
            }
        }

		public void ProAna3DMainFormRegression(object obj, System.EventArgs ea)
		{
		}
        public bool ProAna3DMainFormRegressionEnabled{
            get{
                return false;
            }
        }

		public void ProAna3DMainFormFilter(object obj, System.EventArgs ea)
		{
		}
        public bool ProAna3DMainFormFilterEnabled{
            get{
                return false;
            }
        }
        public void ProAna3DMainFormInvalidDataConnection(object obj, System.EventArgs ea){
        }

		public bool ProAna3DMainFormInvalidDataConnectionEnabled{
			get{
				return false;
			}
		}
	}
}

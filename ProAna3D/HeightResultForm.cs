/*
 * Builds a results table of height statistics, with one column per ROI after a label column. The
 * constructor stores the ROI array, copies the XY and Z units into the form's own Unit objects,
 * and sets the grid size. On Load, ShowDataGrid runs. SetData fills the table one row at a time
 * with SetDataOneLine: first the ROI names, then Z-Max, Z-Min, Z-PV and Z-Ave in the Z unit, then
 * the nominal length or area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// HeightResultForm の概要の説明です。
	/// </summary>
	public class HeightResultForm : ProAna3D.ResultTableForm2
	{
		private System.ComponentModel.IContainer components;

		private ROIAnalInfo[] h;
		private int significantFigure;

		private string[] strColumn1  = {"Z-Max.", "Z-Min.", "Z-PV", "Z-Ave.", "Nom. Length/Area"};
		private string nomLengthString = "Nom. Length";
		private string nomAreaString   = "Nom. Area";

		// X,Y軸の座標値用単位(Extensionなしのこと)
		private Unit unitXY     = new Unit();
		private Unit unitZ      = new Unit();

		public HeightResultForm(
			ROIAnalInfo[] _h,
			Unit		  _unitXY,
			Unit		  _unitZ,
			int           _significantFigure)
		{
			InitializeComponent();

			this.h              = _h;

			_unitXY.CopyTo(this.unitXY);
			_unitZ.CopyTo(this.unitZ);

			this.significantFigure = _significantFigure;

			// The extra column holds the row labels, so three ROIs give four columns.
			this.nColumn = this.h.Length + 1;
			// 1は見出しを表す
			this.nRow    = this.strColumn1.Length + 1;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ生成のコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(270, 184);
			// 
			// checkBoxOutputFilename
			// 
			this.checkBoxOutputFilename.Name = "checkBoxOutputFilename";
			// 
			// checkBoxOutputSwitchRowAndColumn
			// 
			this.checkBoxOutputSwitchRowAndColumn.Name = "checkBoxOutputSwitchRowAndColumn";
			// 
			// buttonCopyToClipboard
			// 
			this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
			// 
			// chkBoxCopyLegend
			// 
			this.chkBoxCopyLegend.Name = "chkBoxCopyLegend";
			// 
			// HeightResultForm3D
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(290, 358);
			this.Name = "HeightResultForm3D";
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void SetData(
			DataTable dt,
			int[]	  maxColumnWidth)
		{
			Graphics g = this.CreateGraphics();

			// One buffer serves every row, and every cell is rewritten before each SetDataOneLine
			// call.
			string[] sl = new string[this.nColumn];
			int i;

			sl[0] = "";
			for (i=0; i<this.h.Length; ++i) {
				sl[i+1] = this.h[i].Name;
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			// Each value is converted from the unitless base with ConvertFromNone, passed through
			// CMyMath.Csfig with significantFigure, and then turned into text.
			sl[0] = this.strColumn1[0] + "[" + this.unitZ.FullUnitString + "]";		// Zの最大値 [mm]
			for (i=0; i<this.h.Length; ++i) {
				double d = CMyMath.Csfig(this.unitZ.ConvertFromNone(this.h[i].ZMax), this.significantFigure);
				sl[i+1] = Convert.ToString(d);
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			sl[0] = this.strColumn1[1] + "[" + this.unitZ.FullUnitString + "]";		// Zの最小値 [mm]
			for (i=0; i<this.h.Length; ++i) {
				double d = CMyMath.Csfig(this.unitZ.ConvertFromNone(this.h[i].ZMin), this.significantFigure);
				sl[i+1] = Convert.ToString(d);
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			sl[0] = this.strColumn1[2] + "[" + this.unitZ.FullUnitString + "]";		// PV [mm]
			for (i=0; i<this.h.Length; ++i) {
				double d = CMyMath.Csfig(this.unitZ.ConvertFromNone(this.h[i].ZPV), this.significantFigure);
				sl[i+1] = Convert.ToString(d);
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			sl[0] = this.strColumn1[3] + "[" + this.unitZ.FullUnitString + "]";		// Ave. [mm]
			for (i=0; i<this.h.Length; ++i) {
				double d = CMyMath.Csfig(this.unitZ.ConvertFromNone(this.h[i].ZAve), this.significantFigure);
				sl[i+1] = Convert.ToString(d);
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			// Working on a copy keeps the PowerIndex change below from altering this.unitXY.
			Unit unit = new Unit();
			string string_NomLengthArea = string.Empty;

			this.unitXY.CopyTo(unit);

			// The dimension comes from the first ROI only, so h must hold at least one entry or
			// this index throws.
			SurfDataDimension dimension = this.h[0].Dimension;

			// For any other dimension the label stays empty and the unit keeps unitXY's
			// PowerIndex.
			switch (dimension) {
				case SurfDataDimension.Line:	// Lineをあつかっているとき
					unit.PowerIndex = (double)2/2;
					string_NomLengthArea = nomLengthString;
					break;
				case SurfDataDimension.Area:		// Areaをあつかっているとき
					// 4/2 gives 2, so the area row uses the XY unit squared, while Line uses power
					// 1.
					unit.PowerIndex = (double)4/2;
					string_NomLengthArea = nomAreaString;
					break;
			}

			sl[0] = string_NomLengthArea + "[" + unit.FullUnitString + "]";
			for (i=0; i<this.h.Length; ++i) {
				double d = CMyMath.Csfig(unit.ConvertFromNone(this.h[i].NomLengthArea), this.significantFigure);
				sl[i+1] = Convert.ToString(d);
			}
			SetDataOneLine(sl, dt, maxColumnWidth, g);

			// The Graphics created at the start is released only here, after the last row is
			// written.
			g.Dispose();
		}

		protected void OnLoad(object sender, System.EventArgs e)
		{
			ShowDataGrid();
		}
	}
}

/*
 * Shows Abbott-Firestone curve parameters as rows of a result table and copies them, with a
 * sampled curve, to the clipboard as tab-separated text. The full constructor copies nine values
 * from the curve object. A value left at double.MaxValue counts as absent, and SetData skips its
 * row. When is3D is set, five of the labels take surface names. The copy handler starts from
 * MakeOutputString, then appends the curve's thresholds and divNum rows of height and
 * equivalent-line height, converted through unitZ and rounded to significantFigure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuariVex.MyMath;
using QuariVex.MyGraphics;


namespace ProAna3D
{
	/// <summary>
	/// AbbotResultForm 的摘要説明。
	/// </summary>
	public class AbbotResultForm : ResultTableForm
	{
		private System.ComponentModel.IContainer components;

		public double Vmp{
			get{ return vmp; }
			set{ vmp = value; }
		}
		public double Vmc{
			get{ return vmc; }
			set{ vmc = value; }
		}
		public double Vvc{
			get{ return vvc; }
			set{ vvc = value; }
		}
		public double Vvv{
			get{ return vvv; }
			set{ vvv = value; }
		}
		/// <summary>
		/// double.MaxValue is the "not set" marker for all nine values. With the string-only
		/// constructor they all keep it, so SetData adds no rows unless the four volume properties
		/// are assigned.
		/// </summary>
		private double vmp    = double.MaxValue;
		private double vmc    = double.MaxValue;
		private double vvc    = double.MaxValue;
		private double vvv    = double.MaxValue;
		private double mr1    = double.MaxValue;
		private double mr2    = double.MaxValue;
		private double rpk    = double.MaxValue;
		private double rk     = double.MaxValue;
		private double rvk    = double.MaxValue;
		private QuariVex.MyMath.AbbotFirestoneCurve afc;
		private int significantFigure;
		private string regKey;
		string strVmp = "Vmp";
		string strVmc = "Vmc";
		string strVvc = "Vvc";
		string strVvv = "Vvv";
		string strMr1 = "Mr1";
		string strMr2 = "Mr2";
		string strRpk = "Rpk";
		string strRk  = "Rk";
		string strRvk = "Rvk";
		private Unit unitZ = new Unit();
		/// <summary>
		/// This is the number of sample rows in the clipboard table, with ratios spread evenly from
		/// 0 to 1. With the default 21 the step is 0.05, giving 0, 0.05, …, 1.
		/// </summary>
		private int divNum = 21;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="_regKey">ローカルレジストリと保存時 or 読み込み時に合わせることで、ローカルレジストリ内に自動的に書き込む項目を見つけやすくしていた。</param>
		public AbbotResultForm(string _regKey)
		{
			//
			// Windows フォーム デザイナ サポートに必要なメソッドです。
			//
			InitializeComponent();

			this.regKey = _regKey;
		}

		public AbbotResultForm(Unit _unitZ, QuariVex.MyMath.AbbotFirestoneCurve _afc, int _significantFigure, string _regKey, int _divNum, bool is3D) 
		{
			InitializeComponent();

			this.unitZ = _unitZ;
			this.afc = _afc;
			this.vmp = afc.Vmp;
			this.vmc = afc.Vmc;
			this.vvc = afc.Vvc;
			this.vvv = afc.Vvv;
			this.mr1 = afc.Mr1;
			this.mr2 = afc.Mr2;
			this.rpk = afc.Rpk;
			this.rk  = afc.Rk;
			this.rvk = afc.Rvk;
			this.significantFigure = _significantFigure;
			this.regKey   = _regKey;
			this.divNum   = _divNum;

			// Only the labels for Mr1, Mr2, Rpk, Rk and Rvk change in 3D mode. The four volume
			// labels keep their names.
			if(is3D)
			{
				this.strMr1 = "SMr1";
				this.strMr2 = "SMr2";
				this.strRpk = "Spk";
				this.strRk  = "Sk";
				this.strRvk = "Svk";
			}
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// この部分のコンテンツを変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.DataMember = "m_Name";
			// Bound in ShowDataGrid once the table exists: Mono's DataGrid throws on a DataSource without it.
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(256, 184);
			// 
			// checkBoxOutputFilename
			// 
			this.checkBoxOutputFilename.Name = "checkBoxOutputFilename";
			// 
			// checkBoxOutputSwitchRowAndColumn
			// 
			this.checkBoxOutputSwitchRowAndColumn.Name = "checkBoxOutputSwitchRowAndColumn";
			// 
			// chkBoxCopyLegend
			// 
			this.chkBoxCopyLegend.Name = "chkBoxCopyLegend";
			// 
			// buttonCopyToClipboard
			// 
			this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
			// 
			// AbbotResultForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(290, 363);
			this.Name = "AbbotResultForm";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		
		/*
		 * MenuItemViewCopyToClipboardOnClick は、
		 * ResultTableFormで実装されたのを呼んでもいいのかもしれないが、
		 * 条件をRMS, Abbotで微妙に変えた。
		 */
		protected override void SetData(DataTable dt, ref int maxWidthParam, ref int maxWidthValue, ref int maxWidthUnit)
		{
			// One Graphics object is created here and passed to every SetDataOneLine call. It is
			// disposed only after the last row is added.
			Graphics g = this.CreateGraphics();

			// Rows are added in a fixed order: Vmp, Vmc, Vvc, Vvv, Mr1, Mr2, Rpk, Rk, Rvk. Any
			// value still equal to double.MaxValue is left out.
			if(vmp != double.MaxValue)
			{
				this.SetDataOneLine(strVmp, vmp, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
			}
			if(vmc != double.MaxValue)
			{
				this.SetDataOneLine(strVmc, vmc, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
			}
			if(vvc != double.MaxValue)
			{
				this.SetDataOneLine(strVvc, vvc, this.unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
			}
			if(vvv != double.MaxValue)
			{
				this.SetDataOneLine(strVvv, vvv, this.unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
			}

			// Mr1 and Mr2 get a new default Unit instead of unitZ, so they are not given the
			// height unit the other seven rows use.
			if(mr1 != double.MaxValue)
			{
				SetDataOneLine( strMr1, mr1, new Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g );
			}
			if(mr2 != double.MaxValue)
			{
				SetDataOneLine( strMr2, mr2, new Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g );
			}
			if(rpk != double.MaxValue)
			{
				SetDataOneLine( strRpk, rpk, this.unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g );
			}
			if(rk != double.MaxValue)
			{
				SetDataOneLine( strRk,  rk, this.unitZ,  dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g );
			}
			if(rvk != double.MaxValue)
			{
				this.SetDataOneLine( strRvk, rvk, this.unitZ,  dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g );
			}
		
			g.Dispose();
		}

		protected override void MenuItemViewCopyToClipboardOnClick(object sender, System.EventArgs e) 
		{
			string sOutput = MakeOutputString();

			sOutput += "\n";
			// These three curve settings go out after the table text and before the sampled curve,
			// each as a label and value separated by a tab.
			sOutput += string.Format("Num. Div. Equivalent Line \t{0}\n", this.afc.NumOfDivForEquivalentLine);
			sOutput += string.Format("Threshold Peak-Core \t{0}\n",       this.afc.ThresholdPeakCore);
			sOutput += string.Format("Threshold Core-Valley \t{0}\n",     this.afc.ThresholdCoreValley);
			sOutput += "\n\n";

			// For example, divNum 11 gives a step of 0.1, so the loop writes ratios 0.0 through
			// 1.0.
			double step = 1.0/(this.divNum-1);
			sOutput += string.Format("Material Ratio\tHeight[{0}]\tEquivalent Line[{0}]\n", this.unitZ.FullUnitString);
			for(int i=0; i<this.divNum; i++) 
			{
				// The ratio is rounded before it is used, so each height is computed at exactly
				// the ratio printed in its row.
				double x = CMyMath.Csfig(step*i, this.significantFigure);
				// The raw height from the curve is passed through unitZ.ConvertFromNone and then
				// rounded. This matches the unit written in the column header.
				double y = this.unitZ.ConvertFromNone(this.afc.CalcZAtCertainMaterialRatio(x));
				y = CMyMath.Csfig(y, this.significantFigure);
				
				// The equivalent-line height is converted and rounded the same way, so both height
				// columns share one unit and one precision.
				double y2 = this.unitZ.ConvertFromNone(this.afc.CalcEquivalentLineZAtCertainMaterialRatio(x));
				y2 = CMyMath.Csfig(y2, this.significantFigure);
				sOutput += string.Format("{0}\t{1}\t{2}\n", x, y, y2);
			}

			//Clipboardに文字列を出力
			System.Windows.Forms.Clipboard.SetDataObject( sOutput, true );
			// Listeners are notified only after the clipboard has been filled, and only if any are
			// attached.
			if( CopyToClipboardClick != null ) CopyToClipboardClick(this, new EventArgs());
		}

	}
}

/*
 * A Contour plot that labels its X, Y and Z scales with units. A unit with prefix u is drawn as
 * "m" in the Symbol font, which renders as the Greek mu, followed by the rest of the unit in the
 * scale font. The constructor sets both units, then lays out the drawing rectangles through
 * SetValuables. When the Z prefix is u, SetValuables widens the Z title rectangle to fit that
 * two-font text. DrawContourXYScale and DrawContourZScale draw the labels. DrawScaleUnit and
 * CalcWidthOfUnit must handle the prefix the same way, so that measured widths match what is
 * drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuariVex.Data3D;
using QuariVex.MyMath;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// TopoContour の概要の説明である。
	/// </summary>
	public class TopoContour :  Contour
	{
		#region public 変数

		/// <summary>等高線のxyの単位</summary>
		public Unit UnitXY
		{
			get
			{
				return unitXY;
			}
			set
			{
				unitXY = value;
			}
		}

		/// <summary>カラーバーのz最大値，z最小値の単位</summary>
		public Unit UnitZ
		{
			get
			{
				return unitZ;
			}
		}

		#endregion

		#region Constructor
		public TopoContour() : base()
		{
		}

		/// <summary>
		/// TopoContour のコンストラクター
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		public TopoContour(
			Graphics dc
			,Size contourSize
			,Font f
			,ColorSpectra c
			,Color bkcol
			,Data3DDouble data
			)
			: base(
			dc, contourSize, f, c, bkcol, data
			)
		{
			// The units are set before SetValuables because this class's override reads
			// UnitZ.Prefix.
			unitXY = new Unit(UnitPrefix.u, "m", 1.0);
			unitZ = new Unit(UnitPrefix.u, "m", 1.0);

			SetValuables(dc, data, contourSize, false);
		}


		public TopoContour Clone()
		{
			// The parameterless constructor builds an empty instance, and CopyTo then fills it.
			TopoContour c = new TopoContour();
			CopyTo(c);
			return c;
		}

		/// <summary>
		/// コピーと行う．
		/// </summary>
		/// <param name="copy">コピー先</param>
		public void CopyTo(TopoContour copy)
		{
			// The settings and colour spectrum are written into the copy's existing objects
			// through their CopyTo methods, and the draw rectangles are assigned.
			Setting.CopyTo(copy.Setting);
			this.ColorSpectra.CopyTo(copy.ColorSpectra);
			copy.ContourDrawRect		= ContourDrawRect;
			copy.XScaleDrawRect			= XScaleDrawRect;
			copy.YScaleDrawRect			= YScaleDrawRect;
			copy.ZScaleBarDrawRect		= ZScaleBarDrawRect;
			copy.ZScaleMaxStringDrawRect= ZScaleMaxStringDrawRect;
			copy.ZScaleMinStringDrawRect= ZScaleMinStringDrawRect;
			copy.ZScaleTitleStringDrawRect= ZScaleTitleStringDrawRect;
			// The bitmap is cloned, so later drawing into one contour's image does not show in the
			// other.
			copy.contourImg				= (Bitmap)contourImg.Clone();
			copy.isContourImagePainted	= isContourImagePainted;
			copy.significantFigureZScale = significantFigureZScale;
			copy.unitXY					= unitXY;
			copy.unitZ					= unitZ;
		}
		#endregion

		#region Setter methods

		/// <summary>
		/// コントーラプロットで描画に必要となる矩形の位置を計算する．
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		protected override void SetValuables(Graphics dc, Data3DDouble data, Size contourSize, bool doCalculateNormalVector)
		{
			// The base computes every rectangle first; only the Z title width is then replaced.
			base.SetValuables(dc, data, contourSize, doCalculateNormalVector);
			
			if(UnitZ.Prefix == UnitPrefix.u)
			{
				// The last two characters of the full Z string are dropped, and the unit as
				// DrawScaleUnit draws it takes their place. The width is therefore the trimmed
				// text plus CalcWidthOfUnit. A full string shorter than two characters makes
				// Substring throw.
				string str = GetFullUnitStringZ().Substring(0,GetFullUnitStringZ().Length-2);
				int titleWidth = (int) dc.MeasureString(str, Setting.FontScale).Width;
				ZScaleTitleStringDrawRect.Width	= titleWidth + CalcWidthOfUnit(dc, UnitZ, new Point(0,0));
			}
		}

		public void SetXYUnit(Unit unit, Graphics dc, Data3DDouble data)
		{
			unitXY = unit;
			// Only the base layout is recomputed here, so the Z title widening in this class's
			// SetValuables is not rerun.
			base.SetValuables(dc, data, ContourDrawRect.Size, false);
		}

		public void SetZUnit(Unit unit, Graphics dc, Data3DDouble data)
		{
			unitZ = unit;
			// The layout is redone at the current contour size so the Z title width follows the
			// new unit.
			SetValuables(dc, data, ContourDrawRect.Size, false);
		}
		#endregion

		#region draw method
		/// <summary>
		/// dataで指定されたデータをXYスケール位置の基準線に描画する．
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		/// <param name="data">XYスケールは data のDataNumとPitchで決まる．</param>
		protected override void DrawContourXYScale(Graphics dc, Data3DDouble data)
		{
			SolidBrush brush =  new SolidBrush(Setting.ColorText);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;

			if(UnitXY.Prefix == UnitPrefix.u)
			{
				// The X extent is (DataNumX-1)*PitchX, converted into unitXY and rounded to
				// significantFigureXYScale digits. For example, 101 points at pitch 0.5 give 50
				// before conversion.
				double csfdx = CMyMath.Csfig(unitXY.ConvertFromNone((data.DataNumX-1)*data.PitchX), significantFigureXYScale);
				string strx = string.Format("X : {0} ",csfdx);
				int width = (int)dc.MeasureString(strx, Setting.FontScale).Width;
				int widthWithUnit = width + CalcWidthOfUnit(dc, unitXY, new Point(0,0));
				// The text plus unit is centred in XScaleDrawRect. The number is drawn at x and
				// the unit right after it at x + width.
				int x = XScaleDrawRect.X + XScaleDrawRect.Width/2 - widthWithUnit/2;
				dc.DrawString(strx, Setting.FontScale, brush, x, XScaleDrawRect.Top);
				DrawScaleUnit(dc, brush, unitXY, new Point(x+width, XScaleDrawRect.Y));
			}
			else
			{
				dc.DrawString(GetFullUnitStringX(data), Setting.FontScale, brush, XScaleDrawRect, format);
			}

			// Save and Restore bracket the translate and rotate, so drawing after this method is
			// not rotated.
			System.Drawing.Drawing2D.GraphicsState gs = dc.Save();
			// The origin moves to the centre of the Y scale rectangle and turns 270 degrees, so
			// the text reads from bottom to top. yloc is centred on that origin, with the contour
			// height as its length.
			dc.TranslateTransform((float)(YScaleDrawRect.X + YScaleDrawRect.Width/2), (float)(YScaleDrawRect.Y+ YScaleDrawRect.Height/2));
			dc.RotateTransform(270.0f);
			Rectangle yloc = new Rectangle(-ContourDrawRect.Height/2, -Setting.FontScale.Height/2, ContourDrawRect.Height, Setting.FontScale.Height);
			if(UnitXY.Prefix == UnitPrefix.u)
			{
				double csfdy = CMyMath.Csfig(unitXY.ConvertFromNone((data.DataNumY-1)*data.PitchY),significantFigureXYScale);
				string stry = string.Format("Y : {0} ",csfdy);
				int width = (int)dc.MeasureString(stry, Setting.FontScale).Width;
				int widthWithUnit = width + CalcWidthOfUnit(dc, unitXY, new Point(0,0));
				int x = yloc.X + yloc.Width/2 - widthWithUnit/2;
				dc.DrawString(stry, Setting.FontScale, brush, x, yloc.Y);
				DrawScaleUnit(dc, brush, unitXY, new Point(x+width, yloc.Y));
			}
			else
			{
				dc.DrawString(GetFullUnitStringY(data), Setting.FontScale, brush, yloc, format);
			}
			dc.Restore(gs);
		}
		
		/// <summary>
		/// z方向のスケールを描画（データではない）をカラーバーに描画する
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		protected override void DrawContourZScale(Graphics dc)
		{
			//　カラーバーのグラデーション部分の描画
			double interval = (this.ColorSpectra.ZMax - this.ColorSpectra.ZMin)/ZScaleBarDrawRect.Height;
			// interval is the Z change per pixel row. Height+1 lines are drawn upward from Bottom,
			// and row y is coloured for ZMin + interval*y. With ZMin 0, ZMax 100 and Height 200,
			// interval is 0.5 and row 100 shows 50.
			for(int y=0; y<=ZScaleBarDrawRect.Height; y++)
			{
				double val = interval * y + this.ColorSpectra.ZMin;
				Pen pen = new Pen(this.ColorSpectra.GetColorByZ(val), 1f);
				dc.DrawLine(
					pen, 
					ZScaleBarDrawRect.Left, ZScaleBarDrawRect.Bottom-y,
					ZScaleBarDrawRect.Right, ZScaleBarDrawRect.Bottom-y);
			}

			Pen penRectangle = new Pen(Setting.ColorPlotEdge, (float)Setting.LineWidthColorBarEdgeLine);
			// The edge sits one pixel outside the bar on every side, so it frames the gradient
			// without covering its end rows.
			Rectangle rect = new Rectangle(ZScaleBarDrawRect.X - 1, ZScaleBarDrawRect.Y-1, ZScaleBarDrawRect.Width + 2, ZScaleBarDrawRect.Height+2);
			dc.DrawRectangle(
				penRectangle,
				rect);

			//　カラーバーの最大，最小の描画
			SolidBrush brush =  new SolidBrush(Setting.ColorText);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			string str="";

			// ZMax and ZMin are divided by ZConvertConst to express them in unitZ, then rounded to
			// significantFigureZScale digits.
			double fs = CMyMath.Csfig( this.ColorSpectra.ZMax/ZConvertConst(), this.significantFigureZScale);
			str = string.Format("{0}", fs);
			dc.DrawString(str, Setting.FontScale, brush, ZScaleMaxStringDrawRect);

			fs = CMyMath.Csfig( this.ColorSpectra.ZMin/ZConvertConst(), this.significantFigureZScale);
			str = string.Format("{0}", fs);
			dc.DrawString(str, Setting.FontScale, brush, ZScaleMinStringDrawRect);

			// This split matches the one in SetValuables, so the drawn title fits the width
			// computed there.
			if(UnitZ.Prefix == UnitPrefix.u)
			{
				string str2 = GetFullUnitStringZ().Substring(0,GetFullUnitStringZ().Length-2);
				int titleWidth = (int) dc.MeasureString(str2, Setting.FontScale).Width;
				dc.DrawString(str2, Setting.FontScale, brush, ZScaleTitleStringDrawRect.Location);
				DrawScaleUnit(dc, brush, UnitZ, new Point(ZScaleTitleStringDrawRect.X + titleWidth, ZScaleTitleStringDrawRect.Y));
			}
			else
			{
				dc.DrawString(GetFullUnitStringZ(), Setting.FontScale, brush, ZScaleTitleStringDrawRect);
			}
		}

		/// <summary>
		/// GenericTypographic leaves out GDI+'s default padding, so pieces placed at measured
		/// widths sit next to each other without gaps.
		/// </summary>
		private void DrawScaleUnit(Graphics grfx, Brush brush, Unit unit, Point point)
		{
			StringFormat sf = StringFormat.GenericTypographic;

			if(unit.Prefix == UnitPrefix.u)
			{
				int meterloc = (int) grfx.MeasureString("m", new System.Drawing.Font("Symbol", Setting.FontScale.SizeInPoints), point, sf).Width;
				MyGDIPlus.DrawString(grfx, "m", new System.Drawing.Font("Symbol", Setting.FontScale.SizeInPoints, Setting.FontScale.Style), brush, point, sf);
				// The remaining unit string is placed after the Symbol "m" at its measured width.
				MyGDIPlus.DrawString(grfx, unit.UnitString, Setting.FontScale, brush, new Point(point.X + meterloc,point.Y), sf);
			}
			else
			{
				MyGDIPlus.DrawString(grfx, unit.FullUnitString, Setting.FontScale, brush, point, sf);
			}
		}
		/// <summary>
		/// This must make the same measurements as DrawScaleUnit. Otherwise the centring in
		/// DrawContourXYScale and the Z title width no longer match the drawn text.
		/// </summary>
		private int CalcWidthOfUnit(Graphics grfx, Unit unit, Point point)
		{
			int width = 0;
			StringFormat sf = StringFormat.GenericTypographic;

			if(unit.Prefix == UnitPrefix.u)
			{
				width += (int) grfx.MeasureString("m", new System.Drawing.Font("Symbol", Setting.FontScale.SizeInPoints), point, sf).Width;
				width += (int) grfx.MeasureString(unit.UnitString, Setting.FontScale, new PointF(point.X+width, point.Y), sf).Width;
			}
			else
			{
				width += (int) grfx.MeasureString(unit.FullUnitString, Setting.FontScale, point, sf).Width;
			}

			return width;
		}
		#endregion

		/// <summary>
		/// Z values are divided by this before they are shown; it is 1.0 passed through
		/// unitZ.ConvertToNone.
		/// </summary>
		protected override double ZConvertConst()
		{
			return unitZ.ConvertToNone(1.0);
		}
	}
}

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using QuariVex.Data3D;
using QuariVex.MyMath;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// Contour の概要の説明である。
	/// 高さデータを ColorSpectra の色で上から見た図（コンター図）として描画する基底クラス．
	/// 矩形の配置，コンター画像，ROI，マウス位置の判定を受け持ち，
	/// XY スケールと Z スケール（カラーバーの目盛）の描画は派生クラスが行う．
	/// </summary>
	/// <remarks>
	/// Layout, left to right: Y scale, contour, colour bar, Z values; the X scale lies under the
	/// contour and the Z title above the colour bar. Data point (0,0) is at the lower left and each
	/// data point fills an equal block of pixels.
	/// </remarks>
	public abstract class Contour
	{
		#region public 変数

		/// <summary>描画設定</summary>
		public ContourSetting Setting = new ContourSetting();

		/// <summary>高さと色の対応（カラーバーの最大値，最小値）</summary>
		public ColorSpectra ColorSpectra = new ColorSpectra();

		/// <summary>コンター図の描画範囲</summary>
		public Rectangle RectangleOfContour
		{
			get { return ContourDrawRect; }
		}

		/// <summary>
		/// コンター図とその枠線の範囲．ROI をドラッグする間のカーソルの移動範囲に使う．
		/// </summary>
		public Rectangle RectangeOfContourWithEdge
		{
			get
			{
				int edge = (int)Math.Max(1, Setting.LineWidthPlotEdge);
				return new Rectangle(
					ContourDrawRect.X - edge, ContourDrawRect.Y - edge,
					ContourDrawRect.Width + 2 * edge, ContourDrawRect.Height + 2 * edge);
			}
		}

		/// <summary>
		/// GetCurrentPosition が返すマウス位置の領域
		/// </summary>
		public enum MousePointRegion
		{
			/// <summary>どの領域でもない</summary>
			NotWhither = 0,
			/// <summary>コンター図の枠線の上</summary>
			UpsideED,
			/// <summary>コンター図の無効データ点の上</summary>
			UpsideInvalid,
			/// <summary>コンター図の有効データ点の上</summary>
			UpsideValid,
			/// <summary>X スケール</summary>
			XScale,
			/// <summary>Y スケール</summary>
			YScale,
			/// <summary>カラーバー</summary>
			ColorBar,
			/// <summary>カラーバーの最大値，最小値</summary>
			ColorScale,
			/// <summary>カラーバーのタイトル</summary>
			ColorTitle,
			/// <summary>ROI の番号札</summary>
			ROI,
		}

		#endregion

		#region protected 変数

		protected Unit unitXY = new Unit(UnitPrefix.u, "m", 1.0);
		protected Unit unitZ = new Unit(UnitPrefix.u, "m", 1.0);
		protected int significantFigureXYScale = 3;
		protected int significantFigureZScale = 3;

		protected Rectangle ContourDrawRect;
		protected Rectangle XScaleDrawRect;
		protected Rectangle YScaleDrawRect;
		protected Rectangle ZScaleBarDrawRect;
		protected Rectangle ZScaleMaxStringDrawRect;
		protected Rectangle ZScaleMinStringDrawRect;
		protected Rectangle ZScaleTitleStringDrawRect;

		/// <summary>ContourDrawRect の大きさのコンター画像</summary>
		protected Bitmap contourImg = new Bitmap(1, 1);
		protected bool isContourImagePainted;

		private NormalVectorData3DDouble normalVector = new NormalVectorData3DDouble();
		private bool isNormalVectorCalculated;

		#endregion

		#region Constructor

		protected Contour()
		{
		}

		/// <summary>
		/// 設定を受け取る．矩形の配置は派生クラスが単位を決めてから SetValuables で行う．
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		/// <param name="contourSize">コンター図の大きさ</param>
		/// <param name="f">スケールのフォント</param>
		/// <param name="c">カラースペクトラ（複製して保持する）</param>
		/// <param name="bkcol">背景色</param>
		/// <param name="data">描画するデータ</param>
		protected Contour(Graphics dc, Size contourSize, Font f, ColorSpectra c, Color bkcol, Data3DDouble data)
		{
			Setting.FontScale = f;
			c.CopyTo(ColorSpectra);
			Setting.ColorBackGround = bkcol;
		}

		#endregion

		#region 派生クラスが描くもの

		/// <summary>XY スケールを XScaleDrawRect，YScaleDrawRect に描画する</summary>
		protected abstract void DrawContourXYScale(Graphics dc, Data3DDouble data);

		/// <summary>カラーバー，その最大値，最小値とタイトルを描画する</summary>
		protected abstract void DrawContourZScale(Graphics dc);

		/// <summary>Z の表示単位 1 つ分の，接頭辞無しの値</summary>
		protected abstract double ZConvertConst();

		#endregion

		#region Setter methods

		/// <summary>
		/// 描画に必要な矩形の位置を計算し，コンター画像を描き直すようにする．
		/// IsXYEqualScale のときは contourSize に収まる範囲でデータの縦横比を保つ．
		/// </summary>
		/// <param name="dc">描画コンテキスト</param>
		/// <param name="data">描画するデータ</param>
		/// <param name="contourSize">コンター図の大きさ</param>
		/// <param name="doCalculateNormalVector">陰影付けの法線ベクトルをここで計算するか</param>
		protected virtual void SetValuables(Graphics dc, Data3DDouble data, Size contourSize, bool doCalculateNormalVector)
		{
			int fontHeight = Setting.FontScale.Height;

			// Contour
			Size size = contourSize;
			if (Setting.IsXYEqualScale && data.DataNumX > 0 && data.DataNumY > 0)
			{
				double ratio = (data.DataNumX * data.PitchX) / (data.DataNumY * data.PitchY);
				if ((double)size.Width / size.Height > ratio)
				{
					size.Width = CMyMath.Fint(size.Height * ratio);
				}
				else
				{
					size.Height = CMyMath.Fint(size.Width / ratio);
				}
			}
			ContourDrawRect.X = (int)(Setting.MarginLeft + fontHeight + Setting.MarginTitleYToPlot);
			ContourDrawRect.Y = (int)Setting.MarginTop;
			ContourDrawRect.Width = Math.Max(1, size.Width);
			ContourDrawRect.Height = Math.Max(1, size.Height);

			// YScale (the text is drawn rotated along the left side)
			YScaleDrawRect = new Rectangle((int)Setting.MarginLeft, ContourDrawRect.Y, fontHeight, ContourDrawRect.Height);

			// XScale
			XScaleDrawRect = new Rectangle(ContourDrawRect.X, (int)(ContourDrawRect.Bottom + Setting.MarginTitleXToPlot),
				ContourDrawRect.Width, fontHeight);

			// ZScaleTitle, above the colour bar
			ZScaleTitleStringDrawRect.X = (int)(ContourDrawRect.Right + Setting.MarginScaleZToPlot);
			ZScaleTitleStringDrawRect.Y = ContourDrawRect.Y;
			ZScaleTitleStringDrawRect.Width = (int)dc.MeasureString(GetFullUnitStringZ(), Setting.FontScale).Width + 2;
			ZScaleTitleStringDrawRect.Height = fontHeight;

			// ZScaleBar
			Setting.SizeColorBar = new Size(
				Math.Max(1, (int)(Setting.RelativeSizeColorBarWidth * ContourDrawRect.Width)),
				Math.Max(1, (int)(Setting.RelativeSizeColorBarHeight * ContourDrawRect.Height)));
			ZScaleBarDrawRect = new Rectangle(ZScaleTitleStringDrawRect.X,
				(int)(ZScaleTitleStringDrawRect.Bottom + Setting.MarginTitleZToColorBar), Setting.SizeColorBar.Width, Setting.SizeColorBar.Height);

			// ZScaleMaxString and ZScaleMinString, beside the top and the bottom of the bar; the
			// widths are measured on the strings DrawContourZScale draws.
			string str = string.Format("{0}", CMyMath.Csfig(ColorSpectra.ZMax / ZConvertConst(), significantFigureZScale));
			ZScaleMaxStringDrawRect = new Rectangle((int)(ZScaleBarDrawRect.Right + Setting.MarginNumZToColorBar), ZScaleBarDrawRect.Top,
				(int)dc.MeasureString(str, Setting.FontScale).Width + 2, fontHeight);
			str = string.Format("{0}", CMyMath.Csfig(ColorSpectra.ZMin / ZConvertConst(), significantFigureZScale));
			ZScaleMinStringDrawRect = new Rectangle(ZScaleMaxStringDrawRect.X, ZScaleBarDrawRect.Bottom - fontHeight,
				(int)dc.MeasureString(str, Setting.FontScale).Width + 2, fontHeight);

			// RectWholeDraw
			int right = Math.Max(XScaleDrawRect.Right, ZScaleTitleStringDrawRect.Right);
			right = Math.Max(right, Math.Max(ZScaleMaxStringDrawRect.Right, ZScaleMinStringDrawRect.Right));
			int bottom = Math.Max(XScaleDrawRect.Bottom, Math.Max(ZScaleBarDrawRect.Bottom, ZScaleMinStringDrawRect.Bottom));
			Setting.RectWholeDraw = new Rectangle(Setting.RectWholeDraw.Location,
				new Size((int)(right + Setting.MarginRight), (int)(bottom + Setting.MarginBottom)));

			if (doCalculateNormalVector)
			{
				CalcNormalVector(data);
			}
			isContourImagePainted = false;
		}

		#endregion

		#region 単位の文字列

		/// <summary>"X : 50 um" のように X 方向の全長と単位</summary>
		protected string GetFullUnitStringX(Data3DDouble data)
		{
			double length = CMyMath.Csfig(unitXY.ConvertFromNone((data.DataNumX - 1) * data.PitchX), significantFigureXYScale);
			return string.Format("{0} : {1} {2}", Setting.TitleX, length, unitXY.FullUnitString);
		}

		/// <summary>"Y : 50 um" のように Y 方向の全長と単位</summary>
		protected string GetFullUnitStringY(Data3DDouble data)
		{
			double length = CMyMath.Csfig(unitXY.ConvertFromNone((data.DataNumY - 1) * data.PitchY), significantFigureXYScale);
			return string.Format("{0} : {1} {2}", Setting.TitleY, length, unitXY.FullUnitString);
		}

		/// <summary>"Z : um" のようにカラーバーのタイトル．単位で終わる．</summary>
		protected string GetFullUnitStringZ()
		{
			return string.Format("{0} : {1}", Setting.TitleZ, unitZ.FullUnitString);
		}

		#endregion

		#region draw method

		/// <summary>
		/// コンター図，スケール，カラーバー，ROI をすべて描画する
		/// </summary>
		/// <param name="grfx">描画コンテキスト</param>
		/// <param name="data">描画するデータ</param>
		/// <param name="rois">ROI</param>
		/// <param name="repaint">コンター画像を描き直すか否か</param>
		public void DrawContour(Graphics grfx, Data3DDouble data, ROIsInt3D rois, bool repaint)
		{
			// Nothing is laid out before SetValuables has run.
			if (ContourDrawRect.Width <= 0 || ContourDrawRect.Height <= 0) { return; }
			grfx.Clear(Setting.ColorBackGround);
			DrawProfileArea(grfx, data, rois, repaint);
			DrawContourXYScale(grfx, data);
			DrawContourZScale(grfx);
		}

		/// <summary>
		/// コンター画像，その枠線と ROI だけを描画する（ROI のドラッグ中に前の矩形を消すため）
		/// </summary>
		public void DrawProfileArea(Graphics grfx, Data3DDouble data, ROIsInt3D rois, bool repaint)
		{
			if (!isContourImagePainted || repaint)
			{
				PaintContour(data);
			}
			grfx.DrawImageUnscaled(contourImg, ContourDrawRect.X, ContourDrawRect.Y);

			// The frame lies just outside the image.
			Pen penEdge = new Pen(Setting.ColorPlotEdge, Setting.LineWidthPlotEdge);
			grfx.DrawRectangle(penEdge, ContourDrawRect.X - 1, ContourDrawRect.Y - 1, ContourDrawRect.Width + 1, ContourDrawRect.Height + 1);

			DrawROIs(grfx, data, rois);
		}

		/// <summary>
		/// 一つの ROI の矩形を番号札なしで描画する（ドラッグ中の ROI）
		/// </summary>
		public void DrawROIRectangle(Graphics grfx, Data3DDouble data, ROIInt3D roi)
		{
			Pen penForRoi = new Pen(Setting.ColorROILineAndText, Setting.LineWidthROI);
			MyGDIPlus.DrawRectangle(grfx, penForRoi, GetROIRectangle(data, roi));
		}

		/// <summary>
		/// 描画領域の大きさに合わせてコンター図の大きさを変え，描き直す．
		/// 余白，文字，カラーバーの幅の割合はそのままにする．
		/// </summary>
		public void ChangeDrawSize(Graphics grfx, Data3DDouble data, ROIsInt3D rois, int DrawSizeX, int DrawSizeY)
		{
			// Before the first paint the layout is not established.
			if (!isContourImagePainted)
			{
				return;
			}

			// The colour bar grows with the contour, so the contour takes the change divided by
			// (1 + relative bar size); e.g. 110 more pixels with a bar of 0.1 widen the contour by 100.
			int fixedWidth = Setting.RectWholeDraw.Width - ContourDrawRect.Width - Setting.SizeColorBar.Width;
			int fixedHeight = Setting.RectWholeDraw.Height - ContourDrawRect.Height;
			Size sizeContour = new Size(
				(int)((DrawSizeX - fixedWidth) / (1 + Setting.RelativeSizeColorBarWidth)),
				DrawSizeY - fixedHeight);
			SetValuables(grfx, data, sizeContour, false);

			DrawContour(grfx, data, rois, true);
		}

		/// <summary>
		/// 各画素をその下のデータ点の高さの色で塗る．無効データ点は ColorInvalidData．
		/// DoUseShader のときは法線ベクトルによる Phong の陰影を付ける．
		/// </summary>
		private void PaintContour(Data3DDouble data)
		{
			int width = ContourDrawRect.Width;
			int height = ContourDrawRect.Height;
			PhongShading shader = null;
			if (Setting.DoUseShader)
			{
				if (!isNormalVectorCalculated) CalcNormalVector(data);
				shader = new PhongShading();
				shader.LightPower = Setting.ShaderLightPower;
				shader.CoefDiffuse = Setting.ShaderCoefDiffuse;
				shader.SpecularPower = Setting.ShaderSpecularPower;
				shader.CoefSpecular = Setting.ShaderCoefSpecular;
				shader.LightColor = Setting.ShaderColorSpecular;
				shader.CoefAmbient = Setting.ShaderCoefAmbient;
				shader.LightVector = Setting.ShaderLightVector;
			}

			int[] pixels = new int[width * height];
			for (int py = 0; py < height; py++)
			{
				for (int px = 0; px < width; px++)
				{
					Point p = GetDataXYOfPixel(px, py, data);
					Color c;
					if (!data.ZValidOutput(p.X, p.Y))
					{
						c = Setting.ColorInvalidData;
					}
					else
					{
						c = ColorSpectra.GetColorByZ(data[p.X, p.Y]);
						if (shader != null)
						{
							MyPointD3D n = normalVector.GetNormalVector(p.X, p.Y);
							// A point without a normal (no valid neighbours) keeps its plain colour.
							if (n.X != 0 || n.Y != 0 || n.Z != 0) c = shader.GetShadedColor(c, n);
						}
					}
					pixels[py * width + px] = c.ToArgb();
				}
			}

			contourImg = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData bits = contourImg.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int py = 0; py < height; py++)
			{
				Marshal.Copy(pixels, py * width, bits.Scan0 + py * bits.Stride, width);
			}
			contourImg.UnlockBits(bits);
			isContourImagePainted = true;
		}

		private void CalcNormalVector(Data3DDouble data)
		{
			normalVector = new NormalVectorData3DDouble(data);
			normalVector.CalcNormalVector();
			isNormalVectorCalculated = true;
		}

		private void DrawROIs(Graphics grfx, Data3DDouble data, ROIsInt3D rois)
		{
			Pen penForRoi = new Pen(Setting.ColorROILineAndText, Setting.LineWidthROI);
			Brush brushForTag = new SolidBrush(Setting.ColorROITag);
			Brush brushForString = new SolidBrush(Setting.ColorROILineAndText);
			for (int i = 0; i < rois.Count; ++i)
			{
				Rectangle rect = GetROIRectangle(data, rois[i]);
				MyGDIPlus.DrawRectangle(grfx, penForRoi, rect);

				// The ROI number (one-based) in a tag at the upper left corner
				string roiNoStr = string.Format("{0}", i + 1);
				Rectangle rectTag = GetROITagRectangle(grfx, rect, roiNoStr);
				MyGDIPlus.FillRectangle(grfx, brushForTag, rectTag);
				MyGDIPlus.DrawString(grfx, roiNoStr, Setting.FontROI, brushForString, rectTag);
			}
		}

		#endregion

		#region 座標変換

		/// <summary>
		/// コンター画像の画素 (px, py) の下にあるデータ点．y は下から数える．
		/// </summary>
		private Point GetDataXYOfPixel(int px, int py, Data3DDouble data)
		{
			int x = (int)((long)px * data.DataNumX / ContourDrawRect.Width);
			int y = data.DataNumY - 1 - (int)((long)py * data.DataNumY / ContourDrawRect.Height);
			x = Math.Min(Math.Max(x, 0), data.DataNumX - 1) + data.LowerBoundX;
			y = Math.Min(Math.Max(y, 0), data.DataNumY - 1) + data.LowerBoundY;
			return new Point(x, y);
		}

		/// <summary>
		/// データ点 x0～x1, y0～y1 の画素を囲む矩形．データ点 i の画素は ceil(i*幅/点数) から始まる．
		/// </summary>
		private Rectangle GetROIRectangle(Data3DDouble data, ROIInt3D roi)
		{
			int w = ContourDrawRect.Width, h = ContourDrawRect.Height;
			int nx = data.DataNumX, ny = data.DataNumY;
			int left = ContourDrawRect.X + (int)(((long)(roi.X0 - data.LowerBoundX) * w + nx - 1) / nx);
			int right = ContourDrawRect.X + (int)(((long)(roi.X1 - data.LowerBoundX + 1) * w + nx - 1) / nx) - 1;
			int top = ContourDrawRect.Y + (int)(((long)(ny - 1 - (roi.Y1 - data.LowerBoundY)) * h + ny - 1) / ny);
			int bottom = ContourDrawRect.Y + (int)(((long)(ny - (roi.Y0 - data.LowerBoundY)) * h + ny - 1) / ny) - 1;
			return new Rectangle(left, top, right - left, bottom - top);
		}

		private Rectangle GetROITagRectangle(Graphics grfx, Rectangle roiRect, string str)
		{
			SizeF size = MyGDIPlus.MeasureString(grfx, str, Setting.FontROI);
			return new Rectangle(roiRect.Location, new Size((int)size.Width + 1, (int)size.Height + 1));
		}

		#endregion

		#region マウス位置

		/// <summary>
		/// マウス位置の下のデータ点．コンター図の外ではいちばん近い端のデータ点．
		/// </summary>
		public Point GetCurrentPositionDataXY(Point mousePoint, Data3DDouble data)
		{
			int px = Math.Min(Math.Max(mousePoint.X - ContourDrawRect.X, 0), ContourDrawRect.Width - 1);
			int py = Math.Min(Math.Max(mousePoint.Y - ContourDrawRect.Y, 0), ContourDrawRect.Height - 1);
			return GetDataXYOfPixel(px, py, data);
		}

		/// <summary>
		/// マウス位置にある番号札の ROI の番号（0 から）．無ければ -1．
		/// </summary>
		public int GetSelectedROINo(Graphics grfx, Point mousePoint, Data3DDouble data, ROIsInt3D rois)
		{
			for (int i = 0; i < rois.Count; ++i)
			{
				Rectangle rectTag = GetROITagRectangle(grfx, GetROIRectangle(data, rois[i]), string.Format("{0}", i + 1));
				if (rectTag.Contains(mousePoint))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// マウス位置の領域．ROI の番号札はコンター図の上にあるので先に調べる．
		/// </summary>
		public MousePointRegion GetCurrentPosition(Graphics grfx, Point mousePoint, Data3DDouble data, ROIsInt3D rois)
		{
			if (GetSelectedROINo(grfx, mousePoint, data, rois) != -1) { return MousePointRegion.ROI; }
			if (ContourDrawRect.Contains(mousePoint))
			{
				Point p = GetCurrentPositionDataXY(mousePoint, data);
				return data.ZValidOutput(p.X, p.Y) ? MousePointRegion.UpsideValid : MousePointRegion.UpsideInvalid;
			}
			if (RectangeOfContourWithEdge.Contains(mousePoint)) { return MousePointRegion.UpsideED; }
			if (XScaleDrawRect.Contains(mousePoint)) { return MousePointRegion.XScale; }
			if (YScaleDrawRect.Contains(mousePoint)) { return MousePointRegion.YScale; }
			if (ZScaleBarDrawRect.Contains(mousePoint)) { return MousePointRegion.ColorBar; }
			if (ZScaleMaxStringDrawRect.Contains(mousePoint) || ZScaleMinStringDrawRect.Contains(mousePoint)) { return MousePointRegion.ColorScale; }
			if (ZScaleTitleStringDrawRect.Contains(mousePoint)) { return MousePointRegion.ColorTitle; }
			return MousePointRegion.NotWhither;
		}

		#endregion
	}
}

/*
 * Finds connected regions of points above or below a height threshold, fits a quadratic surface to
 * each region, and keeps those that pass the pruning tests. The results feed the count, density
 * and statistics. Evaluate first derives whichever of threshold height and bearing ratio was not
 * set last. It then builds DataThresholdProcessed with non-feature points made invalid,
 * flood-fills it into labelled regions, and passes each region's point lists to MakeFeature.
 * Evaluate fills the features list in place and then has basicStatistics summarise it.
 */
using System;
using System.Collections.Generic;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 高さのしきい値で2値化して凸(凹)部・谷(穴)部を見つけ，その数，密度と特徴量の基本統計量を求める
	/// 使い方
	///		AsperityPitEvaluatorEx(data)で作成し，ThresholdHeightかBearingAreaRatioの一方と
	///		BinarizationCondition, PruningConditionを設定してEvaluate()を呼ぶ．
	/// 連結した領域ごとに2次曲面をフィット(AsperityPit)して曲率半径と頂点の高さを得る．
	/// </summary>
	public class AsperityPitEvaluatorEx
	{
		private Data3DDouble data;
		/// <summary>
		/// Refilled by each Evaluate through CopyTo, so it always shows the binarization of the
		/// latest run.
		/// </summary>
		private Data3DDouble dataThresholdProcessed = new Data3DDouble();
		private double thresholdHeight = 0.0;
		private double bearingAreaRatio = 0.0;
		/// <summary>
		/// Whichever of ThresholdHeight and BearingAreaRatio was set last decides which one
		/// Evaluate derives from the other.
		/// </summary>
		private bool isThresholdSpecifiedByHeight = true;
		private AsperityPitEvaluatorExBinarizationCondition binarizationCondition = AsperityPitEvaluatorExBinarizationCondition.ThresholdHigher;
		private AsperityPitEvaluatorExPruningCondition pruningCondition = new AsperityPitEvaluatorExPruningCondition();
		private LabelingNeighboringDetectPoint neighboring = LabelingNeighboringDetectPoint.Eight;
		/// <summary>
		/// This list is cleared but never replaced, so the list handed to basicStatistics in the
		/// constructor is the one Evaluate fills.
		/// </summary>
		private List<SingleAsperityPitFeature> features = new List<SingleAsperityPitFeature>();
		private AsperityPitEvaluatorExBasicStatistics basicStatistics;

		public AsperityPitEvaluatorEx(Data3DDouble _data)
		{
			data = _data;
			basicStatistics = new AsperityPitEvaluatorExBasicStatistics(features);
		}

		/// <summary>
		/// しきい値の高さ．設定するとしきい値は高さで指定されたものとし，Evaluate()でBearingAreaRatioを求める
		/// </summary>
		public double ThresholdHeight
		{
			get { return thresholdHeight; }
			set { thresholdHeight = value; isThresholdSpecifiedByHeight = true; }
		}

		/// <summary>
		/// しきい値の高さ以上にある面積の割合(0-1)．設定するとしきい値はこの割合で指定されたものとし，
		/// Evaluate()でThresholdHeightを求める
		/// </summary>
		public double BearingAreaRatio
		{
			get { return bearingAreaRatio; }
			set { bearingAreaRatio = value; isThresholdSpecifiedByHeight = false; }
		}

		public AsperityPitEvaluatorExBinarizationCondition BinarizationCondition
		{
			get { return binarizationCondition; }
			set { binarizationCondition = value; }
		}

		public AsperityPitEvaluatorExPruningCondition PruningCondition
		{
			get { return pruningCondition; }
			set { pruningCondition = value; }
		}

		/// <summary>
		/// 残った凸(凹)部・谷(穴)部の数
		/// </summary>
		public int Count { get { return features.Count; } }

		/// <summary>
		/// 単位面積あたりの数
		/// </summary>
		public double Density { get { return features.Count / data.Area; } }

		public AsperityPitEvaluatorExBasicStatistics BasicStatistics { get { return basicStatistics; } }

		/// <summary>
		/// 2値化で凸(凹)部・谷(穴)部となった点だけを有効にしたデータ
		/// </summary>
		public Data3DDouble DataThresholdProcessed { get { return dataThresholdProcessed; } }

		/// <summary>
		/// 評価を行う．有効なデータが足りなければfalse
		/// </summary>
		public bool Evaluate()
		{
			features.Clear();
			int validNum = data.TotalValidNumber;
			if (validNum == 0) return false;
			if (isThresholdSpecifiedByHeight)
			{
				// The ratio always counts z >= threshold, whatever BinarizationCondition is. For
				// example, 250 of 1000 valid points at or above the threshold give 0.25.
				long higher = 0;
				for (int y = data.LowerBoundY; y <= data.UpperBoundY; y++)
					for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++)
						if (data.ZValidOutput(x, y) && data[x, y] >= thresholdHeight) higher++;
				bearingAreaRatio = (double)higher / validNum;
			}
			else
			{
				// With too few points for the material-ratio curve, this returns false after
				// features has already been cleared.
				if (validNum < AbbotFirestoneCurve.MIN_DATA_NUM) return false;
				thresholdHeight = new AbbotFirestoneCurve(data).CalcZAtCertainMaterialRatio(bearingAreaRatio);
			}

			// Starts from a full copy and then invalidates every point that fails IsFeaturePoint,
			// so only feature points take part in labelling.
			data.CopyTo(dataThresholdProcessed);
			for (int y = data.LowerBoundY; y <= data.UpperBoundY; y++)
				for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++)
					if (!IsFeaturePoint(x, y)) dataThresholdProcessed.ZValidInput(x, y, false);

			Data3DInt label = new Data3DInt(data.DataNumX, data.DataNumY);
			// 0 means unlabelled, and labels count up from 1.
			label.Reset(0);
			int labelNo = 0;
			for (int y = data.LowerBoundY; y <= data.UpperBoundY; y++)
			{
				for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++)
				{
					if (dataThresholdProcessed.ZValidOutput(x, y) && label[x, y] == 0)
					{
						labelNo++;
						List<int> xs = new List<int>();
						List<int> ys = new List<int>();
						Labeling(label, labelNo, x, y, xs, ys);
						SingleAsperityPitFeature f = MakeFeature(xs, ys);
						// labelNo still advances for pruned regions, so labels are not consecutive
						// among the kept features.
						if (f != null) features.Add(f);
					}
				}
			}
			basicStatistics.Calc();
			return true;
		}

		private bool IsFeaturePoint(int x, int y)
		{
			if (!data.ZValidOutput(x, y)) return false;
			double z = data[x, y];
			switch (binarizationCondition)
			{
				case AsperityPitEvaluatorExBinarizationCondition.ThresholdHigher: return z > thresholdHeight;
				case AsperityPitEvaluatorExBinarizationCondition.ThresholdHigherOrEqual: return z >= thresholdHeight;
				case AsperityPitEvaluatorExBinarizationCondition.ThresholdLower: return z < thresholdHeight;
				case AsperityPitEvaluatorExBinarizationCondition.ThresholdLowerOrEqual: return z <= thresholdHeight;
				default: return false;
			}
		}

		/// <summary>
		/// (x0, y0)から連結している有効点にlabelNoを付け，その座標を集める
		/// </summary>
		private void Labeling(Data3DInt label, int labelNo, int x0, int y0, List<int> xs, List<int> ys)
		{
			// Uses an explicit stack instead of recursion, so large regions cannot exhaust the
			// call stack.
			Stack<int> stack = new Stack<int>();
			label[x0, y0] = labelNo;
			// x is pushed before y, so y pops first. Each point is labelled when pushed, so it is
			// never pushed twice.
			stack.Push(x0); stack.Push(y0);
			while (stack.Count > 0)
			{
				int y = stack.Pop(), x = stack.Pop();
				xs.Add(x); ys.Add(y);
				for (int j = -1; j <= 1; j++)
				{
					for (int i = -1; i <= 1; i++)
					{
						if (i == 0 && j == 0) continue;
						// Under Four, diagonal steps are skipped. The field is initialised to
						// Eight.
						if (neighboring == LabelingNeighboringDetectPoint.Four && i * j != 0) continue;
						int xx = x + i, yy = y + j;
						if (dataThresholdProcessed.ZValidOutput(xx, yy) && label[xx, yy] == 0)
						{
							label[xx, yy] = labelNo;
							stack.Push(xx); stack.Push(yy);
						}
					}
				}
			}
		}

		/// <summary>
		/// 1つの領域の特徴量を求める．PruningConditionで除かれるならnull
		/// </summary>
		private SingleAsperityPitFeature MakeFeature(List<int> xs, List<int> ys)
		{
			int xMin = int.MaxValue, xMax = int.MinValue, yMin = int.MaxValue, yMax = int.MinValue;
			for (int k = 0; k < xs.Count; k++)
			{
				xMin = Math.Min(xMin, xs[k]); xMax = Math.Max(xMax, xs[k]);
				yMin = Math.Min(yMin, ys[k]); yMax = Math.Max(yMax, ys[k]);
			}
			// Edge pruning tests the bounding box against the data bounds, so a region touching
			// any border of the data is dropped.
			if (pruningCondition.Edge && (xMin == data.LowerBoundX || xMax == data.UpperBoundX
				|| yMin == data.LowerBoundY || yMax == data.UpperBoundY))
				return null;

			// この領域の点だけを有効にした切り出しデータに2次曲面をフィットする
			Data3DDouble region = new Data3DDouble(xMax - xMin + 1, yMax - yMin + 1, data.PitchX, data.PitchY);
			// Every cell starts invalid and only this region's points are set valid below, so
			// points of other regions inside the box stay invalid.
			region.Reset(0.0, false);
			double pointArea = data.PitchX * data.PitchY;
			double volume = 0.0;
			for (int k = 0; k < xs.Count; k++)
			{
				double z = data[xs[k], ys[k]];
				region[xs[k] - xMin, ys[k] - yMin] = z;
				region.ZValidInput(xs[k] - xMin, ys[k] - yMin, true);
				// Volume is measured from the threshold plane. With pitch 0.5 by 0.5, heights 3
				// and 4 over a threshold of 2 give (1 + 2) × 0.25 = 0.75.
				volume += Math.Abs(z - thresholdHeight) * pointArea;
			}
			// The fit works in the box's local coordinates, so LocX and LocY are measured from the
			// box corner. That is why the centre test below uses the range 0 to SizeX.
			AsperityPit pit = new AsperityPit(region, new RectRegionXYInt(0, 0, region.UpperBoundX, region.UpperBoundY));

			if (pruningCondition.NotElliptic && pit.FittedQuadraticType != Quadratic3DType.EllipticQuadrics
				&& pit.FittedQuadraticType != Quadratic3DType.CircularQuadrics)
				return null;
			// NegativeRadius drops a region if either radius is negative, and PositiveRadius drops
			// it if either radius is positive.
			if (pruningCondition.NegativeRadius && (pit.RadiusMajor < 0.0 || pit.RadiusMinor < 0.0))
				return null;
			if (pruningCondition.PositiveRadius && (pit.RadiusMajor > 0.0 || pit.RadiusMinor > 0.0))
				return null;
			if (pruningCondition.CenterOutOfRegion && !(0.0 <= pit.LocX && pit.LocX <= region.SizeX
				&& 0.0 <= pit.LocY && pit.LocY <= region.SizeY))
				return null;

			return new SingleAsperityPitFeature(xs.Count * pointArea, pit.RadiusMajor, pit.RadiusMinor, pit.SummitZ, volume);
		}
	}
}

/*
 * Computes seven summary statistics (average, median, standard deviation, skewness, kurtosis, min
 * and max) for each of six measures across a list of SingleAsperityPitFeature items. Calc copies
 * one measure at a time into a shared scratch array, passes it to CalcBasicStatistics, and stores
 * the resulting struct in the matching field. The properties then return copies of those structs.
 * Until Calc runs, every result holds its default of zero, and changes to the list are not
 * reflected until Calc is called again.
 */
using System.Collections.Generic;

namespace QuariVex.MyMath
{
	public struct AsperityPitEvaluatorExBasicStatisticsValues
	{
		private double ave;
		public double Ave { set { ave = value; } get { return ave; } }

		private double median;
		public double Median { set { median = value; } get { return median; } }

		private double sD;
		public double SD { set { sD = value; } get { return sD; } }

		private double skewness;
		public double Skewness { set { skewness = value; } get { return skewness; } }

		private double kurtosis;
		public double Kurtosis { set { kurtosis = value; } get { return kurtosis; } }

		private double min;
		public double Min { set { min = value; } get { return min; } }

		private double max;
		public double Max { set { max = value; } get { return max; } }

		public double GetValue(AsperityPitEvaluatorExBasicStatisticsKinds k)
		{
			switch (k)
			{
				case AsperityPitEvaluatorExBasicStatisticsKinds.Ave: return ave;
				case AsperityPitEvaluatorExBasicStatisticsKinds.Median: return median;
				case AsperityPitEvaluatorExBasicStatisticsKinds.SD: return sD;
				case AsperityPitEvaluatorExBasicStatisticsKinds.Skewness: return skewness;
				case AsperityPitEvaluatorExBasicStatisticsKinds.Kurtosis: return kurtosis;
				case AsperityPitEvaluatorExBasicStatisticsKinds.Min: return min;
				case AsperityPitEvaluatorExBasicStatisticsKinds.Max: return max;
				// A kind outside the seven handled cases returns double.MaxValue as a sentinel
				// instead of throwing, so callers must check for it.
				default: return double.MaxValue;
			}
		}
	}
	public class AsperityPitEvaluatorExBasicStatistics
	{
		/// <summary>
		/// Held by reference, not copied, so DataCount always reports the list's current size, even
		/// when it differs from the count used by the last Calc.
		/// </summary>
		private List<SingleAsperityPitFeature> feature;

		public int DataCount
		{
			get
			{
				return feature.Count;
			}
		}

		/// <summary>
		/// These fields are internal so code in the same assembly can assign them directly, while
		/// outside callers see read-only copies through the properties.
		/// </summary>
		internal AsperityPitEvaluatorExBasicStatisticsValues area;
		public AsperityPitEvaluatorExBasicStatisticsValues Area { get { return area; } }

		internal AsperityPitEvaluatorExBasicStatisticsValues r1;
		public AsperityPitEvaluatorExBasicStatisticsValues R1 { get { return r1; } }

		internal AsperityPitEvaluatorExBasicStatisticsValues r2;
		public AsperityPitEvaluatorExBasicStatisticsValues R2 { get { return r2; } }

		internal AsperityPitEvaluatorExBasicStatisticsValues r;
		public AsperityPitEvaluatorExBasicStatisticsValues R { get { return r; } }

		internal AsperityPitEvaluatorExBasicStatisticsValues z0;
		public AsperityPitEvaluatorExBasicStatisticsValues Z0 { get { return z0; } }

		internal AsperityPitEvaluatorExBasicStatisticsValues volume;
		public AsperityPitEvaluatorExBasicStatisticsValues Volume { get { return volume; } }

		public AsperityPitEvaluatorExBasicStatistics(List<SingleAsperityPitFeature> _feature)
		{
			feature = _feature;
		}

		public void Calc()
		{
			// One array is sized once and reused for all six measures; each loop overwrites every
			// element before its call, so no values from one measure carry into the next.
			double[] temp = new double[feature.Count];
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].Area;
			}
			area = CalcBasicStatistics(temp);
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].R1;
			}
			r1 = CalcBasicStatistics(temp);
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].R2;
			}
			r2 = CalcBasicStatistics(temp);
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].R;
			}
			r = CalcBasicStatistics(temp);
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].Z0;
			}
			z0 = CalcBasicStatistics(temp);
			for (int i = 0; i < feature.Count; ++i)
			{
				temp[i] = feature[i].Volume;
			}
			volume = CalcBasicStatistics(temp);
		}
		/// <summary>
		/// Each statistic comes from a separate CMyMath call on the same array, so the result is a
		/// plain bundle with no values shared between calls.
		/// </summary>
		private AsperityPitEvaluatorExBasicStatisticsValues CalcBasicStatistics(double[]temp)
		{
			AsperityPitEvaluatorExBasicStatisticsValues res = new AsperityPitEvaluatorExBasicStatisticsValues();
			res.Ave = CMyMath.CalcAverage(temp);
			res.Median = CMyMath.CalcMedian(temp);
			res.SD = CMyMath.CalcSD(temp);
			res.Skewness = CMyMath.CalcSkewness(temp);
			res.Kurtosis = CMyMath.CalcKurtosis(temp);
			res.Min = CMyMath.CalcMin(temp);
			res.Max = CMyMath.CalcMax(temp);
			return res;
		}
	}
}

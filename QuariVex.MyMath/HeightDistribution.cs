/*
 * Counts the valid heights of a grid into bins and reports them as counts, shares or densities.
 * Min and Max bound intervalNumber-2 equal inner bins, and the first and last bins take everything
 * at or below Min and above Max. Calc fills the counts, and Kind is applied only when values are
 * read, so changing Kind needs no recount. Changing Min, Max, IntervalNumber or Unit clears
 * Calculated.
 */
using System;
using System.Windows.Forms;

using QuariVex.Data3D;
using Unit = QuariVex.MyMath.Unit;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 高さの頻度分布を計算, 返します．
	/// </summary>
	public class HeightDistribution
	{
		public double min;
		public double max;
		private int intervalNumber;
		private bool calculated;
		/// <summary>
		/// These are raw counts; normalisation happens in GetBinValue.
		/// </summary>
		private double[] binValue;
		/// <summary>
		/// This is the denominator for RelativeFrequency and ProbabilityDensity.
		/// </summary>
		private double totalValidDataCount;
		private HeightDistributionKind kind = HeightDistributionKind.ProbabilityDensity;
		private Unit unit = new Unit();

		public HeightDistribution(Unit _unit)
		{
			this.min = 0;
			this.max = 0;
			this.intervalNumber = 0;
			this.totalValidDataCount = 0;
			this.unit = _unit;
			calculated = false;
		}

		/// <summary>
		/// 頻度，相対頻度，確率密度の指定
		/// </summary>
		public HeightDistributionKind Kind
		{
			get{return kind;}
			set{kind = value;}
		}

		/// <summary>
		/// ヒストグラムの最小値
		/// </summary>
		public double Min
		{
			get{return min;}
			set{
				if(min != value)
					calculated = false;
				min = value;
			}
		}

		/// <summary>
		/// ヒストグラムの最大値
		/// </summary>
		public double Max
		{
			get{return max;}
			set
			{
				if(max != value)
					calculated = false;
				max = value;
			}
		}

		/// <summary>
		/// 計算ビン数，2以上の値を入れる．
		/// </summary>
		public int IntervalNumber
		{
			get{return intervalNumber;}
			set
			{
				if(this.intervalNumber != value)
					this.calculated = false;
				if(intervalNumber >= 0)
					intervalNumber = value;
			}
		}

		/// <summary>
		/// worldに出力するときの単位，高校では使われない．四捨五入で誤差が出る
		/// </summary>
		public Unit Unit
		{
			get{return unit;}
			set{
				// Compares references, so any different Unit object marks the result stale, even
				// one with the same settings.
				if((object)unit != (object)value)
					calculated = false;
				unit = value;
			}
		}

		/// <summary>
		/// 計算済みならtrue．
		/// </summary>
		public bool Calculated
		{
			get{return calculated;}
		}

		/// <summary>
		/// 分布の計算
		/// </summary>
		/// <returns></returns>
		public bool Calc(Data3DDouble data)
		{
			double val;

			// Requires at least one bin and Max above Min; otherwise nothing is counted.
			if(this.intervalNumber == 0 || this.max <= this.min)
				return false;

			binValue = new double[this.intervalNumber];

			for(int i=0; i<this.intervalNumber; i++)
				binValue[i] = 0;
			totalValidDataCount = data.TotalValidNumber;
			// With no valid data, the bins are zeroed and true is returned, but Calculated is not
			// set.
			if(totalValidDataCount <= 0)
				return true;
			for(int j=0; j<data.DataNumY; j++)
			{
				for(int i=0; i<data.DataNumX; i++)
				{
					if(data.ZValidOutput(i, j))
					{
						val = data.ZOutput(i, j); 
						// The end bins are open-ended, so every valid value lands in exactly one
						// bin.
						if(val <= IntervalHi(0))
							binValue[0]++;
						else if(val > IntervalLow(this.intervalNumber -1))
							binValue[this.intervalNumber-1]++;
						else
						{
							// This is a linear search over the inner bins, which are half-open
							// (low, hi].
							for(int k=1; k<this.intervalNumber-1; k++)
							{
								if(val > IntervalLow(k) && val <= IntervalHi(k))
								{
									binValue[k]++;
									break;
								}
							}
						}
					}
				}
			}

			calculated = true;
			return true;
		}

		/// <summary>
		/// i番目の要素の最小値．
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public double IntervalLow(int i)
		{
			if(i == 0)
				return Double.NegativeInfinity;
			// Inner bin i starts at Min plus (i-1) widths. For example, Min 0, Max 10 and 7 bins
			// give a width of 2, so bin 1 is (0, 2] and bin 5 is (8, 10].
			return  (max - min) / (intervalNumber - 2) * (i - 1) + min;
		}

		/// <summary>
		/// i番目の要素の最大値
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public double IntervalHi(int i)
		{
			if(i == intervalNumber - 1)
				return Double.PositiveInfinity;
			// For i = 0 this gives Min, which is the upper edge of the open lower bin.
			return  (max - min) / (intervalNumber - 2) * i + min;
		}

		/// <summary>
		/// i番目の要素の中心の値．
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public double GetIntervalValue(int i)
		{
			double val = 0.0;
			// The end bins have no centre, so extreme sentinel values are returned.
			if(i == 0)
				val = Double.MinValue;
			else if(i == intervalNumber-1)
				val = Double.MaxValue;
			else
				val = unit.ConvertFromNone((IntervalHi(i) + IntervalLow(i)) / 2.0);
			return val;
		}

		/// <summary>
		/// i番目の頻度を返す
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public double GetBinValue(int i)
		{
			// Returns Double.MaxValue as a sentinel until Calc has succeeded.
			if(!calculated)
				return Double.MaxValue;
			double val = binValue[i];
			switch (kind)
			{
				case HeightDistributionKind.RelativeFrequency:
					val /= totalValidDataCount;
					break;
				case HeightDistributionKind.ProbabilityDensity:
					// All inner bins have the same width, so bins 1 and 2 give it in output units.
					// For example, 50 hits out of 1000 with width 2 gives 0.05 relative frequency
					// and 0.025 density.
					double width = unit.ConvertFromNone(IntervalLow(2) - IntervalLow(1));
					val /= totalValidDataCount * width;
					break;
			}
			return val;
		}

		/// <summary>
		/// 計算結果をstringで返す．
		/// </summary>
		/// <returns></returns>
		public string GetResultString(bool includeDetail)
		{
			if(!calculated)
				return "";
			string str = "";
			if (includeDetail)
			{
				switch(this.kind)
				{
					case HeightDistributionKind.Frequency:
						str += "Interval, " + unit.FullUnitString + "\tz, " + unit.FullUnitString + "\tFrequency\n";;
						break;
					case HeightDistributionKind.RelativeFrequency:
						str += "Interval, " + unit.FullUnitString + "\tz, " + unit.FullUnitString + "\tRelative Frequency\n";;
						break;
					case HeightDistributionKind.ProbabilityDensity:
						str += "Interval, " + unit.FullUnitString + "\tz, " + unit.FullUnitString + "\tProbability Density\n";;
						break;
				}
			}
			// Each row is the interval, the centre (blank for the end bins) and the value,
			// separated by tabs; E2 is scientific notation with two decimals.
			for(int i=0; i<intervalNumber; i++)
			{
				if(includeDetail)
				{
					if(i == 0)
						str += string.Format("[z <= {0:E2}]\t\t", unit.ConvertFromNone(IntervalHi(i)));
					else if(i == intervalNumber-1)
						str += string.Format("[{0:E2} < z]\t\t", unit.ConvertFromNone(IntervalLow(i)));
					else
						str += string.Format("[{0:E2} < z <= {1:E2}]\t{2:E2}\t", unit.ConvertFromNone(IntervalLow(i)), unit.ConvertFromNone(IntervalHi(i)), this.GetIntervalValue(i));
				}
				str += string.Format("{0:E2}\n", GetBinValue(i));
			}
			return str;
		}

		/// <summary>
		/// 計算結果をstringで返す．
		/// </summary>
		/// <returns></returns>
		public string GetResultStirngForGnuplot()
		{
			if(!calculated)
				return "";
			string str = "";
			// Skips the open end bins, whose centres are sentinels, leaving tab-separated centre
			// and value pairs.
			for(int i=1; i<intervalNumber-1; i++)
			{
				str += string.Format("{0:E2}\t", GetIntervalValue(i));
				str += string.Format("{0:E2}\n", GetBinValue(i));
			}
			return str;
		}
	}
}

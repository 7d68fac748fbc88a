/*
 * Estimates, from a height map, the area that lies at or above a given height. The constructor
 * samples the source at cell centers, keeps the valid values sorted highest first, and lets each
 * one stand for one cell of PitchX*PitchY area. GetHigherArea counts the values at or above a
 * height and interpolates linearly between neighbouring distinct values.
 */
using System;
using System.Windows.Forms;

using QuariVex.Data3D;
using Unit = QuariVex.MyMath.Unit;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 高さとその高さ以上の面積を考えます
	/// 使い方
	///		HeightAreaAnalyzer(data3D);で初期化
	///		GetHigherArea(double[] area, double[] height);で結果を得る．
	/// </summary>
	public class HeightAreaAnalyzer
	{
		private double[] data;
		private double dataMax;
		private double dataMin;
		private double areaPerData;
		public const int MIN_DATA_NUM = 5;

		/// <summary>
		/// データの最大値
		/// </summary>
		public double DataMax
		{
			get{return dataMax;}
		}

		/// <summary>
		/// データの最小値
		/// </summary>
		public double DataMin
		{
			get{return dataMin;}
		}

		/// <summary>
		/// dataから
		/// 高さとその高さ以上の面積を考える
		/// 使い方
		///		HeightAreaAnalyzer(data3D);で初期化
		///		GetHigherArea(double[] area, double[] height);で結果を得る
		///	NaNは読み飛ばされます
		/// </summary>
		/// <param name="_data"></param>
		public HeightAreaAnalyzer(Data3DDouble _data)
		{
			// One cell fewer per axis, because each value is read halfway between two source
			// points.
			Data3DDouble data = new Data3DDouble(_data.DataNumX - 1, _data.DataNumY - 1, _data.PitchX, _data.PitchY);
			int minXDef = data.LowerBoundX;
			int maxXDef = data.UpperBoundX;
			int minYDef = data.LowerBoundY;
			int maxYDef = data.UpperBoundY;
			for(int j=minYDef; j <= maxYDef; j++)
			{
				double y = j + 0.5;
				for(int i=minXDef; i <= maxXDef; i++)
				{
					double x = i + 0.5;
					if(_data.ZValidOutput(x, y))
					{
						data[i, j] = _data.ZOutput(x, y);
						data.ZValidInput(i, j, true);
					}
					else
						data.ZValidInput(i, j, false);
				}
			}

			int dataNum = data.TotalValidNumber;
			// With fewer than MIN_DATA_NUM valid cells, data stays null and DataMax and DataMin
			// stay 0.
			if(dataNum < MIN_DATA_NUM)
				return;
			this.data = new double[dataNum];
			for(int j=minYDef, num=0; j <= maxYDef; j++)
			{
				for(int i=minXDef; i <= maxXDef; i++)
				{
					if(data.ZValidOutput(i, j))
					{
						this.data[num] = data[i, j];
						num++;
					}
				}
			}
			// Descending order lets a scan stop at the first value below a height.
			this.DataSort();
			areaPerData = data.PitchX * data.PitchY;
			dataMax = data.MaxZ;
			dataMin = data.MinZ;
		}

		private void DataSort()
		{
			Array.Sort(this.data);
			Array.Reverse(this.data);
		}

		/// <summary>
		/// 面積と高さの情報を折れ線にした，高さの範囲はdataMaxとdataMin
		/// </summary>
		/// <param name="area">面積 double配列</param>
		/// <param name="height">高さ double配列</param>
		/// <returns></returns>
		public bool GetHigherArea(double[] area, double[] height)
		{
			// Returns false and leaves both arrays untouched when the lengths differ, the range is
			// flat, fewer than two points are asked for, or there are too few data.
			if(area.Length != height.Length || dataMax <= dataMin || area.Length <= 1 || data.Length <= MIN_DATA_NUM)
				return false;

			int n = area.Length;
			double dH = (dataMax - dataMin) / (n-1);
			int num = 0;
			// Goes from the top height down, so heights fall while indexes into the descending
			// data rise and num carries the scan forward. For example, min 0, max 10 and n 5 give
			// heights 10, 7.5, 5, 2.5 and 0.
			for(int i=area.Length-1; i>=0; i--)
			{
				double h = dataMin + dH * i;
				area[i] = GetHigherArea(h, ref num);
				height[i] = h;
			}
			return true;
		}

		/// <summary>
		/// 深さhの等高線で囲われた領域の面積を返す．
		/// </summary>
		/// <param name="height"></param>
		/// <returns></returns>
		public double GetHigherArea(double height)
		{
			int num = 0;
			return GetHigherArea(height, ref num);
		}

		/// <summary>
		/// 等高線で囲われた領域の面積を求める
		///  わからなかったらソースを見て
		/// </summary>
		/// <param name="height"></param>
		/// <param name="i0">dataのIndex，大きくなってゆくのが前提</param>
		/// <returns></returns>
		private double GetHigherArea(double height, ref int i0)
		{
			if(height >= dataMax)
				return 0.0;
			if(height <= dataMin)
				return data.Length * areaPerData;
			double h0 = double.MaxValue;
			double h1 = double.MaxValue;
			int i;
			// The scan starts at i0, so a shared i0 is only valid while the heights passed with it
			// do not rise.
			for(i = i0; i < data.Length; i++)
			{
				if(data[i] < height)
					break;
			}
			if(i-1 < 0)
			{
				i0 = i;
				return 0.0;
			}
			if(i >= data.Length)
				return data.Length * areaPerData;

			h0 = data[i-1];
			while(data[i] == h0)
			{
				i++;
				if(i >= data.Length)
				{
					i0 = i;
					return 0.0;
				}
			}
			// Leaves i0 on the last value at or above height, so the next lower height resumes
			// from there.
			i0 = i-1;

			h1 = data[i];
			while(data[i] == h1)
			{
				i++;
				if(i >= data.Length)
					break;
			}
			int l_area = i - 1;
			double y2 = i0 * areaPerData;
			double y1 = l_area * areaPerData;
			// This is the line through (h0, i0 cells) and (h1, l_area cells), evaluated at height.
			// For example, with data 9, 7, 5, 5, 3, one unit of area per cell and height 6: i0 is
			// 1, h0 is 7, h1 is 5 and l_area is 3, giving grad -1, intercept 8 and area 2.
			double grad = (y2 - y1) / (h0 - h1);
			double intercept = y2 - grad * h0;
			return grad * height + intercept;
		}
	}
}

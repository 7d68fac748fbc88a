/*
 * Holds one complex sequence of 2^n samples in two parallel arrays and transforms it in place with
 * a radix-2 FFT. Callers fill it with Input, call CalcFFT or CalcInvFFT, then read values back
 * with GetRealPart and GetImaginaryPart. Both calc methods overwrite the same arrays. The shared
 * IsDCCompCenter and Normalize settings decide the half swap and the scaling applied around the
 * common Transform routine.
 */
using System;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 1次元FFT変換（基数2のCooley-Tukey法）を行います．
	/// 使用方法：
	///		1.コンストラクタに標本数(2のべき乗分)と標本の幅を指定する．
	///		2.Input関数でデータを代入する．
	///		3.CalcFFT（逆変換はCalcInvFFT）を呼ぶ．
	///		4.GetRealPart, GetImaginaryPartでデータを取り出す．
	/// IsDCCompCenterがtrueのとき，変換結果は直流成分が標本数/2番目に来るよう並べ替えられ，
	/// 逆変換の入力も同じ並びとみなす．
	/// NormalizeがNoneなら正・逆変換とも規格化しない．OneDividedBySqrtDataNumなら
	/// 正・逆変換とも1/sqrt(標本数)倍する（往復で元に戻る）．
	/// </summary>
	public class FFT1D
	{
		private double[] realPart;
		private double[] imaginaryPart;
		private int dataLen;
		private double dataInterval;
		private bool isDCCompCenter = true;		//直流成分が中央ならtrue, 端っこならfalse
		private FFTNormaizer normalize = FFTNormaizer.OneDividedBySqrtDataNum;

		/// <summary>
		/// コンストラクタ．同時に配列の確保も行う．
		/// </summary>
		/// <param name="_dataLengthEx">標本数を2のべき乗分(指数)で指定, 10だと1024個分</param>
		/// <param name="_dataInterval">標本の連続点間隔[m]</param>
		public FFT1D(int _dataLengthEx, double _dataInterval)
		{
			// The length is 2 raised to the given exponent: 10 gives 1024, and 0 or a negative
			// exponent leaves 1.
			dataLen = 1;
			for(int i=0; i<_dataLengthEx; i++)
				dataLen*=2;
			dataInterval = _dataInterval;
			realPart = new double[dataLen];
			imaginaryPart = new double[dataLen];
		}

		/// <summary>
		/// 直流成分が中央にあるならtrue, 端っこならfalse
		/// </summary>
		public bool IsDCCompCenter
		{
			get{return isDCCompCenter;}
			set{isDCCompCenter = value;}
		}

		public FFTNormaizer Normalize
		{
			get{return normalize;}
			set{normalize = value;}
		}

		/// <summary>
		/// 複素数値データを数列のi番目に入力
		/// </summary>
		public void Input(int i, double valRealPart, double valImaginaryPart)
		{
			realPart[i] = valRealPart;
			imaginaryPart[i] = valImaginaryPart;
		}

		/// <summary>
		/// i番目の実数部を返します．
		/// </summary>
		public double GetRealPart(int i)
		{
			return realPart[i];
		}

		/// <summary>
		/// i番目の虚数部を返します．
		/// </summary>
		public double GetImaginaryPart(int i)
		{
			return imaginaryPart[i];
		}

		/// <summary>
		/// 離散フーリエ変換を行います．
		/// </summary>
		public bool CalcFFT()
		{
			Transform(false);
			if(isDCCompCenter)
				Swap();
			return true;
		}

		/// <summary>
		/// 逆離散フーリエ変換を行います．
		/// </summary>
		public bool CalcInvFFT()
		{
			// Swapping before the inverse transform undoes the swap CalcFFT did after the forward
			// one, so a centred spectrum comes back in natural order.
			if(isDCCompCenter)
				Swap();
			Transform(true);
			return true;
		}

		/// <summary>
		/// 前半と後半を入れ替える（直流成分を中央へ，または中央から端へ）
		/// </summary>
		private void Swap()
		{
			// Exchanging index i with i+N/2 moves the DC term from 0 to N/2; for N=8 the pairs are
			// 0↔4, 1↔5, 2↔6 and 3↔7. Applying it twice restores the original order.
			int half = dataLen / 2;
			for(int i=0; i<half; i++)
			{
				double r = realPart[i]; realPart[i] = realPart[i + half]; realPart[i + half] = r;
				double m = imaginaryPart[i]; imaginaryPart[i] = imaginaryPart[i + half]; imaginaryPart[i + half] = m;
			}
		}

		/// <summary>
		/// 正変換は exp(-2πi kn/N)，逆変換は exp(+2πi kn/N) を掛けて和をとる
		/// </summary>
		private void Transform(bool inv)
		{
			int n = dataLen;
			// ビット反転の並べ替え
			for(int i=1, j=0; i<n; i++)
			{
				// j carries the bit-reversed value of i, clearing carried bits from the top down;
				// for N=8, i = 1, 2, 3 give j = 4, 2, 6. Swapping only when i<j exchanges each
				// pair once.
				int bit = n >> 1;
				for(; (j & bit) != 0; bit >>= 1)
					j ^= bit;
				j |= bit;
				if(i < j)
				{
					double r = realPart[i]; realPart[i] = realPart[j]; realPart[j] = r;
					double m = imaginaryPart[i]; imaginaryPart[i] = imaginaryPart[j]; imaginaryPart[j] = m;
				}
			}
			// バタフライ演算
			for(int len=2; len<=n; len<<=1)
			{
				double ang = 2.0 * Math.PI / len * (inv ? 1.0 : -1.0);
				for(int i=0; i<n; i+=len)
				{
					for(int k=0; k<len/2; k++)
					{
						double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
						int p = i + k, q = i + k + len / 2;
						// t is the second-half value times the twiddle, and the pair becomes p+t
						// and p−t. q is written before p because its new value needs the old p.
						double tr = realPart[q] * wr - imaginaryPart[q] * wi;
						double ti = realPart[q] * wi + imaginaryPart[q] * wr;
						realPart[q] = realPart[p] - tr;
						imaginaryPart[q] = imaginaryPart[p] - ti;
						realPart[p] += tr;
						imaginaryPart[p] += ti;
					}
				}
			}
			// Only OneDividedBySqrtDataNum scales. With any other setting, a forward pass followed
			// by an inverse pass returns the input multiplied by N.
			if(normalize == FFTNormaizer.OneDividedBySqrtDataNum)
			{
				double c = 1.0 / Math.Sqrt(n);
				for(int i=0; i<n; i++)
				{
					realPart[i] *= c;
					imaginaryPart[i] *= c;
				}
			}
		}
	}
}

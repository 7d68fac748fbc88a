using System;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	/// <summary>
	/// 2次元FFT変換を行います．
	/// 使用方法：
	///		1.コンストラクタに標本数(2のべき乗分)と標本の幅を指定する．
	///		2.Input関数でデータを代入する．
	///		3.CalcFFTを呼ぶ．
	///		4.データを取り出す．
	///			1：realPart, imaginaryPart，Amplitudeを取り出す．ただしは，正しく周波数成分になっておらず標本数分値が切り替えられている
	///			2：周波数を直接指定しる．
	/// </summary>
	public class FFT2D
	{
		//変数
		private double[,] realPart;
		private double[,] imaginaryPart;

		/// <summary>
		/// The exponent fields hold the power of two; the matching length fields hold 2 to that
		/// power, so 10 gives 1024 samples.
		/// </summary>
		private int dataLenExX = 1;
		private int dataLenX = 2;
		private int dataLenExY = 1;
		private int dataLenY = 2;
		private double dataIntervalX;
		private double dataIntervalY;
		private bool isDCCompCenter = true;		//直流成分が中央ならtrue, 端っこならfalse
		private FFTNormaizer normalize = FFTNormaizer.OneDividedBySqrtDataNum;

		//関数
		/// <summary>
		/// コンストラクタ．同時に配列の確保も行う．
		/// </summary>
		/// <param name="_dataLengthExX">FFT対象X方向の標本数を2のべき乗分(指数)で指定, _dataLengthExY=10だと1024個分</param>
		/// <param name="_dataLengthExY">FFT対象Y方向の標本数を2のべき乗分(指数)で指定</param>
		/// <param name="_dataIntervalX">標本の連続点間隔[m]</param>
		/// <param name="_dataIntervalY">標本の連続点間隔[m]</param>
		public FFT2D(int _dataLengthExX, int _dataLengthExY, double _dataIntervalX, double _dataIntervalY)
		{
			dataLenExX = _dataLengthExX;
			dataLenExY = _dataLengthExY;

			// Doubling in a loop rather than shifting; an exponent of 0 leaves a length of 1 and a
			// negative exponent also leaves 1.
			dataLenX = 1;
			for(int i=0; i<dataLenExX; i++)
				dataLenX*=2;
			dataLenY = 1;
			for(int i=0; i<dataLenExY; i++)
				dataLenY*=2;

			dataIntervalX = _dataIntervalX;
			dataIntervalY = _dataIntervalY;

			// Arrays are indexed [x, y] and sized once here; every later copy assumes inputs are
			// at least dataLenX by dataLenY.
			realPart = new double[dataLenX, dataLenY];
			imaginaryPart = new double[dataLenX, dataLenY];

		}

		//プロパティ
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

		//関数:FFT
		private bool CalcFFTMain(bool inv)
		{
			//X方向FFT
			FFT1D fft1DX = new FFT1D(dataLenExX, dataIntervalX);
			// Each 1D pass must carry the same centring and normalisation as this object, or the
			// row and column passes would disagree.
			fft1DX.IsDCCompCenter = isDCCompCenter;
			fft1DX.Normalize = normalize;
			// Rows are transformed first, then columns, in place; the separable 2D transform needs
			// both passes over the same arrays.
			for(int y=0; y<dataLenY; y++)
			{
				Copy2Dto1DFFT_X(fft1DX, y);
				if(!inv)
					fft1DX.CalcFFT();
				else
					fft1DX.CalcInvFFT();
				Copy1DFFTto2D_X(fft1DX, y);
			}
			
			//Y方向FFT
			FFT1D fft1DY = new FFT1D(dataLenExY, dataIntervalY);
			fft1DY.IsDCCompCenter = isDCCompCenter;
			fft1DY.Normalize = normalize;
			for(int x=0; x<dataLenX; x++)
			{
				Copy2Dto1DFFT_Y(fft1DY, x);
				if(!inv)
					fft1DY.CalcFFT();
				else
					fft1DY.CalcInvFFT();
				Copy1DFFTto2D_Y(fft1DY, x);
			}
			// Always returns true; the result of the 1D transforms is not checked.
			return true;

		}

		/// <summary>
		/// 計算を行う．この関数を呼び出すまでInput()関数を呼び，値を入力する．
		/// </summary>
		/// <returns></returns>
		public bool CalcFFT()
		{
			return CalcFFTMain(false);
		}

		/// <summary>
		/// 計算を行う．値を入力する．2次元配列はFFT2D generateと同じDataNumX, DataNumYで指定する．
		/// </summary>
		/// <param name="_realPart"></param>
		/// <returns></returns>
		public bool CalcFFT(double[,] _realPart)
		{
			// Only the first dataLenX by dataLenY values are read; a smaller array throws, a
			// larger one is silently cropped.
			for(int y=0; y<dataLenY; y++)
			{
				for(int x=0; x<dataLenX; x++)
				{
					realPart[x, y] = _realPart[x, y];
					// Imaginary part is zeroed so results from an earlier call do not leak into a
					// real-only input.
					imaginaryPart[x, y] = 0.0;
				}
			}
			return CalcFFTMain(false);
		}

		/// <summary>
		/// 計算を行う．値を入力する．2次元配列はFFT2D generateと同じDataNumX, DataNumYで指定する．
		/// </summary>
		/// <param name="_realPart"></param>
		/// <returns></returns>
		public bool CalcFFT(double[,] _realPart, double[,] _imaginaryPart)
		{
			for(int y=0; y<dataLenY; y++)
			{
				for(int x=0; x<dataLenX; x++)
				{
					realPart[x, y] = _realPart[x, y];
					imaginaryPart[x, y] = _imaginaryPart[x, y];
				}
			}
			return CalcFFTMain(false);
		}

		/// <summary>
		/// 逆離散フーリエ変換を行います．
		/// この関数を呼び出すまでInput()関数を呼び，値を入力しておく．
		/// </summary>
		/// <returns></returns>
		public bool CalcInvFFT()
		{
			return CalcFFTMain(true);
		}

		/// <summary>
		/// 括弧内に入力された配列を逆FFT変換する．実数部のみ．
		/// </summary>
		/// <param name="realPart"></param>
		/// <returns></returns>
		public bool CalcInvFFT(double[,] _realPart)
		{
			for(int y=0; y<dataLenY; y++)
			{
				for(int x=0; x<dataLenX; x++)
				{
					realPart[x, y] = _realPart[x, y];
					imaginaryPart[x, y] = 0.0;
				}
			}
			return CalcFFTMain(true);
		}

		/// <summary>
		/// 括弧内に入力された配列を逆FFT変換する．実数部，虚数部のみ．
		/// </summary>
		/// <param name="realPart"></param>
		/// <param name="imaginaryPart"></param>
		/// <returns></returns>
		public bool CalcInvFFT(double[,] _realPart, double[,] _imaginaryPart)
		{
			for(int y=0; y<dataLenY; y++)
			{
				for(int x=0; x<dataLenX; x++)
				{
					realPart[x, y] = _realPart[x, y];
					imaginaryPart[x, y] = _imaginaryPart[x, y];
				}
			}
			return CalcFFTMain(true);
		}

		/// <summary>
		///　FFT計算をすべくX方向の2次元データを1次元配列に代入A．
		/// </summary>
		/// <param name="fft1DX"></param>
		/// <param name="y"></param>
		private void Copy2Dto1DFFT_X(FFT1D fft1DX, int y)
		{
			for(int x=0; x<dataLenX; x++)
			{
				fft1DX.Input(x, realPart[x, y], imaginaryPart[x, y]);
			}
		}

		//FFT計算をすべくX方向の2次元データを1次元配列に代入B．
		private void Copy1DFFTto2D_X(FFT1D fft1DX, int y)
		{
			for(int x=0; x<dataLenX; x++)
			{
				realPart[x, y] = fft1DX.GetRealPart(x);
				imaginaryPart[x, y] = fft1DX.GetImaginaryPart(x);
			}
		}

		//FFT計算をすべくY方向の2次元データを1次元配列に代入A．
		private void Copy2Dto1DFFT_Y(FFT1D fft1DY, int x)
		{
			for(int y=0; y<dataLenY; y++)
			{
				fft1DY.Input(y, realPart[x, y], imaginaryPart[x, y]);
			}
		}

		//FFT計算をすべくY方向の2次元データを1次元配列に代入B．
		private void Copy1DFFTto2D_Y(FFT1D fft1DY, int x)
		{
			for(int y=0; y<dataLenY; y++)
			{
				realPart[x, y] = fft1DY.GetRealPart(y);
				imaginaryPart[x, y] = fft1DY.GetImaginaryPart(y);
			}
		}

		/// <summary>
		/// valの複素数値データを数列の(x, y)番目に入力
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="val"></param>
		public void Input(int x, int y, double valRealPart, double valImaginaryPart)
		{
			realPart[x,y] = valRealPart;
			imaginaryPart[x,y] = valImaginaryPart;
		}

		/// <summary>
		/// (x, y)番目の周波数を得ます
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		public double GetFreqX(int x)
		{
			double freq = 1;
			// With DC centred, index dataLenX/2 is zero frequency and the result is the absolute
			// distance from it; e.g. 1024 samples at 1e-6 m, index 512 gives 0 and index 0 gives
			// 512/1e-6/1024 = 5e5 per metre.
			if(this.isDCCompCenter)
				freq = Math.Abs((this.dataLenX / 2 - x)) / dataIntervalX / this.dataLenX;
			else
				freq = 1.0 / dataIntervalX * x / dataLenX;
			return freq;
		}

		/// <summary>
		/// (x, y)番目の周波数を得ます
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		public double GetFreqY(int y)
		{
			double freq = 1;
			if(this.isDCCompCenter)
				freq = Math.Abs((this.dataLenY / 2 - y)) / dataIntervalY / this.dataLenY;
			else
				freq = 1.0 / dataIntervalY * y / dataLenY;
			return freq;
		}

		/// <summary>
		/// (i, j)番目の座標を返します．
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		public double GetX(int i)
		{
			// Coordinates start at 0 for index 0; no origin offset is applied.
			return dataIntervalX * i;
		}

		/// <summary>
		/// (i, j)番目の座標を返します．
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		public double GetY(int i)
		{
			return dataIntervalY * i;
		}

		/// <summary>
		/// (x,y)番目の実数部を返します．
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public double GetRealpart(int x, int y)
		{
			return realPart[x, y];
		}

		/// <summary>
		/// (x, y)番目の虚数部を返します．
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public double GetImaginaryPart(int x, int y)
		{
			return imaginaryPart[x, y];
		}

		/// <summary>
		/// (x, y)番目の大きさを返します．
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public double GetAmplitude(int x, int y)
		{
			double real = realPart[x, y];
			double img = imaginaryPart[x, y];
			return Math.Sqrt(real*real + img*img);
		}
	}
}

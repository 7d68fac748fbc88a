using System;
using QuariVex.Data3D;
namespace QuariVex.SurfFilter
{/// <summary>
/// ガウシアンフィルタを提供する抽象クラス
/// </summary>
	public abstract class GaussianFilter
	{
		#region グローバル変数
		#region グローバル変数　private class GaussianMatrix
		/// <summary>
		/// ガウシアン行列クラス
		/// </summary>
		private class GaussianMatrix
		{
			/// <summary>
			/// ガウシアン行列
			/// </summary>
			private double[,] Matrix;
			/// <summary>
			/// X方向のカットオフ
			/// </summary>
			private int sizeX;
			/// <summary>
			/// Y方向のカットオフ
			/// </summary>
			private int sizeY;
			/// <summary>
			/// カットオフ波長
			/// </summary>
			private double lambda;
			/// <summary>
			/// Gaussian係数
			/// </summary>
			private const double Beta = 0.2206D;


			/// <summary>
			/// カットオフ波長を返すプロパティ
			/// </summary>
			public double Lambda
			{
				get { return this.lambda; }
			}

			/// <summary>
			/// X方向のデータ点数を返すプロパティ
			/// </summary>
			public int DataNumX
			{
				get { return this.sizeX; }
			}

			/// <summary>
			/// Y方向のデータ点数を返すプロパティ
			/// </summary>
			public int DataNumY
			{
				get { return this.sizeY; }
			}

			/// <summary>
			/// インデックサ
			/// </summary>
			/// <param name="indexX">X方向のインデックス（ゼロ基準）</param>
			/// <param name="indexY">Y方向のインデックス（ゼロ基準）</param>
			/// <returns></returns>
			public double this[int indexX,int indexY]
			{
				// The stored matrix is offset by sizeX/sizeY so callers index the kernel from
				// -sizeX..sizeX and -sizeY..sizeY with the centre at [0,0]; an index outside that
				// range throws.
				get { return this.Matrix[indexX + this.sizeX,indexY + this.sizeY]; }
				set {this.Matrix[indexX + this.sizeX,indexY + this.sizeY] = value;}
			}
			#endregion

			#region public GaussianMatrix(double Lambda,Data3DDouble data)
			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="Lambda">カットオフ波長</param>
			/// <param name="data">元データ</param>
			public GaussianMatrix(double Lambda,Data3DDouble data)
			{
				this.lambda = Lambda;
				if (data.DataNumX <= 1)
				{//1行のみの場合
					this.sizeX = 0;
					// With a single row the kernel is one-dimensional along Y; sizeX = 0 gives a
					// 1-wide kernel in X. The half-width is the truncated count of pitches in one
					// cutoff, e.g. lambda 0.8, pitch 0.1 gives sizeY 8 and a 17-point kernel.
					this.sizeY = (int)(this.Lambda / data.PitchY);
				}
				else if(data.DataNumY <= 1)
				{//1列のみの場合
					this.sizeX = (int)(this.Lambda / data.PitchX);
					this.sizeY = 0;
				}
				else
				{
					this.sizeX = (int)(this.Lambda / data.PitchX);
					this.sizeY = (int)(this.Lambda / data.PitchY);
				}
				this.Generate(this.Lambda,data.PitchX,data.PitchY);
			}
			#endregion

			#region private void Generate(double lambda,double PitchX,double PitchY)
			/// <summary>
			/// ガウシアン行列を生成する
			/// </summary>
			/// <param name="lambda">カットオフ</param>
			/// <param name="PitchX">X方向のピッチ</param>
			/// <param name="PitchY">Y方向のピッチ</param>
			private void Generate(double lambda, double PitchX, double PitchY)
			{
				// Allocates 2*size+1 per axis so the kernel spans one full cutoff wavelength on
				// each side of the centre.
				this.Matrix = new double[2 * this.sizeX + 1,2 * this.sizeY + 1];
				double weight = 0;
				for (int j = -this.sizeY;j <= this.sizeY;j++)
				{
					for (int i = -this.sizeX;i <= this.sizeX;i++)
					{
						double x = Math.Pow(i * PitchX / lambda,2.0D);
						double y = Math.Pow(j * PitchY / lambda,2.0D);
						// Gaussian weight exp(-pi*(r/lambda)^2/Beta) with Beta = 0.2206; the
						// constant factor in front cancels in the normalisation below.
						this[i,j] = Math.Exp(- Math.PI * (x + y) / GaussianMatrix.Beta)
							/ (GaussianMatrix.Beta * Math.Pow(lambda,2.0D));
						// The running sum is needed because the truncated kernel does not sum to
						// exactly one.
						weight += this[i,j];
					}
				}
				//重みの正規化
				for (int j = -this.sizeY;j <= this.sizeY;j++)
				{
					for (int i = -this.sizeX;i <= this.sizeX;i++)
					{
						// Dividing by the total makes the weights sum to 1, so a flat surface
						// passes through the long-wave output unchanged.
						this[i, j] /= weight;
					}
				}
			}
			#endregion

		}
		#endregion

		#region Static Method
		/// <summary>
		/// ガウシアンフィルタを直接適応する
		/// </summary>
		/// <param name="Original">適用データ３次元配列形式</param>
		/// <param name="LongWaveLenComp">長波長成分格納用３次元配列</param>
		/// <param name="ShortWaveLenComp">短波長</param>
		/// <param name="lambda">カットオフ波長</param>
		/// <param name="IsPeriodicBoundary">周期境界条件適用の有無（true or false）</param>
		/// <returns>正常に計算出来たかどうかの判定（true or false）</returns>
		public static bool ApplyDirect(
			Data3DDouble Original,
			Data3DDouble LongWaveLenComp,Data3DDouble ShortWaveLenComp,
			double lambda,bool IsPeriodicBoundary)
		{
			#region ガウシアン行列生成　エラーチェック等
			// The kernel is built from Original's pitches, so the input must carry valid
			// PitchX/PitchY before this call.
			GaussianMatrix gm = new GaussianMatrix(lambda,Original);
			// Fails before any output is allocated when the data are narrower than one full kernel
			// in either direction.
			if (!SizeErrorCheck(gm,Original))
			{//エラーチェック
				return false;
			}
			// 出力用配列を割当てる
			AllocateOutoputArray(Original, LongWaveLenComp, ShortWaveLenComp,gm, IsPeriodicBoundary);
			#endregion

			//1行もしくは1列の場合は即座に終了する
			if (gm.DataNumX < 0 || gm.DataNumY < 0)
			{
				// Assigning the parameter only rebinds the local reference; the caller's
				// LongWaveLenComp object is not replaced by this line.
				LongWaveLenComp = Original.Clone();
			}
			else if (!IsPeriodicBoundary)
			{
				// たたみ込み演算を行う
				if (!Convolution(Original, LongWaveLenComp,gm))
				{
					return false;
				}
			}
			else
			{
				// たたみ込み演算を行う
				if (!ConvolutionPeroidicBoundary(Original, LongWaveLenComp,gm))
				{
					return false;
				}
			}
			// 短波長成分を計算
			CalcShortWaveLenCompo(Original, LongWaveLenComp, ShortWaveLenComp,gm, IsPeriodicBoundary);

			// Commentを合わせる
			ShortWaveLenComp.Comment = LongWaveLenComp.Comment = Original.Comment;

			// Comments are copied only on success; every early false return leaves the outputs
			// allocated but partly filled.
			return true;	// 問題なく実行したので正常終了
		}

		/// <summary>
		/// ガウシアンフィルタを直接適応する（V2.5.3以前との互換用、ShortWaveLenCompを計算しない）
		/// </summary>
		/// <param name="Original">適用データ３次元配列形式</param>
		/// <param name="LongWaveLenComp">長波長成分格納用３次元配列</param>
		/// <param name="lambda">カットオフ波長</param>
		/// <param name="IsPeriodicBoundary">周期境界条件適用の有無（true or false）</param>
		/// <returns>正常に計算出来たかどうかの判定（true or false）</returns>
		public static bool ApplyDirectLongWave(
			Data3DDouble Original,
			Data3DDouble LongWaveLenComp, double lambda,
			bool IsPeriodicBoundary)
		{
			// The short-wave part is still computed into a throwaway object, so the cost equals a
			// full ApplyDirect.
			return ApplyDirect(Original,
							   LongWaveLenComp,
							   new Data3DDouble(),
							   lambda,
							   IsPeriodicBoundary);
		}

		/// <summary>
		/// ガウシアンフィルタを直接適応する　（V2.5.3以前との互換用、ShortWaveLenCompを計算しない）
		/// </summary>
		/// <param name="Data">適用データ３次元配列形式</param>
		/// <param name="lambda">カットオフ波長</param>
		/// <param name="IsPeriodicBoundary">周期境界条件適用の有無（true or false）</param>
		/// <returns>正常に計算出来たかどうかの判定（true or false）</returns>
		public static bool ApplyDirectLongWave(
			Data3DDouble Data, double lambda, bool IsPeriodicBoundary)
		{
			Data3DDouble ShortWaveLenComp = new Data3DDouble();
			Data3DDouble LongWaveLenComp  = new Data3DDouble();
			//長波長成分を計算
			if (!ApplyDirect(Data,
							 LongWaveLenComp, ShortWaveLenComp,
							 lambda, IsPeriodicBoundary))
			{
				return false;
			}
			// Data is passed by value, so the result is copied into the caller's object.
			LongWaveLenComp.CopyTo(Data);
			return true;
		}

		/// <summary>
		/// ガウシアンフィルタを直接適応する　
		/// </summary>
		/// <param name="Original">適用データ３次元配列形式</param>
		/// <param name="ShortWaveLenComp">短波長成分格納用３次元配列</param>
		/// <param name="lambda">カットオフ波長</param>
		/// <param name="IsPeriodicBoundary">周期境界条件適用の有無（true or false）</param>
		/// <returns>正常に計算出来たかどうかの判定（true or false）</returns>
		public static bool ApplyDirectShortWave(
			Data3DDouble Original,
			Data3DDouble ShortWaveLenComp, double lambda,
			bool IsPeriodicBoundary)
		{
			return ApplyDirect(Original,
							   new Data3DDouble(),
							   ShortWaveLenComp,
							   lambda,
							   IsPeriodicBoundary);
		}

		/// <summary>
		/// ガウシアンフィルタを直接適応する
		/// </summary>
		/// <param name="Data">適用データ３次元配列形式</param>
		/// <param name="lambda">カットオフ波長</param>
		/// <param name="IsPeriodicBoundary">周期境界条件適用の有無（true or false）</param>
		public static bool ApplyDirectShortWave(
			Data3DDouble Data, double lambda, bool IsPeriodicBoundary)
		{
			Data3DDouble ShortWaveLenComp = new Data3DDouble();
			Data3DDouble LongWaveLenComp  = new Data3DDouble();
			//長波長成分を計算
			if (!ApplyDirect(Data,
							 LongWaveLenComp, ShortWaveLenComp,
							 lambda, IsPeriodicBoundary))
			{
				return false;
			}
			// As above, the result is copied into the caller's object.
			ShortWaveLenComp.CopyTo(Data);
			return true;
		}

		/// <summary>
		/// 計算可能な最大の長波長を返す
		/// </summary>
		/// <param name="Data">適用データ３次元配列形式</param>
		/// <returns>最大の長波長</returns>
		public static double GetMaxLambda(Data3DDouble Data)
		{
			double ret = double.MaxValue;
			if (Data.DataNumX <= 1 && Data.DataNumY <= 1)
			{//１行１列の場合
				// A single point can be filtered with any cutoff because both kernel half-widths
				// are zero.
				return double.MaxValue;
			}
			if(Data.DataNumX <= 1)
			{//１行のみの場合
				// Uses integer division, e.g. 101 points at pitch 0.1 give (50 - 1) * 0.1 = 4.9.
				// Fewer than four points makes the result zero or negative.
				ret = (Data.DataNumY / 2 - 1) * Data.PitchY;
			}
			else if (Data.DataNumY <= 1)
			{//１列のみの場合
				ret = (Data.DataNumX / 2 - 1) * Data.PitchX;
			}
			else
			{
				double limitX = (Data.DataNumX / 2 - 1) * Data.PitchX;
				double limitY = (Data.DataNumY / 2 - 1) * Data.PitchY;
				// In 2D the smaller axis limit bounds the usable cutoff.
				ret = (limitX <= limitY) ? limitX : limitY;
			}
			return ret;
		}

		/// <summary>
		/// ガウシアンフィルタ適応前のエラーチェック
		/// </summary>
		/// <param name="gm">Gaussianクラス</param>
		/// <param name="Original">適用データ（3次元配列）</param>
		/// <returns></returns>
		private static bool SizeErrorCheck(GaussianMatrix gm,Data3DDouble Original)
		{
			// Each axis needs at least 2*size+1 points so the trimmed output keeps at least one
			// point.
			if (Original.DataNumX < 2 * gm.DataNumX + 1 || Original.DataNumY < 2 * gm.DataNumY + 1)
			{	// データが所定のカットオフ波長を精度良く計算できない場合
				return false;
			}
			return true;
		}

		/// <summary>
		/// 出力配列を適切な大きさで確保する
		/// </summary>
		/// <param name="Original">適用データ３次元配列形式</param>
		/// <param name="LongWaveLenComp">長波長成分格納用３次元配列</param>
		/// <param name="ShortWaveLenComp">短波長成分格納用３次元配列</param>
		/// <param name="IsPeriodicBondary">周期境界適用の有無</param>
		private static void AllocateOutoputArray(
			Data3DDouble Original, Data3DDouble LongWaveLenComp, Data3DDouble ShortWaveLenComp,GaussianMatrix gm,
			bool IsPeriodicBondary)
		{
			// Periodic output keeps the input size; otherwise size points are trimmed from each
			// edge per axis, because those points lack a full neighbourhood.
			if (IsPeriodicBondary)
			{	// 周期境界条件を用いる場合
				// X方向、Y方向データ点数、ピッチが同じになる
				LongWaveLenComp.Create(Original.DataNumX, Original.DataNumY, Original.PitchX, Original.PitchY);
				ShortWaveLenComp.Create(Original.DataNumX, Original.DataNumY, Original.PitchX, Original.PitchY);
			}
			else
			{	// 周期境界条件を用いない場合
				// X方向、Y方向データ点数、ピッチが狭くなる
				LongWaveLenComp.Create(Original.DataNumX - 2 * gm.DataNumX, Original.DataNumY - 2 * gm.DataNumY, Original.PitchX, Original.PitchY);
				ShortWaveLenComp.Create(Original.DataNumX - 2 * gm.DataNumX, Original.DataNumY - 2 * gm.DataNumY, Original.PitchX, Original.PitchY);
			}
		}

		/// <summary>
		/// たたみ込み演算を行う
		/// </summary>
		/// <param name="Original">元データ</param>
		/// <param name="LongWaveLenComp"></param>
		/// <param name="gm">ガウシアン行列クラス</param>
		private static bool Convolution(Data3DDouble Original, Data3DDouble LongWaveLenComp, GaussianMatrix gm)
		{
			// Counts only the trimmed interior points, which equals the non-periodic output size.
			int AllDataNum = (Original.DataNumX - 2 * gm.DataNumX) * (Original.DataNumY - 2 * gm.DataNumY);
			int CurDataNum = 0;
			// Progress is refreshed about 20 times; the Max keeps the modulo divisor at least 1
			// for small outputs.
			int SplitNum = System.Math.Max(AllDataNum / 20, 1);

			GaussianFilterProgressDialog FilterProgress = new GaussianFilterProgressDialog(AllDataNum);
			FilterProgress.Show();
			// Pumps messages so the dialog paints before the long loop starts.
			System.Windows.Forms.Application.DoEvents();

			for (int j = gm.DataNumY; j < Original.DataNumY - gm.DataNumY;j++)
			{
				for (int i = gm.DataNumX; i < Original.DataNumX - gm.DataNumX;i++)
				{
					double d = 0;
					for (int jindex = -gm.DataNumY;jindex <= gm.DataNumY;jindex++)
					{
						for (int iindex = -gm.DataNumX;iindex <= gm.DataNumX;iindex++)
						{
							d = d + gm[iindex,jindex] * Original[i + iindex,j + jindex];
						}
					}
					// Output index is shifted by the kernel half-width because the output starts
					// at the first point with a full neighbourhood.
					LongWaveLenComp[i - gm.DataNumX,j - gm.DataNumY] = d;
					if (CurDataNum % SplitNum == 0)
					{
						FilterProgress.RenewProgressBar(CurDataNum);
						// A hidden dialog is treated as the user cancelling; the method returns
						// false and leaves the output partly written.
						if (!FilterProgress.Visible)
						{
							return false;
						}
					}
					CurDataNum++;
					// Pumps messages after every point so the dialog stays responsive and can be
					// closed.
					System.Windows.Forms.Application.DoEvents();
				}
			}
			FilterProgress.Close();
			FilterProgress.Dispose();
			return true;
		}

		/// <summary>
		/// たたみ込み演算を行う　（周期境界条件）
		/// </summary>
		/// <param name="Original">元データ</param>
		/// <param name="LongWaveLenComp">長波長成分格納用３次元配列</param>
		/// <param name="gm">ガウシアン行列クラス</param>
		private static bool ConvolutionPeroidicBoundary(
			Data3DDouble Original, Data3DDouble LongWaveLenComp, GaussianMatrix gm)
		{
			int DataNumX = Original.DataNumX;
			int DataNumY = Original.DataNumY;

			GaussianFilterProgressDialog FilterProgress =
				new GaussianFilterProgressDialog(DataNumX * DataNumY);
			FilterProgress.Show();

			int iindex,jindex;
			iindex = jindex = 0;
			for (int j = Original.LowerBoundY;j <= Original.UpperBoundY;j++)
			{
				for (int i = Original.LowerBoundX;i <= Original.UpperBoundX;i++)
				{
					double d = 0;
					for (int jloci = -gm.DataNumY;jloci <= gm.DataNumY;jloci++)
					{
						for (int iloci = -gm.DataNumX;iloci <= gm.DataNumX;iloci++)
						{
							iindex = i + iloci;
							if (iindex < Original.LowerBoundX)
							{	// 左端を超えた場合
								// Wraps by the point count. Only one wrap is applied, which
								// covers offsets up to one data length because SizeErrorCheck
								// caps the kernel size.
								iindex += DataNumX;
							}
							else if (iindex > Original.UpperBoundX)
							{	// 右端を超えた場合
								iindex -= DataNumX;
							}
							jindex = j + jloci;
							if (jindex < Original.LowerBoundY)
							{	// 下端を超えた場合
								jindex += DataNumY;
							}
							else if (jindex > Original.UpperBoundY)
							{	// 上端を超えた場合
								jindex -= DataNumY;
							}
							d = d + gm[iloci,jloci] * Original[iindex,jindex];
						}
					}
					LongWaveLenComp[i,j] = d;
				}
				// Cancellation is checked once per row here instead of per point.
				if (!FilterProgress.Visible)
				{
					return false;
				}
				// Progress is reported by completed rows times row length.
				FilterProgress.RenewProgressBar(DataNumX * (j + 1));
				System.Windows.Forms.Application.DoEvents();
			}
			FilterProgress.Close();
			return true;
		}

		/// <summary>
		/// 短波長成分を計算する
		/// </summary>
		/// <param name="Original">元データ</param>
		/// <param name="LongWaveLenComp">長波長データ</param>
		/// <param name="ShortWaveLenComp">短波長格納用配列</param>
		/// <param name="gm">Gaussianクラス</param>
		/// <param name="IsPeriodicBondary">周期境界条件</param>
		private static void CalcShortWaveLenCompo(
			Data3DDouble Original, Data3DDouble LongWaveLenComp, Data3DDouble ShortWaveLenComp,GaussianMatrix gm,
			bool IsPeriodicBondary)
		{
			if (!IsPeriodicBondary)
			{	// 周期境界条件を用いない場合
				for(int j = gm.DataNumY;j < Original.DataNumY - gm.DataNumY;j++)
				{
					for(int i = gm.DataNumX;i < Original.DataNumX - gm.DataNumX;i++)
					{	// 境界のフィルシデータが入らないので最初と最後を飛ばして回しわす
						int iTemp = i - gm.DataNumX;
						int jTemp = j - gm.DataNumY;
						ShortWaveLenComp[iTemp,jTemp] = Original[i,j] - LongWaveLenComp[iTemp,jTemp];
					}
				}
			}
			else
			{	// 周期境界条件を用いる場合
				for (int j = Original.LowerBoundY;j <= Original.UpperBoundY;j++)
				{
					for (int i = Original.LowerBoundX;i <= Original.UpperBoundX;i++)
					{
						// Short wave is the residual, so long plus short reproduces the input
						// exactly at every point.
						ShortWaveLenComp[i,j] = Original[i,j] - LongWaveLenComp[i,j];
					}
				}
			}
		}
		#endregion
	}
}

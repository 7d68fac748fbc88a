using System;
using System.Collections.Generic;

namespace QuariVex.Data3D
{
	/// <summary>
	/// 2次元平面を計測点として、それぞれの点でのbool値を保有する形式。
	/// 座標(x,y)は左下基準、Z値はbool。
	/// データ入力・出力は主にint, boolean, double型。
	/// </summary>
	public class Data3DBool : Data3D
	{
		/// <summary>
		/// Z値。
		/// </summary>
		private bool[,] z;
		/// <summary>
		/// 数値を操作する [x, y]。
		/// </summary>
		public bool this[int x, int y]
		{
			// Unlike the integer class, there is no initialization check here, so an uninitialized
			// grid throws on the null array.
			get { return z[x, y]; }
			set { z[x, y] = value; }
		}

		/// <summary>
		/// データが正であるデータ点数。
		/// </summary>
		public int TrueCount
		{
			get
			{
				int count = 0;
				// Validity is ignored. Invalid points that hold true are counted too.
				for(int j=LowerBoundY; j<=UpperBoundY; j++)
				{
					for(int i=LowerBoundX; i<=UpperBoundX; i++)
					{
						if(this[i, j] == true) { count++; }
					}
				}
				return count;
			}
		}

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public Data3DBool() { ClearAll(); }
		public Data3DBool(int SizeX1, int SizeY1)
		{
			ClearAll(); Create(SizeX1, SizeY1);
		}
		public Data3DBool(int SizeX1, int SizeY1, double PitchX1, double PitchY1)
		{
			ClearAll(); Create(SizeX1, SizeY1, PitchX1, PitchY1);
		}

		/// <summary>
		/// 全ての値をクリアする。
		/// </summary>
		private void ClearAll()
		{
			// z値等
			SetInitialValues();
			z = null;
		}

		/// <summary>
		/// サイズを指定して、初期化する。
		/// </summary>
		/// <param name="SizeX1">X方向の長さ。</param>
		/// <param name="SizeY1">Y方向の長さ。</param>
		public bool Create(int SizeX1, int SizeY1) { return Create(SizeX1, SizeY1, 1.0, 1.0); }

		/// <summary>
		/// サイズを指定して、初期化する。
		/// </summary>
		/// <param name="_dataNumX">X方向の長さ。</param>
		/// <param name="_dataNumY">Y方向の長さ。</param>
		/// <param name="_pitchX">X方向の等間隔の計測ピッチ。</param>
		/// <param name="_pitchY">Y方向の等間隔の計測ピッチ。</param>
		public bool Create(int _dataNumX, int _dataNumY, double _pitchX, double _pitchY)
		{
			// A failed Create leaves the old arrays, but clears initialized.
			if(_dataNumX <= 0 || _dataNumY <= 0)
			{
				initialized = false; errorCode = Data3DErrorCode.InvalidSize;
				return false;
			}
			if(_pitchX <= 0 || _pitchY <= 0)
			{
				initialized = false; errorCode = Data3DErrorCode.InvalidPitch;
				return false;
			}

			this.dataNumX = _dataNumX; this.dataNumY = _dataNumY; 
			this.pitchX   = _pitchX;   this.pitchY   = _pitchY;

			// z値の初期化。
			z      = new bool[dataNumX, dataNumY];
			// validZ shares its dimensions with z, and indexing relies on this.
			validZ = new bool[dataNumX, dataNumY];
			if(z == null || validZ == null)
			{
				this.initialized = false; this.errorCode = Data3DErrorCode.MemoryError;
				return false;
			}
			// Must come before the loop, as in the integer class, so ZValidInput accepts the
			// points.
			this.initialized = true;
			for(int j=0; j<dataNumY; j++) { for(int i=0; i<dataNumX; i++) { ZValidInput(i, j, true); } } // 全ての点を有効にする。

			// 終了。
			return true;
		}

		/// <summary>
		/// データを入力する。値はboolで入力する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <param name="Z">Z値</param>
		/// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
		public new bool ZInput(int X, int Y, bool Z)
		{
			// データ入力する。
			this[X, Y] = Z;
			return true;
		}

		/// <summary>
		/// ある座標にあるZ値をAND演算する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <param name="boolVal">Z値のAND演算</param>
		/// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
		public bool And(int X, int Y, bool boolVal)
		{
			// データ入力する。
			this[X, Y] = this[X, Y] & boolVal;
			return true;
		}

		/// <summary>
		/// ある座標にあるZ値をXOR演算する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <param name="boolVal">Z値のXOR演算</param>
		/// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
		public bool Xor(int X, int Y, bool boolVal)
		{
			// データ入力する。
			this[X, Y] = this[X, Y] ^ boolVal;
			return true;
		}

		/// <summary>
		/// ある座標にあるZ値をOR演算する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <param name="boolVal">Z値のOR演算</param>
		/// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
		public bool Or(int X, int Y, bool boolVal)
		{
			// データ入力する。
			this[X, Y] = this[X, Y] | boolVal;
			return true;
		}

		/// <summary>
		/// データを出力する。座標は整数。値はboolで出力する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <returns>Z値。</returns>
		public new bool ZOutput(int X, int Y)
		{
			// データ出力する。
			return this[X, Y];
		}

		/// <summary>
		/// データを出力する。座標はdouble。値はboolで出力する。
		/// </summary>
		/// <param name="doubleX">X座標</param>
		/// <param name="doubleY">Y座標</param>
		/// <returns>Z値。</returns>
		public bool ZOutput(double doubleX, double doubleY)
		{
			// Works like the integer version's interpolation, but the blend of 0/1 corners is
			// thresholded at 0.5.
			int X = (int)doubleX; int Y = (int)doubleY;
			double p = doubleX - X; double q = doubleY - Y;
			double eps = 0.0001;
			if(((X+1) >= this.DataNumX && p > eps) || ((Y+1) >= this.DataNumY && q > eps)) 
			{ 
				// Only the out-of-range case records an error code. An invalid corner returns
				// false silently, so false is ambiguous.
				errorCode = Data3DErrorCode.InvalidXY;
				return false;
			}
			int dX = p > eps ? 1 : 0; int dY = q > eps ? 1 : 0;
			if(ZValidOutput(X, Y) == false || ZValidOutput(X+dX, Y) == false || ZValidOutput(X, Y+dY) == false || ZValidOutput(X+dX, Y+dY) == false)
			{
				return false;
			}
			double p00 = ZOutput(X,    Y   ) == true ? 1.0 : 0.0;
			double p10 = ZOutput(X+dX, Y   ) == true ? 1.0 : 0.0;
			double p01 = ZOutput(X,    Y+dY) == true ? 1.0 : 0.0;
			double p11 = ZOutput(X+dX, Y+dY) == true ? 1.0 : 0.0;
			// An exact tie counts as true. With p=q=0.5 and two true corners the value is 0.5,
			// which gives true.
			if((1.0-q)*((1.0-p)*p00 + p*p10) + q*((1.0-p)*p01 + p*p11) >= 0.5) 
			{ 
				return true; 
			}
			return false;
		}

		/// <summary>
		/// Zの値を全てtrueにして、単純な初期化を行う。
		/// </summary>
		public new bool Reset()
		{
			// Both the value and the validity flag of every point are reset to true.
			return Reset(true, true);
		}

		/// <summary>
		/// Zの値を指定した初期値にして、単純な初期化を行う。
		/// </summary>
		public bool Reset(bool initialZ, bool initialValid)
		{
			if(ErrorCheckInitialize() == false) { return false; }
			for(int j=0; j<dataNumY; j++) 
			{ 
				for(int i=0; i<dataNumX; i++) 
				{ 
					z     [i, j] = initialZ;
					validZ[i, j] = initialValid; 
				} 
			}
			return true;
		}
		
		/// <summary>
		/// Dataクラスを複製する。
		/// </summary>
		/// <returns>複製したクラス。</returns>
		public Data3DBool Clone()
		{
			Data3DBool copyTo = new Data3DBool();
			this.CopyTo(copyTo);
			return copyTo;
		}

		/// <summary>
		/// Dataクラスを複製する。
		/// </summary>
		/// <param name="copy">複製先のクラス。</param>
		public void CopyTo(Data3DBool copy)
		{
			copy.Create(this.DataNumX, this.DataNumY, this.PitchX, this.PitchY);
			// Copying uses 0..DataNumY-1 here, while counting uses the Lower/Upper bounds.
			for(int j=0; j<this.DataNumY; j++) { for(int i=0; i<this.DataNumX; i++)
			{
				copy[i, j] = this[i, j];
				copy.ZValidInput(i, j, this.ZValidOutput(i, j));
			}}
			// The file name is carried over only in this class's copy.
			copy.fileName = this.fileName;
		}

		/// <summary>
		/// データがtrueであるデータ点数。
		/// </summary>
		public long ZTrueCount()
		{
			// A long count gives the same result as TrueCount, since the grid size is bounded by
			// int dimensions.
			long count = 0;
			for(int j=LowerBoundY; j<=UpperBoundY; j++)
			{
				for(int i=LowerBoundX; i<=UpperBoundX; i++)
				{
					if(this[i, j] == true) { count++; }
				}
			}
			return count;
		}
	}
}

/*
 * Holds one int per point of a 2D grid, alongside a per-point validity mask kept in the inherited
 * validZ array. Create must run first: it allocates both arrays, records sizes and pitches, sets
 * initialized and marks every point valid. Reads and writes go through the indexer, which checks
 * ErrorCheckInitialize first. The double-coordinate ZOutput interpolates bilinearly between up to
 * four neighbouring valid points, and MaxZ, MinZ and ZMin scan only valid points.
 */
using System;

namespace QuariVex.Data3D
{
	/// <summary>
	/// 2次元平面を計測点として、それぞれの点でのint値を保有する形式。
	/// 座標(x,y)は左下基準、Z値はint。
	/// データ入力・出力は主にint, boolean, double型。
	/// </summary>
	public class Data3DInt : Data3D
	{
		/// <summary>
		/// Z値。
		/// </summary>
		private int[,] z; 

		/// <summary>
		/// エラー値としての最大の数値。
		/// </summary>
		public const int errorValInt = int.MaxValue;
		public int ErrorVal {  get { return Data3DInt.errorValInt; } }

        /// <summary>
        /// Zの最大値。
        /// </summary>
        public int MaxZ 
		{
			get
			{
				if(ErrorCheckInitialize() == false) 
				{ 
					return this.ErrorVal; 
				}
				int val;
				// Starting from int.MinValue means a grid with no valid point returns int.MinValue
				// here, not ErrorVal.
				int maxZ = int.MinValue;
				for(int y=0; y<base.dataNumY; y++) 
				{
					for(int x=0; x<base.dataNumX; x++) 
					{
						if(ZValidOutput(x, y))
						{
							val = ZOutput(x, y);
							maxZ = maxZ > val ? maxZ : val;
						}
					}
				}
				return maxZ;
			}
		}
		/// <summary>
		/// Zの最小値。
		/// </summary>
		public int MinZ 
		{
			get
			{
				if(ErrorCheckInitialize() == false) 
				{ 
					return this.ErrorVal; 
				}
				int val;
				// Starting from errorValInt means a grid with no valid point returns the same
				// value as the uninitialized case.
				int minZ = Data3DInt.errorValInt;
				for(int y=0; y<base.dataNumY; y++) 
				{
					for(int x=0; x<base.dataNumX; x++) 
					{
						if(ZValidOutput(x, y))
						{
							val = ZOutput(x, y);
							minZ = minZ < val ? minZ : val;
						}
					}
				}
				return minZ; 
			}
		}
		
		/// <summary>
		/// 数値を操作する [x, y]。
		/// </summary>
		public int this[int x, int y] 
		{
			get 
			{
				// When ErrorCheckInitialize reports false, the getter returns the error value and
				// the setter silently ignores the write.
				if(ErrorCheckInitialize() == false) { return Data3DInt.errorValInt; }
				return z[x, y]; 
			}
			set
			{
				if(ErrorCheckInitialize() == false) { return; }
				z[x, y] = value;
			}
		}

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public Data3DInt() { ClearAll(); }
		public Data3DInt(int SizeX1, int SizeY1)
		{
			// The bool from Create is discarded, so a bad size or pitch leaves the object
			// uninitialized with errorCode set.
			ClearAll(); Create(SizeX1, SizeY1);
		}
		public Data3DInt(int SizeX1, int SizeY1, double PitchX1, double PitchY1)
		{
			ClearAll(); Create(SizeX1, SizeY1, PitchX1, PitchY1);
		}

		/// <summary>
		/// 全ての値をクリアする。
		/// </summary>
		private void ClearAll()
		{
			// z値等
			this.SetInitialValues();  
			this.z = null;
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
		/// <param name="SizeX1">X方向の長さ。</param>
		/// <param name="SizeY1">Y方向の長さ。</param>
		/// <param name="PitchX1">X方向の等間隔の計測ピッチ。</param>
		/// <param name="PitchY1">Y方向の等間隔の計測ピッチ。</param>
		public bool Create(int SizeX1, int SizeY1, double PitchX1, double PitchY1)
		{
			// Size is checked before pitch, so if both are bad the code records InvalidSize.
			if(SizeX1 <= 0 || SizeY1 <= 0)
			{
				this.initialized = false; this.errorCode = Data3DErrorCode.InvalidSize;
				return false;
			}
			if(PitchX1 <= 0 || PitchY1 <= 0)
			{
				this.initialized = false; this.errorCode = Data3DErrorCode.InvalidPitch;
				return false;
			}

			base.dataNumX = SizeX1; base.dataNumY = SizeY1; 
			base.pitchX   = PitchX1; base.pitchY  = PitchY1;

			// z値の初期化。
			this.z      = new int [base.dataNumX, base.dataNumY]; 
			this.validZ = new bool[base.dataNumX, base.dataNumY];
			if(this.z == null || this.validZ == null)
			{
				this.initialized = false; errorCode = Data3DErrorCode.MemoryError;
				return false;
			}
			initialized = true;
			for(int j=0; j<SizeY1; j++) { for(int i=0; i<SizeX1; i++) { ZValidInput(i, j, true); } } // 全ての点を有効にする。

			// 終了。
			return true;
		}

		/// <summary>
		/// データを入力する。値はintで入力する。
		/// </summary>
		/// <param name="X">X座標</param>
		/// <param name="Y">Y座標</param>
		/// <param name="Z">Z値</param>
		/// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
        public new bool ZInput(int X, int Y, int Z) 
        { 
            // データ入力する。
            this[X, Y] = Z;
            return true;
        }

        /// <summary>
        /// ある座標にあるZ値を増加させてデータ入力する。
        /// </summary>
        /// <param name="X">X座標</param>
        /// <param name="Y">Y座標</param>
		/// <param name="ZIncrement">Z値の増分</param>
        /// <returns>入力が出来たらtrue, できなかったらfalse。</returns>
		public bool Add(int X, int Y, int ZIncrement)
		{
			// データ入力する。
			this[X, Y] = this[X, Y] + ZIncrement;
			// The sum is computed in the default unchecked context, so it wraps past int.MaxValue
			// instead of throwing.
			return true;
		}

        /// <summary>
        /// データを出力する。座標は整数。値はintで出力する。
        /// </summary>
        /// <param name="X">X座標</param>
        /// <param name="Y">Y座標</param>
        /// <returns>Z値。</returns>
		public new int ZOutput(int X, int Y) 
		{ 
			// データ出力する。
			return this[X, Y];
		}
		
		/// <summary>
		/// データを出力する。座標はdouble。値はdoubleで出力する。
		/// </summary>
		/// <param name="doubleX">X座標</param>
		/// <param name="doubleY">Y座標</param>
		/// <returns>Z値。</returns>
		public double ZOutput(double doubleX, double doubleY)
		{
			// The cast truncates toward zero. For example, doubleX = 2.25 gives X = 2 and p =
			// 0.25.
			int X = (int)doubleX; int Y = (int)doubleY;
			double p = doubleX - X; double q = doubleY - Y;
			double eps = 0.0001;
			// A fraction larger than eps on the last column or row would need a neighbour outside
			// the grid, so the call is rejected. A fraction within eps is treated as an exact grid
			// point.
			if(((X+1) >= this.DataNumX && p > eps) || ((Y+1) >= this.DataNumY && q > eps)) 
			{ 
				return this.ErrorVal;
			}
			// With p at or below eps, dX is 0 and both x-neighbours are the same point, so the
			// small leftover p has no effect on the result.
			int dX = p > eps ? 1 : 0; int dY = q > eps ? 1 : 0;
			// All four corner points must be valid, otherwise the result is int.MaxValue returned
			// as a double.
			if(ZValidOutput(X, Y) == false || ZValidOutput(X+dX, Y) == false || ZValidOutput(X, Y+dY) == false || ZValidOutput(X+dX, Y+dY) == false)
			{
				return this.ErrorVal;
			}
			// Worked example: p = 0.25, q = 0, Z(2,Y) = 10 and Z(3,Y) = 20 gives 0.75*10 + 0.25*20
			// = 12.5.
			return (1.0-q)*((1.0-p)*ZOutput(X, Y) + p*ZOutput(X+dX, Y)) + q*((1.0-p)*ZOutput(X, Y+dY) + p*ZOutput(X+dX, Y+dY));
		}

		/// <summary>
		/// Zの値を初期値valにして、単純な初期化を行う。
		/// </summary>
		public bool Reset(int val)
		{
			if(ErrorCheckInitialize() == false) { return false; }
			// Besides setting every value to val, this also marks every point valid again.
			for(int j=0; j<dataNumY; j++) { for(int i=0; i<dataNumX; i++) { z[i, j] = val; validZ[i, j] = true; } }
			return true;
		}

		/// <summary>
		/// プロパティを初期値にして、単純な初期化を行う。
		/// </summary>
		public bool Reset() { return Reset(0); }

		/// <summary>
		/// Zの最小値。
		/// </summary>
		public double ZMin()
		{
			if(ErrorCheckInitialize() == false) 
			{ 
				return ErrorVal; 
			}
            double val;
			// Unlike MinZ, an initialized grid with no valid point returns double.MaxValue.
			double minZ = double.MaxValue;
			for(int j=0; j<dataNumY; j++) 
			{ 
				for(int i=0; i<dataNumX; i++) 
				{ 
					if(ZValidOutput(i, j)) 
					{
                        val = ZOutput(i, j);
						minZ = minZ < val ? minZ : val;
					} 
				} 
			}
			return minZ;
		}

		/// <summary>
		/// Dataクラスを複製する。
		/// </summary>
		/// <returns>複製したクラス。</returns>
		public Data3DInt Clone()
		{
			Data3DInt copyTo = new Data3DInt();
			this.CopyTo(copyTo);
			return copyTo;
		}

		/// <summary>
		/// Dataクラスを複製する。
		/// </summary>
		/// <param name="copy">複製先のクラス。</param>
		public void CopyTo(Data3DInt copy)
		{
			// Create replaces the destination's arrays and resizes them to match this grid.
			// Afterwards the loop copies both the values and the validity flags.
			copy.Create(this.DataNumX, this.DataNumY, this.PitchX, this.PitchY);
			for(int j=this.LowerBoundY; j<=this.UpperBoundY; j++){for(int i=this.LowerBoundX; i<=this.UpperBoundX; i++)
			{
				copy[i, j] = this[i, j];
				copy.ZValidInput(i, j, this.ZValidOutput(i, j));
			}}
		}
	}
}

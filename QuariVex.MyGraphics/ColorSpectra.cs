/*
 * Builds a table of System.Drawing colors for one of three spectrum kinds and maps a scalar z onto
 * an index in that table through the ZMin..ZMax range. The three kinds are a 256-entry gray ramp,
 * a 193-entry hue sweep cut from a 240-step cycle, and a 256-entry piecewise-linear ramp. Every
 * constructor goes through Initial, which fixes the entry count, allocates the array, fills it
 * with one generator, then sets the range and widens the index window to the whole table.
 * GetColorNumber scales and clamps z into that window, and GetColorByZ turns the result into a
 * Color. CopyTo and Clone duplicate the table into a new array.
 */
using System;
using System.Drawing;
using QuariVex.MyMath;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// ColorSpectra の概要の説明です。
	/// カラースペクトラを扱うクラスです。
	/// </summary>
	public class ColorSpectra
	{
		/// <summary>
		/// The lookup table indexed by color number. Initial replaces it with an array of exactly
		/// totalColorNumber entries, and GetColorByColorNum reads it with no further mapping.
		/// </summary>
		private Color[]	color = new Color[0];

		private int totalColorNumber;
		/// <summary>
		/// カラー数を返します（読み込み専用）
		/// 保存先の配列数と一致する
		/// </summary>
		public int ColorNumber
		{
			get{return totalColorNumber;}
		}

		private SpectraIdentifier kindOfSpectra = SpectraIdentifier.Glow;
		/// <summary>
		/// 表示最大値を取得または設定します。
		/// </summary>
		public double ZMax
		{
			get{return zMax;}
			set{zMax=value;}
		}
		private double zMax = 1e-6;

		/// <summary>
		/// 表示最小値を取得または設定します。
		/// </summary>
		public double ZMin
		{
			get{return zMin;}
			set{zMin=value;}
		}

		private double zMin = -1e-6;

		/// <summary>
		/// どんなスペクトラかを返します（読み込み専用）
		/// </summary>
		public SpectraIdentifier KindOfSpectra
		{
			get{return kindOfSpectra;}
		}

		/// <summary>
		/// Selects the row circulationSpectraStartNumber-1 of the phase table in
		/// GenerateCirturationSpectra, so it has to stay within 1..6. Initial sets it to 1 before
		/// any table is generated.
		/// </summary>
		private int circulationSpectraStartNumber;

		//有効な色のカラー数の最大値を返します
		//何もしないとtotalColorNumber-1と等しいですが、
		//もしColorNumber=256で設定していたら、useColorNumberMax=100とすることで
		//データに対して色0～99が対応して色99～255は使われないという動きをすることができます
		private int useColorNumberMax = 100;

		//有効な色のカラー数の最小値を返します
		//何もしないと0と等しいですが、
		//ColorNumber=256で設定していたら、useColorNumberMin=10とすることで
		//データに対して色10～119が対応して色0～9は使われないという動きをすることができます
		//ただし、この場合、useColorNumberMax=100でも色10～119となる点に注意
		private int useColorNumberMin = 0;

		#region コンストラクタ

		/// <summary>
		/// シンプールなコンストラクタです
		/// </summary>
		public ColorSpectra()
		{
			// The result is a Glow table with a value range of ±1e-6 around zero.
			Initial(SpectraIdentifier.Glow,1e-6,-1e-6);
		}

		/// <summary>
		/// カラースペクトラの種類と表示範囲を設定するコンストラクタです。
		/// 
		/// </summary>
		/// <param name="kSpectra">
		/// はじめに設定するスペクトラの種類の指定です.
		/// SpectraIdentifier.Gray,SpectraIdentifier.Circulation,SpectraIdentifier.Glow
		/// のいずれかです。
		/// </param>
		/// <param name="zmax">
		/// 表示最大値
		/// </param>
		/// <param name="zmin">
		/// 表示最小値
		/// </param>
		public ColorSpectra(SpectraIdentifier kSpectra, double zmax, double zmin)
		{
			Initial(kSpectra,zmax,zmin);
		}

		/// <summary>
		/// カラースペクトラの種類を設定するコンストラクタです。
		/// </summary>
		/// <param name="kSpectra">
		/// はじめに設定するスペクトラの種類の指定です.
		/// SpectraIdentifier.Gray,SpectraIdentifier.Circulation,SpectraIdentifier.Glow
		/// のいずれかです。
		/// </param>
		public ColorSpectra(SpectraIdentifier kSpectra)
		{
			// With only a kind given, the value range becomes 0..1.
			Initial(kSpectra,1,0);
		}

		#endregion

		/// <summary>
		/// selfで指定されたものをcopyに代入します
		/// </summary>
		/// <param name="copy"></param>
		public void CopyTo(ColorSpectra copy)
		{
			// A fresh array is allocated before copying, so later changes to one object's table do
			// not reach the other.
			copy.color = new Color[color.Length];
			this.color.CopyTo(copy.color,0);
			copy.totalColorNumber = totalColorNumber;
			copy.kindOfSpectra = kindOfSpectra;
			copy.zMax = zMax;
			copy.zMin = zMin;
			copy.circulationSpectraStartNumber = circulationSpectraStartNumber;
			copy.useColorNumberMax = useColorNumberMax;
			copy.useColorNumberMin = useColorNumberMin;
		}
		
		/// <summary>
		/// 複製します
		/// </summary>
		/// <returns>複製したカラースペクトラクラス</returns>
		public ColorSpectra Clone()
		{
			// The new instance first builds its own Glow table through the parameterless
			// constructor. CopyTo then overwrites every field, including the array, with this
			// object's values.
			ColorSpectra clone = new ColorSpectra();
			CopyTo(clone);
			return clone;
		}

		#region 部分コンストラクタ ひとかたまりの処理

		/// <summary>
		/// 種類を認識し
		/// 色の保存先を配列で作成し、色データを作成する処理です。
		/// </summary>
		/// <param name="kSpectra"> 保存するスペクトラの種類です</param>
		/// <param name="zmax"> 表示最大値です</param>
		/// <param name="zmin"> 表示最小値です</param>
		private void Initial(SpectraIdentifier kSpectra, double zmax, double zmin)
		{
			//保存する色の数を決めて、配列を用意
			if(kSpectra==SpectraIdentifier.Gray)
			{
				totalColorNumber = 256;
			}
			else if(kSpectra==SpectraIdentifier.Circulation)
			{
				totalColorNumber = 193;
			}
			else if(kSpectra==SpectraIdentifier.Glow)
			{
				totalColorNumber = 256;
			}

			// This has to happen before the generators run, because GenerateCirturationSpectra
			// uses it as a row index.
			circulationSpectraStartNumber=1;	//初期値でしておく


			kindOfSpectra = kSpectra;
			// Allocated after totalColorNumber is chosen, so each generator below fills indices
			// 0..totalColorNumber-1.
			color = new System.Drawing.Color[totalColorNumber];

			//カラースペクトラの作成
			if(kindOfSpectra==SpectraIdentifier.Gray)
			{
				//白黒の場合
				GenerateBlackWhiteSpectra();
			}
			else if(kindOfSpectra==SpectraIdentifier.Circulation)
			{
				//カラースペクトラの場合
				GenerateCirturationSpectra();
			}
			else if(kSpectra==SpectraIdentifier.Glow)
			{
				//虹色の場合
				GenerateGlowSpectra();
			}

			zMax = zmax;
			zMin = zmin;
			// Resetting the window to the whole table makes GetColorNumber map ZMin to color 0 and
			// ZMax to the last color.
			useColorNumberMax = totalColorNumber-1;
			useColorNumberMin = 0;
		}

		/// <summary>
		/// 白黒のスペクトラを作成します
		/// </summary>
		private void GenerateBlackWhiteSpectra()
		{
			for(int i=0;i<totalColorNumber;i++)
			{
				// Equal channels give a ramp from (0,0,0) at index 0 to (255,255,255) at index
				// 255.
				color[i] = System.Drawing.Color.FromArgb(i,i,i);
			}
		}

		/// <summary>
		/// カラースペクトラを作成します
		/// </summary>
		private void GenerateCirturationSpectra()
		{
			// temp holds one 240-step hue cycle, and output holds those entries reordered before
			// they are copied into color.
			int[,] temp = new int[256,3];
			int[,] output = new int[200,3];

			//0 1 2 3 4 5 は　R g B r G b の6種類を表す


			//240色分のRGB合成色を作って、temp[n][3]に保存する

			int[,] a = {{2,4,0},{4,0,2},
						{3,5,1},{0,2,4},{1,3,5},{5,1,3}};

			for(int i=0;i<240;i++)
			{
				//一個の色に対するRGB合成部分
				for(int l=0;l<3;l++)
				{
					// i/40 picks one of six 40-step segments and i%40 the step within it. With
					// start number 1, row {2,4,0} gives red phase (seg+2)%6, green (seg+4)%6 and
					// blue seg%6. For i=0 that yields (21,21,255), and for i=40 it yields
					// (21,255,255).
					temp[i,l]=getCirculationSpectraColor((i/40+a[circulationSpectraStartNumber-1,l])%6,i%40);
				}
			}

			//次に、出力用の色の並べ替え
			for(int i=225;i<240;i++)
			{
				for(int j=0;j<3;j++)
				{
					// Cycle entries 225..239 come first, so color[0] is temp[225]: red is in phase
					// 1 at step 25, giving 255-6*25=105, and the color is (105,21,255).
					output[i-225,j]=temp[i,j];
				}
			}
			for(int i=0;i<180;i++)
			{
				for(int j=0;j<3;j++)
				{
					// The cycle's start follows at output index 15, so color[15] is temp[0].
					output[i+15,j]=temp[i,j];
				}
			}

			// The first 193 output rows fill the table, so color[192] is temp[177], which is
			// (255,21,123).
			for(int i=0;i<193;i++)
			{
				color[i] = System.Drawing.Color.FromArgb(output[i,0],output[i,1],output[i,2]);
			}

			

		}

		/// <summary>
		/// あるカラー配列番号を与えると、対応したRGBの値を与える。
		/// </summary>
		/// <param name="i">インデックス</param>
		/// <param name="j">カラー内での相対的な位置</param>
		/// <returns></returns>
		private int getCirculationSpectraColor(int i,int j)
		{
			// The six phases work as follows: 0 and 5 hold 255, 1 falls from 255 by 6 per step, 2
			// and 3 hold 21, and 4 rises from 21 by 6 per step. Over j=0..39 a ramp ends at
			// 255-6*39=21 or 21+6*39=255, so neighbouring segments meet at the same value.
			switch(i)
			{
				case 0:
					return 255;
				case 1:
					return 255-6*j;
				case 2:
					return 21;
				case 3:
					return 21;
				case 4:
					return 21+6*j;
				case 5:
					return 255;
			}
			return 0;	//ここまでこない
		}
		/// <summary>
		/// 虹色スペクトラを作成します
		/// </summary>
		private void GenerateGlowSpectra()
		{
			int rNum=0,gNum=0,bNum=0;		//colorArrayの各値を入れる

			for (int i=0; i < totalColorNumber; i++)
			{
				// Each channel is a piecewise-linear function of the index, giving
				// color[0]=(38,13,0) and color[255]=(245,240,210).
				rNum = GererateGlowSpectraRed(i);
				gNum = GererateGlowSpectraGreen(i);
				bNum = GererateGlowSpectraBlue(i);
				color[i]=System.Drawing.Color.FromArgb(rNum,gNum,bNum);
			}
		}


		/// <summary>
		/// 虹色スペクトラの赤色の部分を作成します
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		private int GererateGlowSpectraRed(int i)
		{
			//直線近似するときの端点の値1～2と傾きを宣言
			double x1=0,		x2=1,	//値
					y1=0,		y2=1;	//そのときの傾き

			//求めたいRGB色の値が表す値 0～255のはず
			if(i<0) i=0;
			// Clamping keeps i inside the three segments interpolated below.
			if(i>255) i=255;
			
			//それぞれ近似直線を求める
			if (i<23)
			{
				x1=0;
				x2=23;
				y1=38;
				y2=56;
			}
			else if (i<100)
			{
				x1=23;
				x2=100;
				y1=56;
				y2=215;
			}
			else
			{
				x1=100;
				x2=255;
				y1=220;
				y2=245;
			}

			// x1,x2 are the segment's index endpoints and y1,y2 the red values there. The cast
			// truncates, so i=50 gives 159/77*27+56≈111.75, returned as 111. Between i=99 (212)
			// and i=100 (220) the value steps up.
			return (int)((y2-y1)/(x2-x1)*(i-x1)+y1);
		}


		/// <summary>
		/// 虹色スペクトラの緑色の部分を作成します
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		private int GererateGlowSpectraGreen(int i)
		{
			//直線近似するときの端点の値1～2と傾きを宣言
			double x1=0,		x2=1,	//値
					y1=0,		y2=1;	//そのときの傾き


			if(i<0) i=0;
			if(i>255) i=255;

			if (i<50)
			{
				x1=0;
				x2=50;
				y1=13;
				y2=23;
			}
			else if (i<160)
			{
				x1=50;
				x2=160;
				y1=23;
				y2=198;
			}
			else
			{
				x1=160;
				x2=255;
				y1=205;
				y2=240;
			}

			// Breakpoints here are 50 and 160. For example, i=159 gives 196 and i=160 gives 205.
			return (int)((y2-y1)/(x2-x1)*(i-x1)+y1);
		}


		/// <summary>
		/// 虹色スペクトラの青色の部分を作成します
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		private int GererateGlowSpectraBlue(int i)
		{
			//直線近似するときの端点の値1～2と傾きを宣言
			double x1=0,		x2=1,	//値
					y1=0,		y2=1;	//そのときの傾き



			if(i<0) i=0;
			if(i>255) i=255;

			// Below index 140 the table contains no blue at all.
			if(i<140) return 0;

			if (i<170)
			{
				x1=140;
				x2=170;
				y1=0;
				y2=30;
			}
			else if (i<220)
			{
				x1=170;
				x2=220;
				y1=30;
				y2=170;
			}
			else
			{
				x1=220;
				x2=255;
				y1=175;
				y2=210;

			}
			// Breakpoints here are 170 and 220. For example, i=219 gives 167 and i=220 gives 175.
			return (int)((y2-y1)/(x2-x1)*(i-x1)+y1);
		}

		#endregion

		/// <summary>
		/// 引数の色番号に対して、対応するColorを返します
		/// </summary>
		/// <param name="colorNum">色番号</param>
		/// <returns>対応する色</returns>
		public System.Drawing.Color GetColorByColorNum(int colorNum)
		{
			// colorNum must lie in 0..ColorNumber-1; any other value makes the array access throw
			// IndexOutOfRangeException.
			return color[colorNum];
		}

		/// <summary>
		/// 引数の値に対して、対応するColorを返します
		/// </summary>
		/// <param name="z">値(ZMax,zMinで規格化された値)</param>
		/// <returns>対応する色</returns>
		public System.Drawing.Color GetColorByZ(double z)
		{
			int colorNum = GetColorNumber(z);
			if(colorNum==-1)
			{
				// GetColorNumber returns -1 only for an inverted range, which is drawn as black.
				return System.Drawing.Color.FromArgb( 0,0,0);
			}

			return color[colorNum];
		}

		/// <summary>
		/// 引数の値に対して、対応するカラー番号を返します
		/// </summary>
		/// <param name="z">値(ZMax,zMinで規格化された値)</param>
		/// <returns>カラー番号</returns>
		public int GetColorNumber(double z)
		{
			//zMax<zMinのとき、-1
			if(zMax<zMin)
			{
				// Returning here keeps an inverted range away from the scaling below.
				return -1;
			}

			// This maps ZMin to useColorNumberMin and ZMax to useColorNumberMax, and CMyMath.Fint
			// converts the scaled value. With range 0..1 and window 0..255, z=0.5 gives
			// Fint(127.5).
			int colorNum =CMyMath.Fint( (useColorNumberMax-useColorNumberMin)/(zMax-zMin)*(z-zMin))+useColorNumberMin ;
			colorNum = (colorNum>=useColorNumberMin)?colorNum:useColorNumberMin;
			// Results at or above useColorNumberMax become useColorNumberMax, so any z past ZMax,
			// such as z=2 with range 0..1 (scaled 510), lands on the last color.
			colorNum = (colorNum<useColorNumberMax)?colorNum:useColorNumberMax;

			return colorNum;
		}
	}
}

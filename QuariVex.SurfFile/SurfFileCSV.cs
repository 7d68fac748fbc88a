/*
 * Writes a surface grid to a comma-separated text file, with no units or scale line. Save copies
 * the input, opens the file, then picks a writer by DataNumY. At most one Y row gives an "X,Z"
 * column list. More rows give a bare table of Z values with one line per Y row. X distances and Z
 * values are divided by the two scale factors before formatting.
 */
using System;
using System.IO;
using System.Text;

using QuariVex.Data3D;



namespace QuariVex.SurfFile {

	/// <summary>
	/// ファイルクラスに書き込む，CSV形式ファイル.
	/// </summary>
	public class SurfFileCSV {
		// 使用文字コード
		System.Text.Encoding encoding = System.Text.Encoding.ASCII;

		/// <summary>
		/// Both factors are divisors: with PitchX 2e-6 and X index 3 the written X is 2e-6 / 1e-3 *
		/// 3 = 6e-3, and a Z of 5e-7 is written as 5e-7 / 1e-6 = 0.5.
		/// </summary>
		double scaleFactorX = 1.0 * 1E-3;
		double scaleFactorZ = 1 * 1E-6;

		// 保存．
		public bool Save(string filename, Data3DDouble data) {
			Data3DDouble tempData = new Data3DDouble();
			data.CopyTo(tempData);

			StreamWriter sw;
			// If the file cannot be created, Save returns false before anything is written.
			if (!SaveFileOpen(filename, out sw)) {
				return false;
			}
			// データのみ書き込む．
			if (data.DataNumY <= 1) {
				SaveData2D(sw, tempData);
			}
			else {
				// This branch writes no header row, unlike the two-column branch.
				SaveData3D(sw, tempData);
			}

			sw.Close();
			return true;
		}


		// ファイルを開けるか．
		private bool SaveFileOpen(string fileName, out StreamWriter sw) {
			try {
				sw = new System.IO.StreamWriter(fileName, false, encoding);
			}
			catch {
				sw = null;
				return false;
			}

			return true;
		}


		// 2次元保存．
		private bool SaveData2D(StreamWriter sw, Data3DDouble data) {

			sw.WriteLine("X,Z");

			for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++) {
				if (data.ZValidOutput(x, data.LowerBoundY)) {
					// X is the distance from the first column, so the first line always has X = 0
					// whatever LowerBoundX is.
					sw.WriteLine(string.Format("{0:e},{1:e}",
						data.PitchX / scaleFactorX * (x - data.LowerBoundX),
						data[x, data.LowerBoundY] / scaleFactorZ
						));
				}
				else {
					//測定無効のデータは，Zを書き出さずに保存する．
					sw.WriteLine(string.Format("{0:e},",
						data.PitchX / scaleFactorX * (x - data.LowerBoundX)
						));
				}
			}

			return true;
		}


		// 3次元パラメトリック保存．
		private bool SaveData3D(StreamWriter sw, Data3DDouble data) {

			string str = string.Empty;

			// データ数が大きいと処理に時間がかかる．

			for (int i = data.LowerBoundY; i <= data.UpperBoundY; i++) {
				str = string.Empty;

				for (int j = data.LowerBoundX; j <= data.UpperBoundX; j++) {
					// ZValidOutput is not consulted here, so every cell is written as its stored
					// value.
					str += string.Format("{0:e},",
										data[j, i] / scaleFactorZ);
				}
				// Each value ends in one comma, so trimming removes only the last; rows are joined
				// by CRLF with none after the final row.
				str = str.TrimEnd(",".ToCharArray());

				if (i != data.UpperBoundY) {
					str += "\r\n";
				}

				sw.Write(str);
			}

			return true;
		}

	}
}

/*
 * Reads and writes plain numeric text for surface grids. Load2D takes one or two numbers per line
 * as X and optional Z and builds a single-row grid. Load3D reads the file twice: first to check
 * that every numeric line has the same number of values, then to fill a grid of that size. Save
 * writes a "#Scale" header and then tab-separated values divided by the caller's scale factors.
 * Lines that begin with anything but a digit, sign or point are ignored on input.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;

using QuariVex.Data3D;






namespace QuariVex.SurfFile {
	public class SurfFileText {
		// 使用文字コード
		System.Text.Encoding encoding = System.Text.Encoding.ASCII;



		#region 2次元データ
		public bool Load2D(string filename, Data3DDouble data, double scaleFactorX, double scaleFactorZ) {


			StreamReader sr;
			if (!LoadFileOpen(filename, out sr)) {
				// ファイルを開けない
				return false;
			}

			List<double> x = new List<double>();
			List<double> z = new List<double>();
			// ファイルの読み込み
			if (!LoadData(x, z, sr)) {
				sr.Close();
				return false;
			}


			// データをセットする．
			data.FileName = System.IO.Path.GetFileName(filename);
			if (!LoadSetData(x, z, scaleFactorX, scaleFactorZ, data)) {
				sr.Close();
				return false;	// データがない等
			}

			sr.Close();

			return true;	// 読み込み成功
		}



		private bool LoadFileOpen(string filename, out StreamReader sr) {
			try {
				sr = new System.IO.StreamReader(filename, encoding);
			} catch {
				sr = null;
				return false;
			}
			return true;
		}




		/// <summary>
		/// Lines are skipped when they are empty or when their first character is not a digit, sign
		/// or point. A leading e or E is also skipped, so "# header", "X Z" and "Entries" are all
		/// passed over.
		/// </summary>
		private bool LoadData(List<double> x, List<double> z, StreamReader sr) {
			string str;
			while ((str = sr.ReadLine()) != null) {
				// 空行はスキップ
				if (str == "") {
					continue;
				}

				// 数字にならない文字であればスキップ
				if (LoadDataIsNotNumber(str[0]) || str[0] == 'e' || str[0] == 'E') {
					continue;
				}



				int i0 = 0;
				double temp;

				// データ読み込み
				// x
				if (!LoadDataReadSingleData(str, ref i0, out temp)) {
					return false;
				}
				x.Add(temp);


				// z データがなくても飛ばす．
				if (i0 < str.Length) {
					if (str[i0] != '\n') {
					// z
					if (LoadDataReadSingleData(str, ref i0, out temp)) {
						z.Add(temp);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Digits, signs, '.', 'e' and 'E' count as parts of a number; every other character
		/// separates values, so "1e-3,2" yields 1e-3 and 2.
		/// </summary>
		private bool LoadDataIsNotNumber(char c) {
			if (c == '-' || c == '+' || c == '.') {
				return false;
			}

			if ('0' <= c && c <= '9') {
				return false;
			}

			if (c == 'e' || c == 'E') {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Moves i0 to the next number character and returns false if the line ends first; callers
		/// must pass an i0 inside the string.
		/// </summary>
		private bool LoadDataReadSpacer(string str, ref int i0) {
			while (LoadDataIsNotNumber(str[i0])) {
				i0++;
				if (i0 >= str.Length) {
					return false;
				}
			}
			return true;
		}

		private bool LoadDataReadSingleData(string str, ref int i0, out double d) {
			string s = "";
			d = 0;

			// 数字スタートまでスキップ
			if (!LoadDataReadSpacer(str, ref  i0)) {
				return false;
			}

			// スペーサまで読み込み
			do {
				if (LoadDataIsNotNumber((str[i0]))) {
					break;
				}
				s += str[i0];
				i0++;
			} while (i0 < str.Length);


			// 変換失敗で終了
			try {
				d = Convert.ToDouble(s);
			} catch {
				return false;
			}

			return true;
		}


		/// <summary>
		/// With Z values present, the pitch is the X span over the gaps: X 0,1,2,3 with
		/// scaleFactorX 1e-3 gives 1e-3 * 3 / 3 = 1e-3. With one column, the values are heights and
		/// the pitch is scaleFactorX itself.
		/// </summary>
		private bool LoadSetData(List<double> x, List<double> z, double scaleFactorX, double scaleFactorZ, Data3DDouble data) {
			// Each X needs its own Z once any line supplied one; unequal counts fail the load.
			if (z.Count != 0 && z.Count != x.Count) {
				return false;
			}
			double pitch;
			if (z.Count != 0) {
				pitch = scaleFactorX * Math.Abs(x[x.Count - 1] - x[0]) / (x.Count - 1);
			} else {
				pitch = scaleFactorX;
			}
			if (!data.Create(x.Count, 1, pitch, 1.0)) {
				return false;
			}

			double temp;
			int i = data.LowerBoundY;
			for (int j = 0; j < x.Count; j++) {
				if (z.Count != 0) {
					temp = z[j];
				} else {
					temp = x[j];
				}
				// Values start at LowerBoundX of the single row, each multiplied by scaleFactorZ.
				data[j + data.LowerBoundX, i] = temp * scaleFactorZ;
			}

			return true;
		}

		#endregion


		#region 3次元テーブルデータ
		// http://stackoverflow.com/questions/1720353/what-is-the-simplest-way-to-parse-a-number-in-c-sharp

		public bool Load3D(string filename, Data3DDouble data, double scaleFactorX, double scaleFactorY, double scaleFactorZ) {
			StreamReader sr;

			try {
				using (sr = new System.IO.StreamReader(filename)) {
					int dataNumX, dataNumY;
					// データ数チェック
					if (!Load3DCheckData(sr, out dataNumX, out dataNumY)) {
						return false;
					}
					// データ数セット
					else if (!Load3DStoreData(sr, data, dataNumX, dataNumY, scaleFactorX,  scaleFactorY, scaleFactorZ)) {
						return false;
					}
				}
			} catch {
				return false;
			}

			return true;
		}

		/// <summary>
		/// データ数チェック．
		/// </summary>
		/// <returns>成功：true，失敗：false</returns>
		private bool Load3DCheckData(StreamReader sr, out int dataNumX, out int dataNumY) {
			// int.MaxValue marks "no numeric line yet". The first such line fixes the column
			// count, and any later line with a different count fails. For "1 2 3" then "4 5 6" the
			// result is 3 × 2.
			dataNumX = dataNumY = int.MaxValue;

			string str;
			// データ数チェック
			while ((str = sr.ReadLine()) != null) {
				// 空行はスキップ
				if (str == "") {
					continue;
				}

				// 数字にならない文字であればスキップ
				if (LoadDataIsNotNumber(str[0]) || str[0] == 'e' || str[0] == 'E') {
					continue;
				}

				double temp;
				// 改行コード削除
				char[] trimChar = { '\r', '\n', ',' };
				// Trailing commas are dropped and empty pieces are removed, so "1,2,3," and
				// "1,,2,3" both give three values.
				str = str.TrimEnd(trimChar);

				// 分割文字設定
				char[] sc = new char[] { ' ', ',', ':', '\t' };
				string[] strArray = str.Split(sc, StringSplitOptions.RemoveEmptyEntries);

				// 変換できない文字列が入っていたらエラーで終了
				if (strArray.Any(c => !double.TryParse(c, out temp))) {
					return false;
				}

				if (dataNumX == int.MaxValue) {
					dataNumX = strArray.Length;
					dataNumY = 0;
				}

				// データ数に変化があったらエラーで終了
				if (dataNumX != strArray.Length) {
					return false;
				}

				dataNumY++;
			}
			return true;
		}

		/// <summary>
		/// データ数セットとZデータ記録．
		/// </summary>
		/// <returns>成功：true，失敗：false</returns>
		private bool Load3DStoreData(StreamReader sr, Data3DDouble data, int dataNumX, int dataNumY, double scaleFactorX, double scaleFactorY, double scaleFactorZ) {
			// ストリームを最初に戻す
			sr.BaseStream.Seek(0, SeekOrigin.Begin);
			// The reader buffers ahead of the stream position, so its buffer must be discarded
			// after the seek or it would go on returning text from the first pass.
			sr.DiscardBufferedData();
			// Dataクラスにデータを設定
			if (!data.Create(dataNumX, dataNumY, scaleFactorX, scaleFactorY)) {
				return false;
			}

			// データ記録
			string str;
			int j = 0;
			while ((str = sr.ReadLine()) != null) {
				// After rewinding, the reader no longer skips a byte-order mark and returns it as
				// a character. Trimming it keeps the first line from being dropped by the
				// first-character check.
				str = str.TrimStart('\uFEFF');
				// 空行はスキップ
				if (str == "") {
					continue;
				}

				// 数字にならない文字であればスキップ
				if (LoadDataIsNotNumber(str[0]) || str[0] == 'e' || str[0] == 'E') {
					continue;
				}

				char[] trimChar = { '\r', '\n', ',' };
				str = str.TrimEnd(trimChar);
				char[] sc = new char[] { ' ', ',', ':', '\t' };
				string[] temps = str.Split(sc, StringSplitOptions.RemoveEmptyEntries);

				// データ数分実行
				for (int i = 0; i < temps.Length; i++) {
					// Rows fill the grid from index 0 in file order, and each value is multiplied
					// by scaleFactorZ.
					data[i, j] = Convert.ToDouble(temps[i]) * scaleFactorZ;
				}

				j++;
			}

			return true;
		}

		#endregion



		#region 保存
		// 保存．
		public bool Save(string filename, Data3DDouble data, double scaleFactorXY, double scaleFactorZ) {
			// Both factors are divisors in every output line, so zero or negative values are
			// refused before a file is created.
			if (scaleFactorXY <= 0 || scaleFactorZ <= 0) {
				return false;
			}

			Data3DDouble tempData = new Data3DDouble();
			data.CopyTo(tempData);

			StreamWriter sw;
			// A file that cannot be created makes Save return false with nothing written.
			if (!SaveFileOpen(filename, out sw)) {
				return false;
			}

			// 情報部分を書き込む．
			SaveHeader(sw, data, scaleFactorXY, scaleFactorZ);

			// データのみ書き込む．
			SaveData(sw, data, scaleFactorXY, scaleFactorZ);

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


		// ヘッダー（情報部分）．
		private void SaveHeader(StreamWriter sw, Data3DDouble data, double scaleFactorXY, double scaleFactorZ) {
			// More than one Y row gives an X, Y and Z scale line, otherwise X and Z. The leading
			// '#' makes Load2D's line filter skip it when the file is read back.
			if (data.DataNumY != 0 && data.DataNumY != 1) {
				sw.WriteLine(string.Format("#Scale\tX={0:e}\tY={1:e}\tZ={2:e}", scaleFactorXY, scaleFactorXY, scaleFactorZ));
			}
			else {
				sw.WriteLine(string.Format("#Scale\tX={0:e}\tZ={1:e}", scaleFactorXY, scaleFactorZ));
			}
		}

		// データ（数値が並ぶ部分）．
		private void SaveData(StreamWriter sw, Data3DDouble data, double scaleFactorXY, double scaleFactorZ) {
			// 2次元，3次元
			if (data.DataNumY <= 1) {
				SaveData2D(sw, data, scaleFactorXY, scaleFactorZ);
			}
			else {
				// 非パラメトリック
				// バリアンスなどで威力を発揮する．
				SaveData3DNoParametric(sw, data, scaleFactorXY, scaleFactorZ);
			}
		}


		private void SaveData2D(StreamWriter sw, Data3DDouble data, double scaleFactorXY, double scaleFactorZ) {
			for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++) {
				// Each line holds the distance from the first column divided by scaleFactorXY and
				// the Z divided by scaleFactorZ, separated by a tab. No validity check is made.
				sw.WriteLine(string.Format("{0:e}\t{1:e}",
					(data.PitchX / scaleFactorXY) * (x - data.LowerBoundX),
					data[x, data.LowerBoundY] / scaleFactorZ
					));
			}
		}

		private void SaveData3DNoParametric(StreamWriter sw, Data3DDouble data, double scaleFactorXY, double scaleFactorZ) {
			int minX = data.LowerBoundX;
			int minY = data.LowerBoundY;
			int maxX = data.UpperBoundX;
			int maxY = data.UpperBoundY;

			for (int j = minY; j <= maxY; j++) {
				double y = (j - minY) * data.PitchY / scaleFactorXY;
				for (int i = minX; i <= maxX; i++) {
					double x = (i - minX) * data.PitchX / scaleFactorXY;

					// One line is written per grid point, with X varying fastest.
					sw.WriteLine(string.Format("{0:e}\t{1:e}\t{2:e}",
						x, y, data[i, j] / scaleFactorZ
						));
				}
				// A blank line follows every Y row, so a 2 × 2 grid gives two lines, a blank line,
				// two lines and a blank line.
				sw.WriteLine("");
			}
		}

		#endregion
	}
}

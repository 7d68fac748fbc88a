/*
 * Detects and reads a comma-separated export that lists one grid point per row as X index, Y index
 * and Z. The static detector scans up to the first 23 lines for any of three header labels. Load
 * then reads the header rows for pitch and point count and creates the grid. After that it reads
 * every data row after the X/Y/Z column title into that grid. All text is decoded as shift_jis.
 */
using System;
using System.IO;
using System.Text;





using QuariVex.Data3D;


using Microsoft.VisualBasic.FileIO;

namespace QuariVex.SurfFile {
	/// <summary>
	/// 三鷹光器のCSVファイル．縦にXY座標，Z座標が並ぶタイプ．
	/// </summary>
	public class SurfFileMitakaCSV {
		/// <summary>
		/// 三鷹光器のCSVファイルかどうか．先頭部分のヘッダー項目で判断．
		/// </summary>
		/// <returns>該当：True，それ以外：False</returns>
		public static bool IsSurfFileMitakaCSV(string _fileName) {
			try {
				using (StreamReader sr = new StreamReader(_fileName, encoding)) {
					string header = "";
					// Lines are joined with no separator, and the loop stops early once the reader
					// reaches end of stream, so short files are handled.
					for (int i = 0; i < 23; i++) {
						header += sr.ReadLine();
						if (sr.EndOfStream) {
							break;
						}
					}

					// Any one of the three labels is enough to claim the file.
					if (header.IndexOf("対物レンズの倍率") != -1 || header.IndexOf("測定ピッチ") != -1 || header.IndexOf("測定点数") != -1) {
						return true;
					}
				}
			}
			catch {
				return false;
			}

			return false;
		}

		public virtual bool Load(string fileName, Data3DDouble data) {
			using (TextFieldParser p = new TextFieldParser(fileName, encoding)) {
				p.TextFieldType = FieldType.Delimited;
				p.SetDelimiters(",");

				// The header must be read first, because it creates the grid that LoadData writes
				// into and reads its sizes from.
				if (!LoadHeader(p, data)) {
					return false;
				}

				if (!LoadData(p, data)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// ファイルのヘッダー部分の読み込み．
		/// </summary>
		/// <returns>成功：True，失敗：False</returns>
		private bool LoadHeader(TextFieldParser p, Data3DDouble data) {
			double pitchX = 0.0, pitchY = 0.0;
			int dataNumX = 0, dataNumY =0;


			try {
				string[] fields;

				// Rows are skipped until the first field equals the label; running out of rows
				// ends in an exception that the catch turns into false.
				do {
					fields = p.ReadFields();
				} while (fields[0] != "測定ピッチ");

				// Only fields 2 and 4 are used, each multiplied by 1e-3: a field of "2.5" gives a
				// pitch of 0.0025.
				pitchX = Convert.ToDouble(fields[2]) * scaleX;
				pitchY = Convert.ToDouble(fields[4]) * scaleY;

				do {
					fields = p.ReadFields();
				} while (fields[0] != "測定点数");

				// The counts come from the same columns of the point-count row and become the grid
				// size passed to Create.
				dataNumX = Convert.ToInt32(fields[2]);
				dataNumY = Convert.ToInt32(fields[4]);
			}
			catch {
				return false;
			}

			data.Create(dataNumX, dataNumY, pitchX, pitchY);

			return true;
		}


		/// <summary>
		/// ファイルのデータ部分の読み込み．
		/// </summary>
		/// <returns>成功：True</returns>
		private bool LoadData(TextFieldParser p, Data3DDouble data) {
			int dataNumX = data.DataNumX, dataNumY = data.DataNumY;

			// 空行飛ばし．
			// ヘッダー終了後の空行を読み込むために，fieldsでまわす．
			string[] fields;
			// Rows with fewer than five fields are passed over, and so is any row without X, Y and
			// Z in fields 2 to 4. The data rows therefore start after the column-title row.
			do {
				fields = p.ReadFields();
			} while (fields.Length < 5 || (fields[2] != "X" || fields[3] != "Y" || fields[4] != "Z"));


			// データ部の読み込み．
			while (!p.EndOfData) {
				fields = p.ReadFields();
				
					// Indices in the file start at 1, so a row beginning "1,1" writes to grid
					// position (0,0).
					int x = Convert.ToInt32(fields[0]) - 1;
					int y = Convert.ToInt32(fields[1]) - 1;
				Double z;
				// A Z that does not parse marks the point invalid and leaves its stored value
				// unchanged.
				if (!Double.TryParse(fields[4], out z)) {
					// Zを数値に変換できない場合は，NAとして処理
					data.ZValidInput(x, y, false);

				}
				else {
					// Z is scaled by 1e-3 like the pitches, and the point is marked valid.
					data.ZInput(x,y,z*scaleZ);
					data.ZValidInput(x, y, true);
				}
			}

			return true;
		}


		#region 変数

		// 倍率.
		double scaleX = 1 * 1E-3;
		double scaleY = 1 * 1E-3;
		double scaleZ = 1 * 1E-3;

		// 使用文字コード
		static System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("shift_jis");

		#endregion

	}
}

/*
 * Writes a surface grid as comma-separated columns, with every value converted through a settable
 * Unit per axis. The optional first row names each unit by its FullUnitString. With at most one Y
 * row the file has X,Z lines; otherwise it has one X,Y,Z line per grid point. Points whose Z is
 * marked invalid keep their coordinates but leave the Z column empty.
 */
using System;
using System.IO;
using System.Text;

using QuariVex.Data3D;
using QuariVex.MyMath;



namespace QuariVex.SurfFile {

	/// <summary>
	/// ファイルクラスに書き込む，CSV形式ファイル.
	/// </summary>
	public class SurfFileColumnXYZCSV {
		// 使用文字コード
		System.Text.Encoding encoding = System.Text.Encoding.ASCII;

		/// <summary>
		/// 先頭行に，単位情報を書くかどうか．
		/// </summary>
		public bool Add1stRowComment {
			set {
				add1stRowComment = value;
			}
			get {
				return add1stRowComment;
			}
		}

		/// <summary>
		/// Starts true, so a fresh writer emits the unit row unless a caller turns it off.
		/// </summary>
		bool add1stRowComment = true;


		/// <summary>
		/// X座標の単位．
		/// </summary>
		public Unit UnitX {
			set {
				unitX = value;
			}
			get {
				return unitX;
			}
		}

		/// <summary>
		/// Y座標の単位．
		/// </summary>
		public Unit UnitY {
			set {
				unitY = value;
			}
			get {
				return unitY;
			}
		}

		/// <summary>
		/// Z座標の単位．
		/// </summary>
		public Unit UnitZ {
			set {
				unitZ = value;
			}
			get {
				return unitZ;
			}
		}

		/// <summary>
		/// All three axes share the same default unit; callers replace them through the properties
		/// before Save.
		/// </summary>
		Unit unitX = new Unit(UnitPrefix.u, "m", 1.0);
		Unit unitY = new Unit(UnitPrefix.u, "m", 1.0);
		Unit unitZ = new Unit(UnitPrefix.u, "m", 1.0);


		// 保存．
		public bool Save(string filename, Data3DDouble data) {
			Data3DDouble tempData = new Data3DDouble();
			data.CopyTo(tempData);


			StreamWriter sw;
			// A file that cannot be created makes Save return false with nothing written.
			if (!SaveFileOpen(filename, out sw)) {
				return false;
			}

			// データのみ書き込む．
			if (data.DataNumY <= 1) {
				SaveData2D(sw, tempData);
			}
			else {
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

			// The header has two columns here and three in the grid writer, matching the column
			// count of the lines that follow.
			if (add1stRowComment) {
				sw.WriteLine(string.Format("X [{0}],Z[{1}]",
					unitX.FullUnitString, unitZ.FullUnitString));
			}

			

			for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++) {
				if (data.ZValidOutput(x, data.LowerBoundY)) {
					// Coordinates are the distance from the first sample (PitchX times the offset
					// from LowerBoundX) and go through ConvertFromNone, like Z.
					sw.WriteLine(string.Format("{0:e},{1:e}",
						unitX.ConvertFromNone(data.PitchX * (x - data.LowerBoundX)),
						unitZ.ConvertFromNone(data[x, data.LowerBoundY])
						));
				}
				else {
					//測定無効のデータは，Zを書き出さずに保存する．
					sw.WriteLine(string.Format("{0:e},",
						unitX.ConvertFromNone(data.PitchX * (x - data.LowerBoundX))
						));
				}
			}

			return true;
		}


		// 3次元パラメトリック保存．
		private bool SaveData3D(StreamWriter sw, Data3DDouble data) {

			string str = string.Empty;

			if (add1stRowComment) {
				sw.WriteLine(string.Format("X [{0}],Y[{1}],Z[{2}]",
						unitX.FullUnitString, unitY.FullUnitString, unitZ.FullUnitString));
			}

			// Y is the outer loop and X the inner one, so a 3 × 2 grid gives six lines: all X for
			// the first row, then all X for the second.
			for (int i = data.LowerBoundY; i <= data.UpperBoundY; i++) {
				// The Y coordinate is converted once per row because it is the same for every
				// point in that row.
				double y = unitY.ConvertFromNone(data.PitchY * (i - data.LowerBoundY));

				for (int j = data.LowerBoundX; j <= data.UpperBoundX; j++) {
					double x = unitX.ConvertFromNone(data.PitchX * (j - data.LowerBoundX));
					if (data.ZValidOutput(j,i)) {
						double z = unitZ.ConvertFromNone(data[j, i]);

						sw.WriteLine(string.Format("{0:e},{1:e},{2:e}",
						x, y, z));
					}
					else {
						// As in the two-column case, an invalid point keeps its X and Y and leaves
						// the third column empty.
						sw.WriteLine(string.Format("{0:e},{1:e},",
						x, y));
					}
				}
			}

			return true;
		}

	}
}

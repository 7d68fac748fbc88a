/*
 * Loads surface data from files by probing formats in a fixed order, and saves it by extension.
 * Load resets errorCode and refuses missing or empty files. It then tries first-line and content
 * detectors before extension checks, so the first match decides which reader fills data. It
 * returns the matching SurfFileFormat, or ERROR on any failure. Save chooses only between SUF and
 * SDF, using the same UDF instance that UDFFile exposes. Message boxes appear only when
 * ShowErrorMessage is true, and it starts as false.
 */
using System;
using System.IO;
using System.Windows.Forms;

using QuariVex.Data3D;



namespace QuariVex.SurfFile {

	public class SurfFileHandler {
		/// <summary>
		/// Private and starts false, so every failure reaches the caller only through the return
		/// value and errorCode.
		/// </summary>
		bool ShowErrorMessage = false;

		/// <summary>
		/// 直前のファイル読み込みエラーを取得する．
		/// 成功したら，SurfFileErrorCode.NoErrorになる．
		/// 失敗したら，SurfFileErrorCode.(Error内容)が入る．
		/// </summary>
		public SurfFileErrorCode ErrorCode {
			get {
				return errorCode;
			}
		}

		// エラーコードの初期値
		SurfFileErrorCode errorCode = SurfFileErrorCode.NoError;


		/// <summary>
		/// サーフファイルハンドラーを作る．
		/// </summary>
		public SurfFileHandler() {
			
		}

		/// <summary>
		/// One instance serves both the UDFFile property and Save; Load builds a separate instance
		/// for .sdf files instead of using this one.
		/// </summary>
		SurfFileUDF UDFFileHandler = new SurfFileUDF();
		/// <summary>
		/// UDFファイルを操作する．前のデータから情報を取り除いた，読込と保存のバグを回避したデータを取得することができる．
		/// </summary>
		public SurfFileUDF UDFFile {
			get {
				return UDFFileHandler;
			}
		}



		/// <summary>
		/// ファイルを読み込む．どのファイルタイプなのかは，ファイル名の拡張子をみて判断．
		/// </summary>
		/// <param name="filename">ファイル名．</param>
		/// <param name="data">データクラス．そこにファイルを読み込む．</param>
		/// <returns>成功：ファイル形式タイプ，失敗：SurfFileFormat.ERROR</returns>
		public SurfFileFormat Load(string filename, Data3DDouble data) {
			// Reset on every call, so a failure from an earlier load never lingers.
			errorCode = SurfFileErrorCode.NoError;
			// A missing file returns ERROR while errorCode stays NoError.
			if (!File.Exists(filename)) {
				return SurfFileFormat.ERROR;
			}

			// Empty files are refused before any format check; this is the only failure that sets
			// a specific errorCode.
			if (IsSizeZeroFile(filename)) {
				// サイズゼロファイル．
				errorCode = SurfFileErrorCode.ZeroLengthFile;
				return SurfFileFormat.ERROR;
			}

			// 拡張子だけで判断すると，認識できないファイルが出てくるので注意．
			// 認識できないファイルがあったら，ここに付け加える．
			string ext = Path.GetExtension(filename).Trim(".".ToCharArray()).ToLower();

			// 微妙なファイル．
			// SUF形式とDIファイルの拡張子だけを見るのは安全ではないので，
			// IsDIFile（ファイルの最初の行で，内容がDIファイルのものになっているか）
			// DIFileのときはDIファイル（線本数が変わるもの）を先に処理する．

			SurfFileFormat sff;
			// The order of these checks matters because the first match wins. A .suf or .sdf file
			// whose first line contains "*File list" is loaded as DI, and extension checks run
			// only after every earlier content probe has declined.
			if (IsDIFile(filename)) {
				SurfFileDI di = new SurfFileDI();
				// A detector match followed by a failed read returns ERROR at once; the remaining
				// formats are not tried.
				if (!di.Load(filename, data)) {
					// DIファイルとして読むのに失敗した．
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (D3000)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}

				sff = SurfFileFormat.DI;
			}
			else if (IsSUTFile(filename)) {
				SurfFileSUT02 sut = new SurfFileSUT02();
				if (!sut.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (SUT)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.SUT;
			}
			else if (SurfFileZygo.IsZygoFile(filename)) {
				SurfFileZygo zigo = new SurfFileZygo();
				if (!zigo.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (MetroPro Data File Format)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.KeyenceVK9500CSV;
			}
			else if (SurfFileKeyenceVK9500CSV.IsSurfFileKeyenceCSV(filename)) {
				SurfFileKeyenceVK9500CSV keyencevk9500 = new SurfFileKeyenceVK9500CSV();
				if (!keyencevk9500.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (SUT)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.KeyenceVK9500CSV;
			}
			else if (SurfFileKeyenceVK8550CSV.IsSurfFileKeyenceCSV(filename)) {
				SurfFileKeyenceVK8550CSV keyencevk8550 = new SurfFileKeyenceVK8550CSV();
				if (!keyencevk8550.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (SUT)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.KeyenceVK8550CSV;
			}
			else if (ext == "suf".ToLower()) {
				if (!SurfFileSUF.Load(filename, data, SurfFileSUFFormat.IwateUniv)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (SUF)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.SUF;
			}
			else if (ext == "sdf".ToLower()) {
				SurfFileUDF udf = new SurfFileUDF();
				if (!udf.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened (UDF)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.UDF;
			}
			else if (ext == "xqt".ToLower() || ext == "xqd".ToLower()) {
				SurfFileSII xqd = new SurfFileSII();
				if (!xqd.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.XQT;
			}
			else if (SurfFileMitakaCSV.IsSurfFileMitakaCSV(filename)) {
				SurfFileMitakaCSV csv = new SurfFileMitakaCSV();
				if (!csv.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.MitakaCSV;
			}
			else if (SurfFileTaylorHobsonTextMOD.IsSurfFileTaylorHobsonMOD(filename)) {
				SurfFileTaylorHobsonTextMOD mod = new SurfFileTaylorHobsonTextMOD();
				if (!mod.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.TaylorHobsonMOD;
			}
			else if (SurfFileTaylorHobsonTextPRF.IsSurfFileTaylorHobsonPRF(filename)) {
				SurfFileTaylorHobsonTextPRF prf = new SurfFileTaylorHobsonTextPRF();
				if (!prf.Load(filename, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be opened", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.TaylorHobsonPRF;
			}
			else {
				if (ShowErrorMessage) MessageBox.Show("File could not be opened(File Not Supported)\n" + filename,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return SurfFileFormat.ERROR;
			}


			// The name is recorded only after a successful read, as the path exactly as the caller
			// passed it.
			data.FileName = filename;

			return sff;
		}

		/// <summary>
		/// Only reached after File.Exists succeeded, so FileInfo.Length refers to an existing file.
		/// </summary>
		private bool IsSizeZeroFile(string FileName) {

			FileInfo FileInfo = new FileInfo(FileName);

			if (FileInfo.Length == 0) {//ファイルサイズが0だったら
				return true;
			}

			else {
				return false;
			}
		}

		/// <summary>
		/// Looks for "*File list" anywhere in the first line; a file that cannot be opened counts
		/// as not DI, so the next probe is tried.
		/// </summary>
		private bool IsDIFile(string FileName) {
			StreamReader sr;
			try {
				sr = new StreamReader(FileName);
			}
			catch {
				return false;
			}

			string line = sr.ReadLine();
			sr.Close();

			if (line.IndexOf("*File list") != -1) {
				return true;
			}
			else {
				return false;
			}
		}

		private bool IsSUTFile(string FileName) {
			StreamReader sr;
			try {
				sr = new StreamReader(FileName);
			}
			catch {
				return false;
			}

			string line = sr.ReadLine();
			sr.Close();
			// Only the first three characters are examined, so "SUT" must begin the line: "SUT02
			// header" matches, while "XSUT" becomes "XSU" and does not.
			if (line.Length >= 3) {
				line = line.Substring(0, 3);
			}

			if (line.IndexOf("SUT") != -1) {
				return true;
			}
			else {
				return false;
			}
		}



		/// <summary>
		/// 2次元テキストファイルを読み込む．
		/// </summary>
		/// <param name="filename">ファイル名．</param>
		/// <param name="data">データクラス．そこにファイルを読み込む．</param>
		/// <returns>成功：True．失敗：False</returns>
		public bool LoadText2D(string filename, Data3DDouble data, double scaleFactorX, double scaleFactorZ) {
			// テキスト形式の2次元ファイルをロード
			SurfFileText text = new SurfFileText();
			// Unlike Load, this path runs no detection and leaves errorCode untouched; the scale
			// factors go straight to the text reader.
			if (!text.Load2D(filename, data, scaleFactorX, scaleFactorZ)) {
				if (ShowErrorMessage) MessageBox.Show("File could not be opened(File Not Supported)\n" + filename,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// テキストファイルを読み込む 3次元テーブル．
		/// </summary>
		/// <param name="filename">ファイル名．</param>
		/// <param name="data">データクラス．そこにファイルを読み込む．</param>
		/// <returns>成功：true，失敗：false</returns>
		public bool LoadText3DTable(string filename, Data3DDouble data, double scaleFactorX, double scaleFactorY, double scaleFactorZ) {
			// テキスト形式のテーブル状ファイルをロード
			SurfFileText text = new SurfFileText();
			// The three scale factors go straight to SurfFileText.Load3D, which uses the X and Y
			// factors as grid pitches.
			if (!text.Load3D(filename, data, scaleFactorX, scaleFactorY, scaleFactorZ)) {
				if (ShowErrorMessage) MessageBox.Show("File could not be opened(File Not Supported)\n" + filename,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}




		/// <summary>
		/// 形状データファイルを保存する．
		/// </summary>
		/// <returns>成功：ファイル形式タイプ，失敗：SurfFileFormat.ERROR</returns>
		public SurfFileFormat Save(string FileName, Data3DDouble data) {
			// Save picks the format from the extension alone, with no look at the data.
			SurfFileFormat sff;

			// 大小文字を無視する．
			string ext = Path.GetExtension(FileName).Trim(".".ToCharArray()).ToLower();

			// 拡張子で判別
			if (ext == "suf".ToLower()) {
				// SUF形式で保存．

				// もし，saveが成功しなければ．
				if (!SurfFileSUF.Save(FileName, data, SurfFileSUFFormat.IwateUniv)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be saved", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.SUF;
			}
			else if (ext == "sdf".ToLower()) {
				// SDF形式で保存
				if (!UDFFileHandler.Save(FileName, data)) {
					if (ShowErrorMessage) MessageBox.Show("File could not be saved", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return SurfFileFormat.ERROR;
				}
				sff = SurfFileFormat.UDF;
			}
			else {
				// Any other extension returns ERROR without creating a file.
				if (ShowErrorMessage) MessageBox.Show("File could not be saved: File format is not supported.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return SurfFileFormat.ERROR;
			}

			return sff;
		}
	}
}

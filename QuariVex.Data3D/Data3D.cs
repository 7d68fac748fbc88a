/*
 * Holds the shared state of a regular grid of height samples: point counts and spacing along X and
 * Y, a per-point validity mask, a file name, comment text and the most recent error code. A
 * subclass allocates validZ together with its own height array and sets initialized. Until then,
 * every counting and validity query here returns -1 or false and records NotInitialized. Range
 * checks record InvalidXY in the same field, and only SetInitialValues resets it, so ErrorCode
 * reports the latest failure rather than the outcome of the latest call.
 */
using System;
using System.IO;

namespace QuariVex.Data3D
{
    /// <summary>
    /// XY平面座標およびZ方向の値を格納する3次元データの基底クラス
    /// </summary>
    public abstract class Data3D
    {
        /// <summary>
        /// 初期化されているかどうか
        /// </summary>
        protected bool initialized;
        /// <summary>
        /// 各座標のZ値が有効かどうか
        /// </summary>
        protected bool[,] validZ;
        /// <summary>
        /// X方向の要素数
        /// </summary>
        protected int dataNumX;
        /// <summary>
        /// Y方向の要素数
        /// </summary>
        protected int dataNumY;
        /// <summary>
        /// X方向の座標間隔
        /// </summary>
        protected double pitchX;
        /// <summary>
        /// Y方向の座標間隔
        /// </summary>
        protected double pitchY;
        /// <summary>
        /// ファイル名
        /// </summary>
        protected string fileName;
        /// <summary>
        /// ファイルのコメント
        /// </summary>
        protected string comment;
        /// <summary>
        /// 最後に発生したエラーコード
        /// </summary>
        protected Data3DErrorCode errorCode;

        // 下記はread only
        private const int minX = 0;
        /// <summary>
        /// Indices always start at 0 on both axes, so valid X indices run from 0 to dataNumX - 1,
        /// and the same holds for Y.
        /// </summary>
        private const int minY = 0;

        /// <summary>
        /// X座標の下限
        /// </summary>
        public int LowerBoundX { get { return minX; } }
        /// <summary>
        /// Y方向の下限
        /// </summary>
        public int LowerBoundY { get { return minY; } }
        /// <summary>
        /// X方向の上限
        /// </summary>
        public int UpperBoundX { get { return dataNumX - 1; } }
        /// <summary>
        /// Y座標の上限
        /// </summary>
        public int UpperBoundY { get { return dataNumY - 1; } }

        /// <summary>
        /// X方向の要素数。大きくするとエラーを起こすことがあり注意が必要
        /// </summary>
        public int DataNumX
        {
            get { return dataNumX; }
            set
            {
                // Zero or negative counts are ignored without setting an error code, and no array
                // is reallocated here.
                if (value > 0) dataNumX = value;
            }
        }
        /// <summary>
        /// Y方向の要素数。大きくするとエラーを起こすことがあり注意が必要
        /// </summary>
        public int DataNumY
        {
            get { return dataNumY; }
            set
            {
                if (value > 0) dataNumY = value;
            }
        }
        /// <summary>
        /// X方向の長さ
        /// </summary>
        public double SizeX { get { return (dataNumX - 1) * pitchX; } }
        /// <summary>
        /// Y方向の長さ
        /// </summary>
        public double SizeY { get { return (dataNumY - 1) * pitchY; } }
        /// <summary>
        /// 面積
        /// </summary>
        public double Area { get { return SizeX * SizeY; } }
        /// <summary>
        /// X方向の座標間隔
        /// </summary>
        public double PitchX
        {
            get { return pitchX; }
            set
            {
                // A non-positive pitch is dropped silently and the previous spacing is kept;
                // PitchY follows the same rule.
                if (value > 0) pitchX = value;
            }
        }
        /// <summary>
        /// Y方向の座標間隔
        /// </summary>
        public double PitchY
        {
            get { return pitchY; }
            set
            {
                if (value > 0) pitchY = value;
            }
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// コメント
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// データの個数の計算値
        /// </summary>
        public int TotalNumber
        {
            get
            {
                // Returns -1 rather than a count when uninitialized, and an initialized grid
                // always has at least one point, so any non-positive result means an error.
                if (!ErrorCheckInitialize()) return -1;
                return dataNumX * dataNumY;
            }
        }

        /// <summary>
        /// 有効なデータの個数
        /// </summary>
        public int TotalValidNumber
        {
            get
            {
                if (!ErrorCheckInitialize()) return -1;
                // Derived by subtraction, so every read walks the whole grid through
                // TotalInvalidNumber, and callers that read it several times repeat that full scan
                // each time.
                return TotalNumber - TotalInvalidNumber;
            }
        }

        /// <summary>
        /// 無効なデータの個数
        /// </summary>
        public int TotalInvalidNumber
        {
            get
            {
                if (!ErrorCheckInitialize()) return -1;
                int invNum = 0;
                for (int j = 0; j < dataNumY; j++)
                {
                    for (int i = 0; i < dataNumX; i++)
                    {
                        // Goes through the bounds-checked accessor, but the indices here are
                        // always in range, so in effect it only reads the mask.
                        if (!ZValidOutput(i, j)) invNum++;
                    }
                }
                return invNum;
            }
        }
        /// <summary>
        /// 最後に発生したエラーコードを取得
        /// </summary>
        public Data3DErrorCode ErrorCode { get { return errorCode; } }

        /// <summary>
        /// 初期値に設定
        /// </summary>
        protected void SetInitialValues()
        {
            // Leaves the object uninitialized with zero points, so UpperBoundX and UpperBoundY
            // become -1 and any loop from a lower to an upper bound runs zero times; the pitches
            // return to 1.
            initialized = false;
            validZ = null;
            errorCode = Data3DErrorCode.NoError;
            dataNumX = 0;
            dataNumY = 0;
            pitchX = 1;
            pitchY = 1;
        }
        /// <summary>
        /// 初期化されているかの確認
        /// </summary>
        /// <returns>初期化されていたらtrue</returns>
        protected bool ErrorCheckInitialize()
        {
            if (initialized == false)
            {
                // Only records the failure; each caller picks its own sentinel return value.
                errorCode = Data3DErrorCode.NotInitialized;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Z軸方向の値の有効性を出力
        /// </summary>
        /// <param name="X">X方向の位置のインデクス</param>
        /// <param name="Y">Y方向の位置のインデクス</param>
        /// <returns>有効ならtrue、無効ならfalse</returns>
        public bool ZValidOutput(int X, int Y)
        {
            // Initialization is checked first, so an uninitialized object reports NotInitialized
            // rather than InvalidXY, and out-of-range indices give false instead of throwing.
            if (!ErrorCheckInitialize() || !ErrorCheckValidXY(X, Y)) return false;
            return validZ[X, Y];
        }
        /// <summary>
        /// 座標上の点がすべてZ方向有効値なら有効値
        /// </summary>
        /// <param name="X">x座標</param>
        /// <param name="Y">y座標</param>
        /// <returns>有効ならtrue、無効ならfalse</returns>
        public bool ZValidOutput(double X, double Y)
        {
            if (!ErrorCheckInitialize()) return false;

            // Truncation picks the lower corner of a grid cell in index units, e.g. (2.5, 1.2)
            // selects corners (2,1), (2,2), (3,1) and (3,2).
            int x, y, narrowX, wideX, narrowY, wideY;
            x = (int)X;
            y = (int)Y;
            narrowX = x;
            wideX = x + 1;
            narrowY = y;
            wideY = y + 1;

            // All four corners must lie in range, so any X on the last column or Y on the last
            // row, even an integer one, gives false because x + 1 or y + 1 falls outside.
            if (!ErrorCheckValidXY(narrowX, narrowY) ||
                !ErrorCheckValidXY(narrowX, wideY) ||
                !ErrorCheckValidXY(wideX, narrowY) ||
                !ErrorCheckValidXY(wideX, wideY)) return false;

            return (validZ[narrowX, narrowY] && validZ[narrowX, wideY] &&
                validZ[wideX, narrowY] && validZ[wideX, wideY]) ? true : false;
        }

        /// <summary>
        /// 引数のXYが有効範囲かを調べ、無効ならエラーコードを無効XYにするだけ
        /// </summary>
        /// <param name="x">X座標のインデクス</param>
        /// <param name="y">Y座標のインデクス</param>
        /// <returns>有効な座標ならtrue、そうでないならfalse</returns>
        private bool ErrorCheckValidXY(int x, int y)
        {
            // The upper limits are exclusive counts, so on a 4 by 3 grid x must be 0..3 and y must
            // be 0..2.
            if (x < 0 || x >= dataNumX || y < 0 || y >= dataNumY)
            {
                errorCode = Data3DErrorCode.InvalidXY;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Z軸方向の値の有効性を入力
        /// </summary>
        /// <param name="X">x軸方向の位置のインデクス</param>
        /// <param name="Y">y軸方向の位置のインデクス</param>
        /// <param name="TorF">Z値が有効ならTrue、無効ならFalse</param>
        /// <returns>初期化されていればtrue</returns>
        public bool ZValidInput(int X, int Y, bool TorF)
        {
            if (!ErrorCheckInitialize()) return false;
            // There is no range check here, so an index outside the allocated mask throws
            // IndexOutOfRangeException.
            validZ[X, Y] = TorF;
            return true;
        }

        /// <summary>
        /// コメントを追加し、改行を挿入する
        /// </summary>
        /// <param name="addComment">追加するコメント</param>
        /// <returns>コメントの結果</returns>
        public string AddCommentNewLine(string addComment)
        {
            // A null comment is treated as empty, so the concatenation below always has a string
            // to extend.
            if (comment == null) comment = "";
            // TrimEnd with an empty character array removes trailing white space, including an
            // earlier line break, e.g. "abc \r\n" followed by "def" becomes "abc\r\ndef".
            comment = comment.TrimEnd(new char[] { });
            // The CRLF separator is added only when earlier text exists, so the first addition has
            // no leading line break.
            if (comment.Length != 0)
                comment += "\r\n";
            comment += addComment;
            return comment;
        }

        public string AddFilenameString(string addString)
        {
            // Each character that the platform forbids in file names is replaced with an
            // underscore before the text is inserted.
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                addString = addString.Replace(invalidChar, '_');
            }
            // The suffix goes between name and extension, e.g. "scan.csv" with "_01" becomes
            // "scan_01.csv"; GetFileNameWithoutExtension returns only the name, so any directory
            // part of fileName is not kept.
            fileName = Path.GetFileNameWithoutExtension(fileName) + addString + Path.GetExtension(fileName);
            return fileName;
        }
    }
}

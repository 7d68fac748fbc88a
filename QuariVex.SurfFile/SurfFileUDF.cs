/*
 * Reads and writes surface height grids held in a Data3DDouble as a text or binary file made of a
 * header, a data area and a trailer. Load picks the ASCII or binary reader from the first byte of
 * the file. Each reader fills the header fields, builds the grid, multiplies raw values by zScale,
 * and then undoes the ZShift stored in the trailer. Save picks zScale and that shift for the
 * chosen data type, then writes the header, the values, optional per-profile checksums and the
 * trailer. Header fields, dataType and the error code are instance state shared by every step, and
 * the data type's largest value marks a missing point.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    public class SurfFileUDF
    {
        /// <summary>
        /// Widths of the fixed binary header fields. Each text field is written and read with
        /// exactly this many bytes, and the version width also holds the leading A/B type letter.
        /// The text property setters below cut their strings to these widths.
        /// </summary>
        private const int HeaderLengthVersionNumber = 8;
        private const int HeaderLengthManufacID = 10;
        private const int HeaderLengthCreateDate = 12;
        private const int HeaderLengthModDate = 12;
        /// <summary>
        /// NumPoints and NumProfiles go into the binary header as UInt16 values, two bytes each.
        /// </summary>
        private const int HeaderLengthNumPoints = 2;
        private const int HeaderLengthNumProfiles = 2;
        private const int HeaderLengthXScale = 8;
        private const int HeaderLengthYScale = 8;
        private const int HeaderLengthZScale = 8;
        private const int HeaderLengthZResolution = 8;
        private const int HeaderLengthCompression = 1;
        private const int HeaderLengthDataType = 1;
        private const int HeaderLengthCheckType = 1;
        private const int HeaderLengthMax = 12;
        /// <summary>
        /// Indexed by the numeric data type code. The entry is the digit count placed in the D or E
        /// format string: an entry of 5 builds "{0:D5} ". The float types add 8 to it when counting
        /// how many values fit on a line.
        /// </summary>
        private int[] ASCIIFieldLength = { 3, 5, 10, 6, 4, 6, 11, 6 };
        /// <summary>
        /// TypeMax and TypeMin are indexed by the numeric dataType code. TypeMax of the current
        /// type is the no-data marker in both file kinds, and the pair also bounds the raw range
        /// used when zScale is chosen automatically.
        /// </summary>
        private double[] TypeMax = { 255, 65535, 4294967295, 3.4e38, 127, 32767, 2147483647, 1.7e308 };
        private double[] TypeMin = { 0, 0, 0, -3.4e38, -128, -32768, -2147483648, -1.7e308 };

        private const string DefaultVersionNumber = "BCR-1.0";
        private const string DefaultManufacID = "SampleLab";
        private const int DefaultNumPoints = 0;
        private const int DefaultNumProfiles = 0;
        private const double DefaultXScale = 0;
        private const double DefaultYScale = 0;
        private const double DefaultZScale = 0;
        private const double DefaultZResolution = -1.0;
        private const UDFCompression DefaultCompression = UDFCompression.None;
        private const UDFFileType DefaultFileType = UDFFileType.ASCII;
        private const UDFDataType DefaultDataType = UDFDataType.ULONGINT;
        private const UDFCheckType DefaultCheckType = UDFCheckType.None;
        private const string DefaultTrailer = "";
        private const int DefaultLineLengthMax = 80;
        private const UDFCheckSumErrorAction DefaultCheckSumErrorAction = UDFCheckSumErrorAction.None;
        private const bool DefaultFileTypeCapital = false;
        /// <summary>
        /// Height stored in the grid for points without data when loading. It equals the DOUBLE
        /// entry of TypeMax.
        /// </summary>
        private const double DefaultInvalidDataZ = 1.7e308;
        private const bool DefaultZScaleAuto = true;

        /// <summary>
        /// Name of the XML element in the trailer that carries the height shift added on save.
        /// </summary>
        private const string trailerZShiftXmlTagString = "ZShift";

        /// <summary>
        /// Last error code. Load and Save reset it to NoError, and a failing step sets it.
        /// DeconvertZ on an over-range point and an unparsable ASCII value also set it while the
        /// call still returns true, so a successful result can come with a code other than NoError.
        /// </summary>
        private UDFErrorCode error;

        private string versionNumber;
        /// <summary>
        /// UDFバージョン番号
        /// </summary>
        public string VersionNumber
        {
            get { return versionNumber; }
            // The value is cut to its first 8 characters, so "ABCDEFGHIJ" becomes "ABCDEFGH". The
            // file readers write the backing field directly and skip this cut.
            set
            {
                versionNumber = value;
                if (versionNumber.Length - HeaderLengthVersionNumber > 0)
                    versionNumber = versionNumber.Remove(HeaderLengthVersionNumber, versionNumber.Length - HeaderLengthVersionNumber);
            }
        }

        private string manufacID;
        /// <summary>
        /// 製造者
        /// </summary>
        public string ManufacID
        {
            get { return manufacID; }
            // Cut at 10 characters, the binary field width. Padding up to the width happens only
            // when the binary header is written.
            set
            {
                manufacID = value;
                if (manufacID.Length - HeaderLengthManufacID > 0)
                    manufacID = manufacID.Remove(HeaderLengthManufacID, manufacID.Length - HeaderLengthManufacID);
            }
        }

        private string createDate;
        /// <summary>
        /// 製造日時
        /// </summary>
        public string CreateDate
        {
            get { return createDate; }
            set
            {
                createDate = value;
                // Cut at 12 characters, which is the length SetDate produces for a four-digit
                // year.
                if (createDate.Length - HeaderLengthCreateDate > 0)
                    createDate = createDate.Remove(HeaderLengthCreateDate, createDate.Length - HeaderLengthCreateDate);
            }
        }

        private string modDate;
        /// <summary>
        /// 修正日時
        /// </summary>
        public string ModDate
        {
            get { return modDate; }
            set
            {
                modDate = value;
                if (modDate.Length - HeaderLengthModDate > 0)
                    modDate = modDate.Remove(HeaderLengthModDate, modDate.Length - HeaderLengthModDate);
            }
        }

        private int numPoints;
        /// <summary>
        /// 1プロファイルの点数
        /// </summary>
        public int NumPoints
        {
            set
            {
                // Negative input becomes 0. Save always overwrites this field from data.DataNumX
                // in SaveSetConditions, so setting it before Save does not change the written
                // count.
                if (value >= 0)
                    numPoints = value;
                else
                    numPoints = 0;
            }
            get { return numPoints; }
        }

        private int numProfiles;
        /// <summary>
        /// 総プロファイル数
        /// </summary>
        public int NumProfiles
        {
            set
            {
                // Negative input becomes 0. Like NumPoints, Save replaces it with data.DataNumY.
                if (value >= 0)
                    numProfiles = value;
                else
                    numProfiles = 0;
            }
            get { return numProfiles; }
        }

        private double xScale;
        /// <summary>
        /// X方向ピッチ
        /// </summary>
        public double XScale
        {
            set
            {
                // Negative input becomes 0. Save replaces it with data.PitchX, and Load passes the
                // pitch it read to data.Create.
                if (value >= 0)
                    xScale = value;
                else
                    xScale = 0;
            }
            get { return xScale; }
        }

        private double yScale;
        /// <summary>
        /// Y方向ピッチ
        /// </summary>
        public double YScale
        {
            set
            {
                // Negative input becomes 0. Save replaces it with data.PitchY.
                if (value >= 0)
                    yScale = value;
                else
                    yScale = 0;
            }
            get { return yScale; }
        }

        private double zScale;
        /// <summary>
        /// Z方向スケーリング係数
        /// </summary>
        public double ZScale
        {
            set
            {
                // Negative input becomes 0. On save, zero makes DetermineZScaleZShift choose a
                // scale; for integer types, ZScaleAuto also does. On load, every raw value is
                // multiplied by this factor.
                if (value >= 0)
                    zScale = value;
                else
                    zScale = 0;
            }
            get { return zScale; }
        }

        /// <summary>
        /// Z方向分解能[mm]
        /// </summary>
        public double ZResolution;

        /// <summary>
        /// Holds the numeric compression code as a char. SetCompression accepts only None, but the
        /// ASCII reader can also store code 1.
        /// </summary>
        private char compression;
        public UDFCompression Compression
        {
            get { return (UDFCompression)compression; }
        }

        /// <summary>
        /// Holds the numeric file type code. Load decides its reader from the file's first byte
        /// through a local variable and does not store the result here.
        /// </summary>
        private char fileType;
        public UDFFileType FileType
        {
            get { return (UDFFileType)fileType; }
            set { fileType = (char)value; }
        }

        /// <summary>
        /// Holds the numeric data type code, which also serves as the index into TypeMax, TypeMin
        /// and ASCIIFieldLength.
        /// </summary>
        private char dataType;
        public UDFDataType DataType
        {
            get { return (UDFDataType)dataType; }
            set { dataType = (char)value; }
        }

        /// <summary>
        /// Holds the numeric check type code. Both writers emit checksums only for IntegerTrace.
        /// </summary>
        private char checkType;
        public char CheckType
        {
            get { return checkType; }
        }

        /// <summary>
        /// トレーラ
        /// </summary>
        public string Trailer;

        private int lineLengthMax;
        /// <summary>
        /// １行の最大長さ[Byte]
        /// </summary>
        public int LineLengthMax
        {
            set
            {
                // A negative value is ignored and the previous limit is kept. Zero makes
                // SaveASCIIDataAreaCalcDataNumPerLine put a whole profile on one line.
                if (value >= 0)
                    lineLengthMax = value;
            }
            get { return lineLengthMax; }
        }

        private UDFCheckSumErrorAction checkSumErrorAction;
        /// <summary>
        /// チェックサムエラー時の処理
        /// </summary>
        public UDFCheckSumErrorAction CheckSumErrorAction
        {
                get { return checkSumErrorAction; }
        }

        /// <summary>
        /// Height written for missing points and for profiles invalidated by a checksum mismatch.
        /// Each call of the four-argument Load sets it.
        /// </summary>
        private double InvalidDataZ;

        /// <summary>
        /// Counts the profiles whose checksum did not match during the last Load. Load sets it back
        /// to 0 first.
        /// </summary>
        private int checkSumErrorNumber;
        public int CheckSumErrorNumber
        {
            get { return checkSumErrorNumber; }
        }

        public UDFErrorCode Error
        {
            get { return error; }
        }

        /// <summary>
        /// データにAVEを引くならTrue。ただし、データタイプが整数のときは、データが負にならないように、補正する。
        /// ファイルに書き込まれるのは、このメンバ変数Zscaleである。
        /// </summary>
        public bool ZeroAverage;
        /// <summary>
        /// 読み込み時は、trueにする。
        /// 書き込み時に、ZScaleで指定した値をZScaleメンバ変数に書き込んでほしくないならtrue。そうでない時は、false。
        /// </summary>
        public bool ZScaleAuto;
        /// <summary>
        /// LoadやSaveの時に、Capitalにするなら、true
        /// </summary>
        private bool FileTypeCapital;

        /// <summary>
        /// Every default goes through the same setters and Set methods as caller input, so defaults
        /// get the same checks and trimming. Both dates start at the current local time.
        /// </summary>
        public SurfFileUDF()
        {
            VersionNumber = DefaultVersionNumber;
            ManufacID = DefaultManufacID;
            SetCreateDateNow();
            SetModDateNow();
            NumPoints = DefaultNumPoints;
            NumProfiles = DefaultNumProfiles;
            XScale = DefaultXScale;
            YScale = DefaultYScale;
            ZScale = DefaultZScale;
            ZResolution = DefaultZResolution;
            SetCompression( DefaultCompression );
            SetFileType( DefaultFileType );
            SetDataType( DefaultDataType );
            SetCheckType( DefaultCheckType );
            Trailer = DefaultTrailer;
            LineLengthMax = DefaultLineLengthMax;
            SetCheckSumErrorAction( DefaultCheckSumErrorAction );
            InvalidDataZ = DefaultInvalidDataZ;
            FileTypeCapital = DefaultFileTypeCapital;
            checkSumErrorNumber = 0;
            error = UDFErrorCode.NoError;
            ZScaleAuto = DefaultZScaleAuto; //Trueのほうが、header情報に設定するZScaleの値の上昇を抑制できる。
        }

        /// <summary>
        /// data3Dはファイルを読み込む先であり、呼び出す前には、何もデータが入っていなくてかまわない。
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="data"></param>
        /// <param name="checkSumErrorAct"></param>
        /// <returns>falseの場合、エラー。trueの場合、成功。</returns>
        public bool Load(string fileName, Data3DDouble data, UDFCheckSumErrorAction checkSumErrorAct, double invalidValueZ)
        {
            // The action and the marker height from the arguments stay on the object, and later
            // calls of the two-argument overload reuse them.
            SetCheckSumErrorAction(checkSumErrorAct);
            InvalidDataZ = invalidValueZ;

            int fileType;
            bool result = false;

            // The counter and error are cleared before the file is touched, so they describe only
            // this call.
            checkSumErrorNumber = 0;
            error = UDFErrorCode.NoError;
            // A result of -1 means the file could not be opened, and -2 means its first byte is
            // neither letter. Both return false before any reader runs.
            if ((fileType = LoadGetFileType(fileName)) < 0)
                return false;

            if (fileType == (int)UDFFileType.ASCII)
                result = LoadASCII(fileName, data);
            else
                result = LoadBinary(fileName, data);

            return result;
        }

        public bool Load(string fileName, Data3DDouble data)
        {
            // Reuses the action and marker height kept from the last four-argument call or from
            // the constructor.
            return Load(fileName, data, this.checkSumErrorAction, this.InvalidDataZ);
        }

        public bool Save(string fileName, Data3DDouble data, UDFFileType udfFileType, UDFDataType udfDataType, UDFCheckType udfCheckType,
            string versionNum, bool createDateCurrent, bool modDateCurrent, string trail, double zScal, double zReso)
        {
            bool res = false;
            // The type, data type and check type are stored on the object, but each Set method
            // keeps the old value when it rejects its argument.
            SetFileType(udfFileType);
            SetDataType(udfDataType);
            SetCheckType(udfCheckType);
            if (createDateCurrent == true)
                SetCreateDateNow();
            if (modDateCurrent == true)
                SetModDateNow();
            // Trailer and ZScale taken from the arguments remain object state after Save, and
            // DetermineZScaleZShift may replace zScale again.
            Trailer = trail;
            ZScale = zScal;
            ZResolution = zReso;

            double zShift;
            // Both the scale choice and the writers work on the value returned by data.Clone().
            Data3DDouble dataReplica = data.Clone();

            error = UDFErrorCode.NoError;

            // zScale must be settled before either writer runs, because both header writers store
            // this field and DeconvertZ divides by it.
            DetermineZScaleZShift(dataReplica, out zShift);
            // Copies the grid size and pitches into the header fields. An empty grid or a negative
            // pitch fails with InvalidData before any file is created.
            if (SaveSetConditions(dataReplica) == false)
                return false;

            if (fileType == (char)UDFFileType.ASCII)
                res = SaveASCII(fileName, dataReplica, zShift);
            else
                res = SaveBinary(fileName, dataReplica, zShift);

            return res;
        }

        public bool Save(string fileName, Data3DDouble data, UDFFileType udfFileType, UDFDataType udfDataType, UDFCheckType udfCheckType)
        {
            // This and the shorter overloads always stamp both dates with the current time, and
            // they reuse the current version, trailer, scale and resolution.
            return Save(fileName, data, udfFileType, udfDataType, udfCheckType, this.versionNumber, true, true, this.Trailer, this.ZScale, this.ZResolution);
        }

        public bool Save(string fileName, Data3DDouble data, UDFFileType udfFileType)
        {
            return Save(fileName, data, udfFileType, (UDFDataType)this.dataType, (UDFCheckType)this.checkType, this.versionNumber, true, true, this.Trailer, this.ZScale, this.ZResolution);
        }

        public bool Save(string fileName, Data3DDouble data)
        {
            return Save(fileName, data, (UDFFileType)this.fileType, (UDFDataType)this.dataType, (UDFCheckType)this.checkType, this.versionNumber, true, true, this.Trailer, this.ZScale, this.ZResolution);
        }

        public bool SetFileType(UDFFileType input)
        {
            // Any other value is rejected and leaves the previous type in place.
            if (input != UDFFileType.ASCII && input != UDFFileType.Binary)
                return false;

            fileType = (char)input;
            return true;
        }

        public bool SetCompression(UDFCompression input)
        {
            // Only None is accepted here.
            if (input != UDFCompression.None)
                return false;

            compression = (char)input;
            return true;
        }

        public bool SetDataType(UDFDataType input)
        {
            // Accepts the eight known data types. Anything else leaves dataType unchanged and
            // returns false.
            if(input != UDFDataType.UCHAR && input != UDFDataType.UINTEGER && input != UDFDataType.ULONGINT &&
                    input != UDFDataType.FLOAT && input != UDFDataType.CHAR && input != UDFDataType.INTEGER &&
                    input != UDFDataType.LONGINT && input != UDFDataType.DOUBLE)
                return false;

            dataType = (char)input;
            return true;
        }

        public bool SetCheckType(UDFCheckType input)
        {
            // Only None and IntegerTrace are accepted.
            if(input!= UDFCheckType.None && input!= UDFCheckType.IntegerTrace)
                return false;

            checkType = (char)input;
            return true;
        }

        public bool SetCheckSumErrorAction(UDFCheckSumErrorAction input)
        {
            if(input != UDFCheckSumErrorAction.None && input != UDFCheckSumErrorAction.InvalidateProfile)
                return false;

            checkSumErrorAction = input;
            return true;
        }

        public void SetCreateDateNow()
        {
            // Uses local time, not UTC.
            System.DateTime now = System.DateTime.Now;
            createDate = SetDate(now.Day, now.Month, now.Year, now.Hour, now.Minute);
        }

        public void SetCreateDate(int day, int month, int year, int hour, int minute)
        {
            createDate = SetDate(day, month, year, hour, minute);
        }

        public void SetModDateNow()
        {
            System.DateTime now = System.DateTime.Now;
            modDate = SetDate(now.Day, now.Month, now.Year, now.Hour, now.Minute);
        }

        public void SetModDate(int day, int month, int year, int hour, int minute)
        {
            modDate = SetDate(day, month, year, hour, minute);
        }

        /// <summary>
        /// 引数には十分な桁があるものと扱う。
        /// </summary>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <returns></returns>
        private string SetDate(int day, int month, int year, int hour, int minute)
        {
            // Builds day, month, year, hour and minute in that order. "{0:00}" pads each to at
            // least two digits and never shortens a number: day 5, month 3 and hour 9, minute 7
            // around a four-digit year give "0503" + year + "0907", twelve characters in all.
            string ret = "";

            ret += String.Format("{0:00}", day);
            ret += String.Format("{0:00}", month);
            ret += String.Format("{0:00}", year);
            ret += String.Format("{0:00}", hour);
            ret += String.Format("{0:00}", minute);

            return ret;
        }

        private int GetBinarySize()
        {
            // Byte width of one value for the current data type, the same widths the binary reader
            // and writer use. CHAR counts as two bytes, and -1 means an unknown type.
            if (dataType == (int)UDFDataType.UCHAR)
                return 1;
            if (dataType == (int)UDFDataType.UINTEGER || dataType == (int)UDFDataType.CHAR)
                return 2;
            if (dataType == (int)UDFDataType.ULONGINT || dataType == (int)UDFDataType.FLOAT || 
                dataType == (int)UDFDataType.LONGINT)
                return 4;
            if (dataType == (int)UDFDataType.DOUBLE)
                return 8;

            return -1;
        }

        /// <summary>
        /// 単にバイナリかアスキーかを調べるだけ。ファイルが開けなかったら、戻り値が-1。どちらでもないとき、-2。
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private int LoadGetFileType(string fileName)
        {
            FileStream fs;
            int fileType;
            int c;

            try
            {
                // Opening can fail for a missing file or a denied path, and the catch maps every
                // such failure to -1.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return -1;
            }
            // Only the first byte is read, and the stream is closed straight away. Both writers
            // put 'A'/'a' or 'B'/'b' first.
            c = fs.ReadByte();
            fs.Close();
            if (c == 'A' || c == 'a')
                fileType = (int)UDFFileType.ASCII;
            else if (c == 'B' || c == 'b')
                fileType = (int)UDFFileType.Binary;
            else
                return -2;

            return fileType;
        }

        private bool DetermineZScaleZShift(Data3DDouble data, out double zShift)
        {
            zShift = 0;
            // Float types store (z + zShift) / zScale directly. A positive zScale is kept, and a
            // zero one becomes 1. The heights are shifted only when ZeroAverage asks for it.
            if (dataType == (int)UDFDataType.FLOAT || dataType == (int)UDFDataType.DOUBLE)
            {
                if (zScale <= 0)
                    zScale = 1.0;

                if (ZeroAverage == true)
                    zShift = -data.ZAve();
            }
            else if (dataType == (int)UDFDataType.UCHAR || dataType == (int)UDFDataType.UINTEGER ||
                        dataType == (int)UDFDataType.ULONGINT || dataType == (int)UDFDataType.CHAR ||
                        dataType == (int)UDFDataType.INTEGER || dataType == (int)UDFDataType.LONGINT)
            {
                // The full raw span of the type minus 4, which leaves two codes free at each end
                // so that the top code stays free for the no-data marker. A TypeMax/TypeMin pair
                // of 65535 and 0 gives 65531.
                double denominator = TypeMax[dataType] - TypeMin[dataType] - 4;

                // Unsigned types, or ZeroAverage off: MinZ maps to TypeMin+2. With the pair
                // 65535/0, MinZ -1 and MaxZ 2, zScale = 3/65531 and zShift = 1 + 2·zScale.
                // DeconvertZ then gives raw 2 for -1 and raw 65533 for 2.
                if (TypeMin[dataType] == 0 || ZeroAverage == false)
                {
                    if (zScale <= 0 || ZScaleAuto == true)
                        zScale = (data.MaxZ - data.MinZ) / denominator;
                    zShift = -data.MinZ + zScale * (TypeMin[dataType] + 2);
                }
                else
                {
                    // Signed types with ZeroAverage: the average maps to raw 0 and the larger
                    // deviation to half the span. With the pair 32767/-32768, average 1, MinZ 0
                    // and MaxZ 3, the largest deviation is 2. So zScale = 4/65531, and z = 3 maps
                    // to 32765.5.
                    if (zScale <= 0 || ZScaleAuto == true)
                    {
                        double max = Math.Max(Math.Abs(data.MaxZ - data.ZAve()), Math.Abs(data.MinZ - data.ZAve()));
                        zScale = 2.0 * max / denominator;
                    }
                    zShift = -data.ZAve();
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// 上記変換を行う。データが、最大値、最小値を超える場合は、それをUDFBasic.NoData3DをZInputに入れ、以降の表示段階でそれらの値を飽和させることで対応している。
        /// あるY方向位置での全プロファイルを変換データ列を、配列rzに入れて返す。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="data"></param>
        /// <param name="zShift"></param>
        /// <returns></returns>
        private double DeconvertZ(int x, int y, Data3DDouble data, double zShift)
        {
            double rz = 0;                  //ファイル変換先データ
                                           
            

            // Missing points are written as the type's maximum, which readers treat as no data.
            if (data.ZValidOutput(x, y) == true)
            {
                //変換
                double temp = (data.ZOutput(x, y) + zShift) / zScale;
                // An out-of-range value sets SaveOverRange, marks the point invalid in the grid
                // passed in and is written as the no-data marker. The save itself goes on and
                // still returns true.
                if (temp < TypeMin[dataType] || temp > TypeMax[dataType])
                {
                    error = UDFErrorCode.SaveOverRange;
                    data.ZValidInput(x, y, false);
                    return TypeMax[dataType];
                }
                // The value is narrowed to the stored type here. CHAR uses Convert.ToInt16, which
                // rounds to the nearest value with ties to even, while the INTEGER and LONGINT
                // casts drop the fraction.
                switch ((int)dataType)
                {
                    case (int)UDFDataType.UCHAR:
                        rz = (byte)CMyMath.Fint(temp);
                        break;
                    case (int)UDFDataType.UINTEGER:
                        rz = (ushort)CMyMath.Fint(temp);
                        break;
                    case (int)UDFDataType.ULONGINT:
                        rz = Convert.ToUInt64(CMyMath.Fuint(temp));
                        break;
                    case (int)UDFDataType.FLOAT:
                        rz = (float)temp;
                        break;
                    case (int)UDFDataType.CHAR:
                        rz = Convert.ToInt16(temp);
                        break;
                    case (int)UDFDataType.INTEGER:
                        rz = (short)temp;
                        break;
                    case (int)UDFDataType.LONGINT:
                        rz = (int)temp;
                        break;
                    case (int)UDFDataType.DOUBLE:
                        rz = temp;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                rz = TypeMax[dataType];
            }

            return rz;
        }

        private bool LoadASCII(string fileName, Data3DDouble data)
        {
            StreamReader fs=null;
            string stringHeader=null;
            string stringDataArea=null;

            // The steps run in order: open, split the text at '*', parse the header, then read the
            // values. The header must come first, because the data area needs numPoints,
            // numProfiles, zScale and dataType.
            if (LoadASCIIFileOpen(fileName, ref fs) == false)
                return false;
            if (LoadASCIIFileSetString(fs, ref stringHeader, ref stringDataArea) == false)
            {
                fs.Close();
                return false;
            }
            if (LoadASCIIHeader(ref stringHeader) == false)
            {
                fs.Close();
                return false;
            }
            if (LoadASCIIDataArea(ref stringDataArea, data) == false)
            {
                fs.Close();
                return false;
            }
            // ASCII files share the binary path's trailer handling, so the ZShift element written
            // by either writer is undone here.
            LoadBinaryProcessTrailer(data);
            fs.Close();
            return true;
        }

        private bool LoadASCIIFileOpen(string fileName, ref StreamReader fs)
        {
            try
            {
                fs = new StreamReader(fileName);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            // An empty file is rejected before it is read, with its own error code.
            if (fs.BaseStream.Length == 0)
            {
                error = UDFErrorCode.ZeroLengthFile;
                return false;
            }

            return true;
        }

        private bool LoadASCIIFileSetString(StreamReader fs, ref string stringHeader, ref string stringDataArea)
        {
            string content;

            try
            {
                // The whole file is held in memory, because the parser walks the data area by
                // index.
                content = fs.ReadToEnd();
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                fs.Close();
                return false;
            }

            string[] completeSplitted = null;
            // Splits into three pieces on '*': header, data area and trailer, and fewer than two
            // separators is rejected. The trailer runs to its last '*', so a '*' inside it (in a
            // comment) is kept.
            completeSplitted = content.Split(new char[] { '*' }, 3);
            fs.Close();

            if (completeSplitted.Length < 3)
            {
                error = UDFErrorCode.FormatInvalid;
                return false;
            }

            // The header piece still starts with the A/a letter, which
            // LoadASCIIHeaderVersionNumber skips.
            stringHeader = completeSplitted[0];
            stringDataArea = completeSplitted[1];
            // This cuts off the closing '*' that SaveASCIITrailer writes. If the third piece has
            // no '*', it is kept whole as the trailer.
            int trailerEnd = completeSplitted[2].LastIndexOf('*');
            Trailer = trailerEnd < 0 ? completeSplitted[2] : completeSplitted[2].Remove(trailerEnd);

            return true;
        }

        private void LoadASCIIHeaderVersionNumber(ref string str, int maxLength)
        {
            versionNumber = "";
            // Starts at index 1 to skip the type letter and stops after 7 characters or at a line
            // break. "aBCR-1.0\r\n" yields "BCR-1.0".
            for (int i = 1; i < maxLength; i++)
            {
                if (str[i] == '\r' || str[i] == '\n')
                    break;
                versionNumber += str[i].ToString();
            }
        }

        /// <summary>
        /// HeaderからXXX = YYYという形をピックアウトする。ピックアウトしたYYYを、ret文字列に格納する。
        /// </summary>
        /// <param name="str"></param>
        /// <param name="identifier"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private bool LoadASCIIHeaderPickOut(ref string str, string identifier, ref string ret)
        {
            // 大文字・小文字が正変しない問題に対処
            string upperStr = str.ToUpper();
            int p1, p2;
            string upperIdentifier = identifier.ToUpper();

            // The name is found case-insensitively at its first occurrence anywhere in the header.
            // So "NumPoint" finds the "NumPoints" line, and "Data" finds "DataType".
            if ((p1 = upperStr.IndexOf(upperIdentifier)) == -1)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // The position found in the upper-cased copy is reused on the original string to look
            // for the '=' after the name.
            if ((p1 = str.IndexOf('=', p1)) == -1)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // Skips the blanks after '=', so the value starts at its first visible character.
            for (p1++; str[p1] == '\f' || str[p1] == '\r' || str[p1] == '\t' || str[p1] == '\v' || str[p1] == ' '; p1++) ;

            // Each value must end with '\n'. SaveASCIIHeader writes every line with WriteLine,
            // which ends it that way.
            if ((p2 = str.IndexOf('\n', p1)) == -1)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // Takes the text through the '\n' and trims trailing whitespace, so "Xscale\t\t=
            // 0.5\r\n" gives "0.5".
            ret = str.Substring(p1, p2 - p1 + 1);
            char[] charsToTrim = new char[] { '\f', '\r', '\t', '\v', ' ', '\n' };
            ret = ret.TrimEnd(charsToTrim);
            return true;
        }

        /// <summary>
        /// オーバーロード
        /// </summary>
        /// <param name="str"></param>
        /// <param name="identifier"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private bool LoadASCIIHeaderPickOut(ref string str, string identifier, ref int ret)
        {
            // stringを返り値とする関数で戻す
            string ret_string = null;
            if (LoadASCIIHeaderPickOut(ref str, identifier, ref ret_string) == false)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // A line with nothing after '=' counts as an invalid header rather than as zero.
            if (ret_string.Length == 0)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            ret = Convert.ToInt32(ret_string);

            return true;
        }

        /// <summary>
        /// オーバーロード
        /// </summary>
        /// <param name="str"></param>
        /// <param name="identifier"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private bool LoadASCIIHeaderPickOut(ref string str, string identifier, ref double ret)
        {
            //stringを返り値とする関数で戻す
            string ret_string = null;
            if (LoadASCIIHeaderPickOut(ref str, identifier, ref ret_string) == false)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            if (ret_string.Length == 0)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            ret = Convert.ToDouble(ret_string);

            return true;
        }

        /// <summary>
        /// オーバーロード
        /// </summary>
        /// <param name="str"></param>
        /// <param name="identifier"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private bool LoadASCIIHeaderPickOutCompression(ref string str, string identifier, ref char ret)
        {
            // stringを返り値とする関数で戻す
            string ret_string = null;
            if (LoadASCIIHeaderPickOut(ref str, identifier, ref ret_string) == false)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // 入力が文字列1byteになっていなかったら，エラー
            if (ret_string.Length != 1)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // The digits give char codes 0 and 1, not the characters '0' and '1'. The letter N
            // gives None, and R gives code 1.
            if (ret_string == "0" || ret_string == "1")
            {
                ret = Convert.ToChar(Convert.ToInt32(ret_string));
            }
            // 0か1（数字），NかR（英字）にマッチしていなかったら，エラー
            else if (ret_string == "N")
            {
                // UDFCompression.Noneのとき
                ret = (char)UDFCompression.None;
            }
            else if (ret_string == "R")
            {
                ret = Convert.ToChar(1);
            }
            else
            {
                // Any other single character also fails here.
                return false;
            }

            return true;
        }

        /// <summary>
        /// オーバーロード
        /// </summary>
        /// <param name="str"></param>
        /// <param name="identifier"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private bool LoadASCIIHeaderPickOutDataType(ref string str, string identifier, ref char ret) 
        {
            /// !!!Caution!!! Default値x*=0xの　のx*は、1文字ではなく2での場合がある.
            string ret_string = null;
            if (LoadASCIIHeaderPickOut(ref str, identifier, ref ret_string) == false)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // 目視確認により，ret_string.Length != 1 && ret_string.Length != 2をおくこととした．
            if (ret_string.Length != 1 && ret_string.Length != 2)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            // A leading digit from 0 to 7 is parsed as the numeric code, so "3" becomes char code
            // 3. SaveASCIIHeader writes this form.
            if (ret_string[0] >= '0' && ret_string[0] <= '7')
            {
                ret = Convert.ToChar(Convert.ToInt32(ret_string));
            }
            else if (ret_string[0] == 'U')
            {
                if (ret_string[1] == 'C')
                {
                    ret = (char)UDFDataType.UCHAR;
                }
                else if (ret_string[1] == 'I')
                {
                    ret = (char)UDFDataType.UINTEGER;
                }
                else if (ret_string[1] == 'L')
                {
                    ret = (char)UDFDataType.ULONGINT;
                }
                else
                {
                    error = UDFErrorCode.HeaderInvalid;
                    return false;
                }
            }
            else if (ret_string[0] == 'F')
            {
                ret = (char)UDFDataType.FLOAT;
            }
            else if (ret_string[0] == 'C')
            {
                ret = (char)UDFDataType.CHAR;
            }
            else if (ret_string[0] == 'I')
            {
                ret = (char)UDFDataType.INTEGER;
            }
            else if (ret_string[0] == 'L')
            {
                ret = (char)UDFDataType.LONGINT;
            }
            else if (ret_string[0] == 'D')
            {
                ret = (char)UDFDataType.DOUBLE;
            }
            else
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            return true;
        }

        private bool LoadASCIIHeaderPickOutCheckType(ref string str, string identifier, ref char ret)
        {
            /// !!!Caution!!! Default値x*=0xの　のx*は、1文字ではなく2での場合がある.
            string ret_string = null;
            if (LoadASCIIHeaderPickOut(ref str, identifier, ref ret_string) == false)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            if (ret_string.Length != 1)
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }

            if (ret_string[0] >= '0' && ret_string[0] <= '1')
            {
                ret = Convert.ToChar( Convert.ToInt32(ret_string));
            }
            else if (ret_string[0] == 'N')
            {
                ret = (char)UDFCheckType.None;
            }
            else if (ret_string[0] == 'U' || ret_string[0] == 'I')
            {
                ret = (char)UDFCheckType.IntegerTrace;
            }
            else
            {
                error = UDFErrorCode.HeaderInvalid;
                return false;
            }
                
            return true;
        }

        private bool LoadASCIIHeader(ref string stringHeader)
        {
            // The version is read by position. Every other field is found by name, so the order of
            // those lines in the file does not matter.
            LoadASCIIHeaderVersionNumber(ref stringHeader, HeaderLengthVersionNumber);

            // The backing fields are written directly, which skips the property clamps and length
            // cuts. The first failure stops parsing, and fields read before it keep their new
            // values.
            if (LoadASCIIHeaderPickOut(ref stringHeader, "ManufacID", ref manufacID) == false)
                return false;

            if (LoadASCIIHeaderPickOut(ref stringHeader, "CreateDate", ref createDate) == false)
                return false;

            if (LoadASCIIHeaderPickOut(ref stringHeader, "ModDate", ref modDate) == false)
                return false;

            if (LoadASCIIHeaderPickOut(ref stringHeader, "NumPoint", ref numPoints) == false)
                return false;

            if (LoadASCIIHeaderPickOut(ref stringHeader, "NumProfile", ref numProfiles) == false)
                return false;

            if (LoadASCIIHeaderPickOut(ref stringHeader, "Xscale", ref xScale) == false)
                return false;
            
            if (LoadASCIIHeaderPickOut(ref stringHeader, "Yscale", ref yScale) == false)
                return false;
            
            if (LoadASCIIHeaderPickOut(ref stringHeader, "Zscale", ref zScale) == false)
                return false;
            
            if (LoadASCIIHeaderPickOut(ref stringHeader, "Zresolution", ref ZResolution) == false)
                return false;

            if (LoadASCIIHeaderPickOutCompression(ref stringHeader, "Compression", ref compression) == false)
                return false;

            if (LoadASCIIHeaderPickOutDataType(ref stringHeader, "Data", ref dataType) == false)
                return false;

            if (LoadASCIIHeaderPickOutCheckType(ref stringHeader, "Check", ref checkType) == false)
                return false;

            return true;
        }

        private bool LoadASCIIDataAreaPickOutCheckSpacers(char charData)
        {
            // These characters are the separators between ASCII values.
            if (charData == '\f' || charData == '\r' || charData == '\t' || charData == '\n' || charData == '\v' || charData == ' ')
                return true;

            return false;
        }

        /// <summary>
        /// データ部から次の1データを読み取り、rzに格納する。';'で始まる行は読み飛ばす。
        /// </summary>
        /// <param name="rz"></param>
        /// <param name="bufPointer"></param>
        /// <param name="stringDataArea"></param>
        /// <returns></returns>
        private bool LoadASCIIDataAreaPickOut(ref double rz, ref int bufPointer, ref string stringDataArea)
        {
            // Skips leading separators. Reaching the end of the text before a value is found
            // counts as DataShortage.
            while (LoadASCIIDataAreaPickOutCheckSpacers(stringDataArea[bufPointer]))
            {
                bufPointer++;
                if (bufPointer >= stringDataArea.Length)
                {
                    error = UDFErrorCode.DataShortage;
                    return false;
                }
            }

            // A line starting with ';' is skipped up to its '\n', which skips the "; ProfileNo"
            // lines that SaveASCIIDataAreaAddComment writes after each profile.
            while(stringDataArea[bufPointer] == ';')
            {
                do
                {
                    bufPointer++;
                    if (bufPointer >= stringDataArea.Length)
                    {
                        error = UDFErrorCode.DataShortage;
                        return false;
                    }
                }while(stringDataArea[bufPointer] != '\n');

                while (LoadASCIIDataAreaPickOutCheckSpacers(stringDataArea[bufPointer]))
                {
                    bufPointer++;
                    if (bufPointer >= stringDataArea.Length)
                    {
                        error = UDFErrorCode.DataShortage;
                        return false;
                    }
                }
            }

            // The value runs up to the next separator. A value at the very end with nothing after
            // it gives DataShortage, so the writer puts a space after each value and a line break
            // after each row.
            int tempIntpBuf1 = bufPointer;
            do
            {
                bufPointer++;
                if (bufPointer >= stringDataArea.Length)
                {
                    error = UDFErrorCode.DataShortage;
                    return false;
                }
            } while (!LoadASCIIDataAreaPickOutCheckSpacers(stringDataArea[bufPointer]));
            int tempIntpBuf2 = bufPointer;

            string str = stringDataArea.Substring(tempIntpBuf1, tempIntpBuf2 - tempIntpBuf1);

            try
            {
                rz = Convert.ToDouble(str);
            }
            catch
            {
                // On a parse failure (such as "BAD") the error code is set, and the point is read
                // as the invalid marker, so loading goes on.
                rz = TypeMax[dataType];
                error = UDFErrorCode.DataAreaInvalid;
            }

            return true;
        }

        /// <summary>
        /// 入力値が、課されているデータ形式の型の上限と一致しているか、調べる。
        /// 一致していたら、それはデータが無いことを意味しているので、falseを返す。 
        /// </summary>
        /// <param name="rz"></param>
        /// <returns></returns>
        private bool LoadASCIIDataAreaCheckValid(double rz)
        {
            // The type's maximum marks a missing point, compared as an exact double.
            if (rz == TypeMax[dataType])
                return false;
            else
                return true;
        }

        /// <summary>
        /// datum は、長い列からｘ番目の値
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bufPointer"></param>
        /// <param name="stringDataArea"></param>
        /// <returns></returns>
        private bool LoadASCIIDataAreaCheckSum(ref double[] rz, Data3DDouble data, int y, ref int bufPointer, ref string stringDataArea)
        {
            double checkSum = double.NaN;

            // The checksum is the next value after the profile's values.
            if (LoadASCIIDataAreaPickOut(ref checkSum, ref bufPointer, ref stringDataArea) == false)
                return false;

            double sum = 0;
            // Sums the raw file values of the profile, no-data markers included, as kept in rz.
            for (int i = 0; i < numPoints; i++)
                sum += rz[i];

            // Both sides are narrowed to the stored type before comparing, the same way
            // SaveASCIIDataAreaCheckSum narrowed the checksum it wrote.
            if (dataType == (int)UDFDataType.UCHAR && (byte)sum == (byte)checkSum)
                return true;
            if (dataType == (int)UDFDataType.UINTEGER && (ushort)sum == (ushort)checkSum)
                return true;
            if (dataType == (int)UDFDataType.ULONGINT && (uint)sum == (uint)checkSum)
                return true;
            if (dataType == (int)UDFDataType.FLOAT && (float)sum == (float)checkSum)
                return true;
            if (dataType == (int)UDFDataType.CHAR && (short)sum == (short)checkSum)
                return true;
            if (dataType == (int)UDFDataType.INTEGER && (short)sum == (short)checkSum)
                return true;
            if (dataType == (int)UDFDataType.LONGINT && (int)sum == (int)checkSum)
                return true;
            // For DOUBLE, the sum is formatted with the writer's E format and parsed again, so it
            // is compared at the precision the file holds.
            if (dataType == (int)UDFDataType.DOUBLE && Convert.ToDouble(String.Format(SaveASCIIDataAreaMakeDatumStringFormat(), sum)) == checkSum)
                return true;

            // On a mismatch, InvalidateProfile marks every point of this profile as missing. The
            // mismatch is always counted, and the method still returns true, so only a failed read
            // stops the load.
            if (checkSumErrorAction == UDFCheckSumErrorAction.InvalidateProfile)
            {
                for (int i = 0; i < numPoints; i++)
                {
                    data.ZInput(i, y, InvalidDataZ);
                    data.ZValidInput(i, y, false);
                }
            }

            checkSumErrorNumber++;
            return true;
        }

        private bool LoadASCIIDataArea(ref string stringDataArea, Data3DDouble data)
        {
            // The grid is built from the header's counts and pitches, so the header must already
            // be parsed.
            if (data.Create(numPoints, numProfiles, xScale, yScale) == false)
            {
                error = UDFErrorCode.MemoryError;
                return false;
            }

            // One buffer serves every profile. It keeps the raw values of the current profile for
            // the checksum.
            double[] rz = new double [numPoints];

            int bufPointer = 0;

            for (int y = 0; y < numProfiles; y++)
            {
                for (int x = 0; x < numPoints; x++)
                {
                    if (LoadASCIIDataAreaPickOut(ref rz[x], ref bufPointer, ref stringDataArea) == false)
                        return false;

                    // The valid flag comes from the marker test, and the stored height then
                    // depends on that flag.
                    if (data.ZValidInput(x, y, LoadASCIIDataAreaCheckValid(rz[x])) == false)
                        return false;

                    double datum;
                    if (data.ZValidOutput(x, y) == true)
                    {
                        // Only the scale is applied here. The ZShift in the trailer is subtracted
                        // later, in LoadBinaryProcessTrailer.
                        datum = zScale * rz[x];
                    }
                    else
                    {
                        datum = InvalidDataZ;
                    }

                    if (data.ZInput(x, y, datum) == false)
                        return false;
                }
                // Checksums are read only for IntegerTrace.
                if (checkType == (int)UDFCheckType.IntegerTrace)
                {
                    if (LoadASCIIDataAreaCheckSum(ref rz, data, y, ref bufPointer, ref stringDataArea) == false)
                        return false;
                }
            }

            return true;
        }

        private bool LoadBinary(string fileName, Data3DDouble data)
        {
            BinaryReader br=null;

            // The order is header, data area, trailer, then shift handling. Each failure closes
            // the reader and returns false.
            if (LoadBinaryFileOpen(fileName, ref br) == false)
                return false;

            if (LoadBinaryHeader(ref br) == false)
            {
                br.Close();
                return false;
            }

            if (LoadBinaryDataArea(ref br, data) == false)
            {
                br.Close();
                return false;
            }

            // The trailer is read as text through a second reader, starting at the byte where the
            // binary data ends.
            if (LoadBinaryTrailer( ref br, fileName) == false)
            {
                br.Close();
                return false;
            }

            LoadBinaryProcessTrailer(data);

            br.Close();

            return true;
        }

        /// <summary>
        /// ファイルを開く。
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="br"></param>
        /// <returns></returns>
        private bool LoadBinaryFileOpen(string fileName, ref BinaryReader br)
        {
            FileStream fs=null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            // An empty file is rejected with its own error code.
            if (fs.Length == 0)
            {
                error = UDFErrorCode.ZeroLengthFile;
                return false;
            }

            br = new BinaryReader(fs);

            return true;
        }

        private bool LoadBinaryHeader(ref BinaryReader br)
        {
            try
            {
                // The layout is 8 bytes of letter and version, 10 of maker, 12 and 12 of dates,
                // two UInt16 counts, four doubles and three code bytes: 81 bytes in all.
                // BinaryReader reads the numbers little-endian.
                br.BaseStream.Seek(0, SeekOrigin.Begin);
                byte[] bytes = new byte[HeaderLengthMax];
                bytes = br.ReadBytes(HeaderLengthVersionNumber);
                versionNumber = System.Text.Encoding.ASCII.GetString( bytes, 0, HeaderLengthVersionNumber);
                // Drops the B/b type letter. The text fields keep the space padding the writer
                // added.
                versionNumber = versionNumber.Remove(0, 1);
                bytes = br.ReadBytes(HeaderLengthManufacID);
                manufacID = System.Text.Encoding.ASCII.GetString(bytes, 0, HeaderLengthManufacID);
                bytes = br.ReadBytes(HeaderLengthCreateDate);
                createDate = System.Text.Encoding.ASCII.GetString(bytes, 0, HeaderLengthCreateDate);
                bytes = br.ReadBytes(HeaderLengthModDate);
                modDate = System.Text.Encoding.ASCII.GetString(bytes, 0, HeaderLengthModDate); 
                numPoints = br.ReadUInt16();
                numProfiles = br.ReadUInt16();
                xScale = br.ReadDouble();
                yScale = br.ReadDouble();
                zScale = br.ReadDouble();
                ZResolution = br.ReadDouble();
                compression = (char)br.ReadByte();
                dataType = (char)br.ReadByte();
                checkType = (char)br.ReadByte();
            }
            catch
            {
                // A short file ends the reads early, which lands here as HeaderInvalid.
                error = UDFErrorCode.HeaderInvalid;
                br.Close();
                return false;
            }
            return true;
        }

        private bool LoadBinaryDataAreaGetDatum(ref BinaryReader br, ref double val)
        {
            try
            {
                // The width read per type matches GetBinarySize and SaveBinaryDataAreaWriteDatum:
                // 1, 2, 4 or 8 bytes.
                switch ((int)dataType)
                {
                    case (int)UDFDataType.UCHAR:
                        val = br.ReadByte();
                        break;
                    case (int)UDFDataType.UINTEGER:
                        val = br.ReadUInt16();
                        break;
                    case (int)UDFDataType.ULONGINT:
                        val = br.ReadUInt32();
                        break;
                    case (int)UDFDataType.FLOAT:
                        val = br.ReadSingle();
                        break;
                    case (int)UDFDataType.CHAR:
                        // Read as a 16-bit signed integer, matching the writer.
                        val = br.ReadInt16();
                        break;
                    case (int)UDFDataType.INTEGER:
                        val = br.ReadInt16();
                        break;
                    case (int)UDFDataType.LONGINT:
                        val = br.ReadInt32();
                        break;
                    case (int)UDFDataType.DOUBLE:
                        val = br.ReadDouble();
                        break;
                    default:
                        return false;
                }
            }
            catch
            {
                // Running out of bytes inside the data area is reported as DataShortage.
                error = UDFErrorCode.DataShortage;
                return false;
            }

            return true;
        }

        private bool LoadBinaryDataAreaConvert(int x, int y, ref double val, Data3DDouble data)
        {
            // The float marker has to be compared after narrowing, because 3.4e38 stored as a
            // float does not equal the double 3.4e38.
            if (val == TypeMax[dataType] || (dataType == (int)UDFDataType.FLOAT && val == (float)TypeMax[dataType]))
            {
                data.ZValidInput(x, y, false);
                data.ZInput(x, y, InvalidDataZ);
                return false;
            }
            else
            {
                data.ZValidInput(x, y, true);
                // Only the scale is applied. The shift comes out later, from the trailer.
                data.ZInput(x, y, val * zScale);
                return true;
            }
        }

        private bool LoadBinaryDataAreaCheckSum(BinaryReader br, double dataSum, Data3DDouble data, int y)
        {
            double checkVal=0;
            // Reads the one extra value stored after each profile. If that read fails, checkVal
            // stays 0.
            LoadBinaryDataAreaGetDatum(ref br, ref checkVal);

            if (dataType == (int)UDFDataType.UCHAR && (byte)dataSum == (byte)checkVal)
                return true;
            if (dataType == (int)UDFDataType.UINTEGER && (ushort)dataSum == (ushort)checkVal)
                return true;
            if (dataType == (int)UDFDataType.ULONGINT && (uint)dataSum == (uint)checkVal)
                return true;
            if (dataType == (int)UDFDataType.FLOAT && (float)dataSum == (float)checkVal)
                return true;
            if (dataType == (int)UDFDataType.CHAR && (ushort)dataSum == (ushort)checkVal)
                return true;
            if (dataType == (int)UDFDataType.INTEGER && (short)dataSum == (short)checkVal)
                return true;
            if (dataType == (int)UDFDataType.LONGINT && (int)dataSum == (int)checkVal)
                return true;
            if (dataType == (int)UDFDataType.DOUBLE && dataSum == checkVal)
                return true;

            // A mismatch is counted, and under InvalidateProfile it marks the whole profile as
            // missing. The caller does not use the result, so loading goes on.
            checkSumErrorNumber++;
            if (checkSumErrorAction == UDFCheckSumErrorAction.InvalidateProfile)
            {
                for (int x = 0; x < numPoints; x++)
                {
                    data.ZValidInput(x, y, false);
                    data.ZInput(x, y, InvalidDataZ);
                }
            }

            return false;
        }

        private bool LoadBinaryDataArea(ref BinaryReader br, Data3DDouble data)
        {
            if (data.Create(numPoints, numProfiles, xScale, yScale) == false)
            {
                error = UDFErrorCode.MemoryError;
                return false;
            }
            double dataSum;
            int x;
            int y;
            double val = 0;
            for (y = 0; y < numProfiles; y++)
            {
                // The raw values are summed before scaling, markers included, the same way
                // SaveBinaryDataArea sums what it writes.
                dataSum = 0;
                for (x = 0; x < numPoints; x++)
                {
                    if (LoadBinaryDataAreaGetDatum(ref br, ref val) == false)
                        return false;

                    dataSum += val;

                    // A missing point only marks the grid, and reading goes on.
                    LoadBinaryDataAreaConvert( x, y, ref val, data);
                }
                // A checksum is read for any check type other than None.
                if (checkType != (int)UDFCheckType.None)
                    LoadBinaryDataAreaCheckSum(br, dataSum, data, y);
            }
            return true;
        }

        private void LoadBinaryProcessTrailer(Data3DDouble data)
        {
            // Both writers store the shift they added as an XML element in the trailer.
            // Undoing it here restores the original heights.
            string str = GetXmlString(trailerZShiftXmlTagString, Trailer);
            double val;
            // The writers store raw = (z + zShift) / zScale, and the readers compute raw·zScale.
            // Subtracting the shift restores z: with zScale 0.001 and zShift 2.5, z = 1 is stored
            // as 3500, read back as 3.5 and shifted to 1.
            if (str != string.Empty && (double.TryParse(str, out val)))
            {
                data.ShiftZ(-val);
            }

            // The element is removed before the rest of the trailer is appended to the data's
            // comment, so the shift does not show up there.
            Trailer = DeleteXmlString(trailerZShiftXmlTagString, Trailer);
            data.Comment += this.Trailer;
        }

        /// <summary>
        /// XML文字列から<tag>XXXX</tag>形式で記述されている部分をピックアップしXXXXを格納する
        /// </summary>
        /// <param name="tag">タグ名</param>
        /// <param name="str">処理対象のXML文字列（UDFの場合はbuffer）</param>
        /// <returns></returns>
        private string GetXmlString(string tag, string str)
        {
            //タグが見つからず"-1"が返ってきた場合はstring.Emptyを返す
            int p1 = str.IndexOf(tag);
            if (p1 == -1)
            {
                return string.Empty;
            }

            // Finds the '>' that ends the opening tag and the closing tag after it. In
            // "x<ZShift>1.5</ZShift>" the result is "1.5", and without a closing tag the result is
            // empty.
            p1 = str.IndexOf('>', p1 + tag.Length) + 1;
            int p2 = str.IndexOf("</" + tag, p1 + 1);

            if (p2 == -1)
            {
                return string.Empty;
            }

            return str.Substring(p1, p2 - p1);
        }

        /// <summary>
        /// XMLタグ文字列を削除します。
        /// </summary>
        /// <param name="tag">XMLタグ</param>
        /// <param name="str">処理対象XML文字列</param>
        /// <returns>処理後の文字列処理</returns>
        private string DeleteXmlString(string tag, string str)
        {
            // Removes the whole element, opening to closing tag. Without both tags the text is
            // returned unchanged.
            int p1 = str.IndexOf("<" + tag + ">");

            if (-1 == p1)
            {
                return str;
            }

            string t = "</" + tag + ">";

            int p2 = str.IndexOf(t, p1 + 1);

            if (-1 == p2)
            {
                return str;
            }


            // A single '\n' right after the closing tag goes too, so
            // "note\n<ZShift>0</ZShift>\nend" becomes "note\nend".
            if (p2 + t.Length < str.Length && str[p2 + t.Length] == '\n')
            {
                ++p2;
            }

            return str.Remove(p1, p2 - p1 + t.Length);
        }

        private bool LoadBinaryTrailer(ref BinaryReader br, string fileName)
        {
            // Position right after the last value or checksum read, which is where
            // SaveBinaryTrailer appended the text.
            long num = br.BaseStream.Position;
            StreamReader sr;
            try
            {
                sr = new StreamReader(fileName);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            // A fresh reader is moved to that byte offset, and everything from there to the end is
            // decoded as text.
            sr.BaseStream.Seek(num, SeekOrigin.Begin);
            Trailer = sr.ReadToEnd();
            sr.Close();

            return true;
        }

        private bool SaveASCII(string fileName, Data3DDouble data, double zShift)
        {
            StreamWriter fs=null;

            if (SaveASCIIFileOpen(fileName, ref fs) == false)
                return false;

            if (SaveASCIIHeader(ref fs) == false)
            {
                fs.Close();
                return false;
            }

            if (SaveASCIIDataArea(ref fs, data, zShift) == false)
            {
                fs.Close();
                return false;
            }

            // The trailer is built only after the data area is written, so the shift it records is
            // the one the values were written with.
            MakeTrailer(data, zShift);
            if (SaveASCIITrailer(ref fs) == false)
            {
                fs.Close();
                return false;
            }

            fs.Close();

            return true;
        }

        private bool SaveASCIIFileOpen(string fileName, ref StreamWriter fs)
        {
            try
            {
                fs = new StreamWriter(fileName);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            return true;
        }

        private char SaveASCIIHeaderFileTypeIdentifier()
        {
            // The letter is what LoadGetFileType checks. FileTypeCapital picks upper or lower
            // case.
            if (FileTypeCapital == true)
                return 'A';
            else
                return 'a';
        }

        private bool SaveASCIIHeader(ref StreamWriter fs)
        {
            try
            {
                // The type letter and the version share the first line, and the reader splits them
                // by position.
                fs.WriteLine(SaveASCIIHeaderFileTypeIdentifier().ToString() + versionNumber);
                fs.WriteLine("ManufacID" + '\t' + '\t' + "= " + manufacID);
                fs.WriteLine("CreateDate" + '\t' + '\t' + "= " + createDate);
                fs.WriteLine("ModDate" + '\t' + '\t' + "= " + modDate);
                fs.WriteLine("NumPoints" + '\t' + '\t' + "= " + numPoints);
                fs.WriteLine("NumProfiles" + '\t' + '\t' + "= " + numProfiles);
                fs.WriteLine("Xscale" + '\t' + '\t' + "= " + xScale);
                fs.WriteLine("Yscale" + '\t' + '\t' + "= " + yScale);
                fs.WriteLine("Zscale" + '\t' + '\t' + "= " + zScale);
                fs.WriteLine("Zresolution" + '\t' + '\t' + "= " + ZResolution);
                // The codes are written as decimal integers, which the reader takes through its
                // digit branches.
                fs.WriteLine("Compression" + '\t' + '\t' + "= " + Convert.ToString( (int)compression));
                fs.WriteLine("DataType" + '\t' + '\t' + "= " + Convert.ToString((int)dataType));
                fs.WriteLine("CheckType" + '\t' + '\t' + "= " + Convert.ToString((int)checkType));
                // This '*' ends the header. The loader splits the file at it.
                fs.WriteLine("*");
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataNumPerLine">１行に記録できるデータ数</param>
        /// <returns></returns>
        private int SaveASCIIDataAreaCalcLineNumPerProfile(int dataNumPerLine)
        {
            // Rounds up. 100 points at 13 per line give 7 full lines plus 9 left over, so 8 lines.
            int num = numPoints / dataNumPerLine;
            if (numPoints % dataNumPerLine != 0)
                num++;

            return num;
        }

        /// <summary>
        /// １行に記録できるデータ数を計算し返す。
        /// </summary>
        /// <returns>LineLengthMax = 0のときは、numPoints。計算上０のときは１。</returns>
        private int SaveASCIIDataAreaCalcDataNumPerLine()
        {
            int num = 0;
            if (lineLengthMax == 0)
                return numPoints;

            if (dataType == (int)UDFDataType.UCHAR || dataType == (int)UDFDataType.UINTEGER || dataType == (int)UDFDataType.ULONGINT ||
                dataType == (int)UDFDataType.CHAR || dataType == (int)UDFDataType.INTEGER || dataType == (int)UDFDataType.LONGINT)
                num = (lineLengthMax - 1) / ASCIIFieldLength[dataType];
            if (dataType == (int)UDFDataType.FLOAT || dataType == (int)UDFDataType.DOUBLE)
                num = (lineLengthMax - 1) / (ASCIIFieldLength[dataType] + 8);

            return num; //0になる場合もありうる。
        }

        private string SaveASCIIDataAreaMakeDatumStringFormat()
        {
            string str=null;

            // Builds "{0:Dn} " for integer types and "{0:En} " for float types from the type's
            // width entry. The trailing space is the separator the reader needs after every value.
            if (dataType == (int)UDFDataType.UCHAR || dataType == (int)UDFDataType.UINTEGER || dataType == (int)UDFDataType.ULONGINT ||
                dataType == (int)UDFDataType.CHAR || dataType == (int)UDFDataType.INTEGER || dataType == (int)UDFDataType.LONGINT)
                str = "{0:D";
            else if (dataType == (int)UDFDataType.FLOAT || dataType == (int)UDFDataType.DOUBLE)
                str = "{0:E";

            str += String.Format("{0:D}", ASCIIFieldLength[dataType]);
            str += "} ";

            return str;
        }

        private string SaveASCIIDataAreaMakeDatumString(int x, int y, Data3DDouble data, double zShift, ref double conDatum)
        {
            string ret=null;

            // The raw value is handed back through conDatum, while the text returned is what goes
            // into the file.
            conDatum = DeconvertZ(x, y, data, zShift);

            string format= SaveASCIIDataAreaMakeDatumStringFormat();

            if (dataType == (int)UDFDataType.UCHAR || dataType == (int)UDFDataType.UINTEGER || 
                dataType == (int)UDFDataType.CHAR || dataType == (int)UDFDataType.INTEGER || 
                dataType == (int)UDFDataType.LONGINT)
            {
                // CMyMath.Fint and Fuint supply the integer value that the D format needs.
                // ULONGINT uses Fuint.
                ret = String.Format(format, CMyMath.Fint(conDatum));
            }
            else if (dataType == (int)UDFDataType.ULONGINT)
            {
                ret = String.Format(format, CMyMath.Fuint(conDatum));
            }
            else if (dataType == (int)UDFDataType.FLOAT || dataType == (int)UDFDataType.DOUBLE)
            {
                ret = String.Format(format, conDatum);
            }

            return ret;
        }

        /// <summary>
        /// チェックサムを計算するルーチンおよび、フォーマットにあわせて、checkSumを書き込む部分。
        /// </summary>
        /// <returns></returns>
        private bool SaveASCIIDataAreaCheckSum(ref StreamWriter fs, double checkSum)
        {
            string ret=null;
            string format=SaveASCIIDataAreaMakeDatumStringFormat();

            // The checksum is narrowed to the stored type before formatting, to match the casts
            // the ASCII reader compares with.
            switch ((int)dataType)
            {
                case (int)UDFDataType.UCHAR:
                    ret = String.Format(format, (byte)checkSum);
                    break;
                case (int)UDFDataType.UINTEGER:
                    ret = String.Format(format, (ushort)checkSum);
                    break;
                case (int)UDFDataType.ULONGINT:
                    ret = String.Format(format, (uint)checkSum);
                    break;
                case (int)UDFDataType.FLOAT:
                    ret = String.Format(format, (float)checkSum);
                    break;
                case (int)UDFDataType.CHAR:
                    ret = String.Format(format, (short)checkSum);
                    break;
                case (int)UDFDataType.INTEGER:
                    ret = String.Format(format, (short)checkSum);
                    break;
                case (int)UDFDataType.LONGINT:
                    ret = String.Format(format, (int)checkSum);
                    break;
                case (int)UDFDataType.DOUBLE:
                    ret = String.Format(format, checkSum);
                    break;
            }

            try
            {
                fs.WriteLine(ret);
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }

            return true;
        }

        private bool SaveASCIIDataAreaAddComment(ref StreamWriter fs, int y)
        {
            string str= null;

            // This line starts with ';', so the reader skips it. It reads, for example, ";
            // ProfileNo = 1, CheckSum is Added".
            str += string.Format("; ProfileNo = {0:D}", y + 1);

            if (checkType == (int)UDFCheckType.IntegerTrace)
            {
                str += ", CheckSum is Added";
            }

            try
            {
                fs.WriteLine(str);
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// LineLengthMaxが0のときはlineNumPerProfileが１になる。他は、条件を満たしている場合のみ、値がすべて１以上となり、そうでないときは、例外処理を起こすか、がんばってif文で対処する。
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="data"></param>
        /// <param name="zShift"></param>
        /// <returns></returns>
        private bool SaveASCIIDataArea(ref StreamWriter fs, Data3DDouble data, double zShift)
        {
            int dataNumPerLine = SaveASCIIDataAreaCalcDataNumPerLine();
            int lineNumPerProfile = SaveASCIIDataAreaCalcLineNumPerProfile(dataNumPerLine);

            for (int y = 0; y < numProfiles; y++)
            {
                double checkSum = 0;
                int count = 0;//処理済み（yプロファイル内の）の数
                int countLine = 0;

                // count runs across all lines of the profile, and the inner loop stops once every
                // point has been written, so the last line may hold fewer values.
                for (; countLine < lineNumPerProfile; countLine++)
                {
                    //データを書き込む
                    double temp = 0;
                    for (int i = 0; i < dataNumPerLine; i++)
                    {
                        if (count >= numPoints)
                            break;

                        //文字列の作成
                        string compileData = SaveASCIIDataAreaMakeDatumString(count, y, data, zShift, ref temp);

                        fs.Write(compileData);

                        //次のデータへ引っ張るものの操作
                        count++;
                        // The checksum adds the values as written, including invalid markers, the
                        // same way the reader sums the raw values.
                        checkSum += Convert.ToDouble(compileData);
                    }

                    // A line break goes between lines, and the one after the last line is written
                    // below, so each profile ends with exactly one.
                    if (countLine != lineNumPerProfile - 1)
                        fs.Write("\r\n");
                }

                fs.Write("\r\n");

                // The checksum line comes before the comment line, matching the order the reader
                // expects.
                if (checkType == (int)UDFCheckType.IntegerTrace)
                {
                    //チェックサムを書き込む
                    if (SaveASCIIDataAreaCheckSum(ref fs, checkSum) == false)
                        return false;
                }

                if (SaveASCIIDataAreaAddComment(ref fs, y) == false)
                    return false;
            }

            // This '*' ends the data area, and the trailer follows it.
            fs.WriteLine( "*" );

            return true;
        }

        private bool SaveASCIITrailer(ref StreamWriter fs)
        {
            try
            {
                // Writes the final '*'. LoadASCIIFileSetString strips it again.
                fs.Write(Trailer + "\r\n*");
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }
            
            return true;
        }

        private bool SaveBinary(string fileName, Data3DDouble data, double zShift)
        {
            BinaryWriter bw=null;

            if (SaveBinaryFileOpen(fileName, ref bw) == false)
                return false;

            // The order is header, then data area, then closing the binary stream. The trailer is
            // appended afterwards through a separate writer.
            if (SaveBinaryHeader(ref bw) == false)
            {
                bw.Close();
                return false;
            }

            if (SaveBinaryDataArea(ref bw, data, zShift) == false)
            {
                bw.Close();
                return false;
            }

            // The writer is closed first, so all binary bytes are on disk before the trailer is
            // appended at the end.
            bw.Close();

            // The shift goes into the trailer as XML because the header has no field for it. The
            // ASCII writer stores it the same way.
            MakeTrailer(data, zShift);

            if (SaveBinaryTrailer(fileName) == false)
                return false;

            return true;
        }

        private bool SaveSetConditions(Data3DDouble data)
        {
            // The header describes the grid actually written, whatever NumPoints or the pitches
            // held before.
            numPoints = data.DataNumX;
            numProfiles = data.DataNumY;
            xScale = data.PitchX;
            yScale = data.PitchY;

            if (numPoints < 1 || numProfiles < 1 || xScale < 0 || yScale < 0)
            {
                error = UDFErrorCode.InvalidData;
                return false;
            }

            return true;
        }

        private bool SaveBinaryFileOpen(string fileName, ref BinaryWriter bw)
        {
            FileStream fs=null;
            try
            {
                // FileMode.Create replaces an existing file, so no old bytes are left behind the
                // new data.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            bw = new BinaryWriter(fs);

            return true;
        }

        private char SaveBinaryHeaderFileTypeIdentifier()
        {
            if (FileTypeCapital == true)
                return 'B';
            else
                return 'b';
        }

        private bool SaveBinaryHeader(ref BinaryWriter bw)
        {
            string str=null;
            try
            {
                str = SaveBinaryHeaderFileTypeIdentifier().ToString() + versionNumber;
                // The type letter plus the version is padded to exactly 8 characters with spaces,
                // and only those 8 are written.
                str = str.PadRight(HeaderLengthVersionNumber, ' ');
                bw.Write(str.ToCharArray(), 0, HeaderLengthVersionNumber);
                str = manufacID.PadRight(HeaderLengthManufacID, ' ');
                bw.Write(str.ToCharArray(), 0, HeaderLengthManufacID);
                // The dates are padded on the left, while the version and the maker are padded on
                // the right.
                str = createDate.PadLeft(HeaderLengthCreateDate, ' ');
                bw.Write(str.ToCharArray(), 0, HeaderLengthCreateDate);
                str = modDate.PadLeft(HeaderLengthModDate, ' ');
                bw.Write(str.ToCharArray(), 0, HeaderLengthModDate);
                bw.Write((UInt16)numPoints);
                bw.Write((UInt16)numProfiles);
                bw.Write(xScale);
                bw.Write(yScale);
                bw.Write(zScale);
                bw.Write(ZResolution);
                // Each code is written as a char through BinaryWriter's default UTF-8 encoding,
                // which takes one byte for codes below 128. This matches the ReadByte calls in
                // LoadBinaryHeader.
                bw.Write(compression);
                bw.Write(dataType);
                bw.Write(checkType);
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }

            return true;
        }

        private bool SaveBinaryDataAreaWriteDatum(double datum, ref BinaryWriter bw)
        {
            try
            {
                switch ((int)dataType)
                {
                    case (int)UDFDataType.UCHAR:
                        // Each type is written at the width LoadBinaryDataAreaGetDatum reads, with
                        // Fint or Fuint turning the double into an integer first for the unsigned
                        // types.
                        bw.Write((byte)CMyMath.Fint(datum));
                        break;
                    case (int)UDFDataType.UINTEGER:
                        bw.Write((ushort)CMyMath.Fint(datum));
                        break;
                    case (int)UDFDataType.ULONGINT:
                        bw.Write(CMyMath.Fuint(datum));
                        break;
                    case (int)UDFDataType.FLOAT:
                        bw.Write((float)datum);
                        break;
                    case (int)UDFDataType.CHAR:
                        // Written as a 16-bit signed integer, and it must match ReadInt16 on load.
                        bw.Write((short)datum);
                        break;
                    case (int)UDFDataType.INTEGER:
                        bw.Write((short)datum);
                        break;
                    case (int)UDFDataType.LONGINT:
                        bw.Write((int)datum);
                        break;
                    case (int)UDFDataType.DOUBLE:
                        bw.Write(datum);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                error = UDFErrorCode.FileReadWriteError;
                return false;
            }
            return true;
        }

        private bool SaveBinaryDataArea(ref BinaryWriter bw, Data3DDouble data, double zShift)
        {
            // The loop bounds come from the grid itself, which SaveSetConditions has just copied
            // into numPoints and numProfiles.
            for (int y = 0; y < data.DataNumY; y++)
            {
                double datum;
                double datumSum = 0;
                for (int x = 0; x < data.DataNumX; x++)
                {
                    datum = DeconvertZ(x, y, data, zShift);

                    if(SaveBinaryDataAreaWriteDatum(datum, ref bw)==false )
                        return false;
                    // The raw values are summed as converted, no-data markers included.
                    datumSum += datum;
                }

                if (checkType == (int)UDFCheckType.IntegerTrace)
                {
                    // The checksum is written as one more value of the same type, directly after
                    // the profile.
                    if (SaveBinaryDataAreaWriteDatum(datumSum,ref bw) == false)
                        return false;
                }
            }
            return true;
        }

        private void MakeTrailer( Data3DDouble data, double zShift)
        {
            // Removes any earlier ZShift element, then appends the data's comment, a newline and
            // the new element. An empty trailer with comment "probe" and shift -0.5 gives
            // "probe\n<ZShift>-0.5</ZShift>".
            Trailer = DeleteXmlString(trailerZShiftXmlTagString, Trailer) + data.Comment;
            Trailer += '\n';
            System.Xml.Linq.XElement zShiftXml = 
                new System.Xml.Linq.XElement(trailerZShiftXmlTagString, zShift.ToString());
            Trailer = Trailer + zShiftXml;
        }

        private bool SaveBinaryTrailer(string fileName)
        {
            StreamWriter sw;

            try
            {
                // Opens in append mode, so the text lands right after the binary data that
                // LoadBinaryTrailer reads up to.
                sw = new StreamWriter(fileName, true);
            }
            catch
            {
                error = UDFErrorCode.FileNotOpen;
                return false;
            }

            sw.Write( Trailer );
            sw.Close();

            return true;
        }
    }


}

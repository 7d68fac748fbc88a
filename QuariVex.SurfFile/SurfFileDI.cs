/*
 * Reads a scan file made of a text header and a block of 16-bit binary samples into a
 * Data3DDouble. Load runs three stages that must come in order. First the header text is read up
 * to its end line and parsed into the private fields. Next the grid is created from those fields.
 * Last, the samples are read from the byte offset the header gives and scaled to metres. Each
 * stage returns false on failure and leaves the reason in ErrorCode. Apart from the scanner
 * sensitivity, every header value is searched from the start of the image entry holding the height
 * data.
 */
using System;
using System.IO;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
	/// <summary>
    /// Digital Instrumentsのassciiファイルの読み込む
	/// </summary>
    public class SurfFileDI
	{
		/// <summary>
		/// Search keys for header entries. A value is read from the characters that directly follow
		/// its key.
		/// </summary>
		private string IndicationSensZscanScanner="Sens. Zscan: V ";
		private string IndicationHeight="[Height]";
		private string IndicationSensZscanScale="Z scale: V [Sens. Zscan]";
		private string IndicationStringDataLength="Data length: ";
		private string IndicationStringDataOffset="Data offset: ";
		private string IndicationStringSampsPerLine="Samps/line: ";
		private string IndicationStringNumOfLines="Number of lines: ";
		private string IndicationStringScanSize="Scan size: ";

		/// <summary>
		/// Values parsed from the header. DataOffset and DataLength are byte counts into the file,
		/// and SampsPerLine and NumOfLines are the grid width and height. ScanSizeX and ScanSizeY
		/// are in metres once GetScanSize has applied the unit factor.
		/// </summary>
		private double SensZscanScanner;
		private double SensZscanScale;
		private int DataLength;
		private int DataOffset;
		private int SampsPerLine;
		private int NumOfLines;
		private double ScanSizeX;
		private double ScanSizeY;
		DIErrorCode errorCode;

		public DIErrorCode ErrorCode { get { return errorCode; } }

		public SurfFileDI()
		{
			errorCode=DIErrorCode.NoError;
		}

		public bool Load(string fileName, Data3DDouble data)
		{
			// LoadCreateData sizes the grid from fields that LoadHeader fills, and LoadDataStore
			// loops over that grid's DataNumX and DataNumY.
			if ( !LoadHeader(fileName) ) return false;
			if ( !LoadCreateData(data) ) return false;
			if ( !LoadData(fileName, data) ) return false;
			return true;
		}
		bool LoadHeader(string fileName)
		{	
			StreamReader fs=null;
			if ( !LoadHeaderFileOpen(fileName, ref fs) ) return false;

			string headerString="";
			if ( !LoadHeaderReadAll(ref headerString, ref fs) ) return false;

			fs.Close();
			if (!LoadHeaderExtractInfo(ref headerString)) return false;

			return true;
		}
		bool LoadHeaderFileOpen(string fileName, ref StreamReader fs)
        {
			try
			{
				fs=new System.IO.StreamReader(fileName);
			}
			catch
			{

				errorCode=DIErrorCode.FileNotOpen;
				return false;
			}
			if (fs.BaseStream.Length == 0)
			{
				errorCode=DIErrorCode.ZeroLengthFile;
				return false;
			}
			return true;
		}

		bool LoadHeaderReadAll(ref string headerString, ref StreamReader fs)
		{
			string temporaryString="";
			int counter=0;
			// Stops at the end-marker line or at a line starting with ESC (27), and neither
			// stopping line is kept. Reaching end of file first gives HeaderInvalid.
			while(true)
			{
				temporaryString=fs.ReadLine();
				if (temporaryString==null)
				{
					errorCode=DIErrorCode.HeaderInvalid;
					return false;
				}
				// With CRLF appended, the marker compares with its line ending, and a blank line
				// still has a character at index 0.
				temporaryString+="\r\n";
				counter++;
				if (temporaryString=="\\*File list end\r\n" || temporaryString[0]==(char)27/*[ESC]*/)
				{
					break;
				}
				headerString+=temporaryString;
			}
			return true;
		}
		bool LoadHeaderExtractInfo(ref string headerString)
		{
			// The parsing helpers do no bounds checks, so an index past the header's end or an
			// unparsable number throws here and becomes HeaderInvalid.
			try
			{
				if (!GetSensZscanScanner(ref headerString)) throw new Exception();
				int imageListStartPosition;
				if ((imageListStartPosition=GetImageListStartPosition(ref headerString))==-1)
					throw new Exception();
				if (!GetSensZscanScale(ref headerString, imageListStartPosition)) throw new Exception();
				DataOffset=GetDataInt(ref headerString, imageListStartPosition, IndicationStringDataOffset);
				DataLength=GetDataInt(ref headerString, imageListStartPosition, IndicationStringDataLength);
				SampsPerLine=GetDataInt(ref headerString, imageListStartPosition, IndicationStringSampsPerLine);
				NumOfLines=GetDataInt(ref headerString, imageListStartPosition, IndicationStringNumOfLines);
				// A missing key makes GetDataInt return -1, which this check rejects along with
				// zero.
				if (DataOffset<=0 || DataLength<=0 || SampsPerLine<=0 || NumOfLines<=0)
					throw new Exception();
				// The cap keeps DataLength*2 in LoadData from overflowing. The long product keeps
				// a size such as 65536 × 65536 from wrapping. With N·M ≤ DataLength, the highest
				// sample byte index, 2·N·M−1, stays inside the 2·DataLength buffer.
				if (DataLength>int.MaxValue/2 || (long)SampsPerLine*NumOfLines>DataLength)
					throw new Exception();
				if (!GetScanSize(ref headerString, imageListStartPosition)) throw new Exception();
			}
			catch
			{
				errorCode=DIErrorCode.HeaderInvalid;
                return false;
			}
			return true;
		}

		bool GetSensZscanScanner(ref string headerString)
		{
			int targetStringLength=IndicationSensZscanScanner.Length;
			int i=headerString.IndexOf(IndicationSensZscanScanner);
			if (i==-1) return false;
			else
			{
				i+=targetStringLength;
				string result=null;
				// The first character after the key is taken as it is, then digits and dots
				// follow. For "Sens. Zscan: V 12.5" followed by CRLF, this yields "12.5".
				do
				{
					result+=headerString[i++].ToString();
				}while( headerString[i]>='0' 
						&& headerString[i]<='9' 
						|| headerString[i]=='.');
				SensZscanScanner=Convert.ToDouble(result);	
			}
			return true;
		}
		bool GetSensZscanScale(ref string headerString, int imageListStartPosition)
		{
			int targetStringLength=IndicationSensZscanScale.Length;
			int i=headerString.IndexOf(IndicationSensZscanScale, imageListStartPosition);
			if (i==-1) return false;
			i+=targetStringLength;
			while( headerString[i++] != ')');
			string result="";
			do
			{
				result+=headerString[i++].ToString();
			}while( headerString[i]>='0' 
					&& headerString[i]<='9' 
					|| headerString[i]=='.');
			SensZscanScale=Convert.ToDouble(result);

			return true;
		}
		int GetImageListStartPosition(ref string headerString)
		{
			// If "[Height]" or a '*' before it is missing, the index goes below zero and throws,
			// which the caller turns into HeaderInvalid.
			int i=headerString.IndexOf(IndicationHeight);
			while(headerString[--i]!='*')
			{
				if (i<0) return -1;
			}
			return i;
		}
		int GetDataInt(ref string headerString, int imageListStartPosition, string IndicationString)
		{
			int targetStringLength=IndicationString.Length;
			// A '.' in the value makes Convert.ToInt32 throw, which also ends in HeaderInvalid.
			int i=headerString.IndexOf(IndicationString, imageListStartPosition);
			if (i==-1) return -1;
			i+=targetStringLength;
			string result="";
			do
			{
				result+=headerString[i++].ToString();
			}while( headerString[i]>='0' 
					&& headerString[i]<='9' 
					|| headerString[i]=='.');

			return Convert.ToInt32(result);
		}

		bool GetScanSize(ref string headerString, int imageListStartPosition)
		{
			// Length-1 leaves i on the space after the colon, because GetDoubleNumber increments
			// before it reads.
			int targetStringLength=IndicationStringScanSize.Length-1;
			int i=headerString.IndexOf(IndicationStringScanSize, imageListStartPosition);
			if (i==-1) return false;
			i+=targetStringLength;
			// For "Scan size: 10 10 nm", each call reads "10 " and leaves i on the space.
			// GetUnitConst then sees "nm", so each side becomes 10 × 1e-9 = 1e-8 m.
			ScanSizeX=GetDoubleNumber(ref headerString, ref i);
			ScanSizeY=GetDoubleNumber(ref headerString, ref i);
			double scaleConst=GetUnitConst(ref headerString, ref i);
			if (scaleConst==-1) return false;
			ScanSizeX=QuariVex.MyMath.CMyMath.Csfig(ScanSizeX*scaleConst, 5);
			ScanSizeY=QuariVex.MyMath.CMyMath.Csfig(ScanSizeY*scaleConst, 5);
			return true;
		}
		double GetDoubleNumber(ref string headerString, ref int i)
		{
			string result="";
			do
			{
				// The test checks the character just appended, so the ending space is kept in the
				// text and i stays on it.
				result+=headerString[++i].ToString();
			}while( headerString[i]>='0' 
					&& headerString[i]<='9' 
					|| headerString[i]=='.');
			return Convert.ToDouble(result);
		}
		double GetUnitConst(ref string headerString, ref int i)
		{
			string temporaryString=string.Format("{0}{1}", headerString[i+1], headerString[i+2]);
			double scaleConst=0.0;

			if (temporaryString=="mm") scaleConst=1e-3;
			else if (temporaryString=="~m") scaleConst=1e-6;
			else if (temporaryString=="nm") scaleConst=1e-9;
			else return -1;

			return scaleConst;
		}


		bool LoadCreateData(Data3DDouble data)
		{
			// The pitch is the side length divided by the number of gaps. For example, 1e-5 m over
			// 512 samples gives 1e-5/511 ≈ 1.957e-8 m, and a count of 1 gives an infinite pitch.
			if (!data.Create(SampsPerLine, NumOfLines,
				ScanSizeX/(SampsPerLine-1), ScanSizeY/(NumOfLines-1)))
			{
				errorCode=DIErrorCode.MemoryError;
				return false;
			}
			return true;
		}

		bool LoadData(string fileName, Data3DDouble data)
		{
			long fileLength;
			try
			{
				fileLength=new FileInfo(fileName).Length;
			}
			catch
			{
				errorCode=DIErrorCode.FileNotOpen;
				return false;
			}
			if ((long)DataLength>fileLength)
			{
				errorCode=DIErrorCode.HeaderInvalid;
				return false;
			}
			byte[] rawByteData=new byte[DataLength*2];
			if (!LoadDataFileLoad(fileName, rawByteData))
			{
				errorCode=DIErrorCode.FileNotOpen;
				return false;
			}
			LoadDataStore(rawByteData, data);
			return true;
		}

		bool LoadDataFileLoad(string fileName, byte[] rawByteData)
		{
			FileStream fileInput;
			try
			{
				fileInput=new FileStream(fileName, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				return false;
			}
			fileInput.Seek(System.Convert.ToInt64(DataOffset), System.IO.SeekOrigin.Begin);
			fileInput.Read(rawByteData, 0, DataLength);
			fileInput.Close();
			return true;
		}

		void LoadDataStore(byte[] rawByteData, Data3DDouble data)
		{
			// The count step is SensZscanScale/65536 × SensZscanScanner × 1e-9. With 440 and 10
			// that is about 6.71e-11 per count.
			double scaleZ=(SensZscanScale)/ Math.Pow(2, 16)*SensZscanScanner*1e-9;
			
			short temporaryShort;
			int temporaryInt;
			for(int j=0; j<data.DataNumY; j++)
			{
				for(int i=0; i<data.DataNumX; i++)
				{
					// Samples are row-major, two bytes each. With DataNumX 512, point (3, 2)
					// starts at (2·512+3)·2 = 2054, so bytes 2055 and 2054 are passed.
					temporaryInt=((j*data.DataNumX)+i)*2;
					temporaryShort=QuariVex.MyMath.CMyMath.ConvertTwoBytesToShort(rawByteData[temporaryInt+1], rawByteData[temporaryInt]);
					data[i,j]=temporaryShort*scaleZ;
				}
			}
		}
	}
}

using System;
using System.IO;
using System.Diagnostics;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
	/// <summary>
	/// Read patterns of the *.sii file.I/O functions.
	/// </summary>
	public class SurfFileSII
	{
		#region flag
		/// <summary>
		///  Error codeGet property
		/// </summary>
		public SIIErrorCode ErrorCode => _errorCode;

		#endregion
		#region member class
		/// <summary>
		/// Each header block has a fixed size in the file; after reading its fields the reader
		/// seeks to the block's end, so the fields read need not fill the block.
		/// </summary>
		private const int HeaderLengthMain     =  128;
		private const int HeaderLengthImage    = 1024;
		private const int HeaderLengthSample   =  128;
		private const int HeaderLengthScan     = 1024;
		private const int HeaderLengthGraphics =  256;
		private const int HeaderLengthScanner  =  128;
		private const int HeaderLengthLever    =  128;
		private const int HeaderLengthMFQ      = 128;
		/// <summary>
		/// Declared alongside the block lengths but not read anywhere in this class.
		/// </summary>
		private const int HeaderLengthMax =  1024;    // Hidden variable determined such that it does not exceed its maximum length
		/// <summary>
		/// Each comment in the sample block is counted as 21 single-byte units; a character above
		/// 255 counts as two.
		/// </summary>
		private const int CommentMaxLength = 21;    // Maximum character length during numerical storage	

		// -- The standard header portion of the monthly SPI format in space --
		private GLB_SPIHEADER headerMain = new GLB_SPIHEADER();
		private GLB_IMAGEHEADER headerImage = new GLB_IMAGEHEADER();
		private GLB_SCAN_TBL headerScanTBL = new GLB_SCAN_TBL();
		private GLB_SCANNER_TBL headerScannerTBL = new GLB_SCANNER_TBL();
		private byte[] headerSampleInfo = new byte[HeaderLengthSample];
		private byte[] headerGraphicsInfo = new byte[HeaderLengthGraphics];
		private byte[] headerLeverInfo = new byte[HeaderLengthLever];
		private byte[] headerMFQInfo = new byte[HeaderLengthMFQ];

		#endregion

		#region cscope variable
		private SIIErrorCode _errorCode = SIIErrorCode.NoError;

		#endregion

		#region Operator
		#endregion

		#region member function
		/// <summary>
		/// sii LOAD - reads in sii files, creates a twoDDataの作成を行います。
		/// </summary>
		/// <param name="filename">Filename we want to open</param>
		/// <param name="data">Data we want to read</param>
		/// <returns>Returns true - successfully loaded; false - error.</returns>
		public bool Load(string fileName, Data3DDouble data)
		{
			// The reader owns the file stream, so every exit after a successful open must close
			// it.
			BinaryReader br = null;

			if (!LoadFileOpen(fileName, ref br))
			{
				return false;
			}
			// Read the file header. 
			if (!LoadFileHeader(br))
			{
				br.Close();
				return false;
			}
			// Grid size and pitch come from the scan and scanner tables, so the header must be
			// read before the grid is created.
			if (!LoadFileCreateData(data))
			{
				br.Close();
				return false;
			}
			// Read file body
			if (!LoadFileDataArea(br, data))
			{
				br.Close();
				return false;
			}
			// Writing comments
			data.Comment = ConvertCommentBytesToString();

			br.Close();

			return true;
		}
		private bool LoadFileOpen(string fileName, ref BinaryReader br)
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				_errorCode = SIIErrorCode.FileNotOpen;
				return false;
			}

			// An empty file is reported as its own error rather than as a header failure.
			if (fs.Length == 0)
			{
				fs.Close();
				_errorCode = SIIErrorCode.ZeroLengthFile;
				return false;
			}

			br = new BinaryReader(fs);
			return true;
		}
		/// <summary>
		/// Reads (Sti-Stm-Hq) in GLB_SPIHEADER into  headerMain
		/// </summary>
		/// <param name="br">BinaryReader I/O stream for file point</param>
		/// <param name="currentPos">Read position of br input stream</param>
		private void LoadFileHeaderMainArea(ref BinaryReader br, ref int currentPos)
		{
			// Fixed-length text fields are copied one byte per char and are not trimmed at a
			// terminating zero.
			ReadCharArray(ref br, headerMain.szMark, 16);
			headerMain.wVersion = br.ReadInt16();
			headerMain.wDataKind = br.ReadInt16();
			headerMain.dwFileSize = br.ReadInt32();
			headerMain.dwHeaderSize = br.ReadInt32();
			for (int i = 0; i < 6; i++)
				headerMain.anDate[i] = br.ReadInt16();
			ReadCharArray(ref br, headerMain.szComment, 22);

			// Pointer update
			currentPos += HeaderLengthMain;
			// Seeking to the block's end skips padding; the main block is 128 bytes wide.
			br.BaseStream.Seek(currentPos, SeekOrigin.Begin);
		}
		/// <summary>
		/// Read (Sti-Img-Hq) GLBIMAGEHeader data to headerImage
		/// </summary>
		/// <param name="br">BinaryReader I/O stream for file point</param>
		/// <param name="currentPos">Read position of br input stream</param>
		private void LoadFileHeaderImage(ref BinaryReader br, ref int currentPos)
		{
			// Start reading data from file
			headerImage.nEcScan = br.ReadInt16();
			ReadCharArray(ref br, headerImage.szLiquidName, 22);
			headerImage.orVspan.Ax = br.ReadDouble();
			headerImage.orVspan.Ay = br.ReadDouble();
			headerImage.rVlsb = br.ReadDouble();
			headerImage.nOutputChannel = br.ReadInt16();
			headerImage.dwDim = br.ReadInt32();
			headerImage.nDataSign = br.ReadInt16();
			// ReadBoolean consumes one byte, so the field offsets depend on booleans being stored
			// as single bytes.
			headerImage.fDirection = br.ReadBoolean();
			headerImage.owZ.Amin= br.ReadUInt16();
			headerImage.owZ.Amax= br.ReadUInt16();
			headerImage.rZavr = br.ReadDouble();
			headerImage.rNfmGainA = br.ReadDouble();
			headerImage.rAfmSens = br.ReadDouble();
			headerImage.rThreshold = br.ReadDouble();
			headerImage.fOrigin = br.ReadBoolean();
			headerImage.rOrigin = br.ReadDouble();
			headerImage.sColorPal.nKind = br.ReadInt16();
			headerImage.sColorPal.nNum = br.ReadInt16();
			headerImage.sColorPal.sBackColor.rgbBlue = br.ReadByte();
			headerImage.sColorPal.sBackColor.rgbGreen = br.ReadByte();
			headerImage.sColorPal.sBackColor.rgbRed = br.ReadByte();
			headerImage.sColorPal.sBackColor.rgbReserved = br.ReadByte();
			for (int i = 0; i < 20; i++)
			{
				headerImage.sColorPal.z[i] = br.ReadInt16();
				headerImage.sColorPal.c[i].rgbBlue = br.ReadByte();
				headerImage.sColorPal.c[i].rgbGreen = br.ReadByte();
				headerImage.sColorPal.c[i].rgbRed = br.ReadByte();
				headerImage.sColorPal.c[i].rgbReserved = br.ReadByte();
			}
			headerImage.sTonePara.fOnOff = br.ReadBoolean();
			headerImage.sTonePara.rMin = br.ReadDouble();
			headerImage.sTonePara.rMax = br.ReadDouble();
			headerImage.rFrictionSens = br.ReadDouble();
			headerImage.fQcReverse = br.ReadBoolean();
			headerImage.nDoneLinearize = br.ReadInt16();
			headerImage.nDoneFFT = br.ReadInt16();
			headerImage.nDoneLocalFilter = br.ReadInt16();
			headerImage.nDoneTilt = br.ReadInt16();
			headerImage.nDoneFlatten = br.ReadInt16();
			headerImage.fDoneCalibrate = br.ReadBoolean();
			headerImage.nScannerType = br.ReadInt16();
			headerImage.dwScanKind = br.ReadInt32();
			headerImage.cMask = br.ReadInt16();
			for (int i = 0; i < 40; i++)
			{
				headerImage.aoMask[i].Ax1 = br.ReadInt32();
				headerImage.aoMask[i].Ay1 = br.ReadInt32();
				headerImage.aoMask[i].Ax2 = br.ReadInt32();
				headerImage.aoMask[i].Ay2 = br.ReadInt32();
			}
			headerImage.rVeModAmplitude = br.ReadDouble();
			headerImage.rVePhase = br.ReadDouble();
			headerImage.rVeAmplitude = br.ReadDouble();
			headerImage.rVeAddSens = br.ReadDouble();
			headerImage.rVeaFactor = br.ReadDouble();
			headerImage.rVeElasticity = br.ReadDouble();
			headerImage.rsWorldPos.Ax = br.ReadDouble();
			headerImage.rsWorldPos.Ay = br.ReadDouble();
			headerImage.rsWorldPos.Az = br.ReadDouble();
			// Pointer update
			currentPos += HeaderLengthImage;
			// The image block is 1024 bytes; the sample block follows at offset 1152.
			br.BaseStream.Seek(currentPos, SeekOrigin.Begin);
		}
		/// <summary>
		/// Read (n) GLB_SCAN_TBL to headerScanTBL
		/// </summary>
		/// <param name="br">BinaryReader I/O stream for file point</param>
		/// <param name="currentPos">Read position of br input stream</param>
		private void LoadFileHeaderScanTBL(ref BinaryReader br, ref int currentPos)
		{
			ReadCharArray(ref br, headerScanTBL.szName, 22);
			headerScanTBL.rTunnelI = br.ReadDouble();
			headerScanTBL.rForceRef = br.ReadDouble();
			headerScanTBL.rAmpRef = br.ReadDouble();
			headerScanTBL.arBias[0] = br.ReadDouble();
			headerScanTBL.arBias[1] = br.ReadDouble();
			headerScanTBL.rIGain = br.ReadDouble();
			headerScanTBL.rPLpf = br.ReadDouble();
			headerScanTBL.rPGain = br.ReadDouble();
			headerScanTBL.nTipRef = br.ReadInt16();
			headerScanTBL.nFeedBack = br.ReadInt16();
			headerScanTBL.rScanArea = br.ReadDouble();
			headerScanTBL.rScanSpeed = br.ReadDouble();
			headerScanTBL.sScanPos.Ax = br.ReadDouble();
			headerScanTBL.sScanPos.Ay = br.ReadDouble();
			headerScanTBL.nPixels = br.ReadInt16();
			headerScanTBL.nLines = br.ReadInt16();
			headerScanTBL.rRotation = br.ReadDouble();
			headerScanTBL.rInputGain = br.ReadDouble();
			headerScanTBL.rInputOffset = br.ReadDouble();
			headerScanTBL.rInputLpf = br.ReadDouble();
			headerScanTBL.nTypeIndex = br.ReadInt16();
			for (int i = 0; i < 4; i++)
				headerScanTBL.sOutput[i].para = br.ReadBytes(54);
			headerScanTBL.fTilt = br.ReadBoolean();
			headerScanTBL.nAutoLinearize = br.ReadInt16();
			headerScanTBL.nScanMode = br.ReadInt16();
			for (int i = 0; i < 4; i++)
				headerScanTBL.nDataType[i] = br.ReadInt16();
			headerScanTBL.rSamplePotential = br.ReadDouble();
			headerScanTBL.rSmmForceRef = br.ReadDouble();
			headerScanTBL.rSmmIGain = br.ReadDouble();
			headerScanTBL.rPotentialOffset = br.ReadDouble();
			headerScanTBL.nDispSize = br.ReadInt32();
			//NSCANTBL_LAST
			headerScanTBL.nModulation = br.ReadInt16();
			headerScanTBL.rModAmplitude = br.ReadDouble();
			headerScanTBL.rModFrequency = br.ReadDouble();
			headerScanTBL.nSigRange = br.ReadInt16();	// Frequency low-pass filter
			headerScanTBL.nSigGain = br.ReadInt16();	// Input amplifier
			headerScanTBL.rAddSens = br.ReadDouble();	// Additional sensitivity
			headerScanTBL.fTrace = br.ReadBoolean();	// Trace
			headerScanTBL.rDistance = br.ReadDouble();	// Distance
			headerScanTBL.rTraceRatio = br.ReadDouble();	// Trace ratio
			headerScanTBL.nSmmMode = br.ReadInt16();	// S-SNM mode
			headerScanTBL.rSmmVoltage = br.ReadDouble();	// S-SNM applied voltage
			headerScanTBL.nSmmFeedBack = br.ReadInt16();	// SSNM servo gain
			headerScanTBL.rKfmAmpRef = br.ReadDouble();	// Amplitude set value in KFM
			headerScanTBL.nDfmFeedBack=br.ReadInt16();	// DFM servo gain
			headerScanTBL.rPhaseRef = br.ReadDouble();	// Phase set value
			headerScanTBL.rFreqRef = br.ReadDouble();	// Frequency reference value
			headerScanTBL.nPhaseShift = br.ReadInt16();	// π/2 phase shift
			//NSCANTBL_LAST

			headerScanTBL.nAODuty = br.ReadInt16();		// AO duty		//Y90.01.8
			headerScanTBL.rTimeConst =br.ReadDouble();	// Time constant

			// Add from here on 2003.1.28
			headerScanTBL.nInputGain = br.ReadInt16();	// Input amplifier
			headerScanTBL.nSmart = br.ReadInt16();		// Smart Approach  //##1400W
			headerScanTBL.nDamper = br.ReadInt16();		// Attenuator mode //##1400W
			headerScanTBL.nTraceVib = br.ReadInt16();	// trace floated
			headerScanTBL.rTraceFreq = br.ReadDouble();	// trace floated frequency
			headerScanTBL.nSSPMover = br.ReadInt16();	// SSPm over a range

			// Added 03.5.13
			headerScanTBL.rAdhesionAmp = br.ReadDouble();	// adhesion amplitude
			headerScanTBL.rAdhesionFreq = br.ReadDouble();	// adhesion frequency
			headerScanTBL.rTraceDelay = br.ReadDouble();		// Dynamic scan detection time
			headerScanTBL.arBias2[0] = br.ReadDouble();		// frequency detection bias
			headerScanTBL.arBias2[1] = br.ReadDouble();		// frequency detection bias
			headerScanTBL.rTraceDelaySecm = br.ReadDouble();	// SECM feedback latency

			// Added 03.5.20
			headerScanTBL.nRectScanRatio = Math.Max(br.ReadInt16(), (short)1);	// rectangular scan

			// Pointer update
			currentPos += HeaderLengthScan;
			// The scan block is 1024 bytes wide, whatever number of fields is read.
			br.BaseStream.Seek(currentPos, SeekOrigin.Begin);
		}
		/// <summary>
		/// Read (n) GLB_SCANNER_TBL in to headerScannerTBL
		/// </summary>
		/// <param name="br">BinaryReader I/O stream for file point</param>
		/// <param name="currentPos">Read position of br input stream</param>
		private void LoadFileHeaderScannerTBL(ref BinaryReader br, ref int currentPos)
		{
			ReadCharArray(ref br, headerScannerTBL.szName, 22);
			headerScannerTBL.orPzt.Ax = br.ReadDouble();
			headerScannerTBL.orPzt.Ay = br.ReadDouble();
			headerScannerTBL.orPzt.Az = br.ReadDouble();
			headerScannerTBL.orSensor.Ax = br.ReadDouble();
			headerScannerTBL.orSensor.Ay = br.ReadDouble();
			headerScannerTBL.orSensor.Az = br.ReadDouble();
			headerScannerTBL.oMoffset.Ax = br.ReadDouble();
			headerScannerTBL.oMoffset.Ay = br.ReadDouble();
			// Pointer update
			currentPos += HeaderLengthScanner;
			// Offsets so far: main 128, image 1024, sample 128, scan 1024, graphics 256, scanner
			// 128, which puts the lever block at 2688.
			br.BaseStream.Seek(currentPos, SeekOrigin.Begin);
		}
		/// <summary>
		/// Special function for reading GLB_CHAR type in [Stipulations]
		/// </summary>
		/// <param name="br">BinaryReader I/O stream for file point</param>
		/// <param name="c">Store destination (register)</param>
		/// <param name="length">Records length</param>
		private void ReadCharArray(ref BinaryReader br, char[] c, int length)
		{
			byte[] cb = new byte[length];

			// ReadBytes returns fewer bytes at end of stream, so the copy below can index past cb
			// and throw; LoadFileHeader turns that into HeaderInvalid.
			cb = br.ReadBytes(length);
			// Since c is not established in the external measurement interface, 
			// while actually "sii" logs Shift-JIS, it is read as Windows-1252 of ASCII instead of reading as Shift-JIS.
			for (int i = 0; i < length; i++)
				c[i] = (char)cb[i];
		}
		/// <summary>
		/// Convert the comments stored in headerSampleInfo to alphanumeric_additionals.
		/// </summary>
		/// <returns>Converted string of SHIFT-JIS</returns>
		//  SHIFT-Use the Decoder class for JIS-Conversion. Examples and manuals are available.
		private string ConvertCommentBytesToString()
		{
			// Decodes with the system default code page, so the comment text depends on the
			// machine's locale.
			System.Text.Decoder dec = System.Text.Encoding.Default.GetDecoder();
			char[] cchar = new char[dec.GetCharCount(headerSampleInfo, 0, HeaderLengthSample)];
			dec.GetChars(this.headerSampleInfo, 0, this.headerSampleInfo.Length, cchar, 0);
			string commentText = "";

			int j = 0;
			// Three comments of 21 units each, with one separator byte after each, fill 66 of the
			// 128 sample bytes.
			for (int i = 1; i <= 3; i++)
			{
				commentText += $"Comment {i}: ";
				int h = 0;	// Load counter
				do
				{
					// A character above 255 is assumed to come from a two-byte sequence, so it
					// adds 2 to the unit count.
					if ('\0' <= cchar[j] && cchar[j] <= 255)
						h++;
					else
						h += 2;
					if (cchar[j] != '\0')
						commentText += cchar[j].ToString();
					else
						commentText += " ";
					j++;
				}
				while (h < CommentMaxLength);

				// Skips the separator between comments.
				j++;
				commentText += "\r\n";
			}
			return commentText;
		}
		// Function to read the entire header
		/// <summary>
		/// Read the file header.
		/// </summary>
		/// <param name="br">BinaryReader i / o stream for file point</param>
		private bool LoadFileHeader(BinaryReader br)
		{
			try
			{
				int currentPos = 0;
				// The header always starts at offset 0, regardless of the stream's earlier
				// position.
				br.BaseStream.Seek(0, SeekOrigin.Begin);
				LoadFileHeaderMainArea(ref br, ref currentPos);
				LoadFileHeaderImage(ref br, ref currentPos);
				// The raw blocks are read without a seek, so currentPos is advanced by hand to
				// keep it matching the stream.
				headerSampleInfo = br.ReadBytes(HeaderLengthSample);
				currentPos += HeaderLengthSample;
				LoadFileHeaderScanTBL(ref br, ref currentPos);
				headerGraphicsInfo = br.ReadBytes(HeaderLengthGraphics);
				currentPos += HeaderLengthGraphics;
				LoadFileHeaderScannerTBL(ref br, ref currentPos);
				headerLeverInfo = br.ReadBytes(HeaderLengthLever);
				currentPos += HeaderLengthLever;
				headerMFQInfo = br.ReadBytes(HeaderLengthMFQ);
				currentPos += HeaderLengthMFQ;
			}
			catch
			{
				_errorCode = SIIErrorCode.HeaderInvalid;
				return false;
			}
			return true;
		}
		// Memory allocation procedure for creating data();
		/// <summary>
		/// Creates data from header information
		/// </summary>
		/// <param name="data">Data we want to read</param>
		private bool LoadFileCreateData(Data3DDouble data)
		{
			// Pitch in m is the scan area times the piezo factor times 1e-9, divided by the
			// interval count; for example 1000 × 1.0 × 1e-9 / (256 − 1) ≈ 3.92e-9 m. One pixel or
			// line gives a division by zero.
			double xpitch = headerScanTBL.rScanArea * headerScannerTBL.orPzt.Ax * 1.0e-9 / (headerScanTBL.nPixels - 1); // m
			// In y the pitch is also divided by the rectangular-scan ratio, which is at least 1.
			double ypitch = headerScanTBL.rScanArea * headerScannerTBL.orPzt.Ay * 1.0e-9 / (headerScanTBL.nLines - 1) / headerScanTBL.nRectScanRatio; // m
			if (!data.Create(headerScanTBL.nPixels, headerScanTBL.nLines, xpitch, ypitch))
			{
				_errorCode = SIIErrorCode.MemoryError;
				return false;
			}

			return true;
		}
		// - Store data in data [,] -
		// Create a data area first (not part of the procedure, but editing the internal part of the data instance
		/// <summary>
		/// Read file body
		/// </summary>
		/// <param name="br">BinaryReader to file read stream</param>
		/// <param name="data">Reading destination</param>
		private bool LoadFileDataArea(BinaryReader br, Data3DDouble data)
		{
			try
			{
				// Rows are stored last-first, so the first row in the file goes to the highest y
				// index.
				for (int j = data.DataNumY - 1; j >= 0; j--)
				{
					for (int i = 0; i < data.DataNumX; i++)
					{
						// The raw 16-bit count is offset by Amin and scaled by rVlsb, then by 1e-9
						// to give metres.
						double z = ((double)(br.ReadInt16() - headerImage.owZ.Amin) * headerImage.rVlsb) * 1.0e-9; // [m]
						data.ZInput(i, j, z);
						data.ZValidInput(i, j, true);
					}
				}
			}
			catch
			{
				_errorCode = SIIErrorCode.DataAreaInvalid;
				return false;
			}

			// Make an altitude average 0
			double ave = data.ZAve();
			for (int j = 0; j < data.DataNumY; j++)
			{
				for (int i = 0; i < data.DataNumX; i++)
				{
					data[i, j] -= ave;
				}
			}

			return true;
		}
		#endregion
	}
}

using System;
using System.IO;
using System.Windows.Forms;

using QuariVex.Data3D;
using QuariVex.MyMath;

namespace QuariVex.SurfFile
{
	/// <summary>
	/// Summary description for CSurfFileSUF.
	/// </summary>
	public abstract class SurfFileSUF
	{
		#region member function
		/// <summary>
		/// suf LOAD - reads in sif files, creates a twoDData
		/// </summary>
		/// <param name="filename">Filename we want to open</param>
		/// <param name="data">Data we want to read</param>
		/// <param name="fileType">Type of file to read (file has no information about this, so we need it explicitly)</param>>
		/// <returns>Returns true - successfully loaded; false - error. </returns>
		public static bool Load(string fileName, Data3DDouble data, SurfFileSUFFormat fileType)
		{
			// Mag is filled by the header parse and then used to set the z scale for the body.
			FileStream fs = null;
			double Mag = 0;	
			bool ret = true;

			// Open file for reading.
			if (!LoadFileOpen(fileName, ref fs))
				return false;	

			try
			{
				// Read the file header. Check for format errors.
				LoadHeader(ref fs, data, ref Mag);
				
				// Read the actual file
				LoadDataRead(fileType, data, Mag, ref fs);
			}
			catch
			{
				// Parsing errors are shown to the user where they occur and then rethrown, so here
				// they only produce false.
				ret = false;	
			}
			finally
			{
				fs.Close();
			}
			
			return ret;
		}
		/// <summary>
		/// Open suf file
		/// </summary>
		/// <param name="FileName">File</param>
		/// <param name="fs">Read stream</param>
		/// <returns></returns>
		private static bool LoadFileOpen(string fileName, ref FileStream fs)
		{
			try
			{
				fs = File.OpenRead(fileName);
			}
			catch (Exception e)
			{
				MessageBox.Show("The file could not be read:\n" + e.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Read the file header
		/// </summary>
		/// <param name="fs">Load file stream</param>
		/// <param name="data">I want to load data</param>
		/// <param name="Mag">Magnification read from file</param>
		private static void LoadHeader(ref FileStream fs, Data3DDouble data, ref double Mag)
		{
			byte[] header = new byte[256];
			int num_x = 0;
			int num_y = 0;
			double pitch_x = 0;
			double pitch_y = 0;

			// The header is always a 256-byte text block; the data begins right after it.
			fs.Read(header, 0, 256);

			// Look for the 3rd comma.
			int pos = 0;	// The body of the header is# SURFACE ZSCAN,DATE,TIME, Look from after "MEMO"
			int commacount = 0;
			// The three fields before the third comma are skipped; the five numbers follow it.
			while (pos < 255)
			{
				if (header[pos] == (byte)',')
					commacount++;
				if (commacount == 3)
				{
					pos++;
					// For compatibility between versions, spaces may be added after the comma, so skip that part.
					while (header[pos] == ' ') { pos++; }
					break;
				}
			
				pos++;
			}
				
			// Read the 5 numbers. Should be format: "200 0.3250 200 0.3250 2000.0000" where each number is separated by a space
			try
			{
				// No third comma was found, or the number starts past the header.
				if (pos >= 256) throw new FormatException();

				// Cut out one number and convert it
				int valuecount = 0;
				string val = "";
				while(true)
				{
					val += System.Convert.ToChar(header[pos]).ToString();
					// Reading header[pos+1] when pos is 255 is out of range; the
					// IndexOutOfRangeException is caught and reported as a header error.
					if (header[pos+1] == ' ' || header[pos+1] == '\0') 
					{	//  Next space or 0x00 (is this 0x00? * Measured with HGsuf.exe (console function))
						pos++;
						switch(valuecount)
						{
							case 0:	num_x = System.Convert.ToInt32(val); break;
							case 1: pitch_x = System.Convert.ToDouble(val) * 0.001; break; //  Convert measures mm to m
							// A count of zero lines is taken as a single line.
							case 2:	num_y = System.Convert.ToInt32(val); if (num_y == 0) num_y = 1; break;
							case 3:	pitch_y = System.Convert.ToDouble(val) * 0.001; break; 
							case 4: Mag = System.Convert.ToDouble(val); break;
						}

						if (valuecount == 4) break;
						valuecount++;
						val = "";
					}
					if (pos == 256) throw new FormatException();

					pos++;
				}

				
				// Check the numbers read in.
				if (num_x <= 0 || num_y <= 0 || pitch_x < 0 || pitch_y < 0 || Mag <= 0) 
					throw new FormatException();
			}
			catch
			{
				MessageBox.Show("Invalid file format : Header error", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}

			
			// Allocate memory for the file.
			LoadMemoryAllocate(data, num_x, num_y, pitch_x, pitch_y);
		}
		/// <summary>
		/// Load the file into an array of 3D data.
		/// </summary>
		/// <param name="data">Load destination Data three-dimensional data</param>
		/// <param name="DataNumX">Number of X direction data items to read</param>
		/// <param name="DataNumY">Number of Y direction data items to read</param>
		/// <param name="PitchX">X direction pitch ()</param>
		/// <param name="PitchY">Y direction pitch ()</param>
		private static void LoadMemoryAllocate(Data3DDouble data, int DataNumX, int DataNumY, double PitchX, double PitchY)
		{
			// Data3DDouble array generation
			if(!data.Create(DataNumX, DataNumY, PitchX, PitchY))
			{
				MessageBox.Show("Failed to allocate Memory", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new FormatException();
			}
		}
		/// <summary>
		/// Read the actual file
		/// </summary>
		/// <param name="fileType">Detect the file type to read and store values corresponding to each type</param>
		/// <param name="data">Data3DDouble to read</param>
		/// <param name="Mag">Default magnification</param>
		/// <param name="fs">Read stream</param>
		private static void LoadDataRead(SurfFileSUFFormat fileType, Data3DDouble data, double Mag, ref FileStream fs)
		{
			double ResolutionZ;

			// Get the Z conversion rate for each file.
			// Z value is converted from 2 bytes (=-32767~+32768) to m unit when reading.  (2 times with sign).
			if (fileType == SurfFileSUFFormat.IwateUniv)	
				ResolutionZ = 200000.0 / (49152 * Mag) * 0.0000009999999974752427; //  -> [sign(2) + padding(2)] /1e9m± 4096=0.999999997474nm

			else if (fileType == SurfFileSUFFormat.KyungpookUniv)
				ResolutionZ = Mag;		// already calculated
			else
			{
				MessageBox.Show("Invalid file format : Unknown file type in suf", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new FormatException();
			}


			// Find out how many bytes it takes to store a line.
			int lineLength = data.DataNumX*2 / 256;
			if (data.DataNumX*2 % 256 != 0 || lineLength == 0) 
				lineLength++;
	
			// Read lines, convert to Z values, store each value.
			int x, y;	
			byte[] line = new byte[256 * lineLength];
			for (y=0; y < data.DataNumY; y++)
			{
				// Read the line.
				if (fs.Read(line, 0, 256*lineLength) != 256*lineLength)
				{
					MessageBox.Show("Error in data area in the *.suf file : Shortage of data", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					throw new FormatException();
				}
				
				// Get Z values from the bytes, store them.
				for (x=0; x < data.DataNumX; x++)
				{
					// Values are stored little-endian: the low byte first, then the high byte.
					short val = CMyMath.ConvertTwoBytesToShort(line[x*2+1], line[x*2]);
					// A fixed 8192 is added before scaling; the zero-mean step below makes this
					// offset cancel out.
					data.ZInput(x, y, (val + 8192f) * ResolutionZ);
					data.ZValidInput(x, y,true);
				}
			}

			if (data.ErrorCode != Data3DErrorCode.NoError)
			{
				MessageBox.Show("Data3DDouble error ", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new FormatException();
			}


			// Make an altitude average 0
			double ave = data.ZAve();
			for (y=0; y < data.DataNumY; y++)
				for (x=0; x < data.DataNumX; x++)
					data[x,y] = data[x,y] - ave;
		}

		/// <summary>
		/// Save in suf format
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="data"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static bool Save(string fileName, Data3DDouble data, SurfFileSUFFormat fileType)
		{
			FileStream fs = null;
			bool ret = true;


			// Check for errors
			Data3DDouble currentData = data.Clone();
			if(!SaveInitial(currentData))
				return false;

			// Open file for writing.
			if (!SaveFileOpen(fileName, ref fs))
				return false;	
			
			double ResolutionZ;
			// The scale must be set before the header is written, because the header holds the
			// derived magnification.
			double Mag = SaveDetermineMag(currentData, out ResolutionZ);

			// Prepare the file for writing
			try
			{
				// Prepare and write the header
				SaveHeader(currentData, ref fs, fileType, Mag);

				// Prepare the data and write it
				SaveData(ref fs, currentData, ResolutionZ);
			}
			catch
			{
				ret = false;	
			}
			finally
			{
				fs.Close();
			}
			

			return ret;
		}
		private static bool SaveInitial(Data3DDouble data)
		{
			if (data.DataNumX < 0 || data.DataNumY < 0 || data.PitchX < 0 || data.PitchY < 0)
			{
				MessageBox.Show("Invalid size or pitch", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		private static bool SaveFileOpen(string fileName, ref FileStream fs)
		{
			try
			{
				fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			}
			catch (Exception e)
			{
				MessageBox.Show("The file could not be opened:\n" + e.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Get the max and min heights
		/// </summary>
		/// <param name="data"></param>
		/// <param name="ResolutionZ"></param>
		/// <returns></returns>
		private static double SaveDetermineMag(Data3DDouble data, out double ResolutionZ)
		{
			int x, y;
			double max = data.MaxZ;
			double min = data.MinZ;

			// The datum line is fixed at -32767, so-32767 on that line becomes 0. 
			//  Also, set the standard of the data to 0.
			ResolutionZ = (max - min) / 65525;
			// The shift makes min map to −32767 counts: (min + oldZref) / ResolutionZ = −32767.
			double oldZref = -min + ResolutionZ * -32767;
			for (y=0; y < data.DataNumY; y++)
				for (x=0; x < data.DataNumX; x++)
					if (data.ZValidOutput(x, y))
						data[x,y] = data[x,y] + oldZref;

			// Get Z resolution.
			return 200000.0/ (ResolutionZ* 16384 * 3 * 1000000); // m -> mm
		}
		private static void SaveHeader(Data3DDouble data, ref FileStream fs, SurfFileSUFFormat fileType, double Mag)
		{
			byte[] header = new byte[256];

			// "@ SURFACE ZSCAN, DATE, TIME, Number, SURFACE 1"
			string title = "";  
			// The three empty fields keep the number list after the third comma, which is what the
			// loader expects.
			title = ",,, ";			//  SURFACE ZSCAN,Date,Time Characters from "MEMO"
			// @ 200 0.3250 200 0.3250 2000.0000
			title += System.Convert.ToString(data.DataNumX) + " ";
			title += String.Format("{0:E4} ", data.PitchX*1000);	//  m -> mm
			title += System.Convert.ToString(data.DataNumY) + " ";
			title += String.Format("{0:E4} " , data.PitchY*1000);	//  m -> mm
			if (Double.IsPositiveInfinity(Mag))
				title += System.Convert.ToString(1);
			else if (fileType == SurfFileSUFFormat.IwateUniv)
				title += System.Convert.ToString(System.Convert.ToInt32(Mag));
			else if (fileType == SurfFileSUFFormat.KyungpookUniv)
				title += System.Convert.ToString(200000.0 / (Mag * 16384 * 3 * 1000000));	// Z resolution, as the loader reads it
			


			// Write the header.
			for (int loop = 0; loop < title.Length; loop++)
				header[loop] = (byte)title[loop];


			fs.Write(header, 0, 256);
		}
		private static void SaveData(ref FileStream fs, Data3DDouble data, double ResolutionZ)
		{
			// The same 256-byte record padding as in the reader, so that saved files load back
			// line for line.
			int lineLength = (data.DataNumX*2) / 256;
			if (data.DataNumX*2 % 256 != 0 || lineLength == 0) 
				lineLength++;

			// Write line by line, converting from Z values
			int x, y;
			byte[] line = new byte[256 * lineLength];
			for (y=0; y < data.DataNumY; y++)
			{
				// Convert the line.
				for (x=0; x < data.DataNumX; x++)
				{
					short val;
					if (ResolutionZ == 0) val = 0;
					else val = System.Convert.ToInt16(data.ZOutput(x, y)/ResolutionZ);

					CMyMath.ConvertShortToTwoBytes(val, ref line[x*2+1], ref line[x*2]);
				}
				
				// Write the line.
				fs.Write(line, 0, 256*lineLength);
			}

			if (data.ErrorCode != Data3DErrorCode.NoError)
			{
				MessageBox.Show("The file could not be opened:\n", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new FormatException();
			}
		}
		#endregion
	}
}

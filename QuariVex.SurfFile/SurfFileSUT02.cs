/*
 * Writes and reads a tab-separated text grid of Z heights for a Data3DDouble. Save writes a header
 * of counts, scales and an invalid-Z marker, ending with a "*" line. It then writes a row of Y
 * coordinates and one line per X index, holding the X coordinate followed by that row's Z values.
 * Load parses the header in the same fixed order, creates the grid, then reads the Y pitch, the X
 * pitch and the Z values back. Loading overwrites the scale and invalid-marker fields, so a later
 * Save on the same instance uses the loaded values.
 */
using System;
using System.IO;
using System.Text;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    public class SurfFileSUT02
    {
        private string versionString = "SUT02";
        /// <summary>
        /// Scales divide physical values on save and multiply file values on load, so a pitch of
        /// 0.002 with scaleX 0.001 is written as 2.0 and read back as 0.002.
        /// </summary>
        private double scaleX = 0.001;
        private double scaleY = 0.001;
        private double scaleZ = 0.000001;
        private string separatorData = "\t";
        private string separatorBetweenHeaderAndData = "*";
        private Encoding encoding = Encoding.UTF8;
        /// <summary>
        /// Written as-is, unscaled, for any Z whose output is invalid, and compared exactly against
        /// each parsed Z on load.
        /// </summary>
        private double invalidZValue = double.MaxValue;

        public SurfFileSUT02()
        {
        }

        public double ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }

        public double ScaleY
        {
            get { return scaleY; }
            set { scaleY = value; }
        }

        public double ScaleZ
        {
            get { return scaleZ; }
            set { scaleZ = value; }
        }

        //-----------------------
        // Save
        //-----------------------
        public virtual bool Save(string fileName, Data3DDouble data)
        {
            Data3DDouble copyData = data.Clone(); 

            StreamWriter sw;
            // A failed open returns false before anything is written; exceptions thrown while
            // writing the header or data are not caught here.
            if (!SaveFileOpen(fileName, out sw))
                return false;
            SaveHeader(sw, copyData);
            SaveDataArea(sw, copyData);
            sw.Close();

            return true;
        }

        protected virtual bool SaveFileOpen(string fileName, out StreamWriter sw)
        {
            try
            {
                // Passing false overwrites any existing file, and any exception from the
                // constructor becomes a false return.
                sw = new StreamWriter(fileName, false, encoding);
            }
            catch
            {
                sw = null;
                return false;
            }
            return true;
        }

        protected virtual void SaveHeader(StreamWriter sw, Data3DDouble data)
        {
            sw.WriteLine(versionString);
            // Each value follows its label after one separator, because LoadHeaderGetNumberString
            // takes everything after the first tab.
            sw.WriteLine("DataNumberX{0}{1}", separatorData, data.DataNumX);
            sw.WriteLine("DataNumberY{0}{1}", separatorData, data.DataNumY);
            sw.WriteLine("ScaleX{0}{1:E}", separatorData, scaleX);
            sw.WriteLine("ScaleY{0}{1:E}", separatorData, scaleY);
            sw.WriteLine("ScaleZ{0}{1:E}", separatorData, scaleZ);
            // Load treats this line as optional and falls back to double.MaxValue when it cannot
            // be converted.
            sw.WriteLine("InvalidZValue{0}{1:E}", separatorData, invalidZValue);
            sw.WriteLine("Column" + separatorData + "X-Direction");
            sw.WriteLine("Row" + separatorData + "Y-Direction");
            // FindSeparatorBetweenHeaderAndData scans for this lone "*" to find where the data
            // starts.
            sw.WriteLine(separatorBetweenHeaderAndData);
        }

        protected virtual void SaveDataArea(StreamWriter sw, Data3DDouble data)
        {
            // Y coordinates
            if (data.DataNumY != 1 && data.DataNumY != 0)
            {
                if (data.DataNumX != 1 && data.DataNumX != 0)
                    sw.Write("\t");
                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
                    sw.Write("{0:E}{1}", (j - data.LowerBoundY) * data.PitchY / scaleY, separatorData);
                sw.WriteLine();
            }

            for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
            {
                // X coordiantes
                if (data.DataNumX != 1 && data.DataNumY != 0)
                    sw.Write("{0:E}{1}", (i - data.LowerBoundX) * data.PitchX / scaleX, separatorData);

                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
                {
                    // Z is divided by scaleZ, so 0.000003 with scaleZ 0.000001 is written as 3.0.
                    if (data.ZValidOutput(i, j))
                        sw.Write("{0:E}{1}", data[i, j] / scaleZ, separatorData);
                    else
                        sw.Write("{0:E}{1}", invalidZValue, separatorData);
                }
                sw.WriteLine();
            }
        }

        //-----------------------
        // Load
        //-----------------------
        public virtual bool Load(string fileName, Data3DDouble data)
        {
            StreamReader sr;
            if (!LoadFileOpen(fileName, out sr))
                return false;
            
            if (!LoadHeader(sr, data))
            {
                sr.Close();
                return false;
            }

            if (!LoadData(sr, data))
            {
                sr.Close();
                return false;
            }

            // FileName is set only after the header and the data have both parsed.
            data.FileName = Path.GetFileName(fileName);

            sr.Close();
            return true;
        }

        protected virtual bool LoadFileOpen(string fileName, out StreamReader sr)
        {
            try
            {
                sr = new StreamReader(fileName, encoding);
            }
            catch
            {
                sr = null;
                return false;
            }
            return true;
        }

        protected virtual bool LoadHeader(StreamReader sr, Data3DDouble data)
        {
            int dataNumX = 0;
            int dataNumY = 0;
            try
            {
                string tmp = sr.ReadLine();
                string trimWord = "\t" + "\r";
                tmp = tmp.Trim(trimWord.ToCharArray());
                // The first line is accepted if, after trimming tabs and carriage returns, it
                // contains "SUT02" or "SUT1" anywhere.
                if (tmp.IndexOf(versionString) == -1 && tmp.IndexOf("SUT1") == -1)
                    return false;

                // The order must match SaveHeader. A missing or non-numeric line throws and fails
                // the load, and any scale fields already read stay overwritten.
                dataNumX = LoadHeaderInt(sr);
                dataNumY = LoadHeaderInt(sr);
                scaleX = LoadHeaderDouble(sr);
                scaleY = LoadHeaderDouble(sr);
                scaleZ = LoadHeaderDouble(sr);
            }
            catch
            {
                return false;
            }

            try
            {
                // Reading this in its own try lets a header without the line still load. The next
                // line's text fails to convert, the default is used, and the separator search
                // skips past it.
                invalidZValue = LoadHeaderDouble(sr);
            }
            catch
            {
                invalidZValue = double.MaxValue;
            }

            if (!FindSeparatorBetweenHeaderAndData(sr))
                return false;

            // Creating the grid here sets the bounds that LoadData iterates over.
            data.Create(dataNumX, dataNumY);

            return true;
        }

        protected virtual int LoadHeaderInt(StreamReader sr)
        {
            return Convert.ToInt32(LoadHeaderGetNumberString(sr));
        }
        
        protected virtual double LoadHeaderDouble(StreamReader sr)
        {
            return Convert.ToDouble(LoadHeaderGetNumberString(sr));
        }

        protected virtual string LoadHeaderGetNumberString(StreamReader sr)
        {
            string str = sr.ReadLine();
            // Returns all text after the first separator. With no separator, IndexOf gives -1 and
            // the whole line is returned.
            return str.Substring(str.IndexOf(separatorData)+1);
        }

        protected virtual bool FindSeparatorBetweenHeaderAndData(StreamReader sr)
        {
            int ch;
            // Reads one character at a time up to the first "*", returning false at end of stream.
            // The rest of that line is then discarded so the data starts on the next line.
            while ((ch = sr.Read()) != separatorBetweenHeaderAndData.ToCharArray()[0])
            {
                if (ch == -1)
                    return false;
            }
            sr.ReadLine();
            return true;
        }

        protected virtual bool LoadData(StreamReader sr, Data3DDouble data)
        {
            try
            {
                // Pitch Y
                if (data.DataNumY >= 2) { data.PitchY = LoadDataPitchY(sr); }

                // X and Z data
                string tmpStr;
                double firstX = 0.0;
                double secondX = 0.0;
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    // String to double
                    tmpStr = sr.ReadLine();
                    // With two or more X rows, each line starts with an X coordinate, which is
                    // stripped before the Z values are parsed.
                    if (data.DataNumX >= 2)
                    {
                        if (i == data.LowerBoundY)
                        {
                            firstX = Convert.ToDouble(tmpStr.Substring(0, tmpStr.IndexOf(separatorData)));
                        }
                        else if (i == data.LowerBoundY + 1)
                        {
                            secondX = Convert.ToDouble(tmpStr.Substring(0, tmpStr.IndexOf(separatorData)));
                            // The pitch is the absolute difference scaled back, so coordinates 0
                            // and 2 with scaleX 0.001 give 0.002.
                            data.PitchX = Math.Abs(secondX - firstX) * scaleX;
                        }
                        tmpStr = tmpStr.Substring(tmpStr.IndexOf(separatorData) + 1);
                    }

                    for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
                    {
                        string str;
                        // The last value takes the rest of the line, and the conversion accepts
                        // the trailing tab that Save leaves as whitespace.
                        if (j != data.UpperBoundY)
                            str = tmpStr.Substring(0, tmpStr.IndexOf(separatorData));
                        else
                            str = tmpStr;
                        double z = Convert.ToDouble(str);
                        // Values equal to the marker are stored unscaled and flagged invalid
                        // through ZValidInput. All other values are multiplied by scaleZ.
                        if (z != invalidZValue)
                        {
                            data[i, j] = z * scaleZ;
                        }
                        else
                        {
                            data[i, j] = invalidZValue;
                            data.ZValidInput(i, j, false);
                        }
                        // Advances past the value just parsed so the next column starts the
                        // string.
                        tmpStr = tmpStr.Substring(tmpStr.IndexOf(separatorData) + 1);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected virtual double LoadDataPitchY(StreamReader sr)
        {
            string str = sr.ReadLine();
            // Drops everything up to the first separator, then parses the next two values and
            // returns their scaled absolute difference. The second value needs a separator after
            // it, which Save always writes.
            str = str.Substring(str.IndexOf(separatorData) + 1);
            double firstY = Convert.ToDouble(str.Substring(0, str.IndexOf(separatorData)));
            str = str.Substring(str.IndexOf(separatorData) + 1);
            return Math.Abs(Convert.ToDouble(str.Substring(0, str.IndexOf(separatorData))) - firstY)*scaleY;
        }
    }
}

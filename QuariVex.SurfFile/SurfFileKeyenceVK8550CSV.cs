/*
 * Reads a Shift-JIS text export of a height map into a Data3DDouble. IsSurfFileKeyenceCSV tests a
 * file by looking for a fixed keyword in its first 20 lines. Load opens one StreamReader that
 * LoadHeader and then LoadData read forward, so the header must be fully consumed before the data
 * rows. The header supplies the XY and Z calibration factors, the pixel range and the step. Data
 * rows are split by ValueReaderKeyence, scaled by the Z factor and stored with the first line at
 * the highest y index.
 */
using System;
using System.Text;
using System.IO;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    /// <summary>
	/// KEYENCE VK-8550で測定した*.csvを処理するクラス([1])
	/// Shift-JIS形式しか読み込めない
	/// </summary>
    public class SurfFileKeyenceVK8550CSV
    {
        /// <summary>
        /// LoadHeader replaces this with the Z calibration value, and LoadData multiplies every
        /// height by it.
        /// </summary>
        private double scaleZ = 1e-6;
        private static System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("shift_jis");

        public static bool IsSurfFileKeyenceCSV(string _fileName)
        {
            try
            {
                StreamReader sr = new StreamReader(_fileName, encoding);
                string str = "";
                // ファイルを読んでいって，キーワードを探す
                for (int i = 0; i < 20; i++)
                {
                    // Past end of file ReadLine gives null, and appending null adds nothing, so a
                    // shorter file is scanned whole.
                    str += sr.ReadLine();
                }
                sr.Close();

                if (str.IndexOf("カラー生画デジタルズーム倍率") != -1)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        public virtual bool Load(string fileName, Data3DDouble data)
        {
            StreamReader sr;
            
            if (!LoadFileOpen(fileName, out sr)) return false;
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
            sr.Close();
            return true;
        }

        private bool LoadFileOpen(string fileName, out StreamReader sr)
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

        private bool LoadHeader(StreamReader sr, Data3DDouble data)
        {
            int dataNumX = 0;
            int dataNumY = 0;
            double scaleX = 1.0e-3;
            double scaleY = 1.0e-3;
            int step = 1;
            try
            {
                string str="";

                // read scaleZ
                scaleX = scaleY = ExtractScale(sr, "XYキャリブレーション");
                scaleZ = ExtractScale(sr, "Zキャリブレーション");

                // read size
                do
                {
                    // A null line at end of file throws on str.Length, and the catch returns
                    // false.
                    str = sr.ReadLine();
                } while (str.Length == 0 || str.IndexOf("高さデータ") == -1);
                
                // read information line
                str = sr.ReadLine();
                // The newline gives the last value a separator, which ValueReaderKeyence needs in
                // order to extract it.
                str += "\n";

                // read x and y size
                str = str.Substring(1); // 開始位置が，ずれているので
                // The values are start x, start y, end x, end y and step, in that order. For
                // example, 0,0,1023,767 gives 1024 × 768 points.
                ValueReaderKeyence vrkey = new ValueReaderKeyence(str);
                int initialStartNumX = vrkey.GetNextInt();
                int initialStartNumY = vrkey.GetNextInt();
                int initialEndNumX = vrkey.GetNextInt();
                int initialEndNumY = vrkey.GetNextInt();
                dataNumX = initialEndNumX - initialStartNumX + 1;
                dataNumY = initialEndNumY - initialStartNumY + 1;

                step = vrkey.GetNextInt();

                // A calibration of 0.5e-6 m with step 2 gives a pitch of 1e-6 m.
                scaleX = scaleY = scaleX * step;

                // read unnecessary lines
                for (int i = 0; i < 1; i++)
                {
                    // One more line is consumed, so LoadData starts at the line after it.
                    str = sr.ReadLine();
                }
            }
            catch
            {
                return false;
            }

            data.Create(dataNumX, dataNumY, scaleX, scaleY);
            return true;
        }

        private double ExtractScale(StreamReader sr, string strID)
        {
            string str="";
            do
            {
                str = sr.ReadLine();
            } while (str.IndexOf(strID) == -1);

            // Read scaling - split the string read
            int startPos = str.IndexOf(",", 2) + 1;
            // The value lies between the first comma at or after index 2 and the next comma. For
            // "ab,0.5,x", startPos is 3 and endPos is 5, so 5e-7 is returned. Without a second
            // comma the length goes negative and throws, and LoadHeader catches it.
            int endPos = str.IndexOf(",", startPos) - 1;

            return System.Convert.ToDouble( str.Substring(startPos, endPos-startPos+1) ) * 1e-6;
        }

        private bool LoadData(StreamReader sr, Data3DDouble data)
        {
            int dataNumX = data.DataNumX;
            int dataNumY = data.DataNumY;

            for (int i = 0; i < dataNumY; i++)
            {
                string str=sr.ReadLine() +"\n";
                ValueReaderKeyence vrkey = new ValueReaderKeyence(str);

                // The data line is empty
                if (str.Length == 0) return false;

                for (int j = 0; j < dataNumX; j++)
                {
                    // File line i becomes row dataNumY − i − 1.
                    data[j, dataNumY - i - 1] = vrkey.GetNextDouble() * this.scaleZ;
                    //[1]でのKeyenceのコードでは2が足されているが，加えるといびつになる
                    if ((j != dataNumX - 1) && (vrkey.IsLastReached)) return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Walks one line from left to right and returns the text between the pointer and the next
    /// comma or newline.
    /// </summary>
    internal class ValueReaderKeyence
    {
        private string str;
        private int pointer;
        private string separator = ",\n";

        public ValueReaderKeyence(string _str)
        {
            this.str = _str;
            this.pointer = 0;
        }

        public bool IsLastReached 
        {
            get
            {
                // Reached once only the last character is left. For "1,2\n", the pointer is 4
                // after reading "2", which is past Length−1 = 3.
                if (pointer < str.Length - 1)
                    return false;
                else
                    return true;
            }
        }

        public void Set(string _str)
        {
            this.str = _str;
            this.pointer = 0;
        }

        public string GetNextExtract()
        {
            // With no separator left, IndexOfAny gives -1 and Substring throws.
            int startPos = this.str.IndexOfAny(separator.ToCharArray(), this.pointer);
            string extractedStr = this.str.Substring(this.pointer, startPos - this.pointer);
            this.pointer = startPos + 1;
            return extractedStr;
        }
        
        public double GetNextDouble()
        {
            // Returns MaxValue as an end marker instead of throwing.
            if (IsLastReached) return double.MaxValue;
            return System.Convert.ToDouble(GetNextExtract());
        }
        
        public int GetNextInt()
        {
            if (IsLastReached) return int.MaxValue;
            return System.Convert.ToInt32(GetNextExtract());
        }
    }
}

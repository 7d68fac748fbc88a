/*
 * Reads a Keyence VK-9500 CSV export, decoded as Shift-JIS, into a Data3DDouble grid. The static
 * check only looks for a marker near the top of the file. Load shares one reader across both
 * steps. LoadHeader reads the XY and Z calibrations, the grid size and the step, calls
 * data.Create, and leaves the reader just before the first data row. LoadData then fills data row
 * by row, so the header step must run first.
 */
using System;
using System.Text;
using System.IO;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    /// <summary>
	/// KEYENCE VK-9500で測定した*.csvを処理するクラス([1])
	/// Shift-JIS形式でしか読み込めない
	/// </summary>
    public class SurfFileKeyenceVK9500CSV
    {
        /// <summary>
        /// Set by LoadHeader from the Z calibration and used by LoadData to turn each raw value
        /// into metres.
        /// </summary>
        private double scaleZ = 1e-6;
        private static System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("shift_jis");

        /// <summary>
        /// Detects the format by looking for either marker within the first 45 lines. An unreadable
        /// file also counts as no match.
        /// </summary>
        public static bool IsSurfFileKeyenceCSV(string _fileName)
        {
            try
            {
                StreamReader sr = new StreamReader(_fileName, encoding);
                string str = "";
                // ファイルを読んでいって，キーワードを探す
                for (int i = 0; i < 45; i++)
                {
                    str += sr.ReadLine();
                    // Stops at end of file, so files shorter than 45 lines are still checked with
                    // what was read.
                    if (sr.EndOfStream) break;
                }
                sr.Close();

                if (    (str.IndexOf("VK9500-FILE") != -1)
                     || (str.IndexOf("画像連結ファイル情報") != -1))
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
                    // Skips lines until a non-empty one starts with the fixed character code; that
                    // line marks the section just before the information line.
                    str = sr.ReadLine();
                } while (str.Length == 0 || str[0] != 24133);
                
                str=sr.ReadLine(); // read information line
                str += "\n";
                ValueReaderKeyence vrkey = new ValueReaderKeyence(str);
                // The information line gives the X count, Y count and step directly, in that
                // order, as comma-separated integers.
                dataNumX = vrkey.GetNextInt();    
                dataNumY = vrkey.GetNextInt();
                step = vrkey.GetNextInt();
                // The step is a pixel decimation, so the pitch grows with it. For example, 0.1e-6
                // with step 2 gives 0.2e-6.
                scaleX = scaleY = scaleX * step;

                // read unnecessary lines
                for (int i = 0; i < 2; i++)
                {
                    // Discards the two lines between the information line and the first data row,
                    // so LoadData starts on data.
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

            // X-scaling read - 読み込んだ文字列を分割する
            int startPos = str.IndexOf(",", 2) + 1;
            // The field runs from after the first comma at or past index 2 to just before the next
            // comma. Quotes are trimmed, then the value is converted from µm to m; for example,
            // "0.25" gives 2.5e-7.
            int endPos = str.IndexOf(",", startPos) - 1;

            return System.Convert.ToDouble( str.Substring(startPos, endPos-startPos+1).Trim(new char[]{'"'}) ) * 1e-6;
        }

        private bool LoadData(StreamReader sr, Data3DDouble data)
        {
            int dataNumX = data.DataNumX;
            int dataNumY = data.DataNumY;

            for (int i = 0; i < dataNumY; i++)
            {
                // Blank lines are skipped, so only non-empty lines count toward the dataNumY rows.
                string str=sr.ReadLine();

                // Exclude empty lines 
                // This original file engine requires it
                while (str.Length <= 0) str = sr.ReadLine();
                
                str += "\n";
                ValueReaderKeyence vrkey = new ValueReaderKeyence(str);

                // The data line is empty
                if (str.Length == 0) return false;
                // A row with too few fields fails the load. For example, with dataNumX 3 and the
                // line "1,2\n", the pointer is at 4 after the field "2". Since 4 is not less than
                // length-1, IsLastReached is true at j=1, and the method returns false.
                for (int j = 0; j < dataNumX; j++)
                {
                    // Rows are stored bottom-up: file row i goes to Y index dataNumY-1-i.
                    data[j, dataNumY - i - 1] = vrkey.GetNextDouble() * this.scaleZ;
                    //[1]でのKeyenceのコードでは2が足されているが，加えるといびつになる
                    if (j != dataNumX - 1)
                        if (vrkey.IsLastReached) return false;
                }
            }
            // Any lines after the last expected row are left unread.
            return true;
        }
    }
}

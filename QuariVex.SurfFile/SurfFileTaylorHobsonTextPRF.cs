/*
 * Loads a Taylor Hobson text profile, recognized by PRF on its second line, as one row of a
 * Data3DDouble. Load runs LoadHeader and then LoadData on one space-delimited Shift_JIS parser.
 * LoadHeader takes the point count and the unit scales from the CX and CZ records, reads the
 * spacing from a SPACING CX record and creates the grid. LoadData then reads NX integer heights,
 * each multiplied by scaleZ.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;

using Microsoft.VisualBasic.FileIO;

using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    public class SurfFileTaylorHobsonTextPRF
    {
        static Encoding encoding = Encoding.GetEncoding("shift_jis");

        double scaleX = 0.001; // [m]
        double scaleZ = 0.001; // [m]

        /// <summary>
        /// True only when the second line contains PRF; a missing file or a file shorter than two
        /// lines throws and yields false.
        /// </summary>
        public static bool IsSurfFileTaylorHobsonPRF(string _fileName)
        {
            try
            {
                using (StreamReader sr = new StreamReader(_fileName, encoding))
                {
                    sr.ReadLine();

                    if (sr.ReadLine().IndexOf("PRF") != -1)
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
            using (TextFieldParser p = new TextFieldParser(fileName, encoding))
            {
                p.TextFieldType = FieldType.Delimited;
                p.SetDelimiters(" ");

                if (LoadHeader(p, data) == false) return false;
                if (LoadData(p, data) == false) return false;
            }
            return true;
        }

        private bool LoadHeader(TextFieldParser p, Data3DDouble data)
        {
            double dX = 0.0, dY = 0.0;
            int NX = 0, NY = 0;

            try
            {
                string[] readLine;

                // The count is parsed as a double before conversion, so a value written as 1000.0
                // is accepted.
                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "CX");
                NX = Convert.ToInt32(Convert.ToDouble(readLine[2], CultureInfo.InvariantCulture));

                scaleX = Convert.ToDouble(readLine[4], CultureInfo.InvariantCulture);
                // Any unit other than MM rejects the file; a factor of 1 with MM becomes 1e-3 m.
                if (readLine[3] == "MM")
                    scaleX *= 1.0E-3;
                else
                    return false;

                if (NX <= 1)
                    return false;

                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "CZ");

                if (NX != Convert.ToInt32(Convert.ToDouble(readLine[2], CultureInfo.InvariantCulture)))
                    return false; // should be same with CX

                scaleZ = Convert.ToDouble(readLine[4], CultureInfo.InvariantCulture);
                if (readLine[3] == "MM")
                    scaleZ *= 1.0E-3;
                else
                    return false;

                // The first EOR ends the axis block; the SPACING record found after it gives the x
                // step directly.
                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "EOR");

                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "SPACING" || readLine[1] != "CX");

                // A spacing of 0.5 with scaleX 1e-3 gives dX = 5e-4 m.
                dX = scaleX * Convert.ToDouble(readLine[2], CultureInfo.InvariantCulture);

                // Passing this EOR leaves the parser at the first height record.
                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "EOR");

                NY = 1;
                dY = 0.0;
            }
            catch
            {
                return false;
            }

            data.Create(NX, NY, dX, dY);

            return true;
        }

        private bool LoadData(TextFieldParser p, Data3DDouble data)
        {
            int NX = data.DataNumX;
            int NY = data.DataNumY; // should be 1

            int y = 0;

            for (int x = 0; x < NX; x++)
            {
                int tempZ;
                string[] fields = p.ReadFields();
                // A missing record ends the load with false, even though LoadHeader has already
                // created the grid.
                if (fields == null) return false;
                // int.TryParse uses the current culture and integer style, so a value such as 12.5
                // marks the point invalid.
                if (int.TryParse(fields[0], out tempZ) == false)
                {
                    data.ZValidInput(x, y, false);
                }
                else
                {
                    data.ZInput(x, y, tempZ * scaleZ);
                    data.ZValidInput(x, y, true);
                }
            }

            return true;
        }
    }
}

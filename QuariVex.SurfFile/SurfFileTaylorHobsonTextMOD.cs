/*
 * Loads a Taylor Hobson text profile, recognized by MOD on its second line, as one row of a
 * Data3DDouble. Load opens a space-delimited parser in Shift_JIS and hands it first to LoadHeader
 * and then to LoadData, so the header step must leave the parser just before the first height
 * record. LoadHeader reads the point count and unit scales from the CX and CZ records into scaleX
 * and scaleZ, derives the spacing from the x column and creates the grid. LoadData then fills that
 * grid with scaled heights.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;

using Microsoft.VisualBasic.FileIO;

using QuariVex.Data3D;


namespace QuariVex.SurfFile
{
    public class SurfFileTaylorHobsonTextMOD
    {
        static Encoding encoding = Encoding.GetEncoding("shift_jis");

        /// <summary>
        /// LoadHeader overwrites both scales with the file's factor in metres before LoadData uses
        /// scaleZ.
        /// </summary>
        double scaleX = 0.001; // [m]
        double scaleZ = 0.001; // [m]

        public static bool IsSurfFileTaylorHobsonMOD(string _fileName)
        {
            try
            {
                using (StreamReader sr = new StreamReader(_fileName, encoding))
                {
                    sr.ReadLine();

                    // A file with fewer than two lines makes ReadLine return null, so IndexOf
                    // throws and the catch answers false.
                    if (sr.ReadLine().IndexOf("MOD") != -1)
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

                // Records are skipped up to CX, whose fields 2, 3 and 4 hold count, unit and
                // factor; running past the end leaves readLine null, the index throws and the
                // catch returns false.
                do
                {
                    readLine = p.ReadFields();
                } while (readLine[0] != "CX");
                NX = Convert.ToInt32(Convert.ToDouble(readLine[2], CultureInfo.InvariantCulture));

                scaleX = Convert.ToDouble(readLine[4], CultureInfo.InvariantCulture);
                // Only MM is accepted: a factor of 2 gives 2e-3 m per file unit.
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

                // Two EOR markers are passed, so the next NX records are the x positions.
                for (int i = 0; i < 2; i++)
                {
                    do
                    {
                        readLine = p.ReadFields();
                    } while (readLine[0] != "EOR");
                }

                double firstValue = 0.0;
                double lastValue = 0.0;

                // Only the first and last x are kept: 0 and 9.99 over NX = 1000 give 0.01 file
                // units, then ×scaleX.
                for (int i = 0; i < NX; i++)
                {
                    readLine = p.ReadFields();
                    if (i == 0)
                        firstValue = Convert.ToDouble(readLine[0], CultureInfo.InvariantCulture);
                    if (i == NX - 1)
                        lastValue = Convert.ToDouble(readLine[0], CultureInfo.InvariantCulture);
                }

                dX = (lastValue - firstValue) / (NX - 1); // physical unit, not scaled with scaleX !!
                dX *= scaleX;
                NY = 1;
                dY = 0.0;
            }
            catch
            {
                return false;
            }

            // The grid is created only after the whole header has parsed.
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
                double tempZ;
                string[] fields = p.ReadFields();
                // A missing record or an unparsable value marks the point invalid instead of
                // failing, so a short file still yields NX points.
                if (fields == null || double.TryParse(fields[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempZ) == false)
                    data.ZValidInput(x, y, false);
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

using System;
using System.IO;
using System.Linq;
using System.Text;
using QuariVex.Data3D;
using QuariVex.SurfFile;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// File > Open (SurfFileHandler.Load and the text loaders) and Save as > Data File.
    /// Each file is written here, following the layout its reader expects.
    /// Malformed .suf files are avoided: the SUF reader shows a MessageBox on its error paths.
    /// </summary>
    public class SurfFileTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "SurfFileTests_" + Guid.NewGuid().ToString("N"));
        static readonly Encoding ShiftJis = Encoding.GetEncoding("shift_jis");

        public SurfFileTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// The one helper that writes a test file: bytes, or text in the given encoding.
        /// </summary>
        string Write(string name, byte[] bytes = null, string text = null, Encoding enc = null)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, bytes ?? (enc ?? Encoding.ASCII).GetBytes(text));
            return path;
        }

        static void Put(byte[] b, int offset, byte[] value, bool bigEndian = false)
        {
            if (bigEndian) Array.Reverse(value);
            value.CopyTo(b, offset);
        }

        static Data3DDouble Load(string path, SurfFileFormat expected)
        {
            Data3DDouble d = new Data3DDouble();
            Assert.Equal(expected, new SurfFileHandler().Load(path, d));
            return d;
        }

        static void AssertNear(double expected, double actual, double tolerance)
        {
            Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");
        }

        static void AssertGrid(Data3DDouble d, int nx, int ny, double pitchX, double pitchY)
        {
            Assert.Equal(nx, d.DataNumX);
            Assert.Equal(ny, d.DataNumY);
            AssertNear(pitchX, d.PitchX, pitchX * 1e-6);
            if (ny > 1) AssertNear(pitchY, d.PitchY, pitchY * 1e-6);
        }

        /// <summary>
        /// Heights z[x, y] of the rows y = 0, 1, ... ; NaN stands for an invalid point.
        /// </summary>
        static void AssertHeights(Data3DDouble d, double tolerance, params double[][] rows)
        {
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[y].Length; x++)
                {
                    Assert.Equal(!double.IsNaN(rows[y][x]), d.ZValidOutput(x, y));
                    if (!double.IsNaN(rows[y][x])) AssertNear(rows[y][x], d[x, y], tolerance);
                }
        }

        static Data3DDouble Sample()
        {
            // zero mean, so readers that remove the mean give the same heights back
            Data3DDouble d = new Data3DDouble(3, 2, 1e-6, 2e-6);
            double[] z = { -2e-7, -1e-7, 0, 0, 1e-7, 2e-7 };
            for (int i = 0; i < 6; i++) d[i % 3, i / 3] = z[i];
            return d;
        }

        [Fact]
        public void DigitalInstrumentsFileLoads()
        {
            string header = "\\*File list\r\n\\*Scanner list\r\n\\@Sens. Zscan: V 2.0 nm/V\r\n"
                + "\\*Ciao image list\r\n\\Data offset: 512\r\n\\Data length: 12\r\n\\Samps/line: 3\r\n"
                + "\\Number of lines: 2\r\n\\Scan size: 10 10 ~m\r\n\\@2:Image Data: S [Height] \"Height\"\r\n"
                + "\\@2:Z scale: V [Sens. Zscan] (0.0001 V/LSB) 32768 V\r\n\\*File list end\r\n";
            byte[] b = new byte[512 + 12];
            Put(b, 0, Encoding.ASCII.GetBytes(header));
            short[] counts = { 100, -200, 300, 400, 500, -600 };
            for (int i = 0; i < 6; i++) Put(b, 512 + 2 * i, BitConverter.GetBytes(counts[i]));

            // scan size 10 um over 2 and 1 intervals; 32768 / 65536 * 2 nm per count
            Data3DDouble d = Load(Write("di.001", b), SurfFileFormat.DI);
            AssertGrid(d, 3, 2, 5e-6, 1e-5);
            AssertHeights(d, 1e-15, new[] { 1e-7, -2e-7, 3e-7 }, new[] { 4e-7, 5e-7, -6e-7 });
        }

        [Fact]
        public void SiiXqdFileLoads()
        {
            byte[] b = new byte[2944 + 12];
            Put(b, 128 + 40, BitConverter.GetBytes(0.5));           // image: rVlsb [nm]
            Put(b, 128 + 57, BitConverter.GetBytes((ushort)100));   // image: owZ.Amin
            Put(b, 1280 + 90, BitConverter.GetBytes(1000.0));       // scan: rScanArea
            Put(b, 1280 + 122, BitConverter.GetBytes((short)3));    // scan: nPixels
            Put(b, 1280 + 124, BitConverter.GetBytes((short)2));    // scan: nLines
            Put(b, 2560 + 22, BitConverter.GetBytes(1.0));          // scanner: orPzt.Ax
            Put(b, 2560 + 30, BitConverter.GetBytes(2.0));          // scanner: orPzt.Ay
            short[] counts = { 100, 102, 104, 110, 112, 114 };      // first row in the file is the top one
            for (int i = 0; i < 6; i++) Put(b, 2944 + 2 * i, BitConverter.GetBytes(counts[i]));

            Data3DDouble d = Load(Write("sii.xqd", b), SurfFileFormat.XQT);
            AssertGrid(d, 3, 2, 5e-7, 2e-6);
            // (count - 100) * 0.5 nm, mean 3.5 nm removed
            AssertHeights(d, 1e-15, new[] { 1.5e-9, 2.5e-9, 3.5e-9 }, new[] { -3.5e-9, -2.5e-9, -1.5e-9 });
        }

        [Fact]
        public void ZygoMetroProFileLoads()
        {
            byte[] b = new byte[834 + 24];
            Put(b, 0, BitConverter.GetBytes(SurfFileZygo.MAGIC_NUMBER), true);
            Put(b, 4, BitConverter.GetBytes((short)1), true);
            Put(b, 6, BitConverter.GetBytes(834), true);
            Put(b, 68, BitConverter.GetBytes((short)3), true);      // phase width
            Put(b, 70, BitConverter.GetBytes((short)2), true);      // phase height
            Put(b, 72, BitConverter.GetBytes(24), true);
            Put(b, 164, BitConverter.GetBytes(0.5f), true);         // intf scale factor
            Put(b, 168, BitConverter.GetBytes(6.4e-7f), true);      // wavelength
            Put(b, 176, BitConverter.GetBytes(1.0f), true);         // obliquity
            Put(b, 184, BitConverter.GetBytes(1e-6f), true);        // lateral resolution
            Put(b, 218, BitConverter.GetBytes((short)1), true);     // 32768 counts per wave
            int[] counts = { 0, 32768, -32768, 65536, 0x7ffffff8, 100 };
            for (int i = 0; i < 6; i++) Put(b, 834 + 4 * i, BitConverter.GetBytes(counts[i]), true);
            Put(b, 80, Encoding.Unicode.GetBytes("scan 1"));         // comment; part fields left empty

            Data3DDouble d = Load(Write("zygo.dat", b), SurfFileFormat.Zygo);
            Assert.Equal("scan 1\n", d.Comment);
            AssertGrid(d, 3, 2, 1e-6, 1e-6);
            double q = 0.5 * (double)6.4e-7f / 32768;
            AssertHeights(d, 1e-18, new[] { 0, 32768 * q, -32768 * q }, new[] { 65536 * q, double.NaN, 100 * q });
        }

        [Fact]
        public void KeyenceCsvFilesLoad()
        {
            // both as the microscopes write them, in Shift-JIS
            // VK-9500: size line after the one starting with the width label, then two lines skipped
            string vk9500 = "\"VK9500-FILE\"\r\nXYキャリブレーション,\"0.5\",um/pixel\r\nZキャリブレーション,\"0.01\",um/digit\r\n\r\n"
                + "幅,高さ,間引き\r\n3,2,2\r\nskip\r\nskip\r\n1,2,3\r\n\r\n4,5,6\r\n";
            Data3DDouble d = Load(Write("vk9500.csv", text: vk9500, enc: ShiftJis), SurfFileFormat.KeyenceVK9500CSV);
            AssertGrid(d, 3, 2, 1e-6, 1e-6);
            AssertHeights(d, 1e-15, new[] { 4e-8, 5e-8, 6e-8 }, new[] { 1e-8, 2e-8, 3e-8 });

            // VK-8550: start/end indices and step after the height-data line; a line before the
            // calibration lines must not disturb them
            string vk8550 = "カラー生画デジタルズーム倍率,1.0\r\nXYキャリブレーション,0.5,um\r\nZキャリブレーション,0.01,um\r\n"
                + "高さデータ\r\n\"0,0,2,1,2\r\nskip\r\n1,2,3\r\n4,5,6\r\n";
            d = Load(Write("vk8550.csv", text: vk8550, enc: ShiftJis), SurfFileFormat.KeyenceVK8550CSV);
            AssertGrid(d, 3, 2, 1e-6, 1e-6);
            AssertHeights(d, 1e-15, new[] { 4e-8, 5e-8, 6e-8 }, new[] { 1e-8, 2e-8, 3e-8 });
        }

        [Fact]
        public void MitakaCsvFileLoads()
        {
            string csv = "対物レンズの倍率,,50\r\n測定ピッチ,X,2.5,Y,5\r\n測定点数,X,3,Y,2\r\n\r\nNo.X,No.Y,X,Y,Z\r\n"
                + "1,1,0,0,1.5\r\n2,1,2.5,0,2.5\r\n3,1,5,0,NA\r\n1,2,0,5,-1\r\n2,2,2.5,5,0\r\n3,2,5,5,1\r\n";
            Data3DDouble d = Load(Write("mitaka.csv", text: csv, enc: ShiftJis), SurfFileFormat.MitakaCSV);
            AssertGrid(d, 3, 2, 2.5e-3, 5e-3);
            AssertHeights(d, 1e-15, new[] { 1.5e-3, 2.5e-3, double.NaN }, new[] { -1e-3, 0, 1e-3 });
        }

        [Fact]
        public void TaylorHobsonModAndPrfProfilesLoad()
        {
            // MOD: X positions after the second EOR, then the heights
            string mod = "TAYLOR HOBSON\r\nMOD\r\nCX A 5 MM 0.5\r\nCZ A 5 MM 0.001\r\nEOR\r\nX\r\nEOR\r\n"
                + "0\r\n1\r\n2\r\n3\r\n4\r\n10\r\n20\r\n-5\r\nx\r\n0\r\n";
            Data3DDouble d = Load(Write("th.mod", text: mod, enc: ShiftJis), SurfFileFormat.TaylorHobsonMOD);
            AssertGrid(d, 5, 1, 5e-4, 0);
            AssertHeights(d, 1e-15, new[] { 1e-5, 2e-5, -5e-6, double.NaN, 0 });
            // a data section cut short leaves the missing heights invalid
            d = Load(Write("cut.mod", text: mod.Substring(0, mod.Length - 3), enc: ShiftJis), SurfFileFormat.TaylorHobsonMOD);
            AssertHeights(d, 1e-15, new[] { 1e-5, 2e-5, -5e-6, double.NaN, double.NaN });

            // PRF: spacing record, integer heights
            string prf = "TAYLOR HOBSON\r\nPRF\r\nCX A 4 MM 0.001\r\nCZ A 4 MM 0.0001\r\nEOR\r\nSPACING CX 0.5\r\nEOR\r\n"
                + "100\r\n-200\r\n1.5\r\n300\r\n";
            d = Load(Write("th.prf", text: prf, enc: ShiftJis), SurfFileFormat.TaylorHobsonPRF);
            AssertGrid(d, 4, 1, 5e-7, 0);
            AssertHeights(d, 1e-15, new[] { 1e-5, -2e-5, double.NaN, 3e-5 });
        }

        [Fact]
        public void SutTableLoads()
        {
            // rows are X positions, columns Y positions; -9999 marks an invalid point
            string sut = "SUT02\nDataNumberX\t3\nDataNumberY\t2\nScaleX\t1.0E-003\nScaleY\t1.0E-003\nScaleZ\t1.0E-006\n"
                + "InvalidZValue\t-9999\nColumn\tX-Direction\nRow\tY-Direction\n*\n"
                + "\t0\t5\t\n0\t1\t2\t\n2\t3\t4\t\n4\t5\t-9999\t\n";
            Data3DDouble d = Load(Write("table.sut", text: sut), SurfFileFormat.SUT);
            AssertGrid(d, 3, 2, 2e-3, 5e-3);
            AssertHeights(d, 1e-15, new[] { 1e-6, 3e-6, 5e-6 }, new[] { 2e-6, 4e-6, double.NaN });
        }

        [Fact]
        public void SufAndSdfSaveAndLoadBackThroughTheHandler()
        {
            SurfFileHandler h = new SurfFileHandler();
            foreach (var c in new[] { Tuple.Create("a.suf", SurfFileFormat.SUF), Tuple.Create("a.sdf", SurfFileFormat.UDF) })
            {
                string path = Path.Combine(dir, c.Item1);
                Assert.Equal(c.Item2, h.Save(path, Sample()));
                Data3DDouble d = Load(path, c.Item2);
                AssertGrid(d, 3, 2, 1e-6, 2e-6);
                // both keep the heights up to a constant
                d.ShiftZ(-d.ZAve());
                AssertHeights(d, 1e-11, new[] { -2e-7, -1e-7, 0 }, new[] { 0, 1e-7, 2e-7 });
            }
            Assert.Equal(SurfFileFormat.ERROR, h.Save(Path.Combine(dir, "a.bmp"), Sample()));
        }

        [Fact]
        public void SaveAsWritersReadBack()
        {
            Data3DDouble s = Sample();
            s[2, 1] = 8e-7;                 // valid mean 1e-7
            s.ZValidInput(1, 1, false);
            s.Comment = "Multiplication(*2)";

            // UDF ASCII (double) and binary (integer), set up as Save as sets them
            foreach (UDFFileType type in new[] { UDFFileType.ASCII, UDFFileType.Binary })
            {
                SurfFileUDF sdf = new SurfFileUDF();
                sdf.FileType = type;
                sdf.DataType = type == UDFFileType.ASCII ? UDFDataType.DOUBLE : UDFDataType.INTEGER;
                sdf.ZeroAverage = true;
                string path = Path.Combine(dir, type + ".sdf");
                Assert.True(sdf.Save(path, s));
                Data3DDouble d = Load(path, SurfFileFormat.UDF);
                AssertGrid(d, 3, 2, 1e-6, 2e-6);
                // both undo the shift (the mean, 1e-7) that they wrote into the trailer
                AssertHeights(d, 3e-11, new[] { -2e-7, -1e-7, 0 }, new[] { 0, double.NaN, 8e-7 });
                Assert.Contains("Multiplication(*2)", d.Comment);
            }

            // UDF ASCII with a checksum after each profile: the sum of the values as written
            Data3DDouble c = new Data3DDouble(300, 1, 1e-6, 1e-6);
            c[0, 0] = c[1, 0] = 1.0000004;
            foreach (UDFDataType dataType in new[] { UDFDataType.DOUBLE, UDFDataType.CHAR })
            {
                string path = Path.Combine(dir, "trace" + dataType + ".sdf");
                Assert.True(new SurfFileUDF().Save(path, c, UDFFileType.ASCII, dataType, UDFCheckType.IntegerTrace));
                SurfFileUDF reader = new SurfFileUDF();
                Assert.True(reader.Load(path, new Data3DDouble()));
                Assert.Equal(0, reader.CheckSumErrorNumber);
            }
            // a point that is no number ("BAD") is invalid
            string bad = "aBCR-1.0\r\nManufacID\t= X\r\nCreateDate\t= 010120000000\r\nModDate\t= 010120000000\r\nNumPoints\t= 3\r\n" +
                "NumProfiles\t= 2\r\nXscale\t= 1E-06\r\nYscale\t= 2E-06\r\nZscale\t= 1E-06\r\nZresolution\t= -1\r\nCompression\t= 0\r\n" +
                "DataType\t= 7\r\nCheckType\t= 0\r\n*\r\n1 2 3\r\n4 BAD 6\r\n*\r\n*";
            AssertHeights(Load(Write("bad.sdf", text: bad), SurfFileFormat.UDF), 1e-15, new[] { 1e-6, 2e-6, 3e-6 }, new[] { 4e-6, double.NaN, 6e-6 });

            string sut = Path.Combine(dir, "s.sut");
            Assert.True(new SurfFileSUT02().Save(sut, s));
            AssertHeights(Load(sut, SurfFileFormat.SUT), 1e-13, new[] { -2e-7, -1e-7, 0 }, new[] { 0, double.NaN, 8e-7 });

            // CSV table in um, read back as a text table
            string csv = Path.Combine(dir, "s.csv");
            Assert.True(new SurfFileCSV().Save(csv, Sample()));
            Data3DDouble t = new Data3DDouble();
            Assert.True(new SurfFileHandler().LoadText3DTable(csv, t, 1e-6, 2e-6, 1e-6));
            AssertGrid(t, 3, 2, 1e-6, 2e-6);
            AssertHeights(t, 1e-13, new[] { -2e-7, -1e-7, 0 }, new[] { 0, 1e-7, 2e-7 });

            // XYZ columns in um, an invalid point without Z
            string xyz = Path.Combine(dir, "xyz.csv");
            Assert.True(new SurfFileColumnXYZCSV().Save(xyz, s));
            string[] lines = File.ReadAllLines(xyz);
            Assert.Equal(new[] { "X [um],Y[um],Z[um]", "2.000000e+000,2.000000e+000,8.000000e-001" },
                new[] { lines[0], lines[6] });
            Assert.Equal("1.000000e+000,2.000000e+000,", lines[5]);

            // simple text of a profile, read back by the 2D text loader
            Data3DDouble p = new Data3DDouble(4, 1, 2e-3, 0);
            for (int i = 0; i < 4; i++) p[i, 0] = (i - 1.5) * 1e-6;
            string txt = Path.Combine(dir, "p.txt");
            Assert.True(new SurfFileText().Save(txt, p, 1e-3, 1e-6));
            Data3DDouble q = new Data3DDouble();
            Assert.True(new SurfFileHandler().LoadText2D(txt, q, 1e-3, 1e-6));
            AssertGrid(q, 4, 1, 2e-3, 0);
            AssertHeights(q, 1e-13, new[] { -1.5e-6, -0.5e-6, 0.5e-6, 1.5e-6 });
        }

        [Fact]
        public void TextFilesLoadIn2DAnd3D()
        {
            SurfFileHandler h = new SurfFileHandler();
            Data3DDouble d = new Data3DDouble();
            Assert.True(h.LoadText2D(Write("p.txt", text: "# profile\r\nx z\r\n0 1.0\r\n2 2.0\r\n4 -1.0\r\n6 3.0\r\n"), d, 1e-3, 1e-6));
            AssertGrid(d, 4, 1, 2e-3, 0);
            AssertHeights(d, 1e-15, new[] { 1e-6, 2e-6, -1e-6, 3e-6 });

            Assert.True(h.LoadText3DTable(Write("t.txt", text: "# table\r\n1,2,3\r\n4\t5\t6\r\n"), d, 1e-6, 2e-6, 1e-6));
            AssertGrid(d, 3, 2, 1e-6, 2e-6);
            AssertHeights(d, 1e-15, new[] { 1e-6, 2e-6, 3e-6 }, new[] { 4e-6, 5e-6, 6e-6 });
            // a byte-order mark, runs of spaces, ", " and a closing word are no data
            Assert.True(h.LoadText3DTable(Write("s.txt", text: "\uFEFF1  2  3 \r\n4, 5, 6\r\nend\r\n", enc: Encoding.UTF8), d, 1e-6, 2e-6, 1e-6));
            AssertHeights(d, 1e-15, new[] { 1e-6, 2e-6, 3e-6 }, new[] { 4e-6, 5e-6, 6e-6 });
            // rows of unequal length are refused, and so is a profile with a Z on some lines only
            Assert.False(h.LoadText3DTable(Write("bad.txt", text: "1,2,3\r\n4,5\r\n"), d, 1e-6, 1e-6, 1e-6));
            Assert.False(h.LoadText2D(Write("xz.txt", text: "0 1.0\r\n2\r\n4 3.0\r\n"), d, 1e-3, 1e-6));
        }

        [Fact]
        public void EmptyUnknownAndBrokenFilesGiveError()
        {
            SurfFileHandler h = new SurfFileHandler();
            Data3DDouble d = new Data3DDouble();
            Assert.Equal(SurfFileFormat.ERROR, h.Load(Write("empty.sdf", new byte[0]), d));
            Assert.Equal(SurfFileErrorCode.ZeroLengthFile, h.ErrorCode);
            Assert.Equal(SurfFileFormat.ERROR, h.Load(Write("unknown.xyz", text: "hello\r\nworld\r\n"), d));
            Assert.Equal(SurfFileFormat.ERROR, h.Load(Write("broken.001", text: "\\*File list\r\n\\Version: 1\r\n\\*File list end\r\n"), d));
        }
    }
}

/*
 * Saves a generated surface to a temporary .sdf file, opens it in a fresh main window and drives
 * that file's contour window through its menu items, found by their texts. Each click runs under
 * FormDriver, which answers the dialogs that appear with the callbacks given. Ok fills a dialog
 * and presses its OK button, and Result captures the text of a modal result window. The windows a
 * command opens are found by comparing the main window's MDI children before and after the click,
 * keeping their order. Expected values come from the window's own data and are converted into its
 * display unit with Z.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuariVex.Data3D;
using QuariVex.MyMath;
using QuariVex.SurfFile;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The contour window's menu commands, run from the main window (no trend removal, micro-metre
    /// units) on generated surfaces (41 x 31 points at 1 um unless said).
    /// </summary>
    public class ContourWindowTests
    {
        #region Helpers

        /// <summary>Six paraboloid bumps (R = 5 um, 1 um high, 10 um apart) on a flat base</summary>
        private static Data3DDouble Bumps()
        {
            Data3DDouble d = new Data3DDouble();
            // The 3 and 2 are the bump counts along x and y, which gives six bumps on a 10 um
            // grid; the height-threshold tests depend on each bump having 21 points above 0.45 um.
            d.GenerateEllpticParaboloidArray(41, 31, 1e-6, 1e-6, -5e-6, -5e-6, 0.0, 0, 10e-6, 3, 0, 10e-6, 2, -1e-6, true, false, true);
            return d;
        }

        /// <summary>The bumps with 3 x 3 invalid points at (19..21, 9..11)</summary>
        private static Data3DDouble BumpsWithAHole()
        {
            // Nine points on the central bump are marked invalid, which greys Filtering and gives
            // Invalid Data something to fill.
            Data3DDouble d = Bumps();
            for (int j = 9; j <= 11; j++)
                for (int i = 19; i <= 21; i++)
                    d.ZValidInput(i, j, false);
            return d;
        }

        /// <summary>A 41 x 31 surface at 1 um pitch with z(i, j) in metres</summary>
        private static Data3DDouble Surface(Func<int, int, double> z)
        {
            // The grid has 41 * 31 = 1271 points, the total that the clipping and threshold tests
            // subtract from.
            Data3DDouble d = new Data3DDouble(41, 31, 1e-6, 1e-6);
            for (int j = 0; j < 31; j++)
                for (int i = 0; i < 41; i++)
                    d[i, j] = z(i, j);
            return d;
        }

        /// <summary>Height of a bump of R = 5 um and 1 um high centred at (x0, y0), 0 outside</summary>
        private static double Bump(int i, int j, int x0, int y0)
        {
            // In micrometres z = 1 - r^2 / 10 = 1 - r^2 / 2R with R = 5, clipped at the base. For
            // example, at (x0 + 2, y0 + 1) r^2 = 5 and z = 0.5 um, and z reaches 0 at r^2 = 10.
            return 1e-6 * Math.Max(0.0, 1.0 - ((i - x0) * (i - x0) + (j - y0) * (j - y0)) / 10.0);
        }

        /// <summary>Saves the data, opens it in a new main window and runs the test on its contour window</summary>
        private static void With(Data3DDouble d, Action<TopoContourForm> test)
        {
            // Every call overwrites this same file before it is opened.
            string file = Path.Combine(Path.GetTempPath(), "contour-test.sdf");
            new SurfFileHandler().Save(file, d);
            ProAna3DMainForm main = FormDriver.StartMainForm();
            try
            {
                // The cast assumes the file opens as a contour window.
                test((TopoContourForm)FormDriver.Open(main, file));
            }
            finally
            {
                // Closing in finally also runs when an assertion fails, so the next test starts
                // with a new main window.
                main.Close();
            }
        }

        /// <summary>
        /// Clicks a menu item given by its texts joined with '>' (texts may hold '/'); returns the
        /// windows it opened in the main window
        /// </summary>
        private static List<Form> Click(Form c, string path, params Func<Form, DialogResult?>[] answers)
        {
            // The walk starts at the window's own menu. Each step picks the first item whose text
            // matches once '&' accelerator marks are removed, and First throws when no item
            // matches.
            Menu menu = c.Menu;
            foreach (string name in path.Split('>'))
            {
                menu = menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace("&", "") == name);
            }
            // After at least one step the current menu is a MenuItem, so the cast holds for any
            // non-empty path.
            return Opened(c, () => ((MenuItem)menu).PerformClick(), answers);
        }

        private static List<Form> Opened(Form c, Action action, params Func<Form, DialogResult?>[] answers)
        {
            // New windows open in the main window, so its MdiChildren are compared rather than the
            // contour window's.
            Form main = c.MdiParent;
            List<Form> before = main.MdiChildren.ToList();
            FormDriver.Run(action, answers);
            // Except keeps the order of MdiChildren, and tests index the result (opened[0],
            // opened[1]) by that order.
            return main.MdiChildren.Except(before).ToList();
        }

        /// <summary>
        /// Answers a dialog as a user does: fills it, then presses its OK button. When the dialog
        /// refuses to close (bad input) it is cancelled.
        /// </summary>
        private static Func<Form, DialogResult?> Ok<T>(Action<T> fill) where T : Form
        {
            // The click goes through BeginInvoke so that it runs once the modal dialog's message
            // loop is going, and the dialog's own OK handler does the validation.
            return FormDriver.Answer<T>(d =>
            {
                fill(d);
                d.BeginInvoke((Action)(() =>
                {
                    ((Button)(d.AcceptButton ?? (IButtonControl)d.Controls.Find("buttonOK", true).Single())).PerformClick();
                    // When the OK handler rejected the input and left the dialog open, Cancel ends
                    // ShowDialog so the click returns and the test can check the message.
                    if (d.DialogResult != DialogResult.OK) d.DialogResult = DialogResult.Cancel;
                }));
                // None leaves the closing to the button click queued above.
                return DialogResult.None;
            });
        }

        /// <summary>Types a value into the named control of a dialog</summary>
        private static void Set(Control f, string name, object v)
        {
            Control c = f.Controls.Find(name, true).Single();
            // Setting a NumericUpDown outside its Minimum to Maximum range throws
            // ArgumentOutOfRangeException, so the values used must fit the dialog's limits.
            if (c is NumericUpDown) ((NumericUpDown)c).Value = Convert.ToDecimal(v);
            else if (c is CheckBox) ((CheckBox)c).Checked = (bool)v;
            else if (c is RadioButton) ((RadioButton)c).Checked = (bool)v;
            else c.Text = Convert.ToString(v);
        }

        /// <summary>The text a modal result window (ResultProcessForm01) would copy, after closing it</summary>
        private static Func<Form, DialogResult?> Result(List<string> texts)
        {
            // Cancel closes the result window once its clipboard text is recorded.
            return FormDriver.Answer<ResultProcessForm01>(r => { texts.Add(r.MessageClipboard); return DialogResult.Cancel; });
        }

        private static void AddRoi(TopoContourForm c, int x0, int y0, int x1, int y1)
        {
            // The corners are inclusive point indices, so 5..15 is an 11 x 11 ROI, as the window
            // sizes in the ROI tests show.
            Click(c, "Processing>ROI>Add ...", Ok<ROISet3DForm>(d => { d.X0 = x0; d.Y0 = y0; d.X1 = x1; d.Y1 = y1; }));
        }

        /// <summary>The cells of the row of a result table (DataGrid) whose first cell starts with label</summary>
        private static string[] Row(Form f, string label)
        {
            // The result window must hold exactly one DataGrid, and its data source is a DataSet
            // whose first table is read.
            DataGrid g = f.Controls.OfType<DataGrid>().Single();
            System.Data.DataTable t = ((System.Data.DataSet)g.DataSource).Tables[0];
            // Every string starts with "", so Row(f, "") returns the first row, the header row.
            return t.Rows.Cast<System.Data.DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToArray())
                .First(r => r[0].StartsWith(label));
        }

        /// <summary>The cells of the row of one of a window's DataGridViews whose first cell is label</summary>
        private static string Cell(Form f, string label, int column)
        {
            // All DataGridViews of the window are searched, the label must match the whole first
            // cell, and the formatted text of the given column is returned.
            return f.Controls.OfType<DataGridView>().SelectMany(g => g.Rows.Cast<DataGridViewRow>())
                .First(r => Convert.ToString(r.Cells[0].Value) == label).Cells[column].FormattedValue.ToString();
        }

        /// <summary>The number after label and a tab in a result text</summary>
        private static double Value(string text, string label)
        {
            // The number is parsed in the current culture, the one the windows print with, and
            // First throws when no line starts with label.
            return double.Parse(text.Split('\n').First(l => l.StartsWith(label)).Split('\t')[1]);
        }

        /// <summary>
        /// Converts a height in metres into the window's Z unit; with micrometres, Z(c, 1e-6) is 1.
        /// </summary>
        private static double Z(TopoContourForm c, double v) { return c.ContourHandle.UnitZ.ConvertFromNone(v); }

        private static void Near(double expected, double actual, double tolerance)
        {
            Assert.InRange(actual, expected - tolerance, expected + tolerance);
        }

        private static IEnumerable<double> Heights(Data3DDouble d)
        {
            // Bounds are inclusive, and invalid points are skipped.
            for (int j = d.LowerBoundY; j <= d.UpperBoundY; j++)
                for (int i = d.LowerBoundX; i <= d.UpperBoundX; i++)
                    if (d.ZValidOutput(i, j)) yield return d[i, j];
        }

        /// <summary>Standard deviation of the valid heights</summary>
        private static double Sd(Data3DDouble d)
        {
            double mean = Heights(d).Average();
            // The mean square deviation is divided by n, not n - 1, which is how Sq and m0 are
            // compared.
            return Math.Sqrt(Heights(d).Average(z => (z - mean) * (z - mean)));
        }

        /// <summary>Largest height difference between two grids of the same size</summary>
        private static double MaxDiff(Data3DDouble a, Func<int, int, double> b)
        {
            double max = 0;
            // Every point is compared, invalid ones too, over a's bounds; b must accept the same
            // indices.
            for (int j = a.LowerBoundY; j <= a.UpperBoundY; j++)
                for (int i = a.LowerBoundX; i <= a.UpperBoundX; i++)
                    max = Math.Max(max, Math.Abs(a[i, j] - b(i, j)));
            return max;
        }

        /// <summary>
        /// Reads the contour window's data field; the cast throws for any other window type.
        /// </summary>
        private static Data3DDouble DataOf(Form f) { return ((TopoContourForm)f).data; }

        #endregion

        #region View

        [Fact]
        public void SaveSettingsWritesTheAppSettingsFile()
        {
            // A fresh file name per run means the file read below can only come from this export.
            string reg = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".reg");
            With(Bumps(), c =>
            {
                // FileAnswer supplies the name in the file dialog that Save Settings opens.
                Click(c, "View>Save Settings", FormDriver.FileAnswer(reg));
                Assert.Contains("[HKEY_CURRENT_USER\\Software\\Tribo\\ProAna3D\\Contour]", File.ReadAllText(reg), StringComparison.OrdinalIgnoreCase);
            });
        }

        [Fact]
        public void ViewSettingStartsFromTheWindowAndTakesThePlainMetre()
        {
            With(Bumps(), c =>
            {
                // The colour is changed before the dialog opens, so the dialog must take its start
                // values from the window, not from stored defaults.
                c.ContourHandle.Setting.ColorROITag = System.Drawing.Color.Yellow;
                Click(c, "View>Setting ...", FormDriver.Answer<ViewSettingFormContour>(v =>
                {
                    Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), v.Controls.Find("pictureBoxColorROITag", true).Single().BackColor.ToArgb());
                    Set(v, "checkBoxColorBarHeightAuto", false);
                    // 2 is typed in micrometres; switching the unit to metres must convert it to
                    // 2e-6.
                    Set(v, "textBoxColorBarHeightMax", "2");
                    Set(v, "comboBoxUnitZ", "m");
                    Assert.Equal(2e-6, double.Parse(v.Controls.Find("textBoxColorBarHeightMax", true).Single().Text), 12);
                    // Ticking auto again fills the minimum with the data's lowest height, now
                    // shown in metres.
                    Set(v, "checkBoxColorBarHeightAuto", true);
                    Assert.Equal(c.data.MinZ, double.Parse(v.Controls.Find("textBoxColorBarHeightMin", true).Single().Text), 12);
                    // Cancel keeps the window's settings unchanged.
                    return DialogResult.Cancel;
                }));
            });
        }

        #endregion

        #region Analysis

        [Fact]
        public void BasicParametersTabulateSzAndSq()
        {
            With(Bumps(), c =>
            {
                Form r = Click(c, "Analysis>Basic Parameters").Single();
                // Sz of the bumps is their 1 um height from base to top, checked to 0.01 um.
                Near(Z(c, 1e-6), double.Parse(Row(r, "Sz")[1]), Z(c, 0.01e-6));
                Near(Z(c, Sd(c.data)), double.Parse(Row(r, "Sq")[1]), Z(c, Sd(c.data)) * 0.01);
            });
        }

        [Fact]
        public void MeasureHeightTabulatesEachRoiAndTheirAverage()
        {
            With(Bumps(), c =>
            {
                // The first ROI holds the bump top at (10, 10) and the second only base, so Z-Max
                // gives the top and the lowest height.
                AddRoi(c, 5, 5, 15, 15);
                AddRoi(c, 0, 0, 4, 4);
                Form r = Click(c, "Analysis>Measure>Height").Single();
                // The columns are the ROIs in the order they were added, then their mean.
                Assert.Equal(new[] { "", "ROI - 1", "ROI - 2", "Ave." }, Row(r, "")); // the header row
                double top = Z(c, c.data.MaxZ), bottom = Z(c, c.data.MinZ), tol = Z(c, 0.01e-6);
                string[] max = Row(r, "Z-Max.");
                Near(top, double.Parse(max[1]), tol);
                Near(bottom, double.Parse(max[2]), tol);
                Near((top + bottom) / 2, double.Parse(max[3]), tol);
            });
        }

        [Fact]
        public void MeasureVolumeGivesTheVolumeAgainstZeroInsideTheRoi()
        {
            With(Bumps(), c =>
            {
                AddRoi(c, 5, 5, 15, 15);
                AreaAndVolumeForm r = (AreaAndVolumeForm)Click(c, "Analysis>Measure>Volune (against z=0)").Single();
                double sum = 0;
                // A rectangle-rule sum over the ROI's 121 points, each cell 1 um by 1 um = 1e-12
                // m^2.
                for (int j = 5; j <= 15; j++)
                    for (int i = 5; i <= 15; i++)
                        sum += c.data[i, j] * 1e-12;
                // The volume unit is the XY unit to the third power.
                Unit volume = c.ContourHandle.UnitXY.Clone();
                volume.PowerIndex = 3;
                // "1-2" is minus minus plus
                Near(volume.ConvertFromNone(-sum), double.Parse(r.TextMinusPlus), Math.Abs(volume.ConvertFromNone(sum)) * 0.01);
            });
        }

        [Fact]
        public void HeightDistributionCountsTheHeightsInTheChosenBins()
        {
            With(Bumps(), c =>
            {
                List<string> texts = new List<string>();
                // 11 inner bins 0.1 um wide, each centred on one height level of the bumps
                Click(c, "Analysis>Height Distribution", Ok<HeightDistributionSettingsForm>(d =>
                {
                    // The range reaches 0.05 um past each end, so the 1 um span plus 0.1 um makes
                    // 11 inner bins of 0.1 um; with the two open-ended bins that is 13.
                    Set(d, "textBoxMin", Z(c, c.data.MinZ - 0.05e-6));
                    Set(d, "textBoxMax", Z(c, c.data.MaxZ + 0.05e-6));
                    Set(d, "numericUpDownIntervalNumber", 13);
                    Set(d, "radioButtonFrequency", true);
                }), Result(texts));
                double[] counts = texts.Single().Split('\n').Where(l => l.StartsWith("["))
                    .Select(l => double.Parse(l.Split('\t').Last())).ToArray();
                // the open-ended bins first and last; three significant figures
                Assert.Equal(new double[] { 0, 1100, 24, 24, 0, 0, 48, 24, 0, 24, 24, 6, 0 }, counts);
            });
        }

        [Fact]
        public void AccListsTheCoefficientsWithLagXAcrossAndLagYDown()
        {
            With(Bumps(), c =>
            {
                List<string> texts = new List<string>();
                // Lags reach 3 in x and 2 in y, so the table spans -3..3 across and -2..2 down.
                Click(c, "Analysis>ACC", Ok<ACCSettingForm>(d => { d.LagMaxX = 3; d.LagMaxY = 2; }), Result(texts));
                string[] lines = texts.Single().Split('\n');
                Assert.StartsWith("Row = Lag-y", lines[0]);
                Assert.StartsWith("Column = Lag-x", lines[1]);
                // Seven columns, for x lags -3 to 3.
                Assert.Equal(7, lines[2].Trim('\t').Split('\t').Length);
                // the coefficient at lag x = 2, y = 1 sits in the row of y = 1 (4th line below the header)
                Data3DDouble d0 = c.data;
                // The mean and variance come from all valid points and are not recomputed for each
                // lag.
                double mean = Heights(d0).Average(), var = Sd(d0) * Sd(d0);
                double sum = 0; int n = 0;
                // Both loops keep i + 2 and j + 1 inside the grid; n counts the pairs, 39 * 30 =
                // 1170 on 41 x 31 points.
                for (int j = 0; j + 1 <= d0.UpperBoundY; j++)
                    for (int i = 0; i + 2 <= d0.UpperBoundX; i++, n++)
                        sum += (d0[i, j] - mean) * (d0[i + 2, j + 1] - mean);
                // lines[6] is the fourth row below the header (y lags -2, -1, 0, 1). Column 0 is
                // the row label, so lag x = 2 sits at 1 + 3 + 2.
                Near(sum / n / var, double.Parse(lines[3 + 3].Split('\t')[1 + 3 + 2]), 1e-6);
            });
        }

        [Fact]
        public void AbbottFirestoneCurveOfEvenlySpreadHeightsIsAllCore()
        {
            // a V-shaped groove: every height from 0 to 1 um is equally common
            With(Surface((i, j) => 0.05e-6 * Math.Abs(i - 20)), c =>
            {
                // Heights run from 0 at i = 20 up to 1 um at i = 0 and i = 40, each level filled
                // by two columns.
                Form r = Click(c, "Analysis>Abbot-Firestone Curve", Ok<AbbotConditionForm>(d =>
                {
                    Set(d, "numericUpDownThresholdPeakCore", 10);
                    Set(d, "numericUpDownThresholdCoreValley", 80);
                })).Single();
                Assert.IsType<AbbotResultForm>(r);
                Near(Z(c, 1e-6), double.Parse(Row(r, "Sk")[1]), Z(c, 0.05e-6));
                Near(0, double.Parse(Row(r, "Svk")[1]), Z(c, 0.05e-6));
                // SMr1 and SMr2 are compared as fractions from 0 to 1, with a tolerance of 0.05.
                Near(0, double.Parse(Row(r, "SMr1")[1]), 0.05);
                Near(1, double.Parse(Row(r, "SMr2")[1]), 0.05);
            });
        }

        [Fact]
        public void TipAreaAnalysisFollowsTheAreaFunctionOfAParaboloid()
        {
            // one paraboloid of R = 5 um at 0.25 um pitch: A(h) = 2 pi R h
            Data3DDouble tip = new Data3DDouble();
            // At 0.25 um pitch the 41 x 31 points cover 10 x 7.5 um around one paraboloid.
            tip.GenerateEllpticParaboloidArray(41, 31, 0.25e-6, 0.25e-6, -5e-6, -5e-6, 0.0, 0, 0, 1, 0, 0, 1, -5e-6, true, false, true);
            With(tip, c =>
            {
                Click(c, "Analysis>Tip>Area Analysis", Ok<TipAnalysisAreaForm>(d => d.HeightInterval = 0.5e-6));
                // The analysis shows only this message; its result goes to the clipboard.
                Assert.Equal("Result was copied to the clipboard", FormDriver.Messages.Single());
                // The third clipboard line is read as the first depth step.
                string[] first = Clipboard.GetText().Split('\n')[2].Split('\t');
                Unit area = new Unit(c.ContourHandle.UnitXY.Prefix, "m", 2);
                Near(Z(c, 0.5e-6), double.Parse(first[0]), Z(c, 0.01e-6));
                // 2 pi R h = 2 pi * 5 um * 0.5 um is about 15.7 um^2. The area unit takes the XY
                // prefix with power 2, and the tolerance is 2 um^2.
                Near(area.ConvertFromNone(2 * Math.PI * 5e-6 * 0.5e-6), double.Parse(first[1]), area.ConvertFromNone(2e-12));
            });
        }

        [Fact]
        public void SlopeOpensAWindowWithTheGradientMagnitude()
        {
            With(Bumps(), c =>
            {
                Form s = Click(c, "Analysis>Slope").Single();
                // The slope window's heights sit in a non-public field named data, reached by
                // reflection.
                Data3DDouble slope = (Data3DDouble)typeof(SlopeContourForm)
                    .GetField("data", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s);
                Assert.Equal(0.0, slope[10, 10], 6);                   // a top
                // For z = 1 - r^2 / 10 the central difference at (2, 1) from a top is (0 - 0.8) /
                // 2 = -0.4 in x and (0.2 - 0.6) / 2 = -0.2 in y. The clipped base lowers the slope
                // at the other flank points, so this is the maximum, about 0.447.
                Assert.Equal(Math.Sqrt(0.4 * 0.4 + 0.2 * 0.2), slope.MaxZ, 3); // central differences on the flank
            });
        }

        #endregion

        #region Asperity/Pit

        [Fact]
        public void DiscreteAreaAnalysisCountsPeaksOrPeaksAndPitsBySign()
        {
            // three bumps above and three pits below a flat plane
            With(Surface((i, j) => Bump(i, j, 10, 10) + Bump(i, j, 20, 10) + Bump(i, j, 30, 10)
                - Bump(i, j, 10, 20) - Bump(i, j, 20, 20) - Bump(i, j, 30, 20)), c =>
            {
                // Positive radius counts only the three bumps; All also counts the three pits.
                foreach (string sign in new[] { "radioButtonRadiusPositive", "radioButtonRadiusAll" })
                {
                    Form r = Click(c, "Analysis>Asperity/Pit>DiscreteAreaAnalysis", Ok<AsperityPitAnalysisConditionForm>(d =>
                    {
                        Set(d, sign, true);
                        // With all pruning off, every summit is counted, including those near an
                        // edge.
                        foreach (string check in new[] { "checkBoxRadiusWithin", "checkBoxRemoveEdge", "checkBoxRemoveOutOfRegion", "checkBoxRemoveHeightOutOfLimit" })
                            Set(d, check, false);
                    })).Single();
                    Assert.Equal(sign.EndsWith("All") ? 6 : 3, Value(((ResultRichTextForm)r).RichTextBox1.Text, "Number"));
                }
            });
        }

        [Fact]
        public void NayakAndEightPointCopyTheMomentsWithM0TheHeightVariance()
        {
            With(Bumps(), c =>
            {
                double sq = Z(c, Sd(c.data));
                // Each pass asserts Single, so Messages must hold only the message of that pass's
                // click.
                foreach (string item in new[] { "Nayaks's Theory>Diffrential", "Eight Point" })
                {
                    Click(c, "Analysis>Asperity/Pit>" + item);
                    Assert.Equal("Results are copied in the Clipboard", FormDriver.Messages.Single());
                    // m0 is the height variance, so it equals Sq squared in the display unit,
                    // within 1%.
                    Near(sq * sq, Value(Clipboard.GetText(), "m0"), sq * sq * 0.01);
                }
            });
        }

        /// <summary>Runs Asperity/Pit > Height Threshold for asperities above base + height (pruning off)</summary>
        private static List<Form> HeightThresholdAnalysis(TopoContourForm c, double height)
        {
            // The threshold is typed in the display unit, measured from the lowest height.
            return Click(c, "Analysis>Asperity/Pit>Height Threshold", Ok<HeightThresholdSettingForm>(d =>
            {
                Set(d, "radioButtonHeight", true);
                Set(d, "numericUpDownHeight", Z(c, c.data.MinZ + height));
                Set(d, "radioButtonAsperity", true);
                // With pruning off, every region above the threshold counts as an asperity.
                foreach (string check in new[] { "checkBoxPruningEdge", "checkBoxPruningNotElliptic", "checkBoxPruningByRadius", "checkBoxPruningCenterOutOfRegion" })
                    Set(d, check, false);
            }));
        }

        [Fact]
        public void HeightThresholdAnalysisTakesTheThresholdInTheDisplayUnit()
        {
            // heights from 0 to 1 um: the dialog takes no negative height
            Data3DDouble d = Bumps();
            d.ShiftZ(1e-6);
            With(d, c =>
            {
                List<Form> opened = HeightThresholdAnalysis(c, 0.45e-6);
                // 21 points of each bump lie above the threshold
                Assert.Equal(6 * 21, DataOf(opened.OfType<TopoContourForm>().Single()).TotalValidNumber);
                Form r = opened.OfType<HeightThresholdResultForm>().Single();
                Assert.Equal("6", Cell(r, "Asperity Count", 1));
                // Column 3 of the Ave row is compared with 5 um in the XY unit, within 0.1.
                Near(c.ContourHandle.UnitXY.ConvertFromNone(5e-6), double.Parse(Cell(r, "Ave", 3)), 0.1);
            });
        }

        #endregion

        #region Processing

        [Fact]
        public void RoiMenuAddsAndDeletesRoisAndOpensTheirData()
        {
            With(Bumps(), c =>
            {
                AddRoi(c, 5, 15, 15, 25);
                AddRoi(c, 15, 5, 25, 15);
                // This ROI covers the whole grid, and Delete Newest removes it next.
                AddRoi(c, 0, 0, 40, 30);
                Click(c, "Processing>ROI>Delete Newest");
                Assert.Equal(2, c.ROICount);
                // A one-column ROI 31 points long, which opens as a profile window.
                AddRoi(c, 30, 0, 30, 30); // a line
                List<Form> opened = Click(c, "Processing>ROI>Create New Window");
                // The two rectangles open contour windows and the line opens a Topo2DForm, in the
                // order the ROIs were added.
                Assert.Equal(new[] { "TopoContourForm", "TopoContourForm", "Topo2DForm" }, opened.Select(f => f.GetType().Name));
                Assert.Equal(11, DataOf(opened[0]).DataNumX);
                // The clipped window starts at the ROI's corner (5, 15) of the source.
                Assert.Equal(c.data[5, 15], DataOf(opened[0])[0, 0]);
                Assert.Equal(31, ((Topo2DForm)opened[2]).data.DataNumX);
                Click(c, "Processing>ROI>Delete All");
                Assert.Equal(0, c.ROICount);
            });
        }

        /// <summary>Save as writes the ROIs into the file's comment once, however often it is saved</summary>
        [Fact]
        public void SaveAsWritesTheRoisIntoTheFileOnce()
        {
            With(Bumps(), c =>
            {
                AddRoi(c, 5, 15, 15, 25);
                string saved = FormDriver.SaveAsTwice(c, c.RegKey, TopoContourForm.STR_REG_KEY_FILE_TYPE_SAVE_DATA, "File/Save as/Data File ...");
                // Reopening the file gives one ROI, not one per save.
                Assert.Equal(1, ((TopoContourForm)FormDriver.Open((ProAna3DMainForm)c.MdiParent, saved)).ROICount);
            });
        }

        [Fact]
        public void ClippingKeepsTheInsideOrTheOutsideOfTheRois()
        {
            With(Bumps(), c =>
            {
                AddRoi(c, 5, 15, 15, 25);
                // Each ROI is 11 x 11 = 121 points, and they share only (15, 15): 121 + 121 - 1 =
                // 241.
                AddRoi(c, 15, 5, 25, 15); // 241 points in all
                Form inside = Click(c, "Processing>ROI>Clipping", Ok<ClippingForm>(d =>
                    { d.ClippingRegionInsideOfROIs = true; d.ClippingRegionOutsideOfROIs = false; d.DeleteROIs = true; })).Single();
                Form outside = Click(c, "Processing>ROI>Clipping", Ok<ClippingForm>(d =>
                    { d.ClippingRegionInsideOfROIs = false; d.ClippingRegionOutsideOfROIs = true; d.DeleteROIs = false; })).Single();
                Assert.Equal(241, DataOf(inside).TotalValidNumber);
                Assert.Equal(0, ((TopoContourForm)inside).ROICount);
                // The outside holds the other 1271 - 241 = 1030 points.
                Assert.Equal(1271 - 241, DataOf(outside).TotalValidNumber);
                Assert.Equal(2, ((TopoContourForm)outside).ROICount);
            });
        }

        [Fact]
        public void RegressionSurfaceRemovesAQuadraticSurface()
        {
            // The xy cross term makes this a full quadratic. Heights reach about 8.7 um at (40,
            // 30), so a 1 nm residual shows an exact fit.
            With(Surface((i, j) => 1e-8 * ((i - 20) * (i - 20) + 0.5 * (j - 15) * (j - 15) + 0.3 * i * j)), c =>
            {
                Form r = Click(c, "Processing>Regression>Surface", Ok<RegressionSurfaceForm>(d =>
                    { d.FittingSurface = RegressionSurfaceForm.KindOfSurface.Quadratic; d.ROIProcessing = ROIProcess.Ignore; })).Single();
                Assert.InRange(MaxDiff(DataOf(r), (i, j) => 0), 0, 1e-9);
            });
        }

        [Fact]
        public void RegressionLineByLineRemovesAPolynomialOfEachLine()
        {
            // each line in X is another parabola
            With(Surface((i, j) => 1e-8 * (i - 20) * (i - 20) * (1 + j % 3) + 1e-7 * (j % 4) * i), c =>
            {
                Form r = Click(c, "Processing>Regression>Line by Line>Polynomial", Ok<RegressionPolynomialLineByLineForm>(d =>
                    { d.Degree = 2; d.Direction = RegressionPolynomialSurfaceLineByLineDirection.X; d.ROIProcessing = ROIProcess.Ignore; })).Single();
                Assert.InRange(MaxDiff(DataOf(r), (i, j) => 0), 0, 1e-9);
            });
        }

        [Fact]
        public void ToolbarRegressionFitsThePlaneToTheRoiOnly()
        {
            With(Bumps(), c =>
            {
                // Rows 0..4 lie clear of the bumps, whose centres are at y = 10 and 20 with radius
                // about 3.2 points.
                AddRoi(c, 0, 0, 40, 4); // flat base only
                // The toolbar handler is called directly. It asks first for the kind of regression
                // and then for the surface settings, answered in that order.
                Form r = Opened(c, () => c.ProAna3DMainFormRegression(c, EventArgs.Empty),
                    Ok<RegressionSelect3DForm>(d => d.SelectedKindOfRegression = RegressionSelect3DForm.KindOfRegression.Surface),
                    Ok<RegressionSurfaceForm>(d => { d.FittingSurface = RegressionSurfaceForm.KindOfSurface.Plane; d.ROIProcessing = ROIProcess.Fit; })).Single();
                // the base becomes z = 0 and the tops 1 um; a fit to all the data would leave the base below 0
                Near(0, DataOf(r)[0, 30], 1e-9);
                Near(1e-6, DataOf(r).MaxZ, 1e-9);
            });
        }

        /// <summary>
        /// Two periods of a 20 um wave along x and along y, Periodic Boundary: the long part is the
        /// wave passed by exp(-pi (0.4697 Lc / L)^2) at every point, the edges too (ISO 16610-21)
        /// </summary>
        [Fact]
        public void GaussianFilterSplitsTheSurfaceIntoLongAndShortWaves()
        {
            // 40 points at 1 um with a 20 um period give exactly two periods, so the periodic
            // boundary joins the edges smoothly.
            Data3DDouble d0 = new Data3DDouble(40, 40, 1e-6, 1e-6);
            Func<int, int, double> wave = (i, j) => 1e-6 * (Math.Sin(Math.PI * i / 10) + Math.Sin(Math.PI * j / 10));
            for (int j = 0; j < 40; j++)
                for (int i = 0; i < 40; i++)
                    d0[i, j] = wave(i, j);
            With(d0, c =>
            {
                List<Form> opened = Click(c, "Processing>Filtering>Gaussian ...", Ok<FilterGaussianForm>(d =>
                {
                    Set(d, "checkBoxPassLongWave", true);
                    Set(d, "checkBoxPassShortWave", true);
                    // The cutoff of 8 is typed in micrometres, the Lc of the formula below.
                    Set(d, "textBoxLambda", 8);
                    d.IsPeroidicBoundary = true;
                }));
                Assert.Contains("-GF(Long", opened[0].Text);
                Assert.Contains("-GF(Short", opened[1].Text);
                Data3DDouble l = DataOf(opened[0]), s = DataOf(opened[1]);
                // 0.4697 * 8 / 20 = 0.188; squared and times pi that is 0.111, so about 0.895 of
                // the wave passes into the long part.
                double pass = Math.Exp(-Math.PI * Math.Pow(0.4697 * 8 / 20, 2));
                // the file puts the lowest point at 0, a shift that the filter passes whole
                Assert.InRange(MaxDiff(l, (i, j) => c.data[i, j] - (1 - pass) * wave(i, j)), 0, 1e-10);
                // The long and short parts add up to the input at every point.
                Assert.InRange(MaxDiff(c.data, (i, j) => l[i, j] + s[i, j]), 0, 1e-10);
            });
        }

        /// <summary>
        /// The menu bar that the main window shows follows the window's rules: Filtering is greyed
        /// on data with invalid points, the ROI items without an ROI
        /// </summary>
        [Fact]
        public void MenuBarGreysFilteringOnInvalidDataAndTheRoiItemsWithoutRois()
        {
            // FormDriver.Shown reads the item from the main window's menu bar, where the child's
            // menu shows, not from c.Menu.
            With(BumpsWithAHole(), c => Assert.False(FormDriver.Shown(c.MdiParent, "Processing/Filtering").Enabled));
            With(Bumps(), c =>
            {
                Assert.True(FormDriver.Shown(c.MdiParent, "Processing/Filtering").Enabled);
                Assert.False(FormDriver.Shown(c.MdiParent, "Processing/ROI/Delete All").Enabled);
                AddRoi(c, 0, 0, 4, 4);
                Assert.True(FormDriver.Shown(c.MdiParent, "Processing/ROI/Delete All").Enabled);
            });
        }

        [Fact]
        public void InvalidDataPolynomialFillsAHoleAlongTheLines()
        {
            With(BumpsWithAHole(), c =>
            {
                Form r = Click(c, "Processing>Invalid Data>Polynomial ...", Ok<InvalidDataPolynominalForm>(d =>
                    { d.Order = 1; d.Direction = InterpolateDirection.X; d.ReferenceDataNumber = 1; })).Single();
                // All nine hole points are filled.
                Assert.Equal(0, DataOf(r).TotalInvalidNumber);
                // the straight line between (18, 10) and (22, 10), both 0.6 um above the base
                Near(c.data[18, 10], DataOf(r)[20, 10], 1e-10);
            });
        }

        #endregion

        #region Manipulation

        [Fact]
        public void DataPitchIncreaseThinsAndDecreaseInterpolates()
        {
            With(Bumps(), c =>
            {
                // Increase keeps every 2nd point in x and every 3rd in y.
                Form coarse = Click(c, "Processing>Manipulation>Data Pitch", Ok<DataPitchChangeForm>(d =>
                    { Set(d, "radioButtonIncrease", true); Set(d, "numericUpDownNumX", 2); Set(d, "numericUpDownNumY", 3); })).Single();
                Form fine = Click(c, "Processing>Manipulation>Data Pitch", Ok<DataPitchChangeForm>(d =>
                    { Set(d, "radioButtonDecrease", true); Set(d, "numericUpDownNumX", 2); Set(d, "numericUpDownNumY", 2); })).Single();
                Data3DDouble a = DataOf(coarse), b = DataOf(fine);
                // (41 - 1) / 2 + 1 = 21 and (31 - 1) / 3 + 1 = 11, with the pitch multiplied by
                // the same factors.
                Assert.Equal(new object[] { 21, 11, 2e-6, 3e-6 }, new object[] { a.DataNumX, a.DataNumY, a.PitchX, a.PitchY });
                // Index (4, 3) of the coarse grid is (4 * 2, 3 * 3) = (8, 9) of the source.
                Assert.Equal(c.data[8, 9], a[4, 3]);
                Assert.EndsWith("Data Pitch Change (dx*2, dy*3)", a.Comment);
                // Decrease halves the pitch: 40 * 2 + 1 = 81 and 30 * 2 + 1 = 61 points.
                Assert.Equal(new object[] { 81, 61, 0.5e-6, 0.5e-6 }, new object[] { b.DataNumX, b.DataNumY, b.PitchX, b.PitchY });
                // Fine point (21, 20) lies halfway between source points (10, 10) and (11, 10), so
                // linear interpolation gives their mean.
                Near((c.data[10, 10] + c.data[11, 10]) / 2, b[21, 20], 1e-12);
            });
        }

        [Fact]
        public void HeightShiftMovesTheHeightsOfTheWindowItself()
        {
            With(Bumps(), c =>
            {
                double max = c.data.MaxZ;
                // No new window opens; the shift changes c.data itself.
                Assert.Empty(Click(c, "Processing>Manipulation>Height Shift", Ok<HeightShiftForm>(d => d.HeightShiftValue = 0.5e-6)));
                Near(max + 0.5e-6, c.data.MaxZ, 1e-12);
            });
        }

        [Fact]
        public void InversionOpensAWindowWithTheHeightsUpsideDown()
        {
            With(Bumps(), c =>
            {
                Form inverted = Click(c, "Processing>Manipulation>Inversion").Single();
                Assert.Equal(-c.data.MaxZ, DataOf(inverted).MinZ, 12);
            });
        }

        [Fact]
        public void MultiplicationScalesTheHeights()
        {
            With(Bumps(), c =>
            {
                // The coefficient 2.5 is written into the new window's title as x2_5.
                Form r = Click(c, "Processing>Manipulation>Multiplication", Ok<MultiplicationForm>(d => Set(d, "textBoxCoefficient", "2.5"))).Single();
                Assert.Contains("-Z_x2_5", r.Text);
                // Differences are compared, so an added constant in the result does not affect the
                // check.
                Near(2.5 * (c.data[10, 10] - c.data[0, 0]), DataOf(r)[10, 10] - DataOf(r)[0, 0], 1e-10);
            });
        }

        [Fact]
        public void SuperimpositionAddsOrSubtractsTheChosenWindow()
        {
            With(Bumps(), c =>
            {
                // The doubled window gives the superimposition a second window to work with.
                Form twice = Click(c, "Processing>Manipulation>Multiplication", Ok<MultiplicationForm>(d => Set(d, "textBoxCoefficient", "2"))).Single();
                // The dialog's default choice of window is kept, and the assertion below expects
                // it to be the doubled one.
                Form r = Click(c, "Processing>Manipulation>Superimposition", Ok<SupperimpositionForm>(d => d.ApplyInversion = true)).Single();
                Assert.Contains("+Inv_", r.Text);
                // With inversion, the result is the data minus the doubled data.
                Assert.InRange(MaxDiff(DataOf(r), (i, j) => c.data[i, j] - DataOf(twice)[i, j]), 0, 1e-10);
            });
        }

        [Fact]
        public void HeightThresholdSplitsTheDataAtTheThreshold()
        {
            With(Bumps(), c =>
            {
                List<Form> opened = Click(c, "Processing>Height Threshold", Ok<HeightThresholdProcessForm>(d =>
                {
                    Set(d, "radioButtonThresholdHeight", true);
                    Set(d, "textBoxHeight", Z(c, c.data.MinZ + 0.45e-6));
                    Set(d, "checkBoxAssessmentRegionLower", true);
                    Set(d, "checkBoxAssessmentRegionHigher", true);
                    // Points outside each region become invalid instead of taking a value.
                    Set(d, "radioButtonOutOfThresholdValueInvalidte", true);
                }));
                // Everything but the 6 * 21 bump points lies below the threshold: 1271 - 126 =
                // 1145.
                Assert.Equal(1271 - 6 * 21, DataOf(opened.Single(f => f.Text.Contains("-ThresholdLower"))).TotalValidNumber);
                Assert.Equal(6 * 21, DataOf(opened.Single(f => f.Text.Contains("-ThresholdHigher"))).TotalValidNumber);
            });
        }

        [Fact]
        public void TipCompensationOpensTheSurfaceAndItsResidual()
        {
            With(Bumps(), c =>
            {
                // The radius is typed in micrometres; the title below shows it in metres as 2E-06.
                List<Form> opened = Click(c, "Processing>Tip Compensation", Ok<TipCompensationDlg>(d => Set(d, "textBoxTipR", "2")));
                Data3DDouble comp = DataOf(opened[0]), res = DataOf(opened[1]);
                Assert.EndsWith("-TipRComp2E-06-Res.sdf", opened[1].Text);
                // The compensated surface plus the residual gives back the data.
                Assert.InRange(MaxDiff(c.data, (i, j) => comp[i, j] + res[i, j]), 0, 1e-12);
                Assert.True(res.MinZ >= 0 && res.MaxZ > 0.1e-6);
                // The tops are unchanged by the compensation.
                Assert.Equal(c.data[10, 10], comp[10, 10], 12); // the tops are touched by the tip's apex
            });
        }

        [Fact]
        public void EnvelopeOpensTheEnvelopeAndItsResidual()
        {
            With(Bumps(), c =>
            {
                List<Form> opened = Click(c, "Processing>Envelope", Ok<TipCompensationDlg>(d => Set(d, "textBoxTipR", "2")));
                Data3DDouble env = DataOf(opened[0]), res = DataOf(opened[1]);
                Assert.EndsWith("-Env.-Res.", opened[1].Text);
                // The envelope plus the residual gives back the data, with the residual at or
                // below zero.
                Assert.InRange(MaxDiff(c.data, (i, j) => env[i, j] + res[i, j]), 0, 1e-12);
                Assert.True(res.MaxZ <= 0 && res.MinZ < -0.1e-6);
            });
        }

        #endregion

        #region Rules and refusals

        [Fact]
        public void MeasureHeightRefusesRoisOfDifferentShapes()
        {
            With(Bumps(), c =>
            {
                AddRoi(c, 5, 5, 15, 15);
                // A one-column line beside an 11 x 11 square.
                AddRoi(c, 30, 0, 30, 30);
                // The refusal opens no window.
                Assert.Empty(Click(c, "Analysis>Measure>Height"));
                Assert.Equal("The dimesions of ROIs are not the same", FormDriver.Messages.Single());
            });
        }

        [Fact]
        public void AccRefusesALagBeyondTheData()
        {
            With(Bumps(), c =>
            {
                List<string> texts = new List<string>();
                // The data has 31 rows, so a y lag of 31 exceeds the largest possible lag of 30.
                Click(c, "Analysis>ACC", Ok<ACCSettingForm>(d => { d.LagMaxX = 3; d.LagMaxY = 31; }), Result(texts));
                Assert.Equal("Invalid value!!", FormDriver.Messages.Single());
                Assert.Empty(texts);
            });
        }

        [Fact]
        public void HeightThresholdAnalysisWithNoAsperityLeftShowsACountOfZero()
        {
            With(Bumps(), c =>
            {
                // the threshold lies above the tops
                List<Form> opened = HeightThresholdAnalysis(c, 1.05e-6);
                // The result window still opens, with a count of 0.
                Assert.Equal("0", Cell(opened.OfType<HeightThresholdResultForm>().Single(), "Asperity Count", 1));
            });
        }

        [Fact]
        public void TipSmallerThanThePitchIsRefused()
        {
            With(Bumps(), c =>
            {
                // A 0.5 um tip is smaller than the 1 um pitch.
                Assert.Empty(Click(c, "Processing>Tip Compensation", Ok<TipCompensationDlg>(d => Set(d, "textBoxTipR", "0.5"))));
                Assert.StartsWith("No Effect will be obtained", FormDriver.Messages.Single());
            });
        }

        [Fact]
        public void DialogsRefuseInputThatIsNoValue()
        {
            With(Bumps(), c =>
            {
                // Each bad input shows a message, and Ok then cancels the dialog, so nothing
                // opens.
                Assert.Empty(Click(c, "Processing>Manipulation>Multiplication", Ok<MultiplicationForm>(d => Set(d, "textBoxCoefficient", "x"))));
                Assert.Equal("Invalid coefficient", FormDriver.Messages.Single());
                Assert.Empty(Click(c, "Processing>Envelope", Ok<TipCompensationDlg>(d => Set(d, "textBoxTipR", "0"))));
                Assert.Equal("Invalid Tip-R", FormDriver.Messages.Single());
                List<string> texts = new List<string>();
                // Setting the maximum to the minimum leaves an empty range, and no result text is
                // produced.
                Click(c, "Analysis>Height Distribution", Ok<HeightDistributionSettingsForm>(d => Set(d, "textBoxMax", Z(c, c.data.MinZ))), Result(texts));
                Assert.StartsWith("Invalid range", FormDriver.Messages.Single());
                Assert.Empty(texts);
            });
        }

        #endregion
    }
}

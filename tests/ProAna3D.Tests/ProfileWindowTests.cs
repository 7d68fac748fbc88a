using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuariVex.Data3D;
using QuariVex.MyMath;
using QuariVex.SurfFile;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The profile window's menu commands (and the 3D window's drawing), run from the main window on
    /// small generated profiles: click the menu, answer the dialog, check what the user sees.
    /// </summary>
    public class ProfileWindowTests : IDisposable
    {
        private const double Um = 1e-6;
        private ProAna3DMainForm main;

        #region helpers
        /// <summary>A profile of n points on a 1 um pitch with heights z(i) in metres</summary>
        private static Data3DDouble Profile(int n, Func<int, double> z)
        {
            Data3DDouble d = new Data3DDouble(n, 1, Um, 0);
            for (int i = 0; i < n; i++) d[i, 0] = z(i);
            return d;
        }

        private static Func<int, double> Sine(double amplitude, double wavelength)
        {
            return i => amplitude * Math.Sin(2 * Math.PI * i * Um / wavelength);
        }

        /// <summary>
        /// Saves the data (SUF: heights about their mean; UDF: invalid points kept) and opens it
        /// from a new main window (no trend removal, micro-metre units)
        /// </summary>
        private Form Open(Data3DDouble data, string name = "profile.suf")
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            new SurfFileHandler().Save(file, data);
            main = FormDriver.StartMainForm();
            return FormDriver.Open(main, file);
        }

        public void Dispose()
        {
            if (main != null) main.Close();
        }

        /// <summary>Clicks a menu item of a window and returns the windows it opened</summary>
        private static List<Form> Click(Form form, string path, params Func<Form, DialogResult?>[] answers)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            FormDriver.Click(form, path, answers);
            return Application.OpenForms.Cast<Form>().Except(before).ToList();
        }

        /// <summary>Answers Processing > ROI > Add with the two ends of the ROI</summary>
        private static Func<Form, DialogResult?> Roi(int x0, int x1)
        {
            return FormDriver.Answer<ROISet2DForm>(d => { d.X0 = x0; d.X1 = x1; return DialogResult.OK; });
        }

        private static T Control<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Fills controls of a dialog ("field=value": a number box, a check or radio button, or
        /// text) and presses its OK button
        /// </summary>
        private static DialogResult Ok(Form form, params string[] values)
        {
            foreach (string fv in values)
            {
                string[] kv = fv.Split(new[] { '=' }, 2);
                object c = Control<object>(form, kv[0]);
                if (c is NumericUpDown) ((NumericUpDown)c).Value = decimal.Parse(kv[1], CultureInfo.InvariantCulture);
                else if (c is CheckBox) ((CheckBox)c).Checked = bool.Parse(kv[1]);
                else if (c is RadioButton) ((RadioButton)c).Checked = bool.Parse(kv[1]);
                else ((System.Windows.Forms.Control)c).Text = kv[1];
            }
            Control<Button>(form, "buttonOK").PerformClick();
            return DialogResult.OK;
        }

        private static double[] Z(Form profileWindow)
        {
            Data3DDouble d = ((Topo2DForm)profileWindow).data;
            return Enumerable.Range(0, d.DataNumX).Select(i => d.ZValidOutput(i, 0) ? d[i, 0] : double.NaN).ToArray();
        }

        /// <summary>
        /// The table of a result window as its Copy to Clipboard gives it (legends, one row per
        /// parameter): the value of each row, in the unit shown
        /// </summary>
        private static Dictionary<string, double> Table(ResultTableForm form)
        {
            form.OutputFilenameChecked = false;
            form.OutputLegendChecked = true;
            form.OutputSwitchRowAndColumn = false;
            form.ProAna3DMainFormCopyToClipboard(form, EventArgs.Empty);
            Dictionary<string, double> rows = new Dictionary<string, double>();
            double v;
            foreach (string[] c in Clipboard.GetText().Split('\r', '\n').Select(l => l.Split('\t')))
            {
                if (c.Length >= 2 && !rows.ContainsKey(c[0]) && double.TryParse(c[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v)) rows[c[0]] = v;
            }
            return rows;
        }

        private static double Parse(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>The text that a modal result window (ResultProcessForm01) would copy</summary>
        private static string ResultText(Form form, string path, Func<Form, DialogResult?> settings)
        {
            string text = null;
            FormDriver.Click(form, path, settings,
                FormDriver.Answer<ResultProcessForm01>(r => { text = r.MessageClipboard; return DialogResult.Cancel; }));
            return text;
        }
        #endregion

        #region Analysis
        /// <summary>A sine of 1 um amplitude and 50 um wavelength, four whole periods</summary>
        private static readonly Func<int, double> Wave = Sine(Um, 50 * Um);

        [Fact]
        public void BasicParametersShowRaRqRzOfTheProfile()
        {
            double[] z = Enumerable.Range(0, 200).Select(Wave).ToArray();
            Form p = Open(Profile(200, Wave));
            Dictionary<string, double> t = Table((ResultTableForm)Click(p, "Analysis/Basic Parameters").Single());
            Assert.Equal(z.Average(Math.Abs) / Um, t["Ra"], 2);
            Assert.Equal(Math.Sqrt(z.Average(v => v * v)) / Um, t["Rq"], 2);
            Assert.Equal((z.Max() - z.Min()) / Um, t["Rz (Rt,Ry)"], 2);
            Assert.Equal(0, t["RSk"], 2);
            Assert.Equal(1.5, t["RKu"], 2);
        }

        [Fact]
        public void MeasureAreaShowsTheAreaAboveZeroInsideTheROI()
        {
            Form p = Open(Profile(200, Wave));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(0, 25));
            AreaAndVolumeForm area = (AreaAndVolumeForm)Click(p, "Analysis/Measure/Area (against z=0)").Single();
            // Half a period: sum of the heights times the pitch, in um^2
            double expected = Enumerable.Range(0, 26).Select(Wave).Where(v => v > 0).Sum() * Um / (Um * Um);
            Assert.Equal(expected, Parse(area.TextPlus), 0.1);
            Assert.Equal(0, Parse(area.TextMinus), 0.001);
        }

        [Fact]
        public void HeightWidthShowsEachROIAndTheirAverage()
        {
            Form p = Open(Profile(200, Wave));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(0, 12));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(25, 50));
            Table((ResultTableForm)Click(p, "Analysis/Measure/Height, Width").Single());
            Dictionary<string, double[]> rows = Clipboard.GetText().Split('\r', '\n').Select(l => l.Split('\t'))
                .Where(c => c.Length == 4 && c[0] != "").ToDictionary(c => c[0], c => c.Skip(1).Select(Parse).ToArray());
            double top = Wave(12) / Um;
            Assert.Equal(new[] { top, 0, top / 2 }, rows["Z-Max.[um]"], new Close(0.001));
            Assert.Equal(new[] { 0, -top, -top / 2 }, rows["Z-Min.[um]"], new Close(0.001));
            Assert.Equal(new[] { 12, 25, 18.5 }, rows["Nom. Length[um]"]);
        }

        [Fact]
        public void HeightDistributionCountsEveryPointInItsBin()
        {
            Form p = Open(Profile(200, Wave));
            string text = ResultText(p, "Analysis/Height Distribution", FormDriver.Answer<HeightDistributionSettingsForm>(d =>
                Ok(d, "radioButtonFrequency=true", "textBoxMin=-1", "textBoxMax=1", "numericUpDownIntervalNumber=12")));
            double[] counts = text.Split('\n').Where(l => l.StartsWith("[")).Select(l => Parse(l.Split('\t').Last())).ToArray();
            // 10 bins between the limits and one open bin beyond each, empty here
            Assert.Equal(12, counts.Length);
            Assert.Equal(200, counts.Sum());
            Assert.Equal(0, counts.First() + counts.Last());
        }

        [Fact]
        public void ACCGivesTheAutocorrelationAtEachLag()
        {
            double[] z = Enumerable.Range(0, 200).Select(Wave).ToArray();
            Form p = Open(Profile(200, Wave));
            string text = ResultText(p, "Analysis/ACC", FormDriver.Answer<ACCSettingForm>(d => Ok(d, "numericUpDownLagMaxX=5")));
            string[] lag5 = text.Split('\n')[6].Split('\t');
            double expected = Enumerable.Range(0, 195).Average(i => z[i] * z[i + 5]) / z.Average(v => v * v);
            Assert.Equal(5, Parse(lag5[0]), 6);
            Assert.Equal(expected, Parse(lag5[1]), 2);
        }

        /// <summary>
        /// A core of evenly spread heights (+-1 um over 80 % of the points) with peaks to 3 um and
        /// valleys to -3 um: the core line reaches +-1.25 um, so Rk = 2.5 um, Mr1 = 8.75 %,
        /// Mr2 = 91.25 % and Rpk = Rvk = 1.75 um (ISO 13565-2)
        /// </summary>
        [Fact]
        public void AbbottFirestoneCurveGivesTheCoreAndPeakParameters()
        {
            Func<int, double> plateau = i =>
            {
                double r = i / 999.0;
                return Um * (r < 0.1 ? 3 - 20 * r : r <= 0.9 ? 1 - 2.5 * (r - 0.1) : -1 - 20 * (r - 0.9));
            };
            Form p = Open(Profile(1000, plateau));
            Dictionary<string, double> t = Table((ResultTableForm)Click(p, "Analysis/Abbott-Firestone Curve", FormDriver.Answer<AbbotConditionForm>(d => Ok(d))).Single());
            Assert.Equal(2.5, t["Rk"], 0.05);
            Assert.Equal(1.75, t["Rpk"], 0.05);
            Assert.Equal(1.75, t["Rvk"], 0.05);
            Assert.Equal(0.0875, t["Mr1"], 0.002);
            Assert.Equal(0.9125, t["Mr2"], 0.002);
        }

        [Fact]
        public void SummitParamsCopyTheSpectralMomentsToTheClipboard()
        {
            Form p = Open(Profile(200, Wave));
            FormDriver.Click(p, "Analysis/Summit Params (Nayak)");
            Assert.Equal("Results are copied in the Clipboard", FormDriver.Messages.Single());
            Dictionary<string, double> m = Clipboard.GetText().Split('\n').Select(l => l.Split('\t')).Where(c => c.Length == 2)
                .ToDictionary(c => c[0], c => Parse(c[1]));
            double k = 2 * Math.PI / 50;    // per um
            Assert.Equal(0.5, m["m0[um^2]"], 3);
            Assert.Equal(0.5 * k * k, m["m2"], 0.0002);    // from differences of the heights
        }
        #endregion

        #region Processing
        [Fact]
        public void ROIsAreAddedCutIntoNewWindowsAndDeleted()
        {
            double[] z = Enumerable.Range(0, 200).Select(Wave).ToArray();
            Topo2DForm p = (Topo2DForm)Open(Profile(200, Wave));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(10, 19));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(49, 30));
            Form[] cut = Click(p, "Processing/ROI/Create New Window").ToArray();
            Assert.Equal(new[] { "profile-ROI-1.suf", "profile-ROI-2.suf" }, cut.Select(f => f.Text));
            Assert.Equal(z.Skip(10).Take(10), Z(cut[0]), new Close(1e-10));
            Assert.Equal(z.Skip(30).Take(20), Z(cut[1]), new Close(1e-10));
            FormDriver.Click(p, "Processing/ROI/Delete Newest");
            Assert.Equal(1, p.ROICount);
            FormDriver.Click(p, "Processing/ROI/Delete All");
            Assert.Equal(0, p.ROICount);
        }

        [Fact]
        public void ClippingKeepsOnlyThePointsInsideTheROI()
        {
            Form p = Open(Profile(200, Wave));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(20, 80));
            Form clipped = Click(p, "Processing/ROI/Clipping", FormDriver.Answer<ClippingForm>(d =>
            {
                d.ClippingRegionInsideOfROIs = true;
                return DialogResult.OK;
            })).Single();
            double[] z = Z(clipped);
            Assert.Equal("profile-Clipped.suf", clipped.Text);
            Assert.Equal(Enumerable.Range(0, 200).Select(i => i < 20 || i > 80 ? double.NaN : Wave(i)), z, new Close(1e-10));
        }

        /// <summary>A parabola with its vertex at x = 120 um</summary>
        private static readonly Func<int, double> Parabola = i => Um * (1 - (i - 120) * (i - 120) / 4000.0);

        [Fact]
        public void RegressionPolynomialSplitsTheProfileIntoFitAndRest()
        {
            Form p = Open(Profile(200, Parabola));
            List<Form> w = Click(p, "Processing/Regression/Polynomial", FormDriver.Answer<RegressionPolynomial2DForm>(d =>
            {
                d.Degree = 2;
                return DialogResult.OK;
            }));
            Assert.Equal(new[] { "profile-Polynomial(2 deg)-Removed.suf", "profile-Polynomial(2 deg)-Fit.suf" }, w.Select(f => f.Text));
            Assert.Equal(new double[200], Z(w[0]), new Close(1e-10));
            Assert.Equal(Z(p), Z(w[1]), new Close(1e-10));
        }

        /// <summary>
        /// Long and short waves: the Gaussian filter (ISO 16610-21) passes a sine of wavelength L
        /// in the long part by exp(-pi (0.4697 Lc / L)^2); the short part holds the rest. The
        /// filter leaves out one cut-off length at each end.
        /// </summary>
        private static double LongPass(double wavelength, double cutoff)
        {
            double alpha = Math.Sqrt(Math.Log(2) / Math.PI);
            return Math.Exp(-Math.PI * Math.Pow(alpha * cutoff / wavelength, 2));
        }

        [Fact]
        public void GaussianFilterSplitsLongAndShortWaves()
        {
            Func<int, double> longWave = Sine(Um, 200 * Um), shortWave = Sine(0.2 * Um, 10 * Um);
            Topo2DForm p = (Topo2DForm)Open(Profile(400, i => longWave(i) + shortWave(i)));
            string cutoff = p.Profile2DHandle.Setting.unitX.ConvertFromNone(50 * Um).ToString(CultureInfo.InvariantCulture);
            List<Form> w = Click(p, "Processing/Filtering/Gaussian ...", FormDriver.Answer<FilterGaussianForm>(d =>
                Ok(d, "textBoxLambda=" + cutoff, "checkBoxPassLongWave=true", "checkBoxPassShortWave=true", "checkBoxIsPeriodicBoundary=false")));
            Func<int, double> longPart = i => LongPass(200, 50) * longWave(i) + LongPass(10, 50) * shortWave(i);
            Assert.Equal(Enumerable.Range(50, 300).Select(longPart), Z(w[0]), new Close(0.01 * Um));
            Assert.Equal(Enumerable.Range(50, 300).Select(i => longWave(i) + shortWave(i) - longPart(i)), Z(w[1]), new Close(0.01 * Um));
        }

        [Fact]
        public void BandPassGaussianKeepsTheWavesBetweenTheCutOffs()
        {
            Func<int, double> longWave = Sine(Um, 200 * Um), midWave = Sine(0.5 * Um, 20 * Um), shortWave = Sine(0.2 * Um, 3 * Um);
            Form p = Open(Profile(400, i => longWave(i) + midWave(i) + shortWave(i)));
            Form band = Click(p, "Processing/Filtering/Band-Pass Gaussian", FormDriver.Answer<BandpassGaussFilterForm2D>(d =>
                Ok(d, "textBoxLambdaS=8", "textBoxLambdaC=0.05"))).Single();
            Func<double, double> pass = l => LongPass(l, 8) * (1 - LongPass(l, 50));
            Assert.Equal("profile-BPGF[8um-0_05mm].suf", band.Text);
            Assert.Equal(Enumerable.Range(58, 284).Select(i => pass(200) * longWave(i) + pass(20) * midWave(i) + pass(3) * shortWave(i)),
                Z(band), new Close(0.01 * Um));
        }

        /// <summary>
        /// The menu bar that the main window shows follows the window's rules: Filtering is greyed
        /// on data with invalid points, Measure Area and the ROI items without an ROI
        /// </summary>
        [Fact]
        public void MenuBarGreysFilteringOnInvalidDataAndTheRoiItemsWithoutRois()
        {
            Data3DDouble d = Profile(50, i => 0.01 * Um * i);
            d.ZValidInput(20, 0, false);
            Form p = Open(d, "gap.sdf");
            Assert.False(FormDriver.Shown(main, "Processing/Filtering").Enabled);
            Assert.False(FormDriver.Shown(main, "Analysis/Measure/Area (against z=0)").Enabled);
            Assert.False(FormDriver.Shown(main, "Processing/ROI/Delete All").Enabled);
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(0, 10));
            Assert.True(FormDriver.Shown(main, "Analysis/Measure/Area (against z=0)").Enabled);
            Assert.True(FormDriver.Shown(main, "Processing/ROI/Delete All").Enabled);
        }

        [Fact]
        public void InvalidDataPolynomialFillsTheGapOfTheProfile()
        {
            Data3DDouble d = Profile(200, i => 0.01 * Um * i);
            for (int i = 90; i < 95; i++) d.ZValidInput(i, 0, false);
            Form p = Open(d, "gap.sdf");    // UDF keeps invalid points (and puts the lowest at 0)
            Assert.Equal(5, ((Topo2DForm)p).data.TotalInvalidNumber);
            Form filled = Click(p, "Processing/Invalid Data/Polynomial ...", FormDriver.Answer<InvalidDataPolynominalForm>(f =>
            {
                f.Order = 1;
                f.ReferenceDataNumber = 3;
                return Ok(f);
            })).Single();
            Assert.Equal(Enumerable.Range(0, 200).Select(i => 0.01 * Um * i), Z(filled), new Close(1e-10));
        }

        [Fact]
        public void DataPitchDecreaseInterpolatesBetweenThePoints()
        {
            Form p = Open(Profile(200, Wave));
            Topo2DForm fine = (Topo2DForm)Click(p, "Processing/Manipulation/Data pitch", FormDriver.Answer<DataPitchChangeForm>(d =>
                Ok(d, "radioButtonDecrease=true", "numericUpDownNumX=2"))).Single();
            Assert.Equal(0.5 * Um, fine.data.PitchX, 15);
            Assert.Equal(Enumerable.Range(0, 399).Select(j => (Wave(j / 2) + Wave((j + 1) / 2)) / 2), Z(fine), new Close(1e-10));
        }

        [Fact]
        public void HeightShiftMovesTheProfileOfThisWindow()
        {
            Form p = Open(Profile(200, Wave));
            Assert.Empty(Click(p, "Processing/Manipulation/Height Shift", FormDriver.Answer<HeightShiftForm>(d =>
            {
                d.HeightShiftValue = 0.5 * Um;
                return Ok(d);
            })));
            Assert.Equal(Enumerable.Range(0, 200).Select(i => Wave(i) + 0.5 * Um), Z(p), new Close(1e-10));
        }

        [Fact]
        public void InversionOpensTheProfileUpsideDown()
        {
            Form p = Open(Profile(200, Wave));
            Form inverted = Click(p, "Processing/Manipulation/Inversion").Single();
            Assert.Equal("profile-InversionZ.suf", inverted.Text);
            Assert.Equal(Enumerable.Range(0, 200).Select(i => -Wave(i)), Z(inverted), new Close(1e-10));
        }

        [Fact]
        public void MultiplicationScalesTheHeights()
        {
            Form p = Open(Profile(200, Wave));
            Form scaled = Click(p, "Processing/Manipulation/Multiplication", FormDriver.Answer<MultiplicationForm>(d =>
                Ok(d, "textBoxCoefficient=2.5"))).Single();
            Assert.Equal("profile-Multiplication(*2_5).suf", scaled.Text);
            Assert.Equal(Enumerable.Range(0, 200).Select(i => 2.5 * Wave(i)), Z(scaled), new Close(1e-10));
        }

        /// <summary>
        /// A flat line with a one-point spike (at 50) and pit (at 150) of 1 um: a ball of 5 um
        /// radius on a 1 um pitch rises t = 5 - sqrt(24) um at the next point.
        /// </summary>
        private static readonly Func<int, double> SpikeAndPit = i => i == 50 ? Um : i == 150 ? -Um : 0;
        private static readonly double BallRise = (5 - Math.Sqrt(24)) * Um;

        [Fact]
        public void TipCompensationCutsASpikeDownToTheTip()
        {
            Form p = Open(Profile(200, SpikeAndPit));
            List<Form> w = Click(p, "Processing/Tip Compensation", FormDriver.Answer<TipCompensationDlg>(d => Ok(d, "textBoxTipR=5")));
            Assert.Equal(BallRise, Z(w[0])[50], 1e-10);
            Assert.Equal(Um - BallRise, Z(w[1])[50], 1e-10);
            Assert.Equal(0, Z(w[0])[100], 1e-10);
        }

        [Fact]
        public void EnvelopeFillsAPitUpToTheRollingBall()
        {
            Form p = Open(Profile(200, SpikeAndPit));
            List<Form> w = Click(p, "Processing/Envelope", FormDriver.Answer<TipCompensationDlg>(d => Ok(d, "textBoxTipR=5")));
            Assert.Equal(new[] { "profile-Envelope.suf", "profile-Envelope(Res).suf" }, w.Select(f => f.Text));
            Assert.Equal(-BallRise, Z(w[0])[150], 1e-10);
            Assert.Equal(Um, Z(w[0])[50], 1e-10);
            Assert.Equal(-Um + BallRise, Z(w[1])[150], 1e-10);
        }
        #endregion

        #region 3D window
        /// <summary>
        /// View > Draw 3D of a surface: the 3D window shows the shaded surface (its own Copy to
        /// Clipboard puts a bitmap there, which Mono's clipboard does not hold, so the window's
        /// picture is taken after View > Refresh)
        /// </summary>
        [Fact]
        public void Draw3DShowsTheShadedSurface()
        {
            Data3DDouble d = new Data3DDouble();
            d.GenerateEllpticParaboloidArray(41, 31, Um, Um, -5 * Um, -5 * Um, 0.0, 0, 10 * Um, 3, 0, 10 * Um, 2, -Um, true, false, true);
            Form contour = Open(d, "surface.suf");
            Topo3DForm view = Click(contour, "View/Draw 3D").OfType<Topo3DForm>().Single();
            FormDriver.Click(view, "View/Refresh");
            Panel panel = Control<Panel>(view, "panelProfile3D");
            Bitmap image = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
            HashSet<int> colours = new HashSet<int>();
            for (int y = 0; y < image.Height; y += 2)
                for (int x = 0; x < image.Width; x += 2)
                    colours.Add(image.GetPixel(x, y).ToArgb());
            Assert.Equal(view.Profile3DHandle.Setting.RectWholeDraw.Size, view.ClientSize);
            Assert.True(colours.Count > 50, colours.Count + " colours");

            // View > Setting with the plain metre for X and Y, in this window only
            Topo3DForm other = Click(contour, "View/Draw 3D").OfType<Topo3DForm>().Single();
            FormDriver.Click(view, "View/Setting ...", FormDriver.Answer<ViewSettingForm3D>(s => Ok(s, "comboBoxUnitXY=m")));
            Assert.Equal(UnitPrefix.none, view.Profile3DHandle.Setting.UnitXY.Prefix);
            Assert.Equal(UnitPrefix.u, other.Profile3DHandle.Setting.UnitXY.Prefix);
        }
        #endregion

        #region rules the commands rest on
        /// <summary>
        /// A mouse event on the profile panel over a data point, at mid height or at the top edge
        /// where the ROI tags are drawn
        /// </summary>
        private static void Mouse(Topo2DForm p, string handler, int dataIndex, MouseButtons button = MouseButtons.None, bool top = false)
        {
            Rectangle r = p.Profile2DHandle.RectangleOfProfile;
            int x = r.Left + (int)Math.Round(dataIndex * r.Width / (p.data.DataNumX - 1.0));
            typeof(Topo2DForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(p, new object[] { null, new MouseEventArgs(button, 1, x, top ? r.Top + 2 : r.Top + r.Height / 2, 0) });
        }

        /// <summary>
        /// Dragging over the profile draws an ROI; the status bar reads out the height under the
        /// pointer, names the ROI tag under it, and Delete removes that ROI
        /// </summary>
        [Fact]
        public void MouseDrawsAnROIAndDeleteRemovesIt()
        {
            Topo2DForm p = (Topo2DForm)Open(Profile(200, Wave));
            StatusBarPanel status = Control<StatusBarPanel>(p, "statusBarPanelMessage");
            Mouse(p, "PanelProfile2DOnMouseMove", 20);
            Assert.Equal(string.Format("Z(20) = {0} um", CMyMath.Csfig(p.data[20, 0] / Um, 3)), status.Text);
            Mouse(p, "PanelProfile2DOnMouseDown", 20, MouseButtons.Left);
            Mouse(p, "PanelProfile2DOnMouseMove", 60);
            Mouse(p, "PanelProfile2DOnMouseUp", 60, MouseButtons.Left);
            Assert.Equal(1, p.ROICount);
            Form cut = Click(p, "Processing/ROI/Create New Window").Single();
            Assert.Equal(41, ((Topo2DForm)cut).data.DataNumX);

            Mouse(p, "PanelProfile2DOnMouseMove", 20, MouseButtons.None, true);
            Assert.Equal("ROI 1 (Press Delele-Key to Delete)", status.Text);
            typeof(Topo2DForm).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p, new object[] { new KeyEventArgs(Keys.Delete) });
            Assert.Equal(0, p.ROICount);
            Assert.Equal("ROI 1 deleted.", status.Text);
        }

        /// <summary>Save as writes the ROIs into the comment; opening the file sets them again</summary>
        [Fact]
        public void ROIsWrittenIntoTheCommentComeBackOnOpening()
        {
            Data3DDouble d = Profile(200, Wave);
            ROIsInt2D rois = new ROIsInt2D();
            rois.AddROI(10, 19, true);
            rois.AddROI(30, 49, true);
            d.Comment = "measured\r\n" + new System.Xml.Linq.XElement("ProAna3D.ROI", rois.GetROIsCSVString());
            Topo2DForm p = (Topo2DForm)Open(d, "rois.sdf");
            Assert.Equal(2, p.ROICount);
            Assert.Equal("measured", p.data.Comment);
            Assert.Equal(new[] { 10, 20 }, Click(p, "Processing/ROI/Create New Window").Select(f => ((Topo2DForm)f).data.DataNumX));
            // Save as writes them back once, however often the window is saved
            string saved = FormDriver.SaveAsTwice(p, p.RegKey, Topo2DForm.STR_REG_KEY_DEFAULT_FILE_TYPE_SAVE_DATA, "File/Save as/Data file ...");
            Assert.Equal(2, ((Topo2DForm)FormDriver.Open(main, saved)).ROICount);
        }

        /// <summary>"Fit inside of ROIs" fits the polynomial to the ROI alone</summary>
        [Fact]
        public void RegressionFitsInsideTheROIOnly()
        {
            Form p = Open(Profile(200, i => i < 150 ? Parabola(i) : Parabola(i) + 2 * Um));
            FormDriver.Click(p, "Processing/ROI/Add ...", Roi(0, 149));
            List<Form> w = Click(p, "Processing/Regression/Polynomial", FormDriver.Answer<RegressionPolynomial2DForm>(d =>
            {
                d.Degree = 2;
                d.ROIProcessing = ROIProcess.Fit;
                return DialogResult.OK;
            }));
            double[] rest = Z(w[0]);
            Assert.Equal(new double[150], rest.Take(150), new Close(1e-10));
            Assert.Equal(Enumerable.Repeat(2 * Um, 50), rest.Skip(150), new Close(1e-10));
        }
        #endregion

        private class Close : IEqualityComparer<double>
        {
            private readonly double tolerance;
            public Close(double tolerance) { this.tolerance = tolerance; }
            public bool Equals(double a, double b) { return a.Equals(b) || Math.Abs(a - b) <= tolerance; }
            public int GetHashCode(double a) { return 0; }
        }
    }
}

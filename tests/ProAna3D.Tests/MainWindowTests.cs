/*
 * Starts the main window through FormDriver with fixed registry settings and drives it as a user
 * would: menu clicks, toolbar presses, dropped files and dialogs answered through their public
 * members, with private methods reached by reflection. Helpers write small sample files into one
 * temporary folder, look up menu items and toolbar buttons, and read values back from the main
 * registry key. Each test checks the child windows that open, their data and the stored settings,
 * then closes the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.Data3D;
using QuariVex.MyMath;
using QuariVex.SurfFile;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The main window's commands from the program's start: settings, opening files, Generate,
    /// toolbar, Settings menu.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Used for the private members reached by reflection: RoughnessFileOpen, OnDragDrop,
        /// ToolBar.OnButtonClick and MdiClient.ActivateChild.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// One folder for all sample files; fixed names such as surface.sdf are written again on
        /// every call.
        /// </summary>
        static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MainWindowTests")).FullName;

        static string Value(string name)
        {
            // A missing value comes back as "", because Convert.ToString of a null object gives an
            // empty string; the Reset test relies on this.
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(ProAna3DMainForm.STR_REG_KEY_BASE))
                return Convert.ToString(k.GetValue(name));
        }

        static string Save(string name, Data3DDouble d)
        {
            string path = Path.Combine(dir, name);
            new SurfFileHandler().Save(path, d);
            return path;
        }

        static string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        static string Surface()
        {
            Data3DDouble d = new Data3DDouble();
            // A 21 x 11 grid; the tests check these counts on the window that opens it.
            d.GenerateEllpticParaboloidArray(21, 11, 1e-6, 1e-6, -10e-6, -10e-6, 1e-6, 0, 0, 1, 0, 0, 1, 0, true, false, true);
            return Save("surface.sdf", d);
        }

        static string Line()
        {
            Data3DDouble d = new Data3DDouble();
            // 32 points in one line, which the program opens as a profile window.
            d.GenerateSinusoidalProfile(32, 1e-6, 1e-6, 8e-6, 0);
            return Save("line.sdf", d);
        }

        static IEnumerable<Control> All(Control c)
        {
            // Depth first: each control, followed by all of its descendants, so buttons and boxes
            // nested in panels are found too.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        static MenuItem Item(Form form, string path)
        {
            Menu menu = form.Menu;
            // Ampersands, the mnemonic markers, are removed before comparing; First throws when a
            // level has no item with that text.
            foreach (string name in path.Split('/')) menu = menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace("&", "") == name);
            return (MenuItem)menu;
        }

        static void Near(double[] expected, params double[] actual)
        {
            // A relative tolerance of 1e-9 of the expected value, so an expected 0 passes only on
            // an exact match; only as many values as expected holds are checked.
            for (int i = 0; i < expected.Length; i++)
                Assert.True(Math.Abs(expected[i] - actual[i]) <= 1e-9 * Math.Abs(expected[i]), $"expected {expected[i]}, got {actual[i]}");
        }

        static ToolBar Bar(Form main) { return main.Controls.OfType<ToolBar>().Single(); }

        static ToolBarButton Button(Form main, string tip) { return Bar(main).Buttons.Cast<ToolBarButton>().Single(b => b.ToolTipText == tip); }

        static void Press(Form main, string tip)
        {
            // Calls ToolBar's protected OnButtonClick as a real click would; Single throws when no
            // button, or more than one, has that tooltip.
            typeof(ToolBar).GetMethod("OnButtonClick", Private).Invoke(Bar(main), new object[] { new ToolBarButtonClickEventArgs(Button(main, tip)) });
        }

        /// <summary>Opens a file as File > Open does with the given filter index</summary>
        static Form OpenAs(ProAna3DMainForm main, string file, int filter, params Func<Form, DialogResult?>[] answers)
        {
            // The second argument is the filter index of the open dialog; the text-file tests pass
            // 8 and 9.
            return FormDriver.NewChild(main, () => typeof(ProAna3DMainForm).GetMethod("RoughnessFileOpen", Private, null,
                new[] { typeof(string), typeof(int) }, null).Invoke(main, new object[] { file, filter }), answers);
        }

        static Form Generate(ProAna3DMainForm main, Form generator)
        {
            // The button is found by its text, ampersand included, anywhere among the generator's
            // controls.
            return FormDriver.NewChild(main, () => All(generator).OfType<System.Windows.Forms.Button>().Single(b => b.Text == "&Generate").PerformClick());
        }

        [Fact]
        public void StartUpShowsTheInfoWindowAndReadsAndStoresTheSettings()
        {
            // Name and value pairs for the main key, written after the defaults of StartMainForm
            // so they override them.
            ProAna3DMainForm main = FormDriver.StartMainForm("ReverseYDir", "True", "DoShowInfo", "True", "UnitXY", (int)UnitPrefix.m,
                "GnuplotProgramDir", "/opt/gnuplot", "MainFormWidth", "640");
            Assert.True(Item(main, "Settings/Reverse Y-Dir.").Checked);
            Assert.False(Item(main, "Settings/Auto Trend Removal").Checked);
            Assert.Equal(UnitPrefix.m, main.UnitXY.Prefix);
            Assert.Equal("/opt/gnuplot", main.GnuplotLinker.ProgramDir);
            Assert.Equal(640, main.Width);
            // The info window opens as a visible MDI child.
            Assert.Contains(main.MdiChildren, f => f is InfoForm && f.Visible);
            main.Close();
            // stored while the info window is still open (Mono closes the children before Closed)
            Assert.Equal(new[] { "True", "640" }, new[] { Value("DoShowInfo"), Value("MainFormWidth") });
        }

        [Fact]
        public void OpenedSurfaceGetsAContourWindowAndADroppedLineAProfileWindow()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            Assert.Equal(21, ((TopoContourForm)FormDriver.Open(main, Surface())).data.DataNumX);
            DataObject drop = new DataObject(DataFormats.FileDrop, new[] { Line() });
            // Calls the private drop handler with a FileDrop DataObject that lists the line file.
            Form profile = FormDriver.NewChild(main, () => typeof(ProAna3DMainForm).GetMethod("OnDragDrop", Private, null, new[] { typeof(object), typeof(DragEventArgs) }, null)
                .Invoke(main, new object[] { main, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.All, DragDropEffects.All) }));
            Assert.Equal(32, ((Topo2DForm)profile).data.DataNumX);
            main.Close();
        }

        [Fact]
        public void EmptyUnknownAndFlatFilesShowTheirErrorInsteadOfAWindow()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            // Each case pairs a file with the ending of its expected error text; the flat case is
            // a 5 x 4 data set built without generating any heights.
            var cases = new[] {
                Tuple.Create(Write("empty.sdf", ""), "is zero!"),
                Tuple.Create(Write("unknown.xyz", "hello\r\nworld\r\n"), "could not be opened!"),
                Tuple.Create(Save("flat.sdf", new Data3DDouble(5, 4, 1e-6, 1e-6)), "could be irregular!") };
            foreach (var c in cases)
            {
                // Null means no child window opened; Single also requires that exactly one message
                // box was closed.
                Assert.Null(FormDriver.Open(main, c.Item1));
                Assert.EndsWith(c.Item2, FormDriver.Messages.Single());
            }
            main.Close();
        }

        [Fact]
        public void GenerateFormsOpenTheirWindowsFromTheirInputs()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            var ep = (GenerateEllipticParaboloidArrayForm)FormDriver.NewChild(main, () => FormDriver.Click(main, "File/Generate/Elliptic Paraboloid"));
            ep.DataNumX = 21; ep.DataNumY = 11; ep.DataPitchX = ep.DataPitchY = 1e-6; ep.Rx = ep.Ry = -10e-6; ep.Zh = 2e-6;
            ep.X0 = ep.Y0 = 0; ep.Nx = ep.Ny = 1; ep.zOfBasePlane = 0; ep.IsBump = ep.IsCenterOrigin = true; ep.DoInvalidateBasePlane = false;
            TopoContourForm bump = (TopoContourForm)Generate(main, ep);
            Assert.Equal(new[] { 21, 11 }, new[] { bump.data.DataNumX, bump.data.DataNumY });
            // Point (10,5) is the centre of the 21 x 11 grid, where the bump reaches its height
            // Zh.
            Near(new[] { 2e-6 }, bump.data[10, 5]);

            var sin = (GenerateSinusoidalForm)FormDriver.NewChild(main, () => FormDriver.Click(main, "File/Generate/Sinusoidal"));
            sin.DataNumX = 64; sin.DataNumY = 1; sin.DataPitchX = 1e-6; sin.A = 3e-6; sin.LambdaX = 16e-6; sin.X0 = 0;
            Topo2DForm profile = (Topo2DForm)Generate(main, sin);
            // Point 4 is a quarter of the 16 um wavelength at 1 um pitch, where the sine reaches
            // its amplitude A.
            Near(new[] { 3e-6 }, profile.data[4, 0]);
            // The same form with eight rows gives a surface instead of a profile.
            sin.DataNumY = 8; sin.DataPitchY = 1e-6; sin.LambdaY = 16e-6; sin.Y0 = 0;
            TopoContourForm surface = (TopoContourForm)Generate(main, sin);
            Near(new[] { 3e-6 }, surface.data[4, 4]);
            main.Close();
        }

        [Fact]
        public void ToolbarButtonsFollowTheActiveChildAndItsROIs()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            TopoContourForm contour = (TopoContourForm)FormDriver.Open(main, Surface());
            FormDriver.Open(main, Line());
            // The profile, opened last, is active, and Draw 3D is disabled for it.
            Assert.False(Button(main, "Draw 3D").Enabled);
            // a click on a window: Mono's MDI client activates it without MdiChildActivate
            MdiClient client = main.Controls.OfType<MdiClient>().Single();
            FormDriver.Run(() => typeof(MdiClient).GetMethod("ActivateChild", Private).Invoke(client, new object[] { contour }));
            Assert.True(Button(main, "Draw 3D").Enabled);
            Assert.False(Button(main, "Create New Window of ROI(s)").Enabled);
            // The answer sets only X1 and Y1; the window created from the ROI holds 5 x 4 points.
            FormDriver.Click(contour, "Processing/ROI/Add ...", FormDriver.Answer<ROISet3DForm>(d => { d.X1 = 4; d.Y1 = 3; return DialogResult.OK; }));
            Assert.True(Button(main, "Create New Window of ROI(s)").Enabled);
            Form roi = FormDriver.NewChild(main, () => Press(main, "Create New Window of ROI(s)"));
            Assert.Equal(new[] { 5, 4 }, new[] { ((TopoContourForm)roi).data.DataNumX, ((TopoContourForm)roi).data.DataNumY });
            main.Close();
        }

        [Fact]
        public void AppSettingsSaveThenResetThenLoadBringASettingBack()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm("ReverseYDir", "True");
            // A new name each run, so the save dialog never meets an existing file.
            string reg = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".reg");
            FormDriver.Click(main, "Settings/App. Settings/Save", FormDriver.FileAnswer(reg));
            FormDriver.Click(main, "Settings/App. Settings/Reset");
            // After Reset the value is missing, which Value reads as "".
            Assert.Equal("", Value("ReverseYDir"));
            FormDriver.Click(main, "Settings/App. Settings/Load", FormDriver.FileAnswer(reg));
            Assert.Equal("True", Value("ReverseYDir"));
            main.Close();
        }

        [Fact]
        public void OptionDialogValuesReachTheSettings()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            string gnuplot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/gnuplot/bin"));
            // Fills the first combo box with the unit text, the one TextBox of exactly that type,
            // leaving out subclasses, with the gnuplot folder, and the single check box.
            Action<string, bool> option = (unit, mouse) => FormDriver.Click(main, "Settings/Option ...", FormDriver.Answer<OptionForm>(o =>
            {
                All(o).OfType<ComboBox>().First().SelectedItem = unit;
                All(o).OfType<TextBox>().Single(t => t.GetType() == typeof(TextBox)).Text = gnuplot;
                All(o).OfType<CheckBox>().Single().Checked = mouse;
                return DialogResult.OK;
            }));
            try
            {
                option("nm", false);
                Assert.Equal(UnitPrefix.n, main.UnitXY.Prefix);
                Assert.Equal(gnuplot, main.GnuplotLinker.ProgramDir);
                Assert.False(main.GnuplotLinker.UseMouse);
                // The unit nm is stored as its exponent, -9.
                Assert.Equal(new[] { "-9", gnuplot, "False" }, new[] { Value("UnitXY"), Value("GnuplotProgramDir"), Value("GnuplotUseMouse") });
            }
            finally
            {
                // Restores micro-metres and mouse use even when an assertion fails.
                option("um", true);
                main.Close();
            }
        }

        [Fact]
        public void TextFilesOpenWithTheScaleFactorsOfTheirDialogsWhichAreRemembered()
        {
            ProAna3DMainForm main = FormDriver.StartMainForm();
            string p = Write("p.txt", "x z\r\n0 1\r\n2 2\r\n4 -1\r\n6 3\r\n");
            Topo2DForm profile = (Topo2DForm)OpenAs(main, p, 8, FormDriver.Answer<TextFileLoadForm2D>(d =>
            {
                d.SelectedUnitNoX = 0; d.ScaleFactorX = 2e-3; d.SelectedUnitNoZ = 1; d.ScaleFactorZ = 1e-6;
                return DialogResult.OK;
            }));
            // PitchX is 2 steps of x times 2e-3, and MaxZ is 3 times 1e-6.
            Near(new[] { 4e-3, 3e-6 }, profile.data.PitchX, profile.data.MaxZ);
            // the next dialog starts with the factors chosen; cancelled, nothing opens
            double x = 0;
            // The next dialog starts with the X factor chosen before; cancelled, it opens no
            // window.
            Assert.Null(OpenAs(main, p, 8, FormDriver.Answer<TextFileLoadForm2D>(d => { x = d.ScaleFactorX; return DialogResult.Cancel; })));
            Near(new[] { 2e-3 }, x);
            // The answer sets only the Y factor; the test expects PitchX 2e-3 and Z scaled by
            // 1e-6, so the largest value, 6, becomes 6e-6.
            TopoContourForm table = (TopoContourForm)OpenAs(main, Write("t.txt", "1,2,3\r\n4,5,6\r\n"), 9,
                FormDriver.Answer<TextFileLoadForm3D>(d => { d.SelectedUnitNoY = 1; d.ScaleFactorY = 5e-6; return DialogResult.OK; }));
            Near(new[] { 2e-3, 5e-6, 6e-6 }, table.data.PitchX, table.data.PitchY, table.data.MaxZ);
            main.Close();
        }
    }
}

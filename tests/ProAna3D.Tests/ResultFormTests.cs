/*
 * Tests two result forms: one saves its gnuplot command text to a chosen file, and the other
 * copies a two-region height table to the clipboard. The clipboard test builds the data first,
 * then drives the form inside RunSta, copying twice with different output options, and compares
 * both texts.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuariVex.Data3D;
using QuariVex.Gnuplot;
using QuariVex.MyMath;
using Xunit;

namespace ProAna3D.Tests
{
    public class ResultFormTests
    {
        /// <summary>Runs a function on an STA thread, as forms and the clipboard need</summary>
        private static T RunSta<T>(Func<T> func)
        {
            // The lambda captures result and error; the worker thread writes them, and Join makes
            // those writes visible before they are read here.
            T result = default(T);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // An exception on the worker thread would otherwise not reach the test, so it is
                // stored and rethrown wrapped on the calling thread.
                try { result = func(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("STA thread failed", error);
            return result;
        }

        [Fact]
        public void ResultProcessForm01SavesTheGnuplotCommandsToTheChosenFile()
        {
            string path = Path.GetTempFileName();
            using (ResultProcessForm01 form = new ResultProcessForm01(new GnuplotLinker()))
            {
                form.MessageGnuplot = "reset\nplot \"-\" with boxes\n1e-06\t3\ne\n";
                form.Save(path);
                Assert.Equal(form.MessageGnuplot, File.ReadAllText(path));
            }
            File.Delete(path);
        }

        /// <summary>
        /// Analysis > Height: the result table of two regions is copied as the user sees it, with
        /// legends, and transposed without legends.
        /// </summary>
        [Fact]
        public void HeightResultTableIsCopiedAsShownAndTransposed()
        {
            // 3 x 2 points on a 1 um pitch, heights 1 to 6 um
            Data3DDouble data = new Data3DDouble(3, 2, 1e-6, 1e-6);
            // Region A's heights are 1 to 6 um, giving max 6, min 1, PV 5 and mean 3.5, with area
            // (3-1) x (2-1) intervals of 1 um = 2 um^2.
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 3; x++)
                    data[x, y] = (1 + x + 3 * y) * 1e-6;
            // Region B gets its statistics set directly, so its column shows these values in um,
            // e.g. 4e-12 m^2 appears as 4 um^2.
            ROIAnalInfo second = new ROIAnalInfo("B");
            second.ZMax = 2e-6; second.ZMin = -1e-6; second.ZPV = 3e-6; second.ZAve = 0.5e-6;
            second.NomLengthArea = 4e-12; second.Dimension = SurfDataDimension.Area;
            Unit um = new Unit(UnitPrefix.u, "m", 1);

            string[] copies = RunSta(() =>
            {
                HeightResultForm form = new HeightResultForm(
                    new ROIAnalInfo[] { new ROIAnalInfo("A", data), second }, um, um, 3);
                form.Title = "s1.suf";
                form.OutputFilenameChecked = false;
                form.OutputLegendChecked = true;
                form.OutputSwitchRowAndColumn = false;
                form.Show();
                form.ProAna3DMainFormCopyToClipboard(form, EventArgs.Empty);
                // The clipboard is read before the options change, because the second copy
                // replaces it.
                string first = Clipboard.GetText();
                form.OutputFilenameChecked = true;
                form.OutputLegendChecked = false;
                form.OutputSwitchRowAndColumn = true;
                form.ProAna3DMainFormCopyToClipboard(form, EventArgs.Empty);
                string last = Clipboard.GetText();
                form.Close();
                return new string[] { first, last };
            });

            Assert.Equal("\tA\tB\r\n" +
                "Z-Max.[um]\t6\t2\r\n" +
                "Z-Min.[um]\t1\t-1\r\n" +
                "Z-PV[um]\t5\t3\r\n" +
                "Z-Ave.[um]\t3.5\t0.5\r\n" +
                "Nom. Area[um^2]\t2\t4", copies[0]);
            // With the filename on, legends off and rows switched, the title comes first and each
            // region becomes one row of five values.
            Assert.Equal("s1.suf\r\n6\t1\t5\t3.5\t2\r\n2\t-1\t3\t0.5\t4", copies[1]);
        }
    }
}

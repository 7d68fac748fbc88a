using System;
using System.IO;
using System.Threading;
using QuariVex.Gnuplot;
using Xunit;

namespace ProAna3D.Tests
{
    public class GnuplotTests
    {
        /// <summary>
        /// GnuplotLinker starts gnuplot.exe in ProgramDir (the stand-in, which runs Debian's gnuplot),
        /// sends its Windows terminal set-up and then a plot; the plot comes out as a PNG file.
        /// </summary>
        [Fact]
        public void PlotSentThroughLinkerWritesImage()
        {
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string png = Path.Combine(Path.GetTempPath(), "ProAna3D.GnuplotTests.png");
            File.Delete(png);

            GnuplotLinker gpl = new GnuplotLinker();
            gpl.ProgramDir = Path.Combine(repo, "stubs", "gnuplot", "bin");
            Assert.True(gpl.Open());
            Assert.True(gpl.IsOpened);
            gpl.SendCommand("set terminal png");
            gpl.SendCommand("set output \"" + png + "\"");
            gpl.SendCommand("plot sin(x)");
            gpl.SendCommand("unset output");
            gpl.Close();
            Assert.False(gpl.IsOpened);

            for (int i = 0; i < 100 && !(File.Exists(png) && new FileInfo(png).Length > 0); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(png) && new FileInfo(png).Length > 0, "no image from gnuplot: " + png);
        }
    }
}

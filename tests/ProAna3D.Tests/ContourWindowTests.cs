using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuariVex.Data3D;
using QuariVex.SurfFile;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The contour window's menu jobs, run from the main window on a generated surface
    /// </summary>
    public class ContourWindowTests
    {
        [Fact]
        public void InversionOpensAWindowWithTheHeightsUpsideDown()
        {
            string file = Path.Combine(Path.GetTempPath(), "contour-bumps.sdf");
            Data3DDouble d = new Data3DDouble();
            d.GenerateEllpticParaboloidArray(41, 31, 1e-6, 1e-6, -5e-6, -5e-6, 0.0, 0, 10e-6, 3, 0, 10e-6, 2, -1e-6, true, false, true);
            new SurfFileHandler().Save(file, d);
            ProAna3DMainForm main = FormDriver.StartMainForm();
            TopoContourForm contour = (TopoContourForm)FormDriver.Open(main, file);
            Form inverted = FormDriver.NewChild(main, () => FormDriver.Click(contour, "Processing/Manipulation/Inversion"));
            Assert.Equal(-contour.data.MaxZ, ((TopoContourForm)inverted).data.MinZ, 12);
            main.Close();
        }
    }
}

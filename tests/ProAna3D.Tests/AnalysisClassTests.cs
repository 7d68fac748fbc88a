using System;
using QuariVex.Data3D;
using QuariVex.MyMath;
using Xunit;

namespace ProAna3D.Tests
{
    /// <summary>
    /// The analysis classes of QuariVex.MyMath that the contour and profile windows call
    /// </summary>
    public class AnalysisClassTests
    {
        private static readonly Unit Metre = new Unit(UnitPrefix.none, "m", 1);

        /// <summary>The first number after the tab of the line that starts with label</summary>
        private static double Value(string text, string label)
        {
            foreach (string line in text.Split('\n'))
            {
                if (line.StartsWith(label))
                {
                    return double.Parse(line.Split('\t')[1], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            throw new Exception(label + " not in\n" + text);
        }

        private static Data3DDouble Plane(int nX, int nY, double pitch, double a, double b)
        {
            Data3DDouble d = new Data3DDouble(nX, nY, pitch, pitch);
            for (int j = 0; j < nY; j++)
                for (int i = 0; i < nX; i++)
                    d[i, j] = a * i * pitch + b * j * pitch;
            d.FileName = "plane.dat";
            return d;
        }

        [Fact]
        public void DiscreteAreaAnalysisOfAParaboloidArrayFindsEachBumpAndItsRadius()
        {
            // 4 x 3 touching bumps of radius 0.5, one in each unit cell of a 4 x 3 area
            Data3DDouble d = new Data3DDouble();
            d.GenerateEllpticParaboloidArray(81, 61, 0.05, 0.05, -0.5, -0.5, 0.0,
                0.0, 1.0, 4, 0.0, 1.0, 3, -10.0, true, false, true);
            AsperityPitEvaluator evalu = new AsperityPitEvaluator(d);
            evalu.RadiusSigns = AsperityPitRadiusSigns.Plus;
            evalu.DoRemoveSummitOutOfRegion = true;
            string message;
            Assert.True(evalu.ExecuteEvaluation(out message));
            string text = evalu.ResultTextOutput(Metre, Metre, 6);
            Assert.Equal(12, Value(text, "Number"));
            Assert.Equal(0.5, Value(text, "R1["), 6);
            Assert.Equal(0.5, Value(text, "R2["), 6);
            Assert.Equal(0.0, Value(text, "Summit Height["), 6);
            Assert.Equal(1.0, Value(text, "Nearest Distance["), 6);

            // Without the ten cells at the edge, two bumps remain on their two unit cells
            evalu.DoRemoveEdgeRegin = true;
            Assert.True(evalu.ExecuteEvaluation(out message));
            text = evalu.ResultTextOutput(Metre, Metre, 6);
            Assert.Equal(2, Value(text, "Number"));
            Assert.Equal(1.0, Value(text, "Density["), 1);

            // A plane has no summit: the window offers a retry with the message
            AsperityPitEvaluator flat = new AsperityPitEvaluator(Plane(20, 20, 0.1, 0.0, 0.0));
            Assert.False(flat.ExecuteEvaluation(out message));
            Assert.NotEqual("", message);
        }

        [Fact]
        public void NayakSummitParametersFollowTheMomentsOfASinusoid()
        {
            // Profile z = sin(2 pi x): alpha = 1 and the peak density sqrt(m4/m2)/2pi is one a unit length
            Data3DDouble p = new Data3DDouble();
            p.GenerateSinusoidalProfile(1001, 0.01, 1.0, 1.0, 0.0);
            SummitParamFromMomentsByDifferential profile = new SummitParamFromMomentsByDifferential(p);
            Assert.True(profile.Calc());
            string text = profile.GetResultString(Metre, Metre);
            Assert.Equal(0.5, Value(text, "m0["), 2);
            Assert.Equal(1.0, Value(text, "Alpha"), 2);
            Assert.Equal(1.0, Value(text, "Peak Density["), 2);

            // Surface sin(2 pi x) sin(2 pi y): m2 = pi^2 in every direction; m4 = 4 pi^4 along the
            // axes and 8 pi^4 along the diagonals, so the summit density m4 / (6 sqrt3 pi m2) is
            // 2 pi / (3 sqrt3) from the axes and pi / sqrt3 from the eight neighbours
            Data3DDouble s = new Data3DDouble();
            s.GenerateOrthogonalSinusoidalArray(401, 401, 0.005, 0.005, 1.0, 1.0, 1.0, 0, 0);
            SummitParamFromMomentsByDifferential differential = new SummitParamFromMomentsByDifferential(s);
            Assert.True(differential.Calc());
            Assert.Equal(1.0, Value(differential.GetResultString(Metre, Metre), "Summit Density[") / (2 * Math.PI / (3 * Math.Sqrt(3))), 2);
            SummitParamFromMomentsByNeighboringPoints eight = new SummitParamFromMomentsByNeighboringPoints(s);
            Assert.True(eight.Calc());
            text = eight.GetResultString(Metre, Metre);
            Assert.Equal(1.0, Value(text, "m2") / (Math.PI * Math.PI), 2);
            Assert.Equal(1.0, Value(text, "Summit Density[") / (Math.PI / Math.Sqrt(3)), 2);

            // A flat surface has no moments: the window shows an error
            Assert.False(new SummitParamFromMomentsByNeighboringPoints(Plane(10, 10, 0.1, 0.0, 0.0)).Calc());
        }

        [Fact]
        public void TipOfRadiusOneOverAStepGivesTheKnownEnvelopeAndCompensation()
        {
            // Step of height 0.4 between x = 2.45 and x = 2.5 (pitch 0.05); tip radius 1
            Data3DDouble profile = new Data3DDouble(101, 1, 0.05, 0.0);
            Data3DDouble surface = new Data3DDouble(101, 21, 0.05, 0.05);
            for (int i = 0; i < 101; i++)
            {
                profile[i, 0] = i >= 50 ? 0.4 : 0.0;
                for (int j = 0; j < 21; j++)
                    surface[i, j] = profile[i, 0];
            }

            // Envelope: the rolling ball touches the floor and the top corner with its centre at
            // x = 2.5 - sqrt(1 - 0.6^2) = 1.7, and fills the foot of the step with its arc
            TipTopoProcess3D envelope = new TipTopoProcess3D(profile);
            envelope.TipGeometry.GenerateSphereTip(1.0);
            Assert.True(envelope.Envelope(false));
            Assert.Equal(1 - Math.Sqrt(1 - 0.55 * 0.55), envelope.TopoProcessed[45, 0], 9);
            Assert.Equal(0.0, envelope.TopoProcessed[20, 0], 9);
            Assert.Equal(0.4, envelope.TopoProcessed[60, 0], 9);
            Assert.Equal(-envelope.TopoProcessed[45, 0], envelope.TopoResidual[45, 0], 9);

            // Compensation: the top edge is rounded by the tip resting on the last floor point
            TipTopoProcess3D comp = new TipTopoProcess3D(surface);
            comp.TipGeometry.GenerateSphereTip(1.0);
            Assert.True(comp.TipCompensation(false));
            Assert.Equal(1 - Math.Sqrt(1 - 0.3 * 0.3), comp.TopoProcessed[55, 10], 9);
            Assert.Equal(0.4, comp.TopoProcessed[90, 10], 9);
            Assert.Equal(0.0, comp.TopoProcessed[20, 10], 9);
        }

        [Fact]
        public void TipAreaOfAParaboloidGrowsAsTwoPiRTimesDepth()
        {
            // Tip z = -(x^2 + y^2) / 2R with R = 1: the section at depth h has the area 2 pi R h
            Data3DDouble tip = new Data3DDouble();
            tip.GenerateEllpticParaboloidArray(101, 101, 0.02, 0.02, -1.0, -1.0, 0.0,
                0.0, 1.0, 1, 0.0, 1.0, 1, -10.0, true, false, true);
            AreaContactDepth[] areaConDeps = new AreaContactDepth[1];
            new TipAnalyzer(tip).HeightAreaAnalysis(ref areaConDeps, 0.1);
            // depths 0.1 ... 0.9: the corner cells lie 0.98 below the top
            Assert.Equal(9, areaConDeps.Length);
            Assert.Equal(0.2, areaConDeps[1].contactDepth, 9);
            Assert.Equal(2 * Math.PI * 0.2, areaConDeps[1].area, 1);
            Assert.Equal(2 * Math.PI * 0.4, areaConDeps[3].area, 1);
        }

        [Fact]
        public void SlopeOfAPlaneIsItsGradientEverywhere()
        {
            Data3DDouble plane = Plane(11, 7, 0.1, 0.3, 0.4);
            Slope3D slope3d = new Slope3D(plane);
            slope3d.Calc();
            for (int j = 0; j < 7; j++)
                for (int i = 0; i < 11; i++)
                    Assert.Equal(0.5, slope3d.SlopeData[i, j], 9);
            Assert.Equal("plane.dat", slope3d.SlopeData.FileName);
        }

        [Fact]
        public void HalvingThePitchOfAPlaneKeepsItAPlaneWithTwiceThePoints()
        {
            Data3DDouble plane = Plane(11, 6, 0.1, 2.0, 3.0);
            Data3DDouble fine = DataPitchChanger.Decrease(plane, 2, 2, DataPitchChangerInterpolationType.LinearInterpolation);
            Assert.Equal(21, fine.DataNumX);
            Assert.Equal(11, fine.DataNumY);
            Assert.Equal(0.05, fine.PitchX, 12);
            Assert.Equal(2.0 * 0.15 + 3.0 * 0.25, fine[3, 5], 9);
            Assert.Equal(2.0 * 1.0 + 3.0 * 0.5, fine[20, 10], 9);
            Assert.Equal("plane.dat", fine.FileName);

            Data3DDouble coarse = DataPitchChanger.Increase(fine, 2, 2);
            Assert.Equal(11, coarse.DataNumX);
            Assert.Equal(0.1, coarse.PitchY, 12);
            Assert.Equal(plane[7, 4], coarse[7, 4], 9);
        }
    }
}

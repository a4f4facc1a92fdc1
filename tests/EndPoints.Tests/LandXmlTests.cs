/*
 * Each test writes a small definition as text lines, parses and solves it through the host's
 * Definition, then checks the named outputs and messages of its components. A line of the form "v
 * = Component" creates a variable, "v.Input = value" sets a literal, and "v.Input <- w.Output"
 * wires one component's output into another's input. Run, Align, Sections and Surface build those
 * lines. Near, Through, Polyline and AssertMesh then compare the resulting geometry within fixed
 * tolerances. Licensing and two CommonVariablesXML flags are static state, so each test sets them
 * before solving, and WithSettings restores the flags afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EndPoints.Common;
using EndPoints.Host;
using Rhino.Geometry;
using Xunit;

namespace EndPoints.Tests
{
    // The five LandXML components run through the host's Definition on tests/data files. Expected
    // numbers are worked out by hand from the files (exact line/arc/clothoid geometry; profile
    // grades +3 %, -1 %, +2 %, parabola L 60 at PVI 80, sag circle R 2000 at PVI 180).
    public class LandXmlTests
    {
        /// <summary>
        /// Holds alignment A1 with profiles FG and EG, the surface EG_TIN and cross sections at
        /// stations 50 and 200.
        /// </summary>
        private static readonly string Sample = TestSupport.RepoPath("tests", "data", "sample-landxml.xml");
        /// <summary>
        /// Holds alignment B1 (with profile B1P), alignment C1 with a cubic spiral, and a grid
        /// surface made of quad faces.
        /// </summary>
        private static readonly string Rules = TestSupport.RepoPath("tests", "data", "landxml-rules.xml");
        /// <summary>
        /// Holds alignment H1 under a namespace that is not among the known headers, so it resolves
        /// only when Header names it.
        /// </summary>
        private static readonly string Custom = TestSupport.RepoPath("tests", "data", "landxml-header.xml");
        /// <summary>
        /// End station of A1: a 100 m line, plus an arc of R 200 through 30 degrees (200·π/6 =
        /// 104.7197551), plus a 60 m clothoid, gives 264.7197551.
        /// </summary>
        private const double EndA1 = 264.7197551;

        /// <summary>
        /// Joins the lines with "\n" so that each argument is one definition line, then solves the
        /// definition before returning it.
        /// </summary>
        private static Definition Run(params string[] lines)
        {
            // Must run before Parse and Solve, because the last test shows that without a licence
            // every component answers only "Error: License not available.".
            TestSupport.Licensed(true);
            Definition d = Definition.Parse(string.Join("\n", lines));
            d.Solve();
            return d;
        }

        // AligNames on a file, then CreateAlignment of one alignment/profile with extra literal lines.
        private static Definition Align(string file, string alignment, string profile, params string[] extra)
        {
            // Namespace is wired from AligNames rather than set literally, so CreateAlignment
            // receives the XMLInfo that AligNames detected from the file.
            var lines = new List<string> { "a = AligNames", "a.PathToXML = " + file, "c = CreateAlignment",
                "c.AlignmentNames = " + alignment, "c.ProfileNames = " + profile, "c.Namespace <- a.Namespace" };
            // Extra lines come after the wiring, so a test can add station windows such as
            // "c.StartSta = 50".
            lines.AddRange(extra);
            return Run(lines.ToArray());
        }

        /// <summary>
        /// Same pattern as Align, but for CreateCrossSections, which takes no profile name.
        /// </summary>
        private static Definition Sections(string file, string alignment, params string[] extra)
        {
            var lines = new List<string> { "a = AligNames", "a.PathToXML = " + file, "x = CreateCrossSections",
                "x.AlignmentNames = " + alignment, "x.Namespace <- a.Namespace" };
            lines.AddRange(extra);
            return Run(lines.ToArray());
        }

        /// <summary>
        /// SurfaceNames is wired, so every surface that SurfNames lists in the file is built.
        /// </summary>
        private static Definition Surface(string file, params string[] extra)
        {
            var lines = new List<string> { "s = SurfNames", "s.PathToXML = " + file, "m = CreateSurface",
                "m.SurfaceNames <- s.SurfaceNames", "m.Namespace <- s.Namespace" };
            lines.AddRange(extra);
            return Run(lines.ToArray());
        }

        /// <summary>
        /// Cast&lt;T&gt; unboxes each item, so a boxed value of another type (for example text
        /// instead of double) throws here rather than comparing unequal.
        /// </summary>
        private static List<T> Items<T>(Definition d, string variable, string output) => d.Output(variable, output).Cast<T>().ToList();

        private static void Near(Point3d p, double x, double y, double z, double tol = 1e-5)
        {
            // Plain Euclidean distance, so the tolerance applies to x, y and z together.
            Assert.True(p.DistanceTo(new Point3d(x, y, z)) < tol, $"expected ({x}, {y}, {z}), got {p}");
        }

        // The curve passes through (x, y, z).
        private static void Through(Curve c, double x, double y, double z, double tol = 1e-4)
        {
            // Through projects the point onto the curve and measures the gap, so it does not
            // depend on how the curve is parameterised.
            var p = new Point3d(x, y, z);
            Assert.True(c.ClosestPoint(p, out double t), "no closest point");
            Assert.True(c.PointAt(t).DistanceTo(p) < tol, $"curve misses ({x}, {y}, {z}) by {c.PointAt(t).DistanceTo(p)}");
        }

        // A polyline section: exactly these points in this order (offsets along the curve).
        private static void Polyline(Curve c, params double[] xyz)
        {
            var pts = new List<Point3d>();
            // The flat argument list is read in x, y, z triples, so its length must be a multiple
            // of three.
            for (int i = 0; i < xyz.Length; i += 3) pts.Add(new Point3d(xyz[i], xyz[i + 1], xyz[i + 2]));
            double along = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                // The distance along the curve is the running sum of the chord lengths, which
                // equals arc length only on straight segments, so this helper suits polylines
                // only. Repeated points add 0, which lets closed design sections revisit a corner.
                if (i > 0) along += pts[i - 1].DistanceTo(pts[i]);
                // Clamping the last lookup to the curve length keeps rounding in the sum from
                // asking for a point past the end.
                Near(c.PointAtLength(Math.Min(along, c.GetLength())), pts[i].X, pts[i].Y, pts[i].Z);
            }
            // The total length check rejects curves that have extra segments beyond the listed
            // points.
            Assert.Equal(along, c.GetLength(), 6);
        }

        private static void WithSettings(Action set, Action reset, Action test)
        {
            set();
            // The reset runs in finally, so a failing assertion cannot leave the static setting
            // changed for later tests.
            try { test(); } finally { reset(); }
        }

        // ---------------------------------------------------------------- one test per component

        [Fact]
        public void AligNames_ListsAlignmentProfilesStationsAndNamespace()
        {
            Definition d = Run("a = AligNames", "a.PathToXML = " + Sample);
            Assert.Empty(d.Messages("a"));
            Assert.Equal(new[] { "A1" }, Items<string>(d, "a", "AlignmentNames"));
            Assert.Equal(new[] { "FG", "EG" }, Items<string>(d, "a", "ProfileNames"));
            // declared as text outputs, filled with numbers
            Assert.Equal(new[] { 0.0, 0.0 }, d.Output("a", "StartSta").Select(o => Convert.ToDouble(o, CultureInfo.InvariantCulture)));
            // Both profiles report A1's full end station, one entry per profile.
            Assert.Equal(new[] { EndA1, EndA1 }, d.Output("a", "EndSta").Select(o => Convert.ToDouble(o, CultureInfo.InvariantCulture)));
            // The Namespace output is a single XMLInfo, and its _XNamespace shows which header was
            // matched.
            var info = Assert.IsType<EndPoints.Engine.XMLInfo>(d.Output("a", "Namespace").Single());
            Assert.Equal("http://www.landxml.org/schema/LandXML-1.2", info._XNamespace.NamespaceName);
            // an alignment without profiles keeps its branch in every output
            string file = System.IO.Path.Combine(TestSupport.TempFolder(), "no-profile.xml");
            // The test copy gains a profile-less alignment E0 before B1, giving three alignments
            // in the file.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(Rules).Replace("<Alignment name=\"B1\"", "<Alignment name=\"E0\" length=\"10\" staStart=\"0\"/>\n    <Alignment name=\"B1\""));
            d = Run("a = AligNames", "a.PathToXML = " + file);
            foreach (string output in new[] { "ProfileNames", "StartSta", "EndSta" })
            {
                // Each output keeps one branch per alignment, {0} to {2}, so the branches stay
                // index-aligned even where E0 contributes no items.
                Assert.Equal(new[] { "{0}", "{1}", "{2}" }, d.OutputTree("a", output).Paths.Select(p => p.ToString()));
            }
        }

        [Fact]
        public void CreateAlig_SampleHorizontalVerticalAnd3D()
        {
            // Wiring every list at once solves both profiles of A1 over their full station ranges.
            Definition d = Run("a = AligNames", "a.PathToXML = " + Sample, "c = CreateAlignment",
                "c.AlignmentNames <- a.AlignmentNames", "c.ProfileNames <- a.ProfileNames",
                "c.StartSta <- a.StartSta", "c.EndSta <- a.EndSta", "c.Namespace <- a.Namespace");
            Assert.Empty(d.Messages("c"));
            // horizontal: line 100 m east, ccw arc R 200 (30 deg), clothoid R 200 -> INF L 60 (profile 0 only)
            List<Curve> xy = Items<Curve>(d, "c", "AlignmentXY");
            // There are three horizontal elements, not six, because the horizontal curves are
            // emitted once rather than once per profile.
            Assert.Equal(3, xy.Count);
            Near(xy[0].PointAtStart, 1000, 2000, 0); Near(xy[0].PointAtEnd, 1100, 2000, 0);
            // The arc centre is (1100, 2200). After 30 degrees counter-clockwise from due south,
            // the end is (1100 + 200 sin 30°, 2200 − 200 cos 30°) = (1200, 2026.7949192).
            Near(xy[1].PointAtEnd, 1200, 2026.7949192, 0);
            // The arc length is R·angle = 200·π/6.
            Assert.Equal(104.7197551, xy[1].GetLength(), 5);
            // This is the arc midpoint at 15 degrees: 1100 + 200 sin 15° = 1151.7638090 and 2200 −
            // 200 cos 15° = 2006.8148347.
            Through(xy[1], 1151.7638090, 2006.8148347, 0);
            Near(xy[2].PointAtEnd, 1248.6579075, 2061.7979793, 0);
            Through(xy[2], 1221.165875, 2040.599412, 0, 1e-3); // 25.28 m into the clothoid
            // 3D: FG at {0;0}, EG at {0;1}; Z = profile elevation at the station
            List<Curve> c3 = Items<Curve>(d, "c", "Alignment3D");
            // There is one 3D curve per profile.
            Assert.Equal(2, c3.Count);
            // The end elevation follows the last FG grade: 101.4 at PVI 180, plus
            // 0.02·(264.7197551 − 180) = 103.0943951.
            Near(c3[0].PointAtStart, 1000, 2000, 100); Near(c3[0].PointAtEnd, 1248.6579075, 2061.7979793, 103.0943951);
            // Station 50 is still on the +3 % grade (100 + 1.5), exactly where the parabola of L
            // 60 around PVI 80 begins.
            Through(c3[0], 1050, 2000, 101.5, 1e-3);
            // Station 80, the parabola's PVI, sits at 101.5 + 0.03·30 − 0.04·30²/120 = 102.1.
            Through(c3[0], 1080, 2000, 102.1, 1e-3);
            // Station 180 is 80 m along the arc, at 0.4 rad: x = 1100 + 200 sin 0.4. Its z comes
            // from the sag circle.
            Through(c3[0], 1177.8836685, 2015.7878012, 101.6249789, 1e-3);
            Through(c3[0], 1195.885108, 2024.483488, 101.8249789, 1e-3);
            // Station 230, 25.28 m into the clothoid, lies on the final grade: 101.4 + 0.02·50 =
            // 102.4.
            Through(c3[0], 1221.165875, 2040.599412, 102.4, 1e-3);
            // The EG 3D curve at station 200 takes its elevation from the EG profile, not from FG.
            Through(c3[1], 1195.885108, 2024.483488, 101.4, 1e-3);
            Assert.Equal(new[] { 0.0, 0.0 }, Items<double>(d, "c", "StartSta"));
            Assert.Equal(new[] { EndA1, EndA1 }, Items<double>(d, "c", "EndSta"));
            // Every Difference value must stay within ±1e-3.
            Assert.All(Items<double>(d, "c", "Difference"), v => Assert.True(Math.Abs(v) < 1e-3, "Difference " + v));
            // vertical in XZ: FG line, parabola, line, arc, line; EG one polyline
            List<Curve> prof = Items<Curve>(d, "c", "Profile");
            // The count is six: five FG elements plus one EG polyline, all in the XZ plane with
            // station as x.
            Assert.Equal(6, prof.Count);
            Near(prof[0].PointAtStart, 0, 0, 100); Near(prof[4].PointAtEnd, EndA1, 0, 103.0943951);
            Near(prof[5].PointAtStart, 0, 0, 99.9); Near(prof[5].PointAtEnd, EndA1, 0, 101.8);
        }

        [Fact]
        public void SurfNames_ListsSurfaces()
        {
            Definition d = Run("s = SurfNames", "s.PathToXML = " + Sample);
            Assert.Empty(d.Messages("s"));
            Assert.Equal(new[] { "EG_TIN" }, Items<string>(d, "s", "SurfaceNames"));
            Assert.IsType<EndPoints.Engine.XMLInfo>(d.Output("s", "Namespace").Single());
        }

        [Fact]
        public void CreateSurface_TinMeshAndBreakline()
        {
            // Runs with the default settings, under which the sixth TIN point at (1300, 2030) and
            // its face are dropped.
            Definition d = Surface(Sample);
            Assert.Empty(d.Messages("m"));
            Mesh mesh = Items<Mesh>(d, "m", "Surface").Single();
            // Face strings are 1-based positions in the vertex list above, written in the mesh's
            // own vertex order.
            AssertMesh(mesh, new[] { "990 1980 99.8", "1270 1980 100.6", "1270 2080 102.4", "990 2080 100.9", "1130 2030 101.2" },
                "1 2 5", "2 3 5", "3 4 5", "4 1 5");
            Curve bl = Items<Curve>(d, "m", "Breaklines").Single();
            // The breakline vertices coincide in XY with A1's start, its line end and its arc end.
            Polyline(bl, 1000, 2000, 100.2, 1100, 2000, 100.8, 1200, 2026.7949192, 101.3);
        }

        [Fact]
        public void CreateCrossSections_GroundAndDesignAcrossTheAlignment()
        {
            Definition d = Run("a = AligNames", "a.PathToXML = " + Sample, "x = CreateCrossSections",
                "x.AlignmentNames <- a.AlignmentNames", "x.Namespace <- a.Namespace");
            Assert.Empty(d.Messages("x"));
            // The stations come from the ground sections in the file and are not sampled along the
            // alignment.
            Assert.Equal(new[] { 50.0, 200.0 }, Items<double>(d, "x", "CrossSectionsStationings"));
            // The expected strings pair a section name with its description as "name -
            // description", and a name stands alone when there is no description.
            Assert.Equal(new[] { "XS-050 - start of crest curve", "XS-200" }, Items<string>(d, "x", "SectionCurveNames"));
            List<Curve> ground = Items<Curve>(d, "x", "CrossSectionsCurves");
            // sta 50 on the line heading east: offset o -> (1050, 2000 - o)
            Polyline(ground[0], 1050, 2012, 100.9, 1050, 2006, 101.1, 1050, 2000, 101.3, 1050, 1994, 101.2, 1050, 1988, 101);
            // sta 200 on the arc, heading 0.5 rad: offset o -> P + o (sin 0.5, -cos 0.5)
            Polyline(ground[1], 1190.1320013, 2035.0144784, 101.2, 1193.0085545, 2029.7489830, 101.35, 1195.8851077, 2024.4834876, 101.45,
                1198.7616610, 2019.2179923, 101.5, 1201.6382142, 2013.9524969, 101.6);
            // Design sections are reported at the same two stations as the ground sections.
            Assert.Equal(new[] { 50.0, 200.0 }, Items<double>(d, "x", "DesignCrossSectionsStationings"));
            // There are three design curves: two at station 50 and one at station 200.
            Assert.Equal(new[] { "Pavement - top of pavement", "RightSlope - cut/fill slope", "Pavement" }, Items<string>(d, "x", "DesignSectionCurveNames"));
            List<Curve> design = Items<Curve>(d, "x", "DesignCrossSectionsCurves");
            Assert.Equal(3, design.Count);
            // At station 200 the offsets are ±3.5 m: 3.5 sin 0.5 = 1.6779895 off the centre x
            // 1195.8851077. The section runs from top left over the crown to top right, down 0.4
            // m, back across, and up to close.
            Polyline(design[2], 1194.2071183, 2027.5550266, 101.755, 1195.8851077, 2024.4834876, 101.825, 1197.5630971, 2021.4119487, 101.755,
                1197.5630971, 2021.4119487, 101.355, 1194.2071183, 2027.5550266, 101.355, 1194.2071183, 2027.5550266, 101.755);
        }

        // ---------------------------------------------------------------- header detection

        [Fact]
        public void Header_GivenHeaderNotInFileFallsBackToKnownOnes()
        {
            // LandXML-2.0 does not occur in the sample, so detection falls back to the 1.2
            // namespace actually in the file.
            Definition d = Run("a = AligNames", "a.PathToXML = " + Sample, "a.Header = http://www.landxml.org/schema/LandXML-2.0");
            Assert.Empty(d.Messages("a"));
            Assert.Equal(new[] { "A1" }, Items<string>(d, "a", "AlignmentNames"));
            // The reported namespace is the file's own namespace, not the Header that was given.
            Assert.Equal("http://www.landxml.org/schema/LandXML-1.2", ((EndPoints.Engine.XMLInfo)d.Output("a", "Namespace").Single())._XNamespace.NamespaceName);
        }

        [Fact]
        public void Header_GivenHeaderOutsideKnownOnesIsUsed()
        {
            // A header outside the known set is accepted when it matches the file.
            Definition d = Run("a = AligNames", "a.PathToXML = " + Custom, "a.Header = http://example.com/landxml-custom");
            Assert.Empty(d.Messages("a"));
            Assert.Equal(new[] { "H1" }, Items<string>(d, "a", "AlignmentNames"));
        }

        [Fact]
        public void Header_NoKnownHeaderGivesMessage()
        {
            // With no Header and an unknown namespace, AligNames and SurfNames each fail alone and
            // produce no names.
            Definition d = Run("a = AligNames", "a.PathToXML = " + Custom, "s = SurfNames", "s.PathToXML = " + Custom);
            Assert.Equal(new[] { "Error: Missing or unknown header." }, d.Messages("a"));
            Assert.Empty(d.Output("a", "AlignmentNames"));
            Assert.Equal(new[] { "Error: Missing or unknown header." }, d.Messages("s"));
        }

        // ---------------------------------------------------------------- horizontal geometry
        // B1 (staStart 1000): line 50 m north, clothoid INF -> R 100 cw L 40, cw arc R 100 0.3 rad,
        // clothoid R 100 -> INF cw L 40 (coordinates by numeric integration of the clothoid).

        private static List<Curve> B1Horizontal()
        {
            // Profile B1P is needed only to satisfy CreateAlignment; these tests read only the XY
            // output.
            Definition d = Align(Rules, "B1", "B1P");
            Assert.Empty(d.Messages("c"));
            List<Curve> xy = Items<Curve>(d, "c", "AlignmentXY");
            // There are four elements: the line, the entry clothoid, the arc and the exit
            // clothoid.
            Assert.Equal(4, xy.Count);
            return xy;
        }

        [Fact]
        public void Horizontal_LineNorth()
        {
            Curve line = B1Horizontal()[0];
            Near(line.PointAtStart, 3000, 5000, 0); Near(line.PointAtEnd, 3000, 5050, 0);
            // A straight line should match its length to 9 decimals, while the clothoids below get
            // only 3.
            Assert.Equal(50, line.GetLength(), 9);
        }

        [Fact]
        public void Horizontal_ClothoidInfToR()
        {
            Curve spiral = B1Horizontal()[1];
            Near(spiral.PointAtStart, 3000, 5050, 0); Near(spiral.PointAtEnd, 3002.6590573, 5089.8402960, 0);
            Through(spiral, 3000.3332738, 5069.9950006, 0, 1e-3); // 20 m in: lateral s^3/(6RL) = 0.333 m to the right
            // The clothoid is checked to 3 decimals only, looser than the straight elements.
            Assert.Equal(40, spiral.GetLength(), 3);
        }

        [Fact]
        public void Horizontal_ArcClockwise()
        {
            Curve arc = B1Horizontal()[2];
            // The arc begins exactly where the entry clothoid ends, so the elements join without a
            // gap.
            Near(arc.PointAtStart, 3002.6590573, 5089.8402960, 0); Near(arc.PointAtEnd, 3012.9074589, 5117.9159168, 0);
            // The arc length is R·angle = 100·0.3 = 30.
            Assert.Equal(30, arc.GetLength(), 5);
            Through(arc, 3006.7284438, 5104.2631437, 0);
        }

        [Fact]
        public void Horizontal_ClothoidRToInf()
        {
            // The exit clothoid begins at the arc end and runs to the alignment end at station
            // 1160.
            Curve spiral = B1Horizontal()[3];
            Near(spiral.PointAtStart, 3012.9074589, 5117.9159168, 0); Near(spiral.PointAtEnd, 3036.5395231, 5150.1004677, 0);
            Through(spiral, 3023.9132919, 5134.5927468, 0, 1e-3);
            Assert.Equal(40, spiral.GetLength(), 3);
        }

        [Fact]
        public void Horizontal_NonClothoidSpiralGivesMessage()
        {
            Definition d = Align(Rules, "C1", "C1P");
            // The unsupported spiral yields a Remark rather than an Error.
            Assert.Equal(new[] { "Remark: C1 spiral type cubic is not implemented." }, d.Messages("c"));
            // A single unsupported element leaves C1 with no XY curves and no 3D curves at all.
            Assert.Empty(d.Output("c", "Alignment3D"));
            Assert.Empty(d.Output("c", "AlignmentXY"));
        }

        // ---------------------------------------------------------------- vertical geometry

        [Fact]
        public void Profile_ParaCurve()
        {
            // Index 1 is the second FG element, the parabola, since index 0 is the +3 % line.
            Curve para = Items<Curve>(Align(Sample, "A1", "FG"), "c", "Profile")[1];
            // The parabola runs from PVI 80 ± L/2 = 50 to 110. The end is at 102.4 − 0.01·30 =
            // 102.1.
            Near(para.PointAtStart, 50, 0, 101.5); Near(para.PointAtEnd, 110, 0, 102.1);
            Through(para, 80, 0, 102.1);            // z = 101.5 + 0.03 x - 0.04 x^2 / 120
            // At 50 m into the parabola: 101.5 + 1.5 − 0.04·2500/120 = 102.1666667.
            Through(para, 100, 0, 102.1666667);
        }

        [Fact]
        public void Profile_CircCurve()
        {
            Curve circ = Items<Curve>(Align(Sample, "A1", "FG"), "c", "Profile")[3];
            // tangent length R tan(delta/2) = 29.9977 m from PVI 180 along -1 % and +2 %
            Near(circ.PointAtStart, 150.0022497, 0, 101.6999775); Near(circ.PointAtEnd, 209.9932521, 0, 101.9998650);
            // The arc length is R·(atan 0.02 + atan 0.01) = 2000·0.0299970 = 59.994, slightly
            // shorter than the 60 m tangent span.
            Assert.Equal(59.9940013, circ.GetLength(), 5);
            Through(circ, 180, 0, 101.6249789);     // centre (170.0012497, 2101.599985)
            Through(circ, 200, 0, 101.8249789);
        }

        // ---------------------------------------------------------------- station windows

        [Fact]
        public void Window_InsideNarrowsThe3DAlignment()
        {
            // The window lines set StartSta and EndSta literally instead of wiring them.
            Definition d = Align(Sample, "A1", "FG", "c.StartSta = 50", "c.EndSta = 200");
            Assert.Empty(d.Messages("c"));
            Curve c3 = Items<Curve>(d, "c", "Alignment3D").Single();
            // The trimmed ends match the full 3D curve at stations 50 (z 101.5) and 200.
            Near(c3.PointAtStart, 1050, 2000, 101.5, 1e-4); Near(c3.PointAtEnd, 1195.885108, 2024.483488, 101.8249789, 1e-4);
            // The reported window echoes the requested stations when they lie inside the range.
            Assert.Equal(50.0, Items<double>(d, "c", "StartSta").Single());
            Assert.Equal(200.0, Items<double>(d, "c", "EndSta").Single());
        }

        [Fact]
        public void Window_InvertedIsRemoved()
        {
            // An inverted window is discarded rather than swapped, so the full range 0 to
            // 264.7197551 comes back.
            Definition d = Align(Sample, "A1", "FG", "c.StartSta = 200", "c.EndSta = 50");
            Assert.Equal(new[] { "Remark: A1 end stationing is lower then start stationing!! Defined start and end stationing was removed. Check user defined star/end stationing." }, d.Messages("c"));
            Assert.Equal(0.0, Items<double>(d, "c", "StartSta").Single());
            Assert.Equal(EndA1, Items<double>(d, "c", "EndSta").Single());
        }

        [Fact]
        public void Window_OutsideIsClamped()
        {
            // Each out-of-range end produces its own Remark and is reset to the alignment limit.
            Definition d = Align(Sample, "A1", "FG", "c.StartSta = -10", "c.EndSta = 300");
            Assert.Equal(new[] { "Remark: A1 start stationing is out of range and was changed. Check start stationing of vertical (profile) and horizontal curves.",
                "Remark: A1 end stationing is out of range and was changed. Check end stationing of vertical (profile) and horizontal curves." }, d.Messages("c"));
            Assert.Equal(0.0, Items<double>(d, "c", "StartSta").Single());
            Assert.Equal(EndA1, Items<double>(d, "c", "EndSta").Single());
        }

        [Fact]
        public void Window_StartPastTheProfileEndIsRemoved()
        {
            // B1 runs 1000..1160, its profile B1P ends at 1150: the 3D range ends at 1150
            Definition d = Align(Rules, "B1", "B1P", "c.StartSta = 1155");
            // The requested start of 1155 exceeds the profile end of 1150, so it is treated like
            // an inverted window and both limits are dropped.
            Assert.Equal(new[] { "Remark: B1 end stationing is lower then start stationing!! Defined start and end stationing was removed. Check user defined star/end stationing." }, d.Messages("c"));
            Curve c3 = Items<Curve>(d, "c", "Alignment3D").Single();
            Near(c3.PointAtStart, 3000, 5000, 50, 1e-4);
            Near(c3.PointAtEnd, 3030.1293149, 5142.4253232, 51.5, 1e-3); // 30 m into the last clothoid
            // The end is taken from the profile, 1150, and not from the alignment end of 1160.
            Assert.Equal(1150.0, Items<double>(d, "c", "EndSta").Single());
        }

        [Fact]
        public void Window_CrossSectionsBetweenStations()
        {
            // Only sections inside 100 to 300 remain, which drops station 50.
            Definition d = Sections(Sample, "A1", "x.StartSta = 100", "x.EndSta = 300");
            Assert.Empty(d.Messages("x"));
            Assert.Equal(new[] { 200.0 }, Items<double>(d, "x", "CrossSectionsStationings"));
            Assert.Equal(new[] { 200.0 }, Items<double>(d, "x", "DesignCrossSectionsStationings"));
        }

        [Fact]
        public void Window_CrossSectionsInvertedIsSwitched()
        {
            // Unlike CreateAlignment, CreateCrossSections swaps an inverted window, with a
            // Warning, and keeps 0 to 100.
            Definition d = Sections(Sample, "A1", "x.StartSta = 100", "x.EndSta = 0");
            Assert.Equal(new[] { "Warning: Alignment A1 start stationing > end stationing. Stationings was switched." }, d.Messages("x"));
            Assert.Equal(new[] { 50.0 }, Items<double>(d, "x", "CrossSectionsStationings"));
        }

        // ---------------------------------------------------------------- surfaces

        private static void AssertMesh(Mesh mesh, string[] vertices, params string[] faces)
        {
            // Vertices are matched by coordinates within 1e-9, so the mesh's internal vertex order
            // does not matter.
            Point3d[] v = mesh.Vertices.ToPoint3dArray();
            Assert.Equal(vertices.Length, v.Length);
            Func<string, Point3d> P = s => { double[] n = s.Split(' ').Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray(); return new Point3d(n[0], n[1], n[2]); };
            // This maps a mesh vertex to its 1-based position in the expected list, or to 0 when
            // FindIndex returns −1.
            Func<int, int> id = i => Array.FindIndex(vertices, s => P(s).DistanceTo(v[i]) < 1e-9) + 1;
            // Together with the count check above, this requires the mesh to hold exactly the
            // listed points.
            Assert.All(Enumerable.Range(0, v.Length), i => Assert.True(id(i) > 0, "unexpected vertex " + v[i]));
            var got = new List<string>();
            for (int f = 0; f < mesh.Faces.Count; f++)
            {
                MeshFace face = mesh.Faces[f];
                // Triangles give three ids and quads four, so face shape is checked too.
                var ids = new List<int> { id(face.A), id(face.B), id(face.C) };
                if (face.IsQuad) ids.Add(id(face.D));
                got.Add(string.Join(" ", ids));
            }
            // Sorting ignores face order but keeps each face's vertex order, so a rotated or
            // reversed face would fail.
            Assert.Equal(faces.OrderBy(s => s), got.OrderBy(s => s));
        }

        [Fact]
        public void Surface_InvisibleFaceKeptWhenSettingOff()
        {
            // Clearing ignoreInvisible keeps the face marked invisible. True is restored
            // afterwards because the other tests expect it.
            WithSettings(() => CommonVariablesXML.ignoreInvisible = false, () => CommonVariablesXML.ignoreInvisible = true, () =>
            {
                Mesh mesh = Items<Mesh>(Surface(Sample), "m", "Surface").Single();
                // The sixth point and face 2 6 3 appear only with this setting off.
                AssertMesh(mesh, new[] { "990 1980 99.8", "1270 1980 100.6", "1270 2080 102.4", "990 2080 100.9", "1130 2030 101.2", "1300 2030 101.5" },
                    "1 2 5", "2 3 5", "3 4 5", "4 1 5", "2 6 3");
            });
        }

        [Fact]
        public void Surface_GridQuadFaces()
        {
            Definition d = Surface(Rules);
            Assert.Empty(d.Messages("m"));
            // The two grid quads share edge 2–5, and each runs counter-clockwise in XY.
            AssertMesh(Items<Mesh>(d, "m", "Surface").Single(),
                new[] { "0 0 10", "10 0 11", "20 0 12", "0 10 10.5", "10 10 11.5", "20 10 12.5" }, "1 2 5 4", "2 3 6 5");
        }

        [Fact]
        public void Surface_BoundaryKeepsFacesInside()
        {
            // the rectangle holds points 1, 2 and 5 only: face 1 2 5 is kept
            Definition d = Surface(Sample, "m.Boundary = polyline 980 1970 0 1280 1970 0 1280 2040 0 980 2040 0 980 1970 0");
            Assert.Empty(d.Messages("m"));
            // Dropping the two outer points renumbers the centre point to 3.
            AssertMesh(Items<Mesh>(d, "m", "Surface").Single(), new[] { "990 1980 99.8", "1270 1980 100.6", "1130 2030 101.2" }, "1 2 3");
        }

        [Fact]
        public void Surface_BrepsWhenMeshIsOff()
        {
            // With mesh off, the surface comes out as Breps instead of a mesh, and it is restored
            // for the other tests.
            WithSettings(() => CommonVariablesXML.mesh = false, () => CommonVariablesXML.mesh = true, () =>
            {
                Definition d = Surface(Sample);
                List<Brep> breps = Items<Brep>(d, "m", "Surface");
                // There is one Brep per visible TIN face, so the count is four.
                Assert.Equal(4, breps.Count);
                BoundingBox box = BoundingBox.Empty;
                foreach (Brep b in breps) box.Union(b.GetBoundingBox(true));
                // The union box spans the same five visible points as the mesh test.
                Near(box.Min, 990, 1980, 99.8); Near(box.Max, 1270, 2080, 102.4);
                Assert.Single(d.Output("m", "Breaklines"));
            });
        }

        // ---------------------------------------------------------------- cross-section points

        [Fact]
        public void CrossSection_OffsetElevationPointsClosed()
        {
            // Index 0 is the station-50 pavement. On the east-running line, offset o maps to y =
            // 2000 − o.
            Curve pavement = Items<Curve>(Sections(Sample, "A1"), "x", "DesignCrossSectionsCurves")[0];
            Assert.True(pavement.IsClosed);
            // The shape is ±3.5 m with a −2 % crossfall (101.5 − 0.07) and a 0.4 m thickness,
            // ending at its first point.
            Polyline(pavement, 1050, 2003.5, 101.43, 1050, 2000, 101.5, 1050, 1996.5, 101.43, 1050, 1996.5, 101.03, 1050, 2003.5, 101.03, 1050, 2003.5, 101.43);
        }

        [Fact]
        public void CrossSection_SlopeDistancePointsStartAtOuterPoint()
        {
            // outer point (3.5, 101.43); -50 % over 4 m -> (7.5, 99.43); 0 % over 1.5 m -> (9, 99.43); then (12, 101)
            Curve slope = Items<Curve>(Sections(Sample, "A1"), "x", "DesignCrossSectionsCurves")[1];
            // The slope points start from the pavement's outer corner, not from the centreline.
            Polyline(slope, 1050, 1996.5, 101.43, 1050, 1992.5, 99.43, 1050, 1991, 99.43, 1050, 1988, 101);
        }

        [Fact]
        public void CrossSection_DesignContainerAndStartStation()
        {
            // B1 starts at station 1000 and heads north: sta 1020 lies at (3000, 5020), offsets go east
            Definition d = Sections(Rules, "B1");
            Assert.Empty(d.Messages("x"));
            // The ground section spans offsets −5 to +5. Since B1 heads north, these map to x =
            // 2995 and x = 3005.
            Polyline(Items<Curve>(d, "x", "CrossSectionsCurves").Single(), 2995, 5020, 50.1, 3005, 5020, 50.3);
            // The design section spans ±2 m and is level at 50.25.
            Polyline(Items<Curve>(d, "x", "DesignCrossSectionsCurves").Single(), 2998, 5020, 50.25, 3002, 5020, 50.25);
            Assert.Equal(new[] { "Top" }, Items<string>(d, "x", "DesignSectionCurveNames"));
        }

        [Fact]
        public void ExampleDefinition_SolvesWithoutMessages()
        {
            // The example uses repo-relative data paths, and these are rewritten to absolute ones
            // so it solves from the test working directory.
            string text = System.IO.File.ReadAllText(TestSupport.RepoPath("example", "definitions", "landxml.txt"))
                .Replace("tests/data/", TestSupport.RepoPath("tests", "data") + "/");
            TestSupport.Licensed(true);
            Definition d = Definition.Parse(text);
            d.Solve();
            // Every variable in the example must solve with no message of any kind.
            Assert.All(d.Variables, v => Assert.Empty(d.Messages(v)));
            Assert.Equal(2, d.Output("c", "Alignment3D").Count);
            Assert.Equal(3, d.Output("x", "DesignCrossSectionsCurves").Count);
            Assert.Single(d.Output("m", "Surface"));
        }

        [Fact]
        public void Licence_EveryLandXmlComponentAnswersWithoutLicence()
        {
            // This global stays off until the next Run or Licensed(true).
            TestSupport.Licensed(false);
            Definition d = Definition.Parse("a = AligNames\na.PathToXML = " + Sample + "\ns = SurfNames\ns.PathToXML = " + Sample
                + "\nc = CreateAlignment\nc.AlignmentNames = A1\nc.ProfileNames = FG\nc.Namespace = x"
                + "\nm = CreateSurface\nm.SurfaceNames = EG_TIN\nm.Namespace = x\nx = CreateCrossSections\nx.AlignmentNames = A1\nx.Namespace = x");
            d.Solve();
            foreach (string v in new[] { "a", "s", "c", "m", "x" })
            {
                // Each component answers with exactly the licence error, even CreateAlignment,
                // CreateSurface and CreateCrossSections, which were given no real namespace.
                Assert.Equal(new[] { "Error: License not available." }, d.Messages(v));
            }
        }
    }
}

/*
 * Each test turns a definition text into a solved `Definition`: either an example file rewritten
 * by `Example`, or lines joined in place. `Export` then checks the write and release cycle and
 * returns the file text. `Line` finds the single matching entity line and returns its `#id`, and
 * later patterns embed those ids, so each relationship is checked by reference rather than by name
 * alone. `CommonParts` applies the checks shared by every schema after each schema test has found
 * its own wall and superstructure ids. The static `facilityPartByPath` flag is shared process
 * state, so the test that sets it resets it in `finally`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EndPoints.Engine;
using EndPoints.Host;
using Xunit;

namespace EndPoints.Tests
{
    // IFCExport, its obsolete version and IFCElementAssembly through the host's runner, on the
    // example definitions (example/definitions/ifc-export.txt, element-assembly.txt) with the
    // directory moved to a temp folder. Export true writes the file; solved again with Export
    // false the component outputs its path and shows the export's messages.
    public class IfcExportTests
    {
        /// <summary>
        /// Rewrites the example's relative LandXML path and its `out/` directory to real locations,
        /// then applies `replace` as (old, new) pairs before parsing and solving once.
        /// </summary>
        private static Definition Example(string file, string dir, params string[] replace)
        {
            TestSupport.Licensed(true);
            string text = File.ReadAllText(TestSupport.RepoPath("example", "definitions", file))
                .Replace("tests/data/sample-landxml.xml", TestSupport.RepoPath("tests", "data", "sample-landxml.xml"))
                .Replace("Directory = out/", "Directory = " + dir + Path.DirectorySeparatorChar);
            // The index steps by two, so `("IFCSchema : IFC 4.3", "IFCSchema : IFC 2x3")` counts
            // as one pair: `replace[0]` is searched for and `replace[1]` replaces it.
            for (int i = 0; i < replace.Length; i += 2)
            {
                // Each old text must occur in the example, so a test cannot pass on an untouched
                // definition, for example by exporting the example's own schema when another was
                // asked for.
                Assert.Contains(replace[i], text);
                text = text.Replace(replace[i], replace[i + 1]);
            }
            Definition d = Definition.Parse(text);
            d.Solve();
            return d;
        }

        // Exports, releases the button and reads the written file back.
        private static string Export(Definition d, string variable, string expectedPath)
        {
            // Right after a solve with Export true, the message starts with `Done.` and the File
            // path output is still empty; the path appears only after the button is released.
            Assert.StartsWith("Done.", d.Component(variable).Message);
            Assert.Empty(d.Output(variable, "File path"));
            // Setting Export to false solves again; the output must then hold exactly the expected
            // path, and no message may start with `Error`.
            d.Set(variable, "Export", "false");
            Assert.Equal(new object[] { expectedPath }, d.Output(variable, "File path"));
            Assert.DoesNotContain(d.Messages(variable), m => m.StartsWith("Error"));
            return File.ReadAllText(expectedPath);
        }

        // The entity id ("#12") of the one DATA line holding every part.
        private static string Line(string ifc, params string[] parts)
        {
            // A line matches only if it contains every part, and exactly one line must match;
            // otherwise the returned id would be ambiguous, and the failure text reports the count
            // and the parts.
            List<string> lines = ifc.Split('\n').Where(l => parts.All(p => l.Contains(p))).ToList();
            Assert.True(lines.Count == 1, lines.Count + " lines with " + string.Join(" ", parts));
            // The id is everything before the first `=`, e.g. `#12` from `#12=IFCWALL(...`.
            // Callers wrap it as `(#12)` or `#12,` to pin its position in a reference list.
            return lines[0].Substring(0, lines[0].IndexOf('='));
        }

        // What every schema writes for ifc-export.txt: the element with its material, property set,
        // style and layer, the group and system of both free elements, the assembly of two members.
        private static void CommonParts(string ifc, string wall, string assemblyPart)
        {
            // A leading `=` in a pattern (as in `=IFCSITE(`) matches only the entity that a line
            // declares, not the same text appearing elsewhere on a line.
            Line(ifc, "IFCPROJECT(", "'EndPoints example'");
            Line(ifc, "=IFCSITE(");
            string material = Line(ifc, "IFCMATERIAL('Concrete C30/37'");
            // `(wall)` requires the wall to be the only related object, and the line must also
            // reference the material id found just before.
            Line(ifc, "IFCRELASSOCIATESMATERIAL(", "(" + wall + ")", material);
            string single = Line(ifc, "IFCPROPERTYSINGLEVALUE('LoadBearing','Single value',IFCBOOLEAN(.T.),$)");
            string pset = Line(ifc, "IFCPROPERTYSET(", "'Pset_WallCommon'", single);
            Line(ifc, "IFCRELDEFINESBYPROPERTIES(", "(" + wall + ")", pset);
            Line(ifc, "IFCPROPERTYSINGLEVALUE('Thickness','Single value',IFCLENGTHMEASURE(0.2),$)");
            Line(ifc, "IFCPROPERTYSINGLEVALUE('Mass','Single value',IFCMASSMEASURE(12.5),$)");
            string colour = Line(ifc, "IFCCOLOURRGB('Color',0.78431372549019607,");
            // The rendering must start with the colour id found above, so the style is tied to
            // that specific colour entity.
            Line(ifc, "IFCSURFACESTYLERENDERING(" + colour + ",");
            Line(ifc, "IFCPRESENTATIONLAYERASSIGNMENT('S-WALL'");
            Line(ifc, "IFCPRESENTATIONLAYERASSIGNMENT('C-TOPO'");
            string group = Line(ifc, "IFCGROUP(", "'Bridge concrete'");
            // The wall opens the group's member list (`(wall,`), and the line ends with the group
            // id as the group assigned to.
            Line(ifc, "IFCRELASSIGNSTOGROUP(", "(" + wall + ",", "," + group + ");");
            string assembly = Line(ifc, "IFCELEMENTASSEMBLY(", "'Railing R1'");
            string post = Line(ifc, "IFCMEMBER(", "'Post P1'");
            string rail = Line(ifc, "IFCRAILING(", "'Handrail H1'");
            // The aggregation must relate the `Railing R1` assembly to exactly the post and the
            // rail, in that order.
            Line(ifc, "IFCRELAGGREGATES(", "," + assembly + ",(" + post + "," + rail + "));");
            // The assembly closes the contained list (`assembly),`), and the containing structure
            // is the id passed in, which every schema test passes as its superstructure.
            Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", assembly + "),", assemblyPart + ");");
            Line(ifc, "IFCELEMENTASSEMBLY(", "'Terrain'");
            Line(ifc, "IFCBUILDINGELEMENTPROXY(", "'EG_TIN'");
        }

        [Fact]
        public void ExportsIfc2x3()
        {
            string dir = TestSupport.TempFolder();
            // The example is written for IFC 4.3, so replacing the schema text switches this run
            // to 2x3.
            Definition d = Example("ifc-export.txt", dir, "IFCSchema : IFC 4.3", "IFCSchema : IFC 2x3");
            string ifc = Export(d, "x", Path.Combine(dir, "ifc-export.ifc"));
            Assert.Contains("FILE_SCHEMA(('IFC2X3'));", ifc);
            Line(ifc, "IFCBUILDING(", "'Bridge B1'");
            string sub = Line(ifc, "IFCBUILDINGSTOREY(", "'Substructure'");
            string superstructure = Line(ifc, "IFCBUILDINGSTOREY(", "'Superstructure'");
            string wall = Line(ifc, "IFCWALL(", "'Abutment wall A1'");
            Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", "(" + wall + ",", sub + ");");
            // Under 2x3 the `.STANDARD.` predefined type sits on a separate `IFCWALLTYPE`, linked
            // to the wall by `IFCRELDEFINESBYTYPE`; the IFC4 and 4.3 tests instead find it on the
            // `IFCWALL` line itself.
            string type = Line(ifc, "IFCWALLTYPE(", ".STANDARD.");
            Line(ifc, "IFCRELDEFINESBYTYPE(", "(" + wall + ")," + type);
            Line(ifc, "IFCSLABTYPE(", ".FLOOR.");
            // Body geometry here is a `Brep`, whereas the IFC4 test finds an
            // `IFCTRIANGULATEDFACESET`; the terrain is a `SurfaceModel` in this test.
            Assert.Contains("'Body','Brep'", ifc);
            Line(ifc, "IFCSHAPEREPRESENTATION(", "'Body','SurfaceModel'");
            // The load-bearing system entity differs by schema: `IFCSYSTEM` here,
            // `IFCBUILDINGSYSTEM` for IFC4 and `IFCBUILTSYSTEM` for 4.3.
            Line(ifc, "=IFCSYSTEM(", "'Load bearing'");
            CommonParts(ifc, wall, superstructure);
            // No map conversion is expected under 2x3, whereas the IFC4 and 4.3 tests require two
            // that reference the projected CRS.
            Assert.DoesNotContain("IFCMAPCONVERSION", ifc);
        }

        [Fact]
        public void ExportsIfc4()
        {
            string dir = TestSupport.TempFolder();
            Definition d = Example("ifc-export.txt", dir, "IFCSchema : IFC 4.3", "IFCSchema : IFC 4");
            string ifc = Export(d, "x", Path.Combine(dir, "ifc-export.ifc"));
            Assert.Contains("FILE_SCHEMA(('IFC4'));", ifc);
            Line(ifc, "IFCBUILDING(", "'Bridge B1'");
            string sub = Line(ifc, "IFCBUILDINGSTOREY(", "'Substructure'");
            string superstructure = Line(ifc, "IFCBUILDINGSTOREY(", "'Superstructure'");
            string wall = Line(ifc, "IFCWALL(", "'Abutment wall A1'", ".STANDARD.);");
            Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", "(" + wall + ",", sub + ");");
            Line(ifc, "IFCSLAB(", "'Deck slab D1'", ".FLOOR.);");
            Line(ifc, "IFCMEMBER(", ".POST.);");
            Assert.Contains("=IFCTRIANGULATEDFACESET(", ifc);
            Line(ifc, "=IFCBUILDINGSYSTEM(", "'Load bearing'");
            CommonParts(ifc, wall, superstructure);
            string crs = Line(ifc, "IFCPROJECTEDCRS('EPSG:5514','S-JTSK / Krovak East North','S-JTSK'");
            // Exactly two `IFCMAPCONVERSION` lines must name the CRS id as an argument; the
            // `,crs,` wrapping excludes ids that merely contain it as a prefix.
            Assert.Equal(2, ifc.Split('\n').Count(l => l.Contains("=IFCMAPCONVERSION(") && l.Contains("," + crs + ",")));
        }

        [Fact]
        public void ExportsIfc4x3()
        {
            string dir = TestSupport.TempFolder();
            // No replacement is given, so the example's own IFC 4.3 schema is exported, and it is
            // written as `IFC4X3_ADD2`.
            Definition d = Example("ifc-export.txt", dir);
            string ifc = Export(d, "x", Path.Combine(dir, "ifc-export.ifc"));
            Assert.Contains("FILE_SCHEMA(('IFC4X3_ADD2'));", ifc);
            // Under 4.3 the facility becomes `IFCBRIDGE` and its parts become `IFCBRIDGEPART`,
            // where the other schemas write `IFCBUILDING` and `IFCBUILDINGSTOREY`.
            Line(ifc, "IFCBRIDGE(", "'Bridge B1'", ".GIRDER.);");
            string sub = Line(ifc, "IFCBRIDGEPART(", "'Substructure'", ".SUBSTRUCTURE.);");
            string superstructure = Line(ifc, "IFCBRIDGEPART(", "'Superstructure'", ".SUPERSTRUCTURE.);");
            string wall = Line(ifc, "IFCWALL(", "'Abutment wall A1'", ".STANDARD.);");
            Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", "(" + wall + ",", sub + ");");
            Line(ifc, "IFCRAILING(", ".GUARDRAIL.);");
            Line(ifc, "=IFCBUILTSYSTEM(", "'Load bearing'");
            // The inner call finds the point `(10.,20.,0.)`, and the outer call requires a
            // placement whose location is that point.
            Line(ifc, "IFCAXIS2PLACEMENT3D(" + Line(ifc, "IFCCARTESIANPOINT((10.,20.,0.))") + ",");
            Line(ifc, "IFCDIRECTION((0.96592582628906831,0.25881904510252074,0.))");
            CommonParts(ifc, wall, superstructure);
            string crs = Line(ifc, "IFCPROJECTEDCRS('EPSG:5514'");
            Assert.Equal(2, ifc.Split('\n').Count(l => l.Contains("=IFCMAPCONVERSION(") && l.Contains("," + crs + ",")));
        }

        [Fact]
        public void ObsoleteExportWritesStoreysAssembliesAndUdas()
        {
            string dir = TestSupport.TempFolder();
            Definition d = Example("element-assembly.txt", dir, "x.IFCSchema = IFC 2x3", "x.IFCSchema = IFC 4");
            // The element-assembly example's `x` component must be the obsolete export class, so
            // this test exercises that class rather than the current one.
            Assert.Equal("IFCExport_1_2_2_OBSOLETE", d.Component("x").GetType().Name);
            string ifc = Export(d, "x", Path.Combine(dir, "element-assembly.ifc"));
            Assert.Contains("FILE_SCHEMA(('IFC4'));", ifc);
            Line(ifc, "IFCBUILDING(", "'Building B1'");
            string storey = Line(ifc, "IFCBUILDINGSTOREY(", "'Level 1'");
            string slab = Line(ifc, "IFCSLAB(");
            string assembly = Line(ifc, "IFCELEMENTASSEMBLY(");
            // The slab and the assembly share a single containment relation in `Level 1`, with the
            // slab listed first.
            Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", "(" + slab + "," + assembly + ")," + storey + ");");
            Line(ifc, "IFCRELAGGREGATES(", "," + assembly + ",(" + Line(ifc, "IFCMEMBER(") + "," + Line(ifc, "IFCRAILING(") + "));");
            // keys, values and property sets each from their own input
            string single = Line(ifc, "IFCPROPERTYSINGLEVALUE('FireRating','Single value',IFCLABEL('REI 60'),$)");
            Line(ifc, "IFCPROPERTYSET(", "'Pset_SlabCommon'", single);
            Line(ifc, "IFCPROPERTYSINGLEVALUE('Supplier','Single value',IFCLABEL('Acme'),$)");
            Line(ifc, "IFCPRESENTATIONLAYERASSIGNMENT('S-RAIL'");
        }

        [Theory]
        [InlineData("IFC 2x3")]
        [InlineData("IFC 4")]
        [InlineData("IFC 4.3")]
        public void FacilityPartByPathHoldsEveryElementOfItsBranch(string schema)
        {
            string dir = TestSupport.TempFolder();
            TestSupport.Licensed(true);
            // The flag is static and shared by every definition in the process, so `finally`
            // restores it even if an assertion fails.
            Common.CommonVariablesIFC.facilityPartByPath = true;
            try
            {
                // Branch `{0;0}` holds two boxes in one value, and the facility part `Level 1` is
                // named on branch `{0}`.
                Definition d = Definition.Parse(string.Join("\n",
                    "x = IFCExport", "x.Export = true", "x.FileName = parts", "x.Directory = " + dir + Path.DirectorySeparatorChar,
                    "x.IFCSchema = " + schema, "x.FacilityPartsNames {0} = Level 1", "x.Geometry {0;0} = box 0 0 0 1 1 1 | box 2 0 0 3 1 1"));
                d.Solve();
                string ifc = Export(d, "x", Path.Combine(dir, "parts.ifc"));
                string[] proxies = ifc.Split('\n').Where(l => l.Contains("=IFCBUILDINGELEMENTPROXY(")).Select(l => l.Substring(0, l.IndexOf('='))).ToArray();
                Assert.Equal(2, proxies.Length);
                // Both proxies, joined in file order, must sit in one containment relation whose
                // structure is the `Level 1` storey.
                Line(ifc, "IFCRELCONTAINEDINSPATIALSTRUCTURE(", "(" + string.Join(",", proxies) + ")", Line(ifc, "IFCBUILDINGSTOREY(", "'Level 1'") + ");");
            }
            finally
            {
                Common.CommonVariablesIFC.facilityPartByPath = false;
            }
        }

        [Fact]
        public void HarmlessMistakesFallBackWithMessages()
        {
            string dir = TestSupport.TempFolder();
            TestSupport.Licensed(true);
            // Three exports share one definition: `x` has an unknown element type and a UDA value
            // that does not fit `IfcInteger`, `y` has no schema at all, and `z` has a schema text
            // that is not a valid choice.
            Definition d = Definition.Parse(string.Join("\n",
                "x = IFCExport", "x.Export = true", "x.FileName = wrong", "x.Directory = " + dir + Path.DirectorySeparatorChar,
                "x.IFCSchema = IFC 4", "x.Geometry = box 0 0 0 1 1 1", "x.IFCElementTypes = IfcNoSuchElement",
                "x.UDAKeys {0;0} = Count", "x.UDAValues {0;0} = many", "x.UDAPSets {0;0} = EP", "x.UDAIFCTypes {0;0} = IfcInteger",
                "y = IFCExport", "y.Export = true", "y.FileName = default", "y.Directory = " + dir + Path.DirectorySeparatorChar,
                "y.Geometry = box 0 0 0 1 1 1",
                "z = IFCExport", "z.Export = true", "z.FileName = unknown", "z.Directory = " + dir + Path.DirectorySeparatorChar,
                "z.IFCSchema = 2X3", "z.Geometry = box 0 0 0 1 1 1"));
            d.Solve();
            string ifc = Export(d, "x", Path.Combine(dir, "wrong.ifc"));
            // an unknown element type: an IfcBuildingElementProxy (no message is given for it)
            Line(ifc, "IFCBUILDINGELEMENTPROXY(");
            // a value that does not fit its type: an IfcLabel and a message
            Line(ifc, "IFCPROPERTYSINGLEVALUE('Count','Single value',IFCLABEL('many'),$)");
            Assert.Contains("Warning: Incorrect UDA value type many. Value cannot be converted.", d.Messages("x"));
            // The fallbacks must not produce any extra file beside `wrong.ifc`.
            Assert.False(File.Exists(Path.Combine(dir, "wrong.txt")));
            // the default schema is IFC 2x3
            Assert.Contains("FILE_SCHEMA(('IFC2X3'));", Export(d, "y", Path.Combine(dir, "default.ifc")));
            // a schema text that is none of the IFCSchema items: nothing is written
            Assert.StartsWith("Done.", d.Component("z").Message);
            d.Set("z", "Export", "false");
            Assert.Contains("Warning: IFC schema not implemented. Check IFC schema input and use IFCSchema component for IFC schema selection.", d.Messages("z"));
            Assert.False(File.Exists(Path.Combine(dir, "unknown.ifc")));
        }

        [Fact]
        public void ElementAssemblyHoldsItsMembersOrDefaults()
        {
            // Export is switched off, so solving only builds the assembly objects and writes
            // nothing.
            Definition d = Example("element-assembly.txt", TestSupport.TempFolder(), "x.Export = true", "x.Export = false");
            var full = (IFCElemAssembly)Assert.Single(d.Output("a", "ElementAssembly"));
            Assert.Empty(d.Messages("a"));
            Assert.Equal(("Railing R1", "Railings", "Safety barriers", "S-RAIL"), (full._AssemblyName, full._AssemblyGroup, full._AssemblySystem, full._AssemblyLayer));
            Assert.Equal((Common.Enumerations.IfcFacilities.bridge, "Superstructure", "Superstructure"), (full._FacilityType, full._AssemblyFacilityPartName, full._AssemblyFacilityPartType));
            // Each member is one box mesh with 8 vertices.
            Assert.Equal(new[] { 8, 8 }, full._ElementsGeometry.Select(m => m.Vertices.Count));
            Assert.Equal(new[] { "128,128,128", "90,90,90" }, full._ElementsColor.Select(c => c.R + "," + c.G + "," + c.B));
            Assert.Equal(new[] { "Post P1", "Post P2" }, full._ElementsNames);
            Assert.Equal(new[] { "Steel S235", "Steel S355" }, full._ElementsMaterials);
            Assert.Equal(new[] { "IfcMember", "IfcRailing" }, full._ElementsIFCTypes);
            Assert.Equal(new[] { "Post", "Guardrail" }, full._ElementsIFCPredefinedTypes);
            // Each assembly UDA is a type, key and value triple, grouped under its property set,
            // here `EP_Assembly`.
            Assert.Equal(new[] { "IfcLabel|Supplier|Acme", "IfcLengthMeasure|Height|1.0" },
                Assert.Single(full._AssemblyUDAs, p => p.Key == "EP_Assembly").Value.Select(u => string.Join("|", u)));
            // Each member carries exactly one UDA key, which `Assert.Single` enforces while also
            // unwrapping it.
            Assert.Equal(new[] { "Coating", "Mass" }, full._ElementsUDAKeys.Select(k => Assert.Single(k)));
            Assert.Equal(new[] { "Galvanised", "12.5" }, full._ElementsUDAValues.Select(k => Assert.Single(k)));
            Assert.Equal(new[] { "EP_Member", "EP_Member" }, full._ElementsUDAPSets.Select(k => Assert.Single(k)));
            Assert.Equal(new[] { "IfcText", "IfcMassMeasure" }, full._ElementsUDAIFCTypes.Select(k => Assert.Single(k)));

            var bare = (IFCElemAssembly)Assert.Single(d.Output("d", "ElementAssembly"));
            Assert.Equal(Common.Enumerations.IfcFacilities.not_defined, bare._FacilityType);
            // Without inputs, the member type falls back to `ifcmember` in lower case and the
            // predefined type falls back to `Not_defined`, and each fallback produces one of the
            // warnings checked below.
            Assert.Equal(new[] { "ifcmember", "ifcmember" }, bare._ElementsIFCTypes);
            Assert.Equal(new[] { "Not_defined", "Not_defined" }, bare._ElementsIFCPredefinedTypes);
            Assert.Empty(bare._ElementsColor);
            Assert.Empty(bare._AssemblyUDAs);
            List<string> warnings = d.Messages("d");
            Assert.Contains("Warning: Unknown or missing facility type. Type was changed to general facility automatically. Check FacilityType input and use IFCFacilityTypes component for facility type selection.", warnings);
            Assert.Contains("Warning: Some assembly members does not have defined type. 'ifcmember' was used.", warnings);
            Assert.Contains("Warning: Some assembly element does not have defined UDA keys.", warnings);

            // Component `o` reads its assembly from the output named `Element assembly`, and it
            // keeps the storey name and a single assembly UDA.
            var old = (IFCElemAssembly)Assert.Single(d.Output("o", "Element assembly"));
            Assert.Equal(("Level 1", "S-RAIL"), (old._AssemblyFacilityPartName, old._AssemblyLayer));
            Assert.Equal(new[] { "IfcMember", "IfcRailing" }, old._ElementsIFCTypes);
            Assert.Equal(2, old._ElementsColor.Count);
            Assert.Equal(new[] { "IfcLabel|Supplier|Acme" }, Assert.Single(old._AssemblyUDAs, p => p.Key == "EP_Assembly").Value.Select(u => string.Join("|", u)));
            // The printed definition must list the assembly's output under branch `{0}` with its
            // fields, starting with the name and the group.
            Assert.Contains("a.ElementAssembly {0} IFCElemAssembly {_AssemblyName=Railing R1, _AssemblyGroup=Railings,", d.Print());

            // a facility type other than building keeps its type when no facility part is named
            Definition road = Definition.Parse("r = IFCElementAssembly\nr.FacilityType = Road\nr.Geometry = box 0 0 0 1 1 1");
            road.Solve();
            Assert.Equal(Common.Enumerations.IfcFacilities.road, ((IFCElemAssembly)Assert.Single(road.Output("r", "ElementAssembly")))._FacilityType);
        }
    }
}

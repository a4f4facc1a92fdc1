/*
 * Grasshopper component that opens an IFC file read-only, detects its schema and walks each
 * selected facility to export element, assembly and assembly-part data into 38 data trees.
 * SolveInstance checks the license flag and reads the path and the facility and facility-part name
 * filters. It then resets every output tree and, while the store is open, hands off to
 * UnwrapIFC2x3, UnwrapIFC4 or UnwrapIFC4x3. Those methods append to the shared out* fields and
 * push problems into Messages. SolveInstance raises those messages as warnings and writes the
 * trees to the outputs in registration order. JoinFacilityPartElements merges a facility's own
 * elements with those of its parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.IO;
using GH_Brep = Grasshopper.Kernel.Types.GH_Brep;
using GH_Colour = Grasshopper.Kernel.Types.GH_Colour;
using GH_Mesh = Grasshopper.Kernel.Types.GH_Mesh;
using GH_String = Grasshopper.Kernel.Types.GH_String;
using IGH_GeometricGoo = Grasshopper.Kernel.Types.IGH_GeometricGoo;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Every output tree is keyed by the facility counter i, which counts only facilities that pass
    /// the name filter. Plain elements use {i} for per-element text and colours, {i;j} for geometry
    /// and property-set names, and {i;j;p} for the properties of set p; j counts the plain elements
    /// of that facility. Assemblies use {i} for their own text, {i;k} for their sets and {i;k;p}
    /// for properties. Their parts use {i;k;m} and {i;k;m;p}, with k counting assemblies and m
    /// counting the kept parts of one assembly.
    /// </summary>
    public class IFCImportFacility : GH_Component
    {
        #region FIELDS
        /// <summary>
        /// Chooses the wrapper for void geometry: GH_Mesh while true, GH_Brep when false. Body
        /// geometry is wrapped as GH_Mesh in both cases, so any body result that is not a Mesh
        /// becomes a GH_Mesh with no value. The field starts true, and nothing in this class
        /// assigns it afterwards, so the false branches in the Unwrap methods are not reached as
        /// the class stands.
        /// </summary>
        private bool CreateMesh = true;
        /// <summary>
        /// Schema string that the engine reports for the file opened last. SolveInstance compares
        /// its lowercase form with "ifc2x3", "ifc4" and "ifc4x3" to pick the unwrap routine. The
        /// value is kept on the instance between solves but is not written to any output parameter.
        /// </summary>
        private string outVersion = string.Empty;
        /// <summary>
        /// Output trees for plain elements, meaning an IfcElement that is not an
        /// IfcElementAssembly. They are fields so that the three Unwrap methods can append to them
        /// directly. SolveInstance replaces each one with a fresh structure before every run,
        /// because the Unwrap methods only ever append and never clear.
        /// </summary>
        private GH_Structure<GH_String> outElementNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementDescription = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementMaterials = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementLayers = new GH_Structure<GH_String>();
        private GH_Structure<GH_Colour> outElementColors = new GH_Structure<GH_Colour>();
        /// <summary>
        /// Body geometry of plain elements, one branch {i;j} per element that produced at least one
        /// geometry item. An element without geometry leaves no branch, so branch numbers here can
        /// skip values even though j itself runs without gaps.
        /// </summary>
        private GH_Structure<IGH_GeometricGoo> outElementGeometries = new GH_Structure<IGH_GeometricGoo>();
        /// <summary>
        /// Void geometry from an element's openings. It is filled only by the IFC4 and IFC4x3
        /// paths, only from openings that are IfcVoidingFeature, and only when the element also has
        /// body geometry; under IFC2x3 it stays empty. Each element's voids share its {i;j} branch
        /// number with the body geometry tree.
        /// </summary>
        private GH_Structure<IGH_GeometricGoo> outElementGeometriesVoids = new GH_Structure<IGH_GeometricGoo>();
        /// <summary>
        /// One property-set name per set, in branch {i;j}. The property lists of set p sit at
        /// {i;j;p} in the four attribute trees below, so the position of a set in this branch
        /// equals the last path index of its attribute branches.
        /// </summary>
        private GH_Structure<GH_String> outElementPSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementPSetsDescriptions = new GH_Structure<GH_String>();
        /// <summary>
        /// Property names of set p at {i;j;p}. The values, units and descriptions trees use the
        /// same paths and item order, so item n of each branch describes the same property. A set
        /// with no properties still gets a branch, holding one null.
        /// </summary>
        private GH_Structure<GH_String> outElementAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outElementAttributesDescriptions = new GH_Structure<GH_String>();

        /// <summary>
        /// Output trees for IfcElementAssembly objects. Compared with the element trees there is no
        /// type, colour or geometry tree; an assembly's geometry appears only through its parts in
        /// the parts trees.
        /// </summary>
        private GH_Structure<GH_String> outAssemblyNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyDescription = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyMaterials = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyLayers = new GH_Structure<GH_String>();
        /// <summary>
        /// Assembly property-set names at {i;k}. Their properties go to {i;k;p} in the four
        /// attribute trees that follow, with p being the set's position in the list returned for
        /// the assembly.
        /// </summary>
        private GH_Structure<GH_String> outAssemblyPSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPSetsDescriptions = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyAttributesDescriptions = new GH_Structure<GH_String>();

        /// <summary>
        /// Output trees for the parts of each assembly, as enumerated by UnwrapAssembly. They
        /// mirror the element trees one level deeper: every kind of part data, text included, is
        /// keyed by {i;k;m}, and property lists by {i;k;m;p}.
        /// </summary>
        private GH_Structure<GH_String> outAssemblyPartsNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsDescription = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsMaterials = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsLayers = new GH_Structure<GH_String>();
        private GH_Structure<GH_Colour> outAssemblyPartsColors = new GH_Structure<GH_Colour>();
        /// <summary>
        /// Body geometry of assembly parts at {i;k;m}, wrapped as GH_Mesh like element geometry.
        /// The voids tree beside it receives opening geometry only in the IFC4 and IFC4x3 paths,
        /// and only for parts that also have body geometry.
        /// </summary>
        private GH_Structure<IGH_GeometricGoo> outAssemblyPartstGeometries = new GH_Structure<IGH_GeometricGoo>();
        private GH_Structure<IGH_GeometricGoo> outAssemblyPartstGeometriesVoids = new GH_Structure<IGH_GeometricGoo>();
        private GH_Structure<GH_String> outAssemblyPartsPSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsPSetsDescriptions = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outAssemblyPartsAttributesDescriptions = new GH_Structure<GH_String>();

        /// <summary>
        /// Warnings gathered during one solve. SolveInstance clears the list at the start and,
        /// after the store is closed, raises each entry as a Warning runtime message. Entries are
        /// not deduplicated: a skipped-object message is added once per skipped object. The list is
        /// public, so other code can read the messages of the last run.
        /// </summary>
        public List<string> Messages = new List<string>();

        #endregion FIELDS

        #region CONSTRUCTORS 

        /// <summary>
        /// Registers the component with the same string as name and nickname, under the EndPoints
        /// tab and the IFC panel, with a one-line description shown in the Grasshopper UI.
        /// </summary>
        public IFCImportFacility()
            : base("IFCImportFacility", "IFCImportFacility", "Import geometries and attributes from facility",
                "EndPoints", "IFC")
        {
        }

        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Declares five inputs. Only Path is required; the optional ones may stay empty.
        /// SolveInstance reads them by index, using 0 for the path, 1 for facility names and 4 for
        /// facility-part names, so reordering these calls changes what SolveInstance receives.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Item access: one path per solve. If a list of paths arrives, Grasshopper calls
            // SolveInstance once per path, and each call opens its own store and rebuilds every
            // output tree.
            pManager.AddTextParameter("Path", "PathToIFC", "Path to IFC file.", GH_ParamAccess.item);
            // An empty or missing list imports every facility. Otherwise a facility is kept only
            // when its Name matches an entry exactly, since List.Contains compares
            // case-sensitively: "Block A" does not match "block a".
            pManager.AddTextParameter("FacilityNames", "FacilityNames", "Names of facilities which elements will be imported.", GH_ParamAccess.list); 
            pManager.AddCurveParameter("Boundaries", "Boundaries", "Boundaries (closed curves) inside ifc elements will be imported.", GH_ParamAccess.list);
            pManager.AddTextParameter("Layers", "Layers", "Layers names ifc elements in selected layers will be imported.", GH_ParamAccess.list);
            // Filters which facility parts add their elements in JoinFacilityPartElements. An
            // empty list keeps all parts. Elements contained directly in the facility are imported
            // whatever this list holds.
            pManager.AddTextParameter("FacilityParts", "FacilityParts", "Facility part names ifc elements which are contained in that facility part will be  imported.", GH_ParamAccess.list);
            // Marking inputs 1 to 4 optional lets the component run with only a path. GetDataList
            // then leaves the pre-built lists empty, and both filters treat an empty list as no
            // filter.
            Params.Input[1].Optional = true;
            Params.Input[2].Optional = true;
            Params.Input[3].Optional = true;
            Params.Input[4].Optional = true;

        }

        /// <summary>
        /// Declares 38 tree outputs in three groups: 14 for plain elements, 10 for assemblies and
        /// 14 for assembly parts. SolveInstance writes them with a running index, so this order
        /// must match its SetDataTree calls exactly. Inserting or moving one output here without
        /// the same change there shifts every later tree onto the wrong output.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Elements names", "IFCElementsNames", "IFC elements names.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements descriptions", "IFCElementsDescriptions", "IFC elements descriptions.",GH_ParamAccess.tree);
            // Index 2 receives outElementTypes in SolveInstance, which matches this parameter's
            // nickname and description.
            pManager.AddTextParameter("Elements layers", "IFCElementsTypes", "IFC elements types.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements materials", "IFCElementsMaterials", "IFC elements materials.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements layers", "IFCElementsLayers", "IFC elements layers.",GH_ParamAccess.tree);
            // Colour trees carry GH_Colour items, or a single null for an element without colours.
            pManager.AddTextParameter("Elements colors", "IFCElementsColors", "IFC elements colors.",GH_ParamAccess.tree);
            // Generic parameters because the geometry trees hold IGH_GeometricGoo: GH_Mesh for
            // bodies, and GH_Mesh or GH_Brep for voids depending on CreateMesh.
            pManager.AddGenericParameter("Elements geometries", "IFCElementsGeometries", "IFC elements geometries.",GH_ParamAccess.tree);
            // Index 7: void geometry of openings, using the same {i;j} branch numbers as the
            // element's body geometry at index 6.
            pManager.AddGenericParameter("Elements geometries", "IFCElementsGeometriesVoids", "IFC elements geometries.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements property sets", "IFCElementsPSets", "IFC elements property sets.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements property sets descriptions", "IFCElementsPSetsDescriptions", "IFC elements property sets descriptions.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements attributes names", "IFCElementsAttributesNames", "IFC element attributes names",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements attributes values", "IFCElementsAttributesValues", "IFC element attributes values",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements attributes units", "IFCElementsAttributesUnits", "IFC element attributes units",GH_ParamAccess.tree);
            pManager.AddTextParameter("Elements attributes descriptions", "IFCElementsAttributesDescriptions", "IFC element attributes descriptions",GH_ParamAccess.tree);

            // Assembly outputs begin at index 14, right after the 14 element outputs at indices 0
            // to 13.
            pManager.AddTextParameter("Assemblies names", "IFCAssembliesNames", "IFC assemblies names.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies descriptions", "IFCAssembliesDescriptions", "IFC assemblies descriptions.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies materials", "IFCAssembliesMaterials", "IFC assemblies materials.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies layers", "IFCAssembliesLayers", "IFC assemblies types.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies property sets", "IFCAssembliesPSets", "IFC assemblies property sets.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies property descriptions", "IFCAssembliesPSetsDescriptions", "IFC assemblies property sets descriptions.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies attributes names", "IFCAssembliesAttributesNames", "IFC assemblies attributes names",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies attributes values", "IFCAssembliesAttributesValues", "IFC assemblies attributes values",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies attributes units", "IFCAssembliesAttributesUnits", "IFC assemblies attributes units",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies attributes descriptions", "IFCAssembliesAttributesDescriptions", "IFC assemblies attributes descriptions",GH_ParamAccess.tree);

            // Part outputs begin at index 24 (14 element outputs plus 10 assembly outputs) and end
            // at index 37.
            pManager.AddTextParameter("Assemblies parts names", "IFCAssembliesPartsNames", "IFC assemblies parts names.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts descriptions", "IFCAssembliesPartsDescriptions", "IFC assemblies parts descriptions.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts types", "IFCAssembliesPartsTypes", "IFC assemblies parts types.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts materials", "IFCAssembliesPartsMaterials", "IFC assemblies parts materials.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts layers", "IFCAssembliesPartsLayers", "IFC assemblies parts layers.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts colors", "IFCAssembliesPartsColors", "IFC assemblies parts colors.",GH_ParamAccess.tree);
            pManager.AddGenericParameter("Assemblies parts geometries", "IFCAssembliesPartsGeometries", "IFC assemblies parts geometries.",GH_ParamAccess.tree);
            pManager.AddGenericParameter("Assemblies parts geometries", "IFCAssembliesPartsGeometriesVoids", "IFC assemblies parts geometries.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts property sets", "IFCAssembliesPartsPSets", "IFC assemblies parts property sets.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts property descriptions", "IFCAssembliesPartsPSetsDescriptions", "IFC assemblies parts property sets descriptions.",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts attributes names", "IFCAssembliesPartsAttributesNames", "IFC assemblies parts attributes names",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts attributes values", "IFCAssembliesPartsAttributesValues", "IFC assemblies parts attributes values",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts attributes units", "IFCAssembliesPartsAttributesUnits", "IFC assemblies parts attributes units",GH_ParamAccess.tree);
            pManager.AddTextParameter("Assemblies parts attributes descriptions", "IFCAssembliesPartsAttributesUnitsDescriptions", "IFC assemblies parts attributes descriptions",GH_ParamAccess.tree);
        }

        /// <summary>
        /// Runs one import in a fixed order: license gate, input read, reset of all output trees,
        /// schema dispatch inside a read-only store, warnings, then the 38 outputs. An early return
        /// leaves the outputs unset for this iteration.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The license flag is read as a static member of CommonVariables. When it is false the
            // component reports an error and produces no output, before the path is even read.
            if (!EndPoints.Common.CommonVariables.license)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
                return;
            }

            // Cleared first so that warnings from an earlier solve, or from an earlier path in the
            // same run, are not raised again.
            Messages.Clear();
            string ifcPath = string.Empty;
            List<string> facilityNames = new List<string>();
            List<string> facilityPartNames = new List<string>();
            // Without a path there is nothing to open, so the method stops quietly. Grasshopper
            // itself reports a required input that collected no data.
            if (!DA.GetData(0, ref ifcPath))
            {
                return;
            }

            // Facility-part names come from index 4, not 2, because the boundary and layer inputs
            // sit between them in the registration order.
            DA.GetDataList(1, facilityNames);
            DA.GetDataList(4, facilityPartNames);

            // Fresh structures for every output. The Unwrap methods only Append, so reusing the
            // trees from the previous solve would stack the new branches onto the old data.
            outElementNames = new GH_Structure<GH_String>();
            outElementDescription = new GH_Structure<GH_String>();
            outElementTypes = new GH_Structure<GH_String>();
            outElementMaterials = new GH_Structure<GH_String>();
            outElementLayers = new GH_Structure<GH_String>();
            outElementColors = new GH_Structure<GH_Colour>();
            outElementGeometries = new GH_Structure<IGH_GeometricGoo>();
            outElementGeometriesVoids = new GH_Structure<IGH_GeometricGoo>();
            outElementPSets = new GH_Structure<GH_String>();
            outElementPSetsDescriptions = new GH_Structure<GH_String>();
            outElementAttributesNames = new GH_Structure<GH_String>();
            outElementAttributesValues = new GH_Structure<GH_String>();
            outElementAttributesUnits = new GH_Structure<GH_String>();
            outElementAttributesDescriptions = new GH_Structure<GH_String>();


            outAssemblyNames = new GH_Structure<GH_String>();
            outAssemblyDescription = new GH_Structure<GH_String>();
            outAssemblyMaterials = new GH_Structure<GH_String>();
            outAssemblyLayers = new GH_Structure<GH_String>();
            outAssemblyPSets = new GH_Structure<GH_String>();
            outAssemblyPSetsDescriptions = new GH_Structure<GH_String>();
            outAssemblyAttributesNames = new GH_Structure<GH_String>();
            outAssemblyAttributesValues = new GH_Structure<GH_String>();
            outAssemblyAttributesUnits = new GH_Structure<GH_String>();
            outAssemblyAttributesDescriptions = new GH_Structure<GH_String>();

            outAssemblyPartsNames = new GH_Structure<GH_String>();
            outAssemblyPartsDescription = new GH_Structure<GH_String>();
            outAssemblyPartsTypes = new GH_Structure<GH_String>();
            outAssemblyPartsMaterials = new GH_Structure<GH_String>();
            outAssemblyPartsLayers = new GH_Structure<GH_String>();
            outAssemblyPartsColors = new GH_Structure<GH_Colour>();
            outAssemblyPartstGeometries = new GH_Structure<IGH_GeometricGoo>();
            outAssemblyPartstGeometriesVoids = new GH_Structure<IGH_GeometricGoo>();
            outAssemblyPartsPSets = new GH_Structure<GH_String>();
            outAssemblyPartsPSetsDescriptions = new GH_Structure<GH_String>();
            outAssemblyPartsAttributesNames = new GH_Structure<GH_String>();
            outAssemblyPartsAttributesValues = new GH_Structure<GH_String>();
            outAssemblyPartsAttributesUnits = new GH_Structure<GH_String>();
            outAssemblyPartsAttributesDescriptions = new GH_Structure<GH_String>();

            // Opened read-only. The three nulls leave the remaining open options at their
            // defaults, and -1 is passed for the last, integer option. The using block disposes
            // the store at its end, so every read, geometry included, must finish inside it.
            using (IfcStore ifcStore = IfcStore.Open(ifcPath, null, null, null, XbimDBAccess.Read, -1))
            {
                // The IFC2x3 engine class reports the version for every file, before any
                // schema-specific code runs.
                outVersion = EndPoints.Engine.IFCImport2x3.GetIFCVersion(ifcStore);

                // The comparison uses the lowercase form, so "IFC4", "Ifc4" and "ifc4" all select
                // UnwrapIFC4. The three routines append to the same fields, and only one of them
                // runs per solve.
                if (outVersion.ToLower() == "ifc2x3")
                {
                    UnwrapIFC2x3(ifcStore, facilityNames, facilityPartNames);
                }
                else if (outVersion.ToLower() == "ifc4")
                {
                    UnwrapIFC4(ifcStore, facilityNames, facilityPartNames);
                }
                else if (outVersion.ToLower() == "ifc4x3")
                {
                    UnwrapIFC4x3(ifcStore, facilityNames, facilityPartNames);
                }
                else
                {
                    // Any other schema leaves every tree empty. The outputs are still written
                    // below, so downstream components receive empty trees together with this
                    // warning.
                    Messages.Add("Unknown IFC schema.");
                }
            }

            // Warnings are raised only after the store has been closed. They do not stop the
            // output, so partial results still reach the component's outputs.
            if (Messages.Count > 0)
            {
                foreach (string msg in Messages)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg);
                }
            }

            // The running index must follow RegisterOutputParams exactly: indices 0 to 13 take the
            // element trees, 14 to 23 the assembly trees and 24 to 37 the part trees.
            int id = 0;
            DA.SetDataTree(id, outElementNames);
            id++;
            DA.SetDataTree(id, outElementDescription);
            id++;
            DA.SetDataTree(id, outElementTypes);
            id++;
            DA.SetDataTree(id, outElementMaterials);
            id++;
            DA.SetDataTree(id, outElementLayers);
            id++;
            DA.SetDataTree(id, outElementColors);
            id++;
            DA.SetDataTree(id, outElementGeometries);
            id++;
            // Index 7: element voids, which stay empty for IFC2x3 files.
            DA.SetDataTree(id, outElementGeometriesVoids);
            id++;
            DA.SetDataTree(id, outElementPSets);
            id++;
            DA.SetDataTree(id, outElementPSetsDescriptions); 
            id++;
            DA.SetDataTree(id, outElementAttributesNames);
            id++;
            DA.SetDataTree(id, outElementAttributesValues);
            id++;
            DA.SetDataTree(id, outElementAttributesUnits);
            id++;
            DA.SetDataTree(id, outElementAttributesDescriptions); 
            id++;

            // Index 14: the first assembly tree, which holds one name per assembly at {i}.
            DA.SetDataTree(id, outAssemblyNames);
            id++;
            DA.SetDataTree(id, outAssemblyDescription);
            id++;
            DA.SetDataTree(id, outAssemblyMaterials);
            id++;
            DA.SetDataTree(id, outAssemblyLayers);
            id++;
            DA.SetDataTree(id, outAssemblyPSets);
            id++;
            DA.SetDataTree(id, outAssemblyPSetsDescriptions); 
            id++;
            DA.SetDataTree(id, outAssemblyAttributesNames);
            id++;
            DA.SetDataTree(id, outAssemblyAttributesValues);
            id++;
            DA.SetDataTree(id, outAssemblyAttributesUnits);
            id++;
            DA.SetDataTree(id, outAssemblyAttributesDescriptions); 
            id++;

            // Index 24: the first assembly-part tree, keyed by {i;k;m}.
            DA.SetDataTree(id, outAssemblyPartsNames);
            id++;
            DA.SetDataTree(id, outAssemblyPartsDescription);
            id++;
            DA.SetDataTree(id, outAssemblyPartsTypes);
            id++;
            DA.SetDataTree(id, outAssemblyPartsMaterials);
            id++;
            DA.SetDataTree(id, outAssemblyPartsLayers);
            id++;
            DA.SetDataTree(id, outAssemblyPartsColors);
            id++;
            DA.SetDataTree(id, outAssemblyPartstGeometries);
            id++;
            DA.SetDataTree(id, outAssemblyPartstGeometriesVoids);
            id++;
            DA.SetDataTree(id, outAssemblyPartsPSets);
            id++;
            DA.SetDataTree(id, outAssemblyPartsPSetsDescriptions);
            id++;
            DA.SetDataTree(id, outAssemblyPartsAttributesNames);
            id++;
            DA.SetDataTree(id, outAssemblyPartsAttributesValues);
            id++;
            DA.SetDataTree(id, outAssemblyPartsAttributesUnits);
            id++;
            // Index 37, the last output. The increment after it has no further effect.
            DA.SetDataTree(id, outAssemblyPartsAttributesDescriptions);
            id++;
        }

        /// <summary>
        /// IFC2x3 walk, where facilities are IfcBuilding objects. For each kept facility the joined
        /// element list is split into plain elements and assemblies. Plain elements get text,
        /// colour, geometry and property data. Assemblies get text and property data, and each of
        /// their parts is handled like a plain element one path level deeper. Unlike the IFC4
        /// routines, this one collects no void geometry.
        /// </summary>
        protected void UnwrapIFC2x3(IfcStore ifcStore, List<string> facilityNames, List<string> facilityPartNames)
        {
            var facilities = Engine.IFCImport2x3.GetFacilities(ifcStore);
            // i counts only facilities that pass the name filter, because the continue below skips
            // the increment at the end of the loop. With filter {"B"} over buildings A, B and C,
            // building B lands on branch {0}.
            int i = 0; //facility
            while (facilities.MoveNext())
            {
                IfcBuilding facility = facilities.Current;
                // An empty filter keeps every facility. A facility without a Name is compared as
                // null, which can only match a null entry in the list.
                if (facilityNames.Any())
                {
                    if (!facilityNames.Contains(facility.Name.HasValue ? (string)facility.Name.Value : null))
                    {
                        continue;
                    }
                }

                // All of the facility's elements are collected up front, so the loop below sees
                // one flat sequence: the facility's own elements first, then those of the selected
                // parts. A part with an unset name is passed to the filter as null.
                var elements = JoinFacilityPartElements(Engine.IFCImport2x3.GetFacilityElements(facility), Engine.IFCImport2x3.GetFacilityParts(facility),
                    p => p.Name.HasValue ? (string)p.Name.Value : null, Engine.IFCImport2x3.GetFacilityPartElements, facilityPartNames);
                // j and k restart for every facility. j advances only for plain elements and k
                // only for assemblies, so a sequence E1, A1, E2 gives E1 j=0, A1 k=0 and E2 j=1.
                int j = 0; //element
                int k = 0; //assembly
                while (elements.MoveNext())
                {
                    // Assemblies are IfcElement too, so they are excluded here explicitly so that
                    // they reach the assembly branch below.
                    if (elements.Current is IfcElement && !(elements.Current is IfcElementAssembly))
                    {
                        // ghPath0 {i} gathers one entry per element for the text trees, in element
                        // order. ghPath {i;j} holds this element's own geometry and property-set
                        // names.
                        GH_Path ghPath0 = new GH_Path(i);
                        GH_Path ghPath = new GH_Path(i, j);
                        IfcElement element = elements.Current as IfcElement;

                        // Reads the element's own name, material, description and type, plus its
                        // colours and layer names. Colours and layers come only from this call,
                        // because the type lookup below does not return them.
                        Engine.IFCImport2x3.UnwrapElement(element, 
                        out string name, 
                        out string material, 
                        out string description, 
                        out string type, 
                        out List<Grasshopper.Kernel.Types.GH_Colour> colors,
                        out List<string> layerNames);

                        // Stays null when the element has neither a representation nor a
                        // decomposition. In that case no geometry is appended and no warning is
                        // raised, unlike the case of an empty list.
                        List<GeometryBase> geometries = null;
                        // In this schema IsTypedBy gives a single type object, not a list of
                        // relations. When it is present, its name, material, description and type
                        // replace the element's own values before anything is appended.
                        if (element.IsTypedBy != null)
                        {
                            IfcTypeObject elementType = element.IsTypedBy;
                            if (elementType != null)
                            {
                                Engine.IFCImport2x3.UnwrapElement(elementType, out name, out material, out description, out type);
                            }
                        }

                        // Each element appends exactly one name, description, type and material to
                        // branch {i}, so item n of these four trees belongs to the element with j
                        // = n.
                        outElementNames.Append(new GH_String(name), ghPath0);
                        outElementDescription.Append(new GH_String(description), ghPath0);
                        outElementTypes.Append(new GH_String(type), ghPath0);
                        outElementMaterials.Append(new GH_String(material), ghPath0);
                        // An element without layers or colours appends a single null so that it
                        // still takes up a slot. An element with several layers or colours appends
                        // all of them to the same {i} branch.
                        outElementLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>(){null} : ConvertToGHString(layerNames), ghPath0);
                        outElementColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath0);

                        // Property sets come back as parallel lists: psets[p] and
                        // psetDescriptions[p] describe set p, and the inner lists at index p hold
                        // that set's property names, descriptions, values and units.
                        Engine.IFCImport2x3.UnwrapPropertySets(element, 
                            out List<string> psets, 
                            out List<string> psetDescriptions, 
                            out List<List<string>> propertyNames, 
                            out List<List<string>> propertyDescription, 
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits);

                        // The element's placement. It is applied to the collected body geometry
                        // further down, after both the direct route and the decomposition route
                        // have run.
                        Transform transformationToPosition = Engine.IFCImport2x3.GetPlacementTransformation(element.ObjectPlacement);

                        // Null when the element has no shape or no representation list. The
                        // decomposition route below is tried only in that case, not when a
                        // representation list exists but holds no body.
                        var representations = element.Representation?.Representations?.GetEnumerator();
                        if (representations != null)
                        {
                            geometries = new List<GeometryBase>();
                            while (representations.MoveNext())
                            {
                                // Only representations whose identifier reads "body" in any letter
                                // case are converted; representations with any other identifier
                                // are passed over.
                                if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() ==
                                    "body")
                                {
                                    List<GeometryBase> elementGeoms =
                                        Engine.IFCImport2x3.UnwrapGeometry(representations.Current);
                                    // A null inside the list marks one item that could not be
                                    // built. The warning is raised, and the null stays in the
                                    // list, so it reaches the output as a GH_Mesh without a value.
                                    if (elementGeoms.Contains(null))
                                    {
                                        Messages.Add( string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot " +
                                            "be constructed and mesh result is null.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }
                                    if (elementGeoms != null)
                                    {
                                        geometries.AddRange(elementGeoms);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no representation, geometry is taken from the objects of the
                            // first IsDecomposedBy relation only. Any further decomposition
                            // relations are not read.
                            IEnumerable<IfcObjectDefinition> subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                            if (subelements != null)
                            {
                                // The parent's placement is replaced with a zero translation, so
                                // the final placement step leaves sub-element geometry where each
                                // sub-element's own placement put it.
                                transformationToPosition = Transform.Translation(0, 0, 0);

                                foreach (IfcObjectDefinition subelement in subelements)
                                {
                                    // Related objects that are not IfcElement are skipped without
                                    // a warning.
                                    IfcElement subElement = subelement as IfcElement;
                                    if (subElement != null)
                                    {
                                        // The list is created only once an actual IfcElement
                                        // sub-element turns up. A decomposition with none leaves
                                        // it null, which also suppresses the empty-geometry
                                        // warning.
                                        if (geometries == null)
                                        {
                                            geometries = new List<GeometryBase>();
                                        }

                                        // Each sub-element's own placement is applied right away
                                        // to its geometry, before the geometry joins the parent's
                                        // list.
                                        Transform transformationToPositionSubElement = Engine.IFCImport2x3.GetPlacementTransformation(subElement.ObjectPlacement);

                                        var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                        if (subRepresentations != null)
                                        {
                                            while (subRepresentations.MoveNext())
                                            {
                                                if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier
                                                        .Value).ToLower() == "body")
                                                {
                                                    List<GeometryBase> elementGeoms =
                                                        Engine.IFCImport2x3.UnwrapGeometry(subRepresentations.Current);
                                                    if (elementGeoms.Contains(null))
                                                    {
                                                        Messages.Add(string.Format(
                                                            "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                            subElement.GlobalId.ToString(),
                                                            subElement.EntityLabel));
                                                    }

                                                    if (elementGeoms != null)
                                                    {
                                                        // An invalid transform is skipped, not applied,
                                                        // which leaves that geometry in its local
                                                        // coordinates. The ?. guard lets null entries pass
                                                        // through untouched.
                                                        if (transformationToPositionSubElement.IsValid)
                                                        {
                                                            elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                        }

                                                        geometries.AddRange(elementGeoms);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Non-null but empty means a representation or decomposition existed but
                        // produced no body geometry. The element's text data is already written;
                        // only its geometry branch is missing.
                        if (geometries != null && !geometries.Any())
                        {
                            Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} cannot " +
                                                       "be reconstructed or is not implemented.", 
                                                       element.GlobalId.ToString(), element.EntityLabel));
                        }

                        // Both branches place the geometry the same way and wrap it as GH_Mesh. A
                        // result that is not a Mesh, a Brep for example, becomes a GH_Mesh with no
                        // value because of the as-cast.
                        if (geometries != null && geometries.Any())
                        {
                            if (CreateMesh)
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        // Each GeometryBase is transformed in place, before it is
                                        // wrapped for output.
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                            }
                            else
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                            }
                        }

                        // k2 equals p on every pass and supplies the third path index. An element
                        // with sets Pset_A (two properties) and Pset_B (none) gets {i;j;0} with
                        // two names and {i;j;1} with one null.
                        int k2 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            GH_Path ghPath2 = new GH_Path(i, j, k2);
                            // Set names and descriptions go to {i;j}, not ghPath2, so the
                            // element's own branch lists its sets in order.
                            outElementPSets.Append(new GH_String(psets[p]), ghPath);
                            outElementPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath);
                            outElementAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outElementAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outElementAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outElementAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k2++;
                        }
                        // j advances for every plain element, including elements without geometry,
                        // so {i;j} stays in step with the element's position in branch {i}.
                        j++;
                    }
                    else if (elements.Current is IfcElementAssembly)
                    {
                        // Assembly text goes to {i} in assembly order. It does not collide with
                        // element text because it lives in separate trees.
                        GH_Path ghPath = new GH_Path(i);
                        IfcElementAssembly elementAssembly = elements.Current as IfcElementAssembly;
                        // UnwrapAssembly fills in the assembly's own text and layer names and
                        // returns an enumerator over its parts, which is walked after the
                        // assembly's property sets are written.
                        var assemblyElements = Engine.IFCImport2x3.UnwrapAssembly(ifcStore, elementAssembly, out string name, 
                        out string material, 
                        out string description, 
                        out string type,
                        out List<string> layerNames);
                        outAssemblyNames.Append(new GH_String(name), ghPath);
                        outAssemblyDescription.Append(new GH_String(description), ghPath);
                        outAssemblyMaterials.Append(new GH_String(material), ghPath);
                        outAssemblyLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath);

                        // Assembly property sets are written before the parts loop, because the
                        // part handling reuses psets and the other lists as out variables and
                        // overwrites them.
                        Engine.IFCImport2x3.UnwrapPropertySets(elementAssembly, out List<string> psets, 
                            out List<string> psetDescriptions, 
                            out List<List<string>> propertyNames, 
                            out List<List<string>> propertyDescription, 
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits);

                        int k3 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            // Assembly sets go to {i;k} and their properties to {i;k;p}. The
                            // second assembly of facility 0, with one set, puts the set name on
                            // {0;1} and its properties on {0;1;0}.
                            GH_Path ghPath1 = new GH_Path(i, k);
                            GH_Path ghPath2 = new GH_Path(i, k, k3);
                            outAssemblyPSets.Append(new GH_String(psets[p]), ghPath1);
                            outAssemblyPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath1);
                            outAssemblyAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outAssemblyAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outAssemblyAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outAssemblyAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k3++;
                        }

                        // j2 counts only the parts that are processed. Null parts and openings do
                        // not advance it, so part branches number from 0 without gaps.
                        int j2 = 0; //assembly element
                        while (assemblyElements.MoveNext())
                        {
                            // A null part raises the skipped-object warning in the else branch. An
                            // IfcOpeningElement part is dropped without any message.
                            if (assemblyElements.Current != null)
                            {
                                if (!(assemblyElements.Current is IfcOpeningElement))
                                {
                                    // Every part gets its own branch {i;k;m} for all of its data,
                                    // name and geometry included, unlike plain elements, which
                                    // share {i} for their text.
                                    GH_Path ghPath2 = new GH_Path(i, k, j2);
                                    IfcElement element = assemblyElements.Current;
                                    List<GeometryBase> geometries = null;

                                    // Overwrites the name, material, description, type and
                                    // layerNames values held from the assembly. The assembly's own
                                    // values were already appended above.
                                    Engine.IFCImport2x3.UnwrapElement(element, 
                                        out name, 
                                        out material, 
                                        out description, 
                                        out type, 
                                        out List<GH_Colour> colors,
                                        out layerNames);

                                    if (element.IsTypedBy != null)
                                    {
                                        IfcTypeObject elementType = element.IsTypedBy;
                                        if (elementType != null)
                                        {
                                            Engine.IFCImport2x3.UnwrapElement(elementType, out name, out material, out description, out type);
                                        }
                                    }

                                    outAssemblyPartsNames.Append(new GH_String(name), ghPath2);
                                    outAssemblyPartsDescription.Append(new GH_String(description), ghPath2);
                                    outAssemblyPartsTypes.Append(new GH_String(type), ghPath2);
                                    outAssemblyPartsMaterials.Append(new GH_String(material), ghPath2);
                                    outAssemblyPartsLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath2);
                                    outAssemblyPartsColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath2);


                                    // Overwrites the assembly's psets variables with this part's
                                    // sets. That is why the assembly's sets had to be written
                                    // first.
                                    Engine.IFCImport2x3.UnwrapPropertySets(element, out psets, 
                                        out psetDescriptions, 
                                        out propertyNames, 
                                        out propertyDescription, 
                                        out propertyValues,
                                        out propertyUnits);

                                    // Same geometry steps as for plain elements: body
                                    // representations, otherwise the first decomposition with a
                                    // zero parent transform, then placement and GH_Mesh wrapping
                                    // into {i;k;m}.
                                    Transform transformationToPosition = Engine.IFCImport2x3.GetPlacementTransformation(element.ObjectPlacement);

                                    var representations = element.Representation?.Representations?.GetEnumerator();
                                    if (representations != null)
                                    {
                                        geometries = new List<GeometryBase>();
                                        while (representations.MoveNext())
                                        {
                                            if (Convert.ToString(representations.Current.RepresentationIdentifier
                                                    .Value).ToLower() == "body")
                                            {
                                                List<GeometryBase> elementGeoms =
                                                    Engine.IFCImport2x3.UnwrapGeometry(representations.Current);
                                                if (elementGeoms.Contains(null))
                                                {
                                                    Messages.Add(string.Format(
                                                        "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                        element.GlobalId.ToString(), element.EntityLabel));
                                                }

                                                if (elementGeoms != null)
                                                {
                                                    geometries.AddRange(elementGeoms);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        IEnumerable<IfcObjectDefinition> subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                                        if (subelements != null)
                                        {
                                            // Zero translation, so the placement step further down
                                            // leaves sub-element geometry where its own placement
                                            // put it.
                                            transformationToPosition = Transform.Translation(0, 0, 0);

                                            foreach (IfcObjectDefinition subelement in subelements)
                                            {
                                                IfcElement subElement = subelement as IfcElement;
                                                if (subElement != null)
                                                {
                                                    if (geometries == null)
                                                    {
                                                        geometries = new List<GeometryBase>();
                                                    }

                                                    Transform transformationToPositionSubElement =Engine.IFCImport2x3.GetPlacementTransformation(subElement.ObjectPlacement);

                                                    var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                                    if (subRepresentations != null)
                                                    {
                                                        while (subRepresentations.MoveNext())
                                                        {
                                                            if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier).ToLower() == "body")
                                                            {
                                                                List<GeometryBase> elementGeoms = Engine.IFCImport2x3.UnwrapGeometry(subRepresentations.Current);
                                                                if (elementGeoms.Contains(null))
                                                                {
                                                                    Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                                        subElement.GlobalId.ToString(),
                                                                        subElement.EntityLabel));
                                                                }

                                                                if (elementGeoms != null)
                                                                {
                                                                    if (transformationToPositionSubElement.IsValid)
                                                                    {
                                                                        elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                                    }

                                                                    geometries.AddRange(elementGeoms);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Raises the same empty-geometry warning as for a plain
                                    // element; the part's text is already in its {i;k;m} branches.
                                    if (geometries != null && !geometries.Any())
                                    {
                                        Messages.Add(string.Format(
                                            "IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }

                                    if (geometries != null && geometries.Any())
                                    {
                                        if (CreateMesh)
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            // Part geometry shares the {i;k;m} branch number with
                                            // the part's text data, so one path reaches everything
                                            // belonging to one part.
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                        }
                                        else
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                        }

                                    }

                                    // Part set names sit at {i;k;m} next to the part's other data,
                                    // and the properties of set p at {i;k;m;p}. The first set of
                                    // part 2 of assembly 0 in facility 1 is found at {1;0;2;0}.
                                    int k4 = 0;
                                    for (int p = 0; p < psets.Count; p++)
                                    {
                                        GH_Path ghPath3 = new GH_Path(i, k, j2, k4);
                                        outAssemblyPartsPSets.Append(new GH_String(psets[p]), ghPath2);
                                        outAssemblyPartsPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath2);
                                        outAssemblyPartsAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath3);
                                        outAssemblyPartsAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath3);
                                        outAssemblyPartsAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath3);
                                        outAssemblyPartsAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath3);
                                        k4++;
                                    }

                                    // Advanced only after a part has been completely written.
                                    j2++;
                                }
                            }
                            else
                            {
                                // Reached for null parts only, once per null entry.
                                Messages.Add("Some IFC elements inside assembly was skipped. Type is not implemented. Check result.");
                            }
                        }

                        // k advances once per assembly, whatever the number of parts, even for an
                        // assembly with none.
                        k++;
                    }
                    else
                    {
                        // Anything in the joined list that is not an IfcElement is skipped with
                        // this warning, once per object.
                        Messages.Add("Some IFC elements was skipped. Type is not implemented. Check result.");
                    }
                }

                // Reached only by facilities that passed the name filter.
                i++;
            }
        }

        /// <summary>
        /// The IFC2x3 walk over IFC4 classes, with two differences. The type object comes from the
        /// first IfcRelDefinesByType relation in IsTypedBy. Each element's voiding features are
        /// also collected, as void geometry, into the voids trees at the same branch as the body
        /// geometry.
        /// </summary>
        protected void UnwrapIFC4(IfcStore ifcStore, List<string> facilityNames, List<string> facilityPartNames)
        {
            var facilities = Engine.IFCImport4.GetFacilities(ifcStore);
            int i = 0; //facility
            while (facilities.MoveNext())
            {
                // IFC4 facilities are IfcBuilding objects as well, taken from the IFC4
                // product-extension namespace.
                Xbim.Ifc4.ProductExtension.IfcBuilding facility = facilities.Current;
                if (facilityNames.Any())
                {
                    if (!facilityNames.Contains(facility.Name.HasValue ? (string)facility.Name.Value : null))
                    {
                        continue;
                    }
                }

                // Same join as for IFC2x3, using the IFC4 engine's facility, part and part-element
                // enumerators.
                var elements = JoinFacilityPartElements(Engine.IFCImport4.GetFacilityElements(facility), Engine.IFCImport4.GetFacilityParts(facility),
                    p => p.Name.HasValue ? (string)p.Name.Value : null, Engine.IFCImport4.GetFacilityPartElements, facilityPartNames);
                int j = 0; //element
                int k = 0; //assembly
                while (elements.MoveNext())
                {
                    // Type tests use the IFC4 classes. An IFC2x3 class would never match an object
                    // read through this schema.
                    if (elements.Current is Xbim.Ifc4.ProductExtension.IfcElement && !(elements.Current is Xbim.Ifc4.ProductExtension.IfcElementAssembly))
                    {
                        GH_Path ghPath0 = new GH_Path(i);
                        GH_Path ghPath = new GH_Path(i, j);
                        Xbim.Ifc4.ProductExtension.IfcElement element = elements.Current as Xbim.Ifc4.ProductExtension.IfcElement;

                        Engine.IFCImport4.UnwrapElement(element,
                            out string name,
                            out string material,
                            out string description,
                            out string type,
                            out List<Grasshopper.Kernel.Types.GH_Colour> colors,
                            out List<string> layerNames);

                        // geometriesVoids stays null unless the element has at least one opening
                        // relation.
                        List<GeometryBase> geometries = null;
                        List<GeometryBase> geometriesVoids = null;
                        // Openings are gathered before the type lookup and the body geometry,
                        // since they depend only on the element's opening relations.
                        var openings = element.HasOpenings;
                        if (openings != null && openings.Any())
                        {
                            geometriesVoids = new List<GeometryBase>();
                            foreach (var opening in openings)
                            {
                                // Only openings that are IfcVoidingFeature contribute.
                                // IfcOpeningElement and other subtraction features are skipped
                                // without a warning.
                                Xbim.Ifc4.StructuralElementsDomain.IfcVoidingFeature voidingFeature =
                                    opening.RelatedOpeningElement as Xbim.Ifc4.StructuralElementsDomain.IfcVoidingFeature;
                                if (voidingFeature == null)
                                {
                                    continue;
                                }
                                // Each void is placed by its own ObjectPlacement. The host
                                // element's transform, applied later, touches only body geometry.
                                Transform openingTransforamtion = Engine.IFCImport4.GetPlacementTransformation(voidingFeature.ObjectPlacement);

                                var representationsVoids = voidingFeature.Representation?.Representations?.GetEnumerator();
                                if (representationsVoids != null)
                                {
                                    while (representationsVoids.MoveNext())
                                    {
                                        if (Convert.ToString(representationsVoids.Current.RepresentationIdentifier).ToLower() ==
                                            "body")
                                        {
                                            // Unlike body geometry, a null inside the void list
                                            // raises no warning and is kept as it is.
                                            List<GeometryBase> opGeoms = Engine.IFCImport4.UnwrapGeometry(representationsVoids.Current);
                                            if (opGeoms != null)
                                            {
                                                if (openingTransforamtion.IsValid)
                                                {
                                                    opGeoms.ForEach(r => r?.Transform(openingTransforamtion));
                                                }
                                                geometriesVoids.AddRange(opGeoms);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // IsTypedBy is a list of relations here. Only the first relation's
                        // RelatingType is used, and an empty list or a missing type keeps the
                        // element's own values.
                        if (element.IsTypedBy.Any())
                        {
                            Xbim.Ifc4.Kernel.IfcTypeObject elementType = element.IsTypedBy.FirstOrDefault()?.RelatingType;
                            if (elementType != null)
                            {
                                Engine.IFCImport4.UnwrapElement(elementType, out name, out material, out description, out type);
                            }
                        }

                        outElementNames.Append(new GH_String(name), ghPath0);
                        outElementDescription.Append(new GH_String(description), ghPath0);
                        outElementTypes.Append(new GH_String(type), ghPath0);
                        outElementMaterials.Append(new GH_String(material), ghPath0);
                        outElementLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath0);
                        outElementColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath0);


                        Engine.IFCImport4.UnwrapPropertySets(element,
                            out List<string> psets,
                            out List<string> psetDescriptions,
                            out List<List<string>> propertyNames,
                            out List<List<string>> propertyDescription,
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits);

                        // The host element's placement, applied later to body geometry only and
                        // not to voids.
                        Transform transformationToPosition = Engine.IFCImport4.GetPlacementTransformation(element.ObjectPlacement);

                        var representations = element.Representation?.Representations?.GetEnumerator();
                        if (representations != null)
                        {
                            geometries = new List<GeometryBase>();
                            while (representations.MoveNext())
                            {
                                if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() ==
                                    "body")
                                {
                                    List<GeometryBase> elementGeoms =
                                        Engine.IFCImport4.UnwrapGeometry(representations.Current);
                                    if (elementGeoms.Contains(null))
                                    {
                                        Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot " +
                                                                   "be constructed and mesh result is null.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }
                                    if (elementGeoms != null)
                                    {
                                        geometries.AddRange(elementGeoms);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The first decomposition relation only; its objects are treated as
                            // IfcObjectDefinition in the loop below.
                            var subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                            if (subelements != null)
                            {
                                // Zero translation, so sub-element geometry keeps the position
                                // given by each sub-element's own placement.
                                transformationToPosition = Transform.Translation(0, 0, 0);

                                foreach (Xbim.Ifc4.Kernel.IfcObjectDefinition subelement in subelements)
                                {
                                    Xbim.Ifc4.ProductExtension.IfcElement subElement = subelement as Xbim.Ifc4.ProductExtension.IfcElement;
                                    if (subElement != null)
                                    {
                                        if (geometries == null)
                                        {
                                            geometries = new List<GeometryBase>();
                                        }

                                        Transform transformationToPositionSubElement = Engine.IFCImport4.GetPlacementTransformation(subElement.ObjectPlacement);

                                        var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                        if (subRepresentations != null)
                                        {
                                            while (subRepresentations.MoveNext())
                                            {
                                                if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier
                                                        .Value).ToLower() == "body")
                                                {
                                                    List<GeometryBase> elementGeoms =
                                                        Engine.IFCImport4.UnwrapGeometry(subRepresentations.Current);
                                                    if (elementGeoms.Contains(null))
                                                    {
                                                        Messages.Add(string.Format(
                                                            "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                            subElement.GlobalId.ToString(),
                                                            subElement.EntityLabel));
                                                    }

                                                    if (elementGeoms != null)
                                                    {
                                                        if (transformationToPositionSubElement.IsValid)
                                                        {
                                                            elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                        }

                                                        geometries.AddRange(elementGeoms);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (geometries != null && !geometries.Any())
                        {
                            Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} cannot " +
                                                       "be reconstructed or is not implemented.",
                                element.GlobalId.ToString(), element.EntityLabel));
                        }

                        // Voids are written only when the element also has body geometry, and then
                        // to the same {i;j} branch. An element whose body could not be read loses
                        // its voids as well.
                        if (geometries != null && geometries.Any())
                        {
                            if (CreateMesh)
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                                // In this branch voids are wrapped as GH_Mesh. The other branch
                                // uses GH_Brep, and either cast gives an empty wrapper for
                                // geometry of the other kind.
                                if (geometriesVoids != null && geometriesVoids.Any())
                                {
                                    outElementGeometriesVoids.AppendRange(
                                        geometriesVoids.Select(p => new GH_Mesh(p as Mesh)).ToList(),ghPath);
                                }

                            }
                            else
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                                if (geometriesVoids != null && geometriesVoids.Any())
                                {
                                    // Used only when CreateMesh is false. A void that is a Mesh
                                    // becomes a GH_Brep without a value here.
                                    outElementGeometriesVoids.AppendRange(
                                        geometriesVoids.Select(p => new GH_Brep(p as Brep)).ToList(), ghPath);
                                }
                            }
                        }

                        // Property layout as in the IFC2x3 routine: set names at {i;j}, properties
                        // at {i;j;p}.
                        int k2 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            GH_Path ghPath2 = new GH_Path(i, j, k2);
                            outElementPSets.Append(new GH_String(psets[p]), ghPath);
                            outElementPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath);
                            outElementAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outElementAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outElementAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outElementAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k2++;
                        }
                        j++;
                    }
                    else if (elements.Current is Xbim.Ifc4.ProductExtension.IfcElementAssembly)
                    {
                        // Assembly handling as in the IFC2x3 routine, except that parts also
                        // gather void geometry.
                        GH_Path ghPath = new GH_Path(i);
                        Xbim.Ifc4.ProductExtension.IfcElementAssembly elementAssembly = elements.Current as Xbim.Ifc4.ProductExtension.IfcElementAssembly;
                        var assemblyElements = Engine.IFCImport4.UnwrapAssembly(ifcStore,
                            elementAssembly, out string name,
                            out string material,
                            out string description,
                            out string type,
                            out List<string> layerNames);
                        outAssemblyNames.Append(new GH_String(name), ghPath);
                        outAssemblyDescription.Append(new GH_String(description), ghPath);
                        outAssemblyMaterials.Append(new GH_String(material), ghPath);
                        outAssemblyLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath);


                        // Written before the part loop, which reuses these out variables for every
                        // part.
                        Engine.IFCImport4.UnwrapPropertySets(elementAssembly, out List<string> psets, 
                            out List<string> psetDescriptions, 
                            out List<List<string>> propertyNames, 
                            out List<List<string>> propertyDescription, 
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits); 

                        int k3 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            GH_Path ghPath1 = new GH_Path(i, k);
                            GH_Path ghPath2 = new GH_Path(i, k, k3);
                            outAssemblyPSets.Append(new GH_String(psets[p]), ghPath1);
                            outAssemblyPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath1);
                            outAssemblyAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outAssemblyAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outAssemblyAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outAssemblyAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k3++;
                        }

                        // Counter of processed parts within one assembly; it supplies the third
                        // path index.
                        int j2 = 0; //assebly element
                        while (assemblyElements.MoveNext())
                        {
                            if (assemblyElements.Current != null)
                            {
                                // IFC4 opening elements found among the parts are dropped without
                                // a message.
                                if (!(assemblyElements.Current is Xbim.Ifc4.ProductExtension.IfcOpeningElement))
                                {
                                    GH_Path ghPath2 = new GH_Path(i, k, j2);
                                    Xbim.Ifc4.ProductExtension.IfcElement element = assemblyElements.Current;
                                    List<GeometryBase> geometries = null;
                                    // Void list for this part, null unless the part has openings.
                                    List<GeometryBase> geometriesVoids = null;

                                    Engine.IFCImport4.UnwrapElement(element,
                                        out name,
                                        out material,
                                        out description,
                                        out type,
                                        out List<GH_Colour> colors,
                                        out layerNames);

                                    // Parts collect voiding-feature geometry the same way plain
                                    // elements do, before the type override.
                                    var openings = element.HasOpenings;
                                    if (openings != null && openings.Any())
                                    {
                                        geometriesVoids = new List<GeometryBase>();
                                        foreach (var opening in openings)
                                        {
                                            Xbim.Ifc4.StructuralElementsDomain.IfcVoidingFeature voidingFeature =
                                                opening.RelatedOpeningElement as Xbim.Ifc4.StructuralElementsDomain.IfcVoidingFeature;
                                            if (voidingFeature == null)
                                            {
                                                continue;
                                            }
                                            Transform openingTransforamtion = Engine.IFCImport4.GetPlacementTransformation(voidingFeature.ObjectPlacement);

                                            var representationsVoids = voidingFeature.Representation?.Representations?.GetEnumerator();
                                            if (representationsVoids != null)
                                            {
                                                while (representationsVoids.MoveNext())
                                                {
                                                    if (Convert.ToString(representationsVoids.Current.RepresentationIdentifier).ToLower() ==
                                                        "body")
                                                    {
                                                        List<GeometryBase> opGeoms = Engine.IFCImport4.UnwrapGeometry(representationsVoids.Current);
                                                        if (opGeoms != null)
                                                        {
                                                            if (openingTransforamtion.IsValid)
                                                            {
                                                                opGeoms.ForEach(r => r?.Transform(openingTransforamtion));
                                                            }
                                                            geometriesVoids.AddRange(opGeoms);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (element.IsTypedBy.Any())
                                    {
                                        // Type override as for IFC4 plain elements: first relation
                                        // only, replacing the text fields but not colours or
                                        // layers.
                                        Xbim.Ifc4.Kernel.IfcTypeObject elementType = element.IsTypedBy.FirstOrDefault()?.RelatingType;
                                        if (elementType != null)
                                        {
                                            Engine.IFCImport4.UnwrapElement(elementType, out name, out material, out description, out type);
                                        }
                                    }

                                    outAssemblyPartsNames.Append(new GH_String(name), ghPath2);
                                    outAssemblyPartsDescription.Append(new GH_String(description), ghPath2);
                                    outAssemblyPartsTypes.Append(new GH_String(type), ghPath2);
                                    outAssemblyPartsMaterials.Append(new GH_String(material), ghPath2);
                                    outAssemblyPartsLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath2);
                                    outAssemblyPartsColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath2);

                                    Engine.IFCImport4.UnwrapPropertySets(element, 
                                        out psets,
                                        out psetDescriptions,
                                        out propertyNames,
                                        out propertyDescription,
                                        out propertyValues,
                                        out propertyUnits);

                                    // The part's placement, applied later to its body geometry
                                    // only.
                                    Transform transformationToPosition = Engine.IFCImport4.GetPlacementTransformation(element.ObjectPlacement);

                                    var representations = element.Representation?.Representations?.GetEnumerator();
                                    if (representations != null)
                                    {
                                        geometries = new List<GeometryBase>();
                                        while (representations.MoveNext())
                                        {
                                            if (Convert.ToString(representations.Current.RepresentationIdentifier
                                                    .Value).ToLower() == "body")
                                            {
                                                List<GeometryBase> elementGeoms =
                                                    Engine.IFCImport4.UnwrapGeometry(representations.Current);
                                                if (elementGeoms.Contains(null))
                                                {
                                                    Messages.Add(string.Format(
                                                        "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                        element.GlobalId.ToString(), element.EntityLabel));
                                                }

                                                if (elementGeoms != null)
                                                {
                                                    geometries.AddRange(elementGeoms);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Decomposition fallback for parts: objects of the first
                                        // IsDecomposedBy relation.
                                        IEnumerable<Xbim.Ifc4.Kernel.IfcObjectDefinition> subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                                        if (subelements != null)
                                        {
                                            // Zero translation, so the later placement step leaves
                                            // sub-element geometry where its own placement put it.
                                            transformationToPosition = Transform.Translation(0, 0, 0);

                                            foreach (Xbim.Ifc4.Kernel.IfcObjectDefinition subelement in subelements)
                                            {
                                                Xbim.Ifc4.ProductExtension.IfcElement subElement =
                                                    subelement as Xbim.Ifc4.ProductExtension.IfcElement;
                                                if (subElement != null)
                                                {
                                                    if (geometries == null)
                                                    {
                                                        geometries = new List<GeometryBase>();
                                                    }

                                                    Transform transformationToPositionSubElement = Engine.IFCImport4.GetPlacementTransformation(subElement.ObjectPlacement);

                                                    var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                                    if (subRepresentations != null)
                                                    {
                                                        while (subRepresentations.MoveNext())
                                                        {
                                                            if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier).ToLower() == "body")
                                                            {
                                                                List<GeometryBase> elementGeoms = Engine.IFCImport4.UnwrapGeometry(subRepresentations.Current);
                                                                if (elementGeoms.Contains(null))
                                                                {
                                                                    Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                                        subElement.GlobalId.ToString(),subElement.EntityLabel));
                                                                }

                                                                if (elementGeoms != null)
                                                                {
                                                                    if (transformationToPositionSubElement.IsValid)
                                                                    {
                                                                        elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                                    }

                                                                    geometries.AddRange(elementGeoms);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (geometries != null && !geometries.Any())
                                    {
                                        Messages.Add(string.Format(
                                            "IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }

                                    if (geometries != null && geometries.Any())
                                    {
                                        if (CreateMesh)
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            // Part voids go to {i;k;m} only when the part has body
                                            // geometry.
                                            if (geometriesVoids != null && geometriesVoids.Any())
                                            {
                                                outAssemblyPartstGeometriesVoids.AppendRange(geometriesVoids.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            }
                                        }
                                        else
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            if (geometriesVoids != null && geometriesVoids.Any())
                                            {
                                                outAssemblyPartstGeometriesVoids.AppendRange(geometriesVoids.Select(p => new GH_Brep(p as Brep)).ToList(), ghPath2);
                                            }
                                        }
                                    }

                                    // Part property layout: set names at {i;k;m}, properties at
                                    // {i;k;m;p}.
                                    int k4 = 0;
                                    for (int p = 0; p < psets.Count; p++)
                                    {
                                        GH_Path ghPath3 = new GH_Path(i, k, j2, k4);
                                        outAssemblyPartsPSets.Append(new GH_String(psets[p]), ghPath2);
                                        outAssemblyPartsPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath2);
                                        outAssemblyPartsAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath3);
                                        outAssemblyPartsAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath3);
                                        outAssemblyPartsAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath3);
                                        outAssemblyPartsAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath3);
                                        k4++;
                                    }

                                    j2++;
                                }
                            }
                            else
                            {
                                Messages.Add("Some IFC elements inside assembly was skipped. Type is not implemented. Check result.");
                            }
                        }

                        // One step per assembly, regardless of how many parts were kept.
                        k++;
                    }
                    else
                    {
                        Messages.Add("Some IFC elements was skipped. Type is not implemented. Check result.");
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// The IFC4 walk over IFC4x3 classes. Facilities are typed here as IfcFacility, the IFC4x3
        /// supertype of buildings and of other facility kinds such as bridges and roads, and the
        /// name filter applies to whatever the engine returns.
        /// </summary>
        protected void UnwrapIFC4x3(IfcStore ifcStore, List<string> facilityNames, List<string> facilityPartNames)
        {
            var facilities = Engine.IFCImport4x3.GetFacilities(ifcStore);
            int i = 0; //facility
            while (facilities.MoveNext())
            {
                // Name, parts and elements are read through the IFC4x3 engine, so the facility is
                // typed as IfcFacility and not as a building.
                Xbim.Ifc4x3.ProductExtension.IfcFacility facility = facilities.Current;
                if (facilityNames.Any())
                {
                    if (!facilityNames.Contains(facility.Name.HasValue ? (string)facility.Name.Value : null))
                    {
                        continue;
                    }
                }

                // Same join as in the other schemas, using the IFC4x3 engine's enumerators.
                var elements = JoinFacilityPartElements(Engine.IFCImport4x3.GetFacilityElements(facility), Engine.IFCImport4x3.GetFacilityParts(facility),
                    p => p.Name.HasValue ? (string)p.Name.Value : null, Engine.IFCImport4x3.GetFacilityPartElements, facilityPartNames);
                int j = 0; //element
                int k = 0; //assembly
                while (elements.MoveNext())
                {
                    // Type tests use the IFC4x3 classes; an IFC4 class would never match an object
                    // read through this schema.
                    if (elements.Current is Xbim.Ifc4x3.ProductExtension.IfcElement && !(elements.Current is Xbim.Ifc4x3.ProductExtension.IfcElementAssembly))
                    {
                        GH_Path ghPath0 = new GH_Path(i);
                        GH_Path ghPath = new GH_Path(i, j);
                        Xbim.Ifc4x3.ProductExtension.IfcElement element = elements.Current as Xbim.Ifc4x3.ProductExtension.IfcElement;

                        Engine.IFCImport4x3.UnwrapElement(element,
                            out string name,
                            out string material,
                            out string description,
                            out string type,
                            out List<Grasshopper.Kernel.Types.GH_Colour> colors,
                            out List<string> layerNames);

                        List<GeometryBase> geometries = null;
                        List<GeometryBase> geometriesVoids = null;
                        var openings = element.HasOpenings;
                        if (openings != null && openings.Any())
                        {
                            geometriesVoids = new List<GeometryBase>();
                            foreach (var opening in openings)
                            {
                                // IFC4x3 has its own IfcVoidingFeature class, so the IFC4 class
                                // would never match here.
                                Xbim.Ifc4x3.StructuralElementsDomain.IfcVoidingFeature voidingFeature =
                                    opening.RelatedOpeningElement as Xbim.Ifc4x3.StructuralElementsDomain.IfcVoidingFeature;
                                if (voidingFeature == null)
                                {
                                    continue;
                                }
                                // The opening's own placement, applied only to that opening's void
                                // geometry.
                                Transform openingTransforamtion = Engine.IFCImport4x3.GetPlacementTransformation(voidingFeature.ObjectPlacement);

                                var representationsVoids = voidingFeature.Representation?.Representations?.GetEnumerator();
                                if (representationsVoids != null)
                                {
                                    while (representationsVoids.MoveNext())
                                    {
                                        if (Convert.ToString(representationsVoids.Current.RepresentationIdentifier).ToLower() ==
                                            "body")
                                        {
                                            List<GeometryBase> opGeoms = Engine.IFCImport4x3.UnwrapGeometry(representationsVoids.Current);
                                            if (opGeoms != null)
                                            {
                                                if (openingTransforamtion.IsValid)
                                                {
                                                    opGeoms.ForEach(r => r?.Transform(openingTransforamtion));
                                                }
                                                geometriesVoids.AddRange(opGeoms);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // First type relation only; an empty list or a missing type keeps the
                        // element's own values.
                        if (element.IsTypedBy.Any())
                        {
                            Xbim.Ifc4x3.Kernel.IfcTypeObject elementType = element.IsTypedBy.FirstOrDefault()?.RelatingType;
                            if (elementType != null)
                            {
                                Engine.IFCImport4x3.UnwrapElement(elementType, out name, out material, out description, out type);
                            }
                        }

                        outElementNames.Append(new GH_String(name), ghPath0);
                        outElementDescription.Append(new GH_String(description), ghPath0);
                        outElementTypes.Append(new GH_String(type), ghPath0);
                        outElementMaterials.Append(new GH_String(material), ghPath0);
                        outElementLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath0);
                        outElementColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath0);


                        Engine.IFCImport4x3.UnwrapPropertySets(element,
                            out List<string> psets,
                            out List<string> psetDescriptions,
                            out List<List<string>> propertyNames,
                            out List<List<string>> propertyDescription,
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits);
                        
                        // The host element's placement, applied later to body geometry only.
                        Transform transformationToPosition = Engine.IFCImport4x3.GetPlacementTransformation(element.ObjectPlacement);

                        var representations = element.Representation?.Representations?.GetEnumerator();
                        if (representations != null)
                        {
                            geometries = new List<GeometryBase>();
                            while (representations.MoveNext())
                            {
                                if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() ==
                                    "body")
                                {
                                    List<GeometryBase> elementGeoms =
                                        Engine.IFCImport4x3.UnwrapGeometry(representations.Current);
                                    if (elementGeoms.Contains(null))
                                    {
                                        Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot " +
                                                                   "be constructed and mesh result is null.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }
                                    if (elementGeoms != null)
                                    {
                                        geometries.AddRange(elementGeoms);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // First decomposition relation only, used when the element has no
                            // representation list.
                            var subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                            if (subelements != null)
                            {
                                // Zero translation, so sub-element geometry keeps its own
                                // placement.
                                transformationToPosition = Transform.Translation(0, 0, 0);

                                foreach (Xbim.Ifc4x3.Kernel.IfcObjectDefinition subelement in subelements)
                                {
                                    Xbim.Ifc4x3.ProductExtension.IfcElement subElement = subelement as Xbim.Ifc4x3.ProductExtension.IfcElement;
                                    if (subElement != null)
                                    {
                                        if (geometries == null)
                                        {
                                            geometries = new List<GeometryBase>();
                                        }

                                        Transform transformationToPositionSubElement = Engine.IFCImport4x3.GetPlacementTransformation(subElement.ObjectPlacement);

                                        var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                        if (subRepresentations != null)
                                        {
                                            while (subRepresentations.MoveNext())
                                            {
                                                if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier
                                                        .Value).ToLower() == "body")
                                                {
                                                    List<GeometryBase> elementGeoms =
                                                        Engine.IFCImport4x3.UnwrapGeometry(subRepresentations.Current);
                                                    if (elementGeoms.Contains(null))
                                                    {
                                                        Messages.Add(string.Format(
                                                            "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                            subElement.GlobalId.ToString(),
                                                            subElement.EntityLabel));
                                                    }

                                                    if (elementGeoms != null)
                                                    {
                                                        if (transformationToPositionSubElement.IsValid)
                                                        {
                                                            elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                        }

                                                        geometries.AddRange(elementGeoms);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (geometries != null && !geometries.Any())
                        {
                            Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} cannot " +
                                                       "be reconstructed or is not implemented.",
                                element.GlobalId.ToString(), element.EntityLabel));
                        }

                        // Voids are written only when the element has body geometry, in the same
                        // {i;j} branch.
                        if (geometries != null && geometries.Any())
                        {
                            if (CreateMesh)
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                                if (geometriesVoids != null && geometriesVoids.Any())
                                {
                                    outElementGeometriesVoids.AppendRange(
                                        geometriesVoids.Select(p => new GH_Mesh(p as Mesh)).ToList(),ghPath);
                                }

                            }
                            else
                            {
                                foreach (GeometryBase geom in geometries)
                                {
                                    if (geom != null && transformationToPosition.IsValid)
                                    {
                                        geom.Transform(transformationToPosition);
                                    }
                                }
                                outElementGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath);
                                if (geometriesVoids != null && geometriesVoids.Any())
                                {
                                    outElementGeometriesVoids.AppendRange(
                                        geometriesVoids.Select(p => new GH_Brep(p as Brep)).ToList(), ghPath);
                                }
                            }
                        }

                        // Property layout as in the other routines: set names at {i;j}, properties
                        // at {i;j;p}.
                        int k2 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            GH_Path ghPath2 = new GH_Path(i, j, k2);
                            outElementPSets.Append(new GH_String(psets[p]), ghPath);
                            outElementPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath);
                            outElementAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outElementAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outElementAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outElementAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k2++;
                        }
                        j++;
                    }
                    else if (elements.Current is Xbim.Ifc4x3.ProductExtension.IfcElementAssembly)
                    {
                        // Assembly text goes to {i}, as in the other schemas.
                        GH_Path ghPath = new GH_Path(i);
                        Xbim.Ifc4x3.ProductExtension.IfcElementAssembly elementAssembly = elements.Current as Xbim.Ifc4x3.ProductExtension.IfcElementAssembly;
                        var assemblyElements = Engine.IFCImport4x3.UnwrapAssembly(ifcStore,
                            elementAssembly, out string name,
                            out string material,
                            out string description,
                            out string type,
                            out List<string> layerNames);
                        outAssemblyNames.Append(new GH_String(name), ghPath);
                        outAssemblyDescription.Append(new GH_String(description), ghPath);
                        outAssemblyMaterials.Append(new GH_String(material), ghPath);
                        outAssemblyLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath);


                        // Written before the part loop, because the loop reuses these out
                        // variables for every part.
                        Engine.IFCImport4x3.UnwrapPropertySets(elementAssembly, out List<string> psets, 
                            out List<string> psetDescriptions, 
                            out List<List<string>> propertyNames, 
                            out List<List<string>> propertyDescription, 
                            out List<List<string>> propertyValues,
                            out List<List<string>> propertyUnits); 

                        int k3 = 0;
                        for (int p = 0; p < psets.Count; p++)
                        {
                            GH_Path ghPath1 = new GH_Path(i, k);
                            GH_Path ghPath2 = new GH_Path(i, k, k3);
                            outAssemblyPSets.Append(new GH_String(psets[p]), ghPath1);
                            outAssemblyPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath1);
                            outAssemblyAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath2);
                            outAssemblyAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath2);
                            outAssemblyAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath2);
                            outAssemblyAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath2);
                            k3++;
                        }

                        // Counter of processed parts within one assembly; it supplies the third
                        // path index.
                        int j2 = 0; //assebly element
                        while (assemblyElements.MoveNext())
                        {
                            if (assemblyElements.Current != null)
                            {
                                // IFC4x3 opening elements among the parts are dropped without a
                                // message.
                                if (!(assemblyElements.Current is Xbim.Ifc4x3.ProductExtension.IfcOpeningElement))
                                {
                                    GH_Path ghPath2 = new GH_Path(i, k, j2);
                                    Xbim.Ifc4x3.ProductExtension.IfcElement element = assemblyElements.Current;

                                    Engine.IFCImport4x3.UnwrapElement(element,
                                        out name,
                                        out material,
                                        out description,
                                        out type,
                                        out List<GH_Colour> colors,
                                        out layerNames);

                                    List<GeometryBase> geometries = null;
                                    List<GeometryBase> geometriesVoids = null;
                                    // Part voids are gathered from IfcVoidingFeature openings
                                    // only, each placed by its own placement.
                                    var openings = element.HasOpenings;
                                    if (openings != null && openings.Any())
                                    {
                                        geometriesVoids = new List<GeometryBase>();
                                        foreach (var opening in openings)
                                        {
                                            Xbim.Ifc4x3.StructuralElementsDomain.IfcVoidingFeature voidingFeature =
                                                opening.RelatedOpeningElement as Xbim.Ifc4x3.StructuralElementsDomain.IfcVoidingFeature;
                                            if (voidingFeature == null)
                                            {
                                                continue;
                                            }
                                            Transform openingTransforamtion = Engine.IFCImport4x3.GetPlacementTransformation(voidingFeature.ObjectPlacement);

                                            var representationsVoids = voidingFeature.Representation?.Representations?.GetEnumerator();
                                            if (representationsVoids != null)
                                            {
                                                while (representationsVoids.MoveNext())
                                                {
                                                    if (Convert.ToString(representationsVoids.Current.RepresentationIdentifier).ToLower() ==
                                                        "body")
                                                    {
                                                        List<GeometryBase> opGeoms = Engine.IFCImport4x3.UnwrapGeometry(representationsVoids.Current);
                                                        if (opGeoms != null)
                                                        {
                                                            if (openingTransforamtion.IsValid)
                                                            {
                                                                opGeoms.ForEach(r => r?.Transform(openingTransforamtion));
                                                            }
                                                            geometriesVoids.AddRange(opGeoms);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (element.IsTypedBy.Any())
                                    {
                                        // Type override as for IFC4x3 plain elements.
                                        Xbim.Ifc4x3.Kernel.IfcTypeObject elementType = element.IsTypedBy.FirstOrDefault()?.RelatingType;
                                        if (elementType != null)
                                        {
                                            Engine.IFCImport4x3.UnwrapElement(elementType, out name, out material, out description, out type);
                                        }
                                    }

                                    outAssemblyPartsNames.Append(new GH_String(name), ghPath2);
                                    outAssemblyPartsDescription.Append(new GH_String(description), ghPath2);
                                    outAssemblyPartsTypes.Append(new GH_String(type), ghPath2);
                                    outAssemblyPartsMaterials.Append(new GH_String(material), ghPath2);
                                    outAssemblyPartsLayers.AppendRange(layerNames.Any() == false ? new List<GH_String>() { null } : ConvertToGHString(layerNames), ghPath2);
                                    outAssemblyPartsColors.AppendRange(colors.Any() == false ? new List<GH_Colour>() { null } : colors, ghPath2);

                                    Engine.IFCImport4x3.UnwrapPropertySets(element, 
                                        out psets, 
                                        out psetDescriptions, 
                                        out propertyNames, 
                                        out propertyDescription, 
                                        out propertyValues,
                                        out propertyUnits);

                                    // The part's placement, applied later to its body geometry
                                    // only.
                                    Transform transformationToPosition = Engine.IFCImport4x3.GetPlacementTransformation(element.ObjectPlacement);

                                    var representations = element.Representation?.Representations?.GetEnumerator();
                                    if (representations != null)
                                    {
                                        geometries = new List<GeometryBase>();
                                        while (representations.MoveNext())
                                        {
                                            if (Convert.ToString(representations.Current.RepresentationIdentifier
                                                    .Value).ToLower() == "body")
                                            {
                                                List<GeometryBase> elementGeoms =
                                                    Engine.IFCImport4x3.UnwrapGeometry(representations.Current);
                                                if (elementGeoms.Contains(null))
                                                {
                                                    Messages.Add(string.Format(
                                                        "IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                        element.GlobalId.ToString(), element.EntityLabel));
                                                }

                                                if (elementGeoms != null)
                                                {
                                                    geometries.AddRange(elementGeoms);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Decomposition fallback for parts: objects of the first
                                        // IsDecomposedBy relation.
                                        IEnumerable<Xbim.Ifc4x3.Kernel.IfcObjectDefinition> subelements = element.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;

                                        if (subelements != null)
                                        {
                                            // Zero translation, so the later placement step leaves
                                            // sub-element geometry in place.
                                            transformationToPosition = Transform.Translation(0, 0, 0);

                                            foreach (Xbim.Ifc4x3.Kernel.IfcObjectDefinition subelement in subelements)
                                            {
                                                Xbim.Ifc4x3.ProductExtension.IfcElement subElement =
                                                    subelement as Xbim.Ifc4x3.ProductExtension.IfcElement;
                                                if (subElement != null)
                                                {
                                                    if (geometries == null)
                                                    {
                                                        geometries = new List<GeometryBase>();
                                                    }

                                                    Transform transformationToPositionSubElement = Engine.IFCImport4x3.GetPlacementTransformation(subElement.ObjectPlacement);

                                                    var subRepresentations = subElement.Representation?.Representations?.GetEnumerator();
                                                    if (subRepresentations != null)
                                                    {
                                                        while (subRepresentations.MoveNext())
                                                        {
                                                            if (Convert.ToString(subRepresentations.Current.RepresentationIdentifier).ToLower() == "body")
                                                            {
                                                                List<GeometryBase> elementGeoms = Engine.IFCImport4x3.UnwrapGeometry(subRepresentations.Current);
                                                                if (elementGeoms.Contains(null))
                                                                {
                                                                    Messages.Add(string.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.",
                                                                        subElement.GlobalId.ToString(), subElement.EntityLabel));
                                                                }

                                                                if (elementGeoms != null)
                                                                {
                                                                    if (transformationToPositionSubElement.IsValid)
                                                                    {
                                                                        elementGeoms.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                                    }

                                                                    geometries.AddRange(elementGeoms);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (geometries != null && !geometries.Any())
                                    {
                                        Messages.Add(string.Format(
                                            "IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.",
                                            element.GlobalId.ToString(), element.EntityLabel));
                                    }

                                    // Part body and void geometry go to {i;k;m}; voids only when a
                                    // body exists.
                                    if (geometries != null && geometries.Any())
                                    {
                                        if (CreateMesh)
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            if (geometriesVoids != null && geometriesVoids.Any())
                                            {
                                                outAssemblyPartstGeometriesVoids.AppendRange(geometriesVoids.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            }
                                        }
                                        else
                                        {
                                            foreach (GeometryBase geom in geometries)
                                            {
                                                if (geom != null && transformationToPosition.IsValid)
                                                {
                                                    geom.Transform(transformationToPosition);
                                                }
                                            }
                                            outAssemblyPartstGeometries.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), ghPath2);
                                            if (geometriesVoids != null && geometriesVoids.Any())
                                            {
                                                outAssemblyPartstGeometriesVoids.AppendRange(geometriesVoids.Select(p => new GH_Brep(p as Brep)).ToList(), ghPath2);
                                            }
                                        }
                                    }

                                    // Part property layout: set names at {i;k;m}, properties at
                                    // {i;k;m;p}.
                                    int k4 = 0;
                                    for (int p = 0; p < psets.Count; p++)
                                    {
                                        GH_Path ghPath3 = new GH_Path(i, k, j2, k4);
                                        outAssemblyPartsPSets.Append(new GH_String(psets[p]), ghPath2);
                                        outAssemblyPartsPSetsDescriptions.Append(new GH_String(psetDescriptions[p]), ghPath2);
                                        outAssemblyPartsAttributesNames.AppendRange(propertyNames[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyNames[p]), ghPath3);
                                        outAssemblyPartsAttributesValues.AppendRange(propertyValues[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyValues[p]), ghPath3);
                                        outAssemblyPartsAttributesUnits.AppendRange(propertyUnits[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyUnits[p]), ghPath3);
                                        outAssemblyPartsAttributesDescriptions.AppendRange(propertyDescription[p].Any() == false ? new List<GH_String>() { null } : ConvertToGHString(propertyDescription[p]), ghPath3);
                                        k4++;
                                    }

                                    j2++;
                                }
                            }
                            else
                            {
                                Messages.Add("Some IFC elements inside assembly was skipped. Type is not implemented. Check result.");
                            }
                        }

                        // One step per assembly, regardless of how many parts were kept.
                        k++;
                    }
                    else
                    {
                        // Anything in the joined list that is not an IFC4x3 IfcElement is skipped
                        // with this warning.
                        Messages.Add("Some IFC elements was skipped. Type is not implemented. Check result.");
                    }
                }

                // Reached only by facilities that passed the name filter.
                i++;
            }
        }

        /// <summary>
        /// No bitmap, so the component is drawn without an icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        // The facility's own elements first, then the elements of its facility parts (those named in facilityPartNames, every part when none is named).
        protected IEnumerator<TProduct> JoinFacilityPartElements<TPart, TProduct>(IEnumerator<TProduct> elements, IEnumerator<TPart> parts, Func<TPart, string> partName, Func<TPart, IEnumerator<TProduct>> partElements, List<string> facilityPartNames)
        {
            // Everything is copied into a list first, so the returned enumerator does not depend
            // on the source enumerators, which are run to their end here and not reset. There is
            // no duplicate check: an element listed both directly and in a part appears twice.
            List<TProduct> joined = new List<TProduct>();
            while (elements.MoveNext())
            {
                joined.Add(elements.Current);
            }
            while (parts.MoveNext())
            {
                // partName gives null for an unnamed part, which can only match a null entry. With
                // filter {"Level 1"}, a part named "Level 1" is kept and one named "level 1" is
                // skipped.
                if (facilityPartNames.Any() && !facilityPartNames.Contains(partName(parts.Current)))
                {
                    continue;
                }
                // partElements is the schema's GetFacilityPartElements, called once for each part
                // that is kept.
                IEnumerator<TProduct> current = partElements(parts.Current);
                while (current.MoveNext())
                {
                    joined.Add(current.Current);
                }
            }
            // A facility with its own elements E1 and E2 and a kept part holding P1 yields E1, E2,
            // P1 to the caller.
            return joined.GetEnumerator();
        }
        /// <summary>
        /// Wraps each string in a GH_String, keeping the order; a null entry is passed to the
        /// GH_String constructor as it is. A null collection gives an empty list.
        /// </summary>
        protected List<GH_String> ConvertToGHString(IEnumerable<string> strings)
        {
            if (strings == null)
            {
                return new List<GH_String>();
            }
            return strings.Select(p => new GH_String(p)).ToList();
        }

        #endregion METHODS

        #region PROPERTIES
        /// <summary>
        /// Fixed identifier that Grasshopper stores in saved definitions to find this component.
        /// Changing it makes existing definitions lose the component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("55A9BDDC-E8EF-429B-B042-0FCA8219F845");
            }
        }
        /// <summary>
        /// The hidden exposure keeps the component out of the toolbar panels.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        #endregion PROPERTIES
    }
}

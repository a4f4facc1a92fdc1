/*
 * Exports Rhino meshes and element assemblies from Grasshopper to an IFC 2x3, 4 or 4.3 file
 * through Xbim, with names, types, colours, layers, groups, systems, materials and user-defined
 * attributes. SolveInstance reads the inputs by a running index in registration order. When Export
 * is true it calls one schema builder, which fills an in-memory IfcStore in one transaction and
 * saves it: first the spatial structure, then tree geometry item by item, then assemblies.
 * Builders append warnings to the shared Messages list, which SolveInstance writes to a text log.
 * A later solve with Export false reads correctResult and the log, sets the output path and
 * deletes the log.
 */
namespace EndPoints.GHComponents
{
    using EndPoints.Common;
    using EndPoints.Engine;
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Data;
    using Grasshopper.Kernel.Types;
    using Rhino.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Xbim.Common;
    using Xbim.Common.Step21;
    using Xbim.Ifc;

    /// <summary>
    /// Grasshopper component whose state spans solves: correctResult and Messages, declared at the
    /// end of the class, live on the instance. The solve that exports and the solve that reports
    /// its outcome pass information only through them and through the text log written under the
    /// output directory. Each schema builder keeps its own name-keyed caches as locals, so no IFC
    /// entity outlives one export.
    /// </summary>
    public class IFCExport : GH_Component
    {
        #region Constructors

        /// <summary>
        /// Registers the component with the display name and nickname IFCExport and the tooltip
        /// description, and places it in the EndPoints tab under the IFC panel; the Exposure
        /// property further down picks its row inside that panel.
        /// </summary>
        public IFCExport() : base("IFCExport", "IFCExport", "Export geometry and attributes to IFC schemas 2x3,4,4.3.", "EndPoints", "IFC")
        {
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Declares 29 inputs whose position is their index: SolveInstance reads them with i++ in
        /// exactly this order, so inserting, removing or reordering a parameter here shifts every
        /// later read. The first four are not marked Optional, and a missing one makes
        /// SolveInstance return before anything is built; inputs registered with a default text
        /// supply that text when nothing is connected.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Trigger input: true runs the export in this solve, false makes the same solve report
            // the result of the previous export instead.
            pManager.AddBooleanParameter("Export", "Export", "Export.", GH_ParamAccess.item);
            // Base name without extension; ".ifc" is appended for the model and the same name in
            // the same directory is used for the warnings log.
            pManager.AddTextParameter("File name", "FileName", "File name.", GH_ParamAccess.item, "IFCExport");
            // Target directory, joined to the file name with Path.Combine; it has no default, so
            // the component stays idle until a directory is connected.
            pManager.AddTextParameter("Directory", "Directory", "Directory.", GH_ParamAccess.item);
            // Must equal one of the exact, case-sensitive strings in SolveInstance's switch ("IFC
            // 2x3", "IFC 4", "IFC 4.3"); any other text only produces a log message and no model.
            pManager.AddTextParameter("IFC schema", "IFCSchema", "IFC schema.", GH_ParamAccess.item, "IFC 2x3");
            // Generic input; only a wrapper whose Value is an IFCCoordinateReferenceSystem has an
            // effect, and only the IFC 4 and 4.3 builders read it.
            pManager[pManager.AddGenericParameter("Coordinate reference system", "CRS", "Coordinate Reference System.", GH_ParamAccess.item)].Optional = true;
            pManager[pManager.AddTextParameter("Project name", "ProjectName", "Project name.", GH_ParamAccess.item, "Project")].Optional = true;
            // Text turned into an enum by Enumerations.FacilityType; it picks the facility kind
            // for IFC 4.3 only, while the 2x3 and 4 builders always create a building.
            pManager[pManager.AddTextParameter("Facility type", "FacilityType", "FacilityType.", GH_ParamAccess.item, "Building")].Optional = true;
            // Sub-type text handed to the 4.3 bridge, marine, railway and road constructors; the
            // building and general-facility constructors do not receive it.
            pManager[pManager.AddTextParameter("Facility sub-type", "FacilitySubType", "Facility sub-type.", GH_ParamAccess.item, "Building")].Optional = true;
            // Name given to the building in 2x3 and 4, or to the 4.3 facility of whatever kind was
            // chosen.
            pManager[pManager.AddTextParameter("Facility name", "FacilityName", "Facility name.", GH_ParamAccess.item, "BuildingName")].Optional = true;
            // Storey or facility-part names, matched to geometry either through the parent path or
            // item by item on the same path, depending on CommonVariablesIFC.facilityPartByPath.
            pManager[pManager.AddTextParameter("Facility parts names", "FacilityPartsNames", "Facility parts names.", GH_ParamAccess.tree)].Optional = true;
            // Part types, read only by the 4.3 builder and looked up on the same path as the part
            // names.
            pManager[pManager.AddTextParameter("Facility parts types", "FacilityPartsTypes", "Facility parts types.", GH_ParamAccess.tree)].Optional = true;
            // Geometry tree; an item is exported only when it casts to a Mesh, and non-mesh items
            // end up skipped with a log message.
            pManager[pManager.AddGeometryParameter("Geometry elements", "Geometry", "Geometry elements.", GH_ParamAccess.tree)].Optional = true;
            // Flat list; every item wrapping an IFCElemAssembly becomes one IfcElementAssembly
            // whose member elements are the assembly's meshes.
            pManager[pManager.AddGenericParameter("Element assembly elements", "ElementAssembly", "Element assembly.", GH_ParamAccess.list)].Optional = true;
            pManager[pManager.AddTextParameter("Element names", "ElementNames", "Element names.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("Element material", "ElementMaterials", "Element materials.", GH_ParamAccess.tree)].Optional = true;
            // Colours, like names, materials, types, layers, groups and systems, are matched to
            // geometry on the same path: item j takes entry j, or the branch's last entry when the
            // branch is shorter.
            pManager[pManager.AddColourParameter("Colours", "Colours", "Colours.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("IFC Element types", "IFCElementTypes", "Element types.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("IFC Elements predefined types ", "IFCElementPredefinedTypes", "Element predefined types.", GH_ParamAccess.tree)].Optional = true;
            // UDA trees sit one level deeper than the geometry: the branch for item j of geometry
            // path {a;b} is {a;b;j}, and each entry in it is one attribute of that item.
            pManager[pManager.AddTextParameter("UDA keys", "UDAKeys", "UDA keys.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("UDA values", "UDAValues", "UDA values.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("UDA property sets", "UDAPSets", "UDA property sets.", GH_ParamAccess.tree)].Optional = true;
            // Value type names per attribute, passed to CreateSingleValue; a missing entry falls
            // back to the schema's default UDA type.
            pManager[pManager.AddTextParameter("UDA IFC types", "UDAIFCTypes", "UDA IFC types.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("Layers", "IFCLayers", "Layer names.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("Groups", "IFCGroups", "Group names.", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("Systems", "IFCSystems", "System names.", GH_ParamAccess.tree)].Optional = true;
            // X, Y and Z position the site; they stay 0 when unconnected because GetData leaves
            // the starting value untouched on failure.
            pManager[pManager.AddNumberParameter("X coordinate", "OriginXCoor", "X coordinate.", GH_ParamAccess.item)].Optional = true;
            pManager[pManager.AddNumberParameter("Y coordinate", "OriginYCoor", "Y coordinate.", GH_ParamAccess.item)].Optional = true;
            pManager[pManager.AddNumberParameter("Z coordinate", "OriginZCoor", "Z coordinAte.", GH_ParamAccess.item)].Optional = true;
            // Angle applied to the site placement only; CommonVariablesIFC.radians decides whether
            // the number is used as radians or converted from degrees.
            pManager[pManager.AddNumberParameter("Rotation", "Rotation", "Rotation in degree/radians (angle between world Xaxis and local X axis).", GH_ParamAccess.item)].Optional = true;
        }

        /// <summary>
        /// Single output holding the full .ifc path; it is set only on a solve with Export false
        /// that follows a successful export.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("File path", "File path", "File path to created IFC.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Runs in two passes driven by Export. With Export true and something to write, it builds
        /// the file, logs warnings to a text file, sets the canvas Message and returns without
        /// touching the output. A later solve with Export false, or one with nothing to export,
        /// takes the reporting branch: it reads correctResult left by the export pass, outputs the
        /// path, promotes the logged lines to warnings and deletes the log. Exceptions from the
        /// builders never leave this method; they only make correctResult false.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Every input read and the whole export sit behind the shared license flag; without it
            // only an error message is shown.
            if (CommonVariables.license == true)
            {
                // Times the solve from here; the elapsed time is only reported after a successful
                // export.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                // Messages is an instance list, so clearing it at the start keeps warnings of an
                // earlier solve out of this solve's log.
                Messages.Clear();

                //parameters
                bool export = false;
                // Required text inputs start null; GetData fills them, or the solve returns before
                // they are used.
                string filename = null;
                string path = null;
                string memberType = null;
                string project = null;
                string facilityName = null;
                string facilityType = null;
                string facilitySubType = null;
                // Origin and angle start at 0, which is what the builders receive when the
                // optional inputs are empty.
                double X = 0;
                double Y = 0;
                double Z = 0;
                double radians = 0;
                // Starts as a non-null wrapper with no Value; when the CRS input is empty GetData
                // leaves it unchanged, so the builders' null test passes and their type test on
                // Value is what skips the map conversion.
                GH_ObjectWrapper crsIn = new GH_ObjectWrapper();
                // Filled by GetDataList; it stays empty when nothing is connected, which the
                // export test reads as no assemblies.
                List<GH_ObjectWrapper> elAssemblies = new List<GH_ObjectWrapper>();
                GH_Structure<IGH_GeometricGoo> geometrys = new GH_Structure<IGH_GeometricGoo>();
                GH_Structure<GH_String> facilityPartNames = null;
                GH_Structure<GH_String> facilityPartTypes = null;
                GH_Structure<GH_Colour> colours = null;
                GH_Structure<GH_String> layers = null;
                GH_Structure<GH_String> groups = null;
                GH_Structure<GH_String> systems = null;
                GH_Structure<GH_String> names = null;
                GH_Structure<GH_String> matNames = null;
                GH_Structure<GH_String> IFCTypes = null;
                GH_Structure<GH_String> IFCPredefinedTypes = null;
                GH_Structure<GH_String> udaKeys = null;
                GH_Structure<GH_String> udaValues = null;
                GH_Structure<GH_String> udaPset = null;
                GH_Structure<GH_String> udaTypes = null;

                // Running input index; each read increments it, so the reads must follow
                // RegisterInputParams exactly. After the four required reads i is 4, the CRS read
                // uses index 4, geometry uses 11 and rotation, the last read, uses 28.
                int i = 0;
                // GetData returns false when the input holds no usable data; for these four
                // required inputs the solve stops here with no output and no message of its own.
                if (!DA.GetData(i++, ref export))
                {
                    return;
                }
                if (!DA.GetData(i++, ref filename))
                {
                    return;
                }
                if (!DA.GetData(i++, ref path))
                {
                    return;
                }
                if (!DA.GetData(i++, ref memberType))
                {
                    return;
                }
                // Optional inputs: the return value is ignored, so each variable keeps its
                // starting value (null text, 0 for numbers, the empty wrapper) when nothing usable
                // is connected.
                DA.GetData(i++, ref crsIn);
                DA.GetData(i++, ref project);
                DA.GetData(i++, ref facilityType);
                DA.GetData(i++, ref facilitySubType);
                DA.GetData(i++, ref facilityName);
                // Trees come in through out parameters and are passed on as whole structures; the
                // builders look up branches by path themselves.
                DA.GetDataTree(i++, out facilityPartNames);
                DA.GetDataTree(i++, out facilityPartTypes);
                DA.GetDataTree(i++, out geometrys);
                DA.GetDataList(i++, elAssemblies);
                DA.GetDataTree(i++, out names);
                DA.GetDataTree(i++, out matNames);
                DA.GetDataTree(i++, out colours);
                DA.GetDataTree(i++, out IFCTypes);
                DA.GetDataTree(i++, out IFCPredefinedTypes);
                DA.GetDataTree(i++, out udaKeys);
                DA.GetDataTree(i++, out udaValues);
                DA.GetDataTree(i++, out udaPset);
                DA.GetDataTree(i++, out udaTypes);
                DA.GetDataTree(i++, out layers);
                DA.GetDataTree(i++, out groups);
                DA.GetDataTree(i++, out systems);
                // The four numbers are read last, at indexes 25 to 28, matching the last four
                // registered inputs.
                DA.GetData(i++, ref X);
                DA.GetData(i++, ref Y);
                DA.GetData(i++, ref Z);
                DA.GetData(i++, ref radians);

                // Export pass; with Export false control drops straight to the reporting block
                // below.
                if (export)
                {
                    // At least one source must hold data; otherwise this pass also falls through
                    // to the reporting block, which then warns about the missing input.
                    if (!geometrys.IsEmpty || elAssemblies.Count != 0)
                    {
                        // Reset before the builder runs, so that an exception anywhere inside it
                        // leaves the flag false for the reporting pass.
                        correctResult = false;

                        try
                        {
                            // Dispatch on the exact schema text; the 2x3 builder takes no CRS and
                            // no facility data beyond the building name and storey names.
                            switch (memberType)
                            {
                                case "IFC 2x3":
                                    CreateIFC2X3(path, filename, project, facilityName, X, Y, Z, radians, facilityPartNames, geometrys, elAssemblies, names, matNames, layers, groups, systems, colours, IFCTypes, IFCPredefinedTypes, udaPset, udaKeys, udaValues, udaTypes);
                                    break;
                                case "IFC 4":
                                    CreateIFC4(path, filename, crsIn, project, facilityName, X, Y, Z, radians, facilityPartNames, geometrys, elAssemblies, names, matNames, layers, groups, systems, colours, IFCTypes, IFCPredefinedTypes, udaPset, udaKeys, udaValues, udaTypes);
                                    break;
                                case "IFC 4.3":
                                    // The facility text becomes an enum. A not_defined result adds
                                    // the message unless the text is "common" in any letter case,
                                    // and in both cases the 4.3 builder then creates a general
                                    // facility with common parts.
                                    Enumerations.IfcFacilities ifcFacility = Enumerations.FacilityType(facilityType);
                                    if (ifcFacility == Enumerations.IfcFacilities.not_defined && facilityType.ToLower() != "common")
                                    {
                                        this.Messages.Add("Unknown facility type. Type was changed to general facility automatically. Check FacilityType input and use IFCFacilityTypes component for facility type selection.");
                                        ifcFacility = Enumerations.IfcFacilities.not_defined;
                                    }
                                    CreateIFC4x3(path, filename, crsIn, project, facilityName, X, Y, Z, radians, ifcFacility, facilitySubType, facilityPartNames, facilityPartTypes, geometrys, elAssemblies, names, matNames, layers, groups, systems, colours, IFCTypes, IFCPredefinedTypes, udaPset, udaKeys, udaValues, udaTypes);
                                    break;
                                // Unknown schema text: only a log message is recorded and no IFC
                                // is built; nothing throws, so the flag still becomes true at the
                                // next step.
                                default:
                                    this.Messages.Add("IFC schema not implemented. Check IFC schema input and use IFCSchema component for IFC schema selection.");
                                    break;
                            }
                            // Reached only when the chosen builder returned normally, which
                            // includes the unknown-schema case.
                            correctResult = true;
                        }
                        catch
                        {
                            correctResult = false;
                        }

                        // Builder warnings are written under the same directory and file name so
                        // that the reporting pass, which runs as a separate solve, can read them
                        // back.
                        if (Messages.Count > 0)
                        {
                            // The log is written only when there is something to report; an export
                            // without warnings leaves no text file.
                            WriteRead.WriteTextFile(path, filename, Messages);
                        }
                        stopwatch.Stop();
                        // Seconds with four decimals: an elapsed time of 2.345678 s becomes
                        // "2.3457".
                        string timeElapsed = string.Format("{0:0.0000}", stopwatch.Elapsed.TotalSeconds);
                        // Message is the short status text under the component; both branches
                        // return here, so the export pass never sets the output.
                        if (correctResult == true)
                        {
                            // Success status with the elapsed seconds; the file path output
                            // follows on the next solve with Export false.
                            this.Message = string.Format("Done.\nTotal time {0} s", timeElapsed);
                            return;
                        }
                        else
                        {
                            // Failure status; the exception behind it is not shown anywhere.
                            this.Message = string.Format("Export failed.\nCheck inputs and geometry mesh.");
                            return;
                        }
                    }
                }

                // Reporting pass: reached when Export is false, or when it is true but both
                // geometry and assemblies are empty.
                if (geometrys.IsEmpty && elAssemblies.Count == 0)
                {
                    // Warning shown whenever both sources are empty, whatever the value of Export.
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No geometry or element assembly inserted.");
                }
                else
                {
                    // correctResult still holds the outcome of the last export pass because it is
                    // a field, not a local; before any export it is false, so the first
                    // Export-false solve reports a failed export.
                    if (correctResult == true)
                    {
                        // Output path is built from the current directory and file name inputs,
                        // for example directory "out" and name "Model" give "out\Model.ifc" on
                        // Windows.
                        DA.SetData(0, Path.Combine(path, filename + ".ifc"));
                        // Lines logged by the export pass; null or an empty list means there is
                        // nothing to show.
                        List<string> colection = WriteRead.ReadTextFileByLines(path, filename);
                        if (colection != null && colection.Count > 0)
                        {
                            {
                                // All existing runtime messages are cleared first so that only the
                                // logged lines remain, each shown as a warning whatever its
                                // wording.
                                this.RuntimeMessages(GH_RuntimeMessageLevel.Blank).Clear();
                                this.RuntimeMessages(GH_RuntimeMessageLevel.Remark).Clear();
                                this.RuntimeMessages(GH_RuntimeMessageLevel.Warning).Clear();
                                this.RuntimeMessages(GH_RuntimeMessageLevel.Error).Clear();
                                foreach (string message in colection)
                                {
                                    // Every logged line, including unit and UDA messages, appears
                                    // as a separate warning.
                                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Also the outcome on the first Export-false solve, since correctResult
                        // starts false.
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Export failed. Check inputs and geometry mesh.");
                    }
                    // The .txt log is deleted whether or not the export succeeded, so its lines
                    // are shown on one reporting solve only.
                    WriteRead.DeleteFile(path, filename + ".txt");
                }
            }
            else
            {
                // Without a license nothing is read, exported or output.
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }
        #endregion

        #region IFC 2x3
        /// <summary>
        /// Builds and saves an IFC 2x3 model. The spatial tree is project, site, building and
        /// optional storeys; each geometry item becomes one element contained in its storey or,
        /// without one, in the building. Placements chain site, building, storey and element, and
        /// only the site carries X, Y, Z and the angle, so moving the site moves everything.
        /// Name-keyed dictionaries ensure each storey, layer, group, system and colour entity is
        /// created once and shared by loose geometry and assemblies. Meshes are written as
        /// face-based shells, closed or open according to the mesh.
        /// </summary>
        private void CreateIFC2X3(string filePath, string fileName, string projectName, string buildingName, double X, double Y, double Z, double rotation, GH_Structure<GH_String> storey, GH_Structure<IGH_GeometricGoo> geometry, List<GH_ObjectWrapper> elementAssemblies, GH_Structure<GH_String> elementNames, GH_Structure<GH_String> elementMaterials, GH_Structure<GH_String> layers, GH_Structure<GH_String> groups, GH_Structure<GH_String> systems, GH_Structure<GH_Colour> colours, GH_Structure<GH_String> IFCTypes, GH_Structure<GH_String> IFCPredefinedTypes, GH_Structure<GH_String> UDAPset, GH_Structure<GH_String> UDAKeys, GH_Structure<GH_String> UDAValues, GH_Structure<GH_String> UDAIFCTypes)
        {
            // Layer assignments by layer name; an element on a known layer joins the existing
            // assignment instead of creating another.
            Dictionary<string, Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment> lays = new Dictionary<string, Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
            // Group relations by group name; elements are appended to RelatedObjects of the cached
            // relation.
            Dictionary<string, Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup> grps = new Dictionary<string, Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup>();
            // System group relations by system name, filled the same way as groups.
            Dictionary<string, Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup> syss = new Dictionary<string, Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup>();
            // IfcColourRgb by System.Drawing.Color, so equal colours share one entity; Color
            // equality also compares how the colour was created, not only its ARGB value.
            Dictionary<System.Drawing.Color, Xbim.Ifc2x3.PresentationResource.IfcColourRgb> cols = new Dictionary<System.Drawing.Color, Xbim.Ifc2x3.PresentationResource.IfcColourRgb>();
            // Storeys by name; the first element or assembly naming a storey creates it and later
            // ones reuse it.
            Dictionary<string, Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey> stores = new Dictionary<string, Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey>();
            // Containment relation for each storey name, kept beside stores so an element can join
            // its storey's existing IfcRelContainedInSpatialStructure.
            Dictionary<string, Xbim.Ifc2x3.ProductExtension.IfcRelContainedInSpatialStructure> storeRel = new Dictionary<string, Xbim.Ifc2x3.ProductExtension.IfcRelContainedInSpatialStructure>();
            // Single relation tying systems to the building; it is created with the first system,
            // and each newly created system is then set as its RelatingSystem, replacing the
            // previous one.
            Xbim.Ifc2x3.ProductExtension.IfcRelServicesBuildings syssRel = null;
            // Placement of each storey, used as the parent of the placements of elements and
            // assemblies in that storey.
            Dictionary<Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey, Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement> storePlace = new Dictionary<Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey, Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>();

            // In-memory model for schema 2x3 with credentials from IFCParts2x3; it is disposed
            // when the using block ends, after SaveAs has written the file.
            using (var ifcStore = IfcStore.Create(IFCParts2x3.GetCredentials(), XbimSchemaVersion.Ifc2X3, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                // Header is filled before the transaction opens; the view-definition text goes
                // into the file description.
                FillHeader(ifcStore, fileName, "ViewDefinition [CoordinationView_V2.0]");
                // Every entity is created inside this one transaction. If anything throws, the
                // using disposes it uncommitted, SaveAs is never reached and the exception goes on
                // to SolveInstance's catch.
                using (ITransaction transaction = ifcStore.BeginTransaction("Create IFC file"))
                {
                    // Project comes first because units are set on it and the site is added to it.
                    Xbim.Ifc2x3.Kernel.IfcProject project = IFCParts2x3.CreateProject(ifcStore, projectName);
                    // Units follow the active Rhino document's model unit system; a non-empty
                    // return is a warning text that is passed on to the log.
                    string result = IFCParts2x3.SetProjectUnit(project, Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem);
                    if (result != String.Empty)
                    {
                        Messages.Add(result);
                    }
                    // Site attached to the project and building to the site give the fixed upper
                    // part of the spatial tree.
                    Xbim.Ifc2x3.ProductExtension.IfcSite site = IFCParts2x3.CreateSite(ifcStore);
                    project.AddSite(site);

                    Xbim.Ifc2x3.ProductExtension.IfcBuilding building = IFCParts2x3.CreateBuilding(ifcStore, buildingName);
                    site.AddBuilding(building);
                    // Building containment relation, created only when the first element or
                    // assembly without a storey appears, so a model where everything has a storey
                    // gets none.
                    Xbim.Ifc2x3.ProductExtension.IfcRelContainedInSpatialStructure buildingRel = null;

                    // Only the site carries the user's origin and angle. With
                    // CommonVariablesIFC.radians false the input is read as degrees: 90 becomes 90
                    // × π / 180 ≈ 1.5708 rad; with it true the value is passed unchanged.
                    Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement sitePlace = IFCParts2x3.CreateLocalPlacement(ifcStore, X, Y, Z, CommonVariablesIFC.radians == true ? rotation : ((rotation) * Math.PI) / 180, null);
                    // Building placement is relative to the site with zero offset and angle, so
                    // the building, its storeys and its elements all inherit the site transform.
                    Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement buildingPlace = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, sitePlace);
                    // Aggregation of storeys under the building, created lazily by the first
                    // storey.
                    Xbim.Ifc2x3.Kernel.IfcRelAggregates facilityRel = null;
                    // Placements are set on site and building here; storeys, elements and
                    // assemblies get theirs as they are created.
                    site.ObjectPlacement = sitePlace;
                    building.ObjectPlacement = buildingPlace;

                    // Walks the geometry tree branch by branch; j is the item index within the
                    // branch and is what pairs an item with entries of the parallel attribute
                    // trees.
                    foreach (GH_Path path in geometry.Paths)
                    {
                        for (int j = 0; j < geometry[path].Count; j++)
                        {
                            // Reset for every item: when no storey is resolved both stay null and
                            // the element falls back to the building.
                            Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey store = null;
                            Xbim.Ifc2x3.ProductExtension.IfcRelContainedInSpatialStructure storeRels = null;
                            // Storey handling runs only when the storey tree has data; facilityRel
                            // is created here as soon as storey names are supplied, even if no
                            // path ends up matching.
                            if (storey != null && !storey.IsEmpty)
                            {
                                if (facilityRel == null)
                                {
                                    facilityRel = IFCParts2x3.CreateIfcRelAggregates(ifcStore, building);
                                }
                                // By-path mode: an item's storey is the first name in its parent
                                // branch. For geometry at {0;2}, CullElement gives {0}, and the
                                // first name of storey branch {0} applies to every item of every
                                // branch under {0}.
                                if (CommonVariablesIFC.facilityPartByPath == true)
                                {
                                    GH_Path storPath = path.CullElement();
                                    // Items whose parent path has no storey branch remain without
                                    // a storey.
                                    if (storey != null && storey.PathExists(storPath))
                                    {
                                        string storeytName = ConvertGH.GetString(storey.Branch(storPath)[0]);
                                        // First use of a name creates the storey with its own
                                        // zero-offset placement under the building, adds it to the
                                        // building aggregation and opens its containment relation;
                                        // storey, placement and relation are cached for later
                                        // items.
                                        if (stores.ContainsKey(storeytName) != true)
                                        {
                                            store = IFCParts2x3.CreateBuildingStorey(ifcStore, building, storeytName);
                                            Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement storePlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                            store.ObjectPlacement = storePlacement;
                                            stores[storeytName] = store;
                                            storePlace[store] = storePlacement;
                                            facilityRel.RelatedObjects.Add(store);
                                            storeRels = IFCParts2x3.CreateSpatialStructureRel(ifcStore, store);
                                            storeRel[storeytName] = storeRels;
                                        }
                                        else
                                        {
                                            // Known name: the cached storey and its containment
                                            // relation are reused, so elements sharing a storey
                                            // name end up in one storey.
                                            store = stores[storeytName];
                                            storeRels = storeRel[storeytName];
                                        }
                                    }
                                }
                                else
                                {
                                    // Per-item mode: the storey branch sits on the same path as
                                    // the geometry and is indexed like the other attribute trees.
                                    if (CommonVariablesIFC.facilityPartByPath == false && storey.PathExists(path))
                                    {
                                        string storeytName = null;
                                        // Index rule used for every per-item attribute tree: entry
                                        // j while j is below the last index, otherwise the last
                                        // entry. A branch with 2 names and 4 items gives names[0],
                                        // names[1], names[1], names[1], so one entry covers a
                                        // whole branch.
                                        if (storey.Branch(path).Count - 1 > j)
                                        {
                                            storeytName = ConvertGH.GetString(storey.Branch(path)[j]);
                                        }
                                        else
                                        {
                                            storeytName = ConvertGH.GetString(storey.Branch(path)[storey.Branch(path).Count - 1]);
                                        }
                                        if (stores.ContainsKey(storeytName) != true)
                                        {
                                            store = IFCParts2x3.CreateBuildingStorey(ifcStore, building, storeytName);
                                            Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement storePlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                            store.ObjectPlacement = storePlacement;
                                            stores[storeytName] = store;
                                            storePlace[store] = storePlacement;
                                            facilityRel.RelatedObjects.Add(store);
                                            storeRels = IFCParts2x3.CreateSpatialStructureRel(ifcStore, store);
                                            storeRel[storeytName] = storeRels;
                                        }
                                        else
                                        {
                                            store = stores[storeytName];
                                            storeRels = storeRel[storeytName];
                                        }
                                    }
                                }
                            }

                            // Property sets for this element only, keyed by set name, so UDAs
                            // naming the same set land in one IfcPropertySet.
                            Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet>();
                            bool closed = false;
                            // Per-face corner coordinates; null means the item cast to geometry
                            // other than a mesh, and closed, taken from the mesh, later picks a
                            // closed or open face set.
                            List<List<double[]>> geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                            if (geomVertices != null)
                            {
                                // Defaults used when a tree has no entry for this item: the
                                // default colour from Collections.Colors, the default 2x3 element
                                // type, and the "Not_defined" and "Value_not_defined" sentinels
                                // that later code reads as no layer, group or system.
                                System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                string layerName = "Not_defined";
                                string groupName = "Not_defined";
                                string systemName = "Not_defined";
                                string typeName = IFCCollections.IfcElementTypes2x3[CommonVariablesIFC.defaultIFCElementType2x3];
                                string elName = "Value_not_defined";
                                string elPredefinedType = "Not_defined";

                                // Colour by the index rule; its IfcColourRgb is created once per
                                // distinct colour.
                                if (colours != null && colours.PathExists(path))
                                {
                                    if (colours.Branch(path).Count - 1 > j)
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[colours.Branch(path).Count - 1]);
                                    }
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc2x3.PresentationResource.IfcColourRgb ifcColour = IFCParts2x3.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }
                                else
                                {
                                    // Without a colour branch the default colour is registered
                                    // too, so the cols[colourType] lookup in the representation
                                    // step always finds an entry.
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc2x3.PresentationResource.IfcColourRgb ifcColour = IFCParts2x3.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }

                                // Layer by the index rule; a layer named exactly "Not_defined" is
                                // still cached but is then passed on as no layer, since that text
                                // is the sentinel.
                                if (layers != null && layers.PathExists(path))
                                {
                                    if (layers.Branch(path).Count - 1 > j)
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[layers.Branch(path).Count - 1]);
                                    }
                                    if (lays.ContainsKey(layerName) != true)
                                    {
                                        Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts2x3.CreateLayer(ifcStore, layerName);
                                        lays.Add(layerName, lay);
                                    }
                                }

                                // Group by the index rule, created once per name; the element
                                // joins it after its representation is built.
                                if (groups != null && groups.PathExists(path))
                                {
                                    if (groups.Branch(path).Count - 1 > j)
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[groups.Branch(path).Count - 1]);
                                    }
                                    if (grps.ContainsKey(groupName) != true)
                                    {
                                        Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup gro = IFCParts2x3.CreateGroup(ifcStore, groupName);
                                        grps.Add(groupName, gro);
                                    }
                                }

                                // System by the index rule; a newly created system is also linked
                                // to the building through syssRel.
                                if (systems != null && systems.PathExists(path))
                                {
                                    if (systems.Branch(path).Count - 1 > j)
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[systems.Branch(path).Count - 1]);
                                    }
                                    if (syss.ContainsKey(systemName) != true)
                                    {
                                        // CreateSystem returns the group relation used for
                                        // membership and, through newSys, the system entity that
                                        // the building relation refers to.
                                        Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup sys = IFCParts2x3.CreateSystem(ifcStore, systemName, out Xbim.Ifc2x3.ProductExtension.IfcSystem newSys);
                                        syss.Add(systemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts2x3.CreateServicesBuildingsRel(ifcStore, building);
                                        }
                                        // Sets the system just created as the relating system of
                                        // the shared building relation.
                                        syssRel.RelatingSystem = newSys;
                                    }
                                }

                                // Element type given as text; it decides which IFC entity
                                // IFCParts2x3.CreateIFCElement creates.
                                if (IFCTypes != null && IFCTypes.PathExists(path))
                                {
                                    if (IFCTypes.Branch(path).Count - 1 > j)
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[IFCTypes.Branch(path).Count - 1]);
                                    }
                                }

                                // Predefined type by the same index rule, handed to
                                // CreateIFCElement beside the type name.
                                if (elPredefinedType != null && IFCPredefinedTypes.PathExists(path))
                                {
                                    if (IFCPredefinedTypes.Branch(path).Count - 1 > j)
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[IFCPredefinedTypes.Branch(path).Count - 1]);
                                    }
                                }

                                // Element name by the index rule; without one the element is named
                                // "Value_not_defined".
                                if (elementNames != null && elementNames.PathExists(path))
                                {
                                    if (elementNames.Branch(path).Count - 1 > j)
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[elementNames.Branch(path).Count - 1]);
                                    }
                                }

                                // The element exists before its geometry; the Fill methods below
                                // receive it by ref and attach the representation, layer and
                                // colour.
                                var buildingElement = IFCParts2x3.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);

                                // A closed mesh becomes a closed face set and anything else an
                                // open one; either way each mesh face yields one IfcFace with 3 or
                                // 4 corners.
                                if (closed == true)
                                {
                                    // "Not_defined" is the no-layer sentinel, so null is passed
                                    // instead of an assignment; the colour entry is guaranteed by
                                    // the registration above.
                                    var faceSet = IFCParts2x3.FillBuildingElementClosed(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc2x3.TopologyResource.IfcFace> ifcFaces = IFCParts2x3.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }
                                else
                                {
                                    var faceSet = IFCParts2x3.FillBuildingElementOpen(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc2x3.TopologyResource.IfcFace> ifcFaces = IFCParts2x3.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }

                                Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement elPlacement = null;

                                // Containment and placement go together: without a storey the
                                // element is contained in the building and placed under it,
                                // otherwise it joins the storey's relation and uses the storey's
                                // placement.
                                if (store == null)
                                {
                                    if (buildingRel == null)
                                    {
                                        // First element without a storey creates the building
                                        // containment; later ones reuse it.
                                        buildingRel = IFCParts2x3.CreateSpatialStructureRel(ifcStore, building);
                                    }
                                    buildingRel.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                }
                                else
                                {
                                    storeRels.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[store]);
                                }
                                // Material by the index rule. Unlike colours and layers, materials
                                // are not cached: each element gets its own IfcMaterial and
                                // association even when names repeat.
                                if (elementMaterials != null && elementMaterials.PathExists(path))
                                {
                                    string matName = null;
                                    if (elementMaterials.Branch(path).Count - 1 > j)
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[elementMaterials.Branch(path).Count - 1]);

                                    }
                                    var buildingMat = IFCParts2x3.CreateMaterial(ifcStore, matName);
                                    var buildingMatRel = IFCParts2x3.CreateMaterialRel(ifcStore);
                                    buildingMatRel.RelatingMaterial = buildingMat;
                                    buildingMatRel.RelatedObjects.Add(buildingElement);
                                }
                                // Placement is assigned after containment; it has zero offset, so
                                // the element sits at its parent's origin and the raw mesh
                                // coordinates carry its position.
                                buildingElement.ObjectPlacement = elPlacement;

                                // Group and system membership are skipped only for the sentinel
                                // name.
                                if (groupName != "Not_defined")
                                {
                                    grps[groupName].RelatedObjects.Add(buildingElement);
                                }

                                if (systemName != "Not_defined")
                                {
                                    syss[systemName].RelatedObjects.Add(buildingElement);
                                }

                                // UDA branch for this item: path {0;1} with j = 3 gives {0;1;3}.
                                GH_Path udaPath = path.AppendElement(j);

                                // One property per key entry t; value, value type and set name
                                // come from index t of the branches at the same path. There is no
                                // last-entry fallback here: a shorter branch yields the defaults
                                // for the remaining keys.
                                if (UDAKeys != null && UDAKeys.PathExists(udaPath))
                                {
                                    for (int t = 0; t < UDAKeys.Branch(udaPath).Count; t++)
                                    {
                                        // Warnings for this one key; CreateSingleValue may add to
                                        // them through ref, and they are copied into Messages at
                                        // the end of the iteration.
                                        List<string> messages = new List<string>();
                                        string udaName = ConvertGH.GetString(UDAKeys.Branch(udaPath)[t]);
                                        string udaValue = "Value_not_defined";

                                        // A missing value branch, a short branch, or a value
                                        // literally equal to "Value_not_defined" all lead to the
                                        // same warning.
                                        if (UDAValues != null && UDAValues.PathExists(udaPath))
                                        {
                                            if (UDAValues.Branch(udaPath).Count > t)
                                            {
                                                udaValue = ConvertGH.GetString(UDAValues.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaValue = "Value_not_defined";
                                            }
                                            if (udaValue == "Value_not_defined")
                                            {
                                                messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                            }
                                        }
                                        else
                                        {
                                            messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                        }

                                        // Default value type from the 2x3 UDA type list, replaced
                                        // by entry t of the types branch when there is one.
                                        string udaType = IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                        if (UDAIFCTypes != null && UDAIFCTypes.PathExists(udaPath))
                                        {
                                            if (UDAIFCTypes.Branch(udaPath).Count > t)
                                            {
                                                udaType = ConvertGH.GetString(UDAIFCTypes.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaType = IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                            }
                                        }
                                        // The property is created before its set is resolved and
                                        // attached to that set at the end of the iteration.
                                        var singlePropValue = IFCParts2x3.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                        string pSetName = "Not_defined";

                                        // Set name at index t. A short branch gives the
                                        // "Not_defined" set silently, while a missing branch
                                        // creates it with a warning the first time for this
                                        // element.
                                        if (UDAPset != null && UDAPset.PathExists(udaPath))
                                        {
                                            if (UDAPset.Branch(udaPath).Count > t)
                                            {
                                                pSetName = ConvertGH.GetString(UDAPset.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                pSetName = "Not_defined";
                                            }
                                            // A set is created on its first use within this
                                            // element only; sets are not shared between elements.
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts2x3.CreatePropertySet(ifcStore, pSetName));
                                            }
                                        }
                                        else
                                        {
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts2x3.CreatePropertySet(ifcStore, pSetName));
                                                // Added only when the unnamed set is first created,
                                                // so an element with several unnamed UDAs logs it
                                                // once.
                                                messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                            }
                                        }

                                        // The set is guaranteed to exist by one of the two
                                        // branches above.
                                        propertySets[pSetName].HasProperties.Add(singlePropValue);


                                        foreach (string mes in messages)
                                        {
                                            Messages.Add(mes);
                                        }
                                    }
                                    // All sets collected for this element are connected in one
                                    // call, and only when the element has a UDA key branch.
                                    IFCParts2x3.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                }
                            }
                            else
                            {
                                // Reached when GetMeshFaceCoordinates returned null, i.e. the item
                                // cast to geometry that is not a mesh; no element is created for
                                // it.
                                Messages.Add("Mesh does not contain any vertices and coordiantes. Geometry was skipped.");
                            }
                        }
                    }


                    // Assemblies are processed after all loose geometry and share its storey,
                    // layer, group, system and colour caches, so a name used in both refers to the
                    // same entity.
                    foreach (GH_ObjectWrapper wrapper in elementAssemblies)
                    {
                        // Wrappers that are null or hold anything other than an IFCElemAssembly
                        // are skipped without a message.
                        IFCElemAssembly assembly = wrapper?.Value as IFCElemAssembly;
                        string assemblyName = assembly?._AssemblyName;

                        if (assembly != null)
                        {
                            // An assembly without meshes produces no IfcElementAssembly, only a
                            // log message.
                            if (assembly._ElementsGeometry.Count > 0)
                            {
                                string assemblyLayerName = "Not_defined";
                                string assemblyGroupName = "Not_defined";
                                string assemblySystemName = "Not_defined";
                                Xbim.Ifc2x3.ProductExtension.IfcBuildingStorey assemblyStore = null;
                                Xbim.Ifc2x3.ProductExtension.IfcRelContainedInSpatialStructure assemblyStoreRels = null;
                                // The assembly's storey comes from the assembly itself, not from
                                // the storey tree; a name already used by loose geometry reuses
                                // that storey.
                                if (!String.IsNullOrEmpty(assembly._AssemblyFacilityPartName))
                                {
                                    if (facilityRel == null)
                                    {
                                        facilityRel = IFCParts2x3.CreateIfcRelAggregates(ifcStore, building);
                                    }
                                    string storeytName = assembly._AssemblyFacilityPartName;
                                    if (stores.ContainsKey(storeytName) != true)
                                    {
                                        assemblyStore = IFCParts2x3.CreateBuildingStorey(ifcStore, building, storeytName);
                                        Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement storePlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                        assemblyStore.ObjectPlacement = storePlacement;
                                        stores[storeytName] = assemblyStore;
                                        storePlace[assemblyStore] = storePlacement;
                                        facilityRel.RelatedObjects.Add(assemblyStore);
                                        assemblyStoreRels = IFCParts2x3.CreateSpatialStructureRel(ifcStore, assemblyStore);
                                        storeRel[storeytName] = assemblyStoreRels;
                                    }
                                    else
                                    {
                                        assemblyStore = stores[storeytName];
                                        assemblyStoreRels = storeRel[storeytName];
                                    }
                                }

                                // Assembly-level layer, group and system apply to every member
                                // element; null or empty values keep the sentinels.
                                if (!String.IsNullOrEmpty(assembly._AssemblyLayer))
                                {
                                    assemblyLayerName = assembly._AssemblyLayer;
                                    if (lays.ContainsKey(assemblyLayerName) != true)
                                    {
                                        Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts2x3.CreateLayer(ifcStore, assemblyLayerName);
                                        lays.Add(assemblyLayerName, lay);
                                    }
                                }

                                if (!String.IsNullOrEmpty(assembly._AssemblyGroup))
                                {
                                    assemblyGroupName = assembly._AssemblyGroup;
                                    if (grps.ContainsKey(assemblyGroupName) != true)
                                    {
                                        Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup gro = IFCParts2x3.CreateGroup(ifcStore, assemblyGroupName);
                                        grps.Add(assemblyGroupName, gro);
                                    }
                                }

                                if (!String.IsNullOrEmpty(assembly._AssemblySystem))
                                {
                                    assemblySystemName = assembly._AssemblySystem;
                                    if (syss.ContainsKey(assemblySystemName) != true)
                                    {
                                        // Same two results as for loose geometry: a membership
                                        // relation and a system entity that replaces the building
                                        // relation's relating system.
                                        Xbim.Ifc2x3.Kernel.IfcRelAssignsToGroup sys = IFCParts2x3.CreateSystem(ifcStore, assemblySystemName, out Xbim.Ifc2x3.ProductExtension.IfcSystem newSys);
                                        syss.Add(assemblySystemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts2x3.CreateServicesBuildingsRel(ifcStore, building);
                                        }
                                        syssRel.RelatingSystem = newSys;
                                    }
                                }

                                // Member elements are collected in the list below and attached to
                                // the assembly after the loop, in one
                                // ConnectElementsToElementAssembly call.
                                Xbim.Ifc2x3.ProductExtension.IfcElementAssembly ifcAssembly = IFCParts2x3.CreateIFCElementAssembly(ifcStore);
                                List<Xbim.Ifc2x3.ProductExtension.IfcElement> ifcAssemblyElements = new List<Xbim.Ifc2x3.ProductExtension.IfcElement>();


                                ifcAssembly.Name = assemblyName;

                                Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement assemblyPlacement = null;

                                // Only the assembly is contained in the spatial structure; its
                                // member elements join no containment relation and are reached
                                // through the assembly.
                                if (assemblyStore == null)
                                {
                                    if (buildingRel == null)
                                    {
                                        buildingRel = IFCParts2x3.CreateSpatialStructureRel(ifcStore, building);
                                    }
                                    buildingRel.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                }
                                else
                                {
                                    assemblyStoreRels.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[assemblyStore]);
                                }

                                //assembly elements
                                for (int i = 0; i < assembly._ElementsGeometry.Count; i++)
                                {
                                    List<List<double[]>> geomVertices = new List<List<double[]>>();
                                    bool closed = false;
                                    Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet>();

                                    // Member geometry is stored as Mesh, so no cast is needed and
                                    // the Mesh overload is used.
                                    Mesh mesh = assembly._ElementsGeometry[i];

                                    geomVertices = GetMeshFaceCoordinates(mesh, out closed);

                                    if (geomVertices != null)
                                    {
                                        // Assembly members default to "ifcmember" rather than to
                                        // the schema's default type used for loose geometry.
                                        System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                        string typeName = "ifcmember";
                                        string elName = "Value_not_defined";
                                        string elPredefinedType = "Not_defined";
                                        //colors
                                        if (assembly._ElementsColor.Any() && assembly._ElementsColor.Count > i)
                                        {
                                            colourType = assembly._ElementsColor[i];
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc2x3.PresentationResource.IfcColourRgb ifcColour = IFCParts2x3.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }
                                        else
                                        {
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc2x3.PresentationResource.IfcColourRgb ifcColour = IFCParts2x3.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }

                                        // Null entries count as missing, so the defaults stay.
                                        if (assembly._ElementsIFCTypes.Any() && assembly._ElementsIFCTypes.Count > i && assembly._ElementsIFCTypes[i] != null)
                                        {
                                            typeName = assembly._ElementsIFCTypes[i];
                                        }

                                        if (assembly._ElementsIFCPredefinedTypes.Any() && assembly._ElementsIFCPredefinedTypes.Count > i && assembly._ElementsIFCPredefinedTypes[i] != null)
                                        {
                                            elPredefinedType = assembly._ElementsIFCPredefinedTypes[i];
                                        }

                                        if (assembly._ElementsNames.Any() && assembly._ElementsNames.Count > i && assembly._ElementsNames[i] != null)
                                        {
                                            elName = assembly._ElementsNames[i];
                                        }

                                        // Members are placed at zero offset relative to the
                                        // assembly placement in both branches; the storey only
                                        // shapes the assembly's own placement.
                                        Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement elementPlacement = null;

                                        if (assemblyStore == null)
                                        {
                                            elementPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }
                                        else
                                        {
                                            elementPlacement = IFCParts2x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }

                                        // Member elements are created and placed but, unlike loose
                                        // geometry, not added to a containment relation.
                                        var buildingElement = IFCParts2x3.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);
                                        buildingElement.ObjectPlacement = elementPlacement;
                                        ifcAssemblyElements.Add(buildingElement);

                                        // Group and system membership go to each member element,
                                        // not to the assembly entity.
                                        if (assemblyGroupName != "Not_defined")
                                        {
                                            grps[assemblyGroupName].RelatedObjects.Add(buildingElement);
                                        }

                                        if (assemblySystemName != "Not_defined")
                                        {
                                            syss[assemblySystemName].RelatedObjects.Add(buildingElement);
                                        }


                                        // "Value_not_defined" in the material list means no
                                        // material, so no IfcMaterial is created for that member.
                                        if (assembly._ElementsMaterials.Any() && assembly._ElementsMaterials.Count > i && assembly._ElementsMaterials[i] != null)
                                        {
                                            string material = assembly._ElementsMaterials[i];
                                            if (material != "Value_not_defined")
                                            {
                                                var buildingMat = IFCParts2x3.CreateMaterial(ifcStore, material);
                                                var buildingMatRel = IFCParts2x3.CreateMaterialRel(ifcStore);
                                                buildingMatRel.RelatingMaterial = buildingMat;
                                                buildingMatRel.RelatedObjects.Add(buildingElement);
                                            }
                                        }

                                        // Representation is built after material and memberships;
                                        // closed picks the face-set kind as for loose geometry.
                                        if (closed == true)
                                        {
                                            var faceSet = IFCParts2x3.FillBuildingElementClosed(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc2x3.TopologyResource.IfcFace> ifcFaces = IFCParts2x3.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }
                                        else
                                        {
                                            var faceSet = IFCParts2x3.FillBuildingElementOpen(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc2x3.TopologyResource.IfcFace> ifcFaces = IFCParts2x3.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }


                                        // Per-member UDA lists; a member beyond the end of a list
                                        // gets an empty list, meaning no keys, or defaults for
                                        // values, types and sets.
                                        List<string> assemblyUDAKeys = assembly._ElementsUDAKeys.Count > i ? assembly._ElementsUDAKeys[i] : new List<string>();
                                        List<string> assemblyUDAValues = assembly._ElementsUDAValues.Count > i ? assembly._ElementsUDAValues[i] : new List<string>();
                                        List<string> assemblyUDAsPSets = assembly._ElementsUDAPSets.Count > i ? assembly._ElementsUDAPSets[i] : new List<string>();
                                        List<string> assemblyUDAsTypes = assembly._ElementsUDAIFCTypes.Count > i ? assembly._ElementsUDAIFCTypes[i] : new List<string>();

                                        if (assemblyUDAKeys != null && assemblyUDAKeys.Any())
                                        {
                                            // j counts the UDA keys of member i and is separate
                                            // from the geometry item index of the earlier loop.
                                            for (int j = 0; j < assemblyUDAKeys.Count; j++)
                                            {
                                                List<string> messages = new List<string>();
                                                string udaName = assemblyUDAKeys[j];
                                                string udaValue = "Value_not_defined";

                                                // An empty value list produces the warning for every
                                                // key of this member.
                                                if (assemblyUDAValues != null && assemblyUDAValues.Any())
                                                {
                                                    if (assemblyUDAValues.Count > j)
                                                    {
                                                        udaValue = assemblyUDAValues[j];
                                                    }
                                                    else
                                                    {
                                                        udaValue = "Value_not_defined";
                                                    }

                                                    if (udaValue == "Value_not_defined")
                                                    {
                                                        messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                    }
                                                }
                                                else
                                                {
                                                    messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                }

                                                // Default 2x3 UDA type, replaced by entry j of the
                                                // member's type list when present.
                                                string udaType = IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                                if (assemblyUDAsTypes != null && assemblyUDAsTypes.Any())
                                                {
                                                    if (assemblyUDAsTypes.Count > j)
                                                    {
                                                        udaType = assemblyUDAsTypes[j];
                                                    }
                                                    else
                                                    {
                                                        udaType = IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                                    }
                                                }
                                                var singlePropValue = IFCParts2x3.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                                string pSetName = "Not_defined";

                                                // Set name rules match loose geometry: a short list
                                                // gives the "Not_defined" set silently, an empty
                                                // list creates it with a warning once per member.
                                                if (assemblyUDAsPSets != null && assemblyUDAsPSets.Any())
                                                {
                                                    if (assemblyUDAsPSets.Count > j)
                                                    {
                                                        pSetName = assemblyUDAsPSets[j];
                                                    }
                                                    else
                                                    {
                                                        pSetName = "Not_defined";
                                                    }
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts2x3.CreatePropertySet(ifcStore, pSetName));
                                                    }
                                                }
                                                else
                                                {
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts2x3.CreatePropertySet(ifcStore, pSetName));
                                                        messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                                    }
                                                }

                                                // The set is guaranteed to exist by one of the two
                                                // branches above.
                                                propertySets[pSetName].HasProperties.Add(singlePropValue);


                                                foreach (string mes in messages)
                                                {
                                                    Messages.Add(mes);
                                                }
                                            }
                                            // Each member's sets are connected to that member once
                                            // all its keys are processed.
                                            IFCParts2x3.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                        }
                                    }
                                }
                                // Links all collected members to the assembly once every member
                                // exists.
                                IFCParts2x3.ConnectElementsToElementAssembly(ifcStore, ifcAssemblyElements, ifcAssembly);

                                // The assembly's placement is assigned after its members were
                                // created relative to it.
                                ifcAssembly.ObjectPlacement = assemblyPlacement;

                                // Assembly-level UDAs: each key is a property-set name and each
                                // string array holds type, name and value at indexes 0, 1 and 2,
                                // as the argument order of CreateSingleValue shows; arrays with
                                // fewer than three entries are skipped.
                                if (assembly._AssemblyUDAs.Count > 0)
                                {
                                    List<string> messages = new List<string>();
                                    Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc2x3.Kernel.IfcPropertySet>();
                                    // One property-set dictionary and one messages list serve the
                                    // whole assembly.
                                    foreach (var pSet in assembly._AssemblyUDAs)
                                    {
                                        string pSetName = pSet.Key;
                                        propertySets.Add(pSetName, IFCParts2x3.CreatePropertySet(ifcStore, pSetName));
                                        foreach (string[] udaSets in pSet.Value)
                                        {
                                            if (udaSets.Count() >= 3)
                                            {
                                                var singlePropValue = IFCParts2x3.CreateSingleValue(ifcStore, udaSets[1], udaSets[2], udaSets[0], ref messages);
                                                propertySets[pSetName].HasProperties.Add(singlePropValue);

                                                foreach (string mes in messages)
                                                {
                                                    // Log lines for assembly UDAs are prefixed with the
                                                    // property name and value, for example "Width 0.3 -
                                                    // " followed by the message.
                                                    Messages.Add($"{udaSets[1]} {udaSets[2]} - {mes}");
                                                }
                                            }
                                        }
                                    }
                                    // Assembly-level sets are attached to the IfcElementAssembly
                                    // itself, not to its members.
                                    IFCParts2x3.ConnectPSetToElement(ifcStore, ifcAssembly, propertySets);
                                }
                            }
                            else
                            {
                                // Skipped assembly; its storey, layer, group and system names are
                                // not registered either.
                                Messages.Add("Element assembly has no geometry and was skipped.");
                            }
                        }
                    }

                    // Commit must precede SaveAs so the file contains the entities created in this
                    // transaction.
                    transaction.Commit();
                }
                // Written to directory plus file name plus ".ifc", the same path SolveInstance
                // later outputs.
                ifcStore.SaveAs(Path.Combine(filePath, fileName + ".ifc"));
            }
        }
        #endregion


        #region IFC 4
        /// <summary>
        /// Builds and saves an IFC 4 model with the same spatial tree, caches, attribute lookup and
        /// assembly handling as the 2x3 builder. It adds a representation sub-context, an optional
        /// map conversion from the CRS input, and a per-mesh choice of geometry form set by
        /// CommonVariablesIFC.tesselationExportSettings4: an indexed tessellation over merged
        /// vertices, or face-based sets with per-face coordinates. Systems are IfcBuildingSystem
        /// entities.
        /// </summary>
        private void CreateIFC4(string filePath, string fileName, GH_ObjectWrapper CRS, string projectName, string buildingName, double X, double Y, double Z, double rotation, GH_Structure<GH_String> storey, GH_Structure<IGH_GeometricGoo> geometry, List<GH_ObjectWrapper> elementAssemblies, GH_Structure<GH_String> elementNames, GH_Structure<GH_String> elementMaterials, GH_Structure<GH_String> layers, GH_Structure<GH_String> groups, GH_Structure<GH_String> systems, GH_Structure<GH_Colour> colours, GH_Structure<GH_String> IFCTypes, GH_Structure<GH_String> IFCPredefinedTypes, GH_Structure<GH_String> UDAPset, GH_Structure<GH_String> UDAKeys, GH_Structure<GH_String> UDAValues, GH_Structure<GH_String> UDAIFCTypes)
        {
            // Same name-keyed caches as the 2x3 builder, typed with IFC 4 entities.
            Dictionary<string, Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment> lays = new Dictionary<string, Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
            Dictionary<string, Xbim.Ifc4.Kernel.IfcRelAssignsToGroup> grps = new Dictionary<string, Xbim.Ifc4.Kernel.IfcRelAssignsToGroup>();
            Dictionary<string, Xbim.Ifc4.Kernel.IfcRelAssignsToGroup> syss = new Dictionary<string, Xbim.Ifc4.Kernel.IfcRelAssignsToGroup>();
            Dictionary<System.Drawing.Color, Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb> cols = new Dictionary<System.Drawing.Color, Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb>();
            Dictionary<string, Xbim.Ifc4.ProductExtension.IfcBuildingStorey> stores = new Dictionary<string, Xbim.Ifc4.ProductExtension.IfcBuildingStorey>();
            Dictionary<string, Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure> storeRel = new Dictionary<string, Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure>();
            // Single building relation for systems; each newly created system becomes its relating
            // system.
            Xbim.Ifc4.ProductExtension.IfcRelServicesBuildings syssRel = null;
            Dictionary<Xbim.Ifc4.ProductExtension.IfcBuildingStorey, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement> storePlace = new Dictionary<Xbim.Ifc4.ProductExtension.IfcBuildingStorey, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement>();

            // In-memory IFC 4 model, disposed after SaveAs has written the file.
            using (var ifcStore = Xbim.Ifc.IfcStore.Create(IFCParts4.GetCredentials(), XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                // View definition for IFC 4; the rest of the header comes from FillHeader.
                FillHeader(ifcStore, fileName, "ViewDefinition [ReferenceView_V1.2]");
                using (ITransaction transaction = ifcStore.BeginTransaction("Create IFC file"))
                {
                    Xbim.Ifc4.Kernel.IfcProject project = IFCParts4.CreateProject(ifcStore, projectName);
                    // Unit warnings go to the log as in the other builders.
                    string result = IFCParts4.SetProjectUnit(project, Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem);
                    if (result != String.Empty)
                    {
                        Messages.Add(result);
                    }
                    // The sub-context is added right after project and units, before any element
                    // representation is built by the Fill methods.
                    IFCParts4.AddSubContext(project, ifcStore);
                    Xbim.Ifc4.ProductExtension.IfcSite site = IFCParts4.CreateSite(ifcStore);
                    project.AddSite(site);

                    Xbim.Ifc4.ProductExtension.IfcBuilding building = IFCParts4.CreateBuilding(ifcStore, buildingName);

                    site.AddBuilding(building);
                    Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure buildingRel = null;

                    // Same degree/radian rule and site-only transform as in 2x3: 45 degrees gives
                    // 45 × π / 180 ≈ 0.7854 rad.
                    Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement sitePlace = IFCParts4.CreateLocalPlacement(ifcStore, X, Y, Z, CommonVariablesIFC.radians == true ? rotation : ((rotation) * Math.PI) / 180, null);
                    Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement buildingPlace = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, sitePlace);

                    Xbim.Ifc4.Kernel.IfcRelAggregates facilityRel = null;

                    site.ObjectPlacement = sitePlace;
                    building.ObjectPlacement = buildingPlace;

                    // CRS is never null when called from SolveInstance since it starts as an empty
                    // wrapper, so the type test decides; only an IFCCoordinateReferenceSystem
                    // creates the CRS entity from its name, description and geodetic datum and
                    // links it to the project through a map conversion.
                    if (CRS != null)
                    {
                        if (CRS.Value is IFCCoordinateReferenceSystem)
                        {
                            IFCCoordinateReferenceSystem refSystem = CRS.Value as IFCCoordinateReferenceSystem;
                            var ifcMapConversionCRS = IFCParts4.CreateCRS(ifcStore, refSystem._CRSName, refSystem._CRSDescription, refSystem._CRSGeodeticDatum);
                            IFCParts4.CreateMapConversion(ifcStore, project, ifcMapConversionCRS);
                        }
                    }
                    // Loose geometry loop; storey resolution mirrors the 2x3 builder with IFC 4
                    // entities.
                    foreach (GH_Path path in geometry.Paths)
                    {
                        for (int j = 0; j < geometry[path].Count; j++)
                        {
                            Xbim.Ifc4.ProductExtension.IfcBuildingStorey store = null;
                            Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure storeRels = null;
                            if (storey != null && !storey.IsEmpty)
                            {
                                if (facilityRel == null)
                                {
                                    facilityRel = IFCParts4.CreateIfcRelAggregates(ifcStore, building);
                                }
                                // By-path mode: every item under {a;b} takes the first name of
                                // storey branch {a}.
                                if (CommonVariablesIFC.facilityPartByPath == true)
                                {
                                    GH_Path storPath = path.CullElement();
                                    if (storey.PathExists(storPath))
                                    {
                                        string storeytName = ConvertGH.GetString(storey.Branch(storPath)[0]);
                                        if (stores.ContainsKey(storeytName) != true)
                                        {
                                            store = IFCParts4.CreateBuildingStorey(ifcStore, building, storeytName);
                                            var storePlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                            store.ObjectPlacement = storePlacement;
                                            stores[storeytName] = store;
                                            storePlace[store] = storePlacement;
                                            facilityRel.RelatedObjects.Add(store);
                                            storeRels = IFCParts4.CreateSpatialStructureRel(ifcStore, store);
                                            storeRel[storeytName] = storeRels;
                                        }
                                        else
                                        {
                                            store = stores[storeytName];
                                            storeRels = storeRel[storeytName];
                                        }
                                    }
                                }
                                else
                                {
                                    // Per-item mode on the same path with the last-entry fallback.
                                    if (CommonVariablesIFC.facilityPartByPath == false && storey.PathExists(path))
                                    {
                                        string storeytName = null;
                                        if (storey.Branch(path).Count - 1 > j)
                                        {
                                            storeytName = ConvertGH.GetString(storey.Branch(path)[j]);
                                        }
                                        else
                                        {
                                            storeytName = ConvertGH.GetString(storey.Branch(path)[storey.Branch(path).Count - 1]);
                                        }
                                        if (stores.ContainsKey(storeytName) != true)
                                        {
                                            store = IFCParts4.CreateBuildingStorey(ifcStore, building, storeytName);
                                            var storePlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                            store.ObjectPlacement = storePlacement;
                                            stores[storeytName] = store;
                                            storePlace[store] = storePlacement;
                                            facilityRel.RelatedObjects.Add(store);
                                            storeRels = IFCParts4.CreateSpatialStructureRel(ifcStore, store);
                                            storeRel[storeytName] = storeRels;
                                        }
                                        else
                                        {
                                            store = stores[storeytName];
                                            storeRels = storeRel[storeytName];
                                        }
                                    }
                                }
                            }

                            // Two geometry forms are prepared per item: vertices plus
                            // facesVertices for the indexed tessellation, or geomVertices for
                            // face-based sets; the setting below decides which gets filled.
                            Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet>();
                            List<double[]> vertices = new List<double[]>();
                            List<int[]> facesVertices = new List<int[]>();
                            List<List<double[]>> geomVertices = new List<List<double[]>>();
                            bool closed = false;


                            // Setting 0: every item goes through the indexed tessellation.
                            if (CommonVariablesIFC.tesselationExportSettings4 == 0)
                            {
                                vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4 == 1)
                            {
                                // Setting 1: closed meshes get face-based coordinates and open
                                // ones the indexed tessellation; a non-mesh item fills neither
                                // list.
                                if ((geometry[path][j] as IGH_GeometricGoo).CastTo(out Rhino.Geometry.GeometryBase geometryBase))
                                {
                                    if (geometryBase as Mesh != null)
                                    {
                                        if ((geometryBase as Mesh).IsClosed == true)
                                        {
                                            geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                                        }
                                        else
                                        {
                                            vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                                        }
                                    }
                                }
                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4 == 2)
                            {
                                // Setting 2 is the reverse: closed meshes tessellated, open ones
                                // face-based.
                                if ((geometry[path][j] as IGH_GeometricGoo).CastTo(out Rhino.Geometry.GeometryBase geometryBase))
                                {
                                    if (geometryBase as Mesh != null)
                                    {
                                        if ((geometryBase as Mesh).IsClosed == true)
                                        {
                                            vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                                        }
                                        else
                                        {
                                            geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any other setting value writes every item face-based.
                                geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                            }

                            // Decides whether the item is skipped by nulling geomVertices. Setting
                            // 0 with a non-mesh gives null vertices and a skip; setting 1 with a
                            // non-mesh leaves both lists empty and is skipped; setting 0 with a
                            // valid mesh fills vertices while geomVertices stays empty but
                            // non-null, so it is kept; other settings with a non-mesh already got
                            // null.
                            if (vertices == null || (vertices.Count == 0 && geomVertices != null && geomVertices.Count == 0))
                            {
                                geomVertices = null;
                            }

                            if (geomVertices != null)
                            {
                                System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                string layerName = "Not_defined";
                                string groupName = "Not_defined";
                                string systemName = "Not_defined";
                                // Default element type comes from the IFC 4 type list at the IFC 4
                                // default index.
                                string typeName = IFCCollections.IfcElementTypes4[CommonVariablesIFC.defaultIFCElementType4];
                                string elName = "Value_not_defined";
                                string elPredefinedType = "Not_defined";

                                // Colour by the index rule, default colour otherwise; both paths
                                // register the colour so the representation lookup succeeds.
                                if (colours != null && colours.PathExists(path))
                                {
                                    if (colours.Branch(path).Count - 1 > j)
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[colours.Branch(path).Count - 1]);
                                    }
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }
                                else
                                {
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }

                                // Layer by the index rule, cached by name; "Not_defined" still
                                // means no layer.
                                if (layers != null && layers.PathExists(path))
                                {
                                    if (layers.Branch(path).Count - 1 > j)
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[layers.Branch(path).Count - 1]);
                                    }
                                    if (lays.ContainsKey(layerName) != true)
                                    {
                                        Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts4.CreateLayer(ifcStore, layerName);
                                        lays.Add(layerName, lay);
                                    }
                                }

                                // Group by the index rule, cached by name.
                                if (groups != null && groups.PathExists(path))
                                {
                                    if (groups.Branch(path).Count - 1 > j)
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[groups.Branch(path).Count - 1]);
                                    }
                                    if (grps.ContainsKey(groupName) != true)
                                    {
                                        Xbim.Ifc4.Kernel.IfcRelAssignsToGroup gro = IFCParts4.CreateGroup(ifcStore, groupName);
                                        grps.Add(groupName, gro);
                                    }
                                }

                                // System by the index rule; a new system is also linked to the
                                // building through syssRel.
                                if (systems != null && systems.PathExists(path))
                                {
                                    if (systems.Branch(path).Count - 1 > j)
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[systems.Branch(path).Count - 1]);
                                    }
                                    if (syss.ContainsKey(systemName) != true)
                                    {
                                        // IFC 4 systems are IfcBuildingSystem entities; the
                                        // relation handling matches 2x3.
                                        Xbim.Ifc4.Kernel.IfcRelAssignsToGroup sys = IFCParts4.CreateSystem(ifcStore, systemName, out Xbim.Ifc4.SharedBldgElements.IfcBuildingSystem newSys);
                                        syss.Add(systemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts4.CreateServicesBuildingsRel(ifcStore, building);
                                        }
                                        syssRel.RelatingSystem = newSys;
                                    }
                                }

                                // Type, predefined type and name follow the index rule and feed
                                // CreateIFCElement.
                                if (IFCTypes != null && IFCTypes.PathExists(path))
                                {
                                    if (IFCTypes.Branch(path).Count - 1 > j)
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[IFCTypes.Branch(path).Count - 1]);
                                    }
                                }

                                if (elPredefinedType != null && IFCPredefinedTypes.PathExists(path))
                                {
                                    if (IFCPredefinedTypes.Branch(path).Count - 1 > j)
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[IFCPredefinedTypes.Branch(path).Count - 1]);
                                    }
                                }

                                if (elementNames != null && elementNames.PathExists(path))
                                {
                                    if (elementNames.Branch(path).Count - 1 > j)
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[elementNames.Branch(path).Count - 1]);
                                    }
                                }

                                // Element created first; the chosen Fill method attaches
                                // representation, layer and colour through ref.
                                var buildingElement = IFCParts4.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);


                                // Repeats the choice made when reading the mesh, now through
                                // closed: setting 0, setting 1 with an open mesh, or setting 2
                                // with a closed mesh means the indexed tessellation; otherwise
                                // closed picks a closed or open face set. Setting 2 with an open
                                // mesh gives closed false and FillBuildingElementOpen with
                                // geomVertices.
                                if (CommonVariablesIFC.tesselationExportSettings4 == 0 || ((CommonVariablesIFC.tesselationExportSettings4 == 1 && closed == false) || (CommonVariablesIFC.tesselationExportSettings4 == 2 && closed == true)))
                                {
                                    // Tessellated representation filled from the merged vertex
                                    // list and per-face index arrays, quads kept as four indices.
                                    var tesselationSet = IFCParts4.FillBuildingElementTessellation(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    IFCParts4.GetTriangulatedFaceSet(ifcStore, tesselationSet, vertices, facesVertices);
                                }
                                else if (closed == true)
                                {
                                    var faceSet = IFCParts4.FillBuildingElementClosed(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }
                                else
                                {
                                    var faceSet = IFCParts4.FillBuildingElementOpen(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }

                                Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement elPlacement = null;

                                // Containment and placement as in 2x3: the building when no storey
                                // was resolved, else the storey.
                                if (store == null)
                                {
                                    if (buildingRel == null)
                                    {
                                        buildingRel = IFCParts4.CreateSpatialStructureRel(ifcStore, building);
                                    }
                                    buildingRel.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                }
                                else
                                {
                                    storeRels.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[store]);
                                }
                                // Materials are created per element, not cached, as in 2x3.
                                if (elementMaterials != null && elementMaterials.PathExists(path))
                                {
                                    string matName = null;
                                    if (elementMaterials.Branch(path).Count - 1 > j)
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[elementMaterials.Branch(path).Count - 1]);
                                    }
                                    var buildingMat = IFCParts4.CreateMaterial(ifcStore, matName);
                                    var buildingMatRel = IFCParts4.CreateMaterialRel(ifcStore);
                                    buildingMatRel.RelatingMaterial = buildingMat;
                                    buildingMatRel.RelatedObjects.Add(buildingElement);
                                }
                                buildingElement.ObjectPlacement = elPlacement;

                                if (groupName != "Not_defined")
                                {
                                    grps[groupName].RelatedObjects.Add(buildingElement);
                                }

                                if (systemName != "Not_defined")
                                {
                                    syss[systemName].RelatedObjects.Add(buildingElement);
                                }

                                // UDA branch one level below the geometry path: {2} with j = 0
                                // gives {2;0}.
                                GH_Path udaPath = path.AppendElement(j);

                                // UDA rules as in 2x3: index t without last-entry fallback,
                                // defaults and warnings for missing entries.
                                if (UDAKeys != null && UDAKeys.PathExists(udaPath))
                                {
                                    for (int t = 0; t < UDAKeys.Branch(udaPath).Count; t++)
                                    {
                                        List<string> messages = new List<string>();
                                        string udaName = ConvertGH.GetString(UDAKeys.Branch(udaPath)[t]);
                                        string udaValue = "Value_not_defined";

                                        if (UDAValues != null && UDAValues.PathExists(udaPath))
                                        {
                                            if (UDAValues.Branch(udaPath).Count > t)
                                            {
                                                udaValue = ConvertGH.GetString(UDAValues.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaValue = "Value_not_defined";
                                            }
                                            if (udaValue == "Value_not_defined")
                                            {
                                                messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                            }
                                        }
                                        else
                                        {
                                            messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                        }

                                        // IFC 4 default UDA type, replaced by entry t when the
                                        // types branch has one.
                                        string udaType = IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                        if (UDAIFCTypes != null && UDAIFCTypes.PathExists(udaPath))
                                        {
                                            if (UDAIFCTypes.Branch(udaPath).Count > t)
                                            {
                                                udaType = ConvertGH.GetString(UDAIFCTypes.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaType = IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                            }
                                        }
                                        var singlePropValue = IFCParts4.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                        string pSetName = "Not_defined";

                                        // Named set from entry t; a missing branch creates
                                        // "Not_defined" with a warning once per element.
                                        if (UDAPset != null && UDAPset.PathExists(udaPath))
                                        {
                                            if (UDAPset.Branch(udaPath).Count > t)
                                            {
                                                pSetName = ConvertGH.GetString(UDAPset.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                pSetName = "Not_defined";
                                            }
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts4.CreatePropertySet(ifcStore, pSetName));
                                            }
                                        }
                                        else
                                        {
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts4.CreatePropertySet(ifcStore, pSetName));
                                                messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                            }
                                        }

                                        propertySets[pSetName].HasProperties.Add(singlePropValue);


                                        foreach (string mes in messages)
                                        {
                                            Messages.Add(mes);
                                        }
                                    }
                                    // Connects this element's sets after all its keys are
                                    // processed.
                                    IFCParts4.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                }
                            }
                            else
                                Messages.Add("Mesh does not contain any vertices and coordiantes. Geometry was skipped.");
                        }
                    }

                    // Assemblies follow loose geometry and reuse its caches and lazily created
                    // relations; buildingRel created for loose items, for example, is extended
                    // here.
                    foreach (GH_ObjectWrapper wrapper in elementAssemblies)
                    {
                        IFCElemAssembly assembly = wrapper?.Value as IFCElemAssembly;
                        string assemblyName = assembly?._AssemblyName;

                        if (assembly != null)
                        {
                            if (assembly._ElementsGeometry.Count > 0)
                            {
                                string assemblyLayerName = "Not_defined";
                                string assemblyGroupName = "Not_defined";
                                string assemblySystemName = "Not_defined";
                                Xbim.Ifc4.ProductExtension.IfcBuildingStorey assemblyStore = null;
                                Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure assemblyStoreRels = null;
                                // Assembly storey from the assembly, with the same create-or-reuse
                                // rule as loose geometry.
                                if (!String.IsNullOrEmpty(assembly._AssemblyFacilityPartName))
                                {
                                    if (facilityRel == null)
                                    {
                                        facilityRel = IFCParts4.CreateIfcRelAggregates(ifcStore, building);
                                    }
                                    string storeytName = assembly._AssemblyFacilityPartName;
                                    if (stores.ContainsKey(storeytName) != true)
                                    {
                                        assemblyStore = IFCParts4.CreateBuildingStorey(ifcStore, building, storeytName);
                                        var storePlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                        assemblyStore.ObjectPlacement = storePlacement;
                                        stores[storeytName] = assemblyStore;
                                        storePlace[assemblyStore] = storePlacement;
                                        facilityRel.RelatedObjects.Add(assemblyStore);
                                        assemblyStoreRels = IFCParts4.CreateSpatialStructureRel(ifcStore, assemblyStore);
                                        storeRel[storeytName] = assemblyStoreRels;
                                    }
                                    else
                                    {
                                        assemblyStore = stores[storeytName];
                                        assemblyStoreRels = storeRel[storeytName];
                                    }
                                }
                                // Assembly layer, group and system apply to all members; new names
                                // are created and cached.
                                if (!string.IsNullOrEmpty(assembly._AssemblyLayer))
                                {
                                    assemblyLayerName = assembly._AssemblyLayer;
                                    if (lays.ContainsKey(assemblyLayerName) != true)
                                    {
                                        Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts4.CreateLayer(ifcStore, assemblyLayerName);
                                        lays.Add(assemblyLayerName, lay);
                                    }
                                }
                                if (!string.IsNullOrEmpty(assembly._AssemblyGroup))
                                {
                                    assemblyGroupName = assembly._AssemblyGroup;
                                    if (grps.ContainsKey(assemblyGroupName) != true)
                                    {
                                        Xbim.Ifc4.Kernel.IfcRelAssignsToGroup gro = IFCParts4.CreateGroup(ifcStore, assemblyGroupName);
                                        grps.Add(assemblyGroupName, gro);
                                    }
                                }
                                if (!string.IsNullOrEmpty(assembly._AssemblySystem))
                                {
                                    assemblySystemName = assembly._AssemblySystem;
                                    if (syss.ContainsKey(assemblySystemName) != true)
                                    {
                                        Xbim.Ifc4.Kernel.IfcRelAssignsToGroup sys = IFCParts4.CreateSystem(ifcStore, assemblySystemName, out Xbim.Ifc4.SharedBldgElements.IfcBuildingSystem newSys);
                                        syss.Add(assemblySystemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts4.CreateServicesBuildingsRel(ifcStore, building);
                                        }
                                        syssRel.RelatingSystem = newSys;
                                    }
                                }

                                // One IfcElementAssembly per assembly, named from _AssemblyName.
                                Xbim.Ifc4.ProductExtension.IfcElementAssembly ifcAssembly = IFCParts4.CreateIFCElementAssembly(ifcStore);
                                List<Xbim.Ifc4.ProductExtension.IfcElement> ifcAssemblyElements = new List<Xbim.Ifc4.ProductExtension.IfcElement>();


                                ifcAssembly.Name = assemblyName;

                                Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement assemblyPlacement = null;

                                // Assembly contained in its storey or the building, with its
                                // placement chained accordingly.
                                if (assemblyStore == null)
                                {
                                    if (buildingRel == null)
                                    {
                                        buildingRel = IFCParts4.CreateSpatialStructureRel(ifcStore, building);
                                    }
                                    buildingRel.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, buildingPlace);
                                }
                                else
                                {
                                    assemblyStoreRels.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[assemblyStore]);
                                }

                                //assembly elements
                                for (int i = 0; i < assembly._ElementsGeometry.Count; i++)
                                {
                                    // Per-member buffers for both geometry forms, reset for each
                                    // mesh.
                                    List<double[]> verticesList = new List<double[]>();
                                    List<int[]> facesList = new List<int[]>();
                                    List<List<double[]>> geomVertices = new List<List<double[]>>();
                                    bool closed = false;
                                    Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet>();

                                    Mesh mesh = assembly._ElementsGeometry[i];

                                    // Same setting rules as loose geometry applied to the mesh
                                    // directly; because every item is a mesh, each setting fills
                                    // one of the two forms.
                                    if (CommonVariablesIFC.tesselationExportSettings4 == 0)
                                    {
                                        verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4 == 1)
                                    {
                                        if (mesh.IsClosed == true)
                                        {
                                            geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                        }
                                        else
                                        {
                                            verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                        }
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4 == 2)
                                    {
                                        if (mesh.IsClosed == true)
                                        {
                                            verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                        }
                                        else
                                        {
                                            geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                        }
                                    }
                                    else
                                    {
                                        geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                    }

                                    if (geomVertices != null)
                                    {
                                        System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                        // Members default to "ifcmember", not the IFC 4 default
                                        // type.
                                        string typeName = "ifcmember";
                                        string elName = "Value_not_defined";
                                        string elPredefinedType = "Not_defined";
                                        //colors
                                        if (assembly._ElementsColor.Any() && assembly._ElementsColor.Count > i)
                                        {
                                            colourType = assembly._ElementsColor[i];
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }
                                        else
                                        {
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }

                                        if (assembly._ElementsIFCTypes.Any() && assembly._ElementsIFCTypes.Count > i && assembly._ElementsIFCTypes[i] != null)
                                        {
                                            typeName = assembly._ElementsIFCTypes[i];
                                        }

                                        if (assembly._ElementsIFCPredefinedTypes.Any() && assembly._ElementsIFCPredefinedTypes.Count > i && assembly._ElementsIFCPredefinedTypes[i] != null)
                                        {
                                            elPredefinedType = assembly._ElementsIFCPredefinedTypes[i];
                                        }

                                        if (assembly._ElementsNames.Any() && assembly._ElementsNames.Count > i && assembly._ElementsNames[i] != null)
                                        {
                                            elName = assembly._ElementsNames[i];
                                        }

                                        Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement elementPlacement = null;

                                        // Both branches place the member at zero offset under the
                                        // assembly.
                                        if (assemblyStore == null)
                                        {
                                            elementPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }
                                        else
                                        {
                                            elementPlacement = IFCParts4.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }

                                        // Member created, placed under the assembly and collected
                                        // for ConnectElementsToElementAssembly.
                                        var buildingElement = IFCParts4.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);
                                        buildingElement.ObjectPlacement = elementPlacement;
                                        ifcAssemblyElements.Add(buildingElement);

                                        if (assemblyGroupName != "Not_defined")
                                        {
                                            grps[assemblyGroupName].RelatedObjects.Add(buildingElement);
                                        }

                                        if (assemblySystemName != "Not_defined")
                                        {
                                            syss[assemblySystemName].RelatedObjects.Add(buildingElement);
                                        }


                                        // A "Value_not_defined" material means no material for
                                        // this member.
                                        if (assembly._ElementsMaterials.Any() && assembly._ElementsMaterials.Count > i && assembly._ElementsMaterials[i] != null)
                                        {
                                            string material = assembly._ElementsMaterials[i];
                                            if (material != "Value_not_defined")
                                            {
                                                var buildingMat = IFCParts4.CreateMaterial(ifcStore, material);
                                                var buildingMatRel = IFCParts4.CreateMaterialRel(ifcStore);
                                                buildingMatRel.RelatingMaterial = buildingMat;
                                                buildingMatRel.RelatedObjects.Add(buildingElement);
                                            }
                                        }

                                        // Same representation choice as for loose geometry, driven
                                        // by this member's closed flag.
                                        if (CommonVariablesIFC.tesselationExportSettings4 == 0 || ((CommonVariablesIFC.tesselationExportSettings4 == 1 && closed == false) || (CommonVariablesIFC.tesselationExportSettings4 == 2 && closed == true)))
                                        {
                                            var tesselationSet = IFCParts4.FillBuildingElementTessellation(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            IFCParts4.GetTriangulatedFaceSet(ifcStore, tesselationSet, verticesList, facesList);
                                        }
                                        else if (closed == true)
                                        {
                                            var faceSet = IFCParts4.FillBuildingElementClosed(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }
                                        else
                                        {
                                            var faceSet = IFCParts4.FillBuildingElementOpen(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }


                                        // Per-member UDA lists, empty when the assembly lists are
                                        // shorter than i + 1.
                                        List<string> assemblyUDAKeys = assembly._ElementsUDAKeys.Count > i ? assembly._ElementsUDAKeys[i] : new List<string>();
                                        List<string> assemblyUDAValues = assembly._ElementsUDAValues.Count > i ? assembly._ElementsUDAValues[i] : new List<string>();
                                        List<string> assemblyUDAsPSets = assembly._ElementsUDAPSets.Count > i ? assembly._ElementsUDAPSets[i] : new List<string>();
                                        List<string> assemblyUDAsTypes = assembly._ElementsUDAIFCTypes.Count > i ? assembly._ElementsUDAIFCTypes[i] : new List<string>();

                                        // UDA keys of member i, indexed by j, with defaults and
                                        // warnings for missing values, types and sets.
                                        if (assemblyUDAKeys != null && assemblyUDAKeys.Any())
                                        {
                                            for (int j = 0; j < assemblyUDAKeys.Count; j++)
                                            {
                                                List<string> messages = new List<string>();
                                                string udaName = assemblyUDAKeys[j];
                                                string udaValue = "Value_not_defined";

                                                if (assemblyUDAValues != null && assemblyUDAValues.Any())
                                                {
                                                    if (assemblyUDAValues.Count > j)
                                                    {
                                                        udaValue = assemblyUDAValues[j];
                                                    }
                                                    else
                                                    {
                                                        udaValue = "Value_not_defined";
                                                    }

                                                    if (udaValue == "Value_not_defined")
                                                    {
                                                        messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                    }
                                                }
                                                else
                                                {
                                                    messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                }

                                                string udaType = IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                                if (assemblyUDAsTypes != null && assemblyUDAsTypes.Any())
                                                {
                                                    if (assemblyUDAsTypes.Count > j)
                                                    {
                                                        udaType = assemblyUDAsTypes[j];
                                                    }
                                                    else
                                                    {
                                                        udaType = IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                                    }
                                                }
                                                var singlePropValue = IFCParts4.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                                string pSetName = "Not_defined";

                                                if (assemblyUDAsPSets != null && assemblyUDAsPSets.Any())
                                                {
                                                    if (assemblyUDAsPSets.Count > j)
                                                    {
                                                        pSetName = assemblyUDAsPSets[j];
                                                    }
                                                    else
                                                    {
                                                        pSetName = "Not_defined";
                                                    }
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts4.CreatePropertySet(ifcStore, pSetName));
                                                    }
                                                }
                                                else
                                                {
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts4.CreatePropertySet(ifcStore, pSetName));
                                                        messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                                    }
                                                }

                                                propertySets[pSetName].HasProperties.Add(singlePropValue);


                                                foreach (string mes in messages)
                                                {
                                                    Messages.Add(mes);
                                                }
                                            }
                                            IFCParts4.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                        }
                                    }
                                }
                                // Members linked to the assembly once all exist.
                                IFCParts4.ConnectElementsToElementAssembly(ifcStore, ifcAssemblyElements, ifcAssembly);
                                ifcAssembly.ObjectPlacement = assemblyPlacement;

                                // Assembly-level UDAs with arrays read as type, name, value;
                                // shorter arrays skipped.
                                if (assembly._AssemblyUDAs.Count > 0)
                                {
                                    List<string> messages = new List<string>();
                                    Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet>();
                                    foreach (var pSet in assembly._AssemblyUDAs)
                                    {
                                        string pSetName = pSet.Key;
                                        propertySets.Add(pSetName, IFCParts4.CreatePropertySet(ifcStore, pSetName));
                                        foreach (string[] udaSets in pSet.Value)
                                        {
                                            if (udaSets.Count() >= 3)
                                            {
                                                var singlePropValue = IFCParts4.CreateSingleValue(ifcStore, udaSets[1], udaSets[2], udaSets[0], ref messages);
                                                propertySets[pSetName].HasProperties.Add(singlePropValue);

                                                foreach (string mes in messages)
                                                {
                                                    Messages.Add($"{udaSets[1]} {udaSets[2]} - {mes}");
                                                }
                                            }
                                        }
                                    }
                                    // Assembly sets attach to the assembly entity, not its
                                    // members.
                                    IFCParts4.ConnectPSetToElement(ifcStore, ifcAssembly, propertySets);
                                }
                            }
                            else
                            {
                                Messages.Add("Element assembly has no geometry and was skipped.");
                            }
                        }
                    }

                    // Commit before SaveAs so the transaction's entities are in the saved file.
                    transaction.Commit();
                }
                // Saved to directory plus file name plus ".ifc".
                ifcStore.SaveAs(Path.Combine(filePath, fileName + ".ifc"));
            }
        }
        #endregion

        #region IFC 4.3

        /// <summary>
        /// Builds and saves an IFC 4.3 model. The spatial tree is project, site and one facility
        /// whose kind comes from facilityType (building, bridge, marine facility, railway, road or
        /// general facility), with optional parts of the matching kind named by facilityPartName
        /// and typed by facilityPartType. Both upper links are explicit IfcRelAggregates. Elements,
        /// attributes and assemblies follow the IFC 4 builder with the 4x3 tessellation setting;
        /// systems are IfcBuiltSystem entities referenced from the facility.
        /// </summary>
        private void CreateIFC4x3(string filePath, string fileName, GH_ObjectWrapper CRS, string projectName, string facilityName, double X, double Y, double Z, double rotation, Enumerations.IfcFacilities facilityType, string facilitySubType, GH_Structure<GH_String> facilityPartName, GH_Structure<GH_String> facilityPartType, GH_Structure<IGH_GeometricGoo> geometry, List<GH_ObjectWrapper> elementAssemblies, GH_Structure<GH_String> elementNames, GH_Structure<GH_String> elementMaterials, GH_Structure<GH_String> layers, GH_Structure<GH_String> groups, GH_Structure<GH_String> systems, GH_Structure<GH_Colour> colours, GH_Structure<GH_String> IFCTypes, GH_Structure<GH_String> IFCPredefinedTypes, GH_Structure<GH_String> UDAPset, GH_Structure<GH_String> UDAKeys, GH_Structure<GH_String> UDAValues, GH_Structure<GH_String> UDAIFCTypes)
        {
            Dictionary<string, Xbim.Ifc4x3.PresentationOrganizationResource.IfcPresentationLayerAssignment> lays = new Dictionary<string, Xbim.Ifc4x3.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
            Dictionary<string, Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup> grps = new Dictionary<string, Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup>();
            Dictionary<string, Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup> syss = new Dictionary<string, Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup>();
            Dictionary<System.Drawing.Color, Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb> cols = new Dictionary<System.Drawing.Color, Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb>();
            // Facility parts by name, typed as IfcSpatialElement because their concrete kind
            // varies with the facility type.
            Dictionary<string, Xbim.Ifc4x3.ProductExtension.IfcSpatialElement> facilities = new Dictionary<string, Xbim.Ifc4x3.ProductExtension.IfcSpatialElement>();
            // Containment relation for each part name.
            Dictionary<string, Xbim.Ifc4x3.ProductExtension.IfcRelContainedInSpatialStructure> facilityRels = new Dictionary<string, Xbim.Ifc4x3.ProductExtension.IfcRelContainedInSpatialStructure>();
            // One reference relation from the facility to all systems; each new system is appended
            // to its RelatedElements rather than replacing a single relating system.
            Xbim.Ifc4x3.ProductExtension.IfcRelReferencedInSpatialStructure syssRel = null;
            // Placement of each part, the parent of its elements' and assemblies' placements.
            Dictionary<Xbim.Ifc4x3.ProductExtension.IfcSpatialElement, Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement> storePlace = new Dictionary<Xbim.Ifc4x3.ProductExtension.IfcSpatialElement, Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement>();

            // IFC 4.3 model using Xbim's Ifc4x3_add2 schema version.
            using (var ifcStore = Xbim.Ifc.IfcStore.Create(IFCParts4x3.GetCredentials(), XbimSchemaVersion.Ifc4x3_add2, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                FillHeader(ifcStore, fileName, "ViewDefinition [ReferenceView]");
                using (ITransaction transaction = ifcStore.BeginTransaction("Create IFC file"))
                {
                    Xbim.Ifc4x3.Kernel.IfcProject project = IFCParts4x3.CreateProject(ifcStore, projectName);
                    string result = IFCParts4x3.SetProjectUnit(project, Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem);
                    if (result != String.Empty)
                    {
                        Messages.Add(result);

                    }
                    IFCParts4x3.AddSubContext(project, ifcStore);
                    Xbim.Ifc4x3.ProductExtension.IfcSite site = IFCParts4x3.CreateSite(ifcStore);
                    // Site and facility are linked by explicit aggregation: the project aggregates
                    // the site here and the site aggregates the facility below.
                    Xbim.Ifc4x3.Kernel.IfcRelAggregates projectAggregates = IFCParts4x3.CreateIfcRelAggregates(ifcStore, project);
                    projectAggregates.RelatedObjects.Add(site);

                    // The facility; its concrete type is chosen by the switch, and parts, elements
                    // and systems all hang from it.
                    Xbim.Ifc4x3.ProductExtension.IfcSpatialStructureElement projectStructure = null;

                    // Building and general facility take only the name; bridge, marine, railway
                    // and road also receive the sub-type text.
                    switch (facilityType)
                    {
                        case Enumerations.IfcFacilities.building:
                            projectStructure = IFCParts4x3.CreateBuilding(ifcStore, facilityName);
                            break;
                        case Enumerations.IfcFacilities.bridge:
                            projectStructure = IFCParts4x3.CreateBridge(ifcStore, facilityName, facilitySubType);
                            break;
                        case Enumerations.IfcFacilities.marine:
                            projectStructure = IFCParts4x3.CreateMarineFacility(ifcStore, facilityName, facilitySubType);
                            break;
                        case Enumerations.IfcFacilities.railway:
                            projectStructure = IFCParts4x3.CreateRailway(ifcStore, facilityName, facilitySubType);
                            break;
                        case Enumerations.IfcFacilities.road:
                            projectStructure = IFCParts4x3.CreateRoad(ifcStore, facilityName, facilitySubType);
                            break;
                        case Enumerations.IfcFacilities.not_defined:
                            projectStructure = IFCParts4x3.CreateFacility(ifcStore, facilityName);
                            break;
                    }

                    Xbim.Ifc4x3.Kernel.IfcRelAggregates projectStructureAggregates = IFCParts4x3.CreateIfcRelAggregates(ifcStore, site);
                    projectStructureAggregates.RelatedObjects.Add(projectStructure);
                    // Facility containment, created lazily for elements and assemblies without a
                    // part.
                    Xbim.Ifc4x3.ProductExtension.IfcRelContainedInSpatialStructure projectStructRels = null;
                    // Site transform as in the other builders; the facility sits at zero offset
                    // beneath it.
                    Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement sitePlace = IFCParts4x3.CreateLocalPlacement(ifcStore, X, Y, Z, CommonVariablesIFC.radians == true ? rotation : ((rotation) * Math.PI) / 180, null);
                    Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement projectPlace = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, sitePlace);

                    // Aggregation of parts under the facility, created with the first part.
                    Xbim.Ifc4x3.Kernel.IfcRelAggregates facilityRel = null;

                    site.ObjectPlacement = sitePlace;
                    projectStructure.ObjectPlacement = projectPlace;

                    // CRS handling as in the IFC 4 builder, with 4.3 entities.
                    if (CRS != null)
                    {
                        if (CRS.Value is IFCCoordinateReferenceSystem)
                        {
                            IFCCoordinateReferenceSystem refSystem = CRS.Value as IFCCoordinateReferenceSystem;
                            var ifcMapConversionCRS = IFCParts4x3.CreateCRS(ifcStore, refSystem._CRSName, refSystem._CRSDescription, refSystem._CRSGeodeticDatum);
                            IFCParts4x3.CreateMapConversion(ifcStore, project, ifcMapConversionCRS);
                        }
                    }
                    foreach (GH_Path path in geometry.Paths)
                    {
                        for (int j = 0; j < geometry[path].Count; j++)
                        {
                            // Resolved part for this item; null sends the element straight into
                            // the facility.
                            Xbim.Ifc4x3.ProductExtension.IfcSpatialElement facility = null;
                            Xbim.Ifc4x3.ProductExtension.IfcRelContainedInSpatialStructure projectStructRelss = null;
                            // Part handling runs only when part names were supplied; the
                            // aggregation is then created on the first item.
                            if (facilityPartName != null && !facilityPartName.IsEmpty)
                            {
                                if (facilityRel == null)
                                {
                                    facilityRel = IFCParts4x3.CreateIfcRelAggregates(ifcStore, projectStructure);
                                }
                                // By-path mode: part name and part type are both the first entry
                                // of the parent branch.
                                if (CommonVariablesIFC.facilityPartByPath == true)
                                {
                                    GH_Path storPath = path.CullElement();
                                    if (facilityPartName.PathExists(storPath))
                                    {
                                        string storeytName = ConvertGH.GetString(facilityPartName.Branch(storPath)[0]);
                                        string facilityPartTypeName = null;
                                        // A missing type branch leaves facilityPartTypeName null
                                        // for the part constructors.
                                        if (facilityPartType.PathExists(storPath))
                                        {
                                            facilityPartTypeName = ConvertGH.GetString(facilityPartType.Branch(storPath)[0]);
                                        }
                                        if (facilities.ContainsKey(storeytName) != true)
                                        {
                                            // Part kind follows the facility kind: a storey for a
                                            // building (which takes no type), bridge, marine,
                                            // railway or road parts for those facilities, and a
                                            // common part for the general facility.
                                            switch (facilityType)
                                            {
                                                case Enumerations.IfcFacilities.building:
                                                    facility = IFCParts4x3.CreateBuildingStorey(ifcStore, storeytName);
                                                    break;
                                                case Enumerations.IfcFacilities.bridge:
                                                    facility = IFCParts4x3.CreateBridgePart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.marine:
                                                    facility = IFCParts4x3.CreateMarinePart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.railway:
                                                    facility = IFCParts4x3.CreateRailwayPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.road:
                                                    facility = IFCParts4x3.CreateRoadPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.not_defined:
                                                    facility = IFCParts4x3.CreateCommonPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                            }

                                            // New part placed at zero offset under the facility,
                                            // aggregated under it, given its containment relation
                                            // and cached by name.
                                            var storePlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, projectPlace);
                                            facility.ObjectPlacement = storePlacement;
                                            facilities[storeytName] = facility;
                                            storePlace[facility] = storePlacement;
                                            facilityRel.RelatedObjects.Add(facility);
                                            projectStructRelss = IFCParts4x3.CreateSpatialStructureRel(ifcStore, facility);
                                            facilityRels[storeytName] = projectStructRelss;
                                        }
                                        else
                                        {
                                            facility = facilities[storeytName];
                                            projectStructRelss = facilityRels[storeytName];
                                        }
                                    }
                                }
                                else
                                {
                                    // Per-item mode with the last-entry fallback applied to both
                                    // name and type.
                                    if (CommonVariablesIFC.facilityPartByPath == false && facilityPartName.PathExists(path))
                                    {
                                        string storeytName = null;
                                        if (facilityPartName.Branch(path).Count - 1 > j)
                                        {
                                            storeytName = ConvertGH.GetString(facilityPartName.Branch(path)[j]);
                                        }
                                        else
                                        {
                                            storeytName = ConvertGH.GetString(facilityPartName.Branch(path)[facilityPartName.Branch(path).Count - 1]);
                                        }
                                        string facilityPartTypeName = null;
                                        if (facilityPartType.PathExists(path))
                                        {
                                            if (facilityPartType.Branch(path).Count - 1 > j)
                                            {
                                                facilityPartTypeName = ConvertGH.GetString(facilityPartType.Branch(path)[j]);
                                            }
                                            else
                                            {
                                                facilityPartTypeName = ConvertGH.GetString(facilityPartType.Branch(path)[facilityPartType.Branch(path).Count - 1]);
                                            }
                                        }
                                        if (facilities.ContainsKey(storeytName) != true)
                                        {
                                            switch (facilityType)
                                            {
                                                case Enumerations.IfcFacilities.building:
                                                    facility = IFCParts4x3.CreateBuildingStorey(ifcStore, storeytName);
                                                    break;
                                                case Enumerations.IfcFacilities.bridge:
                                                    facility = IFCParts4x3.CreateBridgePart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.marine:
                                                    facility = IFCParts4x3.CreateMarinePart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.railway:
                                                    facility = IFCParts4x3.CreateRailwayPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.road:
                                                    facility = IFCParts4x3.CreateRoadPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                                case Enumerations.IfcFacilities.not_defined:
                                                    facility = IFCParts4x3.CreateCommonPart(ifcStore, storeytName, facilityPartTypeName);
                                                    break;
                                            }
                                            var storePlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, projectPlace);
                                            facility.ObjectPlacement = storePlacement;
                                            facilities[storeytName] = facility;
                                            storePlace[facility] = storePlacement;
                                            facilityRel.RelatedObjects.Add(facility);
                                            projectStructRelss = IFCParts4x3.CreateSpatialStructureRel(ifcStore, facility);
                                            facilityRels[storeytName] = projectStructRelss;
                                        }
                                        else
                                        {
                                            // Cached part is recovered through its containment
                                            // relation; RelatingStructure is the element stored in
                                            // facilities under the same name.
                                            projectStructRelss = facilityRels[storeytName];
                                            facility = projectStructRelss.RelatingStructure;
                                        }
                                    }
                                }
                            }

                            Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet>();
                            List<double[]> vertices = new List<double[]>();
                            List<int[]> facesVertices = new List<int[]>();
                            List<List<double[]>> geomVertices = new List<List<double[]>>();
                            bool closed = false;

                            // Geometry form chosen by tesselationExportSettings4x3, a setting
                            // separate from the IFC 4 one but with the same meaning for 0, 1, 2
                            // and other values.
                            if (CommonVariablesIFC.tesselationExportSettings4x3 == 0)
                            {
                                vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4x3 == 1)
                            {
                                if ((geometry[path][j] as IGH_GeometricGoo).CastTo(out Rhino.Geometry.GeometryBase geometryBase))
                                {
                                    if (geometryBase as Mesh != null)
                                    {
                                        if ((geometryBase as Mesh).IsClosed == true)
                                        {
                                            geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                                        }
                                        else
                                        {
                                            vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                                        }
                                    }
                                }
                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4x3 == 2)
                            {
                                if ((geometry[path][j] as IGH_GeometricGoo).CastTo(out Rhino.Geometry.GeometryBase geometryBase))
                                {
                                    if (geometryBase as Mesh != null)
                                    {
                                        if ((geometryBase as Mesh).IsClosed == true)
                                        {
                                            vertices = GetTesselationCoordinates(geometry[path][j] as IGH_GeometricGoo, out facesVertices, out closed);
                                        }
                                        else
                                        {
                                            geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                geomVertices = GetMeshFaceCoordinates(geometry[path][j] as IGH_GeometricGoo, out closed);
                            }

                            // Same skip rule as in the IFC 4 builder: a non-mesh item or an empty
                            // mesh leaves nothing to write.
                            if (vertices == null || (vertices.Count == 0 && geomVertices != null && geomVertices.Count == 0))
                            {
                                geomVertices = null;
                            }

                            if (geomVertices != null)
                            {
                                System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                string layerName = "Not_defined";
                                string groupName = "Not_defined";
                                string systemName = "Not_defined";
                                // Default type from the IFC 4 type list at the 4.3 default index.
                                string typeName = IFCCollections.IfcElementTypes4[CommonVariablesIFC.defaultIFCElementType4x3];
                                string elName = "Value_not_defined";
                                string elPredefinedType = "Not_defined";

                                // Colour, layer and group lookups follow the index rule and the
                                // same caches as the other builders.
                                if (colours != null && colours.PathExists(path))
                                {
                                    if (colours.Branch(path).Count - 1 > j)
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        colourType = ConvertGH.GetColor(colours.Branch(path)[colours.Branch(path).Count - 1]);
                                    }
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4x3.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }
                                else
                                {
                                    if (cols.ContainsKey(colourType) != true)
                                    {
                                        Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4x3.CreateColor(ifcStore, colourType, "Color");
                                        cols.Add(colourType, ifcColour);
                                    }
                                }

                                if (layers != null && layers.PathExists(path))
                                {
                                    if (layers.Branch(path).Count - 1 > j)
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        layerName = ConvertGH.GetString(layers.Branch(path)[layers.Branch(path).Count - 1]);
                                    }
                                    if (lays.ContainsKey(layerName) != true)
                                    {
                                        Xbim.Ifc4x3.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts4x3.CreateLayer(ifcStore, layerName);
                                        lays.Add(layerName, lay);
                                    }
                                }

                                if (groups != null && groups.PathExists(path))
                                {
                                    if (groups.Branch(path).Count - 1 > j)
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        groupName = ConvertGH.GetString(groups.Branch(path)[groups.Branch(path).Count - 1]);
                                    }
                                    if (grps.ContainsKey(groupName) != true)
                                    {
                                        Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup gro = IFCParts4x3.CreateGroup(ifcStore, groupName);
                                        grps.Add(groupName, gro);
                                    }
                                }

                                if (systems != null && systems.PathExists(path))
                                {
                                    if (systems.Branch(path).Count - 1 > j)
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        systemName = ConvertGH.GetString(systems.Branch(path)[systems.Branch(path).Count - 1]);
                                    }
                                    if (syss.ContainsKey(systemName) != true)
                                    {
                                        // New IfcBuiltSystem; the first one creates the reference
                                        // relation from the facility and every new one is appended
                                        // to it.
                                        Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup sys = IFCParts4x3.CreateSystem(ifcStore, systemName, out Xbim.Ifc4x3.ProductExtension.IfcBuiltSystem newSys);
                                        syss.Add(systemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts4x3.CreateSpatialStructureRef(ifcStore, projectStructure);
                                        }
                                        syssRel.RelatedElements.Add(newSys);
                                    }
                                }

                                if (IFCTypes != null && IFCTypes.PathExists(path))
                                {
                                    if (IFCTypes.Branch(path).Count - 1 > j)
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        typeName = ConvertGH.GetString(IFCTypes.Branch(path)[IFCTypes.Branch(path).Count - 1]);
                                    }
                                }

                                if (elPredefinedType != null && IFCPredefinedTypes.PathExists(path))
                                {
                                    if (IFCPredefinedTypes.Branch(path).Count - 1 > j)
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elPredefinedType = ConvertGH.GetString(IFCPredefinedTypes.Branch(path)[IFCPredefinedTypes.Branch(path).Count - 1]);
                                    }
                                }

                                if (elementNames != null && elementNames.PathExists(path))
                                {
                                    if (elementNames.Branch(path).Count - 1 > j)
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        elName = ConvertGH.GetString(elementNames.Branch(path)[elementNames.Branch(path).Count - 1]);
                                    }
                                }

                                // Element created before its geometry, as in the other builders.
                                var buildingElement = IFCParts4x3.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);

                                // Representation choice by tesselationExportSettings4x3 and
                                // closed, mirroring the read step.
                                if (CommonVariablesIFC.tesselationExportSettings4x3 == 0 || ((CommonVariablesIFC.tesselationExportSettings4x3 == 1 && closed == false) || (CommonVariablesIFC.tesselationExportSettings4x3 == 2 && closed == true)))
                                {
                                    var tesselationSet = IFCParts4x3.FillBuildingElementTessellation(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    IFCParts4x3.GetTriangulatedFaceSet(ifcStore, tesselationSet, vertices, facesVertices);
                                }
                                else if (closed == true)
                                {
                                    var faceSet = IFCParts4x3.FillBuildingElementClosed(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc4x3.TopologyResource.IfcFace> ifcFaces = IFCParts4x3.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }
                                else
                                {
                                    var faceSet = IFCParts4x3.FillBuildingElementOpen(ifcStore, ref buildingElement, layerName == "Not_defined" ? null : lays[layerName], cols[colourType]);
                                    List<Xbim.Ifc4x3.TopologyResource.IfcFace> ifcFaces = IFCParts4x3.GetFaceList(ifcStore, geomVertices);
                                    faceSet.CfsFaces.AddRange(ifcFaces);
                                }

                                Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement elPlacement = null;

                                // Without a part the element is contained in the facility and
                                // placed beneath it.
                                if (facility == null)
                                {
                                    if (projectStructRels == null)
                                    {
                                        projectStructRels = IFCParts4x3.CreateSpatialStructureRel(ifcStore, projectStructure);
                                    }
                                    projectStructRels.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, projectPlace);
                                }
                                else
                                {
                                    // With a part, that part's cached relation and placement are
                                    // used.
                                    projectStructRelss.RelatedElements.Add(buildingElement);
                                    elPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[facility]);
                                }
                                if (elementMaterials != null && elementMaterials.PathExists(path))
                                {
                                    string matName = null;
                                    if (elementMaterials.Branch(path).Count - 1 > j)
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[j]);
                                    }
                                    else
                                    {
                                        matName = ConvertGH.GetString(elementMaterials.Branch(path)[elementMaterials.Branch(path).Count - 1]);
                                    }
                                    var buildingMat = IFCParts4x3.CreateMaterial(ifcStore, matName);
                                    var buildingMatRel = IFCParts4x3.CreateMaterialRel(ifcStore);
                                    buildingMatRel.RelatingMaterial = buildingMat;
                                    buildingMatRel.RelatedObjects.Add(buildingElement);
                                }
                                buildingElement.ObjectPlacement = elPlacement;

                                if (groupName != "Not_defined")
                                {
                                    grps[groupName].RelatedObjects.Add(buildingElement);
                                }

                                if (systemName != "Not_defined")
                                {
                                    syss[systemName].RelatedObjects.Add(buildingElement);
                                }

                                // UDA branch one level below the geometry path, e.g. {1;0} with j
                                // = 2 gives {1;0;2}.
                                GH_Path udaPath = path.AppendElement(j);

                                if (UDAKeys != null && UDAKeys.PathExists(udaPath))
                                {
                                    for (int t = 0; t < UDAKeys.Branch(udaPath).Count; t++)
                                    {
                                        List<string> messages = new List<string>();
                                        string udaName = ConvertGH.GetString(UDAKeys.Branch(udaPath)[t]);
                                        string udaValue = "Value_not_defined";

                                        if (UDAValues != null && UDAValues.PathExists(udaPath))
                                        {
                                            if (UDAValues.Branch(udaPath).Count > t)
                                            {
                                                udaValue = ConvertGH.GetString(UDAValues.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaValue = "Value_not_defined";
                                            }

                                            if (udaValue == "Value_not_defined")
                                            {
                                                messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                            }
                                        }
                                        else
                                        {
                                            messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                        }

                                        // 4.3 default UDA type, replaced by entry t when the types
                                        // branch has one.
                                        string udaType = IFCCollections.IfcUDATypes4x3[CommonVariablesIFC.defaultIFCUDAType4x3];
                                        if (UDAIFCTypes != null && UDAIFCTypes.PathExists(udaPath))
                                        {
                                            if (UDAIFCTypes.Branch(udaPath).Count > t)
                                            {
                                                udaType = ConvertGH.GetString(UDAIFCTypes.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                udaType = IFCCollections.IfcUDATypes4x3[CommonVariablesIFC.defaultIFCUDAType4x3];
                                            }
                                        }
                                        var singlePropValue = IFCParts4x3.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                        string pSetName = "Not_defined";

                                        if (UDAPset != null && UDAPset.PathExists(udaPath))
                                        {
                                            if (UDAPset.Branch(udaPath).Count > t)
                                            {
                                                pSetName = ConvertGH.GetString(UDAPset.Branch(udaPath)[t]);
                                            }
                                            else
                                            {
                                                pSetName = "Not_defined";
                                            }
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts4x3.CreatePropertySet(ifcStore, pSetName));
                                            }
                                        }
                                        else
                                        {
                                            if (propertySets.ContainsKey(pSetName) != true)
                                            {
                                                propertySets.Add(pSetName, IFCParts4x3.CreatePropertySet(ifcStore, pSetName));
                                                messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                            }
                                        }

                                        propertySets[pSetName].HasProperties.Add(singlePropValue);


                                        foreach (string mes in messages)
                                        {
                                            Messages.Add(mes);
                                        }
                                    }
                                    // Connects this element's sets once all its keys are
                                    // processed.
                                    IFCParts4x3.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                }
                            }
                            else
                                Messages.Add("Mesh does not contain any vertices and coordinates. Geometry was skipped.");
                        }
                    }

                    // Assemblies after loose geometry, reusing its part, layer, group, system and
                    // colour caches.
                    foreach (GH_ObjectWrapper wrapper in elementAssemblies)
                    {
                        IFCElemAssembly assembly = wrapper?.Value as IFCElemAssembly;
                        string assemblyName = assembly?._AssemblyName;

                        if (assembly != null)
                        {
                            if (assembly._ElementsGeometry.Count > 0)
                            {
                                string assemblyLayerName = "Not_defined";
                                string assemblyGroupName = "Not_defined";
                                string assemblySystemName = "Not_defined";
                                Xbim.Ifc4x3.ProductExtension.IfcSpatialElement assemblyFacility = null;
                                Xbim.Ifc4x3.ProductExtension.IfcRelContainedInSpatialStructure assemblyStoreRels = null;
                                // Assembly part built from the assembly's own part name and part
                                // type by the same facility-kind switch.
                                if (!String.IsNullOrEmpty(assembly._AssemblyFacilityPartName))
                                {
                                    if (facilityRel == null)
                                    {
                                        facilityRel = IFCParts4x3.CreateIfcRelAggregates(ifcStore, projectStructure);
                                    }
                                    string assemblyFacilityPartName = assembly._AssemblyFacilityPartName;
                                    string assemblyFacilityPartType = assembly._AssemblyFacilityPartType;
                                    if (facilities.ContainsKey(assemblyFacilityPartName) != true)
                                    {
                                        switch (facilityType)
                                        {
                                            case Enumerations.IfcFacilities.building:
                                                assemblyFacility = IFCParts4x3.CreateBuildingStorey(ifcStore, assemblyFacilityPartName);
                                                break;
                                            case Enumerations.IfcFacilities.bridge:
                                                assemblyFacility = IFCParts4x3.CreateBridgePart(ifcStore, assemblyFacilityPartName, assemblyFacilityPartType);
                                                break;
                                            case Enumerations.IfcFacilities.marine:
                                                assemblyFacility = IFCParts4x3.CreateMarinePart(ifcStore, assemblyFacilityPartName, assemblyFacilityPartType);
                                                break;
                                            case Enumerations.IfcFacilities.railway:
                                                assemblyFacility = IFCParts4x3.CreateRailwayPart(ifcStore, assemblyFacilityPartName, assemblyFacilityPartType);
                                                break;
                                            case Enumerations.IfcFacilities.road:
                                                assemblyFacility = IFCParts4x3.CreateRoadPart(ifcStore, assemblyFacilityPartName, assemblyFacilityPartType);
                                                break;
                                            case Enumerations.IfcFacilities.not_defined:
                                                assemblyFacility = IFCParts4x3.CreateCommonPart(ifcStore, assemblyFacilityPartName, assemblyFacilityPartType);
                                                break;
                                        }
                                        var storePlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, projectPlace);
                                        assemblyFacility.ObjectPlacement = storePlacement;
                                        facilities[assemblyFacilityPartName] = assemblyFacility;
                                        storePlace[assemblyFacility] = storePlacement;
                                        facilityRel.RelatedObjects.Add(assemblyFacility);
                                        assemblyStoreRels = IFCParts4x3.CreateSpatialStructureRel(ifcStore, assemblyFacility);
                                        facilityRels[assemblyFacilityPartName] = assemblyStoreRels;
                                    }
                                    else
                                    {
                                        assemblyFacility = facilities[assemblyFacilityPartName];
                                        assemblyStoreRels = facilityRels[assemblyFacilityPartName];
                                    }
                                }
                                if (!string.IsNullOrEmpty(assembly._AssemblyLayer))
                                {
                                    assemblyLayerName = assembly._AssemblyLayer;
                                    if (lays.ContainsKey(assemblyLayerName) != true)
                                    {
                                        Xbim.Ifc4x3.PresentationOrganizationResource.IfcPresentationLayerAssignment lay = IFCParts4x3.CreateLayer(ifcStore, assemblyLayerName);
                                        lays.Add(assemblyLayerName, lay);
                                    }
                                }
                                if (!string.IsNullOrEmpty(assembly._AssemblyGroup))
                                {
                                    assemblyGroupName = assembly._AssemblyGroup;
                                    if (grps.ContainsKey(assemblyGroupName) != true)
                                    {
                                        Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup gro = IFCParts4x3.CreateGroup(ifcStore, assemblyGroupName);
                                        grps.Add(assemblyGroupName, gro);
                                    }
                                }
                                if (!string.IsNullOrEmpty(assembly._AssemblySystem))
                                {
                                    assemblySystemName = assembly._AssemblySystem;
                                    if (syss.ContainsKey(assemblySystemName) != true)
                                    {
                                        Xbim.Ifc4x3.Kernel.IfcRelAssignsToGroup sys = IFCParts4x3.CreateSystem(ifcStore, assemblySystemName, out Xbim.Ifc4x3.ProductExtension.IfcBuiltSystem newSys);
                                        syss.Add(assemblySystemName, sys);
                                        if (syssRel == null)
                                        {
                                            syssRel = IFCParts4x3.CreateSpatialStructureRef(ifcStore, projectStructure);
                                        }
                                        syssRel.RelatedElements.Add(newSys);
                                    }
                                }

                                // One IfcElementAssembly per assembly, named from _AssemblyName.
                                Xbim.Ifc4x3.ProductExtension.IfcElementAssembly ifcAssembly = IFCParts4x3.CreateIFCElementAssembly(ifcStore);
                                List<Xbim.Ifc4x3.ProductExtension.IfcElement> ifcAssemblyElements = new List<Xbim.Ifc4x3.ProductExtension.IfcElement>();


                                ifcAssembly.Name = assemblyName;

                                Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement assemblyPlacement = null;

                                // Assembly contained in its part or directly in the facility, with
                                // its placement chained accordingly.
                                if (assemblyFacility == null)
                                {
                                    if (projectStructRels == null)
                                    {
                                        projectStructRels = IFCParts4x3.CreateSpatialStructureRel(ifcStore, projectStructure);
                                    }
                                    projectStructRels.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, projectPlace);
                                }
                                else
                                {
                                    assemblyStoreRels.RelatedElements.Add(ifcAssembly);
                                    assemblyPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, storePlace[assemblyFacility]);
                                }

                                //assembly elements
                                for (int i = 0; i < assembly._ElementsGeometry.Count; i++)
                                {
                                    // Per-member buffers for both geometry forms, reset for each
                                    // mesh.
                                    List<double[]> verticesList = new List<double[]>();
                                    List<int[]> facesList = new List<int[]>();
                                    List<List<double[]>> geomVertices = new List<List<double[]>>();
                                    bool closed = false;
                                    Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet>();

                                    Mesh mesh = assembly._ElementsGeometry[i];

                                    // Member geometry form chosen by the 4.3 setting, applied to
                                    // the mesh directly.
                                    if (CommonVariablesIFC.tesselationExportSettings4x3 == 0)
                                    {
                                        verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4x3 == 1)
                                    {
                                        if (mesh.IsClosed == true)
                                        {
                                            geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                        }
                                        else
                                        {
                                            verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                        }
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4x3 == 2)
                                    {
                                        if (mesh.IsClosed == true)
                                        {
                                            verticesList = GetTesselationCoordinates(mesh, out facesList, out closed);
                                        }
                                        else
                                        {
                                            geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                        }
                                    }
                                    else
                                    {
                                        geomVertices = GetMeshFaceCoordinates(mesh, out closed);
                                    }

                                    if (geomVertices != null)
                                    {
                                        System.Drawing.Color colourType = Collections.GetColor(Collections.Colors[CommonVariablesIFC.defaultElementColor]);
                                        // Members default to "ifcmember", not the 4.3 default
                                        // type.
                                        string typeName = "ifcmember";
                                        string elName = "Value_not_defined";
                                        string elPredefinedType = "Not_defined";
                                        //colors
                                        if (assembly._ElementsColor.Any() && assembly._ElementsColor.Count > i)
                                        {
                                            colourType = assembly._ElementsColor[i];
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4x3.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }
                                        else
                                        {
                                            if (cols.ContainsKey(colourType) != true)
                                            {
                                                Xbim.Ifc4x3.PresentationAppearanceResource.IfcColourRgb ifcColour = IFCParts4x3.CreateColor(ifcStore, colourType, "Color");
                                                cols.Add(colourType, ifcColour);
                                            }
                                        }

                                        if (assembly._ElementsIFCTypes.Any() && assembly._ElementsIFCTypes.Count > i && assembly._ElementsIFCTypes[i] != null)
                                        {
                                            typeName = assembly._ElementsIFCTypes[i];
                                        }

                                        if (assembly._ElementsIFCPredefinedTypes.Any() && assembly._ElementsIFCPredefinedTypes.Count > i && assembly._ElementsIFCPredefinedTypes[i] != null)
                                        {
                                            elPredefinedType = assembly._ElementsIFCPredefinedTypes[i];
                                        }

                                        if (assembly._ElementsNames.Any() && assembly._ElementsNames.Count > i && assembly._ElementsNames[i] != null)
                                        {
                                            elName = assembly._ElementsNames[i];
                                        }

                                        Xbim.Ifc4x3.GeometricConstraintResource.IfcLocalPlacement elementPlacement = null;

                                        if (assemblyFacility == null)
                                        {
                                            elementPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }
                                        else
                                        {
                                            elementPlacement = IFCParts4x3.CreateLocalPlacement(ifcStore, 0, 0, 0, 0, assemblyPlacement);
                                        }

                                        // Member created, placed under the assembly and collected
                                        // for linking after the loop.
                                        var buildingElement = IFCParts4x3.CreateIFCElement(ifcStore, typeName, elPredefinedType, elName);
                                        buildingElement.ObjectPlacement = elementPlacement;
                                        ifcAssemblyElements.Add(buildingElement);

                                        if (assemblyGroupName != "Not_defined")
                                        {
                                            grps[assemblyGroupName].RelatedObjects.Add(buildingElement);
                                        }

                                        if (assemblySystemName != "Not_defined")
                                        {
                                            syss[assemblySystemName].RelatedObjects.Add(buildingElement);
                                        }


                                        if (assembly._ElementsMaterials.Any() && assembly._ElementsMaterials.Count > i && assembly._ElementsMaterials[i] != null)
                                        {
                                            string material = assembly._ElementsMaterials[i];
                                            if (material != "Value_not_defined")
                                            {
                                                var buildingMat = IFCParts4x3.CreateMaterial(ifcStore, material);
                                                var buildingMatRel = IFCParts4x3.CreateMaterialRel(ifcStore);
                                                buildingMatRel.RelatingMaterial = buildingMat;
                                                buildingMatRel.RelatedObjects.Add(buildingElement);
                                            }
                                        }

                                        // Same representation choice as for loose geometry, using
                                        // this member's closed flag.
                                        if (CommonVariablesIFC.tesselationExportSettings4x3 == 0 || ((CommonVariablesIFC.tesselationExportSettings4x3 == 1 && closed == false) || (CommonVariablesIFC.tesselationExportSettings4x3 == 2 && closed == true)))
                                        {
                                            var tesselationSet = IFCParts4x3.FillBuildingElementTessellation(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            IFCParts4x3.GetTriangulatedFaceSet(ifcStore, tesselationSet, verticesList, facesList);
                                        }
                                        else if (closed == true)
                                        {
                                            var faceSet = IFCParts4x3.FillBuildingElementClosed(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc4x3.TopologyResource.IfcFace> ifcFaces = IFCParts4x3.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }
                                        else
                                        {
                                            var faceSet = IFCParts4x3.FillBuildingElementOpen(ifcStore, ref buildingElement, assemblyLayerName == "Not_defined" ? null : lays[assemblyLayerName], cols[colourType]);
                                            List<Xbim.Ifc4x3.TopologyResource.IfcFace> ifcFaces = IFCParts4x3.GetFaceList(ifcStore, geomVertices);
                                            faceSet.CfsFaces.AddRange(ifcFaces);
                                        }


                                        // Per-member UDA lists, empty when the assembly lists are
                                        // shorter than i + 1.
                                        List<string> assemblyUDAKeys = assembly._ElementsUDAKeys.Count > i ? assembly._ElementsUDAKeys[i] : new List<string>();
                                        List<string> assemblyUDAValues = assembly._ElementsUDAValues.Count > i ? assembly._ElementsUDAValues[i] : new List<string>();
                                        List<string> assemblyUDAsPSets = assembly._ElementsUDAPSets.Count > i ? assembly._ElementsUDAPSets[i] : new List<string>();
                                        List<string> assemblyUDAsTypes = assembly._ElementsUDAIFCTypes.Count > i ? assembly._ElementsUDAIFCTypes[i] : new List<string>();

                                        if (assemblyUDAKeys != null && assemblyUDAKeys.Any())
                                        {
                                            for (int j = 0; j < assemblyUDAKeys.Count; j++)
                                            {
                                                List<string> messages = new List<string>();
                                                string udaName = assemblyUDAKeys[j];
                                                string udaValue = "Value_not_defined";

                                                if (assemblyUDAValues != null && assemblyUDAValues.Any())
                                                {
                                                    if (assemblyUDAValues.Count > j)
                                                    {
                                                        udaValue = assemblyUDAValues[j];
                                                    }
                                                    else
                                                    {
                                                        udaValue = "Value_not_defined";
                                                    }

                                                    if (udaValue == "Value_not_defined")
                                                    {
                                                        messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                    }
                                                }
                                                else
                                                {
                                                    messages.Add("Some assembly element UDAs does not have defined value. 'Value_not_defined' was used.");
                                                }

                                                string udaType = IFCCollections.IfcUDATypes4x3[CommonVariablesIFC.defaultIFCUDAType4x3];
                                                if (assemblyUDAsTypes != null && assemblyUDAsTypes.Any())
                                                {
                                                    if (assemblyUDAsTypes.Count > j)
                                                    {
                                                        udaType = assemblyUDAsTypes[j];
                                                    }
                                                    else
                                                    {
                                                        udaType = IFCCollections.IfcUDATypes4x3[CommonVariablesIFC.defaultIFCUDAType4x3];
                                                    }
                                                }
                                                var singlePropValue = IFCParts4x3.CreateSingleValue(ifcStore, udaName, udaValue, udaType, ref messages);

                                                string pSetName = "Not_defined";

                                                if (assemblyUDAsPSets != null && assemblyUDAsPSets.Any())
                                                {
                                                    if (assemblyUDAsPSets.Count > j)
                                                    {
                                                        pSetName = assemblyUDAsPSets[j];
                                                    }
                                                    else
                                                    {
                                                        pSetName = "Not_defined";
                                                    }
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts4x3.CreatePropertySet(ifcStore, pSetName));
                                                    }
                                                }
                                                else
                                                {
                                                    if (propertySets.ContainsKey(pSetName) != true)
                                                    {
                                                        propertySets.Add(pSetName, IFCParts4x3.CreatePropertySet(ifcStore, pSetName));
                                                        messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                                    }
                                                }

                                                propertySets[pSetName].HasProperties.Add(singlePropValue);


                                                foreach (string mes in messages)
                                                {
                                                    Messages.Add(mes);
                                                }
                                            }
                                            IFCParts4x3.ConnectPSetToElement(ifcStore, buildingElement, propertySets);
                                        }
                                    }
                                }
                                // Members linked to the assembly once all exist, then its
                                // placement is set.
                                IFCParts4x3.ConnectElementsToElementAssembly(ifcStore, ifcAssemblyElements, ifcAssembly);
                                ifcAssembly.ObjectPlacement = assemblyPlacement;

                                // Assembly-level UDAs with arrays read as type, name, value;
                                // arrays shorter than three are skipped.
                                if (assembly._AssemblyUDAs.Count > 0)
                                {
                                    List<string> messages = new List<string>();
                                    Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet> propertySets = new Dictionary<string, Xbim.Ifc4x3.Kernel.IfcPropertySet>();
                                    foreach (var pSet in assembly._AssemblyUDAs)
                                    {
                                        string pSetName = pSet.Key;
                                        propertySets.Add(pSetName, IFCParts4x3.CreatePropertySet(ifcStore, pSetName));
                                        foreach (string[] udaSets in pSet.Value)
                                        {
                                            if (udaSets.Count() >= 3)
                                            {
                                                var singlePropValue = IFCParts4x3.CreateSingleValue(ifcStore, udaSets[1], udaSets[2], udaSets[0], ref messages);
                                                propertySets[pSetName].HasProperties.Add(singlePropValue);

                                                foreach (string mes in messages)
                                                {
                                                    Messages.Add($"{udaSets[1]} {udaSets[2]} - {mes}");
                                                }
                                            }
                                        }
                                    }
                                    IFCParts4x3.ConnectPSetToElement(ifcStore, ifcAssembly, propertySets);
                                }
                            }
                            else
                            {
                                Messages.Add("Element assembly has no geometry and was skipped.");
                            }
                        }
                    }
                    // Commit before SaveAs so the transaction's entities are in the saved file.
                    transaction.Commit();
                }
                // Saved to directory plus file name plus ".ifc".
                ifcStore.SaveAs(Path.Combine(filePath, fileName + ".ifc"));
            }
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Fills the STEP header of a new store: appends the view-definition text to the
        /// description and sets file name, local time stamp, author, organisation and authorisation
        /// from CommonVariablesIFC plus fixed preprocessor and originating-system names. Being
        /// internal static, it lets other components stamp their stores the same way.
        /// </summary>
        internal static void FillHeader(IfcStore ifcStore, string fileName, string description)
        {
            // Description is a list, so each call appends; calling twice on one store keeps both
            // texts.
            ifcStore.Header.FileDescription.Description.Add(description);
            ifcStore.Header.FileName.Name = fileName;
            // Quoting the separators makes ':' literal instead of the culture's time separator;
            // the result has the form yyyy-MM-ddTHH:mm:ss in local time with no zone offset, and
            // string.Format adds nothing since the text holds no placeholders.
            ifcStore.Header.FileName.TimeStamp = string.Format(DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss"));
            ifcStore.Header.FileName.AuthorName.Add(CommonVariablesIFC.authorName);
            ifcStore.Header.FileName.Organization.Add(CommonVariablesIFC.organization);
            ifcStore.Header.FileName.PreprocessorVersion = "Endpoints";
            ifcStore.Header.FileName.OriginatingSystem = "Endpoints - EndPoints - 1.4.0";
            ifcStore.Header.FileName.AuthorizationName = CommonVariablesIFC.authorizationName;
        }
        #endregion

        #region Help methods
        /// <summary>
        /// Builds a STEP file-name header entity with organisation, author, authorisation, mailing
        /// address and name from CommonVariablesIFC, then stamps it with the current time.
        /// </summary>
        private StepFileName CreateFileHeader(string fileName)
        {
            var headerStart = new StepFileName()
            {
                Organization = new List<string> { CommonVariablesIFC.organization },
                AuthorName = new List<string> { CommonVariablesIFC.authorName },
                AuthorizationName = CommonVariablesIFC.authorizationName,
                AuthorizationMailingAddress = new List<string> { CommonVariablesIFC.authorizationMailingAddress },
                Name = fileName,
            };
            headerStart.SetTimeStampNow();
            return headerStart;
        }


        /// <summary>
        /// Turns a geometry item into one coordinate list per mesh face, each with 3 or 4 [x, y, z]
        /// arrays; a quad with corners A to D yields four arrays in that order. Returns null when
        /// the item casts to geometry that is not a mesh, and an empty list when the cast fails.
        /// </summary>
        private List<List<double[]>> GetMeshFaceCoordinates(IGH_GeometricGoo geometry, out bool closed)
        {
            closed = false;
            List<List<double[]>> geometryVertices = new List<List<double[]>>();

            // CastTo succeeds for most geometry goo; the Mesh check follows because breps, curves
            // and others also cast to GeometryBase.
            if (geometry.CastTo(out Rhino.Geometry.GeometryBase geometryBase))
            {
                if (geometryBase as Mesh != null)
                {
                    var outMesh = geometryBase as Mesh;

                    // closed starts false and is set from Mesh.IsClosed in this sequential branch,
                    // which also keeps mesh face order.
                    if (CommonVariablesIFC.multiThreadsIFC == false)
                    {
                        closed = outMesh.IsClosed;
                        // Vertices are copied once as Point3d so each face can index them by its A
                        // to D vertex numbers.
                        Point3d[] meshVertices = outMesh.Vertices.ToPoint3dArray();
                        foreach (MeshFace face in outMesh.Faces)
                        {
                            // IsQuad selects four corners; a triangle stores only A, B and C.
                            geometryVertices.Add(face.IsQuad
                            ? new List<double[]>() { new double[] { meshVertices[face.A].X, meshVertices[face.A].Y, meshVertices[face.A].Z }, new double[] { meshVertices[face.B].X, meshVertices[face.B].Y, meshVertices[face.B].Z }, new double[] { meshVertices[face.C].X, meshVertices[face.C].Y, meshVertices[face.C].Z }, new double[] { meshVertices[face.D].X, meshVertices[face.D].Y, meshVertices[face.D].Z } }
                            : new List<double[]>() { new double[] { meshVertices[face.A].X, meshVertices[face.A].Y, meshVertices[face.A].Z }, new double[] { meshVertices[face.B].X, meshVertices[face.B].Y, meshVertices[face.B].Z }, new double[] { meshVertices[face.C].X, meshVertices[face.C].Y, meshVertices[face.C].Z } });
                        }
                    }
                    else
                    {
                        // List.Add is not thread-safe, so every add runs under one lock; faces
                        // therefore land in the order threads reach the lock, not in mesh order.
                        object mutex = new object();
                        List<MeshFace> meshfaces = outMesh.Faces.ToList();
                        Point3d[] myVertices = outMesh.Vertices.ToPoint3dArray();
                        // Degree of parallelism comes from
                        // CommonVariablesXML.numberOfProcessorsAlig.
                        Parallel.ForEach(meshfaces, new ParallelOptions { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                        {
                            lock (mutex)
                            {
                                geometryVertices.Add(face.IsQuad
                             ? new List<double[]>() { new double[] { myVertices[face.A].X, myVertices[face.A].Y, myVertices[face.A].Z }, new double[] { myVertices[face.B].X, myVertices[face.B].Y, myVertices[face.B].Z }, new double[] { myVertices[face.C].X, myVertices[face.C].Y, myVertices[face.C].Z }, new double[] { myVertices[face.D].X, myVertices[face.D].Y, myVertices[face.D].Z } }
                             : new List<double[]>() { new double[] { myVertices[face.A].X, myVertices[face.A].Y, myVertices[face.A].Z }, new double[] { myVertices[face.B].X, myVertices[face.B].Y, myVertices[face.B].Z }, new double[] { myVertices[face.C].X, myVertices[face.C].Y, myVertices[face.C].Z } });
                            }
                        });
                    }
                }
                else
                {
                    return null;
                }
            }
            return geometryVertices;
        }

        /// <summary>
        /// Mesh overload with the same output; it never returns null, and closed is read before the
        /// branch so both modes report it.
        /// </summary>
        private List<List<double[]>> GetMeshFaceCoordinates(Mesh mesh, out bool closed)
        {
            closed = false;
            List<List<double[]>> geometryVertices = new List<List<double[]>>();

            closed = mesh.IsClosed;
            if (CommonVariablesIFC.multiThreadsIFC == false)
            {
                closed = mesh.IsClosed;
                Point3d[] meshVertices = mesh.Vertices.ToPoint3dArray();
                foreach (MeshFace face in mesh.Faces)
                {
                    geometryVertices.Add(face.IsQuad
                    ? new List<double[]>() { new double[] { meshVertices[face.A].X, meshVertices[face.A].Y, meshVertices[face.A].Z }, new double[] { meshVertices[face.B].X, meshVertices[face.B].Y, meshVertices[face.B].Z }, new double[] { meshVertices[face.C].X, meshVertices[face.C].Y, meshVertices[face.C].Z }, new double[] { meshVertices[face.D].X, meshVertices[face.D].Y, meshVertices[face.D].Z } }
                    : new List<double[]>() { new double[] { meshVertices[face.A].X, meshVertices[face.A].Y, meshVertices[face.A].Z }, new double[] { meshVertices[face.B].X, meshVertices[face.B].Y, meshVertices[face.B].Z }, new double[] { meshVertices[face.C].X, meshVertices[face.C].Y, meshVertices[face.C].Z } });
                }
            }
            else
            {
                object mutex = new object();
                List<MeshFace> meshfaces = mesh.Faces.ToList();
                Point3d[] myVertices = mesh.Vertices.ToPoint3dArray();
                Parallel.ForEach(meshfaces, new ParallelOptions { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                {
                    lock (mutex)
                    {
                        geometryVertices.Add(face.IsQuad
                     ? new List<double[]>() { new double[] { myVertices[face.A].X, myVertices[face.A].Y, myVertices[face.A].Z }, new double[] { myVertices[face.B].X, myVertices[face.B].Y, myVertices[face.B].Z }, new double[] { myVertices[face.C].X, myVertices[face.C].Y, myVertices[face.C].Z }, new double[] { myVertices[face.D].X, myVertices[face.D].Y, myVertices[face.D].Z } }
                     : new List<double[]>() { new double[] { myVertices[face.A].X, myVertices[face.A].Y, myVertices[face.A].Z }, new double[] { myVertices[face.B].X, myVertices[face.B].Y, myVertices[face.B].Z }, new double[] { myVertices[face.C].X, myVertices[face.C].Y, myVertices[face.C].Z } });
                    }
                });
            }
            return geometryVertices;
        }

        /// <summary>
        /// Converts a mesh item to the indexed form used for tessellated representations: a list of
        /// distinct vertex coordinates and, per face, 3 or 4 zero-based indices into it, with
        /// vertices at exactly the same Point3d merged. Returns null with null faces when the item
        /// casts to a non-mesh, and empty lists when the cast fails.
        /// </summary>
        private List<double[]> GetTesselationCoordinates(IGH_GeometricGoo geometry, out List<int[]> facesVertices, out bool closed)
        {
            closed = false;
            List<double[]> verts = new List<double[]>();
            List<int[]> facesVerticesLocal = new List<int[]>();
            // Maps each original mesh vertex index k to its index c in the merged list.
            Dictionary<int, int> pointPairs = new Dictionary<int, int>();
            // First merged index of each distinct point; keys compare by exact coordinates, so
            // points that differ by any rounding stay separate.
            Dictionary<Point3d, int> pointDictionary = new Dictionary<Point3d, int>();

            if (geometry.CastTo(out Rhino.Geometry.GeometryBase geometryBase))
            {
                if (geometryBase as Mesh != null)
                {
                    var mesh = geometryBase as Mesh;
                    closed = mesh.IsClosed;
                    int k = 0;
                    int c = 0;

                    // Vertices P0, P1, P0, P2 give verts [P0, P1, P2] and pointPairs {0→0, 1→1,
                    // 2→0, 3→2}; a triangle with A = 2, B = 1, C = 3 then becomes [0, 1, 2].
                    foreach (Point3d meshPt in mesh.Vertices.ToPoint3dArray())
                    {
                        if (pointDictionary.Keys.Contains(meshPt) == false)
                        {
                            pointDictionary[meshPt] = c;
                            pointPairs[k] = c;

                            verts.Add(new double[] { meshPt.X, meshPt.Y, meshPt.Z });

                            c++;
                        }
                        else
                        {
                            pointPairs[k] = pointDictionary[meshPt];
                        }

                        k++;
                    }

                    // Faces are rewritten through pointPairs; the sequential branch keeps mesh
                    // face order.
                    if (CommonVariablesIFC.multiThreadsIFC == false)
                    {
                        foreach (MeshFace face in mesh.Faces)
                        {
                            facesVerticesLocal.Add(face.IsQuad
                            ? new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C], pointPairs[face.D] }
                            : new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C] });
                        }
                    }
                    else
                    {
                        // Parallel adds run under a lock while pointPairs is only read; face order
                        // follows lock order.
                        object mutex = new object();
                        Parallel.ForEach(mesh.Faces, new ParallelOptions { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                        {
                            lock (mutex)
                            {
                                facesVerticesLocal.Add(face.IsQuad
                                     ? new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C], pointPairs[face.D] }
                                     : new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C] });
                            }
                        });
                    }
                }
                else
                {
                    // Non-mesh geometry: both results null, which the callers' vertex null test
                    // turns into a skipped item.
                    facesVertices = null;
                    return null;
                }
            }
            facesVertices = facesVerticesLocal;
            return verts;

        }

        /// <summary>
        /// Mesh overload of the merging conversion; it never returns null and always reports
        /// IsClosed.
        /// </summary>
        private List<double[]> GetTesselationCoordinates(Mesh mesh, out List<int[]> facesVertices, out bool closed)
        {
            List<double[]> verts = new List<double[]>();
            List<int[]> facesVerticesLocal = new List<int[]>();
            Dictionary<int, int> pointPairs = new Dictionary<int, int>();
            Dictionary<Point3d, int> pointDictionary = new Dictionary<Point3d, int>();

            closed = mesh.IsClosed;
            int k = 0;
            int c = 0;

            // Same merging pass as the geometry overload: k walks the original vertices, c counts
            // distinct points.
            foreach (Point3d meshPt in mesh.Vertices.ToPoint3dArray())
            {
                if (pointDictionary.Keys.Contains(meshPt) == false)
                {
                    pointDictionary[meshPt] = c;
                    pointPairs[k] = c;

                    verts.Add(new double[] { meshPt.X, meshPt.Y, meshPt.Z });

                    c++;
                }
                else
                {
                    pointPairs[k] = pointDictionary[meshPt];
                }

                k++;
            }

            // Face indices are remapped through pointPairs, sequentially or under a lock in
            // parallel.
            if (CommonVariablesIFC.multiThreadsIFC == false)
            {
                foreach (MeshFace face in mesh.Faces)
                {
                    facesVerticesLocal.Add(face.IsQuad
                        ? new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C], pointPairs[face.D] }
                        : new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C] });
                }
            }
            else
            {
                object mutex = new object();
                Parallel.ForEach(mesh.Faces, new ParallelOptions { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                {
                    lock (mutex)
                    {
                        facesVerticesLocal.Add(face.IsQuad
                             ? new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C], pointPairs[face.D] }
                             : new int[] { pointPairs[face.A], pointPairs[face.B], pointPairs[face.C] });
                    }
                });
            }
            facesVertices = facesVerticesLocal;
            return verts;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Icon from the project resources, shown on the canvas and toolbar.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.IFCExport; }
        }

        /// <summary>
        /// quinary places the component in the fifth group of its panel.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }

        /// <summary>
        /// Fixed identifier by which saved Grasshopper files refer to this component; changing it
        /// makes saved definitions lose the component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("BFF4D7DA-0B21-454B-ACBF-D9D9232E21B5"); }
        }
        #endregion

        /// <summary>
        /// Outcome of the last export pass, kept across solves for the reporting pass; false until
        /// an export has finished without throwing.
        /// </summary>
        private bool correctResult = false;
        /// <summary>
        /// Warning lines shared by SolveInstance and the builders; cleared at each solve, filled
        /// during export and written to the text log.
        /// </summary>
        public List<string> Messages = new List<string>();
    }
}

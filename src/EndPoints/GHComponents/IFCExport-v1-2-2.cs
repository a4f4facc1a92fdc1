/*
 * Grasshopper component that writes meshes and element assemblies to an IFC 2x3 or IFC 4 file
 * through the xBIM toolkit, placing them in a project, site, building and optional storey
 * hierarchy. SolveInstance reads twenty inputs by position. When Export is true and there is
 * something to write, it chooses CreateIFC2X3 or CreateIFC4 from the schema text; each runs one
 * transaction on an in-memory model and saves it as name.ifc in the given directory. Warnings
 * raised while the model is built collect in the shared Messages list and are written to a text
 * file under the same directory and name. A later solve with Export false reads that file back,
 * shows its lines as warnings, deletes it and outputs the IFC path. The mesh helpers turn a Rhino
 * mesh into one of two forms: per-face coordinate lists for face-based shells, or a deduplicated
 * vertex table with index lists for triangulated face sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using EndPoints.Common;
using EndPoints.Engine;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.IO;
namespace EndPoints.GHComponents
{
    /// <summary>
    /// The only state kept between solves is the Messages list; everything else is rebuilt from the
    /// inputs on each solve. SolveInstance reads inputs by their registration position, so the
    /// order in RegisterInputParams and the indices used in SolveInstance must always change
    /// together.
    /// </summary>
    public class IFCExport_1_2_2_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Collects the warnings of one export run: the unit message from SetProjectUnit, UDA
        /// conversion messages, and notes about skipped geometry or assemblies. It is cleared at
        /// the start of every licensed solve and written to the message file only when it ends the
        /// export non-empty.
        /// </summary>
        public List<string> Messages = new List<string>();
        /// <summary>
        /// Initializes a new instance of the IFCExport_1_2_2_OBSOLETE class.
        /// </summary>
        public IFCExport_1_2_2_OBSOLETE()
          : base("IFCExport", "IFCExport",
              "Export geometry to IFC.",
              "EndPoints", "IFC")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Inputs 0 to 3 carry no Optional flag, and SolveInstance stops silently when any of
            // them has no data. File name and schema have defaults, so Export and Directory are
            // the two inputs that must be wired before anything is exported or output.
            pManager.AddBooleanParameter("Export", "Export", "Export", GH_ParamAccess.item);
            pManager.AddTextParameter("File name", "FileName", "File name", GH_ParamAccess.item, "IFCExport");
            pManager.AddTextParameter("Directory", "Directory", "Directory", GH_ParamAccess.item);
            // The default text must match a case label in SolveInstance character for character.
            // 'IFC 2x3' and 'IFC 4' export; 'IFC 4x3' and any other text only add a message to the
            // message file.
            pManager.AddTextParameter("IFC schema", "IFCSchema", "IFC schema", GH_ParamAccess.item, "IFC 2x3");
            pManager[pManager.AddTextParameter("Project name", "ProjectName", "Project name", GH_ParamAccess.item, "Project")].Optional = true;
            pManager[pManager.AddTextParameter("Building name", "BuildingName", "Building name", GH_ParamAccess.item, "Building")].Optional = true;
            // Storey names are read as a tree so they can be matched to geometry branches.
            // Depending on CommonVariablesIFC.facilityPartByPath, the match uses either the parent
            // path of each geometry branch or the same path item by item.
            pManager[pManager.AddTextParameter("Building storey names", "BuildingStories", "Building storey names", GH_ParamAccess.tree)].Optional = true;
            // Each branch path of this tree is also the key for that branch's colours, layers,
            // element types and storeys. The path extended by the item index is the key for that
            // item's UDA branches.
            pManager[pManager.AddGeometryParameter("Geometry elements", "Geometry", "Geometry elements", GH_ParamAccess.tree)].Optional = true;
            // Element assemblies arrive as a flat list of wrapped objects. Entries that are null,
            // or whose value is not an IFCElemAssembly, are skipped without a message.
            pManager[pManager.AddGenericParameter("Element assembly elements", "ElementAssemblies", "Element assembly", GH_ParamAccess.list)].Optional = true;
            // Colours, element types and layers share the geometry tree's paths. Within a branch,
            // item i takes entry i, or the branch's last entry once the branch is shorter than the
            // geometry branch.
            pManager[pManager.AddColourParameter("Colours", "Colours", "Colours", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("IFC Element types", "IFCElementTypes", "IFCElementTypes", GH_ParamAccess.tree)].Optional = true;
            // The four UDA trees sit one level deeper than the geometry. For the item at index i
            // of branch {a;b}, keys, values, property set names and types are all read from branch
            // {a;b;i} and matched by position within it.
            pManager[pManager.AddTextParameter("UDA keys", "UDAKeys", "UDA keys", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("UDA values", "UDAValues", "UDA values", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("UDA property sets", "UDAPSets", "UDA property sets", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("UDA IFC types", "UDAIFCTypes", "UDA IFC types", GH_ParamAccess.tree)].Optional = true;
            pManager[pManager.AddTextParameter("Layers", "IFCLayers", "Layers", GH_ParamAccess.tree)].Optional = true;
            // When these are unconnected they stay 0.0, because SolveInstance starts them at zero
            // and ignores the read result. They are used only for the site placement.
            pManager[pManager.AddNumberParameter("X coordinate", "OriginXCoor", "X coordiante", GH_ParamAccess.item)].Optional = true;
            pManager[pManager.AddNumberParameter("Y coordinate", "OriginYCoor", "Y coordiante", GH_ParamAccess.item)].Optional = true;
            pManager[pManager.AddNumberParameter("Z coordinate", "OriginZCoor", "Z coordiante", GH_ParamAccess.item)].Optional = true;
            // Whether this value is degrees or radians is decided by CommonVariablesIFC.radians,
            // not by the input. In degree mode a value of 90 becomes 90 * PI / 180, about 1.5708,
            // before it reaches the site placement.
            pManager[pManager.AddNumberParameter("Rotation", "Rotation", "Rotation in degree/radians (angle between world Xaxis and local X axis)", GH_ParamAccess.item)].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // This path is set only on a solve that does not export and only while some geometry
            // or assembly is connected. An exporting solve returns before SetData, so the output
            // stays empty on that solve.
            pManager.AddTextParameter("File path", "File path", "File path to created IFC", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Everything below, including clearing Messages, depends on this flag. When it is
            // false the component only reports an error and sets no output.
            if (CommonVariables.license)
            {
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                // Clearing at the start means a solve that exports nothing has an empty list and
                // does not rewrite the messages of an earlier export.
                Messages.Clear();
                string fileName = null;
                string filePath = null;
                string ifcSchema = null;
                string projectName = null;
                string buildingName = null;
                bool export = false;
                List<GH_ObjectWrapper> elementAssemblies = new List<GH_ObjectWrapper>();
                // Geometry starts as an empty tree and assemblies as an empty list, so the
                // emptiness tests below can run even when the optional inputs supply nothing. The
                // other trees are checked for null at each use.
                GH_Structure<IGH_GeometricGoo> geometry = new GH_Structure<IGH_GeometricGoo>();
                GH_Structure<GH_Colour> colours = null;
                GH_Structure<GH_String> IFCTypes = null;
                GH_Structure<GH_String> layers = null;
                GH_Structure<GH_String> storeyNames = null;
                GH_Structure<GH_String> UDAkeys = null;
                GH_Structure<GH_String> UDAvalues = null;
                GH_Structure<GH_String> UDAPset = null;
                GH_Structure<GH_String> UDAifcTypes = null;
                double X = 0.0;
                double Y = 0.0;
                double Z = 0.0;
                double rotation = 0.0;
                //Input checks
                if (!DA.GetData(0, ref export)) return;
                // Each required read ends the solve without a runtime message when its input has
                // no data, so a missing directory leaves neither an output nor a warning.
                if (!DA.GetData(1, ref fileName)) return;
                if (!DA.GetData(2, ref filePath)) return;
                if (!DA.GetData(3, ref ifcSchema)) return;
                // Optional reads ignore their return value. When project or building names are not
                // connected, the parameter defaults 'Project' and 'Building' are read.
                DA.GetData(4, ref projectName);
                DA.GetData(5, ref buildingName);
                DA.GetDataTree(6, out storeyNames);
                DA.GetDataTree(7, out geometry);
                DA.GetDataList(8, elementAssemblies);
                DA.GetDataTree(9, out colours);
                DA.GetDataTree(10, out IFCTypes);
                DA.GetDataTree(11, out UDAkeys);
                DA.GetDataTree(12, out UDAvalues);
                DA.GetDataTree(13, out UDAPset);
                DA.GetDataTree(14, out UDAifcTypes);
                DA.GetDataTree(15, out layers);
                DA.GetData(16, ref X);
                DA.GetData(17, ref Y);
                DA.GetData(18, ref Z);
                DA.GetData(19, ref rotation);
                // Export acts as a level, not a pulse: while it stays true, every recompute
                // rewrites the IFC file and, if there are messages, the message file.
                if (export)
                {
                    // With Export true but no geometry and no assemblies, control falls through to
                    // the warning below instead of exporting.
                    if (!geometry.IsEmpty || elementAssemblies.Count != 0)
                    {
                        // An exact, case-sensitive match on the schema text. Any other spelling
                        // ends in the default branch, whose message directs the user to the
                        // IFCSchema component.
                        switch (ifcSchema)
                        {
                            case "IFC 2x3":
                                CreateIFC2X3(filePath, fileName, projectName, buildingName, X, Y, Z, rotation, storeyNames, geometry, elementAssemblies, layers, colours, IFCTypes, UDAPset, UDAkeys, UDAvalues, UDAifcTypes);
                                break;
                            case "IFC 4":
                                CreateIFC4(filePath, fileName, projectName, buildingName, X, Y, Z, rotation, storeyNames, geometry, elementAssemblies, layers, colours, IFCTypes, UDAPset, UDAkeys, UDAvalues, UDAifcTypes);
                                break;
                            case "IFC 4x3":
                                Messages.Add("IFC schema 4x3 not implemented.");
                                break;
                            default:
                                Messages.Add("IFC schema not implemented. Check IFC schema input and use IFCSchema component for IFC schema selection");
                                break;
                        }
                        // Messages reach the user only through this file. The exporting solve
                        // returns before it adds any runtime message, and the next non-exporting
                        // solve reads the file back for display. Nothing is written when the
                        // export produced no messages.
                        if (Messages.Count > 0)
                            WriteRead.WriteTextFile(filePath, fileName, Messages);
                        stopwatch.Stop();
                        // The elapsed time is in seconds with four decimals, giving for example
                        // 'Done.' and 'Total time 2.5000 s' on the next line. It includes input
                        // reading as well as the export.
                        string elapsedTime = String.Format("{0:0.0000}", stopwatch.Elapsed.TotalSeconds);
                        Message = String.Format("Done.\nTotal time {0} s", elapsedTime);
                        return;
                    }
                }
                // Reached when Export is false, or when Export is true with nothing to write. In
                // both cases, having neither geometry nor assemblies ends the solve with a
                // warning.
                if (geometry.IsEmpty && elementAssemblies.Count == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No geometry or element assembly inserted.");
                    return;
                }
                // The path is composed, not checked: it is set even if no export has yet written a
                // file at that location.
                DA.SetData(0, Path.Combine(filePath, $"{fileName}.ifc"));
                // Messages left by the last export are read by directory and name, then
                // fileName.txt is deleted, so a further solve finds nothing to show. Null or an
                // empty list skips the display step.
                List<string> fileMessages = WriteRead.ReadTextFileByLines(filePath, fileName);
                WriteRead.DeleteFile(filePath, fileName + ".txt");
                if (fileMessages != null && fileMessages.Count > 0)
                {
                    // All current runtime messages of every level are removed before the file's
                    // lines are added, so only the export messages stay visible. Each line becomes
                    // a warning, whatever its text.
                    this.RuntimeMessages(GH_RuntimeMessageLevel.Remark).Clear();
                    this.RuntimeMessages(GH_RuntimeMessageLevel.Warning).Clear();
                    this.RuntimeMessages(GH_RuntimeMessageLevel.Error).Clear();
                    this.RuntimeMessages(GH_RuntimeMessageLevel.Blank).Clear();
                    foreach (string fileM in fileMessages)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, fileM);
                    }
                }

            }
            else
            {
                // Without the flag nothing is read, written or output.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }
        /// <summary>
        /// Builds the whole IFC 2x3 model in memory and saves it. For this call, the five
        /// dictionaries hold one entity per distinct key for layers, colours, storeys, storey
        /// containment relationships and storey placements. Loose geometry and assemblies share
        /// them, so a name used by both refers to one entity. Loose geometry is processed first,
        /// branch by branch, then the assemblies, all inside one transaction. If an exception
        /// escapes before Commit, SaveAs is never reached and no file is written.
        /// </summary>
        private void CreateIFC2X3(string filePath, string fileName, string projectName, string buildingName, double X, double Y, double Z, double rotation, GH_Structure<GH_String> storey, GH_Structure<IGH_GeometricGoo> geometry, List<GH_ObjectWrapper> elementAssemblies, GH_Structure<GH_String> layers, GH_Structure<GH_Colour> colours, GH_Structure<GH_String> IFCTypes, GH_Structure<GH_String> UDAPset, GH_Structure<GH_String> UDAKeys, GH_Structure<GH_String> UDAValues, GH_Structure<GH_String> UDAIFCTypes)
        {
            Dictionary<string, IfcPresentationLayerAssignment> ifcLayers = new Dictionary<string, IfcPresentationLayerAssignment>();
            Dictionary<System.Drawing.Color, IfcColourRgb> ifcColours = new Dictionary<System.Drawing.Color, IfcColourRgb>();
            Dictionary<string, IfcBuildingStorey> ifcStoreyDict = new Dictionary<string, IfcBuildingStorey>();
            Dictionary<string, IfcRelContainedInSpatialStructure> rels = new Dictionary<string, IfcRelContainedInSpatialStructure>();
            Dictionary<IfcBuildingStorey, IfcLocalPlacement> localPlacementStoreys = new Dictionary<IfcBuildingStorey, IfcLocalPlacement>();
            // The model is created in memory for the IFC 2x3 schema with credentials from
            // IFCParts2x3. The using block disposes it after saving.
            using (IfcStore model = IfcStore.Create(IFCParts2x3.GetCredentials(), Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                // The header is set before the transaction opens. Its Name is the file name with
                // the .ifc extension and without the directory.
                StepFileName fileHeader = CreateFileHeader($"{fileName}.ifc");
                model.Header.FileName = fileHeader;
                using (ITransaction txn = model.BeginTransaction("Create IFC file"))
                {
                    IfcProject project = IFCParts2x3.CreateProject(model, projectName);
                    // Units follow the model unit system of the active Rhino document, so the same
                    // inputs can export with different units from documents with different
                    // settings. A non-null return is a message that is kept for the user.
                    string unitMessage = IFCParts2x3.SetProjectUnit(project, Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem);
                    if (unitMessage != null)
                    {
                        this.Messages.Add(unitMessage);
                    }
                    IfcSite site = IFCParts2x3.CreateSite(model);
                    project.AddSite(site);
                    IfcBuilding building = IFCParts2x3.CreateBuilding(model, buildingName);
                    site.AddBuilding(building);
                    // Containment directly in the building is created on first need and then
                    // shared by every element and assembly that has no storey.
                    IfcRelContainedInSpatialStructure spatialStructureRel = null;
                    // The site placement is the only one given the user origin and rotation, and
                    // it has no parent. The building placement is created with zeros relative to
                    // it, and the storey and element placements below are created with zeros
                    // relative to the building or a storey. Rotation is converted to radians
                    // unless CommonVariablesIFC.radians is set; for example, 45 becomes about
                    // 0.7854.
                    IfcLocalPlacement siteLocationLP = IFCParts2x3.CreateLocalPlacement(model, X, Y, Z, CommonVariablesIFC.radians ? rotation : rotation * Math.PI /180, null);
                    IfcLocalPlacement buildingLocationLP = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, siteLocationLP);
                    // The building-to-storey aggregation is created only when the first storey is
                    // needed, so a model without storeys has none. Once made, it collects every
                    // storey, whether the storey comes from loose geometry or from an assembly.
                    IfcRelAggregates siteBuildingAggregates = null;
                    site.ObjectPlacement = siteLocationLP;
                    building.ObjectPlacement = buildingLocationLP;
                    // Each item of each geometry branch becomes one IFC element. The storey,
                    // colour, layer and type lookups all use the branch path together with the
                    // item index i.
                    foreach (GH_Path path in geometry.Paths)
                    {
                        for (int i = 0; i < geometry.get_Branch(path).Count; i++)
                        {
                            IfcBuildingStorey ifcStorey = null;
                            IfcRelContainedInSpatialStructure BSrels = null;
                            // A non-empty storey tree turns storey assignment on. An item whose
                            // storey branch cannot be found still goes into the building, because
                            // ifcStorey stays null.
                            if (storey != null && !storey.IsEmpty)
                            {
                                if (siteBuildingAggregates == null)
                                {
                                    siteBuildingAggregates = IFCParts2x3.CreateIfcRelAggregates(model, building);
                                }
                                // In by-path mode the last element of the geometry path is
                                // dropped, and the first name in that parent branch applies to
                                // every item of the branch. For example, geometry branches {0;0}
                                // and {0;1} both take the storey named at {0}, index 0.
                                if (CommonVariablesIFC.facilityPartByPath)
                                {
                                    GH_Path path2 = path.CullElement();
                                    if (storey != null && storey.PathExists(path2))
                                    {
                                        string storeyName = ConvertGH.GetString(storey.get_DataItem(path2, 0));
                                        // Storeys are keyed by name, so the same name from another
                                        // branch or from an assembly reuses one storey, its
                                        // placement and its containment relationship. A new storey
                                        // is entered in all three dictionaries and added to the
                                        // aggregation at the same time, so the later lookups by
                                        // name and by storey always succeed.
                                        if (!ifcStoreyDict.ContainsKey(storeyName))
                                        {
                                            ifcStorey = IFCParts2x3.CreateBuildingStorey(model, building, storeyName);
                                            IfcLocalPlacement localPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                            ifcStorey.ObjectPlacement = localPlacement;
                                            ifcStoreyDict[storeyName] = ifcStorey;
                                            localPlacementStoreys[ifcStorey] = localPlacement;
                                            siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                            BSrels = IFCParts2x3.CreateSpatialStructureRel(model, ifcStorey);
                                            rels[storeyName] = BSrels;
                                        }
                                        else
                                        {
                                            ifcStorey = ifcStoreyDict[storeyName];
                                            BSrels = rels[storeyName];
                                        }
                                    }
                                }
                                else if (!CommonVariablesIFC.facilityPartByPath && storey != null && storey.PathExists(path))
                                {
                                    // Outside by-path mode the name comes from the geometry's own
                                    // path: item i, or the branch's last item when the branch is
                                    // shorter. With storeys L1, L2 and three geometry items, the
                                    // items take L1, L2 and L2.
                                    string storeyName = storey.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(storey.get_DataItem(path, i)) : ConvertGH.GetString(storey.get_DataItem(path, storey.get_Branch(path).Count - 1));
                                    if (!ifcStoreyDict.ContainsKey(storeyName))
                                    {
                                        ifcStorey = IFCParts2x3.CreateBuildingStorey(model, building, storeyName);
                                        IfcLocalPlacement localPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                        ifcStorey.ObjectPlacement = localPlacement;
                                        ifcStoreyDict[storeyName] = ifcStorey;
                                        localPlacementStoreys[ifcStorey] = localPlacement;
                                        siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                        BSrels = IFCParts2x3.CreateSpatialStructureRel(model, ifcStorey);
                                        rels[storeyName] = BSrels;
                                    }
                                    else
                                    {
                                        ifcStorey = ifcStoreyDict[storeyName];
                                        BSrels = rels[storeyName];
                                    }
                                }
                            }
                            // A new property set map for each item means property sets are never
                            // shared between elements, even when two items name the same set.
                            Dictionary<string, IfcPropertySet> psets = new Dictionary<string, IfcPropertySet>();
                            bool closed;
                            // The result lists each face separately, with shared vertices repeated
                            // per face. Null means the item cast to geometry but was not a mesh;
                            // that case is reported and skipped below.
                            List<List<double[]>> geometryVertices = GetMeshFaceCoordiantes(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out closed);
                            if (geometryVertices != null)
                            {
                                // These are the defaults when the optional trees do not cover this
                                // path: no colour, the 'Not_defined' layer (passed on as no
                                // layer), and the type that
                                // CommonVariablesIFC.defaultIFCElementType2x3 selects from
                                // IFCCollections.IfcElementTypes2x3.
                                bool colour = false;
                                Color c = Color.Transparent;
                                string layer = "Not_defined";
                                string elementType = IFCCollections.IfcElementTypes2x3[CommonVariablesIFC.defaultIFCElementType2x3];
                                if (colours != null && colours.PathExists(path))
                                {
                                    colour = true;
                                    // This uses the same last-entry fallback as storeys, so three
                                    // colours for five items give colours 0, 1, 2, 2, 2.
                                    // IfcColourRgb entities are cached by System.Drawing.Color
                                    // value, so equal colours share one entity.
                                    c = colours.get_Branch(path).Count - 1 > i ? ConvertGH.GetColor(colours.get_DataItem(path, i)) : ConvertGH.GetColor(colours.get_DataItem(path, colours.get_Branch(path).Count - 1));
                                    //Color lookup, to use existing color
                                    if (!ifcColours.ContainsKey(c))
                                    {
                                        IfcColourRgb color = IFCParts2x3.CreateColor(model, c, "Color");
                                        ifcColours.Add(c, color);
                                    }
                                }
                                if (layers != null && layers.PathExists(path))
                                {
                                    layer = layers.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(layers.get_DataItem(path, i)) : ConvertGH.GetString(layers.get_DataItem(path, layers.get_Branch(path).Count - 1));
                                    // Layer assignments are cached by name. The same name in any
                                    // branch or assembly reuses one
                                    // IfcPresentationLayerAssignment, so the shells of all those
                                    // elements are gathered in it.
                                    if (!ifcLayers.ContainsKey(layer))
                                    {
                                        IfcPresentationLayerAssignment ifcLayer = IFCParts2x3.CreateLayer(model, layer);
                                        ifcLayers.Add(layer, ifcLayer);
                                    }
                                }
                                if (IFCTypes != null && IFCTypes.PathExists(path))
                                {
                                    // The type text is passed unchanged to CreateIFCElement, which
                                    // turns it into the element class.
                                    elementType = IFCTypes.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(IFCTypes.get_DataItem(path, i)) : ConvertGH.GetString(IFCTypes.get_DataItem(path, IFCTypes.get_Branch(path).Count - 1));
                                }
                                IfcElement ifcElement = IFCParts2x3.CreateIFCElement(model, elementType, "");
                                // Mesh.IsClosed chooses the representation: a closed mesh becomes
                                // a closed shell and any other mesh an open shell. The fill call
                                // attaches the shell together with the layer and colour. Faces are
                                // added afterwards, and only when the list is non-empty.
                                if (closed)
                                {
                                    // A layer equal to 'Not_defined' is passed as null, whether it
                                    // is the default or came from the layer tree. The colour is
                                    // null unless a colour tree entry applied to this path.
                                    IfcClosedShell closedShell = IFCParts2x3.FillBuildingElementClosed(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                    List<IfcFace> ifcFaces = IFCParts2x3.GetFaceList(model, geometryVertices);
                                    if (ifcFaces.Count > 0)
                                        closedShell.CfsFaces.AddRange(ifcFaces);
                                }
                                else
                                {
                                    IfcOpenShell openShell = IFCParts2x3.FillBuildingElementOpen(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                    List<IfcFace> ifcFaces = IFCParts2x3.GetFaceList(model, geometryVertices);
                                    if (ifcFaces.Count > 0)
                                        openShell.CfsFaces.AddRange(ifcFaces);
                                }
                                // Each element gets its own zero placement. Its parent is the
                                // storey placement, or the building placement when no storey
                                // applies, and the element joins the matching containment
                                // relationship.
                                IfcLocalPlacement ifcElemLocalPlacement = null;
                                if (ifcStorey == null)
                                {
                                    if (spatialStructureRel == null)
                                    {
                                        spatialStructureRel = IFCParts2x3.CreateSpatialStructureRel(model, building);
                                    }
                                    spatialStructureRel.RelatedElements.Add(ifcElement);
                                    ifcElemLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                }
                                else
                                {
                                    BSrels.RelatedElements.Add(ifcElement);
                                    ifcElemLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, localPlacementStoreys[ifcStorey]);
                                }
                                ifcElement.ObjectPlacement = ifcElemLocalPlacement;
                                //UDAs
                                GH_Path UDAPath = path.AppendElement(i);
                                if (UDAKeys != null && UDAKeys.PathExists(UDAPath))
                                {
                                    // Keys drive this loop. Values, types and property set names
                                    // are matched by the same index j, and those branches may be
                                    // shorter than the key branch.
                                    for (int j = 0; j < UDAKeys.get_Branch(UDAPath).Count; j++)
                                    {
                                        List<string> UDAMessages = new List<string>();
                                        string UDAKey = ConvertGH.GetString(UDAKeys.get_DataItem(UDAPath, j));
                                        //UDAValue
                                        string UDAValue = "Value_not_defined";
                                        if (UDAValues != null && UDAValues.PathExists(UDAPath))
                                        {
                                            // A missing value becomes 'Value_not_defined' and
                                            // queues a message; with keys a, b, c and values 1, 2,
                                            // key c gets that text. The message is also queued
                                            // when the value branch itself holds that literal
                                            // text.
                                            UDAValue = UDAValues.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAValues.get_DataItem(UDAPath, j)) : "Value_not_defined";
                                            if (UDAValue == "Value_not_defined")
                                            {
                                                UDAMessages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                            }
                                        }
                                        else
                                        {
                                            UDAMessages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                        }
                                        // The type defaults to the entry of
                                        // IFCCollections.IfcUDATypes2x3 that
                                        // CommonVariablesIFC.defaultIFCUDAType2x3 selects. Unlike
                                        // colours or layers, a short type branch falls back to
                                        // this default, not to its last entry.
                                        string UDAifcType = IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                        if (UDAIFCTypes != null && UDAIFCTypes.PathExists(UDAPath))
                                        {
                                            UDAifcType = UDAIFCTypes.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAIFCTypes.get_DataItem(UDAPath, j)) : IFCCollections.IfcUDATypes2x3[CommonVariablesIFC.defaultIFCUDAType2x3];
                                        }
                                        // The message list is passed by ref, so CreateSingleValue
                                        // can add its own messages about the value and type to
                                        // those of this key.
                                        IfcPropertySingleValue property = IFCParts2x3.CreateSingleValue(model, UDAKey, UDAValue, UDAifcType, ref UDAMessages);
                                        //UDAPset
                                        string UDAp = "Not_defined";
                                        if (UDAPset != null && UDAPset.PathExists(UDAPath))
                                        {
                                            UDAp = UDAPset.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAPset.get_DataItem(UDAPath, j)) : "Not_defined";
                                            if (!psets.ContainsKey(UDAp))
                                            {
                                                psets.Add(UDAp, IFCParts2x3.CreatePropertySet(model, UDAp));
                                            }
                                        }
                                        else
                                        {
                                            if (!psets.ContainsKey(UDAp))
                                            {
                                                psets.Add(UDAp, IFCParts2x3.CreatePropertySet(model, UDAp));
                                                UDAMessages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                            }
                                        }
                                        psets[UDAp].HasProperties.Add(property);
                                        //Messages
                                        foreach (string UDAMessage in UDAMessages)
                                        {
                                            // Every message for this key goes to the shared list,
                                            // so a warning repeats once for each affected UDA.
                                            Messages.Add(UDAMessage);
                                        }
                                    }
                                    // All property sets collected for this element are linked to
                                    // it in one call, after every key has been processed.
                                    IFCParts2x3.ConnectPSetToElement(model, ifcElement, psets);
                                }
                            }
                            else
                            {
                                // Only geometry that casts but is not a mesh reaches this. A mesh
                                // without faces, or an item that does not cast, returns an empty
                                // list and still produces an element with no faces.
                                Messages.Add("Mesh does not contain any vertices and coordiantes. Geometry was skipped.");
                            }
                        }
                    }
                    //element assemblies
                    foreach (var elementAssemblyObj in elementAssemblies)
                    {
                        // The value is read with a type test, so only IFCElemAssembly instances
                        // are exported. Assemblies with an empty geometry list are reported and
                        // skipped.
                        IFCElemAssembly IFCElemAssembly = (elementAssemblyObj == null) ? null : elementAssemblyObj.Value as IFCElemAssembly;
                        if (IFCElemAssembly != null)
                        {
                            if (IFCElemAssembly._ElementsGeometry.Count > 0)
                            {
                                bool colour = false;
                                string layer = "Not_defined";
                                IfcBuildingStorey ifcStorey = null;
                                IfcRelContainedInSpatialStructure BSrels = null;
                                // An assembly takes its storey from its own facility part name,
                                // not from the storey tree. It uses the same name-keyed
                                // dictionaries, so it joins a storey that loose geometry created
                                // under the same name.
                                if (IFCElemAssembly._AssemblyFacilityPartName != null)
                                {
                                    if (siteBuildingAggregates == null)
                                    {
                                        siteBuildingAggregates = IFCParts2x3.CreateIfcRelAggregates(model, building);
                                    }
                                    string storeyName = IFCElemAssembly._AssemblyFacilityPartName;
                                    if (!ifcStoreyDict.ContainsKey(storeyName))
                                    {
                                        ifcStorey = IFCParts2x3.CreateBuildingStorey(model, building, storeyName);
                                        IfcLocalPlacement localPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                        ifcStorey.ObjectPlacement = localPlacement;
                                        ifcStoreyDict[storeyName] = ifcStorey;
                                        localPlacementStoreys[ifcStorey] = localPlacement;
                                        siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                        BSrels = IFCParts2x3.CreateSpatialStructureRel(model, ifcStorey);
                                        rels[storeyName] = BSrels;
                                    }
                                    else
                                    {
                                        ifcStorey = ifcStoreyDict[storeyName];
                                        BSrels = rels[storeyName];
                                    }
                                }
                                // One layer applies to the whole assembly and is passed to the
                                // shell of every member.
                                if (IFCElemAssembly._AssemblyLayer != null)
                                {
                                    layer = IFCElemAssembly._AssemblyLayer;
                                    if (!ifcLayers.ContainsKey(layer))
                                    {
                                        IfcPresentationLayerAssignment ifcLayer = IFCParts2x3.CreateLayer(model, layer);
                                        ifcLayers.Add(layer, ifcLayer);
                                    }
                                }

                                // The assembly itself is what the storey or building contains. Its
                                // placement is the parent of every member placement created in the
                                // loop below.
                                IfcElementAssembly element = IFCParts2x3.CreateIFCElementAssembly(model);
                                List<IfcElement> elements = new List<IfcElement>();
                                IfcLocalPlacement ifcElemLocalPlacement = null;
                                if (ifcStorey == null)
                                {
                                    if (spatialStructureRel == null)
                                    {
                                        spatialStructureRel = IFCParts2x3.CreateSpatialStructureRel(model, building);
                                    }
                                    spatialStructureRel.RelatedElements.Add(element);
                                    ifcElemLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                }
                                else
                                {
                                    BSrels.RelatedElements.Add(element);
                                    ifcElemLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, localPlacementStoreys[ifcStorey]);
                                }

                                // Each member mesh becomes one element, of type 'ifcmember' by
                                // default. Colour and type come from the lists at the same index
                                // j, so those lists must be at least as long as the geometry list.
                                for (int j = 0; j < IFCElemAssembly._ElementsGeometry.Count; j++)
                                {
                                    List<double[]> positions = new List<double[]>();
                                    List<int[]> faceIndices = new List<int[]>();
                                    List<List<double[]>> geometryVertices = new List<List<double[]>>();
                                    bool closed = false;
                                    Mesh m = IFCElemAssembly._ElementsGeometry[j];
                                    // The Mesh overload returns a list in every case, so each
                                    // member produces an element.
                                    geometryVertices = GetMeshFaceCoordiantes(m, out closed);
                                    if (geometryVertices != null)
                                    {
                                        Color c = Color.Transparent;
                                        string elementType = "ifcmember";
                                        if (IFCElemAssembly._ElementsColor[j] != null)
                                        {
                                            colour = true;
                                            c = IFCElemAssembly._ElementsColor[j];

                                            if (!ifcColours.ContainsKey(c))
                                            {
                                                IfcColourRgb color = IFCParts2x3.CreateColor(model, c, "Color");
                                                ifcColours.Add(c, color);
                                            }
                                        }
                                        if (IFCElemAssembly._ElementsIFCTypes[j] != null)
                                        {
                                            elementType = IFCElemAssembly._ElementsIFCTypes[j];
                                        }
                                        // Both branches create the same zero placement relative to
                                        // the assembly placement, so members take the assembly's
                                        // position whether or not it has a storey.
                                        IfcLocalPlacement elementLocalPlacement = null;
                                        if (ifcStorey == null)
                                        {
                                            elementLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, ifcElemLocalPlacement);
                                        }
                                        else
                                        {
                                            elementLocalPlacement = IFCParts2x3.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, ifcElemLocalPlacement);
                                        }
                                        IfcElement ifcElement = IFCParts2x3.CreateIFCElement(model, elementType, "");
                                        ifcElement.ObjectPlacement = elementLocalPlacement;
                                        // Members are collected here and attached to the assembly
                                        // in one call after the loop.
                                        elements.Add(ifcElement);
                                        if (closed)
                                        {
                                            IfcClosedShell closedShell = IFCParts2x3.FillBuildingElementClosed(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                            List<IfcFace> ifcFaces = IFCParts2x3.GetFaceList(model, geometryVertices);
                                            closedShell.CfsFaces.AddRange(ifcFaces);
                                        }
                                        else
                                        {
                                            IfcOpenShell openShell = IFCParts2x3.FillBuildingElementOpen(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                            List<IfcFace> ifcFaces = IFCParts2x3.GetFaceList(model, geometryVertices);
                                            openShell.CfsFaces.AddRange(ifcFaces);
                                        }
                                    }
                                }
                                // Membership is set only after all members exist. The assembly's
                                // own placement is assigned here, even though the members were
                                // already given it as their parent.
                                IFCParts2x3.ConnectElementsToElementAssembly(model, elements, element);
                                element.ObjectPlacement = ifcElemLocalPlacement;
                                //UDAs
                                if (IFCElemAssembly._AssemblyUDAs.Count > 0)
                                {
                                    List<string> UDAMessages = new List<string>();
                                    Dictionary<string, IfcPropertySet> psets = new Dictionary<string, IfcPropertySet>();

                                    // Each entry of _AssemblyUDAs maps a property set name to
                                    // string arrays, read as IFC type at index 0, key at 1 and
                                    // value at 2. Arrays shorter than three are skipped.
                                    // Dictionary keys are distinct, so Add never meets a duplicate
                                    // set name.
                                    foreach (var dic in IFCElemAssembly._AssemblyUDAs)
                                    {
                                        string UDAp = dic.Key;
                                        psets.Add(UDAp, IFCParts2x3.CreatePropertySet(model, UDAp));
                                        foreach (var arr in dic.Value)
                                        {
                                            if (arr.Count() >= 3)
                                            {
                                                IfcPropertySingleValue property = IFCParts2x3.CreateSingleValue(model, arr[1], arr[2], arr[0], ref UDAMessages);
                                                psets[UDAp].HasProperties.Add(property);
                                                foreach (string UDAMessage in UDAMessages)
                                                {
                                                    // Each message is prefixed with key and value. For
                                                    // example, key 'Fire' with value 'abc' gives 'Fire
                                                    // abc - ' followed by the message text.
                                                    Messages.Add($"{arr[1]} {arr[2]} - {UDAMessage}");
                                                }
                                            }
                                        }
                                    }
                                    IFCParts2x3.ConnectPSetToElement(model, element, psets);
                                }
                            }
                            else
                            {
                                Messages.Add("Element assembly has no geometry and was skipped.");
                            }
                        }
                    }
                    // Every entity above was created inside this transaction, which must be
                    // committed before the model is saved.
                    txn.Commit();
                }
                // Writes directory/name.ifc. The .ifc extension makes xBIM write the IFC STEP
                // format.
                model.SaveAs(Path.Combine(filePath, $"{fileName}.ifc"));

            }
        }
        /// <summary>
        /// Builds the same project, site, building, storey and assembly structure as the 2x3
        /// export, using IFC 4 entity types and the IFCParts4 helpers. The difference is how each
        /// mesh is represented, chosen by CommonVariablesIFC.tesselationExportSettings4. Setting 0
        /// always writes triangulated face sets. Setting 1 writes closed meshes as closed shells
        /// and open meshes as face sets, and setting 2 does the reverse. Any other value writes
        /// face-based shells only.
        /// </summary>
        private void CreateIFC4(string filePath, string fileName, string projectName, string buildingName, double X, double Y, double Z, double rotation, GH_Structure<GH_String> storey, GH_Structure<IGH_GeometricGoo> geometry, List<GH_ObjectWrapper> elementAssemblies, GH_Structure<GH_String> layers, GH_Structure<GH_Colour> colours, GH_Structure<GH_String> IFCTypes, GH_Structure<GH_String> UDAPset, GH_Structure<GH_String> UDAKeys, GH_Structure<GH_String> UDAValues, GH_Structure<GH_String> UDAIFCTypes)
        {
            Dictionary<string, Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment> ifcLayers = new Dictionary<string, Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
            Dictionary<System.Drawing.Color, Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb> ifcColours = new Dictionary<System.Drawing.Color, Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb>();
            Dictionary<string, Xbim.Ifc4.ProductExtension.IfcBuildingStorey> ifcStoreyDict = new Dictionary<string, Xbim.Ifc4.ProductExtension.IfcBuildingStorey>();
            Dictionary<string, Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure> rels = new Dictionary<string, Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure>();
            Dictionary<Xbim.Ifc4.ProductExtension.IfcBuildingStorey, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement> localPlacementStoreys = new Dictionary<Xbim.Ifc4.ProductExtension.IfcBuildingStorey, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement>();
            // Same in-memory store as the 2x3 path, but with IFC 4 schema and credentials from
            // IFCParts4. Mixing 2x3 and 4 entities in it would not match this schema.
            using (IfcStore model = IfcStore.Create(IFCParts4.GetCredentials(), Xbim.Common.Step21.XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel))
            {
                StepFileName fileHeader = CreateFileHeader($"{fileName}.ifc");
                model.Header.FileName = fileHeader;
                using (ITransaction txn = model.BeginTransaction("Create IFC file"))
                {
                    Xbim.Ifc4.Kernel.IfcProject project = IFCParts4.CreateProject(model, projectName);
                    string unitMessage = IFCParts4.SetProjectUnit(project, Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem);
                    if (unitMessage != null)
                    {
                        this.Messages.Add(unitMessage);
                    }
                    Xbim.Ifc4.ProductExtension.IfcSite site = IFCParts4.CreateSite(model);
                    project.AddSite(site);
                    Xbim.Ifc4.ProductExtension.IfcBuilding building = IFCParts4.CreateBuilding(model, buildingName);
                    site.AddBuilding(building);
                    Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure spatialStructureRel = null;
                    Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement siteLocationLP = IFCParts4.CreateLocalPlacement(model, X, Y, Z, CommonVariablesIFC.radians ? rotation : rotation * Math.PI /180, null);
                    Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement buildingLocationLP = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, siteLocationLP); // identity coordiante system
                    Xbim.Ifc4.Kernel.IfcRelAggregates siteBuildingAggregates = null;
                    site.ObjectPlacement = siteLocationLP;
                    building.ObjectPlacement = buildingLocationLP;
                    foreach (GH_Path path in geometry.Paths)
                    {
                        for (int i = 0; i < geometry.get_Branch(path).Count; i++)
                        {
                            Xbim.Ifc4.ProductExtension.IfcBuildingStorey ifcStorey = null;
                            Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure BSrels = null;
                            // Storey assignment here follows the same rules as the 2x3 export:
                            // by-path or item-by-item lookup, name-keyed reuse, and the building
                            // as fallback.
                            if (storey != null && !storey.IsEmpty)
                            {
                                if (siteBuildingAggregates == null)
                                {
                                    siteBuildingAggregates = IFCParts4.CreateIfcRelAggregates(model, building);
                                }
                                if (CommonVariablesIFC.facilityPartByPath)
                                {
                                    GH_Path path2 = path.CullElement();
                                    if (storey.PathExists(path2))
                                    {
                                        string storeyName = ConvertGH.GetString(storey.get_DataItem(path2, 0));
                                        if (!ifcStoreyDict.ContainsKey(storeyName))
                                        {
                                            ifcStorey = IFCParts4.CreateBuildingStorey(model, building, storeyName);
                                            Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement localPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                            ifcStorey.ObjectPlacement = localPlacement;
                                            ifcStoreyDict[storeyName] = ifcStorey;
                                            localPlacementStoreys[ifcStorey] = localPlacement;
                                            siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                            BSrels = IFCParts4.CreateSpatialStructureRel(model, ifcStorey);
                                            rels[storeyName] = BSrels;
                                        }
                                        else
                                        {
                                            ifcStorey = ifcStoreyDict[storeyName];
                                            BSrels = rels[storeyName];
                                        }
                                    }
                                }
                                else if (!CommonVariablesIFC.facilityPartByPath && storey.PathExists(path))
                                {
                                    string storeyName = storey.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(storey.get_DataItem(path, i)) : ConvertGH.GetString(storey.get_DataItem(path, storey.get_Branch(path).Count - 1));
                                    if (!ifcStoreyDict.ContainsKey(storeyName))
                                    {
                                        ifcStorey = IFCParts4.CreateBuildingStorey(model, building, storeyName);
                                        Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement localPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                        ifcStorey.ObjectPlacement = localPlacement;
                                        ifcStoreyDict[storeyName] = ifcStorey;
                                        localPlacementStoreys[ifcStorey] = localPlacement;
                                        siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                        BSrels = IFCParts4.CreateSpatialStructureRel(model, ifcStorey);
                                        rels[storeyName] = BSrels;
                                    }
                                    else
                                    {
                                        ifcStorey = ifcStoreyDict[storeyName];
                                        BSrels = rels[storeyName];
                                    }
                                }
                            }
                            // For each item, either positions or geometryVertices is filled,
                            // depending on the setting and, for settings 1 and 2, on whether the
                            // mesh is closed. faceIndices stays the empty list unless the
                            // tessellation helper replaces it.
                            Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet> psets = new Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet>();
                            List<double[]> positions = null;
                            List<int[]> faceIndices = new List<int[]>();
                            List<List<double[]>> geometryVertices = null;
                            bool closed = false;
                            // In setting 0 any geometry goes to the tessellation helper. It
                            // returns null only for geometry that casts but is not a mesh, and
                            // empty lists when the cast fails.
                            if (CommonVariablesIFC.tesselationExportSettings4 == 0)
                            {
                                positions = GetTesselationCoordinates(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out faceIndices, out closed);
                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4 == 1)
                            {
                                GeometryBase gb;
                                // Setting 1 handles only items that cast to a Mesh. Any other item
                                // leaves both lists null and is reported as skipped below.
                                if ((geometry.get_Branch(path)[i] as IGH_GeometricGoo).CastTo(out gb))
                                {
                                    if (gb is Mesh)
                                    {
                                        if ((gb as Mesh).IsClosed)
                                        {
                                            geometryVertices = GetMeshFaceCoordiantes(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out closed);
                                        }
                                        else
                                        {
                                            positions = GetTesselationCoordinates(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out faceIndices, out closed);
                                        }
                                    }
                                }

                            }
                            else if (CommonVariablesIFC.tesselationExportSettings4 == 2)
                            {
                                // Setting 2 mirrors setting 1: closed meshes are tessellated and
                                // open meshes become face lists. Items that are not meshes are
                                // again skipped.
                                GeometryBase gb;
                                if ((geometry.get_Branch(path)[i] as IGH_GeometricGoo).CastTo(out gb))
                                {
                                    if (gb is Mesh)
                                    {
                                        if ((gb as Mesh).IsClosed)
                                        {
                                            positions = GetTesselationCoordinates(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out faceIndices, out closed);
                                        }
                                        else
                                        {
                                            geometryVertices = GetMeshFaceCoordiantes(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out closed);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any other setting value behaves like the 2x3 export and uses
                                // per-face coordinates only.
                                geometryVertices = GetMeshFaceCoordiantes(geometry.get_Branch(path)[i] as IGH_GeometricGoo, out closed);
                            }
                            // The item is exported when either form of geometry was produced.
                            // Otherwise it is reported with the same message as in the 2x3 path.
                            if (geometryVertices != null || positions != null)
                            {
                                bool colour = false;
                                Color c = Color.Transparent;
                                string layer = "Not_defined";
                                // The default element type comes from the IFC 4 list and its own
                                // default index, separate from the 2x3 ones.
                                string elementType = IFCCollections.IfcElementTypes4[CommonVariablesIFC.defaultIFCElementType4];
                                if (colours != null && colours.PathExists(path))
                                {
                                    colour = true;
                                    c = colours.get_Branch(path).Count - 1 > i ? ConvertGH.GetColor(colours.get_DataItem(path, i)) : ConvertGH.GetColor(colours.get_DataItem(path, colours.get_Branch(path).Count - 1));
                                    //Color lookup, to use existing color
                                    if (!ifcColours.ContainsKey(c))
                                    {
                                        Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb color = IFCParts4.CreateColor(model, c, "Color");
                                        ifcColours.Add(c, color);
                                    }
                                }
                                if (layers != null && layers.PathExists(path))
                                {
                                    layer = layers.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(layers.get_DataItem(path, i)) : ConvertGH.GetString(layers.get_DataItem(path, layers.get_Branch(path).Count - 1));
                                    if (!ifcLayers.ContainsKey(layer))
                                    {
                                        Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment ifcLayer = IFCParts4.CreateLayer(model, layer);
                                        ifcLayers.Add(layer, ifcLayer);
                                    }
                                }
                                if (IFCTypes != null && IFCTypes.PathExists(path))
                                {
                                    elementType = IFCTypes.get_Branch(path).Count - 1 > i ? ConvertGH.GetString(IFCTypes.get_DataItem(path, i)) : ConvertGH.GetString(IFCTypes.get_DataItem(path, IFCTypes.get_Branch(path).Count - 1));
                                }
                                Xbim.Ifc4.ProductExtension.IfcElement ifcElement = IFCParts4.CreateIFCElement(model, elementType, "");
                                // True for setting 0, for setting 1 with an open mesh, and for
                                // setting 2 with a closed mesh, which are exactly the cases where
                                // positions was filled. In the other cases face coordinates were
                                // filled, and the closed flag from that helper chooses a closed or
                                // an open shell.
                                if (CommonVariablesIFC.tesselationExportSettings4 == 0 ||
                                    CommonVariablesIFC.tesselationExportSettings4 == 1 && !closed ||
                                    CommonVariablesIFC.tesselationExportSettings4 == 2 & closed)
                                {
                                    Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet triangulatedFaceSet = IFCParts4.FillBuildingElementTessellation(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                    // The deduplicated positions and the per-face index arrays are
                                    // written into the face set that was just created for the
                                    // element.
                                    IFCParts4.GetTriangulatedFaceSet(model, triangulatedFaceSet, positions, faceIndices);
                                }
                                else if (closed)
                                {
                                    Xbim.Ifc4.TopologyResource.IfcClosedShell closedShell = IFCParts4.FillBuildingElementClosed(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                    List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(model, geometryVertices);
                                    closedShell.CfsFaces.AddRange(ifcFaces);
                                }
                                else
                                {
                                    Xbim.Ifc4.TopologyResource.IfcOpenShell openShell = IFCParts4.FillBuildingElementOpen(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                    List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(model, geometryVertices);
                                    openShell.CfsFaces.AddRange(ifcFaces);
                                }
                                // Placement and containment follow the same rules as the 2x3
                                // export: parent is the storey placement if there is a storey,
                                // otherwise the building placement.
                                Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement ifcElemLocalPlacement = null;
                                if (ifcStorey == null)
                                {
                                    if (spatialStructureRel == null)
                                    {
                                        spatialStructureRel = IFCParts4.CreateSpatialStructureRel(model, building);
                                    }
                                    spatialStructureRel.RelatedElements.Add(ifcElement);
                                    ifcElemLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                }
                                else
                                {
                                    BSrels.RelatedElements.Add(ifcElement);
                                    ifcElemLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, localPlacementStoreys[ifcStorey]);
                                }
                                ifcElement.ObjectPlacement = ifcElemLocalPlacement;
                                //UDAs
                                GH_Path UDAPath = path.AppendElement(i);
                                // UDA handling matches the 2x3 export: same {path;i} lookup, same
                                // defaults and same message texts.
                                if (UDAKeys != null && UDAKeys.PathExists(UDAPath))
                                {
                                    for (int j = 0; j < UDAKeys.get_Branch(UDAPath).Count; j++)
                                    {
                                        List<string> UDAMessages = new List<string>();
                                        string UDAKey = ConvertGH.GetString(UDAKeys.get_DataItem(UDAPath, j));
                                        //UDAValue
                                        string UDAValue = "Value_not_defined";
                                        if (UDAValues != null && UDAValues.PathExists(UDAPath))
                                        {
                                            UDAValue = UDAValues.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAValues.get_DataItem(UDAPath, j)) : "Value_not_defined";
                                            if (UDAValue == "Value_not_defined")
                                            {
                                                UDAMessages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                            }
                                        }
                                        else
                                        {
                                            UDAMessages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                        }
                                        // IFC 4 has its own UDA type list and default index, so
                                        // type names are looked up separately for each schema.
                                        string UDAifcType = IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                        if (UDAIFCTypes != null && UDAIFCTypes.PathExists(UDAPath))
                                        {
                                            UDAifcType = UDAIFCTypes.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAIFCTypes.get_DataItem(UDAPath, j)) : IFCCollections.IfcUDATypes4[CommonVariablesIFC.defaultIFCUDAType4];
                                        }
                                        Xbim.Ifc4.PropertyResource.IfcPropertySingleValue property = IFCParts4.CreateSingleValue(model, UDAKey, UDAValue, UDAifcType, ref UDAMessages);
                                        //UDAPset
                                        string UDAp = "Not_defined";
                                        if (UDAPset != null && UDAPset.PathExists(UDAPath))
                                        {
                                            UDAp = UDAPset.get_Branch(UDAPath).Count > j ? ConvertGH.GetString(UDAPset.get_DataItem(UDAPath, j)) : "Not_defined";
                                            if (!psets.ContainsKey(UDAp))
                                            {
                                                psets.Add(UDAp, IFCParts4.CreatePropertySet(model, UDAp));
                                            }
                                        }
                                        else
                                        {
                                            if (!psets.ContainsKey(UDAp))
                                            {
                                                psets.Add(UDAp, IFCParts4.CreatePropertySet(model, UDAp));
                                                UDAMessages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                                            }
                                        }
                                        psets[UDAp].HasProperties.Add(property);
                                        //Messages
                                        foreach (string UDAMessage in UDAMessages)
                                        {
                                            Messages.Add(UDAMessage);
                                        }
                                    }
                                    IFCParts4.ConnectPSetToElement(model, ifcElement, psets);
                                }
                            }
                            else
                            {
                                Messages.Add("Mesh does not contain any vertices and coordiantes. Geometry was skipped.");
                            }
                        }
                    }
                    //element assemblies
                    foreach (var elementAssemblyObj in elementAssemblies)
                    {
                        // Assemblies are exported as in the 2x3 path. Their members'
                        // representation follows the same tessellation setting as loose geometry.
                        IFCElemAssembly IFCElemAssembly = (elementAssemblyObj == null) ? null : elementAssemblyObj.Value as IFCElemAssembly;
                        if (IFCElemAssembly != null)
                        {
                            if (IFCElemAssembly._ElementsGeometry.Count > 0)
                            {
                                bool colour = false;
                                string layer = "Not_defined";
                                Xbim.Ifc4.ProductExtension.IfcBuildingStorey ifcStorey = null;
                                Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure BSrels = null;
                                // The facility part name shares the storey dictionaries with loose
                                // geometry, so equal names produce one IFC 4 storey.
                                if (IFCElemAssembly._AssemblyFacilityPartName != null)
                                {
                                    if (siteBuildingAggregates == null)
                                    {
                                        siteBuildingAggregates = IFCParts4.CreateIfcRelAggregates(model, building);
                                    }
                                    string storeyName = IFCElemAssembly._AssemblyFacilityPartName;
                                    if (!ifcStoreyDict.ContainsKey(storeyName))
                                    {
                                        ifcStorey = IFCParts4.CreateBuildingStorey(model, building, storeyName);
                                        Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement localPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                        ifcStorey.ObjectPlacement = localPlacement;
                                        ifcStoreyDict[storeyName] = ifcStorey;
                                        localPlacementStoreys[ifcStorey] = localPlacement;
                                        siteBuildingAggregates.RelatedObjects.Add(ifcStorey);
                                        BSrels = IFCParts4.CreateSpatialStructureRel(model, ifcStorey);
                                        rels[storeyName] = BSrels;
                                    }
                                    else
                                    {
                                        ifcStorey = ifcStoreyDict[storeyName];
                                        BSrels = rels[storeyName];
                                    }
                                }
                                if (IFCElemAssembly._AssemblyLayer != null)
                                {
                                    layer = IFCElemAssembly._AssemblyLayer;
                                    if (!ifcLayers.ContainsKey(layer))
                                    {
                                        Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment ifcLayer = IFCParts4.CreateLayer(model, layer);
                                        ifcLayers.Add(layer, ifcLayer);
                                    }
                                }

                                // As in the 2x3 path, the assembly is what the storey or building
                                // contains, and its placement is the parent of every member
                                // placement.
                                Xbim.Ifc4.ProductExtension.IfcElementAssembly element = IFCParts4.CreateIFCElementAssembly(model);
                                List<Xbim.Ifc4.ProductExtension.IfcElement> elements = new List<Xbim.Ifc4.ProductExtension.IfcElement>();
                                Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement ifcElemLocalPlacement = null;
                                if (ifcStorey == null)
                                {
                                    if (spatialStructureRel == null)
                                    {
                                        spatialStructureRel = IFCParts4.CreateSpatialStructureRel(model, building);
                                    }
                                    spatialStructureRel.RelatedElements.Add(element);
                                    ifcElemLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, buildingLocationLP);
                                }
                                else
                                {
                                    BSrels.RelatedElements.Add(element);
                                    ifcElemLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, localPlacementStoreys[ifcStorey]);
                                }

                                // Per member, the same setting decides between a vertex table with
                                // indices and per-face coordinate lists.
                                for (int j = 0; j < IFCElemAssembly._ElementsGeometry.Count; j++)
                                {
                                    List<double[]> positions = new List<double[]>();
                                    List<int[]> faceIndices = new List<int[]>();
                                    List<List<double[]>> geometryVertices = new List<List<double[]>>();
                                    bool closed = false;
                                    Mesh m = IFCElemAssembly._ElementsGeometry[j];
                                    // m is already a Mesh, so settings 1 and 2 test IsClosed
                                    // directly without a cast, and no member is skipped because of
                                    // its type.
                                    if (CommonVariablesIFC.tesselationExportSettings4 == 0)
                                    {
                                        positions = GetTesselationCoordinates(m, out faceIndices, out closed);
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4 == 1)
                                    {
                                        if (m.IsClosed)
                                        {
                                            geometryVertices = GetMeshFaceCoordiantes(m, out closed);
                                        }
                                        else
                                        {
                                            positions = GetTesselationCoordinates(m, out faceIndices, out closed);
                                        }
                                    }
                                    else if (CommonVariablesIFC.tesselationExportSettings4 == 2)
                                    {
                                        if (m.IsClosed)
                                        {
                                            positions = GetTesselationCoordinates(m, out faceIndices, out closed);
                                        }
                                        else
                                        {
                                            geometryVertices = GetMeshFaceCoordiantes(m, out closed);
                                        }
                                    }
                                    else
                                    {
                                        geometryVertices = GetMeshFaceCoordiantes(m, out closed);
                                    }
                                    // geometryVertices starts as an empty list for every member
                                    // and the Mesh overload never returns null, so this test
                                    // passes for members filled through positions as well.
                                    if (geometryVertices != null)
                                    {
                                        Color c = Color.Transparent;
                                        string elementType = "ifcmember";
                                        if (IFCElemAssembly._ElementsColor[j] != null)
                                        {
                                            colour = true;
                                            c = IFCElemAssembly._ElementsColor[j];

                                            if (!ifcColours.ContainsKey(c))
                                            {
                                                Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb color = IFCParts4.CreateColor(model, c, "Color");
                                                ifcColours.Add(c, color);
                                            }
                                        }
                                        if (IFCElemAssembly._ElementsIFCTypes[j] != null)
                                        {
                                            elementType = IFCElemAssembly._ElementsIFCTypes[j];
                                        }
                                        Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement elementLocalPlacement = null;
                                        if (ifcStorey == null)
                                        {
                                            elementLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, ifcElemLocalPlacement);
                                        }
                                        else
                                        {
                                            elementLocalPlacement = IFCParts4.CreateLocalPlacement(model, 0.0, 0.0, 0.0, 0.0, ifcElemLocalPlacement);
                                        }
                                        Xbim.Ifc4.ProductExtension.IfcElement ifcElement = IFCParts4.CreateIFCElement(model, elementType, "");
                                        ifcElement.ObjectPlacement = elementLocalPlacement;
                                        elements.Add(ifcElement);
                                        // The same three-case choice as for loose geometry. When
                                        // it is true, positions and faceIndices come from
                                        // GetTesselationCoordinates for this member.
                                        if (CommonVariablesIFC.tesselationExportSettings4 == 0 ||
                                            CommonVariablesIFC.tesselationExportSettings4 == 1 && !closed ||
                                            CommonVariablesIFC.tesselationExportSettings4 == 2 & closed)
                                        {
                                            Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet triangulatedFaceSet = IFCParts4.FillBuildingElementTessellation(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                            IFCParts4.GetTriangulatedFaceSet(model, triangulatedFaceSet, positions, faceIndices);
                                        }
                                        else if (closed)
                                        {
                                            Xbim.Ifc4.TopologyResource.IfcClosedShell closedShell = IFCParts4.FillBuildingElementClosed(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                            List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(model, geometryVertices);
                                            closedShell.CfsFaces.AddRange(ifcFaces);
                                        }
                                        else
                                        {
                                            Xbim.Ifc4.TopologyResource.IfcOpenShell openShell = IFCParts4.FillBuildingElementOpen(model, ref ifcElement, layer == "Not_defined" ? null : ifcLayers[layer], colour ? ifcColours[c] : null);
                                            List<Xbim.Ifc4.TopologyResource.IfcFace> ifcFaces = IFCParts4.GetFaceList(model, geometryVertices);
                                            openShell.CfsFaces.AddRange(ifcFaces);
                                        }
                                    }
                                }
                                // Members are attached only after all of them exist, and then the
                                // assembly receives its placement.
                                IFCParts4.ConnectElementsToElementAssembly(model, elements, element);
                                element.ObjectPlacement = ifcElemLocalPlacement;
                                //UDAs
                                if (IFCElemAssembly._AssemblyUDAs.Count > 0)
                                {
                                    List<string> UDAMessages = new List<string>();
                                    Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet> psets = new Dictionary<string, Xbim.Ifc4.Kernel.IfcPropertySet>();

                                    // The UDA array layout is the same as in the 2x3 path: type,
                                    // key, value, and arrays shorter than three are skipped.
                                    foreach (var dic in IFCElemAssembly._AssemblyUDAs)
                                    {
                                        string UDAp = dic.Key;
                                        psets.Add(UDAp, IFCParts4.CreatePropertySet(model, UDAp));
                                        foreach (var arr in dic.Value)
                                        {
                                            if (arr.Count() >= 3)
                                            {
                                                Xbim.Ifc4.PropertyResource.IfcPropertySingleValue property = IFCParts4.CreateSingleValue(model, arr[1], arr[2], arr[0], ref UDAMessages);
                                                psets[UDAp].HasProperties.Add(property);
                                                foreach (string UDAMessage in UDAMessages)
                                                {
                                                    Messages.Add($"{arr[1]} {arr[2]} - {UDAMessage}");
                                                }
                                            }
                                        }
                                    }
                                    IFCParts4.ConnectPSetToElement(model, element, psets);
                                }

                            }
                            else
                            {
                                Messages.Add("Element assembly has no geometry and was skipped.");
                            }
                        }
                    }
                    // Commit comes before the save, because every IFC 4 entity above was created
                    // in this transaction.
                    txn.Commit();
                }
                // Same target path as the 2x3 export, so switching schemas overwrites the same
                // file name.
                model.SaveAs(Path.Combine(filePath, $"{fileName}.ifc"));

            }
        }
        
        /// <summary>
        /// Fills the FILE_NAME data of the STEP header from the CommonVariablesIFC settings, with
        /// one entry in each list field. Name is the bare file name passed by the caller.
        /// </summary>
        private StepFileName CreateFileHeader(string fileName)
        {
            StepFileName retrunValue = new StepFileName
            {
                Organization = new List<string> { CommonVariablesIFC.organization },
                AuthorName = new List<string> { CommonVariablesIFC.authorName },
                AuthorizationName = CommonVariablesIFC.authorizationName,
                AuthorizationMailingAddress = new List<string> { CommonVariablesIFC.authorizationMailingAddress },
                Name = fileName
            };
            // Marks the header with the current time, so each export carries the time it was
            // written.
            retrunValue.SetTimeStampNow();
            return retrunValue;
        }
        /// <summary>
        /// Turns one geometry item into a list of faces, each a list of three or four {x, y, z}
        /// arrays copied from the mesh vertices, with shared vertices repeated per face. It returns
        /// null when the item casts to GeometryBase but is not a Mesh, and an empty list when the
        /// cast fails.
        /// </summary>
        private List<List<double[]>> GetMeshFaceCoordiantes(IGH_GeometricGoo geometry, out bool closed)
        {
            Mesh mesh;
            object mutex;
            // closed starts false and is changed only from Mesh.IsClosed inside the mesh branch.
            closed = false;
            List<List<double[]>> geometryVertices = new List<List<double[]>>();
            GeometryBase gb;
            if (geometry.CastTo(out gb))
            {
                if (gb is Mesh)
                {
                    mesh = gb as Mesh;

                    if (!CommonVariablesIFC.multiThreadsIFC)
                    {
                        closed = mesh.IsClosed;
                        // Quad faces give four points in A, B, C, D order and triangles give three
                        // in A, B, C order. A mesh of two quads and one triangle therefore yields
                        // lists of 4, 4 and 3 points, in face order.
                        foreach (var face in mesh.Faces)
                        {
                            geometryVertices.Add(
                                (face.IsQuad) ?
                                new List<double[]>
                                {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z },
                                    new double[] {mesh.Vertices[face.D].X, mesh.Vertices[face.D].Y, mesh.Vertices[face.D].Z }
                                } :
                                new List<double[]>
                                {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z }
                                }
                                );
                        }
                    }
                    else
                    {
                        mutex = new object();
                        // The faces are first copied to a list and processed on at most
                        // CommonVariablesXML.numberOfProcessorsAlig threads. Every Add happens
                        // under the lock because List<T> is not thread-safe, and faces land in
                        // completion order, not mesh order.
                        System.Threading.Tasks.Parallel.ForEach(mesh.Faces.ToList<MeshFace>(), new System.Threading.Tasks.ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                        {
                            lock (mutex)
                            {
                                geometryVertices.Add(
                                (face.IsQuad) ?
                                new List<double[]>
                                {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z },
                                    new double[] {mesh.Vertices[face.D].X, mesh.Vertices[face.D].Y, mesh.Vertices[face.D].Z }
                                } :
                                new List<double[]>
                                {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z }
                                }
                                );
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
        /// The same per-face conversion for a mesh that is already typed, as used for assembly
        /// members. It never returns null and takes closed from IsClosed before it branches.
        /// </summary>
        private List<List<double[]>> GetMeshFaceCoordiantes(Mesh mesh, out bool closed)
        {
            object mutex;
            closed = false;
            List<List<double[]>> geometryVertices = new List<List<double[]>>();
            // closed is set here, ahead of the branch, so both the single-threaded and the
            // parallel path report the mesh's IsClosed value.
            closed = mesh.IsClosed;

            if (!CommonVariablesIFC.multiThreadsIFC)
            {
                closed = mesh.IsClosed;
                foreach (var face in mesh.Faces)
                {
                    geometryVertices.Add(
                        (face.IsQuad) ?
                        new List<double[]>
                        {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z },
                                    new double[] {mesh.Vertices[face.D].X, mesh.Vertices[face.D].Y, mesh.Vertices[face.D].Z }
                        } :
                        new List<double[]>
                        {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z }
                        }
                        );
                }
            }
            else
            {
                mutex = new object();
                // Same locked parallel append as the other overload; the order of faces in the
                // result can differ from run to run.
                System.Threading.Tasks.Parallel.ForEach(mesh.Faces.ToList<MeshFace>(), new System.Threading.Tasks.ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                {
                    lock (mutex)
                    {
                        geometryVertices.Add(
                        (face.IsQuad) ?
                        new List<double[]>
                        {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z },
                                    new double[] {mesh.Vertices[face.D].X, mesh.Vertices[face.D].Y, mesh.Vertices[face.D].Z }
                        } :
                        new List<double[]>
                        {
                                    new double[] {mesh.Vertices[face.A].X, mesh.Vertices[face.A].Y, mesh.Vertices[face.A].Z },
                                    new double[] {mesh.Vertices[face.B].X, mesh.Vertices[face.B].Y, mesh.Vertices[face.B].Z },
                                    new double[] {mesh.Vertices[face.C].X, mesh.Vertices[face.C].Y, mesh.Vertices[face.C].Z }
                        }
                        );
                    }
                });
            }
            return geometryVertices;
        }


        /// <summary>
        /// Builds the data for a triangulated face set: a table of distinct vertex positions and,
        /// for each face, the indices of its corners in that table. Vertices are merged only when
        /// their Point3f values are exactly equal, so points that are merely close stay separate.
        /// It returns null with null indices for geometry that casts but is not a Mesh, and empty
        /// lists when the cast fails.
        /// </summary>
        private List<double[]> GetTesselationCoordinates(IGH_GeometricGoo geometry, out List<int[]> facesVertices, out bool closed)
        {
            object mutex;
            closed = false;
            List<double[]> positions = new List<double[]>();
            List<int[]> facesVerticesLocal = new List<int[]>();
            // pointPairs maps each original vertex index to its position index. positionsNums maps
            // each distinct point to the position index it was first given.
            Dictionary<int, int> pointPairs = new Dictionary<int, int>();
            Dictionary<Rhino.Geometry.Point3f, int> positionsNums = new Dictionary<Rhino.Geometry.Point3f, int>();
            GeometryBase gb;
            if (geometry.CastTo(out gb))
            {
                if (gb is Mesh)
                {
                    Mesh mesh = gb as Mesh;

                    closed = mesh.IsClosed;
                    int iterator = 0;
                    int counter = 0;
                    // With vertices p, q, p, r the table becomes p at 0, q at 1 and r at 2, and
                    // pointPairs maps 0 to 0, 1 to 1, 2 to 0 and 3 to 2. A face on vertices 1, 2,
                    // 3 is then written as 1, 0, 2.
                    foreach (Rhino.Geometry.Point3f point in mesh.Vertices)
                    {
                        if (!positionsNums.Keys.Contains(point))
                        {
                            positionsNums[point] = counter;
                            pointPairs[iterator] = counter;

                            positions.Add(new double[] { point.X, point.Y, point.Z });
                            counter++;
                        }
                        else
                        {
                            pointPairs[iterator] = positionsNums[point];
                        }
                        iterator++;
                    }
                    // Index arrays hold three entries for triangles and four for quads, in A to D
                    // order, so one face list can mix both lengths.
                    if (!CommonVariablesIFC.multiThreadsIFC)
                    {
                        foreach (MeshFace triangle in mesh.Faces)
                        {
                            facesVerticesLocal.Add(!triangle.IsQuad ?
                                    new int[3] {
                                        pointPairs[triangle.A],
                                        pointPairs[triangle.B],
                                        pointPairs[triangle.C]
                                    }
                                    : new int[4] {
                                        pointPairs[triangle.A],
                                        pointPairs[triangle.B],
                                        pointPairs[triangle.C],
                                        pointPairs[triangle.D]
                                    });


                        }
                    }
                    else
                    {
                        mutex = new object();

                        // The parallel branch only reads pointPairs, which is complete before it
                        // starts. Appends happen under the lock, and the face order follows
                        // completion order.
                        System.Threading.Tasks.Parallel.ForEach(mesh.Faces, new System.Threading.Tasks.ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                        {
                            lock (mutex)
                            {
                                facesVerticesLocal.Add(!face.IsQuad ?
                                       new int[3] {
                                        pointPairs[face.A],
                                        pointPairs[face.B],
                                        pointPairs[face.C]
                                       }
                                       : new int[4] {
                                        pointPairs[face.A],
                                        pointPairs[face.B],
                                        pointPairs[face.C],
                                        pointPairs[face.D]
                                       });
                            }
                        });
                    }
                }
                else
                {
                    facesVertices = null;
                    return null;
                }
            }
            facesVertices = facesVerticesLocal;
            return positions;
        }
        /// <summary>
        /// The same deduplication for an already typed mesh, as used for assembly members. It
        /// always returns lists and sets closed from IsClosed.
        /// </summary>
        private List<double[]> GetTesselationCoordinates(Mesh mesh, out List<int[]> facesVertices, out bool closed)
        {
            object mutex;
            List<double[]> positions = new List<double[]>();
            List<int[]> facesVerticesLocal = new List<int[]>();
            Dictionary<int, int> pointPairs = new Dictionary<int, int>();
            Dictionary<Rhino.Geometry.Point3f, int> positionsNums = new Dictionary<Rhino.Geometry.Point3f, int>();

            closed = mesh.IsClosed;
            int iterator = 0;
            int counter = 0;
            // Vertices are visited in mesh order, so position indices are assigned in order of
            // first appearance, as in the other overload.
            foreach (Rhino.Geometry.Point3f point in mesh.Vertices)
            {
                if (!positionsNums.Keys.Contains(point))
                {
                    positionsNums[point] = counter;
                    pointPairs[iterator] = counter;

                    positions.Add(new double[] { point.X, point.Y, point.Z });
                    counter++;
                }
                else
                {
                    pointPairs[iterator] = positionsNums[point];
                }
                iterator++;
            }
            // Each face becomes three or four indices into the position table, as in the other
            // overload.
            if (!CommonVariablesIFC.multiThreadsIFC)
            {
                foreach (MeshFace triangle in mesh.Faces)
                {
                    facesVerticesLocal.Add(!triangle.IsQuad ?
                            new int[3] {
                                        pointPairs[triangle.A],
                                        pointPairs[triangle.B],
                                        pointPairs[triangle.C]
                            }
                            : new int[4] {
                                        pointPairs[triangle.A],
                                        pointPairs[triangle.B],
                                        pointPairs[triangle.C],
                                        pointPairs[triangle.D]
                            });


                }
            }
            else
            {
                mutex = new object();

                // Locked parallel append; pointPairs is only read here.
                System.Threading.Tasks.Parallel.ForEach(mesh.Faces, new System.Threading.Tasks.ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsAlig }, face =>
                {
                    lock (mutex)
                    {
                        facesVerticesLocal.Add(!face.IsQuad ?
                               new int[3] {
                                        pointPairs[face.A],
                                        pointPairs[face.B],
                                        pointPairs[face.C]
                               }
                               : new int[4] {
                                        pointPairs[face.A],
                                        pointPairs[face.B],
                                        pointPairs[face.C],
                                        pointPairs[face.D]
                               });
                    }
                });
            }
            // The caller receives the local index list only at the end, so a caller never sees a
            // half-filled list.
            facesVertices = facesVerticesLocal;
            return positions;
        }
        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.IFCExport;
            }
        }
        /// <summary>
        /// Hidden exposure keeps the component off the Grasshopper toolbar, while definitions that
        /// already contain it still load.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("A160D268-4F8D-40C1-B44E-906A7BF4C3A6"); }
        }
    }
}

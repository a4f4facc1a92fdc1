/*
 * Opens an IFC file from a path, reads which schema it uses and walks its project, site, facility
 * and facility-part hierarchy into parallel Grasshopper data trees of strings and site meshes.
 * SolveInstance resets every output tree, opens the store and picks one of three unwrap methods by
 * the schema string. It then turns the collected messages into warnings and writes the trees to
 * the outputs in registration order. The unwrap methods append into shared instance fields, using
 * tree paths built from running counters, so entries in different trees at the same path describe
 * the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;
using Xbim.Common;
using Xbim.Ifc;
using EndPoints.Common;
using EndPoints.Engine;
using Xbim.IO;
using Grasshopper.Kernel.Attributes;
using System.Drawing;
using Xbim.Ifc4.Interfaces;
using Ifc2x3Kernel = Xbim.Ifc2x3.Kernel;
using Ifc2x3Product = Xbim.Ifc2x3.ProductExtension;
using Ifc2x3Representation = Xbim.Ifc2x3.RepresentationResource;
using Ifc4Kernel = Xbim.Ifc4.Kernel;
using Ifc4Product = Xbim.Ifc4.ProductExtension;
using Ifc4Representation = Xbim.Ifc4.RepresentationResource;
using Ifc4x3Kernel = Xbim.Ifc4x3.Kernel;
using Ifc4x3Product = Xbim.Ifc4x3.ProductExtension;
using Ifc4x3Representation = Xbim.Ifc4x3.RepresentationResource;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Results pass from the unwrap methods to the output step through instance fields rather than
    /// return values. Every tree that is written to an output is replaced at the start of
    /// SolveInstance, so entries from an earlier file do not carry into the next run.
    /// </summary>
    public class IFCImportBase : Grasshopper.Kernel.GH_Component
    {
        private bool CreateMesh { get; set; } = true;
        private string outVersion = string.Empty;
        /// <summary>
        /// One branch per project, {i}, where i counts projects in the order the schema helper
        /// returns them.
        /// </summary>
        private GH_Structure<GH_String> outProjectName = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSiteName = new GH_Structure<GH_String>();
        /// <summary>
        /// Site trees: the name sits at a per-site branch, and property set names and descriptions
        /// share a branch. Each set's attribute lists get their own branch one level deeper, keyed
        /// by the set's position. The exact depth of these paths differs between the 2x3/IFC4
        /// methods and the 4x3 method.
        /// </summary>
        private GH_Structure<GH_String> outSitePSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSitePSetsDescriptions = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSiteAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSiteAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSiteAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outSiteAttributesDescriptions = new GH_Structure<GH_String>();
        /// <summary>
        /// Site meshes, already moved by the site or element placement, in the same branch the
        /// unwrap method uses for that site's property set names.
        /// </summary>
        private GH_Structure<IGH_GeometricGoo> outSiteGeometry = new GH_Structure<IGH_GeometricGoo>();
        private GH_Structure<IGH_GeometricGoo> outSiteGeometryVoids = new GH_Structure<IGH_GeometricGoo>();
        /// <summary>
        /// Type, predefined-type and name trees hold one entry per facility at {project;facility}.
        /// The property set and attribute trees below hold one branch per property set of that
        /// facility, one level deeper.
        /// </summary>
        private GH_Structure<GH_String> outFacilityTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPredefinedTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityTypesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPSetsDescriptions = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityAttributesDescriptions = new GH_Structure<GH_String>();
        /// <summary>
        /// Facility-part trees use {project;facility;part} for type, predefined type and name, and
        /// add the property set index as a fourth level for the set and attribute trees.
        /// </summary>
        private GH_Structure<GH_String> outFacilityPartsTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsPredefinedTypes = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsPSets = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsPSetsDescriptions = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsAttributesNames = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsAttributesValues = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsAttributesUnits = new GH_Structure<GH_String>();
        private GH_Structure<GH_String> outFacilityPartsAttributesDescriptions = new GH_Structure<GH_String>();
        /// <summary>
        /// Warnings gathered during one solve: cleared at its start, filled by the unwrap methods,
        /// and reported as runtime warnings only after the IFC store has been closed.
        /// </summary>
        public List<string> Messages = new List<string>();
        /// <summary>
        /// The last two arguments are the tab and panel under which Grasshopper lists the
        /// component: EndPoints and IFC.
        /// </summary>
        public IFCImportBase()
          : base("IFCImportBase", "IFCImportBase",
              "Import unwrap ifc file and get all facilities and facility parts.",
              "EndPoints", "IFC")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // A single path is read with item access, so a list of paths on this input makes
            // Grasshopper run SolveInstance once per path, each run replacing the stored trees.
            pManager.AddTextParameter("Path", "PathToIFC", "Path to IFC file.", GH_ParamAccess.item);
        }

        /// <summary>
        /// The order of registration is the index contract for SolveInstance, which writes outputs
        /// with a counter running from 0 to 27. Adding, removing or moving a parameter here needs
        /// the same change in the SetData sequence; otherwise every later tree lands on the wrong
        /// output.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Index 0, the only output set with SetData; it carries the schema string as returned
            // by the version helper.
            pManager.AddTextParameter("Schema", "IFCSchema", "IFC schema.", GH_ParamAccess.item);

            // Index 1; indices 2 to 9 follow for the site outputs.
            pManager.AddTextParameter("Project name", "IFCProjectName", "IFC project Name", GH_ParamAccess.item);

            pManager.AddTextParameter("Site names", "IFCSiteNames", "IFC site name", GH_ParamAccess.item);
            pManager.AddTextParameter("Site property sets", "IFCSitePSets", "Ifc site property sets", GH_ParamAccess.item);
            pManager.AddTextParameter("Site property sets descriptions", "IFCSitePSetsDescriptions", "IFC site property sets descriptions", GH_ParamAccess.item);
            pManager.AddTextParameter("Site attributes names", "IFCSitePSetsAttributesNames", "IFC site attributes names", GH_ParamAccess.item);
            pManager.AddTextParameter("Site attributes values", "IFCSitePSetsAttributesValues", "IFC site  attributes values", GH_ParamAccess.item);
            pManager.AddTextParameter("Site attributes units", "IFCSitePSetsAttributesUnits", "IFC site attributes units", GH_ParamAccess.item);
            pManager.AddTextParameter("Site attributes descriptions", "IFCSitePSetsAttributesDescriptions", "IFC site attributes descriptions", GH_ParamAccess.item);

            // Generic rather than mesh-typed, because the tree holds IGH_GeometricGoo items, which
            // SolveInstance fills with GH_Mesh wrappers.
            pManager.AddGenericParameter("Site geometry", "IFCSiteGeometry", "IFC site geometry", GH_ParamAccess.item);



            // Indices 10 to 18 are facility outputs. Although some are declared with item or list
            // access, SolveInstance hands each of them a whole tree through SetDataTree.
            pManager.AddTextParameter("Facility types", "IFCFacilityTypes", "IFC facility types", GH_ParamAccess.list);
            pManager.AddTextParameter("Facility predefined types", "IFCFacilityPredefinedTypes", "IFC facility predefined types", GH_ParamAccess.list);
            pManager.AddTextParameter("Facility name", "IFCFacilityNames", "IFC facility name", GH_ParamAccess.list);
            pManager.AddTextParameter("Facility property sets", "IFCFacilityPSets", "IFC facility property sets.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility property sets descriptions", "IFCFacilityPSetsDescriptions", "IFC facility property sets descriptions.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility attributes names", "IFCFacilityAttributesNames", "IFC facility attributes names", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility attributes values", "IFCFacilityAttributesValues", "IFC facility  attributes values", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility attributes units", "IFCFacilityAttributesUnits", "IFC facility attributes units", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility attributes descriptions", "IFCFacilityAttributesDescriptions", "IFC facility attributes descriptions", GH_ParamAccess.tree);

            // Indices 19 to 27 are facility-part outputs, in the same order as the facility block:
            // types, predefined types, names, sets, set descriptions, then the four attribute
            // trees.
            pManager.AddTextParameter("Facility parts types", "IFCFacilityPartsTypes", "IFC facility parts types", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility parts predefined  types", "IFCFacilityPartsPredefinedTypes", "IFC facility predefined parts types", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility parts names", "IFCFacilityPartsNames", "IFC facility parts names", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part property sets", "IFCFacilityPartsPSets", "IFC facility parts property sets.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part property sets descriptions", "IFCFacilityPartsPSetsDescriptions", "IFC facility parts property sets descriptions.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part attributes names", "IFCFacilityPartsAttributesNames", "IFC facility parts attributes names", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part attributes values", "IFCFacilityPartsAttributesValues", "IFC facility parts attributes values", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part units", "IFCFacilityPartAttributesUnits", "IFC facility part attributes units", GH_ParamAccess.tree);
            pManager.AddTextParameter("Facility part units descriptions", "IFCFacilityPartAttributesUnitsDescriptions", "IFC facility part attributes units descriptions", GH_ParamAccess.tree);
        }

        /// <summary>
        /// Runs once per input path. It resets state, opens the file, unwraps it by schema, reports
        /// messages, and then sets all 28 outputs. An unknown schema still reaches the output step,
        /// where empty trees and the schema string are written.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // With the license flag false, the error is added and the method returns before any
            // output is set.
            if (CommonVariables.license)
            {
                // Messages from a previous solve are dropped here so that only warnings from this
                // file are reported.
                Messages.Clear();
                string PathToIFCFile = string.Empty;

                // With no path supplied, the method returns before the trees are reset, and no
                // output is set on this run.
                if (!DA.GetData(0, ref PathToIFCFile)) { return; }

                //out data
                outVersion = string.Empty;
                // The unwrap methods only append, so each tree must start empty. Without this
                // reset, a second solve would add its projects beside those of the first, at the
                // same paths.
                outProjectName = new GH_Structure<GH_String>();
                outFacilityTypes = new GH_Structure<GH_String>();
                outFacilityPredefinedTypes = new GH_Structure<GH_String>();
                outFacilityTypesNames = new GH_Structure<GH_String>();
                outFacilityPSets = new GH_Structure<GH_String>();
                outFacilityPSetsDescriptions = new GH_Structure<GH_String>();
                outFacilityAttributesNames = new GH_Structure<GH_String>();
                outFacilityAttributesValues = new GH_Structure<GH_String>();
                outFacilityAttributesUnits = new GH_Structure<GH_String>();
                outFacilityAttributesDescriptions = new GH_Structure<GH_String>();
                outFacilityPartsTypes = new GH_Structure<GH_String>();
                outFacilityPartsPredefinedTypes = new GH_Structure<GH_String>();
                outFacilityPartsNames = new GH_Structure<GH_String>();
                outFacilityPartsPSets = new GH_Structure<GH_String>();
                outFacilityPartsPSetsDescriptions = new GH_Structure<GH_String>();
                outFacilityPartsAttributesNames = new GH_Structure<GH_String>();
                outFacilityPartsAttributesValues = new GH_Structure<GH_String>();
                outFacilityPartsAttributesUnits = new GH_Structure<GH_String>();
                outFacilityPartsAttributesDescriptions = new GH_Structure<GH_String>();
                outSiteName = new GH_Structure<GH_String>();
                outSitePSets = new GH_Structure<GH_String>();
                outSitePSetsDescriptions = new GH_Structure<GH_String>();
                outSiteAttributesNames = new GH_Structure<GH_String>();
                outSiteAttributesValues = new GH_Structure<GH_String>();
                outSiteAttributesUnits = new GH_Structure<GH_String>();
                outSiteAttributesDescriptions = new GH_Structure<GH_String>();
                outSiteGeometry = new GH_Structure<IGH_GeometricGoo>();

                // The using block disposes the store once unwrapping ends. Everything used
                // afterwards has already been copied into GH_String values, geometry lists and the
                // Messages list, so the output step does not touch the model.
                using (IfcStore ifcStore = IfcStore.Open(PathToIFCFile))
                {
                    //check ifc schema
                    outVersion = EndPoints.Engine.IFCImport2x3.GetIFCVersion(ifcStore);
                    // The schema string is lower-cased before comparing, so "IFC2X3" matches
                    // "ifc2x3". Only the three exact values are handled; a value such as "IFC4X1"
                    // becomes "ifc4x1", matches none, and yields the unknown-schema warning with
                    // all trees left empty.
                    if (outVersion.ToLower() == "ifc2x3")
                    {
                        UnwrapIFC2x3(ifcStore);
                    }
                    else if (outVersion.ToLower() == "ifc4")
                    {
                        UnwrapIFC4(ifcStore);
                    }
                    else if (outVersion.ToLower() == "ifc4x3")
                    {
                        UnwrapIFC4x3(ifcStore);
                    }
                    else
                    {
                        this.Messages.Add("Unknown IFC schema.");
                    }
                }

                // Messages are reported one by one at warning level, in the order the unwrap
                // method added them; duplicates are kept.
                if (Messages.Count > 0)
                {
                    foreach (string message in Messages)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                    }
                }

                // The counter is advanced after each SetData call, so it must follow the
                // registration order in RegisterOutputParams exactly.
                int i = 0;

                DA.SetData(i, outVersion);
                ++i;

                DA.SetDataTree(i, outProjectName);
                ++i;

                DA.SetDataTree(i, outSiteName);
                ++i;

                DA.SetDataTree(i, outSitePSets);
                ++i;

                DA.SetDataTree(i, outSitePSetsDescriptions);

                ++i;
                DA.SetDataTree(i, outSiteAttributesNames);

                ++i;
                DA.SetDataTree(i, outSiteAttributesValues);
                ++i;

                DA.SetDataTree(i, outSiteAttributesUnits);

                ++i;
                DA.SetDataTree(i, outSiteAttributesDescriptions);

                ++i;
                // Index 9, the last site output; the next increment moves to the facility block at
                // 10.
                DA.SetDataTree(i, outSiteGeometry);



                ++i;
                // Only the 4x3 unwrap fills the predefined-type trees at indices 11 and 20; after
                // a 2x3 or IFC4 file those outputs receive empty trees.
                DA.SetDataTree(i, outFacilityTypes);

                ++i;
                DA.SetDataTree(i, outFacilityPredefinedTypes);

                ++i;
                DA.SetDataTree(i, outFacilityTypesNames);

                ++i;
                DA.SetDataTree(i, outFacilityPSets);

                ++i;
                DA.SetDataTree(i, outFacilityPSetsDescriptions);

                ++i;
                DA.SetDataTree(i, outFacilityAttributesNames);

                ++i;
                DA.SetDataTree(i, outFacilityAttributesValues);
                ++i;

                DA.SetDataTree(i, outFacilityAttributesUnits);

                ++i;
                DA.SetDataTree(i, outFacilityAttributesDescriptions);

                ++i;
                // Index 19 begins the facility-part outputs.
                DA.SetDataTree(i, outFacilityPartsTypes);

                ++i;
                DA.SetDataTree(i, outFacilityPartsPredefinedTypes);

                ++i;
                DA.SetDataTree(i, outFacilityPartsNames);

                ++i;
                DA.SetDataTree(i, outFacilityPartsPSets);

                ++i;
                DA.SetDataTree(i, outFacilityPartsPSetsDescriptions);

                ++i;
                DA.SetDataTree(i, outFacilityPartsAttributesNames);

                ++i;
                DA.SetDataTree(i, outFacilityPartsAttributesValues);
                ++i;

                DA.SetDataTree(i, outFacilityPartsAttributesUnits);

                ++i;
                // Index 27, the final output; it matches the count of parameters registered.
                DA.SetDataTree(i, outFacilityPartsAttributesDescriptions);

                return;
            }
            else
            {
                // When unlicensed, this error is the only feedback, and the outputs keep whatever
                // Grasshopper clears them to.
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
                return;
            }
        }


        #region 2x3 unwrap
        /// <summary>
        /// Walks IFC2x3 projects, then the sites and buildings of each, with counters i (project),
        /// s (site or building), f (storey) and n (property set). Example: the third set of the
        /// first site of the second project has its name in outSitePSets at {1;0;0} and its
        /// attributes at {1;0;0;2}. Storey sets of building 0 in project 1 go to {1;0;f;n}.
        /// </summary>
        protected void UnwrapIFC2x3(IfcStore ifcStore)
        {
            IEnumerator<Ifc2x3Kernel.IfcProject> projects = IFCImport2x3.GetProjects(ifcStore);
            int i = 0;

            while (projects.MoveNext())
            {
                // The project branch {i}; the variable is reused further down as the building
                // path.
                GH_Path path_pr = new GH_Path(i);
                Ifc2x3Kernel.IfcProject project = projects.Current;

                // The 2x3 method takes FriendlyName for the project, whereas the IFC4 and 4x3
                // methods read Name.Value.
                outProjectName.Append(new GH_String(project.FriendlyName), path_pr);

                IEnumerator<Ifc2x3Product.IfcSite> sites = EndPoints.Engine.IFCImport2x3.GetSites(project);

                int s = 0;

                while (sites.MoveNext())
                {
                    // Branch for this site's name, {project;site}.
                    GH_Path path_sd = new GH_Path(i, s);
                    Ifc2x3Product.IfcSite site = sites.Current;

                    List<string> names;
                    List<string> descriptions;
                    List<List<string>> attributes_names;
                    List<List<string>> attributes_values;
                    List<List<string>> attributes_units;
                    List<List<string>> attributes_descriptions;

                    // The out arguments are passed as names, descriptions, attribute names,
                    // attribute descriptions, then values and units; descriptions come before
                    // values here, unlike the declaration order above. The loop below indexes all
                    // six lists with n, so each must hold at least names.Count entries.
                    IFCImport2x3.UnwrapPropertySets(site, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);

                    outSiteName.Append(new GH_String(site.Name), path_sd);


                    // The set index stays 0, so all set names and descriptions of one site collect
                    // in the single branch {i;s;0}, while the attributes of set n go to {i;s;0;n}.
                    // With three sets, {i;s;0} holds three names, and the attribute branches run
                    // from {i;s;0;0} to {i;s;0;2}.
                    int pSetInd = 0;
                    GH_Path path_pSet = new GH_Path(i, s, pSetInd);

                    int ind = 0;
                    for (int n = 0; n < names.Count; n++)
                    {
                        GH_Path path_attributes = new GH_Path(i, s, pSetInd, ind);

                        outSitePSets.Append(new GH_String(names[n]), path_pSet);
                        outSitePSetsDescriptions.Append(new GH_String(descriptions[n]), path_pSet);

                        // A set with no attributes gets one null item instead of an empty range,
                        // so its branch still holds an entry and the attribute branches keep
                        // one-to-one with the set positions.
                        outSiteAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes);

                        ind += 1;
                    }

                    // Stays null when the site has neither its own representation nor a
                    // decomposition to fall back on; in that case no warning is raised and no
                    // geometry is output.
                    List<Rhino.Geometry.GeometryBase> geometries = null;

                    // The site placement is computed up front, but the fallback branch below
                    // replaces it with a zero translation.
                    Transform transformationToCenter = EndPoints.Engine.IFCImport2x3.GetPlacementTransformation(site.ObjectPlacement);

                    // The null-conditional chain gives null when the site has no representation,
                    // which sends control to the decomposition fallback.
                    IEnumerator<Ifc2x3Representation.IfcRepresentation> representations = site.Representation?.Representations?.GetEnumerator();
                    if (representations != null)
                    {
                        geometries = new List<Rhino.Geometry.GeometryBase>();
                        while (representations.MoveNext())
                        {
                            // Only representations whose identifier is "body", compared
                            // case-insensitively, are unwrapped. A missing identifier converts to
                            // an empty string and is skipped rather than throwing.
                            if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() == "body")
                            {
                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport2x3.UnwrapGeometry(representations.Current);
                                // A null entry marks a representation item that could not be
                                // turned into geometry; it produces a warning, and the entry is
                                // still added to the list, where the later transform step skips
                                // it.
                                if (geometry.Contains(null))
                                {
                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                }
                                if (geometry != null)
                                {
                                    geometries.AddRange(geometry);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fallback when the site has no representation: the objects of its first
                        // decomposition relationship are used. A site that decomposes into nothing
                        // leaves subItems null.
                        IItemSet<Ifc2x3Kernel.IfcObjectDefinition> subItems = site.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;
                        if (subItems != null)
                        {
                            // A zero translation stands in for the site placement, so in this
                            // branch only each element's own placement moves its geometry.
                            transformationToCenter = Transform.Translation(0, 0, 0);
                            foreach (Ifc2x3Kernel.IfcObjectDefinition item in subItems)
                            {
                                // Only IfcElement instances contribute geometry; other object
                                // definitions in the decomposition are passed over.
                                var ifcElem3d = item as Ifc2x3Product.IfcElement;
                                if (ifcElem3d != null)
                                {
                                    // The list is created on the first element found, so a
                                    // decomposition that holds no IfcElement leaves geometries
                                    // null and skips both the warning and the output below.
                                    if (geometries == null) { geometries = new List<GeometryBase>(); }
                                    //create mesh from IfcElement
                                    Transform transformationToPositionSubElement = EndPoints.Engine.IFCImport2x3.GetPlacementTransformation(ifcElem3d.ObjectPlacement);
                                    IEnumerator<Ifc2x3Representation.IfcRepresentation> representationElements = ifcElem3d.Representation?.Representations.GetEnumerator();
                                    if (representationElements != null)
                                    {
                                        while (representationElements.MoveNext())
                                        {
                                            if (Convert.ToString(representationElements.Current.RepresentationIdentifier).ToLower() == "body")
                                            {
                                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport2x3.UnwrapGeometry(representationElements.Current);
                                                if (geometry.Contains(null))
                                                {
                                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                                }
                                                if (geometry != null)
                                                {
                                                    // An invalid placement transform leaves that
                                                    // element's geometry where UnwrapGeometry put it,
                                                    // rather than applying the transform.
                                                    if (transformationToPositionSubElement.IsValid)
                                                    {
                                                        geometry.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                    }
                                                    geometries.AddRange(geometry);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A list that exists but is empty means body geometry was looked for and none
                    // resulted, which earns its own warning, apart from the per-item null warning
                    // above.
                    if (geometries != null)
                    {
                        if (geometries != null)
                        {
                            if (!geometries.Any())
                            {
                                this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.", site.GlobalId.ToString(), site.EntityLabel));
                            }
                        }
                    }


                    // Geometry is moved in place by the site transform, skipping null entries and
                    // invalid transforms. It is then wrapped and appended at {i;s;0}, the same
                    // branch as the site's set names.
                    if (geometries != null)
                    {
                        if (geometries.Any())
                        {
                            if (this.CreateMesh)
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_pSet);
                            }
                            else
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_pSet);
                            }
                        }
                    }

                    s += 1;
                }

                // Buildings are enumerated per project after the sites; s is reset to 0 and reused
                // as the building counter.
                IEnumerator<Ifc2x3Product.IfcBuilding> facilities = EndPoints.Engine.IFCImport2x3.GetFacilities(project);
                s = 0;
                while (facilities.MoveNext())
                {
                    // The building branch {project;building}, shared by the type and name trees.
                    path_pr = new GH_Path(i, s);
                    //facilities
                    var facility = facilities.Current;

                    List<string> names;
                    List<string> descriptions;
                    List<List<string>> attributes_names;
                    List<List<string>> attributes_values;
                    List<List<string>> attributes_units;
                    List<List<string>> attributes_descriptions;

                    IFCImport2x3.UnwrapPropertySets(facility, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);

                    int ind = 0;
                    for (int n = 0; n < names.Count; n++)
                    {
                        // Unlike the site layout, a building's set name and that set's attributes
                        // share one branch, {i;s;n}. Example: the second set of building 0 in
                        // project 0 fills {0;0;1} in both outFacilityPSets and the attribute
                        // trees.
                        GH_Path path_attributes = new GH_Path(i, s, ind);

                        outFacilityPSets.Append(new GH_String(names[n]), path_attributes);
                        outFacilityPSetsDescriptions.Append(new GH_String(descriptions[n]), path_attributes);

                        outFacilityAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes);

                        ind += 1;
                    }

                    // The type is the runtime class name of the xBIM entity, such as IfcBuilding,
                    // not a value read from the file.
                    outFacilityTypes.Append(new GH_String(facility.GetType().Name), path_pr);
                    outFacilityTypesNames.Append(new GH_String(facility.Name), path_pr);

                    // Parts here are building storeys; f counts them within the current building
                    // and restarts at 0 for the next one.
                    IEnumerator<Ifc2x3Product.IfcBuildingStorey> parts = EndPoints.Engine.IFCImport2x3.GetFacilityParts(facility);
                    int f = 0;
                    while (parts.MoveNext())
                    {
                        // Storey branch {project;building;storey} for type and name; its property
                        // sets go one level deeper.
                        GH_Path path_prt = new GH_Path(i, s, f);

                        var part = parts.Current;
                        outFacilityPartsTypes.Append(new GH_String(part.GetType().Name), path_prt);
                        outFacilityPartsNames.Append(new GH_String(part.Name), path_prt);


                        // The out variables from the building are overwritten per storey; the
                        // building's lists are no longer needed at this point.
                        IFCImport2x3.UnwrapPropertySets(part, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);
                        int ind1 = 0;
                        for (int n = 0; n < names.Count; n++)
                        {
                            GH_Path path_attributes1 = new GH_Path(i, s, f, ind1);

                            outFacilityPartsPSets.Append(new GH_String(names[n]), path_attributes1);
                            outFacilityPartsPSetsDescriptions.Append(new GH_String(descriptions[n]), path_attributes1);

                            outFacilityPartsAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes1);

                            ind1 += 1;
                        }
                        f += 1;
                    }
                    s += 1;
                }
                // Advancing i after all sites and buildings of a project keeps each project's
                // entries under its own first path index.
                ++i;
            }
        }
        #endregion

        #region 4 unwrap
        /// <summary>
        /// Same walk as the 2x3 method for IFC4 models: sites first, then buildings and their
        /// storeys, with the same per-set path layout for building and storey data. The project
        /// name is read from Name.Value.
        /// </summary>
        protected void UnwrapIFC4(IfcStore ifcStore)
        {

            IEnumerator<Ifc4Kernel.IfcProject> projects = IFCImport4.GetProjects(ifcStore);
            int i = 0;
            while (projects.MoveNext())
            {
                int s = 0;
                GH_Path path_pr = new GH_Path(i);
                GH_Path path_sd = new GH_Path(i, s);

                //projects
                var project = projects.Current;
                outProjectName.Append(new GH_String(project.Name.Value), path_pr);

                // The building enumerator is obtained before the site loop, but it is only
                // consumed after all sites have been processed.
                IEnumerator<Ifc4Product.IfcBuilding> facilities = IFCImport4.GetFacilities(project);
                IEnumerator<Ifc4Product.IfcSite> sites = IFCImport4.GetSites(project);

                while (sites.MoveNext())
                {

                    //sites
                    var site = sites.Current;

                    List<string> names;
                    List<string> descriptions;
                    List<List<string>> attributes_names;
                    List<List<string>> attributes_values;
                    List<List<string>> attributes_units;
                    List<List<string>> attributes_descriptions;

                    IFCImport4.UnwrapPropertySets(site, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);

                    outSiteName.Append(new GH_String(site.Name), path_sd);


                    // Set names for this site collect in {i;s;0}, and the attributes of set n go
                    // to {i;s;0;n}, as in the 2x3 layout.
                    GH_Path path_pSet = new GH_Path(i, s, 0);

                    int ind = 0;
                    for (int n = 0; n < names.Count; n++)
                    {
                        GH_Path path_attributes = new GH_Path(i, s, 0, ind);

                        outSitePSets.Append(new GH_String(names[n]), path_pSet);
                        outSitePSetsDescriptions.Append(new GH_String(descriptions[n]), path_pSet);

                        outSiteAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes);

                        ind += 1;
                    }

                    // Null until a representation or an IfcElement in the decomposition is found;
                    // it follows the same three outcomes as the 2x3 method: null, empty with a
                    // warning, or filled.
                    List<Rhino.Geometry.GeometryBase> geometries = null;

                    Transform transformationToCenter = EndPoints.Engine.IFCImport4.GetPlacementTransformation(site.ObjectPlacement);

                    IEnumerator<Ifc4Representation.IfcRepresentation> representations = site.Representation?.Representations?.GetEnumerator();
                    if (representations != null)
                    {
                        geometries = new List<Rhino.Geometry.GeometryBase>();
                        while (representations.MoveNext())
                        {
                            if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() == "body")
                            {
                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport4.UnwrapGeometry(representations.Current);
                                if (geometry.Contains(null))
                                {
                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                }
                                if (geometry != null)
                                {
                                    geometries.AddRange(geometry);
                                }
                            }
                        }
                    }
                    else
                    {
                        IItemSet<Ifc4Kernel.IfcObjectDefinition> subItems = site.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;
                        if (subItems != null)
                        {
                            // With the site's own placement replaced by a zero translation, each
                            // element ends up at its own placement only.
                            transformationToCenter = Transform.Translation(0, 0, 0);
                            foreach (Ifc4Kernel.IfcObjectDefinition item in subItems)
                            {
                                var ifcElem3d = item as Ifc4Product.IfcElement;
                                if (ifcElem3d != null)
                                {
                                    if (geometries == null) { geometries = new List<GeometryBase>(); }
                                    //create mesh from IfcElement
                                    Transform transformationToPositionSubElement = EndPoints.Engine.IFCImport4.GetPlacementTransformation(ifcElem3d.ObjectPlacement);
                                    IEnumerator<Ifc4Representation.IfcRepresentation> representationElements = ifcElem3d.Representation?.Representations.GetEnumerator();
                                    if (representationElements != null)
                                    {
                                        while (representationElements.MoveNext())
                                        {
                                            if (Convert.ToString(representationElements.Current.RepresentationIdentifier).ToLower() == "body")
                                            {
                                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport4.UnwrapGeometry(representationElements.Current);
                                                if (geometry.Contains(null))
                                                {
                                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                                }
                                                if (geometry != null)
                                                {
                                                    if (transformationToPositionSubElement.IsValid)
                                                    {
                                                        geometry.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                    }
                                                    geometries.AddRange(geometry);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (geometries != null)
                    {
                        if (geometries != null)
                        {
                            if (!geometries.Any())
                            {
                                this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.", site.GlobalId.ToString(), site.EntityLabel));
                            }
                        }
                    }


                    if (geometries != null)
                    {
                        if (geometries.Any())
                        {
                            if (this.CreateMesh)
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                // Site geometry shares the {i;s;0} branch with this site's
                                // property set names.
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_pSet);
                            }
                            else
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_pSet);

                            }
                        }
                    }


                    s += 1;

                    IFCImport4.GetSiteElements(site);
                }

                // s restarts so that building paths begin at {i;0}, independent of how many sites
                // were seen.
                s = 0;
                while (facilities.MoveNext())
                {
                    path_pr = new GH_Path(i, s);

                    //facilities
                    var facility = facilities.Current;

                    List<string> names;
                    List<string> descriptions;
                    List<List<string>> attributes_names;
                    List<List<string>> attributes_values;
                    List<List<string>> attributes_units;
                    List<List<string>> attributes_descriptions;

                    IFCImport4.UnwrapPropertySets(facility, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);

                    int ind = 0;
                    for (int n = 0; n < names.Count; n++)
                    {
                        // As in 2x3, a building's set name and its attributes share the branch
                        // {i;s;n}.
                        GH_Path path_attributes = new GH_Path(i, s, ind);

                        outFacilityPSets.Append(new GH_String(names[n]), path_attributes);
                        outFacilityPSetsDescriptions.Append(new GH_String(descriptions[n]), path_attributes);

                        outFacilityAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes);
                        outFacilityAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes);

                        ind += 1;
                    }

                    outFacilityTypes.Append(new GH_String(facility.GetType().Name), path_pr);
                    outFacilityTypesNames.Append(new GH_String(facility.Name), path_pr);
                    // Storeys are counted by f from 0 within each building.
                    IEnumerator<Ifc4Product.IfcBuildingStorey> parts = EndPoints.Engine.IFCImport4.GetFacilityParts(facility);
                    int f = 0;
                    while (parts.MoveNext())
                    {
                        GH_Path path_prt = new GH_Path(i, s, f);

                        var part = parts.Current;
                        outFacilityPartsTypes.Append(new GH_String(part.GetType().Name), path_prt);
                        outFacilityPartsNames.Append(new GH_String(part.Name), path_prt);


                        IFCImport4.UnwrapPropertySets(part, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);
                        int ind1 = 0;
                        for (int n = 0; n < names.Count; n++)
                        {
                            GH_Path path_attributes1 = new GH_Path(i, s, f, ind1);

                            outFacilityPartsPSets.Append(new GH_String(names[n]), path_attributes1);
                            outFacilityPartsPSetsDescriptions.Append(new GH_String(descriptions[n]), path_attributes1);

                            outFacilityPartsAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes1);
                            outFacilityPartsAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes1);

                            ind1 += 1;
                        }
                        f += 1;
                    }
                    s += 1;

                }
                ++i;
            }
        }
        #endregion

        #region 4x3 unwrap
        /// <summary>
        /// Walks IFC4x3 projects. Unlike the other two methods, facilities are found under each
        /// site, not under the project, and the predefined-type trees are filled. Paths: site
        /// {i;s}, site set attributes {i;s;n}, facility {i;f}, facility set {i;f;n}, part {i;f;p},
        /// part set {i;f;p;n}, where f counts facilities within the current site.
        /// </summary>
        protected void UnwrapIFC4x3(IfcStore ifcStore)
        {
            IEnumerator<Ifc4x3Kernel.IfcProject> projects = IFCImport4x3.GetProjects(ifcStore);
            int i = 0;
            while (projects.MoveNext())
            {
                GH_Path path_pr = new GH_Path(i);

                //projects
                var project = projects.Current;
                outProjectName.Append(new GH_String(project.Name.Value), path_pr);


                IEnumerator<Ifc4x3Product.IfcSite> sites = IFCImport4x3.GetSites(project);
                int s = 0;
                while (sites.MoveNext())
                {
                    //sites
                    var site = sites.Current;

                    List<string> names;
                    List<string> descriptions;
                    List<List<string>> attributes_names;
                    List<List<string>> attributes_values;
                    List<List<string>> attributes_units;
                    List<List<string>> attributes_descriptions;

                    IFCImport4x3.UnwrapPropertySets(site, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);


                    // This branch carries both the site name and, in the separate set trees, all
                    // of the site's set names and descriptions.
                    GH_Path path_sd = new GH_Path(i, s);

                    outSiteName.Append(new GH_String(site.Name), path_sd);


                    int ind = 0;
                    for (int n = 0; n < names.Count; n++)
                    {
                        // Attributes of site set n go to {i;s;n}. With two sets, outSitePSets
                        // holds both names at {i;s}, and the attribute trees use {i;s;0} and
                        // {i;s;1}.
                        GH_Path path_attributes = new GH_Path(i, s, ind);

                        outSitePSets.Append(new GH_String(names[n]), path_sd);
                        outSitePSetsDescriptions.Append(new GH_String(descriptions[n]), path_sd);

                        outSiteAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes);
                        outSiteAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes);

                        ind += 1;
                    }


                    IEnumerator<Ifc4x3Representation.IfcRepresentation> representations = site.Representation?.Representations?.GetEnumerator();
                    List<Rhino.Geometry.GeometryBase> geometries = null;

                    // As in the other schemas, this placement is dropped in favour of a zero
                    // translation when geometry comes from decomposed elements.
                    Transform transformationToCenter = EndPoints.Engine.IFCImport4x3.GetPlacementTransformation(site.ObjectPlacement);

                    if (representations != null)
                    {
                        geometries = new List<Rhino.Geometry.GeometryBase>();
                        while (representations.MoveNext())
                        {
                            if (Convert.ToString(representations.Current.RepresentationIdentifier).ToLower() == "body")
                            {
                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport4x3.UnwrapGeometry(representations.Current);
                                if (geometry.Contains(null))
                                {
                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                }
                                if (geometry != null)
                                {
                                    geometries.AddRange(geometry);
                                }
                            }
                        }
                    }
                    else
                    {
                        IItemSet<Ifc4x3Kernel.IfcObjectDefinition> subItems = site.IsDecomposedBy.FirstOrDefault()?.RelatedObjects;
                        if (subItems != null)
                        {
                            transformationToCenter = Transform.Translation(0, 0, 0);
                            foreach (Ifc4x3Kernel.IfcObjectDefinition item in subItems)
                            {
                                var ifcElem3d = item as Ifc4x3Product.IfcElement;
                                if (ifcElem3d != null)
                                {
                                    if (geometries == null) { geometries = new List<GeometryBase>(); }
                                    //create mesh from IfcElement
                                    Transform transformationToPositionSubElement = EndPoints.Engine.IFCImport4x3.GetPlacementTransformation(ifcElem3d.ObjectPlacement);
                                    IEnumerator<Ifc4x3Representation.IfcRepresentation> representationElements = ifcElem3d.Representation?.Representations.GetEnumerator();
                                    if (representationElements != null)
                                    {
                                        while (representationElements.MoveNext())
                                        {
                                            if (Convert.ToString(representationElements.Current.RepresentationIdentifier).ToLower() == "body")
                                            {
                                                List<Rhino.Geometry.GeometryBase> geometry = EndPoints.Engine.IFCImport4x3.UnwrapGeometry(representationElements.Current);
                                                if (geometry.Contains(null))
                                                {
                                                    this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} part cannot be constructed and mesh result is null.", site.GlobalId.ToString(), site.EntityLabel));
                                                }
                                                if (geometry != null)
                                                {
                                                    if (transformationToPositionSubElement.IsValid)
                                                    {
                                                        geometry.ForEach(r => r?.Transform(transformationToPositionSubElement));
                                                    }
                                                    geometries.AddRange(geometry);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (geometries != null)
                    {
                        if (geometries != null)
                        {
                            if (!geometries.Any())
                            {
                                this.Messages.Add(String.Format("IfcElement geometry with GUID {0} and entity label {1} cannot be reconstructed or is not implemented.", site.GlobalId.ToString(), site.EntityLabel));
                            }
                        }
                    }


                    if (geometries != null)
                    {
                        if (geometries.Any())
                        {
                            if (this.CreateMesh)
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                // Here the geometry goes into the site's own branch {i;s}, which
                                // is one level shallower than the 2x3 and IFC4 layout.
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_sd);
                            }
                            else
                            {
                                foreach (var element in geometries)
                                {
                                    if (element != null && transformationToCenter.IsValid)
                                    {
                                        element.Transform(transformationToCenter);
                                    }
                                }
                                outSiteGeometry.AppendRange(geometries.Select(p => new GH_Mesh(p as Mesh)).ToList(), path_sd);
                            }
                        }
                    }


                    // Counts facilities within the current site and sets the second path index for
                    // all facility and part trees.
                    int f = 0;

                    // The facilities are taken from the site, so a facility that is not reached
                    // from any site produces no entries here.
                    IEnumerator<Ifc4x3Product.IfcFacility> sfacilities = EndPoints.Engine.IFCImport4x3.GetFacilities(site);
                    while (sfacilities.MoveNext())
                    {
                        //facilities
                        var facility = sfacilities.Current;

                        // The project path variable is reused as the facility branch {i;f}.
                        path_pr = new GH_Path(i, f);

                        // Separate variables keep the facility's property set data apart from the
                        // site lists declared above, which are reused for the parts.
                        List<string> namesFP;
                        List<string> descriptionsFP;
                        List<List<string>> attributes_namesFP;
                        List<List<string>> attributes_valuesFP;
                        List<List<string>> attributes_unitsFP;
                        List<List<string>> attributes_descriptionsFP;

                        IFCImport4x3.UnwrapPropertySets(facility, out namesFP, out descriptionsFP, out attributes_namesFP, out attributes_descriptionsFP, out attributes_valuesFP, out attributes_unitsFP);

                        // Part counter for this facility; it starts at 0 for each facility and is
                        // only advanced in the part loop.
                        int indd = 0;
                        for (int n = 0; n < namesFP.Count; n++)
                        {
                            // The loop index n is used directly as the set position, so a
                            // facility's set name and its attributes share {i;f;n}.
                            GH_Path path_attributes = new GH_Path(i, f, n);

                            outFacilityPSets.Append(new GH_String(namesFP[n]), path_attributes);
                            outFacilityPSetsDescriptions.Append(new GH_String(descriptionsFP[n]), path_attributes);

                            outFacilityAttributesNames.AppendRange(attributes_namesFP[n].Any() ? ConvertToGHString(attributes_namesFP[n]) : new List<GH_String>() { null }, path_attributes);
                            outFacilityAttributesValues.AppendRange(attributes_valuesFP[n].Any() ? ConvertToGHString(attributes_valuesFP[n]) : new List<GH_String>() { null }, path_attributes);
                            outFacilityAttributesUnits.AppendRange(attributes_unitsFP[n].Any() ? ConvertToGHString(attributes_unitsFP[n]) : new List<GH_String>() { null }, path_attributes);
                            outFacilityAttributesDescriptions.AppendRange(attributes_descriptionsFP[n].Any() ? ConvertToGHString(attributes_descriptionsFP[n]) : new List<GH_String>() { null }, path_attributes);
                        }


                        outFacilityTypes.Append(new GH_String(facility.GetType().Name), path_pr);
                        // The predefined type comes from GetPredefinedTypeValue and is stored as a
                        // string at the facility branch, parallel to its type and name.
                        outFacilityPredefinedTypes.Append(new GH_String(facility.GetPredefinedTypeValue()), path_pr);
                        outFacilityTypesNames.Append(new GH_String(facility.Name), path_pr);



                        IEnumerator<Ifc4x3Product.IfcFacilityPart> parts = EndPoints.Engine.IFCImport4x3.GetFacilityParts(facility);
                        while (parts.MoveNext())
                        {

                            // Part branch {project;facility;part} for type, predefined type and
                            // name.
                            GH_Path path_prt = new GH_Path(i, f, indd);

                            var part = parts.Current;
                            outFacilityPartsTypes.Append(new GH_String(part.GetType().Name), path_prt);
                            outFacilityPartsPredefinedTypes.Append(new GH_String(part.GetPredefinedTypeValue()), path_prt);
                            outFacilityPartsNames.Append(new GH_String(part.Name), path_prt);

                            // Reuses the site's out variables; the site values have already been
                            // copied into the trees, so overwriting them is harmless.
                            IFCImport4x3.UnwrapPropertySets(part, out names, out descriptions, out attributes_names, out attributes_descriptions, out attributes_values, out attributes_units);
                            int ind1 = 0;
                            for (int n = 0; n < names.Count; n++)
                            {
                                // The set index ind1 adds a fourth level, so the attributes of set
                                // 2 of part 1 in facility 0 of project 0 land at {0;0;1;2}.
                                GH_Path path_attributes1 = new GH_Path(i, f, indd, ind1);

                                outFacilityPartsPSets.Append(new GH_String(names[n]), path_attributes1);
                                outFacilityPartsPSetsDescriptions.Append(new GH_String(descriptions[n]), path_attributes1);

                                outFacilityPartsAttributesNames.AppendRange(attributes_names[n].Any() ? ConvertToGHString(attributes_names[n]) : new List<GH_String>() { null }, path_attributes1);
                                outFacilityPartsAttributesValues.AppendRange(attributes_values[n].Any() ? ConvertToGHString(attributes_values[n]) : new List<GH_String>() { null }, path_attributes1);
                                outFacilityPartsAttributesUnits.AppendRange(attributes_units[n].Any() ? ConvertToGHString(attributes_units[n]) : new List<GH_String>() { null }, path_attributes1);
                                outFacilityPartsAttributesDescriptions.AppendRange(attributes_descriptions[n].Any() ? ConvertToGHString(attributes_descriptions[n]) : new List<GH_String>() { null }, path_attributes1);

                                ind1 += 1;
                            }

                            indd += 1;
                        }

                        f += 1;
                    }

                    s += 1;
                }

                ++i;
            }
        }
        #endregion

        /// <summary>
        /// Returning null leaves the component without a custom icon bitmap.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Wraps each string in a GH_String and keeps the input order; a null sequence gives an
        /// empty list rather than throwing. Callers guard against empty input themselves and
        /// substitute a single null item.
        /// </summary>
        protected List<GH_String> ConvertToGHString(IEnumerable<string> strings)
        {
            if (strings == null)
            {
                return new List<GH_String> ();
            }
            else
            {
                return strings.Select(p => new GH_String(p)).ToList();
            }
        }
        /// <summary>
        /// Grasshopper stores this GUID in saved definitions to find the component type again, so
        /// changing it would leave existing files unable to match their placed instances.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("C699A266-00A5-4ECB-B7E7-BF7FB51C1D58"); }
        }
        /// <summary>
        /// A hidden exposure keeps the component off the toolbar panels.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    }
}

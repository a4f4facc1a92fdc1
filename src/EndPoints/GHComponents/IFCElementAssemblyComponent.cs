/*
 * Builds IFC element assemblies from Grasshopper data trees inside a licence-gated component.
 * SolveInstance reads the 21 inputs by the same indices that RegisterInputParams assigns and turns
 * the facility-type text into an enum. It then creates one IFCElemAssembly for each branch path of
 * the geometry tree. Assembly-level fields come from the first item on the matching path of other
 * trees. Per-element lists come from items by index, and per-element UDAs come from the deeper
 * path made by appending the element index. Fallback values add warnings to a shared list, and
 * those warnings are raised only after the output is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EndPoints.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using EndPoints.Common;
using EndPoints.Engine;
using System.Runtime.ConstrainedExecution;
using System.Linq;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Each component must @eq.inherit from GH_Component
    /// </summary>
    public class IFCElementAssembly : GH_Component
    {
        /// <summary>
        /// Basic component constructor
        /// </summary>
        public IFCElementAssembly()
          : base("IFCElementAssembly", "IFCElementAssembly",
              "Create element assembly class ready for export to IFC.",
              "EndPoints", "IFC")
        { }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each input's position is the index SolveInstance passes to DA.GetData/GetDataTree,
            // so reordering, inserting or removing a line here means changing the matching read
            // there. Every input except geometry is optional.
            pManager[pManager.AddTextParameter("Facility type", "FacilityType", "Facility type (building, bridge, marine, rail or road).", GH_ParamAccess.item)].Optional = true;//0
            pManager[pManager.AddTextParameter("Facility part name", "FacilityPartName", "Facility part name.", GH_ParamAccess.tree)].Optional = true; //1
            pManager[pManager.AddTextParameter("Facility part type", "FacilityPartType", "Facility part type.", GH_ParamAccess.tree)].Optional = true; //2
            pManager[pManager.AddTextParameter("Element assembly name", "ElementAssemblyName", "Element assembly name.", GH_ParamAccess.tree)].Optional = true; //3
            // Geometry is the only required input, and its tree paths decide how many assemblies
            // are built and which paths are looked up in every other tree.
            pManager.AddGeometryParameter("Geometry elements", "Geometry", "Geometry element.", GH_ParamAccess.tree); //4
            pManager[pManager.AddColourParameter("Colours", "Colours", "Colours", GH_ParamAccess.tree)].Optional = true; //5
            pManager[pManager.AddTextParameter("Element names", "ElementNames", "Element names.", GH_ParamAccess.tree)].Optional = true; //6
            pManager[pManager.AddTextParameter("Element material", "ElementMaterials", "Element materials.", GH_ParamAccess.tree)].Optional = true; //7
            pManager[pManager.AddTextParameter("IFC Element types", "IFCElementTypes", "IFCElementTypes.", GH_ParamAccess.tree)].Optional = true; //8
            pManager[pManager.AddTextParameter("IFC Elements predefined types ", "IFCElementPredefinedTypes", "Element predefined types.", GH_ParamAccess.tree)].Optional = true; //9
            pManager[pManager.AddTextParameter("UDA keys", "UDAKeys", "UDA keys.", GH_ParamAccess.tree)].Optional = true; //10
            pManager[pManager.AddTextParameter("UDA values", "UDAValues", "UDA values.", GH_ParamAccess.tree)].Optional = true; //11
            pManager[pManager.AddTextParameter("UDA property sets", "UDAPSets", "UDA property sets.", GH_ParamAccess.tree)].Optional = true; //12
            pManager[pManager.AddTextParameter("UDA IFC types", "UDAIFCTypes", "UDA IFC types.", GH_ParamAccess.tree)].Optional = true; //13
            pManager[pManager.AddTextParameter("Groups", "IFCGroups", "Group names.", GH_ParamAccess.tree)].Optional = true; //14
            pManager[pManager.AddTextParameter("System", "IFCSystems", "System names.", GH_ParamAccess.tree)].Optional = true; //15
            pManager[pManager.AddTextParameter("Layer", "IFCLayers", "Layers.", GH_ParamAccess.tree)].Optional = true; //16
            pManager[pManager.AddTextParameter("elements UDA keys", "elementsUDAKeys", "elements UDA keys.", GH_ParamAccess.tree)].Optional = true; //17
            pManager[pManager.AddTextParameter("elements UDA values", "elementsUDAValues", "elements UDA values.", GH_ParamAccess.tree)].Optional = true; //18
            pManager[pManager.AddTextParameter("elements UDA property sets", "elementsUDAPSets", "elements UDA property sets.", GH_ParamAccess.tree)].Optional = true; //19
            pManager[pManager.AddTextParameter("elements UDA IFC types", "elementsUDAIFCTypes", "elements UDA IFC types.", GH_ParamAccess.tree)].Optional = true; //20
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The single generic output receives the whole list of assemblies built in
            // SolveInstance.
            pManager.AddGenericParameter("Element assembly", "ElementAssembly", "Element assembly.", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When the licence flag is false, nothing is read or output, and only an error message
            // is raised.
            if (CommonVariables.license)//License check
            {
                //Inputs
                GH_Structure<IGH_GeometricGoo> ghTree_geometricGooElements = new GH_Structure<IGH_GeometricGoo>();
                // The optional trees start as null, and every later read checks for null and
                // PathExists before touching a branch, so a missing input never stops the build.
                GH_Structure<GH_Colour> ghTree_elementsColour = null;
                GH_Structure<GH_String> ghTree_elementsName = null;
                GH_Structure<GH_String> ghTree_elementsIFCType = null;
                GH_Structure<GH_String> ghTree_elementPredefinedTypes = null;
                GH_Structure<GH_String> ghTree_UDAKeys = null;
                GH_Structure<GH_String> ghTree_UDAValues = null;
                GH_Structure<GH_String> ghTree_UDAPsets = null;
                GH_Structure<GH_String> ghTree_UDAIFCTypes = null;
                GH_Structure<GH_String> ghTree_elementsMaterials = null;
                GH_Structure<GH_String> ghTree_groups = null;
                GH_Structure<GH_String> ghTree_systems = null;
                GH_Structure<GH_String> ghTree_layers = null;
                // Stays null when nothing is supplied on input 0; the not_defined case below
                // checks for null before calling ToLower on it.
                string facilityType_ = null;
                GH_Structure<GH_String> ghTree_facilityPart = null;
                GH_Structure<GH_String> ghTree_facilityPartType = null;
                GH_Structure<GH_String> ghTree_elementsNames = null;
                GH_Structure<GH_String> ghTree_elementsUDAKeys = null;
                GH_Structure<GH_String> ghTree_elementsUDAValues = null;
                GH_Structure<GH_String> ghTree_elementsUDAPSets = null;
                GH_Structure<GH_String> ghTree_elementsUDAIFCTypes = null;

                //Input variables
                int inputVariables = 0;
                // inputVariables is incremented after each read, so the read order here must
                // follow the registration order exactly; the trailing numbers mirror the input
                // indices.
                DA.GetData(inputVariables, ref facilityType_);//0
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_facilityPart);//1
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_facilityPartType);//2
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsNames);//3
                inputVariables++;
                // Without geometry the method returns before setting any output or raising any
                // warning.
                if (!DA.GetDataTree(inputVariables, out ghTree_geometricGooElements)) { return; } //4
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsColour); //5
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsName); //6
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsMaterials); //7
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsIFCType); //8
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementPredefinedTypes); //9
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_UDAKeys); //10
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_UDAValues); //11
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_UDAPsets); //12
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_UDAIFCTypes); //13
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_groups); //14
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_systems); //15
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_layers); //16
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsUDAKeys); //17
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsUDAValues); //18
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsUDAPSets); //19
                inputVariables++;
                DA.GetDataTree(inputVariables, out ghTree_elementsUDAIFCTypes); //20
                inputVariables++;
                
                // Holds one assembly per path of the geometry tree, in the order of that tree's
                // Paths collection.
                List<IFCElemAssembly> ifcIfcElementAssemblies = new List<IFCElemAssembly>();

                //Collect comonents messages
                List<string> messages = new List<string>();

                // The raw text is kept in facilityType_ because the not_defined case inspects it
                // again to decide whether to warn.
                Enumerations.IfcFacilities facilityType = Enumerations.FacilityType(facilityType_);

                //Construct
                foreach (GH_Path ghPath in ghTree_geometricGooElements.Paths)
                {
                    // All trees are matched by identical GH_Path. For example, geometry on {0;1}
                    // takes its assembly name, layer, group and system from the {0;1} branches of
                    // those trees.
                    IFCElemAssembly ifcElementAssembly = new IFCElemAssembly();

                    // Building and not_defined set only the facility part name. Bridge, marine,
                    // road and railway also set the part type. An enum value with no case here
                    // leaves _FacilityType at whatever IFCElemAssembly sets by default.
                    switch (facilityType)
                    {
                        case Common.Enumerations.IfcFacilities.building:
                            {
                                ifcElementAssembly._FacilityType = facilityType;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    // Only item 0 of the part-name branch is used; any further
                                    // items on that path are ignored.
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                }
                                break;
                            }
                        // The part type is read only inside the part-name check, so a part type
                        // supplied on a path with no part name is dropped.
                        case Common.Enumerations.IfcFacilities.bridge:
                            {
                                ifcElementAssembly._FacilityType = facilityType;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                    // Same nested rule as the other infrastructure cases: the part
                                    // type needs the part name on the same path.
                                    if (ghTree_facilityPartType != null && ghTree_facilityPartType.PathExists(ghPath))
                                    {
                                        ifcElementAssembly._AssemblyFacilityPartType = ConvertGH.GetString(ghTree_facilityPartType.get_DataItem(ghPath, 0));
                                    }
                                }
                                break;
                            }
                        // Handled identically to bridge.
                        case Common.Enumerations.IfcFacilities.marine:
                            {
                                ifcElementAssembly._FacilityType = facilityType;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                    if (ghTree_facilityPartType != null && ghTree_facilityPartType.PathExists(ghPath))
                                    {
                                        ifcElementAssembly._AssemblyFacilityPartType = ConvertGH.GetString(ghTree_facilityPartType.get_DataItem(ghPath, 0));
                                    }
                                }
                                break;
                            }
                        // Handled identically to bridge.
                        case Common.Enumerations.IfcFacilities.road:
                            {
                                ifcElementAssembly._FacilityType = facilityType;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                    if (ghTree_facilityPartType != null && ghTree_facilityPartType.PathExists(ghPath))
                                    {
                                        ifcElementAssembly._AssemblyFacilityPartType = ConvertGH.GetString(ghTree_facilityPartType.get_DataItem(ghPath, 0));
                                    }
                                }
                                break;
                            }
                        // Handled identically to bridge.
                        case Common.Enumerations.IfcFacilities.railway:
                            {
                                ifcElementAssembly._FacilityType = facilityType;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                    if (ghTree_facilityPartType != null && ghTree_facilityPartType.PathExists(ghPath))
                                    {
                                        ifcElementAssembly._AssemblyFacilityPartType = ConvertGH.GetString(ghTree_facilityPartType.get_DataItem(ghPath, 0));
                                    }
                                }
                                break;
                            }
                        // The "common" text is treated as an intended general facility and raises
                        // no warning. Null or any other text that maps here adds the warning once
                        // for every geometry path.
                        case Common.Enumerations.IfcFacilities.not_defined:
                            {
                                // The null test comes first so that short-circuiting keeps ToLower
                                // from running on null. The comparison is case-insensitive, so
                                // "Common" also passes silently.
                                if (facilityType_ == null || facilityType_.ToLower() != ("common")) {
                                    messages.Add("Unknown or missing facility type. Type was changed to general facility automatically. Check FacilityType input and use IFCFacilityTypes component for facility type selection.");
                                }
                                // The facility type is set explicitly here, as the other cases do,
                                // so that the assembly carries not_defined whether or not the
                                // warning was raised.
                                ifcElementAssembly._FacilityType = Common.Enumerations.IfcFacilities.not_defined;
                                if (ghTree_facilityPart != null && ghTree_facilityPart.PathExists(ghPath))
                                {
                                    ifcElementAssembly._AssemblyFacilityPartName = ConvertGH.GetString(ghTree_facilityPart.get_DataItem(ghPath, 0));
                                }
                                break;
                            }
                    }

                    // The tree read from input 3 (Element assembly name) supplies the assembly's
                    // own name, not the element names, which come from input 6.
                    if (ghTree_elementsNames != null && ghTree_elementsNames.PathExists(ghPath))
                    {
                        ifcElementAssembly._AssemblyName = ConvertGH.GetString(ghTree_elementsNames.get_DataItem(ghPath, 0));
                    }
                    // Layer, group and system each use only the first item on the matching path
                    // and stay unset when their path is absent.
                    if (ghTree_layers != null && ghTree_layers.PathExists(ghPath))
                    {
                        ifcElementAssembly._AssemblyLayer = ConvertGH.GetString(ghTree_layers.get_DataItem(ghPath, 0));
                    }
                    if (ghTree_groups != null && ghTree_groups.PathExists(ghPath))
                    {
                        ifcElementAssembly._AssemblyGroup = ConvertGH.GetString(ghTree_groups.get_DataItem(ghPath, 0));
                    }
                    if (ghTree_systems != null && ghTree_systems.PathExists(ghPath))
                    {
                        ifcElementAssembly._AssemblySystem = ConvertGH.GetString(ghTree_systems.get_DataItem(ghPath, 0));
                    }

                    //Go through elements of assembly
                    for (int i = 0; i < ghTree_geometricGooElements.get_Branch(ghPath).Count; i++)
                    {
                        //Geometry
                        if (ghTree_geometricGooElements != null && ghTree_geometricGooElements.PathExists(ghPath))
                        {
                            // Because i runs over this same branch, the index test always holds,
                            // and each geometry item is converted in order through
                            // ConvertGH.GetMesh.
                            ifcElementAssembly._ElementsGeometry.Add((ghTree_geometricGooElements.get_Branch(ghPath).Count - 1 >= i) ? ConvertGH.GetMesh(ghTree_geometricGooElements.get_DataItem(ghPath, i)) : ConvertGH.GetMesh(ghTree_geometricGooElements.get_DataItem(ghPath, (ghTree_geometricGooElements.get_Branch(ghPath).Count - 1))));
                        }

                        //Colour
                        if (ghTree_elementsColour != null && ghTree_elementsColour.PathExists(ghPath))
                        {
                            // A short colour branch repeats its last colour. For example, 3
                            // geometries with 1 colour give [c0, c0, c0]. With no colour path,
                            // nothing is added, so _ElementsColor can be shorter than
                            // _ElementsGeometry.
                            ifcElementAssembly._ElementsColor.Add((ghTree_elementsColour.get_Branch(ghPath).Count - 1 >= i) ? ConvertGH.GetColor(ghTree_elementsColour.get_DataItem(ghPath, i)) : ConvertGH.GetColor(ghTree_elementsColour.get_DataItem(ghPath, (ghTree_elementsColour.get_Branch(ghPath).Count - 1))));
                        }

                        //Name
                        if (ghTree_elementsName != null && ghTree_elementsName.PathExists(ghPath))
                        {
                            // A short name branch pads with "Value_not_defined" and raises no
                            // warning. For example, 3 geometries with 2 names give a third name of
                            // "Value_not_defined". With no name path, the list gets no entry.
                            ifcElementAssembly._ElementsNames.Add((ghTree_elementsName.get_Branch(ghPath).Count - 1 >= i) ? ConvertGH.GetString(ghTree_elementsName.get_DataItem(ghPath, i)) : "Value_not_defined");
                        }

                        //Material
                        if (ghTree_elementsMaterials != null && ghTree_elementsMaterials.PathExists(ghPath))
                        {
                            // Materials follow the same padding rule as names.
                            ifcElementAssembly._ElementsMaterials.Add((ghTree_elementsMaterials.get_Branch(ghPath).Count - 1 >= i) ? ConvertGH.GetString(ghTree_elementsMaterials.get_DataItem(ghPath, i)) : "Value_not_defined");
                        }

                        //IFC types
                        if (ghTree_elementsIFCType != null && ghTree_elementsIFCType.PathExists(ghPath))
                        {
                            // Unlike colour, name and material, the type list always gets one
                            // entry per element: the given type, or "ifcmember" with a warning
                            // when the branch is short or the path is missing.
                            if (ghTree_elementsIFCType.get_Branch(ghPath).Count - 1 >= i)
                            {
                                ifcElementAssembly._ElementsIFCTypes.Add(ConvertGH.GetString(ghTree_elementsIFCType.get_DataItem(ghPath, i)));
                            }
                            else
                            {
                                ifcElementAssembly._ElementsIFCTypes.Add("ifcmember");
                                messages.Add("Some assembly members does not have defined type. 'ifcmember' was used.");
                            } 
                        }
                        else
                        {
                            ifcElementAssembly._ElementsIFCTypes.Add("ifcmember");
                            messages.Add("Some assembly members does not have defined type. 'ifcmember' was used.");
                        }

                        //Predefined types
                        if (ghTree_elementPredefinedTypes != null && ghTree_elementPredefinedTypes.PathExists(ghPath))
                        {
                            // Predefined types likewise always get one entry per element, falling
                            // back to "Not_defined" with a warning.
                            if (ghTree_elementPredefinedTypes.get_Branch(ghPath).Count - 1 >= i)
                            {
                                ifcElementAssembly._ElementsIFCPredefinedTypes.Add(ConvertGH.GetString(ghTree_elementPredefinedTypes.get_DataItem(ghPath, i)));
                            }
                            else
                            {
                                ifcElementAssembly._ElementsIFCPredefinedTypes.Add("Not_defined");
                                messages.Add("Some assembly members does not have defined type. 'Not_defined' was used.");
                            }
                        }
                        else
                        {
                            ifcElementAssembly._ElementsIFCPredefinedTypes.Add("Not_defined");
                            messages.Add("Some assembly members does not have predefined type. 'Not_defined' was used.");
                        }

                        //UDAs
                        GH_Path specificPath = ghPath.AppendElement(i);

                        // Per-element UDA trees sit one level deeper than the assembly path. For
                        // example, element 2 of path {0;1} is looked up at {0;1;2}. Each of the
                        // four UDA lists receives exactly one entry per element, an empty list
                        // when data is missing, so index i lines up with the geometry.
                        if (ghTree_elementsUDAPSets != null && ghTree_elementsUDAPSets.PathExists(specificPath))
                        {
                            // When the branch is not a List<GH_String>, the as-cast yields null
                            // and the element gets an empty list plus a warning, the same result
                            // as a missing path.
                            var branch = ghTree_elementsUDAPSets.get_Branch(specificPath) as List<GH_String>;
                            if (branch != null)
                            {
                                // Items are converted in branch order. Nothing here checks that
                                // the property-set, key, value and type lists of one element have
                                // equal lengths.
                                ifcElementAssembly._ElementsUDAPSets.Add(branch.Select(s => ConvertGH.GetString(s)).ToList());
                            }
                            else
                            {
                                ifcElementAssembly._ElementsUDAPSets.Add(new List<string>());
                                messages.Add("Some assembly element does not have  defined property sets.");
                            }
                        }
                        else
                        {
                            ifcElementAssembly._ElementsUDAPSets.Add(new List<string>());
                            messages.Add("Some assembly element does not have  defined property sets.");
                        }

                        // Keys follow the same pattern on the same element sub-path.
                        if (ghTree_elementsUDAKeys != null && ghTree_elementsUDAKeys.PathExists(specificPath))
                        {
                            var branch = ghTree_elementsUDAKeys.get_Branch(specificPath) as List<GH_String>;
                            if (branch != null)
                            {
                                ifcElementAssembly._ElementsUDAKeys.Add(branch.Select(s => ConvertGH.GetString(s)).ToList());
                            }
                            else
                            {
                                ifcElementAssembly._ElementsUDAKeys.Add(new List<string>());
                                messages.Add("Some assembly element does not have defined UDA keys.");
                            }
                        }
                        else
                        {
                            ifcElementAssembly._ElementsUDAKeys.Add(new List<string>());
                            messages.Add("Some assembly element does not have defined UDA keys.");
                        }

                        // Values follow the same pattern on the same element sub-path.
                        if (ghTree_elementsUDAValues != null && ghTree_elementsUDAValues.PathExists(specificPath))
                        {
                            var branch = ghTree_elementsUDAValues.get_Branch(specificPath) as List<GH_String>;
                            if (branch != null)
                            {
                                ifcElementAssembly._ElementsUDAValues.Add(branch.Select(s => ConvertGH.GetString(s)).ToList());
                            }
                            else
                            {
                                ifcElementAssembly._ElementsUDAValues.Add(new List<string>());
                                messages.Add("Some assembly element does not have defined UDA values.");
                            }
                        }
                        else
                        {
                            ifcElementAssembly._ElementsUDAValues.Add(new List<string>());
                            messages.Add("Some assembly element does not have defined UDA values.");
                        }

                        // UDA IFC types follow the same pattern on the same element sub-path.
                        if (ghTree_elementsUDAIFCTypes != null && ghTree_elementsUDAIFCTypes.PathExists(specificPath))
                        {
                            var branch = ghTree_elementsUDAIFCTypes.get_Branch(specificPath) as List<GH_String>;
                            if (branch != null)
                            {
                                ifcElementAssembly._ElementsUDAIFCTypes.Add(branch.Select(s => ConvertGH.GetString(s)).ToList());
                            }
                            else
                            {
                                ifcElementAssembly._ElementsUDAIFCTypes.Add(new List<string>());
                                messages.Add("Some assembly element does not have defined UDA IFC types.");
                            }
                        }
                        else
                        {
                            ifcElementAssembly._ElementsUDAIFCTypes.Add(new List<string>());
                            messages.Add("Some assembly element does not have defined UDA IFC types.");
                        }
                    }

                    // Assembly-level UDAs are built only when a keys branch exists on this path.
                    // Otherwise _AssemblyUDAs is never assigned and keeps its default. Keys drive
                    // the loop, so extra values, types or property sets beyond the key count are
                    // ignored.
                    if (ghTree_UDAKeys != null && ghTree_UDAKeys.PathExists(ghPath))
                    {
                        // Groups UDAs by property-set name. Each entry is a list of [ifcType, key,
                        // value] triples in key order.
                        Dictionary<string, IEnumerable<string[]>> newUDAColl = new Dictionary<string, IEnumerable<string[]>>();
                        for (int i = 0; i < ghTree_UDAKeys.get_Branch(ghPath).Count; i++)
                        {
                            string UDAKey = ConvertGH.GetString(ghTree_UDAKeys.get_DataItem(ghPath, i));
                            string UDAValue = "Value_not_defined";
                            if (ghTree_UDAValues != null && ghTree_UDAValues.PathExists(ghPath))
                            {
                                // A value is taken only when the values branch has an item at
                                // index i. A supplied value that is literally "Value_not_defined"
                                // also triggers the warning, because the test compares the
                                // resulting text.
                                UDAValue = (ghTree_UDAValues.get_Branch(ghPath).Count > i) ? ConvertGH.GetString(ghTree_UDAValues.get_DataItem(ghPath, i)) : "Value_not_defined";
                                if (UDAValue == "Value_not_defined")
                                {
                                    messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                }
                            }
                            else
                            {
                                messages.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                            }

                            // Types default to "ifclabel" when the branch is missing or shorter
                            // than the key list. The warning is based on branch length, not on the
                            // text.
                            string UDAIFCType = "ifclabel";
                            if (ghTree_UDAIFCTypes != null && ghTree_UDAIFCTypes.PathExists(ghPath))
                            {
                                UDAIFCType = (ghTree_UDAIFCTypes.get_Branch(ghPath).Count > i) ? ConvertGH.GetString(ghTree_UDAIFCTypes.get_DataItem(ghPath, i)) : "ifclabel";
                                if (ghTree_UDAIFCTypes.get_Branch(ghPath).Count <= i)
                                {
                                    messages.Add("Some UDAs does not have defined type. 'ifclabel' was used.");
                                }
                            }
                            else
                            {
                                messages.Add("Some UDAs does not have defined type. 'ifclabel' was used.");
                            }

                            // The warning fires whenever the resolved set name equals
                            // "Not_defined", whether it came from a missing tree, a short branch
                            // or that literal text. All such keys land together in one
                            // "Not_defined" set.
                            string UDAPSet = "Not_defined";
                            if(ghTree_UDAPsets != null && ghTree_UDAPsets.PathExists(ghPath)) {
                                UDAPSet = (ghTree_UDAPsets.get_Branch(ghPath).Count > i) ? ConvertGH.GetString(ghTree_UDAPsets.get_DataItem(ghPath, i)) : "Not_defined";
                            }
                            if (UDAPSet == "Not_defined")
                            {
                                messages.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                            }
                            // For example, keys [A, B, C] with property sets [P1, P1] put A and B
                            // under P1 and C under "Not_defined". The cast back to List<string[]>
                            // holds because the else branch only ever stores List<string[]>
                            // values.
                            if (newUDAColl.ContainsKey(UDAPSet))
                            {
                                (newUDAColl[UDAPSet] as List<string[]>).Add(new string[] { UDAIFCType, UDAKey, UDAValue });
                            }
                            else
                            {
                                newUDAColl[UDAPSet] = new List<string[]>
                                {
                                    new string[]{ UDAIFCType, UDAKey, UDAValue }
                                };
                            }
                        }
                        // Replaces any previous collection on this assembly with the freshly
                        // grouped one.
                        ifcElementAssembly._AssemblyUDAs = newUDAColl;
                    }
                    // Every geometry path yields an assembly, even one with no names, UDAs or
                    // facility part.
                    ifcIfcElementAssemblies.Add(ifcElementAssembly);
                }

                //Return the results
                DA.SetDataList(0, ifcIfcElementAssemblies);
                // Warnings are raised after the output is set. The list is not de-duplicated, so
                // one condition can produce the same text once per element or per path.
                foreach (string m in messages)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, m);

            }
            else//No license
            {
                // No output is set in this branch, so downstream components receive nothing.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }
        /// <summary>
        /// Sets component exposure.
        /// </summary>
        public override GH_Exposure Exposure
        {
            // Places the component in the fourth exposure group of its tab.
            get { return GH_Exposure.quarternary; }
        }
        /// <summary>
        /// Sets component icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Returns the embedded bitmap resource that has the component's name.
                return Resources.IFCElementAssembly;
            }
        }
        /// <summary>
        /// Sets component Guid.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper identifies a saved component instance by this Guid, so changing it would
            // stop existing definitions from resolving to this component.
            get { return new Guid("B7AEAEA1-E341-458F-B558-E49624450BF3"); }
        }
    }
}

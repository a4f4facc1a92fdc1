/*
 * Builds one element assembly object per branch path of the geometry input tree and outputs them
 * as a list for later IFC export. SolveInstance reads nine data trees and walks the geometry
 * paths. Each other tree is looked up under the same path as the geometry branch. For each path it
 * takes a storey name and a layer from the first item, and builds parallel per-item lists of
 * meshes, colours and IFC type strings. It groups user-defined attribute triples by property set
 * name into a dictionary. Warnings are gathered during the walk and emitted after the output is
 * set, and the whole solve is skipped with an error when the license flag is off.
 */
using EndPoints.Common;
using EndPoints.Engine;
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Grasshopper component whose work is all in SolveInstance; it keeps no state between solves.
    /// </summary>
    public class IFCElementAssembly_1_2_2_OBSOLETE : GH_Component
    {

        /// <summary>
        /// Arguments are name, nickname, description, tab "EndPoints" and panel "IFC".
        /// </summary>
        public IFCElementAssembly_1_2_2_OBSOLETE() : base("IFCElementAssembly", "IFCElementAssembly", "Create element assembly class ready for exporot to IFC.", "EndPoints", "IFC")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each Add call returns the new parameter's index, which is used to reach it in
            // Params.Input and mark it optional; input indices 0 to 8 here must match the
            // GetDataTree indices in SolveInstance.
            Params.Input[pManager.AddTextParameter("Building storey names", "BuildingStorey", "Building storey names", GH_ParamAccess.tree)].Optional = true;
            // The geometry input is the only one not marked optional, so the component only solves
            // once geometry is connected.
            pManager.AddGeometryParameter("Geometry elements", "Geometry", "Geometry element", GH_ParamAccess.tree);
            Params.Input[pManager.AddColourParameter("Colours", "Colours", "Colours", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("IFC Element types", "IFCElementTypes", "IFCElementTypes", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("UDA keys", "UDAKeys", "UDA keys", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("UDA values", "UDAValues", "UDA values", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("UDA property sets", "UDAPSets", "UDA property sets", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("UDA IFC types", "UDAIFCTypes", "UDA IFC types", GH_ParamAccess.tree)].Optional = true;
            Params.Input[pManager.AddTextParameter("Layers", "IFCLayers", "Layers", GH_ParamAccess.tree)].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // A single output slot that receives the whole assemblies list.
            pManager.AddGenericParameter("Element assembly", "Element assembly", "Element assembly", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Every step of the solve is gated on this shared flag; when it is false, no output is
            // set and only an error message is added.
            if(CommonVariables.license)
            {
                // These empty trees are replaced by the out arguments of GetDataTree below.
                var levelNestNames = new GH_Structure<GH_String>();
                GH_Structure<IGH_GeometricGoo> geo = new GH_Structure<IGH_GeometricGoo>();
                var col = new GH_Structure<GH_Colour>();
                var _ifcElementTypes = new GH_Structure<GH_String>();
                var _ifcUDAKeys = new GH_Structure<GH_String>();
                var _ifcUDAValues = new GH_Structure<GH_String>();
                var _ifcUDAPSet = new GH_Structure<GH_String>();
                var _ifcUDAIfcTypes = new GH_Structure<GH_String>();
                var _ifcLayers = new GH_Structure<GH_String>();
                //Get data
                DA.GetDataTree(0, out levelNestNames);
                // A failed read of the geometry tree ends the solve before any assembly is built;
                // failed reads of the optional trees are not checked.
                if(!DA.GetDataTree(1, out geo))
                    return;
                DA.GetDataTree(2, out col);
                DA.GetDataTree(3, out _ifcElementTypes);
                DA.GetDataTree(4, out _ifcUDAKeys);
                DA.GetDataTree(5, out _ifcUDAValues);
                DA.GetDataTree(6, out _ifcUDAPSet);
                DA.GetDataTree(7, out _ifcUDAIfcTypes);
                DA.GetDataTree(8, out _ifcLayers);

                List<IFCElemAssembly> assemblies = new List<IFCElemAssembly>();
                // Warning texts accumulate here across all paths and items, so the same sentence
                // can appear many times.
                List<string> toaddRum = new List<string>();
                // One assembly per geometry path; the other trees contribute data only where they
                // contain exactly the same path, e.g. geometry at {0;1} pairs only with colours at
                // {0;1}.
                foreach (GH_Path elemAssPath in geo.Paths)
                {
                    //Create new class
                    IFCElemAssembly elemAssembly = new IFCElemAssembly();

                    //Set assembly FPA
                    if (levelNestNames != null)
                    {
                        // Only item 0 of the storey branch is used, so extra names in that branch
                        // are ignored.
                        if (levelNestNames.PathExists(elemAssPath))
                        {
                            elemAssembly._AssemblyFacilityPartName = ConvertGH.GetString(levelNestNames.get_DataItem(elemAssPath, 0));
                        }
                    }

                    //Set layer
                    if (_ifcLayers != null)
                    {
                        if (_ifcLayers.PathExists(elemAssPath))
                        {
                            // As with the storey name, only the first layer string in the matching
                            // branch is read.
                            elemAssembly._AssemblyLayer = ConvertGH.GetString(_ifcLayers.get_DataItem(elemAssPath, 0));
                        }
                    }

                    //Set geometry, colour and ifc element type
                    for (int i = 0; i < geo.get_Branch(elemAssPath).Count; i++)
                    {
                        //Geomerty
                        if (geo != null)
                        {
                            // Meshes are added in the same order as the branch items, so index i
                            // in the geometry, colour and type lists refers to the same element.
                            if (geo.PathExists(elemAssPath))
                            {
                                //Convert geometry Goo to mesh
                                if(geo.get_Branch(elemAssPath).Count -1 >= i)
                                    elemAssembly._ElementsGeometry.Add(ConvertGH.GetMesh(geo.get_DataItem(elemAssPath, i)));
                                else
                                    elemAssembly._ElementsGeometry.Add(ConvertGH.GetMesh(geo.get_DataItem(elemAssPath, geo.get_Branch(elemAssPath).Count - 1)));
                            }
                        }
                        //IFC colour
                        if (col != null)
                        {
                            if (col.PathExists(elemAssPath))
                            {
                                // A shorter colour branch reuses its last colour; e.g. three
                                // geometries with one colour give that colour at indices 0, 1 and
                                // 2.
                                if (col.get_Branch(elemAssPath).Count-1 >= i)
                                    elemAssembly._ElementsColor.Add(ConvertGH.GetColor(col.get_DataItem(elemAssPath, i)));
                                else
                                    elemAssembly._ElementsColor.Add(ConvertGH.GetColor(col.get_DataItem(elemAssPath, col.get_Branch(elemAssPath).Count - 1)));
                            }
                        }

                        //IFC Element type
                        if (_ifcElementTypes != null && _ifcElementTypes.PathExists(elemAssPath))
                        {
                            // Unlike colours, a shorter type branch does not repeat its last
                            // entry; every item past its end gets "ifcmember". For example, types
                            // [IfcBeam] for three items give IfcBeam, ifcmember, ifcmember.
                            if (_ifcElementTypes.get_Branch(elemAssPath).Count - 1 >= i)
                                elemAssembly._ElementsIFCTypes.Add(ConvertGH.GetString(_ifcElementTypes.get_DataItem(elemAssPath, i)));
                            else
                                elemAssembly._ElementsIFCTypes.Add("ifcmember");

                            // One warning is queued for each item that fell back to the default
                            // type.
                            if (_ifcElementTypes.get_Branch(elemAssPath).Count - 1 < i)
                                toaddRum.Add("Some assembly members does not have defined type. 'ifcmember' was used.");
                        }
                        else
                        {
                            // With no type tree or no matching path, every item of this branch is
                            // typed "ifcmember" and one warning is queued per item.
                            elemAssembly._ElementsIFCTypes.Add("ifcmember");
                            toaddRum.Add("Some assembly members does not have defined type. 'ifcmember' was used.");
                        }
                    }

                    //UDAs
                    if (_ifcUDAKeys != null)
                    {
                        // UDAs are driven by the key branch. Values, types and property set names
                        // are matched to a key by the same index in their own branches under this
                        // path.
                        if (_ifcUDAKeys.PathExists(elemAssPath))
                        {
                            // Maps a property set name to its attributes. Each attribute is stored
                            // as a three-element array in the order type, key, value.
                            Dictionary<string,IEnumerable<string[]>> udaDict = new Dictionary<string, IEnumerable<string[]>>();
                            for (int i = 0; i < _ifcUDAKeys.get_Branch(elemAssPath).Count; i++)
                            {
                                // The key is read for every index, so the key count decides how
                                // many attributes this assembly gets.
                                string ifcUDAKey = ConvertGH.GetString(_ifcUDAKeys.get_DataItem(elemAssPath, i));

                                //Value
                                string ifcUDAValue = "Value_not_defined";
                                // A value string that is literally "Value_not_defined" takes the
                                // same warning path as a missing one.
                                if (_ifcUDAValues != null && _ifcUDAValues.PathExists(elemAssPath))
                                {
                                    if (_ifcUDAValues.get_Branch(elemAssPath).Count > i)
                                        ifcUDAValue = ConvertGH.GetString(_ifcUDAValues.get_DataItem(elemAssPath, i));
                                    else
                                        ifcUDAValue = "Value_not_defined";

                                    //Check null
                                    if (ifcUDAValue == "Value_not_defined")
                                        toaddRum.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                }
                                else
                                {
                                    // When the values tree lacks this path, the default value is
                                    // kept and one warning is queued per key.
                                    toaddRum.Add("Some UDAs does not have defined value. 'Value_not_defined' was used.");
                                }

                                //IFC type
                                string ifcUDAType = "ifclabel";
                                // If "ifclabel" is supplied as the type, the warning at the check
                                // below is still queued.
                                if (_ifcUDAIfcTypes != null && _ifcUDAIfcTypes.PathExists(elemAssPath))
                                {
                                    if (_ifcUDAIfcTypes.get_Branch(elemAssPath).Count > i)
                                        ifcUDAType = ConvertGH.GetString(_ifcUDAIfcTypes.get_DataItem(elemAssPath, i));
                                    else
                                        ifcUDAType = "ifclabel";

                                    if (ifcUDAType == "ifclabel")
                                        toaddRum.Add("Some UDAs does not have defined type. 'ifclabel' was used.");
                                }
                                else
                                {
                                    toaddRum.Add("Some UDAs does not have defined type. 'ifclabel' was used.");
                                }

                                //PSET name
                                string ifcPSetName = "Not_defined";
                                // Missing property set names fall back to "Not_defined"; e.g. keys
                                // [A, B] with sets [P] put A under P and B under "Not_defined". No
                                // warning is raised here; the check below queues it.
                                if (_ifcUDAPSet != null)
                                {
                                    if (_ifcUDAPSet.PathExists(elemAssPath))
                                    {
                                        if (_ifcUDAPSet.get_Branch(elemAssPath).Count > i)
                                            ifcPSetName = ConvertGH.GetString(_ifcUDAPSet.get_DataItem(elemAssPath, i));
                                        else
                                            ifcPSetName = "Not_defined";
                                    }
                                }

                                //Create dict
                                if (udaDict.ContainsKey(ifcPSetName))
                                    (udaDict[ifcPSetName] as List<string[]>).Add(new string[] { ifcUDAType ,ifcUDAKey , ifcUDAValue  });
                                else
                                    udaDict[ifcPSetName] = new List<string[]> { new string[] { ifcUDAType, ifcUDAKey, ifcUDAValue } };

                                // A warning is queued for each attribute stored under
                                // "Not_defined", including names supplied with that exact text.
                                if (ifcPSetName == "Not_defined")
                                    toaddRum.Add("Some UDAs does not have defined property set. 'Not_defined' PSet was created");
                            }
                            //Write to class
                            elemAssembly._AssemblyUDAs = udaDict;
                        }
                    }
                    //Add
                    assemblies.Add(elemAssembly);
                }
                // The list holds one assembly per geometry path, in the order of geo.Paths.
                DA.SetDataList(0, assemblies);

                //RUM
                foreach (var rum in toaddRum)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, rum);
            }
            else
            {
                // Without the license flag, no output is set and this error is the only feedback.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// The icon bitmap comes from the project's embedded resources.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.IFCElementAssembly;

        /// <summary>
        /// Saved definitions locate this component by this GUID, so changing it stops existing
        /// files from resolving it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("54C46CAF-E8FB-4DC4-9FDE-D49D80191273");
    }
}

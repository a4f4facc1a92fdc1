/*
 * Builds 3D road alignment curves from LandXML data. The inputs are alignment names, one branch of
 * profile names per alignment, optional station ranges, a parsed XML object and an optional step;
 * the outputs are Grasshopper data trees. SolveInstance first calls AlignmentData once, which
 * turns matching Alignment elements into Engine.Alignment objects keyed by name, with the
 * requested ProfAlign and ProfSurf profiles attached. It then loops over each name and each
 * profile in its branch and calls Get3DAlignment for that pair. The shared Messages list gathers
 * notes from both stages and is shown as remarks at the end.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using EndPoints.Common;

namespace EndPoints.GHComponents
{
    public class CreateAlig : GH_Component
    {

        /// <summary>
        /// Persists across solves, so it is cleared at the start of each licensed solve; both
        /// AlignmentData and the per-profile loop append to it.
        /// </summary>
        public List<string> Messages = new List<string>();

        public CreateAlig()
          : base("CreateAlignment", "CreateAlignment",
              "Create curve \"alignment\" from XML file.",
              "EndPoints", "LandXML")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The position of a name in this list is used as the branch ordinal into ProfileNames,
            // StartSta and EndSta, not matched by tree path.
            pManager.AddTextParameter("Alignment names", "AlignmentNames", "Names of all alignment in XML file.", GH_ParamAccess.list);
            pManager.AddTextParameter("Profile names", "ProfileNames", "Names of all profiles in XML file.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Start stationing", "StartSta", "Alignment start stationing.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("End stationing", "EndSta", "Alignment end stationing.", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Namespace", "Namespace", "XML Namespace.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Step", "Step", "Step for flowing profile over plan alignment.", GH_ParamAccess.item);

            // These indices follow the registration order above (StartSta, EndSta, Step), so
            // reordering the registrations would change which inputs are optional.
            this.Params.Input[2].Optional = true;
            this.Params.Input[3].Optional = true;
            this.Params.Input[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Every output is written on path {alignment index; profile index}, built in the loop
            // in SolveInstance.
            pManager.AddCurveParameter("Alignment", "Alignment3D", "Alignment as a 3D curve", GH_ParamAccess.tree);
            pManager.AddCurveParameter("Alignment", "AlignmentXY", "Horizontal alignment sections as a 2D curve in XY plane.", GH_ParamAccess.tree);
            pManager.AddCurveParameter("Profile", "Profile", "Vertical alignment sections 2D curves in XZ plane.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Start stationing", "StartSta", "Alignment start stationing.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("End stationing", "EndSta", "Alignment end stationing.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Difference check", "Difference", "Difference between Alignment3D (World XY plane) projection and stationing distance.", GH_ParamAccess.tree);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When the flag is false, no outputs are set and only an error message is raised.
            if(CommonVariables.license)
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                Messages.Clear();

                List<String> alignmentNames = new List<String>();
                GH_Structure<GH_String> profNames = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> startSta = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> endSta = new GH_Structure<GH_Number>();
                GH_ObjectWrapper xmlInfo = null;

                Dictionary<string, EndPoints.Engine.Alignment> alignments = new Dictionary<string, Engine.Alignment>();

                // Stays null when the Step input is not connected and is passed to Get3DAlignment
                // as null.
                double? step = null;

                GH_Structure<GH_Curve> alignment3D = new GH_Structure<GH_Curve>();
                GH_Structure<GH_Curve> alignment2D = new GH_Structure<GH_Curve>();
                GH_Structure<GH_Curve> profiles = new GH_Structure<GH_Curve>();
                GH_Structure<GH_Number> staStart = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> staEnd = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> difCheck = new GH_Structure<GH_Number>();

                if (!DA.GetDataList(0, alignmentNames)) { return; }
                if (!DA.GetDataTree(1, out profNames)) { return; }
                // Station inputs are optional, so their return values are ignored; an unset tree
                // stays empty and every lookup below yields null.
                DA.GetDataTree(2, out startSta);
                DA.GetDataTree(3, out endSta);
                if (!DA.GetData(4, ref xmlInfo)) { return; }
                DA.GetData(5, ref step);

                // The Namespace input is expected to wrap an Engine.XMLInfo; if it holds anything
                // else, no alignments are built and every output tree is empty.
                Engine.XMLInfo _crossCheck = xmlInfo == null ? null : (xmlInfo as Grasshopper.Kernel.Types.GH_Goo<object>).Value as Engine.XMLInfo;

                if(_crossCheck != null)
                {
                    alignments = AlignmentData(alignmentNames, profNames, _crossCheck);
                }
                // Wraps Rhino curves in GH_Curve so a whole list can go through AppendRange on one
                // path.
                Func<List<Curve>, List<GH_Curve>> DeGooCurve = (crvs) =>
                {
                    List<GH_Curve> temp = new List<GH_Curve>();
                    foreach (Curve item in crvs)
                    {
                        temp.Add(new GH_Curve(item));
                    }
                    return temp;
                };
                


                // Names that were not found in the XML, or that have no profile branch at the same
                // ordinal, are skipped here without a message.
                for (int index = 0; index < alignmentNames.Count; index++)
                {
                    string alighmentName = alignmentNames[index];
                    if(alignments.ContainsKey(alighmentName) && profNames.Branches.Count > index)
                    {
                        Engine.Alignment alignment = alignments[alighmentName];
                        for(int i = 0; i < profNames.Branches[index].Count; i++)
                        {
                            // For example, the third profile of the second alignment goes to path
                            // {1;2}.
                            Grasshopper.Kernel.Data.GH_Path pathTemp = new GH_Path(index, i);
                            double? staStartTemp = null;
                            double? staEndTemp = null;
                            // Start and end stations are picked by the same branch ordinal and
                            // item index as the profile name; a missing item leaves the bound null
                            // for Get3DAlignment.
                            if (startSta.Branches.Count > index && startSta.Branches[index].Count > i)
                            {
                                staStartTemp = (startSta.Branches[index][i] as GH_Number).Value; 
                            }
                            if (endSta.Branches.Count > index && endSta.Branches[index].Count > i)
                            {
                                staEndTemp = (endSta.Branches[index][i] as GH_Number).Value;
                            }


                            // A null profile entry produces nothing on its path.
                            if (profNames.Branches[index][i] != null)
                            {
                                double staStartLocal;
                                double staEndLocal;
                                double difLocal;
                                // The out values are only written to outputs when a curve is
                                // returned.
                                Curve _co = alignment.Get3DAlignment((profNames.Branches[index][i] as GH_String).Value, out staStartLocal, out staEndLocal, out difLocal, staStartTemp, staEndTemp, step);

                                // The alignment's message lists are read after each profile call
                                // and appended to the shared Messages list.
                                if (alignment._MessagesHorizontal != null)
                                {
                                    Messages.AddRange(alignment._MessagesHorizontal);
                                }
                                if (alignment._MessagesVertical != null)
                                {
                                    Messages.AddRange(alignment._MessagesVertical);
                                }
                                if (alignment._Messages3D != null)
                                {
                                    Messages.AddRange(alignment._Messages3D);
                                }


                                if (_co != null)
                                {
                                    alignment3D.Append(new GH_Curve(_co), pathTemp);
                                    staStart.Append(new GH_Number(staStartLocal), pathTemp);
                                    staEnd.Append(new GH_Number(staEndLocal), pathTemp);
                                    difCheck.Append(new GH_Number(difLocal), pathTemp);
                                    // Horizontal pieces do not depend on the profile, so they are
                                    // added once per alignment at path {index;0}, and only if the
                                    // first profile produced a 3D curve.
                                    if (i == 0)
                                    {
                                        alignment2D.AppendRange(DeGooCurve(alignment.GetHorizontalAlignments()), pathTemp);
                                    }
                                    profiles.AppendRange(DeGooCurve(alignment.GetVerticalAlignment((profNames.Branches[index][i] as GH_String).Value)), pathTemp);
                                }
                            }
                        }
                    }
                    
                }

                // Output indices follow the order of RegisterOutputParams.
                DA.SetDataTree(0, alignment3D);
                DA.SetDataTree(1,alignment2D);
                DA.SetDataTree(2, profiles);
                DA.SetDataTree(3, staStart);
                DA.SetDataTree(4, staEnd);
                DA.SetDataTree(5, difCheck);

                if(Messages.Count > 0)
                {
                    foreach(string item in Messages)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, item);
                    }
                }


                stopWatch.Stop();
                // Formats seconds to four decimals, so 1.23456 s is shown as "1.2346".
                string elapsedTime = string.Format("{0:0.0000}", stopWatch.Elapsed.TotalSeconds);
                this.Message = string.Format("Done.\nTotal time {0} s", elapsedTime);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");


            }

        }

        /// <summary>
        /// Scans every Alignment element in the namespace and keeps those whose name appears in
        /// alignNames. It creates one Engine.Alignment per name and attaches each ProfAlign or
        /// ProfSurf descendant whose name is listed in the profile branch at that name's position
        /// in alignNames.
        /// </summary>
        private Dictionary<string, EndPoints.Engine.Alignment> AlignmentData(List<String> alignNames, GH_Structure<GH_String> profNames,EndPoints.Engine.XMLInfo info)
        {
            XDocument doc = info._Doc;
            XNamespace civilNameSpace = info._XNamespace;

            // Qualifying with the file's namespace is required; unqualified names would not match
            // LandXML elements that declare a default namespace.
            IEnumerator<XElement> alignments = doc.Descendants(civilNameSpace + "Alignment").GetEnumerator();
            Dictionary<string, EndPoints.Engine.Alignment> alignment = new Dictionary<string, Engine.Alignment>();
            
            int cntAligns = 0;
            while (alignments.MoveNext())
            {
                // The name attribute is read without a namespace, because LandXML attributes are
                // unqualified.
                string nameTemp = alignments.Current.Attribute(XName.Get("name")).Value;
                if (alignNames.Contains(nameTemp))
                {
                    // IndexOf returns the first occurrence, so a name listed twice uses the
                    // profile branch of its first position.
                    int position = alignNames.IndexOf(nameTemp);
                    // If the XML repeats an alignment name, the first element builds the object
                    // and the profiles from later elements are added to that same object.
                    if(!alignment.ContainsKey(nameTemp))
                    {
                        alignment.Add(nameTemp, new Engine.Alignment(alignments.Current, info));
                    }
                    
                    // Descendants searches the whole subtree, so nested ProfAlign and ProfSurf
                    // elements are found at any depth.
                    IEnumerator<XElement> profiles2D = alignments.Current.Descendants(civilNameSpace + "ProfAlign").GetEnumerator();
                    IEnumerator<XElement> profiles3D = alignments.Current.Descendants(civilNameSpace + "ProfSurf").GetEnumerator();


                    while (profiles2D.MoveNext())
                    {
                        string nameProfile = profiles2D.Current.Attribute(XName.Get("name")).Value;
                        if (profNames.Branches.Count > position)
                        {
                            if(GH_StructureContainsString(profNames.get_Branch(position) as List<GH_String>, nameProfile))
                            alignment[nameTemp].AddProfile(new Engine.ProfileAlign(profiles2D.Current));
                        }
                        else
                        {
                            // Added once per profile element, so an alignment with several
                            // profiles and no branch gets this note repeated.
                            Messages.Add("Profile branch for " + nameTemp + " were not found.");
                        }
                    }
                    while (profiles3D.MoveNext())
                    {
                        
                        string nameProfile = profiles3D.Current.Attribute(XName.Get("name")).Value;
                        if (profNames.Branches.Count > position)
                        {
                            if (GH_StructureContainsString(profNames.get_Branch(position) as List<GH_String>, nameProfile))
                                alignment[nameTemp].AddProfile(new Engine.ProfileAlign(profiles3D.Current));
                        }
                        else
                        {
                            Messages.Add("Profile branch for " + nameTemp + " were not found.");
                        }
                    }

                    // Also reached when the branch exists but none of its names match a profile
                    // element of this alignment.
                    if(alignment[nameTemp]._ProfileAligns.Count == 0)
                    {
                        Messages.Add("Profile curves for " + nameTemp + " were not found.");
                    }
                    
                }
                
                cntAligns++;
            }



            return alignment;
        }

        /// <summary>
        /// Compares values in order with ordinal string equality and returns true on the first
        /// match; an empty list returns false.
        /// </summary>
        protected Boolean GH_StructureContainsString(List<GH_String> GHStructure, string value)
        {
            foreach (GH_String item in GHStructure)
            {
                if (item.Value == value)
                {
                    return true;
                }
            }
            return false;
        }

        public override GH_Exposure Exposure
        {
            // Places the component in the third group of the LandXML panel.
            get { return GH_Exposure.tertiary; }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Alignment; }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this GUID to identify the component in saved definitions, so
            // changing it would break existing files.
            get { return new Guid("E2662423-C6AF-4B94-8108-7BCA19C439C5"); }
        }
    }

    
}

/*
 * Reads alignment names, optional start and end stationings and a wrapped XMLInfo, then builds
 * cross-section curves for each requested alignment found in the LandXML document. AlignmentData
 * collects Alignment objects and their XML elements by name. SolveInstance joins each alignment's
 * horizontal geometry into one curve and settles its stationing range. SetSections then loads the
 * alignment's CrossSect elements that fall in that range onto a CrossSections object, whose
 * GetSections and GetSectionsDesign return curves and names keyed by stationing. These are written
 * to six trees with paths {alignment index, section index}, and warnings gathered in Messages are
 * reported at the end.
 */
using EndPoints.Common;
using EndPoints.Engine;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Types.Transforms;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Grasshopper component listed under the EndPoints / LandXML tab; each solve rebuilds every
    /// output tree from the current inputs.
    /// </summary>
    public class CreateCrossSections : GH_Component
    {
        /// <summary>
        /// Collects warning texts for one solve; it is cleared at the start of each licensed solve
        /// and emitted as Warning runtime messages after the outputs are set.
        /// </summary>
        public List<string> Messages = new List<string>();

        /// <summary>
        /// Initializes a new instance of the CreateCrossSections class.
        /// </summary>
        public CreateCrossSections()
          : base("CreateCrossSections", "CreateCrossSections",
              "Create cross-section on alignment from XML file.",
              "EndPoints", "LandXML")
        {
            
        }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The order of this list fixes the index i used in every output path and the index at
            // which the stationing lists are read.
            pManager.AddTextParameter("Alignemnt names", "AlignmentNames", "Names of all alignment in XML file.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Start stationing", "StartSta", "Cross-section start stationing.", GH_ParamAccess.list);
            pManager.AddNumberParameter("End stationing", "EndSta", "Cross-section end stationing.", GH_ParamAccess.list);
            // Expected to wrap an XMLInfo carrying the parsed document and its namespace; any
            // other wrapped value leaves info null below.
            pManager.AddGenericParameter("Namespace", "Namespace", "XML Namespace.", GH_ParamAccess.item);
            // Both stationing lists are optional; for an index past the end of a list, the
            // alignment's own start or end stationing is used instead.
            Params.Input[1].Optional = true;
            Params.Input[2].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // The three trees for the sections share one path layout, so curves, names and
            // stationing for one section sit in the same branch.
            pManager.AddCurveParameter("Cross sections", "CrossSectionsCurves", "Cross-sectrion oriented in alignment.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Section curve names", "SectionCurveNames", "Section curve names.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Section curve stationing", "CrossSectionsStationings", "Cross-sections stationings.", GH_ParamAccess.tree);

            // Design counterparts of the three outputs above, filled with the same {alignment
            // index, section index} path scheme.
            pManager.AddCurveParameter("Design cross sections", "DesignCrossSectionsCurves", "Design cross-sectrion oriented in alignment.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Design section curve names", "DesignSectionCurveNames", "Design section curve names.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Design section curve stationing", "DesignCrossSectionsStationings", "Design cross-sections stationings.", GH_ParamAccess.tree);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The whole solve depends on the license flag; without it only an error message is
            // shown and no outputs are set.
            if (CommonVariables.license)
            {
                // Timing covers reading, building and output, and is shown in the component's
                // message bar.
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                //Read data
                Messages.Clear();
                List<string> alignNames = new List<string>();
                List<double> startStation = new List<double>();
                List<double> endStation = new List<double>();
                GH_ObjectWrapper XNamespace = null;

                // One stationing number, the section names and the section curves go into each
                // branch of these trees.
                GH_Structure<GH_Number> nStationTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> aNameTree = new GH_Structure<GH_String>();
                GH_Structure<GH_Curve> curveTree = new GH_Structure<GH_Curve>();

                GH_Structure<GH_Number> dnStationTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> daNameTree = new GH_Structure<GH_String>();
                GH_Structure<GH_Curve> dCurveTree = new GH_Structure<GH_Curve>();

                // Without names or without the namespace input the solve returns before any output
                // is set; empty stationing lists are accepted.
                if (!DA.GetDataList(0, alignNames)) { return; }
                DA.GetDataList(1, startStation);
                DA.GetDataList(2, endStation);
                if (!DA.GetData(3, ref XNamespace)) { return; }

                // The as-cast yields null when the wrapped value is not an XMLInfo.
                XMLInfo info = (XNamespace == null) ? null : XNamespace.Value as XMLInfo;

                // With a null info this dictionary stays empty, so every requested name ends in
                // the "was not found" warning.
                Dictionary<string, Alignment> alignData = new Dictionary<string, Alignment>();
                List<XElement> XAlignmentElements = new List<XElement>();
                if (info != null) { 
                    alignData = AlignmentData(alignNames, info, out XAlignmentElements); 
                }

                //Create cross sections
                for (int i = 0; i < alignNames.Count; i++)
                {
                    // Names with no matching Alignment element fall through to the warning in the
                    // else branch.
                    if (alignData.ContainsKey(alignNames[i]))
                    {
                        Alignment align = alignData[alignNames[i]];
                        // The alignment is used only when its horizontal segments join into a
                        // single curve; several pieces mean it is skipped with a warning.
                        Curve[] crvs = Curve.JoinCurves(align.GetHorizontalAlignments());
                        if (crvs.Length > 1)
                        {
                            this.Messages.Add(String.Format("Alignment {0} horizontal section could not be joined into one curve. Alignment was skipped", alignNames[i]));
                            continue;
                        }
                        Curve alignCurve = crvs[0];

                        double currentStartStation = 0;
                        double currentEndStation = 0;
                        // Example: names [A, B] with StartSta [10] give A a start of 10 and B the
                        // _StartStationing read from its own alignment.
                        currentStartStation = startStation.Count > i ? startStation[i] : align._StartStationing;
                        currentEndStation = endStation.Count > i ? endStation[i] : align._EndStationing;
                        // A reversed range is swapped rather than rejected: start 200 and end 50
                        // become 50 to 200, with a warning.
                        if (currentStartStation > currentEndStation)
                        {
                            double temp = currentEndStation;
                            currentEndStation = currentStartStation;
                            currentStartStation = temp;
                            this.Messages.Add(String.Format("Alignment {0} start stationing > end stationing. Stationings was switched.", alignNames[i]));
                        }

                        // The alignment's own start stationing and name are passed as well as the
                        // chosen range.
                        CrossSections crossSection = new CrossSections(alignCurve, currentStartStation, currentEndStation, align._StartStationing, align._Name);
                        // AlignmentData stores only the first element per name, so the first
                        // element matching here is the one the Alignment was built from.
                        XElement XAlignmentElement = XAlignmentElements.First(x => x.Attribute(XName.Get("name")).Value == alignNames[i]);
                        // Has to run before GetSections, since it fills _CrossSections, which the
                        // section builders read.
                        SetSections(XAlignmentElement, info, ref crossSection);

                        Dictionary<double, List<string>> sTemp;
                        // sTemp holds the section names under the same stationing keys, and the
                        // loop below looks them up by item.Key.
                        Dictionary<double, List<Curve>> sectionCurves = crossSection.GetSections(info._XNamespace, out sTemp);
                        // t numbers the sections within one alignment, so the third section of the
                        // second name lands in path {1, 2}.
                        int t = 0;
                        foreach (KeyValuePair<double, List<Curve>> item in sectionCurves)
                        {
                            GH_Path path = new GH_Path(new int[] { i, t });
                            foreach (Curve c in item.Value)
                            {
                                curveTree.Append(new GH_Curve(c), path);
                            }
                            foreach (string n in sTemp[item.Key])
                            {
                                aNameTree.Append(new GH_String(n), path);
                            }
                            // Exactly one stationing value is written per branch, alongside that
                            // section's curves and names.
                            nStationTree.Append(new GH_Number(item.Key), path);
                            t++;
                        }

                        //Design
                        Dictionary<double, List<string>> sTempDesign;
                        // The design pass uses the same path scheme; crossSection's messages are
                        // collected only after both passes have run.
                        Dictionary<double, List<Curve>> designSectionCurves = crossSection.GetSectionsDesign(info._XNamespace, out sTempDesign);
                        Messages.AddRange(crossSection._Messages);
                        t = 0;
                        foreach (KeyValuePair<double, List<Curve>> item in designSectionCurves)
                        {
                            GH_Path path = new GH_Path(new int[] { i, t });
                            foreach (Curve c in item.Value)
                            {
                                dCurveTree.Append(new GH_Curve(c), path);
                            }
                            foreach (string n in sTempDesign[item.Key])
                            {
                                daNameTree.Append(new GH_String(n), path);
                            }
                            dnStationTree.Append(new GH_Number(item.Key), path);
                            t++;
                        }
                    }
                    else
                    {
                        // Unknown names are reported and skipped; their index i leaves no branch
                        // in the output trees.
                        this.Messages.Add(String.Format("Alignment {0} was not found. Alignment was skipped", alignNames[i]));
                    }
                }
                        
                // The trees are set even when empty, so skipped alignments leave no stale data
                // downstream.
                DA.SetDataTree(0, curveTree);
                DA.SetDataTree(1, aNameTree);
                DA.SetDataTree(2, nStationTree);

                DA.SetDataTree(3, dCurveTree);
                DA.SetDataTree(4, daNameTree);
                DA.SetDataTree(5, dnStationTree);

                // Each collected text becomes its own Warning; none of them stops the outputs
                // already set.
                if (Messages.Count > 0)
                {
                    foreach (string mess in Messages)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, mess);
                    }
                }

                stopWatch.Stop();
                // Seconds are formatted with four decimals, for example 0.1234.
                string elapsedTime = String.Format("{0:0.0000}", stopWatch.Elapsed.TotalSeconds);
                this.Message = "Done." + "\nTotal time " + elapsedTime + " s";
            }
            else
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }

        /// <summary>
        /// Walks every Alignment element in document order and builds an Alignment for the first
        /// element matching each requested name. The matching XElements are returned through the
        /// out list so that cross sections can be read from the same elements.
        /// </summary>
        private Dictionary<string, Alignment> AlignmentData(List<string> alignNames, XMLInfo info, out List<XElement> XAlignmentElements)
        {
            XAlignmentElements = new List<XElement>();
            XDocument doc = info._Doc;
            XNamespace XNamespace = info._XNamespace;
            IEnumerator<XElement> alignElements = doc.Descendants(XNamespace + "Alignment").GetEnumerator();
            Dictionary<string, Alignment> data = new Dictionary<string, Alignment>();
            int t = 0;
            while (alignElements.MoveNext())
            {
                string name = alignElements.Current.Attribute(XName.Get("name")).Value;
                // A later element with a name already stored is ignored, so duplicate names in the
                // document map to their first occurrence.
                if (alignNames.Contains(name) && (!data.ContainsKey(name)))
                {
                    data.Add(name, new Alignment(alignElements.Current, info));
                    XAlignmentElements.Add(alignElements.Current);
                }
                t++;
            }
            return data;
        }

        /// <summary>
        /// Adds to crossSection every CrossSect element under the alignment whose sta attribute
        /// lies within the section range, both ends included.
        /// </summary>
        private void SetSections(XElement XAlignmentElement, XMLInfo info, ref CrossSections crossSection)
        {
            XNamespace XNamespace = info._XNamespace;
            IEnumerator<XElement> XSections = XAlignmentElement.Descendants(XNamespace + "CrossSect").GetEnumerator();

            while (XSections.MoveNext())
            {
                XElement XSection = XSections.Current;
                // The stationing is parsed with the culture from CommonVariables, so the decimal
                // separator follows that setting rather than the machine's locale.
                double stationing = Convert.ToDouble(XSection.Attribute(XName.Get("sta")).Value, CommonVariables.GetCulture());
                // Bounds are inclusive: with a range 0 to 100, sections at 0 and at 100 are both
                // kept.
                if (stationing >= crossSection._StartStationing && stationing <= crossSection._EndStationing)
                {
                    crossSection._CrossSections.Add(XSection);
                }
            }
            return;
        }

        /// <summary>
        /// Toolbar section of the component.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Icon shown for the component on the toolbar.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.CrossSection;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Fixed identifier by which saved definitions find this component again.
            get { return new Guid("13845C14-EB3D-45B0-95E3-27925B163825"); }
        }
    }
}

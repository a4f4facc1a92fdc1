using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Collections;
using System.Xml.Linq;
using EndPoints.Common;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Reads alignment and profile names from a LandXML file. Every tree output uses one branch per
    /// alignment, indexed in document order, so branch {n} always belongs to the nth entry of
    /// AlignmentNames.
    /// </summary>
    public class AligNames : GH_Component
    {
        public AligNames()
          : base("AlignmentNames", "AligNames",
              "Read alignment and profile names from XML file.",
              "EndPoints", "LandXML")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "PathToXML", "Path to XML file", GH_ParamAccess.item);
            pManager.AddTextParameter("Header", "Header", "XML header (optional if predefined not work)", GH_ParamAccess.item);
            // When no header is connected, headerTemp stays "" and GetHeader searches the known
            // headers instead.
            Params.Input[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Alignemnt names", "AlignmentNames", "Names of all alignment (horizontal profiles) in XML file.", GH_ParamAccess.list);
            pManager.AddTextParameter("Profile names", "ProfileNames", "Names of all profiles (vertical profiles) in XML file.", GH_ParamAccess.tree);
            pManager.AddTextParameter("Start stationing", "StartSta", "Alignment lowest possible stationing.", GH_ParamAccess.tree);
            pManager.AddTextParameter("End stationing", "EndSta", "Alignment greatest possible stationing.", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Namespace", "Namespace", "Namespace.", GH_ParamAccess.item);
            
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            if(CommonVariables.license)
            {
                List<string> alignNames = new List<string>();
                GH_Structure<GH_String> profNames = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> startSta = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> endSta = new GH_Structure<GH_Number>();

                string pathTemp = "";
                string headerTemp = "";

                if (!DA.GetData(0, ref pathTemp)) { return; }
                DA.GetData(1, ref headerTemp);

                XDocument doc = XDocument.Load(pathTemp);
                // The namespace is chosen by whether an Application element exists under it. A
                // null result means no candidate matched, and nothing is output.
                XNamespace civilNameSpace = GetHeader(headerTemp, doc);
                

                if (civilNameSpace != null)
                {
                    List<XElement> XAlignmets = new List<XElement>();
                    // XAlignmets is filled in the same order as alignNames, which keeps profile
                    // branch indices in step with the name list.
                    alignNames = GetAlignments(doc, civilNameSpace,out XAlignmets);
                    profNames = GetProfiles(doc, civilNameSpace, XAlignmets, out startSta, out endSta);

                    // Wraps the parsed document and its namespace so downstream components reuse
                    // them without loading the file again.
                    EndPoints.Engine.XMLInfo _info = new Engine.XMLInfo(civilNameSpace, doc);

                    DA.SetDataList(0, alignNames);
                    DA.SetDataTree(1, profNames);
                    DA.SetDataTree(2, startSta);
                    DA.SetDataTree(3, endSta);
                    DA.SetData(4, _info);
                }
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Missing or unknown header.");
                }
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");


            }

        }

        /// <summary>
        /// Tries the supplied header first, then each known header in list order. The first
        /// namespace with at least one Application descendant wins, and null is returned when none
        /// has one.
        /// </summary>
        private protected XNamespace GetHeader(string header, XDocument doc)
        {
            XNamespace CivilNameSpace = null;
            if (header == "")
            {
                foreach (string item in CommonVariablesXML.KnownHeaders)
                {
                    CivilNameSpace = XNamespace.Get(item);
                    var applications = doc.Descendants(CivilNameSpace + "Application");
                    // MoveNext is used only to test whether the sequence has any element.
                    if (applications.GetEnumerator().MoveNext())
                    {
                        return CivilNameSpace;
                    }
                }

            }
            else
            {
                CivilNameSpace = XNamespace.Get(header);
                var applications = doc.Descendants(CivilNameSpace + "Application");
                if (applications.GetEnumerator().MoveNext())
                {
                    return CivilNameSpace;
                }
                else
                {
                    // A supplied header that matches nothing falls back to the known headers
                    // rather than failing.
                    foreach (string item in CommonVariablesXML.KnownHeaders)
                    {
                        CivilNameSpace = XNamespace.Get(item);
                        var application = doc.Descendants(CivilNameSpace + "Application");
                        if (application.GetEnumerator().MoveNext())
                        {
                            return CivilNameSpace;
                        }
                    }

                }


            }

            return null;
        }

        private List<string> GetAlignments(XDocument doc, XNamespace civilNameSpace, out List<XElement> XAlignmets)
        {
            List <string> alignNames = new List<string>();
            
            try
            {
                XAlignmets = new List<XElement>();
                IEnumerator<XElement> alignments = null;
                alignments = doc.Descendants(civilNameSpace + "Alignment").GetEnumerator();
                while(alignments.MoveNext())
                {
                    XAlignmets.Add(alignments.Current);
                    // XAttribute.ToString yields name="value", so the text between the first pair
                    // of quotes is the value; for example, name="Road 1" gives Road 1. A missing
                    // name attribute throws here and ends in the catch below.
                    alignNames.Add(alignments.Current.Attribute("name").ToString().Split('\"')[1].Trim('\\'));
                }
                return alignNames;
            }
            catch
            {
                // On any failure the caller gets null names and an empty element list, so no
                // profiles are produced.
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Hoops someting went wrong during alignment reading");
                XAlignmets = new List<XElement>();
                return null;
            }


        }

        /// <summary>
        /// Appends one entry per profile to branch {cntAligns}, with each station range clipped to
        /// the alignment's own range.
        /// </summary>
        private GH_Structure<GH_String> GetProfiles(XDocument doc, XNamespace civilNameSpace, List<XElement> alignmetns, out GH_Structure<GH_Number> startSta, out GH_Structure<GH_Number> endSta)
        {
            startSta = new GH_Structure<GH_Number>();
            endSta = new GH_Structure<GH_Number>();

            GH_Structure<GH_String> profNames = new GH_Structure<GH_String>();

            int cntAligns = 0;

            foreach (XElement item in alignmetns)
            {
                double startAlign = Convert.ToDouble(item.Attribute("staStart").Value.Trim(), CommonVariables.GetCulture());
                // End station is staStart plus length; staStart 100 and length 250 give 350.
                double endAlign = Convert.ToDouble(item.Attribute("staStart").Value.Trim(), CommonVariables.GetCulture()) + Convert.ToDouble(item.Attribute("length").Value, CommonVariables.GetCulture());

                IEnumerator<XElement> profile2D = item.Descendants(civilNameSpace + "ProfAlign").GetEnumerator();
                IEnumerator<XElement> profile3D = item.Descendants(civilNameSpace + "ProfSurf").GetEnumerator();

                // Becomes true as soon as any profile is found, so it stays false only for an
                // alignment without profiles.
                bool isEmpty = false;

                while (profile2D.MoveNext())
                {
                    isEmpty = true;
                    // Each PVI holds "station elevation"; the first token is the station.
                    // First/Last throw if a ProfAlign has no PVI.
                    double sta1 = Convert.ToDouble(profile2D.Current.Descendants(civilNameSpace + "PVI").First().Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
                    double sta2 = Convert.ToDouble(profile2D.Current.Descendants(civilNameSpace + "PVI").Last().Value.Trim().Split(' ')[0], CommonVariables.GetCulture());

                    profNames.Append(new GH_String(profile2D.Current.Attribute("name").Value), new GH_Path(cntAligns));
                    // Only the overlap is reported: alignment 100–350 with profile 50–300 gives
                    // 100–300.
                    startSta.Append(new GH_Number(Math.Max(startAlign, sta1)), new GH_Path(cntAligns));
                    endSta.Append(new GH_Number(Math.Min(endAlign, sta2)), new GH_Path(cntAligns));
                }
                while (profile3D.MoveNext())
                {
                    isEmpty = true;
                    // PntList2D is a flat "sta elev sta elev …" list, so index 0 is the first
                    // station and Length-2 the last; "0 10 50 12" gives 0 and 50.
                    string temp = profile3D.Current.Descendants(civilNameSpace + "PntList2D").First().Value.Trim();
                    string[] temp2 = temp.Split(' ');
                    double sta1 = Convert.ToDouble(temp2[0], CommonVariables.GetCulture());
                    double sta2 = Convert.ToDouble(temp2[temp2.Length - 2], CommonVariables.GetCulture());

                    profNames.Append(new GH_String(profile3D.Current.Attribute("name").Value), new GH_Path(cntAligns));
                    startSta.Append(new GH_Number(Math.Max(startAlign, sta1)), new GH_Path(cntAligns));
                    endSta.Append(new GH_Number(Math.Min(endAlign, sta2)), new GH_Path(cntAligns));
                }
                // A null item keeps a branch for an alignment without profiles, so later branch
                // indices still line up with the alignment list.
                if(isEmpty == false)
                {
                    profNames.Append(null, new GH_Path(cntAligns));
                    startSta.Append(null, new GH_Path(cntAligns));
                    endSta.Append(null, new GH_Path(cntAligns));
                }
                // Advances for every alignment, including those without profiles.
                cntAligns++;
            }


            return profNames;
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.AlignmentNames; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("e9f12656-ee6a-49ba-ba55-c1101dfd122b"); }
        }
    }
}

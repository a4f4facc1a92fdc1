/*
 * Reads a LandXML file path and an optional header name, resolves the document's namespace through
 * GetHeader, and outputs the name attribute of every Surface element in that namespace. It also
 * outputs an XMLInfo that pairs the namespace with the loaded document. Work happens only when the
 * license flag is set, and an unresolved namespace is reported as a runtime error.
 */
namespace EndPoints.GHComponents
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Xml.Linq;

    using EndPoints.Common;
    using EndPoints.Engine;

    using Grasshopper.Kernel;

    using Rhino;

    public class SurfNames : AligNames
    {
        public List<string> Messages = new List<string>();

        public SurfNames() : base()
        {
            Name = "SurfaceNames";
            NickName = "SurfNames";
            Description = "Read surface names from XML file.";
            Category = "EndPoints";
            SubCategory = "LandXML";
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Surface names", "SurfaceNames", "Names of all surfaces in XML file.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Namespace", "Namespace", "Namespace.", GH_ParamAccess.item);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Without the license flag, no output is set and only an error is shown.
            if (CommonVariables.license)
            {
                var XSurf = new List<XElement>();
                var names = new List<string>();

                string path = "";
                string headerName = "";

                // Input 0, the file path, is required; input 1, the header name, may be left unset
                // and then stays an empty string.
                if (!DA.GetData(0, ref path)) return;
                DA.GetData(1, ref headerName);

                // XDocument.Load throws on a missing or malformed file, and this method does not
                // catch that exception.
                var doc = XDocument.Load(path);
                XNamespace civilNameSpace = GetHeader(headerName, doc);

                if (civilNameSpace != null)
                {
                    names = GetSurfaces(doc, civilNameSpace, out XSurf);

                    // The second output bundles the namespace and the parsed document.
                    var xml = new XMLInfo(civilNameSpace, doc);


                    DA.SetDataList(0, names);
                    DA.SetData(1, xml);
                }
                else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Missing or unknown header.");
            }
            else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
        }
        /// <summary>
        /// Get all surface objects from existing LandXML document.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="XSurfaces"></param>
        /// <returns></returns>
        List<string> GetSurfaces(XDocument doc, XNamespace civilNameSpace, out List<XElement> XSurfaces)
        {
            List<string> names = new List<string>();
            // Any exception while collecting, such as a Surface with no name attribute, becomes an
            // error message, a null name list and an empty element list.
            try
            {
                var surfaces = new List<XElement>();
                // XSurfaces refers to the same list the query fills, so the out value holds every
                // collected element once the method returns.
                XSurfaces = surfaces;

                (from e in doc.Descendants(civilNameSpace + "Surface")
                 select e).ToList().ForEach(delegate (XElement v)
                 {
                     surfaces.Add(v);
                     names.Add(v.Attribute("name").Value);
                 });

                return names;
            }
            catch
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Hoops someting went wrong during surface reading");
                XSurfaces = new List<XElement>();
                return null;
            }
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.SurfaceNames;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("3780FD4B-B11A-4860-B485-B53DCB70D19F"); }
        }
    }
}

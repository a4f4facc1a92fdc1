/*
 * Builds terrain surfaces from named Surface elements of a LandXML document, as meshes or as breps
 * depending on CommonVariablesXML.mesh, together with their breaklines. SolveInstance reads the
 * names, optional boundary curves and the wrapped XMLInfo, then hands them to CreateSurfMesh or
 * CreateSurfBrep. Both walk Surface elements in document order, build an Engine.Surface for each
 * matching element and call its GetSurface overload, clipped to a boundary when a closed one is
 * given at that match index. Results go to two trees with paths {solve iteration, match index},
 * and texts in the shared Messages list are reported as warnings.
 */
using EndPoints.Common;
using EndPoints.Engine;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Grasshopper component under the EndPoints / LandXML tab producing surfaces and breaklines
    /// for the requested surface names.
    /// </summary>
    public class CreateSurface : GH_Component
    {
        /// <summary>
        /// Warning texts gathered during one solve; cleared at its start and shown as runtime
        /// warnings once the outputs are set.
        /// </summary>
        public List<string> Messages = new List<string>();

        /// <summary>
        /// Initializes a new instance of the CreateSurface class.
        /// </summary>
        public CreateSurface()
          : base("CreateSurface", "CreateSurface",
              "Create surface from XML file.",
              "EndPoints", "LandXML")
        {

        }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Surface names", "SurfaceNames", "Names of all surface in XML file.", GH_ParamAccess.list);
            // Boundaries are paired with surfaces by match index in document order, not by name
            // order: with names [B, A] and document order A, B, boundary[0] goes to A.
            pManager.AddCurveParameter("Surface boundary", "Boundary", "Boundary (closed curve) inside surface will be generated.", GH_ParamAccess.list);
            // Expected to wrap an XMLInfo; any other value becomes null through the as-cast below.
            pManager.AddGenericParameter("Namespace", "Namespace", "XML Namespace.", GH_ParamAccess.item);
            Params.Input[1].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Generic access lets this output carry either meshes or breps, depending on which
            // builder ran.
            pManager.AddGenericParameter("Surface", "Surface", "Surface", GH_ParamAccess.tree);
            pManager.AddCurveParameter("Breaklines", "Breaklines", "Breaklines", GH_ParamAccess.tree);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Without the license flag no outputs are produced and only an error is shown.
            if (CommonVariables.license)
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                //Read data
                Messages.Clear();
                List<string> surfNames = new List<string>();
                List<Curve> boundary = new List<Curve>();
                GH_ObjectWrapper info = null;

                GH_Structure<GH_Curve> crvs = new GH_Structure<GH_Curve>();

                // Missing names or a missing namespace end the solve early; the boundary list may
                // stay empty.
                if (!DA.GetDataList(0, surfNames)) { return; }
                DA.GetDataList(1, boundary);
                if (!DA.GetData(2, ref info)) { return; }

                XMLInfo inf = (info == null) ? null : info.Value as XMLInfo;

                // The global mesh flag alone picks the builder; both fill the breakline tree
                // through the out parameter.
                if (CommonVariablesXML.mesh)
                {
                    DA.SetDataTree(0, CreateSurfMesh(surfNames, boundary, inf, DA, out crvs));
                    DA.SetDataTree(1, crvs);
                }
                else
                {
                    DA.SetDataTree(0, CreateSurfBrep(surfNames, boundary, inf, DA, out crvs));
                    DA.SetDataTree(1, crvs);
                }

                if (Messages.Count > 0)
                {
                    foreach (string mess in Messages)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, mess);
                    }
                }

                stopWatch.Stop();
                string elapsedTime = String.Format("{0:0.0000}", stopWatch.Elapsed.TotalSeconds);
                this.Message = "Done." + "\nTotal time " + elapsedTime + " s";
            }
            else
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }

        /// <summary>
        /// Returns one branch of breps per matched Surface element, with the breaklines of the same
        /// element placed under the identical path in the out tree.
        /// </summary>
        private GH_Structure<GH_Brep> CreateSurfBrep(List<string> surfNames, List<Curve> boundary, XMLInfo info, IGH_DataAccess DA, out GH_Structure<GH_Curve> breaklines)
        {
            // Wraps breps for the output tree; a null list turns into an empty list so AppendRange
            // still gets a value.
            Func<List<Brep>, List<GH_Brep>> conv = brps =>
            {
                List<GH_Brep> data = new List<GH_Brep>();
                if (brps != null)
                {
                    foreach (Brep b in brps) { data.Add(new GH_Brep(b)); }
                    return data;
                }
                else
                {
                    return data;
                }
            };
            
            
            XDocument doc = info._Doc;
            XNamespace XNamespace = info._XNamespace;
            IEnumerator<XElement> surfElements = doc.Descendants(XNamespace + "Surface").GetEnumerator();
            GH_Structure<GH_Brep> breps = new GH_Structure<GH_Brep>();
            breaklines = new GH_Structure<GH_Curve>();
            // Counts matched surfaces only; it selects the boundary curve and forms the second
            // path index.
            int t = 0;

            while (surfElements.MoveNext())
            {
                string name = surfElements.Current.Attribute(XName.Get("name")).Value;
                // Matches are not de-duplicated, so two Surface elements carrying the same listed
                // name produce two branches.
                if (surfNames.Contains(name))
                {
                    // DA.Iteration as the first index keeps branches from separate solve
                    // iterations apart.
                    GH_Path path = new GH_Path(new int[] { DA.Iteration, t });
                    Engine.Surface surface = new Engine.Surface(surfElements.Current, info);

                    List<Brep> sb = new List<Brep>();
                    List<Curve> c = new List<Curve>();
                    // A boundary is applied only when one exists at this index, is not null and is
                    // closed.
                    if (boundary.Count > t && boundary[t] != null && boundary[t].IsClosed)
                    {
                        surface.GetSurface(out sb, out c, boundary[t]);
                    }
                    else
                    {
                        //condition ignore
                        if (boundary != null && boundary.Count > t && boundary[t] != null && !boundary[t].IsClosed) { Messages.Add(String.Format("Boundary curve for {0} surface is not closed and was ignored", name)); }
                        if (boundary != null && boundary.Count > t && boundary[t] == null) { Messages.Add(String.Format("Boundary curve for {0} surface is null and was ignored", name)); }

                        // Falls back to building the full surface without clipping.
                        surface.GetSurface(out sb, out c, null);
                        Messages.AddRange(surface._Messages);
                    }
                    // Breps and breaklines of one surface share a path, so they can be matched
                    // branch by branch.
                    breps.AppendRange(conv(sb), path);
                    breaklines.AppendRange(c.Select(crv => new GH_Curve(crv)).ToList(), path);
                    t++;
                }
            }
            return breps;
        }

        /// <summary>
        /// Same walk as CreateSurfBrep, but the mesh overload of GetSurface yields one mesh per
        /// matched surface, appended as a single item per branch.
        /// </summary>
        private GH_Structure<GH_Mesh> CreateSurfMesh(List<string> surfNames, List<Curve> boundary, XMLInfo info, IGH_DataAccess DA, out GH_Structure<GH_Curve> breaklines)
        {
            XDocument doc = info._Doc;
            XNamespace XNamespace = info._XNamespace;
            IEnumerator<XElement> surfElements = doc.Descendants(XNamespace + "Surface").GetEnumerator();
            GH_Structure<GH_Mesh> meshes = new GH_Structure<GH_Mesh>();
            breaklines = new GH_Structure<GH_Curve>();
            int t = 0;
            while (surfElements.MoveNext())
            {
                string name = surfElements.Current.Attribute(XName.Get("name")).Value;
                if (surfNames.Contains(name))
                {
                    GH_Path path = new GH_Path(new int[] { DA.Iteration, t });
                    Engine.Surface surface = new Engine.Surface(surfElements.Current, info);
                    // Initialised so the variable has a value before the out call fills it.
                    Mesh m = new Mesh();
                    List<Curve> c = new List<Curve>();
                    // A closed boundary clips the mesh; the surface's own messages are added in
                    // both branches here.
                    if (boundary != null && boundary.Count > t && boundary[t] != null && boundary[t].IsClosed) { surface.GetSurface(out m, out c, boundary[t]); Messages.AddRange(surface._Messages); }
                    else
                    {
                        if (boundary != null && boundary.Count > t && boundary[t] != null && !boundary[t].IsClosed) { Messages.Add(String.Format("Boundary curve for {0} surface is not closed and was ignored", name)); }
                        // A null entry in the boundary list is reported and that surface is built
                        // unclipped.
                        if (boundary != null && boundary.Count > t && boundary[t] == null) { Messages.Add(String.Format("Boundary curve for {0} surface is null and was ignored", name)); }
                        surface.GetSurface(out m, out c, null);
                        Messages.AddRange(surface._Messages);
                    }
                    // One mesh is appended per branch, together with the breaklines under the same
                    // path.
                    meshes.Append(new GH_Mesh(m), path);
                    breaklines.AppendRange(c.Select(crv => new GH_Curve(crv)).ToList(), path);
                    t++;
                }
            }
            return meshes;
        }

        /// <summary>
        /// Toolbar section of the component.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Toolbar icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Surface;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Fixed identifier that saved definitions use to find this component.
            get { return new Guid("8A31E37D-2DA5-40D9-8C00-34F60110A238"); }
        }
    }
}

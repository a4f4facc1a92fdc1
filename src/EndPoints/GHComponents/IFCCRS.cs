/*
 * Grasshopper component that packs three optional text inputs, the name, description and geodetic
 * datum, into an IFCCoordinateReferenceSystem object for IFC export, provided the license flag is
 * set.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using EndPoints.Common;
using EndPoints.Engine;
using Grasshopper.Kernel.Types;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Component under the EndPoints / IFC tab producing one coordinate reference system object per
    /// solve.
    /// </summary>
    public class IFCCRS : GH_Component
    {
        public IFCCRS()
          : base("IFCCRS", "IFCCoorinateRefenreceSystem",
              "Create coordinate system class ready for export to IFC. (apply only to IFC schema 4 and higher)",
              "EndPoints", "IFC")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // All three inputs are optional; an unconnected input leaves its string empty, and
            // that empty value is passed on.
            Params.Input[pManager.AddTextParameter("CRS name", "CRSName", "Name of CRS", GH_ParamAccess.item)].Optional = true;
            Params.Input[pManager.AddTextParameter("CRS description", "CRSDescription", "CRS description", GH_ParamAccess.item)].Optional = true;
            Params.Input[pManager.AddTextParameter("CRS geodetic datum", "CRSGeodeticDatum", "CRS geodetic datum",GH_ParamAccess.item)].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Declared with list access, while the solve sets a single object into it.
            pManager.AddGenericParameter("Coordinate reference system", "CRS", "Coordinate reference system", GH_ParamAccess.list); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            if (CommonVariables.license)
            {
                string CRSName = string.Empty;
                string CRSDescription = string.Empty;
                string CRSGeodeticDatum = string.Empty;

                // t steps through inputs 0, 1 and 2 in the same order in which they are
                // registered.
                int t = 0;
                DA.GetData(t, ref CRSName);
                t++;
                DA.GetData(t, ref CRSDescription);
                t++;
                DA.GetData(t, ref CRSGeodeticDatum);
                t++;

                // The three strings are handed over in input order: name, description, datum.
                IFCCoordinateReferenceSystem referenceSystem = new IFCCoordinateReferenceSystem(CRSName, CRSDescription, CRSGeodeticDatum);

                DA.SetData(0, referenceSystem);
            }
            else
            {
                // Without a license no object is produced.
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "License not available.");
            }
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.CRS;

        /// <summary>
        /// Places the component in the fourth toolbar group of its tab.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        public override Guid ComponentGuid
        {
            // Fixed identifier by which saved definitions find this component.
            get { return new Guid("FBF2461A-8119-41BB-B72B-10160B2816A4"); }
        }
    }
}

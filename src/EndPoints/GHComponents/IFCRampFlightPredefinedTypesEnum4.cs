/*
 * Offers a Grasshopper value list of IfcRampFlightTypes4 entries, each wrapped in double quotes as
 * its expression, shown on the EndPoints tab and drawn through
 * EndPoints_IFCPredefinedTypes4Attributes.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Drawing = System.Drawing;
using System;
using System.Linq;
using System.Windows.Forms;

namespace EndPoints.GHComponents
{
  public class IFCRampFlightPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      // The custom attributes decide how this list is drawn and how it handles mouse input.
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCRampFlightPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcRampFlightTypes4.ToList();
      Name = "IfcRampFlightPredefinedTypesEnum4";
      NickName = "IfcRampFlightPredefinedTypesEnum4";
      Description = "Predefined types of IfcRampFlight.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X shows as X and carries expression "X" with quotes, which evaluates to the text
        // X.
        ListItems.Add(new GH_ValueListItem(values[i], "\"" + values[i] + "\""));
      }
    }

    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.primary; }
    }

    protected override Drawing.Bitmap Icon
    {
      get
      {
        return Properties.Resources._4_RampFlight;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions find this object by this fixed id.
      get { return new Guid("018e35bf-b5b6-475f-8096-7e556f88298e"); }
    }
  }
}

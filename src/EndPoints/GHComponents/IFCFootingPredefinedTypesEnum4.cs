/*
 * Offers a Grasshopper value list of IfcFootingTypes4 entries, each wrapped in double quotes as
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
  public class IFCFootingPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      // The custom attributes take over how this list is drawn and how it responds to the mouse.
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCFootingPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcFootingTypes4.ToList();
      Name = "IfcFootingPredefinedTypesEnum4";
      NickName = "IfcFootingPredefinedTypesEnum4";
      Description = "Predefined types of IfcFooting.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X becomes item X with expression "X", quotes included, so the output is text.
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
        return Properties.Resources._4_Footing;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions find this object by this fixed id.
      get { return new Guid("39a33e0e-70c0-434d-a225-7dd873c1c96f"); }
    }
  }
}

/*
 * Offers a Grasshopper value list built from IfcRampTypes4, each entry becoming an item whose
 * expression is the entry in double quotes; EndPoints_IFCPredefinedTypes4Attributes draws it.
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
  public class IFCRampPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCRampPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcRampTypes4.ToList();
      Name = "IfcRampPredefinedTypesEnum4";
      NickName = "IfcRampPredefinedTypesEnum4";
      Description = "Predefined types of IfcRamp.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Removes any items already in the list before the ramp entries are added.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X gives item X with expression "X", quotes kept, so it outputs text.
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
        return Properties.Resources._4_Ramp;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id that ties saved definitions to this object.
      get { return new Guid("d83fdabd-c1de-4de7-aedb-c164c5141e20"); }
    }
  }
}

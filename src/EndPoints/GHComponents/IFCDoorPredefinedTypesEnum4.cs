/*
 * Offers a Grasshopper value list from IfcDoorTypes4 in source order, each entry quoted as a text
 * expression, on the EndPoints tab with drawing by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCDoorPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCDoorPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcDoorTypes4.ToList();
      Name = "IfcDoorPredefinedTypesEnum4";
      NickName = "IfcDoorPredefinedTypesEnum4";
      Description = "Predefined types of IfcDoor.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Clears any items already present, so only the entries added below remain.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X gives an item named X with expression "X", quotes kept, yielding text.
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
        return Properties.Resources._4_Door;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id matching saved definitions to this object.
      get { return new Guid("4c083844-087f-4fae-b493-de468036af23"); }
    }
  }
}

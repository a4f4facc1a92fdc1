/*
 * Offers a Grasshopper value list filled from IfcBuildingElementProxyTypes4 in source order, with
 * each entry wrapped in double quotes as its expression; canvas drawing goes through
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
  public class IFCBuildingElementProxyPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCBuildingElementProxyPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcBuildingElementProxyTypes4.ToList();
      Name = "IfcBuildingElementProxyPredefinedTypesEnum4";
      NickName = "IfcBuildingElementProxyPredefinedTypesEnum4";
      Description = "Predefined types of IfcBuildingElementProxy.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Clears any items already present, so the list holds only the entries the loop adds.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // For entry X the item reads X and its expression is "X" with the quotes kept, so it
        // yields text.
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
        return Properties.Resources._4_BuildingElementProxy;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions find this object by this fixed id.
      get { return new Guid("02f7eac2-d4c4-4afa-9924-cc618be8384d"); }
    }
  }
}

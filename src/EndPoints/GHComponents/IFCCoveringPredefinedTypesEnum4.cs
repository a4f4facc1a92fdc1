/*
 * Offers a Grasshopper value list built from IfcCoveringTypes4, where each entry becomes an item
 * whose expression is that entry in double quotes; EndPoints_IFCPredefinedTypes4Attributes draws
 * it on the canvas.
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
  public class IFCCoveringPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCCoveringPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcCoveringTypes4.ToList();
      Name = "IfcCoveringPredefinedTypesEnum4";
      NickName = "IfcCoveringPredefinedTypesEnum4";
      Description = "Predefined types of IfcCovering.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Removes any items already in the list before the entries are added in source order.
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
        return Properties.Resources._4_Covering;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id that ties saved definitions to this object.
      get { return new Guid("3c1d690c-370e-43ea-89d6-34f177f9e589"); }
    }
  }
}

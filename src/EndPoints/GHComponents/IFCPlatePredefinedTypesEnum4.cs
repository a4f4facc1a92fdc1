/*
 * Offers a Grasshopper value list of the IfcPlateTypes4 entries as double-quoted text expressions,
 * on the EndPoints tab and drawn by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCPlatePredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCPlatePredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcPlateTypes4.ToList();
      Name = "IfcPlatePredefinedTypesEnum4";
      NickName = "IfcPlatePredefinedTypesEnum4";
      Description = "Predefined types of IfcPlate.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // For entry X the item is named X and its expression is "X" with quotes, so it evaluates
        // to text.
        ListItems.Add(new GH_ValueListItem(values[i], "\"" + values[i] + "\""));
      }
    }

    public override GH_Exposure Exposure
    {
      // Primary exposure lists the object in the first group of its subcategory.
      get { return GH_Exposure.primary; }
    }

    protected override Drawing.Bitmap Icon
    {
      get
      {
        return Properties.Resources._4_Plate;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions tie to this object through this fixed id.
      get { return new Guid("1f0973af-cabc-4b2a-af2e-73914c20abcb"); }
    }
  }
}

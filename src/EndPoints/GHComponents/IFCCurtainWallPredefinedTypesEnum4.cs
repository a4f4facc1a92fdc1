/*
 * Offers a Grasshopper value list of the IfcCurtainWallTypes4 entries, each as a double-quoted
 * text expression, placed on the EndPoints tab and drawn through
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
  public class IFCCurtainWallPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCCurtainWallPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcCurtainWallTypes4.ToList();
      Name = "IfcCurtainWallPredefinedTypesEnum4";
      NickName = "IfcCurtainWallPredefinedTypesEnum4";
      Description = "Predefined types of IfcCurtainWall.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // For entry X the display name is X and the expression is "X" including quotes, so the
        // list outputs the text X.
        ListItems.Add(new GH_ValueListItem(values[i], "\"" + values[i] + "\""));
      }
    }

    public override GH_Exposure Exposure
    {
      // Primary exposure puts this object in the first group of its subcategory.
      get { return GH_Exposure.primary; }
    }

    protected override Drawing.Bitmap Icon
    {
      get
      {
        return Properties.Resources._4_CurtainWall;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions refer to this object by this fixed id.
      get { return new Guid("4d866a71-8fd4-4ee3-893e-f8f968030545"); }
    }
  }
}

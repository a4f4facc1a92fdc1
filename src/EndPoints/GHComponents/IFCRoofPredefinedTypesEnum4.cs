/*
 * Offers a Grasshopper value list of the IfcRoofTypes4 entries as double-quoted text expressions,
 * placed on the EndPoints tab and drawn by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCRoofPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCRoofPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcRoofTypes4.ToList();
      Name = "IfcRoofPredefinedTypesEnum4";
      NickName = "IfcRoofPredefinedTypesEnum4";
      Description = "Predefined types of IfcRoof.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // For entry X the display name is X and the expression is "X" including quotes, so it
        // yields text.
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
        return Properties.Resources._4_Roof;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions refer to this object by this fixed id.
      get { return new Guid("54ad4a67-4c35-445a-8582-260be04f597f"); }
    }
  }
}

/*
 * Offers a Grasshopper value list from IfcRailingTypes4 in source order, each entry quoted as a
 * text expression, on the EndPoints tab and drawn by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCRailingPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCRailingPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcRailingTypes4.ToList();
      Name = "IfcRailingPredefinedTypesEnum4";
      NickName = "IfcRailingPredefinedTypesEnum4";
      Description = "Predefined types of IfcRailing.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Clears any items already present, so only the railing entries remain.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X yields item X with expression "X", quotes included, so the output is text.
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
        return Properties.Resources._4_Railing;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id matching saved definitions to this object.
      get { return new Guid("02ee151e-2152-4240-8219-ab810353fb56"); }
    }
  }
}

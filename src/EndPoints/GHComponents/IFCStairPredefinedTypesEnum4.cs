/*
 * Offers a Grasshopper value list of IfcStairTypes4 entries, each wrapped in double quotes as its
 * expression, shown on the EndPoints tab and drawn through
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
  public class IFCStairPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      // The custom attributes take over how this list is drawn and how it responds to the mouse.
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCStairPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcStairTypes4.ToList();
      Name = "IfcStairPredefinedTypesEnum4";
      NickName = "IfcStairPredefinedTypesEnum4";
      Description = "Predefined types of IfcStair.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X shows as X with expression "X", quotes kept, so the output is the text X.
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
        return Properties.Resources._4_Stair;
      }
    }

    public override Guid ComponentGuid
    {
      // Saved definitions find this object by this fixed id.
      get { return new Guid("e6697003-c113-48b3-b5cd-35ae08aec7c6"); }
    }
  }
}

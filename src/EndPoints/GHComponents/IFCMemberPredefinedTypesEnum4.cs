/*
 * Offers a Grasshopper value list built from IfcMemberTypes4, turning each entry into an item
 * whose expression is the entry in double quotes; EndPoints_IFCPredefinedTypes4Attributes draws
 * it.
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
  public class IFCMemberPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCMemberPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcMemberTypes4.ToList();
      Name = "IfcMemberPredefinedTypesEnum4";
      NickName = "IfcMemberPredefinedTypesEnum4";
      Description = "Predefined types of IfcMember.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Removes any items already in the list so that it holds only the member entries.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X shows as X with expression "X", quotes kept, so selecting it outputs text.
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
        return Properties.Resources._4_Member;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id by which saved definitions locate this object.
      get { return new Guid("00ed0743-0a86-400c-b07f-0753dc73931c"); }
    }
  }
}

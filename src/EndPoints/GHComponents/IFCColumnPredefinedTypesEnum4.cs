/*
 * Offers a Grasshopper value list of the IfcColumnTypes4 entries as double-quoted text
 * expressions, listed on the EndPoints tab and drawn by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCColumnPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      // Replacing the default attributes makes canvas drawing and mouse handling come from
      // EndPoints_IFCPredefinedTypes4Attributes.
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCColumnPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcColumnTypes4.ToList();
      Name = "IfcColumnPredefinedTypesEnum4";
      NickName = "IfcColumnPredefinedTypesEnum4";
      Description = "Predefined types of IfcColumn.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X becomes an item named X whose expression is "X", quotes included, so the output
        // is text.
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
        return Properties.Resources._4_Column;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id by which saved definitions locate this object.
      get { return new Guid("32fa0459-e177-45fe-9e61-8a622e1915dd"); }
    }
  }
}

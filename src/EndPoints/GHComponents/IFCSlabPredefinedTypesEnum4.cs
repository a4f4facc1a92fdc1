/*
 * Offers a Grasshopper value list from IfcSlabTypes4 in source order, each entry quoted as a text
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
  public class IFCSlabPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCSlabPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcSlabTypes4.ToList();
      Name = "IfcSlabPredefinedTypesEnum4";
      NickName = "IfcSlabPredefinedTypesEnum4";
      Description = "Predefined types of IfcSlab.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      // Clears any items already present, so the list holds only the slab entries.
      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X becomes item X with expression "X", quotes included, so selecting it outputs
        // text.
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
        return Properties.Resources._4_Slab;
      }
    }

    public override Guid ComponentGuid
    {
      // Fixed id by which saved definitions locate this object.
      get { return new Guid("703d287a-7837-451b-86dd-2679f5afa56a"); }
    }
  }
}

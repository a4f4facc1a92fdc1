/*
 * Offers a Grasshopper value list of the IfcBeamTypes4 entries, each as a double-quoted text
 * expression, shown on the EndPoints tab and drawn by EndPoints_IFCPredefinedTypes4Attributes.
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
  public class IFCBeamPredefinedTypesEnum4 : GH_ValueList
  {
    public override void CreateAttributes()
    {
      m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
    }

    public IFCBeamPredefinedTypesEnum4()
    {
      var values = IFCElementPredefinedTypes4.IfcBeamTypes4.ToList();
      Name = "IfcBeamPredefinedTypesEnum4";
      NickName = "IfcBeamPredefinedTypesEnum4";
      Description = "Predefined types of IfcBeam.";
      Category = "EndPoints";
      SubCategory = "ElementPredefinedTypesEnums4";

      ListItems.Clear();
      for (int i = 0; i < values.Count; i++)
      {
        // Entry X gets display name X and expression "X" with the quotes included, so picking it
        // outputs text rather than an evaluated expression.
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
        return Properties.Resources._4_Beam;
      }
    }

    public override Guid ComponentGuid
    {
      // Grasshopper matches saved definitions to this object by this fixed id, so it must stay
      // unchanged.
      get { return new Guid("abeddef5-0605-4d2c-9ef7-26d26a669815"); }
    }
  }
}

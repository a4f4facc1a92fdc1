/*
 * Provides a Grasshopper value list of the IFC4.3 element types in IFCCollections. Each item
 * outputs its name as a string, because the expression is that name in quotes. Attributes come
 * from CustomAttributesValueList, as in the IFC2x3 and IFC4 lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCElementTypes4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCElementTypes4x3()
        {
            List<string> enumNames = IFCCollections.IfcElementTypes4x3.ToList();

            Name = "IFCElementTypes4.3";
            NickName = "IFCElementTypes4.3";
            Description = "Element types for IFC4.3.";
            Category = "EndPoints";
            SubCategory = "ElementTypes";

            ListItems.Clear();
            // Both the item's label and its quoted value come from the same collection entry, so
            // the visible text and the output always agree.
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources.ElementTypes4_3;
        /// <summary>
        /// Saved files refer to the component by this id, so it has to stay fixed.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("494A1BAD-8768-4C4E-A8B6-2FD22B41A771");
    }
}

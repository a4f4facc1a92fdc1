/*
 * Provides a Grasshopper value list of the IFC4 element types from IFCCollections, where choosing
 * an item outputs the item's name as a quoted string. Attributes are CustomAttributesValueList,
 * the same as the other element-type lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCElementTypes4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCElementTypes4()
        {
            List<string> enumNames = IFCCollections.IfcElementTypes4.ToList();

            Name = "IFCElementTypes4";
            NickName = "IFCElementTypes4";
            Description = "Element types for IFC4";
            Category = "EndPoints";
            SubCategory = "ElementTypes";

            // Clearing before the loop means the list holds only the collection's entries, in the
            // same order.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources.ElementTypes4;
        /// <summary>
        /// This id is how saved definitions find the component again, so it must never change.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("A06097DF-94E7-49D2-9038-3B43FE16A8E7");
    }
}

/*
 * Provides a Grasshopper value list of the IFC4.3 road types from IFCCollections, where choosing
 * an item outputs its name as a string. Display comes from CustomAttributesValueList, the same as
 * its sibling type lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumRoadTypes : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumRoadTypes()
        {
            List<string> enumNames = IFCCollections.IfcRoadTypes4x3.ToList();

            Name = "IFCRoadTypes";
            NickName = "IFCRoadTypes";
            Description = "IFC Road types.";
            Category = "EndPoints";
            SubCategory = "IFC";

            ListItems.Clear();
            // Quoting the expression makes an entry named ABC yield the text "ABC" rather than
            // being evaluated as something else.
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override Bitmap Icon => Properties.Resources.RoadTypes;
        /// <summary>
        /// This fixed id ties saved definitions back to the component, so it must not change.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("DA70BDEF-A86A-480B-85BA-FAF712559E62");
    }
}

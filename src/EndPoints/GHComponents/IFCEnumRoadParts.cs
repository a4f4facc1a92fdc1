/*
 * Provides a Grasshopper value list of the IFC4.3 road parts in IFCCollections, with each item
 * giving its name as a quoted string. It draws through CustomAttributesValueList, like the other
 * part lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumRoadParts : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumRoadParts()
        {
            List<string> enumNames = IFCCollections.IfcRoadParts4x3.ToList();

            Name = "IFCRoadParts";
            NickName = "IFCRoadParts";
            Description = "IFC Road parts.";
            Category = "EndPoints";
            SubCategory = "IFC";

            // Clearing first means that only the road part names end up in the list, in their
            // collection order.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        /// <summary>
        /// Tertiary exposure groups this list with the marine and railway part lists.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override Bitmap Icon => Properties.Resources.RoadParts;
        public override System.Guid ComponentGuid => new System.Guid("F7330A9D-F8FC-4DE5-8BBF-71F41399AB1F");
    }
}

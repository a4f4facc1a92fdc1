/*
 * Provides a Grasshopper value list of the IFC4.3 marine facility parts in IFCCollections, and
 * each item evaluates to its name as a string. It uses CustomAttributesValueList for display, like
 * its sibling lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumMarineParts : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumMarineParts()
        {
            List<string> enumNames = IFCCollections.IfcMarineFacilityParts4x3.ToList();

            Name = "IFCMarineParts";
            NickName = "IFCMarineParts";
            Description = "IFC Marine parts.";
            Category = "EndPoints";
            SubCategory = "IFC";

            // Clearing first means the list holds only the collection's part names, in their
            // stored order.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        /// <summary>
        /// Tertiary exposure puts the part lists, marine, road and railway, together in the third
        /// toolbar section.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override Bitmap Icon => Properties.Resources.MarineParts;
        public override System.Guid ComponentGuid => new System.Guid("3408582D-9A96-489E-A99F-2967BE963488");
    }
}

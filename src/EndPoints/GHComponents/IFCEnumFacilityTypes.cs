/*
 * Provides a Grasshopper value list of the facility types in IFCCollections.IFCSFacilities, filed
 * under the IFC subcategory. Each item's expression quotes its name, so the list outputs the
 * chosen name as text. Attributes come from CustomAttributesValueList.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumFacilityTypes : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumFacilityTypes()
        {
            List<string> enumNames = IFCCollections.IFCSFacilities.ToList();

            Name = "IFCFacilityTypes";
            NickName = "IFCFacilityTypes";
            Description = "IFC Facility types.";
            Category = "EndPoints";
            SubCategory = "IFC";

            // Drops any existing items so that only the collection's entries remain.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        /// <summary>
        /// Primary exposure places this list in the first toolbar section of the subcategory, ahead
        /// of the secondary type lists and the tertiary part lists.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources.FacilityTypes;
        public override System.Guid ComponentGuid => new System.Guid("E918B9EA-B3AC-4D06-A1A7-48842438DA95");
    }
}

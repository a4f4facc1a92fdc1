/*
 * Provides a Grasshopper value list of the IFC4.3 marine facility types from IFCCollections, where
 * each item outputs its name as a quoted string. Attributes are CustomAttributesValueList, as in
 * the other lists under the IFC subcategory.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumMarineFacilityTypes : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumMarineFacilityTypes()
        {
            List<string> enumNames = IFCCollections.IfcMarineFacilityTypes4x3.ToList();

            Name = "IFCMarineFacilityTypes";
            NickName = "IFCMarineFacilityTypes";
            Description = "IFC Marine facility types.";
            Category = "EndPoints";
            SubCategory = "IFC";

            ListItems.Clear();
            // An entry named ABC appears as ABC and outputs the string "ABC", because the
            // expression wraps the name in escaped quotes.
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        /// <summary>
        /// Secondary exposure groups this list with the road and railway type lists, apart from the
        /// facility list and the part lists.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override Bitmap Icon => Properties.Resources.MarineTypes;
        public override System.Guid ComponentGuid => new System.Guid("F3C5B009-BBD1-423D-A514-B729936FC382");
    }
}

/*
 * Provides a Grasshopper value list of the IFC4.3 railway types in IFCCollections, and each item
 * outputs its name as a string. Attributes come from CustomAttributesValueList, as in the other
 * IFC lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumRailwayTypes : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumRailwayTypes()
        {
            List<string> enumNames = IFCCollections.IfcRailwayTypes4x3.ToList();

            Name = "IFCRailwayTypes";
            NickName = "IFCRailwayTypes";
            Description = "IFC Railway types.";
            Category = "EndPoints";
            SubCategory = "IFC";

            // Drops any existing items so that the list reflects only the railway type collection.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        /// <summary>
        /// Secondary exposure keeps the railway types beside the road and marine type lists in the
        /// same toolbar section.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override Bitmap Icon => Properties.Resources.RailwayTypes;
        public override System.Guid ComponentGuid => new System.Guid("48E9B4BB-C6A5-4FFC-9F84-13EE3C81CD0C");
    }
}

/*
 * Provides a Grasshopper value list of the IFC4.3 railway parts from IFCCollections, where
 * choosing an item outputs its name as a quoted string. Display comes from
 * CustomAttributesValueList, the same as the other IFC lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCEnumRailwayParts : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCEnumRailwayParts()
        {
            List<string> enumNames = IFCCollections.IfcRailwayParts4x3.ToList();

            Name = "IFCRailwayParts";
            NickName = "IFCRailwayParts";
            Description = "IFC Railway parts.";
            Category = "EndPoints";
            SubCategory = "IFC";

            ListItems.Clear();
            // Each collection entry becomes one item, with the name as its label and the quoted
            // name as its expression.
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override Bitmap Icon => Properties.Resources.RailwayParts;
        /// <summary>
        /// The component is found in saved definitions by this fixed id, so altering it would leave
        /// those references unresolved.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("4489503A-FB85-4806-A0DD-BEF81870C6BD");
    }
}

/*
 * Provides a Grasshopper value list of the IFC2x3 element types from IFCCollections, in which each
 * item's expression is its name in quotes, so choosing an item outputs that name as a string.
 * Display and interaction come from CustomAttributesValueList.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCElementTypes2x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new CustomAttributesValueList(this);
        }
        public IFCElementTypes2x3()
        {
            List<string> enumNames = IFCCollections.IfcElementTypes2x3.ToList();

            Name = "IFCElementTypes2x3";
            NickName = "IFCElementTypes2x3";
            Description = "Element types for IFC2x3";
            Category = "EndPoints";
            SubCategory = "ElementTypes";

            // Clears the list first so the result holds exactly the collection's entries and
            // nothing else.
            ListItems.Clear();
            for (int i = 0; i < enumNames.Count; i++)
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources.ElementTypes2x3;
        /// <summary>
        /// The id identifies this object in saved definitions and must stay the same across builds.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("6218A015-4905-42FF-8937-2A189C7FA180");
    }
}

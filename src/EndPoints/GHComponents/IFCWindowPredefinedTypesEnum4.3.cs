/*
 * Provides a Grasshopper value list of the window predefined types in
 * IFCElementPredefinedTypes4x3, where each item outputs its name as a quoted string. Rendering and
 * double-click handling come from EndPoints_IFCPredefinedTypes4x3Attributes, as in the pile,
 * chimney, caisson and shading device lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class IFCWindowPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }

        public IFCWindowPredefinedTypesEnum4x3()
        {
            List<string> enumNames = IFCElementPredefinedTypes4x3.IfcWindowTypes4x3.ToList();

            Name = "IfcWindowPredefinedTypesEnum4.3";
            NickName = "IfcWindowPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcWindow.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";

            // Clears the list first so that only the window type entries remain.
            ListItems.Clear();

            for (int i = 0; i < enumNames.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
            }
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Window;
        /// <summary>
        /// Grasshopper matches saved files to this component by this id, so changing it would break
        /// those links.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("04439519-1877-4b96-bf71-e1e325939c1e");
    }
}

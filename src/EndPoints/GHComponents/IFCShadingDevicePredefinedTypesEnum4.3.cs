/*
 * Provides a Grasshopper value list of the shading device predefined types from
 * IFCElementPredefinedTypes4x3, filed under ElementPredefinedTypesEnums4.3 next to the other 4.3
 * predefined-type lists. Each item's quoted expression makes the list output the selected name as
 * a string.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Linq;

namespace EndPoints.GHComponents
{

    public class IFCShadingDevicePredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            // The shared 4.3 attributes recolour this list while it draws and consume a left
            // double-click on a visible item.
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }

        public IFCShadingDevicePredefinedTypesEnum4x3()
        {
            List<string> enumNames = IFCElementPredefinedTypes4x3.IfcShadingDeviceTypes4x3.ToList();

            Name = "IfcShadingDevicePredefinedTypesEnum4.3";
            NickName = "IfcShadingDevicePredefinedTypesEnum4.3";
            Description = "Predefined types of IfcShadingDevice.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";

            ListItems.Clear();

            for (int i = 0; i < enumNames.Count; i++)
            {
                // The label and the quoted value both come from the same entry, so the output
                // always matches the text the user picked.
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
            }
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_ShadingDevice;
        public override System.Guid ComponentGuid => new System.Guid("221c67b0-4f2a-46a9-b271-8360bb26fa33");
    }
}

/*
 * Provides a Grasshopper value list of the chimney predefined types in
 * IFCElementPredefinedTypes4x3, and each item outputs its own name as a string. Drawing and
 * double-click handling come from EndPoints_IFCPredefinedTypes4x3Attributes, as in the other 4.3
 * predefined-type lists.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Linq;

namespace EndPoints.GHComponents
{

    public class IFCChimneyPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }

        public IFCChimneyPredefinedTypesEnum4x3()
        {
            List<string> enumNames = IFCElementPredefinedTypes4x3.IfcChimneyTypes4x3.ToList();

            Name = "IfcChimneyPredefinedTypesEnum4.3";
            NickName = "IfcChimneyPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcChimney.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";

            // Drops any items already in the list so that only the collection's entries remain, in
            // the collection's order.
            ListItems.Clear();

            for (int i = 0; i < enumNames.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
            }
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Chimney;
        /// <summary>
        /// Grasshopper uses this fixed id to match saved definitions to the component, so changing
        /// it would break files that already contain it.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("1a157d63-2d7c-453a-8315-065bb36ecdcf");
    }
}

/*
 * Provides a Grasshopper value list of the pile predefined types in IFCElementPredefinedTypes4x3,
 * with each item outputting its name as a quoted string. It uses
 * EndPoints_IFCPredefinedTypes4x3Attributes, so it shows the shared teal and green palette and
 * absorbs left double-clicks on its items.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Linq;

namespace EndPoints.GHComponents
{

    public class IFCPilePredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }

        public IFCPilePredefinedTypesEnum4x3()
        {
            List<string> enumNames = IFCElementPredefinedTypes4x3.IfcPileTypes4x3.ToList();

            Name = "IfcPilePredefinedTypesEnum4.3";
            NickName = "IfcPilePredefinedTypesEnum4.3";
            Description = "Predefined types of IfcPile.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";

            // Removes any existing items so that the list holds just the pile types from the
            // collection.
            ListItems.Clear();

            for (int i = 0; i < enumNames.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
            }
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Pile;
        /// <summary>
        /// Saved definitions locate the component by this id, so it must stay unchanged.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("3f7eb2b5-d78c-417a-a104-13f8cb0b60c2");
    }
}

/*
 * Provides a Grasshopper value list of the caisson foundation predefined types from
 * IFCElementPredefinedTypes4x3, with each entry giving its name as a quoted string. The list draws
 * and takes clicks through EndPoints_IFCPredefinedTypes4x3Attributes, so it shares that class's
 * recoloured palette and its handling of double-clicks on items.
 */
using EndPoints.Common;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System.Collections.Generic;
using System.Linq;

namespace EndPoints.GHComponents
{

    public class IFCCaissonFoundationPredefinedTypesEnum4x3 : GH_ValueList
    {
        /// <summary>
        /// Attaches the shared 4.3 attributes, which tint the list and absorb left double-clicks on
        /// a visible item.
        /// </summary>
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }

        public IFCCaissonFoundationPredefinedTypesEnum4x3()
        {
            List<string> enumNames = IFCElementPredefinedTypes4x3.IfcCaissonFoundationTypes4x3.ToList();

            Name = "IfcCaissonFoundationPredefinedTypesEnum4.3";
            NickName = "IfcCaissonFoundationPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcCaissonFoundation.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";

            ListItems.Clear();

            for (int i = 0; i < enumNames.Count; i++)
            {
                // Wrapping the expression in quotes makes the item evaluate to text, so an entry
                // named ABC is shown as ABC and outputs the string "ABC".
                ListItems.Add(new GH_ValueListItem($"{enumNames[i]}", $"\"{enumNames[i]}\""));
            }
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_CaissonFoundation;
        public override System.Guid ComponentGuid => new System.Guid("d381f3e4-6cfe-41ed-9fe3-60bf7b1b10ff");
    }
}

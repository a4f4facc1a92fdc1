/*
 * Puts IFC 4.3 predefined-type names into Grasshopper as drop-down value lists, one class per
 * element kind: footing, kerb, member, mooring device, navigation element, pavement, plate, rail,
 * railing, ramp, ramp flight, roof, slab, stair, stair flight and wall. All sixteen classes follow
 * the same pattern. The constructor reads one string sequence from IFCElementPredefinedTypes4x3,
 * sets the names and toolbar placement, and rebuilds ListItems with one item per string. Each item
 * outputs its string as quoted text. Every class also sets the same attributes type through
 * CreateAttributes, so they all draw and behave alike on the canvas.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EndPoints;
using EndPoints.Common;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Value list whose items are the strings in IFCElementPredefinedTypes4x3.IfcFootingTypes4x3,
    /// in source order; picking an item outputs that string as text.
    /// </summary>
    public class IFCFootingPredefinedTypesEnum4x3 : GH_ValueList
    {
        /// <summary>
        /// Grasshopper saves and reloads a component by this GUID, so changing it orphans the
        /// component in existing definitions; each class here carries its own distinct GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("870a5133-c685-4744-b402-b676e6da379f");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Footing;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        /// <summary>
        /// Grasshopper calls CreateAttributes when it needs the canvas attributes; assigning
        /// m_attributes here replaces the base value-list attributes with the shared 4.3 attributes
        /// type.
        /// </summary>
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCFootingPredefinedTypesEnum4x3() : base()
        {
            // ToList builds a new list so the loop below can use Count and an index; a null source
            // makes ToList throw ArgumentNullException, and an empty source leaves the value list
            // with no items.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcFootingTypes4x3.ToList();
            Name = "IfcFootingPredefinedTypesEnum4.3";
            NickName = "IfcFootingPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcFooting.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            // Clearing first means the list holds only the predefined types, not anything the base
            // constructor may already have put in ListItems.
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                // The first argument is the shown name and the second is the item's expression;
                // wrapping it in double quotes makes it evaluate to text, so an entry TEXT gives
                // name TEXT and expression "TEXT", which outputs the string TEXT.
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern as the footing list, filled from IfcKerbTypes4x3.
    /// </summary>
    public class IFCKerbPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("1e166979-9026-4b38-af41-03abf128e9fa");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Kerb;
        /// <summary>
        /// Primary exposure places the component in the first section of its subcategory panel,
        /// alongside the other fifteen lists here.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCKerbPredefinedTypesEnum4x3() : base()
        {
            // Items keep the order of IfcKerbTypes4x3, and a duplicate string in that source
            // becomes a duplicate item, because nothing here filters or sorts.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcKerbTypes4x3.ToList();
            Name = "IfcKerbPredefinedTypesEnum4.3";
            NickName = "IfcKerbPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcKerb.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcMemberTypes4x3.
    /// </summary>
    public class IFCMemberPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("0a05887b-6b51-425e-852e-0e1645d4cd81");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Member;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        /// <summary>
        /// Each constructor runs when Grasshopper creates the component, so the items are built
        /// again from the source sequence every time a list is placed or loaded.
        /// </summary>
        public IFCMemberPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcMemberTypes4x3.ToList();
            // Name and NickName are set to the same text, so the label does not change when the
            // canvas shows nicknames instead of full names.
            Name = "IfcMemberPredefinedTypesEnum4.3";
            NickName = "IfcMemberPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcMember.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcMooringDeviceTypes4x3.
    /// </summary>
    public class IFCMooringDevicePredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("95968577-830e-476a-b887-8274fbd05ad4");
        /// <summary>
        /// The icon comes from the project's embedded resources; a missing resource entry would
        /// show no icon instead of this bitmap.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_MooringDevice;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCMooringDevicePredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcMooringDeviceTypes4x3.ToList();
            Name = "IfcMooringDevicePredefinedTypesEnum4.3";
            NickName = "IfcMooringDevicePredefinedTypesEnum4.3";
            Description = "Predefined types of IfcMooringDevice.";
            // Category and SubCategory pick the toolbar tab and group; all sixteen classes share
            // both values, so they appear together.
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcNavigationElementTypes4x3.
    /// </summary>
    public class IFCNavigationElementPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("fcc8e201-4147-414d-a58c-c448a13f6e9c");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_NavigationElement;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCNavigationElementPredefinedTypesEnum4x3() : base()
        {
            // An element's list changes only when this source sequence changes, because the items
            // are copied from it in the constructor and not kept in sync afterwards.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcNavigationElementTypes4x3.ToList();
            Name = "IfcNavigationElementPredefinedTypesEnum4.3";
            NickName = "IfcNavigationElementPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcNavigationElement.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcPavementTypes4x3.
    /// </summary>
    public class IFCPavementPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("95fd60b7-7e05-4b53-91e1-06616c13fca1");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Pavement;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCPavementPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcPavementTypes4x3.ToList();
            Name = "IfcPavementPredefinedTypesEnum4.3";
            NickName = "IfcPavementPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcPavement.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                // Quoting is needed so that a type name is not read as a variable or number when
                // the expression is evaluated.
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcPlateTypes4x3.
    /// </summary>
    public class IFCPlatePredefinedTypesEnum4x3 : GH_ValueList
    {
        /// <summary>
        /// The GUID must stay unique across the plug-in; copying this class for a new element also
        /// means giving it a new GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("aa833562-be68-40ab-8d7e-5642be2ea965");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Plate;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCPlatePredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcPlateTypes4x3.ToList();
            Name = "IfcPlatePredefinedTypesEnum4.3";
            NickName = "IfcPlatePredefinedTypesEnum4.3";
            Description = "Predefined types of IfcPlate.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcRailTypes4x3.
    /// </summary>
    public class IFCRailPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("7cfc933a-9e76-4c9c-946e-bc138207a9f0");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Rail;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCRailPredefinedTypesEnum4x3() : base()
        {
            // A new rail type added to IfcRailTypes4x3 appears in this list without changes here,
            // since the loop takes every entry.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcRailTypes4x3.ToList();
            Name = "IfcRailPredefinedTypesEnum4.3";
            NickName = "IfcRailPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcRail.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcRailingTypes4x3, which is a separate source from the
    /// rail list above.
    /// </summary>
    public class IFCRailingPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("be8fc5fe-9ff7-45a8-b032-dcf0904cfe97");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Railing;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCRailingPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcRailingTypes4x3.ToList();
            Name = "IfcRailingPredefinedTypesEnum4.3";
            NickName = "IfcRailingPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcRailing.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcRampTypes4x3.
    /// </summary>
    public class IFCRampPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("851121b5-cdc4-48e5-b3bb-c2d2374f5336");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Ramp;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCRampPredefinedTypesEnum4x3() : base()
        {
            // The loop runs Count times, from index 0 to Count minus 1, so a three-entry source
            // gives three items.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcRampTypes4x3.ToList();
            Name = "IfcRampPredefinedTypesEnum4.3";
            NickName = "IfcRampPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcRamp.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcRampFlightTypes4x3, which is separate from the ramp
    /// source.
    /// </summary>
    public class IFCRampFlightPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("eec3f671-d5a7-4ee6-82e0-33d09f2df933");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_RampFlight;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCRampFlightPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcRampFlightTypes4x3.ToList();
            Name = "IfcRampFlightPredefinedTypesEnum4.3";
            NickName = "IfcRampFlightPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcRampFlight.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcRoofTypes4x3.
    /// </summary>
    public class IFCRoofPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("02a41dc1-eda7-4932-afc6-2e4283c11fe9");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Roof;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        /// <summary>
        /// Using the same attributes type as the other lists keeps the roof list drawn and handled
        /// like its siblings.
        /// </summary>
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCRoofPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcRoofTypes4x3.ToList();
            Name = "IfcRoofPredefinedTypesEnum4.3";
            NickName = "IfcRoofPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcRoof.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcSlabTypes4x3.
    /// </summary>
    public class IFCSlabPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("e4baa294-3052-4e18-bea6-7f7ecffbf5c9");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Slab;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCSlabPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcSlabTypes4x3.ToList();
            Name = "IfcSlabPredefinedTypesEnum4.3";
            NickName = "IfcSlabPredefinedTypesEnum4.3";
            // The Description text is what Grasshopper shows as the component's tooltip help; it
            // names the IFC entity and not the source sequence.
            Description = "Predefined types of IfcSlab.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcStairTypes4x3.
    /// </summary>
    public class IFCStairPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("6aacdf49-7828-48d9-b34f-cf53d95d5c37");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Stair;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCStairPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcStairTypes4x3.ToList();
            Name = "IfcStairPredefinedTypesEnum4.3";
            NickName = "IfcStairPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcStair.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcStairFlightTypes4x3, which is separate from the
    /// stair source.
    /// </summary>
    public class IFCStairFlightPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("40260860-22d0-4130-8553-475ee60ce70b");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_StairFlight;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCStairFlightPredefinedTypesEnum4x3() : base()
        {
            // A downstream input that expects an IFC type name receives the exact source string
            // here, so spelling and case come from IfcStairFlightTypes4x3 unchanged.
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcStairFlightTypes4x3.ToList();
            Name = "IfcStairFlightPredefinedTypesEnum4.3";
            NickName = "IfcStairFlightPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcStairFlight.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

    /// <summary>
    /// Same value-list pattern, filled from IfcWallTypes4x3; this is the last of the sixteen lists
    /// in this file.
    /// </summary>
    public class IFCWallPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("44e115ff-7143-4625-9786-500344aa9198");
        protected override System.Drawing.Bitmap Icon => Properties.Resources._4x3_Wall;
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void CreateAttributes() { m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this); }

        public IFCWallPredefinedTypesEnum4x3() : base()
        {
            List<string> predefinedTypesDescriptions = IFCElementPredefinedTypes4x3.IfcWallTypes4x3.ToList();
            Name = "IfcWallPredefinedTypesEnum4.3";
            NickName = "IfcWallPredefinedTypesEnum4.3";
            Description = "Predefined types of IfcWall.";
            Category = "EndPoints";
            SubCategory = "ElementPredefinedTypesEnums4.3";
            // As in every class here, ListItems is cleared before the loop, so constructing the
            // component twice never stacks two copies of the wall types.
            ListItems.Clear();
            for (int i = 0; i < predefinedTypesDescriptions.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(predefinedTypesDescriptions[i], "\"" + predefinedTypesDescriptions[i] + "\""));
            }
        }
    }

}

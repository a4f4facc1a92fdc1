/*
 * Supplies Grasshopper value-list components, one per building element kind, each filled with that
 * element's predefined type names taken from static string collections in
 * IFCElementPredefinedTypes4 or IFCElementPredefinedTypes4x3. Each constructor clears the
 * inherited items and adds one item per name, wrapping the name in quotes as the item expression
 * so the list outputs text. CreateAttributes swaps in EndPoints_IFCPredefinedTypes4Attributes or
 * EndPoints_IFCPredefinedTypes4x3Attributes. The first of these is defined here: it recolours the
 * list by changing the shared GH_Skin palettes around the base render and then restoring them, and
 * it consumes left double-clicks on a visible item's box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using EndPoints.Common;

namespace EndPoints.GHComponents
{
    /// <summary>
    /// Value list of IfcStairFlight predefined types for the IFC 4 family, filled from
    /// IFCElementPredefinedTypes4.IfcStairFlightTypes4 in the order that collection yields them.
    /// </summary>
    public class IFCStairFlightPredefinedTypesEnum4 : GH_ValueList
    {
        /// <summary>
        /// Grasshopper calls this to build the object's canvas attributes, so assigning the custom
        /// class here is what gives the list its colours and double-click handling instead of the
        /// stock value-list behaviour.
        /// </summary>
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCStairFlightPredefinedTypesEnum4() : base()
        {
            this.Name = "IfcStairFlightPredefinedTypesEnum4";
            this.NickName = "IfcStairFlightPredefinedTypesEnum4";
            this.Description = "Predefined types of IfcStairFlight.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            // ToList turns the source collection into a list so the loop below can index it by
            // Count.
            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcStairFlightTypes4.ToList();
            // Drops any items the base constructor may have added, so the component holds only the
            // IFC names.
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                // The visible name is the raw string, and the expression is that string in double
                // quotes, so evaluating it gives text: an entry ABC is shown as ABC and stored as
                // "ABC" with quotes, rather than being read as a number or variable.
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        /// <summary>
        /// Primary exposure places the component in the first section of its panel on the
        /// Grasshopper ribbon.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        /// <summary>
        /// Each list has its own embedded bitmap; the _4_ resource prefix marks the IFC 4 family.
        /// </summary>
        protected override Bitmap Icon => Properties.Resources._4_StairFlight;
        /// <summary>
        /// Grasshopper stores this Guid in saved definitions to find the component again, so it
        /// must stay fixed and differ from every other component's Guid; changing it stops existing
        /// files from loading this list.
        /// </summary>
        public override Guid ComponentGuid => new Guid("fc018629-d1cf-4f42-8647-ae9c89b489da");
    }
    /// <summary>
    /// IfcWall counterpart of the stair-flight list, built the same way from
    /// IFCElementPredefinedTypes4.IfcWallTypes4 with its own icon and Guid.
    /// </summary>
    public class IFCWallPredefinedTypesEnum4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCWallPredefinedTypesEnum4() : base()
        {
            this.Name = "IfcWallPredefinedTypesEnum4";
            this.NickName = "IfcWallPredefinedTypesEnum4";
            this.Description = "Predefined types of IfcWall.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            // Source collection for wall types; item order on the canvas follows this collection.
            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcWallTypes4.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4_Wall;
        public override Guid ComponentGuid => new Guid("20405db8-49e2-41f4-9e81-8f87b57ac67d");
    }
    /// <summary>
    /// IfcWindow list for the IFC 4 family, following the same construction steps as the lists
    /// above.
    /// </summary>
    public class IFCWindowPredefinedTypesEnum4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCWindowPredefinedTypesEnum4() : base()
        {
            this.Name = "IfcWindowPredefinedTypesEnum4";
            this.NickName = "IfcWindowPredefinedTypesEnum4";
            this.Description = "Predefined types of IfcWindow.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            // Window type names come from IFCElementPredefinedTypes4.IfcWindowTypes4; an empty
            // collection would leave the list with no items after the Clear below.
            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcWindowTypes4.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4_Window;
        public override Guid ComponentGuid => new Guid("0765e0ba-2409-4103-bb49-8ad77dd095e3");
    }
    /// <summary>
    /// IfcPile list for the IFC 4 family; like the others it shares the
    /// ElementPredefinedTypesEnums4 subcategory, which groups these lists in one ribbon panel.
    /// </summary>
    public class IFCPilePredefinedTypesEnum4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCPilePredefinedTypesEnum4() : base()
        {
            this.Name = "IfcPilePredefinedTypesEnum4";
            this.NickName = "IfcPilePredefinedTypesEnum4";
            this.Description = "Predefined types of IfcPile.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            // Pile types are read once, at construction; later changes to the source collection do
            // not reach an already placed component.
            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcPileTypes4.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4_Pile;
        public override Guid ComponentGuid => new Guid("2dde0d58-667c-4979-962b-87b7ec5e4450");
    }
    /// <summary>
    /// IfcChimney list for the IFC 4 family, filled from
    /// IFCElementPredefinedTypes4.IfcChimneyTypes4.
    /// </summary>
    public class IFCChimneyPredefinedTypesEnum4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCChimneyPredefinedTypesEnum4() : base()
        {
            this.Name = "IfcChimneyPredefinedTypesEnum4";
            this.NickName = "IfcChimneyPredefinedTypesEnum4";
            this.Description = "Predefined types of IfcChimney.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcChimneyTypes4.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4_Chimney;
        /// <summary>
        /// Distinct from every other Guid in this file, as Grasshopper requires for separate
        /// component types.
        /// </summary>
        public override Guid ComponentGuid => new Guid("ccd4e94b-d2b7-4003-9255-2b89b4e10038");
    }
    /// <summary>
    /// IfcShadingDevice list, the last of the IFC 4 family here, using the shared IFC 4 attributes
    /// class for drawing and clicks.
    /// </summary>
    public class IFCShadingDevicePredefinedTypesEnum4 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4Attributes(this);
        }
        public IFCShadingDevicePredefinedTypesEnum4() : base()
        {
            this.Name = "IfcShadingDevicePredefinedTypesEnum4";
            this.NickName = "IfcShadingDevicePredefinedTypesEnum4";
            this.Description = "Predefined types of IfcShadingDevice.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4";

            List<String> absorberTypeList = IFCElementPredefinedTypes4.IfcShadingDeviceTypes4.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4_ShadingDevice;
        public override Guid ComponentGuid => new Guid("c7c392e0-dfa3-41db-acbf-a2adf8460e6f");
    }
    /// <summary>
    /// Canvas attributes shared by the IFC 4 value lists, changing only colouring and left
    /// double-click handling and leaving everything else to GH_ValueListAttributes.
    /// </summary>
    public class EndPoints_IFCPredefinedTypes4Attributes : GH_ValueListAttributes
    {
        public EndPoints_IFCPredefinedTypes4Attributes(GH_ValueList owner) : base(owner) { }
        /// <summary>
        /// GH_Skin palettes are static and read by every object the canvas draws, so this method
        /// saves the four palettes, swaps in its own colours for the Objects channel, lets the base
        /// draw the list, and puts the saved styles back before returning.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            // Saved before any change so the restore below puts back exactly what other components
            // expect, including palettes other code may have customised.
            GH_PaletteStyle HPaletteHiddenStandard = GH_Skin.palette_hidden_standard;
            GH_PaletteStyle HPaletteHiddenSelected = GH_Skin.palette_hidden_selected;
            GH_PaletteStyle NPaletteNormalStandard = GH_Skin.palette_normal_standard;
            GH_PaletteStyle NPaletteNormalSelected = GH_Skin.palette_normal_selected;

            // Four shades from dark olive (102,102,0) for hidden unselected up to bright yellow
            // (255,255,51) for normal selected; in both the hidden and normal pairs the selected
            // shade is lighter than the standard one.
            Color PaletteHiddenStandard = Color.FromArgb(102, 102, 0);
            Color PaletteHiddenSelected = Color.FromArgb(204, 204, 0);
            Color PaletteNormalStandard = Color.FromArgb(153, 153, 0);
            Color PaletteNormalSelected = Color.FromArgb(255, 255, 51);

            // Only the Objects channel is recoloured; other channels are drawn by the base with
            // the skin unchanged.
            if (channel == GH_CanvasChannel.Objects)
            {
                // New palette styles are built from the chosen colours on each Objects-channel
                // render.
                GH_Skin.palette_hidden_standard = new GH_PaletteStyle(PaletteHiddenStandard);
                GH_Skin.palette_hidden_selected = new GH_PaletteStyle(PaletteHiddenSelected);
                GH_Skin.palette_normal_standard = new GH_PaletteStyle(PaletteNormalStandard);
                GH_Skin.palette_normal_selected = new GH_PaletteStyle(PaletteNormalSelected);
            }
            // The base class draws the list body and items with whatever GH_Skin palettes are set
            // at this moment, which is how the swapped colours take effect.
            base.Render(canvas, graphics, channel);
            // Restoring right after drawing keeps the yellow styles from leaking into the next
            // objects the canvas draws.
            GH_Skin.palette_hidden_standard = HPaletteHiddenStandard;
            GH_Skin.palette_hidden_selected = HPaletteHiddenSelected;
            GH_Skin.palette_normal_standard = NPaletteNormalStandard;
            GH_Skin.palette_normal_selected = NPaletteNormalSelected;

            if (channel != GH_CanvasChannel.Wires)
            {
                GH_Skin.palette_hidden_standard = HPaletteHiddenStandard;
                GH_Skin.palette_hidden_selected = HPaletteHiddenSelected;
                GH_Skin.palette_normal_standard = NPaletteNormalStandard;
                GH_Skin.palette_normal_selected = NPaletteNormalSelected;
            }
        }
        /// <summary>
        /// A left double-click landing inside the name box of a visible item returns Handled
        /// without calling the base, so the base handler never sees that click; any other button,
        /// or a click outside every visible box, goes to the base implementation.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (GH_ValueListItem current in Owner.ListItems)
                {
                    // Hidden items are skipped, so only items currently shown can capture the
                    // click.
                    if (!current.IsVisible) continue;

                    // BoxName is the item's name rectangle, tested against the click's canvas
                    // location; the first visible item whose box contains the point ends the
                    // search.
                    if (current.BoxName.Contains(e.CanvasLocation))
                    {
                        return GH_ObjectResponse.Handled;
                    }
                }
            }

            return base.RespondToMouseDoubleClick(sender, e);
        }
    }

    /// <summary>
    /// First of the IFC 4.3 lists; these use EndPoints_IFCPredefinedTypes4x3Attributes, collections
    /// from IFCElementPredefinedTypes4x3 and the ElementPredefinedTypesEnums4.3 subcategory, so
    /// they sit in a separate panel from the IFC 4 lists.
    /// </summary>
    public class IFCBuildingElementProxyPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCBuildingElementProxyPredefinedTypesEnum4x3() : base()
        {
            // The 4.3 suffix keeps these names apart from IFC 4 lists for the same element.
            this.Name = "IfcBuildingElementProxyPredefinedTypesEnum4.3";
            this.NickName = "IfcBuildingElementProxyPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcBuildingElementProxy.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            // Proxy type names for the 4.3 family; the same quoting rule as in the IFC 4 lists
            // applies to each one.
            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcBuildingElementProxyTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        /// <summary>
        /// The _4x3_ resource prefix marks icons of the IFC 4.3 family.
        /// </summary>
        protected override Bitmap Icon => Properties.Resources._4x3_BuildingElementProxy;
        public override Guid ComponentGuid => new Guid("22a38cbf-93ba-45b8-b1bc-d898d814f2d5");
    }
    /// <summary>
    /// IfcBeam list for the 4.3 family, built from IFCElementPredefinedTypes4x3.IfcBeamTypes4x3.
    /// </summary>
    public class IFCBeamPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCBeamPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcBeamPredefinedTypesEnum4.3";
            this.NickName = "IfcBeamPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcBeam.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcBeamTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Beam;
        public override Guid ComponentGuid => new Guid("28ca5aea-8233-4bf0-ae5d-a03076d48198");
    }
    /// <summary>
    /// IfcBearing list for the 4.3 family.
    /// </summary>
    public class IFCBearingPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCBearingPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcBearingPredefinedTypesEnum4.3";
            this.NickName = "IfcBearingPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcBearing.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            // Bearing type names, read once when the component is constructed.
            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcBearingTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Bearing;
        public override Guid ComponentGuid => new Guid("fc95d5f0-67c5-4d30-a2ab-ee16700e5783");
    }
    /// <summary>
    /// IfcColumn list for the 4.3 family, built by the same steps as the other lists.
    /// </summary>
    public class IFCColumnPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
           m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCColumnPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcColumnPredefinedTypesEnum4,3";
            this.NickName = "IfcColumnPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcColumn.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcColumnTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Column;
        public override Guid ComponentGuid => new Guid("a233f454-e70e-431c-924d-d06acef72014");
    }
    /// <summary>
    /// IfcCovering list for the 4.3 family, filled from
    /// IFCElementPredefinedTypes4x3.IfcCoveringTypes4x3.
    /// </summary>
    public class IFCCoveringPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCCoveringPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcCoveringPredefinedTypesEnum4.3";
            this.NickName = "IfcCoveringPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcCovering.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcCoveringTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Covering;
        public override Guid ComponentGuid => new Guid("25c6a4b1-da5e-4205-b498-cc4493b32bf7");
    }
    /// <summary>
    /// IfcCourse list for the 4.3 family.
    /// </summary>
    public class IFCCoursePredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCCoursePredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcCoursePredefinedTypesEnum4.3";
            this.NickName = "IfcCoursePredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcCourse.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcCourseTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Course;
        public override Guid ComponentGuid => new Guid("3dcdd407-440a-4d11-aa41-35b6a8354af0");
    }
    /// <summary>
    /// IfcCurtainWall list for the 4.3 family, sharing the 4.3 attributes class for drawing and
    /// clicks.
    /// </summary>
    public class IFCCurtainWallPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCCurtainWallPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcCurtainWallPredefinedTypesEnum4.3";
            this.NickName = "IfcCurtainWallPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcCurtainWall.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcCurtainWallTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_CurtainWall;
        public override Guid ComponentGuid => new Guid("9f3ad33e-e2d2-4093-b5be-5d6620422607");
    }
    /// <summary>
    /// IfcDoor list, the last of the 4.3 family here, filled from
    /// IFCElementPredefinedTypes4x3.IfcDoorTypes4x3.
    /// </summary>
    public class IFCDoorPredefinedTypesEnum4x3 : GH_ValueList
    {
        public override void CreateAttributes()
        {
            m_attributes = new EndPoints_IFCPredefinedTypes4x3Attributes(this);
        }
        public IFCDoorPredefinedTypesEnum4x3() : base()
        {
            this.Name = "IfcDoorPredefinedTypesEnum4.3";
            this.NickName = "IfcDoorPredefinedTypesEnum4.3";
            this.Description = "Predefined types of IfcDoor.";
            this.Category = "EndPoints";
            this.SubCategory = "ElementPredefinedTypesEnums4.3";

            List<String> absorberTypeList = IFCElementPredefinedTypes4x3.IfcDoorTypes4x3.ToList();
            ListItems.Clear();
            for (int i = 0; i < absorberTypeList.Count; i++)
            {
                ListItems.Add(new GH_ValueListItem(absorberTypeList[i], "\"" + absorberTypeList[i] + "\""));
            }
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => Properties.Resources._4x3_Door;
        /// <summary>
        /// Like every ComponentGuid here, this value must not change once definitions using the
        /// door list have been saved.
        /// </summary>
        public override Guid ComponentGuid => new Guid("da6f5bcf-b444-4cb6-afa8-8aced6a054b0");
    }
}

/*
 * Recolours Grasshopper value lists and narrows how they answer double-clicks. Render swaps the
 * four shared GH_Skin palette styles for fixed teal and green ones while the base renderer draws,
 * then puts the saved styles back. RespondToMouseDoubleClick consumes a left double-click on a
 * visible item's box and passes every other double-click to the base class.
 */
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Special;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;

namespace EndPoints.GHComponents
{
    public class EndPoints_IFCPredefinedTypes4x3Attributes : GH_ValueListAttributes
    {
        public EndPoints_IFCPredefinedTypes4x3Attributes(GH_ValueList owner) : base(owner)
        {
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            // GH_Skin palettes are static and shared by every object on the canvas, so the current
            // styles are saved here and restored once this object has been drawn.
            var defaultHidden = GH_Skin.palette_hidden_standard;
            var selectedHidden = GH_Skin.palette_hidden_selected;
            var defaultPresent = GH_Skin.palette_normal_standard;
            var selectedPresent = GH_Skin.palette_normal_selected;

            var customHidden = Color.FromArgb(0, 102, 102);
            var customHiddenSelected = Color.FromArgb(0, 153, 76);
            var customPresent = Color.FromArgb(0, 204, 204);
            var customPresentSelected = Color.FromArgb(0, 204, 102);

            // The custom styles apply only in the Objects channel; in every other channel the base
            // class draws with the styles already set.
            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Skin.palette_hidden_standard = new GH_PaletteStyle(customHidden);
                GH_Skin.palette_hidden_selected = new GH_PaletteStyle(customHiddenSelected);
                GH_Skin.palette_normal_standard = new GH_PaletteStyle(customPresent);
                GH_Skin.palette_normal_selected = new GH_PaletteStyle(customPresentSelected);
            }
            base.Render(canvas, graphics, channel);

            // Restoring right after base.Render keeps the custom colours from spreading to objects
            // drawn later in the same pass.
            GH_Skin.palette_hidden_standard = defaultHidden;
            GH_Skin.palette_hidden_selected = selectedHidden;
            GH_Skin.palette_normal_standard = defaultPresent;
            GH_Skin.palette_normal_selected = selectedPresent;

            if (channel != GH_CanvasChannel.Wires)
            {
                GH_Skin.palette_hidden_standard = defaultHidden;
                GH_Skin.palette_hidden_selected = selectedHidden;
                GH_Skin.palette_normal_standard = defaultPresent;
                GH_Skin.palette_normal_selected = selectedPresent;
            }
        }

        public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return base.RespondToMouseDoubleClick(sender, e);
            }

            foreach (GH_ValueListItem item in Owner.ListItems)
            {
                if (!item.IsVisible || !item.BoxName.Contains(e.CanvasLocation))
                {
                    continue;
                }

                // Returning Handled stops the base class from acting on a double-click over an
                // item; a click outside every visible box falls through below.
                return GH_ObjectResponse.Handled;
            }

            return base.RespondToMouseDoubleClick(sender, e);
        }
    }
}

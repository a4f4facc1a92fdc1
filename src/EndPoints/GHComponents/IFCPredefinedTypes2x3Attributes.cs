/*
 * Draws a value list in custom pink palettes and keeps double-clicks on visible items from
 * reaching the base handler. Render swaps four GH_Skin palette styles around the base drawing call
 * and then restores the saved ones, so objects drawn afterwards keep the usual colours.
 */
using EndPoints.Common;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters.Hints;
using System;
using System.Linq;
using Drawing = System.Drawing;
using Windows = System.Windows.Forms;

namespace EndPoints.GHComponents
{
    public class EndPoints_IFCPredefinedTypes2x3Attributes : GH_ValueListAttributes
    {
      public EndPoints_IFCPredefinedTypes2x3Attributes(GH_ValueList owner) : base(owner) { }

      protected override void Render(GH_Canvas canvas, Drawing.Graphics graphics, GH_CanvasChannel channel)
      {
        // The current styles are saved first because GH_Skin palettes are shared by every object
        // on the canvas.
        GH_PaletteStyle style = GH_Skin.palette_hidden_standard;//unselected hidden
        GH_PaletteStyle style2 = GH_Skin.palette_hidden_selected;//selected hidden
        GH_PaletteStyle style3 = GH_Skin.palette_normal_standard;//unhidden unselected
        GH_PaletteStyle style4 = GH_Skin.palette_normal_selected;//unhidden selected
        // Only the Objects channel gets the custom colours; other channels draw with the palettes
        // already in place.
        if (channel == GH_CanvasChannel.Objects)
        {
          GH_Skin.palette_hidden_standard = new GH_PaletteStyle(Drawing.Color.FromArgb(153, 0, 76));
          GH_Skin.palette_hidden_selected = new GH_PaletteStyle(Drawing.Color.FromArgb(255, 0, 127));
          GH_Skin.palette_normal_standard = new GH_PaletteStyle(Drawing.Color.FromArgb(204, 0, 102));
          GH_Skin.palette_normal_selected = new GH_PaletteStyle(Drawing.Color.FromArgb(255, 51, 153));
        }
        base.Render(canvas, graphics, channel);
        // Restoring right after base.Render limits the custom colours to this object's own
        // drawing.
        GH_Skin.palette_hidden_standard = style;
        GH_Skin.palette_hidden_selected = style2;
        GH_Skin.palette_normal_standard = style3;
        GH_Skin.palette_normal_selected = style4;
        if (channel != GH_CanvasChannel.Wires)
        {
          GH_Skin.palette_hidden_standard = style;
          GH_Skin.palette_hidden_selected = style2;
          GH_Skin.palette_normal_standard = style3;
          GH_Skin.palette_normal_selected = style4;
        }
      }

      public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
      {
        if (e.Button == Windows.MouseButtons.Left)
        {
          foreach (GH_ValueListItem item in base.Owner.ListItems)
          {
            if (item.IsVisible)
            {
              // A left double-click inside any visible item's box is marked handled, so the base
              // class never sees it; clicks elsewhere, or with another button, go to
              // base.RespondToMouseDoubleClick.
              if (item.BoxName.Contains(e.CanvasLocation))
              {
                return GH_ObjectResponse.Handled;
              }
            }
          }
        }
        return base.RespondToMouseDoubleClick(sender, e);
      }
    }
}

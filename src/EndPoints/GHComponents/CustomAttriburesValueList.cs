/*
 * Gives a value list canvas attributes that swallow left double-clicks on a visible item's name
 * box, leaving all other double-clicks to the base value list.
 */
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Special;
using System;
using System.Linq;

namespace EndPoints.GHComponents
{
    public class CustomAttriburesValueList : GH_ValueListAttributes
    {
        public CustomAttriburesValueList(GH_ValueList owner) : base(owner)
        { }
        public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                foreach (GH_ValueListItem p in Owner.ListItems)
                {
                    // Hidden items are skipped so only boxes currently shown can capture the
                    // click.
                    if (!p.IsVisible) continue;

                    if (p.BoxName.Contains(e.CanvasLocation))
                    {
                        return GH_ObjectResponse.Handled; //Response to mouse double clicks on list name.
                    }

                }
            }

            // Non-left buttons, and left clicks outside every visible name box, reach this
            // fallback.
            return base.RespondToMouseDoubleClick(sender, e);
        }
    }

}

/*
 * Provides a Grasshopper value list filled with the IFC schema names from IFCCollections, together
 * with canvas attributes that consume a left double-click on a visible item before the base value
 * list sees it.
 */
namespace EndPoints.GHComponents
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using EndPoints.Common;

    using Grasshopper;
    using Grasshopper.GUI;
    using Grasshopper.GUI.Canvas;
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Special;

    using Rhino.NodeInCode;

    public class IFCSchema : GH_ValueList
    {
        #region Properties
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.IFCSchema;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("2D1E5409-897E-4C59-B4A4-F18E6A52B6F1"); }
        }

        #endregion

        #region Methods

        public override void CreateAttributes()
        {
            // Swaps in the custom attributes so that item double-clicks are intercepted.
            base.m_attributes = new CustomAttributesValueList(this);
        }
        public IFCSchema()
            : base()
        {
            var ifcSchemas = IFCCollections.IFCSchemas.ToList();

            Name = "IFCSchema ";
            NickName = "IFCSchema";
            Description = "IFC Schemas aviable for export.";
            Category = "EndPoints";
            SubCategory = "IFC";

            // The base list's default items are cleared so that only schema entries remain.
            base.ListItems.Clear();
            for (int i = 0; i < ifcSchemas.Count; i++)
            {
                // Each item shows the schema name and carries it wrapped in double quotes, so its
                // value evaluates as a text literal.
                base.ListItems.Add(new GH_ValueListItem(ifcSchemas[i], "\"" + ifcSchemas[i] + "\""));
            }
        }

        #endregion
    }

    /// <summary>
    /// Value list attributes that filter double-clicks before the default behaviour runs.
    /// </summary>
    public class CustomAttributesValueList : GH_ValueListAttributes
    {
        #region Constructors

        /// <summary>
		/// Initializes a new instance of the CustomAttributesValueList class.
		/// </summary>
		/// <param name="owner"></param>
		public CustomAttributesValueList(GH_ValueList owner) : base(owner) { }

		#endregion

		/// <summary>
		/// Disable direct selection of value list item on canvas.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
		{
			if (e.Button == MouseButtons.Left)
			{
				foreach (GH_ValueListItem item in this.Owner.ListItems)
				{
					// Hidden items are skipped, so only a hit on a shown item's box is swallowed.
					if (!item.IsVisible) continue;

					if (item.BoxName.Contains(e.CanvasLocation))
					{
						return GH_ObjectResponse.Handled;
					}
				}
			}

			// Clicks with other buttons, or outside every visible item, go on to the default
			// handling.
			return base.RespondToMouseDoubleClick(sender, e);
		}
	}
}

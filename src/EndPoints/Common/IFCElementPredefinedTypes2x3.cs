/*
 * Holds readable predefined-type labels for building element classes of the IFC 2x3 schema, with
 * one static string array per element class named after the class plus a Types2x3 suffix. The
 * fields are not readonly, so code anywhere in the assembly that writes an element or reassigns a
 * field changes what every other reader gets. Nothing here chooses between the arrays; a caller
 * picks one by field name.
 */
namespace EndPoints.Common
{
    internal static class IFCElementPredefinedTypes2x3
    {
        /// <summary>
        /// Proxy elements get only the Not defined label, so this class has a single choice to
        /// offer.
        /// </summary>
        internal static string[] IfcBuildingElementProxyTypes2x3 = new string[] { "Not defined" };
        internal static string[] IfcBeamTypes2x3 = new string[] { "Beam", "Joist", "Lintel", "T beam", "Not defined" };
        internal static string[] IfcColumnTypes2x3 = new string[] { "Column", "Not defined" };
        internal static string[] IfcCoveringTypes2x3 = new string[] { "Ceiling", "Flooring", "Cladding", "Roofing", "Insulation", "Membrane", "Sleeving", "Wrapping", "Not defined" };
        internal static string[] IfcCurtainWallTypes2x3 = new string[] { "Not defined" };
        internal static string[] IfcFootingTypes2x3 = new string[] { "Footing beam", "Pad footing", "Pile cap", "Strip footing", "Not defined" };
        /// <summary>
        /// This member list matches IfcMemberTypes4 in the IFC 4 table label for label and in the
        /// same order.
        /// </summary>
        internal static string[] IfcMemberTypes2x3 = new string[] { "Brace", "Chord", "Collar", "Member", "Mullion", "Plate", "Post", "Purlin", "Rafter", "Stringer", "Strut", "Stud", "Not defined" };
        internal static string[] IfcPlateTypes2x3 = new string[] { "Curtain panel", "Sheet", "Not defined" };
        internal static string[] IfcRailingTypes2x3 = new string[] { "Handrail", "Guardrail", "Balustrade", "Not defined" };
        internal static string[] IfcRampTypes2x3 = new string[] { "Straight run ramp", "Two straight run ramp", "Quarter turn ramp", "Two quarter turn ramp", "Half turn ramp", "Spiral ramp", "Not defined" };
        internal static string[] IfcRampFlightTypes2x3 = new string[] { "Straight", "Spiral", "Not defined" };
        internal static string[] IfcSlabTypes2x3 = new string[] { "Floor", "Roof", "Landing", "Base slab" };
        /// <summary>
        /// These fifteen stair labels, Not defined included, are identical in content and order to
        /// IfcStairTypes4.
        /// </summary>
        internal static string[] IfcStairTypes2x3 = new string[] { "Straight run stair", "Two straight run stair", "Quarter winding stair", "Quarter turn stair", "Half winding stair", "Half turn stair", "Two quarter winding stair", "Two quarter turn stair", "Three quarter winding stair", "Three quarter turn stair", "Spiral stair", "Double return stair", "Curved run stair", "Two curved run stair", "Not defined" };
        internal static string[] IfcStairFlightTypes2x3 = new string[] { "Straight", "Winder", "Spiral", "Curved", "Freeform", "Not defined" };
        internal static string[] IfcWallTypes2x3 = new string[] { "Standard", "Polygonal", "Shear", "Not defined" };
        /// <summary>
        /// Only three specific pile labels exist in 2x3; the IFC 4 table puts Bored, Driven and Jet
        /// grouting ahead of these same three.
        /// </summary>
        internal static string[] IfcPileTypes2x3 = new string[] { "Cohesion", "Friction", "Support", "Not defined" };
    }
}

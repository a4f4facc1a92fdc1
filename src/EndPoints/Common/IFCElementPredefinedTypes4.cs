/*
 * Gives the IFC 4 counterparts of the 2x3 label arrays, again one static string array per element
 * class, named after the class plus a Types4 suffix. Every array here ends with Not defined. The
 * other labels keep a hand-set order in which new IFC 4 values sit among the 2x3 ones, for example
 * Hollowcore placed after Joist and Spandrel after Lintel in the beam list. Classes that have no
 * 2x3 array, such as doors, windows, roofs, chimneys and shading devices, get their own arrays
 * here. The fields are not readonly, so any element write or reassignment is seen by every reader.
 */
namespace EndPoints.Common
{
    internal static class IFCElementPredefinedTypes4
    {
        /// <summary>
        /// Unlike the single-entry 2x3 proxy list, this one offers five specific labels ahead of
        /// Not defined.
        /// </summary>
        internal static string[] IfcBuildingElementProxyTypes4 = new string[] { "Complex", "Element", "Partial", "Provision for void", "Provision for space", "Not defined" };
        internal static string[] IfcBeamTypes4 = new string[] { "Beam", "Joist", "Hollowcore", "Lintel", "Spandrel", "T beam", "Not defined" };
        /// <summary>
        /// Pilaster is the one label added to columns relative to 2x3.
        /// </summary>
        internal static string[] IfcColumnTypes4 = new string[] { "Column", "Pilaster", "Not defined" };
        /// <summary>
        /// Covering gains Molding and Skirting board, inserted after Roofing, while the other eight
        /// 2x3 covering labels keep their order.
        /// </summary>
        internal static string[] IfcCoveringTypes4 = new string[] { "Ceiling", "Flooring", "Cladding", "Roofing", "Molding", "Skirting board", "Insulation", "Membrane", "Sleeving", "Wrapping", "Not defined" };
        internal static string[] IfcCurtainWallTypes4 = new string[] { "Not defined" };
        internal static string[] IfcDoorTypes4 = new string[] { "Door", "Gate", "Trapdoor", "Not defined" };
        internal static string[] IfcMemberTypes4 = new string[] { "Brace", "Chord", "Collar", "Member", "Mullion", "Plate", "Post", "Purlin", "Rafter", "Stringer", "Strut", "Stud", "Not defined" };
        internal static string[] IfcPlateTypes4 = new string[] { "Curtain panel", "Sheet", "Not defined" };
        internal static string[] IfcRailingTypes4 = new string[] { "Handrail", "Guardrail", "Balustrade", "Not defined" };
        internal static string[] IfcRampTypes4 = new string[] { "Straight run ramp", "Two straight run ramp", "Quarter turn ramp", "Two quarter turn ramp", "Half turn ramp", "Spiral ramp", "Not defined" };
        internal static string[] IfcRampFlightTypes4 = new string[] { "Straight", "Spiral", "Not defined" };
        internal static string[] IfcRoofTypes4 = new string[] { "Flat roof", "Shed roof", "Gable roof", "Hip roof", "Hipped gable roof", "Gambrel roof", "Mansard roof", "Barrel roof", "Rainbow roof", "Butterfly roof", "Pavilion roof", "Dome roof", "Freeform", "Not defined" };
        internal static string[] IfcSlabTypes4 = new string[] { "Floor", "Roof", "Landing", "Base slab", "Not defined" };
        internal static string[] IfcStairTypes4 = new string[] { "Straight run stair", "Two straight run stair", "Quarter winding stair", "Quarter turn stair", "Half winding stair", "Half turn stair", "Two quarter winding stair", "Two quarter turn stair", "Three quarter winding stair", "Three quarter turn stair", "Spiral stair", "Double return stair", "Curved run stair", "Two curved run stair", "Not defined" };
        internal static string[] IfcStairFlightTypes4 = new string[] { "Straight", "Winder", "Spiral", "Curved", "Freeform", "Not defined" };
        /// <summary>
        /// Walls grow from four labels in 2x3 to ten here; Shear, Standard and Polygonal are kept
        /// but now sit among the new labels instead of at the front.
        /// </summary>
        internal static string[] IfcWallTypes4 = new string[] { "Movable", "Parapet", "Partitioning", "Plumbin gwall", "Shear", "Solid wall", "Standard", "Polygonal", "Elemented wall", "Not defined" };
        internal static string[] IfcWindowTypes4 = new string[] { "Window", "Skylight", "Light dome", "Not defined" };
        /// <summary>
        /// Chimney, like curtain wall, has no specific label and offers only Not defined.
        /// </summary>
        internal static string[] IfcChimneyTypes4 = new string[] { "Not defined" };
        internal static string[] IfcShadingDeviceTypes4 = new string[] { "Jalousie", "Shutter", "Awning", "Not defined" };
        /// <summary>
        /// Caisson foundation is placed first, ahead of the four footing labels shared with 2x3.
        /// </summary>
        internal static string[] IfcFootingTypes4 = new string[] { "Caisson foundation", "Footing beam", "Pad footing", "Pile cap", "Strip footing", "Not defined" };
        internal static string[] IfcPileTypes4 = new string[] { "Bored", "Driven", "Jet grouting", "Cohesion", "Friction", "Support", "Not defined" };
    }
}

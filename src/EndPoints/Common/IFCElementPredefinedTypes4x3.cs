/*
 * Lists readable predefined-type labels for IFC 4x3 element classes. It covers the building
 * classes of the IFC 4 table plus infrastructure classes such as bearings, courses, kerbs, mooring
 * devices, navigation elements, pavements, rails, caisson foundations, earthworks and reinforced
 * soil. Each static string array is named after its class with a Types4x3 suffix. In every array
 * the labels other than Not defined are sorted alphabetically with spaces ignored, and Not defined
 * comes last, so Hipped gable roof (hippedgableroof) precedes Hip roof (hiproof). The fields are
 * not readonly, so an element write or reassignment anywhere in the assembly is seen by every
 * reader.
 */
namespace EndPoints.Common
{
    internal static class IFCElementPredefinedTypes4x3
    {
        /// <summary>
        /// Holds the same five specific proxy labels as IFC 4, but with the two Provision entries
        /// swapped to fit the alphabetical order (space before void).
        /// </summary>
        internal static string[] IfcBuildingElementProxyTypes4x3 = new string[] { "Complex", "Element", "Partial", "Provision for space", "Provision for void", "Not defined" };
        /// <summary>
        /// Beam labels grow from seven in IFC 4 to thirteen here, and the IFC 4 label Hollowcore
        /// appears as two words, Hollow core, sorted after Hat stone.
        /// </summary>
        internal static string[] IfcBeamTypes4x3 = new string[] { "Beam", "Cornice", "Diaphragm", "Edge beam", "Girder segment", "Hat stone", "Hollow core", "Joist", "Lintel", "Pier cap", "Spandrel", "T beam", "Not defined" };
        internal static string[] IfcBearingTypes4x3 = new string[] { "Cylindrical", "Disk", "Elastomeric", "Guide", "Pot", "Rocker", "Roller", "Spherical", "Not defined" };
        /// <summary>
        /// Pier stem sorts before Pier stem segment because it is a prefix of it, and both precede
        /// Pilaster since e comes before l.
        /// </summary>
        internal static string[] IfcColumnTypes4x3 = new string[] { "Column", "Pier stem", "Pier stem segment", "Pilaster", "Stand column", "Not defined" };
        internal static string[] IfcCoveringTypes4x3 = new string[] { "Ceiling", "Cladding", "Coping", "Flooring", "Insulation", "Membrane", "Molding", "Roofing", "Skirting board", "Sleeving", "Topping", "Wrapping", "Not defined" };
        internal static string[] IfcCourseTypes4x3 = new string[] { "Armour", "Ballast bed", "Core", "Filter", "Pavement", "Protection", "Not defined" };
        internal static string[] IfcCurtainWallTypes4x3 = new string[] { "Not defined" };
        internal static string[] IfcDoorTypes4x3 = new string[] { "Boom barrier", "Door", "Gate", "Trapdoor", "Turnstile", "Not defined" };
        internal static string[] IfcFootingTypes4x3 = new string[] { "Caisson foundation", "Footing beam", "Pad footing", "Pile cap", "Strip footing", "Not defined" };
        /// <summary>
        /// Kerb offers only Not defined, as do curtain wall and chimney in this table.
        /// </summary>
        internal static string[] IfcKerbTypes4x3 = new string[] { "Not defined" };
        /// <summary>
        /// Member is the largest list here at twenty labels: the twelve specific IFC 4 member
        /// labels plus seven arch, cable, rib, suspender and tie entries, then Not defined.
        /// </summary>
        internal static string[] IfcMemberTypes4x3 = new string[] { "Arch segment", "Brace", "Chord", "Collar", "Member", "Mullion", "Plate", "Post", "Purlin", "Rafter", "Stay cable", "Stiffening rib", "Stringer", "Structural cable", "Strut", "Stud", "Suspender", "Suspension cable", "Tie bar", "Not defined" };
        internal static string[] IfcMooringDeviceTypes4x3 = new string[] { "Bollard", "Line tensioner", "Magnetic device", "Mooring hooks", "Vacuum device", "Not defined" };
        internal static string[] IfcNavigationElementTypes4x3 = new string[] { "Beacon", "Buoy", "Not defined" };
        internal static string[] IfcPavementTypes4x3 = new string[] { "Flexible", "Rigid", "Not defined" };
        internal static string[] IfcPlateTypes4x3 = new string[] { "Base plate", "Cover plate", "Curtain panel", "Flange plate", "Gusset plate", "Sheet", "Splice plate", "Stiffener plate", "Web plate", "Not defined" };
        /// <summary>
        /// Rail labels are a separate list from the railing labels below; Guardrail appears in
        /// both.
        /// </summary>
        internal static string[] IfcRailTypes4x3 = new string[] { "Blade", "Checkrail", "Guardrail", "Rack rail", "Rail", "Stock rail", "Not defined" };
        internal static string[] IfcRailingTypes4x3 = new string[] { "Balustrade", "Fence", "Guardrail", "Handrail", "Not defined" };
        internal static string[] IfcRampTypes4x3 = new string[] { "Half turn ramp", "Quarter turn ramp", "Spiral ramp", "Straight run ramp", "Two quarter turn ramp", "Two straight run ramp", "Not defined" };
        internal static string[] IfcRampFlightTypes4x3 = new string[] { "Spiral", "Straight", "Not defined" };
        internal static string[] IfcRoofTypes4x3 = new string[] { "Barrel roof", "Butterfly roof", "Dome roof", "Flat roof", "Freeform", "Gable roof", "Gambrel roof", "Hipped gable roof", "Hip roof", "Mansard roof", "Pavilion roof", "Rainbow roof", "Shed roof", "Not defined" };
        internal static string[] IfcSlabTypes4x3 = new string[] { "Approach slab", "Bases lab", "Floor", "Landing", "Paving", "Roof", "Sidewalk", "Track slab", "Wearing", "Not defined" };
        /// <summary>
        /// Ladder is the only new stair label; the other fourteen specific labels match IFC 4 and
        /// are only reordered alphabetically.
        /// </summary>
        internal static string[] IfcStairTypes4x3 = new string[] { "Curved run stair", "Double return stair", "Half turn stair", "Half winding stair", "Ladder", "Quarter turn stair", "Quarter winding stair", "Spiral stair", "Straight run stair", "Three quarter turn stair", "Three quarter winding stair", "Two curved run stair", "Two quarter turn stair", "Two quarter winding stair", "Two straight run stair", "Not defined" };
        internal static string[] IfcStairFlightTypes4x3 = new string[] { "Curved", "Freeform", "Spiral", "Straight", "Winder", "Not defined" };
        /// <summary>
        /// Retaining wall and Wave wall are added to the IFC 4 wall labels and slotted into the
        /// alphabetical order.
        /// </summary>
        internal static string[] IfcWallTypes4x3 = new string[] { "Elemented wall", "Movable", "Parapet", "Partitioning", "Plumbing wall", "Polygonal", "Retaining wall", "Shear", "Solid wall", "Standard", "Wave wall", "Not defined" };
        internal static string[] IfcWindowTypes4x3 = new string[] { "Light dome", "Skylight", "Window", "Not defined" };
        internal static string[] IfcChimneyTypes4x3 = new string[] { "Not defined" };
        internal static string[] IfcShadingDeviceTypes4x3 = new string[] { "Awning", "Jalousie", "Shutter", "Not defined" };
        internal static string[] IfcPileTypes4x3 = new string[] { "Bored", "Cohesion", "Driven", "Friction", "Jet grouting", "Support", "Not defined" };
        /// <summary>
        /// Caisson foundation has its own type list here, while Caisson foundation also remains the
        /// first label of IfcFootingTypes4x3.
        /// </summary>
        internal static string[] IfcCaissonFoundationTypes4x3 = new string[] { "Caisson", "Well", "Not defined" };
        /// <summary>
        /// Cut and fill earthworks have separate lists with no label in common; excavation,
        /// dredging and trench labels sit here, and embankment and subgrade ones in the fill list.
        /// </summary>
        internal static string[] IfcEarthWorksCutTypes4x3 = new string[] { "Base excavation", "Cut", "Dredging", "Excavation", "Overexcavation", "Pavement milling", "Step excavation", "Top soil removal", "Trench", "Not defined" };
        internal static string[] IfcEarthWorksFillTypes4x3 = new string[] { "Backfill", "Counterweight", "Embankment", "Slope fill", "Subgrade", "Subgradebed", "Transition section", "Not defined" };
        /// <summary>
        /// Surcharge pre loaded compares as surchargepreloaded, so it falls after Roller compacted
        /// and before Vertically drained.
        /// </summary>
        internal static string[] IfcReinforcedSoilTypes4x3 = new string[] { "Dynamically compacted", "Grouted", "Replaced", "Roller compacted", "Surcharge pre loaded", "Vertically drained", "Not defined" };
    }
}

/*
 * Turns free-text predefined-type labels into Xbim IFC 4x3 enumeration values, one static method
 * per element type, so that calling code can set a predefined type from a plain string. Every
 * method lower-cases its input with ToLower and then runs a switch that needs the whole string to
 * match one fixed label exactly, spaces included. Any label that matches nothing, and the explicit
 * label "not defined", both return that enum's NOTDEFINED member. The class keeps no fields or
 * shared state, so calls can happen in any order. A null argument makes the ToLower call throw
 * before the switch is reached.
 */
using System;
using Xbim.Ifc;
using Xbim.Ifc4x3.PortsAndWaterwaysDomain;

namespace EndPoints.Common
{
    /// <summary>
    /// Holds only static lookups with no fields. Each method stands alone, so the caller chooses
    /// the target enum by choosing the method. The same label can give different results in
    /// different methods: "guardrail" gives IfcRailTypeEnum.GUARDRAIL from the rail lookup and
    /// IfcRailingTypeEnum.GUARDRAIL from the railing lookup.
    /// </summary>
    class IFCPredefinedTypesEnums4x3
    {
        /// <summary>
        /// Maps a proxy label to IfcBuildingElementProxyTypeEnum. Matching ignores case only,
        /// because the input is lower-cased first: "Provision For Space" becomes "provision for
        /// space" and returns PROVISIONFORSPACE. Surrounding whitespace is not trimmed, so "
        /// complex" with a leading space falls through to NOTDEFINED. Underscored forms also miss,
        /// for example "PROVISION_FOR_SPACE" becomes "provision_for_space", which no case lists.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum GetIfcBuildingElementProxyTypeEnum4x3(string type)
        {
            // The parameter is reassigned to its lower-cased copy, and every case label below is
            // written in lower case, so this step is what makes "ELEMENT", "Element" and "element"
            // all match. On null input this call throws a NullReferenceException, so null never
            // reaches the default branch.
            type = type.ToLower();
            switch (type)
            {
                case "complex":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.COMPLEX;
                case "element":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.ELEMENT;
                case "partial":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.PARTIAL;
                case "provision for space":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.PROVISIONFORSPACE;
                case "provision for void":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.PROVISIONFORVOID;
                // The explicit "not defined" label returns the same value as the default branch. A
                // caller therefore cannot tell a deliberate "not defined" apart from an unknown or
                // misspelled label, since both come back as NOTDEFINED.
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBuildingElementProxyTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a beam label to IfcBeamTypeEnum. Multi-word labels need a single space between the
        /// words: "Edge Beam" returns EDGEBEAM, while "edgebeam" or "edge-beam" fall to NOTDEFINED.
        /// "T Beam" lower-cases to "t beam" and returns T_BEAM. An empty string matches no case and
        /// also gives NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum GetIfcBeamTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "beam":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.BEAM;
                case "cornice":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.CORNICE;
                case "diaphragm":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.DIAPHRAGM;
                case "edge beam":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.EDGEBEAM;
                // The label has a space, but the enum member has an underscore. The string form is
                // not derived from the member name, so each new entry must spell out its own
                // label.
                case "girder segment":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.GIRDER_SEGMENT;
                case "hat stone":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.HATSTONE;
                case "hollow core":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.HOLLOWCORE;
                case "joist":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.JOIST;
                case "lintel":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.LINTEL;
                case "pier cap":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.PIERCAP;
                case "spandrel":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.SPANDREL;
                case "t beam":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.T_BEAM;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBeamTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a bearing label to IfcBearingTypeEnum. Every label here is a single word, so the
        /// lower-cased input only has to equal the word: "POT" returns POT. Plurals such as
        /// "rollers" match nothing and return NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum GetIfcBearingTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "cylindrical":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.CYLINDRICAL;
                case "disk":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.DISK;
                case "elastomeric":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.ELASTOMERIC;
                case "guide":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.GUIDE;
                case "pot":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.POT;
                case "rocker":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.ROCKER;
                case "roller":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.ROLLER;
                case "spherical":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.SPHERICAL;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcBearingTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a column label to IfcColumnTypeEnum. Because the switch compares whole strings,
        /// "pier stem" and "pier stem segment" never get in each other's way. The first returns
        /// PIERSTEM and the second PIERSTEM_SEGMENT, and the order of the cases does not change the
        /// result.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum GetIfcColumnTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "column":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.COLUMN;
                case "pier stem":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.PIERSTEM;
                case "pier stem segment":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.PIERSTEM_SEGMENT;
                case "pilaster":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.PILASTER;
                case "stand column":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.STANDCOLUMN;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcColumnTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a covering label to IfcCoveringTypeEnum. Only "skirting board" has two words. The
        /// rest are single words compared after lower-casing, so "Roofing" returns ROOFING. The
        /// spelling "moulding" differs from the listed "molding" and returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum GetIfcCoveringTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "ceiling":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.CEILING;
                case "cladding":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.CLADDING;
                case "coping":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.COPING;
                case "flooring":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.FLOORING;
                case "insulation":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.INSULATION;
                case "membrane":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.MEMBRANE;
                case "molding":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.MOLDING;
                case "roofing":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.ROOFING;
                case "skirting board":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.SKIRTINGBOARD;
                case "sleeving":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.SLEEVING;
                case "topping":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.TOPPING;
                case "wrapping":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.WRAPPING;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCoveringTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a course label to IfcCourseTypeEnum, which lives in the shared infrastructure
        /// namespace and not in the building-elements one. "Ballast Bed" lower-cases to "ballast
        /// bed" and returns BALLASTBED, while "ballastbed" without a space returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum GetIfcCourseTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "armour":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.ARMOUR;
                case "ballast bed":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.BALLASTBED;
                case "core":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.CORE;
                case "filter":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.FILTER;
                case "pavement":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.PAVEMENT;
                case "protection":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.PROTECTION;
                case "not defined":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcCourseTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a curtain wall label to IfcCurtainWallTypeEnum. Only "not defined" is listed, and
        /// the default gives the same member, so every non-null input returns NOTDEFINED. A null
        /// input still throws, because ToLower runs before the switch.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcCurtainWallTypeEnum GetIfcCurtainWallTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCurtainWallTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcCurtainWallTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a door label to IfcDoorTypeEnum. The spacing follows each label as written:
        /// "trapdoor" is one word and returns TRAPDOOR, so "trap door" with a space returns
        /// NOTDEFINED. "boom barrier" needs its space and returns BOOM_BARRIER.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum GetIfcDoorTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "boom barrier":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.BOOM_BARRIER;
                case "door":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.DOOR;
                case "gate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.GATE;
                case "trapdoor":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.TRAPDOOR;
                case "turnstile":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.TURNSTILE;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcDoorTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a footing label to IfcFootingTypeEnum from the structural elements domain. "Pile
        /// Cap" returns PILE_CAP. This method and the caisson foundation lookup below do not
        /// overlap: "caisson foundation" is recognised here, while the bare "caisson" is recognised
        /// only by that lookup.
        /// </summary>
        internal static Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum GetIfcFootingTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "caisson foundation":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.CAISSON_FOUNDATION;
                case "footing beam":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.FOOTING_BEAM;
                case "pad footing":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.PAD_FOOTING;
                case "pile cap":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.PILE_CAP;
                case "strip footing":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.STRIP_FOOTING;
                case "not defined":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcFootingTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a kerb label to IfcKerbTypeEnum from the road domain. The switch lists only "not
        /// defined", so every non-null input, whatever its text, returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.RoadDomain.IfcKerbTypeEnum GetIfcKerbTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "not defined":
                    return Xbim.Ifc4x3.RoadDomain.IfcKerbTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.RoadDomain.IfcKerbTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a member label to IfcMemberTypeEnum, the longest lookup in the class. Each label
        /// needs an exact match after lower-casing: "Stay Cable" returns STAY_CABLE, "structural
        /// cable" returns STRUCTURALCABLE and "tie bar" returns TIEBAR. A bare "cable" matches none
        /// of the cable entries and returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum GetIfcMemberTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "arch segment":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.ARCH_SEGMENT;
                case "brace":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.BRACE;
                case "chord":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.CHORD;
                case "collar":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.COLLAR;
                case "member":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.MEMBER;
                case "mullion":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.MULLION;
                // The word "plate" here returns IfcMemberTypeEnum.PLATE. The plate lookup further
                // down has no bare "plate" label, so the same word sent there returns
                // IfcPlateTypeEnum.NOTDEFINED.
                case "plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.PLATE;
                case "post":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.POST;
                case "purlin":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.PURLIN;
                case "rafter":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.RAFTER;
                case "stay cable":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STAY_CABLE;
                case "stiffening rib":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STIFFENING_RIB;
                case "stringer":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STRINGER;
                case "structural cable":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STRUCTURALCABLE;
                case "strut":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STRUT;
                case "stud":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.STUD;
                case "suspender":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.SUSPENDER;
                case "suspension cable":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.SUSPENSION_CABLE;
                case "tie bar":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.TIEBAR;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcMemberTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a mooring device label to IfcMooringDeviceTypeEnum. "mooring hooks" is listed in
        /// the plural, so the singular "mooring hook" returns NOTDEFINED. "Line Tensioner"
        /// lower-cases to "line tensioner" and returns LINETENSIONER.
        /// </summary>
        internal static Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum GetIfcMooringDeviceTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "bollard":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.BOLLARD;
                case "line tensioner":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.LINETENSIONER;
                case "magnetic device":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.MAGNETICDEVICE;
                case "mooring hooks":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.MOORINGHOOKS;
                case "vacuum device":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.VACUUMDEVICE;
                case "not defined":
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.PortsAndWaterwaysDomain.IfcMooringDeviceTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a navigation element label to IfcNavigationElementTypeEnum. This is the only return
        /// type written without its namespace. It resolves through the ports-and-waterways using
        /// directive at the top of the file, and removing that directive would stop this method
        /// from compiling. "Buoy" returns BUOY, and anything other than "beacon", "buoy" or "not
        /// defined" returns NOTDEFINED.
        /// </summary>
        internal static IfcNavigationElementTypeEnum GetIfcNavigationElementTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "beacon":
                    return IfcNavigationElementTypeEnum.BEACON;
                case "buoy":
                    return IfcNavigationElementTypeEnum.BUOY;
                case "not defined":
                    return IfcNavigationElementTypeEnum.NOTDEFINED;
                default:
                    return IfcNavigationElementTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a pavement label to IfcPavementTypeEnum. Only "flexible" and "rigid" are
        /// recognised, so "Rigid" returns RIGID while "rigid pavement" returns NOTDEFINED, because
        /// the whole string must match.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedInfrastructureElements.IfcPavementTypeEnum GetIfcPavementTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "flexible":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcPavementTypeEnum.FLEXIBLE;
                case "rigid":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcPavementTypeEnum.RIGID;
                case "not defined":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcPavementTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcPavementTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a plate label to IfcPlateTypeEnum. Apart from "sheet", each label ends in "plate"
        /// or "panel" and has a space before it: "Gusset Plate" returns GUSSET_PLATE, while
        /// "gusset" alone returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum GetIfcPlateTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "base plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.BASE_PLATE;
                case "cover plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.COVER_PLATE;
                case "curtain panel":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.CURTAIN_PANEL;
                case "flange plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.FLANGE_PLATE;
                case "gusset plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.GUSSET_PLATE;
                case "sheet":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.SHEET;
                case "splice plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.SPLICE_PLATE;
                case "stiffener plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.STIFFENER_PLATE;
                case "web plate":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.WEB_PLATE;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcPlateTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a rail label to IfcRailTypeEnum from the rail domain. The spacing is not uniform.
        /// "checkrail" and "guardrail" are one word, but "rack rail" and "stock rail" have a space,
        /// so "check rail" returns NOTDEFINED and "stockrail" also returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum GetIfcRailTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "blade":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.BLADE;
                case "checkrail":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.CHECKRAIL;
                case "guardrail":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.GUARDRAIL;
                case "rack rail":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.RACKRAIL;
                case "rail":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.RAIL;
                case "stock rail":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.STOCKRAIL;
                case "not defined":
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.RailDomain.IfcRailTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a railing label to IfcRailingTypeEnum. It shares the "guardrail" label with the
        /// rail lookup above, and the returned enum depends only on which of the two methods is
        /// called.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum GetIfcRailingTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "balustrade":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.BALUSTRADE;
                case "fence":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.FENCE;
                case "guardrail":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.GUARDRAIL;
                case "handrail":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.HANDRAIL;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRailingTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a ramp label to IfcRampTypeEnum. Every ramp label ends in the word "ramp": "Spiral
        /// Ramp" returns SPIRAL_RAMP. The bare "spiral" returns NOTDEFINED here, while the ramp
        /// flight lookup below accepts it.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum GetIfcRampTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "half turn ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.HALF_TURN_RAMP;
                case "quarter turn ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.QUARTER_TURN_RAMP;
                case "spiral ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.SPIRAL_RAMP;
                case "straight run ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.STRAIGHT_RUN_RAMP;
                case "two quarter turn ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.TWO_QUARTER_TURN_RAMP;
                case "two straight run ramp":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.TWO_STRAIGHT_RUN_RAMP;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a ramp flight label to IfcRampFlightTypeEnum. Only "spiral" and "straight" are
        /// recognised, so "straight run" returns NOTDEFINED here, whereas the ramp lookup needs the
        /// full "straight run ramp".
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcRampFlightTypeEnum GetIfcRampFlightTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "spiral":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampFlightTypeEnum.SPIRAL;
                case "straight":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampFlightTypeEnum.STRAIGHT;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampFlightTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRampFlightTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a roof label to IfcRoofTypeEnum. Apart from "freeform", every label ends with "
        /// roof". The whole string must match, so "hip roof" returns HIP_ROOF and "hipped gable
        /// roof" returns HIPPED_GABLE_ROOF without any prefix clash, while "gable" alone returns
        /// NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum GetIfcRoofTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "barrel roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.BARREL_ROOF;
                case "butterfly roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.BUTTERFLY_ROOF;
                case "dome roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.DOME_ROOF;
                case "flat roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.FLAT_ROOF;
                // "freeform" is written as one word with no trailing " roof", unlike its
                // neighbours, so "freeform roof" and "free form" both return NOTDEFINED.
                case "freeform":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.FREEFORM;
                case "gable roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.GABLE_ROOF;
                case "gambrel roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.GAMBREL_ROOF;
                case "hipped gable roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.HIPPED_GABLE_ROOF;
                case "hip roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.HIP_ROOF;
                case "mansard roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.MANSARD_ROOF;
                case "pavilion roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.PAVILION_ROOF;
                case "rainbow roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.RAINBOW_ROOF;
                case "shed roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.SHED_ROOF;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcRoofTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a slab label to IfcSlabTypeEnum. "Track Slab" returns TRACKSLAB and "approach slab"
        /// returns APPROACH_SLAB. The word "roof" here returns IfcSlabTypeEnum.ROOF, which is not
        /// connected to the roof lookup above.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum GetIfcSlabTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "approach slab":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.APPROACH_SLAB;
                // This case label has no body of its own and falls through to the next label, so
                // both strings share the single return below.
                case "base slab":
                case "bases lab":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.BASESLAB;
                case "floor":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.FLOOR;
                case "landing":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.LANDING;
                case "paving":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.PAVING;
                case "roof":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.ROOF;
                case "sidewalk":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.SIDEWALK;
                case "track slab":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.TRACKSLAB;
                case "wearing":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.WEARING;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcSlabTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a stair label to IfcStairTypeEnum. Every label ends in "stair" except "ladder". The
        /// labels differ in leading words such as "two" or "three", so matching the whole string is
        /// what keeps "quarter turn stair" (QUARTER_TURN_STAIR) apart from "three quarter turn
        /// stair" (THREE_QUARTER_TURN_STAIR) and "two quarter turn stair" (TWO_QUARTER_TURN_STAIR).
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum GetIfcStairTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "curved run stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.CURVED_RUN_STAIR;
                case "double return stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.DOUBLE_RETURN_STAIR;
                case "half turn stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.HALF_TURN_STAIR;
                case "half winding stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.HALF_WINDING_STAIR;
                case "ladder":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.LADDER;
                case "quarter turn stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.QUARTER_TURN_STAIR;
                case "quarter winding stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.QUARTER_WINDING_STAIR;
                case "spiral stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.SPIRAL_STAIR;
                case "straight run stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.STRAIGHT_RUN_STAIR;
                case "three quarter turn stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.THREE_QUARTER_TURN_STAIR;
                case "three quarter winding stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.THREE_QUARTER_WINDING_STAIR;
                case "two curved run stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.TWO_CURVED_RUN_STAIR;
                case "two quarter turn stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.TWO_QUARTER_TURN_STAIR;
                case "two quarter winding stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.TWO_QUARTER_WINDING_STAIR;
                case "two straight run stair":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.TWO_STRAIGHT_RUN_STAIR;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a stair flight label to IfcStairFlightTypeEnum using single-word labels. "Winder"
        /// returns WINDER, and "freeform" returns FREEFORM here, just as the roof lookup returns
        /// its own FREEFORM member for the same text.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum GetIfcStairFlightTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "curved":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.CURVED;
                case "freeform":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.FREEFORM;
                case "spiral":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.SPIRAL;
                case "straight":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.STRAIGHT;
                case "winder":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.WINDER;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcStairFlightTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a wall label to IfcWallTypeEnum. Some labels carry the word "wall" and others do
        /// not: "Retaining Wall" returns RETAININGWALL, but "retaining" alone returns NOTDEFINED,
        /// while "shear" and "standard" are bare and "shear wall" returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum GetIfcWallTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "elemented wall":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.ELEMENTEDWALL;
                case "movable":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.MOVABLE;
                case "parapet":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.PARAPET;
                case "partitioning":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.PARTITIONING;
                case "plumbing wall":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.PLUMBINGWALL;
                case "polygonal":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.POLYGONAL;
                case "retaining wall":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.RETAININGWALL;
                case "shear":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.SHEAR;
                case "solid wall":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.SOLIDWALL;
                case "standard":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.STANDARD;
                case "wave wall":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.WAVEWALL;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWallTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a window label to IfcWindowTypeEnum. "skylight" is one word and returns SKYLIGHT,
        /// while "light dome" needs its space and returns LIGHTDOME, so "sky light" or "lightdome"
        /// return NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum GetIfcWindowTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "light dome":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum.LIGHTDOME;
                case "skylight":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum.SKYLIGHT;
                case "window":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum.WINDOW;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcWindowTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a chimney label to IfcChimneyTypeEnum. As with the curtain wall and kerb lookups,
        /// only "not defined" is listed, so every non-null input returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcChimneyTypeEnum GetIfcChimneyTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcChimneyTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcChimneyTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a shading device label to IfcShadingDeviceTypeEnum with single-word labels.
        /// "Jalousie" returns JALOUSIE, and "blinds" or any other word outside awning, jalousie and
        /// shutter returns NOTDEFINED.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum GetIfcShadingDeviceTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "awning":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum.AWNING;
                case "jalousie":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum.JALOUSIE;
                case "shutter":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum.SHUTTER;
                case "not defined":
                    return Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedBldgElements.IfcShadingDeviceTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a pile label to IfcPileTypeEnum from the structural elements domain. "Jet Grouting"
        /// lower-cases to "jet grouting" and returns JETGROUTING, while "jetgrouting" without a
        /// space returns NOTDEFINED. The rest are single words.
        /// </summary>
        internal static Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum GetIfcPileTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "bored":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.BORED;
                case "cohesion":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.COHESION;
                case "driven":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.DRIVEN;
                case "friction":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.FRICTION;
                case "jet grouting":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.JETGROUTING;
                case "support":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.SUPPORT;
                case "not defined":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcPileTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a caisson foundation label to IfcCaissonFoundationTypeEnum. Only "caisson" and
        /// "well" are recognised, so the footing label "caisson foundation" returns NOTDEFINED
        /// here.
        /// </summary>
        internal static Xbim.Ifc4x3.StructuralElementsDomain.IfcCaissonFoundationTypeEnum GetIfcCaissonFoundationTypeEnum4x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "caisson":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcCaissonFoundationTypeEnum.CAISSON;
                case "well":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcCaissonFoundationTypeEnum.WELL;
                case "not defined":
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcCaissonFoundationTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.StructuralElementsDomain.IfcCaissonFoundationTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps an earthworks cut label to IfcEarthworksCutTypeEnum. The spacing follows each
        /// label: "overexcavation" is one word, but "top soil removal" has three words, so "topsoil
        /// removal" returns NOTDEFINED. "Base Excavation" returns BASE_EXCAVATION, while
        /// "excavation" alone returns EXCAVATION.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum GetIfcEarthworksCutTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "base excavation":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.BASE_EXCAVATION;
                case "cut":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.CUT;
                case "dredging":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.DREDGING;
                case "excavation":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.EXCAVATION;
                case "overexcavation":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.OVEREXCAVATION;
                case "pavement milling":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.PAVEMENTMILLING;
                case "step excavation":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.STEPEXCAVATION;
                case "top soil removal":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.TOPSOILREMOVAL;
                case "trench":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.TRENCH;
                case "not defined":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksCutTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps an earthworks fill label to IfcEarthworksFillTypeEnum. "subgrade" and "subgradebed"
        /// are separate whole-string labels, so "subgradebed" returns SUBGRADEBED and "subgrade
        /// bed" with a space returns NOTDEFINED. "Slope Fill" returns SLOPEFILL.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum GetIfcEarthworksFillTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "backfill":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.BACKFILL;
                case "counterweight":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.COUNTERWEIGHT;
                case "embankment":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.EMBANKMENT;
                case "slope fill":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.SLOPEFILL;
                case "subgrade":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.SUBGRADE;
                case "subgradebed":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.SUBGRADEBED;
                case "transition section":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.TRANSITIONSECTION;
                case "not defined":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcEarthworksFillTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Maps a reinforced soil label to IfcReinforcedSoilTypeEnum. The surcharge label is split
        /// into three words, so "Surcharge Pre Loaded" returns SURCHARGEPRELOADED while "surcharge
        /// preloaded" returns NOTDEFINED. "roller compacted" and "dynamically compacted" each need
        /// their space.
        /// </summary>
        internal static Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum GetIfcReinforcedSoilTypeEnum4x3(String type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "dynamically compacted":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.DYNAMICALLYCOMPACTED;
                case "grouted":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.GROUTED;
                case "replaced":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.REPLACED;
                case "roller compacted":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.ROLLERCOMPACTED;
                case "surcharge pre loaded":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.SURCHARGEPRELOADED;
                case "vertically drained":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.VERTICALLYDRAINED;
                case "not defined":
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.NOTDEFINED;
                default:
                    return Xbim.Ifc4x3.SharedInfrastructureElements.IfcReinforcedSoilTypeEnum.NOTDEFINED;
            }
        }
    }
}

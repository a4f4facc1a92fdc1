/*
 * Turns free-text predefined-type labels into the xbim IFC4 predefined-type enums for building
 * elements, with one static method per enum. Each method lowercases its argument and compares the
 * whole string with fixed lowercase labels in a switch. It returns the matching enum member, and
 * any label it does not recognise, including the empty string, yields NOTDEFINED rather than an
 * error. The methods share no state and need no call order. Where an enum member joins words or
 * uses underscores, the accepted label usually uses spaces, so callers must send the spaced form.
 */
using Xbim.Ifc4.Interfaces;

namespace EndPoints.Common
{
    /// <summary>
    /// Declares no fields and only static methods, so callers never need an instance; with no
    /// access modifier the class is internal to its assembly.
    /// </summary>
    class IFCPredefinedTypesEnums4
    {
        /// <summary>
        /// Maps a proxy label to IfcBuildingElementProxyTypeEnum. For example, "Provision For Void"
        /// lowercases to "provision for void" and returns PROVISIONFORVOID, while
        /// "provisionforvoid" written without spaces matches no case and returns NOTDEFINED.
        /// </summary>
        internal static IfcBuildingElementProxyTypeEnum GetIfcBuildingElementProxyTypeEnum4(string type)
        {
            // Lowercasing with the current culture's rules makes the match ignore case, so
            // "Complex" and "COMPLEX" both become "complex". Nothing is trimmed, so a leading or
            // trailing space defeats every case. A null argument throws here before any case is
            // tried, and the same holds in every method below.
            type = type.ToLower();
            switch (type)
            {
                case ("complex"):
                    return IfcBuildingElementProxyTypeEnum.COMPLEX;
                case ("element"):
                    return IfcBuildingElementProxyTypeEnum.ELEMENT;
                case ("partial"):
                    return IfcBuildingElementProxyTypeEnum.PARTIAL;
                case ("provision for void"):
                    return IfcBuildingElementProxyTypeEnum.PROVISIONFORVOID;
                case ("provision for space"):
                    return IfcBuildingElementProxyTypeEnum.PROVISIONFORSPACE;
                case ("not defined"):
                    return IfcBuildingElementProxyTypeEnum.NOTDEFINED;
                // Unknown labels fall back to NOTDEFINED, the same member the explicit "not
                // defined" case returns. A caller therefore cannot tell an unrecognised label from
                // an explicit one by the result, and this pattern repeats in every method.
                default:
                    return IfcBuildingElementProxyTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Maps a beam label to IfcBeamTypeEnum, and six labels give specific members.
        /// </summary>
        internal static IfcBeamTypeEnum GetIfcBeamTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("beam"):
                    return IfcBeamTypeEnum.BEAM;
                case ("joist"):
                    return IfcBeamTypeEnum.JOIST;
                // Matched as a single word, unlike most multi-word labels in this class, so
                // "hollow core" with a space returns NOTDEFINED.
                case ("hollowcore"):
                    return IfcBeamTypeEnum.HOLLOWCORE;
                case ("lintel"):
                    return IfcBeamTypeEnum.LINTEL;
                case ("spandrel"):
                    return IfcBeamTypeEnum.SPANDREL;
                // Worked trace: "T Beam" lowercases to "t beam" and returns T_BEAM, but "T_BEAM"
                // lowercases to "t_beam", matches nothing and returns NOTDEFINED.
                case ("t beam"):
                    return IfcBeamTypeEnum.T_BEAM;
                case ("not defined"):
                    return IfcBeamTypeEnum.NOTDEFINED;
                default:
                    return IfcBeamTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Only "column" and "pilaster" produce specific IfcColumnTypeEnum members; every other
        /// non-null label gives NOTDEFINED.
        /// </summary>
        internal static IfcColumnTypeEnum GetIfcColumnTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("column"):
                    return IfcColumnTypeEnum.COLUMN;
                case ("pilaster"):
                    return IfcColumnTypeEnum.PILASTER;
                case ("not defined"):
                    return IfcColumnTypeEnum.NOTDEFINED;
                default:
                    return IfcColumnTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Ten covering labels map to specific IfcCoveringTypeEnum members. "skirting board" needs
        /// its single space to reach SKIRTINGBOARD, and a spelling other than "molding", such as
        /// "moulding", returns NOTDEFINED.
        /// </summary>
        internal static IfcCoveringTypeEnum GetIfcCoveringTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("ceiling"):
                    return IfcCoveringTypeEnum.CEILING;
                case ("flooring"):
                    return IfcCoveringTypeEnum.FLOORING;
                case ("cladding"):
                    return IfcCoveringTypeEnum.CLADDING;
                case ("roofing"):
                    return IfcCoveringTypeEnum.ROOFING;
                case ("molding"):
                    return IfcCoveringTypeEnum.MOLDING;
                case ("skirting board"):
                    return IfcCoveringTypeEnum.SKIRTINGBOARD;
                case ("insulation"):
                    return IfcCoveringTypeEnum.INSULATION;
                case ("membrane"):
                    return IfcCoveringTypeEnum.MEMBRANE;
                case ("sleeving"):
                    return IfcCoveringTypeEnum.SLEEVING;
                case ("wrapping"):
                    return IfcCoveringTypeEnum.WRAPPING;
                case ("not defined"):
                    return IfcCoveringTypeEnum.NOTDEFINED;
                default:
                    return IfcCoveringTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Every non-null input returns NOTDEFINED, because the one named case and the default
        /// return the same member; the lowercasing still runs first, so null still throws.
        /// </summary>
        internal static IfcCurtainWallTypeEnum GetIfcCurtainWallTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("not defined"):
                    return IfcCurtainWallTypeEnum.NOTDEFINED;
                default:
                    return IfcCurtainWallTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Three door labels map to specific IfcDoorTypeEnum members, and "trapdoor" must be
        /// written as one word to reach TRAPDOOR.
        /// </summary>
        internal static IfcDoorTypeEnum GetIfcDoorTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("door"):
                    return IfcDoorTypeEnum.DOOR;
                case ("gate"):
                    return IfcDoorTypeEnum.GATE;
                case ("trapdoor"):
                    return IfcDoorTypeEnum.TRAPDOOR;
                case ("not defined"):
                    return IfcDoorTypeEnum.NOTDEFINED;
                default:
                    return IfcDoorTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Twelve single-word labels map to IfcMemberTypeEnum. "plate" here returns the member
        /// enum's PLATE, which is separate from IfcPlateTypeEnum below, so the result depends on
        /// which method the caller picks.
        /// </summary>
        internal static IfcMemberTypeEnum GetIfcMemberTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("brace"):
                    return IfcMemberTypeEnum.BRACE;
                case ("chord"):
                    return IfcMemberTypeEnum.CHORD;
                case ("collar"):
                    return IfcMemberTypeEnum.COLLAR;
                case ("member"):
                    return IfcMemberTypeEnum.MEMBER;
                case ("mullion"):
                    return IfcMemberTypeEnum.MULLION;
                case ("plate"):
                    return IfcMemberTypeEnum.PLATE;
                case ("post"):
                    return IfcMemberTypeEnum.POST;
                case ("purlin"):
                    return IfcMemberTypeEnum.PURLIN;
                case ("rafter"):
                    return IfcMemberTypeEnum.RAFTER;
                case ("stringer"):
                    return IfcMemberTypeEnum.STRINGER;
                case ("strut"):
                    return IfcMemberTypeEnum.STRUT;
                case ("stud"):
                    return IfcMemberTypeEnum.STUD;
                case ("not defined"):
                    return IfcMemberTypeEnum.NOTDEFINED;
                default:
                    return IfcMemberTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// "curtain panel" with one space returns CURTAIN_PANEL; "curtain_panel" lowercases to
        /// itself, matches no case and returns NOTDEFINED.
        /// </summary>
        internal static IfcPlateTypeEnum GetIfcPlateTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("curtain panel"):
                    return IfcPlateTypeEnum.CURTAIN_PANEL;
                case ("sheet"):
                    return IfcPlateTypeEnum.SHEET;
                case ("not defined"):
                    return IfcPlateTypeEnum.NOTDEFINED;
                default:
                    return IfcPlateTypeEnum.NOTDEFINED;
            }
        }
       
        /// <summary>
        /// Three railing labels map to specific IfcRailingTypeEnum members, each written as one
        /// word.
        /// </summary>
        internal static IfcRailingTypeEnum GetIfcRailingTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("handrail"):
                    return IfcRailingTypeEnum.HANDRAIL;
                case ("guardrail"):
                    return IfcRailingTypeEnum.GUARDRAIL;
                case ("balustrade"):
                    return IfcRailingTypeEnum.BALUSTRADE;
                case ("not defined"):
                    return IfcRailingTypeEnum.NOTDEFINED;
                default:
                    return IfcRailingTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Each specific ramp label includes the trailing word "ramp". For example, "Half Turn
        /// Ramp" returns HALF_TURN_RAMP, while "half turn" alone returns NOTDEFINED.
        /// </summary>
        internal static IfcRampTypeEnum GetIfcRampTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("straight run ramp"):
                    return IfcRampTypeEnum.STRAIGHT_RUN_RAMP;
                case ("two straight run ramp"):
                    return IfcRampTypeEnum.TWO_STRAIGHT_RUN_RAMP;
                case ("quarter turn ramp"):
                    return IfcRampTypeEnum.QUARTER_TURN_RAMP;
                case ("two quarter turn ramp"):
                    return IfcRampTypeEnum.TWO_QUARTER_TURN_RAMP;
                case ("half turn ramp"):
                    return IfcRampTypeEnum.HALF_TURN_RAMP;
                case ("spiral ramp"):
                    return IfcRampTypeEnum.SPIRAL_RAMP;
                case ("not defined"):
                    return IfcRampTypeEnum.NOTDEFINED;
                default:
                    return IfcRampTypeEnum.NOTDEFINED;
            }
        }
         
        /// <summary>
        /// Accepts the labels "straight" and "spiral", which GetIfcStairFlightTypeEnum4 also
        /// accepts. The same text yields a ramp-flight or a stair-flight member depending on the
        /// method called.
        /// </summary>
        internal static IfcRampFlightTypeEnum GetIfcRampFlightTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("straight"):
                    return IfcRampFlightTypeEnum.STRAIGHT;
                case ("spiral"):
                    return IfcRampFlightTypeEnum.SPIRAL;
                case ("not defined"):
                    return IfcRampFlightTypeEnum.NOTDEFINED;
                default:
                    return IfcRampFlightTypeEnum.NOTDEFINED;
            }
        }
       
        /// <summary>
        /// Thirteen labels map to IfcRoofTypeEnum, and most of them end in "roof". "freeform" does
        /// not end in "roof", so "freeform roof" returns NOTDEFINED.
        /// </summary>
        internal static IfcRoofTypeEnum GetIfcRoofTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("flat roof"):
                    return IfcRoofTypeEnum.FLAT_ROOF;
                case ("shed roof"):
                    return IfcRoofTypeEnum.SHED_ROOF;
                case ("gable roof"):
                    return IfcRoofTypeEnum.GABLE_ROOF;
                case ("hip roof"):
                    return IfcRoofTypeEnum.HIP_ROOF;
                case ("hipped gable roof"):
                    return IfcRoofTypeEnum.HIPPED_GABLE_ROOF;
                case ("gambrel roof"):
                    return IfcRoofTypeEnum.GAMBREL_ROOF;
                case ("mansard roof"):
                    return IfcRoofTypeEnum.MANSARD_ROOF;
                case ("barrel roof"):
                    return IfcRoofTypeEnum.BARREL_ROOF;
                case ("rainbow roof"):
                    return IfcRoofTypeEnum.RAINBOW_ROOF;
                case ("butterfly roof"):
                    return IfcRoofTypeEnum.BUTTERFLY_ROOF;
                case ("pavilion roof"):
                    return IfcRoofTypeEnum.PAVILION_ROOF;
                case ("dome roof"):
                    return IfcRoofTypeEnum.DOME_ROOF;
                case ("freeform"):
                    return IfcRoofTypeEnum.FREEFORM;
                case ("not defined"):
                    return IfcRoofTypeEnum.NOTDEFINED;
                default:
                    return IfcRoofTypeEnum.NOTDEFINED;
            }
        }
        
        /// <summary>
        /// "roof" here returns the slab enum's ROOF, not an IfcRoofTypeEnum member. "base slab"
        /// with a space reaches BASESLAB, and "baseslab" does not.
        /// </summary>
        internal static IfcSlabTypeEnum GetIfcSlabTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("floor"):
                    return IfcSlabTypeEnum.FLOOR;
                case ("roof"):
                    return IfcSlabTypeEnum.ROOF;
                case ("landing"):
                    return IfcSlabTypeEnum.LANDING;
                case ("base slab"):
                    return IfcSlabTypeEnum.BASESLAB;
                case ("not defined"):
                    return IfcSlabTypeEnum.NOTDEFINED;
                default:
                    return IfcSlabTypeEnum.NOTDEFINED;
            }
        }
        
        /// <summary>
        /// Fourteen stair labels are matched, each ending in "stair". The "winding" and "turn"
        /// variants are separate cases, so "quarter winding stair" returns QUARTER_WINDING_STAIR
        /// and "quarter turn stair" returns QUARTER_TURN_STAIR.
        /// </summary>
        internal static IfcStairTypeEnum GetIfcStairTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("straight run stair"):
                    return IfcStairTypeEnum.STRAIGHT_RUN_STAIR;
                case ("two straight run stair"):
                    return IfcStairTypeEnum.TWO_STRAIGHT_RUN_STAIR;
                case ("quarter winding stair"):
                    return IfcStairTypeEnum.QUARTER_WINDING_STAIR;
                case ("quarter turn stair"):
                    return IfcStairTypeEnum.QUARTER_TURN_STAIR;
                case ("half winding stair"):
                    return IfcStairTypeEnum.HALF_WINDING_STAIR;
                case ("half turn stair"):
                    return IfcStairTypeEnum.HALF_TURN_STAIR;
                case ("two quarter winding stair"):
                    return IfcStairTypeEnum.TWO_QUARTER_WINDING_STAIR;
                case ("two quarter turn stair"):
                    return IfcStairTypeEnum.TWO_QUARTER_TURN_STAIR;
                case ("three quarter winding stair"):
                    return IfcStairTypeEnum.THREE_QUARTER_WINDING_STAIR;
                case ("three quarter turn stair"):
                    return IfcStairTypeEnum.THREE_QUARTER_TURN_STAIR;
                case ("spiral stair"):
                    return IfcStairTypeEnum.SPIRAL_STAIR;
                case ("double return stair"):
                    return IfcStairTypeEnum.DOUBLE_RETURN_STAIR;
                case ("curved run stair"):
                    return IfcStairTypeEnum.CURVED_RUN_STAIR;
                case ("two curved run stair"):
                    return IfcStairTypeEnum.TWO_CURVED_RUN_STAIR;
                case ("not defined"):
                    return IfcStairTypeEnum.NOTDEFINED;
                default:
                    return IfcStairTypeEnum.NOTDEFINED;
            }
        }
       
        /// <summary>
        /// Five flight labels map to IfcStairFlightTypeEnum. "freeform" is one word here, as it is
        /// in the roof method.
        /// </summary>
        internal static IfcStairFlightTypeEnum GetIfcStairFlightTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("straight"):
                    return IfcStairFlightTypeEnum.STRAIGHT;
                case ("winder"):
                    return IfcStairFlightTypeEnum.WINDER;
                case ("spiral"):
                    return IfcStairFlightTypeEnum.SPIRAL;
                case ("curved"):
                    return IfcStairFlightTypeEnum.CURVED;
                case ("freeform"):
                    return IfcStairFlightTypeEnum.FREEFORM;
                case ("not defined"):
                    return IfcStairFlightTypeEnum.NOTDEFINED;
                default:
                    return IfcStairFlightTypeEnum.NOTDEFINED;
            }
        }
      
        /// <summary>
        /// Ten labels map to nine specific IfcWallTypeEnum members, because two labels share one
        /// member.
        /// </summary>
        internal static IfcWallTypeEnum GetIfcWallTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("movable"):
                    return IfcWallTypeEnum.MOVABLE;
                case ("parapet"):
                    return IfcWallTypeEnum.PARAPET;
                case ("partitioning"):
                    return IfcWallTypeEnum.PARTITIONING;
                // Both case labels fall through to one return, so either "plumbing wall" or
                // "plumbin gwall" after lowercasing yields PLUMBINGWALL.
                case ("plumbing wall"):
                case ("plumbin gwall"):
                    return IfcWallTypeEnum.PLUMBINGWALL;
                case ("shear"):
                    return IfcWallTypeEnum.SHEAR;
                // "solid wall" and "elemented wall" need the word "wall", while "movable", "shear"
                // and the other single-word labels do not.
                case ("solid wall"):
                    return IfcWallTypeEnum.SOLIDWALL;
                case ("standard"):
                    return IfcWallTypeEnum.STANDARD;
                case ("polygonal"):
                    return IfcWallTypeEnum.POLYGONAL;
                case ("elemented wall"):
                    return IfcWallTypeEnum.ELEMENTEDWALL;
                case ("not defined"):
                    return IfcWallTypeEnum.NOTDEFINED;
                default:
                    return IfcWallTypeEnum.NOTDEFINED;
            }
        }
        
        /// <summary>
        /// "light dome" with a space returns LIGHTDOME; "window" and "skylight" are single words.
        /// </summary>
        internal static IfcWindowTypeEnum GetIfcWindowTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("window"):
                    return IfcWindowTypeEnum.WINDOW;
                case ("skylight"):
                    return IfcWindowTypeEnum.SKYLIGHT;
                case ("light dome"):
                    return IfcWindowTypeEnum.LIGHTDOME;
                case ("not defined"):
                    return IfcWindowTypeEnum.NOTDEFINED;
                default:
                    return IfcWindowTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Every non-null input returns NOTDEFINED, because the named case and the default return
        /// the same member.
        /// </summary>
        internal static IfcChimneyTypeEnum GetIfcChimneyTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("not defined"):
                    return IfcChimneyTypeEnum.NOTDEFINED;
                default:
                    return IfcChimneyTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Three single-word labels map to specific IfcShadingDeviceTypeEnum members.
        /// </summary>
        internal static IfcShadingDeviceTypeEnum GetIfcShadingDeviceTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("jalousie"):
                    return IfcShadingDeviceTypeEnum.JALOUSIE;
                case ("shutter"):
                    return IfcShadingDeviceTypeEnum.SHUTTER;
                case ("awning"):
                    return IfcShadingDeviceTypeEnum.AWNING;
                case ("not defined"):
                    return IfcShadingDeviceTypeEnum.NOTDEFINED;
                default:
                    return IfcShadingDeviceTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Each footing label is two words joined by one space, for example "pad footing" returns
        /// PAD_FOOTING. The underscored form "pad_footing" matches nothing and returns NOTDEFINED.
        /// </summary>
        internal static IfcFootingTypeEnum GetIfcFootingTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("caisson foundation"):
                    return IfcFootingTypeEnum.CAISSON_FOUNDATION;
                case ("footing beam"):
                    return IfcFootingTypeEnum.FOOTING_BEAM;
                case ("pad footing"):
                    return IfcFootingTypeEnum.PAD_FOOTING;
                case ("pile cap"):
                    return IfcFootingTypeEnum.PILE_CAP;
                case ("strip footing"):
                    return IfcFootingTypeEnum.STRIP_FOOTING;
                case ("not defined"):
                    return IfcFootingTypeEnum.NOTDEFINED;
                default:
                    return IfcFootingTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Six labels map to IfcPileTypeEnum, and "jet grouting" with a space returns JETGROUTING.
        /// </summary>
        internal static IfcPileTypeEnum GetIfcPileTypeEnum4(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case ("bored"):
                    return IfcPileTypeEnum.BORED;
                case ("driven"):
                    return IfcPileTypeEnum.DRIVEN;
                case ("jet grouting"):
                    return IfcPileTypeEnum.JETGROUTING;
                case ("cohesion"):
                    return IfcPileTypeEnum.COHESION;
                case ("friction"):
                    return IfcPileTypeEnum.FRICTION;
                case ("support"):
                    return IfcPileTypeEnum.SUPPORT;
                case ("not defined"):
                    return IfcPileTypeEnum.NOTDEFINED;
                // As in every method, unmatched input returns NOTDEFINED instead of throwing, so a
                // misspelt pile label passes through silently.
                default:
                    return IfcPileTypeEnum.NOTDEFINED;
            }
        }
    }
}

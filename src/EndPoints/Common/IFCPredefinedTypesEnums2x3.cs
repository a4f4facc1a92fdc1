/*
 * Converts free-text predefined type names into IFC2x3 enumeration values from the Xbim library,
 * with one static method per element kind. Each method lower-cases its argument, compares it with
 * fixed phrases that use spaces between words, such as "pad footing", and returns the matching
 * enum member. Text that matches no case, including an empty string, returns that enum's
 * NOTDEFINED member, so unknown names raise no error. The methods keep no state and can be called
 * in any order.
 */
using System;
using System.Linq.Expressions;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.PresentationDefinitionResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.ProcessExtension;
using Xbim.Ifc2x3.ProductPropertyResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Common;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc2x3.StructuralElementsDomain;

namespace EndPoints.Common
{
    /// <summary>
    /// Holds only static lookups; it creates and caches nothing, so each call reads its string
    /// fresh.
    /// </summary>
    internal class IFCPredefinedTypesEnums2x3
    {
        #region "Get IFC predefined type enums"
        internal static IfcBuildingElementProxyTypeEnum GetIfcBuildingElementProxyTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // The only case and the fallback return the same member, so every input that does
                // not throw gives NOTDEFINED for a building element proxy.
                case "not defined": return IfcBuildingElementProxyTypeEnum.NOTDEFINED; ;
            }
            return IfcBuildingElementProxyTypeEnum.NOTDEFINED;
        }

        internal static IfcBeamTypeEnum GetIfcBeamTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "beam": return IfcBeamTypeEnum.BEAM;
                case "joist": return IfcBeamTypeEnum.JOIST;
                case "lintel": return IfcBeamTypeEnum.LINTEL;
                // Case labels use a space where the enum name uses an underscore: "T Beam" lowers
                // to "t beam" and matches, while "t_beam" matches nothing and returns NOTDEFINED.
                case "t beam": return IfcBeamTypeEnum.T_BEAM;
                case "not defined": return IfcBeamTypeEnum.NOTDEFINED;
            }
            // Reached for any unmatched text. Whitespace is not trimmed, so " beam" with a leading
            // space also ends here.
            return IfcBeamTypeEnum.NOTDEFINED;
        }

        internal static IfcColumnTypeEnum GetIfcColumnTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "column": return IfcColumnTypeEnum.COLUMN;
                case "not defined": return IfcColumnTypeEnum.NOTDEFINED;
            }
            return IfcColumnTypeEnum.NOTDEFINED;
        }

        internal static IfcCoveringTypeEnum GetIfcCoveringTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "ceiling": return IfcCoveringTypeEnum.CEILING;
                case "flooring": return IfcCoveringTypeEnum.FLOORING;
                case "cladding": return IfcCoveringTypeEnum.CLADDING;
                case "roofing": return IfcCoveringTypeEnum.ROOFING;
                case "insulation": return IfcCoveringTypeEnum.INSULATION;
                case "membrane": return IfcCoveringTypeEnum.MEMBRANE;
                case "sleeving": return IfcCoveringTypeEnum.SLEEVING;
                case "wrapping": return IfcCoveringTypeEnum.WRAPPING;
                // "not defined" gives the same member as the fallback below. Listing it only makes
                // the accepted phrase visible.
                case "not defined": return IfcCoveringTypeEnum.NOTDEFINED;
            }
            return IfcCoveringTypeEnum.NOTDEFINED;
        }

        internal static IfcCurtainWallTypeEnum GetIfcCurtainWallTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // As with the proxy lookup, every input that does not throw returns NOTDEFINED
                // here.
                case "not defined": return IfcCurtainWallTypeEnum.NOTDEFINED;
            }
            return IfcCurtainWallTypeEnum.NOTDEFINED;
        }

        internal static IfcFootingTypeEnum GetIfcFootingTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "footing beam": return IfcFootingTypeEnum.FOOTING_BEAM;
                // Example: "Pad Footing" lowers to "pad footing" and returns PAD_FOOTING.
                // "padfooting", with no space, misses every case and returns NOTDEFINED.
                case "pad footing": return IfcFootingTypeEnum.PAD_FOOTING;
                case "pile cap": return IfcFootingTypeEnum.PILE_CAP;
                case "strip footing": return IfcFootingTypeEnum.STRIP_FOOTING;
                case "not defined": return IfcFootingTypeEnum.NOTDEFINED;
            }
            return IfcFootingTypeEnum.NOTDEFINED;
        }

        internal static IfcMemberTypeEnum GetIfcMemberTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "brace": return IfcMemberTypeEnum.BRACE;
                case "chord": return IfcMemberTypeEnum.CHORD;
                case "collar": return IfcMemberTypeEnum.COLLAR;
                // The word "member" maps to the MEMBER value, which is separate from NOTDEFINED. A
                // caller that wants the generic kind must pass this exact word.
                case "member": return IfcMemberTypeEnum.MEMBER;
                case "mullion": return IfcMemberTypeEnum.MULLION;
                case "plate": return IfcMemberTypeEnum.PLATE;
                case "post": return IfcMemberTypeEnum.POST;
                case "purlin": return IfcMemberTypeEnum.PURLIN;
                case "rafter": return IfcMemberTypeEnum.RAFTER;
                case "stringer": return IfcMemberTypeEnum.STRINGER;
                case "strut": return IfcMemberTypeEnum.STRUT;
                case "stud": return IfcMemberTypeEnum.STUD;
                case "not defined": return IfcMemberTypeEnum.NOTDEFINED;
            }
            return IfcMemberTypeEnum.NOTDEFINED;
        }

        internal static IfcPlateTypeEnum GetIfcPlateTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // "curtain panel" needs the space; "curtain-panel" falls to NOTDEFINED.
                case "curtain panel": return IfcPlateTypeEnum.CURTAIN_PANEL;
                case "sheet": return IfcPlateTypeEnum.SHEET;
                case "not defined": return IfcPlateTypeEnum.NOTDEFINED;
            }
            return IfcPlateTypeEnum.NOTDEFINED;
        }

        internal static IfcRailingTypeEnum GetIfcRailingTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "handrail": return IfcRailingTypeEnum.HANDRAIL;
                case "guardrail": return IfcRailingTypeEnum.GUARDRAIL;
                case "balustrade": return IfcRailingTypeEnum.BALUSTRADE;
                case "not defined": return IfcRailingTypeEnum.NOTDEFINED;
            }
            return IfcRailingTypeEnum.NOTDEFINED;
        }

        internal static IfcRampTypeEnum GetIfcRampTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "straight run ramp": return IfcRampTypeEnum.STRAIGHT_RUN_RAMP;
                // Only whole phrases match. "two straight" or "two straight run" alone falls to
                // the fallback, not to the nearest ramp type.
                case "two straight run ramp": return IfcRampTypeEnum.TWO_STRAIGHT_RUN_RAMP;
                case "quarter turn ramp": return IfcRampTypeEnum.QUARTER_TURN_RAMP;
                case "two quarter turn ramp": return IfcRampTypeEnum.TWO_QUARTER_TURN_RAMP;
                case "half turn ramp": return IfcRampTypeEnum.HALF_TURN_RAMP;
                case "spiral ramp": return IfcRampTypeEnum.SPIRAL_RAMP;
                case "not defined": return IfcRampTypeEnum.NOTDEFINED;
            }
            return IfcRampTypeEnum.NOTDEFINED;
        }

        internal static IfcRampFlightTypeEnum GetIfcRampFlightTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // The stair flight lookup also accepts "straight" and "spiral". The word yields a
                // different enum type depending on which method is called, so the caller must
                // choose the lookup that fits the element.
                case "straight": return IfcRampFlightTypeEnum.STRAIGHT;
                case "spiral": return IfcRampFlightTypeEnum.SPIRAL;
                case "not defined": return IfcRampFlightTypeEnum.NOTDEFINED;
            }
            return IfcRampFlightTypeEnum.NOTDEFINED;
        }

        internal static IfcSlabTypeEnum GetIfcSlabTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                case "floor": return IfcSlabTypeEnum.FLOOR;
                case "roof": return IfcSlabTypeEnum.ROOF;
                case "landing": return IfcSlabTypeEnum.LANDING;
                // "base slab" maps to BASESLAB, whose enum name has no separator. This switch has
                // no "not defined" case, but that text still reaches the fallback below and gets
                // the same NOTDEFINED result.
                case "base slab": return IfcSlabTypeEnum.BASESLAB;
            }
            return IfcSlabTypeEnum.NOTDEFINED;
        }

        internal static IfcStairTypeEnum GetIfcStairTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // The stair phrases follow one pattern: a count word, then "winding" or "turn",
                // then "stair". A turn phrase never matches a winding member.
                case "straight run stair": return IfcStairTypeEnum.STRAIGHT_RUN_STAIR;
                case "two straight run stair": return IfcStairTypeEnum.TWO_STRAIGHT_RUN_STAIR;
                case "quarter winding stair": return IfcStairTypeEnum.QUARTER_WINDING_STAIR;
                case "quarter turn stair": return IfcStairTypeEnum.QUARTER_TURN_STAIR;
                case "half winding stair": return IfcStairTypeEnum.HALF_WINDING_STAIR;
                case "half turn stair": return IfcStairTypeEnum.HALF_TURN_STAIR;
                case "two quarter winding stair": return IfcStairTypeEnum.TWO_QUARTER_WINDING_STAIR;
                case "two quarter turn stair": return IfcStairTypeEnum.TWO_QUARTER_TURN_STAIR;
                // Example: "Three Quarter Winding Stair" lowers to "three quarter winding stair"
                // and returns THREE_QUARTER_WINDING_STAIR. "three quarter winding" without "stair"
                // returns NOTDEFINED.
                case "three quarter winding stair": return IfcStairTypeEnum.THREE_QUARTER_WINDING_STAIR;
                case "three quarter turn stair": return IfcStairTypeEnum.THREE_QUARTER_TURN_STAIR;
                case "spiral stair": return IfcStairTypeEnum.SPIRAL_STAIR;
                case "double return stair": return IfcStairTypeEnum.DOUBLE_RETURN_STAIR;
                case "curved run stair": return IfcStairTypeEnum.CURVED_RUN_STAIR;
                case "two curved run stair": return IfcStairTypeEnum.TWO_CURVED_RUN_STAIR;
                case "not defined": return IfcStairTypeEnum.NOTDEFINED;
            }
            return IfcStairTypeEnum.NOTDEFINED;
        }

        internal static IfcStairFlightTypeEnum GetIfcStairFlightTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // These words name flight shapes, not whole stairs. "straight run stair" is not
                // accepted here and gives NOTDEFINED.
                case "straight": return IfcStairFlightTypeEnum.STRAIGHT;
                case "winder": return IfcStairFlightTypeEnum.WINDER;
                case "spiral": return IfcStairFlightTypeEnum.SPIRAL;
                case "curved": return IfcStairFlightTypeEnum.CURVED;
                case "freeform": return IfcStairFlightTypeEnum.FREEFORM;
                case "not defined": return IfcStairFlightTypeEnum.NOTDEFINED;
            }
            return IfcStairFlightTypeEnum.NOTDEFINED;
        }

        internal static IfcWallTypeEnum GetIfcWallTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // "standard" returns STANDARD, a real choice distinct from the NOTDEFINED that
                // unknown text gets.
                case "standard": return IfcWallTypeEnum.STANDARD;
                case "polygonal": return IfcWallTypeEnum.POLYGONAL;
                case "shear": return IfcWallTypeEnum.SHEAR;
                case "not defined": return IfcWallTypeEnum.NOTDEFINED;
            }
            return IfcWallTypeEnum.NOTDEFINED;
        }

        internal static IfcPileTypeEnum GetIfcPileTypeEnum2x3(string type)
        {
            type = type.ToLower();
            switch (type)
            {
                // Pile types accept single words only; "friction pile" misses every case and
                // returns NOTDEFINED.
                case "cohesion": return IfcPileTypeEnum.COHESION;
                case "friction": return IfcPileTypeEnum.FRICTION;
                case "support": return IfcPileTypeEnum.SUPPORT;
                case "not defined": return IfcPileTypeEnum.NOTDEFINED;
            }
            // As in every lookup in this class, the last statement is the fallback for unmatched
            // text.
            return IfcPileTypeEnum.NOTDEFINED;
        }
        #endregion
    }
}

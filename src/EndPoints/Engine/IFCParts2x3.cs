/*
 * Builds IFC2x3 entities inside an xbim IfcStore: project, units, spatial structure, elements with
 * optional type objects, faceted or surface geometry with colour and layer styling, groups,
 * materials and property sets. Every factory creates its entity through ifcStore.Instances.New,
 * and xbim only allows that while the caller holds an open transaction on the store. The project
 * has to be initialised through SetProjectUnit before geometry is built, because the
 * shape-representation factories look up the geometric context that initialisation creates.
 * Geometry flows from GetFaceList, which turns coordinate loops into faces with shared points,
 * into the empty shell returned by FillBuildingElementClosed or FillBuildingElementOpen. The class
 * holds no state; every link between entities is made by the caller passing them in or adding to
 * the returned relations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Rhino;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc2x3.StructuralElementsDomain;
using Xbim.Ifc2x3.TopologyResource;

namespace EndPoints.Engine
{
    /// <summary>
    /// Stateless factory methods for IFC2x3 entities; each takes the target store explicitly and
    /// returns the new entity so the caller can link it further.
    /// </summary>
    static class IFCParts2x3
    {
        /// <summary>
        /// Create credentials for IFC exchange
        /// </summary>
        /// <returns></returns>
        internal static XbimEditorCredentials GetCredentials()
        {
            // Editor and application details stamped into the ownership history of the store; the
            // version string comes from Common.CommonVariables.Version().
            return new XbimEditorCredentials
            {
                ApplicationDevelopersName = "Jane Doe",
                ApplicationFullName = "EndPoints",
                ApplicationIdentifier = "EndPoints",
                ApplicationVersion = Common.CommonVariables.Version(),
                EditorsFamilyName = "Jane Doe",
                EditorsGivenName = "Jane Doe",
                EditorsOrganisationName = "EndPoints"
            };
        }

        /// <summary>
        /// Create IFC Project
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="projectName"></param>
        /// <returns></returns>
        internal static IfcProject CreateProject(IfcStore ifcStore, string projectName)
        {
            // Only the name is set here; units and the representation context are added later by
            // SetProjectUnit through Initialize.
            var ifcProject = ifcStore.Instances.New<IfcProject>(p =>
            {
                p.Name = projectName;
            });

            // The caller is expected to aggregate site, building and storeys under this project.
            return ifcProject;
        }

        /// <summary>
        /// Sets the project's unit
        /// </summary>
        /// <param name="ifcProject"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        internal static string SetProjectUnit(IfcProject ifcProject, UnitSystem units)
        {
            // EvaluateSI yields a tri-state answer: null when the Rhino unit has no IFC match,
            // true for metric units, false for imperial ones; each case is handled by one branch
            // below.
            var si = Common.Units.EvaluateSI(units);
            // An unmatched unit falls back to plain metres, and the returned text tells the caller
            // that coordinates keep their Rhino values while being labelled as metres.
            if (si == null)
            {
                // Custom units
                ifcProject.Initialize(ProjectUnits.SIUnitsUK);
                (ifcProject.UnitsInContext.LengthUnit as IfcSIUnit).Prefix = null;
                // A non-empty return is a warning for the caller to show; an empty return means
                // the unit was mapped.
                return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";
            }

            else if (si == true)
            {
                // SI Units
                ifcProject.Initialize(ProjectUnits.SIUnitsUK);
                // Initialize sets metres as the length unit, so each metric case below only
                // changes the SI prefix; the cast assumes the initialised length unit is an
                // IfcSISIUnit-compatible IfcSIUnit.
                var unit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;
                // Coordinates are written unscaled, so the prefix has to match the Rhino document
                // unit; for example a Rhino model in millimetres gets prefix MILLI and a
                // coordinate of 2500 reads as 2500 mm.
                switch (units)
                {
                    // A null prefix leaves the plain metre unit.
                    case UnitSystem.Meters:
                        // SI Unit set to meter, therefore it is setup in InitializeModel
                        unit.Prefix = null;
                        return string.Empty;
                    case UnitSystem.Millimeters:
                        unit.Prefix = IfcSIPrefix.MILLI;
                        return string.Empty;
                    case UnitSystem.Centimeters:
                        unit.Prefix = IfcSIPrefix.CENTI;
                        return string.Empty;
                    case UnitSystem.Kilometers:
                        unit.Prefix = IfcSIPrefix.KILO;
                        return string.Empty;
                    case UnitSystem.Microns:
                        unit.Prefix = IfcSIPrefix.MICRO;
                        return string.Empty;
                    case UnitSystem.Decimeters:
                        unit.Prefix = IfcSIPrefix.DECI;
                        return string.Empty;
                    case UnitSystem.Nanometers:
                        unit.Prefix = IfcSIPrefix.NANO;
                        return string.Empty;
                    case UnitSystem.Dekameters:
                        unit.Prefix = IfcSIPrefix.DECA;
                        return string.Empty;
                    case UnitSystem.Megameters:
                        unit.Prefix = IfcSIPrefix.MEGA;
                        return string.Empty;
                    // Metric units without an IFC prefix here still get metres, plus a warning
                    // text.
                    default:
                        unit.Prefix = null;
                        return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";
                }
            }

            else
            {
                // Imperial units
                ifcProject.Initialize(ProjectUnits.SIUnitsUK);
                // Imperial units are not converted; the model is labelled in metres and the
                // warning says so.
                var unit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;
                unit.Prefix = null;
                return "Rhino units are imperial and does not match IFC unit. Default SI unit and length unit meter was used.";
            }
        }

        /// <summary>
        /// Create IFC site
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcSite CreateSite(IfcStore ifcStore)
        {
            // The site is created without name or placement; the caller links it into the spatial
            // structure.
            return ifcStore.Instances.New<IfcSite>();
        }

        /// <summary>
        /// Create IFC building
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="buildingName">Building's name</param>
        /// <returns></returns>
        internal static IfcBuilding CreateBuilding(IfcStore ifcStore, string buildingName)
        {
            // Only the name is set; placement and aggregation into the site are left to the
            // caller.
            return ifcStore.Instances.New<IfcBuilding>(p =>
                {
                    p.Name = buildingName;
                });
        }

        /// <summary>
        /// Create IFC building storey
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcBuilding"></param>
        /// <param name="storeyName">Storey's name</param>
        /// <returns></returns>
        internal static IfcBuildingStorey CreateBuildingStorey(IfcStore ifcStore, IfcBuilding ifcBuilding, string storeyName)
        {
            // The building argument is not used here, so the storey has to be aggregated under a
            // building by the caller, for example through CreateIfcRelAggregates.
            var storey = ifcStore.Instances.New<IfcBuildingStorey>();
            storey.Name = storeyName;
            return storey;
        }

        /// <summary>
        /// Create Services-Buildings relation
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcSpatialElement">Element to contain the building</param>
        /// <returns></returns>
        internal static IfcRelServicesBuildings CreateServicesBuildingsRel(IfcStore ifcStore, IfcBuilding ifcSpatialElement)
        {
            // RelatingSystem is not set here; the caller assigns the serving system to the
            // returned relation.
            var ifcRelServicesBuildings = ifcStore.Instances.New<IfcRelServicesBuildings>();
            ifcRelServicesBuildings.RelatedBuildings.Add(ifcSpatialElement);
            return ifcRelServicesBuildings;
        }

        /// <summary>
        /// Create contained-in spatial elements relation. This is for aggregation building - element
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcBuilding">Containing building</param>
        /// <returns></returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBuilding ifcBuilding)
        {
            // RelatedElements starts empty; the caller adds each element that this building
            // contains.
            return ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p =>
                {
                    p.RelatingStructure = ifcBuilding;
                });
        }

        /// <summary>
        /// Create contained-in spatial elements relation. This is for aggregation storey - element
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcStorey">Containing storey</param>
        /// <returns></returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBuildingStorey ifcStorey)
        {
            // Same as the building overload, but elements are contained by a storey;
            // RelatedElements is filled by the caller.
            return ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p =>
            {
                p.RelatingStructure = ifcStorey;
            });
        }

        /// <summary>
        /// Creates local placement with specified angle around the z axis
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="X">Insertion point X-Coordinate</param>
        /// <param name="Y">Insertion point Y-Coordinate</param>
        /// <param name="Z">Insertion point Z-Coordinate</param>
        /// <param name="alpha">Rotation around the z axis</param>
        /// <param name="relativePlacement">Relative placement</param>
        /// <returns></returns>
        internal static IfcLocalPlacement CreateLocalPlacement(IfcStore ifcStore, double X, double Y, double Z, double alpha = 0,
            IfcLocalPlacement relativePlacement = null)
        {
            // Every call creates new point, direction and placement entities, even for identical
            // values, so repeated placements are not shared.
            var insertionPoint = ifcStore.Instances.New<IfcCartesianPoint>();
            insertionPoint.SetXYZ(X, Y, Z);
            var localPlacement = ifcStore.Instances.New<IfcLocalPlacement>();
            var axis = ifcStore.Instances.New<IfcAxis2Placement3D>();
            axis.Location = insertionPoint;
            axis.RefDirection = ifcStore.Instances.New<IfcDirection>();
            // The X axis of the local frame is rotated by alpha in radians about the global Z
            // axis, as Math.Cos and Math.Sin expect radians; for alpha = π/2 the direction is
            // about (0, 1, 0), so local X points along global Y.
            axis.RefDirection.SetXYZ(Math.Cos(alpha), Math.Sin(alpha), 0);
            // The Z axis is fixed to (0, 0, 1), so only rotation in plan is possible.
            axis.Axis = ifcStore.Instances.New<IfcDirection>();
            axis.Axis.SetXYZ(0, 0, 1);
            localPlacement.RelativePlacement = axis;
            // Without a parent placement the placement is absolute, relative to the world
            // coordinate system.
            if (relativePlacement != null)
            {
                localPlacement.PlacementRelTo = relativePlacement;
            }
            return localPlacement;
        }

        /// <summary>
        /// Creates IFC product
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="type">IFC product type</param>
        /// <param name="predefinedType">Predefined type as per IFC specification</param>
        /// <param name="elementName">Element name</param>
        /// <returns></returns>
        internal static IfcElement CreateIFCElement(IfcStore ifcStore, string type, string predefinedType, string elementName = "")
        {
            // Lower-casing makes the type name case-insensitive; "IfcWall" and "IFCWALL" both
            // reach the "ifcwall" case.
            type = type.ToLower();
            IfcElement ifcElement;
            // Only the exact text "Not_defined" turns off predefined typing; the comparison is
            // case-sensitive, so "NOT_DEFINED" still counts as a predefined type.
            bool pType = predefinedType != "Not_defined";
            // For most entities a predefined type is given through a separate type object that is
            // named like the element and attached with AddDefiningType; ramps and stairs set
            // ShapeType, footings and piles set PredefinedType directly, and doors, roofs and
            // windows ignore it.
            switch (type)
            {
                case "ifcbuildingelementproxy":
                    IfcBuildingElementProxy ifcBuildingElementProxy = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    if (pType)
                    {
                        // A new type object is created for every element, so elements with the
                        // same predefined type do not share one type object.
                        var ifcBuildingElementProxyType = ifcStore.Instances.New<IfcBuildingElementProxyType>();
                        // The string-to-enum mapping is done by Common.IFCPredefinedTypesEnums2x3,
                        // one helper per element kind.
                        ifcBuildingElementProxyType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcBuildingElementProxyTypeEnum2x3(predefinedType);
                        ifcBuildingElementProxyType.Name = elementName;
                        // AddDefiningType links the occurrence to its type object through an
                        // IfcRelDefinesByType relation.
                        ifcBuildingElementProxy.AddDefiningType(ifcBuildingElementProxyType);
                    }
                    ifcElement = ifcBuildingElementProxy;
                    break;
                case "ifccovering":
                    IfcCovering ifcCovering = ifcStore.Instances.New<IfcCovering>();
                    if (pType)
                    {
                        var ifcCoveringType = ifcStore.Instances.New<IfcCoveringType>();
                        ifcCoveringType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcCoveringTypeEnum2x3(predefinedType);
                        ifcCoveringType.Name = elementName;
                        ifcCovering.AddDefiningType(ifcCoveringType);
                    }
                    ifcElement = ifcCovering;
                    break;
                case "ifcbeam":
                    IfcBeam ifcBeam = ifcStore.Instances.New<IfcBeam>();
                    if (pType)
                    {
                        var ifcBeamType = ifcStore.Instances.New<IfcBeamType>();
                        ifcBeamType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcBeamTypeEnum2x3(predefinedType);
                        ifcBeamType.Name = elementName;
                        ifcBeam.AddDefiningType(ifcBeamType);
                    }
                    ifcElement = ifcBeam;
                    break;
                case "ifccolumn":
                    IfcColumn ifcColumn = ifcStore.Instances.New<IfcColumn>();
                    if (pType)
                    {
                        var ifcColumnType = ifcStore.Instances.New<IfcColumnType>();
                        ifcColumnType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcColumnTypeEnum2x3(predefinedType);
                        ifcColumnType.Name = elementName;
                        ifcColumn.AddDefiningType(ifcColumnType);
                    }
                    ifcElement = ifcColumn;
                    break;
                case "ifccurtainwall":
                    IfcCurtainWall ifcCurtainWall = ifcStore.Instances.New<IfcCurtainWall>();
                    if (pType)
                    {
                        var ifcCurtainWallType = ifcStore.Instances.New<IfcCurtainWallType>();
                        ifcCurtainWallType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcCurtainWallTypeEnum2x3(predefinedType);
                        ifcCurtainWallType.Name = elementName;
                        ifcCurtainWall.AddDefiningType(ifcCurtainWallType);
                    }
                    ifcElement = ifcCurtainWall;
                    break;
                case "ifcdoor":
                    // Doors take no type object or predefined type in this method.
                    ifcElement = ifcStore.Instances.New<IfcDoor>();
                    break;
                case "ifcmember":
                    IfcMember ifcMember = ifcStore.Instances.New<IfcMember>();
                    if (pType)
                    {
                        var ifcMemberType = ifcStore.Instances.New<IfcMemberType>();
                        ifcMemberType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcMemberTypeEnum2x3(predefinedType);
                        ifcMemberType.Name = elementName;
                        ifcMember.AddDefiningType(ifcMemberType);
                    }
                    ifcElement = ifcMember;
                    break;
                case "ifcplate":
                    IfcPlate ifcPlate = ifcStore.Instances.New<IfcPlate>();
                    if (pType)
                    {
                        var ifcPlateType = ifcStore.Instances.New<IfcPlateType>();
                        ifcPlateType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcPlateTypeEnum2x3(predefinedType);
                        ifcPlateType.Name = elementName;
                        ifcPlate.AddDefiningType(ifcPlateType);
                    }
                    ifcElement = ifcPlate;
                    break;
                case "ifcrailing":
                    IfcRailing ifcRailing = ifcStore.Instances.New<IfcRailing>();
                    if (pType)
                    {
                        var ifcRailingType = ifcStore.Instances.New<IfcRailingType>();
                        ifcRailingType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcRailingTypeEnum2x3(predefinedType);
                        ifcRailingType.Name = elementName;
                        ifcRailing.AddDefiningType(ifcRailingType);
                    }
                    ifcElement = ifcRailing;
                    break;
                case "ifcramp":
                    IfcRamp ifcRamp = ifcStore.Instances.New<IfcRamp>();
                    if (pType)
                    {
                        // IfcRamp in IFC2x3 has no type object here; the predefined string is
                        // applied to the ShapeType attribute.
                        ifcRamp.ShapeType = Common.IFCPredefinedTypesEnums2x3.GetIfcRampTypeEnum2x3(predefinedType);
                    }
                    ifcElement = ifcRamp;
                    break;
                case "ifcrampflight":
                    IfcRampFlight ifcRampFlight = ifcStore.Instances.New<IfcRampFlight>();
                    if (pType)
                    {
                        var ifcRampFlightType = ifcStore.Instances.New<IfcRampFlightType>();
                        ifcRampFlightType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcRampFlightTypeEnum2x3(predefinedType);
                        ifcRampFlightType.Name = elementName;
                        ifcRampFlight.AddDefiningType(ifcRampFlightType);
                    }
                    ifcElement = ifcRampFlight;
                    break;
                case "ifcroof":
                    // Roofs take no type object or predefined type in this method.
                    ifcElement = ifcStore.Instances.New<IfcRoof>();
                    break;
                case "ifcslab":
                    IfcSlab ifcSlab = ifcStore.Instances.New<IfcSlab>();
                    if (pType)
                    {
                        var ifcSlabType = ifcStore.Instances.New<IfcSlabType>();
                        ifcSlabType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcSlabTypeEnum2x3(predefinedType);
                        ifcSlabType.Name = elementName;
                        ifcSlab.AddDefiningType(ifcSlabType);
                    }
                    ifcElement = ifcSlab;
                    break;
                case "ifcstair":
                    IfcStair ifcStair = ifcStore.Instances.New<IfcStair>();
                    if (pType)
                    {
                        // Like ramps, stairs carry the predefined value in ShapeType instead of a
                        // type object.
                        ifcStair.ShapeType = Common.IFCPredefinedTypesEnums2x3.GetIfcStairTypeEnum2x3(predefinedType);
                    }
                    ifcElement = ifcStair;
                    break;
                case "ifcstairflight":
                    IfcStairFlight ifcStairFlight = ifcStore.Instances.New<IfcStairFlight>();
                    if (pType)
                    {
                        var ifcStairFlightType = ifcStore.Instances.New<IfcStairFlightType>();
                        ifcStairFlightType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcStairFlightTypeEnum2x3(predefinedType);
                        ifcStairFlightType.Name = elementName;
                        ifcStairFlight.AddDefiningType(ifcStairFlightType);
                    }
                    ifcElement = ifcStairFlight;
                    break;
                case "ifcwall":
                    IfcWall ifcWall = ifcStore.Instances.New<IfcWall>();
                    if (pType)
                    {
                        var ifcWallType = ifcStore.Instances.New<IfcWallType>();
                        ifcWallType.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcWallTypeEnum2x3(predefinedType);
                        ifcWallType.Name = elementName;
                        ifcWall.AddDefiningType(ifcWallType);
                    }
                    ifcElement = ifcWall;
                    break;
                case "ifcwindow":
                    // Windows take no type object or predefined type in this method.
                    ifcElement = ifcStore.Instances.New<IfcWindow>();
                    break;
                case "ifcfooting":
                    IfcFooting ifcFooting = ifcStore.Instances.New<IfcFooting>();
                    if (pType)
                    {
                        // Footings carry PredefinedType directly on the occurrence, with no type
                        // object.
                        ifcFooting.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcFootingTypeEnum2x3(predefinedType);
                    }
                    ifcElement = ifcFooting;
                    break;
                case "ifcpile":
                    IfcPile ifcPile = ifcStore.Instances.New<IfcPile>();
                    if (pType)
                    {
                        // Piles carry PredefinedType directly on the occurrence, with no type
                        // object.
                        ifcPile.PredefinedType = Common.IFCPredefinedTypesEnums2x3.GetIfcPileTypeEnum2x3(predefinedType);
                    }
                    ifcElement = ifcPile;
                    break;
                // Any unrecognised type name becomes a plain building element proxy, and the
                // predefined type is ignored even when given.
                default:
                    IfcBuildingElementProxy ifcBuildingElement = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    ifcElement = ifcBuildingElement;
                    break;
            }
            // The name is set on every element whatever the branch; with the default argument the
            // element gets an empty name.
            ifcElement.Name = elementName;
            return ifcElement;
        }

        /// <summary>
        /// Create IFC element assembly
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcElementAssembly CreateIFCElementAssembly(IfcStore ifcStore)
        {
            // The assembly is returned empty; its parts are attached through
            // ConnectElementsToElementAssembly.
            return ifcStore.Instances.New<IfcElementAssembly>();
        }

        /// <summary>
        /// Create IFC Brep
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcFacetedBrep CreateFacetedBrep(IfcStore ifcStore)
        {
            // The Outer shell is assigned by FillBuildingElementClosed.
            return ifcStore.Instances.New<IfcFacetedBrep>();
        }

        /// <summary>
        /// Create styled item
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcStyledItem CreateStyledItem(IfcStore ifcStore)
        {
            // Item and Styles are filled in by the Fill methods to attach colour to a geometry
            // item.
            var ifcStyledItem = ifcStore.Instances.New<IfcStyledItem>();
            return ifcStyledItem;
        }

        /// <summary>
        /// Create IfcSurfaceStyleRendering
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcSurfaceStyleRendering CreateSurfaceStyleRendering(IfcStore ifcStore)
        {
            // SurfaceColour is set only when a colour is passed to the Fill methods.
            var ifcSurfaceStyle = ifcStore.Instances.New<IfcSurfaceStyleRendering>();
            return ifcSurfaceStyle;
        }

        /// <summary>
        /// Create IfcPresentationStyleAssignment
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcPresentationStyleAssignment CreatePresentationStyleAssignment(IfcStore ifcStore)
        {
            // Wraps surface styles so they can be added to an IfcStyledItem in IFC2x3.
            var ifcPresentationStyleAssigment = ifcStore.Instances.New<IfcPresentationStyleAssignment>();
            return ifcPresentationStyleAssigment;
        }

        /// <summary>
        /// Create IfcSurfaceStyle
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="surfaceSide"></param>
        /// <returns></returns>
        internal static IfcSurfaceStyle CreateSurfaceStyle(IfcStore ifcStore, IfcSurfaceSide surfaceSide = IfcSurfaceSide.BOTH)
        {
            // The default BOTH applies the style to both sides of each face, so the colour does
            // not depend on face orientation.
            var ifcSurfaceStyle = ifcStore.Instances.New<IfcSurfaceStyle>();
            ifcSurfaceStyle.Side = surfaceSide;
            return ifcSurfaceStyle;
        }

        /// <summary>
        /// Create and add a new color to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, double green, double blue, double red, string name = "Color")
        {
            // The parameter order is green, blue, red, not the usual red, green, blue; callers
            // passing channels by position have to follow it.
            var ifcColor = ifcStore.Instances.New<IfcColourRgb>();
            ifcColor.Name = name;
            // Channels are given in 0–255 and stored as 0–1 fractions; for example 255 gives 1.0
            // and 128 gives about 0.502. Values above 255 give fractions above 1.
            ifcColor.Green = Convert.ToDouble(green) / 255;
            ifcColor.Blue = Convert.ToDouble(blue) / 255;
            ifcColor.Red = Convert.ToDouble(red) / 255;
            return ifcColor;
        }

        /// <summary>
        /// Create and add a new color to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="color"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, Color color, string name = "Color")
        {
            var ifcColor = ifcStore.Instances.New<IfcColourRgb>();
            ifcColor.Name = name;
            // Same scaling from System.Drawing.Color bytes; the alpha channel is not carried over,
            // so the IFC colour is always opaque.
            ifcColor.Green = Convert.ToDouble(color.G) / 255;
            ifcColor.Blue = Convert.ToDouble(color.B) / 255;
            ifcColor.Red = Convert.ToDouble(color.R) / 255;
            return ifcColor;
        }

        /// <summary>
        /// Create and add a new layer to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcPresentationLayerAssignment CreateLayer(IfcStore ifcStore, string name)
        {
            // Representations are added to AssignedItems in the Fill methods when this layer is
            // passed in.
            var layer = ifcStore.Instances.New<IfcPresentationLayerAssignment>();
            layer.Name = name;
            return layer;
        }

        /// <summary>
        /// Create and add a new group to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcRelAssignsToGroup CreateGroup(IfcStore ifcStore, string name)
        {
            // The group itself is reachable only through the returned relation's RelatingGroup;
            // RelatedObjects starts empty for the caller to fill.
            var ifcGroup = ifcStore.Instances.New<IfcGroup>();
            ifcGroup.Name = name;
            var ifcRelGroup = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelGroup.RelatingGroup = ifcGroup;
            return ifcRelGroup;
        }

        /// <summary>
        /// Create and add a new system to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <param name="ifcSystem"></param>
        /// <returns></returns>
        internal static IfcRelAssignsToGroup CreateSystem(IfcStore ifcStore, string name, out IfcSystem ifcSystem)
        {
            // The system is also handed out through the out parameter, because the caller needs it
            // separately from the relation, for example as RelatingSystem in
            // CreateServicesBuildingsRel.
            ifcSystem = ifcStore.Instances.New<IfcSystem>();
            ifcSystem.Name = name;
            var ifcRelGroup = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelGroup.RelatingGroup = ifcSystem;
            return ifcRelGroup;
        }

        /// <summary>
        /// Create and add a new zone to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcRelAssignsToGroup CreateZone(IfcStore ifcStore, string name)
        {
            // As with groups, the zone is reached through RelatingGroup and its members are added
            // by the caller to RelatedObjects.
            var ifcZone = ifcStore.Instances.New<IfcZone>();
            ifcZone.Name = name;
            var ifcRelGroup = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelGroup.RelatingGroup = ifcZone;
            return ifcRelGroup;
        }

        /// <summary>
        /// Create and add a new material to collection
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcMaterial CreateMaterial(IfcStore ifcStore, string name = "Not defined")
        {
            // Without a name the material is called "Not defined".
            var ifcMaterial = ifcStore.Instances.New<IfcMaterial>();
            ifcMaterial.Name = name;
            return ifcMaterial;
        }

        /// <summary>
        /// Create IFC Material Relation
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcRelAssociatesMaterial CreateMaterialRel(IfcStore ifcStore)
        {
            // RelatingMaterial and RelatedObjects are left for the caller to set.
            var ifcRelAssociatesMaterial = ifcStore.Instances.New<IfcRelAssociatesMaterial>();
            return ifcRelAssociatesMaterial;
        }

        /// <summary>
        /// Create IFC Brep shape representation
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcShapeRepresentation CreateShapeRepresentationBrep(IfcStore ifcStore)
        {
            var ifcShapeRepresentation = ifcStore.Instances.New<IfcShapeRepresentation>();
            // FirstOrDefault takes the first geometric context in the store and yields null if
            // none exists yet, so the project must be initialised (SetProjectUnit) before geometry
            // is built.
            var context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
            ifcShapeRepresentation.ContextOfItems = context;
            // "Brep" with identifier "Body" marks this representation as the solid body geometry,
            // matching the faceted brep added by FillBuildingElementClosed.
            ifcShapeRepresentation.RepresentationType = "Brep";
            ifcShapeRepresentation.RepresentationIdentifier = "Body";
            return ifcShapeRepresentation;
        }

        /// <summary>
        /// Create IFC surface shape representation
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcShapeRepresentation CreateShapeRepresentationSurface(IfcStore ifcStore)
        {
            var ifcShapeRepresentation = ifcStore.Instances.New<IfcShapeRepresentation>();
            // Uses the same first-context lookup as the Brep version, with the same ordering
            // requirement.
            var context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
            ifcShapeRepresentation.ContextOfItems = context;
            // "SurfaceModel" matches the shell-based surface model used by FillBuildingElementOpen
            // for geometry that is not closed.
            ifcShapeRepresentation.RepresentationType = "SurfaceModel";
            ifcShapeRepresentation.RepresentationIdentifier = "Body";
            return ifcShapeRepresentation;
        }

        /// <summary>
        /// Create IFC product definition shape
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcProductDefinitionShape CreateProductDefinitionShape(IfcStore ifcStore)
        {
            // The shape holds the representations; the Fill methods add one and assign it to the
            // element.
            var ifcProductDefinitionShape = ifcStore.Instances.New<IfcProductDefinitionShape>();
            return ifcProductDefinitionShape;
        }

        /// <summary>
        /// Create IFC closed shell
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcClosedShell CreateClosedShell(IfcStore ifcStore)
        {
            // Faces are added to CfsFaces by the caller, typically from GetFaceList.
            return ifcStore.Instances.New<IfcClosedShell>();
        }

        /// <summary>
        /// Create IFC open shell
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IfcOpenShell CreateOpenShell(IfcStore ifcStore)
        {
            // Like the closed shell, it is returned empty for the caller to fill with faces.
            return ifcStore.Instances.New<IfcOpenShell>();
        }

        /// <summary>
        /// Create IFC point coordinates
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        internal static IfcCartesianPoint CreatePoint(IfcStore ifcStore, double X, double Y, double Z)
        {
            // Each call makes a new point entity; GetFaceList reuses points through its index
            // dictionaries to avoid duplicates.
            var ifcPoint = ifcStore.Instances.New<IfcCartesianPoint>(p =>
            {
                p.SetXYZ(X, Y, Z);
            });
            return ifcPoint;
        }

        /// <summary>
        /// Create IFC polyloop
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        internal static IfcPolyLoop CreatePolyloop(IfcStore ifcStore, IEnumerable<IfcCartesianPoint> points)
        {
            var ifcPolyLoop = ifcStore.Instances.New<IfcPolyLoop>(p =>
            {
                // Point order is kept, and it fixes the direction of the loop and so the face
                // orientation.
                p.Polygon.AddRange(points);
            });
            return ifcPolyLoop;
        }

        /// <summary>
        /// Create IFC face outer bound
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="polyloop"></param>
        /// <returns></returns>
        internal static IfcFaceOuterBound CreateFaceOuterBound(IfcStore ifcStore, IfcPolyLoop polyloop)
        {
            var ifcFaceOuterBound = ifcStore.Instances.New<IfcFaceOuterBound>(p =>
            {
                // The loop is used as the outer boundary; Orientation is not set here.
                p.Bound = polyloop;
            });
            return ifcFaceOuterBound;
        }

        /// <summary>
        /// Create IFC Face
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="outerBound"></param>
        /// <returns></returns>
        internal static IfcFace CreateFace(IfcStore ifcStore, IfcFaceOuterBound outerBound)
        {
            var ifcFace = ifcStore.Instances.New<IfcFace>(p =>
            {
                // Each face gets exactly one outer bound; there are no inner bounds, so faces with
                // holes cannot be built this way.
                p.Bounds.Add(outerBound);
            });
            return ifcFace;
        }

        /// <summary>
        /// Fill the IfcElement with closed shell 
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="buildingElement"></param>
        /// <param name="layer"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static IfcClosedShell FillBuildingElementClosed(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            // Builds the chain element → product definition shape → "Brep" shape representation →
            // faceted brep → closed shell, styles the brep, and returns the still empty shell for
            // the caller to fill with faces.
            IfcClosedShell ifcClosedShell = CreateClosedShell(ifcStore);

            IfcFacetedBrep ifcFacetedBrep = CreateFacetedBrep(ifcStore);
            IfcShapeRepresentation ifcShapeRepresentation = CreateShapeRepresentationBrep(ifcStore);
            IfcProductDefinitionShape ifcProductDefinitionShape = CreateProductDefinitionShape(ifcStore);
            var styleItem = CreateStyledItem(ifcStore);
            var surfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);
            var surfaceStyle = CreateSurfaceStyle(ifcStore);
            var style = CreatePresentationStyleAssignment(ifcStore);

            // The faceted brep is the single item of the representation, and its outer shell is
            // the one handed back to the caller.
            ifcFacetedBrep.Outer = ifcClosedShell;
            ifcShapeRepresentation.Items.Add(ifcFacetedBrep);
            ifcProductDefinitionShape.Representations.Add(ifcShapeRepresentation);

            // Any representation the element already had is replaced; because the element is
            // passed by ref, the caller's variable still refers to the same element.
            buildingElement.Representation = ifcProductDefinitionShape;
            // Styling nests rendering → surface style → presentation style assignment → styled
            // item, the layering IFC2x3 requires.
            surfaceStyle.Styles.Add(surfaceStyleRendering);
            style.Styles.Add(surfaceStyle);
            styleItem.Styles.Add(style);

            // Linking the styled item to the brep is what applies the colour to this geometry.
            styleItem.Item = ifcFacetedBrep;
            // The shape representation, not the element, is put on the layer; with null the
            // geometry goes on no layer.
            if (layer != null)
            {
                layer.AssignedItems.Add(ifcShapeRepresentation);
            }
            // With null colour the rendering has no SurfaceColour set.
            if (color != null)
            {
                surfaceStyleRendering.SurfaceColour = color;
            }

            return ifcClosedShell;
        }

        /// <summary>
        /// Fill the IfcElement with open shell 
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="buildingElement"></param>
        /// <param name="layer"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static IfcOpenShell FillBuildingElementOpen(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            // Mirrors FillBuildingElementClosed for open geometry: element → product definition
            // shape → "SurfaceModel" representation → shell-based surface model → open shell, and
            // returns the empty shell.
            IfcOpenShell ifcOpenShell = CreateOpenShell(ifcStore);

            IfcShapeRepresentation ifcShapeRepresentation = CreateShapeRepresentationSurface(ifcStore);
            IfcProductDefinitionShape ifcProductDefinitionShape = CreateProductDefinitionShape(ifcStore);
            var styleItem = CreateStyledItem(ifcStore);
            var surfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);
            var surfaceStyle = CreateSurfaceStyle(ifcStore);
            var style = CreatePresentationStyleAssignment(ifcStore);

            // A shell-based surface model is used because a faceted brep accepts only a closed
            // shell as its outer boundary.
            var shellBasedSurfaceModel = ifcStore.Instances.New<IfcShellBasedSurfaceModel>();

            ifcShapeRepresentation.Items.Add(shellBasedSurfaceModel);

            // The styled item targets the surface model, so the colour covers all of its shells.
            styleItem.Item = shellBasedSurfaceModel;
            // Only one open shell is added here; more shells would have to be added to
            // SbsmBoundary by the caller.
            shellBasedSurfaceModel.SbsmBoundary.Add(ifcOpenShell);
            ifcProductDefinitionShape.Representations.Add(ifcShapeRepresentation);

            // Any representation the element already had is replaced, as in the closed variant.
            buildingElement.Representation = ifcProductDefinitionShape;
            surfaceStyle.Styles.Add(surfaceStyleRendering);
            style.Styles.Add(surfaceStyle);
            styleItem.Styles.Add(style);
            // Layer and colour are optional, as in the closed variant.
            if (layer != null)
            {
                layer.AssignedItems.Add(ifcShapeRepresentation);
            }
            if (color != null)
            {
                surfaceStyleRendering.SurfaceColour = color;
            }

            return ifcOpenShell;
        }

        /// <summary>
        /// Create list of IfcFaces
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="coordinates"></param>
        /// <returns></returns>
        internal static List<IfcFace> GetFaceList(IfcStore ifcStore, IEnumerable<IEnumerable<double[]>> coordinates)
        {
            // The three dictionaries map a running point index to one coordinate each, and points
            // maps the same index to the IfcCartesianPoint created for it, so a vertex shared by
            // several faces becomes one point entity.
            var pointsX = new Dictionary<int, double>();
            var pointsY = new Dictionary<int, double>();
            var pointsZ = new Dictionary<int, double>();
            var points = new Dictionary<int, IfcCartesianPoint>();
            // The counter is shared by all loops of this call, so point indices are unique across
            // the whole face list but not across separate calls.
            int currentPointIndex = 0;
            List<IfcFace> ifcFaces = new List<IfcFace>();
            // Each inner sequence is one face loop, and every coordinate array needs at least X, Y
            // and Z at indices 0, 1 and 2; extra entries are ignored.
            foreach (var loop in coordinates)
            {
                var ifcListOfPoints = new List<IfcCartesianPoint>();
                foreach (var coordinate in loop)
                {
                    int index;
                    // Matching is exact floating-point equality, so coordinates that differ by
                    // rounding noise become separate points.
                    if (CheckIfPointExist(coordinate, pointsX, pointsY, pointsZ, out index, ref currentPointIndex))
                    {
                        // A known coordinate reuses its point; for example two triangles sharing
                        // an edge give six coordinates but only four point entities.
                        ifcListOfPoints.Add(points[index]);
                    }
                    else
                    {
                        // On a miss, CheckIfPointExist has already registered the coordinates
                        // under index, so the point is created under that same key.
                        points.Add(index, CreatePoint(ifcStore, coordinate[0], coordinate[1], coordinate[2]));
                        ifcListOfPoints.Add(points[index]);
                    }
                }
                // Each loop becomes polyloop → outer bound → face, keeping the coordinate order as
                // the loop order.
                var polyloop = CreatePolyloop(ifcStore, ifcListOfPoints);
                var outerBound = CreateFaceOuterBound(ifcStore, polyloop);
                ifcFaces.Add(CreateFace(ifcStore, outerBound));
            }
            // The faces are not attached to any shell here; the caller adds them to the shell from
            // a Fill method.
            return ifcFaces;
        }

        /// <summary>
        /// Checks if point exist in the collection and returns true if yes. Also adjusts the interator
        /// </summary>
        /// <param name="pointCoordiantes"></param>
        /// <param name="pointXs"></param>
        /// <param name="pointYs"></param>
        /// <param name="pointZs"></param>
        /// <param name="index"></param>
        /// <param name="currentPointIndex"></param>
        /// <returns></returns>
        internal static bool CheckIfPointExist(double[] pointCoordiantes, Dictionary<int, double> pointXs, Dictionary<int, double> pointYs, Dictionary<int, double> pointZs,
            out int index, ref int currentPointIndex)
        {
            // index is -1 unless a point is registered or found below.
            index = -1;
            // Quick check: if any coordinate value was never seen on its axis, the point cannot
            // exist and it is registered as new in the else branch.
            if (pointXs.ContainsValue(pointCoordiantes[0]) && pointYs.ContainsValue(pointCoordiantes[1]) && pointZs.ContainsValue(pointCoordiantes[2]))
            {
                // Collects for each axis every index whose stored value equals the queried
                // coordinate, since one value can belong to many points.
                var X = pointXs.Where(pair => pair.Value == pointCoordiantes[0]).Select(pair => pair.Key).ToList();
                var Y = pointYs.Where(pair => pair.Value == pointCoordiantes[1]).Select(pair => pair.Key).ToList();
                var Z = pointZs.Where(pair => pair.Value == pointCoordiantes[2]).Select(pair => pair.Key).ToList();
                var coordinates = new List<List<int>> { X, Y, Z };
                // Keeps the indices present in all three lists, which are points equal on every
                // axis. Example: stored 0:(0,0,0), 1:(1,0,0), 2:(1,1,0); querying (1,0,0) gives
                // X{1,2}, Y{0,1}, Z{0,1,2}, so the result is {1}; querying (0,1,0) gives X{0},
                // Y{2}, Z{0,1,2}, so it is empty.
                var result = coordinates.SelectMany(x => x).Distinct().Where(x => coordinates.Select(y => y.Contains(x) ? 1 : 0).Sum() == coordinates.Count).ToList();
                // Each value was seen on its axis, but no single point has all three, so the
                // coordinates are registered as a new point under the current index.
                if (result.Count == 0)
                {
                    pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                    pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                    pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                    index = currentPointIndex;
                    // The shared counter moves on only when a new point is registered, so indices
                    // stay dense from 0.
                    currentPointIndex++;
                    return false;
                }
                else if (result.Count == 1)
                {
                    index = result[0];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // New point: its three coordinates are stored under the current index, which is
                // handed back so the caller can create the matching IfcCartesianPoint.
                pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                index = currentPointIndex;
                currentPointIndex++;
                return false;
            }
        }

        /// <summary>
        /// Creates IFC property set
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static IfcPropertySet CreatePropertySet(IfcStore ifcStore, string name)
        {
            // Every set gets the same fixed description; its properties are added to HasProperties
            // by the caller.
            return ifcStore.Instances.New<IfcPropertySet>(p =>
            {
                p.Name = name;
                p.Description = "Property set";
            });
        }

        /// <summary>
        /// Create IFC single value
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        internal static IfcPropertySingleValue CreateSingleValue(IfcStore ifcStore, string key, string value, string type, ref List<string> messages)
        {
            // The value is set after creation by GetValueType, which may append warnings to
            // messages.
            var ifcSingleValue = ifcStore.Instances.New<IfcPropertySingleValue>(p =>
            {
                p.Name = key;
                p.Description = "Single value";
            });
            GetValueType(type, value, ifcSingleValue, ref messages);
            return ifcSingleValue;
        }

        /// <summary>
        /// Converts value according to type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="ifcSingleValue"></param>
        /// <param name="messages"></param>
        internal static void GetValueType(string type, string value, IfcPropertySingleValue ifcSingleValue, ref List<string> messages)
        {
            // Lower-casing makes the type name case-insensitive, for example "IfcReal" matches
            // "ifcreal".
            type = type.ToLower();

            // Most cases hand the raw string to the xbim measure constructor, which parses it; a
            // FormatException from parsing is caught below and the value is kept as a label.
            try
            {
                switch (type)
                {
                    case "ifclabel":
                        // Label, identifier and text types keep the string unchanged, so they do
                        // not fail on parsing.
                        ifcSingleValue.NominalValue = new IfcLabel(value);
                        break;
                    case "ifcinteger":
                        ifcSingleValue.NominalValue = new IfcInteger(value);
                        break;
                    case "ifcreal":
                        ifcSingleValue.NominalValue = new IfcReal(value);
                        break;
                    case "ifcidentifier":
                        ifcSingleValue.NominalValue = new IfcIdentifier(value);
                        break;
                    case "ifcboolean":
                        // Boolean and logical values are parsed from the string by the xbim
                        // constructor; text it cannot parse reaches the FormatException handler.
                        ifcSingleValue.NominalValue = new IfcBoolean(value);
                        break;
                    case "ifctext":
                        ifcSingleValue.NominalValue = new IfcText(value);
                        break;
                    case "ifclogical":
                        ifcSingleValue.NominalValue = new IfcLogical(value);
                        break;
                    case "ifcamountofsubstancemeasure":
                        ifcSingleValue.NominalValue = new IfcAmountOfSubstanceMeasure(value);
                        break;
                    case "ifcareameasure":
                        ifcSingleValue.NominalValue = new IfcAreaMeasure(value);
                        break;
                    case "ifccontextdependentmeasure":
                        ifcSingleValue.NominalValue = new IfcContextDependentMeasure(value);
                        break;
                    case "ifccountmeasure":
                        ifcSingleValue.NominalValue = new IfcCountMeasure(value);
                        break;
                    case "ifcdescriptivemeasure":
                        ifcSingleValue.NominalValue = new IfcDescriptiveMeasure(value);
                        break;
                    case "ifcelectriccurrentmeasure":
                        ifcSingleValue.NominalValue = new IfcElectricCurrentMeasure(value);
                        break;
                    case "ifclengthmeasure":
                        ifcSingleValue.NominalValue = new IfcLengthMeasure(value);
                        break;
                    case "ifcluminousintensitymeasure":
                        ifcSingleValue.NominalValue = new IfcLuminousIntensityMeasure(value);
                        break;
                    case "ifcmassmeasure":
                        ifcSingleValue.NominalValue = new IfcMassMeasure(value);
                        break;
                    case "ifcnumericmeasure":
                        ifcSingleValue.NominalValue = new IfcNumericMeasure(value);
                        break;
                    case "ifcparametervalue":
                        ifcSingleValue.NominalValue = new IfcParameterValue(value);
                        break;
                    case "ifcplaneanglemeasure":
                        ifcSingleValue.NominalValue = new IfcPlaneAngleMeasure(value);
                        break;
                    case "ifcratiomeasure":
                        ifcSingleValue.NominalValue = new IfcRatioMeasure(value);
                        break;
                    case "ifctimemeasure":
                        ifcSingleValue.NominalValue = new IfcTimeMeasure(value);
                        break;
                    case "ifcthermodynamictemperaturemeasure":
                        ifcSingleValue.NominalValue = new IfcThermodynamicTemperatureMeasure(value);
                        break;
                    case "ifcsolidanglemeasure":
                        ifcSingleValue.NominalValue = new IfcSolidAngleMeasure(value);
                        break;
                    case "ifccomplexnumber":
                        // A complex number is given as ';'-separated parts; for example "1.5;2"
                        // becomes the list [1.5, 2.0].
                        var values = value.Split(';');
                        try
                        {
                            var list = values.Select(x => Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcComplexNumber(list);
                        }
                        catch
                        {
                            // Any conversion failure here is caught locally, so the outer
                            // FormatException handler is not reached for this type.
                            messages.Add(string.Format("Incorrect UDA value type. {0} cannot be converted to list. Use string with ';' as separator", value));
                            ifcSingleValue.NominalValue = default(IfcComplexNumber);
                        }
                        break;
                    case "ifcvolumemeasure":
                        ifcSingleValue.NominalValue = new IfcVolumeMeasure(value);
                        break;
                    case "ifcabsorbeddosemeasure":
                        ifcSingleValue.NominalValue = new IfcAbsorbedDoseMeasure(value);
                        break;
                    case "ifccompoundplaneanglemeasure":
                        // A compound plane angle is given as ';'-separated parts, each parsed as
                        // double and then truncated to long; for example "10;20;30.7" becomes [10,
                        // 20, 30].
                        var valuesplit = value.Split(';');
                        try
                        {
                            var list = valuesplit.Select(x => (long)Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcCompoundPlaneAngleMeasure(list);
                        }
                        catch
                        {
                            // Failures of this list conversion are reported with the same message
                            // as complex numbers.
                            messages.Add(string.Format("Incorrect UDA value type. {0} cannot be converted to list. Use string with ';' as separator", value));
                            ifcSingleValue.NominalValue = default(IfcComplexNumber);
                        }
                        break;
                    case "ifcdynamicviscositymeasure":
                        ifcSingleValue.NominalValue = new IfcDynamicViscosityMeasure(value);
                        break;
                    case "ifcelectriccapacitancemeasure":
                        ifcSingleValue.NominalValue = new IfcElectricCapacitanceMeasure(value);
                        break;
                    case "ifcelectricresistancemeasure":
                        ifcSingleValue.NominalValue = new IfcElectricResistanceMeasure(value);
                        break;
                    case "ifcenergymeasure":
                        ifcSingleValue.NominalValue = new IfcEnergyMeasure(value);
                        break;
                    case "ifcfrequencymeasure":
                        ifcSingleValue.NominalValue = new IfcFrequencyMeasure(value);
                        break;
                    case "ifcinductancemeasure":
                        ifcSingleValue.NominalValue = new IfcInductanceMeasure(value);
                        break;
                    case "ifcisothermalmoisturecapacitymeasure":
                        ifcSingleValue.NominalValue = new IfcIsothermalMoistureCapacityMeasure(value);
                        break;
                    case "ifclinearforcemeasure":
                        ifcSingleValue.NominalValue = new IfcLinearForceMeasure(value);
                        break;
                    case "ifclinearvelocitymeasure":
                        ifcSingleValue.NominalValue = new IfcLinearVelocityMeasure(value);
                        break;
                    case "ifcmagneticfluxmeasure":
                        ifcSingleValue.NominalValue = new IfcMagneticFluxMeasure(value);
                        break;
                    case "ifcmassdensitymeasure":
                        ifcSingleValue.NominalValue = new IfcMassDensityMeasure(value);
                        break;
                    case "ifcmodulusofelasticitymeasure":
                        ifcSingleValue.NominalValue = new IfcModulusOfElasticityMeasure(value);
                        break;
                    case "ifcmoisturediffusivitymeasure":
                        ifcSingleValue.NominalValue = new IfcMoistureDiffusivityMeasure(value);
                        break;
                    case "ifcmomentofinertiameasure":
                        ifcSingleValue.NominalValue = new IfcMomentOfInertiaMeasure(value);
                        break;
                    case "ifcplanarforcemeasure":
                        ifcSingleValue.NominalValue = new IfcPlanarForceMeasure(value);
                        break;
                    case "ifcpressuremeasure":
                        ifcSingleValue.NominalValue = new IfcPressureMeasure(value);
                        break;
                    case "ifcrotationalfrequencymeasure":
                        ifcSingleValue.NominalValue = new IfcRotationalFrequencyMeasure(value);
                        break;
                    case "ifcshearmodulusmeasure":
                        ifcSingleValue.NominalValue = new IfcShearModulusMeasure(value);
                        break;
                    case "ifcspecificheatcapacitymeasure":
                        ifcSingleValue.NominalValue = new IfcSpecificHeatCapacityMeasure(value);
                        break;
                    case "ifcthermalconductivitymeasure":
                        ifcSingleValue.NominalValue = new IfcThermalConductivityMeasure(value);
                        break;
                    case "ifcthermaltransmittancemeasure":
                        ifcSingleValue.NominalValue = new IfcThermalTransmittanceMeasure(value);
                        break;
                    case "ifcvaporpermeabilitymeasure":
                        ifcSingleValue.NominalValue = new IfcVaporPermeabilityMeasure(value);
                        break;
                    case "ifcvolumetricflowratemeasure":
                        ifcSingleValue.NominalValue = new IfcVolumetricFlowRateMeasure(value);
                        break;
                    case "ifctorquemeasure":
                        ifcSingleValue.NominalValue = new IfcTorqueMeasure(value);
                        break;
                    case "ifctimestamp":
                        // The timestamp is taken from the string by the xbim constructor, so it
                        // must be in a form that constructor can parse.
                        ifcSingleValue.NominalValue = new IfcTimeStamp(value);
                        break;
                    case "ifcthermalresistancemeasure":
                        ifcSingleValue.NominalValue = new IfcThermalResistanceMeasure(value);
                        break;
                    case "ifcthermaladmittancemeasure":
                        ifcSingleValue.NominalValue = new IfcThermalAdmittanceMeasure(value);
                        break;
                    case "ifcrotationalstiffnessmeasure":
                        ifcSingleValue.NominalValue = new IfcRotationalStiffnessMeasure(value);
                        break;
                    case "ifcradioactivitymeasure":
                        ifcSingleValue.NominalValue = new IfcRadioActivityMeasure(value);
                        break;
                    case "ifcpowermeasure":
                        ifcSingleValue.NominalValue = new IfcPowerMeasure(value);
                        break;
                    case "ifcmonetarymeasure":
                        ifcSingleValue.NominalValue = new IfcMonetaryMeasure(value);
                        break;
                    case "ifcmolecularweightmeasure":
                        ifcSingleValue.NominalValue = new IfcMolecularWeightMeasure(value);
                        break;
                    case "ifcmodulusofsubgradereactionmeasure":
                        ifcSingleValue.NominalValue = new IfcModulusOfSubgradeReactionMeasure(value);
                        break;
                    case "ifcmassflowratemeasure":
                        ifcSingleValue.NominalValue = new IfcMassFlowRateMeasure(value);
                        break;
                    case "ifcmagneticfluxdensitymeasure":
                        ifcSingleValue.NominalValue = new IfcMagneticFluxDensityMeasure(value);
                        break;
                    case "ifckinematicviscositymeasure":
                        ifcSingleValue.NominalValue = new IfcKinematicViscosityMeasure(value);
                        break;
                    case "ifcluminousfluxmeasure":
                        ifcSingleValue.NominalValue = new IfcLuminousFluxMeasure(value);
                        break;
                    case "ifclinearstiffnessmeasure":
                        ifcSingleValue.NominalValue = new IfcLinearStiffnessMeasure(value);
                        break;
                    case "ifclinearmomentmeasure":
                        ifcSingleValue.NominalValue = new IfcLinearMomentMeasure(value);
                        break;
                    case "ifcilluminancemeasure":
                        ifcSingleValue.NominalValue = new IfcIlluminanceMeasure(value);
                        break;
                    case "ifcintegercountratemeasure":
                        ifcSingleValue.NominalValue = new IfcIntegerCountRateMeasure(value);
                        break;
                    case "ifcheatfluxdensitymeasure":
                        ifcSingleValue.NominalValue = new IfcHeatFluxDensityMeasure(value);
                        break;
                    case "ifcforcemeasure":
                        ifcSingleValue.NominalValue = new IfcForceMeasure(value);
                        break;
                    case "ifcelectricvoltagemeasure":
                        ifcSingleValue.NominalValue = new IfcElectricVoltageMeasure(value);
                        break;
                    case "ifcelectricconductancemeasure":
                        ifcSingleValue.NominalValue = new IfcElectricConductanceMeasure(value);
                        break;
                    case "ifcelectricchargemeasure":
                        ifcSingleValue.NominalValue = new IfcElectricChargeMeasure(value);
                        break;
                    case "ifcdoseequivalentmeasure":
                        ifcSingleValue.NominalValue = new IfcDoseEquivalentMeasure(value);
                        break;
                    case "ifcangularvelocitymeasure":
                        ifcSingleValue.NominalValue = new IfcAngularVelocityMeasure(value);
                        break;
                    case "ifcaccelerationmeasure":
                        ifcSingleValue.NominalValue = new IfcAccelerationMeasure(value);
                        break;
                    case "ifccurvaturemeasure":
                        ifcSingleValue.NominalValue = new IfcCurvatureMeasure(value);
                        break;
                    case "ifcmassperlengthmeasure":
                        ifcSingleValue.NominalValue = new IfcMassPerLengthMeasure(value);
                        break;
                    case "ifcrotationalmassmeasure":
                        ifcSingleValue.NominalValue = new IfcRotationalMassMeasure(value);
                        break;
                    case "ifcsectionalareaintegralmeasure":
                        ifcSingleValue.NominalValue = new IfcSectionalAreaIntegralMeasure(value);
                        break;
                    case "ifcsectionmodulusmeasure":
                        ifcSingleValue.NominalValue = new IfcSectionModulusMeasure(value);
                        break;
                    case "ifctemperaturegradientmeasure":
                        ifcSingleValue.NominalValue = new IfcTemperatureGradientMeasure(value);
                        break;
                    case "ifcwarpingconstantmeasure":
                        ifcSingleValue.NominalValue = new IfcWarpingConstantMeasure(value);
                        break;
                    case "ifcwarpingmomentmeasure":
                        ifcSingleValue.NominalValue = new IfcWarpingMomentMeasure(value);
                        break;
                    case "ifcthermalexpansioncoefficientmeasure":
                        ifcSingleValue.NominalValue = new IfcThermalExpansionCoefficientMeasure(value);
                        break;
                    case "ifcmodulusoflinearsubgradereactionmeasure":
                        ifcSingleValue.NominalValue = new IfcModulusOfLinearSubgradeReactionMeasure(value);
                        break;
                    case "ifcmodulusofrotationalsubgradereactionmeasure":
                        ifcSingleValue.NominalValue = new IfcModulusOfRotationalSubgradeReactionMeasure(value);
                        break;
                    case "ifcluminousintensitydistributionmeasure":
                        ifcSingleValue.NominalValue = new IfcLuminousIntensityDistributionMeasure(value);
                        break;
                    case "ifcsoundpowermeasure":
                        ifcSingleValue.NominalValue = new IfcSoundPowerMeasure(value);
                        break;
                    case "ifcsoundpressuremeasure":
                        ifcSingleValue.NominalValue = new IfcSoundPressureMeasure(value);
                        break;
                    case "ifcheatingvaluemeasure":
                        ifcSingleValue.NominalValue = new IfcHeatingValueMeasure(value);
                        break;
                    case "ifcphmeasure":
                        ifcSingleValue.NominalValue = new IfcPHMeasure(value);
                        break;
                    case "ifcionconcentrationmeasure":
                        ifcSingleValue.NominalValue = new IfcIonConcentrationMeasure(value);
                        break;
                    default:
                        // Default label or in case of incorrect definition of value type - add string
                        ifcSingleValue.NominalValue = new IfcLabel(value);
                        break;
                }
            }
            catch(FormatException)
            {
                // The property is kept with its text as a label, so a bad value does not stop the
                // export, and the caller gets a message.
                messages.Add(string.Format("Incorrect UDA value type {0}. Value cannot be converted.", value));
                ifcSingleValue.NominalValue = new IfcLabel(value);
            }
        }

        /// <summary>
        /// Creates IfcRelDefinesByProperties that connects IFCPropertySet to IfcElement
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcElement"></param>
        /// <param name="ifcPropertySets"></param>
        internal static void ConnectPSetToElement(IfcStore ifcStore, IfcElement ifcElement, Dictionary<string, IfcPropertySet> ifcPropertySets)
        {
            // One IfcRelDefinesByProperties is created per dictionary entry, each linking that set
            // to this single element; an empty dictionary creates nothing.
            foreach (var pSet in ifcPropertySets)
            {
                var ifcRel = ifcStore.Instances.New<IfcRelDefinesByProperties>();
                // The relation's name is built from the dictionary key, for example the key
                // "Dimensions" gives "Property set Dimensions".
                ifcRel.Name = "Property set " + pSet.Key;
                ifcRel.Description = "Not_defined";
                ifcRel.RelatedObjects.Add(ifcElement);
                ifcRel.RelatingPropertyDefinition = pSet.Value;
            }
        }

        /// <summary>
        /// Connects IFCElements to IfcElementAssembly
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcElement"></param>
        /// <param name="ifcElementAssembly"></param>
        internal static void ConnectElementsToElementAssembly(IfcStore ifcStore, List<IfcElement> ifcElement, IfcElementAssembly ifcElementAssembly)
        {
            // A single IfcRelAggregates groups all the given elements under the assembly; it is
            // handled through its IfcRelDecomposes base, which holds RelatingObject and
            // RelatedObjects in IFC2x3.
            var ifcRel = ifcStore.Instances.New<IfcRelAggregates>() as IfcRelDecomposes;
            ifcRel.RelatingObject = ifcElementAssembly;
            // The list is added as given; an empty list leaves a relation with no related objects.
            ifcRel.RelatedObjects.AddRange(ifcElement);
        }

        /// <summary>
        /// Create IfcRelAggregates, that can connect multiple objects to the relating object
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="relatingObject"></param>
        /// <returns></returns>
        internal static IfcRelAggregates CreateIfcRelAggregates(IfcStore ifcStore, IfcObjectDefinition relatingObject)
        {
            // RelatedObjects starts empty; the caller adds the parts, for example storeys under a
            // building or the site under the project.
            var ifcRel = ifcStore.Instances.New<IfcRelAggregates>();
            ifcRel.RelatingObject = relatingObject;
            return ifcRel;
        }
    }
}

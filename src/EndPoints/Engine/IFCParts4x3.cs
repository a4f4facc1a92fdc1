using Rhino;
using Xbim.Ifc;
using Xbim.Ifc4x3.Kernel;
using Xbim.Ifc4x3.RepresentationResource;
using Xbim.Ifc4x3.MeasureResource;
using Xbim.Ifc4x3.GeometryResource;
using Xbim.Ifc4x3.ProductExtension;
using Xbim.Ifc4x3.SharedBldgElements;
using Xbim.Ifc4x3.SharedInfrastructureElements;
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4x3.GeometricModelResource;
using Grasshopper.Kernel.Expressions;
using Xbim.Ifc4x3.GeometricConstraintResource;
using Xbim.Ifc4x3.TopologyResource;
using System.Drawing;
using Xbim.Ifc4x3.MaterialResource;
using Xbim.Ifc4x3.PresentationAppearanceResource;
using Xbim.Ifc4x3.PresentationDefinitionResource;
using Xbim.Ifc4x3.PresentationOrganizationResource;
using Xbim.Ifc4x3.RoadDomain;
using Xbim.Ifc4x3.PortsAndWaterwaysDomain;
using Xbim.Ifc4x3.RailDomain;
using EndPoints.Common;
using Xbim.Ifc4x3.StructuralElementsDomain;
using Xbim.Ifc4x3.PropertyResource;
using Xbim.Ifc4x3.DateTimeResource;

namespace EndPoints.Engine
{
    /// <summary>
    /// Class that help with creation of IFC 4x3 objects
    /// </summary>
    static class IFCParts4x3
    {
        /// <summary>
        /// Method to get information about application that is creating the file
        /// </summary>
        /// <returns> Credentials in object form </returns>
        internal static XbimEditorCredentials GetCredentials()
        {
            // These values describe the writing application and editor. ApplicationVersion is read
            // from CommonVariables.Version() on each call.
            return new XbimEditorCredentials
                        {
                            ApplicationDevelopersName = "Alex Morgan",
                            ApplicationFullName = "EndPoints",
                            ApplicationIdentifier = "EndPoints",
                            ApplicationVersion = CommonVariables.Version(),
                            EditorsFamilyName = "Alex Morgan",
                            EditorsGivenName = "Alex Morgan",
                            EditorsOrganisationName = "EndPoints"
                        };
        }
        /// <summary>
        /// Create IFC project using xbim kernel
        /// </summary>
        /// <param name="ifcStore">Where should be IFCProject created? </param>
        /// <param name="projectName">Name of the project</param>
        /// <returns></returns>
        internal static IfcProject CreateProject(IfcStore ifcStore, string projectName)
        {
            // The name is set inside the creation initializer; the project has no units until
            // SetProjectUnit initializes it.
            IfcProject newIFCProject = ifcStore.Instances.New<IfcProject>(p => { p.Name = projectName; });
            return newIFCProject;
        }
        /// <summary>
        /// Add body to IFC Project
        /// </summary>
        /// <param name="ifcProject">IFC project which will have body</param>
        /// <param name="ifcStore">IFC file in which body will be created</param>
        internal static void AddSubContext(IfcProject ifcProject, IfcStore ifcStore)
        {
            // One "Body" sub-context is added per context already on the project. With no contexts
            // nothing is created, and a second call adds a second set of sub-contexts.
            foreach  (IfcRepresentationContext ifcContext in ifcProject.RepresentationContexts)
            {
                IfcGeometricRepresentationContext ifcGeometricRepresentationContext = ifcContext as IfcGeometricRepresentationContext;
                IfcGeometricRepresentationSubContext ifcGeometricSubRepresentationContext = ifcStore.Instances.New<IfcGeometricRepresentationSubContext>
                (
                    s =>
                    {
                        s.ParentContext = ifcGeometricRepresentationContext;
                    }
                );
                // This identifier matches the RepresentationIdentifier "Body" used by the shape
                // representations created below.
                ifcGeometricSubRepresentationContext.ContextIdentifier = "Body";
                
            }
        }
        /// <summary>
        /// Create IFC units
        /// </summary>
        /// <param name="ifcProject">IFC project which will have units</param>
        /// <param name="units"> Rhino units</param>
        /// <returns></returns>
        internal static string SetProjectUnit(IfcProject ifcProject, UnitSystem units)
        {
            // EvaluateSI has three outcomes: null leads to the unmatched-unit branch, true to the
            // metric switch, and false to the imperial message at the end. Every branch
            // initializes the project with SI units, and a non-empty return string is a warning
            // for the caller.
            bool? unitChecker = Units.EvaluateSI(units);
            if (unitChecker == null)
            {
                // Initialize must run before UnitsInContext is read, because the length unit comes
                // from what it creates. The cast assumes that unit is an IfcSIUnit.
                ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);
                IfcSIUnit lengthSIUnit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;
                // A null prefix leaves the plain metre, whatever prefix Initialize chose.
                lengthSIUnit.Prefix = null;
                return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";

            }
            else if (unitChecker == true)
            {
                ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);
                IfcSIUnit lengthSIUnit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;
                // The prefix scales the metre to the Rhino model unit. Example: Millimeters gives
                // MILLI, so a coordinate of 2500 reads as 2.5 m.
                switch (units)
                {
                    //milimeters
                    case UnitSystem.Millimeters:
                        lengthSIUnit.Prefix = IfcSIPrefix.MILLI;
                        break;
                    //centimeters
                    case UnitSystem.Centimeters:
                        lengthSIUnit.Prefix = IfcSIPrefix.CENTI;
                        break;
                    //decimeters
                    case UnitSystem.Decimeters:
                        lengthSIUnit.Prefix = IfcSIPrefix.DECI;
                        break;
                    //meters
                    case UnitSystem.Meters:
                        lengthSIUnit.Prefix = null;
                        break;
                    //dekameters
                    case UnitSystem.Dekameters:
                        lengthSIUnit.Prefix = IfcSIPrefix.DECA;
                        break;
                    //megameters
                    case UnitSystem.Megameters:
                        lengthSIUnit.Prefix = IfcSIPrefix.MEGA;
                        break;
                    //kilometers
                    case UnitSystem.Kilometers:
                        lengthSIUnit.Prefix = IfcSIPrefix.KILO;
                        break;
                    //micrometers
                    case UnitSystem.Microns:
                        lengthSIUnit.Prefix = IfcSIPrefix.MICRO;
                        break;
                    // nanometers
                    case UnitSystem.Nanometers:
                        lengthSIUnit.Prefix = IfcSIPrefix.NANO;
                        break;
                    // An SI unit not listed here still falls back to metres and returns the same
                    // warning as the unmatched case.
                    default:
                        lengthSIUnit.Prefix = null;
                        return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";
                }
                // An empty string tells the caller the units were mapped exactly.
                return string.Empty;
            }
            // This point is reached only when EvaluateSI returned false.
            ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);
            IfcSIUnit lengthUnit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;
            lengthUnit.Prefix = null;
            return "Rhino units are imperial and does not match IFC unit. Default SI unit and length unit meter was used.";
        }
        /// <summary>
        /// Create CRS in IfC
        /// </summary>
        /// <param name="ifcStore">IFC file in which CRS will be created</param>
        /// <param name="name_UseEPSG">Name of the CRS</param>
        /// <param name="description">Description</param>
        /// <param name="horizontalDatum">Horizontal datum</param>
        /// <returns>IFC CRS</returns>
        internal static IfcCoordinateReferenceSystem CreateCRS (IfcStore ifcStore, string name_UseEPSG, string description, string horizontalDatum)
        {
            // The three strings are stored as given without checks. The result is returned as the
            // base CRS type.
            IfcProjectedCRS projectCRS = ifcStore.Instances.New<IfcProjectedCRS>();
            projectCRS.Name = name_UseEPSG;
            projectCRS.Description = description;
            projectCRS.GeodeticDatum = horizontalDatum;
            return projectCRS;
        }
        /// <summary>
        /// Create mapping between CRS and IfCProject
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcProject">IFC project that should be connected to</param>
        /// <param name="CRS">CRS definition</param>
        internal static void CreateMapConversion(IfcStore ifcStore, IfcProject ifcProject, IfcCoordinateReferenceSystem CRS)
        {
            // One IfcMapConversion is created per project context that can act as a CRS source,
            // each pointing at the same target CRS. Eastings, northings and height are not set
            // here, and repeated calls add further conversions.
            foreach (IfcRepresentationContext representationContext in ifcProject.RepresentationContexts)
            {
                if(representationContext is IfcCoordinateReferenceSystemSelect)
                {
                    IfcMapConversion ifcMapConversion = ifcStore.Instances.New<IfcMapConversion>();
                    ifcMapConversion.TargetCRS = CRS;
                    ifcMapConversion.SourceCRS = representationContext as IfcCoordinateReferenceSystemSelect;
                }
            }
        }
        /// <summary>
        /// Creatte IFC site
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IFC site</returns>
        internal static IfcSite CreateSite(IfcStore ifcStore)
        {
            IfcSite site = ifcStore.Instances.New<IfcSite>();
            return site;
        }

        /// <summary>
        /// Create IFC facility
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="facilityName">Name of the facility</param>
        /// <returns>IFC facility</returns>
        internal static IfcFacility CreateFacility(IfcStore ifcStore, string facilityName)
        {
            IfcFacility facility = ifcStore.Instances.New<IfcFacility>(p => { p.Name = facilityName; });
            return facility;
        }
        /// <summary>
        /// Create IFC building
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="buildingName">Name of the IFC building</param>
        /// <returns>IFC building</returns>
        internal static IfcBuilding CreateBuilding(IfcStore ifcStore, string buildingName)
        {
            IfcBuilding building = ifcStore.Instances.New<IfcBuilding>(p => { p.Name = buildingName; });
            return building;
        }


        /// <summary>
        /// Create IFC bridge
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="bridgeName">Name of the bridge</param>
        /// <param name="bridgeType">Type of the bridge</param>
        /// <returns>IFC bridge</returns>
        internal static IfcBridge CreateBridge(IfcStore ifcStore, string bridgeName, string bridgeType = null)
        {
            IfcBridge bridge = ifcStore.Instances.New<IfcBridge>(p => { p.Name = bridgeName; });
            // Null or unknown type strings give NOTDEFINED through GetBridgeType.
            bridge.PredefinedType = GetBridgeType(bridgeType);
            return bridge;
        }

        /// <summary>
        /// Create IFC marine facility
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="marineFacilityName">Name of the marine facility</param>
        /// <param name="marineFacilityType">Type of the marine facility</param>
        /// <returns></returns>
        internal static IfcMarineFacility CreateMarineFacility(IfcStore ifcStore, string marineFacilityName, string marineFacilityType = null)
        {
            IfcMarineFacility marineFacility = ifcStore.Instances.New<IfcMarineFacility>(p => { p.Name = marineFacilityName; });
            marineFacility.PredefinedType = GetMarineFacilityType(marineFacilityType);
            return marineFacility;
        }


        /// <summary>
        /// Create IFC road facility
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="roadFacilityName">Name of the road facility</param>
        /// <param name="roadFacilityType">Type of the road facility</param>
        /// <returns>IFC road</returns>
        internal static IfcRoad CreateRoad(IfcStore ifcStore, string roadFacilityName, string roadFacilityType = null)
        {
            IfcRoad road = ifcStore.Instances.New<IfcRoad>(p => { p.Name = roadFacilityName; });
            road.PredefinedType = GetRoadFacilityType(roadFacilityType);
            return road;
        }

        /// <summary>
        /// Create IFC railway facility
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="railwayFacilityName">Name of the railway facility</param>
        /// <param name="railwayFacilityType">Type of the railway facility</param>
        /// <returns>IFC railway</returns>
        internal static IfcRailway CreateRailway(IfcStore ifcStore, string railwayFacilityName, string railwayFacilityType = null)
        {
            IfcRailway railway = ifcStore.Instances.New<IfcRailway>(p => { p.Name = railwayFacilityName; });
            railway.PredefinedType = GetRailwayFacilityType(railwayFacilityType);
            return railway;
        }


        /// <summary>
        /// Create IFC bridge part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="bridgePartName">Name of the bridge part</param>
        /// <param name="bridgePartType">Type of the bridge part</param>
        /// <returns>IFC bridge part</returns>
        internal static IfcBridgePart CreateBridgePart(IfcStore ifcStore, string bridgePartName, string bridgePartType = null)
        {
            IfcBridgePart bridgePart = ifcStore.Instances.New<IfcBridgePart>(p => { p.Name = bridgePartName; });
            bridgePart.PredefinedType = GetBridgePartType(bridgePartType);
            // UsageType is always NOTDEFINED; only PredefinedType follows the input string.
            bridgePart.UsageType = IfcFacilityUsageEnum.NOTDEFINED;
            return bridgePart;
        }
        /// <summary>
        /// Create IFC marine part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="marinePartName">Name of the marine part</param>
        /// <param name="marinePartType">Type of the marine part</param>
        /// <returns>IFC marine part</returns>
        internal static IfcMarinePart CreateMarinePart(IfcStore ifcStore, string marinePartName, string marinePartType = null)
        {
            IfcMarinePart marinePart = ifcStore.Instances.New<IfcMarinePart>(p => { p.Name = marinePartName; });
            marinePart.PredefinedType = GetMarinePartType(marinePartType);
            // UsageType is always NOTDEFINED; only PredefinedType follows the input string.
            marinePart.UsageType = IfcFacilityUsageEnum.NOTDEFINED;
            return marinePart;
        }

        /// <summary>
        /// Create IFC road part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="roadPartName">Name of the road part</param>
        /// <param name="roadPartType">Type of the road part</param>
        /// <returns>IFC road part</returns>
        internal static IfcRoadPart CreateRoadPart(IfcStore ifcStore, string roadPartName, string roadPartType = null)
        {
            IfcRoadPart roadPart = ifcStore.Instances.New<IfcRoadPart>(p => { p.Name = roadPartName; });
            roadPart.PredefinedType = GetRoadPartType(roadPartType);
            // UsageType is always NOTDEFINED; only PredefinedType follows the input string.
            roadPart.UsageType = IfcFacilityUsageEnum.NOTDEFINED;
            return roadPart;
        }
        /// <summary>
        /// Create IFC railway part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="railwayPartName">Name of the railway part</param>
        /// <param name="railwayPartType">Type of the railway part</param>
        /// <returns>IFC railway part</returns>
        internal static IfcRailwayPart CreateRailwayPart(IfcStore ifcStore, string railwayPartName, string railwayPartType = null)
        {
            IfcRailwayPart railwayPart = ifcStore.Instances.New<IfcRailwayPart>(p => { p.Name = railwayPartName; });
            railwayPart.PredefinedType = GetRailwayPartType(railwayPartType);
            // UsageType is always NOTDEFINED; only PredefinedType follows the input string.
            railwayPart.UsageType = IfcFacilityUsageEnum.NOTDEFINED;
            return railwayPart;
        }

        /// <summary>
        /// Create IFC building storey
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="storeyName">Name of the storey</param>
        /// <returns>IFC building storey</returns>
        internal static IfcBuildingStorey CreateBuildingStorey(IfcStore ifcStore, string storeyName)
        {
            IfcBuildingStorey storey = ifcStore.Instances.New<IfcBuildingStorey>();
            storey.Name = storeyName;
            return storey;
        }

        /// <summary>
        /// Create IFC facility part common
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="facilityPartName">Name of the facility part</param>
        /// <param name="facilityPartType">Type of the facility part</param>
        /// <returns>IFC facility part</returns>
        internal static IfcFacilityPartCommon CreateCommonPart(IfcStore ifcStore, string facilityPartName, string facilityPartType = null)
        {
            IfcFacilityPartCommon facilityPart = ifcStore.Instances.New<IfcFacilityPartCommon>();
            // Null or unknown type strings give NOTDEFINED through GetCommonPartType.
            facilityPart.PredefinedType = GetCommonPartType(facilityPartType);
            facilityPart.Name = facilityPartName;
            return facilityPart;
        }
        /// <summary>
        /// Create spatial structure ref with IFCSpatialElement
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcSpatialElement"></param>
        /// <returns></returns>
        internal static IfcRelReferencedInSpatialStructure CreateSpatialStructureRef(IfcStore ifcStore,IfcSpatialElement ifcSpatialElement)
        {
            // A reference relation lets elements appear in a spatial element besides their
            // container. RelatedElements starts empty and is filled by the caller.
            IfcRelReferencedInSpatialStructure spatialStructureRef = ifcStore.Instances.New<IfcRelReferencedInSpatialStructure>(p => { p.RelatingStructure = ifcSpatialElement; });
            return spatialStructureRef;
        }
        /// <summary>
        /// Create spatial structure rel with IFC Site
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcSpatialElement">IFC site</param>
        /// <returns></returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcSpatialElement ifcSpatialElement)
        {
            // In a containment relation, IFC allows an element to be contained in only one spatial
            // structure, so each element belongs in one such relation. RelatedElements starts
            // empty.
            IfcRelContainedInSpatialStructure spatialStructureRel = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p => { p.RelatingStructure = ifcSpatialElement; });
            return spatialStructureRel;
        }
        /// <summary>
        /// Create spatial structure rel with IFC Storey
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcStorey">IFC storey</param>
        /// <returns></returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBuildingStorey ifcStorey)
        {
            // This behaves like the IfcSpatialElement overload; C# picks it when the argument's
            // static type is IfcBuildingStorey.
            IfcRelContainedInSpatialStructure spatialStructureRel = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p => { p.RelatingStructure = ifcStorey; });
            return spatialStructureRel;
        }

        /// <summary>
        /// Create spatial structure rel with IFC Bridge Part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcBridgePart">IFC bridge part</param>
        /// <returns>IFC rel</returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBridgePart ifcBridgePart)
        {
            // This behaves like the IfcSpatialElement overload; C# picks it when the argument's
            // static type is IfcBridgePart.
            IfcRelContainedInSpatialStructure spatialStructureRel = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p => { p.RelatingStructure = ifcBridgePart; });
            return spatialStructureRel;
        }


        /// <summary>
        /// Create spatial structure rel with IFC marine Part
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcMarinePart">IFC marine part</param>
        /// <returns>IFC rel</returns>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcMarinePart ifcMarinePart)
        {
            // This behaves like the IfcSpatialElement overload; C# picks it when the argument's
            // static type is IfcMarinePart.
            IfcRelContainedInSpatialStructure spatialStructureRel = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(p => { p.RelatingStructure = ifcMarinePart; });
            return spatialStructureRel;
        }


        /// <summary>
        /// Create local placement
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="X">X coordinate</param>
        /// <param name="Y">Y coordinate</param>
        /// <param name="Z">Z coordinate</param>
        /// <param name="alpha">Rotation in plan</param>
        /// <param name="relativePlacement">If local placement is relative</param>
        /// <returns></returns>
        internal static IfcLocalPlacement CreateLocalPlacement(IfcStore ifcStore, double X, double Y, double Z, double alpha = 0, IfcLocalPlacement relativePlacement = null)
        {
            // alpha is in radians and rotates only in plan: Axis is fixed to +Z and RefDirection
            // is (cos alpha, sin alpha, 0). Example: alpha = π/2 gives about (6e-17, 1, 0), so
            // local X runs along parent Y. Each call creates its own point and directions; none
            // are shared.
            IfcCartesianPoint point = ifcStore.Instances.New<IfcCartesianPoint>();
            point.SetXYZ(X, Y, Z);
            IfcLocalPlacement localPlacement = ifcStore.Instances.New<IfcLocalPlacement>();
            IfcAxis2Placement3D axis = ifcStore.Instances.New<IfcAxis2Placement3D>();
            axis.Location = point;
            axis.RefDirection = ifcStore.Instances.New<IfcDirection>(); 
            axis.RefDirection.SetXYZ(Math.Cos(alpha), Math.Sin(alpha), 0);
            axis.Axis = ifcStore.Instances.New<IfcDirection>();
            axis.Axis.SetXYZ(0, 0, 1);
            localPlacement.RelativePlacement = axis;
            // Without relativePlacement, PlacementRelTo stays unset and the placement is absolute
            // in world coordinates. With it, X, Y, Z and alpha are relative to that placement.
            if (relativePlacement != null)
            {
                localPlacement.PlacementRelTo = relativePlacement;
            }
            return localPlacement;
        }

        /// <summary>
        /// Create IFC element
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="type">Type of element</param>
        /// <param name="predefinedType">Predefined type of Ifc Element</param>
        /// <param name="elementName">IFC Element name</param>
        /// <returns>IFC element</returns>
        internal static IfcElement CreateIFCElement(IfcStore ifcStore, string type, string predefinedType, string elementName)
        {
            // Lowercasing makes the type match case-insensitive. A null type skips it and falls
            // through to the proxy default.
            if (type != null)
            {
                type = type.ToLower();
            }
            IfcElement buildingElement = null;
            // Only the exact string "Not_defined" skips the predefined type; other spellings and
            // null are passed to the enum mapper.
            bool defined = predefinedType != "Not_defined";
            switch (type)
            {
                //case where user input is IfcBeam
                case ("ifcbeam"):
                    IfcBeam ifcBeam = ifcStore.Instances.New<IfcBeam>();
                    if (defined)
                    {
                        ifcBeam.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcBeamTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcBeam;
                    break;
                //case where user input is IfcBearing
                case ("ifcbearing"):
                    IfcBearing ifcBearing = ifcStore.Instances.New<IfcBearing>();
                    if (defined)
                    {
                        ifcBearing.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcBearingTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcBearing;
                    break;
                //case where user input is IfcBuildingElementProxy
                case ("ifcbuildingelementproxy"):
                    IfcBuildingElementProxy ifcBuildingElementProxy = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    if (defined)
                    {
                        ifcBuildingElementProxy.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcBuildingElementProxyTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcBuildingElementProxy;
                    break;
                //case where user input is IfcChimney
                case ("ifcchimney"):
                    IfcChimney ifcChimney = ifcStore.Instances.New<IfcChimney>();
                    if (defined)
                    {
                        ifcChimney.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcChimneyTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcChimney;
                    break;
                //case where user input is IfcColumn
                case ("ifccolumn"):
                    IfcColumn ifcColumn = ifcStore.Instances.New<IfcColumn>();
                    if (defined)
                    {
                        ifcColumn.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcColumnTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcColumn;
                    break;
                //case where user input is IfcCourse
                case ("ifccourse"):
                    IfcCourse ifcCourse = ifcStore.Instances.New<IfcCourse>();
                    if (defined)
                    {
                        ifcCourse.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcCourseTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcCourse;
                    break;
                //case where user input is IfcCovering
                case ("ifccovering"):
                    IfcCovering ifcCovering = ifcStore.Instances.New<IfcCovering>();
                    if (defined)
                    {
                        ifcCovering.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcCoveringTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcCovering;
                    break;
                //case where user input is IfcCurtainWall
                case ("ifccurtainwall"):
                    IfcCurtainWall ifcCurtainWall = ifcStore.Instances.New<IfcCurtainWall>();
                    if (defined)
                    {
                        ifcCurtainWall.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcCurtainWallTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcCurtainWall;
                    break;
                //case where user input is IfcDeepFoundation
                case ("ifcdeepfoundation"):
                    // IfcDeepFoundation gets no predefined type here, whatever predefinedType
                    // holds.
                    IfcDeepFoundation ifcDeepFoundation = ifcStore.Instances.New<IfcDeepFoundation>();
                    buildingElement = ifcDeepFoundation;
                    break;
                //case where user input is IfcDoor
                case ("ifcdoor"):
                    IfcDoor ifcDoor = ifcStore.Instances.New<IfcDoor>();
                    if (defined)
                    {
                        ifcDoor.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcDoorTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcDoor;
                    break;
                //case where user input is IfcEarthworksElement
                case ("ifcearthworkselement"):
                    // IfcEarthworksElement gets no predefined type here, whatever predefinedType
                    // holds.
                    IfcEarthworksElement ifcEarthworksElement = ifcStore.Instances.New<IfcEarthworksElement>();
                    buildingElement = ifcEarthworksElement;
                    break;
                //case where user input is IfcFooting
                case ("ifcfooting"):
                    IfcFooting ifcFooting= ifcStore.Instances.New<IfcFooting>();
                    if (defined)
                    {
                        ifcFooting.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcFootingTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcFooting;
                    break;
                //case where user input is IfcKerb
                case ("ifckerb"):
                    IfcKerb ifcKerb = ifcStore.Instances.New<IfcKerb>();
                    if (defined)
                    {
                        ifcKerb.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcKerbTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcKerb;
                    break;
                //case where user input is IfcMember
                case ("ifcmember"):
                    IfcMember ifcMember = ifcStore.Instances.New<IfcMember>();
                    if (defined)
                    {
                        ifcMember.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcMemberTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcMember;
                    break;
                //case where user input is IfcMooringDevice
                case ("ifcmooringdevice"):
                    IfcMooringDevice ifcMooringDevice = ifcStore.Instances.New<IfcMooringDevice>();
                    if (defined)
                    {
                        ifcMooringDevice.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcMooringDeviceTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcMooringDevice;
                    break;
                //case where user input is IfcNavigationElement
                case ("ifcnavigationelement"):
                    IfcNavigationElement ifcNavigationElement = ifcStore.Instances.New<IfcNavigationElement>();
                    if (defined)
                    {
                        ifcNavigationElement.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcNavigationElementTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcNavigationElement;
                    break;
                //case where user input is IfcPavement
                case ("ifcpavement"):
                    IfcPavement ifcPavement = ifcStore.Instances.New<IfcPavement>();
                    if (defined)
                    {
                        ifcPavement.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcPavementTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcPavement;
                    break;
                //case where user input is IfcPlate
                case ("ifcplate"):
                    IfcPlate ifcPlate = ifcStore.Instances.New<IfcPlate>();
                    if (defined)
                    {
                        ifcPlate.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcPlateTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcPlate;
                    break;
                //case where user input is IfcRail
                case ("ifcrail"):
                    IfcRail ifcRail = ifcStore.Instances.New<IfcRail>();
                    if (defined)
                    {
                        ifcRail.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcRailTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcRail;
                    break;
                //case where user input is IfcRailing
                case ("ifcrailing"):
                    IfcRailing ifcRailing = ifcStore.Instances.New<IfcRailing>();
                    if (defined)
                    {
                        ifcRailing.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcRailingTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcRailing;
                    break;
                //case where user input is IfcRamp
                case ("ifcramp"):
                    IfcRamp ifcRamp = ifcStore.Instances.New<IfcRamp>();
                    if (defined)
                    {
                        ifcRamp.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcRampTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcRamp;
                    break;
                //case where user input is IfcRampFlight
                case ("ifcrampflight"):
                    IfcRampFlight ifcRampFlight = ifcStore.Instances.New<IfcRampFlight>();
                    if (defined)
                    {
                        ifcRampFlight.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcRampFlightTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcRampFlight;
                    break;
                //case where user input is IfcRoof
                case ("ifcroof"):
                    IfcRoof ifcRoof = ifcStore.Instances.New<IfcRoof>();
                    if (defined)
                    {
                        ifcRoof.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcRoofTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcRoof;
                    break;
                //case where user input is IfcShadingDevice
                case ("ifcshadingdevice"):
                    IfcShadingDevice ifcShadingDevice = ifcStore.Instances.New<IfcShadingDevice>();
                    if (defined)
                    {
                        ifcShadingDevice.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcShadingDeviceTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcShadingDevice;
                    break;
                //case where user input is IfcSlab
                case ("ifcslab"):
                    IfcSlab ifcSlab = ifcStore.Instances.New<IfcSlab>();
                    if (defined)
                    {
                        ifcSlab.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcSlabTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcSlab;
                    break;
                //case where user input is IfcStair
                case ("ifcstair"):
                    IfcStair ifcStair = ifcStore.Instances.New<IfcStair>();
                    if (defined)
                    {
                        ifcStair.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcStairTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcStair;
                    break;
                //case where user input is IfcStairFlight
                case ("ifcstairflight"):
                    IfcStairFlight ifcStairFlight = ifcStore.Instances.New<IfcStairFlight>();
                    if (defined)
                    {
                        ifcStairFlight.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcStairFlightTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcStairFlight;
                    break;
                //case where user input is IfcWall
                case ("ifcwall"):
                    IfcWall ifcWall = ifcStore.Instances.New<IfcWall>();
                    if (defined)
                    {
                        ifcWall.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcWallTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcWall;
                    break;
                //case where user input is IfcWindow
                case ("ifcwindow"):
                    IfcWindow ifcWindow = ifcStore.Instances.New<IfcWindow>();
                    if (defined)
                    {
                        ifcWindow.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcWindowTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcWindow;
                    break;
                //case where user input is IfcPile
                case ("ifcpile"):
                    IfcPile ifcPile = ifcStore.Instances.New<IfcPile>();
                    if (defined)
                    {
                        ifcPile.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcPileTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcPile;
                    break;
                //case where user input is IfcCaissonFoundation
                case ("ifccaissonfoundation"):
                    IfcCaissonFoundation ifcCaissonFoundation = ifcStore.Instances.New<IfcCaissonFoundation>();
                    if (defined)
                    {
                        ifcCaissonFoundation.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcCaissonFoundationTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcCaissonFoundation;
                    break;
                //case where user input is IfcEarthworksFill
                case ("ifcearthworksfill"):
                    IfcEarthworksFill ifcEarthworksFill = ifcStore.Instances.New<IfcEarthworksFill>();
                    if (defined)
                    {
                        ifcEarthworksFill.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcEarthworksFillTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcEarthworksFill;
                    break;
                //case where user input is IfcReinforcedSoil
                case ("ifcreinforcedsoil"):
                    IfcReinforcedSoil ifcReinforcedSoil = ifcStore.Instances.New<IfcReinforcedSoil>();
                    if (defined)
                    {
                        ifcReinforcedSoil.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcReinforcedSoilTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcReinforcedSoil;
                    break;
                //case where user input is IfcEarthworksCut
                case ("ifcearthworkscut"):
                    IfcEarthworksCut ifcEarthworksCut = ifcStore.Instances.New<IfcEarthworksCut>();
                    if (defined)
                    {
                        ifcEarthworksCut.PredefinedType = IFCPredefinedTypesEnums4x3.GetIfcEarthworksCutTypeEnum4x3(predefinedType);
                    }
                    buildingElement = ifcEarthworksCut;
                    break;
                //if anything else is entered, it is building element proxy
                default:
                    // An unrecognized type yields a proxy with no predefined type, so unknown
                    // input never fails.
                    IfcBuildingElementProxy ifcBuildingElementProxyDef = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    buildingElement = ifcBuildingElementProxyDef;
                    break;
            }
            // buildingElement is set on every path, including default, so Name is always applied.
            buildingElement.Name = elementName;
            return buildingElement;
        }


        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type" >Input string</param>
        /// <returns>Bridge type Enum</returns>
        internal static IfcBridgeTypeEnum GetBridgeType(string type)
        {
            // Matching is case-insensitive but exact on spacing: "Cable Stayed" maps,
            // "cable-stayed" does not. Null, empty and unknown input give NOTDEFINED.
            if (type != null)
            {
                type = type.ToLower();    
            }
            switch (type)
            {
                case "arched":
                    return IfcBridgeTypeEnum.ARCHED;
                case "cable stayed":
                    return IfcBridgeTypeEnum.CABLE_STAYED;
                case "cantilever":
                    return IfcBridgeTypeEnum.CANTILEVER;
                case "culvert":
                    return IfcBridgeTypeEnum.CULVERT;
                case "framework":
                    return IfcBridgeTypeEnum.FRAMEWORK;
                case "girder":
                    return IfcBridgeTypeEnum.GIRDER;
                case "suspension":
                    return IfcBridgeTypeEnum.SUSPENSION;
                case "truss":
                    return IfcBridgeTypeEnum.TRUSS;
                case "not defined":
                    return IfcBridgeTypeEnum.NOTDEFINED;
                default:
                    return IfcBridgeTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Marine Facility type Enum</returns>
        internal static IfcMarineFacilityTypeEnum GetMarineFacilityType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Keys mix spaced and joined words, such as "barrier beach" and "floatingdock",
                // and input must use the same form. Null and unknown input give NOTDEFINED.
                case "barrier beach":
                    return IfcMarineFacilityTypeEnum.BARRIERBEACH;
                case "breakwater":
                    return IfcMarineFacilityTypeEnum.BREAKWATER;
                case "canal":
                    return IfcMarineFacilityTypeEnum.CANAL;
                case "drydock":
                    return IfcMarineFacilityTypeEnum.DRYDOCK;
                case "floatingdock":
                    return IfcMarineFacilityTypeEnum.FLOATINGDOCK;
                case "hydrolift":
                    return IfcMarineFacilityTypeEnum.HYDROLIFT;
                case "jetty":
                    return IfcMarineFacilityTypeEnum.JETTY;
                case "launch recovery":
                    return IfcMarineFacilityTypeEnum.LAUNCHRECOVERY;
                case "marine defence":
                    return IfcMarineFacilityTypeEnum.MARINEDEFENCE;
                case "navigational channel":
                    return IfcMarineFacilityTypeEnum.NAVIGATIONALCHANNEL;
                case "port":
                    return IfcMarineFacilityTypeEnum.PORT;
                case "quay":
                    return IfcMarineFacilityTypeEnum.QUAY;
                case "revetment":
                    return IfcMarineFacilityTypeEnum.REVETMENT;
                case "shiplift":
                    return IfcMarineFacilityTypeEnum.SHIPLIFT;
                case "shiplock":
                    return IfcMarineFacilityTypeEnum.SHIPLOCK;
                case "shipyard":
                    return IfcMarineFacilityTypeEnum.SHIPYARD;
                case "slipway":
                    return IfcMarineFacilityTypeEnum.SLIPWAY;
                case "waterway":
                    return IfcMarineFacilityTypeEnum.WATERWAY;
                case "waterway shiplift":
                    return IfcMarineFacilityTypeEnum.WATERWAY_SHIPLIFT;
                case "not defined":
                    return IfcMarineFacilityTypeEnum.NOTDEFINED;
                default:
                    return IfcMarineFacilityTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Road Facility type Enum</returns>
        internal static IfcRoadTypeEnum GetRoadFacilityType(string type)
        {
            if(type != null)
            {
                type = type.ToLower();
            }
            // Every input, including null, gives NOTDEFINED, since the switch has only the
            // not-defined entry.
            switch (type)
            {
                case "not defined":
                    return IfcRoadTypeEnum.NOTDEFINED;
                default:
                    return IfcRoadTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Railway Facility type Enum</returns>
        internal static IfcRailwayTypeEnum GetRailwayFacilityType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            // Every input, including null, gives NOTDEFINED, since the switch has only the
            // not-defined entry.
            switch (type)
            {
                case "not defined":
                    return IfcRailwayTypeEnum.NOTDEFINED;
                default:
                    return IfcRailwayTypeEnum.NOTDEFINED;
            }
        }


        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Bridge part type Enum</returns>
        internal static IfcBridgePartTypeEnum GetBridgePartType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Spacing must match the keys exactly, such as "deck segment" but
                // "surfacestructure". Null and unknown input give NOTDEFINED.
                case "abutment":
                    return IfcBridgePartTypeEnum.ABUTMENT;
                case "deck":
                    return IfcBridgePartTypeEnum.DECK;
                case "deck segment":
                    return IfcBridgePartTypeEnum.DECK_SEGMENT;
                case "foundation":
                    return IfcBridgePartTypeEnum.FOUNDATION;
                case "pier":
                    return IfcBridgePartTypeEnum.PIER;
                case "pier segment":
                    return IfcBridgePartTypeEnum.PIER_SEGMENT;
                case "pylon":
                    return IfcBridgePartTypeEnum.PYLON;
                case "substructure":
                    return IfcBridgePartTypeEnum.SUBSTRUCTURE;
                case "superstructure":
                    return IfcBridgePartTypeEnum.SUPERSTRUCTURE;
                case "surfacestructure":
                    return IfcBridgePartTypeEnum.SURFACESTRUCTURE;
                case "not defined":
                    return IfcBridgePartTypeEnum.NOTDEFINED;
                default:
                    return IfcBridgePartTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Marine part type Enum</returns>
        internal static IfcMarinePartTypeEnum GetMarinePartType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Most keys are spaced, but "landfield" and "waterfield" are joined; input must
                // match as written. Null and unknown input give NOTDEFINED.
                case "above water line":
                    return IfcMarinePartTypeEnum.ABOVE_WATERLINE;
                case "anchorage":
                    return IfcMarinePartTypeEnum.ANCHORAGE;
                case "approach channel":
                    return IfcMarinePartTypeEnum.APPROACH_CHANNEL;
                case "below water line":
                    return IfcMarinePartTypeEnum.BELOW_WATERLINE;
                case "berthing structure":
                    return IfcMarinePartTypeEnum.BERTHING_STRUCTURE;
                case "chamber":
                    return IfcMarinePartTypeEnum.CHAMBER;
                case "cill level":
                    return IfcMarinePartTypeEnum.CILL_LEVEL;
                case "cope level":
                    return IfcMarinePartTypeEnum.COPE_LEVEL;
                case "core":
                    return IfcMarinePartTypeEnum.CORE;
                case "crest":
                    return IfcMarinePartTypeEnum.CREST;
                case "gatehead":
                    return IfcMarinePartTypeEnum.GATEHEAD;
                case "guding structure":
                    return IfcMarinePartTypeEnum.GUIDING_STRUCTURE;
                case "high water line":
                    return IfcMarinePartTypeEnum.HIGH_WATER_LINE;
                case "landfield":
                    return IfcMarinePartTypeEnum.LAND_FIELD;
                case "leeward side":
                    return IfcMarinePartTypeEnum.LEEWARD_SIDE;
                case "low water line":
                    return IfcMarinePartTypeEnum.LOW_WATER_LINE;
                case "manufacturing":
                    return IfcMarinePartTypeEnum.MANUFACTURING;
                case "navigational area":
                    return IfcMarinePartTypeEnum.NAVIGATIONAL_AREA;
                case "protection":
                    return IfcMarinePartTypeEnum.PROTECTION;
                case "ship transfer":
                    return IfcMarinePartTypeEnum.SHIP_TRANSFER;
                case "storage area":
                    return IfcMarinePartTypeEnum.STORAGE_AREA;
                case "vehicle servicing":
                    return IfcMarinePartTypeEnum.VEHICLE_SERVICING;
                case "waterfield":
                    return IfcMarinePartTypeEnum.WATER_FIELD;
                case "weather side":
                    return IfcMarinePartTypeEnum.WEATHER_SIDE;
                case "not defined":
                    return IfcMarinePartTypeEnum.NOTDEFINED;
                default:
                    return IfcMarinePartTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Road part type Enum</returns>
        internal static IfcRoadPartTypeEnum GetRoadPartType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Keys use spaced words such as "bus stop", and "layby" is joined. Null and
                // unknown input give NOTDEFINED.
                case "bicycle crossing":
                    return IfcRoadPartTypeEnum.BICYCLECROSSING;
                case "bus stop":
                    return IfcRoadPartTypeEnum.BUSSTOP;
                case "carriageway":
                    return IfcRoadPartTypeEnum.CARRIAGEWAY;
                case "central island":
                    return IfcRoadPartTypeEnum.CENTRALISLAND;
                case "central reserve":
                    return IfcRoadPartTypeEnum.CENTRALRESERVE;
                case "hard shoulder":
                    return IfcRoadPartTypeEnum.HARDSHOULDER;
                case "intersection":
                    return IfcRoadPartTypeEnum.INTERSECTION;
                case "layby":
                    return IfcRoadPartTypeEnum.LAYBY;
                case "parking bay":
                    return IfcRoadPartTypeEnum.PARKINGBAY;
                case "passing bay":
                    return IfcRoadPartTypeEnum.PASSINGBAY;
                case "pedestrian crossing":
                    return IfcRoadPartTypeEnum.PEDESTRIAN_CROSSING;
                case "railway crossing":
                    return IfcRoadPartTypeEnum.RAILWAY_CROSSING;
                case "refuge island":
                    return IfcRoadPartTypeEnum.REFUGE_ISLAND;
                case "road segment":
                    return IfcRoadPartTypeEnum.ROAD_SEGMENT;
                case "road side":
                    return IfcRoadPartTypeEnum.ROAD_SIDE;
                case "road side part":
                    return IfcRoadPartTypeEnum.ROAD_SIDE_PART;
                case "roadway plateau":
                    return IfcRoadPartTypeEnum.ROADWAY_PLATEAU;
                case "roundabout":
                    return IfcRoadPartTypeEnum.ROUNDABOUT;
                case "shoulder":
                    return IfcRoadPartTypeEnum.SHOULDER;
                case "sidewalk":
                    return IfcRoadPartTypeEnum.SIDEWALK;
                case "soft shoulder":
                    return IfcRoadPartTypeEnum.SOFT_SHOULDER;
                case "toll plaza":
                    return IfcRoadPartTypeEnum.TOLL_PLAZA;
                case "traffic island":
                    return IfcRoadPartTypeEnum.TRAFFIC_ISLAND;
                case "traffic lane":
                    return IfcRoadPartTypeEnum.TRAFFIC_LANE;
                case "not defined":
                    return IfcRoadPartTypeEnum.NOTDEFINED;
                default:
                    return IfcRoadPartTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns>Railway part type Enum</returns>
        internal static IfcRailwayPartTypeEnum GetRailwayPartType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Input must match the keys exactly apart from case. Null and unknown input give
                // NOTDEFINED.
                case "track":
                    return IfcRailwayPartTypeEnum.TRACK;
                case "plain track":
                    return IfcRailwayPartTypeEnum.PLAIN_TRACK;
                case "turnout track":
                    return IfcRailwayPartTypeEnum.TURNOUT_TRACK;
                case "dilation track":
                    return IfcRailwayPartTypeEnum.DILATATIONTRACK;
                case "line side":
                    return IfcRailwayPartTypeEnum.LINESIDE;
                case "substructure":
                    return IfcRailwayPartTypeEnum.SUBSTRUCTURE;
                case "above track":
                    return IfcRailwayPartTypeEnum.ABOVETRACK;
                case "not defined":
                    return IfcRailwayPartTypeEnum.NOTDEFINED;
                default:
                    return IfcRailwayPartTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Change input string to enum
        /// </summary>
        /// <param name="type">Input string</param>
        /// <returns> Common part type Enum</returns>
        internal static IfcFacilityPartCommonTypeEnum GetCommonPartType(string type)
        {
            if (type != null)
            {
                type = type.ToLower();
            }
            switch (type)
            {
                // Input must match the keys exactly apart from case. Null and unknown input give
                // NOTDEFINED.
                case "above ground":
                    return IfcFacilityPartCommonTypeEnum.ABOVEGROUND;
                case "below ground":
                    return IfcFacilityPartCommonTypeEnum.BELOWGROUND;
                case "junction":
                    return IfcFacilityPartCommonTypeEnum.JUNCTION;
                case "level crossing":
                    return IfcFacilityPartCommonTypeEnum.LEVELCROSSING;
                case "segment":
                    return IfcFacilityPartCommonTypeEnum.SEGMENT;
                case "substructure":
                    return IfcFacilityPartCommonTypeEnum.SUBSTRUCTURE;
                case "superstructure":
                    return IfcFacilityPartCommonTypeEnum.SUPERSTRUCTURE;
                case "terminal":
                    return IfcFacilityPartCommonTypeEnum.TERMINAL;
                case "not defined":
                    return IfcFacilityPartCommonTypeEnum.NOTDEFINED;
                default:
                    return IfcFacilityPartCommonTypeEnum.NOTDEFINED;
            }
        }

        /// <summary>
        /// Create IFC element assembly
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IFC element assembly</returns>
        internal static IfcElementAssembly CreateIFCElementAssembly(IfcStore ifcStore)
        {
            IfcElementAssembly ifcElementAssembly = ifcStore.Instances.New<IfcElementAssembly>();
            return ifcElementAssembly;
        }

        /// <summary>
        /// Create IFC faceted brep (closed shell)
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfCFacetedBrep</returns>
        internal static IfcFacetedBrep CreateFacetedBrep( IfcStore ifcStore)
        {
            IfcFacetedBrep ifcFacetedBrep = ifcStore.Instances.New<IfcFacetedBrep>();
            return ifcFacetedBrep;
        }


        /// <summary>
        /// Create IfcTriangulatedFaceSet (facesy set for triangulated brep)
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IFCTriangulatedFaceSet</returns>
        internal static IfcTriangulatedFaceSet CreateTriangulatedFaceBrep(IfcStore ifcStore)
        {
            IfcTriangulatedFaceSet ifcTriangulatedFaceSet = ifcStore.Instances.New<IfcTriangulatedFaceSet>();
            return ifcTriangulatedFaceSet;
        }

        /// <summary>
        /// Create IFC styled item
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcStyledItem</returns>
        internal static IfcStyledItem CreateStyledItem(IfcStore ifcStore)
        {
            IfcStyledItem ifcStyledItem = ifcStore.Instances.New<IfcStyledItem>();
            return ifcStyledItem;
        }

        /// <summary>
        /// Create IFC surface style rendering
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcSurfaceStyleRendering</returns>
        internal static IfcSurfaceStyleRendering CreateSurfaceStyleRendering(IfcStore ifcStore)
        {
            IfcSurfaceStyleRendering ifcSurfaceStyleRendering = ifcStore.Instances.New<IfcSurfaceStyleRendering>();
            return ifcSurfaceStyleRendering;
        }

        /// <summary>
        /// Create IFC surface style
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="surfaceSide">Def. Both </param>
        /// <returns>IfcSurfaceStyle</returns>
        internal static IfcSurfaceStyle CreateSurfaceStyle(IfcStore ifcStore, IfcSurfaceSide surfaceSide = IfcSurfaceSide.BOTH)
        {
            // BOTH, the default, styles both sides of each face, so open surfaces show their
            // colour whichever way their normals face.
            IfcSurfaceStyle ifcSurfaceStyle = ifcStore.Instances.New<IfcSurfaceStyle>();
            ifcSurfaceStyle.Side = surfaceSide;
            return ifcSurfaceStyle;
        }

        /// <summary>
        /// Create IfcColorRGB
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="green">Green value (0-255)</param>
        /// <param name="blue">Blue value (0-255)</param>
        /// <param name="red">Red value (0-255)</param>
        /// <param name="name">Def. Color</param>
        /// <returns>IFCColorRGB</returns>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, double green, double blue, double red, string name = "Color")
        {
            // Arguments come in green, blue, red order, not RGB, and each 0–255 value is scaled to
            // 0–1. Example: green 255, blue 0, red 128 gives Green 1.0, Blue 0.0 and Red ≈ 0.502.
            // Values outside 0–255 pass through unchanged, so 300 gives ≈ 1.176.
            IfcColourRgb ifcColourRGB = ifcStore.Instances.New<IfcColourRgb>();
            ifcColourRGB.Name = name;
            ifcColourRGB.Green = Convert.ToDouble(green) / 255;
            ifcColourRGB.Blue = Convert.ToDouble(blue) / 255;
            ifcColourRGB.Red = Convert.ToDouble(red) / 255;
            return ifcColourRGB;
        }

        /// <summary>
        /// Create IfcColorRGB
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="color">Color</param>
        /// <param name="name">Def. Color</param>
        /// <returns>IFCColorRGB</returns>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, Color color, string name = "Color")
        {
            // Color channels are bytes, so the results always lie in 0–1. Alpha is not carried
            // over.
            IfcColourRgb ifcColourRGB = ifcStore.Instances.New<IfcColourRgb>();
            ifcColourRGB.Name = name;
            ifcColourRGB.Green = Convert.ToDouble(color.G) / 255;
            ifcColourRGB.Blue = Convert.ToDouble(color.B) / 255;
            ifcColourRGB.Red = Convert.ToDouble(color.R) / 255;
            return ifcColourRGB;
        }

        /// <summary>
        /// Create IfcPresentationLayer
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the layer</param>
        /// <returns>IfcPresentationLayerAssignment</returns>
        internal static IfcPresentationLayerAssignment CreateLayer(IfcStore ifcStore, string name)
        {
            IfcPresentationLayerAssignment ifcPresentationLayerAssignment = ifcStore.Instances.New<IfcPresentationLayerAssignment>();
            ifcPresentationLayerAssignment.Name = name;
            return ifcPresentationLayerAssignment;
        }

        /// <summary>
        /// Create IfcGroup
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the group</param>
        /// <returns>IFCrelAssignToGroup</returns>
        internal static IfcRelAssignsToGroup CreateGroup(IfcStore ifcStore, string name)
        {
            // The relation is returned, not the group; the group is reached through RelatingGroup,
            // and RelatedObjects is left empty for the caller.
            IfcGroup ifcGroup = ifcStore.Instances.New<IfcGroup>();
            ifcGroup.Name = name;
            IfcRelAssignsToGroup ifcRelAssignsToGroup = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelAssignsToGroup.RelatingGroup = ifcGroup;
            return ifcRelAssignsToGroup;
        }
        /// <summary>
        /// Create IfcSystem
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the IfcSystem</param>
        /// <param name="ifcSystem">Assigned system</param>
        /// <returns></returns>
        internal static IfcRelAssignsToGroup CreateSystem(IfcStore ifcStore, string name, out IfcBuiltSystem ifcSystem)
        {
            // The system is also returned through out, because the relation exposes it only as a
            // group.
            ifcSystem = ifcStore.Instances.New<IfcBuiltSystem>();
            ifcSystem.Name = name;
            IfcRelAssignsToGroup ifcRelAssignsToGroup = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelAssignsToGroup.RelatingGroup = ifcSystem;
            return ifcRelAssignsToGroup;
        }

        /// <summary>
        /// Create IFC Zone
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the zone</param>
        /// <returns>IfCRelAssignToZone</returns>
        internal static IfcRelAssignsToGroup CreateZone(IfcStore ifcStore, string name)
        {
            // The relation is returned, not the zone; the zone is reached through RelatingGroup,
            // and RelatedObjects is left empty.
            IfcZone ifcZone = ifcStore.Instances.New<IfcZone>();
            ifcZone.Name = name;
            IfcRelAssignsToGroup ifcRelAssignsToZone = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            ifcRelAssignsToZone.RelatingGroup = ifcZone;
            return ifcRelAssignsToZone;
        }

        /// <summary>
        /// Create IFC material
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the material</param>
        /// <returns>IFCMaterial</returns>
        internal static IfcMaterial CreateMaterial(IfcStore ifcStore, string name = "Not defined")
        {
            // Without a name argument the material is named "Not defined".
            IfcMaterial ifcMaterial = ifcStore.Instances.New<IfcMaterial>();
            ifcMaterial.Name = name;
            return ifcMaterial;
        }
        /// <summary>
        /// Create ifc material reletaionship
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfCRelAssociatesMaterial</returns>
        internal static IfcRelAssociatesMaterial CreateMaterialRel(IfcStore ifcStore)
        {
            IfcRelAssociatesMaterial ifcRelAssociatesMaterial = ifcStore.Instances.New<IfcRelAssociatesMaterial>();
            return ifcRelAssociatesMaterial;
        }

        /// <summary>
        /// Create IFC shape representation for Brep
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcShapeRepresentation</returns>
        internal static IfcShapeRepresentation CreateShapeRepresentationBrep(IfcStore ifcStore)
        {
            IfcShapeRepresentation ifcShapeRepresentation = ifcStore.Instances.New<IfcShapeRepresentation>();
            // OfType also yields sub-contexts, because IfcGeometricRepresentationSubContext
            // derives from IfcGeometricRepresentationContext. The first match in store order is
            // used, and ContextOfItems is null when the store has none.
            IfcGeometricRepresentationContext context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
            ifcShapeRepresentation.ContextOfItems = context;
            // "Brep" is the IFC representation type for IfcFacetedBrep items and must match the
            // item that FillBuildingElementClosed adds.
            ifcShapeRepresentation.RepresentationType = "Brep";
            // "Body" matches the ContextIdentifier given to the sub-contexts in AddSubContext.
            ifcShapeRepresentation.RepresentationIdentifier = "Body";
            return ifcShapeRepresentation;
        }

        /// <summary>
        /// Create IFC shape representation for Surface
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcShapeRepresentation</returns>
        internal static IfcShapeRepresentation CreateShapeRepresentationSurface(IfcStore ifcStore)
        {
            IfcShapeRepresentation ifcShapeRepresentation = ifcStore.Instances.New<IfcShapeRepresentation>();
            IfcGeometricRepresentationContext context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
            ifcShapeRepresentation.ContextOfItems = context;
            // "SurfaceModel" matches the IfcShellBasedSurfaceModel item that
            // FillBuildingElementOpen adds.
            ifcShapeRepresentation.RepresentationType = "SurfaceModel";
            ifcShapeRepresentation.RepresentationIdentifier = "Body";
            return ifcShapeRepresentation;
        }

        /// <summary>
        /// Create IFC shape representation for Tessellation
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcShapeRepresentation</returns>
        internal static IfcShapeRepresentation CreateShapeRepresentationTesselatoin(IfcStore ifcStore)
        {
            IfcShapeRepresentation ifcShapeRepresentation = ifcStore.Instances.New<IfcShapeRepresentation>();
            IfcGeometricRepresentationContext context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();
            ifcShapeRepresentation.ContextOfItems = context;
            // "Tessellation" matches the IfcTriangulatedFaceSet item that
            // FillBuildingElementTessellation adds.
            ifcShapeRepresentation.RepresentationType = "Tessellation";
            ifcShapeRepresentation.RepresentationIdentifier = "Body";
            return ifcShapeRepresentation;
        }

        /// <summary>
        /// Create product definition shape
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcProductDefinitionShape</returns>
        internal static IfcProductDefinitionShape CreateProductDefinitionShape(IfcStore ifcStore)
        {
            IfcProductDefinitionShape ifcProductDefinitionShape = ifcStore.Instances.New<IfcProductDefinitionShape>();
            return ifcProductDefinitionShape;
        }


        /// <summary>
        /// Create IFC closed shell
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcClosedShell</returns>
        internal static IfcClosedShell CreateClosedShell(IfcStore ifcStore)
        {
            IfcClosedShell ifcClosedShell = ifcStore.Instances.New<IfcClosedShell>();
            return ifcClosedShell;
        }

        /// <summary>
        /// Create IFC open shell
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <returns>IfcOpenShell</returns>
        internal static IfcOpenShell CreateOpenShell(IfcStore ifcStore)
        {
            IfcOpenShell ifcOpenShell = ifcStore.Instances.New<IfcOpenShell>();
            return ifcOpenShell;
        }

        /// <summary>
        /// Create IFC point
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="X">X coordinate of the point</param>
        /// <param name="Y">Y coordinate of the point</param>
        /// <param name="Z">Z coordinate of the pont</param>
        /// <returns>IfcPoint</returns>
        internal static IfcCartesianPoint CreatePoint(IfcStore ifcStore, double X, double Y, double Z)
        {
            IfcCartesianPoint ifcPoint = ifcStore.Instances.New<IfcCartesianPoint>(p => { p.SetXYZ(X, Y, Z); });
            return ifcPoint;
        }

        /// <summary>
        /// Create IfcPolyLoop
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="points">Points that will define the polyloop</param>
        /// <returns>IfcPolyLoop</returns>
        internal static IfcPolyLoop CreatePolyloop(IfcStore ifcStore, IEnumerable<IfcCartesianPoint> points)
        {
            // Points are added in the given order, which sets the loop direction and through it
            // the face orientation. IFC requires at least three points in a polyloop.
            IfcPolyLoop ifcPolyLoop = ifcStore.Instances.New<IfcPolyLoop>(p => { p.Polygon.AddRange(points); });
            return ifcPolyLoop;
        }
        /// <summary>
        /// Create IfcFaceOuterbound
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="polyloop">Polyloop that will define the outbound</param>
        /// <returns>IfcFaceOuterBound</returns>
        internal static IfcFaceOuterBound CreateFaceOuterBound(IfcStore ifcStore, IfcPolyLoop polyloop)
        {
            IfcFaceOuterBound ifcFaceOuterBound = ifcStore.Instances.New<IfcFaceOuterBound>(p => { p.Bound = polyloop; });
            return ifcFaceOuterBound;
        }
        /// <summary>
        /// Create IfcFace
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="outerBound">Outerboud that define the face</param>
        /// <returns>IfcFace</returns>
        internal static IfcFace CreateFace(IfcStore ifcStore, IfcFaceOuterBound outerBound)
        {
            // The face gets only an outer bound, so faces built here have no holes.
            IfcFace ifcFace = ifcStore.Instances.New<IfcFace>(p => { p.Bounds.Add(outerBound); });
            return ifcFace;
        }

        /// <summary>
        /// Create IfcClosedShell, IFCPolyloops, IfcFaces, IfcPoints and fill the building element with it, and string it with detai and color
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="buildingElement">Building element</param>
        /// <param name="layer">Layer</param>
        /// <param name="color">Color</param>
        /// <returns>IfcClosedShell</returns>
        internal static IfcClosedShell FillBuildingElementClosed( IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            // This builds element → IfcProductDefinitionShape → "Brep" IfcShapeRepresentation →
            // IfcFacetedBrep → IfcClosedShell and returns the still-empty shell for the caller to
            // add faces to. Any previous Representation on buildingElement is replaced.
            IfcClosedShell ifcClosedShell = CreateClosedShell(ifcStore);
            IfcShapeRepresentation ifcShapeRepresentation = CreateShapeRepresentationBrep(ifcStore);
            IfcProductDefinitionShape ifcProductDefinitionShape = CreateProductDefinitionShape(ifcStore);
            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);
            IfcSurfaceStyleRendering ifcSurfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);
            IfcSurfaceStyle ifcSurfaceStyle = CreateSurfaceStyle(ifcStore);
            IfcFacetedBrep ifcFacetedBrep = CreateFacetedBrep(ifcStore);
            ifcFacetedBrep.Outer = ifcClosedShell;
            ifcShapeRepresentation.Items.Add(ifcFacetedBrep);
            // The style is attached to the geometry item, not the element, so the colour goes with
            // this representation.
            ifcStyledItem.Item = ifcFacetedBrep;
            ifcProductDefinitionShape.Representations.Add(ifcShapeRepresentation);
            buildingElement.Representation = ifcProductDefinitionShape;


            ifcSurfaceStyle.Styles.Add(ifcSurfaceStyleRendering);
            ifcStyledItem.Styles.Add(ifcSurfaceStyle);
            // The layer receives the shape representation, not the element. A null layer or color
            // simply leaves that link out.
            if (layer != null)
            {
                layer.AssignedItems.Add(ifcShapeRepresentation);
            }
            if(color != null)
            {
                ifcSurfaceStyleRendering.SurfaceColour = color;
            }
            return ifcClosedShell;
        }
        /// <summary>
        /// Create IfcOpenShell, IFCPolyloops, IfcFaces, IfcPoints and fill the building element with it, and string it with detai and color
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="buildingElement">Building element</param>
        /// <param name="layer">Layer</param>
        /// <param name="color">Color</param>
        /// <returns>IfcOpenShell</returns>
        internal static IfcOpenShell FillBuildingElementOpen(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            // This builds the same chain with a "SurfaceModel" representation whose
            // IfcShellBasedSurfaceModel wraps one IfcOpenShell. The shell is returned empty for
            // the caller to fill with faces.
            IfcOpenShell ifcOpenShell = CreateOpenShell(ifcStore);
            IfcShapeRepresentation ifcShapeRepresentation = CreateShapeRepresentationSurface(ifcStore);
            IfcProductDefinitionShape ifcProductDefinitionShape = CreateProductDefinitionShape(ifcStore);
            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);
            IfcSurfaceStyleRendering ifcSurfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);
            IfcSurfaceStyle ifcSurfaceStyle = CreateSurfaceStyle(ifcStore);
            IfcShellBasedSurfaceModel ifcShellBasedSurfaceModel = ifcStore.Instances.New<IfcShellBasedSurfaceModel>();
            ifcShapeRepresentation.Items.Add(ifcShellBasedSurfaceModel);
            ifcStyledItem.Item = ifcShellBasedSurfaceModel;
            ifcShellBasedSurfaceModel.SbsmBoundary.Add(ifcOpenShell);
            ifcProductDefinitionShape.Representations.Add(ifcShapeRepresentation);
            buildingElement.Representation = ifcProductDefinitionShape;


            ifcSurfaceStyle.Styles.Add(ifcSurfaceStyleRendering);
            ifcStyledItem.Styles.Add(ifcSurfaceStyle);
            if (layer != null)
            {
                layer.AssignedItems.Add(ifcShapeRepresentation);
            }
            if(color != null)
            {
                ifcSurfaceStyleRendering.SurfaceColour = color;
            }
            return ifcOpenShell;
        }

        /// <summary>
        /// >Create IfcCartesianPointList3D, IfcTriangulatedFaceSet, IFCPoints and fill the building element and string it with detai and color
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="buildingElement">Building element</param>
        /// <param name="layer">Layer</param>
        /// <param name="color">Color</param>
        /// <returns>IfcTriangulatedFaceSet</returns>
        internal static IfcTriangulatedFaceSet FillBuildingElementTessellation(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            // This builds the same chain with a "Tessellation" representation holding the returned
            // IfcTriangulatedFaceSet, which the caller fills through GetTriangulatedFaceSet.
            IfcShapeRepresentation ifcShapeRepresentation = CreateShapeRepresentationTesselatoin(ifcStore);
            IfcProductDefinitionShape ifcProductDefinitionShape = CreateProductDefinitionShape(ifcStore);
            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);
            IfcSurfaceStyleRendering ifcSurfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);
            IfcSurfaceStyle ifcSurfaceStyle = CreateSurfaceStyle(ifcStore);
            IfcTriangulatedFaceSet ifcTriangulatedFaceSet = CreateTriangulatedFaceBrep(ifcStore);
            ifcShapeRepresentation.Items.Add(ifcTriangulatedFaceSet);
            ifcStyledItem.Item = ifcTriangulatedFaceSet;
            ifcProductDefinitionShape.Representations.Add(ifcShapeRepresentation);
            buildingElement.Representation = ifcProductDefinitionShape;


            ifcSurfaceStyle.Styles.Add(ifcSurfaceStyleRendering);
            ifcStyledItem.Styles.Add(ifcSurfaceStyle);
            if (layer != null)
            {
                layer.AssignedItems.Add(ifcShapeRepresentation);
            }
            if(color != null)
            {
                ifcSurfaceStyleRendering.SurfaceColour = color;
            }
            return ifcTriangulatedFaceSet;
        }

        /// <summary>
        /// Create list of Faces for Brep and Surface
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="coordinates">Coordinates of points</param>
        /// <returns>List of faces (IfcFactedBrep)</returns>
        internal static List<IfcFace> GetFaceList(IfcStore ifcStore, IEnumerable<IEnumerable<double[]>> coordinates)
        {
            // Coordinates are kept per axis under the same point key, so CheckIfPointExist can
            // match a point against all earlier ones. points maps each key to its single
            // IfcCartesianPoint.
            Dictionary<int, double> pointXs = new Dictionary<int, double>();
            Dictionary<int, double> pointYs = new Dictionary<int, double>();
            Dictionary<int, double> pointZs = new Dictionary<int, double>();

            Dictionary<int, IfcCartesianPoint> points = new Dictionary<int, IfcCartesianPoint>();
            // These are shared across all faces, so a vertex repeated in several faces becomes one
            // IfcCartesianPoint referenced by each polyloop. Example: two triangles sharing an
            // edge give six input points but only four IfcCartesianPoints.
            int currentPointIndex = 0;
            List<IfcFace> ifcFaces = new List<IfcFace>();
            foreach (IEnumerable<double[]> listOfCoordinates in coordinates)
            {
                List<IfcCartesianPoint> ifcPointList = new List<IfcCartesianPoint>();
                // Each point array must hold at least three values; only indices 0 to 2 are read.
                foreach (double[] point in listOfCoordinates)
                {
                    int index = 0;
                    if (CheckIfPointExist(point, pointXs, pointYs, pointZs, out index, ref currentPointIndex))
                    {
                        ifcPointList.Add(points[index]);
                    }
                    else
                    {
                        // A false result means index was just registered for this point, so the
                        // IfcCartesianPoint is created once here and reused on later matches.
                        points.Add(index, CreatePoint(ifcStore, point[0], point[1], point[2]));
                        ifcPointList.Add(points[index]);
                    }
                }
                // Each inner sequence becomes one face with a single outer bound. Faces keep input
                // order, and point order sets the loop direction.
                IfcPolyLoop ifcPolyLoop = CreatePolyloop(ifcStore, ifcPointList);
                IfcFaceOuterBound ifcFaceOuterBound = CreateFaceOuterBound(ifcStore, ifcPolyLoop);
                ifcFaces.Add(CreateFace(ifcStore, ifcFaceOuterBound));
            }
            return ifcFaces;
        }
        /// <summary>
        /// Check if the point which is being created already exist, if so then return that existing point. If not create new point
        /// </summary>
        /// <param name="pointCoordiantes">Coordinates of the point</param>
        /// <param name="pointXs">List of existing X coordinates</param>
        /// <param name="pointYs">List of existing Y coordinates</param>
        /// <param name="pointZs">List of existing Z coordinates</param>
        /// <param name="index">Index of the point if already exist</param>
        /// <param name="currentPointIndex">Current index of the point</param>
        /// <returns></returns>
        internal static bool CheckIfPointExist(double[] pointCoordiantes, Dictionary<int, double> pointXs,
            Dictionary<int, double> pointYs, Dictionary<int, double> pointZs, out int index,
            ref int currentPointIndex)
        {
            // On true, index is the key of a stored point whose X, Y and Z all equal the query; on
            // false after a new entry, index is the fresh key the caller must fill with a newly
            // created point.
            index = -1;
            // This is a cheap pre-check: if any one coordinate value is absent from its
            // dictionary, no stored point can match, so the point is registered as new without
            // scanning. Otherwise each call scans every stored value, so total work grows with the
            // square of the number of distinct points.
            if (pointXs.ContainsValue(pointCoordiantes[0]) && pointYs.ContainsValue(pointCoordiantes[1]) && pointZs.ContainsValue(pointCoordiantes[2]))
            {
                // This collects the keys of every stored point that shares each coordinate. The
                // comparison is exact double equality, so 1.0 and 1.0000001 count as different
                // points.
                List<int> xTrue = pointXs.Where(pair => pair.Value == pointCoordiantes[0]).Select(pair => pair.Key).ToList();
                List<int> yTrue = pointYs.Where(pair => pair.Value == pointCoordiantes[1]).Select(pair => pair.Key).ToList();
                List<int> zTrue = pointZs.Where(pair => pair.Value == pointCoordiantes[2]).Select(pair => pair.Key).ToList();

                List<List<int>> coordinates = new List<List<int>>() { xTrue, yTrue, zTrue };

                // Keys present in all three lists belong to a point that matches on X, Y and Z at
                // once. Example: with 0=(0,0,0), 1=(1,0,0) and 2=(0,1,0) stored, the query (1,1,0)
                // gives xTrue {1}, yTrue {2} and zTrue {0,1,2}. The intersection is empty, so the
                // point becomes new key 3. The query (1,0,0) gives {1} and returns true.
                List<int> intersection = coordinates.SelectMany(x => x)
                .Distinct()
                .Where(x => coordinates.Select(y => y.Contains(x) ? 1 : 0).Sum() == coordinates.Count)
                .ToList();
                if (intersection.Count == 0)
                {
                    // New keys come from currentPointIndex, which grows only here and in the other
                    // new-point branch. Keys therefore run 0, 1, 2… in first-seen order, and the
                    // three dictionaries share the same key set.
                    pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                    pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                    pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                    index = currentPointIndex;
                    currentPointIndex++;
                    return false;
                }
                else if(intersection.Count == 1)
                {
                    // A single shared key is the existing point to reuse; nothing is added and
                    // currentPointIndex stays unchanged.
                    index = intersection[0];
                    return true;
                }
                else //now else is when count == 2, but theretically it woulndt happen
                {
                    return false;
                }
            }
            else
            {
                pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                index = currentPointIndex;
                currentPointIndex++;
                return false;
            }
        }
        /// <summary>
        /// Create IfcFaces for Triangled Brep for Tesselation
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="triangulatedFaceSet">Triangulated set</param>
        /// <param name="coordinates">Coordinates of points</param>
        /// <param name="facesVertices">Indexes defining triangles</param>
        internal static void GetTriangulatedFaceSet(IfcStore ifcStore, IfcTriangulatedFaceSet triangulatedFaceSet, IEnumerable<double[]> coordinates, IEnumerable<int[]> facesVertices)
        {
            // Preconditions: CoordIndex of triangulatedFaceSet starts empty, every coordinate
            // array holds at least three values, and facesVertices holds zero-based positions into
            // coordinates.
            IfcCartesianPointList3D ifcCoordinate = ifcStore.Instances.New<IfcCartesianPointList3D>();

            // coordIndex is one-based. GetAt(coordIndex - 1) addresses the row just past the last
            // filled one, so each point fills its own row of three IfcLengthMeasure values in
            // input order.
            int coordIndex = 1;
            //add coordinates
            foreach (var point in coordinates)
            {
                ifcCoordinate.CoordList.GetAt(coordIndex-1).
                    AddRange(new double[] { point[0], point[1], point[2] }.
                    Select(y => new IfcLengthMeasure(y)));
                coordIndex++;
            }
            // The counter is reset to count triangles; rows of CoordIndex are addressed the same
            // way as the point rows above.
            coordIndex = 1;
            //add faces
            foreach (int[] face in facesVertices)
            {

                var coords = triangulatedFaceSet.CoordIndex.
                    GetAt(coordIndex-1);

                //create two triangles for rectangular faces
                if (face.Length == 4)
                {
                    // A quad is split along its 0–2 diagonal into (0,1,2) and (2,3,0), which keeps
                    // the winding. It takes two rows, so coordIndex advances once here and once
                    // more below. Example: {4,5,6,7} becomes rows (5,6,7) and (7,8,5).
                    var coords_next = triangulatedFaceSet.CoordIndex.
                    GetAt(coordIndex);

                    // Adding 1 turns zero-based input into the one-based IfcPositiveInteger
                    // indices that CoordIndex holds; face {0,1,2} becomes (1,2,3).
                    coords.AddRange(new int[] { face[0] + 1, face[1] + 1, face[2] + 1 }.Select
                    (x => new IfcPositiveInteger(x)));
                    coords_next.AddRange(new int[] { face[2] + 1, face[3] + 1, face[0] + 1 }.Select
                        (x => new IfcPositiveInteger(x)));
                    coordIndex++;
                }
                else
                {
                    // Any face that is not a quad is read as a triangle. Only its first three
                    // indices are used, and fewer than three throws IndexOutOfRangeException.
                    coords.AddRange(new int[] { face[0] + 1, face[1] + 1, face[2] + 1 }.Select
                    (x => new IfcPositiveInteger(x)));
                }
                coordIndex++;
            }
            // The point list is attached last, after both loops have filled it.
            triangulatedFaceSet.Coordinates = ifcCoordinate;
        }
        /// <summary>
        /// Create IFC Property set
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="name">Name of the property set</param>
        /// <returns>IfcPropertySet</returns>
        internal static IfcPropertySet CreatePropertySet(IfcStore ifcStore, string name)
        {
            IfcPropertySet ifcPropertySet = ifcStore.Instances.New<IfcPropertySet>();
            ifcPropertySet.Name = name;
            // The description is always the fixed text "Property set", whatever the name.
            ifcPropertySet.Description = "Property set";
            return ifcPropertySet;
        }


        /// <summary>
        /// Create IFC PropertySingleValue
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="key">Name of the property</param>
        /// <param name="value">Value of the property</param>
        /// <param name="type">Type of the value</param>
        /// <param name="messages">List for messages, in case users tries to input complex number or compoundplaneangle as strings</param>
        /// <returns>IfcPropertySingleValue</returns>
        internal static IfcPropertySingleValue CreateSingleValue(IfcStore ifcStore, string key, string value, string type, ref List<string> messages)
        {
            // messages is only appended to, never cleared, so the caller collects conversion
            // warnings across many properties.
            IfcPropertySingleValue ifcSingleValue = ifcStore.Instances.New<IfcPropertySingleValue>();
            ifcSingleValue.Name = key;
            ifcSingleValue.Specification = "Single value";
            GetValueType(type, value, ifcSingleValue, ref messages);
            return ifcSingleValue;
        }
        /// <summary>
        /// Change string into object with corresponding type and add it to ifcSingleValue object
        /// </summary>
        /// <param name="type">Type of input value</param>
        /// <param name="value">Value of the property</param>
        /// <param name="ifcSingleValue">Single value</param>
        /// <param name="messages">List for messages, in case users tries to input complex number or compoundplaneangle as strings</param>
        internal static void GetValueType(string type, string value, IfcPropertySingleValue ifcSingleValue, ref List<string> messages)
        {
            // type must not be null. ToLower runs before the try block, so a null type throws
            // NullReferenceException to the caller.
            type = type.ToLower();
            // Each measure constructor parses value. A FormatException from any case becomes an
            // IfcLabel with a message below, while other exception types propagate.
            try
            {
                switch (type)
                {
                    case "ifclabel":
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
                        ifcSingleValue.NominalValue = new IfcBoolean(value);
                        break;
                    case "ifctext":
                        ifcSingleValue.NominalValue = new IfcText(value);
                        break;
                    case "ifclogical":
                        ifcSingleValue.NominalValue = new IfcLogical(value);
                        break;
                    case "ifcdatetime":
                        ifcSingleValue.NominalValue = new IfcDateTime(value);
                        break;
                    case "ifcdate":
                        ifcSingleValue.NominalValue = new IfcDate(value);
                        break;
                    case "ifctime":
                        ifcSingleValue.NominalValue = new IfcTime(value);
                        break;
                    case "ifcduration":
                        ifcSingleValue.NominalValue = new IfcDuration(value);
                        break;
                    case "ifctimestamp":
                        ifcSingleValue.NominalValue = new IfcTimeStamp(value);
                        break;
                    case "ifcpositiveinteger":
                        ifcSingleValue.NominalValue = new IfcPositiveInteger(value);
                        break;
                    case "ifcbinary":
                        ifcSingleValue.NominalValue = new IfcBinary(value);
                        break;
                    case "ifctemperaturerateofchangemeasure":
                        ifcSingleValue.NominalValue = new IfcTemperatureRateOfChangeMeasure(value);
                        break;
                    case "ifcareadensitymeasure":
                        ifcSingleValue.NominalValue = new IfcAreaDensityMeasure(value);
                        break;
                    case "ifcsoundpowerlevelmeasure":
                        ifcSingleValue.NominalValue = new IfcSoundPowerLevelMeasure(value);
                        break;
                    case "ifcsoundpressurelevelmeasure":
                        ifcSingleValue.NominalValue = new IfcSoundPressureLevelMeasure(value);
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
                        string[] values = value.Split(';');
                        try
                        {
                            List<double> lista = values.Select(x => Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcComplexNumber(lista);
                        }
                        catch
                        {
                            // This failure is caught locally, so the message text differs from the
                            // general one and no label fallback is stored.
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
                        // Each part is parsed as a double and truncated toward zero to a long.
                        // Example: "12;30;15.9" gives [12, 30, 15].
                        values = value.Split(';');
                        try
                        {
                            List<long> list = values.Select(x => (long)Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcCompoundPlaneAngleMeasure(list);
                        }
                        catch
                        {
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
                    case "ifcnonnegativelengthmeasure":
                        ifcSingleValue.NominalValue = new IfcNonNegativeLengthMeasure(value);
                        break;
                    case "ifcnormalisedratiomeasure":
                        ifcSingleValue.NominalValue = new IfcNormalisedRatioMeasure(value);
                        break;
                    case "ifcpositivelengthmeasure":
                        ifcSingleValue.NominalValue = new IfcPositiveLengthMeasure(value);
                        break;
                    case "ifcpositiveplaneanglemeasure":
                        ifcSingleValue.NominalValue = new IfcPositivePlaneAngleMeasure(value);
                        break;
                    case "ifcpositiveratiomeasure":
                        ifcSingleValue.NominalValue = new IfcPositiveRatioMeasure(value);
                        break;
                    // Unknown type names are stored as text labels without any message.
                    default:
                        ifcSingleValue.NominalValue = new IfcLabel(value);
                        break;
                }
            }
            catch(FormatException)
            {
                messages.Add(string.Format("Incorrect UDA value type {0}. Value cannot be converted.", value));
                // The raw text is kept as a label so the property value is not lost; the message
                // names the value, not the type.
                ifcSingleValue.NominalValue = new IfcLabel(value);
            }
        }
        /// <summary>
        /// Create and connect property set to element 
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcElement">Element to be connected to</param>
        /// <param name="ifcPropertySets">Pset defined by dictionary with keyname and PSet</param>
        internal static void ConnectPSetToElement( IfcStore ifcStore, IfcElement ifcElement,
            Dictionary<string, IfcPropertySet> ifcPropertySets)
        {
            // One IfcRelDefinesByProperties is created per set, each relating only this element.
            // Calling again with the same set adds another relation rather than extending the
            // first. The key appears only in the relation name: key "Pset_A" gives "Property set
            // Pset_A".
            foreach (KeyValuePair<string, IfcPropertySet> pair in ifcPropertySets)
            {
                IfcRelDefinesByProperties ifcrel = ifcStore.Instances.New<IfcRelDefinesByProperties>();
                ifcrel.Name = "Property set " + pair.Key;
                ifcrel.Description = "Not_defined";
                ifcrel.RelatedObjects.Add(ifcElement);
                ifcrel.RelatingPropertyDefinition = pair.Value;
            }
        }
        /// <summary>
        /// Connects elements to element assembly
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="ifcElement">IFC elements to be added</param>
        /// <param name="ifcElementAssembly">IFC element assembly to connect to</param>
        internal static void ConnectElementsToElementAssembly(IfcStore ifcStore, List<IfcElement> ifcElement, IfcElementAssembly ifcElementAssembly)
        {
            // All elements go into one IfcRelAggregates with the assembly as the whole; each call
            // makes a new relation.
            IfcRelAggregates ifcRelAggregates = ifcStore.Instances.New<IfcRelAggregates>();
            ifcRelAggregates.RelatingObject = ifcElementAssembly;
            ifcRelAggregates.RelatedObjects.AddRange(ifcElement);
        }

        /// <summary>
        /// Create IFC Rel Aggregates
        /// </summary>
        /// <param name="ifcStore">IFC file in which object will be created</param>
        /// <param name="relatingObject">What will be related</param>
        /// <returns></returns>
        internal static IfcRelAggregates CreateIfcRelAggregates(IfcStore ifcStore,IfcObjectDefinition relatingObject)
        {
            // RelatedObjects starts empty and is filled by the caller.
            IfcRelAggregates ifcRelAggregates = ifcStore.Instances.New<IfcRelAggregates>();
            ifcRelAggregates.RelatingObject = relatingObject;
            return ifcRelAggregates;
        }
    }




}

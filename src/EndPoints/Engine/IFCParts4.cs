/*
 * Builds the pieces of an IFC4 model inside an xbim IfcStore from Rhino-side data. It covers the
 * project with its units, coordinate reference system and map conversion, the site, building and
 * storey, local placements, and building elements chosen by a type string. It also makes geometry
 * containers with surface styles and layers, groups, systems, zones, materials, property sets and
 * the relationships that tie these together. Every entity is created through
 * ifcStore.Instances.New, so all calls run against the same store, and xbim only allows new
 * instances inside an open transaction. The Fill methods wire an element to an empty shell or face
 * set and return it; GetFaceList or GetTriangulatedFaceSet then supplies the geometry. The shape
 * representations take the first geometric representation context the store holds, so the
 * project's contexts must exist before any geometry is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.StructuralElementsDomain;
using Xbim.Ifc4.TopologyResource;

namespace EndPoints.Engine
{
    /// <summary>
    /// Stateless collection of factory and wiring helpers; nothing is cached between calls, and
    /// each call adds new entities to the store it is given.
    /// </summary>
    static class IFCParts4
    {
        /// <summary>
        /// Builds the application and editor identity that xbim stamps into owner history when a
        /// store is created or edited. The version string comes from
        /// Common.CommonVariables.Version() at each call.
        /// </summary>
        internal static XbimEditorCredentials GetCredentials()
        {
            return new XbimEditorCredentials
            {
                ApplicationDevelopersName = "Sample Developer",
                ApplicationFullName = "EndPoints",
                ApplicationIdentifier = "EndPoints",
                ApplicationVersion = Common.CommonVariables.Version(),
                EditorsFamilyName = "Sample Developer",
                EditorsGivenName = "Sample Developer",
                EditorsOrganisationName = "EndPoints",
            };
        }

        /// <summary>
        /// Only the project name is set here; units and representation contexts come later from
        /// SetProjectUnit, which initialises the project.
        /// </summary>
        internal static IfcProject CreateProject(IfcStore ifcStore, string projectName)
        {
            var ifcProject = ifcStore.Instances.New<IfcProject>(p => p.Name = projectName);

            return ifcProject;
        }

        /// <summary>
        /// Adds one "Body" sub-context under each of the project's representation contexts, so the
        /// project should already be initialised. An entry that is not an
        /// IfcGeometricRepresentationContext yields a null cast, and its sub-context ends up with
        /// no parent.
        /// </summary>
        internal static void AddSubContext(IfcProject ifcProject, IfcStore ifcStore)
        {
            foreach (var item in ifcProject.RepresentationContexts)
            {
                var context = item as IfcGeometricRepresentationContext;

                var ifcGeometricRepresentationSubContext = ifcStore.Instances.New<IfcGeometricRepresentationSubContext>(s =>
                {
                    s.ParentContext = context;
                });

                // "Body" matches the RepresentationIdentifier used by the
                // CreateShapeRepresentation methods further down.
                ifcGeometricRepresentationSubContext.ContextIdentifier = "Body";
            }
        }

        /// <summary>
        /// Initialises the project with the SI unit set and then sets the length unit's SI prefix
        /// from the Rhino unit system. Returns an empty string on success or a warning for the
        /// caller to report. Common.Units.EvaluateSI gives three cases: null, true and false. Only
        /// true with one of the nine listed metric systems keeps a prefix; every other path ends in
        /// plain metres. Example: Millimeters gives prefix MILLI, so one model unit is 0.001 m and
        /// the result is empty.
        /// </summary>
        internal static string SetProjectUnit(IfcProject ifcProject, Rhino.UnitSystem units)
        {
            var unt = Common.Units.EvaluateSI(units);
            // Null from EvaluateSI means the Rhino unit could not be classified; the model falls
            // back to metres and a warning is returned.
            if (unt is null)
            {
                // Clearing the prefix on the next line makes the length unit the base metre,
                // whatever prefix the initialised unit set carried.
                ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);

                (ifcProject.UnitsInContext.LengthUnit as IfcSIUnit).Prefix = null;

                return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";
            }
            else if (unt.Value)
            {
                ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);


                // Relies on the length unit created by Initialize being an IfcSIUnit; the prefix
                // is then overwritten in every branch of the switch.
                IfcSIUnit lengthUnit = ifcProject.UnitsInContext.LengthUnit as IfcSIUnit;

                // Maps each metric Rhino unit to the matching SIPrefix; null means no prefix,
                // which is plain metres.
                switch (units)
                {
                    case Rhino.UnitSystem.Meters:
                        lengthUnit.Prefix = null;
                        return string.Empty;
                    case Rhino.UnitSystem.Millimeters:
                        lengthUnit.Prefix = IfcSIPrefix.MILLI;
                        return string.Empty;
                    case Rhino.UnitSystem.Centimeters:
                        lengthUnit.Prefix = IfcSIPrefix.CENTI;
                        return string.Empty;
                    case Rhino.UnitSystem.Kilometers:
                        lengthUnit.Prefix = IfcSIPrefix.KILO;
                        return string.Empty;
                    case Rhino.UnitSystem.Microns:
                        lengthUnit.Prefix = IfcSIPrefix.MICRO;
                        return string.Empty;
                    case Rhino.UnitSystem.Nanometers:
                        lengthUnit.Prefix = IfcSIPrefix.NANO;
                        return string.Empty;
                    case Rhino.UnitSystem.Megameters:
                        lengthUnit.Prefix = IfcSIPrefix.MEGA;
                        return string.Empty;
                    case Rhino.UnitSystem.Decimeters:
                        lengthUnit.Prefix = IfcSIPrefix.DECI;
                        return string.Empty;
                    case Rhino.UnitSystem.Dekameters:
                        lengthUnit.Prefix = IfcSIPrefix.DECA;
                        return string.Empty;
                    // A system that EvaluateSI reported as SI but that has no case above falls
                    // back to metres, and the same warning is returned as for an unrecognised
                    // unit.
                    default:
                        lengthUnit.Prefix = null;
                        return "Rhino units does not match IFC unit. Default SI unit and length unit meter was used.";
                }
            }
            else
            {
                // The false branch is reported as imperial; no conversion to feet or inches is
                // attempted, and lengths are declared in metres.
                ifcProject.Initialize(Xbim.Common.ProjectUnits.SIUnitsUK);

                (ifcProject.UnitsInContext.LengthUnit as IfcSIUnit).Prefix = null;

                return "Rhino units are imperial and does not match IFC unit. Default SI unit and length unit meter was used.";
            }
        }

        /// <summary>
        /// Creates a projected CRS holding only a name, a description and the horizontal datum in
        /// GeodeticDatum. It is not linked to anything until a map conversion names it as its
        /// target.
        /// </summary>
        internal static IfcCoordinateReferenceSystem CreateCRS(IfcStore ifcStore, string name_UseEPSG, string description, string horizontalDatum)
        {
            var crs = ifcStore.Instances.New<IfcProjectedCRS>();
            crs.Name = name_UseEPSG;
            crs.Description = description;

            crs.GeodeticDatum = horizontalDatum;

            return crs;
        }

        /// <summary>
        /// Creates one IfcMapConversion per project context that can act as a coordinate reference
        /// system source, linking that context to the given CRS. With no such contexts nothing is
        /// created. The conversions are not returned, and none of their offset, rotation or scale
        /// attributes are set here.
        /// </summary>
        internal static void CreateMapConversion(IfcStore ifcStore, IfcProject ifcProject, IfcCoordinateReferenceSystem CRS)
        {
            foreach (var item in ifcProject.RepresentationContexts)
            {
                // IfcGeometricRepresentationContext implements IfcCoordinateReferenceSystemSelect,
                // so this test picks the geometric contexts created when the project was
                // initialised.
                if (item is IfcCoordinateReferenceSystemSelect ifcACS)
                {
                    var mapConversion = ifcStore.Instances.New<IfcMapConversion>();
                    mapConversion.TargetCRS = CRS;
                    mapConversion.SourceCRS = ifcACS;
                }
            }
        }

        /// <summary>
        /// Same as the three-argument CreateCRS, but it also records the vertical datum.
        /// </summary>
        internal static IfcCoordinateReferenceSystem CreateCRS(IfcStore ifcStore, string name_UseEPSG, string description, string horizontalDatum, string verticalDatum)
        {
            var crs = ifcStore.Instances.New<IfcProjectedCRS>();
            crs.Name = name_UseEPSG;
            crs.Description = description;

            crs.GeodeticDatum = horizontalDatum;
            crs.VerticalDatum = verticalDatum;

            return crs;
        }

        /// <summary>
        /// Sets only TargetCRS. SourceCRS and the numeric conversion values are left to the caller
        /// through the returned instance.
        /// </summary>
        internal static IfcMapConversion CreateMapConversion(IfcStore ifcStore, IfcCoordinateReferenceSystem CRS)
        {
            var mapConversion = ifcStore.Instances.New<IfcMapConversion>();
            mapConversion.TargetCRS = CRS;

            return mapConversion;
        }

        /// <summary>
        /// Returns a bare site with no name, placement or place in the spatial tree; the caller
        /// adds these.
        /// </summary>
        internal static IfcSite CreateSite(IfcStore ifcStore)
        {
            var site = ifcStore.Instances.New<IfcSite>();

            return site;
        }

        /// <summary>
        /// The building gets only its name; placement and aggregation under a site are done by the
        /// caller.
        /// </summary>
        internal static IfcBuilding CreateBuilding(IfcStore ifcStore, string buildingName)
        {
            var ifcBuilding = ifcStore.Instances.New<IfcBuilding>(p => p.Name = buildingName);

            return ifcBuilding;
        }

        /// <summary>
        /// Only the name is set. No relationship is created here, so the storey joins the spatial
        /// tree only through a relationship made elsewhere, such as one from
        /// CreateIfcRelAggregates.
        /// </summary>
        internal static IfcBuildingStorey CreateBuildingStorey(IfcStore ifcStore, IfcBuilding ifcBuilding, string storeyName)
        {
            // Create new building storey
            var ifcStorey = ifcStore.Instances.New<IfcBuildingStorey>();
            ifcStorey.Name = storeyName;

            return ifcStorey;
        }

        /// <summary>
        /// Puts the given spatial element into RelatedBuildings; RelatingSystem stays unset for the
        /// caller, for example the system returned by CreateSystem.
        /// </summary>
        internal static IfcRelServicesBuildings CreateServicesBuildingsRel(IfcStore ifcStore, IfcSpatialElement ifcSpatialElement)
        {
            var ifcServicesBuildingsRel = ifcStore.Instances.New<IfcRelServicesBuildings>();
            ifcServicesBuildingsRel.RelatedBuildings.Add(ifcSpatialElement);

            return ifcServicesBuildingsRel;
        }

        /// <summary>
        /// Returns a containment relationship whose RelatedElements is still empty; elements added
        /// to it become contained in the building.
        /// </summary>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBuilding ifcBuilding)
        {
            var ifcRelationship = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(
                        p =>
                        {
                            p.RelatingStructure = ifcBuilding;
                        });

            return ifcRelationship;
        }

        /// <summary>
        /// Storey variant of the overload above; elements added to the returned relationship are
        /// contained in the storey.
        /// </summary>
        internal static IfcRelContainedInSpatialStructure CreateSpatialStructureRel(IfcStore ifcStore, IfcBuildingStorey ifcStorey)
        {
            var ifcRelationship = ifcStore.Instances.New<IfcRelContainedInSpatialStructure>(
                        p =>
                        {
                            p.RelatingStructure = ifcStorey;
                        });

            return ifcRelationship;
        }

        /// <summary>
        /// Creates a placement at (X, Y, Z) with Z as the fixed up axis and a rotation of alpha
        /// about Z. Math.Cos and Math.Sin take radians, so alpha must be in radians. Example: alpha
        /// = π/2 gives RefDirection (≈0, 1, 0), so the local X axis points along world Y. With the
        /// default alpha of 0, RefDirection is (1, 0, 0).
        /// </summary>
        internal static IfcLocalPlacement CreateLocalPlacement(IfcStore ifcStore, double X, double Y, double Z, double alpha = 0, IfcLocalPlacement relativePlacement = null)
        {
            IfcCartesianPoint ifcStartPoint = ifcStore.Instances.New<IfcCartesianPoint>();
            ifcStartPoint.SetXYZ(X, Y, Z);

            IfcLocalPlacement ifcLocalPlacement = ifcStore.Instances.New<IfcLocalPlacement>();

            IfcAxis2Placement3D ifcAxis2Placement3D = ifcStore.Instances.New<IfcAxis2Placement3D>();

            ifcAxis2Placement3D.Location = ifcStartPoint;

            ifcAxis2Placement3D.RefDirection = ifcStore.Instances.New<IfcDirection>();
            ifcAxis2Placement3D.RefDirection.SetXYZ(Math.Cos(alpha), Math.Sin(alpha), 0);

            ifcAxis2Placement3D.Axis = ifcStore.Instances.New<IfcDirection>();
            ifcAxis2Placement3D.Axis.SetXYZ(0, 0, 1);

            ifcLocalPlacement.RelativePlacement = ifcAxis2Placement3D;

            // Without a relative placement the location is absolute; with one, X, Y, Z and alpha
            // are read in that parent placement's frame.
            if (!(relativePlacement is null))
            { ifcLocalPlacement.PlacementRelTo = relativePlacement; }

            return ifcLocalPlacement;
        }

        /// <summary>
        /// Creates one building element from a type name matched without regard to case, for
        /// example "IfcWall" or "IFCWALL". The predefined-type text is turned into the element's
        /// enum through the matching converter in Common.IFCPredefinedTypesEnums4. Any type name
        /// not listed gives an IfcBuildingElementProxy with no predefined type set. The type must
        /// not be null, because ToLower is called on it.
        /// </summary>
        internal static IfcElement CreateIFCElement(IfcStore ifcStore, string type, string predefinedType, string elementName = "")
        {
            type = type.ToLower();

            IfcElement ifcElement = null;

            // Exact, case-sensitive comparison. Only the string "Not_defined" skips the converter;
            // any other spelling, including "NOT_DEFINED", is passed to it.
            bool isPredefinedType = predefinedType != "Not_defined";

            switch (type)
            {
                case "ifcbuildingelementproxy":
                    var ifcBuildingElementProxy = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    if (isPredefinedType)
                    { ifcBuildingElementProxy.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcBuildingElementProxyTypeEnum4(predefinedType); }
                    ifcElement = ifcBuildingElementProxy;
                    break;
                case "ifccovering":
                    IfcCovering ifcCovering = ifcStore.Instances.New<IfcCovering>();
                    if (isPredefinedType)
                    { ifcCovering.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcCoveringTypeEnum4(predefinedType); }
                    ifcElement = ifcCovering;
                    break;
                case "ifcbeam":
                    IfcBeam ifcBeam = ifcStore.Instances.New<IfcBeam>();
                    if (isPredefinedType)
                    { ifcBeam.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcBeamTypeEnum4(predefinedType); }
                    ifcElement = ifcBeam;
                    break;
                case "ifccolumn":
                    IfcColumn ifcColumn = ifcStore.Instances.New<IfcColumn>();
                    if (isPredefinedType)
                    { ifcColumn.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcColumnTypeEnum4(predefinedType); }
                    ifcElement = ifcColumn;
                    break;
                case "ifccurtainwall":
                    IfcCurtainWall ifcCurtainWall = ifcStore.Instances.New<IfcCurtainWall>();
                    if (isPredefinedType)
                    { ifcCurtainWall.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcCurtainWallTypeEnum4(predefinedType); }
                    ifcElement = ifcCurtainWall;
                    break;
                case "ifcdoor":
                    IfcDoor ifcDoor = ifcStore.Instances.New<IfcDoor>();
                    if (isPredefinedType)
                    { ifcDoor.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcDoorTypeEnum4(predefinedType); }
                    ifcElement = ifcDoor;
                    break;
                case "ifcmember":
                    IfcMember ifcMember = ifcStore.Instances.New<IfcMember>();
                    if (isPredefinedType)
                    { ifcMember.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcMemberTypeEnum4(predefinedType); }
                    ifcElement = ifcMember;
                    break;
                case "ifcplate":
                    IfcPlate ifcPlate = ifcStore.Instances.New<IfcPlate>();
                    if (isPredefinedType)
                    { ifcPlate.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcPlateTypeEnum4(predefinedType); }
                    ifcElement = ifcPlate;
                    break;
                case "ifcrailing":
                    IfcRailing ifcRailing = ifcStore.Instances.New<IfcRailing>();
                    if (isPredefinedType)
                    { ifcRailing.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcRailingTypeEnum4(predefinedType); }
                    ifcElement = ifcRailing;
                    break;
                case "ifcramp":
                    IfcRamp ifcRamp = ifcStore.Instances.New<IfcRamp>();
                    if (isPredefinedType)
                    { ifcRamp.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcRampTypeEnum4(predefinedType); }
                    ifcElement = ifcRamp;
                    break;
                case "ifcrampflight":
                    IfcRampFlight ifcRampFlight = ifcStore.Instances.New<IfcRampFlight>();
                    if (isPredefinedType)
                    { ifcRampFlight.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcRampFlightTypeEnum4(predefinedType); }
                    ifcElement = ifcRampFlight;
                    break;
                case "ifcroof":
                    IfcRoof ifcRoof = ifcStore.Instances.New<IfcRoof>();
                    if (isPredefinedType)
                    { ifcRoof.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcRoofTypeEnum4(predefinedType); }
                    ifcElement = ifcRoof;
                    break;
                case "ifcslab":
                    IfcSlab ifcSlab = ifcStore.Instances.New<IfcSlab>();
                    if (isPredefinedType)
                    { ifcSlab.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcSlabTypeEnum4(predefinedType); }
                    ifcElement = ifcSlab;
                    break;
                case "ifcstair":
                    IfcStair ifcStair = ifcStore.Instances.New<IfcStair>();
                    if (isPredefinedType)
                    { ifcStair.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcStairTypeEnum4(predefinedType); }
                    ifcElement = ifcStair;
                    break;
                case "ifcstairflight":
                    IfcStairFlight ifcStairFlight = ifcStore.Instances.New<IfcStairFlight>();
                    if (isPredefinedType)
                    { ifcStairFlight.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcStairFlightTypeEnum4(predefinedType); }
                    ifcElement = ifcStairFlight;
                    break;
                case "ifcwall":
                    IfcWall ifcWall = ifcStore.Instances.New<IfcWall>();
                    if (isPredefinedType)
                    { ifcWall.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcWallTypeEnum4(predefinedType); }
                    ifcElement = ifcWall;
                    break;
                case "ifcwindow":
                    IfcWindow ifcWindow = ifcStore.Instances.New<IfcWindow>();
                    if (isPredefinedType)
                    { ifcWindow.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcWindowTypeEnum4(predefinedType); }
                    ifcElement = ifcWindow;
                    break;
                case "ifcfooting":
                    IfcFooting ifcFooting = ifcStore.Instances.New<IfcFooting>();
                    if (isPredefinedType)
                    { ifcFooting.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcFootingTypeEnum4(predefinedType); }
                    ifcElement = ifcFooting;
                    break;
                case "ifcpile":
                    IfcPile ifcPile = ifcStore.Instances.New<IfcPile>();
                    if (isPredefinedType)
                    { ifcPile.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcPileTypeEnum4(predefinedType); }
                    ifcElement = ifcPile;
                    break;
                case "ifcchimney":
                    IfcChimney ifcChimney = ifcStore.Instances.New<IfcChimney>();
                    if (isPredefinedType)
                    { ifcChimney.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcChimneyTypeEnum4(predefinedType); }
                    ifcElement = ifcChimney;
                    break;
                case "ifcshadingdevice":
                    IfcShadingDevice ifcShadingDevice = ifcStore.Instances.New<IfcShadingDevice>();
                    if (isPredefinedType)
                    { ifcShadingDevice.PredefinedType = EndPoints.Common.IFCPredefinedTypesEnums4.GetIfcShadingDeviceTypeEnum4(predefinedType); }
                    ifcElement = ifcShadingDevice;
                    break;
                // Unknown types fall back to a proxy, and predefinedType is ignored on this path.
                default:
                    var ifcProxy = ifcStore.Instances.New<IfcBuildingElementProxy>();
                    ifcElement = ifcProxy;
                    break;
            }

            // Every branch leaves ifcElement non-null, so the name is always set; the default
            // empty name is written as an empty string.
            ifcElement.Name = elementName;

            return ifcElement;
        }

        /// <summary>
        /// Returns an empty assembly; members are attached through
        /// ConnectElementsToElementAssembly.
        /// </summary>
        internal static IfcElementAssembly CreateIFCElementAssembly(IfcStore ifcStore)
        {
            var ifcElementAssembly = ifcStore.Instances.New<IfcElementAssembly>();

            return ifcElementAssembly;
        }

        /// <summary>
        /// Empty faceted brep; FillBuildingElementClosed sets its Outer shell.
        /// </summary>
        internal static IfcFacetedBrep CreateFacetedBrep(IfcStore ifcStore)
        {
            var brep = ifcStore.Instances.New<IfcFacetedBrep>();

            return brep;
        }

        /// <summary>
        /// Empty triangulated face set; GetTriangulatedFaceSet fills its coordinates and indices.
        /// </summary>
        internal static IfcTriangulatedFaceSet CreateTriangulatedFaceBrep(IfcStore ifcStore)
        {
            var triangulatedFaceSet = ifcStore.Instances.New<IfcTriangulatedFaceSet>();

            return triangulatedFaceSet;
        }

        /// <summary>
        /// The styled item's Item and Styles are assigned by the Fill methods.
        /// </summary>
        internal static IfcStyledItem CreateStyledItem(IfcStore ifcStore)
        {
            var styledItem = ifcStore.Instances.New<IfcStyledItem>();

            return styledItem;
        }

        /// <summary>
        /// Rendering style with no colour; the Fill methods set SurfaceColour only when a colour is
        /// given.
        /// </summary>
        internal static IfcSurfaceStyleRendering CreateSurfaceStyleRendering(IfcStore ifcStore)
        {
            var surfaceStyle = ifcStore.Instances.New<IfcSurfaceStyleRendering>();

            return surfaceStyle;
        }

        /// <summary>
        /// Returns an empty style assignment; the geometry Fill methods add the surface style to
        /// the styled item directly.
        /// </summary>
        internal static IfcPresentationStyleAssignment CreatePresentationStyleAssignment(IfcStore ifcStore)
        {
            var presentationStyleAssignment = ifcStore.Instances.New<IfcPresentationStyleAssignment>();

            return presentationStyleAssignment;
        }

        /// <summary>
        /// BOTH by default, so the style applies to both sides of each face.
        /// </summary>
        internal static IfcSurfaceStyle CreateSurfaceStyle(IfcStore ifcStore, IfcSurfaceSide surfaceSide = IfcSurfaceSide.BOTH)
        {
            var surfaceStyle = ifcStore.Instances.New<IfcSurfaceStyle>();
            surfaceStyle.Side = surfaceSide;

            return surfaceStyle;
        }

        /// <summary>
        /// The arguments come in green, blue, red order, not red, green, blue. Each channel on the
        /// 0–255 scale is divided by 255 to reach IFC's 0–1 range. Example: green 255, blue 128,
        /// red 0 gives 1.0, ≈0.502 and 0.0. Values are not clamped, so 300 becomes ≈1.176.
        /// </summary>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, double green, double blue, double red, string name = "Color")
        {
            var surfaceStyleRendering = ifcStore.Instances.New<IfcColourRgb>();
            surfaceStyleRendering.Name = name;
            surfaceStyleRendering.Green = Convert.ToDouble(green) / 255;
            surfaceStyleRendering.Blue = Convert.ToDouble(blue) / 255;
            surfaceStyleRendering.Red = Convert.ToDouble(red) / 255;

            return surfaceStyleRendering;
        }

        /// <summary>
        /// Takes the byte channels of a System.Drawing.Color, so each result lies within 0–1; the
        /// alpha channel is not used.
        /// </summary>
        internal static IfcColourRgb CreateColor(IfcStore ifcStore, System.Drawing.Color color, string name = "Color")
        {
            var surfaceStyleRendering = ifcStore.Instances.New<IfcColourRgb>();
            surfaceStyleRendering.Name = name;
            surfaceStyleRendering.Green = Convert.ToDouble(color.G) / 255;
            surfaceStyleRendering.Blue = Convert.ToDouble(color.B) / 255;
            surfaceStyleRendering.Red = Convert.ToDouble(color.R) / 255;

            return surfaceStyleRendering;
        }

        /// <summary>
        /// Returns a named layer with no items; the Fill methods add shape representations to
        /// AssignedItems when this layer is passed to them.
        /// </summary>
        internal static IfcPresentationLayerAssignment CreateLayer(IfcStore ifcStore, string name)
        {
            var layer = ifcStore.Instances.New<IfcPresentationLayerAssignment>();
            layer.Name = name;

            return layer;
        }

        /// <summary>
        /// Returns the assignment relationship rather than the group; the group is reached through
        /// RelatingGroup, and the caller adds members to RelatedObjects.
        /// </summary>
        internal static IfcRelAssignsToGroup CreateGroup(IfcStore ifcStore, string name)
        {
            var group = ifcStore.Instances.New<IfcGroup>();
            group.Name = name;

            var groupRelation = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            groupRelation.RelatingGroup = group;

            return groupRelation;
        }

        /// <summary>
        /// Like CreateGroup, but the group is an IfcBuildingSystem, which is also returned through
        /// the out parameter. A caller can then use it where a system is needed, such as
        /// RelatingSystem on a services-buildings relationship.
        /// </summary>
        internal static IfcRelAssignsToGroup CreateSystem(IfcStore ifcStore, string name, out IfcBuildingSystem ifcSystem)
        {
            ifcSystem = ifcStore.Instances.New<IfcBuildingSystem>();
            ifcSystem.Name = name;

            var groupRelation = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            groupRelation.RelatingGroup = ifcSystem;

            return groupRelation;
        }

        /// <summary>
        /// Zone counterpart of CreateGroup; the zone is reachable only through RelatingGroup of the
        /// returned relationship.
        /// </summary>
        internal static IfcRelAssignsToGroup CreateZone(IfcStore ifcStore, string name)
        {
            var zone = ifcStore.Instances.New<IfcZone>();
            zone.Name = name;

            var zoneRelation = ifcStore.Instances.New<IfcRelAssignsToGroup>();
            zoneRelation.RelatingGroup = zone;

            return zoneRelation;
        }

        /// <summary>
        /// Without a name argument the material is called "Not defined".
        /// </summary>
        internal static IfcMaterial CreateMaterial(IfcStore ifcStore, string name = "Not defined")
        {
            var material = ifcStore.Instances.New<IfcMaterial>();
            material.Name = name;

            return material;
        }

        /// <summary>
        /// Empty association; the caller sets the material and the related objects.
        /// </summary>
        internal static IfcRelAssociatesMaterial CreateMaterialRel(IfcStore ifcStore)
        {
            var rel = ifcStore.Instances.New<IfcRelAssociatesMaterial>();

            return rel;
        }

        /// <summary>
        /// Brep body representation for faceted breps. The context is the first
        /// IfcGeometricRepresentationContext the store returns; if the store has none,
        /// ContextOfItems stays null.
        /// </summary>
        internal static IfcShapeRepresentation CreateShapeRepresentationBrep(IfcStore ifcStore)
        {
            var shape = ifcStore.Instances.New<IfcShapeRepresentation>();
            var context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();

            shape.ContextOfItems = context;
            shape.RepresentationType = "Brep";
            shape.RepresentationIdentifier = "Body";

            return shape;
        }

        /// <summary>
        /// Surface-model body representation used for open shells; the context lookup is the same
        /// as in the Brep version.
        /// </summary>
        internal static IfcShapeRepresentation CreateShapeRepresentationSurface(IfcStore ifcStore)
        {
            var shape = ifcStore.Instances.New<IfcShapeRepresentation>();
            var context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();

            shape.ContextOfItems = context;
            shape.RepresentationType = "SurfaceModel";
            shape.RepresentationIdentifier = "Body";

            return shape;
        }

        /// <summary>
        /// Tessellation body representation used for triangulated face sets; the context lookup is
        /// the same as in the Brep version.
        /// </summary>
        internal static IfcShapeRepresentation CreateShapeRepresentationTesselatoin(IfcStore ifcStore)
        {
            var shape = ifcStore.Instances.New<IfcShapeRepresentation>();
            var context = ifcStore.Instances.OfType<IfcGeometricRepresentationContext>().FirstOrDefault();

            shape.ContextOfItems = context;
            shape.RepresentationType = "Tessellation";
            shape.RepresentationIdentifier = "Body";

            return shape;
        }

        /// <summary>
        /// Container that the Fill methods assign as an element's Representation.
        /// </summary>
        internal static IfcProductDefinitionShape CreateProductDefinitionShape(IfcStore ifcStore)
        {
            var pDShape = ifcStore.Instances.New<IfcProductDefinitionShape>();

            return pDShape;
        }

        /// <summary>
        /// Empty closed shell; faces from GetFaceList belong in its CfsFaces.
        /// </summary>
        internal static IfcClosedShell CreateClosedShell(IfcStore ifcStore)
        {
            var closedShell = ifcStore.Instances.New<IfcClosedShell>();

            return closedShell;
        }

        /// <summary>
        /// Empty open shell, used when the geometry is not a closed volume.
        /// </summary>
        internal static IfcOpenShell CreateOpenShell(IfcStore ifcStore)
        {
            var openShell = ifcStore.Instances.New<IfcOpenShell>();

            return openShell;
        }

        /// <summary>
        /// Each call creates a new point entity, even for coordinates already in the store;
        /// GetFaceList avoids duplicates by reusing points.
        /// </summary>
        internal static IfcCartesianPoint CreatePoint(IfcStore ifcStore, double X, double Y, double Z)
        {
            var point = ifcStore.Instances.New<IfcCartesianPoint>(p => p.SetXYZ(X, Y, Z));

            return point;
        }

        /// <summary>
        /// The order of the points defines the loop boundary and its orientation, and the same
        /// point instance may appear in several loops.
        /// </summary>
        internal static IfcPolyLoop CreatePolyloop(IfcStore ifcStore, IEnumerable<IfcCartesianPoint> points)
        {
            var polyLoop = ifcStore.Instances.New<IfcPolyLoop>(p => p.Polygon.AddRange(points));

            return polyLoop;
        }

        /// <summary>
        /// Wraps the loop as an outer boundary; no inner boundaries (holes) are made anywhere here.
        /// </summary>
        internal static IfcFaceOuterBound CreateFaceOuterBound(IfcStore ifcStore, IfcPolyLoop polyloop)
        {
            var faceOuterBound = ifcStore.Instances.New<IfcFaceOuterBound>(p => p.Bound = polyloop);

            return faceOuterBound;
        }

        /// <summary>
        /// Each face built this way has exactly one boundary, the given outer bound.
        /// </summary>
        internal static IfcFace CreateFace(IfcStore ifcStore, IfcFaceOuterBound outerBound)
        {
            var face = ifcStore.Instances.New<IfcFace>(p => p.Bounds.Add(outerBound));

            return face;
        }

        /// <summary>
        /// Wires a closed-volume body onto the element and returns the empty closed shell for the
        /// caller to fill with faces. The chain runs element → product definition shape → Brep
        /// representation → faceted brep → closed shell. A styled item points at the brep and
        /// carries a surface style holding the rendering. The element is passed by ref, but only
        /// its Representation property is written.
        /// </summary>
        internal static IfcClosedShell FillBuildingElementClosed(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            IfcClosedShell ifcClosedshell = CreateClosedShell(ifcStore);

            IfcShapeRepresentation ifcShapeRepresentationBrep = CreateShapeRepresentationBrep(ifcStore);

            IfcProductDefinitionShape ifcpProductDefinitionShape = CreateProductDefinitionShape(ifcStore);

            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);

            IfcSurfaceStyleRendering surfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);

            IfcSurfaceStyle surfaceStyle = CreateSurfaceStyle(ifcStore);

            IfcFacetedBrep ifcFacetedBrep = CreateFacetedBrep(ifcStore);
            // The shell returned at the end is this Outer shell, so faces added to it later become
            // the brep's geometry.
            ifcFacetedBrep.Outer = ifcClosedshell;

            ifcShapeRepresentationBrep.Items.Add(ifcFacetedBrep);
            // Styling the brep item means the colour set below applies to all of its faces.
            ifcStyledItem.Item = ifcFacetedBrep;

            ifcpProductDefinitionShape.Representations.Add(ifcShapeRepresentationBrep);

            // Replaces any representation the element already had.
            buildingElement.Representation = ifcpProductDefinitionShape;

            surfaceStyle.Styles.Add(surfaceStyleRendering);
            ifcStyledItem.Styles.Add(surfaceStyle);

            // A null layer leaves the representation on no layer.
            if (!(layer is null))
            {
                layer.AssignedItems.Add(ifcShapeRepresentationBrep);
            }

            // With a null colour, the rendering style stays in place but has no surface colour.
            if (!(color is null))
            {
                surfaceStyleRendering.SurfaceColour = color;
            }

            return ifcClosedshell;
        }

        /// <summary>
        /// Open-surface counterpart of FillBuildingElementClosed. The chain ends in a shell-based
        /// surface model whose boundary is the returned open shell, under a "SurfaceModel"
        /// representation. Layer and colour are handled the same way.
        /// </summary>
        internal static IfcOpenShell FillBuildingElementOpen(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            IfcOpenShell ifcOpenShell = CreateOpenShell(ifcStore);

            IfcShapeRepresentation ifcShapeRepresentationSurface = CreateShapeRepresentationSurface(ifcStore);

            IfcProductDefinitionShape ifcpProductDefinitionShape = CreateProductDefinitionShape(ifcStore);

            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);

            IfcSurfaceStyleRendering surfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);

            IfcSurfaceStyle surfaceStyle = CreateSurfaceStyle(ifcStore);

            var ifcShellBasedSurfaceModel = ifcStore.Instances.New<IfcShellBasedSurfaceModel>();

            ifcShapeRepresentationSurface.Items.Add(ifcShellBasedSurfaceModel);
            ifcStyledItem.Item = ifcShellBasedSurfaceModel;

            // The shell is added as the model's only boundary; faces added to it later appear in
            // this surface model.
            ifcShellBasedSurfaceModel.SbsmBoundary.Add(ifcOpenShell);

            ifcpProductDefinitionShape.Representations.Add(ifcShapeRepresentationSurface);

            // As in the closed variant, this overwrites any representation set before.
            buildingElement.Representation = ifcpProductDefinitionShape;

            surfaceStyle.Styles.Add(surfaceStyleRendering);
            ifcStyledItem.Styles.Add(surfaceStyle);

            if (!(layer is null))
            {
                layer.AssignedItems.Add(ifcShapeRepresentationSurface);
            }

            if (!(color is null))
            {
                surfaceStyleRendering.SurfaceColour = color;
            }

            return ifcOpenShell;
        }

        /// <summary>
        /// Tessellated counterpart of the Fill methods: attaches an empty triangulated face set
        /// under a "Tessellation" representation, with the same styling, layer and colour handling.
        /// Returns the face set for GetTriangulatedFaceSet to fill.
        /// </summary>
        internal static IfcTriangulatedFaceSet FillBuildingElementTessellation(IfcStore ifcStore, ref IfcElement buildingElement, IfcPresentationLayerAssignment layer, IfcColourRgb color)
        {
            IfcShapeRepresentation ifcShapeRepresentationTesselatoin = CreateShapeRepresentationTesselatoin(ifcStore);

            IfcProductDefinitionShape ifcpProductDefinitionShape = CreateProductDefinitionShape(ifcStore);

            IfcStyledItem ifcStyledItem = CreateStyledItem(ifcStore);

            IfcSurfaceStyleRendering surfaceStyleRendering = CreateSurfaceStyleRendering(ifcStore);

            IfcSurfaceStyle surfaceStyle = CreateSurfaceStyle(ifcStore);

            IfcTriangulatedFaceSet ifcTriangulatedFaceSet = CreateTriangulatedFaceBrep(ifcStore);

            ifcShapeRepresentationTesselatoin.Items.Add(ifcTriangulatedFaceSet);
            ifcStyledItem.Item = ifcTriangulatedFaceSet;

            ifcpProductDefinitionShape.Representations.Add(ifcShapeRepresentationTesselatoin);

            buildingElement.Representation = ifcpProductDefinitionShape;

            surfaceStyle.Styles.Add(surfaceStyleRendering);
            ifcStyledItem.Styles.Add(surfaceStyle);

            if (!(layer is null))
            {
                layer.AssignedItems.Add(ifcShapeRepresentationTesselatoin);
            }

            if (!(color is null))
            {
                surfaceStyleRendering.SurfaceColour = color;
            }

            return ifcTriangulatedFaceSet;
        }

        /// <summary>
        /// Turns polygons, each given as a sequence of [x, y, z] arrays, into IfcFaces that share
        /// one IfcCartesianPoint per distinct coordinate triple. Identity is exact double equality
        /// across all faces. Example: (0,0,0),(1,0,0),(0,1,0) then (1,0,0),(1,1,0),(0,1,0) gives
        /// indices 0,1,2 then 1,3,2, so four points are created for six corners. The faces are
        /// returned and not attached to any shell here.
        /// </summary>
        internal static List<IfcFace> GetFaceList(IfcStore ifcStore, IEnumerable<IEnumerable<double[]>> coordinates)
        {
            // Together these three maps hold the stored triples, indexed by point number;
            // CheckIfPointExist reads and extends them.
            Dictionary<int, double> pointXs = new Dictionary<int, double>();
            Dictionary<int, double> pointYs = new Dictionary<int, double>();
            Dictionary<int, double> pointZs = new Dictionary<int, double>();

            // Maps the same point number to the created IfcCartesianPoint, so a matching index can
            // be turned back into the shared entity.
            Dictionary<int, IfcCartesianPoint> points = new Dictionary<int, IfcCartesianPoint>();

            int currentPointIndex = 0;

            List<IfcFace> faceList = new List<IfcFace>();

            foreach (var item in coordinates)
            {
                var pointList = new List<IfcCartesianPoint>();

                foreach (double[] pointCoordiantes in item)
                {
                    int pointIndex;
                    // When the triple is new, CheckIfPointExist has already recorded it and
                    // returns its freshly assigned index, so only the entity still has to be
                    // created.
                    if (CheckIfPointExist(pointCoordiantes, pointXs, pointYs, pointZs, out pointIndex, ref currentPointIndex))
                    {
                        pointList.Add(points[pointIndex]);
                    }
                    else
                    {
                        // Only the first three entries of each coordinate array are read; an array
                        // with fewer than three entries throws.
                        points.Add(pointIndex, CreatePoint(ifcStore, pointCoordiantes[0], pointCoordiantes[1], pointCoordiantes[2]));
                        pointList.Add(points[pointIndex]);
                    }
                }
                // Corners keep their input order in the loop, so the input order sets the winding
                // of the face.
                var polyLoop = CreatePolyloop(ifcStore, pointList);
                var faceOuterBound = CreateFaceOuterBound(ifcStore, polyLoop);
                faceList.Add(CreateFace(ifcStore, faceOuterBound));
            }

            return faceList;
        }

        /// <summary>
        /// Finds whether an [x, y, z] triple was seen before. It returns true with the stored index
        /// on a match. Otherwise it records the triple under currentPointIndex, advances that
        /// counter and returns false with the new index. Comparisons are exact double equality, so
        /// 0.1+0.2 and 0.3 count as different. Each lookup scans all stored values, so work grows
        /// with the number of distinct points.
        /// </summary>
        internal static bool CheckIfPointExist(double[] pointCoordiantes, Dictionary<int, double> pointXs, Dictionary<int, double> pointYs, Dictionary<int, double> pointZs, out int index, ref int currentPointIndex)
        {
            index = -1;

            // The non-short-circuit & checks all three axes; if any coordinate value was never
            // stored, the point must be new.
            if (pointXs.ContainsValue(pointCoordiantes[0]) & pointYs.ContainsValue(pointCoordiantes[1]) & pointZs.ContainsValue(pointCoordiantes[2]))
            {
                // Each list holds the point numbers whose coordinate on that axis equals the
                // query, for example x = 1 matching points 1 and 5.
                var xKeys = pointXs.Where(pair => pair.Value == pointCoordiantes[0]).Select(pair => pair.Key).ToList();
                var yKeys = pointYs.Where(pair => pair.Value == pointCoordiantes[1]).Select(pair => pair.Key).ToList();
                var zKeys = pointZs.Where(pair => pair.Value == pointCoordiantes[2]).Select(pair => pair.Key).ToList();

                List<List<int>> coordinates = new List<List<int>> { xKeys, yKeys, zKeys };

                // Keeps the point numbers found in all three lists. Example: stored 0:(0,0,0),
                // 1:(1,0,0), 2:(0,1,0) and query (1,1,0) give x → [1], y → [2], z → [0,1,2], so
                // the intersection is empty.
                var overlapIndex = coordinates.SelectMany(x => x).Distinct().Where(x => coordinates.Select(y => y.Contains(x) ? 1 : 0).Sum() == coordinates.Count).ToList();

                // Each value is present on its own axis, but no single point has all three, so
                // this is a new combination and is recorded like a new point.
                if (overlapIndex.Count == 0)
                {
                    pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                    pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                    pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                    index = currentPointIndex;
                    currentPointIndex += 1;
                    return false;
                }
                else if (overlapIndex.Count == 1)
                {
                    index = overlapIndex[0];
                    return true;
                }

                return false;
            }
            else
            {
                pointXs.Add(currentPointIndex, pointCoordiantes[0]);
                pointYs.Add(currentPointIndex, pointCoordiantes[1]);
                pointZs.Add(currentPointIndex, pointCoordiantes[2]);
                index = currentPointIndex;
                currentPointIndex += 1;
                return false;
            }
        }

        /// <summary>
        /// Fills a triangulated face set from a vertex list and 0-based face index arrays. Vertex k
        /// becomes row k of CoordList. Indices are shifted by +1 because IFC index lists count from
        /// 1. A four-entry face is split into the triangles (0,1,2) and (2,3,0); every other face
        /// uses only its first three indices. The counter i tracks the next output row, so a quad
        /// takes two rows and a triangle one.
        /// </summary>
        internal static void GetTriangulatedFaceSet(IfcStore ifcStore, IfcTriangulatedFaceSet triangulatedFaceSet, IEnumerable<double[]> coordinates, IEnumerable<int[]> facesVertices)
        {
            IfcCartesianPointList3D ifcCartesianPointList3D = ifcStore.Instances.New<IfcCartesianPointList3D>();

            int i = 1;
            foreach (double[] pointCoordinates in coordinates)
            {
                // Each row receives the point's x, y and z as length measures; any values past the
                // third are dropped.
                ifcCartesianPointList3D.CoordList.GetAt(i - 1).AddRange(new double[] { pointCoordinates[0], pointCoordinates[1], pointCoordinates[2] }
                    .Select(y => new IfcLengthMeasure(y)));

                i += 1;
            }
            i = 1;

            foreach (int[] facesVertex in facesVertices)
            {
                // Row i-1 of CoordIndex receives this face's first triangle.
                var faceSet = triangulatedFaceSet.CoordIndex.GetAt(i - 1);
                // Example: quad [0,1,2,3] at i = 1 writes (1,2,3) to row 0 and (3,4,1) to row 1,
                // and i moves on to 3. Both triangles follow the quad's 0→1→2→3 cycle, so they
                // keep its winding.
                if (facesVertex.Length == 4)
                {
                    var faceSet2 = triangulatedFaceSet.CoordIndex.GetAt(i);
                    faceSet.AddRange(new int[] { facesVertex[0] + 1, facesVertex[1] + 1, facesVertex[2] + 1 }
                                        .Select(y => new IfcPositiveInteger(y)));

                    faceSet2.AddRange(new int[] { facesVertex[2] + 1, facesVertex[3] + 1, facesVertex[0] + 1 }
                                    .Select(y => new IfcPositiveInteger(y)));

                    // This extra step, together with the one below, moves the counter past both
                    // rows a quad writes.
                    i += 1;
                }
                else
                {
                    faceSet.AddRange(new int[] { facesVertex[0] + 1, facesVertex[1] + 1, facesVertex[2] + 1 }
                                        .Select(y => new IfcPositiveInteger(y)));
                }

                i += 1;
            }

            // The point list is attached last, after both index lists are built.
            triangulatedFaceSet.Coordinates = ifcCartesianPointList3D;
        }

        /// <summary>
        /// The description is always the fixed text "Property set"; properties are added by the
        /// caller.
        /// </summary>
        internal static IfcPropertySet CreatePropertySet(IfcStore ifcStore, string name)
        {
            var ifcPropertySet = ifcStore.Instances.New<IfcPropertySet>();

            ifcPropertySet.Name = name;
            ifcPropertySet.Description = "Property set";

            return ifcPropertySet;
        }

        /// <summary>
        /// Creates a named single-value property and leaves typing of the raw text to GetValueType;
        /// conversion problems are added to messages and do not throw.
        /// </summary>
        internal static IfcPropertySingleValue CreateSingleValue(IfcStore ifcStore, string key, string value, string type, ref List<string> messages)
        {
            var ifcProperty = ifcStore.Instances.New<IfcPropertySingleValue>();
            ifcProperty.Name = key;
            ifcProperty.Description = "Single value";
            GetValueType(type, value, ifcProperty, ref messages);

            return ifcProperty;
        }

        /// <summary>
        /// Picks the IFC value type from a type name matched without regard to case and builds it
        /// from the raw text. Example: type "IfcReal" with value "2.5" gives an IfcReal. An unknown
        /// type name, or text the chosen type cannot parse (FormatException), stores the text as an
        /// IfcLabel, and the second case also adds a message. Only FormatException is caught here,
        /// so other exceptions from a constructor reach the caller.
        /// </summary>
        internal static void GetValueType(string type, string value, IfcPropertySingleValue ifcSingleValue, ref List<string> messages)
        {
            type = type.ToLower();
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
                        var splitValueC = value.Split(';');
                        try
                        {
                            var complexValue = splitValueC.Select(x => Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcComplexNumber(complexValue);
                        }
                        catch
                        {
                            messages.Add(string.Format("Incorrect UDA value type. {0} cannot be converted to list. Use string with ';' as separator", value));
                            ifcSingleValue.NominalValue = (IfcComplexNumber)default;
                        }
                        break;

                    case "ifcvolumemeasure":
                        ifcSingleValue.NominalValue = new IfcVolumeMeasure(value);
                        break;

                    case "ifcabsorbeddosemeasure":
                        ifcSingleValue.NominalValue = new IfcAbsorbedDoseMeasure(value);
                        break;

                    // Parts separated by ';' are read as doubles and truncated to whole numbers.
                    // Example: "10;30;15.9" gives [10, 30, 15].
                    case "ifccompoundplaneanglemeasure":
                        var splitValuePA = value.Split(';');
                        try
                        {
                            var compoundPlaneAngle = splitValuePA.Select(x => (long)Convert.ToDouble(x)).ToList();
                            ifcSingleValue.NominalValue = new IfcCompoundPlaneAngleMeasure(compoundPlaneAngle);
                        }
                        catch
                        {
                            messages.Add(string.Format("Incorrect UDA value type. {0} cannot be converted to list. Use string with ';' as separator", value));
                            ifcSingleValue.NominalValue = (IfcCompoundPlaneAngleMeasure)default;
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

                    // Type names not listed above are stored as an IfcLabel with the raw text and
                    // add no message.
                    default:
                        ifcSingleValue.NominalValue = new IfcLabel(value);
                        break;
                }
            }
            catch (FormatException)
            {
                messages.Add(string.Format("Incorrect UDA value type {0}. Value cannot be converted.", value));
                ifcSingleValue.NominalValue = new IfcLabel(value);
            }
        }

        /// <summary>
        /// Creates one defines-by-properties relationship per dictionary entry, each linking the
        /// element to that property set and named after the entry key. Example: key "Pset_Common"
        /// gives "Property set Pset_Common". An empty dictionary creates nothing, and calling this
        /// twice for the same element creates duplicate links.
        /// </summary>
        internal static void ConnectPSetToElement(IfcStore ifcStore, IfcElement ifcElement, Dictionary<string, IfcPropertySet> ifcPropertySets)
        {
            foreach (var item in ifcPropertySets)
            {
                IfcRelDefinesByProperties ifcPropertyRel = ifcStore.Instances.New<IfcRelDefinesByProperties>();
                ifcPropertyRel.Name = "Property set " + item.Key;
                ifcPropertyRel.Description = "Not_defined";
                ifcPropertyRel.RelatedObjects.Add(ifcElement);
                ifcPropertyRel.RelatingPropertyDefinition = item.Value;
            }
        }

        /// <summary>
        /// Makes one aggregation with the assembly as the whole and the listed elements as its
        /// parts, in list order. An empty list still creates the relationship, with no parts.
        /// </summary>
        internal static void ConnectElementsToElementAssembly(IfcStore ifcStore, List<IfcElement> ifcElement, IfcElementAssembly ifcElementAssembly)
        {
            IfcRelAggregates ifcRelAggregates = ifcStore.Instances.New<IfcRelAggregates>();
            ifcRelAggregates.RelatingObject = ifcElementAssembly;
            ifcRelAggregates.RelatedObjects.AddRange(ifcElement);
        }

        /// <summary>
        /// Returns an aggregation with only the whole set; the caller adds parts to RelatedObjects.
        /// Any object definition is accepted, so the same call serves project–site, site–building
        /// or building–storey links.
        /// </summary>
        internal static IfcRelAggregates CreateIfcRelAggregates(IfcStore ifcStore, IfcObjectDefinition relatingObject)
        {
            IfcRelAggregates ifcRelAggregates = ifcStore.Instances.New<IfcRelAggregates>();
            ifcRelAggregates.RelatingObject = relatingObject;

            return ifcRelAggregates;
        }
    }
}

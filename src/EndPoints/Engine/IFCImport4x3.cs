/*
 * Reads an IFC 4x3 model held in an xBIM IfcStore and turns it into Grasshopper and Rhino data.
 * The spatial tree is walked from projects to sites, facilities, facility parts and the products
 * they contain. Each element yields its name, material, class name, layers, colours and
 * representations, and property sets are flattened into parallel string lists. UnwrapGeometry
 * dispatches each representation on its RepresentationType text to builders that produce meshes
 * through the IFCImportGenerateGeometry helpers, sharing curve helpers for indexed poly curves,
 * trimmed lines and circles. Every method is static and builds fresh lists, and the world
 * transform from GetPlacementTransformation is computed separately and never applied inside
 * UnwrapGeometry.
 */
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4x3;
using Xbim.Ifc4x3.GeometricConstraintResource;
using Xbim.Ifc4x3.GeometricModelResource;
using Xbim.Ifc4x3.GeometryResource;
using Xbim.Ifc4x3.Kernel;
using Xbim.Ifc4x3.MaterialResource;
using Xbim.Ifc4x3.MeasureResource;
using Xbim.Ifc4x3.PortsAndWaterwaysDomain;
using Xbim.Ifc4x3.PresentationAppearanceResource;
using Xbim.Ifc4x3.PresentationOrganizationResource;
using Xbim.Ifc4x3.ProductExtension;
using Xbim.Ifc4x3.ProfileResource;
using Xbim.Ifc4x3.PropertyResource;
using Xbim.Ifc4x3.ProxyResource;
using Xbim.Ifc4x3.RailDomain;
using Xbim.Ifc4x3.RepresentationResource;
using Xbim.Ifc4x3.RoadDomain;
using Xbim.Ifc4x3.TopologyResource;

namespace EndPoints.Engine
{
    internal static partial class IFCImport4x3
    {
        /// <summary>
        /// Renders the store's SchemaVersion enum value as text, so the result is the enum member
        /// name.
        /// </summary>
        internal static string GetIFCVersion(IfcStore ifcStore)
        {
            return ifcStore.SchemaVersion.ToString();
        }

        #region Project

        /// <summary>
        /// Enumerates every IfcProject instance in the store lazily; nothing is cached, so each
        /// call queries the instance collection again.
        /// </summary>
        internal static IEnumerator<IfcProject> GetProjects(IfcStore ifcStore)
        {
            return ifcStore.Instances.OfType<IfcProject>().GetEnumerator();
        } 

        #endregion

        #region Site

        /// <summary>
        /// Yields the project's sites, not facilities, and does the same as GetSites: each entry of
        /// project.Sites passes through an as cast, so an entry that is not an IfcSite would appear
        /// as null instead of being skipped.
        /// </summary>
        internal static IEnumerator<IfcSite> GetFacilities(IfcProject project)
        {
            return project.Sites.Select(p => (p as IfcSite)).GetEnumerator();
        }

        /// <summary>
        /// Same enumeration as the IfcProject overload of GetFacilities; the Select is lazy, so
        /// each cast runs only as the caller advances the enumerator.
        /// </summary>
        internal static IEnumerator<IfcSite> GetSites(IfcProject project)
        {
            return project.Sites.Select(p => (p as IfcSite)).GetEnumerator();
        }

        #endregion

        #region Facility

        /// <summary>
        /// Lists every IfcFacility in the whole store wherever it sits in the spatial tree, so
        /// buildings, roads, railways, bridges and marine facilities all appear here as IFC 4x3
        /// subtypes.
        /// </summary>
        internal static IEnumerator<IfcFacility> GetFacilities(IfcStore ifcStore)
        {
            return ifcStore.Instances.OfType<IfcFacility>().GetEnumerator();
        }

        /// <summary>
        /// Collects the facilities a site aggregates: each aggregation relation in IsDecomposedBy
        /// is opened and only related objects that are IfcFacility are kept, so nested sites and
        /// other objects in the same relation are skipped. The result is a snapshot list, so later
        /// model changes do not alter what the returned enumerator yields.
        /// </summary>
        internal static IEnumerator<IfcFacility> GetFacilities(IfcSite site)
        {
            List<IfcFacility> facilities = new List<IfcFacility>();

            foreach (var item in site.IsDecomposedBy)
            {
                foreach (var f in item.RelatedObjects)
                {
                    if ((f as IfcFacility) != null)
                    {
                        facilities.Add(f as IfcFacility);
                    }
                }
            }

            return facilities.GetEnumerator();
        }

        /// <summary>
        /// Maps the facility's concrete class to predefined type text. A building gives an empty
        /// string, the four infrastructure classes delegate to GetPredefinedTypeValue, and any
        /// other IfcFacility subtype gives null, so callers can tell a building (empty) from an
        /// unrecognised facility (null). The branches test disjoint subclasses, so their order does
        /// not change the result.
        /// </summary>
        internal static string GetFacilityPredefinedType(IfcFacility facility)
        {
            if ((facility as IfcBuilding) != null)
            {
                return string.Empty;
            }
            else if ((facility as IfcRoad) != null)
            {
                return (facility as IfcRoad).GetPredefinedTypeValue();
            }
            else if ((facility as IfcRailway) != null)
            {
                return (facility as IfcRailway).GetPredefinedTypeValue();
            }
            else if ((facility as IfcBridge) != null)
            {
                return (facility as IfcBridge).GetPredefinedTypeValue();
            }
            else if ((facility as IfcMarineFacility) != null)
            {
                return (facility as IfcMarineFacility).GetPredefinedTypeValue();
            }

            return null;
        }
        #endregion

        #region FacilityPart

        /// <summary>
        /// Same aggregation walk as GetFacilities(IfcSite), one level down: the facility's
        /// IsDecomposedBy relations are scanned and only IfcFacilityPart objects are kept.
        /// </summary>
        internal static IEnumerator<IfcFacilityPart> GetFacilityParts(IfcFacility facility)
        {
            List<IfcFacilityPart> facilitiesParts = new List<IfcFacilityPart>();

            foreach (var item in facility.IsDecomposedBy)
            {
                foreach (var f in item.RelatedObjects)
                {
                    if ((f as IfcFacilityPart) != null)
                    {
                        facilitiesParts.Add(f as IfcFacilityPart);
                    }
                }
            }

            return facilitiesParts.GetEnumerator();
        }

        #endregion

        #region IfcElements

        /// <summary>
        /// Gathers products placed directly in the site through spatial containment
        /// (ContainsElements), not through aggregation. Every related product is kept whatever its
        /// subtype, and products inside facilities below the site are not included because only the
        /// site's own relations are read.
        /// </summary>
        internal static IEnumerator<IfcProduct> GetSiteElements(IfcSite site)
        {
            List<IfcProduct> buildingElements = new List<IfcProduct>();

            foreach (var item in site.ContainsElements)
            {
                foreach (var e in item.RelatedElements)
                {
                    buildingElements.Add(e);
                }
            }

            return buildingElements.GetEnumerator();
        }

        /// <summary>
        /// Facility-level version of the same containment walk; nothing is de-duplicated across
        /// relations, so a product listed by two relations would appear twice.
        /// </summary>
        internal static IEnumerator<IfcProduct> GetFacilityElements(IfcFacility facility)
        {
            List<IfcProduct> buildingElements = new List<IfcProduct>();

            foreach (var item in facility.ContainsElements)
            {
                foreach (var e in item.RelatedElements)
                {
                    buildingElements.Add(e);
                }
            }

            return buildingElements.GetEnumerator();
        }

        /// <summary>
        /// Facility-part version of the containment walk; the enumerator runs over a fresh list, so
        /// it can be consumed once and then discarded.
        /// </summary>
        internal static IEnumerator<IfcProduct> GetFacilityPartElements(IfcFacilityPart facilityPart)
        {
            List<IfcProduct> buildingElements = new List<IfcProduct>();

            foreach (var item in facilityPart.ContainsElements)
            {
                foreach (var e in item.RelatedElements)
                {
                    buildingElements.Add(e);
                }
            }

            return buildingElements.GetEnumerator();
        }

        #endregion

        #region Element - Geometry

        /// <summary>
        /// Pulls display metadata and representations from an element in one pass. Name,
        /// description and the runtime class name (for example IfcWall) come straight from the
        /// element, and material is filled only when the associated material is a single
        /// IfcMaterial, so material sets, layer sets and profile sets give null. Layer names and
        /// colours pile up across all representations into flat lists, so their counts need not
        /// match the representation count.
        /// </summary>
        internal static IEnumerator<IfcRepresentation> UnwrapElement(IfcElement ifcBuildingElement, out string name, out string material, out string description, out string type, out List<GH_Colour> color, out List<string> layer)
        {
            name = ifcBuildingElement.Name;
            material = (ifcBuildingElement.Material as IfcMaterial)?.Name;
            description = ifcBuildingElement.Description;
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name;

            layer = new List<string>();
            color = new List<GH_Colour>();

            IfcProductRepresentation productRepresentation = ifcBuildingElement.Representation;
            // Every out parameter is already assigned above, so this early return leaves empty
            // layer and colour lists and hands back null, which callers must check before
            // enumerating.
            if (productRepresentation == null) return null;

            foreach (var representation in productRepresentation.Representations)
            {
                // Each presentation layer assigned to this representation adds its name; a
                // representation with no layer assignment adds nothing.
                layer.AddRange(representation.LayerAssignments.Select(p => p.Name.ToString()).ToList());

                // The colour search descends from each item through its styled items and their
                // styles to the surface style elements, and only IfcSurfaceStyleRendering elements
                // give a colour; plain shading or other style elements are passed over.
                foreach (var item in representation.Items)
                {
                    foreach (var styledItem in item.StyledByItem)
                    {
                        foreach (var surfaceStyle in styledItem.Styles)
                        {
                            foreach (var styles in surfaceStyle.SurfaceStyles)
                            {
                                foreach (var styleElement in styles.Styles)
                                {
                                    IfcSurfaceStyleRendering surfaceStyleRendering = styleElement as IfcSurfaceStyleRendering;

                                    if (surfaceStyleRendering != null)
                                    {
                                        // A missing surface colour, or a channel that lands
                                        // outside 0–255, makes the conversion or Color.FromArgb
                                        // throw; the exception is swallowed, so one bad style only
                                        // loses its own colour.
                                        try
                                        {
                                            // Alpha is one minus transparency scaled to 0–255, and
                                            // each channel is its 0–1 ratio times 255, rounded by
                                            // Convert.ToInt32 with halves going to even. Example:
                                            // transparency 0.25 and red 0.5 give alpha 191 (from
                                            // 191.25) and red 128 (from 127.5). A missing
                                            // transparency counts as 0, which gives an opaque 255.
                                            color.Add(new GH_Colour(Color.FromArgb(Convert.ToInt32((1 - (double)(surfaceStyleRendering.Transparency ?? 0)) * 255), Convert.ToInt32(surfaceStyleRendering.SurfaceColour.Red * 255), Convert.ToInt32(surfaceStyleRendering.SurfaceColour.Green * 255), Convert.ToInt32(surfaceStyleRendering.SurfaceColour.Blue * 255))));
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns an enumerator over the full representation list, so callers also get
            // representations that UnwrapGeometry later maps to null.
            return productRepresentation.Representations.GetEnumerator();
        }

        /// <summary>
        /// Type-object variant: fills the same name, material, description and class-name outputs
        /// as the element overload but reads no representation, layer or colour data, since it
        /// returns nothing.
        /// </summary>
        internal static void UnwrapElement(IfcTypeObject ifcBuildingElement, out string name, out string material, out string description, out string type)
        {
            name = ifcBuildingElement.Name;
            material = (ifcBuildingElement.Material as IfcMaterial)?.Name;
            description = ifcBuildingElement.Description;
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name;
        }

        #endregion

        #region Element - Assembly

        /// <summary>
        /// Collects an element assembly's parts by scanning every IfcRelAggregates in the store and
        /// keeping the IfcElement objects of each relation whose relating object is this assembly,
        /// so the cost grows with the number of aggregation relations in the model. Naming and
        /// material outputs follow UnwrapElement. Only layers are read from the assembly's own
        /// representation, and no colours are gathered.
        /// </summary>
        internal static IEnumerator<IfcElement> UnwrapAssembly(IfcStore ifcStore, IfcElementAssembly ifcElementAssembly, out string name, out string material, out string description, out string type, out List<string> layer)
        {
            name = ifcElementAssembly.Name;
            material = (ifcElementAssembly.Material as IfcMaterial)?.Name;
            description = ifcElementAssembly.Description;
            type = ifcElementAssembly.GetType().Name;

            layer = new List<string>();
            List<IfcElement> buildingElements = new List<IfcElement>();

            foreach (var item in ifcStore.Instances.OfType<IfcRelAggregates>())
            {
                // Only aggregation relations are searched, so parts attached through any other
                // relation kind, such as nesting, are not found.
                if (item.RelatingObject == ifcElementAssembly)
                {
                    foreach (var e in item.RelatedObjects)
                    {
                        IfcElement element = e as IfcElement;

                        if (element != null)
                        {
                            buildingElements.Add(element);
                        }
                    }
                }
            }

            IfcProductRepresentation productRepresentation = ifcElementAssembly.Representation;
            // Without a representation the layer list stays empty, but the parts gathered above
            // are still returned.
            if (productRepresentation == null) return buildingElements.GetEnumerator();

            foreach (var representation in productRepresentation.Representations)
            {
                layer.AddRange(representation.LayerAssignments.Select(p => p.Name.ToString()).ToList());
            }

            return buildingElements.GetEnumerator();
        }

        #endregion 

        #region PropertySets

        /// <summary>
        /// Flattens the site's property sets into six parallel outputs. Index i of PSetsName and
        /// PSetsDescription describes the i-th set, and index i of each nested list holds that
        /// set's properties, one string per IfcPropertySingleValue in HasProperties order. Other
        /// property kinds (enumerated, bounded, list, table, complex) are skipped, so a nested list
        /// can be shorter than HasProperties. Example: two sets, the first with three single values
        /// and one enumerated property, give PSetsName count 2 and PSetsAttrbutesNames[0] count 3.
        /// </summary>
        internal static void UnwrapPropertySets(IfcSite IfcSite, out List<string> PSetsName,
            out List<string> PSetsDescription,
            out List<List<string>> PSetsAttrbutesNames,
            out List<List<string>> PSetsAttrbutesDescriptions,
            out List<List<string>> PSetsAttrbutesValues,
            out List<List<string>> PSetsAttrbutesUnits)
        {
            // Outputs start null so that the closing ??= block can tell whether any set was found;
            // in the signature descriptions come before values, which callers binding by position
            // must follow.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // Only relations whose definition is an IfcPropertySet are kept, so quantity sets and
            // other definitions reached through IsDefinedBy are ignored. ToList takes a snapshot
            // of the relations, while the Where/Select chain stays lazy and is evaluated again by
            // Count and by the loop below.
            var propertySetDefinitions = IfcSite.IsDefinedBy.ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet);

            if (propertySetDefinitions.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (var pset in propertySetDefinitions)
                {
                    PSetsName.Add(pset.Name);
                    PSetsDescription.Add(pset.Description);

                    List<string> attributeNames = new List<string>();
                    List<string> attributeValues = new List<string>();
                    List<string> attributeUnits = new List<string>();
                    List<string> attributeDescriptions = new List<string>();

                    // Names, values, units and descriptions are appended together for each single
                    // value, so index j points at the same property in all four inner lists.
                    foreach (var attribute in pset.HasProperties)
                    {
                        IfcPropertySingleValue singlePropSet = attribute as IfcPropertySingleValue;

                        if (singlePropSet != null)
                        {
                            attributeNames.Add(singlePropSet.Name);
                            // Value holds the underlying measure or label, and ToString renders it
                            // with the current culture; a property without a nominal value stores
                            // null.
                            attributeValues.Add(singlePropSet.NominalValue?.Value?.ToString());
                            // Unit stays null when the property carries none; otherwise its
                            // FullName text is stored.
                            attributeUnits.Add(singlePropSet.Unit?.FullName);
                            // A null placeholder keeps the descriptions list aligned index for
                            // index with the names list.
                            attributeDescriptions.Add(null);
                        }
                    }

                    PSetsAttrbutesNames.Add(attributeNames);
                    PSetsAttrbutesValues.Add(attributeValues);
                    PSetsAttrbutesUnits.Add(attributeUnits);
                    PSetsAttrbutesDescriptions.Add(attributeDescriptions);
                }
            }

            // When no property set exists, names and descriptions become empty lists while each
            // nested output becomes a list holding one empty inner list, so nested outputs still
            // have one entry. When sets were found these lines change nothing.
            PSetsName ??= new List<string>();
            PSetsDescription ??= new List<string>();

            PSetsAttrbutesNames ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions ??= new List<List<string>> { new List<string>() };
        }

        /// <summary>
        /// Same flattening for an IfcElement, with only the source of IsDefinedBy differing, so a
        /// change to the output layout must be repeated in all five overloads. IfcElementAssembly
        /// derives from IfcElement, so an argument typed as an assembly binds to the assembly
        /// overload, while one typed as IfcElement binds here; both give the same shape.
        /// </summary>
        internal static void UnwrapPropertySets(IfcElement ifcBuildingElement, out List<string> PSetsName,
            out List<string> PSetsDescription,
            out List<List<string>> PSetsAttrbutesNames,
            out List<List<string>> PSetsAttrbutesDescriptions,
            out List<List<string>> PSetsAttrbutesValues,
            out List<List<string>> PSetsAttrbutesUnits)
        {
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            var propertySetDefinitions = ifcBuildingElement.IsDefinedBy.ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet);

            // Count() enumerates the filtered sequence once only to decide whether to create the
            // lists; the foreach then runs the same lazy query again over the snapshot.
            if (propertySetDefinitions.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (var pset in propertySetDefinitions)
                {
                    PSetsName.Add(pset.Name);
                    PSetsDescription.Add(pset.Description);

                    List<string> attributeNames = new List<string>();
                    List<string> attributeValues = new List<string>();
                    List<string> attributeUnits = new List<string>();
                    List<string> attributeDescriptions = new List<string>();

                    foreach (var attribute in pset.HasProperties)
                    {
                        IfcPropertySingleValue singlePropSet = attribute as IfcPropertySingleValue;

                        if (singlePropSet != null)
                        {
                            attributeNames.Add(singlePropSet.Name);
                            attributeValues.Add(singlePropSet.NominalValue?.Value?.ToString());
                            attributeUnits.Add(singlePropSet.Unit?.FullName);
                            attributeDescriptions.Add(null);
                        }
                    }

                    PSetsAttrbutesNames.Add(attributeNames);
                    PSetsAttrbutesValues.Add(attributeValues);
                    PSetsAttrbutesUnits.Add(attributeUnits);
                    PSetsAttrbutesDescriptions.Add(attributeDescriptions);
                }
            }

            // These fallbacks fire only when the element has no property set at all; an element
            // whose sets hold no single values still gets one empty inner list per set instead.
            PSetsName ??= new List<string>();
            PSetsDescription ??= new List<string>();

            PSetsAttrbutesNames ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions ??= new List<List<string>> { new List<string>() };
        }

        /// <summary>
        /// Facility overload of the same flattening, with the same output shape and fallbacks. Only
        /// sets attached through IsDefinedBy are read, so property sets on the facility's type
        /// object are not followed here.
        /// </summary>
        internal static void UnwrapPropertySets(IfcFacility ifcFacility, out List<string> PSetsName,
           out List<string> PSetsDescription,
           out List<List<string>> PSetsAttrbutesNames,
           out List<List<string>> PSetsAttrbutesDescriptions,
           out List<List<string>> PSetsAttrbutesValues,
           out List<List<string>> PSetsAttrbutesUnits)
        {
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // Each pset comes from RelatingPropertyDefinition after the is test, so the as cast in
            // Select never yields null.
            var propertySetDefinitions = ifcFacility.IsDefinedBy.ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet);

            if (propertySetDefinitions.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (var pset in propertySetDefinitions)
                {
                    PSetsName.Add(pset.Name);
                    PSetsDescription.Add(pset.Description);

                    List<string> attributeNames = new List<string>();
                    List<string> attributeValues = new List<string>();
                    List<string> attributeUnits = new List<string>();
                    List<string> attributeDescriptions = new List<string>();

                    foreach (var attribute in pset.HasProperties)
                    {
                        IfcPropertySingleValue singlePropSet = attribute as IfcPropertySingleValue;

                        if (singlePropSet != null)
                        {
                            attributeNames.Add(singlePropSet.Name);
                            attributeValues.Add(singlePropSet.NominalValue?.Value?.ToString());
                            attributeUnits.Add(singlePropSet.Unit?.FullName);
                            attributeDescriptions.Add(null);
                        }
                    }

                    PSetsAttrbutesNames.Add(attributeNames);
                    PSetsAttrbutesValues.Add(attributeValues);
                    PSetsAttrbutesUnits.Add(attributeUnits);
                    PSetsAttrbutesDescriptions.Add(attributeDescriptions);
                }
            }

            PSetsName ??= new List<string>();
            PSetsDescription ??= new List<string>();

            PSetsAttrbutesNames ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions ??= new List<List<string>> { new List<string>() };
        }

        /// <summary>
        /// Facility-part overload with an identical layout. A set referenced by two relations of
        /// the same object would appear twice, since nothing de-duplicates sets.
        /// </summary>
        internal static void UnwrapPropertySets(IfcFacilityPart ifcFacilityPart, out List<string> PSetsName,
            out List<string> PSetsDescription,
            out List<List<string>> PSetsAttrbutesNames,
            out List<List<string>> PSetsAttrbutesDescriptions,
            out List<List<string>> PSetsAttrbutesValues,
            out List<List<string>> PSetsAttrbutesUnits)
        {
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            var propertySetDefinitions = ifcFacilityPart.IsDefinedBy.ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet);

            if (propertySetDefinitions.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (var pset in propertySetDefinitions)
                {
                    PSetsName.Add(pset.Name);
                    PSetsDescription.Add(pset.Description);

                    List<string> attributeNames = new List<string>();
                    List<string> attributeValues = new List<string>();
                    List<string> attributeUnits = new List<string>();
                    List<string> attributeDescriptions = new List<string>();

                    foreach (var attribute in pset.HasProperties)
                    {
                        IfcPropertySingleValue singlePropSet = attribute as IfcPropertySingleValue;

                        if (singlePropSet != null)
                        {
                            attributeNames.Add(singlePropSet.Name);
                            // Example: a nominal value 2.5 is stored as "2.5" under a culture with
                            // a point separator, or as "2,5" where the current culture uses a
                            // comma.
                            attributeValues.Add(singlePropSet.NominalValue?.Value?.ToString());
                            attributeUnits.Add(singlePropSet.Unit?.FullName);
                            attributeDescriptions.Add(null);
                        }
                    }

                    PSetsAttrbutesNames.Add(attributeNames);
                    PSetsAttrbutesValues.Add(attributeValues);
                    PSetsAttrbutesUnits.Add(attributeUnits);
                    PSetsAttrbutesDescriptions.Add(attributeDescriptions);
                }
            }

            PSetsName ??= new List<string>();
            PSetsDescription ??= new List<string>();

            PSetsAttrbutesNames ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions ??= new List<List<string>> { new List<string>() };
        }

        /// <summary>
        /// Assembly overload; only property sets on the assembly object itself are read, not those
        /// of its parts.
        /// </summary>
        internal static void UnwrapPropertySets(IfcElementAssembly ifcElementAssembly, out List<string> PSetsName,
            out List<string> PSetsDescription,
            out List<List<string>> PSetsAttrbutesNames,
            out List<List<string>> PSetsAttrbutesDescriptions,
            out List<List<string>> PSetsAttrbutesValues,
            out List<List<string>> PSetsAttrbutesUnits)
        {
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            var propertySetDefinitions = ifcElementAssembly.IsDefinedBy.ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet);

            if (propertySetDefinitions.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (var pset in propertySetDefinitions)
                {
                    PSetsName.Add(pset.Name);
                    PSetsDescription.Add(pset.Description);

                    List<string> attributeNames = new List<string>();
                    List<string> attributeValues = new List<string>();
                    List<string> attributeUnits = new List<string>();
                    List<string> attributeDescriptions = new List<string>();

                    foreach (var attribute in pset.HasProperties)
                    {
                        IfcPropertySingleValue singlePropSet = attribute as IfcPropertySingleValue;

                        if (singlePropSet != null)
                        {
                            attributeNames.Add(singlePropSet.Name);
                            attributeValues.Add(singlePropSet.NominalValue?.Value?.ToString());
                            attributeUnits.Add(singlePropSet.Unit?.FullName);
                            attributeDescriptions.Add(null);
                        }
                    }

                    PSetsAttrbutesNames.Add(attributeNames);
                    PSetsAttrbutesValues.Add(attributeValues);
                    PSetsAttrbutesUnits.Add(attributeUnits);
                    PSetsAttrbutesDescriptions.Add(attributeDescriptions);
                }
            }

            // With no sets these fallbacks leave PSetsAttrbutesNames.Count at 1 while
            // PSetsName.Count is 0, so callers cannot assume the counts match in that case.
            PSetsName ??= new List<string>();
            PSetsDescription ??= new List<string>();

            PSetsAttrbutesNames ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits ??= new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions ??= new List<List<string>> { new List<string>() };
        }

        #endregion

        #region Geometry Shape Representation

        /// <summary>
        /// Dispatches on the representation's RepresentationType label, which must be set because
        /// .Value is read on the nullable. Both the "Tessellation" and "Tesselation" spellings
        /// reach the tessellation builder, and "SolidModel" goes to the swept-solid builder, which
        /// handles only extruded and revolved area solids. Surface types and any unlisted type give
        /// null, and mapped representations can add null entries, so callers must expect both.
        /// </summary>
        internal static List<GeometryBase> UnwrapGeometry(IfcRepresentation geometryRepresentation)
        {
            switch (geometryRepresentation.RepresentationType.Value)
            {
                case "Brep":
                    return GetBrep(geometryRepresentation);
                case "AdvancedSweptSolid":
                    return GetAdvancedSweptSolid(geometryRepresentation);
                case "SweptSolid":
                    return GetSweptSolid(geometryRepresentation);
                case "Tessellation":
                    return GetTessellation(geometryRepresentation);
                case "Tesselation":
                    return GetTessellation(geometryRepresentation);
                case "MappedRepresentation":
                    return GetMappedRepresentation(geometryRepresentation);
                case "SurfaceModel":
                    return GetSurfaceModel(geometryRepresentation);
                case "SolidModel":
                    return GetSweptSolid(geometryRepresentation);
                case "AdvancedSurface":
                case "Surface":
                case "Surface2D":
                case "Surface3D":
                case "SectionedSurface":
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds one mesh for each triangulated or polygonal face set among the items and ignores
        /// other item kinds. Coordinates go into a dictionary keyed by zero-based vertex index,
        /// faces are converted from one-based IFC indices into zero-based lists, and both go to the
        /// IFCImportGenerateGeometry helpers. Any read failure returns null for the whole
        /// representation, which discards meshes already built for earlier items.
        /// </summary>
        private static List<GeometryBase> GetTessellation(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // Calculate Tessellation
            foreach (var representationItem in geometryRepresentations.Items)
            {
                // IfcTriangulatedFaceSet
                if ((representationItem as IfcTriangulatedFaceSet) != null)
                {
                    IfcTriangulatedFaceSet ifc4x3_g_tris = representationItem as IfcTriangulatedFaceSet;

                    // CoordList rows are point coordinates, CoordIndex rows are index triples, and
                    // the TagList entries are treated as one-based integer ids when they are
                    // present.
                    var pts = ifc4x3_g_tris.Coordinates.CoordList.GetEnumerator();
                    var faces = ifc4x3_g_tris.CoordIndex.GetEnumerator();
                    var index = ifc4x3_g_tris.Coordinates.TagList;

                    Dictionary<int, Point3d> vertices = new Dictionary<int, Point3d>();
                    List<List<int>> faceList = new List<List<int>>();

                    int counter = 0;

                    while (pts.MoveNext())
                    {
                        try
                        {
                            int key = counter;
                            // When a tag exists for this point it replaces the positional key: tag
                            // 5 stores the point under key 4. Points beyond the tag list fall back
                            // to their position, so a partial tag list can repeat a key, which
                            // makes Dictionary.Add throw and ends in the catch below.
                            if (index.Count() > counter)
                            {
                                key = Convert.ToInt32(index[counter].Value) - 1;
                            }

                            vertices.Add(key, new Point3d((double)pts.Current[0].Value, (double)pts.Current[1].Value, (double)pts.Current[2].Value));
                        }
                        catch
                        {
                            // A malformed point, such as a non-numeric tag or a repeated key,
                            // abandons the whole representation, not just this item.
                            return null;
                        }

                        counter++;
                    }

                    while (faces.MoveNext())
                    {
                        try
                        {
                            // Each CoordIndex row is one triangle, and IFC indices start at 1, so
                            // (1, 2, 3) becomes (0, 1, 2), which matches the dictionary keys when
                            // no tags shift them.
                            faceList.Add(new List<int>() { (Convert.ToInt32(faces.Current[0].Value) - 1), (Convert.ToInt32(faces.Current[1].Value) - 1), (Convert.ToInt32(faces.Current[2].Value) - 1) });
                        }
                        catch
                        {
                            return null;
                        }
                    }

                    // Each triangulated set that reads without error adds exactly one entry,
                    // whatever GenerateSingleMesh returns for it.
                    geometries.Add(IFCImportGenerateGeometry.GenerateSingleMesh(vertices, faceList));
                }
                // IfcPolygonalFaceSet
                else if ((representationItem as IfcPolygonalFaceSet) != null)
                {
                    IfcPolygonalFaceSet ifc4x3_g_polyFace = representationItem as IfcPolygonalFaceSet;

                    // Polygonal face sets are keyed by position only, with no tag lookup, so
                    // vertex key k is the k-th coordinate row.
                    var pts = ifc4x3_g_polyFace.Coordinates.CoordList.GetEnumerator();

                    Dictionary<int, Point3d> vertices = new Dictionary<int, Point3d>();
                    List<List<int>> faceList = new List<List<int>>();

                    int counter = 0;

                    while (pts.MoveNext())
                    {
                        try
                        {
                            vertices.Add(counter, new Point3d((double)pts.Current[0].Value, (double)pts.Current[1].Value, (double)pts.Current[2].Value));
                        }
                        catch
                        {
                            return null;
                        }

                        counter++;
                    }

                    // Only the outer CoordIndex loop of each face is read here; the inner loops of
                    // faces with voids are read only by GetSurfaceModel.
                    foreach (var face in (representationItem as IfcPolygonalFaceSet).Faces)
                    {
                        // IfcIndexedPolygonalFaceWithVoids derives from IfcIndexedPolygonalFace,
                        // so it is tested first; both branches shift indices the same way, turning
                        // (4, 5, 6, 7) into (3, 4, 5, 6).
                        if ((face as IfcIndexedPolygonalFaceWithVoids) != null)
                        {
                            var releasedFace = face as IfcIndexedPolygonalFaceWithVoids;
                            faceList.Add(releasedFace.CoordIndex.ToList().Select(p => Convert.ToInt32(p) - 1).ToList());
                        }
                        else if (face != null)
                        {
                            var releasedFace = face as IfcIndexedPolygonalFace;
                            faceList.Add(releasedFace.CoordIndex.ToList().Select(p => Convert.ToInt32(p) - 1).ToList());
                        }
                    }

                    geometries.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFaces(vertices, faceList));
                }
            }

            return geometries;
        }

        /// <summary>
        /// Turns extruded and revolved area solids into meshes. For an extrusion the profile is
        /// rebuilt as Rhino curves in its own plane, the outer curves are joined into one closed
        /// boundary, closed inner curves become holes, and the result is extruded along the
        /// extrusion direction by the depth and then moved from world XY into the solid's Position.
        /// Unsupported profiles or curves skip one item, but a missing point list returns null for
        /// the whole representation.
        /// </summary>
        private static List<GeometryBase> GetSweptSolid(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // These locals are reassigned within each item before use, so no value carries from
            // one item into the next.
            IfcExtrudedAreaSolid extrudedAreaSolid;
            Plane location;
            Vector3d extrudeDirection;
            double depth;
            IfcProfileDef profileDefinition;
            List<Curve> outerCurves;
            List<Curve> innerCurves;
            Curve[] crvs;
            Curve[] holes;

            // Calculate solid
            foreach (var representationItem in geometryRepresentations.Items)
            {
                if ((representationItem as IfcExtrudedAreaSolid) != null)
                {
                    extrudedAreaSolid = representationItem as IfcExtrudedAreaSolid;
                    // GetLocation gives Plane.Unset when the placement point is missing or not 2D
                    // or 3D, and the mesh is then left in local coordinates below.
                    location = GetLocation(extrudedAreaSolid.Position);
                    // Direction components are copied as stored, without unitizing, and the depth
                    // is passed separately; how they combine is decided inside
                    // GenerateMeshExtrude.
                    extrudeDirection = new Vector3d(extrudedAreaSolid.ExtrudedDirection.X, extrudedAreaSolid.ExtrudedDirection.Y, extrudedAreaSolid.ExtrudedDirection.Z);
                    depth = extrudedAreaSolid.Depth;
                    profileDefinition = extrudedAreaSolid.SweptArea;

                    outerCurves = new List<Curve>();
                    innerCurves = new List<Curve>();

                    if ((profileDefinition as IfcArbitraryClosedProfileDef) != null)
                    {
                        if ((((profileDefinition as IfcArbitraryClosedProfileDef).OuterCurve as IfcIndexedPolyCurve) != null))
                        {
                            var curve = ((profileDefinition as IfcArbitraryClosedProfileDef).OuterCurve as IfcIndexedPolyCurve);
                            var segments = curve.Segments;
                            var pointList = curve.Points;

                            if (pointList == null)
                            {
                                return null;
                            }

                            // With no segments the point list itself is the boundary: the points,
                            // with z set to 0 for 2D lists, are de-duplicated and joined by a
                            // degree-1 interpolated curve, that is a polyline through them, which
                            // needs at least two points.
                            if (segments.Count == 0)
                            {
                                List<Point3d> tmpPts = new List<Point3d>();

                                if (pointList is IfcCartesianPointList2D)
                                {
                                    foreach (var coord in (pointList as IfcCartesianPointList2D).CoordList)
                                    {
                                        tmpPts.Add(new Point3d((double)coord[0], (double)coord[1], 0));
                                    }

                                    var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                    if (finalPtList.Count >= 2)
                                    {
                                        outerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                    }
                                }
                                else if (pointList is IfcCartesianPointList3D)
                                {
                                    foreach (var coord in (pointList as IfcCartesianPointList3D).CoordList)
                                    {
                                        tmpPts.Add(new Point3d((double)coord[0], (double)coord[1], (double)coord[2]));
                                    }

                                    var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                    if (finalPtList.Count >= 2)
                                    {
                                        outerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                    }
                                }
                                else
                                {
                                    // A point list that is neither 2D nor 3D skips this item;
                                    // continue here targets the loop over representation items.
                                    continue;
                                }
                            }
                            else
                            {
                                // Segments are read in order: each IfcLineIndex becomes a polyline
                                // through its indexed points and each IfcArcIndex a three-point
                                // arc. A segment that fails to build is dropped, and a gap in the
                                // middle then leaves several joined pieces, so the crvs.Length
                                // check below skips the item.
                                foreach (var segment in segments)
                                {
                                    if (segment is IfcLineIndex)
                                    {
                                        var line = CreateLineSegment(segment, pointList);

                                        if (line != null && line.IsValid)
                                        {
                                            outerCurves.Add(line);
                                        }

                                        continue;
                                    }

                                    if (segment is IfcArcIndex)
                                    {
                                        var arc = CreateCircleSegment(segment, pointList);
                                        if (arc != Arc.Unset)
                                        {
                                            outerCurves.Add(arc.ToNurbsCurve());
                                        }

                                        continue;
                                    }
                                }
                            }

                            // If profile definition is ArbitraryClosedProfileDefWithVoids
                            if (((profileDefinition as IfcArbitraryProfileDefWithVoids) != null && (profileDefinition as IfcArbitraryProfileDefWithVoids).InnerCurves.Any()))
                            {
                                foreach (var iCurve in (profileDefinition as IfcArbitraryProfileDefWithVoids).InnerCurves)
                                {
                                    var innerCurve = iCurve as IfcIndexedPolyCurve;
                                    if (innerCurve == null)
                                    {
                                        continue;
                                    }
                                    var iSegments = innerCurve.Segments;
                                    var iPointList = innerCurve.Points;

                                    // A void without a point list returns null from the whole
                                    // method, discarding meshes built for earlier items, as a
                                    // missing outer point list does.
                                    if (iPointList == null)
                                    {
                                        return null;
                                    }

                                    if (iSegments.Count == 0)
                                    {
                                        List<Point3d> tmpPts = new List<Point3d>();

                                        if (iPointList is IfcCartesianPointList2D)
                                        {
                                            foreach (var coord in (iPointList as IfcCartesianPointList2D).CoordList)
                                            {
                                                tmpPts.Add(new Point3d((double)coord[0], (double)coord[1], 0));
                                            }

                                            var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                            if (finalPtList.Count >= 2)
                                            {
                                                innerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                            }
                                        }
                                        else if (iPointList is IfcCartesianPointList3D)
                                        {
                                            foreach (var coord in (iPointList as IfcCartesianPointList3D).CoordList)
                                            {
                                                tmpPts.Add(new Point3d(coord[0], coord[1], coord[2]));
                                            }

                                            var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                            if (finalPtList.Count >= 2)
                                            {
                                                innerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (var segment in iSegments)
                                        {
                                            if (segment is IfcLineIndex)
                                            {
                                                var line = CreateLineSegment(segment, iPointList);

                                                if (line != null && line.IsValid)
                                                {
                                                    innerCurves.Add(line);
                                                }

                                                continue;
                                            }

                                            if (segment is IfcArcIndex)
                                            {
                                                var arc = CreateCircleSegment(segment, iPointList);
                                                if (arc != Arc.Unset)
                                                {
                                                    innerCurves.Add(arc.ToNurbsCurve());
                                                }

                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outer curves that are not indexed poly curves, such as an
                            // IfcPolyline or a composite curve, give no geometry for this item.
                            continue;
                        }
                    }
                    // If profile definition is IfcRectangleProfile
                    else if ((profileDefinition as IfcRectangleProfileDef) != null)
                    {
                        // A rectangle profile is centred on its Position: XDim 4 and YDim 2 give
                        // intervals [-2, 2] and [-1, 1] on the profile plane's axes, so the closed
                        // rectangle runs from (-2, -1) to (2, 1) in that plane.
                        IfcRectangleProfileDef rectangleProfileDef = (profileDefinition as IfcRectangleProfileDef);
                        var rectPosXDim = (double)rectangleProfileDef.XDim;
                        var rectPosYDim = (double)rectangleProfileDef.YDim;

                        var pl = GetPositionFromAxisPlacement(rectangleProfileDef.Position);
                        var xInt = new Interval(-rectPosXDim / 2, rectPosXDim / 2);
                        var yInt = new Interval(-rectPosYDim / 2, rectPosYDim / 2);

                        outerCurves.Add((new Rectangle3d(pl, xInt, yInt)).ToNurbsCurve());
                    }
                    // If profile definition is IfcCircleProfileDef
                    else if ((profileDefinition as IfcCircleProfileDef) != null)
                    {
                        IfcCircleProfileDef circleProfileDef = (profileDefinition as IfcCircleProfileDef);
                        var cirPosRadius = (double)circleProfileDef.Radius;

                        // The circle is centred on the origin of the profile's Position plane;
                        // GetPositionFromAxisPlacement accepts both 2D and 3D placements.
                        var pl = GetPositionFromAxisPlacement(circleProfileDef.Position);

                        outerCurves.Add(new Circle(pl, cirPosRadius).ToNurbsCurve());
                    }
                    else
                    {
                        // Any other profile type, including the parameterised I, L, T and U
                        // shapes, gives no geometry for this item.
                        continue;
                    }

                    // Joining merges touching pieces; exactly one joined outer curve is required,
                    // otherwise the item adds nothing. Joined holes that are still open are
                    // discarded below, not closed.
                    crvs = Curve.JoinCurves(outerCurves);
                    holes = Curve.JoinCurves(innerCurves);

                    if (crvs.Length == 1)
                    {
                        var target = crvs[0];

                        holes = holes.Where(p => p.IsClosed).ToArray();

                        // An open outer boundary is closed by joining a straight line from its end
                        // back to its start; for a U-shaped polyline this adds the missing top
                        // edge.
                        if (!target.IsClosed)
                        {
                            target = Curve.JoinCurves(new List<Curve>() { target, new Line(target.PointAtEnd, target.PointAtStart).ToNurbsCurve() })[0];
                        }

                        Mesh result = null;

                        if (holes.Any())
                        {
                            result = IFCImportGenerateGeometry.GenerateMeshExtrude(target, holes, extrudeDirection, depth);
                        }
                        else
                        {
                            result = IFCImportGenerateGeometry.GenerateMeshExtrude(target, extrudeDirection, depth);
                        }

                        // The profile and extrusion are built in local coordinates and moved into
                        // place last; with an unset or invalid Position the mesh stays in local
                        // coordinates.
                        if (location != Plane.Unset && location.IsValid)
                        {
                            result.Transform(Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, location));
                        }

                        geometries.Add(result);
                    }
                }
                else if ((representationItem as IfcRevolvedAreaSolid) != null)
                {
                    // Revolved solids append their mesh through the ref list, so the output keeps
                    // the order of the representation items across both solid kinds.
                    GetRevolvedSolid(representationItem as IfcRevolvedAreaSolid, ref geometries);
                }
            }

            return geometries;
        }

        /// <summary>
        /// Converts IfcSweptDiskSolid items into meshes by sweeping a circle of the disk radius
        /// along a rail rebuilt from the directrix; other item kinds add nothing. The directrix may
        /// be a single trimmed curve, a composite curve of trimmed segments, or an indexed poly
        /// curve, and its pieces are gathered in rails and joined. Only a rail that joins into one
        /// curve is swept, and the disk's inner radius and parameters are not read.
        /// </summary>
        private static List<GeometryBase> GetAdvancedSweptSolid(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // Calculate solid
            foreach (var representationItem in geometryRepresentations.Items)
            {
                // rails is recreated for every item, so pieces of one disk never join with those
                // of the next.
                List<Curve> rails = new List<Curve>();

                if ((representationItem as IfcSweptDiskSolid) != null)
                {
                    Curve railRadiusCurve = null;
                    IfcSweptDiskSolid swDiskSolid = representationItem as IfcSweptDiskSolid;
                    double rad = (double)swDiskSolid.Radius.Value;

                    if ((swDiskSolid.Directrix as IfcTrimmedCurve) != null)
                    {
                        // A single trimmed directrix becomes the rail directly, without going
                        // through the rails list; when it cannot be built the item is skipped.
                        railRadiusCurve = CreateRailFromTrimmedCurve(swDiskSolid.Directrix as IfcTrimmedCurve);

                        if (railRadiusCurve == null)
                        {
                            continue;
                        }
                    }
                    else if ((swDiskSolid.Directrix as IfcCompositeCurve) != null)
                    {
                        var directix = (swDiskSolid.Directrix as IfcCompositeCurve);
                        var directixIsClosed = directix.ClosedCurve;

                        // Each composite segment adds its parent curve only when that curve is
                        // trimmed, and other parent curves are passed over without failing. A
                        // trimmed parent that cannot be converted sets rails to null, which blocks
                        // the join below, so one bad segment drops the whole disk.
                        foreach (var segment in directix.Segments)
                        {
                            var directixCurve = (segment as IfcCompositeCurveSegment)?.ParentCurve;

                            if (directixCurve != null)
                            {
                                if ((directixCurve as IfcTrimmedCurve) != null)
                                {
                                    var railCrv = CreateRailFromTrimmedCurve(directixCurve as IfcTrimmedCurve);

                                    if (railCrv != null)
                                    {
                                        rails.Add(railCrv);
                                    }
                                    else
                                    {
                                        rails = null;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if ((swDiskSolid.Directrix as IfcIndexedPolyCurve) != null)
                    {
                        var curve = (swDiskSolid.Directrix as IfcIndexedPolyCurve);
                        var segments = curve.Segments;
                        var pointList = curve.Points;

                        if (pointList == null)
                        {
                            // A missing point list ends the method with null, discarding meshes
                            // built for earlier items.
                            return null;
                        }

                        if (segments.Count == 0)
                        {
                            List<Point3d> tmpPts = new List<Point3d>();

                            if (pointList is IfcCartesianPointList2D)
                            {
                                foreach (var coord in (pointList as IfcCartesianPointList2D).CoordList)
                                {
                                    tmpPts.Add(new Point3d(coord[0], coord[1], 0));
                                }

                                var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                if (finalPtList.Count >= 2)
                                {
                                    rails.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                }
                            }
                            else if (pointList is IfcCartesianPointList3D)
                            {
                                foreach (var coord in (pointList as IfcCartesianPointList3D).CoordList)
                                {
                                    tmpPts.Add(new Point3d(coord[0], coord[1], coord[2]));
                                }

                                var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                if (finalPtList.Count >= 2)
                                {
                                    rails.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                }
                            }
                        }
                        else
                        {
                            // Indexed segments feed the same line and arc helpers the profile code
                            // uses, so a rail can mix straight and circular pieces.
                            foreach (var segment in segments)
                            {
                                if (segment is IfcLineIndex)
                                {
                                    var line = CreateLineSegment(segment, pointList);

                                    if (line != null && line.IsValid)
                                    {
                                        rails.Add(line);
                                    }

                                    continue;
                                }

                                if (segment is IfcArcIndex)
                                {
                                    var arc = CreateCircleSegment(segment, pointList);
                                    if (arc != Arc.Unset)
                                    {
                                        rails.Add(arc.ToNurbsCurve());
                                    }

                                    continue;
                                }
                            }
                        }
                    }


                    // Rails are joined only when some were collected; if the pieces do not join
                    // into exactly one curve, railRadiusCurve stays null and the disk is skipped.
                    if (rails != null && rails.Any())
                    {
                        var rail = Curve.JoinCurves(rails);
                        if (rail.Length == 1)
                        {
                            railRadiusCurve = rail[0];
                        }
                    }

                    if (railRadiusCurve != null)
                    {
                        // The profile circle sits at the rail's start with its plane normal along
                        // the start tangent, so it stands perpendicular to the rail. Example: a
                        // rail starting at (0, 0, 0) heading along +X with radius 0.05 gives a
                        // circle of radius 0.05 in the YZ plane through the origin.
                        var rad_crv = new Circle(new Plane(railRadiusCurve.PointAtStart, railRadiusCurve.TangentAtStart), rad).ToNurbsCurve();

                        geometries.Add(IFCImportGenerateGeometry.GenerateMeshSweep(rad_crv, railRadiusCurve));
                    }
                }
            }

            return geometries;
        }

        /// <summary>
        /// Expands mapped items. The mapped representation is unwrapped through UnwrapGeometry,
        /// which may come back here for nested mappings, and each resulting geometry is moved by
        /// the transform built from the item's MappingTarget. Only mapped representations whose
        /// identifier is "body" in any letter case are expanded, and others add nothing.
        /// </summary>
        private static List<GeometryBase> GetMappedRepresentation(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // Calculate solid
            foreach (var representationItem in geometryRepresentations.Items)
            {
                if ((representationItem as IfcMappedItem) != null)
                {
                    var transform = GetMappedItemCartesianTransformator((representationItem as IfcMappedItem).MappingTarget);

                    // Convert.ToString turns a missing identifier into an empty string, so such a
                    // representation is skipped instead of throwing, and "Body" and "BODY" both
                    // match.
                    if (Convert.ToString((representationItem as IfcMappedItem).MappingSource.MappedRepresentation.RepresentationIdentifier).ToLower() == "body")
                    {
                        var geoms = UnwrapGeometry((representationItem as IfcMappedItem).MappingSource.MappedRepresentation);

                        foreach (var geometry in geoms ?? new List<GeometryBase>())
                        {
                            if (geometry != null)
                            {
                                // GeometryBase.Transform changes the geometry in place, so the
                                // list from UnwrapGeometry already holds the moved objects when it
                                // is appended.
                                geometry.Transform(transform);
                            }
                        }

                        if (geoms != null)
                        {
                            geometries.AddRange(geoms);
                        }
                        else
                        {
                            // A mapped body that yields null still adds one null entry, so the
                            // output shows that a mapped body was present but produced no
                            // geometry.
                            geometries.Add(null);
                        }
                    }
                }
            }

            return geometries;
        }

        /// <summary>
        /// Builds meshes for surface-model representations from two item kinds: polygonal face
        /// sets, whose faces may carry inner loops, and shell-based surface models, whose closed
        /// shells are made of poly loops. Other items and shells that are not closed add nothing.
        /// Face sets number vertices by coordinate order, while shells number each distinct point
        /// on first sight.
        /// </summary>
        private static List<GeometryBase> GetSurfaceModel(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // Calculate Tessellation
            foreach (var representationItem in geometryRepresentations.Items)
            {
                if ((representationItem as IfcPolygonalFaceSet) != null)
                {
                    IfcPolygonalFaceSet ifc4x3_g_polyFace = (representationItem as IfcPolygonalFaceSet);

                    var pts = ifc4x3_g_polyFace.Coordinates.CoordList.GetEnumerator();
                    var faceSet = ifc4x3_g_polyFace.Faces;

                    Dictionary<int, Point3d> vertices = new Dictionary<int, Point3d>();
                    List<List<int>> faceList = new List<List<int>>();
                    // novoidalRings runs parallel to faceList: entry i holds the inner loops of
                    // face i, or null when that face has none, so both lists must grow together.
                    List<List<List<int>>> novoidalRings = new List<List<List<int>>>();

                    int counter = 0;

                    while (pts.MoveNext())
                    {
                        try
                        {
                            vertices.Add(counter, new Point3d((double)pts.Current[0].Value, (double)pts.Current[1].Value, (double)pts.Current[2].Value));
                        }
                        catch
                        {
                            return null;
                        }

                        counter++;
                    }

                    bool hasInnerLoop = false;

                    foreach (var face in faceSet)
                    {
                        if ((face as IfcIndexedPolygonalFaceWithVoids) != null)
                        {
                            var releasedFace = face as IfcIndexedPolygonalFaceWithVoids;
                            // Inner loops are converted from one-based to zero-based like the
                            // outer loop: a face with outer (1, 2, 3, 4) and one void (5, 6, 7)
                            // adds [0, 1, 2, 3] to faceList and [[4, 5, 6]] to novoidalRings.
                            var innerRings = releasedFace.InnerCoordIndices.GetEnumerator();

                            List<List<int>> tmpVoids = new List<List<int>>();

                            while (innerRings.MoveNext())
                            {
                                hasInnerLoop = true;

                                tmpVoids.Add(innerRings.Current.ToList().Select(p => Convert.ToInt32(p) - 1).ToList());
                            }

                            if (tmpVoids.Any())
                            {
                                novoidalRings.Add(tmpVoids);
                            }
                            else
                            {
                                // A face with voids whose inner list is empty still gets a null
                                // slot, keeping the two lists aligned.
                                novoidalRings.Add(null);
                            }

                            faceList.Add((releasedFace as IfcIndexedPolygonalFaceWithVoids).CoordIndex.ToList().Select(p => Convert.ToInt32(p) - 1).ToList());
                        }
                        else if (face != null)
                        {
                            var releasedFace = face as IfcIndexedPolygonalFace;
                            faceList.Add(releasedFace.CoordIndex.ToList().Select(p => Convert.ToInt32(p) - 1).ToList());

                            novoidalRings.Add(null);
                        }
                    }

                    // hasInnerLoop turns true once any face in the set has a void; only then is
                    // the voids-aware generator used, otherwise the same generator as the
                    // polygonal path in GetTessellation.
                    if (hasInnerLoop)
                    {
                        geometries.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFacesWithVoids(vertices, faceList, novoidalRings));
                    }
                    else
                    {
                        geometries.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFaces(vertices, faceList));
                    }
                }
                else if ((representationItem as IfcShellBasedSurfaceModel) != null)
                {
                    // Each closed shell becomes one mesh of its own; other shell kinds in
                    // SbsmBoundary are ignored.
                    foreach (var shell in (representationItem as IfcShellBasedSurfaceModel).SbsmBoundary)
                    {
                        // IfcClosedShell
                        if ((shell as IfcClosedShell) != null)
                        {

                            var faceSet = (shell as IfcClosedShell).CfsFaces.GetEnumerator();
                            Dictionary<int, Point3d> vertices = new Dictionary<int, Point3d>();
                            List<List<int>> faceList = new List<List<int>>();

                            int counter = 0;

                            while (faceSet.MoveNext())
                            {
                                // All bounds of a face, outer and inner alike, are appended into
                                // one index list, so inner loops are not kept apart on this path,
                                // and each bound is read as an IfcPolyLoop.
                                var boundList = faceSet.Current.Bounds.GetEnumerator();
                                List<int> currentList = new List<int>();

                                while (boundList.MoveNext())
                                {
                                    var vertList = (boundList.Current.Bound as IfcPolyLoop).Polygon.GetEnumerator();

                                    while (vertList.MoveNext())
                                    {
                                        Point3d vertex = new Point3d(vertList.Current.X, vertList.Current.Y, vertList.Current.Z);

                                        // Vertices are shared between faces by exact coordinate
                                        // equality. A repeated point reuses the position found by
                                        // FindIndex over Values, which equals its key because keys
                                        // are assigned 0, 1, 2 and so on as entries are only
                                        // added, so Values keeps insertion order.
                                        if (vertices.ContainsValue(vertex))
                                        {
                                            currentList.Add(vertices.Values.ToList().FindIndex(p => p == vertex));
                                        }
                                        else
                                        {
                                            vertices.Add(counter, vertex);
                                            currentList.Add(counter);

                                            counter++;
                                        }
                                    }
                                }

                                faceList.Add(currentList);
                            }

                            // Shell faces, which can have any number of corners, go to
                            // GenerateSingleMesh with the shared vertex dictionary.
                            geometries.Add(IFCImportGenerateGeometry.GenerateSingleMesh(vertices, faceList));
                        }
                    }
                }
            }

            return geometries;
        }

        /// <summary>
        /// Reads a cartesian point into an (x, y, z) tuple, setting z to 0 for 2D points; a null
        /// point or any other dimension gives null, which callers use as the failure signal.
        /// </summary>
        private static Tuple<double, double, double> GetPositionPoint(IfcCartesianPoint point)
        {
            if (point != null)
            {
                if (point.Dim == 2)
                {
                    return new Tuple<double, double, double>(point.X, point.Y, 0);
                }
                else if (point.Dim == 3)
                {
                    return new Tuple<double, double, double>(point.X, point.Y, point.Z);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same conversion for a raw coordinate row from a point list, with the dimension taken
        /// from the number of entries: (3.0, 4.0) becomes (3, 4, 0).
        /// </summary>
        private static Tuple<double, double, double> GetPositionPoint(IItemSet<IfcLengthMeasure> point)
        {
            if (point != null)
            {
                if (point.Count() == 2)
                {
                    return new Tuple<double, double, double>((double)point.ElementAt(0), (double)point.ElementAt(1), 0);
                }
                else if (point.Count() == 3)
                {
                    return new Tuple<double, double, double>((double)point.ElementAt(0), (double)point.ElementAt(1), (double)point.ElementAt(2));
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Direction version of GetPositionPoint; components are returned as stored in the
        /// IfcDirection, so they are ratios and need not have unit length.
        /// </summary>
        private static Tuple<double, double, double> GetDirection(IfcDirection direction)
        {
            if (direction != null)
            {
                if (direction.Dim == 2)
                {
                    return new Tuple<double, double, double>(direction.X, direction.Y, 0);
                }
                else if (direction.Dim == 3)
                {
                    return new Tuple<double, double, double>(direction.X, direction.Y, direction.Z);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one rail piece from a trimmed line or circle. Both trims must hold exactly one
        /// trimming select, and because the creators below read only a parameter value, a trim
        /// given as a cartesian point leads to null. Any other basis curve also gives null, which
        /// callers treat as a failed rail.
        /// </summary>
        private static Curve CreateRailFromTrimmedCurve(IfcTrimmedCurve trimmedCurve)
        {
            var basisCrv = trimmedCurve.BasisCurve;
            var trim1 = trimmedCurve.Trim1 as ItemSet<IfcTrimmingSelect>;
            var trim2 = trimmedCurve.Trim2 as ItemSet<IfcTrimmingSelect>;

            // A trim set holding both a point and a parameter has two entries and is rejected
            // here, before any geometry is built.
            if (trim1.Count != 1 || trim2.Count != 1)
            {
                return null;
            }

            if ((basisCrv as IfcLine) != null)
            {
                var line = CreateLineSegment(basisCrv as IfcLine, trim1, trim2);

                if (line != Line.Unset)
                {
                    return line.ToNurbsCurve();
                }
                else
                {
                    return null;
                }
            }
            else if ((basisCrv as IfcCircle) != null)
            {
                // SenseAgreement is cast from its nullable and decides in CreateCircleSegment
                // which trim the arc interval starts from.
                var arc = CreateCircleSegment(basisCrv as IfcCircle, trim1, trim2, (bool)trimmedCurve.SenseAgreement);

                if (arc != Arc.Unset)
                {
                    return arc.ToNurbsCurve();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Builds a finite line on an IfcLine from two parameter trims: it starts at the smaller
        /// parameter and spans their difference along the line's direction, so trim order does not
        /// change the direction. Example: point (0, 0, 0), direction (1, 0, 0) and trims 5 and 2
        /// give a line from (2, 0, 0) to (5, 0, 0). The direction comes from Dir.Orientation and is
        /// scaled by the parameters directly.
        /// </summary>
        private static Line CreateLineSegment(IfcLine line, ItemSet<IfcTrimmingSelect> basisCurveTrim1, ItemSet<IfcTrimmingSelect> basisCurveTrim2)
        {
            var locAx = GetDirection(line.Dir.Orientation);
            var point = GetPositionPoint(line.Pnt);

            if (locAx != null && point != null)
            {
                // The as cast yields null when the trim is not an IfcParameterValue, which leads
                // to Line.Unset.
                IfcParameterValue? trim1 = basisCurveTrim1.ElementAt(0) as IfcParameterValue?;
                IfcParameterValue? trim2 = basisCurveTrim2.ElementAt(0) as IfcParameterValue?;

                if (trim1 != null && trim2 != null)
                {
                    var mag = (Math.Max((double)trim1, (double)trim2) - Math.Min((double)trim1, (double)trim2));

                    return new Line(new Point3d(point.Item1, point.Item2, point.Item3) + new Vector3d(locAx.Item1, locAx.Item2, locAx.Item3) * Math.Min((double)trim1, (double)trim2), new Vector3d(locAx.Item1, locAx.Item2, locAx.Item3) * mag);
                }
                else
                {
                    return Line.Unset;
                }
            }
            else
            {
                return Line.Unset;
            }
        }

        /// <summary>
        /// Converts an IfcLineIndex into a polyline: its one-based indices pick points from the
        /// list, 2D points get z = 0, duplicates are dropped and a degree-1 curve is interpolated.
        /// Example: indices (1, 2, 3) read points 0, 1 and 2. Other segment value shapes or
        /// point-list types give null, and when fewer than two usable points remain
        /// CreateInterpolatedCurve cannot build a curve, which callers filter with their null and
        /// IsValid checks.
        /// </summary>
        private static Curve CreateLineSegment(IfcSegmentIndexSelect line, IfcCartesianPointList pointList)
        {
            // The select is read through IExpressValueType because its Value carries the index
            // list for line and arc segments alike.
            if (((IExpressValueType)line).Value is List<IfcPositiveInteger>)
            {
                var list = ((IExpressValueType)line).Value as List<IfcPositiveInteger>;
                List<Point3d> nakedPts = new List<Point3d>();

                foreach (var item in list)
                {
                    if (pointList is IfcCartesianPointList2D)
                    {
                        // An index past the end of CoordList makes ElementAt throw, and nothing in
                        // this method catches it.
                        var ptSet = GetPositionPoint((pointList as IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(item.Value) - 1));
                        nakedPts.Add(new Point3d(ptSet.Item1, ptSet.Item2, ptSet.Item3));
                    }
                    else if (pointList is IfcCartesianPointList3D)
                    {
                        var ptSet = GetPositionPoint((pointList as IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(item.Value) - 1));
                        nakedPts.Add(new Point3d(ptSet.Item1, ptSet.Item2, ptSet.Item3));
                    }
                    else
                    {
                        return null;
                    }
                }

                var filteredPts = IFCImportGenerateGeometry.RemoveDuplicatePoints(nakedPts, 0.00001);

                if (filteredPts.Count < 0)
                {
                    return null;
                }
                else
                {
                    return Curve.CreateInterpolatedCurve(IFCImportGenerateGeometry.RemoveDuplicatePoints(filteredPts, 0.00001), 1);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds an arc on an IfcCircle between two parameter trims, which Rhino's Arc(Circle,
        /// Interval) reads as angles in radians from the circle plane's X axis: trims 0 and π/2
        /// give a quarter arc. When SenseAgreement is false the interval runs from trim2 to trim1.
        /// </summary>
        private static Arc CreateCircleSegment(IfcCircle circle, ItemSet<IfcTrimmingSelect> basisCurveTrim1, ItemSet<IfcTrimmingSelect> basisCurveTrim2, bool senseAgreement)
        {
            var radius = (double)circle.Radius.Value;
            // GetLocation gives Plane.Unset when the placement point cannot be read, and then no
            // arc is built.
            var loc = GetLocation(circle.Position as IfcAxis2Placement3D);

            if (loc != Plane.Unset && loc.IsValid)
            {
                IfcParameterValue? trim1 = basisCurveTrim1.ElementAt(0) as IfcParameterValue?;
                IfcParameterValue? trim2 = basisCurveTrim2.ElementAt(0) as IfcParameterValue?;

                if (trim1 != null && trim2 != null)
                {
                    var rhinoCrv = new Circle(loc, radius);

                    if (senseAgreement)
                    {
                        return new Arc(rhinoCrv, new Interval((double)trim1, (double)trim2));
                    }
                    else
                    {
                        return new Arc(rhinoCrv, new Interval((double)trim2, (double)trim1));
                    }
                }
                else
                {
                    return Arc.Unset;
                }
            }
            else
            {
                return Arc.Unset;
            }
        }

        /// <summary>
        /// Converts an IfcArcIndex into a three-point arc, with the first, second and third
        /// one-based indices giving start, interior and end points. Example: (3, 4, 5) reads points
        /// 2, 3 and 4, and the arc runs from the first through the second to the third. Other
        /// point-list types or value shapes return Arc.Unset.
        /// </summary>
        private static Arc CreateCircleSegment(IfcSegmentIndexSelect arc, IfcCartesianPointList pointList)
        {
            if (((IExpressValueType)arc).Value is List<IfcPositiveInteger>)
            {
                if (pointList is IfcCartesianPointList2D)
                {
                    var list = ((IExpressValueType)arc).Value as List<IfcPositiveInteger>;
                    var ptSet1 = GetPositionPoint((pointList as IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(list[0].Value) - 1));
                    var ptSet2 = GetPositionPoint((pointList as IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(list[1].Value) - 1));
                    var ptSet3 = GetPositionPoint((pointList as IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(list[2].Value) - 1));

                    var pt1 = new Point3d(ptSet1.Item1, ptSet1.Item2, ptSet1.Item3);
                    var pt2 = new Point3d(ptSet2.Item1, ptSet2.Item2, ptSet2.Item3);
                    var pt3 = new Point3d(ptSet3.Item1, ptSet3.Item2, ptSet3.Item3);

                    return new Arc(pt1, pt2, pt3);
                }
                else if (pointList is IfcCartesianPointList3D)
                {
                    var list = ((IExpressValueType)arc).Value as List<IfcPositiveInteger>;
                    var ptSet1 = GetPositionPoint((pointList as IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(list[0].Value) - 1));
                    var ptSet2 = GetPositionPoint((pointList as IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(list[1].Value) - 1));
                    var ptSet3 = GetPositionPoint((pointList as IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(list[2].Value) - 1));

                    var pt1 = new Point3d(ptSet1.Item1, ptSet1.Item2, ptSet1.Item3);
                    var pt2 = new Point3d(ptSet2.Item1, ptSet2.Item2, ptSet2.Item3);
                    var pt3 = new Point3d(ptSet3.Item1, ptSet3.Item2, ptSet3.Item3);

                    return new Arc(pt1, pt2, pt3);
                }
                else
                {
                    return Arc.Unset;
                }
            }

            return Arc.Unset;
        }

        /// <summary>
        /// Turns a 3D axis placement into a Rhino plane. With both Axis and RefDirection given, the
        /// plane is first built from the origin and the Z axis, then turned about its normal so
        /// that its X axis matches RefDirection. VectorAngle gives only an unsigned angle, so the
        /// code tries +angle and, if X still differs by more than 0.00001 in any component, swings
        /// back by −2·angle. Example: with X starting at (1, 0, 0) and RefDirection (0, −1, 0),
        /// +π/2 gives (0, 1, 0), which fails the check, and the −π turn lands on (0, −1, 0).
        /// </summary>
        private static Plane GetLocation(IfcAxis2Placement3D axis)
        {
            var loc = GetPositionPoint(axis.Location as IfcCartesianPoint);
            var axisPos = GetDirection(axis.Axis);
            var refDir = GetDirection(axis.RefDirection);

            // Without a readable location point no plane can be placed, and callers then skip
            // their final transform.
            if (loc == null)
            {
                return Plane.Unset;
            }

            var origin = new Point3d(loc.Item1, loc.Item2, loc.Item3);
            Plane pl = Plane.Unset;

            if ((axisPos != null && refDir != null))
            {
                var zDir = new Vector3d(axisPos.Item1, axisPos.Item2, axisPos.Item3);
                var xDir = new Vector3d(refDir.Item1, refDir.Item2, refDir.Item3);

                pl = new Plane(origin, zDir);

                var angle = Vector3d.VectorAngle(pl.XAxis, xDir);

                pl.Transform(Rhino.Geometry.Transform.Rotation(angle, pl.Normal, pl.Origin));

                if (Math.Abs(pl.XAxis.X - xDir.X) > 0.00001 || Math.Abs(pl.XAxis.Y - xDir.Y) > 0.00001 || Math.Abs(pl.XAxis.Z - xDir.Z) > 0.00001)
                {
                    pl.Transform(Rhino.Geometry.Transform.Rotation(-2 * angle, pl.Normal, pl.Origin));
                }
            }
            else
            {
                // If either direction is missing, the placement's computed P axes are used
                // instead, the first as X and the second as Y.
                var xDir = new Vector3d(axis.P[0].X, axis.P[0].Y, axis.P[0].Z);
                var yDir = new Vector3d(axis.P[1].X, axis.P[1].Y, axis.P[1].Z);

                pl = new Plane(origin, xDir, yDir);
            }

            return pl;
        }

        /// <summary>
        /// Composes an object's placement chain into one transform from local to world coordinates.
        /// Each level maps world XY onto its relative placement plane, and the parent chain's
        /// transform is multiplied on the left. Example: an element at (1, 0, 0) relative to a
        /// storey at (0, 0, 10) with no further parent gives a translation to (1, 0, 10). A
        /// placement that is not an IfcLocalPlacement gives Transform.Unset.
        /// </summary>
        internal static Rhino.Geometry.Transform GetPlacementTransformation(IfcObjectPlacement placement)
        {
            if ((placement as IfcLocalPlacement) != null)
            {
                Plane position = GetPositionFromAxisPlacement((placement as IfcLocalPlacement).RelativePlacement);

                IfcObjectPlacement ptr = (placement as IfcLocalPlacement).PlacementRelTo;

                if (ptr == null)
                {
                    return Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, position);
                }
                else
                {
                    Plane nextPlane;
                    var nxtTrans = GetPlacementTransformation(ptr, out nextPlane);
                    var curTrans = Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, position);

                    // Order matters: nxtTrans * curTrans applies the child's mapping first and the
                    // parent's after it.
                    return nxtTrans * curTrans;
                }
            }
            else
            {
                return Rhino.Geometry.Transform.Unset;
            }
        }

        /// <summary>
        /// Recursive helper for the public overload; nextPlane reports WorldXY at the root of the
        /// chain and the level's own position otherwise, and the public overload does not read it.
        /// </summary>
        private static Rhino.Geometry.Transform GetPlacementTransformation(IfcObjectPlacement placement, out Plane nextPlane)
        {
            if ((placement as IfcLocalPlacement) != null)
            {
                Plane position = GetPositionFromAxisPlacement((placement as IfcLocalPlacement).RelativePlacement);

                IfcObjectPlacement ptr = (placement as IfcLocalPlacement).PlacementRelTo;

                if (ptr == null)
                {
                    Rhino.Geometry.Transform curTrans = Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, position);
                    nextPlane = Plane.WorldXY;

                    return curTrans;
                }
                else
                {
                    Plane nPlane;
                    Rhino.Geometry.Transform nxtTrans = GetPlacementTransformation(ptr, out nPlane);

                    Rhino.Geometry.Transform curTrans = Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, position);
                    nextPlane = position;

                    return nxtTrans * curTrans;
                }
            }
            else
            {
                nextPlane = Plane.Unset;
                return Rhino.Geometry.Transform.Unset;
            }
        }

        /// <summary>
        /// Builds a plane from a 2D or 3D axis placement, with the origin from Location and the
        /// first two P axes as the plane's in-plane directions; 2D placements sit at z = 0. Any
        /// other placement kind gives Plane.Unset. Unlike GetLocation, no explicit Axis or
        /// RefDirection is read here.
        /// </summary>
        private static Plane GetPositionFromAxisPlacement(IfcAxis2Placement axisPlacement)
        {
            Plane pln = new Plane();

            if (axisPlacement is IfcAxis2Placement2D)
            {
                List<XbimVector3D> coords = (axisPlacement as IfcAxis2Placement2D).P;
                var location = GetPositionPoint((axisPlacement as IfcAxis2Placement2D).Location as IfcCartesianPoint);

                var xAxis = new Vector3d(coords.ElementAt(0).X, coords.ElementAt(0).Y, coords.ElementAt(0).Z);
                var zAxis = new Vector3d(coords.ElementAt(1).X, coords.ElementAt(1).Y, coords.ElementAt(1).Z);

                Point3d origin = new Point3d(location.Item1, location.Item2, 0);

                pln = new Plane(origin, xAxis, zAxis);
            }

            else if (axisPlacement is IfcAxis2Placement3D)
            {
                var location = GetPositionPoint((axisPlacement as IfcAxis2Placement3D).Location as IfcCartesianPoint);
                List<XbimVector3D> coords = (axisPlacement as IfcAxis2Placement3D).P;

                var xAxis = new Vector3d(coords.ElementAt(0).X, coords.ElementAt(0).Y, coords.ElementAt(0).Z);
                var zAxis = new Vector3d(coords.ElementAt(1).X, coords.ElementAt(1).Y, coords.ElementAt(1).Z);

                Point3d origin = new Point3d(location.Item1, location.Item2, location.Item3);

                pln = new Plane(origin, xAxis, zAxis);
            }
            else
            {
                return Plane.Unset;
            }

            return pln;
        }

        /// <summary>
        /// Builds the transform of a mapped item's target operator. LocalOrigin with Axis1 and
        /// Axis2 defines a plane, world XY is mapped onto it, and then a uniform Scale, 1 when
        /// absent, is applied about that plane. Missing axes fall back to world X and Y as a pair,
        /// so a single given axis is ignored. Example: origin (10, 0, 0), default axes and scale 2
        /// move (1, 0, 0) to (11, 0, 0) and then to (12, 0, 0).
        /// </summary>
        private static Rhino.Geometry.Transform GetMappedItemCartesianTransformator(IfcCartesianTransformationOperator cartesianTransformatorOperator)
        {
            if ((cartesianTransformatorOperator as IfcCartesianTransformationOperator2D) != null)
            {
                var cartesianTransformatorOperator2D = cartesianTransformatorOperator as IfcCartesianTransformationOperator2D;
                var localOrigin = GetPositionPoint(cartesianTransformatorOperator2D.LocalOrigin);
                var locPt = new Point3d(localOrigin.Item1, localOrigin.Item2, localOrigin.Item3);
                double loisCartesianTransformatorOperator2DScale = (double)(cartesianTransformatorOperator2D.Scale.HasValue ? cartesianTransformatorOperator2D.Scale.Value : (IfcReal)1.0);

                var locAxis1 = GetDirection(cartesianTransformatorOperator2D.Axis1);
                var locAxis2 = GetDirection(cartesianTransformatorOperator2D.Axis2);

                Vector3d xAxis = Vector3d.XAxis;
                Vector3d yAxis = Vector3d.YAxis;

                if ((locAxis1 != null && locAxis2 != null))
                {
                    xAxis = new Vector3d(locAxis1.Item1, locAxis1.Item2, locAxis1.Item3);
                    yAxis = new Vector3d(locAxis2.Item1, locAxis2.Item2, locAxis2.Item3);
                }

                var localGeoPlane = new Plane(locPt, xAxis, yAxis);
                Rhino.Geometry.Transform localPlanToGeoPlane = Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, localGeoPlane);
                // In 2D the Z factor stays 1, so only in-plane dimensions are scaled.
                Rhino.Geometry.Transform scale = Rhino.Geometry.Transform.Scale(localGeoPlane, loisCartesianTransformatorOperator2DScale, loisCartesianTransformatorOperator2DScale, 1);

                return scale * localPlanToGeoPlane;
            }
            else if ((cartesianTransformatorOperator as IfcCartesianTransformationOperator3D) != null)
            {
                var cartesianTransformatorOperator3D = cartesianTransformatorOperator as IfcCartesianTransformationOperator3D;
                var localOrigin = GetPositionPoint(cartesianTransformatorOperator3D.LocalOrigin);
                var locPt = new Point3d(localOrigin.Item1, localOrigin.Item2, localOrigin.Item3);
                double cartesianTransformatorOperator3DScale = (double)(cartesianTransformatorOperator3D.Scale.HasValue ? cartesianTransformatorOperator3D.Scale.Value : (IfcReal)1.0);

                var locAxis1 = GetDirection(cartesianTransformatorOperator3D.Axis1);
                var locAxis2 = GetDirection(cartesianTransformatorOperator3D.Axis2);
                var locAxis3 = GetDirection(cartesianTransformatorOperator3D.Axis3);

                Vector3d xAxis = Vector3d.XAxis;
                Vector3d yAxis = Vector3d.YAxis;
                Vector3d zAxis = Vector3d.ZAxis;

                if ((locAxis1 != null && locAxis2 != null))
                {
                    xAxis = new Vector3d(locAxis1.Item1, locAxis1.Item2, locAxis1.Item3);
                    yAxis = new Vector3d(locAxis2.Item1, locAxis2.Item2, locAxis2.Item3);
                    if (locAxis3 != null) zAxis = new Vector3d(locAxis3.Item1, locAxis3.Item2, locAxis3.Item3);
                }

                var localGeoPlane = new Plane(locPt, xAxis, yAxis);
                Rhino.Geometry.Transform localPlanToGeoPlane = Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, localGeoPlane);
                // The 3D operator scales uniformly in all three plane directions, unlike the 2D
                // case.
                Rhino.Geometry.Transform scale = Rhino.Geometry.Transform.Scale(localGeoPlane, cartesianTransformatorOperator3DScale, cartesianTransformatorOperator3DScale, cartesianTransformatorOperator3DScale);

                return scale * localPlanToGeoPlane;
            }

            return Rhino.Geometry.Transform.ZeroTransformation;
        }

        /// <summary>
        /// Meshes one IfcRevolvedAreaSolid: its profile is rebuilt the same way as in
        /// GetSweptSolid, revolved by the solid's Angle about the AxisLine, and then moved from
        /// world XY into the solid's Position. Here every failure returns without touching the
        /// result list, instead of returning null for the whole representation, so meshes from
        /// other items survive.
        /// </summary>
        private static void GetRevolvedSolid(IfcRevolvedAreaSolid revolvedAreaSolid, ref List<GeometryBase> result)
        {
            Plane location = GetLocation(revolvedAreaSolid.Position);
            Point3d pOnLine = new Point3d(revolvedAreaSolid.AxisLine.Pnt.X, revolvedAreaSolid.AxisLine.Pnt.Y, revolvedAreaSolid.AxisLine.Pnt.Z);
            Vector3d extrudeDirection = new Vector3d(revolvedAreaSolid.AxisLine.Orientation.X, revolvedAreaSolid.AxisLine.Orientation.Y, revolvedAreaSolid.AxisLine.Orientation.Z);
            // The axis line starts at the AxisLine point and spans the Orientation components;
            // both are in the profile's local coordinates, since the Position transform is applied
            // only after revolving.
            Line axisLine = new Line(pOnLine, extrudeDirection);
            double angle = (double)revolvedAreaSolid.Angle.Value;
            var profileDefinition = revolvedAreaSolid.SweptArea;
            List<Curve> outerCurves = new List<Curve>();
            List<Curve> innerCurves = new List<Curve>();

            Curve[] crvs;
            Curve[] holes;


            if ((profileDefinition as IfcArbitraryClosedProfileDef) != null)
            {
                if ((((profileDefinition as IfcArbitraryClosedProfileDef).OuterCurve as IfcIndexedPolyCurve) != null))
                {
                    var curve = (((profileDefinition as IfcArbitraryClosedProfileDef).OuterCurve as IfcIndexedPolyCurve));
                    var segments = curve.Segments;
                    var pointList = curve.Points;

                    if (pointList == null)
                    {
                        return;
                    }

                    // With no segments the point list is used directly as a polyline boundary,
                    // after duplicate points are removed.
                    if (segments.Count == 0)
                    {
                        List<Point3d> tmpPts = new List<Point3d>();

                        if (pointList is IfcCartesianPointList2D)
                        {
                            foreach (var coord in (pointList as IfcCartesianPointList2D).CoordList)
                            {
                                tmpPts.Add(new Point3d(coord[0], coord[1], 0));
                            }

                            var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                            if (finalPtList.Count >= 2)
                            {
                                outerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                            }
                        }
                        else if (pointList is IfcCartesianPointList3D)
                        {
                            foreach (var coord in (pointList as IfcCartesianPointList3D).CoordList)
                            {
                                tmpPts.Add(new Point3d(coord[0], coord[1], coord[2]));
                            }

                            var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                            if (finalPtList.Count >= 2)
                            {
                                outerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                            }
                        }
                        else
                        {
                            // A point list that is neither 2D nor 3D leaves the result list
                            // unchanged.
                            return;
                        }
                    }
                    else
                    {
                        foreach (var segment in segments)
                        {
                            if (segment is IfcLineIndex)
                            {
                                var line = CreateLineSegment(segment, pointList);

                                if (line != null && line.IsValid)
                                {
                                    outerCurves.Add(line);
                                }

                                continue;
                            }

                            if (segment is IfcArcIndex)
                            {
                                var arc = CreateCircleSegment(segment, pointList);
                                if (arc != Arc.Unset)
                                {
                                    outerCurves.Add(arc.ToNurbsCurve());
                                }

                                continue;
                            }
                        }
                    }

                    // If profile definition is ArbitraryClosedProfileDefWithVoids
                    if (((profileDefinition as IfcArbitraryProfileDefWithVoids) != null && (profileDefinition as IfcArbitraryProfileDefWithVoids).InnerCurves.Any()))
                    {
                        foreach (var iCurve in (profileDefinition as IfcArbitraryProfileDefWithVoids).InnerCurves)
                        {
                            var innerCurve = iCurve as IfcIndexedPolyCurve;
                            if (innerCurve == null)
                            {
                                continue;
                            }
                            var iSegments = innerCurve.Segments;
                            var iPointList = innerCurve.Points;

                            // A void without a point list ends the method before any mesh is
                            // built, so the outer profile is lost too.
                            if (iPointList == null)
                            {
                                return;
                            }

                            if (iSegments.Count == 0)
                            {
                                List<Point3d> tmpPts = new List<Point3d>();

                                if (iPointList is IfcCartesianPointList2D)
                                {
                                    foreach (var coord in (iPointList as IfcCartesianPointList2D).CoordList)
                                    {
                                        tmpPts.Add(new Point3d(coord[0], coord[1], 0));
                                    }

                                    var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                    if (finalPtList.Count >= 2)
                                    {
                                        innerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                    }
                                }
                                else if (iPointList is IfcCartesianPointList3D)
                                {
                                    foreach (var coord in (iPointList as IfcCartesianPointList3D).CoordList)
                                    {
                                        tmpPts.Add(new Point3d(coord[0], coord[1], coord[2]));
                                    }

                                    var finalPtList = IFCImportGenerateGeometry.RemoveDuplicatePoints(tmpPts, 0.00001);

                                    if (finalPtList.Count >= 2)
                                    {
                                        innerCurves.Add(Curve.CreateInterpolatedCurve(finalPtList, 1));
                                    }
                                }
                            }
                            else
                            {
                                foreach (var segment in iSegments)
                                {
                                    if (segment is IfcLineIndex)
                                    {
                                        var line = CreateLineSegment(segment, iPointList);

                                        if (line != null && line.IsValid)
                                        {
                                            innerCurves.Add(line);
                                        }

                                        continue;
                                    }

                                    if (segment is IfcArcIndex)
                                    {
                                        var arc = CreateCircleSegment(segment, iPointList);
                                        if (arc != Arc.Unset)
                                        {
                                            innerCurves.Add(arc.ToNurbsCurve());
                                        }

                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outer curves that are not indexed poly curves give no revolved mesh.
                    return;
                }
            }
            // If profile definition is IfcRectangleProfile
            else if ((profileDefinition as IfcRectangleProfileDef) != null)
            {
                // The rectangle is centred on its Position just as in the extrusion path, so XDim
                // 4 and YDim 2 span [-2, 2] by [-1, 1].
                IfcRectangleProfileDef rectangleProfileDef = (profileDefinition as IfcRectangleProfileDef);
                double rectPosXDim = (double)rectangleProfileDef.XDim;
                double rectPosYDim = (double)rectangleProfileDef.YDim;

                var pl = GetPositionFromAxisPlacement(rectangleProfileDef.Position);
                var xInt = new Interval(-rectPosXDim / 2, rectPosXDim / 2);
                var yInt = new Interval(-rectPosYDim / 2, rectPosYDim / 2);

                outerCurves.Add((new Rectangle3d(pl, xInt, yInt)).ToNurbsCurve());
            }
            // If profile definition is IfcCircleProfileDef
            else if ((profileDefinition as IfcCircleProfileDef) != null)
            {
                IfcCircleProfileDef circleProfileDef = (profileDefinition as IfcCircleProfileDef);
                var cirPosRadius = (double)circleProfileDef.Radius;

                var pl = GetPositionFromAxisPlacement(circleProfileDef.Position);

                outerCurves.Add(new Circle(pl, cirPosRadius).ToNurbsCurve());
            }
            else
            {
                // Any other profile type adds nothing to the result list.
                return;
            }

            // Exactly one joined outer curve is required; otherwise nothing is added, and open
            // holes are dropped below.
            crvs = Curve.JoinCurves(outerCurves);
            holes = Curve.JoinCurves(innerCurves);

            if (crvs.Length == 1)
            {
                var target = crvs[0];

                holes = holes.Where(p => p.IsClosed).ToArray();

                if (!target.IsClosed)
                {
                    // The outer boundary is closed with a straight line from its end back to its
                    // start before revolving.
                    target = Curve.JoinCurves(new List<Curve>() { target, new Line(target.PointAtEnd, target.PointAtStart).ToNurbsCurve() })[0];
                }

                Mesh revolvedMesh = null;

                if (holes.Any())
                {
                    revolvedMesh = IFCImportGenerateGeometry.GenerateMeshRevolve(target, holes, axisLine, angle);
                }
                else
                {
                    revolvedMesh = IFCImportGenerateGeometry.GenerateMeshRevolve(target, axisLine, angle);
                }

                // The mesh is moved into the solid's Position only when that plane could be built;
                // otherwise it stays in local coordinates.
                if (location != Plane.Unset && location.IsValid)
                {
                    revolvedMesh.Transform(Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, location));
                }

                result.Add(revolvedMesh);
            }
        }

        #endregion
    }
}

/*
 * Reads an IFC4 model held in an xbim IfcStore and turns it into values a Grasshopper component
 * can output: enumerators over the spatial hierarchy, element attributes with layer names and
 * surface colours, property sets flattened into parallel string lists, and Rhino geometry.
 * UnwrapGeometry dispatches on a representation's type label to handlers that collect points and
 * one-based IFC indices, shift the indices to zero-based and pass them to
 * IFCImportGenerateGeometry builders; mapped items loop back into UnwrapGeometry and are
 * transformed afterwards. Placement helpers turn IFC axis placements and chains of local
 * placements into Rhino planes and transforms, with parent transforms applied after child ones.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;

namespace EndPoints.Engine
{
    /// <summary>
    /// Engine methods for importing the IFC files
    /// </summary>
    internal static partial class IFCImport4
    {
        #region RetrieveData

        /// <summary>
        /// Returns the opened store's schema as the name of its SchemaVersion enum member; callers
        /// that branch on it compare against that exact text, and nothing else about the model is
        /// read.
        /// </summary>
        internal static string GetIFCVersion(IfcStore ifcStore)
        {
            string schemaID = ifcStore.SchemaVersion.ToString();

            return schemaID;
        }

        /// <summary>
        /// Get the projects based on the current IFC4 version of the platform for a given IFC model.
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcProject> GetProjects(IfcStore ifcStore)
        {
            // Walks the store's instances and keeps the IfcProject entities, so a file with
            // several projects yields each of them and a file without one yields an empty
            // enumerator; the caller must call MoveNext before reading Current.
            return ifcStore.Instances.OfType<IfcProject>().GetEnumerator();
        }

        /// <summary>
        /// Get the sites based on the current IFC4 version of the platform for a given IFC project.
        /// </summary>
        /// <param name="ifcProject"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcSite> GetSites(IfcProject project)
        {
            // Select is deferred, so the project's Sites relation is read only as the caller
            // advances the enumerator, and the `as` cast hands back null for any item that is not
            // an IfcSite instead of skipping it, so Current can be null.
            return project.Sites.Select(p => p as IfcSite).GetEnumerator();
        }

        /// <summary>
        /// Get the facilities based on the current IFC4 version of the platform for a given IFC model.
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcBuilding> GetFacilities(IfcStore ifcStore)
        {
            // Returns every IfcBuilding in the model no matter which project or site aggregates
            // it, whereas the overload taking a project only follows that project's Buildings
            // relation; a model with two projects gives the buildings of both here.
            return ifcStore.Instances.OfType<IfcBuilding>().GetEnumerator();
        }

        /// <summary>
        /// Get the facilities based on the current IFC4 version of the platform for a given IFC project.
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcBuilding> GetFacilities(IfcProject project)
        {
            // Only buildings reachable through this project's Buildings relation come back; as in
            // GetSites the deferred Select casts with `as`, so an item that is not a building
            // appears as null rather than being dropped.
            return project.Buildings.Select(p => p as IfcBuilding).GetEnumerator();
        }

        /// <summary>
        /// Get the facility parts based on the current IFC4 version of the platform for a given IFC facility.
        /// </summary>
        /// <param name="ifcBuilding"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcBuildingStorey> GetFacilityParts(IfcBuilding facility)
        {
            // Storeys come from the building's BuildingStoreys relation with the same deferred
            // `as` cast, so an entry that is not an IfcBuildingStorey shows up as null, and the
            // enumerator must be advanced with MoveNext before the first Current.
            return facility.BuildingStoreys.Select(p => p as IfcBuildingStorey).GetEnumerator();
        }


        /// <summary>
        /// Get the contents of the site
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcProduct> GetSiteElements(IfcSite site)
        {
            // The result is a snapshot list: every containment relation pointing at this site is
            // opened and its related products copied in order, so a product listed by two
            // relations appears twice, and a site without containment relations gives an empty
            // enumerator rather than null.
            List<IfcProduct> siteElements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure containedSpatialStructure in site.ContainsElements)
            {
                foreach (IfcProduct prod in containedSpatialStructure.RelatedElements) 
                { 
                    siteElements.Add(prod);
                }
            }

            // The cast boxes the list's enumerator into the interface, so the caller advances one
            // shared enumerator object; only products related directly through ContainsElements
            // are included, not those held by sub-spaces or aggregated parts of the site.
            return (IEnumerator<IfcProduct>)siteElements.GetEnumerator();
        }

        /// <summary>
        /// Get the contents of the building
        /// </summary>
        /// <param name="facility"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcProduct> GetFacilityElements(IfcBuilding facility)
        {
            // Same flattening as for sites, applied to a building: products from each
            // ContainsElements relation are appended in relation order, duplicates are kept, and a
            // building with no containment relation returns an empty enumerator.
            List<IfcProduct> facilityElements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure containedSpatialStructure in facility.ContainsElements)
            {
                foreach (IfcProduct prod in containedSpatialStructure.RelatedElements) { facilityElements.Add(prod); }
            }

            return (IEnumerator<IfcProduct>)facilityElements.GetEnumerator();
        }


        /// <summary>
        /// Get the contents of the Building Storey
        /// </summary>
        /// <param name="facilityPart"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcProduct> GetFacilityPartElements(IfcBuildingStorey facilityPart)
        {
            // Storey contents follow the same rule: only products placed directly in the storey by
            // a containment relation are listed, while elements aggregated into an assembly are
            // gathered by UnwrapAssembly instead.
            List<IfcProduct> facilityPartElements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure containedSpatialStructure in facilityPart.ContainsElements)
            {
                foreach (IfcProduct prod in containedSpatialStructure.RelatedElements)
                {
                    facilityPartElements.Add(prod);
                }
            }

            return (IEnumerator<IfcProduct>)facilityPartElements.GetEnumerator();
        }


        /// <summary>
        /// Get the representations of an ifc building element IfcElement
        /// </summary>
        /// <param name="ifcBuildingElement"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcRepresentation> UnwrapElement(IfcElement ifcBuildingElement, out string name, out string material, out string description, out string type, out List<GH_Colour> color, out List<string> layer)
        {
            // Name and description come straight from the attributes; material is filled only when
            // the element's material is a single IfcMaterial, and any other material selection
            // fails the `as` cast and leaves material null.
            name = ifcBuildingElement.Name;
            material = (ifcBuildingElement.Material as Xbim.Ifc4.MaterialResource.IfcMaterial)?.Name;
            description = ifcBuildingElement.Description;
            // type is the runtime entity class name, for example "IfcWall" for a wall instance,
            // not a predefined type or the name of a related type object.
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name;

            // Both out lists are created before the early return below, so a caller receives
            // non-null, possibly empty layer and colour lists even when the element has no
            // representation and the method returns null.
            layer = new List<string>();
            color = new List<GH_Colour>();
            IfcProductRepresentation buildingElementRepresentation = ifcBuildingElement.Representation;
            if (buildingElementRepresentation == null)
            {
                return null;
            }

            // The returned enumerator is taken here, independent of the loop below, and sits
            // before the first representation; the caller has to call MoveNext before reading
            // Current.
            IEnumerator<IfcRepresentation>  ret = buildingElementRepresentation.Representations.GetEnumerator();

            foreach (IfcRepresentation r in buildingElementRepresentation.Representations)
            {
                // Layer names of every representation are appended in representation order with no
                // de-duplication, so a representation on two layers contributes two names and two
                // representations on one layer give that name twice.
                layer.AddRange(r.LayerAssignments.Select(p => p.Name.ToString()).ToList());

                foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem p in r.Items)
                {
                    // Colours are collected by walking item, styled item, style assignment,
                    // surface style and surface style element; only IfcSurfaceStyleRendering
                    // entries yield a colour, so plain shading or texture styles add nothing, and
                    // the colour list is not aligned index by index with representations or items.
                    foreach (Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem style in p.StyledByItem) 
                    { 
                        foreach (Xbim.Ifc4.PresentationAppearanceResource.IfcStyleAssignmentSelect styleAssignment in style.Styles) 
                        {
                            foreach (Xbim.Ifc4.Interfaces.IIfcSurfaceStyle surfaceStyle in styleAssignment.SurfaceStyles) 
                            {
                                foreach (Xbim.Ifc4.Interfaces.IIfcSurfaceStyleElementSelect surfaceStyleItem in surfaceStyle.Styles)
                                {
                                    if (surfaceStyleItem is Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleRendering rendering) 
                                    {
                                        try
                                        {
                                            // Alpha is (1 − Transparency) × 255 with a missing
                                            // transparency read as 0, so an opaque style gives
                                            // 255; for transparency 0.25 and a red of 0.5 the
                                            // values 191.25 and 127.5 become 191 and 128, since
                                            // Convert.ToInt32 rounds halves to even. A component
                                            // outside 0..255 makes FromArgb throw, and the empty
                                            // catch then skips that colour only.
                                            color.Add(new GH_Colour(System.Drawing.Color.FromArgb(Convert.ToInt32((1 - (double)(rendering.Transparency ?? 0)) * 255), Convert.ToInt32((rendering.SurfaceColour.Red * 255)), Convert.ToInt32((rendering.SurfaceColour.Green * 255)), Convert.ToInt32((rendering.SurfaceColour.Blue * 255)))));
                                        }
                                        catch 
                                        { 
                                        }
                                    }
                                }
                            }
                        }
                    }
                } 
            }

            // Returns the enumerator captured before the loop; the colour and layer collection has
            // no effect on it, so it yields all representations whether or not they carried styles
            // or layers.
            return ret;
        }


        /// <summary>
        /// Get the provenient element of the representations of an ifc building element IfcElement
        /// </summary>
        /// <param name="ifcBuildingElement"></param>
        /// <returns></returns>
        internal static void UnwrapElement(IfcTypeObject ifcBuildingElement, out string name, out string material, out string description, out string type)
        {
            // Type-object counterpart of the element overload: the same four text values are
            // filled from the type definition, with the same single-IfcMaterial rule for material,
            // but there is no geometry, layer or colour output and nothing is returned.
            name = ifcBuildingElement.Name;
            material = (ifcBuildingElement.Material as Xbim.Ifc4.MaterialResource.IfcMaterial)?.Name;
            description = ifcBuildingElement.Description;
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name;
        }

        /// <summary>
        /// Get the elements aggregated by an ifc element assembly and the layers of its representations
        /// </summary>
        /// <param name="ifcStore"></param>
        /// <param name="ifcElementAssembly"></param>
        /// <returns></returns>
        internal static IEnumerator<IfcElement> UnwrapAssembly(IfcStore ifcStore, IfcElementAssembly ifcElementAssembly, out string name, out string material, out string description, out string type, out List<string> layer)
        {
            // The assembly's own attributes are read as in UnwrapElement, with material null
            // unless it is a single IfcMaterial; no colour is gathered for assemblies.
            name = ifcElementAssembly.Name;
            material = (ifcElementAssembly.Material as Xbim.Ifc4.MaterialResource.IfcMaterial)?.Name;
            description = ifcElementAssembly.Description;
            type = ifcElementAssembly.GetType().Name;

            layer = new List<string>();
            List<IfcElement> assemblyElements = new List<IfcElement>();
            // Parts are found by scanning every IfcRelAggregates in the whole store and matching
            // its RelatingObject to the assembly, so each call repeats a full scan whose cost
            // grows with the model's relation count.
            foreach (IfcRelAggregates relAggregates in ifcStore.Instances.OfType<IfcRelAggregates>())
            {
                if (relAggregates.RelatingObject == ifcElementAssembly)
                {
                    foreach (IfcObjectDefinition relatedObject in relAggregates.RelatedObjects)
                    {
                        // Aggregated objects that are not an IfcElement, such as spatial elements,
                        // are dropped; nested assemblies stay in the list as IfcElementAssembly
                        // entries and are not expanded here.
                        IfcElement element = relatedObject as IfcElement;
                        if (element != null)
                        {
                            assemblyElements.Add(element);
                        }
                    }
                }
            }

            // Without a representation the collected parts are returned at once and the layer list
            // stays empty but non-null.
            IfcProductRepresentation assemblyRepresentation = ifcElementAssembly.Representation;
            if (assemblyRepresentation == null)
            {
                return (IEnumerator<IfcElement>)assemblyElements.GetEnumerator();
            }

            // Layer names come from each representation of the assembly itself, not from its
            // parts, and are appended without de-duplication.
            foreach (IfcRepresentation r in assemblyRepresentation.Representations)
            {
                layer.AddRange(r.LayerAssignments.Select(p => p.Name.ToString()).ToList());
            }

            return (IEnumerator<IfcElement>)assemblyElements.GetEnumerator();
        }

        /// <summary>
        /// Extract the psets of an ifcSite, if there is no psets one will create an empty list
        /// </summary>
        /// <param name="IfcSite"></param>
        /// <param name="PSetsName"></param>
        /// <param name="PSetsDescription"></param>
        /// <param name="PSetsAttrbutesNames"></param>
        /// <param name="PSetsAttrbutesDescriptions"></param>
        /// <param name="PSetsAttrbutesValues"></param>
        /// <param name="PSetsAttrbutesUnits"></param>
        internal static void UnwrapPropertySets(IfcSite IfcSite, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // All six outs start null so the code below can tell whether any property set was
            // found; the final block replaces any still-null value with a fresh list, so no out
            // value is null on return.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // Only relations whose definition is an IfcPropertySet are kept, so quantity sets and
            // other property definitions are skipped; property sets held on a type object rather
            // than reached through IsDefinedBy are not read.
            List<IfcPropertySet> ep = (IfcSite.IsDefinedBy).ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet).ToList();

            if (ep.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                // Each property set adds one entry to PSetsName and PSetsDescription and one inner
                // list to each attribute output, so index i of every output refers to the same
                // set; sets "A" with three single values and "B" with none give PSetsName
                // ["A","B"] and PSetsAttrbutesNames [[three names], []].
                foreach (IfcPropertySet pp in ep)
                {
                    PSetsName.Add(pp.Name);
                    // An absent description adds null, keeping the description list in step with
                    // PSetsName.
                    PSetsDescription.Add(pp.Description?.Value.ToString());

                    List<string> names = new List<string>();
                    List<string> values = new List<string>();
                    List<string> units = new List<string>();
                    List<string> descriptions = new List<string>();

                    foreach (Xbim.Ifc4.PropertyResource.IfcProperty p1 in pp.HasProperties)
                    {
                        // Only single-value properties are listed; enumerated, bounded, list,
                        // table, reference and complex properties are skipped, so the inner lists
                        // can be shorter than HasProperties.
                        if (p1 is Xbim.Ifc4.PropertyResource.IfcPropertySingleValue pss)
                        {
                            names.Add(pss.Name);
                            // A missing nominal value or unit gives a null entry rather than
                            // dropping the property, so names, values, units and descriptions of
                            // one set always have the same length.
                            values.Add(pss.NominalValue?.Value?.ToString());
                            units.Add(pss.Unit?.Name());
                            descriptions.Add(pss.Description?.Value.ToString());
                        }
                    }
                    PSetsAttrbutesNames.Add(names);
                    PSetsAttrbutesValues.Add(values);
                    PSetsAttrbutesUnits.Add(units);
                    PSetsAttrbutesDescriptions.Add(descriptions);
                }
            }

            // Fallback when the entity has no property set: names and descriptions become empty
            // lists, but each attribute output becomes a list holding one empty inner list, so in
            // this case PSetsName.Count is 0 while PSetsAttrbutesNames.Count is 1; code pairing
            // the outputs by index has to allow for this.
            PSetsName = (PSetsName != null) ? PSetsName : new List<string>();
            PSetsDescription = (PSetsDescription != null) ? PSetsDescription : new List<string>();
            PSetsAttrbutesNames = (PSetsAttrbutesNames != null) ? PSetsAttrbutesNames : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesValues = (PSetsAttrbutesValues != null) ? PSetsAttrbutesValues : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesUnits = (PSetsAttrbutesUnits != null) ? PSetsAttrbutesUnits : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesDescriptions = (PSetsAttrbutesDescriptions != null) ? PSetsAttrbutesDescriptions : new List<List<string>>() { new List<string>() };
        }


        /// <summary>
        /// Extract the psets of an ifcBuildingElement, if there is no psets one will create an empty list
        /// </summary>
        /// <param name="ifcBuildingElement"></param>
        /// <param name="PSetsName"></param>
        /// <param name="PSetsDescription"></param>
        /// <param name="PSetsAttrbutesNames"></param>
        /// <param name="PSetsAttrbutesDescriptions"></param>
        /// <param name="PSetsAttrbutesValues"></param>
        /// <param name="PSetsAttrbutesUnits"></param>
        internal static void UnwrapPropertySets(IfcElement ifcBuildingElement, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Same extraction as the site overload, applied to an element occurrence; the outputs
            // keep the same index pairing and the same fallback shape when the element has no
            // property set.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // For an element this reaches the property sets attached to the occurrence itself;
            // sets defined on the element's type object stay out of these lists.
            List<IfcPropertySet> ep = (ifcBuildingElement.IsDefinedBy).ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet).ToList();

            if (ep.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (IfcPropertySet pp in ep)
                {
                    PSetsName.Add(pp.Name);
                    PSetsDescription.Add(pp.Description?.Value.ToString());

                    List<string> names = new List<string>();
                    List<string> values = new List<string>();
                    List<string> units = new List<string>();
                    List<string> descriptions = new List<string>();

                    foreach (Xbim.Ifc4.PropertyResource.IfcProperty p1 in pp.HasProperties)
                    {
                        if (p1 is Xbim.Ifc4.PropertyResource.IfcPropertySingleValue pss)
                        {
                            names.Add(pss.Name);
                            // The value text is the underlying .NET value's ToString, so an
                            // IfcBoolean true appears as "True" and a length measure as a number
                            // in the current culture's format, with no unit appended.
                            values.Add(pss.NominalValue?.Value?.ToString());
                            // A unit appears only when the property carries its own unit; a
                            // property relying on the project's default units yields null at this
                            // index.
                            units.Add(pss.Unit?.Name());
                            descriptions.Add(pss.Description?.Value.ToString());
                        }
                    }
                    PSetsAttrbutesNames.Add(names);
                    PSetsAttrbutesValues.Add(values);
                    PSetsAttrbutesUnits.Add(units);
                    PSetsAttrbutesDescriptions.Add(descriptions);
                }
            }

            PSetsName = (PSetsName != null) ? PSetsName : new List<string>();
            PSetsDescription = (PSetsDescription != null) ? PSetsDescription : new List<string>();
            PSetsAttrbutesNames = (PSetsAttrbutesNames != null) ? PSetsAttrbutesNames : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesValues = (PSetsAttrbutesValues != null) ? PSetsAttrbutesValues : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesUnits = (PSetsAttrbutesUnits != null) ? PSetsAttrbutesUnits : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesDescriptions = (PSetsAttrbutesDescriptions != null) ? PSetsAttrbutesDescriptions : new List<List<string>>() { new List<string>() };
        }


        /// <summary>
        /// Extract the psets of an ifcBuilding, if there is no psets one will create an empty list
        /// </summary>
        /// <param name="ifcBuilding"></param>
        /// <param name="PSetsName"></param>
        /// <param name="PSetsDescription"></param>
        /// <param name="PSetsAttrbutesNames"></param>
        /// <param name="PSetsAttrbutesDescriptions"></param>
        /// <param name="PSetsAttrbutesValues"></param>
        /// <param name="PSetsAttrbutesUnits"></param>
        internal static void UnwrapPropertySets(IfcBuilding ifcBuilding, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Building version of the same extraction; every pset found through IsDefinedBy gives
            // one row across the six outputs.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            List<IfcPropertySet> ep = (ifcBuilding.IsDefinedBy).ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet).ToList();

            // Count() on the materialised list simply checks that at least one property set was
            // found before any output lists are created.
            if (ep.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (IfcPropertySet pp in ep)
                {
                    PSetsName.Add(pp.Name);
                    PSetsDescription.Add(pp.Description?.Value.ToString());

                    List<string> names = new List<string>();
                    List<string> values = new List<string>();
                    List<string> units = new List<string>();
                    List<string> descriptions = new List<string>();

                    foreach (Xbim.Ifc4.PropertyResource.IfcProperty p1 in pp.HasProperties)
                    {
                        if (p1 is Xbim.Ifc4.PropertyResource.IfcPropertySingleValue pss)
                        {
                            names.Add(pss.Name);
                            // A property whose nominal value is missing still adds its name, with
                            // null as value, so a building pset listing "Height" without a value
                            // gives names ["Height"] and values [null].
                            values.Add(pss.NominalValue?.Value?.ToString());
                            units.Add(pss.Unit?.Name());
                            descriptions.Add(pss.Description?.Value.ToString());
                        }
                    }
                    PSetsAttrbutesNames.Add(names);
                    PSetsAttrbutesValues.Add(values);
                    PSetsAttrbutesUnits.Add(units);
                    PSetsAttrbutesDescriptions.Add(descriptions);
                }
            }

            PSetsName = (PSetsName != null) ? PSetsName : new List<string>();
            PSetsDescription = (PSetsDescription != null) ? PSetsDescription : new List<string>();
            PSetsAttrbutesNames = (PSetsAttrbutesNames != null) ? PSetsAttrbutesNames : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesValues = (PSetsAttrbutesValues != null) ? PSetsAttrbutesValues : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesUnits = (PSetsAttrbutesUnits != null) ? PSetsAttrbutesUnits : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesDescriptions = (PSetsAttrbutesDescriptions != null) ? PSetsAttrbutesDescriptions : new List<List<string>>() { new List<string>() };
        }


        /// <summary>
        /// Extract the psets of an ifcbuildingStorey, if there is no psets one will create an empty list
        /// </summary>
        /// <param name="ifcBuildingStorey"></param>
        /// <param name="PSetsName"></param>
        /// <param name="PSetsDescription"></param>
        /// <param name="PSetsAttrbutesNames"></param>
        /// <param name="PSetsAttrbutesDescriptions"></param>
        /// <param name="PSetsAttrbutesValues"></param>
        /// <param name="PSetsAttrbutesUnits"></param>
        internal static void UnwrapPropertySets(IfcBuildingStorey ifcBuildingStorey, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Storey version of the same extraction, with identical output shapes and the same
            // fallback of one empty inner list per attribute output.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // Only property sets linked to the storey through IsDefinedBy are listed; quantity
            // sets on the storey are filtered out by the type test.
            List<IfcPropertySet> ep = (ifcBuildingStorey.IsDefinedBy).ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet).ToList();

            if (ep.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (IfcPropertySet pp in ep)
                {
                    PSetsName.Add(pp.Name);
                    PSetsDescription.Add(pp.Description?.Value.ToString());

                    List<string> names = new List<string>();
                    List<string> values = new List<string>();
                    List<string> units = new List<string>();
                    List<string> descriptions = new List<string>();

                    foreach (Xbim.Ifc4.PropertyResource.IfcProperty p1 in pp.HasProperties)
                    {
                        // Properties other than single values are skipped, so a storey set holding
                        // one single value and one enumerated value yields inner lists of length
                        // one.
                        if (p1 is Xbim.Ifc4.PropertyResource.IfcPropertySingleValue pss)
                        {
                            names.Add(pss.Name);
                            values.Add(pss.NominalValue?.Value?.ToString());
                            units.Add(pss.Unit?.Name());
                            descriptions.Add(pss.Description?.Value.ToString());
                        }
                    }
                    PSetsAttrbutesNames.Add(names);
                    PSetsAttrbutesValues.Add(values);
                    PSetsAttrbutesUnits.Add(units);
                    PSetsAttrbutesDescriptions.Add(descriptions);
                }
            }

            PSetsName = (PSetsName != null) ? PSetsName : new List<string>();
            PSetsDescription = (PSetsDescription != null) ? PSetsDescription : new List<string>();
            PSetsAttrbutesNames = (PSetsAttrbutesNames != null) ? PSetsAttrbutesNames : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesValues = (PSetsAttrbutesValues != null) ? PSetsAttrbutesValues : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesUnits = (PSetsAttrbutesUnits != null) ? PSetsAttrbutesUnits : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesDescriptions = (PSetsAttrbutesDescriptions != null) ? PSetsAttrbutesDescriptions : new List<List<string>>() { new List<string>() };
        }


        /// <summary>
        /// Extract the psets of an ifcElementAssembly, if there is no psets one will create an empty list
        /// </summary>
        /// <param name="ifcElementAssembly"></param>
        /// <param name="PSetsName"></param>
        /// <param name="PSetsDescription"></param>
        /// <param name="PSetsAttrbutesNames"></param>
        /// <param name="PSetsAttrbutesDescriptions"></param>
        /// <param name="PSetsAttrbutesValues"></param>
        /// <param name="PSetsAttrbutesUnits"></param>
        internal static void UnwrapPropertySets(IfcElementAssembly ifcElementAssembly, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Assembly version of the same extraction; only the assembly's own property sets are
            // read, not those of its aggregated parts.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;

            // The filter keeps IfcPropertySet definitions only, so an assembly that has only
            // quantity sets ends in the no-property-set fallback.
            List<IfcPropertySet> ep = (ifcElementAssembly.IsDefinedBy).ToList().Where(p => p.RelatingPropertyDefinition is IfcPropertySet).Select(r => r.RelatingPropertyDefinition as IfcPropertySet).ToList();

            if (ep.Count() >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();

                foreach (IfcPropertySet pp in ep)
                {
                    PSetsName.Add(pp.Name);
                    PSetsDescription.Add(pp.Description?.Value.ToString());

                    List<string> names = new List<string>();
                    List<string> values = new List<string>();
                    List<string> units = new List<string>();
                    List<string> descriptions = new List<string>();

                    // Property rows are gathered per set in HasProperties order, so the position
                    // of a property inside an inner list matches its position among the set's
                    // single values.
                    foreach (Xbim.Ifc4.PropertyResource.IfcProperty p1 in pp.HasProperties)
                    {
                        if (p1 is Xbim.Ifc4.PropertyResource.IfcPropertySingleValue pss)
                        {
                            names.Add(pss.Name);
                            values.Add(pss.NominalValue?.Value?.ToString());
                            units.Add(pss.Unit?.Name());
                            descriptions.Add(pss.Description?.Value.ToString());
                        }
                    }
                    PSetsAttrbutesNames.Add(names);
                    PSetsAttrbutesValues.Add(values);
                    PSetsAttrbutesUnits.Add(units);
                    PSetsAttrbutesDescriptions.Add(descriptions);
                }
            }

            PSetsName = (PSetsName != null) ? PSetsName : new List<string>();
            PSetsDescription = (PSetsDescription != null) ? PSetsDescription : new List<string>();
            PSetsAttrbutesNames = (PSetsAttrbutesNames != null) ? PSetsAttrbutesNames : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesValues = (PSetsAttrbutesValues != null) ? PSetsAttrbutesValues : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesUnits = (PSetsAttrbutesUnits != null) ? PSetsAttrbutesUnits : new List<List<string>>() { new List<string>() };
            PSetsAttrbutesDescriptions = (PSetsAttrbutesDescriptions != null) ? PSetsAttrbutesDescriptions : new List<List<string>>() { new List<string>() };
        }


        /// <summary>
        /// Entry point for one representation: dispatches on its RepresentationType label, exact
        /// and case-sensitive, to a handler returning Rhino geometry; an unlisted label such as
        /// "Curve2D" or "BoundingBox" returns null, and reading Value requires the optional label
        /// to be present.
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
                // Both spellings route to the same tessellation handler, so a file using either
                // label is read the same way.
                case "Tesselation":
                    return GetTessellation(geometryRepresentation);
                // Mapped items recurse back into this method for the shared representation, so
                // nested mappings are followed to any depth.
                case "MappedRepresentation":
                    return GetMappedRepresentation(geometryRepresentation);
                case "SurfaceModel":
                    return GetSurfaceModel(geometryRepresentation);
                // "Surface" shares the surface-model handler, so polygonal face sets and
                // shell-based models under either label are read identically.
                case "Surface":
                    return GetSurfaceModel(geometryRepresentation);
                case "SolidModel":
                    return GetSolidModel(geometryRepresentation);
                // "Surface3D" is routed to the solid-model handler alongside "SolidModel".
                case "Surface3D":
                    return GetSolidModel(geometryRepresentation);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds one mesh per triangulated or polygonal face set among the items; any coordinate
        /// or index that fails to convert makes the whole method return null, discarding meshes
        /// already built for earlier items.
        /// </summary>
        private static List<GeometryBase> GetTessellation(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> representationItems = new List<GeometryBase>();
            foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                // Items that are neither triangulated nor polygonal face sets are skipped without
                // adding an entry.
                if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet != null)
                {
                    Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet triangulatedFaceSet = geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet;
                    IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> pointsCoordinatesPositions = triangulatedFaceSet.Coordinates.CoordList.GetEnumerator();
                    IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>> pointsFacetesPositions = triangulatedFaceSet.CoordIndex.GetEnumerator();
                    Xbim.Common.IOptionalItemSet<Xbim.Ifc4.MeasureResource.IfcLabel> pointsCoordinatesTags = triangulatedFaceSet.Coordinates.TagList;
                    Dictionary<int, Point3d> pointsCoordinates = new Dictionary<int, Point3d>();
                    List<List<int>> pointsFaces = new List<List<int>>();

                    // pointsCoordinatesCount is the zero-based position in CoordList and the
                    // default dictionary key, so with no tags three coordinates get keys 0, 1 and
                    // 2, matching face indices 1, 2 and 3 after the minus-one shift.
                    int pointsCoordinatesCount = 0;
                    while (pointsCoordinatesPositions.MoveNext())
                    {
                        try
                        {
                            int k = pointsCoordinatesCount;
                            // When the point list carries a tag at this position, the tag text is
                            // parsed as an integer and, less one, replaces the position as key;
                            // tags "5" and "6" on the first two points give keys 4 and 5. A tag
                            // that is not a number throws and returns null, and two points landing
                            // on the same key make Dictionary.Add throw with the same result.
                            if (pointsCoordinatesTags.Count > pointsCoordinatesCount)
                            {
                                k = Convert.ToInt32(pointsCoordinatesTags[pointsCoordinatesCount].Value) - 1;
                            }
                            pointsCoordinates.Add(k, new Point3d(pointsCoordinatesPositions.Current[0], pointsCoordinatesPositions.Current[1], pointsCoordinatesPositions.Current[2]));
                        }
                        catch { return null; }
                        pointsCoordinatesCount++;
                    }

                    // Face indices are read only after every coordinate is stored, so keys set
                    // from tags are all known before triangles refer to them.
                    while (pointsFacetesPositions.MoveNext())
                    {
                        try
                        {
                            // Each CoordIndex entry is a triangle of one-based indices;
                            // subtracting one gives dictionary keys, so (1,3,4) becomes [0,2,3].
                            // Only the first three values of an entry are read.
                            pointsFaces.Add(new List<int>() { Convert.ToInt32(pointsFacetesPositions.Current[0].Value) - 1, Convert.ToInt32(pointsFacetesPositions.Current[1].Value) - 1, Convert.ToInt32(pointsFacetesPositions.Current[2].Value) - 1 });
                        }
                        catch { return null; }
                    }

                    // One mesh is generated per triangulated face set from the key-to-point map
                    // and the zero-based triangles.
                    representationItems.Add(IFCImportGenerateGeometry.GenerateSingleMesh(pointsCoordinates, pointsFaces));
                }

                else if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet != null)
                {
                    // Polygonal face sets keep an outer index loop per face plus an optional list
                    // of inner loops per face; both lists are filled in step, so entry i in each
                    // describes face i.
                    Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet polygonalFaceSet = geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet;
                    IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> pointsCoordinatesPositions = polygonalFaceSet.Coordinates.CoordList.GetEnumerator();
                    Xbim.Common.IItemSet<Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace> pointsFaces = polygonalFaceSet.Faces;
                    Dictionary<int, Point3d> pointsCoordinates = new Dictionary<int, Point3d>();
                    List<List<int>> outerCurveIndicies = new List<List<int>>();
                    List<List<List<int>>> innerCurvesVertexIndicies = new List<List<List<int>>>();

                    
                    // Here the key is the zero-based position in CoordList; point tags are not
                    // consulted for polygonal sets.
                    int j = 0;
                    while (pointsCoordinatesPositions.MoveNext())
                    {
                        try
                        {
                            pointsCoordinates.Add(j, new Point3d(pointsCoordinatesPositions.Current[0], pointsCoordinatesPositions.Current[1], pointsCoordinatesPositions.Current[2]));
                        }
                        catch { return null; }
                        j++;
                    }

                    bool containsVoids = false;
                    foreach (Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace face in pointsFaces)
                    {
                        // A face with voids contributes every inner loop and then its outer loop,
                        // each shifted to zero-based; containsVoids is set only when at least one
                        // inner loop exists, so a face-with-voids entity without inner loops is
                        // treated like a plain face.
                        if (face as Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids != null)
                        {
                            Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids facetedBrepFaceVoids = face as Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids;

                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>> pointsFacetesPositionsInner = facetedBrepFaceVoids.InnerCoordIndices.GetEnumerator();
                            List<List<int>> innerIndicies = new List<List<int>>();
                            while (pointsFacetesPositionsInner.MoveNext())
                            {
                                containsVoids = true;
                                // Inner loop indices are shifted like the outer ones, so an inner
                                // loop (5,6,7) becomes [4,5,6].
                                innerIndicies.Add(pointsFacetesPositionsInner.Current.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                            }
                            if (innerIndicies.Any())
                            {
                                innerCurvesVertexIndicies.Add(innerIndicies);
                            }
                            else
                            {
                                // null marks a face without holes, keeping
                                // innerCurvesVertexIndicies the same length as outerCurveIndicies.
                                innerCurvesVertexIndicies.Add(null);
                            }

                            outerCurveIndicies.Add(facetedBrepFaceVoids.CoordIndex.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                        }
                        else if (face != null)
                        {
                            Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace facetedBrepFace = face;
                            outerCurveIndicies.Add(facetedBrepFace.CoordIndex.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                            // Plain faces add their outer loop and a null placeholder for inner
                            // loops; a square face (1,2,3,4) becomes [0,1,2,3] with null.
                            innerCurvesVertexIndicies.Add(null);
                        }
                    }

                    // The void-aware builder is used only if some face in the set has an inner
                    // loop; otherwise the plain multi-face builder receives the outer loops alone.
                    if(containsVoids) { representationItems.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFacesWithVoids(pointsCoordinates, outerCurveIndicies, innerCurvesVertexIndicies)); }
                    else { representationItems.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFaces(pointsCoordinates, outerCurveIndicies)); }
                }
            }
            return representationItems;
        }


        /// <summary>
        /// Collects extrusions only: each IfcExtrudedAreaSolid item, including tapered subtypes
        /// which are read as straight extrusions, is handed to GetExtrudedAreaSolid, which appends
        /// at most one mesh; other items are ignored, and an empty list rather than null comes back
        /// when nothing qualifies.
        /// </summary>
        private static List<GeometryBase> GetSweptSolid(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> representationItems = new List<GeometryBase>();
            foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolid != null)
                {
                    GetExtrudedAreaSolid(geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolid, ref representationItems);
                }
            }

            return representationItems;
        }


        /// <summary>
        /// Turns each IfcSweptDiskSolid item into a pipe mesh: the directrix becomes a single rail
        /// curve, a circle of the solid's radius is placed at the rail's start square to its
        /// tangent, and both go to GenerateMeshSweep. Other item types, and disks whose rail cannot
        /// be built as one joined curve, add nothing.
        /// </summary>
        private static List<GeometryBase> GetAdvancedSweptSolid(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> representationItems = new List<GeometryBase>();
            foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                // rails gathers the pieces of a composite or indexed directrix before joining; a
                // trimmed-curve directrix bypasses it and sets rail directly.
                List<Curve> rails = new List<Curve>();

                if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcSweptDiskSolid != null)
                {
                    Curve rail = null;
                    Xbim.Ifc4.GeometricModelResource.IfcSweptDiskSolid sweptDiskSolid = geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcSweptDiskSolid;
                    // Only the outer radius is read; inner radius and start and end parameters of
                    // the disk are not used, so the sweep runs along the full rail with a solid
                    // circular section.
                    double radius = (double)sweptDiskSolid.Radius.Value;

                    if (sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcTrimmedCurve != null)
                    {
                        rail = CreateRailFromTrimmedCurve(sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcTrimmedCurve);
                        // A trimmed directrix that is neither a line nor a circle, or whose trims
                        // are not single parameter values, yields null and the item is skipped
                        // with continue.
                        if (rail == null) { continue; }
                    }
                    else if (sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcCompositeCurve != null)
                    {
                        bool? isClosed = (sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcCompositeCurve).ClosedCurve;

                        IEnumerator<Xbim.Ifc4.GeometryResource.IfcCompositeCurveSegment> directrixSegments = (sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcCompositeCurve).Segments.GetEnumerator();

                        // Each segment's parent curve is converted; segments whose parent is not a
                        // trimmed curve are passed over, so the pieces may not join into one curve
                        // and then fail the single-curve test below.
                        while (directrixSegments.MoveNext())
                        {
                            Xbim.Ifc4.GeometryResource.IfcCurve curveSegment = directrixSegments.Current.ParentCurve;

                            if (curveSegment as Xbim.Ifc4.GeometryResource.IfcTrimmedCurve != null)
                            {
                                Curve eachRail = CreateRailFromTrimmedCurve(curveSegment as Xbim.Ifc4.GeometryResource.IfcTrimmedCurve);
                                if (eachRail != null)
                                {
                                    rails.Add(eachRail);
                                }
                                else
                                {
                                    // One failed trimmed segment abandons the whole composite:
                                    // rails becomes null, the loop stops and rail stays null, so
                                    // no sweep is made for this item.
                                    rails = null;
                                    break;
                                }
                            }
                        }
                    }
                    else if (sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve != null)
                    {
                        Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve directrixCurve = sweptDiskSolid.Directrix as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve;

                        Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList = directrixCurve.Points;

                        // A missing point list returns null from the whole method, dropping sweeps
                        // already produced for earlier items.
                        if (pointList == null) { return null; }

                        // With no segment list the indexed curve is a polyline through all points
                        // in order after removing duplicates within 0.00001, and at least two
                        // points must remain; points (0,0), (0,0), (5,0) give a single line from
                        // (0,0,0) to (5,0,0).
                        if (directrixCurve.Segments.Count == 0)
                        {
                            List<Point3d> pointsUnindexed = new List<Point3d>();

                            // 2D point lists are lifted to z = 0; 3D lists keep all three
                            // coordinates.
                            if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point2DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.GetEnumerator();

                                while (point2DUnindexedPositions.MoveNext())
                                { pointsUnindexed.Add(new Point3d((double)point2DUnindexedPositions.Current[0].Value, (double)point2DUnindexedPositions.Current[1].Value, 0)); }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    rails.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                            else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point3DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.GetEnumerator();

                                while (point3DUnindexedPositions.MoveNext())
                                { pointsUnindexed.Add(new Point3d((double)point3DUnindexedPositions.Current[0].Value, (double)point3DUnindexedPositions.Current[1].Value, (double)point3DUnindexedPositions.Current[2].Value)); }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    rails.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                        }
                        else
                        {
                            // Segments is defined

                            foreach (Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect indexedSegment in directrixCurve.Segments) // Each curve segment can be either an IfcArcIndex or an IfcLineIndex
                            {
                                // Each segment is an IfcLineIndex or IfcArcIndex naming one-based
                                // points in the shared point list; line segments become polylines
                                // and arc segments three-point arcs, and a segment that fails to
                                // build is left out.
                                if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcLineIndex)
                                {
                                    Curve line = CreateLineSegment(indexedSegment, pointList);

                                    if (line != null && line.IsValid)
                                    {
                                        rails.Add(line);
                                    }
                                }
                                else if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcArcIndex)
                                {
                                    Arc circle = CreateCircleSegment(indexedSegment, pointList);
                                    if (circle != Arc.Unset)
                                    {
                                        rails.Add(circle.ToNurbsCurve());
                                    }
                                }
                            }
                        }
                    }

                    // The pieces are joined and used as rail only when they join into exactly one
                    // curve, so disconnected pieces leave rail null and the item is skipped; a
                    // trimmed-curve rail leaves rails empty and keeps its rail.
                    if (rails != null && rails.Any())
                    {
                        Curve[] rail_ = Curve.JoinCurves(rails);

                        if (rail_.Length == 1)
                        {
                            rail = rail_[0];
                        }
                    }

                    if (rail != null)
                    {
                        // The profile circle lies in the plane through the rail's start point
                        // whose normal is the start tangent; a rail starting at (0,0,0) heading
                        // along +X gives a circle of the given radius in a plane parallel to YZ.
                        Curve circle = new Circle(new Plane(rail.PointAtStart, rail.TangentAtStart), radius).ToNurbsCurve();
                        representationItems.Add(IFCImportGenerateGeometry.GenerateMeshSweep(circle, rail));
                    }
                }
            }

            return representationItems;
        }


        /// <summary>
        /// Expands IfcMappedItem entries: the shared representation is used only when its
        /// identifier is "Body" in any letter case, is converted through UnwrapGeometry, and each
        /// returned geometry is moved by the mapping target's transform. Other item types and
        /// identifiers add nothing.
        /// </summary>
        private static List<GeometryBase> GetMappedRepresentation(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> representationItems = new List<GeometryBase>();
            foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                if (geometryRepresentation as Xbim.Ifc4.GeometryResource.IfcMappedItem != null)
                {
                    // The transform is built from the mapping target operator only; it maps world
                    // XY onto the operator's axes and then scales about that plane.
                    Transform itemTransform = GetMappedItemCartesianTransformator((geometryRepresentation as Xbim.Ifc4.GeometryResource.IfcMappedItem).MappingTarget);

                    // Convert.ToString turns an absent identifier into an empty string, which does
                    // not match, so shared representations without an identifier are skipped.
                    if (Convert.ToString((geometryRepresentation as Xbim.Ifc4.GeometryResource.IfcMappedItem).MappingSource.MappedRepresentation.RepresentationIdentifier).ToLower() == "body")
                    {
                        List<GeometryBase> geometries = UnwrapGeometry((geometryRepresentation as Xbim.Ifc4.GeometryResource.IfcMappedItem).MappingSource.MappedRepresentation);
                        if (geometries != null)
                        {
                            foreach (GeometryBase b in geometries)
                            {
                                // Geometry objects are transformed in place; null entries from the
                                // inner handler are passed over by the null-conditional call.
                                b?.Transform(itemTransform);
                            }
                        }
                        // When the shared representation cannot be converted a single null is
                        // added, so the caller still sees one entry for that mapped item.
                        if (geometries != null) { representationItems.AddRange(geometries); }
                        else { representationItems.Add(null); }

                    }
                }
            }
            return representationItems;
        }

        /// <summary>
        /// Handles polygonal face sets as GetTessellation does, and IfcShellBasedSurfaceModel items
        /// by meshing each closed shell separately; a coordinate that fails to convert returns null
        /// for the whole method.
        /// </summary>
        private static List<GeometryBase> GetSurfaceModel(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> representationItems = new List<GeometryBase>();
            foreach (Xbim.Ifc4.GeometryResource.IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet != null)
                {
                    Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet polygonalFaceSet = geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcPolygonalFaceSet;

                    IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> pointsCoordinatesPositions = polygonalFaceSet.Coordinates.CoordList.GetEnumerator();
                    Xbim.Common.IItemSet<Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace> pointsFaces = polygonalFaceSet.Faces;

                    
                    Dictionary<int, Point3d> pointsCoordinates = new Dictionary<int, Point3d>();
                    List<List<int>> outerCurveIndicies = new List<List<int>>();
                    List<List<List<int>>> innerCurvesVertexIndicies = new List<List<List<int>>>();

                    int j = 0;
                    while (pointsCoordinatesPositions.MoveNext())
                    {
                        try
                        {
                            // Keys are zero-based positions in the coordinate list, matching the
                            // minus-one shift applied to face indices below.
                            pointsCoordinates.Add(j, new Point3d((double)pointsCoordinatesPositions.Current[0].Value, (double)pointsCoordinatesPositions.Current[1].Value, (double)pointsCoordinatesPositions.Current[2].Value));
                        }
                        catch { return null; }
                        j++;
                    }

                    bool containsVoids = false;
                    // Face loops are gathered as in GetTessellation: parallel outer and inner
                    // lists, with null for faces without holes, and the void-aware builder only
                    // when an inner loop exists.
                    foreach (Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace face in pointsFaces)
                    {
                        if (face as Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids != null)
                        {
                            Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids facetedBrepFaceVoids = face as Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFaceWithVoids;

                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>> pointsFacetesPositionsInner = facetedBrepFaceVoids.InnerCoordIndices.GetEnumerator();
                            List<List<int>> innerIndicies = new List<List<int>>();
                            while (pointsFacetesPositionsInner.MoveNext())
                            {
                                containsVoids = true;
                                innerIndicies.Add(pointsFacetesPositionsInner.Current.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                            }

                            if (innerIndicies.Any())
                            {
                                innerCurvesVertexIndicies.Add(innerIndicies);
                            }
                            else
                            {
                                innerCurvesVertexIndicies.Add(null);
                            }

                            outerCurveIndicies.Add(facetedBrepFaceVoids.CoordIndex.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                        }
                        else if (face != null)
                        {
                            Xbim.Ifc4.GeometricModelResource.IfcIndexedPolygonalFace facetedBrepFace = face;
                            outerCurveIndicies.Add(facetedBrepFace.CoordIndex.Select(p => Convert.ToInt32((long)p) - 1).ToList());
                            innerCurvesVertexIndicies.Add(null);
                        }
                    }

                    if (containsVoids)
                    {
                        representationItems.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFacesWithVoids(pointsCoordinates, outerCurveIndicies, innerCurvesVertexIndicies));
                    }
                    else
                    {
                        representationItems.Add(IFCImportGenerateGeometry.GenerateMeshMultipleFaces(pointsCoordinates, outerCurveIndicies));
                    }
                }
                else if (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcShellBasedSurfaceModel != null)
                {
                    // Each boundary of the surface model is checked; only closed shells are
                    // meshed, so open shells in SbsmBoundary are passed over.
                    IEnumerator<Xbim.Ifc4.TopologyResource.IfcShell> geometrySurfaceModelShellBoundaries = (geometryRepresentation as Xbim.Ifc4.GeometricModelResource.IfcShellBasedSurfaceModel).SbsmBoundary.GetEnumerator();

                    while (geometrySurfaceModelShellBoundaries.MoveNext())
                    {
                        Xbim.Ifc4.TopologyResource.IfcShell shell = geometrySurfaceModelShellBoundaries.Current;
                        if ((shell as Xbim.Ifc4.TopologyResource.IfcClosedShell) != null)
                        {
                            IEnumerator<Xbim.Ifc4.TopologyResource.IfcFace> shellFaces = (shell as Xbim.Ifc4.TopologyResource.IfcClosedShell).CfsFaces.GetEnumerator();

                            // Points and indices are rebuilt per shell, so each closed shell gives
                            // its own mesh with numbering starting at 0.
                            Dictionary<int, Point3d> pointsCoordinates = new Dictionary<int, Point3d>();
                            List<List<int>> curveVertexIndicies = new List<List<int>>();

                            int i = 0;
                            while (shellFaces.MoveNext())
                            {
                                IEnumerator<Xbim.Ifc4.TopologyResource.IfcFaceBound> shellFaceBounds = shellFaces.Current.Bounds.GetEnumerator();

                                // All bounds of a face, outer and inner, are appended to one index
                                // list, so a face with a hole becomes a single vertex sequence
                                // rather than an outer loop plus a hole.
                                List<int> curveVertexIndex = new List<int>();
                                while (shellFaceBounds.MoveNext())
                                {
                                    IEnumerator<Xbim.Ifc4.GeometryResource.IfcCartesianPoint> shellFaceBoundsPositions;
                                    shellFaceBoundsPositions = (shellFaceBounds.Current.Bound as Xbim.Ifc4.TopologyResource.IfcPolyLoop).Polygon.GetEnumerator();
                                    while (shellFaceBoundsPositions.MoveNext())
                                    {
                                        Point3d vertex = new Point3d(shellFaceBoundsPositions.Current.X, shellFaceBoundsPositions.Current.Y, shellFaceBoundsPositions.Current.Z);
                                        // Vertices are merged by exact coordinate equality across
                                        // the shell: faces (p0,p1,p2) and (p1,p2,p3) give four
                                        // stored points and index lists [0,1,2] and [1,2,3].
                                        // Points that differ only by rounding stay separate, and
                                        // ContainsValue and FindIndex scan all stored points, so
                                        // cost grows with the square of the vertex count.
                                        if (pointsCoordinates.ContainsValue(vertex))
                                        {
                                            curveVertexIndex.Add(pointsCoordinates.Values.ToList().FindIndex(p => p == vertex));
                                        }
                                        else
                                        {
                                            pointsCoordinates.Add(i, vertex);
                                            curveVertexIndex.Add(i);
                                            i++;
                                        }
                                    }
                                }
                                // One index list is added per face in shell order, even for a face
                                // with no bounds, which then contributes an empty list.
                                curveVertexIndicies.Add(curveVertexIndex);
                            }
                            // One mesh per closed shell, built from the merged points and the
                            // per-face index lists.
                            representationItems.Add(IFCImportGenerateGeometry.GenerateSingleMesh(pointsCoordinates, curveVertexIndicies));
                        }
                    }
                }
            }
            return representationItems;
        }

        /// <summary>
        /// Converts a Cartesian point into a three-value tuple, adding z = 0 for 2D points; a null
        /// point or one with any other dimension returns null, which callers must handle before
        /// reading the items.
        /// </summary>
        private static System.Tuple<double, double, double> GetPositionPoint(Xbim.Ifc4.GeometryResource.IfcCartesianPoint point)
        {
            if (point != null)
            {
                if (point.Dim == 2)
                {
                    return Tuple.Create(point.X, point.Y, 0d);
                }
                else if (point.Dim == 3)
                {
                    return Tuple.Create(point.X, point.Y, point.Z);
                }
                else
                {
                    return null;
                }
            }
            else { return null; }
        }

        /// <summary>
        /// Same conversion for one row of a coordinate list: two values give (x, y, 0), three give
        /// (x, y, z), anything else or null gives null.
        /// </summary>
        private static System.Tuple<double, double, double> GetPositionPoint(Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure> point)
        {
            if (point != null)
            {
                if (point.Count == 2)
                {
                    return Tuple.Create((double)point.ElementAt(0), (double)point.ElementAt(1), (double)0d);
                }
                else if (point.Count == 3)
                {
                    return Tuple.Create((double)point.ElementAt(0), (double)point.ElementAt(1), (double)point.ElementAt(2));
                }
                else
                {
                    return null;
                }
            }
            else { return null; }
        }

        /// <summary>
        /// Direction values are returned as the X, Y and Z the direction exposes, with z = 0 added
        /// for 2D directions; null or another dimension returns null.
        /// </summary>
        private static System.Tuple<double, double, double> GetDirection(Xbim.Ifc4.GeometryResource.IfcDirection direction)
        {
            if (direction != null)
            {
                if (direction.Dim == 2)
                {
                    return Tuple.Create(direction.X, direction.Y, 0d);
                }
                else if (direction.Dim == 3)
                {
                    return Tuple.Create(direction.X, direction.Y, direction.Z);
                }
                else
                {
                    return null;
                }
            }
            else { return null; }
        }

        /// <summary>
        /// Converts an IFC trimmed curve over a line or circle into a NURBS rail; other basis
        /// curves, trims that are not exactly one value each, or failed construction give null.
        /// </summary>
        private static Curve CreateRailFromTrimmedCurve(Xbim.Ifc4.GeometryResource.IfcTrimmedCurve trimmedCurve)
        {
            Xbim.Ifc4.GeometryResource.IfcCurve basisCurve = trimmedCurve.BasisCurve;
            Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim1 = trimmedCurve.Trim1 as Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect>;
            Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim2 = trimmedCurve.Trim2 as Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect>;

            // Each trim must hold exactly one trimming select; a trim given as both a parameter
            // and a point has two entries and is rejected with null.
            if (basisCurveTrim1.Count != 1 || basisCurveTrim2.Count != 1)
            {
                return null;
            }

            if (basisCurve as Xbim.Ifc4.GeometryResource.IfcLine != null)
            {
                Line railSegment = CreateLineSegment(basisCurve as Xbim.Ifc4.GeometryResource.IfcLine, basisCurveTrim1, basisCurveTrim2);
                if (railSegment != Line.Unset)
                {
                    return railSegment.ToNurbsCurve();
                }
                else
                {
                    return null;
                }
            }
            else if (basisCurve as Xbim.Ifc4.GeometryResource.IfcCircle != null)
            {
                // SenseAgreement decides which trim starts the arc interval in
                // CreateCircleSegment.
                Arc railSegment = CreateCircleSegment(basisCurve as Xbim.Ifc4.GeometryResource.IfcCircle, basisCurveTrim1, basisCurveTrim2, (bool)trimmedCurve.SenseAgreement);
                if (railSegment != Arc.Unset)
                {
                    return railSegment.ToNurbsCurve();
                }
                else
                {
                    return null;
                }
            }
            else { return null; }
        }
        /// <summary>
        /// Builds a line segment on an IfcLine from two parameter trims; Line.Unset signals a
        /// missing position or direction, or trims that are not parameter values, such as Cartesian
        /// point trims.
        /// </summary>
        private static Line CreateLineSegment(Xbim.Ifc4.GeometryResource.IfcLine line, Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim1, Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim2)
        {
            // The direction comes from the line vector's orientation and its magnitude is not
            // read, so parameter t places a point at Pnt + t × orientation.
            System.Tuple<double, double, double> lineDirection = GetDirection(line.Dir.Orientation);
            System.Tuple<double, double, double> linePosition = GetPositionPoint(line.Pnt);

            if (lineDirection != null && linePosition != null)
            {
                // The nullable casts give null for any trim that is not a parameter value, which
                // leads to Line.Unset below.
                Xbim.Ifc4.MeasureResource.IfcParameterValue? lineLength1 = basisCurveTrim1.ElementAt(0) as Xbim.Ifc4.MeasureResource.IfcParameterValue?;
                Xbim.Ifc4.MeasureResource.IfcParameterValue? lineLength2 = basisCurveTrim2.ElementAt(0) as Xbim.Ifc4.MeasureResource.IfcParameterValue?;
                if (lineLength1 != null && lineLength2 != null)
                {
                    // The segment runs from the smaller to the larger parameter: with Pnt (0,0,0),
                    // orientation (1,0,0) and trims 5 and 2, the start is (2,0,0), the span is 3
                    // along the orientation and the end is (5,0,0). Trims in either order give the
                    // same line.
                    double lineLength = Math.Max((double)lineLength1.Value, (double)lineLength2.Value) - Math.Min((double)lineLength1.Value, (double)lineLength2.Value);
                    Line railSegment = new Line(new Point3d(linePosition.Item1, linePosition.Item2, linePosition.Item3) + new Vector3d(lineDirection.Item1, lineDirection.Item2, lineDirection.Item3) * Math.Min((double)lineLength1.Value, (double)lineLength2.Value), new Vector3d(lineDirection.Item1, lineDirection.Item2, lineDirection.Item3) * lineLength);
                    return railSegment;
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
        /// Builds a polyline from an IfcLineIndex: each one-based index is looked up in the 2D or
        /// 3D point list, near duplicates within 0.00001 are dropped, and fewer than two remaining
        /// points or an unknown list type gives null.
        /// </summary>
        private static Curve CreateLineSegment(Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect line, Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList)
        {
            // The segment's underlying value must be a list of positive integers; any other
            // payload returns null.
            if (((Xbim.Common.IExpressValueType)line).Value is List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>)
            {
                List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger> indexedVertices = ((Xbim.Common.IExpressValueType)line).Value as List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>;
                List<Point3d> vertexPoints = new List<Point3d>();

                foreach (Xbim.Ifc4.MeasureResource.IfcPositiveInteger index in indexedVertices)
                {
                    if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                    {
                        // Index values are one-based, so index 1 reads the first row of CoordList;
                        // 2D rows get z = 0 through GetPositionPoint.
                        System.Tuple<double, double, double> lineVertexPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(index.Value) - 1));
                        vertexPoints.Add(new Point3d(lineVertexPoint.Item1, lineVertexPoint.Item2, lineVertexPoint.Item3));
                    }
                    else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                    {
                        System.Tuple<double, double, double> lineVertexPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(index.Value) - 1));
                        vertexPoints.Add(new Point3d(lineVertexPoint.Item1, lineVertexPoint.Item2, lineVertexPoint.Item3));
                    }
                    else { return null; }
                }

                List<Point3d> vertexPointsUnique = IFCImportGenerateGeometry.RemoveDuplicatePoints(vertexPoints, 0.00001);

                // A degree-1 interpolated curve is a polyline through the points; indices (1,2,3)
                // over (0,0), (1,0), (1,1) give two straight spans meeting at (1,0,0).
                if (vertexPointsUnique.Count < 2) { return null; }
                else { return Curve.CreateInterpolatedCurve(vertexPointsUnique, 1); }
            }
            else { return null; }
        }

        /// <summary>
        /// Builds an arc on an IfcCircle between two parameter trims; the trims are passed into
        /// Rhino's Arc(Circle, Interval) as an angle interval in radians, and Arc.Unset signals an
        /// invalid placement or trims that are not parameter values.
        /// </summary>
        private static Arc CreateCircleSegment(Xbim.Ifc4.GeometryResource.IfcCircle circle, Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim1, Xbim.Common.Collections.ItemSet<Xbim.Ifc4.GeometryResource.IfcTrimmingSelect> basisCurveTrim2, bool senseAgreement)
        {
            double arcRadius = (double)circle.Radius.Value;

            // The circle's plane comes from GetLocation on a 3D axis placement, which aligns the
            // plane's X axis with the reference direction so that angle 0 starts there.
            Plane arcLocation = GetLocation((circle.Position as Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D));

            if (arcLocation != Plane.Unset && arcLocation.IsValid)
            {
                // As for lines, the nullable casts reject trims that are not parameter values.
                Xbim.Ifc4.MeasureResource.IfcParameterValue? arcAroundX1 = basisCurveTrim1.ElementAt(0) as Xbim.Ifc4.MeasureResource.IfcParameterValue?;
                Xbim.Ifc4.MeasureResource.IfcParameterValue? arcAroundX2 = basisCurveTrim2.ElementAt(0) as Xbim.Ifc4.MeasureResource.IfcParameterValue?;
                if (arcAroundX1 != null && arcAroundX2 != null)
                {
                    Circle circle_ = new Circle(arcLocation, arcRadius);

                    // With sense agreement the interval runs from Trim1 to Trim2, so 0 and π/2
                    // give the quarter arc from the plane's X axis to its Y axis; otherwise the
                    // two trims are swapped before building the interval.
                    if (senseAgreement)
                    {
                        Arc railSegment = new Arc(circle_, new Interval((double)arcAroundX1.Value, (double)arcAroundX2.Value));
                        return railSegment;
                    }
                    else
                    {
                        Arc railSegment = new Arc(circle_, new Interval((double)arcAroundX2.Value, (double)arcAroundX1.Value));
                        return railSegment;
                    }
                }
                else { return Arc.Unset; }
            }
            else { return Arc.Unset; }

        }

        /// <summary>
        /// Builds a three-point arc from an IfcArcIndex: the first index is the start, the second a
        /// point on the arc and the third the end, all one-based into the 2D or 3D point list. An
        /// unknown list type or payload gives Arc.Unset.
        /// </summary>
        private static Arc CreateCircleSegment(Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect arc, Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList)
        {
            if (((Xbim.Common.IExpressValueType)arc).Value is List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>)
            {
                if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                {
                    List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger> indexedVertices = ((Xbim.Common.IExpressValueType)arc).Value as List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>;
                    // The first three indices are read, and each must fall inside the point list
                    // for ElementAt to find a row.
                    System.Tuple<double, double, double> arcStartPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[0].Value) - 1));
                    System.Tuple<double, double, double> arcMidPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[1].Value) - 1));
                    System.Tuple<double, double, double> arcEndPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[2].Value) - 1));

                    Point3d arcStartPoint_ = new Point3d(arcStartPoint.Item1, arcStartPoint.Item2, arcStartPoint.Item3);
                    // The local names are swapped relative to their content: arcEndPoint_ holds
                    // the second indexed point and arcMidPoint_ the third, and they are passed in
                    // that order, so the second point becomes the interior point and the third the
                    // end.
                    Point3d arcEndPoint_ = new Point3d(arcMidPoint.Item1, arcMidPoint.Item2, arcMidPoint.Item3);
                    Point3d arcMidPoint_ = new Point3d(arcEndPoint.Item1, arcEndPoint.Item2, arcEndPoint.Item3);

                    // Rhino's Arc(start, interior, end) passes through all three points; indices
                    // (1,2,3) over (1,0), (0,1), (−1,0) give the upper half of the unit circle
                    // from (1,0,0) to (−1,0,0).
                    Arc rail = new Arc(arcStartPoint_, arcEndPoint_, arcMidPoint_);
                    return rail;
                }
                else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                {
                    List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger> indexedVertices = ((Xbim.Common.IExpressValueType)arc).Value as List<Xbim.Ifc4.MeasureResource.IfcPositiveInteger>;
                    System.Tuple<double, double, double> arcStartPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[0].Value) - 1));
                    System.Tuple<double, double, double> arcMidPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[1].Value) - 1));
                    System.Tuple<double, double, double> arcEndPoint = GetPositionPoint((pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.ElementAt(Convert.ToInt32(indexedVertices[2].Value) - 1));

                    Point3d arcStartPoint_ = new Point3d(arcStartPoint.Item1, arcStartPoint.Item2, arcStartPoint.Item3);
                    Point3d arcEndPoint_ = new Point3d(arcMidPoint.Item1, arcMidPoint.Item2, arcMidPoint.Item3);
                    Point3d arcMidPoint_ = new Point3d(arcEndPoint.Item1, arcEndPoint.Item2, arcEndPoint.Item3);

                    Arc rail = new Arc(arcStartPoint_, arcEndPoint_, arcMidPoint_);
                    return rail;
                }
                else { return Arc.Unset; }
            }
            else { return Arc.Unset; }
        }

        /// <summary>
        /// Builds a Rhino plane from an IfcAxis2Placement3D: origin from Location, normal from Axis
        /// and X axis turned onto RefDirection when both directions are given, otherwise from the
        /// placement's P vectors. A location that is neither 2D nor 3D gives Plane.Unset.
        /// </summary>
        private static Plane GetLocation(Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D axis)
        {
            System.Tuple<double, double, double> position = GetPositionPoint((axis as Xbim.Ifc4.GeometryResource.IfcPlacement).Location);
            System.Tuple<double, double, double> axisDirection = GetDirection(axis.Axis);
            System.Tuple<double, double, double> referenceDirection = GetDirection(axis.RefDirection);

            // Without an origin no plane can be built, so Plane.Unset is returned and callers test
            // for it before transforming.
            if (position == null)
            {
                return Plane.Unset;
            }
            Point3d placementOriginPoint = new Point3d(position.Item1, position.Item2, position.Item3);

            Plane placementPlane = Plane.Unset;
            if (axisDirection != null && referenceDirection != null)
            {
                Vector3d placementAxis = new Vector3d(axisDirection.Item1, axisDirection.Item2, axisDirection.Item3);
                Vector3d placementXAxis = new Vector3d(referenceDirection.Item1, referenceDirection.Item2, referenceDirection.Item3);

                // A plane built from a normal alone gets an X axis of Rhino's choosing; the
                // rotation below turns it onto the reference direction.
                placementPlane = new Plane(placementOriginPoint, placementAxis);
                // VectorAngle is unsigned, between 0 and π, so the first rotation may turn the
                // wrong way. Suppose the X axis starts at (1,0,0), the normal is +Z and
                // RefDirection is (0,−1,0): the angle is π/2, the positive rotation gives (0,1,0),
                // which fails the per-component 1e-5 check, and rotating by −2 × π/2 lands on
                // (0,−1,0).
                double angle = Vector3d.VectorAngle(placementPlane.XAxis, placementXAxis);
                placementPlane.Transform(Transform.Rotation(angle, placementPlane.Normal, placementPlane.Origin));
                if (Math.Abs(placementPlane.XAxis.X - placementXAxis.X) > 1e-5 || Math.Abs(placementPlane.XAxis.Y - placementXAxis.Y) > 1e-5 || Math.Abs(placementPlane.XAxis.Z - placementXAxis.Z) > 1e-5)
                {
                    placementPlane.Transform(Transform.Rotation(-2 * angle, placementPlane.Normal, placementPlane.Origin));
                }
            }
            else
            {
                // Without Axis or RefDirection the placement's P vectors are used, the first as
                // the plane's X direction and the second as its Y direction.
                Vector3d xAxis = new Vector3d(axis.P[0].X, axis.P[0].Y, axis.P[0].Z);
                Vector3d zAxis = new Vector3d(axis.P[1].X, axis.P[1].Y, axis.P[1].Z);
                placementPlane = new Plane(placementOriginPoint, xAxis, zAxis);
            }
            return placementPlane;
        }

        /// <summary>
        /// Turns an object placement into a world transform by walking PlacementRelTo up to the
        /// root: each local placement contributes a world-XY-to-plane transform, and the parent's
        /// transform is multiplied on the left so it is applied after the child's. Placements that
        /// are not IfcLocalPlacement give Transform.Unset.
        /// </summary>
        internal static Transform GetPlacementTransformation(Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement placement)
        {
            if (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement != null)
            {
                Plane plane = GetPositionFromAxisPlacement((placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).RelativePlacement);
                Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement parentPlacement = (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).PlacementRelTo;
                if (parentPlacement == null)
                {
                    return Transform.PlaneToPlane(Plane.WorldXY, plane);
                }
                else
                {
                    Plane _;
                    // Recursion goes through the private overload, whose nextPlane output is
                    // discarded here.
                    Transform t1 = GetPlacementTransformation(parentPlacement, out _);
                    Transform t2 = Transform.PlaneToPlane(Plane.WorldXY, plane);
                    // A site at (100,0,0) with no parent and a building placed at (0,50,0)
                    // relative to it give t1 = move by (100,0,0) and t2 = move by (0,50,0); t1 ×
                    // t2 sends the building's origin to (100,50,0). The factor order matters as
                    // soon as a parent is rotated.
                    return t1 * t2;
                }
            }
            else
            {
                return Transform.Unset;
            }
        }

        /// <summary>
        /// Same walk as GetPlacementTransformation except for a placement with no parent, which
        /// returns the zero transform instead of its own plane's transform; with a parent the
        /// result equals the full transformation, including this placement's own level.
        /// </summary>
        internal static Transform GetPlacementTransformationWithoutLastLevel(Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement placement)
        {
            if (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement != null)
            {
                Plane plane = GetPositionFromAxisPlacement((placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).RelativePlacement);
                Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement parentPlacement = (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).PlacementRelTo;
                if (parentPlacement == null)
                {
                    // ZeroTransformation has all sixteen entries zero, which sets the root case
                    // apart from any placement transform.
                    return Transform.ZeroTransformation;
                }
                else
                {
                    Plane _;
                    Transform t1 = GetPlacementTransformation(parentPlacement, out _);
                    Transform t2 = Transform.PlaneToPlane(Plane.WorldXY, plane);
                    return t1 * t2;
                }
            }
            else
            {
                return Transform.Unset;
            }
        }

        /// <summary>
        /// Private recursive form: returns the same transform as the public one and reports through
        /// nextPlane world XY for a root placement, this level's own local plane otherwise, and
        /// Plane.Unset for an unsupported placement.
        /// </summary>
        private static Transform GetPlacementTransformation(Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement placement, out Plane nextPlane)
        {
            if (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement != null)
            {
                Plane plane = GetPositionFromAxisPlacement((placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).RelativePlacement);
                Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement parentPlacement = (placement as Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement).PlacementRelTo;
                if (parentPlacement == null)
                {
                    Transform result = Transform.PlaneToPlane(Plane.WorldXY, plane);
                    nextPlane = Plane.WorldXY;
                    return result;
                }
                else
                {
                    Plane _;
                    Transform t1 = GetPlacementTransformation(parentPlacement, out _);
                    Transform t2 = Transform.PlaneToPlane(Plane.WorldXY, plane);
                    nextPlane = plane;
                    return t1 * t2;
                }
            }
            else
            {
                nextPlane = Plane.Unset;
                return Transform.Unset;
            }
        }

        /// <summary>
        /// Builds a plane from a 2D or 3D axis placement, using its Location as origin and the
        /// placement's first two P vectors as X and Y directions; any other placement kind returns
        /// Plane.Unset.
        /// </summary>
        private static Plane GetPositionFromAxisPlacement(Xbim.Ifc4.GeometryResource.IfcAxis2Placement axisPlacement)
        {
            Plane plane = new Plane();
            if (axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D != null)
            {
                List<Xbim.Common.Geometry.XbimVector3D> p = (axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D).P;
                System.Tuple<double, double, double> point = GetPositionPoint((axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D).Location);
                Vector3d XAxis = new Vector3d(p.ElementAt(0).X, p.ElementAt(0).Y, p.ElementAt(0).Z);
                Vector3d YAxis = new Vector3d(p.ElementAt(1).X, p.ElementAt(1).Y, p.ElementAt(1).Z);
                // 2D placements lie in world XY, so a 2D location (3,4) becomes the origin
                // (3,4,0).
                Point3d originPoint = new Point3d(point.Item1, point.Item2, 0);
                
                plane = new Plane(originPoint, XAxis, YAxis);
            }
            else if (axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D != null)
            {
                // Unlike GetLocation, this path takes the axes from P in both cases and does no
                // rotation toward RefDirection.
                System.Tuple<double, double, double> point = GetPositionPoint((axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D).Location);
                List<Xbim.Common.Geometry.XbimVector3D> p = (axisPlacement as Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D).P;
                Vector3d XAxis = new Vector3d(p.ElementAt(0).X, p.ElementAt(0).Y, p.ElementAt(0).Z);
                Vector3d YAxis = new Vector3d(p.ElementAt(1).X, p.ElementAt(1).Y, p.ElementAt(1).Z);
                Point3d originPoint = new Point3d(point.Item1, point.Item2, point.Item3);
                plane = new Plane(originPoint, XAxis, YAxis);
            }
            else { return Plane.Unset; }


            return plane;
        }

        /// <summary>
        /// Converts a mapping target operator into a Rhino transform: geometry is first mapped from
        /// world XY onto the plane at LocalOrigin spanned by Axis1 and Axis2, world X and Y when
        /// either is missing, then scaled about that plane. Any other operator type gives the zero
        /// transform.
        /// </summary>
        private static Transform GetMappedItemCartesianTransformator(Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator cartesianTransformatorOperator)
        {
            if (cartesianTransformatorOperator as Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator2D != null)
            {
                Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator2D cartesianTransformator2D = cartesianTransformatorOperator as Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator2D;
                System.Tuple<double, double, double> origin = GetPositionPoint(cartesianTransformator2D.LocalOrigin);
                Point3d originPoint = new Point3d(origin.Item1, origin.Item2, origin.Item3);
                // A missing Scale reads as 1, leaving size unchanged.
                double cartesianTransformatorScale = (double)(cartesianTransformator2D.Scale.HasValue ? cartesianTransformator2D.Scale.Value : (Xbim.Ifc4.MeasureResource.IfcReal)1);
                System.Tuple<double, double, double> cartesianTransformator2D_axis1 = GetDirection(cartesianTransformator2D.Axis1);
                System.Tuple<double, double, double> cartesianTransformator2D_axis2 = GetDirection(cartesianTransformator2D.Axis2);
                Vector3d transformatorAxis1 = Vector3d.XAxis;
                Vector3d transformatorAxis2 = Vector3d.YAxis;
                if (cartesianTransformator2D_axis1 != null && cartesianTransformator2D_axis2 != null)
                {
                    transformatorAxis1 = new Vector3d(cartesianTransformator2D_axis1.Item1, cartesianTransformator2D_axis1.Item2, cartesianTransformator2D_axis1.Item3);
                    transformatorAxis2 = new Vector3d(cartesianTransformator2D_axis2.Item1, cartesianTransformator2D_axis2.Item2, cartesianTransformator2D_axis2.Item3);
                }

                Plane basePlaneTransformator = new Plane(originPoint, transformatorAxis1, transformatorAxis2);
                Transform transformBaseplane = Transform.PlaneToPlane(Plane.WorldXY, basePlaneTransformator);

                // The 2D operator scales only in the plane's X and Y, keeping z. With origin
                // (1,0,0), default axes and scale 2, point (1,0,0) first moves to (2,0,0), and the
                // scale about (1,0,0) then sends it to (3,0,0).
                return Transform.Scale(basePlaneTransformator, cartesianTransformatorScale, cartesianTransformatorScale, 1) * transformBaseplane;
            }
            else if (cartesianTransformatorOperator as Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3D != null)
            {
                Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3D cartesianTransformator3D = cartesianTransformatorOperator as Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3D;
                System.Tuple<double, double, double> origin = GetPositionPoint(cartesianTransformator3D.LocalOrigin);
                Point3d originPoint = new Point3d(origin.Item1, origin.Item2, origin.Item3);
                // The 3D operator uses the same defaults: scale 1 when absent, world axes when
                // Axis1 or Axis2 is missing.
                double cartesianTransformatorScale = (double)(cartesianTransformator3D.Scale.HasValue ? cartesianTransformator3D.Scale.Value : (Xbim.Ifc4.MeasureResource.IfcReal)1);
                System.Tuple<double, double, double> cartesianTransformator3D_axis1 = GetDirection(cartesianTransformator3D.Axis1);
                System.Tuple<double, double, double> cartesianTransformator3D_axis2 = GetDirection(cartesianTransformator3D.Axis2);
                System.Tuple<double, double, double> cartesianTransformator3D_axis3 = GetDirection(cartesianTransformator3D.Axis3);
                Vector3d transformatorAxis1 = Vector3d.XAxis;
                Vector3d transformatorAxis2 = Vector3d.YAxis;
                Vector3d transformatorAxis3 = Vector3d.ZAxis;
                // Custom axes are used only when both Axis1 and Axis2 are present; the base plane
                // is then built from those two.
                if (cartesianTransformator3D_axis1 != null && cartesianTransformator3D_axis2 != null)
                {
                    transformatorAxis1 = new Vector3d(cartesianTransformator3D_axis1.Item1, cartesianTransformator3D_axis1.Item2, cartesianTransformator3D_axis1.Item3);
                    transformatorAxis2 = new Vector3d(cartesianTransformator3D_axis2.Item1, cartesianTransformator3D_axis2.Item2, cartesianTransformator3D_axis2.Item3);
                    if (cartesianTransformator3D_axis3 != null)
                    {
                        transformatorAxis3 = new Vector3d(cartesianTransformator3D_axis3.Item1, cartesianTransformator3D_axis3.Item2, cartesianTransformator3D_axis3.Item3);
                    }
                }

                Plane basePlaneTransformator = new Plane(originPoint, transformatorAxis1, transformatorAxis2);
                Transform transformBaseplane = Transform.PlaneToPlane(Plane.WorldXY, basePlaneTransformator);
                // The 3D operator scales uniformly in all three plane directions about
                // LocalOrigin.
                return Transform.Scale(basePlaneTransformator, cartesianTransformatorScale, cartesianTransformatorScale, cartesianTransformatorScale) * transformBaseplane;
            }
            else { return Transform.ZeroTransformation; }
        }

        /// <summary>
        /// Builds one extruded mesh from an IfcExtrudedAreaSolid and appends it to result: the
        /// profile is built in its local frame as an outer curve and optional closed holes,
        /// extruded along ExtrudedDirection by Depth, then moved by the solid's Position.
        /// Unsupported profiles or curves, or an outer boundary that does not join into one curve,
        /// return without adding anything.
        /// </summary>
        private static void GetExtrudedAreaSolid(Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolid extrudedAreaSolid, ref List<GeometryBase> result)
        {
            Plane location = GetLocation(extrudedAreaSolid.Position);
            Vector3d vector = new Vector3d(extrudedAreaSolid.ExtrudedDirection.X, extrudedAreaSolid.ExtrudedDirection.Y, extrudedAreaSolid.ExtrudedDirection.Z);

            // Depth and direction are passed separately to GenerateMeshExtrude.
            double depth = (double)extrudedAreaSolid.Depth.Value;

            Xbim.Ifc4.ProfileResource.IfcProfileDef sweptArea = extrudedAreaSolid.SweptArea;
            List<Curve> outerBounds = new List<Curve>();
            List<Curve> innerBounds = new List<Curve>();

            // Three profile kinds are read: arbitrary closed profiles whose outer curve is an
            // IfcIndexedPolyCurve, rectangles and circles; other profiles, such as I-shapes or
            // composite profiles, end the method with no output.
            if (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef != null)
            {
                if ((sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef).OuterCurve as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve != null)
                {
                    Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve outerIndexedCurve = (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef).OuterCurve as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve;
                    Xbim.Common.IOptionalItemSet<Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect> sweptAreaSegments = outerIndexedCurve.Segments;
                    Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList = outerIndexedCurve.Points;

                    // A missing point list on the outer curve stops the method with no output.
                    if (pointList == null) { return; }

                    // Without segments the outline is a polyline through all points after removing
                    // near duplicates; with segments each IfcLineIndex or IfcArcIndex is built on
                    // its own and failing segments are left out.
                    if (sweptAreaSegments.Count == 0)
                    {
                        List<Point3d> pointsUnindexed = new List<Point3d>();

                        if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                        {
                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point2DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.GetEnumerator();

                            while (point2DUnindexedPositions.MoveNext())
                            { pointsUnindexed.Add(new Point3d((double)point2DUnindexedPositions.Current[0].Value, (double)point2DUnindexedPositions.Current[1].Value, 0)); }

                            List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                            if (pointsUnindexedClean.Count >= 2)
                            {
                                outerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                            }
                        }
                        else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                        {
                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point3DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.GetEnumerator();

                            while (point3DUnindexedPositions.MoveNext())
                            { pointsUnindexed.Add(new Point3d((double)point3DUnindexedPositions.Current[0].Value, (double)point3DUnindexedPositions.Current[1].Value, (double)point3DUnindexedPositions.Current[2].Value)); }

                            List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                            if (pointsUnindexedClean.Count >= 2)
                            {
                                outerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                            }
                        }
                    }
                    else
                    {
                        // Segments are a list of segments where the curve is described. Each curve segment can be either an IfcArcIndex or an IfcLineIndex
                        foreach (Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect indexedSegment in sweptAreaSegments)
                        {
                            if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcLineIndex)
                            {
                                Curve line = CreateLineSegment(indexedSegment, pointList);

                                if (line != null && line.IsValid)
                                {
                                    outerBounds.Add(line);
                                }
                            }
                            else if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcArcIndex)
                            {
                                Arc circle = CreateCircleSegment(indexedSegment, pointList);
                                if (circle != Arc.Unset)
                                {
                                    outerBounds.Add(circle.ToNurbsCurve());
                                }
                            }
                        }
                    }
                }
                else { return; }

                // Holes are read only for profiles with voids, and only from inner curves that are
                // indexed polycurves; any other inner curve type is skipped with continue.
                if ((sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids) != null
                    && (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids).InnerCurves.Any())
                {
                    foreach (Xbim.Ifc4.GeometryResource.IfcCurve innerCurveUnTyped in (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids).InnerCurves)
                    {
                        Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve innerCurve = innerCurveUnTyped as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve;
                        if (innerCurve == null) { continue; }

                        Xbim.Common.IOptionalItemSet<Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect> sweptAreaSegments = innerCurve.Segments;
                        Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList = innerCurve.Points;

                        // An inner curve without a point list ends the whole method, so the outer
                        // profile already built is not extruded either.
                        if (pointList == null) { return; }


                        if (sweptAreaSegments.Count == 0)
                        {
                            List<Point3d> pointsUnindexed = new List<Point3d>();

                            if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point2DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.GetEnumerator();

                                while (point2DUnindexedPositions.MoveNext())
                                { pointsUnindexed.Add(new Point3d((double)point2DUnindexedPositions.Current[0].Value, (double)point2DUnindexedPositions.Current[1].Value, 0)); }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    innerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                            else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point3DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.GetEnumerator();

                                while (point3DUnindexedPositions.MoveNext())
                                { pointsUnindexed.Add(new Point3d((double)point3DUnindexedPositions.Current[0].Value, (double)point3DUnindexedPositions.Current[1].Value, (double)point3DUnindexedPositions.Current[2].Value)); }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    innerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                        }
                        else
                        {
                            foreach (Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect indexedSegment in sweptAreaSegments)
                            {
                                if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcLineIndex)
                                {
                                    Curve line = CreateLineSegment(indexedSegment, pointList);

                                    if (line != null && line.IsValid)
                                    {
                                        innerBounds.Add(line);
                                    }
                                }
                                else if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcArcIndex)
                                {
                                    Arc circle = CreateCircleSegment(indexedSegment, pointList);
                                    if (circle != Arc.Unset)
                                    {
                                        innerBounds.Add(circle.ToNurbsCurve());
                                    }
                                }
                            }
                        }
                    }

                }
            }
            else if (sweptArea as Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef != null)
            {
                Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef rectangleProf = sweptArea as Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef;

                double rectangleDimensionX = (double)(rectangleProf.XDim.Value);
                double rectangleDimensionY = (double)(rectangleProf.YDim.Value);

                // Rectangle and circle planes come from the profile's own Position via
                // GetPositionFromAxisPlacement, placing the outline inside the solid's local frame
                // before the solid's Position is applied.
                Plane rectanglePlane = GetPositionFromAxisPlacement(rectangleProf.Position);
                // Rectangles are centred on their profile position: XDim 0.4 and YDim 0.2 give
                // intervals [−0.2, 0.2] and [−0.1, 0.1] in the profile plane.
                Interval intervalX = new Interval(-rectangleDimensionX / 2, rectangleDimensionX / 2);
                Interval intervalY = new Interval(-rectangleDimensionY / 2, rectangleDimensionY / 2);
                outerBounds.Add(new Rectangle3d(rectanglePlane, intervalX, intervalY).ToNurbsCurve());
            }
            else if (sweptArea as Xbim.Ifc4.ProfileResource.IfcCircleProfileDef != null)
            {
                Xbim.Ifc4.ProfileResource.IfcCircleProfileDef circleProf = sweptArea as Xbim.Ifc4.ProfileResource.IfcCircleProfileDef;

                double circleRadius = (double)(circleProf.Radius.Value);

                Plane circlePlane = GetPositionFromAxisPlacement(circleProf.Position);
                outerBounds.Add(new Circle(circlePlane, circleRadius).ToNurbsCurve());
            }
            else { return; }

            // Outer and inner pieces are joined separately; the outer pieces must join into
            // exactly one curve, otherwise no mesh is made.
            Curve[] outerBounds_ = Curve.JoinCurves(outerBounds);
            Curve[] innerBounds_ = Curve.JoinCurves(innerBounds);
            if (outerBounds_.Length == 1)
            {
                Curve outerBound = outerBounds_[0];
                // Open inner curves are discarded, so only closed holes are cut.
                innerBounds_ = innerBounds_.Where(p => p.IsClosed).ToArray();

                // An open outer curve is closed with a straight segment from its end back to its
                // start, so a polyline through (0,0), (1,0), (1,1) becomes a triangle.
                if (!outerBound.IsClosed) { outerBound = Curve.JoinCurves(new List<Curve>() { outerBound, new Line(outerBound.PointAtEnd, outerBound.PointAtStart).ToNurbsCurve() })[0]; }

                Mesh solid = null;

                // With holes the void-aware extrusion is called; otherwise the outer curve alone
                // is extruded.
                if (innerBounds_.Any())
                {
                    solid = IFCImportGenerateGeometry.GenerateMeshExtrude(outerBound, innerBounds_, vector, depth);
                }
                else
                {
                    solid = IFCImportGenerateGeometry.GenerateMeshExtrude(outerBound, vector, depth);
                }

                // The mesh is built around world XY and then mapped onto the solid's Position
                // plane; when that plane is unset or invalid the mesh stays in local coordinates.
                if (location != Plane.Unset && location.IsValid)
                {
                    solid.Transform(Transform.PlaneToPlane(Plane.WorldXY, location));
                }
                result.Add(solid);
            }
            else { return; }
        }

        /// <summary>
        /// Meshes an IfcFacetedBrep's outer shell the same way as closed shells in GetSurfaceModel:
        /// vertices merged by exact equality, all loops of a face appended into one index list, one
        /// mesh appended to result.
        /// </summary>
        private static void GetFacetedBrep(Xbim.Ifc4.GeometricModelResource.IfcFacetedBrep facetedBrep, ref List<GeometryBase> result)
        {
            IEnumerator<Xbim.Ifc4.TopologyResource.IfcFace> shellFaces = (facetedBrep.Outer as Xbim.Ifc4.TopologyResource.IfcConnectedFaceSet).CfsFaces.GetEnumerator();

            Dictionary<int, Point3d> pointsCoordinates = new Dictionary<int, Point3d>();
            List<List<int>> curveVertexIndicies = new List<List<int>>();

            int i = 0;
            while (shellFaces.MoveNext())
            {
                IEnumerator<Xbim.Ifc4.TopologyResource.IfcFaceBound> shellFaceBounds = shellFaces.Current.Bounds.GetEnumerator();

                List<int> curveVertexIndex = new List<int>();
                while (shellFaceBounds.MoveNext())
                {
                    IEnumerator<Xbim.Ifc4.GeometryResource.IfcCartesianPoint> shellFaceBoundsPositions;
                    shellFaceBoundsPositions = (shellFaceBounds.Current.Bound as Xbim.Ifc4.TopologyResource.IfcPolyLoop).Polygon.GetEnumerator();
                    while (shellFaceBoundsPositions.MoveNext())
                    {
                        Point3d vertex = new Point3d(shellFaceBoundsPositions.Current.X, shellFaceBoundsPositions.Current.Y, shellFaceBoundsPositions.Current.Z);
                        // A point already stored reuses its earlier index, so faces sharing an
                        // edge share vertices in the mesh.
                        if (pointsCoordinates.ContainsValue(vertex))
                        {
                            curveVertexIndex.Add(pointsCoordinates.Values.ToList().FindIndex(p => p == vertex));
                        }
                        else
                        {
                            pointsCoordinates.Add(i, vertex);
                            curveVertexIndex.Add(i);
                            i++;
                        }
                    }
                }
                curveVertexIndicies.Add(curveVertexIndex);
            }
            result.Add(IFCImportGenerateGeometry.GenerateSingleMesh(pointsCoordinates, curveVertexIndicies));
        }


        /// <summary>
        /// Builds one revolved mesh from an IfcRevolvedAreaSolid with the same profile handling as
        /// GetExtrudedAreaSolid, revolving the outline about AxisLine by Angle instead of
        /// extruding, then moving it by Position; the same conditions end it without output.
        /// </summary>
        private static void GetRevolvedSolid(Xbim.Ifc4.GeometricModelResource.IfcRevolvedAreaSolid revolvedAreaSolid, ref List<GeometryBase> result)
        {
            Plane location = GetLocation(revolvedAreaSolid.Position);

            Point3d axisPoint = new Point3d(revolvedAreaSolid.AxisLine.Pnt.X, revolvedAreaSolid.AxisLine.Pnt.Y, revolvedAreaSolid.AxisLine.Pnt.Z);
            Vector3d axisDirection = new Vector3d(revolvedAreaSolid.AxisLine.Orientation.X, revolvedAreaSolid.AxisLine.Orientation.Y, revolvedAreaSolid.AxisLine.Orientation.Z);
            // Rhino's Line(point, vector) runs from the axis point to point + orientation, so the
            // axis line follows the stored orientation.
            Line axis = new Line(axisPoint, axisDirection);
            // The angle is passed on as stored in the file; no unit conversion happens here.
            double angle = (double)(revolvedAreaSolid.Angle.Value);

            Xbim.Ifc4.ProfileResource.IfcProfileDef sweptArea = revolvedAreaSolid.SweptArea;
            List<Curve> outerBounds = new List<Curve>();
            List<Curve> innerBounds = new List<Curve>();

            if (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef != null)
            {
                if ((sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef).OuterCurve as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve != null)
                {
                    Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve outerIndexedCurve = (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef).OuterCurve as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve;
                    Xbim.Common.IOptionalItemSet<Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect> sweptAreaSegments = outerIndexedCurve.Segments;
                    Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList = outerIndexedCurve.Points;

                    // As in the extrusion, a missing outer point list ends the method with no
                    // output.
                    if (pointList == null) { return; }

                    if (sweptAreaSegments.Count == 0)
                    {
                        List<Point3d> pointsUnindexed = new List<Point3d>();

                        if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                        {
                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point2DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.GetEnumerator();

                            while (point2DUnindexedPositions.MoveNext())
                            { pointsUnindexed.Add(new Point3d((double)point2DUnindexedPositions.Current[0].Value, (double)point2DUnindexedPositions.Current[1].Value, 0)); }

                            List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                            if (pointsUnindexedClean.Count >= 2)
                            {
                                outerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                            }
                        }
                        else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                        {
                            IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point3DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.GetEnumerator();

                            while (point3DUnindexedPositions.MoveNext())
                            { pointsUnindexed.Add(new Point3d((double)point3DUnindexedPositions.Current[0].Value, (double)point3DUnindexedPositions.Current[1].Value, (double)point3DUnindexedPositions.Current[2].Value)); }

                            List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);
                            if (pointsUnindexedClean.Count >= 2)
                            {
                                outerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                            }
                        }
                    }
                    else
                    {
                        foreach (Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect indexedSegment in sweptAreaSegments)
                        {
                            if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcLineIndex)
                            {
                                Curve line = CreateLineSegment(indexedSegment, pointList);

                                if (line != null && line.IsValid)
                                {
                                    outerBounds.Add(line);
                                }
                            }
                            else if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcArcIndex)
                            {
                                Arc circle = CreateCircleSegment(indexedSegment, pointList);
                                if (circle != Arc.Unset)
                                {
                                    outerBounds.Add(circle.ToNurbsCurve());
                                }
                            }
                        }
                    }
                }
                else { return; }

                if ((sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids) != null
                    && (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids).InnerCurves.Any())
                {
                    foreach (Xbim.Ifc4.GeometryResource.IfcCurve innerCurveUnTyped in (sweptArea as Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids).InnerCurves)
                    {
                        Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve innerCurve = innerCurveUnTyped as Xbim.Ifc4.GeometryResource.IfcIndexedPolyCurve;
                        if (innerCurve == null) { continue; }

                        Xbim.Common.IOptionalItemSet<Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect> sweptAreaSegments = innerCurve.Segments;
                        Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList pointList = innerCurve.Points;

                        // A missing point list on any inner curve ends the method, so the outer
                        // profile is not revolved either.
                        if (pointList == null) { return; }


                        if (sweptAreaSegments.Count == 0)
                        {
                            List<Point3d> pointsUnindexed = new List<Point3d>();

                            if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point2DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList2D).CoordList.GetEnumerator();

                                while (point2DUnindexedPositions.MoveNext()) {
                                    pointsUnindexed.Add(new Point3d((double)point2DUnindexedPositions.Current[0].Value, (double)point2DUnindexedPositions.Current[1].Value, 0)); 
                                }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);

                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    innerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                            else if (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D != null)
                            {
                                IEnumerator<Xbim.Common.IItemSet<Xbim.Ifc4.MeasureResource.IfcLengthMeasure>> point3DUnindexedPositions = (pointList as Xbim.Ifc4.GeometricModelResource.IfcCartesianPointList3D).CoordList.GetEnumerator();

                                while (point3DUnindexedPositions.MoveNext()) { pointsUnindexed.Add(new Point3d((double)point3DUnindexedPositions.Current[0].Value, (double)point3DUnindexedPositions.Current[1].Value, (double)point3DUnindexedPositions.Current[2].Value)); }

                                List<Point3d> pointsUnindexedClean = IFCImportGenerateGeometry.RemoveDuplicatePoints(pointsUnindexed, 0.00001);

                                if (pointsUnindexedClean.Count >= 2)
                                {
                                    innerBounds.Add(Curve.CreateInterpolatedCurve(pointsUnindexedClean, 1));
                                }
                            }
                        }
                        else
                        {
                            foreach (Xbim.Ifc4.GeometryResource.IfcSegmentIndexSelect indexedSegment in sweptAreaSegments)
                            {
                                if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcLineIndex)
                                {
                                    Curve line = CreateLineSegment(indexedSegment, pointList);

                                    if (line != null && line.IsValid)
                                    {
                                        innerBounds.Add(line);
                                    }
                                }
                                else if (indexedSegment is Xbim.Ifc4.GeometryResource.IfcArcIndex)
                                {
                                    Arc circle = CreateCircleSegment(indexedSegment, pointList);
                                    if (circle != Arc.Unset)
                                    {
                                        innerBounds.Add(circle.ToNurbsCurve());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (sweptArea as Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef != null)
            {
                Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef rectangleProf = sweptArea as Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef;

                double rectangleDimensionX = (double)(rectangleProf.XDim.Value);
                double rectangleDimensionY = (double)(rectangleProf.YDim.Value);

                // Rectangle profiles are centred on their own position plane, exactly as for
                // extrusions.
                Plane rectanglePlane = GetPositionFromAxisPlacement(rectangleProf.Position);
                Interval intervalX = new Interval(-rectangleDimensionX / 2, rectangleDimensionX / 2);
                Interval intervalY = new Interval(-rectangleDimensionY / 2, rectangleDimensionY / 2);
                outerBounds.Add(new Rectangle3d(rectanglePlane, intervalX, intervalY).ToNurbsCurve());
            }
            else if (sweptArea as Xbim.Ifc4.ProfileResource.IfcCircleProfileDef != null)
            {
                Xbim.Ifc4.ProfileResource.IfcCircleProfileDef circleProf = sweptArea as Xbim.Ifc4.ProfileResource.IfcCircleProfileDef;

                double circleRadius = (double)(circleProf.Radius.Value);

                Plane circlePlane = GetPositionFromAxisPlacement(circleProf.Position);
                outerBounds.Add(new Circle(circlePlane, circleRadius).ToNurbsCurve());
            }
            else { return; }

            // The outer pieces must join into one curve; open inner curves are then discarded.
            Curve[] outerBounds_ = Curve.JoinCurves(outerBounds);
            Curve[] innerBounds_ = Curve.JoinCurves(innerBounds);
            if (outerBounds_.Length == 1)
            {
                Curve outerBound = outerBounds_[0];
                innerBounds_ = innerBounds_.Where(p => p.IsClosed).ToArray();

                // An open outer curve is closed with a straight segment from its end back to its
                // start before revolving.
                if (!outerBound.IsClosed) { outerBound = Curve.JoinCurves(new List<Curve>() { outerBound, new Line(outerBound.PointAtEnd, outerBound.PointAtStart).ToNurbsCurve() })[0]; }

                Mesh solid = null;

                if (innerBounds_.Any())
                {
                    // With closed holes the void-aware revolve is called; otherwise only the outer
                    // curve is revolved.
                    solid = IFCImportGenerateGeometry.GenerateMeshRevolve(outerBound, innerBounds_, axis, angle);
                }
                else
                {
                    solid = IFCImportGenerateGeometry.GenerateMeshRevolve(outerBound, axis, angle);
                }

                // The revolved mesh is mapped from world XY onto the Position plane only when that
                // plane is set and valid.
                if (location != Plane.Unset && location.IsValid)
                {
                    solid.Transform(Transform.PlaneToPlane(Plane.WorldXY, location));
                }
                result.Add(solid);
            }
            else { return; }
        }

        #endregion

    }
}

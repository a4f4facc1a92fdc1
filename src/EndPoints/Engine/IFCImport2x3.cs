using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Common.Geometry;

namespace EndPoints.Engine
{
    internal static partial class IFCImport2x3
    {
        #region IFC2x3    

        // Metodo para recuperacion de la version del IFC
        internal static string GetIFCVersion(IfcStore ifcStore)
        {
            return ifcStore.SchemaVersion.ToString();
        }

        // Metodo para recuperar el IfcProject que esta especificado en el IFC
        // Todo IFC debe de tener por lo menos un IfcProject
        internal static IEnumerator<IfcProject> GetProjects(IfcStore ifcStore)
        {
            return ifcStore.Instances.OfType<IfcProject>().GetEnumerator();
        }

        // Metodo para recuperar los IfcBuilding que estan especificados en el IFC
        // Los archivos por lo general vienen con un unico IfcBuilding, pero no esta limitado a esto
        // El IfcBuilding representa el edificio fisico 
        internal static IEnumerator<IfcBuilding> GetFacilities(IfcStore ifcStore)
        {
            // Lists every IfcBuilding in the model, whichever project it belongs to.
            return ifcStore.Instances.OfType<IfcBuilding>().GetEnumerator();
        }

        // Metodo para recuperar los IfcBuilding que estan especificados en un IFC project
        // Los IFC por lo general vienen con un unico project en este, esto es relleno desde el inicio, de acuerdo al estandar
        // De igual forma, el proyecto incluye a todo el trabajo realizado en este, el edificio fisico incluido
        internal static IEnumerator<IfcBuilding> GetFacilities(IfcProject project)
        {
            // The cast keeps the order of project.Buildings; an entry that is not an IfcBuilding
            // becomes null rather than being dropped.
            return project.Buildings.Select(p => p as IfcBuilding).GetEnumerator();
        }

        // Metodo para recuperar los IfcSite que estan especificados en el IFC project
        // Usualmente un IfcSite representa el terreno donde se encuentra plantado el edificio fisico
        internal static IEnumerator<IfcSite> GetSites(IfcProject project)
        {
            return project.Sites.Select(p => p as IfcSite).GetEnumerator();
        }

        // Metodo para recuperar los IfcBuildingStoreys que estan especificados en el IFC Building
        // Un IfcBuildingStorey representa a un piso o nivel de construccion del edificio
        internal static IEnumerator<IfcBuildingStorey> GetFacilityParts(IfcBuilding facility)
        {
            // As with buildings and sites, entries of another type come through as null.
            return facility.BuildingStoreys.Select(p => p as IfcBuildingStorey).GetEnumerator();
        }

        // Metodo que recupera todos los IfcProduct que tengan una relacion espacial con un IfcSite
        internal static IEnumerator<IfcProduct> GetSiteElements(IfcSite site)
        {
            // Elements of every containment relationship on the site are flattened into one list,
            // in relationship order, and the list is empty when the site contains nothing. Only
            // direct containment is followed, so elements held by buildings or storeys on the site
            // are not included.
            List<IfcProduct> elements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure s in site.ContainsElements)
            {
                foreach (IfcProduct p in s.RelatedElements)
                {
                    elements.Add(p);
                }
            }
            return elements.GetEnumerator();
        }

        // Metodo que recupera todos los IfcProduct que tengan una relacion espacial con un IfcBuilding
        internal static IEnumerator<IfcProduct> GetFacilityElements(IfcBuilding facility)
        {
            // As for sites, only elements directly contained in the building are listed, not those
            // held by its storeys.
            List<IfcProduct> elements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure r in facility.ContainsElements)
            {
                foreach (IfcProduct p in r.RelatedElements)
                {
                    elements.Add(p);
                }
            }
            return elements.GetEnumerator();
        }

        // Metodo que recupera todos los IfcProduct que tengan una relacion espacial con un IfcBuildingStorey
        internal static IEnumerator<IfcProduct> GetFacilityPartElements(IfcBuildingStorey facilityPart)
        {
            List<IfcProduct> elements = new List<IfcProduct>();
            foreach (IfcRelContainedInSpatialStructure r in facilityPart.ContainsElements)
            {
                foreach (IfcProduct p in r.RelatedElements)
                {
                    elements.Add(p);
                }
            }
            return elements.GetEnumerator();
        }

        // Metodo para acceder a las propiedades de un IfcElement asi como sus geometrias
        internal static IEnumerator<IfcRepresentation> UnwrapElement(IfcElement ifcBuildingElement, out string name, out string material, out string description, out string type, out List<GH_Colour> color, out List<string> layer)
        {
            // Name, material, description and type are filled before the representation check, so
            // they are set even when the method returns null. Material is read only when it is
            // assigned as a single IfcMaterial; other material selections give null.
            name = ifcBuildingElement.Name ?? null;
            material = (ifcBuildingElement.Material as IfcMaterial)?.Name ?? null;
            description = ifcBuildingElement.Description ?? null;
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name ?? null;
            layer = new List<string>();
            color = new List<GH_Colour>();
            IfcProductRepresentation product = ifcBuildingElement.Representation;
            if (product == null)
            {
                // Callers must expect null here when the element has no representation; layer and
                // colour are then empty lists.
                return null;
            }
            IEnumerator<IfcRepresentation> representation = product.Representations.GetEnumerator();
            while (representation.MoveNext())
            {
                IfcRepresentation r = representation.Current;
                // Layer names from every representation go into one list, so duplicates across
                // representations are kept.
                layer.AddRange(r.LayerAssignments.Select(p => p.Name.ToString()).ToList());
                IEnumerator<IfcRepresentationItem> repItems = r.Items.GetEnumerator();
                while (repItems.MoveNext())
                {
                    // Colours from every styled item of every representation go into one flat
                    // list, and nothing ties a colour back to a specific item or representation.
                    IEnumerator<IfcStyledItem> styleItems = repItems.Current.StyledByItem.GetEnumerator();
                    while (styleItems.MoveNext())
                    {
                        IEnumerator<IfcPresentationStyleAssignment> styleAssignments = styleItems.Current.Styles.GetEnumerator();
                        while (styleAssignments.MoveNext())
                        {
                            IEnumerator<Xbim.Ifc4.Interfaces.IIfcSurfaceStyle> surfaceStyle = styleAssignments.Current.SurfaceStyles.GetEnumerator();
                            while (surfaceStyle.MoveNext())
                            {
                                IEnumerator<IIfcSurfaceStyleElementSelect> surfaceStyleItems = surfaceStyle.Current.Styles.GetEnumerator();
                                while (surfaceStyleItems.MoveNext())
                                {
                                    if (surfaceStyleItems.Current is IfcSurfaceStyleRendering shading)
                                    {
                                        try
                                        {
                                            // Alpha is (1 - transparency) * 255 and each channel
                                            // is its fraction * 255, rounded by Convert.ToInt32 to
                                            // the nearest even number on ties: transparency 0.25
                                            // gives alpha 191, and red 0.5 gives 128. A style that
                                            // throws, such as one with a value outside 0 to 255 or
                                            // a missing surface colour, is skipped silently.
                                            color.Add(new GH_Colour(System.Drawing.Color.FromArgb(Convert.ToInt32((1 - (double)(shading.Transparency ?? 0)) * 255), Convert.ToInt32(shading.SurfaceColour.Red * 255), Convert.ToInt32(shading.SurfaceColour.Green * 255), Convert.ToInt32(shading.SurfaceColour.Blue * 255))));
                                        }
                                        catch
                                        {

                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A fresh enumerator is returned because the one above has already been consumed.
            return product.Representations.GetEnumerator();
        }

        // Metodo para acceder a las propiedades de un IfcElement Type
        internal static void UnwrapElement(IfcTypeObject ifcBuildingElement, out string name, out string material, out string description, out string type)
        {
            // Same attribute reading as for elements, without representation, layer or colour.
            name = ifcBuildingElement.Name ?? null;
            material = (ifcBuildingElement.Material as IfcMaterial)?.Name ?? null;
            description = ifcBuildingElement.Description ?? null;
            type = ifcBuildingElement.GetType().Name;
            name = ifcBuildingElement.Name ?? null;
        }

        // Metodo para acceder a las propiedades de una IfcElementAssembly
        internal static IEnumerator<IfcElement> UnwrapAssembly(IfcStore ifcStore, IfcElementAssembly ifcElementAssembly, out string name, out string material, out string description, out string type, out List<string> layer)
        {
            name = ifcElementAssembly.Name ?? null;
            material = (ifcElementAssembly.Material as IfcMaterial)?.Name ?? null;
            description = ifcElementAssembly.Description ?? null;
            type = ifcElementAssembly.GetType().Name;
            layer = new List<string>();
            List<IfcElement> elements = new List<IfcElement>();
            // Parts are found by scanning every IfcRelAggregates in the model for this assembly as
            // relating object, so the cost grows with model size. Only related objects that are
            // IfcElement are kept.
            IEnumerator<IfcRelAggregates> aggregates = ifcStore.Instances.OfType<IfcRelAggregates>().GetEnumerator();
            while (aggregates.MoveNext())
            {
                IfcRelAggregates r = aggregates.Current;
                if (r.RelatingObject == ifcElementAssembly)
                {
                    IEnumerator<IfcObjectDefinition> relatedObjs = r.RelatedObjects.GetEnumerator();
                    while (relatedObjs.MoveNext())
                    {
                        if (relatedObjs.Current is IfcElement e)
                        {
                            elements.Add(e);
                        }
                    }
                }
            }
            IfcProductRepresentation product = ifcElementAssembly.Representation;
            if (product == null)
            {
                // The parts are returned whether or not the assembly has its own representation;
                // layers are then empty.
                return elements.GetEnumerator();
            }
            IEnumerator<IfcRepresentation> representation = product.Representations.GetEnumerator();
            while (representation.MoveNext())
            {
                IfcRepresentation r = representation.Current;
                // Only layer names are read from the assembly's representations, with no geometry
                // or colour.
                layer.AddRange(r.LayerAssignments.Select(p => p.Name.ToString()).ToList());
            }
            return elements.GetEnumerator();
        }

        internal static void UnwrapPropertySets(IfcSite IfcSite, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Outputs start as null and are replaced by fresh lists only when the site has at
            // least one property set; the tail of the method swaps any still-null output for an
            // empty one. Inner lists are index-aligned: entry k of each output belongs to set k.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;
            IEnumerable<IfcPropertySet> properties = IfcSite.PropertySets;
            // Counting walks the property sets once before the loop walks them again.
            if (Enumerable.Count(properties) >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();
                IEnumerator<IfcPropertySet> Psets = properties.GetEnumerator();
                while (Psets.MoveNext())
                {
                    IfcPropertySet pset = Psets.Current;
                    PSetsName.Add(pset.Name ?? null);
                    PSetsDescription.Add(pset.Description?.Value.ToString() ?? null);
                    List<string> attributespertables_Name = new List<string>();
                    List<string> attributespertables_Value = new List<string>();
                    List<string> attributespertables_Unit = new List<string>();
                    List<string> attributespertables_Description = new List<string>();
                    // Properties are read through each relationship that defines this set, taking
                    // its relating definition, so a set reached through two relationships has its
                    // properties listed twice, and a set with none yields empty lists.
                    IEnumerator<IfcRelDefinesByProperties> DefinedByProperties = pset.PropertyDefinitionOf.GetEnumerator();
                    while (DefinedByProperties.MoveNext())
                    {
                        IfcPropertySetDefinition property = DefinedByProperties.Current.RelatingPropertyDefinition;
                        if (property == null)
                            continue;
                        IEnumerator<IfcProperty> propertySingleValues = (property as IfcPropertySet).HasProperties.GetEnumerator();
                        while (propertySingleValues.MoveNext())
                        {
                            // Only single-value properties are read; enumerated, bounded, list and
                            // other kinds are skipped, so a set may yield empty lists.
                            if (propertySingleValues.Current is IfcPropertySingleValue singleValue)
                            {
                                attributespertables_Name.Add(singleValue.Name);
                                // A missing value, unit or description is stored as null, which
                                // keeps all four attribute lists the same length.
                                attributespertables_Value.Add(singleValue.NominalValue?.Value?.ToString() ?? null);
                                attributespertables_Unit.Add(singleValue.Unit?.Name() ?? null);
                                attributespertables_Description.Add(singleValue.Description?.Value.ToString() ?? null);
                            }
                        }
                    }
                    PSetsAttrbutesNames.Add(attributespertables_Name);
                    PSetsAttrbutesValues.Add(attributespertables_Value);
                    PSetsAttrbutesUnits.Add(attributespertables_Unit);
                    PSetsAttrbutesDescriptions.Add(attributespertables_Description);
                }
            }
            PSetsName = PSetsName ?? new List<string>();
            PSetsDescription = PSetsDescription ?? new List<string>();
            // With no property sets, names and descriptions are empty, but each attribute output
            // holds one empty inner list, so those outer lists have length 1 rather than 0.
            PSetsAttrbutesNames = PSetsAttrbutesNames ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues = PSetsAttrbutesValues ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits = PSetsAttrbutesUnits ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions = PSetsAttrbutesDescriptions ?? new List<List<string>> { new List<string>() };
        }

        internal static void UnwrapPropertySets(IfcElement ifcBuildingElement, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Same procedure and output shape as the site overload, applied to an element.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;
            IEnumerable<IfcPropertySet> properties = ifcBuildingElement.PropertySets;
            if (Enumerable.Count(properties) >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();
                IEnumerator<IfcPropertySet> Psets = properties.GetEnumerator();
                while (Psets.MoveNext())
                {
                    IfcPropertySet pset = Psets.Current;
                    PSetsName.Add(pset.Name ?? null);
                    PSetsDescription.Add(pset.Description?.Value.ToString() ?? null);
                    List<string> attributespertables_Name = new List<string>();
                    List<string> attributespertables_Value = new List<string>();
                    List<string> attributespertables_Unit = new List<string>();
                    List<string> attributespertables_Description = new List<string>();
                    IEnumerator<IfcRelDefinesByProperties> DefinedByProperties = pset.PropertyDefinitionOf.GetEnumerator();
                    while (DefinedByProperties.MoveNext())
                    {
                        IfcPropertySetDefinition property = DefinedByProperties.Current.RelatingPropertyDefinition;
                        if (property == null)
                            continue;
                        IEnumerator<IfcProperty> propertySingleValues = (property as IfcPropertySet).HasProperties.GetEnumerator();
                        while (propertySingleValues.MoveNext())
                        {
                            if (propertySingleValues.Current is IfcPropertySingleValue singleValue)
                            {
                                attributespertables_Name.Add(singleValue.Name);
                                attributespertables_Value.Add(singleValue.NominalValue?.Value?.ToString() ?? null);
                                attributespertables_Unit.Add(singleValue.Unit?.Name() ?? null);
                                attributespertables_Description.Add(singleValue.Description?.Value.ToString() ?? null);
                            }
                        }
                    }
                    PSetsAttrbutesNames.Add(attributespertables_Name);
                    PSetsAttrbutesValues.Add(attributespertables_Value);
                    PSetsAttrbutesUnits.Add(attributespertables_Unit);
                    PSetsAttrbutesDescriptions.Add(attributespertables_Description);
                }
            }
            PSetsName = PSetsName ?? new List<string>();
            PSetsDescription = PSetsDescription ?? new List<string>();
            PSetsAttrbutesNames = PSetsAttrbutesNames ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues = PSetsAttrbutesValues ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits = PSetsAttrbutesUnits ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions = PSetsAttrbutesDescriptions ?? new List<List<string>> { new List<string>() };
        }

        internal static void UnwrapPropertySets(IfcBuilding ifcBuilding, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Same procedure and output shape as the site overload, applied to a building.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;
            IEnumerable<IfcPropertySet> properties = ifcBuilding.PropertySets;
            if (Enumerable.Count(properties) >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();
                IEnumerator<IfcPropertySet> Psets = properties.GetEnumerator();
                while (Psets.MoveNext())
                {
                    IfcPropertySet pset = Psets.Current;
                    PSetsName.Add(pset.Name ?? null);
                    PSetsDescription.Add(pset.Description?.Value.ToString() ?? null);
                    List<string> attributespertables_Name = new List<string>();
                    List<string> attributespertables_Value = new List<string>();
                    List<string> attributespertables_Unit = new List<string>();
                    List<string> attributespertables_Description = new List<string>();
                    IEnumerator<IfcRelDefinesByProperties> DefinedByProperties = pset.PropertyDefinitionOf.GetEnumerator();
                    while (DefinedByProperties.MoveNext())
                    {
                        IfcPropertySetDefinition property = DefinedByProperties.Current.RelatingPropertyDefinition;
                        if (property == null)
                            continue;
                        IEnumerator<IfcProperty> propertySingleValues = (property as IfcPropertySet).HasProperties.GetEnumerator();
                        while (propertySingleValues.MoveNext())
                        {
                            if (propertySingleValues.Current is IfcPropertySingleValue singleValue)
                            {
                                attributespertables_Name.Add(singleValue.Name);
                                attributespertables_Value.Add(singleValue.NominalValue?.Value?.ToString() ?? null);
                                attributespertables_Unit.Add(singleValue.Unit?.Name() ?? null);
                                attributespertables_Description.Add(singleValue.Description?.Value.ToString() ?? null);
                            }
                        }
                    }
                    PSetsAttrbutesNames.Add(attributespertables_Name);
                    PSetsAttrbutesValues.Add(attributespertables_Value);
                    PSetsAttrbutesUnits.Add(attributespertables_Unit);
                    PSetsAttrbutesDescriptions.Add(attributespertables_Description);
                }
            }
            PSetsName = PSetsName ?? new List<string>();
            PSetsDescription = PSetsDescription ?? new List<string>();
            PSetsAttrbutesNames = PSetsAttrbutesNames ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues = PSetsAttrbutesValues ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits = PSetsAttrbutesUnits ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions = PSetsAttrbutesDescriptions ?? new List<List<string>> { new List<string>() };
        }

        internal static void UnwrapPropertySets(IfcBuildingStorey ifcBuildingStorey, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Same procedure and output shape as the site overload, applied to a storey.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;
            IEnumerable<IfcPropertySet> properties = ifcBuildingStorey.PropertySets;
            if (Enumerable.Count(properties) >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();
                IEnumerator<IfcPropertySet> Psets = properties.GetEnumerator();
                while (Psets.MoveNext())
                {
                    IfcPropertySet pset = Psets.Current;
                    PSetsName.Add(pset.Name ?? null);
                    PSetsDescription.Add(pset.Description?.Value.ToString() ?? null);
                    List<string> attributespertables_Name = new List<string>();
                    List<string> attributespertables_Value = new List<string>();
                    List<string> attributespertables_Unit = new List<string>();
                    List<string> attributespertables_Description = new List<string>();
                    IEnumerator<IfcRelDefinesByProperties> DefinedByProperties = pset.PropertyDefinitionOf.GetEnumerator();
                    while (DefinedByProperties.MoveNext())
                    {
                        IfcPropertySetDefinition property = DefinedByProperties.Current.RelatingPropertyDefinition;
                        if (property == null)
                            continue;
                        IEnumerator<IfcProperty> propertySingleValues = (property as IfcPropertySet).HasProperties.GetEnumerator();
                        while (propertySingleValues.MoveNext())
                        {
                            if (propertySingleValues.Current is IfcPropertySingleValue singleValue)
                            {
                                attributespertables_Name.Add(singleValue.Name);
                                attributespertables_Value.Add(singleValue.NominalValue?.Value?.ToString() ?? null);
                                attributespertables_Unit.Add(singleValue.Unit?.Name() ?? null);
                                attributespertables_Description.Add(singleValue.Description?.ToString() ?? null);
                            }
                        }
                    }
                    PSetsAttrbutesNames.Add(attributespertables_Name);
                    PSetsAttrbutesValues.Add(attributespertables_Value);
                    PSetsAttrbutesUnits.Add(attributespertables_Unit);
                    PSetsAttrbutesDescriptions.Add(attributespertables_Description);
                }
            }
            PSetsName = PSetsName ?? new List<string>();
            PSetsDescription = PSetsDescription ?? new List<string>();
            PSetsAttrbutesNames = PSetsAttrbutesNames ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues = PSetsAttrbutesValues ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits = PSetsAttrbutesUnits ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions = PSetsAttrbutesDescriptions ?? new List<List<string>> { new List<string>() };
        }

        internal static void UnwrapPropertySets(IfcElementAssembly ifcElementAssembly, out List<string> PSetsName, out List<string> PSetsDescription, out List<List<string>> PSetsAttrbutesNames, out List<List<string>> PSetsAttrbutesDescriptions, out List<List<string>> PSetsAttrbutesValues, out List<List<string>> PSetsAttrbutesUnits)
        {
            // Same procedure and output shape as the site overload, applied to an element
            // assembly.
            PSetsName = null;
            PSetsDescription = null;
            PSetsAttrbutesNames = null;
            PSetsAttrbutesValues = null;
            PSetsAttrbutesUnits = null;
            PSetsAttrbutesDescriptions = null;
            IEnumerable<IfcPropertySet> properties = ifcElementAssembly.PropertySets;
            if (Enumerable.Count(properties) >= 1)
            {
                PSetsName = new List<string>();
                PSetsDescription = new List<string>();
                PSetsAttrbutesNames = new List<List<string>>();
                PSetsAttrbutesValues = new List<List<string>>();
                PSetsAttrbutesUnits = new List<List<string>>();
                PSetsAttrbutesDescriptions = new List<List<string>>();
                IEnumerator<IfcPropertySet> Psets = properties.GetEnumerator();
                while (Psets.MoveNext())
                {
                    IfcPropertySet pset = Psets.Current;
                    PSetsName.Add(pset.Name ?? null);
                    PSetsDescription.Add(pset.Description?.Value.ToString() ?? null);
                    List<string> attributespertables_Name = new List<string>();
                    List<string> attributespertables_Value = new List<string>();
                    List<string> attributespertables_Unit = new List<string>();
                    List<string> attributespertables_Description = new List<string>();
                    IEnumerator<IfcRelDefinesByProperties> DefinedByProperties = pset.PropertyDefinitionOf.GetEnumerator();
                    while (DefinedByProperties.MoveNext())
                    {
                        IfcPropertySetDefinition property = DefinedByProperties.Current.RelatingPropertyDefinition;
                        if (property == null)
                            continue;
                        IEnumerator<IfcProperty> propertySingleValues = (property as IfcPropertySet).HasProperties.GetEnumerator();
                        while (propertySingleValues.MoveNext())
                        {
                            if (propertySingleValues.Current is IfcPropertySingleValue singleValue)
                            {
                                attributespertables_Name.Add(singleValue.Name);
                                attributespertables_Value.Add(singleValue.NominalValue?.Value?.ToString() ?? null);
                                attributespertables_Unit.Add(singleValue.Unit?.Name() ?? null);
                                attributespertables_Description.Add(singleValue.Description?.Value.ToString() ?? null);
                            }
                        }
                    }
                    PSetsAttrbutesNames.Add(attributespertables_Name);
                    PSetsAttrbutesValues.Add(attributespertables_Value);
                    PSetsAttrbutesUnits.Add(attributespertables_Unit);
                    PSetsAttrbutesDescriptions.Add(attributespertables_Description);
                }
            }
            PSetsName = PSetsName ?? new List<string>();
            PSetsDescription = PSetsDescription ?? new List<string>();
            PSetsAttrbutesNames = PSetsAttrbutesNames ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesValues = PSetsAttrbutesValues ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesUnits = PSetsAttrbutesUnits ?? new List<List<string>> { new List<string>() };
            PSetsAttrbutesDescriptions = PSetsAttrbutesDescriptions ?? new List<List<string>> { new List<string>() };
        }

        internal static List<Rhino.Geometry.GeometryBase> UnwrapGeometry(IfcRepresentation geometryRepresentation)
        {
            // Dispatch is on the exact, case-sensitive representation type label. Unsupported
            // labels return null, which callers must handle. "SolidModel" goes through the swept
            // solid reader, so only extruded and revolved items in it yield geometry.
            switch (geometryRepresentation.RepresentationType.Value)
            {
                case "Brep":
                    return GetBrep(geometryRepresentation);

                case "AdvancedSweptSolid":
                    return GetAdvancedSweptSolid(geometryRepresentation);

                case "MappedRepresentation":
                    return GetMappedRepresentation(geometryRepresentation);

                case "SweptSolid":
                    return GetSweptSolid(geometryRepresentation);

                case "SurfaceModel":
                    return GetSurfaceModel(geometryRepresentation);

                case "SolidModel":
                    return GetSweptSolid(geometryRepresentation);

                default:
                    return null;
            }
        }

        private static List<GeometryBase> GetAdvancedSweptSolid(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> breps = new List<GeometryBase>();
            foreach (IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                // Only IfcSweptDiskSolid items are read, and each must resolve to a single rail or
                // it is skipped.
                if (geometryRepresentation as IfcSweptDiskSolid != null)
                {
                    Curve rail = null;
                    IfcSweptDiskSolid sweptDiskSolid = geometryRepresentation as IfcSweptDiskSolid;
                    double radius = (double)sweptDiskSolid.Radius.Value;


                    if (sweptDiskSolid.Directrix as IfcTrimmedCurve != null)
                    {
                        rail = CreateRailFromTrimmedCurve(sweptDiskSolid.Directrix as IfcTrimmedCurve);
                    }
                    else if (sweptDiskSolid.Directrix as IfcCompositeCurve != null)
                    {
                        List<Curve> segments = new List<Curve>();
                        bool isClosed = (sweptDiskSolid.Directrix as IfcCompositeCurve).ClosedCurve;
                        IEnumerator<IfcCompositeCurveSegment> compositeSegments = (sweptDiskSolid.Directrix as IfcCompositeCurve).Segments.GetEnumerator();
                        while (compositeSegments.MoveNext())
                        {
                            IfcCurve curve = compositeSegments.Current.ParentCurve;

                            // Segments whose parent curve is not trimmed are skipped without
                            // failing, while a trimmed segment that cannot be built discards the
                            // whole directrix.
                            if (curve as IfcTrimmedCurve != null)
                            {
                                Curve segment = CreateRailFromTrimmedCurve(curve as IfcTrimmedCurve);
                                if (segment != null)
                                {
                                    segments.Add(segment);
                                }
                                else
                                {
                                    segments = null;
                                    break;
                                }
                            }
                        }
                        if (segments != null && segments.Any())
                        {
                            Curve[] cuves = Curve.JoinCurves(segments);
                            // Segments that do not join into exactly one curve leave the rail
                            // null, and the solid is skipped.
                            if (cuves.Length == 1)
                            {
                                rail = cuves[0];
                            }
                        }
                    }

                    if (rail != null)
                    {
                        // The swept circle is placed at the rail's start, normal to its start
                        // tangent, so the disk follows the rail from that point.
                        Curve directrix1 = new Circle(new Plane(rail.PointAtStart, rail.TangentAtStart), radius).ToNurbsCurve();
                        breps.Add(IFCImportGenerateGeometry.GenerateMeshSweep(directrix1, rail));
                    }
                }
            }
            return breps;
        }

        private static List<GeometryBase> GetMappedRepresentation(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometry = new List<GeometryBase>();
            foreach (IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                if (geometryRepresentation as IfcMappedItem != null)
                {
                    Transform transformation = GetMappedItemCartesianTransformator((geometryRepresentation as IfcMappedItem).MappingTarget);
                    // Only mapped sources whose identifier is "body", compared case-insensitively,
                    // contribute; other mapped items are ignored.
                    if (Convert.ToString((geometryRepresentation as IfcMappedItem).MappingSource.MappedRepresentation.RepresentationIdentifier).ToLower() == "body")
                    {
                        List<GeometryBase> breps = UnwrapGeometry((geometryRepresentation as IfcMappedItem).MappingSource.MappedRepresentation);
                        foreach (GeometryBase brep in breps ?? new List<GeometryBase>())
                        {
                            if (brep != null)
                            {
                                // The transform is applied in place to the geometry returned by
                                // the recursive call, which also resolves nested mapped items.
                                brep.Transform(transformation);
                            }
                        }
                        if (breps != null)
                        {
                            geometry.AddRange(breps);
                        } 
                        else
                        {
                            // An unsupported mapped body still adds one null entry, so callers can
                            // receive nulls in the list.
                            geometry.Add(null);
                        }
                    }
                }
            }
            return geometry;
        }

        private static List<GeometryBase> GetSurfaceModel(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> breps = new List<GeometryBase>();
            foreach (IfcRepresentationItem geometryRepresentation in geometryRepresentations.Items)
            {
                if (geometryRepresentation as IfcShellBasedSurfaceModel != null)
                {
                    // Only closed shells are meshed; open shells in the boundary are skipped. Each
                    // closed shell becomes its own mesh with its own vertex numbering.
                    IEnumerator<IfcShell> shellsSets = (geometryRepresentation as IfcShellBasedSurfaceModel).SbsmBoundary.GetEnumerator();
                    while (shellsSets.MoveNext())
                    {
                        IfcShell shapeRepresentation = shellsSets.Current;
                        if (shapeRepresentation as IfcClosedShell != null)
                        {
                            IEnumerator<IfcFace> faces = (shapeRepresentation as IfcClosedShell).CfsFaces.GetEnumerator();
                            // Same vertex numbering as for faceted breps: keys run 0, 1, 2, ... in
                            // order of first appearance, so the position in Values is used as the
                            // key, and only exactly equal coordinates merge.
                            Dictionary<int, Point3d> vertexSet = new Dictionary<int, Point3d>();
                            List<List<int>> faceSet = new List<List<int>>();
                            int i = 0;
                            while (faces.MoveNext())
                            {
                                IEnumerator<IfcFaceBound> faceBounds = faces.Current.Bounds.GetEnumerator();
                                List<int> faceVertexSet = new List<int>();
                                while (faceBounds.MoveNext())
                                {
                                    // Only IfcPolyLoop bounds are read, and all bounds of a face
                                    // go into one index list.
                                    IEnumerator<IfcCartesianPoint> points = (faceBounds.Current.Bound as IfcPolyLoop).Polygon.GetEnumerator();
                                    while (points.MoveNext())
                                    {
                                        Point3d vertex = new Point3d(points.Current.X, points.Current.Y, points.Current.Z);
                                        if (vertexSet.ContainsValue(vertex))
                                        {
                                            faceVertexSet.Add(vertexSet.Values.ToList().FindIndex(p => p == vertex));
                                            continue;
                                        }
                                        else
                                        {
                                            vertexSet.Add(i, vertex);
                                            faceVertexSet.Add(i);
                                            i++;
                                        }
                                    }
                                }
                                faceSet.Add(faceVertexSet);
                            }
                            breps.Add(IFCImportGenerateGeometry.GenerateSingleMesh(vertexSet, faceSet));
                        }
                    }

                }
            }
            return breps;
        }

        private static Tuple<double, double, double> GetPositionPoint(IfcCartesianPoint point)
        {
            if (point != null)
            {
                // Two-dimensional points get Z = 0; any other dimension, or a null point, gives
                // null.
                if (point.Dim == 2)
                {
                    return Tuple.Create(point.X, point.Y, 0.0);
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
            return null;
        }

        private static Tuple<double, double, double> GetPositionPoint(IItemSet<IfcLengthMeasure> point)
        {
            if (point != null)
            {
                // Same rule for a raw coordinate list: two values get Z = 0, three are used as
                // given, and any other count gives null.
                if (point.Count == 2)
                {
                    return Tuple.Create((double)point.ElementAt(0), (double)point.ElementAt(1), 0.0);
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
            return null;
        }

        private static Tuple<double, double, double> GetDirection(IfcDirection direction)
        {
            if (direction != null)
            {
                // Directions are used as stored; nothing here normalises them.
                if (direction.Dim == 2)
                {
                    return Tuple.Create(direction.X, direction.Y, 0.0);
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
            return null;
        }

        private static Tuple<double, double, double> GetDirection(IfcVector direction)
        {
            if (direction != null)
            {
                // The orientation is scaled by the magnitude: orientation (1, 0, 0) with magnitude
                // 2.5 gives (2.5, 0, 0).
                Tuple<double, double, double> direction3D = GetDirection(direction.Orientation);
                double magnitude = direction.Magnitude;
                if (direction3D != null)
                {
                    return Tuple.Create(direction3D.Item1 * magnitude, direction3D.Item2 * magnitude, direction3D.Item3 * magnitude);
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        private static Curve CreateRailFromTrimmedCurve(IfcTrimmedCurve trimmedCurve)
        {
            Xbim.Ifc2x3.GeometryResource.IfcCurve basisCurve = trimmedCurve.BasisCurve;
            Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim1 = trimmedCurve.Trim1 as Xbim.Common.Collections.ItemSet<IfcTrimmingSelect>;
            Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim2 = trimmedCurve.Trim2 as Xbim.Common.Collections.ItemSet<IfcTrimmingSelect>;

            // Only trims with exactly one entry at each end are handled. Only line and circle
            // basis curves yield a curve; anything else returns null.
            if (basisCurveTrim1.Count == 1 && basisCurveTrim2.Count == 1)
            {
                if (basisCurve as IfcLine != null)
                {
                    Line segment = CreateLineSegment(basisCurve as IfcLine, basisCurveTrim1, basisCurveTrim2);
                    if (segment != Line.Unset)
                    {
                        return segment.ToNurbsCurve();
                    }
                }
                else if (basisCurve as IfcCircle != null)
                {
                    Arc arc = CreateCircleSegment(basisCurve as IfcCircle, basisCurveTrim1, basisCurveTrim2, trimmedCurve.SenseAgreement);
                    if (arc != Arc.Unset)
                    {
                        return arc.ToNurbsCurve();
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        private static Line CreateLineSegment(IfcLine line, Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim1, Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim2)
        {
            // Both the direction and the point must resolve, or the segment is Line.Unset.
            Tuple<double, double, double> direction = GetDirection(line.Dir);
            Tuple<double, double, double> pointPosition = GetPositionPoint(line.Pnt);
            if (direction != null && pointPosition != null)
            {
                // Only parameter-valued trims are read; trims given as points give Line.Unset.
                IfcParameterValue? lowerLimit = basisCurveTrim1.ElementAt(0) as IfcParameterValue?;
                IfcParameterValue? upperLimit = basisCurveTrim2.ElementAt(0) as IfcParameterValue?;
                if (lowerLimit != null && upperLimit != null)
                {
                    // The segment starts at Pnt + Dir * min(t1, t2) and spans |t1 - t2| along Dir,
                    // whatever the trim order. Dir already carries its magnitude: Pnt (0, 0, 0),
                    // Dir (1, 0, 0) with magnitude 2, and trims 3 and 1 give a line from (2, 0, 0)
                    // to (6, 0, 0).
                    double lineLengh = Math.Max((double)lowerLimit.Value, (double)upperLimit.Value) - Math.Min((double)lowerLimit.Value, (double)upperLimit.Value);
                    return new Line(new Point3d(pointPosition.Item1, pointPosition.Item2, pointPosition.Item3) + new Vector3d(direction.Item1, direction.Item2, direction.Item3) * Math.Min((double)lowerLimit.Value, (double)upperLimit.Value), new Vector3d(direction.Item1, direction.Item2, direction.Item3) * lineLengh);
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

        private static Arc CreateCircleSegment(IfcCircle circle, Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim1, Xbim.Common.Collections.ItemSet<IfcTrimmingSelect> basisCurveTrim2, bool senseAgreement)
        {
            double radius = circle.Radius;
            Plane location = GetLocation(circle.Position as IfcAxis2Placement3D);
            if (location != Plane.Unset && location.IsValid)
            {
                IfcParameterValue? lowerLimit = basisCurveTrim1.ElementAt(0) as IfcParameterValue?;
                IfcParameterValue? upperLimit = basisCurveTrim2.ElementAt(0) as IfcParameterValue?;
                if (lowerLimit != null && upperLimit != null)
                {
                    Circle circleGeometry = new Circle(location, radius);
                    // Trim values are used directly as the arc's angle interval, which Rhino reads
                    // in radians; a false SenseAgreement swaps the two ends.
                    if (senseAgreement)
                    {
                        return new Arc(circleGeometry, new Interval((double)lowerLimit.Value, (double)upperLimit.Value));
                    }
                    else
                    {
                        return new Arc(circleGeometry, new Interval((double)upperLimit.Value, (double)lowerLimit.Value));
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

        private static Plane GetLocation(IfcAxis2Placement3D axis)
        {
            // Axis and RefDirection are optional; each comes back null here when absent or not 2D
            // or 3D, and a location that is neither gives Plane.Unset, which callers test before
            // transforming.
            Tuple<double, double, double> position = GetPositionPoint(axis.Location);
            Tuple<double, double, double> zAxisDirection = GetDirection(axis.Axis);
            Tuple<double, double, double> refDirection = GetDirection(axis.RefDirection);
            if (position != null)
            {
                Point3d p = new Point3d(position.Item1, position.Item2, position.Item3);
                Plane plane = Plane.Unset;
                if (zAxisDirection != null && refDirection != null)
                {
                    Vector3d normal = new Vector3d(zAxisDirection.Item1, zAxisDirection.Item2, zAxisDirection.Item3);
                    Vector3d xAxisguess = new Vector3d(refDirection.Item1, refDirection.Item2, refDirection.Item3);
                    plane = new Plane(p, normal);
                    // VectorAngle is unsigned, from 0 to pi, so the first rotation may turn the X
                    // axis the wrong way round the normal. If X then misses RefDirection by more
                    // than 0.00001 in any component, rotating by -2 * angle reaches the other
                    // side: a pi/2 turn that lands opposite the target is corrected by a -pi turn.
                    // The check compares against RefDirection as stored, so it expects a unit
                    // RefDirection perpendicular to Axis.
                    double angle = Vector3d.VectorAngle(plane.XAxis, xAxisguess);
                    plane.Transform(Transform.Rotation(angle, plane.Normal, plane.Origin));
                    if (Math.Abs(plane.XAxis.X - xAxisguess.X) > 0.00001 || Math.Abs(plane.XAxis.Y - xAxisguess.Y) > 0.00001 || Math.Abs(plane.XAxis.Z - xAxisguess.Z) > 0.00001)
                    {
                        plane.Transform(Transform.Rotation(-2 * angle, plane.Normal, plane.Origin));
                    }
                }
                else
                {
                    // Without both Axis and RefDirection, the axes computed by xbim in P are used
                    // instead.
                    Vector3d xAxis = new Vector3d(axis.P[0].X, axis.P[0].Y, axis.P[0].Z);
                    Vector3d yAxis = new Vector3d(axis.P[1].X, axis.P[1].Y, axis.P[1].Z);
                    plane = new Plane(p, xAxis, yAxis);
                }
                return plane;
            }
            else
            {
                return Plane.Unset;
            }
        }

        internal static Transform GetPlacementTransformation(IfcObjectPlacement placement)
        {
            // Only local placements are resolved; any other placement kind gives Transform.Unset.
            if (placement as IfcLocalPlacement != null)
            {
                Plane localOriginPlane = GetPositionFromAxisPlacement((placement as IfcLocalPlacement).RelativePlacement);
                IfcObjectPlacement nextPlacementParent = (placement as IfcLocalPlacement).PlacementRelTo;
                if (nextPlacementParent == null)
                {
                    return Transform.PlaneToPlane(Plane.WorldXY, localOriginPlane);
                }
                else
                {
                    Plane nextPlane;
                    Transform parentLocation = GetPlacementTransformation(nextPlacementParent, out nextPlane);
                    Transform localLocation = Transform.PlaneToPlane(Plane.WorldXY, localOriginPlane);
                    // The parent transform is applied after the local one, so a point is first
                    // placed in its own frame and then carried up the chain of parents to the
                    // world. Recursion depth equals the length of the placement chain.
                    return parentLocation * localLocation;
                }
            }
            else
            {
                return Transform.Unset;
            }
        }

        private static Transform GetPlacementTransformation(IfcObjectPlacement placement, out Plane nextPlane)
        {
            if (placement as IfcLocalPlacement != null)
            {
                Plane localOriginPlane = GetPositionFromAxisPlacement((placement as IfcLocalPlacement).RelativePlacement);
                IfcObjectPlacement nextPlacementParent = (placement as IfcLocalPlacement).PlacementRelTo;
                if (nextPlacementParent == null)
                {
                    Transform localLocation = Transform.PlaneToPlane(Plane.WorldXY, localOriginPlane);
                    // At the root the out plane is WorldXY; at every other level it is that
                    // level's own local plane, overwriting what the parent reported. The public
                    // overload discards it.
                    nextPlane = Plane.WorldXY;
                    return localLocation;
                }
                else
                {
                    Transform parentLocation = GetPlacementTransformation(nextPlacementParent, out nextPlane);
                    Transform localLocation = Transform.PlaneToPlane(Plane.WorldXY, localOriginPlane);
                    nextPlane = localOriginPlane;
                    return parentLocation * localLocation;
                }
            }
            else
            {
                nextPlane = Plane.Unset;
                return Transform.Unset;
            }
        }

        private static Plane GetPositionFromAxisPlacement(IfcAxis2Placement axisPlacement)
        {
            // The placement's Location and the axes computed by xbim in P define the plane; a 2D
            // placement is put at Z = 0 with its in-plane axes. A null or other placement gives
            // Plane.Unset.
            Plane localOriginPlane = new Plane();
            if (axisPlacement is IfcAxis2Placement2D)
            {
                List<XbimVector3D> axis = (axisPlacement as IfcAxis2Placement2D).P;
                Tuple<double, double, double> position = GetPositionPoint((axisPlacement as IfcAxis2Placement2D).Location);
                Vector3d xAxis = new Vector3d(axis.ElementAt(0).X, axis.ElementAt(0).Y, axis.ElementAt(0).Z);
                Vector3d yAxis = new Vector3d(axis.ElementAt(1).X, axis.ElementAt(1).Y, axis.ElementAt(1).Z);
                Point3d basePoint = new Point3d(position.Item1, position.Item2, 0.0);
                localOriginPlane = new Plane(basePoint, xAxis, yAxis);
            }
            else if (axisPlacement is IfcAxis2Placement3D)
            {
                Tuple<double, double, double> position = GetPositionPoint((axisPlacement as IfcAxis2Placement3D).Location);
                List<XbimVector3D> axis = (axisPlacement as IfcAxis2Placement3D).P;
                Vector3d xAxis = new Vector3d(axis.ElementAt(0).X, axis.ElementAt(0).Y, axis.ElementAt(0).Z);
                Vector3d yAxis = new Vector3d(axis.ElementAt(1).X, axis.ElementAt(1).Y, axis.ElementAt(1).Z);
                Point3d basePoint = new Point3d(position.Item1, position.Item2, position.Item3);
                localOriginPlane = new Plane(basePoint, xAxis, yAxis);
            }
            else
            {
                return Plane.Unset;
            }
            return localOriginPlane;
        }

        private static Transform GetMappedItemCartesianTransformator(IfcCartesianTransformationOperator cartesianTransformatorOperator)
        {
            if (cartesianTransformatorOperator is IfcCartesianTransformationOperator2D)
            {
                IfcCartesianTransformationOperator2D transformationOperator = (cartesianTransformatorOperator as IfcCartesianTransformationOperator2D);
                Tuple<double, double, double> position = GetPositionPoint(transformationOperator.LocalOrigin);
                Point3d basePoint = new Point3d(position.Item1, position.Item2, position.Item3);
                // A missing scale counts as 1.0. Custom axes are used only when both Axis1 and
                // Axis2 are given; otherwise world X and Y are kept.
                double scale = transformationOperator.Scale != null ? (double)transformationOperator.Scale : 1.0;
                Tuple<double, double, double> xAxisAxis = GetDirection(transformationOperator.Axis1);
                Tuple<double, double, double> yAxisAxis = GetDirection(transformationOperator.Axis2);
                Plane localPlane;
                Vector3d xAxis = Vector3d.XAxis;
                Vector3d yAxis = Vector3d.YAxis;
                if (xAxisAxis != null && yAxisAxis != null)
                {
                    xAxis = new Vector3d(xAxisAxis.Item1, xAxisAxis.Item2, xAxisAxis.Item3);
                    yAxis = new Vector3d(yAxisAxis.Item1, yAxisAxis.Item2, yAxisAxis.Item3);
                }
                localPlane = new Plane(basePoint, xAxis, yAxis);
                Transform localLocation = Transform.PlaneToPlane(Plane.WorldXY, localPlane);
                // The geometry is moved onto the local plane first and then scaled about that
                // plane's origin: with origin (10, 0, 0) and scale 2, the point (1, 0, 0) goes to
                // (11, 0, 0) and then to (12, 0, 0). The 2D operator leaves Z unscaled.
                return Transform.Scale(localPlane, scale, scale, 1.0) * localLocation;
            }
            else if (cartesianTransformatorOperator is IfcCartesianTransformationOperator3D)
            {
                IfcCartesianTransformationOperator3D transformationOperator = (cartesianTransformatorOperator as IfcCartesianTransformationOperator3D);
                Tuple<double, double, double> position = GetPositionPoint(transformationOperator.LocalOrigin);
                Point3d basePoint = new Point3d(position.Item1, position.Item2, position.Item3);
                double scale = transformationOperator.Scale != null ? (double)transformationOperator.Scale : 1.0;
                Tuple<double, double, double> xAxisAxis = GetDirection(transformationOperator.Axis1);
                Tuple<double, double, double> yAxisAxis = GetDirection(transformationOperator.Axis2);
                Vector3d xAxis = Vector3d.XAxis;
                Vector3d yAxis = Vector3d.YAxis;
                if (xAxisAxis != null && yAxisAxis != null)
                {
                    xAxis = new Vector3d(xAxisAxis.Item1, xAxisAxis.Item2, xAxisAxis.Item3);
                    yAxis = new Vector3d(yAxisAxis.Item1, yAxisAxis.Item2, yAxisAxis.Item3);
                }
                Plane localPlane = new Plane(basePoint, xAxis, yAxis);
                Transform localLocation = Transform.PlaneToPlane(Plane.WorldXY, localPlane);
                // The 3D operator applies the single Scale value on all three axes.
                return Transform.Scale(localPlane, scale, scale, scale) * localLocation;
            }
            else
            {
                // Any other operator kind yields the all-zero transformation.
                return Transform.ZeroTransformation;
            }
        }

        #endregion IFC2x3
    }
}

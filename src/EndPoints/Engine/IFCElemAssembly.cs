/*
 * Gathers one assembly of IFC elements: per-element meshes, colours, names, IFC types, predefined
 * types, materials and user-defined attribute data, plus assembly-wide name, group, zone, system,
 * layer and facility placement. The three constructors differ in how much the caller supplies. The
 * first builds everything empty, the second takes geometry, colour, storey and layer, and the
 * third adds element names and a facility type that decides whether a facility part type is kept.
 * Any list not taken from the caller is created new and empty, so no list field starts null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using EndPoints.Properties;
using Rhino.Geometry;
using Xbim.Ifc4.StructuralLoadResource;

using static EndPoints.Common.Enumerations;

namespace EndPoints.Engine
{
  class IFCElemAssembly
  {
    #region Properties

    internal string _AssemblyName { get; set; }
    internal string _AssemblyGroup { get; set; }
    internal string _AssemblyZone { get; set; }
    internal string _AssemblySystem { get; set; }
    /// <summary>
    /// Which kind of facility the assembly belongs to; it decides whether _AssemblyFacilityPartType
    /// is kept.
    /// </summary>
    internal IfcFacilities _FacilityType { get; set; }
    internal List<Mesh> _ElementsGeometry { get; set; }
    internal List<Color> _ElementsColor { get; set; }
    internal string _AssemblyFacilityPartName { get; set; }
    internal string _AssemblyFacilityPartType { get; set; }
    internal string _AssemblyLayer { get; set; }
    internal List<string> _ElementsIFCTypes { get; set; }
    internal List<string> _ElementsNames { get; set; }
    internal List<string> _ElementsIFCPredefinedTypes { get; set; }
    internal List<string> _ElementsMaterials { get; set; }
    /// <summary>
    /// Assembly-wide attributes: each string key maps to a sequence of string arrays.
    /// </summary>
    internal Dictionary<string, IEnumerable<string[]>> _AssemblyUDAs { get; set; }
    /// <summary>
    /// Nested per-element attribute lists, created empty by every constructor; nothing here checks
    /// that their lengths agree with one another or with the geometry list.
    /// </summary>
    internal List<List<string>> _ElementsUDAKeys { get; set; }
    internal List<List<string>> _ElementsUDAValues { get; set; }
    internal List<List<string>> _ElementsUDAPSets { get; set; }
    internal List<List<string>> _ElementsUDAIFCTypes { get; set; }
    #endregion

    #region Constructors

    /// <summary>
    /// Empty assembly: string fields are empty, while the layer and the facility part name and type
    /// are null, and the facility defaults to building.
    /// </summary>
    internal IFCElemAssembly()
    {
      _ElementsGeometry = new List<Mesh>();
      _ElementsColor = new List<Color>();
      _AssemblyLayer = null;
      _ElementsIFCTypes = new List<string>();
      _ElementsNames = new List<string>();
      _ElementsIFCPredefinedTypes = new List<string>();
      _AssemblyUDAs = new Dictionary<string, IEnumerable<string[]>>();
      _AssemblyFacilityPartName = null;
      _AssemblyFacilityPartType = null;
      _FacilityType = IfcFacilities.building;
      _AssemblyName = string.Empty;
      _AssemblyGroup = string.Empty;
      _AssemblySystem = string.Empty;
      _AssemblyZone = string.Empty;
      _AssemblyName = string.Empty;
      _ElementsMaterials = new List<string>();
      _ElementsUDAKeys = new List<List<string>>();
      _ElementsUDAValues = new List<List<string>>();
      _ElementsUDAPSets = new List<List<string>>();
      _ElementsUDAIFCTypes = new List<List<string>>();
    }

    /// <summary>
    /// The geometry and colour lists are stored by reference, not copied, so later changes the
    /// caller makes to those lists show up here. The storey goes into _AssemblyFacilityPartName,
    /// and the facility is fixed to building with no part type. Element names start as a new empty
    /// list.
    /// </summary>
    internal IFCElemAssembly(List<Mesh> _elementsGeometry, List<Color> _elementsColor, string _assemblyStorey, string _assemblyLayer, string _name = "")
    {
      _ElementsGeometry = _elementsGeometry;
      _ElementsColor = _elementsColor;
      _AssemblyFacilityPartName = _assemblyStorey;
      _AssemblyLayer = _assemblyLayer;
      _ElementsIFCTypes = new List<string>();
      _ElementsNames = new List<string>();
      _ElementsIFCPredefinedTypes = new List<string>();
      _AssemblyUDAs = new Dictionary<string, IEnumerable<string[]>>();
      _AssemblyFacilityPartType = null;
      _FacilityType = IfcFacilities.building;
      _AssemblyName = _name;
      _AssemblyGroup = string.Empty;
      _AssemblySystem = string.Empty;
      _AssemblyZone = string.Empty;
      _ElementsMaterials = new List<string>();
      _ElementsUDAKeys = new List<List<string>>();
      _ElementsUDAValues = new List<List<string>>();
      _ElementsUDAPSets = new List<List<string>>();
      _ElementsUDAIFCTypes = new List<List<string>>();
    }

    /// <summary>
    /// Like the storey constructor, but it also keeps the caller's element-name list by reference
    /// and takes the facility type from the caller.
    /// </summary>
    internal IFCElemAssembly(List<Mesh> _elementsGeometry, List<Color> _elementsColor, List<string> _elementNames, IfcFacilities facilityType, string _assemblyFacilityPartName, string _assemblyFacilityPartType, string _assemblyLayer, string _name = "")
    {
      _ElementsGeometry = _elementsGeometry;
      _ElementsColor = _elementsColor;
      _AssemblyFacilityPartName = _assemblyFacilityPartName;
      _AssemblyLayer = _assemblyLayer;
      _ElementsNames = _elementNames; 
      _ElementsIFCPredefinedTypes = new List<string>();
      _ElementsIFCTypes = new List<string>();
      _AssemblyUDAs = new Dictionary<string, IEnumerable<string[]>>();
      _AssemblyName = _name;
      _AssemblyGroup = string.Empty;
      _AssemblySystem = string.Empty;
      _AssemblyZone = string.Empty;
      _ElementsMaterials = new List<string>();
      _ElementsUDAKeys = new List<List<string>>();
      _ElementsUDAValues = new List<List<string>>();
      _ElementsUDAPSets = new List<List<string>>();
      _ElementsUDAIFCTypes = new List<List<string>>();

      // A building keeps no part type, so a building call with part type "deck" still stores null.
      // Bridge, marine, road and railway keep the given part type, so bridge with "deck" stores
      // "deck".
      switch (facilityType)
      {
        case IfcFacilities.building:
          _FacilityType = facilityType;
          _AssemblyFacilityPartType = null;
          break;
        case IfcFacilities.bridge:
          _FacilityType = facilityType;
          _AssemblyFacilityPartType = _assemblyFacilityPartType;
          break;
        case IfcFacilities.marine:
          _FacilityType = facilityType;
          _AssemblyFacilityPartType = _assemblyFacilityPartType;
          break;
        case IfcFacilities.road:
          _FacilityType = facilityType;
          _AssemblyFacilityPartType = _assemblyFacilityPartType;
          break;
        case IfcFacilities.railway:
          _FacilityType = facilityType;
          _AssemblyFacilityPartType = _assemblyFacilityPartType;
          break;
        // An enum value outside these five sets neither field, so _FacilityType keeps the enum's
        // zero value and _AssemblyFacilityPartType stays null.
        default:
          break;
      }
    }
    #endregion
  }
}

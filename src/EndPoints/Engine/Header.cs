/*
 * Plain data classes shaped after a JSON description of a projected coordinate reference system: a
 * datum with its ellipsoid and prime meridian, a conversion method with its parameters, coordinate
 * axes, a latitude/longitude bounding box and authority/code identifiers. System.Text.Json matches
 * JSON keys to property names by default, so the lowercase, underscored names here are the keys
 * read and written. None of the classes holds logic; objects nest only through the typed
 * properties and arrays.
 */
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using System.Text.Json;
using RestSharp;
using EndPoints.Properties;

namespace EndPoints.Engine
{
  /// <summary>
  /// The geodetic datum: the reference ellipsoid and prime meridian it is built on.
  /// </summary>
  class Datum 
  {
    public string type { get; set; }
    public string name { get; set; }
    public Ellipsoid ellipsoid { get; set; }
    public Prime_Meridian prime_meridian { get; set; }
  }

  class Ellipsoid 
  {
    public string name { get; set; }
    public float semi_major_axis { get; set; }
    public float inverse_flattening { get; set; }
  }

  class Prime_Meridian 
  {
    public string name { get; set; }
    public float longitude { get; set; }
  }

  /// <summary>
  /// Axes are kept as an array in the order they appear in the source data.
  /// </summary>
  class Coordinate_System 
  {
    public string subtype { get; set; }
    public Axis[] axis { get; set; }
  }

  class Axis 
  {
    public string name { get; set; }
    public string abbreviation { get; set; }
    public string direction { get; set; }
    public string unit { get; set; }
  }

  /// <summary>
  /// Id, Id1, Id2 and Id3 have the same shape, an authority name plus an integer code; each is used
  /// at its own place in the nesting.
  /// </summary>
  class Id 
  {
    public string authority { get; set; }
    public int code { get; set; }
  }

  class Conversion 
  {
    public string name { get; set; }
    public Method method { get; set; }
    /// <summary>
    /// Each parameter carries its own value, unit and identifier.
    /// </summary>
    public Parameter[] parameters { get; set; }
  }

  class Method 
  {
    public string name { get; set; }
    public Id1 id { get; set; }
  }

  class Id1 
  {
    public string authority { get; set; }
    public int code { get; set; }
  }

  class Parameter 
  {
    public string name { get; set; }
    public float value { get; set; }
    public string unit { get; set; }
    public Id2 id { get; set; }
  }

  class Id2 
  {
    public string authority { get; set; }
    public int code { get; set; }
  }

  /// <summary>
  /// Same shape as Coordinate_System, with Axis1 in place of Axis.
  /// </summary>
  class Coordinate_System1 
  {
    public string subtype { get; set; }
    public Axis1[] axis { get; set; }
  }

  class Axis1 
  {
    public string name { get; set; }
    public string abbreviation { get; set; }
    public string direction { get; set; }
    public string unit { get; set; }
  }

  /// <summary>
  /// The area of use, given by its four edges as latitudes and longitudes.
  /// </summary>
  class Bbox 
  {
    public float south_latitude { get; set; }
    public float west_longitude { get; set; }
    public float north_latitude { get; set; }
    public float east_longitude { get; set; }
  }

  class Id3 
  {
    public string authority { get; set; }
    public int code { get; set; }
  }
}

/*
 * Data classes that hold a coordinate reference system description. Their lower-case properties
 * mirror keys such as schema, base_crs and bbox.
 */
using EndPoints.Common;

namespace EndPoints.Engine
{
    internal class CRSInfo
    {
        public string schema { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public Base_Crs base_crs { get; set; }
        public Conversion conversion { get; set; }
        public Coordinate_System1 coordinate_system { get; set; }
        public string scope { get; set; }
        public string area { get; set; }
        public Bbox bbox { get; set; }
        public Id3 id { get; set; }
    }

    /// <summary>
    /// Holds the base system with its datum, coordinate system and id.
    /// </summary>
    internal class Base_Crs
    {
        public string name { get; set; }
        public Datum datum { get; set; }
        public Coordinate_System coordinate_system { get; set; }
        public Id id { get; set; }
    }
}

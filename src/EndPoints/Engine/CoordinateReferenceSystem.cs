/*
 * Holds a coordinate reference system's name, description and geodetic datum as strings; both
 * constructors default each one to an empty string, never null.
 */
namespace EndPoints.Engine
{
    class IFCCoordinateReferenceSystem
    {
        #region Properties

        internal string _CRSName { get; set; }
        internal string _CRSDescription { get; set; }
        internal string _CRSGeodeticDatum { get; set; }

        #endregion

        #region Constructors

        internal IFCCoordinateReferenceSystem()
        {
            _CRSName = "";
            _CRSDescription = "";
            _CRSGeodeticDatum = "";
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, which gives the same
        /// empty values.
        /// </summary>
        internal IFCCoordinateReferenceSystem(string name = "", string description = "", string geodeticDatum = "")
        {
            _CRSName = name;
            _CRSDescription = description;
            _CRSGeodeticDatum = geodeticDatum;        
        }

        #endregion
    }
}

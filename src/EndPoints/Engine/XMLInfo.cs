/*
 * Holds the namespace and document of the source XML along with coordinate-system settings.
 * Surface passes this object into point conversion for its points and breaklines.
 */
using System.Xml.Linq;

namespace EndPoints.Engine
{
    /*
     * Information about coordinate system
     */ 
    class XMLInfo
    {
        internal XNamespace _XNamespace { get; set; } // namespace of XML
        internal XDocument _Doc { get; set; } // save the document here
        internal string _EPSGCoordSystem { get; set; } // coordinate system
        internal bool _FlipXY { get { return _flipXY; } } // flip x with y
        internal double _XCoorMultiplier { get { return _xCoordinateMiltipler; } }
        internal double _YCoorMultiplier { get { return _yCoordinateMiltipler; } }
        /// <summary>
        /// The multipliers start at 1 and flipping starts on. They are stored as int and exposed as
        /// double.
        /// </summary>
        private int _xCoordinateMiltipler = 1;
        private int _yCoordinateMiltipler = 1;
        private bool _flipXY = true;
        private string _xDirection = string.Empty;
        private string _yDirection = string.Empty;
        
        internal XMLInfo(XNamespace nameSpace, XDocument document)
        {
            _XNamespace = nameSpace;
            _Doc = document;
        }

        /// <summary>
        /// Hands all three coordinate settings to the caller in one call, through out parameters.
        /// </summary>
        internal void GetEPSGCoordinateModifier(out double xCoordinate, out double yCoordinate, out bool flipXY)
        {
            xCoordinate = _xCoordinateMiltipler;
            yCoordinate = _yCoordinateMiltipler;
            flipXY = _flipXY;
        }
    }
}

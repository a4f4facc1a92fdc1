/*
 * Reads one profile element and turns its geometry children into Rhino curves on demand. The
 * constructor keeps the element's name and filters its descendants down to PVI, ParaCurve,
 * UnsymParaCurve, CircCurve and PntList2D elements. It also reads the start and end stationing.
 * Curves are built only when _GetProfileCurves is first read; that read runs ComputeProfile and
 * caches the list.
 */
using EndPoints.Common;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EndPoints.Engine
{
    class ProfileAlign
    {
        internal string _Name { get; set; }
        internal List<XElement> _Profile;
        internal double _StartStationing { get; set; }
        internal double _EndStationing { get; set; }
        private bool _isComputed { get; set; }
        private List<Curve> _ProfileCurve; 
        internal List<string> _Messages { get; set; }

        /// <summary>
        /// The first read computes the curves. Later reads return the cached list and leave
        /// _Messages as it was.
        /// </summary>
        internal List<Curve> _GetProfileCurves
        {
            get
            {
                if (!_isComputed)
                {
                    ComputeProfile();
                }
                return _ProfileCurve;
            }
        }

        internal ProfileAlign(XElement profileElement)
        {
            _isComputed = false;
            _Name = profileElement.Attribute("name").Value;
            _Profile = profileElement.Descendants().ToList();
            // Matching descendants at any depth are kept in document order, and ComputeProfile
            // walks them in that order.
            _Profile = _Profile.Where(x => x.Name.LocalName == "PVI" || x.Name.LocalName == "ParaCurve"
            || x.Name.LocalName == "UnsymParaCurve" || x.Name.LocalName == "CircCurve" || x.Name.LocalName == "PntList2D").ToList();
            if (profileElement.Name.LocalName == "ProfAlign")
            {
                // Each stationing is the first space-separated token of the first or last kept
                // element, parsed with the culture from CommonVariables. An empty filtered list
                // makes First() throw.
                _StartStationing = Convert.ToDouble(_Profile.First().Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
                _EndStationing = Convert.ToDouble(_Profile.Last().Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            }
            else if (profileElement.Name.LocalName == "ProfSurf")
            {
                // Uses the first descendant of any kind. For the text "0 10 50 12", start is 0 and
                // end is 50, the second-to-last token. Any other element name leaves both
                // stationings at 0.
                string[] staStartEnd = profileElement.Descendants().First().Value.Trim().Split(' ');
                _StartStationing = Convert.ToDouble(staStartEnd[0], CommonVariables.GetCulture());
                _EndStationing = Convert.ToDouble(staStartEnd[staStartEnd.Length - 2], CommonVariables.GetCulture());
            }
        }

        private void ComputeProfile()
        {
            _Messages = new List<string>();
            List<Curve> crvs = new List<Curve>();
            List<Point3d> pnts = new List<Point3d>();
            for (int i = 0; i < _Profile.Count; i++)
            {
                switch (_Profile[i].Name.LocalName)
                {
                    case "PVI":
                        // The same crvs and pnts lists are passed to every step, so results
                        // accumulate in profile order.
                        AlignCompute.ComputePVI(_Profile[i], ref crvs, ref pnts);
                        break;
                    case "ParaCurve":
                        // Curve elements also take the element after them, so a curve cannot be
                        // the last kept element or _Profile[i + 1] throws.
                        AlignCompute.ComputeParaCurve(_Profile[i], _Profile[i + 1], ref crvs, ref pnts);
                        break;
                    case "UnsymParaCurve":
                        _Messages.Add(string.Format("Vertical curve {0} contains UnsymParaCurve. This entity is not tested. Check result!!", _Name));
                        AlignCompute.ComputeUnsymParaCurve(_Profile[i], _Profile[i + 1], ref crvs, ref pnts);
                        break;
                    case "CircCurve":
                        AlignCompute.ComputeCircCurve(_Profile[i], _Profile[i + 1], ref crvs, ref pnts);
                        break;
                    case "PntList2D":
                        AlignCompute.Compute2DPntList(_Profile[i], ref crvs, ref pnts);
                        break;
                    default:
                        break;
                }
            }
            _isComputed = true;
            _ProfileCurve = crvs;
        }
    }
}

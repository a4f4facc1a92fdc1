/*
 * Builds plan and 3D curves for one horizontal alignment read from an XML element. The constructor
 * keeps the name and the station range, and keeps the geometry elements found under the first
 * CoordGeom. GetHorizontalAlignments computes the plan curves lazily through ComputeAlignment.
 * AddProfile registers vertical profiles by name. Get3DAlignment joins a profile with the plan
 * curve over the station range they share and passes both to Align3DCompute.FlowAlignments. The
 * result is cached per profile only when no user range or flow step is given. The message lists
 * are rebuilt on each computation, so they hold the latest run only.
 */
using EndPoints.Common;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EndPoints.Engine
{
    /// <summary>
    /// One instance per alignment element; the 2D and 3D results are filled on demand, not in the
    /// constructor.
    /// </summary>
    internal class Alignment
    {
        /// <summary>
        /// Geometry elements in document order, limited to the five local names accepted in the
        /// constructor.
        /// </summary>
        internal List<XElement> _Alignment;
        /// <summary>
        /// Profiles keyed by their _Name; a later profile with the same name replaces the earlier
        /// one.
        /// </summary>
        internal Dictionary<string, ProfileAlign> _ProfileAligns;
        /// <summary>
        /// Last 3D curve per profile name, which may be null; it is read back only when that
        /// profile's _is3DComputed entry is true.
        /// </summary>
        internal Dictionary<string, Curve> _3DAligns;
        internal List<string> _MessagesVertical { get; set; }
        internal List<string> _MessagesHorizontal { get; set; }
        internal List<string> _Messages3D { get; set; }
        internal XMLInfo _Info { get; set; }
        internal string _Name { get; set; }
        internal double _Length { get; set; }
        internal double _StartStationing { get; set; }
        internal double _EndStationing { get; set; }
        internal Dictionary<string, double> _StartStationing3D { get; set; }
        internal Dictionary<string, double> _EndStationing3D { get; set; }
        /// <summary>
        /// Per profile, the planar length of the 3D curve minus the station span it covers.
        /// </summary>
        internal Dictionary<string, double> _Difference { get; set; }
        private List<Curve> _AlignmentCurve;
        private bool _is2DComputed { get; set; }
        /// <summary>
        /// False after AddProfile or after a user-bounded or stepped run, so the next plain request
        /// recomputes.
        /// </summary>
        private Dictionary<string, bool> _is3DComputed { get; set; }

        internal Alignment(XElement alignmentElement, XMLInfo info)
        {
            _is2DComputed = false;
            _is3DComputed = new Dictionary<string, bool>();
            _3DAligns = new Dictionary<string, Curve>();
            _Name = alignmentElement.Attribute("name").Value;
            // Stations are parsed with the shared culture, so decimal separators follow
            // CommonVariables.GetCulture() and not the machine locale.
            _StartStationing = Convert.ToDouble(alignmentElement.Attribute("staStart").Value, CommonVariables.GetCulture());
            _Length = Convert.ToDouble(alignmentElement.Attribute("length").Value, CommonVariables.GetCulture());
            // Example: staStart 100 and length 250 give an end station of 350.
            _EndStationing = _StartStationing + _Length;
            // Only the first CoordGeom is used. Indexing [0] throws when the alignment has none.
            // Descendants() also returns nested children, which the next line filters.
            _Alignment = alignmentElement.Descendants(alignmentElement.Document.Root.Name.Namespace + "CoordGeom").ToList()[0].Descendants().ToList();
            // Matching on LocalName ignores namespaces. Chain elements are kept here, but the
            // switch in ComputeAlignment has no case for them, so they add no curve.
            _Alignment = _Alignment.Where(x => x.Name.LocalName == "Line" || x.Name.LocalName == "IrregularLine" || x.Name.LocalName == "Curve" || x.Name.LocalName == "Spiral" || x.Name.LocalName == "Chain").ToList();
            _ProfileAligns = new Dictionary<string, ProfileAlign>();
            _Info = info;
            _StartStationing3D = new Dictionary<string, double>();
            _EndStationing3D = new Dictionary<string, double>();
            _Difference = new Dictionary<string, double>();
        }

        /// <summary>
        /// Each AlignCompute call receives the same lists by ref, so segments are appended in
        /// element order to form the plan curve pieces.
        /// </summary>
        private void ComputeAlignment()
        {
            // Recreated on every computation, so messages from an earlier failed attempt are
            // dropped.
            _MessagesHorizontal = new List<string>();

            List<Curve> alignmentCurve = new List<Curve>();
            List<Point3d> plPoints = new List<Point3d>();

            bool isComputable = true;
           
            for (int alignment = 0; alignment < _Alignment.Count; alignment++)
            {
                string alignmentName = _Alignment[alignment].Name.LocalName;
                switch (alignmentName)
                {
                    case "IrregularLine":
                        AlignCompute.ComputeIrregularLine(_Alignment[alignment].Document.Root.Name.Namespace, _Alignment[alignment], ref alignmentCurve, ref plPoints, _Info);
                        break;
                    case "Line":
                        AlignCompute.ComputeLine(_Alignment[alignment].Document.Root.Name.Namespace, _Alignment[alignment], ref alignmentCurve, ref plPoints, _Info);
                        break;
                    case "Curve":
                        AlignCompute.ComputeCurve(_Alignment[alignment].Document.Root.Name.Namespace, _Alignment[alignment], ref alignmentCurve, ref plPoints, _Info);
                        break;
                    case "Spiral":
                        string spiralType = _Alignment[alignment].Attribute("spiType").Value;
                        // Only clothoid spirals are supported; any other spiType marks the whole
                        // alignment as not computable.
                        if (spiralType == "clothoid")
                        {
                            AlignCompute.ComputeSpiralClothoid(_Alignment[alignment].Document.Root.Name.Namespace, _Alignment[alignment], ref alignmentCurve, ref plPoints, _Info);
                        }
                        else
                        {
                            _MessagesHorizontal.Add($"{_Name} spiral type {spiralType} is not implemented.");
                            isComputable = false;
                        }
                        break;
                    default:
                        break;
                }
                // The break inside the switch only leaves the switch; this one stops the loop at
                // the first unsupported segment.
                if (!isComputable)
                {
                    break;
                }
            }

            if (isComputable)
            {
                _is2DComputed = true;
                _AlignmentCurve = alignmentCurve;
            }
            else
            {
                // A failed run leaves _is2DComputed false, so every later GetHorizontalAlignments
                // call retries and re-adds the message.
                _AlignmentCurve = null;
                _is2DComputed = false;
            }
        }

        internal void AddProfile(ProfileAlign profile)
        {
            _ProfileAligns[profile._Name] = profile;
            // Registering or replacing a profile clears its cache so the next Get3DAlignment
            // rebuilds it.
            _is3DComputed[profile._Name] = false;
        }

        internal Curve Get3DAlignment(string profileName, out double startStationing, out double endStationing, out double difference, double? definedStartStationing = null, double? definedEndStationing = null, double? flowStep = null)
        {
            startStationing = 0.0;
            endStationing = 0.0;
            difference = 0.0;
            // Reset on every call, including cached returns; _MessagesVertical is reset only when
            // a recompute happens.
            _Messages3D = new List<string>();
            if (_ProfileAligns.ContainsKey(profileName))
            {
                // A lifted comparison makes flowStep > 0.0 false when flowStep is null, so a null
                // step alone does not force a recompute.
                if (!_is3DComputed[profileName] || definedStartStationing != null || definedEndStationing != null || flowStep > 0.0)
                {
                    _MessagesVertical = new List<string>();
                    ProfileAlign profileAlign = _ProfileAligns[profileName];
                    List<Curve> verticalCurves = profileAlign._GetProfileCurves;
                    _MessagesVertical.AddRange(profileAlign._Messages);

                    // Both the profile pieces and the plan pieces must join into exactly one curve
                    // each before flowing.
                    Curve[] joinedCurves = Curve.JoinCurves(verticalCurves);
                    List<Curve> horizontalCurves = GetHorizontalAlignments();
                    if (horizontalCurves != null)
                    {
                        Curve[] horizontalCurves2 = Curve.JoinCurves(horizontalCurves);
                        if (joinedCurves.Length == 1 && horizontalCurves2.Length == 1)
                        {
                            Curve verticalCurve = joinedCurves[0];
                            Curve horizontalCurve = horizontalCurves2[0];

                            // && binds tighter than ||. Both user bounds are discarded when the
                            // end is not above the start, when the end is at or below the shared
                            // start, or when the start is at or above the shared end.
                            if (definedEndStationing <= definedStartStationing && definedStartStationing != null && definedEndStationing != null || definedEndStationing <= Math.Max(_StartStationing, profileAlign._StartStationing) && definedEndStationing != null || definedStartStationing >= Math.Min(_EndStationing, profileAlign._EndStationing) && definedStartStationing != null)
                            {
                                definedStartStationing = null;
                                definedEndStationing = null;
                                _Messages3D.Add($"{_Name} end stationing is lower then start stationing!! Defined start and end stationing was removed. Check user defined star/end stationing.");
                            }
                            // The start is clamped to the later of the two starts. Example:
                            // alignment 100–350, profile 120–300, user 150–400 gives a start of
                            // 150 and an end of 300, and only the end message is added.
                            startStationing = definedStartStationing == null ? Math.Max(_StartStationing, profileAlign._StartStationing) : Math.Max((double)definedStartStationing, Math.Max(_StartStationing, profileAlign._StartStationing));
                            endStationing = definedEndStationing == null ? Math.Min(_EndStationing, profileAlign._EndStationing) : Math.Min((double)definedEndStationing, Math.Min(_EndStationing, profileAlign._EndStationing));
                            if (definedStartStationing != null)
                            {
                                if (startStationing != definedStartStationing)
                                {
                                    _Messages3D.Add($"{_Name} start stationing is out of range and was changed. Check start stationing of vertical (profile) and horizontal curves.");
                                }
                            }
                            if (definedEndStationing != null)
                            {
                                if (endStationing != definedEndStationing)
                                {
                                    _Messages3D.Add($"{_Name} end stationing is out of range and was changed. Check end stationing of vertical (profile) and horizontal curves.");
                                }
                            }
                            // Distance from the alignment's own start station to the chosen start;
                            // in the example, 150 − 100 = 50.
                            double shift = startStationing - _StartStationing;

                            List<string> outMessages = new List<string>();
                            Curve allCurves;
                            // A null, zero or negative step is passed on as 0.0.
                            if (flowStep != null && flowStep > 0.0)
                            {
                                allCurves = Align3DCompute.FlowAlignments(horizontalCurve, verticalCurve, shift, startStationing, endStationing, ref outMessages, (double)flowStep);
                            }
                            else
                            {
                                allCurves = Align3DCompute.FlowAlignments(horizontalCurve, verticalCurve, shift, startStationing, endStationing, ref outMessages, 0.0);
                            }
                            if (outMessages.Count > 0)
                            {
                                foreach (string message in outMessages)
                                {
                                    _Messages3D.Add($"{_Name} - {message}");
                                }
                            }
                            if (allCurves != null)
                            {
                                // A copy is flattened onto the world XY plane so its length is
                                // measured in plan only; the returned curve is left 3D.
                                Curve default3D = allCurves.DuplicateCurve();
                                default3D.Transform(Transform.PlanarProjection(Plane.WorldXY));

                                // User-bounded or stepped results are returned but not cached,
                                // because the cache has no key for those arguments.
                                if (definedStartStationing != null || definedEndStationing != null || flowStep > 0.0)
                                {
                                    _is3DComputed[profileName] = false;
                                }
                                else
                                {
                                    _is3DComputed[profileName] = true;
                                }
                                _StartStationing3D[profileName] = startStationing;
                                _EndStationing3D[profileName] = endStationing;
                                // Example: a plan length of 150.4 over stations 150–300 gives a
                                // difference of 0.4.
                                _Difference[profileName] = default3D.GetLength() - (endStationing - startStationing);
                                difference = _Difference[profileName];
                            }
                            else
                            {
                                _is3DComputed[profileName] = false;
                            }
                            // A null result is stored too, but it is not reused because the flag
                            // above is false.
                            _3DAligns[profileName] = allCurves != null ? allCurves : null;
                            return allCurves;
                        }
                        else if (joinedCurves.Length != 1 && horizontalCurves2.Length != 1)
                        {
                            _Messages3D.Add($"Vertical {profileName} and horizontal {_Name} curve cannot be joined to one curve.");
                            return null;
                        }
                        else if (joinedCurves.Length != 1)
                        {
                            _Messages3D.Add($"Vertical curve {profileName} of {_Name} cannot be joined to one vertical curve.");
                            return null;
                        }
                        else if (horizontalCurves2.Length != 1)
                        {
                            _Messages3D.Add($"Horizontal curve {_Name} cannot be joined to one curve");
                            return null;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    // Reached when the plan curve could not be computed; the reason is in
                    // _MessagesHorizontal.
                    return null;
                }
                else
                {
                    // Cached path; it relies on the values stored by the last plain run of this
                    // profile.
                    startStationing = _StartStationing3D[profileName];
                    endStationing = _EndStationing3D[profileName];
                    difference = _Difference[profileName];
                    return _3DAligns[profileName];
                }
            }
            _Messages3D.Add($"{_Name} does not contain {profileName} profile");
            return null;
        }

        internal List<Curve> GetHorizontalAlignments()
        {
            // Computed once on success; a failed run is retried on each call.
            if (!_is2DComputed)
            {
                ComputeAlignment();
            }
            return _AlignmentCurve;
        }

        /// <summary>
        /// Returns the profile's raw curve pieces without joining them, or null for an unknown
        /// name.
        /// </summary>
        internal List<Curve> GetVerticalAlignment(string profileName)
        {
            if (_ProfileAligns.ContainsKey(profileName))
            {
                return _ProfileAligns[profileName]._GetProfileCurves;
            }
            return null;
        }
    }
}

using EndPoints.Common;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EndPoints.Engine
{
    /// <summary>
    /// Builds 3D cross-section curves placed along an alignment curve from cross-section XML
    /// elements. Problems are collected in _Messages rather than thrown, and the affected section
    /// is skipped.
    /// </summary>
    internal class CrossSections
    {
        internal Curve _Alignment;
        internal double _StartStationing;
        internal double _EndStationing;
        internal double _AligStartSta;
        /// <summary>
        /// Collects human-readable notes about skipped or adjusted sections. Callers read it after
        /// the Get methods run.
        /// </summary>
        internal List<string> _Messages { get; set; }
        /// <summary>
        /// Starts empty. The Get methods read whatever elements have been added to it, and each one
        /// needs a "sta" attribute.
        /// </summary>
        internal List<XElement> _CrossSections { get; set; }
        
        internal string _AlignmentName;

        internal CrossSections(Curve alignment, double startStationing, double endStationing, double alignmentStartStationing, string alignemntName)
        {
            _Alignment = alignment;
            _StartStationing = startStationing;
            _EndStationing = endStationing;
            _Messages = new List<string>();
            _CrossSections = new List<XElement>();
            _AligStartSta = alignmentStartStationing;
            _AlignmentName = alignemntName;
        }

        /// <summary>
        /// Returns curves keyed by stationing together with names in the same order. Elements that
        /// share a stationing are merged under one key.
        /// </summary>
        internal Dictionary<double, List<Curve>> GetSections(XNamespace civilNameSpace, out Dictionary<double, List<string>> sectionsCurveNames)
        {
            sectionsCurveNames = new Dictionary<double, List<string>>();
            Dictionary<double, List<List<Point3d>>> sectionPoints = new Dictionary<double, List<List<Point3d>>>();
            foreach (XElement crossSection in _CrossSections)
            {
                // Throws if "sta" is missing or cannot be parsed in the shared culture.
                double sectionstationing = Convert.ToDouble(crossSection.Attribute(XName.Get("sta")).Value, CommonVariables.GetCulture());
                foreach (var currentSection in crossSection.Descendants(civilNameSpace + "CrossSectSurf"))
                {
                    string sectionCurveName = string.Empty;
                    if (crossSection.Attribute(XName.Get("name")) != null)
                    {
                        if (crossSection.Attribute(XName.Get("desc")) != null)
                        {
                            sectionCurveName = crossSection.Attribute(XName.Get("name")).Value + " - " + crossSection.Attribute(XName.Get("desc")).Value;
                        }
                        else
                        {
                            sectionCurveName = crossSection.Attribute(XName.Get("name")).Value;
                        }
                    }
                    else
                    {
                        sectionCurveName = "Name not defined.";
                    }
                    // Only the first point list of each surface is used, and First throws when a
                    // surface has none.
                    XElement pntList = currentSection.Descendants(civilNameSpace + "PntList2D").First();
                    if (sectionPoints.ContainsKey(sectionstationing))
                    {
                        // Points and names are appended in step so that index i of both lists
                        // refers to the same surface.
                        sectionPoints[sectionstationing].Add(SectionPointsFrom2DList(pntList, sectionCurveName));
                    }
                    else
                    {
                        sectionPoints[sectionstationing] = new List<List<Point3d>>() { SectionPointsFrom2DList(pntList, sectionCurveName) };
                    }
                    if (sectionsCurveNames.ContainsKey(sectionstationing))
                    {
                        sectionsCurveNames[sectionstationing].Add(sectionCurveName);
                    }
                    else
                    {
                        sectionsCurveNames[sectionstationing] = new List<string>() { sectionCurveName };
                    }
                }
            }
            Dictionary<double, List<List<Point3d>>> transformedSectionPoints = TransformPointsOnAlignment(sectionPoints);
            return CreateSectionCurves(transformedSectionPoints, ref sectionsCurveNames);
        }

        /// <summary>
        /// Reads design surfaces, whose points may mix absolute offset/elevation pairs with
        /// relative slope-distance steps.
        /// </summary>
        internal Dictionary<double, List<Curve>> GetSectionsDesign(XNamespace civilNameSpace, out Dictionary<double, List<string>> sectionsCurveNames)
        {
            sectionsCurveNames = new Dictionary<double, List<string>>();
            Dictionary<double, List<List<Point3d>>> sectionPoints = new Dictionary<double, List<List<Point3d>>>();
            foreach (XElement crossSection in _CrossSections)
            {
                double sectionstationing = Convert.ToDouble(crossSection.Attribute(XName.Get("sta")).Value, CommonVariables.GetCulture());
                IEnumerator<XElement> candidateXSElements;
                // Without any DesignCrossSectSurfs wrapper, the cross-section itself is treated as
                // the single group. Each group is resolved on its own, so relative points never
                // reach across groups.
                if (crossSection.Descendants(civilNameSpace + "DesignCrossSectSurfs").ToList().Count > 0)
                {
                    candidateXSElements = crossSection.Descendants(civilNameSpace + "DesignCrossSectSurfs").GetEnumerator();
                }
                else
                {
                    candidateXSElements = new List<XElement>() { crossSection }.GetEnumerator();
                }
                while (candidateXSElements.MoveNext())
                {
                    List<string> SectionCurvesNames = new List<string>();
                    List<XElement> currentXSSectionList = candidateXSElements.Current.Descendants(civilNameSpace + "DesignCrossSectSurf").ToList();
                    List<List<Point3d>> currentPointsFromSectPoints = SectionPointsFromSectPoints(civilNameSpace, currentXSSectionList, out SectionCurvesNames, sectionstationing);
                    // A null result means the whole group was skipped and already reported.
                    if (currentPointsFromSectPoints != null)
                    {
                        if (sectionsCurveNames.ContainsKey(sectionstationing))
                        {
                            sectionsCurveNames[sectionstationing].AddRange(SectionCurvesNames);
                        }
                        else
                        {
                            sectionsCurveNames[sectionstationing] = SectionCurvesNames;
                        }
                        if (sectionPoints.ContainsKey(sectionstationing))
                        {
                            sectionPoints[sectionstationing].AddRange(currentPointsFromSectPoints);
                        }
                        else
                        {
                            sectionPoints[sectionstationing] = currentPointsFromSectPoints;
                        }
                    }
                }
            }

            Dictionary<double, List<List<Point3d>>> transformedSectionPoints = TransformPointsOnAlignment(sectionPoints);
            return CreateSectionCurves(transformedSectionPoints, ref sectionsCurveNames);
        }

        private List<Point3d> SectionPointsFrom2DList(XElement pntList, string sectionCurveName)
        {
            List<Point3d> points = new List<Point3d>();
            // Expects space-separated offset/elevation pairs, so an even number of values is
            // required.
            string[] coordinates = pntList.Value.Split(' ');
            for (int i = 0; i < coordinates.Length; i = i + 2)
            {
                Point3d testedPoint = new Point3d(Convert.ToDouble(coordinates[i], CommonVariables.GetCulture()), 0.0, Convert.ToDouble(coordinates[i + 1], CommonVariables.GetCulture()));
                if (i != 0)
                {
                    // A repeated consecutive point would give a zero-length segment, so it is
                    // dropped and reported.
                    if (points[points.Count - 1] != testedPoint)
                    {
                        points.Add(testedPoint);
                    }
                    else
                    {
                        _Messages.Add($"{_AlignmentName} - Two similar consecutive points in section {sectionCurveName}. Second point was skipped.");
                    }
                }
                else
                {
                    points.Add(testedPoint);
                }
            }
            return points;
        }

        private List<List<Point3d>> SectionPointsFromSectPoints(XNamespace civilNameSpace, List<XElement> XsectionList, out List<string> sectionNames, double stationing)
        {
            List<List<Point3d>> sectionHorPoints = new List<List<Point3d>>();
            sectionNames = new List<string>();
            int xsPointID = 0;
            Point3d rightestPointOnXS = Point3d.Unset;
            foreach (XElement currentXSSection in XsectionList)
            {
                List<Point3d> currentPointsFromSectPoints = new List<Point3d>();
                string SectionCurveName = string.Empty;
                if (currentXSSection.Attribute(XName.Get("name")) != null)
                {
                    if (currentXSSection.Attribute(XName.Get("desc")) != null)
                    {
                        SectionCurveName = currentXSSection.Attribute(XName.Get("name")).Value + " - " + currentXSSection.Attribute(XName.Get("desc")).Value;
                    }
                    else
                    {
                        SectionCurveName = currentXSSection.Attribute(XName.Get("name")).Value;
                    }
                }
                else
                {
                    SectionCurveName = "Name not defined.";
                }
                sectionNames.Add(SectionCurveName);
                List<XElement> crossSectPntList = currentXSSection.Descendants(civilNameSpace + "CrossSectPnt").ToList();
                for (int xspo = 0; xspo < crossSectPntList.Count; xspo++)
                {
                    bool? offsetElevation = OffsetElevation(crossSectPntList[xspo]);
                    if (offsetElevation != null)
                    {
                        if ((bool)offsetElevation)
                        {
                            string[] coorList = crossSectPntList[xspo].Value.Split(' ');
                            Point3d crosSecPoint = new Point3d(Convert.ToDouble(coorList[0], CommonVariables.GetCulture()), 0.0, Convert.ToDouble(coorList[1], CommonVariables.GetCulture()));
                            if (xspo != 0)
                            {
                                // Here a repeated consecutive point is dropped silently, while the
                                // 2D point-list path reports it.
                                if (crosSecPoint != currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1])
                                {
                                    currentPointsFromSectPoints.Add(crosSecPoint);
                                }
                            }
                            else
                            {
                                currentPointsFromSectPoints.Add(crosSecPoint);
                            }
                        }
                        else
                        {
                            // xsPointID goes up once per surface, so this is the first point of
                            // the first surface in the group. No earlier point exists there to
                            // measure from.
                            if (xsPointID == 0 && xspo == 0)
                            {
                                _Messages.Add($"{_AlignmentName} - First point of {SectionCurveName} section at stationing {stationing} cannot be determined. Section was skipped.");
                                // Returning null drops the whole group, including surfaces already
                                // collected. The caller then adds neither points nor names for it.
                                return null;
                            }
                            else
                            {
                                if (xspo == 0)
                                {
                                    // A surface that starts with a slope-distance point continues
                                    // from the last "outer" point of an earlier surface in the
                                    // same group. That point is repeated as this surface's first
                                    // vertex before the offset step.
                                    if (rightestPointOnXS != Point3d.Unset)
                                    {
                                        currentPointsFromSectPoints.Add(rightestPointOnXS);
                                        double dsTan = Convert.ToDouble(crossSectPntList[xspo].Value.Split(' ')[0], CommonVariables.GetCulture());
                                        double sd = Convert.ToDouble(crossSectPntList[xspo].Value.Split(' ')[1], CommonVariables.GetCulture());
                                        // A slope-distance point is relative to the previous
                                        // point. The second value is a horizontal step and the
                                        // first is a slope in percent. The rise uses |sd|, so the
                                        // sign of the slope alone sets up or down. Example:
                                        // previous point (5, 0, 100) with "2 10" gives (15, 0,
                                        // 100.2).
                                        Point3d possiblePoint = rightestPointOnXS + new Point3d(sd, 0.0, (Math.Abs(sd) * dsTan) / 100);
                                        if (possiblePoint != currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1])
                                        {
                                            currentPointsFromSectPoints.Add(possiblePoint);
                                        }
                                    }
                                    else
                                    {
                                        _Messages.Add($"{_AlignmentName} - First point of {SectionCurveName} section at stationing {stationing} cannot be determined. Section was skipped.");
                                        return null;
                                    }
                                }
                                else
                                {
                                    double dsTan = Convert.ToDouble(crossSectPntList[xspo].Value.Split(' ')[0], CommonVariables.GetCulture());
                                    double sd = Convert.ToDouble(crossSectPntList[xspo].Value.Split(' ')[1], CommonVariables.GetCulture());
                                    Point3d possiblePoint = currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1] + new Point3d(sd, 0.0, (Math.Abs(sd) * dsTan) / 100);
                                    if (possiblePoint != currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1])
                                    {
                                        currentPointsFromSectPoints.Add(possiblePoint);
                                    }
                                }
                            }
                        }
                        if (IsOuter(crossSectPntList[xspo]))
                        {
                            // This is recorded after the point is added, so it always holds the
                            // last outer point seen. It carries across surfaces in this group
                            // only, because each call starts it unset.
                            rightestPointOnXS = currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1];
                        }
                    }
                    else
                    {
                        _Messages.Add($"{_AlignmentName} - {SectionCurveName} section at stationing {stationing} cannot be determined. Unknown point type (offset elevation / slope distance). Section was skipped.");
                        return null;
                    }
                }
                if (currentXSSection.Attribute(XName.Get("closedVolume")) != null)
                {
                    if (currentXSSection.Attribute(XName.Get("closedVolume")).Value.ToLower() == "true")
                    {
                        // The first point is repeated so a closed volume becomes a closed polygon.
                        // This is skipped when the ends already match, to avoid a zero-length
                        // closing segment.
                        if (currentPointsFromSectPoints[0] != currentPointsFromSectPoints[currentPointsFromSectPoints.Count - 1])
                        {
                            currentPointsFromSectPoints.Add(currentPointsFromSectPoints[0]);
                        }
                    }
                }
                // A section curve needs at least two points. The name added above is removed again
                // so that sectionNames stays index-aligned with sectionHorPoints.
                if (currentPointsFromSectPoints.Count > 1)
                {
                    sectionHorPoints.Add(currentPointsFromSectPoints);
                }
                else
                {
                    sectionNames.RemoveAt(sectionNames.Count - 1);
                    _Messages.Add($"{_AlignmentName} - {SectionCurveName} section at stationing {stationing} contains only one point. Section was skipped.");
                }
                xsPointID = xsPointID + 1;
            }
            return sectionHorPoints;
        }

        /// <summary>
        /// Returns true for offset/elevation, false for slope/distance, and null for an unknown
        /// format. A missing attribute counts as offset/elevation, and matching ignores case.
        /// </summary>
        private bool? OffsetElevation(XElement crossSectPnt)
        {
            if (crossSectPnt.Attribute(XName.Get("dataFormat")) != null)
            {
                switch (crossSectPnt.Attribute(XName.Get("dataFormat")).Value.ToLower())
                {
                    case "offset elevation":
                        return true;
                    case "slope distance":
                        return false;
                    default:
                        return null;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Only a "connectionType" of "outer" (ignoring case) marks a point that later surfaces can
        /// start from.
        /// </summary>
        private bool IsOuter(XElement crossSectPnt)
        {
            if (crossSectPnt.Attribute(XName.Get("connectionType")) != null)
            {
                if (crossSectPnt.Attribute(XName.Get("connectionType")).Value.ToLower() == "outer")
                    {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        private Dictionary<double, List<List<Point3d>>> TransformPointsOnAlignment(Dictionary<double, List<List<Point3d>>> pointsToTransform)
        {
            Dictionary<double, List<List<Point3d>>> transformedPoints = new Dictionary<double, List<List<Point3d>>>();
            foreach (KeyValuePair<double, List<List<Point3d>>> point in pointsToTransform)
            {
                double lengthOnAlignment = point.Key;
                // The dictionary key is a stationing, not a curve length. Subtracting the
                // alignment's start stationing turns it into a length from the curve start: with a
                // start of 1000 and a key of 1250, the point is taken 250 units along the curve.
                Point3d pointAtAlignment = _Alignment.PointAtLength(lengthOnAlignment - _AligStartSta);
                double tangentParameter;
                // PointAtLength returns only a point, so the curve parameter needed for TangentAt
                // is recovered by projecting that point back onto the curve.
                _Alignment.ClosestPoint(pointAtAlignment, out tangentParameter);
                Vector3d tangent = _Alignment.TangentAt(tangentParameter);
                Transform transMove = Transform.Translation(pointAtAlignment - Point3d.Origin);
                // Section points lie in the XZ plane (offset on X, elevation on Z, Y = 0).
                // Rotating the Y axis onto the tangent turns each section to face along the
                // alignment at its station.
                Transform transRotation = Transform.Rotation(Vector3d.YAxis, tangent, Point3d.Origin);
                // Multiply(move, rotation) applies the rotation first, about the origin, and then
                // moves the result to the point on the alignment. Swapping the order would rotate
                // the section about the world origin after it had been moved.
                Transform transform = Transform.Multiply(transMove, transRotation);
                foreach (List<Point3d> sectionPoints in point.Value)
                {
                    List<Point3d> transformedSectionPoints = new List<Point3d>();
                    foreach (Point3d sr in sectionPoints)
                    {
                        sr.Transform(transform);
                        transformedSectionPoints.Add(sr);
                    }
                    if (transformedPoints.ContainsKey(lengthOnAlignment))
                    {
                        transformedPoints[lengthOnAlignment].Add(transformedSectionPoints);
                    }
                    else
                    {
                        transformedPoints[lengthOnAlignment] = new List<List<Point3d>>() { transformedSectionPoints };
                    }
                }
            }
            return transformedPoints;
        }

        private Dictionary<double, List<Curve>> CreateSectionCurves(Dictionary<double, List<List<Point3d>>> curvePoints, ref Dictionary<double, List<string>> sectionsCurveNames)
        {
            Dictionary<double, List<Curve>> sectionCurves = new Dictionary<double, List<Curve>>();
            // Names are rebuilt alongside the curves. When a curve is invalid and skipped, the
            // returned names still line up with the returned curves by index. A stationing whose
            // curves all fail is left out of both outputs.
            Dictionary<double, List<string>> sectionCurvesNames = new Dictionary<double, List<string>>();
            foreach (KeyValuePair<double, List<List<Point3d>>> point in curvePoints)
            {
                double lengthOnAlignment = point.Key;
                // pointID indexes the incoming names. This relies on each name list being in the
                // same order and of the same length as its point lists.
                List<string> namesOfCurves = sectionsCurveNames[lengthOnAlignment];
                int pointID = 0;
                foreach (List<Point3d> sectionPoints in point.Value)
                {
                    if (sectionCurves.ContainsKey(lengthOnAlignment))
                    {
                        // Degree 1 interpolation gives a polyline through the section points.
                        Curve constructedCurve = Curve.CreateInterpolatedCurve(sectionPoints, 1);
                        if (constructedCurve == null || !constructedCurve.IsValid)
                        {
                            _Messages.Add($"{_AlignmentName} - Section curve {namesOfCurves[pointID]} at stationing {lengthOnAlignment} is invalid and was skipped.");
                        }
                        else
                        {
                            sectionCurves[lengthOnAlignment].Add(constructedCurve);
                            sectionCurvesNames[lengthOnAlignment].Add(namesOfCurves[pointID]);
                        }
                    }
                    else
                    {
                        Curve constructedCurve = Curve.CreateInterpolatedCurve(sectionPoints, 1);
                        if (constructedCurve == null || !constructedCurve.IsValid)
                        {
                            _Messages.Add($"{_AlignmentName} - Section curve {namesOfCurves[pointID]} at stationing {lengthOnAlignment} is invalid and was skipped.");
                        }
                        else
                        {
                            sectionCurves[lengthOnAlignment] = new List<Curve>() { constructedCurve };
                            sectionCurvesNames[lengthOnAlignment] = new List<string>() { namesOfCurves[pointID] };
                        }
                    }
                    pointID = pointID + 1;
                }
            }
            // The caller's name dictionary is replaced with the filtered one that matches the
            // returned curves.
            sectionsCurveNames = sectionCurvesNames;
            return sectionCurves;
        }
    }
}

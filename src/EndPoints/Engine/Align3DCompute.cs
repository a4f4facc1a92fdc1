/*
 * Builds a 3D alignment curve by sampling a plan curve at regular distances and giving each sample
 * an elevation read from a vertical profile curve, whose X coordinate is stationing.
 * FlowAlignments makes the list of offsets from the start station, places each offset on the plan
 * curve and asks CurvePointPlanStationing for the Z. That method narrows down the profile by
 * repeated division and trimming. Samples that get no elevation are dropped and reported in the
 * shared warning list, and the kept points are joined by a degree-3 interpolated curve.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper;
using Grasshopper.Kernel;

using EndPoints.Common;

namespace EndPoints.Engine
{
    class Align3DCompute
    {
        internal static Curve FlowAlignments(Curve horizontalAlignment, Curve vercticalAlignment, double relStartSta,
                                            double startSta, double endSta, ref List<string> warning, double flowStep = 0)
        {
            List<double> steps = new List<double>();
            double zero = 0;

            // A flowStep of 0 means the configured default step is used.
            flowStep = flowStep == 0 ? CommonVariablesXML.flowStep : flowStep;


                // When the step is longer than the span, ten equal steps are used instead; for
                // example, a span of 5 with step 20 gives a step of 0.5.
                if (flowStep > endSta - startSta && endSta > startSta)
                {
                    flowStep = (endSta - startSta) / 10;
                    warning.Add(string.Format("Length of 3D curve is smalled then step. Step was changed. Check the result!!"));
                }

                while (zero <= endSta - startSta)
                {
                    steps.Add(zero);
                    zero += flowStep;
                }

                // The last sample is forced onto the span end. With span 25 and step 10, the
                // offsets 0,10,20 gain 25. With span 24, the remainder of 4 is under half a step,
                // so 20 is replaced and the offsets become 0,10,24.
                if (steps.Last() != endSta - startSta)
                {
                    if ((endSta - startSta - steps.Last()) < flowStep/2)
                        steps[steps.Count-1] = endSta - startSta;
                    else
                        steps.Add(endSta - startSta);
                }

                bool skippedPoints = false;

                List<Point3d> curve3DPoints = new List<Point3d>();

                foreach (double step in steps)
                {
                    // Plan positions are measured from relStartSta along the horizontal curve,
                    // while elevations use the absolute station startSta+step.
                    Point3d pt3d = horizontalAlignment.PointAtLength(relStartSta + step);

                    // If the first or last length falls outside the curve, the curve's start or
                    // end point is used in its place.
                    if (pt3d == Point3d.Unset && step == steps[0])
                    {
                        pt3d = horizontalAlignment.PointAtStart;
                    }

                    else if (pt3d == Point3d.Unset && step == steps[steps.Count - 1])
                    {
                        pt3d = horizontalAlignment.PointAtEnd;
                    }

                    double z;
                    if (CurvePointPlanStationing(vercticalAlignment, startSta + step, out z, CommonVariablesXML.ZCoorCurveDivision))
                    {
                        pt3d.Z = z;
                        curve3DPoints.Add(pt3d);
                    }
                    else
                    {
                        skippedPoints = true;
                    }
                }

            if (skippedPoints)
            {
                warning.Add(string.Format("Some points was skipped during flowing. Check the result!!"));
            }

            return Curve.CreateInterpolatedCurve(curve3DPoints, 3);
        }
        internal static bool CurvePointPlanStationing(Curve curve, double stationing, out double zCoor, int division = 10)
        {
            bool zFound = false;
            zCoor = 0;

            // The domain is set to 0..1 so that the division and trim parameters below share that
            // range; because Curve is a reference type, the caller's curve object is changed too.
            curve.Domain = new Interval(0, 1);

            var div = curve.DivideByCount(division, true);
            for (int i = 0; i < div.Length - 1; i++)
            {
                var d1 = curve.PointAt(div[i]).X;
                var d2 = curve.PointAt(div[i + 1]).X;

                var d = new Interval(Math.Min(d1, d2), Math.Max(d1, d2));

                // Only a piece whose X span contains the station is refined. It is trimmed, with a
                // NURBS copy as the fallback, and then either gives its midpoint Z once it is
                // shorter than the tolerance or is searched again with ten divisions.
                if (d.IncludesParameter(stationing))
                {
                    var subCurve = curve.Trim(div[i], div[i + 1]);

                    if (subCurve == null)
                    {
                        var nurbsC = curve.ToNurbsCurve();
                        subCurve = nurbsC.Trim(div[i], div[i + 1]);

                        if (nurbsC.GetLength() < CommonVariablesXML.alignTolerance)
                        {
                            zCoor = subCurve.PointAt((div[i] + div[i + 1]) / 2).Z;
                            zFound = true;
                            break;
                        }
                        else
                        {
                            zFound = CurvePointPlanStationing(subCurve, stationing, out zCoor, 10);
                        }
                    }
                    else
                    {
                        if (subCurve.GetLength() < CommonVariablesXML.alignTolerance)
                        {
                            zCoor = curve.PointAt((div[i] + div[i + 1]) / 2).Z;
                            zFound = true;
                            break;
                        }
                        else
                        {
                            zFound = CurvePointPlanStationing(subCurve, stationing, out zCoor, 10);
                        }
                    }
                }
            }

            // A Z of exactly 0 is returned as not found.
            if (zCoor != 0)
                return zFound;

            return false;
        }
    }
}

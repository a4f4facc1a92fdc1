/*
 * Converts alignment elements read from XML into Rhino curves. Plan elements (lines, arcs,
 * irregular polylines and clothoid spirals) are built in X/Y. Profile elements (PVIs, circular and
 * parabolic vertical curves, 2D point lists) are built in the X/Z plane, with station on X and
 * elevation on Z. Each method appends curves to a caller-owned section list and mostly pushes an
 * end point to a second list. The last entry of that second list is where the next element starts,
 * so elements must be processed in XML order, and the vertical-curve methods need at least one
 * point already there. Plan coordinates pass through GetPointEPSG, which can swap X and Y and
 * scale them, and the angle helpers keep arc and spiral turning directions consistent with that
 * swap.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using EndPoints.Common;

namespace EndPoints.Engine
{
    /// <summary>
    /// This class computes the alignment layouts.
    /// </summary>
    static class AlignCompute
    {
        /// <summary>
        /// This method computes a point of vertical alignment.
        /// </summary>
        /// <param name="PVI">The XML element containing the PVI point information.</param>
        /// <param name="profileSections">The list of profile sections.</param>
        /// <param name="lastPoints">The list of the last point of each section.</param>
        internal static void ComputePVI(
            XElement PVI,
            ref List<Curve> profileSections,
            ref List<Point3d> lastPoints)
        {
            // The element text holds "station elevation" tokens separated by single spaces. Only
            // the first two tokens are read, using the culture from CommonVariables.GetCulture().
            var stationValue = Convert.ToDouble(PVI.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            var elevationValue = Convert.ToDouble(PVI.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            // Profile points lie in the X/Z plane: station becomes X, Y is always 0, and elevation
            // becomes Z.
            Point3d corrEPSG = new Point3d(stationValue, 0, elevationValue);

            //Get the start curve
            if (lastPoints.Count != 0)
            {
                // A PVI closer than alignTolerance to the current end point adds nothing, which
                // avoids a zero-length grade line and a duplicate anchor. For example, last point
                // (100,0,50) and a PVI at (100,0,50) is skipped entirely.
                if ((lastPoints[lastPoints.Count - 1] - corrEPSG).Length > CommonVariablesXML.alignTolerance)
                {
                    //Add a linear curve section
                    profileSections.Add(new Line(lastPoints[lastPoints.Count - 1], corrEPSG).ToNurbsCurve());
                    // The PVI only becomes the new anchor when a line was actually added, so
                    // lastPoints and profileSections grow together here.
                    lastPoints.Add(corrEPSG);
                }
            }
            else
            {
                // The first PVI only seeds the anchor list. No curve exists yet because a grade
                // needs two points.
                lastPoints.Add(corrEPSG);
            }
        }

        /// <summary>
        /// This method computes a circle-arc point of vertical alignment.
        /// </summary>
        /// <param name="cirCurve">The XML element containing the points information.</param>
        /// <param name="nextElement">The next PVI XML element.</param>
        /// <param name="profileSections">The list of profile sections.</param>
        /// <param name="lastPoints">The list of the last point of each section.</param>
        internal static void ComputeCircCurve(
            XElement cirCurve,
            XElement nextElement,
            ref List<Curve> profileSections,
            ref List<Point3d> lastPoints)
        {
            // The sign of the radius is discarded. Crest or sag is decided later from the grades,
            // not from this attribute. Length is treated as the arc length.
            double radius = Math.Abs(Convert.ToDouble(cirCurve.Attribute("radius").Value, CommonVariables.GetCulture()));
            double length = Convert.ToDouble(cirCurve.Attribute("length").Value, CommonVariables.GetCulture());
            double PVI_Sta = Convert.ToDouble(cirCurve.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVI_Elv = Convert.ToDouble(cirCurve.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            //Compute the angle of the arc
            double angle = length / Math.Abs(radius);
            //Distance between PVI and the arc center
            double lenCenter = Math.Abs(radius) / Math.Cos(angle / 2);

            // The following element supplies the outgoing grade. It must exist and use the same
            // "station elevation" text layout.
            double PVIplus_Sta = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVIplus_Elv = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            // The incoming grade runs from the current anchor to this PVI. Equal stations divide
            // by zero and give an infinite or NaN grade. Example: anchor (0,0,100), PVI
            // (100,0,102) gives gradientIn 0.02. A next point of (200,0,101) then gives
            // gradientOut −0.01, which is a crest.
            double gradientIn = (PVI_Elv - lastPoints[lastPoints.Count - 1].Z) / (PVI_Sta - lastPoints[lastPoints.Count - 1].X);
            double gradientOut = (PVIplus_Elv - PVI_Elv) / (PVIplus_Sta - PVI_Sta);

            Vector3d vectorIn = new Vector3d();
            Vector3d vectorInt = new Vector3d();
            Vector3d vectorOut = new Vector3d();

            // A falling change in grade (gradientIn > gradientOut) is a crest, and a rising one is
            // a sag. When the grades are equal, neither branch runs and all three vectors stay
            // zero, so centre, mid, start and end all fall on the PVI.
            if (gradientIn > gradientOut)
            {
                // For a crest, the incoming grade direction (Δstation, Δelevation) is turned into
                // (−Δelevation, Δstation). This unit normal points from the arc centre up to the
                // start tangent point, so the centre ends up below the grade line.
                vectorInt = new Vector3d(-(PVI_Elv - lastPoints[lastPoints.Count - 1].Z), 0, PVI_Sta - lastPoints[lastPoints.Count - 1].X);
                vectorInt.Unitize();

                // The same upward normal is built for the outgoing grade. It points from the
                // centre to the end tangent point.
                vectorOut = new Vector3d(-(PVIplus_Elv - PVI_Elv), 0, PVIplus_Sta - PVI_Sta);
                vectorOut.Unitize();

                // Rotating the start normal by −angle/2 in the X/Z plane gives the bisector
                // direction. That direction runs from the centre through the arc midpoint toward
                // the PVI.
                vectorIn = new Vector3d(vectorInt.X * Math.Cos(-angle / 2) - vectorInt.Z * Math.Sin(-angle / 2), 0, vectorInt.X * Math.Sin(-angle / 2) + vectorInt.Z * Math.Cos(-angle / 2));
                vectorIn.Unitize();
            }
            else if (gradientIn < gradientOut)
            {
                // For a sag, the normal is reversed to (Δelevation, −Δstation). It points downward
                // from the grade toward the tangent point, so the centre lies above the grade
                // line.
                vectorInt = new Vector3d(PVI_Elv - lastPoints[lastPoints.Count - 1].Z, 0, -(PVI_Sta - lastPoints[lastPoints.Count - 1].X));
                vectorInt.Unitize();

                // This is the downward normal of the outgoing grade, built from the PVI-to-next
                // differences with both signs flipped.
                vectorOut = new Vector3d(-(PVI_Elv - PVIplus_Elv), 0, PVI_Sta - PVIplus_Sta);
                vectorOut.Unitize();

                // The rotation here is +angle/2, the mirror of the crest case. Rotating a unit
                // vector keeps its length at 1, so no Unitize is needed.
                vectorIn = new Vector3d(vectorInt.X * Math.Cos(angle / 2) - vectorInt.Z * Math.Sin(angle / 2), 0, vectorInt.X * Math.Sin(angle / 2) + vectorInt.Z * Math.Cos(angle / 2));
            }

            // The centre sits R/cos(angle/2) from the PVI, back along the bisector. Example: R =
            // 1000 and length 100 give angle 0.1 rad and lenCenter ≈ 1001.25.
            Point3d centerPoint = new Point3d(PVI_Sta - lenCenter * vectorIn.X, 0, PVI_Elv - lenCenter * vectorIn.Z);
            // The arc midpoint is one radius from the centre along the bisector. Start, mid and
            // end then define the three-point Arc.
            Point3d midPoint = centerPoint + new Point3d(radius * vectorIn.X, 0, radius * vectorIn.Z);
            // The tangent points are one radius from the centre along the incoming and outgoing
            // normals.
            Point3d startPoint = centerPoint + new Vector3d(Math.Abs(radius) * vectorInt.X, 0, Math.Abs(radius) * vectorInt.Z);
            Point3d endPoint = centerPoint + new Vector3d(Math.Abs(radius) * vectorOut.X, 0, Math.Abs(radius) * vectorOut.Z);


            //Create line to the start of the arc
            if ((lastPoints[lastPoints.Count - 1] - startPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // The straight grade from the previous anchor to the start of the arc is added
                // only when the gap exceeds alignTolerance. This line and the check below both
                // read the anchor before it is replaced.
                profileSections.Add(new Line(lastPoints[lastPoints.Count - 1], startPoint).ToNurbsCurve());
            }

            //Set the end of the arc again as the next line start point
            if ((lastPoints[lastPoints.Count - 1] - endPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // The end of the arc becomes the anchor for the next element. The outgoing grade
                // line is drawn later by whichever element follows.
                lastPoints.Add(endPoint);
            }

            //Create a section for the arc
            profileSections.Add(new Arc(startPoint, midPoint, endPoint).ToNurbsCurve());

        }

        /// <summary>
        /// This method computes a parabola-arc point of vertical alignment.
        /// </summary>
        /// <param name="paraCurve">The XML element containing the points information.</param>
        /// <param name="nextElement">The next PVI XML element.</param>
        /// <param name="profileSections">The list of profile sections.</param>
        /// <param name="lastPoints">The list of the last point of each section.</param>
        internal static void ComputeParaCurve(
            XElement paraCurve, 
            XElement nextElement,
            ref List<Curve> profileSections, 
            ref List<Point3d> lastPoints)
        {
            // The symmetric parabola spans length/2 on each side of the PVI, measured in station.
            double length = Convert.ToDouble(paraCurve.Attribute("length").Value, CommonVariables.GetCulture());
            double PVI_Sta = Convert.ToDouble(paraCurve.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVI_Elv = Convert.ToDouble(paraCurve.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            double PVIplus_Sta = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVIplus_Elv = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            double gradientIn = (PVI_Elv - lastPoints[lastPoints.Count - 1].Z) / (PVI_Sta - lastPoints[lastPoints.Count - 1].X);
            double gradientOut = (PVIplus_Elv - PVI_Elv) / (PVIplus_Sta - PVI_Sta);

            // Start and end points lie on the incoming and outgoing grades, half the length from
            // the PVI. Example: PVI (500,0,50), length 200, gIn 0.02 and gOut −0.01 give start
            // (400,0,48) and end (600,0,49).
            Point3d startPoint = new Point3d(PVI_Sta - length / 2, 0, PVI_Elv - (length / 2) * gradientIn);
            Point3d endPoint = new Point3d(PVI_Sta + length / 2, 0, PVI_Elv + (length / 2) * gradientOut);
            List<Point3d> transPoints = new List<Point3d>();
            
            //Create the points of the parabola
            if (length / CommonVariablesXML.paraCurveStep > 10)
            {
                // When more than ten paraCurveStep intervals fit, samples are spaced paraCurveStep
                // apart. Otherwise the else branch uses length/10, so short curves still get
                // enough points for a cubic interpolation.
                double newStation = 0;
                while (newStation < length)
                {
                    // The elevation offset from the start is z(s) = gIn·s + (gOut − gIn)·s²/(2L).
                    // Its slope is gIn at s = 0 and gOut at s = L. With the example above, s = 100
                    // gives 2 − 0.75 = 1.25, which is elevation 49.25.
                    double newElevation = ((-gradientIn + gradientOut) * Math.Pow(newStation, 2)) / (2 * length) + gradientIn * newStation;
                    // Adding the two points offsets the start by the station on X and the
                    // elevation on Z.
                    transPoints.Add(startPoint + new Point3d(newStation, 0, newElevation));

                    newStation = newStation + CommonVariablesXML.paraCurveStep;
                }

                // The loop stops before reaching length, so the last sample falls short of the
                // end. A sample within half a step (a 3D distance) is replaced by the exact end
                // point; otherwise the end is appended. Either way the curve finishes exactly on
                // endPoint without a tiny last span. Example: with a step of 10 and length 203,
                // the sample at 200 is about 3 away and is replaced.
                if (((transPoints[transPoints.Count - 1]) - endPoint).Length < CommonVariablesXML.paraCurveStep / 2)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }
            else
            {
                // In the short-curve branch, stations advance by length/10. Floating-point
                // accumulation decides whether the loop produces ten or eleven samples before the
                // end check.
                double newStation = 0;
                while (newStation < length)
                {
                    double newElevation = ((-gradientIn + gradientOut) * Math.Pow(newStation, 2)) / (2 * length) + gradientIn * newStation;
                    transPoints.Add(startPoint + new Point3d(newStation, 0, newElevation));

                    newStation = newStation + length / 10;
                }

                // The snap threshold here is a full interval (length/10), not half of one as in
                // the stepped branch.
                if (((transPoints[transPoints.Count - 1]) - endPoint).Length < length / 10)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }
            
            //Create a line to the start of the parabola if it does not exist already
            if ((lastPoints[lastPoints.Count - 1] - startPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // Same connecting grade as in the circular case. It is added only if the previous
                // anchor is not already the parabola start.
                profileSections.Add(new Line(lastPoints[lastPoints.Count - 1], startPoint).ToNurbsCurve());
            }

            //Set the end of the parabola again as the next line start point
            if ((lastPoints[lastPoints.Count - 1] - endPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // The parabola end replaces the anchor role, unless it already coincides with the
                // current anchor.
                lastPoints.Add(endPoint);
            }

            //Create the section of the parabola
            profileSections.Add(Curve.CreateInterpolatedCurve(transPoints, 3));

        }

        /// <summary>
        /// This method computes an unsymmetric parabola-arc point of vertical alignment.
        /// </summary>
        /// <param name="unsymParaCurve">The XML element containing the points information.</param>
        /// <param name="nextElement">The next PVI XML element.</param>
        /// <param name="profileSections">The list of profile sections.</param>
        /// <param name="lastPoints">The list of the last point of each section.</param>
        internal static void ComputeUnsymParaCurve(
            XElement unsymParaCurve, 
            XElement nextElement,
            ref List<Curve> profileSections, 
            ref List<Point3d> lastPoints)
        {
            // The two halves may differ: lengthIn lies before the PVI and lengthOut after it.
            // Their sum is the total sampled span.
            double lengthIn = Convert.ToDouble(unsymParaCurve.Attribute("lengthIn").Value, CommonVariables.GetCulture());
            double lengthOut = Convert.ToDouble(unsymParaCurve.Attribute("lengthOut").Value, CommonVariables.GetCulture());
            double length = lengthIn + lengthOut;
            double PVI_Sta = Convert.ToDouble(unsymParaCurve.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVI_Elv = Convert.ToDouble(unsymParaCurve.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            double PVIplus_Sta = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[0], CommonVariables.GetCulture());
            double PVIplus_Elv = Convert.ToDouble(nextElement.Value.Trim().Split(' ')[1], CommonVariables.GetCulture());

            double gradientIn = (PVI_Elv - lastPoints[lastPoints.Count - 1].Z) / (PVI_Sta - lastPoints[lastPoints.Count - 1].X);
            double gradientOut = (PVIplus_Elv - PVI_Elv) / (PVIplus_Sta - PVI_Sta);

            // Start and end lie on the incoming and outgoing grades, at lengthIn before and
            // lengthOut after the PVI station.
            Point3d startPoint = new Point3d(PVI_Sta - lengthIn, 0, PVI_Elv - lengthIn * gradientIn);
            Point3d endPoint = new Point3d(PVI_Sta + lengthOut, 0, PVI_Elv + lengthOut * gradientOut);
            List<Point3d> transPoints = new List<Point3d>();

            //Create the points of the parabola
            if (length / CommonVariablesXML.paraCurveStep > 10)
            {
                double newStation = 0;
                while (newStation < length)
                {
                    // The elevation uses the same expression as the symmetric case, with L being
                    // the sum of both halves. The sampled points are then closed onto endPoint by
                    // the check below.
                    double newElevation = ((-gradientIn + gradientOut) * Math.Pow(newStation, 2)) / (2 * length) + gradientIn * newStation;
                    transPoints.Add(startPoint + new Point3d(newStation, 0, newElevation));

                    newStation = newStation + CommonVariablesXML.paraCurveStep;
                }

                // Same snapping rule as the symmetric parabola: within half a step, the last
                // sample is replaced by endPoint, otherwise endPoint is appended.
                if (((transPoints[transPoints.Count - 1]) - endPoint).Length < CommonVariablesXML.paraCurveStep / 2)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }
            else
            {
                double newStation = 0;
                while (newStation < length)
                {
                    double newElevation = ((-gradientIn + gradientOut) * Math.Pow(newStation, 2)) / (2 * length) + gradientIn * newStation;
                    transPoints.Add(startPoint + new Point3d(newStation, 0, newElevation));

                    newStation = newStation + length / 10;
                }

                // In the short-curve branch, the threshold is a full length/10 interval.
                if (((transPoints[transPoints.Count - 1]) - endPoint).Length < length / 10)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }

            //Create a line to the start of the parabola if it does not exist already
            if ((lastPoints[lastPoints.Count - 1] - startPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // Connecting grade from the previous anchor, added only beyond alignTolerance.
                profileSections.Add(new Line(lastPoints[lastPoints.Count - 1], startPoint).ToNurbsCurve());
            }

            //Set the end of the parabola again as the next line start point
            if ((lastPoints[lastPoints.Count - 1] - endPoint).Length > CommonVariablesXML.alignTolerance)
            {
                // The parabola end becomes the next anchor unless it already equals the current
                // one.
                lastPoints.Add(endPoint);
            }

            //Create the section of the parabola
            profileSections.Add(Curve.CreateInterpolatedCurve(transPoints, 3));

        }

        /// <summary>
        /// Builds a polyline profile from a flat "station elevation station elevation …" list.
        /// Consecutive identical points are dropped, and the last point is pushed as the new
        /// anchor. The polyline starts at its own first point and is not joined to the previous
        /// anchor. An odd token count makes the i + 1 index run past the array and throw.
        /// </summary>
        internal static void Compute2DPntList(XElement Point2DList, ref List<Curve> profileSections, ref List<Point3d> lastPoints)
        {
            List<Point3d> transPoints = new List<Point3d>();
            // Tokens are split on single spaces and read in pairs: even indices are stations and
            // odd indices are elevations.
            var pointList = Point2DList.Value.Trim().Split(' ');

            for (int i = 0; i < pointList.Length; i = i + 2)
            {
                Point3d newPnt = new Point3d(Convert.ToDouble(pointList[i], CommonVariables.GetCulture()), 0, Convert.ToDouble(pointList[i + 1], CommonVariables.GetCulture()));
                if (i > 0)
                {
                    // Only exact repeats of the immediately preceding point are skipped. A
                    // repeated point would give the degree-1 interpolation a zero-length span.
                    if (newPnt != transPoints[transPoints.Count - 1])
                    {
                        transPoints.Add(new Point3d(Convert.ToDouble(pointList[i], CommonVariables.GetCulture()), 0, Convert.ToDouble(pointList[i + 1], CommonVariables.GetCulture())));
                    }
                }
                else
                {
                    transPoints.Add(new Point3d(Convert.ToDouble(pointList[i], CommonVariables.GetCulture()), 0, Convert.ToDouble(pointList[i + 1], CommonVariables.GetCulture())));
                }
            }

            // Degree 1 makes the interpolated curve a straight-segment polyline through the kept
            // points.
            profileSections.Add(Curve.CreateInterpolatedCurve(transPoints, 1));
            // An empty point list leaves transPoints empty, and this index then throws.
            lastPoints.Add(transPoints[transPoints.Count - 1]);
        }

        /// <summary>
        /// Adds a straight plan segment between the Start and End child elements, read in namespace
        /// header, and makes End the anchor. If either child is missing, FirstOrDefault returns
        /// null and GetPointEPSG throws on the null element.
        /// </summary>
        internal static void ComputeLine(XNamespace header, XElement line, 
            ref List<Curve> alignmentSections, ref List<Point3d> lastPoints, XMLInfo info)
        {
            var startingPoint = line.Descendants(header + "Start").FirstOrDefault();
            var endPoint = line.Descendants(header + "End").FirstOrDefault();

            // Both points pass through the axis swap and scaling, so the segment lives in the same
            // frame as every other plan element.
            Point3d startEPSG = AlignCompute.GetPointEPSG(startingPoint, info);
            Point3d endEPSG = AlignCompute.GetPointEPSG(endPoint, info);

            //Create a section for the line
            alignmentSections.Add(new Line(startEPSG, endEPSG).ToNurbsCurve());
            // The end point is pushed without any tolerance check, unlike the profile methods.
            lastPoints.Add(endEPSG);
        }

        /// <summary>
        /// Adds a plan arc from Start, End and Center child elements. The sweep comes from the
        /// angle between the two radii, signed by the rot attribute, and a computed midpoint lets
        /// Rhino's three-point Arc choose the correct side.
        /// </summary>
        internal static void ComputeCurve(XNamespace header, XElement curve, ref List<Curve> alignmentSections, ref List<Point3d> lastPoints, XMLInfo info)
        {
            var startingPoint = curve.Descendants(header + "Start").FirstOrDefault();
            var endPoint = curve.Descendants(header + "End").FirstOrDefault();
            var center = curve.Descendants(header + "Center").FirstOrDefault();

            Point3d startEPSG = AlignCompute.GetPointEPSG(startingPoint, info);
            Point3d endEPSG = AlignCompute.GetPointEPSG(endPoint, info);
            Point3d centerEPSG = AlignCompute.GetPointEPSG(center, info);

            // Any rot value other than "cw" is treated as counterclockwise.
            string rotation = curve.Attribute("rot").Value;

            //Get the min angle between the start point and the end point
            Vector3d startToCenter = startEPSG - centerEPSG;
            // Despite their names, these vectors run from the centre to the start and end points.
            Vector3d endToCenter = endEPSG - centerEPSG;

            // The radius is taken from the start point only. The end point's distance from the
            // centre is not used.
            double radius = startToCenter.Length;

            // After unitizing, both lengths are 1, so the Acos below reduces to the plain X/Y dot
            // product.
            startToCenter.Unitize();
            endToCenter.Unitize();

            // Acos returns 0…π, so the unsigned sweep is at most π in magnitude. It is negated for
            // "cw". Example: radii pointing along +X and +Y give π/2, or −π/2 when rot is "cw".
            double angle = rotation == "cw" ? -Math.Acos((startToCenter.X * endToCenter.X + startToCenter.Y * endToCenter.Y) / (startToCenter.Length * endToCenter.Length)) : Math.Acos((startToCenter.X * endToCenter.X + startToCenter.Y * endToCenter.Y) / (startToCenter.Length * endToCenter.Length));

            // Swapping X and Y mirrors the plane, which reverses every turning direction. The sign
            // flip keeps the midpoint on the side the XML describes.
            angle = AlignCompute.TransformAngleEPSG(angle, info);

            //Calculate the next point in the arc
            Vector3d newStart = new Vector3d(startToCenter.X * Math.Cos(-angle / 2) - startToCenter.Y * Math.Sin(-angle / 2), startToCenter.X * Math.Sin(-angle / 2) + startToCenter.Y * Math.Cos(-angle / 2), 0);

            // The midpoint is the start radius direction rotated by −angle/2 and placed one radius
            // from the centre.
            Point3d midPoint = centerEPSG + newStart * radius;

            //Create a curve for the arc
            alignmentSections.Add(new Arc(startEPSG, midPoint, endEPSG).ToNurbsCurve());
            // The arc end becomes the anchor for the following element.
            lastPoints.Add(endEPSG);
        }

        /// <summary>
        /// Builds a plan polyline from the PntList2D child. Any pair that fails to parse, including
        /// a trailing unpaired token, is skipped silently by the empty catch. A curve is added only
        /// when at least two points survive. This method does not push an anchor to lastPoints.
        /// </summary>
        internal static void ComputeIrregularLine(XNamespace header, XElement irregularLine, ref List<Curve> alignmentSections, ref List<Point3d> lastPoints, XMLInfo info)
        {
            var pointList = irregularLine.Descendants(header + "PntList2D").FirstOrDefault().Value.Trim().Split(' ');
            List<Point3d> pnts = new List<Point3d>();
            for (int ptIndex = 0; ptIndex < pointList.Length; ptIndex = ptIndex + 2)
            {
                try
                {
                    double X = Convert.ToDouble(pointList[ptIndex], CommonVariables.GetCulture());
                    double Y = Convert.ToDouble(pointList[ptIndex + 1], CommonVariables.GetCulture());
                    // The Point3d overload applies the same swap and scaling as the XML overload,
                    // with Z fixed at 0.
                    pnts.Add(GetPointEPSG(new Point3d(X, Y, 0), info));
                }
                catch 
                {
                }
            }

            // A single point cannot form a segment, so zero or one valid point adds nothing.
            if (pnts.Count > 1)
            {
                alignmentSections.Add(Curve.CreateInterpolatedCurve(pnts, 1));
            }
        }

        internal static void ComputeSpiralClothoid(XNamespace header, XElement spiralClothoid, ref List<Curve> alignmentSections, ref List<Point3d> lastPoints, XMLInfo info)
        {
            // "INF" marks an infinite radius, meaning the straight end of the spiral, and is
            // stored as 0. A literal radius of 0 is therefore indistinguishable from "INF" below.
            var startRadius = spiralClothoid.Attribute("radiusStart").Value == "INF" ? 0 : Convert.ToDouble(spiralClothoid.Attribute("radiusStart").Value, CommonVariables.GetCulture());
            var endRadius = spiralClothoid.Attribute("radiusEnd").Value == "INF" ? 0 : Convert.ToDouble(spiralClothoid.Attribute("radiusEnd").Value, CommonVariables.GetCulture());
            var length = Convert.ToDouble(spiralClothoid.Attribute("length").Value, CommonVariables.GetCulture());
            string rotation = spiralClothoid.Attribute("rot").Value;
            var startingPoint = spiralClothoid.Descendants(header + "Start").FirstOrDefault();
            var endPoint = spiralClothoid.Descendants(header + "End").FirstOrDefault();
            // The PI child together with the start and end points gives the tangent directions at
            // both ends.
            var pi = spiralClothoid.Descendants(header + "PI").FirstOrDefault();

            Point3d startEPSG = AlignCompute.GetPointEPSG(startingPoint, info);
            Point3d endEPSG = AlignCompute.GetPointEPSG(endPoint, info);
            Point3d piEPSG = AlignCompute.GetPointEPSG(pi, info);

            // The unit direction from start toward the PI is the tangent at the spiral start.
            Vector3d endStartToPi = piEPSG - startEPSG;
            endStartToPi.Unitize();
            // The unit direction from end toward the PI is the end tangent, pointing backward
            // along the spiral.
            Vector3d endEndToPi = piEPSG - endEPSG;
            endEndToPi.Unitize();

            // Acos of the tangent's X component gives its angle to the X axis in 0…π. The sign is
            // negative when Y ≥ 0, so tangent (0,1) yields −π/2 and (0,−1) yields +π/2.
            double startRotation = endStartToPi.Y < 0 ? Math.Acos((endStartToPi.X * Vector3d.XAxis.X + endStartToPi.Y * Vector3d.XAxis.Y) / (endStartToPi.Length * Vector3d.XAxis.Length)) : -Math.Acos((endStartToPi.X * Vector3d.XAxis.X + endStartToPi.Y * Vector3d.XAxis.Y) / (endStartToPi.Length * Vector3d.XAxis.Length));
            // The end rotation uses the opposite sign convention from the start rotation: negative
            // when Y < 0.
            double endRotation = endEndToPi.Y < 0 ? -Math.Acos((endEndToPi.X * Vector3d.XAxis.X + endEndToPi.Y * Vector3d.XAxis.Y) / (endEndToPi.Length * Vector3d.XAxis.Length)) : Math.Acos((endEndToPi.X * Vector3d.XAxis.X + endEndToPi.Y * Vector3d.XAxis.Y) / (endEndToPi.Length * Vector3d.XAxis.Length));

            List<Point3d> transPoints = new List<Point3d>();

            // The overload is chosen by which end is straight. When both radii are 0 or "INF", no
            // branch runs and transPoints stays empty.
            if (startRadius == 0 && endRadius != 0)
            {
                // Straight start, curved end: the spiral is sampled forward from the start point
                // along the start tangent.
                transPoints = CalculateClothoid(startEPSG, endEPSG, startRotation, length, "INF", endRadius, rotation, info);
            }
            else if (startRadius != 0 && endRadius == 0)
            {
                // Curved start, straight end: the spiral is sampled from the end point along the
                // end tangent, then reversed to run start to end.
                transPoints = CalculateClothoid(startEPSG, endEPSG, endRotation, length, startRadius, "INF", rotation, info);
            }
            else if (startRadius != 0 && endRadius != 0)
            {
                // Both ends curved: the general series is sampled forward from the start using
                // both radii.
                transPoints = CalculateClothoid(startEPSG, endEPSG, startRotation, length, startRadius, endRadius, rotation, info);
            }

            // Cubic interpolation smooths the sampled points into the spiral. The end point
            // becomes the anchor.
            alignmentSections.Add(Curve.CreateInterpolatedCurve(transPoints, 3));
            lastPoints.Add(endEPSG);
        }

        /// <summary>
        /// Samples a spiral that starts straight and reaches endRadius at the given length. The
        /// string parameter only selects this overload and is not read.
        /// </summary>
        private static List<Point3d> CalculateClothoid(Point3d startPoint, Point3d endPoint, double rotationAngle, double length, string startRadius, double endRadius, string rotation, XMLInfo info)
        {
            List<Point3d> transPoints = new List<Point3d>();

            double station = 0;
            // A = √(R·L) is the clothoid parameter, which fixes how fast curvature grows with
            // station. Example: R = 500 and L = 100 give A ≈ 223.6.
            double A = Math.Pow(endRadius * length, 0.5);

            // The sample-count test uses paraCurveStep, but the loop below advances by
            // transCurveStep.
            if (length / CommonVariablesXML.paraCurveStep > 10)
            {
                while (station < length)
                {
                    // deltaX runs along the start tangent and deltaY is the lateral offset, both
                    // as truncated power series in station scaled by A. Both are 0 at station 0,
                    // so the first sample is the start point. Example with A² = 50000 at s = 100:
                    // deltaX ≈ 99.9 and deltaY ≈ 3.33.
                    double deltaX = station - Math.Pow(station, 5) / (40 * Math.Pow(A, 4)) + Math.Pow(station, 9) / (3456 * Math.Pow(A, 8)) - Math.Pow(station, 13) / (599040 * Math.Pow(A, 12));
                    double deltaY = Math.Pow(station, 3) / (6 * Math.Pow(A, 2)) - Math.Pow(station, 7) / (336 * Math.Pow(A, 6)) + Math.Pow(station, 11) / (42240 * Math.Pow(A, 10));

                    // The local offsets are rotated by the tangent angle and added to the start
                    // point. With start = true, the lateral sign is not flipped.
                    transPoints.Add(TransformClothoidPointsEPSG(startPoint, deltaX, deltaY, rotationAngle, rotation, info, true));

                    station = station + CommonVariablesXML.transCurveStep;
                }

                // Same closing rule as the profile parabolas: within half a transCurveStep, the
                // last sample is replaced by the exact end point; otherwise the end point is
                // appended.
                if ((transPoints[transPoints.Count - 1] - endPoint).Length < CommonVariablesXML.transCurveStep / 2)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }
            else
            {
                while (station < length)
                {
                    double deltaX = station - Math.Pow(station, 5) / (40 * Math.Pow(A, 4)) + Math.Pow(station, 9) / (3456 * Math.Pow(A, 8)) - Math.Pow(station, 13) / (599040 * Math.Pow(A, 12));
                    double deltaY = Math.Pow(station, 3) / (6 * Math.Pow(A, 2)) - Math.Pow(station, 7) / (336 * Math.Pow(A, 6)) + Math.Pow(station, 11) / (42240 * Math.Pow(A, 10));

                    transPoints.Add(TransformClothoidPointsEPSG(startPoint, deltaX, deltaY, rotationAngle, rotation, info, true));

                    station = station + length / 10;
                }

                // The short-spiral branch steps by length/10 and snaps within a full interval.
                if ((transPoints[transPoints.Count - 1] - endPoint).Length < length / 10)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }

            return transPoints;
        }

        /// <summary>
        /// Samples a spiral that is curved at the start and straight at the end, by walking back
        /// from the straight end. A comes from startRadius, and the string end radius only selects
        /// this overload.
        /// </summary>
        private static List<Point3d> CalculateClothoid(Point3d startPoint, Point3d endPoint, double rotationAngle, double length, double startRadius, string endRadius, string rotation, XMLInfo info)
        {
            List<Point3d> transPoints = new List<Point3d>();

            double station = 0;
            // At the straight end the spiral has zero curvature, so the same series applies,
            // measured from endPoint with A = √(startRadius·length).
            double A = Math.Pow(startRadius * length, 0.5);

            if (length / CommonVariablesXML.paraCurveStep > 10)
            {
                while (station < length)
                {
                    double deltaX = station - Math.Pow(station, 5) / (40 * Math.Pow(A, 4)) + Math.Pow(station, 9) / (3456 * Math.Pow(A, 8)) - Math.Pow(station, 13) / (599040 * Math.Pow(A, 12));
                    double deltaY = Math.Pow(station, 3) / (6 * Math.Pow(A, 2)) - Math.Pow(station, 7) / (336 * Math.Pow(A, 6)) + Math.Pow(station, 11) / (42240 * Math.Pow(A, 10));

                    // start = false makes the transform negate the lateral offset, because the
                    // walk runs against the spiral's direction.
                    transPoints.Add(TransformClothoidPointsEPSG(endPoint, deltaX, deltaY, rotationAngle, rotation, info, false));

                    station = station + CommonVariablesXML.transCurveStep;
                }

                // The walk heads toward startPoint, so the snap and append target here is the
                // start, not the end.
                if ((transPoints[transPoints.Count - 1] - startPoint).Length < CommonVariablesXML.transCurveStep / 2)
                {
                    transPoints[transPoints.Count - 1] = startPoint;
                }
                else
                {
                    transPoints.Add(startPoint);
                }
            }
            else
            {
                while (station < length)
                {
                    double deltaX = station - Math.Pow(station, 5) / (40 * Math.Pow(A, 4)) + Math.Pow(station, 9) / (3456 * Math.Pow(A, 8)) - Math.Pow(station, 13) / (599040 * Math.Pow(A, 12));
                    double deltaY = Math.Pow(station, 3) / (6 * Math.Pow(A, 2)) - Math.Pow(station, 7) / (336 * Math.Pow(A, 6)) + Math.Pow(station, 11) / (42240 * Math.Pow(A, 10));

                    transPoints.Add(TransformClothoidPointsEPSG(endPoint, deltaX, deltaY, rotationAngle, rotation, info, false));

                    station = station + length / 10;
                }

                if ((transPoints[transPoints.Count - 1] - startPoint).Length < length / 10)
                {
                    transPoints[transPoints.Count - 1] = startPoint;
                }
                else
                {
                    transPoints.Add(startPoint);
                }
            }

            // Reversing restores start-to-end order, which CreateInterpolatedCurve needs to run in
            // the same direction as the rest of the alignment.
            transPoints.Reverse();

            return transPoints;
        }

        /// <summary>
        /// Samples a spiral between two finite radii. Curvature changes linearly from 1/startRadius
        /// by 2a per unit station, so the heading is s/startRadius + a·s², and deltaX and deltaY
        /// are series expansions of its cosine and sine integrals.
        /// </summary>
        private static List<Point3d> CalculateClothoid(Point3d startPoint, Point3d endPoint, double rotationAngle, double length, double startRadius, double endRadius, string rotation, XMLInfo info)
        {
            List<Point3d> transPoints = new List<Point3d>();

            double station = 0;
            // a = (1/endRadius − 1/startRadius)/(2L). Example: startRadius 1000, endRadius 500 and
            // L = 100 give a = 5e−6. a is positive when curvature increases along the spiral.
            var a = (startRadius - endRadius) / (2 * length * startRadius * endRadius);

            if (length / CommonVariablesXML.paraCurveStep > 10)
            {
                while (station < length)
                {
                    // The X terms expand the integral of the cosine of the heading. The first term
                    // is the station itself, and the rest correct for the turn.
                    double deltaXt = station;
                    double deltaXa = -Math.Pow(station, 3) / (6 * Math.Pow(startRadius, 2));
                    double deltaXb = -(a * Math.Pow(station, 4) / (4 * startRadius));
                    double deltaXc = (1 / (120 * Math.Pow(startRadius, 4)) - Math.Pow(a, 2) / 10) * Math.Pow(station, 5);
                    double deltaXd = (a / (36 * Math.Pow(startRadius, 3))) * Math.Pow(station, 6);
                    double deltaXe = (Math.Pow(a, 2) / (28 * Math.Pow(startRadius, 2)) - 1 / (5040 * Math.Pow(startRadius, 6))) * Math.Pow(station, 7);
                    double deltaXf = (Math.Pow(a, 3) / (48 * startRadius) - a / (960 * Math.Pow(startRadius, 5))) * Math.Pow(station, 8);
                    double deltaXg = (Math.Pow(a, 4) / 216 - Math.Pow(a, 2) / (432 * Math.Pow(startRadius, 4))) * Math.Pow(station, 9);
                    double deltaXh = -(Math.Pow(a, 3) / (360 * Math.Pow(startRadius, 3))) * Math.Pow(station, 10);
                    double deltaXi = -(Math.Pow(a, 4) / (528 * Math.Pow(startRadius, 2))) * Math.Pow(station, 11);
                    double deltaXj = -(Math.Pow(a, 5) / (1440 * startRadius)) * Math.Pow(station, 12);
                    double deltaXk = -(Math.Pow(a, 6) / 9360) * Math.Pow(station, 13);

                    double deltaX = deltaXt + deltaXa + deltaXb + deltaXc + deltaXd + deltaXe + deltaXf + deltaXg + deltaXh + deltaXi + deltaXj + deltaXk;

                    // The leading Y terms, s²/(2R₁) + a·s³/3, are the integral of the heading
                    // itself. The example above at s = 100 gives 5 + 1.667 before the higher-order
                    // corrections.
                    double deltaYa = 1 / (2 * startRadius) * Math.Pow(station, 2);
                    double deltaYb = a / 3 * Math.Pow(station, 3);
                    double deltaYc = -(1 / (24 * Math.Pow(startRadius, 3)) * Math.Pow(station, 4));
                    double deltaYd = -(a / (10 * Math.Pow(startRadius, 2)) * Math.Pow(station, 5));
                    double deltaYe = (1 / (720 * Math.Pow(startRadius, 5)) - Math.Pow(a, 2) / (12 * startRadius)) * Math.Pow(station, 6);
                    double deltaYf = (a / (168 * Math.Pow(startRadius, 4)) - Math.Pow(a, 3) / 42) * Math.Pow(station, 7);
                    double deltaYg = (Math.Pow(a, 2) / (96 * Math.Pow(startRadius, 3)) - 1 / (403210 * Math.Pow(startRadius, 7))) * Math.Pow(station, 8);
                    double deltaYh = (Math.Pow(a, 3) / (108 * Math.Pow(startRadius, 2)) - a / (6480 * Math.Pow(startRadius, 6))) * Math.Pow(station, 9);
                    double deltaYi = (Math.Pow(a, 4) / (240 * startRadius) - Math.Pow(a, 2) / (2400 * Math.Pow(startRadius, 5))) * Math.Pow(station, 10);
                    double deltaYj = (Math.Pow(a, 5) / 1320 - Math.Pow(a, 3) / (1584 * Math.Pow(startRadius, 4))) * Math.Pow(station, 11);
                    double deltaYk = -(Math.Pow(a, 4) / (1728 * Math.Pow(startRadius, 3))) * Math.Pow(station, 12);
                    double deltaYl = -(Math.Pow(a, 5) / (3120 * Math.Pow(startRadius, 2))) * Math.Pow(station, 13);
                    double deltaYm = -(Math.Pow(a, 6) / (10080 * startRadius)) * Math.Pow(station, 14);
                    double deltaYn = -(Math.Pow(a, 7) / (75600 * Math.Pow(startRadius, 2))) * Math.Pow(station, 15);

                    double deltaY = deltaYa + deltaYb + deltaYc + deltaYd + deltaYe + deltaYf + deltaYg + deltaYh + deltaYi + deltaYj + deltaYk + deltaYl + deltaYm + deltaYn;

                    // The series offsets are placed relative to the start point and its tangent
                    // angle.
                    transPoints.Add(TransformClothoidPointsEPSG(startPoint, deltaX, deltaY, rotationAngle, rotation, info, true));

                    station = station + CommonVariablesXML.transCurveStep;
                }

                // Same end snapping as the other overloads, measured in transCurveStep.
                Vector3d dist = transPoints[transPoints.Count - 1] - endPoint;
                if (dist.Length < CommonVariablesXML.transCurveStep / 2)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }
            else
            {
                while (station < length)
                {
                    double deltaXt = station;
                    double deltaXa = -Math.Pow(station, 3) / (6 * Math.Pow(startRadius, 2));
                    double deltaXb = -(a * Math.Pow(station, 4) / (4 * startRadius));
                    double deltaXc = (1 / (120 * Math.Pow(startRadius, 4)) - Math.Pow(a, 2) / 10) * Math.Pow(station, 5);
                    double deltaXd = (a / (36 * Math.Pow(startRadius, 3))) * Math.Pow(station, 6);
                    double deltaXe = (Math.Pow(a, 2) / (28 * Math.Pow(startRadius, 2)) - 1 / (5040 * Math.Pow(startRadius, 6))) * Math.Pow(station, 7);
                    double deltaXf = (Math.Pow(a, 3) / (48 * startRadius) - a / (960 * Math.Pow(startRadius, 5))) * Math.Pow(station, 8);
                    double deltaXg = (Math.Pow(a, 4) / 216 - Math.Pow(a, 2) / (432 * Math.Pow(startRadius, 4))) * Math.Pow(station, 9);
                    double deltaXh = -(Math.Pow(a, 3) / (360 * Math.Pow(startRadius, 3))) * Math.Pow(station, 10);
                    double deltaXi = -(Math.Pow(a, 4) / (528 * Math.Pow(startRadius, 2))) * Math.Pow(station, 11);
                    double deltaXj = -(Math.Pow(a, 5) / (1440 * startRadius)) * Math.Pow(station, 12);
                    double deltaXk = -(Math.Pow(a, 6) / 9360) * Math.Pow(station, 13);

                    double deltaX = deltaXt + deltaXa + deltaXb + deltaXc + deltaXd + deltaXe + deltaXf + deltaXg + deltaXh + deltaXi + deltaXj + deltaXk;

                    double deltaYa = 1 / (2 * startRadius) * Math.Pow(station, 2);
                    double deltaYb = a / 3 * Math.Pow(station, 3);
                    double deltaYc = -(1 / (24 * Math.Pow(startRadius, 3)) * Math.Pow(station, 4));
                    double deltaYd = -(a / (10 * Math.Pow(startRadius, 2)) * Math.Pow(station, 5));
                    double deltaYe = (1 / (720 * Math.Pow(startRadius, 5)) - Math.Pow(a, 2) / (12 * startRadius)) * Math.Pow(station, 6);
                    double deltaYf = (a / (168 * Math.Pow(startRadius, 4)) - Math.Pow(a, 3) / 42) * Math.Pow(station, 7);
                    double deltaYg = (Math.Pow(a, 2) / (96 * Math.Pow(startRadius, 3)) - 1 / (403210 * Math.Pow(startRadius, 7))) * Math.Pow(station, 8);
                    double deltaYh = (Math.Pow(a, 3) / (108 * Math.Pow(startRadius, 2)) - a / (6480 * Math.Pow(startRadius, 6))) * Math.Pow(station, 9);
                    double deltaYi = (Math.Pow(a, 4) / (240 * startRadius) - Math.Pow(a, 2) / (2400 * Math.Pow(startRadius, 5))) * Math.Pow(station, 10);
                    double deltaYj = (Math.Pow(a, 5) / 1320 - Math.Pow(a, 3) / (1584 * Math.Pow(startRadius, 4))) * Math.Pow(station, 11);
                    double deltaYk = -(Math.Pow(a, 4) / (1728 * Math.Pow(startRadius, 3))) * Math.Pow(station, 12);
                    double deltaYl = -(Math.Pow(a, 5) / (3120 * Math.Pow(startRadius, 2))) * Math.Pow(station, 13);
                    double deltaYm = -(Math.Pow(a, 6) / (10080 * startRadius)) * Math.Pow(station, 14);
                    double deltaYn = -(Math.Pow(a, 7) / (75600 * Math.Pow(startRadius, 2))) * Math.Pow(station, 15);

                    double deltaY = deltaYa + deltaYb + deltaYc + deltaYd + deltaYe + deltaYf + deltaYg + deltaYh + deltaYi + deltaYj + deltaYk + deltaYl + deltaYm + deltaYn;

                    transPoints.Add(TransformClothoidPointsEPSG(startPoint, deltaX, deltaY, rotationAngle, rotation, info, true));

                    station = station + length / 10;
                }

                // The short-spiral branch snaps within a full length/10 interval.
                Vector3d dist = transPoints[transPoints.Count - 1] - endPoint;
                if (dist.Length < length / 10)
                {
                    transPoints[transPoints.Count - 1] = endPoint;
                }
                else
                {
                    transPoints.Add(endPoint);
                }
            }

            return transPoints;
        }

        /// <summary>
        /// Parses "x y [z]" text into a plan point, with Z defaulting to 0. When _FlipXY is set,
        /// the first two tokens are swapped before each is scaled by its multiplier. Example: "100
        /// 200 5", flipped, with multipliers 1 and −1 gives (200, −100, 5).
        /// </summary>
        internal static Point3d GetPointEPSG(XElement pointElement, XMLInfo info)
        {
            var point3DList = pointElement.Value.Trim().Split(' ');
            double Z = point3DList.Length >= 3 ? Convert.ToDouble(point3DList[2], CommonVariables.GetCulture()) : 0;

            //**scaleOrient EPSG
            if (info._FlipXY)
            {
                //Scale * orientation
                return new Point3d(Convert.ToDouble(point3DList[1], CommonVariables.GetCulture()) * info._XCoorMultiplier,
                    Convert.ToDouble(point3DList[0], CommonVariables.GetCulture()) * info._YCoorMultiplier, Z);
            }
            else
            {
                // Without the swap, each token is scaled on its own axis. Fewer than two tokens
                // makes the index throw.
                return new Point3d(Convert.ToDouble(point3DList[0], CommonVariables.GetCulture()) * info._XCoorMultiplier,
                    Convert.ToDouble(point3DList[1], CommonVariables.GetCulture()) * info._YCoorMultiplier, Z);
            }
        }

        /// <summary>
        /// Applies the same swap and scaling to an already-parsed point and keeps its Z. Indexer 0,
        /// 1 and 2 are X, Y and Z.
        /// </summary>
        internal static Point3d GetPointEPSG(Point3d pointElement, XMLInfo info)
        {
            //**scaleOrient EPSG
            if (info._FlipXY)
            {
                //Scale * orientation
                return new Point3d(Convert.ToDouble(pointElement[1], CommonVariables.GetCulture()) * info._XCoorMultiplier,
                    Convert.ToDouble(pointElement[0], CommonVariables.GetCulture()) * info._YCoorMultiplier, pointElement[2]);
            }
            else
            {
                return new Point3d(Convert.ToDouble(pointElement[0], CommonVariables.GetCulture()) * info._XCoorMultiplier,
                    Convert.ToDouble(pointElement[1], CommonVariables.GetCulture()) * info._YCoorMultiplier, pointElement[2]);
            }
        }

        /// <summary>
        /// Swapping X and Y is a mirror, so any signed angle in the plane changes sign. Otherwise
        /// the angle passes through unchanged.
        /// </summary>
        private static double TransformAngleEPSG(double angle, XMLInfo info)
        {
            if (info._FlipXY)
            {
                return -angle;
            }
            else
            {
                return angle;
            }
        }

        /// <summary>
        /// Places a local spiral offset (deltaX along the tangent, deltaY across it) into plan
        /// coordinates. It rotates by the tangent angle, negated for "cw", then adds the result to
        /// the base point. The lateral sign depends on rot, on the start flag and on _FlipXY. Z is
        /// always 0.
        /// </summary>
        private static Point3d TransformClothoidPointsEPSG(Point3d point, double deltaX, double deltaY, double rotationAngle, string rotation, XMLInfo info, bool start = true)
        {
            // t is −1 when sampling back from the end point, which flips the lateral offset so the
            // spiral bends the same way when walked in reverse.
            var t = start ? 1 : -1;

            rotationAngle = rotation == "cw" ? -rotationAngle : rotationAngle;

            double px = 0;
            double py = 0;

            //**scaleOrient EPSG
            if (info._FlipXY)
            {
                // Under the axis swap, the rotation uses the transposed matrix, which is a
                // rotation by −rotationAngle, matching the mirrored plane.
                double x = deltaX * Math.Cos(rotationAngle) + deltaY * Math.Sin(rotationAngle);
                double y = deltaY * Math.Cos(rotationAngle) - deltaX * Math.Sin(rotationAngle);
                px = point.X + x;
                // With the swap, "cw" subtracts the lateral offset and other rotations add it, the
                // reverse of the unswapped branch.
                py = rotation == "cw" ? point.Y - y * t : point.Y + y * t;
            }
            else
            {
                double x = deltaX * Math.Cos(rotationAngle) - deltaY * Math.Sin(rotationAngle);
                double y = deltaY * Math.Cos(rotationAngle) + deltaX * Math.Sin(rotationAngle);
                px = point.X + x;
                // Without the swap, "cw" adds the lateral offset and counterclockwise subtracts
                // it, each scaled by t.
                py = rotation == "cw" ? point.Y + y * t : point.Y - y * t;
            }

            return new Point3d(px, py, 0);
        }
    }
}

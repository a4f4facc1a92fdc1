/*
 * Turns vertex maps with index-list faces, or profile curves with extrusion, sweep or revolve
 * parameters, into RhinoCommon meshes. Except in GenerateSingleMesh, the face-based methods build
 * every face as its own small mesh, renumbering its vertices locally through
 * GetMeshVerticesIndices, and then append the pieces. Voided faces are tessellated together with
 * their void loops, and faces whose centroid falls inside a void are culled. The solid-based
 * methods loft, sweep or revolve profiles into Breps, cap them, optionally subtract void solids
 * after aligning their orientation, and then mesh the result. The only shared state is the
 * Tolerance constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace EndPoints.Engine
{
    internal static class IFCImportGenerateGeometry
    {
        /// <summary>
        /// Used for coplanarity checks, capping, sweeping, booleans and containment tests, and as
        /// the default gap in RemoveDuplicatePoints.
        /// </summary>
        private const double Tolerance = 0.00001;

        /// <summary>
        /// Faces keep the caller's vertex keys, and vertices are added in ascending key order, so
        /// keys must run contiguously from 0. For example, with keys {0,1,2,5}, point 5 lands at
        /// position 3, and a face referencing 5 points past the end, which makes the mesh invalid
        /// and yields null.
        /// </summary>
        internal static Mesh GenerateSingleMesh(Dictionary<int, Point3d> meshVertices, List<List<int>> meshFaces)
        {
            Mesh bakeMesh = new Mesh();
            //the IFC standard only uses 0-based indices for meshes, so that's okay to assume we'll always have a 0-based index - you don't need to worry about Mesh.StartVertexIndex
            foreach (var meshFace in meshFaces)
            {
                // A face with fewer than 3 indices abandons the whole mesh and returns null, even
                // if earlier faces were already added.
                if (meshFace.Count == 3)
                    bakeMesh.Faces.AddFace(new MeshFace(meshFace[0], meshFace[1], meshFace[2])); 
                else if (meshFace.Count == 4)
                    bakeMesh.Faces.AddFace(new MeshFace(meshFace[0], meshFace[1], meshFace[2], meshFace[3]));
                else if (meshFace.Count > 4)
                {
                    //STEP 3 for fan triangulation, See issue https://github.com/Xbim/ModelGeometry/issues/74
                    for (int i = 0; i < meshFace.Count - 2; i++)
                    {
                        // For a pentagon [a,b,c,d,e], Count-2 = 3 triangles result: (a,b,c),
                        // (a,c,d) and (a,d,e), all sharing the first index.
                        bakeMesh.Faces.AddFace(new MeshFace(meshFace[0], meshFace[i + 1], meshFace[i + 2]));
                    }
                }
                else
                    return null;
            }
            // Faces may be added before vertices because validity is only checked once both lists
            // are complete.
            var bakeVertices = meshVertices.Keys.OrderBy(x => x).ToList();
            foreach (var bakeVertice in bakeVertices)
                bakeMesh.Vertices.Add(meshVertices[bakeVertice]);
            return bakeMesh.IsValid ? bakeMesh : null;
        }
        /// <summary>
        /// voidsFaces runs parallel to meshFaces by index j, and a missing or null entry means that
        /// face has no voids. A face with fewer than 3 indices, or a void with fewer than 3, makes
        /// the whole call return null.
        /// </summary>
        internal static Mesh GenerateMeshMultipleFacesWithVoids(Dictionary<int, Point3d> meshVertices, List<List<int>> meshFaces, List<List<List<int>>> voidsFaces)
        {
            Mesh bakeMesh = new Mesh();
            List<Mesh> newMeshes = new List<Mesh>();
            for (int j = 0; j < meshFaces.Count; j++)
            {
                List<int> meshFace = meshFaces[j];
                // Maps each vertex key of this face to its local position and point, so each face
                // mesh starts its own numbering at 0.
                var faceVerticesIndices = GetMeshVerticesIndices(meshFace, meshVertices);
                List<List<Point3d>> meshPoints = new List<List<Point3d>>();
                // facePlane stays Plane.Unset when the outer loop is not coplanar within
                // Tolerance; in that case the void tessellation further down is skipped, and the
                // plain face mesh is kept.
                CoplanarPoints(faceVerticesIndices.Values.ToList().Select(p => p.Item2).ToList(), Tolerance, out Plane facePlane);
                // The outer loop must be the first entry, because the void culling below uses
                // Skip(1) to take only the void loops.
                meshPoints.Add(faceVerticesIndices.Values.ToList().Select(p => p.Item2).ToList());
                Mesh newMesh = null;
                if (meshFace.Count == 3)
                {
                    newMesh = CreateTriangleMesh(meshFace, faceVerticesIndices);
                }
                else if (meshFace.Count == 4)
                {
                    newMesh =  CreateQuadMesh(meshFace, faceVerticesIndices);
                }
                else if (meshFace.Count > 4)
                {
                    //STEP 3,  Fan triangulation
                    newMesh = CreatePolygonMesh(meshFace, faceVerticesIndices);
                }
                else
                    return null;
                if (voidsFaces != null && voidsFaces.Count > j && voidsFaces[j] != null)
                {
                    List<Mesh> voidMeshes = new List<Mesh>();
                    foreach (List<int> voidFace in voidsFaces[j])
                    {
                        var voidFaceVerticesIndices = GetMeshVerticesIndices(voidFace, meshVertices);
                        // The void loop is recorded before its own mesh is built, so the
                        // tessellation still sees it even if that mesh comes back null.
                        meshPoints.Add(voidFaceVerticesIndices.Values.ToList().Select(p => p.Item2).ToList());
                        Mesh voidMesh = null;
                        if (voidFace.Count == 3)
                            voidMesh = CreateTriangleMesh(voidFace, voidFaceVerticesIndices);
                        else if (voidFace.Count == 4)
                            voidMesh = CreateQuadMesh(voidFace, voidFaceVerticesIndices);
                        else if (voidFace.Count > 4)
                            voidMesh = CreatePolygonMesh(voidFace, voidFaceVerticesIndices);
                        else
                            return null;
                        if (voidMesh != null)
                        {
                            voidMeshes.Add(voidMesh);
                        }
                    }
                    if (facePlane != Plane.Unset)
                    {
                        // The flat point list is filled before the loops are closed, so it holds
                        // each point once; closing first would add every loop's start point a
                        // second time.
                        List<Point3d> meshPointsFlatList = new List<Point3d>();
                        meshPoints.ForEach(p =>
                        {
                            meshPointsFlatList.AddRange(p);
                        });
                        meshPoints.ForEach(p =>
                        {
                            p.Add(p[0]);
                        });
                        // The outer loop and the closed void loops are passed as edge loops on the
                        // fitted plane, with no new vertices allowed. The result replaces the
                        // per-face mesh built above.
                        newMesh = Mesh.CreateFromTessellation(meshPointsFlatList, meshPoints, facePlane, false);
                        // Count > 1 means at least one void loop exists. Faces the tessellation
                        // places inside a void are culled here.
                        if (newMesh != null && meshPoints.Count > 1)
                        {
                            // Degree 1 makes each closed void loop a polyline through its points,
                            // which serves as the containment boundary.
                            var boundaryCurves = meshPoints.Skip(1).Select(bc => Curve.CreateInterpolatedCurve(bc, 1)).ToList();
                            List<int> facesToRemove = new List<int>();
                            for (int i = 0; i < newMesh.Faces.Count; i++)
                            {
                                var bFace = newMesh.Faces[i];
                                Point3d faceCenter = Point3d.Unset;
                                if (bFace.IsQuad)
                                {
                                    faceCenter = QuadCentroid(newMesh, bFace);
                                }
                                else
                                {
                                    faceCenter = TriangleCentroid(newMesh, bFace);
                                }
                                if (faceCenter != Point3d.Unset)
                                {
                                    foreach (var bc in boundaryCurves)
                                    {
                                        // A face is dropped only when its centroid is strictly
                                        // inside a void curve on the face plane; a centroid on the
                                        // boundary counts as outside. The break stops after the
                                        // first matching void.
                                        if (IsPointInside(bc, faceCenter, facePlane, Tolerance))
                                        {
                                            facesToRemove.Add(i);
                                            break;
                                        }
                                    }
                                }
                            }
                            // Removal happens after the scan so the indices collected in the loop
                            // still refer to the unchanged face list.
                            RemoveFacesFromMesh(newMesh, facesToRemove);
                        }
                    }
                }
                // Null or invalid face meshes are skipped silently rather than failing the whole
                // call.
                if (newMesh != null && newMesh.IsValid)
                {
                    newMeshes.Add(newMesh);
                }
            }
            // If no face survived, the appended mesh is empty, fails IsValid, and the method
            // returns null.
            bakeMesh.Append(newMeshes);
            return bakeMesh.IsValid ? bakeMesh : null;
        }
        /// <summary>
        /// Like the voided variant but without voids: faces share no vertices, so corners shared by
        /// adjacent faces are duplicated in the appended result. Faces with more than 4 indices go
        /// through CreatePolygonMesh's planar tessellation, and non-coplanar ones are dropped.
        /// </summary>
        internal static Mesh GenerateMeshMultipleFaces(Dictionary<int, Point3d> meshVertices, List<List<int>> meshFaces)
        {
            Mesh bakeMesh = new Mesh();
            List<Mesh> newMeshes = new List<Mesh>();
            foreach (var meshFace in meshFaces)
            {
                var faceVerticesIndices = GetMeshVerticesIndices(meshFace, meshVertices);
                // This initial mesh is always replaced, because every branch either assigns a new
                // mesh or returns.
                Mesh newMesh = new Mesh();
                if (meshFace.Count == 3)
                    newMesh = CreateTriangleMesh(meshFace, faceVerticesIndices);
                else if (meshFace.Count == 4)
                    newMesh = CreateQuadMesh(meshFace, faceVerticesIndices);
                else if (meshFace.Count > 4)
                {
                    //STEP 3,  Fan triangulation
                    newMesh = CreatePolygonMesh(meshFace, faceVerticesIndices);
                }
                else
                    return null;
                if (newMesh != null && newMesh.IsValid)
                {
                    newMeshes.Add(newMesh);
                }
            }
            bakeMesh.Append(newMeshes);
            return bakeMesh.IsValid ? bakeMesh : null;
        }
        /// <summary>
        /// Moves a copy of the profile by depth along the unitized direction and lofts straight
        /// between the two curves. For example, direction (0,0,5) with depth 2 becomes (0,0,1), so
        /// the copy sits 2 units up. Returns null for an invalid profile, or for a zero, unset or
        /// invalid direction.
        /// </summary>
        internal static Mesh GenerateMeshExtrude(Curve sectionProfile, Vector3d extrudeDirection, double depth)
        {
            if (sectionProfile != null && sectionProfile.IsValid && extrudeDirection.IsValid && extrudeDirection != Vector3d.Zero && extrudeDirection != Vector3d.Unset)
            {
                // Unitizing lets depth alone set the distance; the vector is a struct parameter,
                // so the caller's copy is untouched.
                extrudeDirection.Unitize();
                var profileDown = sectionProfile.DuplicateCurve();
                profileDown.Transform(Transform.Translation(extrudeDirection * depth));
                Brep brep = Brep.CreateFromLoft(new List<Curve>()
                    {
                        sectionProfile, profileDown
                    },
                    Point3d.Unset, Point3d.Unset, LoftType.Straight, false)[0];
                // CapPlanarHoles returns null when capping fails, which overwrote brep, so the
                // loft is rebuilt and meshed open.
                brep = brep.CapPlanarHoles(Tolerance);
                if (brep == null)
                {
                    brep = Brep.CreateFromLoft(new List<Curve>()
                    {
                        sectionProfile, profileDown
                    },
                    Point3d.Unset, Point3d.Unset, LoftType.Straight, false)[0];
                }
                // Uses default meshing parameters, unlike the other generators, which use
                // QualityRenderMesh.
                var meshes = Mesh.CreateFromBrep(brep);
                Mesh mesh = new Mesh();
                if (meshes == null)
                    return null;
                mesh.Append(meshes);
                return mesh;
            }
            return null;
        }
        /// <summary>
        /// Same solid as the plain extrusion, with each void profile turned into a capped cutter
        /// and subtracted. If the difference does not yield exactly one Brep, the uncut solid is
        /// meshed instead.
        /// </summary>
        internal static Mesh GenerateMeshExtrude(Curve sectionProfile, Curve[] voidsProfiles, Vector3d extrudeDirection, double depth)
        {
            if (sectionProfile != null && sectionProfile.IsValid && extrudeDirection.IsValid && extrudeDirection != Vector3d.Zero && extrudeDirection != Vector3d.Unset)
            {
                extrudeDirection.Unitize();
                var profileDown = sectionProfile.DuplicateCurve();
                profileDown.Transform(Transform.Translation(extrudeDirection * depth));
                Brep brep = Brep.CreateFromLoft(new List<Curve>()
                    {
                        sectionProfile, profileDown
                    },
                    Point3d.Unset, Point3d.Unset, LoftType.Straight, false)[0];
                brep = brep.CapPlanarHoles(Tolerance);
                if (brep == null)
                {
                    brep = Brep.CreateFromLoft(new List<Curve>()
                    {
                        sectionProfile, profileDown
                    },
                    Point3d.Unset, Point3d.Unset, LoftType.Straight, false)[0];
                }
                List<Brep> voidsProfilesBrep = new List<Brep>();
                foreach (var voidsProfile in voidsProfiles)
                {
                    var voidProfileCopy = voidsProfile.DuplicateCurve();
                    // The cutter starts depth behind the profile and extends 3*depth, so it
                    // overruns the solid by a full depth at both ends. With depth 2, the solid
                    // spans 0 to 2 while the cutter spans -2 to 4, so no cutter face coincides
                    // with a solid cap.
                    voidProfileCopy.Transform(Transform.Translation(-extrudeDirection * depth));
                    var voidBrep = Rhino.Geometry.Surface.CreateExtrusion(voidProfileCopy, 3 * depth * extrudeDirection).ToBrep();
                    voidBrep = voidBrep.CapPlanarHoles(Tolerance);
                    // A void whose extrusion cannot be capped is left out of the subtraction.
                    if (voidBrep != null)
                    {
                        voidsProfilesBrep.Add(voidBrep);
                    }
                }
                // The solid is made outward-facing, and the cutters are flipped to match before
                // the boolean difference.
                AlignBrepOrientationOnward(brep, voidsProfilesBrep);
                var breps = Brep.CreateBooleanDifference(new List<Brep>() { brep }, voidsProfilesBrep, Tolerance);
                if (breps != null && breps.Length == 1)
                {
                    brep = breps[0];
                }
                var meshes = Mesh.CreateFromBrep(brep,MeshingParameters.QualityRenderMesh);
                Mesh mesh = new Mesh();
                if (meshes == null)
                    return null;
                mesh.Append(meshes);
                return mesh;
            }
            return null;
        }
        /// <summary>
        /// Sweeps the profile along the rail and caps it. If the sweep does not give exactly one
        /// Brep, a circular profile falls back to a flat-capped pipe that uses only the circle's
        /// radius, while any other profile returns null at the null check below.
        /// </summary>
        internal static Mesh GenerateMeshSweep(Curve sectionProfile, Curve rail)
        {
            if (sectionProfile != null && sectionProfile.IsValid && rail != null && rail.IsValid)
            {
                Brep brep = null;
                Brep[] breps = Brep.CreateFromSweep(rail, sectionProfile, false, Tolerance);
                if (breps.Length != 1)
                {
                    if(sectionProfile.IsCircle())
                    {
                        sectionProfile.TryGetCircle(out Circle section);
                        // The TryGetCircle result is not read; an invalid circle ends the call
                        // with null here.
                        if(section.IsValid)
                        {
                            var radius = section.Radius;
                            breps= Brep.CreatePipe(rail,radius,false,PipeCapMode.Flat,false, Tolerance, Tolerance);
                            if (breps != null && breps.Length == 1)
                            {
                                brep = breps[0];
                            }
                            else
                                return null;
                        }
                        else
                            return null;
                    }
                }
                else
                {
                    // If capping fails, the sweep is run again and used uncapped.
                    brep = breps[0].CapPlanarHoles(Tolerance);
                    if (brep == null)
                    {
                        brep = Brep.CreateFromSweep(rail, sectionProfile, false, Tolerance)[0];
                    }
                }
                if (brep == null)
                    return null;
                var meshes = Mesh.CreateFromBrep(brep, MeshingParameters.QualityRenderMesh);
                Mesh mesh = new Mesh();
                if (meshes == null)
                    return null;
                mesh.Append(meshes);
                return mesh;
            }
            return null;
        }

        /// <summary>
        /// Revolves the profile about the axis from 0 to angle, in radians, with both ends capped,
        /// then tries CapPlanarHoles. If capping returns null, the uncapped Brep from the revolve
        /// is kept.
        /// </summary>
        internal static Mesh GenerateMeshRevolve(Curve sectionProfile, Line axis, double angle)
        {
            if (sectionProfile != null && sectionProfile.IsValid && axis.IsValid)
            {
                var revBrep = Brep.CreateFromRevSurface(RevSurface.Create(sectionProfile.ToNurbsCurve(), axis, 0, angle)
                    , true, true);
                var cappedBrep = revBrep?.CapPlanarHoles(Tolerance) ?? revBrep;
                if (cappedBrep == null)
                    return null;
                var meshes = Mesh.CreateFromBrep(cappedBrep, MeshingParameters.QualityRenderMesh);
                Mesh mesh = new Mesh();
                if (meshes == null)
                    return null;
                mesh.Append(meshes);
                return mesh;
            }
            return null;
        }
        /// <summary>
        /// The main solid is not passed through CapPlanarHoles here. If the main profile or axis is
        /// invalid, the voids are still revolved but go unused, and the method returns null.
        /// </summary>
        internal static Mesh GenerateMeshRevolve(Curve sectionProfile, Curve[] voidsProfiles, Line axis, double angle)
        {
            Brep mainBrep = null;
            List<Brep> voidsBreps = new List<Brep>();
            if (sectionProfile != null && sectionProfile.IsValid && axis.IsValid)
            {
                mainBrep = Brep.CreateFromRevSurface(RevSurface.Create(sectionProfile.ToNurbsCurve(), axis, 0, angle)
                    , true, true);
            }
            foreach (var voidProfile in voidsProfiles)
            {
                if (voidProfile != null && voidProfile.IsValid && axis.IsValid)
                {
                    // Voids are revolved from -0.1 to angle+0.1 radians so they overrun both end
                    // faces of the main solid; for angle π/2, the void spans -0.1 to about 1.671.
                    var voidBrep = Brep.CreateFromRevSurface(RevSurface.Create(voidProfile.ToNurbsCurve(), axis, -0.1, angle + 0.1)
                    , true, true);
                    if (voidBrep != null)
                    {
                        voidsBreps.Add(voidBrep);
                    }
                }
            }
            foreach (var voidBrep in voidsBreps)
            {
                if (mainBrep != null)
                {
                    // Orientation is realigned on every pass because each difference replaces
                    // mainBrep with a new Brep. A difference that does not give exactly one result
                    // leaves mainBrep unchanged.
                    AlignBrepOrientationOnward(mainBrep, new List<Brep>() { voidBrep });
                    var breps = Brep.CreateBooleanDifference(new List<Brep>() { mainBrep }, new List<Brep>() { voidBrep }, Tolerance);
                    if (breps!=null && breps.Length == 1)
                    {
                        mainBrep = breps[0];
                    }
                }
            }
            if (mainBrep != null)
            {
                var meshes = Mesh.CreateFromBrep(mainBrep, MeshingParameters.QualityRenderMesh);
                Mesh mesh = new Mesh();
                if (meshes == null)
                    return null;
                mesh.Append(meshes);
                return mesh;
            }
            return null;
        }
        /// <summary>
        /// Only Mesh items are appended and other geometry is ignored; if nothing is appended, the
        /// empty mesh is invalid and null is returned.
        /// </summary>
        private static Mesh JoinGeometries(List<GeometryBase> geometries)
        {
            Mesh mesh = new Mesh();
            foreach (var geometryBase in geometries)
            {
                if (geometryBase is Mesh)
                {
                    mesh.Append(geometryBase as Mesh);
                }
            }
            return mesh.IsValid ? mesh : null;
        }
        /// <summary>
        /// The first parameter holds global vertex keys, and the dictionary maps them to local
        /// positions. With unique keys, the face is (0,1,2) and the points are added in that same
        /// order.
        /// </summary>
        private static Mesh CreateTriangleMesh(List<int> faceVerticesIndices, Dictionary<int, Tuple<int, Point3d>> verticesIndices)
        {
            Mesh mesh = new Mesh();
            mesh.Faces.AddFace(new MeshFace(verticesIndices[faceVerticesIndices[0]].Item1, verticesIndices[faceVerticesIndices[1]].Item1, verticesIndices[faceVerticesIndices[2]].Item1));
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[0]].Item2);
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[1]].Item2);
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[2]].Item2);
            return mesh;
        }
        /// <summary>
        /// Same as the triangle case with four corners; with unique keys, the face is (0,1,2,3).
        /// </summary>
        private static Mesh CreateQuadMesh(List<int> faceVerticesIndices, Dictionary<int, Tuple<int, Point3d>> verticesIndices)
        {
            Mesh mesh = new Mesh();
            mesh.Faces.AddFace(new MeshFace(verticesIndices[faceVerticesIndices[0]].Item1, verticesIndices[faceVerticesIndices[1]].Item1, verticesIndices[faceVerticesIndices[2]].Item1, verticesIndices[faceVerticesIndices[3]].Item1));
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[0]].Item2);
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[1]].Item2);
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[2]].Item2);
            mesh.Vertices.Add(verticesIndices[faceVerticesIndices[3]].Item2);
            return mesh;
        }
        /// <summary>
        /// Closes the loop if the first and last points differ exactly, fits a plane, and
        /// tessellates with that loop as the only boundary. Points that are not coplanar within
        /// Tolerance leave the plane unset, so null is returned.
        /// </summary>
        private static Mesh CreatePolygonMesh(List<int> faceVerticesIndices, Dictionary<int, Tuple<int, Point3d>> verticesIndices)
        {
            Mesh mesh = null;
            List<Point3d> meshPoints = faceVerticesIndices.Select(i => verticesIndices[i].Item2).ToList();
            if (meshPoints.Last() != meshPoints.First())
            {
                meshPoints.Add(meshPoints[0]);
            }
            CoplanarPoints(meshPoints, Tolerance, out Plane facePlane);
            if (facePlane.IsValid)
            {
                mesh = Mesh.CreateFromTessellation(meshPoints, new List<List<Point3d>>() { meshPoints }, facePlane, false);
            }
            return mesh;
        }
        /// <summary>
        /// Maps each key to its position in the face and its point; for example, face [10,4,7]
        /// gives 10→(0,p10), 4→(1,p4), 7→(2,p7). A repeated key keeps only its last position, so
        /// the map then has fewer entries than the face. A key missing from meshVertices throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<int, Tuple<int, Point3d>> GetMeshVerticesIndices(List<int> faceVerticesIndices,
            Dictionary<int, Point3d> meshVertices)
        {
            Dictionary<int, Tuple<int, Point3d>> verticesIndices = new Dictionary<int, Tuple<int, Point3d>>();
            int i = 0;
            foreach (var vertexIndex in faceVerticesIndices)
            {
                verticesIndices[vertexIndex] = Tuple.Create(i, meshVertices[vertexIndex]);
                i++;
            }
            return verticesIndices;
        }
        /// <summary>
        /// The plane is fitted only when the points are coplanar within tolerance; otherwise it
        /// stays Plane.Unset. The shown callers test the plane rather than the return value.
        /// </summary>
        private static bool CoplanarPoints(List<Point3d> points, double tolerance, out Plane facePlane)
        {
            facePlane = Plane.Unset;
            if (Point3d.ArePointsCoplanar(points, tolerance))
            {
                Plane.FitPlaneToPoints(points, out facePlane);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The arithmetic mean of the three corners, used as the test point for void culling.
        /// </summary>
        private static Point3d TriangleCentroid(Mesh mesh, MeshFace face)
        {
            var xCenter = mesh.Vertices[face.A].X + mesh.Vertices[face.B].X + mesh.Vertices[face.C].X;
            var yCenter = mesh.Vertices[face.A].Y + mesh.Vertices[face.B].Y + mesh.Vertices[face.C].Y;
            var zCenter = mesh.Vertices[face.A].Z + mesh.Vertices[face.B].Z + mesh.Vertices[face.C].Z;
            return new Point3d(xCenter / 3.0, yCenter / 3.0, zCenter / 3.0);
        }
        /// <summary>
        /// The arithmetic mean of the four corners.
        /// </summary>
        private static Point3d QuadCentroid(Mesh mesh, MeshFace face)
        {
            var xCenter = mesh.Vertices[face.A].X + mesh.Vertices[face.B].X + mesh.Vertices[face.C].X + mesh.Vertices[face.D].X;
            var yCenter = mesh.Vertices[face.A].Y + mesh.Vertices[face.B].Y + mesh.Vertices[face.C].Y + mesh.Vertices[face.D].Y;
            var zCenter = mesh.Vertices[face.A].Z + mesh.Vertices[face.B].Z + mesh.Vertices[face.C].Z + mesh.Vertices[face.D].Z;
            return new Point3d(xCenter / 4.0, yCenter / 4.0, zCenter / 4.0);
        }
        /// <summary>
        /// Only PointContainment.Inside counts; Coincident, Outside and Unset all return false, so
        /// faces touching a void boundary are kept.
        /// </summary>
        private static bool IsPointInside(Curve boundaryCurve, Point3d testPoint, Plane plane, double tolerance)
        {
            if (boundaryCurve.Contains(testPoint, plane, tolerance) == PointContainment.Inside)
            {
                return true; //inside the face boundary, skip
            }
            return false;
        }
        private static void RemoveFacesFromMesh(Mesh mesh, List<int> facesToRemove)
        {
            if (mesh == null || facesToRemove == null || facesToRemove.Count == 0)
            {
                return;
            }
            // Sorting descending means each removal leaves lower indices unchanged; for example,
            // [2,5,2] becomes [5,2], so face 2 still sits at index 2 after face 5 is removed.
            // Vertices are not removed.
            facesToRemove = facesToRemove.Distinct().OrderByDescending(f => f).ToList(); //sort descending for deleting faces starting from last and so on
            facesToRemove.ForEach(f => { mesh.Faces.RemoveAt(f); });
        }

        /// <summary>
        /// Mutates its inputs in place: the first Brep is flipped unless its SolidOrientation is
        /// Outward, and each other Brep is flipped when its orientation differs from the first
        /// one's resulting orientation.
        /// </summary>
        private static void AlignBrepOrientationOnward(Brep ruller, IEnumerable<Brep> slaves)
        {
            if (ruller.SolidOrientation !=  BrepSolidOrientation.Outward)
            {
                ruller.Flip();
            }
            foreach (var slave in slaves)
            {
                if (ruller.SolidOrientation != slave.SolidOrientation)
                {
                    slave.Flip();
                }
            }
        }
        /// <summary>
        /// Only removes consecutive near-duplicates, since each point is compared with the last
        /// kept point. For example, [A, A+0.000005, B, A] becomes [A, B, A]: the second point is
        /// dropped, but the final A is kept because it is compared with B. A gap exactly equal to
        /// minDistnace is also dropped. Null or empty input gives a new empty list.
        /// </summary>
        internal static List<Point3d> RemoveDuplicatePoints(List<Point3d> originalPoints, double minDistnace = Tolerance)
        {
            if (originalPoints == null || originalPoints.Count == 0)
            {
                return new List<Point3d>();
            }

            var cleanedPoints = new List<Point3d> { originalPoints[0] };

            for (int i = 1; i < originalPoints.Count; i++)
            {
                if (cleanedPoints[cleanedPoints.Count - 1].DistanceTo(originalPoints[i]) > minDistnace)
                {
                    cleanedPoints.Add(originalPoints[i]);
                }
            }

            return cleanedPoints;
        }
    }
}

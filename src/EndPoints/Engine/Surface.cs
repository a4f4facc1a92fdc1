/*
 * Builds Rhino geometry for one XML surface element. The constructor collects the P point
 * elements, F face elements, breakline point lists and surface type. The GetSurface overloads turn
 * these into either one Mesh or a list of Breps, optionally clipped to a boundary curve, and both
 * also return breaklines. Points are mapped from id to Point3d through AlignCompute.GetPointEPSG
 * with the shared XMLInfo, and each face is an array of point ids. Unclipped results are cached
 * behind _isComputed, while a call with a boundary always recomputes and _Messages collects that
 * run's warnings.
 */
using EndPoints.Common;
using EndPoints.Engine;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace EndPoints.Engine
{
    class Surface
    {
        internal XMLInfo _Info { get; set; }
        /// <summary>
        /// P elements of the surface; each carries an id attribute that faces refer to.
        /// </summary>
        internal List<XElement> _Points;
        /// <summary>
        /// F elements, whose text is a space-separated list of point ids: three for a TIN face,
        /// four for a grid face.
        /// </summary>
        internal List<XElement> _Faces;
        internal string _Name { get; set; }
        /// <summary>
        /// PntList3D elements from every Breakline, each holding x y z triples.
        /// </summary>
        internal List<XElement> _BreakLinesPoints;
        /// <summary>
        /// Set to boundary == null after a successful serial build, so a clipped result is never
        /// reused by a later call.
        /// </summary>
        private bool _isComputed { get; set; }
        /// <summary>
        /// Cached results returned while _isComputed is true. The mesh and Brep caches share this
        /// one flag.
        /// </summary>
        private List<Brep> _SurfaceBrep;
        private Mesh _SurfaceMesh;
        private List<Curve> _BreakLines;
        private bool? _TIN; // null=NOT TIN, true=TIN, false=GRID
        /// <summary>
        /// Warnings from the latest computation; null until GetSurface first runs.
        /// </summary>
        internal List<string> _Messages { get; set; }
        
        internal Surface(XElement surfaceElement, XMLInfo info)
        {
            _isComputed = false;
            _Name = surfaceElement.Attribute("name").Value;
            // Names are qualified with the root element's namespace, so only P and F in that
            // namespace match, at any depth.
            _Points = surfaceElement.Descendants(surfaceElement.Document.Root.Name.Namespace + "P").ToList().ToList();
            _Faces = surfaceElement.Descendants(surfaceElement.Document.Root.Name.Namespace + "F").ToList().ToList();
            _BreakLinesPoints = new List<XElement>();
            // Point lists of all breaklines are flattened into one list, and each PntList3D later
            // becomes one curve.
            var breakElements = surfaceElement.Descendants(surfaceElement.Document.Root.Name.Namespace + "Breakline");
            var breakElementsEnum = breakElements.GetEnumerator();
            while (breakElementsEnum.MoveNext())
            {
                _BreakLinesPoints.AddRange(breakElementsEnum.Current.Descendants(surfaceElement.Document.Root.Name.Namespace + "PntList3D").ToList());
            }
            // A surfType of "TIN" gives true and any other value gives false (grid). A missing
            // Definition or attribute leaves null, which GetSurface reports as having no faces.
            var definition = surfaceElement.Descendants(surfaceElement.Document.Root.Name.Namespace + "Definition")?.FirstOrDefault();
            if (definition != null)
            {
                if (definition.Attribute("surfType") != null)
                    _TIN = definition.Attribute("surfType").Value == "TIN" ? true : false;
                else
                    _TIN = null;
            }
            else
                _TIN = null;
            // Kept for converting point and breakline coordinates.
            _Info = info;
        }

        // Meshes
        internal void GetSurface(out Mesh mesh, out List<Curve> breaklines, Curve boundary = null)
        {
            // Recomputes when nothing is cached or a boundary is given. Otherwise the cached mesh
            // and breaklines are returned unchanged.
            if (!_isComputed || boundary != null)
            {
                _Messages = new List<string>();
                mesh = new Mesh();
                // A null map means a duplicate point id was met. The mesh is then null, but
                // breaklines are still built.
                Dictionary<string, Point3d> surfacePoints = SurfacePointsToPoints3d();  
                if (surfacePoints == null)
                {
                    mesh = null;
                    GetBreaklines(out breaklines, boundary);
                    return;
                }
                // Faces are read fresh on each computation, so the ignoreInvisible setting applies
                // per call.
                List<string[]> faces = SurfaceFaces();
                // k is the next free vertex index, and surfacePointsInt maps a point id to its
                // index, so only points of kept faces enter the mesh and each enters once. For
                // faces "1 2 3" and "2 3 4", ids 1, 2 and 3 get indices 0, 1 and 2, id 4 gets 3,
                // and the mesh faces are (0,1,2) and (1,2,3).
                int k = 0;
                Dictionary<string, int> surfacePointsInt = new Dictionary<string, int>();

                if (_TIN != null)
                {
                    bool TIN = (bool)_TIN;
                    // Parallel branch: faces go into meshC concurrently, and every touch of the
                    // shared dictionary, counter, mesh and message list happens under mutex.
                    if (CommonVariablesXML.multiThreadsSurf)
                    {
                        // lock for multi threads
                        Mesh meshC = new Mesh();
                        object mutex = new object();
                        // Vertex indices follow the order in which threads reach the lock, so they
                        // can differ between runs. IsCompleted is false only when some face called
                        // state.Stop.
                        if (Parallel.ForEach(faces, new ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsSurf },
                            (face, state) =>
                            {
                                // A face is valid only when its id count matches the surface type:
                                // three for TIN, four for grid.
                                if (TIN && face.Length == 3)
                                {
                                    bool latch = true;
                                    // With a boundary, a face is kept only if every vertex lies
                                    // strictly inside the curve in the world XY plane. A vertex on
                                    // the curve within surfTolerance counts as outside and drops
                                    // the face.
                                    if (boundary != null)
                                    {
                                        foreach (var vertix in face)
                                        {
                                            lock (mutex)
                                            {
                                                if (boundary.Contains(surfacePoints[vertix], Plane.WorldXY, CommonVariablesXML.surfTolerance) != PointContainment.Inside)
                                                {
                                                    latch = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (latch)
                                    {
                                        foreach (var vertix in face)
                                        {
                                            lock (mutex)
                                            {
                                                // The check and the insert sit in one lock, so two
                                                // threads cannot give the same id two indices.
                                                if (!surfacePointsInt.ContainsKey(vertix))
                                                {
                                                    meshC.Vertices.Add(surfacePoints[vertix]);
                                                    surfacePointsInt[vertix] = k;
                                                    k++;
                                                }
                                            }
                                        }
                                        // Indices are read under the lock because another thread
                                        // may be adding to the dictionary at the same time.
                                        lock (mutex)
                                        {
                                            meshC.Faces.AddFace(surfacePointsInt[face[0]],
                                                    surfacePointsInt[face[1]],
                                                    surfacePointsInt[face[2]]);
                                        }
                                    }
                                }
                                else if (!TIN && face.Length == 4)
                                {
                                    bool latch = true;
                                    if (boundary != null)
                                    {
                                        foreach (var vertix in face)
                                        {
                                            lock (mutex)
                                            {
                                                if (boundary.Contains(surfacePoints[vertix], Plane.WorldXY, CommonVariablesXML.surfTolerance) != PointContainment.Inside)
                                                {
                                                    latch = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (latch)
                                    {
                                        foreach (var vertix in face)
                                        {
                                            lock (mutex)
                                            {
                                                if (!surfacePointsInt.ContainsKey(vertix))
                                                {
                                                    meshC.Vertices.Add(surfacePoints[vertix]);
                                                    surfacePointsInt[vertix] = k;
                                                    k++;
                                                }
                                            }
                                        }
                                        // Quad faces take four indices in the id order given by
                                        // the F element.
                                        lock (mutex)
                                        {
                                            meshC.Faces.AddFace(surfacePointsInt[face[0]],
                                                surfacePointsInt[face[1]],
                                                surfacePointsInt[face[2]],
                                                surfacePointsInt[face[3]]);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other id count marks the surface corrupt. Stop keeps new
                                    // faces from starting, and the whole mesh is dropped below.
                                    lock (mutex)
                                    {
                                        _isComputed = false; // compute next time if corrupt
                                        _Messages.Add(string.Format("{0} is corrupted and was skipped.", _Name));
                                    }
                                    state.Stop();
                                }
                            }).IsCompleted)
                        {
                            // The parallel result is returned directly. _SurfaceMesh and
                            // _isComputed are set only by the serial path below.
                            mesh = meshC;
                            GetBreaklines(out breaklines, boundary);
                            return;
                        }
                        else
                        {
                            // A stopped loop returns no mesh, but breaklines are still built and
                            // returned.
                            mesh = null;
                            GetBreaklines(out breaklines, boundary);
                            return;
                        }
                    }
                    // Serial branch with the same rules as the parallel one, processed in face
                    // order, so vertex indices follow the order of the faces.
                    foreach (var face in faces)
                    {
                        if (TIN && face.Length == 3)
                        {
                            bool latch = true;
                            if (boundary != null)
                            {
                                foreach (var vertix in face)
                                {
                                    if (boundary.Contains(surfacePoints[vertix], Plane.WorldXY, CommonVariablesXML.surfTolerance) != PointContainment.Inside)
                                    {
                                        latch = false;
                                        break;
                                    }
                                }
                            }
                            if (latch)
                            {
                                foreach (var vertix in face)
                                {
                                    if (!surfacePointsInt.ContainsKey(vertix))
                                    {
                                        mesh.Vertices.Add(surfacePoints[vertix]);
                                        surfacePointsInt[vertix] = k;
                                        k++;
                                    }
                                }
                                // Indices come from surfacePointsInt, so vertices shared by
                                // neighbouring faces are reused, not duplicated.
                                mesh.Faces.AddFace(surfacePointsInt[face[0]],
                                                surfacePointsInt[face[1]],
                                                surfacePointsInt[face[2]]);
                            }
                        }
                        else if (!TIN && face.Length == 4)
                        {
                            bool latch = true;
                            if (boundary != null)
                            {
                                foreach (var vertix in face)
                                {
                                    if (boundary.Contains(surfacePoints[vertix], Plane.WorldXY, CommonVariablesXML.surfTolerance) != PointContainment.Inside)
                                    {
                                        latch = false;
                                        break;
                                    }
                                }
                            }
                            if (latch)
                            {
                                foreach (var vertix in face)
                                {
                                    if (!surfacePointsInt.ContainsKey(vertix))
                                    {
                                        mesh.Vertices.Add(surfacePoints[vertix]);
                                        surfacePointsInt[vertix] = k;
                                        k++;
                                    }
                                }
                                mesh.Faces.AddFace(surfacePointsInt[face[0]],
                                                    surfacePointsInt[face[1]],
                                                    surfacePointsInt[face[2]],
                                                    surfacePointsInt[face[3]]);
                            }
                        }
                        else
                        {
                            // surfaces with corrupted faces, cannot and is skipped
                            mesh = null;
                            _isComputed = false; // compute next time if corrupt
                            _Messages.Add(string.Format("{0} is corrupted and was skipped.", _Name));
                            break;
                        }
                    }
                    // The result is stored, and _isComputed becomes true only for an unclipped
                    // run, so a call without boundary never gets a clipped mesh.
                    _SurfaceMesh = mesh;
                    _isComputed = boundary == null; // compute next time based on boundary
                    GetBreaklines(out breaklines, boundary);
                    return;
                }
                // Reached when _TIN is null, meaning the element has no Definition or no surfType.
                mesh = null;
                _Messages.Add(string.Format("Surface {0} does not contain any faces to calculate.", _Name));
                GetBreaklines(out breaklines, boundary);
                return;
            }
            // Cached path: _Messages still holds the warnings of the call that computed the
            // result.
            mesh = _SurfaceMesh;
            breaklines = _BreakLines;
            return;
        }

        // BReps
        internal void GetSurface(out List<Brep> brep, out List<Curve> breaklines, Curve boundary = null)
        {
            // Same caching, validation and clipping rules as the mesh overload, but each face
            // becomes its own Brep.
            if (!_isComputed || boundary != null)
            {
                _Messages = new List<string>();
                brep = new List<Brep>();
                Dictionary<string, Point3d> surfacePoints = SurfacePointsToPoints3d();
                if (surfacePoints == null) 
                {
                    brep = null;
                    GetBreaklines(out breaklines, boundary);
                    return;
                }
                List<string[]> faces = SurfaceFaces();
                // Collects one Brep per kept face. The out value brep is assigned from it at the
                // end.
                List<Brep> breps = new List<Brep>();
                // Set when the parallel branch meets a face of the wrong size, and checked after
                // the loop to null the result.
                bool corrupt = false;
                if (_TIN != null)
                {
                    bool TIN = (bool)_TIN;
                    if (CommonVariablesXML.multiThreadsSurf)
                    {
                        // lock for multi threads
                        object mutex = new object();   
                        // The whole face body, including Brep creation, runs under mutex. Output
                        // order therefore follows the order in which threads take the lock.
                        Parallel.ForEach(faces, new ParallelOptions() { MaxDegreeOfParallelism = CommonVariablesXML.numberOfProcessorsSurf }, 
                            (face, state) =>
                            {
                                if (TIN && face.Length == 3)
                                {
                                    lock (mutex)
                                    {
                                        if (boundary != null)
                                        {
                                            // All corners must be strictly inside the boundary in
                                            // the XY plane; && stops testing at the first corner
                                            // that is not.
                                            if (boundary.Contains(surfacePoints[face[0]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                            boundary.Contains(surfacePoints[face[1]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                            boundary.Contains(surfacePoints[face[2]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside)
                                                breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                    surfacePoints[face[1]],
                                                                                    surfacePoints[face[2]],
                                                                                    CommonVariablesXML.surfTolerance));
                                        }
                                        else
                                        {
                                            // Three corner points give a triangular Brep, and the
                                            // four-point call below gives a quad, both built with
                                            // surfTolerance.
                                            breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                    surfacePoints[face[1]],
                                                                                    surfacePoints[face[2]],
                                                                                    CommonVariablesXML.surfTolerance));
                                        }
                                    }
                                }
                                else if (!TIN && face.Length == 4)
                                {
                                    lock (mutex)
                                    {
                                        if (boundary != null)
                                        {
                                            if (boundary.Contains(surfacePoints[face[0]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                            boundary.Contains(surfacePoints[face[1]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                            boundary.Contains(surfacePoints[face[2]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                            boundary.Contains(surfacePoints[face[3]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside)
                                                breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                    surfacePoints[face[1]],
                                                                                    surfacePoints[face[2]],
                                                                                    surfacePoints[face[3]],
                                                                                    CommonVariablesXML.surfTolerance));
                                        }
                                        else
                                        {
                                            breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                surfacePoints[face[1]],
                                                                                surfacePoints[face[2]],
                                                                                surfacePoints[face[3]],
                                                                                CommonVariablesXML.surfTolerance));
                                        }
                                    }
                                }
                                else
                                {
                                    lock (mutex)
                                    {
                                        // Set under the lock, so the check after the loop sees it
                                        // once Parallel.ForEach has returned.
                                        corrupt = true;
                                        _isComputed = false; // compute next time if corrupt
                                        _Messages.Add(string.Format("{0} is corrupted and was skipped.", _Name)); 
                                    }
                                    // Stop keeps new faces from starting. Faces already running
                                    // finish, but corrupt discards the result anyway.
                                    state.Stop();
                                }
                                    
                            });
                    }
                    else
                    {
                        // Serial branch: a face of the wrong size sets breps to null and ends the
                        // loop at once.
                        foreach (var face in faces)
                        {
                            if (TIN && face.Length == 3)
                            {
                                if (boundary != null)
                                {
                                    if (boundary.Contains(surfacePoints[face[0]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                        boundary.Contains(surfacePoints[face[1]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                        boundary.Contains(surfacePoints[face[2]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside)
                                        breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                        surfacePoints[face[1]],
                                                                        surfacePoints[face[2]],
                                                                        CommonVariablesXML.surfTolerance));
                                }
                                else
                                {
                                    breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                surfacePoints[face[1]],
                                                                                surfacePoints[face[2]],
                                                                                CommonVariablesXML.surfTolerance));
                                }
                            }
                            else if (!TIN && face.Length == 4)
                            {
                                if (boundary != null)
                                {
                                    if (boundary.Contains(surfacePoints[face[0]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                        boundary.Contains(surfacePoints[face[1]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                        boundary.Contains(surfacePoints[face[2]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside &&
                                        boundary.Contains(surfacePoints[face[3]], Plane.WorldXY, CommonVariablesXML.surfTolerance) == PointContainment.Inside)
                                        breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                        surfacePoints[face[1]],
                                                                        surfacePoints[face[2]],
                                                                        surfacePoints[face[3]],
                                                                        CommonVariablesXML.surfTolerance));
                                }
                                else
                                {
                                    breps.Add(Brep.CreateFromCornerPoints(surfacePoints[face[0]],
                                                                                surfacePoints[face[1]],
                                                                                surfacePoints[face[2]],
                                                                                surfacePoints[face[3]],
                                                                                CommonVariablesXML.surfTolerance));
                                }
                            }
                            else
                            {
                                // surfaces with corrupted faces, cannot and is skipped
                                breps = null;
                                _isComputed = false; // compute next time if corrupt
                                _Messages.Add(string.Format("{0} is corrupted and was skipped.", _Name));
                                break;
                            }
                        }
                    }
                    if (corrupt)
                        breps = null;
                    // Only a non-empty result is cached. An empty list, for example when the
                    // boundary clips away every face, is returned but leaves the cache and
                    // _isComputed as they were.
                    if (breps != null && breps.Count > 0)
                    {
                        if (CommonVariablesXML.joinBrep)
                        {
                            // With joinBrep set, adjacent face Breps are joined into fewer Breps
                            // within surfTolerance. Otherwise one Brep per face is returned.
                            brep = Brep.JoinBreps(breps, CommonVariablesXML.surfTolerance).ToList();
                        }
                        else
                        {
                            brep = breps;
                        }
                        _SurfaceBrep = brep;
                        _isComputed = boundary == null; // compute next time based on boundary
                    }
                    else
                    {
                        // Here brep is either null (corrupt surface) or an empty list.
                        brep = breps;
                    }
                    GetBreaklines(out breaklines, boundary);
                    return;
                }
                // Reached when _TIN is null, as in the mesh overload.
                brep = null;
                _Messages.Add(string.Format("Surface {0} does not contain any faces to calculate.", _Name));
                GetBreaklines(out breaklines, boundary);
                return;
            }
            // Cached path: returns the Breps and breaklines of the last unclipped run.
            brep = _SurfaceBrep;
            breaklines = _BreakLines;
            return;
        }

        /// <summary>
        /// Builds the id-to-point map from every P element, converting each point through
        /// AlignCompute.GetPointEPSG with _Info. A repeated id stops the scan, adds a message and
        /// returns null, which both GetSurface overloads treat as no surface.
        /// </summary>
        private Dictionary<string, Point3d> SurfacePointsToPoints3d()
        {
            Dictionary<string, Point3d> surfacePoints = new Dictionary<string, Point3d>();
            foreach (var item in _Points)
            {
                string i = item.Attribute("id").Value;
                if (!surfacePoints.ContainsKey(i))
                {
                    surfacePoints[i] = new Point3d(AlignCompute.GetPointEPSG(item,_Info));
                }
                else
                {
                    _Messages.Add(string.Format("{0} point {1} is missing and surface was skipped.", _Name, i));
                    surfacePoints = null;
                    break;
                }
            }
            return surfacePoints;
        }

        /// <summary>
        /// Returns each face as its array of ids. Splitting on a single space means "1  2 3", with
        /// a double space, yields four entries, which the face-size check then rejects.
        /// </summary>
        private List<string[]> SurfaceFaces()
        {
            List<string[]> faces = new List<string[]>();
            // With ignoreInvisible set, faces that carry an i attribute are left out.
            if (CommonVariablesXML.ignoreInvisible)
            {
                faces = _Faces.Where(x => x.Attribute("i") == null).Select(x => x.Value.Trim().Split(' ')).ToList();
            }
            else
            {
                faces = _Faces.Select(x => x.Value.Trim().Split(' ')).ToList();
            }
            return faces;
        }

        /// <summary>
        /// Rebuilds every breakline from its text, converts the points with _Info, and stores the
        /// list for the cached path.
        /// </summary>
        private void GetBreaklines(out List<Curve> breaklines, Curve boundary = null)
        {
            breaklines = new List<Curve>();
            // _BreakLines refers to the same list that is filled below, so the cache sees every
            // curve added after this line.
            _BreakLines = breaklines;
            if (_BreakLinesPoints != null && _BreakLinesPoints.Any())
            {
                foreach (var element in _BreakLinesPoints)
                {
                    List<Point3d> breakLine = new List<Point3d>();
                    string[] values = element.Value.Trim().Split(' ');
                    // Values are read as x y z triples. For "1 2 3 4 5 6" the loop runs at i = 0
                    // and i = 3, giving two points.
                    for (int i = 0; i < values.Length; i += 3)
                    {
                        // A bad number or a trailing partial triple throws. The catch adds a
                        // message and sets breakLine to null, so no curve is made from this
                        // element.
                        try
                        {
                            var x = Convert.ToDouble(values[i].Trim(), CommonVariables.GetCulture());
                            var y = Convert.ToDouble(values[i + 1].Trim(), CommonVariables.GetCulture());
                            var z = Convert.ToDouble(values[i + 2].Trim(), CommonVariables.GetCulture());
                            breakLine.Add(AlignCompute.GetPointEPSG(new Point3d(x, y, z),_Info));
                        }
                        catch
                        {
                            _Messages.Add(string.Format("{0} breakline cannot be constructed.", _Name));
                            breakLine = null;
                        }
                    }
                    // An element with no parsed point produces no curve.
                    if (breakLine != null && breakLine.Any())
                    {
                        // Degree 1 interpolation gives a curve made of straight segments through
                        // the points in order.
                        breaklines.Add(Curve.CreateInterpolatedCurve(breakLine, 1));
                    }
                }
            }
        }
    }
}

using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4x3.GeometricModelResource;
using Xbim.Ifc4x3.RepresentationResource;

namespace EndPoints.Engine
{
    internal static partial class IFCImport4x3
    {
        #region Geometry Brep Representation

        /// <summary>
        /// Converts each faceted brep in the representation into one mesh; other item types are
        /// skipped, so the list may be empty.
        /// </summary>
        private static List<GeometryBase> GetBrep(IfcRepresentation geometryRepresentations)
        {
            List<GeometryBase> geometries = new List<GeometryBase>();

            // Calculate faceted brep
            foreach (var representationItem in geometryRepresentations.Items)
            {
                // A brep with no outer shell produces nothing, not an empty mesh.
                if ((representationItem as IfcFacetedBrep) != null && (representationItem as IfcFacetedBrep).Outer != null)
                {
                    var faceSet = (representationItem as IfcFacetedBrep).Outer.CfsFaces.GetEnumerator();
                    Dictionary<int, Point3d> vertices = new Dictionary<int, Point3d>();
                    List<List<int>> faceList = new List<List<int>>();

                    int counter = 0;

                    while (faceSet.MoveNext())
                    {
                        var boundList = faceSet.Current.Bounds.GetEnumerator();
                        List<int> currentList = new List<int>();

                        while (boundList.MoveNext())
                        {
                            // Every bound must be a poly loop, and outer and inner bounds of a
                            // face go into the same index list, so holes are not kept apart.
                            var vertList = (boundList.Current.Bound as Xbim.Ifc4x3.TopologyResource.IfcPolyLoop).Polygon.GetEnumerator();

                            while (vertList.MoveNext())
                            {
                                Point3d vertex = new Point3d(vertList.Current.X, vertList.Current.Y, vertList.Current.Z);

                                // Vertices are shared only when their coordinates are exactly
                                // equal. Keys run 0, 1, 2 in insertion order, so the position
                                // found in Values is meant to match the key.
                                if (vertices.ContainsValue(vertex))
                                {
                                    currentList.Add(vertices.Values.ToList().FindIndex(p => p == vertex));
                                }
                                else
                                {
                                    vertices.Add(counter, vertex);
                                    currentList.Add(counter);

                                    counter++;
                                }
                            }
                        }

                        faceList.Add(currentList);
                    }

                    geometries.Add(IFCImportGenerateGeometry.GenerateSingleMesh(vertices, faceList));
                }
            }

            return geometries;
        }

        #endregion
    }
}

// Replacement for the xBIM Toolkit (xBIM is not served by the package registry here).
// This file holds the IFC4 (ADD2 TC1) StructuralLoadResource schema part, namespace Xbim.Ifc4.StructuralLoadResource: nothing of the schema: the namespace exists for a using directive of IFCElemAssembly.cs.

namespace Xbim.Ifc4.StructuralLoadResource
{
    internal static class NamespaceMarker
    {
    }
}

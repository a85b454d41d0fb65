/*
 * Root patch operation: it keeps the source root node and, when applied, runs its child operations
 * against the given parent.
 */
using System.Xml;

namespace IBM.Data.Tools.Widgets.Xml
{
  class Patch : XmlPatchParentOperation
  {
    internal XmlNode _sourceRootNode;

    internal Patch(XmlNode sourceRootNode)
    {
      _sourceRootNode = sourceRootNode;
    }

    internal override void Apply(XmlNode parent, ref XmlNode currentPosition)
    {
      XmlDocument doc = parent.OwnerDocument;
      ApplyChildren(parent);
    }
  }
}

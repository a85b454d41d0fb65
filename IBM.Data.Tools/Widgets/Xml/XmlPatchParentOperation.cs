using System.Collections.Generic;
using System.Xml;

namespace IBM.Data.Tools.Widgets.Xml
{
  /// <summary>
  /// An operation of a patch that holds child operations; they are applied in order under the
  /// node the operation works on, each starting from the node the one before it left.
  /// </summary>
  abstract class XmlPatchParentOperation
  {
    internal List<XmlPatchParentOperation> _children = new List<XmlPatchParentOperation>();

    /// <summary>
    /// Performs the operation on the document under parent; currentPosition returns the last
    /// node visited.
    /// </summary>
    internal abstract void Apply(XmlNode parent, ref XmlNode currentPosition);

    protected void ApplyChildren(XmlNode parent)
    {
      XmlNode currentPosition = null;
      foreach (XmlPatchParentOperation child in _children)
        child.Apply(parent, ref currentPosition);
    }
  }
}

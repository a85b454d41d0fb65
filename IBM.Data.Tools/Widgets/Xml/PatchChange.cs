using System;
using System.Xml;

namespace IBM.Data.Tools.Widgets.Xml
{
  /// <summary>
  /// Represents a change to be made to the document from the current position
  /// </summary>
  class PatchChange : XmlPatchParentOperation
  {
    private XmlNode _matchNode;
    // Saved node properties
    private string _name;
    private string _ns;
    private string _prefix;
    private string _value;

    /// <summary>
    /// Creates a change operation
    /// </summary>
    /// <param name="matchNode">The node for which properties/data to set/replace</param>
    /// <param name="name">The new name, or null if no change</param>
    /// <param name="ns">The new namespace URI, or null if no change</param>
    /// <param name="prefix">The new prefix, or null if no change</param>
    /// <param name="diffChangeNode">The new data or value, or null if no change</param>
    internal PatchChange(XmlNode matchNode, string name, string ns, string prefix, XmlNode diffChangeNode)
    {
      _matchNode = matchNode;
      _name = name;
      _ns = ns;
      _prefix = prefix;

      // A null change node leaves _value null, so Apply keeps the node's existing value or data.
      if (diffChangeNode == null)
        _value = null;
      else
      {
        // The change node's shape depends on the target type: comments and processing instructions
        // carry their new content as the first child, everything else as inner text.
        switch (matchNode.NodeType)
        {
          case XmlNodeType.Comment:
            _value = diffChangeNode.FirstChild.Value;
            break;

          case XmlNodeType.ProcessingInstruction:
            // When no new name is given, the processing instruction's target and data both come
            // from the change node's first child, so a renamed one is rebuilt in Apply.
            if (name == null)
            {
              _name = diffChangeNode.FirstChild.Name;
              _value = diffChangeNode.FirstChild.Value;
            }
            break;

          default:
            _value = diffChangeNode.InnerText;
            break;
        }
      }
    }

    /// <summary>
    /// Performs the change operation on the document
    /// </summary>
    /// <param name="parent">The node to change properties/data/value</param>
    /// <param name="currentPosition">Returns the current (last visited) node</param>
    internal override void Apply(XmlNode parent, ref XmlNode currentPosition)
    {
      // Element, attribute, processing-instruction rename, entity reference and document type
      // changes build a replacement node, because name, prefix and namespace cannot be changed in
      // place.
      switch (_matchNode.NodeType)
      {
        case XmlNodeType.Element:
          // Any property left null keeps the matched element's current value, so only the supplied
          // parts change.
          if (_name == null)
            _name = ((XmlElement) _matchNode).LocalName;

          if (_ns == null)
            _ns = ((XmlElement) _matchNode).NamespaceURI;

          if (_prefix == null)
            _prefix = ((XmlElement) _matchNode).Prefix;

          XmlElement xe = parent.OwnerDocument.CreateElement(_prefix, _name, _ns);

          // Migrate attributes
          XmlAttributeCollection attributeCollection = _matchNode.Attributes;
          // Attributes are moved rather than cloned; removing index 0 each pass empties the old
          // collection until the loop ends.
          while (attributeCollection.Count > 0)
          {
            XmlAttribute xa = (XmlAttribute) attributeCollection.Item(0);
            attributeCollection.RemoveAt(0);
            xe.Attributes.Append(xa);
          }

          // Migrate child nodes
          XmlNode xnChild;
          XmlNode xnSibling;
          // The next sibling is read before the child is moved, since RemoveChild clears the link
          // the loop would otherwise follow.
          for (xnChild = _matchNode.FirstChild; xnChild != null; xnChild = xnSibling)
          {
            xnSibling = xnChild.NextSibling;
            _matchNode.RemoveChild(xnChild);
            xe.AppendChild(xnChild);
          }

          // Replace value in document and current location
          parent.ReplaceChild(xe, _matchNode);
          // Later operations continue from the new element, because the matched node is no longer
          // in the document.
          currentPosition = xe;

          // Apply any changes to the new element (it's effectively new)
          ApplyChildren(xe);
          break;

        case XmlNodeType.Attribute:
          if (_name == null)
            _name = ((XmlAttribute) _matchNode).LocalName;

          if (_ns == null)
            _ns = ((XmlAttribute) _matchNode).NamespaceURI;

          if (_prefix == null)
            _prefix = ((XmlAttribute) _matchNode).Prefix;

          // A null value keeps the old attribute's text, so a rename alone keeps the data.
          if (_value == null)
            _value = ((XmlAttribute) _matchNode).Value;

          XmlAttribute xat = parent.OwnerDocument.CreateAttribute(_prefix, _name, _ns);
          xat.Value = _value;

          // Remove old attribute at insert new, to avoid not-well-formed error
          // due to mixing namespaces
          parent.Attributes.Remove((XmlAttribute) _matchNode);
          parent.Attributes.Append(xat);
          break;

        case XmlNodeType.Text:
        case XmlNodeType.CDATA:
        case XmlNodeType.Comment:
          ((XmlCharacterData) _matchNode).Data = _value;
          // Character data is changed in place, so the same node stays the current position.
          currentPosition = _matchNode;
          break;

        case XmlNodeType.ProcessingInstruction:
          // A new target name needs a new node, since a processing instruction's target is fixed
          // once created.
          if (_name != null)
          {
            if (_value == null)
              _value = ((XmlProcessingInstruction) _matchNode).Data;

            XmlNode xni = parent.OwnerDocument.CreateProcessingInstruction(_name, _value);
            parent.ReplaceChild(xni, _matchNode);
            currentPosition = xni;
          }
          else
          {
            ((XmlProcessingInstruction) _matchNode).Data = _value;
            currentPosition = _matchNode;
          }
          break;

        case XmlNodeType.EntityReference:
          // The entity reference is recreated by name only; nothing else from the change applies
          // to it.
          XmlNode xn = parent.OwnerDocument.CreateEntityReference(_name);
          parent.ReplaceChild(xn, _matchNode);
          currentPosition = xn;
          break;

        case XmlNodeType.XmlDeclaration:
          XmlDeclaration xd = (XmlDeclaration) _matchNode;
          // Encoding and standalone are cleared first so that the inner text alone sets the
          // declaration's content.
          xd.Encoding = null;
          xd.Standalone = null;
          xd.InnerText = _value;
          break;

        case XmlNodeType.DocumentType:
          // For a document type, the namespace slot carries the system id and the prefix slot the
          // public id; an empty string clears that id, while null keeps the current one.
          if (_name == null)
            _name = ((XmlDocumentType) _matchNode).LocalName;

          if (_ns == null)
            _ns = ((XmlDocumentType) _matchNode).SystemId;
          else if (_ns == String.Empty)
            _ns = null;

          if (_prefix == null)
            _prefix = ((XmlDocumentType) _matchNode).PublicId;
          else if (_prefix == String.Empty)
            _prefix = null;

          if (_value == null)
            _value = ((XmlDocumentType) _matchNode).InternalSubset;

          XmlDocumentType xdt = _matchNode.OwnerDocument.CreateDocumentType(_name, _prefix, _ns, _value);
          // The matched node's own parent is used here because a document type sits under the
          // document, not under the given parent.
          _matchNode.ParentNode.ReplaceChild(xdt, _matchNode);
          break;
      }
    }
  }
}

/*
 * Represents one folder of the connection tree. It holds its menu list, the Type of its nodes, a
 * loader method, three event-handler methods and a link to a parent item. TreeMenuItem.GetOrder
 * returns that parent, so callers holding a TreeMenuItem get the parent, while code typed as
 * MenuItemBase still gets the weight. TryLoadConnections sets the parent link through SetParent
 * after construction, and FindMenuItem follows it two levels up.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcxml
{
  public class TreeMenuItem : MenuItemBase
  {
    // Store the 'parent' (i.e: a mutated folder) parent
              TreeMenuItem               objectParent=null;

    public readonly       MethodInfo LoadMethod;

    // The object types available to this node
    public readonly       Type NodeType;

    /// <summary>
    /// The initial empty list is replaced by the constructor argument, which may be null.
    /// </summary>
    public readonly       System.Collections.ArrayList Children=new System.Collections.ArrayList();

    // Some handlers this folder may need
    public        MethodInfo NodeClickHandler=null,
                        DragDropHandler=null,
                        LabelEditHandler=null;

    /// <summary>
    /// Same as the other constructor but also sets the parent link; the loader always uses the
    /// other overload and sets parents later through SetParent.
    /// </summary>
    public TreeMenuItem( XmlNode node, string key, int order, ArrayList children, TreeMenuItem parent, Type nodeType, MethodInfo loadMethod, 
               MethodInfo dragDropHandler, MethodInfo labelEditHandler, MethodInfo nodeClickHandler ) : base(node, key, order)
    {
               Children=children;
               objectParent=parent;
               LoadMethod=loadMethod;
               NodeType=nodeType;
               DragDropHandler = dragDropHandler;
               LabelEditHandler = labelEditHandler;
               NodeClickHandler = nodeClickHandler;
    }
    
    // helper for folders run from configuration files
    public TreeMenuItem( XmlNode node, string key, int order, ArrayList children, Type nodeType, 
                      MethodInfo loadMethod, MethodInfo dragDropHandler, MethodInfo labelEditHandler, MethodInfo nodeClickHandler) 
                      : base(node, key, order)
    {
               Children=children;
               objectParent=null;
               LoadMethod=loadMethod;
               NodeType=nodeType;
               DragDropHandler = dragDropHandler;
               LabelEditHandler = labelEditHandler;
               NodeClickHandler = nodeClickHandler;
    }

    /// <summary>
    /// Hides MenuItemBase.GetOrder by return type; sorting through OrderComparer still reads the
    /// weight.
    /// </summary>
    [ System.Runtime.CompilerServices.SpecialName()]
    public new TreeMenuItem GetOrder() { return objectParent; }
    /// <summary>
    /// Overwrites the link; passing null detaches the item from any parent.
    /// </summary>
    [ System.Runtime.CompilerServices.SpecialName()]
    public void SetParent( TreeMenuItem parent) { objectParent = parent; }
  }
}

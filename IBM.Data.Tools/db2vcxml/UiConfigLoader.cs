/*
 * Builds the add-in's data-connection tree and its menus from an XML user-interface document, and
 * registers plug-in assemblies. TryLoadCurrentAssembly is the entry point: it registers the
 * calling assembly, then TryLoadAssemblies, then TryLoadConnections. TryLoadConnections creates
 * one TreeMenuItem per folder element. TryLoadTreeMenuItem turns each folder's menu elements into
 * ToolbarItem lists through TryLoadMenuList and TryLoadToolbarItem. Handler methods and node types
 * are resolved from attribute strings through MethodResolver. Results go into the static
 * RootMenuItems and HandlersById tables, which FindMenuItem and other callers read.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
namespace IBM.Data.Tools.db2vcxml
{
  /// <summary>
  /// All loaded state lives in static fields, so every instance shares it and repeated loads add to
  /// the same collections.
  /// </summary>
  public class UiConfigLoader
  {
    /// <summary>
    /// Maps the ID attribute of each assembly element, plus the key UserUIElem.current, to its
    /// PluginHandler; Hashtable.Add throws on a key already present.
    /// </summary>
    public static System.Collections.Hashtable HandlersById = new System.Collections.Hashtable();
    public static System.Collections.Hashtable HandlerCache = new System.Collections.Hashtable();

    /// <summary>
    /// Holds every TreeMenuItem built by TryLoadConnections, from all three folder levels, sorted
    /// by weight; it is never cleared, so a second load appends.
    /// </summary>
    public static System.Collections.ArrayList RootMenuItems = new System.Collections.ArrayList();

    private static Db2Utility.TraceLogger ClsRc = new Db2Utility.TraceLogger();
    private static Db2Utility.TraceLogger ClsRc2 = new Db2Utility.TraceLogger();
    private static Db2Utility.TraceLogger ClsRc3 = new Db2Utility.TraceLogger();
    /// <summary>
    /// XPath built from UserUIElem and ObjectType member names: it selects the Folder elements
    /// directly inside a second-level Folder whose type attribute equals ObjectType.CONNECTION.
    /// </summary>
    public string ConnectionsPath = "/" + UserUIElem.UserUI.ToString() + "/" + UserUIElem.DataConnections.ToString() + "/" + 
                                        UserUIElem.Folder.ToString() + "/" + UserUIElem.Folder.ToString() + "[@type=\"" + ObjectType.CONNECTION.ToString() + "\"]/" + 
                                        UserUIElem.Folder.ToString();

    
    
    #region Ctor
    // constructor
		public UiConfigLoader()
		{
    }

    /// <summary>
    /// Turns each menu element into a ToolbarItem. Its own menu children become that item's
    /// sub-items, one level deep. The sub-items and the returned list are both sorted by weight.
    /// Returns false if anything throws, and items may then be partly filled.
    /// </summary>
    public bool TryLoadMenuList( XmlNodeList menuNodes, out ArrayList items )
    {
      bool returnValue = false;
      items = new ArrayList();

      if( menuNodes == null )
      {
        // do nothing
      }
      else
      {
        try
        {
          foreach( XmlNode itor in menuNodes )
          {
            {
              string strXPath = UserUIElem.menu.ToString();
              XmlNodeList subMenus = itor.SelectNodes( strXPath );
              ToolbarItem folderobj = null, objArrayHolder = null;

              // The boolean result is ignored: a separator returns false but still sets an item,
              // so it is kept, while an element without an ID yields null and is skipped.
              TryLoadToolbarItem(itor, out objArrayHolder);
              if (objArrayHolder == null) continue;

              // Add a collection to hold the objects to become children of this obj


              objArrayHolder.SetSubItems(new ArrayList());

              foreach ( XmlNode eachNode in subMenus )
              {
                {
                  TryLoadToolbarItem( eachNode, out folderobj );
                  if( folderobj == null ) continue;
                  // Sub-items get a null list, so nesting stops at two levels however deep the XML
                  // goes.
                  folderobj.SetSubItems( null );	// no child nodes (we're in enum)
                  objArrayHolder.GetOrder().Add( folderobj );
                }
              }
              // ToolbarItem.GetOrder hides the base method and returns the sub-item list, not the
              // weight.
              if( objArrayHolder.GetOrder() != null && objArrayHolder.GetOrder().Count > 0)
              {
                objArrayHolder.GetOrder().Sort(new ReverseComparer(new OrderComparer()));
              }
              items.Add(objArrayHolder);
            }
          }
          if( items != null && items.Count > 0 )
          {
            // The comparer casts to MenuItemBase, so it calls the base GetOrder and compares the
            // weight even for ToolbarItem.
            items.Sort(new ReverseComparer(new OrderComparer()));
          }
          returnValue = true;

        } // end try
        catch( Exception )
        {
          returnValue = false;
        }
      }

      return returnValue;
    }


    /// <summary>
    /// Builds a ToolbarItem from the weight, ID, action and enableMenu attributes. It returns true
    /// only for a non-separator element with an ID. Method names that fail to resolve leave the
    /// matching MethodInfo null.
    /// </summary>
    public bool TryLoadToolbarItem( XmlNode node, out ToolbarItem item )
    {
      bool ok = false;
      item = null;
      string id = null;
      int weight = 0;
      try
      {
        string wt;
        // A missing weight means 0; a non-numeric one makes Convert.ToInt32 throw, and the catch
        // turns that into false with item left null.
        if( XmlSettingsHelper.TryGetAttributeValue( node, UserUIElem.weight.ToString(), out  wt ) )
          weight = Convert.ToInt32(wt);

        if( XmlSettingsHelper.TryGetAttributeValue( node, UserUIElem.ID.ToString(), out  id ) )
        {
          // A separator gets an item with no methods, but the result stays false.
          if( string.Compare(id,UserUIElem.seperator.ToString()) == 0 )
          {
            item = new ToolbarItem( node, id, weight, null, null );
            return ok;
          }

          string action;
          MethodInfo exec_method = null;
          if( XmlSettingsHelper.TryGetAttributeValue( node, UserUIElem.action.ToString(), out  action ) )
            MethodResolver.TryGetMethod( action, out exec_method );

          string enable_method_str;
          MethodInfo enable_method = null;
          if( XmlSettingsHelper.TryGetAttributeValue( node, UserUIElem.enableMenu.ToString(), out  enable_method_str ) )
            MethodResolver.TryGetMethod( enable_method_str, out enable_method );

          item = new ToolbarItem( node, id, weight, exec_method, enable_method );
          ok = true;
        }
      }
      catch
      {
        ok = false;
      }

      return ok;
    }

    /// <summary>
    /// Recurses depth-first through every descendant and calls ShouldSkipNode on a null node or a
    /// leaf; its result is not used, so all children are always visited.
    /// </summary>
    public void VisitNodes( XmlNode node )
    {
    	if( node == null )
      {
        ShouldSkipNode( node );
        return;
      }
      
    	if( node.ChildNodes == null )
      {
        ShouldSkipNode( node );
        return;
      }
        if (node.ChildNodes.Count == 0)
        {
          ShouldSkipNode( node );
          return;
        }

        foreach( XmlNode itor  in node.ChildNodes )
        {
          VisitNodes( itor);
        }

      return;
    }


    /// <summary>
    /// Looks for the key on each root item, then on its parent, then on that parent's parent
    /// (TreeMenuItem.GetOrder returns the parent), so matches are found at most two links up.
    /// </summary>
    public static TreeMenuItem FindMenuItem( string key )
    {
      foreach (TreeMenuItem itor in UiConfigLoader.RootMenuItems)
      {
        // string.Compare with two arguments compares by culture; items with an empty key never
        // match.
        if (StringUtils.HasText(itor.Key) && string.Compare(itor.Key, key) == 0)
        {
          return itor;
        }

        TreeMenuItem parent = itor.GetOrder();
        if (parent == null) continue;
        if (StringUtils.HasText(parent.Key) && string.Compare(parent.Key, key) == 0)
        {
          return parent;
        }

        TreeMenuItem grandParent = parent.GetOrder();
        if (grandParent == null) continue;
        if (StringUtils.HasText(grandParent.Key) && string.Compare(grandParent.Key, key) == 0)
        {
          return grandParent;
        }
      }
      return null;
    }

    /// <summary>
    /// Fills RootMenuItems in three passes over the document: first-level folders, second-level
    /// folders, then each connection folder. The connection folder is linked to its child folders
    /// and they to their own sub-folders. Any exception gives false and leaves the items already
    /// added in RootMenuItems.
    /// </summary>
    public bool TryLoadConnections( XmlDocument doc )
    {
      bool returnValue = false;

      try
      {
        // (1) Init the first level folders
        string strXPath = "/" + UserUIElem.UserUI.ToString() + "/" + UserUIElem.DataConnections.ToString() + "/" + UserUIElem.Folder.ToString();
        XmlNodeList nodes = doc.SelectNodes( strXPath );

        TreeMenuItem folderobj, wrapper;
        foreach( XmlNode itor in nodes )
        {
          wrapper = null;
          TryLoadTreeMenuItem( itor, out wrapper);
          // Null items, from folders without an ID, are skipped.
          if( wrapper != null ) RootMenuItems.Add(wrapper);
        }
        // (2) Init the second level folders
        strXPath= "/" + UserUIElem.UserUI.ToString() + "/" + UserUIElem.DataConnections.ToString() + 
                                                    "/" + UserUIElem.Folder.ToString() + "/" + UserUIElem.Folder.ToString();
        nodes = doc.SelectNodes( strXPath );
        foreach( XmlNode itor in nodes )
        {
          folderobj = null;
          TryLoadTreeMenuItem( itor, out folderobj );
          if( folderobj != null ) RootMenuItems.Add(folderobj);
        }
        
        // (3) Init the folders below the connection folders
        strXPath = ConnectionsPath;
        nodes = doc.SelectNodes( strXPath );
        foreach( XmlNode itor in nodes )
        {
          // The folder variables carry over between iterations: subFolder keeps the last
          // sub-folder loaded and childFolder the last child folder.
          XmlNodeList childFolders = itor.SelectNodes( UserUIElem.Folder.ToString());
          TreeMenuItem connectionFolder = null, childFolder = null;

          foreach( XmlNode eachNode in childFolders )
          {
            TreeMenuItem subFolder = null;
            
            XmlNodeList subMenus = eachNode.SelectNodes( UserUIElem.Folder.ToString() );
            foreach( XmlNode subMenuNode in subMenus )
            {
                TryLoadTreeMenuItem( subMenuNode, out subFolder );
                if( subFolder != null ) subFolder.SetParent( null );
            }
            TryLoadTreeMenuItem(eachNode, out childFolder);
            // Example: a child folder with sub-folders A then B gets B as its parent, and null if
            // it has none.
            if( childFolder != null ) childFolder.SetParent( subFolder );
          }
          TryLoadTreeMenuItem(itor, out connectionFolder);
          // The connection folder's parent becomes the last child folder processed, so
          // FindMenuItem can reach that child and its chosen sub-folder from here.
          connectionFolder.SetParent( childFolder );
          RootMenuItems.Add( connectionFolder );
          }
        if (RootMenuItems != null && RootMenuItems.Count > 0)
          RootMenuItems.Sort( new ReverseComparer(new OrderComparer()));
        // OK
        returnValue = true;
      }
      catch( Exception )
      {
        returnValue = false;
      }
      return returnValue;
    }

    /// <summary>
    /// Builds a TreeMenuItem from a folder element. It reads the child menus, the loadMethod,
    /// dragDropHandler, labelEditHandler and nodeClickHandler methods, the treeNodeObject type and
    /// the weight. It returns true even when the ID is missing, and then the item is null.
    /// </summary>
    public bool TryLoadTreeMenuItem( XmlNode node, out TreeMenuItem item )
    {
      bool returnValue = false;
      item = null;
      try
      {
        if( node == null ) return returnValue;

        ArrayList childNodes = new ArrayList();

        {
          string strXPath = UserUIElem.menu.ToString();
          XmlNodeList lNode = node.SelectNodes( strXPath );
          // With no menu elements, Children stays an empty list instead of null.
          if( lNode != null && lNode.Count != 0 )
            TryLoadMenuList( lNode, out childNodes );
        }

        string str;
        MethodInfo loader_method = null;
        {
          string strXPath = UserUIElem.loadMethod.ToString();
          string loader;
          if( XmlSettingsHelper.TryGetAttributeValue( node, strXPath, out loader ) )
            MethodResolver.TryGetMethod( loader, out loader_method );
        }

        Type childType = null;
        {
          string strXPath = UserUIElem.treeNodeObject.ToString();
          if( XmlSettingsHelper.TryGetAttributeValue( node, strXPath, out str ) )
            MethodResolver.TryGetType( str, out childType );
        }

        string id = null;
        int weight = 0;

        string wt;
        if( XmlSettingsHelper.TryGetAttributeValue( node, UserUIElem.weight.ToString(), out  wt ) )
          weight = Convert.ToInt32(wt);

        MethodInfo dragDrop = null;
        {
          string strXPath = UserUIElem.dragDropHandler.ToString();
          if( XmlSettingsHelper.TryGetAttributeValue( node, strXPath, out str ) )
            MethodResolver.TryGetMethod( str, out dragDrop );
        }

        MethodInfo labeleditDrop = null;
        {
          string strXPath = UserUIElem.labelEditHandler.ToString();
          if( XmlSettingsHelper.TryGetAttributeValue( node, strXPath, out str ) )
            MethodResolver.TryGetMethod( str, out labeleditDrop );
        }

        MethodInfo constructor = null;
        {
          string strXPath = UserUIElem.nodeClickHandler.ToString();
          // The nodeClickHandler method is held in constructor and passed as the last argument,
          // which the TreeMenuItem constructor stores as NodeClickHandler.
          if( XmlSettingsHelper.TryGetAttributeValue( node, strXPath, out str ) )
            MethodResolver.TryGetMethod( str, out constructor );
        }

        if (XmlSettingsHelper.TryGetAttributeValue(node, UserUIElem.ID.ToString(), out id))
        {
          item = new TreeMenuItem( node, id, weight, childNodes, childType, loader_method, dragDrop, labeleditDrop, constructor );
        }

        returnValue = true;
      }
      catch
      {
        returnValue = false;
      }

      return returnValue;
    }


    public bool ShouldSkipNode(XmlNode node)
    {
      return false;
    }

    /// <summary>
    /// Loads each assemblyName element under DataConnections and registers a PluginHandler for it
    /// under its ID. It then fills in the handler's init and validate methods. The first exception
    /// stops the loop and returns false, and handlers already added stay registered.
    /// </summary>
    public bool TryLoadAssemblies( XmlDocument doc )
    {
      bool returnValue = false;
      if( doc == null ) return returnValue;
      try
      {
        string strXPath= "/" + UserUIElem.UserUI.ToString() + "/" + UserUIElem.DataConnections.ToString() + 
                                                              "/" + UserUIElem.assemblyName.ToString();
        Assembly assm = null;
        XmlNodeList dllnames = doc.SelectNodes(strXPath);

        foreach( XmlNode itor in dllnames )
        {
          // A missing name attribute makes the indexer return null, so .Value throws, which the
          // catch turns into false.
          string name = itor.Attributes[UserUIElem.name.ToString()].Value;

          if( name == null       ) continue;
          if( name.Length == 0 ) continue;
          // The name's form picks the path. "!x.dll" has an empty first part and maps to the DB2
          // install path + @"\bin\x.dll". "dir\!x.dll" splits in two and joins to
          // "dir\x.dll". Any other form leaves strPath null.
          string[] strParts = name.Split('!');
          string strPath = null;
          if( null == strParts[0] || strParts[0].Length == 0 )
          {
            strPath = Db2Utility.Db2PathLocator.GetInstallPath() + @"\bin\" + name.Substring( 1, name.Length - 1 );
          }
          else
          {
            if (strParts.Length == 2)
            {
              strPath = strParts[0] + strParts[1];
            }
          }

          // The assembly is loaded before the ID check, so an element without an ID still loads
          // its assembly but registers nothing.
          if( null == strPath ) continue;
          assm = Assembly.LoadFrom(strPath);
          if( null == assm ) continue;

          string handlerId;
          if( !XmlSettingsHelper.TryGetAttributeValue(itor, UserUIElem.ID.ToString(), out  handlerId) ) continue;

          MethodInfo init = null;
          MethodInfo validate = null;
          PluginHandler handler = new PluginHandler( assm, init, validate );
          // The handler is registered before its methods are set; the setters below change this
          // same object. A duplicate ID throws here.
          HandlersById.Add( handlerId, handler );

          string callString;

          //------- Init method (to run this assm),
          if( XmlSettingsHelper.TryGetAttributeValue(itor, UserUIElem.initMethod.ToString(), out  callString) )
          {
            if( MethodResolver.TryGetMethod(callString, out  init) )
              handler.SetInitMethod( init );
          }

          //------- Validator
          if( XmlSettingsHelper.TryGetAttributeValue(itor, UserUIElem.validate.ToString(), out  callString) )
          {
            if( MethodResolver.TryGetMethod(callString, out  validate) )
            {
              handler.SetValidateMethod( validate );
            }
          }
          
        } // end foreach

        returnValue = true;
      }
      catch
      {
        returnValue = false;
      }

      return returnValue;
    }

    /// <summary>
    /// Registers the calling assembly under UserUIElem.current, then loads the configured
    /// assemblies, then the connection tree. It returns false as soon as one step fails.
    /// </summary>
    public bool TryLoadCurrentAssembly( XmlDocument doc )
    {
      bool returnValue = false;
      if( doc == null ) return returnValue;

      // GetCallingAssembly gives the assembly whose code called this method.
      Assembly currentAssm = Assembly.GetCallingAssembly();
      if( null == currentAssm ) return returnValue;
      {
        PluginHandler curId = new PluginHandler( currentAssm, null, null );
        // A second call finds the existing key, because HandlersById is static, and returns
        // false.
        try
        {
          HandlersById.Add( UserUIElem.current.ToString(), curId );
        }
        catch( ArgumentException )
        {
          return returnValue;
        }
      }

      if( ! TryLoadAssemblies(doc) ) return returnValue;
      returnValue = this.TryLoadConnections( doc );

      return returnValue;
    }
    #endregion Ctor
  }
  /// <summary>
  /// Recursively creates a walker for every descendant node and performs no other work.
  /// </summary>
  public class NodeTreeWalker {
    private System.Xml.XmlNode node;
    public NodeTreeWalker( System.Xml.XmlNode node ) {this.node = node;}

    public void WalkChildren()
    {
      if( node == null ) return;
      if( node.ChildNodes == null ) return;
      if( node.ChildNodes.Count == 0 ) return;

      foreach( XmlNode child  in node.ChildNodes )
      {
        NodeTreeWalker addIn = new NodeTreeWalker(child);
        addIn.WalkChildren();
      }
    }
  }
  /// <summary>
  /// Shared base of menu and tree items: Order holds the weight attribute, Key the ID attribute and
  /// Node the source element.
  /// </summary>
  public class MenuItemBase
  {
    public readonly XmlNode Node;
    public readonly int Order;
    public readonly string Key;
    public MenuItemBase( XmlNode node, string key, int order ) { Node=node; Order=order; Key=key; }
    public int GetOrder() { return Order; }
  }
  // This Comparer is required to sort the menu items. We make the assumption that
  // the user will provide unique 'orders'. If we're to take responsibility, 
  //  we'll have to implement a string-based comparer of the IDs, which would
  //  be undesirable.
  public class OrderComparer : System.Collections.IComparer
  {
    /// <summary>
    /// Ties compare as 0, so items with equal weights sort in no guaranteed order.
    /// </summary>
    public int Compare( object x, object y) { return ((MenuItemBase)x).GetOrder().CompareTo( ((MenuItemBase)y).GetOrder()); }
  }

  /// <summary>
  /// A menu entry whose action and enable methods are resolved by reflection. Its sub-item list is
  /// null until SetSubItems is called.
  /// </summary>
  public class ToolbarItem : MenuItemBase
  {
    public readonly MethodInfo ActionMethod;
    public readonly MethodInfo EnableMethod;
    private ArrayList subItems = null;
    
    public ToolbarItem( XmlNode node, string key, int order, MethodInfo actionMethod, MethodInfo enableMethod )
          : base(node, key, order)
    {
      ActionMethod = actionMethod;
      EnableMethod = enableMethod;
    }
    
    /// <summary>
    /// Hides the base GetOrder: only a reference typed as ToolbarItem returns this list.
    /// </summary>
    public new ArrayList GetOrder() { return subItems; }
    public void SetSubItems( ArrayList items ) { subItems = items; }
  }

  /// <summary>
  /// Pairs a loaded assembly with its optional init and validate methods. Both methods start null
  /// and are set after registration.
  /// </summary>
  public class PluginHandler
  {
    private MethodInfo validateMethod;
    private MethodInfo initMethod;
    private System.Reflection.Assembly assembly;
    
    public PluginHandler( System.Reflection.Assembly assembly,
                         MethodInfo initMethod,
                         MethodInfo validateMethod )
    {
      this.validateMethod = validateMethod;
      this.initMethod = initMethod;
      this.assembly = assembly;
    }
    
    public MethodInfo GetValidateMethod() { return validateMethod; }
    public void SetValidateMethod( MethodInfo method ) { validateMethod = method; }
    
    public MethodInfo GetInitMethod() { return initMethod; }
    public void SetInitMethod( MethodInfo method ) { initMethod = method; }
    
    public System.Reflection.Assembly GetAssembly() { return assembly; }
    
  }
}

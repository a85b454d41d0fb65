using System;
using System.Collections;
using System.Xml;
using System.Reflection;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>UserUIUtil</c> implements all operation on a UserUI
    /// xml structure. 
    /// </summary>
    public class UserUIUtil
    {
        /// <summary>
        /// Keyed by the assembly ID attribute; Hashtable.Add throws on a duplicate key, so each ID
        /// may appear once per process.
        /// </summary>
        public static Hashtable assemblyList = new Hashtable();
        public static Hashtable menuMethodsList = new Hashtable();
        /// <summary>
        /// Static and never cleared, so calling setAllFolderInfo twice appends every folder again.
        /// </summary>
        public static ArrayList folderList = new ArrayList();
        /// <summary>
        /// Selects folders three levels under DataConnections whose middle parent has the
        /// connection type attribute; setAllFolderInfo walks two more levels below each match.
        /// </summary>
        public string commonXpath = "/" + UserUIElem.UserUI + "/"
                                          + UserUIElem.DataConnections + "/"
                                          + UserUIElem.Folder    + "/"
                                          + UserUIElem.Folder    + "[@type=\"" + ObjectType.CONNECTION +"\"]/"
                               + UserUIElem.Folder;

        private static CTrace traceMethodX = new CTrace();
        private static CTrace traceTimeout = new CTrace();
        private static CTrace tracePlatformName = new CTrace();

        /// <summary>
        /// The method <c>initializeMenuStructure</c> creates an <c>ArrayList</c>
        /// which stores the <c>ObjectMenu</c> types.
        /// </summary>
        /// <param name="menuNodeList">
        /// The xml structure representation of the menu.
        /// </param>
        /// <param name="menuList">
        /// The populated ArrayList.
        /// </param>
        /// <returns>
        /// Returns true if the menuList was created successfully otherwise false
        /// </returns>
        /// <see cref="ObjectMenu"/>
        /// <seealso cref="ArrayList"/>
        public bool initializeMenuStructure(XmlNodeList menuNodeList,
                                            out ArrayList menuList)
        {
            // Returns true even when some nodes produced no menu; only a thrown exception or a
            // null list yields false.
            bool retval = false; 
            menuList = new ArrayList();
            if (menuNodeList == null)
            {
                return retval;
            }

            try
            {
                foreach (XmlNode node in menuNodeList)
                {
                    // Sub menus are direct child menu elements of each top level menu node; deeper
                    // nesting is not read.
                    string pathAttrStr = UserUIElem.menu.ToString();
                    XmlNodeList nodeList = node.SelectNodes(pathAttrStr);
                    ObjectMenu menu = null, tMenu = null;
                    setMenuInfo(node, out tMenu);

                    // A null tMenu means the node had no ID attribute, so it is skipped rather
                    // than added.
                    if (tMenu != null)
                    {
                        /* Initialize all sub menu if any exists. */
                        tMenu.SubMenu = new ArrayList();

                        foreach (XmlNode subMenuNode in nodeList)
                        {   
                            // A child without an ID, or with a non-numeric weight, leaves menu
                            // null and is skipped.
                            setMenuInfo(subMenuNode, out menu);
                            if (menu == null) continue;
                            menu.SubMenu = null;
                            tMenu.SubMenu.Add(menu);
                        }

                        if ((tMenu.SubMenu != null) && (tMenu.SubMenu.Count != 0))
                        {
                            // The reversing wrapper sorts heaviest first, so weight 10 shows above
                            // weight 5.
                            tMenu.SubMenu.Sort(new ReversingComparer(new ObjectBaseWeightComparer()));
                        } 
                        
                        menuList.Add(tMenu);
                    }
                }

                if ((menuList != null) && (menuList.Count != 0))
                {
                    menuList.Sort(new ReversingComparer(new ObjectBaseWeightComparer()));
                }
            
                retval = true;
            }
            catch (Exception e)
            {
                retval = false;
            }
          
            return retval;
        }

        /// <summary>
        /// This method <c>setMenuInfo</c> creates a <c>ObjectMenu</c> type
        /// and returns it to the caller.
        /// </summary>
        /// <param name="menuNode">
        /// An xml node representing a UserUI.xml menu element
        /// </param> 
        /// <returns>
        /// If retruns true otherwise false
        /// </returns>
        /// <seealso cref="ObjectMenu"/>

        public bool setMenuInfo(XmlNode menuNode, out ObjectMenu menu)
        {
            // Separators get a menu object but still return false, so callers must test the out
            // value, not the return value.
            bool retval = false; 
            menu = null;
            string id = null, strVal = null;
            int weight = 0;

            try
            {
                if (XmlUtil.getAttribute(menuNode, UserUIElem.weight.ToString(), out strVal))
                {
                    // Convert.ToInt32 throws on non-numeric text, which is caught below and leaves
                    // menu null.
                    weight = Convert.ToInt32(strVal);
                }
                else
                {
                    weight = 0;
                }

                if (XmlUtil.getAttribute(menuNode, UserUIElem.ID.ToString(), out id))
                {
                    // Case-sensitive comparison, so only the exact separator spelling is
                    // recognised.
                    if (String.Compare(id, UserUIElem.seperator.ToString(), false) == 0)
                    {
                        menu = new ObjectMenu(menuNode, id, weight, null, null);
                    }
                    else
                    {
                        MethodInfo actionMethod = null, enableMenuMethod = null;
                        string actionName = null;

                        if (XmlUtil.getAttribute(menuNode, UserUIElem.action.ToString(),
                                                 out actionName))
                        {
                            ReflectionUtil.GetMethodInfo(actionName, out actionMethod);
                        }

                        string enableMenuName = null;
                        if (XmlUtil.getAttribute(menuNode, UserUIElem.enableMenu.ToString(),
                                                 out enableMenuName))
                        {
                            ReflectionUtil.GetMethodInfo(enableMenuName, out enableMenuMethod);
                        }

                        // A missing or unresolved action or enableMenu leaves the matching
                        // MethodInfo null.
                        menu = new ObjectMenu(menuNode, id, weight, actionMethod, enableMenuMethod);
                        retval = true;                       
                    }
                }
            }
            catch
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// The method <c>initMenuStructure</c> walks every menu node in the
        /// UserUI.Menus.Menu tree and calls <c>setIDToMethodInfo</c> on each
        /// final menu item. This is a recursive method.
        /// </summary>
        /// <param name="menu">
        /// an xml node representing a menu node in the UserUI.Menus.Menu tree
        /// </param>

        public void initMenuStructure(XmlNode menu)
        {
            // A null node also reaches setIDToMethodInfo, so that method must accept null.
            if ((menu == null) ||
                (menu.ChildNodes == null ) ||
                (menu.ChildNodes.Count == 0))
            {
                /* reached the final menu Item */
                setIDToMethodInfo(menu);
                return;
            }

            /* Menu is a container */
            foreach (XmlNode node in menu.ChildNodes)
            {
                initMenuStructure(node);
            }
        }

        /// <summary>
        /// The method <c>getObjectFolderFromID</c> returns the ObjectFolder object matching
        /// the factory ID passed in.
        /// </summary>
        /// <param name="ID">
        /// ID of the factory that produced the ObjectFolder
        /// </param>
        /// <returns> a reference to the ObjectFolder that was produced by the factory or null
        /// if it does not exists</returns>
        /// <seealso cref="ObjectFolder"/>
        public static ObjectFolder getObjectFolderFromID(string ID)
        {
            ObjectFolder folder = null;
            // An invalid ID does not return early; the loop still runs, and the comparisons below
            // skip entries whose own ID is invalid.
            if (StringUtil.bIsStringValid(ID) == false)
            {
                folder = null;
            }

            // Checks each entry and at most two SubFolder links below it; the first match in list
            // order wins.
            foreach (ObjectFolder f in folderList)
            {
                /* level 1 folders */
                if (StringUtil.bIsStringValid(f.ID) && (String.Compare(f.ID, ID) == 0))
                {
                    folder = f;
                    break;
                }

                /* level 2 folders */
                ObjectFolder subFolder = f.SubFolder;
                if (subFolder != null)
                {
                    if (StringUtil.bIsStringValid(subFolder.ID) && (String.Compare(subFolder.ID, ID) == 0))
                    {
                        folder = subFolder;
                        break;
                    }

                    /* level 3 folders */
                    ObjectFolder subsubFolder = subFolder.SubFolder;
                    if (subsubFolder != null)
                    {
                        if (StringUtil.bIsStringValid(subsubFolder.ID) && (String.Compare(subsubFolder.ID, ID) == 0))
                        {
                            folder = subsubFolder;
                            break;
                        }
                    }
                }
            }

            return folder;
        }

        /// <summary>
        /// The method <c>setAllFolderInfo</c> populates all the information
        /// regarding all the folders in UserUI.DataConnections.Folder
        /// </summary>
        /// <param name="dom">
        /// populated UserUI xml structure
        /// </param>
        /// <see cref="ObjectFolder"/>
        public bool setAllFolderInfo(XmlDocument dom)
        {
            bool retval = false;      

            try
            {
                /* Initialize all level 1 folders */
                string xpathStr = "/" + UserUIElem.UserUI + "/"
                                      + UserUIElem.DataConnections + "/"
                                      + UserUIElem.Folder; 
                // Each pass adds to the static folderList, so folders matched by more than one
                // pass appear more than once.
                XmlNodeList folderNode = dom.SelectNodes(xpathStr);
                foreach (XmlNode potentialFolderNode in folderNode)
                {
                    ObjectFolder region = null;
                    setFolderInfo(potentialFolderNode, out region);
                    // setFolderInfo leaves region null when the node has no ID, and that null is
                    // skipped.
                    if (region != null) folderList.Add(region);
                }

                /* Initialize all level 2 folders */
                xpathStr = "/" + UserUIElem.UserUI + "/"
                               + UserUIElem.DataConnections + "/"
                               + UserUIElem.Folder    + "/"
                               + UserUIElem.Folder;
                folderNode = dom.SelectNodes(xpathStr);
                foreach (XmlNode potentialFolderNode in folderNode)
                {
                    ObjectFolder region = null;
                    setFolderInfo(potentialFolderNode, out region);
                    if (region != null) folderList.Add(region);                    
                }

                /* Initialize all level 3 folders */
                folderNode = dom.SelectNodes(commonXpath);

                foreach (XmlNode potentialFolderNode in folderNode)
                {
                    string pathStr = UserUIElem.Folder.ToString();
                    XmlNodeList subFolderList = potentialFolderNode.SelectNodes(pathStr);
                    ObjectFolder tFolderObj = null, folderObj = null;

                    // SubFolder links only the last subfolder and the last grandchild, so every
                    // subfolder and grandchild also goes into folderList, where
                    // getObjectFolderFromID finds it by its ID.
                    foreach (XmlNode tFolder in subFolderList)
                    {
                        pathStr = UserUIElem.Folder.ToString();
                        XmlNodeList grandchildFolders = tFolder.SelectNodes(pathStr);
                        ObjectFolder tmpFolderObj = null;

                        foreach(XmlNode node in grandchildFolders)
                        {
                            setFolderInfo(node, out tmpFolderObj);
                            // A grandchild without an ID leaves tmpFolderObj null.
                            if (tmpFolderObj != null)
                            {
                                tmpFolderObj.SubFolder = null;
                                folderList.Add(tmpFolderObj);
                            }
                        }

                        setFolderInfo(tFolder, out tFolderObj);
                        if (tFolderObj != null)
                        {
                            tFolderObj.SubFolder = tmpFolderObj;
                            folderList.Add(tFolderObj);
                        }
                    }

                    setFolderInfo(potentialFolderNode, out folderObj);
                    // A connection-level folder without an ID leaves folderObj null and is skipped.
                    if (folderObj != null)
                    {
                        folderObj.SubFolder = tFolderObj;
                        folderList.Add(folderObj);
                    }
                }

                if ((folderList != null) && (folderList.Count != 0))
                {
                    // Sorted heaviest first.
                    folderList.Sort(new ReversingComparer(new ObjectBaseWeightComparer()));
                } 

                retval = true;
            }
            catch (Exception e)
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// The method <c>setFolderInfo</c> creates a <c>ObjectFolder</c> type
        /// and returns it to the caller.
        /// </summary>
        /// <param name="node">
        /// An xml node representing a UserUI.xml folder element
        /// </param> 
        /// <returns>
        /// If retruns true otherwise false
        /// </returns>
        /// <seealso cref="ObjectFolder"/>
        public bool setFolderInfo(XmlNode node, out ObjectFolder folder)
        {
            bool retval = false; 
            folder = null;

            try
            {
                if (node == null)
                {
                    return retval;
                }
                
                ArrayList menuArray = new ArrayList();
                string xpathStr = UserUIElem.menu.ToString();     
                XmlNodeList tNodeList = node.SelectNodes(xpathStr);
                // Menu parse failures are ignored here; menuArray is simply whatever
                // initializeMenuStructure managed to build.
                if ((tNodeList != null) && (tNodeList.Count != 0))
                {
                    initializeMenuStructure(tNodeList, out menuArray);
                }

                string strVal = null;
                MethodInfo loadMethod = null;
                if (XmlUtil.getAttribute(node, UserUIElem.loadMethod.ToString(), out strVal))
                {
                    ReflectionUtil.GetMethodInfo(strVal, out loadMethod);
                }

                Type treeNodeObject = null;
                if (XmlUtil.getAttribute(node, UserUIElem.treeNodeObject.ToString(), out strVal))
                {
                    ReflectionUtil.GetClassInfo(strVal, out treeNodeObject);
                }

                string folderId = null;
  
                int weight = 0;
                if (XmlUtil.getAttribute(node, UserUIElem.weight.ToString(), out strVal))
                {
                    weight = Convert.ToInt32(strVal);
                }
                else
                {
                    weight = 0;
                }

                string dragDropHandlerName = null;
                MethodInfo dragDropHandler = null;
                if (XmlUtil.getAttribute(node, UserUIElem.dragDropHandler.ToString(), out dragDropHandlerName))
                {
                    ReflectionUtil.GetMethodInfo(dragDropHandlerName, out dragDropHandler);
                }

                string labelEditHandlerName = null;
                MethodInfo labelEditHandler = null;
                if (XmlUtil.getAttribute(node, UserUIElem.labelEditHandler.ToString(), out labelEditHandlerName))
                {
                    ReflectionUtil.GetMethodInfo(labelEditHandlerName, out labelEditHandler);
                }

                string nodeClickHandlerName = null;
                MethodInfo nodeClickHandler = null;
                if (XmlUtil.getAttribute(node, UserUIElem.nodeClickHandler.ToString(), out nodeClickHandlerName))
                {
                    ReflectionUtil.GetMethodInfo(nodeClickHandlerName, out nodeClickHandler);
                }

                if (XmlUtil.getAttribute(node, UserUIElem.ID.ToString(), out folderId))
                {
                    folder = new ObjectFolder(node, folderId, weight, menuArray, treeNodeObject,
                                              loadMethod, dragDropHandler, labelEditHandler,
                                              nodeClickHandler);
                }

                // True even when no ID attribute was found and folder stays null.
                retval = true;

            }
            catch
            {
                retval = false;
            }

            return retval;
        }       

        /// <summary>
        /// This method <c>setIDToMethodInfo</c> is called for every final menu item
        /// and always returns false.
        /// </summary>
        /// <param name="menu">The xml menu structure for reference</param>
        public bool setIDToMethodInfo(XmlNode menu)
        {
            return false; 
        }

 
        /// <summary>
        /// The method <c>initAssemblies</c> populates all the assembly names in
        /// UserUI.DataConnections
        /// </summary>
        /// <param name="dom">populated UserUI xml structure</param>
        /// <see cref="AssemblyMethodsObject"/>
        public bool initAssemblies(XmlDocument dom)
        {
            bool retval = false;

            if (dom == null)
            {
                return retval;
            }

            try
            {
                string xpathStr = "/" + UserUIElem.UserUI + "/"
                                      + UserUIElem.DataConnections + "/"
                                      + UserUIElem.assemblyName;
                XmlNodeList nodeList = dom.SelectNodes(xpathStr);
                Assembly ass = null;
                foreach (XmlNode node in nodeList)
                {                    
                    // A node without a name attribute throws here, which ends processing of all
                    // later assemblies.
                    string assemblyName = node.Attributes[UserUIElem.name.ToString()].Value;

                    if ((assemblyName != null) && (assemblyName.Length != 0))
                    {
                        string assemblyFullPath = null;
                        string[] assemblyParse = assemblyName.Split('!');

                        // A leading '!' means a path relative to the bin folder under the DB2
                        // install path; e.g. "!ext.dll" loads <DB2 path>\bin\ext.dll.
                        if ((assemblyParse[0] == null) || (assemblyParse[0].Length == 0))
                        {
                            assemblyFullPath = CSystem.getDB2Path() + "\\bin\\" + assemblyName.Substring(1, assemblyName.Length-1); 
                        }
                        else if (assemblyParse.Length == 2)
                        {
                            // "dir\!ext.dll" splits to "dir\" and "ext.dll" and joins back without
                            // the marker; the prefix must end with its own separator.
                            assemblyFullPath = assemblyParse[0] + assemblyParse[1];
                        }

                        // With no '!' or more than one, the path stays null and the name is skipped.
                        if (assemblyFullPath == null) continue;
                        ass = Assembly.LoadFrom(assemblyFullPath);

                        if (ass != null)
                        {
                            string strVal = null;
                            MethodInfo validate = null, initMethod = null;

                            string assemblyId = null;               
                            if (XmlUtil.getAttribute(node, UserUIElem.ID.ToString(), out assemblyId))
                            {
                                // Stored before the handlers are resolved; the property setters
                                // below fill the same object, so the list entry sees them.
                                AssemblyMethodsObject methods = new AssemblyMethodsObject(ass, initMethod, validate);
                                assemblyList.Add(assemblyId, methods);

                                if (XmlUtil.getAttribute(node, UserUIElem.initMethod.ToString(), out strVal))
                                {
                                    if (ReflectionUtil.GetMethodInfo(strVal, out initMethod))
                                    {
                                        methods.initMethod = initMethod;
                                    }
                                }

                                if (XmlUtil.getAttribute(node, UserUIElem.validate.ToString(), out strVal))
                                {
                                    if (ReflectionUtil.GetMethodInfo(strVal, out validate))
                                    {
                                        methods.validate = validate;
                                    }
                                }


                            }
                        }
                    }
                }

                retval = true;
            }
            catch
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// This method <c>initializeUIStructure</c> is a helper method to call all the required
        /// methods to read the UserUI xml and translate all ID to access memory values
        /// </summary>
        /// <param name="dom">valid and populated xml structure</param>
        /// <returns>returns true if all the method succeeded otherwise false</returns>
        public bool initializeUIStructure(XmlDocument dom)
        {
            bool retval = false;

            if (dom == null)
            {
                return retval;
            }

            /* the default assembly object of the calling assembly */
            Assembly current = Assembly.GetCallingAssembly();
            if (current == null)
            {
                return retval;
            }

            /* insert the default calling assembly */
            AssemblyMethodsObject def = new AssemblyMethodsObject(current, null, null);
            // Registered before the configured assemblies, so a configured ID equal to this key
            // makes initAssemblies fail on the duplicate. A second call finds the key and returns
            // false.
            if (assemblyList.ContainsKey(UserUIElem.current.ToString()))
            {
                return retval;
            }
            assemblyList.Add(UserUIElem.current.ToString(), def);

            if (initAssemblies(dom) == false)
            {
                return retval;
            }

            retval = setAllFolderInfo(dom);

            return retval;
        }

    }
}

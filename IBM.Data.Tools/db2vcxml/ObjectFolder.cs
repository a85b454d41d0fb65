using System;
using System.Xml;
using System.Reflection;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>ObjectFolder</c> specifies the Object Folder structure for storing information
    /// regarding the folders
    /// </summary>
    public class ObjectFolder : ObjectBase
    {
        /// <summary>
        /// <c>menuList</c> stores the xml representation of the menu
        /// structrues in the UserUI.xml file
        /// </summary>
        public readonly ArrayList menuList = new ArrayList();
        /// <summary>
        /// <c>subFolder</c> stores an object folder if the folder has subfolders
        /// </summary>
        private ObjectFolder subFolder;
        /// <summary>
        /// <c>LoadMethod</c> stores the methodInfo object for loading
        /// this object when an extend type occurres
        /// </summary>
        public readonly MethodInfo LoadMethod;
        /// <summary>
        /// <c>treeNodeObject</c> stores the class object for creating a tree node.
        /// This is an extending point for creating folders.  
        /// </summary>
        public readonly Type treeNodeObject; 
        /// <summary>
        /// <c>dragDropHandler</c> stores the drag and drop handler method
        /// </summary>
        public MethodInfo dragDropHandler;
        /// <summary>
        /// <c>labelEditHandler</c> stores the label edit handler method
        /// </summary>
        public MethodInfo labelEditHandler;
        /// <summary>
        /// <c>nodeClickHandler</c> stores the node click handler method
        /// </summary>
        public MethodInfo nodeClickHandler;

        /// <summary>
        /// Constructor <c>ObjectFolder</c> instantiates the <c>ObjectFolder</c> parent object
        /// and stubs the menus and subfolders information.
        /// </summary>
        /// <c>menuList</c> is an ArrayList representation of the ObjectMenu types and
        /// is a 'has a' relationship.R 
        /// <param name="node">
        /// an xml node repesenting UserUI.(Folders/Menus).(Folder/Menu)
        /// </param>
        /// <param name="ID">
        /// ID of the factory (similiar to COM)
        /// </param>
        /// <param name="weight">
        /// the weight of the Object
        /// </param>
        public ObjectFolder(XmlNode node, string ID, int weight, ArrayList menuList,
                            ObjectFolder subFolder, Type treeNodeObject, 
                            MethodInfo loadMethod, MethodInfo dragDropHandler,
                            MethodInfo labelEditHandler, MethodInfo nodeClickHandler) :
                            base (node, ID, weight)
        {
            // Replaces the empty list from the field initializer, so menuList is null when the
            // caller passes null.
            this.menuList = menuList;
            this.subFolder = subFolder;
            LoadMethod = loadMethod;
            this.treeNodeObject = treeNodeObject;
            this.dragDropHandler = dragDropHandler;
            this.labelEditHandler = labelEditHandler;
            this.nodeClickHandler = nodeClickHandler;
        }
       
        /// <summary>
        /// Constructor <c>ObjectFolder</c> instantiates the <c>ObjectFolder</c> parent object
        /// </summary>
        /// <c>menuList</c> is an ArrayList representation of the ObjectMenu types and
        /// is a 'has a' relationship.R 
        /// <param name="node">
        /// an xml node repesenting UserUI.(Folders/Menus).(Folder/Menu)
        /// </param>
        /// <param name="ID">
        /// ID of the factory (similiar to COM)
        /// </param>
        /// <param name="weight">
        /// the weight of the Object
        /// </param>
        public ObjectFolder(XmlNode node, string ID, int weight, ArrayList menuList,
                            Type treeNodeObject, MethodInfo loadMethod, 
                            MethodInfo dragDropHandler,
                            MethodInfo labelEditHandler, MethodInfo nodeClickHandler) : 
                            base (node, ID, weight)
        {
            // Same as the other constructor but always starts without a subfolder; setFolderInfo
            // uses this one and sets SubFolder afterwards.
            this.menuList = menuList;
            this.subFolder = null;
            LoadMethod = loadMethod;
            this.treeNodeObject = treeNodeObject;
            this.dragDropHandler = dragDropHandler;
            this.labelEditHandler = labelEditHandler;
            this.nodeClickHandler = nodeClickHandler;
        }

        /// <summary>
        /// Property <c>subFolder</c> stores the subFolder, if one exists.
        /// </summary>
        public ObjectFolder SubFolder
        {
            get
            { 
                return subFolder; 
            }

            // Settable after construction so the folder tree can be linked once all three levels
            // are read.
            set
            {
                subFolder = value;
            }
        }
    }

}

using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>FolderRecurse</c> implements all operation on a UserUI
    /// Folder xml structure. 
    /// </summary>
    public class FolderRecurse
    {
        /* The node this object is create on */
        XmlNode root;

        /// <summary>
        /// Constructor <c>FolderRecurse</c> instantiates a <c>FolderRecurse</c> object. 
        /// </summary>
        /// <param name="root">
        /// The xml structure representation of the root node of Folders structure.
        /// </param>
        public FolderRecurse(XmlNode root)
        {
            // Kept per instance so each recursion level walks its own node.
            this.root = root;
        }

        /// <summary>
        /// The method <c>initFolderStructure</c> walks every Folder node in the
        /// UserUI.Folders.Folder tree. This is a recursive method.
        /// </summary>
        public void initFolderStructure()
        {
            // Visits every child node, including text and comments, and does no other work at each
            // node.
            if ((root == null) 
                || (root.ChildNodes == null ) 
                || (root.ChildNodes.Count == 0))
            {
                /* reached the final Folder */
                return;
            }

            /* Folder is a container */
            foreach (XmlNode node in root.ChildNodes)
            {
                FolderRecurse recursiveFolder = new FolderRecurse(node);
                recursiveFolder.initFolderStructure();
            }
        }
   
    }
}

using System;
using System.Xml;
using System.Reflection;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>ObjectMenu</c> specifies the Object Menu structure for storing information
    /// regarding the menus
    /// </summary>
    public class ObjectMenu : ObjectBase
    {
        /// <summary>
        /// <c>action</c> stores an method object opening a view or dialog
        /// </summary>
        public readonly MethodInfo action;
        /// <summary>
        /// <c>enableMenu</c> stores an method info if the menu requires selection
        /// </summary>
        public readonly MethodInfo enableMenu;
        /// <summary>
        /// <c>subMenu</c> stores object menus if the menu has subfolders
        /// </summary>
        private ArrayList subMenu;

        /// <summary>
        /// Constructor <c>ObjectMenu</c> instantiates the <c>ObjectMenu</c> parent object
        /// and stubs the action, enabledMenu and subfolders information.
        /// </summary>
        /// <param name="node">
        /// an xml node repesenting UserUI.(Folders/Menus).(Folder/Menu)
        /// </param>
        /// <param name="ID">
        /// ID of the factory (similar to COM)
        /// </param>
        /// <param name="weight">
        /// the weight of the Object
        /// </param>
        public ObjectMenu(XmlNode node, string ID, int weight, MethodInfo action, MethodInfo enableMenu) : 
                         base (node, ID, weight)
        {
            // Either handler may be null when its attribute is absent or does not resolve.
            this.action = action;
            this.enableMenu = enableMenu;
        }

        /// <summary>
        /// Property <c>SubMenu</c> stores the subMenus, if any exists.
        /// </summary>
        public ArrayList SubMenu
        {
            get 
            {
                return subMenu; 
            }

            // Null means no sub menu level; initializeMenuStructure sets an empty list on top
            // level menus and null on their children.
            set
            {
                subMenu = value;
            }
        }
    }
}

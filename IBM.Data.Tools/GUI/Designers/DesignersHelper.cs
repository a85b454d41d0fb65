using System;
using System.Collections;
using System.IO;
using EnvDTE;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vmdlx;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using System.Xml;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers
{
    ////////////////////////////////////////////////////////////////////////////
    [Guid("68504BCE-7EE4-4f9b-8D3C-CDE924C230D5")]
    public class IBMVSDesignerUtilities
    {
        ////////////////////////////////////////////////////////////////////////////
        //
        public static SortedList GetDB2ProjectNamesForTheCurrentSolution()
        {
            // Keyed by project FullName; SortedList keeps its keys in order, so callers get the
            // projects sorted by full path, and a second project with the same FullName is not
            // added.
            SortedList db2Projects = new SortedList();
            // The automation object comes from a static field, so the result reflects whichever
            // IDE instance that field holds at the time of the call.
            EnvDTE._DTE m_dteObject = IBMVSDesignerImp.m_applicationObject;
            // With no automation object, or no saved solution (a null or blank FileName), the
            // method returns null rather than an empty list, so callers can tell "no solution"
            // (null) from "no matching projects" (empty list).
            if (m_dteObject == null)
            {
                return null;
            }
            if ((m_dteObject.Solution == null) ||
                (m_dteObject.Solution.FileName == null) ||
                (m_dteObject.Solution.FileName.Trim().Length == 0)
                )
            {
                return null;
            }
            // Every entry of the bridge's list is cast to Project, so the list must hold only
            // Project objects or the cast throws.
            ArrayList lAllProjects = IBM.Data.Tools.db2vcmui.nongui.IBMVSCodeBridge.GetTheListOfAllProjects(m_dteObject);
            EnvDTE.Project DatabaseProject = null;
            string currentSln = m_dteObject.Solution.FullName;
            // Only projects whose Kind GUID equals this value are collected; Kind is parsed into a
            // Guid first, so letter case and braces in the Kind string do not affect the match.
            Guid guid = new Guid("{8a4fe668-32d2-4c16-8bfb-b348e3d49e09}");
            for (int i = 0; i < lAllProjects.Count; i++)
            {
                DatabaseProject = (EnvDTE.Project)lAllProjects[i];
                // new Guid throws when a project's Kind is not a GUID string, and the exception is
                // not caught here, so it reaches the caller.
                Guid g = new Guid(DatabaseProject.Kind);
                if (g == guid)
                {
                    if (!(db2Projects.Contains(DatabaseProject.FullName)))
                    {
                        db2Projects.Add(DatabaseProject.FullName, DatabaseProject);
                    }
                }
            }
            return db2Projects;
        }
        ////////////////////////////////////////////////////////////////////////////
        //
        public static int GetTheDefaultSQLIdentifierLength(string connXML)
        {
            // Null or blank connection XML gives 128 without any parsing. After parsing, LUW gives
            // 128, AS400 gives 18 and every other platform gives 128, so only AS400 changes the
            // limit.
            if (connXML == null || connXML.Trim().Length == 0)
            {
                return 128;
            }
            IBM.Data.Tools.db2vcxml.ModelConn connModel = IBM.Data.Tools.db2vcxml.XmlObjectUtil.setModelConnFromNode(connXML);
            if (connModel.PlatformName == DbPlatformName.LUW)
            { 
                return 128;
            }
            else if (connModel.PlatformName == DbPlatformName.AS400)
            {
                return 18;
            }

            return 128;
        }

        ////////////////////////////////////////////////////////////////////////////
        //
        public static int GetTheDefaultColumnNameLength(string connXML)
        {
            // Same platform switch as GetTheDefaultSQLIdentifierLength but with other numbers:
            // null, blank or an unlisted platform gives 128, LUW gives 30 and AS400 gives 18. An
            // LUW connection therefore yields 30 here but 128 for identifiers.
            if (connXML == null || connXML.Trim().Length == 0)
            {
                return 128;
            }
            IBM.Data.Tools.db2vcxml.ModelConn connModel = IBM.Data.Tools.db2vcxml.XmlObjectUtil.setModelConnFromNode(connXML);
            if (connModel.PlatformName == DbPlatformName.LUW)
            {
                return 30;
            }
            else if (connModel.PlatformName == DbPlatformName.AS400)
            {
                return 18;
            }

            return 128;
        }


        /// <summary>
        /// construct project options XML
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static string ConstructProjectSelectionOptionXML(IBMVSScriptDesigner des, out bool executeScript)
        {
            // Stays null on every path that builds no commands, so a null result means both "no
            // project handling requested" and "an error was caught".
            string retXML = null;

            string prjSelection = null;
            string newProjName = null;
            string btnExecSql = null;
            string dropStmtTerminator, schemaStmtTerminator, alterStmtTerminator;
            
            // Assigned before the try so the out parameter always has a value; if an exception is
            // raised after the flag is computed, it keeps that computed value.
            executeScript = false;
            try
            {
                des.GetScriptSQLIdentifiers(out alterStmtTerminator, out dropStmtTerminator, out schemaStmtTerminator);
                // The ASSOCIATED_OBJECT_INFO child and the root TYPE attribute of the master model
                // are read up front; they feed the project command's copied object node and the
                // DB2FILE_TYPE element.
                XmlNode assocObject = des.MasterModelDOM.DocumentElement.SelectSingleNode(CacheElem.ASSOCIATED_OBJECT_INFO.ToString());
                string fileType = des.MasterModelDOM.DocumentElement.GetAttribute("TYPE");
         
                /////////////////////////////////////////////////////////////////////
                //1.get node : PROJECT_SELECTION_OPTIONS  : io_projSelectOption
                string relativeXPath = "PROJECT_SELECTION_OPTIONS";
                string newFilename = null;
                // Without a PROJECT_SELECTION_OPTIONS node in the designer's model the method
                // returns null and executeScript stays false.
                XmlNode io_projSelectOption = des.GetXmlNodeRelative(relativeXPath);

                if (io_projSelectOption != null)
                {
                    XmlProcessor.parseProjectSelectionOptions(io_projSelectOption, out prjSelection, out newFilename, out btnExecSql);                    
                }
                else
                {
                    return retXML;
                }
                // The YES default means a missing button value counts as execute: a null
                // btnExecSql gives YES, "true" in any case with blanks around it gives YES, and
                // any other text, such as "false", gives NO. The same YES or NO string later
                // becomes DB2FILE_ISDIRTY.
                string shouldManageChanges = "YES";
                if (btnExecSql != null)
                {
                    if (btnExecSql.Trim().ToUpperInvariant().Equals("TRUE"))
                    {
                        shouldManageChanges = "YES";
                    }
                    else
                    {
                        shouldManageChanges = "NO";
                    }
                }

                executeScript = shouldManageChanges.Equals("YES");

                /////////////////////////////////////////////////////////////////////
                //2. generate XML
                if ((prjSelection != null) && (prjSelection.Length > 0))
                {
                    //USER HAS SELECTED SOMETHING
                    if (string.Compare(prjSelection, "NO_PROJECT", true) == 0)
                    {
                        // The selection is compared ignoring case; NO_PROJECT returns null, and so
                        // does any value other than NEW_PROJECT or EXISTING_PROJECT, because
                        // retXML is only set inside that branch.
                        return retXML;
                    }
                    else
                    {
                        string fNameWOPath = newFilename;
                        if ((newFilename != null) && (newFilename.Trim().Length != 0))
                        {
                            fNameWOPath = System.IO.Path.GetFileNameWithoutExtension(newFilename);
                        }
                        // The result has one root, DB2PROJECT_XML_TO_PROCESS, holding a project
                        // command with id 1 followed by a file command with id 2; commandId++
                        // hands out those ids in the order the commands are built.
                        XmlDocument configXML = new XmlDocument();
                        XmlElement docElement = configXML.CreateElement("DB2PROJECT_XML_TO_PROCESS");
                        configXML.AppendChild(docElement);

                        //////////////////////////////////////////////
                        //create the project INFO
                        XmlElement projectCommand = null;
                        XmlElement cmdElem = null;

                        //////////////////////////////////////////////
                        //create the project handling command
                        if ((string.Compare(prjSelection, "NEW_PROJECT", true) == 0) ||
                            (string.Compare(prjSelection, "EXISTING_PROJECT", true) == 0)
                            )
                        {
                            //create the next statement for the exec
                            int commandId = 1;
                            string action = "";
                            if (string.Compare(prjSelection, "NEW_PROJECT", true) == 0)
                            {
                                // NEW_PROJECT maps to CREATE_NEW and EXISTING_PROJECT to
                                // LOAD_EXISTING; both use the file name from the options as
                                // DB2PROJECT_NAME.
                                action = "CREATE_NEW";
                            }
                            else
                            {
                                action = "LOAD_EXISTING";
                            }
                            projectCommand = configXML.CreateElement("DB2PROJECT_COMMAND");
                            cmdElem = configXML.CreateElement("DB2COMMAND_ID");
                            cmdElem.InnerText = Convert.ToString(commandId++);
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2PROJECT_NAME");
                            cmdElem.InnerText = newFilename;
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2PROJECT_ACTION");
                            cmdElem.InnerText = action;
                            projectCommand.AppendChild(cmdElem);

                            if (assocObject != null)
                            {
                                // ImportNode with deep set to false copies the associated-object
                                // element into this document without its child nodes; the copy is
                                // appended only when the model has that element.
                                XmlNode childNode = configXML.ImportNode(assocObject, false);
                                if (childNode != null)
                                {
                                    projectCommand.AppendChild(childNode);
                                }
                            }
                            docElement.AppendChild(projectCommand);


                            //////////////////////////////////////////////
                            //create the file handling command
                            projectCommand = configXML.CreateElement("DB2FILE_COMMAND");
                            cmdElem = configXML.CreateElement("DB2COMMAND_ID");
                            cmdElem.InnerText = Convert.ToString(commandId++);
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_ACTION");
                            // The file command asks for the file to be created and added to the
                            // project, carries the model's TYPE attribute as the file type, and
                            // leaves DB2FILE_NAME and DB2FILE_CONTENTS empty.
                            cmdElem.InnerText = "CREATE_AND_ADD_TO_PROJECT";
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2PROJECT_NAME");
                            cmdElem.InnerText = newFilename;
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_TYPE");
                            cmdElem.InnerText = fileType;
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_NAME");
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_ISDIRTY");
                            cmdElem.InnerText = shouldManageChanges;
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_POSTACTION");
                            // EDIT is a fixed post action for the created file, the same for both
                            // project selections.
                            cmdElem.InnerText = "EDIT";
                            projectCommand.AppendChild(cmdElem);
                            cmdElem = configXML.CreateElement("DB2FILE_CONTENTS");
                            projectCommand.AppendChild(cmdElem);
                            docElement.AppendChild(projectCommand);
                            // Only this branch assigns the serialized document, so XML is returned
                            // only for NEW_PROJECT or EXISTING_PROJECT.
                            retXML = configXML.OuterXml;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user in a message box and becomes a null result,
                // the same value callers get for "nothing to do".
                MessageBox.Show("ConstructProjectSelectionOptionXML: " + ex.Message, "Error");
                retXML = null;
            }
            return retXML;
        }


        ////////////////////////////////////////////////////////////////////////////
        //
        public static void CreateServerObject(IBMVSScriptDesigner des, out string errorString, out string script)
        {
            // The script is generated first and returned through the out parameter whether or not
            // the create call reports an error.
            script = des.GenerateCode();
            XmlDocument scriptDoc = des.MasterModelDOM;
            errorString = null;
            // createMaster is given null, and the model it returns is used only for the single
            // synchronous create call below.
            IBM.Data.Tools.db2vmdlx.Model aModelHost = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);
            XmlDocument configXML = new XmlDocument();
            // The CONFIG element is never attached to configXML; its OuterXml still serializes it
            // together with any imported child.
            XmlNode configProperties = configXML.CreateElement("CONFIG");

            //Create config Subnode nodes
            string xPath = "OS390OPTIONS";
            // OS390OPTIONS is looked up directly under the root of the master model. When present
            // it is deep-copied into CONFIG and the CONFIG XML goes to the create call; when
            // absent the call gets a null configuration rather than an empty CONFIG element.
            XmlNode zSeriesNode = scriptDoc.DocumentElement.SelectSingleNode(xPath);
            if (zSeriesNode != null)
            {
                XmlNode childNode = configXML.ImportNode(zSeriesNode, true);
                if (childNode != null)
                {
                    configProperties.AppendChild(childNode);
                }
            }
            if (zSeriesNode == null)
            {
                // errorString was set to null above and now receives whatever the model reports.
                aModelHost.createNewObjectSync(script, null, null, out errorString);
            }
            else
            {
                aModelHost.createNewObjectSync(script, configProperties.OuterXml, null, out errorString);
            }

        }

        //////////////////////////////////////////////////////////////////////////////
        ////
        public static bool Are2StringsTheSame(string str1, string str2)
        {
            // Blank strings are first turned into null, so null, "" and "   " all count as equal.
            // Examples: ("", null) returns true, (" ", "a") returns false, and ("a", "a ") returns
            // false because only strings that are all blanks are trimmed.
            if (str1 != null && str1.Trim().Length == 0)
            {
                str1 = null;
            }
            if (str2 != null && str2.Trim().Length == 0)
            {
                str2 = null;
            }
            if (str1 == null && str2 == null)
            {
                return true;
            }
            if (str1 == null && str2 != null)
            {
                return false;
            }
            if (str2 == null && str1 != null)
            {
                return false;
            }
            // Both strings are non-null here; Equals compares ordinally and case-sensitively, so
            // "abc" and "ABC" differ.
            return str1.Equals (str2);
        }

        #region special logic for stored procedures
        //////////////////////////////////////////////////////////////////////////////
        ////
        /// <summary>
        /// Determine where a SP body begins based on the SP Statement
        /// 
        /// Background -- utility has been having problems determining 
        /// where a SP begins based on the keyword method.  This method 
        /// may not work for inline SPs.
        /// 
        /// Instead, the IBM DB LSL SP body locator is called.  The LSL can
        /// determine where the SP BEGINS/BODY starts EVEN INLINE! 
        /// 
        /// REF: Defect 37281, 38222
        /// </summary>
        /// <param name="spStatement">the sp body statement</param>
        /// <returns></returns>
        public static long LocateSPBodyStart(string spStatement)
        {
            // Starts at 0, so a locator call that throws before assigning, followed by a fallback
            // that finds nothing, returns 0.
            long offset = 0;
            
            // if nothing passed in, then just return 0
            if ((null == spStatement) || (0 == spStatement.Length))
                return 0;

            // The locator is obtained from the package instance as a service; if GetService
            // returns null, the call on it throws and the text search in the catch block runs
            // instead. A value the locator does return is used as is.
            try
            {
                // get the SP body locator object
                IBM.Data.Tools.LanguageService.IDB2ProcedureBodyLocator procBodyLocator = (IBM.Data.Tools.LanguageService.IDB2ProcedureBodyLocator)IBMDesFMPkg.Instance.GetService(typeof(IBM.Data.Tools.LanguageService.IDB2ProcedureBodyLocator));

                // find the start of the SP body
                offset = procBodyLocator.FindStoredProcedureBody(spStatement);
            }
            catch (Exception)
            {
                // if an error happens, just use the counterpart SQL Designer method
                // to find the start of the SP body

                // locate the ":BEGIN" string
                int index = spStatement.IndexOf(":BEGIN", StringComparison.InvariantCultureIgnoreCase);
                // The text search tries ":BEGIN" first and then ": BEGIN", both ignoring case; a
                // statement with neither returns 0.
                if (index < 0)
                {
                    index = spStatement.IndexOf(": BEGIN", StringComparison.InvariantCultureIgnoreCase);
                }

                // string ":BEGIN" OR ": BEGIN" not found, return zero
                if (index < 0)
                    return 0;

                // locate the  beginning of line
                string[] lines = spStatement.Substring(0, index).Split('\r');

                // Splitting the text before the label at '\r' and taking the last piece gives the
                // start of the line holding the BEGIN label, including a leading '\n' for CRLF
                // text. For "CREATE PROCEDURE P\r\nP1: BEGIN" the prefix is "CREATE PROCEDURE
                // P\r\nP1" and the last piece is "\nP1".
                string szBeginLine = lines.GetValue(lines.Length - 1).ToString();

                // locate the statement termination type
                szBeginLine += ":BEGIN";

                // The rebuilt line is searched with the default comparison, which is
                // case-sensitive. In the example "\nP1:BEGIN" is not found, "\nP1: BEGIN" is found
                // at 19 (the '\n' after the 18-character first line and its '\r'), and 19 becomes
                // the offset; if neither is found, offset is still 0 and 0 is returned.
                index = spStatement.IndexOf(szBeginLine);
                if (index < 0)
                {
                    szBeginLine = lines.GetValue(lines.Length - 1).ToString();

                    // locate the statement termination type
                    szBeginLine += ": BEGIN";

                    index = spStatement.IndexOf(szBeginLine);
                
                }

                if (index < 0)
                    return offset;

                offset = index;
            }

            return offset;
        }


        //////////////////////////////////////////////////////////////////////////////
        ////
        /// <summary>
        /// Locate the SP body
        /// 
        /// Background -- previous method of determining the location of the SP BODY
        /// relied on detecting specific string: such as ":BEGIN" or "BEGIN ATOMIC".
        /// 
        /// Now the LSL provides the SP BEGIN BLOCK which is much more consistent in
        /// determining where the SP body is.  Also, there was reported defect when 
        /// the Views were opened in the Designer.  In this case, the SP BODY was
        /// located incorrectly.
        /// </summary>
        /// <param name="spBody">the script that contains the SP body statement</param>
        /// <returns></returns>
        public static string LocateSPBody(string spBody)
        {
            // Null or blank input is returned unchanged, without calling the locator.
            if (spBody == null || spBody.Trim().Length == 0)
            {
                return spBody;
            }
            // The body is the text from the offset given by LocateSPBodyStart onward; that offset
            // is 0 when nothing is found, so a miss returns the whole script. An offset past the
            // end makes Substring throw, the exception is caught and the original text is
            // returned.
            try
            {
                // call the new SP body locator method
                long offset = LocateSPBodyStart(spBody);
                
                // if offset is valid, then use it
                if (offset >= 0)
                    spBody = spBody.Substring((int)offset);
            }

            // if error, just use the body
            catch (Exception eError)
            {
                // The message is only read into a local; the error is otherwise dropped, and
                // spBody keeps the value it had before the failing step.
                string msg = eError.Message;
            }

            return spBody;
        }
        #endregion special logic for stored procedures

    }

    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////


    [Guid("5B6EA8D8-0F8B-4550-827B-80CDBF422990")]
    public class IBMVSDesignerView : IBMVSDesignerCore
    {
        /// <summary>
        /// A view keeps this id until ViewInitializer assigns the one passed in by its parent
        /// designer.
        /// </summary>
        public const int UNKNOWN_DESIGNER_VIEW_ID = -1;

        /// <summary>
        /// The standard Windows key-down and system key-down messages; ProcessCmdKey checks for
        /// hotkeys only when one of these two arrives.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        internal int m_designerID = UNKNOWN_DESIGNER_VIEW_ID;
        internal bool InternalIBMView = false;
        /// <summary>
        /// Backing list for m_listOfCodeEditors; null means the control tree has not been scanned
        /// yet.
        /// </summary>
        private ArrayList m_codeEditors = null;

        /// <summary>
        /// The view's code editor places (IBMVSIDECodeEditor), as the view was made; the
        /// multi-view editor puts a code window in each.
        /// </summary>
        internal ArrayList m_listOfCodeEditors
        {
            // The scan runs once, on first access; after that the cached list is returned, so code
            // editors added to the view later are not included.
            get
            {
                if (m_codeEditors == null)
                {
                    m_codeEditors = new ArrayList();
                    collectTheCodeEditors(this);
                }
                return m_codeEditors;
            }
        }

        private void collectTheCodeEditors(Control parent)
        {
            // Depth-first walk of the child controls: an IBMVSIDECodeEditor is added and its own
            // children are not searched, and every other control is searched recursively, so the
            // list follows the order of the Controls collections.
            foreach (Control child in parent.Controls)
            {
                if (child is IBMVSIDECodeEditor)
                    m_codeEditors.Add(child);
                else
                    collectTheCodeEditors(child);
            }
        }

        private System.ComponentModel.IContainer components;

        public int DesignerViewID
        {
            get
            {
                return m_designerID;
            }
        }

        Hashtable m_hotKeys = new Hashtable();
        private bool m_hidden = false;
        /// <summary>
        /// Empty until set; ScriptCodeEditorView overrides the property to forward each new value
        /// to its code editors.
        /// </summary>
        private string m_F1HelpKeyword = "";
        public IBMVSDesignerView()
        {
            InitializeComponent();
        }

        public bool Hidden
        {
            get
            {
                return m_hidden;
            }
            set
            {
                m_hidden = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public override void Close()
        {
            // The close notification always runs first; when the parent designer is closing, the
            // method stops there, leaving the view visible and activating no sibling.
            OnWindowBeingClosed();            

            if (ParentDesigner.m_designerBeingClosed)
            {
                return;
            }

            // Otherwise the view is only hidden, not disposed. If it was the active view, the
            // first other view in the parent's list is activated; when it is the only view,
            // nothing is activated.
            this.Visible = false;
            /**
             * User pressed close(X) on the top the window,
             * activate another view of the designer.
             */
            if (ParentDesigner.CurrentActiveView == this)
            {
                foreach (IBMVSDesignerView idv in ParentDesigner.ListOfDesignerViews)
                {
                    if (idv != this)
                    {
                        idv.Activate();                        
                        break;
                    }
                }
            }
        }

        protected virtual void ParentDesignerNotify()
        {
            // Hook called from ViewInitializer after Initialize and before HandleTheSections; the
            // base does nothing, and ScriptCodeEditorView overrides it to flag its parent
            // designer.
            return;
        }

        internal void ViewInitializer(IBMVSDesigner parentDesigner, int id)
        {
            // The view stays hidden while it is set up. The id and parent designer are set before
            // internalInitialization, UserData is copied from the parent before the hooks so
            // DesignerViewInitializer and Initialize both see it, and HandleTheSections runs last,
            // after ParentDesignerNotify.
            this.Visible = false;
            m_designerID = id;
            ParentDesigner = parentDesigner;
            m_multiViewEditorOwner = parentDesigner.m_designer.m_multiViewEditorOwner;

            internalInitialization();

            UserData = parentDesigner.UserData;

            // The activate image is loaded once and reused; a view that already has one keeps it.
            if (m_toolbarActivateImage == null)
                m_toolbarActivateImage = IBMVSDesignerGraphics.GetDesignerViewActivateImage();


            DesignerViewInitializer(UserData);
            Initialize(ParentDesigner.m_designer, UserData);

            ParentDesignerNotify();

            HandleTheSections();
        }

        /// <summary>
        /// Use this method to assign hotkeys to sections to view like: cut,paste, remove, etc.
        /// </summary>
        /// <param name="NLSMessageID">NLSMessage ID which contains & plus the hotkey</param>
        /// <param name="ctl">This control will be set focus when the use hits ALT plus the hotkey</param>
        public void AssignTheSectionHotKey(string NLSMessageID, Control ctl)
        {
            // The hotkey is the character right after the first '&', upper-cased: "&Remove" gives
            // "R" and "Cu&t" gives "T". Text without '&' registers nothing, and when the key is
            // already listed the control registered first keeps it.
            int i = NLSMessageID.IndexOf("&");
            if (i == -1)
            {
                return;
            }
            String tmp = NLSMessageID.Substring(i + 1, 1);
            String hotKey = tmp.ToUpperInvariant().Trim();
            if (!(HotKeyList.Contains(hotKey)))
            {
                HotKeyList.Add(hotKey, ctl);
            }
        }

        private Control getTheHotKeyControlForSection(Keys keyData)
        {
            // Keys.ToString for Alt+R gives "R, Alt", so the text before the first comma is the
            // letter key; a key pressed with no modifier has no comma and yields null.
            string tmpData = keyData.ToString().Trim().ToUpperInvariant();
            int i = tmpData.IndexOf(",");
            if (i == -1)
            {
                return null;
            }
            String hotKey = tmpData.Substring(0, i);
            hotKey = hotKey.Trim().ToUpperInvariant();

            // The lookup is a linear scan over this view's own HotKeyList, and the first equal key
            // wins.
            System.Collections.IEnumerator vKeys = HotKeyList.Keys.GetEnumerator();
            while (vKeys.MoveNext())
            {
                string key = (string)vKeys.Current;
                if (hotKey.Equals(key))
                {
                    return (HotKeyList[vKeys.Current]) as Control;
                }
            }

            return null;
        }

        private Control getTheHotKeyControl(Keys keyData)
        {
            // Each section key that is an IBMVSWidgetManager is checked against its own HotKeyList
            // in hashtable order, and the first matching control is returned; keys of other types
            // are skipped.
            System.Collections.IEnumerator vKeys = ListOfSections.Keys.GetEnumerator();
            while (vKeys.MoveNext())
            {
                IBMVSWidgetManager wm = vKeys.Current as IBMVSWidgetManager;
                if (wm != null)
                {
                    // The pressed key is derived for each section the same way as for the view's
                    // own list, so "R, Alt" gives "R".
                    string tmpData = keyData.ToString().Trim().ToUpperInvariant();
                    int i = tmpData.IndexOf(",");
                    if (i == -1)
                    {
                        continue;
                    }
                    String hotKey = tmpData.Substring(0, i);
                    hotKey = hotKey.Trim().ToUpperInvariant();
               
                    System.Collections.IEnumerator vSectionKeys = wm.HotKeyList.Keys.GetEnumerator();
                    while (vSectionKeys.MoveNext())
                    {
                        string key = (string)vSectionKeys.Current;
                        if (hotKey.Equals(key))
                        {
                            return (wm.HotKeyList[vSectionKeys.Current]) as Control;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Event is raised when the user presses any key, this method will raise
        /// appropiated event handlers when the user press one of the hotkeys
        /// subscriber to AssignTheSectionHotKey will be notified
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key-down messages are examined. IndexOf("ALT") > 0 needs ALT to appear after
            // the key name, as in "R, ALT" for Alt+R.
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                if (keyData.ToString().ToUpperInvariant().
                    IndexOf("ALT") > 0)
                {
                    // Section hotkeys are tried before the view's own list, so a letter registered
                    // in both goes to the section's control. Focus moves only when
                    // GoAheadAndProcessTheHotKey allows it.
                    Control ctl = getTheHotKeyControl(keyData);
                    if (ctl != null)
                    {
                        if (GoAheadAndProcessTheHotKey(ctl)) { ctl.Focus(); }
                    }
                    else
                    {
                        ctl = getTheHotKeyControlForSection(keyData );
                        if (ctl != null)
                        {
                            if (GoAheadAndProcessTheHotKey(ctl)) { ctl.Focus(); }
                        }
                    }
             
                }
            }
            // The base handler runs in every case, even after a hotkey has moved focus, so the key
            // still goes through normal processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Derived classes can subscriber to this method to sense if the hotkey should be
        /// honored 
        /// </summary>
        /// <param name="proposedCtlToGetTheFocus"></param>
        /// <returns></returns>
        protected virtual bool GoAheadAndProcessTheHotKey(Control proposedCtlToGetTheFocus)
        {
            // The base version accepts every hotkey; a derived view can return false to keep focus
            // where it is.
            return true;
        }

        protected virtual void DesignerViewInitializer(Object[] args)
        {
            return;
        }

        internal override void HandleActiveDesignerViewAndMenue()
        {
            IBMVSDesigner des = ParentDesigner;
            // The parent designer becomes the current active designer before its built-in commands
            // and toolbar items are refreshed.
            IBMVSDesignerManager.CurrentActiveDesigner = des;

            IBMVSDesignerToolBarImp.HandleBuiltInCommands(des);

            ParentDesigner.m_designer.initializeTheToolBarItems();
        }

        internal override void HandleDeActivateDesignerViewAndMenue( IBMVSDesignerCore gotFocusWidget)
        {
            // Deactivation is passed on only when focus moves to a view of a different designer; a
            // null target, a target that is not a view, and sibling views of the same designer are
            // ignored.
            if (gotFocusWidget == null)
            {
                return;
            }
            IBMVSDesignerView view = gotFocusWidget as IBMVSDesignerView;
            if (view == null)
            {
                return;
            }

            if (view.ParentDesigner.Equals(this.ParentDesigner))
            {
                return;
            }

            ParentDesigner.m_designer.HandleDeActivateDesignerViewAndMenue(gotFocusWidget);
        }

        public override void Activate()
        {
            // The parent designer is asked to activate this view first, then the control takes
            // keyboard focus.
            ParentDesigner.m_designer.Activate(this);
            this.Focus();
            return;
        }

        public virtual void RefreshViewData()
        {
            return;
        }

        public virtual string F1HelpKeyword
        {
            get { return m_F1HelpKeyword; }
            set { m_F1HelpKeyword = value; }
        }

        /// <summary>
        /// Empty virtual hooks; a derived view overrides the ones it needs to copy data from or to
        /// the given object.
        /// </summary>
        public virtual void FromObject(IBM.Data.Tools.BravoZa.Core obj)
        {

        }
        public virtual void ToObject(IBM.Data.Tools.BravoZa.Core obj)
        {

        }

        /// <summary>
        /// Empty script-event handlers; a derived view overrides the ones it reacts to.
        /// </summary>
        public virtual void AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {

        }
        public virtual void OnShowScriptMethod(object sender, IBMVSScriptEventArgs args)
        {

        }
        public virtual void OnExecuteBeforeScript(object sender, IBMVSScriptEventArgs args)
        {

        }

    }

    [Guid("5B6EA8D8-0F8B-4550-827B-80CDBF422990")]
    public class ScriptCodeEditorView : IBMVSDesignerView
    {


        public CodeView GetCodeEditor(string name)
        {
            // Looks up an editor by the name used as its key in ListOfTextCodeEditor; a missing
            // name and a value that is not a CodeView both give null.
            if (ListOfTextCodeEditor.Contains(name))
            {
                return ListOfTextCodeEditor[name] as CodeView;
            }
            else
            {
                return null;
            }
        }

        protected override void ParentDesignerNotify()
        {
            // Runs inside ViewInitializer, so the parent designer is flagged as having a code
            // editor view before HandleTheSections runs.
            ParentDesigner.HasCodeEditorView = true;
            return;
        }

        public override string F1HelpKeyword
        {
            get { return base.F1HelpKeyword; }
            set
            {
                base.F1HelpKeyword = value;
                // The new keyword is stored first, then passed to each CodeView in the table; null
                // entries and values of other types are skipped, and an exception from one editor
                // is swallowed so the remaining editors still get the keyword.
                foreach (Object obj in ListOfTextCodeEditor.Values)
                {
                    if (null != obj)
                    {
                        try
                        {
                            CodeView cv = obj as CodeView;
                            if (null != cv)
                            {
                                cv.SetF1HelpKeyword(value);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Name-to-editor table read by GetCodeEditor and by the F1HelpKeyword setter.
        /// </summary>
        public Hashtable ListOfTextCodeEditor = new Hashtable();


    }


    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////



    [Guid("66417EAA-B9D2-4e79-AEC5-8D49F6F67954")]
    public class IBMVSIDECodeEditor : IBMVSWidgetManager
    {
        /// <summary>
        /// The code view hosted in this widget; it starts as null.
        /// </summary>
        internal CodeView m_IDECodeEditor = null;
        /// <summary>
        /// Public switch that starts as true.
        /// </summary>
        public bool EnableDebugging = true;


    }
}

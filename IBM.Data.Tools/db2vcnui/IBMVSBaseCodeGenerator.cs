using System.Runtime.InteropServices;
using System;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.db2vcnui
{
    /// <summary>
    /// The fixed Guid gives this class a stable COM identity, so changing it changes what
    /// registered COM consumers resolve.
    /// </summary>
    [Guid("AE9861ED-2298-4edb-99B3-1C72DC21E517")]
    public class IBMVSBaseCodeGenerator:IBMVSCodeGenerator
    {
        private String m_xPathToScriptOptionsNode;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IBMVSBaseCodeGenerator()
        {
        }

        /// <summary>
        /// Initializes the source generator
        /// </summary>
        /// <param name="mngr">Application reference.</param>
        public override void Initialize(IBMVSWidgetManager mngr)
        {
            m_masterDOM = mngr.MasterModelDOM;
            m_topLevelNodeTagName = mngr.ModelDOMXpath;
            Manager = mngr;
            this.Code = null;
            
            // Initialize expects a manager that is an IBMVSBaseUIManager; with any other type the
            // "as" cast gives null and the next line throws.
            IBMVSBaseUIManager baseMngr = mngr as IBMVSBaseUIManager;
            if(baseMngr.UserScriptOptionsWidget != null)
            {
                m_xPathToScriptOptionsNode = baseMngr.UserScriptOptionsWidget.ModelDOMXpath;
            }
            else
            {
                // A null path makes every Generate method skip its option lookup: the header and
                // trailer write only a separator, and drop and grant write nothing.
                m_xPathToScriptOptionsNode = null;
            }
        }

        /// <summary>
        /// Implements the base class virutal. Obtains the name of the header file from the model DOM as shaped by the
        /// model DOM by the DB2ScriptOptionsWidget.
        /// Forwards onto the base class which will open the appropriate input file and copy 
        /// its contents to the Code output buffer.
        /// </summary>
        public override void GenerateHeader()
        {
            // Without a script options node there is no header file name to read, so only a
            // statement separator is written.
            if (m_xPathToScriptOptionsNode == null || m_xPathToScriptOptionsNode.Trim().Length == 0)
            {
                GenerateSeparatorStatement();
                return;
            }

            ScriptHeaderFileName = GetValueAbsoultePath(m_xPathToScriptOptionsNode + "/SCRIPT_DDL_HEADER_FILE");
            base.GenerateHeader();
        }

        /// <summary>
        /// Implements the base class virutal.
        /// Obtains a drop statement Yes/No? choice from the model DOM. 
        /// Forwards onto the base class.
        /// </summary>
        public override void GenerateDrop()
        {
            if(m_xPathToScriptOptionsNode == null || m_xPathToScriptOptionsNode.Trim().Length == 0)
            {
                return;
            }
            
            String fileXPathStr;
                fileXPathStr = m_xPathToScriptOptionsNode + "/SCRIPT_DDL_GEN_DROP_STMNT";
            String choice = GetValueAbsoultePath(fileXPathStr);
            // A missing drop option leaves GenerateDropStatement as it was and skips the base
            // call, so no drop section is produced.
            if(choice == null)
            {
                return;
            }
            
            // Only "true" in any letter case turns the drop statement on; every other value turns
            // it off.
            if(choice.ToUpperInvariant().Equals("TRUE"))
            {
                GenerateDropStatement = true;
            }
            else
            {
                GenerateDropStatement = false;
            }
           base.GenerateDrop();
        }

        /// <summary>
        /// Implements the base class virutal.
        /// Obtains a grant statement Yes/No? choice from the model DOM. 
        /// Forwards onto the base class.
        /// </summary>
        public override void GenerateGrant()
        {
            if(m_xPathToScriptOptionsNode == null || m_xPathToScriptOptionsNode.Trim().Length == 0)
            {
                return;
            }
            
            String fileXPathStr;
                fileXPathStr = m_xPathToScriptOptionsNode + "/SCRIPT_DDL_GEN_GRANT_STMNT";
            String choice = GetValueAbsoultePath(fileXPathStr);
            // As with drop, a missing grant option leaves the flag untouched and produces no grant
            // section.
            if(choice == null)
            {
                return;
            }
            
            if(choice.ToUpperInvariant().Equals("TRUE"))
            {
                GenerateGrantStatement = true;
            }
            else
            {
                GenerateGrantStatement = false;
            }
           base.GenerateGrant();
        }

        /// <summary>
        /// Implements the base class virutal. Obtains the name of the trailer file from the model DOM as shaped by the
        /// model DOM by the DB2ScriptOptionsWidget.
        /// Forwards onto the base class which will open the appropriate input file and copy 
        /// its contents to the Code output buffer.
        /// </summary>
        public override void GenerateTrailer()
        {
            // The separator is written before the options check, so the trailer is separated from
            // earlier statements even when no options node exists.
            WriteCode(StatementSeparator, false);
            
            if (m_xPathToScriptOptionsNode == null || m_xPathToScriptOptionsNode.Trim().Length == 0)
            {
                return;
            }
            
            ScriptTrailerFileName = GetValueAbsoultePath(m_xPathToScriptOptionsNode + "/SCRIPT_DDL_TRAILER_FILE");
            base.GenerateTrailer();
        }  
    }    
}

/*
 * Closes the parser analyzer's connection, swallowing any exception, before releasing designer
 * components and the base form on disposal.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
    public partial class DB2DAWizard : WizardDialogForm
    { 
        protected override void Dispose( bool disposing )
        {
            try
            {
                if(m_db2SQLParserAnalyzer != null) {
                    m_db2SQLParserAnalyzer.CloseTheConnection();
                }
            }
            catch(Exception) {
            }
            // Components are released only when disposing is true; the connection close above runs
            // either way.
            if( disposing )
                if (components != null)
                    components.Dispose();    
            base.Dispose( disposing );
        }
    }
} // end root namespace

/*
 * Builds the DB2 trigger DDL text from the wizard's stored values and the model DOM of the owning
 * create-trigger widget. Both public methods first call getSchemaTriggerName so the shared
 * v_SchemaTriggerName field holds the current qualified name before any statement uses it.
 * GetBodyStatement assembles CREATE TRIGGER clause by clause: timing and event, an OF column list
 * for UPDATE, the ON table, a REFERENCING clause when addReferencing says a needed correlation
 * name is present, frequency and mode, the optional condition and the action. A trigger comment is
 * added as a second COMMENT ON statement after StatementSeparator.
 */
using System;
using System.Xml;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;


namespace IBM.Data.Tools.db2vwiz.gui
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// Wizard specific code generator for trigger
    /// </summary>
    public class IBMVSTriggerCodeGenerator : IBMVSBaseCodeGenerator
    {
        /// <summary>
        /// Schema-qualified trigger name, rebuilt by getSchemaTriggerName on every GetDropStatement
        /// and GetBodyStatement call so it never carries a stale name between generations.
        /// </summary>
        private string v_SchemaTriggerName;
        private string v_TriggerColumnList;

        /// <summary>
        /// Constructor, creates a new object
        /// </summary>
        public IBMVSTriggerCodeGenerator()
		{

        }


        /// <summary>
        /// Generates DROP Statement for Trigger
        /// </summary>		
        /// <returns>DROP SQL statement</returns>
        public override string GetDropStatement()
        {
            getSchemaTriggerName();
            // The output starts with a localized SQL comment line ended by CR LF, then the DROP
            // itself, e.g. "--text" CR LF "DROP TRIGGER S.T" with no trailing separator.
            String ret = "--" + CNLS.loadString("TRIGGER_WIZ_DROPTRIGGER_COMMENT") + "\x0d\x0a";                                  
            ret += "DROP TRIGGER " + v_SchemaTriggerName;                        
                        
            return ret;
        }

        /// <summary>
        /// Sets the SchemaTriggerName for the trigger
        /// </summary>
        private void getSchemaTriggerName()
        {           
            // Both parts pass through FormatModelIdentifier before joining, so any formatting it
            // applies is in place before the dot is inserted.
            String l_TriggerSchema = Utilities.FormatModelIdentifier(GetValueRelativePath("TRIGGER_SCHEMA"));
            String l_TriggerName = Utilities.FormatModelIdentifier(GetValueRelativePath("TRIGGER_NAME"));
            // A blank or whitespace-only schema leaves the name unqualified; with formatted values
            // S and T the result is "S.T", and with no schema just "T".
            if (l_TriggerSchema != null && l_TriggerSchema.Trim() != "")                               
            {                
                v_SchemaTriggerName = l_TriggerSchema + "." + l_TriggerName;                
            }
            else
            {                
                v_SchemaTriggerName = l_TriggerName;                            
            }
        }

        /// <summary>
        /// Gets the trigger column list
        /// </summary>
        /// <returns>trigger column list</returns>
        private String getTriggerColumnList()
        {                       
            return v_TriggerColumnList;
        }

        /// <summary>
        /// Generates the body for the trigger
        /// </summary>		
        /// <returns>CREATE SQL STATEMENT for the body</returns>
        public override string GetBodyStatement()
        {
            bool bCol = false;
            getSchemaTriggerName();
            // The manager must be an IBMVSCreateTriggerWidget, otherwise the cast throws
            // InvalidCastException; the widget supplies the master DOM, its root tag name and the
            // m_dbplatform value used below.
            IBMVSCreateTriggerWidget objTriggerUI = (IBMVSCreateTriggerWidget)this.Manager;
            
            String BodyStmt = "--" + CNLS.loadString("TRIGGER_WIZ_CREATETRIGGER_COMMENT") + "\x0d\x0a";                                  
            BodyStmt += "CREATE TRIGGER " + v_SchemaTriggerName + " ";                                         

            // Timing and event values are inserted exactly as stored, each followed by a space,
            // and the event is compared in trimmed upper-case form below, so "update" and " UPDATE
            // " both select the UPDATE path.
            BodyStmt += GetValueRelativePath("TIME_TO_TRIGGER_ACTION") + " " + GetValueRelativePath("EVENT_TO_TRIGGER_ACTION") + " ";                        
            XmlNode nodeCol;
            XmlNodeList colNodeList;
            string strCol;
            String colName;
            XmlAttribute atName;


            // Code to fetch the list of columns from the dom for the trigger update action
            // being of type UPDATE and append it in the column list

            if (GetValueRelativePath("EVENT_TO_TRIGGER_ACTION").Trim().ToUpperInvariant().Equals("UPDATE"))
            {

                // The selected update columns are read as child elements of UPDATE_COLUMNS
                // directly under the manager's root element.
                nodeCol = objTriggerUI.MasterModelDOM.SelectSingleNode("/" + objTriggerUI.XMLManagerRootTagName.ToString() + "/UPDATE_COLUMNS");
                bCol = nodeCol.HasChildNodes;
                // The loop body runs at most once, because bCol is set to false at its end; it
                // acts as an if that only fires when the node has children.
                while (bCol)
                {
                    BodyStmt = BodyStmt + "OF ";

                    colNodeList = nodeCol.ChildNodes;

                    foreach (XmlNode tmpItr in colNodeList)
                    {
                        strCol = null;
                        colName = null;                                        
                        // Each column's identifier comes from its name attribute.
                        atName = (XmlAttribute)tmpItr.Attributes.GetNamedItem("name");
                        if (atName == null)
                        {
                            // A column element without a name attribute ends the whole method here
                            // and returns null instead of a partial statement.
                            return strCol;
                        }
                        colName = Utilities.FormatModelIdentifier(atName.Value);
                        BodyStmt = BodyStmt + colName + ", ";             
                    }

                    // Every column is appended with ", ", so the last two characters are cut;
                    // columns A and B give "OF A, B, " and then "OF A, B".
                    BodyStmt = BodyStmt.Substring(0, (BodyStmt.Length - 2));
                    bCol = false;
                }
            }
            BodyStmt = BodyStmt + " ON ";

            // A non-empty schema qualifies the table, giving e.g. "S.TAB" followed by CR LF;
            // otherwise only the formatted table name is written.
            if ((GetValueRelativePath("SCHEMA_NAME") != null) && (GetValueRelativePath("SCHEMA_NAME") != ""))            
            {
                BodyStmt = BodyStmt + Utilities.FormatModelIdentifier(GetValueRelativePath("SCHEMA_NAME")) + "." + Utilities.FormatModelIdentifier(GetValueRelativePath("TABLE_NAME")) + "\x0d\x0a";
            }            
            else
            {
                BodyStmt = BodyStmt + Utilities.FormatModelIdentifier(GetValueRelativePath("TABLE_NAME")) + "\x0d\x0a";
            }

            // REFERENCING is written only when addReferencing finds a correlation name the event
            // can use, which avoids emitting an empty REFERENCING keyword.
            if (addReferencing())
            {
                BodyStmt += "REFERENCING ";

                // UPDATE
                if (GetValueRelativePath("EVENT_TO_TRIGGER_ACTION").Trim().ToUpperInvariant().Equals("UPDATE"))
                {
                    // add old reference
                    if (GetValueRelativePath("OLD_REFERENCE") != null && GetValueRelativePath("OLD_REFERENCE").Trim().Length != 0)
                    {
                        // FOR EACH ROW
                        if (GetValueRelativePath("FREQUENCY_TO_TRIGGER_ACTION")
                             .Trim().ToUpperInvariant().Equals("FOR EACH ROW"))
                        {
                            // FOR EACH ROW uses row correlation names (OLD AS / NEW AS); any other
                            // frequency uses table forms whose spelling depends on the platform:
                            // OS390 gets "OLD TABLE AS", all others get "OLD_TABLE AS".
                            BodyStmt = BodyStmt
                        + "OLD AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                        }
                        else
                        {
                            // zOS
                            if (objTriggerUI.m_dbplatform.Equals("OS390"))
                            {
                                BodyStmt = BodyStmt + "OLD TABLE AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                            }
                                // Linux UNIX Windows
                            else
                            {
                                BodyStmt = BodyStmt + "OLD_TABLE AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                            }                            
                        }
                        
                    }

                    // Add new reference
                    if (GetValueRelativePath("NEW_REFERENCE") != null && GetValueRelativePath("NEW_REFERENCE").Trim().Length != 0)
                    {
                        // FOR EACH ROW
                        if (GetValueRelativePath("FREQUENCY_TO_TRIGGER_ACTION")
                             .Trim().ToUpperInvariant().Equals("FOR EACH ROW"))
                        {
                            BodyStmt = BodyStmt
                        + "NEW AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                        }
                        else
                        {
                            // zOS
                            if (objTriggerUI.m_dbplatform.Equals("OS390"))
                            {
                                BodyStmt = BodyStmt + "NEW TABLE AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                            }
                            // Linux UNIX Windows
                            else
                            {
                                BodyStmt = BodyStmt + "NEW_TABLE AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                            }                            
                        }
                        
                    }
                }

                // INSERT
                else if (GetValueRelativePath("EVENT_TO_TRIGGER_ACTION").Trim().ToUpperInvariant().Equals("INSERT"))
                {
                    // FOR EACH ROW
                    if (GetValueRelativePath("FREQUENCY_TO_TRIGGER_ACTION")
                         .Trim().ToUpperInvariant().Equals("FOR EACH ROW"))
                    {
                        // INSERT has only new values, so only the NEW reference is written;
                        // addReferencing has already required it to be non-empty for this event.
                        BodyStmt = BodyStmt
                    + "NEW AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                    }
                    else
                    {
                        // zOS
                        if (objTriggerUI.m_dbplatform.Equals("OS390"))
                        {
                            BodyStmt = BodyStmt + "NEW TABLE AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                        }
                        // Linux UNIX Windows
                        else
                        {
                            BodyStmt = BodyStmt + "NEW_TABLE AS " + GetValueRelativePath("NEW_REFERENCE") + " ";
                        }                        
                    }
                    
                }
                // DELETE
                else
                {
                    // FOR EACH ROW
                    if (GetValueRelativePath("FREQUENCY_TO_TRIGGER_ACTION")
                         .Trim().ToUpperInvariant().Equals("FOR EACH ROW"))
                    {                       
                        // Any event other than UPDATE or INSERT is handled as DELETE and can
                        // reference only old values.
                        BodyStmt = BodyStmt
                    + "OLD AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                    }
                    else
                    {
                        // zOS
                        if (objTriggerUI.m_dbplatform.Equals("OS390"))
                        {
                            BodyStmt = BodyStmt + "OLD TABLE AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                        }
                        // Linux UNIX Windows
                        else
                        {
                            BodyStmt = BodyStmt + "OLD_TABLE AS " + GetValueRelativePath("OLD_REFERENCE") + " ";
                        }                        
                    }
                    
                }

                // CR LF closes the REFERENCING line so the frequency clause starts on its own
                // line.
                BodyStmt += "\x0d\x0a";
            }

          
            // Frequency is copied as stored while the mode is upper-cased, so "FOR EACH ROW" and
            // "db2sql" yield "FOR EACH ROW MODE DB2SQL".
            BodyStmt = BodyStmt + GetValueRelativePath("FREQUENCY_TO_TRIGGER_ACTION") + " MODE " + GetValueRelativePath("TRIGGER_MODE").ToUpperInvariant()+ "\x0d\x0a";          
            // The condition statement is added only when it is not blank.
            if (GetValueRelativePath("TABLEORVIEW_CONDITION_STMT").Trim().Length != 0)
            {
                if (GetValueRelativePath("TABLEORVIEW_CONDITION_STMT") != null)
                {
                    BodyStmt = BodyStmt + GetValueRelativePath("TABLEORVIEW_CONDITION_STMT") + "\x0d\x0a";
                }
            }
            // The action statement is appended verbatim; no separator is added after it.
            BodyStmt = BodyStmt + GetValueRelativePath("TRIGGER_ACTION_STMT") + "\x0d\x0a";                                  
            String comment = GetValueRelativePath("TRIGGER_COMMENT");
            if (comment != null && comment != "")
            {
                // A non-empty comment becomes a second statement after StatementSeparator; single
                // quotes are doubled so text such as it's is written as 'it''s' inside the SQL
                // literal.
                BodyStmt = BodyStmt + StatementSeparator + "\x0d\x0a";
                BodyStmt = BodyStmt + "COMMENT ON TRIGGER " + v_SchemaTriggerName + " IS '" + comment.Replace("'", "''") + "'";                
            }

            return BodyStmt;
        }

        /// <summary>
        /// Determines whether to add the reference clause or not.
        /// </summary>
        /// <returns>true or false</returns>
        private bool addReferencing()
        {
            // Decides by event which correlation name must be present: UPDATE needs either the old
            // or new reference, INSERT needs the new one, and any other event needs the old one; a
            // blank value counts as absent.
            bool add = false;            
            // UPDATE
            if (GetValueRelativePath("EVENT_TO_TRIGGER_ACTION").Trim().ToUpperInvariant().Equals("UPDATE"))
            {
                // false only when both references are blank, so a single non-blank old or new
                // reference is enough to emit REFERENCING for UPDATE.
                if ((
                    (GetValueRelativePath("OLD_REFERENCE").Trim().Length == 0) || 
                    (GetValueRelativePath("OLD_REFERENCE") == null)
                    )
                    &&
                    (
                    (GetValueRelativePath("NEW_REFERENCE").Trim().Length == 0 || 
                    (GetValueRelativePath("NEW_REFERENCE") == null)
                    )
                    ))
                {
                    add = false;
                }
                else
                {
                    add = true;
                }
            }

            // INSERT
            else if (GetValueRelativePath("EVENT_TO_TRIGGER_ACTION").Trim().ToUpperInvariant().Equals("INSERT"))
            {
                if ((GetValueRelativePath("NEW_REFERENCE").Trim().Length == 0) || (GetValueRelativePath("NEW_REFERENCE") == null))
                {
                    add = false;
                }
                else
                {
                    add = true;
                }
            }

            // DELETE
            else
            {
                if ((GetValueRelativePath("OLD_REFERENCE").Trim().Length == 0) || (GetValueRelativePath("OLD_REFERENCE") == null))
                {
                    add = false;
                }
                else
                {
                    add = true;
                }
            }
            return add;
        }
    }
}

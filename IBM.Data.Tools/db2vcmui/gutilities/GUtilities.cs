/*
 * Static GUI helpers: a process-wide flag marking a database operation in progress, pass-throughs
 * to platform and identifier-length lookups, loading of localized strings with '&' mnemonic
 * markers stripped, filling a ListBox with a connection's non-system schemas, and running the
 * table-type filter dialog. The flag is the only state they share.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;
namespace IBM.Data.Tools.db2vcmui.gutilities
{
    public class GUtilities
    {
		/// <summary>
		/// The field is public, so code can read or write it directly as well as through the two
		/// accessors below; all three reach the same single value.
		/// </summary>
		public static bool DBOperationInProgress;
		public static bool GetDBOperationInProgressFlag()
		{
			return DBOperationInProgress;
		}

		public static void SetDBOperationInProgressFlag(bool inProgress)
		{
			DBOperationInProgress = inProgress;
		}

        public static DbPlatformVersion GetThePlatformDBInfo(ModelConn mc, out bool os390, out bool as400, out bool luw, out bool ids)
        {
            return IBM.Data.Tools.BravoZa.IBMSPMetaDataParser.GetThePlatformDBInfo(mc, out os390, out as400, out luw, out ids);
        }

        /// <summary>
        /// Loads the localized text for xmlID and strips mnemonics: a "(&amp;X)" group is cut
        /// whole, otherwise every '&amp;' is dropped. On any exception it returns the text reached
        /// so far, or "" if loading failed.
        /// </summary>
        public static string GetTheMessageString(string xmlID)
        {
            string newStr = "";
            try
            {
                bool ProcessMnemonic = false;

                newStr = CNLS.loadString(xmlID);

                if (StringUtil.bIsStringValid(newStr))
                {
                    //Check if we need to do anything about the "(&)"
                    int start = 0;
                    start = newStr.IndexOf("(&");
                    // A marker at index 0 is not treated as a group, so "(&S)" alone becomes
                    // "(S)".
                    if (start > 0 && newStr.Length > 4)
                    {
                        //check for the &
                        string firstChar = newStr.Substring(start + 3, 1);
                        // Example: in "Save (&S)", "(&" is at index 5 and ')' at index 8, so
                        // Remove(5, 4) leaves "Save " with its trailing space.
                        if (firstChar.CompareTo(")") == 0)
                        {
                            newStr = newStr.Remove(start, 4);
                            ProcessMnemonic = true;
                        }
                    }

                    //Just remove the '&' pattern
                    if (!ProcessMnemonic)
                    {
                        newStr = newStr.Replace("&", "");
                    }
                }

            }
            catch
            {
            }
            return newStr;
        }

        /// <summary>
        /// Applies the same stripping as GetTheMessageString but without exception handling, so a
        /// null modStr, or a "(&amp;" within three characters of the end, throws to the caller.
        /// </summary>
        public static string replaceAmpersand(string modStr)
        {
            //Check if we need to do anything about the "(&)"
            int  start  = 0;
            start = modStr.IndexOf("(&");

            if (start > 0 && modStr.Length > 4)
            {
                //check for the &
                string  firstChar = modStr.Substring(start + 3, 1); 
                if (firstChar.CompareTo(")") == 0)
                {
                     modStr = modStr.Remove(start, 4);
                     return modStr;
                }
            }   

            //Just remove the '&' pattern
            modStr = modStr.Replace("&", "");
            return modStr;
        }

        public static int GetTheDefaultSQLIdentifierLength(string connXML)
        {
            return IBMVSDesignerUtilities.GetTheDefaultSQLIdentifierLength(connXML);
        }

        /// <summary>
        /// Any exception is swallowed, and any output not yet assigned stays null; the list also
        /// stays null when the server reply is not a SCHEMAS document.
        /// </summary>
        public static void GetListOfSchemas(string dataConn, out System.Windows.Forms.ListBox m_schemaList, out String m_defaultSchemaName)
        {
            m_schemaList  = null;
            m_defaultSchemaName = null;
            try
            {
                IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null); // model
                ModelConn mc = IBM.Data.Tools.db2vcxml.XmlObjectUtil.setModelConnFromNode(dataConn);
        
                //////////////////////////////////////////////////////
                // first get default shema and shema list
                String defaultSchema = mc.DefaultOwner;
                // A whitespace-only owner counts as missing, so the default schema is used
                // instead.
                if (defaultSchema == null || defaultSchema.Trim().Length == 0)
                    defaultSchema = mc.DefaultSchema;
                if (defaultSchema != null)
                    defaultSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(defaultSchema);
                m_defaultSchemaName = defaultSchema;

                String ret = model.getServerObjects(ObjectType.SCHEMA, new Filter(), mc.ConnName, true, false);
                if (ret == null || ret.Trim().Length == 0 || !ret.Trim().ToUpperInvariant().StartsWith("<SCHEMAS"))
                    return;

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(ret);

                XmlNode schemas = xmldoc.SelectSingleNode("/SCHEMAS");
                if (schemas == null)
                    return;

                XmlNodeList schemaList = schemas.SelectNodes("SCHEMA");
                String schemaname;

                System.Windows.Forms.ListBox lbox = new System.Windows.Forms.ListBox();
                foreach (XmlNode xmlNODE in schemaList)
                {
                    schemaname = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmlNODE, "SCHEMANAME"));
                    // The names are formatted before this test, so the system-schema check sees
                    // the formatted form.
                    if (!DB2SQLParserAnalyzer.IsSystemSchema(schemaname))
                        lbox.Items.Add(schemaname);
                }
                m_schemaList  = lbox;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Preloads the dialog with tblTypeFilterIn and returns its filter string only on OK. Any
        /// other result yields "" rather than the input filter.
        /// </summary>
        public static void showTblTypeFormDlg(System.Windows.Forms.IWin32Window owner, string tblTypeFilterIn, out string tblTypeFilterOut)
        {
            TableTypeForm f = new TableTypeForm();
            f.lblSelect_Label = CNLS.loadString("TBL_TYPE_FLTR_LBL_USEROPT");
            tblTypeFilterOut = "";
            f.setFilter(tblTypeFilterIn);
			if (f.ShowDialog(owner) == DialogResult.OK) 
			{
				tblTypeFilterOut = f.getFilterString();
			}
			f.Dispose();
        }

    }
}

/*
 * Holds the object filter settings for one folder of a connection and turns them into SQL
 * condition fragments. The object constructed with a provider object copies the connection-level
 * filter info and picks its folder's name filter in SetFilterInfo. The two-argument
 * GetFilterString builds a " where ..." clause from several inputs: the name prefix, the user's
 * schema list, the connection string's schema list, iSeries "*ALL" handling, system-schema
 * exclusion and module refinement. It hands the case with no connection schema list to
 * setSchemaFilter. That method can rewrite SchemaFilter and fill DbNameFilter on the object as
 * side effects, so later calls see the changed values. The three-argument overload builds a
 * simpler fragment starting with " and ", meant to be appended to an existing condition.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IBM.Data.Tools.Provider.Common
{
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Utilities.Common;

    public class VSFilter
    {
        /// <summary>
        /// Defaults to true, so when no schema filter is given the generated SQL drops schemas
        /// matching 'SYS%' (or 'sys%' on IDS) unless this is switched off.
        /// </summary>
        private bool excludeSystemSchemas = true;
        /// <summary>
        /// May hold several schemas separated by commas or spaces, possibly quoted. On servers with
        /// module support it may hold "SCHEMA.MODULE". GetFilterString and setSchemaFilter strip
        /// quotes and the module part from it in place.
        /// </summary>
        String schemaFilter;
        public String SchemaFilter
        {
            get { return schemaFilter; }
            set { schemaFilter = value; }
        }

        /// <summary>
        /// Left empty by SetFilterInfo. GetFilterString fills it from the connection string's
        /// database name when it is still empty.
        /// </summary>
        String dbnameFilter;
        public String DbNameFilter
        {
            get { return dbnameFilter; }
            set { dbnameFilter = value; }
        }

        /// <summary>
        /// Only copied from the connection filter info here. The XmlElement attribute fixes its
        /// serialized element name.
        /// </summary>
        String tableTypesFilter;
        [XmlElement("TableTypesFilter")]
        public String TableTypesFilter
        {
            get { return tableTypesFilter; }
            set { tableTypesFilter = value; }
        }

        /// <summary>
        /// Name filter for the folder, taken from the FolderOptions row whose second column equals
        /// the folder name. The two-argument GetFilterString uses it as a LIKE prefix by appending
        /// '%'.
        /// </summary>
        String filter;
        public String Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        /// <summary>
        /// Defaults to true. This class only stores the flag.
        /// </summary>
        private bool refreshOnIDELoad = true;

        public bool RefreshOnIDELoad
        {
            get { return refreshOnIDELoad; }
            set { refreshOnIDELoad = value; }
        }
        /// <summary>
        /// Defaults to true. This class only stores the flag.
        /// </summary>
        private bool discoverResultSets = true;
        public bool DiscoverResultSets
        {
            get { return discoverResultSets; }
            set { discoverResultSets = value; }
        }

        public bool ExcludeSystemSchemas
        {
            get { return excludeSystemSchemas; }
            set { excludeSystemSchemas = value; }
        }

        /// <summary>
        /// Provider object whose connection, folder name and DbConnection drive every method here.
        /// It must be set before SetFilterInfo or GetFilterString run, because both dereference it
        /// without a null check.
        /// </summary>
        VSDbProviderObjectBase dbObjectBase;
        public VSDbProviderObjectBase DbObjectBase
        {
            get { return dbObjectBase; }
            set { dbObjectBase = value; }
        }

        /// <summary>
        /// Leaves dbObjectBase null and all settings at their defaults. Callers must assign
        /// DbObjectBase before building filter SQL.
        /// </summary>
        public VSFilter()
        {
        }
        /// <summary>
        /// Loads the connection's filter settings immediately, so the object is ready for
        /// GetFilterString.
        /// </summary>
        public VSFilter(VSDbProviderObjectBase dbObjectBase)
        {
            this.dbObjectBase = dbObjectBase;
            SetFilterInfo();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Brien
        /// becomes O''Brien. Null is passed through as null.
        /// </summary>
        private static String EscapeLiteral(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies settings only when the connection has filter info and the folder name is
        /// non-empty. Otherwise every field keeps its current value. Filter also keeps its previous
        /// value when no FolderOptions row matches this folder.
        /// </summary>
        internal void SetFilterInfo()
        {
            // Added to prevent crashes when changing a connection (with the same name) where expanded.
            if (dbObjectBase.VsConnectionInst.ConnFilterInfo != null && (dbObjectBase.FolderName != null && dbObjectBase.FolderName.Length > 0))
            {
                SchemaFilter = dbObjectBase.VsConnectionInst.ConnFilterInfo.SchemaFilter;
                DbNameFilter = dbObjectBase.VsConnectionInst.ConnFilterInfo.DbNameFilter;
                TableTypesFilter = dbObjectBase.VsConnectionInst.ConnFilterInfo.TableTypesFilter;
                ExcludeSystemSchemas = dbObjectBase.VsConnectionInst.ConnFilterInfo.ExcludeSystemSchemas;
                // Reads only the first table of FolderOptions and addresses its columns by
                // position: column 1 is compared with the folder name (case-sensitive) and column
                // 2 is the filter. The first matching row wins.
                foreach (DataRow r in dbObjectBase.VsConnectionInst.ConnFilterInfo.FolderOptions.Tables[0].Rows)
                {
                    if (string.Compare(r[1].ToString(), dbObjectBase.FolderName) == 0)
                    {
                        Filter = r[2].ToString();
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Both column names must be non-empty, otherwise an ArgumentException is thrown. That
        /// check sits outside the try block, so it is not wrapped. Any later failure, including a
        /// null connection or folder name, becomes a VSFilterException carrying the original as its
        /// inner exception.
        /// </summary>
        public String GetFilterString(String schemaFilterColumnName, String nameFilterColumnName)
        {
            if ((schemaFilterColumnName == null) || (schemaFilterColumnName.Length == 0) ||
                (nameFilterColumnName == null) || (nameFilterColumnName.Length == 0))
            {
                throw new System.ArgumentException("GetFilterString");
            }

            // Stays null when no step adds a condition, e.g. no name filter, no schema lists and
            // ExcludeSystemSchemas off on a non-IDS platform. Callers must accept a null result.
            String myFilter = null;
            if ((Filter != null) && (Filter.Length != 0))
            {
                // Start of the clause. With Filter "EMP" and name column TABNAME this gives "
                // where RTRIM(TABNAME) like 'EMP%'". Later schema steps either extend this text
                // or, in the "*ALL" branches, rebuild it from scratch.
                myFilter = " where RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "%'";
            }

            // These flags are passed by reference to setSchemaFilter, which sets usrlibl when the
            // schema filter contains "*USRLIBL".
            bool usrlibl = false, all = false, iseriesConn = false;

            IBM.Data.Tools.BravoZa.DataConn dc = null;
            
            try
            {
                dc = dbObjectBase.VsConnectionInst.DataConn;
            
                // The connection counts as iSeries when the platform name, upper-cased with the
                // invariant culture, equals "AS400".
                if ( dc != null && dc.VsConnInst != null && dc.VsConnInst.DataConn != null && 
                        (dc.VsConnInst.DataConn.DbPlatformName.ToUpperInvariant() == "AS400" ))
                    iseriesConn = true;

                // We need to check before we set schema based on list supplied by user, for list supplied by user we need 
                // to also consider *ALL / *ALL / * (case in-sensitive) combinations as indicator to pick everything.


                if (SchemaFilter != null && SchemaFilter.Length != 0)
                {    
                    // An exact "*ALL" substring in the user's schema filter on iSeries replaces
                    // the whole clause with one that matches every schema. System schemas and the
                    // name prefix are then re-added as AND terms, e.g. " where RTRIM(S) like
                    // '*ALL' OR RTRIM(S) like '%' AND S not like 'SYS%'  AND RTRIM(N) like
                    // 'EMP%'".
                    if (iseriesConn && SchemaFilter.Contains("*ALL"))
                    {
                        myFilter = " where RTRIM(" + schemaFilterColumnName + ") like '*ALL' OR RTRIM("
                            + schemaFilterColumnName + ") like '%'";
                        if (ExcludeSystemSchemas)
                            myFilter = myFilter + " AND " + schemaFilterColumnName + " not like 'SYS%' ";
                        if (Filter != null && Filter.Length != 0)
                            myFilter = myFilter + " AND RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "%'";
                    }
                    else
                    {
                        // The schema list comes from the connection settings of DB2 or Informix
                        // connections only. For any other connection type it stays null, and the
                        // work goes to setSchemaFilter.
                        String schList = null;
                        if (dbObjectBase.DbConnection is IBM.Data.DB2.DB2Connection)
                            schList = (dbObjectBase.DbConnection as IBM.Data.DB2.DB2Connection)._connSettings._kwSchemaList;
                        else if (dbObjectBase.DbConnection is IBM.Data.Informix.IfxConnection)
                            schList = (dbObjectBase.DbConnection as IBM.Data.Informix.IfxConnection)._connSettings._kwSchemaList;

                        // When the connection string carries a schema list, the user's schemas are
                        // merged with it instead of replacing it.
                        if ( schList != null && schList.Trim().Length > 0 )
                        {
                            if (iseriesConn && schList.Contains("*ALL"))
                            {
                                myFilter = " where RTRIM(" + schemaFilterColumnName + ") like '*ALL' OR RTRIM("
                                    + schemaFilterColumnName + ") like '%'";
                                if (ExcludeSystemSchemas)
                                    myFilter = myFilter + " AND " + schemaFilterColumnName + " not like 'SYS%' ";
                                if (Filter != null && Filter.Length != 0)
                                    myFilter = myFilter + " AND RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "%'";
                            }
                            else
                            {
                                // Stays null unless module support is reported and SchemaFilter is
                                // non-empty. The module refinement below only reads it after the
                                // same feature check and a non-empty SchemaFilter, so it is set
                                // whenever that code reaches it.
                                string[] schPm = null;

                                // SQL ZOS supports modules, so get module name
                                if (dbObjectBase != null && dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                                {
                                    // Splits "SCHEMA.MODULE" and keeps only the schema part in
                                    // SchemaFilter, e.g. "APP.PKG" gives schPm {"APP","PKG"} and
                                    // SchemaFilter "APP". This change persists on the object.
                                    if (SchemaFilter != null && SchemaFilter.Trim().Length > 0)
                                    {
                                        schPm = SchemaFilter.Split('.');
                                        SchemaFilter = schPm[0];
                                    }
                                }
                                // Double and single quotes are removed from the connection list
                                // before splitting, so "\"A\",'B'" yields A and B.
                                schList = schList.Replace("\"", "");
                                schList = schList.Replace("'", "");
                                char[] cSplits = { ',' };
                                String[] ss = null;
                                String[] ss1 = null;

                                // This split keeps empty entries, so "A,,B" gives three elements,
                                // one of them empty, and they are passed on as they are.
                                ss = schList.Split(cSplits);
                                SchemaFilter = SchemaFilter.Replace("\"", "");
                                SchemaFilter = SchemaFilter.Replace("'", "");
                                // The user's list is split on commas if any comma is present,
                                // otherwise on spaces. "A B" gives {A, B}, while "A, B" gives
                                // {"A", " B"} with the leading space kept.
                                if (SchemaFilter.Contains(","))
                                {
                                    char[] cSplits1 = { ',' };
                                    ss1 = SchemaFilter.Split(cSplits1, StringSplitOptions.RemoveEmptyEntries);
                                }
                                else
                                {
                                    char[] cSplits1 = { ' ' };
                                    ss1 = SchemaFilter.Split(cSplits1, StringSplitOptions.RemoveEmptyEntries);
                                }
                                // The connection's schemas come first, followed by the user's
                                // schemas, with no duplicate removal. The combined array and the
                                // current fragment go to addMultipleSchFiltering, and its result
                                // replaces myFilter.
                                String[] sSeq =  new String[ss.Length + ss1.Length];
                                ss.CopyTo(sSeq,0);
                                ss1.CopyTo(sSeq,ss.Length);
                                myFilter = VSProviderFactory.addMultipleSchFiltering(schemaFilterColumnName, myFilter, sSeq, iseriesConn, excludeSystemSchemas, dbObjectBase.DbConnection);

                                // SQL ZOS supports modules, so refine based on module name
                                if (dc != null && dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                                {
                                    // Module refinement applies only to the PROCSCHEMA/PROCNAME
                                    // column pair here, and to ROUTINESCHEMA/SPECIFICNAME in the
                                    // branch below, compared after trimming and case-sensitively.
                                    // When the text after the dot equals the fixed marker string,
                                    // no module condition is added.
                                    if (schemaFilterColumnName != null && schemaFilterColumnName.Trim().Equals("PROCSCHEMA") &&
                                        nameFilterColumnName != null && nameFilterColumnName.Trim().Equals("PROCNAME"))
                                    {
                                        if (SchemaFilter != null && SchemaFilter.Trim().Length > 0 &&
                                           (schPm.Length == 1 || (schPm.Length > 1 && !"IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504".Equals(schPm[1]))))
                                        {
                                            // "APP.PKG" appends " and ROUTINEMODULENAME = 'PKG'".
                                            // A plain "APP" appends " and ROUTINEMODULENAME IS
                                            // NULL", limiting results to routines outside any
                                            // module. Only the second dot-separated part is used.
                                            if (schPm.Length > 1)
                                            {
                                                myFilter = myFilter + " and ROUTINEMODULENAME = '" + EscapeLiteral(schPm[1]) + "'";
                                            }
                                            else
                                            {
                                                myFilter = myFilter + " and ROUTINEMODULENAME IS NULL";
                                            }
                                        }
                                    }
                                    else if (schemaFilterColumnName != null && schemaFilterColumnName.Trim().Equals("ROUTINESCHEMA") &&
                                             nameFilterColumnName != null && nameFilterColumnName.Trim().Equals("SPECIFICNAME") &&
                                             SchemaFilter != null && SchemaFilter.Trim().Length > 0 &&
                                             (schPm.Length == 1 || (schPm.Length > 1 && !"IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504".Equals(schPm[1]))))
                                    {
                                        if (schPm.Length > 1)
                                        {
                                            myFilter = myFilter + " and ROUTINEMODULENAME = '" + EscapeLiteral(schPm[1]) + "'";
                                        }
                                        else
                                        {
                                            myFilter = myFilter + " and ROUTINEMODULENAME IS NULL";
                                        }
                                    }
                                }
                            }
                        }
                        else
                            setSchemaFilter(schemaFilterColumnName, nameFilterColumnName, ref myFilter, ref usrlibl, ref all, iseriesConn, dc);
                    }
                }
                else
                {
                    // With no user schema filter, the connection string's schema list alone
                    // decides which schemas appear.
                    String schList = null;
                    if (dbObjectBase.DbConnection is IBM.Data.DB2.DB2Connection)
                        schList = (dbObjectBase.DbConnection as IBM.Data.DB2.DB2Connection)._connSettings._kwSchemaList;
                    else if (dbObjectBase.DbConnection is IBM.Data.Informix.IfxConnection)
                        schList = (dbObjectBase.DbConnection as IBM.Data.Informix.IfxConnection)._connSettings._kwSchemaList;

                    if ( schList != null && schList.Trim().Length > 0 )
                    {
                        if (iseriesConn && schList.Contains("*ALL"))
                        {
                            myFilter = " where RTRIM(" + schemaFilterColumnName + ") like '*ALL' OR RTRIM("
                                + schemaFilterColumnName + ") like '%'";
                            if (ExcludeSystemSchemas)
                                myFilter = myFilter + " AND " + schemaFilterColumnName + " not like 'SYS%' ";
                            if (Filter != null && Filter.Length != 0)
                                myFilter = myFilter + " AND RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "%'";
                        }
                        else
                        {
                            schList = schList.Replace("\"", "");
                            schList = schList.Replace("'", "");
                            char[] cSplits = { ',' };
                            String[] ss = null;

                            // Unlike the merge above, this split drops empty entries, so "A,,B"
                            // yields just A and B.
                            ss = schList.Split(cSplits, StringSplitOptions.RemoveEmptyEntries);
                            myFilter = VSProviderFactory.addMultipleSchFiltering(schemaFilterColumnName, myFilter, ss, iseriesConn, excludeSystemSchemas, dbObjectBase.DbConnection);
                        }
                    }
                    else
                        setSchemaFilter(schemaFilterColumnName, nameFilterColumnName, ref myFilter, ref usrlibl, ref all, iseriesConn, dc);
                }
                // Fills DbNameFilter from the connection string's database name when it is empty.
                // The value persists after this call even though the returned SQL does not use it.
                if (string.IsNullOrEmpty(DbNameFilter))
                {
                    if (dbObjectBase.DbConnection is IBM.Data.DB2.DB2Connection)
                        DbNameFilter = (dbObjectBase.DbConnection as IBM.Data.DB2.DB2Connection)._connSettings._kwDBName;
                    else if (dbObjectBase.DbConnection is IBM.Data.Informix.IfxConnection)
                        DbNameFilter = (dbObjectBase.DbConnection as IBM.Data.Informix.IfxConnection)._connSettings._kwDBName;
                }
            }
            catch (Exception e)
            {
                throw new VSFilterException("Could not create filter SQL", e);
            }

            return myFilter;
        }

        /// <summary>
        /// Builds the schema part of the clause when the connection string has no schema list. It
        /// updates myFilter and usrlibl in place and may strip the module part from SchemaFilter.
        /// </summary>
        void setSchemaFilter(String schemaFilterColumnName, String nameFilterColumnName,
            ref String myFilter, ref bool usrlibl, ref bool all, bool iseriesConn, IBM.Data.Tools.BravoZa.DataConn dc)
        {// Handels fixing the filter
            String[] schPm = null;
            bool moduleSchema = false;

            // SQL ZOS supports modules, so get rid of module part
            if (dbObjectBase != null && dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
            {
                if (SchemaFilter != null && SchemaFilter.Trim().Length > 0)
                {
                    // moduleSchema is true only when the filter contained a dot. Only then does
                    // the module refinement at the end run, so a plain "APP" gets no
                    // ROUTINEMODULENAME condition on this path.
                    if (schemaFilter.Contains("."))
                        moduleSchema = true;
                    schPm = SchemaFilter.Split('.');
                    SchemaFilter = schPm[0];
                }
            }

            if (SchemaFilter != null && SchemaFilter.Length != 0)
            {
                // usrlibl is set from an exact "*USRLIBL" substring, before any quote stripping.
                usrlibl = schemaFilter.Contains("*USRLIBL");
                if (iseriesConn && SchemaFilter.Contains("*ALL"))
                {
                    myFilter = " where RTRIM(" + schemaFilterColumnName + ") like '*ALL' OR RTRIM(" + schemaFilterColumnName + ") like '%'";
                    if (ExcludeSystemSchemas)
                       myFilter = myFilter + " AND " + schemaFilterColumnName + " not like 'SYS%' ";
                    if (Filter != null && Filter.Length != 0)
                        myFilter = myFilter + " AND RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "%'";
                }
                else
                {
                    // These lines write the backing field directly. Quotes are stripped, then the
                    // list is split on commas when any comma is present, else on spaces, with
                    // empty entries dropped. For example, "'A' 'B'" gives {A, B}.
                    schemaFilter = schemaFilter.Replace("\"", "");
                    schemaFilter = schemaFilter.Replace("'", "");
                    string[] schSpl = null;
                    if (schemaFilter.Contains(","))
                    {
                        char[] cSplits = { ',' };
                        schSpl = schemaFilter.Split(cSplits, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        char[] cSplits = { ' ' };
                        schSpl = schemaFilter.Split(cSplits, StringSplitOptions.RemoveEmptyEntries);
                    }
                    
                    myFilter = VSProviderFactory.addMultipleSchFiltering(schemaFilterColumnName, myFilter, schSpl, iseriesConn, excludeSystemSchemas, dbObjectBase.DbConnection);
                   
                }

            }
            else if (ExcludeSystemSchemas)
            {
                // The platform name must equal "IDS" exactly after trimming. For the folders named
                // "Procedures" and "Functions" the lower-case 'sys%' test goes on the schema
                // column. For other folders it goes on the name column.
                if ((dc.DbPlatformName.Trim()).Equals("IDS"))
                {
                    if (dbObjectBase.FolderName.Equals("Procedures") || dbObjectBase.FolderName.Equals("Functions"))
                    {
                        if (myFilter != null && myFilter.Length != 0)
                            myFilter = myFilter + " and " + schemaFilterColumnName + " not like 'sys%'";
                        else
                            myFilter = " where " + schemaFilterColumnName + " not like 'sys%' ";
                    }
                    else
                    {
                        // For IDS folders other than procedures and functions, names rather than
                        // schemas starting with 'sys' are excluded.
                        if (myFilter != null && myFilter.Length != 0)
                            myFilter = myFilter + " and " + nameFilterColumnName + " not like 'sys%'";
                        else
                            myFilter = " where " + nameFilterColumnName + " not like 'sys%' ";
                    }
                }
                else
                {
                    // On other platforms, schemas matching upper-case 'SYS%' are dropped. The
                    // condition is joined with " and " when the name prefix is already present,
                    // otherwise it opens a new " where ".
                    if (myFilter != null && myFilter.Length != 0)
                        myFilter = myFilter + " and " + schemaFilterColumnName + " not like 'SYS%'";
                    else
                        myFilter = " where " + schemaFilterColumnName + " not like 'SYS%' ";
                }
            }
            else
            {
                // With exclusion off, IDS procedure and function folders are limited to the owners
                // sysproc, sysibm and informix. The fragment refers to the alias p, so the
                // caller's query must define it. Other platforms and folders get nothing added.
                if ((dc.DbPlatformName.Trim()).Equals("IDS"))
                {
                    if (dbObjectBase.FolderName.Equals("Procedures") || dbObjectBase.FolderName.Equals("Functions"))
                    {
                        if (myFilter != null && myFilter.Length != 0)
                            myFilter = myFilter + " and ((p.owner = 'sysproc') or (p.owner = 'sysibm') or (p.owner = 'informix'))";
                        else
                            myFilter = " where ((p.owner = 'sysproc') or (p.owner = 'sysibm') or (p.owner = 'informix'))";
                    }
                }
            }

            // SQL ZOS supports modules, so refine based on module name
            if (moduleSchema && dc != null && dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
            {
                if (schemaFilterColumnName != null && schemaFilterColumnName.Trim().Equals("PROCSCHEMA") &&
                    nameFilterColumnName != null && nameFilterColumnName.Trim().Equals("PROCNAME"))
                {
                    if (SchemaFilter != null && SchemaFilter.Trim().Length > 0 &&
                       (schPm.Length == 1 || (schPm.Length > 1 && !"IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504".Equals(schPm[1]))))
                    {
                        if (schPm.Length > 1)
                        {
                            myFilter = myFilter + " and ROUTINEMODULENAME = '" + EscapeLiteral(schPm[1]) + "'";
                        }
                        else
                        {
                            myFilter = myFilter + " and ROUTINEMODULENAME IS NULL";
                        }
                    }
                }
                else if (schemaFilterColumnName != null && schemaFilterColumnName.Trim().Equals("ROUTINESCHEMA") &&
                         nameFilterColumnName != null && nameFilterColumnName.Trim().Equals("SPECIFICNAME") &&
                         SchemaFilter != null && SchemaFilter.Trim().Length > 0)
                {
                    if (schPm.Length == 1 || (schPm.Length > 1 && !"IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504".Equals(schPm[1])))
                    {
                        if (schPm.Length > 1)
                        {
                            myFilter = myFilter + " and ROUTINEMODULENAME = '" + EscapeLiteral(schPm[1]) + "'";
                        }
                        else
                        {
                            myFilter = myFilter + " and ROUTINEMODULENAME IS NULL";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fragment that starts with " and " for appending after an existing WHERE.
        /// Patterns are used as given, with no '%' appended, so any wildcards must be in Filter or
        /// SchemaFilter. There is no connection schema list, iSeries or module handling. It returns
        /// null when there is no name filter, no schema filter and exclusion is off.
        /// </summary>
        public String GetFilterString(String schemaFilterColumnName, String nameFilterColumnName, bool bjustandded)
        {
            if ((schemaFilterColumnName == null) || (schemaFilterColumnName.Length == 0) ||
                (nameFilterColumnName == null) || (nameFilterColumnName.Length == 0))
            {
                throw new System.ArgumentException("GetFilterString");
            }

            String myFilter = null;
            try
            {
                if ((Filter != null) && (Filter.Length != 0))
                {
                    // With Filter "EMP%" and column TABNAME this gives " and RTRIM(TABNAME) like
                    // 'EMP%'".
                    myFilter = " and RTRIM(" + nameFilterColumnName + ") like '" + EscapeLiteral(Filter) + "'";
                }

                if ((SchemaFilter != null) && (SchemaFilter.Length != 0))
                {
                    if (myFilter != null && myFilter.Length != 0)
                        myFilter = myFilter + " and RTRIM(" + schemaFilterColumnName + ") like '" + EscapeLiteral(SchemaFilter) + "'";
                    else
                    {
                        // myFilter is null or empty here, and concatenating null yields an empty
                        // string. SchemaFilter "APP" on column TABSCHEMA therefore gives " and
                        // RTRIM(TABSCHEMA) like 'APP'".
                        myFilter = myFilter + " and RTRIM(" + schemaFilterColumnName + ") like '" + EscapeLiteral(SchemaFilter) + "'";
                    }
                }
                else if (ExcludeSystemSchemas)
                {
                    if (myFilter != null && myFilter.Length != 0)
                        myFilter = myFilter + " and " + schemaFilterColumnName + " not like 'SYS%'";
                    else
                        myFilter = " and " + schemaFilterColumnName + " not like 'SYS%' ";
                }
            }
            catch (Exception e)
            {
                throw new VSFilterException("Could not create filter SQL", e);
            }

            return myFilter;
        }
    }
}

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;


using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.ModelExtension.Common
{
    /// <summary>
    /// Default model extension that maps hierarchy type names to folder provider readers and
    /// filters schema lists by the user's filter.
    /// </summary>
    public class MExtension : MExtensionBase
    {
        #region "buildTypes"

        #region "Enumeration methods"
        /// <summary>
        /// This method is invoked from the AdoDotNetTableReader and helps render the UI for the enumerator.
        /// </summary>
        public virtual DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, string sort)
        {
            DataReader dataReader = null;
            //typeName is table__se from hier
            //typeName should match Column by default or Table if no Column support
            //in this method we will return 
            // a) The TABLE folder instance without Columns  
            // b) Table folder instance with Columns

            try
            {

                //CheckURI to determine if this is an SE extension call or WB:
                EnvDTE.Document aspnetdoc = VSServiceProvider.DteInst.ActiveDocument;
                EnvDTE.Window doc1window = VSServiceProvider.DteInst.ActiveWindow;
                if (aspnetdoc != null && aspnetdoc.Name != null && aspnetdoc.Name.Length != 0)
                {
                    // An active .aspx document turns a plain hierarchy type such as "Table" into
                    // "Table_WB" and ignores identifier quotes; every other case includes them.
                    if (aspnetdoc.Name.Contains(".aspx") && !typeNameFromHier.Contains("__"))
                    {
                        //this is aspnetdoc
                        typeNameFromHier = typeNameFromHier + "_WB";
                        vsConnection.VsProviderInst.SetQuoteIgnore();
                    }
                    else if (aspnetdoc.Name.Contains(".edmx") && vsConnection.EDMProcedureFolderProvider != null && typeNameFromHier.Equals("Procedure") && doc1window != null && doc1window.Caption != null && doc1window.Caption.Length != 0 && doc1window.Caption.Equals("Model Browser"))
                    {
                        vsConnection.EDMProcedureFolderProvider.ISEDM = true;
                        vsConnection.VsProviderInst.SetQuoteInclude();
                    }
                    else
                    {
                        vsConnection.VsProviderInst.SetQuoteInclude();
                    }
                }
                else
                {
                    vsConnection.VsProviderInst.SetQuoteInclude();
                }

         
                //check for the call from Lookups (this is a WA free design)
                VSDbFolderFactory.CreateDbFolder(vsConnection, typeName);
                
                // Branch order matters: the _WB names must be tested before the generic typeName
                // prefixes, because "Table_WB" also starts with "Table".
                if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Table__SE",true, null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        //Get the DataReader

                        dataReader = vsConnection.TablesFolderProvider.GetDataReaderDbObject();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Table_WB",true, null))
                {
                
                    if (vsConnection.TablesFolderProvider != null)
                    {                        
                        dataReader = vsConnection.TablesFolderProvider.GetDataReaderDbObjectLookupCacheWB();
                    }
                }              
                else if (typeName.StartsWith("Table",true,null))
                {
                    //Use PE
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.TablesFolderProvider.GetDataReaderDbObjectLookupCache();                   
                    }
                }
                else if (typeName.StartsWith("Column",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.TablesFolderProvider.GetDataReaderDbObject();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("View__SE", true, null))
                {
                    if (vsConnection.ViewsFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.ViewsFolderProvider.GetDataReaderDbObject();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("View_WB", true, null))
                {
                    if (vsConnection.ViewsFolderProvider != null)
                    {                        
                        dataReader = vsConnection.ViewsFolderProvider.GetDataReaderDbObjectLookupCacheWB();
                    }
                }
                else if (typeName.StartsWith("View",true,null))
                {
                    if (vsConnection.ViewsFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.ViewsFolderProvider.GetDataReaderDbObjectLookupCache();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Procedure__SE",true, null))
                {
                    if (vsConnection.ProceduresFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.ProceduresFolderProvider.GetDataReaderDbObject();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Procedure_WB",true, null))
                {
                    if (vsConnection.ProceduresFolderProvider != null)
                    {                        
                        dataReader = vsConnection.ProceduresFolderProvider.GetDataReaderDbObjectLookupCacheWB();
                    }
                }
                else if (typeName.StartsWith("Proc",true,null))
                {
                    if (vsConnection.EDMProcedureFolderProvider != null && vsConnection.EDMProcedureFolderProvider.ISEDM)
                    {                        
                        dataReader = vsConnection.EDMProcedureFolderProvider.GetDataReaderDbObjectLookupCache();
                    }
                    else if (vsConnection.ProceduresFolderProvider != null)
                    {                        
                        dataReader = vsConnection.ProceduresFolderProvider.GetDataReaderDbObjectLookupCache();
                    }
                }
                else if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Function__SE",true, null))
                {
                    if (vsConnection.FuncFolderProvider != null)
                    {
                        //Get the DataReader
                        dataReader = vsConnection.FuncFolderProvider.GetDataReaderDbObject();
                    }
                }
                else if (typeName.StartsWith("Func",true,null))
                {
                    if (vsConnection.FuncFolderProvider != null)
                    {
                      dataReader = vsConnection.FuncFolderProvider.GetDataReaderDbObjectLookupCache();
                    }
                }
                    
                else if (typeName.StartsWith("PrimaryKey",true,null))
                {
                
                     if (vsConnection.PrimaryKeysObjectProvider != null)
                     {
                           //Get the DataReader
                          dataReader = vsConnection.PrimaryKeysObjectProvider.GetDataReaderDbObject();
                      }                  

                }
                else if (typeName.StartsWith("Schemas",true,null))
                {
                     if (vsConnection.SchemaObjectProvider != null)
                     {
                        dataReader = vsConnection.SchemaObjectProvider.GetDataReaderDbObject();
                             
                     }
                }
            }
            catch (Exception)
            {
            }

            //As part of the fix so that user defined filter is respected...
            //We are using the ALternate DataSourceRowEnumerator.GetRowsCollection to use
            //IDataSourceInformation.GetSchemaSchema which returns all schema and we manually removed
            //all the schemas that do not match the user defined filter.

            if (typeNameFromHier != null && typeNameFromHier.Length != 0 && typeNameFromHier.StartsWith("Schema__SE", true, null))
            {
                AdoDotNetDataTableReader readerTable = dataReader as AdoDotNetDataTableReader;
                Hashtable hs = new Hashtable();

                string tmpUserDefinedFilter = null;
                
                FilterInfo tmpFilterInfo = null;

                string[] tmpSchemaFilterList = null;

                //Set the tmpFilterInfo object here..
                try
                {
                    // The user filter is read from the VS cache, and the base schema list from the
                    // DB2 connection settings is appended to it; with an empty cached filter the
                    // base schema list alone is used.
                    tmpFilterInfo = vsConnection.SetFilterInfoFromVSCache(vsConnection.DbConnectionInst.ConnectionString);
                    
                    if (tmpFilterInfo != null)
                    {
                        tmpUserDefinedFilter = tmpFilterInfo.SchemaFilter;
                        if (tmpUserDefinedFilter != null && tmpUserDefinedFilter.Trim().Length == 0)
                            tmpUserDefinedFilter = null;
                    }

                    //start fix for LUW customer issue
                    //base connection string is not properly stored in memory
                    //in VSServiceProvider -- StoreFilterObject not invoked on
                    //pressing Test Connection / OK button from Connect to Database 
                    //UI
                    //This results in tmpUserDefinedFilter being null even when
                    //user had specified a base schema list in the Filter 
                    //Information while creating connection object
                    //fix: to use base schema list from connection settings 
                    //and proceed with filtering schemas from datareader using the supplied list 
                    //then tmpUserDefinedFilter will be appended with 
                    //base schema list and hence all the associated valid schemas will be maintained 

                    if (tmpUserDefinedFilter != null || (((DB2Connection)vsConnection.DbConnectionInst)._connSettings._kwSchemaList != null && ((DB2Connection)vsConnection.DbConnectionInst)._connSettings._kwSchemaList.Trim('"').Trim().Length != 0))
                    {
                        if (((DB2Connection)vsConnection.DbConnectionInst)._connSettings._kwSchemaList != null)
                        {
                            tmpUserDefinedFilter = tmpUserDefinedFilter + " " + ((DB2Connection)vsConnection.DbConnectionInst)._connSettings._kwSchemaList.Trim('"');
                        }
                        tmpUserDefinedFilter = tmpUserDefinedFilter.Replace("\"","");
                        tmpUserDefinedFilter = tmpUserDefinedFilter.Replace("'", "");
                        if (tmpUserDefinedFilter.Contains(","))
                            tmpUserDefinedFilter = tmpUserDefinedFilter.Replace(",", " ");
                        char[] delimiter = { ' ' };
                        // Quotes are stripped and commas treated as spaces, e.g. "'A', B" becomes
                        // the tokens A and B.
                        tmpSchemaFilterList = tmpUserDefinedFilter.Split(delimiter, StringSplitOptions.RemoveEmptyEntries
                        );
                    }
                    //end fix for LUW customer issue

                }
                catch
                {
                }


                if (readerTable != null)
                {
                    System.Data.DataTable dt = readerTable.InnerDataTable;

                    // Removing a row invalidates the foreach enumerator, so each removal restarts
                    // the scan from the first row.
                    bool restartScan = true;
                    while (restartScan)
                    {
                        restartScan = false;
                        foreach (DataRow dr in dt.Rows)
                        {
                            try
                            {
                                // A duplicate schema name makes Add throw, and the catch removes
                                // that row; hs is rebuilt on every restart so rows already kept
                                // are added again.
                                hs.Add(dr[0].ToString().Trim(), dr[0].ToString().Trim());
                                bool returnTables = false;
                                int i;
                                //start fix for LUW customer issue..
                                //remove schemas which are not in the 
                                //user specified list
                                if (tmpSchemaFilterList != null)
                                {
                                    for (i = 0; i < tmpSchemaFilterList.Length; i++)
                                    {
                                        // Matching is a case-sensitive substring test, so filter
                                        // token "AB" also keeps schema "XABY".
                                        if (dr[0].ToString().Trim().IndexOf(tmpSchemaFilterList[i]) != -1)
                                        {
                                            returnTables = true;
                                            break;
                                        }
                                    }
                                }

                                bool systemSchemaSel = false;
                                if (typeName.StartsWith("Schemas", true, null) &&
                                    dr[0].ToString().Trim().StartsWith("SYS", true, null)
                                    && tmpFilterInfo != null && tmpFilterInfo.ExcludeSystemSchemas)
                                {
                                    systemSchemaSel = true;
                                }

                                //CQ 38727: user wants to exclude system schema
                                if (returnTables == false && tmpUserDefinedFilter != null || systemSchemaSel)
                                {
                                    //remove elements in the arraylist object it before returning               
                                    try
                                    {
                                        dt.Rows.Remove(dr);
                                        dt.AcceptChanges();
                                        hs = new Hashtable();
                                        restartScan = true;
                                        break;
                                    }
                                    catch
                                    {
                                    }
                                }

                                //end fix for LUW customer issue..

                            }
                            catch
                            {
                                dt.Rows.Remove(dr);
                                dt.AcceptChanges();
                                hs = new Hashtable();
                                restartScan = true;
                                break;
                            }
                        }
                    }
                }
            }
            return dataReader;
            #endregion

        }

        #region extension overrides
        public override bool Validate()
        {
            return true;
        }
        #endregion
        #endregion

    }
}

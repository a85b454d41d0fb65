using System;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// This class is call from Common directory. Its gets the UniqueIndex operations.
    /// It is derived from VSIndexDB2 class.
    /// </summary>
    public class IndexZ : VSIndexDB2
    {
        /// <summary>
        /// Creates an Instance of UniqueIndex type 
        /// </summary>
        public IndexZ(VSConnection vsConnection) : base(vsConnection)
        {}

        /// <summary>
        /// This is an overloaded method with 2 parameters (ie Table Schema and Table Name)
        /// for getting Indexes details based on given Table Schema and Name only from 390 zSeries.
        /// </summary>
        /// <param name="schemaName"> Indicates Table Schema Name </param>
        /// <param name="uniqueName"> Indicates Table Name </param>
        /// <returns>It returns VSCommand Object,which contains sql string and DBCommand Object</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {   
            //  parameter Validation
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Index).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(618, 1, "ArgumentException: GetDbObjectDetails");
                // Null or empty schema or table names are rejected before the query is built.
                throw new System.ArgumentException("GetDbObjectDetails");
            }    
                              
            // filter string.         
            string aFilter = " where A.TBCREATOR='"+schemaName.Replace("'", "''")+"'and A.TBNAME = '"+uniqueName.Replace("'", "''")+"'"; 
            // Quotes are doubled as in the other queries; no space is needed before "and" because
            // the closing quote already ends the literal.
            return (base.GetSQLCommand(getSQLDetails(aFilter))); 
        }
      
        /// <summary>
        /// This method gets the sql string based on the filter
        /// </summary>
        /// <param name="aFilter">filter string like concatenation of schema name and unique constaint name</param>
        /// <returns>newly constructed sql select string  </returns>
        private string getSQLDetails(string aFilter)
        {
            string sql ="";
            
            // The filter supplies the WHERE keyword, so the join conditions are appended after it
            // with "and". Index, key columns, table columns and index partitions are joined on
            // creator and name.
            sql = "SELECT A.CREATOR as INDSCHEMA, A.NAME as INDNAME, A.TBCREATOR  as TABSCHEMA, A.TBNAME as TABNAME, "+
				  "A.UNIQUERULE,A.CLUSTERING,A.REMARKS,D.PCTFREE, B.COLNAME,B.COLSEQ,"+
				  "B.ORDERING as COLORDER,C.TYPENAME "+
				  "FROM SYSIBM.SYSINDEXES A, SYSIBM.SYSKEYS B, SYSIBM.SYSCOLUMNS C, sysibm.sysindexpart D "+
				  aFilter +
				  " and " +
				  " A.Creator = B.IXCREATOR and A.NAME=B.IXNAME and " +
				  "A.TBCREATOR = C.TBCREATOR and A.TBNAME=C.TBNAME and B.COLNAME=C.NAME "+
				  "and A.Creator = D.IXCREATOR and A.NAME=D.IXNAME";
            return sql;
        }

        /// <summary>
        /// Customizes Vs Data Table to be displayed in the dialog. 
        /// </summary>
        /// <param name="dt">Data Table</param>
        /// <remarks>If there are any modifications that control the display 
        /// of an object such as a table, table index,etc. this is the place to do it.
        /// </remarks>
        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {
            // A null table cannot be customized and is rejected before the base class sees it.
            if( dt == null )
            {
                throw new System.ArgumentException("customizeVSDataTable");
            }

            // Call the base class to do things that are generic.
            base.customizeVSDataTableDetails(ref dt); 

            //   Column sequence number to order the columns in the index. 
            //   DB2 COLSEQ is 1 based and .NET COLSEQ is 0 based
            //   If sequence is zero (because the index was based on an expression and not a column), add a count sequence .       
            if (dt.Columns["COLSEQ"] == null)
            {
                // The column is added when the query result lacks it, so the loop below can always
                // run.
                dt.Columns.Add("COLSEQ");
            }
            if (dt.Columns["COLSEQ"] != null)
            {
                int colSeq;

                foreach(DataRow dr in dt.Rows)
                {
                    // A missing value is marked -1 so the row is treated as an expression key
                    // rather than a column.
                    if( dr["COLSEQ"] == null || dr.IsNull("COLSEQ") ) 
                    {
                        dr["COLSEQ"] = -1; // will be an expression         
                    } 
                    else 
                    {
                        try
                        {
                            colSeq= Convert.ToInt32(dr["COLSEQ"]);
                            // Catalog sequences start at 1 and the display expects 0-based
                            // positions, so 1 becomes 0 and 3 becomes 2; zero or negative values
                            // are left unchanged.
                            if( colSeq > 0 ) 
                            {
                                colSeq--;
                                dr["COLSEQ"] = colSeq;
                            }
    
                        } 
                        catch( System.Exception e )
                        {
                            // can be a data conversion exception
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Index).TraceError, "Decrementing 390 colseq failed: " + e.Message);
                            // A value that fails the conversion is logged and the row keeps its
                            // value instead of stopping the loop.
                            VsaiDB2Trace.FncData(617, 1, "Decrementing 390 colseq failed: " + e.Message);
                        }
                    }
                }
            }

            // Add Unique Rule
            if (dt.Columns["UNIQUERULE"] == null)
            {
                dt.Columns.Add("UNIQUERULE");
            }

            if (dt.Columns["UNIQUERULE"] != null)
            {
                // A row without a value gets "P"; values from the query are kept.
                foreach(DataRow dr in dt.Rows)
                    if (dr.IsNull("UNIQUERULE"))
                        dr["UNIQUERULE"] = "P";
            }

			//Remove Index type(Regular,XML) in IndexPage(Wizard) of DB2 390 server.
			if(dt.Columns["INDEXTYPE"] == null)
			{
				// An empty INDEXTYPE column is added so the index page shows no Regular or XML
				// choice for this server; an existing column is left as it is.
				dt.Columns.Add("INDEXTYPE");
				if(dt.Columns["INDEXTYPE"] != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						dr["INDEXTYPE"]= "";
					}
				}
			}
        }

        /// <summary>
        /// This method returns the SQL command for getting the unique index details for a given 
        /// index where we get index,table schema,tablename,uniquerule,col count,pctfree,
        /// </summary>
        /// <param name="schemaName">table schemaname in which index is present</param>
        /// <param name="uniqueName">index name for which details are required</param>
        /// <returns>It returns VSCommand object</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            //  parameter Validation
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Index).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(514, 1, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }   
            
            string aFilter = "", mSQLStr = "" ;
			// Here the uniqueName is compared to the table name, so all indexes on that table are
			// returned; quotes are doubled in both names.
			aFilter = " where a.TBCREATOR='"+schemaName.Replace("'", "''")+"'and a.TBNAME = '"+uniqueName.Replace("'", "''")+"'"; 
			// Same query as getSQLDetails, but COLNAME is also returned as COLNAMES for callers
			// that read that column.
			mSQLStr = "SELECT A.CREATOR as INDSCHEMA, A.NAME as INDNAME, " +
				" A.TBCREATOR  as TABSCHEMA, A.TBNAME as TABNAME, A.UNIQUERULE, " + 
				" A.CLUSTERING,A.REMARKS,D.PCTFREE, B.COLNAME, B.COLNAME as COLNAMES,B.COLSEQ, " +
				" B.ORDERING as COLORDER,C.TYPENAME FROM SYSIBM.SYSINDEXES A, " +
				" SYSIBM.SYSKEYS B, SYSIBM.SYSCOLUMNS C, sysibm.sysindexpart D  " +
				aFilter + 
				" and " +
				" A.Creator = B.IXCREATOR and A.NAME=B.IXNAME and " +
				" A.TBCREATOR = C.TBCREATOR and A.TBNAME=C.TBNAME and B.COLNAME=C.NAME " +
				" and A.Creator = D.IXCREATOR and A.NAME=D.IXNAME";
			return (base.GetSQLCommand(mSQLStr)); 
        }				
    }
}

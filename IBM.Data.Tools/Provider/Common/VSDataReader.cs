/*
 * Turns every result set of a DbDataReader into a DataTable inside one DataSet. GetDataSet loops
 * until the reader is closed. A result set with any XML column is copied row by row by
 * createXmlDataTable, which stores XML values as strings and marks those columns; other result
 * sets go through DataTable.Load. Both paths move the reader to the next result set and close it
 * after the last one, which is what ends the loop.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSDataReader
    {
        protected DbDataReader dbDataReader;
        //
        //Properties
        //
        public DbDataReader DbDataReaderInst
        {
            get{return this.dbDataReader;}
        }
        private bool doesContainXml(DbDataReader dr)
        {
            bool containsXml = false;

            for (int i = 0; i < dr.FieldCount; i++)
            {
                // One XML column at any position is enough to send the whole result set through
                // the manual copy.
                if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                {
                    containsXml = true;
                }
            }

            return containsXml;
        }

        private DataTable createXmlDataTable(DbDataReader dr)
        {
            DataTable dt = new DataTable();

            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetDataTypeName(i).ToUpperInvariant() != "XML")
                {
                    dt.Columns.Add(dr.GetName(i), dr.GetFieldType(i));
                }
                else
                {
                    DataColumn dc = dt.Columns.Add(dr.GetName(i), typeof(System.String));
                    // The extended property xmldatatype=true records that this string column holds
                    // XML.
                    dc.ExtendedProperties.Add("xmldatatype", "true");
                }
            }

            while (dr.Read())
            {
                // An empty value array adds a row of default values that the loop below then
                // fills.
                DataRow row = dt.Rows.Add(new object[] { });

                // Every reader field gets exactly one column, in order, so index i refers to the
                // same field in both.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    try
                    {
                        if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                        {
                            row[i] = dr.GetString(i);
                        }
                        else
                        {
                            row[i] = dr.GetValue(i);
                        }
                    }
                    catch
                    {
                        // A field that fails to read becomes DBNull instead of ending the copy.
                        row[i] = DBNull.Value;
                    }
                    
                }
            }

            // Moves to the next result set; after the last one the reader is closed so the loop in GetDataSet sees IsClosed and stops.
            if (!dr.NextResult())
            {
                try
                {
                    dr.Close();
                }
                catch { }
            }
            return dt;
        }

        //
        //Constructors
        //		
        public VSDataReader(DbDataReader dbDataReader)
        {
            this.dbDataReader = dbDataReader;
        }

        public DataSet GetDataSet()
        {
            DataSet dataSetInst = new DataSet();
            try
            {
                int resultSetIndex = 0;
                do
                {
                    // Tables are named ResultSet0, ResultSet1 and so on. The name is set again
                    // below because the XML path returns a new table without this name.
                    DataTable dtInst = new DataTable("ResultSet" + resultSetIndex);
                    if (doesContainXml(dbDataReader))
                    {
                        dtInst = createXmlDataTable(dbDataReader);
                    }
                    else
                    {
                        dtInst.Load(dbDataReader);
                    }
                    dtInst.TableName = "ResultSet" + resultSetIndex;
                    dataSetInst.Tables.Add(dtInst);
                    resultSetIndex++;
                } while (!dbDataReader.IsClosed);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as VSCommandException, so tables that were already
                // loaded are not returned.
                if (e != null)
                {
                    throw new VSCommandException("Could not  execute query:", e);
                }
            }
            return dataSetInst;
        }
    }
}

using System;
using System.IO;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vcxml;
using System.Xml.XPath;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using IBM.Data.Tools.db2vcmui.gui;
using System.Windows.Forms;






namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Lists the operations of one stored data web service, with one row per operation decoded from
    /// the service's stored binary info.
    /// </summary>
    public class WebServiceOperations : MExtension
    {
        /// <summary>
        /// Constructor.
        ///
        /// This public constructor has no arguments is required:
        /// Menus extension classes are dynamically instantiated at runtime;
        /// you must supply this public parameterless constructor.
        /// </summary>
        public WebServiceOperations()
        {            
        }
        /// <summary>
        /// Enumerates the operations of the web service whose ID is given
        /// in the restrictions.
        /// </summary>
        /// <param name="typeNameFromHier">
        /// Node type string, same string returns as node name in tree (from Test_Ext_Type).
        /// </param>
        /// <param name="restrictions">
        /// The first restriction is the ID of the web service.
        /// </param>
        /// <returns>
        /// Returns a DataReader over the table of operations.
        /// </returns>
        public override DataReader Enumerate(
           string typeNameFromHier,
           VSConnection vsConnection,
            string typeName,
           object[] restrictions,
           string sort)
        {
            if (vsConnection == null)
            {
                throw new ArgumentException("XmlSchemas Enumerate");
            }
            String query = "";
            // The first restriction must be present and non-null; it is the service ID, and quotes
            // are doubled before it goes into the SQL literal.
            string id = restrictions[0].ToString();

            // Opername and Operation start as copies of SVCNAME and are overwritten below with
            // values decoded from the Svcinfo blob.
            query = "Select ID as Id,SVCNAME as Websvce,SVCINFO as Svcinfo,SVCNAME as Opername,SVCNAME as Operation from SYSWS.DTWSPRJ95";
            query = query + " WHERE ID = '" + id.Replace("'", "''") + "'";

            VSCommand sqlCommand = vsConnection.CreateCommand(query, CommandType.Text);

            VSDataReader sqlReader = sqlCommand.ExecuteReader();

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Load(sqlReader.DbDataReaderInst);
            byte[] dataObject = null;

            // With no matching service the empty table is returned unchanged.
            if (dt.Rows.Count > 0)
            {
                dataObject = dt.Rows[0]["Svcinfo"] as byte[];
                string binaryPath = System.IO.Path.GetTempFileName();
                try
                {
                    // The binary is passed to ReadBinary through a unique temporary file, whose empty
                    // placeholder is removed first; CreateNew fails if the delete did not succeed.
                    System.IO.File.Delete(binaryPath);
                }
                catch
                {
                
                }
                System.IO.FileStream stream;
                stream = new System.IO.FileStream(binaryPath, System.IO.FileMode.CreateNew);

                System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

                try
                {
                    writer.Write(dataObject);
                }
                finally
                {
                    writer.Close();
                    stream.Close();
                }


                DataSet ds = new DataSet(); ;

                try
                {
                    ds = IBM.Data.Tools.db2vcmui.gui.DWSUtility.ReadBinary(binaryPath);
                }
                finally
                {
                    System.IO.File.Delete(binaryPath);
                }
                try
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Decoded table 0 holds one row per operation; the query gives only one
                        // row, so extra rows are cloned from row 0 until the counts match, and
                        // column 0 of each decoded row becomes its Opername.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            if (dt.Rows.Count <= i)
                            {
                                DataRow dr1 = dt.NewRow();
                                dr1["Id"] = dt.Rows[0]["Id"];
                                dr1["Websvce"] = dt.Rows[0]["Websvce"];
                                dr1["Opername"] = dt.Rows[0]["Websvce"];
                                dr1["Operation"] = dt.Rows[0]["Websvce"];

                                dt.Rows.Add(dr1);
                            }

                            string previousName = dt.Rows[i]["Opername"].ToString();
                            dt.Rows[i]["Opername"] = ds.Tables[0].Rows[i].ItemArray[0];

                        }
                        dt.AcceptChanges();
                    }
                    ////bug id:150520
                    dt.Columns[4].MaxLength = 32000;
                    
                    if (dt != null)
                    {
                        // This loop runs over all rows in dt, which now number as many as the
                        // decoded rows, and takes Operation from column 1 of each decoded row.
                        if (ds.Tables[0].Rows.Count == 0) dt.Rows.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string previousOperation = dt.Rows[i]["Operation"].ToString();
                            dt.Rows[i]["Operation"] = ds.Tables[0].Rows[i].ItemArray[1];
                        }
                        dt.AcceptChanges();
                    }

                }
                catch (Exception ex)
                {
                    // Decoding errors are written to the output window and then rethrown wrapped,
                    // so the node enumeration fails instead of showing partial rows.
                    VSServiceProvider.OutputManagerInst.AddMessage(ex.Message);
                    throw new EnumerateException("",ex);
                }

            }
            return new AdoDotNetDataTableReader(dt);
            
        }


    }

}

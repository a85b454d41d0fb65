/*
 * Stores a file's bytes as a BLOB in a DB2 table row, either by deleting and reinserting the row
 * keyed by id or by updating an existing row in place, and saves or loads a DataSet through binary
 * serialization. Each save method reads the whole file into memory, builds a DB2Command on the
 * VSConnection's DB2Connection and binds values to positional ? markers, so parameters must be
 * added in the same order as the markers appear in the SQL text. String values go through
 * AddStringParameter. WriteBinary and ReadBinary are a pair: a file written by one is read back by
 * the other.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Messaging;

using IBM.Data.Tools.Provider.Common;
using C1.Win.C1FlexGrid;
using IBM.Data.DB2;
using IBM.Data.Tools.Extension.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using IBM.Data.Tools.db2vcutl;

namespace IBM.Data.Tools.db2vcmui.gui
{
    public class DWSUtility
    {
        /// <summary>
        /// Replaces the row whose id equals guids with a new row of id, svcName, the literal 'Y',
        /// the file bytes and a null fifth column; because the insert lists no columns, the table
        /// needs exactly five columns in that order.
        /// </summary>
        static public void SaveBinaryToColumn(string filename, string guids, string svcName, 
						VSConnection vsConn, string tableName, string paramName)
        {	
            byte[] content = null;

            //get a byte[] that can be used to insert as binary data
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            // The buffer is sized to the full file length, so an empty file gives a zero-length
            // array.
            content = new byte[fs.Length];
            fs.Read(content, 0, content.Length);
            fs.Close();
		
            string sql = "Delete from " + tableName + " where id = ?";
            DB2Command dcd_del = new DB2Command();

            dcd_del.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd_del.CommandText = sql;
            dcd_del.CommandType = CommandType.Text;
            AddStringParameter(dcd_del, "@id", guids);

            // Any error from the delete is discarded, so the insert still runs when there was
            // nothing to delete or the delete failed.
            try
            {
                dcd_del.ExecuteNonQuery();
            }
            catch{ }

            // The ? markers take @id, @svcName and then the BLOB parameter, in the order they are
            // added below; 'Y' and null are literals in the SQL text.
            sql = "Insert into " + tableName + " values(?,?,'Y',?,null)";
            DB2Command dcd = new DB2Command();

            dcd.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd.CommandText = sql;
            dcd.CommandType = CommandType.Text;
            AddStringParameter(dcd, "@id", guids);
            AddStringParameter(dcd, "@svcName", svcName);
            // The BLOB parameter's name comes from the caller.
            DB2Parameter imgParam = new DB2Parameter();

            imgParam.DB2Type = DB2Type.Blob;
            imgParam.DbType = DbType.Binary;
            imgParam.ParameterName = paramName;
            imgParam.Direction = ParameterDirection.Input;
            imgParam.Value = content;
            dcd.Parameters.Add(imgParam);

            // Insert errors reach the caller, because the catch only rethrows.
            try
            {
                dcd.ExecuteNonQuery();
            }
            catch{ throw; }
        }	

        /// <summary>
        /// Same delete-then-insert as the overload above, for a four-column table: id, name, a Y/N
        /// flag and the file bytes.
        /// </summary>
        static public void SaveBinaryToColumn(string filename, string guids, VSConnection vsConn, string tableName, 
						string paramName, bool isDefault, string name)
        {
            byte[] content = null;

            //get a byte[] that can be used to insert as binary data
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            content = new byte[fs.Length];
            fs.Read(content, 0, content.Length);
            fs.Close();
		
            string sql = "Delete from " + tableName + " where id = ?";
            DB2Command dcd_del = new DB2Command();

            dcd_del.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd_del.CommandText = sql;
            dcd_del.CommandType = CommandType.Text;
            AddStringParameter(dcd_del, "@id", guids);

            try
            {
                dcd_del.ExecuteNonQuery();
            }
            catch{ }

            // For example, isDefault true gives "Insert into T values(?,?,'Y',?)"; false puts 'N'
            // in the flag column instead.
            char projChar = 'N';

            if(isDefault == true)
                projChar = 'Y';

            sql = "Insert into " + tableName + " values(?,?,'" + 
                projChar + "',?)";

            DB2Command dcd = new DB2Command();

            dcd.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd.CommandText = sql;
            dcd.CommandType = CommandType.Text;
            AddStringParameter(dcd, "@id", guids);
            AddStringParameter(dcd, "@name", name);
            DB2Parameter imgParam = new DB2Parameter();

            imgParam.DB2Type = DB2Type.Blob;
            imgParam.DbType = DbType.Binary;
            imgParam.ParameterName = paramName;
            imgParam.Direction = ParameterDirection.Input;
            imgParam.Value = content;
            dcd.Parameters.Add(imgParam);

            try
            {
                dcd.ExecuteNonQuery();
            }
            catch{ throw; }
        }

        /// <summary>
        /// Overwrites SVCINFO only in rows that match both svcName and id; if no row matches, the
        /// update changes nothing and raises no error.
        /// </summary>
        static public void SaveBinaryToColumnUpdate(string filename, string guid, string svcName, 
						VSConnection vsConn, string tableName, string paramName)
        {
            byte[] content = null;

            //get a byte[] that can be used to insert as binary data
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            content = new byte[fs.Length];
            fs.Read(content, 0, content.Length);
            fs.Close();
		
            string sql = "UPDATE " + tableName + " SET SVCINFO = ? WHERE SVCNAME = ? AND ID = ?";

            DB2Command dcd = new DB2Command();

            dcd.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd.CommandText = sql;
            dcd.CommandType = CommandType.Text;
            DB2Parameter imgParam = new DB2Parameter();

            imgParam.DB2Type = DB2Type.Blob;
            imgParam.DbType = DbType.Binary;
            imgParam.ParameterName = paramName;
            imgParam.Direction = ParameterDirection.Input;
            imgParam.Value = content;
            // The BLOB is added before @svcName and @id because its marker in SET comes before the
            // two markers in WHERE.
            dcd.Parameters.Add(imgParam);
            AddStringParameter(dcd, "@svcName", svcName);
            AddStringParameter(dcd, "@id", guid);

            try
            {
                dcd.ExecuteNonQuery();
            }
            catch{ throw; }
        }

        /// <summary>
        /// Sets the flag and PROPERTYINFO on every row whose NAME equals name, with no delete or
        /// insert step.
        /// </summary>
        static public void SaveBinaryToColumnUpdate(string filename, VSConnection vsConn, string tableName, string paramName, bool isDefault,
            string name)
        {
            byte[] content = null;

            //get a byte[] that can be used to insert as binary data
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            content = new byte[fs.Length];
            fs.Read(content, 0, content.Length);
            fs.Close();

            char projChar = 'N';

            if(isDefault == true)
                projChar = 'Y';

            // The Y/N flag goes into the SQL text as a literal, so only the BLOB and the name are
            // bound, in that order.
            string sql = "Update " + tableName + " Set ISDEFAULT = '" + projChar + "', " + "PROPERTYINFO = ? WHERE NAME = ?";

            DB2Command dcd = new DB2Command();

            dcd.Connection = (DB2Connection)vsConn.DbConnectionInst;
            dcd.CommandText = sql;
            dcd.CommandType = CommandType.Text;
            DB2Parameter imgParam = new DB2Parameter();

            imgParam.DB2Type = DB2Type.Blob;
            imgParam.DbType = DbType.Binary;
            imgParam.ParameterName = paramName;
            imgParam.Direction = ParameterDirection.Input;
            imgParam.Value = content;
            dcd.Parameters.Add(imgParam);
            AddStringParameter(dcd, "@name", name);

            try
            {
                dcd.ExecuteNonQuery();
            }
            catch{ throw; }
        }

        /// <summary>
        /// Binds an input string parameter; a null value is bound as an empty string, so it is
        /// compared or stored as "" and not as SQL NULL.
        /// </summary>
        static private void AddStringParameter(DB2Command cmd, string paramName, string value)
        {
            DB2Parameter param = new DB2Parameter();

            param.DbType = DbType.String;
            param.ParameterName = paramName;
            param.Direction = ParameterDirection.Input;
            param.Value = value ?? "";
            cmd.Parameters.Add(param);
        }

        static public void WriteBinary(String FileName, DataSet ds)
        {
            // Binary RemotingFormat makes the DataSet serialize its contents in binary form
            // instead of XML.
            ds.RemotingFormat = SerializationFormat.Binary;
            IFormatter fmter = new BinaryFormatter();
            // FileMode.Create overwrites any existing file with that name.
            Stream fstr = new FileStream(FileName, FileMode.Create);

            try
            {
                fmter.Serialize(fstr,ds);
            }
            finally
            {
                // The stream is closed even when serialization throws.
                fstr.Close();
            }
        }

        static public DataSet ReadBinary(String FileName)
        {
            DataSet ds = new DataSet();

            ds.RemotingFormat = SerializationFormat.Binary;
            IFormatter fmter = new BinaryFormatter();
            Stream fstr = new FileStream(FileName, FileMode.Open);

            try
            {
                // Deserialization returns a new DataSet that replaces the one created above, so
                // the object returned is the one read from the file.
                ds = (DataSet)fmter.Deserialize(fstr);
            }
            finally
            {
                fstr.Close();
            }
            return ds;
        }
    }
}

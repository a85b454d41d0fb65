/*
 * Lists the operations of one stored web service as data view rows. It reads the SYSWS.DTWSPRJ95
 * row whose ID matches the first restriction and writes that row's binary SVCINFO value to a
 * temporary file. DWSUtility.ReadBinary turns that file into a DataSet, and each row of the
 * DataSet's first table becomes one result row. Column 0 of each row supplies the operation name
 * and column 1 the operation text. The table is returned wrapped in a reader.
 */
using System;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ModelExtension.Common;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using System.Data;
using System.Data.OleDb;
using IBM.Data.Tools.Utilities.Common;
using Constants = IBM.Data.Tools.Common.Constants;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.i18n;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
using System.IO;
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class WebServiceOperations : MExtension
	{
		/// <summary>
		///  Constructor
		///  </summary>
		public WebServiceOperations()
		{

		}

		public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
		{
			if (vsConnection == null)
			{
				throw new ArgumentException("XmlSchemas Enumerate");
			}

			byte[] svcClass;
			string sql = "";
			string selectClause = "";
			string whereClause = "";
			// restrictions must hold at least one element, and the first must be non-null.
			string id=restrictions[0].ToString();
				
			// Creating the sql for the column card
			selectClause = "Select ID as Id,SVCNAME as Websvce,SVCINFO as Svcinfo,SVCNAME as Opername,SVCNAME as Operation from SYSWS.DTWSPRJ95";
				
			// Single quotes are doubled, so an ID of a'b becomes the literal 'a''b'.
			whereClause = " WHERE ID = '" + id.Replace("'", "''") +"'";

			sql = selectClause + whereClause;
			VSCommand command = vsConnection.CreateCommand(sql, CommandType.Text);
			DataReader dreader = null;
			VSDataReader dataReader = command.ExecuteReader();
			DataTable _tableIn = new DataTable();
			_tableIn.Load(dataReader.DbDataReaderInst);
			svcClass = null;
	
			int count;
			if (_tableIn.Rows.Count > 0)
			{
				svcClass = _tableIn.Rows[0]["Svcinfo"] as byte[];
				// GetTempFileName creates an empty file, which is deleted here so the CreateNew
				// open below does not throw because the file already exists.
				string binFile = Path.GetTempFileName();
				try
				{
					File.Delete(binFile);
				}
				catch{}
				FileStream o = new FileStream(binFile, FileMode.CreateNew);
				BinaryWriter wr = new BinaryWriter(o);
				wr.Write(svcClass);
				wr.Close();
				o.Close();
				DataSet dt = new DataSet();
				dt=IBM.Data.Tools.db2vcmui.gui.DWSUtility.ReadBinary(binFile);
				File.Delete(binFile);

				try
				{
					if (_tableIn != null && _tableIn.Rows.Count > 0)
					{
						//Fix the table with the operations of the web service
						for (count = 0; count < dt.Tables[0].Rows.Count; count++)
						{
							// Extra rows are cloned from row 0. For example, one database row and
							// three operations yield three rows that share the same Id and
							// Websvce.
							if (_tableIn.Rows.Count <= count)
							{
								DataRow newRow = _tableIn.NewRow();
								newRow["Id"] = _tableIn.Rows[0]["Id"];
								newRow["Websvce"] = _tableIn.Rows[0]["Websvce"];
								newRow["Opername"] = _tableIn.Rows[0]["Websvce"];
								newRow["Operation"] = _tableIn.Rows[0]["Websvce"];
								_tableIn.Rows.Add(newRow);
							}
							_tableIn.Rows[count]["Opername"]=_tableIn.Rows[count]["Opername"].ToString();
							_tableIn.Rows[count]["Opername"]=dt.Tables[0].Rows[count].ItemArray[0];
						}
						_tableIn.AcceptChanges();
					}
					// Column 4 is Operation; its length limit is raised so long operation text can
					// be stored.
					_tableIn.Columns[4].MaxLength= 32000;
					if (_tableIn != null)
					{
						// When the service has no operations, every row is dropped and the reader
						// comes back empty.
						if (dt.Tables[0].Rows.Count == 0) _tableIn.Rows.Clear();
						for ( int i = 0; i < _tableIn.Rows.Count; i++ )
						{
							_tableIn.Rows[i]["Operation"]=_tableIn.Rows[i]["Operation"].ToString();
							_tableIn.Rows[i]["Operation"]=dt.Tables[0].Rows[i].ItemArray[1];
						}
						_tableIn.AcceptChanges();
					}
				}
				catch (Exception x)
				{
					VSServiceProvider.OutputManagerInst.AddMessage(x.Message);
					throw new EnumerateException("", x);
				}
			}
			// When no row matches the ID, the empty loaded table is returned unchanged.
			dreader = new AdoDotNetDataTableReader(_tableIn);
			return dreader;
		}
	}
}

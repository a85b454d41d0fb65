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
using System.IO;
using IBM.Data.Tools.Utilities.Common;
using Constants = IBM.Data.Tools.Common.Constants;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.i18n;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator;
using System.Xml;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class WebServices : MExtension
	{
		/**
		 * Private class variables
		 */
		
		// Counter for untitled web services
		private static int dwsCount = 0;
				
		/// <summary>
		///  Constructor
		///  </summary>
		public WebServices()
		{

		}
			
		/// <summary>
        ///  Responds to a CLR web service selection; no action is taken.
        ///  </summary>
        /// <param name="vsConn">VS Connection</param>
        /// <param name="nodeID">Node Id</param>
        /// <param name="nodeName">Node Name</param>
        /// <param name="uiHier">VS UI Hierarchy </param>
        /// <param name="hier">Data view Hierarchy</param>
        /// <param name="itemId">VS item ID</param>	
		public void Click_NewCLRWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
		}
		
		/// <summary>
        ///  To respond to a DB2 Web Service selection and deploy the web service.
        ///  </summary>
        /// <param name="vsConn">VS Connection</param>
        /// <param name="nodeID">Node Id</param>
        /// <param name="nodeName">Node Name</param>
        /// <param name="uiHier">VS UI Hierarchy </param>
        /// <param name="hier">Data view Hierarchy</param>
        /// <param name="itemId">VS item ID</param>	
		public void Click_NewDB2WS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null)
			{
				throw new ArgumentException("Click_TableIBMWS");
			}

			if (nodeID == null || (nodeID.Length == 0))
			{
				throw new ArgumentException("Click_TableIBMWS");
			}
			if (vsConn != null)
			{
				try
				{
					vsConn.TablesFolderProvider.DeployIBMWebService(vsConn.CurrentSchema,"department");
				}	
				catch (Exception)
				{
			        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
				}
			}
		}

		public static bool getEnableInfo(out VSConnection enabledConn)
		{
			bool bSuccess = false;
			enabledConn = null;
			try
			{
				String enableStr = null;
				if (VSCache.Model.getToolsSetting("WSEnabledConn", out enableStr))
				{
					if (XUtil.IsNotEmpty(enableStr))
					{
						VSProviderFactory connFactory = new VSProviderFactory();
						enabledConn = connFactory.CreateConnection(enableStr, "IBM.Data.DB2");
						if (enabledConn != null)
							bSuccess = true;
					}
				}
			}
			catch
			{
				bSuccess = false;
			}
			return bSuccess;
		}

		public static bool setEnableInfo(String connStr)
		{
			bool bSuccess = false;
			try
			{
				VSCache.Model.setToolsSetting("WSEnabledConn", connStr);
				bSuccess = true;
			}
			catch
			{
				bSuccess = false;
			}
			return bSuccess;

		}

		public void Click_EnableDb(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemId)
		{
			if (vsConn == null)
			{
				throw new ArgumentException("Click_TableIBMWS");
			}

			if (nodeID == null || (nodeID.Length == 0))
			{
				throw new ArgumentException("Click_TableIBMWS");
			}

			VSConnection vsC=null;

			EnableWSDialog dlg = new EnableWSDialog();

			//Check if there already is (a) setting in the cache
			if(getEnableInfo(out vsC))
			{
				//Fill the selections in from the cache values
				dlg.ServerName = vsC.DataConn.ServerName;
				dlg.Database = vsC.DataConn.DatabaseAliasName;
				dlg.UserName = vsC.DataConn.UserName;
				dlg.Password = vsC.DataConn.Password;
			}

			System.Windows.Forms.DialogResult dlgResult = dlg.ShowDialog();
			if (dlgResult == System.Windows.Forms.DialogResult.OK)
			{
				setEnableInfo(dlg.ConnectionString);
			}
		}
	
		/// <summary>
        ///  To respond to a Create and Deploy Data Web Service selection and launch the data web services designer.
        ///  </summary>
        /// <param name="vsConn">VS Connection</param>
        /// <param name="nodeID">Node Id</param>
        /// <param name="nodeName">Node Name</param>
        /// <param name="uiHier">VS UI Hierarchy </param>
        /// <param name="hier">Data view Hierarchy</param>
        /// <param name="itemID">VS item ID</param>	
		public void Click_CreateDeployDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			try
			{
				// Getting connection name
				string newConnName = vsConn.DataConn.ConnectionName;

				string newConnNam;
				if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnNam))
				{
					vsConn.DataConn.ConnectionName = newConnNam;
				}
				
				// Create a DWS object
				DWS dws = new DWS(vsConn.DataConn);
				dws.Parent = vsConn.DataConn;
				dwsCount++;

			    string dwsId = null;
			    string dwsVersion = null;
				string selectStmts = "";
			    selectStmts = vsConn.GetXml();

				// Assign temporary name to web service 
				string name = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + dwsCount.ToString();

				// Setup up object holder for designer to use
			    object[] objectHolder = { dwsId, dwsVersion, name, null, null, null, null, null };

				// Creating a DWS designer to use
				IBMVSDesigner iBmds = IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", "Data Web Service Designer" + dwsCount, dws, selectStmts, objectHolder, name, CodeGeneratorMode.InMemory);
				iBmds.DataViewHierarchy = hier;
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + e.Message);
			}
		}

		/// <summary>
		///  Allows the extension to sign up for certain features. This is usually 
		///  called in the constructor 
		///  </summary>      
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ModelFeature.IMPORT_DB2_WEB_SERVICE_OPTION, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ModelFeature.ENABLE_DB_FOR_WS_OPTION, SupportEnum.SUPPORTED);
			//DEPLOY OPTION
			ListOfFeatures.SetFeature(ModelFeature.CREATEDEPLOY_DATA_SVCE_OPTION, SupportEnum.SUPPORTED);
		}

		public DataTable EnumerateDWS(string typeNameFromHier, VSConnection vsConnection, string typeName, string sort)
		{
			if (vsConnection == null)
			{
				throw new ArgumentException("WebServices Enumerate");
			}
			string sql = "";
			string selectClause = "";
			byte[] svcClass;
			DataTable _tableIn = null;
				
			// Creating the sql for the column card
			selectClause = "Select ID as Id,SVCNAME as Name," +
				"ISDEPLOYED as Deployed," +
				"SVCNAME as Wsdllocation,SVCNAME as Endpoint,SVCNAME as depsrvr,SVCINFO" +
				" from SYSWS.DTWSPRJ95";
			sql = selectClause;
			VSCommand command = vsConnection.CreateCommand(sql, CommandType.Text);
			_tableIn = new DataTable();

			try
			{
				VSDataReader dataReader = command.ExecuteReader();
				_tableIn.Load(dataReader.DbDataReaderInst);
			}
			catch (Exception ex)
			{
				VSServiceProvider.OutputManagerInst.AddMessage(ex.Message);
				_tableIn = new DataTable();
				foreach (string column in new string[] { "Id", "Name", "Deployed", "Wsdllocation", "Endpoint", "depsrvr", "SVCINFO" })
					_tableIn.Columns.Add(column);
			}

			svcClass = null;
			if (_tableIn != null && _tableIn.Rows.Count > 0)
			{
				for (int count = 0; count < _tableIn.Rows.Count; count++)
				{
					svcClass = _tableIn.Rows[count]["Svcinfo"] as byte[];
					string binFile = Path.GetTempFileName();
					using (FileStream o = new FileStream(binFile, FileMode.Create))
					using (BinaryWriter wr = new BinaryWriter(o))
					{
						wr.Write(svcClass);
						wr.Close();
						o.Close();
					}
					DataSet dt = new DataSet();
					dt=IBM.Data.Tools.db2vcmui.gui.DWSUtility.ReadBinary(binFile);
					try
					{
						File.Delete(binFile);
					}
					catch{}

					try	
					{
						//Fix the table with general webservice data
						_tableIn.Rows[count]["Wsdllocation"]=_tableIn.Rows[count]["Wsdllocation"].ToString();
						_tableIn.Rows[count]["Wsdllocation"]=dt.Tables[1].Rows[0].ItemArray[1];
							
						_tableIn.Rows[count]["Endpoint"]=_tableIn.Rows[count]["Endpoint"].ToString();
						_tableIn.Rows[count]["Endpoint"]=dt.Tables[1].Rows[0].ItemArray[2];
													
						_tableIn.Rows[count]["Depsrvr"]=_tableIn.Rows[count]["Depsrvr"].ToString();
						_tableIn.Rows[count]["Depsrvr"]=dt.Tables[1].Rows[0].ItemArray[3];
						_tableIn.AcceptChanges();
					}
					catch(Exception ex)
					{
						VSServiceProvider.OutputManagerInst.AddMessage(ex.Message);
						throw new EnumerateException("", ex);
					}
				}
			}

			string logMsg = CNLS.loadString("TaskRetrievedFromDatabase");
			logMsg = logMsg.Replace("%1", CNLS.loadString("WEBSERVICES_ITEM"));
			VSServiceProvider.OutputManagerInst.AddMessage(logMsg);
			return _tableIn;
		}
		
		//<summary>
		// Retrieves the web services known to the server and adds them
		// to the given table, then returns a reader over that table.
		//</summary>

		public DataReader EnumerateWORF(DataTable combinedDt, string typeNameFromHier, VSConnection vsConnection, string typeName, string sort)
		{
			DataReader dreader = null;
			DataTable workingdt = null;
			
			try
			{
				VSCache.Model _mastermodel = VSCache.Model.createMaster();
				string basedmx= _mastermodel.GetVSServerObjects(new VSWebService(vsConnection));

				workingdt = new DataTable("WebServices");
				DataColumnCollection cols = workingdt.Columns;

				cols.Add(new DataColumn("Name", typeof(string)));
				cols.Add(new DataColumn(CNLS.loadString("WEB_SERVICES_END_PT"), typeof(string)));
				cols.Add(new DataColumn(CNLS.loadString("WEB_SERVICES_WSDL_LOCN"), typeof(string)));

				XmlDocument docin = new XmlDocument();
				if (XUtil.createXML((string)basedmx, out docin)) {
					foreach (XmlNode node in docin.DocumentElement.ChildNodes) {
						DataRow row1 = null;
						try
						{
							row1 = workingdt.NewRow();
							row1["Name"] = node.Attributes["name"].Value;
							row1[CNLS.loadString("WEB_SERVICES_END_PT")] = node.Attributes[CNLS.loadString("WEB_SERVICES_END_PT")].Value;
							row1[CNLS.loadString("WEB_SERVICES_WSDL_LOCN")] = node.Attributes[CNLS.loadString("WEB_SERVICES_WSDL_LOCN")].Value;
							workingdt.Rows.Add(row1);
							row1.AcceptChanges();
						}
						catch
						{
							continue;
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new VSConnectionException("Could not initialize connection name" + e);
			}


			for (int i = 0; i < workingdt.Rows.Count; i++)
			{
				DataRow myRow = combinedDt.NewRow();
				myRow[0] = "";
				myRow[1] = workingdt.Rows[i][0];
				myRow[2] = "";
				myRow[3] = workingdt.Rows[i][2];
				myRow[4] = workingdt.Rows[i][1];
				myRow[5] = "";
				combinedDt.Rows.Add(myRow);
			}

			dreader = new AdoDotNetDataTableReader(combinedDt);
			if (dreader == null)
			{
				throw new VSConnectionException("Could not initialize connection name");
			}
			return dreader;
		}

		//<summary>
		// The function @param treeNameFromHier represents the name of the hierarchy tree present in hierarchy file.
		// This function returns List of WebService Object present in database user is connected to.
		// the namesupport is a property in hierarchy file, diff for diff objects. 
		// This function returns the list of WebService Object from the dataconnection provided.
		//</summary>

		public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, string sort)
		{
			DataReader dreader = null;
			DataTable combinedDt = EnumerateDWS(typeNameFromHier, vsConnection, typeName, sort);
			dreader = EnumerateWORF(combinedDt, typeNameFromHier, vsConnection, typeName, sort);
			return dreader;
		}
	}
}

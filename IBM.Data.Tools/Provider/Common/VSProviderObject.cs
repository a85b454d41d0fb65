using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using IBM.Data.Tools;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
	public partial class VSProviderObjectBase<ObjectModelObject>: VSDbProviderObjectBase where ObjectModelObject : IBM.Data.Tools.BravoZa.IServerCore
	{
		public VSProviderObjectBase(VSConnection vsConnection) : base(vsConnection)
		{ 
			
		}

		/// <summary>
		/// Adds a node to the server explorer tree
		/// </summary>
		/// <returns></returns>
		public virtual int AddNodeToTree()
		{
			// The base returns -1 to mean no node was added; subclasses override this to add one.
			return -1;
		}

		/// <summary>
		/// Adds a node to the server explorer tree after an alter
		/// </summary>
		/// <returns></returns>
		public virtual int AddNodeToTreeAlter()
		{
			return -1;
		}

		/// <summary>
		/// Adds a node to the server explorer tree
		/// </summary>
		/// <returns></returns>
		public virtual int AddNodeToTree(string owner, string uniqueName)
		{
			return -1;
		}

		/// <summary>
		/// Adds a node to the server explorer tree after an alter
		/// </summary>
		/// <returns></returns>
		public virtual int AddNodeToTreeAlter(string owner, string uniqueName)
		{
			return -1;
		}

        /// <summary>
        /// will execute command and add node to the tree either way
        /// </summary>
        /// <param name="dbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public virtual int ExecuteCreateObject(ObjectModelObject dbObject, string sql)
        {
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                throw new ArgumentException("ExecuteCreateObject");
            }

            int retval = 0;

            try
            {
                //execute create script
                string error = this.ExecuteScript(sql);

                //if no error occured
                if (error == null || error.Length == 0)
                {
                    //beef up the connection's URN to include the new object
                    //get schema name from model object
                    try
                    {
                        // A missing schema is filled with the connection's user name before the
                        // tree node is added, and this change stays on the caller's object.
                        if (dbObject.SchemaName == null || dbObject.SchemaName.Length == 0)
                        {
                            //assume object is owned by connection userid
                            dbObject.SchemaName = VsConnectionInst.DataConn.UserName;
                        }

                        //shouldn't be any error, but if there is Production Tooling will 
                        //still add the correct node after refreshing the entire tree
                        retval = this.AddNodeToTree(dbObject.SchemaName, dbObject.Name);
                    }
                    catch
                    {
                        //don't bother about this. Production Tooling will add the node next 
                        //time the tree is refreshed.

                        retval = -1;
                    }
                }
            }
            catch(Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
            }


            return retval;
        }

        /// <summary>
        /// will execute command and add node to the tree either way
        /// </summary>
        /// <param name="dbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public virtual int ExecuteAlterObject(ObjectModelObject oldDbObject, ObjectModelObject newDbObject, string sql)
        {
            // Unlike the create and drop overloads, a null or empty sql is not rejected here and
            // is passed straight to ExecuteScript.
            if (oldDbObject == null || newDbObject == null)
            {
                throw new ArgumentException("ExecuteAlterObject");
            }

            int retval = 0;

            try
            {
                //execute alter script
                string error = this.ExecuteScript(sql);

                //if no error occured
                if (error == null || error.Length == 0)
                {
                    //beef up the connection's URN to include the new object
                    //get schema name from model object
                    try
                    {
                        // Only the new object's schema and name are used for the tree node; the
                        // old object is checked for null and nothing more.
                        if (newDbObject.SchemaName == null || newDbObject.SchemaName.Length == 0)
                        {
                            //assume object is owned by connection userid
                            newDbObject.SchemaName = VsConnectionInst.DataConn.UserName;
                        }

                        //shouldn't be any error, but if there is Production Tooling will 
                        //still add the correct node after refreshing the entire tree
                        retval = this.AddNodeToTree(newDbObject.SchemaName, newDbObject.Name);
                    }
                    catch
                    {
                        //don't bother about this. Production Tooling will add the node next 
                        //time the tree is refreshed.

                        retval = -1;
                    }
                }
            }
            catch (Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteAlterObject", e);
            }


            return retval;
        }

        /// <summary>
        /// will execute command and return -1 always
        /// </summary>
        /// <param name="dbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public virtual int ExecuteDropObject(ObjectModelObject dbObject, string sql)
        {
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                throw new ArgumentException("ExecuteDropObject");
            }

            // Always returns -1; the drop result is never reported, and only an exception signals
            // failure.
            int retval = -1;

            try
            {
                //execute drop script
                this.ExecuteScript(sql);
            }
            catch (Exception e)
            {
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
            }

            return retval;
        }


		/// <summary>
		/// Execute the CREATE VSCommand built by GetCreateDDL(dbObject)
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns>1 upon success</returns>
		public virtual int ExecuteCreateObject(ObjectModelObject dbObject)
		{
			if (dbObject == null)
			{
				throw new ArgumentException("ExecuteCreateObject");
			}

			int retval = -1;

			try
			{
				//construct a CREATE statement for this server object
				string sql = GetCreateDDL(dbObject);

				// The return value is whatever ExecuteCommand reports, and stays -1 only if that
				// is its result.
				retval = ExecuteCommand(sql);
			}
			catch(Exception e)
			{
				throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
			}
			return retval;
		}

		/// <summary>
		/// Execute the ALTER VSCommand built by GetAlterDDL(oldDbObject, newDbObject)
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns>1 upon success</returns>
		public virtual int ExecuteAlterObject(ObjectModelObject oldDbObject, ObjectModelObject newDbObject)
		{
			if (oldDbObject == null || newDbObject == null)
			{
				throw new ArgumentException("ExecuteAlterObject");
			}

			int retval = -1;

			try
			{
				//construct an ALTER statement for this server object
				string sql = GetAlterDDL(oldDbObject, newDbObject);

				retval = ExecuteCommand(sql);
			}
			catch(Exception e)
			{
				throw new VSExecuteDDLException("Could not ExecuteAlterObject", e);
			}
			return retval;
		}

		/// <summary>
		/// Execute the DROP VSCommand built by GetDropDDL(dbObject)
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns>1 upon success</returns>
		public virtual int ExecuteDropObject(ObjectModelObject dbObject)
		{
			if (dbObject == null)
			{
				throw new ArgumentException("ExecuteDropObject");
			}

			int retval = -1;

			try
			{
				//construct a DROP statement for this server object
				string sql = GetDropDDL(dbObject);

				retval = ExecuteCommand(sql);
			}
			catch(Exception e)
			{
				throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
			}
			return retval;
		}

		/// <summary>
		/// Retrieves and converts XML DB object to ObjectModel object
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns></returns>
		public virtual ObjectModelObject GetObjectModelDbObjectDetails(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0
				|| uniqueName == null || uniqueName.Length == 0)
			{
				throw new ArgumentException("GetXmlDbObjectDetails");
			}

			if (this.ObjectModelTypeNameStr == null || this.ObjectModelTypeNameStr.Length == 0)
			{
				throw new ArgumentException("ObjectModelType is null");
			}

			string xml = null;
			ObjectModelObject retVal = default(ObjectModelObject);

			try
			{
				xml = base.GetXmlDbObjectDetails(schemaName, uniqueName);
			}
			catch(Exception e)
			{
				throw new VSGetObjectDetailsException(e.Message, e);
			}

			if (xml == null || xml.Length == 0)
			{
				throw new VSGetObjectDetailsException("GetXmlDbObjectDetails returned null");
			}

			try
			{
				// The XML text is read through a StringReader, as the XPathDocument string
				// constructor takes a URI.
				XPathDocument xmlDoc = new XPathDocument(new System.IO.StringReader(xml));
				XPathNavigator xmlNav = xmlDoc.CreateNavigator();
				XPathNavigator dataSetNode = xmlNav.SelectSingleNode("NewDataSet");

				// The result is always the default value, so for reference types the null check
				// below always throws.
				retVal = default(ObjectModelObject);
			}
			catch(Exception e)
			{
				// The message appends the type name straight after "object" with no space between
				// them.
				throw new VSXmlSerializationException("Could not convert xml to object" + ObjectModelTypeNameStr + ", BravoZa, Version=9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", e);
			}

			if (retVal == null)
			{
				throw new VSXmlSerializationException("Could not convert xml to object" + ObjectModelTypeNameStr + ", BravoZa, Version=9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208");
			}

			return retVal;
		}

        /// <summary>
        /// Creates script to drop and create the object
        /// </summary>
        /// <param name="serverCore"></param>
        /// <param name="schemaName"></param>
        /// <param name="signature"></param>
        /// <returns></returns>
        public string GenerateShowScript(ObjectModelObject serverCore, string schemaName, string signature)
        {
            if (serverCore == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    "ArgumentException: GenerateShowScript");
                VsaiDB2Trace.FncData(849, 1,
                    "ArgumentException: GenerateShowScript");
                throw new ArgumentException("GenerateShowScript");
            }

            // The signature overwrites the object's Name before the drop and create text is built,
            // so the caller's object is changed for good.
            serverCore.Name = signature;

            string ddl = null;
            try
            {
                // The order matters: separator, then DROP, then CREATE, so running the script
                // replaces an existing object instead of failing on a duplicate.
                ddl = VSProviderUtil.GenerateSeparatorStatement();
                ddl += this.GetDropSource(serverCore, schemaName);
                ddl += VSProviderUtil.GenerateCreate(this.GetSource(serverCore, schemaName, true));
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    e.StackTrace);
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                VsaiDB2Trace.FncData(849, 2, e.Message);
                ddl = null;
            }

            VsaiDB2Trace.FncData(849, 3, ddl);
            return ddl;
        }
        /// <summary>
        /// Creates script to drop and create the object
        /// </summary>
        /// <param name="serverCore"></param>
        /// <returns>ddl</returns>
        public string GenerateShowScript(ObjectModelObject serverCore)
        {
            if (serverCore == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    "ArgumentException: GenerateShowScript");
                VsaiDB2Trace.FncData(849, 4,
                    "ArgumentException: GenerateShowScript");
                throw new ArgumentException("GenerateShowScript");
            }

            string ddl = null;
            try
            {
                ddl = VSProviderUtil.GenerateSeparatorStatement();
                ddl += this.GetDropSource(serverCore);
                ddl += VSProviderUtil.GenerateCreate(this.GetSource(serverCore));
                ddl += this.GetComments(serverCore);
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    e.StackTrace);
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                VsaiDB2Trace.FncData(849, 5, e.Message);
                ddl = null;
            }

            VsaiDB2Trace.FncData(849, 6, ddl);
            return ddl;
        }

        /// <summary>
        /// Creates script to drop and create the object
        /// used for iSeries defect - 40943
        /// </summary>
        /// <param name="serverCore"></param>
        /// <param name="version"></param>
        /// <param name="active"></param>
        /// <returns>ddl</returns>
        public string GenerateShowScript(ObjectModelObject serverCore, string version, bool active)
        {
            if (serverCore == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    "ArgumentException: GenerateShowScript");
                VsaiDB2Trace.FncData(849, 7,
                    "ArgumentException: GenerateShowScript");
                throw new ArgumentException("GenerateShowScript");
            }

            string ddl = null;
            try
            {
                ddl = VSProviderUtil.GenerateSeparatorStatement();
                // An active version is dropped by name alone, while an inactive one is dropped by
                // version; the CREATE always uses the given version's source.
                if (active)
                {
                    ddl += this.GetDropSource(serverCore);
                }
                else
                {
                    ddl += this.GetDropSource(serverCore, version);
                }
                ddl += VSProviderUtil.GenerateCreate(this.GetSource(serverCore, version));
                ddl += this.GetComments(serverCore);
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    e.StackTrace);
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                VsaiDB2Trace.FncData(849, 8, e.Message);
                ddl = null;
            }

            VsaiDB2Trace.FncData(849, 9, ddl);
            return ddl;
        }
	}

	public partial class VSProviderObject<ObjectModelObject> : VSProviderObjectBase<ObjectModelObject>
		where ObjectModelObject : IBM.Data.Tools.BravoZa.IServerCore
	{
		public VSProviderObject(VSConnection vsConnection)
			: base(vsConnection)
		{
		}

		/// <summary>
		/// Gets SQL inspecific version of server specific source code from call to 
		/// db2tools.SpSource()
		/// </summary>
		/// <param name="owner">objOwner</param>
		/// <param name="uniqueName">objName</param>
		/// <returns></returns>
		public virtual string GetRoutineSource(string schemaName, string uniqueName, string friendlyName)
		{
			string retval = null;

			try
			{
				//retrieve the cached value if exists
				retval = VSCache.Model.createMaster().GetVSRoutineSource(this, schemaName, uniqueName, friendlyName);

				// The server is queried only when the cache gives no usable string; a cached value
				// skips the task entirely.
				if (!StringUtil.bIsStringValid(retval))
				{
					//define sql task to run
					TaskGetRoutineSource taskObj = getRoutineSourceTask(schemaName, uniqueName);

					//execute the sql task and get dataset result
					string errString = null;
					System.Collections.ArrayList resultList = taskObj.RunSync(out errString);
					// The task's first result is taken to be the DataSet; an empty result list
					// throws here and is wrapped by the catch below.
					DataSet ds = (DataSet)resultList[0];

					if (ds != null)
					{
						//cache the new value
						retval = VSCache.Model.createMaster().SetVSRoutineSource(this, schemaName, uniqueName, friendlyName, ds);
					}

					// Reached both when the dataset is null and when caching returned nothing;
					// with a null dataset, ds.GetXml() throws and the caller gets a
					// VSProviderException instead of a null result.
					if (retval == null || retval.Length == 0)
					{
						//sometime the data set doesnt include the row containing source so 
						//must insert the data reader into the dataset and repopulate it again
						System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

						//load the dataset into an xml doc
						xmlDoc.LoadXml(ds.GetXml());

						// get the inner text from source code node: <SOURCE_CODE> from this part of the ds
						//<NewDataSet><Table><SOURCE_CODE>...</SOURCE_CODE>...</Table>...
						retval = xmlDoc.DocumentElement.FirstChild.FirstChild.InnerText;
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError,
					e.Message);
				VsaiDB2Trace.FncData(850, 7, e.Message);
				
                Exception eResult = new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
                throw (eResult);
                
            }

			// An empty or invalid source is only traced, not thrown, so callers must handle a null
			// or empty return.
			if (!StringUtil.bIsStringValid(retval))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError, "GetRoutineSource returned null");
				VsaiDB2Trace.FncData(850, 8,
                     "GetRoutineSource returned null");
			}

			return retval;
		}

        /// <summary>
        /// Used for Iseries to wrap specific name in a create statement 
        /// Gets SQL inspecific version of server specific source code from call to 
        /// db2tools.SpSource()
        /// </summary>
        /// <param name="owner">objOwner</param>
        /// <param name="uniqueName">objName</param>
        /// <returns></returns>
        public virtual string GetRoutineSource(string schemaName, string uniqueName, string friendlyName, bool is390conn)
        {
            string retval = null;

            try
            {
                // Ensure correct parsing is applied
                SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref uniqueName);

                //retrieve the cached value if exists
                retval = VSCache.Model.createMaster().GetVSRoutineSource(this, schemaName, uniqueName, friendlyName);

                //define sql task to run
                TaskGetRoutineSource taskObj = getRoutineSourceTask(schemaName, uniqueName);

                //execute the sql task and get dataset result
                string errString = null;
                System.Collections.ArrayList resultList = taskObj.RunSync(out errString);
                DataSet ds = (DataSet)resultList[0];

                if (ds != null)
                {
                    //cache the new value
                    retval = VSCache.Model.createMaster().SetVSRoutineSource(this, schemaName, uniqueName, friendlyName, ds);
                }

                if (retval == null || retval.Length == 0)
                {
                    //sometime the data set doesnt include the row containing source so 
                    //must insert the data reader into the dataset and repopulate it again
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

                    //load the dataset into an xml doc
                    xmlDoc.LoadXml(ds.GetXml());

                    // get the inner text from source code node: <SOURCE_CODE> from this part of the ds
                    //<NewDataSet><Table><SOURCE_CODE>...</SOURCE_CODE>...</Table>...
                    if (xmlDoc.DocumentElement != null && xmlDoc.DocumentElement.FirstChild != null &&  xmlDoc.DocumentElement.FirstChild.FirstChild != null)
                    {

                        retval = xmlDoc.DocumentElement.FirstChild.FirstChild.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError,
                    e.Message);
                VsaiDB2Trace.FncData(850, 5, e.Message);
                Exception eResult = new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
                throw (eResult);
            }

            if (!StringUtil.bIsStringValid(retval))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                    VSComponent.VSProviderCommon).TraceError, "GetRoutineSource returned null");
                VsaiDB2Trace.FncData(850, 6,
                     "GetRoutineSource returned null");
            }

            return retval;
        }

        /// <summary>
        /// Always queries the server and never reads or writes the routine-source cache.
        /// </summary>
        public virtual string GetRoutineSource(string schemaName, string signature)
		{
			string retval = null;

			try
			{
				//define sql task to run
                TaskGetRoutineSource taskObj = getRoutineSourceTask(schemaName, signature);

				//execute the sql task and get dataset result
				string errString = null;
				System.Collections.ArrayList resultList = taskObj.RunSync(out errString);
				DataSet ds = (DataSet)resultList[0];
				//sometime the data set doesnt include the row containing source so 
				//must insert the data reader into the dataset and repopulate it again
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

				//load the dataset into an xml doc
				xmlDoc.LoadXml(ds.GetXml());

				// get the inner text from source code node: <SOURCE_CODE> from this part of the ds
				//<NewDataSet><Table><SOURCE_CODE>...</SOURCE_CODE>...</Table>...
				if (xmlDoc.DocumentElement != null && xmlDoc.DocumentElement.FirstChild != null && xmlDoc.DocumentElement.FirstChild.FirstChild != null)
				{
					retval = xmlDoc.DocumentElement.FirstChild.FirstChild.InnerText;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError,
					e.Message);
				VsaiDB2Trace.FncData(850, 3, e.Message);
				Exception eResult = new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + signature, e);
				throw (eResult);
			}

			if (!StringUtil.bIsStringValid(retval))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError, "GetRoutineSource returned null");
                VsaiDB2Trace.FncData(850, 4,
                    "GetRoutineSource returned null");
            }

			return retval;
		}

		/// <summary>
		/// Gets the create statement from the parameters of the routine that is on the resultset, calls GetRoutineSource 
		/// that calls SPSOURCE on server
		/// </summary>
		/// <param name="uniqueName">used to display name</param>
		/// <param name="OwningSchema">SPOwner</param>
		/// <param name="version">DB2_VERSION</param>
		/// <returns>SQL appropriate for this database type</returns>
		public virtual string GetRoutineSource(string schemaName, string uniqueName, string friendlyName, string version)
		{
			string retval = null;

			try
			{
				//define sql task to run
				if (uniqueName == null || uniqueName.Trim().Length == 0)
				{
					// A blank unique name falls back to the friendly name, so the task lookup and
					// the AS400 header both use whichever identifier is present.
					uniqueName = friendlyName;
				}
				TaskGetRoutineSource taskObj = getRoutineSourceTask(schemaName, uniqueName,version);

				//execute the sql task and get dataset result
				string errString = null;
				ArrayList resultList = taskObj.RunSync(out errString);
				DataSet ds = (DataSet)resultList[0];
				//sometime the data set doesnt include the row containing source so 
				//must insert the data reader into the dataset and repopulate it again
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

				//load the dataset into an xml doc
				xmlDoc.LoadXml(ds.GetXml());

				// get the inner text from source code node: <SOURCE_CODE> from this part of the ds
				//<NewDataSet><Table><SOURCE_CODE>...</SOURCE_CODE>...</Table>...
				retval = xmlDoc.DocumentElement.FirstChild.FirstChild.InnerText;

				//hack until line number parsing fixed
				if (this.VsConnectionInst.DataConn.DbPlatformName.Equals("AS400"))
				{
                    // On AS400 the fetched body has no procedure header, so one is rebuilt from
                    // the parameter metadata and prepended; quotes are stripped first because
                    // getCreateISeriesStatement adds its own double quotes around schema and name.
                    string beginningOfCreate = getCreateISeriesStatement(schemaName.Replace("\"","").Trim(),uniqueName.Replace("\"","").Trim());
					retval = beginningOfCreate + retval;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError,
					e.Message);
				VsaiDB2Trace.FncData(850, 1, e.Message);
				Exception eResult = new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
				throw (eResult);
			}

			if (!StringUtil.bIsStringValid(retval))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
					VSComponent.VSProviderCommon).TraceError, "GetRoutineSource returned null");
                VsaiDB2Trace.FncData(850, 2,
                    "GetRoutineSource returned null");
            }

			return retval;
		}

		/// <summary>
		/// Standard method to generate the create statement for a routine (procedure).  The create statement 
		/// retrieves the parameters of a routine from the parameters resultset.  These are then formatted into 
		/// correct create statement for iSeries.
		/// </summary>
		/// <param name="schemaName">Schema Name of Routine</param>
		/// <param name="uniqueName">Unique Name of Routine</param>
		/// <returns>String value that holds the create statement for the routine</returns>
		private string getCreateISeriesStatement(string schemaName, string uniqueName)
		{
			string xmlString = GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
			// Schema and name are always double-quoted, so they keep their exact case and any
			// special characters in the generated header.
			string createStatement = "CREATE PROCEDURE \"" + schemaName + "\".\"" + uniqueName + "\"(";
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlString);
			XmlNode sp = doc.SelectSingleNode("NewDataSet/SP");
			if (sp != null)
			{
				XmlNodeList parameters = sp.SelectNodes("COLUMNS/COLUMN");
				SortedList sl = new SortedList();
				int i = 0;

				int precision = 0;
				int scale = 0;
				// precisionPopulated is set outside the loop and never reset, so once one
				// parameter has a positive precision, every later parameter takes the
				// known-precision branch.
				bool precisionPopulated = false;

				string parmName = "";
				string type = "";
				string mode = "";
				string length = "";
				string precisionString = "";
				string scaleString = "";
				string ordinal = "";

				foreach (XmlNode parameter in parameters)
				{
					parmName = GetChildNodeToString(parameter, "PARMNAME");
					type = fixDataTypeString(GetChildNodeToString(parameter, "TYPENAME"));
					mode = GetChildNodeToString(parameter, "PARM_MODE");
					length = GetChildNodeToString(parameter, "LENGTH");
					precisionString = GetChildNodeToString(parameter, "PRECISION");
					scaleString = GetChildNodeToString(parameter, "SCALE");
					ordinal = GetChildNodeToString(parameter, "ORDINAL");

					// A comma is written before every parameter except the first, giving "(IN
					// \"A\" INTEGER, OUT \"B\" VARCHAR)".
					if (i > 0)
					{
						createStatement = createStatement + ", ";
					}
					// Only mode, name and type reach the statement; the precision, scale and
					// length worked out below never reach the text.
					createStatement = createStatement + mode + " \"" + parmName + "\" " + type;

					//AS400 Seems to get precision and scale confused
					//Groupings have been defined as follows
					//Grouping 1: INT, BIGINT
					//Grouping 2: DECIMAL, FLOAT, NUMERIC

					if (length != null)
					{
						// Convert.ToInt32 throws FormatException on non-numeric text; null is
						// skipped because GetChildNodeToString maps empty text to null.
						int lenInt = Convert.ToInt32(length);
					}
					if (precisionString != null)
					{
						precision = Convert.ToInt32(precisionString);
						if (precision > 0)
						{
							precisionPopulated = true;
						}
					}
					if (scaleString != null)
					{
						scale = Convert.ToInt32(scaleString);
						// For timestamps a positive scale is treated as the precision, e.g. scale
						// 6 becomes precision 6 and scale 0.
						if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
						{
							if (scale > 0)
							{
								precision = scale;
								precisionString = scaleString;
								precisionPopulated = true;
								scale = 0;
							}
						}
					}
					//If the precision is not known, the length should be used for precision
					if (!precisionPopulated)
					{
						//Try to determine if the data type carries a precision
						if (type.Equals(VSDataType.SQL_TYPE_DECIMAL) || type.Equals(VSDataType.SQL_TYPE_FLOAT) || type.Equals(VSDataType.SQL_TYPE_NUMERIC))
						{
							precisionString = length;
						}
					}
					//If the Precision is known, the scale and length cannot be trusted
					else
					{
						//Group 1 Fix: INT, BIGINT
						if (type.Equals(VSDataType.SQL_TYPE_INTEGER) || type.Equals(VSDataType.SQL_TYPE_SMALLINIT) || type.Equals(VSDataType.SQL_TYPE_BIGINT))
						{
							precision = 0;
							scale = 0;
						}

						//Group 2 Fix: DECIMAL, FLOAT, NUMERIC
						if (type.Equals(VSDataType.SQL_TYPE_DECIMAL) || type.Equals(VSDataType.SQL_TYPE_FLOAT) || type.Equals(VSDataType.SQL_TYPE_NUMERIC))
						{
							length = precisionString;
						}

					}
					i++;
				}
			}

			// A CRLF follows the closing parenthesis so the fetched body starts on its own line
			// after the header. With no SP node the result is still a valid empty list "(...)"
			// header.
			createStatement = createStatement + ")\r\n";
			return createStatement;
		}

		/// <summary>
		/// Returns null both when the child node is missing and when its text is empty, so callers
		/// need only a single null check.
		/// </summary>
		public static string GetChildNodeToString(XmlNode node, string childNodeName)
		{
			string retval = null;
			XmlNode childNode = node.SelectSingleNode(childNodeName);
			if (childNode != null)
			{
				retval = childNode.InnerText;
				if (retval == null || retval.Length == 0)
				{
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Fix a special type string where applicable.  Since, the signature is limited to 128 characters, the special
		/// type names cannot be written with the spaces.  
		/// </summary>
		/// <param name="dt">TYPENAME in database or Signature</param>
		/// <returns>Fixed String, if necessary</returns>
		private string fixDataTypeString(string dt)
		{
			string returnDT = dt;
			if (dt == null || dt.Length == 0)
			{
				return returnDT;
			}

			//TYPENAME field doesn't have a space, but signature is limited to 128 characters
			if (String.Compare(dt.Trim(), "DOUBLE-BYTE CHARACTER LARGE OBJECT", true) == 0)
			{
				returnDT = "DBCLOB";
			}
			//TYPENAME field doesn't have a space, but signature is limited to 128 characters
			else if (String.Compare(dt.Trim(), "CHARACTER LARGE OBJECT", true) == 0)
			{
				returnDT = "CLOB";
			}
			//TYPENAME field doesn't have a space, but signature is limited to 128 characters
			else if (String.Compare(dt.Trim(), "BINARY LARGE OBJECT", true) == 0)
			{
				returnDT = "BLOB";
			}
			else if (String.Compare(dt.Trim(), "GRAPHIC VARYING", true) == 0)
			{
				returnDT = "VARGRAPHIC";
			}
			//TYPENAME field doesn't have a space, but signature is limited to 128 characters
			else if (String.Compare(dt.Trim(), "CHARACTER VARYING", true) == 0)
			{
				returnDT = "VARCHAR";
			}

			return returnDT;
		}
	}
}

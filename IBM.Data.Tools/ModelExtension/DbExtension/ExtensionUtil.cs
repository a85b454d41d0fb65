using System;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vwiz.trigger.gui;
using IBM.Data.Tools.db2vwiz.cindx.gui;
using IBM.Data.Tools.db2vwiz.ctable.gui;
using IBM.Data.Tools.db2vwiz.view.gui;
using IBM.Data.Tools.db2vwiz.udf.gui;
using IBM.Data.Tools.db2vwiz.sp.gui;
using IBM.Data.Tools.db2vwiz.clrsp.gui;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	/// <summary>
	/// Contains all the utility methods used by Data Enable Extension 
	/// </summary>

	public class ExtensionUtil
	{
		/// <summary>
		/// Opens the table wizard, creates the table from its output and reopens the wizard with
		/// its state kept after each failed attempt until it succeeds or is cancelled.
		/// </summary>
		public static void createTable_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;
			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";
			
			string dialogTitle = CNLS.loadString("TABLE_WIZ_TITLEBAR");
			
			IBMVSDB2CreateTableWizard theWiz = new IBMVSDB2CreateTableWizard(xml, false);
			try
			{
			
			theWiz.Launch();
			
			// The first pass needs the result of Launch; each later pass uses the result of the
			// ShowDialog at the end of the failure branch.
			while (true)
				{
					if (theWiz.DialogResult == DialogResult.OK)
					{
						sql = theWiz.GetCode();
						xmlFromWizard = theWiz.GetXML();
						XmlDocument masterDom = theWiz.GetDom();
						
						failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.TABLE, vsConn);
					}
					
					// The loop runs again only while a failure is pending; failure is cleared
					// before ShowDialog so a later Cancel ends the loop instead of repeating the
					// old error.
					if (failure != null && failure.Length != 0)
					{
						string[] args2 = new string[]{failure};
						VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
						MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
						failure = "";
						// The same wizard instance is reopened with its pages as the user left
						// them, so the corrected input is resubmitted; after a non-OK result
						// failure stays empty and the loop breaks.
						theWiz.ShowDialog();
					}
					else
					{
						break;
					}
				}
			theWiz.Close();
			}
			finally
			{
				theWiz.Dispose();
			}
		}

		/// <summary>
		/// Returns the error text from running the SQL, or an empty string when nothing was run or
		/// it succeeded.
		/// </summary>
		public static string processWizard(string sql, string xmlFromWizard, XmlDocument masterDom, ObjectType invocationObjType, VSConnection vsConn)
		{
			try
			{
				// The output pane may not be available yet; a null reference here is ignored so
				// the create still goes ahead.
				VSServiceProvider.OutputManagerInst.Activate();
			}
			catch (NullReferenceException)
			{
			}

			string failure = "";
			string createConfigXML = null;

			createConfigXML = ExtensionUtil.processCreateWizard(sql, xmlFromWizard, masterDom, invocationObjType, vsConn);
			// An empty config means either the wizard DOM had no CREATEINFO node or deploy was not
			// TRUE; in both cases no SQL is executed and no failure is reported.
			if (createConfigXML != null && createConfigXML.Length != 0)
			{
				failure = createAndRefreshObjects(createConfigXML, vsConn, sql);
			}
			return failure;
		}

		/// <summary>
		/// Builds a CONFIG document describing the object to create; returns an empty string when
		/// the wizard DOM has no CREATEINFO node or deploy is not TRUE.
		/// </summary>
		public static string processCreateWizard(string sql, string xmlFromWizard, XmlDocument masterDom, ObjectType invocationObjType, VSConnection vsConn)
		{
			string createConfigXML = "";

			// An XmlDocument without a root element would make DocumentElement null and throw
			// here; the caller does not guard against that.
			XmlNode createInfoNode = masterDom.DocumentElement.SelectSingleNode(CacheElem.CREATEINFO.ToString());
			if (createInfoNode == null)
			{
				return createConfigXML;
			}

			string typeAttr = masterDom.DocumentElement.GetAttribute("TYPE");
			// The CLR wizard marks its DOM with TYPE CLR, which is mapped to SP so it
			// takes the same path as SQL procedures.
			if (String.Compare(typeAttr, "CLR", true) == 0)
			{
				typeAttr = ObjectType.SP.ToString();
			}
			ObjectType type = IBM.Data.Tools.db2vcxml.XmlObjectUtil.getObjectTypeFromString(typeAttr);

			string isGood = null, deploy = null, schema = null, name = null;
			string invocationSchema = null, invocationName = null;
			string specificName = null;
			string router = IBM.Data.Tools.GUI.Designers.XmlProcessor.processXmlFromWizard(masterDom, type, createInfoNode, out isGood, out deploy, out schema, out name, out specificName, out invocationSchema, out invocationName);

			// Any isGood value other than NO_PROJECT, including null, routes the generated SQL to
			// the project handler before the deploy check; a nonzero code only logs a message and
			// does not stop deployment.
			if (!String.Compare(isGood, "NO_PROJECT", true).Equals(0))
			{
				int code = -1;
				string errorMsg = "";

				CUtilAPIs.processDB2ProjectXML(router, sql, out code, out errorMsg);

				if (code != 0)
				{
					string[] args3 = new string[]{errorMsg};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args3));
				}
			}
			string defaultConnName = vsConn.DataConn.Name;
			string serverPlatform = vsConn.DataConn.ServerPlatform;
			if (String.Compare(deploy, "TRUE", true) == 0)
			{
				XmlDocument configDoc = new XmlDocument();
				XmlNode configElem = configDoc.CreateElement("CONFIG");
				XmlNode createElem = configDoc.CreateElement(CacheElem.CREATEINFO.ToString());
				XmlNode theElem = configDoc.CreateElement(type.ToString());
				XmlAttribute theAttr = configDoc.CreateAttribute("name");
				// For routines on LUW or iSeries the plain name is used; on other platforms the
				// specific name is preferred and the plain name is the fallback. If neither is
				// valid the name attribute stays empty.
				if (type == ObjectType.SP || type == ObjectType.UDF)
				{
					if (String.Compare(serverPlatform, DbPlatformName.LUW.ToString(), false) == 0 || String.Compare(serverPlatform, DbPlatformName.AS400.ToString(), false) == 0)
					{
						if (StringUtil.bIsStringValid(name))
						{
							theAttr.Value = name;
						}
					}
					else
					{
						if (StringUtil.bIsStringValid(specificName))
						{
							theAttr.Value = specificName;
						}
						else
						{
							if (StringUtil.bIsStringValid(name))
							{
								theAttr.Value = name;
							}
						}
					}
				}
				else
				{
					theAttr.Value = name;
				}
				theElem.Attributes.Append(theAttr);

				theAttr = configDoc.CreateAttribute("schema");
				theAttr.Value = schema;
				theElem.Attributes.Append(theAttr);

				theAttr = configDoc.CreateAttribute("DBCONNNAME");
				theAttr.Value = defaultConnName;
				theElem.Attributes.Append(theAttr);

				theAttr = configDoc.CreateAttribute("DBPLATFORMNAME");
				theAttr.Value = serverPlatform;
				theElem.Attributes.Append(theAttr);

				createElem.AppendChild(theElem);
				configElem.AppendChild(createElem);
				// The element tree is attached to the document before the invocation attributes
				// are added; since theElem is already in the tree, adding attributes afterwards
				// still reaches OuterXml.
				configDoc.AppendChild(configElem);

				// invocation
				if (type == ObjectType.INDEX || type == ObjectType.TRIGGER)
				{
					theAttr = configDoc.CreateAttribute("INV_OBJTYPE");
					theAttr.Value = invocationObjType.ToString();
					theElem.Attributes.Append(theAttr);

					theAttr = configDoc.CreateAttribute("INV_OBJSCHEMA");
					theAttr.Value = invocationSchema;
					theElem.Attributes.Append(theAttr);

					theAttr = configDoc.CreateAttribute("INV_OBJNAME");
					theAttr.Value = invocationName;
					theElem.Attributes.Append(theAttr);
				}

				// The SP_SPECIFIC_DESCRIPTION options are copied only for trusted routines on LUW,
				// and are placed under CONFIG as a sibling of CREATEINFO, not inside the object
				// element.
				if (type == ObjectType.SP && String.Compare(serverPlatform, DbPlatformName.LUW.ToString(), false) == 0)
				{
					string xpath = "SP_SPECIFIC_DESCRIPTION/" + Options390.SP_Specific_Description.ToString();
					XmlNode opts390Node = masterDom.DocumentElement.SelectSingleNode(xpath);
					if (opts390Node != null)
					{
						// ImportNode is needed because a node from masterDom cannot be appended
						// directly to configDoc.
						XmlNode opts390NodeCopy = configDoc.ImportNode(opts390Node, true);
						if (opts390NodeCopy != null)
						{
							configElem.AppendChild(opts390NodeCopy);
						}
					}
				}

				createConfigXML = configDoc.OuterXml;
			}
			return createConfigXML;
		}

		/// <summary>
		/// Do the actual work of creating a database object from a config xml and refreshing the corresponding node in the tree.
		/// </summary>
		internal static string createAndRefreshObjects(string config, VSConnection vsConn, string sql)
		{
			string schema = "";
			string name = "";
			string failure = "";

			XmlNode theElement = null;
			ObjectType type = ObjectType.NONE;

			XmlDocument configDoc = new XmlDocument();
			if (StringUtil.bIsStringValid(config))
			{
				configDoc.LoadXml(config.ToString());

				XmlNode createInfoNode = configDoc.DocumentElement.SelectSingleNode(CacheElem.CREATEINFO.ToString());

				if (createInfoNode != null && createInfoNode.FirstChild != null)
				{
					XmlNode n = createInfoNode.FirstChild;
					while (n != null)
					{
						type = IBM.Data.Tools.db2vcxml.XmlObjectUtil.getObjectTypeFromString(n.Name.ToString());
						if (type != ObjectType.NONE)
						{
							theElement = n;
							break;
						}

						// The loop advances to the next sibling of n, so every child of
						// CREATEINFO is tested until a known type is found.
						n = n.NextSibling;
					}
					// A config whose children name no known object type returns an empty
					// failure, which the wizard loops treat as success, so no SQL is run and the
					// wizard closes.
					if (type == ObjectType.NONE)
						return failure;
					if (theElement != null)
					{
						schema = XmlUtil.getXmlAttribute(theElement.OuterXml, "schema");
						name = XmlUtil.getXmlAttribute(theElement.OuterXml, "name");
						// These two values are read but discarded; the connection and platform in
						// use come from vsConn.
						XmlUtil.getXmlAttribute(theElement.OuterXml, "DBCONNNAME");
						XmlUtil.getXmlAttribute(theElement.OuterXml, "DBPLATFORMNAME");
					}

					// Each object type runs the same script on the open connection and refreshes
					// the tree only when ExecuteScript returns null or an empty string.
					if (type == ObjectType.TABLE)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSTable vsTable = vsConn.DataConn.VsConnInst.TablesFolderProvider;

							//refresh the table folder only
							if (schema.Trim().Length == 0 || schema == null)
								schema = vsConn.CurrentSchema;

							// If adding the single node fails, the whole folder is refreshed
							// instead, so the new table still appears.
							try
							{
								vsTable.AddNodeToTree(schema, name);
							}
							catch
							{
								vsTable.AddNodeToTree();
							}
						}

					}
					else if (type == ObjectType.VIEW)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSView vsView = vsConn.DataConn.VsConnInst.ViewsFolderProvider;

							//refresh the views folder only
							if (schema.Trim().Length == 0 || schema == null)
								schema = vsConn.CurrentSchema;

							try
							{
								vsView.AddNodeToTree(schema, name);
							}
							catch
							{
								vsView.AddNodeToTree();
							}
						}

					}
					else if (type == ObjectType.SP)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSProc vsProc = vsConn.DataConn.VsConnInst.ProceduresFolderProvider;

							//refresh the procedures folder only
							vsProc.AddNodeToTree();
						}

					}
					else if (type == ObjectType.UDF)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSFunc vsFunc = vsConn.DataConn.VsConnInst.FuncFolderProvider;

							//refresh the functions folder only
							vsFunc.AddNodeToTree();
						}
					}
					else if (type == ObjectType.TRIGGER)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSTrigger vsTrigger = vsConn.DataConn.VsConnInst.TriggerObjectProvider;
							vsTrigger.AddNodeToTree();
						}
					}
					else if (type == ObjectType.INDEX)
					{
						failure = vsConn.ExecuteScript(sql);

						if (failure == null || failure.Length == 0)
						{
							VSIndex vsIndx = vsConn.DataConn.VsConnInst.IndexObjectProvider;
							vsIndx.AddNodeToTree();
						}

					}
				}
			}
			return failure;
		}

		/// <summary>
		/// Launch Data Web Controls' View Wizard
		/// </summary>
		/// <param name="vsConn">VSConnection object</param>
		public static void createView_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";
			
			IBMVSDB2ViewWizard theWiz = new IBMVSDB2ViewWizard(xml, false);
		
			theWiz.Launch();
			
			while (true)
				{
					if (theWiz.DialogResult == DialogResult.OK)
					{
						sql = theWiz.GetCode();
						xmlFromWizard = theWiz.GetXML();
						XmlDocument masterDom = theWiz.GetDom();
						failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.VIEW, vsConn);
					}
					if (failure != null && failure.Length != 0)
					{
						string[] args2 = new string[]{failure};
						VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
						MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
						failure = "";
						theWiz.ShowDialog();
					}
					else
					{
						break;
					}
				}
			theWiz.Close();
		}
		/// <summary>
		/// Launch UDF Wizard 
		/// </summary>
		/// <param name="vsConn">VSConnection object</param>
		public static void createUDF_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";

			IBMVSDB2CreateUDFWizard theWiz = new IBMVSDB2CreateUDFWizard(xml, false);

			theWiz.Launch();

			while (true)
			{
				if (theWiz.DialogResult == DialogResult.OK)
				{
					sql = theWiz.GetCode();
					xmlFromWizard = theWiz.GetXML();
					XmlDocument masterDom = theWiz.GetDom();
					failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.UDF, vsConn);
				}
				if (failure != null && failure.Length != 0)
				{
					string[] args2 = new string[]{failure};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
					MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
					failure = "";
					theWiz.ShowDialog();
				}
				else
				{
					break;
				}
			}
			theWiz.Close();
		}
		
		/// <summary>
		/// Launch SP Wizard
		/// </summary>
		/// <param name="vsConn">VSConnection object</param>
		public static void createSP_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";

			IBMVSDB2CreateSPWizard theWiz = new IBMVSDB2CreateSPWizard(xml, false);

			theWiz.Launch();

			while (true)
			{
				if (theWiz.DialogResult == DialogResult.OK)
				{
					sql = theWiz.GetCode();
					xmlFromWizard = theWiz.GetXML();
					XmlDocument masterDom = theWiz.GetDom();
					failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.SP, vsConn);
				}
				if (failure != null && failure.Length != 0)
				{
					string[] args2 = new string[]{failure};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
					MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
					failure = "";
					theWiz.ShowDialog();
				}
				else
				{
					break;
				}
			}
			theWiz.Close();
		}

		/// <summary>
		/// Launch the CLR Stored Procedure Wizard 
		/// </summary>
		/// <param name="vsConn">VSConnection object</param>
		public static void createCLRSP_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";

			// This wizard takes its arguments in the opposite order and is opened with ShowDialog
			// rather than Launch.
			IBMVSDB2CLRSPWizard theWiz = new IBMVSDB2CLRSPWizard(false, xml);

			theWiz.ShowDialog();
			
			while (true)
			{
				if (theWiz.DialogResult == DialogResult.OK)
				{
					sql = theWiz.GetCode();
					xmlFromWizard = theWiz.GetXML();
					
					XmlDocument masterDom = theWiz.GetDom();
					failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.SP, vsConn);
				}
				
				if (failure != null && failure.Length != 0)
				{
					string[] args2 = new string[]{failure};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
					MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
					failure = "";
					theWiz.ShowDialog();
				}
				else
				{
					break;
				}
			}
			theWiz.Close();
		}

		/// <summary>
		/// Launch CreateIndex Wizard
		/// </summary>
		public static void createIndex_WithWizard(VSConnection vsConn, string preSelectedTableName, string preSelectedSchemaName)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";

			IBMVSDB2CreateIndexWizard theWiz = new IBMVSDB2CreateIndexWizard(xml, false, preSelectedTableName, preSelectedSchemaName);

			// The index and trigger wizards get the live connection on their widget before launch,
			// so it can be used while the wizard is open.
			theWiz.ibmvsdB2CreateIndexWizWidget1.VsConnInst = vsConn;

			theWiz.Launch();

			while (true)
			{
				if (theWiz.DialogResult == DialogResult.OK)
				{
					sql = theWiz.GetCode();
					xmlFromWizard = theWiz.GetXML();
					XmlDocument masterDom = theWiz.GetDom();
					failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.INDEX, vsConn);
				}
				if (failure != null && failure.Length != 0)
				{
					string[] args2 = new string[]{failure};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
					MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
					failure = "";
					theWiz.ShowDialog();
				}
				else
				{
					break;
				}
			}
			theWiz.Close();
		}

		/// <summary>
		/// Launch CreateTrigger Wizard
		/// </summary>
		public static void createTrigger_WithWizard(VSConnection vsConn, string preSelectedTableName, string preSelectedSchemaName)
		{
			if (vsConn == null)
				return;

			string xml = vsConn.GetXml();
			string xmlFromWizard = null;
			string sql = null;
			string failure = "";

			IBMVSDB2TriggerWizard theWiz = new IBMVSDB2TriggerWizard(xml, false, preSelectedTableName, preSelectedSchemaName);

			theWiz.ibmvsCreateTriggerWidget1.VsConnInst = vsConn;

			theWiz.Launch();

			while (true)
			{
				if (theWiz.DialogResult == DialogResult.OK)
				{
					sql = theWiz.GetCode();
					xmlFromWizard = theWiz.GetXML();
					XmlDocument masterDom = theWiz.GetDom();
					failure = ExtensionUtil.processWizard(sql, xmlFromWizard, masterDom, ObjectType.TRIGGER, vsConn);
				}
				if (failure != null && failure.Length != 0)
				{
					string[] args2 = new string[]{failure};
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", args2));
					MessageBox.Show(args2[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);
					failure = "";
					theWiz.ShowDialog();
				}
				else
				{
					break;
				}
			}
			theWiz.Close();
		}

	}
}

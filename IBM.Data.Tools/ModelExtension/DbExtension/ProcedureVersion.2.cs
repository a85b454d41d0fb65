/*
 * Implements the explorer commands for a selected stored procedure version node. Each
 * Click_ProcVer handler checks the connection, schema name and version ID, then reads the node's
 * ROUTINE and SPECIFICNAME properties from the data view hierarchy. It then does one of these:
 * builds and runs an ALTER PROCEDURE statement, opens a designer or dialog, starts the debugger,
 * or drops the version. Handlers that need a version's full definition ask the procedures folder
 * provider for every version as XML and keep only the VERSION element whose ID matches the node.
 * Several handlers first swap in the connection name returned by FixConnNameInVSCache, and
 * SignUpFeatureList marks every command here as supported.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using System.ComponentModel;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.Utilities.Common;
using System.Xml;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	/// <summary>
	/// This class provides commands implementation for procedure version (versioned stored procedure) functionality
	/// </summary>
	public class ProcedureVersion : MExtensionBase
	{
		// constructor
		public ProcedureVersion():base()
		{
		}

		#region Helpers

		/// <summary>
		/// Returns the show-script text for one version, used by Click_ProcVerDeploy as input for
		/// the deploy dialog. After the argument checks, any failure is caught and discarded, so
		/// null means either no script or an error. nodeName and uiHier are accepted but not read.
		/// </summary>
		private string getNativeXmlFromVersionNode(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// A null or empty connection, version ID or schema throws before any provider call.
			if(vsConn==null)
				throw new ArgumentException("Click_ProcVerShowScript");
			if((nodeID == null)||(nodeID.Length==0))
				throw new ArgumentException("Click_ProcVerShowScript");
			if((schemaName == null)||(schemaName.Length==0))
				throw new ArgumentException("Click_ProcVerShowScript");
			string scriptText=null;
			try 
			{
				string nodeConnName=vsConn.DataConn.ConnectionName;
				//fix the connection name
				string fixedConnName;
				// When the cache lookup yields a corrected name, it overwrites the connection's
				// name on this shared connection object. Everything later that reads
				// ConnectionName on it sees the corrected value.
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
					vsConn.DataConn.ConnectionName=fixedConnName;
				// design surface for the script

				IBM.Data.Tools.BravoZa.t nativeObj;
				string procName;
				string specificName;

				// Builds the object from the single VERSION element for nodeID. The procedure and
				// specific names that come back are not needed to generate the script.
				this.getNativeObjForProcedureVersion(vsConn, nodeID, schemaName, hier, itemId, out nativeObj, out procName, out specificName);
				// script
				scriptText=vsConn.ProceduresFolderProvider.GenerateShowScript(nativeObj,nodeID,false);
			}
			catch 
			{
			}
			return scriptText;
		}

		/// <summary>
		/// Fills a new object with the XML of one version. It reads the routine and specific names
		/// from the hierarchy node and asks the provider for all versions keyed by whichever name
		/// the provider supports. It then filters that list down to nodeID and attaches the
		/// connection as parent before loading the XML. The names are returned so callers can build
		/// designer IDs and titles.
		/// </summary>
		private void getNativeObjForProcedureVersion(VSConnection vsConn, string nodeID, string schemaName, DataViewHierarchyAccessor hier, int itemId, out t nativeObj, out string routineName, out string specificName)
		{
			nativeObj = new IBM.Data.Tools.BravoZa.t();

			string versionsXmlStr=null;
			// getValue turns a missing or whitespace-only property into null, so either name can
			// be null here and is passed to DeriveVersions as it is.
			routineName=getValue(hier,itemId,"ROUTINE");
			specificName=getValue(hier,itemId,"SPECIFICNAME ");
			// Providers without specific-name support are queried by routine name; the others are
			// queried by specific name.
			if(!vsConn.ProceduresFolderProvider.SupportsSpecificName())
			{
				versionsXmlStr = vsConn.ProceduresFolderProvider.DeriveVersions(schemaName,routineName);
			}
			else
			{
				versionsXmlStr = vsConn.ProceduresFolderProvider.DeriveVersions(schemaName,specificName);
			}	
	
			// If no VERSION element matches nodeID, getVersionNodeXml throws, and the caller's
			// catch block decides how that is reported.
			versionsXmlStr=getVersionNodeXml(versionsXmlStr,nodeID);
	
			nativeObj.Parent=vsConn.DataConn;
			nativeObj.SetXML(versionsXmlStr);
			
		}

		#endregion

		/// <summary>
		/// This method prepares script for native procedure version and opens it in Script editor.
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerShowScript(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// The same three checks as the helper; they throw outside the try, so they reach the
			// caller instead of becoming an output message.
			if(vsConn==null)
				throw new ArgumentException("Click_ProcVerShowScript");
			if((nodeID == null)||(nodeID.Length==0))
				throw new ArgumentException("Click_ProcVerShowScript");
			if((schemaName == null)||(schemaName.Length==0))
				throw new ArgumentException("Click_ProcVerShowScript");
			try 
			{
				string nodeConnName=vsConn.DataConn.ConnectionName;
				//fix the connection name
				string fixedConnName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
					vsConn.DataConn.ConnectionName=fixedConnName;
				// design surface for the script

				IBM.Data.Tools.BravoZa.t nativeObj;
				string procName;
				string specificName;
				this.getNativeObjForProcedureVersion(vsConn, nodeID, schemaName, hier, itemId, out nativeObj, out procName, out specificName);

				// script
				string sScript = vsConn.ProceduresFolderProvider.GenerateShowScript(nativeObj,nodeID,false);
				// The generated script is wrapped in a ScriptObj with the connection as parent;
				// this object is what the script view designer receives.
				ScriptObj readObj = new ScriptObj();
				readObj.ScriptText=sScript;
				readObj.Parent=vsConn.DataConn;
								
				// The designer key joins connection, node name, schema, procedure and version. For
				// example, connection DB1, node V2, schema S, procedure P and version V2 give
				// //ProcScriptViewDB1/V2/S/P/V2, before the counter suffix is appended.
				string id =@"//ProcScriptView"+vsConn.DataConn.ConnectionName+@"/"+nodeName+@"/"+schemaName+@"/"+procName+@"/"+ nodeID;
				
				// (0).ToString() is always "0", so every launch passes the same argument string.
				object[] args = new object[] {"ScriptView Designer " + (0).ToString()};
				// string sProgId, string id, Core obj, string xml, object[] args, string description
				string guidStr = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
				// The counter key is the designer GUID followed by the connection's GUID. The
				// incremented value is appended to the designer ID and the counter value appears
				// in the window title, so repeated launches on one connection can get separate IDs
				// and numbered titles.
				MExtensionFactory.AddCounter(guidStr);
				IBMVSDesigner objDesigner =
					IBMVSDesignerManager.LaunchDesigner(
						"5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70",
						id + MExtensionFactory.IncrementCounter(guidStr).ToString(),
						readObj,
						vsConn.GetXml(),
						args,
						CNLS.loadString("ScriptDesignerTitle")  + MExtensionFactory.GetDesignerCounter(guidStr) + "-" + vsConn.DataConn.ConnectionName
					);
				
				objDesigner.DataViewHierarchy=hier;
					
					
			}
			catch 
			{
				// Any failure after validation ends in one localized output message and is not
				// rethrown. This includes a missing version element, a script generation error or
				// a designer launch error.
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
			}
			
		}

		/// <summary>
		/// This method activates procedure version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerActivateVersion(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// All checks are one combined condition here; a failure throws from the else branch at
			// the end, outside the try.
			if(vsConn != null && schemaName != null && schemaName.Length != 0 && nodeID != null && nodeID.Length != 0)
			{
				VSProc pFolder = vsConn.ProceduresFolderProvider;
				vsConn.GetXml();

				string nodeConnName=vsConn.DataConn.ConnectionName;
				//fix the connection name
				string fixedConnName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
					vsConn.DataConn.ConnectionName=fixedConnName;
				string procedurename = getValue(hier,itemId,"ROUTINE");
				string SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");
						
				// The separator follows a line break at the end of the single statement the script
				// holds.
				string strstatementseparator=IBM.Data.Tools.BravoZa.Core.StatementSeparator;

						
				string strtoexecute = "";
						
				string script="";
						
				string formattedName = "";		

				try
				{
					// schemaName is already known to be non-empty, so only a whitespace-only
					// schema skips the prefix. Schema S with routine P gives S.P, while a null
					// routine gives just S.
					if ((schemaName != null)&&(schemaName.Trim().Length>0))
					{
						formattedName = formattedName + schemaName + ".";
					}		

					formattedName += procedurename;
							
					// For schema S, routine P and version V2, this builds " ALTER PROCEDURE S.P
					// ACTIVATE VERSION V2", followed by CRLF and the separator.
					script = "" + " ALTER PROCEDURE " 
						+ formattedName 
						+ " ACTIVATE VERSION " 
						+ nodeID 
						+ "\r\n" 
						+ strstatementseparator;
							
					// A non-empty string returned by the execution is echoed to the output window;
					// null or empty produces no message.
					strtoexecute = vsConn.ExecuteScriptNative(script);
							
					if (strtoexecute != null)
					{
						if (strtoexecute.Length!=0)
							VSServiceProvider.OutputManagerInst.AddMessage(strtoexecute);
					}

							
					// refresh the versions folder
					try{hier.SetNodePath(itemId,"/Connection/Procedures/Procedure/Versions");}catch(Exception){}
				}
				catch
				{
					string[] args = new string[2];
					args[0] = nodeID;
					args[1] = formattedName;
							
					// The localized error is formatted with the version ID and whatever qualified
					// name was built before the failure.
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenActivatingVersion", args));
				}
			}
			else
			{
				throw new ArgumentException("Click_ProcVerActivateVersion");
			}
		}

		/// <summary>
		/// This method opens procedure version definition in stored procedure builder.
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerOpenDef(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Opens the version's definition in the stored procedure designer. The single VERSION
			// element is loaded into a new object, the object is marked for the stored-procedure
			// script menus, and the designer is launched with a moniker that identifies the
			// version. No arguments are checked and there is no catch, so every exception,
			// including a missing version element, reaches the caller.
			string nodeConnName=vsConn.DataConn.ConnectionName;
			//fix the connection name
			string procedurename = getValue(hier,itemId,"ROUTINE");
			string SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");
			string fixedConnName;
			if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
				vsConn.DataConn.ConnectionName=fixedConnName;
						
			VSProc pFolder = vsConn.ProceduresFolderProvider;
			
			string strSchemaXML=null;
			// Same provider lookup as getNativeObjForProcedureVersion, written out inline: routine
			// name for providers without specific-name support, specific name otherwise.
			if(!vsConn.ProceduresFolderProvider.SupportsSpecificName())
				strSchemaXML=vsConn.ProceduresFolderProvider.DeriveVersions(schemaName,procedurename);
			else
				strSchemaXML=vsConn.ProceduresFolderProvider.DeriveVersions(schemaName,SPECIFICNAME);

			strSchemaXML=getVersionNodeXml(strSchemaXML,nodeID);

			IBM.Data.Tools.BravoZa.t t = new IBM.Data.Tools.BravoZa.t(vsConn.DataConn);
			t.SetXML(strSchemaXML);
			t.Htype = IBM.Data.Tools.BravoZa.t.InvocationMenus.STOREDPROCEDURES_SCRIPT;
			object[] descr=new object[]{null,null};
			string strConnXml=vsConn.GetXml();

			if(vsConn != null)
			{
				if(vsConn.DataConn != null)
				{
					if(vsConn.DataConn.ConnectionName != null)
					{
						string strDatabase = t.p();
						string strName = t.e();
						// The designer ID is the connection name followed by two values read from
						// the object, joined with dots.
						string serverWithVersionName=vsConn.DataConn.ConnectionName+"."+t.l()+@"."+strName;
						
						// calculate the connection guid
						string connGuid=IBM.Data.Tools.Provider.Common.VSProviderUtil.GetConnGuidFromConnStr(vsConn.DbConnectionInst.ConnectionString);
						string invariantName=vsConn.DataConn.InvariantName;
						
						// The moniker carries the SP type, version ID, a fixed code, specific
						// name, connection GUID, provider invariant name and two values read from
						// the object. Its string form is passed to the designer as the identity.
						Moniker identity=new Moniker(Moniker.SPType,nodeID,"ADMF001",SPECIFICNAME,connGuid,invariantName,strDatabase
							,strName);
						
						IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner spDesigner = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
							"D7C2005F-5BD7-4d2d-9186-225EB75A5132",serverWithVersionName,t,strConnXml,descr,
							t.Name+@"/"+strName,
							IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ADMINEXPLORER_PROCDEFINITION_VERSION ,
							identity.ToString()
							) as IBM.Data.Tools.GUI.Designers.IBMVSScriptDesigner;
						spDesigner.DataViewHierarchy=hier;
						spDesigner.DataViewHierarchy=hier;
					}
				}
			}
		}


		/// <summary>
		/// This method sets up procedure version activation for run
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="version"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerRun(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string version, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Everything, including argument validation, runs inside the try. A null schema or
			// version makes Trim throw, and an ArgumentException carries the message
			// Click_ProcVerRun; both end in a message box, not an exception.
			try
			{
				string procedurename = getValue(hier,itemId,"ROUTINE");
				string SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");

				schemaName = schemaName.Trim();
				version = version.Trim();
				if(vsConn != null && schemaName.Length != 0 && version.Length != 0)
				{
					VSProc pFolder = vsConn.ProceduresFolderProvider;

					string pName = "";
					IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg ProcRuntDlg;
					// Equal routine and specific names are the non-native case. The dialog gets
					// the specific name either way; only pName, the display name placed in the
					// result args, differs. For example, specific name SQL1 with routine P gives
					// pName SQL1(P).
					if (SPECIFICNAME.Equals(procedurename)) // SP is non native
					{
						pName = SPECIFICNAME;
						ProcRuntDlg = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(
							ProcParamDataView.MODE.BROWSE , // for procedure version passsing hard coded value since procedure version implementation should not change now for paramdataview
							vsConn,
							schemaName,
							pName,
							procedurename,
							version);
					}
					else
					{
						pName = SPECIFICNAME + "(" + procedurename + ")";

						ProcRuntDlg = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(
							ProcParamDataView.MODE.BROWSE , // for procedure version passsing hard coded value since procedure version implementation should not change now for paramdataview
							vsConn,
							schemaName,
							SPECIFICNAME,
							procedurename,
							version);
					}
				
					// ShowDialog blocks until the dialog closes. DoEvents then lets pending window
					// messages run before the widget's result is read.
					ProcRuntDlg.ShowDialog();
					Application.DoEvents();
					ProcParamDataView Widget = ProcRuntDlg.ProcedureRuntOptionWidget;
					// Cancel returns with no designer opened; any other result goes on to display
					// the run output.
					if ( ProcRuntDlg.DialogResult == DialogResult.Cancel )
						return;
					object result = Widget.Result;
					VSCommand vsCmd = Widget.vsCmd;
					// A null result is replaced by an empty DataTable, so the designer's first
					// argument is never null.
					if ( result == null )
						result = new System.Data.DataTable();

					// The nine slots of the designer's user data are, in order: result, the
					// literal PROC, schema, display name, command, connection name, connection,
					// specific name and version.
					object[] args = new object[9];			
					args[0] = result;
					args[1] = "PROC";		
					args[2] = schemaName ;
					args[3] = pName ;
					args[4] = vsCmd ;
					args[5] = vsConn.DataConn.Name;
					args[6] = vsConn;
					args[7] = SPECIFICNAME;
					args[8] = version;

					IBM.Data.Tools.GUI.Designers.IBMVSDesigner designer = null;
					// An open result designer keyed by schema.specificname is reused: its user
					// data is replaced and its first view is refreshed and focused. Otherwise a
					// new designer is launched under that key. The key holds no version, so
					// running a second version of the same procedure reuses the first version's
					// window.
					designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.FindDesigner( "68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D" , schemaName + "." + SPECIFICNAME) ;
					if (designer != null)
					{	
						designer.UserData = args;
						designer.DataViewHierarchy = hier;
						// focus designer 
						IBM.Data.Tools.GUI.Designers.IBMVSDesignerView v  ;
						v = designer.ListOfDesignerViews[0] as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView ;
				
						v.RefreshViewData();
						v.Activate();
						designer.Activate();	
						// Focus errors are ignored so they cannot reach the outer catch and show
						// an error box after a successful run.
						try { v.Focus(); } catch (Exception) { }
					}
					else
					{
						designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
							"68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D",
							schemaName + "." + SPECIFICNAME,
							null,
							"",
							args, "" ) ;
						designer.DataViewHierarchy = hier;
					}
				}
				else
				{
					throw new ArgumentException("Click_ProcVerRun");
				}
			}
			catch (Exception e)
			{
                // Messages that start with Proc get the not-supported text. All others get the
                // generic execution error, including the ArgumentException above, whose message
                // starts with Click.
                if (e.Message.StartsWith("Proc")) MessageBox.Show(CNLS.loadString("RoutineExecNotSupp"));
                else    MessageBox.Show(CNLS.loadString("RoutineExecError"));
			}
		}

		/// <summary>
		/// This method calls debugger for procedure version launch
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerStepInto(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Argument failures here throw with the parameter's name as the message. The node ID
			// itself is passed to the debugger as the version.
			if(vsConn == null)
				throw new ArgumentException("vsConn");
			if(nodeID == null || nodeID.Length == 0) 
				throw new ArgumentException("nodeId");
			if(schemaName == null || schemaName.Length == 0) 
				throw new ArgumentException("schemaName");

			string procedurename = getValue(hier,itemId,"ROUTINE");
			string _SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");

			string version = nodeID;

			// A missing specific name stops the launch, while a missing routine name is passed on
			// as null.
			if(_SPECIFICNAME == null || _SPECIFICNAME.Length == 0) 
				throw new ArgumentException("uniqueName");

			// call the debugger
			VSProc pFolder = vsConn.ProceduresFolderProvider;
			pFolder.LaunchDebugger(procedurename,schemaName,_SPECIFICNAME,version);
		}

		/// <summary>
		/// This method enables debugging for version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerEnableDebugging(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Follows the same flow as activation: validate, correct the connection name, build
			// one ALTER statement, run it, echo output and refresh the versions folder.
			if(vsConn != null && schemaName != null && schemaName.Length != 0 && nodeID != null && nodeID.Length != 0)
			{
				VSProc pFolder = vsConn.ProceduresFolderProvider;
				vsConn.GetXml();

				string nodeConnName=vsConn.DataConn.ConnectionName;
				//fix the connection name
				string procedurename = getValue(hier,itemId,"ROUTINE");
				string SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");
				string fixedConnName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
					vsConn.DataConn.ConnectionName=fixedConnName;
						
				string  strstatementseparator=IBM.Data.Tools.BravoZa.Core.StatementSeparator;
						
				string strtoexecute = "";
						
				string script="";
						
				string formattedName = "";		

				try
				{
					if ((schemaName != null)&&(schemaName.Trim().Length>0))
					{
						formattedName = formattedName + schemaName + ".";
					}		

					formattedName += procedurename;
							
					// For schema S, routine P and version V2, this builds " ALTER PROCEDURE S.P
					// ALTER VERSION V2 ALLOW DEBUG MODE ", followed by CRLF and the separator.
					script = ""+ " ALTER PROCEDURE " 
						+ formattedName 
						+ " ALTER VERSION " 
						+ nodeID 
						+ " ALLOW DEBUG MODE "
						+ "\r\n" 
						+ strstatementseparator;
							
					strtoexecute = vsConn.ExecuteScriptNative(script);
							
					if (strtoexecute != null)
					{
						if (strtoexecute.Length!=0)
							VSServiceProvider.OutputManagerInst.AddMessage(strtoexecute);
					}

							
					// refresh the versions folder
					try{hier.SetNodePath(itemId,"/Connection/Procedures/Procedure/Versions");}catch(Exception){}
				}
				catch
				{
					string[] args = new string[2];
					args[0] = nodeID;
					args[1] = formattedName;
							
					// The localized error is formatted with the version ID and the qualified name
					// built so far.
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenEnablingDebugForVersion", args));
				}
			}
			else
			{
				throw new ArgumentException("Click_ProcVerEnableDebugging");
			}
		}


		/// <summary>
		/// This method disables debugging for version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerDisableDebugging(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Mirrors the enabling handler step for step; only the debug clause in the generated
			// statement differs.
			if(vsConn != null && schemaName != null && schemaName.Length != 0 && nodeID != null && nodeID.Length != 0)
			{
				VSProc pFolder = vsConn.ProceduresFolderProvider;
				vsConn.GetXml();
						
				string nodeConnName=vsConn.DataConn.ConnectionName;
				//fix the connection name
				string procedurename = getValue(hier,itemId,"ROUTINE");
				string SPECIFICNAME = getValue(hier,itemId,"SPECIFICNAME ");
				string fixedConnName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName, out fixedConnName))
					vsConn.DataConn.ConnectionName=fixedConnName;

				string  strstatementseparator=IBM.Data.Tools.BravoZa.Core.StatementSeparator;
						
				string strtoexecute = "";
						
				string script="";
						
				string formattedName = "";		

				try
				{
					if ((schemaName != null)&&(schemaName.Trim().Length>0))
					{
						formattedName = formattedName + schemaName + ".";
					}		

					formattedName += procedurename;
							
					// For schema S, routine P and version V2, this builds " ALTER PROCEDURE S.P
					// ALTER VERSION V2 DISALLOW DEBUG MODE ", followed by CRLF and the separator.
					script = ""+ " ALTER PROCEDURE " 
						+ formattedName 
						+ " ALTER VERSION " 
						+ nodeID 
						+ " DISALLOW DEBUG MODE "
						+ "\r\n" 
						+ strstatementseparator;

							
					strtoexecute = vsConn.ExecuteScriptNative(script);
							
					if (strtoexecute != null)
					{
						if (strtoexecute.Length!=0)
							VSServiceProvider.OutputManagerInst.AddMessage(strtoexecute);
					}

							
					// refresh the versions folder
					try{hier.SetNodePath(itemId,"/Connection/Procedures/Procedure/Versions");}catch(Exception){}
				}
				catch
				{
					string[] args = new string[2];
					args[0] = nodeID;
					args[1] = formattedName;
							
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenEnablingDebugForVersion", args));
				}
			}
			else
			{
				throw new ArgumentException("Click_ProcVerDisableDebugging");
			}
		}


		/// <summary>
		/// This method deletes procedure version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerDelete(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Declared outside the try so the catch can report whatever part of the qualified name
			// was built before a failure. It stays empty if the failure came first.
			string procedurename = "";
			try
			{
				// A validation failure throws inside the try, so it is reported as the delete
				// error message rather than reaching the caller.
				if(vsConn != null && schemaName != null && schemaName.Length != 0 && nodeID != null && nodeID.Length != 0)
				{
					// Reads ROUTINE directly with the same trim and empty-to-null rule that
					// getValue applies.
					object objRoutine = hier.GetObjectProperty(itemId,"ROUTINE");
					string routineName = null;
					if (objRoutine != null)
						if (objRoutine.ToString().Trim().Length != 0)
							routineName = objRoutine.ToString().Trim();

					if (schemaName != null && schemaName.Trim().Length>0)
					{
						procedurename += schemaName.Trim() + ".";
					}
					if (routineName != null)
						procedurename += routineName;

					// show messagebox to confirm deactivation
					string[] args = new String[2];
					args[0] = nodeID.Trim();
					args[1] = procedurename;

					// Nothing is dropped unless the user answers Yes; No leaves both the database
					// and the tree unchanged.
					DialogResult dr = MessageBox.Show(CNLS.loadString("DeleteWindowMessage_SPVersion", args), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
					if (dr == DialogResult.Yes) {
						VSProc pFolder = vsConn.ProceduresFolderProvider;
						((VSDbProviderObjectBase) pFolder).ExecuteDropObject(schemaName,routineName,nodeID);
						// The tree node is removed only after ExecuteDropObject returns. If the
						// drop throws, the node stays and the delete error message is shown.
						hier.DropObjectNode(itemId);
					}
				}
				else
				{
					throw new ArgumentException("Click_ProcVerDelete");
				}
			}
			catch
			{
				string[] args = new string[2];
				args[0] = nodeID;
				args[1] = procedurename;
						
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenDeletingSPVersion", args));
			}
		}

		/// <summary>
		/// This method launches Deployment dialog for procedure version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerDeploy(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Argument failures throw before the try and reach the caller. Only failures while
			// fetching the script or showing the dialog become the deploy error message.
			if(vsConn == null)
				throw new ArgumentException("Click_NativeProcDeploy");
			if(schemaName == null || schemaName.Length == 0)
				throw new ArgumentException("Click_NativeProcDeploy");
			if(nodeID == null || nodeID.Length == 0) 
				throw new ArgumentException("Click_NativeProcDeploy");

			object objRoutine=hier.GetObjectProperty(itemId,"ROUTINE");
			string procName=null;
			if(objRoutine!=null)
				if(objRoutine.ToString().Trim().Length!=0)
					procName=objRoutine.ToString().Trim();

			// Either name can end up null when the node lacks it, and it is passed to the dialog
			// as null.
			object objSpecificName=hier.GetObjectProperty(itemId,"SPECIFICNAME ");
			string specificName=null;
			if(objSpecificName!=null)
				if(objSpecificName.ToString().Trim().Length!=0)
					specificName=objSpecificName.ToString().Trim();

			// call deploy
			try
			{
				// Because getNativeXmlFromVersionNode returns null on its own failures, the deploy
				// dialog can be opened with a null script.
				string xmlStr=this.getNativeXmlFromVersionNode(vsConn, nodeID, nodeName, uiHier, schemaName, hier, itemId);

				IBM.Data.Tools.db2vcmui.gui.frmdeploy d = new IBM.Data.Tools.db2vcmui.gui.frmdeploy(vsConn, schemaName,procName,specificName,nodeID,vsConn.DataConn.ConnectionName, xmlStr);
				d.ShowDialog();
				

			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingDeployWiz"));
			}
		}

		/// <summary>
		/// This method launches Package dialog for procedure version
		/// </summary>
		/// <param name="vsConn"></param>
		/// <param name="nodeID"></param>
		/// <param name="nodeName"></param>
		/// <param name="uiHier"></param>
		/// <param name="schemaName"></param>
		/// <param name="hier"></param>
		/// <param name="itemId"></param>
		public void Click_ProcVerDefinePackages(IBM.Data.Tools.Provider.Common.VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId)
		{
			// Uses the same validation and name lookup as deploy but fetches no script. The
			// dialog's last two arguments are passed as null.
			if(vsConn == null)
				throw new ArgumentException("Click_NativeProcDefinePackages");
			if(schemaName == null || schemaName.Length == 0)
				throw new ArgumentException("Click_NativeProcDefinePackages");
			if(nodeID == null || nodeID.Length == 0) 
				throw new ArgumentException("Click_NativeProcDefinePackages");

			object objRoutine=hier.GetObjectProperty(itemId,"ROUTINE");
			string procName=null;
			if(objRoutine!=null)
				if(objRoutine.ToString().Trim().Length!=0)
					procName=objRoutine.ToString().Trim();

			object objSpecificName=hier.GetObjectProperty(itemId,"SPECIFICNAME ");
			string specificName=null;
			if(objSpecificName!=null)
				if(objSpecificName.ToString().Trim().Length!=0)
					specificName=objSpecificName.ToString().Trim();

			try
			{
				IBM.Data.Tools.db2vcmui.gui.frmPackageVar pacd=new IBM.Data.Tools.db2vcmui.gui.frmPackageVar(vsConn, schemaName,procName,specificName,nodeID,vsConn.DataConn.ConnectionName,null,null);
				pacd.ShowDialog();
			}
			catch
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorLauchingPackagesWiz"));
			}									
		}

		#region Helpers

		/// <summary>
		/// Parses the versions XML and returns the outer XML of the first NewDataSet/VERSION
		/// element whose VERSION child equals targetNodeID. With XmlResolver set to null, external
		/// resources referenced by the document are not resolved. If nothing matches,
		/// SelectSingleNode returns null and reading OuterXml throws.
		/// </summary>
		private string getVersionNodeXml(string xml, string targetNodeID)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);					

			// For example, targetNodeID V2 gives NewDataSet/VERSION[VERSION='V2'], which matches a
			// VERSION row whose own VERSION child holds V2.
			string selectPath="NewDataSet/VERSION[VERSION='"+targetNodeID+"']";
			XmlNode versionNode=doc.SelectSingleNode(selectPath);
			return versionNode.OuterXml;
		}

		/// <summary>
		/// Reads a node property and trims it, so callers get either a trimmed non-empty string or
		/// null for a missing, empty or whitespace-only value.
		/// </summary>
		private string getValue(Microsoft.VisualStudio.Data.DataViewHierarchyAccessor hier, int itemId, string propName)
		{
			string ret=null;
			object odata=hier.GetObjectProperty(itemId,propName);
			if(odata!=null)
				if(odata.ToString().Trim().Length!=0)
					ret=odata.ToString().Trim();

			return ret;
		}

		#endregion
		#region Feature Methods

		/// <summary>
		///	Overide. Used at the time of Registration of the instance
		/// </summary>
		public override void SignUpFeatureList()
		{
			// call base method
			base.SignUpFeatureList();

			// add support
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_SHOW_SCRIPT,SupportEnum.SUPPORTED);
			// These flags are set after base.SignUpFeatureList has run. Each one matches a
			// Click_ProcVer command handler above.
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_ACTIVATE,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_OPEN_DEFINITION,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_RUN,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_STEP_INTO,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_ENABLE_DEBUGGING,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_DISABLE_DEBUGGING,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_DELETE,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_DEPLOY,SupportEnum.SUPPORTED);
			base.ListOfFeatures.SetFeature(ModelFeature.PROC_VERSION_DEFINE_PACKAGE,SupportEnum.SUPPORTED);

		}

		#endregion next
	}
}

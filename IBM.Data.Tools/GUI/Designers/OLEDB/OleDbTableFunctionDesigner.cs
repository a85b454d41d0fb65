/*
 * Supports editing of an OLE DB table function inside a script designer base class. It registers
 * three views from one tools assembly and builds CREATE, DROP and GRANT/REVOKE DDL for InputObject
 * through the providers of its parent connection. It also relays before-execute, after-execute and
 * show-script events to each view. DesignerInitializer wires those handlers and the close handler,
 * InitializeTheMasterDomModel builds an SQL analyzer from the connection's XML, and PostInitialize
 * makes the first view the default. OriginalInputObject is the baseline for ALTER privilege
 * changes and for dirty checks, and closing the designer calls the data view's dropTempFns.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers.Oledb;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;
using System.Reflection;

namespace IBM.Data.Tools.GUI.Designers.OLEDB
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class OLEDBTableFunctionDesigner : IBMVSScriptDesigner
	{
		/// <summary>
		/// Filled from the user settings in DesignerInitializer; it stays null until that method
		/// has run.
		/// </summary>
		public string StatementSeparator;
		
		public OLEDBTableFunctionDesigner()
		{
			XMLManagerRootTagName = "FUNCTION";
			ManagerID = "FUNCTION";
		}

		protected override void DesignerInitializer(object[] args)
		{			
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
			
			// A null args array is traced and rejected with ArgumentException; the array's
			// contents are not read here.
			if (args == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "ArgumentException: DesignerInitializer");
				throw new ArgumentException("DesignerInitializer");          
			}

			UserSettingsUtil.getStatementSeparator(out StatementSeparator);
			// Handlers are attached with +=, so running this initializer twice on one instance
			// would register each handler twice and views would receive every event twice.
			OnExecuteBeforeScriptHandler += new ScriptEventHandler(OnExecuteBeforeScriptHandler_Method); 
			OnSuccessfulScriptExecutionHandler += new ScriptEventHandler(OnSuccessfulScriptExecutionHandler_Method);
			OnShowScriptHandler += new ScriptEventHandler(OnShowScriptHandler_Method);
			OnCloseHandler += new IBMVSDesignerCore.CloseDesignerEventHandler(OLEDBTableFunctionDesigner_OnCloseHandler);			
			DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
			// The explicit cast throws InvalidCastException if the parent is not a DataConn; a
			// null parent or connection instance leaves SQLAnalyzer unset.
			DataConn dataConn = (DataConn)this.InputObject.Parent;
			if (dataConn!=null && dataConn.VsConnInst!=null)
			{
				SQLAnalyzer = new DB2SQLParserAnalyzer(dataConn.VsConnInst.GetXml());
			}
		}
	

		protected override void PostInitialize()
		{
			// Index 0 is the first view registered in GetDesignerViews, the function view; the
			// close handler likewise reads index 1 as the data view, so both depend on
			// registration order.
			this.DefaultView = this.ListOfDesignerViews[0] as IBMVSDesignerView;
		}


		protected override ArrayList GetDesignerViews()
		{
			// The list is flat pairs, an assembly path followed by a view's full type name, so
			// three views give six entries; keep each pair together and in order.
			ArrayList designerViews=new ArrayList();
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
			string fileName=Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
			
			designerViews.Add(fileName);
			designerViews.Add("IBM.Data.Tools.GUI.Designers.Oledb.OLEDBFunctionView");
			designerViews.Add(fileName);
			designerViews.Add("IBM.Data.Tools.GUI.Designers.Oledb.OLEDBDataView");
			designerViews.Add(fileName);
			designerViews.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
			return designerViews;
		}





		protected override string GenerateDropStatement()
		{
			// A non-function input returns null. A VSCreateDDLException is traced and rethrown as
			// a new one with the same message and DDL; any other exception is only traced, and
			// ddStatement, normally still null, is returned.
			string ddStatement=null;
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
				OleDbFunction fn=this.InputObject as OleDbFunction;
				if (fn==null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "Function object is null ");
					return null;
				}
				DataConn dataConn=fn.Parent as DataConn;
				VSFunc VSProduct = dataConn.VsConnInst.FuncFolderProvider;
				ddStatement = VSProduct.GetDropDDL(fn);					
			}
			catch (VSCreateDDLException ddlException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, ddlException.Message);				
				throw new VSCreateDDLException(ddlException.Message, ddlException.DDL);
			}
			catch (Exception exception)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "Error in Code generation for drop");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, exception.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, ddStatement);
			return ddStatement;
		}



		protected override string GenerateCreateStatement()
		{
			string ddStatement=null;
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
				OleDbFunction fn =  this.InputObject as OleDbFunction;
				if (fn==null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "Function object is null ");
					return null;
				}
				DataConn dataConn = fn.Parent as DataConn;				
				// A missing connection or function provider leaves ddStatement null without
				// raising an error.
				if (dataConn!=null)
				{
					VSFunc VSProduct = dataConn.VsConnInst.FuncFolderProvider;				
					if (VSProduct!=null)
					{						
						ddStatement = VSProduct.GetCreateDDL(fn);
					}
				}
                
			}
			catch (VSCreateDDLException ddlException)
			{
				string error=ddlException.Message;
				// With message M, header H, trailer T and function label F from CNLS, the result
				// is "* H F *", M and "* T F *" joined by CRLF, so the provider's text sits
				// between two marker lines.
				error="* "+CNLS.loadString("USER_ERROR_DESIGNER_HEADER")+" "+CNLS.loadString("OLEDB_FN_ERROR_HEADER")+" *"+"\r\n"+error+"\r\n"+"* "+CNLS.loadString("USER_ERROR_DESIGNER_TRAILER")+" "+CNLS.loadString("OLEDB_FN_ERROR_HEADER")+" *";
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, error);
				throw new VSCreateDDLException(error, ddlException.DDL);
			}
			catch (Exception exception)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "Error in Code generation for create");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, exception.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
			return ddStatement;
		}




		protected override string GenerateGrantStatement()
		{
			OleDbFunction fn	   = this.InputObject as OleDbFunction;
			OleDbFunction orgFn	   = this.OriginalInputObject as OleDbFunction;
			// The connection is resolved before the null check only when fn exists, so a missing
			// function returns null without touching its parent.
			DataConn dataConn  = fn != null ? fn.Parent as DataConn : null;
			if (fn==null) 
				return null;
			string ddStatement = null;
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
				if (dataConn!=null)
				{					
					VSPrivilegeRoutine VSProd = dataConn.VsConnInst.PrivilegeRoutineObjectProvider as VSPrivilegeRoutine;
					if (VSProd!=null)
					{
						// CREATE grants from the current privilege list alone; ALTER passes the
						// original and current lists plus the function; any other mode leaves the
						// result null.
						if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
							ddStatement = VSProd.GetGrantRevokeStatement(fn.ListOfPrivileges, fn);
						else if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
							ddStatement = VSProd.GetGrantRevokeStatement(orgFn.ListOfPrivileges, fn.ListOfPrivileges, fn);						
					}
				}
			}
			catch (VSCreateDDLException ddlException)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, ddlException.Message);				
				throw new VSCreateDDLException(ddlException.Message, ddlException.DDL);
			}
			catch (Exception exception)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, "Error in code generation for privileges");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceError, exception.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ViewSource).TraceInfo);
			return ddStatement;
		}





		protected override string GenerateComments()
		{
			// No comment statement is produced; an empty string, not null, is returned.
			return "";		
		}


		public delegate void AfterSaveEventHandler(object sender, EventArgs e);
		
		public void OnSuccessfulScriptExecutionHandler_Method (object sender, IBMVSScriptEventArgs args)
		{
			// Successful execution is forwarded unchanged to the per-view after-execute logic.
			Designer_AfterExecuteScriptMethod (sender, args);
		}

		public void Designer_AfterExecuteScriptMethod (object sender, IBMVSScriptEventArgs args) 
		{
			// Each view runs its after-execute step and is then disabled, so after a successful
			// run every view stays disabled until something re-enables it; entries that are not
			// IBMVSDesignerView are skipped.
			IEnumerator enumerator = this.ListOfDesignerViews.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                IBMVSDesignerView view = enumerator.Current as IBMVSDesignerView;
				if (view != null) 
				{
                    view.AfterExecuteScriptMethod(sender, args);
					view.Enabled = false; 
				}
			}
		}

		public void OnExecuteBeforeScriptHandler_Method (object sender, IBMVSScriptEventArgs args)
		{
			// Views are notified in list order, and entries that are not IBMVSDesignerView are
			// skipped.
			IEnumerator enumerator = this.ListOfDesignerViews.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                IBMVSDesignerView view = enumerator.Current as IBMVSDesignerView;
				if (view != null) 
				{
                    view.OnExecuteBeforeScript(sender, args);
				}
			}
		}

		public void OnShowScriptHandler_Method (object sender, IBMVSScriptEventArgs args)
		{
			// Same walk as the before-execute relay, calling OnShowScriptMethod on each view.
			IEnumerator enumerator = this.ListOfDesignerViews.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
                IBMVSDesignerView view = enumerator.Current as IBMVSDesignerView;
				if (view != null) 
				{
                    view.OnShowScriptMethod(sender, args);
				}
			}
		}


		private void OLEDBTableFunctionDesigner_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
		{
            // Drop any temp functions created, after closing the designer.
            
			OLEDBDataView aViiew = this.ListOfDesignerViews[1] as OLEDBDataView;
			// The cast yields null when index 1 holds some other type, and then nothing is
			// dropped.
			if(aViiew != null) aViiew.dropTempFns();
        
		}
        
        /// <summary>
        /// Returns 1 for dirty and 0 for clean; the object is refreshed before either check.
        /// </summary>
        public override int IsDesignerDirty()
        {
            // Make sure that InputObject contains the latest up-to-date settings
            ReSetTheObject();
            
            
            // In ALTER mode the designer always reports clean, whatever was edited, so the
            // comparison below applies only to other modes such as CREATE.
            if ((this.Mode).Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
            {
                return 0;
            }

            if (InputObject.IsDirty(OriginalInputObject))
                return 1;
            else
                return 0;
        }
        
	}

}

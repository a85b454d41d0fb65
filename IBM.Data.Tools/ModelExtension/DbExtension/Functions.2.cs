/*
 * Starts the creation of new database functions from the data explorer. The three designer
 * handlers follow one pattern. Each refreshes the connection's cached name and builds an unsaved
 * function object whose Parent is the connection. Each then bumps the shared static counter to
 * form a default name, takes the connection's XML and opens a designer that generates a single DDL
 * script. The wizard handler only passes the connection to ExtensionUtil. Every handler catches
 * any exception and shows it in a message box, so none reaches the caller.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using System;
	using System.Data.Odbc;
	using Microsoft.VisualStudio.Data;
	using Microsoft.VisualStudio.Shell.Interop;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Provider.Package.Common;
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Widgets;

	/// <summary>Extensions to support IBM Functions</summary>
	public class Functions : IBM.Data.Tools.ModelExtension.Common.MExtension
	{
		/// <summary>
		/// Static, so one sequence is shared by every instance and by all three designer handlers.
		/// After an OLE DB launch and then a web service launch, the web service default name ends
		/// in 2, and a launch that later fails still uses up its number.
		/// </summary>
		static int fn_count_index=0;

		public Functions()
		{
		}

		/// <summary>
		/// set up the supported features
		/// </summary>
		public override void SignUpFeatureList()
		{
			//let extension manager know which features are supported
			base.SignUpFeatureList ();
			base.ListOfFeatures.SetFeature(ModelFeature.NewOLEDBTableFunc, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.NewWebServiceFunc, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.NewWizWebServiceFunc, SupportEnum.Supported);
			base.ListOfFeatures.SetFeature(ModelFeature.NewWebServiceWizardFunc, SupportEnum.Supported );
		}

		/// <summary>
		/// Event handler for "New OLE DB Table Function", it launchs OLEDB Designer to generate create function
		/// script and submit for creation.
		/// </summary>
		public void Click_NewOLEDBTableFunc(VSConnection vsConn,string nodeID,string nodeName,IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier,int itemID)
		{
			try
			{
				// The connection name is replaced only when FixConnNameInVSCache returns true with
				// a new name in newName; otherwise it is left as it was before the designer
				// receives the connection.
				string newName = vsConn.DataConn.ConnectionName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName,out newName))
					vsConn.DataConn.ConnectionName = newName;

				IBM.Data.Tools.BravoZa.OLEDBFunction fun = new IBM.Data.Tools.BravoZa.OLEDBFunction();
				fun.Parent = vsConn.DataConn;
				// Incremented before the name is built, so the first launch after the class is
				// loaded uses 1, not 0.
				fn_count_index++;
				String xml="";
				xml = vsConn.GetXml();
				// The default name is a localized prefix plus the counter. The same value is the
				// designer argument and the designer's default name, and the counter also suffixes
				// the caption, e.g. OLE DB Table Function Designer3.
				String defaultFunctionName=CNLS.loadString("DEFAULT_OLEDBFN_NAME")+fn_count_index;
				object[] args = {defaultFunctionName};
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner Designer;
				// The designer opens in SINGLE_DDL code-generator mode with the connection XML and
				// the unsaved function object as its inputs.
				Designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("B1ED73B1-6094-4355-9071-4E175046CA11","OLE DB Table Function Designer"+fn_count_index, 
					fun, xml,
					args, defaultFunctionName, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.SINGLE_DDL);
				Designer.DataViewHierarchy = hier;
			}
			catch(Exception ee)
			{
				System.Windows.Forms.MessageBox.Show("Click_NewOLEDBTableFunc : Error launching ole db function designer. - "+ee.Message);
			}
		}

		/// <summary>
		/// Event handler for "New Web Service Function",it launchs web service function designer to generate create function script
		/// and submit for creation
		/// </summary>
		public void Click_NewWSFunc(VSConnection vsConn,string nodeID,string nodeName,IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier,int itemID)
		{
			try
			{
				string newName = vsConn.DataConn.ConnectionName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName,out newName))
					vsConn.DataConn.ConnectionName = newName;

				IBM.Data.Tools.BravoZa.WebServiceFunction fun = new IBM.Data.Tools.BravoZa.WebServiceFunction();

				fun.Parent = vsConn.DataConn;
				fn_count_index++;
				String xml="";
				xml = vsConn.GetXml();
				String defaultFunctionName=CNLS.loadString("default_func_name")+fn_count_index;
				// Unlike the OLE DB handler, the web service function object is also given the
				// default name up front; the argument array carries only that name.
				fun.Name = defaultFunctionName;
				object[] args = {defaultFunctionName};
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner Designer;
				Designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("EC1137DA-FD41-4f09-83CD-BBC62EF64EE5","IBM Web Service Function Designer"+fn_count_index, 
					fun, xml,
					args, defaultFunctionName, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.SINGLE_DDL);
				Designer.DataViewHierarchy = hier;
			}
			catch(Exception ee)
			{
				System.Windows.Forms.MessageBox.Show("Click_NewWSFunc: Error launching function wizard. - "+ee.Message);
			}
		}

		/// <summary>
		/// Event handler for "New Function with wizard",it launches function wizard to generate create function script
		/// and submit for creation
		/// </summary>
		public void Click_NewFuncWiz(VSConnection vsConn,string nodeID,string nodeName,IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier,int itemID)
		{
			try
			{					

				// Only the connection is passed on; the name refresh, counter and designer launch
				// done by the other handlers are not performed here.
				ExtensionUtil.createUDF_WithWizard(vsConn);
			}
			catch(Exception ee)
			{
				System.Windows.Forms.MessageBox.Show("New Function with Wizard : Error launching function wizard. - "+ee.Message);			
			}
		}

		/// <summary>
		/// Event handler for "New Function" menu item .It launches function designer for new function.
		/// </summary>
		public void Click_NewFunc(VSConnection vsConn,string nodeID,string nodeName,IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier,int itemID)
		{
			try
			{
				string newName = vsConn.DataConn.ConnectionName;
				if(VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString,vsConn.DataConn.InvariantName,out newName))
					vsConn.DataConn.ConnectionName = newName;

				IBM.Data.Tools.BravoZa.Function fun = new IBM.Data.Tools.BravoZa.Function(vsConn.DataConn);
				fun.Parent = vsConn.DataConn;
				fn_count_index++;
				String schema=null;
				String routine=null;
				String xml="";
				xml = vsConn.GetXml();
				String defaultFunctionName=CNLS.loadString("default_func_name")+fn_count_index;
				// Schema and routine are passed as null, so only the third argument, the default
				// name, carries a value.
				object[] args = {schema,routine,defaultFunctionName};
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner Designer;
				Designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner("B6C55FCB-23E8-4a26-9B7E-C65459C0DE91","Function Designer"+fn_count_index, 
					fun, xml,
					args, defaultFunctionName, IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.SINGLE_DDL);
				Designer.DataViewHierarchy = hier;
			}
			catch(Exception ee)
			{
				// Failures in building the function or launching the designer end here; the
				// message box reports them and the method returns normally.
				System.Windows.Forms.MessageBox.Show("Click_NewFunc : Error launching function designer. - "+ee.Message);
			}
		}
	}
}

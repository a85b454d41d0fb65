/****************************************************************************
** Create DB
****************************************************************************/
using System;
using System.Text;
using System.Windows.Forms;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.GUI.Designers;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
#region Connection
    public class Connection: MExtension
    {
		/// <summary>
		/// Shared by all Connection instances and only ever incremented, so each script designer
		/// opened in this process gets the next number in its title, starting at 1.
		/// </summary>
		private static int designerCount = 0;
		public Connection() { }
		/// <summary>
		/// Asks for a name, then hands creation to a background task; a cancelled dialog, an empty
		/// name or a null task ends quietly, and any exception is shown as its own message.
		/// </summary>
		public void Click_CreateDb(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier,  int itemID)
		{
			try
			{
				CreateDbDlg newDbDlg = new CreateDbDlg(); 
				string newDbName = null;

				try
				{
					if (newDbDlg.ShowDialog() != DialogResult.OK)
						return;

					newDbName = newDbDlg.DbName;
				}
				finally
				{
					newDbDlg.Dispose();
				}
				if (newDbName == null || newDbName.Length == 0)
					return;

				TaskServerDataAccess tm = new TaskServerDataAccess();
				TaskCreateDb ttask = tm.createTaskCreateDb(newDbName, vsConn.VsProviderInst, VSServiceProvider.TaskManagerInst);
				if (ttask == null) 
					return; 

				ttask.RunAsync();	// launch the async task
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Same flow as Click_CreateDb, but it builds a drop task from the name the dialog returns.
		/// </summary>
		public void Click_DropDb(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			try
			{
				DropDbDlg newDbDlg = new DropDbDlg(); 
				string newDbName = null;

				try
				{
					if (newDbDlg.ShowDialog() != DialogResult.OK)
						return;

					newDbName = newDbDlg.DbName;
				}
				finally
				{
					newDbDlg.Dispose();
				}
				if (newDbName == null || newDbName.Length == 0)
					return;

				TaskServerDataAccess tm = new TaskServerDataAccess();
				TaskDropDb ttask = tm.createTaskDropDb(newDbName, vsConn.VsProviderInst, VSServiceProvider.TaskManagerInst);
				if (ttask == null) 
					return; 

				ttask.RunAsync();					// launch the async task
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Each character is Floor(26 * NextDouble() + 65), a code from 65 to 90, that is 'A' to
		/// 'Z'; a draw of 0.5 gives 78, which is 'N'. Lowercasing is applied to the whole string at
		/// the end.
		/// </summary>
		private string RandomString(int size, bool lowerCase) 
		{
			StringBuilder builder=new StringBuilder(); 
			Random random = new Random();

			char ch;

			for (int i = 0; i < size; i++)
			{
				ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}

			if(lowerCase)
				return builder.ToString().ToLower();
			
			return builder.ToString();
		}
		/// <summary>
		/// The counter is bumped before anything that may fail, so a failed open still uses up a
		/// number.
		/// </summary>
		public void Click_NewXQuery(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			try 
			{
				designerCount++;
				// 24 random lowercase letters keep the designer name distinct from other windows.
				string dname = RandomString(24, true);
				
				string newConnName;
				// When the cache reports a corrected name, the connection is renamed before the
				// title below reads ConnectionName.
				if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out newConnName ) )
					vsConn.DataConn.ConnectionName = newConnName;
				
				// create a scriptObj to hold db/conn info
				ScriptObj script = new ScriptObj();
                script.ScriptText = "";
				script.Parent = vsConn.DataConn;
				// set up the collections for the designer
				object[] args = { "ScriptView Designer " + 0 };
				string signature = vsConn.GetXml();

				// The counter key appends the connection's guid to the designer identifier, so it
				// differs per connection; the launch itself uses the bare identifier.
				string dguid = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + (vsConn.GetConnGuid());
				MExtensionFactory.AddCounter(dguid);

                // With designerCount at 3 and ConnectionName SAMPLE, the title ends in "3-SAMPLE"
                // after the loaded title text. The designer name has no space before the 0, unlike
                // the args entry.
                IBMVSDesigner des = IBMVSDesignerManager.LaunchDesigner(
                    "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70",
                    "ScriptView Designer" + 0 + dname,
                    script, 
                    signature, 
                    args, 
                    CNLS.loadString("ScriptDesignerTitle") + designerCount.ToString() + "-" + vsConn.DataConn.ConnectionName);

                // A null designer here would throw and land in the catch below.
                des.DataViewHierarchy = hier;

			}
			catch (Exception)
			{
                // The exception itself is dropped, and only a generic localized message is shown.
                MessageBox.Show(CNLS.loadString("ScriptDesignerOpenError"));
				return;
			}
		}

		/// <summary>
		/// The command console: its designer (CmdConsoleFactory), one per connection, on a script
		/// of the connection; it runs its statements through the connection of its node.
		/// </summary>
		public void Click_CmdConsole(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			ScriptObj script = new ScriptObj();
			script.ScriptText = "";
			script.Parent = vsConn.DataConn;
			IBMVSDesigner des = IBMVSDesignerManager.LaunchDesigner(ServerCore.CMDCONSOLE_DESIGNER_ID, "CmdConsole Designer" + vsConn.GetConnGuid(),
				script, vsConn.GetXml(), new object[] { "CmdConsole Designer" }, CNLS.loadString("CMDCONSOLE_CAPTION") + "-" + vsConn.DataConn.ConnectionName);
			des.DataViewHierarchy = hier;
		}

		public void Click_DebugOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{

		}
		/// <summary>
		/// Reports the debug options command as hidden, and Enable_DebugOptions reports it as
		/// disabled.
		/// </summary>
		public bool Visible_DebugOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			return false;
		}
		public bool Enable_DebugOptions(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, DataViewHierarchyAccessor hier, int itemID)
		{
			return false;
		}

        #region ExtensionCallBacks
        /// <summary>
        /// The base list is signed up first, then create, drop, new query and the command console
        /// are marked supported, matching the Click handlers above.
        /// </summary>
        public override void SignUpFeatureList()
        {
            // signup all the features that this component supports
            base.SignUpFeatureList();

			ListOfFeatures.SetFeature(ModelFeature.cmdIBMCreateDb, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ModelFeature.cmdIBMDropDb, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ModelFeature.cmdIBMNewXQuery, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ModelFeature.cmdIBMCmdConsole, SupportEnum.Supported);


		}
        #endregion
	}

#endregion
}

/*
 * Picks and prepares the extension connection object that matches a database server's platform and
 * version. GetConnection builds a signature of the form platform_major.minor from the server
 * strings and remaps some z/OS fix pack levels. It then asks the base ExtensionManager for
 * extensions under that signature. When none are found, it steps the minor version down, and
 * finally falls back to one fixed signature per platform family. The first extension found is
 * bound to the caller's provider and DbConnection and given filter settings from the cache. One
 * manager instance is created lazily by GetManager, and its two lists are public, settable state.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using  IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
	public class VSConnectionManager : ExtensionManager<VSConnection>
	{
		/// <summary>
		/// Holds the instance that GetManager hands out; it is created on the first call and reused
		/// afterwards.
		/// </summary>
		protected static VSConnectionManager manager;

		private List<String> listOfVSConnGuids = new List<string>();
		private List<VSConnection> vsConnPool = new List<VSConnection>();

		protected VSConnectionManager()
		{
		}

		
		/// <summary>
		/// get a connection manager instance
		/// </summary>
		public static VSConnectionManager GetManager()
		{
			if (manager == null)
			{
				manager = new VSConnectionManager();
			}
			return manager;
		}


		//
		// Properties
		//
		public List<string> ListOfVSConnGuids 
		{
			get {return this.listOfVSConnGuids;}
			set {listOfVSConnGuids = value;}
		}

		public List<VSConnection> VsConnPool 
		{
			get {return this.vsConnPool;}
			set {vsConnPool = value;}
		}
		
		static VSConnectionManager()
		{
		}

		/// <summary>
		/// Strips both the PWD and Password keys before a connection string is written to trace. If
		/// the string cannot be parsed, an empty string is traced instead of the original.
		/// </summary>
		private static string RemovePasswordForTrace(string connectionString)
		{
			try
			{
				DbConnectionStringBuilder traceBuilder = new DbConnectionStringBuilder();
				traceBuilder.ConnectionString = connectionString;
				traceBuilder.Remove("PWD");
				traceBuilder.Remove("Password");
				return traceBuilder.ConnectionString;
			}
			catch
			{
				return String.Empty;
			}
		}

		public VSConnection GetConnection(System.String serverPlatformStr, System.String serverVersionStr, VSProvider vsProvider, DbConnection dbConnection)
		{
            // This trace runs before validation; concatenating a null string yields an empty part,
            // so this line does not throw on null input.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                "server signature string before format " + serverPlatformStr + "_" + serverVersionStr);
                        
            VsaiDB2Trace.FncEntry(782);

            System.String serverSignatureStr = serverPlatformStr + "_" + serverVersionStr;
		
			// Any null or empty argument is rejected before the try block, so this
			// ArgumentException reaches the caller unwrapped rather than as
			// CreateConnectionException.
			if ((serverVersionStr==null).Equals(true) || (serverVersionStr.Length==0).Equals(true) ||
				(serverPlatformStr==null).Equals(true) || (serverPlatformStr.Length==0).Equals(true) ||
				(dbConnection==null).Equals(true) || (vsProvider==null).Equals(true) ||
				(dbConnection.ConnectionString==null).Equals(true) || (dbConnection.ConnectionString.Length==0).Equals(true))
			{				
                VsaiDB2Trace.FncData(782, 0x001, "GetConnection");
				throw new System.ArgumentException("GetConnection");
			}

			VSConnection vsConnectionToReturn = null;

			try
			{
				int majorVersion = 0;
				int minorVersion = 0;
				int fixPack = 0;

				// Parses the numeric parts of the version; they drive the z/OS remapping and the
				// minor-version search below.
				UIUtilities.getDBMajorMinorVersionAndFixPack(serverVersionStr, out majorVersion, out minorVersion, out fixPack);
				String serverPlatformStructure = UIUtilities.getServerPlatformType(serverPlatformStr);

				// Drops the last dotted part so the signature keeps only major and minor. For
				// example, 10.05.0007 becomes 10.05, while a version with no dot is kept whole.
				if (serverVersionStr.LastIndexOf(".") != -1)
				{
					serverVersionStr = serverVersionStr.Substring(0, serverVersionStr.LastIndexOf("."));
				}

				serverSignatureStr = serverPlatformStructure + "_" + serverVersionStr;

                // Maps z/OS fix pack levels onto the extension versions that exist, e.g. major 10
                // with fix pack 2, 3 or 4 uses the 09.00 extension.
                if (serverSignatureStr.ToUpperInvariant().StartsWith("DB2/ZOS"))
				{
					// For major 9, this check and the later fix pack check together cover every
					// fix pack: below 5 maps to 08.00, above 4 to 09.00. Major 10 with fix pack 0
					// or 1 keeps its own signature.
					if (majorVersion == 9 && fixPack < 0x005)
					{
						serverSignatureStr = serverPlatformStructure + "_08.00";
					}
                    //For DB2 10.2 (10.1 FP2), specify fixpack 3 and 4 as well
                    if (majorVersion == 10 && (fixPack == 0x002 || fixPack == 0x003 || fixPack == 0x004))
					{
						serverSignatureStr = serverPlatformStructure + "_09.00";
					}

					//if major version is 8 and fix pack is 9 then point to 8 because there is no 8.x.x.9
					if (majorVersion == 8 && fixPack > 0x004)
					{
						serverSignatureStr = serverPlatformStructure + "_08.00";
					}
					//if major version is 9 and fix pack is 9 then point to 9 because there is no 9.x.x.9
					if (majorVersion == 9 && fixPack > 0x004)
					{
						serverSignatureStr = serverPlatformStructure + "_09.00";
					}

					//if major version is 10 and fix pack is above 4 then point to 10
					if (majorVersion == 10 && fixPack > 0x004)
					{
						serverSignatureStr = serverPlatformStructure + "_10.00";
					}
				}

				// For the Informix extension, the first four characters are replaced by INFORMIX_,
				// so IDS_11.70 becomes INFORMIX_11.70.
				if (serverSignatureStr.StartsWith("IDS") && vsProvider.ExtensionName.Equals("IBM.Data.Informix"))
				{
					serverSignatureStr = "INFORMIX_" + serverSignatureStr.Substring(4, serverSignatureStr.Length - 4);
				}

				//treat server version as Major.Minor only, anything other than that is ignored
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "server signature string after format " + serverSignatureStr);

                VsaiDB2Trace.FncData(782, 0x002, "server signature string after format " + serverSignatureStr);

                List<VSConnection> tempVsConnList = base.GetExtensions(serverSignatureStr);

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                     "Extension count: " + tempVsConnList.Count);

                VsaiDB2Trace.FncData(782, 0x003, "Extension count: " + tempVsConnList.Count);

                // Walks the minor version down until an extension is found or the minor reaches
                // zero. The rebuilt signature uses two-digit parts and the platform string without
                // the INFORMIX rename; for example, major 10 minor 5 gives _10.05, then _10.04.
                // IDS and INFORMIX signatures step by ten, e.g. 70 to 60. A negative result is
                // clamped to 0, which ends the loop after one last lookup.
                while (((minorVersion != 0) &&
                    ((tempVsConnList == null) || (tempVsConnList.Count == 0)
                    || (tempVsConnList[0] == null))))
				{
					if (serverSignatureStr.StartsWith("IDS") || serverSignatureStr.StartsWith("INFORMIX"))
					{
						minorVersion -= 10;
					}
					else if (serverSignatureStr.StartsWith("DB2/LUW") && majorVersion == 10 && minorVersion == 7)
					{
						// For DB2/LUW 10.07 this skips the lookup of 10.06: the continue leaves
						// the list empty, so the next pass steps down again and looks up 10.05.
						minorVersion--;
                        continue;
					}
					else
					{
						minorVersion--;
					}

					if (minorVersion < 0)
					{
						minorVersion = 0;
					}

					serverSignatureStr = serverPlatformStructure + "_" + String.Format("{0:00}", majorVersion) + "." + String.Format("{0:00}", minorVersion);
					tempVsConnList = base.GetExtensions(serverSignatureStr);
				}
				// If the search found nothing, one fixed signature per platform family is tried. A
				// miss there raises CreateConnectionException, which the catch below wraps in
				// another CreateConnectionException.
				if (tempVsConnList == null || tempVsConnList.Count == 0 || tempVsConnList[0] == null)
				{
					if (serverSignatureStr.ToUpperInvariant().StartsWith("IDS") || serverSignatureStr.ToUpperInvariant().StartsWith("INFORMIX"))
					{
						serverSignatureStr = "IDS_11.70";
					}
					else if(serverSignatureStr.ToUpperInvariant().StartsWith("DB2/ZOS"))
					{
						serverSignatureStr = "DB2/ZOS_11.01";
					}
					else if (serverSignatureStr.ToUpperInvariant().StartsWith("DB2/I"))
					{
						serverSignatureStr = "DB2/I_07.02";
					}
					else
					{
						serverSignatureStr = "DB2/LUW_10.05";
					}
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "list is empty" + serverSignatureStr);
                    VsaiDB2Trace.FncData(782, 0x004, "list is empty " + serverSignatureStr);
					tempVsConnList = base.GetExtensions(serverSignatureStr);
					if (tempVsConnList == null || tempVsConnList.Count == 0 || tempVsConnList[0] == null)
					{
                        VsaiDB2Trace.FncData(782, 0x005, "No extensions available for connections ");
						throw new CreateConnectionException("No extensions available for connections ");
					}
				}

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "Before assign value to vsConnectionToReturn :" + tempVsConnList[0].ToString());
                VsaiDB2Trace.FncData(782, 0x006, "Before assign value to vsConnectionToReturn :" + tempVsConnList[0].ToString());
                // Only the first extension in the list is used; the checks above ensure it is
                // non-null.
                vsConnectionToReturn = tempVsConnList[0];
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "vsConnectionToReturn :" + vsConnectionToReturn.ToString());
                VsaiDB2Trace.FncData(782, 0x007, "vsConnectionToReturn :" + vsConnectionToReturn.ToString());

				// Binds the chosen extension to the caller's provider and DbConnection; its
				// connection string is then read back through DbConnectionInst.
				vsConnectionToReturn.InitializeConnection(vsProvider, dbConnection);

				String connectionStringForDbConnection = vsConnectionToReturn.DbConnectionInst.ConnectionString;
				// When ProviderCommon.PasswordHack is set, the connection string is adjusted
				// through the ref parameter before cached filter settings are looked up with it.
				// The same value is also copied onto the filter info below.
				if (ProviderCommon.PasswordHack != null && ProviderCommon.PasswordHack.Length != 0)
				{
					vsConnectionToReturn.FixConnectionStringHack(ProviderCommon.PasswordHack, ref connectionStringForDbConnection);
				}
                vsConnectionToReturn.SetFilterInfoFromVSCache(connectionStringForDbConnection);
				// A connection with no cached filter settings gets an empty FilterInfo, so
				// ConnFilterInfo is non-null from here on.
				if (vsConnectionToReturn.ConnFilterInfo == null)
				{
					vsConnectionToReturn.ConnFilterInfo = new FilterInfo();
				}
				if (ProviderCommon.PasswordHack != null && ProviderCommon.PasswordHack.Length != 0)
				{
					vsConnectionToReturn.ConnFilterInfo.PasswordHack = ProviderCommon.PasswordHack;
				}

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "InitializeConnection -> vsProvider:" + vsProvider.AssemblyName);
                VsaiDB2Trace.FncData(782, 0x008, "InitializeConnection -> vsProvider: " + vsProvider.AssemblyName);
                // The caller's connection string is traced only after its password keys are
                // removed.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "InitializeConnection -> dbConnection :" + RemovePasswordForTrace(dbConnection.ConnectionString));
                VsaiDB2Trace.FncData(782, 0x009, "InitializeConnection -> dbConnection :" + RemovePasswordForTrace(dbConnection.ConnectionString)); 


			}
			catch (System.Exception e)
			{
                // The trace prefers the inner exception's message when there is one, while the
                // whole original exception is still passed on as the inner exception of the
                // rethrow.
                string ExceptionInnerMsg = e.Message;
                if(e.InnerException != null)
                {
                    ExceptionInnerMsg = e.InnerException.Message;
                }
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    "Trying to connect to : " + serverSignatureStr + "Consider checking the ibmextensions.xml to ensure this extension exists :" + ExceptionInnerMsg);
                VsaiDB2Trace.FncData(782, 0x00A, "Trying to connect to: " + serverSignatureStr + " Consider checking the ibmextensions.xml to ensure this extension exists: " + ExceptionInnerMsg); 
				throw new CreateConnectionException("GetConnection", e);
			}

			if (vsConnectionToReturn == null)
			{
				throw new CreateConnectionException("Could not GetConnection");
			}

			return vsConnectionToReturn;
		}

		/// <summary>
		/// Get the list of available extension features from a particular
		/// platform/version extension.
		/// </summary>
		internal FeatureList<ProviderFeature> GetAvailableFeatureList()
		{
			// Delegates to the generic base method with ProviderFeature as the feature type.
			return GetAvailableFeatureList<ProviderFeature>();
		}

		protected virtual FeatureList<System.Data.DbType> GetAvailableDbTypeFeatureList()
		{
			// Throws unless a derived manager overrides it.
			throw new NotImplementedException();
		}


		/// <summary>
		/// Empties whichever list VsConnPool currently holds and leaves ListOfVSConnGuids
		/// untouched; any failure is rethrown as VSConnectionException.
		/// </summary>
		public void ClearPool()
		{
			try
			{
				VsConnPool.Clear();
			}
			catch (System.Exception e)
			{
                 throw new VSConnectionException("Could not clear pool", e);
			}
		}
	}
}

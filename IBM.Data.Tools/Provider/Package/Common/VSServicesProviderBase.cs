/*
 * Supplies two base classes for the Visual Studio data integration. VSServiceProviderBase leaves
 * the IVsPackage, IServiceProvider and IOleCommandTarget methods abstract for a derived package
 * and sets up tracing in its constructor. Its LoadTools records runtime and assembly details
 * through DMVSTrace and sets the ToolsSupport flag it returns. VSConnectionPropertiesBase extends
 * AdoDotNetConnectionProperties and creates a VSProvider for its invariant name at construction.
 * It carries two XPathDocument slots filled by callers and forwards most members to the base. Its
 * EquivalentTo first asks VSServiceProvider whether the connection string yields filter
 * information.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop; // IServiceProvider, IOleCommandTarget, OLECMD
using System.Diagnostics;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Xml.XPath;


namespace IBM.Data.Tools.Provider.Package.Common
{

	#region VSServiceProviderBase
	public abstract class VSServiceProviderBase :  IVsPackage, Microsoft.VisualStudio.OLE.Interop.IServiceProvider,
		                                           IOleCommandTarget
	{
        VSProvider _toolsProvider = null;
        /// <summary>
        /// Stays false until LoadTools runs; ToolsSupport reads it directly.
        /// </summary>
        bool       _toolsSupport  = false;

        public abstract string ToolsInstallPath
        {
            get;
            set;
        }
        
        VSProviderFactory _toolsProviderFactory = new VSProviderFactory();
        
		#region Constructor/Destructor

		public VSServiceProviderBase()
		{
            // Trace initialization comes first, before any trace switch for SEIntegrationCommon is
            // looked up.
            VSTrace.InitializeTrace();

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            // The level is set only after the enter/exit pair, so those two calls see whatever
            // level the switch had before.
            VSTrace.SetTraceLevel(VSComponent.SEIntegrationCommon, TraceLevel.Info);
		} // Constructor
		
		#endregion
		
		#region Properties
		public bool ToolsSupport
		{ 
			get { return _toolsSupport;	}
		} // ToolsSupport

		#endregion // Properties

        #region Methods

        /// <summary>
        /// Logs the CLR version, the current directory and the executing assembly's full name, code
        /// base and location, then sets _toolsSupport. On an exception the flag is cleared and the
        /// exception text logged. The finally block logs the exit in either case, and the returned
        /// value matches ToolsSupport afterwards.
        /// </summary>
        internal bool LoadTools()
        {
            DMVSTrace.FncEntry("LoadTools");
            DMVSTrace.FncData1("CLR Version=" + Environment.Version);
            DMVSTrace.FncData1("CurrentDirectory=" + Environment.CurrentDirectory);
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            DMVSTrace.FncData1("Executing Assembly=" + execAssembly.FullName);
            DMVSTrace.FncData1(" Codebase=" + execAssembly.CodeBase);
            DMVSTrace.FncData1(" Location=" + execAssembly.Location);
            try
            {
                  _toolsSupport = true;
            }
            catch (Exception ex)
            {
                _toolsSupport = false;
                string msgDebug = " CurrentDirectory=" + Environment.CurrentDirectory + " Exception=" + ex.ToString();
                DMVSTrace.FncData1(msgDebug);
            }
            finally
            {
                DMVSTrace.FncExit("LoadTools");
            } // try

            return _toolsSupport;
        } // LoadTools

		public VSProvider ToolsProvider 
		{ 
			get { return _toolsProvider; } 
		} // ToolsProvider

        /// <summary>
        /// Derived packages supply the IVsPackage members; results are HRESULT-style ints as these
        /// COM interfaces define.
        /// </summary>
        public abstract int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp);

        public abstract int QueryClose(out int pfCanClose);

        public abstract int Close();

        public abstract int GetAutomationObject(string pszPropName, out object ppDisp);

        public abstract int CreateTool(ref Guid rguidPersistenceSlot);

        public abstract int ResetDefaults(uint grfFlags);

        public abstract int GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage);

        /// <summary>
        /// Implements the OLE IServiceProvider lookup; the interface pointer comes back through
        /// ppvObject.
        /// </summary>
        public abstract int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject);

        /// <summary>
        /// Exec and QueryStatus make up IOleCommandTarget, through which the shell routes commands
        /// to the package.
        /// </summary>
        public abstract int Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut);

        public abstract int QueryStatus(ref Guid pguidCmdGroup, uint uCmds, OLECMD[] prgCmds, IntPtr pCmdText);

		#endregion // Methods

   } // VSServiceProviderBase

	#endregion // VSServiceProviderBase

	#region VSConnectionPropertiesBase
	public class VSConnectionPropertiesBase : AdoDotNetConnectionProperties 
    {
        #region Constructor

        /// <summary>
        /// Both documents start null; nothing in this class fills them, so callers assign them
        /// through XMLDataView and XMLDataObject.
        /// </summary>
        XPathDocument                                           _xmlDataView;
        XPathDocument                                           _xmlDataObject;
        

        /// <summary>
        /// invariantName keeps the provider name given to the constructor. vsProvider is created
        /// from that name by a fresh VSProviderFactory for each instance.
        /// </summary>
        internal string invariantName;
        internal VSProvider vsProvider;

        public VSConnectionPropertiesBase(string providerName)
            : base(providerName)
        {
            invariantName = providerName;
            vsProvider = new VSProviderFactory().CreateProvider(invariantName);
        } // VSConnectionPropertiesBase(providerName)

        /// <summary>
        /// Same as the single-argument constructor, except that the base also receives and parses
        /// the connection string.
        /// </summary>
        public VSConnectionPropertiesBase(string providerName, string connectionString)
            : base(providerName, connectionString)
        {
            invariantName = providerName;
            vsProvider = new VSProviderFactory().CreateProvider(invariantName);
        } // VSConnectionPropertiesBase(providerName, connectionString)

        #endregion Constructor

        #region Methods

        public XPathDocument XMLDataView
        {
            get
            {
                return _xmlDataView;
            }
            set
            {
                _xmlDataView = value;
            }
        }

        public XPathDocument XMLDataObject
        {
            get
            {
                return _xmlDataObject;
            }
            set
            {
                _xmlDataObject = value;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so code holding an AdoDotNetConnectionProperties
        /// reference reaches the base member directly; both return the same builder here.
        /// </summary>
        public new System.Data.Common.DbConnectionStringBuilder ConnectionStringBuilder
        {
            get
            {
                return base.ConnectionStringBuilder;
            }
        }

        public new bool IsExtensible
        {
            get
            {
                return base.IsExtensible;
            }
        }

        /// <summary>
        /// Returns false whenever GetFilterInfoFromSEConn reports failure for conProps' full
        /// string. Otherwise the result comes from comparing this instance's
        /// ConnectionStringBuilder with that of conProps, whether info is null or not and whichever
        /// branch of the modify check runs. conProps must be an AdoDotNetConnectionProperties, or
        /// the cast throws InvalidCastException.
        /// </summary>
        public override bool EquivalentTo(DataConnectionProperties conProps)
        {
            bool retVal = false;

            FilterInfo info = null;
            if (VSServiceProvider.GetFilterInfoFromSEConn(conProps.ToFullString(), out info))
            {
                if (info == null)
                    retVal = ConnectionStringBuilder.EquivalentTo(((AdoDotNetConnectionProperties)conProps).ConnectionStringBuilder);
                else
                {
                    // The null check on AddConnfilterOptions comes first, so BIsModify and ConnStr
                    // are read only when it exists. string.Compare with ignoreCase true makes the
                    // connection string match case-insensitive.
                    if (ProviderCommon.AddConnfilterOptions != null && ProviderCommon.AddConnfilterOptions.BIsModify && string.Compare(ProviderCommon.AddConnfilterOptions.ConnStr, conProps.ToFullString(), true) == 0)
                    {
                        retVal = ConnectionStringBuilder.EquivalentTo(((AdoDotNetConnectionProperties)conProps).ConnectionStringBuilder);
                    }
                    else
                    {
                        retVal = ConnectionStringBuilder.EquivalentTo(((AdoDotNetConnectionProperties)conProps).ConnectionStringBuilder);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// This override and the ones below, along with the members hidden with new, each forward
        /// to AdoDotNetConnectionProperties and add no behavior of their own.
        /// </summary>
        public override string[] GetBasicProperties()
        {
            return base.GetBasicProperties();
        }

        /// <summary>
        /// Declared with new rather than override, so enumeration through a base-typed reference
        /// skips this member.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return base.GetEnumerator();
        }

        public override string[] GetSynonyms(string propertyName)
        {
            return base.GetSynonyms(propertyName);
        }

        public override bool IsSensitive(string propertyName)
        {
            return base.IsSensitive(propertyName);
        }

        public override void Parse(string connectionString)
        {
            base.Parse(connectionString);
        }

        public override string ToDisplayString()
        {
            return base.ToDisplayString();
        }

        public override string ToFullString()
        {
            return base.ToFullString();
        }

        #endregion Methods

   } // VSConnectionPropertiesBase
	#endregion // VSConnectionPropertiesBase

} // namespace IBM.Data.Tools.Provider.Package.Common

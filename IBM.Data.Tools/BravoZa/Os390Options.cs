/*
 * Holds the build and runtime settings for a mainframe stored procedure and moves them in and out
 * of an OS390OPTIONS XML element. The constructor seeds each instance from stored settings through
 * ObjectTypeHelper. It also overwrites the shared static defaults, so one construction affects
 * every later one. LoadXml parses text and delegates to ReadXmlNode, which pairs element names
 * with properties as WriteOptions does when writing. HasSameOptions compares the object with a
 * node by reading that node into a fresh instance. WriteOptions uses it against the node given to
 * SetXmlNode to emit ADVANCED_OPTIONS_SPECIFIED, so SetXmlNode should come before writing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using IBM.Data.Tools.Core;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

using System.Xml.Serialization;
using IBM.Data.Tools.Extension;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// @NODOC
	/// Class that holds the OS/390 build and runtime options of a procedure
	/// Inherits from <see cref="Core">Core</see>
	/// </summary>
	public class Os390Options: Core
	{
		private string m_procedureName;
		private string m_wlmEnvironment;
		private string m_externalSecurity;
		private bool m_stayResident;
		private string m_selectedUtility;
		private string m_precompileOptions;
		private string m_compileOptions;
		private string m_linkOptions;
		private string m_prelinkOptions;
		private string m_bindOptions;
		private string m_buildOwner;
		private string m_externalName;
		private string m_runtimeOptions;
		private string m_procedureType;
		private string m_builder;
		private string m_externalProgram;
		public string DeploymentText;
		public int asuTimeLimit;
		public string sqlDataAccessMode;
		private bool m_isActive;
		public XmlNode OptionsNode;
		private SortedList m_utilities;

		/// <summary>
		/// Static defaults are shared by all instances. Each constructor run may replace them with
		/// stored settings, and a value once found stays the default even if a later lookup finds
		/// nothing.
		/// </summary>
		private static string defaultSelectedUtility = null;
		private static string defaultCompileOptions = "";
		private static string defaultBuildOwner = "";
		private static string defaultWlmEnvironment = "WLMENV1";
		private static bool defaultStayResident = false;
		private static string defaultProcedureType = "";
		/// <summary>
		/// Public and static, so any caller can change this default for instances created
		/// afterwards. The three Security strings are the values ExternalSecurity takes.
		/// </summary>
		public static int DefaultAsuTimeLimit = 0;
		public static string SecurityUser = "USER";
		public static string SecurityDefiner = "DEFINER";
		public static string SecurityDb2 = "DB2";
		/// <summary>
		/// Set from SecurityDb2 at type initialization, so external security starts as DB2 until a
		/// stored setting replaces it.
		/// </summary>
		private static string defaultExternalSecurity = SecurityDb2;
		/// <summary>
		/// Loaded once from resources when the type is initialized. In the constructor,
		/// NativeLanguage seeds DeploymentText and ModifiesSqlData seeds sqlDataAccessMode.
		/// </summary>
		public static string NativeLanguage = ResourceStrings.loadString("OS390_NATIVE");
		public static string ExternalLanguage = ResourceStrings.loadString("OS390_EXTERNAL");
		public static string ModifiesSqlData = ResourceStrings.loadString("OS390_MODIFIES_SQL_DATA");
		public static string ReadsSqlData = ResourceStrings.loadString("OS390_READS_SQL_DATA");
		public static string ContainsSql = ResourceStrings.loadString("OS390_CONTAINS_SQL");

		public Os390Options()
		{
			// Take the defaults from the stored settings
			string utility = null, wlm = null, security = null, external = null, precompile = null;
			string compile = null, procType = null, prelink = null, bind = null, owner = null;
			bool resident = false;
			// Each ObjectTypeHelper call fills its ref argument and returns a flag. Only a true
			// result is acted on, otherwise the current default is kept.
			if (ObjectTypeHelper.q(ref utility))
				defaultSelectedUtility = utility;
			if (ObjectTypeHelper.p(ref wlm))
				defaultWlmEnvironment = wlm;
			if (ObjectTypeHelper.k(ref security))
				defaultExternalSecurity = security;
			if (ObjectTypeHelper.b(ref resident))
				defaultStayResident = resident;
			// When the external name lookup succeeds, the name also becomes ProcedureName.
			// Otherwise ProcedureName and m_runtimeOptions are set to null, and m_externalName
			// keeps its default of null.
			if (ObjectTypeHelper.j(ref external))
			{
				m_externalName = external;
				ProcedureName = external;
			}
			else
			{
				ProcedureName = null;
				m_runtimeOptions = null;
			}
			if (ObjectTypeHelper.b(ref resident))
				defaultStayResident = resident;
			if (ObjectTypeHelper.i(ref precompile))
				m_precompileOptions = precompile;
			if (ObjectTypeHelper.h(ref compile))
				defaultCompileOptions = compile;
			if (ObjectTypeHelper.g(ref procType))
				defaultProcedureType = procType;
			if (ObjectTypeHelper.f(ref prelink))
				m_prelinkOptions = prelink;
			if (ObjectTypeHelper.e(ref bind))
				m_bindOptions = bind;
			if (ObjectTypeHelper.d(ref owner))
				defaultBuildOwner = owner;

			// From here the instance fields take the static defaults, including any just updated
			// above.
			m_selectedUtility = defaultSelectedUtility;
			m_utilities = new SortedList();
			// SortedList.Add throws ArgumentNullException for a null key. Construction therefore
			// needs defaultSelectedUtility to have been set by a stored setting in this or an
			// earlier construction. The list starts with that one utility as both key and value.
			m_utilities.Add(defaultSelectedUtility, defaultSelectedUtility);
			m_compileOptions = defaultCompileOptions;
			m_buildOwner = defaultBuildOwner;
			m_wlmEnvironment = defaultWlmEnvironment;
			m_stayResident = defaultStayResident;
			m_externalSecurity = defaultExternalSecurity;
			asuTimeLimit = DefaultAsuTimeLimit;
			sqlDataAccessMode = ModifiesSqlData;
			m_procedureType = defaultProcedureType;
			m_linkOptions = defaultProcedureType;
			m_builder = null;
			DeploymentText = NativeLanguage;
			string builderValue = null;
			// The builder collection starts null and takes the stored value only when one exists,
			// the same fallback the Builder setter uses.
			if (ObjectTypeHelper.n(ref builderValue))
				m_builder = builderValue;
		}

		/// <summary>
		/// @NODOC
		/// Gets/Sets the collection used for the build; a null value takes the stored default
		/// </summary>
		public string Builder
		{
			get
			{
				return IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(m_builder);
			}
			set
			{
				// A null assignment falls back to the stored collection setting when one exists. A
				// null read from a node in ReadXmlNode can therefore still leave a value.
				if (null == value)
				{
					string registryValue = null;
					if (ObjectTypeHelper.n(ref registryValue))
						value = registryValue;
				}
				this.m_builder = value;
			}
		}

		public string RuntimeOptions
		{
			get{return m_runtimeOptions;}
		}

		public string ExternalProgram
		{
			get{return IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(m_externalProgram);}
			set{this.m_externalProgram = value;}
		}

		public string ProcedureType
		{
			get{return m_procedureType;}
		}

		public string ExternalName
		{
			get{return m_externalName;}
		}

		/// <summary>
		/// @NODOC
		/// Overrides Copy() method of Core to provide a deep copy
		/// </summary>
		/// <returns></returns>
		public override Core Copy()
		{
            // Values are copied through the public properties, so ExternalProgram reaches the copy
            // as its getter returns it, passed through FormatUserIdentifier, rather than as the
            // raw field.
            Os390Options retFn  = base.Clone() as Os390Options;
			retFn.ProcedureName = this.ProcedureName;
			retFn.WlmEnvironment = this.WlmEnvironment;
			retFn.ExternalSecurity = this.ExternalSecurity;
			retFn.StayResident = this.StayResident;
			retFn.PrecompileOptions = this.PrecompileOptions;
			retFn.CompileOptions = this.CompileOptions;
			retFn.LinkOptions = this.LinkOptions;
			retFn.PrelinkOptions = this.PrelinkOptions;
			retFn.BindOptions = this.BindOptions;
			retFn.BuildOwner = this.BuildOwner;
			// The SortedList is cloned, so adding or removing utilities on the copy leaves the
			// original's list alone. The string entries themselves are immutable.
			retFn.Utilities = (SortedList)this.Utilities.Clone();
			retFn.SelectedUtility = this.SelectedUtility;
			retFn.ExternalProgram = this.ExternalProgram;
			retFn.Deployment = this.Deployment;
			retFn.AsuTimeLimit = this.AsuTimeLimit;
			retFn.IsActive = this.IsActive;
			return retFn;
		}

		public string Deployment
		{
			get { return DeploymentText; }
			set { DeploymentText = value; }
		}

		public int AsuTimeLimit
		{
			get { return asuTimeLimit; }
			set { asuTimeLimit = value; }
		}

		public string SqlDataAccess
		{
			get { return sqlDataAccessMode; }
			set { sqlDataAccessMode = value; }
		}

		public string ProcedureName
		{
			get { return m_procedureName; }
			set { m_procedureName = value; }
		}

		public string WlmEnvironment
		{
			get { return m_wlmEnvironment; }
			set { m_wlmEnvironment = value; }
		}

		public string ExternalSecurity
		{
			get { return m_externalSecurity; }
			set { m_externalSecurity = value; }
		}

		public bool StayResident
		{
			get { return m_stayResident; }
			set { m_stayResident = value; }
		}

		public bool IsActive
		{
			get { return m_isActive; }
			set { m_isActive = value; }
		}

		public string SelectedUtility
		{
			get { return m_selectedUtility; }
			set { m_selectedUtility = value; }
		}

		public SortedList Utilities
		{
			get { return m_utilities; }
			set { m_utilities = value; }
		}

		public string PrecompileOptions
		{
			get { return m_precompileOptions; }
			set { m_precompileOptions = value; }
		}

		public string CompileOptions
		{
			get { return m_compileOptions; }
			set { m_compileOptions = value; }
		}

		public string LinkOptions
		{
			get { return m_linkOptions; }
			set { m_linkOptions = value; }
		}

		public string PrelinkOptions
		{
			get { return m_prelinkOptions; }
			set { m_prelinkOptions = value; }
		}

		public string BindOptions
		{
			get { return m_bindOptions; }
			set { m_bindOptions = value; }
		}

		public string BuildOwner
		{
			get { return m_buildOwner; }
			set { m_buildOwner = value; }
		}

		/// <summary>
		/// The XmlTextWriter writes into the StringBuilder through a StringWriter, and the text is
		/// taken from the builder once WriteOptions has finished.
		/// </summary>
		public string ToXmlString(bool xmlFile)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			System.IO.StringWriter writer = new System.IO.StringWriter (builder);
			XmlTextWriter xtw = new XmlTextWriter(writer);
			WriteOptions(xtw,xmlFile);
			string s = builder.ToString(); 
			xtw.Close();
			return s;
		}

		/// <summary>
		/// Writes into a writer the caller owns and does not close it, so the caller can place the
		/// element inside a larger document.
		/// </summary>
		public void WriteXml(XmlTextWriter xmlWriter, bool asFile)
		{
			WriteOptions(xmlWriter,asFile);
		}

        /// <summary>
        /// @NODOC
        /// Reads the options from an OS390OPTIONS document
        /// </summary>
        /// <param name="XMLString"></param>
        public override void LoadXml(string XMLString)
		{
			// Null or whitespace-only text leaves every property unchanged. Malformed XML makes
			// XmlDocument.LoadXml throw XmlException.
			if (null == XMLString) return;
			if (XMLString.Trim().Length == 0) return;
			XmlDocument document = new XmlDocument();
			document.LoadXml(XMLString);
			// Matches only when the document element is named OS390OPTIONS. Any other root returns
			// with nothing read.
			XmlNode root = document.SelectSingleNode("OS390OPTIONS");
			if (null == root)
				return;
			ReadXmlNode(root);
		}

		public void ReadXmlNode(XmlNode root)
		{
			// Element names are paired with properties as WriteOptions writes them; for example
			// BUILD_OWNER holds PrecompileOptions and BIND_OPTIONS holds BuildOwner. Renaming an
			// element on one side changes what the other reads back.
			this.ProcedureName = SqlPatternBuilder.a(root, "RUNTIMEOPTIONS");
			this.WlmEnvironment = SqlPatternBuilder.a(root, "WLM_ENVIRONMENT");
			try
			{
				// bool.Parse accepts True or False in any case, which covers what
				// XmlConvert.ToString writes. Null or any other text throws, and StayResident is
				// then set to false.
				this.StayResident = bool.Parse(SqlPatternBuilder.b(root, "STAY_RESIDENT"));
			}
			catch (System.Exception)
			{
				this.StayResident = false;
			}
			this.ExternalSecurity = SqlPatternBuilder.a(root, "EXTERNAL_SECURITY");
			this.PrecompileOptions = SqlPatternBuilder.a(root, "BUILD_OWNER");
			this.CompileOptions = SqlPatternBuilder.a(root, "PRECOMPILE_OPTIONS");
			this.LinkOptions = SqlPatternBuilder.a(root, "COMPILE_OPTIONS");
			this.PrelinkOptions = SqlPatternBuilder.a(root, "PRELINK_OPTIONS");
			this.BindOptions = SqlPatternBuilder.a(root, "LINK_OPTIONS");
			this.BuildOwner = SqlPatternBuilder.a(root, "BIND_OPTIONS");
			this.Builder = SqlPatternBuilder.a(root, "COLLECTION_ID");
			this.ExternalProgram = SqlPatternBuilder.a(root, "EXTERNAL_NAME");
			Deployment = SqlPatternBuilder.a(root, "PROCEDURE_TYPE");
			// Convert.ToInt32 turns a null string into 0 but throws FormatException for
			// non-numeric text, and that exception is not caught here.
			this.AsuTimeLimit = Convert.ToInt32(SqlPatternBuilder.a(root, "ASUTIME"));
			this.SqlDataAccess = SqlPatternBuilder.a(root, "SQL_DATA_ACCESS");
			string utility = SqlPatternBuilder.a(root, "SELECTED_BUILT_UTILITY");
			// The utility list is rebuilt to hold at most the one selected utility, and only when
			// it is not blank. SelectedUtility is assigned even when blank.
			m_utilities.Clear();
			if ((null != utility) && (utility.Trim().Length != 0))
				m_utilities.Add(utility, utility);
			this.SelectedUtility = utility;
		}

		public static bool AreEqual(string P1, string P2)
		{
			// Null, empty and whitespace-only values are all normalised to null, so they compare
			// equal to each other. Other values must match exactly, case and spaces included. For
			// example, (null, " ") is equal, while ("A", "A ") and ("A", null) are not.
			if (P1 == null)
				P1 = "";
			if (P1.Trim().Length == 0)
				P1 = null;
			if (P2 == null)
				P2 = "";
			if (P2.Trim().Length == 0)
				P2 = null;
			if ((null == P1) && (null != P2))
				return false;
			if (null != P1)
			if (P1.Equals(P2) == false)
				return false;
			return true;
		}

        /// <summary>
        /// @NODOC
        /// Compares the options stored in the given node with the options of the current object
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public bool HasSameOptions(XmlNode root)
		{
			if (root == null)
				return false;
			// The fresh instance runs the constructor, which reads stored settings and may update
			// the static defaults, before the node's values are loaded over it.
			Os390Options parentAttributes = new Os390Options();
			parentAttributes.ReadXmlNode(root);
			// The first field that differs ends the comparison with false. Text fields go through
			// AreEqual, so blank and null count as the same.
			if (!AreEqual(parentAttributes.ProcedureName, this.ProcedureName))
				return false;
			if (!AreEqual(parentAttributes.WlmEnvironment, this.WlmEnvironment))
				return false;
			if (parentAttributes.StayResident != this.StayResident)
				return false;
			if (!AreEqual(parentAttributes.ExternalSecurity, this.ExternalSecurity))
				return false;
			if (!AreEqual(parentAttributes.PrecompileOptions, this.PrecompileOptions))
				return false;
			if (!AreEqual(parentAttributes.CompileOptions, this.CompileOptions))
				return false;
			if (!AreEqual(parentAttributes.LinkOptions, this.LinkOptions))
				return false;
			if (!AreEqual(parentAttributes.PrelinkOptions, this.PrelinkOptions))
				return false;
			if (!AreEqual(parentAttributes.BindOptions, this.BindOptions))
				return false;
			if (!AreEqual(parentAttributes.BuildOwner, this.BuildOwner))
				return false;
			if (!AreEqual(parentAttributes.Builder, this.Builder))
				return false;
			if (!AreEqual(parentAttributes.ExternalProgram, this.ExternalProgram))
				return false;
			if (!AreEqual(parentAttributes.SelectedUtility, this.SelectedUtility))
				return false;
			if (!AreEqual(parentAttributes.Deployment, this.Deployment))
				return false;
			if (!AreEqual(parentAttributes.AsuTimeLimit.ToString(), this.AsuTimeLimit.ToString()))
				return false;
			if (parentAttributes.IsActive != this.IsActive)
				return false;
			return true;
		}

		/// <summary>
		/// Within this class, the node kept here is read only by WriteOptions, as the baseline for
		/// ADVANCED_OPTIONS_SPECIFIED.
		/// </summary>
		public void SetXmlNode(XmlNode node)
		{
			this.OptionsNode = node;
		}

		private void WriteOptions(XmlTextWriter xmlWriter, bool asFile)
		{
			// Indentation is turned on only for file output, and the setting stays on the caller's
			// writer after this returns.
			if (asFile)
				xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.WriteStartElement("OS390OPTIONS");
			xmlWriter.WriteElementString("RUNTIMEOPTIONS", this.ProcedureName);
			xmlWriter.WriteElementString("WLM_ENVIRONMENT", this.WlmEnvironment);
			xmlWriter.WriteElementString("STAY_RESIDENT", XmlConvert.ToString(this.StayResident));
			// A null ExternalSecurity is written as empty element text.
			string security = this.ExternalSecurity;
			if (null == this.ExternalSecurity)
				security = "";
			xmlWriter.WriteElementString("EXTERNAL_SECURITY", security);
			xmlWriter.WriteElementString("EXTERNAL_NAME", this.ExternalProgram);
			xmlWriter.WriteElementString("BUILD_OWNER", this.PrecompileOptions);
			xmlWriter.WriteElementString("PRECOMPILE_OPTIONS", this.CompileOptions);
			xmlWriter.WriteElementString("COMPILE_OPTIONS", this.LinkOptions);
			xmlWriter.WriteElementString("PRELINK_OPTIONS", this.PrelinkOptions);
			xmlWriter.WriteElementString("LINK_OPTIONS", this.BindOptions);
			xmlWriter.WriteElementString("BIND_OPTIONS", this.BuildOwner);
			xmlWriter.WriteElementString("COLLECTION_ID", this.Builder);
			xmlWriter.WriteElementString("SELECTED_BUILT_UTILITY", this.SelectedUtility);
			xmlWriter.WriteElementString("ASUTIME", this.AsuTimeLimit.ToString());
			xmlWriter.WriteElementString("PROCEDURE_TYPE", this.Deployment);
			xmlWriter.WriteElementString("ACTIVE", XmlConvert.ToString(this.IsActive));
			xmlWriter.WriteElementString("SQL_DATA_ACCESS", this.SqlDataAccess);
			// HasSameOptions returns false for a null node, so with no node given to SetXmlNode
			// this always writes TRUE. bool.ToString gives True, and ToUpper makes it TRUE.
			bool advancedOptionsSpecified = !HasSameOptions(OptionsNode);
			xmlWriter.WriteElementString("ADVANCED_OPTIONS_SPECIFIED", advancedOptionsSpecified.ToString().ToUpper());
			xmlWriter.WriteEndElement();
		}
	}
}

/*
 * Holds the settings of the DB2 procedure generated for one CLR method: procedure, specific and
 * schema names, SQL usage, result-set count, assembly file, GUID and target platform flags. The
 * platform is set through CurrentModelConn or UpdateThePlatformInfo, and both then shorten the
 * names to that platform's limits through AdjustTheNameAndSpecificName. GetXML writes the settings
 * and the parameters as one CLR_PROC element, and SelfInitialze reads such an element back.
 * isDB2MethodDifferentThanCLRMethod compares the stored settings with the values that would be
 * derived from the method alone. DB2ClRDecl builds the DB2 signature text from the method's
 * parameter analyzer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using EnvDTE;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.clrsp.nongui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// Handles a CLR method and the settings of the DB2 procedure
	/// that is generated for it.
	public class CLRMethodHandler : CLRObjectHandler
	{
		private string m_spName;
		
		private string m_schemaName;
		
		private string m_defaultSchemaName;

		private string m_specificName;
		private string m_comments;

		/// <summary>
		/// Platform flags. UpdateThePlatformInfo sets exactly one of m_OS390, m_AS400 and m_LUW,
		/// while CurrentModelConn lets GetThePlatformDBInfo fill all four; OSPlatformID tests OS390
		/// before AS400 and otherwise reports LUW.
		/// </summary>
		public bool m_OS390;
		public bool m_AS400;
		public bool m_LUW;
		public bool m_IDS;
		private DbPlatformVersion m_dbPlatformVersion;
		public static int DEFAULT_NUM_DYNAMIC_RESULT_SETS = 0;
		public static string DEFAULT_SQL_USAGE = CNLS.loadString("CLR_MODIFIEDS_SQL_DATA");
		public static CLRMethodHandler.CLRUsage DEFAULT_CLRSQL_USAGE = CLRUsage.MODIFIES_SQL_DATA;
		private string m_GUID;
		private string m_assemblyFileName;
		private CLRUsage m_sqlUsage;
		/// <summary>
		/// Kept as decimal; SelfInitialze fills it with Decimal.Parse, and GetXML writes it back
		/// with ToString.
		/// </summary>
		private decimal m_numDynamicResultSets;
		
		private ModelConn m_modelConn;

		public enum CLRUsage
		{
			NO_SQL_DATA,MODIFIES_SQL_DATA,READS_SQL_DATA,CONTAINS_SQL
		};

		/// <summary>
		/// Derives the assembly path from the containing project file, so "Proj.csproj" in some
		/// folder gives "Proj.dll" in that same folder. A fresh GUID is made per instance and is
		/// replaced by SelfInitialze when a stored one exists. Both names start as the method name
		/// passed through FormatUserIdentifier.
		/// </summary>
		public CLRMethodHandler(CLRClassHandler parent, FileCodeModel fm, Object obj):base(parent, fm, obj)
		{
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			IBMVSClassAnalyzer sp = handler.Parent;
			string fileName = sp.Parent.VSFileCodeModel.Parent.ContainingProject.FileName;
			m_assemblyFileName = Path.Combine(Path.GetDirectoryName(fileName),Path.GetFileNameWithoutExtension(fileName) + ".dll");
			m_GUID=Guid.NewGuid().ToString("D");
			SQLUsage = DEFAULT_CLRSQL_USAGE;
			NumDynamicResultSets = DEFAULT_NUM_DYNAMIC_RESULT_SETS;
			SPName = (handler.Name);
			SpecificName = (handler.Name);
			SchemaName=null;
		}


		public IBM.Data.Tools.db2vcxml.ModelConn CurrentModelConn
		{
			get
			{
				return m_modelConn;
			}
			set
			{
				m_modelConn = value;
				// GetThePlatformDBInfo fills every platform flag through its out arguments before
				// the names are shortened to the new platform's limits.
				m_dbPlatformVersion = GUtilities.GetThePlatformDBInfo(value,
							out m_OS390, out m_AS400, out m_LUW, out m_IDS);
				AdjustTheNameAndSpecificName(this.OSPlatformID,ref m_specificName,ref m_spName);
			}
		}

		///
		/// Gets/Sets the default Schema Name.
		///
		public string DefaultSchemaName
		{
			get {return m_defaultSchemaName;}
			set 
			{
				m_defaultSchemaName=Utilities.FormatUserIdentifier(value);
			}
		}

		///
		/// Returns the Number of result sets.
		///
		public decimal NumDynamicResultSets
		{
			get {return m_numDynamicResultSets;}
			set {m_numDynamicResultSets = value;}
		}

		///
		/// Returns the SQL USAGE
		///
		public CLRUsage SQLUsage
		{
			get {return m_sqlUsage;}
			set {m_sqlUsage = value;}
		}

		///
		/// Gets/Sets the assembly filename
		/// 
		public string AssemblyFileName
		{
			get {return m_assemblyFileName;}
			set {m_assemblyFileName = value;}
		}

		///
		/// Gets/Sets the GUID
		///
		public string GUID
		{
			get {return m_GUID;}
			set {m_GUID = value;}
		}
		
		///
		/// Gets the DB2 Decl of the CLR method
		///
		public string DB2ClRDecl
		{
			get 
			{
				// With no parameters lParamString stays null, and concatenating null adds nothing,
				// so the result is "NAME( )". Each parameter appends "mode type name, ", and the
				// trailing ", " is cut afterwards. Parameters are looked up with
				// ParameterList[counter] for counter 0 to Count-1.
				string decl = SPName + "( ";
				IBMVSMethodAnalyzer method = (IBMVSMethodAnalyzer)Object;
				IBMVSParamAnalyzer paramAnalyzer = method.Parameters;
				string lParamString=null;
				for (int counter=0; counter<paramAnalyzer.ParameterList.Count; counter++)
				{
					IBMVSParamObject param = (IBMVSParamObject)paramAnalyzer.ParameterList[counter];
					lParamString += param.DB2ParamMode + " " + 
						param.GetParamDB2DataType().GetFormalDecl(false,false) 
						+ " " + param.DB2ParamName + ", ";
				}
				if (lParamString != null) lParamString = lParamString.Substring(0,lParamString.Length-2);
				decl=decl + lParamString+")";
				return decl;
			}
		}

		///
		/// Gets the CLR declaration.
		///
		public string VSCLRDecl
		{
			get 
			{
				IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
				return handler.ID;
			}
		}

		///
		/// Initializes the platform based on the DBViewsettings object.
		///
		public void UpdateThePlatformInfo(string platForm,DbPlatformVersion db)
		{
			m_dbPlatformVersion = db;

			// A null, blank or unknown "LUW" string selects LUW. Any other value that is not
			// "OS390" falls through to AS400. The other platform flags are cleared first.
			m_LUW=false;
			m_OS390=false;
			m_AS400=false;
			if ((platForm == null) || (platForm.Trim().Length == 0) || platForm.Equals("LUW"))
				m_LUW=true;
			else if (platForm.Equals("OS390"))
				m_OS390=true;
			else 
				m_AS400=true;
			
			//. Adjust the name and specific name.
			AdjustTheNameAndSpecificName(this.OSPlatformID,ref m_specificName,ref m_spName);

			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			// Parameter names are cut with a plain Substring to MAX_NAME_LENGTH, or to
			// MAX_AS400_NAME_LENGTH on AS400. Unlike the procedure names, they are not passed
			// through FormatUserIdentifier again.
			for (int counter=0; counter<handler.Parameters.ParameterList.Count; counter++)
			{
				IBMVSParamObject p = ((IBMVSParamObject)handler.Parameters.ParameterList[counter]);
				int maxNameLength = GUI.Designers.SP.VSSPManager.MAX_NAME_LENGTH;
				if (m_AS400) maxNameLength = GUI.Designers.SP.VSSPManager.MAX_AS400_NAME_LENGTH;
				if (p.DB2ParamName.Length>maxNameLength) 
				{
					p.DB2ParamName = p.DB2ParamName.Substring(0,maxNameLength);
				}
			}
		}

		/// 
		///	Adjusts the name and specific name according to the specifid platform.
		///
		public static void AdjustTheNameAndSpecificName(string platFormID, 
			ref string specificName, ref string spName)
		{
			int maxProcLength;
			int maxSpecificLength;
			// A blank platform ID and every ID other than "AS400" get the same limits. Only
			// "AS400" applies MAX_AS400_NAME_LENGTH to both names. Null or blank names are left
			// untouched, and a name that is too long is cut and then formatted again.
			if ((platFormID == null) || (platFormID.Trim().Length == 0)) 
			{
				maxProcLength=GUI.Designers.SP.VSSPManager.MAX_PROC_NAME_LENGTH;
				maxSpecificLength=GUI.Designers.SP.VSSPManager.MAX_NAME_LENGTH;
			}
			else if (platFormID.Equals("AS400"))
			{
				maxProcLength = GUI.Designers.SP.VSSPManager.MAX_AS400_NAME_LENGTH;
				maxSpecificLength = GUI.Designers.SP.VSSPManager.MAX_AS400_NAME_LENGTH;
			}
			else
			{
				maxProcLength = GUI.Designers.SP.VSSPManager.MAX_PROC_NAME_LENGTH;
				maxSpecificLength = GUI.Designers.SP.VSSPManager.MAX_NAME_LENGTH;
			}
			if ((specificName!=null) && (specificName.Trim().Length!=0))
			{
				if (specificName.Length>maxSpecificLength)
				{
					specificName = Utilities.FormatUserIdentifier(specificName.Substring(0,maxSpecificLength));
				}
			}
			if ((spName!=null) && (spName.Trim().Length!=0))
			{
				if (spName.Length>maxProcLength)
				{
					spName=Utilities.FormatUserIdentifier(spName.Substring(0,maxProcLength));
				}
			}
		}

		///
		/// Returns OSPlatformID.
		///
		public string OSPlatformID
		{
			get
			{
				if (m_OS390) return "OS390";
				else if (m_AS400) return "AS400";
				else return "LUW";
			}
		}

		///
		/// Returns the DB Version.
		///
		public string DBVErsion
		{
			get
			{
				return m_dbPlatformVersion.ToString();
			}
		}


		///
		/// Returns the DB Platform Version.
		///
		public IBM.Data.Tools.db2vcxml.DbPlatformVersion DBPlatVersion
		{
			get
			{
				return m_dbPlatformVersion;
			}
		}
		
		///
		/// Return true if the DB2 method that is written already in the file 
		/// is different than the CLR method declaration otherwise false.
		///
		public bool isDB2MethodDifferentThanCLRMethod()
		{
			//. Check if the SP is out of sync with the DB2 Controlled SP.
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			// Returns true at the first setting that differs from its method-derived default. The
			// procedure name must equal the method name, ignoring case and surrounding blanks.
			if ((this.SPName==null) || (this.SPName.Trim().Length==0)) return true;
			if (!this.SPName.Trim().ToUpperInvariant().Equals(handler.Name.Trim().ToUpperInvariant())) return true;
			if ((this.SpecificName == null) || (this.SpecificName.Trim().Length==0)) return true;
			string specificName=handler.Name.ToUpperInvariant();

			// The expected specific name is the upper-cased method name cut to 18 characters, or
			// to 10 on AS400. For example, "GetCustomerOrdersByRegion" on LUW must match
			// "GETCUSTOMERORDERSB". NumDynamicResultSets is not compared.
			int maxLength = 18;
			if (m_AS400) //. Using the maximum is risky hence choosed the least
				maxLength = 10;
			if (specificName.Trim().Length>maxLength) specificName = handler.Name.Substring(0,maxLength).ToUpperInvariant();
			if (!this.SpecificName.Trim().ToUpperInvariant().Equals(specificName)) return true;

			//. Check the SQL Usage.
			if (!this.SQLUsage.Equals(CLRMethodHandler.DEFAULT_CLRSQL_USAGE)) return true;

			//. Check the Scheme Name.
			//. Reasons:
			//	1. One has the schema name and the other don't have hence not equal.
			//.

			if ((this.DefaultSchemaName==null) || (this.DefaultSchemaName.Trim().Length==0))
			{
				// The schema matches when both names are blank, or when both are present and equal
				// ignoring case and surrounding blanks.
				if ((this.SchemaName != null) && (this.SchemaName.Trim().Length!=0)) return true;
			}
			if ((this.DefaultSchemaName!=null) && (this.DefaultSchemaName.Trim().Length!=0))
			{
				if ((this.SchemaName == null) || (this.SchemaName.Trim().Length==0)) return true;
			}

			//. If both are null 
			//. If not null
			if ((this.DefaultSchemaName==null) || (this.DefaultSchemaName.Trim().Length==0))
			{
				if ((this.SchemaName == null) || (this.SchemaName.Trim().Length==0)) return false; //. Both are identical.
			}
			// This point is reached only when both the schema name and the default schema name are
			// non-blank.
			if (!this.SchemaName.Trim().ToUpperInvariant().Equals(this.DefaultSchemaName.Trim().ToUpperInvariant())) return true;
			return false;
		}

		public string CLRName
		{
			get 
			{
				IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
				return handler.Name.Trim();
			}
		}

		///
		/// Gets/Sets the procedure name.
		///
		public string SPName
		{
			get {return m_spName;}
			set
			{
				// Setting null falls back to the method name, so a missing value read from XML
				// still yields a procedure name.
				if (value == null)
				{
					IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
					value = handler.Name;
				}
				
				m_spName=Utilities.FormatUserIdentifier(value);
			}
		}

		///
		/// Gets/Sets the schema name.
		///
		public string SchemaName
		{
			get {return m_schemaName;}
			set 
			{
				m_schemaName=Utilities.FormatUserIdentifier(value);
			}
		}

		///
		/// Gets/Sets the specific name.
		///
		public string SpecificName
		{
			get {return m_specificName;}
			set
			{
				m_specificName=Utilities.FormatUserIdentifier(value);
			}
		}
		
		///
		/// Gets/Sets the procedure comments.
		///
		public string Comments
		{
			get {return m_comments;}
			set
			{
				m_comments=value;
			}
		}

		///
		/// Refreshes the children objects of the currect  object/CLR method.
		///
		public override SortedList RefreshTheChildren()
		{
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			// Copies the analyzer's parameters into a new SortedList in key order, then puts that
			// list back on the analyzer, so the analyzer and Children share one list instance
			// afterwards.
			this.Children = new SortedList();

			IEnumerator enumerator = handler.Parameters.ParameterList.Keys.GetEnumerator();
			for(int index = 0, length=handler.Parameters.ParameterList.Count; enumerator.MoveNext() && (index < length); index++)
			{
				this.Children.Add(enumerator.Current,handler.Parameters.ParameterList[enumerator.Current]);
			}
			handler.Parameters.ParameterList = this.Children;
			return this.Children; 
		}
		///
		/// Returns the ID;
		///
		public override string ID
		{
			get
			{
				IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
				// Composed as the parent's ID, a dot, and the method analyzer's ID.
				return Parent.ID+"."+handler.ID;
			}
		}

		///
		/// Returns the SQL Usage string.;
		///
		public string SQLUsageString
		{
			get
			{
				// Maps the enum to its DB2 clause text, and any unmatched value becomes "NO SQL".
				if (SQLUsage.Equals(CLRMethodHandler.CLRUsage.MODIFIES_SQL_DATA))
					return "MODIFIES SQL DATA";
				else if (SQLUsage.Equals(CLRMethodHandler.CLRUsage.CONTAINS_SQL))
					return "CONTAINS SQL";
				else if (SQLUsage.Equals(CLRMethodHandler.CLRUsage.NO_SQL_DATA))
					return "NO SQL";
				else if (SQLUsage.Equals(CLRMethodHandler.CLRUsage.READS_SQL_DATA))
					return "READS SQL DATA";
				else 
					return "NO SQL";
			}
			set
			{
				// Blank input means MODIFIES SQL DATA. Matching ignores case and surrounding
				// blanks, and any unrecognised text, including "NO SQL", selects NO_SQL_DATA.
				if ((value==null) || (value.Trim().Length==0))
					value = "MODIFIES SQL DATA"; //. The default value.
				value = value.Trim().ToUpperInvariant();
				if (value.Equals("CONTAINS SQL"))
					SQLUsage = CLRMethodHandler.CLRUsage.CONTAINS_SQL;
				else if (value.Equals("MODIFIES SQL DATA"))
					SQLUsage = CLRMethodHandler.CLRUsage.MODIFIES_SQL_DATA;
				else if (value.Equals("READS SQL DATA"))
					SQLUsage = CLRMethodHandler.CLRUsage.READS_SQL_DATA;
				else 
					SQLUsage = CLRMethodHandler.CLRUsage.NO_SQL_DATA;
			}
		}
		///
		///	Identifies the signature.
		///
		public bool Identify(string moduleName, 
			string className, string methodName)
		{
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			IBMVSClassAnalyzer sp = handler.Parent;
			// The method and class names must match exactly, case included, after the arguments
			// are trimmed. The module path is compared without regard to case.
			if (!methodName.Trim().Equals(CLRName)) return false;
			string bkModuleName = (string)sp.Parent.VSFileCodeModel.Parent.Properties.Item("FullPath").Value;
			if (!moduleName.Trim().ToUpperInvariant().Equals(bkModuleName.Trim().ToUpperInvariant())) return false;
			if (!className.Trim().Equals(sp.Name)) return false;
			return true;
		}

		///
		/// Gets the XML. 
		///
		public override void GetXML(XmlTextWriter writer,bool writeOutConnXML)
		{
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			IBMVSClassAnalyzer sp = handler.Parent;
			// SelfInitialze reads these element names back; the platform and version elements are
			// written here but not read there.
			writer.WriteStartElement(CLRSPManager.CLRElements.CLR_PROC.ToString());

			//# Write out the connection XML if required.
			if (writeOutConnXML)
				writer.WriteRaw(this.ConnectionXML);
			
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_NAME.ToString(),
				handler.Name);
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_MODULE.ToString(),
				((string)handler.VSMethod.ProjectItem.Properties.Item("FullPath").Value));
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_CLASS_NAME.ToString(),sp.Name);
			writer.WriteElementString(CLRSPManager.CLRElements.ASSEMBLY_FILE_NAME.ToString(),AssemblyFileName);
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_LANGUAGE.ToString(),sp.Parent.Language);
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_DOTNET_PROC_SIGNATURE.ToString(),handler.ID);
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_DB2_PROC_SIGNATURE.ToString(),DB2ClRDecl);
			// The names are stored through ParseUserIdentifier and are passed through
			// FormatModelIdentifier when they are read back.
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_PROCNAME.ToString(),Utilities.ParseUserIdentifier(SPName));
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_SPECIFICIC_NAME.ToString(),Utilities.ParseUserIdentifier(SpecificName));
			writer.WriteElementString(CLRSPManager.CLRElements.SQL_USAGE.ToString(),SQLUsageString);
			writer.WriteElementString(CLRSPManager.CLRElements.NUM_RESULT_SETS.ToString(),NumDynamicResultSets.ToString());
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_SCHEMA_NAME.ToString(),Utilities.ParseUserIdentifier(SchemaName));
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_PROC_COMMENTS.ToString(),Comments);
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_OS_PLATFORM.ToString(),OSPlatformID);
			writer.WriteElementString(CLRSPManager.CLRElements.DB2_DBVERSION.ToString(),m_dbPlatformVersion.ToString());
			writer.WriteElementString(CLRSPManager.CLRElements.CLR_PROC_GUID.ToString(),GUID);

			// Each parameter writes its own element inside CLR_PARAMETERS.
			writer.WriteStartElement(CLRSPManager.CLRElements.CLR_PARAMETERS.ToString());

			IBMVSParamAnalyzer paramAnalyzer = (IBMVSParamAnalyzer)handler.Parameters;
			for (int counter=0; counter<paramAnalyzer.ParameterList.Count; counter++)
			{
				IBMVSParamObject p = (IBMVSParamObject)paramAnalyzer.ParameterList[counter];
				p.GetXML(writer);
			}
			writer.WriteEndElement(); //. For PARAMETERS;

			writer.WriteEndElement(); //. For CLR_PROC.
		}
			
		public void SelfInitialze(XmlNode clrProcNode)
		{
			// A null node leaves every setting as it is. Optional elements are applied only when
			// present, while DB2_PROCNAME, the comments and the GUID are always read.
			if (clrProcNode==null) return;
			if (clrProcNode.SelectSingleNode("DATACONNECTION") != null)
			{
				ConnectionXML=Utilities.GetTheDataConnectionXMLString(clrProcNode);
			}
			this.SPName=Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.DB2_PROCNAME.ToString())); 
			if (clrProcNode.SelectSingleNode(CLRSPManager.CLRElements.DB2_SPECIFICIC_NAME.ToString()) != null)
			{
				
				this.SpecificName=Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.DB2_SPECIFICIC_NAME.ToString()));
			}
			if (clrProcNode.SelectSingleNode(CLRSPManager.CLRElements.SQL_USAGE.ToString()) != null)
			{
				this.SQLUsageString=Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.SQL_USAGE.ToString());
			}
			if (clrProcNode.SelectSingleNode(CLRSPManager.CLRElements.NUM_RESULT_SETS.ToString()) != null)
			{
				// Decimal.Parse throws FormatException if the element text is not a number.
				this.NumDynamicResultSets=Decimal.Parse(Utilities.GetChildNodeToInt(clrProcNode,CLRSPManager.CLRElements.NUM_RESULT_SETS.ToString()));
			}
			if (clrProcNode.SelectSingleNode(CLRSPManager.CLRElements.DB2_SCHEMA_NAME.ToString()) != null)
			{
				this.SchemaName=Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.DB2_SCHEMA_NAME.ToString()));
			}
			this.Comments=Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.DB2_PROC_COMMENTS.ToString());
			string id = Utilities.GetChildNodeToString(clrProcNode,CLRSPManager.CLRElements.CLR_PROC_GUID.ToString());
			// A missing GUID element keeps the one made in the constructor.
			if (id != null)
				this.GUID = id;
			
			
			XmlNode parameterNode=clrProcNode.SelectSingleNode(CLRSPManager.CLRElements.CLR_PARAMETERS.ToString());
			IBMVSMethodAnalyzer handler = (IBMVSMethodAnalyzer)Object;
			IBMVSParamAnalyzer paramAnalyzer = (IBMVSParamAnalyzer)handler.Parameters;
			// parameterNode is null when CLR_PARAMETERS is absent, and that null is passed on to
			// the parameter analyzer as it is.
			paramAnalyzer.SelfInitialize(parameterNode);
			
		}
	}
}

/*
 * Holds the settings a wizard collects for one stored procedure backed by a .NET method, and turns
 * them into XML and script text. ClrProcedureDefinition takes its default names from the method
 * source and its assembly path from the EnvDTE project. It tracks the target server platform
 * through public flags and trims the procedure, specific and parameter names to that platform's
 * length limits whenever the platform is set. The definition saves itself with WriteXml and
 * restores itself with ReadXml, and both must use the same CLRElements names. ClrProcedureCodeGen
 * receives a definition in GenerateProcedure, which must run first because GenerateOptions reads
 * the fields it stores there, and then emits the fixed CLR options and the external name clause.
 */
using System ;
using System.Collections ;
using EnvDTE;
using System.Xml ;

using System.IO ;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui ;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2Wizard.clrsp.nongui
{
    /// <summary>
    /// This class holds the definition of a CLR stored procedure
    /// (names, SQL access, result sets and the server platform).
    /// </summary>
    public class ClrProcedureDefinition : ModelNode
    {
        #region Fields
        /// <summary>
        /// Start values the constructor applies to every new definition; MatchesDefinition also
        /// compares SqlAccess against DefaultSqlAccess, so changing it changes which definitions
        /// count as altered.
        /// </summary>
        public static int DefaultResultSetCount = 0;
        /// <summary>
        /// Loaded once from the localized string table when the type is first initialized.
        /// </summary>
        public static string ModifiesSqlDataLabel = CNLS.loadString("CLR_MODIFIEDS_SQL_DATA");
        public static SqlAccess2 DefaultSqlAccess = SqlAccess2.ModifiesSqlData;
        /// <summary>
        /// Platform flags are set only by SetPlatform and by the DataConnection setter;
        /// PlatformName checks IsOs390 before IsAs400 and falls back to LUW when neither is true,
        /// so if several flags are true the first in that order wins.
        /// </summary>
        public bool IsOs390;
        public bool IsAs400;
        public bool IsLuw;
        public bool IsLegacy;
        private String db2ProcName;
        private String schemaName;
        private String owner;
        private String specificName;
        private String comments;
        private DbPlatformVersion routineServerVersion;
        private String procGuid;
        private String assemblyDllPath;
        private SqlAccess2 routineSQLUsage;
        /// <summary>
        /// Kept as a decimal, so GenerateOptions writes it with decimal formatting and ReadXml
        /// restores it with Decimal.Parse.
        /// </summary>
        private decimal numberOfResultSets;
        private Db2ConnectionInfo dataConnection;
        #endregion

        /// <summary>
        /// SQL access level of the procedure
        /// </summary>
        public enum SqlAccess2
        {
            /// <summary>
            /// The numeric values are used only inside this class; SqlUsage converts each member to
            /// and from its SQL clause text, and that text is what is saved to XML and written into
            /// the script.
            /// </summary>
            None = 0,
            ModifiesSqlData = 1,
            ReadsSqlData = 2,
            ContainsSql = 3
        }

        /// <summary>
        /// constructor 
        /// </summary>
        public ClrProcedureDefinition(
            ClassNode parentNode, 
            FileCodeModel fileCodeModel, 
            object initObject) : base(parentNode, fileCodeModel, initObject) 
        {
            // The assembly path is derived from the project file: for dir\Proj.csproj the
            // directory is dir and the base name is Proj, which gives dir\Proj.dll.
            MethodSource options = (MethodSource)SPOptions;
            ClassSource pgVers = options.CLRProcCont;
            Project CLRProj = pgVers.SourceFile.FileCodeModel.Parent.ContainingProject;
            String theAssemblyDllPath = System.IO.Path.GetDirectoryName(CLRProj.FileName);
            String platformassemblyDll =  System.IO.Path.GetFileNameWithoutExtension(CLRProj.FileName);
            AssemblyPath = System.IO.Path.Combine(theAssemblyDllPath, platformassemblyDll + ".dll");

            // A fresh GUID in "D" form (hyphenated, 36 characters) identifies each new definition;
            // ReadXml replaces it only when the saved data carries a GUID.
            procGuid = System.Guid.NewGuid().ToString("D");
            SqlAccess = DefaultSqlAccess;
            ResultSetCount = DefaultResultSetCount;
            // Both names start as the .NET method name and are trimmed later, once SetPlatform or
            // DataConnection fixes the platform; the schema stays null until the user or ReadXml
            // sets one.
            Db2ProcName = options.Name;
            SpecificName = options.Name;
            SchemaName = null;
        }

        /// <summary>
        /// Property returns the data connection; setting it maps the server platform
        /// </summary>
        public Db2ConnectionInfo DataConnection 
        { 
            get { return dataConnection; } 
            set
            {
                 dataConnection = value;
                 // The out parameters fill the platform flags before PlatformName is read on the
                 // next line, so the name trimming uses the platform just detected rather than the
                 // previous one.
                 routineServerVersion = GUtilities.GetThePlatformDBInfo(value, out IsOs390, out IsAs400, out IsLuw, out IsLegacy);
                 ApplyPlatformNames(PlatformName, ref specificName, ref db2ProcName); 
            }
        }

        /// <summary>
        /// Property returns the owner of the procedure
        /// </summary>
        public string Owner
        {
            get { return owner; }
            set { owner = NameUtilities.NoZeroLenAsNull(value); }
        }

        /// <summary>
        /// Property returns the number of dynamic result sets
        /// </summary>
        public decimal ResultSetCount
        {
            get { return numberOfResultSets; }
            set { numberOfResultSets = value; }
        }

        /// <summary>
        /// This method sets the SQLUSage
        /// </summary>
        public SqlAccess2 SqlAccess
        {
            get { return routineSQLUsage; }
            set { routineSQLUsage = value; }
        }

        /// <summary>
        /// This method reads the Assemby DLL pathName
        /// </summary>
        public String AssemblyPath
        {
            get { return assemblyDllPath; }
            set { assemblyDllPath = value; }
        }

        /// <summary>
        /// This method reads the guid created for the procedure
        /// </summary>
        public String ProcGuid
        {
            get { return procGuid; }
            set { procGuid = value; }
        }

        /// <summary>
        /// This method returns the procedure signature
        /// in the form Name( params separated by comma's)
        /// </summary>
        public string BuildDb2Signature
        {
            get
            {
                // Each parameter adds its direction, its mapped type text and its name, followed
                // by ", ", and the final two characters are cut once after the loop. For
                // parameters a and b the loop builds "<dir> <type> a, <dir> <type> b, " and the
                // result is "NAME( <dir> <type> a, <dir> <type> b)". With no parameters
                // dataTypeName stays null, and adding null to a string adds nothing, so the result
                // is "NAME( )".
                string parameters = Db2ProcName + "( ";
                MethodSource clrOptions = (MethodSource)SPOptions ;
                ModuleInfo p = clrOptions.Parameters;
                String dataTypeName = null;
                
                for (int i = 0; i < p.Parameters.Count; i++)
                {
                    ClassInfo param = (ClassInfo)p.Parameters[i];
                    dataTypeName = dataTypeName + param.Direction + " " + param.OurMappedDataType.GetDotNetMethodParameterString(false, false) + " " + param.Name + ", ";
                }
                //strip the last ', ' and add the ')'
                if (dataTypeName != null)
                {
                    dataTypeName = dataTypeName.Substring(0, dataTypeName.Length - 2);
                }
                parameters += dataTypeName + ")";

                return parameters;
            }
        }

        /// <summary>
        /// This method gets the .NET signature of the method
        /// </summary>
        public String DotNetSignature
        {
            get
            {
                MethodSource clrOptions = (MethodSource)SPOptions;
                return clrOptions.NetSignature;
            }
        }

        /// <summary>
        /// Sets the server version and platform, then trims the names to the platform limits
        /// </summary>
        public void SetPlatform(String inConnectionOS, DbPlatformVersion inVersion)
        {
            routineServerVersion = inVersion;
            // Null, blank or "LUW" select LUW, "OS390" selects OS390, and any other text is
            // treated as AS400. The chosen flag is set here and the other platform flags are
            // cleared.
            IsLuw = false;
            IsOs390 = false;
            IsAs400 = false;
            if ((inConnectionOS == null) || (inConnectionOS.Trim().Length == 0) || inConnectionOS.Equals("LUW"))
            {
                IsLuw = true;
            }
            else if (inConnectionOS.Equals("OS390"))
            {
                IsOs390 = true;
            }
            else
            {
                IsAs400 = true;
            }
            // The procedure and specific names are trimmed first, then each parameter name is cut
            // to NameLength, or to As400NameLength on AS400. For example, with a limit of 10 a
            // 14-character parameter name keeps only its first 10 characters.
            ApplyPlatformNames(PlatformName, ref specificName, ref db2ProcName);

            MethodSource options = (MethodSource)SPOptions;
            for (int i = 0; i < options.Parameters.Parameters.Count; i++)
            {
                ClassInfo param = (ClassInfo)options.Parameters.Parameters[i];
                int maximumLength = NameLengthLimits.NameLength;
                if (IsAs400)
                {
                    maximumLength = NameLengthLimits.As400NameLength;
                }
                if (param.Name.Length > maximumLength)
                {
                    param.Name = param.Name.Substring(0, maximumLength);
                }
            }
        }

        /// <summary>
        /// Trims the specific name and the procedure name to the limits of the given platform
        /// </summary>
        public static void ApplyPlatformNames(String inConnectionOS, ref String inSpecificName, ref String inProcName)
        {
            int procNameLength;
            int specificNameLength;

            // With no platform known there is no limit to apply, so both names come back
            // unchanged.
            if ((inConnectionOS == null) || (inConnectionOS.Trim().Length == 0))
            {
                return;	// just exit because we can't map any specific platform yet
            }

            // Only "AS400" gets the same AS400 limit for both names. Every other non-blank value,
            // including "LUW" and "OS390", uses ProcedureNameLength for the procedure name and
            // NameLength for the specific name.
            if (inConnectionOS.Equals("AS400"))
            {
                procNameLength = NameLengthLimits.As400NameLength;
                specificNameLength = NameLengthLimits.As400NameLength;
            }
            else
            {
                procNameLength = NameLengthLimits.ProcedureNameLength;
                specificNameLength = NameLengthLimits.NameLength;
            }

            // Null names, blank names and names within their limit pass through untouched; only a
            // longer name is cut to its first N characters.
            if ((inSpecificName != null) && (inSpecificName.Trim().Length != 0) && (inSpecificName.Length > specificNameLength))
            {
                inSpecificName = NameUtilities.NoZeroLenAsNull(inSpecificName.Substring(0, specificNameLength));
            }
            if ((inProcName != null) && (inProcName.Trim().Length != 0) && (inProcName.Length > procNameLength))
            {
                inProcName = NameUtilities.NoZeroLenAsNull(inProcName.Substring(0, procNameLength));
            }
        }

        /// <summary>
        /// This method gets the connection OS
        /// </summary>
        public String PlatformName
        {
            get
            {             
                if (IsOs390)
                    return "OS390";
                if (IsAs400)
                    return "AS400";

                return "LUW";
            }
        }

        /// <summary>
        /// This method reads the value of server version
        /// </summary>
        public String PlatformVersionText
        {
            get { return routineServerVersion.ToString(); }
        }

        /// <summary>
        /// Property returns the server version
        /// </summary>
        public DbPlatformVersion RoutineServerVersion
        {
            get { return routineServerVersion; }
        }

        /// <summary>
        /// This method checks whether the definition differs from the defaults of the method
        /// </summary>
        public bool MatchesDefinition()
        {
            MethodSource options = (MethodSource)SPOptions;

            // Returns true as soon as any setting departs from what the constructor would derive
            // from the method, and false only when every check passes. The checks run in order: a
            // missing procedure name, a procedure name that differs from the method name ignoring
            // case and surrounding spaces, and a missing specific name.
            if ((Db2ProcName == null) || (Db2ProcName.Trim().Length == 0))
            {
                return true;
            }
            if (!Db2ProcName.Trim().ToUpper().Equals(options.Name.Trim().ToUpper()))
            {
                return true;
            }
            if ((SpecificName == null) || (SpecificName.Trim().Length == 0))
            {
                return true;
            }

            // The expected specific name is the method name in upper case, cut to 18 characters or
            // to 10 on AS400. For example, a 25-character method name is expected as its first 18
            // characters upper-cased, so a specific name that was shortened differently counts as
            // changed.
            String Test = options.Name.ToUpper();
            int MaximumLength = 18;
            if (IsAs400)
            {
                MaximumLength = 10;
            }
            if (Test.Trim().Length > MaximumLength)
            {
                Test = options.Name.Substring(0, MaximumLength).ToUpper();
            }
            if (!SpecificName.Trim().ToUpper().Equals(Test))
            {
                return true;
            }
            if (!SqlAccess.Equals(DefaultSqlAccess))
            {
                return true;
            }

            // Owner and schema are compared last. Neither set counts as the default, exactly one
            // set counts as changed, and both set counts as changed unless the two are equal
            // ignoring case and surrounding spaces.
            bool ownerSet = (Owner != null) && (Owner.Trim().Length != 0);
            bool schemaSet = (SchemaName != null) && (SchemaName.Trim().Length != 0);
            if (!ownerSet && !schemaSet)
            {
                return false;
            }
            if (ownerSet != schemaSet)
            {
                return true;
            }

            return !SchemaName.Trim().ToUpper().Equals(Owner.Trim().ToUpper());
        }

        /// <summary>
        /// This method gets the method name
        /// </summary>
        public String ProcedureName
        {
            get
            {
                MethodSource options = (MethodSource)SPOptions;
                return options.Name.Trim();
            }
        }

        /// <summary>
        /// This method reads the Procedure Name
        /// </summary>
        public String Db2ProcName
        {
            get { return db2ProcName; }
            set
            {
                // A null value is replaced by the method name before the zero-length check, so
                // assigning null restores the default procedure name.
                if (value == null)
                {
                    MethodSource ocf = (MethodSource)SPOptions;
                    value = ocf.Name;
                }
                db2ProcName = NameUtilities.NoZeroLenAsNull(value); //EMPTY strings are turned into null here
            }
        }

        /// <summary>
        /// This method reads the schema name of the procedure
        /// </summary>
        public String SchemaName
        {
            get { return schemaName; }
            set { schemaName = NameUtilities.NoZeroLenAsNull(value); }
        }

        /// <summary>
        /// This method reads the Specific Name of the procedure
        /// </summary>
        public String SpecificName
        {
            get { return specificName; }
            set { specificName = NameUtilities.NoZeroLenAsNull(value); }
        }

        /// <summary>
        /// This method reads the comments of the procedure
        /// </summary>
        public String Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        /// <summary>
        /// This method gets the parameters of the method and sets the Param List in the container Object
        /// </summary>
        public override SortedList GetParameterList()
        {
            MethodSource options = (MethodSource)SPOptions;

            // A new map is installed on every call, so the list is rebuilt from the method's
            // current parameters. The loop copies each key and value pair, bounded by Count. The
            // same list object is then handed to the method source as ParmList, so both objects
            // share it.
            SetChildMap(new SortedList());
            System.Collections.IEnumerator eN = options.Parameters.Parameters.Keys.GetEnumerator();

            int i = 0;
            int count = options.Parameters.Parameters.Count;

            while (eN.MoveNext() && i < count)
            {
                ParameterList.Add(eN.Current, options.Parameters.Parameters[eN.Current]);
                i++;
            }
            options.Parameters.ParmList = ParameterList;

            return ParameterList;
        }	//end of method GetParameterList

        /// <summary>
        /// This method returns the name of the parent followed by the .NET signature
        /// </summary>
        public override String FullName
        {
            get
            {
                MethodSource options = (MethodSource)SPOptions;
                return Parent.FullName + "." + options.NetSignature;
            }
        }

        /// <summary>
        /// This method gets or sets the SQL usage as its selection string
        /// </summary>
        public String SqlUsage
        {
            get
            {
                // Each enum member maps to its SQL clause, and any value outside the enum also
                // yields "NO SQL".
                if (this.SqlAccess.Equals(SqlAccess2.ModifiesSqlData))
                {
                    return "MODIFIES SQL DATA";
                }
                else if (this.SqlAccess.Equals(SqlAccess2.ContainsSql))
                {
                    return "CONTAINS SQL";
                }
                else if (this.SqlAccess.Equals(SqlAccess2.None))
                {
                    return "NO SQL";
                }
                else if (this.SqlAccess.Equals(SqlAccess2.ReadsSqlData))
                {
                    return "READS SQL DATA";
                }
                return "NO SQL";
            }
            set
            {
                // Null or blank input selects MODIFIES SQL DATA. The text is trimmed and
                // upper-cased, so " reads sql data" selects ReadsSqlData. Any text not recognized,
                // including "NO SQL" itself, sets None.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    value = "MODIFIES SQL DATA";
                }
                value = value.Trim().ToUpper();
                if (value.Equals("CONTAINS SQL"))
                {
                    this.SqlAccess = SqlAccess2.ContainsSql;
                }
                else if (value.Equals("MODIFIES SQL DATA"))
                {
                    this.SqlAccess = SqlAccess2.ModifiesSqlData;
                }
                else if (value.Equals("READS SQL DATA"))
                {
                    this.SqlAccess = SqlAccess2.ReadsSqlData;
                }
                else
                {
                    this.SqlAccess = SqlAccess2.None;
                }
            }
        }

        /// <summary>
        /// This method checks whether the procedure belongs to the given file, class and method
        /// </summary>
        public Boolean MatchesFile(String ProjFullName, String className, String methodName)
        {
            MethodSource options = (MethodSource)SPOptions;

            ClassSource p = options.CLRProcCont;

            // The method and class names are compared exactly, after trimming only the incoming
            // values. The project path is compared ignoring case and surrounding spaces against
            // the FullPath property of the code model's parent. All three must match for a true
            // result.
            if (methodName.Trim().Equals(ProcedureName))
            {
                String ProjFilename = (String)p.SourceFile.FileCodeModel.Parent.Properties.Item("FullPath").Value;
                if (ProjFullName.Trim().ToUpper().Equals(ProjFilename.Trim().ToUpper()))
                {
                    if (className.Trim().Equals(p.ClassName))
                    {
                        return true;
                    }
                }
            }
                
            return false;
        }

        /// <summary>
        /// This method writes the procedure properties into the container
        /// </summary>
        public override void WriteXml(XmlTextWriter xmlWriter, bool saveas)
        {
            MethodSource options = (MethodSource)SPOptions;
            ClassSource classSource = options.CLRProcCont;
            
            // ReadXml finds elements by name with SelectSingleNode, so the order here does not
            // matter to it, but the names must stay in step with CLRElements. When saveas is true,
            // the tag text from GetTagName is written raw inside the procedure element, without
            // XML escaping.
            xmlWriter.WriteStartElement(ClrProcGenerator.CLRElements.CLR_PROC.ToString());
            if (saveas)
            {
                xmlWriter.WriteRaw(GetTagName());
            }
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_NAME.ToString(), options.Name);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_MODULE.ToString(), (string)classSource.ProjectItem.Properties.Item("FullPath").Value);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_CLASS_NAME.ToString(), classSource.ClassName);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.ASSEMBLY_FILE_NAME.ToString(), AssemblyPath);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_LANGUAGE.ToString(), classSource.SourceFile.Language);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_DOTNET_PROC_SIGNATURE.ToString(), options.NetSignature);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_DB2_PROC_SIGNATURE.ToString(), BuildDb2Signature);
            // The procedure, specific and schema names pass through FinalIdentifierName before
            // saving, and ReadXml runs them back through TrimAndUpper when loading.
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_PROCNAME.ToString(), NameUtilities.FinalIdentifierName(this.Db2ProcName));
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_SPECIFICIC_NAME.ToString(), NameUtilities.FinalIdentifierName(this.SpecificName));
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.SQL_USAGE.ToString(), SqlUsage);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.NUM_RESULT_SETS.ToString(), ResultSetCount.ToString ());
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_SCHEMA_NAME.ToString(), NameUtilities.FinalIdentifierName(SchemaName));
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_PROC_COMMENTS.ToString(), Comments);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_OS_PLATFORM.ToString(), PlatformName);
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.DB2_DBVERSION.ToString(), this.routineServerVersion.ToString());
            xmlWriter.WriteElementString(ClrProcGenerator.CLRElements.CLR_PROC_GUID.ToString(), ProcGuid);
            // The parameters are nested in their own element and each writes itself; the two
            // closing calls end the parameter element first, then the procedure element opened at
            // the top.
            xmlWriter.WriteStartElement(ClrProcGenerator.CLRElements.CLR_PARAMETERS.ToString());
            ModuleInfo parameters = options.Parameters;
            for (int i = 0; i < parameters.Parameters.Count; i++)
            {
                ClassInfo param = (ClassInfo)parameters.Parameters[i];
                param.writeXmlparameter(xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// This method reads the procedure properties from the container
        /// </summary>
        public void ReadXml(System.Xml.XmlNode ACCESS)
        {
            if (ACCESS != null)
            {
                // The tag name is restored only when a DATACONNECTION child is present, which
                // pairs with the raw tag that WriteXml adds under saveas.
                if (ACCESS.SelectSingleNode("DATACONNECTION") != null)
                {
                    SetTagName(NameUtilities.ReadValueFromXMLDocument(ACCESS));
                }

                // The procedure name is always read; if the value read is null, the Db2ProcName
                // setter substitutes the method name.
                Db2ProcName = NameUtilities.TrimAndUpper(NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.DB2_PROCNAME.ToString()));
                // The remaining elements are read only when present, so missing ones keep the
                // constructor defaults: ModifiesSqlData, zero result sets and a null schema.
                if (ACCESS.SelectSingleNode(ClrProcGenerator.CLRElements.DB2_SPECIFICIC_NAME.ToString()) != null)
                {
                    SpecificName = NameUtilities.TrimAndUpper(NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.DB2_SPECIFICIC_NAME.ToString()));
                }

                if (ACCESS.SelectSingleNode(ClrProcGenerator.CLRElements.SQL_USAGE.ToString()) != null)
                {
                    this.SqlUsage = NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.SQL_USAGE.ToString());
                }

                if (ACCESS.SelectSingleNode(ClrProcGenerator.CLRElements.NUM_RESULT_SETS.ToString()) != null)
                {
                    // Decimal.Parse throws on text that is not a number, so a malformed count
                    // stops the read here, after the names and SQL usage were already applied to
                    // this object.
                    this.ResultSetCount = Decimal.Parse (NameUtilities.NoZeroLenAsNull(ACCESS, ClrProcGenerator.CLRElements.NUM_RESULT_SETS.ToString()));
                }

                if (ACCESS.SelectSingleNode(ClrProcGenerator.CLRElements.DB2_SCHEMA_NAME.ToString()) != null)
                {
                    this.SchemaName = NameUtilities.TrimAndUpper(NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.DB2_SCHEMA_NAME.ToString()));
                }

                //now look for the comments
                this.Comments = NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.DB2_PROC_COMMENTS.ToString());

                // A null GUID leaves the one generated in the constructor in place.
                String procGUID = NameUtilities.ReadValueFromXMLDocument(ACCESS, ClrProcGenerator.CLRElements.CLR_PROC_GUID.ToString());
                if (procGUID != null)
                {
                    ProcGuid = procGUID;
                }

                //below is about the parameters section
                System.Xml.XmlNode PARAMETERS = ACCESS.SelectSingleNode(ClrProcGenerator.CLRElements.CLR_PARAMETERS.ToString());
                // Parameters are read last; PARAMETERS is null when the element is absent, and it
                // is passed on as it is.
                MethodSource options = (MethodSource)SPOptions;
                options.Parameters.ReadXMLParameters(PARAMETERS);
            }
        }
        
    }	// end of ClrProcedureDefinition

    /// <summary>
    /// This class generates the script of a CLR stored procedure.
    /// </summary>
    public class ClrProcedureCodeGen : VSSPCodeGenManager
    {
        /// <summary>
        /// Both fields are set only by GenerateProcedure, and GenerateOptions dereferences them, so
        /// GenerateProcedure has to be called before any options are generated.
        /// </summary>
        private MethodSource clrOptions;
        private ClrProcedureDefinition clrProcOptions;

        /// <summary>
        /// constructor 
        /// </summary>
        public ClrProcedureCodeGen()
        {
        }

        /// <summary>
        /// This method prepares the code generation for the given procedure.
        /// </summary>
        public virtual void GenerateProcedure(ClrProcedureDefinition options)
        {
            clrProcOptions = options;
            MethodSource source = (MethodSource)options.SPOptions;
            clrOptions = source;

            SortedList warnList = new SortedList();
            string codeText = NameLengthLimits.EmptyString;

            int fixWhereMissingCMTBreakerLine = 0;

            Os390Options os390Options = null;

            SortedList paramsList = new SortedList();

            // Each parameter becomes a data object carrying its mapped type and direction, keyed
            // by ChildIndex in a SortedList, so the script lists parameters in ChildIndex order.
            // Two parameters with the same ChildIndex make SortedList.Add throw ArgumentException.
            for (int i = 0; i < source.Parameters.Parameters.Count; i++)
            {
                ClassInfo param = (ClassInfo)source.Parameters.Parameters[i];
                IbmDataObject namedObject = SPInterface.Invoke(param.Name, null);
                ((DataTypeObject)namedObject).DataType = param.OurMappedDataType;
                ((IDataObjectBase)namedObject).SetDirection(param.Direction);
                paramsList.Add(param.ChildIndex, namedObject);
            }

            // Hands the definition's procedure, specific and schema names and its comments to the
            // base Initialize, together with the parameter map, the empty warning list and empty
            // code text.
            base.Initialize(options.Db2ProcName, options.SpecificName, options.SchemaName,
                paramsList, warnList, options.Comments,
                codeText, null, null, null, null,
                fixWhereMissingCMTBreakerLine, os390Options, false);
        }

        /// <summary>
        /// This method writes the start of the script region.
        /// </summary>
        public virtual void WriteRegionStart(string name)
        {
            // Writes a script comment marking the region start; the end marker uses the same
            // routine name text, so the two markers pair up.
            this.Write("-- <ScriptOptions regionStart=\"CLR Procedure " + NameUtilities.FinalIdentifierName(RoutineName) + "\" type=\"clr\"/>");
        }

        /// <summary>
        /// This method returns the comment block of the procedure.
        /// </summary>
        public override string GenerateComments()
        {
            // The block is built with += on a string that starts as null, which C# concatenates as
            // an empty string. With non-blank ProcedureParams it returns a breaker line, the
            // parameters, an optional command-parameter section and a closing breaker line.
            // Otherwise it returns only the command block, or null when CommandBlock is null as
            // well.
            string sCommandBlock = null;
            string procedureParams = ProcedureParams;

            if ((procedureParams != null) && (procedureParams.Trim().Length != 0))
            {
                // WRITE HEADER FOR COMMENT BLOCK =>
                sCommandBlock += Write("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE"));

                // WRITE PARAMETERS =>
                sCommandBlock += Write(WriteParams(procedureParams, 0));

                if (CommandParams != null)
                {
                    sCommandBlock += Write("--" + CNLS.loadString("CODE_GEN_PARAM_COMMENT_HDR") + "\r\n");
                    sCommandBlock += Write(WriteParams(CommandParams, 1));
                }

                // write ... the PROCEDURE COMMENT FOOTER <= 
                sCommandBlock += Write("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE") + "\r\n");

                return sCommandBlock;
            }

            if (CommandBlock != null)
            {
                sCommandBlock += WriteCommand(CommandBlock, CommandIndent);
            }

            return sCommandBlock;
        }

        /// <summary>
        /// This method writes the end of the script region.
        /// </summary>
        public virtual void WriteRegionEnd(string name)
        {
            this.Write("-- <ScriptOptions regionEnd=\"CLR Procedure " + NameUtilities.FinalIdentifierName(RoutineName) + "\" type=\"clr\" />");
        }

        /// <summary>
        /// This method returns the options of the procedure including the external name.
        /// </summary>
        public override string GenerateOptions()
        {
            string currCommand = null;
            ClassSource classSource = clrOptions.CLRProcCont;
            // Fixed clauses come first, then the definition's SQL access and result set count. For
            // example, ModifiesSqlData with a count of 2 yields "\tMODIFIES SQL DATA" and
            // "\tDYNAMIC RESULT SETS 2".
            currCommand += Write("\tLANGUAGE CLR");
            currCommand += Write("\tPARAMETER STYLE GENERAL");
            currCommand += Write("\tNO DBINFO");
            currCommand += Write("\tFENCED");
            currCommand += Write("\t" + clrProcOptions.SqlUsage);
            currCommand += Write("\tDYNAMIC RESULT SETS " + clrProcOptions.ResultSetCount);
            currCommand += Write("\tPROGRAM TYPE SUB");

            // FileInfo.Name is the file name with its extension, so dir\Proj.dll becomes Proj.dll.
            // With class C and method M the clause ends "Proj.dll]:C!M'". FileInfo throws when
            // AssemblyPath is null or empty.
            FileInfo assemblyObj = new FileInfo(clrProcOptions.AssemblyPath);
            currCommand += Write("\tEXTERNAL NAME '[!DB2CLRAssembly " + assemblyObj.Name + "]:" + classSource.ClassName + "!" + clrOptions.Name + "'");
            return currCommand;
        }
    }	// ClrProcedureCodeGen
}	// namespace

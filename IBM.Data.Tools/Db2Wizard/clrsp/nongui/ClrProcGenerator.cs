/*
 * Scans the solution open in the Visual Studio automation object for projects that carry a code
 * model, wraps each in a ProjectNode keyed by its data connection, and separately records database
 * project files by path. Setting Procedures to null, which the constructor does through
 * ClearProcedures, triggers that scan and sets SolutionName; the other methods then treat a
 * non-null SolutionName as the sign that a solution was found. BuildXml and GenerateScript both
 * walk a caller's sorted list of ClrProcedureDefinition objects and keep only entries whose
 * SpecificName is true. BuildXml turns the kept entries into an XML fragment, and GenerateScript
 * concatenates script text for them. IsBatchMode, IsDirty, IsLoaded and SchemaName steer how those
 * two outputs are built.
 */
namespace IBM.Data.Tools.Db2Wizard.clrsp.nongui
{
    using System;
    using System.Xml;
    using System.Text;
    using System.Collections;
    using System.IO;
    using EnvDTE;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.GUI.Designers.SP;

    /// <summary>
    /// Description: This class implements all the necessary logic to 
    ///              interface with a Clr Store Procedure Wizard.  Also
    ///              provides methods to initialize and store values to
    ///              a Clr Store Procedure Wizard.
    /// </summary>
    public class ClrProcGenerator
    {
        /// <summary>
        /// Element names for the procedure description; BuildXml writes VS_SOLUTION_NAME,
        /// VS_PROJECT_NAME and CLR_PROCS as string literals, so renaming a member here does not
        /// change that output.
        /// </summary>
        public enum CLRElements
        {
            DB2_CLR_DESC, CLR_PROCS, CLR_PROC,
            CLR_NAME, CLR_CLASS_NAME, CLR_MODULE,
            CLR_LANGUAGE, DB2_PROCNAME, DB2_SPECIFICIC_NAME,
            DB2_SCHEMA_NAME, DB2_PROC_COMMENTS, VS_SOLUTION_NAME,
            VS_PROJECT_NAME, VS_PROJECT_LANGUAGE, DB2_PROJECT,
            DB2_EXISTING_PROC, DB2_PROJECT_NAME,DB2_PROJECT_FOLDER, CLR_DOTNET_PROC_SIGNATURE,
            CLR_PARAMETERS,DB2_OS_PLATFORM, DB2_DBVERSION, CLR_DB2_PROC_SIGNATURE, DB2_SCRIPT_HEADER, DB2_SCRIPT_TRAILER,
            GENERATE_DROP_STATEMENT, GENERATE_GRANT_PERM_STATEMENT,CLR_PROC_GUID, ASSEMBLY_FILE_NAME, SQL_USAGE, NUM_RESULT_SETS,
            SCRIPT_FILE_EXTENSION, STANDALONE_SCRIPT_FILE, NEW_DB2_PROJECT
        };

        private SortedList csProjMethods;
        private SortedList methodClasses;

        /// <summary>
        /// When true, GenerateScript skips the setup calls before its loop and returns right after
        /// the first procedure whose SpecificName is true, without the trailer text.
        /// </summary>
        public bool IsBatchMode;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClrProcGenerator()
        {
            initialize();
        }

        /// <summary>
        /// The two lists must exist before ClearProcedures runs, because setting Procedures to null
        /// clears and refills them; with no solution open they stay empty and SolutionName stays
        /// null.
        /// </summary>
        private void initialize()
        {
            csProjMethods = new SortedList();
            methodClasses = new SortedList();
            this.ProcSignature = null;

            this.DataConnectionXml = null;

            this.CurrentProcedure = null;
            this.ClearProcedures();
        }

        /// <summary>
        /// Read only by GenerateScript, where, outside batch mode, it makes each kept procedure go
        /// through b(true) after generation.
        /// </summary>
        private bool isDirty;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// In GenerateScript, true together with an OS/390 procedure or a Db2V8 connection makes
        /// a(true) run for that procedure.
        /// </summary>
        private bool isLoaded;

        public bool IsLoaded
        {
            get { return isLoaded; }
            set { isLoaded = value; }
        }

        /// <summary>
        /// A null or blank schema makes BuildXml pass true as the second argument of every WriteXml
        /// call.
        /// </summary>
        private string schemaName;

        public string SchemaName
        {
            get { return schemaName; }
            set { schemaName = value; }
        }

        private string procSignature;

        public string ProcSignature
        {
            get { return procSignature; }
            set { procSignature = value; }
        }

        private string dataConnectionXml;

        public string DataConnectionXml
        {
            get { return dataConnectionXml; }
            set { dataConnectionXml = value; }
        }

        private ProjectNode currentProcedure;

        public ProjectNode CurrentProcedure
        {
            get { return currentProcedure; }
            set { currentProcedure = value; }
        }

        private string solutionName;
        public string SolutionName
        {
            get { return solutionName; }
            set { solutionName = value; }
        }

        private string projectName;
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        private string scriptFooter;
        public string ScriptFooter
        {
            get { return scriptFooter; }
            set { scriptFooter = value; }
        }

        private bool hasErrors;
        public bool HasErrors
        {
            get { return hasErrors; }
            set { hasErrors = value; }
        }

        public void ClearProcedures()
        {
            Procedures = null;
        }

        /// <summary>
        /// Database project files (.db2p or .ibmdbp, compared in lower case) keyed by full path;
        /// rebuilt only when Procedures is set to null while a solution is open.
        /// </summary>
        public SortedList MethodClasses
        {
            get { return methodClasses; }
        }

        /// <summary>
        /// The procedure classes of the open solution. Setting null
        /// reloads them from the solution.
        /// </summary>
        public SortedList Procedures
        {
            get { return csProjMethods; }
            set
            {
                // A null value means rescan the solution; any other value becomes the backing list
                // itself, without copying, and SolutionName is left unchanged.
                if (value == null)
                {
                    _DTE dte = IBM.Data.Tools.db2vcmui.nongui.utilities.NameUtilities.a();

                    if (dte == null)
                    {
                        this.SolutionName = null;
                        return;
                    }
                    else
                    {
                        // Without a saved solution file the setter returns before clearing, so
                        // both lists keep whatever they held before.
                        if (dte.Solution == null || dte.Solution.FileName == null || dte.Solution.FileName.Trim().Length == 0)
                        {
                            this.SolutionName = null;
                            return;
                        }
                        else
                        {
                            ArrayList projects = db2vcmui.nongui.ProjectItemHelper.a(dte);
                            this.SolutionName = ((Solution)dte.Solution).FullName;
                            csProjMethods.Clear();
                            methodClasses.Clear();

                            for (int i = 0; i < projects.Count; i++)
                            {
                                Project proj = (Project)projects[i];
                                // A database project is recorded here and still goes through the
                                // code-model checks below, so it can also end up in the procedures
                                // list.
                                if (proj.FullName.ToLower().Trim().EndsWith(".db2p") || proj.FullName.ToLower().Trim().EndsWith(".ibmdbp"))
                                {
                                    methodClasses.Add(proj.FullName, proj);
                                }

                                if (proj.ProjectItems == null || proj.ProjectItems.Count ==0) continue;
                                string progId;
                                if (!db2vcmui.nongui.ProjectItemHelper.a(proj, out progId)) continue;

                                FileCodeModel fcm = null;
                                // Only the first item that yields a code model is used; the
                                // remaining items of the project are not examined.
                                foreach(ProjectItem item in proj.ProjectItems) 
                                { 
                                    Enum languageKind;
                                    fcm = db2vcmui.nongui.ProjectItemHelper.b(item, out languageKind); 
                                    if (fcm != null) break;
                                }
                                if (fcm == null) continue;

                                ProjectNode csproj = new ProjectNode(null, fcm, proj);
                                // The node is marked loaded exactly when it reports at least one
                                // platform version text.
                                if (((ModelNode)csproj).PlatformVersionText.Count == 0)
                                {
                                    csproj.SetLoaded(false);
                                }
                                else
                                {
                                    csproj.SetLoaded(true);
                                }
                                // SortedList.Add throws ArgumentException on a duplicate key, so
                                // two nodes with an equal DataConnection (or two database projects
                                // with the same path above) stop the scan partway, with
                                // SolutionName already set.
                                csProjMethods.Add(((ModelNode)csproj).DataConnection, csproj);
                            }
                        }
                    }
                }
                else
                {
                    csProjMethods = value;
                }
            }
        }

        /// <summary>
        /// Gets the number of DB2 Procedures.
        /// </summary>
        public int ProcedureCount
        {
            get
            {
                int cnt = 0;
                foreach (object key in Procedures.Keys)
                {
                    ProjectNode tmpcsProjMethods = (ProjectNode)Procedures[key];
                    // Applies the same SpecificName filter that BuildXml and GenerateScript use,
                    // but over Procedures rather than a caller's list.
                    if (((ModelNode)tmpcsProjMethods).SpecificName)
                    {
                        cnt++;
                    }
                }
                return cnt;
            }
        }

        /// <summary>
        /// Output is a fragment with two top-level siblings, VS_SOLUTION_NAME and CLR_PROCS, not a
        /// single-rooted document. CLR_PROCS is written only when SolutionName is non-null, and
        /// then CurrentProcedure must be set, since its connection supplies the project file name.
        /// </summary>
        public string BuildXml(SortedList _MethodClasses)
        {
            StringBuilder buildXML = new StringBuilder();
            StringWriter stringWriter = new StringWriter(buildXML);
            XmlTextWriter writer = new XmlTextWriter(stringWriter);

            writer.WriteElementString("VS_SOLUTION_NAME", SolutionName);

            if (SolutionName != null)
            {
                writer.WriteElementString("VS_PROJECT_NAME", ((ModelNode)CurrentProcedure).DataConnection.a().Parent.ContainingProject.FileName);
                writer.WriteStartElement("CLR_PROCS");

                // GetByIndex walks entries in the list's sorted key order, so procedures appear in
                // key order; every value must be a ClrProcedureDefinition or the cast throws
                // InvalidCastException.
                for (int i = 0; i < _MethodClasses.Count; i++)
                {
                    ClrProcedureDefinition tmpMethod = (ClrProcedureDefinition)_MethodClasses.GetByIndex(i);
                    if (!((ModelNode)tmpMethod).SpecificName) continue;

                    XmlTextWriter writer1 = writer;
                    bool flag = (SchemaName == null) || (SchemaName.Trim().Length == 0);

                    tmpMethod.WriteXml(writer1, flag);
                }
                writer.WriteEndElement();
            }
            string strXML = buildXML.ToString();
            writer.Close();
            return strXML;
        }


        /// <summary>
        /// Subscribed by GenerateScript to the generator's event; each call returns a new
        /// IbmDataObject built from the two strings.
        /// </summary>
        public IBM.Data.Tools.BravoZa.IbmDataObject CreateObjectDescriptor(string _ProgIdStr, string _FileCodeModelLanguageKind)
        {
            return new IBM.Data.Tools.BravoZa.IbmDataObject(_ProgIdStr, _FileCodeModelLanguageKind);
        }

        /// <summary>
        /// Returns null when no solution was found. Otherwise the text is r() taken after each kept
        /// procedure plus r() after the closing c(null) and f() calls; two kept procedures outside
        /// batch mode thus give three r() results joined in order. Starting from a null hdr works
        /// because C# concatenates null as an empty string.
        /// </summary>
        public string GenerateScript(SortedList _MethodClasses)
        {
            if (SolutionName == null)
                return null;

            // The generator is handed ProcSignature and the whole Procedures list, not only the
            // caller's list.
            ClrProcedureCodeGen spCodeGen = new ClrProcedureCodeGen();
            ((VSSPCodeGenManager)spCodeGen).a += new VSSPCodeGenManager.a(this.CreateObjectDescriptor);
            ((VSSPCodeGenManager)spCodeGen).a(ProcSignature, Procedures);

            if (!IsBatchMode)
            {
                spCodeGen.a();
                spCodeGen.g();
            }

            string hdr = null;
            
            for (int i = 0; i < _MethodClasses.Count; i++)
            {
                ClrProcedureDefinition tmpMethod = (ClrProcedureDefinition)_MethodClasses.GetByIndex(i);
                if (!((ModelNode)tmpMethod).SpecificName) continue;
                
                spCodeGen.GenerateProcedure(tmpMethod);

                if (!IsBatchMode && IsDirty)
                    spCodeGen.b(true);

                // The region markers are keyed by the procedure's ProcGuid and bracket the output
                // of n().
                spCodeGen.WriteRegionStart(tmpMethod.ProcGuid);
                spCodeGen.n();
                spCodeGen.WriteRegionEnd(tmpMethod.ProcGuid);

                // Batch mode ends here at the first kept procedure; if no entry is kept, batch
                // mode falls through to the trailer calls below.
                if (IsBatchMode)
                    return spCodeGen.r();

                spCodeGen.v();

                if ((tmpMethod.IsOs390 || tmpMethod.DataConnection.Equals(DbPlatformVersion.Db2V8)) && IsLoaded)
                    spCodeGen.a(true);

                hdr = hdr + spCodeGen.r();
            }

            // Runs once after the loop, so the text it adds follows that of every procedure.
            spCodeGen.c(null);
            spCodeGen.f();
            hdr = hdr + spCodeGen.r();
            return hdr;
        }
    }
}

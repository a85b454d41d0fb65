/*
 * Gathers the projects of the Visual Studio solution open in the IDE and turns selected CLR
 * methods into DB2 stored procedure DDL or an XML description. The constructor rebuilds the
 * project lists at once through ListOfAllProjects, which reads the IDE's solution. Callers then
 * pick a CurrentProject and pass a sorted list of method handlers to GetXMLDesc or GetCode. Both
 * skip methods whose IsSelected is false. The flag properties set here (drop, grant, header and
 * trailer file names, RegionOnly, ConnectionXML) shape what those two methods emit.
 */
using IBM.Data.Tools.GUI.Designers.SP;
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using EnvDTE;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.clrsp.nongui
{
    public class CLRSPManager
    {
        [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum CLRElements
        {
            /// <summary>
            /// GetXMLDesc turns these names into XML element names with ToString, so renaming a
            /// member changes the element names it writes.
            /// </summary>
            DB2_CLR_DESC = 0,
            CLR_PROCS = 1,
            CLR_PROC = 2,
            CLR_NAME = 3,
            CLR_CLASS_NAME = 4,
            CLR_MODULE = 5,
            CLR_LANGUAGE = 6,
            DB2_PROCNAME = 7,
            DB2_SPECIFICIC_NAME = 8,
            DB2_SCHEMA_NAME = 9,
            DB2_PROC_COMMENTS = 10,
            VS_SOLUTION_NAME = 11,
            VS_PROJECT_NAME = 12,
            VS_PROJECT_LANGUAGE = 13,
            DB2_PROJECT = 14,
            DB2_EXISTING_PROC = 15,
            DB2_PROJECT_NAME = 16,
            DB2_PROJECT_FOLDER = 17,
            CLR_DOTNET_PROC_SIGNATURE = 18,
            CLR_PARAMETERS = 19,
            DB2_OS_PLATFORM = 20,
            DB2_DBVERSION = 21,
            CLR_DB2_PROC_SIGNATURE = 22,
            DB2_SCRIPT_HEADER = 23,
            DB2_SCRIPT_TRAILER = 24,
            GENERATE_DROP_STATEMENT = 25,
            GENERATE_GRANT_PERM_STATEMENT = 26,
            CLR_PROC_GUID = 27,
            ASSEMBLY_FILE_NAME = 28,
            SQL_USAGE = 29,
            NUM_RESULT_SETS = 30,
            SCRIPT_FILE_EXTENSION = 31,
            STANDALONE_SCRIPT_FILE = 32,
            NEW_DB2_PROJECT = 33


        }

        /// <summary>
        /// Project handlers keyed by their ID; filled only when ListOfAllProjects is set to null.
        /// </summary>
        private SortedList m_listOfAllProjects;
        /// <summary>
        /// Every project whose full path ends with either DB2 project extension, keyed by that
        /// path.
        /// </summary>
        private SortedList m_listOfAllDB2Projects;
        /// <summary>
        /// Left null when no saved solution is open in the IDE.
        /// </summary>
        private String m_currentSolutionName;
        private string m_db2ProjectFolder;
        private string m_db2ProjNameNoFolder;
        private CLRProjectHandler m_currentProject;
        private Boolean m_createNewDB2Project;
        private Boolean m_dropAStmnt;
        private Boolean m_grantPerm;
        private String m_scriptHeaderFileName;
        private String m_scriptTrailerFileName;
        private String m_connectionXMLString;

        /// <summary>
        /// When true, GetCode returns only the GUID-marked procedure header of the first selected
        /// method, with no separator, DDL header, drop, comment, grant or trailer.
        /// </summary>
        public bool RegionOnly;


        public CLRSPManager()
        {

            internalInitialization();
        }

        public bool GenerateDropStmnt
        {
            get
            {
                return m_dropAStmnt;
            }

            set
            {
                m_dropAStmnt = value;
            }
        }

        public bool GenerateGrantPermissionStmnt
        {
            get
            {
                return m_grantPerm;
            }

            set
            {
                m_grantPerm = value;
            }
        }

        /// <summary>
        /// A null or blank value makes GetXMLDesc pass true to each method's GetXML, and any other
        /// value makes it pass false.
        /// </summary>
        public String ConnectionXML
        {
            get
            {
                return m_connectionXMLString;
            }

            set
            {
                m_connectionXMLString = value;
            }
        }

        public String ScriptHeaderFileName
        {
            get
            {
                return m_scriptHeaderFileName;
            }

            set
            {
                m_scriptHeaderFileName = value;
            }
        }

        public String ScriptTrailerFileName
        {
            get
            {
                return m_scriptTrailerFileName;
            }

            set
            {
                m_scriptTrailerFileName = value;
            }
        }

        public CLRProjectHandler CurrentProject
        {
            get
            {
                return m_currentProject;
            }

            set
            {
                m_currentProject = value;
            }

        }

        public String CurrentSolutionName
        {
            get
            {
                return m_currentSolutionName;
            }

            set
            {
                m_currentSolutionName = value;
            }
        }

        public string DB2ProjectNameNoFolder
        {
            get
            {
                return m_db2ProjNameNoFolder;
            }
            set
            {
                m_db2ProjNameNoFolder = value;
            }
        }


        public string DB2ProjectFolder
        {
            get
            {
                return m_db2ProjectFolder;
            }
            set
            {
                m_db2ProjectFolder = value;
            }
        }


        public Boolean CreateNewDB2Project
        {
            get
            {
                return m_createNewDB2Project;
            }
            set
            {
                m_createNewDB2Project = value;
            }
        }

        /// <summary>
        /// Both lists must be created before the refresh, because the rebuild in the
        /// ListOfAllProjects setter clears them rather than creating them.
        /// </summary>
        private  void internalInitialization()
        {
            m_listOfAllProjects = new SortedList();
            m_listOfAllDB2Projects = new SortedList();
            ScriptHeaderFileName = null;
            ScriptTrailerFileName = null;
            CurrentProject = null;


            RefreshAllInternalLists();


        }


        /// <summary>
        /// Setting the property to null is what makes its setter rebuild both lists from the IDE.
        /// </summary>
        public void RefreshAllInternalLists()
        {
            ListOfAllProjects = null;
        }

        public SortedList ListOfAllDB2Projects
        {
            get
            {
                return m_listOfAllDB2Projects;
            }
        }


        public SortedList ListOfAllProjects
        {
            set
            {
                // A null value means rebuild from the IDE. Any other list simply replaces the
                // project list and leaves the DB2 list as it was.
                if (value == null)
                {

                    _DTE dte = IBMVSCodeBridge.GetTheDTEInstanceObject();

                    // With no saved solution the method returns before clearing, so both lists
                    // keep whatever they held before.
                    if ((dte == null) || (dte.Solution == null) || (dte.Solution.FileName == null) || (dte.Solution.FileName.Trim().Length == 0))
                    {
                        CurrentSolutionName = null;
                        return ;
                    }
                    ArrayList listOfProjects = IBMVSCodeBridge.GetTheListOfAllProjects(dte);

                    // The guard above tests FileName, but the stored solution name is FullName.
                    CurrentSolutionName = dte.Solution.FullName;

                    m_listOfAllProjects.Clear();
                    m_listOfAllDB2Projects.Clear();


                    for (int i = 0; i < listOfProjects.Count; i++)
                    {
                        Project prj = (Project)listOfProjects[i];

                        // DB2 projects are recorded before the items check below, so a DB2 project
                        // with no items still appears in the DB2 list. SortedList.Add throws if
                        // the same full path shows up twice.
                        if (prj.FullName.ToLowerInvariant().Trim().EndsWith(Constants.IBM_DB2_PROJ_FILE_EXTENSION) || prj.FullName.ToLowerInvariant().Trim().EndsWith(Constants.IBM_DB2_PROJ_FILE_EXTENSION2))
                        {
                            m_listOfAllDB2Projects.Add(prj.FullName, prj);
                        }


                        if ((prj.ProjectItems == null) || (prj.ProjectItems.Count == 0))
                        {
                            continue;
                        }

                        String projectLanguage = "";

                        // Projects whose language cannot be determined get no handler.
                        if (!IBMVSCodeBridge.DetermineTheUnderlyingProjLanguage(prj, out projectLanguage))
                        {
                            continue;

                        }


                        FileCodeModel fcm = null;

                        // Only the first item that yields a FileCodeModel is used, and that model
                        // stands for the whole project.
                        foreach (ProjectItem itm in prj.ProjectItems)
                        {
                            Enum outdidetype;

                            fcm = IBMVSCodeBridge.GetFileCodeModel(itm,out outdidetype);

                            if (fcm != null)
                                break;
                        }


                        if (fcm != null)
                        {
                            CLRProjectHandler projHndl = new CLRProjectHandler(null, fcm, prj);


                            // A project counts as CLR only if its handler found at least one
                            // child. For example, a handler with zero children is still listed,
                            // with IsCLR false.
                            if (projHndl.Children.Count == 0)
                            {
                                projHndl.IsCLR = false;
                            }
                            else
                            {
                                projHndl.IsCLR = true;
                            }
                            // A second handler with the same ID makes Add throw, which ends the
                            // rebuild part-way through.
                            m_listOfAllProjects.Add(projHndl.ID, projHndl);

                        }



                    }// for ;



                }
                else
                {
                    m_listOfAllProjects = value;
                }

                return;

            }// Set

            get
            {
                return m_listOfAllProjects;
            }


        }// ListOfAllProjects

        /// <summary>
        /// Looks up each key's handler and counts those marked selected. An empty list gives 0.
        /// </summary>
        public int NumSelectedProjects
        {
            get
            {
                int count = 0;

                IEnumerator enumerator = ListOfAllProjects.Keys.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    CLRProjectHandler projHndl = (CLRProjectHandler)ListOfAllProjects[enumerator.Current];

                    if (projHndl.IsSelected)
                    {
                        count++;
                    }

                }

                return count;
            }

        }


        public String GetXMLDesc(SortedList listOfCLRMethods)
        {

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            XmlTextWriter writer = new XmlTextWriter(sw);


            // The solution element is written first in every case. Without a current project it is
            // the only thing returned.
            writer.WriteElementString(CLRElements.VS_SOLUTION_NAME.ToString(), CurrentSolutionName);

            if (CurrentProject == null)
            {
                String xmlDesc = sb.ToString();
                writer.Close();
                return xmlDesc;
            }

            // The project name is reached through the current project's file code model, its
            // parent item and that item's containing project.
            writer.WriteElementString(CLRElements.VS_PROJECT_NAME.ToString(), CurrentProject.FileCodeModelAnalyzer.VSFileCodeModel.Parent.ContainingProject.FileName);

            writer.WriteStartElement(CLRElements.CLR_PROCS.ToString());


            // GetByIndex walks the methods in key order, so the XML follows the sort order of the
            // list.
            for (int i = 0; i < listOfCLRMethods.Count; i++)
            {

                CLRMethodHandler methHndl = (CLRMethodHandler)listOfCLRMethods.GetByIndex(i);

                if (methHndl.IsSelected)
                {
                    if ((ConnectionXML == null) || (ConnectionXML.Trim().Length == 0))
                    {
                        methHndl.GetXML(writer, true);

                    }
                    else
                    {
                        methHndl.GetXML(writer, false);
                    }
                }
            }// for ;

            // Closes the CLR_PROCS element opened before the loop.
            writer.WriteEndElement();

            String xmlDescription = sb.ToString();
            writer.Close();
            return xmlDescription;
        }


        /// <summary>
        /// Hooked into each code generator's ParameterInstanceFactory so the generator can build
        /// parameter objects without creating them itself.
        /// </summary>
        public IBMSPParamObject CreateAParameter(string name, string origin)
        {
            return new IBMSPParamObject(name, origin);
        }

        public String GetCode(SortedList CLRMethods)
        {

            // Without a current project no DDL is produced, and null rather than an empty string
            // is returned.
            if (CurrentProject == null)
            {
                return null;
            }


            //instantiate a CLRCodeGenManager object which has the majority of the SP details
            CLRSPCodeGenManager m_codeGenManager = new CLRSPCodeGenManager();

            // A new generator is built on every call, so no generated text carries over between
            // calls.
            m_codeGenManager.ParameterInstanceFactory += CreateAParameter;
            m_codeGenManager.SetHeaderAndTrailerDDL(ScriptHeaderFileName, ScriptTrailerFileName);

            if (!RegionOnly)
            {
                m_codeGenManager.GenerateSeparatorStatement();
                m_codeGenManager.GenerateSQLDDLHeader();
            }
            // process the rest of the code

            String SPDDL = null;



            for (int i = 0; i < CLRMethods.Count; i++)
            {

                CLRMethodHandler procHndl = (CLRMethodHandler)CLRMethods.GetByIndex(i);

                if (procHndl.IsSelected)
                {
                    // The generator is re-initialised for each selected method before any
                    // statement for that method is generated.
                    m_codeGenManager.Init(procHndl);

                    if (!RegionOnly)
                    {
                        if (GenerateDropStmnt)
                        {
                            m_codeGenManager.GenerateDropProcStatement(true);
                        }

                    }// region only check
                    // The procedure header is wrapped in begin and end markers that carry the
                    // method's GUID.
                    m_codeGenManager.GenerateBeginGUID(procHndl.GUID);
                    m_codeGenManager.GenerateProcHeader();
                    m_codeGenManager.GenerateEndGUID(procHndl.GUID);

                    if (RegionOnly)
                    {
                        // Returns straight from the loop, so later selected methods are ignored.
                        // If no method is selected, the code falls through and returns the trailer
                        // alone.
                        return m_codeGenManager.SPGeneratedCode;
                    }


                    m_codeGenManager.GenerateTheCommentStatement();
                    // Add 'GRANT PERMISSION' after the procedure statements only for OS390
                    if ((procHndl.m_OS390) || (procHndl.DBPlatVersion.Equals(DbPlatformVersion.DB_VERSION_8)))
                    {
                        if (GenerateGrantPermissionStmnt)
                        {
                            m_codeGenManager.GenGrantPermissionStatement(true);
                        }
                    }
                    // SPDDL starts as null. In C#, concatenating null with a string gives that
                    // string, so the first append needs no special case.
                    SPDDL += m_codeGenManager.SPGeneratedCode;

                }// check if isSelected

            }// for

            // Clearing the buffer keeps text already copied into SPDDL from being copied again in
            // the final append, if the trailer step adds to the buffer instead of replacing it.
            m_codeGenManager.SPGeneratedCode = null;

            m_codeGenManager.GenerateSQLDDLTrailer();
            
            SPDDL += m_codeGenManager.SPGeneratedCode;


            return SPDDL;
        }
    }
}

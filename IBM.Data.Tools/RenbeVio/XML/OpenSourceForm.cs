/*
 * Turns an XML source into typed classes that are added to the first project of the open solution.
 * The source can be a registered XML schema read from the database catalog, an XML value read from
 * a table column, or a file on disk. Choosing a connection fills the owner and table lists,
 * choosing an owner lists its registered schemas, and choosing a table lists its XML columns. On
 * OK the source is resolved into selectedXmlSchemaFile and/or selectedXmlFile under a temp folder.
 * runXsdTool then infers a schema if needed, runs xsd.exe, and hands off to addToProject, which
 * copies the files into the project and calls addTestClass to append a filled-in sample template
 * to the generated class.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Common;
using IBM.Data.Tools.GUI.Designers;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Data.Common;
using System.Reflection;
using EnvDTE;
using System.Data;
using System.Xml;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.Xml.XMLGen;
using System.Xml.Schema;
using IBM.Data.Tools.db2vcnui;
using DataExplorerConnectionManager = Microsoft.VisualStudio.Data.DataExplorerConnectionManager;
using DataProviderManager = Microsoft.VisualStudio.Data.DataProviderManager;

namespace RenbeVio.XML
{
    /// <summary>
    /// Holds the whole flow in one form. Many fields are public, so code outside the class can read
    /// or set the combo boxes, the selected paths and UserSelection after the dialog closes.
    /// </summary>
    public class OpenSourceForm : System.Windows.Forms.Form
    {
        public ComboBox cmbXSROwner;
        public Button btnHelp;
        public Button btnDocFromFileBrowseFile;
        /// <summary>
        /// Written by the hierarchy lookup in GetProjectTypeFromItem and in addToProject; each call
        /// overwrites it.
        /// </summary>
        internal IVsHierarchy ppHierarchy = null;
		public ComboBox cmbConn;
		public Button btnNew;
        IVsSolution solution;
        public string colname = "";
        public string tablename = "";
        public ComboBox cmbXSRName;
        /// <summary>
        /// Set by comboBox1_SelectionChangeCommitted from the chosen connection, and null after a
        /// failed attempt. getSchemas, getXSRDataTable and getDataTable show a message and return
        /// early when it is null.
        /// </summary>
        public VSConnection vsConn = null;
        /// <summary>
        /// Holds one unique column of schema names and is rebuilt for each connection. Its unique
        /// constraint is what keeps duplicate owners out of cmbXSROwner.
        /// </summary>
        public DataTable dtOwners = null;
        public ComboBox cmbXMLCol;
        public ComboBox cmbtables;
        private Label lblXMLCol;
        private Label lblTbl;
        /// <summary>
        /// Tables of the current connection, with the schema in column 0 and the table name in
        /// column 1. Row i matches item i of cmbtables, and cmbtables_SelectionChangeCommitted and
        /// getXMLFromColumn rely on that when they index rows by SelectedIndex.
        /// </summary>
        public DataTable dtTables = null;
        /// <summary>
        /// When null, GetProjectTypeFromItem returns "CS" and addToProject does nothing. runXsdTool
        /// falls back to version "9.0" if reading its Version throws.
        /// </summary>
        public _DTE DesignTimeEnvironment;
        object automationObject;
        /// <summary>
        /// Path of the schema that drives class generation. Empty means none yet, and in that case
        /// runXsdTool infers one from selectedXmlFile.
        /// </summary>
        public string selectedXmlSchemaFile = "";
        /// <summary>
        /// Path of the XML document. It is set from a chosen .xml file, from a sample generated
        /// from a schema, or from a column value saved to the temp folder.
        /// </summary>
        public string selectedXmlFile = "";
        /// <summary>
        /// Path of the class file that xsd.exe is expected to produce, derived in runXsdTool.
        /// addToProject may redirect it to the copy in the temp folder.
        /// </summary>
        public string generatedClass = "";
        /// <summary>
        /// Hidden box that starts with the sample template used for non-VB projects. addTestClass
        /// overwrites its text with the generated class plus the filled-in sample, so the template
        /// is intact only for the first call.
        /// </summary>
        public RichTextBox rtsample;
        /// <summary>
        /// Hidden box holding the sample template for VB projects; addTestClass copies it into
        /// rtsample when the project type is VB.
        /// </summary>
        public RichTextBox vbrt;
        private OpenFileDialog openXmlFile;
        private System.ComponentModel.IContainer components;
        private TextBox txtColName;
        private Label lblConn;
        private GroupBox groupBoxXMLSrc;
        public RadioButton rbtnUseRegXSR;
        private Label lblOwner;
        private Label lblXMLSchemaName;
        public RadioButton rbtnUseDocInCol;
        public RadioButton rbtnUseDocFromFile;
        public TextBox txtFileName;
        private Button btnFileSelect;
        private Button btnCancel;
        public Button btnOk;
        /// <summary>
        /// Working folder for every generated file: inferred and downloaded schemas, samples,
        /// column documents and xsd.exe output. Field initializers run before the constructor body,
        /// so the path is ready when the constructor creates the folder.
        /// </summary>
        private string XSDDIR = Path.Combine(GetTempDir(), "VSNETTEMPDIR");
        /// <summary>
        /// The same folder with a trailing separator, so file paths can be built by plain
        /// concatenation, e.g. XSDDIR2 + "orders.xsd".
        /// </summary>
        private string XSDDIR2 = Path.Combine(GetTempDir(), "VSNETTEMPDIR") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Builds the controls, replaces their texts and accessibility names with loaded strings,
        /// and makes sure the temp folder exists.
        /// </summary>
        public OpenSourceForm()
        {
            InitializeComponent();
            this.UserSelection = new _userSelection();
            this.txtFileName.ReadOnly = true;
            // The schema name and owner lists stay disabled until the registered-schema option is
            // chosen.
            this.cmbXSRName.Enabled = false;
            this.cmbXSROwner.Enabled = false;
            // Tag starts as an empty string, so btnOk_Click can call ToString on it even if no
            // schema name was ever stored there.
            this.cmbXSROwner.Tag = "";
            this.lblConn.Text = CNLS.loadString("PROFILER3");
            this.lblConn.AccessibleName =CNLS.loadString("PROFILER3"); 
            this.lblConn.AccessibleDescription =CNLS.loadString("PROFILER3"); 
            this.lblConn.UseMnemonic = true;

            this.cmbConn.AccessibleName = CNLS.loadString("PROFILER3"); 
            this.cmbConn.AccessibleDescription = CNLS.loadString("PROFILER3"); 
           
            this.groupBoxXMLSrc.Text = CNLS.loadString("XML_SRC");
            this.rbtnUseDocFromFile.Text= CNLS.loadString("USE_DOC_FROM_FILE"); 
            rbtnUseDocFromFile.UseMnemonic = true;
            this.lblOwner.Text = CNLS.loadString("XLIQ12"); 
            lblOwner.UseMnemonic = true;
            this.lblOwner.AccessibleName = CNLS.loadString("XLIQ12"); 
            this.lblOwner.AccessibleDescription = CNLS.loadString("XLIQ12"); 
            this.cmbXSROwner.AccessibleName = CNLS.loadString("XLIQ12"); 
            this.cmbXSROwner.AccessibleDescription = CNLS.loadString("XLIQ12"); 
            this.lblXMLSchemaName.Text = CNLS.loadString("XSR_NAME");
            this.lblXMLSchemaName.AccessibleName = CNLS.loadString("XSR_NAME"); 
            this.lblXMLSchemaName.AccessibleDescription = CNLS.loadString("XSR_NAME"); 
            this.lblXMLSchemaName.UseMnemonic = true;
            this.cmbXSRName.AccessibleName = CNLS.loadString("XSR_NAME"); 
            this.cmbXSRName.AccessibleDescription = CNLS.loadString("XSR_NAME"); 
            this.txtFileName.AccessibleName= CNLS.loadString("USE_DOC_FROM_FILE"); 
            this.txtFileName.AccessibleDescription = CNLS.loadString("USE_DOC_FROM_FILE"); 
            this.lblTbl.AccessibleName = CNLS.loadString("XLIQ10"); 
            this.lblTbl.AccessibleDescription = CNLS.loadString("XLIQ10"); 
            lblTbl.UseMnemonic = true;
            this.cmbtables.AccessibleName = CNLS.loadString("XLIQ10"); 
            this.cmbtables.AccessibleDescription = CNLS.loadString("XLIQ10"); 


            this.lblXMLCol.AccessibleName = CNLS.loadString("XLIQ11"); 
            this.lblXMLCol.AccessibleDescription =  CNLS.loadString("XLIQ11"); 
            lblXMLCol.UseMnemonic = true;
            this.cmbXMLCol.AccessibleName = CNLS.loadString("XLIQ11"); 
            this.cmbXMLCol.AccessibleDescription = CNLS.loadString("XLIQ11"); 
            this.rbtnUseDocInCol.Text= CNLS.loadString("USE_COL_SRC"); 
            this.rbtnUseRegXSR.Text= CNLS.loadString("XML_SRC_MSG2");
            this.btnOk.Text =CNLS.loadString("OK_BUTTON");
            this.btnCancel.Text =CNLS.loadString("CANCEL_BUTTON");
            this.btnHelp.Text =CNLS.loadString("HELP_BUTTON");
            
            // If the folder cannot be created, the empty catch lets the dialog open anyway, and
            // later writes into the folder fail where they are attempted.
            try
            {
                if (!Directory.Exists(XSDDIR))
                {
                    Directory.CreateDirectory(XSDDIR);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns "CS" or "VB". runXsdTool passes the value to xsd.exe as the language and also
        /// uses it as the generated file's extension. The method scans the children of each
        /// top-level item of the first project: a name containing ".vb" returns "VB" at once, while
        /// ".cs" only ends the inner loop. For example, "Form1.cs" in one folder and "Module1.vb"
        /// in a later folder still give "VB". A missing environment or a failed lookup leaves "CS".
        /// </summary>
        private string GetProjectTypeFromItem()
        {
            string type="CS";
            if (DesignTimeEnvironment == null)
            {
                return type;
            };

            solution = IBMDesFMPkg.Instance.GetService<IVsSolution>();
            Guid rguidProjectID = Guid.Empty;
            if (solution != null)
            {
                Guid.NewGuid();
            }
            int result = -1;

            // Looks up the hierarchy for an empty project GUID; the file scan below runs only if
            // this returns S_OK together with a hierarchy.
            result = solution.GetProjectOfGuid(ref rguidProjectID, out ppHierarchy);
            if (ppHierarchy != null & result == VSConstants.S_OK)
            {
                // Only the presence of an automation object is checked; the project itself is
                // taken from the DTE instance below.
                ppHierarchy.GetProperty((uint)VSConstants.VSITEMID.Selection, (int)__VSHPROPID.VSHPROPID_ExtObject, out automationObject);
                if (automationObject != null)
                {
                    _DTE dteObject = VSServiceProvider.DteInst as _DTE;
                    Projects projCollection = (Projects)dteObject.Solution.Projects;
                    // EnvDTE collections are 1-based, so Item(1) is the first project in the
                    // solution.
                    EnvDTE.Project project = projCollection.Item(1);
                    ProjectItems projItms = project.ProjectItems;
                    foreach (ProjectItem projItm in projItms)
                    {
                        foreach (ProjectItem projItmf in projItm.ProjectItems)
                        {
                             // IndexOf finds the text anywhere in the name, not only at its end.
                             int i = projItmf.Name.IndexOf(".cs");
                             if (i != -1)
                             {
                                 type = "CS";
                                 break;
                             }
                            i = projItmf.Name.IndexOf(".vb");
                            if (i != -1)
                            {
                                type = "VB";
                                return type;
                            }
                        }
                    }
                }

            }

            return type;
        }

        /// <summary>
        /// Copies the generated files into a fixed folder of the first project and adds them as
        /// project items. These are the XML document (also copied to bin\Debug), the schema with
        /// each document it depends on, and the generated class after addTestClass has appended the
        /// sample code. Each copy and add sits in its own empty catch, so one failure does not stop
        /// the rest and nothing is reported. The method ends by saving the project.
        /// </summary>
        private void addToProject()
        {
            if (DesignTimeEnvironment == null)
            {
                return;
            };
            solution = IBMDesFMPkg.Instance.GetService<IVsSolution>();
            Guid rguidProjectID = Guid.Empty;
            if (solution != null)
            {
                Guid.NewGuid();
            }
            int result = -1;

            // Same hierarchy lookup as in GetProjectTypeFromItem; without S_OK and a hierarchy,
            // nothing is copied.
            result = solution.GetProjectOfGuid(ref rguidProjectID, out ppHierarchy);
            if (ppHierarchy != null & result == VSConstants.S_OK)
            {
                ppHierarchy.GetProperty((uint)VSConstants.VSITEMID.Selection, (int)__VSHPROPID.VSHPROPID_ExtObject, out automationObject);
                if (automationObject != null)
                {
                    _DTE dteObject = VSServiceProvider.DteInst as _DTE;
                    Projects projCollection = (Projects)dteObject.Solution.Projects;
                    EnvDTE.Project project = projCollection.Item(1);
                    ProjectItems projItms = project.ProjectItems;
                    // A failure to add the folder is absorbed, and the copies below still write to
                    // the folder path on disk.
                    try
                    {
                        projItms.AddFolder("IBM XLinq", "");
                    }
                    catch
                    {

                    }
                    // Rebuilds the project's directory from its full file name.
                    // "C:\src\App\App.csproj" splits into four parts; the last is dropped, giving
                    // "C:\src\App\" with the trailing backslash the paths below depend on.
                    char[] splitTag = { '\\' };
                    string[] projpaths = project.FullName.Split(splitTag);
                    string projpath = "";
                    string releasepath = "";
                    for (int p = 0; p < projpaths.Length-1; p++)
                    {
                        projpath = projpath + projpaths[p] + "\\";
                    }
                    // Only the Debug output folder gets the XML copy, as a plain file copy with no
                    // project item, e.g. "C:\src\App\bin\Debug".
                    releasepath =projpath+"bin\\Debug";
                    
                    if (File.Exists(this.selectedXmlFile))
                    {
                        FileInfo finfo = new FileInfo(selectedXmlFile);
                        try
                        {
                            // File.Copy without overwrite throws if the target exists. The add is
                            // in the same try, so an existing file is neither replaced nor added
                            // again.
                            File.Copy(this.selectedXmlFile, projpath + "IBM XLinq\\" + finfo.Name);
                            projItms.AddFromFile(projpath + "IBM XLinq\\" + finfo.Name);
                        }
                        catch
                        {
                        }
                        try
                        {
                            File.Copy(this.selectedXmlFile, releasepath  + "\\" + finfo.Name);
                        }
                        catch
                        {
                        }
                    }
                    if (File.Exists(this.selectedXmlSchemaFile))
                    {
                        FileInfo finfo;
                        try
                        {
                            finfo = new FileInfo(this.selectedXmlSchemaFile);
                            File.Copy(this.selectedXmlSchemaFile, projpath + "IBM XLinq\\" + finfo.Name);
                            projItms.AddFromFile(projpath + "IBM XLinq\\" + finfo.Name);
                        }
                        catch
                        {


                        }
                        // Dependent documents are read as full paths from column 1 of each
                        // returned row, and each is copied and added like the schema. A null table
                        // skips this step.
                        DataTable t = IBM.Data.Tools.db2vcmui.gui.XMLPatternGen.DependentDocument(selectedXmlSchemaFile);
                        
                        if (t != null)
                        {
                            for (int i = 0; i < t.Rows.Count; i++)
                            {
                                string fpath = t.Rows[i][1].ToString();
                                try
                                {
                                    FileInfo f = new FileInfo(fpath);
                                    File.Copy(fpath, projpath + "IBM XLinq\\" + f.Name);
                                    projItms.AddFromFile(projpath + "IBM XLinq\\" + f.Name);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    // When the class is at the derived path, addTestClass rewrites it in place
                    // first, so the copy made below already contains the sample.
                    if (File.Exists(this.generatedClass))
                    {
                        FileInfo finfo = new FileInfo(this.generatedClass);
                        try
                        {
                            this.addTestClass();
                        }
                        catch
                        {
                        }

                        try
                        {
                            File.Copy(this.generatedClass, projpath + "IBM XLinq\\" + finfo.Name);
                            projItms.AddFromFile(projpath + "IBM XLinq\\" + finfo.Name);

                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        // Otherwise the class is looked for by file name in the temp folder.
                        // generatedClass is changed to that path, so addTestClass compiles and
                        // edits the temp copy.
                        FileInfo finfo=new FileInfo(this.generatedClass);
                        generatedClass = XSDDIR2 + finfo.Name;
                        if (File.Exists(generatedClass))
                        {
                            try
                            {
                                this.addTestClass();
                            }
                            catch
                            {
                            }
                            try
                            {
                                File.Copy(this.generatedClass, projpath + "IBM XLinq\\" + finfo.Name);
                                projItms.AddFromFile(projpath + "IBM XLinq\\" + finfo.Name);


                            }
                            catch
                            {

                            }
                        }
                    }
                    // Saves the project to its own file so the new folder and items are kept; a
                    // failure here is ignored.
                    try
                    {
                         project.Save(project.FullName);
                    }
                    catch
                    {
                    }
                }

            }
        }

        /// <summary>
        /// Compiles the generated class file in memory and uses reflection to find a type and a
        /// simple-valued property. It fills the sample template with those names and the XML file
        /// name, then writes the class back to disk with extra imports and the sample appended.
        /// rtsample serves as its scratch buffer, and generatedClass is edited in place. A compile
        /// or reflection failure throws before the file is saved, leaving it unchanged for
        /// addToProject to copy.
        /// </summary>
        public void addTestClass()
        {
            string fsample;
            // The template text starts from rtsample; for VB it is replaced below by vbrt's text.
            fsample = this.rtsample.Text;
            string projtype=null;
            try{
            // If the project type cannot be read, "CSharp" is used; it is not "VB", so every C#
            // branch below is taken.
            projtype = this.GetProjectTypeFromItem();
            }catch
            {
                projtype="CSharp";
            }

            CodeDomProvider pro =null;


            // The project type selects the template, the CodeDom provider, the type position and
            // the import lines.
            if (projtype.ToUpperInvariant() == "VB")
            {
                this.rtsample.Text = this.vbrt.Text;
                fsample = this.rtsample.Text;
                pro = new Microsoft.VisualBasic.VBCodeProvider();
                this.rtsample.Text = this.vbrt.Text;

            }
            else
            {
                pro = new Microsoft.CSharp.CSharpCodeProvider();
            }
            pro.CreateCompiler();
            System.CodeDom.Compiler.CompilerParameters compilerParams =
                new System.CodeDom.Compiler.CompilerParameters();

            // Builds a library in memory without debug information, referencing only mscorlib,
            // System and System.Xml.
            compilerParams.CompilerOptions = "/target:library /optimize";
            compilerParams.GenerateExecutable = false;
            compilerParams.GenerateInMemory = true;
            compilerParams.IncludeDebugInformation = false;
            compilerParams.ReferencedAssemblies.Add("mscorlib.dll");
            compilerParams.ReferencedAssemblies.Add("System.dll");
            compilerParams.ReferencedAssemblies.Add("System.Xml.dll");

            // CompiledAssembly is read without checking results.Errors. If the generated file does
            // not compile, an exception surfaces from this method, which both branches of
            // addToProject catch.
            System.CodeDom.Compiler.CompilerResults results =
                pro.CompileAssemblyFromFile(compilerParams, new string[] { generatedClass });

            Assembly ab = results.CompiledAssembly;
            string tname="";
            // The class is picked by its position in the assembly's type list, with a different
            // position for VB. If the list is shorter than that, GetValue throws and the caller's
            // catch leaves the file as it was.
            if (projtype.ToUpperInvariant() == "VB")
            {
                tname = ab.GetTypes().GetValue(5).ToString();
            }
            else
            {
                tname = ab.GetTypes().GetValue(0).ToString();
            }
            // The method list includes property getters named get_X and inherited methods such as
            // ToString. ToString returns System.String and so also passes the simple-type test
            // below.
            MethodInfo[] mi = ab.GetType(tname).GetMethods();
            string p = "";
            string p1="";
            bool bool1 = false;
            // First pass: find a method returning an array of another type in this assembly.
            // Within that element type, take the first method whose return type name contains
            // string, int, dec, float or long. Example: get_item returning ordersItem[], and
            // ordersItem.get_name returning System.String, give tname "ordersItem", p1 "item" and
            // p "name", and both loops stop.
            for (int i = 0; i < mi.Length && bool1 != true; i++)
            {
                MethodInfo mf = mi.GetValue(i) as MethodInfo;
                string mfr = mf.ReturnType.ToString();
                if (mfr.IndexOf("[]") > -1 && ab.GetType(mfr.Replace("[]", "")) != null)
                {
                    tname = mfr.Replace("[]", "");
                    p1 = mf.Name.Replace("Field","");
                    p1 = mf.Name.Replace("get_", "");
                    MethodInfo[] mim = ab.GetType(tname).GetMethods();
                    for (int j = 0; j < mim.Length; j++)
                    {
                        MethodInfo mfm = mim.GetValue(j) as MethodInfo;
                        string mfrm = mfm.ReturnType.ToString();
                        if ((mfrm.ToLowerInvariant().IndexOf("string") > -1) || (mfrm.ToLowerInvariant().IndexOf("int") > -1) ||
                            (mfrm.ToLowerInvariant().IndexOf("dec") > -1) || (mfrm.ToLowerInvariant().IndexOf("float") > -1) ||
                            (mfrm.ToLowerInvariant().IndexOf("long") > -1))
                        {
                            p = mfm.Name;
                            // A leading get_ is cut so that p holds the property name, e.g.
                            // "get_name" becomes "name"; a name without the prefix is kept whole.
                            int k = p.IndexOf("get_");
                            if (k == 0)
                            {
                                k = 4;
                                p = p.Substring(k, p.Length - k);
                            }
                            bool1 = true;
                            break;
                        }
                    }
                }
            }
            // Fallback when no array property matched: take the first simple-typed method of the
            // top type itself. tname is left unchanged and bool1 stays false, which selects the
            // child-element rewriting below.
            if (!bool1)
            {
                for (int i = 0; i < mi.Length; i++)
                {
                    MethodInfo mf = mi.GetValue(i) as MethodInfo;
                    string mfr = mf.ReturnType.ToString();
                    if ((mfr.ToLowerInvariant().IndexOf("string") > -1) || (mfr.ToLowerInvariant().IndexOf("int") > -1) ||
                        (mfr.ToLowerInvariant().IndexOf("dec") > -1) || (mfr.ToLowerInvariant().IndexOf("float") > -1) ||
                        (mfr.ToLowerInvariant().IndexOf("long") > -1))
                    {
                        p = mf.Name;
                        int k = p.IndexOf("get_");
                        if (k == 0)
                        {
                            k = 4;
                            p = p.Substring(k, p.Length - k);
                        }
                        bool1 = false;
                        break;
                    }
                }
            }

            // FileInfo only parses the path here; the XML file's name, e.g. "orders.xml", replaces
            // the template's placeholder file name.
            FileInfo fx = new FileInfo(this.selectedXmlFile);

            fsample = fsample.Replace("SUPPLIER.xml", fx.Name);
            // Without an array property, p1 is empty and falls back to the type name.
            if (p1.Trim().Length == 0)
            {
                p1 = tname;
            }
            // Placeholder tokens in the template are replaced with the discovered names; both the
            // "<name>" and "< name>" spellings become p.
            fsample = fsample.Replace("IBMExtensionDefinition", tname);
            fsample = fsample.Replace("<name>", p);
            fsample = fsample.Replace("< name>", p);
            // When no element type was found, the template's descendant lookup becomes a walk over
            // child elements, and .Value reads become ToString(). Otherwise %DES% becomes the
            // array property name.
            if (!bool1)
            {
                fsample = fsample.Replace("Descendants(\"%DES%\")", "Elements()");
                fsample = fsample.Replace("Element(", "Elements(");
                fsample = fsample.Replace(").Value", ").ToString()");
            }
            else
            {
                fsample = fsample.Replace("%DES%", p1);
            }
            // Gives the sample's test class a per-type name, e.g. "TestordersItemXLinq".
            fsample = fsample.Replace("TestXLinq", "Test" + tname + "XLinq");

            // rtsample is reloaded with the generated class, receives the extra imports and the
            // filled sample, and is saved back over the same file.
            this.rtsample.LoadFile(generatedClass, RichTextBoxStreamType.PlainText);
            string rg = "";
            if (projtype == "VB")
            {

                rg = "Imports System.Xml.Serialization\n";
                rg += "Imports System.Collections.Specialized\n";
                rg += "Imports System.Reflection\n";
                rg += "Imports System.Linq\n";
                rg += "Imports System.Xml.Linq\n";
                rg += "Imports System.IO\n";
                rg += "Imports System.Globalization\n";
                // Replace inserts the extra import lines wherever the generated file's
                // serialization import appears. If that line is absent, no imports are added, but
                // the sample is still appended.
                this.rtsample.Text = this.rtsample.Text.Replace("Imports System.Xml.Serialization", rg);
            }
            else
            {
                rg = "using System.Xml.Serialization;\n";
                rg += "using System.Linq;\n";
                rg += "using System.Collections.Generic;\n";
                rg += "using System.ComponentModel;\n";
                rg += "using System.Data;\n";
                this.rtsample.Text = this.rtsample.Text.Replace("using System.Xml.Serialization;", rg);
            }
            // The sample is appended after the class text, so the saved file holds both.
            this.rtsample.Text = this.rtsample.Text+ fsample;
            this.rtsample.SaveFile(generatedClass, RichTextBoxStreamType.PlainText);
            // Pumps pending UI messages, then blocks the UI thread for four seconds before
            // returning to addToProject, which copies the file next.
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(4000);

        }

        /// <summary>
        /// Locates xsd.exe for the running Visual Studio version and infers a schema from the XML
        /// document when none is selected. It then checks that the schema compiles, generates
        /// classes from it in the temp folder, and hands off to addToProject. Any version other
        /// than 8.0, 9.0 or 10.0 ends the method with nothing generated.
        /// </summary>
        private void runXsdTool()
        {
            string strDTEVer = null;
            // If Version cannot be read, for example with no environment set, version 9.0 is
            // assumed.
            try
            {
                strDTEVer = DesignTimeEnvironment.Version;
            }
            catch
            {
                strDTEVer = "9.0";
            }
            string installDirectory = null;
            string toolpath = null;
            if (strDTEVer == null)
            {
                return;
            }
            else
            {
                string strInstallDir;

                if (strDTEVer == "9.0")
                {
                    // For 9.0 the tool path is fixed under the 32-bit Program Files folder
                    // returned by ProgramFilesx86.
                    toolpath = ProgramFilesx86()  +"\\Microsoft SDKs\\Windows\\v6.0A\\bin\\xsd.exe" ;
                }
                else if (strDTEVer == "8.0")
                {
                    // For 8.0 the path comes from the registry InstallDir value.
                    // "C:\VS\Common7\IDE\" loses its trailing backslash and its Common7\IDE part
                    // to become "C:\VS", giving "C:\VS\SDK\v2.0\Bin\xsd.exe".
                    strInstallDir = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\8.0", "InstallDir", "");
                    // GetValue returns null when the key is absent; that case is treated as an
                    // empty install folder.
                    if (strInstallDir == null) strInstallDir = "";
                    strInstallDir = strInstallDir.Trim();

                    if (strInstallDir.EndsWith("\\"))
                        strInstallDir = strInstallDir.Substring(0, strInstallDir.Length - 1);

                    strInstallDir = strInstallDir.Replace("\\Common7\\IDE", "");
                    installDirectory = strInstallDir;
                    toolpath = installDirectory + "\\SDK\\v2.0\\Bin\\xsd.exe";
                }
                else if (strDTEVer == "10.0")
                {
                    // Same derivation as for 8.0, with the 10.0 key and the v3.5 SDK folder.
                    strInstallDir = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\VisualStudio\\10.0", "InstallDir", "");
                    if (strInstallDir == null) strInstallDir = "";
                    strInstallDir = strInstallDir.Trim();

                    if (strInstallDir.EndsWith("\\"))
                        strInstallDir = strInstallDir.Substring(0, strInstallDir.Length - 1);

                    strInstallDir = strInstallDir.Replace("\\Common7\\IDE", "");
                    installDirectory = strInstallDir;
                    toolpath = installDirectory + "\\SDK\\v3.5\\Bin\\xsd.exe";
                }
                else
                {
                    return;
                }
            }
   
           
            // With no schema selected, a schema is first inferred from the XML file.
            if (selectedXmlSchemaFile == "")
            {
             // The output directory is quoted and given without its trailing separator (XSDDIR),
             // which would escape the closing quote; later paths are built on XSDDIR2, which
             // ends with the separator.
             this.RunProcess(toolpath, "\"" + selectedXmlFile + "\" /outputdir:\"" + this.XSDDIR + "\"", true);
             FileInfo f = new FileInfo(selectedXmlFile);
             string s = f.Name;
             s = XSDDIR2 + s;
             // The inferred schema path is derived from the XML file name, e.g.
             // "C:\data\orders.xml" gives XSDDIR2 + "orders.xsd". Replace changes every ".xml" in
             // the name, not only the extension.
             selectedXmlSchemaFile = s.Replace(".xml", ".xsd");
            }

            // A schema that does not read or compile is reported, and nothing is added to the
            // project.
            try
            {
                using (XmlTextReader reader = new XmlTextReader(selectedXmlSchemaFile))
                {
                    // With XmlResolver null, the reader resolves no external resources while the
                    // schema is read.
                    reader.XmlResolver = null;
                    XmlSchemaSet schemas = new XmlSchemaSet();
                    schemas.Add(XmlSchema.Read(reader, null));
                    schemas.Compile();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in Schema - " + e.Message, "XML Schema Error");
                return;
            }

            // The project type picks both the /language value and the file extension used to
            // derive generatedClass below.
            string projtype = this.GetProjectTypeFromItem();
            this.RunProcess(toolpath, "\"" + selectedXmlSchemaFile + "\" /classes /language:"+ projtype + " /outputdir:\"" + this.XSDDIR + "\"", true);
            // The class file name is derived rather than read from the tool's output. For example,
            // VSNETTEMPDIR/orders.xsd with projtype "CS" gives VSNETTEMPDIR/orders.cs. If
            // the tool names its output differently, the File.Exists checks in addToProject are
            // false and no class is added.
            this.generatedClass =  selectedXmlSchemaFile.Replace(".xsd", "."+projtype.ToLowerInvariant());
            // Runs even if xsd.exe produced nothing; addToProject then finds no class file and
            // adds only the XML and the schema.
            this.addToProject();
        }

        /// <summary>
        /// Starts a tool hidden, without the shell, in the temp folder, and reads all of its
        /// standard output before waiting for it to exit. Reading first keeps a tool with large
        /// output from blocking on a full pipe. Non-blank output goes to the output window when
        /// showmsg is true. A tool that cannot start, and any other exception, is swallowed, so
        /// callers learn of a failure only through missing files.
        /// </summary>
        private void RunProcess(string executableName, string arguments, bool showmsg)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo procInfo = new ProcessStartInfo();
                string filename;            
                
                filename = executableName;       
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                procInfo.FileName = filename;
                procInfo.Arguments = arguments;
                procInfo.CreateNoWindow = true;
                procInfo.RedirectStandardOutput =true;
                procInfo.WorkingDirectory = this.XSDDIR;
                procInfo.WindowStyle = ProcessWindowStyle.Hidden;
                System.Diagnostics.Process p;
                p = System.Diagnostics.Process.Start(procInfo);
                // ReadToEnd returns once the tool closes its output stream.
                string verbose = p.StandardOutput.ReadToEnd() ?? "";
                if (showmsg)
                {
                   if (verbose.Trim().Length > 0)
                    VSServiceProvider.OutputManagerInst.AddMessage(verbose + "\n");
                }
               Console.ReadLine();
               p.WaitForExit();
            }
            catch{
            }
        }
        /// <summary>
        /// Fills the connection list with the DB2 and Informix connections known to Server Explorer
        /// and leaves nothing selected. It runs when the form loads; RefreshConnectionList, by
        /// contrast, also opens the first connection.
        /// </summary>
        private void refreshConnectionList()
        {
            
            cmbConn.Items.Clear();
            DataExplorerConnectionManager connMgr = IBMDesFMPkg.Instance.GetService<DataExplorerConnectionManager>();
            DataProviderManager localManager = IBMDesFMPkg.Instance.GetService<DataProviderManager>();
            string[] providerSQLId = new string[] { "IBM.Data.DB2", "IBM.Data.Informix" };
            List<string> listOfConnNames = null;
            // When the helper reports failure, the list stays empty.
            if (MVSDataHelpers.GetAllConnectionNames(connMgr,  localManager, providerSQLId, out listOfConnNames))
            {
                foreach (string connName in listOfConnNames)
                {
                    cmbConn.Items.Add(connName);
                }

            }

            try
            {
                cmbConn.SelectedIndex = -1;
            }
            catch
            { }

        }
        /// <summary>
        /// Shows "table.column", e.g. "ORDERS.DOC", in a text box that InitializeComponent makes
        /// invisible.
        /// </summary>
        public void Init(string tableName, string colName, string filename)
        {
            txtColName.Text = tableName + "." + colName;
        }
        /// <summary>
        /// Disposes the designer's component container along with the form when disposing
        /// explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            { components.Dispose(); }
            
            base.Dispose(disposing);
        }
        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. ab'c becomes
        /// ab''c; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Turns the connection's folder filter for XML schemas into an extra predicate on the
        /// given column. It takes column 2 of the first filter row whose column 1 equals
        /// "XmlSchemas", formats it, and emits a prefix match. For example, a formatted value PO on
        /// SYSIBM.XSROBJECTS.XSROBJECTNAME gives " AND (SYSIBM.XSROBJECTS.XSROBJECTNAME LIKE
        /// 'PO%')". No filter info, no matching row or a blank value gives an empty string.
        /// </summary>
        private string buildNameFiler(VSConnection vsConnection, string filterCrt)
        {
            string sqlClause="";
            string x = "";
            if  (vsConnection.ConnFilterInfo == null)
            {
                return "";
            }
            foreach (DataRow folderOption in vsConnection.ConnFilterInfo.FolderOptions.Tables[0].Rows)
            {
                if (string.Compare(folderOption[1].ToString(), "XmlSchemas") == 0)
                {
                    x = SQLIdentifierFormatter.FormatModelIdentifier(folderOption[2].ToString());
                    break;
                }

            }
            if (x.Trim().Length > 0)
            {

                sqlClause += " AND (" +  filterCrt + " LIKE '" + EscapeSqlLiteral(x) + "%')";
            }
            return sqlClause;
        }
        /// <summary>
        /// Builds a prefix filter on the given column from the connection's schema filter, with one
        /// LIKE per name joined by OR. Split with an empty separator array splits on white space,
        /// and the empty pieces from repeated blanks are skipped. Example: "ADMIN  SALES" gives
        /// "AND (col LIKE 'ADMIN%' OR col LIKE 'SALES%')", with the trailing " OR " removed as the
        /// last four characters. A null or blank filter returns an empty string.
        /// </summary>
        private string buildFilter(VSConnection vsConnection,string filterCrt)
        {
            if (vsConnection.ConnFilterInfo == null || vsConnection.ConnFilterInfo.SchemaFilter == null)
                return "";

            if (vsConnection.ConnFilterInfo.SchemaFilter.Trim().Length == 0)
                return "";
            object[] sqlIDsFromUserFilter = vsConnection.ConnFilterInfo.SchemaFilter.Split(new char[0]);

            if (sqlIDsFromUserFilter == null)
                return "";
            string userFilterComponent = "";
            string userFilterPredicate = "";
            userFilterComponent = "AND (";
            userFilterPredicate = "";
            for (int inx = 0; inx < sqlIDsFromUserFilter.Length; inx++)
            {
                if (sqlIDsFromUserFilter[inx].ToString().Length > 0)
                {
                    userFilterPredicate += filterCrt + " LIKE '" +
                        EscapeSqlLiteral(sqlIDsFromUserFilter[inx].ToString()) + "%' OR ";
                }
            }

            if (userFilterComponent.Trim().Length > 0)
            {
                userFilterPredicate = userFilterPredicate.Substring(0, userFilterPredicate.Length - 4);
                userFilterComponent += userFilterPredicate + ")";
            }
            return userFilterComponent;
        }
        /// <summary>
        /// Fills the XSR name list with the registered schemas of the current connection, using one
        /// catalog query per platform. OS390 and AS400 read their XSROBJECTS catalogs joined
        /// through the hierarchy table and apply the connection's name and schema filters instead
        /// of schemaname. Other platforms filter SYSXSROBJECTS by schemaname and by fixed status
        /// and type codes. Query errors are shown.
        /// </summary>
        private void getSchemas(string schemaname)
        {
            DataTable dt = null;
            // The list is cleared first, so a failed or empty query leaves it empty rather than
            // stale.
            this.cmbXSRName.Items.Clear();
            this.cmbXSRName.Text = "";

            if (this.vsConn == null)
            {
                MessageBox.Show("Connection is null");
                return;
            }

            bool iSZOS = false;
            bool iSAS400 = false;
            
            try
            {
                string qryStr = "";
                // The platform name is compared upper-cased, so "os390" also selects this branch.
                if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                {
                    iSZOS = true;
                    qryStr = "SELECT SYSIBM.XSROBJECTS.XSROBJECTID as SqlIdentifier ,SYSIBM.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,SYSIBM.XSROBJECTS.STATUS as Status  ";
                    qryStr += " FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS ";
                    qryStr += " WHERE SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                    qryStr += " SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND ";
                    qryStr += " (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                    qryStr += buildNameFiler(vsConn, "SYSIBM.XSROBJECTS.XSROBJECTNAME");
                    qryStr += buildFilter(vsConn, "SYSIBM.XSROBJECTS.XSROBJECTSCHEMA");
                }
                else if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "AS400")
                {
                    iSAS400 = true;
                    qryStr = "SELECT QSYS2.XSROBJECTS.XSROBJECTID as SqlIdentifier ,QSYS2.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, QSYS2.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName,QSYS2.XSROBJECTS.STATUS as Status  ";
                    qryStr += " FROM QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS ";
                    qryStr += " WHERE QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                    qryStr += " QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND ";
                    qryStr += " (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                    qryStr += buildNameFiler(vsConn, "QSYS2.XSROBJECTS.XSROBJECTNAME");
                    qryStr += buildFilter(vsConn, "QSYS2.XSROBJECTS.XSROBJECTSCHEMA");
                }
                else
                {
                    qryStr = "SELECT   SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId FROM  SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE   SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                         "                         (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA ='"+EscapeSqlLiteral(schemaname)+"'";
                }
                VSCommand cmd = vsConn.CreateCommand(qryStr, CommandType.Text);
                dt = cmd.GetDataTable(VSTransactionOption.None);
            }
            catch (VSCommandException vsce)
            {
                MessageBox.Show(vsce.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return;
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i=0; i<dt.Rows.Count;i++)
                {
                    // The OS390 and AS400 queries alias the name as XmlSchemaName; the other query
                    // returns it as its first column.
                    if (iSZOS || iSAS400)
                    {

                        this.cmbXSRName.Items.Add(dt.Rows[i]["XmlSchemaName"] );
                    }
                    else
                    {
                        this.cmbXSRName.Items.Add(dt.Rows[i][0]);
                    }
                }
            }
         }

        public void LoadSchemaDropDown(string connectionXML)
        { 
        }
        /// <summary>
        /// This method is called by the Form constructor to initialize the form UI
		/// It creates child UI objects and adds to the form. It also set properties on
		/// child UI objects and the form.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenSourceForm));
            this.txtColName = new System.Windows.Forms.TextBox();
            this.lblConn = new System.Windows.Forms.Label();
            this.groupBoxXMLSrc = new System.Windows.Forms.GroupBox();
            this.cmbXMLCol = new System.Windows.Forms.ComboBox();
            this.cmbtables = new System.Windows.Forms.ComboBox();
            this.lblXMLCol = new System.Windows.Forms.Label();
            this.lblTbl = new System.Windows.Forms.Label();
            this.cmbXSRName = new System.Windows.Forms.ComboBox();
            this.btnDocFromFileBrowseFile = new System.Windows.Forms.Button();
            this.cmbXSROwner = new System.Windows.Forms.ComboBox();
            this.btnFileSelect = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.rbtnUseDocFromFile = new System.Windows.Forms.RadioButton();
            this.rbtnUseDocInCol = new System.Windows.Forms.RadioButton();
            this.lblXMLSchemaName = new System.Windows.Forms.Label();
            this.lblOwner = new System.Windows.Forms.Label();
            this.rbtnUseRegXSR = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.openXmlFile = new System.Windows.Forms.OpenFileDialog();
            this.btnHelp = new System.Windows.Forms.Button();
            this.cmbConn = new System.Windows.Forms.ComboBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.rtsample = new System.Windows.Forms.RichTextBox();
            this.vbrt = new System.Windows.Forms.RichTextBox();
            this.groupBoxXMLSrc.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtColName
            // 
            this.txtColName.Location = new System.Drawing.Point(2, 25);
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            this.txtColName.Size = new System.Drawing.Size(433, 20);
            this.txtColName.TabIndex = 21;
            this.txtColName.TabStop = false;
            this.txtColName.Visible = false;
            // 
            // lblConn
            // 
            this.lblConn.AutoSize = true;
            this.lblConn.Location = new System.Drawing.Point(23, 7);
            this.lblConn.Name = "label1";
            this.lblConn.Size = new System.Drawing.Size(61, 13);
            this.lblConn.Text = CNLS.loadString("XLIQ3"); 
            this.lblConn.TabIndex = 0;
            this.lblConn.Click += new System.EventHandler(this.label1_Click);
            // 
            // groupBoxXMLSrc
            // 
            this.groupBoxXMLSrc.Controls.Add(this.cmbXMLCol);
            this.groupBoxXMLSrc.Controls.Add(this.cmbtables);
            this.groupBoxXMLSrc.Controls.Add(this.lblXMLCol);
            this.groupBoxXMLSrc.Controls.Add(this.lblTbl);
            this.groupBoxXMLSrc.Controls.Add(this.cmbXSRName);
            this.groupBoxXMLSrc.Controls.Add(this.btnDocFromFileBrowseFile);
            this.groupBoxXMLSrc.Controls.Add(this.cmbXSROwner);
            this.groupBoxXMLSrc.Controls.Add(this.btnFileSelect);
            this.groupBoxXMLSrc.Controls.Add(this.txtFileName);
            this.groupBoxXMLSrc.Controls.Add(this.rbtnUseDocFromFile);
            this.groupBoxXMLSrc.Controls.Add(this.rbtnUseDocInCol);
            this.groupBoxXMLSrc.Controls.Add(this.lblXMLSchemaName);
            this.groupBoxXMLSrc.Controls.Add(this.lblOwner);
            this.groupBoxXMLSrc.Controls.Add(this.rbtnUseRegXSR);
            this.groupBoxXMLSrc.Location = new System.Drawing.Point(2, 65);
            this.groupBoxXMLSrc.Name = "groupBox1";
            this.groupBoxXMLSrc.Size = new System.Drawing.Size(439, 253);
            this.groupBoxXMLSrc.TabIndex = 3;
            this.groupBoxXMLSrc.TabStop = false;
            this.groupBoxXMLSrc.Text = "XML Source:";
            this.groupBoxXMLSrc.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // cmbXMLCol
            // 
            this.cmbXMLCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbXMLCol.Enabled = false;
            this.cmbXMLCol.FormattingEnabled = true;
            this.cmbXMLCol.Location = new System.Drawing.Point(172, 162);
            this.cmbXMLCol.Name = "cmbColumns";
            this.cmbXMLCol.Size = new System.Drawing.Size(250, 21);
            this.cmbXMLCol.TabIndex = 13;
            // 
            // cmbtables
            // 
            this.cmbtables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbtables.Enabled = false;
            this.cmbtables.Location = new System.Drawing.Point(173, 133);
            this.cmbtables.Name = "cmbtables";
            this.cmbtables.Size = new System.Drawing.Size(251, 21);
            this.cmbtables.TabIndex = 11;
            this.cmbtables.SelectionChangeCommitted += new System.EventHandler(this.cmbtables_SelectionChangeCommitted);
            // 
            // lblXMLCol
            // 
            this.lblXMLCol.AutoSize = true;
            this.lblXMLCol.Location = new System.Drawing.Point(38, 162);
            this.lblXMLCol.Name = "label2";
            this.lblXMLCol.Size = new System.Drawing.Size(67, 13);
            this.lblXMLCol.Tag = "";
            this.lblXMLCol.TabIndex = 12;
            this.lblXMLCol.Text = CNLS.loadString("XLIQ11"); 
            // 
            // lblTbl
            // 
            this.lblTbl.AutoSize = true;
            this.lblTbl.Location = new System.Drawing.Point(37, 136);
            this.lblTbl.Name = "label5";
            this.lblTbl.Size = new System.Drawing.Size(34, 13);
            this.lblTbl.Tag = "";
            this.lblTbl.TabIndex = 10;
            this.lblTbl.Text = CNLS.loadString("XLIQ10"); 
            // 
            // cmbXSRName
            // 
            this.cmbXSRName.FormattingEnabled = true;
            this.cmbXSRName.Location = new System.Drawing.Point(173, 71);
            this.cmbXSRName.Name = "cmbXSRName";
            this.cmbXSRName.Size = new System.Drawing.Size(251, 21);
            this.cmbXSRName.TabIndex = 8;
            this.cmbXSRName.SelectedIndexChanged += new System.EventHandler(this.cmbXSRName_SelectedIndexChanged);
            // 
            // btnDocFromFileBrowseFile
            // 
            this.btnDocFromFileBrowseFile.Location = new System.Drawing.Point(560, 144);
            this.btnDocFromFileBrowseFile.Name = "button2";
            this.btnDocFromFileBrowseFile.Size = new System.Drawing.Size(26, 20);
            this.btnDocFromFileBrowseFile.TabIndex = 16;
            this.btnDocFromFileBrowseFile.Text = "...";
            // 
            // cmbXSROwner
            // 
            this.cmbXSROwner.Location = new System.Drawing.Point(173, 42);
            this.cmbXSROwner.Name = "cmbXSRSchema";
            this.cmbXSROwner.Size = new System.Drawing.Size(251, 21);
            this.cmbXSROwner.TabIndex = 6;
            this.cmbXSROwner.SelectionChangeCommitted += new System.EventHandler(this.cmbXSRSchema_SelectionChangeCommitted);
            this.cmbXSROwner.SelectedIndexChanged += new System.EventHandler(this.cmbXSRSchema_SelectedIndexChanged);
            // 
            // btnFileSelect
            // 
            this.btnFileSelect.Location = new System.Drawing.Point(397, 224);
            this.btnFileSelect.Name = "btnFileSelect";
            this.btnFileSelect.Size = new System.Drawing.Size(26, 20);
            this.btnFileSelect.TabIndex = 17;
            this.btnFileSelect.Text = "...";
            this.btnFileSelect.Click += new System.EventHandler(this.btnFileSelect_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(40, 224);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(357, 20);
            this.txtFileName.TabIndex = 15;
            // 
            // rbtnUseDocFromFile
            // 
            this.rbtnUseDocFromFile.AutoSize = true;
            this.rbtnUseDocFromFile.Location = new System.Drawing.Point(20, 201);
            this.rbtnUseDocFromFile.Name = "optfromFile";
            this.rbtnUseDocFromFile.Size = new System.Drawing.Size(133, 17);
            this.rbtnUseDocFromFile.TabIndex = 14;
            this.rbtnUseDocFromFile.Text = "Use document from file";
            this.rbtnUseDocFromFile.CheckedChanged += new System.EventHandler(this.optfromFile_CheckedChanged);
            // 
            // rbtnUseDocInCol
            // 
            this.rbtnUseDocInCol.AutoSize = true;
            this.rbtnUseDocInCol.Location = new System.Drawing.Point(21, 110);
            this.rbtnUseDocInCol.Name = "optFromColumn";
            this.rbtnUseDocInCol.Size = new System.Drawing.Size(174, 17);
            this.rbtnUseDocInCol.TabIndex = 9;
            this.rbtnUseDocInCol.Text = "Use document stored in column";
            this.rbtnUseDocInCol.CheckedChanged += new System.EventHandler(this.optFromColumn_CheckedChanged);
            // 
            // lblXMLSchemaName
            // 
            this.lblXMLSchemaName.AutoSize = true;
            this.lblXMLSchemaName.Location = new System.Drawing.Point(38, 71);
            this.lblXMLSchemaName.Name = "label4";
            this.lblXMLSchemaName.Size = new System.Drawing.Size(90, 13);
            this.lblXMLSchemaName.Tag = "";
            this.lblXMLSchemaName.TabIndex = 7;
            this.lblXMLSchemaName.Text = "XSR object name";
            // 
            // lblOwner
            // 
            this.lblOwner.AutoSize = true;
            this.lblOwner.Location = new System.Drawing.Point(37, 45);
            this.lblOwner.Name = "label3";
            this.lblOwner.Size = new System.Drawing.Size(101, 13);
            this.lblOwner.Tag = "";
            this.lblOwner.Text = "XSR object schema";
            this.lblOwner.TabIndex = 5;
            this.lblOwner.Click += new System.EventHandler(this.label3_Click);
            // 
            // rbtnUseRegXSR
            // 
            this.rbtnUseRegXSR.AutoSize = true;
            this.rbtnUseRegXSR.Location = new System.Drawing.Point(21, 19);
            this.rbtnUseRegXSR.Name = "optFromXSR";
            this.rbtnUseRegXSR.Size = new System.Drawing.Size(158, 17);
            this.rbtnUseRegXSR.TabIndex = 4;
            this.rbtnUseRegXSR.Text = "Use registered XML schema";
            this.rbtnUseRegXSR.CheckedChanged += new System.EventHandler(this.optFromXSR_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(228, 341);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 27);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(126, 341);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 27);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // openXmlFile
            // 
            this.openXmlFile.Filter = "XML files|*.xml|XML Schema file|*.xsd|All files|*.*";
            this.openXmlFile.InitialDirectory = "c:\\";
            this.openXmlFile.Title = "Open File";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(330, 341);
            this.btnHelp.Name = "button1";
            this.btnHelp.Size = new System.Drawing.Size(96, 27);
            this.btnHelp.TabIndex = 20;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.button1_Click);
            // 
            // cmbConn
            // 
            this.cmbConn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConn.FormattingEnabled = true;
            this.cmbConn.Location = new System.Drawing.Point(23, 23);
            this.cmbConn.Name = "comboBox1";
            this.cmbConn.Size = new System.Drawing.Size(314, 21);
            this.cmbConn.TabIndex = 1;
            this.cmbConn.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);

            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(340, 23);
            this.btnNew.Name = "button4";
            this.btnNew.Size = new System.Drawing.Size(85, 22);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = CNLS.loadString("XLIQ13"); 
            this.btnNew.Click += new System.EventHandler(this.button4_Click);
            // 
            // rtsample
            // 
            this.rtsample.Location = new System.Drawing.Point(4, 338);
            this.rtsample.Name = "rtsample";
            this.rtsample.Size = new System.Drawing.Size(68, 29);
            this.rtsample.TabIndex = 22;
            this.rtsample.TabStop = false;
            this.rtsample.Text = resources.GetString("rtsample.Text");
            this.rtsample.Visible = false;
            this.rtsample.TextChanged += new System.EventHandler(this.rtsample_TextChanged);
            // 
            // vbrt
            // 
            this.vbrt.Location = new System.Drawing.Point(78, 339);
            this.vbrt.Name = "vbrt";
            this.vbrt.Size = new System.Drawing.Size(68, 29);
            this.vbrt.TabIndex = 111;
            this.vbrt.TabStop = false;
            this.vbrt.Text = resources.GetString("vbrt.Text");
            this.vbrt.Visible = false;
            // 
            // OpenSourceForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(442, 380);
            this.Controls.Add(this.vbrt);
            this.Controls.Add(this.rtsample);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.cmbConn);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBoxXMLSrc);
            this.Controls.Add(this.lblConn);
            this.Controls.Add(this.txtColName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenSourceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = CNLS.loadString("XLIQ9");
            this.Load += new System.EventHandler(this.OpenSourceForm_Load);
            this.groupBoxXMLSrc.ResumeLayout(false);
            this.groupBoxXMLSrc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The dialog's result record. OK, Cancel and file selection set it, and it is public so
        /// code outside the form can read it after the dialog closes.
        /// </summary>
        public _userSelection UserSelection;
        /// <summary>
        /// A mutable struct. Because UserSelection is a field, member writes such as
        /// UserSelection.fileName = ... change it in place; a copy taken into a local would not see
        /// later changes.
        /// </summary>
        public struct _userSelection
        {
            /// <summary>
            /// Set when OK is pressed with the registered-schema option; userXmlSchemaName and
            /// userXmlSchemaSchema then hold the list text and the owner Tag.
            /// </summary>
            public bool selectedFromXSR;
            public string userXmlSchemaName;
            public string userXmlSchemaSchema;
            public bool selectedDocumentFromColumn;
            public bool selectedDocumentFromFile;
            public string fileName;
            /// <summary>
            /// isDocumentXML and isDocumentXMLSchema are set as a pair, one true and the other
            /// false, depending on whether an XML file or a schema file was picked.
            /// </summary>
            public bool isDocumentXML;
            public bool isDocumentXMLSchema;
            /// <summary>
            /// Set only by Cancel.
            /// </summary>
            public bool isNoAction;

        }

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {
          
        }
        /// <summary>
        /// Resolves the chosen source into selectedXmlSchemaFile and/or selectedXmlFile, then runs
        /// generation and closes the form. The three option checks are separate ifs, but the
        /// buttons share one group box, so at most one is checked. The registered-schema path
        /// returns early, leaving the dialog open, when no schema file could be saved.
        /// </summary>
        public void btnOk_Click(object sender, System.EventArgs e)
        {
            
            if (this.rbtnUseRegXSR.Checked)
            {
                this.UserSelection.selectedFromXSR = true;
                // The schema recorded is the owner list's Tag, while the query below uses the
                // list's text.
                this.UserSelection.userXmlSchemaSchema = this.cmbXSROwner.Tag.ToString();
                this.UserSelection.userXmlSchemaName = this.cmbXSRName.Text;
                getXMLFromXSR(this.cmbXSROwner.Text, this.cmbXSRName.Text);
                if (this.selectedXmlSchemaFile.Length == 0)
                {
                    return;
                }

            }
            if (this.rbtnUseDocInCol.Checked)
            {
                UserSelection.selectedDocumentFromColumn = true;

                // On failure getXMLFromColumn leaves selectedXmlFile unchanged, so generation uses
                // the previously selected file, if there is one.
                getXMLFromColumn();
            }
            if (this.rbtnUseDocFromFile.Checked)
            {
                if (this.txtFileName.Text.Trim().Length == 0)
                {
                    // An empty path opens the file dialog as if the browse button had been
                    // pressed; cancelling it leaves the text empty.
                    this.btnFileSelect_Click(this, new System.EventArgs());
                }
                UserSelection.fileName = this.txtFileName.Text;
                // A path matching neither selected file was typed by hand or picked under the
                // all-files filter, so it is classified by extension. ".xsd" in any case goes to
                // TestFile as 2, a schema; anything else goes as 1, XML. For example, "po.XSD"
                // gives 2 and "po.txt" gives 1. Clearing the schema first lets a typed XML file be
                // used for inference rather than an old schema.
                if (UserSelection.fileName != selectedXmlFile && UserSelection.fileName != selectedXmlSchemaFile)
                {
                    selectedXmlSchemaFile = "";
                    TestFile(UserSelection.fileName.EndsWith(".xsd", StringComparison.OrdinalIgnoreCase) ? 2 : 1, UserSelection.fileName);
                }
            }
            // Close runs only after generation finishes, so the dialog stays up while xsd.exe runs
            // and the project is edited.
            this.runXsdTool();
            this.Close();
        }
        void btnCancel_Click(object Sender, System.EventArgs e)
        {
            // Records that nothing should happen, and closes without generating.
            this.UserSelection.isNoAction = true;
            this.Close();

        }
        /// <summary>
        /// Selects a file by kind: 1 for an XML document, or 2 for a schema, which also generates a
        /// sample XML file next to it and so sets selectedXmlFile. Any other index changes nothing.
        /// </summary>
        public void TestFile(int index, string filename)
        {
            if (index == 1)
            {
                selectedXmlFile = filename;
                UserSelection.isDocumentXML = true;
                UserSelection.isDocumentXMLSchema = false;
              
            }
            if (index == 2)
            {
                selectedXmlSchemaFile = filename;

               this.GenerateSampleXml(filename);
                UserSelection.isDocumentXML = false;
                UserSelection.isDocumentXMLSchema = true;
 
            }
        }

        /// <summary>
        /// Lets the user pick a file and classifies it by the filter in use rather than by
        /// extension. Filter 1 selects an XML document, and filter 2 selects a schema and generates
        /// its sample. Filter 3 only puts the path in the text box, leaving btnOk_Click to classify
        /// it by extension. Failures are shown in a message box.
        /// </summary>
        void btnFileSelect_Click(object Sender, System.EventArgs e)
        {
            try
            {
                // A new dialog is built each time, so the designer's c:\ starting folder does not
                // apply; the folder is taken from the current text instead.
                openXmlFile = new System.Windows.Forms.OpenFileDialog();
                openXmlFile.Filter = "XML files|*.xml|XML Schema file|*.xsd|All files|*.*";
                openXmlFile.Title = CNLS.loadString("OPEN_XML_FILE").Replace("&","");
                FileInfo f;
                string directory;

                try
                {
                    // A path in the text box that cannot be parsed is ignored, and the dialog
                    // opens at its default folder.
                    if (this.txtFileName.Text.Trim().Length > 0)
                    {
                        f = new FileInfo(this.txtFileName.Text);
                        directory = f.DirectoryName;
                        openXmlFile.InitialDirectory = directory;
                    }
                }
                catch
                {

                }

                DialogResult result = openXmlFile.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (openXmlFile.FilterIndex == 1)
                    {
                        selectedXmlFile = openXmlFile.FileName;
                        UserSelection.isDocumentXML = true;
                        UserSelection.isDocumentXMLSchema= false;
                         }

                    if (openXmlFile.FilterIndex == 2)
                    {
                        selectedXmlSchemaFile = openXmlFile.FileName;
                        this.GenerateSampleXml(openXmlFile.FileName);
                        UserSelection.isDocumentXML = false;
                        UserSelection.isDocumentXMLSchema = true;
                   }
                    txtFileName.Text = openXmlFile.FileName;
                }
            }catch (Exception ex)
            {
                MessageBox.Show(CNLS.loadString("XLIQ7")+ex.Message);
            }
        
        }

        /// <summary>
        /// CheckedChanged fires both when a button is checked and when it is unchecked. This
        /// handler does not test Checked, so it applies the file-option enabling in either case.
        /// </summary>
        void optfromFile_CheckedChanged(object Sender, System.EventArgs e)
        {
            this.cmbXSRName.Enabled = false;
            this.cmbXSROwner.Enabled = false;
            this.txtFileName.Enabled = true;
            this.txtFileName.ReadOnly = false;
            this.btnFileSelect.Enabled = true;

            this.cmbtables.Enabled = false;
            this.cmbXMLCol.Enabled = false;
     
        }
        /// <summary>
        /// Enables the registered-schema controls and disables the rest; it ends by enabling both
        /// the owner and name lists.
        /// </summary>
        void optFromXSR_CheckedChanged(object Sender, System.EventArgs e)
        {
            if (vsConn != null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() != "OS390")
            {
                this.cmbXSROwner.Enabled = true;
            }
            else
            {
                this.cmbXSROwner.Enabled = false;
            }
            this.txtFileName.Enabled = false;
            this.txtFileName.ReadOnly = true;
            this.btnFileSelect.Enabled = false;

            this.cmbtables.Enabled = false;
            this.cmbXMLCol.Enabled = false;

            this.cmbXSROwner.Enabled = true;
            this.cmbXSRName.Enabled = true;
        }
        /// <summary>
        /// Enables only the table and column lists, for picking an XML column.
        /// </summary>
        void optFromColumn_CheckedChanged(object Sender, System.EventArgs e)
        {
            this.cmbXSRName.Enabled = false;
            this.cmbXSROwner.Enabled = false;
            this.txtFileName.Enabled = false;
            this.txtFileName.ReadOnly = true;
            this.btnFileSelect.Enabled = false;

            this.cmbtables.Enabled = true;
            this.cmbXMLCol.Enabled = true;

        }
        /// <summary>
        /// Stores a schema name in the owner list's Tag, which OK records as userXmlSchemaSchema.
        /// </summary>
        void cmbXSRSchema_OnDB2SchemaChanged(object Sender, string schemaName)
        {
            this.cmbXSROwner.Tag = schemaName;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Opens the help topic for this dialog by keyword.
            VSServiceProvider.HelpDisplayHelpFromKeyword("vs.ibmdb.selectxmlsourceproj");
        }

        /// <summary>
        /// Lists connections when the form loads; no connection is opened until the user picks one.
        /// </summary>
        public void OpenSourceForm_Load(object sender, System.EventArgs e)
        {
            refreshConnectionList();
            cmbConn.Text = "";
        }

        private void label3_Click(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_DropDownClosed(object sender, System.EventArgs e)
        {

        }
        private void cmbXSRSchema_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
       
        /// <summary>
        /// Prompts for a new connection, then reloads the list and opens its first entry through
        /// RefreshConnectionList.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            DataExplorerConnectionManager connMgr =
            (DataExplorerConnectionManager)IBMDesFMPkg.Instance.GetService(typeof(DataExplorerConnectionManager));
            connMgr.PromptAndAddConnection();
            RefreshConnectionList();

        }
         /// <summary>
         /// Used after adding a connection. It lists DB2 and Informix connections and selects and
         /// opens the first, with the catch covering an empty list.
         /// </summary>
         private void RefreshConnectionList()
        {
            
            cmbConn.Items.Clear();
            DataExplorerConnectionManager connMgr = IBMDesFMPkg.Instance.GetService<DataExplorerConnectionManager>();
            DataProviderManager localManager = IBMDesFMPkg.Instance.GetService<DataProviderManager>();
            string[] providerSQLId = new string[] { "IBM.Data.DB2", "IBM.Data.Informix" };
            List<string> listOfConnNames = null;
            if (MVSDataHelpers.GetAllConnectionNames(connMgr, localManager, providerSQLId, out listOfConnNames))
            {
                foreach (string connName in listOfConnNames)
                {
                    cmbConn.Items.Add(connName);
                }

            }

            try
            {
                cmbConn.SelectedIndex =0;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is called directly to open the connection.
                comboBox1_SelectionChangeCommitted(cmbConn, EventArgs.Empty);
            }
            catch
            { }

        }
        /// <summary>
        /// Opens the chosen connection and fills the owner and table lists from its tables. Every
        /// dependent list is cleared first, so a failed connection leaves them empty, with vsConn
        /// null and the error shown.
        /// </summary>
        public void comboBox1_SelectionChangeCommitted(object sender, System.EventArgs e)
        {

            string csStr=null;

            try
            {

                this.cmbXSROwner.Items.Clear();
                this.cmbXSROwner.Text = "";
                this.cmbXSRName.Items.Clear();
                this.cmbXSRName.Text = "";
          

                this.cmbtables.Items.Clear();
                this.cmbXMLCol.Items.Clear();
            
                // csStr is always null at this point, so the connection string is always looked up
                // by the selected name.
                if (csStr == null)
                {
                    DataExplorerConnectionManager connMgr = IBMDesFMPkg.Instance.GetService<DataExplorerConnectionManager>();
                    DataProviderManager localManager = IBMDesFMPkg.Instance.GetService<DataProviderManager>();
                    System.Guid ConnectionFactoryID = typeof(Microsoft.VisualStudio.Data.DataConnectionFactory).GUID;

                    Microsoft.VisualStudio.Data.DataConnectionFactory dataconnFactory = (Microsoft.VisualStudio.Data.DataConnectionFactory)VSServiceProvider.GetService(ConnectionFactoryID);
                    try
                    {
                        // With nothing selected, SelectedItem is null, and the resulting exception
                        // reaches the outer catch.
                        MVSDataHelpers.ConnectionStringFromConnectionName(dataconnFactory, connMgr, this.cmbConn.SelectedItem.ToString(), out csStr);
                    }
                    catch { throw; }
                     
                }
                VSProviderFactory provFactory = new VSProviderFactory();
                 // The connection is created with the DB2 provider class for every listed
                 // connection.
                 vsConn = provFactory.CreateConnection(csStr, DB2ConnectionConstants.DB2_PROVIDER_CLASS); 
                
            }
            catch (Exception ex)
            {
                vsConn = null;
                MessageBox.Show(ex.Message, "Error");
            }
            if (vsConn == null)
            {
                return;
            }
            if (vsConn.DataConn == null)
            {
                return;
            }

            if (vsConn.DataConn.VsConnInst == null)
                return;
             try
            {
                 // Each table row gives a list entry "TABLE (SCHEMA)", e.g. schema ADMIN and table
                 // ORDERS show as "ORDERS (ADMIN)", and its schema is offered to dtOwners and to
                 // the owner list.
                 dtTables = vsConn.TablesFolderProvider.GetDataTableDbObject();
                 dtOwners = new DataTable();
                 DataColumn colmn = new DataColumn();
                 // The unique column makes a second row for the same schema throw in Rows.Add. The
                 // per-row catch then skips the owner-list add, so each schema is listed once
                 // while every table still gets its entry.
                 colmn.Unique=true;
                 dtOwners.Columns.Add(colmn);
                for (int i = 0; i < dtTables.Rows.Count; i++)
                {
                    try{
                        this.cmbtables.Items.Add(dtTables.Rows[i][1].ToString() +" ("+ dtTables.Rows[i][0].ToString()+")");
                        DataRow newrow = dtOwners.NewRow();
                        newrow[0] = dtTables.Rows[i][0].ToString();
                        dtOwners.Rows.Add(newrow);
                        this.cmbXSROwner.Items.Add(dtTables.Rows[i][0].ToString());
                    
                    }catch
                    {
                    }
                }
                // On OS390 the owner list is replaced by the single entry SYSXSR.
                if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.DbPlatformName !=null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                {
                    this.cmbXSROwner.Items.Clear();
                    this.cmbXSROwner.Items.Add("SYSXSR");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }
        public void cmbXSRSchema_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Refills the schema name list for the chosen owner.
            getSchemas(this.cmbXSROwner.SelectedItem.ToString());
         }
        private void button3_Click(object sender, System.EventArgs e)
        {
          
        }

        /// <summary>
        /// Lists the XML columns of the chosen table, reading dtTables rows in the same order as
        /// the list entries. A column counts as XML when its TYPENAME is XML in any case. Its name
        /// comes from column 3 of the detail table on OS390 and from column 2 elsewhere. Failures
        /// are swallowed.
        /// </summary>
        public void cmbtables_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            try
            {
                string strTAB = dtTables.Rows[this.cmbtables.SelectedIndex][0].ToString();
                string tablename = dtTables.Rows[this.cmbtables.SelectedIndex][1].ToString();
                DataTable colTAB = vsConn.TablesFolderProvider.GetDataTableDbObjectDetails(strTAB, tablename);
                this.cmbXMLCol.Items.Clear();
                this.cmbXMLCol.Text = "";
                for (int i = 0; i < colTAB.Rows.Count; i++)
                {
                    if (colTAB.Rows[i]["TYPENAME"].ToString().ToUpperInvariant() == "XML")
                    {
                        if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.DbPlatformName !=null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                        {
                            this.cmbXMLCol.Items.Add(colTAB.Rows[i][3].ToString());
                        }
                        else
                        {
                            this.cmbXMLCol.Items.Add(colTAB.Rows[i][2].ToString());
                        }
                    }
               }

            }catch
            {
            }
            
        }
        /// <summary>
        /// Fetches the stored components of a registered schema as a one-column table, opening the
        /// connection first if needed. On other platforms both the object schema and the object
        /// name must match. Errors are shown and return null, which getXMLFromXSR then meets as an
        /// exception caught there.
        /// </summary>
        private DataTable getXSRDataTable(string objectschema,string objectname)
        {
            DataTable dt = null;

            try
            {

                if (this.vsConn == null)
                {
                    MessageBox.Show("Connection is null");
                    return null;
                }

                // An already open connection is reused as it is.
                if (vsConn.DbConnectionInst.State != ConnectionState.Open)
                {
                    vsConn.DbConnectionInst.Open();
                }
                string cmdTxt = null;
                if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.DbPlatformName != null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                {
                    // On OS390 and AS400 only the object name is matched, so same-named objects in
                    // different schemas all return their components.
                    cmdTxt = "select s1.component from sysibm.xsrObjectcomponents s1, SYSIBM.XSROBJECTS s2 where s1.XSRCOMPONENTID = s2. XSROBJECTID and s2.XSROBJECTNAME='" + EscapeSqlLiteral(objectname) + "'";
                }
                else if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.DbPlatformName != null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "AS400")
                {
                    cmdTxt = "select s1.component from QSYS2.xsrObjectcomponents s1, QSYS2.XSROBJECTS s2 where s1.XSRCOMPONENTID = s2. XSROBJECTID and s2.XSROBJECTNAME='" + EscapeSqlLiteral(objectname) + "'";
                }
                else
                {
                    cmdTxt = "select component from syscat.xsrObjectcomponents where ObjectSchema='" + EscapeSqlLiteral(objectschema) + "' and objectname='" + EscapeSqlLiteral(objectname) + "'";
                }

                
                VSCommand cmd = vsConn.CreateCommand(cmdTxt, CommandType.Text);
                dt = cmd.GetDataTable(VSTransactionOption.None);
            }
            catch (VSCommandException vsce)
            {
                MessageBox.Show(vsce.Message, CNLS.loadString("DATA_VIEW_ERROR"));
               
                return null;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
               
                return null;
            }
            return dt;
        }
        /// <summary>
        /// Reads at most one non-null value of the chosen column into a new table. Names that are
        /// not all upper case are quoted, with embedded quotes doubled: column doc becomes "doc",
        /// while DOC stays bare. The schema is never quoted. Errors show the inner exception's
        /// message when there is one, and return null.
        /// </summary>
        private DataTable getDataTable(string SchemaName,string TableName,string ColumnName)
        {

            DataTable dt = null;
            if (this.vsConn == null)
            {
                MessageBox.Show("Connection is null");
                return null;
            }

            try
            {

                if (vsConn.DbConnectionInst.State != ConnectionState.Open)
                {
                    vsConn.DbConnectionInst.Open();
                }
                string cmdTxt="";
                string cName = ColumnName;
                string tName = TableName;
                if (String.Compare(ColumnName, ColumnName.ToUpperInvariant()) != 0)
                {
                    cName =  "\"" +ColumnName.Replace("\"", "\"\"") + "\"" ;
                }
                if (String.Compare(TableName, TableName.ToUpperInvariant()) != 0)
                {
                    tName = "\"" + TableName.Replace("\"", "\"\"") + "\"";
                }
                // Example: schema ADMIN, table orders and column DOC give Select DOC from
                // ADMIN."orders" where DOC is not null FETCH FIRST 1 ROW ONLY; with an empty
                // schema, the table name stands alone.
                if (SchemaName.Length > 0)
                { cmdTxt = "Select " + cName + " from " + SchemaName + "." + tName + " where " + cName + " is not null " + " FETCH FIRST 1 ROW ONLY"; }
                else
                {
                    cmdTxt = "Select " + cName + " from " + tName + " where " + cName + " is not null " + " FETCH FIRST 1 ROW ONLY";
                }
                VSCommand cmd = vsConn.CreateCommand(cmdTxt, CommandType.Text);

                DataSet ds = new DataSet();
                // Constraints are switched off so that Load does not enforce them while filling
                // the table.
                ds.EnforceConstraints = false;

                DbDataReader dr = null;
                dr = cmd.ExecuteReader().DbDataReaderInst;
                dt = ds.Tables.Add();
                dt.Load(dr);
            }
            catch (VSCommandException vsce)
            {
                if (vsce.InnerException != null && vsce.InnerException.Message != null)
                {
                    MessageBox.Show(vsce.InnerException.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                    return null;
                }

                MessageBox.Show(vsce.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return null;
            }
            catch (System.Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException.Message != null)
                {
                    MessageBox.Show(ex.InnerException.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                    return null;
                }
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return null;
            }

            return dt;
        }
        /// <summary>
        /// Loads the first component of the registered schema, saves it as &lt;name&gt;.xsd in the
        /// temp folder, and then generates a sample XML document from it. Any failure, including no
        /// rows or a null cell, leaves both selected files empty.
        /// </summary>
        private void getXMLFromXSR(string objectschema, string objectname)
        {
            try
            {
                // Both paths are cleared first, so btnOk_Click can tell from an empty schema path
                // that this step did not complete.
                this.selectedXmlSchemaFile = "";
                this.selectedXmlFile = "";
                Byte[] info = new byte[0];
                DataTable ds = this.getXSRDataTable(objectschema, objectname);

                // The component must be a byte array. Any other value gives null, and the next
                // line throws into the catch, as do a missing row or a null table.
                info = ds.Rows[0][0] as Byte[];
                int i = info.GetUpperBound(0);
                // The file is named from the XSR name list's text, not from the objectname
                // argument; btnOk_Click passes that same text.
                string newSchemaFile = XSDDIR2 + this.cmbXSRName.Text + ".xsd";

                string xmlheader = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                System.Text.Encoding ascii = new System.Text.UTF8Encoding();
                // The component bytes are decoded as UTF-8. Text
                // before the first "<?" is cut off, so that LoadXml starts at the declaration.
                string s = ascii.GetString(info);
                if (s.Trim().Length == 0)
                {
                    return;
                }
                if (s.Length > 0 && s.IndexOf("<?") > -1)
                {
                    s = s.Substring(s.IndexOf("<?"), s.Length - s.IndexOf("<?"));
                }
                // An XML declaration is prepended when none is present, e.g. "<xs:schema ...>"
                // becomes the UTF-8 declaration followed by that text.
                if (s.IndexOf("<?xml version=") < 0)
                {
                    s = xmlheader + s;
                }
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;

                // Parsing through XmlDocument means text that is not well-formed XML fails here,
                // and no schema path is set.
                xmldoc.LoadXml(s);
                xmldoc.Save(newSchemaFile);

                this.selectedXmlSchemaFile = newSchemaFile;
                // LoadXmlSchemaFile then sets selectedXmlFile to a sample in the temp folder named
                // after the same XSR name.
                LoadXmlSchemaFile(newSchemaFile);


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
            }
        }
        /// <summary>
        /// Shows each error or warning reported while a schema is read; because a handler is
        /// supplied, reading continues after the message.
        /// </summary>
        static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            MessageBox.Show("Error in Schema - " + args.Message, "XML Schema Error");
        }

        /// <summary>
        /// Writes a sample XML document for one top-level element of the schema next to the schema
        /// file and returns its path, also setting selectedXmlFile. With exactly one top-level
        /// element, that element is used directly. Otherwise a root selection dialog lists the
        /// elements, and closing it without a choice returns "" with nothing written. Errors are
        /// shown and return "".
        /// </summary>
        private string GenerateSampleXml(string xsdFile)
        {
            string ret;
            try
            {
                ArrayList rootElements = new ArrayList();
                XmlSchema schema;
                using (XmlTextReader reader = new XmlTextReader(xsdFile))
                {
                    reader.XmlResolver = null;
                    schema = XmlSchema.Read(reader, new ValidationEventHandler(ValidationCallBack));
                }
                XmlQualifiedName rootElem = null;
                System.Xml.Serialization.XmlSchemaImporter improter = new System.Xml.Serialization.XmlSchemaImporter(
                    new System.Xml.Serialization.XmlSchemas()
                    {
                        schema
                    });

                RootSelectionForm rootForm = new RootSelectionForm();
                foreach (XmlSchemaObject so in schema.Items)
                {
                    if (so is XmlSchemaElement)
                    {
                        rootElem = new XmlQualifiedName(
                            ((XmlSchemaElement)so).Name,
                            schema.TargetNamespace);

                        rootElements.Add(rootElem);
                        rootForm.PopulateRoots(rootElem.Name);
                    }
                }
                // With zero top-level elements the dialog still appears, with an empty list.
                if (rootElements.Count == 1)
                {
                    rootElem = rootElements[0] as XmlQualifiedName;
                }
                else
                {
                    rootForm.StartPosition = FormStartPosition.CenterParent;
                    rootForm.ShowDialog();
                    if (rootForm.SelectedRootIndex != -1)
                    {
                        rootElem = rootElements[rootForm.SelectedRootIndex] as XmlQualifiedName;
                        rootForm.SelectedRootIndex = -1;
                    }
                    else
                    {
                        return "";
                    }
                }

                // The sample path is the schema path with ".xsd" replaced, e.g. "C:\work\po.xsd"
                // gives "C:\work\po.xml". Replace affects every occurrence, including any in
                // folder names.
                XmlTextWriter w = new XmlTextWriter(xsdFile.Replace(".xsd",".xml"), null);
                w.Formatting = Formatting.Indented;
                XmlSampleGenerator gen = new XmlSampleGenerator(schema, rootElem)
                {
                    MaxThreshold = 1,
                    ListLength = 1
                };
                gen.WriteXml(w);
                w.Close();
                this.selectedXmlFile = xsdFile.Replace(".xsd", ".xml");
                ret = xsdFile.Replace(".xsd", ".xml");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "XML Pattern");
                ret = "";
            }

            return ret;
        }
        /// <summary>
        /// Performs the same root choice and sample generation as GenerateSampleXml, but writes the
        /// sample to the temp folder under the XSR list's name, e.g. XSDDIR2 + "PO.xml". Cancelling
        /// the root dialog leaves selectedXmlFile as it was, which is empty after getXMLFromXSR.
        /// </summary>
        private void LoadXmlSchemaFile(string _xmlSchemaFileName)
        {
            try
            {

                ArrayList rootElements = new ArrayList();
                XmlSchema schema;
                using (XmlTextReader reader = new XmlTextReader(_xmlSchemaFileName))
                {
                    reader.XmlResolver = null;
                    schema = XmlSchema.Read(reader, new ValidationEventHandler(ValidationCallBack));
                }
                XmlQualifiedName rootElem = null;
              
                System.Xml.Serialization.XmlSchemaImporter improter = new System.Xml.Serialization.XmlSchemaImporter(
                    new System.Xml.Serialization.XmlSchemas()
                    {
                        schema
                    });
                RootSelectionForm rootForm = new RootSelectionForm();
                foreach (XmlSchemaObject so in schema.Items)
                {
                    if (so is XmlSchemaElement)
                    {
                        rootElem = new XmlQualifiedName(
                            ((XmlSchemaElement)so).Name,
                             schema.TargetNamespace);

                        rootElements.Add(rootElem);
                        rootForm.PopulateRoots(rootElem.Name);
                    }
                }
                if (rootElements.Count == 1)
                {
                    rootElem = rootElements[0] as XmlQualifiedName;
                }
                else
                {
                    rootForm.StartPosition = FormStartPosition.CenterParent;
                    rootForm.ShowDialog();
                    if (rootForm.SelectedRootIndex != -1)
                    {
                        rootElem = rootElements[rootForm.SelectedRootIndex] as XmlQualifiedName;
                        rootForm.SelectedRootIndex = -1;
                    }
                    else
                    {
                        return;
                    }
                }

                XmlTextWriter w = new XmlTextWriter(this.XSDDIR2 + this.cmbXSRName.Text + ".xml", null);
                w.Formatting = Formatting.Indented;
                XmlSampleGenerator gen = new XmlSampleGenerator(schema, rootElem)
                {
                    MaxThreshold = 1,
                    ListLength = 1

                };               
                gen.WriteXml(w);
                w.Close();

                string f = this.XSDDIR2 + this.cmbXSRName.Text + ".xml";
                selectedXmlFile = f;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "XML Pattern");
            }
        }
        /// <summary>
        /// Reads the first non-null value of the chosen XML column, adds a declaration if it lacks
        /// one, and checks that it parses. It then saves the value to the temp folder under the
        /// table's name, e.g. XSDDIR2 + "ORDERS.xml", returns that path and sets selectedXmlFile. A
        /// blank value or any failure returns "" and leaves selectedXmlFile unchanged.
        /// </summary>
        private string getXMLFromColumn( )
        {
            try
            {
                String s="";
                DataTable ds = this.getDataTable(dtTables.Rows[this.cmbtables.SelectedIndex][0].ToString(),dtTables.Rows[this.cmbtables.SelectedIndex][1].ToString(),this.cmbXMLCol.SelectedItem.ToString());

                // A value that is not a string gives null here, and a missing row throws; either
                // way the method returns "" through the catch.
                s = ds.Rows[0][0] as String;

                string newfile = XSDDIR2 + dtTables.Rows[this.cmbtables.SelectedIndex][1].ToString() + ".xml";

                string xmlheader = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                if (s.Trim().Length == 0)
                {
                    return "";
                }
                if (s.IndexOf("<?xml version=") < 0)
                {
                    s = xmlheader + s;
                }
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;

                xmldoc.LoadXml(s);
                xmldoc.Save(newfile);
                selectedXmlFile = newfile;
                return newfile;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// The system temp folder, with the trailing separator that Path.GetTempPath includes.
        /// </summary>
        public static string GetTempDir()
        {
            return Path.GetTempPath();
        }
        private void cmbXSRName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void rtsample_TextChanged(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// A 64-bit process, or a 32-bit process on 64-bit Windows where PROCESSOR_ARCHITEW6432 is
        /// set, reads ProgramFiles(x86); a 32-bit system reads ProgramFiles.
        /// </summary>
        static string ProgramFilesx86()
        {
            if ((8 == IntPtr.Size)
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");
        }
        private void label1_Click(object sender, EventArgs e)
        {

        }

    }
}

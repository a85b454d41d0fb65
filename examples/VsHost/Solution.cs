// VsHost: the solution Visual Studio has open, as the add-in asks it (IVsSolution, the projects'
// hierarchies, DTE's Solution and Project; only the members the add-in calls). It is kept under the
// user's "Visual Studio 2008\Projects\VsHost" and made there the first time: a C# class library
// (Library.csproj, with the references of Visual Studio 2008's class library template and a class
// of static methods) and a web site (WebSite\, which has no project file, made as a web service
// site). Its C# project is the one selected in Solution Explorer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VsHost
{
    sealed class Solution
    {
        public const string CSharp = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public const string WebSite = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        public readonly string FullName;
        public readonly List<Project> Projects = new List<Project>();
        public readonly IVsHierarchy Hierarchy;
        public readonly EnvDTE.Solution Dte;
        // The document active in the editor or a designer (none until a job opens one).
        public EnvDTE.Document ActiveDocument;

        public Solution()
        {
            string folder = Path.Combine(Toolbox.UserFolder(), "Projects", "VsHost");
            FullName = Path.Combine(folder, "VsHost.sln");
            if (!File.Exists(FullName))
            {
                Make(folder);
            }
            // Its web site is a web service site (one made by an earlier VsHost is made one).
            if (!File.Exists(Path.Combine(folder, "WebSite", "Service.asmx")))
            {
                MakeWebService(Path.Combine(folder, "WebSite"));
            }
            foreach (string[] entry in File.ReadAllLines(FullName).Where(l => l.StartsWith("Project(")).Select(l => l.Split('"')))
            {
                // Project("{type}") = "name", "path", "{guid}"
                Projects.Add(new Project(this, entry[1], entry[3], Path.Combine(folder, entry[5].Replace('\\', Path.DirectorySeparatorChar)), new Guid(entry[7])));
            }
            EnvDTE.Projects projects = StandIn.Of<EnvDTE.Projects>(("get_Count", a => Projects.Count),
                ("Item", a => Projects[Convert.ToInt32(a[0]) - 1].Dte), ("GetEnumerator", a => Projects.Select(p => p.Dte).ToArray().GetEnumerator()));
            Dte = StandIn.Of<EnvDTE.Solution>(("get_IsOpen", a => true), ("get_FullName", a => WindowsPath(FullName)), ("get_FileName", a => WindowsPath(FullName)),
                ("get_Projects", a => projects));
            // The solution's own hierarchy (the project of the empty GUID): it reloads a project.
            Hierarchy = StandIn.Of<IVsHierarchy>(new[] { typeof(IVsPersistHierarchyItem2) },
                ("GetProperty", a => { a[2] = Dte; return VSConstants.S_OK; }),
                ("ReloadItem", a => { Projects[(int)(uint)a[0]].Reload(); return VSConstants.S_OK; }));
        }

        /// <summary>
        /// A path as Visual Studio gives it, with backslashes (the add-in splits paths at them;
        /// MONO_IOMAP reads them back).
        /// </summary>
        public static string WindowsPath(string path)
        {
            return path.Replace(Path.DirectorySeparatorChar, '\\');
        }

        /// <summary>The project of a GUID (the empty GUID is the solution's own).</summary>
        public IVsHierarchy ProjectOfGuid(Guid guid)
        {
            return guid == Guid.Empty ? Hierarchy : Projects.Where(p => p.Guid == guid).Select(p => p.Hierarchy).FirstOrDefault();
        }

        /// <summary>Saves a project to its file (SaveSolutionElement).</summary>
        public int Save(IVsHierarchy hierarchy)
        {
            Project project = Projects.FirstOrDefault(p => ReferenceEquals(p.Hierarchy, hierarchy));
            if (project == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            project.Save();
            return VSConstants.S_OK;
        }

        private static void Make(string folder)
        {
            string library = Path.Combine(folder, "Library");
            Directory.CreateDirectory(library);
            Directory.CreateDirectory(Path.Combine(library, "bin", "Debug"));
            Directory.CreateDirectory(Path.Combine(folder, "WebSite", "App_Code"));
            Guid libraryGuid = Guid.NewGuid(), webSiteGuid = Guid.NewGuid();
            XNamespace msbuild = "http://schemas.microsoft.com/developer/msbuild/2003";
            new XDocument(new XElement(msbuild + "Project", new XAttribute("ToolsVersion", "3.5"), new XAttribute("DefaultTargets", "Build"),
                new XElement(msbuild + "PropertyGroup",
                    new XElement(msbuild + "Configuration", new XAttribute("Condition", " '$(Configuration)' == '' "), "Debug"),
                    new XElement(msbuild + "Platform", new XAttribute("Condition", " '$(Platform)' == '' "), "AnyCPU"),
                    new XElement(msbuild + "ProjectGuid", libraryGuid.ToString("B").ToUpperInvariant()),
                    new XElement(msbuild + "OutputType", "Library"),
                    new XElement(msbuild + "RootNamespace", "Library"),
                    new XElement(msbuild + "AssemblyName", "Library"),
                    new XElement(msbuild + "TargetFrameworkVersion", "v3.5")),
                new XElement(msbuild + "PropertyGroup", new XAttribute("Condition", " '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' "),
                    new XElement(msbuild + "OutputPath", @"bin\Debug\")),
                new XElement(msbuild + "ItemGroup", new[] { "System", "System.Core", "System.Data", "System.Data.DataSetExtensions", "System.Xml", "System.Xml.Linq" }
                    .Select(reference => new XElement(msbuild + "Reference", new XAttribute("Include", reference)))),
                new XElement(msbuild + "ItemGroup", new XElement(msbuild + "Compile", new XAttribute("Include", "Procedures.cs"))),
                new XElement(msbuild + "Import", new XAttribute("Project", @"$(MSBuildToolsPath)\Microsoft.CSharp.targets"))))
                .Save(Path.Combine(library, "Library.csproj"));
            File.WriteAllText(Path.Combine(library, "Procedures.cs"),
                "namespace Library\n{\n    public class Procedures\n    {\n        public static void Raise(int salary, double rate, out int raised)\n        {\n            raised = (int)(salary * (1 + rate));\n        }\n    }\n}\n");
            File.WriteAllLines(Path.Combine(folder, "VsHost.sln"), new[]
            {
                "Microsoft Visual Studio Solution File, Format Version 10.00",
                "# Visual Studio 2008",
                "Project(\"" + CSharp + "\") = \"Library\", \"Library\\Library.csproj\", \"" + libraryGuid.ToString("B").ToUpperInvariant() + "\"",
                "EndProject",
                "Project(\"" + WebSite + "\") = \"WebSite\", \"WebSite\\\", \"" + webSiteGuid.ToString("B").ToUpperInvariant() + "\"",
                "EndProject",
            });
        }

        /// <summary>
        /// The web site as Visual Studio's ASP.NET Web Service template makes it: a web service
        /// (Service.asmx) whose class is in App_Code, and the site's Web.config.
        /// </summary>
        private static void MakeWebService(string webSite)
        {
            Directory.CreateDirectory(Path.Combine(webSite, "App_Code"));
            File.WriteAllText(Path.Combine(webSite, "Service.asmx"), "<%@ WebService Language=\"C#\" CodeBehind=\"~/App_Code/Service.cs\" Class=\"Service\" %>\n");
            File.WriteAllText(Path.Combine(webSite, "App_Code", "Service.cs"),
                "using System.Web.Services;\n\n[WebService(Namespace = \"http://tempuri.org/\")]\n[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]\npublic class Service : WebService\n{\n"
                + "    [WebMethod]\n    public string HelloWorld()\n    {\n        return \"Hello World\";\n    }\n}\n");
            File.WriteAllText(Path.Combine(webSite, "Web.config"),
                "<?xml version=\"1.0\"?>\n<configuration>\n  <system.web>\n    <compilation debug=\"true\" />\n  </system.web>\n</configuration>\n");
        }
    }

    /// <summary>
    /// A project of the solution: a C# project (its project file, whose items are the files it
    /// names) or a web site (its folder, whose items are the files in it).
    /// </summary>
    sealed class Project
    {
        private static readonly XNamespace msbuild = "http://schemas.microsoft.com/developer/msbuild/2003";
        private readonly Solution solution;
        private readonly string name;
        private readonly string kind;
        public readonly string FullName;
        public readonly Guid Guid;
        public readonly IVsHierarchy Hierarchy;
        public readonly EnvDTE.Project Dte;
        private XDocument file;

        public Project(Solution solution, string kind, string name, string fullName, Guid guid)
        {
            this.solution = solution;
            this.kind = kind;
            this.name = name;
            FullName = fullName;
            Guid = guid;
            Reload();
            EnvDTE.Globals globals = StandIn.Of<EnvDTE.Globals>(
                ("get_VariableExists", a => UserProperty((string)a[0]) != null),
                ("get_VariableValue", a => (string)UserProperty((string)a[0])),
                ("set_VariableValue", a => { UserProperties().SetAttributeValue((string)a[0], a[1]); return null; }),
                ("set_VariablePersists", a => null));
            // The active configuration's properties are those of its property group (Debug).
            EnvDTE.Configuration configuration = StandIn.Of<EnvDTE.Configuration>(("get_Properties", a => StandIn.Of<EnvDTE.Properties>(("Item", b =>
                StandIn.Of<EnvDTE.Property>(("set_Value", c => { Debug().SetElementValue(msbuild + (string)b[0], c[0].ToString().ToLowerInvariant()); return null; }),
                    ("get_Value", c => (string)Debug().Element(msbuild + (string)b[0])))))));
            Dte = StandIn.Of<EnvDTE.Project>(("get_Name", a => this.name), ("get_FullName", a => Solution.WindowsPath(FullName)),
                ("get_FileName", a => Solution.WindowsPath(FullName)), ("get_UniqueName", a => Solution.WindowsPath(FullName)), ("get_Kind", a => this.kind), ("get_Globals", a => globals),
                ("get_ConfigurationManager", a => StandIn.Of<EnvDTE.ConfigurationManager>(("get_ActiveConfiguration", b => configuration))),
                ("get_ProjectItems", a => Items("")),
                ("Save", a => { Save(); return null; }));
            Hierarchy = StandIn.Of<IVsHierarchy>(new[] { typeof(IVsAggregatableProject) },
                ("GetGuidProperty", a =>
                {
                    if ((int)a[1] == (int)__VSHPROPID.VSHPROPID_TypeGuid) a[2] = new Guid(this.kind);
                    else if ((int)a[1] == (int)__VSHPROPID.VSHPROPID_ProjectIDGuid) a[2] = Guid;
                    else return VSConstants.E_NOTIMPL;
                    return VSConstants.S_OK;
                }),
                ("GetProperty", a =>
                {
                    switch ((int)a[1])
                    {
                        case (int)__VSHPROPID.VSHPROPID_ExtObject: a[2] = Dte; break;
                        case (int)__VSHPROPID.VSHPROPID_Name: a[2] = this.name; break;
                        case (int)__VSHPROPID.VSHPROPID_ParentHierarchy: a[2] = this.solution.Hierarchy; break;
                        case (int)__VSHPROPID.VSHPROPID_ParentHierarchyItemid: a[2] = this.solution.Projects.IndexOf(this); break;
                        default: return VSConstants.E_NOTIMPL;
                    }
                    return VSConstants.S_OK;
                }),
                // The project's types (its flavors first), as its file's ProjectTypeGuids gives them.
                ("GetAggregateProjectTypeGuids", a => { a[0] = (string)Property("ProjectTypeGuids") ?? this.kind; return VSConstants.S_OK; }),
                ("SetAggregateProjectTypeGuids", a => { Properties().SetElementValue(msbuild + "ProjectTypeGuids", (string)a[0]); return VSConstants.S_OK; }));
        }

        /// <summary>Reads the project file again (a web site has none).</summary>
        public void Reload()
        {
            this.file = this.kind == Solution.WebSite ? null : XDocument.Load(FullName);
            Console.WriteLine("solution: {0} loaded{1}", this.name, this.file == null ? "" : ", project types " + ((string)Property("ProjectTypeGuids") ?? this.kind));
        }

        public void Save()
        {
            if (this.file != null)
            {
                this.file.Save(FullName);
                Console.WriteLine("solution: {0} saved to {1}", this.name, FullName);
            }
        }

        /// <summary>The project's folder (a web site's is its path).</summary>
        public string Folder
        {
            get { return this.file == null ? FullName : Path.GetDirectoryName(FullName) + Path.DirectorySeparatorChar; }
        }

        private XElement Properties()
        {
            return this.file.Root.Element(msbuild + "PropertyGroup");
        }

        private XElement Property(string property)
        {
            return this.file == null ? null : Properties().Element(msbuild + property);
        }

        private XElement Debug()
        {
            return this.file.Root.Elements(msbuild + "PropertyGroup").First(g => ((string)g.Attribute("Condition") ?? "").Contains("Debug|"));
        }

        /// <summary>The persisted globals (ProjectExtensions' UserProperties), made when first set.</summary>
        private XElement UserProperties()
        {
            XElement extensions = this.file.Root.Element(msbuild + "ProjectExtensions") ?? new XElement(msbuild + "ProjectExtensions");
            if (extensions.Parent == null) this.file.Root.Add(extensions);
            XElement studio = extensions.Element(msbuild + "VisualStudio") ?? new XElement(msbuild + "VisualStudio");
            if (studio.Parent == null) extensions.Add(studio);
            XElement properties = studio.Element(msbuild + "UserProperties") ?? new XElement(msbuild + "UserProperties");
            if (properties.Parent == null) studio.Add(properties);
            return properties;
        }

        private XAttribute UserProperty(string variable)
        {
            return this.file.Root.Elements(msbuild + "ProjectExtensions").Elements(msbuild + "VisualStudio").Elements(msbuild + "UserProperties").Attributes(variable).FirstOrDefault();
        }

        /// <summary>The paths of the project's files and folders, relative to its folder ('\' between).</summary>
        private IEnumerable<string> Paths()
        {
            if (this.file == null)
            {
                return Directory.GetFileSystemEntries(FullName, "*", SearchOption.AllDirectories)
                    .Select(p => p.Substring(FullName.Length).Replace(Path.DirectorySeparatorChar, '\\') + (Directory.Exists(p) ? "\\" : ""));
            }
            return this.file.Root.Elements(msbuild + "ItemGroup").Elements().Where(e => e.Name.LocalName != "Reference").Select(e => (string)e.Attribute("Include"));
        }

        /// <summary>The items of a folder of the project ("" for its top), as Solution Explorer shows them.</summary>
        private EnvDTE.ProjectItems Items(string folder)
        {
            Func<EnvDTE.ProjectItem[]> items = () => Paths().Where(p => p.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && p.Length > folder.Length)
                .Select(p => p.Substring(0, p.IndexOf('\\', folder.Length) + 1 == 0 ? p.Length : p.IndexOf('\\', folder.Length) + 1))
                .Distinct(StringComparer.OrdinalIgnoreCase).Select(Item).ToArray();
            return StandIn.Of<EnvDTE.ProjectItems>(("get_Count", a => items().Length), ("GetEnumerator", a => items().GetEnumerator()),
                ("Item", a => a[0] is string ? items().First(i => i.Name == (string)a[0]) : items()[Convert.ToInt32(a[0]) - 1]),
                ("get_ContainingProject", a => Dte),
                // A folder is made in the project's folder and named in its file; Visual Studio refuses one that is there.
                ("AddFolder", a =>
                {
                    string path = folder + (string)a[0] + "\\";
                    if (Paths().Contains(path, StringComparer.OrdinalIgnoreCase)) throw new COMException("The folder " + a[0] + " is already in the project.", VSConstants.E_FAIL);
                    Directory.CreateDirectory(Path.Combine(Folder, path.Replace('\\', Path.DirectorySeparatorChar)));
                    Add("Folder", path);
                    return Item(path);
                }),
                // A file of the project's folder is named in its file (code as Compile, any other as Content); a
                // web site's files are its items.
                ("AddFromFile", a =>
                {
                    string path = Path.GetFullPath((string)a[0]).Substring(Folder.Length).Replace(Path.DirectorySeparatorChar, '\\');
                    if (this.file == null || !Paths().Contains(path, StringComparer.OrdinalIgnoreCase)) Add(Path.GetExtension(path) == ".cs" ? "Compile" : "Content", path);
                    return Item(path);
                }));
        }

        private void Add(string itemType, string path)
        {
            Console.WriteLine("solution: {0} added to {1}", path, this.name);
            if (this.file != null)
            {
                this.file.Root.Elements(msbuild + "Import").First().AddBeforeSelf(new XElement(msbuild + "ItemGroup", new XElement(msbuild + itemType, new XAttribute("Include", path))));
            }
        }

        private EnvDTE.ProjectItem Item(string path)
        {
            bool isFolder = path.EndsWith("\\");
            string itemName = path.TrimEnd('\\').Split('\\').Last();
            string fileName = Path.Combine(Folder, path.TrimEnd('\\').Replace('\\', Path.DirectorySeparatorChar));
            EnvDTE.ProjectItem item = null;
            item = StandIn.Of<EnvDTE.ProjectItem>(("get_Name", a => itemName), ("get_FileCount", a => (short)1), ("get_FileNames", a => Solution.WindowsPath(fileName)),
                ("get_ProjectItems", a => isFolder ? Items(path) : StandIn.Of<EnvDTE.ProjectItems>(("get_Count", b => 0), ("GetEnumerator", b => new object[0].GetEnumerator()))),
                ("get_SubProject", a => null), ("get_ContainingProject", a => Dte),
                // A C# file has its code model (CodeModel.cs); any other item has none.
                ("get_FileCodeModel", a => !isFolder && Path.GetExtension(fileName) == ".cs" ? CodeModel.Of(item, fileName) : null),
                // Its full path, and the custom tool that makes code of it (the item's Generator in the project file).
                ("get_Properties", a => StandIn.Of<EnvDTE.Properties>(("Item", b => StandIn.Of<EnvDTE.Property>(
                    ("get_Value", c => (string)b[0] == "FullPath" ? Solution.WindowsPath(fileName)
                        : (string)b[0] == "CustomTool" ? (object)(string)Entry(path).Element(msbuild + "Generator") : throw new ArgumentException("VsHost: the item property " + b[0] + " is not there yet")),
                    ("set_Value", c =>
                    {
                        if ((string)b[0] != "CustomTool") throw new ArgumentException("VsHost: the item property " + b[0] + " is not there yet");
                        Entry(path).SetElementValue(msbuild + "Generator", c[0]);
                        Console.WriteLine("solution: {0}'s custom tool is {1}", path, c[0]);
                        return null;
                    }))))));
            return item;
        }

        /// <summary>The project file's entry of an item.</summary>
        private XElement Entry(string path)
        {
            return this.file.Root.Elements(msbuild + "ItemGroup").Elements().First(e => string.Equals((string)e.Attribute("Include"), path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens a file of the project in its designer, the active document (made with the text given,
        /// and named in the project, when it is not there).
        /// </summary>
        public void Open(string path, string text)
        {
            string fileName = Path.Combine(Folder, path.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(fileName))
            {
                File.WriteAllText(fileName, text);
                Add("Compile", path);
                Save();
            }
            EnvDTE.ProjectItem item = Item(path);
            this.solution.ActiveDocument = StandIn.Of<EnvDTE.Document>(("get_Name", a => item.Name), ("get_FullName", a => Solution.WindowsPath(fileName)),
                ("get_ProjectItem", a => item));
            Console.WriteLine("solution: {0} of {1} opened in the designer", path, this.name);
        }
    }
}

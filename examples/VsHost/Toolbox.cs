// VsHost: Visual Studio's Toolbox as the add-in asks it: the command Tools.InstallCommunityControls
// (DTE.ExecuteCommand) installs the controls of the assemblies copied under the user's
// "Visual Studio 2008\Controls" folder, a Toolbox tab for each folder below it.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VsHost
{
    static class Toolbox
    {
        /// <summary>The user's Visual Studio folder, which Visual Studio makes when it first starts.</summary>
        public static string UserFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Visual Studio 2008");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Tools.InstallCommunityControls: each public component class (with a constructor of no
        /// arguments, and not kept off the Toolbox by its ToolboxItem attribute) of each assembly
        /// below the Controls folder goes on the tab of its folder.
        /// </summary>
        public static void InstallCommunityControls()
        {
            string controls = Path.Combine(UserFolder(), "Controls");
            if (!Directory.Exists(controls))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(controls, "*.dll", SearchOption.AllDirectories))
            {
                string tab = Path.GetFileName(Path.GetDirectoryName(file));
                foreach (Type type in Shell.Types(Assembly.LoadFrom(file)).Where(t => t.IsPublic && !t.IsAbstract
                    && typeof(IComponent).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
                    && !ToolboxItemAttribute.None.Equals(TypeDescriptor.GetAttributes(t)[typeof(ToolboxItemAttribute)])))
                {
                    Console.WriteLine("toolbox: {0}: {1} ({2})", tab, type.Name, Path.GetFileName(file));
                }
            }
        }
    }
}

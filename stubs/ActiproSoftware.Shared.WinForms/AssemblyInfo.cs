// Stand-in for Actipro's ActiproSoftware.Shared.WinForms assembly: lets the wizard and syntax
// editor stand-ins read the fills they are given.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ActiproSoftware.Wizard.WinForms")]
[assembly: InternalsVisibleTo("ActiproSoftware.SyntaxEditor.WinForms")]

// VsHost: Visual Studio's code model of a C# file (ProjectItem.FileCodeModel), as far as the add-in
// reads it: the file's namespaces and classes, a class's members, a method's return type, access,
// static flag and parameters, and a parameter's type and text. The file is parsed with Roslyn
// (Microsoft.CodeAnalysis.CSharp), its types named through a compilation on the framework's library.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using EnvDTE;

namespace VsHost
{
    /// <summary>
    /// Each code element is a StandIn.Of object built from pairs of a member name and a function of
    /// the call's arguments. The functions capture the syntax node, the semantic model and the
    /// project item, so reading a collection such as CodeElements or Members builds that level's
    /// elements when its function runs.
    /// </summary>
    static class CodeModel
    {
        /// <summary>
        /// Names a type with its namespaces, containing types and type parameters. For example,
        /// class Inner nested in Outer in namespace N gives "N.Outer.Inner", and class Box&lt;T&gt;
        /// in N gives "N.Box&lt;T&gt;".
        /// </summary>
        private static readonly SymbolDisplayFormat FullName = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            genericsOptions: SymbolDisplayGenericsOptions.IncludeTypeParameters);

        /// <summary>The code model of a project item's C# file, read when it is asked for.</summary>
        public static FileCodeModel Of(ProjectItem item, string fileName)
        {
            // The file is read and parsed on every call, so the model reflects the text on disk at
            // that moment.
            string text = File.ReadAllText(fileName);
            SyntaxTree tree = CSharpSyntaxTree.ParseText(text);
            // The only reference is the assembly holding object, so only types declared in the
            // file or in that library bind to symbols with their full names.
            SemanticModel model = CSharpCompilation.Create("CodeModel", new[] { tree },
                new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }).GetSemanticModel(tree);
            // file is declared before it is assigned so that the CodeElements function can capture
            // the variable and pass the finished object as the top-level elements' parent when it
            // runs later.
            FileCodeModel file = null;
            file = StandIn.Of<FileCodeModel>(("get_Parent", a => item), ("get_Language", a => CodeModelLanguageConstants.vsCMLanguageCSharp),
                ("get_CodeElements", a => Elements(((CompilationUnitSyntax)tree.GetRoot()).Members.Select(m => Element(m, file, model, item, text)))));
            return file;
        }

        /// <summary>A collection of code elements (Item by its 1-based index or by name).</summary>
        private static CodeElements Elements(IEnumerable<CodeElement> elements)
        {
            // Element returns null for declarations it does not model, such as structs or
            // interfaces; they are dropped here, so Count and the indexes cover only the modelled
            // ones.
            CodeElement[] list = elements.Where(e => e != null).ToArray();
            // A string argument finds the first element of that name, and First throws when there
            // is none. Any other argument is a 1-based index: with three elements, Item(3) is
            // list[2], and Item(0) is out of range.
            return StandIn.Of<CodeElements>(("get_Count", a => list.Length), ("GetEnumerator", a => list.GetEnumerator()),
                ("Item", a => a[0] is string ? list.First(e => e.Name == (string)a[0]) : list[System.Convert.ToInt32(a[0]) - 1]));
        }

        /// <summary>
        /// The element of a declaration: a namespace, a class, a method or constructor (a function),
        /// or a field or property of a class (Kind and Name only); null for any other.
        /// </summary>
        private static CodeElement Element(MemberDeclarationSyntax node, object parent, SemanticModel model, ProjectItem item, string text)
        {
            // A namespace's Name is its dotted name as written, while FullName adds the enclosing
            // namespaces. For example, namespace B inside namespace A gives Name "B" and FullName
            // "A.B".
            NamespaceDeclarationSyntax ns = node as NamespaceDeclarationSyntax;
            if (ns != null)
            {
                CodeElement element = null;
                // element is assigned after the lambdas are made, because the Members function
                // passes it as its children's parent. The cast relies on the object also being
                // built for CodeElement.
                element = (CodeElement)StandIn.Of<CodeNamespace>(new[] { typeof(CodeElement) }, ("get_Kind", a => vsCMElement.vsCMElementNamespace),
                    ("get_Name", a => ns.Name.ToString()), ("get_FullName", a => model.GetDeclaredSymbol(ns).ToDisplayString(FullName)),
                    ("get_Parent", a => parent), ("get_ProjectItem", a => item),
                    ("get_Members", a => Elements(ns.Members.Select(m => Element(m, element, model, item, text)))));
                return element;
            }
            // Only class declarations match here; struct and interface declarations fall through
            // to null.
            ClassDeclarationSyntax type = node as ClassDeclarationSyntax;
            if (type != null)
            {
                // The symbol's Name carries no type parameters, but FullName does: class Box<T> in
                // N gives "Box" and "N.Box<T>".
                INamedTypeSymbol symbol = model.GetDeclaredSymbol(type);
                CodeElement element = null;
                element = (CodeElement)StandIn.Of<CodeClass>(new[] { typeof(CodeElement) }, ("get_Kind", a => vsCMElement.vsCMElementClass),
                    ("get_Name", a => symbol.Name), ("get_FullName", a => symbol.ToDisplayString(FullName)), ("get_Access", a => Access(symbol)),
                    ("get_Parent", a => parent), ("get_ProjectItem", a => item),
                    ("get_Members", a => Elements(type.Members.Select(m => Element(m, element, model, item, text)))));
                return element;
            }
            BaseMethodDeclarationSyntax method = node as BaseMethodDeclarationSyntax;
            // method is null for any other kind of member, and then both tests are false;
            // operators and destructors are not modelled.
            if (method is MethodDeclarationSyntax || method is ConstructorDeclarationSyntax)
            {
                IMethodSymbol symbol = model.GetDeclaredSymbol(method);
                // A constructor symbol is named ".ctor", so the class's name stands in. For
                // example, a constructor of N.Box gives Name "Box" and FullName "N.Box.Box", and
                // its return type is void.
                string name = symbol.MethodKind == MethodKind.Constructor ? symbol.ContainingType.Name : symbol.Name;
                return (CodeElement)StandIn.Of<CodeFunction>(new[] { typeof(CodeElement) }, ("get_Kind", a => vsCMElement.vsCMElementFunction),
                    ("get_Name", a => name), ("get_FullName", a => symbol.ContainingType.ToDisplayString(FullName) + "." + name),
                    ("get_Type", a => TypeRef(symbol.ReturnType)), ("get_Access", a => Access(symbol)), ("get_IsShared", a => symbol.IsStatic),
                    ("get_Parent", a => parent), ("get_ProjectItem", a => item),
                    ("get_Parameters", a => Elements(method.ParameterList.Parameters.Select(p => Parameter(p, model, item, text)))));
            }
            if (node is FieldDeclarationSyntax || node is PropertyDeclarationSyntax)
            {
                // A field declaration with several variables, such as "int a, b;", gives one
                // element, named after its first variable "a".
                string name = node is PropertyDeclarationSyntax ? ((PropertyDeclarationSyntax)node).Identifier.Text : ((FieldDeclarationSyntax)node).Declaration.Variables.First().Identifier.Text;
                return StandIn.Of<CodeElement>(("get_Kind", a => node is PropertyDeclarationSyntax ? vsCMElement.vsCMElementProperty : vsCMElement.vsCMElementVariable),
                    ("get_Name", a => name), ("get_ProjectItem", a => item));
            }
            return null;
        }

        /// <summary>
        /// A parameter's StartPoint offers one edit point whose GetText(n) returns up to n
        /// characters from the parameter's first token, leading trivia excluded. The count is cut
        /// at the end of the text: with a text of 100 characters, a start of 90 and n = 20, it
        /// returns 10.
        /// </summary>
        private static CodeElement Parameter(ParameterSyntax node, SemanticModel model, ProjectItem item, string text)
        {
            IParameterSymbol symbol = model.GetDeclaredSymbol(node);
            // Its text from where it starts (its modifiers first), as an edit point reads it.
            TextPoint start = StandIn.Of<TextPoint>(("CreateEditPoint", a => StandIn.Of<EditPoint>(
                ("GetText", b => text.Substring(node.SpanStart, System.Math.Min(System.Convert.ToInt32(b[0]), text.Length - node.SpanStart))))));
            // A parameter has no Parent, and its FullName is its bare name.
            return (CodeElement)StandIn.Of<CodeParameter>(new[] { typeof(CodeElement) }, ("get_Kind", a => vsCMElement.vsCMElementParameter),
                ("get_Name", a => symbol.Name), ("get_FullName", a => symbol.Name), ("get_Type", a => TypeRef(symbol.Type)),
                ("get_StartPoint", a => start), ("get_ProjectItem", a => item));
        }

        /// <summary>A type as the code model names it: as written in C# (AsString), its full name and its kind.</summary>
        private static CodeTypeRef TypeRef(ITypeSymbol type)
        {
            // AsString uses Roslyn's default display, which gives keywords for built-in types,
            // while AsFullName uses FullName: int gives "int" and "System.Int32".
            return StandIn.Of<CodeTypeRef>(("get_AsString", a => type.ToDisplayString()), ("get_AsFullName", a => type.ToDisplayString(FullName)),
                ("get_TypeKind", a => TypeKind(type)));
        }

        private static vsCMTypeRef TypeKind(ITypeSymbol type)
        {
            // Arrays are tested first because an array's SpecialType is None; int[] gives Array,
            // not Int.
            if (type.TypeKind == Microsoft.CodeAnalysis.TypeKind.Array)
            {
                return vsCMTypeRef.vsCMTypeRefArray;
            }
            switch (type.SpecialType)
            {
                case SpecialType.System_Void: return vsCMTypeRef.vsCMTypeRefVoid;
                case SpecialType.System_String: return vsCMTypeRef.vsCMTypeRefString;
                case SpecialType.System_Object: return vsCMTypeRef.vsCMTypeRefObject;
                case SpecialType.System_Byte: return vsCMTypeRef.vsCMTypeRefByte;
                case SpecialType.System_Char: return vsCMTypeRef.vsCMTypeRefChar;
                case SpecialType.System_Int16: return vsCMTypeRef.vsCMTypeRefShort;
                case SpecialType.System_Int32: return vsCMTypeRef.vsCMTypeRefInt;
                case SpecialType.System_Int64: return vsCMTypeRef.vsCMTypeRefLong;
                case SpecialType.System_Single: return vsCMTypeRef.vsCMTypeRefFloat;
                case SpecialType.System_Double: return vsCMTypeRef.vsCMTypeRefDouble;
                case SpecialType.System_Decimal: return vsCMTypeRef.vsCMTypeRefDecimal;
                case SpecialType.System_Boolean: return vsCMTypeRef.vsCMTypeRefBool;
                // Every other type, including unsigned and user-defined types, is CodeType; uint,
                // for example, gives vsCMTypeRefCodeType.
                default: return vsCMTypeRef.vsCMTypeRefCodeType;
            }
        }

        private static vsCMAccess Access(ISymbol symbol)
        {
            switch (symbol.DeclaredAccessibility)
            {
                case Accessibility.Public: return vsCMAccess.vsCMAccessPublic;
                case Accessibility.Protected: return vsCMAccess.vsCMAccessProtected;
                case Accessibility.Internal: return vsCMAccess.vsCMAccessProject;
                // ProtectedOrInternal is "protected internal". Private, "private protected" and
                // any other accessibility all fall to the default of Private.
                case Accessibility.ProtectedOrInternal: return vsCMAccess.vsCMAccessProjectOrProtected;
                default: return vsCMAccess.vsCMAccessPrivate;
            }
        }
    }
}

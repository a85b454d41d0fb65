/*
 * Resolves plug-in code named by text of the form handler!TypeName!MethodName, then calls it or
 * attaches it to a menu. The handler part selects a PluginHandler from
 * UiConfigLoader.HandlersById, or the current UI element's handler when that part is empty, and
 * the assembly that handler supplies is searched for the type and method. TryInvokeByName chains
 * the lookup and a static call, and TryAttachClickHandler wires a resolved method to a menu item's
 * Click event. The other Try methods turn exceptions into a false result. The rest are non-generic
 * IComparer classes and small string checks.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcxml
{
    public class EmptyHolder
    {
        public EmptyHolder() { }
    }

    public class MethodResolver
    {
        public MethodResolver() { }
        /// <summary> try to get method, which has paramblock t </summary>
        public static bool TryGetMethodWithTypes(string cmddef, Type[] t, out MethodInfo targetmeth)
        {
            // Example: for Tools!Ns.Cmds!Run with t holding typeof(string), the parts are Tools,
            // Ns.Cmds and Run, and overloads of Run are chosen by the types in t. A missing part,
            // an unknown type or any other exception ends in the catch and returns false with
            // targetmeth null.
            bool tryresult = false;

            targetmeth = null;

            try
            {
                // split tools path format
                string[] parts = cmddef.Split('!');

                Assembly asm = null;
                PluginHandler handler = null;
                // An empty first part, as in !Ns.Cmds!Run, selects the handler registered under
                // the current UI element's text.
                if (parts[0] == null || parts[0].Length == 0)
                    handler = (PluginHandler)UiConfigLoader.HandlersById[UserUIElem.current.ToString()];
                else
                    handler = (PluginHandler)UiConfigLoader.HandlersById[parts[0]];
                // Without a handler or an assembly the method returns false without reaching the
                // type lookup.
                if (handler != null)
                    asm = handler.GetAssembly();
                if (asm != null)
                {
                    asm.GetTypes();
                    Type cl = asm.GetType(parts[1]);
                    cl.GetMethods();
                    targetmeth = cl.GetMethod(parts[2], t);
                    if (targetmeth != null)
                        tryresult = true;
                }
            }
            catch (Exception)
            {
                tryresult = false;
            }

            return tryresult;
        }
        /// <summary> try to get method w/o params </summary>
        public static bool TryGetMethod(string cmddef, out MethodInfo targetmeth)
        {
            // Same lookup as TryGetMethodWithTypes, but by name alone. If the type has several
            // public overloads of that name, GetMethod throws AmbiguousMatchException and the
            // result is false.
            bool tryresult = false;

            targetmeth = null;

            try
            {
                // split tools path format
                string[] parts = cmddef.Split('!');

                Assembly asm = null;
                PluginHandler handler = null;
                if (parts[0] == null || parts[0].Length == 0)
                    handler = (PluginHandler)UiConfigLoader.HandlersById[UserUIElem.current.ToString()];
                else
                    handler = (PluginHandler)UiConfigLoader.HandlersById[parts[0]];
                if (handler != null)
                    asm = handler.GetAssembly();
                if (asm != null)
                {
                    asm.GetTypes();
                    Type cl = asm.GetType(parts[1]);
                    cl.GetMethods();
                    targetmeth = cl.GetMethod(parts[2]);
                    if (targetmeth != null)
                        tryresult = true;
                }
            }
            catch (Exception)
            {
                tryresult = false;
            }

            return tryresult;
        }

        /// <summary> try to get type </summary>
        public static bool TryGetType(string typedef, out Type targettype)
        {
            // Uses only the first two parts, so handler!Ns.Type is enough and any further parts
            // are ignored; a type that is not found gives false.
            bool tryresult = false;

            targettype = null;

            try
            {
                // split tools path format
                string[] parts = typedef.Split('!');

                Assembly asm = null;
                PluginHandler handler = null;
                if (parts[0] == null || parts[0].Length == 0)
                    handler = (PluginHandler)UiConfigLoader.HandlersById[UserUIElem.current.ToString()];
                else
                    handler = (PluginHandler)UiConfigLoader.HandlersById[parts[0]];
                if (handler != null)
                    asm = handler.GetAssembly();
                if (asm != null)
                {
                    asm.GetTypes();
                    targettype = asm.GetType(parts[1]);
                    if (targettype != null)
                        tryresult = true;
                }
            }
            catch (Exception)
            {
                tryresult = false;
            }

            return tryresult;
        }
        //
        // TryParse-style enum parsing
        //
        public static bool TryParseObjectType(string str, out ObjectType result)
        {
            // Enum.Parse here is case-sensitive and also accepts numeric text and comma-separated
            // names; on failure the result stays ObjectType.NONE.
            bool tryresult = false;
            result = ObjectType.NONE;
            try
            {
                result = (ObjectType)Enum.Parse(typeof(ObjectType), str);
                tryresult = true;
            }
            catch
            {
                tryresult = false;
            }
            return tryresult;
        }
        public static bool TryParseShortcut(string str, out Shortcut result)
        {
            // Same pattern for the Windows Forms Shortcut enum; on failure the result stays
            // Shortcut.None.
            bool tryresult = false;
            result = Shortcut.None;
            try
            {
                result = (Shortcut)Enum.Parse(typeof(Shortcut), str);
                tryresult = true;
            }
            catch
            {
                tryresult = false;
            }
            return tryresult;
        }

        /// <summary> can attach via reflection </summary>
        public static bool TryAttachClickHandler(MethodInfo targetmeth, ref MenuItem menu)
        {
            // Binds the method as an EventHandler with no target, so it must be static and take
            // (object, EventArgs); CreateDelegate throws on a mismatch, and nothing here catches
            // it. Each call adds another subscription, so attaching twice runs the method twice
            // per click.
            bool tryresult = false;
            if (targetmeth == null)
                return tryresult;
            if (menu == null)
                return tryresult;
            Delegate d = Delegate.CreateDelegate(typeof(EventHandler), targetmeth);
            Type t = menu.GetType();
            EventInfo e = t.GetEvent("Click");
            // point at the (new) event handler
            e.AddEventHandler(menu, d);
            tryresult = true;
            return tryresult;
        }
        /// <summary> dynamic invoke </summary>
        public static bool TryInvokeForBool(MethodInfo targetmeth, object owner, object[] args, out bool result)
        {
            // Pass null as owner for a static method. An invocation error, or a return value that
            // is not a bool, sets both the flag and result to false.
            bool tryresult = false;
            result = false;
            try
            {
                if (targetmeth != null)
                {
                    result = (bool)targetmeth.Invoke(owner, args);
                    tryresult = true;
                }
            }
            catch
            {
                tryresult = false;
            }
            return tryresult;
        }
        /// <summary> dynamic invoke </summary>
        public static bool TryInvokeByName(string cmddef, object[] args)
        {
            // Here the return value is the invoked method's own bool, so false means either a
            // failed lookup or call, or a method that returned false. The call is always static,
            // with a null target.
            bool tryresult = false;
            try
            {
                if (StringUtils.HasText(cmddef))
                {
                    MethodInfo targetmeth = null;
                    // The runtime type of each argument becomes the lookup signature; a null
                    // element throws in GetType, and the catch returns false.
                    Type[] parmtypes = new Type[args == null ? 0 : args.Length];
                    if (args != null && args.Length > 0)
                    {
                        int copy = 0;
                        foreach (object o in args)
                        {
                            parmtypes[copy] = o.GetType();
                            copy++;
                        }
                        if (TryGetMethodWithTypes(cmddef, parmtypes, out targetmeth))
                        {
                            if (targetmeth != null)
                            {
                                tryresult = (bool)targetmeth.Invoke(null, args);
                            }
                        }
                    }
                    else
                    {
                        // With no arguments the method is looked up by name only, so an overloaded
                        // name fails.
                        if (TryGetMethod(cmddef, out targetmeth))
                        {
                            if (targetmeth != null)
                            {
                                tryresult = (bool)targetmeth.Invoke(null, args);
                            }
                        }
                    }
                }
            }
            catch
            {
                tryresult = false;
            }
            return tryresult;
        }
    }
    /// <summary>
    /// Compares two objects by the value a named public parameterless method returns, looked up on
    /// each object's own type. For a property, name must be the getter's name, such as get_Name. The
    /// returned values must implement IComparable.
    /// </summary>
    public class PropertyComparer : System.Collections.IComparer
    {
        private string methodName;
        private string order;
        public PropertyComparer(string name, string sortOrder)
        {
            methodName = name;
            order = sortOrder; 
        }
        public int Compare(Object x, Object y)
        {
            System.IComparable xValue = (System.IComparable)(x.GetType().GetMethod(methodName).Invoke(x, null));
            System.IComparable yValue = (System.IComparable)(y.GetType().GetMethod(methodName).Invoke(y, null));
            // With order DSC, in any case, the result is xValue.CompareTo(yValue); any other order,
            // including null, swaps the operands. Example: values 1 and 2 give a negative result
            // with DSC and a positive one otherwise.
            if (order != null)
            {
                if (order.ToUpper().Equals("DSC"))
                    return xValue.CompareTo(yValue);
            }
            return yValue.CompareTo(xValue);
        }
    }
    public class DefaultComparer : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // Both operands must implement IComparable; otherwise the cast throws
            // InvalidCastException.
            return ((IComparable)x).CompareTo(((IComparable)y));
        }
    }
    public class ReverseComparer : System.Collections.IComparer
    {
        /// <summary> default collation </summary>
        private System.Collections.IComparer localcomparer;

        public ReverseComparer() { this.InitializeComparer(null); }

        public ReverseComparer(System.Collections.IComparer c) { this.InitializeComparer(c); }

        /// <summary>
        /// A null comparer falls back to DefaultComparer, so both constructors leave a usable inner
        /// comparer.
        /// </summary>
        private void InitializeComparer(System.Collections.IComparer c)
        {
            if (c == null)
                localcomparer = new DefaultComparer();
            else
                localcomparer = c;
        }

        /// <summary> object comparer </summary>
        public int Compare(object x, object y)
        {
            // Swapping the operands inverts the order. For 1 and 2 the inner DefaultComparer
            // receives (2, 1) and returns a positive value, so a sort comes out descending.
            return localcomparer.Compare(y, x);
        }
    }
    public class StringUtils
    {
        public StringUtils()
        {
        }

        /// <summary> not empty string </summary>
        public static bool HasText(string p)
        {
            // Whitespace counts as text; only null and the empty string return false.
            bool result = false;
            if (p != null)
            {
                if (p.Length != 0)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary> only letters, digits and underscores </summary>
        public static bool IsSimpleIdentifier(string p)
        {
            // Only ASCII letters, digits and underscores pass. An empty string contains no invalid
            // character, so it returns true.
            Regex invalid = new Regex("[^a-zA-Z0-9_]");
            return !invalid.IsMatch(p);
        }

        /// <summary> SQL literal quote normalization </summary>
        public static bool TryEscapeQuotes(ref string orig)
        {
            // Doubles every double quote, so a"b becomes a""b. Null or empty input is left as it
            // is and still returns true.
            bool Result = false;
            try
            {
                if (StringUtils.HasText(orig))
                {
                    // construct a StringBuilder class instance and apply its Replace method
                    StringBuilder sb = new StringBuilder(orig);
                    sb.Replace("\"", "\"\"");
                    // convert back into a String class instance
                    orig = sb.ToString();
                }
                Result = true;
            }
            catch
            {
                Result = false;
            }
            return Result;
        }
    }
}

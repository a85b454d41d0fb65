using System.Collections.Generic;
using IBM.Data.Tools.db2vutlx;
using System.Reflection;     

namespace IBM.Data.Tools.Debugger.Unified
{
  /// <summary>
  /// Stores objects with named keys to allow objects to be shared amongst independant components of the process
  /// </summary>
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ObjectMap
  {
    const string fileName = "ObjectMap.cs";
    private static CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

    /// <summary>
    /// The map is created once per AppDomain, before any member is used, so every component in the
    /// process shares the same table.
    /// </summary>
    static ObjectMap()
    {
      Trace tr = new Trace("static ObjectMap.ObjectMap()", traceDebugger, 5, fileName);
      objects = new Dictionary<string, object>();
      tr.exit(0, 0);
    }

    /// <summary>
    /// Registering a name that already exists replaces the earlier object without any error.
    /// </summary>
    public static void RegisterObject(string name, object pool)
    {
      Trace tr = new Trace("ObjectMap.RegisterObject(string, object)", traceDebugger, 5, fileName);

      tr.text(0, "Registering object name " + name);
      // add an object to the table
      lock (typeof(ObjectMap))
      {
        objects[name] = pool;
      }

      tr.exit(0, 0);
    }

    /// <summary>
    /// remove an obects from the table
    /// </summary>
    /// <param name="name">the name of the object to remove</param>
    public static void UnregisterObject(string name)
    {
      Trace tr = new Trace("ObjectMap.UnregisterObject(string)", traceDebugger, 5, fileName);
      tr.text(0, "Unregistering object name " + name);

      // remove an object from the table
      lock (typeof(ObjectMap))
      {
        // Removing a name that is not registered does nothing.
        objects.Remove(name);
      }

      tr.exit(0, 0);
    }

    /// <summary>
    /// get an previously stored object from the map
    /// </summary>
    /// <param name="name">the name of the object to get</param>
    /// <returns>the object</returns>
    public static object GetObject(string name)
    {
      Trace tr = new Trace("ObjectMap.GetObject(string)", traceDebugger, 5, fileName);
      tr.text(0, "Getting object name " + name);

      object o = null;

      lock (typeof(ObjectMap))
      {
        if (objects.ContainsKey(name) == true)
        {
          o = objects[name];
        }
        else
        {
          o = null;
        }
      }

      tr.exit(0, (o == null) ? 0 : 1);
      return o;
    }

    private static Dictionary<string, object> objects;
  }
}

using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// Unified Object Map Class: An Object Map to help maintain the reference to certain objects and provide them using there name.
    /// </summary>
    [ComVisible(false)]
    public class ObjectMap
    {

        #region Static methods and datamembers

        /// <summary>
        /// File name for tracing
        /// </summary>
        private const string fileName = "ObjectMap.cs";
        private const TraceWriter.TraceCategory traceDebugger = TraceWriter.TraceCategory.Debugger;

        private static Dictionary<string, object> objects;

        static ObjectMap()
        {
            // Get the Function tracer for the function
            TraceScope tracer = new TraceScope(fileName, traceDebugger, 5, "ObjectMap");

            objects = new Dictionary<string, Object>();

            // Exit now...
            tracer.a(0, 0);

        }

        /// <summary>
        /// Static method to register an object with the ObjectMap.
        /// </summary>
        /// <param name="name">User name identifier to access the object.</param>
        /// <param name="pool">The object that is being stored in the object map.</param>
        public static void RegisterObject(string name, object pool)
        {
            // Get the Function tracer for the function
            TraceScope tracer = new TraceScope(fileName, traceDebugger, 5, "RegisterObject");

            // Trace the object name
            tracer.c(0, "Insert an object in the object map. Name: " + name);

            // Lock the resource before insertion
            lock (typeof(ObjectMap))
            {
                objects[name] = pool;
            }
            // Exit now...
            tracer.a(0, 0);
        }
        
        /// <summary>
        /// Static method to unregister an object from the ObjectMap.
        /// </summary>
        /// <param name="name">User name identifier to access the object.</param>
        public static void UnregisterObject(string name)
        {
            // Get the Function tracer for the function
            TraceScope tracer = new TraceScope(fileName, traceDebugger, 5, "UnregisterObject");

            // Trace the object name
            tracer.c(0, "Delete an object in the object map. Name: " + name);

            // Lock the resource before removal
            lock (typeof(ObjectMap))
            {
                objects.Remove(name);
            }

            // Exit now...
            tracer.a(0, 0);

        }
        
        /// <summary>
        /// Static method to retrieve an object from the ObjectMap.
        /// </summary>
        /// <param name="name">User name identifier to access the object.</param>
        public static object GetObject(string name)
        {
            // Get the Function tracer for the function
            TraceScope tracer = new TraceScope(fileName, traceDebugger, 5, "GetObject");

            // Trace the object name
            tracer.c(0, "Get an object from the object map. Name: " + name);

            object o =  null;
            // lock the resource before retrieval
            lock (typeof(ObjectMap))
            {
                if (objects.ContainsKey(name))
                    o = objects[name];
                else
                    o = null;
            }


            // Exit now...
            tracer.a(0, (o == null ? 0: 1));

            return o;
        }

        #endregion
    }
}

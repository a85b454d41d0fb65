/*
 * Chooses the command builder for a debug run from the platform name and version found in the
 * settings' connection XML. Only five named platforms and unix_name yield a builder, and only at
 * v8 or v9. Every other combination, including missing connection data, raises
 * DebuggingNotSupportedException, so the method never returns null. Entry and exit are passed to
 * trace with the codes in StatusCodes.
 */
using System;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Tasks
{
    using System.Xml.Xsl;

    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.Utilities.Common;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommandBuilderFactory
    {
        private struct StatusCodes
        {
            /// <summary>
            /// Values passed to the trace calls at method entry and exit.
            /// </summary>
            public static int Found = 1;
            public static int Reported = 2;
        }

        /// <summary>
        /// Factory to create a valid DBCommandBuilder object based on the passed-in debugging settings.
        /// </summary>
        /// <param name="debuggingSettings">
        /// A <see cref="IBM.Data.Tools.db2vcxml.DebuggingSettings" /> object
        /// </param>
        /// <returns>
        /// A valid DBCommandBuilder object based on the passed-in debugging settings
        /// </returns>
        /// <exception cref="System.ArgumentException">The debuggingSettings object passed-in is null</exception>
        public static ICommandProvider CreateDBCommandBuilder(DebuggingSettings debuggingSettings)
        {
            trace.a("DBCommandBuilderFactory.createDBCommandBuilder(DebuggingSettings)", traceLevel, 4, sourceFile, StatusCodes.Found);
            if (debuggingSettings == null)
            {
              trace.a(0, "debuggingSettings == null", 0);
              throw new ArgumentException("debuggingSettings");
            }
            ICommandProvider builder = null;

            // Both start undefined and keep those values when the connection XML or the
            // ConnectionInfo from XmlLoader.a is null, which sends control to the default case
            // below.
            DbPlatformName platformName = DbPlatformName.undefined_name;

            DbPlatformVersion platformVersion = DbPlatformVersion.undefined_version;

            XmlNode connectionXml = debuggingSettings.getConnectionXml();

            if (connectionXml != null)
            {
                ConnectionInfo info = XmlLoader.a(connectionXml);

                if (info != null)
                {
                    platformName = info.GetPlatformName();

                    trace.c(0, String.Format("server type is {0}", platformName.ToString()));

                    platformVersion = info.GetPlatformVersion();
                    trace.c(0, String.Format("serverVersion is {0}", platformVersion.ToString()));
                }                                                
            }

            switch (platformName)
            {
                // cloudscape_name and every name not listed, including undefined_name, throw.
                case DbPlatformName.cloudscape_name:
                default:
                    {
                        throw new DebuggingNotSupportedException();
                    }
                case DbPlatformName.informix_name:
                case DbPlatformName.sunone_name:
                case DbPlatformName.sqlserver_name:
                case DbPlatformName.oracle_name:
                case DbPlatformName.mysql_name:
                    {
                        // Example: oracle_name with v9_version gives a DB2CommandBuilder, while
                        // oracle_name with undefined_version throws.
                        switch (platformVersion)
                        {
                            case DbPlatformVersion.v8_version:
                            case DbPlatformVersion.v9_version:
                                {
                                    builder = new DB2CommandBuilder(debuggingSettings);
                                    break;
                                }
                            default:
                                {
                                    throw new DebuggingNotSupportedException();
                                }
                        }
                        break;
                    }
                case DbPlatformName.unix_name:
                    {
                        // unix_name is the only platform mapped to DebugCommandBuilder, again only
                        // for v8 and v9.
                        switch (platformVersion)
                        {
                            case DbPlatformVersion.v8_version:
                            case DbPlatformVersion.v9_version:
                                {
                                    builder = new DebugCommandBuilder(debuggingSettings);
                                    break;
                                }
                            default:
                                {
                                    throw new DebuggingNotSupportedException();
                                }
                        }
                        break;
                    }
            }
            // Every path without a builder has already thrown, so reaching here always passes 1 as
            // the second argument.
            trace.a(StatusCodes.Reported, builder != null ? 1 : 0);

            return builder;
        }

        private static TraceLog trace = new TraceLog();
        private static TraceLog auxTrace = new TraceLog();
        /// <summary>
        /// Passed to trace.a on entry together with sourceFile.
        /// </summary>
        private static TraceLog.TraceLevel traceLevel = TraceLog.TraceLevel.e;
        private static String sourceFile = "DBCommandBuilder.cs";
    }
}

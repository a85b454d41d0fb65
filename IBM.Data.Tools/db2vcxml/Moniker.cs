/*
 * Builds and parses text monikers that name a database routine or statement as ten colon-separated
 * fields, starting with db2sql and the routine type. Moniker's string constructor splits and
 * URL-decodes these fields, and ToString rebuilds them, URL-encoding each free-text value so a
 * value can never contain the separator. On the way out, ToString strips password entries from the
 * connection string. RoutineType keeps a case-insensitive registry of the type names created by
 * Moniker's static fields, so parsing maps the type field back to the shared instance.
 * VariableMoniker appends one more encoded field, a variable name, and MonikerFormatException
 * reports malformed text.
 */
using System;
using IBM.Data.Tools.db2vutlx;
using HttpUtil = System.Web.HttpUtility;
using Encoding = System.Text.Encoding;
using Regex = System.Text.RegularExpressions.Regex;
using System.Text;
using System.Collections.Generic;




namespace IBM.Data.Tools.db2vcxml
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class Moniker
    {
        /// <summary>
        /// Type of routine identified.  Simple routine types have publicly accessible
        /// singletons on the Moniker class.
        /// </summary>
        public sealed class RoutineType
        {
            private string m_name;
            /// <summary>
            /// Registry of every constructed RoutineType, keyed by name through
            /// CaseInsensitiveStringComparer. Both FromString("sp") and FromString("SP") therefore
            /// return SPType.
            /// </summary>
            private static Dictionary<string,RoutineType> s_types = new Dictionary<string,RoutineType>( new CaseInsensitiveStringComparer());
            

    #region Trace
            
            /// <summary>
            /// Each enter is paired with exit on success, but error paths log through error and
            /// then throw without calling exit.
            /// </summary>
            private static CTrace CtorTrace = new CTrace();

            private static CTrace FromStringTrace = new CTrace();


            private static string fileName = "Moniker.cs";
            private static int level = 1;


    #endregion

            /// <summary>
            /// Each instance registers itself. Dictionary.Add throws ArgumentException if a name
            /// equal to this one, ignoring case, is already present, so each type name can be
            /// created only once.
            /// </summary>
            internal RoutineType(string name)
            {
                CtorTrace.enter("Moniker.RoutineType.RoutineType", CTrace.traceComponents.MONIKER, level, fileName, 0);
                m_name = name;
            
                s_types.Add(name, this);
                CtorTrace.exit(0, 0);
            }

        

            /// <summary>
            /// Maps the routine-type field of a moniker string to its registered instance. Parsed
            /// monikers therefore share instances with SPType, UDFType and the others, and can be
            /// compared by reference. An unknown name raises MonikerFormatException.
            /// </summary>
            internal static RoutineType FromString(string TypeName)
            {
                FromStringTrace.enter("Moniker.RoutineType.FromString", CTrace.traceComponents.MONIKER, level, fileName, 0);
                RoutineType rType;
                if (!s_types.TryGetValue(TypeName, out rType))
                {
                    FromStringTrace.error(0, String.Format("Unrecognized routine type: {0}", TypeName) , 0);
                    throw new MonikerFormatException( String.Format("Unrecognized routine type: {0}", TypeName));
                }
                FromStringTrace.exit(0, 0);
                return rType;
            }

          
            public string TypeName
            {
                get
                {
                    return m_name;
                }
            }

            public override string ToString()
            {
                return m_name;
            }
        }


        /// <summary>
        /// Literal that must be the first field of every moniker string. The string constructor
        /// rejects any other value, comparing case-sensitively.
        /// </summary>
        private static readonly string s_protocol = "db2sql";
        /// <summary>
        /// Free-text fields are encoded with UrlEncodeUnicode before joining, which turns a colon
        /// inside a value into an escape. A value therefore cannot split a field when parsed.
        /// </summary>
        internal static readonly char s_separator = ':';

        /// <summary>
        /// A stored procedure.
        /// </summary>
        // Public, as several code paths need to tell if a moniker describes an SP or not.
        public static readonly RoutineType SPType = new RoutineType("SP");
        /// <summary>
        /// A user defined function.
        /// </summary>
        public static readonly RoutineType UDFType = new RoutineType("UDF");
        /// <summary>
        /// A trigger.
        /// </summary>
        public static readonly RoutineType TriggerType = new RoutineType("trigger");

        // We need to be able to have statement monikers as well as trigger, SP, UDF ones.
        public static readonly RoutineType StatementType = new RoutineType("Statement");

        private RoutineType m_type;
        private string m_name;
        private string m_schema;
        private string m_specificName;
        private string m_specificSchema;
        private string m_version;
        private string m_connectionString;
        private string m_providerName;

        #region Trace
        
        private static CTrace CtorTrace = new CTrace();

        private static CTrace FromStringTrace = new CTrace();

        private static CTrace ToStringTrace = new CTrace();


        private static string fileName = "Moniker.cs";
        private static int level = 1;


        #endregion

        
        /// <summary>
        /// Stores the strings exactly as given. Unlike the property setters, it does not turn null
        /// into an empty string.
        /// </summary>
        public Moniker( Moniker.RoutineType Type, string Name, string Schema,string SpecificName, string ConnectionString, string ProviderName, string SpecificSchema, string Version)
        {
            CtorTrace.enter("Moniker.Moniker", CTrace.traceComponents.MONIKER, level, fileName, 0);

            if (Type == null)
            {
                throw new ArgumentNullException("Type");
            }
                                   
            m_type = Type;
            m_name = Name;
            m_schema = Schema;
            m_specificName = SpecificName;
            m_connectionString = ConnectionString;
            m_providerName = ProviderName;
            m_specificSchema = SpecificSchema;
            m_version = Version;

            CtorTrace.exit(0, 0);
        }
       
        private Moniker()
        {
        }
        
        /// <summary>
        /// Parses text of the form ToString produces. The text must have exactly ten fields and
        /// begin with db2sql; the second field is looked up as a routine type, and the remaining
        /// fields are URL-decoded. For example, an encoded colon in a name comes back as a colon.
        /// </summary>
        public Moniker(string monikerString)
        {
            FromStringTrace.enter("Moniker.Moniker", CTrace.traceComponents.MONIKER, level, fileName, 0);
            if (monikerString == null)
            {
                throw new ArgumentNullException("monikerString");
            }

            int fieldCount = (int)Fields.fieldCount;

            // Split keeps empty fields, so an empty value between two separators still counts
            // toward the required ten. An unencoded colon in any value adds a field and makes the
            // count check fail.
            string[] fields = monikerString.Split(new char[] { s_separator });

            if (fields.Length != fieldCount)
            {
                FromStringTrace.error(0, "Wrong number of fields in moniker" , 0);
                throw new MonikerFormatException("Wrong number of fields in moniker");
            }

            if (fields[(int)Fields.protocol] != s_protocol)
            {
                FromStringTrace.error(0, String.Format("Unrecognized moniker protocol: {0}", fields[(int)Fields.protocol]), 0);
                throw new MonikerFormatException(String.Format("Unrecognized moniker protocol: {0}", fields[(int)Fields.protocol]));
            }

            m_type = Moniker.RoutineType.FromString(fields[(int)Fields.routineType]);
            // UrlEncodeUnicode writes non-ASCII characters as %uXXXX escapes, which UrlDecode
            // reads back, so names in any script round-trip.
            m_name = HttpUtil.UrlDecode(fields[(int)Fields.name]);
            m_schema = HttpUtil.UrlDecode(fields[(int)Fields.schema]);
            // The specific name is read from the actualSpecificName slot. This constructor does
            // not read the specificName slot back.
            m_specificName = HttpUtil.UrlDecode(fields[(int)Fields.actualSpecificName]);
            
            m_specificSchema = HttpUtil.UrlDecode( fields[(int)Fields.specificSchema]);
            m_version = HttpUtil.UrlDecode(fields[(int)Fields.version]);
            m_connectionString = HttpUtil.UrlDecode(fields[(int)Fields.connectionString]);
            m_providerName = HttpUtil.UrlDecode(fields[(int)Fields.providerName]);

            FromStringTrace.exit(0, 0);
        }

     

        /// <summary>
        /// Writes the fields in the order of the Fields enum, so the string constructor can read
        /// them back by index. The connection string passes through RemovePassword first, so a
        /// password never appears in the result and does not survive a round trip.
        /// </summary>
        public override string ToString()
        {
            ToStringTrace.enter("Moniker.ToString", CTrace.traceComponents.MONIKER, level, fileName, 0);
            StringBuilder sb = new StringBuilder(10 /* # of fields */ * 32 /* field length*/ );
            sb.Append(s_protocol).Append(s_separator);
            sb.Append(m_type.TypeName).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_name)).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_schema)).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_name)).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_specificSchema)).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_specificName)).Append(s_separator);

            sb.Append(HttpUtil.UrlEncodeUnicode(m_version)).Append(s_separator);
            // RemovePassword runs before encoding, so its patterns see the raw semicolon-separated
            // text.
            sb.Append(HttpUtil.UrlEncodeUnicode(RemovePassword(m_connectionString))).Append(s_separator);
            sb.Append(HttpUtil.UrlEncodeUnicode(m_providerName));

            ToStringTrace.exit(0, 0);
            return sb.ToString();
        }
       

        public RoutineType Type
        {
            get
            {
                return m_type;
            }

            set
            {
                m_type = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }

            // Like the other string setters here, this stores null as an empty string, so a value
            // assigned through a property always encodes to a present, possibly empty field.
            set
            {
                m_name = (value == null) ? "" : value;
            }
        }

        public string Schema
        {
            get
            {
                return m_schema;
            }

            set
            {
                m_schema = (value == null) ? "" : value;
            }
        }

        public string SpecificName
        {
            get
            {
                return m_specificName;
            }

            set
            {
                m_specificName = (value == null) ? "" : value;
            }
        }

        public string ConnectionString
        {
            get
            {
                return m_connectionString;
            }

            set
            {
                m_connectionString = (value == null) ? "" : value;
            }
        }

        public string ProviderName
        {
            get
            {
                return m_providerName;
            }
            set
            {
                m_providerName = (value == null) ? "" : value;
            }
        }

        public string SpecificSchema
        {
            get
            {
                return m_specificSchema;
            }
            set
            {
                m_specificSchema = (value == null) ? "" : value;
            }
        }

        public string Version
        {
            get
            {
                return m_version;
            }
            set
            {
                m_version = (value == null) ? "" : value;
            }
        }

        /// <summary>
        /// Position of each field in the colon-separated moniker. The last member, fieldCount,
        /// equals 10, which is the exact number of fields the parser requires.
        /// </summary>
        enum Fields
        {
            protocol,
            routineType,
            name,
            schema,
            specificName,
            specificSchema,
            actualSpecificName,
            version,
            connectionString,
            providerName,
            fieldCount
        }

        /// <summary>
        /// Removes each pwd= or password= entry, matched without regard to case, together with any
        /// whitespace around the key and the value up to and including the next semicolon. It then
        /// drops one trailing semicolon. Example: "Database=SAMPLE;UID=u1;PWD=xyz;" loses
        /// "PWD=xyz;" to become "Database=SAMPLE;UID=u1;", and the trailing semicolon is then cut,
        /// giving "Database=SAMPLE;UID=u1". A null input is returned unchanged.
        /// </summary>
        public static string RemovePassword(string connectionString)
        {
            string connString = connectionString;
            if (connString != null)
            {
                // Remove any pwd= or password= fields after removing any leading whitespace.
                string pwdFieldExpression = @"(?in:(?<a>\s*pwd\s*=)(?<b>[^;]*);?)";
                // In both patterns, the inline i option makes the match ignore case and n stops
                // unnamed groups from capturing. The value group stops at the first semicolon.
                string passwordFieldExpression = @"(?in:(?<a>\s*password\s*=)(?<b>[^;]*);?)";
                Regex pwdRegEx = null;
                Regex pwdRegEx_2 = null;
                pwdRegEx = new Regex(pwdFieldExpression, System.Text.RegularExpressions.RegexOptions.ExplicitCapture);
                pwdRegEx_2 = new Regex(passwordFieldExpression, System.Text.RegularExpressions.RegexOptions.ExplicitCapture);

                // Both replacements run, so a string that uses both key spellings loses both.
                connString = pwdRegEx.Replace(connString, "");
                connString = pwdRegEx_2.Replace(connString, "");

                // If after removing any pwd fields we are left with a connection string that
                // ends with a ";", remove the trailing ";".
                if (connString.EndsWith(";"))
                {
                    connString = connString.Substring(0, connString.Length - 1);
                }
            } // of if we have a connection string
            return connString;
        }
    }


    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class VariableMoniker
    {
        #region Trace

        private static CTrace FromStringTrace = new CTrace();

        private static string fileName = "Moniker.cs";
        private static int level = 1;


        #endregion


        /// <summary>
        /// Splits at the last colon. Everything before it is a full Moniker string; the text after
        /// it is the URL-encoded variable name, which has no raw colon, so the last separator is
        /// the correct boundary. A string with no colon raises MonikerFormatException. A wrong
        /// field count before the split point fails in the Moniker constructor.
        /// </summary>
        public VariableMoniker(string variableMonikerString)
        {
            FromStringTrace.enter("VariableMoniker.VariableMoniker", CTrace.traceComponents.MONIKER, level, fileName, 0);
            int idxAfterSpecCount = variableMonikerString.LastIndexOf(Moniker.s_separator);

            if (-1 == idxAfterSpecCount)
            {
                FromStringTrace.error(0, "Wrong number of fields in moniker" , 0);
                throw new MonikerFormatException("Wrong number of fields in moniker");
            }

            string specificMonikerString = variableMonikerString.Substring(0, idxAfterSpecCount);     //from 0 to end of specificMonikerString
            string variableName = variableMonikerString.Substring(idxAfterSpecCount + 1);        //fr end of spec. moniker to end
            m_moniker = new Moniker(specificMonikerString);
            m_variableName = HttpUtil.UrlDecode(variableName);
            FromStringTrace.exit(0, 0);
        }

        /// <summary>
        /// Unlike the string form, this requires a non-null variable name. The remaining values go
        /// to Moniker's field constructor, which rejects a null Type.
        /// </summary>
        public VariableMoniker(Moniker.RoutineType Type, 
                          string FriendlyName,
                          string Schema,
                          string SpecificName,
                          string ConnectionString,
                          string ProviderName,
                          string VariableName,
                          string SpecificSchema,
                          string Version)
        {
            if (VariableName == null)
            {
                throw new ArgumentNullException("VariableName");
            }

            m_moniker = new Moniker(Type, FriendlyName, Schema, SpecificName, ConnectionString, ProviderName, SpecificSchema, Version);
            m_variableName = VariableName;
        }


        public Moniker Moniker
        {
            get
            {
                return m_moniker;
            }

            set
            {
                m_moniker = value;
            }
        }

        public string VariableName
        {
            get
            {
                return m_variableName;
            }

            set
            {
                m_variableName = value;
            }
        }

        /// <summary>
        /// Produces the Moniker string plus one separator and the encoded variable name, which is
        /// the layout the string constructor splits at its last colon.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append( m_moniker.ToString());
            sb.Append(Moniker.s_separator).Append( HttpUtil.UrlEncodeUnicode(m_variableName));

            return sb.ToString();
        }


        private Moniker m_moniker;
        private string m_variableName;

    }


    /// <summary>
    /// Keeps hashing consistent with equality. Equals compares ignoring case using invariant rules,
    /// and GetHashCode hashes the invariant uppercase form, so keys that differ only in case get
    /// the same hash.
    /// </summary>
    internal class CaseInsensitiveStringComparer : IEqualityComparer<String>   
    {

        #region Compare

        public int Compare( String x, String y)
        {
            return String.Compare( x, y,  StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion

        #region IEqualityComparer<string>
        public bool Equals( String x, String y)
        {
            return Compare(x, y) == 0;
        }

        public int GetHashCode(String obj)
        {
            return obj.ToUpperInvariant().GetHashCode();
        }
        #endregion
    }


    public class MonikerFormatException : Exception
    {

        #region Trace
        
        private static CTrace CtorTrace = new CTrace();


        private static string fileName = "Moniker.cs";
        private static int level = 1;


        #endregion


        /// <summary>
        /// Carries the message for malformed moniker text. It is raised by the Moniker and
        /// VariableMoniker string constructors and by RoutineType.FromString.
        /// </summary>
        public MonikerFormatException(String message) : base(message) 
        {
            CtorTrace.enter("MonikerFormatException.MonikerFormatException", CTrace.traceComponents.MONIKER, level, fileName, 0);
            CtorTrace.exit(0, 0);
        }
    }
}

/*
 * Converts a routine's identity to a colon-separated text key and back. ToString writes a fixed
 * protocol tag, the routine type name and seven URL-encoded fields in the order given by Fields.
 * The string constructor splits on the same separator, checks the field count and the tag, and
 * decodes the fields in that same order. Each RoutineType adds itself to a shared case-insensitive
 * table when it is constructed, and FromString searches that table, so only the four static
 * instances on Moniker can be parsed. VariableMoniker adds one more encoded field for a variable
 * name, and only the text form has the password stripped from the connection string.
 */
using System;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// A Moniker is a class that can be converted to a string representation and back.  
    /// The Moniker class contains the information necessary to uniquely identify 
    /// a stored procedure or UDF in a database
    /// </summary>
    public class Moniker
    {
        /* private fields */
        private RoutineType m_type;
        /// <summary>
        /// The property setters store an empty string in place of null, but the eight-argument
        /// constructor stores its arguments as given, null included.
        /// </summary>
        private System.String m_name;
        private System.String m_schema;
        private System.String m_specificName;
        private System.String m_specificSchema;
        private System.String m_version;
        private System.String m_connectionString;
        private System.String m_providerName;
        /// <summary>
        /// Literal first field of every moniker; the string constructor compares it exactly, so a
        /// tag that differs only in case is rejected.
        /// </summary>
        static private System.String s_protocol = "db2sql";
        /// <summary>
        /// Shared with VariableMoniker. URL-encoding turns any colon inside a field value into an
        /// escape sequence, so splitting on this character finds only the separators.
        /// </summary>
        internal static char s_separator = ':';

        /// <summary>
        /// Each trace store serves one entry point. TraceEntry is paired with TraceExit on success,
        /// while the failure paths call TraceError and throw without TraceExit.
        /// </summary>
        private static ResourceStore CtorTrace = new ResourceStore();
        private static ResourceStore FromStringTrace = new ResourceStore();
        private static ResourceStore ToStringTrace = new ResourceStore();
        private static string fileName = "Moniker.cs";
        private static int level = 1;

        public sealed class RoutineType
        {
            /// <summary>
            /// Compares names ignoring case under the invariant culture, so "sp", "Sp" and "SP" all
            /// resolve to SPType.
            /// </summary>
            static Dictionary<string, RoutineType> s_types = new Dictionary<string,RoutineType>(new CaseInsensitiveStringComparer());
            private static ResourceStore CtorTrace = new ResourceStore();
            private static ResourceStore FromStringTrace = new ResourceStore();
            private static string fileName = "Moniker.cs";
            private static int level = 1;

            private System.String m_name;
            /// <summary>
            /// Registers the new instance in s_types. A second RoutineType whose name is equal
            /// ignoring case makes Dictionary.Add throw ArgumentException.
            /// </summary>
            internal RoutineType(System.String name)
            {
                CtorTrace.TraceEntry("Moniker.RoutineType.RoutineType", ResourceStore.TraceFlags.Method, level, fileName, 0);
                m_name = name;
                s_types.Add(name, this);
                CtorTrace.TraceExit(0, 0);
            }

            /// <summary>
            /// Only finds types that have already been constructed. An unknown name is traced and
            /// raises MonikerFormatException instead of returning null.
            /// </summary>
            internal static RoutineType FromString(System.String TypeName)
            {
                FromStringTrace.TraceEntry("Moniker.RoutineType.FromString", ResourceStore.TraceFlags.Method, level, fileName, 0);
                RoutineType result;
                if (!s_types.TryGetValue(TypeName, out result))
                {
                    FromStringTrace.TraceError(0, string.Format("Unrecognized routine type: {0}", (object) TypeName), 0);
                    throw new MonikerFormatException(string.Format("Unrecognized routine type: {0}", (object) TypeName));
                }
                FromStringTrace.TraceExit(0, 0);
                return result;
            }

            #region RoutineType public properties & methods
            public System.String TypeName
            {
                get
                {
                    return m_name;
                }
            }
            /// <summary>
            /// Returns the same text as TypeName, which Moniker.ToString writes without encoding
            /// into the routineType field.
            /// </summary>
            public override System.String ToString()
            {
                return m_name;
            }
            #endregion
        };

        /// <summary>
        /// These four are the only instances created here. Because the string constructor belongs
        /// to Moniker, these static initializers have run, and their names are in the table, before
        /// any moniker text is parsed.
        /// </summary>
        public static readonly RoutineType SPType = new RoutineType("SP");
        public static readonly RoutineType UDFType = new RoutineType("UDF");
        public static readonly RoutineType TriggerType = new RoutineType("trigger");
        public static readonly RoutineType StatementType = new RoutineType("Statement");

        /// <summary>
        /// Positions of the fields in the text form; fieldCount is 9, the exact number of parts
        /// Split must return. This order differs from the public constructor's parameters, where
        /// ConnectionString and ProviderName come before SpecificSchema and Version.
        /// </summary>
        private enum Fields
        {
            protocol = 0,
            routineType, 
            name, 
            schema, 
            specificName,
            specificSchema, 
            version,
            connectionString, 
            providerName,
            fieldCount
        };

        /* constructors */
        public Moniker(RoutineType Type, System.String Name, System.String Schema, System.String SpecificName, System.String ConnectionString, System.String ProviderName, System.String SpecificSchema, System.String Version)
        {
            CtorTrace.TraceEntry("Moniker.Moniker", ResourceStore.TraceFlags.Method, level, fileName, 0);
            // Only the type is checked; every string field accepts null here.
            if (Type == null) throw new System.ArgumentNullException("Type");
            /* store in fields */
            m_type = Type;
            m_name = Name;
            m_schema = Schema;
            m_specificName = SpecificName;
            m_connectionString = ConnectionString;
            m_providerName = ProviderName;
            m_specificSchema = SpecificSchema;
            m_version = Version;
            CtorTrace.TraceExit(0, 0);
        }
        private Moniker()
        {
        }
        public Moniker(System.String monikerString)
        {
            // Parses text made by ToString. Example: db2sql:SP:PROC1:S1:SQL1:S1::Database%3dX:Prov
            // splits into nine parts, and SP resolves ignoring case. Each later part is
            // URL-decoded, so Database%3dX becomes Database=X and the empty version part becomes
            // an empty string.
            FromStringTrace.TraceEntry("Moniker.Moniker", ResourceStore.TraceFlags.Method, level, fileName, 0);
            if (monikerString == null)
                throw new System.ArgumentNullException("monikerString");
            int numFields = (int)Moniker.Fields.fieldCount;
            System.String[] fields = monikerString.Split(s_separator);
            // An unencoded colon inside a value, or a missing or extra field, changes the part
            // count and is rejected here.
            if (fields.Length != numFields)
            {
                FromStringTrace.TraceError(0, "Wrong number of fields in moniker", 0);
                throw new MonikerFormatException("Wrong number of fields in moniker");
            }

            if (fields[(int)Fields.protocol] != s_protocol)
            {
                FromStringTrace.TraceError(0, string.Format("Unrecognized moniker protocol: {0}", fields[(int) Fields.protocol]), 0);
                throw new MonikerFormatException(string.Format("Unrecognized moniker protocol: {0}", fields[(int)Fields.protocol]));
            }

            // The type part is not URL-decoded, matching ToString, which writes TypeName without
            // encoding.
            m_type = RoutineType.FromString(fields[(int)Fields.routineType]);
            m_name = HttpUtility.UrlDecode(fields[(int)Fields.name]);
            m_schema = HttpUtility.UrlDecode(fields[(int)Fields.schema]);
            m_specificName = HttpUtility.UrlDecode(fields[(int)Fields.specificName]);
            m_specificSchema = HttpUtility.UrlDecode(fields[(int)Fields.specificSchema]);
            m_version = HttpUtility.UrlDecode(fields[(int)Fields.version]);
            m_connectionString = HttpUtility.UrlDecode(fields[(int)Fields.connectionString]);
            m_providerName = HttpUtility.UrlDecode(fields[(int)Fields.providerName]);
            FromStringTrace.TraceExit(0, 0);
        }

        /*  public methods */
        public override System.String ToString()
        {
            // Every value except the type is URL-encoded with UrlEncodeUnicode, so separators
            // inside values are escaped and the string constructor can decode them. The connection
            // string goes through RemovePassword first. Parsing the result therefore gives a
            // Moniker without the password, while this instance still keeps it in
            // ConnectionString.
            ToStringTrace.TraceEntry("Moniker.ToString", ResourceStore.TraceFlags.Method, level, fileName, 0);
            StringBuilder sb = new StringBuilder();
            sb.Append(s_protocol).Append(s_separator);
            sb.Append(m_type.TypeName).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_name)).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_schema)).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_specificName)).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_specificSchema)).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_version)).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(RemovePassword(m_connectionString))).Append(s_separator);
            sb.Append(HttpUtility.UrlEncodeUnicode(m_providerName));
            ToStringTrace.TraceExit(0, 0);
            return sb.ToString();
        }

        /* public properties */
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
        public System.String Name
        {
            get
            {
                return m_name;
            }

            set
            {
                // Like every string setter below, this one stores an empty string when given null.
                m_name = (value != null) ? value : "";
            }
        }
        public System.String Schema
        {
            get {
                return m_schema;
             }

            set {
                m_schema = (value != null) ? value : "";
            }
        }
        public System.String SpecificName
        {
            get
            {
                return m_specificName;
            }

            set
            {
                m_specificName = (value != null) ? value : "";
            }
        }
        public System.String ConnectionString
        {
            get
            {
                return m_connectionString;
            }

            set
            {
                m_connectionString = (value != null) ? value : "";
            }
        }
        public System.String ProviderName
        {
            get
            {
                return m_providerName;
            }

            set
            {
                m_providerName = (value != null) ? value : "";
            }
        }
        public System.String SpecificSchema
        {
            get
            {
                return m_specificSchema;
            }

            set
            {
                m_specificSchema = (value != null) ? value : "";
            }
        }
        public System.String Version
        {
            get
            {
                return m_version;
            }

            set
            {
                m_version = (value != null) ? value : "";
            }
        }

        public static System.String RemovePassword(System.String connectionString)
        {
            // Removes every pwd= and password= setting, ignoring case, together with its leading
            // whitespace and one following semicolon, then drops one trailing semicolon. Example:
            // Database=X;Pwd=abc;UID=u; loses Pwd=abc; to give Database=X;UID=u; and then
            // Database=X;UID=u. A null input is returned unchanged.
            System.String password = connectionString;
            if (password != null)
            {
                // Inline i ignores case, and n together with ExplicitCapture keeps only the named
                // groups. Group b, the value, runs up to the next semicolon or the end of the
                // string.
                Regex REPwd = new Regex("(?in:(?<a>\\s*pwd\\s*=)(?<b>[^;]*);?)", RegexOptions.ExplicitCapture);
                Regex REPassword;
                REPassword = new Regex("(?in:(?<a>\\s*password\\s*=)(?<b>[^;]*);?)", RegexOptions.ExplicitCapture);
                password = REPwd.Replace(password, "");
                password = REPassword.Replace(password, "");
                // Needed when the password was the last setting: UID=u;PWD=x becomes UID=u; after
                // removal and UID=u after this trim.
                if (password.EndsWith(";"))
                {
                    password = password.Substring(0, password.Length - 1);
                }
            }        
            return password;
        }
    };

    #region Comparer

    /// <summary>
    /// Equality used by the routine type table. Equals uses an invariant-culture comparison that
    /// ignores case. GetHashCode hashes the upper-invariant form, so names that compare equal land
    /// in the same bucket.
    /// </summary>
    internal class CaseInsensitiveStringComparer : IEqualityComparer<System.String>
    {
        public int CompareIgnoreCase(System.String x, System.String y)
        {
            return System.String.Compare(x, y, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public bool Equals(System.String x, System.String y)
        {
            return CompareIgnoreCase(x, y) == 0;
        }

        public int GetHashCode(string obj)
        {
            return obj.ToUpperInvariant().GetHashCode();
        }
    }

    #endregion

    /// <summary>
    /// Identifies one variable of a routine: its text form is a full nine-field moniker, then one
    /// more separator, then the URL-encoded variable name.
    /// </summary>
    public class VariableMoniker
    {
        Moniker m_moniker;
        System.String m_variableName;
        private const int level = 1;
        private const string fileName = "Moniker.cs";
        private static ResourceStore FromStringTrace = new ResourceStore();

        public VariableMoniker(System.String variableMonikerString)
        {
            FromStringTrace.TraceEntry("VariableMoniker.VariableMoniker", ResourceStore.TraceFlags.Method, level, fileName, 0);
            // The last separator is used because the encoded variable name holds no literal colon.
            // Example: text ending in :Prov:P1 yields the variable name P1, and everything up to
            // Prov must still be a valid nine-field moniker.
            int colonPosition = variableMonikerString.LastIndexOf(Moniker.s_separator);
            if (-1 == colonPosition)
            {
                FromStringTrace.TraceError(0, "Wrong number of fields in moniker", 0);
                throw new MonikerFormatException("Wrong number of fields in moniker");
            }
            System.String procMoniker = variableMonikerString.Substring(0, colonPosition);
            System.String variableName = variableMonikerString.Substring(colonPosition + 1);
            m_moniker = new Moniker(procMoniker);
            m_variableName = HttpUtility.UrlDecode(variableName);
            FromStringTrace.TraceExit(0, 0);
        }

        public VariableMoniker(Moniker.RoutineType Type, System.String FriendlyName, System.String Schema, System.String SpecificName, System.String ConnectionString, System.String ProviderName, System.String VariableName, System.String SpecificSchema, System.String Version)
        {
            // Unlike the string form, this constructor requires a variable name. Its parameter
            // order places VariableName before SpecificSchema and Version.
            if (VariableName == null)
                throw new System.ArgumentNullException("VariableName");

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
        public System.String VariableName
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
        public override System.String ToString()
        {
            // Reverses the string constructor: the inner moniker's text, which already omits the
            // password, then the separator and the encoded variable name.
            StringBuilder sb = new StringBuilder(m_moniker.ToString());
            sb.Append(IBM.Data.Tools.db2vcxml.Moniker.s_separator).Append(HttpUtility.UrlEncodeUnicode(m_variableName));
            return sb.ToString();
        }
    }

}

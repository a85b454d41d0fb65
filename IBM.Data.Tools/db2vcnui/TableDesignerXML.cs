/*
 * Holds the string constants that name XML elements for table designer state and for catalog data
 * about primary, unique and foreign keys, check constraints, triggers, privileges and one
 * specific-name field. The constants are grouped into one class per kind of object, so writers and
 * readers can share the same tag text. The file also supplies EnumerationAdapter, which lets a
 * delegate returning a java.util.Enumeration be walked with foreach. Each GetEnumerator call
 * builds a fresh wrapper, and that wrapper calls the delegate on its first MoveNext. TraceLevel
 * closes the file with integer levels for tracing.
 */
using System;
using java.util.zip;
using java.util;

namespace IBM.Data.Tools.db2vcnui
{
    /// <summary>
    /// Summary description for TableDesignerXML.
    /// </summary>
    public class TableDesignerXML
    {
        /// <summary>
        /// The class carries only const members, which are reached through the type name, so
        /// creating an instance adds nothing.
        /// </summary>
        public TableDesignerXML()
        {
        }

        // tags
		public const string TABLE_TOP_LEVEL_ROOT = "TABLE";
		/// <summary>
		/// TABLE_ID has the same text as TABLE_TOP_LEVEL_ROOT, so any code matching on the tag
		/// string sees the two as the same tag.
		/// </summary>
		public const string TABLE_ID = "TABLE";
		public const string TABLE_COLUMNS_VIEW_ROOT = "TABLE_COLUMNS_VIEW_ROOT";
		public const string OBJECT_NAME_WIDGET = "OBJECT_NAME_WIDGET";
		
		public const string OBJECT_DATA = "OBJECT_DATA";
		public const string OBJECT_NAME = "OBJECT_NAME";
		public const string OBJECT_SCHEMA = "OBJECT_SCHEMA"; 
		public const string OBJECT_COMMENT = "OBJECT_COMMENT"; 
		public const string OBJECT_TABLESPACE = "OBJECT_TABLESPACE"; 

		public const string GRID_AS_LIST_WIDGET = "GRID_AS_LIST_WIDGET";
		public const string KEYS_DATA = "KEYS_DATA";
		public const string KEY = "KEY";
		public const string NAME = "NAME";
		public const string TYPE = "TYPE";
		public const string SIZE = "SIZE";
		public const string KEY_PROPERTIES = "KEY_PROPERTIES";
		public const string PKEY_AND_UKEY_SPECS = "PKEY_AND_UKEY_SPECS";
		public const string SELECTED_COLUMNS = "SELECTED_COLUMNS";
		public const string COLUMN = "COLUMN";
		public const string IS_UNIQUE = "IS_UNIQUE";

		public const string FKEY_SPECS = "FKEY_SPECS";
		public const string FKEY_BASE_TABLE = "FKEY_BASE_TABLE";
		public const string FKEY_COLUMN_NAME = "FKEY_COLUMN_NAME"; 
		public const string FKEY_BASE_TABLE_SCHEMA = "FKEY_BASE_TABLE_SCHEMA";
		
		public const string ACTION_ON_UPDATE = "ACTION_ON_UPDATE"; 
		public const string ACTION_ON_DELETE = "ACTION_ON_DELETE"; 

		public const string TABLE_COLUMNS_WIDGET = "TABLE_COLUMNS_WIDGET";
		public const string COLUMNS_DATA = "COLUMNS_DATA";
		public const string ALLOW_NULLS = "ALLOW_NULLS";

		public const string COLUMNS_SELECTOR = "COLUMNS_SELECTOR";
		public const string AVAILABLE_COLUMNS = "AVAILABLE_COLUMNS";
		public const string DATATYPE = "DATATYPE";

		public const string ORDER = "ORDER";
		public const string ASC = "ASC";
		public const string DESC = "DESC";
		public const string TEXT_EDITOR_ROOT = "TEXT_EDITOR_ROOT";
		/// <summary>
		/// The constant's name and its value differ: the tag text actually used is TEXT_CONTENTS.
		/// </summary>
		public const string TEXT_EDITOR_CONTENTS = "TEXT_CONTENTS";

		public const string KEYS_VIEW_ROOT = "KEYS_VIEW_ROOT";
		public const string CHECK_CONSTRAINTS_VIEW_ROOT = "CHECK_CONSTRAINTS_VIEW_ROOT";
    }	

    public class PrimaryKeyXML
    {
        public PrimaryKeyXML()
        {
        }

        // tags
		public const string PRIMARYKEYS = "PRIMARYKEYS";
		public const string PRIMARYKEY = "PRIMARYKEY";
		public const string CONSTNAME = "CONSTNAME";
		public const string TABSCHEMA = "TABSCHEMA";	
		public const string TABNAME = "TABNAME";	
		public const string DEFINER = "DEFINER";	
		public const string TYPE = "TYPE";	
		public const string COLNAME = "COLNAME";	
		public const string COLSEQ = "COLSEQ";
		public const string TYPENAME = "TYPENAME";
    }

    /// <summary>
    /// Every tag here has the same text as its counterpart in PrimaryKeyXML, except the two
    /// collection tags UNIQUEKEYS and UNIQUEKEY.
    /// </summary>
    public class UniqueKeyXML
    {
        public UniqueKeyXML()
        {
        }

        // tags
		public const string UNIQUEKEYS = "UNIQUEKEYS";
		public const string UNIQUEKEY = "UNIQUEKEY";
		public const string CONSTNAME = "CONSTNAME";
		public const string TABSCHEMA = "TABSCHEMA";	
		public const string TABNAME = "TABNAME";	
		public const string DEFINER = "DEFINER";	
		public const string TYPE = "TYPE";	
		public const string COLNAME = "COLNAME";	
		public const string COLSEQ = "COLSEQ";
		public const string TYPENAME = "TYPENAME";
    }

	public class ForeignKeyXML
	{
        public ForeignKeyXML()
        {
        }

        // tags
		public const string FOREIGNKEYS = "FOREIGNKEYS";
		public const string FOREIGNKEY = "FOREIGNKEY";
		public const string CONSTNAME = "CONSTNAME";
		public const string TABSCHEMA = "TABSCHEMA";	
		public const string TABNAME = "TABNAME";	
		public const string REFTABSCHEMA = "REFTABSCHEMA";	
		public const string REFTABNAME = "REFTABNAME";	
		/// <summary>
		/// Unlike the field names, the DELETERULE and UPDATERULE values contain an underscore
		/// (DELETE_RULE, UPDATE_RULE), and matching must use the values.
		/// </summary>
		public const string DELETERULE = "DELETE_RULE";	
		public const string UPDATERULE = "UPDATE_RULE";	
		public const string FKCOLUMN_NAME = "FKCOLUMN_NAME";	
		public const string PKCOLUMN_NAME = "PKCOLUMN_NAME";	
		public const string FKCOLSEQ= "FKCOLSEQ";
		public const string PKCOLSEQ = "PKCOLSEQ";
		public const string FK_COLNAMES = "FK_COLNAMES";
		public const string PK_COLNAMES = "PK_COLNAMES";
	}

    public class ConstraintXML
    {
        public ConstraintXML()
        {
        }

        // tags
		public const string CONSTRAINTS = "CONSTRAINTS";
		public const string CONSTRAINT = "CONSTRAINT";
		public const string CONSTNAME = "CONSTNAME";
		public const string TABSCHEMA = "TABSCHEMA";	
		public const string TABNAME = "TABNAME";	
		public const string TEXT = "TEXT";	
		public const string REMARKS = "REMARKS";	
    }

    public class TriggerXML
    {
        public TriggerXML()
        {
        }

        // tags
		public const string TRIGGERS = "TRIGGERS";
		public const string TRIGGER = "TRIGGER";
		public const string TRIGNAME = "TRIGNAME";
		public const string TRIGSCHEMA = "TRIGSCHEMA";
		public const string DEFINER = "DEFINER";
		public const string QUALIFIER = "QUALIFIER";
		public const string TABSCHEMA = "TABSCHEMA";	
		public const string TABNAME = "TABNAME";	
		public const string TRIGTIME = "TRIGTIME";	
		public const string TRIGEVENT = "TRIGEVENT";	
		public const string GRANULARITY = "GRANULARITY";	
		public const string CONDITION = "CONDITION";	
		public const string TEXT = "TEXT";	
		public const string REMARKS = "REMARKS";
		public const string TRIGMODE= "TRIGMODE";
		public const string CREATE_TIME= "CREATE_TIME";
		public const string OLDROW= "OLDROW";
		public const string NEWROW= "NEWROW";
		public const string OLDTABLE= "OLDTABLE";
		public const string NEWTABLE= "NEWTABLE";
    }

    public class PrivilegesXML
    {
        public PrivilegesXML()
        {
        }

        // tags
		public const string GRANTEE = "GRANTEE";
		public const string GRANTEETYPE = "GRANTEETYPE";
		/// <summary>
		/// These privilege values are mixed case, unlike the other tags in this file, so an ordinal
		/// comparison against uppercase text such as SELECT does not match.
		/// </summary>
		public const string SELECT  = "Select";
		public const string INSERT  = "Insert";
		public const string UPDATE  = "Update";
		public const string DELETE  = "Delete";
		public const string CONTROL  = "Control";
		public const string ALTER  = "Alter";
		public const string INDEX  = "Index";
		public const string REFERENCES  = "References";
		public const string EXECUTE  = "Execute";
		public const string TRIGGER  = "Trigger";
    }

    public class OLEDBUDFDesignerXML
    {
        public OLEDBUDFDesignerXML()
        {
        }

        // tags
		public const string OBJECT_SPECIFICNAME = "OBJECT_SPECIFICNAME"; 
    }

    /// <summary>
    /// Must return a new java.util.Enumeration each time it is called, because EnumerationAdapter
    /// calls it again to start each pass.
    /// </summary>
    public delegate java.util.Enumeration EnumerationMethod();
    public delegate bool FilterEntryMethod(ZipEntry e);
    /// <summary>
    /// Adapts a java.util.Enumeration source to IEnumerable for use in foreach. It stores the
    /// delegate rather than an enumeration because a Java enumeration has no way to rewind. Each
    /// GetEnumerator call therefore gives an independent pass.
    /// </summary>
    public class EnumerationAdapter : System.Collections.IEnumerable
    {
        private EnumerationMethod m_Method;

        public EnumerationAdapter(EnumerationMethod method)
        {
            // A null delegate is refused here rather than failing later on the first MoveNext.
            if (null == method)
                throw new ArgumentException();
            m_Method = method;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // The wrapper does not call the delegate yet. The call happens on the first MoveNext,
            // so getting an enumerator does no work until iteration starts.
            return new EnumerationWrapper(m_Method);
        }

        private class EnumerationWrapper : System.Collections.IEnumerator
        {
            private EnumerationMethod m_Method;
            private java.util.Enumeration m_Wrapped;
            /// <summary>
            /// Holds the last element returned. It stays null until MoveNext first succeeds, and it
            /// keeps the final element after the sequence ends.
            /// </summary>
            private object m_Current;

            public EnumerationWrapper(EnumerationMethod method)
            {
                m_Method = method;
            }

            public object Current
            {
                get
                {
                    return m_Current;
                }
            }

            public void Reset()
            {
                // Reset asks the delegate for a new enumeration instead of rewinding, so a later
                // pass sees whatever the delegate returns at that moment; m_Current is left
                // unchanged.
                m_Wrapped = m_Method();
                if (null == m_Wrapped)
                    throw new InvalidOperationException();
            }

            public bool MoveNext()
            {
                // The first call obtains the enumeration through Reset, which throws
                // InvalidOperationException if the delegate returns null.
                if (null == m_Wrapped)
                    Reset();
                // Example: with two elements, successive calls return true, true, false, and after
                // the false Current still holds the second element.
                bool more = m_Wrapped.hasMoreElements();
                if (more)
                    m_Current = m_Wrapped.nextElement();
                return more;
            }
        }
    }
    #region TraceLevel

    /// <summary>
    /// Used with the TRACE_xxx macros to distinguish in which desired
    /// level a trace should be generated.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
        internal struct TraceLevel
    {
        /// <summary>
        /// Levels run from Main at 1 to Empty at 10, one value each with no gaps or repeats.
        /// </summary>
        public const int Empty = 0xa;
        public const int Diagnostics = 0x9;
        public const int Polling = 0x8;
        public const int User = 0x7;
        public const int Utility = 0x6;
        public const int MoreVerbose = 0x5;
        public const int Verbose = 0x4;
        public const int Private = 0x3;
        public const int Public = 0x2;
        public const int Main = 0x1;
    }
    #endregion
}

/*
 * Describes the Informix column types in the data designer. An instance holds the settings of one
 * column type: its name, length, precision, scale, code-page flags and four Informix-specific
 * values. The same class is also the lookup point that turns type names into instances, .NET
 * types, type-name text and DB2Type codes. Every name-based lookup except
 * _GetIBMDataDB2EquivalentDtype first replaces a null name with SQL_DEFAULT_TYPE and trims and
 * upper-cases it. It then walks an ordered if/else chain where the first match wins and unmatched
 * names get a fallback. Constructors fill instances through initialize, and instances can then be
 * compared field by field, copied onto another instance and written as a DB2_DATA_TYPE_SPECIFICS
 * XML element.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.DB2;
using EnvDTE;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Extends VSDataTypeDB2 with four extra settings and overrides its lookup methods so that
    /// Informix names such as SQL_TYPE_SERIAL, SQL_TYPE_MONEY or SQL_TYPE_LVARCHAR are recognized
    /// alongside the shared names.
    /// </summary>
    public class VSDataTypeIfx:VSDataTypeDB2
    {
        /// <summary>
        /// Backing value for ReserveForNVarchar; initialize sets it to 0, and it is compared,
        /// copied and written out as RESERVE.
        /// </summary>
        protected int m_reserve;

        /// <summary>
        /// Backing value for StartIndexForSerial; initialize sets it to 1, not 0, so a new instance
        /// starts from 1 unless changed.
        /// </summary>
        protected int m_startIndex;

        /// <summary>
        /// Backing value for StorageForTextByte; initialize sets it to the empty string rather than
        /// null, which keeps the Equals call in _AreTypesTheSame usable on new instances.
        /// </summary>
        protected String m_storage;

        /// <summary>
        /// Backing value for TimeQualifierForDateTime; like the storage text it starts as the empty
        /// string rather than null.
        /// </summary>
        protected String m_timeQualifier;

        /// <summary>
        /// Each constructor runs initialize after the base constructor, so initialize's defaults
        /// replace any values the base set for the same fields.
        /// </summary>
        public VSDataTypeIfx()
        {
            initialize(null);
        }

        /// <summary>
        /// The connection goes only to the base constructor; the type still gets the default name,
        /// because initialize(null) substitutes SQL_DEFAULT_TYPE.
        /// </summary>
        public VSDataTypeIfx(VSConnection vsConn):base(vsConn)
        {
            initialize(null);
        }

        /// <summary>
        /// initialize trims and upper-cases the given name before storing it, and null becomes
        /// SQL_DEFAULT_TYPE; _ClassFactory uses this constructor for any name it does not
        /// recognize.
        /// </summary>
        public VSDataTypeIfx(String type)
        {
			initialize(type);
        }

        /// <summary>
        /// The setter stores the result of ConvertValidToInvareant for the value, not the raw
        /// input, so reading back may not return exactly what was assigned.
        /// </summary>
        public override string StorageForTextByte
        {
            get { return m_storage; }
            set 
			{
			    m_storage = value.ConvertValidToInvareant(); 
			} 
        }

        /// <summary>
        /// Follows the same pattern as StorageForTextByte: the getter returns the stored text and
        /// the setter stores the converted value.
        /// </summary>
        public override string TimeQualifierForDateTime
        {
            get { return m_timeQualifier; }
            set 
			{
			    m_timeQualifier = value.ConvertValidToInvareant(); 
			} 
        }

        /// <summary>
        /// A plain pass-through to m_reserve with no range check, so any int is accepted.
        /// </summary>
        public override int ReserveForNVarchar
        {
            get { return m_reserve; }
            set { m_reserve = value; } 
        }

        /// <summary>
        /// A plain pass-through to m_startIndex with no range check; the default of 1 comes from
        /// initialize.
        /// </summary>
        public override int StartIndexForSerial
        {
            get { return m_startIndex; }
            set { m_startIndex = value; } 
        }

        #region Override _AreTypesTheSame

        /// <summary>
        /// Two nulls count as equal and a single null as unequal. Otherwise every listed setting
        /// must match, checked in order with an early false at the first difference. Values are
        /// read through VSDataType properties, so overridden getters in subclasses decide what is
        /// compared. DefaultSchema, DefaultValue and NoCharSubType are copied by CopyAllAttributes
        /// but not compared here, so two types that differ only in those count as the same.
        /// </summary>
        public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
        {
            if (type1==null)
                if (type2 == null) 
                    return true;
                else
                    return false;

            if (type2 == null)
                return false;

            // The type name is compared first with case-sensitive string Equals, which ends most
            // mismatches before the settings are looked at.
            if (!type1.Type.Equals(type2.Type))
                return false;

            if (type1.CCSID.Equals(type2.CCSID) == false)
                return false;

            if (type1.CCSIDLength.Equals(type2.CCSIDLength) == false)
                return false;

            // The three schema settings are tested together; any one of them differing makes the
            // types unequal.
            if (type1.EBCDICSchema.Equals(type2.EBCDICSchema) == false || type1.ASCIISchema.Equals(type2.ASCIISchema)==false || type1.DataTypeSchema.Equals(type2.DataTypeSchema)==false)
                return false;

            if (type1.ForBitData.Equals(type2.ForBitData)==false)
                return false;

            if (type1.ForSBCSData.Equals(type2.ForSBCSData)==false)
                return false;

            if (type1.Length != type2.Length)
                return false;

            if (type1.Precision != type2.Precision)
                return false;

            if (type1.Scale != type2.Scale)
                return false;

            if (type1.Unit != type2.Unit)
                return false;

            if (type1.ForMixedData.Equals(type2.ForMixedData) == false)
                return false;

            // The four Informix settings are compared last; these are the values this class adds
            // to the shared ones.
            if (type1.ReserveForNVarchar != type2.ReserveForNVarchar)
                return false;

            if (type1.StartIndexForSerial != type2.StartIndexForSerial)
                return false;

            // Equals is called on type1's value, so that value must not be null; initialize's
            // empty-string default keeps new instances non-null.
            if (type1.StorageForTextByte.Equals(type2.StorageForTextByte)==false)
                return false;

            return type1.TimeQualifierForDateTime.Equals(type2.TimeQualifierForDateTime);
        }
        #endregion Override _AreTypesTheSame

        #region Override _ClassFactory
        /// <summary>
        /// Maps a column type name to a new instance of the class that models it, matching the
        /// trimmed, upper-cased name, first match wins. Several aliases share a class:
        /// SQL_TYPE_INTEGER and SQL_TYPE_INT both give IBMDB2Integer, the three varchar spellings
        /// give IBMDB2VarChar, and the literals "LONGVARCHAR" and "LONGVAR" give IBMDB2LongVarChar.
        /// SQL_TYPE_BINARY and SQL_TYPE_LONGVARBINARY reuse the character classes with ForBitData
        /// set. A name that matches nothing still succeeds, as a plain VSDataTypeIfx holding that
        /// name.
        /// </summary>
        public override VSDataType _ClassFactory(String type)
        {
            // A null name becomes SQL_DEFAULT_TYPE, so a missing name does not throw.
            if (type == null)
                type = SQL_DEFAULT_TYPE;

            // Normalizing first lets inputs such as " text" and "Text" reach the same comparison;
            // the comparisons themselves are case-sensitive Equals against the constants.
            type = type.Trim().ToUpper();

            // Every branch creates a new object, so callers may change the result without
            // affecting any other instance.
            if (type.Equals(SQL_TYPE_BIGINT)) return new IBMDB2BigInit();
            else if (type.Equals(SQL_TYPE_INTEGER)) return new IBMDB2Integer();
            else if (type.Equals(SQL_TYPE_IDENTITY)) return new IBMDB2Identity();
            else if (type.Equals(SQL_TYPE_INT)) return new IBMDB2Integer();
            else if (type.Equals(SQL_TYPE_CLOB)) return new IBMDB2Clob();
            else if (type.Equals(SQL_TYPE_BLOB)) return new IBMDB2Blob();
            else if (type.Equals(SQL_TYPE_DBCLOB)) return new IBMDB2DBClob();
            else if (type.Equals(SQL_TYPE_SMALLINIT)) return new IBMDB2SmallInit();
            else if (type.Equals(SQL_TYPE_CHARACTER)) return new IBMDB2Character();
            else if (type.Equals(SQL_TYPE_CHAR)) return new IBMDB2Character();
            else if (type.Equals(SQL_TYPE_VARCHAR)) return new IBMDB2VarChar();
            else if (type.Equals(SQL_TYPE_CHAR_VARYING)) return new IBMDB2VarChar();
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING)) return new IBMDB2VarChar();
            else if (type.Equals(SQL_TYPE_LONGVARCHAR)) return new IBMDB2LongVarChar();
            else if (type.Equals("LONGVARCHAR")) return new IBMDB2LongVarChar();
            else if (type.Equals("LONGVAR")) return new IBMDB2LongVarChar();
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC)) return new IBMDB2LongVarGraphic();
            else if (type.Equals("LONGVARGRAPHIC")) return new IBMDB2LongVarGraphic();
            else if (type.Equals(SQL_TYPE_BINARY)) return new IBMDB2Character() { ForBitData = true };
            else if (type.Equals(SQL_TYPE_VARBINARY)) return new IBMDB2Varbinary();
            else if (type.Equals(SQL_TYPE_LONGVARBINARY)) return new IBMDB2LongVarChar() { ForBitData = true };
            else if (type.Equals(SQL_TYPE_GRAPHIC)) return new IBMDB2Graphic();
            else if (type.Equals(SQL_TYPE_VARGRAPHIC)) return new IBMDB2VarGraphic();
            else if (type.Equals(SQL_TYPE_DECIMAL)) return new IBMDB2Decimal();
            else if (type.Equals(SQL_TYPE_DEC)) return new IBMDB2Decimal();
            else if (type.Equals(SQL_TYPE_NUMERIC)) return new IBMDB2Numeric();
            else if (type.Equals(SQL_TYPE_DATALINK)) return new IBMDB2Datalink();
            else if (type.Equals(SQL_TYPE_FLOAT)) return new IBMDB2Float();
            else if (type.Equals(SQL_TYPE_DECFLOAT)) return new IBMDB2DecFloat();
            else if (type.Equals(SQL_TYPE_DATE)) return new IBMDB2Date();
            else if (type.Equals(SQL_TYPE_TIME)) return new IBMDB2Time();
            else if (type.Equals(SQL_TYPE_TIMESTAMP)) return new IBMDB2TimeStamp();
            else if (type.Equals(SQL_TYPE_TIMESTMP)) return new IBMDB2TimeStamp();
            else if (type.Equals(SQL_TYPE_REAL)) return new IBMDB2Real();
            else if (type.Equals(SQL_TYPE_DOUBLE)) return new IBMDB2Double();
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION)) return new IBMIfxDoublePrecision();
            else if (type.Equals(SQL_TYPE_ROWID)) return new IBMDB2RowId();
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED)) return new IBMDB2SpecialUDT();
            else if (type.Equals(SQL_TYPE_LVARCHAR)) return new IBMIfxLVarchar();
            else if (type.Equals(SQL_TYPE_TEXT)) return new IBMIfxText();
            else if (type.Equals(SQL_TYPE_INT8)) return new IBMIfxInt8();
            else if (type.Equals(SQL_TYPE_SMALLFLOAT)) return new IBMIfxSmallFloat();
            else if (type.Equals(SQL_TYPE_MONEY)) return new IBMIfxMoney();
            else if (type.Equals(SQL_TYPE_BYTE)) return new IBMIfxByte();
            else if (type.Equals(SQL_TYPE_DATETIME)) return new IBMIfxDateTime();
            else if (type.Equals(SQL_TYPE_SERIAL)) return new IBMIfxSerial();
            else if (type.Equals(SQL_TYPE_SERIAL8)) return new IBMIfxSerial8();
            else if (type.Equals(SQL_TYPE_NCHAR)) return new IBMIfxNChar();
            else if (type.Equals(SQL_TYPE_NVARCHAR)) return new IBMIfxNVarchar();
            else if (type.Equals(SQL_TYPE_INTERVAL)) return new IBMIfxInterval();
            else if (type.Equals(SQL_TYPE_BOOLEAN)) return new IBMIfxBoolean();
            else return new VSDataTypeIfx(type);
        }
        #endregion Override _ClassFactory

        #region Override _GetVSSystemEquivDataType
        /// <summary>
        /// Maps a type name to the CLR type used for its values, after the same null default and
        /// normalization as _ClassFactory. Integer kinds follow width: SQL_TYPE_SMALLINIT gives
        /// short; SQL_TYPE_INTEGER, SQL_TYPE_INT and SQL_TYPE_SERIAL give int; SQL_TYPE_BIGINT,
        /// SQL_TYPE_INT8 and SQL_TYPE_SERIAL8 give long. SQL_TYPE_FLOAT, SQL_TYPE_REAL and
        /// SQL_TYPE_SMALLFLOAT all give Single, while both double spellings give Double. Any name
        /// not in the chain falls through to typeof(string).
        /// </summary>
        public override Type _GetVSSystemEquivDataType(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;

            type = type.Trim().ToUpper();

            if (type.Equals(SQL_TYPE_BIGINT)) return typeof(long);
            else if (type.Equals(SQL_TYPE_INTEGER)) return typeof(int);
            else if (type.Equals(SQL_TYPE_INT)) return typeof(int);
            else if (type.Equals(SQL_TYPE_CLOB)) return typeof(string);
            else if (type.Equals(SQL_TYPE_BLOB)) return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_DBCLOB)) return typeof(string);
            else if (type.Equals(SQL_TYPE_SMALLINIT)) return typeof(short);
            else if (type.Equals(SQL_TYPE_CHARACTER)) return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_VARCHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR_VARYING)) return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING)) return typeof(string);
            else if (type.Equals(SQL_TYPE_GRAPHIC)) return typeof(string);
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC)) return typeof(string);
            else if (type.Equals(SQL_TYPE_LONGVARCHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_VARGRAPHIC)) return typeof(string);
            else if (type.Equals(SQL_TYPE_DECIMAL)) return typeof(decimal);
            else if (type.Equals(SQL_TYPE_DEC)) return typeof(decimal);
            else if (type.Equals(SQL_TYPE_FLOAT)) return typeof(Single);
            else if (type.Equals(SQL_TYPE_DATE)) return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_TIME)) return typeof(TimeSpan);
            else if (type.Equals(SQL_TYPE_TIMESTAMP)) return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_TIMESTMP)) return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_REAL)) return typeof(Single);
            else if (type.Equals(SQL_TYPE_DOUBLE)) return typeof(Double);
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION)) return typeof(Double);
            else if (type.Equals(SQL_TYPE_ROWID)) return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED)) return typeof(string);
            else if (type.Equals(SQL_TYPE_LVARCHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_TEXT)) return typeof(string);
            else if (type.Equals(SQL_TYPE_INT8)) return typeof(long);
            else if (type.Equals(SQL_TYPE_SMALLFLOAT)) return typeof(Single);
            else if (type.Equals(SQL_TYPE_MONEY)) return typeof(Decimal);
            else if (type.Equals(SQL_TYPE_BYTE)) return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_DATETIME)) return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_SERIAL)) return typeof(int);
            else if (type.Equals(SQL_TYPE_SERIAL8)) return typeof(long);
            else if (type.Equals(SQL_TYPE_NCHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_NVARCHAR)) return typeof(string);
            else if (type.Equals(SQL_TYPE_INTERVAL)) return typeof(string);
            else if (type.Equals(SQL_TYPE_BOOLEAN)) return typeof(Int16);
            else return typeof(string);
        }
        #endregion Override _GetVSSystemEquivDataType


        #region Override _DotNetClassFactory
        /// <summary>
        /// Builds a SortedList of the data type instances that match the given .NET type
        /// </summary>
        public override SortedList _DotNetClassFactory(string type)
        {
            // Keys are the type-name constants and values are new instances. SortedList orders
            // entries by key, so the order of the Add calls below does not decide the order
            // callers see.
            SortedList list = new SortedList();
            // Any exception inside makes the method return the full list instead of throwing. This
            // covers a null type (StartsWith throws), an empty type (type[0] throws), a failed
            // cast, and a duplicate key rejected by SortedList.Add.
            try
            {
                // Short names are widened to a System type name by upper-casing only the first
                // letter, so "int32" becomes "System.Int32" and "string" becomes "System.String".
                // The rest of the name is kept, so "datetime" becomes "System.Datetime" and "int"
                // becomes "System.Int", neither of which Type.GetType finds. "float" is left
                // unprefixed and is likewise not resolved.
                if (!type.StartsWith("System.") && !type.Equals("float"))
                    type = "System." + type[0].ToString().ToUpper() + type.Substring(1);

                // Type.GetType returns null for an unknown name rather than throwing, and the next
                // check turns that null into the full list.
                System.Type t = System.Type.GetType(type);
                if (t == null)
                    return VSDataType.getAllInstancesOfTheDataTypesAsArray();

                // Each branch lists the column types offered for one .NET type; a .NET type that
                // no branch covers also yields the full list.
                if (t.Equals(typeof(double)))
                {
                    list.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(SQL_TYPE_DOUBLE));
                    list.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(SQL_TYPE_FLOAT));
                    list.Add(SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(SQL_TYPE_SMALLFLOAT));
                }
                else if (t.Equals(typeof(float)))
                {
                    // This branch is System.Single, reached through names such as "single"; only
                    // SQL_TYPE_REAL is offered for it.
                    list.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(SQL_TYPE_REAL));
                }
                else if (t.Equals(typeof(DateTime)))
                {
                    // DateTime offers date, timestamp and the Informix datetime; time of day alone
                    // is handled under TimeSpan below.
                    list.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(SQL_TYPE_DATE));
                    list.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(SQL_TYPE_TIMESTAMP));
                    list.Add(SQL_TYPE_DATETIME, VSDataType.ClassFactory(SQL_TYPE_DATETIME));
                }
                else if (t.Equals(typeof(long)))
                {
                    // The long and int branches include the serial kinds alongside the plain
                    // integer types of the same width.
                    list.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(SQL_TYPE_BIGINT));
                    list.Add(SQL_TYPE_SERIAL8, VSDataType.ClassFactory(SQL_TYPE_SERIAL8));
                    list.Add(SQL_TYPE_INT8, VSDataType.ClassFactory(SQL_TYPE_INT8));
                }
                else if (t.Equals(typeof(int)))
                {
                    list.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(SQL_TYPE_INTEGER));
                    list.Add(SQL_TYPE_SERIAL, VSDataType.ClassFactory(SQL_TYPE_SERIAL));
                }
                else if (t.Equals(typeof(short)))
                {
                    list.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(SQL_TYPE_SMALLINIT));
                }
                else if (t.Equals(typeof(byte[])))
                {
                    // Reached from "byte[]", which widens to "System.Byte[]". Besides
                    // SQL_TYPE_BLOB and SQL_TYPE_BYTE, the varchar, character and long-varchar
                    // types are offered with ForBitData set, so they describe binary content.
                    list.Add(SQL_TYPE_BLOB, VSDataType.ClassFactory(SQL_TYPE_BLOB));

                    // The as-cast gives null if the factory result is not a VSDataTypeIfx; the
                    // property set then throws, and the catch returns the full list.
                    VSDataTypeIfx vc1 = VSDataType.ClassFactory(SQL_TYPE_VARCHAR) as VSDataTypeIfx;
                    vc1.ForBitData = true;
                    list.Add(SQL_TYPE_VARCHAR, vc1);

                    VSDataTypeIfx ch1 = VSDataType.ClassFactory(SQL_TYPE_CHARACTER) as VSDataTypeIfx;
                    ch1.ForBitData = true;
                    list.Add(SQL_TYPE_CHARACTER, ch1);

                    VSDataTypeIfx lvc1 = VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR) as VSDataTypeIfx;
                    lvc1.ForBitData = true;
                    list.Add(SQL_TYPE_LONGVARCHAR, lvc1);

                    list.Add(SQL_TYPE_BYTE, VSDataType.ClassFactory(SQL_TYPE_BYTE));
                }
                else if (t.Equals(typeof(String)))
                {
                    // String offers every character, graphic, large-object and Informix text-like
                    // type, plus SQL_TYPE_INTERVAL and SQL_TYPE_BOOLEAN.
                    list.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(SQL_TYPE_CHARACTER));
                    // Only the varchar offered for strings is given a length, 254; the other
                    // string types keep their factory defaults.
                    VSDataTypeIfx dtStr = VSDataType.ClassFactory(SQL_TYPE_VARCHAR) as VSDataTypeIfx;
                    dtStr.Length = 254;
                    list.Add(SQL_TYPE_VARCHAR, dtStr);
                    list.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR));
                    list.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_VARGRAPHIC));
                    list.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
                    list.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(SQL_TYPE_GRAPHIC));
                    list.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(SQL_TYPE_DBCLOB));
                    list.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(SQL_TYPE_CLOB));
                    list.Add(SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LVARCHAR));
                    list.Add(SQL_TYPE_TEXT, VSDataType.ClassFactory(SQL_TYPE_TEXT));
                    list.Add(SQL_TYPE_NCHAR, VSDataType.ClassFactory(SQL_TYPE_NCHAR));
                    list.Add(SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(SQL_TYPE_NVARCHAR));
                    list.Add(SQL_TYPE_INTERVAL, VSDataType.ClassFactory(SQL_TYPE_INTERVAL));
                    list.Add(SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(SQL_TYPE_BOOLEAN));
                }
                else if (t.Equals(typeof(decimal)))
                {
                    // The decimal offered for System.Decimal gets precision 31, while the money
                    // type keeps its defaults.
                    VSDataTypeIfx dtDec = VSDataType.ClassFactory(SQL_TYPE_DECIMAL) as VSDataTypeIfx;
                    dtDec.Precision = 31;
                    list.Add(SQL_TYPE_DECIMAL, dtDec);
                    list.Add(SQL_TYPE_MONEY, VSDataType.ClassFactory(SQL_TYPE_MONEY));
                }
                else if (t.Equals(typeof(TimeSpan)))
                {
                    list.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(SQL_TYPE_TIME));
                }
                else
                    return VSDataType.getAllInstancesOfTheDataTypesAsArray();

                // Reached only when a branch matched, so the list returned here is never empty.
                return list;
            }
            catch (Exception)
            {
                // Catches every exception from the try block, so callers always receive a list.
                return VSDataType.getAllInstancesOfTheDataTypesAsArray();
            }
            
        }
        #endregion Override _DotNetClassFactory
        #region Override _GetAllInstancesOfTheDataTypesAsArray
        /// <summary>
        /// Initializes an array aSortedList of all possible instances of Informix data types
        /// </summary>
        public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
        {
            // Builds one new instance per selectable type, keyed by its constant. Only the main
            // spelling of each type appears; aliases such as SQL_TYPE_INT, SQL_TYPE_DEC or the
            // varchar spellings are not listed, so this set is smaller than the set of names
            // _ClassFactory accepts.
            SortedList list = new SortedList();

            // SortedList.Add throws on a duplicate key, so each constant may appear only once;
            // entries come back sorted by key whatever the order here.
            list.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(SQL_TYPE_REAL));
            list.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(SQL_TYPE_TIME));
            list.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(SQL_TYPE_CHARACTER));
            list.Add(SQL_TYPE_VARCHAR, VSDataType.ClassFactory(SQL_TYPE_VARCHAR));
            list.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR));
            list.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_VARGRAPHIC));
            list.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
            list.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(SQL_TYPE_GRAPHIC));
            list.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(SQL_TYPE_DBCLOB));
            list.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(SQL_TYPE_CLOB));
            list.Add(SQL_TYPE_BLOB, VSDataType.ClassFactory(SQL_TYPE_BLOB));
            list.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(SQL_TYPE_BIGINT));
            list.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(SQL_TYPE_INTEGER));
            list.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(SQL_TYPE_SMALLINIT));
            list.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(SQL_TYPE_DOUBLE));
            list.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(SQL_TYPE_FLOAT));
            list.Add(SQL_TYPE_DECIMAL, VSDataType.ClassFactory(SQL_TYPE_DECIMAL));
            list.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(SQL_TYPE_DATE));
            list.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(SQL_TYPE_TIMESTAMP));
			list.Add(SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LVARCHAR));
			list.Add(SQL_TYPE_TEXT, VSDataType.ClassFactory(SQL_TYPE_TEXT));
            list.Add(SQL_TYPE_INT8, VSDataType.ClassFactory(SQL_TYPE_INT8));
            list.Add(SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(SQL_TYPE_SMALLFLOAT));
            list.Add(SQL_TYPE_MONEY, VSDataType.ClassFactory(SQL_TYPE_MONEY));
            list.Add(SQL_TYPE_BYTE, VSDataType.ClassFactory(SQL_TYPE_BYTE));
            list.Add(SQL_TYPE_DATETIME, VSDataType.ClassFactory(SQL_TYPE_DATETIME));
            list.Add(SQL_TYPE_SERIAL, VSDataType.ClassFactory(SQL_TYPE_SERIAL));
            list.Add(SQL_TYPE_SERIAL8, VSDataType.ClassFactory(SQL_TYPE_SERIAL8));
            list.Add(SQL_TYPE_NCHAR, VSDataType.ClassFactory(SQL_TYPE_NCHAR));
            list.Add(SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(SQL_TYPE_NVARCHAR));
            list.Add(SQL_TYPE_INTERVAL, VSDataType.ClassFactory(SQL_TYPE_INTERVAL));
            list.Add(SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(SQL_TYPE_BOOLEAN));

            return list;
        }
        #endregion Override _GetAllInstancesOfTheDataTypesAsArray
        #region Override _GetVSSystemEquivDataTypeToString
        /// <summary>
        /// Returns the .NET type name as text, after the usual null default and normalization. The
        /// spelling varies by entry, mixing C# keywords ("long", "int", "string", "double") with
        /// framework names ("Decimal", "DateTime", "Single", "Byte[]"), so callers comparing the
        /// text must match it exactly. Unlisted names give "string".
        /// </summary>
        public override string _GetVSSystemEquivDataTypeToString(String type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;

            type = type.Trim().ToUpper();

            if (type.Equals(SQL_TYPE_BIGINT)) return "long";
            else if (type.Equals(SQL_TYPE_INTEGER)) return "int";
            else if (type.Equals(SQL_TYPE_INT)) return "int";
            else if (type.Equals(SQL_TYPE_CLOB)) return "string";
            else if (type.Equals(SQL_TYPE_BLOB)) return "Byte[]";
            else if (type.Equals(SQL_TYPE_DBCLOB)) return "string";
            else if (type.Equals(SQL_TYPE_SMALLINIT)) return "short";
            else if (type.Equals(SQL_TYPE_CHARACTER)) return "string";
            else if (type.Equals(SQL_TYPE_CHAR)) return "string";
            else if (type.Equals(SQL_TYPE_VARCHAR)) return "string";
            else if (type.Equals(SQL_TYPE_CHAR_VARYING)) return "string";
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING)) return "string";
            else if (type.Equals(SQL_TYPE_LONGVARCHAR)) return "string";
            else if (type.Equals(SQL_TYPE_GRAPHIC)) return "string";
            else if (type.Equals(SQL_TYPE_VARGRAPHIC)) return "string";
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC)) return "string";
            else if (type.Equals(SQL_TYPE_DECIMAL)) return "Decimal";
            else if (type.Equals(SQL_TYPE_DEC)) return "Decimal";
            else if (type.Equals(SQL_TYPE_FLOAT)) return "float";
            else if (type.Equals(SQL_TYPE_DATE)) return "DateTime";
            else if (type.Equals(SQL_TYPE_TIME)) return "TimeSpan";
            else if (type.Equals(SQL_TYPE_TIMESTAMP)) return "DateTime";
            else if (type.Equals(SQL_TYPE_TIMESTMP)) return "DateTime";
            else if (type.Equals(SQL_TYPE_REAL)) return "Single";
            else if (type.Equals(SQL_TYPE_DOUBLE)) return "double";
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION)) return "double precision";
            else if (type.Equals(SQL_TYPE_ROWID)) return "Byte[]";
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED)) return "string";
            else if (type.Equals(SQL_TYPE_LVARCHAR)) return "string";
            else if (type.Equals(SQL_TYPE_TEXT)) return "string";
            else if (type.Equals(SQL_TYPE_INT8)) return "long";
            else if (type.Equals(SQL_TYPE_SMALLFLOAT)) return "float";
            else if (type.Equals(SQL_TYPE_MONEY)) return "Decimal";
            else if (type.Equals(SQL_TYPE_BYTE)) return "Byte[]";
            else if (type.Equals(SQL_TYPE_DATETIME)) return "DateTime";
            else if (type.Equals(SQL_TYPE_SERIAL)) return "int";
            else if (type.Equals(SQL_TYPE_SERIAL8)) return "long";
            else if (type.Equals(SQL_TYPE_NCHAR)) return "string";
            else if (type.Equals(SQL_TYPE_NVARCHAR)) return "string";
            else if (type.Equals(SQL_TYPE_INTERVAL)) return "string";
            else if (type.Equals(SQL_TYPE_BOOLEAN)) return "boolean";
            else return "string";
        }
        #endregion Override _GetVSSystemEquivDataTypeToString
        #region Override _GetIBMDataDB2EquivalentDtypeEnum
        /// <summary>
        /// Maps a type name to a DB2Type value, boxed as Object, after the usual null default and
        /// normalization. Exact names are tried first. Informix names fold onto provider codes:
        /// SQL_TYPE_INT8 and SQL_TYPE_SERIAL8 give BigInt, SQL_TYPE_SERIAL gives Integer,
        /// SQL_TYPE_TEXT gives Clob, SQL_TYPE_BYTE gives Blob, SQL_TYPE_MONEY gives Decimal,
        /// SQL_TYPE_DATETIME gives Timestamp, and SQL_TYPE_NVARCHAR and SQL_TYPE_INTERVAL give
        /// VarChar.
        /// </summary>
        public override Object _GetIBMDataDB2EquivalentDtypeEnum(string type)
        {
            if (type == null)
                type = SQL_DEFAULT_TYPE;

            type = type.Trim().ToUpper();

            // The substring tests at the end of the chain run only after every exact name fails. A
            // name starting with "LONG" that contains a varchar spelling gives LongVarBinary if it
            // contains "BIT" and LongVarChar if not. "LONG" with the vargraphic constant and no
            // "BIT" gives LongVarGraphic. A name containing "BIT" gives Binary if it starts with a
            // char spelling, or VarBinary if it starts with a varchar spelling. Everything else
            // gives Char.
            if (type.Equals(SQL_TYPE_BIGINT)) return DB2Type.BigInt;
            else if (type.Equals(SQL_TYPE_INTEGER)) return DB2Type.Integer;
            else if (type.Equals(SQL_TYPE_INT)) return DB2Type.Integer;
            else if (type.Equals(SQL_TYPE_CLOB)) return DB2Type.Clob;
            else if (type.Equals(SQL_TYPE_BLOB)) return DB2Type.Blob;
            else if (type.Equals(SQL_TYPE_DBCLOB)) return DB2Type.DbClob;
            else if (type.Equals(SQL_TYPE_SMALLINIT)) return DB2Type.SmallInt;
            else if (type.Equals(SQL_TYPE_CHARACTER)) return DB2Type.Char;
            else if (type.Equals(SQL_TYPE_CHAR)) return DB2Type.Char;
            else if (type.Equals(SQL_TYPE_VARCHAR)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_CHAR_VARYING)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_LONGVARCHAR)) return DB2Type.LongVarChar;
            else if (type.Equals(SQL_TYPE_GRAPHIC)) return DB2Type.Graphic;
            else if (type.Equals(SQL_TYPE_VARGRAPHIC)) return DB2Type.VarGraphic;
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC)) return DB2Type.LongVarGraphic;
            else if (type.Equals(SQL_TYPE_DECIMAL)) return DB2Type.Decimal;
            else if (type.Equals(SQL_TYPE_DEC)) return DB2Type.Numeric;
            else if (type.Equals(SQL_TYPE_FLOAT)) return DB2Type.Float;
            else if (type.Equals(SQL_TYPE_DATE)) return DB2Type.Date;
            else if (type.Equals(SQL_TYPE_TIME)) return DB2Type.Time;
            else if (type.Equals(SQL_TYPE_TIMESTAMP)) return DB2Type.Timestamp;
            else if (type.Equals(SQL_TYPE_TIMESTMP)) return DB2Type.Timestamp;
            else if (type.Equals(SQL_TYPE_REAL)) return DB2Type.Real;
            else if (type.Equals(SQL_TYPE_DOUBLE)) return DB2Type.Double;
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION)) return DB2Type.Double;
            else if (type.Equals(SQL_TYPE_LVARCHAR)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_TEXT)) return DB2Type.Clob;
            else if (type.Equals(SQL_TYPE_INT8)) return DB2Type.BigInt;
            else if (type.Equals(SQL_TYPE_SMALLFLOAT)) return DB2Type.Real;
            else if (type.Equals(SQL_TYPE_MONEY)) return DB2Type.Decimal;
            else if (type.Equals(SQL_TYPE_BYTE)) return DB2Type.Blob;
            else if (type.Equals(SQL_TYPE_DATETIME)) return DB2Type.Timestamp;
            else if (type.Equals(SQL_TYPE_SERIAL)) return DB2Type.Integer;
            else if (type.Equals(SQL_TYPE_SERIAL8)) return DB2Type.BigInt;
            else if (type.Equals(SQL_TYPE_NCHAR)) return DB2Type.Char;
            else if (type.Equals(SQL_TYPE_NVARCHAR)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_INTERVAL)) return DB2Type.VarChar;
            else if (type.Equals(SQL_TYPE_BOOLEAN)) return DB2Type.SmallInt;
            else if (type.StartsWith("LONG") && (type.IndexOf("BIT") != -1) && (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)) return DB2Type.LongVarBinary;
            else if (type.StartsWith("LONG") && (type.IndexOf("BIT") == -1) && (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)) return DB2Type.LongVarChar;
            else if (type.StartsWith("LONG") && (type.IndexOf("BIT") == -1) && (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)) return DB2Type.LongVarGraphic;
            else if ((type.IndexOf("BIT") != -1) && (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING))) return DB2Type.VarBinary;
            else if ((type.IndexOf("BIT") != -1) && (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))) return DB2Type.Binary;
            else return DB2Type.Char;
        }
        #endregion Override _GetIBMDataDB2EquivalentDtypeEnum
        #region Override _GetDB2TypeFromIBMDataDB2DtypeEnum
        /// <summary>
        /// Reverses the enum lookup by comparing the boxed value with Equals, so a null argument
        /// throws. An enum of another type, or a DB2Type member that is not listed, gives
        /// SQL_TYPE_VARCHAR. Several names share one code, so only one name comes back per code:
        /// BigInt returns SQL_TYPE_BIGINT even when it came from SQL_TYPE_INT8 or SQL_TYPE_SERIAL8,
        /// and a round trip need not return the starting name.
        /// </summary>
        public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
        {
            if (type.Equals(DB2Type.BigInt)) return SQL_TYPE_BIGINT;
            else if (type.Equals(DB2Type.Integer)) return SQL_TYPE_INTEGER;
            else if (type.Equals(DB2Type.Clob)) return SQL_TYPE_CLOB;
            else if (type.Equals(DB2Type.Blob)) return SQL_TYPE_BLOB;
            else if (type.Equals(DB2Type.DbClob)) return SQL_TYPE_DBCLOB;
            else if (type.Equals(DB2Type.SmallInt)) return SQL_TYPE_SMALLINIT;
            else if (type.Equals(DB2Type.Char)) return SQL_TYPE_CHARACTER;
            else if (type.Equals(DB2Type.VarChar)) return SQL_TYPE_VARCHAR;
            else if (type.Equals(DB2Type.LongVarChar)) return SQL_TYPE_LONGVARCHAR;
            else if (type.Equals(DB2Type.Graphic)) return SQL_TYPE_GRAPHIC;
            else if (type.Equals(DB2Type.VarGraphic)) return SQL_TYPE_VARGRAPHIC;
            else if (type.Equals(DB2Type.LongVarGraphic)) return SQL_TYPE_LONGVARGRAPHIC;
            else if (type.Equals(DB2Type.VarBinary)) return SQL_TYPE_VARBINARY;
            else if (type.Equals(DB2Type.LongVarBinary)) return SQL_TYPE_LONGVARBINARY;
            else if (type.Equals(DB2Type.Decimal)) return SQL_TYPE_DECIMAL;
            else if (type.Equals(DB2Type.Numeric)) return SQL_TYPE_DEC;
            else if (type.Equals(DB2Type.Float)) return SQL_TYPE_FLOAT;
            else if (type.Equals(DB2Type.Date)) return SQL_TYPE_DATE;
            else if (type.Equals(DB2Type.Time)) return SQL_TYPE_TIME;
            else if (type.Equals(DB2Type.Timestamp)) return SQL_TYPE_TIMESTAMP;
            else if (type.Equals(DB2Type.Real)) return SQL_TYPE_REAL;
            else if (type.Equals(DB2Type.Double)) return SQL_TYPE_DOUBLE;
            else if (type.Equals(DB2Type.DecimalFloat)) return SQL_TYPE_DECFLOAT;
            else return SQL_TYPE_VARCHAR;
        }
        #endregion Override _GetDB2TypeFromIBMDataDB2DtypeEnum
        #region Override _GetIBMDataDB2EquivalentDtype
        /// <summary>
        /// Returns the DB2Type code for a name as text, fully qualified for exact matches. The
        /// argument is neither defaulted nor trimmed or upper-cased, so it must already equal a
        /// constant exactly, and a null throws on the first Equals. Names matched by the trailing
        /// "LONG"/"BIT" tests return the bare member name without the namespace. A name matching
        /// nothing returns null, where the enum version returns Char.
        /// </summary>
        public override String _GetIBMDataDB2EquivalentDtype(String type)
        {
            // Also lists SQL_TYPE_ROWID, SQL_TYPE_BINARY and SQL_TYPE_VARBINARY, which have no
            // exact entry in _GetIBMDataDB2EquivalentDtypeEnum.
            if(type.Equals(SQL_TYPE_BIGINT)) return "IBM.Data.DB2.DB2Type.BigInt";
            else if(type.Equals(SQL_TYPE_INTEGER)) return "IBM.Data.DB2.DB2Type.Integer";
            else if(type.Equals(SQL_TYPE_INT)) return "IBM.Data.DB2.DB2Type.Integer";
            else if(type.Equals(SQL_TYPE_CLOB)) return "IBM.Data.DB2.DB2Type.Clob";
            else if(type.Equals(SQL_TYPE_BLOB)) return "IBM.Data.DB2.DB2Type.Blob";
            else if(type.Equals(SQL_TYPE_DBCLOB)) return "IBM.Data.DB2.DB2Type.DbClob";
            else if(type.Equals(SQL_TYPE_SMALLINIT)) return "IBM.Data.DB2.DB2Type.SmallInt";
            else if(type.Equals(SQL_TYPE_CHARACTER)) return "IBM.Data.DB2.DB2Type.Char";
            else if(type.Equals(SQL_TYPE_CHAR)) return "IBM.Data.DB2.DB2Type.Char";
            else if(type.Equals(SQL_TYPE_VARCHAR)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_CHAR_VARYING)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_CHAR2_VARYING)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_LONGVARCHAR)) return "IBM.Data.DB2.DB2Type.LongVarChar";
            else if(type.Equals(SQL_TYPE_GRAPHIC)) return "IBM.Data.DB2.DB2Type.Graphic";
            else if(type.Equals(SQL_TYPE_VARGRAPHIC)) return "IBM.Data.DB2.DB2Type.VarGraphic";
            else if(type.Equals(SQL_TYPE_LONGVARGRAPHIC)) return "IBM.Data.DB2.DB2Type.LongVarGraphic";
            else if(type.Equals(SQL_TYPE_DECIMAL)) return "IBM.Data.DB2.DB2Type.Decimal";
            else if(type.Equals(SQL_TYPE_DEC)) return "IBM.Data.DB2.DB2Type.Numeric";
            else if(type.Equals(SQL_TYPE_FLOAT)) return "IBM.Data.DB2.DB2Type.Float";
            else if(type.Equals(SQL_TYPE_DATE)) return "IBM.Data.DB2.DB2Type.Date";
            else if(type.Equals(SQL_TYPE_TIME)) return "IBM.Data.DB2.DB2Type.Time";
            else if(type.Equals(SQL_TYPE_TIMESTAMP)) return "IBM.Data.DB2.DB2Type.Timestamp";
            else if(type.Equals(SQL_TYPE_TIMESTMP)) return "IBM.Data.DB2.DB2Type.Timestamp";
            else if(type.Equals(SQL_TYPE_REAL)) return "IBM.Data.DB2.DB2Type.Real";
            else if(type.Equals(SQL_TYPE_DOUBLE)) return "IBM.Data.DB2.DB2Type.Double";
            else if(type.Equals(SQL_TYPE_DOUBLE_PRECISION)) return "IBM.Data.DB2.DB2Type.Double";
            else if(type.Equals(SQL_TYPE_ROWID)) return "IBM.Data.DB2.DB2Type.RowId";
            else if(type.Equals(SQL_TYPE_BINARY)) return "IBM.Data.DB2.DB2Type.Binary";
            else if(type.Equals(SQL_TYPE_VARBINARY)) return "IBM.Data.DB2.DB2Type.VarBinary";
            else if(type.Equals(SQL_TYPE_LVARCHAR)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_TEXT)) return "IBM.Data.DB2.DB2Type.Clob";
            else if(type.Equals(SQL_TYPE_INT8)) return "IBM.Data.DB2.DB2Type.BigInt";
            else if(type.Equals(SQL_TYPE_SMALLFLOAT)) return "IBM.Data.DB2.DB2Type.Real";
            else if(type.Equals(SQL_TYPE_MONEY)) return "IBM.Data.DB2.DB2Type.Decimal";
            else if(type.Equals(SQL_TYPE_BYTE)) return "IBM.Data.DB2.DB2Type.Blob";
            else if(type.Equals(SQL_TYPE_DATETIME)) return "IBM.Data.DB2.DB2Type.Timestamp";
            else if(type.Equals(SQL_TYPE_SERIAL)) return "IBM.Data.DB2.DB2Type.Integer";
            else if(type.Equals(SQL_TYPE_SERIAL8)) return "IBM.Data.DB2.DB2Type.BigInt";
            else if(type.Equals(SQL_TYPE_NCHAR)) return "IBM.Data.DB2.DB2Type.Char";
            else if(type.Equals(SQL_TYPE_NVARCHAR)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_INTERVAL)) return "IBM.Data.DB2.DB2Type.VarChar";
            else if(type.Equals(SQL_TYPE_BOOLEAN)) return "IBM.Data.DB2.DB2Type.SmallInt";
            else if(type.StartsWith("LONG") && (type.IndexOf("BIT") != -1) && (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)) return "LongVarBinary";
            else if(type.StartsWith("LONG") && (type.IndexOf("BIT") == -1) && (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)) return "LongVarChar";
            else if(type.StartsWith("LONG") && (type.IndexOf("BIT") == -1) && (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)) return "LongVarGraphic";
            else if((type.IndexOf("BIT") != -1) && (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))) return "Binary";
            else if((type.IndexOf("BIT") != -1) && (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING))) return "VarBinary";
            else return null;
        }
        #endregion Override _GetIBMDataDB2EquivalentDtype
        #region Override CopyAllAttributes
        /// <summary>
        /// Copies this instance's settings onto vsdt and returns that same object, so the call can
        /// be chained. Only a VSDataTypeIfx target is filled. The type name is not copied, so the
        /// target keeps its own kind while taking on the length, code-page and Informix settings.
        /// </summary>
        public override VSDataType CopyAllAttributes(VSDataType vsdt)
        {
            // The as-cast gives null both for a null argument and for a target of another type,
            // and such a target comes back unchanged without an exception.
            VSDataTypeIfx inf = vsdt as VSDataTypeIfx;

            if (inf != null)
            {
                // Each assignment goes through the target's property setters, so setters that a
                // subclass overrides still apply to the copied values.
                inf.ASCIISchema = ASCIISchema;
                inf.CCSID = CCSID;
                inf.CCSIDLength = CCSIDLength;
                inf.DefaultSchema = DefaultSchema;
                inf.DefaultValue = DefaultValue;
                inf.EBCDICSchema = EBCDICSchema;
                inf.DataTypeSchema = DataTypeSchema;
                inf.ForBitData = ForBitData;
                inf.ForMixedData = ForMixedData;
                inf.ForSBCSData = ForSBCSData;
                inf.Length = Length;
                inf.NoCharSubType = NoCharSubType;
                inf.Precision = Precision;
                inf.Scale = Scale;
                inf.Unit = Unit;

                // The four Informix settings come last; the two text values pass through
                // ConvertValidToInvareant again in the target's setters.
                inf.ReserveForNVarchar = ReserveForNVarchar;
                inf.StartIndexForSerial = StartIndexForSerial;
                inf.StorageForTextByte = StorageForTextByte;
                inf.TimeQualifierForDateTime = TimeQualifierForDateTime;
            }          

            // The argument is returned even when nothing was copied.
            return vsdt;
        }

        #endregion Override CopyAllAttributes
        #region Override ToXML
        /// <summary>
        /// Appends one DB2_DATA_TYPE_SPECIFICS element under root, with one child per setting, in
        /// the same order and under the same names as GetXML. root must sit inside a document,
        /// because nodes are created through root.OwnerDocument, which is null when root is itself
        /// an XmlDocument. ForBitData is a bool and is written as "True" or "False".
        /// </summary>
        public override void ToXML(XmlNode root)
        {
            // The empty namespace argument means the element and its children carry no namespace.
            XmlNode db2_node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS", "");
            root.AppendChild(db2_node);

            XmlNode node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
            node.InnerText = Type;
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "LENGTH", "");
            node.InnerText = m_length.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "PRECISION", "");
            node.InnerText = m_precision.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "SCALE", "");
            node.InnerText = m_scale.ToString();
            db2_node.AppendChild(node);

            // UNIT is written only when m_unit is set, so readers must treat it as optional; every
            // other child is always present.
            if (m_unit != null)
            {
                node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "UNIT", "");
                node.InnerText = m_unit.ToString();
                db2_node.AppendChild(node);
            }

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_BIT_DATA", "");
            node.InnerText = ForBitData.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_SBCS_DATA", "");
            node.InnerText = ForSBCSData.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_MIXED_DATA", "");
            node.InnerText = ForMixedData.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "EBCDIC_SCHEMA", "");
            node.InnerText = EBCDICSchema.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "ASCII_SCHEMA", "");
            node.InnerText = ASCIISchema.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DATA_TYPE_SCHEMA", "");
            node.InnerText = DataTypeSchema;
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID", "");
            node.InnerText = CCSID.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID_LENGTH", "");
            node.InnerText = CCSIDLength.ToString();
            db2_node.AppendChild(node);

            // The Informix settings follow the shared ones as RESERVE, STORAGE, STARTINDEX and
            // TIMEQUALIFIER.
            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "RESERVE", "");
            node.InnerText = ReserveForNVarchar.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STORAGE", "");
            node.InnerText = StorageForTextByte;
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STARTINDEX", "");
            node.InnerText = StartIndexForSerial.ToString();
            db2_node.AppendChild(node);

            node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TIMEQUALIFIER", "");
            node.InnerText = TimeQualifierForDateTime;
            db2_node.AppendChild(node);


        }

        #endregion Override ToXML
        #region Override GetXML
        /// <summary>
        /// Streams the same element as ToXML through an XmlTextWriter. The caller supplies an open
        /// writer positioned where the element belongs, and this method writes a complete start and
        /// end pair.
        /// </summary>
        public override void GetXML(XmlTextWriter writer)
        {

            writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");

            writer.WriteElementString("TYPENAME", Type);
            writer.WriteElementString("LENGTH", m_length.ToString());
            writer.WriteElementString("PRECISION", m_precision.ToString());
            writer.WriteElementString("SCALE", m_scale.ToString());

            // As in ToXML, UNIT is skipped when m_unit is null, which keeps the two outputs
            // identical.
            if (m_unit != null)
                writer.WriteElementString("UNIT", m_unit.ToString());

            writer.WriteElementString("FOR_BIT_DATA", ForBitData.ToString());
            writer.WriteElementString("FOR_SBCS_DATA", ForSBCSData.ToString());
            writer.WriteElementString("FOR_MIXED_DATA", ForMixedData.ToString());
            writer.WriteElementString("EBCDIC_SCHEMA", EBCDICSchema.ToString());
            writer.WriteElementString("ASCII_SCHEMA", ASCIISchema.ToString());
            writer.WriteElementString("DATA_TYPE_SCHEMA", DataTypeSchema);
            writer.WriteElementString("CCSID", CCSID.ToString());
            writer.WriteElementString("CCSID_LENGTH", CCSIDLength.ToString());

            writer.WriteElementString("RESERVE", ReserveForNVarchar.ToString());
            writer.WriteElementString("STORAGE", StorageForTextByte.ToString());
            writer.WriteElementString("STARTINDEX", StartIndexForSerial.ToString());
            writer.WriteElementString("TIMEQUALIFIER", TimeQualifierForDateTime.ToString());

            // Closes DB2_DATA_TYPE_SPECIFICS only; the writer itself stays open for the caller.
            writer.WriteEndElement();
        }
        #endregion Override GetXML

        /// <summary>
        /// Puts every field into its starting state and runs from each constructor. The name is
        /// normalized the same way the lookup methods do it, so a stored name can be passed back to
        /// them unchanged.
        /// </summary>
        private void initialize(String type)
        {
            // The Informix settings start at reserve 0 and start index 1, with empty storage and
            // time-qualifier text.
            m_reserve = 0;
            m_startIndex = 1;
            m_storage = "";
            m_timeQualifier = "";
            // The default lengths are set to 255 for varchar and 1 for character each time an
            // instance is built.
            SQL_DEFAULT_VARCHAR_LENGTH = 255;
            SQL_DEFAULT_CHARACTER_LENGTH = 1;

            // m_utility is created only when not already set, so an existing one is kept.
            if (m_utility==null)            
                m_utility = new VSDataTypeDB2();

            if (type == null)
                type = SQL_DEFAULT_TYPE;

            type = type.Trim().ToUpper();

            // m_type holds the normalized name, so " serial " is stored as "SERIAL".
            this.m_type = type;
            this.m_length = 0;
            this.m_scale = 0;
            this.m_precision = 0;
            this.m_unit = null;
            // The default value is the text "NULL", not a null reference.
            this.m_defaultValue = "NULL";
            // The maximum length and CCSID length start as SQL_NOT_APPLICABLE, and CCSID starts as
            // false.
            this.m_maxLength = SQL_NOT_APPLICABLE;
            this.m_CCSID = false;
            this.m_CCSIDLength = SQL_NOT_APPLICABLE;
            // Each instance gets its own empty compatible and promotional lists, so changes to one
            // instance's lists do not reach another.
            m_compatibleDataTypes = new SortedList();
            m_PromotionalDataTypes = new SortedList();

            // Both flags start true; CopyAllAttributes carries them to other instances, but
            // _AreTypesTheSame does not compare them.
            this.NoCharSubType = true;
            this.DefaultSchema = true;
        }
    }

}

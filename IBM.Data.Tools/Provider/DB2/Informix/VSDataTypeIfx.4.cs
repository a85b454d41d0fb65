/*
 * Maps SQL data type names, including Informix-only ones, to concrete data type objects, .NET
 * types, .NET type names and IBM.Data.DB2 DB2Type values. It also carries four Informix attributes
 * on top of the DB2 attributes it inherits. Most string lookups follow one pattern: a null name
 * becomes SQL_DEFAULT_TYPE, the name is trimmed and upper-cased, and a chain of equality tests
 * returns on the first match, with a fixed fallback at the end. The reverse lookups (.NET class to
 * candidate types, and the full catalogue) build SortedLists by calling VSDataType.ClassFactory
 * for each name. Construction runs internalInitialization after the base constructor, which resets
 * instance fields and also writes shared static defaults on VSDataType. The four extra attributes
 * take part in equality, attribute copying and both XML exporters.
 */
using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Summary description for VSDataTypeIfx.
	/// </summary>
	public class VSDataTypeIfx : VSDataTypeDB2 
	{
		#region Attributes Data that specifies the type.

		/// <summary>
		/// Backs ReserveForNVarchar; internalInitialization sets it to 0, and the setter stores any
		/// int unchanged.
		/// </summary>
		protected int m_reserve;		

		/// <summary>
		/// Backs StartIndexForSerial; it is 1 after internalInitialization and is compared, copied
		/// and exported like the other Informix attributes.
		/// </summary>
		protected int m_startIndex;		

		/// <summary>
		/// Backs StorageForTextByte; it holds "" after initialization, and every later value goes
		/// through Utilities.FormatUserIdentifier in the property setter.
		/// </summary>
		protected string m_storage;		

		/// <summary>
		/// Backs TimeQualifierForDateTime and follows the same lifecycle as m_storage: "" at first,
		/// then formatted by the setter.
		/// </summary>
		protected string m_timeQualifier;		

		#endregion

		#region Constructors.

		/// <summary>
		/// Constructor.
		/// </summary>
		public VSDataTypeIfx() 
		{
			// Runs after the implicit base() constructor, so the defaults written here replace
			// whatever the base constructor left in the shared fields.
			internalInitialization(null);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="vsConn">The VS connection object.</param>
		public VSDataTypeIfx(VSConnection vsConn):base(vsConn) 
		{
			// The connection goes only to the base constructor; the Informix fields and static
			// defaults are then reset exactly as in the parameterless form.
			internalInitialization(null);
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">The data type.</param>
		public VSDataTypeIfx(string type) 
		{
			// The name is normalized inside internalInitialization, so "  lvarchar " is stored in
			// m_type as "LVARCHAR". _ClassFactory uses this constructor for any name it does not
			// recognize.
			internalInitialization(type);
		}

		#endregion


		/// <summary>
		/// Decides equality attribute by attribute and stops at the first mismatch; the nested ifs
		/// behave like one long &amp;&amp; chain. DefaultValue, DefaultSchema and NoCharSubType are
		/// not compared, so two types that differ only in those count as the same.
		/// </summary>
		public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
		{
			// Two nulls are the same; exactly one null is different, which the next check handles.
			if (type1 == null && type2 == null)
			{
				return true;
			}
			if (type1 == null || type2 == null)
			{
				return false;
			}

			// The name comparison is ordinal and case-sensitive. It works because constructors
			// store type names upper-cased.
			if (type1.Type.Equals(type2.Type))
			{
				if (type1.ASCIISchema.Equals(type2.ASCIISchema))
				{
					if (type1.CCSID.Equals(type2.CCSID))
					{
						if (type1.CCSIDLength.Equals(type2.CCSIDLength))
						{
							if (type1.EBCDICSchema.Equals(type2.EBCDICSchema) && type1.DataTypeSchema.Equals(type2.DataTypeSchema))
							{
								if (type1.ForBitData.Equals(type2.ForBitData))
								{
									if (type1.ForMixedData.Equals(type2.ForMixedData))
									{
										// The four Informix attributes are checked last, through
										// the overridable properties, so each object is compared
										// through its own overrides.
										if(type1.ForSBCSData.Equals(type2.ForSBCSData)
											&& type1.Length == type2.Length
											&& type1.Precision == type2.Precision
											&& type1.Scale == type2.Scale
											&& type1.Unit == type2.Unit
											&& type1.ReserveForNVarchar == type2.ReserveForNVarchar
											&& type1.StartIndexForSerial == type2.StartIndexForSerial
											&& type1.StorageForTextByte.Equals(type2.StorageForTextByte)
											&& type1.TimeQualifierForDateTime.Equals(type2.TimeQualifierForDateTime))
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
			}			
			// Reached on a mismatch at any nesting level.
			return false;
		}

		




		#region Class Factory - NOT Static
		/// <summary>
		/// General creator for a VSDataType object of any DB2 data type.
		/// <p>This method is not static since it calls methods from a non completly static inner object and is used for running tasks that are better suited for non static methods.</p>
		/// </summary>
		/// <param name="type">The VSDataType.SQL_TYPE_XXX variable.</param>
		/// <returns>The correct VSDataType for the given type.</returns>
		public override VSDataType _ClassFactory(string type)
		{
			// A null request gets the default type's object rather than an exception.
			if (type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			// Normalizing first lets callers pass any case and surrounding spaces. For example, "
			// longvar " becomes "LONGVAR", matches the literal alias below and returns an
			// IBMDB2LongVarChar.
			type = type.Trim().ToUpperInvariant();

			// Each branch creates a new object, so callers may change the result without affecting
			// other callers.
			if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return new IBMDB2BigInit();
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return new IBMDB2Integer();
			}
			if (type.Equals(VSDataType.SQL_TYPE_IDENTITY))
			{
				return new IBMDB2Identity();
			}
			// INT is an alias that yields the same class as INTEGER. CHAR/CHARACTER and the three
			// varying-character names are grouped the same way below.
			if (type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return new IBMDB2Integer();
			}
			if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return new IBMDB2Clob();
			}
			if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return new IBMDB2Blob();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return new IBMDB2DBClob();
			}
			if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return new IBMDB2SmallInit();
			}			
			if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return new IBMDB2Character();
			}
			if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return new IBMDB2Character();
			}
			if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return new IBMDB2VarChar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return new IBMDB2VarChar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return new IBMDB2VarChar();
			}
			// Besides the constant, the spellings "LONGVARCHAR" and "LONGVAR" with no space are
			// accepted; lower-case input also matches them because of the upper-casing above.
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR) || type.Equals("LONGVARCHAR") || type.Equals("LONGVAR"))
			{
				return new IBMDB2LongVarChar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC) || type.Equals("LONGVARGRAPHIC"))
			{
				return new IBMDB2LongVarGraphic();
			}
			// BINARY is represented as an IBMDB2Character whose ForBitData is set to true, so
			// callers see a fixed character type carrying the bit-data flag.
			if (type.Equals(VSDataType.SQL_TYPE_BINARY))
			{
				VSDataTypeDB2 dt = new IBMDB2Character();
				dt.ForBitData = true;
				return dt;
			}
			// VARBINARY, unlike BINARY and LONGVARBINARY, gets its own class, and ForBitData is
			// left as that class sets it.
			if (type.Equals(VSDataType.SQL_TYPE_VARBINARY))
			{
				VSDataTypeDB2 dt = new IBMDB2Varbinary();
				return dt;
			}
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARBINARY))
			{
				// LONGVARBINARY reuses the long varchar class with ForBitData switched on, in the
				// same way as the BINARY case.
				VSDataTypeDB2 dt = new IBMDB2LongVarChar();
				dt.ForBitData = true;
				return dt;
			}
			if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return new IBMDB2Graphic();
			}
			if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return new IBMDB2VarGraphic();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return new IBMDB2Decimal();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return new IBMDB2Decimal();
			}
			if (type.Equals(VSDataType.SQL_TYPE_NUMERIC))
			{
				return new IBMDB2Numeric();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DATALINK))
			{
				return new IBMDB2Datalink();
			}
			if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return new IBMDB2Float();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DECFLOAT))
			{
				return new IBMDB2DecFloat();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return new IBMDB2Date();
			}
			if (type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return new IBMDB2Time();
			}
			if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return new IBMDB2TimeStamp();
			}
			if (type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return new IBMDB2Real();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return new IBMDB2Double();
			}
			// DOUBLE PRECISION gets an Informix class, while DOUBLE stays on the DB2 class above.
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return new IBMIfxDoublePrecision();
			}
			if (type.Equals(VSDataType.SQL_TYPE_ROWID))
			{
				return new IBMDB2RowId();
			}
			if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
			{
				return new IBMDB2SpecialUDT();
			}
			// The remaining names are Informix-only and map to the IBMIfx classes.
			if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				return new IBMIfxLVarchar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return new IBMIfxText();
			}
			if (type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return new IBMIfxInt8();
			}
			if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return new IBMIfxSmallFloat();
			}
			if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return new IBMIfxMoney();
			}
			if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return new IBMIfxByte();
			}
			if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return new IBMIfxDateTime();
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return new IBMIfxSerial();
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return new IBMIfxSerial8();
			}
			if (type.Equals(VSDataType.SQL_TYPE_BIGSERIAL))
			{
				return new IBMIfxBigSerial();
			}
			if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return new IBMIfxNChar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return new IBMIfxNVarchar();
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return new IBMIfxInterval();
			}
			if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				return new IBMIfxBoolean();
			}
			// Any unmatched name falls back to a plain VSDataTypeIfx that keeps the normalized
			// name, so an unknown type's spelling survives in its Type.
			return new VSDataTypeIfx(type);
		}
		#endregion



		#region Convert from DB2 data types (Any data type-class compatible) to .NET equivalent data types.
		/// <summary>
		/// Converts the the given data type to a .NET recognizable data type, that is, the possible input .NET types that are capable of ocupying any data from this data .NET type into this given data type.
		/// </summary>
		/// <param name="type">The type to test for it's .NET equivalent data type.</param>
		/// <returns>The .NET type(System.Type) represented by this data type.</returns>
		public override Type _GetVSSystemEquivDataType(string type)
		{
			// Uses the same normalization as _ClassFactory, so both methods agree on which name
			// matched.
			if (type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			type = type.Trim().ToUpperInvariant();
	
			// #1 long
			if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return typeof(long);
			}
			// #2 int
			if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return typeof(int);
			}
			// #2 int
			if (type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return typeof(int);
			}
			// #3 string
			if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return typeof(string);
			}
			// #4 byte[]
			if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return typeof(byte[]);
			}
			// #5 string
			if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return typeof(string);
			}
			// #6 short
			if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return typeof(short);
			}
			// #7 string
			if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return typeof(string);
			}
			// #7 string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return typeof(string);
			}
			// #8 string
			if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return typeof(string);
			}
			//  string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return typeof(string);
			}
			//  string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return typeof(string);
			}
			// #9 string
			if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return typeof(string);
			}
			// #10 string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return typeof(string);
			}
			// string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return typeof(string);
			}
			// #11 string
			if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return typeof(string);
			}
			// #12 decimal
			if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return typeof(decimal);
			}
			// #13 decimal
			if (type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return typeof(decimal);
			}
			// #15 float
			if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return typeof(float);
			}
			// #16 DateTime
			if (type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return typeof(System.DateTime);
			}
			// #17 TimeSpan
			if (type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				// TIME alone maps to TimeSpan; DATE, TIMESTAMP and the Informix DATETIME all map
				// to DateTime.
				return typeof(System.TimeSpan);
			}
			// #18 DateTime
			if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return typeof(System.DateTime);
			}
			// #19 Single
			if (type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return typeof(float);
			}
			// #20 double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return typeof(double);
			}
			// #20 double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return typeof(double);
			}
			// #21 byte[]
			if (type.Equals(VSDataType.SQL_TYPE_ROWID))
			{
				return typeof(byte[]);
			}
			// #22 unknown string
			if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
			{
				return typeof(string);
			}

			// Informix-only names start here. SERIAL follows INTEGER (int), SERIAL8 and BIGSERIAL
			// follow BIGINT (long), and MONEY follows DECIMAL.
			if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				return typeof(string);
			}
			if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return typeof(string);
			}
			if (type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return typeof(long);
			}
			if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return typeof(float);
			}
			if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return typeof(decimal);
			}
			if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return typeof(byte[]);
			}
			if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return typeof(DateTime);
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return typeof(int);
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return typeof(long);
			}
			if (type.Equals(VSDataType.SQL_TYPE_BIGSERIAL))
			{
				return typeof(long);
			}
			if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return typeof(string);
			}
			if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return typeof(string);
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				// INTERVAL is handled as text and gets no numeric or time equivalent.
				return typeof(string);
			}
			if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				// BOOLEAN is reported as short, matching the SmallInt that
				// _GetIBMDataDB2EquivalentDtypeEnum returns for it.
				return typeof(short);
			}

			// Unrecognized names, including user-defined ones, are treated as strings instead of
			// raising an error.
			return typeof(string);
		}

		/// <summary>
		/// Converts from a C# Class DataType(typeof(int)) to the possible SQL types.
		/// </summary>
		/// <param name="type">The SQL type to test for it's .NET class.</param>
		/// <returns>The SortedList sorted by the ClassToString that contains the full name of the .NET class (System.Object which represents Object Orientation type, so you can choose wich one you need) and the first VSDataType for it (The one which it converts to) - class types as SortedList keys.</returns>
		public override SortedList _DotNetClassFactory(string type)
		{
			// Keys are SQL type names and values are new VSDataType objects. SortedList orders
			// entries by key, so the order of the Add calls does not affect enumeration order.
			SortedList returnSL = new SortedList();
			// Any exception inside lands in the catch and yields the full catalogue. That includes
			// a null name failing at StartsWith and a duplicate key rejected by Add.
			try
			{			
				// if the string does not start with "System.", then add it unless the string is a special case
				if (!type.StartsWith("System.") && !type.Equals("float"))
				{
					// lowercase and the first letter of the remainding string to uppercase
					type = type.Trim().ToLowerInvariant();
					// Only the first letter is upper-cased and the rest lowered. "int64" becomes
					// "System.Int64" and "byte[]" becomes "System.Byte[]", and Type.GetType
					// resolves both. Type.GetType is case-sensitive, so "datetime" becomes
					// "System.Datetime", does not resolve, and takes the fallback below.
					type = "System." + type[0].ToString().ToUpperInvariant() + type.Substring(1);
				}

				// Get the Type object for this .NET class name
				Type _ObjClass = Type.GetType(type);					
				// An unresolvable name gives every type rather than an empty list, so callers
				// always receive candidates.
				if( _ObjClass == null )
				{					
					return VSDataType.getAllInstancesOfTheDataTypesAsArray();
				}
					// get the "preferred" VSDataType for this native type
				else if (_ObjClass.Equals(typeof(long)))
				{
					// For long, BIGINT is offered together with the Informix SERIAL8 and INT8.
					returnSL.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
					returnSL.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
					returnSL.Add(VSDataType.SQL_TYPE_INT8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
				}
				else if (_ObjClass.Equals(typeof(Int16)))
				{
					returnSL.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
				}
				else if (_ObjClass.Equals(typeof(int)))
				{
					// For int, INTEGER and SERIAL are offered.
					returnSL.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
					returnSL.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
				}
				else if (_ObjClass.Equals(typeof(System.String)))
				{
					returnSL.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
					// The string case casts the factory result to VSDataTypeDB2 and uses it
					// directly. The VARCHAR that VSDataType.ClassFactory produces must therefore
					// be a DB2 type.
					VSDataTypeDB2 vchar = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeDB2;
					// Length 254 is set only on this string-case VARCHAR candidate; every other
					// candidate keeps the defaults its factory gave it.
					vchar.Length = 254;
					returnSL.Add(VSDataType.SQL_TYPE_VARCHAR, vchar);
					returnSL.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
					returnSL.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
					returnSL.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
					returnSL.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
					returnSL.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
					returnSL.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
					returnSL.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
					returnSL.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
					returnSL.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
					returnSL.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
					returnSL.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
					// BOOLEAN is offered among the string candidates.
					returnSL.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
				}
				else if (_ObjClass.Equals(typeof(byte[])))
				{
					// For byte[], BLOB and the Informix BYTE are offered, plus three character
					// types whose ForBitData is switched on after creation.
					returnSL.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BLOB));
					// If an as-cast here gives null, the property assignment throws and the catch
					// returns the full catalogue instead of this list.
					VSDataTypeDB2 vchar = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeDB2;
					vchar.ForBitData = true;
					returnSL.Add(VSDataType.SQL_TYPE_VARCHAR, vchar);
					VSDataTypeDB2 chr = VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER) as VSDataTypeDB2;
					chr.ForBitData = true;
					returnSL.Add(VSDataType.SQL_TYPE_CHARACTER, chr);
					VSDataTypeDB2 lvchr = VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR) as VSDataTypeDB2;
					lvchr.ForBitData = true;
					returnSL.Add(VSDataType.SQL_TYPE_LONGVARCHAR, lvchr);
					returnSL.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
				}
				else if (_ObjClass.Equals(typeof(Double)))
				{
					// For Double, FLOAT and SMALLFLOAT are offered alongside DOUBLE, while float
					// (System.Single) gets only REAL below.
					returnSL.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
					returnSL.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
					returnSL.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
				}
				else if (_ObjClass.Equals(typeof(decimal)))
				{
					VSDataTypeDB2 n = VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL) as VSDataTypeDB2;
					// Precision 31 is set only on this DECIMAL candidate; MONEY keeps its factory
					// defaults.
					n.Precision = 31;
					returnSL.Add(VSDataType.SQL_TYPE_DECIMAL, n);
					returnSL.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
				}
				else if (_ObjClass.Equals(typeof(DateTime)))
				{
					returnSL.Add(VSDataType.SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
					returnSL.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
					// For DateTime, DATE, TIMESTAMP and the Informix DATETIME are offered;
					// TimeSpan gets only TIME.
					returnSL.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
				}
				else if (_ObjClass.Equals(typeof(System.TimeSpan)))
				{
					returnSL.Add(VSDataType.SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
				}
				else if (_ObjClass.Equals(typeof(float)))
				{
					returnSL.Add(VSDataType.SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
				}
				else
				{
					// Resolvable .NET types not listed above, such as System.Boolean, also get the
					// full catalogue.
					return VSDataType.getAllInstancesOfTheDataTypesAsArray();
				}
			}
			catch (Exception)
			{
				return VSDataType.getAllInstancesOfTheDataTypesAsArray();
			}
			// Reached only when one of the branches above filled the list.
			return returnSL;
		}

		/// <summary>
		/// Gets all VSDataType instances for all data types on this version of the VSDataType class as a SortedList structure.
		/// </summary>
		/// <returns>All data types instanced.</returns>
		public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
		{
			// Builds the catalogue that every fallback in _DotNetClassFactory returns, with new
			// objects on each call. Aliases such as INT, CHAR and DEC are not added, so each type
			// appears once under its main name. There is no catch here, so SortedList.Add throws
			// ArgumentException if two of these constants share a value.
			SortedList returnSL = new SortedList();
			returnSL.Add(VSDataType.SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));	
			returnSL.Add(VSDataType.SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));	
			returnSL.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));	
			returnSL.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR));	
			returnSL.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
			returnSL.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));	
			returnSL.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));	
			returnSL.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));	
			returnSL.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));	
			returnSL.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
			returnSL.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
			returnSL.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));	
			returnSL.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));	
			returnSL.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
			returnSL.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));	
			returnSL.Add(VSDataType.SQL_TYPE_DECIMAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL));	
			returnSL.Add(VSDataType.SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));	
			returnSL.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
			// The Informix-only types are added after the DB2 ones, but their keys sort in with
			// the rest.
			returnSL.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
			returnSL.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
			returnSL.Add(VSDataType.SQL_TYPE_INT8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
			returnSL.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
			returnSL.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
			returnSL.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
			returnSL.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
			returnSL.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
			returnSL.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
			returnSL.Add(VSDataType.SQL_TYPE_BIGSERIAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGSERIAL));
			returnSL.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
			returnSL.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
			returnSL.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
			returnSL.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
			return returnSL;
		}
		#endregion
		#region Convert from DB2 data types (Any data type-class compatible) to .NET equivalent data types and back.

		/// <summary>
		/// Converts the given SQL data type to the name of its .NET equivalent type.
		/// </summary>
		/// <param name="type">The type to test for it's string equivalent.</param>
		/// <returns>The name of the .NET equivalent type.</returns>
		public override string _GetVSSystemEquivDataTypeToString(string type)
		{
			// Follows _GetVSSystemEquivDataType branch for branch but returns display names. These
			// mix C# keywords ("int", "string") with framework names ("Decimal", "Single",
			// "Byte[]").
			if (type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			type = type.Trim().ToUpperInvariant();
	
			// #1 long
			if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return "long";
			}
			// #2 int
			if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return "int";
			}
			// #2 int
			if (type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return "int";
			}
			// #3 string
			if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return "string";
			}
			// #4 byte[]
			if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				// Only some of these names resolve when fed back into _DotNetClassFactory.
				// "Decimal" becomes "System.Decimal" and resolves, but "long" becomes
				// "System.Long", which does not, so that call returns the full catalogue.
				return "Byte[]";
			}
			// #5 string
			if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return "string";
			}
			// #6 short
			if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return "short";
			}
			// #7 string
			if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return "string";
			}
			// #7 string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return "string";
			}
			// #8 string
			if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return "string";
			}
			//  string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return "string";
			}
			//  string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return "string";
			}
			// string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return "string";
			}
			// #9 string
			if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return "string";
			}
			// #10 string
			if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return "string";
			}
			// #11 string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return "string";
			}
			// #12 decimal
			if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return "Decimal";
			}
			// #13 decimal
			if (type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return "Decimal";
			}
			// #15 float
			if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return "float";
			}
			// #16 DateTime
			if (type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return "DateTime";
			}
			// #17 TimeSpan
			if (type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return "TimeSpan";
			}
			// #18 DateTime
			if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return "DateTime";
			}
			// #19 Single
			if (type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return "Single";
			}
			// #20 double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return "double";
			}
			// #20 double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				// This is the only multi-word result, and it repeats the SQL spelling rather than
				// giving a .NET name.
				return "double precision";
			}
			// #21 byte[]
			if (type.Equals(VSDataType.SQL_TYPE_ROWID))
			{
				return "Byte[]";
			}
			// #22 unknown string
			if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
			{
				return "string";
			}

			if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				return "string";
			}
			if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return "string";
			}
			if (type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return "long";
			}
			if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return "float";
			}
			if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return "Decimal";
			}
			if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return "Byte[]";
			}
			if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return "DateTime";
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return "int";
			}
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return "long";
			}
			if (type.Equals(VSDataType.SQL_TYPE_BIGSERIAL))
			{
				return "long";
			}
			if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return "string";
			}
			if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return "string";
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return "string";
			}
			if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				// BOOLEAN is named "boolean" here, while the Type counterpart gives short.
				return "boolean";
			}


			// The fallback matches the typeof(string) fallback of the Type lookup.
			return "string";
		}
		#endregion

		#region Data type conversion to/from DB2 .NET Enum or String.
		/// <summary>
		/// Gets the IBM.Data.DB2.DB2Type type equivalent to the differente SQL data types.
		/// </summary>
		/// <param name="type">The data type.</param>
		/// <returns>The IBM.Data.DB2.DB2Type type equivalent to the differente SQL data types.</returns>
		public override object _GetIBMDataDB2EquivalentDtypeEnum(string type)
		{
			// The result is a boxed DB2Type that callers cast back. Null handling and
			// normalization are the same as in _ClassFactory.
			if (type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			type = type.Trim().ToUpperInvariant();
			
			// BigInt
			if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return DB2Type.BigInt;
			}
			// Integer
			if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return DB2Type.Integer;
			}
			// Integer
			if (type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return DB2Type.Integer;
			}
			// Clob
			if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return DB2Type.Clob;
			}
			// blob
			if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return DB2Type.Blob;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return DB2Type.DbClob;
			}
			// smallint
			if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return DB2Type.SmallInt;
			}			
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return DB2Type.Char;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return DB2Type.Char;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return DB2Type.VarChar;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return DB2Type.VarChar;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return DB2Type.VarChar;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return DB2Type.LongVarChar;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return DB2Type.Graphic;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return DB2Type.VarGraphic;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return DB2Type.LongVarGraphic;
			}
			// decimal
			if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return DB2Type.Decimal;
			}
			// numeric
			if (type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				// DEC maps to Numeric while DECIMAL maps to Decimal, whereas _ClassFactory builds
				// IBMDB2Decimal for both names.
				return DB2Type.Numeric;
			}
			// float
			if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return DB2Type.Float;
			}
			// date
			if (type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return DB2Type.Date;
			}
			// time
			if (type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return DB2Type.Time;
			}
			// timestamp
			if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return DB2Type.Timestamp;
			}
			// real
			if (type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return DB2Type.Real;
			}
			// double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return DB2Type.Double;
			}
			// double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return DB2Type.Double;
			}
			// calculations need "normal" char/vchar type to be converted to
			if (type.StartsWith("LONG"))
			{
				if (type.IndexOf("BIT") == -1)
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return DB2Type.LongVarChar;
					}
					else if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
					{
						return DB2Type.LongVarGraphic;
					}
				}
				else
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return DB2Type.LongVarBinary;
					}
				}
			}
			else if (type.IndexOf("BIT") != -1)
			{
				// The varying prefixes are tested before the fixed ones. If a varying constant
				// begins with the CHAR constant, a bit-data name starting with it still resolves
				// to VarBinary, not Binary.
				if (type.StartsWith(VSDataType.SQL_TYPE_VARCHAR) || type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING) || type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
				{
					return DB2Type.VarBinary;
				}
				else if (type.StartsWith(VSDataType.SQL_TYPE_CHAR) || type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
				{
					return DB2Type.Binary;
				}
			}

			// Informix Only - Start

			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				// Each Informix-only name maps to one DB2Type. LVARCHAR, NVARCHAR and INTERVAL map
				// to VarChar, TEXT to Clob and BYTE to Blob. DATETIME maps to Timestamp, SERIAL to
				// Integer, and INT8, SERIAL8 and BIGSERIAL to BigInt.
				return DB2Type.VarChar;
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return DB2Type.Clob;
			}
			// int8
			if (type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return DB2Type.BigInt;
			}
			// smallfloat
			if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return DB2Type.Real;
			}
			// money
			if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return DB2Type.Decimal;
			}
			// blob
			if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return DB2Type.Blob;
			}
			// datetime
			if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return DB2Type.Timestamp;
			}
			// serial
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return DB2Type.Integer;
			}			
			// serial8
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return DB2Type.BigInt;
			}
			// bigserial
			if (type.Equals(VSDataType.SQL_TYPE_BIGSERIAL))
			{
				return DB2Type.BigInt;
			}
			if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return DB2Type.Char;
			}
			if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return DB2Type.VarChar;
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return DB2Type.VarChar;
			}
			if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				// BOOLEAN maps to SmallInt, matching the short that _GetVSSystemEquivDataType
				// reports.
				return DB2Type.SmallInt;
			}
			// Informix Only - End
			
			return DB2Type.Char;
		}

		/// <summary>
		/// Gets the data type from DB2 equivalent to the different DB2 data type .NET enumerator.
		/// </summary>
		/// <param name="type">The data type.</param>
		/// <returns>The string containing the right data type.</returns>
		public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
		{			
			// BigInt
			if (type.Equals(DB2Type.BigInt))
			{
				// Enum.Equals is true only for the same enum type and value, so an Enum of any
				// other type matches no branch and yields VARCHAR at the end. Each value returns
				// at its first matching branch; for example, DB2Type.VarChar gives VARCHAR and
				// DB2Type.Integer gives INTEGER.
				return VSDataType.SQL_TYPE_BIGINT;
			}
			// Integer
			if (type.Equals(DB2Type.Integer))
			{
				return VSDataType.SQL_TYPE_INTEGER;
			}
			// Clob
			if (type.Equals(DB2Type.Clob))
			{
				return VSDataType.SQL_TYPE_CLOB;
			}
			// blob
			if (type.Equals(DB2Type.Blob))
			{
				return VSDataType.SQL_TYPE_BLOB;
			}
			// a string
			if (type.Equals(DB2Type.DbClob))
			{
				return VSDataType.SQL_TYPE_DBCLOB;
			}
			// smallint
			if (type.Equals(DB2Type.SmallInt))
			{
				return VSDataType.SQL_TYPE_SMALLINIT;
			}			
			// a string
			if (type.Equals(DB2Type.Char))
			{
				// Char maps back to CHARACTER, so a round trip through the forward method turns
				// CHAR into CHARACTER.
				return VSDataType.SQL_TYPE_CHARACTER;
			}
			// a string
			if (type.Equals(DB2Type.VarChar))
			{
				return VSDataType.SQL_TYPE_VARCHAR;
			}
			// a string
			if (type.Equals(DB2Type.LongVarChar))
			{
				return VSDataType.SQL_TYPE_LONGVARCHAR;
			}
			// a string
			if (type.Equals(DB2Type.Graphic))
			{
				return VSDataType.SQL_TYPE_GRAPHIC;
			}
			// a string
			if (type.Equals(DB2Type.VarGraphic))
			{
				return VSDataType.SQL_TYPE_VARGRAPHIC;
			}
			// a string
			if (type.Equals(DB2Type.LongVarGraphic))
			{
				return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
			}
			
			// Not Quite Converted to Normal char and varchars yet, so they are written correctly on the wizard.

			// a binary
			if (type.Equals(DB2Type.VarBinary))
			{
				return VSDataType.SQL_TYPE_LONGVARCHAR;
			}			
			// a binary lot.
			if (type.Equals(DB2Type.LongVarBinary))
			{
				return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
			}
			// decimal
			if (type.Equals(DB2Type.Decimal))
			{
				return VSDataType.SQL_TYPE_DECIMAL;
			}
			// numeric
			if (type.Equals(DB2Type.Numeric))
			{
				// Numeric maps back to DEC, inverting the forward method's DEC-to-Numeric choice,
				// so NUMERIC itself is never produced here.
				return VSDataType.SQL_TYPE_DEC;
			}
			// float
			if (type.Equals(DB2Type.Float))
			{
				return VSDataType.SQL_TYPE_FLOAT;
			}
			// date
			if (type.Equals(DB2Type.Date))
			{
				return VSDataType.SQL_TYPE_DATE;
			}
			// time
			if (type.Equals(DB2Type.Time))
			{
				return VSDataType.SQL_TYPE_TIME;
			}
			// timestamp
			if (type.Equals(DB2Type.Timestamp))
			{
				return VSDataType.SQL_TYPE_TIMESTAMP;
			}
			// real
			if (type.Equals(DB2Type.Real))
			{
				return VSDataType.SQL_TYPE_REAL;
			}
			// double
			if (type.Equals(DB2Type.Double))
			{
				return VSDataType.SQL_TYPE_DOUBLE;
			}
			// decfloat
			if (type.Equals(DB2Type.DecimalFloat))
			{
				return VSDataType.SQL_TYPE_DECFLOAT;
			}

			// Informix Only - Start
			// lvarchar
			if (type.Equals(DB2Type.VarChar))
			{
				return VSDataType.SQL_TYPE_LVARCHAR;
			}
			// text
			if (type.Equals(DB2Type.Clob))
			{
				return VSDataType.SQL_TYPE_TEXT;
			}
			// bigint
			if (type.Equals(DB2Type.BigInt))
			{
				return VSDataType.SQL_TYPE_INT8;
			}
			// smallfloat
			if (type.Equals(DB2Type.Real))
			{
				return VSDataType.SQL_TYPE_SMALLFLOAT;
			}			
			// decimal
			if (type.Equals(DB2Type.Decimal))
			{
				return VSDataType.SQL_TYPE_MONEY;
			}
			// byte
			if (type.Equals(DB2Type.Clob))
			{
				return VSDataType.SQL_TYPE_BYTE;
			}
			// timestamp
			if (type.Equals(DB2Type.Timestamp))
			{
				return VSDataType.SQL_TYPE_DATETIME;
			}
			// integer
			if (type.Equals(DB2Type.Integer))
			{
				return VSDataType.SQL_TYPE_SERIAL;
			}
			// bigint
			if (type.Equals(DB2Type.BigInt))
			{
				return VSDataType.SQL_TYPE_SERIAL8;
			}
			// char
			if (type.Equals(DB2Type.Char))
			{
				return VSDataType.SQL_TYPE_NCHAR;
			}
			// nvarchar
			if (type.Equals(DB2Type.VarChar))
			{
				return VSDataType.SQL_TYPE_NVARCHAR;
			}
			// interval
			if (type.Equals(DB2Type.VarChar))
			{
				return VSDataType.SQL_TYPE_INTERVAL;
			}
			// boolean
			if (type.Equals(DB2Type.SmallInt))
			{
				return VSDataType.SQL_TYPE_BOOLEAN;
			}
			
			// Informix Only - End

			return VSDataType.SQL_TYPE_VARCHAR;
		}
		#endregion

		#region Data type conversion to DB2 WITHOUT TYPE SPECIFIER.
		/// <summary>
		/// Gets the IBM.Data.DB2.DB2Type type equivalent to the differente SQL data types.
		/// </summary>
		/// <param name="type">The data type.</param>
		/// <returns>The IBM.Data.DB2.DB2Type type equivalent to the differente SQL data types.</returns>
		public override string _GetIBMDataDB2EquivalentDtype(string type)
		{
			// BigInt
			if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				// Unlike the other lookups, the name is compared exactly as given, with no null
				// default, trimming or upper-casing. Callers must pass the normalized form, and a
				// null name throws at this first Equals. Exact names return the enum member
				// written as source text.
				return "IBM.Data.DB2.DB2Type.BigInt";
			}
			// Integer
			if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return "IBM.Data.DB2.DB2Type.Integer";
			}
			// Integer
			if (type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return "IBM.Data.DB2.DB2Type.Integer";
			}
			// Clob
			if (type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return "IBM.Data.DB2.DB2Type.Clob";
			}
			// blob
			if (type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return "IBM.Data.DB2.DB2Type.Blob";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return "IBM.Data.DB2.DB2Type.DbClob";
			}
			// smallint
			if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return "IBM.Data.DB2.DB2Type.SmallInt";
			}			
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return "IBM.Data.DB2.DB2Type.Char";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return "IBM.Data.DB2.DB2Type.Char";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return "IBM.Data.DB2.DB2Type.LongVarChar";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return "IBM.Data.DB2.DB2Type.Graphic";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return "IBM.Data.DB2.DB2Type.VarGraphic";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return "IBM.Data.DB2.DB2Type.LongVarGraphic";
			}
			// decimal
			if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return "IBM.Data.DB2.DB2Type.Decimal";
			}
			// numeric
			if (type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return "IBM.Data.DB2.DB2Type.Numeric";
			}
			// float
			if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return "IBM.Data.DB2.DB2Type.Float";
			}
			// date
			if (type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return "IBM.Data.DB2.DB2Type.Date";
			}
			// time
			if (type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return "IBM.Data.DB2.DB2Type.Time";
			}
			// timestamp
			if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return "IBM.Data.DB2.DB2Type.Timestamp";
			}
			// real
			if (type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return "IBM.Data.DB2.DB2Type.Real";
			}
			// double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return "IBM.Data.DB2.DB2Type.Double";
			}
			// double
			if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return "IBM.Data.DB2.DB2Type.Double";
			}
			// rowid
			if (type.Equals(VSDataType.SQL_TYPE_ROWID))
			{
				return "IBM.Data.DB2.DB2Type.RowId";
			}
			// binary
			if (type.Equals(VSDataType.SQL_TYPE_BINARY))
			{
				// BINARY yields the Binary text here, while _ClassFactory builds a CHARACTER
				// object with ForBitData for the same name.
				return "IBM.Data.DB2.DB2Type.Binary";
			}
			// varbinary
			if (type.Equals(VSDataType.SQL_TYPE_VARBINARY))
			{
				return "IBM.Data.DB2.DB2Type.VarBinary";
			}


			// Informix Only - Start

			// a string
			if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				// The Informix-only names get the same DB2Type choices as in the enum method,
				// written as text.
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			// a string
			if (type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return "IBM.Data.DB2.DB2Type.Clob";
			}
			// int8
			if (type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return "IBM.Data.DB2.DB2Type.BigInt";
			}
			// smallfloat
			if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return "IBM.Data.DB2.DB2Type.Real";
			}
			// money
			if (type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return "IBM.Data.DB2.DB2Type.Decimal";
			}
			// blob
			if (type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return "IBM.Data.DB2.DB2Type.Blob";
			}
			// datetime
			if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return "IBM.Data.DB2.DB2Type.Timestamp";
			}
			// serial
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return "IBM.Data.DB2.DB2Type.Integer";
			}			
			// serial8
			if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return "IBM.Data.DB2.DB2Type.BigInt";
			}
			// nchar
			if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return "IBM.Data.DB2.DB2Type.Char";
			}
			if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return "IBM.Data.DB2.DB2Type.VarChar";
			}
			if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				return "IBM.Data.DB2.DB2Type.SmallInt";
			}
			// Informix Only - End

			// other  long options
			if (type.StartsWith("LONG"))
			{
				// Here the pattern block runs after the Informix names, the reverse of the enum
				// method. Its results are bare member names such as "LongVarChar", without the
				// "IBM.Data.DB2.DB2Type." prefix.
				if (type.IndexOf("BIT") == -1)
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return "LongVarChar";
					}
					else if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
					{
						return "LongVarGraphic";
					}
				}
				else
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return "LongVarBinary";
					}
				}
			}
			else if (type.IndexOf("BIT") != -1)
			{
				// Here the fixed CHAR prefixes are tested before the varying ones, the opposite of
				// the enum method. A bit-data name beginning with the CHAR constant gives "Binary"
				// even if it also begins with a varying constant.
				if (type.StartsWith(VSDataType.SQL_TYPE_CHAR) || type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
				{
					return "Binary";
				}
				else if (type.StartsWith(VSDataType.SQL_TYPE_VARCHAR) || type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING) || type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
				{
					return "VarBinary";
				}
			}
			// Returns null when nothing matches, not a default, so callers must check for it.
			return null;
		}
		#endregion

		#region CopyAllAttributes conversion-------
		/// <summary>
		/// Copy All attributes from this data type class to the one the user input.
		/// </summary>
		/// <param name="vsdt">The data type to copy to.</param>
		/// <returns>The same object, now with all attributes from the base class.</returns>
		public override VSDataType CopyAllAttributes(VSDataType vsdt)
		{
			// Copying happens only when the target is a VSDataTypeIfx or a subclass of it; any
			// other target comes back untouched. The same reference is returned, not a new object.
			VSDataTypeIfx clone = vsdt as VSDataTypeIfx;
			if (clone != null)
			{
				clone.ASCIISchema = ASCIISchema;
				clone.CCSID = CCSID;
				clone.CCSIDLength = CCSIDLength;
				// Type, m_maxLength and the compatible and promotional type lists are not copied;
				// the target keeps its own.
				clone.DefaultSchema = DefaultSchema;
				clone.DefaultValue = DefaultValue;
				clone.EBCDICSchema = EBCDICSchema;
				clone.DataTypeSchema = DataTypeSchema;
				clone.ForBitData = ForBitData;
				clone.ForMixedData = ForMixedData;
				clone.ForSBCSData = ForSBCSData;
				clone.Length = Length;
				clone.NoCharSubType = NoCharSubType;
				clone.Precision = Precision;
				clone.Scale = Scale;
				clone.Unit = Unit;
				clone.ReserveForNVarchar = ReserveForNVarchar;
				clone.StartIndexForSerial = StartIndexForSerial;
				// These two setters run FormatUserIdentifier again on values that have already
				// passed through it once.
				clone.StorageForTextByte = StorageForTextByte;
				clone.TimeQualifierForDateTime = TimeQualifierForDateTime;
			}
			return vsdt;
		}

		#endregion


		#region Convert to/from XML.
		/// <summary>
		/// Export a XML Fragment from this object.
		/// </summary>
		/// <param name="root">The root to add the fragment</param>
		public override void ToXML(XmlNode root)
		{
			// Every node is created through root.OwnerDocument, so root must belong to a document;
			// an XmlDocument passed as root has a null OwnerDocument. Element names and order
			// match GetXML, so both exporters produce the same fragment.
			XmlNode mainNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS","");
			root.AppendChild(mainNode);

			XmlNode currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TYPENAME","");
			currentNode.InnerText = this.Type;
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "LENGTH","");
			// Length, precision and scale are written from the raw fields, not through properties.
			currentNode.InnerText = m_length.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "PRECISION","");
			currentNode.InnerText = m_precision.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "SCALE","");
			currentNode.InnerText = m_scale.ToString();
			mainNode.AppendChild(currentNode);

			// UNIT is the only optional element and is left out entirely when m_unit is null, so a
			// reader must accept it being absent.
			if (m_unit != null)
			{
				currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "UNIT","");
				currentNode.InnerText = m_unit.ToString();
				mainNode.AppendChild(currentNode);
			}
			
			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_BIT_DATA","");
			currentNode.InnerText = this.ForBitData.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_SBCS_DATA","");
			currentNode.InnerText = this.ForSBCSData.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_MIXED_DATA","");
			currentNode.InnerText = this.ForMixedData.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "EBCDIC_SCHEMA","");
			currentNode.InnerText = this.EBCDICSchema.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "ASCII_SCHEMA","");
			currentNode.InnerText = this.ASCIISchema.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DATA_TYPE_SCHEMA","");
			currentNode.InnerText = this.DataTypeSchema;
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID","");
			currentNode.InnerText = this.CCSID.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID_LENGTH","");
			currentNode.InnerText = this.CCSIDLength.ToString();
			mainNode.AppendChild(currentNode);

			// Informix Only - Start

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "RESERVE","");
			// The Informix attributes follow CCSID_LENGTH, in the same order as in GetXML.
			currentNode.InnerText = this.ReserveForNVarchar.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STORAGE","");
			currentNode.InnerText = this.StorageForTextByte;
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STARTINDEX","");
			currentNode.InnerText = this.StartIndexForSerial.ToString();
			mainNode.AppendChild(currentNode);

			currentNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TIMEQUALIFIER","");
			currentNode.InnerText = this.TimeQualifierForDateTime;
			mainNode.AppendChild(currentNode);
			// Informix Only - End

		}

		/// <summary>
		/// Export a XML Fragment from this object into a writer.
		/// </summary>
		/// <param name="writer">The XML Writer where to write the objects.</param>
		public override void GetXML(XmlTextWriter writer)
		{
			// The main element.
			writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
			// Writes one balanced DB2_DATA_TYPE_SPECIFICS element at the writer's current
			// position, which the caller controls, with children in the same order as ToXML.
			writer.WriteElementString("TYPENAME", Type);
			writer.WriteElementString("LENGTH", m_length.ToString());
			writer.WriteElementString("PRECISION", m_precision.ToString());
			writer.WriteElementString("SCALE", m_scale.ToString());
			// As in ToXML, UNIT is omitted when m_unit is null.
			if (m_unit != null)
			{
				writer.WriteElementString("UNIT", m_unit.ToString());
			}
			writer.WriteElementString("FOR_BIT_DATA", ForBitData.ToString());
			writer.WriteElementString("FOR_SBCS_DATA", ForSBCSData.ToString());
			writer.WriteElementString("FOR_MIXED_DATA", ForMixedData.ToString());
			writer.WriteElementString("EBCDIC_SCHEMA", EBCDICSchema.ToString());
			writer.WriteElementString("ASCII_SCHEMA", ASCIISchema.ToString());
			writer.WriteElementString("DATA_TYPE_SCHEMA", DataTypeSchema);
			writer.WriteElementString("CCSID", CCSID.ToString());
			writer.WriteElementString("CCSID_LENGTH", CCSIDLength.ToString());
			// Informix Only - Start
			writer.WriteElementString("RESERVE", ReserveForNVarchar.ToString());
			// The string properties are passed through ToString here, while ToXML assigns them
			// directly.
			writer.WriteElementString("STORAGE", StorageForTextByte.ToString());
			writer.WriteElementString("STARTINDEX", StartIndexForSerial.ToString());
			writer.WriteElementString("TIMEQUALIFIER", TimeQualifierForDateTime.ToString());
			// Informix Only - End
			writer.WriteEndElement(); // End of element
		}
		#endregion


		#region Init this instance
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		/// <param name="type">The data type.</param>
		private void internalInitialization(string type)
		{
			// Informix Only - start
			m_reserve = 0;
			// Assigning the fields directly bypasses FormatUserIdentifier for these initial
			// values.
			m_startIndex = 1;
			m_storage = "";
			m_timeQualifier = "";
			// Informix Only - end

			VSDataType.SQL_DEFAULT_VARCHAR_LENGTH = 255;
			// These VSDataType statics are shared, so each construction of this class sets them
			// again for every user of VSDataType.
			VSDataType.SQL_DEFAULT_CHARACTER_LENGTH = 1;


			// It's not null since the base constructor can call a virtual method that call methods from the inner static object.
			if (VSDataType.m_utility == null)
			{
				// Created only once; later instances reuse the same helper object.
				VSDataType.m_utility = new VSDataTypeDB2();
			}				
			
			// Initializing the type with the default type.
			if (type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			type = type.Trim().ToUpperInvariant();
			// Stored normalized so that comparisons elsewhere can use case-sensitive Equals.
			this.m_type = type;

			this.m_length = 0;
			this.m_scale = 0;
			this.m_precision = 0;
			this.m_unit = null;
			// DefaultValue starts as the text "NULL", not as a null reference.
			this.m_defaultValue = "NULL";
			this.m_maxLength = SQL_NOT_APPLICABLE;
			this.m_CCSID = false;
			this.m_CCSIDLength = SQL_NOT_APPLICABLE;
			this.NoCharSubType = true;
			this.DefaultSchema = true;

			// Each instance gets new lists, so it starts with no compatible or promotional types.
			m_compatibleDataTypes = new SortedList();
			m_PromotionalDataTypes = new SortedList();
		}
		#endregion		

		#region Informix Architecture Properties.

		/// <summary>
		/// Gets or sets the storage for text/byte storage.
		/// </summary>
		public override string StorageForTextByte
		{
			get
			{
				return this.m_storage;
			}
			set
			{
				// Every assignment passes through FormatUserIdentifier, so the getter returns the
				// formatted form, which may differ from the value assigned.
				this.m_storage = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		/// <summary>
		/// Gets or sets the time qualifier of a date time data type.
		/// </summary>
		public override string TimeQualifierForDateTime
		{
			get
			{
				return this.m_timeQualifier;
			}
			set
			{
				// As with StorageForTextByte, the getter returns the formatted form, not
				// necessarily the value assigned.
				this.m_timeQualifier = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		/// <summary>
		/// Gets or sets the reserve for National varchar type.
		/// </summary>
		public override int ReserveForNVarchar
		{
			get
			{
				return this.m_reserve;
			}
			set
			{
				// Stored as given, without range checks; the initial value is 0.
				this.m_reserve = value;
			}
		}

		/// <summary>
		/// Gets or sets the start of serial index values.
		/// </summary>
		public override int StartIndexForSerial
		{
			get
			{
				return this.m_startIndex;
			}
			set
			{
				// Stored as given, without range checks; the initial value is 1.
				this.m_startIndex = value;
			}
		}

		#endregion
	}
}

/*
 * Describes SQL column types for an Informix connection, extending the DB2 descriptor with four
 * extra attributes: a reserve count, a start index, a storage name and a time qualifier. Most
 * name-based lookups first trim and upper-case the name. They then test it against the shared
 * type-name constants in order, so the first matching branch wins and a fallback covers everything
 * else. These lookups turn a name into a descriptor object, a CLR type, a C# type text or an
 * IfxType member, and one more turns an IfxType back into a name. _DotNetClassFactory works the
 * other way, from a CLR type name to a sorted list of candidate descriptors, and falls back to a
 * full catalog when it cannot decide. Every constructor ends in internalInitialization, and
 * equality, copying and both XML writers carry the four extra attributes alongside the inherited
 * ones.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using System;
using System.Xml;
using System.Collections;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    /// <summary>
    /// Besides the constructors, _ClassFactory creates a plain VSDataTypeIfx for any type name it
    /// has no dedicated class for, keeping that name as the descriptor's type.
    /// </summary>
    public class VSDataTypeIfx : VSDataTypeDB2
    {
        /// <summary>
        /// Backs ReserveForNVarchar. It starts at 0, is compared by _AreTypesTheSame, is copied by
        /// CopyAllAttributes and is written as the RESERVE element.
        /// </summary>
        protected int m_reserve;
        /// <summary>
        /// Backs StartIndexForSerial. internalInitialization starts it at 1 rather than 0, and both
        /// XML writers emit it as STARTINDEX.
        /// </summary>
        protected int m_startIndex;
        /// <summary>
        /// Backs StorageForTextByte. Construction sets it to an empty string directly, bypassing
        /// the property setter, so only values assigned later pass through FormatUserIdentifier.
        /// </summary>
        protected string m_storage;
        /// <summary>
        /// Backs TimeQualifierForDateTime, with the same empty start and the same setter formatting
        /// as m_storage; it is written as TIMEQUALIFIER.
        /// </summary>
        protected string m_timeQualifier;
        /// <summary>
        /// The base constructor runs first. internalInitialization then overwrites the type,
        /// length, scale, precision, unit, default value and the other fields it sets, leaving the
        /// descriptor on the default SQL type.
        /// </summary>
        public VSDataTypeIfx() : base()
		{
            this.internalInitialization(null);
		}

        /// <summary>
        /// The connection goes only to the base constructor. The reset that follows does not touch
        /// it, but restores the same defaults as the parameterless form.
        /// </summary>
        public VSDataTypeIfx(VSConnection vsConn) : base(vsConn)
        {
            this.internalInitialization(null);
        }

		/// <summary>
		/// With no explicit initializer, the parameterless base constructor runs implicitly. The
		/// given name is trimmed, upper-cased and stored as the type, with null standing for the
		/// default type; _ClassFactory relies on this to wrap names it has no class for.
		/// </summary>
		public VSDataTypeIfx(string type)
		{
			this.internalInitialization(type);
		}
		/// <summary>
		/// The null checks come first, before any member is read: two nulls count as the same type,
		/// and exactly one null counts as different.
		/// </summary>
		public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
		{
			if(type1 == null && type2 == null)
			{
				return true;
			}

			if(type1 == null || type2 == null)
			{
				return false;
			}

			// Compares the type name, the schemas, the CCSID settings, the bit, mixed and SBCS
			// flags, and length, precision, scale and unit, plus the four Informix attributes.
			// DefaultValue, DefaultSchema and NoCharSubType are not compared, so two descriptors
			// that differ only in their default value count as the same type. Most members go
			// through Equals, while length, precision, scale, unit, reserve and start index use
			// ==.
			return type1.Type.Equals(type2.Type)&& 
				type1.ASCIISchema.Equals(type2.ASCIISchema)&&
				type1.CCSID.Equals(type2.CCSID)&&
				type1.CCSIDLength.Equals(type2.CCSIDLength)&&
				type1.EBCDICSchema.Equals(type2.EBCDICSchema)&&
				type1.DataTypeSchema.Equals(type2.DataTypeSchema)&&
				type1.ForBitData.Equals(type2.ForBitData)&&
				type1.ForMixedData.Equals(type2.ForMixedData)&&
				type1.ForSBCSData.Equals(type2.ForSBCSData)&&
				type1.Length == type2.Length &&
				type1.Precision == type2.Precision&&
				type1.Scale == type2.Scale&&
				type1.Unit == type2.Unit &&
                type1.ReserveForNVarchar == type2.ReserveForNVarchar &&
                type1.StartIndexForSerial == type2.StartIndexForSerial &&
                type1.StorageForTextByte.Equals(type2.StorageForTextByte) &&
                type1.TimeQualifierForDateTime.Equals(type2.TimeQualifierForDateTime);
		}
        /// <summary>
        /// A null name stands for the default type. The trimmed, upper-cased name is then compared
        /// with each constant in turn, so ' varchar ' and 'VarChar' resolve alike and only the
        /// upper-case spelling of a constant can ever match.
        /// </summary>
        public override VSDataType _ClassFactory(string type)
        {
            if (type == null)
            {
                type = VSDataType.SQL_DEFAULT_TYPE;
            }

            type = type.Trim().ToUpperInvariant();
            if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
            {
                return new IBMDB2BigInit();
            }
            // Aliases share a class: INTEGER and INT both give IBMDB2Integer, CHARACTER and CHAR
            // both give IBMDB2Character, and the three varchar spellings all give IBMDB2VarChar.
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
            {
                return new IBMDB2Integer();
            }
            if (type.Equals(VSDataType.SQL_TYPE_IDENTITY))
            {
                return new IBMDB2Identity();
            }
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
            // Besides the constant, the spellings LONGVARCHAR and LONGVAR are accepted literally.
            // After upper-casing, an input of 'longvar' matches this test and yields
            // IBMDB2LongVarChar.
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR)||type.Equals("LONGVARCHAR")||type.Equals("LONGVAR"))
            {
                return new IBMDB2LongVarChar();
            }
            // The literal LONGVARGRAPHIC is likewise accepted as an alias for the long vargraphic
            // constant.
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC)||type.Equals("LONGVARGRAPHIC"))
            {
                return new IBMDB2LongVarGraphic();
            }
            // Binary has no class of its own here. It is built as a fixed character descriptor
            // with ForBitData set, the same pattern used for long varbinary below, so callers
            // receive a character type flagged for bit data.
            if (type.Equals(VSDataType.SQL_TYPE_BINARY))
            {
               VSDataTypeDB2 v = new IBMDB2Character();
				v.ForBitData = true;
				return v;
            }
            // Unlike binary, varbinary has its own class and is returned without setting
            // ForBitData.
            if (type.Equals(VSDataType.SQL_TYPE_VARBINARY))
            {
               return new IBMDB2Varbinary();
            }
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARBINARY))
            {
                VSDataTypeDB2 v = new IBMDB2LongVarChar();
				v.ForBitData = true;
				return v;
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
            // Either timestamp constant gives the same IBMDB2TimeStamp descriptor.
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP)||type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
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
            // Double precision is the one name served by a class from the Informix namespace
            // rather than by the DB2 family used for plain DOUBLE.
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
            {
                return new Informix.IBMIfxDoublePrecision();
            }
            if (type.Equals(VSDataType.SQL_TYPE_ROWID))
            {
                return new IBMDB2RowId();
            }
            if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
            {
                return new IBMDB2SpecialUDT();
            }
            // From here on, the names are Informix-specific and each maps to its own IBMIfx class.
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

         
            // Any name that matches no branch becomes a plain VSDataTypeIfx whose type is the
            // trimmed, upper-cased name. For example, ' mytype ' gives a descriptor with type
            // MYTYPE and every other attribute at the values internalInitialization sets.
            return new VSDataTypeIfx(type);
        }
        /// <summary>
        /// Maps a type name to the CLR type used for its values, with the same null default and
        /// trim-and-upper-case normalisation as _ClassFactory. Names without a branch here fall
        /// through to String, including some that _ClassFactory accepts, such as NUMERIC, DECFLOAT
        /// and IDENTITY.
        /// </summary>
        public override Type _GetVSSystemEquivDataType(string type)
        {
            if (type == null)
            {
                type = VSDataType.SQL_DEFAULT_TYPE;
            }

            type = type.Trim().ToUpperInvariant();
            if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
            {
                return typeof(Int64);
            }
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
            {
                return typeof(Int32);
            }
            if (type.Equals(VSDataType.SQL_TYPE_INT))
            {
                return typeof(Int32);
            }
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
            {
                return typeof(Byte[]);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
            {
                return typeof(Int16);
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
            {
                return typeof(Decimal);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DEC))
            {
                return typeof(Decimal);
            }
            // FLOAT maps to Single here, as do REAL and SMALLFLOAT, while DOUBLE and DOUBLE
            // PRECISION map to double.
            if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
            {
                return typeof(Single);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DATE))
            {
                return typeof(DateTime);
            }
            // TIME maps to TimeSpan, while DATE, TIMESTAMP and the Informix DATETIME all map to
            // DateTime.
            if (type.Equals(VSDataType.SQL_TYPE_TIME))
            {
                return typeof(TimeSpan);
            }
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
            {
                return typeof(DateTime);
            }
            if (type.Equals(VSDataType.SQL_TYPE_REAL))
            {
                return typeof(Single);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
            {
                return typeof(double);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
            {
                return typeof(double);
            }
            if (type.Equals(VSDataType.SQL_TYPE_ROWID))
            {
                return typeof(Byte[]);
            }
            if (type.Equals(VSDataType.SQL_TYPE_SPECIAL_USER_DEFINED))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_TEXT))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_INT8))
            {
                return typeof(Int64);
            }
            if (type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
            {
                return typeof(Single);
            }
            if (type.Equals(VSDataType.SQL_TYPE_MONEY))
            {
                return typeof(Decimal);
            }
            if (type.Equals(VSDataType.SQL_TYPE_BYTE))
            {
                return typeof(Byte[]);
            }
            if (type.Equals(VSDataType.SQL_TYPE_DATETIME))
            {
                return typeof(DateTime);
            }
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL))
            {
                return typeof(Int32);
            }
            if (type.Equals(VSDataType.SQL_TYPE_SERIAL8))
            {
                return typeof(Int64);
            }
            if (type.Equals(VSDataType.SQL_TYPE_NCHAR))
            {
                return typeof(String);
            }
            if (type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
            {
                return typeof(String);
            }
            // INTERVAL values are carried as text, not as a TimeSpan.
            if (type.Equals(VSDataType.SQL_TYPE_INTERVAL))
            {
                return typeof(String);
            }
            // BOOLEAN is represented here by a 16-bit integer.
            if (type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
            {
                return typeof(Int16);
            }

            return typeof(String);
        }
        /// <summary>
        /// Goes from a CLR type name to the SQL types that can hold it. A short name gains a
        /// 'System.' prefix and an upper-cased first letter, so 'int64' becomes System.Int64 and
        /// yields BIGINT, SERIAL8 and INT8. The result is keyed by type-name constant and ordered
        /// by key, not by the order of the Add calls.
        /// </summary>
        public override SortedList _DotNetClassFactory(string type)
        {
            SortedList rt = new SortedList();
            Type netType;
            // An exception thrown inside, such as a null name failing on StartsWith or a repeated
            // key in SortedList.Add, is caught below and also yields the full catalog.
            try
            {
                // Only the first letter is raised, and Type.GetType matches case-sensitively by
                // default. So 'datetime' becomes System.Datetime, is not found, and the full
                // catalog comes back instead of the date types.
                if ((!type.StartsWith("System."))&&(!type.Equals("float")))
                {
                    type = type.Trim();

                    type = "System." + type[0].ToString().ToUpperInvariant() + type.Substring(1);

                }
                // Type.GetType returns null for a name it cannot resolve rather than throwing, and
                // the next check turns that null into the full catalog.
                netType = System.Type.GetType(type);

                if (netType == null)
                {
                    return VSDataType.getAllInstancesOfTheDataTypesAsArray();
                }

                if (netType.Equals(typeof(Int64)))
                {
                    rt.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
                    rt.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
                    rt.Add(VSDataType.SQL_TYPE_INT8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));

                }
                else
                {
                    if (netType.Equals(typeof(Int16)))
                    {
                        rt.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
                    }
                    else
                    {
                        if (netType.Equals(typeof(Int32)))
                        {
                            rt.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
                            rt.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
                        } else 
                        {
							if (netType.Equals(typeof(String)))
							{
								rt.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
								// The varchar candidate for strings is given a length of 254
								// before it is stored; the other text candidates keep their
								// factory defaults.
								VSDataTypeIfx v = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeIfx;
								v.Length = 254;
								rt.Add(VSDataType.SQL_TYPE_VARCHAR,v);
								rt.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
								rt.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
								rt.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
								rt.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
								rt.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
								rt.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
								rt.Add(VSDataType.SQL_TYPE_LVARCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
								rt.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
								rt.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
								rt.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
								rt.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
								rt.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));

							}else
							{
								// For byte arrays, the character types are offered again with
								// ForBitData set, under the same keys as their text forms. BLOB
								// and BYTE are added as the factory returns them.
								if (netType.Equals(typeof(Byte[])))
								{
									rt.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BLOB));
									VSDataTypeIfx v = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeIfx;
									v.ForBitData =  true;
									rt.Add(VSDataType.SQL_TYPE_VARCHAR,v);
									v = VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER) as VSDataTypeIfx;
									v.ForBitData  = true;
									rt.Add(VSDataType.SQL_TYPE_CHARACTER,v);
									v = VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR) as VSDataTypeIfx;
									v.ForBitData = true;
									rt.Add(VSDataType.SQL_TYPE_LONGVARCHAR, v);
									rt.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
								}else
								{
									if (netType.Equals(typeof(double)))
									{
										rt.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
										rt.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
										rt.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));

									}else
									{
										if (netType.Equals(typeof(decimal)))
										{
											// The decimal candidate starts with precision 31;
											// MONEY is added with its factory defaults.
											VSDataTypeIfx  v = VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL) as VSDataTypeIfx;
											v.Precision = 31;
											rt.Add(VSDataType.SQL_TYPE_DECIMAL, v);
											rt.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));

										}else
										{
											if (netType.Equals(typeof(DateTime)))
											{
												rt.Add(VSDataType.SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
												rt.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
												rt.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));

											}else
											{
												if (netType.Equals(typeof(TimeSpan)))
												{
													rt.Add(VSDataType.SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));

												}else
												{
													// System.Single reaches this branch and gives REAL
													// alone. Any other resolved type that is not listed
													// returns the full catalog instead of an empty list.
													if (netType.Equals(typeof(float)))
													{
														rt.Add(VSDataType.SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
													}else
													{
														return VSDataType.getAllInstancesOfTheDataTypesAsArray();
													}
										
												}
											}
									
										}
								
									}
								}
							}
                        
						}
					}
				}
            }
            catch (Exception)
            {
              return VSDataType.getAllInstancesOfTheDataTypesAsArray();
            }
            return rt;
        }

		/// <summary>
		/// Builds a catalog holding one factory-made descriptor for each of 31 type names, keyed
		/// and sorted by name. SortedList.Add throws on a repeated key, so every name added here
		/// must be a distinct constant.
		/// </summary>
		public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
		{
			SortedList rt = new SortedList();

			rt.Add(VSDataType.SQL_TYPE_REAL,VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
			rt.Add(VSDataType.SQL_TYPE_TIME,VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
			rt.Add(VSDataType.SQL_TYPE_CHARACTER,VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
			rt.Add(VSDataType.SQL_TYPE_VARCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR));
			rt.Add(VSDataType.SQL_TYPE_LONGVARCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
			rt.Add(VSDataType.SQL_TYPE_VARGRAPHIC,VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
			rt.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC,VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
			rt.Add(VSDataType.SQL_TYPE_GRAPHIC,VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
			rt.Add(VSDataType.SQL_TYPE_DBCLOB,VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
			rt.Add(VSDataType.SQL_TYPE_CLOB,VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
			rt.Add(VSDataType.SQL_TYPE_BIGINT,VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
			rt.Add(VSDataType.SQL_TYPE_INTEGER,VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
			rt.Add(VSDataType.SQL_TYPE_SMALLINIT,VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
			rt.Add(VSDataType.SQL_TYPE_DOUBLE,VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
			rt.Add(VSDataType.SQL_TYPE_FLOAT,VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
			rt.Add(VSDataType.SQL_TYPE_DECIMAL,VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL));
			rt.Add(VSDataType.SQL_TYPE_DATE,VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
			rt.Add(VSDataType.SQL_TYPE_TIMESTAMP,VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
			rt.Add(VSDataType.SQL_TYPE_LVARCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
			rt.Add(VSDataType.SQL_TYPE_TEXT,VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
			rt.Add(VSDataType.SQL_TYPE_INT8,VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
			rt.Add(VSDataType.SQL_TYPE_SMALLFLOAT,VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
			rt.Add(VSDataType.SQL_TYPE_MONEY,VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
			rt.Add(VSDataType.SQL_TYPE_BYTE,VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
			rt.Add(VSDataType.SQL_TYPE_DATETIME,VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
			rt.Add(VSDataType.SQL_TYPE_SERIAL,VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
			rt.Add(VSDataType.SQL_TYPE_SERIAL8,VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
			rt.Add(VSDataType.SQL_TYPE_NCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
			rt.Add(VSDataType.SQL_TYPE_NVARCHAR,VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
			rt.Add(VSDataType.SQL_TYPE_INTERVAL,VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
			rt.Add(VSDataType.SQL_TYPE_BOOLEAN,VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
			return rt;
		}
		/// <summary>
		/// Returns a type's value type as C# text, with the same null default and normalisation as
		/// the other lookups; names without a branch give 'string'.
		/// </summary>
		public override string _GetVSSystemEquivDataTypeToString(string type)
		{
			if(type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}

			type = type.Trim().ToUpperInvariant();
            // The returned text mixes C# keywords such as 'long', 'int' and 'short' with framework
            // names such as 'Decimal', 'Single', 'DateTime' and 'Byte[]'.
            if (type.Equals(VSDataType.SQL_TYPE_BIGINT))
            {
                return "long";
            }
            if (type.Equals(VSDataType.SQL_TYPE_INTEGER))
            {
                return "int";
            }
            if (type.Equals(VSDataType.SQL_TYPE_INT))
            {
                return "int";
            }
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
            {
                return "Byte[]";
            }
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
            {
                return "short";
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
            {
                return "string";
            }
            if (type.Equals(VSDataType.SQL_TYPE_DECIMAL))
            {
                return "Decimal";
            }
            if (type.Equals(VSDataType.SQL_TYPE_DEC))
            {
                return "Decimal";
            }
            // FLOAT gives 'float' here, which is the text form of the Single that
            // _GetVSSystemEquivDataType returns for the same name.
            if (type.Equals(VSDataType.SQL_TYPE_FLOAT))
            {
                return "float";
            }
            if (type.Equals(VSDataType.SQL_TYPE_DATE))
            {
                return "DateTime";
            }
            if (type.Equals(VSDataType.SQL_TYPE_TIME))
            {
                return "TimeSpan";
            }
            if (type.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
            {
                return "DateTime";
            }
            if (type.Equals(VSDataType.SQL_TYPE_REAL))
            {
                return "Single";
            }
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE))
            {
                return "double";
            }
            // DOUBLE PRECISION returns the two-word text 'double precision', not a single C#
            // keyword.
            if (type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
            {
                return "double precision";
            }
            if (type.Equals(VSDataType.SQL_TYPE_ROWID))
            {
                return "Byte[]";
            }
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
                return "boolean";
            }

			return "string";
		}
		/// <summary>
		/// Maps a type name to an IfxType member, returned boxed as object. Exact names are tested
		/// first. Compound names that start with LONG or mention BIT are examined only after every
		/// exact test fails, and anything left over gives Char.
		/// </summary>
		public override object _GetIBMDataDB2EquivalentDtypeEnum(string type)
		{
			if(type != null)
			{
				type = type.Trim().ToUpperInvariant();
			}

			if(type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return IBM.Data.Informix.IfxType.BigInt;
			}
			if(type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return IBM.Data.Informix.IfxType.Integer;
			}
			if(type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return IBM.Data.Informix.IfxType.Integer;
			}
			if(type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return IBM.Data.Informix.IfxType.Clob;
			}
			if(type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return IBM.Data.Informix.IfxType.Blob;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return IBM.Data.Informix.IfxType.DbClob;
			}
			if(type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return IBM.Data.Informix.IfxType.SmallInt;
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return IBM.Data.Informix.IfxType.Char;
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return IBM.Data.Informix.IfxType.Char;
			}
			if(type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return IBM.Data.Informix.IfxType.LongVarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return IBM.Data.Informix.IfxType.Graphic;
			}
			if(type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return IBM.Data.Informix.IfxType.VarGraphic;
			}
			if(type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return IBM.Data.Informix.IfxType.LongVarGraphic;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return IBM.Data.Informix.IfxType.Decimal;
			}
			// DEC maps to Numeric while DECIMAL maps to Decimal, and
			// _GetDB2TypeFromIBMDataDB2DtypeEnum turns Numeric back into DEC.
			if(type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return IBM.Data.Informix.IfxType.Numeric;
			}
			if(type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return IBM.Data.Informix.IfxType.Float;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return IBM.Data.Informix.IfxType.Date;
			}
			if(type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return IBM.Data.Informix.IfxType.Time;
			}
			if(type.Equals(VSDataType.SQL_TYPE_TIMESTAMP)||type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return IBM.Data.Informix.IfxType.Timestamp;
			}
			if(type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return IBM.Data.Informix.IfxType.Real;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return IBM.Data.Informix.IfxType.Double;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return IBM.Data.Informix.IfxType.Double;
			}
			// Informix-specific names reuse general members: LVARCHAR, NVARCHAR and INTERVAL
			// become VarChar, TEXT becomes Clob, BYTE becomes Blob, DATETIME becomes Timestamp,
			// and SERIAL and SERIAL8 become Integer and BigInt.
			if(type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return IBM.Data.Informix.IfxType.Clob;
			}
			if(type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return IBM.Data.Informix.IfxType.BigInt;
			}
			if(type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return IBM.Data.Informix.IfxType.Real;
			}
			if(type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return IBM.Data.Informix.IfxType.Decimal;
			}
			if(type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return IBM.Data.Informix.IfxType.Blob;
			}
			if(type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return IBM.Data.Informix.IfxType.Timestamp;
			}
			if(type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return IBM.Data.Informix.IfxType.Integer;
			}
			if(type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return IBM.Data.Informix.IfxType.BigInt;
			}
			if(type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return IBM.Data.Informix.IfxType.Char;
			}
			if(type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return IBM.Data.Informix.IfxType.VarChar;
			}
			if(type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				return IBM.Data.Informix.IfxType.SmallInt;
			}
			// A long name must start with LONG. Without BIT, a part matching the VARCHAR constant
			// or either varying constant gives LongVarChar; failing that, a VARGRAPHIC part gives
			// LongVarGraphic. With BIT, a varchar-style part gives LongVarBinary. A LONG name that
			// matches none of these moves on to the checks below.
			if(type.StartsWith("LONG"))
			{
				if (type.IndexOf("BIT") == -1)
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return IBM.Data.Informix.IfxType.LongVarChar;
					}else
					{
						if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
						{
							return IBM.Data.Informix.IfxType.LongVarGraphic;
						}
					}
				}else
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1||type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return IBM.Data.Informix.IfxType.LongVarBinary;
					}
				}
			}
			// Other names that mention BIT are sorted by prefix. A CHAR or CHARACTER prefix gives
			// Binary. A VARCHAR-style prefix gives VarBinary. The VARCHAR-style test runs first, so
			// a varying name that starts with CHAR still takes the VarBinary branch.
			if(type.IndexOf("BIT") != -1)
			{
				if(type.StartsWith(VSDataType.SQL_TYPE_VARCHAR)||type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING)||type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
				{
					return IBM.Data.Informix.IfxType.VarBinary;
				}else
				{
					if(type.StartsWith(VSDataType.SQL_TYPE_CHAR)||type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
					{
						return IBM.Data.Informix.IfxType.Binary;
					}
				}
			}
			// Any name that no test recognises maps to Char.
			return IBM.Data.Informix.IfxType.Char;
		}
		/// <summary>
		/// Turns an IfxType back into a type name, testing top to bottom so that the first match
		/// returns. Enum.Equals is false when the argument belongs to a different enum type, so a
		/// value from another enum matches nothing and gives VARCHAR. Each member maps to the
		/// general DB2 name listed earliest. For example, TEXT goes to Clob in the forward lookup,
		/// and Clob comes back as CLOB.
		/// </summary>
		public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
		{
			if(type.Equals(IBM.Data.Informix.IfxType.BigInt))
			{
				return VSDataType.SQL_TYPE_BIGINT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Integer))
			{
				return VSDataType.SQL_TYPE_INTEGER;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Clob))
			{
				return VSDataType.SQL_TYPE_CLOB;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Blob))
			{
				return VSDataType.SQL_TYPE_BLOB;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.DbClob))
			{
				return VSDataType.SQL_TYPE_DBCLOB;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.SmallInt))
			{
				return VSDataType.SQL_TYPE_SMALLINIT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Char))
			{
				return VSDataType.SQL_TYPE_CHARACTER;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarChar))
			{
				return VSDataType.SQL_TYPE_VARCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.LongVarChar))
			{
				return VSDataType.SQL_TYPE_LONGVARCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Graphic))
			{
				return VSDataType.SQL_TYPE_GRAPHIC;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarGraphic))
			{
				return VSDataType.SQL_TYPE_VARGRAPHIC;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.LongVarGraphic))
			{
				return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarBinary))
			{
				return VSDataType.SQL_TYPE_LONGVARCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.LongVarBinary))
			{
				return VSDataType.SQL_TYPE_LONGVARGRAPHIC;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Decimal))
			{
				return VSDataType.SQL_TYPE_DECIMAL;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Numeric))
			{
				return VSDataType.SQL_TYPE_DEC;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Float))
			{
				return VSDataType.SQL_TYPE_FLOAT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Date))
			{
				return VSDataType.SQL_TYPE_DATE;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Time))
			{
				return VSDataType.SQL_TYPE_TIME;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Timestamp))
			{
				return VSDataType.SQL_TYPE_TIMESTAMP;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Real))
			{
				return VSDataType.SQL_TYPE_REAL;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Double))
			{
				return VSDataType.SQL_TYPE_DOUBLE;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.DecFloat))
			{
				return VSDataType.SQL_TYPE_DECFLOAT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarChar))
			{
				return VSDataType.SQL_TYPE_LVARCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Clob))
			{
				return VSDataType.SQL_TYPE_TEXT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.BigInt))
			{
				return VSDataType.SQL_TYPE_INT8;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Real))
			{
				return VSDataType.SQL_TYPE_SMALLFLOAT;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Decimal))
			{
				return VSDataType.SQL_TYPE_MONEY;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Clob))
			{
				return VSDataType.SQL_TYPE_BYTE;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Timestamp))
			{
				return VSDataType.SQL_TYPE_DATETIME;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Integer))
			{
				return VSDataType.SQL_TYPE_SERIAL;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.BigInt))
			{
				return VSDataType.SQL_TYPE_SERIAL8;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.Char))
			{
				return VSDataType.SQL_TYPE_NCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarChar))
			{
				return VSDataType.SQL_TYPE_NVARCHAR;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.VarChar))
			{
				return VSDataType.SQL_TYPE_INTERVAL;
			}
			if(type.Equals(IBM.Data.Informix.IfxType.SmallInt))
			{
				return VSDataType.SQL_TYPE_BOOLEAN;
			}
			return VSDataType.SQL_TYPE_VARCHAR;
		}

		/// <summary>
		/// Returns the fully qualified IfxType member name as text, for example
		/// "IBM.Data.Informix.IfxType.Char". Unlike the enum lookup, this method does not trim or
		/// upper-case its input, so the caller must pass the exact upper-case constant. The
		/// compound LONG and BIT branches return the same fully qualified form.
		/// An unrecognised name returns null, not Char.
		/// </summary>
		public override string _GetIBMDataDB2EquivalentDtype(string type)
        {
			if(type.Equals(VSDataType.SQL_TYPE_BIGINT))
			{
				return "IBM.Data.Informix.IfxType.BigInt";
			}
			if(type.Equals(VSDataType.SQL_TYPE_INTEGER))
			{
				return "IBM.Data.Informix.IfxType.Integer";
			}
			if(type.Equals(VSDataType.SQL_TYPE_INT))
			{
				return "IBM.Data.Informix.IfxType.Integer";
			}
			if(type.Equals(VSDataType.SQL_TYPE_CLOB))
			{
				return "IBM.Data.Informix.IfxType.Clob";
			}
			if(type.Equals(VSDataType.SQL_TYPE_BLOB))
			{
				return "IBM.Data.Informix.IfxType.Blob";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DBCLOB))
			{
				return "IBM.Data.Informix.IfxType.DbClob";
			}
			if(type.Equals(VSDataType.SQL_TYPE_SMALLINIT))
			{
				return "IBM.Data.Informix.IfxType.SmallInt";
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHARACTER))
			{
				return "IBM.Data.Informix.IfxType.Char";
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR))
			{
				return "IBM.Data.Informix.IfxType.Char";
			}
			if(type.Equals(VSDataType.SQL_TYPE_VARCHAR))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR_VARYING))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_LONGVARCHAR))
			{
				return "IBM.Data.Informix.IfxType.LongVarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
			{
				return "IBM.Data.Informix.IfxType.Graphic";
			}
			if(type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				return "IBM.Data.Informix.IfxType.VarGraphic";
			}
			if(type.Equals(VSDataType.SQL_TYPE_LONGVARGRAPHIC))
			{
				return "IBM.Data.Informix.IfxType.LongVarGraphic";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DECIMAL))
			{
				return "IBM.Data.Informix.IfxType.Decimal";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DEC))
			{
				return "IBM.Data.Informix.IfxType.Numeric";
			}
			if(type.Equals(VSDataType.SQL_TYPE_FLOAT))
			{
				return "IBM.Data.Informix.IfxType.Float";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DATE))
			{
				return "IBM.Data.Informix.IfxType.Date";
			}
			if(type.Equals(VSDataType.SQL_TYPE_TIME))
			{
				return "IBM.Data.Informix.IfxType.Time";
			}
			if(type.Equals(VSDataType.SQL_TYPE_TIMESTAMP)||type.Equals(VSDataType.SQL_TYPE_TIMESTMP))
			{
				return "IBM.Data.Informix.IfxType.Timestamp";
			}
			if(type.Equals(VSDataType.SQL_TYPE_REAL))
			{
				return "IBM.Data.Informix.IfxType.Real";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DOUBLE))
			{
				return "IBM.Data.Informix.IfxType.Double";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
			{
				return "IBM.Data.Informix.IfxType.Double";
			}
			// ROWID, BINARY and VARBINARY have exact branches only in this text form. The enum
			// lookup handles them through its compound or default branches instead.
			if(type.Equals(VSDataType.SQL_TYPE_ROWID))
			{
				return "IBM.Data.Informix.IfxType.RowId";
			}
			if(type.Equals(VSDataType.SQL_TYPE_BINARY))
			{
				return "IBM.Data.Informix.IfxType.Binary";
			}
			if(type.Equals(VSDataType.SQL_TYPE_VARBINARY))
			{
				return "IBM.Data.Informix.IfxType.VarBinary";
			}
			if(type.Equals(VSDataType.SQL_TYPE_LVARCHAR))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_TEXT))
			{
				return "IBM.Data.Informix.IfxType.Clob";
			}
			if(type.Equals(VSDataType.SQL_TYPE_INT8))
			{
				return "IBM.Data.Informix.IfxType.BigInt";
			}
			if(type.Equals(VSDataType.SQL_TYPE_SMALLFLOAT))
			{
				return "IBM.Data.Informix.IfxType.Real";
			}
			if(type.Equals(VSDataType.SQL_TYPE_MONEY))
			{
				return "IBM.Data.Informix.IfxType.Decimal";
			}
			if(type.Equals(VSDataType.SQL_TYPE_BYTE))
			{
				return "IBM.Data.Informix.IfxType.Blob";
			}
			if(type.Equals(VSDataType.SQL_TYPE_DATETIME))
			{
				return "IBM.Data.Informix.IfxType.Timestamp";
			}
			if(type.Equals(VSDataType.SQL_TYPE_SERIAL))
			{
				return "IBM.Data.Informix.IfxType.Integer";
			}
			if(type.Equals(VSDataType.SQL_TYPE_SERIAL8))
			{
				return "IBM.Data.Informix.IfxType.BigInt";
			}
			if(type.Equals(VSDataType.SQL_TYPE_NCHAR))
			{
				return "IBM.Data.Informix.IfxType.Char";
			}
			if(type.Equals(VSDataType.SQL_TYPE_NVARCHAR))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_INTERVAL))
			{
				return "IBM.Data.Informix.IfxType.VarChar";
			}
			if(type.Equals(VSDataType.SQL_TYPE_BOOLEAN))
			{
				return "IBM.Data.Informix.IfxType.SmallInt";
			}
			// These compound LONG and BIT tests mirror those of the enum lookup branch for branch.
			// A change to one must be made to the other to keep the text and enum results in step.
			if(type.StartsWith("LONG"))
			{
				if (type.IndexOf("BIT") == -1)
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1||type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return "IBM.Data.Informix.IfxType.LongVarChar";
					}else
					{
						if (type.IndexOf(VSDataType.SQL_TYPE_VARGRAPHIC) != -1)
						{
							return "IBM.Data.Informix.IfxType.LongVarGraphic";
						}
					}
				}else
				{
					if (type.IndexOf(VSDataType.SQL_TYPE_VARCHAR) != -1||type.IndexOf(VSDataType.SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(VSDataType.SQL_TYPE_CHAR2_VARYING) != -1)
					{
						return "IBM.Data.Informix.IfxType.LongVarBinary";
					}
				}
			}
			if(type.IndexOf("BIT") != -1)
			{
				if(type.StartsWith(VSDataType.SQL_TYPE_VARCHAR)||type.StartsWith(VSDataType.SQL_TYPE_CHAR_VARYING)||type.StartsWith(VSDataType.SQL_TYPE_CHAR2_VARYING))
				{
					return "IBM.Data.Informix.IfxType.VarBinary";
				}else
				{
					if(type.StartsWith(VSDataType.SQL_TYPE_CHAR)||type.StartsWith(VSDataType.SQL_TYPE_CHARACTER))
					{
						return "IBM.Data.Informix.IfxType.Binary";
					}
				}
			}
			return null;
		}
        /// <summary>
        /// Copies this descriptor's attributes onto the given object in place and returns that same
        /// object, not a new one. When the target is null or not a VSDataTypeIfx, nothing is copied
        /// and the argument is returned unchanged. The type name itself is not copied, so a VARCHAR
        /// copied onto a CHAR stays CHAR, carrying VARCHAR's length and flags.
        /// </summary>
        public override VSDataType CopyAllAttributes(VSDataType vsdt)
        {
            VSDataTypeIfx rt = vsdt as VSDataTypeIfx;

            if (rt != null)
            {
                rt.ASCIISchema = this.ASCIISchema;
                rt.CCSID = this.CCSID;
                rt.CCSIDLength = this.CCSIDLength;
                rt.DefaultSchema = this.DefaultSchema;
                rt.DefaultValue = this.DefaultValue;
                rt.EBCDICSchema = this.EBCDICSchema;
                rt.DataTypeSchema = this.DataTypeSchema;
                rt.ForBitData = this.ForBitData;
                rt.ForMixedData = this.ForMixedData;
                rt.ForSBCSData = this.ForSBCSData;
                rt.Length = this.Length;
                rt.NoCharSubType = this.NoCharSubType;
                rt.Precision = this.Precision;
                rt.Scale = this.Scale;
                rt.Unit = this.Unit;
                rt.ReserveForNVarchar = this.ReserveForNVarchar;
                rt.StartIndexForSerial = this.StartIndexForSerial;
                // Storage and time qualifier go through their setters, so FormatUserIdentifier is
                // applied again to values that were already formatted.
                rt.StorageForTextByte = this.StorageForTextByte;
                rt.TimeQualifierForDateTime = this.TimeQualifierForDateTime;
            }
            return vsdt;
        }
        /// <summary>
        /// Appends a DB2_DATA_TYPE_SPECIFICS element under root and fills it with one child per
        /// attribute. Nodes are created through root.OwnerDocument, which is null when root is the
        /// XmlDocument itself, so root must be a node inside a document.
        /// </summary>
        override public void ToXML(XmlNode root)
        {
            XmlNode node = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS", "");
            root.AppendChild(node);
            XmlNode xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
            xmlNode2.InnerText = this.Type;
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "LENGTH", "");
            xmlNode2.InnerText = this.m_length.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "PRECISION", "");
            xmlNode2.InnerText = this.m_precision.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "SCALE", "");
            xmlNode2.InnerText = this.m_scale.ToString();
            node.AppendChild(xmlNode2);
            // UNIT is written only when a unit is set, so a reader must treat it as optional.
            // Every other child is written on each call, in this fixed order.
            if (this.m_unit != null)
            {
                xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "UNIT", "");
                xmlNode2.InnerText = this.m_unit.ToString();
                node.AppendChild(xmlNode2);
            }
            // The flags are written with bool.ToString, giving 'True' or 'False'.
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_BIT_DATA", "");
            xmlNode2.InnerText = this.ForBitData.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_SBCS_DATA", "");
            xmlNode2.InnerText = this.ForSBCSData.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_MIXED_DATA", "");
            xmlNode2.InnerText = this.ForMixedData.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "EBCDIC_SCHEMA", "");
            xmlNode2.InnerText = this.EBCDICSchema.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "ASCII_SCHEMA", "");
            xmlNode2.InnerText = this.ASCIISchema.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DATA_TYPE_SCHEMA", "");
            xmlNode2.InnerText = this.DataTypeSchema;
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID", "");
            xmlNode2.InnerText = this.CCSID.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID_LENGTH", "");
            xmlNode2.InnerText = this.CCSIDLength.ToString();
            node.AppendChild(xmlNode2);
            // The four Informix attributes follow the inherited ones. GetXML writes the same
            // element names in the same order, and the two methods must change together.
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "RESERVE", "");
            xmlNode2.InnerText = this.ReserveForNVarchar.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STORAGE", "");
            xmlNode2.InnerText = this.StorageForTextByte;
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STARTINDEX", "");
            xmlNode2.InnerText = this.StartIndexForSerial.ToString();
            node.AppendChild(xmlNode2);
            xmlNode2 = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TIMEQUALIFIER", "");
            xmlNode2.InnerText = this.TimeQualifierForDateTime;
            node.AppendChild(xmlNode2);
        }
        /// <summary>
        /// Streams the same element tree as ToXML through an XmlTextWriter. It opens
        /// DB2_DATA_TYPE_SPECIFICS at the writer's current position and closes it at the end, so
        /// the writer must be at a point where an element is allowed.
        /// </summary>
        public override void GetXML(XmlTextWriter writer)
        {
            writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
            writer.WriteElementString("TYPENAME", this.Type);
            writer.WriteElementString("LENGTH", this.m_length.ToString());
            writer.WriteElementString("PRECISION", this.m_precision.ToString());
            writer.WriteElementString("SCALE", this.m_scale.ToString());
            if (this.m_unit != null)
            {
                writer.WriteElementString("UNIT", this.m_unit.ToString());
            }
            writer.WriteElementString("FOR_BIT_DATA", this.ForBitData.ToString());
            writer.WriteElementString("FOR_SBCS_DATA", this.ForSBCSData.ToString());
            writer.WriteElementString("FOR_MIXED_DATA", this.ForMixedData.ToString());
            writer.WriteElementString("EBCDIC_SCHEMA", this.EBCDICSchema.ToString());
            writer.WriteElementString("ASCII_SCHEMA", this.ASCIISchema.ToString());
            writer.WriteElementString("DATA_TYPE_SCHEMA", this.DataTypeSchema);
            writer.WriteElementString("CCSID", this.CCSID.ToString());
            writer.WriteElementString("CCSID_LENGTH", this.CCSIDLength.ToString());
            writer.WriteElementString("RESERVE", this.ReserveForNVarchar.ToString());
            writer.WriteElementString("STORAGE", this.StorageForTextByte.ToString());
            writer.WriteElementString("STARTINDEX", this.StartIndexForSerial.ToString());
            writer.WriteElementString("TIMEQUALIFIER", this.TimeQualifierForDateTime.ToString());
            writer.WriteEndElement();
        }

		/// <summary>
		/// Resets, for every constructor, each field this class owns plus the inherited ones it
		/// touches. The compatible and promotional type lists are replaced with new empty ones, so
		/// a newly built descriptor starts with neither.
		/// </summary>
		private void internalInitialization(string type)
		{
			m_reserve = 0;
			m_startIndex = 1;
			m_storage = "";
			m_timeQualifier = "";
			// Both default lengths are reassigned on every construction, replacing whatever the
			// base constructor set.
			SQL_DEFAULT_VARCHAR_LENGTH = 255;
			SQL_DEFAULT_CHARACTER_LENGTH = 32672;
			// m_utility is shared through VSDataType. The first construction that finds it null
			// installs a VSDataTypeDB2, and later constructions leave it as it is.
			if(VSDataType.m_utility == null)
			{
				VSDataType.m_utility = new VSDataTypeDB2();
			}

			// Null stands for the default type. The name is then trimmed and upper-cased, so the
			// stored type uses the same spelling that the lookup methods compare against.
			if(type == null)
			{
				type = VSDataType.SQL_DEFAULT_TYPE;
			}
			type = type.Trim().ToUpperInvariant();


			m_type = type;
			m_length = 0;
			m_scale = 0;
			m_precision = 0;
			m_unit = null;
			// The default value is the text NULL, and the maximum length and CCSID length start as
			// not applicable.
			m_defaultValue = ("NULL");
			m_maxLength = VSDataType.SQL_NOT_APPLICABLE;
			m_CCSID = false ;
			m_CCSIDLength = VSDataType.SQL_NOT_APPLICABLE;
		    // NoCharSubType and DefaultSchema are set through their properties rather than their
		    // fields, so any logic in those setters runs during construction.
		    NoCharSubType = true;
		    DefaultSchema = true;

			m_compatibleDataTypes = new SortedList();
			m_PromotionalDataTypes = new SortedList();
		}

        /// <summary>
        /// Storage text is normalised by FormatUserIdentifier on each assignment, so the getter can
        /// return a different string from the one that was set. The empty initial value is stored
        /// directly.
        /// </summary>
        override public string StorageForTextByte
        {
            get
            {
                return m_storage;
            }
            set
            {
                m_storage = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Applies the same normalisation as StorageForTextByte, here to the time qualifier.
        /// </summary>
        override public string TimeQualifierForDateTime
        {
            get
            {
                return m_timeQualifier;
            }
            set
            {
                m_timeQualifier = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Plain storage with no range check; the value is compared, copied and serialised exactly
        /// as given.
        /// </summary>
        override public int ReserveForNVarchar
        {
            get
            {
                return m_reserve;
            }
            set
            {
                m_reserve = value;
            }
        }

        /// <summary>
        /// Plain storage with no range check. It holds 1 after construction and is serialised as
        /// STARTINDEX.
        /// </summary>
        override public int StartIndexForSerial
        {
            get
            {
                return m_startIndex;
            }
            set
            {
                m_startIndex = value;
            }
        }
    }
}

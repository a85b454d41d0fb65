/*
 * Defines a set of column types, each a VSDataTypeIfx subclass that fixes its type constant and
 * owns two sorted lists. One list names the types a column may be changed to (compatible) and the
 * other the types it may be widened to (promotional). Every class here puts only its own type in
 * both lists, so a column of any of these types can only stay as it is. The constructors rebuild
 * both lists, and the rebuild methods clear and refill the base class's list instances in place
 * and hand the same instance back. GetFormalDecl builds the type text for a table definition from
 * Type plus whatever length, precision, storage space, qualifier or start value that type carries,
 * optionally followed by a tab-separated DEFAULT clause; Money also parses user text into a
 * Decimal and keeps its scale no larger than its precision.
 */
using System;
using System.Collections;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
  #region IBMIfxLVarchar
    /// <summary>
    /// Informix LVarchar
    /// </summary>
    public class IBMIfxLVarchar : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxLVarchar()
        {
            // The type constant comes first; the two calls below then replace the inherited list
            // contents with this type alone.
            m_type = VSDataType.SQL_TYPE_LVARCHAR;
            // The reset methods clear and refill the list already held in the field and return
            // that same instance, so the assignment leaves the field on the list it already had;
            // both fields must already hold lists, because Clear on a null field would throw.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            // Clearing first matters because SortedList.Add throws ArgumentException for a key
            // that is already present, so a second call to this method would fail without it.
            m_PromotionalDataTypes.Clear ();
            // Key and value are the same constant, so the only promotion target of this type is
            // the type itself.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            // Compatibility is limited to this type as well, so a lookup in this list finds no
            // other type a column may be converted to.
            m_compatibleDataTypes.Clear ();
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret;
            // The length is written whatever its value, even zero or below; for Length 2048 the
            // result is Type followed by " ( 2048 )". excludeExtra has no effect on the text built
            // here.
            ret = Type + " ( " + Length + " )";
            // When requested, the default is appended after tab characters, for example Type (
            // 2048 )\tDEFAULT\tvalue; DefaultValue is inserted as it stands, with no quoting or
            // escaping.
            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion
    #region IBMIfxText
    /// <summary>
    /// Informix Text data type
    /// </summary>
    public class IBMIfxText : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxText()
        {
            // Same construction order as the other types here: the type constant is set, then both
            // lists are rebuilt so that each holds only this type.
            m_type = VSDataType.SQL_TYPE_TEXT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            // The list is emptied before the Add, so repeated calls leave exactly one entry
            // instead of throwing on a duplicate key.
            m_PromotionalDataTypes.Clear ();
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            // The compatible list ends up with the single entry for this type, as in every class
            // here.
            m_compatibleDataTypes.Clear ();
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // A null storage name and a whitespace-only name both produce the bare type name, so
            // the IN clause appears only when the name has visible characters.
            if (null == this.StorageForTextByte)
            {
                ret = Type;
            }
            else
            {
                if (this.StorageForTextByte.Trim().Length == 0)
                {
                    ret =  Type;
                }
                else
                {
                    // The name is appended untrimmed, so a value of " sp1 " gives Type IN  sp1
                    // with its surrounding spaces kept.
                    ret = Type + " IN " + this.StorageForTextByte;
                }
            }

            // The DEFAULT clause follows any IN clause, so the text always reads type, then
            // storage, then default.
            if (includeDefValue)     
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion
    #region IBMIfxInt8
    /// <summary>
    /// Informix Int8 data type
    /// </summary>
    public class IBMIfxInt8 : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxInt8()
        {
            // This class has no GetFormalDecl override, so its declaration text comes from
            // VSDataTypeIfx; only the type constant and the two one-entry lists are set here.
            m_type = VSDataType.SQL_TYPE_INT8;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this same type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this same type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            return m_compatibleDataTypes;
        }
    }
    #endregion
    #region IBMIfxSmallFloat
    /// <summary>
    /// Informix SmallFloat data type
    /// </summary>
    public class IBMIfxSmallFloat : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxSmallFloat()
        {
            // Like Int8, this class keeps the inherited declaration and conversion behavior and
            // only fixes its type constant and lists.
            m_type = VSDataType.SQL_TYPE_SMALLFLOAT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // Key and value are the same constant, giving a single self-mapping entry.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // One entry, this type, so no conversion to another type is offered.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            return m_compatibleDataTypes;
        }
    }
    #endregion
    #region IBMIfxMoney
    /// <summary>
    /// Informix Money data type
    /// </summary>
    public class IBMIfxMoney : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxMoney() : base()
        {
            // base() runs the VSDataTypeIfx constructor before the type constant and lists are set
            // here, just as the implicit call does in the classes without it.
            m_type = VSDataType.SQL_TYPE_MONEY;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // Only this type is a promotion target.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // Only this type is compatible.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Convert native value (string )to the Decimal value
        /// </summary>
        /// <param name="val">the data , before the conversion, a string type object</param>
        /// <returns>the data , after conversion, a object reference</returns>
        override public object ConvertValue(String val)
        {
            Decimal decVal;
            try
            {
                // Convert.ToDecimal parses with the current culture's number format, so "12.50"
                // becomes 12.50 where a dot is the decimal separator; a null string gives 0
                // instead of failing.
                decVal = Convert.ToDecimal(val);
            }
            catch (Exception ex)
            {
                // Any parse or overflow failure, such as "abc" or a number beyond Decimal's range,
                // yields null instead of an exception, so callers must treat null as unusable
                // input.
                return null;
            }
            return decVal;
        }

        /// <summary>
        /// [Required and applicable]totoal number of digits to the left and right of the decimal point.
        /// </summary>
        override public Int32 Precision 
        {
            get 
            {
                return m_precision; 
            }

            set 
            {
                // Lowering precision below the current scale pulls the scale down with it: with
                // precision 10 and scale 4, setting precision 3 leaves scale 3, which keeps scale
                // never above precision.
                m_precision = value;
                if ( this.m_precision < this.m_scale ) 
                {
                    this .m_scale = this.m_precision;
                }
            }
        }

        /// <summary>
        /// [Optional but applicable] the scale of the data type
        /// </summary>
        override public Int32 Scale 
        {
            get 
            {
                return m_scale; 
            }

            set 
            {
                // Scale is clamped to the current precision, so with precision 8 a request for
                // scale 12 stores 8. Set precision before scale, since a scale assigned first is
                // clamped against the old precision.
                if (value > this.m_precision )
                {
                    value = this.m_precision;
                }
                
                m_scale = value; 
            }
        }

        /// <summary>
        /// Gets formal definition or declaration of this instance
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>the formal definition or declaration of this instance</returns>
        override  public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret= null;
            // A precision of at least 1 writes both numbers, so precision 8 with scale 2 gives
            // Type ( 8,2 ); a precision of zero or below writes the bare type and drops the scale
            // as well.
            if (Precision >= 1)
            {
                ret= Type + " ( " + Precision + "," +  Scale + " )";
            }
            else
            {
                ret = Type;
            }

            // The default, if requested, follows the closing parenthesis after a tab.
            if(includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;

            return ret;
        }
    }
    #endregion

    #region IBMIfxByte
    /// <summary>
    /// Informix Byte data type
    /// </summary>
    public class IBMIfxByte : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxByte() : base()
        {
            // Same pattern as the Text class: type constant, then both lists narrowed to this
            // type.
            m_type = VSDataType.SQL_TYPE_BYTE;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // This type is its own single promotion target.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // This type is its own single compatible type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // A null or whitespace-only storage name gives just the type name; any other value is
            // appended after " IN " exactly as stored.
            if (null == this.StorageForTextByte)
            {
                ret = Type;
            }
            else
            {
                if (this.StorageForTextByte.Trim().Length == 0)
                {
                    ret =  Type;
                }
                else
                {
                    ret = Type + " IN " + this.StorageForTextByte;
                }
            }

            // The default clause, when requested, comes after the storage clause.
            if (includeDefValue)     
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion
    #region IBMIfxDateTime
    /// <summary>
    /// Informix DateTime data type
    /// </summary>
    public class IBMIfxDateTime : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxDateTime() : base()
        {
            m_type = VSDataType.SQL_TYPE_DATETIME;
            // Unlike the other classes here, this one also replaces the inherited default value
            // with its own constant, so GetFormalDecl with includeDefValue writes that value
            // unless it is changed.
            m_defaultValue = VSDataType.SQL_DEFAULT_IDS_VALUE_DATETIME;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // The qualifier is appended after a single space without a check, so an empty
            // TimeQualifierForDateTime leaves a trailing space after the type name.
            ret = Type  + " " + TimeQualifierForDateTime;
            if (includeDefValue)     
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion

    #region IBMIfxSerial
    /// <summary>
    /// Informix Serial data type
    /// </summary>
    public class IBMIfxSerial : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxSerial()
        {
            // Sets the type constant and narrows both lists to this type; nothing else differs
            // from the base defaults.
            m_type = VSDataType.SQL_TYPE_SERIAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // This type alone is a promotion target.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // This type alone is compatible.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // Only a positive start value is written: StartIndexForSerial 100 gives Type ( 100 ),
            // while 0 or a negative value gives the bare type.
            if (this.StartIndexForSerial > 0)
            {
                ret = Type + " ( " + this.StartIndexForSerial +  " )";
            }
            else
            {
                ret = Type;
            }
            // No DEFAULT clause is added here, whatever includeDefValue is, and excludeExtra is
            // not read either.
            return ret;
        }

    }
    #endregion
    #region IBMIfxSerial8
    /// <summary>
    /// Informix Serial8 data type
    /// </summary>
    public class IBMIfxSerial8 : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxSerial8()
        {
            // Built like Serial, with its own type constant.
            m_type = VSDataType.SQL_TYPE_SERIAL8;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // This type alone is a promotion target.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // This type alone is compatible.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // Same rule as Serial: a start value of at least 1 is written in parentheses, and
            // anything else leaves only the type name.
            if (this.StartIndexForSerial > 0)
            {
                ret = Type + " ( " + this.StartIndexForSerial +  " )";
            }
            else
            {
                ret = Type;
            }
            // As with Serial, the result never carries a DEFAULT clause.
            return ret;
        }

    }
    #endregion

    #region IBMIfxNChar
    /// <summary>
    /// Informix NChar data type
    /// </summary>
    public class IBMIfxNChar : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxNChar()
        {
            // Sets the type constant and narrows both lists to this type.
            m_type = VSDataType.SQL_TYPE_NCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {

            // As in LVarchar, the length is written whatever its value, so Length 20 gives Type (
            // 20 ).
            String ret = Type + " ( " + Length +  " )";
            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion

    #region IBMIfxNVarchar
    /// <summary>
    /// Informix NVarchar data type
    /// </summary>
    public class IBMIfxNVarchar : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxNVarchar()
        {
            // Sets the type constant and narrows both lists to this type.
            m_type = VSDataType.SQL_TYPE_NVARCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets the formal declaration or definition of this data type.
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>Formal declaration of this data type</returns>
        override public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret = null;
            // With Length 50 and ReserveForNVarchar 10 the text is Type ( 50,10 ). The reserve is
            // written only together with a length, so a Length below 1 leaves the bare type even
            // when a reserve is set.
            if (Length >= 1)
            {
                ret = Type + " ( " + Length + "," + ReserveForNVarchar +  " )";
            }
            else
            {
                ret = Type;
            }

            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
 
            return ret;
        }
    }
    #endregion

    #region IBMIfxInterval
    /// <summary>
    /// Informix Interval data type
    /// </summary>
    public class IBMIfxInterval : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxInterval() : base()
        {
            // Sets the type constant and narrows both lists to this type; unlike DateTime it keeps
            // the inherited default value.
            m_type = VSDataType.SQL_TYPE_INTERVAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);
            return m_compatibleDataTypes;
        }

        /// <summary>
        /// Gets formal definition or declaration of this instance
        /// </summary>
        /// <param name="excludeExtra">Exclude extra syntax</param>
        /// <param name="includeDefValue">Include the default value of this instance</param>
        /// <returns>the formal definition or declaration of this instance</returns>
        override  public String GetFormalDecl (bool excludeExtra, bool includeDefValue)
        {
            String ret= null;
            // Built the same way as DateTime: type name, one space, then TimeQualifierForDateTime
            // with no check that the qualifier is set.
            ret = Type  + " " + TimeQualifierForDateTime;
            if (includeDefValue)
                ret += "\tDEFAULT\t" + this.DefaultValue;
            return ret;
        }
    }
    #endregion
    #region IBMIfxBoolean
    /// <summary>
    /// Informix boolean data type
    /// </summary>
    public class IBMIfxBoolean : VSDataTypeIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IBMIfxBoolean()
        {
            // Declaration text comes from VSDataTypeIfx, since this class overrides only the list
            // methods.
            m_type = VSDataType.SQL_TYPE_BOOLEAN;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList ();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        /// <summary>
        /// Re-set promotional data type list
        /// </summary>
        /// <returns>promotional data type list</returns>
        override  public SortedList ReSetPromotionalDataTypeList ()
        {
            m_PromotionalDataTypes.Clear ();
            // The only promotion target is this type.
            m_PromotionalDataTypes.Add (VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            return m_PromotionalDataTypes;
        }
        
        /// <summary>
        /// Re-set compatibility data type list.
        /// </summary>
        /// <returns>compatibility data type list</returns>
        override  public SortedList ReSetCompatibilityDataTypeList ()
        {
            m_compatibleDataTypes.Clear ();
            // The only compatible type is this type.
            m_compatibleDataTypes.Add (VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            return m_compatibleDataTypes;
        }
    }
    #endregion
}

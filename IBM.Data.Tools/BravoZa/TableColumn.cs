using System ;
using System.Data.Common ;
using System.Xml.Serialization ;

using IBM.Data.Tools.Utilities.Common ;
using IBM.Data.Tools.db2vcmui.nongui.utilities ;
using IBM.Data.Tools.Property ;
using IBM.Data.Tools.db2vcxml ;
using IBM.Data.Tools.Provider.Common ;

namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// A <code>Column</code> is a child of an IBM <code>Table</code> that has a unique name, a Datatype, and an optional Default Value.
  /// A <code>Table Column</code> has additional attributes.
  /// </summary>
  public class TableColumn : Column, ITableColumn
  {

    #region default class variables 
    /// <summary>
    /// DEF_IS_IDENTITY - Contains a default value for isIdentity . This value is initially set to DEF_IS_IDENTITY = false. 
    /// </summary>
    public static bool DEF_IS_IDENTITY = false ;
    /// <summary>
    /// DEF_IS_PERSISTED - Contains a default value for isPersisted . This value is initially set to DEF_IS_PERSISTED = true.  
    /// </summary>
    public static bool DEF_IS_PERSISTED = true ;
    /// <summary>
    /// DEF_IDENTITY_SEED - Contains a default value for Identity Seed . This value is initially set to DEF_IDENTITY_SEED = 0.  
    /// </summary>
    public static int DEF_IDENTITY_SEED = 0 ;
    /// <summary>
    /// DEF_IDENTITY_INCREMENT - Contains a default value for identityIncrement . This value is initially set to DEF_IDENTITY_INCREMENT = 1.  
    /// </summary>
    public static int DEF_IDENTITY_INCREMENT = 1 ;
    /// <summary>
    /// DEF_NUM_TO_PERSIST - Contains a default value for the number of rows to persist . This value is initially set to DEF_NUM_TO_PERSIST = 20.  
    /// </summary>
    public static int DEF_NUM_TO_PERSIST = 20 ;
    #endregion
    #region class variables 
    protected string m_formula ;
    protected bool m_isPrimaryKey ;
    protected bool m_isPersisted = DEF_IS_PERSISTED ;
    protected bool m_isIdentity = DEF_IS_IDENTITY ;
    /// <summary>
    /// Like IsPersisted and IsIdentity, this and the identity seed and increment start at their
    /// DEF_ constants.
    /// </summary>
    protected int m_numRowsToPersist = DEF_NUM_TO_PERSIST ;
    protected int m_identityIncrement = DEF_IDENTITY_INCREMENT ;
    protected int m_identitySeed = DEF_IDENTITY_SEED ;
    protected bool m_genValues ;
    protected string m_order ;
    protected bool m_IdsProp1 ;
    /// <summary>
    /// Set by GetString; GetDefValueCode reads the value left by
    /// the last GetString call, so calling it first uses the DB2 syntax.
    /// </summary>
    protected bool m_idsSuppored ;
    private string m_defaultValue;
    #endregion
				
    // FIX THE SORTING ISSUE WITH ADD COLUMN AND DROP TABLE COLUMNS
    // WHEN ADDING COLUMNS THROUGH DBN, THESE ARE SORTED ALPHABETICALLY IN THE RESULT. HOWEVER, IN CASE OF
    // INLINE CREATE TABLE, THEY ARE SORTED BASED ON ORDER IN WHICH THEY ARE ADDED.
    // THIS CREATES A PROBLEM WHEN DROPPING A COLUMN LIKE DROP COLUMN D, THEN DROP TABLE IS CALLED (SEPARATELY)
    // WHICH BECAUSE OF THIS SORT ISSUE LEADS TO  CRASHES - HENCE TO FIX THIS SORT ISSUE ADDED A NEW "ORDER" PROPERTY TO THE COLUMN PROPERTY CLASS

    /// <summary>
    /// Instantiates this TableColumn object.  
    /// </summary>
    /// <param name="vsConn"> the vsConn parameter is a <code>VSConnection</code>.</param>   
    public TableColumn(VSConnection vsConn) : base(vsConn)
    {
    }
    
    /// <summary>
    /// Gets or sets a <code>bool</code> value designating if this <code>Column</code> is part of the primary key. 
    /// </summary>
    [XmlElement(DataType = "bool")]
    public bool IsPrimaryKey
    {
      get { return m_isPrimaryKey ;}
      set { m_isPrimaryKey = value ;}
    }
    
    /// <summary>
    /// Gets or sets a <code>bool</code> value designating if this <code>Column</code> is persisted (i.e. as defined by the db2 cache option).
    /// This property is only valid when IdsProp1 flag is true and DB2 V7.x or above for the CREATE statement.
    /// </summary>
    [XmlElement(DataType = "bool")]
    public bool IsPersisted
    {
      get { return m_isPersisted ;}
      set { m_isPersisted = value ;}
    }
    
    /// <summary>
    /// Gets or sets a <code>bool</code> value that indicates the property value related to the IDS specific core component.
    /// </summary>
    [XmlElement(DataType = "bool")]
    public bool IdsProp1
    {
      get { return m_IdsProp1 ;}
      set { m_IdsProp1 = value ;}
    }

    /// <summary>
    /// Gets or sets a <code>bool</code> value that indicates if this <code>Column</code> is an Identity column. 
    /// </summary>
    [XmlElement(DataType = "bool")]
    public bool IsIdentity
    {
      get { return m_isIdentity ;}
      set { m_isIdentity = value ;}
    }
    
    /// <summary>
    /// Gets or sets the <code>int</code> value denoting the number of Rows to persist, if the identity property "Is Persisted" is set to Y, i.e. the identity values are cached in the db2 cache. 
    /// IDS does not support this attribute - it is an attribute specific to DB2 UDB.
    /// </summary>
    [XmlElement(DataType = "int")]
    public int NumRowsToPersist
    {
      get{ return m_numRowsToPersist ;}
      set{ m_numRowsToPersist=value ;}
    }
    
    /// <summary>
    /// Gets or sets the <code>string</code> that contains the value of any formula related to this column.  
    /// </summary>
    [XmlElement(DataType = "string")]
    public string Formula
    {
      get { return m_formula; }
      set 
			{ 
			// Blank or whitespace-only input is stored as null, which GetDefValueCode treats as no
			// formula.
			if (value == null || value.Trim().Length == 0)
			{
				m_formula = null ;				
				return ;
			}
			else
			{
				m_formula = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value) ;
			} ;
            }
    }
    
    /// <summary>
    /// Gets or sets the <code>string</code> that contains the value of the default value if provided.  
    /// </summary>
    public override string DefaultValue
    {
      get{ return m_defaultValue; }
      set{ 
		  // Whitespace-only defaults become null so GetDefValueCode does not emit an empty DEFAULT
		  // clause.
		  if (value == null || value.Trim().Length == 0)
		  {
			  m_defaultValue = null ;
			  return ;
		  }
		  else
		  {
      m_defaultValue = value ;
		  } ;
	  }
    }
    
    /// <summary>
    /// Gets or sets the <code>int</code> value denoting the number to be incremented by while generating an identity value, if the property "Is Identity" is set to Y.  
    /// </summary>
    [XmlElement(DataType = "int")]
    public int IdentityIncrement
    {
      get { return m_identityIncrement ;}
      set { m_identityIncrement=value ;}
    }
    
    /// <summary>
    /// Gets or sets the <code>int</code> value denoting the starting value while generating an identity value, if the property "Is Identity" is set to Y.  
    /// </summary>
    [XmlElement(DataType = "int")]
    public int IdentitySeed
    {
      get { return m_identitySeed ;}
      set{ m_identitySeed=value ;}
    }
    
    /// <summary>
    /// Gets or sets the datatype of the table column. This value is a <code>string</code>.  
    /// </summary>
    public string DataType 
    {
      get 
      {
        // An empty string instead of null lets GetString validate a column without a type.
        if (this.Dtype == null)
          return "";
        else
          return SQLIdentifierFormatter.FormatUserIdentifier(this.Dtype.Type);
      }
      // Unlike the getter, this does not guard against a null Dtype and throws if none is set.
      set { this.Dtype.Type = value; }
    }
    
    /// <summary>
    /// Gets or sets the flag value denoting if the identity property "Always generate"/"Generate unless explicitly specified" .  
    /// </summary>
    [XmlElement(DataType = "bool")]
    public bool GenValues
    {
      get { return m_genValues ;}
      set { m_genValues = value; }
    }
    
    /// <summary>
    /// Returns the Default Value of this column in the form of a String.  
    /// </summary>
    public string GetDefValueCode()
    {
      string retVal = null ;
			
      // FORMULA AND DEFAULT VALUES ARE SUPPORTED FOR DB2 AND ALSO FOR IDS, WHOSE SYNTAX IS DIFFERENT
      if((DefaultValue != null)&&(DefaultValue.Length !=0))
      {
        // The IDS form is "DEFAULT x"; DB2 uses "WITH DEFAULT x".
        if (m_idsSuppored)
        {
          retVal = "DEFAULT " + SQLIdentifierFormatter.FormatUserIdentifier(DefaultValue) ;
        }
        else
        {
          retVal = "WITH DEFAULT " + SQLIdentifierFormatter.FormatUserIdentifier(DefaultValue) ;
        }
			
        return retVal ;
      }
      else if((Formula != null)&&(Formula.Length !=0))
      {
        retVal = "GENERATED ALWAYS AS (" + SQLIdentifierFormatter.FormatUserIdentifier(Formula) + ")";
        return retVal;
      }
      else if(this.IsIdentity)
      {
        retVal = "GENERATED ";
        // GenValues true gives BY DEFAULT (explicit values are allowed); false gives ALWAYS.
        if(GenValues)
        {
          retVal += "BY DEFAULT AS IDENTITY ";
        }
        else
        {
          retVal += "ALWAYS AS IDENTITY ";
        }
        // Example: seed 1, increment 1, persisted with 20 rows gives "GENERATED ALWAYS AS IDENTITY
        // (START WITH 1, INCREMENT BY 1, CACHE 20)".
        retVal += "(START WITH " + this.IdentitySeed + ", INCREMENT BY " + this.IdentityIncrement;
        if(IsPersisted)
        {
          retVal += ", CACHE " + this.NumRowsToPersist ;
        }
        else
        {
          retVal += ", NO CACHE " ;
        }
        retVal += ")" ;

        return retVal ;
      }
				
      // Null when there is no default, formula or identity; concatenation in GetString then adds
      // nothing after the trailing space.
      return null; 
    }

    /// <summary>
    /// Returns the Column in the form of a String.  
    /// If the conn is null, the code is formatted for DB2 LUW V8
    /// </summary>
    // This function is used to get the table string when table is added 
		// IDS ATTRIBUTES ARE ONLY TO BE PUT IN WHEN AN IDS DATABASE IS SELECTED AND AN IDS DATABASE CONNECTION IS THERE
    public string GetString(VSConnection vsConn, out string colErrStr) 
    {
      string retVal="";

      colErrStr = "" ;

      if (!StringUtil.bIsStringValid(Name))
      {
        colErrStr = colErrStr + CNLS.loadString("USER_ERROR_COLUMN_NAME") + "\r\n" ;
        Name = "";
      }

      if (!StringUtil.bIsStringValid(this.DataType))
      {
        colErrStr = colErrStr + CNLS.loadString("USER_ERROR_COLUMN_DATATYPE") + "\r\n" ;
        if (this.Dtype != null)
          this.DataType = "";
      }
			
      // With a null connection m_idsSuppored is cleared, so DB2 output is produced.
      if(vsConn != null)
      {
        m_idsSuppored = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.OBJECTS_IDS_LOCALTIMEZONESELECTOR);
      }
      else
      {
        m_idsSuppored = false;
      }
			
      if(m_idsSuppored)
      {
        retVal = Name + " " 
          + GetDatatypeCode(vsConn, false) + " " 
          + GetDefValueCode();
        // NOT NULL is appended only in the IDS branch; the DB2 branch leaves nullability out of
        // this string.
        if (!this.AllowNulls)
        {
          retVal = retVal + " NOT NULL";    
        }

        // On IDS, INTERVAL and DATETIME types need a time qualifier; its absence is reported but
        // the text is still built.
        if (StringUtil.bIsStringValid(this.DataType) && (this.DataType.Trim().ToUpperInvariant().Equals(global::IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_INTERVAL) || this.DataType.Trim().ToUpperInvariant().Equals(global::IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DATETIME)) && !StringUtil.bIsStringValid(this.TimeQualifier))
        {
          colErrStr = colErrStr + CNLS.loadString("USER_ERROR_COLUMN_DATATYPE_DATETIME_INTERVAL") + "\r\n" ;
        }
      }
      else
      {
        retVal = Name + " " 
          + GetDatatypeCode(vsConn, true) + " " 
          + GetDefValueCode();
      }
      return retVal;
    }
    
    /// <summary>
    ///	Gets or sets the flag value for column sort displayed in the property sheet .  
    ///	This attribute does not have a impact on DB2 but only for IDS
    /// </summary>
    public string Order
    {
      get { return m_order;}
      set { m_order = value; }
    }

  }			
}

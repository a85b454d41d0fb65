////*****************************************************************************
////** File Name = IBMDB2SQLParserObjectClasses.cs
////**
////***-------------------------------------------------------------------------
////** The Classes defined here in are wrappers for the parser's model objects.
////** They contain the exact information as the parser would hold for the
////** object but they store them as strings that have been Quoted and otherwise
////** prepared and normalized according to the information extacted from
////** Parse-Table specification and parser general rules.
////** Objects types available : TABLE objects contain lists of columns and primary keys.
////**         COLUMNS are output columns and potentially input parameters.
////**         FUNCTIONS are functions and/or general objects with invocation params only .
////*****************************************************************************

namespace IBM.Data.Tools.BravoZa
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using System.Xml;
  using IBM.Data.Tools.db2vcmui.nongui;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;
  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// DB2SQLParserTableObjectClass : Class for a table object.
  /// </summary>
  [Guid("879ABABE-9A3A-41e4-8370-CFD247474FC5")]
  public class DB2SQLParserTableObjectClass : DB2SQLParserItemObject
  {
    //data types:
    public ArrayList ModelColumnsByPosition;
    /// <summary>
    /// Keyed by column name. SortedList.Add throws on a duplicate key, so every name added here
    /// must be unique. ColumnCreator renames repeats before adding; LoadTheColumns adds model names
    /// as they are.
    /// </summary>
    public SortedList ModelColumnsByName;
    /// <summary>
    /// Filled only by LoadTheColumns, in ascending KEYSEQ order, so index 0 holds the column with
    /// KEYSEQ 1.
    /// </summary>
    public ArrayList PrimaryKeys;
    /// <summary>
    /// Columns currently in use. ReSet empties it while ModelColumnsByName and
    /// ModelColumnsByPosition keep their entries, and ColumnCreator uses its count as the next
    /// ColNO.
    /// </summary>
    public ArrayList Columns;
    /// <summary>
    /// Maps each name ColumnCreator has seen to how many repeats of it followed the first. A first
    /// occurrence is stored with 0.
    /// </summary>
    SortedList m_colCollisionNameList = new SortedList();

    // Constructors:
    public DB2SQLParserTableObjectClass(XmlNode modelTblNode,
      XmlNode sqlParserNode) :
      base(modelTblNode, sqlParserNode)
    {
    } //equal constructor

    /// <summary>
    /// Basic Creator. Loads a data row into the column attributes. Most other attributes will be added by the creators.
    /// </summary>
    /// <param name="dtRow"></param>
    public DB2SQLParserTableObjectClass(DataRow dtRow)
    {
      // Load in the the row.
      Name = dtRow["BaseTableName"].ToString();
      // DBNull.ToString() gives an empty string, so a row without a base table or schema yields
      // empty strings rather than null.
      SchemaName = dtRow["BaseSchemaName"].ToString();
    }


    /// <summary>
    /// Builds a column from a schema-table row, makes its name unique within this table, appends it
    /// to Columns, ModelColumnsByName and ModelColumnsByPosition, and links it back to this table.
    /// </summary>
    public DB2SQLParserColumnObjectClass ColumnCreator(DataRow dtRow) 
    {
      DB2SQLParserColumnObjectClass cob = new DB2SQLParserColumnObjectClass(dtRow);
      // always name it even if does not have a name
      try
      {
        // Convert.ToInt32 throws on non-numeric text, and the empty catch ignores that, so only
        // purely numeric names reach the range test.
        int testNameValue = Convert.ToInt32(cob.Name);
        // Numeric names 1 to 8 are all replaced by the same localized default plus "1". The
        // collision step below then gives the second such column the suffix "11", the third "12",
        // and so on.
        if (testNameValue>0 && testNameValue <=8)
          cob.Name = CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME") + "1";
      }
      catch (Exception) 
      {
      }
      // Example: the first "ID" is stored with count 0 and keeps its name. A second "ID" raises
      // the count to 1 and becomes "ID1", and a third becomes "ID2".
      if (m_colCollisionNameList.Contains(cob.Name))
      {
        int currCount = (int)m_colCollisionNameList[cob.Name];
        currCount++;
        // SortedList.Add throws when the key already exists, so the old entry is removed before
        // the new count is stored.
        m_colCollisionNameList.Remove(cob.Name);
        m_colCollisionNameList.Add(cob.Name, currCount);
        cob.Name = cob.Name + currCount.ToString();
      }
      else
        m_colCollisionNameList.Add(cob.Name,0);

      // ColNO is the zero-based position the column will take in Columns, read before the Add
      // below. With two columns already present, the new one gets 2.
      cob.SchemaName = SchemaName;
      cob.ColNO = Columns.Count;
      Columns.Add(cob);
      ModelColumnsByName.Add(cob.Name,cob);
      ModelColumnsByPosition.Add(cob);
      // The ParentTable setter also copies this table's SchemaName and FullName into the column,
      // so the name is final before this point.
      cob.ParentTable = this;
      return cob;
    }

    /// <summary>
    /// Gives an unnamed table a distinct default name built from the ID counter, which is read and
    /// then incremented. It also creates the four empty lists that ColumnCreator and LoadTheColumns
    /// fill.
    /// </summary>
    protected override void InternalInitialization()
    {
      Type = ItemType.TABLE;
      Name = DEFAULT_TABLE_NAME + ID++;
      AliasName = null;
      SchemaName = null;
      ModelColumnsByPosition = new System.Collections.ArrayList();
      ModelColumnsByName = new SortedList();
      PrimaryKeys = new System.Collections.ArrayList();
      Columns = new System.Collections.ArrayList();
    }

    public override string FullName
    {
      //this is table or view fullname .
      get 
      {
        // Concatenating onto a null string treats null as empty. Schema "S" and name "T" give
        // "S.T", a null schema gives just "T", and an empty non-null schema gives ".T".
        string fn = null;
        if (SchemaName != null)
          fn = SchemaName.ToString() + ".";

        fn = fn + Name;
        return fn;
      }
    }


    /// <summary>
    /// Returns the table to its loaded state. The alias goes back to the name, the in-use Columns
    /// and Error are cleared, and each model column resets its own alias, while the model column
    /// lists stay as they are.
    /// </summary>
    public override void ReSet() 
    {
      AliasName = Name;
      Columns.Clear();
      Error = null;
      foreach (DB2SQLParserColumnObjectClass col in ModelColumnsByPosition) 
      {
        col.ReSet();
      }
    }


    public override void InitializeFromModel()
    {
      if (ModelXMLNode == null)
        return;

      Name = Utilities.FormatModelIdentifier(
        Utilities.GetChildNodeToString(ModelXMLNode, "TABNAME"));
      // A blank TABNAME marks the node as not a real table. Name is set to null and the schema and
      // columns are left unloaded.
      if (Name == null || Name.Trim().Length==0) 
      {
        Name=null;
        return;  // This not a real table.
      }
      AliasName = Name;
      SchemaName = Utilities.FormatModelIdentifier(
        Utilities.GetChildNodeToString(ModelXMLNode, "TABSCHEMA"));
      // Relative XPath that selects every COLUMN child of the COLUMNS child of the table node.
      XmlNodeList colNodes = ModelXMLNode.SelectNodes("COLUMNS/COLUMN");
      this.LoadTheColumns(colNodes);
    }


    /// <summary>
    /// Reads NAME, CORRELATION_NAME and SCHEMA from the parser node. Unlike InitializeFromModel,
    /// AliasName is not defaulted to Name here, so it stays as the parser gave it.
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      if (SQLParserNode == null)
        return;

      Name = Utilities.FormatModelIdentifier(
        Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "NAME")));

      AliasName = Utilities.FormatModelIdentifier(
        Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "CORRELATION_NAME")));
      SchemaName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "SCHEMA")));
    }

    /// <summary>
    /// Builds a column object for each node, orders all of them by ColNO into
    /// ModelColumnsByPosition, and orders key columns by KEYSEQ into PrimaryKeys.
    /// </summary>
    public void LoadTheColumns(XmlNodeList colNodes)
    {
      SortedList keyCols = new SortedList();
      SortedList notKeyCols = new SortedList();
      
      // Counts node positions from 0. It is used as ColNO only when the node has no COLNO value.
      int colNum = -1;
      foreach (XmlNode colNode in colNodes)
      {
        DB2SQLParserColumnObjectClass pmc = new DB2SQLParserColumnObjectClass(colNode, null);
        colNum++;
        // Besides linking the column, this copies the table's schema and full name into it through
        // the ParentTable setter.
        pmc.ParentTable=this;
        string colNo = Utilities.GetChildNodeToString(colNode, "COLNO");
        if (colNo==null || colNo.Trim().Length==0) 
        {
          pmc.ColNO = colNum;
        }
        // Despite its name, notKeyCols holds every column, key or not. Being keyed by ColNO, it
        // sorts them ascending and throws on two equal ColNO values. COLNO 2, 0, 1 in document
        // order end up in positions 0, 1, 2.
        notKeyCols.Add(pmc.ColNO, pmc);
        ModelColumnsByName.Add(pmc.Name, pmc);
        // KEYSEQ is 1-based and 0 means the column is not in the key, so key columns are stored
        // under KEYSEQ-1, starting at 0.
        if (pmc.KeySEQ != 0)
          keyCols.Add(pmc.KeySEQ-1, pmc);
      }
      foreach (int iKey in notKeyCols.Keys) 
      {
        ModelColumnsByPosition.Add(notKeyCols[iKey]);
      }
      // keyCols[i] looks up the key value i, not the i-th position, so this relies on KEYSEQ
      // values running 1..n without gaps. For KEYSEQ 1 and 3, i=1 finds no entry and a null is
      // added.
      for (int i=0; i < keyCols.Count; i++) 
      {
        PrimaryKeys.Add(keyCols[i]);
      } 
    }
    // End class DB2SQLParserTable
  }


  /// <summary>
  /// DB2SQLParserViewObjectClass : Class for a view object.
  /// </summary>
  [Guid("6BE00110-F79B-4251-B0FC-B31B91918FA0")]
  public class DB2SQLParserViewObjectClass : DB2SQLParserTableObjectClass
  {
    public DB2SQLParserViewObjectClass(XmlNode modelTblNode, XmlNode sqlParserNode) 
      : base(modelTblNode, sqlParserNode)
    {
    }

    /// <summary>
    /// Sets up a view the same way a table is set up. It does not call the table version, so it
    /// creates the same lists itself and uses the view name prefix and the VIEW type.
    /// </summary>
    protected override void InternalInitialization()
    {
      Type = ItemType.VIEW;
      Name = DEFAULT_VIEW_NAME + ID++;
      AliasName = null;
      SchemaName = null;
      ModelColumnsByPosition = new System.Collections.ArrayList();
      ModelColumnsByName = new SortedList();
      PrimaryKeys = new System.Collections.ArrayList();
      Columns = new System.Collections.ArrayList();
    }

  } 

  /// <summary>
  /// Summary description for DB2SQLParserColumnObjectClass.
  /// </summary>
  /// 
  [Guid("8AF00FFB-4FC7-4d3c-9065-27775C7010DB")]
  public class DB2SQLParserColumnObjectClass : DB2SQLParserItemObject
  {
    /// <summary>
    /// Maps a schema-table row to the data type name that IBMDB2DataType.ClassFactory receives.
    /// </summary>
    public delegate string DetermineDtypeFunction(DataRow colRow);
    //internal variables:
    public int ColNO;
    /// <summary>
    /// KEYSEQ from the model, 1-based, with 0 meaning the column is not part of a primary key.
    /// </summary>
    public int KeySEQ;
    /// <summary>
    /// Public backing field. Assigning it directly skips the schema and table-name copying done by
    /// the ParentTable setter.
    /// </summary>
    public DB2SQLParserTableObjectClass m_ParentTable;
    public DB2SQLParserFunctionObjectClass m_ParentFunction;
    string m_tableName;
    public bool Nullable;
    public bool IsPrimaryKey;
    public bool IsUniqueKey;
    public bool IsReadOnly;
    public int MaxLength;
    public bool IsAutoIncrement;
    public int AutoIncrementSeed;
    public int AutoIncrementStep;
    /// <summary>
    /// Static, so a single registered function serves every column built from a DataRow afterwards.
    /// While it is null, the row's ProviderType text is used instead.
    /// </summary>
    private static DetermineDtypeFunction m_dtypeConvertorFunction  = null;

    /// <summary>
    /// Calls InternalInitialization explicitly, giving the column a default unique name, Nullable
    /// true and all key and auto-increment flags cleared.
    /// </summary>
    public DB2SQLParserColumnObjectClass()
    {
      InternalInitialization();
    }

    /// <summary>
    /// Replaces any earlier registration. Passing null restores the ProviderType fallback for later
    /// DataRow constructions.
    /// </summary>
    public static void RegisterADataTypeFuncDeterminer(DetermineDtypeFunction func) 
    {
      m_dtypeConvertorFunction = func;
    }
    /// <summary>
    /// Basic Creator. Loads a data row into the column attributes. Most other attributes will be added by the creators.
    /// </summary>
    /// <param name="colRow"></param>
    public DB2SQLParserColumnObjectClass(DataRow colRow) 
    {
      // Load in the the row.
      Name = colRow["ColumnName"].ToString();
      // Each flag is true only when the cell text, lower-cased with the invariant culture, equals
      // "true". "True" gives true, and DBNull (empty text) gives false.
      Nullable = colRow["AllowDBNull"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true");
      ParentFunction=null;
      IsAutoIncrement = colRow["IsAutoIncrement"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true");
      IsPrimaryKey = colRow["IsKey"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true");
      IsUniqueKey = colRow["IsUnique"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true"); 
      IsReadOnly = colRow["IsReadOnly"].ToString().ToLower(CultureInfo.InvariantCulture).Equals("true");


      string dtypeName;

      if (m_dtypeConvertorFunction != null) 
      {
        dtypeName = m_dtypeConvertorFunction(colRow);
      }
      else 
      {
        dtypeName = colRow["ProviderType"].ToString();
      }

      // The chosen name decides which data type object ClassFactory returns. Precision, scale and
      // length are then set on it from the row.
      DB2DataType = IBMDB2DataType.ClassFactory( dtypeName );

      try
      {
        // DBNull cells become empty text, which int.Parse rejects, so missing or non-numeric
        // values, as well as overflowing ones, fall back to 0. The same holds for scale and length
        // below.
        DB2DataType.Precision = int.Parse(colRow["NumericPrecision"].ToString().Trim());
      } 
      catch (Exception )
      {
        DB2DataType.Precision=0;
      }
      try
      {
        DB2DataType.Scale = int.Parse(colRow["NumericScale"].ToString().Trim());
      } 
      catch (Exception)
      {
        DB2DataType.Scale=0;
      }
      try
      {
        DB2DataType.Length  = int.Parse(colRow["ColumnSize"].ToString().Trim());
      } 
      catch (Exception )
      {
        DB2DataType.Length=0;
      }
    }

    /// <summary>
    /// Defaults for a new column: a name from DEFAULT_COLUMN_NAME plus the incremented ID counter,
    /// Nullable true, and every key, read-only and auto-increment setting cleared or zeroed.
    /// </summary>
    protected override void InternalInitialization()
    {
      Name = DEFAULT_COLUMN_NAME + ID++;
      Type = ItemType.COLUMN;
      Nullable=true;
      ParentFunction = null;
      AutoIncrementStep=0;
      AutoIncrementSeed = 0;
      IsAutoIncrement = false;
      IsPrimaryKey = false;
      IsUniqueKey = false;
      IsReadOnly = false;
      MaxLength=0;
    }

    public DB2SQLParserColumnObjectClass (XmlNode modelColNode, XmlNode sqlParserNode) :
      base(modelColNode, sqlParserNode)
    {
    }

    /// <summary>
    /// A column only restores its alias; its name and type stay as loaded.
    /// </summary>
    public override void ReSet()
    {
      AliasName = Name;
    }

    /// <summary>
    /// Uses the data type's formal declaration when a type is known, and the qualified name
    /// otherwise.
    /// </summary>
    public override string GetDescription() 
    {
      if (DB2DataType!=null)
        return DB2DataType.GetFormalDecl(true, false);
      return FullName;
    }

    /// <summary>
    /// Setting a non-null table copies its SchemaName and FullName into this column. Setting null
    /// clears only the link and keeps the schema and table name copied earlier.
    /// </summary>
    public DB2SQLParserTableObjectClass ParentTable 
    {
      get 
      {
        return m_ParentTable;
      }
      set 
      {
        m_ParentTable = value;
        if (value!=null) 
        {
          SchemaName = value.SchemaName;
          TableName = value.FullName;
        }
      }
    }

    /// <summary>
    /// Setting a non-null function copies only its schema. When called after the ParentTable
    /// setter, as in CloneAsColumnObject, this overwrites the schema copied from the table.
    /// </summary>
    public DB2SQLParserFunctionObjectClass ParentFunction
    {
      get
      {
        return m_ParentFunction;
      }

      set 
      {
        m_ParentFunction = value;
        if (value!=null) 
        {
          SchemaName = value.SchemaName;
        }
      }
    }

    /// <summary>
    /// The setter stores the value after FormatUserIdentifier, so the getter returns the formatted
    /// form.
    /// </summary>
    public string TableName 
    {
      get 
      {
        return m_tableName;
      }
      set 
      {
        m_tableName = Utilities.FormatUserIdentifier(value);
      }
    }
	
    /// <summary>
    /// With a parent table the result is the table's FullName, a dot and the formatted Name.
    /// Otherwise blank schema and table parts are skipped: schema "S", table "T" and name "C" give
    /// "S.T.C", while no schema and no table give just "C".
    /// </summary>
    public override string FullName  
    {
      //this is ie. column - full name .
      get 
      {
        string fn = null;   
        if (ParentTable!=null) 
        {
          return ParentTable.FullName + "." + Utilities.FormatUserIdentifier(Name);
        }
        // else
        if (SchemaName!=null && SchemaName.Trim().Length!=0)
          fn = fn + SchemaName + ".";
        if (TableName!=null && TableName.Trim().Length!=0)
          fn = fn + TableName + ".";

        fn = fn + Name;
        return fn;
      }
    }

    public override void InitializeFromModel()
    {
      if (ModelXMLNode==null)
        return;

      Name = Utilities.FormatModelIdentifier(
        Utilities.GetChildNodeToString(ModelXMLNode, "COLNAME"));
      AliasName = Name;
      string colNOStr= Utilities.GetChildNodeToString(ModelXMLNode, "COLNO");
      // GetChildNodeToInt yields a string here. It is used both for the primary-key test and for
      // the KeySEQ parse below.
      string ss = Utilities.GetChildNodeToInt(ModelXMLNode, "KEYSEQ");
      string nulls = Utilities.GetChildNodeToString(ModelXMLNode,"NULLS");
      if (nulls==null) 
      {
        Nullable=true;
      }
      else 
      {
        // A missing NULLS element means nullable. When present, only the exact text "Y" means
        // nullable.
        Nullable = nulls.Equals("Y");
      }
      // A non-blank KEYSEQ other than "0" marks the column as part of the primary key.
      if (ss!=null && ss.Trim().Length!=0 && !ss.Equals("0")) 
      {
        IsPrimaryKey = true;
      }
      // A standalone column takes its schema from UDSCHEMA. A column that already has a parent
      // table takes the table's schema and qualified name.
      if (ParentTable == null) 
      {
        SchemaName=Utilities.FormatModelIdentifier(
          Utilities.GetChildNodeToString(ModelXMLNode, "UDSCHEMA"));
      }
      else 
      {
        SchemaName = ParentTable.SchemaName;
        TableName = ParentTable.FullName;
      }
      
      try
      {
        // A missing or non-numeric COLNO throws inside int.Parse, and the empty catch leaves ColNO
        // at its previous value. LoadTheColumns then sets it from the node position.
        ColNO=int.Parse(colNOStr);
      }
      catch (Exception)
      {
      }
      try
      {
        // As with COLNO, a failed parse leaves KeySEQ unchanged, which for a new object is 0.
        KeySEQ=int.Parse(ss);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Each value is parsed and then formatted. TableName passes through its setter, so
    /// FormatUserIdentifier is applied on top. A null correlation name leaves the alias equal to
    /// Name.
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      if (SQLParserNode==null)
        return;

      Name = Utilities.FormatModelIdentifier(
        Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "NAME")));
      SchemaName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "SCHEMA")));
      TableName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "TABLE")));
      AliasName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "CORRELATION_NAME")));
      if (AliasName==null) 
        AliasName=Name;
    }
    // End class DB2SQLParserColumn
  }

  /// <summary>
  /// Function Objects Parse Model.
  /// </summary>
  /// 
  [Guid("E51A98FD-F724-4ff6-86D5-A0F1D72E687B")]
  public class DB2SQLParserFunctionObjectClass: DB2SQLParserItemObject
  {  
    /// <summary>
    /// Input parameters, in declaration order, as filled by LoadTheParameters.
    /// </summary>
    public ArrayList ParameterList;
    public string Comments;
    /// <summary>
    /// Decides where return rows from the model go: into DB2DataType for a scalar function, or into
    /// ListOfTableColumns otherwise.
    /// </summary>
    public bool IsScalarUDF;
    public ArrayList ListOfArguments;
    /// <summary>
    /// Return columns of a non-scalar function. CloneAsTableObject turns them into table columns.
    /// </summary>
    public ArrayList ListOfTableColumns;

    /// <summary>
    /// GetFunctionDeclDesc.
    /// </summary>
    /// <returns></returns>
    public string GetFunctionDeclDesc() 
    {

      // Builds markup text: the bold full name, the comma-separated parameter descriptions, a line
      // break, then Comments. Descriptions d1 and d2 give "<b>S.F</b>(d1, d2)<br/>" followed by
      // the remarks.
      string desc = "<b>" + FullName + "</b>(" ; 
      string args=null;
      foreach (IBMDB2FuncParam param in ParameterList)
      {
        args = args + param.GetDescription() + ", ";
      }
      // strip off the last comma
      if (args!=null) 
      {
        // Removes the trailing ", " left by the loop. With no parameters args stays null and
        // concatenates as empty, giving "()".
        args = args.Substring(0,args.Length - 2);
      }
      desc = desc + args + ")<br/>";
            
      desc = desc + Comments;
      return desc;
    }

    /// <summary>
    /// CloneAsTableObject.
    /// </summary>
    /// <returns></returns>
    public DB2SQLParserTableObjectClass CloneAsTableObject() 
    {
      // Wraps the function as a table named after it, so function "F" yields table "F_TABLE", with
      // the function's schema.
      DB2SQLParserTableObjectClass newTable = new DB2SQLParserTableObjectClass(null,null);
      string newName = Name+"_TABLE";
      
      newTable.Name = newName;
      newTable.AliasName = newName; 
      newTable.SchemaName = SchemaName;
      DB2SQLParserColumnObjectClass col = null;
      int i=0;
      if (!IsScalarUDF)
      {
        // Each return column is added to newTable by CloneAsColumnObject and then numbered from 0.
        // Its function link is cleared afterwards, although the schema it took from the function
        // stays.
        foreach (IBMDB2FuncParam param in ListOfTableColumns)
        {
          col = param.CloneAsColumnObject(newTable);
          col.ColNO = i++;
          col.ParentFunction = null;
        }
      }
      else 
      {//add the column name here 
        // A scalar function becomes a one-column table. The column is named after the function,
        // carries a copy of the return type and stays linked to both the table and the function.
        col = new DB2SQLParserColumnObjectClass();
        col.Name = Name;
        col.SchemaName = this.SchemaName;
        // This needs DB2DataType to be set, which for a scalar function happens when
        // LoadTheParameters meets its return row.
        col.DB2DataType = this.DB2DataType.Clone();
        col.ColNO = 0;
        newTable.Columns.Add(col);
        newTable.ModelColumnsByName.Add(col.Name, col);
        newTable.ModelColumnsByPosition.Add(col);
        col.ParentTable = newTable;
        col.ParentFunction = this;
      }
      return newTable;
    }

    public override string GetDescription()
    {
      if (Comments!=null) 
      {
        return Comments;
      }
      return FullName;
    }
    /// <summary>
    /// Copies the identifying fields, copies the data type through Clone, and clones each parameter
    /// so that its ParentFunc is the new object rather than this one.
    /// </summary>
    public override DB2SQLParserItemObject Clone()
    {
      DB2SQLParserFunctionObjectClass myFuncClone = 
        new DB2SQLParserFunctionObjectClass(null,null);
      
      myFuncClone.SpecificName = SpecificName ;
      myFuncClone.SchemaName = SchemaName;
      myFuncClone.Name = Name;
      myFuncClone.SystemObject = SystemObject ;
      myFuncClone.Comments = Comments ;
      myFuncClone.AliasName = AliasName;
      myFuncClone.DB2DataType = DB2DataType.Clone();
      myFuncClone.Error = Error;
      myFuncClone.Type = Type;
      myFuncClone.IsScalarUDF = IsScalarUDF;
      myFuncClone.Type = Type;
      myFuncClone.ParameterList = new ArrayList();
      IBMDB2FuncParam myparam = null;
      foreach (IBMDB2FuncParam param in ParameterList)
      {
        myparam = param.Clone(myFuncClone);
        myFuncClone.ParameterList.Add(myparam);
      }
      myFuncClone.ListOfArguments = new ArrayList();
      // When the source has no table-column list, the copy gets null as well. Otherwise each entry
      // is cloned with the copy as its parent.
      if (ListOfTableColumns!=null) 
      {
        IBMDB2FuncParam param = null;
        foreach (IBMDB2FuncParam tableParam in ListOfTableColumns) 
        {
          param = tableParam.Clone(myFuncClone);
          myFuncClone.ListOfTableColumns.Add(param);
        }
      }
      else 
      {
        myFuncClone.ListOfTableColumns = ListOfTableColumns;
      }
      return myFuncClone;
    }

    /// <summary>
    /// Two functions match when type, name, full name, parameter count and return type all agree,
    /// and parameter types match pair by pair in order. Parameter names are not compared, and name
    /// comparisons are case-sensitive.
    /// </summary>
    public static bool AreTheFuncsTheSame(  DB2SQLParserFunctionObjectClass f1, DB2SQLParserFunctionObjectClass f2 )
    {
      bool result =  f1.Type==f2.Type &&  
        f1.Name.Equals(f2.Name) && 
        f1.FullName.Equals(f2.FullName) &&
        f1.ParameterList.Count == f2.ParameterList.Count &&
        IBMDB2DataType.AreTypesTheSame(f1.DB2DataType, f2.DB2DataType );
      if (!result) 
        return result;
      // else
      for (int i=0;i<f1.ParameterList.Count; i++) 
      {
        IBMDB2FuncParam param1 =(IBMDB2FuncParam)f1.ParameterList[i];
        IBMDB2FuncParam param2 =(IBMDB2FuncParam)f2.ParameterList[i];
        if (!IBMDB2DataType.AreTypesTheSame(param1.m_db2Type, param2.m_db2Type) )
          return false;
      }
      return true;
    }

    public DB2SQLParserFunctionObjectClass(XmlNode modelNode, XmlNode parserNode) : 
      base(modelNode, parserNode) 
    {
    }

    /// <summary>
    /// Sets the base defaults: a "FUNCTION_" name numbered from the ID counter, empty lists and the
    /// FUNCTION type. The subclasses call this first and then override Type and IsScalarUDF.
    /// </summary>
    protected override void InternalInitialization()
    {
      Name = "FUNCTION_" + ID++;
      ParameterList = new ArrayList();
      ListOfArguments = new ArrayList();
      ListOfTableColumns = new ArrayList();
      Type = ItemType.FUNCTION;
    }

    /// <summary>
    /// Clears only the argument list; the parameters and return columns loaded from the model stay.
    /// </summary>
    public override void ReSet()
    {
      ListOfArguments.Clear();
    }

    public override string FullName 
    {
      //this is ie. SYSIBM.LENGTH() - full name of function .
      get 
      {
        // The schema prefix is added only when the schema is non-blank. "SYSIBM" and "LENGTH" give
        // "SYSIBM.LENGTH", and no schema gives just "LENGTH".
        string fn = null;
        if (SchemaName!=null && SchemaName.Trim().Length!=0) 
        {
          fn = fn + SchemaName + ".";
        }
        fn = fn + Name;
        return fn;
      }
    }

    /// <summary>
    /// Sorts every COLUMNS/COLUMN node into a return or an input parameter. It needs ModelXMLNode
    /// set and IsScalarUDF already decided, because each parameter's constructor reads IsScalarUDF.
    /// Only ParameterList is cleared first; ListOfTableColumns is not.
    /// </summary>
    public void LoadTheParameters()
    {
      ParameterList.Clear();
      XmlNode aNode = ModelXMLNode.SelectSingleNode("COLUMNS");
      if (aNode==null)
        return;
      XmlNodeList paramNodes = aNode.SelectNodes("COLUMN");
      int pos =0;
      foreach (XmlNode  paramNode in paramNodes) 
      {
        IBMDB2FuncParam aParam = new IBMDB2FuncParam(paramNode, this);
        if (aParam.IsFuncReturn)
        {
          if (IsScalarUDF)
            DB2DataType = aParam.m_db2Type;
          else
            ListOfTableColumns.Add(aParam);
        }
        else 
        {
          ParameterList.Add(aParam);
          // Positions count only the input parameters, from 0, so return rows do not take a
          // number.
          aParam.paramOrderPosition=pos++;
        }
      }
    }
    
    /// <summary>
    /// Hook that sets Name, SchemaName and, for functions, IsScalarUDF from the model. The base
    /// version sets nothing.
    /// </summary>
    protected virtual void LoadTheName() 
    {

    }

    /// <summary>
    /// The order matters. LoadTheName sets the name and scalar flag before AliasName copies the
    /// name and before LoadTheParameters classifies the return rows.
    /// </summary>
    public override void InitializeFromModel()
    {
      if (ModelXMLNode==null)
        return ;
      SpecificName = Utilities.FormatModelIdentifier(
        Utilities.GetChildNodeToString(ModelXMLNode, "SPECIFICNAME"));
      
      // REMARKS text is kept unformatted, because it is shown as description text rather than used
      // as an identifier.
      Comments = Utilities.GetChildNodeToString(ModelXMLNode, "REMARKS");
      LoadTheName();
      AliasName = Name; 
      LoadTheParameters();
    }

    /// <summary>
    /// Reads NAME, SCHEMA, SPECIFIC_NAME and CORRELATION_NAME. The alias falls back to Name when no
    /// correlation name is given.
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      if (SQLParserNode==null)
        return ;
      Name = Utilities.FormatModelIdentifier(
        Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "NAME")));
      
      SchemaName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "SCHEMA")));
      
      SpecificName = Utilities.FormatModelIdentifier(
        Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "SPECIFIC_NAME")));
      
      AliasName = Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(
        Utilities.GetChildNodeToString(SQLParserNode, "CORRELATION_NAME")));
      if (AliasName==null)
        AliasName = Name;
    }
    // End class DB2SQLParserFunction
  }


  /// <summary>
  /// Summary description for DB2SQLParserSPObjectClass.
  /// </summary>
  /// 
  [Guid("581099AC-F3AB-4216-8647-5114B7CF14A2")]
  public class DB2SQLParserSPObjectClass: DB2SQLParserFunctionObjectClass
  {
    public DB2SQLParserSPObjectClass(XmlNode modelNode, XmlNode parserNode) :
      base (modelNode, parserNode) 
    {
    }

    /// <summary>
    /// A procedure is never scalar, so its ROWTYPE "R" rows are treated as result columns.
    /// </summary>
    protected override void InternalInitialization()
    {
      base.InternalInitialization();
      IsScalarUDF = false;
      Type = ItemType.SP;
    }
    /// <summary>
    /// PROCNAME and PROCSCHEMA are taken as plain text, without the FormatModelIdentifier step used
    /// on the other model paths.
    /// </summary>
    protected override void LoadTheName() 
    {
      IsScalarUDF = false;
      Name = Utilities.GetChildNodeToString(ModelXMLNode, "PROCNAME");
      SchemaName = Utilities.GetChildNodeToString(ModelXMLNode, "PROCSCHEMA");
    }
  }

  /// <summary>
  /// Summary description for DB2SQLParserUDFObjectClass.
  /// </summary>
  /// 
  [Guid("61CF27A4-981B-4676-93E5-93FD5269FC3E")]
  public class DB2SQLParserUDFObjectClass: DB2SQLParserFunctionObjectClass
  {

    public DB2SQLParserUDFObjectClass(XmlNode modelNode, XmlNode parserNode) :
      base (modelNode, parserNode) 
    {
    }

    /// <summary>
    /// New UDFs start as scalar until LoadTheName reads TYPE from the model.
    /// </summary>
    protected override void InternalInitialization()
    {
      base.InternalInitialization();
      IsScalarUDF = true;
      Type = ItemType.UDF;
    }

    protected override void LoadTheName() 
    {
      Name = Utilities.GetChildNodeToString(ModelXMLNode, "FUNCNAME");
      SchemaName = Utilities.GetChildNodeToString(ModelXMLNode, "FUNCSCHEMA");
      // Only TYPE "S" makes a scalar function. Any other value, or a missing TYPE, makes it a
      // table function, so "T" gives false.
      string val = Utilities.GetChildNodeToString(ModelXMLNode, "TYPE");
      if (val!=null)
        IsScalarUDF = val.Equals("S");
      else
        IsScalarUDF = false;
    }
  }


  /// <summary>
  /// Summary description for IBMDB2FuncParam.
  /// </summary>
  /// 
  [Guid("BFE57884-8E7D-43c1-90A6-D9A3DF548D28")]
  public class IBMDB2FuncParam: IBMDB2Param
  {
    /// <summary>
    /// True when this row is a return value or a result column rather than an input.
    /// </summary>
    public bool IsFuncReturn;
    /// <summary>
    /// The XML node this parameter was built from. Clone uses it to rebuild a copy from the same
    /// node.
    /// </summary>
    XmlNode m_descNode;
    public DB2SQLParserFunctionObjectClass ParentFunc;

    public IBMDB2FuncParam(string name, DB2SQLParserFunctionObjectClass func): base(name)
    {
      m_descNode = null;
      ParentFunc = func;
    }
    /// <summary>
    /// Falls back in order: the type declaration, then the parameter comment, then the function's
    /// full name, a dot and the parameter name.
    /// </summary>
    public string GetDescription() 
    {
      if (m_db2Type!=null)
        return m_db2Type.GetFormalDecl(true, false);
      if (this.paramComment!=null)
        return this.paramComment;
      return ParentFunc.FullName + "." + this.paramName;
    }
    /// <summary>
    /// ROWTYPE "C" marks the return of a scalar function, and "R" marks a result column of a
    /// non-scalar function or procedure. Any other value, or none, is an input, so a "C" row under
    /// a table function counts as input.
    /// </summary>
    public IBMDB2FuncParam(XmlNode node, DB2SQLParserFunctionObjectClass func): base(node)
    {
      m_descNode = node;
      IsFuncReturn = false;
      string typeq = Utilities.GetChildNodeToString(node, "ROWTYPE");
      if (typeq!=null) 
      {
        if (typeq.Equals("C") && func.IsScalarUDF)
          IsFuncReturn=true;
        else if (typeq.Equals("R") && !func.IsScalarUDF)
          IsFuncReturn = true;
      }
      ParentFunc=func;
    }

    /// <summary>
    /// The copy is rebuilt from the node, which reapplies the ROWTYPE rules against pf, or from the
    /// name alone. Its type copy and IsFuncReturn are then taken from this parameter. m_db2Type
    /// must be non-null.
    /// </summary>
    public IBMDB2FuncParam Clone(DB2SQLParserFunctionObjectClass pf) 
    {
      IBMDB2FuncParam nparam;
      if (m_descNode==null) 
        nparam = new IBMDB2FuncParam(paramName, pf);
      else
        nparam = new IBMDB2FuncParam(m_descNode,pf);
      nparam.m_db2Type = this.m_db2Type.Clone();
      nparam.IsFuncReturn = this.IsFuncReturn;
      return nparam;
    }

    /// <summary>
    /// Makes a default column and links it to tb first and then to the function, so its schema ends
    /// as the function's schema when ParentFunc is set. ColNO is left for the caller, and a
    /// repeated parameter name makes the ModelColumnsByName Add throw.
    /// </summary>
    public DB2SQLParserColumnObjectClass CloneAsColumnObject (DB2SQLParserTableObjectClass tb)
    {
      DB2SQLParserColumnObjectClass cob = new DB2SQLParserColumnObjectClass();
      cob.ParentTable = tb;
      cob.ParentFunction = ParentFunc;
      cob.Name = this.paramName;
      cob.Nullable = this.Nullable;
      cob.DB2DataType = this.m_db2Type.Clone();
      tb.Columns.Add(cob);
      tb.ModelColumnsByName.Add(cob.Name, cob);
      tb.ModelColumnsByPosition.Add(cob);
      return cob;
    }
  }

  // Try to parse a free metadata statement
  /// <summary>
  /// Summary description for DB2SQLParserEmptyObjectClass.
  /// </summary>
  /// 
  [Guid("89663535-B18F-4812-9298-893FACBEE875")]
  public class DB2SQLParserEmptyObjectClass: DB2SQLParserItemObject
  {
    public DB2SQLParserEmptyObjectClass(XmlNode modelColNode, XmlNode sqlParserNode) :
      base (modelColNode, sqlParserNode) 
    {
    } //equal constructor

    /// <summary>
    /// A placeholder item with no name and the EMPTY type.
    /// </summary>
    protected override void InternalInitialization()
    {
      Name = null;
      Type = ItemType.EMPTY;
    }
  }
  /// <summary>
  /// Summary description for DB2SQLParserLiteralObjectClass.
  /// </summary>
  /// 
  [Guid("1195125D-F763-4373-86E4-FC1806641E56")]
  public class DB2SQLParserLiteralObjectClass: DB2SQLParserItemObject
  {
    public DB2SQLParserLiteralObjectClass(XmlNode modelColNode, XmlNode sqlParserNode) :
      base (modelColNode, sqlParserNode) 
    {
    } //equal constructor

    /// <summary>
    /// A literal has no name until InitializeFromSQLParserModel reads one.
    /// </summary>
    protected override void InternalInitialization()
    {
      Name = null;
      Type = ItemType.LITERAL;
    }
    /// <summary>
    /// The literal text in NAME is kept unformatted. VALUE_TYPE selects the data type object
    /// through ClassFactory.
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      if (SQLParserNode==null)
        return;

      Name = Utilities.GetChildNodeToString(SQLParserNode, "NAME");
      DB2DataType = IBMDB2DataType.ClassFactory( 
        Utilities.GetChildNodeToString(SQLParserNode, "VALUE_TYPE"));
    }
  }
  /// <summary>
  /// Summary description for DB2SQLParserSpecRegObjectClass.
  /// </summary>
  /// 
  [Guid("AFCE58B5-9E39-429d-AB22-516C058B9135")]
  public class DB2SQLParserSpecRegObjectClass: DB2SQLParserLiteralObjectClass
  {
    public DB2SQLParserSpecRegObjectClass(XmlNode modelColNode, XmlNode sqlParserNode) :
      base (modelColNode, sqlParserNode) 
    {
    } //equal constructor

    protected override void InternalInitialization()
    {
      Name = null;
      Type = ItemType.SPECIAL_VERB;
    }
    /// <summary>
    /// Length and scale are read only when VALUE_TYPE is present, and int.Parse throws if either is
    /// not numeric. For DECIMAL or FLOAT, LENGTH 10 and SCALE 2 give precision 10, scale 2 and
    /// length 0. For other types LENGTH becomes the length.
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      if (SQLParserNode==null)
        return;
      Name = Utilities.GetChildNodeToString(SQLParserNode, "NAME");
      string colType = Utilities.GetChildNodeToString(SQLParserNode, "VALUE_TYPE");
      if (colType!=null) 
      {
        int  len = int.Parse(Utilities.GetChildNodeToInt(SQLParserNode, "LENGTH"));
        int scale = int.Parse(Utilities.GetChildNodeToInt(SQLParserNode, "SCALE"));
        DB2DataType = IBMDB2DataType.ClassFactory(colType);
        if (colType.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) ||
          colType.Equals(IBMDB2DataType.SQL_TYPE_FLOAT)) 
        {
          DB2DataType.Length = 0;
          DB2DataType.Precision = len;
          DB2DataType.Scale = scale;
        }
        else 
          DB2DataType.Length = len;
      }
    }
  }
}

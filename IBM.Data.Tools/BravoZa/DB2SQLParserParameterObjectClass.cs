using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
// The UDB Object Model namespace
using Microsoft.VisualStudio.Data.AdoDotNet;

// The ET Extension Common namespace
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.BravoZa
{
  using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

  // A DB2 SQL Parser Parameter object

  [Guid("4EB838D4-126F-4dac-8ECC-2C0D604B41CE")]
  public class DB2SQLParserParameterObjectClass : DB2SQLParserLiteralObjectClass
  {
    public string SourceColumn = null;
    public bool Nullable = false;
    public bool IsPrimaryKey = false;
    public bool IsUniqueKey = false;
    public bool IsReadOnly = false;
    public int MaxLength = 0;

    public bool IsAutoIncrement = false;
    public int AutoIncrementSeed = 0;
    public int AutoIncrementStep = 0;

    // Constructor of this class
    public DB2SQLParserParameterObjectClass(XmlNode modelColNode,
                                            XmlNode sqlParserNode) 
                             : base(modelColNode, sqlParserNode)
    {
    }

    /// <summary>
    /// Initializes the internal members
    /// </summary>
    protected override void InternalInitialization() 
    {
      // Reset to defaults: no name, no prefix marker, and nullable until a source column says
      // otherwise.
      Name = null;
      m_withColon = false;
      SourceColumn = null;
      Nullable = true;
      Type = DB2SQLParserItemObject.ItemType.PARAMETER;
    }

    /// <summary>
    /// Gets the description for this DB2SQLParserParameterObjectClass
    /// </summary>
    /// <returns></returns>
    public override string GetDescription()
    {
      // A declared data type takes precedence; the source column name is used only when no type is
      // set, and null comes back when neither is known.
      if(DB2DataType != null)
      {
        return DB2DataType.GetFormalDecl(true,false);
      }
      else if (SourceColumn != null)
      {
        return SourceColumn;
      }
      return null;
    }
    
    /// <summary>
    /// Copies type, nullability and key/identity flags from a column; the column's DataType is
    /// cloned so later edits to this parameter do not change the column.
    /// </summary>
    public void FromSQLColumnObjectClass(DB2SQLParserColumnObjectClass col)
    {

      // Should we override the given name for the
      // parameter item? - YES, by default!!! - we ALWAYS require
      // a name!!!!

      if((Name.StartsWith(":")) || (Name.StartsWith("@")) ||
                                        (!m_withColon))
        Name = col.Name + DEFAULT_PNAME;
 
      // Throws if the column has no DB2DataType; Name must also be non-null before this method is
      // called.
      DB2DataType = col.DB2DataType.Clone();
      SourceColumn = col.Name;
      Nullable = col.Nullable;

      IsReadOnly = col.IsReadOnly;
      IsUniqueKey = col.IsUniqueKey;
      IsPrimaryKey = col.IsPrimaryKey;
      IsAutoIncrement = col.IsAutoIncrement;
      AutoIncrementSeed = col.AutoIncrementSeed;
      AutoIncrementStep = col.AutoIncrementStep;
    }

    /// <summary> Initializes the attributes of this
    /// DB2SQLParserParameterObjectClass from the
    /// attributes in the SQL Parser model
    /// </summary>
    public override void InitializeFromSQLParserModel()
    {
      // Without a parser node nothing is read and the current Name is kept.
      if (SQLParserNode == null) return;

      string value = Utilities.GetChildNodeToString(SQLParserNode, "NAME");
      value = value.Trim();

      string prependToken = null;

      // Prepend the given token to the given name
      // regardless if delimited or not
      if((value.StartsWith(":")) || (value.StartsWith("@")))
       {
        // A leading ':' or '@' marks a host variable or named parameter; it is split off so only
        // the identifier part is parsed and formatted, then put back, e.g. ":my col" keeps ":" in
        // front.
        prependToken = value.Substring(0, 1);
        value = value.Substring(1);

        Name = prependToken + Utilities.
                    FormatModelIdentifier(Utilities.
                    ParseUserIdentifier(value));
       }
       else
       {

        // Unnamed or positional '?' parameters get a generated name, so every parameter ends up
        // named.
        if ((Name == null) ||
            (Name.Trim().Length == 0) ||
            Name.Trim().Equals("?"))
        {
          // ID is post-incremented, so successive unnamed parameters get PARAM_0, PARAM_1 and so
          // on from the current counter value.
          Name = "PARAM_" + ID++;
        }
        else
        {
         
          Name = Utilities.FormatModelIdentifier(Utilities.
                                ParseUserIdentifier(Name));
        }
       }
    }
  }
}

/*
 * Models one expression node in a parsed SQL tree: a left item, a right item and the Operand
 * string joining them, with the item type set to EXPRESSION.
 */
using System;
using System.Runtime.InteropServices;


using IBM.Data.Tools.db2vcmui.nongui.utilities;
// The UDB Object Model namespace
using Microsoft.VisualStudio.Data.AdoDotNet;


namespace IBM.Data.Tools.BravoZa
{
  [Guid("27A98744-4A8D-4404-A23C-ADFB013F8751")]
  public class IBMDB2SQLParserComplexExpObject : DB2SQLParserItemObject
  {
    public DB2SQLParserItemObject LeftItem;
    public DB2SQLParserItemObject RightItem;
    public string Operand;

    // Constructur of this class
    public IBMDB2SQLParserComplexExpObject(DB2SQLParserItemObject lItem,
                                           DB2SQLParserItemObject rItem,
                                           string operand)
    {
      // The constructor stores both items and Operand exactly as given, with no null check.
      LeftItem = lItem;
      RightItem = rItem;
      Operand = operand;
    }

    /// <summary>
    /// Initializes the internal variables
    /// </summary>
    protected override void InternalInitialization()
    {
      // The base initialization runs first, so the EXPRESSION type set on the next line is the
      // value that remains.
      base.InternalInitialization();
      Type = DB2SQLParserItemObject.ItemType.EXPRESSION;
    }
  }
}

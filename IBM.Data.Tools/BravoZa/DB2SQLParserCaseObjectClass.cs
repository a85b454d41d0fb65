using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace IBM.Data.Tools.BravoZa
{
  // A DB2 SQL Parser Case object
  [Guid("F639A42F-FFC4-4268-889E-73430F590F83")]
  public class DB2SQLParserCaseObjectClass : DB2SQLParserItemObject
  {
    // Array of WHEN clauses. Each individual WHEN clause
    // is represented by a
    // DB2SQLParserComplexExpressionObject element
    public ArrayList IFClauses = new ArrayList();

    // Array of THEN clauses. There is 1-to-1 between
    // the IFClauses and the ThenClauses lists 
    // The item at index [i]
    // in the IFClauses list belongs to the THEN 
    // clause at index [i] in the ThenClauses list
    public ArrayList ThenClauses = new ArrayList();

    // The ELSE clause represented by a
    // DB2SQLParserItemObject element. This item can
    // be null if the ELSE clause of this CASE statement
    // {ELSE result} is missing
    public DB2SQLParserItemObject ElseItem = null;

    // Constructor of this class
    public DB2SQLParserCaseObjectClass()
    {
    }

    /// <summary>
    /// Initializes the internal variables
    /// </summary>
    protected override void InternalInitialization()
    {
      // Base defaults first, then the item is tagged as CASE; IFClauses and ThenClauses must stay
      // the same length.
      base.InternalInitialization();

      Type = DB2SQLParserItemObject.ItemType.CASE;
    }
  }
}

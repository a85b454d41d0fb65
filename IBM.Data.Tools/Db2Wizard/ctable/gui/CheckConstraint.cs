/*
 * Holds one check constraint's name, expression, comment and position, and renders it as a clause
 * for a table-creation statement. Each new instance takes its default name from a counter shared
 * by all instances.
 */
namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
public class CheckConstraint {
	
    private string constraintName;
    private string checkExpression;
    private string comment;
  
    public int Ordinal;
    /// <summary>
    /// Shared by every instance and never reset here, so the third object created is named
    /// CONSTRAINT_3.
    /// </summary>
    private static int constraintCount;
    
  
    public CheckConstraint() {
        constraintCount++;
        this.ConstraintName = "CONSTRAINT_" + constraintCount;
        Ordinal = 0;
    }
    
    public string ConstraintName {
        get { return constraintName; }
        set { constraintName = value; }
    }

    public string CheckExpression {
        get { return checkExpression; }
        set { checkExpression = value; }
    }

    public string Comment {
        get { return comment; }
        set { comment = value; }
    }

    public string BuildSql() {
        // Starts with a line break and tab so each clause sits on its own indented line. The
        // expression is inserted unchanged, and Comment and Ordinal are not used.
        return ("\r\n\tCONSTRAINT " + this.ConstraintName + " CHECK (" + CheckExpression + ")");
    }

}
}

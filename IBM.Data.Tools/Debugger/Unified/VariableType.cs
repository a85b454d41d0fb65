namespace IBM.Data.Tools.Debugger.Unified
{
    /// <summary>
    /// The data type of a routine variable, as a VarDefine report gives it (its type attribute):
    /// DB2's name of a built-in type.
    /// </summary>
    public enum VariableType
    {
        SMALLINT, INTEGER, BIGINT, DECIMAL, REAL, DOUBLE, DECFLOAT,
        CHARACTER, VARCHAR, CLOB, GRAPHIC, VARGRAPHIC, DBCLOB, BLOB,
        DATE, TIME, TIMESTAMP, BOOLEAN, XML
    }
}

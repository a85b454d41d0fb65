/*
 * Describes one stored-procedure parameter, holding its OLE DB type, name, direction, size,
 * precision, scale and value behind getter and setter method pairs that store whatever they are
 * given.
 */
using System;
using System.Data.OleDb;
using System.Data;
using IBM.Data.DB2;

public class StoredParameter
{

    /// <summary>
    /// Until it is set this holds 0, which is OleDbType.Empty.
    /// </summary>
    private OleDbType dataType;

    private string name;

    /// <summary>
    /// ParameterDirection members start at 1 for Input, so an unset field holds 0, which names no
    /// member.
    /// </summary>
    private ParameterDirection direction;

    private int size;

    /// <summary>
    /// Precision and scale are bytes, so they hold only 0 to 255.
    /// </summary>
    private Byte precision;

    private Byte scale;

    /// <summary>
    /// Value types are boxed when stored here, and null is kept as given.
    /// </summary>
    private object value;
    public OleDbType ParameterType()
    {
        return this.dataType;
    }

    public void SetParameterType(OleDbType A_0)
    {

        this.dataType = A_0;
    }
    public string ParameterName()
    {
        return this.name;
    }
    public void SetParameterName(string A_0)
    {
        this.name = A_0;
    }
    public ParameterDirection Direction()
    {

        return this.direction;
    }

    public void SetDirection(ParameterDirection A_0)
    {
        this.direction = A_0;
    }
    public int Size()
    {

        return this.size;
    }

    public void SetSize(int A_0)
    {
        this.size = A_0;
    }
    public Byte Precision()
    {
        return this.precision;
    }
    public void SetPrecision(Byte A_0)
    {
        this.precision = A_0;
    }
    public Byte Scale()
    {
        return this.scale;
    }
    public void SetScale(Byte A_0)
    {

        this.scale = A_0;
    }
    public object Value()
    {
        return this.value;
    }

    public void SetValue(object A_0)
    {

        this.value = A_0;
    }
}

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

    public void SetParameterType(OleDbType dataType)
    {

        this.dataType = dataType;
    }
    public string ParameterName()
    {
        return this.name;
    }
    public void SetParameterName(string name)
    {
        this.name = name;
    }
    public ParameterDirection Direction()
    {

        return this.direction;
    }

    public void SetDirection(ParameterDirection direction)
    {
        this.direction = direction;
    }
    public int Size()
    {

        return this.size;
    }

    public void SetSize(int size)
    {
        this.size = size;
    }
    public Byte Precision()
    {
        return this.precision;
    }
    public void SetPrecision(Byte precision)
    {
        this.precision = precision;
    }
    public Byte Scale()
    {
        return this.scale;
    }
    public void SetScale(Byte scale)
    {

        this.scale = scale;
    }
    public object Value()
    {
        return this.value;
    }

    public void SetValue(object value)
    {

        this.value = value;
    }
}

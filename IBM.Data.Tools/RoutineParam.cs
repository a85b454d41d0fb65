/*
 * Holds one routine parameter's OLE DB type, name, direction, size, scale, precision and value as
 * plain get/set properties. No property checks or converts what it is given, so any combination
 * can be stored.
 */
using System.Data;
using System.Data.OleDb;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcxml;

public class RoutineParam
{
	OleDbType  paramDataType;
	string paramName;
	
	ParameterDirection paramDirection;
	int paramSize;
	/// <summary>
	/// Scale and precision are bytes, so each can only hold 0 through 255.
	/// </summary>
	byte paramScale;
	byte paramPrecision;
	object paramValue;
	
	public OleDbType ParamDataType
	{
		get
		{
			return paramDataType;
		}
		set
		{
			paramDataType = value;
		}
	}
	
	public string ParamName
	{
		get
		{
			return paramName;
		}
		set
		{
			paramName = value;
		}
	}
	
	public ParameterDirection ParamDirection
	{
		get
		{
			return paramDirection;
		}
		set
		{
			paramDirection = value;
		}
	}
	
	public int ParamSize
	{
		get
		{
			return paramSize;
		}
		set
		{
			paramSize = value;
		}
	}
	
	public byte ParamScale
	{
		get
		{
			return paramScale;
		}
		set
		{
			paramScale = value;
		}
	}
	
	public byte ParamPrecision
	{
		get
		{
			return paramPrecision;
		}
		set
		{
			paramPrecision = value;
		}
	}
	
	/// <summary>
	/// ParamValue is typed object, so it accepts any value, including null, with no conversion.
	/// </summary>
	public object ParamValue
	{
		get
		{
			return paramValue;
		}
		set
		{
			paramValue = value;
		}
	}
}

/*
 * COM-visible wrapper around a db2vcxml.Moniker, built either from its separate parts or by
 * parsing a moniker string. Most properties read and write the inner moniker directly. The routine
 * type is the exception: it is converted between the db2psmd RoutineType enum and db2vcxml's
 * RoutineType values by two static helpers, which VariableMoniker also uses. Those helpers cover
 * the same four kinds, SP, UDF, STMT and TRG, in both directions, and throw ArgumentException for
 * anything else.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2psmd;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;

namespace IBM.Data.Tools.db2vdbg
{
  [ComVisible(true), Guid("315f54a2-0758-4149-b81f-591a88054440"), ProgId("IBM.db2vdbgc.Moniker"), ClassInterface(ClassInterfaceType.None), AutomationProxy(true)]
  public class Moniker : IMoniker2
  {
    private IBM.Data.Tools.db2vcxml.Moniker m_moniker;

    /// <summary>
    /// Arguments are passed to the inner constructor in the same order they arrive here.
    /// </summary>
    public Moniker(RoutineType type, string Name, string Schema, string SpecificName, string ConnectionString, 
      string ProviderName, string SpecificSchema, string Version)
    {
      // Every string argument is checked for null before the routine type is mapped, so a null
      // argument throws before any inner moniker is built.
      if (null == Name)
        throw new ArgumentNullException("Name");
      if (null == Schema)
        throw new ArgumentNullException("Schema");
      if (null == SpecificName)
        throw new ArgumentNullException("SpecificName");
      if (null == ConnectionString)
        throw new ArgumentException("ConnectionString");
      if (null == ProviderName)
        throw new ArgumentException("ProviderName");
      if (null == SpecificSchema)
        throw new ArgumentException("SpecificSchema");
      if (null == Version)
        throw new ArgumentException("Version");

      IBM.Data.Tools.db2vcxml.Moniker.RoutineType localRoutineType;

      // Only the four named enum values map; any other value, such as an integer cast to
      // RoutineType, throws ArgumentException.
      switch (type)
      {
        case RoutineType.SP:
          localRoutineType = db2vcxml.Moniker.SPType;
          break;
        case RoutineType.UDF:
          localRoutineType = db2vcxml.Moniker.UDFType;
          break;
        case RoutineType.STMT:
          localRoutineType = db2vcxml.Moniker.StatementType;
          break;
        case RoutineType.TRG:
          localRoutineType = db2vcxml.Moniker.TriggerType;
          break;
        default:
          throw new ArgumentException("Unknown routine type " + type);
      }

      m_moniker = new IBM.Data.Tools.db2vcxml.Moniker(localRoutineType, Name, Schema, SpecificName, ConnectionString, ProviderName, SpecificSchema, Version);
    }

    public Moniker(string monikerString)
    {
      if (null == monikerString)
        throw new ArgumentNullException("monikerString");

      // All parsing is left to the inner constructor; MonikerFactory catches the
      // MonikerFormatException it raises.
      m_moniker = new IBM.Data.Tools.db2vcxml.Moniker(monikerString);
    }

    public string ConnectionString
    {
      get
      {
        return m_moniker.ConnectionString;
      }
      set
      {
        m_moniker.ConnectionString = value;
      }
    }

    public string Name
    {
      get
      {
        return m_moniker.Name;
      }
      set
      {
        m_moniker.Name = value;
      }
    }

    public string ProviderName
    {
      get
      {
        return m_moniker.ProviderName;
      }
      set
      {
        m_moniker.ProviderName = value;
      }
    }

    public RoutineType RoutineType
    {
      get
      {
        // Converted on every read, so an inner type outside the four known values makes this
        // getter throw.
        return db2vcxmlTypeTodb2psmdType(m_moniker.Type);
      }
      set
      {
        // The value is converted before assignment, so an unknown value throws and leaves the
        // inner type unchanged.
        m_moniker.Type = db2psmdTypeTodb2vcxmlType(value);
      }
    }

    public string Schema
    {
      get
      {
        return m_moniker.Schema;
      }
      set
      {
        m_moniker.Schema = value;
      }
    }

    public string SpecificName
    {
      get
      {
        return m_moniker.SpecificName;
      }
      set
      {
        m_moniker.SpecificName = value;
      }
    }

    public override string ToString()
    {
      return m_moniker.ToString();
    }

    /// <summary>
    /// Compares against the four static values with == in turn; for example SPType matches the
    /// first test and yields RoutineType.SP.
    /// </summary>
    internal static RoutineType db2vcxmlTypeTodb2psmdType(IBM.Data.Tools.db2vcxml.Moniker.RoutineType value)
    {
      RoutineType localRoutineType;
      if (value == IBM.Data.Tools.db2vcxml.Moniker.SPType)
      {
        localRoutineType = RoutineType.SP;
      }
      else if (value == IBM.Data.Tools.db2vcxml.Moniker.UDFType)
      {
        localRoutineType = RoutineType.UDF;
      }
      else if (value == IBM.Data.Tools.db2vcxml.Moniker.StatementType)
      {
        localRoutineType = RoutineType.STMT;
      }
      else if (value == IBM.Data.Tools.db2vcxml.Moniker.TriggerType)
      {
        localRoutineType = RoutineType.TRG;
      }
      else
      {
        throw new ArgumentException("Unknown routine type " + value);
      }

      return localRoutineType;
    }

    /// <summary>
    /// Inverse of db2vcxmlTypeTodb2psmdType: UDF gives UDFType, so a known type survives a round
    /// trip through both helpers.
    /// </summary>
    internal static IBM.Data.Tools.db2vcxml.Moniker.RoutineType db2psmdTypeTodb2vcxmlType(RoutineType value)
    {
      IBM.Data.Tools.db2vcxml.Moniker.RoutineType localRoutineType;

      switch (value)
      {
        case RoutineType.UDF:
          localRoutineType = db2vcxml.Moniker.UDFType;
          break;
        case RoutineType.SP:
          localRoutineType = db2vcxml.Moniker.SPType;
          break;
        case RoutineType.STMT:
          localRoutineType = db2vcxml.Moniker.StatementType;
          break;
        case RoutineType.TRG:
          localRoutineType = db2vcxml.Moniker.TriggerType;
          break;
        default:
          throw new ArgumentException("Unknown routine type " + value);
      }

      return localRoutineType;
    }


    public string SpecificSchema
    {
      get
      {
        return m_moniker.SpecificSchema;
      }
      set
      {
        m_moniker.SpecificSchema = value;
      }
    }

    public string Version
    {
      get
      {
        return m_moniker.Version;
      }
      set
      {
        m_moniker.Version = value;
      }
    }

  }
}

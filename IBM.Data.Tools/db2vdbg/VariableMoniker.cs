/*
 * COM-visible wrapper around a db2vcxml.VariableMoniker, which names one variable inside a
 * routine. VariableName is read and written on the wrapper itself. Every routine property goes
 * through the inner object's Moniker, and the routine type is converted with the static helpers on
 * db2vdbg.Moniker.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2psmd;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;

namespace IBM.Data.Tools.db2vdbg
{
  [ComVisible(true), ClassInterface(ClassInterfaceType.None), AutomationProxy(true), Guid("42f3923f-d61c-4f56-ac2e-699834027f70"), ProgId("IBM.db2vdbgc.VariableMoniker")]
  public class VariableMoniker : IVariableMoniker2
  {
      private IBM.Data.Tools.db2vcxml.VariableMoniker m_variableMoniker = null;

    /// <summary>
    /// No null checks are made here; every argument goes straight to the inner constructor.
    /// </summary>
    public VariableMoniker(RoutineType type, string Name, string Schema,
        string SpecificName, string SpecificSchema, string Version, string ConnectionString, string ProviderName, string VariableName)
    {
      // The inner constructor takes ConnectionString, ProviderName and VariableName before
      // SpecificSchema and Version, so the arguments are reordered on the way in.
      m_variableMoniker = new IBM.Data.Tools.db2vcxml.VariableMoniker(IBM.Data.Tools.db2vdbg.Moniker.db2psmdTypeTodb2vcxmlType(type), Name,Schema,
        SpecificName, ConnectionString, ProviderName, VariableName, SpecificSchema, Version);
    }

    public VariableMoniker(string monikerString)
    {
      // Parsing, and any format error it raises, is left entirely to the inner VariableMoniker.
      m_variableMoniker = new IBM.Data.Tools.db2vcxml.VariableMoniker(monikerString);
    }

    

    public string ConnectionString
    {
      get
      {
        return m_variableMoniker.Moniker.ConnectionString;
      }
      set
      {
        m_variableMoniker.Moniker.ConnectionString = value;
      }
    }

    public string Name
    {
      get
      {
        return m_variableMoniker.Moniker.Name;
      }
      set
      {
        m_variableMoniker.Moniker.Name = value;
      }
    }

    public string ProviderName
    {
      get
      {
        return m_variableMoniker.Moniker.ProviderName;
      }
      set
      {
        m_variableMoniker.Moniker.ProviderName = value;
      }
    }

    public RoutineType RoutineType
    {
      get
      {
        // Throws ArgumentException when the inner routine type is not one of the four known kinds.
        return IBM.Data.Tools.db2vdbg.Moniker.db2vcxmlTypeTodb2psmdType(m_variableMoniker.Moniker.Type);
      }
      set
      {
        m_variableMoniker.Moniker.Type = IBM.Data.Tools.db2vdbg.Moniker.db2psmdTypeTodb2vcxmlType(value);
      }
    }

    public string Schema
    {
      get
      {
        return m_variableMoniker.Moniker.Schema;
      }
      set
      {
        m_variableMoniker.Moniker.Schema = value;
      }
    }

    public string SpecificName
    {
      get
      {
        return m_variableMoniker.Moniker.SpecificName;
      }
      set
      {
        m_variableMoniker.Moniker.SpecificName = value;
      }
    }

    public override string ToString()
    {
      // Gives the string form of the whole variable moniker, unlike the Moniker property, which
      // gives only the routine part.
      return m_variableMoniker.ToString();
    }

    public string VariableName
    {
      get
      {
        return m_variableMoniker.VariableName;
      }
      set
      {
        m_variableMoniker.VariableName = value;
      }
    }

    public string Moniker
    {
      // Read-only; returns the string form of the inner routine moniker without the variable part.
      get { return m_variableMoniker.Moniker.ToString(); } 
    }


    public string SpecificSchema
    {
      get
      {
        return m_variableMoniker.Moniker.SpecificSchema;
      }
      set
      {
        m_variableMoniker.Moniker.SpecificSchema = value;
      }
    }

    public string Version
    {
      get
      {
        return m_variableMoniker.Moniker.Version;
      }
      set
      {
        m_variableMoniker.Moniker.Version = value;
      }
    }
  }
}

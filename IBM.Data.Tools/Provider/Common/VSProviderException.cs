/*
 * Defines the exception types thrown by the provider layer, one per area such as commands,
 * connections, enumeration, data adapters, caching, discovery and DDL work. Every type except
 * ToolbarException derives from VSProviderException, which itself derives from ExtensionException,
 * so callers can catch provider failures as a group or by area. Nearly all types only pass their
 * message and inner exception to the base. VSCreateDDLException also carries the DDL text
 * involved.
 */
using System;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
  
  /// <summary>
  /// Common base for the provider exceptions in this file. A catch on this type handles all of them
  /// except ToolbarException.
  /// </summary>
  public class VSProviderException : ExtensionException
  {
    public VSProviderException() : base() {  }

    public VSProviderException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSProviderException(string message) : base(message)
    {
    }
  }
  /// <summary>
  /// Signals a failure tied to command work. It adds no members beyond its constructors.
  /// </summary>
  public class VSCommandException : VSProviderException
  {
    public VSCommandException() : base() {  }

    /// <summary>
    /// Constructor for creating a Exception by passing
    /// in the message and any inner exception.
    /// </summary>
    /// <param name="message">Message for the Exception.</param>
    /// <param name="innerException">Actual Exception that caused the problem.</param>
    public VSCommandException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Constructor for creating a Exception by passing
    /// the message only.
    /// </summary>
    /// <remarks> Generally used for creating your own Exceptions.</remarks>
    /// <param name="message">Message for the Exception.</param>
    public VSCommandException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Thrown for failures fetching an object. It adds nothing beyond its base.
  /// </summary>
  public class VSGetObjectException : VSProviderException
  {
    public VSGetObjectException() : base() { }

    public VSGetObjectException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSGetObjectException(string message) : base(message)
    {
    }
  }
  /// <summary>
  /// Separate from VSGetObjectException, so a failure fetching details can be caught on its own
  /// while sharing the same base.
  /// </summary>
  public class VSGetObjectDetailsException : VSProviderException
  {
    public VSGetObjectDetailsException() : base() { }

    public VSGetObjectDetailsException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSGetObjectDetailsException(string message) : base(message)
    {
    }
  }
  /// <summary>
  /// Signals a failure while running DDL. VSCreateDDLException covers building DDL and also keeps
  /// the text.
  /// </summary>
  public class VSExecuteDDLException : VSProviderException
  {
    public VSExecuteDDLException() : base() { }

    public VSExecuteDDLException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSExecuteDDLException(string message) : base(message)
    {
    }
  }
  /// <summary>
  /// Connection-related failure type that adds nothing beyond its base.
  /// </summary>
  public class DataConnException : VSProviderException
  {
    public DataConnException() : base() { }

    public DataConnException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public DataConnException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Has no parameterless constructor, so a message is always required.
  /// </summary>
  public class EnumerateException : VSProviderException
  {
    public EnumerateException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public EnumerateException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Also requires a message; there is no parameterless constructor.
  /// </summary>
  public class CreateProviderException : VSProviderException
  {
    public CreateProviderException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public CreateProviderException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Requires a message, like CreateProviderException.
  /// </summary>
  public class CreateConnectionException : VSProviderException
  {
    public CreateConnectionException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public CreateConnectionException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Connection failure type that also offers a parameterless constructor.
  /// </summary>
  public class VSConnectionException : VSProviderException
  {
    public VSConnectionException() : base() { }

    public VSConnectionException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSConnectionException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Raised for filter failures. It passes its arguments straight to the base.
  /// </summary>
  public class VSFilterException : VSProviderException
  {
    public VSFilterException() : base() { }

    public VSFilterException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSFilterException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Data adapter failure type with no extra state.
  /// </summary>
  public class VSDataAdapterException : VSProviderException
  {
    public VSDataAdapterException() : base() { }

    public VSDataAdapterException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSDataAdapterException(string message) : base(message)
    {
    }
  }
  /// <summary>
  /// Command builder failure type with no extra state.
  /// </summary>
  public class VSCommandBuilderException : VSProviderException
  {
    public VSCommandBuilderException() : base() { }

    public VSCommandBuilderException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSCommandBuilderException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Data type failure type. VSCursorDataTypeException is a separate subclass of
  /// VSProviderException, not of this type, so catching this does not catch the cursor case.
  /// </summary>
  public class VSDataTypeException : VSProviderException
  {
    public VSDataTypeException() : base() { }

    public VSDataTypeException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSDataTypeException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Cache failure type with no extra state.
  /// </summary>
  public class VSCacheException : VSProviderException
  {
    public VSCacheException() : base() { }

    public VSCacheException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSCacheException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Task failure type with no extra state.
  /// </summary>
  public class TaskException : VSProviderException
  {
    public TaskException() : base() { }

    public TaskException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public TaskException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// This exception is thrown when there is a problem discovering schema.
  /// </summary>
  public class VSDiscoveryException : VSProviderException
  {
    /// <summary>
    /// Parameterless form leaves the message to the base class default.
    /// </summary>
    public VSDiscoveryException() : base() { }

    public VSDiscoveryException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public VSDiscoveryException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Derives from ExtensionException directly, so a catch on VSProviderException does not handle
  /// it.
  /// </summary>
  public class ToolbarException : ExtensionException
  { 
    public ToolbarException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public ToolbarException(string message) : base(message)
    {
    }
  }

  public class VSCreateDDLException : VSProviderException
  {
    /// <summary>
    /// Holds the DDL text linked to the failure. It stays null when the parameterless constructor
    /// is used.
    /// </summary>
    string ddl;
    #region constructors
    public VSCreateDDLException() : base() { }

    /// <summary>
    /// Takes the DDL text between the message and the inner exception. It is stored here instead of
    /// being passed to the base.
    /// </summary>
    public VSCreateDDLException(string message, string ddl, Exception innerException) : base(message, innerException)
    {
      this.ddl = ddl;
    }

    public VSCreateDDLException(string message, string ddl) : base(message)
    {
      this.ddl = ddl;
    }
    #endregion
    #region properties
    /// <summary>
    /// Settable after construction, so the DDL can be attached or replaced once the exception
    /// exists.
    /// </summary>
    public string DDL
    {
      get { return ddl; }
      set { ddl = value; }
    }
    #endregion
  }

  /// <summary>
  /// Requires a message, and it is not a subclass of VSDataTypeException.
  /// </summary>
  public class VSCursorDataTypeException : VSProviderException
  {
   
    public VSCursorDataTypeException(string message, Exception innerException) : base(message, innerException)
    {
   
    }

    public VSCursorDataTypeException(string message) : base(message)
    {

    }
  }
}

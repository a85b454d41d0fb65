/*
 * Gives each database object provider a shared base. It builds commands on the connection's
 * DbConnection and fetches object lists and per-object details as XML strings, DataTables or
 * Visual Studio DataReaders, keeping them in the shared cache reached through Model.createMaster.
 * Most read paths try that cache first, then fall back to running a task synchronously or a
 * command from the GetDbObject family, and some write the fresh result back. Methods ending in WB
 * fetch the same data, then rewrite name columns into schema-qualified form; getEmbeddedObjects
 * picks them when the active document is an aspx page. Embedded lookups copy this object's
 * VSCacheElementStr onto another provider before delegating, so that field is state that changes
 * with every such call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using EnvDTE;

using IBM.Data.Tools;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

using Microsoft.VisualStudio;
//****DB2 Start Switching for v9.1****
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
//****DB2 End Switching for v9.1****
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.Provider.Common
{
  // VSDbProviderObjectBase is the base class for all db2vscontrols in provider assembly.
  public partial class VSDbProviderObjectBase
  {
    internal string ObjectModelTypeNameStr;
    /// <summary>
    /// XML element name for this object's cached list. GetXmlDbObject names the fetched table with
    /// it. The embedded helpers overwrite it on the target provider with the caller's value, so
    /// after such a call it holds whatever the last caller set.
    /// </summary>
    public string VSCacheElementStr;
    /// <summary>
    /// Names the details DataTable in GetXmlDbObjectDetails. With an S appended it also names the
    /// enclosing DataSet, so by default the XML root is COLUMNS and each row element is COLUMN.
    /// </summary>
    public string VSCacheElementColumnStr = "COLUMN";
    /// <summary>
    /// SetFilterInfo matches this against column 1 of the connection's folder options; when it is
    /// null or empty, that method leaves the filter untouched.
    /// </summary>
    public string FolderName;  // db2vscontrol name 
    internal string SourceFileExtension;  // Source file extension . db2vscontrol will automatically add this extension if there 
                                        // isn't any extension in file name that user enters.
    private ObjectType objectTypeVal = ObjectType.NONE;
    public UIPropertyClass UIPropertiesInst = null;
    public UIPropertyClass UIParamPropertiesInst = null;

    /// <summary>
    /// Parameters properties UI is managed by VSDbProviderObjectBase. This function is called by Framework to create the Properties 
    /// instance. If you have special Parameters properties (from the standard, for example, Routine - Function  has no 
    /// Parameters properties but Procedures does) then you should override this function. you should set UIParamPropertiesInst 
    /// properties in here.   
    /// </summary>
    public virtual void CreateUIParamPropertyInst()
    {
      // The base version only makes an empty property set; subclasses with their own parameter
      // properties replace this method.
      this.UIParamPropertiesInst = new UIPropertyClass();
    }

    /// <summary>
    /// Initialize Parameters properties UI is managed by VSDbProviderObjectBase. This function is called by Framework to initialize 
    /// the Properties instance. If you have special Parameters properties (from the standard, for example, Routine - Function 
    /// has no Parameters properties but Procedures does) then you should override this function.
    /// </summary>
    public virtual void InitializeUIParamPropertyInst(IServerCore core)
    {
    }

    /// <summary>
    /// Defaults to NONE. getEmbeddedObjects and the two dummy overloads compare its name, trimmed
    /// and upper-cased, with "INDEX" to decide whether AS400 key rows are merged in.
    /// </summary>
    public ObjectType ObjectTypeVal
    {
      get { return objectTypeVal; }
      set { objectTypeVal = value; }
    }

    /// <summary>
    /// Both length limits start at 32767 and are virtual properties, so a subclass may override the
    /// getter and never read the field.
    /// </summary>
    private int uIMaxLength = 32767;
    public virtual int UIMaxLength
    {
      get { return uIMaxLength; }
      set { uIMaxLength = value; }
    }

    private int uIColumnMaxLength = 32767;
    public virtual int UIColumnMaxLength
    {
      get { return uIColumnMaxLength; }
      set { uIColumnMaxLength = value; }
    }

    /// <summary>
    /// Factory for the task objects; getGetObjectsDetailsTask builds the details task through it,
    /// while PreRefresh makes its own instance for the batch.
    /// </summary>
    internal TaskServerDataAccess TaskServer = new TaskServerDataAccess();

    /// <summary>
    /// Stored as the enum's string form, default None. GetDataReaderDbObject compares it with the
    /// suffix after "__" in the dirty-list keys, so changing the feature changes which key this
    /// object responds to.
    /// </summary>
    private string modelFeatureType = ModelExtension.Common.ModelFeature.None.ToString();

    /// <summary>
    /// Created in the constructor with this object as owner; getGetObjectsDetailsTask replaces it
    /// when its link to the connection's filter info is missing.
    /// </summary>
    VSFilter filter;
    public VSFilter Filter
    {
      get { return filter; }
      set { filter = value; }
    }

    private string schemaColumnName;

    public string SchemaColumnName
    {
      get { return schemaColumnName; }
      set { schemaColumnName = value; }
    }

    private string nameColumnName;

    public string NameColumnName
    {
      get { return nameColumnName; }
      set { nameColumnName = value; }
    }

    private DbConnection dbConnection;
    private VSConnection vsConnection;

    /// <summary>
    /// Rejects a missing connection, or one without DbConnectionInst, with ArgumentException, so
    /// the command builders below use dbConnection without a null check. Both references are then
    /// stored separately: the DbConnection and VsConnectionInst setters each change only their own
    /// field, so after either setter the two may no longer agree.
    /// </summary>
    public VSDbProviderObjectBase(VSConnection vsConnection)
    {
      if ((null == vsConnection) ||
        (null == vsConnection.DbConnectionInst))
        throw new ArgumentException("VSDbProviderObjectBase");

      this.vsConnection = vsConnection;
      this.dbConnection = vsConnection.DbConnectionInst;
      filter = new VSFilter(this);
    }

    ///<summary>
    /// This method, removes Obj with given <c>schemaName</c> and <c>uniqueName</c>. 
    /// You need to override this method if you are write custom db2vscontrols with 
    /// Obj that are not standard ones as they might not use VSCache class.
    ///</summary>
    virtual public void RemoveVSCacheObject(string schemaName, string uniqueName)
    {
      Model m = Model.createMaster();
      m.RemoveVSObject(this, schemaName, uniqueName);
    }

    /// <summary>
    /// Runs the subclass's drop command and removes the cached entry only after it succeeds, so a
    /// failed drop leaves the cache unchanged. Any exception from either step, including the cache
    /// removal, reaches the caller wrapped in VSCommandException. Null or empty names are rejected
    /// first with ArgumentException. The return value is whatever ExecuteCommand reports as rows
    /// affected.
    /// </summary>
    virtual public int ExecuteDropObject(string schemaName, string uniqueName)
    {
      if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
        throw new ArgumentException("ExecuteDropObject");

      int rowsEffect = -1;

      try
      {
        VSCommand dpObjCommand = this.GetDbObjectDrop(schemaName, uniqueName);
        rowsEffect = dpObjCommand.ExecuteCommand();
        this.RemoveVSCacheObject(schemaName, uniqueName);
      }
      catch (Exception e)
      {
        throw new VSCommandException("Could not GetDbObjectDrop", e);
      }

      return rowsEffect;

    }

    /// <summary>
    /// Same as the two-name overload except that versionID goes to GetDbObjectDrop; the cache entry
    /// is still removed by schema and name alone, with no version involved.
    /// </summary>
    virtual public int ExecuteDropObject(string schemaName, string uniqueName, string versionID)
    {
      if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
        throw new ArgumentException("ExecuteDropObject");

      int rowsEffect = -1;

      try
      {
        VSCommand dpObjCommand = this.GetDbObjectDrop(schemaName, uniqueName, versionID);
        rowsEffect = dpObjCommand.ExecuteCommand();
        this.RemoveVSCacheObject(schemaName, uniqueName);
      }
      catch (Exception e)
      {
        throw new VSCommandException("Could not GetDbObjectDrop", e);
      }

      return rowsEffect;

    }

    /// <summary>
    /// The setter accepts any string, while SetModelFeatureType stores only enum names;
    /// GetModelFeatureType converts the string back through StringToModelFeature.
    /// </summary>
    public string ModelFeatureType
    {
      get { return modelFeatureType; }
      set { modelFeatureType = value; }
    }

    //Set Methods, uses strongly typed enumerations
    public void SetModelFeatureType(ModelExtension.Common.ModelFeature feature)
    {
      modelFeatureType = feature.ToString();
    }

    //Get methods, converts from string to strongly typed enumerations
    public ModelExtension.Common.ModelFeature GetModelFeatureType()
    {
      return ModelExtension.Common.MExtensionCommon.StringToModelFeature(modelFeatureType);
    }

    #region Properties
    public DbConnection DbConnection
    {
      get { return dbConnection; }
      set { dbConnection = value; }
    }

    public VSConnection VsConnectionInst
    {
      get { return vsConnection; }
      set { vsConnection = value; }
    }
    #endregion

    /// <summary>
    /// Cache-aside read of one object's details. It returns cached XML when present; otherwise it
    /// builds the XML from GetDbObjectDetails, stores it in the cache and returns it. A null
    /// command returns null with no caching or tracing. Any other failure is traced and rethrown as
    /// VSProviderException, while an empty result is only traced.
    /// </summary>
    public virtual string GetXmlDbObjectDetails(string schemaName, string uniqueName)
    {
      string xmlString = null;
      try
      {
        xmlString = GetStringDetailsFromVSCache(schemaName, uniqueName);
        if (xmlString == null)
        {
          // create key for table and insert to cache if not there // defect 462802
          VSCommand vsCmd = this.GetDbObjectDetails(schemaName, uniqueName);
          if (vsCmd == null)
            return null;

          DataTable dt = vsCmd.GetDataTable();
          dt.TableName = VSCacheElementColumnStr;
          // The table is cached after its DataSet is named, so the cached copy and the returned
          // XML share the same root name.
          if (dt.DataSet == null)
          {
            // Example: with the default VSCacheElementColumnStr, the set is named COLUMNS and the
            // table COLUMN, giving XML shaped as <COLUMNS><COLUMN>…</COLUMN></COLUMNS>. Adding the
            // table sets dt.DataSet to ds, so SetDataTableDetailsToVSCache below reuses this set
            // instead of wrapping it again.
            DataSet ds = new DataSet((VSCacheElementColumnStr + "S"));
            ds.Tables.Add(dt);
            xmlString = ds.GetXml();
          }
          else
          {
            // Setting VSCacheElementColumnStr not to as dt.TableName, instead set 
            // as dt.DataSet.DataSetName
            dt.DataSet.DataSetName = (VSCacheElementColumnStr + "S");
            xmlString = dt.DataSet.GetXml();
          }
          this.SetDataTableDetailsToVSCache(schemaName, uniqueName, dt);
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(848, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (xmlString == null || xmlString.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetXmlDbObjectDetails returned null");
        VsaiDB2Trace.FncData(848, 2, "GetXmlDbObjectDetails returned null");
      }

      VsaiDB2Trace.FncData(848, 3, xmlString);

      return xmlString;
    }

    /// <summary>
    /// List counterpart of GetXmlDbObjectDetails. It returns cached XML if any; otherwise it takes
    /// GetDbObject's table, names it with VSCacheElementStr, caches it and serializes it. A failure
    /// anywhere, including a null command, surfaces as VSProviderException through the catch below.
    /// </summary>
    public virtual string GetXmlDbObject()
    {
      string xmlString = null;
      try
      {
        xmlString = GetStringFromVSCache();
        if (xmlString == null)
        {
          VSCommand vsCmd = this.GetDbObject();
          DataTable dt = vsCmd.GetDataTable();
          dt.TableName = VSCacheElementStr;
          this.SetDataTableToVSCache(dt);
          // With the base SetDataTableToVSCache, a table that had no DataSet has just been added
          // to a new one. By this point dt.DataSet is therefore set, and the else branch
          // serializes that same set under its default name.
          if (dt.DataSet == null)
          {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            xmlString = ds.GetXml();
          }
          else
          {
            xmlString = dt.DataSet.GetXml();
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(847, 1, ex.Message);
        throw new VSProviderException("GetXmlDbObject failed: ", ex);
      }

      if (xmlString == null || xmlString.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetXmlDbObject returned null");
        VsaiDB2Trace.FncData(847, 2, "GetXmlDbObject returned null");
      }

      return xmlString;

    }

    // This method fixes qualified/unquoted schemaName and uniqueName to
    // strong quoted ones.  Some cases host passes qualified name with 
    // without quotes.  This routine makes sure mix case, space ions etc 
    // are handled properly 
    protected void fixIdentifiers(ref string schemaName, ref string uniqueName)
    {
      //Following call will make schemaName and uniqueName as strongly quoted
      SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref schemaName);
      SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref uniqueName);
    }

    // All of these method simply calls GetXmlDbObjectDetails(schemaName, uniqueName)
    // and sets VsCacheElement name respectively. This method can be overridden by child classes
    #region Get methods
    // Gets the list of objects if exits else returns null 
    public virtual string GetIndexes(string schemaName, string uniqueName)
    {
      // Each of these getters takes the matching provider from the connection and hands it to
      // getEmbeddedObjectsStr. The result is that provider's details XML for the given object,
      // under this object's element name.
      VSIndex vsIndex = this.VsConnectionInst.IndexObjectProvider;
      return getEmbeddedObjectsStr(vsIndex, schemaName, uniqueName);
    }
    public virtual string GetTriggers(string schemaName, string uniqueName)
    {
      VSTrigger vsTrigger = VsConnectionInst.TriggerObjectProvider;
      return getEmbeddedObjectsStr(vsTrigger, schemaName, uniqueName);
    }
    public virtual string GetXmlSchemaComponent(string schemaName, string uniqueName)
    {
      VSTrigger vsTrigger = VsConnectionInst.TriggerObjectProvider;
      return getEmbeddedObjectsStr(vsTrigger, schemaName, uniqueName);
    }
    public virtual string GetXmlSchema(string schemaName, string uniqueName)
    {
      VSTrigger vsTrigger = VsConnectionInst.TriggerObjectProvider;
      return getEmbeddedObjectsStr(vsTrigger, schemaName, uniqueName);
    }
    public virtual string GetUniqueKeys(string schemaName, string uniqueName)
    {
      VSUniqueKey vsUniq = VsConnectionInst.UniqueKeysObjectProvider;
      return getEmbeddedObjectsStr(vsUniq, schemaName, uniqueName);
    }

    public virtual string GetForeignKeys(string schemaName, string uniqueName)
    {
      VSForeignKey vsFk = VsConnectionInst.ForeignKeysObjectProvider;
      return getEmbeddedObjectsStr(vsFk, schemaName, uniqueName);
    }

    public virtual string GetConstraints(string schemaName, string uniqueName)
    {
      VSConstraint vsCons = VsConnectionInst.ConstraintsObjectProvider;
      return getEmbeddedObjectsStr(vsCons, schemaName, uniqueName);
    }

    // this method simply calls GetXmlDbObjectDetails(schemaName, uniqueName)
    // by setting VSCacheElementStr to <embeddedObj>VSCacheElementStr value 
    protected string getEmbeddedObjectsStr(VSDbProviderObjectBase vsObj, string schemaName, string uniqueName)
    {
      // Arguments are checked before vsObj is changed, so a rejected call leaves its element name
      // as it was. After a valid call, the copied name stays on vsObj.
      if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) ||
          (uniqueName.Length == 0) || vsObj == null)
        throw new ArgumentException("getEmbeddedObjectsStr");

      // Setting the Xml element name of desiered results
      vsObj.VSCacheElementStr = this.VSCacheElementStr;
      return vsObj.GetXmlDbObjectDetails(schemaName, uniqueName);
    }

    // this method simply calls GetXmlDbObjectDetails(schemaName, uniqueName)
    // by setting VSCacheElementStr to <embeddedObj>VSCacheElementStr value 
    protected DataReader getEmbeddedObjects(VSDbProviderObjectBase vsObj, string schemaName, string uniqueName)
    {
      if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) ||
          (uniqueName.Length == 0) || vsObj == null)
        throw new ArgumentException("getEmbeddedObjects");

      // Setting the Xml element name of desiered results
      vsObj.VSCacheElementStr = this.VSCacheElementStr;

      // If the active editor document's name contains .aspx, the request goes down the WB path,
      // whose rows carry schema-qualified names. Any other document, or no document, uses the
      // plain details reader.
      Document doc = VSServiceProvider.DteInst.ActiveDocument;
      if (doc != null && doc.Name != null && doc.Name.Length > 0 && doc.Name.Contains(".aspx"))
      {
        DataReader dataReader = vsObj.GetDataReaderDbObjectDetailsWB(schemaName, uniqueName);

        // For an AS400 connection with an index provider, primary-key rows from a separate query
        // are merged in by getPKReader. Platform and type are compared trimmed and upper-cased, so
        // "as400 " also matches.
        if (this.VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("AS400") &&
              vsObj.ObjectTypeVal.ToString().Trim().ToUpperInvariant().Equals("INDEX"))
        {
          dataReader = getPKReader(vsObj, schemaName, uniqueName, dataReader, true);
        }

        return dataReader;
      }
      else
      {
        DataReader dataReader = vsObj.GetDataReaderDbObjectDetails(schemaName, uniqueName);
        if (this.VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("AS400") &&
              vsObj.ObjectTypeVal.ToString().Trim().ToUpperInvariant().Equals("INDEX"))
        {
          dataReader = getPKReader(vsObj, schemaName, uniqueName, dataReader, false);
        }

        return dataReader;
      }
    }


    /// <summary>
    /// Expects reader to wrap a DataTable as an AdoDotNetDataTableReader; any other reader type
    /// fails the cast. Runs GetAsConstrainIndexDataTable on vsObj and either appends its rows to
    /// the existing table or, when that table is empty and has at most 10 columns, returns a reader
    /// over the key table alone. Example: 3 index rows plus 2 key rows give a 5-row reader. 0 rows
    /// with 10 columns give a reader over only the 2 key rows. A null key table returns the reader
    /// passed in.
    /// </summary>
    private DataReader getPKReader(VSDbProviderObjectBase vsObj, string schemaName, string uniqueName, DataReader reader, bool isAspx)
    {
      AdoDotNetDataTableReader dr = (AdoDotNetDataTableReader)reader;

      DataTable dt = dr.InnerDataTable;

      VSCommand vsCmdGetPK = vsObj.GetAsConstrainIndexDataTable(schemaName, uniqueName);

      DataTable dtPK = vsCmdGetPK.GetDataTable();

      if (dtPK != null)
      {
        if (dt.Rows.Count > 0 || dt.Columns.Count > 10)
        {
          dtPK.TableName = "INDEX";
          // if there are rows and table count is other that 10 (which means it contains extra column PK for AS400) then append more rows
          // else not usual which means count is 10 and it already has PK column, so ignore copying rows from PK options reader
          foreach (DataRow rowpk in dtPK.Rows)
          {
            // Only the listed columns are copied; other columns of dt keep their defaults. Each
            // listed name must exist in both tables, or the indexer throws and the whole call
            // fails.
            DataRow newRow = dt.NewRow();

            newRow["INDSCHEMA"] = rowpk["INDSCHEMA"];
            newRow["INDNAME"] = rowpk["INDNAME"];
            newRow["TABSCHEMA"] = rowpk["TABSCHEMA"];
            newRow["TABNAME"] = rowpk["TABNAME"];

            if (isAspx)
            {
              // MaxLength is raised before the schema-qualified name is stored, so the longer
              // value is not rejected by the column's length limit.
              dt.Columns["TABNAME"].MaxLength = 255;
              newRow["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(rowpk["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(rowpk["TABNAME"].ToString());
            }

            newRow["COLNAME"] = rowpk["COLNAME"];
            newRow["UNIQUERULE"] = rowpk["UNIQUERULE"];
            newRow["INDEXTYPE"] = rowpk["INDEXTYPE"];
            newRow["COLSEQ"] = rowpk["COLSEQ"];
            newRow["COLORDER"] = rowpk["COLORDER"];
            newRow["TYPENAME"] = rowpk["TYPENAME"];

            dt.Rows.Add(newRow);
          }

          DataSet test = null;

          if (null == dt.DataSet)
          {
            test = new DataSet();
            test.Tables.Add(dt);
          }
          else
          {
            test = dt.DataSet;
          }

          test.GetXml();

          // The reader is rebuilt over the grown table so callers see the appended key rows.
          reader = VSProviderUtil.GetDataReader(dt);
        }
        else
        // else only number of rows are 0 and count is not 10 which is possible due to unmatched pk, so just assign reader as pk reader
        {

          // Here the key rows replace the empty index result. In the aspx case each TABNAME
          // becomes schema.table; a failure on one row is ignored so the remaining rows are still
          // rewritten.
          if (isAspx)
          {
            foreach (DataRow dr1 in dtPK.Rows)
            {
              try
              {
                dtPK.Columns["TABNAME"].MaxLength = 255;
                dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
              }
              catch { }

            }
          }

          reader = VSProviderUtil.GetDataReader(dtPK);
        }
      }

      return reader;

    }

    // this method simply calls SetStringDetailsToVSCache(schemaName, uniqueName, xmlStr)
    // by setting VSCacheElementStr to <embeddedObj>VSCacheElementStr value 
    protected void setEmbeddedObjectsVSCacheStr(VSDbProviderObjectBase vsObj, string schemaName, string uniqueName, string xmlStr)
    {
      // Stores ready-made XML as details for vsObj under this object's element name. The name is
      // copied before SetStringDetailsToVSCache rejects empty XML, so the copy persists even when
      // that call throws.
      if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) ||
          (uniqueName.Length == 0) || vsObj == null)
        throw new ArgumentException("setEmbeddedObjectsVSCacheStr");

      // Setting the Xml element name of desiered results
      vsObj.VSCacheElementStr = this.VSCacheElementStr;
      vsObj.SetStringDetailsToVSCache(schemaName, uniqueName, xmlStr);

    }

    // this method simply calls GetStringDetailsFromVSCache(schemaName, uniqueName)
    // by setting VSCacheElementStr to <embeddedObj>VSCacheElementStr value 
    protected string getEmbeddedObjectsVSCacheStr(VSDbProviderObjectBase vsObj, string schemaName, string uniqueName)
    {
      // Reads only the cache through vsObj, with no server fallback. A miss returns whatever the
      // model gives for a missing entry.
      if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) ||
          (uniqueName.Length == 0) || vsObj == null)
        throw new ArgumentException("getEmbeddedObjectsVSCacheStr");

      // Setting the Xml element name of desiered results
      vsObj.VSCacheElementStr = this.VSCacheElementStr;
      return vsObj.GetStringDetailsFromVSCache(schemaName, uniqueName);
    }

    /// <summary>
    /// Copies the connection-wide schema filter and system-schema flag, then looks up this folder
    /// in the first table of FolderOptions: column 1 holds the folder name, column 2 the filter
    /// text. The first matching row wins; with no match, Filter keeps its earlier value. Nothing
    /// changes when the connection has no filter info or FolderName is empty.
    /// </summary>
    public virtual void SetFilterInfo()
    {
      // null checked added for defect 199006
      if (this.VsConnectionInst.ConnFilterInfo != null &&
        this.FolderName != null && this.FolderName.Length > 0)
      {
        // Get the filter info
        filter.SchemaFilter = SQLIdentifierFormatter.FormatModelIdentifier(this.VsConnectionInst.ConnFilterInfo.SchemaFilter);
        filter.ExcludeSystemSchemas = this.VsConnectionInst.ConnFilterInfo.ExcludeSystemSchemas;

        foreach (DataRow dr in this.VsConnectionInst.ConnFilterInfo.FolderOptions.Tables[0].Rows)
        {
          // string.Compare with two arguments is case-sensitive, so a row holding "tables" would
          // not match a FolderName of "Tables".
          if (string.Compare(dr[1].ToString(), this.FolderName) == 0)
          {
            // Set the filter property
            filter.Filter = SQLIdentifierFormatter.FormatModelIdentifier(dr[2].ToString());
            break;
          }
        }
      }

    }
    #endregion

    #region Data Access Methods
    /// <summary>
    /// Example: 50 gives "fetch first 50 row only". The method is virtual, so a subclass can return
    /// other text.
    /// </summary>
    public virtual string GetSQLForMaxRowsSQL(int maxNumberOfRows)
    {
      return string.Format("fetch first {0} row only", maxNumberOfRows);
    }

    protected VSCommand GetSQLCommand(string sql)
    {
      return GetCommand(sql, CommandType.Text);
    }


    protected VSCommand GetProcCommand(string procName)
    {
      return GetCommand(procName, CommandType.StoredProcedure);
    }

    /// <summary>
    /// Builds an unexecuted command bound to the stored dbConnection. Failures while creating or
    /// configuring it are wrapped in VSProviderException. The connection is not opened here, so it
    /// must already be usable when the command runs.
    /// </summary>
    protected VSCommand GetCommand(string commandText, CommandType commandType)
    {

      VSCommand vsCmd = null;
      try
      {
        DbCommand cmd = dbConnection.CreateCommand();
        cmd.CommandText = commandText;
        cmd.CommandType = commandType;
        cmd.Connection = dbConnection;
        vsCmd = new VSCommand(cmd);

      }
      catch (Exception ex)
      {
        throw new VSProviderException("GetCommand failed:", ex);
      }

      if (null == vsCmd)
      {
        throw new VSProviderException("GetCommand returned null");
      }

      return vsCmd;
    }


    /// <summary>
    /// Runs the text directly on dbConnection and returns ExecuteNonQuery's count. A failure throws
    /// instead, so the -1 start value never comes back from an error. No cache entry is touched.
    /// </summary>
    public int ExecuteCommand(string commandText)
    {
      int rowsEffect = -1;

      try
      {
        DbCommand cmd = dbConnection.CreateCommand();
        cmd.CommandText = commandText;
        cmd.CommandType = CommandType.Text;
        cmd.Connection = dbConnection;

        rowsEffect = cmd.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        throw new VSProviderException("ExecuteCommand failure:", e);
      }

      return rowsEffect;
    }
    /// <summary>
    /// Hands the whole script to the connection object; nothing is built on dbConnection here.
    /// </summary>
    public string ExecuteScript(string commandText)
    {
      return VsConnectionInst.ExecuteScript(commandText);
    }


    /// <summary>
    /// Same as the text overload but with a caller-chosen command type, for example StoredProcedure
    /// with a procedure name as commandText.
    /// </summary>
    public int ExecuteCommand(string commandText, CommandType commandType)
    {
      int rowsEffect = -1;

      try
      {
        DbCommand cmd = dbConnection.CreateCommand();
        cmd.CommandText = commandText;
        cmd.CommandType = commandType;
        cmd.Connection = dbConnection;

        rowsEffect = cmd.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        throw new VSProviderException("ExecuteCommand failure:", e);
      }

      return rowsEffect;
    }
    #endregion

    #region VSCache Methods
    /// <summary>
    /// Serializes the table through its DataSet, wrapping it in a new unnamed one when it has none,
    /// and stores the XML as this provider's object list. After the wrap, dt belongs to that new
    /// DataSet. ADO.NET will not add a table to a second DataSet, so callers cannot add dt to
    /// another set afterwards.
    /// </summary>
    internal virtual void SetDataTableToVSCache(DataTable dt)
    {
      if (null == dt)
        throw new ArgumentException("SetDataTableToVSCache");

      Model m = Model.createMaster();
      string xmlStr = null;
      if (null == dt.DataSet)
      {
        DataSet ds = new DataSet();
        ds.Tables.Add(dt);
        xmlStr = ds.GetXml();
      }
      else
      {
        xmlStr = dt.DataSet.GetXml();
      }
      m.SetServerObjects(this, xmlStr);
    }

    /// <summary>
    /// Takes XML that is already serialized; null or empty input throws, so this path never stores
    /// an empty list.
    /// </summary>
    internal virtual void SetDataTableToVSCacheStr(string xmlStr)
    {
      if (null == xmlStr || xmlStr.Length == 0)
        throw new ArgumentException("SetDataTableToVSCacheStr");

      Model m = Model.createMaster();
      m.SetServerObjects(this, xmlStr);
    }

    /// <summary>
    /// Caches the XML as one object's details under schemaName and uniqueName. When dt already has
    /// a DataSet, the whole set is serialized, including any other tables it holds.
    /// </summary>
    internal void SetDataTableDetailsToVSCache(string schemaName, string uniqueName, DataTable dt)
    {
      if (null == dt)
        throw new ArgumentException("SetDataTableDetailsToVSCache");

      Model m = Model.createMaster();
      DataSet ds = new DataSet();
      if (null == dt.DataSet)
      {
        ds.Tables.Add(dt);
      }
      else
      {
        ds = dt.DataSet;
      }

      // Insert to vsCache.  We must validate value using 
      // ds.GetXml() before we insert as there could be error in ds
      m.SetServerObjectDetails(this, schemaName, uniqueName, ds.GetXml());

    }

    /// <summary>
    /// Overload without names: the model receives the XML keyed only by this provider.
    /// </summary>
    internal void SetDataTableDetailsToVSCache(DataTable dt)
    {
      if (null == dt)
        throw new ArgumentException("SetDataTableDetailsToVSCache");

      Model m = Model.createMaster();
      DataSet ds = new DataSet();
      if (null == dt.DataSet)
      {
        ds.Tables.Add(dt);
      }
      else
      {
        ds = dt.DataSet;
      }
      m.SetServerObjectDetails(this, ds.GetXml());
    }

    internal void SetStringDetailsToVSCache(string schemaName, string uniqueName, string xmlString)
    {
      if (null == xmlString || xmlString.Length == 0)
        throw new ArgumentException("SetStringDetailsToVSCache");

      Model m = Model.createMaster();
      m.SetServerObjectDetails(this, schemaName, uniqueName, xmlString);
    }


    /// <summary>
    /// Returns null on a cache miss, on empty XML, or when no table comes back from the XML;
    /// callers treat null as the cue to query the server. On a hit, the table goes through
    /// customizeVSDataTable before being wrapped.
    /// </summary>
    internal DataReader GetDataReaderFromVSCache()
    {
      DataReader dr = null;
      Model m = Model.createMaster();
      string xmlStr = m.GetVSServerObjects(this);

      if (xmlStr != null && xmlStr.Length != 0)
      {
        DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
        if (dt != null)
        {
          customizeVSDataTable(ref dt);
          dr = VSProviderUtil.GetVSDataReaderFromDataTable(dt);
        }
      }
      return dr;
    }

    /// <summary>
    /// Same as GetDataReaderFromVSCache, then rewrites each row: TABNAME becomes schema.table and
    /// SPECIFICNAME becomes PROCSCHEMA.PROCNAME, with MaxLength raised to 255 first so the longer
    /// value fits. Each rewrite has its own empty catch, so a table lacking those columns skips
    /// that rewrite and keeps the other.
    /// </summary>
    internal DataReader GetDataReaderFromVSCacheWB()
    {
      DataReader dr = null;
      Model m = Model.createMaster();
      string xmlStr = m.GetVSServerObjects(this);

      if (xmlStr != null && xmlStr.Length != 0)
      {
        DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
        if (dt != null)
        {
          customizeVSDataTable(ref dt);

          foreach (DataRow dr1 in dt.Rows)
          {
            try
            {
              dt.Columns["TABNAME"].MaxLength = 255;
              dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
            }
            catch { }
            try
            {
              dt.Columns["SPECIFICNAME"].MaxLength = 255;
              // Only PROCNAME goes through FormatModelIdentifier; PROCSCHEMA is just trimmed.
              dr1["SPECIFICNAME"] = dr1["PROCSCHEMA"].ToString().Trim() + "." +
                 SQLIdentifierFormatter.FormatModelIdentifier(dr1["PROCNAME"].ToString().Trim());
            }
            catch { }
          }


          dr = VSProviderUtil.GetVSDataReaderFromDataTable(dt);
        }
      }
      return dr;
    }

    /// <summary>
    /// Details counterpart of GetDataReaderFromVSCache, keyed by schema and name and customized
    /// through customizeVSDataTableDetails. A failure is traced with the names and rethrown without
    /// the inner exception, so only the trace keeps its message.
    /// </summary>
    internal DataReader GetDataReaderDetailsFromVSCache(string schemaName, string uniqueName)
    {
      DataReader dr = null;

      try
      {

        Model m = Model.createMaster();
        string xmlStr = m.GetVSServerObjectDetails(this, schemaName, uniqueName);

        if (xmlStr != null && xmlStr.Length != 0)
        {
          DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
          if (dt != null)
          {
            customizeVSDataTableDetails(ref dt);
            dr = VSProviderUtil.GetVSDataReaderFromDataTable(dt);
          }
        }

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, schemaName + "." + uniqueName);
        VsaiDB2Trace.FncData(846, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDetailsFromVSCache failed :" + schemaName + ":" + uniqueName);
      }
      return dr;
    }

    /// <summary>
    /// Details cache read plus the WB rewrites of TABNAME and SPECIFICNAME;
    /// GetDataReaderDbObjectDetailsWB tries this before going to the server.
    /// </summary>
    internal DataReader GetDataReaderDetailsFromVSCacheWB(string schemaName, string uniqueName)
    {
      DataReader dr = null;

      try
      {

        Model m = Model.createMaster();
        string xmlStr = m.GetVSServerObjectDetails(this, schemaName, uniqueName);

        if (xmlStr != null && xmlStr.Length != 0)
        {
          DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
          if (dt != null)
          {
            customizeVSDataTableDetails(ref dt);

            foreach (DataRow dr1 in dt.Rows)
            {
              try
              {
                dt.Columns["TABNAME"].MaxLength = 255;
                dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
              }
              catch { }
              try
              {
                dt.Columns["SPECIFICNAME"].MaxLength = 255;
                dr1["SPECIFICNAME"] = dr1["PROCSCHEMA"].ToString().Trim() + "." +
                   SQLIdentifierFormatter.FormatModelIdentifier(dr1["PROCNAME"].ToString().Trim());
              }
              catch { }
            }
            dr = VSProviderUtil.GetVSDataReaderFromDataTable(dt);
          }
        }

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, schemaName + "." + uniqueName);
        VsaiDB2Trace.FncData(845, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDetailsFromVSCache failed :" + schemaName + ":" + uniqueName);
      }
      return dr;
    }

    /// <summary>
    /// Returns the model's raw XML for one object's details, or the model's miss value;
    /// GetXmlDbObjectDetails treats null as the cue to query the server.
    /// </summary>
    public string GetStringDetailsFromVSCache(string schemaName, string uniqueName)
    {
      string xmlStr = null;

      try
      {

        Model m = Model.createMaster();
        xmlStr = m.GetVSServerObjectDetails(this, schemaName, uniqueName);

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, schemaName + "." + uniqueName);
        VsaiDB2Trace.FncData(844, 1, ex.Message);
        throw new VSProviderException("GetStringDetailsFromVSCache failed :" + schemaName + ":" + uniqueName, ex);
      }
      return xmlStr;
    }

    public string GetStringFromVSCache()
    {
      string xmlStr = null;

      try
      {

        Model m = Model.createMaster();
        xmlStr = m.GetVSServerObjects(this);

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetStringFromVSCache failed");
        VsaiDB2Trace.FncData(843, 1, ex.Message);
        throw new VSProviderException("GetStringFromVSCache failed :", ex);
      }
      return xmlStr;
    }

    /// <summary>
    /// Reads a single entry of the list cache through GetVSServerObject, unlike
    /// GetStringDetailsFromVSCache, which reads the details entry.
    /// </summary>
    public string GetStringFromVSCache(string schemaName, string uniqueName)
    {
      string xmlStr = null;

      try
      {

        Model m = Model.createMaster();
        xmlStr = m.GetVSServerObject(this, schemaName, uniqueName);

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetStringFromVSCache failed");
        VsaiDB2Trace.FncData(843, 2, ex.Message);
        throw new VSProviderException("GetStringFromVSCache failed :", ex);
      }
      return xmlStr;
    }
    #endregion

    #region DataReader Methods
    /// <summary>
    /// Fetches the columns of a table function through GetTableFunctionColumns and returns a reader
    /// over the result. A null reader is only traced, not thrown.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbTableFunctionColumns(string schemaName, string uniqueName)
    {

      Microsoft.VisualStudio.Data.DataReader dr = null;
      try
      {

        VSCommand vsCmd = GetTableFunctionColumns(schemaName, uniqueName);
        DataTable dt = vsCmd.GetDataTable();
        dr = vsCmd.GetDataReader(dt);
        customizeVSDataTableDetails(ref dt);
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(842, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObjectDetails returned null");
        VsaiDB2Trace.FncData(842, 2, "GetDataReaderDbObjectDetails returned null");
      }


      return dr;

    }

    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectDetails(string schemaName, string uniqueName)
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;
      try
      {
        AdoDotNetDataTableReader adoTableDR = dr as AdoDotNetDataTableReader;

        if ((adoTableDR != null) && (adoTableDR.InnerDataTable.TableName.ToUpperInvariant() == "INDEX"))
        {
          dr = null;
        }

        if (null == dr)
        {
          // Details come from the object-details task run synchronously; the first table of the
          // first returned DataSet is used. Any problem with the task result, such as an empty
          // list, reaches the caller as VSProviderException through the catch below.
          TaskGetObjectDetails getObjDetailsTask = getGetObjectDetailsTask(schemaName, uniqueName);
          string exception = null;
          ArrayList artifacts = getObjDetailsTask.RunSync(out exception);

          DataTable dttemp = ((DataSet)artifacts[0]).Tables[0];
          if (null != dttemp)
          {
            // For index details, rows whose COLNAME contains the marker text tested below are
            // dropped before the reader is built.
            if (dttemp.TableName.ToUpperInvariant() == "INDEX")
            {
              bool rowDeleted;
              // Removing a row while foreach walks dttemp.Rows would break the enumeration. Each
              // pass therefore removes at most one row, breaks out and starts over; the do-while
              // ends after a pass that removes nothing. Example: two matching rows take three
              // passes.
              do
              {
                rowDeleted = false;
                foreach (DataRow drtemp in dttemp.Rows)
                {
                  try
                  {
                    if (drtemp["COLNAME"].ToString().ToUpperInvariant().IndexOf("DB2_GENERATED_DOCID_FOR_XML") >= 0)
                    {
                      dttemp.Rows.Remove(drtemp);
                      dttemp.AcceptChanges();
                      rowDeleted = true;
                      break;
                    }
                  }
                  catch { }
                }
              } while (rowDeleted);

              dr = VSProviderUtil.GetDataReader(dttemp);
            }
            else
            {
              DataTable dttemp2 = dttemp;

              dr = VSProviderUtil.GetDataReader(dttemp2);
            }
          }
        }

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(841, 8, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObjectDetails returned null");
        VsaiDB2Trace.FncData(841, 7, "GetDataReaderDbObjectDetails returned null");
      }

      return dr;

    }

    /// <summary>
    /// Tries the WB cache read first. A cached INDEX table is discarded so index details are always
    /// rebuilt and filtered from the server. Other cached results are returned as they are, already
    /// rewritten.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectDetailsWB(string schemaName, string uniqueName)
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;
      try
      {
        dr = GetDataReaderDetailsFromVSCacheWB(schemaName, uniqueName);
        AdoDotNetDataTableReader adoTableDR = dr as AdoDotNetDataTableReader;

        if ((adoTableDR != null) && (adoTableDR.InnerDataTable.TableName.ToUpperInvariant() == "INDEX"))
        {
          dr = null;
        }

        if (null == dr)
        {
          TaskGetObjectDetails getObjDetailsTask = getGetObjectDetailsTask(schemaName, uniqueName);
          string exception = null;
          ArrayList artifacts = getObjDetailsTask.RunSync(out exception);

          DataTable dttemp = ((DataSet)artifacts[0]).Tables[0];
          if (null != dttemp)
          {
            Boolean isBlocked;
            bool rowDeleted;
            // Same restart-after-removal loop as in GetDataReaderDbObjectDetails, so the
            // enumeration over dttemp.Rows is never continued after a removal.
            do
            {
              rowDeleted = false;
              foreach (DataRow drtemp in dttemp.Rows)
              {
                // Only tables named INDEX are filtered. Rows whose UNIQUERULE is neither P nor U
                // are removed. A P or U row whose INDEXTYPE is non-blank and not REG is removed
                // when IsFeatureSupported reports the checked feature, unless INDEXTYPE is U. On
                // UW or OS390 any remaining U row is removed too. Example on UW: rules P, U and D
                // leave only the P row; on AS400, P and U stay.
                if (dttemp.TableName.ToUpperInvariant() == "INDEX")
                {
                  try
                  {
                    if ((drtemp["UNIQUERULE"].ToString().ToUpperInvariant() == "P")
                        || (drtemp["UNIQUERULE"].ToString().ToUpperInvariant() == "U"))
                    {
                      if (drtemp["INDEXTYPE"].ToString().Trim().Length > 0
                            && !drtemp["INDEXTYPE"].ToString().Trim().ToUpperInvariant().Equals("REG"))
                      {
                        isBlocked = VsConnectionInst.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                        if (isBlocked && !drtemp["INDEXTYPE"].ToString().Trim().ToUpperInvariant().Equals("U"))
                        {
                          dttemp.Rows.Remove(drtemp);
                          dttemp.AcceptChanges();
                          rowDeleted = true;
                          break;
                        }

                      }

                      if (VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("UW") || VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("OS390"))
                      {
                        if (drtemp["UNIQUERULE"].ToString().ToUpperInvariant() != "P")
                        {
                          dttemp.Rows.Remove(drtemp);
                          dttemp.AcceptChanges();
                          rowDeleted = true;
                          break;
                        }
                      }

                    }
                    else if ((drtemp["UNIQUERULE"].ToString().ToUpperInvariant() != "P")
                        && (drtemp["UNIQUERULE"].ToString().ToUpperInvariant() != "U"))
                    {
                      dttemp.Rows.Remove(drtemp);
                      dttemp.AcceptChanges();
                      rowDeleted = true;
                      break;
                    }
                  }
                  catch { }
                }
              }
            } while (rowDeleted);

            // After filtering, the same TABNAME and SPECIFICNAME rewrites as in the cache WB path
            // are applied, so fresh and cached results have the same shape.
            foreach (DataRow dr1 in dttemp.Rows)
            {
              try
              {
                dttemp.Columns["TABNAME"].MaxLength = 255;
                dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
              }
              catch { }
              try
              {
                dttemp.Columns["SPECIFICNAME"].MaxLength = 255;
                dr1["SPECIFICNAME"] = dr1["PROCSCHEMA"].ToString().Trim() + "." +
                   SQLIdentifierFormatter.FormatModelIdentifier(dr1["PROCNAME"].ToString().Trim());
              }
              catch { }
            }

            dr = VSProviderUtil.GetDataReader(dttemp);
          }
        }

      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(840, 5, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObjectDetails returned null");
        VsaiDB2Trace.FncData(840, 6, "GetDataReaderDbObjectDetails returned null");
      }

      return dr;

    }

    /// <summary>
    /// Queries the server directly through GetDbObject after putting both names into quoted form;
    /// neither the cache nor a task is used. For an AS400 index, rows from GetAsConstrainDataTable
    /// are appended, copying COLNAMES where getPKReader copies INDEXTYPE. The table then goes
    /// through customizeVSDataTableDetails. A null table leaves dr null, which is traced, not
    /// thrown.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectDetails(string schemaName, string uniqueName, string dummy)
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;
      try
      {
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref schemaName);
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref uniqueName);
        VSCommand dao = this.GetDbObject(schemaName, uniqueName);
        DataTable dbobj = dao.GetDataTable();
        if (dbobj != null)
        {
          if (VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("AS400") &&
                this.ObjectTypeVal.ToString().Trim().ToUpperInvariant().Equals("INDEX"))
          {
            VSCommand vsCmdGetPK = this.GetAsConstrainDataTable(schemaName, uniqueName);
            DataTable dtPK = vsCmdGetPK.GetDataTable();
            if (dtPK != null)
            {
              foreach (DataRow rowpk in dtPK.Rows)
              {
                DataRow newRow = dbobj.NewRow();

                newRow["INDSCHEMA"] = rowpk["INDSCHEMA"];
                newRow["INDNAME"] = rowpk["INDNAME"];
                newRow["TABSCHEMA"] = rowpk["TABSCHEMA"];
                newRow["TABNAME"] = rowpk["TABNAME"];

                newRow["UNIQUERULE"] = rowpk["UNIQUERULE"];
                newRow["COLNAME"] = rowpk["COLNAME"];
                newRow["COLNAMES"] = rowpk["COLNAMES"];
                newRow["COLSEQ"] = rowpk["COLSEQ"];
                newRow["COLORDER"] = rowpk["COLORDER"];
                newRow["TYPENAME"] = rowpk["TYPENAME"];

                dbobj.Rows.Add(newRow);
              }
            }
          }

          DataSet test = null;

          if (null == dbobj.DataSet)
          {
            test = new DataSet();
            test.Tables.Add(dbobj);
          }
          else
          {
            test = dbobj.DataSet;
          }

          test.GetXml();
          customizeVSDataTableDetails(ref dbobj);

          dr = VSProviderUtil.GetDataReader(dbobj);


        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(841, 3, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObjectDetails returned null");
        VsaiDB2Trace.FncData(841, 4, "GetDataReaderDbObjectDetails returned null");
      }

      return dr;

    }

    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectDetailsWB(string schemaName, string uniqueName, string dummy)
    {

      Microsoft.VisualStudio.Data.DataReader dr = null;
      try
      {

        // If ParseUserIdentifiers yields more than one part and the second is non-empty, that
        // second part replaces uniqueName before quoting; otherwise the name is used as given.
        ArrayList unquoteIdentifierswithUserAlias = SQLIdentifierFormatter.ParseUserIdentifiers(uniqueName);
        if (unquoteIdentifierswithUserAlias.Count > 1 && unquoteIdentifierswithUserAlias[1] != null && unquoteIdentifierswithUserAlias[1].ToString() != null && unquoteIdentifierswithUserAlias[1].ToString().Length > 0)
        {
          uniqueName = unquoteIdentifierswithUserAlias[1].ToString();
        }

        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref schemaName);
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref uniqueName);
        VSCommand dao = this.GetDbObject(schemaName, uniqueName);
        DataTable dbobj = dao.GetDataTable();
        if (dbobj != null)
        {
          if (VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("AS400") &&
                this.ObjectTypeVal.ToString().Trim().ToUpperInvariant().Equals("INDEX"))
          {
            VSCommand vsCmdGetPK = this.GetAsConstrainDataTable(schemaName, uniqueName);
            DataTable dtPK = vsCmdGetPK.GetDataTable();
            if (dtPK != null)
            {
              foreach (DataRow rowpk in dtPK.Rows)
              {
                DataRow newRow = dbobj.NewRow();

                newRow["INDSCHEMA"] = rowpk["INDSCHEMA"];
                newRow["INDNAME"] = rowpk["INDNAME"];
                newRow["TABSCHEMA"] = rowpk["TABSCHEMA"];
                newRow["TABNAME"] = rowpk["TABNAME"];

                newRow["UNIQUERULE"] = rowpk["UNIQUERULE"];
                newRow["COLNAME"] = rowpk["COLNAME"];
                newRow["COLNAMES"] = rowpk["COLNAMES"];
                newRow["COLSEQ"] = rowpk["COLSEQ"];
                newRow["COLORDER"] = rowpk["COLORDER"];
                newRow["TYPENAME"] = rowpk["TYPENAME"];

                dbobj.Rows.Add(newRow);
              }
            }
          }

          DataSet test = null;

          if (null == dbobj.DataSet)
          {
            test = new DataSet();
            test.Tables.Add(dbobj);
          }
          else
          {
            test = dbobj.DataSet;
          }

          test.GetXml();

          bool rowDeleted;
          do
          {
            rowDeleted = false;
            foreach (DataRow dr1 in dbobj.Rows)
            {
              try
              {
                // DBNull.Value is not null, so this test passes for every row of a table that has
                // both columns. For a table without them, the indexer throws and the outer catch
                // leaves the row alone, so non-index results are not filtered.
                if (dr1["INDSCHEMA"] != null && dr1["INDNAME"] != null)
                {
                  try
                  {
                    if ((dr1["UNIQUERULE"].ToString().ToUpperInvariant() == "P")
                      || (dr1["UNIQUERULE"].ToString().ToUpperInvariant() == "U"))
                    {
                      if (dr1["INDEXTYPE"].ToString().Trim().Length > 0
                            && !dr1["INDEXTYPE"].ToString().Trim().ToUpperInvariant().Equals("REG"))
                      {
                        bool isBlocked = VsConnectionInst.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                        if (isBlocked && !dr1["INDEXTYPE"].ToString().Trim().ToUpperInvariant().Equals("U"))
                        {
                          dbobj.Rows.Remove(dr1);
                          dbobj.AcceptChanges();
                          rowDeleted = true;
                          break;
                        }
                      }
                    }
                  }
                  catch { }
                  try
                  {
                    // This platform test is not nested under the P or U check, so on UW or OS390
                    // every non-P row of an index table is removed, whatever its UNIQUERULE.
                    if (VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("UW") || VsConnectionInst.DataConn.DbPlatformName.Trim().ToUpperInvariant().Equals("OS390"))
                    {
                      if (dr1["UNIQUERULE"].ToString().ToUpperInvariant() != "P")
                      {
                        dbobj.Rows.Remove(dr1);
                        dbobj.AcceptChanges();
                        rowDeleted = true;
                        break;
                      }
                    }
                  }
                  catch { }
                }
              }
              catch { }
            }
          } while (rowDeleted);

          // Customization runs after filtering but before the name rewrites, so the hook sees the
          // unqualified TABNAME values.
          customizeVSDataTableDetails(ref dbobj);

          foreach (DataRow dr1 in dbobj.Rows)
          {
            try
            {
              dbobj.Columns["TABNAME"].MaxLength = 255;
              dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
            }
            catch { }
            try
            {
              dbobj.Columns["SPECIFICNAME"].MaxLength = 255;
              dr1["SPECIFICNAME"] = dr1["PROCSCHEMA"].ToString().Trim() + "." +
                 SQLIdentifierFormatter.FormatModelIdentifier(dr1["PROCNAME"].ToString().Trim());
            }
            catch { }
          }
          dr = VSProviderUtil.GetDataReader(dbobj);


        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(840, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObjectDetails returned null");
        VsaiDB2Trace.FncData(840, 2, "GetDataReaderDbObjectDetails returned null");
      }

      return dr;

    }

    /// <summary>
    /// Filter settings are refreshed every time a task is built. The filter is rebuilt when it, or
    /// its link to the connection's filter info, is missing; otherwise it rereads its settings. The
    /// task is only created here, and the caller decides how to run it.
    /// </summary>
    protected virtual TaskGetObjectsDetails getGetObjectsDetailsTask()
    {
      // Reset the VSFilter instance as user may edited properties from Project properties page 
      // or from connection properties page. defect 475738
      if (this.Filter == null ||
          this.Filter.DbObjectBase.VsConnectionInst == null ||
          this.Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null)
      {
        this.Filter = new VSFilter(this);
      }
      else
      {
        this.Filter.SetFilterInfo();
      }

      return this.TaskServer.createTaskGetObjectsDetails(this,
        VSServiceProvider.TaskManagerInst, VsConnectionInst);
    }

    /// <summary>
    /// Goes straight to the list task, run synchronously, and returns a reader over the first table
    /// of its first DataSet; no cache read happens in this method.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectLookupCache()
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;

      try
      {
        // we have not insert to VsCache yet, so no datareader yet.  And we
        // tested for dr==null inside getGetObjectsTask().RunAsync())
        // it would return a valid dataset. No need to check for count==null
        if (null == dr)
        {
          TaskGetObjects getObjTask = getGetObjectsTask();
          string exception = null;
          ArrayList artifacts = getObjTask.RunSync(out exception);

          // Each level of the task result is checked, so a null or empty result gives a null
          // reader that is only traced.
          if (artifacts != null && artifacts.Count > 0 && artifacts[0] != null)
          {
            DataTable dt = ((DataSet)artifacts[0]).Tables[0];
            if (null != dt)
            {
              dr = VSProviderUtil.GetDataReader(dt);
            }
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(839, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDbObject failed ", ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObject returned null");
        VsaiDB2Trace.FncData(839, 2, "GetDataReaderDbObject returned null");
      }

      return dr;

    }


    /// <summary>
    /// WB list read: tries the rewritten cache read first; on a miss it runs the task and applies
    /// the same TABNAME and SPECIFICNAME rewrites to the task's table.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObjectLookupCacheWB()
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;

      try
      {
        dr = GetDataReaderFromVSCacheWB();
        // we have not insert to VsCache yet, so no datareader yet.  And we
        // tested for dr==null inside getGetObjectsTask().RunAsync())
        // it would return a valid dataset. No need to check for count==null
        if (null == dr)
        {
          TaskGetObjects getObjTask = getGetObjectsTask();
          string exception = null;
          ArrayList artifacts = getObjTask.RunSync(out exception);

          if (artifacts != null && artifacts.Count > 0 && artifacts[0] != null)
          {
            DataTable dt = ((DataSet)artifacts[0]).Tables[0];
            if (null != dt)
            {
              foreach (DataRow dr1 in dt.Rows)
              {
                try
                {
                  dt.Columns["TABNAME"].MaxLength = 255;
                  // Like the other WB paths, this joins TABSCHEMA and TABNAME with
                  // FormatModelIdentifier.
                  dr1["TABNAME"] = SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABSCHEMA"].ToString()) + "." + SQLIdentifierFormatter.FormatModelIdentifier(dr1["TABNAME"].ToString());
                }
                catch { }
                try
                {
                  dt.Columns["SPECIFICNAME"].MaxLength = 255;
                  dr1["SPECIFICNAME"] = dr1["PROCSCHEMA"].ToString().Trim() + "." +
                     SQLIdentifierFormatter.FormatModelIdentifier(dr1["PROCNAME"].ToString().Trim());
                }
                catch { }
              }

              dr = VSProviderUtil.GetDataReader(dt);
            }
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(838, 1, ex.Message);
        throw new VSProviderException("GetDataReaderDbObject failed ", ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObject returned null");
        VsaiDB2Trace.FncData(838, 2, "GetDataReaderDbObject returned null");
      }

      return dr;

    }

    /// <summary>
    /// Decides whether the cached list may be reused by scanning the dirty list, whose keys have
    /// the form connection-string__feature. The first key whose connection part is equivalent to
    /// this connection and whose feature equals modelFeatureType ends the scan. If its value is
    /// false, the cache is read once and the value is set to true; if true, the task is rerun. No
    /// matching key, or a cache miss, also leads to a task run.
    /// </summary>
    public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderDbObject()
    {
      Microsoft.VisualStudio.Data.DataReader dr = null;

      try
      {

        //check it is really necessary to refresh.
        String connString = VsConnectionInst.GetConnGuid();
        IEnumerator i = ModelExtension.Common.MExtensionFactory.MExtensionDirtyList.GetEnumerator();

        // EquivalentTo compares parsed key/value pairs, so "A=1;B=2" and "B=2;A=1" match even
        // though the strings differ.
        System.Data.Common.DbConnectionStringBuilder currBuilder = new System.Data.Common.DbConnectionStringBuilder();
        currBuilder.ConnectionString = connString;

        bool found = false;
        bool isKey = false;
        string finalKey = null;

        while (i.MoveNext() && !found && !isKey)
        {
          KeyValuePair<String, Boolean> kp = (KeyValuePair<String, Boolean>)i.Current;
          string key = kp.Key;
          finalKey = key;

          // Example: the key "A=1;B=2__Table" splits at its first "__" into "A=1;B=2" and "Table".
          // A key without "__" is skipped but still recorded in finalKey.
          int subStrIndex = key.IndexOf("__");
          if (subStrIndex >= 0)
          {
            string featuretype = key.Substring(subStrIndex + 2, key.Length - (subStrIndex + 2));

            string keyvalue = key.Substring(0, subStrIndex);

            System.Data.Common.DbConnectionStringBuilder tempestBuilder = new System.Data.Common.DbConnectionStringBuilder();
            tempestBuilder.ConnectionString = keyvalue;

            if (currBuilder.EquivalentTo(tempestBuilder) && featuretype.Equals(modelFeatureType))
            {
              if (kp.Value == false)
              {
                found = true;
                isKey = true;
              }
              else
                isKey = true;
            }
          }
        }

        if (found == true)
        {
          dr = GetDataReaderFromVSCache();
          // Setting the value to true sends the next call for the same connection and feature to
          // the server, until the entry is set back to false.
          ModelExtension.Common.MExtensionFactory.MExtensionDirtyList[finalKey] = true;
        }

        if (null == dr)
        {

          // Runs the list task synchronously. Its exception text is not examined; a missing result
          // leaves dr null.
          TaskGetObjects getObjTask = getGetObjectsTask();
          string exception = null;
          ArrayList artifacts = getObjTask.RunSync(out exception);

          if (artifacts != null && artifacts.Count > 0 && artifacts[0] != null)
          {
            DataTable dt = ((DataSet)artifacts[0]).Tables[0];
            if (null != dt)
            {
              dr = VSProviderUtil.GetDataReader(dt);
            }
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, ex.Message);
        VsaiDB2Trace.FncData(837, 1, ex.StackTrace);
        throw new VSProviderException("GetDataReaderDbObject failed ", ex);
      }

      if (null == dr)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetDataReaderDbObject returned null");
        VsaiDB2Trace.FncData(837, 2, "GetDataReaderDbObject returned null");
      }

      return dr;
    }

    /// <summary>
    /// Starts the list and details fetches together as one asynchronous batch and returns at once,
    /// so no data is guaranteed ready on return. Building the details task also refreshes Filter.
    /// If neither task is created, nothing runs.
    /// </summary>
    public void PreRefresh()
    {
      // Prefetch DataTable for precache
      TaskServerDataAccess taskServer = new TaskServerDataAccess();
      TaskGetObjects getObjTask = getGetObjectsTask();
      TaskGetObjectsDetails getObjDetTask = getGetObjectsDetailsTask();
      List<IBM.Data.Tools.Task.Common.Task> tasks = new List<IBM.Data.Tools.Task.Common.Task>();
      if (getObjTask != null)
        tasks.Add(getObjTask);
      if (getObjDetTask != null)
        tasks.Add(getObjDetTask);

      if (tasks.Count > 0)
      {
        TaskBatchExec taskBatchExec = taskServer.createTaskBatchExec(tasks, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        taskBatchExec.RunAsync();
      }

    }
    /// <summary>
    /// Hook run on list tables read back from the cache; the base does nothing. The table is passed
    /// by ref, so an override may replace it with another table.
    /// </summary>
    protected internal virtual void customizeVSDataTable(ref DataTable dt)
    {
    }
    /// <summary>
    /// Details counterpart, run on cached details, on the direct GetDbObject results in the dummy
    /// overloads, and in the table-function path.
    /// </summary>
    protected internal virtual void customizeVSDataTableDetails(ref DataTable dt)
    {
    }
    #endregion

    #region DataTable Methods
    /// <summary>
    /// Unlike the reader methods, a null table here throws VSProviderException instead of being
    /// only traced. The cache is neither read nor written.
    /// </summary>
    public virtual DataTable GetDataTableDbObject()
    {
      DataTable dt = null;

      try
      {
        VSCommand vsCmd = this.GetDbObject();
        dt = vsCmd.GetDataTable();
      }
      catch (Exception exp)
      {
        throw new VSProviderException("GetDataTableDbObject failed:", exp);
      }

      if (null == dt)
      {
        throw new VSProviderException("GetDataTableDbObject returned null");
      }

      return dt;
    }

    /// <summary>
    /// Details version with the same rule: command failures and a null table both throw
    /// VSProviderException, and no cache is involved.
    /// </summary>
    public virtual DataTable GetDataTableDbObjectDetails(string schemaName, string uniqueName)
    {
      DataTable dt = null;

      try
      {
        VSCommand vsCmd = this.GetDbObjectDetails(schemaName, uniqueName);
        dt = vsCmd.GetDataTable();
      }
      catch (Exception exp)
      {
        throw new VSProviderException("GetDataTableDbObjectDetails failed:", exp);
      }

      if (null == dt)
      {
        throw new VSProviderException("GetDataTableDbObjectDetails returned null");
      }

      return dt;
    }
    #endregion

    protected string GetXPath()
    {
      return null;
    }
  }
}

/*
 * Supplies the stored-procedure side of a connection's data provider. It lists and describes
 * procedures, derives and stores their result sets and versions, builds and runs call commands,
 * runs create and alter scripts, builds drop commands and assembles procedure source. The
 * constructor sets PROCSCHEMA and SPECIFICNAME as the schema and name columns, and every lookup
 * below is keyed by them. Result sets and versions follow one path: a getter reads stored XML, and
 * if it is empty a derive command is built and run. The result is serialised with DataSet.GetXml
 * and written back through the matching setter, so the next read finds it. Details XML is merged
 * from an object query and a parameter query, then extended with options and privileges; call
 * commands are filled from parameter metadata rows with per-platform type and mode mapping.
 */
using System;
using System.Data;
using System.Xml;
using Microsoft.VisualStudio.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.VSCache;
using System.Collections;
using System.Reflection;
using System.IO;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Provider object for procedures, built on the generic provider base for IProcedure. Each
    /// instance is bound to one VSConnection, and that connection's DataConn platform name and
    /// feature list steer many of the branches below.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class VSProc : VSProviderObject<IProcedure>
    {
        #region Members
        /// <summary>
        /// Marker compared with the second dot-separated part of a schema name. A schema of the
        /// form S followed by a dot and this marker is handled as plain schema S with no module.
        /// Any other second part is read as a module name, as in GetDbObjectDrop and
        /// getResultSetDefDataset.
        /// </summary>
        private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";

        /// <summary>
        /// Localised prefix loaded once, when the class is first used. GetDefaultVersion appends
        /// "1" to it. Because the field is public, static and writable, a change made through any
        /// instance affects all of them.
        /// </summary>
        public static string DEFAULT_VERSION = CNLS.loadString("DEFAULT_VERSION");
        /// <summary>
        /// Static flag that fixRunRtnCmd sets to true for AS400 input parameters that reject nulls.
        /// This class never sets it back to false, so once raised it stays raised for every
        /// instance.
        /// </summary>
        public static bool invokeEDMProcInParamDlg = false;
        #endregion

        #region Properties

	    /// <summary>
	    /// Backing field for ISEDM; it starts false and is only read and written through that
	    /// property.
	    /// </summary>
	    private bool isEDM = false;
        public bool  ISEDM
	    {
		    get { return this.isEDM;}
		    set { this.isEDM = value;}
	    }        

        #endregion

        #region Constructors

        /// <summary>
        /// Fills in the base-class settings that make the shared provider logic treat this object
        /// as the procedure type: model type name, cache element name SP, object type, key columns,
        /// localised folder title and source file extension. SPParamProperties is constructed
        /// without keeping a reference to it.
        /// </summary>
        public VSProc(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Procedure";
            VSCacheElementStr = ObjectType.SP.ToString();
            SetModelFeatureType(ModelFeature.Procedures);
            ObjectTypeVal = ObjectType.SP;
            // These two column names key every lookup below. GetOptions, GetRoutineResultSets,
            // GetVersions and GetPriv copy them onto helper objects before reading, and deriveRs
            // writes its tag columns under the same names.
            SchemaColumnName = "PROCSCHEMA";
            NameColumnName = "SPECIFICNAME";
            FolderName = CNLS.loadString("SPS");
            Filter.SetFilterInfo();
            SourceFileExtension = CacheElem.Procedure.ToString();
            new SPParamProperties();
        }

        #endregion

        #region Support for Features

        /// <summary>
        /// Returns false only when the platform name is exactly "IDS" (case-sensitive Equals).
        /// Every other platform name, including an unrecognised one, yields true. The method is
        /// virtual, so a subclass can change the answer.
        /// </summary>
        public virtual bool SupportsSpecificName()
        {
            // Check if the database platform is IDS (Informix)
            if (VsConnectionInst.DataConn.DbPlatformName.Equals("IDS"))
            {
                return  false;
            }
            return true;
        }

        /// <summary>
        /// Whether versions are supported for the procedure
        /// </summary>
        /// <param name="sp">procedure</param>
        /// <returns>false</returns>
        public virtual bool SupportsVersion(IProcedure sp)
        {
            // Procedures at this level never report version support, whatever sp is; the method is
            // virtual so a subclass can return something else.
            return false;
        }
        #endregion

        #region Node Management

        /// <summary>
        ///  Add node to tree.  Overridden to customize behavior for procedures
        /// </summary>
        /// <returns>item id 
        /// </returns>
        public override int AddNodeToTree()
        {
            // Does nothing and returns 0 when MExtensionFactory has no hierarchy instance.
            // Otherwise it resolves the item id of the fixed /Connection/Procedures node and sends
            // that node the command given by the fixed GUID and command id. It then calls
            // PreRefresh and returns the folder node's id, not the id of any single procedure.
            if(MExtensionFactory.hierInst != null)
            {
                int nodeKey = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Procedures");
                MExtensionFactory.hierInst.ExecuteCommand(nodeKey, new OleCommand(new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
                PreRefresh();
                return nodeKey;
            }
            return 0;
        }

        /// <summary>
        ///  Add node to tree.  Overridden to customize behavior for procedures
        /// </summary>
        /// <param name="schemaname">schemaname</param>
        /// <param name="uniquename">uniqueName</param>
        /// <returns>item id 
        /// </returns>
        public override int AddNodeToTree(string schemaname, string uniquename)
        {
            // schemaname and uniquename are not used: this overload behaves exactly like the
            // parameterless one. ExecuteCreateObject and ExecuteAlterObject therefore get back the
            // procedures folder's item id, or 0 when there is no hierarchy.
            if (MExtensionFactory.hierInst != null)
            {
                int nodeKey = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Procedures");
                MExtensionFactory.hierInst.ExecuteCommand(nodeKey, new OleCommand(new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
                PreRefresh();
                return nodeKey;
            }
            return 0;
        }

        #endregion

        #region Options and Details

        public override string GetOptions(string schemaName, string uniqueName)
        {
            // Points the connection's option provider at PROCSCHEMA and SPECIFICNAME before the
            // lookup, so the options row is matched by procedure schema and specific name.
            // GetXmlDbObjectDetailsDeep calls this to append options to the details XML.
            VSOption vsOption = VsConnectionInst.OptionObjectProvider;
            vsOption.NameColumnName = NameColumnName;
            vsOption.SchemaColumnName = SchemaColumnName;
            return getEmbeddedObjectsVSCacheStr(vsOption, schemaName, uniqueName);
        }


        public override void SetOptions(string schemaName, string uniqueName, string xmlStr)
        {
            // Uses the same column setup as GetOptions, then writes xmlStr under this schema and
            // name. A later GetOptions call with the same keys reads it back.
            VSOption vsOption = VsConnectionInst.OptionObjectProvider;
            vsOption.NameColumnName = NameColumnName;
            vsOption.SchemaColumnName = SchemaColumnName;
            setEmbeddedObjectsVSCacheStr(vsOption, schemaName, uniqueName, xmlStr);
        }
        #endregion
        #region Task Wrappers

        protected override TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName)
        {
            // Supplies the procedure-specific source task, bound to the task manager from
            // VSServiceProvider and to this connection.
            return TaskServer.createTaskGetProcedureSource( schemaName, uniqueName,
                    VSServiceProvider.TaskManagerInst, this.VsConnectionInst);
        }

        protected override TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName, string version)
        {
            // Same as the overload above, but passes version through to the task factory.
            return TaskServer.createTaskGetProcedureSource(schemaName, uniqueName,
                version,
                VSServiceProvider.TaskManagerInst, this.VsConnectionInst);
        }

        protected override TaskGetObjects getGetObjectsTask()
        {
            // Builds a new filter when the filter, its owner's connection or that connection's
            // filter info is missing; otherwise it refreshes the existing filter's info. Either
            // way, the listing task created next is set up after the filter has been brought up to
            // date.
            if (this.Filter == null || this.Filter.DbObjectBase.VsConnectionInst == null || this.Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null)
            {
                this.Filter = new  VSFilter(this);
            }
            else
            {
                this.Filter.SetFilterInfo();
            }
            return TaskServer.createTaskGetProcs(VSServiceProvider.TaskManagerInst,
            VsConnectionInst);
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            // Supplies the procedure details task for one schema and name, bound to the shared
            // task manager and this connection.
            return TaskServer.createTaskGetProcDetails( schemaName, uniqueName,
                                VSServiceProvider.TaskManagerInst, this.VsConnectionInst);
        }

        #endregion

        #region Derive Result Sets
        public override VSCommand GetDeriveResultSetRoutineCmd(string schemaName,
                                                       string specificName)
        {
            // Resolves the routine name from the specific name and hands both on to the
            // three-argument overload. The object row is read with GetDbObject, and PROCNAME is
            // taken from its first row only. Example: schema S and specific name SQL1 whose row
            // has PROCNAME P build a command for routine P, with parameters read under SQL1.
            if(schemaName == null || schemaName.Length == 0 ||
				specificName == null || specificName.Length == 0)
			{
				throw new ArgumentException("GetDeriveResultSetRoutineCmd");
			}

			string procName = null;
			try
			{
                DataTable dt = this.GetDbObject(schemaName, specificName).GetDataTable();
                // When several rows come back, only the first row's PROCNAME is used.
                if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
				{
					procName = dt.Rows[0]["PROCNAME"].ToString();
				}

				// An empty result table or a blank PROCNAME is handled the same as a failed query:
				// both end in the VSProviderException below.
				if(procName == null||procName.Length == 0)
				{
					throw new VSGetObjectDetailsException("GetRunRoutineCmd: Could not  get parameter name");
				}
			}
			catch(Exception e)
			{
				// Every failure in the lookup, including the missing-name exception thrown just
				// above, is wrapped with the inner exception kept. This happens before any command
				// is built.
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			return GetDeriveResultSetRoutineCmd(schemaName, procName, specificName);
        }
        #endregion
        #region Detect Version
        /// <summary>
        /// Resolves PROCNAME the same way as GetDeriveResultSetRoutineCmd. It then passes schema,
        /// routine name and specific name to the three-argument GetVersionRoutineCmd, which this
        /// class does not override.
        /// </summary>
        public override VSCommand GetVersionRoutineCmd(string schemaName,
                                                       string specificName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                specificName == null || specificName.Length == 0)
            {
                throw new ArgumentException("GetVersionRoutineCmd");
            }

            string procName = null;
            try
            {
                DataTable dt = this.GetDbObject(schemaName, specificName).GetDataTable();
                if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
                {
                    procName = dt.Rows[0]["PROCNAME"].ToString();
                }

                if (procName == null || procName.Length == 0)
                {
                    throw new VSGetObjectDetailsException("GetRunRoutineCmd: Could not  get parameter name");
                }
            }
            catch (Exception e)
            {
                throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }
            // The version command is built by the inherited three-argument overload;
            // DeriveVersions and DeriveVersionsDS treat a null result as an error.
            return GetVersionRoutineCmd(schemaName, procName, specificName);
        }
        
        /// <summary>
		/// Derives results and stores in cache
		/// </summary>
		/// <param name="schemaName">schema name, e.g. the routine"s schema</param>
		/// <param name="uniqueName">routine's NAME - NOT specificName</param>
		public virtual string DeriveResultSets(string schemaName, string uniqueName)
		{
			// Works cache-first and returns XML text. A non-empty stored string is returned
			// unchanged without touching the database. On a miss the derive command is built and
			// run by the three-argument overload, which also stores the result, so the next call
			// is a hit.
			if(schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				throw new ArgumentException("DeriveResultSets");
			}

			// 1st check cache
			string rsXml = GetRoutineResultSets(schemaName, uniqueName);

			// if not in cache,
			if(rsXml == null || rsXml.Length == 0)
			{
				// uniqueName is passed as the second argument, so the PROCNAME lookup in
				// GetDeriveResultSetRoutineCmd uses it as the key of the object row.
				VSCommand deriveCmd = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
				if(deriveCmd == null)
				{
					throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
				}

				// This overload both derives and stores, so no separate Set call is needed here.
				rsXml = DeriveResultSets(schemaName, uniqueName, deriveCmd);
			}
			return rsXml;

        }

        /// <summary>
        /// Derives versions and stores in cache
        /// </summary>
        /// <param name="schemaName">schema name, e.g. the routine"s schema</param>
        /// <param name="uniqueName">routine's NAME - NOT specificName</param>
        public virtual string DeriveVersions(string schemaName, string uniqueName){
	        // Version counterpart of DeriveResultSets: a non-empty stored string is returned as
	        // is. On a miss the version command is built and run, and its XML is stored and
	        // returned.
	        if(schemaName == null || schemaName.Length == 0 ||
		        uniqueName == null || uniqueName.Length == 0)
	        {
		        throw new ArgumentException("DeriveVersions");
	        }
	        // 1st check cache
	        string versionXml = GetVersions(schemaName, uniqueName);

	        // if not in cache,
	        if(versionXml == null || versionXml.Length == 0)
	        {
		        VSCommand versionRoutineCmd = GetVersionRoutineCmd(schemaName, uniqueName);
		        if(versionRoutineCmd == null)
		        {
			        throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
		        }
		        // The three-argument overload returns null when deriving fails. Nothing is stored
		        // in that case, so every later call on a miss tries the database again and may
		        // return null again.
		        versionXml = DeriveVersions(schemaName, uniqueName, versionRoutineCmd);
	        }
	        return versionXml;

        }

		/// <summary>
		/// Derives results and stores in cache
		/// </summary>
		/// <param name="schemaName">schema name, e.g. the routine"s schema</param>
		/// <param name="uniqueName">routine's NAME - NOT specificName</param>
		/// <param name="vsCmd">command obtained from GetDeriveResultSetRoutineCmd</param>
		public virtual string DeriveResultSets(string schemaName, string uniqueName, VSCommand vsCmd)
		{
            // Always goes to the database. deriveRs throws when no tables come back, so GetXml is
            // never called on null. The XML is then stored through SetRoutineResultSets and
            // returned.
            DataSet ds = deriveRs(schemaName, uniqueName, vsCmd);
            string dsXml = ds.GetXml();
			SetRoutineResultSets(schemaName, uniqueName, dsXml);
			return dsXml;
		}

        /// <summary>
        /// Derives versions and stores in cache
        /// </summary>
        /// <param name="schemaName">schema name, e.g. the routine"s schema</param>
        /// <param name="uniqueName">routine's NAME - NOT specificName</param>
        /// <param name="vsCmd">command obtained from GetVersionRoutineCmd</param>
        public virtual string DeriveVersions(string schemaName, string uniqueName, VSCommand vsCmd)
        {
	        // Unlike result sets, a failed or empty version derive is not an error. deriveVersions
	        // swallows exceptions and returns null, and this method then returns null without
	        // writing anything.
	        string dsXml  = null;
            DataSet dset = deriveVersions(schemaName, uniqueName, vsCmd);
            if (dset != null)
            {
                dsXml = dset.GetXml();
                SetVersions(schemaName, uniqueName, dsXml);
            }
            return dsXml;
        }

        /// <summary>
        /// Runs the derive command and tags each row of each returned table with the schema, with
        /// uniqueName in SPECIFICNAME, and with the table's own name as RSName. This keeps rows
        /// from different result sets apart once they are merged into one XML document. Example:
        /// tables RS1 and RS2 for schema S and name P give rows with PROCSCHEMA=S, SPECIFICNAME=P
        /// and RSName RS1 or RS2.
        /// </summary>
        private DataSet deriveRs(string schemaName, string uniqueName,
                                         VSCommand vsCmd)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0 || vsCmd == null)
            {
                throw new ArgumentException("DeriveVersions");
            }
            DataSet ds = vsCmd.DeriveResultSets();
            // A null DataSet, a null Tables collection and zero tables are all rejected. A
            // procedure that returns no result sets therefore makes every result-set derive path
            // throw.
            if (ds == null || ds.Tables == null || ds.Tables.Count == 0)
            {
                throw new VSProviderException("DeriveResultSets returned no info");
            }
            foreach (DataTable dt in ds.Tables)
            {
                // Columns.Add throws DuplicateNameException if the derive output already has a
                // column with one of these names, which aborts the derive.
                dt.Columns.Add(new DataColumn("PROCSCHEMA", typeof(string)));
                dt.Columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
                dt.Columns.Add(new DataColumn("RSName", typeof(string)));
            
                foreach (DataRow dr in dt.Rows)
                {
                    dr["PROCSCHEMA"] = schemaName;
                    dr["SPECIFICNAME"] = uniqueName;
                    dr["RSName"] = dt.TableName;
                }
            }
          

            // Replaces cells that hold Type objects with type names before the set is serialised
            // by the callers.
            cleanUpDatasetForMsBug(ref ds);
	        return ds;
        }
        /// <summary>
        /// Derives versions
        /// </summary>
        /// <param name="schemaName">schema name, e.g. the routine"s schema</param>
        /// <param name="uniqueName">routine's NAME - NOT specificName</param>
        /// <param name="vsCmd">command obtained from GetVersionRoutineCmd</param>
        private DataSet deriveVersions(string schemaName, string uniqueName,
                                         VSCommand vsCmd)
        {
	        // Returns null, not an exception, when the command's DeriveVersions throws for any
	        // reason. Only invalid arguments raise an exception, so callers must test the result
	        // for null.
	        if(schemaName == null || schemaName.Length == 0 ||
		        uniqueName == null || uniqueName.Length == 0 || vsCmd == null)
	        {
		        throw new ArgumentException("deriveVersions");
	        }

	        DataSet ds = null;
            try
            {
		        ds = vsCmd.DeriveVersions();		
	        }
	        catch
	        {
	        }

	        return ds;
        }

        /// <summary>
        /// Derives results
        /// Gets results from the cache is the results are cached
        /// else derives results and adds to the cache
        /// 
        /// </summary>
        /// <param name="schemaName">schema name, e.g. the routine"s schema</param>
        /// <param name="uniqueName">routine's NAME - NOT specificName</param>
        public virtual DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
        {
			// DataSet-returning variant of DeriveResultSets. On a miss it derives, stores the XML
			// and returns the live derived set with all its tables. On a hit it parses the stored
			// XML with GetVSDataTableFromXmlStr, which returns a single DataTable.
			if(schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0)
			{
				throw new ArgumentException("DeriveResultSets");
			}

			// 1st check cache
            DataSet ds = null;
			string rsXml = GetRoutineResultSets(schemaName, uniqueName);
            if (rsXml == null || rsXml.Length == 0)
            {
	            // A null command is reported as a provider error instead of being passed on to
	            // deriveRs, where it would only raise an ArgumentException.
	            VSCommand deriveCmd = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
	            if(deriveCmd == null)
	            {
	                throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
	            }
				ds =  deriveRs(schemaName, uniqueName, deriveCmd);
				rsXml = ds.GetXml();
				SetRoutineResultSets(schemaName, uniqueName, rsXml);
	            
	        }
			else if(rsXml != null && rsXml.Length != 0)
			{
				DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(rsXml);
                // A DataTable can belong to only one DataSet, and adding it to a second one
                // throws. So when the parsed table already has a parent set, that set is returned;
                // otherwise a new set is made to wrap the table.
                if (dt.DataSet != null)
                {
                    ds = dt.DataSet;
                }
                else
                {
                    ds = new DataSet();
                    ds.Tables.Add(dt);
                }
			}

			return ds;
        }

		/// <summary>
		/// Derives results and stores in cache
		/// </summary>
		/// <param name="schemaName">schema name, e.g. the routine"s schema</param>
		/// <param name="uniqueName">routine's NAME - NOT specificName</param>
		/// <param name="vsCmd">command obtained from GetDeriveResultSetRoutineCmd</param>
		public virtual DataSet DeriveResultSetsDS(string schemaName, string uniqueName, VSCommand vsCmd)
		{
            // Skips the cache read and always derives with the caller's command. The stored XML is
            // overwritten through SetRoutineResultSets, and the live DataSet is returned.
            DataSet  ds =  deriveRs(schemaName, uniqueName, vsCmd);
            string dsXml = ds.GetXml();
            SetRoutineResultSets(schemaName, uniqueName, dsXml);
			return ds;
		}

        /// <summary>
        /// Version counterpart of DeriveResultSetsDS. On a miss, a failed derive leaves ds null:
        /// the method returns null and stores nothing. On a hit, the stored XML is parsed and
        /// wrapped exactly as for result sets.
        /// </summary>
        public virtual DataSet DeriveVersionsDS(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
               uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("DeriveVersionsDS");
            }
            DataSet ds = null;
            string versionXml = GetVersions(schemaName, uniqueName);
            if (versionXml == null || versionXml.Length == 0)
            {
                VSCommand deriveCmd = GetVersionRoutineCmd(schemaName, uniqueName);
                if (deriveCmd == null)
                {
                    throw new VSProviderException("GetVersionRoutineCmd failed");
                }
                ds = deriveVersions(schemaName, uniqueName, deriveCmd);
                if (ds != null)
                {
                    versionXml = ds.GetXml();
                    SetVersions(schemaName, uniqueName, versionXml);
                }
            }
            else if (versionXml != null && versionXml.Length != 0)
            {
                // Stored version XML is turned back into a DataSet the same way as result-set XML:
                // the table's own parent set is reused when present.
                DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(versionXml);
                if (dt.DataSet != null)
                {
                    ds = dt.DataSet;
                }
                else
                {
                    ds = new DataSet();
                    ds.Tables.Add(dt);
                }
            }

            return ds;
        }

        /// <summary>
        /// Derives versions with the caller's command and stores their XML only when the result is
        /// non-null; a null result is returned as it is.
        /// </summary>
        public virtual DataSet DeriveVersionsDS(string schemaName, string uniqueName, VSCommand vsCmd)
        {
            DataSet ds = deriveVersions(schemaName, uniqueName, vsCmd);
            if (ds != null)
            {
                string dsXml = ds.GetXml();
                SetVersions(schemaName, uniqueName, dsXml);
            }
            return ds;
        }
        /// <summary>
        /// Derives results 
        /// Gets results from the cache is the results are cached
        /// </summary>
        /// <param name="schemaName">schema name, e.g. the routine"s schema</param>
        /// <param name="uniqueName">routine's NAME - NOT specificName</param>
        public virtual DataSet DeriveResultSetsFromVSCache(string schemaName, string uniqueName)
        {
            // Read-only variant: it never contacts the database and returns null when nothing is
            // stored, which leaves the caller to decide whether to derive.
            if(schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("DeriveResultSets");
            }

            // 1st check cache
            DataSet ds = null;
            string rsXml = GetRoutineResultSets(schemaName, uniqueName);
            
            if(rsXml != null && rsXml.Length != 0)
            {
                DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(rsXml);
                if (dt.DataSet != null)
                {
                    ds = dt.DataSet;
                }
                else
                {
                    ds = new DataSet();
                    ds.Tables.Add(dt);
                }
            }
            return ds;
        }

        #endregion

        #region Get Xml

        /// <summary>
        /// this API is public to support the data source model pull logic 
        /// </summary>
        /// <param name="schemaName">schema name</param>
        /// <param name="uniqueName">unique name</param>
        /// <returns>object details as Xml</returns>
        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            // Builds one XML document from two queries. The object row from GetDbObject becomes an
            // SP element inside a NewDataSet root. The parameter rows from GetDbObjectDetails
            // become COLUMN elements inside a COLUMNS root, and that COLUMNS element is copied
            // under the SP element. Resulting shape: NewDataSet > SP > (object columns, COLUMNS >
            // COLUMN rows).
            string xmlStr = null;
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetails");
            }

            // VSCacheElementStr names both the table and the XPath target below, so it must be set
            // before any query runs.
            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: VSCacheElementStr is null");
            }

            try
            {
                System.Xml.XmlDocument  xmlDoc = new System.Xml.XmlDocument();
                VSCommand dbObjVsCmd = GetDbObject(schemaName, uniqueName);
                DataTable objDetailsDT = dbObjVsCmd.GetDataTable();
                objDetailsDT.TableName = VSCacheElementStr;
                if (objDetailsDT == null || objDetailsDT.Rows.Count == 0)
                {
                    throw new VSGetObjectDetailsException("GetDbObject returned no info: " +
                        "schemaName:" + schemaName + " uniqueName:" + uniqueName);
                }
                // An unnamed DataSet is named NewDataSet by default, so its GetXml output has the
                // NewDataSet root that the XPath below relies on.
                DataSet tmpDetailsSet = new DataSet();
                tmpDetailsSet.Tables.Add(objDetailsDT);
                xmlStr = tmpDetailsSet.GetXml();
                xmlDoc.LoadXml(xmlStr);

                // Arguments for the progress message are folder title, qualified name and
                // connection name. When modules are supported and the schema is S plus the marker,
                // the marker is dropped, so the message shows S.name.
                string[] msgArgs = { FolderName, schemaName + "." + uniqueName, VsConnectionInst.DataConn.ConnectionName };
                DataConn objDcTmp = VsConnectionInst.DataConn;
                if (objDcTmp.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.ModuleSupported))
                {
                    string[] schemaNameSplitted = schemaName.Split('.');
                    if (schemaNameSplitted.Length > 1 && MODULE_IGNORE.Equals(schemaNameSplitted[1]))
                    {
                        string[] tmpMsgArgs = {FolderName, schemaNameSplitted[0] + "." + uniqueName, 
		       						VsConnectionInst.DataConn.ConnectionName };
                        msgArgs = tmpMsgArgs;
                    }
                }
                // Failures while writing to the output window are swallowed, so logging cannot
                // abort the details fetch.
                try
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", msgArgs));
                }
                catch
                { }

                // The second query reuses the same schema and name and returns the parameter rows.
                // Its table is renamed COLUMN so each parameter serialises as a COLUMN element.
                dbObjVsCmd = GetDbObjectDetails(schemaName, uniqueName);
                objDetailsDT = dbObjVsCmd.GetDataTable();
                objDetailsDT.TableName = "COLUMN";
                if (objDetailsDT == null)
                {
                    throw new VSGetObjectDetailsException("GetDbObjectDetails returned no info: " +
                        "schemaName:" + schemaName + " uniqueName:" + uniqueName);
                }

                string[] msgArgs1 = { FolderName };

                try
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", msgArgs1));
                }
                catch
                { }

                // Naming this set COLUMNS makes that the root element of the second fragment, so
                // the imported subtree arrives as a single COLUMNS element holding the COLUMN
                // rows.
                tmpDetailsSet = new DataSet("COLUMNS");
                tmpDetailsSet.Tables.Add(objDetailsDT);
                xmlStr = tmpDetailsSet.GetXml();

                // Only the first SP element receives the parameters. If the object query returned
                // several rows, the other SP elements stay without a COLUMNS child.
                System.Xml.XmlNode tmpNode = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if (tmpNode == null)
                {
                    throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not " +
                        "find node: NewDataSet/" + VSCacheElementStr);
                }
                System.Xml.XmlDocument childXml = new System.Xml.XmlDocument();
                childXml.LoadXml(xmlStr);

                // ImportNode is needed because a node owned by childXml cannot be appended to
                // xmlDoc directly. The deep import brings every COLUMN row along with it.
                System.Xml.XmlNode impNode = xmlDoc.ImportNode( childXml.DocumentElement, true);
                if (impNode == null)
                {
                    throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not " +
                        "import node");
                }
                tmpNode.AppendChild(impNode);
                xmlStr = xmlDoc.OuterXml;
            }
            catch (Exception e)
            {
                // Any failure along the way is rethrown as VSGetObjectDetailsException with the
                // original as inner exception, including the no-info cases thrown above.
                throw new VSGetObjectDetailsException("Could not GetXmlDbObject", e);
            }


            return xmlStr;
        }
        /// <summary>
        /// Same assembly as GetXmlDbObjectDetails, except that procId is passed to both the object
        /// query and the details query. procId is not checked here and is forwarded as given, even
        /// when null.
        /// </summary>
        public string GetXmlIdsDbObjectDetails(string schemaName, string uniqueName, string procId)
        {
            string xmlStr = null;
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetails");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: VSCacheElementStr is null");
            }

            try
            {
                System.Xml.XmlDocument  xmlDoc = new System.Xml.XmlDocument();
                // Both queries in this method are keyed by schema, name and procId. The message
                // and merge steps after them are the same as in GetXmlDbObjectDetails.
                VSCommand dbObjVsCmd = GetDbObject(schemaName, uniqueName, procId);
                DataTable objDetailsDT = dbObjVsCmd.GetDataTable();
                objDetailsDT.TableName = VSCacheElementStr;
                if (objDetailsDT == null || objDetailsDT.Rows.Count == 0)
                {
                    throw new VSGetObjectDetailsException("GetDbObject returned no info: " +
                        "schemaName:" + schemaName + " uniqueName:" + uniqueName);
                }
                DataSet tmpDetailsSet = new DataSet();
                tmpDetailsSet.Tables.Add(objDetailsDT);
                xmlStr = tmpDetailsSet.GetXml();
                xmlDoc.LoadXml(xmlStr);

                string[] msgArgs = { FolderName, schemaName + "." + uniqueName, VsConnectionInst.DataConn.ConnectionName };
                DataConn objDcTmp = VsConnectionInst.DataConn;
                if (objDcTmp.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.ModuleSupported))
                {
                    string[] schemaNameSplitted = schemaName.Split('.');
                    if (schemaNameSplitted.Length > 1 && MODULE_IGNORE.Equals(schemaNameSplitted[1]))
                    {
                        string[] tmpMsgArgs = {FolderName, schemaNameSplitted[0] + "." + uniqueName, 
		       						VsConnectionInst.DataConn.ConnectionName };
                        msgArgs = tmpMsgArgs;
                    }
                }
                try
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", msgArgs));
                }
                catch
                { }

                dbObjVsCmd = GetDbObjectDetails(schemaName, uniqueName, procId);
                objDetailsDT = dbObjVsCmd.GetDataTable();
                objDetailsDT.TableName = "COLUMN";
                if (objDetailsDT == null)
                {
                    throw new VSGetObjectDetailsException("GetDbObjectDetails returned no info: " +
                        "schemaName:" + schemaName + " uniqueName:" + uniqueName);
                }

                string[] msgArgs1 = { FolderName };

                try
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", msgArgs1));
                }
                catch
                { }

                tmpDetailsSet = new DataSet("COLUMNS");
                tmpDetailsSet.Tables.Add(objDetailsDT);
                xmlStr = tmpDetailsSet.GetXml();

                System.Xml.XmlNode tmpNode = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if (tmpNode == null)
                {
                    throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not " +
                        "find node: NewDataSet/" + VSCacheElementStr);
                }
                System.Xml.XmlDocument childXml = new System.Xml.XmlDocument();
                childXml.LoadXml(xmlStr);

                System.Xml.XmlNode impNode = xmlDoc.ImportNode( childXml.DocumentElement, true);
                if (impNode == null)
                {
                    throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not " +
                        "import node");
                }
                tmpNode.AppendChild(impNode);
                xmlStr = xmlDoc.OuterXml;
            }
            catch (Exception e)
            {
                throw new VSGetObjectDetailsException("Could not GetXmlDbObject", e);
            }


            return xmlStr;
        }

        #endregion

        #region Get / Set Resultsets in VS Cache
        /// <summary>
        /// Gets resultset information from the cache
        /// </summary>
        /// <param name="schemaName">schemaName</param>
        /// <param name="uniqueName">uniqueName</param>
        public virtual string GetRoutineResultSets(string schemaName, string uniqueName)
        {
            // Creates a new VSRoutineRS on each call and keys it by PROCSCHEMA and SPECIFICNAME,
            // matching the keys SetRoutineResultSets writes with. A null or empty return is what
            // the derive methods treat as a miss.
            VSRoutineRS routineRs = new VSRoutineRS(VsConnectionInst);
            routineRs.NameColumnName = NameColumnName;
            routineRs.SchemaColumnName = SchemaColumnName;
            return getEmbeddedObjectsVSCacheStr(routineRs, schemaName, uniqueName);
        }

        /// <summary>
        /// Gets version information from the cache
        /// </summary>
        /// <param name="schemaName">schemaName</param>
        /// <param name="uniqueName">uniqueName</param>
        public virtual string GetVersions(string schemaName, string uniqueName)
        {
            // Creates a new VSVersion keyed the same way as the result-set reader. An empty or
            // null return makes DeriveVersions and DeriveVersionsDS query the database.
            VSVersion version = new VSVersion(VsConnectionInst);
            version.NameColumnName = NameColumnName;
            version.SchemaColumnName = SchemaColumnName;
            return getEmbeddedObjectsVSCacheStr(version, schemaName, uniqueName);
        }

        /// <summary>
        /// Gets the default version name for a procedure
        /// </summary>
        /// <param name="obj">procedure</param>
        /// <returns>default version name</returns>
        public virtual string GetDefaultVersion(IProcedure obj)
        {
            // obj is not read. The result is always DEFAULT_VERSION followed by "1", upper-cased
            // with the invariant culture. Example: a prefix "v" gives "V1".
            string verStr;
            string versionId = DEFAULT_VERSION;
            verStr = versionId + "1";
            return verStr.ToUpperInvariant();
        }

        /// <summary>
        /// Set resultset information
        /// </summary>
        /// <param name="schemaName">schemaName</param>
        /// <param name="uniqueName">uniqueName</param>
        /// <param name="rsAsXml">resultsets as Xml</param>
        public virtual void SetRoutineResultSets(string schemaName, string uniqueName,
                                    string rsAsXml)
        {
            // Makes sure every top-level row element carries an RSName child before storing. Rows
            // from deriveRs already have one. A row without it gets its own element name, which in
            // DataSet XML is the table name. Example: a NewDataSet root with row RS1 holding A=1
            // gains RSName=RS1 inside that row. Empty input throws ArgumentException, and
            // malformed XML throws from LoadXml.
            if(rsAsXml== null || rsAsXml.Length == 0)
			{
				throw new ArgumentException("SetRoutineResultSets");
			}
			XmlDocument rsResultsDoc = new XmlDocument();
            rsResultsDoc.LoadXml(rsAsXml);

			// Only the root's direct children are visited, and in DataSet.GetXml output these are
			// the row elements. Deeper content is left unchanged.
			XmlNodeList rsNodes = rsResultsDoc.DocumentElement.ChildNodes;

			XmlNode tmpNode;
			foreach(XmlNode rsNode in rsNodes)
			{
				tmpNode = rsNode.SelectSingleNode("RSName");
				if(tmpNode == null)
				{
					tmpNode = rsResultsDoc.CreateElement("RSName");
					tmpNode.InnerText = rsNode.Name;
					rsNode.AppendChild(tmpNode);
				}
			}

			// The rewritten document, not the caller's original text, is what gets stored.
			rsAsXml = rsResultsDoc.OuterXml;

            VSRoutineRS routineRs = new VSRoutineRS(VsConnectionInst);
            routineRs.NameColumnName = NameColumnName;
            routineRs.SchemaColumnName = SchemaColumnName;
            setEmbeddedObjectsVSCacheStr(routineRs, schemaName, uniqueName,rsAsXml);
        }
        /// <summary>
        /// Set version information
        /// </summary>
        /// <param name="schemaName">schemaName</param>
        /// <param name="uniqueName">uniqueName</param>
        /// <param name="rsAsXml">versions as Xml</param>
        public virtual void SetVersions(string schemaName, string uniqueName,
            string rsAsXml)
        {
            // Same normalisation as SetRoutineResultSets, with a VERSION child instead. A row that
            // lacks VERSION gets its element name, usually the table name, as the version value
            // before the XML is stored.
            if (rsAsXml == null || rsAsXml.Length == 0)
            {
                throw new ArgumentException("SetVersions");
            }
            XmlDocument rsResultsDoc = new XmlDocument();
            rsResultsDoc.LoadXml(rsAsXml);

            XmlNodeList rsNodes = rsResultsDoc.DocumentElement.ChildNodes;

            XmlNode tmpNode;
            foreach (XmlNode rsNode in rsNodes)
            {
                tmpNode = rsNode.SelectSingleNode("VERSION");
                if (tmpNode == null)
                {
                    tmpNode = rsResultsDoc.CreateElement("VERSION");
                    tmpNode.InnerText = rsNode.Name;
                    rsNode.AppendChild(tmpNode);
                }
            }

            rsAsXml = rsResultsDoc.OuterXml;

            VSVersion version = new VSVersion(VsConnectionInst);
            version.NameColumnName = NameColumnName;
            version.SchemaColumnName = SchemaColumnName;
            setEmbeddedObjectsVSCacheStr(version, schemaName, uniqueName, rsAsXml);
        }
        #endregion

        #region Specific Name
        public override string GetSpecificName(string schemaName, string friendlyName,
                                     int noOfParams)
        {
            // Resolves the specific name through GetVSSpcName on the model returned by
            // Model.createMaster. The call passes this provider, the schema, the friendly name and
            // the parameter count.
            Model model = Model.createMaster();
            return model.GetVSSpcName(this, schemaName, friendlyName, noOfParams);
        }
        
        public override string GetSpecificName(string schemaName, string friendlyName)
        {
            // Same resolution without a parameter count. fixCmdRunRoutineWithDefaultParams uses
            // this overload and falls back to the routine name when it returns null.
            Model model = Model.createMaster();
            return model.GetVSSpcName(this, schemaName, friendlyName);
        }
        #region Execute Routine and related methods

		public override VSCommand GetRunRoutineCmd(string schemaName,
			                                              string specificName)
		{
			// Resolves PROCNAME from the specific name in the same way as
			// GetDeriveResultSetRoutineCmd. It then calls the three-argument GetRunRoutineCmd,
			// which this class does not override, so the run command comes from the base class.
			if(schemaName == null || schemaName.Length == 0 ||
				specificName == null || specificName.Length == 0)
			{
				throw new ArgumentException("GetRunRoutineCmd");
			}

			string procName = null;
			try
			{
                DataTable dt = this.GetDbObject(schemaName, specificName).GetDataTable();
                if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
				{
					procName = dt.Rows[0]["PROCNAME"].ToString();
				}

				if(procName == null||procName.Length == 0)
				{
					throw new VSGetObjectDetailsException("GetRunRoutineCmd: Could not  get parameter name");
				}
			}
			catch(Exception e)
			{
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			return GetRunRoutineCmd(schemaName, procName, specificName);
		}
        /// <summary>
        /// Rebuilds a command from its own text. The first two identifiers parsed from CommandText
        /// are used as schema and routine, the specific name is looked up, and the caller's
        /// reference is replaced by a freshly built command with catalogue parameters. Example:
        /// text S.P gives schema S and routine P. Fewer than two identifiers make the ArrayList
        /// indexer throw. Values set on the old command's parameters do not carry over.
        /// </summary>
        internal  void fixCmdRunRoutineWithDefaultParams(ref VSCommand vsCmd)
        {
            ArrayList routineIdentifiers = SQLIdentifierFormatter.ParseUserIdentifiers(vsCmd.DbCommandInst.CommandText);
            string schemaName = routineIdentifiers[0].ToString();
            string routineName = routineIdentifiers[1].ToString();
            string specificName = GetSpecificName(schemaName, routineName) ?? routineName;
            vsCmd = GetDeriveResultSetRoutineCmd(schemaName, routineName, specificName);    
        }

        /// <summary>
        /// Decides per platform whether a character parameter holds binary data, using the
        /// ISBINARYDATA column. On UW a value of 0 counts as binary, on AS400 any negative number,
        /// and on OS390 the character 'B'. Example: a UW row with ISBINARYDATA 0 returns true.
        /// Other platforms, a missing column and an unconvertible value all return false, because
        /// exceptions are swallowed.
        /// </summary>
        private bool checkBinaryData(DataRow row)
        {
            bool bolBinaryData = false;
            try
            {
                object val = row["ISBINARYDATA"];
                if (VsConnectionInst.DataConn.DbPlatformName.Equals("UW"))
                {
                    int isBinaryData = Convert.ToInt32(val);
                    if (isBinaryData == 0)
                    {
                        bolBinaryData = true;
                    }
                }
                else if (VsConnectionInst.DataConn.DbPlatformName.Equals("AS400"))
                {
                    int isBinaryData = Convert.ToInt32(val);
                    if (isBinaryData < 0)
                    {
                        bolBinaryData = true;
                    }
                }
                else if (VsConnectionInst.DataConn.DbPlatformName.Equals("OS390"))
                {
                    char isBinaryData = Convert.ToChar(val);
                    if (isBinaryData == 'B')
                    {
                        bolBinaryData = true;
                    }
                }
            }
            catch
            { }
            return bolBinaryData;
        }
        
        /// <summary>
        /// Appends one provider parameter per parameter-metadata row, in row order, so row order
        /// becomes parameter order on the command. For each row it sets the name, adjusts the type
        /// name, lets the connection map the type, converts the mode to a direction and adds the
        /// parameter. Empty or missing metadata leaves the command with no added parameters.
        /// </summary>
        private void fixRunRtnCmd(ref VSCommand vsCmd,
            string schemaName,
            string specificName
            )
        {
            DataTable dtParams = GetDataTableDbObjectDetails(schemaName,
                        specificName);
            if (dtParams != null && dtParams.Rows != null && dtParams.Rows.Count != 0)
            {
                foreach (DataRow drParams in dtParams.Rows)
                {
                    // A new parameter object is created through the connection's provider for each
                    // row, so no parameter object is shared between rows.
                    VSParameter vsParam = VsConnectionInst.VsProviderInst.CreateParameter();
                    vsParam.DbParameterInst.ParameterName = drParams["PARMNAME"].ToString();
                    string typeName = drParams["TYPENAME"].ToString();
                    // Type names are compared upper-cased, so "varchar" and "VARCHAR" both match.
                    // typeName itself keeps its original casing unless it is replaced below.
                    if (typeName.ToUpperInvariant().Equals("CHARACTER") ||
                        typeName.ToUpperInvariant().Equals("CHAR") ||
                        typeName.ToUpperInvariant().Equals("VARCHAR") ||
                        typeName.ToUpperInvariant().Equals("CHARACTER VARYING") ||
                        typeName.ToUpperInvariant().Equals("LONG VARCHAR")
                        )
                    {
                        bool binaryData = checkBinaryData(drParams);
                        if (binaryData)
                        {
                            // Mapping used: CHARACTER and CHAR become BINARY, VARCHAR and
                            // CHARACTER VARYING become VARBINARY, and LONG VARCHAR becomes
                            // LONGVARBINARY. These are the upper-cased DB2Type enum names.
                            if (typeName.ToUpperInvariant().Equals("CHARACTER"))
                            {
                                typeName = DB2Type.Binary.ToString().ToUpperInvariant();
                            }
                            else if (typeName.ToUpperInvariant().Equals("CHAR"))
                            {
                                typeName = DB2Type.Binary.ToString().ToUpperInvariant();
                            }
                            else if (typeName.ToUpperInvariant().Equals("VARCHAR"))
                            {
                                typeName = DB2Type.VarBinary.ToString().ToUpperInvariant();
                            }
                            else if (typeName.ToUpperInvariant().Equals("CHARACTER VARYING"))
                            {
                                typeName = DB2Type.VarBinary.ToString().ToUpperInvariant();
                            }
                            else if (typeName.ToUpperInvariant().Equals("LONG VARCHAR"))
                            {
                                typeName = DB2Type.LongVarBinary.ToString().ToUpperInvariant();
                            }
                            else if (typeName.ToUpperInvariant().Equals("LONG CHARACTER VARYING"))
                            {
                                typeName = DB2Type.LongVarBinary.ToString().ToUpperInvariant();
                            }
                        }
                    }

                    // Array support changes							
                    if (UIUtilities.isArrayDTSupported(VsConnectionInst.DataConn))
                    {
                        // A non-blank SOURCETYPE marks an array parameter. Its element type
                        // replaces typeName, and ARRAY_LENGTH becomes the DB2 parameter's
                        // ArrayLength. Any failure, such as a cast to DB2Parameter failing or a
                        // bad number, keeps whatever was already set, and the parameter is still
                        // added.
                        try
                        {
                            if (drParams["SOURCETYPE"].ToString().Trim().Length > 0)
                            {
                                typeName = drParams["SOURCETYPE"].ToString();
                                ((DB2Parameter)vsParam.DbParameterInst).ArrayLength = Convert.ToInt32(drParams["ARRAY_LENGTH"].ToString());
                                // For DECIMAL arrays, precision and scale are read from item
                                // positions 16 and 17 of the row; for TIMESTAMP arrays, precision
                                // comes from position 17 and scale is 0. These positions depend on
                                // the column order of the metadata query.
                                if (typeName.Equals(DB2Type.Decimal.ToString().ToUpperInvariant())
                                        && ((DB2Parameter)vsParam.DbParameterInst).ArrayLength > 0)
                                {
                                    object[] arrSrc = drParams.ItemArray;
                                    ((DB2Parameter)vsParam.DbParameterInst).Precision = (byte) Convert.ToInt32(arrSrc[16].ToString());
                                    ((DB2Parameter)vsParam.DbParameterInst).Scale = (byte) Convert.ToInt32(arrSrc[17].ToString());
                                }
                                else if (typeName.Equals(DB2Type.Timestamp.ToString().ToUpperInvariant())
                                        && ((DB2Parameter)vsParam.DbParameterInst).ArrayLength > 0)
                                {
                                    object[] arrSrc = drParams.ItemArray;
                                    ((DB2Parameter)vsParam.DbParameterInst).Precision = (byte) Convert.ToInt32(arrSrc[17].ToString());
                                    ((DB2Parameter)vsParam.DbParameterInst).Scale = 0;
                                }
                            }
                        }
                        catch
                        { }
                    }


                    // The trimmed type name handed to the connection may be the original name, a
                    // binary replacement or an array element type, depending on the branches
                    // above.
                    VsConnectionInst.SetParameterTypeFromDatabaseType(typeName.Trim(), ref vsParam);
                    string paramMode = drParams["PARM_MODE"].ToString();
                    // On UW servers at version 9.7 or later, single-letter modes are converted: P
                    // to IN, O to OUT, B to INOUT. Example: server version 10.1 gives ver 10, so
                    // an O row becomes OUT; version 9.5 fails the test and the raw value is kept.
                    if (VsConnectionInst.DataConn.DbPlatformName.Equals("UW"))
                    {
                        int ver = 0, rel = 0;
                        UIUtilities.getDBMajorMinorVersion(VsConnectionInst.DataConn.ServerVersion, out ver, out rel);
                        if ((ver > 9) || (ver == 9 && rel >= 7))
                        {
                            if (paramMode.Equals("P"))
                            {
                                paramMode = "IN";
                            }
                            else if (paramMode.Equals("O"))
                            {
                                paramMode = "OUT";
                            }
                            else if (paramMode.Equals("B"))
                            {
                                paramMode = "INOUT";
                            }
                        }
                    }

                    //  if EDM wish to obtain input parameters from user
                    if (VsConnectionInst.DataConn.DbPlatformName.Equals("AS400")
                            && drParams["NULLS"].Equals("NO")
                            && paramMode.Contains("IN"))
                    {
                        invokeEDMProcInParamDlg = true;
                    }

                    // The direction comes from the provider's mapping of the mode text, which may
                    // have been converted above.
                    vsParam.DbParameterInst.Direction = VsConnectionInst.VsProviderInst
                                .GetParamDirectionFromDatabaseStr(paramMode);
                    try
                    {
                        // For a parameter mapped to StringFixedLength whose type name is exactly
                        // the lower-case "boolean", the type name is kept in an empty
                        // SourceColumn. Errors here are ignored so the parameter is still added.
                        if (vsParam.DbParameterInst.DbType == DbType.StringFixedLength &&
                            typeName.Equals("boolean"))
                        {
                            if (vsParam.DbParameterInst.SourceColumn == null ||
                                vsParam.DbParameterInst.SourceColumn.Trim().Length == 0)
                            {
                                vsParam.DbParameterInst.SourceColumn = typeName;
                            }
                        }
                    }
                    catch
                    { }
                    // The underlying DbParameter, not its VSParameter wrapper, goes into the
                    // command's parameter collection.
                    vsCmd.DbCommandInst.Parameters.Add(vsParam.DbParameterInst);
                }
            }
        }
        /// <summary>
		/// Call fixes the arguments in the routine and fills out the metadata for the routine
		/// </summary>
		/// <param name="schemaName"></param>		
		/// <param name="routineName"></param>
		/// <param name="specificName"></param>
		public override VSCommand GetDeriveResultSetRoutineCmd(string schemaName, string routineName,
			string specificName)
        {
            // Builds a stored-procedure command named schema.routine and fills its parameters from
            // metadata. Identifiers without a double quote are formatted first. Once the command
            // exists, quotes are turned into spaces and trimmed, so fixRunRtnCmd receives plain
            // names. Every failure is traced and wrapped in VSProviderException.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(800);

            if (schemaName == null || schemaName.Length == 0 ||
                routineName == null || routineName.Length == 0 ||
                specificName == null || specificName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetDeriveResultSetRoutineCmd");
                VsaiDB2Trace.FncData(800, 1, "ArgumentException: GetDeriveResultSetRoutineCmd");
                throw new ArgumentException("GetDeriveResultSetRoutineCmd");
            }

            VSCommand nonQueryVsCmd = null;
            try
            {
                // add quotes to the identifiers...
                if (!schemaName.Contains("\""))
                {
                    schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
                }
                if (!specificName.Contains("\""))
                {
                    specificName = SQLIdentifierFormatter.FormatModelIdentifier(specificName);
                }
                if (!routineName.Contains("\""))
                {
                    routineName = SQLIdentifierFormatter.FormatModelIdentifier(routineName);
                }

                DataConn dcTmp = VsConnectionInst.DataConn;
                if (dcTmp.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.ModuleSupported))
                {
                    // Quotes are removed before splitting, so a quoted S plus the marker still
                    // splits into S and the marker, and only S prefixes the routine. For any other
                    // second part the whole formatted schema, module included, prefixes the
                    // routine name.
                    string[] schemaNameSplitted = schemaName.Replace("\"", "").Split('.');
                    if (schemaNameSplitted.Length > 1 && MODULE_IGNORE.Equals(schemaNameSplitted[1]))
                    {
                        nonQueryVsCmd = VsConnectionInst.CreateCommand(
                            SQLIdentifierFormatter.FormatModelIdentifier(schemaNameSplitted[0]) + "." + routineName, CommandType.StoredProcedure);
                    }
                    else
                    {
                        nonQueryVsCmd = VsConnectionInst.CreateCommand(schemaName + "." + routineName, CommandType.StoredProcedure);
                    }
                }
                else
                {
                    nonQueryVsCmd = VsConnectionInst.CreateCommand(schemaName + "." + routineName, CommandType.StoredProcedure);
                }

                // Example: a schema passed as "MY SCHEMA" in double quotes becomes MY SCHEMA. A
                // quote in the middle of a name turns into a space, not into nothing.
                schemaName = schemaName.Replace("\"", " ").Trim();
                specificName = specificName.Replace("\"", " ").Trim();
                routineName = routineName.Replace("\"", " ").Trim();
                // Parameters are looked up by the plain schema and the specific name, not by the
                // routine name used in the command text.
                fixRunRtnCmd(ref nonQueryVsCmd, schemaName, specificName);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed:" + e.Message);
                VsaiDB2Trace.FncData(800, 2, e.StackTrace);
                throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return nonQueryVsCmd;
        }

        /// <summary>
        /// Sets the parameter's value to default(T): null for reference types, and the zero value
        /// for value types. Example: T = int gives 0.
        /// </summary>
        private void SetInputParameterValue<T>(System.Data.Common.DbParameter dbInputParameter)
        {
            dbInputParameter.Value = default(T);
        }

        /// <summary>
        /// Executes the routine with the given command and returns its results
        /// </summary>
        /// <param name="preScript">script run before the routine</param>
        /// <param name="schemaName">schema name</param>
        /// <param name="uniqueName">unique name</param>
        /// <param name="postScript">script run after the routine</param>
        /// <param name="transactionOption">transaction option</param>
        /// <param name="runRtnCmd">command that runs the routine</param>
        public virtual System.Data.DataSet ExecuteRoutine(string preScript, string schemaName, 
            string uniqueName,
            string postScript,
            VSTransactionOption transactionOption,
            VSCommand runRtnCmd
			)
		{
			// Packs the scripts, the caller's command and the transaction option into
			// RuntimeSettingsRoutine. It creates an execute-procedure task for this connection and
			// runs it synchronously. The first element of the returned list is cast to DataSet and
			// returned, and the result stays null when no task is created.
			if(schemaName == null || schemaName.Length == 0 ||
				uniqueName == null || uniqueName.Length == 0 || runRtnCmd == null)
			{
                VsaiDB2Trace.FncData(799, 1, "ExecuteRoutine: schemaName or uniqueName or runRtnCmd is null");
				throw new ArgumentException("ExecuteRoutine");
			}

			DataSet dsReturn = null;
			try
			{

                RuntimeSettingsRoutine toSet = new RuntimeSettingsRoutine(preScript, postScript, runRtnCmd, transactionOption);
                TaskServerDataAccess taskAccess = new TaskServerDataAccess();
                TaskExecuteRoutine taskExecuteRoutine = taskAccess.createTaskExecuteProcedure(toSet, VSServiceProvider.TaskManagerInst, this.VsConnectionInst);
               
				if(taskExecuteRoutine != null)
				{
					string errMsg = null;
					ArrayList objReturn = taskExecuteRoutine.RunSync(out errMsg);
					// An empty result list or a first element that is not a DataSet throws here,
					// and the catch below turns that into VSProviderException.
					dsReturn = (DataSet)objReturn[0];
				}	
			}
			catch(Exception e)
			{
                VsaiDB2Trace.FncData(799, 2, e.StackTrace);
				throw new VSProviderException("Error executing routine",e);
			}
			return dsReturn;
        }

        /// <summary>
        /// Same as the overload above, but builds the command first through
        /// GetDeriveResultSetRoutineCmd(schemaName, uniqueName). uniqueName must therefore be a
        /// specific name whose row has a PROCNAME, and no parameter values are set on the command
        /// here.
        /// </summary>
        public virtual System.Data.DataSet ExecuteRoutine(string preScript, string schemaName,
        string uniqueName,
        string postScript,
        VSTransactionOption transactionOption
        )
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0
                )
            {
                VsaiDB2Trace.FncData(799, 3, "ExecuteRoutine: schemaName or uniqueName is null");
                throw new ArgumentException("ExecuteRoutine");
            }

            DataSet dsReturn = null;
            try
            {
				VSCommand runRtnCmd = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
				if(runRtnCmd == null)
                {
					throw new VSProviderException("GetRunRoutineCmd returned null:" + schemaName + "." + uniqueName);
				}
                RuntimeSettingsRoutine toSet = new RuntimeSettingsRoutine(preScript, postScript, runRtnCmd, transactionOption);
                TaskServerDataAccess taskAccess = new TaskServerDataAccess();
                TaskExecuteRoutine taskExecuteRoutine = taskAccess.createTaskExecuteProcedure(toSet, VSServiceProvider.TaskManagerInst, this.VsConnectionInst);
               
				if(taskExecuteRoutine != null)
				{
					string errMsg = null;
					ArrayList objReturn = taskExecuteRoutine.RunSync(out errMsg);
					dsReturn = (DataSet)objReturn[0];
				}	
			}
			catch(Exception e)
			{
                VsaiDB2Trace.FncData(799, 4, e.StackTrace);
				throw new VSProviderException("Error executing routine",e);
			}
			return dsReturn;
		}
        #endregion


        #endregion
        #region Alter Objects
        /// <summary>
        /// Runs the supplied SQL script. When the new object allows debugging, a Properties element
        /// holding USEADMIN set to True is passed along with the script. An empty or null script
        /// result is treated as success and refreshes the tree through AddNodeToTree; a non-empty
        /// result leaves 0. A failed refresh gives -1, and script failures become
        /// VSExecuteDDLException.
        /// </summary>
        public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject, string sql)
        {
            if (oldDbObject == null || newDbObject == null)
            {
                VsaiDB2Trace.FncData(798, 1, "ExecuteAlterObject: oldDbObject or newDbObject is null");
                throw new ArgumentException("ExecuteAlterObject");
            }
            int newNode = 0;
            try
            {
                string retStr = null;
                if (newDbObject.IntDebugMode == (int)RoutineCore.DebugModeOptions.ALLOW)
                {
                    string propXmlStr = "<" + CacheElem.Properties.ToString() + "><" + CacheElem.USEADMIN.ToString() + ">" +
                        bool.TrueString + "</" + CacheElem.USEADMIN.ToString() + "></" + CacheElem.Properties.ToString() + ">";
                    retStr = VsConnectionInst.ExecuteScript(sql, propXmlStr);
                }
                else
                {
                    retStr = VsConnectionInst.ExecuteScript(sql);
                }
                if (retStr == null || retStr.Length == 0)
                {
                    try
                    {
                        // A missing schema is filled with the connection's user name before the
                        // refresh; ExecuteCreateObject uses CurrentSchema instead.
                        if (newDbObject.SchemaName == null || newDbObject.SchemaName.Length == 0)
                        {
                            newDbObject.SchemaName = VsConnectionInst.DataConn.UserName;
                        }
                        newNode = AddNodeToTree(newDbObject.SchemaName, newDbObject.Name);
                    }
                    catch
                    {
                        newNode = -1;
                    }
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(798, 2, e.StackTrace);
                throw new VSExecuteDDLException("Could not ExecuteAlterObject", e);
            }
            // -1 is returned to the caller but written to the trace as 0.
            if (newNode == -1)
            {
                VsaiDB2Trace.FncData(798, 3, 0);
            }
            else
            {
                VsaiDB2Trace.FncData(798, 3, newNode);
            }
            return newNode;
        }

        /// <summary>
        /// Returns int for new node
        /// </summary>
        /// <param name="dbObject">procedure to create</param>
        /// <param name="sql">create statement</param>
        /// <returns>item id of the new node</returns>
        public override int ExecuteCreateObject(IProcedure dbObject, string sql)
        {
            // Same flow as ExecuteAlterObject for a single new object, except that sql must be
            // non-empty and a missing schema is filled from CurrentSchema.
            if (dbObject == null || sql == null || sql.Length == 0)
            {
                VsaiDB2Trace.FncData(797, 1, "ExecuteCreateObject dbObject or sql is null");
                throw new ArgumentException("ExecuteCreateObject");
            }
            int newNode = 0;
            try
            {
                string retStr = null;
                if (dbObject.IntDebugMode == (int)RoutineCore.DebugModeOptions.ALLOW)
                {
                    string propXmlStr = "<" + CacheElem.Properties.ToString() + "><" + CacheElem.USEADMIN.ToString() + ">" +
                        bool.TrueString + "</" + CacheElem.USEADMIN.ToString() + "></" + CacheElem.Properties.ToString() + ">";
                    retStr = VsConnectionInst.ExecuteScript(sql, propXmlStr);
                }
                else
                {
                    retStr = VsConnectionInst.ExecuteScript(sql);
                }
                if (retStr == null || retStr.Length == 0)
                {
                    try
                    {
                        if (dbObject.SchemaName == null || dbObject.SchemaName.Length == 0)
                        {
                            dbObject.SchemaName = VsConnectionInst.CurrentSchema;
                        }
                        newNode = AddNodeToTree(dbObject.SchemaName, dbObject.Name);
                    }
                    catch
                    {
                        newNode = -1;
                    }
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(797, 2, e.StackTrace);
                throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
            }
            if (newNode == -1)
            {
                VsaiDB2Trace.FncData(797, 3, 0);
            }
            else
            {
                VsaiDB2Trace.FncData(797, 3, newNode);
            }
            return newNode; ;
        }



        #endregion

        public virtual VSCommand GetSetCurrentRoutineVersion(string version)
        {
            // No version-switch command exists at this level, so callers must handle a null
            // result; the method is virtual so a subclass can supply one.
            return null;
        }


        #region VSDataTable
        /// <summary>
        /// Makes sure the object table has every column the procedure views read. Missing columns
        /// are added and filled with a single space in existing rows. Columns already present keep
        /// their values.
        /// </summary>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            addVSDataTableItem(dt, "PACKAGENAME");

            addVSDataTableItem(dt, "REMARKS");
            addVSDataTableItem(dt, "ORIGIN");
            addVSDataTableItem(dt, "VERSION");
            addVSDataTableItem(dt, "ACTIVE");
            addVSDataTableItem(dt, "DEBUG_MODE");
            addVSDataTableItem(dt, "CREATEDTS");
            addVSDataTableItem(dt, "CREATEDBY");
            addVSDataTableItem(dt, "SIGNATURE");
            addVSDataTableItem(dt, "MODULENAME");

            addVSDataTableItem(dt, "PROCID");
        }

        /// <summary>
        /// Adds a string column only when no column of that name exists, then writes " " into every
        /// existing row. Rows added later get the column default, DBNull. Example: a table with two
        /// rows and no REMARKS column ends up with REMARKS = " " in both rows.
        /// </summary>
        protected static void addVSDataTableItem(DataTable dt, string name)
        {
            if (dt.Columns[name] == null)
            {
                dt.Columns.Add(name);
                if (dt.Columns[name] != null)
                {
                    foreach (DataRow drValue in dt.Rows)
                    {
                        drValue[name] = " ";
                    }
                }
            }
        }

        /// <summary>
        /// Details-table counterpart that makes sure ARRAY_LENGTH and MODULENAME exist.
        /// fixRunRtnCmd reads ARRAY_LENGTH for array parameters.
        /// </summary>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            addVSDataTableItem(dt, "ARRAY_LENGTH");
            addVSDataTableItem(dt, "MODULENAME");
        }
        #endregion


        #region Get Xml Deep
        /// <summary>
        /// Extends the details XML with options and privileges. fixIdentifiers may rewrite both
        /// names, since they are passed by ref, and the rewritten names are used for every lookup
        /// after it. Options go under the NewDataSet root, while privileges go under the first SP
        /// element. Returns an empty string when there is no SP element; other failures become
        /// VSGetObjectDetailsException.
        /// </summary>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetailsDeep");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                VsaiDB2Trace.FncData(796, 1, "GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }

            System.Xml.XmlDocument  xmlDoc = new System.Xml.XmlDocument();
            try
            {
                fixIdentifiers(ref schemaName, ref uniqueName);
                string xmlStr = GetXmlDbObjectDetails(schemaName, uniqueName);
                xmlDoc.LoadXml(xmlStr);

                string strOptions = GetOptions(schemaName, uniqueName);
                System.Xml.XmlDocument optionXmlDoc = new System.Xml.XmlDocument();
                System.Xml.XmlNode childNode;
                // A null options string skips this step, but an empty one would make LoadXml throw
                // and fail the whole call.
                if (strOptions != null)
                {
                    optionXmlDoc.LoadXml(strOptions);
                    childNode = xmlDoc.ImportNode(optionXmlDoc.DocumentElement, true);
                    xmlDoc.DocumentElement.AppendChild(childNode);
                }


                System.Xml.XmlNode tmpNode = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if (tmpNode == null)
                {
                    // Returning from inside the try skips the trace call at the end of the method.
                    return "";
                }

                // Now add privilege info ..
                string privXmlStr = GetPriv(schemaName, uniqueName);

                if (privXmlStr != null)
                {
                    System.Xml.XmlDocument privXmlDoc = new System.Xml.XmlDocument();
                    privXmlDoc.LoadXml(privXmlStr);

                    System.Xml.XmlNode privTNode;
                    // Only the first existing PRIVILEGEROUTINES child is removed, then the root of
                    // the privilege document is appended.
                    privTNode = tmpNode.SelectSingleNode("PRIVILEGEROUTINES");
                    if (privTNode != null)
                    {
                        tmpNode.RemoveChild(privTNode);
                    }

                    System.Xml.XmlNode impNode = xmlDoc.ImportNode(privXmlDoc.DocumentElement, true);
                    tmpNode.AppendChild(impNode);
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(796, 2, e.StackTrace);
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e);
            }

            VsaiDB2Trace.FncData(796, 3, xmlDoc.OuterXml);
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Same as GetXmlDbObjectDetailsDeep, but the base XML comes from GetXmlIdsDbObjectDetails
        /// with procId. Options and privileges are still looked up by schema and name only.
        /// </summary>
        public override string GetXmlIdsDbObjectDetailsDeep(string schemaName, string uniqueName, string procId)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                throw new ArgumentException("GetXmlDbObjectDetailsDeep");
            }

            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                VsaiDB2Trace.FncData(796, 1, "GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            try
            {
                fixIdentifiers(ref schemaName, ref uniqueName);
                string xmlStr = GetXmlIdsDbObjectDetails(schemaName, uniqueName, procId);
                xmlDoc.LoadXml(xmlStr);

                string strOptions = GetOptions(schemaName, uniqueName);
                System.Xml.XmlDocument optionXmlDoc = new System.Xml.XmlDocument();
                System.Xml.XmlNode childNode;
                if (strOptions != null)
                {
                    optionXmlDoc.LoadXml(strOptions);
                    childNode = xmlDoc.ImportNode(optionXmlDoc.DocumentElement, true);
                    xmlDoc.DocumentElement.AppendChild(childNode);
                }


                System.Xml.XmlNode tmpNode = xmlDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if (tmpNode == null)
                {
                    return "";
                }

                // Now add privilege info ..
                string privXmlStr = GetPriv(schemaName, uniqueName);

                if (privXmlStr != null)
                {
                    System.Xml.XmlDocument privXmlDoc = new System.Xml.XmlDocument();
                    privXmlDoc.LoadXml(privXmlStr);

                    System.Xml.XmlNode privTNode;
                    privTNode = tmpNode.SelectSingleNode("PRIVILEGEROUTINES");
                    if (privTNode != null)
                    {
                        tmpNode.RemoveChild(privTNode);
                    }

                    System.Xml.XmlNode impNode = xmlDoc.ImportNode(privXmlDoc.DocumentElement, true);
                    tmpNode.AppendChild(impNode);
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(796, 2, e.StackTrace);
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e);
            }

            VsaiDB2Trace.FncData(796, 3, xmlDoc.OuterXml);
            return xmlDoc.OuterXml;
        }


        /// <summary>
        /// Sets the connection's routine privilege provider to the routine-privilege type and to
        /// the procedure key columns, then reads the string through getEmbeddedObjectsStr. Options
        /// and result sets are read through the VSCache variant instead.
        /// </summary>
        public virtual string GetPriv(string schemaName, string uniqueName)
        {
            VSPrivilege privileges = VsConnectionInst.PrivilegeRoutineObjectProvider;
            privileges.VSCacheElementColumnStr = ObjectType.PRIVILEGEROUTINE.ToString();
            privileges.ObjectTypeVal = ObjectType.PRIVILEGEROUTINE;
            privileges.NameColumnName = NameColumnName;
            privileges.SchemaColumnName = SchemaColumnName;
            return getEmbeddedObjectsStr(privileges, schemaName, uniqueName);
        }
        #endregion

        /// <summary>
        /// Builds the drop command. With modules supported and a second schema part that is not the
        /// marker, the procedure is dropped from its module with unformatted names. Example: schema
        /// S.M and name P give "ALTER MODULE S.M", a line break, then "   DROP PROCEDURE P".
        /// Otherwise the text is "drop specific procedure " followed by the formatted schema, a dot
        /// and the formatted name.
        /// </summary>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(795, 1, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }

            string sqlGetDbObjetcStr = "drop specific procedure ";
            DataConn dcTmp = VsConnectionInst.DataConn;
            if (dcTmp.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.ModuleSupported))
            {
                string[] schemaNameSplitted = schemaName.Split('.');
                if (schemaNameSplitted.Length > 1 && !MODULE_IGNORE.Equals(schemaNameSplitted[1]))
                {
                    sqlGetDbObjetcStr = "ALTER MODULE " + schemaName + "\r\n";
                    sqlGetDbObjetcStr += "   DROP PROCEDURE " + uniqueName;
                    return GetSQLCommand(sqlGetDbObjetcStr);
                }
            }
            string newSchemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            string newUniqueName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
            VsaiDB2Trace.FncData(795, 2, sqlGetDbObjetcStr + newSchemaName + "." + newUniqueName);
            return GetSQLCommand(sqlGetDbObjetcStr + newSchemaName + "." + newUniqueName);
        }


        /// <summary>
        /// Gets a data reader over the cached details of a result set
        /// </summary>
        /// <param name="schemaName">schema name</param>
        /// <param name="uniqueName">unique name</param>
        /// <param name="resultSetName">result set name</param>
        /// <returns>data reader, or null</returns>	
        public virtual Microsoft.VisualStudio.Data.DataReader GetDataReaderRSDetails(string schemaName, string uniqueName, string resultSetName)
        {
            // Reads the stored result-set XML and keeps only the elements that resultSetName
            // selects as an XPath relative to the root. These are copied under a new RESULTSETS
            // root, parsed into a table and exposed as a data reader. If nothing is stored,
            // LoadXml fails on the null or empty string. Returns null when the parse gives no
            // table.
            Microsoft.VisualStudio.Data.DataReader dataReader = null;
            VSRoutineRS rsRoutine = new VSRoutineRS(VsConnectionInst);
            rsRoutine.NameColumnName = NameColumnName;
            rsRoutine.SchemaColumnName = SchemaColumnName;
            string origResultsXmlStr = getEmbeddedObjectsVSCacheStr(rsRoutine, schemaName, uniqueName);

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(origResultsXmlStr);
            System.Xml.XmlNodeList xnl = doc.DocumentElement.SelectNodes(resultSetName);
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode suppInfo = xmlDoc.CreateElement("RESULTSETS");
            xmlDoc.AppendChild(suppInfo);
            foreach (System.Xml.XmlNode xn1 in xnl)
            {
                System.Xml.XmlNode tmpNode = xmlDoc.ImportNode(xn1, true);
                suppInfo.AppendChild(tmpNode);
            }
            DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xmlDoc.OuterXml);
            if (dt != null)
            {
                DataConn objDcTmp = VsConnectionInst.DataConn;
                if (objDcTmp.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.ModuleSupported))
                {
                    // MODULENAME is added, filled with spaces, only when the connection supports
                    // modules.
                    VSProc.addVSDataTableItem(dt, "MODULENAME");
                }                
                dataReader = VSProviderUtil.GetVSDataReaderFromDataTable(dt);
            }

            return dataReader;
        }

        

        #region Source
        /// <summary>
        /// Gets the source of the procedure
        /// </summary>
        /// <param name="obj">procedure</param>
        /// <returns>source text</returns>
        public override string GetSource(IProcedure obj)
        {
            // For a procedure in a module, the source is looked up under the quote-stripped
            // schema, a dot and the module name. Example: schema S and module M give S.M. The
            // returned string is first tried as a file path; if reading fails, the string itself
            // is used as the source text. Grant and revoke statements are appended when
            // authorization is supported.
            if (obj == null)
            {
                VsaiDB2Trace.FncData(794, 1, "GetSource: obj is null");
                throw new ArgumentException("GetSource");
            }
            string schema;
            if (obj.ModuleName != null && obj.ModuleName.Trim().Length > 0)
            {
                schema = obj.SchemaName.Replace("\"", " ").Trim() + "." + obj.ModuleName;
            }
            else
            {
                schema = obj.SchemaName;
            }
            string src = GetRoutineSource(schema, obj.SpecificName, obj.Name);
            string retStr = null;
            try
            {
                retStr = File.ReadAllText(src);
            }
            catch
            {
                retStr = src;
            }
            if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Authorization))
            {
                retStr += generateGrantRevokeStatement_ForPrivileges(VsConnectionInst.DataConn, obj);
            }
            VsaiDB2Trace.FncData(794, 2, retStr);
            return retStr;
        }


        /// <summary>
        /// Version overload: schema and specific name are passed as they are with the version,
        /// without the module handling done above.
        /// </summary>
        public override string GetSource(IProcedure obj, string version)
        {
            if (obj == null)
            {
                VsaiDB2Trace.FncData(794, 3, "GetSource: obj is null");
                throw new ArgumentException("GetSource");
            }
            string src = GetRoutineSource(obj.SchemaName, obj.SpecificName, obj.Name, version);
            string retStr = null;
            try
            {
                retStr = File.ReadAllText(src);
            }
            catch
            {
                retStr = src;
            }
            if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Authorization))
            {
                retStr += generateGrantRevokeStatement_ForPrivileges(VsConnectionInst.DataConn, obj);
            }
            VsaiDB2Trace.FncData(794, 4, retStr);
            return retStr;

        }

        /// <summary>
        /// This overload looks the source up by the schemaName argument and the object's name,
        /// without the specific name, then applies the same file-or-text and grant handling.
        /// </summary>
        public override string GetSource(IProcedure obj, string schemaName, bool isIDS)
        {
            if (obj == null)
            {
                VsaiDB2Trace.FncData(794, 5, "GetSource: obj is null");
                throw new ArgumentException("GetSource");
            }
            string src = GetRoutineSource(schemaName, obj.Name);
            string retStr = null;
            try
            {
                retStr = File.ReadAllText(src);
            }
            catch
            {
                retStr = src;
            }
            if (VsConnectionInst.IsFeatureSupported(ProviderFeature.Authorization))
            {
                retStr += generateGrantRevokeStatement_ForPrivileges(VsConnectionInst.DataConn, obj);
            }
            VsaiDB2Trace.FncData(794, 6, retStr);
            return retStr;
        }


        /// <summary>
        /// Generates the commented-out drop statement for the procedure.
        /// </summary>
        /// <param name="dbObject">procedure</param>
        /// <returns>drop source</returns>
        public override string GetDropSource(IProcedure dbObject)
        {
            // Builds a drop script whose first line starts with "--". The separator comes from
            // user settings and falls back to "@". Example with schema S, name P and "@": "-- DROP
            // PROCEDURE S.P", then "@", "COMMIT" and "@" on separate lines, all passed to
            // GenerateDrop.
            string dropSql = "-- DROP ";
            // Get statement separator
            string stmtSeparator;
            if (!UserSettingsUtil.getStatementSeparator(out stmtSeparator))
            {
                stmtSeparator = "@";      // @ is the default statement separator
            }

            string schemaName = dbObject.SchemaName;
            // Add '.'
            if (schemaName != null && !schemaName.Trim().Equals(""))
            {
                schemaName += ".";
            }
            dropSql += "PROCEDURE " + schemaName
                + dbObject.Name + "\r\n" + stmtSeparator + "\r\nCOMMIT\r\n" + stmtSeparator + "\r\n";
            return VSProviderUtil.GenerateDrop(dropSql);
        }

        #endregion

        #region Moniker
        public virtual string GenerateMoniker(
            string name,
            string schema,
            string specificName,
            string connectionGuid,
            string providerName,
            string specificSchema,
			string version)
        {
            // Packs the identifying values into a Moniker of the procedure type and returns its
            // string form. The argument order must match the Moniker constructor's.
            Moniker m = new Moniker(Moniker.SPType, name, schema, specificName, connectionGuid, providerName, specificSchema, version);
            return m.ToString();
        }
        #endregion

        #region Grant
        /// <summary>
        /// Returns grant and revoke text for the procedure's privilege list, taken from the
        /// connection's routine privilege provider. The result is an empty string when the
        /// connection or provider is missing, and also on any error, which is only traced.
        /// GetSource appends the result directly, so a failure here never stops source retrieval.
        /// </summary>
        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, IProcedure sp)  
        {
            string res = "";
            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSPrivilege priv = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (priv != null)
                    {
                        res += priv.GetGrantRevokeStatement(
                            sp.ListOfPrivileges,
                            sp);
                    }
                }
            }
            catch (Exception e) {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.AuthorizationView).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(793, 1, e.StackTrace);
            }
            return res;
        }
        #endregion


        #region GetResultSetDef

        /// <summary>
        /// Gets a dataset describing the result set definitions of the specified procedure
        /// </summary>
        /// <param name="vsConnection">connection</param>
        /// <param name="schemaName">schema name, optionally followed by the module name</param>
        /// <param name="procName">procedure name</param>
        /// <returns>dataset for the result set definition</returns>
        public DataSet getResultSetDefDataset(VSConnection vsConnection, string schemaName, string procName)
        {
            // Uses the given connection's procedures provider, not necessarily this object, to
            // build and run a derive command. procName is passed where the specific name is
            // expected, so its row must carry a PROCNAME. Unlike deriveRs, this method adds no
            // RSName column and does not clean Type values.
            VSCommand deriveCommand = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, procName);
            DataSet dataSet = deriveCommand.DeriveResultSets();

            if (dataSet == null || dataSet.Tables == null || dataSet.Tables.Count == 0)
            {
                throw new EnumerateException("DeriveProcResultSets returned no info");
            }

            // Only the first table is tagged; any further result-set tables are returned
            // unchanged.
            dataSet.Tables[0].Columns.Add(new DataColumn("PROCSCHEMA", typeof(string)));
            dataSet.Tables[0].Columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
            dataSet.Tables[0].Columns.Add(new DataColumn("MODULENAME", typeof(string)));

            // Split the schema name and the module name
            string[] schemaNameSplitted = schemaName.Split('.');
            string pureSchemaName = schemaNameSplitted[0];
            string pureModuleName = "";
            if (schemaNameSplitted.Length > 1 && !MODULE_IGNORE.Equals(schemaNameSplitted[1]))
            {
                pureModuleName = schemaNameSplitted[1];
            }
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                dr["PROCSCHEMA"] = pureSchemaName;
                dr["SPECIFICNAME"] = procName;
                dr["MODULENAME"] = pureModuleName;
            }

            return dataSet;
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Walks every cell of every table and replaces values whose runtime class name is
        /// RuntimeType, which is the runtime class of System.Type instances, with the type's short
        /// name. Example: a cell holding typeof(Int32) becomes "Int32". An error, such as the
        /// column rejecting a string, is traced and swallowed and leaves the set partly converted.
        /// The ref parameter is never reassigned.
        /// </summary>
        public void cleanUpDatasetForMsBug(ref DataSet ds)
        {
            if (ds == null)
            {
                throw new ArgumentException("cleanUpDatasetForMsBug");
            }
            try
            {
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    for (int j = 0; j < ds.Tables[i].Columns.Count; j++)
                    {
                        foreach (DataRow dr in ds.Tables[i].Rows)
                        {
                            if (dr[j].GetType().Name.ToUpperInvariant().Equals("RUNTIMETYPE"))
                            {
                                Type type = dr[j] as Type;
                                if (type != null)
                                {
                                    dr[j] = type.Name;
                                }
                                else
                                {
                                    // This branch is taken when the RuntimeType value cannot be
                                    // read as Type, and then the cell is cleared to DBNull.
                                    dr[j] = DBNull.Value;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Could not cleanUpDatasetForMsBug:" + e.Message);
                VsaiDB2Trace.FncData(792, 1, "Could not cleanUpDatasetForMsBug:" + e.Message);
            }
        }
        #endregion

        #region Debug
        /// <summary>
        /// checks if the binary data as well corresponds to a large object
        /// </summary>
        /// <param name="par">parameter</param>
        /// <returns>false</returns>			
        public virtual bool IsLarge(System.Data.Common.DbParameter par)
        {
            // No parameter is reported as large at this level; the method is virtual so a subclass
            // can change the answer.
            return false;
        }

        /// <summary>
        /// check if the data type is xml
        /// </summary>
        /// <param name="par">parameter</param>
        /// <returns>true if the parameter is of type xml</returns>
        public virtual bool IsXml(System.Data.Common.DbParameter par)
        {
            // True only when DbType is Xml. par must not be null, because it is read without a
            // check.
            if (par.DbType == DbType.Xml)
            {
                return true;
            }
            return false;
        }

        public virtual void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            // Both outputs are always false here, so no debug command is shown or enabled at this
            // level.
            visible = enabled = false;
        }

        /// <summary>
        /// Gets the body offset for debugger
        /// </summary>
        /// <returns>0</returns>
        public virtual int GetProcedureBodyOffsetForDebugger()
        {
            // Returns 0 as the body offset; the method is virtual, so a subclass can report
            // another offset.
            return 0;
        }
        #endregion
    }
}

namespace IBM.Data.Tools.db2vcmui.gui
{
	/**
	 * Summary description for DB2SchemaConnComboBox.
	 */
	using String = System.String;
	using StringBuilder = System.Text.StringBuilder;
	using SortedList = System.Collections.SortedList;
	using ArrayList = System.Collections.ArrayList;
	using Hashtable = System.Collections.Hashtable;

	using DB2Parameter = IBM.Data.DB2.DB2Parameter;
	using DB2Command = IBM.Data.DB2.DB2Command;
	using DB2ParameterCollection = IBM.Data.DB2.DB2ParameterCollection;
	using DB2Type = IBM.Data.DB2.DB2Type;
	using DB2Param = IBM.Data.Tools.BravoZa.DB2Param;
	using DB2SQLParserParameterObjectClass = IBM.Data.Tools.BravoZa.DB2SQLParserParameterObjectClass;
	using GUtilities = IBM.Data.Tools.db2vcmui.gutilities.GUtilities;
	using IBMDB2DataType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType;
	using ModelConn = IBM.Data.Tools.db2vcxml.ModelConn;

	using Model = IBM.Data.Tools.db2vmdlx.Model;
	using Filter = IBM.Data.Tools.db2vcxml.Filter;
	using ObjectType = IBM.Data.Tools.db2vcxml.ObjectType;
	using CacheElem = IBM.Data.Tools.db2vcxml.CacheElem;
	using DataConnect = IBM.Data.Tools.db2vcnui.IBMVSWidgetManagerXML;

	using XmlUtil = IBM.Data.Tools.db2vcxml.XmlObjectUtil;
	using UserSettingsUtil = IBM.Data.Tools.db2vcxml.UserSettingsUtil;
	using DbPlatformVersion = IBM.Data.Tools.db2vcxml.DbPlatformVersion;
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	using VSConnection = IBM.Data.Tools.Provider.Common.VSConnection;

	using _CNLS = IBM.Data.Tools.db2vutlx._CNLS;
	using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;
	using System.Windows.Forms;

	using System.Xml;
	using System.Text;
	using System.IO;
	using System;
	using UIUtilities = IBM.Data.Tools.Utilities.Common.UIUtilities;

    public class DB2SchemaConnComboBox : UserControl
    {
        public delegate void DB2PlatformIDDelegate(object sender, OSPlatformID platformID, DbPlatformVersion dbVersionID);
	    public delegate void  DB2SchemaChangedDelegate
							(object sender, 
							 String schemaName);

	    public event DB2PlatformIDDelegate OnOSPlatformChanged
	    {
	        add { eventObj += value; }
	        remove { eventObj -= value; }
	    }
	    public event DB2SchemaChangedDelegate OnDB2SchemaChanged
	    {
	        add { eventObjSchemaChanged += value; }
	        remove { eventObjSchemaChanged -= value; }
	    }
		public event DB2SchemaChangedDelegate OnDB2SchemaBoxLostFocus
		{
		    add { focusObjSchemaChanged += value; }
		    remove { focusObjSchemaChanged -= value; }
		}

        public System.Windows.Forms.ComboBox SchemaBoxComboBox;
        public string CurrentValue
        {
            get
            {
                return SchemaBoxComboBox.Text;
            }
            set
            {
                SchemaBoxComboBox.Text = value;
            }
        }

        public static string DB2ParamDirectionToMode(string pDir)
        {
            return GetTheTrueVSModeValue(pDir,true);
        }


        /// <summary>
        /// Maps a DB2Param mode constant to its localized display string. If nothing matches, this
        /// gives the IN string when provideADefault is set and null otherwise. pDir must not be
        /// null.
        /// </summary>
        public static string GetTheTrueVSModeValue(string pDir, bool provideADefault)
        {
            if (pDir.Equals(DB2Param.NMP_PARAM_MODE_IN))
            {
                return (CNLS.loadString("NMP_PARAM_TYPE_IN"));
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_IN_OUT))
            {
                return(CNLS.loadString("NMP_PARAM_TYPE_IN_OUT"));
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_OUT))
            {
                return(CNLS.loadString("NMP_PARAM_TYPE_OUT"));
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_RETURN_VALUE))
            {
                return (CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE"));
            }
            // if all else fails, provide a default value.
            //
            if (provideADefault)
            {
                return(CNLS.loadString("NMP_PARAM_TYPE_IN"));
            }
            return null;
        }

        public static DB2Param ConvertDB2ParameterToVSDB2Param(DB2Parameter param)
        {
            DB2Param aParam   = new DB2Param();
            aParam.paramName  = param.ParameterName;
            aParam.SourceColumn = param.SourceColumn;

            // PQ47136: In this situation, we restore the name now as the SourceColumn.
            if (aParam.paramName != null && aParam.paramName.StartsWith("@") && 
                aParam.SourceColumn != null && aParam.SourceColumn.Trim().Length != 0)
                aParam.paramName = aParam.SourceColumn;
            
            aParam.Type       = param.DB2Type.ToString();
           
            aParam.paramLength    = param.Size;
            if (aParam.Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || 
                aParam.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
            {
                aParam.paramPrecision = param.Precision;
                aParam.paramScale   = param.Scale;
            }
            else if (param.Size <= 0)
            {
                // For types other than DECIMAL and FLOAT, a non-positive Size falls back to
                // Precision as the length.
                aParam.paramLength = param.Precision;
            }

            aParam.SourceVersion = param.SourceVersion.ToString();
            aParam.IsNullable	 = param.IsNullable;

            // Scale is copied for every type, not only DECIMAL and FLOAT.
            aParam.paramScale    = param.Scale;


            // Direction goes through the default-providing lookup, so an unmatched direction is
            // reported as IN.
            aParam.paramMode     = DB2ParamDirectionToMode(param.Direction.ToString());

            return aParam;
        }

        /// <summary>
        ///  This converts the returns from a Command.Parameters.  
        ///  We have a backward data model where the SP Editor is working off some kind of a back door implementation 
        ///  to the code base.  In this case, we take what we have and convert that for use of the SP Editor's parameter model.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static ArrayList CovertDB2CMDParamsToDB2SPParamsArray(DB2Command cmd)
        {
            ArrayList list = new ArrayList();
            DB2ParameterCollection paramCollections = cmd.Parameters;

            int size = paramCollections.Count;
            DB2Param tDB2Param;
            SortedList paramNames = new SortedList();
            for (int i=0; i<size; i++)
            {
                DB2Parameter param = paramCollections[i];
                tDB2Param = ConvertDB2ParameterToVSDB2Param(param);
                if (paramNames.Contains(tDB2Param.paramName))
                {
                    // Repeated names get a running suffix so each entry stays distinct: parameters
                    // named P, P, P become P, P1, P2. The stored counter is the last suffix used
                    // for that base name.
                    int counter = (int) paramNames[tDB2Param.paramName];
                    string baseName = tDB2Param.paramName;
                    do { counter++; } while (paramNames.Contains(baseName + counter.ToString()));
                    // SortedList has no in-place update through Add, so the old count is removed
                    // before the new one is added.
                    paramNames.Remove(baseName);
                    paramNames.Add(baseName,counter);
                    // The suffixed name is stored too, so a later parameter with that name is renamed.
                    tDB2Param.paramName = baseName + counter.ToString();
                    paramNames.Add(tDB2Param.paramName,0);
                }
                else
                {
                    paramNames.Add(tDB2Param.paramName,0);
                }

                // Order positions are 1-based and follow the command's collection order.
                tDB2Param.paramOrderPosition = i + 1;
                list.Insert(i,tDB2Param);
            }
            return list;
        }



        public static SortedList CovertDB2CMDParamsToDB2SPParams(DB2Command cmd)
        {
            SortedList list = new SortedList();
            DB2ParameterCollection paramCollections = cmd.Parameters;


            int size = paramCollections.Count;
            DB2Param tDB2Param;
            for (int i=0; i<size; i++)
            {
                DB2Parameter param = paramCollections[i];
                tDB2Param = ConvertDB2ParameterToVSDB2Param(param);
                tDB2Param.paramOrderPosition = i+1;
                // Keys are the zero-based indexes, so the sorted order of the list matches the
                // command's parameter order.
                list.Add(i,tDB2Param);
            }
            return list;
        }


        /// <summary>
        ///  This function just does a carbon copy of the parser object into our DB2Param object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DB2Param DB2SQLParserParamItemObjectToDB2Param(DB2SQLParserParameterObjectClass obj)
        {
            DB2Param aParam      = new DB2Param();
            aParam.paramName     = obj.Name;
            aParam.m_db2Type     = obj.DB2DataType;
            aParam.paramLength   = obj.DB2DataType.Length;
            aParam.NoNameChangedAllowed = obj.NoNameChangedAllowed;
            if (aParam.Type.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || 
                aParam.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
            {
                aParam.paramPrecision = obj.DB2DataType.Precision;
                // DECIMAL and FLOAT keep their size in paramPrecision and leave the length at 0,
                // the same layout ConvertVSDB2ParamToDB2Parameter reads back.
                aParam.paramLength = 0;
            }


            aParam.SourceColumn  = obj.SourceColumn;
            aParam.IsNullable	 = obj.Nullable;

            // Parameters built from the parser always start in IN mode.
            aParam.paramMode     = CNLS.loadString("NMP_PARAM_TYPE_IN");
            return aParam;
        }


        /// <summary>
        /// This function takes in the String representation of the ParamDirection and returns back
        /// a value in the framework's ParameterDirection.
        /// </summary>
        /// <param name="pDir"></param>
        /// <returns></returns>
        private static System.Data.ParameterDirection getParamDir(String pDir)
        {
            // A null or unmatched mode is treated as Input.
            if (pDir == null)
            {
                return (System.Data.ParameterDirection.Input);
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_IN))
            {
                return (System.Data.ParameterDirection.Input);
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_OUT))
            {
                return (System.Data.ParameterDirection.Output);
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_IN_OUT))
            {
                return (System.Data.ParameterDirection.InputOutput);
            }
            else if (pDir.Equals(DB2Param.NMP_PARAM_MODE_RETURN_VALUE))
            {
                return (System.Data.ParameterDirection.ReturnValue);
            }
            return (System.Data.ParameterDirection.Input);
        }

        public static DB2Parameter ConvertVSDB2ParamToDB2Parameter(DB2Param param)
        {
            String tName 	= param.Type;
			String localTName	= param.paramName;
			String localCName	= param.SourceColumn;
			DB2Type localTType  = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum(tName);
            int localTLength	= param.paramLength;
			int localScale		= param.paramScale;
            bool bnullable      = param.IsNullable;

            int precision;
            if (tName.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL) || 
                tName.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
            {
                // For DECIMAL and FLOAT, paramLength carries the precision. paramPrecision is used
                // only when that length is 0, and the length sent to the provider becomes 0.
                precision  = param.paramLength;
                if (precision == 0)
                    precision = param.paramPrecision;
                localTLength = 0;
            }
            else
            {
                precision = 0;
            }

            String localTMode	= param.ParamXMLMode;
			System.Data.ParameterDirection localPDirection = getParamDir(localTMode);

            object valueObject = param.Db2ValueObject;
            // A missing value is sent as DBNull so the provider receives an SQL null.
            if (valueObject == null)
                valueObject = System.DBNull.Value;
			
			// Precision and scale are passed as bytes, so they must lie within 0..255 to keep
			// their value.
			DB2Parameter parameter = new DB2Parameter(localTName,
                                                      localTType,
                                                      localTLength,
		                                              localPDirection,
		                                              bnullable,
		                                              ((byte) precision),
		                                              ((byte) localScale),
		                                              localCName,
		                                              param.SourceDataRowVersion,valueObject);
                                                       
            			
			return parameter;
        }

        public SortedList ListOfSchemaObjects = new SortedList();

        private DB2PlatformIDDelegate eventObj;
        private DB2SchemaChangedDelegate eventObjSchemaChanged;
        private DB2SchemaChangedDelegate focusObjSchemaChanged;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public bool m_OS390 = false;
        public bool m_AS400 = false;
        public bool m_LUW = false;
        public bool m_IDS = false;

        DbPlatformVersion m_dbPlatformVersion;
        private SortedList m_listOfModelConns;
		private bool m_ignoreEvent = false;
        Model m_model = null;

        public int MaxCharsAllowed = 128;

        private string m_currentConnXML;
        private XmlDocument m_xmlConnDoc;

        public bool CacheTableLoading;
        public bool CacheProcLoading;
        public bool CacheViewLoading;
        public bool ListSchemasWithPrimaryKeysOnly;
        public bool IncludeSystemSchemas;
        public string DefaultSchemaName;

        public DB2SchemaConnComboBox()
	    {
		    InitializeComponent();	
	    }


        public DB2SchemaConnComboBox(string connXML)
        {
            InitializeComponent();
            internalInitialization(connXML);
        }
// --------------------------------------------------------------------------
        private void basicInternalInitialization()
        {
            SchemaBoxComboBox.MaxLength = MaxCharsAllowed;
            _CNLS.SetControlsImeModeProperty(this);
            UserSettingsUtil.setFontForControl(this); 
            m_xmlConnDoc                       = null;
            m_listOfModelConns                 = new SortedList();
		}
// --------------------------------------------------------------------------
        private void internalInitialization(string connXML)
        {
            // The maximum text length follows the SQL identifier length that GUtilities reports
            // for this connection.
            MaxCharsAllowed =  GUtilities.GetTheDefaultSQLIdentifierLength(connXML);

            ListSchemasWithPrimaryKeysOnly = false;
            basicInternalInitialization();
            PopulateTheSchemaComboBox(connXML);                                      // this we need
		}

         /// <summary>
        /// Returns true if the schemaName is one of the schemas known to this control.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <returns></returns>
        public bool ValidateTheSchemaName(string schemaName)
        {
            // Names are compared in their formatted form, the same form used as keys when schemas
            // are added.
            schemaName = Utilities.FormatUserIdentifier(schemaName);
            if (schemaName == null || schemaName.Trim().Length== 0)
                return false;

            return (m_listOfModelConns.Contains(schemaName));
         }
       #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2SchemaConnComboBox));
            this.SchemaBoxComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // SchemaBoxComboBox
            // 
            resources.ApplyResources(this.SchemaBoxComboBox, "SchemaBoxComboBox");
            this.SchemaBoxComboBox.FormattingEnabled = true;
            this.SchemaBoxComboBox.Name = "SchemaBoxComboBox";
            this.SchemaBoxComboBox.SelectedIndexChanged += new System.EventHandler(this.SchemaBoxComboBox_IndexChanged);
            this.SchemaBoxComboBox.LostFocus += new System.EventHandler(this.SchemaBoxComboBox_LostFocus);
            this.SchemaBoxComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SchemaBoxComboBox_KeyUp);
            this.SchemaBoxComboBox.TextChanged += new System.EventHandler(this.SchemaBoxComboBox_TextChanged);
            // 
            // DB2SchemaConnComboBox
            // 
            this.Controls.Add(this.SchemaBoxComboBox);
            this.Name = "DB2SchemaConnComboBox";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
     #endregion

        /// <summary>
        /// Returns back the platform bound by the schemaName.  If no schemaName can be found,
        /// it will return back the default platform which is DB2 LUW.
        /// </summary>
  	    public OSPlatformID GetSchemaConnPlatformID(String schemaName)
	    {
            // The version is reset first so that every early return reports UNKNOWN alongside LUW.
            m_dbPlatformVersion = DbPlatformVersion.NONE;
		    if (schemaName == null || schemaName.Trim().Length == 0)
                return (OSPlatformID.LUW);

            schemaName = Utilities.FormatUserIdentifier(schemaName.Trim());
            if(!m_listOfModelConns.Contains(schemaName))
                return OSPlatformID.LUW;

            //---------------------------------------------------------------------
            ModelConn mc = (ModelConn)m_listOfModelConns[schemaName];
            if (mc == null)
                return OSPlatformID.LUW;

            m_dbPlatformVersion = GUtilities.GetThePlatformDBInfo(mc, out m_OS390, out m_AS400,out m_LUW,out m_IDS);
		    
            //---------------------------------------------------------------------

		    if (m_OS390)
                return OSPlatformID.OS390;
            if (m_AS400)
                return OSPlatformID.AS400;

            return OSPlatformID.LUW;
	    }
        /// <summary>
		///  This function here was taken from the configManager becuase we want to use the XML
		///  that the user has already decided on as being his connection string rather than
		///  having us attempt to naively go thru the config file and look up the same information.
		/// </summary>
		private void setTheCurrentXML(ref string schema)
		{
			// Blank or unknown schemas leave CurrentConnXML unchanged.
			if (schema == null || schema.Trim().Length == 0 )
                return;
            if (!m_listOfModelConns.Contains(schema))
                return;

			// retrieve just the DATABASE node from both DOM objects
			// and if the connName values are the same...
			//---------------------------------------------------
			string dataConnX = "/"+DataConnect.DATACONNECTION;
			// Only the data-connection node of the stored document is rewritten and serialized
			// into CurrentConnXML.
			XmlNode dConDOM_DbInstance = m_xmlConnDoc.SelectSingleNode(dataConnX);

            ModelConn mc = (ModelConn)m_listOfModelConns[schema];

            if (mc == null)
                return;

            // sets a specific schema to the model conn object in order to allow capture the code page //PQ67623
            ModelConn clone = mc.Clone();
            clone.DefaultSchema = schema;
            XmlUtil.setNodeFromModelConn(m_xmlConnDoc,clone,ref dConDOM_DbInstance);
            mc = null;
			//---------------------------------------------------
			if (dConDOM_DbInstance != null)
			{
				// [BEGIN POTENTIAL ROOM FOR PERFORMANCE ENHANCEMENTS]
				//
				//The following section filters out the config_DBConnection
				//from the COnfigXML.	It then stores the filtered XML in CurrentConnXML
				StringBuilder writer = new StringBuilder(100);
				StringWriter sWriter = new StringWriter(writer);
                XmlTextWriter pWriter = new XmlTextWriter(sWriter);
					
				dConDOM_DbInstance.WriteTo(pWriter);
                 //PQ70686
                 CurrentConnXML = writer.ToString();
                pWriter.Close();

				// [END POTENTIAL ROOM FOR PERFORMANCE ENHANCEMENTS]
			}//if (dConDOM_DbInstance != null)

		}
			
		private void SchemaBoxComboBox_IndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				string schema = DB2SchemaName; //SchemaBoxComboBox.Text;
				if (m_ignoreEvent || m_listOfModelConns == null)
					return;
				if (eventObjSchemaChanged != null)
				{
                    eventObjSchemaChanged(this,schema);
				}
			}
			catch(Exception)
			{
			}

		}
		public string DB2SchemaName
		{
		    get
			{
				return(Utilities.FormatUserIdentifier(SchemaBoxComboBox.Text));
			}
		    set
			{
				if (value != null)
					SchemaBoxComboBox.Text = Utilities.FormatUserIdentifier(value);
				else
					SchemaBoxComboBox.Text = Utilities.FormatUserIdentifier(value);
			}
		}
		/// <summary>
		/// Returns the current SchemaObject on which the ws is working on.
		/// </summary>
		public SchemaObject m_urrentSchemaObject = null;
        public SchemaObject CurrentSchemaObject
		{
			get 
			{
				if (ListOfSchemaObjects.Contains(DB2SchemaName))
					return((SchemaObject)ListOfSchemaObjects[DB2SchemaName]);

				return(null);
	
			}
		}
		private void SchemaBoxComboBox_LostFocus(object sender, System.EventArgs e)
		{
		    try
			{
				string schema = Utilities.FormatUserIdentifier(SchemaBoxComboBox.Text);
				setTheCurrentXML(ref schema);
				
				// Set the text to the new schema value that may have been entered by the user.
				// -----------------------------------------
				m_ignoreEvent = true;
				SchemaBoxComboBox.Text = schema;
				m_ignoreEvent = false;
				
				// Call back on a changed event save with LostFocus to the actual new schema that the user
				// has entered or selected.
				//--------------------------------------------------------------------------------------------
				if (focusObjSchemaChanged != null)
				{
					focusObjSchemaChanged(this,schema);
				}
			}
			catch(Exception)
			{
				
			}

		}

		/// <summary>
		///  This method can be called when the process of populating the schema is done after the control
		///  has been activated.
		/// </summary>
		public void NotifyTheOwnerOfOSPlatformChange()
		{
			// Listeners get the platform even when the text is blank or unknown, in which case it
			// is LUW with an UNKNOWN version.
			OSPlatformID newVal = GetSchemaConnPlatformID(SchemaBoxComboBox.Text);
			if (eventObj != null)
			{
				
				// Please note that we fired and UI event here !!
				eventObj(this,newVal, m_dbPlatformVersion);
			}
			
			// As soon as the user has enter a valid Schema, then we add the schema to the combobox.
			if (SchemaBoxComboBox.Text == null || SchemaBoxComboBox.Text.Trim().Length == 0)
				return;
			
			// Text not yet in the list, other than a lone quote, is added as a schema and
			// announced through the schema-changed event.
			if (!SchemaBoxComboBox.Items.Contains(SchemaBoxComboBox.Text) && !SchemaBoxComboBox.Text.Trim().Equals("\""))
			{
				AddSchema(SchemaBoxComboBox.Text.Trim());
				DB2SchemaName = SchemaBoxComboBox.Text.Trim();			
				if (eventObjSchemaChanged != null)
				{
					eventObjSchemaChanged(this,DB2SchemaName);
				}
			}
		}
		public string CurrentConnXML
		{
			get
			{
				return m_currentConnXML;
			}
			set
			{
				// The raw value is kept, but the document is parsed only on the first set. Later
				// assignments do not reload m_xmlConnDoc until basicInternalInitialization resets
				// it to null. A null value parses as an empty CONFIG_DBCONNECTION element.
				m_currentConnXML = value;
				if(value==null)
					value = "<" + CacheElem.CONFIG_DBCONNECTION.ToString() + "/>";
				if (m_xmlConnDoc == null)
				{
					m_xmlConnDoc = new System.Xml.XmlDocument();
					m_xmlConnDoc.LoadXml(value);
				}
			}
		}

        public void PopulateTheSchemaComboBox(string connXML)
        {
            PopulateTheSchemaComboBox(connXML, false, false, false);
        }

        /// <summary>
        /// Fills the box from a live connection. The SchemaObjects have no ModelConn, and
        /// m_listOfModelConns stays empty, so the ModelConn-based lookups find nothing.
        /// </summary>
        public void PopulateTheSchemaComboBox(VSConnection vsConnInst)
        {
            if (vsConnInst != null)
            {
                System.Collections.ArrayList sList;
                UIUtilities.GetListOfSchemas(vsConnInst.DataConn, out sList);
                ListOfSchemaObjects.Clear();
                basicInternalInitialization();
                if (SchemaBoxComboBox.Items.Count > 0)
                    SchemaBoxComboBox.Items.Clear();
                if (sList != null && sList.Count != 0)
                {
                    foreach (String schemaName in sList)
                    {
                        SchemaBoxComboBox.Items.Add(schemaName);
                        SchemaObject sObj = new SchemaObject(schemaName);
                        ListOfSchemaObjects.Add(schemaName, sObj);

                    }

                }
            }
        }


        public void PopulateTheSchemaComboBox(string connXML, bool tCache, bool vCache, bool pCache)
        {
            MaxCharsAllowed = GUtilities.GetTheDefaultSQLIdentifierLength(connXML);

            if (connXML == null || connXML.Trim().Length == 0)
            {
                this.CacheProcLoading = pCache;
                this.CacheTableLoading = tCache;
                this.CacheViewLoading = vCache;

                ListOfSchemaObjects.Clear();
                basicInternalInitialization();
                m_currentConnXML = null;
                SchemaBoxComboBox.Items.Clear();
                return;
            }
            // Repopulating with the same XML keeps the current lists and cache flags.
            if (connXML.Equals(this.CurrentConnXML))
                return;

            this.CacheProcLoading = pCache;
            this.CacheTableLoading = tCache;
            this.CacheViewLoading = vCache;
            ListOfSchemaObjects.Clear();
            basicInternalInitialization();

            // This must come after basicInternalInitialization, which clears m_xmlConnDoc, so that
            // the document is rebuilt from the new XML.
            CurrentConnXML         = connXML;
            m_listOfModelConns.Clear();
            SchemaBoxComboBox.Items.Clear();

            //---------------------- NEW CODE --------------------------
            Model tModel = Model.createMaster(null);
            this.m_model = tModel;

            if (tModel == null)
                return;

            // Schema-changed events are held back while items are added, so listeners see no
            // changes partway through the fill.
            m_ignoreEvent = true;

            ModelConn mc = XmlUtil.setModelConnFromNode(connXML);
            processTheModelConnAndPopulate(mc, tCache, vCache, pCache);
            m_ignoreEvent = false;

            string ds = defaultSchemaName(mc, tCache, vCache, pCache);
            // The default schema fills the box only when the user has not typed anything.
            if (SchemaBoxComboBox.Text.Trim().Length == 0)
                SchemaBoxComboBox.Text = ds;

        }


        /// <summary>
        /// DefaultOwner takes priority. DefaultSchema is used only when the owner is blank, and
        /// only if it names a listed schema. DefaultSchemaName is still set to the blank owner when
        /// both fail.
        /// </summary>
        private string defaultSchemaName(ModelConn mc, bool tCache, bool vCache, bool pCache)
        {
            string schema = mc.DefaultOwner;
            DefaultSchemaName = schema;
            if (schema == null || schema.Trim().Length == 0)
            {
                schema = mc.DefaultSchema;
                if (schema == null || schema.Trim().Length == 0)
                    return null;
                schema = Utilities.FormatUserIdentifier(schema);
                if (!m_listOfModelConns.Contains(schema))
                    return null;
            }
            DefaultSchemaName = schema;
            return schema;   // the default schema;
        }

        private void processTheModelConnAndPopulate(ModelConn mc, bool tCache, bool vCache, bool pCache)
        {
         string primarySchemaName;
            
            String xPathString=m_model.getServerObjects(
                                      ObjectType.SCHEMA,
                                      new Filter(),
                                      mc.ConnName,
                                      true,
                                      false);
            // A reply that does not start with a SCHEMAS element leaves the list empty. Only the
            // default schema is resolved in that case.
            if (xPathString == null || xPathString.Trim().Length == 0 ||
               !xPathString.Trim().ToUpperInvariant().StartsWith("<SCHEMAS"))
            {
                // we use this code when we have a live connection, but no schemas are returned
                // because we are not allowed to do a select count(*) from syscat.schemata, but
                // log on w/ the same id as the owner of the tables - all in all we can get
                // lazy connections thru this.
                // Also note that TYPE_DEFINITIONS doesn't store the schema in DBINSTALLATION
                // as a result, we need to treat it specially, although we do return the TYPES as
                // a schema in Model.cs/CACHE_TYPE_DEFINITIONS/getListOfServerObjects.

                primarySchemaName = defaultSchemaName(mc, tCache, vCache, pCache);
                return;
            }
           
            
            XmlDocument rawSchemaDoc = new XmlDocument();
            rawSchemaDoc.LoadXml(xPathString);
            
            // Defect #170752 - Defensive program
            // -------------------------------------------------
            XmlNode schemaTree = rawSchemaDoc.SelectSingleNode("/SCHEMAS");
            if (schemaTree == null)
            {
                primarySchemaName = defaultSchemaName(mc, tCache, vCache, pCache);
                return;
            }
            XmlNodeList cnl = schemaTree.SelectNodes("SCHEMA");
            foreach (XmlNode n in cnl)
            {
                // Entries without a usable SCHEMANAME are skipped, and duplicates are added once.
                primarySchemaName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(n, "SCHEMANAME"));
                if (primarySchemaName != null)
                {
                    if (!m_listOfModelConns.Contains(primarySchemaName))
                        _createAndAddASchemaObject(primarySchemaName,tCache, pCache, vCache, mc);
                }
            }
        }


        /// <summary>
        /// By adding a schema to our combo box, we add a corresponding SchemaObject to
        /// the ListOfSchemaObjects list.
        /// </summary>
        /// <param name="schemaName"></param>
        public void AddSchema(string schemaName)
        {
            if (schemaName == null || schemaName.Trim().Length == 0 || CurrentConnXML == null || CurrentConnXML.Trim().Length == 0)
                return;

            ModelConn mc = XmlUtil.setModelConnFromNode(CurrentConnXML);

            schemaName = Utilities.FormatUserIdentifier(schemaName.Trim());
            if (!m_listOfModelConns.Contains(schemaName))
                _createAndAddASchemaObject(schemaName,false, false, false,mc);                          // because we don't want to cache it right now.
        }

        private bool _createAndAddASchemaObject(string schemaName, bool tCache, bool pCache, bool vCache, ModelConn mc)
        {
            // the code created here is so that we can update the SchemaComboBox to have a list of databases.
            // And then to also create a SchemaObject so that we have a list of schema objects that should be created
            //----------------------------------------------------------------------------------------
            SchemaObject sObj = new SchemaObject(schemaName,tCache, pCache, vCache, mc,m_model,CurrentConnXML);
            // System schemas are dropped unless IncludeSystemSchemas is set. The primary-key
            // filter applies only when tables are cached, because the key list is otherwise not
            // loaded.
            if (!IncludeSystemSchemas && sObj.IsSystemSchema) return false;
            if (ListSchemasWithPrimaryKeysOnly)
            {
                if (tCache)
                {
                    if (sObj.ListOfTablesWithPrimaryKeys.Count == 0)
                        return false;
                }            
            }
            // The combo items, m_listOfModelConns and ListOfSchemaObjects are all keyed by the
            // same formatted name and must be added to together.
            SchemaBoxComboBox.Items.Add(schemaName);
            m_listOfModelConns.Add(schemaName,mc);
            ListOfSchemaObjects.Add(schemaName, sObj);
            return true;
        }
        /// <summary>
        /// Returns the ModelConn for the current schema.  A model connection is a required for your
        /// new connection that you have to go thru the wizard for.
        /// </summary>
        public ModelConn CurrentModelConn
        {
            get
            {
                if (m_listOfModelConns.Count == 0)
                    return null;
                if (m_listOfModelConns.Contains(DB2SchemaName))
                    return (ModelConn)m_listOfModelConns[DB2SchemaName];
                return null;
            }
        }

        /// <summary>
        /// Returns the stored procedures of the given schema, loading them if they have not been loaded yet.
        /// </summary>
        /// <returns></returns>
        private ArrayList setStoredProcedures(string schema)
        {
            if (schema == null || schema.Trim().Length==0)
                return (new ArrayList());
            schema = Utilities.FormatUserIdentifier(schema.Trim());
            
            SchemaObject sChemaOb=null;	
            if (ListOfSchemaObjects.Contains(schema))
            {
                sChemaOb = (SchemaObject) ListOfSchemaObjects[schema];
                // Procedures load once, the first time the list is null.
                if (sChemaOb.ListOfSpArray == null)
                    sChemaOb.LoadTheSPs();
                return (sChemaOb.ListOfSpArray);
            }
            return new ArrayList();
        }

        /// <summary>
        /// Returns a list of stored procedures.
        /// </summary>
        public ArrayList StoredProcedureArrayList
        {
            get
            {
                SchemaObject so = CurrentSchemaObject;
                if (so == null)
                    return (new ArrayList());

                if (so.ListOfSpArray == null)
                    so.LoadTheSPs();
                return (so.ListOfSpArray);
            }
        }

        public SortedList GetVSSchemaTables(VSConnection vsConn)
        {
            String schema = SchemaBoxComboBox.Text;
            if (schema != null && schema.Trim().Length !=0)
                schema = Utilities.FormatUserIdentifier(schema.Trim());
            else
                return(new SortedList());

            schema = Utilities.FormatUserIdentifier(schema.Trim());
            // This SchemaObject is created fresh on each call and not stored, so the tables are
            // loaded through vsConn every time.
            SchemaObject sObj = new SchemaObject(schema);

            if (sObj.ListOfTables == null || sObj.ListOfTables.Count == 0)
                sObj.VSLoadTheTables(vsConn);

            return sObj.ListOfTables;
        }


        /// <summary>
		/// Note that we need to get the correct schemaobject that we have in memory and then
		/// query the schema object to see if the list of tables have been loaded in memory yet. If not, then we actually go through
		/// the SchemaObject's load the tables from the database only if it doesn't exist in memory...
		/// </summary>
		/// <seealso cref="SchemaObject.LoadTheTables"/>
		/// <returns></returns>
		private SortedList setSchemaTables(string schema)
		{
            if (schema == null || schema.Trim().Length==0)
                return (new SortedList());
            schema = Utilities.FormatUserIdentifier(schema.Trim());

            SchemaObject sChemaOb = null;	
			if (ListOfSchemaObjects.Contains(schema))
			{
				sChemaOb = (SchemaObject) ListOfSchemaObjects[schema];

                // Tables are reloaded whenever the list is empty as well as when it is null, so a
                // schema with no tables queries again on each call.
                if (sChemaOb.ListOfTables == null || sChemaOb.ListOfTables.Count == 0)
                    sChemaOb.LoadTheTables();
                
                return sChemaOb.ListOfTables;
			}

			// Issue #226228: Null-pointer out of web services
			// -----------------------------------------------
			return new SortedList();
			
		}

        /// <summary>
        /// This function is used to set the ListOfSchemaViews which is a SortedList for Views.
        /// This is the equivalent of setSchemaTables, but we don't really care about any of the
        /// views that we are returning here.
        /// </summary>
        /// <param name="schema"></param>
        /// <returns></returns>
        private SortedList setSchemaViews(string schema)
        {
            if (schema == null || schema.Trim().Length == 0)
                return (new SortedList());
            schema = Utilities.FormatUserIdentifier(schema.Trim());
            
            SchemaObject sChemaOb = null;
            if (ListOfSchemaObjects.Contains(schema))
            {
                sChemaOb = (SchemaObject)ListOfSchemaObjects[schema];
                // Views load only when the list is null, so an empty result is not requested
                // again.
                if (sChemaOb.ListOfViews == null)
                    sChemaOb.LoadTheViews();
                return sChemaOb.ListOfViews;
            }
            return new SortedList();
        }



        private void SchemaBoxComboBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }


        /// <summary>
        ///  Function returns back a list of tables valid with the current schema.
        /// </summary>
        public SortedList SchemaTables
        {
            get 
            {
                string schema = SchemaBoxComboBox.Text;
                if (schema != null)
                    schema = Utilities.FormatUserIdentifier(schema.Trim());
                return (setSchemaTables(schema));
            }
        }

        /// <summary>
        ///  Function returns back a list of views valid with the current schema.
        /// </summary>
        public SortedList SchemaViews
        {
            get 
            {
                string schema = SchemaBoxComboBox.Text;
                if (schema != null)
                    Utilities.FormatUserIdentifier(schema.Trim());
                return (setSchemaViews(schema));
            }
        }

        /// <summary>
        ///  Function returns back the named table of the given schema.
        /// </summary>
        public TableObject GetTheTable(string schemaName, string tableName)
        { 
            if (schemaName == null || tableName == null || 
                schemaName.Trim().Length == 0 || tableName.Trim().Length == 0)
                return null;

            SortedList mTables = setSchemaTables(schemaName);
            // The table name is matched exactly as given, so it must already be in the key form
            // used by the schema's table list.
            if (mTables.Contains(tableName))
                return (TableObject)mTables[tableName];
            else
                return null;    
        }

        /// <summary>
        ///  Function returns back the named view of the given schema.
        /// </summary>
        public TableObject GetTheView(string schemaName, string viewName)
        { 
            if (schemaName == null || viewName == null || 
                schemaName.Trim().Length == 0 || viewName.Trim().Length == 0)
                return null;

            SortedList mViews = setSchemaViews(schemaName);
            if (mViews.Contains(viewName))
                return (TableObject)mViews[viewName];
            else
                return null;    
        }

		private void SchemaBoxComboBox_TextChanged(object sender, EventArgs e)
		{
			string schema = DB2SchemaName; //SchemaBoxComboBox.Text;
			if (m_ignoreEvent || m_listOfModelConns == null)
				return;
			if (eventObjSchemaChanged != null)
			{
				eventObjSchemaChanged(this,schema);
			}
		}

        /// <summary>
        /// The numeric values are fixed at 0..3. UNKNOWN is never returned by
        /// GetSchemaConnPlatformID.
        /// </summary>
        public enum OSPlatformID
        {
            OS390 = 0,
            AS400 = 1,
            LUW = 2,
            UNKNOWN = 3
        }

    }
}

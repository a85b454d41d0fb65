/*
 * Moves parameter data between ADO.NET command parameters, wrapped in VSParameter, and the DB2
 * model parameter. It also saves a parameter's source column, source version and nullability to
 * XML and reads them back. Static converters build DB2Param objects from command parameters or
 * parser items and turn them back into VSParameter. Each instance keeps its SourceVersion string
 * and its DataRowVersion in step through the setter. Every constructor except the XmlNode one
 * resets the defaults through initialize.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Common;
using System.Collections;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// This is the IBM Data Server Driver Parameter object. This object
	/// contains the data source column, data source version, length, precision
	/// the scale - and all the fun stuff that can be in a parameter object.
	/// </summary>
	[Guid("117A1A2E-624A-41ec-8481-744731BDA548")]
	public class DB2Param : db2vcmui.nongui.IBMDB2Param
	{
		/// <summary>
		/// Writing this public field directly skips the identifier formatting that the SourceColumn
		/// setter applies.
		/// </summary>
		public string m_sourceColumn;
		private bool m_isNullable;
		private string m_sourceVersion;
		public bool NoNameChangedAllowed;
		public bool IsPrimaryKey;
		public bool IsUniqueKey;
		public bool IsReadOnly;
		public int MaxLength;
		public bool IsAutoIncrement;
		public int AutoIncrementSeed;
		public int AutoIncrementStep;

		/// <summary>
		/// These mode strings come from the base class and are compared with Equals in
		/// GetTheTrueVSModeValue and getParamDir.
		/// </summary>
		public static string NMP_PARAM_MODE_IN = 
			db2vcmui.nongui.IBMDB2Param.PARAM_MODE_IN;
		public static string NMP_PARAM_MODE_OUT = 
			db2vcmui.nongui.IBMDB2Param.PARAM_MODE_OUT;
		public static string NMP_PARAM_MODE_IN_OUT = 
			db2vcmui.nongui.IBMDB2Param.PARAM_MODE_IN_OUT;
		public static string NMP_PARAM_MODE_RETURN_VALUE = 
			db2vcmui.nongui.IBMDB2Param.PARAM_MODE_RETURN_VALUE;

		private static string DEFAULT_NMP_PARAMETER_NAME = "Param";

		/// <param name="pDir"></param>
		public static string DB2ParamDirectionToMode(string pDir)
		{
			// Passes true, so a direction that matches no mode still gets the IN label.
			return GetTheTrueVSModeValue(pDir, true);
		}

        /// <param name="pDir"></param>
        /// <param name="provideADefault"></param>
        public static string GetTheTrueVSModeValue(string pDir, bool provideADefault)
		{
			// pDir must not be null, because Equals is called on it.
			if (pDir.Equals(NMP_PARAM_MODE_IN))
				return CNLS.loadString("NMP_PARAM_TYPE_IN");
			else if (pDir.Equals(NMP_PARAM_MODE_IN_OUT))
				return CNLS.loadString("NMP_PARAM_TYPE_IN_OUT");
			else if (pDir.Equals(NMP_PARAM_MODE_OUT))
				return CNLS.loadString("NMP_PARAM_TYPE_OUT");
			else if (pDir.Equals(NMP_PARAM_MODE_RETURN_VALUE))
				return CNLS.loadString("NMP_PARAM_TYPE_RETURN_VALUE");
            else if (provideADefault)
                return CNLS.loadString("NMP_PARAM_TYPE_IN");
                
			// Reached only when provideADefault is false and pDir matches none of the four modes.
			return null;
		}

        /// <param name="cmd"></param>
        public static ArrayList CovertDB2CMDParamsToDB2SPParamsArray(VSCommand cmd)
		{
			DB2Param db2param;
			ArrayList al = new ArrayList ();
			DbParameterCollection col = cmd.DbCommandInst.Parameters;
			int numParams = col.Count;
			// Maps each name already used to the last numeric suffix given for it, or 0 if none
			// has been given.
			SortedList vars = new SortedList ();
			for (int i = 0; i < numParams; ++i)
			{
				VSParameter vsParam = new VSParameter (col[i]);
				db2param = ConvertVSParameterToVSDB2Param (vsParam);
				//Ensure the parameter names are unique
				if (vars.Contains (db2param.paramName))
				{						
					// Example with names A, A, A: the second gets atPos 0→1 and becomes A1, and A
					// now maps to 1. The third goes 1→2 and becomes A2. A later parameter named A1
					// finds A1 taken and becomes A11.
					int atPos = (int)vars[db2param.paramName];
					string baseName = db2param.paramName;
					do { atPos++; } while (vars.Contains (baseName + atPos.ToString()));
					// SortedList.Add throws on an existing key, so the old entry is removed before
					// the new counter is stored.
					vars.Remove (baseName);
					vars.Add (baseName, atPos);
					// The suffixed name is stored too, so a later parameter with that name is renamed.
					db2param.paramName = baseName + atPos.ToString();
					vars.Add (db2param.paramName, 0);
				}
				else
				{						
					vars.Add (db2param.paramName, 0);
				}
                //WARNING: a setter, so set the position BEFORE doing the below action!!
                db2param.paramOrderPosition = i + 1;
				
				// The list holds exactly i items at this point, so Insert at i appends in command
				// order.
				al.Insert (i, db2param);
			}
			return al;
		}

        /// <param name="cmd"></param>
        public static SortedList CovertDB2CMDParamsToDB2SPParams(VSCommand cmd)
        {
            DB2Param db2param;
            // Keyed by zero-based index with no renaming, so duplicate names are kept.
            // paramOrderPosition stays one-based.
            SortedList al = new SortedList();
            DbParameterCollection col = cmd.DbCommandInst.Parameters;
            int numParams = col.Count;
            for (int i = 0; i < numParams; ++i)
            {
                VSParameter vsParam = new VSParameter(col[i]);
                db2param = ConvertVSParameterToVSDB2Param(vsParam);

                //WARNING: a setter, so set the position BEFORE doing the below action!!
                db2param.paramOrderPosition = i + 1;
                al.Add(i, db2param);
            }
            return al;
        }

        /// <summary>
        /// Field-by-field copy in which order matters. The SourceColumn and SourceVersion setters
        /// run first, then the raw fields m_sourceColumn, m_sourceVersion and m_srcDataRowVersion
        /// are copied over them. This keeps the exact source values, even when the setter would
        /// format the column or map the version string differently.
        /// </summary>
        public DB2Param Clone()
		{
			DB2Param param = new DB2Param();
            param.m_db2Type = this.m_db2Type.Clone();
			param.paramName = this.paramName;
			param.DefaultSchema = this.DefaultSchema;
			param.IsNullable = this.IsNullable;
			param.m_isNullable = this.m_isNullable;			
			param.paramMode = this.paramMode;	
			param.SourceColumn = this.SourceColumn;
			param.SourceDataRowVersion = this.SourceDataRowVersion;
			param.SourceVersion = this.SourceVersion;
			param.m_sourceColumn = this.m_sourceColumn;
			param.m_sourceVersion = this.m_sourceVersion;
			param.m_srcDataRowVersion = this.m_srcDataRowVersion;
            param.NoNameChangedAllowed = this.NoNameChangedAllowed;
			param.paramComment = this.paramComment;
			param.paramMode = this.paramMode;
			param.paramOrderPosition = this.paramOrderPosition;
			param.paramValue = this.paramValue;
			param.ParamXMLMode = this.ParamXMLMode;
			param.AutoIncrementStep = this.AutoIncrementStep;
			param.AutoIncrementSeed = this.AutoIncrementSeed;
			param.IsAutoIncrement = this.IsAutoIncrement;
			param.IsPrimaryKey = this.IsPrimaryKey;
			param.IsUniqueKey = this.IsUniqueKey;
			param.IsReadOnly = this.IsReadOnly;
			param.MaxLength = this.MaxLength;
			
			return param;
		}
		#region Static Utility Methods
        /// <param name="param"></param>
        public static DB2Param ConvertVSParameterToVSDB2Param(VSParameter param)
		{
			DB2Param db2param = new DB2Param();
			db2param.paramName = param.DbParameterInst.ParameterName;
			// Example: parameter "@Id" with SourceColumn "ID" becomes "ID". A null or
			// whitespace-only SourceColumn keeps "@Id".
			db2param.SourceColumn = param.DbParameterInst.SourceColumn;
			//In ODBC it cannot start with "@", but .NET wants params with "@"
			if (db2param.paramName != null && db2param.paramName.StartsWith ("@") &&
				db2param.SourceColumn != null && 
				db2param.SourceColumn.Trim ().Length != 0)
				db2param.paramName = db2param.SourceColumn;
			// Type takes the DbType enum name, and that name is then compared against the DB2
			// decimal and float type names.
			db2param.Type = param.DbParameterInst.DbType.ToString ();
			db2param.paramLength = param.DbParameterInst.Size;

			if (db2param.Type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				db2param.Type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				db2param.paramPrecision = param.Precision;
				db2param.paramScale = param.Scale;
			}
			else if (param.DbParameterInst.Size <= 0)
			{
				db2param.paramLength = param.Precision;
			}
			
			db2param.SourceVersion = param.DbParameterInst.SourceVersion.ToString ();
			db2param.IsNullable = param.IsNullable;
            // Overwrites the scale for every type, not only decimal and float.
            db2param.paramScale = param.Scale;
			db2param.paramMode = DB2ParamDirectionToMode (param.DbParameterInst.Direction.ToString ());				
			return db2param;
		}

        /// <param name="obj"></param>
        public static DB2Param DB2SQLParserParamItemObjectToDB2Param (DB2SQLParserParameterObjectClass obj)
		{
			DB2Param db2param = new DB2Param();
			db2param.paramName = obj.Name;
            db2param.m_db2Type = obj.DB2DataType;
			// For decimal and float, the length is cleared at 200 and the precision is kept.
			// ConvertVSDB2ParamToVSParameter reads paramLength first and falls back to
			// paramPrecision when it is 0.
			db2param.paramLength = obj.DB2DataType.Length;
            db2param.NoNameChangedAllowed = obj.NoNameChangedAllowed;

			if (db2param.Type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				db2param.Type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				db2param.paramPrecision = obj.DB2DataType.Precision;
				db2param.paramLength = 0;
			}

			db2param.SourceColumn = obj.SourceColumn;
			db2param.IsNullable = obj.Nullable;
			// Parser items always become IN parameters.
			db2param.paramMode = CNLS.loadString ("NMP_PARAM_TYPE_IN");

			return db2param;
		}

		/// <summary>
		/// Converts the meta space direction of the IDataParameter to the equiv .Net Type
		/// </summary>
		/// <param name="pDir"></param>
		private static ParameterDirection getParamDir (string pDir)
		{
			// Null and unrecognized modes both map to Input.
			if (pDir == null)
				return ParameterDirection.Input;
			if (pDir.Equals (NMP_PARAM_MODE_IN))
				return ParameterDirection.Input;
			else if (pDir.Equals (NMP_PARAM_MODE_OUT))
				return ParameterDirection.Output;
			else if (pDir.Equals (NMP_PARAM_MODE_IN_OUT))
				return ParameterDirection.InputOutput;
			else if (pDir.Equals (NMP_PARAM_MODE_RETURN_VALUE))
				return ParameterDirection.ReturnValue;
			else
				return ParameterDirection.Input;
		}

        /// <param name="param"></param>
        public static VSParameter ConvertVSDB2ParamToVSParameter(DB2Param param)
		{
			string type = param.Type;
			string pName;
			int defPrecision;
			int scale;
			bool isNullable;
			string mode;
			string paramPromoted;
			int paramLength;

			paramLength = param.paramLength;
			scale = param.paramScale;
			isNullable = param.IsNullable;
			if (type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_DECIMAL) ||
				type.Equals (db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_FLOAT))
			{			
				// Example: DECIMAL with paramLength 0 and paramPrecision 11 gives defPrecision 11
				// and paramLength 0. Other types send precision 0 and keep their length.
				defPrecision = param.paramLength;
				if (defPrecision == 0)
					defPrecision = param.paramPrecision;
				paramLength = 0;
			}
			else
			{
				defPrecision = 0;
			}
			// The direction comes from ParamXMLMode, not paramMode.
			mode = param.ParamXMLMode;
			pName = param.paramName;
			paramPromoted = param.SourceColumn;
			// The provider parameter takes the DbType that the provider gives the DB2 type.
			DbType mjrOravType = new IBM.Data.DB2.DB2Parameter (pName, db2vcmui.nongui.IBMDB2DataType.GetIBMDataDB2EquivalentDtypeEnum (type)).DbType;
			// A null value is passed on as DBNull.Value.
			object ovalue = param.Db2ValueObject != null ? param.Db2ValueObject : DBNull.Value;
			VSParameter vsParam = new VSParameter (pName, mjrOravType, 
				paramLength, getParamDir (mode), isNullable, 
				(byte) defPrecision, (byte) scale, paramPromoted, 
				param.SourceDataRowVersion, ovalue);

			return vsParam;
		}
		#endregion

		/// <summary>
		/// Stays Current until SourceVersion or SourceDataRowVersion sets another value.
		/// </summary>
		private DataRowVersion m_srcDataRowVersion = 
			DataRowVersion.Current;

		public DB2Param() : base ()
		{
			this.initialize ();
		}

		public DB2Param (string name) : base (name)
		{
			this.initialize ();
		}

		public DB2Param (string name, string origin) : base (name, origin)
		{
			this.initialize ();
		}

		/// <summary>
		/// Does not call initialize, so values the base constructor reads from the node are not
		/// reset to defaults.
		/// </summary>
		public DB2Param (XmlNode node) : base (node)
		{						
		}
		#region Static Functions
        /// <param name="colNode"></param>
        public static DB2Param ClassFactoryFromXML (XmlNode colNode)
		{
			DB2Param retColumn = new DB2Param (colNode);
			// The child text is formatted with FormatModelIdentifier, and the SourceColumn setter
			// then also applies FormatUserIdentifier.
			retColumn.SourceColumn = db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier (
				db2vcmui.nongui.utilities.Utilities.GetChildNodeToString (colNode, "PARAM_SOURCE_COLUMN"));
			// A missing element yields null, which the setter turns into the Current version name.
			retColumn.SourceVersion = 
				db2vcmui.nongui.utilities.Utilities.GetChildNodeToString (colNode, "PARAM_SOURCE_VERSION");
                String isNull = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString (colNode, "PARAM_IS_NULLABLE");
                // A missing element means nullable. Otherwise only text equal to "true", after
                // trimming and in any case, gives true.
                if (isNull == null)
                    retColumn.IsNullable = true;
                else
				    retColumn.IsNullable = isNull.Trim().ToLowerInvariant().Equals("true");

			return retColumn;
		}
		#endregion

		#region Public Methods
        /// <param name="writer"></param>
        public override void ToXML (XmlTextWriter writer)
		{
			// Writes the PARAM_SOURCE_COLUMN, PARAM_IS_NULLABLE and PARAM_SOURCE_VERSION elements
			// that ClassFactoryFromXML reads. bool.ToString writes "True" or "False", which the
			// reader lowercases before comparing.
			writer.WriteStartElement ("COLUMN");
			this.WriteOutTheParamDetailBody (writer);
			writer.WriteElementString ("PARAM_SOURCE_COLUMN", 
				db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier (SourceColumn));
			writer.WriteElementString ("PARAM_IS_NULLABLE",  this.IsNullable.ToString());
			writer.WriteElementString ("PARAM_SOURCE_VERSION", SourceVersion);
			writer.WriteEndElement ();			
		}
		#endregion
		#region Private Methods
		private void initialize()
		{
			// Null still passes through FormatUserIdentifier in the setter.
			SourceColumn = null;
			IsNullable = true;
			paramMode = null;
			// Null becomes the Current version name, and the DataRowVersion is set to Current.
			SourceVersion = null;
			this.NoNameChangedAllowed = false;
            this.AutoIncrementStep = 0;
            this.AutoIncrementSeed = 0;
            this.IsAutoIncrement = false;
            this.IsPrimaryKey = false;
            this.IsUniqueKey = false;
            this.IsReadOnly = false;
            this.MaxLength = 0;
		}
		#endregion
		#region Abstract \ Virtual method implementation of base
        protected override string DefaultParameterName
        {
            // Used as the fallback name text for parameters of this class.
            get { return DEFAULT_NMP_PARAMETER_NAME; }
        }
        #endregion
        #region Getters / Setters
		public string SourceVersion
		{
			get
			{
				return m_sourceVersion;
			}
			set
			{
				// Example: null becomes "Current" and maps to DataRowVersion.Current. An unknown
				// string such as "Other" is stored as is, and the DataRowVersion keeps its earlier
				// value.
				if (value == null)
					value = DataRowVersion.Current.ToString ();
				if (value.Equals (DataRowVersion.Current.ToString ()))			
					m_srcDataRowVersion = DataRowVersion.Current;				
				else if (value.Equals (DataRowVersion.Default.ToString ()))
					m_srcDataRowVersion = DataRowVersion.Default;
				else if (value.Equals (DataRowVersion.Original.ToString ()))
					m_srcDataRowVersion = DataRowVersion.Original;				
				else if (value.Equals (DataRowVersion.Proposed.ToString ()))
					m_srcDataRowVersion = DataRowVersion.Proposed;
				m_sourceVersion = value;
			}
		}

		/// <summary>
		/// Setting this does not update the SourceVersion string, so the two can differ.
		/// </summary>
		public DataRowVersion SourceDataRowVersion
		{
			get
			{
				return this.m_srcDataRowVersion;
			}
			set
			{
				this.m_srcDataRowVersion = value;
			}
		}

		public string SourceColumn
		{
			get
			{
				return this.m_sourceColumn;
			}
			set
			{
				// Every assigned value, including null, is passed through FormatUserIdentifier
				// before it is stored.
				m_sourceColumn = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier (value);
			}
		}

		public bool IsNullable
		{
			get
			{
				return this.m_isNullable;
			}
			set
			{
				// Plain pass-through. Clone also copies m_isNullable directly after setting this
				// property.
				this.m_isNullable = value;
			}
		}
		#endregion
	}
}

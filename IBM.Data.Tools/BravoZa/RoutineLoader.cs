/*
 * Works out which database platform a connection belongs to and runs catalog queries against it.
 * Every constructor goes through Initialize, which builds a SqlBase and sets defaults. Only when a
 * connection string is given does Initialize also build a DatabaseInfo and fill in the platform
 * flags and version through GetDdlPlatform. GetRoutineNames runs a query through DbCommand and
 * DbTask and reads names from the first result set. GetColumnList asks the SqlBase for items and
 * flattens them into name and data type pairs.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// The RoutineLoader class
    /// </summary>
	[Guid("BD13F22B-9FF9-426a-BA76-262335DEB3AD")]
	public class RoutineLoader
	{
        /// <summary>
        /// The way a query is limited to a single row
        /// </summary>
		public enum QueryStyle
		{
			None = 0,
			Standard = 1,
			TopOne = 2,
			Fetch = 3,
		}

        /// <summary>
        /// Handles a result and returns its data type
        /// </summary>
		public delegate DataType2 ResultHandler(object sender, ResultEventArgs e);

        /// <summary>
        /// Get Platform of connection object and platform for the DDL
        /// </summary>
        /// <param name="dbc">The dbc is the connection object</param>
        /// <param name="isS390">is true if mainframe server</param>
        /// <param name="isiSeries">is true if iSeries or AS400</param>
        /// <param name="isLUW">is true if Linux, Unix, Windows server</param>
        /// <param name="isOther">is true for other servers</param>
        /// <returns>platform of the DDL</returns>
        public static DbPlatformVersion GetDdlPlatform(DatabaseInfo dbc, out bool isS390, out bool isiSeries, out bool isLUW, out bool isOther)
		{
			// All four flags are cleared first. Afterwards exactly one of them is true, whichever
			// path is taken.
			isS390 = false;
			isiSeries = false;
			isLUW = false;
			isOther = false;

			// Without a connection no query is run, and the result is isLUW at version ver_main.
			if (dbc == null) 
			{
				isLUW = true;
				return DbPlatformVersion.ver_main;
			}
			DbTask bvt = DbTask.GetTask();
			DbCommand cmd = new DbCommand();
			DdlPlatform ddlPlatform = cmd.GetPlatform("", "", bvt, dbc);

			// The platform name picks the flag: db2MVS sets isS390, db2400 sets isiSeries, db2NT
			// and db2UDB both set isLUW, and any other name sets isOther. Only the version part is
			// returned.
			if (ddlPlatform._name.Equals(DbPlatformName.db2MVS))
				isS390 = true;
			else if (ddlPlatform._name.Equals(DbPlatformName.db2400))
				isiSeries = true;
			else if (ddlPlatform._name.Equals(DbPlatformName.db2NT)
				|| ddlPlatform._name.Equals(DbPlatformName.db2UDB))
				isLUW = true;
			else
				isOther = true;

			return ddlPlatform._version;
		}

        /// <summary>
        /// This is the constructor for RoutineLoader class
        /// </summary>
        /// <param name="connectionString">connectionString describes the database connection</param>
        /// <param name="dbConn">dbConn is the database connection object</param>
		public RoutineLoader(string connectionString, DatabaseInfo dbConn)
		{
			Initialize(connectionString, dbConn);
		}
        /// <summary>
        /// This is the constructor for RoutineLoader class
        /// </summary>
        /// <param name="dbConn">dbConn is the database connection object</param>
		public RoutineLoader(DatabaseInfo dbConn)
		{
			Initialize(null, dbConn);
		}
        /// <summary>
        /// This is the constructor for RoutineLoader class
        /// </summary>
        /// <param name="connectionString">connectionString describes the database connection</param>
		public RoutineLoader(string connectionString)
		{
			Initialize(connectionString, null);
		}

		private void Initialize(string connectionString, DatabaseInfo connection)
		{
			sqlBase = new SqlBase(connectionString);
			currentDdlPlatform = DbPlatformVersion.ver_main;
			QueryMode = QueryStyle.Standard;
			dbConn = connection;
			// With no connection string the given DatabaseInfo is kept and no platform lookup
			// runs. The flags therefore stay false and the version stays ver_main, even when a
			// connection was passed.
			if (connectionString == null)
				return;

			try
			{
				// A connection string replaces any DatabaseInfo passed alongside it. If building
				// it or the platform lookup throws, dbConn becomes null, and GetColumnList then
				// reports found as false.
				dbConn = DatabaseInfoFactory.FromConnectionString(connectionString);
				if (dbConn == null)
					return;

				dbName = dbConn.CatalogDatabase;
				// This falls back to DatabaseName when CatalogDatabase is null, empty or
				// whitespace.
				if (dbName == null || dbName.Trim().Length == 0)
					dbName = dbConn.DatabaseName;

				currentDdlPlatform = GetDdlPlatform(dbConn, out isS390, out isiSeries, out isLUW, out isOther);
			}
			catch (Exception)
			{
				dbConn = null;
			}
		}

        /// <summary>
        /// Gets or sets the way a query is limited to a single row
        /// </summary>
		public Enum QueryMode
		{
			// The property is typed as Enum, so any enumeration value is accepted, not only
			// QueryStyle. Initialize starts it at QueryStyle.Standard.
			get { return queryMode; }
			set { queryMode = value; }
		}

		private ArrayList CreateEmptyColumnList()
		{
			// This is one placeholder pair in the same name, data type layout that GetColumnList
			// returns: a null name followed by the default data type.
			ArrayList columns = new ArrayList();
			columns.Add(null);
			columns.Add(DataType2.FromCode(DataType2.DefaultCode));
			return columns;
		}

        /// <summary>
        /// Gets or sets the connection object
        /// </summary>
		public DatabaseInfo Connection
		{
			get { return dbConn; }
			set { dbConn = value; }
		}

		/// <summary>
		/// This method runs a query and returns the routine names it finds
		/// </summary>
		/// <param name="sql">the query text</param>
		/// <param name="parameters">the query parameters</param>
		/// <returns>the routine names, or null if nothing was returned</returns>
		public ArrayList GetRoutineNames(string sql, ArrayList parameters)
		{
			DbRunOptions options = new DbRunOptions(null, null, parameters, DbCommitRollback.Commit);
			DbTask task = DbTask.GetTask();
			DbCommand command = new DbCommand();
			DbResponse response = null;
			response = command.Run(sql, ObjectType.routine, options, null, task, dbConn);

			// A null response gives null, and so does an empty result list. A first data set
			// without a ROUTINENAME table gives an empty list instead.
			if (response == null)
				return null;

			response.Execute(false);

			string message;
			ArrayList results = response.GetXml(out message);
			if (results.Count == 0)
				return null;

			ArrayList names = new ArrayList();
			// Only the first data set is read. Each row contributes the value of its ROUTINENAME
			// column, in row order.
			DataTable table = ((DataSet)results[0]).Tables[RoutineConstant.ROUTINENAME.ToString()];
			if (table != null)
			{
				foreach (DataRow row in table.Rows)
				{
					names.Add(row[RoutineConstant.ROUTINENAME.ToString()]);
				}
			}
			return names;
		}

		/// <summary>
		/// This method returns the column names and data types that belong to a statement
		/// </summary>
		/// <param name="sql">the statement text</param>
		/// <param name="found">false if no connection or statement was available</param>
		/// <returns>pairs of name and data type</returns>
		public ArrayList GetColumnList(string sql, out bool found)
		{
			found = true;
			if (sql != null)
				sql = sql.Trim();

			// The text is trimmed first, so whitespace-only text counts as empty.
			if (sql == null || sql == "" || dbConn == null)
			{
				found = false;
				return CreateEmptyColumnList();
			}

			ArrayList items = sqlBase.GetItemsFiltered(sql, false);
			ArrayList columns = new ArrayList();
			// The result alternates name and data type, for example ID, type of ID, NAME, type of
			// NAME. A Schema-kind item is not added itself: each of its Siblings is added, then
			// its Parent if it has one.
			foreach (DbObject item in items)
			{
				if (item.Kind == DbObject.ObjectKind.Schema)
				{
					ContainerNode container = (ContainerNode)item;
					foreach (DbObject child in container.Siblings)
					{
						columns.Add(child.GetRawName());
						columns.Add(child.DataType);
					}
					if (container.Parent != null)
					{
						columns.Add(container.Parent.GetRawName());
						columns.Add(container.Parent.DataType);
					}
				}
				else
				{
					columns.Add(item.GetRawName());
					columns.Add(item.DataType);
				}
			}
			return columns;
		}

        /// <summary>
        /// Gets the version number of the DDL platform
        /// </summary>
		public int PlatformVersionNumber
		{
			get
			{
				// ver_main maps to 8 and ver_previous to 7. Any other value also gives 8.
				if (currentDdlPlatform.Equals(DbPlatformVersion.ver_main))
					return 8;
				if (currentDdlPlatform.Equals(DbPlatformVersion.ver_previous))
					return 7;
				return 8;
			}
		}

        /// <summary>
        /// Gets the catalog database name of the database
        /// </summary>
		public string DbName
		{
			get { return dbName; }
		}

        /// <summary>
        /// Gets or sets whether the server is a mainframe server
        /// </summary>
		public bool IsOutput
		{
			get { return isS390; }
			set
			{
				// Setting IsOutput or IsInput to true clears the other, so these setters never
				// leave isS390 and isiSeries both true. Setting either one to false leaves the
				// other alone, and isLUW is changed by neither.
				isS390 = value;
				if (value)
					isiSeries = false;
			}
		}

        /// <summary>
        /// Gets or sets whether the server is a Linux, Unix, Windows server
        /// </summary>
		public bool IsLUW
		{
			get { return isLUW; }
			set { isLUW = value; }
		}

        /// <summary>
        /// Gets or sets whether the server is iSeries or AS400
        /// </summary>
		public bool IsInput
		{
			get { return isiSeries; }
			set
			{
				isiSeries = value;
				if (value)
					isS390 = false;
			}
		}

		private DatabaseInfo dbConn;
		private bool isS390;
		private bool isiSeries;
		private bool isLUW;
		private bool isOther;
		protected SqlBase sqlBase;
		private DbPlatformVersion currentDdlPlatform;
		private string dbName;
		private Enum queryMode;
	}
}

namespace IBM.Data.Tools.db2vcmui.gui
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Xml;

	using IBM.Data.DB2;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.db2vcmui.nongui;

	/// <summary>
	/// Keeps the DB2Command of a command page (CommandTextWIdget) and its parameter list in step
	/// with the widget that edits it: the SQL editor for a text command, the procedure selector
	/// for a stored procedure. The parameters are DB2Param objects; CommitTheParameters puts them
	/// on the command as DB2Parameters.
	/// </summary>
	public abstract class CommandTextWidgetManager
	{
		/// <summary>
		/// Set when the command changed since its parameters and result sets were worked out.
		/// </summary>
		public bool DirtyFlag;

		private DB2Command m_db2Command;
		private string m_connXML;
		private DB2SQLParserAnalyzer m_sqlParserAnalyzer;
		private ArrayList m_listOfParameters = new ArrayList();
		private ArrayList m_workingParameters = new ArrayList();
		private ArrayList m_resultSetObjects;
		private DB2ParameterWidget m_paramWidget;
		private StoredProcObject m_spObject;

		protected CommandTextWidgetManager(DB2Command cmd, string connXML, DB2SQLParserAnalyzer sqlAnalyzer)
		{
			m_db2Command = (cmd == null) ? new DB2Command() : cmd;
			m_connXML = connXML;
			m_sqlParserAnalyzer = sqlAnalyzer;
		}

		/// <summary>
		/// The command type this manager edits.
		/// </summary>
		public abstract CommandType CMDType { get; }

		/// <summary>
		/// Shows the command in the manager's widget.
		/// </summary>
		public abstract void SetTheGuiWidget();

		/// <summary>
		/// Fills the parameter widget's column and mode choices for this kind of command.
		/// </summary>
		public abstract void SetupParamWidget(SortedList columns);

		/// <summary>
		/// The parameters of the command as it stands: those of the procedure for a procedure,
		/// those the analyzer finds in the statement for text.
		/// </summary>
		protected abstract ArrayList FindTheParameters(bool displayError, DB2Command selCmd);

		/// <summary>
		/// The columns parameters can take their values from, keyed and valued by name.
		/// </summary>
		public abstract SortedList GetTheListOfSourceColumns();

		public DB2Command DB2Command
		{
			get { return m_db2Command; }
		}

		public string ConnectionXML
		{
			get { return m_connXML; }
		}

		public string CommandText
		{
			get { return m_db2Command.CommandText; }
			set
			{
				if (value == m_db2Command.CommandText)
					return;
				m_db2Command.CommandText = value;
				DirtyFlag = true;
				m_resultSetObjects = null;
			}
		}

		public ArrayList ListOfParameters
		{
			get { return m_listOfParameters; }
			set { m_listOfParameters = (value == null) ? new ArrayList() : value; }
		}

		public ArrayList WorkingParameters
		{
			get { return m_workingParameters; }
			set { m_workingParameters = (value == null) ? new ArrayList() : value; }
		}

		/// <summary>
		/// The result columns of the select statement, as the analyzer gives them (null until
		/// they are asked for, and after the statement changes).
		/// </summary>
		public ArrayList ResultSetObjects
		{
			get { return m_resultSetObjects; }
			set { m_resultSetObjects = value; }
		}

		public DB2ParameterWidget ParamWidgetHandler
		{
			get { return m_paramWidget; }
			set { m_paramWidget = value; }
		}

		public DB2SQLParserAnalyzer SQLParserAnalyzer
		{
			get { return m_sqlParserAnalyzer; }
			set { m_sqlParserAnalyzer = value; }
		}

		public StoredProcObject CurrentSPObject
		{
			get { return m_spObject; }
			set { m_spObject = value; }
		}

		/// <summary>
		/// Takes the parameters the command came with (none for a new command) and shows the
		/// command in the widget.
		/// </summary>
		public void InitialParamGeneration()
		{
			ListOfParameters = null;
			DB2SQLParserAnalyzer.ParamConvertor(m_listOfParameters, m_db2Command);
			WorkingParameters = new ArrayList(m_listOfParameters);
			SetTheGuiWidget();
			DirtyFlag = false;
		}

		/// <summary>
		/// The parameters of the command, worked out again when reCompute is set or the command
		/// changed, else the list already held. The parser reports a failure in its LastError.
		/// </summary>
		public ArrayList GenerateTheParameters(bool reCompute, bool displayError)
		{
			return GenerateTheParameters(reCompute, displayError, null);
		}

		private ArrayList GenerateTheParameters(bool reCompute, bool displayError, DB2Command selCmd)
		{
			if (!reCompute && !DirtyFlag && m_listOfParameters.Count != 0)
				return m_listOfParameters;
			ArrayList list = FindTheParameters(displayError, selCmd);
			return (list == null) ? new ArrayList() : list;
		}

		/// <summary>
		/// Works the parameters out again into ListOfParameters and shows them in the parameter
		/// widget.
		/// </summary>
		public void GenerateTheParameters(bool reCompute)
		{
			GenerateTheParameters(reCompute, null);
		}

		/// <summary>
		/// As GenerateTheParameters(reCompute); selCmd is the select command that parameters of
		/// an insert, update or delete take their source columns from.
		/// </summary>
		public void GenerateTheParameters(bool reCompute, DB2Command selCmd)
		{
			ListOfParameters = GenerateTheParameters(reCompute, true, selCmd);
			WorkingParameters = new ArrayList(m_listOfParameters);
			if (m_paramWidget != null)
				m_paramWidget.AutoReflectTheParameters(m_listOfParameters);
		}

		/// <summary>
		/// Puts ListOfParameters on the command, in their order, in place of its parameters.
		/// </summary>
		public void CommitTheParameters()
		{
			m_db2Command.Parameters.Clear();
			foreach (DB2Param param in m_listOfParameters)
			{
				if (param != null)
					DB2ParameterWidget.SetUpTheDB2Parameter(m_db2Command, param);
			}
		}

		/// <summary>
		/// Puts the edited parameter list on the command, and the command's parameters back in
		/// the parameter widget.
		/// </summary>
		public void RefreshTheDB2CommanDB2Parameters()
		{
			CommitTheParameters();
			WorkingParameters = new ArrayList(m_listOfParameters);
			if (m_paramWidget != null)
				m_paramWidget.AutoReflectTheParameters(m_listOfParameters);
		}

		/// <summary>
		/// Takes the statement and type of a command made elsewhere (the command builder's) and
		/// shows it.
		/// </summary>
		public void AssignTheDB2CommandProperty(DB2Command cmd)
		{
			m_db2Command.CommandType = cmd.CommandType;
			CommandText = cmd.CommandText;
			SetTheGuiWidget();
		}

		/// <summary>
		/// Takes the parameters of a command made elsewhere as this command's parameters.
		/// </summary>
		public void AssignTheParameters(DB2Command cmd)
		{
			ListOfParameters = null;
			DB2SQLParserAnalyzer.ParamConvertor(m_listOfParameters, cmd);
			for (int i = 0; i < m_listOfParameters.Count; i++)
				((DB2Param)m_listOfParameters[i]).paramOrderPosition = i + 1;
			WorkingParameters = new ArrayList(m_listOfParameters);
			CommitTheParameters();
			if (m_paramWidget != null)
				m_paramWidget.AutoReflectTheParameters(m_listOfParameters);
		}

		/// <summary>
		/// The command as the page leaves it: its parameters worked out if it changed and none are
		/// held, and put on it. status is false when the parser failed on the statement.
		/// </summary>
		public DB2Command FinalizeTheDB2Command(out bool status)
		{
			status = true;
			if (DirtyFlag && m_listOfParameters.Count == 0)
			{
				ListOfParameters = GenerateTheParameters(true, false);
				if (m_sqlParserAnalyzer != null && m_sqlParserAnalyzer.LastError != null)
					status = false;
			}
			CommitTheParameters();
			return m_db2Command;
		}

		/// <summary>
		/// The result columns of the select statement; empty for anything but a select.
		/// </summary>
		public ArrayList GetTheSelectResultSetObjects()
		{
			return GetTheSelectResultSetObjects(true);
		}

		public ArrayList GetTheSelectResultSetObjects(bool displayError)
		{
			if (m_resultSetObjects == null && m_sqlParserAnalyzer != null && CMDType.Equals(CommandType.Text))
				m_resultSetObjects = m_sqlParserAnalyzer.GetTheSelectResultSetColumns(CommandText, displayError);
			return (m_resultSetObjects == null) ? new ArrayList() : m_resultSetObjects;
		}

		/// <summary>
		/// Writes what the command's page shows beside the statement: the procedure chosen.
		/// </summary>
		public virtual void ToSpecialXML(XmlTextWriter writer)
		{
			if (m_spObject != null)
				writer.WriteElementString("SP_NAME", m_spObject.DB2CommandString);
		}
	}

	/// <summary>
	/// The manager of a text command, edited in an IBMVSSQLEditor: its parameters are the markers
	/// the analyzer finds in the statement, its source columns those of its result.
	/// </summary>
	public class CommandTextSQLWidgetManager : CommandTextWidgetManager
	{
		private IBMVSSQLEditor m_editor;

		public CommandTextSQLWidgetManager(IBMVSSQLEditor editor, DB2Command cmd, string connXML, DB2SQLParserAnalyzer sqlAnalyzer)
			: base(cmd, connXML, sqlAnalyzer)
		{
			m_editor = editor;
		}

		public override CommandType CMDType
		{
			get { return CommandType.Text; }
		}

		public override void SetTheGuiWidget()
		{
			DB2Command.CommandType = CommandType.Text;
			if (m_editor != null && m_editor.Text != DB2Command.CommandText)
				m_editor.Text = DB2Command.CommandText;
		}

		public override void SetupParamWidget(SortedList columns)
		{
			if (ParamWidgetHandler != null)
				ParamWidgetHandler.SetUpCommandTextRelatedWidgets(columns);
		}

		protected override ArrayList FindTheParameters(bool displayError, DB2Command selCmd)
		{
			if (SQLParserAnalyzer == null)
				return null;
			string error;
			return SQLParserAnalyzer.GetTheParametersInTheSQLStmnt(CommandText, out error, displayError, selCmd);
		}

		public override SortedList GetTheListOfSourceColumns()
		{
			SortedList columns = new SortedList();
			foreach (DB2SQLParserItemObject item in GetTheSelectResultSetObjects(false))
			{
				if (item.Name != null && !columns.Contains(item.Name))
					columns.Add(item.Name, item.Name);
			}
			return columns;
		}
	}

	/// <summary>
	/// The manager of a stored procedure command, chosen in a CMDProcTypeWidget: its parameters
	/// are those of the procedure chosen.
	/// </summary>
	public class CommandSPProcWidgetManager : CommandTextWidgetManager
	{
		private CMDProcTypeWidget m_procWidget;

		public CommandSPProcWidgetManager(CMDProcTypeWidget procWidget, DB2Command cmd, string connXML, DB2SQLParserAnalyzer sqlAnalyzer)
			: base(cmd, connXML, sqlAnalyzer)
		{
			m_procWidget = procWidget;
		}

		public override CommandType CMDType
		{
			get { return CommandType.StoredProcedure; }
		}

		public override void SetTheGuiWidget()
		{
			DB2Command.CommandType = CommandType.StoredProcedure;
			if (m_procWidget != null && m_procWidget.CurrentDB2Command != DB2Command)
				m_procWidget.Init(DB2Command, ConnectionXML, SQLParserAnalyzer);
		}

		public override void SetupParamWidget(SortedList columns)
		{
			if (ParamWidgetHandler != null)
				ParamWidgetHandler.SetUpSPRelatedWidgets(columns);
		}

		protected override ArrayList FindTheParameters(bool displayError, DB2Command selCmd)
		{
			StoredProcObject sp = CurrentSPObject;
			if (sp == null && m_procWidget != null)
				sp = m_procWidget.CurrentSPObject;
			ArrayList list = new ArrayList();
			if (sp == null || sp.ParamList == null)
				return list;
			foreach (object param in sp.ParamList.Values)
				list.Add(param);
			return list;
		}

		public override SortedList GetTheListOfSourceColumns()
		{
			return new SortedList();
		}
	}
}

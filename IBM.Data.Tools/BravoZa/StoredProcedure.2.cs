/*
 * Builds a catalogued stored procedure from a metadata XML node. The constructor stores the node,
 * database info and identifier format flags, takes the platform from the database info, then loads
 * the name, schema, specific name, remarks, result-set count and parameters. Each distinct COLUMN
 * element becomes a ParameterDescriptor added to GetDependencies and to a comma-separated
 * ParameterSignature.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	[Guid("54031927-70B9-4ba8-BE5E-0BA29FB78B5E")]
	public class StoredProcedure : StoredProcedure2
	{
		private XmlNode m_metaNode;
		private DatabaseInfo m_db;
		private DbPlatformName m_platformType;
		private FormatFlags m_formatFlags;
		public ObjectType ObjectKind = ObjectType.StoredProcedure;
		public ArrayList Columns = new ArrayList();
		
		/// <summary>
		/// Initializes an empty stored procedure
		/// </summary>
		public StoredProcedure()
		{
		}

		/// <summary>
		/// Initializes a stored procedure from the loaded metadata
		/// </summary>
		/// <param name="metaNode">the node containing the procedure information</param>
		/// <param name="db">the database information holding the loaded metadata</param>
		/// <param name="in_formatFlags">format flags to format the identifiers with</param>
		public StoredProcedure(XmlNode metaNode, DatabaseInfo db, FormatFlags in_formatFlags)
		{
			// These must be set before initialize, which reads m_db and, through LoadFromXml,
			// m_formatFlags.
			m_metaNode=metaNode;
			m_db = db;
			m_formatFlags = in_formatFlags;
			initialize();
		}
				
		private void initialize()
		{
			this.Platform = m_db.a();

			this.LoadFromXml(m_metaNode);
		}

		/// <summary>
		/// Gets or sets the platform type for which the procedure was found
		/// </summary>
		public DbPlatformName Platform
		{
			get { return m_platformType; }
			set { m_platformType = value; }
		}

		protected virtual void LoadFromXml(XmlNode metaNode) 
		{
			// Starting from null lets the concatenation below begin cleanly, and the null check
			// after the loop detect that no column was added.
			SetParameterSignature(null);

			Name = SQLIdentifierFormatter.FormatModelIdentifier(
						SqlPatternBuilder.a(metaNode, "PROCNAME"), m_formatFlags);

			ac(SQLIdentifierFormatter.FormatModelIdentifier(
						SqlPatternBuilder.a(metaNode, "PROCSCHEMA"), m_formatFlags));

			SetSpecificName(SQLIdentifierFormatter.FormatModelIdentifier(
						SqlPatternBuilder.a(metaNode, "SPECIFICNAME"), m_formatFlags));

			Comment = SqlPatternBuilder.a(metaNode, "REMARKS");

			// A missing or non-numeric RESULT_SETS is swallowed, leaving ResultSetCount as it was.
			string resultSetsString = SqlPatternBuilder.c(metaNode, "RESULT_SETS");
			try
			{
				ResultSetCount = int.Parse(resultSetsString);
			}
			catch (Exception)
			{
			}

			XmlNode columnsNode = metaNode.SelectSingleNode("COLUMNS");
			// Without COLUMNS, ParameterSignature stays null; an empty COLUMNS sets it to "".
			if(columnsNode == null)
				return;

			XmlNodeList columnList = columnsNode.SelectNodes("COLUMN");
			
			int localCount = 0;

			SortedList searchList=new SortedList();
			
			foreach(XmlNode inNode in columnList)
			{
				ParameterDescriptor newPara = new ParameterDescriptor(inNode);
				// A repeated f() value is skipped, so the first column keeps its place.
				if(searchList.Contains(newPara.f()))
					continue;
				
				searchList.Add(newPara.f(),newPara);
				
				// Dependencies are keyed from 0, while the descriptor gets the incremented count,
				// starting at 1.
				GetDependencies().Add(localCount++,newPara);
				((IStatementIndex)newPara).a(localCount);
	
				SetParameterSignature(ParameterSignature+newPara.a(true, false)+" , ");
			}

			if(ParameterSignature==null)
			{
				SetParameterSignature("");
				return;
			}
				
			// Removes the trailing separator, so "A , B , " becomes "A , B".
			SetParameterSignature(ParameterSignature.Substring(0,ParameterSignature.Length -3));
		}

		#region Properties
		public new string ProcedureName
		{
			get { return Name; }
			set { Name = value; }
		}
		#endregion
	}
}

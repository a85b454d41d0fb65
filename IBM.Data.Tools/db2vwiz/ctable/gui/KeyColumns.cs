using System;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// Key Columns.
	/// </summary>
	internal class KeyColumns
	{
		#region MemberVars

		/// <summary>Name of the key
		/// <para>&nbsp;</para></summary>
		private string m_name;
		/// <summary>columns
		/// <para>&nbsp;</para></summary>
		private SortedList m_columns;
		/// <summary>m_colOrders
		/// <para>&nbsp;</para></summary>
		private SortedList m_colOrders;

		/// <summary>m_id
		/// <para>&nbsp;</para></summary>
		public static int m_id;

		private bool m_isPrimary;

		/// <summary>
		/// Maximum characters in the constraint name.
		/// </summary>
		public int MaxCharsAllowed = 128;

		#endregion MemberVars
		#region constructor/Destructor

		/// <summary>
		/// C'tor.
		/// </summary>
		/// <param name="maxChars">Maximum characters available to use.</param>
		public KeyColumns(int maxChars)
		{
			MaxCharsAllowed= maxChars;
			internalInitialization(null,null,false);
		}

		/// <summary>
		/// C'tor.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="isPrimary">Is Primary.</param>
		/// <param name="maxChars">Maximum characters available to use.</param>
		public KeyColumns(string name, bool isPrimary,int maxChars)
		{
			MaxCharsAllowed= maxChars;
			internalInitialization(name,null,isPrimary);
		}

		/// <summary>
		/// C'tor.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="preFix">Post-fix</param>
		/// <param name="isPrimary">Is Primary.</param>
		/// <param name="maxChars">Maximum characters available to use.</param>
		public KeyColumns(string name, string preFix, bool isPrimary,int maxChars)
		{
			MaxCharsAllowed= maxChars;
			internalInitialization(name,preFix,isPrimary);
		}

		/// <summary>
		/// Removes the specified column.
		/// </summary>
		/// <param name="colName"> The column name that needs to be removed from the key cols.</param>
		public void RemoveColumn(string colName)
		{
			// No columns are available to remove or no col is specified to remove, bail out from here.
			if(Columns == null || Columns.Count == 0 || colName == null || colName.Trim().Length == 0)
				return;

			int i = 0;
			SortedList newList = new SortedList();
			SortedList newOrders = new SortedList();
			IEnumerator enumer = Columns.Keys.GetEnumerator();
			string str = null;
			while(enumer.MoveNext())
			{
				str = Columns[enumer.Current] as string;
				// Columns are matched by exact, case-sensitive name; every matching entry is
				// dropped, not just the first.
				if(!str.Equals(colName))
				{
					// Survivors are renumbered from 0 in their old key order, so positions stay
					// contiguous; their orders are renumbered with them.
					if(ColumnOrders.Contains(enumer.Current))
						newOrders.Add(i,ColumnOrders[enumer.Current]);
					newList.Add(i++,str);
				}
			}
			Columns = newList;
			ColumnOrders = newOrders;
		}

		/// <summary>
		/// Is this column a primary key?
		/// <para>&nbsp;</para>
		/// </summary>
		public bool IsPrimaryKey
		{
			get { return m_isPrimary; }
			set{ m_isPrimary = value; }
		}


		private void internalInitialization(string name, string postFix, bool isPrimary)
		{
			m_columns = new SortedList();
			m_colOrders = new SortedList();

			// With a prefix the shared static counter is appended, e.g. name "T", prefix "_PK" and
			// counter 4 give "T_PK4".
			if(name != null && name.Trim().Length != 0 && postFix != null)
			{
				m_id++;
				postFix = postFix + m_id;
				// m_id is shared by all instances, so suffixes keep rising across keys and tables
				// for the process's lifetime.
				Name = Utilities.FormatModelIdentifier(name + postFix);
			}
			else if(name != null && name.Trim().Length != 0)
			{
				Name = name;
			}
			else
			{
				m_id++;
				Name = "KEY" + m_id;
			}
			
			// Normalization runs after every branch, so the final name fits MaxCharsAllowed
			// whichever way it was built.
			Name = IBMVSWizCreateTblWidget.NormalizeTheName(m_name,postFix,MaxCharsAllowed);

			IsPrimaryKey = isPrimary;
		}
		#endregion constructor/Destructor

		#region properties

		public string Name { get { return m_name; } set { m_name = Utilities.FormatUserIdentifier(value);} }
		
		public SortedList Columns { get { return m_columns; } set { m_columns = value; } }
		
		public SortedList ColumnOrders  { get { return m_colOrders; } set { m_colOrders = value; } }
		#endregion properties

		#region Methods

		/// <summary>
		/// Generates the PK code.
		/// </summary>
		/// <param name="connXML"> The connection Information alon with the platform and Version name</param>
		/// <returns> The generated PK code. </returns>
		public string GetPKCodeGen(string connXML)
		{
			string keyList = ToString();
			if(keyList == null)
				return ( null );

			bool sameDB2Version = true;
			ModelConn modelConn;
			if(connXML != null && connXML.Trim().Length != 0)
			{
				modelConn = XmlObjectUtil.setModelConnFromNode(connXML);
				// Only DB2 LUW at version V6 takes the unnamed form; every other platform, or no
				// connection info, gets a named CONSTRAINT clause.
				if(modelConn.PlatformName.Equals(DbPlatformName.UW) && modelConn.PlatformVersion.Equals(DbPlatformVersion.DB_VERSION_6))
				{
					sameDB2Version = false;
				}
			}
			string fkStr;
			if(sameDB2Version)
				fkStr = "\r\n\tCONSTRAINT " + Name + " PRIMARY KEY (" + keyList + ")";
			else
				fkStr = "\r\n\tPRIMARY KEY (" + keyList + ")";

			return fkStr;
		}

		/// <summary>
		/// Generates the UK code.
		/// </summary>
		/// <param name="connXML">The Connection information along with the platform and version name.</param>
		/// <returns>The Generated UK code.</returns>
		public string GetUKCodeGen(string connXML)
		{
			string keyList = ToString();
			if(keyList == null)
				return ( null );

			bool sameDB2Version = true;
			ModelConn modelConn;
			if(connXML != null && connXML.Trim().Length != 0)
			{
				modelConn = XmlObjectUtil.setModelConnFromNode(connXML);
				if(modelConn.PlatformName.Equals(DbPlatformName.UW) && modelConn.PlatformVersion.Equals(DbPlatformVersion.DB_VERSION_6))
				{
					sameDB2Version = false;
				}
			}
			string fkStr;
			if(sameDB2Version)
				fkStr = "\r\n\tCONSTRAINT " + Name + " UNIQUE (" + keyList + ")";
			else
				fkStr = "\r\n\tUNIQUE (" + keyList + ")";

			return fkStr;
		}

		/// <summary>
		/// Returns null when there are no columns, which callers use to skip the clause; otherwise
		/// e.g. "A, B" in key order.
		/// </summary>
		public override string   ToString()
		{
			string ret = null;
			
			IEnumerator enums = m_columns.Keys.GetEnumerator();
			while(enums.MoveNext())
			{
				int position = (int) enums.Current;
				// order is read but not used, so the list carries no ASC or DESC.
				string order = (string)m_colOrders[position];
				string colName = (string)m_columns[position];
				ret += colName + ", ";
			}
			if(ret != null)
				ret = ret.Substring(0,ret.Length - 2);
			return ret;
		}
		#endregion Methods

		#region Write stuff standard to all objects to the Writer.

		public void ToXML(XmlNode root)
		{
			XmlNode conNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, "NAME", "");
			conNode.InnerText = Utilities.ParseUserIdentifier(Name);
			root.AppendChild(conNode);

			IEnumerator enums = m_columns.Keys.GetEnumerator();
			while(enums.MoveNext())
			{
				int keySeq = (int)enums.Current;
				string colName = (string)m_columns[keySeq];
				XmlNode colNode = Utilities.CreateAndAppendNode(root,"COLUMN","");
				Utilities.CreateAndAppendNode(colNode,"NAME",Utilities.ParseUserIdentifier(colName));
				// ORDER is written only when some order exists; with none set, each column omits
				// it.
				if(ColumnOrders.Count != 0)
					Utilities.CreateAndAppendNode(colNode,"ORDER",ColumnOrders[keySeq].ToString());
				Utilities.CreateAndAppendNode(colNode,"KEYSEQ",keySeq.ToString());
			}
		}
		
		public void FromXML(XmlNode cNode)
		{
			Name = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(cNode, "NAME"));

			XmlNodeList nl = cNode.SelectNodes("COLUMN");
			foreach(XmlNode n in nl)
			{
				string keyColumn = Utilities.GetChildNodeToInt(n,"KEYSEQ");
				string columnName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(n,"NAME"));
				string order = Utilities.GetChildNodeToInt(n,"ORDER");
				// KEYSEQ becomes the SortedList key; a duplicate KEYSEQ makes Add throw.
				int position = Int32.Parse(keyColumn);
				ColumnOrders.Add(position,order);
				m_columns.Add(position,columnName);
			}
		}
		/// <summary>
		/// Writes the Column out.
		/// </summary>
		public void WriteXML(XmlTextWriter writer)
		{		
			string keyColumnType;

			if(IsPrimaryKey)
				keyColumnType = "PRIMARY_KEY";
			else
				keyColumnType = "UNIQUE_KEYS";

			writer.WriteStartElement(keyColumnType);
			writer.WriteElementString("NAME", Utilities.ParseUserIdentifier(Name));
			
			IEnumerator enums = m_columns.Keys.GetEnumerator();
			while(enums.MoveNext())
			{
				int keySeq = (int)enums.Current;
				string colName = (string)m_columns[keySeq];
				writer.WriteStartElement("COLUMN"); 

				writer.WriteElementString("NAME",Utilities.ParseUserIdentifier(colName));
				// Unlike ToXML this indexes ColumnOrders without checking, so every key position
				// needs an order entry.
				writer.WriteElementString("ORDER", ColumnOrders[keySeq].ToString());
				writer.WriteElementString("KEYSEQ", keySeq.ToString());

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
		#endregion Write stuff standard to all objects to the Writer.
	}
}

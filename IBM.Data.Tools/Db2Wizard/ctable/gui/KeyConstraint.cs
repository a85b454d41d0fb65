/*
 * Builds SQL clauses for one primary or unique key and stores the key as XML. Each key keeps its
 * column names in a SortedList keyed by key sequence (0, 1, 2, ...), and keeps the column orders
 * in a second list under the same keys. The SQL builders, the XML writers and the comma-joined
 * column list all walk those keys in ascending order. The static UnnamedKeyCounter is shared by
 * every instance, so generated names keep counting up for as long as the process runs.
 */
namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcxml;
    using System;
    using System.Collections;
    using System.Xml;

    internal class KeyConstraint
    {
        /// <summary>
        /// Always stored through the Name setter, so it has passed through NameUtilities.c.
        /// </summary>
        private string name;
        private SortedList columnNames;
        private SortedList columnOrders;
        /// <summary>
        /// Static and never reset here, so automatic names keep increasing across every key and
        /// every wizard.
        /// </summary>
        public static int UnnamedKeyCounter;
        private bool isPrimaryKey;
        /// <summary>
        /// The default of 0x80 is always replaced, because every constructor assigns the caller's
        /// limit before Initialize runs.
        /// </summary>
        public int NameLimit = 0x80;

        public KeyConstraint(int nameLimit)
        {
            this.NameLimit = nameLimit;
            this.Initialize(null, null, false);
        }

        public KeyConstraint(string keyName, bool primaryKey, int nameLimit)
        {
            this.NameLimit = nameLimit;
            this.Initialize(keyName, null, primaryKey);
        }

        public KeyConstraint(string keyName, string suffix, bool primaryKey, int nameLimit)
        {
            this.NameLimit = nameLimit;
            this.Initialize(keyName, suffix, primaryKey);
        }

        /// <summary>
        /// Removes every entry equal to columnName (a case-sensitive match) and renumbers the
        /// remaining keys from 0 in their old order. For example {0:A, 1:B, 2:C} with "B" becomes
        /// {0:A, 1:C}. Nothing happens if the list is empty or the name is blank.
        /// </summary>
        public void SetColumns(string columnName)
        {
            if ((this.columnNames != null) && (this.columnNames.Count != 0) && ((columnName != null) && (columnName.Trim().Length != 0)))
            {
                int num = 0;
                SortedList sortedList = new SortedList();
                SortedList orderList = new SortedList();
                foreach (object key in this.columnNames.Keys)
                {
                    string str = this.columnNames[key] as string;
                    if (!str.Equals(columnName))
                    {
                        if (this.columnOrders.Contains(key))
                        {
                            orderList.Add(num, this.columnOrders[key]);
                        }
                        sortedList.Add(num++, str);
                    }
                }
                this.ColumnNames = sortedList;
                this.ColumnOrders = orderList;
            }
        }

        /// <summary>
        /// Picks the name in one of three ways. With a non-blank name and a non-null suffix, the
        /// counter is bumped and appended to the suffix, so "PK" with "_" and counter 2 gives "_3"
        /// and the name "PK_3". With a blank or null name, the result is "KEY" plus the bumped
        /// counter, such as "KEY5". Otherwise the name is kept as given.
        /// </summary>
        private void Initialize(string keyName, string suffix, bool primaryKey)
        {
            this.columnNames = new SortedList();
            this.columnOrders = new SortedList();
            if ((keyName != null) && (keyName.Trim().Length != 0) && (suffix != null))
            {
                UnnamedKeyCounter++;
                suffix = suffix + UnnamedKeyCounter;
                this.Name = NameUtilities.b(keyName + suffix);
            }
            else if ((keyName == null) || (keyName.Trim().Length == 0))
            {
                UnnamedKeyCounter++;
                this.Name = "KEY" + UnnamedKeyCounter;
            }
            else
            {
                this.Name = keyName;
            }
            // Reads the already-set field and passes it, with the possibly counter-extended suffix
            // and NameLimit, to CreateTableWizard.AppendSuffixWithinLimit.
            this.Name = CreateTableWizard.AppendSuffixWithinLimit(this.name, suffix, this.NameLimit);
            this.IsPrimaryKey = primaryKey;
        }

        public bool IsPrimaryKey
        {
            get
            {
                return this.isPrimaryKey;
            }
            set
            {
                this.isPrimaryKey = value;
            }
        }

        /// <summary>
        /// Returns null when the key has no columns, because ToString then returns null, and
        /// GetCreateSql skips a null result. A key PK1 on ID and NAME yields "CONSTRAINT PK1
        /// PRIMARY KEY (ID, NAME)" on a new indented line.
        /// </summary>
        public string GetPrimaryKeyClause(string connectionXml)
        {
            string str = this.ToString();
            if (str != null)
            {
                bool useConstraintName = true;
                if ((connectionXml != null) && (connectionXml.Trim().Length != 0))
                {
                    Db2ConnectionInfo info = DbPlatformResolver.a(connectionXml);
                    // The constraint name is left out only when the connection resolves to iSeries
                    // with version zVMV8. With no connection XML, the name is always included.
                    if (info.Platform.Equals(DbPlatformName.iSeries) && info.Version.Equals(DbPlatformVersion.zVMV8))
                    {
                        useConstraintName = false;
                    }
                }
                if (useConstraintName)
                {
                    return string.Concat(new string[] { "\r\n\tCONSTRAINT ", this.Name, " PRIMARY KEY (", str, ")" });
                }
                return ("\r\n\tPRIMARY KEY (" + str + ")");
            }
            return null;
        }

        /// <summary>
        /// Follows the same rules as GetPrimaryKeyClause but emits UNIQUE, including the null
        /// result for a key with no columns.
        /// </summary>
        public string GetUniqueClause(string connectionXml)
        {
            string str = this.ToString();
            if (str != null)
            {
                bool useConstraintName = true;
                if ((connectionXml != null) && (connectionXml.Trim().Length != 0))
                {
                    Db2ConnectionInfo info = DbPlatformResolver.a(connectionXml);
                    if (info.Platform.Equals(DbPlatformName.iSeries) && info.Version.Equals(DbPlatformVersion.zVMV8))
                    {
                        useConstraintName = false;
                    }
                }
                if (useConstraintName)
                {
                    return string.Concat(new string[] { "\r\n\tCONSTRAINT ", this.Name, " UNIQUE (", str, ")" });
                }
                return ("\r\n\tUNIQUE (" + str + ")");
            }
            return null;
        }

        /// <summary>
        /// Joins the column names in key order. For example {0:ID, 1:NAME} builds "ID, NAME, " and
        /// then trims it to "ID, NAME". An empty list returns null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            string str = null;
            IEnumerator enumerator = this.columnNames.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int key = (int) enumerator.Current;
                string str3 = (string) this.columnNames[key];
                str = str + str3 + ", ";
            }
            if (str != null)
            {
                str = str.Substring(0, str.Length - 2);
            }
            return str;
        }

        /// <summary>
        /// Writes NAME and then one COLUMN element per key with NAME, an optional ORDER and KEYSEQ,
        /// which is the layout LoadFromXmlNode reads.
        /// </summary>
        public void SaveToXmlNode(XmlNode parentNode)
        {
            XmlNode xe = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element, "NAME", "");
            xe.InnerText = NameUtilities.a(this.Name);
            parentNode.AppendChild(xe);
            IEnumerator enumerator = this.columnNames.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int key = (int) enumerator.Current;
                string str = (string) this.columnNames[key];
                XmlNode node = NameUtilities.a(parentNode, "COLUMN", "");
                NameUtilities.a(node, "NAME", NameUtilities.a(str));
                if (this.columnOrders.Count != 0)
                {
                    // ORDER is written only when some orders exist, and it is looked up by the
                    // same key as the column.
                    NameUtilities.a(node, "ORDER", this.columnOrders[key].ToString());
                }
                NameUtilities.a(node, "KEYSEQ", key.ToString());
            }
        }

        /// <summary>
        /// Adds to the current lists without clearing them first. KEYSEQ becomes the key in both
        /// lists, so a duplicate KEYSEQ makes SortedList.Add throw, and a non-numeric value makes
        /// int.Parse throw.
        /// </summary>
        public void LoadFromXmlNode(XmlNode parentNode)
        {
            this.Name = NameUtilities.b(NameUtilities.a(parentNode, "NAME"));
            XmlNodeList list = parentNode.SelectNodes("COLUMN");
            foreach (XmlNode node2 in list)
            {
                string str = NameUtilities.c(node2, "KEYSEQ");
                string str2 = NameUtilities.b(NameUtilities.a(node2, "NAME"));
                string sText = NameUtilities.c(node2, "ORDER");
                int key = int.Parse(str);
                this.columnOrders.Add(key, sText);
                this.columnNames.Add(key, str2);
            }
        }

        /// <summary>
        /// The wrapper element is PRIMARY_KEY or UNIQUE_KEYS depending on IsPrimaryKey. Unlike
        /// SaveToXmlNode, ORDER is always written.
        /// </summary>
        public void WriteXml(XmlTextWriter writer)
        {
            string localName;
            if (this.IsPrimaryKey)
            {
                localName = "PRIMARY_KEY";
            }
            else
            {
                localName = "UNIQUE_KEYS";
            }
            writer.WriteStartElement(localName);
            writer.WriteElementString("NAME", NameUtilities.a(this.Name));
            IEnumerator enumerator = this.columnNames.Keys.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int key = (int) enumerator.Current;
                string sText = (string) this.columnNames[key];
                writer.WriteStartElement("COLUMN");
                writer.WriteElementString("NAME", NameUtilities.a(sText));
                writer.WriteElementString("ORDER", Convert.ToString(this.columnOrders[key]));
                writer.WriteElementString("KEYSEQ", key.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public SortedList ColumnNames
        {
            get
            {
                return this.columnNames;
            }
            set
            {
                this.columnNames = value;
            }
        }

        public SortedList ColumnOrders
        {
            get
            {
                return this.columnOrders;
            }
            set
            {
                this.columnOrders = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = NameUtilities.c(value);
            }
        }
    }
}

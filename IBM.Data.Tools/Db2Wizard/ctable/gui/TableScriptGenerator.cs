/*
 * Builds the CREATE, DROP, GRANT and COMMENT scripts from the CreateTableWizard reached through
 * base.Manager. GetCreateSql joins the columns, the primary key, the unique clauses from
 * ForeignKeysByName, the foreign key clauses and the named check constraints, then adds an
 * optional IN clause. It also refills checkConstraints, which BuildCommentSql later reads, so
 * constraint comments reflect the most recent GetCreateSql call. GetGrantSql appends the comment
 * statements, and each of them starts with a newline, the StatementSeparator and another newline.
 */
namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcnui;
    using IBM.Data.Tools.GUI.Designers;
    using IBM.Data.Tools.Widgets;
    using System;
    using System.Collections;

    internal class TableScriptGenerator : IBMVSBaseCodeGenerator
    {
        /// <summary>
        /// Keyed by each constraint's Ordinal, rebuilt by GetCreateSql and read by BuildCommentSql.
        /// </summary>
        private SortedList checkConstraints = new SortedList();

        /// <summary>
        /// Returns up to three kinds of statement: one table comment, one combined column comment,
        /// and one statement per commented check constraint. It returns null when nothing is
        /// commented. Single quotes are doubled, so it's becomes 'it''s'.
        /// </summary>
        public string BuildCommentSql()
        {
            string str = null;
            CreateTableWizard manager = (CreateTableWizard) base.Manager;
            if ((manager.CommentTextBox.Text != null) && (manager.CommentTextBox.Text.Trim().Length != 0))
            {
                str = str + "\r\n" + base.StatementSeparator + "\r\nCOMMENT ON TABLE " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, null) + " IS '" + manager.CommentTextBox.Text.Replace("'", "''") + "'";
            }
            string comments = null;
            int num = 0;
            while (num < manager.ColumnsByIdentity.Count)
            {
                ColumnDefinition column = (ColumnDefinition) manager.ColumnsByIdentity[num];
                if ((column.Comment() != null) && (column.Comment().Trim().Length != 0))
                {
                    comments = comments + column.ColumnName() + " IS '" + column.Comment().Replace("'", "''") + "', ";
                }
                num++;
            }
            if (comments != null)
            {
                // Drops the final ", ", turning "ID IS 'a', NAME IS 'b', " into "ID IS 'a', NAME
                // IS 'b'".
                comments = comments.Substring(0, comments.Length - 2);
                comments = "\r\n" + base.StatementSeparator + "\r\nCOMMENT ON  " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, null) + " (" + comments + ")";
                str = str + comments;
            }
            comments = null;
            num = 0;
            // The loop counter is used as a SortedList key, so this looks up ordinals 0 to Count-1
            // rather than positions.
            while (num < this.checkConstraints.Count)
            {
                CheckConstraint constraint = (CheckConstraint) this.checkConstraints[num];
                if ((constraint.Comment() != null) && (constraint.Comment().Trim().Length != 0))
                {
                    comments = comments + "\r\n" + base.StatementSeparator + "\r\nCOMMENT ON CONSTRAINT " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, constraint.ConstraintName()) + " IS '" + constraint.Comment().Replace("'", "''") + "'";
                }
                num++;
            }
            if (comments != null)
            {
                str = str + comments;
            }
            return str;
        }

        public override string GetGrantSql()
        {
            CreateTableWizard manager = (CreateTableWizard) base.Manager;
            string str = "GRANT ALL ON TABLE " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, null) + " TO PUBLIC";
            // If BuildCommentSql returns null, the concatenation adds nothing and only the GRANT
            // remains.
            return (str + this.BuildCommentSql());
        }

        public override string GetDropSql()
        {
            CreateTableWizard manager = (CreateTableWizard) base.Manager;
            return ("DROP TABLE " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, null));
        }

        public override string GetCreateSql()
        {
            CreateTableWizard manager = (CreateTableWizard) base.Manager;
            // Runs first so that manager.PrimaryKey reflects the wizard's current selections
            // before its clause is read.
            manager.BuildPrimaryKey();
            string str = "CREATE TABLE " + NameUtilities.a(manager.SchemaComboBox.DB2SchemaName, manager.TableNameTextBox.Text, null) + " (";
            int index = 0;
            while (index < manager.ColumnsByIdentity.Count)
            {
                ColumnDefinition column = (ColumnDefinition) manager.ColumnsByIdentity[index];
                str = str + "\r\n\t" + column.ToString() + ", ";
                index++;
            }
            // Removes the ", " after the last column definition.
            str = str.Substring(0, str.Length - 2);
            if (manager.PrimaryKey != null)
            {
                string primaryKey = manager.PrimaryKey.GetPrimaryKeyClause(((IBMVSWidgetManager) manager).DataConnectionXML);
                if (primaryKey != null)
                {
                    str = str + ", " + primaryKey;
                }
            }
            if (manager.ForeignKeysByName.Count > 0)
            {
                // This leading separator is the one removed on the next trim if every entry is
                // skipped. Otherwise the trim removes the separator after the last clause.
                str = str + ", ";
                index = 0;
                while (index < manager.ForeignKeysByName.Count)
                {
                    KeyConstraint key = (KeyConstraint) manager.ForeignKeysByName.GetByIndex(index);
                    // Each entry here renders as a UNIQUE clause, and null or blank results are
                    // skipped.
                    string str2 = key.GetUniqueClause(((IBMVSWidgetManager) manager).DataConnectionXML);
                    if (str2 != null && str2.Trim().Length != 0)
                    {
                        str = str + str2 + ", ";
                    }
                    index++;
                }
                str = str.Substring(0, str.Length - 2);
            }
            if (manager.ForeignKeyWidget.ListOfForeignKeys.Count > 0)
            {
                str = str + ", ";
                int index2 = 0;
                while (index2 < manager.ForeignKeyWidget.ListOfForeignKeys.Count)
                {
                    // Foreign key clauses come from the widget, and null results are skipped.
                    string fKCodeGen = ((ForeignKeyClass) manager.ForeignKeyWidget.ListOfForeignKeys.GetByIndex(index2)).GetFKCodeGen();
                    if (fKCodeGen != null)
                    {
                        str = str + fKCodeGen + ", ";
                    }
                    index2++;
                }
                str = str.Substring(0, str.Length - 2);
            }
            string checks = null;
            // Rebuilt on every call, and when two entries share an Ordinal only the first is kept.
            this.checkConstraints = new SortedList();
            foreach (object obj2 in manager.GetUniqueKeys().Keys)
            {
                CheckConstraint constraint = (CheckConstraint) manager.GetUniqueKeys()[obj2];
                if (!this.checkConstraints.Contains(constraint.Ordinal))
                {
                    this.checkConstraints.Add(constraint.Ordinal, constraint);
                }
            }
            int index3 = 0;
            while (index3 < this.checkConstraints.Count)
            {
                CheckConstraint check = (CheckConstraint) this.checkConstraints[index3];
                // Constraints without a name are left out of the CREATE statement.
                if ((check.ConstraintName() != null) && (check.ConstraintName().Trim().Length != 0))
                {
                    checks = checks + check.BuildSql() + ", ";
                }
                index3++;
            }
            if (checks != null)
            {
                // Replaces the trailing ", " with a leading one so the checks follow the earlier
                // clauses.
                checks = ", " + checks.Substring(0, checks.Length - 2);
                str = str + checks;
            }
            str = str + ")";
            // The IN clause goes after the closing parenthesis and only when the box holds
            // non-blank text.
            if ((manager.SchemaBox.Text != null) && (manager.SchemaBox.Text.Trim().Length != 0))
            {
                str = str + "\r\n\tIN " + NameUtilities.c(manager.SchemaBox.Text);
            }
            return str;
        }
    }
}

/*
 * Holds one check constraint's name, condition and comment, and renders the name and condition as
 * a DDL clause.
 */
namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
    public class CheckConstraints
    {
        private string m_constraintName;
        private string m_constraintCheckCondition;
        private string m_constraintComment;
        public int Position;
        /// <summary>
        /// Shared by all instances; each construction increments it, so default names keep counting
        /// across tables.
        /// </summary>
        private static int m_id;

        public CheckConstraints()
        {
            m_id++;
            ConstraintName = "CONSTRAINT_" + m_id;
            Position = 0;
        }

        public string ConstraintName
        {
            get { return m_constraintName; }
            set { m_constraintName = value; }
        }

        public string CheckCondition
        {
            get { return m_constraintCheckCondition; }
            set { m_constraintCheckCondition = value; }
        }

        public string ConstraintComment
        {
            get { return m_constraintComment; }
            set { m_constraintComment = value; }
        }

        public string GetConstraintCode()
        {
            string sDDL;
            // Prefixed with a newline and tab for layout; name CONSTRAINT_1 and condition A > 0
            // give CONSTRAINT CONSTRAINT_1 CHECK (A > 0).
            sDDL = "\r\n\t" + "CONSTRAINT " + ConstraintName + " CHECK (" + CheckCondition + ")";
            return sDDL;
        }

    }
}

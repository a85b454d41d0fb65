/*
 * Groups named match clauses into a filter set. AddClause wraps a type, a name and a list of match
 * strings in a FilterClause and appends it to the set's list. The set also carries an enabled
 * flag, a validity flag and a mode of its own. Each clause keeps a separate mode that starts as OR
 * and has no setter, so it stays OR for every clause.
 */
using System;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    public class FilterSet
    {
        // Constructor
        public FilterSet()
        {}


        /// <summary>
        /// The new clause stores the caller's ArrayList reference rather than a copy, so later
        /// changes to a_matches show up in the clause. A clause with a repeated name is appended
        /// without any check.
        /// </summary>
        public void AddClause(FilterType a_type, string a_name, ArrayList a_matches)
        {
            FilterClause filter = new FilterClause(a_type, a_name, a_matches);
            m_Filters.Add(filter);
        }


        public void SetObjectType(ObjectType a_objectType)
        {
        }


        //----------------------------------------------
        // Get/Set Members
        //----------------------------------------------

        public bool IsEnabled
        {
            get { return m_ShowFilters; }
            set { m_ShowFilters = value; }
        }

        public bool FilterValid
        {
            get { return m_FilterValid; }
            set { m_FilterValid = value; }
        }

        public ArrayList Filters
        {
            get { return m_Filters; }
            set { m_Filters = value; }
        }

        public FilterMode FilterType
        {
            get { return m_filterMode; }
            set { m_filterMode = value; }
        }

        public bool UseFilter
        {
            get { return m_UseFilter; }
            set { m_UseFilter = value; }
        }

        private bool m_ShowFilters;
        private bool m_FilterValid;
        /// <summary>
        /// Starts as an empty list so Filters and AddClause work before any setter call. Assigning
        /// Filters replaces the list, and assigning null would make the next AddClause throw.
        /// </summary>
        private ArrayList m_Filters = new ArrayList();
        private FilterMode m_filterMode;
        private bool m_UseFilter;
    }


    public class FilterClause
    {
        // Constructors
        public FilterClause(FilterType a_type, string a_name, ArrayList a_matches)
        {
            m_type = a_type;
            m_name = a_name;
            m_matches = a_matches;
        }


        /// <summary>
        /// Wraps one match string as a single-entry list by appending it to the field's default
        /// empty ArrayList.
        /// </summary>
        public FilterClause(FilterType a_type, string a_name, string a_matches)
        {
            m_type = a_type;
            m_name = a_name;
            m_matches.Add(a_matches);
        }


        //----------------------------------------------
        // Get/Set Members
        //----------------------------------------------

        public FilterType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public ArrayList Matches
        {
            get { return m_matches; }
            set { m_matches = value; }
        }

        public FilterMode Mode
        {
            get { return m_mode; }
        }

        private FilterType m_type;
        private string m_name;
        private FilterMode m_mode=FilterMode.OR;
        private ArrayList m_matches=new ArrayList();
    }
}

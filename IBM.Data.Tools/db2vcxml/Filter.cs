/*
 * The names the cache and catalog code use for a filter set and its clauses (FilterManager.cs):
 * Filter is a FilterSet whose Mode joins the elements, whose FilterElements are its clauses and
 * whose ExcludeSystemSchemas flag is the set's IsEnabled flag, the same pairing DbConfigXml
 * writes; a FilterElement is a FilterClause whose Criteria is the clause name and whose Values are
 * its matches.
 */
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    public class Filter : FilterSet
    {
        public FilterMode Mode
        {
            get { return FilterType; }
            set { FilterType = value; }
        }

        public ArrayList FilterElements
        {
            get { return Filters; }
            set { Filters = value; }
        }

        public bool ExcludeSystemSchemas
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }
    }

    public class FilterElement : FilterClause
    {
        public FilterElement(FilterType a_type, string a_criteria, ArrayList a_values)
            : base(a_type, a_criteria, a_values)
        {
        }

        public string Criteria
        {
            get { return Name; }
            set { Name = value; }
        }

        public FilterType FilterType
        {
            get { return Type; }
            set { Type = value; }
        }

        public ArrayList Values
        {
            get { return Matches; }
            set { Matches = value; }
        }
    }
}

/*
 * The names the catalog query builders use for a filter and its elements: a FilterCollection is a
 * Filter read through methods (its conjunction, its conditions and whether the system schemas are
 * left out), and a FilterCondition is a FilterElement whose operator is the element's criteria
 * and whose conjunction joins its values.
 */
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    public class FilterCollection : Filter
    {
        public FilterMode GetConjunction() { return Mode; }
        public ArrayList GetConditions() { return FilterElements; }
        public bool ExcludesSystemSchemas() { return ExcludeSystemSchemas; }
        public bool ExcludesSystemObjects() { return ExcludeSystemSchemas; }
        public bool IsSystemSchemaExcluded() { return ExcludeSystemSchemas; }
    }

    public class FilterCondition : FilterElement
    {
        public FilterCondition(FilterType a_type, string a_operator, ArrayList a_values)
            : base(a_type, a_operator, a_values)
        {
        }

        public FilterType GetFilterType() { return FilterType; }
        public FilterType GetField() { return FilterType; }
        public FilterMode GetConjunction() { return Mode; }
        public string GetOperator() { return Criteria; }
        public ArrayList GetValues() { return Values; }
    }
}

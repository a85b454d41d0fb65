/*
 * The name the cache export code uses for the FILTER of a connection or object folder: a Filter
 * whose elements GetItems returns.
 */
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    public class ObjectSettings : Filter
    {
        public ArrayList GetItems() { return FilterElements; }
    }
}

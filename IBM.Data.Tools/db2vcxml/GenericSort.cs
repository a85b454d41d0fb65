/*
 * Provides non-generic IComparer implementations for sort APIs. GenericSort orders objects by the
 * IComparable value that a named public parameterless method returns, found by reflection on each
 * call. ComparableComparer uses the objects' own CompareTo. ReversingComparer inverts another
 * comparer by swapping its arguments.
 */
using System;
using System.Collections;

namespace IBM.Data.Tools.db2vcxml
{
    //Generic class for sorting any object, pass sort method(ASC/DSC)
    public class GenericSort:IComparer
    {
        /// <summary>
        /// Name of a public parameterless method, looked up on the runtime type of each object
        /// being compared.
        /// </summary>
        private string sortMethodName;
        private string sortOrder;

        public GenericSort(string sortMethodName, string sortOrder)
        {
            this.sortMethodName = sortMethodName;
            this.sortOrder = sortOrder;
        }
        //compares the values returned by the sort method of both objects
        public int Compare(object x, object y)
        {
            // If no method matches the name, Invoke is called on a null MethodInfo and throws. If
            // the return value is not IComparable, the cast throws.
            IComparable sortKey1 = (IComparable)x.GetType().GetMethod(sortMethodName).Invoke(x,null);
            IComparable sortKey2 = (IComparable)y.GetType().GetMethod(sortMethodName).Invoke(y,null);
            // The order text is matched without regard to case. Null, or any value other than DSC,
            // takes the second branch.
            if(sortOrder != null && sortOrder.ToUpperInvariant().Equals("DSC"))
            {
                return (sortKey1.CompareTo(sortKey2));
            }
            else
            {
                return (sortKey2.CompareTo(sortKey1));
            }
        } //end Compare
    }
    //Simple comparer chains to Comparable Compareto 
    public class ComparableComparer:IComparer
    {

        public int Compare(object x, object y)
        {
            return ((IComparable)x).CompareTo((IComparable) y);      
        }
    }

    //Reverse comparer resorts result of innerComparer 
    public class ReversingComparer:IComparer
    {
        private IComparer m_innerComparer;
        
        /// <summary>
        /// With no inner comparer, ReversingComparer falls back to ComparableComparer, so new
        /// ReversingComparer() sorts IComparable items in the reverse of their natural order.
        /// </summary>
        public ReversingComparer()
        {
            init(null);
        }

        public ReversingComparer(IComparer innerComparer)
        {
            init(innerComparer);
        }

        private void init(IComparer innerComparer)
        {
            if (innerComparer == null)
            {
                m_innerComparer = new ComparableComparer();
            }
            else
            {
                m_innerComparer = innerComparer;
            }
            
        }

        public int Compare(object x, object y)
        {
            // Swapping x and y flips the sign of the inner result. For example, if the inner
            // comparer returns a negative value for (1, 2), then Compare(1, 2) here calls
            // Compare(2, 1) and gets a positive value.
            return m_innerComparer.Compare(y,x);
        }

    }
}

using System;
using System.Collections;

namespace IBM.Data.Tools.Property
{
	/// <summary>
	/// This class takes two Property object:object and determines the string sort
	/// order.  This class is used to sort and control the order of items in the collection, which 
	/// is the target type.
	/// 
	/// WARNING:
	/// 
	/// Every collection class MUST have a Comparer or the collection will not sort or
	/// find a given object properly.
	/// </summary>
	public class CommandComparer:IComparer
	{
		#region IComparer Members
		/// <summary>
		/// compares the properties the object given via Compare:
		/// </summary>
		/// <param name="o1">first object</param>
		/// <param name="o2">second object</param>
		/// <returns>Returns int value that determines the order of the two objects</returns>
		int IComparer.Compare(object o1, object o2)
		{
			// Case-insensitive comparison of ToString text, so "Proc" and "PROC" sort together and
			// match each other in searches. A null argument throws here.
			return String.Compare(o1.ToString(), o2.ToString(), true);
		}

		#endregion
	}
}

using System;
using System.Collections;

namespace IBM.Data.Tools.Property
{
	/// <summary>
	/// This is a collection class derived from CollectionBase.  CollectonBase is just the Collection
	/// implementation without the definitions of the methods that must be implemented when creating a
	/// collection class.  You MUST have a Comparer Class that supports the IComparer interface in your
	/// project for this class to work properly.
	/// </summary>
	public class CategoryCommands : System.Collections.CollectionBase
	{
		//
		// A Comparer class must be created and its Compare method called in order for the 
		// Sort and BinarySearch methods to work properly.  An instance of the Comparer class is defined
		// here for this purpose.  See the CommandComparer class for more detail.
		//
		private CommandComparer _ComComp;
		/// <summary>
		/// Created on first read and then reused, so Sort, BinarySearch and the name indexer share
		/// one comparer.
		/// </summary>
		public CommandComparer ComComp
		{
			get
			{
				if(_ComComp == null)
				{
					_ComComp = new CommandComparer();
				}

				return _ComComp;
			}
		}

		/// <summary>
		/// Add a CategoryCommand to the collection.
		/// </summary>
		/// <param name="cc">CategoryCommand to add to the collection</param>
		/// <returns>Returns the index of the newly added item</returns>
		public int Add (CategoryCommand cc)
		{
			return InnerList.Add(cc);
		}

		/// <summary>
		/// Add an array of CategoryCommands to the collection
		/// </summary>
		/// <param name="ccs">CategoryCommands to add to the collection</param>
		public void AddRange (CategoryCommand[] ccs)
		{
			InnerList.AddRange(ccs);
		}

		/// <summary>
		/// Remove a CategoryCommand from the collection
		/// </summary>
		/// <param name="cc">CategoryCommand to remove from collection</param>
		public void Remove (CategoryCommand cc)
		{
			InnerList.Remove(cc);
		}

		/// <summary>
		/// Remove a CategoryCommand from the collection according to item index
		/// </summary>
		/// <param name="index">CategoryCommand to remove from collection</param>
		public void RemoveAt(int index)
		{
			InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Determines if a given CategoryCommand object is in the collection
		/// </summary>
		/// <param name="cc">CategoryCommand to look for in collection</param>
		/// <returns>Returns true if the CategoryCommand is found in the collection, false otherwise</returns>
		public bool Contains(CategoryCommand cc)
		{
			return InnerList.Contains(cc);
		}

		/// <summary>
		/// Determines if an item with the given name is in the collection
		/// </summary>
		/// <param name="Name">String - name to search for</param>
		/// <returns>Returns true if the item is found in the collection, false otherwise</returns>
		public bool Contains(string Name)
		{
			// Goes through the name indexer, so this check also re-sorts the list.
			if(this[Name] != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sorts the CategoryCommand collection using the CommandComparer given as Comparer
		/// object in this class (ComComp).
		/// </summary>
		public void Sort()
		{
			// Sorting by the comparer orders items by case-insensitive ToString text, which the
			// name lookups rely on.
			InnerList.Sort(ComComp);
		}

		/// <summary>
		/// BinarySearch method for this collection.  This method retruns the index of the CategoryCommand
		/// in the collection if the CategoryCommand is in the collection, -1 otherwise.
		/// </summary>
		/// <param name="cc">CategoryCommand - object searched for</param>
		/// <returns>Index of the item if found, -1 otherwise</returns>
		public int BinarySearch(CategoryCommand cc)
		{
			// The list is re-sorted before every search because Add, AddRange and the int indexer
			// setter insert without keeping order; this reorders indexes seen by callers.
			InnerList.Sort(ComComp);
			// Returns a negative number, not just -1, when the item is absent, since
			// ArrayList.BinarySearch gives the bitwise complement of the insertion point.
			return InnerList.BinarySearch(cc, ComComp);
		}

		/// <summary>
		/// Indexer property - returns the CategoryCommand with the given name in the 
		/// collection.
		/// </summary>
		public CategoryCommand this[string Name]
		{
			get
			{
				// Sorting here means even a read through the name indexer changes the positions of
				// items in the list.
				InnerList.Sort(ComComp);
				// The search key is the bare name string; the comparer calls ToString on both
				// sides, so a match depends on CategoryCommand.ToString producing its name.
				int val = InnerList.BinarySearch(Name,ComComp);
				// Any negative result means not found; with duplicate names, whichever match the
				// binary search lands on is returned.
				if(val > -1)
				{
					return (CategoryCommand) InnerList[val];
				}

				return null;
			}

		}

		/// <summary>
		/// Indexer property - returns the CategoryCommand corresponding to the given index
		/// in the collection.
		/// </summary>
		public CategoryCommand this[int index]
		{
				get
			{
				return (CategoryCommand) InnerList[index];
			}
			set
			{
				// Setting by index does not re-sort; order is restored only on the next sort or
				// name lookup.
				InnerList[index] = value;
			}
		}
		
	}
}

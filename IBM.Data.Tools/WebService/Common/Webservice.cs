/*
 * Maps DB2Type values to System.Type objects on top of DictionaryBase's untyped hashtable, boxing
 * each key on the way in and casting each value back to Type on the way out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.WebService.Common
{
    // This class is a collection of objects of type DictionaryEntry. It allows associating
    // DB2Type to types.
    public class DB2TypeToTypeAssociation : DictionaryBase
    {
        /// <summary>
        /// A missing key gives null from the getter rather than an exception, and the setter adds a
        /// new entry or replaces an existing one.
        /// </summary>
        public virtual Type this[IBM.Data.DB2.DB2Type key]
        {
            get
            {
                return (System.Type)Dictionary[(object)key];
            }
            set
            {
                Dictionary[(object)key] = (object)value;
            }
        }

        /// <summary>
        /// Unlike the indexer's setter, adding a key that is already present throws an
        /// ArgumentException.
        /// </summary>
        public virtual void Add(IBM.Data.DB2.DB2Type key, Type value)
        {
            Dictionary.Add(key, value);
        }

        public virtual bool Contains(IBM.Data.DB2.DB2Type key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Gives the same result as Contains.
        /// </summary>
        public virtual bool ContainsKey(IBM.Data.DB2.DB2Type key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Scans every stored value in turn, so the cost grows with the number of entries.
        /// </summary>
        public virtual bool ContainsValue(Type value)
        {
            foreach (Type type in Dictionary.Values)
            {
                if (type == value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public virtual void Remove(IBM.Data.DB2.DB2Type key)
        {
            Dictionary.Remove(key);
        }

        public virtual System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        public virtual System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }

    }
}

namespace IBM.Data.Tools.Provider.DB2
{
}

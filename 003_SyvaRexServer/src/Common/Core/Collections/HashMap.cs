/*
 * A Hashtable with an extra Put method that replaces the value for a key that already exists,
 * where Add would throw. Every constructor passes its arguments straight to the matching Hashtable
 * constructor.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Common.Core.Collections
{
    [Serializable]
    public class HashMap:Hashtable
    {
         public HashMap()
        {
        }

        public HashMap(int capacity)
            : base(capacity)
        {
        }

        public HashMap(int capacity, float loadFactor)
            : base(capacity, loadFactor)
        {
        }

        public HashMap(IDictionary d)
            : base(d)
        {
        }

        public HashMap(IDictionary d, float loadFactor)
            : base(d, loadFactor)
        {
        }

        public HashMap(int capacity, float loadFactor, IEqualityComparer equalityComparer)
            : base(capacity, loadFactor, equalityComparer)
        {
        }

        /// <summary>
        /// Deserialization constructor, passed on to Hashtable.
        /// </summary>
        public HashMap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Removes the old entry first because Hashtable.Add throws on a duplicate key. The lock on
        /// the instance makes the remove and add one step for other code that also locks on it. A
        /// null key makes Contains throw.
        /// </summary>
        public void Put(object key, object value)
        {
            lock (this)
            {
                if (Contains(key))
                {
                    Remove(key);
                }
                Add(key, value);
            }
        }
    }
}

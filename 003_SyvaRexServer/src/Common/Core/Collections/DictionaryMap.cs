using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Common.Core.Collections
{
    /// <summary>
    /// Dictionary whose indexer returns the default value for a missing key instead of throwing,
    /// with a replace-on-put operation (see SortedMap and HashMap).
    /// </summary>
    [Serializable]
    public class DictionaryMap<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public DictionaryMap()
        {
        }

        protected DictionaryMap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns the value with the given key, or the default value when the key does not exist.
        /// The setter replaces an existing key or adds a new one.
        /// </summary>
        public new TValue this[TKey key]
        {
            get
            {
                TValue ret;
                TryGetValue(key, out ret);
                return ret;
            }
            set
            {
                base[key] = value;
            }
        }

        /// <summary>
        /// Puts the key and value in; an existing key is replaced.
        /// </summary>
        public void Put(TKey key, TValue value)
        {
            lock (this)
            {
                base[key] = value;
            }
        }
    }
}

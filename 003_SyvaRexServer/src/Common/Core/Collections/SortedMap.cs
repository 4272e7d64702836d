using System.Collections.Generic;

namespace SyvaRex.Server.Common.Core.Collections
{
	/// <summary>
	/// SortedMap  is an alternative implementation of a dictionary type object.
	/// 
	/// The comparison of the keys is also handled by the IComparer. SortedMap is a bit
	/// more easier to use than the SortedDictionary because you don't have to
	/// worry about putting the comparer on the constructor, and you have always an
	/// sorted structure for your enumeration.
	/// </summary>
	/// <typeparam name="TKey"></typeparam>
	/// <typeparam name="TValue"></typeparam>
	[System.Serializable]
	public class SortedMap<TKey,TValue> : SortedList<TKey,TValue>
	{
		

		/// <summary>
		/// This is a empty implementation of an SortedMap which put its key values in the right order.
		/// The comparison of the keys is also handled by the IComparer. The SortedMap is a bit
		/// more easier to use than the SortedDictionary because you don't have to
		/// worry about putting the comparer on the constructor, and you have always an
		/// sorted structure for your enumeration.  
		/// </summary>
		public static  SortedMap<TKey,TValue> EmptySortedMap = new SortedMap<TKey,TValue>();

		public SortedMap()
		{
		}

		public SortedMap(int capacity, IComparer<TKey> comparer) : base(capacity, comparer)
		{
		}

		public SortedMap(IDictionary<TKey, TValue> dictionary, IComparer<TKey> comparer) : base(dictionary, comparer)
		{
		}

		public SortedMap(int capacity) : base(capacity)
		{
		}

		public SortedMap(IDictionary<TKey, TValue> dictionary) : base(dictionary)
		{
		}

		public SortedMap(IComparer<TKey> comparer) : base(comparer)
		{
		}



		/// <summary>
		/// Returns the value in a SortedMap with a specified key, or the default value if the 
		/// key does not exists.
		/// Setter, is used to put the key and value into a SortedMap. If the SortedMap
		/// already contains the key it will be replaced else it just puts in the key and value. 
		/// </summary>
		public TValue this[TKey key]
		{
			// Returns default(TValue) for a missing key instead of throwing KeyNotFoundException,
			// unlike SortedList.
			get
			{
				TValue ret = default(TValue);
				// The return value of TryGetValue is ignored; on a miss the out parameter is
				// already default(TValue).
				TryGetValue(key,out ret);
				return ret;

			}
			set 
			{
				// Base assignment replaces an existing key or adds a new one.
				base[key] = value;
			}
		}


		/// <summary>
		/// Puts into a pair an key and value. If the pair already contains the key it will be replaced else it just puts in the key and value. 
		/// </summary>
		public void Put( TKey key, TValue value )
		{
			// The lock covers only Put. Other reads and writes are not synchronized with it.
			lock(this)
			{
				if (this.ContainsKey(key))
				{
					// Removing first means Add never throws on a duplicate key.
					this.Remove(key);
				}
				this.Add(key, value);
			}
		}

		/// <summary>
		/// Test if a SortedMap is empty
		/// </summary>
		/// <returns> Returns true if the pair does not contain a key, else it returns false </returns>
		public bool IsEmpty()
		{
			return Count == 0;
		}


	} // end of SortedMap
}

/*
 * Reflection helpers that turn lists, sets and dictionaries of entities into keyed, filtered or
 * grouped collections. Most read a named property from each element with PropertyInfo.GetValue and
 * use its value as a key, a filter value or a group key. The list-based methods resolve the
 * PropertyInfo once from the first element's runtime type, so every element must be that type or
 * derive from it. The set-based keying method resolves the property per element. Empty sources
 * give empty results, and a repeated key makes Hashtable.Add throw instead of overwriting.
 */
using System;
using System.Reflection;
using System.Collections;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.ValueObjects;
using System.Collections.Generic;

namespace SyvaRex.Server.Data.Core.Utils
{
	/// <summary>
	/// Summary description for HashtableUtils.
	/// </summary>
	public class HashtableUtils
	{
		/// <summary>
		/// Keeps only the values and drops the keys; the order is the dictionary's enumeration
		/// order.
		/// </summary>
		public static IList GetArrayOfArrays(IDictionary hashtable) 
		{
			IList array = new ArrayList();

			IDictionaryEnumerator dictionaryEnum = hashtable.GetEnumerator();
			while(dictionaryEnum.MoveNext()) {
				array.Add(dictionaryEnum.Value);
			}
			return array;
		}  //GetArrayOfArrays


		public static IDictionary GetHashtable(IList source, string keyProperty) 
		{
			IDictionary newHashtable = new Hashtable();
			if(source.Count > 0) {
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				// GetProperty returns null for an unknown name, and the first GetValue call then
				// throws.
				PropertyInfo keyPropertyInfo = objectType.GetProperty(
					keyProperty);
				while (entityEnum.MoveNext()) {
					object key = keyPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null);              // No index for Indexers
					// Hashtable.Add throws ArgumentException if two elements share a key value,
					// and ArgumentNullException if a key value is null.
					newHashtable.Add( key , entityEnum.Current);
				}
			}

			return newHashtable;
		}

		/// <summary>
		/// Builds a composite key of a string prefix and an int. For example, key1 "ABC;12" with
		/// key2 5 becomes Pair("ABC", 5).
		/// </summary>
		public static DictionaryMap<Pair<string,int>, object> GetHashtable(IList source, string keyProperty1, string keyProperty2) 
		{
			DictionaryMap<Pair<string,int>,object> newHashtable = new DictionaryMap<Pair<string,int>,object>();
			if(source.Count > 0) 
			{
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo property1Info = objectType.GetProperty(keyProperty1);
				PropertyInfo property2Info = objectType.GetProperty(keyProperty2);

				while (entityEnum.MoveNext()) {
					object entity  = entityEnum.Current;
					object key1 = property1Info.GetValue(
						entity, // Entity object 
						null);              // No index for Indexers
					object key2 = property2Info.GetValue(
						entity, // Entity object 
						null);              // No index for Indexers

					// only the part before the first ';' is used as the key
					if( key1 is string)
					{
						string key1AsString = (string)key1;
						if( key1AsString.Contains(";") )
						{
							key1 = key1AsString.Substring(0, key1AsString.IndexOf(";"));
						}
					}
					// key1 must be a string or null and key2 a boxed int; any other type makes
					// these casts throw InvalidCastException.
					newHashtable.Add (new Pair<string,int>( (string)key1,(int)key2),entity);
				}
			}

			return newHashtable;
		}


		public static DictionaryMap<string, object> GetDictionaryMap(IList source, string keyProperty) 
		{
			DictionaryMap<string,object> newHashtable = new DictionaryMap<string,object>();
			if(source.Count > 0) 
			{
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo keyPropertyInfo = objectType.GetProperty(keyProperty);
				while (entityEnum.MoveNext()) 
				{
					object entity  = entityEnum.Current;
					object key = keyPropertyInfo.GetValue(
						entity, // Entity object 
						null);              // No index for Indexers
					// The key property's value must be a string or null, or the cast throws.
					newHashtable.Add( (string)key , entity);
				}
			}

			return newHashtable;
		}

		public static IDictionary GetHashtable<T>(ISet<T> source, string keyProperty) 
		{
			IDictionary newHashtable = new Hashtable();
			if(source.Count > 0) 
			{
				IEnumerator entityEnum = source.GetEnumerator();

				while (entityEnum.MoveNext()) 
				{
					// The type is read again for each element, so set members of different types
					// work as long as each exposes the property.
					Type objectType= entityEnum.Current.GetType();
					PropertyInfo keyPropertyInfo = objectType.GetProperty(keyProperty);
					object key = keyPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null);              // No index for Indexers
					newHashtable.Add( key , entityEnum.Current);
				}
			}

			return newHashtable;
		}

		/// <summary>
		/// Keeps elements whose filter property equals filterValue, keyed by the key property. Both
		/// values go through ToString and int.Parse, so an int 7 and a string "7" both match 7; a
		/// null value throws.
		/// </summary>
		public static IDictionary GetFilteredHashtable(IList source, string keyProperty, string filterProperty, int filterValue) 
		{
			IDictionary newHashtable = new Hashtable();
			if(source.Count > 0) {
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo keyPropertyInfo = objectType.GetProperty(keyProperty);
				PropertyInfo filterPropertyInfo = objectType.GetProperty(filterProperty);
				while (entityEnum.MoveNext()) 
				{
					int value = int.Parse(filterPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null).ToString());
				              // No index for Indexers
					if(value == filterValue) 
					{
						int key = int.Parse(keyPropertyInfo.GetValue(
							entityEnum.Current, // Entity object 
							null).ToString());

						// For example, with filterValue 3, an element whose filter property is 3
						// and key property is "42" is stored under the int 42.
						newHashtable.Add( key , entityEnum.Current);

					}
					
				}
			}

			return newHashtable;
		}

		/// <summary>
		/// Uses the same ToString and int.Parse comparison as GetFilteredHashtable, and the
		/// matching elements keep their source order.
		/// </summary>
		public static IList GetFilteredList(IList source, string filterProperty, int filterValue) 
		{
			IList newList = new ArrayList();
			if(source.Count > 0) {
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo filterPropertyInfo = objectType.GetProperty(filterProperty);
				while (entityEnum.MoveNext()) 
				{
					int value = int.Parse(filterPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null).ToString());
				
					// No index for Indexers
					if(value == filterValue) 
					{
						newList.Add( entityEnum.Current );
					}
				}
			}

			return newList;
		}

		/// <summary>
		/// This method is used to devide a sorted list to several lists with the same first key, 
		/// for instance several sections with the same train_id, so this method will add all sections 
		/// with the same train_id to an arrayList, and use train_id as the key of hashtable
		/// </summary>
		public static IDictionary GetHashtableGroupedListByKey(IList source, string keyProperty) 
		{
			IDictionary newHashtable = new Hashtable();
			if(source.Count > 0) {
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo keyPropertyInfo = objectType.GetProperty(
					keyProperty);
				while (entityEnum.MoveNext()) {
					// Grouping uses the Hashtable lookup, so it works whether or not the source is
					// sorted; within a group, elements keep their source order.
					int key = int.Parse(keyPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null).ToString());
					// The Hashtable indexer returns null for a missing key, so the first element
					// with a new key creates that key's list.
					IList list = (IList)newHashtable[key];
					if(list==null)
					{
						list = new ArrayList();
						list.Add( entityEnum.Current );
						newHashtable.Add( key , list);
					}
					else
					{
						list.Add( entityEnum.Current );
					}
				}
			}

			return newHashtable;
		} 

		public static IDictionary GetHashtableGroupedListByCompositeKeyTwoIntegers(IList source, string keyPropertyOne,string keyPropertyTwo) 
		{
			IDictionary newHashtable = new Hashtable();
			if(source.Count > 0) 
			{
				IEnumerator entityEnum = source.GetEnumerator();
				Type objectType= source[0].GetType();
				PropertyInfo keyOnePropertyInfo = objectType.GetProperty(
					keyPropertyOne);
				PropertyInfo keyTwoPropertyInfo = objectType.GetProperty(
					keyPropertyTwo);

				while (entityEnum.MoveNext()) 
				{
					int keyOne = int.Parse(keyOnePropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null).ToString());

					int keyTwo = int.Parse(keyTwoPropertyInfo.GetValue(
						entityEnum.Current, // Entity object 
						null).ToString());

					// Finding an existing group depends on PairIdComponent's Equals and
					// GetHashCode; both parts of the key are parsed to int the same way as in the
					// single-key grouping.
					SyvaRex.Server.Data.Core.Components.PairIdComponent key = new SyvaRex.Server.Data.Core.Components.PairIdComponent( );
					key.Key1 = keyOne;
					key.Key2 = keyTwo;

					// As in GetHashtableGroupedListByKey, a null result starts a new list for this
					// key pair.
					IList list = (IList)newHashtable[key];
					if(list==null)
					{
						list = new ArrayList();
						list.Add( entityEnum.Current );
						newHashtable.Add( key , list);
					}
					else
					{
						list.Add( entityEnum.Current );
					}
				}
			}

			return newHashtable;
		} 
		/// <summary>
		/// GetIListFromISet
		/// </summary>
		/// <returns>IList</returns>
		public static IList GetIListFromISet<T>(ISet<T> iesiSet) 
		{
			// Copies the elements in the set's enumeration order.
			IList newList = new ArrayList();
			IEnumerator entityEnum = iesiSet.GetEnumerator();
			while (entityEnum.MoveNext()) 
			{
				 newList.Add( entityEnum.Current );
			}	
			return newList;
		}


		public static IList GetIListFromIDictionary(IDictionary dictionary) 
		{
			// Like GetArrayOfArrays, it collects the values only and discards the keys.
			IList newList = new ArrayList();
			IDictionaryEnumerator entityEnum = dictionary.GetEnumerator();
			while (entityEnum.MoveNext()) 
			{
				newList.Add( entityEnum.Value );
			}	

			return newList;
		}
	}
}

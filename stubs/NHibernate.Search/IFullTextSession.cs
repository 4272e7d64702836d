// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// Full-text queries are run by Lucene.Net 4.8 and their entities loaded by the NHibernate session.
using System;

namespace NHibernate.Search
{
	/// <summary>
	/// A session that can run full-text queries over the index that FullTextIndexEventListener keeps.
	/// </summary>
	public interface IFullTextSession
	{
		/// <summary>
		/// A query for the entities of the given types (all indexed types when none are given)
		/// whose indexed fields match the Lucene query.
		/// </summary>
		IFullTextQuery CreateFullTextQuery(Lucene.Net.Search.Query query, params System.Type[] types);
	}
}

// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// It hands the searching on to Lucene.Net 4.8 and the loading of entities on to the NHibernate session.
using NHibernate.Search.Impl;

namespace NHibernate.Search
{
	/// <summary>
	/// Entry point for full-text search on an NHibernate session.
	/// </summary>
	public static class Search
	{
		/// <summary>
		/// Wraps the session; its session factory must have a FullTextIndexEventListener registered.
		/// </summary>
		public static IFullTextSession CreateFullTextSession(ISession session)
		{
			return new FullTextSession(session);
		}
	}
}

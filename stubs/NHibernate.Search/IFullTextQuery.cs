// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// The query is run by Lucene.Net 4.8 and its entities loaded by the NHibernate session.
using System.Collections;

namespace NHibernate.Search
{
	/// <summary>
	/// A full-text query made by <see cref="IFullTextSession.CreateFullTextQuery"/>.
	/// </summary>
	public interface IFullTextQuery
	{
		/// <summary>
		/// The matching entities, loaded through the session, most relevant first. Index entries
		/// whose entity no longer loads are left out.
		/// </summary>
		IList List();
	}
}

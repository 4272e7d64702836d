// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// It finds the index of the session's FullTextIndexEventListener and hands queries on to it.
using System;
using System.Collections.Generic;
using NHibernate.Event;
using NHibernate.Search.Event;

namespace NHibernate.Search.Impl
{
	internal class FullTextSession : IFullTextSession
	{
		private readonly ISession _Session;

		public FullTextSession(ISession session)
		{
			_Session = session;
		}

		public IFullTextQuery CreateFullTextQuery(Lucene.Net.Search.Query query, params System.Type[] types)
		{
			return new FullTextQuery(_Session, FindIndex(), query, types);
		}

		/// <summary>
		/// The index of the FullTextIndexEventListener registered on the session's factory.
		/// </summary>
		private LuceneIndex FindIndex()
		{
			EventListeners listeners = _Session.GetSessionImplementation().Listeners;
			FullTextIndexEventListener listener = Find(listeners.PostInsertEventListeners)
				?? Find(listeners.PostUpdateEventListeners)
				?? Find(listeners.PostDeleteEventListeners);
			if (listener == null)
			{
				throw new HibernateException("No FullTextIndexEventListener is registered on this session factory.");
			}
			return listener.Index;
		}

		private static FullTextIndexEventListener Find(IEnumerable<object> listeners)
		{
			foreach (object listener in listeners)
			{
				FullTextIndexEventListener found = listener as FullTextIndexEventListener;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}

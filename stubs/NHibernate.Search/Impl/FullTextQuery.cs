// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// Lucene.Net 4.8 finds and ranks the matching index entries; the NHibernate session loads their entities.
using System;
using System.Collections;
using System.Collections.Generic;

namespace NHibernate.Search.Impl
{
	internal class FullTextQuery : IFullTextQuery
	{
		private readonly ISession _Session;
		private readonly LuceneIndex _Index;
		private readonly Lucene.Net.Search.Query _Query;
		private readonly System.Type[] _Types;

		public FullTextQuery(ISession session, LuceneIndex index, Lucene.Net.Search.Query query, System.Type[] types)
		{
			_Session = session;
			_Index = index;
			_Query = query;
			_Types = types ?? new System.Type[0];
		}

		public IList List()
		{
			List<string> entityNames = new List<string>();
			foreach (System.Type type in _Types)
			{
				entityNames.Add(type.FullName);
			}

			IList result = new ArrayList();
			foreach (LuceneIndex.Hit hit in _Index.Search(_Query, entityNames))
			{
				object entity = _Session.Get(hit.EntityName, ToIdentifier(hit.EntityName, hit.Id));
				if (entity != null)
				{
					result.Add(entity);
				}
			}
			return result;
		}

		/// <summary>
		/// Turns the stored id text back into a value of the entity's identifier type.
		/// </summary>
		private object ToIdentifier(string entityName, string id)
		{
			NHibernate.Type.IType identifierType = _Session.SessionFactory.GetClassMetadata(entityName).IdentifierType;
			NHibernate.Type.IIdentifierType parsable = identifierType as NHibernate.Type.IIdentifierType;
			if (parsable != null)
			{
				return parsable.StringToObject(id);
			}
			return Convert.ChangeType(id, identifierType.ReturnedClass, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// It hands the indexing of saved and deleted entities on to Lucene.Net 4.8.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Cfg;
using NHibernate.Event;
using NHibernate.Persister.Entity;
using NHibernate.Search.Attributes;
using NHibernate.Search.Impl;

namespace NHibernate.Search.Event
{
	/// <summary>
	/// Keeps the full-text index in step with the database: after an insert or update it indexes
	/// the entity's [Field] properties in place of its older entry, after a delete it removes the
	/// entry. The index folder is the configuration property
	/// <c>hibernate.search.default.indexBase</c>, else the appSetting of that name (the
	/// hibernate-configuration section takes no such property), a relative folder counting from the
	/// program's folder; without either it is a folder under the system temp path.
	/// </summary>
	public class FullTextIndexEventListener : IPostInsertEventListener, IPostUpdateEventListener,
		IPostDeleteEventListener, IInitializable
	{
		public const string IndexBaseProperty = "hibernate.search.default.indexBase";

		private LuceneIndex _Index = new LuceneIndex(DefaultIndexBase());

		public FullTextIndexEventListener()
		{
		}

		internal LuceneIndex Index
		{
			get { return _Index; }
		}

		public void Initialize(Configuration cfg)
		{
			string indexBase = cfg.GetProperty(IndexBaseProperty) ?? System.Configuration.ConfigurationManager.AppSettings[IndexBaseProperty];
			if (!string.IsNullOrEmpty(indexBase))
			{
				_Index = new LuceneIndex(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, indexBase));
			}
		}

		public void OnPostInsert(PostInsertEvent @event)
		{
			UpdateIndex(@event.Entity, @event.Id, @event.Persister);
		}

		public void OnPostUpdate(PostUpdateEvent @event)
		{
			UpdateIndex(@event.Entity, @event.Id, @event.Persister);
		}

		public void OnPostDelete(PostDeleteEvent @event)
		{
			if (IndexedProperties(@event.Persister.MappedClass).Count > 0)
			{
				_Index.Delete(@event.Persister.EntityName, IdText(@event.Id));
			}
		}

		public Task OnPostInsertAsync(PostInsertEvent @event, CancellationToken cancellationToken)
		{
			return Run(() => OnPostInsert(@event), cancellationToken);
		}

		public Task OnPostUpdateAsync(PostUpdateEvent @event, CancellationToken cancellationToken)
		{
			return Run(() => OnPostUpdate(@event), cancellationToken);
		}

		public Task OnPostDeleteAsync(PostDeleteEvent @event, CancellationToken cancellationToken)
		{
			return Run(() => OnPostDelete(@event), cancellationToken);
		}

		private void UpdateIndex(object entity, object id, IEntityPersister persister)
		{
			IList<PropertyInfo> properties = IndexedProperties(persister.MappedClass);
			if (properties.Count == 0)
			{
				return;
			}
			List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
			foreach (PropertyInfo property in properties)
			{
				object value = property.GetValue(entity, null);
				if (value != null)
				{
					fields.Add(new KeyValuePair<string, string>(property.Name, Convert.ToString(value, CultureInfo.InvariantCulture)));
				}
			}
			_Index.Update(persister.EntityName, IdText(id), fields);
		}

		private static IList<PropertyInfo> IndexedProperties(System.Type type)
		{
			List<PropertyInfo> properties = new List<PropertyInfo>();
			if (type == null)
			{
				return properties;
			}
			foreach (PropertyInfo property in type.GetProperties())
			{
				if (Attribute.GetCustomAttribute(property, typeof(FieldAttribute)) != null)
				{
					properties.Add(property);
				}
			}
			return properties;
		}

		private static string IdText(object id)
		{
			return Convert.ToString(id, CultureInfo.InvariantCulture);
		}

		private static string DefaultIndexBase()
		{
			return Path.Combine(Path.GetTempPath(), "NHibernate.Search");
		}

		private static Task Run(System.Action action, CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested)
			{
				return Task.FromCanceled(cancellationToken);
			}
			try
			{
				action();
				return Task.CompletedTask;
			}
			catch (Exception exception)
			{
				return Task.FromException(exception);
			}
		}
	}
}

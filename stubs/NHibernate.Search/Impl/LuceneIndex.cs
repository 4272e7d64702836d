// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// It keeps one Lucene.Net 4.8 index in a folder and does all reading and writing of it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace NHibernate.Search.Impl
{
	/// <summary>
	/// One index shared by all entity types. Each document holds the entity name, the entity id
	/// (both stored) and one analysed field per indexed property. Every change opens a writer,
	/// commits and closes it, so a change is visible to every later search and the index folder
	/// is locked only while it is written.
	/// </summary>
	internal class LuceneIndex
	{
		public const string EntityNameField = "_hibernate_class";
		public const string IdField = "DocumentId";

		private static readonly ConcurrentDictionary<string, object> Locks = new ConcurrentDictionary<string, object>();

		private readonly string _Folder;
		private readonly object _Lock;

		public LuceneIndex(string folder)
		{
			_Folder = Path.GetFullPath(folder);
			_Lock = Locks.GetOrAdd(_Folder, f => new object());
		}

		public string Folder
		{
			get { return _Folder; }
		}

		/// <summary>
		/// Puts the entity's document in the index in place of any older one.
		/// </summary>
		public void Update(string entityName, string id, IEnumerable<KeyValuePair<string, string>> fields)
		{
			Document document = new Document();
			document.Add(new StringField(EntityNameField, entityName, Field.Store.YES));
			document.Add(new StringField(IdField, id, Field.Store.YES));
			foreach (KeyValuePair<string, string> field in fields)
			{
				document.Add(new TextField(field.Key, field.Value, Field.Store.NO));
			}
			Write(writer =>
			{
				writer.DeleteDocuments(EntityQuery(entityName, id));
				writer.AddDocument(document);
			});
		}

		/// <summary>
		/// Removes the entity's document from the index.
		/// </summary>
		public void Delete(string entityName, string id)
		{
			Write(writer => writer.DeleteDocuments(EntityQuery(entityName, id)));
		}

		/// <summary>
		/// The entries matching the query among the given entity names (all when none), best first.
		/// </summary>
		public IList<Hit> Search(Query query, ICollection<string> entityNames)
		{
			List<Hit> hits = new List<Hit>();
			lock (_Lock)
			{
				using (Lucene.Net.Store.Directory directory = FSDirectory.Open(new DirectoryInfo(_Folder)))
				{
					if (!DirectoryReader.IndexExists(directory))
					{
						return hits;
					}
					using (DirectoryReader reader = DirectoryReader.Open(directory))
					{
						IndexSearcher searcher = new IndexSearcher(reader);
						BooleanQuery filtered = new BooleanQuery();
						filtered.Add(query, Occur.MUST);
						if (entityNames.Count > 0)
						{
							BooleanQuery types = new BooleanQuery();
							foreach (string entityName in entityNames)
							{
								types.Add(new TermQuery(new Term(EntityNameField, entityName)), Occur.SHOULD);
							}
							filtered.Add(types, Occur.MUST);
						}
						TopDocs topDocs = searcher.Search(filtered, Math.Max(1, reader.MaxDoc));
						foreach (ScoreDoc scoreDoc in topDocs.ScoreDocs)
						{
							Document document = searcher.Doc(scoreDoc.Doc);
							hits.Add(new Hit(document.Get(EntityNameField), document.Get(IdField)));
						}
					}
				}
			}
			return hits;
		}

		private static Query EntityQuery(string entityName, string id)
		{
			BooleanQuery query = new BooleanQuery();
			query.Add(new TermQuery(new Term(EntityNameField, entityName)), Occur.MUST);
			query.Add(new TermQuery(new Term(IdField, id)), Occur.MUST);
			return query;
		}

		private void Write(Action<IndexWriter> change)
		{
			lock (_Lock)
			{
				System.IO.Directory.CreateDirectory(_Folder);
				using (Lucene.Net.Store.Directory directory = FSDirectory.Open(new DirectoryInfo(_Folder)))
				using (StandardAnalyzer analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48))
				{
					IndexWriterConfig config = new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer);
					config.OpenMode = OpenMode.CREATE_OR_APPEND;
					using (IndexWriter writer = new IndexWriter(directory, config))
					{
						change(writer);
						writer.Commit();
					}
				}
			}
		}

		/// <summary>
		/// One matching index entry.
		/// </summary>
		public class Hit
		{
			public Hit(string entityName, string id)
			{
				EntityName = entityName;
				Id = id;
			}

			public string EntityName { get; private set; }

			public string Id { get; private set; }
		}
	}
}

// A small replacement for NHibernate.Search, written for this project; it is not the vendor's code.
// The attribute only marks properties; FullTextIndexEventListener hands their values on to Lucene.Net 4.8.
using System;

namespace NHibernate.Search.Attributes
{
	/// <summary>
	/// Marks an entity property whose value is indexed for full-text search, in a Lucene field
	/// named after the property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class FieldAttribute : Attribute
	{
	}
}

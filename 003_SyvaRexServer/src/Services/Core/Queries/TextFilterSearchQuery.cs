using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Core.Hql;
using NHibernate;

namespace SyvaRex.Server.Services.Core.Queries
{
	/// <summary>
	/// Text filter query.
	/// </summary>
	public class TextFilterSearchQuery : AAtributesBasedSearchQuery
	{
		#region Protected Methods

		/// <summary>
		/// Get AttributesBasedSearchQuery.
		/// </summary>
		/// <returns>Object <see cref="Object"/></returns>
		protected override Object Execute()
		{
			// This query runs only through LoadTextSearchDtos.
			throw new NotSupportedException();
		}

		#endregion

		#region Public Methods
	
		/// <summary>
		/// Support for TextSearch on DTO level.
		/// </summary>
		/// <param name="dtoClass">DTO class type.</param>
		/// <param name="searchContext">searchContext--defines what type of 'simple filter searchByProperties' is to be performed.</param>
		/// <param name="maxRecords">maxRecords--places a maximum on the number of records that will be returned by the database.</param>
		/// <returns>Returns filter search result.</returns>
		public FilterSearchResult LoadTextSearchDtos(Type dtoClass, SearchContext searchContext, int maxRecords)
		{
            // No collection, parent or list column is given, so no parent parameter is bound.
            return LoadTextSearchDtos(dtoClass, searchContext, maxRecords, null, null, null, null, null);
		}

		/// <summary>
		/// Support for TextSearch on DTO level.
		/// </summary>
		/// <param name="dtoClass">DTO class type.</param>
		/// <param name="searchContext">searchContext--defines what type of 'simple filter searchByProperties' is to be performed.</param>
		/// <param name="maxRecords">maxRecords--places a maximum on the number of records that will be returned by the database.</param>
		/// <param name="collectionType">collectionType--attribute of the DTO.</param>
		/// <param name="inverseManyToOnePropertyName">Name of the manyToOne property of the domain side that matches the dto side manyToOne property.</param>
		/// <param name="listColumnIndex">ListColumnIndex--if there is one, is the only attribute of DTO listed.</param>
		/// <param name="parentType">parentType--identifies the class of the parent id.</param>
		/// <param name="parentId">parentId--identifies the parent, in the case of a child collection.</param>
		/// <returns>Returns filter search result.</returns>
		public FilterSearchResult LoadTextSearchDtos(Type dtoClass, SearchContext searchContext, int maxRecords,
            Type collectionType, String inverseManyToOnePropertyName, String listColumnIndex, Type parentType, Object parentId)
		{
            IStatelessSession session = Session;

		    DtoHqlStatement dtoHqlStatement = new DtoHqlStatement(dtoClass, inverseManyToOnePropertyName, searchContext, listColumnIndex, false, false, false, null);
            String hql = dtoHqlStatement.Projection().From().Where().OrderBy().Hql();
           
			// maxRecords is passed by ref. After this call Int32.MaxValue has become 0, and
			// GetReportList below relies on that.
			IQuery query = GetReportQuery(hql, inverseManyToOnePropertyName, session, parentId, ref maxRecords);

            
            // define location relative to string to be searched for... string may be start of string or anywhere
			bool isOnPrefix = SearchStringLocation.AtStart.Equals(searchContext.SearchStringLocation);

            // set unlimited number of named Where parameters from the Property List built for this search.
            IList<PropertyInfo> properties = searchContext.Properties;
            for (int i = 0; i < properties.Count; i++)
            {
                PropertyInfo propertyInfo = properties[i];
                // Only String properties get a parameter. The HQL must declare ":prm" plus the
                // property name for each one. Example: property Name binds "prmName".
                if (propertyInfo.PropertyType.Equals(typeof(String)))
                {
                    // Every string property gets the same value. isOnPrefix picks a match at the
                    // start or anywhere in the text.
                    query.SetString("prm" + propertyInfo.Name, FilterWhereProcessor.CreateParameterValue(isOnPrefix, searchContext));
                }
            }

            return GetReportList(maxRecords, query);
		}

		#endregion
	}
}

/*
 * Runs one of three filter jobs on Process, chosen by the constructor that built the object. The
 * jobs are: listing the logged user's filters for an entity type, checking whether a filter
 * belongs to the logged user, or running a stored filter against a DTO type. Each job fills only
 * its own output, Filters, IsFilterDeletionAllowed or Result, and leaves the others at their
 * defaults. Callers must therefore read the output that matches their constructor, and only after
 * Process has run.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Core.Queries;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.WCFServices.SessionBehavior;
using SyvaRex.Server.Data.Security.Entity;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.Core.Commands
{
	[Serializable]
	public class FiltersResultLoadService : IServiceProcessor
	{
		readonly Type _dtoType;
		readonly object _filterId;
		FilterSearchResult _result;
		bool _isFilterDeletionAllowed;
		readonly Type _entityType;
		IList<EntityFiltersDTO> _filters;

		public FiltersResultLoadService(Type dtoType, object filterId)
		{
			_dtoType = dtoType;
			_filterId = filterId;
		}

		public FiltersResultLoadService(object filterId)
		{
			_filterId = filterId;
		}

		/// <summary>
		/// With this constructor, Process loads the filters of the type that the logged user may
		/// use (the shared ones and the user's own) into Filters.
		/// </summary>
		public FiltersResultLoadService(Type entityType)
		{
			_entityType = entityType;
		}

		public void Process()
		{
			// The entity-type constructor leaves _dtoType and _filterId unset, so this check has
			// to come first.
			if (_entityType != null)
			{
				LoadUserFilters();
				return;
			}
			// Reached only with the constructor that takes just a filter id. The flag is true only
			// when the loaded filter is in the user's own Filters collection.
			if (_dtoType == null)
			{
				// Check whether the filter belongs to the user being logged in so that filter deletion is allowed or not
				EntityFiltersEntity filter = (EntityFiltersEntity)EntityDao.GetInstance().Load(typeof(EntityFiltersEntity), _filterId);

				// The user id comes from the request context when there is one, otherwise from the
				// client session on RequestCallContext.
				IRequestContext request = SessionContext.RequestContext.GetInstance();

				SystemUsersEntity user = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity),
					request == null ? RequestCallContext.ClientSessionContext.Loggeduser.Id : request.ClientSessionContext.Loggeduser.Id);
				_isFilterDeletionAllowed = user.Filters.Contains(filter);
				return;
			}

			EntityFiltersEntity entityFilter = (EntityFiltersEntity)EntityDao.GetInstance().Load(typeof(EntityFiltersEntity), _filterId);
			FilterDescription filterDescription = FilterUtils.ProcessXML(entityFilter.FilterDefinition);
			AdvancedFilterSearchQuery query = new AdvancedFilterSearchQuery();
			// Int32.MaxValue as the record limit places no practical cap on the rows returned; the
			// other optional arguments are passed as null.
			_result = query.LoadAdvancedFilterDtos(_dtoType, filterDescription, Int32.MaxValue, null, null, null, null, null);
			// The parsed filter is attached to the result, so the caller gets back the conditions
			// that produced the rows.
			_result.FilterDescription = filterDescription;
		}

		/// <summary>
		/// Filters are stored under the system object named after the type (class plus assembly
		/// name), as AddFilter saves them.
		/// </summary>
		void LoadUserFilters()
		{
			IRequestContext request = SessionContext.RequestContext.GetInstance();
			SystemUsersEntity user = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity),
				request == null ? RequestCallContext.ClientSessionContext.Loggeduser.Id : request.ClientSessionContext.Loggeduser.Id);
			string systemObjectName = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(_entityType);
			_filters = new List<EntityFiltersDTO>();
			foreach (EntityFiltersEntity filter in EntityFiltersDao.GetInstance().FilterCollection(user))
			{
				// Filters with no system object are skipped, and the name comparison is exact and
				// case-sensitive.
				if (filter.SystemObject != null && systemObjectName.Equals(filter.SystemObject.Name))
				{
					// Each matching filter becomes a light DTO made of its id, converted to int,
					// and its name.
					_filters.Add(new EntityFiltersDTO(Convert.ToInt32(filter.Id), filter.Name));
				}
			}
		}

		public IList<EntityFiltersDTO> Filters
		{
			get { return _filters; }
		}

		public FilterSearchResult Result
		{
			get { return _result; }
		}

		public bool IsFilterDeletionAllowed
		{
			get { return _isFilterDeletionAllowed; }
		}
	}
}

/*
 * Immutable pairing of an HQL property path and a sort direction, which OrderBy stores as the
 * value for each declared sort order.
 */
using System;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Services.Core.Dao
{
	struct PropertyNameAndSortType
	{
		readonly String _PropertyName;
		readonly CoreEnums.SortType _SortType;

		public PropertyNameAndSortType(String propertyName, CoreEnums.SortType sortType)
		{
			_PropertyName = propertyName;
			_SortType = sortType;

		}

		public String PropertyName
		{
			get { return _PropertyName; }
		}

		public CoreEnums.SortType SortType
		{
			get { return _SortType; }
		}
	}
}

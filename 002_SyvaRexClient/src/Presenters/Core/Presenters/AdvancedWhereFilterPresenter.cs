/*
 * Builds an advanced search filter view for one entity type and runs searches through it.
 * Initialize asks the server (through Remote) for the entity's many-to-one data sources, passes
 * them to the view's Build, and, when the view is a Windows filter, subscribes to its search
 * event. Search validates the view's input, extracts a FilterDescription and gives it back to the
 * view to refresh. The two static helpers work apart from any instance: one checks that a from/to
 * date pair is ordered, and one turns enumerated date entries into FilterItems. Initialize must
 * run before the search event can reach Search.
 */
using System;
using System.Collections;
using System.Reflection;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.SearchFilter;
using System.Collections.Generic;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class AdvancedWhereFilterPresenter : APresenter
    {
        /// <summary>
        /// The view is both the source of filter input and the target of the refreshed results.
        /// </summary>
        private readonly IAdvancedWhereFilter _View;

        /// <summary>
        /// Stays null until Initialize runs with a non-null entity type or EntityLists is read.
        /// </summary>
        private Dictionary<string, System.Collections.IList> _EntityListsMap;

        private readonly Type _EntityType;

        public AdvancedWhereFilterPresenter(IAdvancedWhereFilter view, Type entityType)
        {
            _View = view;
            _EntityType = entityType;
        }

        public void Initialize()
        {
            // With a null entity type nothing is fetched and the view is not built, but the event
            // subscription below still happens.
            if (_EntityType != null)
            {
                _EntityListsMap = Remote.GetInstance().GetManyToOneDataSources(_EntityType);
                // Only Windows filter views get the configured label length; any other view gets
                // 0.
                _View.Build(_EntityListsMap, _EntityType, (_View is IAdvancedWhereWindowsFilter) ? NcApplication.Settings.SearchFilterSettings.LabelLength : 0);
            }

            if (_View is IAdvancedWhereWindowsFilter)
            {
                SubscribeToWindowsDesktopViewEvents();
            }
        }

        #region Event Subscription

        /// <summary>
        /// Casts the view unchecked, so it must only be called for a view implementing
        /// IAdvancedWhereWindowsFilter; Initialize checks this before calling it.
        /// </summary>
        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            ((IAdvancedWhereWindowsFilter)_View).RaiseSearch += SearchEventReceived;
        }

        #endregion

        #region Event Handling

        private void SearchEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(Search);
        }
        #endregion

        public void Search()
        {
            // Invalid input ends the search with nothing extracted and no refresh.
            if (_View.ValidateInputData())
            {
                FilterDescription filterData = _View.ExtractData(_EntityType);
                _View.RefreshData(filterData);
            }
        }


        [Obsolete]
        public static void ValidateDateTimeInput(object[] values)
        {
            // Expects the from value at index 0 and the to value at index 1; fewer than two
            // elements throws IndexOutOfRangeException.
            object dateTimeFromObject = values[0];
            object dateTimeToObject = values[1];

            if (dateTimeFromObject.GetType().Equals(typeof(DateTime?)))
            {
                DateTime? dateTimeFrom = (DateTime?) dateTimeFromObject;
                DateTime? dateTimeTo = (DateTime?) dateTimeToObject;
                if (dateTimeFrom != null && dateTimeTo != null)
                {
                    if (dateTimeFrom.Value.CompareTo(dateTimeTo) > 0)
                    {
                        throw new ClientApplicationException
                            (NcResx.MsgExtractDataErrorDueToInvalidFromIsGreaterThenToDateTime);
                    }
                }
            }
            else
            {
                // A DateInterval is accepted without any ordering check.
                if (dateTimeFromObject.GetType().Equals(typeof(DateInterval)))
                {
                    return;
                }

                // Any other value must unbox as DateTime. A from value one day after the to value
                // gives CompareTo > 0 and throws; equal values give 0 and pass.
                DateTime dateTimeFrom = (DateTime) dateTimeFromObject;
                DateTime dateTimeTo = (DateTime) dateTimeToObject;
                if (dateTimeFrom.CompareTo(dateTimeTo) > 0)
                {
                    throw new ClientApplicationException
                        (NcResx.MsgExtractDataErrorDueToInvalidFromIsGreaterThenToDateTime);
                }
            }
        }

        /// <summary>
        /// Each entry must be a DictionaryEntry whose key names a property of entityType and whose
        /// value is a DateInterval. A name with no matching property leaves propertyInfo null and
        /// throws at Name, and a property already in properties makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public static void ValidateByAddingDateTimeSearchValues(IEnumerator dateTimeEnum, Type entityType,
                                                                Dictionary<string, FilterItem> properties)
        {
            while (dateTimeEnum.MoveNext())
            {
                DictionaryEntry dateTime = (DictionaryEntry) dateTimeEnum.Current;
                string propertyName = (string) dateTime.Key;
                PropertyInfo propertyInfo = entityType.GetProperty(propertyName);
                DateInterval dates = (DateInterval) dateTime.Value;

                properties.Add(propertyInfo.Name, new FilterItem(propertyInfo.PropertyType, dates));
            }
        }

        #region Properties

        public Type EntityType
        {
            get { return _EntityType; }
        }

        public Dictionary<string, IList> EntityLists
        {
            get
            {
                // Every read calls the server again and overwrites the map stored by Initialize.
                _EntityListsMap = Remote.GetInstance().GetManyToOneDataSources(_EntityType);
                return _EntityListsMap;
            }
        }

        #endregion

    }
}

/*
 * Saves a filter entity built on the add-filter view. On save, it takes the view's extra data,
 * copies any date intervals from it into the current FilterDescription, and turns the description
 * plus that data into XML for the entity. The entity then goes to the remote service along with
 * the class-and-assembly name of SystemObjType. FilterDescription and SystemObjType must be set
 * before a save, because both are used without null checks.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Core.Components;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class ManageFilterPresenter : GenericEntityPresenter
    {
        /// <summary>
        /// The filter being saved; its DateInterval values are changed in place during a save.
        /// </summary>
        private FilterDescription _FilterDescription;
        private Type _SystemObjType;
        /// <summary>
        /// Holds the values taken from the view on the latest save, so that ReplaceExtractedData
        /// and CreateFilterDefinition both read the same snapshot.
        /// </summary>
        private DictionaryMap<PropertyInfoLight, object> _Data;

        public ManageFilterPresenter(IEntityView view, Type entityType, object idEntity, bool addMode, bool copyRecordMode, DictionaryMap<string, object> additionalBuildData)
            : base(view, entityType, idEntity, addMode, copyRecordMode, additionalBuildData)
        {
        }

        public FilterDescription FilterDescription
        {
            get { return _FilterDescription; }
            set { _FilterDescription = value; }
        }

        public Type SystemObjType
        {
            get { return _SystemObjType; }
            set { _SystemObjType = value; }
        }

        protected override void SaveOrUpdate(object context)
        {
            EntityFiltersEntity entity = (EntityFiltersEntity)_Entity;
            // _View must implement IAddFilterForm, and _Data is replaced on every save.
            _Data = ((IAddFilterForm)_View).ExtractAdditionalCustomData();
            // The dates must be copied before the XML is built; if the order were swapped, the
            // definition would hold the old dates.
            ReplaceExtractedData();
            entity.FilterDefinition = CreateFilterDefinition();
            Common.Remote.GetInstance().AddFilter(entity, ReflectionManager.GetInstance().CreateClassPlusAssemblyName(_SystemObjType));
        }

        private void ReplaceExtractedData()
        {
            foreach (KeyValuePair<PropertyInfoLight, object> pair in _Data)
            {
                Dictionary<string, FilterItem> propertyDictionary = _FilterDescription.Properties;
                // Each extracted property name must be a key in Properties, or the indexer throws
                // KeyNotFoundException.
                FilterItem filterItem = propertyDictionary[pair.Key.PropertyName];
                System.Collections.IList vals = filterItem.Values;
                if (vals.Count > 0)
                {
                    object val = pair.Value;
                    // An item that has values must hold a DateInterval first, or this cast throws.
                    // Items with no values are skipped.
                    DateInterval d = (DateInterval)vals[0];
                    // Only a DateInterval value is copied, and it goes into the existing interval
                    // object field by field. For example, a picked interval from 1 to 31
                    // overwrites FromDate and ToDate of vals[0], and any other value type is left
                    // alone.
                    if (val is DateInterval)
                    {
                        DateInterval t = (DateInterval)val;
                        d.FromDate = t.FromDate;
                        d.ToDate = t.ToDate;
                    }
                }
            }
        }

        private string CreateFilterDefinition()
        {
            // The XML is built from the updated description together with _Data, and its OuterXml
            // string becomes the entity's FilterDefinition.
            System.Xml.XmlDocument doc = FilterUtils.ParseXmlDoc(_FilterDescription, _Data);
            return doc.OuterXml;
        }

    }
}

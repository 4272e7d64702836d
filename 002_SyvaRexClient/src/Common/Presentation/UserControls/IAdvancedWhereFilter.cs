/*
 * Advanced where-filter contract. Build sets it up from string-keyed lists, an entity type and a
 * label length. ExtractData returns a FilterDescription, RefreshData loads one back, and
 * ValidateInputData reports whether input is valid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.SearchFilter; 

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IAdvancedWhereFilter
    {
        void Build(Dictionary<string, IList> entityListsMap,Type entityType,int searchFilterLabelLength);
        FilterDescription ExtractData(Type entityType);   
        void RefreshData(FilterDescription filterDescription);
        bool ValidateInputData();
    }
}

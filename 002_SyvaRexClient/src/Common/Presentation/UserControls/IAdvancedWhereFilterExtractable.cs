/*
 * Adds extraction of an advanced where filter, as a FilterDescription for an entity type, to text
 * search extraction.
 */
using SyvaRex.Server.Data.Core.SearchFilter; 
using System;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IAdvancedWhereFilterExtractable : ITextSearchFilterExtractable
    {      
        FilterDescription ExtractAdvancedWhereFilterData(Type entityType);                 
    }
}

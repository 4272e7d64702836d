using System;
using System.Collections;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Core.Queries;

namespace SyvaRex.Server.Services.Core.Commands
{
    /// <summary>
    /// Full-text search of the DTOs of a type: the entities whose indexed fields match the words of
    /// the text, most relevant first.
    /// </summary>
    [Serializable]
    public class HibernateSearchByRelevanceService : IServiceProcessor
    {
        private readonly Type _DtoType;
        private readonly string _TextToSearch;
        private IList _DtosByRelevance;

        public HibernateSearchByRelevanceService(Type dtoType, string textToSearch)
        {
            _DtoType = dtoType;
            _TextToSearch = textToSearch;
        }

        public void Process()
        {
            var query = new SearchByRelevanceSearchQuery();
            _DtosByRelevance = query.SearchByRelevance(_DtoType, _TextToSearch);
        }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public IList DtosByRelevance
        {
            get { return _DtosByRelevance; }
        }
    }
}

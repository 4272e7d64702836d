using System;
using System.Reflection;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Queries;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.Services.Core.Queries;

namespace SyvaRex.Server.Services.Core.Commands
{
    /// <summary>
    /// Service to return <C>DataTransferObject</C> subclasses
    /// </summary>
    [Serializable]
    public class LoadDataTransferObjectResultService : ASecure, IServiceProcessor, ISecureLockProcessor
    {
        /// <summary>
        /// When the service is built from a OneToManyContext only, the DTO collection type of that
        /// context.
        /// </summary>
        private readonly Type _DtoType;
        private readonly int _MaxRecords;
        private readonly SearchContext _SearchContext;
        private readonly FilterDescription _FilterDescription;

        private readonly OneToManyContext _OneToManyContext;
        /// <summary>
        /// Set only by Process; it stays null until Process has run.
        /// </summary>
        private FilterSearchResult _FilterSearchResult;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="dtoType">Type of the data transfer object.</param>
        /// <param name="searchContext">The text search context.</param>
        /// <param name="maxRecords">The maximum number of records to a return in a query.</param>
        public LoadDataTransferObjectResultService(Type dtoType,
                                                   SearchContext searchContext,
                                                   int maxRecords)
        {
            // Each constructor registers a read permission check for the entity behind the DTO
            // type before the query can run.
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _MaxRecords = maxRecords;
            _SearchContext = searchContext;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="dtoType">Type of the data transfer object.</param>
        /// <param name="searchContext">The advanced filter search context.</param>
        /// <param name="maxRecords">The maximum number of records to a return in a query.</param>
        public LoadDataTransferObjectResultService(Type dtoType,
                                                   FilterDescription searchContext,
                                                   int maxRecords)
        {
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _MaxRecords = maxRecords;
            _FilterDescription = searchContext;
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="dtoType">Type of the data transfer object.</param>
        /// <param name="maxRecords">The maximum number of records to a return in a query.</param>
        public LoadDataTransferObjectResultService(Type dtoType, int maxRecords)
            : this(dtoType, (SearchContext)null, maxRecords)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="oneToManyContext">The one to many context.</param>
        /// <param name="maxRecords">The maximum number of records to a return in a query.</param>
        public LoadDataTransferObjectResultService(OneToManyContext oneToManyContext, int maxRecords)
        {
            // For child records the permission is checked against the collection's DTO type, since
            // no separate DTO type is given.
            AddCorrespondingEntityReadPermissionToCheck(oneToManyContext.DtoCollectionType);

            _DtoType = oneToManyContext.DtoCollectionType;
            _MaxRecords = maxRecords;
            _OneToManyContext = oneToManyContext;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="dtoType">Type of the data transfer object.</param>
        /// <param name="searchContext">The text search context.</param>
        /// <param name="maxResults">The maximum number of records to a return in a query.</param>
        /// <param name="oneToManyContext">The one to many context.</param>
        public LoadDataTransferObjectResultService(Type dtoType, SearchContext searchContext, int maxResults, OneToManyContext oneToManyContext)
        {
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _MaxRecords = maxResults;
            _SearchContext = searchContext;
            _OneToManyContext = oneToManyContext;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDataTransferObjectResultService"/> class.
        /// </summary>
        /// <param name="dtoType">Type of the data transfer object.</param>
        /// <param name="searchContext">The advanced filter search context.</param>
        /// <param name="maxResults">The maximum number of records to a return in a query.</param>
        /// <param name="oneToManyContext">The one to many context.</param>
        public LoadDataTransferObjectResultService(Type dtoType, FilterDescription searchContext, int maxResults, OneToManyContext oneToManyContext)
        {
            AddCorrespondingEntityReadPermissionToCheck(dtoType);
            _DtoType = dtoType;
            _MaxRecords = maxResults;
            _FilterDescription = searchContext;
            _OneToManyContext = oneToManyContext;
        }
        #endregion

        #region IServiceProcessor Members

        /// <summary>
        /// The process of the service that will be executed by the system
        /// </summary>
        public override void Process()
        {
            //If the service will be performed over a DTO that has a ClassType from a .Net class then will load the 
            //results with this class
            var attribute = Attribute.GetCustomAttribute(_DtoType, typeof(LoadClassAttribute)) as LoadClassAttribute;
             
            // A LoadClassAttribute on the DTO bypasses every search branch below, so the search
            // string, filters and max record count are ignored.
            if (attribute != null )
            {
                // No loader class means the DTO loads itself. It needs a public parameterless
                // constructor and a "Load" method that takes the session.
                if (attribute.LoadClassType == null)
                {
                    //If the type of class is null will invoke a default Load method in the Dto, if it exists
                    MethodInfo method = _DtoType.GetMethod("Load");
                    object instance = Activator.CreateInstance(_DtoType);
                    _FilterSearchResult = (FilterSearchResult)method.Invoke(instance, new object[] { SessionProvider.GetSession() });
                }
                else
                {
                    //If the type isn't null will invoke the Load method of that class, passing an NHibernate Session to its constructor
                    MethodInfo method = attribute.LoadClassType.GetMethod("Load");
                    // A separate loader class gets the session through its constructor, and its
                    // Load method is called with no arguments.
                    object instance = Activator.CreateInstance(attribute.LoadClassType, SessionProvider.GetSession());
                    _FilterSearchResult = (FilterSearchResult)method.Invoke(instance, null);
                }
                return;
            } 
            //Cases of execution service depending of the parameters passed
            if (_OneToManyContext != null && _SearchContext != null && !String.IsNullOrEmpty(_SearchContext.SearchString) && _SearchContext.Properties.Count != 0)
            {
                var query = new TextFilterSearchQuery();
                _FilterSearchResult = query.LoadTextSearchDtos(_DtoType, _SearchContext, _MaxRecords, _OneToManyContext.DtoCollectionType, _OneToManyContext.InverseManyToOnePropertyName
                                                               , _OneToManyContext.ListColumnIndex, _OneToManyContext.ParentCollectionType, _OneToManyContext.ParentId);
            }
            else if (_OneToManyContext != null && _FilterDescription != null && _FilterDescription.Properties.Count > 0)
            {
                var query = new AdvancedFilterSearchQuery();
                _FilterSearchResult = query.LoadAdvancedFilterDtos(_DtoType, _FilterDescription, _MaxRecords, _OneToManyContext.DtoCollectionType, _OneToManyContext.InverseManyToOnePropertyName
                                                                   , _OneToManyContext.ListColumnIndex, _OneToManyContext.ParentCollectionType, _OneToManyContext.ParentId);
            }
            else 
            if (_SearchContext!=null && !String.IsNullOrEmpty(_SearchContext.SearchString) && _SearchContext.Properties.Count != 0)
            {
                var query = new TextFilterSearchQuery();
                _FilterSearchResult = query.LoadTextSearchDtos(_DtoType, _SearchContext, _MaxRecords);
            }
            else if (_OneToManyContext == null && _FilterDescription != null && _FilterDescription.Properties.Count > 0)
            {
                var query = new AdvancedFilterSearchQuery();
        
                _FilterSearchResult = query.LoadAdvancedFilterDtos(_DtoType, _FilterDescription, _MaxRecords);
            }else
                if (_OneToManyContext != null)
            {
                var query = new GeneralSearchQuery();
                _FilterSearchResult = query.LoadDtos(_OneToManyContext.DtoCollectionType, _MaxRecords, _OneToManyContext.ListColumnIndex
                                                     , _OneToManyContext.InverseManyToOnePropertyName, _OneToManyContext.ParentCollectionType, _OneToManyContext.ParentId);
            }
            else
            {
                // Plain listing of the DTO type, capped at _MaxRecords.
                var query = new GeneralSearchQuery();
                _FilterSearchResult = query.LoadDtos(_DtoType, _MaxRecords);
            }
        }

        /// <summary>
        /// Gets the read data transfer object result.
        /// </summary>
        /// <value>The read data transfer object result.</value>
        public FilterSearchResult FilterSearchResult
        {
            get { return _FilterSearchResult; }
        }
        #endregion
    }
}

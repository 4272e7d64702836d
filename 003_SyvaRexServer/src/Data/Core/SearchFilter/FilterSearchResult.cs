/*
 * Serializable result of a filter search. It holds the result list, a flag telling whether there
 * were too many results, the FilterDescription that was applied and a count.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    [Serializable]
    [DataContract]
	public class FilterSearchResult
	{
	    #region Members
        private IList _Results;
        private bool _TooManyResults;
        private FilterDescription _filterDescription;
        #endregion
        
        #region ctors

        /// <summary>
        /// FilterDescription stays null and Count stays 0 until they are set through their
        /// properties.
        /// </summary>
        public FilterSearchResult(IList results, bool tooManyResults)
        {
            _Results = results;
            _TooManyResults = tooManyResults;
        }

        #endregion

        #region Properties

        [DataMember]
        public IList Results
        {
            get { return _Results; }
            set { _Results = value; }
        }

        [DataMember]
        public bool TooManyResults
        {
            get { return _TooManyResults; }
            set { _TooManyResults = value; }
        }

        [DataMember]
        public FilterDescription FilterDescription
        {
            get { return _filterDescription; }
            set { _filterDescription = value; }
        }

        /// <summary>
        /// Count is set independently of Results; nothing here keeps it equal to Results.Count.
        /// </summary>
        private int _count;

        [DataMember]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        #endregion
	}
}

/*
 * Carries the parameters of one search: the text, where in a value it should match, the operator,
 * and the PropertyInfo list of properties to search. It derives from EventArgs so it can travel as
 * an event argument. It is also a DataContract, so all four values serialize.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    [Serializable]
    [DataContract]
    public class SearchContext : EventArgs
    {

        private string _SearchString;
        private SearchStringLocation _SearchStringLocation;
        private SearchOperator _Operator;

        /// <summary>
        /// The initializer gives an empty list for the one-argument constructor. The four-argument
        /// constructor overwrites it with whatever it receives, null included.
        /// </summary>
        private IList<PropertyInfo> _Properties = new List<PropertyInfo>();

        public SearchContext(String searchString, SearchStringLocation searchStringLocation, SearchOperator @operator, IList<PropertyInfo> properties)
        {
            _SearchString = searchString;
            _SearchStringLocation = searchStringLocation;
            _Operator = @operator;
            // Keeps the caller's list reference, so later changes to that list show through
            // Properties.
            _Properties = properties;
        }


        /// <summary>
        /// SearchStringLocation and SearchOperator keep their enum defaults (the value 0) when only
        /// the text is given.
        /// </summary>
        public SearchContext(string searchString)
        {
            _SearchString = searchString;
        }

        [DataMember]
        public string SearchString
        {
            get { return _SearchString; }
            set { _SearchString = value; }
        }

        [DataMember]
        public SearchOperator SearchOperator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        [DataMember]
        public IList<PropertyInfo> Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }

        [DataMember]
        public SearchStringLocation SearchStringLocation
        {
            get { return _SearchStringLocation; }
            set { _SearchStringLocation = value; }
        }
    }
}

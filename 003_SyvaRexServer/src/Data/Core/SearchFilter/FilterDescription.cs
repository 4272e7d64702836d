/*
 * Holds a search filter: FilterItem entries keyed by name, a SearchOperator and a version string,
 * packaged as EventArgs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    [DataContract]
    [Serializable]
    public class FilterDescription : EventArgs
    {
        [DataMember]
        public Dictionary<string, FilterItem> Properties { get; set; }

        [DataMember]
        public SearchOperator Operator { get; set; }

        [DataMember]
        public string Version { get; set; }

        public FilterDescription()
        {
            // Properties starts empty, never null, for new instances.
            Properties = new Dictionary<string, FilterItem>();
        }
    }
}

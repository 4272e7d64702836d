/*
 * Filter condition for one property: its name, its type, the values to match and a ContainsBlanks
 * flag. FilterUtils.ProcessXML builds these from XML and ParseXmlDoc writes them back. The type
 * supports both binary serialization and DataContract serialization.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    [Serializable]
	[DataContract]
	public class FilterItem
	{
	    #region Members
        /// <summary>
        /// Starts as an empty ArrayList so the constructors and AddValue can add values at once.
        /// The Values setter can replace the list, including with null.
        /// </summary>
        private IList _Values = new ArrayList();
        private string _PropertyName;
        private Type _PropertyType;
        private bool _ContainsBlanks;
        #endregion

        #region ctors

        public FilterItem()
        {
        }

        public FilterItem(Type propertyType)
        {
            _PropertyType = propertyType;
        }

        public FilterItem(Type propertyType, Object value)
        {
            _PropertyType = propertyType;
            _Values.Add(value);
        }

        #endregion

        #region Methods
        public void AddValue(Object value)
        {
            _Values.Add(value);
        }
        #endregion

        #region Properties

        [DataMember]
        public String PropertyName
        {
            get { return _PropertyName; }
            set { _PropertyName = value; }
        }

        [DataMember]
        public Type PropertyType
        {
            get { return _PropertyType; }
            set { _PropertyType = value; }
        }

        [DataMember]
        public IList Values
        {
            get { return _Values; }
            set { _Values = value; }
        }

        /// <summary>
        /// FilterUtils.ProcessXML sets this on the item it keeps when the same property name
        /// appears twice in the XML.
        /// </summary>
        [DataMember]
        public bool ContainsBlanks
        {
            get { return _ContainsBlanks; }
            set { _ContainsBlanks = value; }
        }

        #endregion
	}
}

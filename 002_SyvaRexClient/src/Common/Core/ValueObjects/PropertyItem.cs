/*
 * Pairs a display caption with a reflected property; ToString returns the caption, so a list
 * showing these items displays the caption while the PropertyInfo travels with it.
 */
using System.Reflection;

namespace SyvaRex.Client.Common.Core.ValueObjects
{
    public class PropertyItem
    {
        public string _Caption;
        public PropertyInfo _PropertyInfo;

        public PropertyItem(string caption, PropertyInfo propertyInfo)
        {
            _Caption = caption;
            _PropertyInfo = propertyInfo;
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        public PropertyInfo PropertyInfo
        {
            get { return _PropertyInfo; }
            set { _PropertyInfo = value; }
        }

        /// <summary>
        /// Reads the name through the stored PropertyInfo, so it throws NullReferenceException when
        /// that is null.
        /// </summary>
        public string PropertyInfoName
        {
            get { return _PropertyInfo.Name; }
        }

        public override string ToString()
        {
            return _Caption;
        }
    }
}

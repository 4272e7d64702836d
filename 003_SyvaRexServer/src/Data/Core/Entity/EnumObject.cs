/*
 * Serializable entity that pairs the base entity id with a display name. It orders itself by that
 * name and prints as the name.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// Summary description for EnumObject.
    /// </summary>
    [Serializable]
    [DataContract]
    public class EnumObject : GenericBaseEntity, IComparable
    {
        #region Members

        private string _Name;
        /// <summary>
        /// The name of the Name property as a string, for code that refers to the property by name.
        /// </summary>
        public static string NameProperty = "Name";

        #endregion

        #region ctors
        
        public EnumObject()
        {
        }

        public EnumObject(Object id, string name)
        {
            // Sets the id field inherited from GenericBaseEntity directly.
            _Id = id;
            _Name = name;
        }

        #endregion

        #region Property

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        #endregion

        #region IComparable interface
        public int CompareTo(Object obj)
        {
            // Orders by Name using string.CompareTo. A non-EnumObject argument, including null,
            // compares as equal and returns 0.
            if(obj is EnumObject)
            {
                var enumObj = (EnumObject)obj;
                return Name.CompareTo(enumObj.Name);
            }
            return 0;
        }

        #endregion

        public override string ToString()
        {
            return _Name;
        }
    }
}

/*
 * Serializable pair of strings that links a root property name, written with its alias, to the
 * name of the matching DTO property. The constructor sets both values and the properties can
 * change them later. Nothing is validated, so either value may be null or empty.
 */
using System;

namespace SyvaRex.Server.Common.Core.Reflection
{
    [Serializable]
    public class HqlSimpleProperty
    {
        #region Members

        private String _RootPropertyNameWithAlias;
        private String _DtoPropertyName;

        #endregion

        #region ctors

        ///<summary>
        ///</summary>
        ///<param name="rootPropertyNameWithAlias"></param>
        ///<param name="dtoPropertyName"></param>
        public HqlSimpleProperty(String rootPropertyNameWithAlias, string dtoPropertyName)
        {
            _RootPropertyNameWithAlias = rootPropertyNameWithAlias;
            _DtoPropertyName = dtoPropertyName;
        }

        #endregion

        #region Properties

        public String RootPropertyNameWithAlias
        {
            get { return _RootPropertyNameWithAlias; }
            set { _RootPropertyNameWithAlias = value; }
        }

        public String DTOPropertyName
        {
            get { return _DtoPropertyName; }
            set { _DtoPropertyName = value; }
        }

        #endregion
    }
}

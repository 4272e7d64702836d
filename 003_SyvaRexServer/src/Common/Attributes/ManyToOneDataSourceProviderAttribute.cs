using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Names a class that provides the data source of a many-to-one property: the class needs a
    /// public parameterless constructor and a parameterless GetDataSource method returning an IList.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ManyToOneDataSourceProviderAttribute : Attribute
    {
        private readonly Type _ProviderType;

        public ManyToOneDataSourceProviderAttribute(Type providerType)
        {
            _ProviderType = providerType;
        }

        public Type ProviderType
        {
            get { return _ProviderType; }
        }
    }
}

/*
 * Marks a property as filterable and can carry one extra flag, UseListBoxOnGui; the parameterless
 * constructor leaves that flag at its default of false.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class FilterableFieldAttribute : ASimpleCustomAttribute
    {
        private readonly bool _UseListBoxOnGui;

        public FilterableFieldAttribute()
        {

        }

        public FilterableFieldAttribute(bool useListBoxOnGui)
        {
            _UseListBoxOnGui = useListBoxOnGui;
        }

        public bool UseListBoxOnGui
        {
            get { return _UseListBoxOnGui; }
        }
    }
}

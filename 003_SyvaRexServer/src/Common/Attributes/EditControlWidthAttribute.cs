/*
 * Marks a property with an edit-control width, passed to ASimpleCustomAttribute, and an optional
 * flag saying whether that width is fixed.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class EditControlWidthAttribute : ASimpleCustomAttribute
    {
        private readonly bool _IsFixedWidth;

        /// <summary>
        /// With this constructor IsFixedWidth keeps its default, false.
        /// </summary>
        public EditControlWidthAttribute(int width)
            : base(width)
        {
        }

        public EditControlWidthAttribute(int width, bool isFixedwidth)
            : base(width)
        {
            _IsFixedWidth = isFixedwidth;
        }

        public bool IsFixedWidth
        {
            get
            {
                return _IsFixedWidth;
            }
        }
    }
}

/*
 * Attaches one StringAlignment value to a property, set once by the constructor and exposed
 * read-only.
 */
using System;
using System.Drawing;

namespace SyvaRex.Server.Common.Attributes.Controls
{
    /// <summary>
    /// AllowMultiple is false, so a property carries at most one alignment.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class GridColumnImageAlignmentAttribute : Attribute
    {
        private readonly StringAlignment _StringAlignment;

        public GridColumnImageAlignmentAttribute(StringAlignment stringAlignment)
        {
            _StringAlignment = stringAlignment;
        }

        public StringAlignment StringAlignment
        {
            get
            {
                return _StringAlignment;
            }
        }
    }

}

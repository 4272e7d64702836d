/*
 * Marks a property with an integer image index and holds it read-only; the value is stored
 * unchanged, with no range check.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Controls
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class GridColumnImageIndexAttribute : Attribute
    {
        private readonly int _ImageIndex;
        public GridColumnImageIndexAttribute(int imageIndex)
        {
            _ImageIndex = imageIndex;
        }

        public int ImageIndex
        {
            get { return _ImageIndex; }
        }
    }
}

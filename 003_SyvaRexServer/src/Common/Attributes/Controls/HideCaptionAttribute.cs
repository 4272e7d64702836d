/*
 * Marker attribute for properties; it has no members, may appear once per property and is
 * inherited.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Controls
{
    [AttributeUsage(AttributeTargets.Property,
                    Inherited = true, AllowMultiple = false)]
    public sealed class HideCaptionAttribute : Attribute
    {
    }
}

/*
 * Attribute for any target, one per target and inherited. It adds nothing to
 * ASimpleCustomAttribute and stays unsealed so it can be subclassed.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false), SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes", Justification = "This attribute is extensible")]
    public class ListIndexAttribute : ASimpleCustomAttribute
    {
    }
}

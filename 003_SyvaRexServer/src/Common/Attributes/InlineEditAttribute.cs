/*
 * Marker attribute with no data, applicable to any target, at most once.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class InlineEditAttribute : ASimpleCustomAttribute
    {
    }
}

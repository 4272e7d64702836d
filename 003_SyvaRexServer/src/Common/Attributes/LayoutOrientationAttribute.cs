/*
 * Attribute that carries a layout value, handed to the base class. The three string constants are
 * named values for callers to pass, e.g. new
 * LayoutOrientationAttribute(LayoutOrientationAttribute.ShowBasicDataAboveTabs).
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All,
        Inherited = true, AllowMultiple = false)]
    public class LayoutOrientationAttribute : ASimpleCustomAttribute
    {
        public const string ShowBasicDataBesideTabs = "ShowBasicDataBesideTabs";
        public const string ShowBasicDataAboveTabs = "ShowBasicDataAboveTabs";
        public const string ShowBasicDataInFirstTab = "ShowBasicDataInFirstTab";

        public LayoutOrientationAttribute(object value)
            : base(value)
        {
        }
    }
}

/*
 * Property-only attribute that records a sort type and a numeric sort position, both fixed at
 * construction and exposed read-only.
 */
using System;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.ValueObjects;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
  public class OrderByAttribute : ASimpleCustomAttribute {

    readonly CoreEnums.SortType _SortType;
    readonly int _SortOrder;

    /// <summary>
    /// Calls the base parameterless constructor implicitly, so no value reaches the base; the data
    /// lives only in the two fields.
    /// </summary>
    public OrderByAttribute( CoreEnums.SortType sortType, int sortOrder) {
      _SortType = sortType;
      _SortOrder = sortOrder;
    }

    public CoreEnums.SortType SortType {
      get { return _SortType; }
    }

    public int SortOrder {
      get { return _SortOrder; }
    }

  }

}

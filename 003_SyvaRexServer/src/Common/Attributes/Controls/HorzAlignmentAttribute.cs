using System;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Common.Attributes.Controls {
  /// <summary>
  /// Use this attribute to align Text component on a Form
  /// May be useful for User's labels
  /// </summary>
  [AttributeUsage( AttributeTargets.Property, Inherited = true, AllowMultiple = false )]
  public class HorzAlignmentAttribute : Attribute {
    /// <summary>
    /// Set only in the constructor, so the alignment is fixed for the lifetime of the attribute.
    /// </summary>
    private readonly CoreEnums.HorzAlignment _HorzAlignment;

    public HorzAlignmentAttribute( CoreEnums.HorzAlignment horzAlignment ) {
      _HorzAlignment = horzAlignment;
    }

    public CoreEnums.HorzAlignment HorzAlignment {
      get {
        return _HorzAlignment;
      }
    }
  }
}

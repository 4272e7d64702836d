/*
 * Two-valued option with explicit values; default(OptionType) is 0, which is Some.
 */
namespace SyvaRex.Server.Common.Core.ValueObjects {
  public enum OptionType : int { Some = 0, None = 1 };

}

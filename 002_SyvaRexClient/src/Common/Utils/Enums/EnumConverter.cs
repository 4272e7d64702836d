/*
 * Declares an empty EnumConverter class with no members.
 */
namespace SyvaRex.Client.Common.Utils.Enums
{
	using System.ComponentModel;

	public class EnumConverter
	{
	}
}

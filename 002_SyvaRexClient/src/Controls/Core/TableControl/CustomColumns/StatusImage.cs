/*
 * Three values with default numbering Green 0, Yellow 1, Red 2, so default(StatusImage) is Green.
 */
namespace SyvaRex.Client.Controls.Core.TableControl.CustomColumns
{
	public enum StatusImage { Green, Yellow, Red }
}

/*
 * Holds a static CreateComboBox method taking a combo box and a list; its body does nothing.
 */
namespace SyvaRex.Client.Controls.Core.Core.Builders
{
	using System.Collections;
	using System.Windows.Forms;

	public class ComponentFactory
	{
		public static void CreateComboBox(ComboBox comboBoxEdit, IList list)
		{
		}
	}
}

/*
 * Prints a TabControl in two passes around its child controls. Before the children it draws the
 * selected tab's caption in bold, centred in the tab-header strip, and underlines the strip. After
 * the children it can draw a gray frame around the whole control, stretched by whatever height the
 * header added.
 */
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Printing;

namespace SyvaRex.Client.Controls.Core.Common.Printing {
	public class FormPrinting : AFormPrinting {

        public FormPrinting(Control f): base(f) {
		}

		public override void PrintTabControl(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x, float y, ref float extendedHeight, out bool ScanForChildControls) {
			ScanForChildControls = true;

			TabControl tab = (TabControl)c;
			_Pen = new Pen(Color.Gray);
			
			switch(typePrint) {
				case ParentControlPrinting.BeforeChilds :
				{
					// BeginPrintUnit reserves room for the header strip, and the space it returns
					// is added to extendedHeight once the unit ends.
					float SpaceForPrintIt = mp.BeginPrintUnit(y, tab.ItemSize.Height);

					TabPage TabSelected = tab.SelectedTab;
					Font F = new Font(TabSelected.Font.Name, TabSelected.Font.Size, FontStyle.Bold);
					float Height = mp.FontHeight(F);
					
					// La altura del texto no debe superar la altura de la pestanna, para no dejar una separacion exagerada
					if(Height > tab.ItemSize.Height) Height = tab.ItemSize.Height;
					// Centring example: a header height of 20 and a text height of 14 place the
					// text at y + 3.
					mp.DrawString(TabSelected.Text, F, Brushes.Black, x, y + ((tab.ItemSize.Height - Height) / 2), TabSelected.Width, Height);

					// Subrayo la pestanna seleccionada
					mp.DrawLines(_Pen, x, y+tab.ItemSize.Height, x+tab.Width, y+tab.ItemSize.Height);
					
					mp.EndPrintUnit();
					extendedHeight += SpaceForPrintIt;
				}
					break;
				case ParentControlPrinting.AfterChilds :
				{
					// The frame is drawn only when _TabControlBoxed is set, and its height
					// includes extendedHeight so that it also encloses the printed header.
					if(_TabControlBoxed)
						mp.DrawFrame(_Pen, x, y, c.Width, c.Height + extendedHeight);
				}
					break;
			}
		}
	}
}

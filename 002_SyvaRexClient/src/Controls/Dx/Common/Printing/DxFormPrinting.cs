/*
 * Provides DevExpress-side overrides of two print hooks from AFormPrinting. A label prints its
 * text as one print unit that is at least as tall as its font. A tab control prints nothing itself
 * and only asks for its child controls to be scanned.
 */
using System;
using System.Drawing;
using SyvaRex.Client.Common.Presentation.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.Forms;
using System.Windows.Forms;
using System.Drawing.Printing;
using log4net;


namespace SyvaRex.Client.Controls.Dx.Common.Printing {
	public class DxFormPrinting : AFormPrinting {
		public DxFormPrinting(Control f) : base(f){ }


		#region PRINT METHODS ***********************
        /// <summary>
        /// Prints a Label
        /// </summary>
        public override void PrintLabel(System.Windows.Forms.Control c, 
			AFormPrinting.ParentControlPrinting typePrint, 
			MultiPageManagement mp, 
			float x, float y, 
			ref float extendedHeight, 
			out bool scanForChildControls){
			scanForChildControls = false;

			// A label named "_TitleLabel" is skipped entirely: nothing is printed and
			// extendedHeight keeps the value the caller passed in.
			if(c.Name.Equals("_TitleLabel"))return;

			
			HorizontalAlignment halign;
			// Both branches choose Left, so every label prints left-aligned.
			switch (System.Drawing.ContentAlignment.MiddleLeft)
			{
				case  System.Drawing.ContentAlignment.MiddleLeft :
					halign = HorizontalAlignment.Left;
					break;
					default:
					halign = HorizontalAlignment.Left;
					break;
			}
			// The unit height is the larger of the font's line height and the control's height; a
			// font height of 13 and a control height of 20 give 20. The text is printed between
			// BeginPrintUnit and EndPrintUnit so it stays inside that one unit.
			float height = mp.FontHeight(new Font(c.Font.Name, c.Font.Size));
			if(c.Height > height) height = c.Height; //Choose Highest value for printing label/input item properly!
			extendedHeight = mp.BeginPrintUnit(y,height);
			PrintText(c,mp,x,y,false,_LabelInBold,false,halign);
			mp.EndPrintUnit();
        }
        /// <summary>
        /// Prints a tab control
        /// </summary>
        public override void PrintTabControl(System.Windows.Forms.Control c, 
			AFormPrinting.ParentControlPrinting typePrint, 
			MultiPageManagement mp, 
			float x, float y, 
			ref float extendedHeight, 
			out bool ScanForChildControls){
			// The tab control adds no output, and extendedHeight is left as passed.
			ScanForChildControls = true;
		}
		#endregion
	}
}

/*
 * Holds main-window helpers: a yes/no question box whose result is turned into the application's
 * own Answer type, and a routine that marks which language entry in the menu is checked through
 * the shared menu manager.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Common.Presentation.Forms
{    
    public class MainFormManager
    {
        
        public EnumSystem.Answer HandleShowYesNoMessageBox(String message, String title)
        {
            // DefaultDesktopOnly shows the box on the active desktop, and Button1 makes Yes the
            // default, so Enter answers Yes.
            DialogResult dialogResult = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            if (dialogResult == DialogResult.Yes)
            {
                return EnumSystem.Answer.Yes;
            }
            // Any result other than Yes maps to No.
            return EnumSystem.Answer.No;
        }

        public virtual void SetCurrentLanguageInMenu(String selectedLanguage)
        {
            if (selectedLanguage == "de")
            {
                NcApplicationContext.MenuManager.CheckAction(true, typeof(GermanLanguageAction));
                NcApplicationContext.MenuManager.CheckAction(false, typeof(DefaultLanguageAction));
            }
            else if (selectedLanguage == "en")
            {
                NcApplicationContext.MenuManager.CheckAction(false, typeof(GermanLanguageAction));
                NcApplicationContext.MenuManager.CheckAction(true, typeof(DefaultLanguageAction));
            }
            else
            {
                NcApplicationContext.MenuManager.CheckAction(false, typeof(GermanLanguageAction));
                NcApplicationContext.MenuManager.CheckAction(false, typeof(DefaultLanguageAction));
            }
        }
    }
}

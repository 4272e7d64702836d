namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// Names that identify the menu and toolbar containers that actions are placed in.
    /// </summary>
    public class ToolbarBarItemDescription
    {
        public const string MainMenu = "mainMenu";
        public const string MainToolBar = "mainToolBar";
        // runtime actions or do not exits in menu
        public const string CrudToolbar = "CrudToolbar";
        public const string PrintingToolbar = "PrintingToolbar";
    }
}

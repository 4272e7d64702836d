namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// A form whose layout the user may change and which keeps it in an XML file.
    /// </summary>
    public interface ILayoutSaveable
    {
        void SaveLayoutToXml(string fileName);

        void RestoreLayoutFromXml(string fileName);
    }
}

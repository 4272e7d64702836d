namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// Marks the ribbon variant of the generic entity form, whose layout is stored apart from
    /// that of the plain edit form.
    /// </summary>
    public interface IGenericEntityRibbonForm
    {
    }
}

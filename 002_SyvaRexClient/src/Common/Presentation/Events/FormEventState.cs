namespace SyvaRex.Client.Common.Presentation.Events
{
    /// <summary>
    /// What a form is doing with its data; presenters set it and read it back through
    /// INcForm.State and ContextData.FormEventState.
    /// </summary>
    public enum FormEventState
    {
        None,
        Add,
        Edit
    }
}

namespace SyvaRex.Client.Common.Presentation.Context
{
    /// <summary>
    /// Base of the values a ContextData carries between a form and its presenter. Each subclass
    /// offers a static CreateContextData that wraps a new instance in a ContextData.
    /// </summary>
    public abstract class AValueHolder
    {
    }
}

/*
 * Implemented by anything exposing a readable and writable Checked state.
 */
namespace SyvaRex.Client.Common.Presentation.Actions
{
    public interface ICheckable
    {
        bool Checked
        {
            get;
            set;
        }
        
    }
}

/*
 * Base form contract that many dialogs extend: UpdateModel takes ContextData, and
 * ExtractContextData returns it for a given EventId. State, IsDirty and Visible hold the form's
 * status, next to the usual show, close and activate members.
 */
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Events;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface INcForm
    {
        DialogResult ShowDialog();
        void Show();
        void Close();
        void UpdateModel(ContextData contextData);
        ContextData ExtractContextData(EventId eventId);
        FormEventState State { get; set; }        
        void SetFormCaption(string caption);
        bool IsDirty { get; set; }
        void Activate();
        Form MdiParent { get;set; }          
        bool Visible   {get;set;}    
                          
    }
}

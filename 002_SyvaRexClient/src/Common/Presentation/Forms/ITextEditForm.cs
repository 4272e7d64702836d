/*
 * Modal text editor contract: ShowDialog plus a RaiseTextFill event.
 */
using System;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface ITextEditForm
    {        
        event EventHandler RaiseTextFill;                     
        DialogResult ShowDialog();        
    }
}

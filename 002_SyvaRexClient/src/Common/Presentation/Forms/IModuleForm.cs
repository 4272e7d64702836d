/*
 * Host form for one module. It exposes its toolbar and action managers, a settable Text and a
 * read-only Title, and raises closing, activation and deactivation events. It can show docking
 * forms, plain forms, filters for an entity type and child forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Actions;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IModuleForm
    {
        void ResetGridLayout();
        event EventHandler RaiseSyvaRexModuleControlClosing;       
        event EventHandler RaiseModuleActivated;
        event EventHandler RaiseOnDeactivate;    
        ToolbarsManager ToolbarsManager { get;  }
        ActionsManager ActionsManager { get;  }
        string Text { get; set;}
        string Title { get;  }
        void UpdateActions();
        void ShowDockingForm(Control control, Image image);
        void ShowForm(Form form, Image image);
        void ShowFilter(Type entityType, string text);        
        void ShowChildForm(Control parentControl);
    }
}

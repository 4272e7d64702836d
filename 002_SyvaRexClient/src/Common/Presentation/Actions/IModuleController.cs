/*
 * Describes one application module as a set of settable properties: its form, menu ids, enabled
 * and dialog flags, module and DTO types, records per page, name and action. Two ShowDockingForm
 * overloads show it in a given control with an image, and one of them also takes an edit form
 * type.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    public interface IModuleController
    {
        IModuleForm ModuleForm { get; set; }   
        string MenuId { get; set; }
        string ParentMenuId { get; set; }        
        bool Enabled { get; set; }
        bool ShowDialog { get; set; }
        Type ModuleType { get; set; }
        Type DtoType { get; set; }
        int RecordsPerPage { get; set; }
        string Name { get; set; }
        void ShowDockingForm(Control control, global::System.Drawing.Image image);        
        AAction Action { get; set; }
        void ShowDockingForm(Control parentPanel, global::System.Drawing.Image image, Type editFormType);
    }
}

/*
 * Windows form contract for managing entities. It joins the base entity editor with master-detail
 * handling, layout saving and advanced filter extraction, and adds events for text and advanced
 * searches, refresh, save, save-and-close and closing. Build sets it up from a master-detail
 * context, string-keyed lists for many-to-one data sources and a layout orientation. LoadData and
 * RefreshData fill it, and it also exposes form-like members such as Show, ShowDialog, Text,
 * TopMost and MdiParent.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Server.Data.Core.Entity;
using System.Collections;
using System.Collections.Generic;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IEntityManageableWindowsComponent : IEntityManageableComponent,
                                                   IMasterDetailManageableWindowsComponent,
                                                   ILayoutSaveable,IAdvancedWhereFilterExtractable
    {          
        event EventHandler RaiseTextSearch;
        event EventHandler RaiseAdvancedWhereSearch;
        event EventHandler RaiseRefreshData;
        event EventHandler RaiseSave;
        event EventHandler RaiseSaveAndClose;
        event EventHandler RaiseFormClosing;        
        void Build(MasterDetailContext masterDetailContext,
                   IDictionary<string, IList> manyToOneDataSourcesMap, string layoutOrientation);
        void LoadData(DataContext dataContext);
        /// <summary>
        /// Write-only: callers can set the row count here but cannot read it back.
        /// </summary>
        int RowsCount { set; }

        /// <summary>
        /// Flag that goes with IsModified, which tests the form against a given entity.
        /// </summary>
        bool UseIsModifiedCheckingOnEditForm { get; set; }
        bool IsModified(IGenericBaseEntity entity);        
        void RefreshData(IGenericBaseEntity entity);
        void RefreshGridDataSource(IList list);
        void SetDefaultGenericEntityPanelLayout(string layoutOrientation);
        void Show();
        string Text { get; set; }
        DialogResult ShowDialog();
        void LocalizeFormTitle(string titleKey, object additionalData);
        bool TopMost { get; set; }
        Form MdiParent { get; set; }      
        DialogResult ShowYesNoCancel(string message, string caption);
        /// <summary>
        /// Shaped like an event handler (sender plus AnswerArg) and not like a method returning an
        /// answer, unlike ShowYesNoCancel.
        /// </summary>
        void ShowYesNoMessageBox(object sender, Common.Core.ValueObjects.AnswerArg e);
    }
}

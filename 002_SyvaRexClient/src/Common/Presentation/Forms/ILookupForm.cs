/*
 * Lookup dialog contract. Init prepares it for a DTO type, optionally with a custom data source,
 * LocalizeText sets its texts, and RaiseEntitySelected reports a selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface ILookupForm
    {
        event EventHandler RaiseEntitySelected;
        DialogResult ShowDialog();
        /// <summary>
        /// Write-only: the filter can be shown or hidden but not queried.
        /// </summary>
        bool ShowFilter { set; }
        void Init(Type dtoType, IList customDataSource);
        void Init(Type dtoType);
        void LocalizeText();        
        void LocalizeText(string formTitle, string actionDescription, string confirmButtonText);
        void ShowCheckMarkMultiSelection();
        void SetDataToSelect(DataView dataView);
    }
}

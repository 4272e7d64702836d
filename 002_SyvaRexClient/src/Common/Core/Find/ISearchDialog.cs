/*
 * Contract for a find dialog that reports the search text and its case, whole-word and from-cursor
 * options, raises RaiseFind, and has show, hide, close and dispose members named like those of
 * Form.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyvaRex.Client.Common.Core.Find
{  
    public interface ISearchDialog
    {     
        event EventHandler RaiseFind;        
        bool Visible { get;}        
        bool IsCaseSensitive();
        bool IsMatchWholeWord();
        string GetText();
        bool IsSearchFromCursor();
        void Dispose();
        void Close();
        void Show();
        void BringToFront();
        void Activate();
        void Hide();
    }          
}

using System;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table that prints its records or shows them in a print preview.
    /// </summary>
    public interface IPrintable
    {
        event EventHandler RaisePreview;

        event EventHandler RaisePrint;

        void Preview(string titleKey);

        void Print(string titleKey);
    }
}

using System;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table that exports its records to a file.
    /// </summary>
    public interface IOfficeExportable
    {
        event EventHandler RaiseExport;

        void Export(string titleKey);
    }
}

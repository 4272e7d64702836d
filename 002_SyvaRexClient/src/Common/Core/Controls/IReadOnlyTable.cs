using System;
using System.Collections;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A window that shows a list of records in a grid.
    /// </summary>
    public interface IReadOnlyTable
    {
        void InitGrid(Type dataType, IList dataSource);

        Form GetComponent();

        void DisableComponentShown();

        void EnableComponentShown();
    }
}

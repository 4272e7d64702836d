using System;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Core.Builders
{
    /// <summary>
    /// Builds the columns and nodes of a tree control from a layout XML file.
    /// </summary>
    public interface ITreeBuilder : IBuilder
    {
        void Build(String xmlFileName, Control treeList);
    }
}

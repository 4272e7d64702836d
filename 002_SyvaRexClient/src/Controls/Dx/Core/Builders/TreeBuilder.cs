/*
 * Resets a DevExpress TreeList supplied at construction. Build clears its columns and runs the
 * design step between BeginUpdate and EndUpdate, so the control redraws once after all the changes
 * rather than after each one.
 */
using DevExpress.XtraTreeList;

using SyvaRex.Client.Common.Core.Builders;


namespace SyvaRex.Client.Controls.Dx.Core.Builders
{
    public class TreeBuilder
    {
        private readonly TreeList _MainTreeList;

        public TreeBuilder(TreeList mainTreeList)
        {
            _MainTreeList = mainTreeList;
        }

        public IBuilder Build()
        {
            _MainTreeList.BeginUpdate();
            _MainTreeList.Columns.Clear();

            DesignTree();
            
            _MainTreeList.EndUpdate();

            return null;
        }

        private static void DesignTree()
        {

        }
    }
}

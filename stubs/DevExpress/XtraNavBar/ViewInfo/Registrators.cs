// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Painting styles of the navigation bar. The bar is always drawn as a plain explorer
// bar with System.Windows.Forms controls, so a style only records its name and skin.
namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator
    {
        public BaseViewInfoRegistrator(string viewName)
        {
            ViewName = viewName;
        }

        public string ViewName { get; private set; }
    }

    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public ExplorerBarViewInfoRegistrator() : base("ExplorerBarView")
        {
        }
    }

    public class SkinExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public SkinExplorerBarViewInfoRegistrator() : base("SkinExplorerBarView")
        {
        }

        protected SkinExplorerBarViewInfoRegistrator(string viewName) : base(viewName)
        {
        }
    }

    public class StandardSkinExplorerBarViewInfoRegistrator : SkinExplorerBarViewInfoRegistrator
    {
        public StandardSkinExplorerBarViewInfoRegistrator(string skinName) : base("SkinExplorerBarView")
        {
            SkinName = skinName;
        }

        public string SkinName { get; private set; }
    }
}

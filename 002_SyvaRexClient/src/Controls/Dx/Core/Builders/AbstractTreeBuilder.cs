using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Builders;
using SyvaRex.Client.Controls.Dx.Core.Navigation;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Config;
using SyvaRex.Client.Common.Core.Generators;
using DevExpress.XtraBars;
using SyvaRex.Server.Data.Core.Entity;
using DevExpress.XtraEditors;

namespace SyvaRex.Client.Controls.Dx.Core.Builders
{
    /// <summary>
    /// Base class for building a navigation tree from an XML specification file into a container
    /// control; subclasses supply the TreeList.
    /// </summary>
    public	abstract class AbstractTreeBuilder : IBuilder {
		/// <returns> The TreeList.
		/// </returns>
		public abstract TreeList GetTreeList();

        private ITreeBuilder mBuilder;

		protected Control mFrm;
		protected string mXmlTreeDataFileName;

        public AbstractTreeBuilder(string xmlTreeDataFileName, Control frm)
        {
            mFrm = frm;
			mXmlTreeDataFileName = xmlTreeDataFileName;
        }

		/// <summary>Builds the specified TreeView element from the defined XML file
		/// holding the Tree specification file into the specified container form.<br/>
        /// This implementation clear and sets the options called.
		/// </summary>
		public IBuilder Build() {
			// Columns are cleared between BeginUpdate and EndUpdate, so the tree redraws only
			// once. If DesignTree throws, EndUpdate is not reached.
			TreeList treeList = GetTreeList();
			treeList.BeginUpdate();
			treeList.Columns.Clear();

			DesignTree(treeList);
			
			treeList.EndUpdate();
			// Returns null, not this, so callers cannot chain on the result.
			return null;
		}

        public void Refresh()
        {

        }

		/// <summary>Sets up the specified tree with the specified file. This method
		/// uses the <see cref="mBuilder"/> to parse the specified XML tree data file.
		/// </summary>
		/// <param name="treeList"></param>
        public void DesignTree(TreeList treeList)
        {
            // The tree builder is created lazily, once per instance, and reused on later builds.
            if (mBuilder == null)
            {
                mBuilder = ANcFactory.Instance().CreateTreeBuilder();
            }
            mBuilder.Build(mXmlTreeDataFileName, mFrm);
		}

        #region IBuilder Members

        /// <summary>
        /// Explicit interface implementation; calls made through IBuilder reach this and throw,
        /// while the public Build above does the work.
        /// </summary>
        void IBuilder.Build() {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}

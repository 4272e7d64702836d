using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Builders;
using DevExpress.XtraTreeList;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// TreeList with a fixed read-only look: a focused row highlighted in light blue, white
    /// vertical lines and no row indicator.
    /// </summary>
    public class NcXtraTreeList : TreeList
    {
        private ITreeBuilder _Builder;

        #region "Windows Form Designer generated code"

        public NcXtraTreeList()
            : base()
        {

            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.Appearance.FocusedCell.Options.UseBackColor = true;
            this.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.Appearance.FocusedRow.BorderColor = System.Drawing.Color.Black;
            this.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.Appearance.FocusedRow.Options.UseBackColor = true;
            this.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.Appearance.FocusedRow.Options.UseForeColor = true;
            this.Appearance.VertLine.BackColor = System.Drawing.Color.White;
            this.Appearance.VertLine.BorderColor = System.Drawing.Color.White;
            this.Appearance.VertLine.ForeColor = System.Drawing.Color.White;
            this.Appearance.VertLine.Options.UseBackColor = true;
            this.Appearance.VertLine.Options.UseBorderColor = true;
            this.Appearance.VertLine.Options.UseForeColor = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "basicXtraTreeList";
            this.OptionsBehavior.Editable = false;
            this.OptionsView.ShowIndicator = false;
        }

        /// <summary>
        /// The builder is created lazily on the first call and reused, so repeated Build calls
        /// refill this tree from each given XML file.
        /// </summary>
        public void Build(string xmlTreeDataFileName)
        {
            if (_Builder == null)
            {
                _Builder = ANcFactory.Instance().CreateTreeBuilder();
            }
            _Builder.Build(xmlTreeDataFileName, this);
        }        

        #endregion
    }
}

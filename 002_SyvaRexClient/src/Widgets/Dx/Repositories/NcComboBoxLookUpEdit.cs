using System;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    /// <summary>
    /// Lookup editor paired with NcRepositoryItemLookUpEdit; it adds a required-value check on
    /// validation.
    /// </summary>
    public class NcComboBoxLookUpEdit : LookUpEdit
    {
        #region Register

    /// <summary>
    /// Registration runs here as well, so creating the control first still finds its editor entry.
    /// </summary>
    static NcComboBoxLookUpEdit()
        {
            NcRepositoryItemLookUpEdit.Register();
        }
        #endregion  //Register

        public NcComboBoxLookUpEdit()
            : base()
        {
        }

        protected override void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo)
        {
            Object tag = buttonInfo.Button.Tag;
            base.OnClickButton(buttonInfo);
        }


        #region Properties

        public override string EditorTypeName { get { return NcRepositoryItemLookUpEdit.NcComboBoxLookUpEditName; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new NcRepositoryItemLookUpEdit Properties { get { return base.Properties as NcRepositoryItemLookUpEdit; } }

        #endregion  //Properties

        #region Event Handlers

        /// <summary>
        /// Runs the required check only when base validation has not already cancelled.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel)
                return;
            if (Properties.IsRequired)
            {
                if (EditValue == null)
                {
                    string message = "The data is required";
                    // A standalone editor shows the message as error text, while an in-place
                    // editor inside a grid throws, which the hosting grid handles as a validation
                    // failure.
                    if (InplaceType == InplaceType.Standalone)
                        ErrorText = message;
                    else
                        throw new WarningException(message);
                }
            }
        }

        #endregion  //Event Handlers

    }
}

/*
 * A DevExpress date editor whose Properties are the custom NcRepositoryItemDateEdit. The static
 * constructor registers the editor under the name "NcDateEdit" before the first instance is
 * created, so the base class builds the matching repository item. During validation, an empty
 * value in a field marked IsRequired is handled in one of two ways. A standalone editor sets
 * ErrorText, and an in-place editor throws a WarningException.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Widgets.Dx;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    public class NcDateEdit : DateEdit
    {
        static NcDateEdit()
        {
            NcRepositoryItemDateEdit.Register();
        }

        #region Constructors

        public NcDateEdit()
            : base()
        {

        }

        #endregion


        protected virtual void ShowPopupForm()
        {
            
        }


        public override string EditorTypeName
        {
            get { return "NcDateEdit"; }
        }

        /// <summary>
        /// Returns null rather than throwing if the base item is not the custom type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new NcRepositoryItemDateEdit Properties
        {
            get
            {
                return base.Properties as NcRepositoryItemDateEdit;
            }
        }
        
        public void Validate()
        {

        }


        protected override void OnValidating(CancelEventArgs e)
        {
            // Base validation runs first; if it already cancelled, the required check is skipped.
            base.OnValidating(e);

            if (e.Cancel)
                return;


            if (Properties.IsRequired && EditValue == null)
            {
                string message = "The data is required";

                if (InplaceType == InplaceType.Standalone)
                {
                    base.ErrorText = message;
                }
                else
                {
                    throw new WarningException(message);
                }
            }
        }
    }
}

/*
 * A DevExpress picture editor that can be marked as required: NcRepositoryItemPictureEdit holds
 * the settings, including IsRequired, and NcPictureEdit is the control that uses them. Both static
 * constructors call Register, so the editor name is put in DevExpress's default editor registry
 * before either type is first used. When validating an empty value, the control shows an error
 * text when standalone and throws when hosted in place.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    public class NcRepositoryItemPictureEdit : RepositoryItemPictureEdit
    {
        public const string PictureEditName = "NcPictureEdit";
        bool _IsRequired = false;
        static NcRepositoryItemPictureEdit()
        {
            Register();
        }

        public NcRepositoryItemPictureEdit()
        {
            // Called from every instance constructor; it currently attaches nothing.
            RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
        }

        public override string EditorTypeName
        {
            get { return PictureEditName; }
        }

        public bool IsRequired
        {
            get { return _IsRequired; }
            set { _IsRequired = value; }
        }

        public static void Register()
        {
            Image image = null;
            try
            {
                image = null;
            }
            catch
            {
            }
            // Maps the editor name to this control, its repository item, the stock picture view
            // info and a painter, so DevExpress can create the right editor from the name.
            EditorRegistrationInfo.Default.Editors.Add(
                new EditorClassInfo(
                    PictureEditName,
                    typeof (NcPictureEdit),
                    typeof (NcRepositoryItemPictureEdit),
                    typeof (PictureEditViewInfo),
                    new PictureEditPainter(),
                    true,
                    image));
        }

        /// <summary>
        /// The base copies the stock settings; IsRequired is copied only when the source is also of
        /// this type, otherwise it keeps its current value.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is NcRepositoryItemPictureEdit)
            {
                NcRepositoryItemPictureEdit source = item as NcRepositoryItemPictureEdit;
                _IsRequired = source.IsRequired;
            }
        }
    }

    public class NcPictureEdit : PictureEdit
    {
        static NcPictureEdit()
        {
            NcRepositoryItemPictureEdit.Register();
        }
        public NcPictureEdit()
        {
        }
        public override string EditorTypeName
        {
            get { return NcRepositoryItemPictureEdit.PictureEditName; }
        }
        /// <summary>
        /// Hides the base Properties with the typed item so IsRequired is reachable; Content makes
        /// the designer save the item's own settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new NcRepositoryItemPictureEdit Properties
        {
            get { return base.Properties as NcRepositoryItemPictureEdit; }
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel)
                return;
            // Only a null EditValue counts as missing, and the check runs only when base
            // validation has not already cancelled.
            if (Properties.IsRequired && EditValue == null)
            {
                const string message = "The data is required";
                if (InplaceType == InplaceType.Standalone)
                {
                    ErrorText = message;
                }
                else
                {
                    // In-place editors, such as in a grid, get the message by this exception
                    // instead of an ErrorText on the control.
                    throw new WarningException(message);
                }
            }
        }
    }
}

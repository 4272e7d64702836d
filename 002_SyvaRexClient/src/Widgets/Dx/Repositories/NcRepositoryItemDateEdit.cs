/*
 * Repository item for NcDateEdit that adds an IsRequired flag and registers the editor with
 * DevExpress. Register adds an entry tying the name "NcDateEdit" to the editor class, this item
 * class, the standard date view info and a button painter. Both static constructors call Register.
 * Assign copies IsRequired when settings come from another item of this type.
 */
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using SyvaRex.Client.Widgets.Dx;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    public class NcRepositoryItemDateEdit : RepositoryItemDateEdit
    {
        public const string NcDateEditName = "NcDateEdit";
        private bool _IsRequired = false;


        static NcRepositoryItemDateEdit()
        {
            Register();
        }

        public NcRepositoryItemDateEdit()
        {
            RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
        }


        /// <summary>
        /// Must equal the name used in Register so the editor and this item resolve to the same
        /// entry.
        /// </summary>
        public override string EditorTypeName
        {
            get { return NcDateEditName; }
        }

        public bool IsRequired
        {
            get { return _IsRequired; }
            set { _IsRequired = value; }
        }

        public static void Register()
        {
            System.Drawing.Image img = null;
            {
                try
                {
                    img = null;
                }
                catch
                {
                }
            }

            // The entry links the name to the editor, item, view info and painter; the image
            // argument is always null here.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(NcDateEditName,
                                                                           typeof(NcDateEdit),
                                                                           typeof(NcRepositoryItemDateEdit),
                                                                           typeof(DateEditViewInfo),
                                                                           new ButtonEditPainter(),
                                                                           true, img));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            // Items of any other type leave _IsRequired as it was.
            if (item is NcRepositoryItemDateEdit)
                _IsRequired = ((NcRepositoryItemDateEdit)item).IsRequired;
        }
    }
}

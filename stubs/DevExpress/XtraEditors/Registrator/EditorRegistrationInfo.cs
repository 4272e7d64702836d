// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The editor registry: it ties an editor name to the editor control (a
// System.Windows.Forms control), its settings class, its view info and its painter, so that an
// editor's Properties and the in-place editors of the grids are made from the name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>
    /// One registered editor.
    /// </summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
            BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("An editor needs a name.", "name");
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter ?? new BaseEditPainter();
            DesignTimeVisible = designTimeVisible;
            Image = image;
        }

        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
            BaseEditPainter painter, bool designTimeVisible)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, null)
        {
        }

        public string Name { get; private set; }
        public Type EditorType { get; private set; }
        public Type PropertiesType { get; private set; }
        public Type ViewInfoType { get; private set; }
        public BaseEditPainter Painter { get; private set; }
        public bool DesignTimeVisible { get; private set; }
        public Image Image { get; private set; }

        public BaseEdit CreateEditor()
        {
            return (BaseEdit)Activator.CreateInstance(EditorType);
        }

        public RepositoryItem CreateRepositoryItem()
        {
            return (RepositoryItem)Activator.CreateInstance(PropertiesType);
        }

        public BaseEditViewInfo CreateViewInfo(RepositoryItem item)
        {
            if (ViewInfoType == null || !typeof(BaseEditViewInfo).IsAssignableFrom(ViewInfoType))
                return new BaseEditViewInfo(item);
            return (BaseEditViewInfo)Activator.CreateInstance(ViewInfoType, item);
        }
    }

    /// <summary>
    /// The registered editors by name. Adding a name again replaces the earlier entry, so editors
    /// may register from several static constructors.
    /// </summary>
    public class EditorClassInfoCollection : IEnumerable<EditorClassInfo>
    {
        private readonly List<EditorClassInfo> _Items = new List<EditorClassInfo>();
        private readonly object _Lock = new object();

        public int Count { get { lock (_Lock) return _Items.Count; } }

        public EditorClassInfo this[int index] { get { lock (_Lock) return _Items[index]; } }

        /// <summary>
        /// The entry with this name, or null.
        /// </summary>
        public EditorClassInfo this[string name]
        {
            get
            {
                lock (_Lock)
                {
                    int index = IndexOf(name);
                    return index < 0 ? null : _Items[index];
                }
            }
        }

        public int Add(EditorClassInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            lock (_Lock)
            {
                int index = IndexOf(info.Name);
                if (index >= 0)
                {
                    _Items[index] = info;
                    return index;
                }
                _Items.Add(info);
                return _Items.Count - 1;
            }
        }

        public bool Contains(string name)
        {
            lock (_Lock)
                return IndexOf(name) >= 0;
        }

        /// <summary>
        /// The entry whose editor type is the given type or its nearest registered base type.
        /// </summary>
        public EditorClassInfo FindByEditorType(Type editorType)
        {
            lock (_Lock)
            {
                for (Type type = editorType; type != null; type = type.BaseType)
                {
                    foreach (EditorClassInfo info in _Items)
                    {
                        if (info.EditorType == type)
                            return info;
                    }
                }
                return null;
            }
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                if (_Items[i].Name == name)
                    return i;
            }
            return -1;
        }

        public IEnumerator<EditorClassInfo> GetEnumerator()
        {
            lock (_Lock)
                return new List<EditorClassInfo>(_Items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The application's editor registry, with the stock editors registered.
    /// </summary>
    public class EditorRegistrationInfo
    {
        private static readonly EditorRegistrationInfo _Default = new EditorRegistrationInfo();
        private readonly EditorClassInfoCollection _Editors = new EditorClassInfoCollection();

        public EditorRegistrationInfo()
        {
            RegisterStockEditors();
        }

        public static EditorRegistrationInfo Default { get { return _Default; } }

        public EditorClassInfoCollection Editors { get { return _Editors; } }

        private void RegisterStockEditors()
        {
            _Editors.Add(new EditorClassInfo("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), true));
            _Editors.Add(new EditorClassInfo("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("PopupBaseEdit", typeof(PopupBaseEdit), typeof(RepositoryItemPopupBase), typeof(PopupBaseEditViewInfo), new ButtonEditPainter(), false));
            _Editors.Add(new EditorClassInfo("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(ComboBoxViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("MRUEdit", typeof(MRUEdit), typeof(RepositoryItemMRUEdit), typeof(ComboBoxViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(DateEditViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true));
            _Editors.Add(new EditorClassInfo("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(MemoEditViewInfo), new TextEditPainter(), true));
            _Editors.Add(new EditorClassInfo("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), true));
            _Editors.Add(new EditorClassInfo("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit), typeof(HyperLinkEditViewInfo), new HyperLinkEditPainter(), true));
            _Editors.Add(new EditorClassInfo("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(PictureEditViewInfo), new PictureEditPainter(), true));
            _Editors.Add(new EditorClassInfo("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup), typeof(RadioGroupViewInfo), new BaseEditPainter(), true));
            _Editors.Add(new EditorClassInfo("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(ProgressBarViewInfo), new ProgressBarPainter(), true));
        }
    }
}

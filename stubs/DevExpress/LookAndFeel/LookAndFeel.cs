// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Skins are not drawn: the controls keep the plain System.Windows.Forms look, so a
// look-and-feel only records the chosen skin name and style.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    /// <summary>
    /// The look of a control: skin name and style. Recorded only; painting stays WinForms'.
    /// </summary>
    public class UserLookAndFeel
    {
        private string _SkinName = "DevExpress Style";
        private LookAndFeelStyle _Style = LookAndFeelStyle.Skin;
        private bool _UseDefaultLookAndFeel = true;

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return _SkinName; }
            set { _SkinName = value; OnStyleChanged(); }
        }

        public LookAndFeelStyle Style
        {
            get { return _Style; }
            set { _Style = value; OnStyleChanged(); }
        }

        public bool UseDefaultLookAndFeel
        {
            get { return _UseDefaultLookAndFeel; }
            set { _UseDefaultLookAndFeel = value; OnStyleChanged(); }
        }

        public bool UseWindowsXPTheme { get; set; }

        public void SetSkinStyle(string skinName)
        {
            _Style = LookAndFeelStyle.Skin;
            SkinName = skinName;
        }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null)
                return;
            _SkinName = source._SkinName;
            _Style = source._Style;
            _UseDefaultLookAndFeel = source._UseDefaultLookAndFeel;
            OnStyleChanged();
        }

        protected virtual void OnStyleChanged()
        {
            EventHandler handler = StyleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private static readonly UserLookAndFeel _Default = new UserLookAndFeel();

        /// <summary>
        /// The application-wide look-and-feel that DefaultLookAndFeel components set.
        /// </summary>
        public static UserLookAndFeel Default { get { return _Default; } }
    }

    /// <summary>
    /// A component that sets the application-wide look-and-feel.
    /// </summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel()
        {
        }

        public DefaultLookAndFeel(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}

// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Settings of the editors, which hand them on to System.Windows.Forms controls.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Border of an editor or panel: NoBorder draws none, Simple and Flat a single line, Style3D a
    /// sunken one.
    /// </summary>
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

    /// <summary>
    /// The kind of an editor button, which decides the glyph it shows.
    /// </summary>
    public enum ButtonPredefines
    {
        Glyph,
        Close,
        Right,
        Left,
        Up,
        Down,
        Ellipsis,
        Delete,
        OK,
        Plus,
        Minus,
        Redo,
        Undo,
        Combo,
        DropDown,
        SpinUp,
        SpinDown,
        SpinLeft,
        SpinRight,
        Search,
        Clear
    }

    /// <summary>
    /// Whether the text part of a button editor can be typed into.
    /// </summary>
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    /// <summary>
    /// Where an editor lives: on a form, or inside a grid cell.
    /// </summary>
    public enum InplaceType
    {
        Standalone,
        Grid,
        Bars,
        Ribbon,
        TreeList,
        Layout
    }

    /// <summary>
    /// How a lookup editor finds rows while the user types.
    /// </summary>
    public enum SearchMode
    {
        OnlyInPopup,
        AutoComplete,
        AutoFilter,
        AutoSearch
    }

    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom,
        Squeeze,
        StretchHorizontal,
        StretchVertical
    }

    public enum BestFitMode
    {
        None,
        BestFit,
        BestFitResizePopup
    }

    public enum ExceptionMode
    {
        DisplayError,
        ThrowException,
        NoAction,
        Ignore
    }

    public enum PopupBorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        Style3D
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Where a button's image sits relative to its text.
    /// </summary>
    public enum ImageLocation
    {
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    /// <summary>
    /// How a label sizes itself to its text: Vertical keeps the width and grows in height,
    /// wrapping the text.
    /// </summary>
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }
}

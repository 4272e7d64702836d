// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
// This file holds the enumerations the client names.
namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The colour scheme a control asks for. Global means "whatever the KryptonManager says".
    /// </summary>
    public enum PaletteMode
    {
        Global,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        SparkleBlue
    }

    /// <summary>
    /// The colour scheme the KryptonManager sets for every control left at PaletteMode.Global.
    /// </summary>
    public enum PaletteModeManager
    {
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        SparkleBlue
    }

    /// <summary>
    /// How a label's text is styled: for a label on a control surface or on a panel.
    /// </summary>
    public enum LabelStyle
    {
        NormalControl,
        NormalPanel
    }

    /// <summary>
    /// The strength of a header: Primary is the strong title bar, Secondary the lighter one.
    /// </summary>
    public enum HeaderStyle
    {
        Primary,
        Secondary
    }

    /// <summary>
    /// Which edge the top of a header's content faces. Left and Right turn the text on its side.
    /// </summary>
    public enum VisualOrientation
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// Where a piece of content sits along its line: at the start, the middle or the end.
    /// </summary>
    public enum PaletteRelativeAlign
    {
        Near,
        Center,
        Far
    }
}

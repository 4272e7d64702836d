// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The colours a header paints with for each colour scheme and header strength: a gradient
    /// from Begin (top) to End (bottom), a border and the text colour. The values are this
    /// project's own picks of a blue, silver, black and sparkle look.
    /// </summary>
    internal sealed class HeaderColors
    {
        public Color Begin { get; private set; }
        public Color End { get; private set; }
        public Color Border { get; private set; }
        public Color Text { get; private set; }

        private HeaderColors(Color begin, Color end, Color border, Color text)
        {
            Begin = begin;
            End = end;
            Border = border;
            Text = text;
        }

        public static HeaderColors For(PaletteMode mode, HeaderStyle style)
        {
            bool primary = style == HeaderStyle.Primary;
            switch (KryptonManager.Resolve(mode))
            {
                case PaletteMode.Office2007Silver:
                case PaletteMode.Office2010Silver:
                    return primary
                        ? new HeaderColors(Color.FromArgb(242, 243, 245), Color.FromArgb(196, 200, 207), Color.FromArgb(150, 155, 163), Color.FromArgb(59, 59, 59))
                        : new HeaderColors(Color.FromArgb(250, 250, 251), Color.FromArgb(221, 224, 229), Color.FromArgb(170, 175, 183), Color.FromArgb(59, 59, 59));
                case PaletteMode.Office2007Black:
                    return primary
                        ? new HeaderColors(Color.FromArgb(96, 96, 96), Color.FromArgb(38, 38, 38), Color.FromArgb(20, 20, 20), Color.White)
                        : new HeaderColors(Color.FromArgb(214, 214, 214), Color.FromArgb(166, 166, 166), Color.FromArgb(110, 110, 110), Color.Black);
                case PaletteMode.SparkleBlue:
                    return primary
                        ? new HeaderColors(Color.FromArgb(52, 92, 150), Color.FromArgb(24, 50, 96), Color.FromArgb(16, 34, 66), Color.White)
                        : new HeaderColors(Color.FromArgb(184, 206, 234), Color.FromArgb(132, 164, 208), Color.FromArgb(90, 120, 165), Color.FromArgb(16, 34, 66));
                default:
                    return primary
                        ? new HeaderColors(Color.FromArgb(223, 236, 250), Color.FromArgb(162, 193, 232), Color.FromArgb(110, 145, 195), Color.FromArgb(21, 66, 139))
                        : new HeaderColors(Color.FromArgb(239, 245, 253), Color.FromArgb(204, 222, 246), Color.FromArgb(140, 170, 210), Color.FromArgb(21, 66, 139));
            }
        }
    }
}

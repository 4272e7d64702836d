// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System;
using System.Drawing;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The look settings of a control's state that callers change; here only its content part.
    /// Each change repaints the owner.
    /// </summary>
    public class PaletteTripleRedirect
    {
        private readonly PaletteContent _Content;

        internal PaletteTripleRedirect(Action changed)
        {
            _Content = new PaletteContent(changed);
        }

        public PaletteContent Content
        {
            get { return _Content; }
        }
    }

    /// <summary>
    /// How a control's content is drawn: the short text (a header's heading), the long text (its
    /// description) and the image.
    /// </summary>
    public class PaletteContent
    {
        private readonly PaletteContentText _ShortText;
        private readonly PaletteContentText _LongText;
        private readonly PaletteContentImage _Image;

        internal PaletteContent(Action changed)
        {
            _ShortText = new PaletteContentText(changed);
            _LongText = new PaletteContentText(changed);
            _Image = new PaletteContentImage(changed);
        }

        public PaletteContentText ShortText
        {
            get { return _ShortText; }
        }

        public PaletteContentText LongText
        {
            get { return _LongText; }
        }

        public PaletteContentImage Image
        {
            get { return _Image; }
        }
    }

    /// <summary>
    /// A text part's font; null means the font the control's style gives.
    /// </summary>
    public class PaletteContentText
    {
        private readonly Action _Changed;
        private Font _Font;

        internal PaletteContentText(Action changed)
        {
            _Changed = changed;
        }

        public Font Font
        {
            get { return _Font; }
            set
            {
                _Font = value;
                _Changed();
            }
        }
    }

    /// <summary>
    /// Where the image sits along the content line: before the text (Near, the default), in the
    /// middle, or at the far end.
    /// </summary>
    public class PaletteContentImage
    {
        private readonly Action _Changed;
        private PaletteRelativeAlign _ImageH = PaletteRelativeAlign.Near;

        internal PaletteContentImage(Action changed)
        {
            _Changed = changed;
        }

        public PaletteRelativeAlign ImageH
        {
            get { return _ImageH; }
            set
            {
                _ImageH = value;
                _Changed();
            }
        }
    }
}

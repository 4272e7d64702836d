// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.ComponentModel;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Holds the program-wide colour scheme. The setting is shared by every manager, as a form
    /// drops its manager without the scheme going back; controls left at PaletteMode.Global
    /// paint with it.
    /// </summary>
    public class KryptonManager : Component
    {
        private static PaletteModeManager _GlobalPaletteMode = PaletteModeManager.Office2010Blue;

        public KryptonManager()
        {
        }

        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public PaletteModeManager GlobalPaletteMode
        {
            get { return _GlobalPaletteMode; }
            set { _GlobalPaletteMode = value; }
        }

        /// <summary>
        /// The scheme a control with the given mode paints with: its own, or the global one.
        /// </summary>
        internal static PaletteMode Resolve(PaletteMode mode)
        {
            if (mode != PaletteMode.Global)
            {
                return mode;
            }
            switch (_GlobalPaletteMode)
            {
                case PaletteModeManager.Office2007Silver:
                    return PaletteMode.Office2007Silver;
                case PaletteModeManager.Office2007Black:
                    return PaletteMode.Office2007Black;
                case PaletteModeManager.Office2010Silver:
                    return PaletteMode.Office2010Silver;
                case PaletteModeManager.SparkleBlue:
                    return PaletteMode.SparkleBlue;
                default:
                    return PaletteMode.Office2010Blue;
            }
        }
    }
}

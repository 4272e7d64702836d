/*
 * Fixed integer layout values for the navigation bar: caption height, indent and offset, and item
 * icon size and offsets.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    class Consts
    {
        public const int CaptionHeight = 25;
        public const int CaptionIndent = 37;
        public const int CaptionOffset = 8;
        public const int ItemIconSize = 16;
        public const int ItemOffset = 8;
        public const int FirstItemOffset = 41;
        public const int ItemIconOffset = 12;
    }
}

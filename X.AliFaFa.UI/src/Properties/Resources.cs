/*
 * Every property read calls Blank, which allocates a new Bitmap of a fixed size. Nothing is
 * cached, so two reads return different objects, and each caller owns the one it got and may
 * dispose it.
 */
using System.Drawing;

namespace X.AliFaFa.UI.Properties
{
    /// <summary>
    ///     The images the forms show. The art is not part of the source: each is a blank
    ///     (transparent) placeholder of the size its control expects.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// new Bitmap(width, height) uses the 32-bit ARGB format with every pixel zeroed, so the
        /// image is fully transparent. A width or height of zero or less would throw
        /// ArgumentException.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// cxt is the only image that is not square: 128 wide and 102 high.
        /// </summary>
        internal static Bitmap cxt { get { return Blank(128, 102); } }
        internal static Bitmap ALERT { get { return Blank(24, 24); } }
        internal static Bitmap ClockEx { get { return Blank(128, 128); } }
        internal static Bitmap arrowup { get { return Blank(16, 16); } }
        internal static Bitmap arrowdown { get { return Blank(16, 16); } }
        internal static Bitmap home32 { get { return Blank(32, 32); } }
        internal static Bitmap abcTXT_32 { get { return Blank(32, 32); } }
        internal static Bitmap cuteclock32 { get { return Blank(32, 32); } }
        internal static Bitmap statistics_16 { get { return Blank(16, 16); } }
        internal static Bitmap setting32 { get { return Blank(32, 32); } }
        internal static Bitmap information { get { return Blank(32, 32); } }
        internal static Bitmap SearchEx { get { return Blank(16, 16); } }
        internal static Bitmap user_48x48 { get { return Blank(48, 48); } }
        internal static Bitmap closeActiveSmallBut { get { return Blank(16, 16); } }
        internal static Bitmap closeSmallBut { get { return Blank(16, 16); } }
        internal static Bitmap deleteSmallBut { get { return Blank(16, 16); } }
        internal static Bitmap FlashSmall { get { return Blank(16, 16); } }
        internal static Bitmap EditButSmall { get { return Blank(16, 16); } }
        /// <summary>
        /// The two spacing images are 10 by 10 pixels, unlike the 16, 24, 32, 48 and 128 pixel
        /// icons.
        /// </summary>
        internal static Bitmap lineSpce { get { return Blank(10, 10); } }
        internal static Bitmap hlineSpce { get { return Blank(10, 10); } }
    }
}

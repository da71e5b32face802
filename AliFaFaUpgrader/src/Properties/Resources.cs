/*
 * Serves the wizard images as blank bitmaps. Every property read builds a new Bitmap, 1 by 1 pixel
 * for the background and 48 by 48 for each icon, so callers never share one instance.
 */
using System.Drawing;

namespace AliFaFaUpgrader.Properties
{
    /// <summary>
    /// 向导用图：原图不在，用空白图占位
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap WizardOffice2007Background { get { return new Bitmap(1, 1); } }
        internal static Bitmap Download48 { get { return new Bitmap(48, 48); } }
        internal static Bitmap Wizard { get { return new Bitmap(48, 48); } }
        internal static Bitmap Note { get { return new Bitmap(48, 48); } }
        internal static Bitmap Zip { get { return new Bitmap(48, 48); } }
        internal static Bitmap UnZipEx { get { return new Bitmap(48, 48); } }
    }
}

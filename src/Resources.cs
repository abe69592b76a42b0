using System.Drawing;

namespace dv4mini.Properties
{
    /// <summary>
    /// Placeholder for the scanner button's two animation pictures, whose art is missing: both
    /// are blank images.
    /// </summary>
    internal static class Resources
    {
        internal static readonly Bitmap scanner = new Bitmap(16, 16);
        internal static readonly Bitmap scanner1 = new Bitmap(16, 16);
    }
}

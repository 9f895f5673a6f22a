using System.Drawing;

namespace TriangleTreeView
{
    /// <summary>
    /// The glyphs that CustomTreeView draws, loaded once from the PNG files embedded beside this one.
    /// </summary>
    internal static class ImageResource
    {
        internal static readonly Bitmap 黑展开 = new Bitmap(typeof(ImageResource), "黑展开.png");

        internal static readonly Bitmap 白收缩 = new Bitmap(typeof(ImageResource), "白收缩.png");
    }
}

/*
 * Checks how CustomTreeView paints by rendering a small tree into a bitmap and sampling pixels at
 * offsets from each node's Bounds. Tree builds the fixture, Draw puts it on a shown form and
 * captures it, and IsDark and HasDark turn pixels into light or dark answers. The Scaling test
 * changes the shared static value and restores 1 in a finally block, so the other tests still see
 * the default.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TriangleTreeView.Tests
{
    // One class, so the tests run one after another: they share the static CustomTreeView.Scaling.
    public class CustomTreeViewTests
    {
        // Root (expanded) > Expanded (expanded) > Child; Root > Collapsed > Hidden; Root > Leaf.
        static CustomTreeView Tree(ImageList images)
        {
            // With no border, the client rectangle and node Bounds share an origin, and 24-px rows
            // leave room for the 21-px icon checks at Y + 19 and Y + 22.
            var tree = new CustomTreeView { ImageList = images, Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, ItemHeight = 24 };
            var root = tree.Nodes.Add("Root");
            root.Nodes.Add("Expanded").Nodes.Add("Child");
            root.Nodes.Add("Collapsed").Nodes.Add("Hidden");
            root.Nodes.Add("Leaf");
            root.Expand();
            // Only the first child is expanded, so Child is visible and Hidden stays under the
            // collapsed node.
            root.Nodes[0].Expand();
            return tree;
        }

        static Bitmap Draw(CustomTreeView tree)
        {
            // Only a tree without a parent gets a new shown form; a second Draw on the same tree
            // reuses it, giving real Bounds and a handle.
            if (tree.Parent == null)
            {
                var form = new Form { ClientSize = new Size(300, 200) };
                form.Controls.Add(tree);
                form.Show();
            }
            var bitmap = new Bitmap(tree.Width, tree.Height);
            tree.DrawToBitmap(bitmap, tree.ClientRectangle);
            return bitmap;
        }

        static bool IsDark(Bitmap bitmap, int x, int y)
        {
            // GetBrightness is HSL lightness from 0 to 1; pure red, lime and blue all score
            // exactly 0.5, so they do not count as dark.
            return bitmap.GetPixel(x, y).GetBrightness() < 0.5;
        }

        /// <summary>
        /// Scans columns left to left + width - 1 and stops at the first dark pixel; a zero width
        /// or height returns false.
        /// </summary>
        static bool HasDark(Bitmap bitmap, int left, int top, int width, int height)
        {
            for (int x = left; x < left + width; x++)
                for (int y = top; y < top + height; y++)
                    if (IsDark(bitmap, x, y))
                        return true;
            return false;
        }

        [Fact]
        public void SelectedRowIsFilledAcrossTheWidthAndTextIsDrawnAtTheNodeBounds()
        {
            var tree = Tree(null);
            TreeNode leaf = tree.Nodes[0].Nodes[2], collapsed = tree.Nodes[0].Nodes[1];
            tree.SelectedNode = leaf;
            var bitmap = Draw(tree);
            // Width - 2 lies far right of any text, so SystemColors.Control there shows the
            // selection fills the whole row, while the unselected row stays white.
            Assert.Equal(SystemColors.Control.ToArgb(), bitmap.GetPixel(tree.Width - 2, leaf.Bounds.Y + 1).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(tree.Width - 2, collapsed.Bounds.Y + 1).ToArgb());
            foreach (var node in new[] { leaf, collapsed })
                Assert.True(HasDark(bitmap, node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height));
        }

        [Fact]
        public void WithoutImageListExpandedNodeGetsBlackGlyphCollapsedParentWhiteOneLeafNone()
        {
            var tree = Tree(null);
            var bitmap = Draw(tree);
            Rectangle expanded = tree.Nodes[0].Nodes[0].Bounds, collapsed = tree.Nodes[0].Nodes[1].Bounds, leaf = tree.Nodes[0].Nodes[2].Bounds;
            // Black: 10 px at X - 21, filled towards its lower right corner.
            Assert.True(IsDark(bitmap, expanded.X - 14, expanded.Y + 11));
            // White: 11 px at X - 22, a dark left edge around a white inside.
            Assert.True(IsDark(bitmap, collapsed.X - 19, collapsed.Y + 9));
            // A point just inside the white glyph must stay pure white, not merely light.
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(collapsed.X - 17, collapsed.Y + 9).ToArgb());
            // The 22 px left of the leaf hold no glyph at all.
            Assert.False(HasDark(bitmap, leaf.X - 22, leaf.Y, 22, leaf.Height));
        }

        [Fact]
        public void IconIsChosenByKeyThenIndexAboveZeroThenFirstImageAndDrawn21SquareRightOfTheGlyph()
        {
            var images = new ImageList();
            foreach (var color in new[] { Color.Red, Color.Lime, Color.Blue })
            {
                var image = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(image))
                    g.Clear(color);
                // Keys are the color names "Red", "Lime" and "Blue", and Red is image 0.
                images.Images.Add(color.Name, image);
            }
            var tree = Tree(images);
            var nodes = new[] { tree.Nodes[0].Nodes[0], tree.Nodes[0].Nodes[1], tree.Nodes[0].Nodes[2], tree.Nodes[0].Nodes[0].Nodes[0] };
            nodes[0].ImageKey = "Blue";
            nodes[1].ImageKey = "Missing";
            nodes[2].ImageIndex = 1;
            // Traced expectations: Blue by key, Red for the missing key, Lime for index 1, and Red
            // for Child, which sets nothing.
            var colors = new[] { Color.Blue, Color.Red, Color.Lime, Color.Red };
            var bitmap = Draw(tree);
            for (int i = 0; i < nodes.Length; i++)
            {
                var b = nodes[i].Bounds;
                // These two pixels are the top-left and bottom-right corners of a 21-px square
                // ending just left of the text.
                Assert.Equal(colors[i].ToArgb(), bitmap.GetPixel(b.X - 20, b.Y + 1).ToArgb());
                Assert.Equal(colors[i].ToArgb(), bitmap.GetPixel(b.X - 2, b.Y + 19).ToArgb());
                // Y + 22 is below the square and must be untouched background.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(b.X - 10, b.Y + 22).ToArgb());
            }
            // With an icon present, the glyph moves left to about X - 30.
            Assert.True(IsDark(bitmap, nodes[0].Bounds.X - 30, nodes[0].Bounds.Y + 11));
        }

        [Fact]
        public void EmptyImageListDrawsNoIconButStillMovesTheGlyphsLeft()
        {
            var tree = Tree(new ImageList());
            var bitmap = Draw(tree);
            Rectangle expanded = tree.Nodes[0].Nodes[0].Bounds, collapsed = tree.Nodes[0].Nodes[1].Bounds;
            // No dark pixel in the 21 px where an icon would be.
            Assert.False(HasDark(bitmap, collapsed.X - 21, collapsed.Y, 21, collapsed.Height));
            Assert.True(IsDark(bitmap, collapsed.X - 35, collapsed.Y + 9));
            Assert.True(IsDark(bitmap, expanded.X - 30, expanded.Y + 11));
        }

        [Fact]
        public void ScalingSetOnTheClassResizesAndMovesTheGlyphAtTheNextPaint()
        {
            var tree = Tree(null);
            var before = Draw(tree);
            var b = tree.Nodes[0].Nodes[0].Bounds;
            // Truncation makes this X - 32 for positive values, e.g. X = 60 gives 28.5, which
            // becomes 28.
            int left = (int)(b.X - 21 * 1.5);
            // This point is light at scale 1, so darkness there later can only come from the
            // scaled glyph.
            Assert.False(IsDark(before, left + 12, b.Y + 17));
            CustomTreeView.Scaling = 1.5;
            try
            {
                var bitmap = Draw(tree);
                // 15 px from left, dark up to its lower right corner and nothing past it.
                Assert.True(IsDark(bitmap, left + 2, b.Y + 17));
                Assert.True(IsDark(bitmap, left + 12, b.Y + 17));
                // Checks the 10 px starting 15 px from left.
                Assert.False(HasDark(bitmap, left + 15, b.Y, 10, b.Height));
            }
            finally
            {
                CustomTreeView.Scaling = 1;
            }
        }
    }
}

/*
 * Owner-draws every node of a tree view. Each paint request fills the row background and draws the
 * node text. It then draws an expand or collapse glyph from ImageResource and, when an ImageList
 * is assigned, a 21-by-21 icon to the left of the text. Horizontal offsets and glyph sizes are
 * multiplied by the static Scaling factor, which all instances share. The constructor sets
 * DrawMode to OwnerDrawAll, so painting goes through OnDrawNode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TriangleTreeView
{
    public class CustomTreeView : TreeView
    {
        IContainer components = null;
        public CustomTreeView()
        {
            this.InitializeComponent();
            this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
        }

        /// <summary>
        /// Side length of the expanded-node glyph; with Scaling 1.5 this is (int)15.0 = 15 pixels.
        /// </summary>
        int ExpandObjLineSize
        {
            get
            {
                return (int)(10 * Scaling);
            }
        }
        
        /// <summary>
        /// Side length of the collapsed-node glyph; it truncates, so Scaling 1.5 gives (int)16.5 =
        /// 16 pixels.
        /// </summary>
        int ShrinkObjLineSize
        {
            get
            {
                return (int)(11 * Scaling);
            }
        }

        /// <summary>
        /// Static, so a change affects every CustomTreeView at its next repaint.
        /// </summary>
        public static double Scaling = 1;
        protected override void OnDrawNode(System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            {
                // OwnerDrawAll leaves the whole row to this method. Selected rows get the system
                // control colour, and others are painted white.
                if (e.Node.IsSelected)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                }
                Font nodeFont = e.Node.NodeFont;
                // A temporary copy of the control's font is made when the node has none. The check
                // after drawing disposes only that copy, never the node's own NodeFont.
                if (nodeFont == null)
                {
                    nodeFont = new Font(this.Font, FontStyle.Regular);
                }
                e.Graphics.DrawString(e.Node.Text, nodeFont, Brushes.Black, e.Node.Bounds.Left, e.Node.Bounds.Top);
                if (nodeFont != e.Node.NodeFont)
                {
                    nodeFont.Dispose();
                }

                // Without an image list the glyph sits about 21 scaled pixels left of the text.
                // For example, Bounds.X 100 and Scaling 1.5 give (int)(100 - 31.5) = 68.
                if (this.ImageList == null)
                {
                    // Expanded nodes get the 黑展开 glyph even with no children. Collapsed nodes get
                    // 白收缩 only if they have children.
                    if (e.Node.IsExpanded)
                    {
                        e.Graphics.DrawImage(ImageResource.黑展开, (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y + 4, ExpandObjLineSize, ExpandObjLineSize);
                    }
                    else if ((e.Node.IsExpanded == false) && e.Node.Nodes.Count > 0)
                    {
                        e.Graphics.DrawImage(ImageResource.白收缩, (int)(e.Node.Bounds.X - 22 * Scaling), e.Node.Bounds.Y + 4, ShrinkObjLineSize, ShrinkObjLineSize);
                    }
                }
                else
                {
                    // With an image list the glyph moves 37 or 38 scaled pixels left, leaving room
                    // for the icon drawn 21 scaled pixels left of the text.
                    if (e.Node.IsExpanded)
                    {
                        e.Graphics.DrawImage(ImageResource.黑展开, (int)(e.Node.Bounds.X - 37 * Scaling), e.Node.Bounds.Y + 4, ExpandObjLineSize, ExpandObjLineSize);
                    }
                    else if ((e.Node.IsExpanded == false) && e.Node.Nodes.Count > 0)
                    {
                        e.Graphics.DrawImage(ImageResource.白收缩, (int)(e.Node.Bounds.X - 38 * Scaling), e.Node.Bounds.Y + 4, ShrinkObjLineSize, ShrinkObjLineSize);
                    }
                  
                    // Icon size stays at 21 pixels and is not multiplied by Scaling, unlike its
                    // offset.
                    int iHeight = 21;
                    int iWidth = 21;
                    // The icon is taken from the ImageKey if the list contains it, else from
                    // ImageIndex when above zero, else from the first image if any exist.
                    if (e.Node.ImageKey != "")
                    {
                        if (this.ImageList.Images.ContainsKey(e.Node.ImageKey))
                        {
                            e.Graphics.DrawImage(this.ImageList.Images[e.Node.ImageKey], (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y, iWidth, iHeight);
                        }
                        else
                        {
                            if (e.Node.ImageIndex > 0)
                            {
                                e.Graphics.DrawImage(this.ImageList.Images[e.Node.ImageIndex], (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y, iWidth, iHeight);   
                            }
                            else
                            {
                                if (this.ImageList.Images.Count > 0)
                                {
                                    e.Graphics.DrawImage(this.ImageList.Images[0], (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y, iWidth, iHeight);   
                                }
                            }
                        }
                    }
                    else
                    {
                        if (e.Node.ImageIndex > 0)
                        {
                            e.Graphics.DrawImage(this.ImageList.Images[e.Node.ImageIndex], (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y, iWidth, iHeight);
                        }
                        else
                        {
                            if (this.ImageList.Images.Count > 0)
                            {
                                e.Graphics.DrawImage(this.ImageList.Images[0], (int)(e.Node.Bounds.X - 21 * Scaling), e.Node.Bounds.Y, iWidth, iHeight);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Releases the container created in InitializeComponent before the base TreeView cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}

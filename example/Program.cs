/*
 * Builds a demo window with two CustomTreeView instances holding the same sample tree, so the
 * version with icons can be compared with the one without. Main optionally sets the shared static
 * Scaling from the command line before any control is created, then runs the form. Fill populates
 * a tree and returns it, so it can wrap the control's construction inline.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TriangleTreeView;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Two trees side by side, the right one with icons; an optional argument sets CustomTreeView.Scaling.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // InvariantCulture means "1.5" is read with a dot whatever the machine locale is;
                // a malformed argument throws before any window opens.
                CustomTreeView.Scaling = double.Parse(args[0], CultureInfo.InvariantCulture);
            }
            ImageList images = new ImageList();
            images.Images.Add("folder", SystemIcons.Application);
            images.Images.Add("info", SystemIcons.Information);
            images.Images.Add("warning", SystemIcons.Warning);

            Form form = new Form { Text = "TriangleTreeView", ClientSize = new Size(520, 300) };
            form.Controls.Add(Fill(new CustomTreeView { Dock = DockStyle.Fill, Indent = 40, ImageList = images, ItemHeight = 24 }));
            // Added after the Fill tree, this Left tree is docked first by WinForms, so it takes
            // 260 px and the Fill tree gets the rest.
            form.Controls.Add(Fill(new CustomTreeView { Dock = DockStyle.Left, Width = 260, Indent = 40 }));
            Application.Run(form);
        }

        static CustomTreeView Fill(CustomTreeView tree)
        {
            TreeNode project = tree.Nodes.Add("project", "Project", "folder");
            TreeNode src = project.Nodes.Add("src", "src", "folder");
            // Index 1 is the "info" icon, the second image added to the list.
            src.Nodes.Add("CustomTreeView.cs").ImageIndex = 1;
            src.Nodes.Add("ImageResource.cs").ImageIndex = 1;
            // Index 2 is the "warning" icon.
            project.Nodes.Add("tests", "tests", "folder").Nodes.Add("CustomTreeViewTests.cs").ImageIndex = 2;
            // README.md sets neither a key nor an index.
            tree.Nodes.Add("notes", "Notes", "warning").Nodes.Add("README.md");
            project.Expand();
            src.Expand();
            return tree;
        }
    }
}

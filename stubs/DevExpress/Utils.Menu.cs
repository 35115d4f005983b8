// Stand-in for the DevExpress WinForms DevExpress.Utils.Menu namespace used by src/ConfigManager2, written from its
// callers. A popup menu is a list of captioned items; showing it opens them as a ContextMenuStrip, and clicking an
// enabled item runs the handler the item was built with.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu
{
    public interface IDXDropDownControl
    {
        void Show(SkinMenuManager manager, Control control, Point point);
    }

    public class SkinMenuManager
    {
        public SkinMenuManager(UserLookAndFeel lookAndFeel)
        {
        }
    }

    public class DXMenuItem
    {
        internal readonly string Caption;
        internal readonly EventHandler Click;
        internal readonly Image Image;

        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            Click = click;
            Image = image;
        }

        public bool Enabled { get; set; } = true;
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
        // Adds the item and returns its index.
        public new int Add(DXMenuItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }

    public class DXPopupMenu : IDXDropDownControl
    {
        // Only one popup menu is open at a time: showing another one closes it.
        private static ContextMenuStrip _open;

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        void IDXDropDownControl.Show(SkinMenuManager manager, Control control, Point point)
        {
            ShowAt(control, point);
        }

        // Opens the items at the point, given in the control's client coordinates; an empty menu is not shown.
        internal void ShowAt(Control control, Point point)
        {
            if (Items.Count == 0)
                return;
            _open?.Dispose();
            _open = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
                _open.Items.Add(new ToolStripMenuItem(item.Caption, item.Image, (s, e) => item.Click?.Invoke(item, EventArgs.Empty)) { Enabled = item.Enabled });
            _open.Show(control, point);
        }
    }
}

// Stand-in for the DevExpress WinForms DevExpress.XtraLayout and DevExpress.XtraLayout.Utils namespaces used by
// src/ConfigManager2, written from its callers. A LayoutControl is a panel: controls placed by the designer keep
// their bounds (the tallest one takes up a change of height, controls reaching the right edge follow a change of
// width), each item's caption is a Label left of its control, and items added at run time are stacked in rows.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility
    {
        Always,
        Never
    }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum TextAlignModeItem
    {
        CustomSize
    }

    /// <summary>Items of a group or of the hidden list; each added item is handed to the owner's callback.</summary>
    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly Action<BaseLayoutItem> _added;

        internal LayoutItemCollection(Action<BaseLayoutItem> added)
        {
            _added = added;
        }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            _added(item);
        }
    }

    public class CustomizationFormOptions
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// Controls keep the bounds they had from the designer and only shift or stretch as the panel
    /// resizes, whereas the real LayoutControl computes every item's bounds from the group tree and
    /// each item's Location and Size. Captions are Label child controls here, where the real
    /// control paints them.
    /// </summary>
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        private const int Gap = 12;
        private const int RowHeight = 22;
        private LayoutControlGroup _root;
        private bool _initializing;

        public LayoutControl()
        {
            HiddenItems = new LayoutItemCollection(item =>
            {
                item.Hidden = true;
                item.ApplyVisibility();
            });
        }

        public LayoutControlGroup Root
        {
            get { return _root; }
            set
            {
                _root = value;
                if (value != null)
                {
                    value.Owner = this;
                }
                Arrange();
            }
        }

        /// <summary>
        /// Nothing reads this flag here; in the real LayoutControl it decides whether users may
        /// open the customization form and rearrange items at run time.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public LayoutItemCollection HiddenItems { get; }
        public CustomizationFormOptions OptionsCustomizationForm { get; } = new CustomizationFormOptions();

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            Arrange();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Arrange();
        }

        /// <summary>Hosts every item's control and caption here and places them for the current size.</summary>
        internal void Arrange()
        {
            if (_root == null || _initializing)
            {
                return;
            }
            var items = new List<BaseLayoutItem>();
            Collect(_root, items);
            var design = _root.Size.IsEmpty ? Size : _root.Size;
            int dx = Width - design.Width, dy = Height - design.Height;
            LayoutControlItem tallest = null;
            int labelWidth = 0;
            var shortfalls = new Dictionary<int, int>();
            foreach (var item in items)
            {
                var controlItem = item as LayoutControlItem;
                if (controlItem == null || controlItem.Control == null)
                {
                    continue;
                }
                if (controlItem.Control.Parent != this)
                {
                    Controls.Add(controlItem.Control);
                }
                if (!controlItem.Flow && controlItem.Bounds.IsEmpty)
                {
                    controlItem.Bounds = controlItem.Control.Bounds;
                }
                if (!controlItem.Flow && (tallest == null || controlItem.Bounds.Height > tallest.Bounds.Height))
                {
                    tallest = controlItem;
                }
                var caption = controlItem.Caption;
                if (caption != null && controlItem.Label == null)
                {
                    controlItem.Label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                }
                if (controlItem.Label != null)
                {
                    if (controlItem.Label.Parent != this)
                    {
                        Controls.Add(controlItem.Label);
                    }
                    controlItem.Label.Text = caption;
                    // Designer text widths were taken with another font; captions needing more room widen their
                    // caption column (the captioned controls starting at the same x) alike.
                    var width = caption == null ? 0 : TextRenderer.MeasureText(caption, Font).Width;
                    if (controlItem.Flow)
                    {
                        labelWidth = Math.Max(labelWidth, width + 4);
                    }
                    else if (caption != null)
                    {
                        int shortfall;
                        shortfalls.TryGetValue(controlItem.Bounds.Left, out shortfall);
                        shortfalls[controlItem.Bounds.Left] = Math.Max(shortfall, width - controlItem.TextSize.Width);
                    }
                }
            }

            var y = _root.Location.Y + Gap;
            foreach (var item in items)
            {
                var controlItem = item as LayoutControlItem;
                if (item.Flow && controlItem == null)
                {
                    y += Gap;
                }
                if (controlItem == null || controlItem.Control == null)
                {
                    continue;
                }
                Rectangle bounds;
                int shift;
                shortfalls.TryGetValue(controlItem.Bounds.Left, out shift);
                if (controlItem.Flow)
                {
                    var x = _root.Location.X + Gap + labelWidth + (labelWidth > 0 ? controlItem.TextToControlDistance : 0);
                    bounds = new Rectangle(x, y, Math.Max(40, Width - x - Gap), RowHeight);
                    y += RowHeight + 4;
                }
                else
                {
                    bounds = controlItem.Bounds;
                    if (dy != 0 && tallest != null)
                    {
                        if (controlItem == tallest)
                        {
                            bounds.Height = Math.Max(RowHeight, bounds.Height + dy);
                        }
                        else if (bounds.Top >= tallest.Bounds.Bottom)
                        {
                            bounds.Y += dy;
                        }
                    }
                    if (dx != 0 && bounds.Right >= design.Width - 16)
                    {
                        if (bounds.Left < design.Width / 2)
                        {
                            bounds.Width = Math.Max(20, bounds.Width + dx);
                        }
                        else
                        {
                            bounds.X += dx;
                        }
                    }
                    if (controlItem.Caption != null)
                    {
                        bounds.X += shift;
                        bounds.Width = Math.Max(20, bounds.Width - shift);
                    }
                }
                controlItem.Control.Bounds = bounds;
                if (controlItem.Label != null)
                {
                    var width = controlItem.Flow ? labelWidth : controlItem.TextSize.Width + shift;
                    var left = Math.Max(0, bounds.Left - controlItem.TextToControlDistance - width);
                    controlItem.Label.Bounds = new Rectangle(left, bounds.Top, width, Math.Min(bounds.Height, RowHeight));
                }
                controlItem.ApplyVisibility();
            }
        }

        private static void Collect(LayoutControlGroup group, List<BaseLayoutItem> items)
        {
            foreach (var item in group.Items)
            {
                items.Add(item);
                var inner = item as LayoutControlGroup;
                if (inner != null)
                {
                    Collect(inner, items);
                }
            }
        }
    }

    public class BaseLayoutItem : ISupportInitialize
    {
        private Utils.LayoutVisibility _visibility;

        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public Size Size { get; set; }
        public string Text { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;

        public Utils.LayoutVisibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                ApplyVisibility();
            }
        }

        internal bool Hidden { get; set; }

        /// <summary>True for items added at run time, which are stacked in rows instead of keeping designer bounds.</summary>
        internal bool Flow { get; set; }

        internal bool Shown
        {
            get { return !Hidden && _visibility != Utils.LayoutVisibility.Never; }
        }

        internal virtual void ApplyVisibility()
        {
        }

        internal virtual void Detach()
        {
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control _control;

        public LayoutControlItem()
        {
        }

        public LayoutControlItem(LayoutControl owner, Control control)
        {
            Control = control;
        }

        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                ApplyVisibility();
            }
        }

        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeItem TextAlignMode { get; set; }

        internal Rectangle Bounds { get; set; }
        internal Label Label { get; set; }

        /// <summary>The caption shown beside the control: Text, or the Name when no Text was given.</summary>
        internal string Caption
        {
            get
            {
                var text = Text ?? Name;
                return TextVisible && !string.IsNullOrEmpty(text) ? text : null;
            }
        }

        internal override void ApplyVisibility()
        {
            if (_control != null)
            {
                _control.Visible = Shown;
            }
            if (Label != null)
            {
                Label.Visible = Shown && Caption != null;
            }
        }

        internal override void Detach()
        {
            _control?.Parent?.Controls.Remove(_control);
            Label?.Parent?.Controls.Remove(Label);
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        private int _updates;

        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(item => { });
        }

        public LayoutItemCollection Items { get; }
        public bool AllowCustomizeChildren { get; set; }
        public DevExpress.Utils.DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        /// <summary>
        /// No group borders or group captions are drawn by this stub whatever this value is, while
        /// the real control draws a framed, captioned group when it is true.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public Utils.Padding Padding { get; set; }

        /// <summary>The LayoutControl this group belongs to as its Root.</summary>
        internal LayoutControl Owner { get; set; }

        public void BeginUpdate()
        {
            _updates++;
        }

        public void EndUpdate()
        {
            if (_updates > 0 && --_updates == 0)
            {
                Owner?.Arrange();
            }
        }

        /// <summary>Removes every item and takes their controls out of the layout.</summary>
        public void Clear()
        {
            foreach (var item in Items)
            {
                item.Detach();
            }
            Items.Clear();
        }

        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            item.Flow = true;
            Items.Add(item);
            if (_updates == 0)
            {
                Owner?.Arrange();
            }
            return item;
        }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            AddItem(item);
            return item;
        }
    }
}

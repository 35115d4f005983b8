// Stand-in for the DevExpress WinForms DevExpress.LookAndFeel, DevExpress.Utils and DevExpress.Utils.Drawing
// namespaces used by src/ConfigManager2, written from its callers. Appearance, look-and-feel and format settings
// are plain values that keep what is written to them; the controls that honour them read them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False
    }

    public enum HorzAlignment
    {
        Near,
        Far
    }

    public enum WordWrap
    {
        Wrap
    }

    public enum FormatType
    {
        None
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
        }
    }

    // The format settings object of a repository item (its EditFormat).
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    // Colours and font used to paint an element. Font falls back to the default control font while unset.
    public class AppearanceObject
    {
        private Font _font;

        public Font Font
        {
            get { return _font ?? Control.DefaultFont; }
            set { _font = value; }
        }

        internal bool HasFont
        {
            get { return _font != null; }
        }

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}

namespace DevExpress.Utils.Drawing
{
    // Owns the Graphics it is given and releases it when disposed.
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        public void Dispose()
        {
            Graphics.Dispose();
        }
    }

    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }

    // Border of an editor: the outer bounds are the content bounds plus a 2-pixel frame.
    public class BorderPainter
    {
        public Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs args)
        {
            return Rectangle.Inflate(args.Bounds, 2, 2);
        }
    }
}

/*
 * Serves the images as static properties that build a fresh 16 by 16 Bitmap on every read, with no
 * caching, so two reads of the same name give two distinct objects.
 */
using System.Drawing;

namespace LORRIVEX.Utils.ConfigurationManager.Properties
{
    /// <summary>
    /// The tree, menu and list button images. Each one is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each read allocates a new GDI+ bitmap, so a caller should keep or dispose what it gets;
        /// reading a property inside a loop makes one bitmap per pass.
        /// </summary>
        internal static Bitmap folder            { get { return new Bitmap(16, 16); } }
        internal static Bitmap arrow_right_green { get { return new Bitmap(16, 16); } }
        internal static Bitmap document_text     { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_document   { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_add        { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_edit       { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_delete     { get { return new Bitmap(16, 16); } }
        internal static Bitmap form_blue_add     { get { return new Bitmap(16, 16); } }
        internal static Bitmap form_blue_edit    { get { return new Bitmap(16, 16); } }
        internal static Bitmap form_blue_delete  { get { return new Bitmap(16, 16); } }
        internal static Bitmap list_add          { get { return new Bitmap(16, 16); } }
        internal static Bitmap list_remove       { get { return new Bitmap(16, 16); } }
    }
}

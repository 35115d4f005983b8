using System;
using System.Globalization;

namespace LORRIVEX.Utils.ConfigManager2
{
    /// <summary>
    /// Asks a CustomHelpText handler for the help text of a field. A handler that supplies the
    /// text sets HelpText and Handled; otherwise the field's own description is shown.
    /// </summary>
    public class CustomHelpTextEventArgs : EventArgs
    {
        public CustomHelpTextEventArgs(uint helpTextId, CultureInfo language)
        {
            HelpTextId = helpTextId;
            HelpTextLanguage = language;
        }

        #region Properties
        public uint HelpTextId { get; private set; }

        public CultureInfo HelpTextLanguage { get; set; }

        public string HelpText { get; set; }

        public bool Handled { get; set; }
        #endregion
    }
}

// Stand-in for the DevExpress WinForms DevExpress.XtraTab namespace used by src/ConfigManager2, written from its
// callers: a WinForms TabControl whose pages can be closed to the user (PageEnabled) while code may still select them.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private bool _byCode;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                var index = TabPages.IndexOf(value);
                if (index >= 0)
                {
                    SelectedTabPageIndex = index;
                }
            }
        }

        /// <summary>Selects the page whatever its PageEnabled; only the user is kept off closed pages.</summary>
        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set
            {
                _byCode = true;
                try
                {
                    SelectedIndex = value;
                }
                finally
                {
                    _byCode = false;
                }
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            var page = e.TabPage as XtraTabPage;
            if (!_byCode && page != null && !page.PageEnabled)
            {
                e.Cancel = true;
            }
            base.OnSelecting(e);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class XtraTabPage : TabPage
    {
        public bool PageEnabled { get; set; } = true;
    }
}

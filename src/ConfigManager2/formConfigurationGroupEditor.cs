/*
 * A DevExpress dialog that edits a ConfigurationGroupInfo's display name, XML element name,
 * description and, for JSON configurations, its GID byte list. The caller sets ConfigurationGroup
 * before showing the form, because form_Load reads from it straight away. The ConfigurationType
 * given to the constructor decides whether the GID field is shown and required. OK checks the
 * fields through uiErrorProvider and writes them back only if none fails, then closes with
 * DialogResult.OK. Cancel closes with DialogResult.Cancel and writes nothing.
 */
using DevExpress.XtraEditors;
using System;
using System.Xml;

namespace LORRIVEX.Utils.ConfigManager2
{
    public partial class formConfigurationGroupEditor : XtraForm
    {
        /// <summary>
        /// Fixed at construction; only ConfigurationType.JSON makes the GID field visible and
        /// required.
        /// </summary>
        private readonly ConfigurationType _configType;

        #region properties
        public ConfigurationGroupInfo ConfigurationGroup { get; set; } = null;
        #endregion

        public formConfigurationGroupEditor(ConfigurationType type)
        {
            InitializeComponent();
            _configType = type;
        }

        private void form_Load(object sender, EventArgs e)
        {
            nameEdit.Text = ConfigurationGroup.DisplayName;
            descriptionEdit.Text = ConfigurationGroup.Description;

            if (_configType == ConfigurationType.JSON)
            {
                gidLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // The GID bytes are shown as comma separated decimals, e.g. {1, 20, 255} becomes
                // "1,20,255"; a null Gid leaves the field as designed.
                if (ConfigurationGroup.Gid != null)
                    gidEdit.Text = string.Join<byte>(",", ConfigurationGroup.Gid);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            uiErrorProvider.ClearErrors();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Errors from an earlier click are cleared first, so HasErrors reflects only the
            // checks below.
            uiErrorProvider.ClearErrors();
            if (string.IsNullOrEmpty(nameEdit.Text))
            {
                uiErrorProvider.SetError(nameEdit, "The name can't be empty.");
            }
            if (_configType == ConfigurationType.JSON)
            {
                if (string.IsNullOrEmpty(gidEdit.Text))
                {
                    uiErrorProvider.SetError(gidEdit, "A GID is needed.");
                }
            }
            // Nothing is written back unless all fields pass, so Cancel leaves the group as it was.
            if (!uiErrorProvider.HasErrors)
            {
                // DisplayName keeps the text as typed, while ElementName gets the encoded form.
                ConfigurationGroup.DisplayName   = nameEdit        .Text;
                // Group names must be valid XML names, as in the tree editor.
                ConfigurationGroup.ElementName   = XmlConvert.EncodeName(nameEdit.Text);
                ConfigurationGroup.Description   = descriptionEdit .Text;
                if (_configType == ConfigurationType.JSON)
                {
                    // For example "1,20,255," yields the bytes {1, 20, 255}, which replace the
                    // whole Gid array.
                    var gidList = new System.Collections.Generic.List<byte>();
                    // The editor's mask admits only comma separated numbers 0..255, so each
                    // part fits byte.Parse; the empty part a trailing comma leaves is skipped.
                    foreach (var item in gidEdit.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        gidList.Add(byte.Parse(item));
                    }
                    ConfigurationGroup.Gid = gidList.ToArray();
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
    }
}

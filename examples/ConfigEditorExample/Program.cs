/*
 * Loads the configuration named by the one command-line argument, shows it in an editor that fills
 * a window, and reports on it when the window closes. The file extension decides both how the
 * manager is built and what happens on close. JSON input ends by printing one line per checked
 * parameter. Other input is written back as a signed file and its checked nodes are printed as
 * XML.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using LORRIVEX.Utils.ConfigManager2;

namespace ConfigEditorExample
{
    /// <summary>
    /// Opens one configuration in a ConfigEditor: a .json file as G7 JSON text, any other path as a signed
    /// configuration file (created when missing). On closing it saves a signed file and prints the checked nodes.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Exit codes: 2 for wrong usage, 1 for a rejected signature, 0 once the window has
            // closed.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ConfigEditorExample <configuration file>");
                return 2;
            }

            FileInfo file = new FileInfo(args[0]);
            // The comparison ignores case, so "a.JSON" also takes the JSON path.
            bool json = file.Extension.Equals(".json", StringComparison.OrdinalIgnoreCase);
            ConfigManager2 manager;
            try
            {
                if (json)
                    manager = new ConfigManager2(File.ReadAllText(file.FullName));
                else if (file.Exists)
                    manager = new ConfigManager2(file);
                else
                    manager = new ConfigManager2(file, true);
            }
            catch (InvalidSignatureException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            Application.EnableVisualStyles();
            ConfigEditor editor = new ConfigEditor(manager) { Dock = DockStyle.Fill, AllowModifyValue = true, ShowCheckBoxes = true };
            // Only an XML configuration lets the user change the tree structure; values stay
            // editable for every type.
            if (manager.ConfigType == ConfigurationType.XML)
                editor.AllowModifyStructure = true;
            editor.UpdateLanguage(CultureInfo.CurrentUICulture);
            editor.CreateTree();

            Form form = new Form { Text = file.Name, Width = 900, Height = 600 };
            form.Controls.Add(editor);
            form.FormClosing += (sender, e) =>
            {
                // SaveChanges runs before the output below, which reads from the manager.
                editor.SaveChanges();
                if (json)
                {
                    // A parameter with no Gid prints an empty first column; Gid {1, 10} prints
                    // "01-0A".
                    foreach (var parameter in manager.G7CheckedConfigurationParameters)
                        Console.WriteLine("{0} {1} {2}", BitConverter.ToString(parameter.Gid ?? new byte[0]), parameter.Uid, parameter.Value);
                }
                else
                {
                    manager.SaveSignedFile();
                    Console.WriteLine(manager.CheckedNodesConfigurationXml);
                }
            };
            // Run blocks until the form closes, so the closing handler has finished before 0 is
            // returned.
            Application.Run(form);
            return 0;
        }
    }
}

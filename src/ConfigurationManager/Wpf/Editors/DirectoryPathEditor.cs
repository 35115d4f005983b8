using System.Windows.Forms;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits a directory path, typed or chosen in the folder browser dialog.
  /// </summary>
  public class DirectoryPathEditor : PathEditorBase
  {
    protected override string Browse(string path)
    {
      using (FolderBrowserDialog dialog = new FolderBrowserDialog())
      {
        dialog.SelectedPath = path;
        return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
      }
    }
  }
}

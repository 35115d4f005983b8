using Microsoft.Win32;

namespace LORRIVEX.Utils.ConfigurationManager.Wpf.Editors
{
  /// <summary>
  /// Edits a file path, typed or chosen in the open file dialog.
  /// </summary>
  public class FilePathEditor : PathEditorBase
  {
    protected override string Browse(string path)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.FileName = path;
      return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
  }
}

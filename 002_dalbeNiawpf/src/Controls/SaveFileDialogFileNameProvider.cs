/*
 * Asks the user for a save path through a Windows Forms save dialog, using the title and filter
 * fixed at construction, and reports the outcome as a FileNameProviderResult. Each GetFileName
 * call builds a new dialog and disposes it before returning.
 */
using System.Windows.Forms;

namespace dalbeNia.wpf.Controls;

public class SaveFileDialogFileNameProvider : IFileNameProvider
{
  public SaveFileDialogFileNameProvider(string title, string filter)
  {
    this._title = title;
    this._filter = filter;
  }

  public FileNameProviderResult GetFileName()
  {
    FileNameProviderResult result;

    var saveFileDialog = new SaveFileDialog();

    try
    {
      saveFileDialog.Filter = this.Filter;
      saveFileDialog.FilterIndex = 0;
      saveFileDialog.RestoreDirectory = true;
      saveFileDialog.Title = this.Title;

      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        result = new FileNameProviderResult {IsProvided = true, FileName = saveFileDialog.FileName};
      }
      else
      {
        // Any result other than OK, such as Cancel, leaves FileName unset.
        result = new FileNameProviderResult {IsProvided = false};
      }
    }
    finally
    {
      saveFileDialog?.Dispose();
    }

    return result;
  }

  private readonly string _filter;
  public string Filter => this._filter;
  private readonly string _title;
  public string Title => this._title;
}

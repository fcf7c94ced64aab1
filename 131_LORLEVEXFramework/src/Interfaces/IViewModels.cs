using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.Interfaces
{
  /// <summary>
  /// The view's DataContext will be set to classes below before finishing the loading.
  /// Implementing can allow the View to perform extra processing operations of the ViewModel
  /// supplied.
  /// </summary>
  public interface IPageLayoutView
  {
    /// <summary>
    /// UDC layer will call this method when UI needs to save any data from controls to
    /// the ViewModel.
    /// </summary>
    void SaveViewModelData();
  }

  /// <summary>
  /// NavigationPanelViewModel shows PageTitle only when it is non-empty, and otherwise the page
  /// title is null.
  /// </summary>
  public interface IPageTitle
  {
    /// <summary>
    /// Title to be displayed to the user.
    /// </summary>
    string PageTitle { get; }
  }

  /// <summary>
  /// Inheriting IUDCHelp makes every modal dialog provide a help topic.
  /// </summary>
  public interface IUDCModalDialog : IUDCHelp
  {
    /// <summary>
    /// Gets or sets the command that will be invoked when the modal is accepted.
    /// </summary>
    ICommand SubmitCommand { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this dialog applies settings immediately without being committed.
    /// </summary>
    /// <remarks>
    /// When true, Cancel will be disabled on reload until the SubmitCommand is executed.
    /// </remarks>
    bool IsImmediateCommitDialog { get; set; }

    /// <summary>
    /// Gets the dialog's content.
    /// </summary>
    UserControl DialogContent { get; set; }

    /// <summary>
    /// Gets the dialog's title.
    /// </summary>
    string DialogTitle { get; set; }

  }
}

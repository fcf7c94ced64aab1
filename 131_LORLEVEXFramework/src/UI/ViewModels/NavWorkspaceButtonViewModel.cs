using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  /// Presentation model button for a workspace command in the starter buttons
  /// </summary>
  internal class NavWorkspaceButtonViewModel : NavItemViewModel
  {
    private readonly NavWorkspace m_model;

    /// <summary>
    /// Initializes a new instance of the NavWorkspaceButtonViewModel class
    /// </summary>
    /// <param name="model">The model this view model is based on</param>
    /// <param name="navigationPanel">The navigation panel that's going to use this view</param>
    internal NavWorkspaceButtonViewModel(NavWorkspace model, NavigationPanelViewModel navigationPanel)
      : base(navigationPanel)
    {
      m_model = model;

      // add listeners for the model's data changes.
      m_model.PropertyChanged += new PropertyChangedEventHandler(ModelPropertyChanged);

      // initialize the workspace for this button
      WorkSpaceVm = model.WorkSpaceVm;

      //  initialize the button selected state
      IsSelected = model.IsSelected;

      //  create the execute command for button press
      ButtonPushed = new RelayCommand(ButtonPushedHelper);
    }

    /// <summary>
    /// Gets the workspace that this button represents
    /// </summary>
    internal object WorkSpaceVm { get; private set; }

    /// <summary>
    /// Gets presentation model's title
    /// </summary>
    public string Title
    {
      get { return m_model.Title; }
    }

    /// <summary>
    /// Gets or sets weather or not this workspace is selected or not
    /// </summary>
    public override bool IsSelected
    {
      get { return m_model.IsSelected; }

      set { m_model.IsSelected = value; }
    }

    /// <summary>
    /// Gets the ICommand to be executed when this button is pushed
    /// </summary>
    public ICommand ButtonPushed { get; private set; }

    /// <summary>
    /// Toggles the is selected flag
    /// </summary>
    /// <param name="obj">this is due to having to implement the RelayCommand signature option</param>
    private void ButtonPushedHelper(object obj)
    {
      IsSelected = !IsSelected;
    }

    /// <summary>
    /// Event hadler bubbling purposes only
    /// </summary>
    /// <param name="sender">the element that raised the event</param>
    /// <param name="e">The arguements that came with the event</param>
    private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SplatEnabled")
      {
        RaisePropertyChanged("Title");
      }
      if (e.PropertyName == "IsSelected")
      {
        RaisePropertyChanged("IsSelected");
        if (IsSelected)
        {
          NavigationPanelViewModel.Workspace = WorkSpaceVm;
        }
      }
    }
  }
}

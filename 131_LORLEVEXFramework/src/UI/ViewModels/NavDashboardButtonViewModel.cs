using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  ///   Presentation model button for a dashboard command in the starter buttons
  /// </summary>
  internal class NavDashboardButtonViewModel : NavItemViewModel
  {
    /// <summary>
    /// Selection is stored on the model, and this view model only forwards it.
    /// </summary>
    private readonly NavDashboard m_model;

    /// <summary>
    ///   Gets the workspace that this button represents
    /// </summary>
    internal object WorkSpaceVm { get; private set; }

    /// <summary>
    ///   Gets presentation model's title
    /// </summary>
    public string Title
    {
      get { return m_model.Title; }
    }

    /// <summary>
    ///   Gets or sets weather or not this workspace is selected or not
    /// </summary>
    public override bool IsSelected
    {
      get { return m_model.IsSelected; }

      // The model's change event drives both the notification and the workspace switch in
      // ModelPropertyChanged.
      set { m_model.IsSelected = value; }
    }

    /// <summary>
    ///   Gets the ICommand to be executed when this button is pushed
    /// </summary>
    public ICommand ButtonPushed { get; private set; }

    /// <summary>
    ///   Initializes a new instance of the NavDashboardButtonViewModel class
    /// </summary>
    /// <param name="model"> The model this view model is based on</param>
    /// <param name="navigationPanel"> The navigation panel that's going to use this view</param>
    internal NavDashboardButtonViewModel(NavDashboard model, NavigationPanelViewModel navigationPanel)
      : base(navigationPanel)
    {
      // The model is assigned before the subscription and the IsSelected write that use it.
      m_model = model;

      // add listeners for the model's data changes.
      m_model.PropertyChanged += new PropertyChangedEventHandler(ModelPropertyChanged);

      // initialize the workspace for this button
      WorkSpaceVm = model.WorkSpaceVm;

      //  initialize the button to selected
      IsSelected = true;

      //  create the execute command for button press
      ButtonPushed = new RelayCommand(ButtonPushedHelper);
    }

    /// <summary>
    ///   Toggles the is selected flag
    /// </summary>
    /// <param name="obj">this is due to having to implement the RelayCommand signature option</param>
    private void ButtonPushedHelper(object obj)
    {
      // Toggling from selected to unselected leaves the workspace unchanged, because only
      // selection switches it.
      IsSelected = !IsSelected;
    }

    /// <summary>
    ///   Event hadler bubbling purposes only
    /// </summary>
    /// <param name="sender"> the element that raised the event</param>
    /// <param name="e"> The arguements that came with the event</param>
    private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "IsSelected")
      {
        RaisePropertyChanged("IsSelected");
        // A dashboard that becomes selected replaces the panel's workspace with its own.
        if (IsSelected)
        {
          NavigationPanelViewModel.Workspace = WorkSpaceVm;
        }
      }
    }
  }
}

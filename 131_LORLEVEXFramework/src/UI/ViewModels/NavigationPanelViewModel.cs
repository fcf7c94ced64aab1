using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  ///   View model for the navigation panel
  /// </summary>
  internal class NavigationPanelViewModel : NotifyPropertyChanged
  {
    /// <summary>
    /// The backing model stores the workspace, navigation bar, starter buttons and block flag; this
    /// class adds change notifications.
    /// </summary>
    private readonly INavigationPanelModel m_navigationPanel;
    private bool m_partialMixed;
    private IUDCCoreBlockingItemModel m_blockingContent;
    private bool m_inputNeeded;

    public NavigationPanelViewModel(INavigationPanelModel navigationPanel)
    {
      m_navigationPanel = navigationPanel;
    }
    /// <summary>
    /// Gets or sets a ViewModel workspace to display in the content area
    /// </summary>
    public object Workspace
    {
      // PageTitle and CurrentHelpTopic are derived from Workspace, so a workspace change raises
      // them as well.
      get
      {
        return m_navigationPanel.WorkspaceViewModel;
      }
      set
      {
        m_navigationPanel.WorkspaceViewModel = value;
        RaisePropertyChanged("PageTitle");
        RaisePropertyChanged("CurrentHelpTopic");
        RaisePropertyChanged("Workspace");
      }
    }

    /// <summary>
    /// Gets the current workspace's help topic.
    /// </summary>
    /// <remarks>
    /// Defaults to string.Empty if the workspace doesn't implement IUDCHelp.
    /// </remarks>
    public string CurrentHelpTopic
    {
      get
      {
        // A workspace that is not IUDCHelp, or is null, yields an empty topic.
        if (Workspace is IUDCHelp)
        {
          return ((IUDCHelp)Workspace).HelpTopic;
        }
        else
        {
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Gets or sets an IViewModel to display in the navigation bar
    /// </summary>
    public object NavItem
    {
      get
      {
        return m_navigationPanel.NavigationBarViewModel;
      }
      set
      {
        m_navigationPanel.NavigationBarViewModel = value;
        RaisePropertyChanged("NavItem");
      }
    }

    /// <summary>
    /// Gets or sets an IViewModel to display in the starter buttons
    /// </summary>
    public object StarterButtons
    {
      get
      {
        return m_navigationPanel.StarterButtonsViewModel;
      }
      set
      {
        m_navigationPanel.StarterButtonsViewModel = value;
        RaisePropertyChanged("StarterButtons");
      }
    }

    /// <summary>
    /// The block flag is stored on the model rather than in this class.
    /// </summary>
    public bool PartialBlock
    {
      get
      {
        return m_navigationPanel.BlockWorkspace;
      }
      set
      {
        m_navigationPanel.BlockWorkspace = value;
        RaisePropertyChanged("PartialBlock");
      }
    }

    /// <summary>
    /// BlockingContent, PartialMixed and InputNeeded exist only here and are not stored on the
    /// model.
    /// </summary>
    public IUDCCoreBlockingItemModel BlockingContent
    {
      get
      {
        return m_blockingContent;
      }
      set
      {
        m_blockingContent = value;
        RaisePropertyChanged("BlockingContent");
      }
    }

    public bool PartialMixed
    {
      get
      {
        return m_partialMixed;
      }
      set
      {
        m_partialMixed = value;
        RaisePropertyChanged("PartialMixed");
      }
    }

    public bool InputNeeded
    {
      get
      {
        return m_inputNeeded;
      }
      set
      {
        m_inputNeeded = value;
        RaisePropertyChanged("InputNeeded");
      }
    }

    public string PageTitle
    {
      get
      {
        // A null result, not an empty string, means there is no title, whether from a missing
        // interface or an empty PageTitle.
        var pageTitle = Workspace as IPageTitle;
        if (pageTitle.IsNull() || pageTitle.PageTitle.IsNullOrEmpty())
        {
          return null;
        }
        return pageTitle.PageTitle;
      }
    }

  }
}
